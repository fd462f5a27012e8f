/*
 * Builds a throwaway PKI with BouncyCastle, a loopback RFC 3161 time-stamp server and a temporary
 * folder holding a copy of the history database, then drives MultipleSigning through them.
 * TestPki.Instance is created once and shared by every test, so all tests use the same CA, signer,
 * revoked signer, stranger and TSA keys. TestFolder repoints the process-wide DataDirectory and
 * DBOperations.FileStoreDirectoryName, so a test's folder must exist before signing starts. Batch
 * and Config build the signing job the way the wizard does, and the tests then check the files
 * written next to the input and the per-file results.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using DBLibrary;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Tsp;
using Org.BouncyCastle.Utilities.Collections;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.X509.Extension;
using SBX509;
using SecurePack;
using SecurePackLibrary.Signing;
using Xunit;
using BcCert = Org.BouncyCastle.X509.X509Certificate;

namespace Security.Tests
{
    /// <summary>
    /// Test certificates made once per run: a CA, a signer and a revoked signer (both naming the CA's
    /// CRL at <see cref="CrlUrl"/>), a signer of an unknown CA and a time-stamp authority.
    /// </summary>
    internal sealed class TestPki
    {
        /// <summary>
        /// Signer puts this address in the CRL distribution point of every certificate it issues,
        /// including the stranger's, whose issuer is not the Test CA.
        /// </summary>
        public const string CrlUrl = "http://crl.example.com/testca.crl";
        /// <summary>
        /// Protects every PKCS#12 blob made by Signer; Tel and Net open them with the same value.
        /// </summary>
        public const string Password = "test";
        private static readonly SecureRandom Random = new SecureRandom();
        public static readonly TestPki Instance = new TestPki();
        /// <summary>
        /// Starts from the current time's ticks and is bumped atomically in Issue, so each
        /// certificate issued in one run gets a distinct serial.
        /// </summary>
        private long serial = DateTime.UtcNow.Ticks;
        public readonly BcCert CaCert, TsaCert;
        public readonly AsymmetricKeyParameter CaKey, TsaKey;
        /// <summary>
        /// Each PFX holds one private key and only its own leaf certificate, with no chain; Crl is
        /// the DER encoding of a CRL signed by the CA key.
        /// </summary>
        public readonly byte[] SignerPfx, RevokedPfx, StrangerPfx, Crl;

        private TestPki()
        {
            AsymmetricCipherKeyPair ca = Keys(), tsa = Keys(), other = Keys();
            CaKey = ca.Private;
            // A null issuer makes the certificate self-signed: Issue reuses the subject as the
            // issuer DN and signs with the CA's own private key.
            CaCert = Issue("CN=Test CA,O=Test", ca.Public, null, ca.Private, true, null, null);
            TsaKey = tsa.Private;
            // The TSA certificate is issued by the Test CA and carries a critical time-stamping
            // extended key usage, as RFC 3161 requires of a TSA certificate.
            TsaCert = Issue("CN=Test TSA,O=Test", tsa.Public, CaCert, CaKey, false, null, KeyPurposeID.id_kp_timeStamping);
            SignerPfx = Signer("CN=Jan Tester,O=Test", CaCert, CaKey);
            RevokedPfx = Signer("CN=Petr Revoked,O=Test", CaCert, CaKey);
            // This root is kept only as a local, so no stored CA can ever supply the stranger's
            // issuer.
            BcCert otherCa = Issue("CN=Other CA", other.Public, null, other.Private, true, null, null);
            StrangerPfx = Signer("CN=Karel Stranger", otherCa, other.Private);

            var crl = new X509V2CrlGenerator();
            crl.SetIssuerDN(CaCert.SubjectDN);
            // The window runs from two hours ago to two days ahead, so the CRL is current during a
            // run; the revocation one hour ago falls inside it and before now.
            crl.SetThisUpdate(DateTime.UtcNow.AddHours(-2));
            crl.SetNextUpdate(DateTime.UtcNow.AddDays(2));
            // Signer returns only PFX bytes, so the revoked serial is read back by loading the PFX
            // with Tel and converting it with Bc.
            crl.AddCrlEntry(Tel(RevokedPfx).Bc().SerialNumber, DateTime.UtcNow.AddHours(-1), CrlReason.KeyCompromise);
            Crl = crl.Generate(new Asn1SignatureFactory("SHA256WithRSA", CaKey, Random)).GetEncoded();
        }

        private static AsymmetricCipherKeyPair Keys()
        {
            var gen = new RsaKeyPairGenerator();
            gen.Init(new KeyGenerationParameters(Random, 1024));
            return gen.GenerateKeyPair();
        }

        /// <summary>
        /// isCa selects both BasicConstraints and KeyUsage; a non-null purpose adds a critical
        /// extended key usage, and a non-null crlUrl adds a non-critical distribution point.
        /// </summary>
        private BcCert Issue(string subject, AsymmetricKeyParameter pub, BcCert issuer, AsymmetricKeyParameter issuerKey, bool isCa, string crlUrl, KeyPurposeID purpose)
        {
            var gen = new X509V3CertificateGenerator();
            gen.SetSerialNumber(BigInteger.ValueOf(Interlocked.Increment(ref serial)));
            gen.SetSubjectDN(new X509Name(subject));
            gen.SetIssuerDN(issuer == null ? new X509Name(subject) : issuer.SubjectDN);
            // Validity runs from 30 days back to two years ahead, so a certificate is already
            // valid when a test runs straight after it is created.
            gen.SetNotBefore(DateTime.UtcNow.AddDays(-30));
            gen.SetNotAfter(DateTime.UtcNow.AddYears(2));
            gen.SetPublicKey(pub);
            gen.AddExtension(X509Extensions.BasicConstraints, true, new BasicConstraints(isCa));
            gen.AddExtension(X509Extensions.KeyUsage, true, new KeyUsage(isCa ? KeyUsage.KeyCertSign | KeyUsage.CrlSign : KeyUsage.DigitalSignature | KeyUsage.NonRepudiation));
            if (purpose != null)
                gen.AddExtension(X509Extensions.ExtendedKeyUsage, true, new ExtendedKeyUsage(purpose));
            if (crlUrl != null)
                gen.AddExtension(X509Extensions.CrlDistributionPoints, false, new CrlDistPoint(new[] { new DistributionPoint(
                    new DistributionPointName(new GeneralNames(new GeneralName(GeneralName.UniformResourceIdentifier, crlUrl))), null, null) }));
            return gen.Generate(new Asn1SignatureFactory("SHA256WithRSA", issuerKey, Random));
        }

        /// <summary>
        /// Makes a fresh key pair and an end-entity certificate pointing at CrlUrl, then stores
        /// both under the alias "signer" and returns the saved PKCS#12 bytes.
        /// </summary>
        private byte[] Signer(string subject, BcCert issuer, AsymmetricKeyParameter issuerKey)
        {
            AsymmetricCipherKeyPair keys = Keys();
            BcCert cert = Issue(subject, keys.Public, issuer, issuerKey, false, CrlUrl, null);
            var store = new Pkcs12StoreBuilder().Build();
            store.SetKeyEntry("signer", new AsymmetricKeyEntry(keys.Private), new[] { new X509CertificateEntry(cert) });
            var ms = new MemoryStream();
            store.Save(ms, Password.ToCharArray(), Random);
            return ms.ToArray();
        }

        public static TElX509Certificate Tel(byte[] pfx)
        {
            var cert = new TElX509Certificate();
            cert.LoadFromBufferPFX(pfx, Password);
            return cert;
        }

        /// <summary>
        /// Exportable lets the .NET certificate's private key be exported after loading.
        /// </summary>
        public static X509Certificate2 Net(byte[] pfx)
        {
            return new X509Certificate2(pfx, Password, X509KeyStorageFlags.Exportable);
        }

        /// <summary>
        /// Loads only the CA's public DER certificate, with no private key; Batch offers it when
        /// the signing library asks for CA certificates.
        /// </summary>
        public TElX509Certificate TelCa()
        {
            var cert = new TElX509Certificate();
            cert.LoadFromBuffer(CaCert.GetEncoded());
            return cert;
        }

        /// <summary>
        /// Binding port 0 lets the OS pick a free loopback port; the listener is stopped right
        /// away, so nothing listens there until a TestTsa binds the returned prefix, which ends in
        /// "/" as HttpListener prefixes require.
        /// </summary>
        public static string FreeUrl()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return "http://127.0.0.1:" + port + "/";
        }
    }

    internal static class BcAccess
    {
        /// <summary>
        /// Saves the certificate to DER and parses those bytes with BouncyCastle, so its fields
        /// such as the serial number can be read.
        /// </summary>
        public static BcCert Bc(this TElX509Certificate cert)
        {
            byte[] der;
            cert.SaveToBuffer(out der);
            return new X509CertificateParser().ReadCertificate(der);
        }
    }

    /// <summary>An RFC 3161 time-stamp authority on 127.0.0.1 answering POST /tsa.</summary>
    internal sealed class TestTsa : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        public readonly string Url;

        /// <summary>
        /// The listener owns the whole prefix, and Url appends "tsa", so any path under it is
        /// answered; the serving thread is a background thread and does not keep the process alive.
        /// </summary>
        public TestTsa()
        {
            string prefix = TestPki.FreeUrl();
            Url = prefix + "tsa";
            listener.Prefixes.Add(prefix);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Handles one request at a time; the loop ends when GetContext throws after Dispose has
        /// closed the listener.
        /// </summary>
        private void Serve()
        {
            TestPki pki = TestPki.Instance;
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); } catch (Exception) { return; }
                var body = new MemoryStream();
                ctx.Request.InputStream.CopyTo(body);
                // Tokens are signed with the TSA key using SHA-256, and both the TSA and CA
                // certificates are embedded so a verifier can build the chain up to the Test CA.
                var tokens = new TimeStampTokenGenerator(pki.TsaKey, pki.TsaCert, TspAlgorithms.Sha256, "1.2.3.4.1");
                tokens.SetCertificates(CollectionUtilities.CreateStore(new List<BcCert> { pki.TsaCert, pki.CaCert }));
                // The request body is parsed as a DER TimeStampRequest, and the current ticks
                // serve as the response serial number.
                byte[] reply = new TimeStampResponseGenerator(tokens, TspAlgorithms.Allowed)
                    .Generate(new TimeStampRequest(body.ToArray()), BigInteger.ValueOf(DateTime.UtcNow.Ticks), DateTime.UtcNow).GetEncoded();
                ctx.Response.ContentType = "application/timestamp-reply";
                ctx.Response.OutputStream.Write(reply, 0, reply.Length);
                ctx.Response.Close();
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }

    /// <summary>A folder with a copy of the history database (|DataDirectory|) and the file store.</summary>
    internal sealed class TestFolder : IDisposable
    {
        /// <summary>
        /// A new GUID per instance gives every test its own directory under the temp path.
        /// </summary>
        public readonly string Dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "sign-" + Guid.NewGuid().ToString("N"));

        public TestFolder()
        {
            Directory.CreateDirectory(Path("db"));
            Directory.CreateDirectory(Path("store"));
            // The database copy comes from the test output folder; setting DataDirectory makes
            // |DataDirectory| connection strings resolve to this copy instead of a shared one.
            File.Copy(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SecurePackDB.mdb"), Path("db/SecurePackDB.mdb"));
            AppDomain.CurrentDomain.SetData("DataDirectory", Path("db"));
            DBOperations.FileStoreDirectoryName = Path("store");
        }

        public string Path(string name)
        {
            return System.IO.Path.Combine(Dir, name);
        }

        /// <summary>
        /// Writes a one-page A4 PDF with a single paragraph and returns its full path.
        /// </summary>
        public string Pdf(string name)
        {
            using (var fs = new FileStream(Path(name), FileMode.Create))
            {
                var doc = new Document(PageSize.A4);
                PdfWriter.GetInstance(doc, fs);
                doc.Open();
                doc.Add(new Paragraph("Smlouva " + name));
                doc.Close();
            }
            return Path(name);
        }

        public string Text(string name, string content)
        {
            File.WriteAllText(Path(name), content);
            return Path(name);
        }

        public void Dispose()
        {
            // Only IOException is swallowed, for example when a file is still open; any other
            // exception propagates.
            try { Directory.Delete(Dir, true); } catch (IOException) { }
        }
    }

    /// <summary>Signing job (sign wizard -> MultipleSigning -> DBOperations.InsertMultipleSigning).</summary>
    [Collection("SigningAndVerification")]
    public class SigningTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new class instance per test, so every test gets a fresh folder and
        /// database, removed again in Dispose.
        /// </summary>
        private readonly TestFolder folder = new TestFolder();

        public void Dispose()
        {
            folder.Dispose();
        }

        /// <summary>Builds the batch the way WizardNewSignPanel.Sign does, with the CA supplied on request.</summary>
        internal static MultipleSigning Batch(string[] files, SignatureConfig config, byte[] signerPfx = null)
        {
            // With no PFX given, the batch signs as the shared signer issued by the Test CA.
            byte[] pfx = signerPfx ?? TestPki.Instance.SignerPfx;
            TElX509Certificate cert = TestPki.Tel(pfx);
            var signing = new MultipleSigning(cert.SubjectName.CommonName, "user-1", "podpis", false, files, cert, TestPki.Net(pfx),
                new TimeConfig { TimeType = TimeType.LocalMachine }, config.XmlSignatureConfig, config.ZfoSignature, config.CommonSignatureConfig,
                config.FileSignature, config.PDFSignature, config.Timestamp, PDFConversionType.None);
            // the CA is offered on the first request only; a later request gets no storage, as at the end of the wizard's sources
            int requests = 0;
            signing.CACertsRequestAppeared += (s, e) => { if (requests++ == 0) e.AddCertsToStorage(new[] { TestPki.Instance.TelCa() }, false); };
            return signing;
        }

        /// <summary>
        /// A null tsaUrl leaves config.Timestamp as the SignatureConfig constructor set it;
        /// externalTimestamp asks for a separate time-stamp file instead of one inside the
        /// signature.
        /// </summary>
        internal static SignatureConfig Config(PDFSignatureType pdfType, bool detached, string tsaUrl, bool externalTimestamp)
        {
            var config = new SignatureConfig(true);
            config.CommonSignatureConfig.HashAlgorithm = SecurePack.HashAlgorithm.SHA256;
            config.CommonSignatureConfig.IncludeCertChain = true;
            config.FileSignature.IsDetached = detached;
            config.PDFSignature.InnerSignature = true;
            config.PDFSignature.SaveSignedPDF = true;
            config.PDFSignature.PDFSignatureType = pdfType;
            config.PDFSignature.SignatureReason = "Souhlas";
            config.XmlSignatureConfig.InnerSignature = true;
            if (tsaUrl != null)
                config.Timestamp = new TimestampConfig { TimestampAuthorityServerURL = tsaUrl, AuthType = AuthentificationMode.none, External = externalTimestamp, HashAlgorithm = SecurePack.HashAlgorithm.SHA256 };
            return config;
        }

        [Fact]
        public void Sign_PdfVisibleWidgetTwice_SecondWidgetIsPlacedBesideTheFirst()
        {
            string pdf = folder.Pdf("smlouva.pdf");
            MultipleSigning first = Batch(new[] { pdf }, Config(PDFSignatureType.Visible, true, null, false));
            Assert.True(first.SignAndTimestamp());
            Assert.True(first.IsOverallOK);
            // Each signing run appends "_SIGNED" to the output name, so signing the first output
            // writes smlouva_SIGNED_SIGNED.pdf.
            MultipleSigning second = Batch(new[] { folder.Path("smlouva_SIGNED.pdf") }, Config(PDFSignatureType.Visible, true, null, false));
            Assert.True(second.SignAndTimestamp());
            Assert.True(second.IsOverallOK);

            var reader = new PdfReader(folder.Path("smlouva_SIGNED_SIGNED.pdf"));
            List<float[]> widgets = reader.AcroFields.GetSignatureNames().Select(n => reader.AcroFields.GetFieldPositions(n)).ToList();
            reader.Close();
            Assert.Equal(2, widgets.Count);
            // lower right corner of the first page, the second one to its left (margin 12, width 100)
            Assert.Equal(595 - 100 - 12, (int)widgets[0][1]);
            Assert.Equal(12, (int)widgets[0][2]);
            // The second widget's right edge must sit at least the 12-point margin left of the
            // first widget's left edge, with 1 point of tolerance for rounding.
            Assert.True(widgets[1][3] <= widgets[0][1] - 12 + 1, "the second widget overlaps the first");
        }

        [Fact]
        public void Sign_PdfMdpThenAnotherMdp_SecondIsRefused()
        {
            string pdf = folder.Pdf("smlouva.pdf");
            MultipleSigning first = Batch(new[] { pdf }, Config(PDFSignatureType.MDP, true, null, false));
            Assert.True(first.SignAndTimestamp());
            Assert.True(first.IsOverallOK);

            MultipleSigning second = Batch(new[] { folder.Path("smlouva_SIGNED.pdf") }, Config(PDFSignatureType.MDP, true, null, false));
            // A refused file does not make SignAndTimestamp return false; the refusal appears only
            // in IsOverallOK and the file's own result.
            Assert.True(second.SignAndTimestamp());
            Assert.False(second.IsOverallOK);
            FileToSignAndTimestamp file = second.FilesToSignAndTimestamp.Single();
            Assert.Equal(FileToSignAndTimestamp.SigningResultEnum.MDPsignatureExist, file.SigningResult);
            Assert.Null(file.SignatureFileName);
        }

        [Fact]
        public void Sign_EnvelopingP7sWithExternalTimestamp_WritesTimestampFile()
        {
            using (var tsa = new TestTsa())
            {
                string txt = folder.Text("zprava.txt", "obsah zprávy");
                // detached false gives an enveloping .p7s, so the signature file contains the text
                // itself plus the certificate and ends up larger than the input.
                MultipleSigning signing = Batch(new[] { txt }, Config(PDFSignatureType.Invisible, false, tsa.Url, true));
                Assert.True(signing.SignAndTimestamp());
                FileToSignAndTimestamp file = signing.FilesToSignAndTimestamp.Single();
                Assert.Equal(FileToSignAndTimestamp.TimestampingResultEnum.Ok, file.TimestampingResult);
                Assert.Equal("zprava.txt_TIMESTAMP.p7s", file.TimestampFileName);
                Assert.True(new FileInfo(folder.Path("zprava.txt_SIGNATURE.p7s")).Length > new FileInfo(txt).Length);
            }
        }

        [Fact]
        public void Sign_ChainRequestedButIssuerUnknown_BatchStopsBeforeAnyFile()
        {
            string txt = folder.Text("zprava.txt", "obsah zprávy");
            // The stranger's issuer matches no certificate the handler offers, and
            // IncludeCertChain is on, so the whole batch throws before any signature file is
            // written.
            MultipleSigning signing = Batch(new[] { txt }, Config(PDFSignatureType.Invisible, true, null, false), TestPki.Instance.StrangerPfx);
            Assert.Throws<MultipleSigningException>(() => signing.SignAndTimestamp());
            Assert.False(File.Exists(folder.Path("zprava.txt_SIGNATURE.p7s")));
        }

        [Fact]
        public void Sign_TimestampServerDown_FileFailsBatchGoesOn()
        {
            // FreeUrl has released the port, so the time-stamp request to it finds no listener and
            // gets no reply.
            string dead = TestPki.FreeUrl() + "tsa";
            MultipleSigning signing = Batch(new[] { folder.Text("a.txt", "a"), folder.Text("b.txt", "b") }, Config(PDFSignatureType.Invisible, true, dead, false));
            Assert.True(signing.SignAndTimestamp());
            Assert.False(signing.IsOverallOK);
            // Both files record the time-stamp failure individually, showing that the batch went
            // on after the first failure instead of stopping.
            Assert.All(signing.FilesToSignAndTimestamp, f => Assert.Equal(FileToSignAndTimestamp.SigningResultEnum.TimestampError, f.SigningResult));
            Assert.All(signing.FilesToSignAndTimestamp, f => Assert.Equal(FileToSignAndTimestamp.TimestampingResultEnum.NoReply, f.TimestampingResult));
        }
    }
}
