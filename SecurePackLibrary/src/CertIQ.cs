using System;
using System.Collections.Generic;
using System.Configuration;
using System.Net;
using System.Text;
using SBX509;

namespace SecurePackLibrary
{
    /// <summary>
    /// Stahování certifikátů akreditovaných (kvalifikovaných) poskytovatelů certifikačních služeb
    /// z IQ registru.
    /// The registry answers GET &lt;BaseUrl&gt;/&lt;country code&gt; (e.g. .../CZ) with the CA certificates
    /// of that country as concatenated PEM blocks (-----BEGIN CERTIFICATE----- ... -----END CERTIFICATE-----).
    /// </summary>
    public static class CertIQ
    {
        /// <summary>Klíč v appSettings s adresou IQ registru.</summary>
        public const string BaseUrlSettingKey = "CertIQBaseUrl";

        private const string PemBegin = "-----BEGIN CERTIFICATE-----";
        private const string PemEnd = "-----END CERTIFICATE-----";

        private static string baseUrl;

        public delegate void QualifiedCertsDownloadEventHandler(QualifiedCertsDownloadEventArgs e);

        /// <summary>
        /// Raised after each successful download with the certificates obtained, so that they can be
        /// stored.
        /// </summary>
        public static event QualifiedCertsDownloadEventHandler QualifiedCertsDownload;

        /// <summary>
        /// Adresa IQ registru; není-li nastavena, čte se z appSettings (klíč CertIQBaseUrl).
        /// </summary>
        public static string BaseUrl
        {
            get { return baseUrl ?? ConfigurationManager.AppSettings[BaseUrlSettingKey]; }
            set { baseUrl = value; }
        }

        /// <summary>
        /// Stáhne certifikáty certifikačních autorit akreditovaných poskytovatelů dané země.
        /// </summary>
        /// <param name="country">Země území</param>
        /// <exception cref="System.Net.WebException">Certifikáty se nepodařilo stáhnout z IQ registru.</exception>
        /// <exception cref="CertIQException">Adresa registru chybí nebo jeho odpověď neobsahuje platné certifikáty.</exception>
        public static TElX509Certificate[] GetCACertificates(EUTerritoryCode country)
        {
            string url = BaseUrl;
            if (string.IsNullOrEmpty(url) || url.Trim().Length == 0)
                throw new CertIQException("Adresa IQ registru není nastavena (" + BaseUrlSettingKey + ").");

            string text;
            using (WebClient client = new WebClient())
            {
                client.Encoding = Encoding.ASCII;
                text = client.DownloadString(url.Trim().TrimEnd('/') + "/" + country.ToString());
            }

            TElX509Certificate[] certs = ParsePem(text);
            if (certs.Length == 0)
                throw new CertIQException("IQ registr nevrátil žádný certifikát pro zemi " + country + ".");

            if (QualifiedCertsDownload != null)
                QualifiedCertsDownload(new QualifiedCertsDownloadEventArgs(country, certs));
            return certs;
        }

        private static TElX509Certificate[] ParsePem(string text)
        {
            List<TElX509Certificate> certs = new List<TElX509Certificate>();
            int start = 0;
            while ((start = text.IndexOf(PemBegin, start, StringComparison.Ordinal)) >= 0)
            {
                int end = text.IndexOf(PemEnd, start, StringComparison.Ordinal);
                if (end < 0)
                    throw new CertIQException("Neúplný certifikát v odpovědi IQ registru.");
                string body = text.Substring(start + PemBegin.Length, end - start - PemBegin.Length);
                try
                {
                    TElX509Certificate cert = new TElX509Certificate();
                    cert.LoadFromBuffer(Convert.FromBase64String(body));
                    certs.Add(cert);
                }
                catch (Exception ex)
                {
                    throw new CertIQException("Neplatný certifikát v odpovědi IQ registru: " + ex.Message, ex);
                }
                start = end + PemEnd.Length;
            }
            return certs.ToArray();
        }
    }

    /// <summary>
    /// Chyba při získávání certifikátů z IQ registru.
    /// </summary>
    public class CertIQException : Exception
    {
        public CertIQException(string message) : base(message) { }

        public CertIQException(string message, Exception innerException) : base(message, innerException) { }
    }

    public class QualifiedCertsDownloadEventArgs : EventArgs
    {
        public QualifiedCertsDownloadEventArgs(EUTerritoryCode country, TElX509Certificate[] certs)
        {
            Country = country;
            Certs = certs;
        }

        public EUTerritoryCode Country { get; private set; }

        public TElX509Certificate[] Certs { get; private set; }
    }
}
