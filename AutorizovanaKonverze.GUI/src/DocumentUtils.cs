/*
 * Builds Infragistics reports from rich-text content, then prints them, previews them, renders
 * them as a PDF stream, and decrypts stored PDFs to open or export them. The static fields hold
 * state shared between calls. ShowPrintDialog, ShowPreviewWindow and GetDolozka store the text in
 * contentToPrint, and printDocument_PrintPage rebuilds the report from it on each page event.
 * currentPageIndex persists across those events so each one draws the next page. GetDolozka turns
 * off the default top margin only while it builds its one report.
 */
using System;
using System.IO;
using System.Linq;
using Infragistics.Documents.Report;
using Infragistics.Documents.Report.Section;
using Infragistics.Documents.Report.Text;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Drawing;
using Infragistics.Win.Printing;
using Infragistics.Documents.Report.Projection;
using Infragistics.Win.UltraWinToolbars;
using Graphics = Infragistics.Documents.Graphics.Graphics;
using AutorizovanaKonverze.Global;
using Utils = AutorizovanaKonverze.Global.Utils;

namespace AutorizovanaKonverze.GUI
{
    /// <summary>
    /// Třída which pracuje s dokumenty
    /// </summary>
    public static class DocumentUtils
    {
        /// <summary>
        /// Content ktery se tiskne
        /// </summary>
        private static string contentToPrint;
        /// <summary>
        /// Offset na y pos.
        /// </summary>
        private static int offsetOfText = 0;
        /// <summary>
        /// Použít default offset z gora.
        /// </summary>
        private static bool useDefaultOffset = true;
        /// <summary>
        /// Index stránky, která se tiskne.
        /// </summary>
        private static int currentPageIndex = 0;

        /// <summary>
        /// Nastaví rozložení dokumentu.
        /// </summary>
        /// <param name="section"></param>
        private static void SetLayout(ref ISection section)
        {
            // The top margin is taken from offsetOfText only while GetDolozka has cleared
            // useDefaultOffset; every other caller gets a fixed 25.
            if (useDefaultOffset)
                section.PageMargins.Top = 25;
            else
                section.PageMargins.Top = offsetOfText;
            // The remaining margins are fixed, with a wider right margin (60) than the others
            // (25).
            section.PageMargins.Left = 25f;
            section.PageMargins.Bottom = 25f;
            section.PageMargins.Right = 60f;
        }

        /// <summary>
        /// Nastaví Header
        /// </summary>
        /// <param name="section"></param>
        private static void SetHeader(ref ISection section)
        {
            // The header is added with no content placed in it.
            section.AddHeader();
        }

        /// <summary>
        /// Nastaví footer
        /// </summary>
        /// <param name="section"></param>
        private static void SetFooter(ref ISection section)
        {
            section.AddFooter();
        }

        /// <summary>
        /// Upraví velikost textu
        /// </summary>
        /// <param name="content"></param>
        private static void FormatContent(ref string content)
        {
            // Null content is left unchanged.
            if (content == null)
                return;

            // Converts HTML-style font sizes 1–7 to point sizes, for example size="3" becomes
            // size="13". Only double-quoted values match, so size='3' or size=3 stay as they are.
            // Running 1 first is harmless: an output such as size="13" never contains size="1"
            // followed by a quote.
            content = content.Replace("size=\"1\"", "size=\"9\"");
            content = content.Replace("size=\"2\"", "size=\"10\"");
            content = content.Replace("size=\"3\"", "size=\"13\"");
            content = content.Replace("size=\"4\"", "size=\"16\"");
            content = content.Replace("size=\"5\"", "size=\"18\"");
            content = content.Replace("size=\"6\"", "size=\"24\"");
            content = content.Replace("size=\"7\"", "size=\"30\"");

        }

