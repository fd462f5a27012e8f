/*
 * Verifies a timestamp token kept in a file, either as an already parsed token (Verify) or as a
 * detached timestamp over separate content (VerifyDetached). For a detached check, the token is
 * parsed through an HTTP TSP client object and the hash algorithm is chosen from the imprint
 * length. The content is then hashed and compared with the imprint, and the token's time becomes
 * the verified creation time. AdditionallySetProperties builds the signer and certificate
 * validations from that parse, and AdditionallySetCerts attaches the certificates when a
 * validation requests them.
 */
using System;
using System.Collections.Generic;
using System.IO;

using SBTSPClient; // components
using SBCustomCertStorage;
using SBX509;
using SBTSPCommon;
using SBHTTPTSPClient;
using SBUtils;
using SBHashFunction;
using SecurePack;
using Timestamp = SBTSPClient.TElClientTSPInfo;

namespace SecurePackLibrary.Verification
{
    public sealed class TmsVerification : GeneralVerification
    {
        #region Members

        /// <summary>
        /// Validation of the certificate that signed the timestamp, kept apart from the list of
        /// other certificates in the token.
        /// </summary>
        private CertValidation signerCertValidation;
        /// <summary>
        /// The parsed token. AdditionallySetCerts sets it to null after use, so it is present only
        /// between a parse or assignment and that call.
        /// </summary>
        private Timestamp _TSPInfo;

        /// <summary>
        /// Created anew by each VerifyDetachedAndSetResult call and cleared by
        /// AdditionallySetProperties.
        /// </summary>
        private TElHTTPTSPClient HttpTSPClient;
        #endregion

        #region Publish

        /// <summary>
        /// Wraps an already parsed token with no file. filePath and fileName stay null, and Verify
        /// works from the token alone.
        /// </summary>
        public TmsVerification(Timestamp TSPInfo)
            : base((string)null)
        {
            _TSPInfo = TSPInfo;
        }

        public TmsVerification(string filePath) : base(filePath)
        {
            Timestamp tempTSPInfo = new Timestamp();
            // This throwaway parse only sets the detached flag: any ParseCMS result other than -1
            // marks the file as detached.
            int errorNo = tempTSPInfo.ParseCMS(File.ReadAllBytes(filePath));

            if (errorNo != -1)
                detached = true;
        }

        /// <summary>
        /// Restores stored results. Like the base constructor, it subscribes the signer validation
        /// to CertRequest, so signerCertValidation must not be null.
        /// </summary>
        public TmsVerification(bool isIntegrity, string cipherFilePath, string fileName, DateTime verifiedCreationTime, bool detached, 
            VerificationResultEnum verificationResult, DateTime? nextVerificationTime, List<CertValidation> signingCertValidations,
            CertValidation signerCertValidation) : base(isIntegrity, cipherFilePath, fileName, verifiedCreationTime, detached, verificationResult, nextVerificationTime, signingCertValidations)
        {
            this.signerCertValidation = signerCertValidation;
            signerCertValidation.CertRequest += new EventHandler(CertRequestHandler);
        }

        /// <summary>
        /// Validation runs against verifiedCreationTime, so callers set that first. A
        /// CertValidationException is reported through ExceptionAppeared; if the constructor threw
        /// it, signerCertValidation keeps its previous value.
        /// </summary>
        private void SetUpTimestamp(Timestamp TSPInfo)
        {            
            try
            {
                signerCertValidation = new CertValidation(TSPInfo.GetSignerCertificate(), true);
                signerCertValidation.Validate(verifiedCreationTime);
            } catch (CertValidationException certValidationException)
            {
                certValidationException.EventExceptionAppeared();
            }
        }

        /// <summary>
        /// FilePath. If temporary file is decrypted from cipher file for verification then it returns null
        /// </summary>
        public string TimestampFilePath
        {
            get
            {
                return filePath;
            }
        }

        /// <summary>
        /// Signing cert validation
        /// </summary>
        public CertValidation SignerCertValidation
        {
            get
            {
                return signerCertValidation;
            }
        }
        
        #endregion

        /// <summary>
        /// Picks the hash from the message imprint length; for example, 49 gives SHA256. Any length
        /// other than 33, 49, 65 or 81 throws a plain Exception.
        /// </summary>
        private SecurePack.HashAlgorithm DigestLengthToHashAlgorithm(int digestLength)
        {
            switch (digestLength)
            {
                case 33:
                    return SecurePack.HashAlgorithm.SHA1;
                case 49:
                    return SecurePack.HashAlgorithm.SHA256;
                case 65:
                    return SecurePack.HashAlgorithm.SHA384;
                case 81:
                    return SecurePack.HashAlgorithm.SHA512;
                default:
                    throw new Exception("Invalid digest length");
            }
        }

        /// <summary>
        /// For a detached token, the token is parsed again only to reach the certificates.
        /// setResult is false, so the stored result and times stay unchanged and the content stream
        /// is not read. The stream from the FileContentRequest handler is closed here in every
        /// case. For other tokens, the request is passed on to the outside.
        /// </summary>
        protected override void CertRequestHandler(object sender, EventArgs e)
        {
            if (detached)
            {
                bool isCorrupted;
                FileContentRequestEventArgs arg = new FileContentRequestEventArgs();
                EventFileContentRequest(arg);
                try
                {
                    VerifyDetachedAndSetResult(arg.FileStream, out isCorrupted, false);
                    // Must run before AdditionallySetCerts, which reads _TSPInfo and then clears
                    // it.
                    _TSPInfo = HttpTSPClient.TSPInfo;

                    // they have to be also set here, because Verify method is not invoked and __TSPInfo is not getting null automatically
                    AdditionallySetCerts();

                }
                finally
                {
                    if (arg.FileStream != null)
                    {
                        arg.FileStream.Close();
                    }
                }
            }
            else
            {
                EventCertRequest(sender, EventArgs.Empty);
            }
        }


