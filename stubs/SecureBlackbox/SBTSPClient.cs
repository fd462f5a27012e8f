// Stands in for SecureBlackbox's SBTSPClient unit (RFC 3161 time-stamp tokens and clients), written from
// the project's calls, on BouncyCastle's Tsp classes.
using System;
using System.IO;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Cms;
using Org.BouncyCastle.Asn1.Tsp;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Tsp;
using Org.BouncyCastle.Utilities;
using SBCustomCertStorage;
using SBX509;
using SecureBlackboxStandIn;
using BcCert = Org.BouncyCastle.X509.X509Certificate;

namespace SBTSPClient
{
    /// <summary>A parsed time-stamp token.</summary>
    public class TElClientTSPInfo
    {
        private TElX509Certificate signer;
        private TElMemoryCertStorage certificates = new TElMemoryCertStorage();

        public TElClientTSPInfo()
        {
        }

        /// <summary>Generation time of the token (UTC); DateTime.MinValue before a token is parsed.</summary>
        public DateTime Time { get; private set; }

        /// <summary>The token's MessageImprint content: hash AlgorithmIdentifier (with NULL parameters) and
        /// the hashed message, e.g. 33 bytes for SHA-1, 49 for SHA-256.</summary>
        public byte[] MessageImprint { get; private set; }

        internal string ImprintAlgorithmOid { get; private set; }

        public TElCustomCertStorage Certificates
        {
            get { return certificates; }
        }

        public TElX509Certificate GetSignerCertificate()
        {
            return signer;
        }

        /// <summary>Parses a time-stamp token (CMS ContentInfo); returns 0 for a valid token, -1 when the
        /// data is not a time-stamp token, 0x2002 when the TSA certificate is missing and 0x200C when the
        /// token's signature does not verify.</summary>
        public int ParseCMS(byte[] Buffer)
        {
            Time = DateTime.MinValue;
            MessageImprint = null;
            ImprintAlgorithmOid = null;
            signer = null;
            certificates = new TElMemoryCertStorage();

            TimeStampToken token;
            try
            {
                token = new TimeStampToken(ContentInfo.GetInstance(HashIds.ReadFirst(Buffer)));
            }
            catch (Exception)
            {
                return -1;
            }

            var tst = token.TimeStampInfo;
            Time = DateTime.SpecifyKind(tst.GenTime.ToUniversalTime(), DateTimeKind.Utc);
            var imprint = tst.TstInfo.MessageImprint;
            ImprintAlgorithmOid = imprint.HashAlgorithm.Algorithm.Id;
            MessageImprint = HashIds.ValueOctets(new MessageImprint(
                new AlgorithmIdentifier(imprint.HashAlgorithm.Algorithm, DerNull.Instance), imprint.GetHashedMessage()).GetEncoded());

            BcCert signerCert = null;
            var store = token.GetCertificates();
            foreach (BcCert c in store.EnumerateMatches(null))
                certificates.Items.Add(TElX509Certificate.FromBc(c));
            foreach (BcCert c in store.EnumerateMatches(token.SignerID)) { signerCert = c; break; }
            if (signerCert == null) return Codes.NoCertificate;
            signer = TElX509Certificate.FromBc(signerCert);

            try
            {
                foreach (SignerInformation si in token.ToCmsSignedData().GetSignerInfos().GetSigners())
                    if (!si.Verify(signerCert)) return Codes.InvalidSignature;
            }
            catch (Exception)
            {
                return Codes.InvalidSignature;
            }
            return 0;
        }
    }

    /// <summary>Common part of the time-stamp clients: request, reply checks and the parsed token.</summary>
    public abstract class TElCustomTSPClient
    {
        protected TElCustomTSPClient()
        {
            HashAlgorithm = HashIds.SHA256;
            TSPInfo = new TElClientTSPInfo();
        }

        /// <summary>Hash algorithm id of the imprint (SHA1 0x7101, SHA256 0x7104, SHA384 0x7105, SHA512 0x7106).</summary>
        public int HashAlgorithm { get; set; }

        /// <summary>The token of the last successful Timestamp call.</summary>
        public TElClientTSPInfo TSPInfo { get; private set; }

        /// <summary>True when the imprint (as in TElClientTSPInfo.MessageImprint) holds this hash made with this algorithm.</summary>
        public bool ValidateImprint(int Algorithm, byte[] Hash, byte[] Imprint)
        {
            return SameImprint(Imprint, Algorithm, Hash);
        }