        /// <summary>
        /// Vytvoří report.
        /// </summary>
        /// <param name="richContent"></param>
        /// <returns></returns>
        public static Report CreateReport(string richContent)
        {
            // Every call builds a fresh report with one section, so printing a large text
            // regenerates the whole layout each time.
            Report report = new Report();
            ISection section = report.AddSection();
            // SetLayout reads useDefaultOffset at this moment, which is why GetDolozka changes the
            // flag before calling and restores it afterwards.
            SetLayout(ref section);
            SetHeader(ref section);
            SetFooter(ref section);

            // The ref rewrites only this method's copy of the parameter; the caller's string and
            // contentToPrint are not modified.
            FormatContent(ref richContent);

            IText text = section.AddText();
            text.AddRichContent(richContent);

            return report;
        }

        /// <summary>
        /// Vytvoří report page.
        /// </summary>
        public static IProjectionPage GenerateReportPage()
        {

            // vytvorim report, ktery chci printnout
            Report report = CreateReport(contentToPrint);
            if (report == null)
                return null;

            // z reportu ziskam pages
            IProjectionPageCollection pages = report.Generate();
            // Content that lays out to no pages yields null.
            if (pages == null || pages.Count() == 0)
                return null;

            // Only the first page is returned; the PrintPage handler walks all pages itself.
            return pages[0];
        }

        /// <summary>
        /// Vytvoří report.
        /// </summary>
        public static Report GenerateReport()
        {
            // vytvorim report, ktery chci printnout
            Report report = CreateReport(contentToPrint);
            return report;

        }

        /// <summary>
        /// Zobrazí tiskový dialog, v principu tisknutí prohlášení.
        /// </summary>
        /// <param name="content">Obsah dokumentu</param>
        public static void ShowPrintDialog(string content, string documentName)
        {
            // Stored in a static field because the PrintPage handler has no other way to receive
            // the text. It is set even if the dialog is cancelled.
            contentToPrint = content;

            PrintDialog printDlg = new PrintDialog();
            if (printDlg.ShowDialog() == DialogResult.OK)
            {
                UltraPrintDocument printDocument = new UltraPrintDocument();
                // Print raises this handler once per page until it reports HasMorePages as false.
                printDocument.PrintPage += new PrintPageEventHandler(printDocument_PrintPage);
                printDocument.DocumentName = documentName;
                // Prints with the printer and options the user picked in the dialog.
                printDocument.PrinterSettings = printDlg.PrinterSettings;
                printDocument.Print();
            }
        }

        /// <summary>
        /// Zobrazí dialog s tiskovým náhledem. S možností tisknout.
        /// </summary>
        /// <param name="content">Obsah dokumentu</param>
        public static void ShowPreviewWindow(string content)
        {
            contentToPrint = content;

            // The preview reuses the same PrintPage handler, so the preview and the printed output
            // paginate identically.
            Infragistics.Win.Printing.UltraPrintDocument printDocument = new Infragistics.Win.Printing.UltraPrintDocument();
            Infragistics.Win.Printing.UltraPrintPreviewDialog previewDialog = new Infragistics.Win.Printing.UltraPrintPreviewDialog();
            printDocument.PrintPage += new PrintPageEventHandler(printDocument_PrintPage);
            previewDialog.Document = printDocument;
            previewDialog.FindForm().WindowState = FormWindowState.Maximized;
            previewDialog.Style = ToolbarStyle.Default;
            previewDialog.ShowDialog();
        }

        /// <summary>
        /// Event handler pro tisk dokumentu
        /// </summary>
        public static void printDocument_PrintPage(object sender, PrintPageEventArgs e)
        {

            // The report is regenerated for every page event. For a three-page text, the events
            // draw indexes 0, 1 and 2. After the third, currentPageIndex is 3, HasMorePages is
            // false and the index resets to 0.
            Report report = CreateReport(contentToPrint);
            IProjectionPageCollection pages = report.Generate();
            if (pages == null || pages.Count() == 0)
                return;
            // Keeps a leftover index from going out of range when the new content produces fewer
            // pages than the previous run.
            if (currentPageIndex >= pages.Count())
                currentPageIndex = 0;
            IProjectionPage page = pages[currentPageIndex];

            // jakmile mam designed page musim ji presunout pomoci projections do 
            // grafickeho objektu coz nam ulozi spravu.
            Graphics g = new Graphics(e.Graphics);
            // The drawing is wrapped in save and restore so page.Draw leaves the printer graphics
            // state as it found it.
            g.SaveState();
            page.Draw(g);
            g.RestoreState();

            currentPageIndex++;
            e.HasMorePages = currentPageIndex < pages.Count();
            if (!e.HasMorePages)
                currentPageIndex = 0;
        }

