using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using DBLibrary;
using SBX509;
using SecurePack;
using SecurePackLibrary;
using SecurePackLibrary.Signing;
using SecurePackLibrary.Verification;
using Xunit;
using VerificationResult = SecurePackLibrary.Verification.GeneralVerification.VerificationResultEnum;

namespace Security.Tests
{
    /// <summary>
    /// The services stand-in on a free port (TSA; CRL of its CA at http://crl.example.com/..., reached only with
    /// the stand-in as the HTTP proxy; qualified-CA list /qca/CZ) and its issued certificates. Per test: a
    /// fresh verification book (TestFolder) and CRL folder, the program's proxy setting and CertIQ's address
    /// pointed at the stand-in; restored afterwards.
    /// </summary>
    public sealed class VerifyServices : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "verify-tests-" + Guid.NewGuid().ToString("N"));
        public readonly int Port;
        private readonly Process services;

        public VerifyServices()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string exe = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/Services/bin/Debug/net48/Services.exe"));
            string data = Path.Combine(Folder, "data");
            Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" --issue \"" + Folder + "\" " + Port + " \"" + data + "\"") { UseShellExecute = false }).WaitForExit();
            services = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + Port + " \"" + data + "\" --account referent:heslo") { UseShellExecute = false, RedirectStandardOutput = true });
            services.StandardOutput.ReadLine(); // "listening on ..."
        }

        public TElX509Certificate Ca()
        {
            var cert = new TElX509Certificate();
            cert.LoadFromBuffer(File.ReadAllBytes(Path.Combine(Folder, "testca.cer")));
            return cert;
        }

        /// <summary>Signs the files as the sign wizard does (MultipleSigning), timestamped by the stand-in's TSA.</summary>
        public void Sign(string pfxName, bool detached, params string[] files)
        {
            byte[] pfx = File.ReadAllBytes(Path.Combine(Folder, pfxName));
            SignatureConfig config = SigningTests.Config(PDFSignatureType.Invisible, detached, "http://127.0.0.1:" + Port + "/tsa", false);
            TElX509Certificate cert = TestPki.Tel(pfx);
            var signing = new MultipleSigning(cert.SubjectName.CommonName, "user-1", "podpis", false, files, cert, TestPki.Net(pfx),
                new TimeConfig { TimeType = TimeType.LocalMachine }, config.XmlSignatureConfig, config.ZfoSignature, config.CommonSignatureConfig,
                config.FileSignature, config.PDFSignature, config.Timestamp, PDFConversionType.None);
            int requests = 0;
            signing.CACertsRequestAppeared += (s, e) => { if (requests++ == 0) e.AddCertsToStorage(new[] { Ca() }, false); };
            Assert.True(signing.SignAndTimestamp());
        }

        public void Dispose()
        {
            services.Kill();
            services.WaitForExit();
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }

    /// <summary>State one job test changes in the running program, set up fresh and restored.</summary>
    internal sealed class ProgramRun : IDisposable
    {
        private readonly ProgramHarness app;
        private readonly object dataDirectory = AppDomain.CurrentDomain.GetData("DataDirectory");
        private readonly string store = DBOperations.FileStoreDirectoryName;
        private readonly IWebProxy proxy = WebRequest.DefaultWebProxy;
        private readonly ConnectionConfig connection;
        public readonly TestFolder Folder = new TestFolder();
        public readonly string CrlDir;

        public ProgramRun(ProgramHarness app, VerifyServices services)
        {
            this.app = app;
            CrlDir = Folder.Path("crl");
            CertValidation.CRLpath = CrlDir;
            CertValidation.ClearQuaifiedRootCertStorage();
            CertIQ.BaseUrl = "http://127.0.0.1:" + services.Port + "/qca";
            connection = app.Invoke(() => SMainForm._Instance._ConfigUser.Config.Connection);
            // Settings > connection: own proxy server, no authentication (sets WebRequest.DefaultWebProxy).
            app.Invoke(() => SMainForm._Instance._ConfigUser.Config.Connection = new ConnectionConfig
            {
                ConnectionType = ConnectionType.customProxy,
                CustomProxyURL = "127.0.0.1:" + services.Port,
                ProxySettings = new ProxySettings { AuthType = AuthType.none }
            });
        }

        public string UserGuid { get { return SMainForm._Instance._ConfigUser.UserGuid; } }

        /// <summary>Selects an explorer group as the user's click does.</summary>
        public void Group(string key)
        {
            app.Invoke(() =>
            {
                var bar = ProgramHarness.All(app.Main).OfType<Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar>().First();
                bar.SelectedGroup = bar.Groups[key];
            });
        }

        /// <summary>Waits until no dialog is open (the wizard has closed and the books are reloaded).</summary>
        public void Settle()
        {
            for (int i = 0; i < 100 && app.Invoke(() => Application.OpenForms.Cast<Form>().Any(f => f.Modal && f.Visible)); i++)
                System.Threading.Thread.Sleep(100);
        }

        /// <summary>Texts of the cells shown by the grids under the named control.</summary>
        public string[] Shown(string control)
        {
            return app.Invoke(() => ProgramHarness.All(ProgramHarness.Find<Control>(app.Main, control)).OfType<DataGridView>()
                .SelectMany(g => g.Rows.Cast<DataGridViewRow>()).SelectMany(r => r.Cells.Cast<DataGridViewCell>())
                .Select(c => Convert.ToString(c.FormattedValue)).ToArray());
        }

        /// <summary>Verifies the file as "SecurePack.exe &lt;file&gt; V" does (ProcessMessage from the second instance).</summary>
        public MultipleVerification VerifyFromCommandLine(string file)
        {
            var done = app.Answer("Ověřování dokončeno", "OK");
            app.Answer("WizardNewVerificationForm", "Ověřit!");
            app.Main.ProcessMessage("V", file);
            Assert.True(app.Wait(done, 60));
            Settle();
            return DBOperations.GetLastMultipleVerification(UserGuid, SMainForm._Instance._ConfigUser.Config.Misc.TimeConfig);
        }

        public void Dispose()
        {
            app.Invoke(() => SMainForm._Instance._ConfigUser.Config.Connection = connection);
            WebRequest.DefaultWebProxy = proxy;
            AppDomain.CurrentDomain.SetData("DataDirectory", dataDirectory);
            DBOperations.FileStoreDirectoryName = store;
            Folder.Dispose();
        }
    }

    /// <summary>Verifying files in the running program (ProgramHarness).</summary>
    [Collection("Program")]
    public class VerifyJobTests : IClassFixture<VerifyServices>, IDisposable
    {
        private readonly ProgramHarness app;
        private readonly VerifyServices services;
        private readonly ProgramRun run;

        public VerifyJobTests(ProgramHarness app, VerifyServices services)
        {
            this.app = app;
            this.services = services;
            run = new ProgramRun(app, services);
        }

        public void Dispose()
        {
            run.Dispose();
        }

        /// <summary>Files dropped on the verification group go through the wizard; the signer's CA is a
        /// custom CA, its CRL comes through the proxy setting; the action is stored and shown in the book.</summary>
        [Fact]
        public void DroppedFiles_VerifiedStoredAndShownInVerificationBook()
        {
            TestFolder f = run.Folder;
            string data = f.Text("zprava.txt", "obsah zprávy");
            string xml = f.Text("data.xml", "<?xml version=\"1.0\"?><faktura><cena>100</cena></faktura>");
            services.Sign("signer.pfx", true, data, f.Pdf("smlouva.pdf"), xml);
            DBOperations.AddCACert(ProgramHarness.Login, false, services.Ca());
            run.Group("groupVerification");

            var done = app.Answer("Ověřování dokončeno", "OK");
            app.Answer("WizardNewVerificationForm", "Ověřit!");
            app.Main.BeginInvoke(new Action(() => ProgramHarness.Drop(app.Main, f.Path("zprava.txt_SIGNATURE.p7s"), data, f.Path("smlouva_SIGNED.pdf"), f.Path("data_SIGNED.xml"))));
            Assert.True(app.Wait(done, 60));
            run.Settle();

            MultipleVerification stored = DBOperations.SelectMultipleVerifications(run.UserGuid, default(TimeConfig)).Single();
            Assert.Equal(new[] { "data_SIGNED.xml", "smlouva_SIGNED.pdf", "zprava.txt" }, stored.FilesVerifications.Select(x => x.FileName).OrderBy(x => x).ToArray());
            Assert.All(stored.FilesVerifications, x => Assert.Equal(VerificationResult.Ok, x.GeneralVerifications.Single().VerificationResult));
            Assert.True(File.Exists(Path.Combine(run.CrlDir, "crl.example.com\\crl\\testca.crl")));
            Assert.Contains("zprava.txt_SIGNATURE.p7s", run.Shown("verificationPanel1"));
        }

        /// <summary>A revoked signer: the CRL named by the certificate is downloaded through the program's proxy
        /// setting and the signature is reported as not fully valid.</summary>
        [Fact]
        public void RevokedSigner_CrlThroughProxySetting_NotAllCertificatesValid()
        {
            string data = run.Folder.Text("dodatek.txt", "dodatek");
            services.Sign("revoked.pfx", false, data);
            DBOperations.AddCACert(ProgramHarness.Login, false, services.Ca());

            MultipleVerification result = run.VerifyFromCommandLine(run.Folder.Path("dodatek.txt_SIGNATURE.p7s"));

            Assert.Equal(VerificationResult.NotAllCertificatesAreValid, result.FilesVerifications.Single().GeneralVerifications.Single().VerificationResult);
            Assert.True(File.Exists(Path.Combine(run.CrlDir, "crl.example.com\\crl\\testca.crl")));
        }
    }
}
