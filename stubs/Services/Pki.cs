// Stands in for the outside certification services the program reaches: an RFC 3161 time-stamp
// authority, the CRL distribution point of a test certification authority and the test
// certificates (CA, signer, revoked signer) that runs and tests use. The CA and TSA keys are made
// on the first start and kept in dataDir, so restarts reuse them. The work is done by BouncyCastle.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Cmp;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Tsp;
using Org.BouncyCastle.Utilities.Collections;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.X509.Extension;

namespace Services
{
    class Pki
    {
        // A policy arc for tests only; no real time-stamp policy is claimed.
        const string TsaPolicy = "1.3.6.1.4.1.99999.3161.1";
        static readonly SecureRandom Random = new SecureRandom();

        readonly string dataDir;
        readonly object sync = new object();
        public X509Certificate CaCert, TsaCert;
        AsymmetricKeyParameter caKey, tsaKey;
        long lastSerial;

        public Pki(string dataDir)
        {
            this.dataDir = dataDir;
            Directory.CreateDirectory(dataDir);
            if (!Load("testca.pem", out CaCert, out caKey))
            {
                AsymmetricCipherKeyPair kp = NewKeyPair();
                X509Name name = Name("Test CA", "Test certifikační autorita");
                CaCert = Issue(name, kp.Public, null, kp.Private, 3650, new BasicConstraints(true),
                    KeyUsage.KeyCertSign | KeyUsage.CrlSign, null, null);
                caKey = kp.Private;
                Save("testca.pem", CaCert, kp);
            }
            if (!Load("tsa.pem", out TsaCert, out tsaKey))
            {
                AsymmetricCipherKeyPair kp = NewKeyPair();
                TsaCert = Issue(Name("Test TSA", "Test certifikační autorita"), kp.Public, CaCert, caKey, 1825,
                    new BasicConstraints(false), KeyUsage.DigitalSignature | KeyUsage.NonRepudiation,
                    new ExtendedKeyUsage(KeyPurposeID.id_kp_timeStamping), null);
                tsaKey = kp.Private;
                Save("tsa.pem", TsaCert, kp);
            }
        }

        // ---- RFC 3161 -------------------------------------------------------------------------

        /// <summary>Answers a DER TimeStampReq with a DER TimeStampResp (granted or rejected).</summary>
        public byte[] Timestamp(byte[] request)
        {
            TimeStampRequest req;
            try { req = new TimeStampRequest(request); }
            catch (Exception)
            {
                return new TimeStampResponseGenerator(TokenGenerator(), TspAlgorithms.Allowed)
                    .GenerateFailResponse(PkiStatus.Rejection, PkiFailureInfo.BadDataFormat, "malformed request").GetEncoded();
            }
            TimeStampResponseGenerator gen = new TimeStampResponseGenerator(TokenGenerator(), TspAlgorithms.Allowed);
            return gen.Generate(req, NextSerial(), DateTime.UtcNow).GetEncoded();
        }

        /// <summary>Time-stamps a bare hash (hex) the way a client would ask for it: the digest
        /// algorithm is told by the hash length.</summary>
        public byte[] TimestampHash(string hashHex)
        {
            byte[] hash = Org.BouncyCastle.Utilities.Encoders.Hex.Decode(hashHex.Trim());
            string oid;
            switch (hash.Length)
            {
                case 16: oid = TspAlgorithms.MD5; break;
                case 20: oid = TspAlgorithms.Sha1; break;
                case 32: oid = TspAlgorithms.Sha256; break;
                case 48: oid = TspAlgorithms.Sha384; break;
                case 64: oid = TspAlgorithms.Sha512; break;
                default: throw new ArgumentException("Neznámá délka otisku: " + hash.Length + " bajtů");
            }
            TimeStampRequestGenerator rg = new TimeStampRequestGenerator();
            rg.SetCertReq(true);
            return Timestamp(rg.Generate(oid, hash, BigInteger.ValueOf(DateTime.UtcNow.Ticks)).GetEncoded());
        }

        TimeStampTokenGenerator TokenGenerator()
        {
            TimeStampTokenGenerator tg = new TimeStampTokenGenerator(tsaKey, TsaCert, TspAlgorithms.Sha256, TsaPolicy);
            tg.SetCertificates(CollectionUtilities.CreateStore(new List<X509Certificate> { TsaCert, CaCert }));
            tg.SetTsa(new GeneralName(TsaCert.SubjectDN));
            tg.SetAccuracySeconds(1);
            return tg;
        }

