// Stands in for SecureBlackbox's SBCustomCertStorage unit (certificate storages and chain checks),
// written from the project's calls; signatures are checked by BouncyCastle.
using System;
using System.Collections.Generic;
using SBX509;

namespace SBCustomCertStorage
{
    public class TElCustomCertStorage
    {
        /// <summary>Validate reason bits, as the project reads them.</summary>
        internal const int ReasonBadData = 1;
        internal const int ReasonExpired = 4;
        internal const int ReasonNotYetValid = 8;
        internal const int ReasonInvalidSignature = 16;
        internal const int ReasonUnknownCA = 32;
        internal const int ReasonCAKeyUsage = 64;

        internal readonly List<TElX509Certificate> Items = new List<TElX509Certificate>();

        /// <summary>Lets a storage fill itself before it is read.</summary>
        protected virtual void Refresh()
        {
        }

        public int Count
        {
            get
            {
                Refresh();
                return Items.Count;
            }
        }

        public TElX509Certificate get_Certificates(int Index)
        {
            Refresh();
            return Items[Index];
        }

        public void Clear()
        {
            Items.Clear();
        }

        /// <summary>Adds a copy of the certificate, with its private key only when CopyPrivateKey is set.</summary>
        public void Add(TElX509Certificate X509Certificate, bool CopyPrivateKey)
        {
            if (X509Certificate == null) throw new ArgumentNullException("X509Certificate");
            Items.Add(X509Certificate.Copy(CopyPrivateKey));
        }

        public bool IsPresent(TElX509Certificate Certificate)
        {
            Refresh();
            return Items.Exists(c => c.SameAs(Certificate));
        }

        /// <summary>Index of the certificate that issued (and signed) the given one; -1 when none is
        /// stored or the certificate is self-signed.</summary>
        public int GetIssuerCertificate(TElX509Certificate Certificate)
        {
            Refresh();
            if (Certificate == null || Certificate.SelfSigned) return -1;
            for (int i = 0; i < Items.Count; i++)
            {
                if (Items[i].Bc.SubjectDN.Equivalent(Certificate.Bc.IssuerDN) && Certificate.IsSignedBy(Items[i]))
                    return i;
            }
            return -1;
        }

        /// <summary>Checks the certificate at the moment against its issuer in this storage; the reason
        /// bits say what is wrong (1 bad data, 4/8 time, 16 signature, 32 unknown CA, 64 CA key usage).</summary>
        public TSBCertificateValidity Validate(TElX509Certificate Certificate, ref int Reason, DateTime ValidityMoment)
        {
            Reason = 0;
            Refresh();
            if (Certificate == null || Certificate.Bc == null)
            {
                Reason |= ReasonBadData;
                return TSBCertificateValidity.cvInvalid;
            }
            var bc = Certificate.Bc;
            DateTime moment = ValidityMoment.Kind == DateTimeKind.Local ? ValidityMoment.ToUniversalTime() : ValidityMoment;
            if (moment > bc.NotAfter.ToUniversalTime()) Reason |= ReasonExpired;
            if (moment < bc.NotBefore.ToUniversalTime()) Reason |= ReasonNotYetValid;

            bool selfSigned = false;
            if (bc.SubjectDN.Equivalent(bc.IssuerDN))
            {
                selfSigned = Certificate.IsSignedBy(Certificate);
                if (!selfSigned) Reason |= ReasonInvalidSignature;
            }
            else
            {
                TElX509Certificate issuer = Items.Find(c => c.Bc.SubjectDN.Equivalent(bc.IssuerDN));
                if (issuer == null)
                    Reason |= ReasonUnknownCA;
                else
                {
                    int index = GetIssuerCertificate(Certificate);
                    if (index < 0)
                        Reason |= ReasonInvalidSignature;
                    else
                    {
                        issuer = Items[index];
                        bool[] keyUsage = issuer.Bc.GetKeyUsage();
                        if ((keyUsage != null && !keyUsage[5]) || (issuer.Bc.GetExtensionValue(Org.BouncyCastle.Asn1.X509.X509Extensions.BasicConstraints) != null && issuer.Bc.GetBasicConstraints() < 0))
                            Reason |= ReasonCAKeyUsage;
                    }
                }
            }

            if (Reason != 0) return TSBCertificateValidity.cvInvalid;
            return selfSigned ? TSBCertificateValidity.cvSelfSigned : TSBCertificateValidity.cvOk;
        }
    }

    /// <summary>A storage held in memory.</summary>
    public class TElMemoryCertStorage : TElCustomCertStorage
    {
        public TElMemoryCertStorage()
        {
        }
    }
}
