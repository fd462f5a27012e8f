/*
 * Finds, checks and classifies signing certificates through two libraries: the .NET X509 classes
 * and the SB TElX509Certificate type that the PDF signer uses. GetX509Certificate and
 * GetXTElX509Certificate share one rule. A null location means the current user's personal store
 * is searched by thumbprint. Otherwise the location is a PFX file that CheckCertificatePath must
 * report as OK before it is loaded with the password. CheckCertificatePath turns load failures
 * into CertStates codes by matching exception messages. IsQualifiedOk and IsNotQualifiedOk split
 * usable certificates by whether the issuer name is one of a fixed set.
 */
using SBUtils;
using SBX509;
using System;
using System.Security.Cryptography.X509Certificates;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;
using AutorizovanaKonverze.Global;
using System.Collections;

namespace AutorizovanaKonverze.Global.Utils
{
    public static class CertUtils
    {
        /// <summary>
        /// Each constant is a Base64 form of a DER-encoded issuer name. It is compared byte for
        /// byte with the certificate's issuer, so an issuer with the same text but a different
        /// encoding does not match.
        /// </summary>
        private const string PSQCARawData = "MF0xCzAJBgNVBAYTAkNaMSwwKgYDVQQKDCPEjGVza8OhIHBvxaF0YSwgcy5wLiBbScSMIDQ3MTE0OTgzXTEgMB4GA1UEAxMXUG9zdFNpZ251bSBRdWFsaWZpZWQgQ0E=";
        private const string PSQCA2RawData = "MF8xCzAJBgNVBAYTAkNaMSwwKgYDVQQKDCPEjGVza8OhIHBvxaF0YSwgcy5wLiBbScSMIDQ3MTE0OTgzXTEiMCAGA1UEAxMZUG9zdFNpZ251bSBRdWFsaWZpZWQgQ0EgMg==";
        private const string ICARawData1 = "MGgxCzAJBgNVBAYTAkNaMSowKAYDVQQDDCFJLkNBIC0gUXVhbGlmaWVkIHJvb3QgY2VydGlmaWNhdGUxLTArBgNVBAoMJFBydm7DrSBjZXJ0aWZpa2HEjW7DrSBhdXRvcml0YSwgYS5zLg==";
        private const string ICARawData2 = "MIG3MQswCQYDVQQGEwJDWjE6MDgGA1UEAwwxSS5DQSAtIFF1YWxpZmllZCBDZXJ0aWZpY2F0aW9uIEF1dGhvcml0eSwgMDkvMjAwOTEtMCsGA1UECgwkUHJ2bsOtIGNlcnRpZmlrYcSNbsOtIGF1dG9yaXRhLCBhLnMuMT0wOwYDVQQLDDRJLkNBIC0gQWNjcmVkaXRlZCBQcm92aWRlciBvZiBDZXJ0aWZpY2F0aW9uIFNlcnZpY2Vz";
        private const string ICARawData3 = "MIIBDTFhMF8GA1UEAwxYSS5DQSAtIFF1YWxpZmllZCByb290IGNlcnRpZmljYXRlIChrdmFsaWZpa292YW7DvSBjZXJ0aWZpa8OhdCBwb3NreXRvdmF0ZWxlKSAtIFBTRVVET05ZTTELMAkGA1UEBhMCQ1oxLzAtBgNVBAcMJlBvZHZpbm7DvSBtbMO9biAyMTc4LzYsIDE5MCAwMCBQcmFoYSA5MSwwKgYDVQQKDCNQcnZuw60gY2VydGlmaWthxI1uw60gYXV0b3JpdGEgYS5zLjE8MDoGA1UECwwzQWtyZWRpdG92YW7DvSBwb3NreXRvdmF0ZWwgY2VydGlmaWthxI1uw61jaCBzbHXFvmVi";
        private const string eIdentityRawData = "MIH7MQswCQYDVQQGEwJDWjEXMBUGA1UECgwOZUlkZW50aXR5IGEucy4xPDA6BgNVBAsMM0FrcmVkaXRvdmFuw70gcG9za3l0b3ZhdGVsIGNlcnRpZmlrYcSNbsOtY2ggc2x1xb5lYjEqMCgGA1UEBwwhVmlub2hyYWRza8OhIDE4NCwgMTMwIDAwLCBQcmFoYSAzMWkwZwYDVQQDDGBBQ0FlSUQgLSBRdWFsaWZpZWQgSXNzdWluZyBDZXJ0aWZpY2F0ZSAoa3ZhbGlmaWtvdmFuw70gc3lzdMOpbW92w70gY2VydGlmaWvDoXQgdnlkw6F2YWrDrWPDrSBDQSk="; 

