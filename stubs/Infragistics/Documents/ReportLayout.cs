// Part of the stand-in for Infragistics.Documents.Report: breaks rich paragraphs into lines on A4 pages
// (metrics of the PDF standard fonts, Czech text in Cp1250), draws a page on System.Drawing.Graphics and
// writes the pages as a PDF through iTextSharp.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using iTextSharp.text.pdf;
using Infragistics.Documents.Report.Projection;

namespace Infragistics.Documents.Report
{
    internal sealed class PlacedRun
    {
        public string Text;
        public RunStyle Style;
        public float X, Width;
    }

    internal sealed class PlacedLine
    {
        public float Baseline;
        public readonly List<PlacedRun> Runs = new List<PlacedRun>();
    }

    internal sealed class LaidOutPage : IProjectionPage
    {
        public LaidOutPage(float width, float height)
        {
            Width = width;
            Height = height;
        }

        public float Width { get; private set; }
        public float Height { get; private set; }
        public readonly List<PlacedLine> Lines = new List<PlacedLine>();

        public void Draw(Infragistics.Documents.Graphics.Graphics graphics)
        {
            var g = graphics.Target;
            var state = g.Save();
            try
            {
                // work in points, the page's own unit (a printer's graphics under Mono draws in points
                // whatever DPI it reports)
                g.PageUnit = GraphicsUnit.Point;
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                foreach (var line in Lines)
                {
                    foreach (var run in line.Runs)
                    {
                        string text = run.Text.TrimEnd(' ');
                        if (text.Length == 0) continue;
                        var st = run.Style;
                        var fs = (st.Bold ? FontStyle.Bold : 0) | (st.Italic ? FontStyle.Italic : 0) | (st.Underline ? FontStyle.Underline : 0);
                        // the screen font may be wider than the PDF font the line was laid out with: make it smaller to fit
                        // (a printer's graphics under Mono keeps the glyph advances of a squeezing transform unscaled)
                        var font = new Font(Fonts.GdiFamily(st.Face), st.Size, fs, GraphicsUnit.Point);
                        float actual = g.MeasureString(text, font, PointF.Empty, StringFormat.GenericTypographic).Width;
                        float wanted = Fonts.Width(text, st);
                        if (actual > wanted && actual > 0)
                        {
                            var smaller = new Font(Fonts.GdiFamily(st.Face), st.Size * wanted / actual, fs, GraphicsUnit.Point);
                            font.Dispose();
                            font = smaller;
                        }
                        using (font)
                        using (var brush = new SolidBrush(st.Color))
                        {
                            float top = line.Baseline - font.Size * font.FontFamily.GetCellAscent(fs) / font.FontFamily.GetEmHeight(fs);
                            g.DrawString(text, font, brush, run.X, top, StringFormat.GenericTypographic);
                        }
                    }
                }
            }
            finally { g.Restore(state); }
        }
    }

    internal static class Fonts
    {
        private static readonly Dictionary<string, BaseFont> cache = new Dictionary<string, BaseFont>();

        private static string Family(string face)
        {
            string f = (face ?? string.Empty).ToLowerInvariant();
            if (f.Contains("times") || f.Contains("serif") && !f.Contains("sans")) return "times";
            if (f.Contains("courier") || f.Contains("mono")) return "courier";
            return "helvetica";
        }

        public static string GdiFamily(string face)
        {
            switch (Family(face))
            {
                case "times": return "Times New Roman";
                case "courier": return "Courier New";
                default: return "Arial";
            }
        }

        public static BaseFont Get(RunStyle s)
        {
            string name;
            switch (Family(s.Face))
            {
                case "times":
                    name = s.Bold ? (s.Italic ? BaseFont.TIMES_BOLDITALIC : BaseFont.TIMES_BOLD) : (s.Italic ? BaseFont.TIMES_ITALIC : BaseFont.TIMES_ROMAN);
                    break;
                case "courier":
                    name = s.Bold ? (s.Italic ? BaseFont.COURIER_BOLDOBLIQUE : BaseFont.COURIER_BOLD) : (s.Italic ? BaseFont.COURIER_OBLIQUE : BaseFont.COURIER);
                    break;
                default:
                    name = s.Bold ? (s.Italic ? BaseFont.HELVETICA_BOLDOBLIQUE : BaseFont.HELVETICA_BOLD) : (s.Italic ? BaseFont.HELVETICA_OBLIQUE : BaseFont.HELVETICA);
                    break;
            }
            lock (cache)
            {
                BaseFont bf;
                if (!cache.TryGetValue(name, out bf))
                    cache[name] = bf = BaseFont.CreateFont(name, BaseFont.CP1250, BaseFont.NOT_EMBEDDED);
                return bf;
            }
        }

        public static float Width(string text, RunStyle s) { return Get(s).GetWidthPoint(text, s.Size); }
    }

    internal static class ReportLayout
    {
        /// <summary>
        /// Every page is A4 portrait, whatever the section asks for. In Infragistics, a section's
        /// page size and orientation set the page.
        /// </summary>
        public const float PageWidth = 595.28f, PageHeight = 841.89f;

