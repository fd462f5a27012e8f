// Stands in for SecureBlackbox's SBUtils unit (licence key entry, digest formatting), written from the project's calls.
using System;
using System.Text;

namespace SBUtils
{
    /// <summary>A 160-bit digest (SHA-1), as returned by TElX509Certificate.GetHashSHA1.</summary>
    public struct TMessageDigest160
    {
        internal byte[] Bytes;

        internal TMessageDigest160(byte[] bytes)
        {
            Bytes = bytes;
        }
    }

    public static class __Global
    {
        /// <summary>Accepts the key; this stand-in needs no licence and does nothing with it.</summary>
        public static void SetLicenseKey(string Key)
        {
        }

        /// <summary>Hex text of the digest, without separators.</summary>
        public static string DigestToStr160(TMessageDigest160 Digest, bool LowerCase)
        {
            StringBuilder sb = new StringBuilder();
            if (Digest.Bytes != null)
                foreach (byte b in Digest.Bytes)
                    sb.Append(b.ToString(LowerCase ? "x2" : "X2"));
            return sb.ToString();
        }
    }
}
