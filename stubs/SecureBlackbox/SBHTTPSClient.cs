// Stands in for SecureBlackbox's SBHTTPSClient unit (HTTP(S) client settings and events), written from
// the project's calls; the requests themselves are made with HttpWebRequest by TElHTTPTSPClient.
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Pkcs;
using SBX509;

namespace SBHTTPSClient
{
    public delegate void TSBCertificateValidateEvent(object Sender, TElX509Certificate X509Certificate, ref bool Validate);

    public delegate void TSBCertificateNeededExEvent(object Sender, ref TElX509Certificate Certificate);

    public class TElHTTPRequestParams
    {
        public string Username { get; set; }
        public string Password { get; set; }
    }

    public class TElHTTPSClient
    {
        public TElHTTPSClient()
        {
            RequestParameters = new TElHTTPRequestParams();
        }

        public bool SSLEnabled { get; set; }

        public TElHTTPRequestParams RequestParameters { get; private set; }

        /// <summary>Asks whether the server certificate is accepted; without a handler the system check decides.</summary>
        public event TSBCertificateValidateEvent OnCertificateValidate;

        /// <summary>Asks for the client certificate when the server wants one.</summary>
        public event TSBCertificateNeededExEvent OnCertificateNeededEx;

        /// <summary>Applies credentials, client certificate and server certificate check to a request.</summary>
        internal void Prepare(HttpWebRequest request)
        {
            if (!string.IsNullOrEmpty(RequestParameters.Username))
            {
                request.Credentials = new NetworkCredential(RequestParameters.Username, RequestParameters.Password ?? string.Empty);
                request.PreAuthenticate = true;
            }
            if (OnCertificateNeededEx != null)
            {
                TElX509Certificate cert = null;
                OnCertificateNeededEx(this, ref cert);
                X509Certificate2 net = cert == null ? null : ToNet(cert);
                if (net != null) request.ClientCertificates.Add(net);
            }
            request.ServerCertificateValidationCallback = ValidateServer;
        }

        private bool ValidateServer(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
        {
            if (OnCertificateValidate == null) return errors == SslPolicyErrors.None;
            bool ok = true;
            OnCertificateValidate(this, TElX509Certificate.FromNet(new X509Certificate2(certificate)), ref ok);
            return ok;
        }

        private static X509Certificate2 ToNet(TElX509Certificate cert)
        {
            if (cert.Net != null) return cert.Net;
            if (cert.Key == null)
            {
                byte[] der;
                cert.SaveToBuffer(out der);
                return new X509Certificate2(der);
            }
            // a certificate with a BouncyCastle key goes through a transient PKCS#12 container
            var store = new Pkcs12StoreBuilder().Build();
            store.SetKeyEntry("key", new AsymmetricKeyEntry(cert.Key), new[] { new X509CertificateEntry(cert.Bc) });
            var ms = new MemoryStream();
            string password = Guid.NewGuid().ToString("N");
            store.Save(ms, password.ToCharArray(), new Org.BouncyCastle.Security.SecureRandom());
            return new X509Certificate2(ms.ToArray(), password, X509KeyStorageFlags.Exportable);
        }
    }
}
