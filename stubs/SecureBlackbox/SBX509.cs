// Stands in for SecureBlackbox's SBX509 unit (X.509 certificate object), written from the project's calls;
// parsing and checks are done by BouncyCastle, store certificates come as .NET X509Certificate2.
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using BcCert = Org.BouncyCastle.X509.X509Certificate;

namespace SBX509
{
    /// <summary>Validation verdict of TElCustomCertStorage.Validate.</summary>
    public enum TSBCertificateValidity
    {
        cvOk,
        cvSelfSigned,
        cvInvalid,
        cvStorageError,
        cvChainUnvalidated
    }

    /// <summary>The name fields of a subject or issuer the project reads.</summary>
    public class TElNameFields
    {
        private readonly X509Name name;

        internal TElNameFields(X509Name name)
        {
            this.name = name;
        }

        private string Get(DerObjectIdentifier oid)
        {
            if (name == null) return string.Empty;
            var values = name.GetValueList(oid);
            return values.Count > 0 ? values[0] : string.Empty;
        }

        public string CommonName { get { return Get(X509Name.CN); } }
        public string Organization { get { return Get(X509Name.O); } }
        public string OrganizationUnit { get { return Get(X509Name.OU); } }
        public string EMailAddress { get { return Get(X509Name.EmailAddress); } }
        public string Country { get { return Get(X509Name.C); } }
    }

    public class TElX509Certificate
    {
        internal BcCert Bc;
        internal AsymmetricKeyParameter Key;
        internal X509Certificate2 Net;
        private SBX509Ext.TElCertificateExtensions extensions;

        public TElX509Certificate()
        {
        }

        internal TElX509Certificate(byte[] der)
        {
            LoadFromBuffer(der);
        }

        internal static TElX509Certificate FromBc(BcCert bc)
        {
            var c = new TElX509Certificate();
            c.Bc = bc;
            return c;
        }

        internal static TElX509Certificate FromNet(X509Certificate2 net)
        {
            var c = new TElX509Certificate(net.RawData);
            if (net.HasPrivateKey) c.Net = net;
            return c;
        }

        /// <summary>A copy sharing the certificate; the private key only when asked.</summary>
        internal TElX509Certificate Copy(bool withPrivateKey)
        {
            var c = FromBc(Bc);
            if (withPrivateKey)
            {
                c.Key = Key;
                c.Net = Net;
            }
            return c;
        }

        private BcCert Cert
        {
            get
            {
                if (Bc == null) throw new InvalidOperationException("Certificate not loaded");
                return Bc;
            }
        }

        private void Set(BcCert bc, AsymmetricKeyParameter key)
        {
            Bc = bc;
            Key = key;
            Net = null;
            extensions = null;
        }

        #region loading and saving

        /// <summary>Loads a DER or PEM encoded certificate.</summary>
        public void LoadFromBuffer(byte[] Buffer)
        {
            if (DetectFormat(Buffer) == 2)
            {
                LoadPem(Buffer, null);
                return;
            }
            Set(new Org.BouncyCastle.X509.X509CertificateParser().ReadCertificate(Buffer) ?? throw new FormatException("Invalid certificate data"), null);
        }

        /// <summary>Loads the certificate with a private key from PKCS#12 (PFX) data.</summary>
        public void LoadFromBufferPFX(byte[] Buffer, string Password)
        {
            // This stub reports failure by throwing and returns nothing. SecureBlackbox's
            // LoadFromBufferPFX instead returns an integer result code, zero on success, so
            // callers that check that code have nothing to check here.
            var store = new Pkcs12StoreBuilder().Build();
            store.Load(new MemoryStream(Buffer), (Password ?? string.Empty).ToCharArray());
            foreach (string alias in store.Aliases)
            {
                if (store.IsKeyEntry(alias))
                {
                    Set(store.GetCertificate(alias).Certificate, store.GetKey(alias).Key);
                    return;
                }
            }
            foreach (string alias in store.Aliases)
            {
                if (store.IsCertificateEntry(alias))
                {
                    Set(store.GetCertificate(alias).Certificate, null);
                    return;
                }
            }
            throw new FormatException("No certificate in PFX data");
        }

        public void LoadFromStream(Stream Stream, int Count)
        {
            LoadFromBuffer(ReadStream(Stream, Count));
        }

        public void LoadFromStreamPEM(Stream Stream, string Password, int Count)
        {
            LoadPem(ReadStream(Stream, Count), Password);
        }

        public void LoadFromStreamPFX(Stream Stream, string Password, int Count)
        {
            LoadFromBufferPFX(ReadStream(Stream, Count), Password);
        }

