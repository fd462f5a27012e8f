using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// PDF conversion in the program: the engine chosen in the PDF group's navigator (OpenOffice.org, served by
    /// LibreOffice behind the UNO stand-in) and the conversion panel's "Konvertovat do PDF".
    /// Needs OpenOffice.org registered on the machine (HKLM\SOFTWARE\OpenOffice.org, as its installer does).
    /// </summary>
    [Collection("Program")]
    public class PdfJobTests : IDisposable
    {
        private readonly ProgramHarness app;
        private readonly string dir = Path.Combine(Path.GetTempPath(), "pdfjob-" + Guid.NewGuid().ToString("N"));

        public PdfJobTests(ProgramHarness app)
        {
            this.app = app;
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        /// <summary>The PDF group with the OpenOffice engine picked in its navigator and the files listed in the panel.</summary>
        private void Prepare(params string[] files)
        {
            var explorer = ProgramHarness.Find<Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar>(app.Main, "MainExplorerBar");
            explorer.SelectedGroup = explorer.Groups["groupPdf"];
            RadioButton openOffice = ProgramHarness.All(ProgramHarness.Find<Control>(app.Main, "conversionToPdfNavigatorPanel1"))
                .OfType<RadioButton>().Single(r => r.Text.StartsWith("OpenOffice.org"));
            Assert.True(openOffice.Enabled, "OpenOffice.org is not registered on this machine");
            openOffice.PerformClick();
            var list = ProgramHarness.Find<SecurePack.Controls.ListView>(ProgramHarness.Find<Control>(app.Main, "pdfConversionPanel1"), "listView1");
            list._SelectedFiles = files.ToList();
        }

        /// <summary>A Word document and a text file become PDFs beside them; a type the engine does not take is left out.</summary>
        [Fact]
        public void Convert_WithOpenOfficeEngine_WritesPdfsOfSupportedFiles()
        {
            string rtf = Path.Combine(dir, "dopis.rtf");
            File.WriteAllText(rtf, @"{\rtf1\ansi{\fonttbl{\f0 Arial;}}\f0 Vazeny pane,\par posilame fakturu.\par}");
            string txt = Path.Combine(dir, "zprava.txt");
            File.WriteAllText(txt, "Zpráva o činnosti\n", Encoding.UTF8);
            string csv = Path.Combine(dir, "tabulka.csv");
            File.WriteAllText(csv, "a;b\n1;2\n");

            app.Invoke(() => Prepare(rtf, txt, csv));
            app.ClickTool("toolPdfActionStartConversion");
            // the result comes in a message box of the conversion's worker thread; the panel is usable again when it ends
            string seen = null;
            DateTime until = DateTime.Now.AddSeconds(90);
            while (!app.Invoke(() => seen != null && ProgramHarness.Find<Control>(ProgramHarness.Find<Control>(app.Main, "pdfConversionPanel1"), "btnAdd").Enabled)
                && DateTime.Now < until)
            {
                Form box = Application.OpenForms.Cast<Form>().ToList().FirstOrDefault(f => f.InvokeRequired && f.Text == "Konverze PDF");
                if (box != null && seen == null)
                {
                    seen = (string)box.Invoke((Func<string>)(() => ProgramHarness.TextOf(box)));
                    box.BeginInvoke((Action)(() => ProgramHarness.Click(box, "OK")));
                }
                Thread.Sleep(100);
            }

            Assert.Contains("Konverze byla úspěšně dokončena.", seen);
            foreach (string pdf in new[] { "dopis.pdf", "zprava.pdf" })
                Assert.Equal("%PDF-", Encoding.ASCII.GetString(File.ReadAllBytes(Path.Combine(dir, pdf)), 0, 5));
            Assert.False(File.Exists(Path.Combine(dir, "tabulka.pdf")));
        }

        /// <summary>A list with no type the engine converts is refused before anything runs.</summary>
        [Fact]
        public void Convert_OnlyUnsupportedFiles_IsRefused()
        {
            string csv = Path.Combine(dir, "tabulka.csv");
            File.WriteAllText(csv, "a;b\n");
            app.Invoke(() => Prepare(csv));
            ProgramHarness.Reply refused = app.Answer("Není vybrán žádný soubor konvertovatelný do formátu PDF!", "OK");
            app.ClickTool("toolPdfActionStartConversion");
            Assert.True(refused.Done);
        }
    }
}
