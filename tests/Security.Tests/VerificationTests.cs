using System;
using System.IO;
using System.Linq;
using DBLibrary;
using SBX509;
using SecurePack;
using SecurePackLibrary.Signing;
using SecurePackLibrary.Verification;
using Xunit;
using VerificationResult = SecurePackLibrary.Verification.GeneralVerification.VerificationResultEnum;

namespace Security.Tests
{
    /// <summary>Verification job (verification wizard -> MultipleVerification -> DBOperations.InsertMultipleVerification).</summary>
    [Collection("SigningAndVerification")]
    public class VerificationTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets its own folder and TSA.
        /// </summary>
        private readonly TestFolder folder = new TestFolder();
        private readonly TestTsa tsa = new TestTsa();

        public VerificationTests()
        {
            // The CA's CRL as the program keeps it after a download: in the CRL folder under the path
            // made from the distribution point's URL.
            string crlDir = folder.Path("crl");
            string crlFile = Path.Combine(crlDir, TestPki.CrlUrl.Substring("http://".Length).Replace('/', Path.DirectorySeparatorChar));
            Directory.CreateDirectory(Path.GetDirectoryName(crlFile));
            File.WriteAllBytes(crlFile, TestPki.Instance.Crl);
            // Set only after the file is written, so verification finds the CRL already in place.
            CertValidation.CRLpath = crlDir;
        }

        public void Dispose()
        {
            tsa.Dispose();
            // The TSA is stopped before the folder holding the test files is deleted.
            folder.Dispose();
        }

        private void Sign(string[] files, bool detached, bool externalTimestamp, byte[] signerPfx = null)
        {
            SignatureConfig config = SigningTests.Config(PDFSignatureType.Invisible, detached, tsa.Url, externalTimestamp);
            // the chain of a signer of an unknown CA cannot be found
            config.CommonSignatureConfig.IncludeCertChain = signerPfx != TestPki.Instance.StrangerPfx;
            MultipleSigning signing = SigningTests.Batch(files, config, signerPfx);
            Assert.True(signing.SignAndTimestamp());
            Assert.True(signing.IsOverallOK);
        }

        private MultipleVerification Verify(string[] files, MultipleVerification.MultipleVerificationPairingEventHandler pairing = null, TElX509Certificate root = null)
        {
            // Bare file names are turned into full paths inside the test folder.
            var verification = new MultipleVerification("user-1", "ověření", files.Select(folder.Path).ToArray(), new TimeConfig { TimeType = TimeType.LocalMachine });
            if (pairing != null)
                verification.UnpairedFilesAppeared += pairing;
            // With no root given, TestPki's CA is the only trusted root passed to the verifier.
            Assert.True(verification.Verify(new[] { root ?? TestPki.Instance.TelCa() }));
            return verification;
        }

        /// <summary>An enveloping signature with its timestamp in a token file of its own: paired, both verified.</summary>
        [Fact]
        public void Verify_EnvelopingP7sWithExternalTimestampToken_TokenVerified()
        {
            folder.Text("dopis.txt", "obsah dopisu");
            Sign(new[] { folder.Path("dopis.txt") }, false, true);

            // An external timestamp makes the signer write a second file, ending in
            // _TIMESTAMP.p7s, next to the signature.
            MultipleVerification verification = Verify(new[] { "dopis.txt_SIGNATURE.p7s", "dopis.txt_TIMESTAMP.p7s" });

            Assert.Empty(verification.UnpairedFiles);
            FileVerification file = verification.FilesVerifications.Single();
            Assert.Equal(VerificationResult.Ok, file.SignaturesVerifications.Single().VerificationResult);
            TmsVerification token = file.TimestampsVerifications.Single();
            // The verifier's message is passed to the assertion so that it shows up when the check
            // fails.
            Assert.True(token.IsIntegrity && token.VerificationResult == VerificationResult.Ok, token.VerificationResultMsg);
        }

        [Fact]
        public void Verify_RevokedAndUnknownCaSigners_NotAllCertificatesValid()
        {
            folder.Text("a.txt", "a");
            folder.Text("b.txt", "b");
            Sign(new[] { folder.Path("a.txt") }, false, false, TestPki.Instance.RevokedPfx);
            Sign(new[] { folder.Path("b.txt") }, false, false, TestPki.Instance.StrangerPfx);

            MultipleVerification verification = Verify(new[] { "a.txt_SIGNATURE.p7s", "b.txt_SIGNATURE.p7s" });

            // Index 0 is a.txt and index 1 is b.txt, which relies on the results coming back in
            // the same order as the input files.
            SigVerification revoked = verification.FilesVerifications[0].SignaturesVerifications.Single();
            Assert.Equal(VerificationResult.NotAllCertificatesAreValid, revoked.VerificationResult);
            CertValidation revokedCert = revoked.SigningCertValidations.Single(c => c.IsSignerCert);
            // Value throws if no CRL information was collected, so this line also proves the CRL
            // on disk was read.
            Assert.False(revokedCert.CRLinfo.Value.isNotRevoked);
            // The chain is still trusted, so the failed result comes from revocation alone.
            Assert.True(revokedCert.IsTrusted);

            SigVerification stranger = verification.FilesVerifications[1].SignaturesVerifications.Single();
            Assert.Equal(VerificationResult.NotAllCertificatesAreValid, stranger.VerificationResult);
            Assert.False(stranger.SigningCertValidations.Single(c => c.IsSignerCert).IsTrusted);
        }