        BigInteger NextSerial()
        {
            lock (sync)
            {
                // Time based, so serials stay unique across restarts too.
                lastSerial = Math.Max(lastSerial + 1, DateTime.UtcNow.Ticks);
                return BigInteger.ValueOf(lastSerial);
            }
        }

        // ---- CRL ------------------------------------------------------------------------------

        string RevokedFile { get { return Path.Combine(dataDir, "revoked.txt"); } }

        /// <summary>The test CA's CRL, listing every certificate revoked by Revoke.</summary>
        public byte[] Crl()
        {
            // The CRL is built and signed afresh at every request, with thisUpdate a minute back,
            // nextUpdate a day ahead and a CRL number taken from the clock; a real CA issues its
            // CRL at set times and serves that same file until the next issue.
            DateTime now = DateTime.UtcNow;
            X509V2CrlGenerator gen = new X509V2CrlGenerator();
            gen.SetIssuerDN(CaCert.SubjectDN);
            gen.SetThisUpdate(now.AddMinutes(-1));
            gen.SetNextUpdate(now.AddDays(1));
            lock (sync)
            {
                if (File.Exists(RevokedFile))
                    foreach (string line in File.ReadAllLines(RevokedFile))
                    {
                        string[] p = line.Split(';');
                        // Every entry gets reason keyCompromise and the time Revoke wrote to
                        // revoked.txt, whatever the cause, whereas a real CA records the reason
                        // given for each revocation.
                        if (p.Length == 2)
                            gen.AddCrlEntry(new BigInteger(p[0], 16), DateTime.Parse(p[1]).ToUniversalTime(), CrlReason.KeyCompromise);
                    }
            }
            gen.AddExtension(X509Extensions.AuthorityKeyIdentifier, false, X509ExtensionUtilities.CreateAuthorityKeyIdentifier(CaCert));
            gen.AddExtension(X509Extensions.CrlNumber, false, new CrlNumber(BigInteger.ValueOf((long)(now - new DateTime(2000, 1, 1)).TotalSeconds)));
            return gen.Generate(new Asn1SignatureFactory("SHA256WithRSA", caKey, Random)).GetEncoded();
        }

        public bool IsRevoked(string serialHex)
        {
            lock (sync)
                return File.Exists(RevokedFile) && Array.Exists(File.ReadAllLines(RevokedFile),
                    l => new BigInteger(l.Split(';')[0], 16).Equals(new BigInteger(serialHex, 16)));
        }

        void Revoke(X509Certificate cert)
        {
            lock (sync)
                File.AppendAllText(RevokedFile, cert.SerialNumber.ToString(16) + ";" + DateTime.UtcNow.ToString("o") + "\n");
        }

        // ---- test certificates ----------------------------------------------------------------

        /// <summary>Writes testca.cer, signer.pfx and revoked.pfx (both with the given password) to
        /// folder. The signers name the CRL at http://crl.example.com/crl/testca.crl (reached through this
        /// program set as the HTTP proxy); the revoked one is listed there from now on. example.com is
        /// reserved (RFC 2606); .test is not used as 008's CertValidation.URLtoPath takes only 2-3 letter
        /// top-level domains.</summary>
        public void IssueTestCertificates(string folder, int port, string password)
        {
            Directory.CreateDirectory(folder);
            File.WriteAllBytes(Path.Combine(folder, "testca.cer"), CaCert.GetEncoded());
            string crlUrl = "http://crl.example.com/crl/testca.crl";
            WriteSigner(Path.Combine(folder, "signer.pfx"), "Jan Testovací", "Jan", "Testovací", crlUrl, password);
            X509Certificate revoked = WriteSigner(Path.Combine(folder, "revoked.pfx"), "Petr Zneplatněný", "Petr", "Zneplatněný", crlUrl, password);
            Revoke(revoked);
        }