        private void LoadPem(byte[] buffer, string password)
        {
            BcCert cert = null;
            AsymmetricKeyParameter key = null;
            var reader = new PemReader(new StringReader(Encoding.ASCII.GetString(buffer)), password == null ? null : new PemPassword(password));
            object o;
            while ((o = reader.ReadObject()) != null)
            {
                if (o is BcCert && cert == null) cert = (BcCert)o;
                else if (o is AsymmetricCipherKeyPair) key = ((AsymmetricCipherKeyPair)o).Private;
                else if (o is AsymmetricKeyParameter && ((AsymmetricKeyParameter)o).IsPrivate) key = (AsymmetricKeyParameter)o;
            }
            if (cert == null) throw new FormatException("No certificate in PEM data");
            Set(cert, key);
        }

        private class PemPassword : IPasswordFinder
        {
            private readonly string password;
            public PemPassword(string password) { this.password = password; }
            public char[] GetPassword() { return password.ToCharArray(); }
        }

        internal static byte[] ReadStream(Stream stream, long count)
        {
            var ms = new MemoryStream();
            if (count <= 0)
                stream.CopyTo(ms);
            else
            {
                byte[] buf = new byte[81920];
                long left = count;
                int n;
                while (left > 0 && (n = stream.Read(buf, 0, (int)Math.Min(buf.Length, left))) > 0)
                {
                    ms.Write(buf, 0, n);
                    left -= n;
                }
            }
            return ms.ToArray();
        }

        /// <summary>1 = DER certificate, 2 = PEM, 3 = PKCS#12 (PFX), 0 = unknown.</summary>
        public static int DetectCertFileFormat(Stream Stream)
        {
            // This gives a bare int (1 DER, 2 PEM, 3 PFX, 0 unknown), unlike SecureBlackbox, whose
            // DetectCertFileFormat returns a TSBCertFileFormat value.
            return DetectFormat(ReadStream(Stream, 0));
        }

        private static int DetectFormat(byte[] data)
        {
            if (data == null || data.Length == 0) return 0;
            string head = Encoding.ASCII.GetString(data, 0, Math.Min(data.Length, 4096));
            if (head.Contains("-----BEGIN")) return 2;
            try
            {
                var seq = Asn1Sequence.GetInstance(Asn1Object.FromByteArray(data));
                if (seq.Count == 3 && seq[0] is Asn1Sequence) return 1;
                if (seq.Count >= 2 && seq[0] is DerInteger) return 3;
            }
            catch (Exception)
            {
            }
            return 0;
        }

        public void SaveToBuffer(out byte[] Buffer)
        {
            Buffer = Cert.GetEncoded();
        }

        public void SaveToStream(Stream Stream)
        {
            byte[] der = Cert.GetEncoded();
            Stream.Write(der, 0, der.Length);
        }

        #endregion

        #region fields

        public SBUtils.TMessageDigest160 GetHashSHA1()
        {
            using (var sha1 = System.Security.Cryptography.SHA1.Create())
                return new SBUtils.TMessageDigest160(sha1.ComputeHash(Cert.GetEncoded()));
        }

        public byte[] SerialNumber
        {
            get { return Cert.SerialNumber.ToByteArrayUnsigned(); }
        }

        public DateTime ValidFrom
        {
            get { return Cert.NotBefore.ToUniversalTime(); }
        }

        public DateTime ValidTo
        {
            get { return Cert.NotAfter.ToUniversalTime(); }
        }

        public TElNameFields SubjectName
        {
            get { return new TElNameFields(Cert.SubjectDN); }
        }

        public TElNameFields IssuerName
        {
            get { return new TElNameFields(Cert.IssuerDN); }
        }

        public SBX509Ext.TElCertificateExtensions Extensions
        {
            get { return extensions ?? (extensions = new SBX509Ext.TElCertificateExtensions(Cert)); }
        }

        public bool PrivateKeyExists
        {
            get { return Key != null || Net != null; }
        }

        /// <summary>Subject equals issuer and the certificate verifies with its own key.</summary>
        public bool SelfSigned
        {
            get { return Cert.SubjectDN.Equivalent(Cert.IssuerDN) && IsSignedBy(this); }
        }

        #endregion

        #region internal helpers

        /// <summary>True when this certificate's signature verifies with the issuer's public key.</summary>
        internal bool IsSignedBy(TElX509Certificate issuer)
        {
            try
            {
                Cert.Verify(issuer.Cert.GetPublicKey());
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        internal bool SameAs(TElX509Certificate other)
        {
            return other != null && other.Bc != null && Bc != null && Bc.Equals(other.Bc);
        }

        /// <summary>The private key for signing: the loaded one, or the one behind the store certificate.</summary>
        internal AsymmetricKeyParameter GetPrivateKey()
        {
            if (Key != null) return Key;
            if (Net != null && Net.HasPrivateKey)
                return DotNetUtilities.GetKeyPair(Net.PrivateKey).Private;
            return null;
        }

        #endregion
    }
}
