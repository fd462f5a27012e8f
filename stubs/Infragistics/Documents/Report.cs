// Stands in for Infragistics.Documents.Report (+ .Section, .Text, .Projection) and
// Infragistics.Documents.Graphics (report building of the Infragistics suite), written from the callers:
// a report of sections holding rich (HTML-like) text, laid out on A4 pages; pages can be drawn on a
// System.Drawing.Graphics (printing, preview) and the report is published as a real PDF through iTextSharp.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Infragistics.Documents.Report.Projection;
using Infragistics.Documents.Report.Section;
using Infragistics.Documents.Report.Text;

namespace Infragistics.Documents.Report
{
    public enum FileFormat { PDF, XPS }

    public class Report
    {
        private readonly List<SectionImpl> sections = new List<SectionImpl>();

        public ISection AddSection()
        {
            var s = new SectionImpl();
            sections.Add(s);
            return s;
        }

        /// <summary>Lays the report out into pages.</summary>
        public IProjectionPageCollection Generate()
        {
            var pages = new List<IProjectionPage>();
            foreach (var s in sections) pages.AddRange(ReportLayout.Layout(s));
            return new ProjectionPageCollection(pages);
        }

        /// <summary>Writes the laid-out report to <paramref name="stream"/> (left open, positioned at its end).</summary>
        public void Publish(Stream stream, FileFormat format)
        {
            if (stream == null) throw new ArgumentNullException("stream");
            if (format != FileFormat.PDF) throw new NotSupportedException("Only PDF output is available.");
            var pages = Generate().Cast<LaidOutPage>().ToList();
            PdfOutput.Write(pages, stream);
        }

        public void Publish(string fileName, FileFormat format)
        {
            using (var fs = File.Create(fileName)) Publish(fs, format);
        }
    }

    /// <summary>Margins of a section's pages, in points.</summary>
    public class Margins
    {
        public float Top { get; set; }
        public float Left { get; set; }
        public float Bottom { get; set; }
        public float Right { get; set; }
    }

    internal sealed class SectionImpl : ISection
    {
        public SectionImpl()
        {
            PageMargins = new Margins { Top = 36, Left = 36, Bottom = 36, Right = 36 };
            Texts = new List<TextImpl>();
        }

        public Margins PageMargins { get; private set; }
        public List<TextImpl> Texts { get; private set; }
        public SectionHeaderImpl Header { get; private set; }
        public SectionHeaderImpl Footer { get; private set; }

        public ISectionHeader AddHeader() { return Header = new SectionHeaderImpl(); }
        public ISectionFooter AddFooter() { return Footer = new SectionHeaderImpl(); }

        public IText AddText()
        {
            var t = new TextImpl();
            Texts.Add(t);
            return t;
        }
    }

    internal sealed class SectionHeaderImpl : ISectionHeader, ISectionFooter
    {
        public float Height { get; set; }
    }

    internal sealed class TextImpl : IText
    {
        public readonly List<RichParagraph> Paragraphs = new List<RichParagraph>();

        public void AddRichContent(string content)
        {
            Paragraphs.AddRange(RichContentParser.Parse(content ?? string.Empty));
        }

        public void AddContent(string content)
        {
            Paragraphs.AddRange(RichContentParser.ParsePlain(content ?? string.Empty));
        }
    }

    internal sealed class ProjectionPageCollection : IProjectionPageCollection
    {
        private readonly List<IProjectionPage> pages;
        public ProjectionPageCollection(List<IProjectionPage> pages) { this.pages = pages; }
        public IProjectionPage this[int index] { get { return pages[index]; } }
        public int Count { get { return pages.Count; } }
        public IEnumerator<IProjectionPage> GetEnumerator() { return pages.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return pages.GetEnumerator(); }
    }
}

namespace Infragistics.Documents.Report.Section
{
    public interface ISection
    {
        Margins PageMargins { get; }
        ISectionHeader AddHeader();
        ISectionFooter AddFooter();
        IText AddText();
    }

    /// <summary>The header band of a section's pages (its Height is kept free above the text).</summary>
    public interface ISectionHeader
    {
        float Height { get; set; }
    }

    /// <summary>The footer band of a section's pages (its Height is kept free below the text).</summary>
    public interface ISectionFooter
    {
        float Height { get; set; }
    }
}

namespace Infragistics.Documents.Report.Text
{
    public interface IText
    {
        /// <summary>Adds text marked up with HTML-like tags (b, i, u, font, br, p, div, center, span).</summary>
        void AddRichContent(string content);

        /// <summary>Adds plain text.</summary>
        void AddContent(string content);
    }
}

namespace Infragistics.Documents.Report.Projection
{
    public interface IProjectionPage
    {
        float Width { get; }
        float Height { get; }

        /// <summary>Draws the page (in points, from the graphics' origin).</summary>
        void Draw(Infragistics.Documents.Graphics.Graphics graphics);
    }

    public interface IProjectionPageCollection : IEnumerable<IProjectionPage>
    {
        IProjectionPage this[int index] { get; }
    }
}

namespace Infragistics.Documents.Graphics
{
    /// <summary>A drawing surface over System.Drawing.Graphics.</summary>
    public class Graphics
    {
        private readonly Stack<System.Drawing.Drawing2D.GraphicsState> states = new Stack<System.Drawing.Drawing2D.GraphicsState>();

        public Graphics(System.Drawing.Graphics graphics)
        {
            if (graphics == null) throw new ArgumentNullException("graphics");
            Target = graphics;
        }

        internal System.Drawing.Graphics Target { get; private set; }

        public void SaveState() { states.Push(Target.Save()); }

        public void RestoreState()
        {
            if (states.Count > 0) Target.Restore(states.Pop());
        }
    }
}
