// Shared internals of the SecureBlackbox stand-in: hash algorithm ids and CMS (PKCS#7) signing and
// parsing on BouncyCastle, used by the SBMessages, SBPDF/SBPDFSecurity and SBTSPClient stand-ins.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Cms;
using PkcsObjectIdentifiers = Org.BouncyCastle.Asn1.Pkcs.PkcsObjectIdentifiers;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Utilities.Collections;
using SBCustomCertStorage;
using SBTSPClient;
using SBX509;
using BcCert = Org.BouncyCastle.X509.X509Certificate;
using CmsAttribute = Org.BouncyCastle.Asn1.Cms.Attribute;

namespace SecureBlackboxStandIn
{
    /// <summary>The project's hash algorithm ids.</summary>
    internal static class HashIds
    {
        public const int SHA1 = 0x7101, SHA256 = 0x7104, SHA384 = 0x7105, SHA512 = 0x7106;

        public static string Oid(int id)
        {
            switch (id)
            {
                case SHA1: return "1.3.14.3.2.26";
                case SHA256: return "2.16.840.1.101.3.4.2.1";
                case SHA384: return "2.16.840.1.101.3.4.2.2";
                case SHA512: return "2.16.840.1.101.3.4.2.3";
                default: throw new NotSupportedException("Unsupported hash algorithm " + id);
            }
        }

        public static int FromOid(string oid)
        {
            foreach (int id in new[] { SHA1, SHA256, SHA384, SHA512 })
                if (Oid(id) == oid) return id;
            return 0;
        }

        private static string Name(int id)
        {
            switch (id)
            {
                case SHA1: return "SHA1";
                case SHA256: return "SHA256";
                case SHA384: return "SHA384";
                case SHA512: return "SHA512";
                default: throw new NotSupportedException("Unsupported hash algorithm " + id);
            }
        }

        public static HashAlgorithm CreateNet(int id)
        {
            switch (id)
            {
                case SHA1: return SHA1Managed.Create();
                case SHA256: return new SHA256Managed();
                case SHA384: return new SHA384Managed();
                case SHA512: return new SHA512Managed();
                default: throw new NotSupportedException("Unsupported hash algorithm " + id);
            }
        }

        public static byte[] Hash(int id, byte[] data)
        {
            using (var h = CreateNet(id))
                return h.ComputeHash(data);
        }

        /// <summary>Signature algorithm name for BouncyCastle, e.g. SHA256withRSA.</summary>
        public static string SignatureName(int id, AsymmetricKeyParameter key)
        {
            string kind = key is ECPrivateKeyParameters ? "ECDSA" : key is DsaPrivateKeyParameters ? "DSA" : "RSA";
            return Name(id) + "with" + kind;
        }

        /// <summary>The value octets of a DER object (its encoding without tag and length).</summary>
        public static byte[] ValueOctets(byte[] der)
        {
            int pos = 1;
            int len = der[pos++];
            if ((len & 0x80) != 0) pos += len & 0x7f;
            byte[] result = new byte[der.Length - pos];
            Array.Copy(der, pos, result, 0, result.Length);
            return result;
        }

        public static Asn1Object ReadFirst(byte[] data)
        {
            using (var s = new Asn1InputStream(data))
                return s.ReadObject();
        }
    }

    /// <summary>SB message result codes the project compares.</summary>
    internal static class Codes
    {
        public const int NoCertificate = 0x2002;
        public const int InvalidFormat = 0x2006;
        public const int UnsupportedAlgorithm = 0x2008;
        public const int NoSignedData = 0x200B;
        public const int InvalidSignature = 0x200C;
        public const int InvalidDigest = 0x200D;
        public const int BadTimestamp = 0x201A;
        public const int KeyFailedRSA = 0x201B;
        public const int KeyFailedDSA = 0x201C;

        public const int TspAborted = 0x14801, TspNoReply = 0x14802, TspNoParameters = 0x14803, TspNoCertificates = 0x14804,
            TspWrongData = 0x14805, TspWrongImprint = 0x14806, TspWrongNonce = 0x14807;
    }

    /// <summary>What a CMS SignedData holds, as the verifiers expose it.</summary>
    internal class CmsInfo
    {
        public int Result;
        public bool Detached;
        public byte[] Content;
        public TElMemoryCertStorage Certificates = new TElMemoryCertStorage();
        public List<SBPKCS7.TElPKCS7Issuer> CertIDs = new List<SBPKCS7.TElPKCS7Issuer>();
        public List<TElClientTSPInfo> Timestamps = new List<TElClientTSPInfo>();
    }

