using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Windows.Forms;
using DBLibrary;
using SecurePack;
using SecurePackLibrary;
using SecurePackLibrary.Signing;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// Signing and export run in the program: the sign wizard (WizardNewSignForm/Panel) opened by a drop or by the
    /// command line, the signature book and its navigator, and the export of signed files.
    /// </summary>
    [Collection("Program")]
    public class SignJobTests : IDisposable
    {
        private static bool signerInstalled;
        private readonly ProgramHarness app;
        private readonly string dir = Path.Combine(Path.GetTempPath(), "signjob-" + Guid.NewGuid().ToString("N"));

        public SignJobTests(ProgramHarness app)
        {
            this.app = app;
            Directory.CreateDirectory(dir);
            // Other test classes point the database and the store to their own folders; the program's own places again.
            AppDomain.CurrentDomain.SetData("DataDirectory", Paths.GlobalDatabaseDir);
            DBOperations.FileStoreDirectoryName = Paths.GlobalStorageDir;
            InstallSigner(dir);
        }

        public void Dispose()
        {
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        /// <summary>The signer's PFX goes into the user's personal store with its key, as the user imports it (Mono's certmgr).</summary>
        internal static void InstallSigner(string dir)
        {
            if (signerInstalled) return;
            string pfx = Path.Combine(dir, "signer.pfx");
            File.WriteAllBytes(pfx, TestPki.Net(TestPki.Instance.SignerPfx).Export(X509ContentType.Pkcs12, TestPki.Password));
            string output;
            using (var p = Process.Start(new ProcessStartInfo("certmgr", "-add -c -p " + TestPki.Password + " My \"" + pfx + "\"") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true }))
            {
                output = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
                p.WaitForExit();
            }
            // the running program's view of the store (Mono caches it) takes the new certificate
            var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            store.Add(new X509Certificate2(TestPki.Net(TestPki.Instance.SignerPfx).RawData));
            store.Close();
            Assert.True(CertUtils.GetTElX509StoreCertificates("MY", true).Any(c => c.SubjectName.CommonName == "Jan Tester"), output);
            signerInstalled = true;
        }

        private string Pdf(string name)
        {
            string path = Path.Combine(dir, name);
            using (var fs = new FileStream(path, FileMode.Create))
            {
                var doc = new iTextSharp.text.Document();
                iTextSharp.text.pdf.PdfWriter.GetInstance(doc, fs);
                doc.Open();
                doc.Add(new iTextSharp.text.Paragraph("Smlouva " + name));
                doc.Close();
            }
            return path;
        }

        /// <summary>The user's signature settings (as saved in the settings dialog) for the duration of <paramref name="body"/>.</summary>
        private void WithSettings(SignatureConfig settings, bool withSigner, Action body)
        {
            ConfigUser user = app.Main._ConfigUser;
            SignatureConfig saved = user.Config.Signature;
            settings.CommonSignatureConfig.IncludeCertChain = false;
            if (withSigner)
                settings.SignerCertificate.CurrentCertThumbprint = Cert.GetCertThumbprint(TestPki.Tel(TestPki.Instance.SignerPfx));
            user.Config.Signature = settings;
            try { body(); }
            finally { user.Config.Signature = saved; }
        }

        /// <summary>Starts an action on the UI thread and keeps the UI running until <paramref name="last"/> was answered.</summary>
        private void RunUntil(Action start, ProgramHarness.Reply last, int seconds = 40)
        {
            app.Invoke(() =>
            {
                start();
                DateTime until = DateTime.Now.AddSeconds(seconds);
                while (!last.Done && DateTime.Now < until)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
            }, seconds + 10);
            Assert.True(last.Done, "not answered: " + last);
        }

        private MultipleSigning[] Book()
        {
            return DBOperations.SelectMultipleSigning(app.Main._LoggedUser.UserGuid, null, null, default(TimeConfig), default(XmlSignatureConfig),
                default(ZfoSignatureConfig), default(CommonSignatureConfig), default(FileSignatureConfig), default(PDFSignatureConfig), null,
                PDFConversionType.None, dir) ?? new MultipleSigning[0];
        }

        /// <summary>The user picks a group of the explorer bar (its ribbon tab comes with it).</summary>
        private void SelectGroup(string key)
        {
            var explorer = ProgramHarness.Find<Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar>(app.Main, "MainExplorerBar");
            explorer.SelectedGroup = explorer.Groups[key];
        }

        /// <summary>Clicks a button after the harness' timer tick returned (Mono does not re-enter a Tick, so a dialog
        /// the button opens synchronously is then still answered).</summary>
        private static void Post(Form f, string button)
        {
            f.BeginInvoke((Action)(() => ProgramHarness.Click(f, button)));
        }

        private void Drop(params string[] files)
        {
            SelectGroup("groupSign");
            ProgramHarness.Drop(app.Main, files);
        }

        /// <summary>A PDF and an XML dropped on the sign group are signed with the certificate and the timestamp
        /// authority of the settings; the action lands in the signature book and its navigator counts it.</summary>
        [Fact]
        public void DroppedPdfAndXml_SignedWithTimestamp_ShownInSignatureBook()
        {
            using (var tsa = new TestTsa())
            {
                string pdf = Pdf("smlouva.pdf");
                string xml = Path.Combine(dir, "faktura.xml");
                File.WriteAllText(xml, "<?xml version=\"1.0\"?><faktura><cena>100</cena></faktura>");
                string description = "job9 " + Guid.NewGuid().ToString("N");

                WithSettings(SigningTests.Config(PDFSignatureType.Invisible, true, tsa.Url, false), true, () =>
                {
                    app.Answer("WizardNewSignForm", "Podepsat!", f =>
                    {
                        ProgramHarness.Type(f, "tbDescription", description);
                        ProgramHarness.Click(f, "Další >");
                    });
                    RunUntil(() => Drop(pdf, xml), app.Answer("Podepisování dokončeno!", "OK"));
                });

                MultipleSigning[] book = Book();
                MultipleSigning action = book.Single(m => m.Description == description);
                Assert.Equal("Jan Tester", action.SignerCN);
                Assert.Equal(new[] { "smlouva.pdf", "faktura.xml" }, action.FilesToSignAndTimestamp.Select(f => f.OriginalFileName).ToArray());
                Assert.All(action.FilesToSignAndTimestamp, f => Assert.Equal(FileToSignAndTimestamp.SigningResultEnum.Ok, f.SigningResult));
                // the XML signature (inside the document) takes no timestamp of its own
                Assert.Equal(new[] { FileToSignAndTimestamp.TimestampingResultEnum.Ok, FileToSignAndTimestamp.TimestampingResultEnum.None },
                    action.FilesToSignAndTimestamp.Select(f => f.TimestampingResult).ToArray());
                Assert.Contains("<Signature", File.ReadAllText(Path.Combine(dir, "faktura_SIGNED.xml")));
                Assert.Equal(book.Length.ToString(), app.Invoke(() => ProgramHarness.All(ProgramHarness.Find<Control>(app.Main, "signNavigatorPanel1"))
                    .OfType<SecurePack.Controls.Label>().First(l => l.LabelText.StartsWith("Podpisových akcí celkem")).Value));
            }
        }

        /// <summary>A file removed from the sign wizard's list and another one dropped on it: each file is listed and
        /// signed once.</summary>
        [Fact]
        public void SignWizard_FileRemovedAndAnotherAdded_EachSignedOnce()
        {
            string pdf = Pdf("seznam.pdf");
            string removed = Path.Combine(dir, "odebrany.txt"), added = Path.Combine(dir, "pridany.txt");
            File.WriteAllText(removed, "odebrat");
            File.WriteAllText(added, "pridat");
            string description = "list " + Guid.NewGuid().ToString("N");

            WithSettings(SigningTests.Config(PDFSignatureType.Invisible, true, null, false), true, () =>
            {
                app.Answer("Opravdu chcete odebrat označené dokumenty?", "Yes");
                app.Answer("WizardNewSignForm", null, f =>
                {
                    ProgramHarness.Type(f, "tbDescription", description);
                    var items = ProgramHarness.Find<System.Windows.Forms.ListView>(f, "ultraListView1");
                    items.Items.Cast<ListViewItem>().Single(i => ((FileInfo)((Infragistics.Win.UltraWinListView.UltraListViewItem)i.Tag).Tag).FullName == removed).Selected = true;
                    f.BeginInvoke((Action)(() =>
                    {
                        ProgramHarness.Find<SecurePack.Controls.ListView>(f, "listView1")._ActionDelete();
                        ProgramHarness.Drop(items, added);
                        ProgramHarness.Click(f, "Další >");
                        ProgramHarness.Click(f, "Podepsat!");
                    }));
                });
                RunUntil(() => Drop(pdf, removed), app.Answer("Podepisování dokončeno!", "OK"));
            });

            Assert.Equal(new[] { "seznam.pdf", "pridany.txt" },
                Book().Single(m => m.Description == description).FilesToSignAndTimestamp.Select(f => f.OriginalFileName).ToArray());
        }

        /// <summary>The sign wizard refuses to start without a signing certificate.</summary>
        [Fact]
        public void CommandLineSign_WithoutCertificate_IsRefused()
        {
            string pdf = Pdf("bez-certifikatu.pdf");
            ProgramHarness.Reply refused = null, cancelled = null;
            WithSettings(SigningTests.Config(PDFSignatureType.Invisible, true, null, false), false, () =>
            {
                app.Answer("WizardNewSignForm", null, f =>
                {
                    ProgramHarness.Click(f, "Další >");
                    Post(f, "Podepsat!");
                });
                refused = app.Answer("Není vybrán certifikát pro podpis!", "OK", f =>
                {
                    app.Answer("WizardNewSignForm", null, w => Post(w, "Zrušit"));
                    cancelled = app.Answer("Přejete si zrušit operaci podepisování", "Yes");
                });
                RunUntil(() => app.Main.ProcessMessage("S", pdf), refused);
            });
            Assert.True(cancelled.Done);
        }

        /// <summary>The export writes the chosen kinds of files of the book, numbered by action and file.</summary>
        [Fact]
        public void Export_WritesOriginalSignedAndSignatureFilesOfTheBook()
        {
            string name = "export-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string pdf = Pdf(name + ".pdf");
            string txt = Path.Combine(dir, name + ".txt");
            File.WriteAllText(txt, "zpráva");
            SignatureConfig config = SigningTests.Config(PDFSignatureType.Invisible, true, null, false);
            config.CommonSignatureConfig.IncludeCertChain = false;
            var signer = TestPki.Tel(TestPki.Instance.SignerPfx);
            var signing = new MultipleSigning(signer.SubjectName.CommonName, app.Main._LoggedUser.UserGuid, name, false, new[] { pdf, txt }, signer,
                TestPki.Net(TestPki.Instance.SignerPfx), new TimeConfig { TimeType = TimeType.LocalMachine }, config.XmlSignatureConfig, config.ZfoSignature,
                config.CommonSignatureConfig, config.FileSignature, config.PDFSignature, null, PDFConversionType.None);
            Assert.True(signing.SignAndTimestamp());
            DBOperations.InsertMultipleSigning(signing);
            string target = Path.Combine(dir, "export");
            Directory.CreateDirectory(target);

            app.Invoke(() =>
            {
                SelectGroup("groupSign");
                // the book is read again when the date filter is switched on and off
                var filter = ProgramHarness.Find<SecurePack.Controls.CheckEditor>(
                    ProgramHarness.Find<Control>(app.Main, "signNavigatorPanel1"), "chkUseCustomDateTimeRange");
                filter.Value = true;
                filter.Value = false;
            });
            app.Answer("SignExportForm", null, f =>
            {
                foreach (var kind in new[] { "chkIncludeOriginalFiles", "chkIncludeSignedFiles", "chkIncludeSignatureFiles" })
                    ProgramHarness.Find<SecurePack.Controls.CheckEditor>(f, kind).Value = true;
                ((FolderBrowserDialog)f.GetType().GetField("fbdSaveIncludedFiles", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f)).SelectedPath = target;
                Post(f, "Exportovat zahrnuté soubory");
            });
            ProgramHarness.Reply folder = app.Answer("Browse For Folder", "OK");
            app.ClickTool("toolSignExport", 60);

            Assert.True(folder.Done);
            string[] written = Directory.GetFiles(target).Select(Path.GetFileName).Where(f => f.Contains(name)).OrderBy(f => f).ToArray();
            string prefix = written.Length > 0 ? written[0].Substring(0, written[0].IndexOf(name)) : "?";
            Assert.Matches(@"^\d+\.1\.$", prefix);
            string batch = prefix.Substring(0, prefix.Length - 2);
            Assert.Equal(new[] { prefix + name + ".pdf", prefix + name + "_SIGNED.pdf", batch + "2." + name + ".txt", batch + "2." + name + ".txt_SIGNATURE.p7s" }.OrderBy(f => f),
                written);
            Assert.Equal(File.ReadAllBytes(txt), File.ReadAllBytes(Path.Combine(target, batch + "2." + name + ".txt")));
            Assert.Equal(File.ReadAllBytes(txt + "_SIGNATURE.p7s"), File.ReadAllBytes(Path.Combine(target, batch + "2." + name + ".txt_SIGNATURE.p7s")));
        }
    }
}
