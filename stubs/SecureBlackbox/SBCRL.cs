// Stands in for SecureBlackbox's SBCRL unit (certificate revocation lists), written from the project's
// calls, over BouncyCastle's X509Crl.
using System;
using System.Collections.Generic;
using System.IO;
using Org.BouncyCastle.X509;
using SBX509;

namespace SBCRL
{
    public class TElRevocationItem
    {
        internal TElRevocationItem(X509CrlEntry entry)
        {
            SerialNumber = entry.SerialNumber.ToByteArrayUnsigned();
            RevocationDate = entry.RevocationDate.ToUniversalTime();
        }

        public byte[] SerialNumber { get; private set; }
        public DateTime RevocationDate { get; private set; }
    }

    public class TElCertificateRevocationList
    {
        /// <summary>Result codes of Validate.</summary>
        private const int ErrorNotSignedByCert = 8707;
        private const int ErrorInvalidSignature = 8708;
        private const int ErrorNotReady = 8711;

        private X509Crl crl;
        private readonly List<X509CrlEntry> entries = new List<X509CrlEntry>();

        /// <summary>Loads a DER or PEM CRL; returns 0, throws when the data is not a CRL.</summary>
        public int LoadFromStream(Stream Stream, int Count)
        {
            byte[] data = TElX509Certificate.ReadStream(Stream, Count);
            X509Crl parsed = new X509CrlParser().ReadCrl(data);
            if (parsed == null) throw new FormatException("Invalid CRL data");
            crl = parsed;
            entries.Clear();
            var revoked = crl.GetRevokedCertificates();
            if (revoked != null) entries.AddRange(revoked);
            return 0;
        }

        public DateTime ThisUpdate
        {
            get { return crl == null ? DateTime.MinValue : crl.ThisUpdate.ToUniversalTime(); }
        }

        public DateTime NextUpdate
        {
            get { return crl == null || crl.NextUpdate == null ? DateTime.MinValue : crl.NextUpdate.Value.ToUniversalTime(); }
        }

        public int Count
        {
            get { return entries.Count; }
        }

        public TElRevocationItem get_Items(int Index)
        {
            return new TElRevocationItem(entries[Index]);
        }

        /// <summary>Index of the certificate's entry (same issuer and serial number), -1 when not revoked.</summary>
        public int IndexOf(TElX509Certificate Certificate)
        {
            if (crl == null || Certificate == null || !crl.IssuerDN.Equivalent(Certificate.Bc.IssuerDN)) return -1;
            var serial = Certificate.Bc.SerialNumber;
            return entries.FindIndex(e => e.SerialNumber.Equals(serial));
        }

        /// <summary>0 when the CRL is signed by the certificate; 8707 when it was issued by another name,
        /// 8708 when the signature does not verify, 8711 when nothing is loaded.</summary>
        public int Validate(TElX509Certificate Certificate)
        {
            if (crl == null) return ErrorNotReady;
            if (!crl.IssuerDN.Equivalent(Certificate.Bc.SubjectDN)) return ErrorNotSignedByCert;
            try
            {
                crl.Verify(Certificate.Bc.GetPublicKey());
                return 0;
            }
            catch (Exception)
            {
                return ErrorInvalidSignature;
            }
        }
    }
}
