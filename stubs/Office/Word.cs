// Stands in for Microsoft.Office.Interop.Word (Word's COM automation): the members the project calls.
// Documents are files: Open takes the file, Add starts a blank document that AddPicture fills. SaveAs in
// wdFormatPDF and PrintOut hand the rendering to LibreOffice's headless converter (SaveAs) or put a copy of
// the document into the active printer's spool folder (PrintOut; see LibreOfficeHeadless.Soffice.Spool).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using LibreOfficeHeadless;

namespace Microsoft.Office.Interop.Word
{
    public enum WdSaveFormat { wdFormatDocument = 0, wdFormatPDF = 17 }
    public enum WdPrintOutRange { wdPrintAllDocument = 0 }
    public enum WdPrintOutItem { wdPrintDocumentContent = 0 }
    public enum WdPrintOutPages { wdPrintAllPages = 0 }
    public enum WdOriginalFormat { wdWordDocument = 0 }

    public interface _Application
    {
        Documents Documents { get; }
        Document ActiveDocument { get; }
        string ActivePrinter { get; set; }
        Window ActiveWindow { get; }
        void Quit(object SaveChanges, object OriginalFormat, object RouteDocument);
        void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument);
        void PrintOut(ref object Background, ref object Append, ref object Range, ref object OutputFileName,
            ref object From, ref object To, ref object Item, ref object Copies, ref object Pages, ref object PageType,
            ref object PrintToFile, ref object Collate, ref object FileName, ref object ActivePrinterMacGX,
            ref object ManualDuplexPrint, ref object PrintZoomColumn, ref object PrintZoomRow,
            ref object PrintZoomPaperWidth, ref object PrintZoomPaperHeight);
    }

    public interface Application : _Application { }

    public class ApplicationClass : Application
    {
        private readonly Documents documents;
        /// <summary>
        /// Word starts with the system default printer as ActivePrinter, while this stub reads the
        /// PRINTER environment variable, or empty.
        /// </summary>
        private string activePrinter = Environment.GetEnvironmentVariable("PRINTER") ?? string.Empty;

        public ApplicationClass()
        {
            documents = new Documents();
        }

        public Documents Documents { get { return documents; } }

        public Document ActiveDocument
        {
            get
            {
                // Word throws a COMException here, while this stub throws
                // InvalidOperationException and treats the most recently opened or added document
                // as the active one.
                if (documents.Active == null)
                    throw new InvalidOperationException("This command is not available because no document is open.");
                return documents.Active;
            }
        }

        public string ActivePrinter
        {
            get { return activePrinter; }
            set { activePrinter = value; }
        }

        public Window ActiveWindow { get { return new Window(ActiveDocument.Name); } }

        public void Quit(object SaveChanges, object OriginalFormat, object RouteDocument)
        {
            // Unlike Word, SaveChanges is ignored: the documents are only forgotten, never saved.
            documents.CloseAll();
        }

        public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            documents.CloseAll();
        }

        /// <summary>Prints the active document to ActivePrinter.</summary>
        public void PrintOut(ref object Background, ref object Append, ref object Range, ref object OutputFileName,
            ref object From, ref object To, ref object Item, ref object Copies, ref object Pages, ref object PageType,
            ref object PrintToFile, ref object Collate, ref object FileName, ref object ActivePrinterMacGX,
            ref object ManualDuplexPrint, ref object PrintZoomColumn, ref object PrintZoomRow,
            ref object PrintZoomPaperWidth, ref object PrintZoomPaperHeight)
        {
            DocumentClass doc = (DocumentClass)ActiveDocument;
            // Unlike Word, every argument but Copies is ignored, so the whole document always
            // prints to ActivePrinter.
            int copies = Copies is int ? (int)Copies : 1;
            doc.WithContentFile(file =>
            {
                for (int i = 0; i < copies; i++)
                    Soffice.Spool(activePrinter, file);
            });
        }
    }

    public class Window
    {
        internal Window(string caption) { Caption = caption; }
        public string Caption { get; private set; }
    }

    public class Documents : IEnumerable
    {
        private readonly List<Document> open = new List<Document>();

        internal Document Active { get { return open.Count == 0 ? null : open[open.Count - 1]; } }

        public Document Add(ref object Template, ref object NewTemplate, ref object DocumentType, ref object Visible)
        {
            return Track(new DocumentClass(this, null, "Document" + (open.Count + 1)));
        }

        public Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles,
            ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument,
            ref object WritePasswordTemplate, ref object Format, ref object Encoding, ref object Visible,
            ref object OpenAndRepair, ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform)
        {
            string path = Convert.ToString(FileName);
            // Word reports a missing file with a COMException, while this stub throws
            // FileNotFoundException and ignores every argument but FileName.
            if (!File.Exists(path))
                throw new FileNotFoundException("Word cannot find the file " + path, path);
            return Track(new DocumentClass(this, Path.GetFullPath(path), Path.GetFileName(path)));
        }

        private Document Track(Document doc)
        {
            open.Add(doc);
            return doc;
        }

        internal void Remove(Document doc) { open.Remove(doc); }

        internal void CloseAll() { open.Clear(); }

        /// <summary>Enumerates a snapshot, so documents can be closed while iterating.</summary>
        public IEnumerator GetEnumerator() { return new List<Document>(open).GetEnumerator(); }
    }

    public interface _Document
    {
        string Name { get; }
        Shapes Shapes { get; }
        void SaveAs(ref object FileName, ref object FileFormat, ref object LockComments, ref object Password,
            ref object AddToRecentFiles, ref object WritePassword, ref object ReadOnlyRecommended, ref object EmbedTrueTypeFonts,
            ref object SaveNativePictureFormat, ref object SaveFormsData, ref object SaveAsAOCELetter, ref object Encoding,
            ref object InsertLineBreaks, ref object AllowSubstitutions, ref object LineEnding, ref object AddBiDiMarks);
        void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument);
    }

    public interface Document : _Document { }

    /// <summary>A document: an opened file, or a new one holding the pictures added to it.</summary>
    public class DocumentClass : Document
    {
        private readonly Documents owner;
        private readonly string sourceFile;
        private readonly Shapes shapes = new Shapes();

        internal DocumentClass(Documents owner, string sourceFile, string name)
        {
            this.owner = owner;
            this.sourceFile = sourceFile;
            Name = name;
        }

        public string Name { get; private set; }

        public Shapes Shapes { get { return shapes; } }

        public void SaveAs(ref object FileName, ref object FileFormat, ref object LockComments, ref object Password,
            ref object AddToRecentFiles, ref object WritePassword, ref object ReadOnlyRecommended, ref object EmbedTrueTypeFonts,
            ref object SaveNativePictureFormat, ref object SaveFormsData, ref object SaveAsAOCELetter, ref object Encoding,
            ref object InsertLineBreaks, ref object AllowSubstitutions, ref object LineEnding, ref object AddBiDiMarks)
        {
            // Word saves in any WdSaveFormat and accepts the format as a plain number, while this
            // stub takes only a boxed WdSaveFormat.wdFormatPDF.
            if (!(FileFormat is WdSaveFormat) || (WdSaveFormat)FileFormat != WdSaveFormat.wdFormatPDF)
                throw new NotSupportedException("Only saving as PDF (wdFormatPDF) is available.");
            string target = Path.GetFullPath(Convert.ToString(FileName));
            WithContentFile(file => Soffice.ConvertToPdf(file, target, false));
        }

        public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            // Word saves or prompts according to SaveChanges, while this stub ignores it and never
            // writes the document.
            owner.Remove(this);
        }

        /// <summary>
        /// Gives the document as a file LibreOffice opens: the opened file itself, or for a new document a
        /// flat ODF text file holding its pictures (deleted afterwards).
        /// </summary>
        internal void WithContentFile(Action<string> use)
        {
            if (sourceFile != null)
            {
                use(sourceFile);
                return;
            }
            string file = Path.Combine(Path.GetTempPath(), Name + "-" + Guid.NewGuid().ToString("N") + ".fodt");
            File.WriteAllText(file, shapes.ToFlatOdt(), new UTF8Encoding(false));
            try { use(file); }
            finally { File.Delete(file); }
        }
    }

    public class Shapes
    {
        private readonly List<string> pictures = new List<string>();

        /// <summary>Adds a picture; it is embedded in the document.</summary>
        public void AddPicture(string FileName, ref object LinkToFile, ref object SaveWithDocument, ref object Left,
            ref object Top, ref object Width, ref object Height, ref object Anchor)
        {
            // Word returns the new Shape and throws a COMException for a missing file, while this
            // stub returns nothing, throws FileNotFoundException and ignores the link, position,
            // size and anchor arguments.
            if (!File.Exists(FileName))
                throw new FileNotFoundException("The picture file was not found: " + FileName, FileName);
            pictures.Add(Path.GetFullPath(FileName));
        }

        internal string ToFlatOdt()
        {
            StringBuilder body = new StringBuilder();
            foreach (string picture in pictures)
            {
                double w, h;
                PictureSizeCm(picture, out w, out h);
                body.AppendFormat(CultureInfo.InvariantCulture,
                    "<text:p><draw:frame text:anchor-type=\"as-char\" svg:width=\"{0:0.###}cm\" svg:height=\"{1:0.###}cm\"><draw:image><office:binary-data>{2}</office:binary-data></draw:image></draw:frame></text:p>",
                    w, h, Convert.ToBase64String(File.ReadAllBytes(picture)));
            }
            if (body.Length == 0)
                body.Append("<text:p/>");
            return "<?xml version=\"1.0\" encoding=\"UTF-8\"?>"
                + "<office:document xmlns:office=\"urn:oasis:names:tc:opendocument:xmlns:office:1.0\""
                + " xmlns:text=\"urn:oasis:names:tc:opendocument:xmlns:text:1.0\""
                + " xmlns:draw=\"urn:oasis:names:tc:opendocument:xmlns:drawing:1.0\""
                + " xmlns:svg=\"urn:oasis:names:tc:opendocument:xmlns:svg-compatible:1.0\""
                + " office:version=\"1.2\" office:mimetype=\"application/vnd.oasis.opendocument.text\">"
                + "<office:body><office:text>" + body + "</office:text></office:body></office:document>";
        }

        /// <summary>The picture's own size, scaled down to fit a 17 x 25 cm page area.</summary>
        private static void PictureSizeCm(string picture, out double w, out double h)
        {
            using (System.Drawing.Image img = System.Drawing.Image.FromFile(picture))
            {
                w = img.Width / (img.HorizontalResolution > 0 ? img.HorizontalResolution : 96f) * 2.54;
                h = img.Height / (img.VerticalResolution > 0 ? img.VerticalResolution : 96f) * 2.54;
            }
            double scale = Math.Min(1.0, Math.Min(17.0 / w, 25.0 / h));
            w *= scale;
            h *= scale;
        }
    }
}