        public static List<IProjectionPage> Layout(SectionImpl section)
        {
            var m = section.PageMargins;
            float top = m.Top + (section.Header != null ? section.Header.Height : 0);
            float bottom = PageHeight - m.Bottom - (section.Footer != null ? section.Footer.Height : 0);
            float left = m.Left, width = Math.Max(10f, PageWidth - m.Left - m.Right);

            var pages = new List<IProjectionPage>();
            var page = new LaidOutPage(PageWidth, PageHeight);
            pages.Add(page);
            float y = top;

            // Only the section's texts are placed here. An Infragistics section also lays out the
            // tables, images and other elements added to it.
            foreach (var text in section.Texts)
            {
                foreach (var para in text.Paragraphs)
                {
                    foreach (var words in BreakLines(para, width))
                    {
                        float lineSize = 0;
                        foreach (var w in words) lineSize = Math.Max(lineSize, w.Style.Size);
                        if (words.Count == 0) lineSize = LastSize(para);
                        float height = lineSize * 1.2f;
                        if (y + height > bottom && page.Lines.Count > 0)
                        {
                            page = new LaidOutPage(PageWidth, PageHeight);
                            pages.Add(page);
                            y = top;
                        }
                        var line = new PlacedLine { Baseline = y + lineSize };
                        float used = 0;
                        foreach (var w in words) used += w.Width;
                        float x = left;
                        if (para.Align == ParagraphAlign.Center) x += (width - used) / 2;
                        else if (para.Align == ParagraphAlign.Right) x += width - used;
                        foreach (var w in words)
                        {
                            line.Runs.Add(new PlacedRun { Text = w.Text, Style = w.Style, X = x, Width = w.Width });
                            x += w.Width;
                        }
                        page.Lines.Add(line);
                        y += height;
                    }
                }
            }
            return pages;
        }

        private static float LastSize(RichParagraph p)
        {
            return p.Runs.Count > 0 ? p.Runs[p.Runs.Count - 1].Style.Size : 10f;
        }

        /// <summary>Splits a paragraph into lines of pieces (words with their following space) that fit <paramref name="width"/>.</summary>
        private static List<List<PlacedRun>> BreakLines(RichParagraph para, float width)
        {
            var lines = new List<List<PlacedRun>>();
            var line = new List<PlacedRun>();
            float used = 0;
            foreach (var run in para.Runs)
            {
                foreach (var piece in SplitKeepingSpaces(run.Text))
                {
                    float w = Fonts.Width(piece, run.Style);
                    float visible = Fonts.Width(piece.TrimEnd(' '), run.Style);
                    if (used + visible > width && line.Count > 0)
                    {
                        lines.Add(line);
                        line = new List<PlacedRun>();
                        used = 0;
                        if (piece.Trim().Length == 0) continue;
                    }
                    line.Add(new PlacedRun { Text = piece, Style = run.Style, Width = w });
                    used += w;
                }
            }
            lines.Add(line);
            return lines;
        }

        private static IEnumerable<string> SplitKeepingSpaces(string text)
        {
            int start = 0;
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == ' ')
                {
                    yield return text.Substring(start, i - start + 1);
                    start = i + 1;
                }
            }
            if (start < text.Length) yield return text.Substring(start);
        }
    }

    internal static class PdfOutput
    {
        public static void Write(List<LaidOutPage> pages, Stream stream)
        {
            var doc = new iTextSharp.text.Document(new iTextSharp.text.Rectangle(ReportLayout.PageWidth, ReportLayout.PageHeight), 0, 0, 0, 0);
            var writer = PdfWriter.GetInstance(doc, stream);
            writer.CloseStream = false;
            doc.Open();
            bool first = true;
            foreach (var page in pages)
            {
                if (!first) doc.NewPage();
                first = false;
                var cb = writer.DirectContent;
                if (page.Lines.Count == 0)
                {
                    // an empty page still has to exist in the file
                    cb.SetLiteral(" ");
                }
                foreach (var line in page.Lines)
                {
                    foreach (var run in line.Runs)
                    {
                        if (run.Text.Trim().Length == 0) continue;
                        var st = run.Style;
                        float baseline = page.Height - line.Baseline;
                        cb.BeginText();
                        cb.SetFontAndSize(Fonts.Get(st), st.Size);
                        cb.SetRgbColorFill(st.Color.R, st.Color.G, st.Color.B);
                        cb.SetTextMatrix(run.X, baseline);
                        cb.ShowText(run.Text);
                        cb.EndText();
                        if (st.Underline)
                        {
                            cb.SetRgbColorStroke(st.Color.R, st.Color.G, st.Color.B);
                            cb.SetLineWidth(st.Size / 18f);
                            cb.MoveTo(run.X, baseline - st.Size / 8f);
                            cb.LineTo(run.X + Fonts.Width(run.Text.TrimEnd(' '), st), baseline - st.Size / 8f);
                            cb.Stroke();
                        }
                    }
                }
            }
            doc.Close();
        }
    }
}
