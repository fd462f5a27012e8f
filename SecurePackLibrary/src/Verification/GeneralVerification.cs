/*
 * Base for verifying a signed or timestamped file that SavedFile keeps either as a plain path or
 * as an encrypted copy. A subclass fills verificationResult, verifiedCreationTime, isIntegrity and
 * the list of signing certificate validations in one of two ways: by Verify or VerifyDetached
 * followed by AdditionallySetProperties on a fresh file, or directly from stored values through
 * the long constructor. Certificates can be attached later: each CertValidation raises
 * CertRequest, the subclass handler answers it, and for detached content it asks the caller for
 * the content stream through FileContentRequest. SetCertificateValidation then downgrades an Ok
 * result when a checked certificate is not overall valid.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace SecurePackLibrary.Verification
{
    /// <summary>
    /// According to file mode general verification handles tms/sv file, detached tms/sv/xml signature or sep message
    /// To GUI should be published except VerificationResultEnum property and CertRequestHandler method
    /// Don't forget wrap exceptions into FileVerificationException
    /// </summary>
    public abstract class GeneralVerification : SavedFile
    {
        #region FileContentRequestEventArgs
        /// <summary>
        /// Carries a stream back from a FileContentRequest subscriber. The raiser reads FileStream
        /// after the event returns, so it stays null if no handler sets it.
        /// </summary>
        public class FileContentRequestEventArgs : EventArgs
        {

            private FileStream fileStream;

            public FileStream FileStream
            {
                get
                {
                    return this.fileStream;
                }
                set
                {
                    this.fileStream = value;
                }
            }

        }
        #endregion

        #region Delegates        
        public delegate void FileContentRequestEventHandler(object sender, FileContentRequestEventArgs e);
        #endregion

        #region Events               
        /// <summary>
        /// Raised when a detached verification needs the signed content; the handler is expected to
        /// open it and put it in the args.
        /// </summary>
        public event FileContentRequestEventHandler FileContentRequest;
        /// <summary>
        /// Raised through EventCertRequest to pass a certificate request to the outside when the
        /// subclass does not answer it itself.
        /// </summary>
        public event EventHandler CertRequest;
        #endregion

        #region Enums        
        // Verification result
        public enum VerificationResultEnum
        {
            /// <summary>
            /// Zero and the small values are set by this library. TmsVerification casts the
            /// parser's return code straight to this enum, so the numbers must keep matching those
            /// codes.
            /// </summary>
            Ok = 0,
            NotAllCertificatesAreValid = 1,
            XMLDoesNotContainSigningCert = 2,
            NoEncryptedData = 8193,
            NoCertificate = 8194,
            KeyDecryptionFailed = 8195,
            BufferTooSmall = 8196,
            ContentDecryptionFailed = 8197,
            InvalidFormat = 8198,
            NoRecipients = 8199,
            UnsupportedAlgorithm = 8200,
            InvalidKeyLength = 8202,
            NoSignedData = 8203,
            InvalidSignature = 8204,
            InvalidDigest = 8205,
            InternalError = 8207,
            InvalidMac = 8208,
            UnsupportedSignatureType = 8209,
            InvalidCountersignature = 8210,
            DigestNotFound = 8211,
            UnsupportedDigestAlgorithm = 8212,
            VerificationFailed = 8214,
            DigestCalculationFailed = 8215,
            MacCalculationFailed = 8216,
            TSPClientNotFound = 8217,
            BadTimestamp =  8218,
            KeyOpFailedRSA = 8219,
            KeyOpFailedDSA = 8220,
            KeyOpFailedRSAPPS = 8221,

        }
        #endregion

        #region protected fields

        /// <summary>
        /// Set by subclasses, for instance by TmsVerification's file constructor.
        /// CreateDetachedInstance reads it right after construction.
        /// </summary>
        protected bool detached;
        protected VerificationResultEnum verificationResult;
        /// <summary>
        /// Null until a certificate validation reports CRL info. After SetUpSigningCertValidations
        /// it holds the latest reliable CRL update time seen.
        /// </summary>
        protected DateTime? nextVerificationTime;        
        protected bool isIntegrity;
        /// <summary>
        /// Holds one entry per chosen signing certificate, in storage order but not indexed by
        /// storage position. Entries can be null when a CertValidation could not be created.
        /// </summary>
        protected List<CertValidation> signingCertValidations;        
        #endregion

        #region protected abstract methods

        /// <summary>
        /// Get cert or whole signing certificate validation from the file according to the certificate thumbprint
        /// </summary>
        protected abstract void CertRequestHandler(object sender, EventArgs e);        
        #endregion

        #region protected methods

        /// <summary>
        /// Fills in the Cert of each stored validation by matching its thumbprint against the
        /// certificates in certStorage. Keys come from Cert.GetCertThumbprint in lower case, so
        /// CertThumbprint must be in the same form to match. Two certificates with the same
        /// thumbprint make Add throw ArgumentException. A validation whose thumbprint is absent
        /// from the storage makes the lookup throw KeyNotFoundException.
        /// </summary>
        protected void SetUpSigningCerts(SBCustomCertStorage.TElCustomCertStorage certStorage)
        {
            
            Dictionary<string, SBX509.TElX509Certificate> d = new Dictionary<string,SBX509.TElX509Certificate>(certStorage.Count);
            for (int i = 0; i < certStorage.Count; i++)
            {
                SBX509.TElX509Certificate c = certStorage.get_Certificates(i);
                d.Add(Cert.GetCertThumbprint(c), c);
            }


            foreach (CertValidation cv in signingCertValidations) 
            {
                // Null entries left by failed validations are skipped.
                if (cv != null)
                    cv.Cert = d[cv.CertThumbprint];
            }
            
        }
        
        /// <summary>
        /// Sets up signing certificate validations
        /// </summary>
        /// <param name="signerCertIDs">When null, all certs are validated</param>
        protected void SetUpSigningCertValidations(SBCustomCertStorage.TElCustomCertStorage certStorage, int[] signerCertIDs)
        {
            // Position within signerCertIDs. The IDs are matched in order against the ascending
            // storage index, so they must be sorted ascending. Example: IDs {1, 3} over four
            // certificates pick indexes 1 and 3. IDs {3, 1} pick only 3, because after index 3 is
            // consumed the loop never comes back to 1.
            int signingCertIndex = 0;

            // Replaces any earlier list, so calling this again discards the previous validations.
            signingCertValidations = new List<CertValidation>(certStorage.Count);
            for (int i = 0; i < certStorage.Count; i++)
            {
                bool isSigningCert = false;
                if ((signerCertIDs != null && signingCertIndex < signerCertIDs.Length && i == signerCertIDs[signingCertIndex]) || signerCertIDs == null)
                {
                    isSigningCert = true;

                    // Only CertValidationException is caught. If the constructor throws, null is
                    // added below; if Validate throws, the partly validated object is added.
                    // Either way each chosen certificate gets exactly one entry.
                    CertValidation certValidation = null;
                    try
                    {
                        certValidation = new CertValidation(certStorage.get_Certificates(i), isSigningCert);
                        // Validation runs against verifiedCreationTime, which stays
                        // DateTime.MaxValue unless a subclass set it first. Callers therefore set
                        // the creation time before calling this.
                        certValidation.Validate(verifiedCreationTime);
                        if (certValidation.CRLinfo != null)
                        {
                            // A null nextVerificationTime takes the first value; after that the
                            // time only moves forward.
                            if (!nextVerificationTime.HasValue || certValidation.CRLinfo.Value.reliableCRLUpdateTime > nextVerificationTime)
                            {
                                nextVerificationTime = certValidation.CRLinfo.Value.reliableCRLUpdateTime;
                            }
                        }

                    } catch (CertValidationException certValidationException)
                    {                        
                        // The failure is reported through the static ExceptionAppeared event and
                        // not rethrown, so one failing certificate does not stop the loop over the
                        // others.
                        certValidationException.EventExceptionAppeared(); // parsování selhalo z nějakého důvodu                                                                          
                    }


                    signingCertValidations.Add(certValidation);
                    signingCertIndex++;
                }
            }
            
        }

        #endregion

        /// <summary>
        /// DateTime.MaxValue means that no verified creation time has been set yet.
        /// </summary>
        protected DateTime verifiedCreationTime = DateTime.MaxValue;

        #region Publish

        /// <summary>
        /// Restores a verification from stored results without parsing the file again. Every entry
        /// in signingCertValidations is subscribed to CertRequest, so the list must be non-null
        /// here and hold no null entries.
        /// </summary>
        protected GeneralVerification(bool isIntegrity, string cipherFilePath, string fileName, DateTime verifiedCreationTime, bool detached, VerificationResultEnum verificationResult, DateTime? nextVerificationTime, List<CertValidation> signingCertValidations) : base(cipherFilePath, fileName)
        {
            this.isIntegrity = isIntegrity;
            this.verifiedCreationTime = verifiedCreationTime;
            this.detached = detached;
            this.verificationResult = verificationResult;
            this.nextVerificationTime = nextVerificationTime;            
            this.signingCertValidations = signingCertValidations;
            foreach (CertValidation signingCertValidation in signingCertValidations)
            {
                signingCertValidation.CertRequest += new EventHandler(CertRequestHandler);
            }
        }

        /// <summary>
        /// For subclasses that parse the file at filePath themselves. Results stay at their
        /// defaults (Ok, not detached, no validation list) until Verify or VerifyDetached runs.
        /// </summary>
        protected GeneralVerification(string filePath) : base(filePath) { }



        /// <summary>
        /// Tries each subclass in turn and returns the first one whose constructor marked the file
        /// as detached, or null if neither did. The TmsVerification attempt reads the whole file
        /// into memory.
        /// </summary>
        public static GeneralVerification CreateDetachedInstance(string filePath)
        {
            GeneralVerification generalVerification = new TmsVerification(filePath);
            if (generalVerification.detached)
            {
                return generalVerification;
            } else
            {                
                generalVerification = new SigVerification(filePath);
                if (generalVerification.detached)
                {
                    return generalVerification;
                } else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Handlers run synchronously, so the args are already filled when this returns.
        /// </summary>
        protected void EventFileContentRequest(FileContentRequestEventArgs e)
        {
            if (FileContentRequest != null)
            {
                FileContentRequest(this, e);
            }
        }

        /// <summary>
        /// The original sender is passed on, so the outside handler can see which CertValidation
        /// asked.
        /// </summary>
        protected void EventCertRequest(object sender, EventArgs e)
        {
            if (CertRequest != null)
            {
                CertRequest(sender, e);
            }
        }                

        #region public methods

        
        /// <summary>
        /// Forces the result without changing isIntegrity or the certificate validations.
        /// </summary>
        public void SetInvalidDigest()
        {
            verificationResult = VerificationResultEnum.InvalidDigest;
        }

        /// <summary>
        /// Publish certificates and key if neccessary
        /// </summary>
        public abstract void AdditionallySetCerts();

        /// <summary>
        /// In TmsVerification this builds the timestamp and certificate validations from the last
        /// detached parse, so it must follow VerifyDetached.
        /// </summary>
        public abstract void AdditionallySetProperties();

        #endregion

        #region public properties

        public VerificationResultEnum VerificationResult
        {
            get
            {
                return verificationResult;
            }
        }

        /// <summary>
        /// Is detached signature (xml or sep)
        /// </summary>
        public bool Detached
        {
            get
            {
                return detached;
            }
        }



        /// <summary>
        /// Maps each result to a Czech message for display. Values outside the enum, such as an
        /// unlisted parser code cast to it, fall to the default text.
        /// </summary>
        public string VerificationResultMsg
        {
            get
            {
                switch (verificationResult)
                {
                    case VerificationResultEnum.Ok:
                        return "OK";
                    case VerificationResultEnum.NotAllCertificatesAreValid:
                        return "Některé certifikáty nejsou zcela validní.";
                    case VerificationResultEnum.XMLDoesNotContainSigningCert:
                        return "Dokument XML neobsahuje podepisující certifikát.";
                    case VerificationResultEnum.NoEncryptedData:
                        return "Zpráva neobsahuje šifrovaná data.";
                    case VerificationResultEnum.NoCertificate:
                        return "Nebyl nalezen podepisující certifikát.";
                    case VerificationResultEnum.KeyDecryptionFailed:
                        return "Nelze dešifrovat klíč. Vysoká možnost, že se zprávou bylo manipulováno.";
                    case VerificationResultEnum.BufferTooSmall:
                        return "Bufer pro výstupní data je malý.";
                    case VerificationResultEnum.ContentDecryptionFailed:
                        return "Nelze dešifrovat obsah. Vysoká možnost, že se zprávou bylo manipulováno.";
                    case VerificationResultEnum.InvalidFormat:
                        return "Verifikovaná zpráva není validní PKCS7 zpráva.";
                    case VerificationResultEnum.NoRecipients:
                        return "Úložiště certifikátů je prázdné nebo obsahuje nevalidní certifikáty.";
                    case VerificationResultEnum.UnsupportedAlgorithm:
                        return "Zpráva obsahuje data šifrovaná nepodporovaným algoritmem.";
                    case VerificationResultEnum.InvalidKeyLength:
                        return "Nesprávná délka klíče.";
                    case VerificationResultEnum.NoSignedData:
                        return "Nebyla nalezena žádná podepsaná data.";
                    case VerificationResultEnum.InvalidSignature:
                        return "Podepsaná zpráva obsahuje nevalidní podpis. Vysoká možnost, že s podpisem bylo manipulováno.";
                    case VerificationResultEnum.InvalidDigest:
                        return "Podepsaná zpráva obsahuje nevalidní otisk zprávy. Vysoká možnost, že s originální zprávou bylo manipulováno.";
                    case VerificationResultEnum.InternalError:
                        return "Vyskytla se vnitřní chyba.";
                    case VerificationResultEnum.InvalidMac:
                        return "Podepsaná zpráva obsahuje nevalidní MAC podpis. Vysoká možnost, že s podpisem bylo manipulováno.";
                    case VerificationResultEnum.UnsupportedSignatureType:
                        return "Podpis zprávy je nepodporovaného typu.";
                    case VerificationResultEnum.InvalidCountersignature:
                        return "Spolupodpis není validní.";
                    case VerificationResultEnum.DigestNotFound:
                        return "Nelze získat otisk zprávy.";
                    case VerificationResultEnum.UnsupportedDigestAlgorithm:
                        return "Otisk zprávy je vytvořen nepodporovaným algoritmem.";
                    case VerificationResultEnum.VerificationFailed:
                        return "Nastala chyba při ověřování zprávy.";
                    case VerificationResultEnum.DigestCalculationFailed:
                        return "Nastala chyba při počítání otisku zprávy.";
                    case VerificationResultEnum.MacCalculationFailed:
                        return "Výpočet MAC podpisu selhal.";
                    case VerificationResultEnum.TSPClientNotFound:
                        return "Neexistuje žádný objekt spojený s TSP klientem.";
                    case VerificationResultEnum.BadTimestamp:
                        return "Časové razítko zprávy není správné.";
                    case VerificationResultEnum.KeyOpFailedRSA:
                        return "Operace s RSA klíčem se nezdařila.";
                    case VerificationResultEnum.KeyOpFailedDSA:
                        return "Operace s DSA klíčem se nezdařila.";
                    case VerificationResultEnum.KeyOpFailedRSAPPS:
                        return "Operace s RSA PPS klíčem se nezdařila.";
                    default:
                        return "Neznámá chyba ověřování";
                }
            }
        }

        public bool IsIntegrity
        {
            get
            {
                return isIntegrity;
            }
        }

        public DateTime? NextVerificationTime
        {
            get
            {
                return this.nextVerificationTime;
            }
        }

        /// <summary>
        /// Converts the stored time to the machine's local zone; null stays null.
        /// </summary>
        public DateTime? NextVerificationLocalTime
        {
            get
            {
                if(nextVerificationTime.HasValue)
                    return this.nextVerificationTime.Value.ToLocalTime();
                return null;
            }
        }

        /// <summary>
        /// Returns the live list, not a copy, so changes made by the caller affect
        /// SetCertificateValidation.
        /// </summary>
        public List<CertValidation> SigningCertValidations
        {
            get
            {
                return signingCertValidations;
            }
        }
                


        #endregion

        public DateTime VerifiedCreationTime
        {
            get
            {
                return verifiedCreationTime;
            }
        }

        public DateTime VerifiedCreationLocalTime
        {
            get
            {
                return verifiedCreationTime.ToLocalTime();
            }
        }
        #endregion

        public string NoticeMsg
        {
            get
            {
                return "SMAZAT";
            }
        }

        public abstract void Verify(); // volá se až když máme načtené počáteční hodnoty a soubor je ve správném tvaru

        /// <summary>
        /// Checks streamToVerify against a detached signature. isCorrupted reports that the
        /// signature itself could not be used, separately from the returned match result.
        /// </summary>
        public abstract bool VerifyDetached(Stream streamToVerify, out bool isCorrupted);


        /// <summary>
        /// If it does not suit, check IsOverallValid property of cert validations
        /// </summary>
        public virtual void SetCertificateValidation()
        {
            // Only an Ok result can be downgraded; any error code already set is kept as it is.
            if (verificationResult != VerificationResultEnum.Ok)
                return;

            // Stops at the first entry that is invalid or missing. Example: result Ok with
            // validations {valid, null} ends as NotAllCertificatesAreValid. An empty list leaves
            // Ok.
            foreach (CertValidation cv in signingCertValidations)
            {
                // A null entry left by a failed validation counts as not valid.
                if (cv == null || !cv.IsOverallValid)
                {
                    verificationResult = VerificationResultEnum.NotAllCertificatesAreValid;
                    return;
                }
            }
        }
    }
}