        /// <summary>
        /// Reads the stored token into memory and parses it; if the token is kept encrypted, the
        /// stream is a temporary decrypted copy that is deleted when closed. With setResult false,
        /// it stops after parsing and returns true with isCorrupted false. With setResult true, it
        /// records the parse result and returns false with isCorrupted true on any non-Ok code.
        /// Otherwise it hashes the whole content and returns whether the hash matches the imprint.
        /// </summary>
        private bool VerifyDetachedAndSetResult(Stream streamToVerify, out bool isCorrupted, bool setResult)
        {
            HttpTSPClient = new TElHTTPTSPClient(); // One object per one client.
            using (Stream stream = GetFileStream())
            {
                // Capacity equals the token length, so GetBuffer returns exactly the copied bytes
                // with no unused tail.
                using (MemoryStream memStream = new MemoryStream((int)stream.Length))
                {
                    Utils.CopyStream(stream, memStream);
                    VerificationResultEnum foundVerificationResult = (VerificationResultEnum)HttpTSPClient.TSPInfo.ParseCMS(memStream.GetBuffer());
                    if (setResult)
                    {
                        verificationResult = foundVerificationResult;


                        // isCorrupted is assigned inside the condition on this path.
                        if (isCorrupted = verificationResult != VerificationResultEnum.Ok)
                        { // in CMS digest is saved, so if verification failed, the info about digest isn't valid
                            return false;
                        }

                        HttpTSPClient.HashAlgorithm = Utils.GetTElHashAlgorithm(DigestLengthToHashAlgorithm(HttpTSPClient.TSPInfo.MessageImprint.Length));
                        TElHashFunction hashFunction = new TElHashFunction(HttpTSPClient.HashAlgorithm);
                        // The whole content is loaded into memory before hashing.
                        hashFunction.Update(Utils.CopyStreamToBuffer(streamToVerify));                                                

                        verifiedCreationTime = HttpTSPClient.TSPInfo.Time;


                        // isIntegrity is both stored and returned, so the return value and the
                        // IsIntegrity property agree.
                        isIntegrity = HttpTSPClient.ValidateImprint(HttpTSPClient.HashAlgorithm, hashFunction.Finish(), HttpTSPClient.TSPInfo.MessageImprint);

                        return isIntegrity;
                    }

                }
            }
            isCorrupted = false;
            return true; // returns result only with setResult equals true
        }




        /// <summary>
        /// Don't forget to close streamToVerify.
        /// </summary>
        /// <param name="isCorrupted">True when the timestamp could not be parsed</param>
        public override bool VerifyDetached(Stream streamToVerify, out bool isCorrupted)
        {
            // Always records the result, time and integrity. AdditionallySetProperties must follow
            // to build the validations.
            return VerifyDetachedAndSetResult(streamToVerify, out isCorrupted, true);
           
        }

        /// <summary>
        /// Timestamp verification. On special occasions can be null.
        /// </summary>
        public Timestamp TSPInfo
        {
            get
            {
                return _TSPInfo;
            }
            set
            {
                _TSPInfo = value;
            }
        }

        /// <summary>
        /// Needs a parsed _TSPInfo and a non-null signerCertValidation. _TSPInfo is cleared
        /// afterwards, so a second call needs the token set again first.
        /// </summary>
        public override void AdditionallySetCerts()
        {
            signerCertValidation.Cert = _TSPInfo.GetSignerCertificate();
            SetUpSigningCerts(_TSPInfo.Certificates);
            _TSPInfo = null;

        }

        /// <summary>
        /// Must follow a VerifyDetached call, because it reads the client object that call created
        /// and then drops it. The validations use the creation time set there.
        /// </summary>
        public override void AdditionallySetProperties()
        {

            SetUpTimestamp(HttpTSPClient.TSPInfo);
            SetUpSigningCertValidations(HttpTSPClient.TSPInfo.Certificates, null);
            SetCertificateValidation();
            HttpTSPClient = null;
        }

        public override void Verify()
        {
            // If the token time converts to OLE Automation date zero, nothing is changed and the
            // result stays as it was.
            if (_TSPInfo.Time.ToOADate() != 0)
            {
                isIntegrity = true;
                // Set before SetUpTimestamp and SetUpSigningCertValidations, because both validate
                // against this time.
                verifiedCreationTime = _TSPInfo.Time;
                SetUpTimestamp(_TSPInfo);                                
                SetUpSigningCertValidations(_TSPInfo.Certificates, null);
                SetCertificateValidation();
               
            }
        }

        /// <summary>
        /// Checks the timestamp signer before the list, so a failing signer alone gives
        /// NotAllCertificatesAreValid even when every listed certificate is valid.
        /// </summary>
        public override void SetCertificateValidation()
        {
            if (verificationResult != VerificationResultEnum.Ok)
                return;

            if (!signerCertValidation.IsOverallValid)
            {
                verificationResult = VerificationResultEnum.NotAllCertificatesAreValid;
                return;
            }

            base.SetCertificateValidation();
        }
    }
}