        X509Certificate WriteSigner(string file, string cn, string given, string surname, string crlUrl, string password)
        {
            AsymmetricCipherKeyPair kp = NewKeyPair();
            X509Name subject = new X509Name(
                new List<DerObjectIdentifier> { X509Name.C, X509Name.O, X509Name.L, X509Name.CN, X509Name.GivenName, X509Name.Surname, X509Name.EmailAddress },
                new List<string> { "CZ", "Městský úřad Testov", "Testov", cn, given, surname, given.ToLowerInvariant() + "@testov.example" });
            DistributionPoint dp = new DistributionPoint(new DistributionPointName(
                new GeneralNames(new GeneralName(GeneralName.UniformResourceIdentifier, crlUrl))), null, null);
            X509Certificate cert = Issue(subject, kp.Public, CaCert, caKey, 730, new BasicConstraints(false),
                KeyUsage.DigitalSignature | KeyUsage.NonRepudiation, null, new CrlDistPoint(new[] { dp }));

            // 3DES for key and certificates: read by Mono's X509Certificate2 and by OpenSSL 3 alike;
            // DER (definite lengths) so Mono's certmgr can import it into the user's "My" store.
            Pkcs12Store store = new Pkcs12StoreBuilder().SetUseDerEncoding(true)
                .SetCertAlgorithm(Org.BouncyCastle.Asn1.Pkcs.PkcsObjectIdentifiers.PbeWithShaAnd3KeyTripleDesCbc).Build();
            X509CertificateEntry[] chain = { new X509CertificateEntry(cert), new X509CertificateEntry(CaCert) };
            store.SetKeyEntry(cn, new AsymmetricKeyEntry(kp.Private), chain);
            using (FileStream fs = File.Create(file))
                store.Save(fs, password.ToCharArray(), Random);
            return cert;
        }

        // ---- helpers --------------------------------------------------------------------------

        static X509Name Name(string cn, string o)
        {
            return new X509Name(new List<DerObjectIdentifier> { X509Name.C, X509Name.O, X509Name.CN },
                new List<string> { "CZ", o, cn });
        }

        static AsymmetricCipherKeyPair NewKeyPair()
        {
            RsaKeyPairGenerator g = new RsaKeyPairGenerator();
            g.Init(new KeyGenerationParameters(Random, 2048));
            return g.GenerateKeyPair();
        }

        /// <summary>issuerCert null: self-signed.</summary>
        static X509Certificate Issue(X509Name subject, AsymmetricKeyParameter pub, X509Certificate issuerCert, AsymmetricKeyParameter issuerKey,
            int days, BasicConstraints bc, int keyUsage, ExtendedKeyUsage eku, CrlDistPoint cdp)
        {
            X509V3CertificateGenerator gen = new X509V3CertificateGenerator();
            gen.SetSerialNumber(new BigInteger(63, Random).Add(BigInteger.One));
            gen.SetIssuerDN(issuerCert == null ? subject : issuerCert.SubjectDN);
            gen.SetSubjectDN(subject);
            gen.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            gen.SetNotAfter(DateTime.UtcNow.AddDays(days));
            gen.SetPublicKey(pub);
            gen.AddExtension(X509Extensions.BasicConstraints, true, bc);
            gen.AddExtension(X509Extensions.KeyUsage, true, new KeyUsage(keyUsage));
            gen.AddExtension(X509Extensions.SubjectKeyIdentifier, false, X509ExtensionUtilities.CreateSubjectKeyIdentifier(pub));
            if (issuerCert != null)
                gen.AddExtension(X509Extensions.AuthorityKeyIdentifier, false, X509ExtensionUtilities.CreateAuthorityKeyIdentifier(issuerCert));
            if (eku != null) gen.AddExtension(X509Extensions.ExtendedKeyUsage, true, eku);
            if (cdp != null) gen.AddExtension(X509Extensions.CrlDistributionPoints, false, cdp);
            return gen.Generate(new Asn1SignatureFactory("SHA256WithRSA", issuerKey, Random));
        }

        /// <summary>Concatenated PEM blocks of the given certificates.</summary>
        public static string Pem(params X509Certificate[] certs)
        {
            StringWriter sw = new StringWriter();
            PemWriter pw = new PemWriter(sw);
            foreach (X509Certificate c in certs) pw.WriteObject(c);
            pw.Writer.Flush();
            return sw.ToString();
        }

        bool Load(string file, out X509Certificate cert, out AsymmetricKeyParameter key)
        {
            cert = null; key = null;
            string path = Path.Combine(dataDir, file);
            if (!File.Exists(path)) return false;
            using (StreamReader sr = new StreamReader(path))
            {
                PemReader pr = new PemReader(sr);
                object o;
                while ((o = pr.ReadObject()) != null)
                {
                    if (o is X509Certificate) cert = (X509Certificate)o;
                    else if (o is AsymmetricCipherKeyPair) key = ((AsymmetricCipherKeyPair)o).Private;
                }
            }
            return cert != null && key != null;
        }

        void Save(string file, X509Certificate cert, AsymmetricCipherKeyPair kp)
        {
            using (StreamWriter sw = new StreamWriter(Path.Combine(dataDir, file), false, new UTF8Encoding(false)))
            {
                PemWriter pw = new PemWriter(sw);
                pw.WriteObject(cert);
                pw.WriteObject(kp);
            }
        }
    }
}