        /// <summary>
        /// True only when the certificate's raw issuer name, Base64-encoded the same way as the
        /// constants, equals one of the six constants exactly.
        /// </summary>
        private static bool HasTrustedIssuerForJALSAREN(this X509Certificate2 cert)
        {
            string CAName = Convert.ToBase64String(cert.IssuerName.RawData);
            return (CAName == PSQCA2RawData ||
                    CAName == PSQCARawData ||
                    CAName == ICARawData1 ||
                    CAName == ICARawData2 ||
                    CAName == ICARawData3 ||
                    CAName == eIdentityRawData);
        }

        /// <summary>
        /// NotBefore is inclusive and NotAfter is exclusive. For example, with NotAfter at 10:00,
        /// validation at 09:59 passes and validation at 10:00 fails.
        /// </summary>
        private static bool IsTimeValid(this X509Certificate2 cert, DateTime validationDate)
        {
            return (cert.NotBefore <= validationDate &&
                    cert.NotAfter > validationDate);
        }

        /// <summary>
        /// Requires a listed issuer, a private key and validity at the current local time.
        /// </summary>
        public static bool IsQualifiedOk(this X509Certificate2 cert)
        {
            return (cert.HasTrustedIssuerForJALSAREN() &&
                    cert.HasPrivateKey &&
                    cert.IsTimeValid(DateTime.Now));
        }

        /// <summary>
        /// Differs from IsQualifiedOk only in the issuer test. A certificate without a private key
        /// or outside its validity period passes neither check.
        /// </summary>
        public static bool IsNotQualifiedOk(this X509Certificate2 cert)
        {
            return (!cert.HasTrustedIssuerForJALSAREN() &&
                    cert.HasPrivateKey &&
                    cert.IsTimeValid(DateTime.Now));
        }

        /// <summary>
        /// The collection is taken from the current user's personal store and copied, because it is
        /// still read after Close (Mono empties the store's own collection on Close).
        /// </summary>
        public static X509Certificate2Collection GetX509CertificatesFromStore()
        {
            var store = new X509Store(StoreName.My);
            try
            {
                store.Open(OpenFlags.ReadOnly);
                return new X509Certificate2Collection(store.Certificates);
            }
            finally
            {
                store.Close();
            }
        }

        /// <summary>
        /// Returns the SB form of the certificate. In the file branch the PFX is first opened by
        /// .NET inside CheckCertificatePath and then loaded again by SB. Any SB load error becomes
        /// null, so callers only learn that no certificate is available. In the store branch otisk
        /// must not be null, because it is lowercased.
        /// </summary>
        public static SBX509.TElX509Certificate GetXTElX509Certificate(string umisteni, string heslo, string otisk)
        {
            if (umisteni == null)
            {
                return GetTElX509CertificateFromStore(otisk);
            }
            else
            {
                // When otisk is null, only the file and password are checked, not the thumbprint.
                if (CheckCertificatePath(umisteni, heslo, otisk) != Constants.CertStates.OK)
                {
                    return null;
                }

                SBX509.TElX509Certificate cert;
                try
                {
                    cert = GetTElX509CertificateFromFile(umisteni, heslo);
                }
                catch (Exception e)
                {
                    cert = null;
                }
                return cert;
            }
        }

        /// <summary>
        /// Reads the whole file into memory and loads it as PFX with the password. Exceptions pass
        /// to the caller.
        /// </summary>
        private static SBX509.TElX509Certificate GetTElX509CertificateFromFile(string FileName, string password)
        {
            SBX509.TElX509Certificate cert = new SBX509.TElX509Certificate();
            cert.LoadFromBufferPFX(File.ReadAllBytes(FileName), password);
            return cert;
        }

        /// <summary>
        /// Vrací X509certifikát náležící k danému thumbprintu (bez závislosti na .NET)
        /// </summary>
        /// <param name="thumbprint"></param>
        /// <returns></returns>
        private static SBX509.TElX509Certificate GetTElX509CertificateFromStore(string thumbprint)
        {
            // Limits the SB storage to the MY system store. Clearing the list before adding MY
            // ensures that no other store names stay in it. EndUpdate sits in finally so the
            // update bracket is closed even if a change throws.
            var ElWinCertStorage = new SBWinCertStorage.TElWinCertStorage();
            try
            {
                ElWinCertStorage.SystemStores.BeginUpdate();
                ((ArrayList)ElWinCertStorage.SystemStores).Clear();
                ElWinCertStorage.SystemStores.Add("MY");
            }
            finally
            {
                ElWinCertStorage.SystemStores.EndUpdate();
            }

            SBX509.TElX509Certificate cert = null;
            for (var i = 0; i < ElWinCertStorage.Count; i++)
            {
                SBX509.TElX509Certificate tcrt = ElWinCertStorage.get_Certificates(i);
                // Matches on the SHA-1 digest string of each certificate against the lowercased
                // thumbprint. The first match wins, and null is returned when nothing matches.
                if (__Global.DigestToStr160(tcrt.GetHashSHA1(), true) == thumbprint.ToLower())
                {
                    cert = tcrt;
                    break;
                }
            }
            return cert;
        }