        /// <summary>A signer whose issuing CA fails its own integrity check is not overall valid.</summary>
        [Fact]
        public void Verify_IssuerFailsIntegrity_NotAllCertificatesValid()
        {
            folder.Text("c.txt", "c");
            Sign(new[] { folder.Path("c.txt") }, false, false);
            byte[] ca = TestPki.Instance.CaCert.GetEncoded();
            // Only a value bit changes and no length field does, so the DER stays loadable while
            // the signature no longer matches.
            ca[ca.Length - 1] ^= 1; // the CA's own signature
            var brokenCa = new TElX509Certificate();
            brokenCa.LoadFromBuffer(ca);

            // The broken CA takes the place of the good root as the only trust anchor.
            SigVerification signature = Verify(new[] { "c.txt_SIGNATURE.p7s" }, null, brokenCa).FilesVerifications.Single().SignaturesVerifications.Single();

            CertValidation signer = signature.SigningCertValidations.Single(c => c.IsSignerCert);
            Assert.False(signer.IssuerCertValidation.IsIntegrity);
            Assert.False(signer.IsOverallValid);
            Assert.Equal(VerificationResult.NotAllCertificatesAreValid, signature.VerificationResult);
        }

        [Fact]
        public void Verify_TamperedPdf_InvalidDigest()
        {
            folder.Pdf("smlouva.pdf");
            Sign(new[] { folder.Path("smlouva.pdf") }, true, false);
            byte[] pdf = File.ReadAllBytes(folder.Path("smlouva_SIGNED.pdf"));
            // ASCII decoding yields exactly one character per byte, so the string index is also
            // the byte offset into the PDF.
            int at = System.Text.Encoding.ASCII.GetString(pdf).IndexOf("Smlouva", StringComparison.Ordinal);
            // Falls back to offset 200 when the word is not stored as plain text, for example when
            // the content is compressed.
            if (at < 0) at = 200;
            pdf[at] ^= 1;
            File.WriteAllBytes(folder.Path("smlouva_SIGNED.pdf"), pdf);

            SigVerification signature = Verify(new[] { "smlouva_SIGNED.pdf" }).FilesVerifications.Single().SignaturesVerifications.Single();
            Assert.Equal(VerificationResult.InvalidDigest, signature.VerificationResult);
            Assert.False(signature.IsIntegrity);
        }

        [Fact]
        public void Verify_DetachedSignatureOfChangedFile_PairedByHandAsInvalidDigest()
        {
            folder.Text("zprava.txt", "obsah zprávy");
            Sign(new[] { folder.Path("zprava.txt") }, true, false);
            // The content changes after signing, so the detached signature's digest no longer
            // matches the file.
            folder.Text("zprava.txt", "obsah zprávy změněn");

            // Automatic pairing fails on the changed file, so the handler pairs it by hand: it
            // adds signature index 0 to the single unpaired data file.
            MultipleVerification verification = Verify(new[] { "zprava.txt", "zprava.txt_SIGNATURE.p7s" }, (s, e) =>
            {
                Assert.Equal("zprava.txt", e.FileGeneralVerificationPairs.Single().fileVerification.FileName);
                e.FileGeneralVerificationPairs[0].genVerificationIndexes.Add(0);
            });

            Assert.Empty(verification.UnpairedFiles);
            SigVerification signature = verification.FilesVerifications.Single().SignaturesVerifications.Single();
            Assert.Equal(VerificationResult.InvalidDigest, signature.VerificationResult);
        }

        [Fact]
        public void Verify_DetachedSignatureLeftUnpaired_ListedWithUnpairedFiles()
        {
            folder.Text("zprava.txt", "obsah zprávy");
            Sign(new[] { folder.Path("zprava.txt") }, true, false);

            // When the data file is missing, the detached signature cannot be paired, so no
            // FileVerification is created for it.
            MultipleVerification verification = Verify(new[] { "zprava.txt_SIGNATURE.p7s" });

            Assert.Empty(verification.FilesVerifications);
            Assert.Equal("zprava.txt_SIGNATURE.p7s", verification.UnpairedFiles.Single().FileName);
            Assert.IsType<SigVerification>(verification.UnpairedFiles.Single());
        }
    }
}
