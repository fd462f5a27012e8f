using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Threading;
using System.Xml;
using AutorizovanaKonverze.Global;
using AutorizovanaKonverze.Global.Service;
using AutorizovanaKonverze.Global.Utils;
using AutorizovanaKonverze.Service;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using Xunit;

namespace Security.Tests
{
    // Parts 002 (AutorizovanaKonverze.Global) and 004 (AutorizovanaKonverze.Service).
    public class GlobalServiceTests
    {
        [Fact]
        public void StoreFile_EncryptedAndDecryptedThroughDocumentStore()
        {
            byte[] pdf = new byte[10000];
            new Random(7).NextBytes(pdf);
            string storeFile = Paths.GetDocumentStorePath() + Guid.NewGuid() + ".pdf.dbf";
            try
            {
                using (var clear = new MemoryStream(pdf))
                using (var writer = new StreamWriter(storeFile))
                    Crypto2.EncryptAndWriteToStreamOneOff(clear, writer.BaseStream);
                Assert.NotEqual(pdf.Length, new FileInfo(storeFile).Length);

                using (var reader = new StreamReader(storeFile))
                using (var clear = new MemoryStream())
                {
                    Crypto2.DecryptAndWriteToStreamOneOff(reader.BaseStream, clear);
                    Assert.Equal(pdf, clear.ToArray());
                }
            }
            finally
            {
                File.Delete(storeFile);
            }
        }

        [Fact]
        public void ScannedPages_AppendedAndMergedWithClausePage()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            try
            {
                string image = Path.Combine(dir, "page.bmp");
                using (var bmp = new Bitmap(120, 170))
                {
                    using (var g = Graphics.FromImage(bmp))
                        g.Clear(Color.White);
                    bmp.Save(image, ImageFormat.Bmp);
                }
                string scan = Path.Combine(dir, "scan.pdf");
                Assert.True(PdfOperations.AppendImageToPdfFile(image, scan));
                Assert.True(PdfOperations.AppendImageToPdfFile(image, scan));
                Assert.Equal(2, PdfOperations.GetNumberOfPages(scan));

                string clause = Path.Combine(dir, "clause.pdf");
                Assert.True(PdfOperations.AppendImageToPdfFile(image, clause));
                string merged = Path.Combine(dir, "merged.pdf");
                Assert.True(PdfOperations.Merge(File.ReadAllBytes(scan), File.ReadAllBytes(clause), merged));
                Assert.Equal(3, PdfOperations.GetNumberOfPages(merged));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void PageCount_OfFileThatIsNotPdf_IsZero()
        {
            string file = Path.GetTempFileName();
            try
            {
                File.WriteAllText(file, "not a PDF");
                Assert.Equal(0, PdfOperations.GetNumberOfPages(file));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void Login_WrongPasswordAnswer_ReportsServiceMessage()
        {
            string request;
            cReport report;
            using (var service = new OneAnswerService("<?xml version=\"1.0\" encoding=\"UTF-8\"?><errors><error><message>Chybné heslo</message></error></errors>"))
            {
                var konverze = new Konverze(service.Url, "referent", "spatne", SelfSignedCertificate(), eConversionType.EL);
                Assert.True(konverze.PrepareLoginXML().IsOk);
                report = konverze.SendAuthentificationRequest();
                request = service.Request;
            }
            Assert.False(report.IsOk);
            Assert.Equal("czechpoint API - Chybné heslo", report.ErrorMessage);

            var doc = new XmlDocument { PreserveWhitespace = true };
            doc.LoadXml(request);
            Assert.Equal("202", doc.DocumentElement.GetAttribute("register"));
            Assert.Equal("spatne", doc.SelectSingleNode("//*[local-name()='password']").InnerText);
            var signed = new SignedXml(doc);
            signed.LoadXml((XmlElement)doc.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl)[0]);
            Assert.True(signed.CheckSignature());
        }

        private static X509Certificate2 SelfSignedCertificate()
        {
            var keyGen = new RsaKeyPairGenerator();
            keyGen.Init(new KeyGenerationParameters(new SecureRandom(), 2048));
            AsymmetricCipherKeyPair keys = keyGen.GenerateKeyPair();
            var name = new Org.BouncyCastle.Asn1.X509.X509Name("CN=Referent");
            var certGen = new X509V3CertificateGenerator();
            certGen.SetSerialNumber(BigInteger.ValueOf(DateTime.Now.Ticks));
            certGen.SetIssuerDN(name);
            certGen.SetSubjectDN(name);
            certGen.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            certGen.SetNotAfter(DateTime.UtcNow.AddDays(1));
            certGen.SetPublicKey(keys.Public);
            Org.BouncyCastle.X509.X509Certificate cert = certGen.Generate(new Asn1SignatureFactory("SHA256WITHRSA", keys.Private));
            Pkcs12Store store = new Pkcs12StoreBuilder().Build();
            store.SetKeyEntry("key", new AsymmetricKeyEntry(keys.Private), new[] { new X509CertificateEntry(cert) });
            using (var pfx = new MemoryStream())
            {
                store.Save(pfx, "heslo".ToCharArray(), new SecureRandom());
                return new X509Certificate2(pfx.ToArray(), "heslo", X509KeyStorageFlags.Exportable);
            }
        }

        // Answers one POST on 127.0.0.1 with a fixed body and keeps the request body.
        private sealed class OneAnswerService : IDisposable
        {
            private readonly HttpListener listener = new HttpListener();
            private readonly Thread thread;
            public string Url { get; private set; }
            public string Request { get; private set; }

            public OneAnswerService(string answer)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                Url = "http://127.0.0.1:" + port + "/czechpoint/downloadTemplate.do";
                listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
                listener.Start();
                thread = new Thread(() =>
                {
                    HttpListenerContext context = listener.GetContext();
                    using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                        Request = reader.ReadToEnd();
                    byte[] body = Encoding.UTF8.GetBytes(answer);
                    context.Response.ContentType = "text/xml; charset=UTF-8";
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                });
                thread.Start();
            }

            public void Dispose()
            {
                thread.Join(10000);
                listener.Close();
            }
        }
    }
}