        /// <summary>
        /// Compares with an ordinal, case-sensitive equality against X509Certificate2.Thumbprint,
        /// which is uppercase hex, so the thumbprint must be given in that form. The first match is
        /// returned, or null when none matches.
        /// </summary>
        public static X509Certificate2 GetX509CertificateFromStore(string thumbprint)
        {
            var store = GetX509CertificatesFromStore();
            foreach (var cert in store)
            {
                if (cert.Thumbprint == thumbprint)
                {
                    return cert;
                }
            }
            return null;
        }

        /// <summary>
        /// Opens the standard Windows certificate dialog for the first match. It does nothing when
        /// no certificate matches.
        /// </summary>
        public static void ShowX509CertificateFromStore(string thumbprint)
        {
            var store = GetX509CertificatesFromStore();
            foreach (var cert in store)
            {
                if (cert.Thumbprint == thumbprint)
                {
                    X509Certificate2UI.DisplayCertificate(cert);
                    break;
                }
            }
        }

        /// <summary>
        /// Vrací X509certifikát náležící k danému thumbprintu
        /// </summary>
        /// <param name="umisteni">Umístění certifikátu - pokud je null, hledá se v úložišti na PC</param>
        /// <param name="heslo">Heslo certifikátu (heslo k privátnímu klíči), je-li certifikát uložen na disku</param>
        /// <param name="otisk">Otisk certifikátu, kterým se určuje certifikát pro hledání v úložišti</param>
        /// <returns></returns>
        public static X509Certificate2 GetX509Certificate(string umisteni, string heslo, string otisk)
        {
            // Same dispatch as GetXTElX509Certificate, but the result is a .NET certificate. A
            // file that passes the check but then fails to load yields null.
            if (umisteni == null)
            {
                return GetX509CertificateFromStore(otisk);
            }
            else
            {
                if (CheckCertificatePath(umisteni, heslo, otisk) != Constants.CertStates.OK)
                {
                    return null;
                }

                X509Certificate2 cert;
                try
                {
                    cert = new X509Certificate2(umisteni, heslo);
                }
                catch (Exception e)
                {
                    cert = null;
                }
                return cert;
            }
        }

        /// <summary>
        /// Classifies a PFX file by trying to load it with .NET. The exception text is compared
        /// with exact English and Czech Windows messages, including the trailing line break. On a
        /// system in another language, or for any other error, the result is unknownError. The
        /// thumbprint is checked only when one is given, and the check is case-sensitive.
        /// </summary>
        public static string CheckCertificatePath(string path, string password, string thumprint = null)
        {
            X509Certificate2 cert;
            try
            {
                cert = new X509Certificate2(path, password);
            }
            catch (Exception e)
            {
                if (e.Message == "The system cannot find the file specified.\r\n" ||
                    e.Message == "Systém nemůže nalézt uvedený soubor.\r\n")
                {
                    return Constants.CertStates.doesntExistInFile;
                }

                if (e.Message == "Cannot find the requested object.\r\n" ||
                    e.Message == "Nespecifikovaná chyba\r\n")
                {
                    return Constants.CertStates.fileCorrupted;
                }

                if (e.Message == "The specified network password is not correct.\r\n" ||
                    e.Message == "Uvedené síťové heslo není správné.\r\n")
                {
                    return Constants.CertStates.passwordDoesntMatch;
                }
                return Constants.CertStates.unknownError;
            }

            if (thumprint != null && cert.Thumbprint != thumprint)
            {
                return Constants.CertStates.thumbprintDoesntMatch;
            }

            return Constants.CertStates.OK;
        }

        /// <summary>
        /// Shows the certificate from a PFX file in the Windows dialog. If loading fails for any
        /// reason, the method returns without showing anything.
        /// </summary>
        public static void ShowX509CertificateFromFile(string path, string password)
        {
            X509Certificate2 cert = null;
            try
            {
                cert = new X509Certificate2(path, password);
            }
            catch (Exception e)
            {
                return;
            }
            X509Certificate2UI.DisplayCertificate(cert);
        }

        /// <summary>
        /// Vrací hodnotu, zda je certifikát validní a dostupný
        /// </summary>
        public static bool IsCertificateValid(string path, string password, string thumprint = null)
        {
            if (GetXTElX509Certificate(path, password, thumprint) == null) return false;
            return true;
        }

    }
}
