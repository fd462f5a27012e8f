/*
 * Runs whole conversion jobs in the shared running program against VerifyServices. The constructor
 * points the saved service URL at its port, gives the harness login the Czech POINT account
 * referent/heslo and signer.pfx as commercial certificate, and sets a default input designation;
 * Dispose writes back only the global settings. A test registers app.Answer replies in the order
 * the windows will appear, each ready predicate waiting on an earlier Reply's Done, and then
 * clicks the tool whose modal chain uses them. The asserts read the conversion books, the
 * decrypted document store, the clause's print preview and the print queue.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;
using AutorizovanaKonverze.Database;
using AutorizovanaKonverze.Global;
using AutorizovanaKonverze.Global.Service;
using AutorizovanaKonverze.Global.Utils;
using AutorizovanaKonverze.GUI;
using AutorizovanaKonverze.GUI.Controls;
using DBLibrary;
using Infragistics.Win.UltraWinGrid;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// Authorized conversion in the running program against the services stand-in (Czech POINT
    /// account referent/heslo): the main window's tools, its conversion books and its settings window.
    /// </summary>
    [Collection("Program")]
    public class ConversionJobTests : IClassFixture<VerifyServices>, IDisposable
    {
        private readonly ProgramHarness app;
        private readonly VerifyServices services;
        private readonly ProgramRun run;
        /// <summary>
        /// Loaded while fields are initialised, before the constructor changes the URL, so Dispose
        /// can write it back.
        /// </summary>
        private readonly ConversionGlobalSettingsXml globalSettings = DatabaseOperation.LoadConversionGlobalSettings();
        /// <summary>
        /// Eight hex characters that make the file names unique per test, so Book by file name
        /// finds only this test's rows.
        /// </summary>
        private readonly string name = Guid.NewGuid().ToString("N").Substring(0, 8);

        public ConversionJobTests(ProgramHarness app, VerifyServices services)
        {
            this.app = app;
            this.services = services;
            run = new ProgramRun(app, services);
            var settings = DatabaseOperation.LoadConversionGlobalSettings();
            // The URL of the VerifyServices port, which serves the Czech POINT requests.
            settings.serviceUrl = ServiceUrl;
            DatabaseOperation.SaveConversionGlobalSettings(settings);
            DatabaseOperation.ResetCachedSettings();
            // the logged-in user in the conversion database (as its creation puts it there; the harness may have
            // found the account made by an earlier run), its Czech POINT account and commercial certificate (the settings window's test sets them)
            DatabaseOperation.SynchroniseUser(ProgramHarness.Login, ProgramHarness.FullName);
            DatabaseOperation.SaveCzechpointSettings(ProgramHarness.Login, "referent", "heslo");
            DatabaseOperation.AddCommercialCertificate(ProgramHarness.Login, Thumbprint, Pfx, "test");
            var defaults = DatabaseOperation.LoadConversionSettings();
            defaults.Evidence.Oznaceni_vstupu = "Spis 1";
            DatabaseOperation.SaveConversionSettings(defaults);
        }

        public void Dispose()
        {
            DatabaseOperation.SaveConversionGlobalSettings(globalSettings);
            DatabaseOperation.ResetCachedSettings();
            run.Dispose();
        }

        /// <summary>
        /// Used both to set the URL and, in the settings test, as the value the settings window
        /// must save.
        /// </summary>
        private string ServiceUrl { get { return "http://127.0.0.1:" + services.Port + "/czechpoint/downloadTemplate.do"; } }
        private string Pfx { get { return Path.Combine(services.Folder, "signer.pfx"); } }
        /// <summary>
        /// Opens signer.pfx on every read.
        /// </summary>
        private string Thumbprint { get { return new X509Certificate2(Pfx, "test").Thumbprint; } }

        /// <summary>Drops the files on the conversion dialog's file list and starts "Konvertovat vše".</summary>
        private static void DropAndConvertAll(Form dialog, params string[] files)
        {
            ProgramHarness.Drop(ProgramHarness.Find<UltraGrid>(dialog, "gridFiles"), files);
            // Posted after the drop, so the click runs once the dropped files are in the list.
            dialog.BeginInvoke((Action)(() => ProgramHarness.Click(dialog, "Konvertovat vše")));
        }

        /// <summary>The answers that end a conversion: its result message, then "Ukončit" on the dialog.</summary>
        private ProgramHarness.Reply Finish(string result)
        {
            // The result message is answered first; Ukončit waits until that reply is done.
            ProgramHarness.Reply seen = app.Answer(result, "OK");
            app.Answer("ConversionDialog", "Ukončit", null, f => seen.Done);
            return seen;
        }

        private List<GridViewConversionInformations> Book(eConversionType type, string file)
        {
            return DatabaseOperation.GetConversions(type).Where(c => c.vstupniDokument == file).ToList();
        }

        private static byte[] Stored(int conversionId)
        {
            // The GUID is appended straight to the store path, so that path must end with a
            // separator; the file holds the encrypted PDF.
            using (var encrypted = File.OpenRead(Paths.GetDocumentStorePath() + DatabaseOperation.GetGuidByConversionID(conversionId) + ".pdf.dbf"))
            using (var clear = new MemoryStream())
            {
                // The whole document is decrypted into memory.
                Crypto2.DecryptAndWriteToStreamOneOff(encrypted, clear);
                return clear.ToArray();
            }
        }

        private static int Pages(byte[] pdf)
        {
            // GetNumberOfPages takes a path, so the bytes go to a temporary file that is deleted
            // afterwards.
            string file = Path.GetTempFileName();
            File.WriteAllBytes(file, pdf);
            int pages = PdfOperations.GetNumberOfPages(file);
            File.Delete(file);
            return pages;
        }

        /// <summary>The EL tool's dialog has each dropped file verified first (the main window's
        /// verification wizard): the signed PDF is converted and listed in the EL book, the unsigned one is refused.</summary>
        [Fact]
        public void ElConversion_SignedPdfConvertedUnsignedRefused_ListedInElBook()
        {
            services.Sign("signer.pfx", false, run.Folder.Pdf(name + ".pdf"));
            // The signed copy is named name_SIGNED.pdf; the unsigned file is a new PDF with a
            // different name.
            string signed = run.Folder.Path(name + "_SIGNED.pdf"), unsigned = run.Folder.Pdf("bez-" + name + ".pdf");
            // Registers the test CA for the harness login, so the signed file's chain is known.
            DBOperations.AddCACert(ProgramHarness.Login, false, services.Ca());

            app.Answer("ConversionDialog", null, f => DropAndConvertAll(f, signed, unsigned));
            // The message that reports a partial success.
            ProgramHarness.Reply result = app.Answer("některé soubory však nebyly zkonvertovány", "OK");
            // The verification results window is closed only after the result message, and Ukončit
            // follows once that is done.
            ProgramHarness.Reply shown = app.Answer("VerificationResultsForm", null, f => f.Close(), f => result.Done);
            app.Answer("ConversionDialog", "Ukončit", null, f => shown.Done);
            app.ClickTool("newELConversion", 120);

            Assert.True(result.Done);
            Assert.Single(Book(eConversionType.EL, Path.GetFileName(signed)));
            Assert.Empty(Book(eConversionType.EL, Path.GetFileName(unsigned)));
            Assert.Contains(Path.GetFileName(signed), run.Shown("conversionBookEL"));
        }

        /// <summary>With a qualified certificate registered (the program checks it against its hidden
        /// list of Czech authorities, so the test begins behind that check), the LE tool's conversion stores the
        /// PDF signed with it and timestamped by the service.</summary>
        [Fact]
        public void LeConversion_StoresPdfSignedWithQualifiedCertificateAndServiceTimestamp()
        {
            // Adds the qualified certificate, which the constructor does not register and which
            // the LE conversion requires.
            DatabaseOperation.AddQualifiedCertificate(ProgramHarness.Login, Thumbprint, Pfx, "test");
            string pdf = run.Folder.Pdf(name + ".pdf");

            app.Answer("ConversionDialog", null, f => DropAndConvertAll(f, pdf));
            ProgramHarness.Reply result = Finish("Konverze proběhla v pořádku");
            app.ClickTool("newLEConversion", 120);

            Assert.True(result.Done);

            GridViewConversionInformations row = Book(eConversionType.LE, name + ".pdf").Single();
            // The clause holds a timestamp serial number element, so the service's timestamp
            // reached the record.
            Assert.Contains("<identita_casoveho_razitka_seriove_cislo>", DatabaseOperation.GetConversion(row.idKonverze).VysledekKonverze.Dolozka);
            byte[] stored = Stored(row.idKonverze);
            // The stored PDF has a clause page added; the scan test shows the same, with two
            // scanned pages stored as three.
            Assert.Equal(2, Pages(stored));
            // Read as ASCII only to find the PDF signature markers: the signed /ByteRange and the
            // adbe.pkcs7 sub-filter.
            string text = Encoding.ASCII.GetString(stored);
            Assert.Contains("/ByteRange", text);
            Assert.Contains("adbe.pkcs7", text);
        }

        /// <summary>The Scan tool scans two pages (WIA stand-in), Ukončit opens the LE conversion with
        /// the scan (MainForm.ScanFile), which is stored with the clause page.</summary>
        [Fact]
        public void Scan_TwoPagesFromScanner_ThenLeConversionOfTheScan()
        {
            DatabaseOperation.AddQualifiedCertificate(ProgramHarness.Login, Thumbprint, Pfx, "test");
            string image = run.Folder.Path("strana.bmp");
            using (var bmp = new Bitmap(210, 297))
            {
                using (var g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    g.DrawString("Strana", SystemFonts.DefaultFont, Brushes.Black, 10, 10);
                }
                bmp.Save(image, ImageFormat.Bmp);
            }
            // WIA's ShowAcquireImage reads this setting on every scan and each page is saved as a
            // copy of this image; finally clears it, so later tests have no scanner.
            Environment.SetEnvironmentVariable("WIA_SCAN_IMAGE", image);
            string scanned = null;
            ProgramHarness.Reply result;
            try
            {
                ProgramHarness.Reply added = null;
                // Each pass queues the replies for one page: the scan click, No to viewing it, Yes
                // to adding it, and OK to the confirmation. The second pass's click waits for the
                // first page's confirmation.
                for (int page = 0; page < 2; page++)
                {
                    ProgramHarness.Reply before = added;
                    app.Answer("ScanningDialog", "Scanovat stránku", null, f => before == null || before.Done);
                    app.Answer("zobrazit naskenovaný", "No");
                    app.Answer("přidat naskenovaný", "Yes");
                    added = app.Answer("Stránka byla úspěšně přidána", "OK");
                }
                ProgramHarness.Reply second = added;
                // Ukončit waits for the second confirmation; FullFilePath gives the scanned PDF,
                // which opens in the LE conversion dialog.
                app.Answer("ScanningDialog", "Ukončit", f => scanned = ((ScanningDialog)f).FullFilePath, f => second.Done);
                app.Answer("ConversionDialog", "Konvertovat vše");
                result = Finish("Konverze proběhla v pořádku");
                app.ClickTool("Scan", 120);
            }
            finally
            {
                Environment.SetEnvironmentVariable("WIA_SCAN_IMAGE", null);
            }

            Assert.True(result.Done);
            Assert.Equal(2, PdfOperations.GetNumberOfPages(scanned));
            GridViewConversionInformations row = Book(eConversionType.LE, Path.GetFileName(scanned)).Single();
            // Two scanned pages plus the clause page.
            Assert.Equal(3, Pages(Stored(row.idKonverze)));
        }

        /// <summary>A conversion of the EL book on the main window, its detail (tool
        /// ShowAuthorizedConversionDetail): the clause's print preview and its print on the default printer.</summary>
        [Fact]
        public void ConversionBook_DetailOfSelectedConversion_PreviewAndPrintOfClause()
        {
            string guid = Guid.NewGuid().ToString();
            // A PDF encrypted into the store under a new GUID, like a stored conversion document,
            // so that SaveConversion can refer to it.
            using (var clear = new MemoryStream(File.ReadAllBytes(run.Folder.Pdf(name + ".pdf"))))
            using (var store = File.Create(Paths.GetDocumentStorePath() + guid + ".pdf.dbf"))
                Crypto2.EncryptAndWriteToStreamOneOff(clear, store);
            // The next order number; saving uses it up, so afterwards the next one is number + 1.
            int number = DatabaseOperation.GetNextIdFromDb();
            var info = new ConversionInfo
            {
                Dolozka = new Dolozka { Poradove_cislo = number.ToString() },
                Evidence = new Evidence { Datum_provedeni_konverze = DateTime.Now, Spravni_poplatek = "30" },
                DetailSouboru = new FileDetails { FileName = name + ".pdf" }
            };
            string error;
            // The registry GUID ties the record to the stored file; the error text becomes the
            // assert message.
            Assert.True(DatabaseOperation.SaveConversion(eConversionType.EL, info, ProgramHarness.Login, new cFileInfo { OU = "Podatelna", registerGuid = guid },
                "<dolozka/>", "Ověřuji pod pořadovým číslem " + number, "<evidence/>", out error), error);
            run.Group("groupAuthorizedConversion");
            app.Invoke(() =>
            {
                var book = ProgramHarness.Find<ConversionBook>(app.Main, "conversionBookEL");
                book.LoadData(); // as the main window does when a conversion dialog closes
                // Selects the new conversion's row by its order number, the row the detail tool
                // then opens.
                ProgramHarness.Find<UltraGrid>(book, "conversionBookGrid").Rows.Cast<UltraGridRow>().Single(r => r.Cells["poradoveCislo"].Text == number.ToString()).Selected = true;
            });

            string detail = null;
            Bitmap page = null;
            // The completed print jobs before printing; exactly one more is expected at the end.
            int printed = CompletedPrintJobs();
            app.Answer("ConversionDetailDlg", null, f =>
            {
                detail = f.Controls.OfType<TextBox>().Single().Text;
                ProgramHarness.Click(f, "Náhled");
            });
            // A PreviewPrintController renders the document into page images instead of printing;
            // the clause must fit on one page, and that page's image is copied into a Bitmap.
            app.Answer("UltraPrintPreviewDialog", null, preview =>
            {
                var controller = new System.Drawing.Printing.PreviewPrintController();
                var document = ((Infragistics.Win.Printing.UltraPrintPreviewDialog)preview).Document;
                document.PrintController = controller;
                document.Print();
                page = new Bitmap(controller.GetPreviewPageInfo().Single().Image);
                preview.Close();
            });
            // Tisk waits until the preview has captured the page; the print dialog is answered
            // with OK and Zavřít waits for that answer.
            ProgramHarness.Reply print = app.Answer("ConversionDetailDlg", "Tisk", null, f => page != null);
            app.Answer("Print", "OK");
            app.Answer("ConversionDetailDlg", "Zavřít", null, f => print.Done);
            app.ClickTool("ShowAuthorizedConversionDetail", 60);

            Assert.Contains("Pořadové číslo: " + number, detail);
            Assert.Contains("Poplatek: 30", detail);
            Assert.Equal(number + 1, DatabaseOperation.GetNextIdFromDb());
            // The EL conversion added nothing to the LE book.
            Assert.Empty(Book(eConversionType.LE, name + ".pdf"));
            // the clause text: dark pixels on the white page, in its upper part only
            using (var white = new Bitmap(page.Width, page.Height))
            {
                // Drawing onto a bitmap cleared to white makes any transparent part of the page
                // count as white.
                using (var g = Graphics.FromImage(white))
                {
                    g.Clear(Color.White);
                    g.DrawImage(page, 0, 0, page.Width, page.Height);
                }
                // dark(from, to) looks for a pixel with brightness under 0.5 in the rows from
                // quarter "from" up to quarter "to". With a height of 1100, dark(0, 1) scans rows
                // 0–274 and dark(2, 4) scans rows 550–1099.
                Func<int, int, bool> dark = (from, to) => Enumerable.Range(from * page.Height / 4, (to - from) * page.Height / 4)
                    .Any(y => Enumerable.Range(0, page.Width).Any(x => white.GetPixel(x, y).GetBrightness() < 0.5f));
                Assert.True(dark(0, 1));
                Assert.False(dark(2, 4));
            }
            // Polls the print queue up to 100 times, 100 ms apart (10 s), until the completed
            // count changes.
            for (int i = 0; i < 100 && CompletedPrintJobs() == printed; i++) System.Threading.Thread.Sleep(100);
            Assert.Equal(printed + 1, CompletedPrintJobs());
        }

        private static int CompletedPrintJobs()
        {
            // lpstat -W completed -o lists one completed job per line, so the number of non-empty
            // lines is the job count.
            var lpstat = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("lpstat", "-W completed -o") { UseShellExecute = false, RedirectStandardOutput = true });
            string jobs = lpstat.StandardOutput.ReadToEnd();
            lpstat.WaitForExit();
            return jobs.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Length;
        }

        /// <summary>Změnit nastavení > the Autorizovaná konverze tab (service URL, default EL folder) and the
        /// Czech POINT tab (login, password, commercial certificate from the store) > Uložit; a new EL
        /// conversion then lists the PDFs of the default folder.</summary>
        [Fact]
        public void Settings_ConversionAndCzechPointTabsSaved_NewConversionTakesDefaultFolder()
        {
            // The signer's certificate has to be in the store, where the certificate window's grid
            // finds it by thumbprint.
            SignJobTests.InstallSigner(run.Folder.Dir);
            string folder = run.Folder.Path("el-" + name);
            Directory.CreateDirectory(folder);
            run.Folder.Pdf("el-" + name + "/d1.pdf");
            run.Folder.Pdf("el-" + name + "/d2.pdf");
            // Blank Czech POINT settings, so the saved login and password can only come from the
            // settings window.
            DatabaseOperation.SaveCzechpointSettings(ProgramHarness.Login, "", "");
            string storeThumbprint = TestPki.Net(TestPki.Instance.SignerPfx).Thumbprint;

            ProgramHarness.Reply certificate = null;
            app.Answer("SettingsEditForm", null, f =>
            {
                var tabs = ProgramHarness.Find<Infragistics.Win.UltraWinTabControl.UltraTabControl>(f, "ultraTabControl1");
                tabs.SelectedTab = tabs.Tabs["tabAuthorizedConversion"];
                ProgramHarness.Type(f, "urlText", ServiceUrl);
                ProgramHarness.Type(f, "ELDefaultFolderTxt", folder);
                tabs.SelectedTab = tabs.Tabs["tabCzechpoint"];
                Editor(f, "Login Czech POINT:").Text = "referent";
                Editor(f, "Heslo Czech POINT:").Text = "heslo";
                // Registered inside the form's action, before the posted button click, so the
                // reply is in place when the certificate window opens.
                certificate = app.Answer("CertificateAdd", "Přidat certifikát", c => ProgramHarness.Find<UltraGrid>(c, "certificateGrid").Rows.Cast<UltraGridRow>()
                    .Single(r => r.Cells["thumbprint"].Text == storeThumbprint).Selected = true);
                f.BeginInvoke((Action)(() => ProgramHarness.Click(f, "Komerční certifikát...")));
            });
            // Saving waits until the certificate has been added.
            app.Answer("SettingsEditForm", "Uložit nastavení", null, f => certificate != null && certificate.Done);
            // The question about a missing signing certificate is answered Yes, letting the save
            // go on.
            app.Answer("Není vybrán certifikát pro podpis", "Yes");
            app.ClickTool("toolSettingsActionEditSettings", 60);

            Uzivatel user = DatabaseOperation.GetUser(ProgramHarness.Login);
            Assert.Equal("referent", user.CzechpointLogin);
            Assert.Equal("heslo", user.CzechpointHeslo);
            Assert.Equal(storeThumbprint, user.KomercniCertifikat.Otisk);
            Assert.Equal(ServiceUrl, DatabaseOperation.GetCzechpointUrl());

            string[] listed = null;
            app.Answer("ConversionDialog", "Ukončit", f => listed = ProgramHarness.Find<UltraGrid>(f, "gridFiles").Rows.Cast<UltraGridRow>().Select(r => r.Cells["FileName"].Text).ToArray(),
                f => ProgramHarness.Find<UltraGrid>(f, "gridFiles").Rows.Count > 0); // the folder is read once the dialog is shown
            app.ClickTool("newELConversion");
            // Exactly the two PDFs of the default folder, compared in sorted order.
            Assert.Equal(new[] { "d1.pdf", "d2.pdf" }, listed.OrderBy(n => n));
        }

        private static TextBoxBase Editor(Control root, string label)
        {
            // Finds the single SecurePack TextEditor whose label is the given text and returns the
            // first text box inside it.
            return ProgramHarness.All(ProgramHarness.All(root).OfType<SecurePack.Controls.TextEditor>().Single(t => t.LabelText == label)).OfType<TextBoxBase>().First();
        }
    }
}