        internal static bool SameImprint(byte[] imprint, int algorithm, byte[] hash)
        {
            if (imprint == null || hash == null) return false;
            try
            {
                byte[] der = new DerSequence(new DerSequence(new DerObjectIdentifier(HashIds.Oid(algorithm)), DerNull.Instance), new DerOctetString(hash)).GetEncoded();
                return Arrays.AreEqual(HashIds.ValueOctets(der), imprint);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Bit 4: the request carries no nonce and none is checked in the reply.</summary>
        public int Options { get; set; }

        /// <summary>Obtains a time-stamp token over the hash. Returns 0 and the encoded token in Reply, or a
        /// TSP error code (0x14801 aborted, 0x14802 no reply, 0x14803 no parameters, 0x14804 no certificates,
        /// 0x14805 wrong data, 0x14806 wrong imprint, 0x14807 wrong nonce). ServerResult and FailureInfo are
        /// the PKIStatus and failure bits of the server's reply.</summary>
        public int Timestamp(byte[] HashValue, out int ServerResult, out int FailureInfo, out byte[] Reply)
        {
            ServerResult = 0;
            FailureInfo = 0;
            Reply = null;
            if (HashValue == null) return Codes.TspNoParameters;

            var gen = new TimeStampRequestGenerator();
            gen.SetCertReq(true);
            bool useNonce = (Options & 4) == 0;
            BigInteger nonce = BigInteger.ValueOf(new SecureRandom().NextLong() & long.MaxValue);
            TimeStampRequest request = useNonce ? gen.Generate(HashIds.Oid(HashAlgorithm), HashValue, nonce) : gen.Generate(HashIds.Oid(HashAlgorithm), HashValue);

            byte[] replyBytes;
            int code = Exchange(request.GetEncoded(), out replyBytes);
            if (code != 0) return code;
            if (replyBytes == null || replyBytes.Length == 0) return Codes.TspNoReply;

            TimeStampToken token;
            try
            {
                var response = new TimeStampResponse(replyBytes);
                ServerResult = response.Status;
                FailureInfo = response.GetFailInfo() == null ? 0 : response.GetFailInfo().IntValue;
                token = response.TimeStampToken;
            }
            catch (Exception)
            {
                try
                {
                    token = new TimeStampToken(ContentInfo.GetInstance(HashIds.ReadFirst(replyBytes)));
                }
                catch (Exception)
                {
                    return Codes.TspWrongData;
                }
            }
            if (token == null) return Codes.TspWrongData;

            var info = token.TimeStampInfo;
            if (info.MessageImprintAlgOid != HashIds.Oid(HashAlgorithm) || !Arrays.AreEqual(info.GetMessageImprintDigest(), HashValue))
                return Codes.TspWrongImprint;
            if (useNonce && (info.Nonce == null || !info.Nonce.Equals(nonce)))
                return Codes.TspWrongNonce;

            byte[] encoded = token.GetEncoded();
            var parsed = new TElClientTSPInfo();
            int parseResult = parsed.ParseCMS(encoded);
            if (parseResult == Codes.NoCertificate) return Codes.TspNoCertificates;
            if (parseResult != 0) return Codes.TspWrongData;
            TSPInfo = parsed;
            Reply = encoded;
            return 0;
        }

        /// <summary>Sends the DER TimeStampReq and returns the server's reply (TimeStampResp or token).</summary>
        internal abstract int Exchange(byte[] request, out byte[] reply);
    }

    public delegate void TSBTimestampNeededEvent(object Sender, Stream RequestStream, Stream ReplyStream, ref bool Succeeded);

    /// <summary>A client whose request is answered by the application's OnTimestampNeeded handler.</summary>
    public class TElFileTSPClient : TElCustomTSPClient
    {
        public event TSBTimestampNeededEvent OnTimestampNeeded;

        internal override int Exchange(byte[] request, out byte[] reply)
        {
            reply = null;
            if (OnTimestampNeeded == null) return Codes.TspNoParameters;
            var requestStream = new MemoryStream(request);
            var replyStream = new MemoryStream();
            bool succeeded = false;
            OnTimestampNeeded(this, requestStream, replyStream, ref succeeded);
            if (!succeeded) return Codes.TspAborted;
            reply = replyStream.ToArray();
            return 0;
        }
    }
}
