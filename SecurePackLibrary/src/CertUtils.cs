using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using SBWinCertStorage;
using SBX509;
using SecurePack;

namespace SecurePackLibrary
{
    /// <summary>
    /// Vyhledávání certifikátů v systémových úložištích aktuálního uživatele.
    /// </summary>
    public static class CertUtils
    {
        /// <summary>
        /// Vrátí certifikáty úložiště (např. "MY", "CA", "ROOT"); s onlyWithPrivateKey jen ty,
        /// ke kterým je soukromý klíč (certifikáty pro podpis).
        /// </summary>
        public static TElX509Certificate[] GetTElX509StoreCertificates(string storeName, bool onlyWithPrivateKey)
        {
            TElWinCertStorage storage = new TElWinCertStorage();
            storage.SystemStores.Add(storeName);
            List<TElX509Certificate> certificates = new List<TElX509Certificate>();
            for (int i = 0; i < storage.Count; i++)
            {
                TElX509Certificate certificate = storage.get_Certificates(i);
                if (!onlyWithPrivateKey || certificate.PrivateKeyExists)
                    certificates.Add(certificate);
            }
            return certificates.ToArray();
        }

        /// <summary>
        /// Vrátí certifikát s daným otiskem (SHA-1) z osobního úložiště, nebo null.
        /// </summary>
        public static TElX509Certificate GetTElX509StoreCertificate(CertSource source, string thumbprint)
        {
            if (source != CertSource.store || String.IsNullOrEmpty(thumbprint))
                return null;
            foreach (TElX509Certificate certificate in GetTElX509StoreCertificates("MY", false))
            {
                if (String.Equals(Cert.GetCertThumbprint(certificate), thumbprint, StringComparison.OrdinalIgnoreCase))
                    return certificate;
            }
            return null;
        }

        /// <summary>
        /// Vrátí certifikát s daným otiskem (SHA-1) z osobního úložiště jako X509Certificate2, nebo null.
        /// </summary>
        public static X509Certificate2 GetX509StoreCertificate(CertSource source, string thumbprint)
        {
            if (source != CertSource.store || String.IsNullOrEmpty(thumbprint))
                return null;
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);
            try
            {
                X509Certificate2Collection found = store.Certificates.Find(X509FindType.FindByThumbprint, thumbprint, false);
                return found.Count > 0 ? found[0] : null;
            }
            finally
            {
                store.Close();
            }
        }

        /// <summary>
        /// Je certifikát v tuto chvíli v době platnosti?
        /// </summary>
        public static bool IsCertTimeValid(TElX509Certificate certificate)
        {
            DateTime now = DateTime.UtcNow;
            return certificate != null && certificate.ValidFrom <= now && now <= certificate.ValidTo;
        }
    }
}
