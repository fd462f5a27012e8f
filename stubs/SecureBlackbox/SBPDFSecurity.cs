// Stands in for SecureBlackbox's SBPDFSecurity unit (the public-key signature handler of a PDF signature),
// written from the project's calls; the PKCS#7 work is done with BouncyCastle (see SBInternal.cs).
using SBCustomCertStorage;
using SBTSPClient;
using SecureBlackboxStandIn;

namespace SBPDFSecurity
{
    public static class __Global
    {
        /// <summary>Nothing needs to be set up in this stand-in.</summary>
        public static void Initialize()
        {
        }
    }

    public enum TSBPDFPublicKeySignatureType
    {
        /// <summary>PKCS#7 detached signature (SubFilter adbe.pkcs7.detached).</summary>
        pstPKCS7,
        /// <summary>Asked as x509.rsa_sha1; written as a PKCS#7 detached signature too, because the project
        /// also asks for SHA-2 hashes and embedded timestamps, which the bare PKCS#1 form cannot carry.</summary>
        pstX509RSASHA1
    }

    public class TElPDFPublicKeySecurityHandler : SBPDF.TElPDFSecurityHandler
    {
        internal CmsInfo Info = new CmsInfo();

        public TElPDFPublicKeySecurityHandler()
        {
            CustomName = "Adobe.PPKLite";
            HashAlgorithm = HashIds.SHA1;
        }

        /// <summary>Signing certificate (the first one with a private key) and its chain.</summary>
        public TElCustomCertStorage CertStorage { get; set; }

        public TSBPDFPublicKeySignatureType SignatureType { get; set; }

        /// <summary>Written as the signature dictionary's /Filter.</summary>
        public string CustomName { get; set; }

        public int HashAlgorithm { get; set; }

        /// <summary>When set, the signature gets an embedded time-stamp token.</summary>
        public TElCustomTSPClient TSPClient { get; set; }

        public int TimestampCount
        {
            get { return Info.Timestamps.Count; }
        }

        public TElClientTSPInfo get_Timestamps(int Index)
        {
            return Info.Timestamps[Index];
        }

        /// <summary>Certificates carried by an existing signature.</summary>
        public TElCustomCertStorage Certificates
        {
            get { return Info.Certificates; }
        }

        public int CertIDCount
        {
            get { return Info.CertIDs.Count; }
        }

        public SBPKCS7.TElPKCS7Issuer get_CertIDs(int Index)
        {
            return Info.CertIDs[Index];
        }
    }
}
