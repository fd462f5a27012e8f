using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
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
using Infragistics.Win.UltraMessageBox;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// Starts the services stand-in (stubs/Services) on a free port with one Czech POINT account, issues its
    /// test certificates, points the conversion settings at it and restores them afterwards.
    /// </summary>
    public sealed class ConversionServiceFixture : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "ak-tests-" + Guid.NewGuid().ToString("N"));
        public readonly string Account = "referent" + Guid.NewGuid().ToString("N").Substring(0, 8);
        public string Pfx { get { return Path.Combine(Folder, "signer.pfx"); } }
        private readonly Process services;
        private readonly ConversionGlobalSettingsXml globalSettings;
        private readonly ConversionInfo conversionSettings;

        public ConversionServiceFixture()
        {
            Directory.CreateDirectory(Folder);
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string exe = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/Services/bin/Debug/net48/Services.exe"));
            string data = Path.Combine(Folder, "data");
            Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" --issue \"" + Folder + "\" " + port + " \"" + data + "\"") { UseShellExecute = false }).WaitForExit();
            services = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + port + " \"" + data + "\" --account " + Account + ":heslo")
                { UseShellExecute = false, RedirectStandardOutput = true });
            services.StandardOutput.ReadLine(); // "listening on ..."

            Init.InitApplication();
            globalSettings = DatabaseOperation.LoadConversionGlobalSettings();
            conversionSettings = DatabaseOperation.LoadConversionSettings();
            var settings = DatabaseOperation.LoadConversionGlobalSettings();
            settings.serviceUrl = "http://127.0.0.1:" + port + "/czechpoint/downloadTemplate.do";
            DatabaseOperation.SaveConversionGlobalSettings(settings);
            DatabaseOperation.ResetCachedSettings();
        }

        public void Dispose()
        {
            DatabaseOperation.SaveConversionGlobalSettings(globalSettings);
            DatabaseOperation.SaveConversionSettings(conversionSettings);
            DatabaseOperation.ResetCachedSettings();
            services.Kill();
            services.WaitForExit();
            Directory.Delete(Folder, true);
        }
    }

    /// <summary>
    /// Authorized conversion (jobs 15-19) through part 003's dialogs against the services stand-in:
    /// ConversionDialog's background conversion, ScanningDialog, ConversionBook/ConversionDetailDlg and the
    /// settings controls. Message boxes are answered through UltraMessageBoxManager.TestAnswer.
    /// </summary>
    public class AuthorizedConversionTests : IClassFixture<ConversionServiceFixture>, IDisposable
    {
        private readonly ConversionServiceFixture services;
        private readonly string login = "ak-" + Guid.NewGuid().ToString("N");
        private readonly string fullName = "Referent " + Guid.NewGuid().ToString("N").Substring(0, 8);
        private readonly List<string> messages = new List<string>();

        public AuthorizedConversionTests(ConversionServiceFixture services)
        {
            this.services = services;
            UltraMessageBoxManager.TestAnswer = (text, caption, buttons, icon) =>
            {
                messages.Add(text);
                // Scan: don't open a viewer, do add the page.
                if (buttons == MessageBoxButtons.YesNo)
                    return text.Contains("zobrazit") ? DialogResult.No : DialogResult.Yes;
                ConversionDialog open = Application.OpenForms.OfType<ConversionDialog>().FirstOrDefault();
                if (open != null && text.StartsWith("Konverze"))
                    open.BeginInvoke(new Action(open.Close));
                return DialogResult.OK;
            };
            var defaults = DatabaseOperation.LoadConversionSettings();
            defaults.Evidence.Oznaceni_vstupu = "Spis 1";
            DatabaseOperation.SaveConversionSettings(defaults);
        }

        public void Dispose()
        {
            UltraMessageBoxManager.TestAnswer = null;
        }

        private void User(string password, bool qualified)
        {
            DatabaseOperation.SynchroniseUser(login, fullName);
            DatabaseOperation.SaveCzechpointSettings(login, services.Account, password);
            string thumbprint = new X509Certificate2(services.Pfx, "test").Thumbprint;
            DatabaseOperation.AddCommercialCertificate(login, thumbprint, services.Pfx, "test");
            if (qualified)
                DatabaseOperation.AddQualifiedCertificate(login, thumbprint, services.Pfx, "test");
            LoggedUser.SetLoggedUser(login);
        }

        private static object Field(object owner, string name)
        {
            return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        private static int CompletedPrintJobs()
        {
            var lpstat = Process.Start(new ProcessStartInfo("lpstat", "-W completed -o") { UseShellExecute = false, RedirectStandardOutput = true });
            string jobs = lpstat.StandardOutput.ReadToEnd();
            lpstat.WaitForExit();
            return jobs.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Length;
        }

        /// <summary>Runs action on the first open form of type T (for which ready holds) once the modal loop runs.</summary>
        private static void WhenShown<T>(Action<T> action, Func<T, bool> ready = null) where T : Form
        {
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => ready == null || ready(f));
                if (form == null)
                    return;
                timer.Dispose();
                form.BeginInvoke(action, form);
            };
            timer.Start();
        }

        private string Pdf(string name, string text)
        {
            string image = Path.Combine(services.Folder, name + ".bmp");
            using (var bmp = new Bitmap(210, 297))
            {
                using (var g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    g.DrawString(text, SystemFonts.DefaultFont, Brushes.Black, 10, 10);
                }
                bmp.Save(image, ImageFormat.Bmp);
            }
            string pdf = Path.Combine(services.Folder, name + ".pdf");
            Assert.True(PdfOperations.AppendImageToPdfFile(image, pdf));
            return pdf;
        }

        /// <summary>Opens the conversion dialog for the files (the further ones added to the open dialog, as
        /// a second "file EL|LE" does) and converts them all.</summary>
        private void Convert(eConversionType type, params string[] files)
        {
            WhenShown<ConversionDialog>(dialog =>
            {
                foreach (string file in files.Skip(1))
                    DialogManager.ShowConversionDialog(type, file);
                ((Button)Field(dialog, "btnStartConversionAll")).PerformClick();
            });
            DialogManager.ShowConversionDialog(type, files[0]);
        }

        private List<GridViewConversionInformations> Book(eConversionType type)
        {
            return DatabaseOperation.GetConversions(type).Where(c => c.uzivatel == fullName).ToList();
        }

        private static byte[] Stored(string guid)
        {
            using (var encrypted = File.OpenRead(Paths.GetDocumentStorePath() + guid + ".pdf.dbf"))
            using (var clear = new MemoryStream())
            {
                Crypto2.DecryptAndWriteToStreamOneOff(encrypted, clear);
                return clear.ToArray();
            }
        }

        private static int Pages(byte[] pdf)
        {
            string file = Path.GetTempFileName();
            File.WriteAllBytes(file, pdf);
            int pages = PdfOperations.GetNumberOfPages(file);
            File.Delete(file);
            return pages;
        }

        [Fact]
        public void ElConversion_RegistersBothFilesAndStoresThemWithClausePage()
        {
            User("heslo", false);
            Convert(eConversionType.EL, Pdf("el1", "Smlouva"), Pdf("el2", "Dodatek"));

            Assert.Contains("Konverze proběhla v pořádku", messages);
            List<GridViewConversionInformations> book = Book(eConversionType.EL);
            Assert.Equal(new[] { "el1.pdf", "el2.pdf" }, book.Select(c => c.vstupniDokument).OrderBy(n => n));
            foreach (GridViewConversionInformations row in book)
            {
                Konverze1 conversion = DatabaseOperation.GetConversion(row.idKonverze);
                Assert.Contains("<evidencni_cislo>", conversion.VysledekKonverze.Dolozka);
                Assert.Equal(2, Pages(Stored(conversion.VysledekKonverze.GUID)));
            }
        }

        [Fact]
        public void LeConversion_StoresPdfSignedWithQualifiedCertificateAndServiceTimestamp()
        {
            User("heslo", true);
            Convert(eConversionType.LE, Pdf("le1", "Rodný list"), Pdf("le2", "Výpis"));

            Assert.Contains("Konverze proběhla v pořádku", messages);
            List<GridViewConversionInformations> book = Book(eConversionType.LE);
            Assert.Equal(2, book.Count);
            Konverze1 conversion = DatabaseOperation.GetConversion(book[0].idKonverze);
            Assert.Contains("<identita_casoveho_razitka_seriove_cislo>", conversion.VysledekKonverze.Dolozka);
            byte[] pdf = Stored(conversion.VysledekKonverze.GUID);
            Assert.Equal(2, Pages(pdf));
            string text = Encoding.ASCII.GetString(pdf);
            Assert.Contains("/ByteRange", text);
            Assert.Contains("adbe.pkcs7", text);
        }

        [Fact]
        public void Scan_TwoPagesFromScannerIntoPdf_ThenLeConversion()
        {
            User("heslo", true);
            string page = Pdf("page", "Strana").Replace(".pdf", ".bmp");
            Environment.SetEnvironmentVariable("WIA_SCAN_IMAGE", page);
            string scanned;
            try
            {
                using (var scan = new ScanningDialog())
                {
                    WhenShown<ScanningDialog>(dialog =>
                    {
                        ((Button)Field(dialog, "btnAddPage")).PerformClick();
                        ((Button)Field(dialog, "btnAddPage")).PerformClick();
                        ((Button)Field(dialog, "btnFinish")).PerformClick();
                    });
                    Assert.Equal(DialogResult.OK, scan.ShowDialog());
                    scanned = scan.FullFilePath;
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("WIA_SCAN_IMAGE", null);
            }
            Assert.Equal(2, PdfOperations.GetNumberOfPages(scanned));

            Convert(eConversionType.LE, scanned);
            File.Delete(scanned);
            GridViewConversionInformations row = Book(eConversionType.LE).Single();
            Assert.Equal(Path.GetFileName(scanned), row.vstupniDokument);
            Assert.Equal(3, Pages(Stored(DatabaseOperation.GetGuidByConversionID(row.idKonverze))));
        }

        [Fact]
        public void ConversionBook_ListsConversionAndShowsItsDetailAndStoredFile()
        {
            DatabaseOperation.SynchroniseUser(login, fullName);
            string guid = Guid.NewGuid().ToString();
            byte[] document = File.ReadAllBytes(Pdf("book", "Kniha"));
            using (var clear = new MemoryStream(document))
            using (var store = File.Create(Paths.GetDocumentStorePath() + guid + ".pdf.dbf"))
                Crypto2.EncryptAndWriteToStreamOneOff(clear, store);
            int number = DatabaseOperation.GetNextIdFromDb();
            var info = new ConversionInfo
            {
                Dolozka = new Dolozka { Poradove_cislo = number.ToString() },
                Evidence = new Evidence { Datum_provedeni_konverze = DateTime.Now, Spravni_poplatek = "30" },
                DetailSouboru = new FileDetails { FileName = "book.pdf" }
            };
            string error;
            Assert.True(DatabaseOperation.SaveConversion(eConversionType.EL, info, login, new cFileInfo { OU = "Podatelna", registerGuid = guid }, "<dolozka/>", "Ověřuji", "<evidence/>", out error), error);

            using (var form = new Form())
            {
                var book = new ConversionBook { ConversionType = eConversionType.EL, Dock = DockStyle.Fill };
                form.Controls.Add(book);
                form.Show();
                book.LoadData();
                var grid = (Infragistics.Win.UltraWinGrid.UltraGrid)Field(book, "conversionBookGrid");
                grid.Rows.Cast<Infragistics.Win.UltraWinGrid.UltraGridRow>().Single(r => r.Cells["poradoveCislo"].Text == number.ToString()).Selected = true;
                int id = book.GetSelectedConversionID();
                Assert.Equal(guid, DatabaseOperation.GetGuidByConversionID(id));

                using (var detail = new ConversionDetailDlg(id))
                {
                    Assert.Contains("Pořadové číslo: " + number, detail.Controls.OfType<TextBox>().Single().Text);
                    detail.Show();
                    // Preview: the pages the preview window's document draws (the clause text on a white page).
                    Bitmap page = null;
                    WhenShown<Infragistics.Win.Printing.UltraPrintPreviewDialog>(preview =>
                    {
                        var controller = new System.Drawing.Printing.PreviewPrintController();
                        preview.Document.PrintController = controller;
                        preview.Document.Print();
                        page = new Bitmap(controller.GetPreviewPageInfo().Single().Image);
                        preview.Close();
                    });
                    ProgramHarness.Click(detail, "Náhled");
                    Assert.True(Enumerable.Range(0, page.Width * page.Height / 4).Any(i => page.GetPixel(i % page.Width, 4 * i / page.Width).GetBrightness() < 0.5f));
                    // Print: the print dialog answered with OK sends the job to the default printer.
                    int printed = CompletedPrintJobs();
                    WhenShown<Form>(dialog => ProgramHarness.Click(dialog, "OK"), dialog => dialog.Text == "Print");
                    ProgramHarness.Click(detail, "Tisk");
                    for (int i = 0; i < 100 && CompletedPrintJobs() == printed; i++) System.Threading.Thread.Sleep(100);
                    Assert.Equal(printed + 1, CompletedPrintJobs());
                }
            }
            string shown = Path.Combine(Path.GetTempPath(), guid + ".pdf");
            DocumentUtils.ShowFile(guid);
            Assert.Equal(document, File.ReadAllBytes(shown));
            File.Delete(shown);
        }

        [Fact]
        public void Settings_DefaultFolderAndInputLabel_FillNewConversionDialog()
        {
            User("heslo", false);
            string folder = Path.Combine(services.Folder, "el-default");
            Directory.CreateDirectory(folder);
            File.Copy(Pdf("d1", "Jedna"), Path.Combine(folder, "d1.pdf"));
            File.Copy(Pdf("d2", "Dva"), Path.Combine(folder, "d2.pdf"));
            var global = new ConversionGlobalSettings();
            global.LoadSettings();
            string savedFolder = ((Control)Field(global, "ELDefaultFolderTxt")).Text;
            ((Control)Field(global, "ELDefaultFolderTxt")).Text = folder;
            global.SaveChanges();
            using (var details = new MoreDetailsDialog(eConversionType.EL))
            {
                details.Show();
                var control = (ConversionSettingsCtrl)Field(details, "conversionSettings");
                ((Control)Field(control, "txtOznaceniVstupu")).Text = "Spis 19";
                ((Button)Field(control, "btnSave")).PerformClick();
            }

            List<cFileInfo> loaded = null;
            try
            {
                WhenShown<ConversionDialog>(dialog =>
                {
                    loaded = ((Dictionary<string, cFileInfo>)Field(dialog, "fileInfos")).Values.ToList();
                    dialog.Close();
                }, dialog => ((Dictionary<string, cFileInfo>)Field(dialog, "fileInfos")).Count == 2);
                DialogManager.ShowConversionDialog(eConversionType.EL);
            }
            finally
            {
                ((Control)Field(global, "ELDefaultFolderTxt")).Text = savedFolder;
                global.SaveChanges();
            }
            Assert.Equal(new[] { "d1.pdf", "d2.pdf" }, loaded.Select(f => f.FileName).OrderBy(n => n));
            Assert.All(loaded, f => Assert.Equal("Spis 19", f.InputLabel));
        }

        [Fact]
        public void WrongCzechPointPassword_ShowsServiceErrorAndStoresNothing()
        {
            User("spatne", false);
            int stored = Directory.GetFiles(Paths.GetDocumentStorePath()).Length;
            string error = null;
            WhenShown<ConversionDialog>(dialog =>
            {
                dialog.FormClosing += (s, e) => error = ((Control)Field(Field(dialog, "fileDetail"), "lbError")).Text;
                ((Infragistics.Win.UltraWinGrid.UltraGrid)Field(dialog, "gridFiles")).Rows[0].Selected = true;
                ((Button)Field(dialog, "btnStartConversionAll")).PerformClick();
            });
            DialogManager.ShowConversionDialog(eConversionType.EL, Pdf("wrong", "Heslo"));

            Assert.Contains("Konverze některých souborů se nezdařila", messages);
            Assert.Equal("czechpoint API - Chybné heslo uživatele " + services.Account, error);
            Assert.Empty(Book(eConversionType.EL));
            Assert.Equal(stored, Directory.GetFiles(Paths.GetDocumentStorePath()).Length);
        }

        [Fact]
        public void LeConversion_WithoutQualifiedCertificate_IsRefused()
        {
            User("heslo", false);
            DialogManager.ShowConversionDialog(eConversionType.LE);

            Assert.Equal(new[] { "Přihlášený uživatel musí mít přiřazený kvalifikovaný certifikát pro provádění konverzí" }, messages);
            Assert.Empty(Application.OpenForms.OfType<ConversionDialog>());
        }

        [Fact]
        public void Scan_WithoutScanner_ReportsNoScanner()
        {
            using (var scan = new ScanningDialog())
            {
                WhenShown<ScanningDialog>(dialog =>
                {
                    ((Button)Field(dialog, "btnAddPage")).PerformClick();
                    ((Button)Field(dialog, "btnFinish")).PerformClick();
                });
                Assert.Equal(DialogResult.Cancel, scan.ShowDialog());
                Assert.Null(scan.FullFilePath);
            }
            Assert.Equal(new[] { "Nenalezen scanner" }, messages);
        }
    }
}
