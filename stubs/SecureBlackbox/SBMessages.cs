// Stands in for SecureBlackbox's SBMessages unit (PKCS#7/CMS message signing and verification), written
// from the project's calls, on BouncyCastle's Cms classes.
using System;
using System.IO;
using SBCustomCertStorage;
using SBTSPClient;
using SBX509;
using SecureBlackboxStandIn;

namespace SBMessages
{
    public enum TSBMessageSignatureType
    {
        mstPublicKey,
        mstMAC
    }

    public class TElMessageSigner
    {
        public TElMessageSigner()
        {
            SignatureType = TSBMessageSignatureType.mstPublicKey;
            IncludeCertificates = true;
            HashAlgorithm = HashIds.SHA1;
        }

        /// <summary>The signer is the first certificate with a private key; the others go along as chain.</summary>
        public TElCustomCertStorage CertStorage { get; set; }

        public TSBMessageSignatureType SignatureType { get; set; }

        public bool IncludeCertificates { get; set; }

        public int HashAlgorithm { get; set; }

        /// <summary>When set, each signature gets a time-stamp token as unsigned attribute 1.2.840.113549.1.9.16.2.14.</summary>
        public TElCustomTSPClient TSPClient { get; set; }

        /// <summary>Signs Count bytes of InStream (0 = to its end), detached or enveloping, into OutStream.
        /// Returns 0, an SB message error (0x2002 no certificate, ...) or a TSP error code.</summary>
        public int Sign(Stream InStream, Stream OutStream, bool Detached, long Count)
        {
            if (SignatureType != TSBMessageSignatureType.mstPublicKey) return Codes.UnsupportedAlgorithm;
            byte[] content = TElX509Certificate.ReadStream(InStream, Count);
            byte[] result;
            int code = Cms.Sign(content, Detached, CertStorage, IncludeCertificates, HashAlgorithm, TSPClient, DateTime.UtcNow, out result);
            if (code == 0) OutStream.Write(result, 0, result.Length);
            return code;
        }
    }

    public class TElMessageVerifier
    {
        private CmsInfo info = new CmsInfo();

        public TElMessageVerifier()
        {
            VerificationOptions = 7;
        }

        /// <summary>Option flags; kept as set (the project removes flag 2).</summary>
        public int VerificationOptions { get; set; }

        /// <summary>True when the data is a CMS SignedData without encapsulated content.</summary>
        public static bool IsSignatureDetached(Stream Signature, long Count)
        {
            var parsed = Cms.Parse(TElX509Certificate.ReadStream(Signature, Count), null, false);
            return parsed.Result == 0 && parsed.Detached;
        }

        /// <summary>Verifies an enveloping signature and writes its content to OutStream (when not null).
        /// Returns 0 or an SB message error (0x2002 no certificate, 0x2006 bad format, 0x200C bad signature,
        /// 0x200D digest mismatch, 0x201A bad timestamp ...).</summary>
        public int Verify(Stream InStream, Stream OutStream, long InCount)
        {
            info = Cms.Parse(TElX509Certificate.ReadStream(InStream, InCount), null, true);
            if (OutStream != null && info.Content != null)
                OutStream.Write(info.Content, 0, info.Content.Length);
            return info.Result;
        }

        /// <summary>Verifies a detached signature (second stream) over the data (first stream).</summary>
        public int VerifyDetached(Stream DataStream, Stream SignatureStream, long DataCount, long SignatureCount)
        {
            byte[] signature = TElX509Certificate.ReadStream(SignatureStream, SignatureCount);
            info = Cms.Parse(signature, TElX509Certificate.ReadStream(DataStream, DataCount), true);
            return info.Result;
        }

        public TElCustomCertStorage Certificates
        {
            get { return info.Certificates; }
        }

        public int CertIDCount
        {
            get { return info.CertIDs.Count; }
        }

        public SBPKCS7.TElPKCS7Issuer get_CertIDs(int Index)
        {
            return info.CertIDs[Index];
        }

        public int TimestampCount
        {
            get { return info.Timestamps.Count; }
        }

        public TElClientTSPInfo get_Timestamps(int Index)
        {
            return info.Timestamps[Index];
        }
    }
}