        /// <summary>
        /// Získá dolozku s určitým offsetem.
        /// </summary>
        /// <param name="content"></param>
        /// <param name="offsetY"></param>
        /// <returns></returns>
        public static Stream GetDolozka(string content, int offsetY)
        {

            // Sets the text and a custom top offset in pixels or points, builds the report, and
            // then restores the default margin for later print or preview calls.
            contentToPrint = content;
            offsetOfText = offsetY;
            useDefaultOffset = false;
            Report report = GenerateReport();
            useDefaultOffset = true;
            if (report == null)
                return null;

            // The caller receives the in-memory PDF and is responsible for reading and disposing
            // the stream.
            Stream stream = new MemoryStream();
            report.Publish(stream, FileFormat.PDF);

            return stream;
        }

        /// <summary>
        /// Otevře pdf soubor.
        /// </summary>
        public static void ShowFile(string guid)
        {
            try
            {

                // Decrypts into the temp folder under the guid's name; StreamWriter overwrites any
                // earlier copy there.
                string path = Path.Combine(Path.GetTempPath(), guid + ".pdf");
                // The stored file name is appended directly, so GetDocumentStorePath must end with
                // a directory separator.
                using (StreamReader fileReader = new StreamReader(Paths.GetDocumentStorePath() + guid + ".pdf.dbf"))
                {
                    using (StreamWriter fileWriter = new StreamWriter(path))
                    {
                        // Operates on the underlying byte streams, so the readers' text encoding
                        // plays no part in the decryption.
                        Utils.Crypto2.DecryptAndWriteToStreamOneOff(fileReader.BaseStream, fileWriter.BaseStream);
                    }
                }
                // Opens the decrypted file with the shell's default PDF handler.
                System.Diagnostics.Process.Start(path);
            }
            catch
            {
                // Any failure, whether a missing store file, a decryption error or no PDF handler,
                // is reported to the user and not rethrown.
                SystemDialogs.ShowError("Soubor " + guid + ".pdf nelze otevřít");
            }
        }

        /// <summary>
        /// Exportuje pdf soubor.
        /// </summary>
        public static void ExportFile(string guid, string nameOfFile)
        {
            try
            {
                using (SaveFileDialog dialog = new SaveFileDialog())
                {
                    dialog.Filter = "pdf soubory (*.pdf)|*.pdf";
                    dialog.AddExtension = true;
                    dialog.DefaultExt = "pdf";
                    dialog.Title = "Export konvertovaného souboru";
                    dialog.FileName = nameOfFile;

                    // If the dialog is cancelled, nothing is read or written.
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        using (StreamReader fileReader = new StreamReader(Paths.GetDocumentStorePath() + guid + ".pdf.dbf"))
                        {
                            using (StreamWriter fileWriter = new StreamWriter(dialog.FileName))
                            {
                                Utils.Crypto2.DecryptAndWriteToStreamOneOff(fileReader.BaseStream, fileWriter.BaseStream);
                            }
                        }
                    }
                }
            }
            catch
            {
                // Export errors are swallowed in the same way as in ShowFile, after any partial
                // output may already have been written.
                SystemDialogs.ShowError("Soubor " + guid + ".pdf nelze exportovat");
            }
        }

        /// <summary>
        /// Otevře pdf soubor.
        /// </summary>
        public static void ShowFilePath(string path)
        {
            try
            {
                // The path is handed to the shell as is, with no decryption, so it must point at a
                // readable file.
                System.Diagnostics.Process.Start(path);
            }
            catch
            {
                SystemDialogs.ShowError("Soubor " + path + " nelze otevřít");
            }
        }
    }
}