    internal static class Cms
    {
        /// <summary>Signs the content with the first certificate of the storage that has a private key;
        /// returns 0 and the encoded SignedData, or an SB result code.</summary>
        public static int Sign(byte[] content, bool detached, TElCustomCertStorage storage, bool includeCertificates,
            int hashAlgorithm, TElCustomTSPClient tspClient, DateTime signingTime, out byte[] result)
        {
            result = null;
            TElX509Certificate signer = null;
            var certs = new List<BcCert>();
            for (int i = 0; storage != null && i < storage.Count; i++)
            {
                var c = storage.get_Certificates(i);
                if (signer == null && c.PrivateKeyExists) signer = c;
                certs.Add(c.Bc);
            }
            if (signer == null) return Codes.NoCertificate;

            AsymmetricKeyParameter key;
            try
            {
                key = signer.GetPrivateKey();
            }
            catch (Exception)
            {
                return Codes.KeyFailedRSA;
            }
            string sigName;
            try
            {
                HashIds.Oid(hashAlgorithm);
                sigName = HashIds.SignatureName(hashAlgorithm, key);
            }
            catch (NotSupportedException)
            {
                return Codes.UnsupportedAlgorithm;
            }

            CmsSignedData signed;
            try
            {
                var table = new AttributeTable(new Asn1EncodableVector(
                    new CmsAttribute(CmsAttributes.SigningTime, new DerSet(new Time(signingTime.ToUniversalTime())))));
                var gen = new CmsSignedDataGenerator();
                gen.AddSignerInfoGenerator(new SignerInfoGeneratorBuilder()
                    .WithSignedAttributeGenerator(new DefaultSignedAttributeTableGenerator(table))
                    .Build(new Asn1SignatureFactory(sigName, key), signer.Bc));
                if (includeCertificates)
                    gen.AddCertificates(CollectionUtilities.CreateStore(certs));
                signed = gen.Generate(new CmsProcessableByteArray(content), !detached);
            }
            catch (Exception)
            {
                return key is DsaPrivateKeyParameters ? Codes.KeyFailedDSA : Codes.KeyFailedRSA;
            }

            if (tspClient != null)
            {
                var signers = new List<SignerInformation>();
                foreach (SignerInformation si in signed.GetSignerInfos().GetSigners())
                {
                    int serverResult, failureInfo;
                    byte[] token;
                    int code = tspClient.Timestamp(HashIds.Hash(tspClient.HashAlgorithm, si.GetSignature()), out serverResult, out failureInfo, out token);
                    if (code != 0) return code;
                    var unsigned = si.UnsignedAttributes ?? new AttributeTable(new Asn1EncodableVector());
                    unsigned = unsigned.Add(PkcsObjectIdentifiers.IdAASignatureTimeStampToken, HashIds.ReadFirst(token));
                    signers.Add(SignerInformation.ReplaceUnsignedAttributes(si, unsigned));
                }
                signed = CmsSignedData.ReplaceSigners(signed, new SignerInformationStore(signers));
            }
            result = signed.GetEncoded();
            return 0;
        }

        /// <summary>Reads a SignedData (with the detached content when given) and, when asked, verifies
        /// every signer and its embedded timestamps.</summary>
        public static CmsInfo Parse(byte[] data, byte[] detachedContent, bool verify)
        {
            var info = new CmsInfo();
            CmsSignedData sd;
            try
            {
                var ci = ContentInfo.GetInstance(HashIds.ReadFirst(data));
                if (!CmsObjectIdentifiers.SignedData.Equals(ci.ContentType))
                {
                    info.Result = Codes.NoSignedData;
                    return info;
                }
                sd = new CmsSignedData(ci);
                info.Detached = sd.SignedContent == null;
                if (info.Detached && detachedContent != null)
                    sd = new CmsSignedData(new CmsProcessableByteArray(detachedContent), ci);
            }
            catch (Exception)
            {
                info.Result = Codes.InvalidFormat;
                return info;
            }

            if (sd.SignedContent != null)
            {
                var content = new System.IO.MemoryStream();
                sd.SignedContent.Write(content);
                info.Content = content.ToArray();
            }
            var store = sd.GetCertificates();
            foreach (BcCert c in store.EnumerateMatches(null))
                info.Certificates.Items.Add(TElX509Certificate.FromBc(c));

            foreach (SignerInformation si in sd.GetSignerInfos().GetSigners())
            {
                info.CertIDs.Add(new SBPKCS7.TElPKCS7Issuer(si.SignerID.SerialNumber == null ? new byte[0] : si.SignerID.SerialNumber.ToByteArrayUnsigned()));
                var tokens = new List<TElClientTSPInfo>();
                var attr = si.UnsignedAttributes == null ? null : si.UnsignedAttributes[PkcsObjectIdentifiers.IdAASignatureTimeStampToken];
                if (attr != null)
                {
                    foreach (Asn1Encodable value in attr.AttrValues)
                    {
                        var tsp = new TElClientTSPInfo();
                        int code = tsp.ParseCMS(value.GetEncoded());
                        if (code == 0 || code == Codes.InvalidSignature || code == Codes.NoCertificate)
                        {
                            tokens.Add(tsp);
                            if (code != 0 && info.Result == 0 && verify) info.Result = Codes.BadTimestamp;
                        }
                        else if (verify && info.Result == 0)
                            info.Result = Codes.BadTimestamp;
                    }
                }
                info.Timestamps.AddRange(tokens);

                if (!verify || info.Result != 0) continue;
                if (sd.SignedContent == null)
                {
                    info.Result = Codes.NoSignedData;
                    continue;
                }
                BcCert cert = null;
                foreach (BcCert c in store.EnumerateMatches(si.SignerID)) { cert = c; break; }
                if (cert == null)
                {
                    info.Result = Codes.NoCertificate;
                    continue;
                }
                try
                {
                    if (!si.Verify(cert)) info.Result = Codes.InvalidSignature;
                }
                catch (CmsException e)
                {
                    info.Result = e.Message.IndexOf("digest", StringComparison.OrdinalIgnoreCase) >= 0 ? Codes.InvalidDigest : Codes.InvalidSignature;
                }
                catch (Exception)
                {
                    info.Result = Codes.InvalidSignature;
                }
                if (info.Result != 0) continue;
                // each timestamp must cover this signer's signature value
                foreach (var tsp in tokens)
                {
                    int alg = HashIds.FromOid(tsp.ImprintAlgorithmOid);
                    if (alg == 0 || !TElCustomTSPClient.SameImprint(tsp.MessageImprint, alg, HashIds.Hash(alg, si.GetSignature())))
                        info.Result = Codes.BadTimestamp;
                }
            }
            return info;
        }
    }
}
