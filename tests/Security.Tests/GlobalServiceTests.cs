/*
 * Checks that Konverze's login request carries the register, the password and an XML-DSig
 * signature that verifies. A listener on a free loopback port takes exactly one POST, keeps its
 * body and answers with a fixed XML document. The test then parses that captured body, reads the
 * register attribute and the password element, and checks the signature with SignedXml. The
 * signing certificate is built on the spot from a fresh self-signed RSA key pair. It passes
 * through an in-memory PKCS#12 store so that the resulting X509Certificate2 holds the private key.
 */
using System;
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
        /// <summary>The login request is the XML of the register and the account, signed (XML-DSig) with the
        /// commercial certificate.</summary>
        [Fact]
        public void LoginRequest_SignedXmlOfRegisterAndAccount()
        {
            string request;
            // The answer is a fixed error document; the test asserts nothing about how Konverze
            // handles it, only about what it sent.
            using (var service = new OneAnswerService("<?xml version=\"1.0\" encoding=\"UTF-8\"?><errors><error><message>Chybné heslo</message></error></errors>"))
            {
                var konverze = new Konverze(service.Url, "referent", "spatne", SelfSignedCertificate(), eConversionType.EL);
                Assert.True(konverze.PrepareLoginXML().IsOk);
                // The result is not asserted; the call is needed only so that the POST reaches the
                // listener.
                konverze.SendAuthentificationRequest();
                // The listener thread sets Request before it writes the answer, so the body is
                // already there once the call has its response.
                request = service.Request;
            }

            // Whitespace is kept because the signed content is digested as it stands, and
            // reformatting it would make CheckSignature fail.
            var doc = new XmlDocument { PreserveWhitespace = true };
            doc.LoadXml(request);
            Assert.Equal("202", doc.DocumentElement.GetAttribute("register"));
            Assert.Equal("spatne", doc.SelectSingleNode("//*[local-name()='password']").InnerText);
            var signed = new SignedXml(doc);
            signed.LoadXml((XmlElement)doc.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl)[0]);
            // With no key argument, SignedXml verifies with the key information carried inside the
            // Signature element.
            Assert.True(signed.CheckSignature());
        }

        private static X509Certificate2 SelfSignedCertificate()
        {
            var keyGen = new RsaKeyPairGenerator();
            // 2048-bit RSA with a fresh random source, so each call yields a new key pair.
            keyGen.Init(new KeyGenerationParameters(new SecureRandom(), 2048));
            AsymmetricCipherKeyPair keys = keyGen.GenerateKeyPair();
            var name = new Org.BouncyCastle.Asn1.X509.X509Name("CN=Referent");
            var certGen = new X509V3CertificateGenerator();
            // Serial taken from the current ticks, so certificates made in successive calls get
            // different serials.
            certGen.SetSerialNumber(BigInteger.ValueOf(DateTime.Now.Ticks));
            certGen.SetIssuerDN(name);
            certGen.SetSubjectDN(name);
            // A validity window of one day on either side of now keeps the certificate valid for
            // the whole run.
            certGen.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            certGen.SetNotAfter(DateTime.UtcNow.AddDays(1));
            certGen.SetPublicKey(keys.Public);
            Org.BouncyCastle.X509.X509Certificate cert = certGen.Generate(new Asn1SignatureFactory("SHA256WITHRSA", keys.Private));
            Pkcs12Store store = new Pkcs12StoreBuilder().Build();
            // Key and certificate go under one alias so the exported PFX pairs them.
            store.SetKeyEntry("key", new AsymmetricKeyEntry(keys.Private), new[] { new X509CertificateEntry(cert) });
            using (var pfx = new MemoryStream())
            {
                store.Save(pfx, "heslo".ToCharArray(), new SecureRandom());
                // The password must match the one used in Save; Exportable lets the private key be
                // read back out for signing.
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
                // Port 0 lets the OS pick a free port; the probe is stopped so HttpListener can
                // bind that same port.
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                Url = "http://127.0.0.1:" + port + "/czechpoint/downloadTemplate.do";
                // The prefix is the host root, so the request to the template path under it is
                // matched.
                listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
                listener.Start();
                thread = new Thread(() =>
                {
                    // Blocks until the single request arrives; the thread serves one exchange and
                    // then ends.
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
                // Waits at most 10 s for the exchange before closing the listener.
                thread.Join(10000);
                listener.Close();
            }
        }
    }
}
