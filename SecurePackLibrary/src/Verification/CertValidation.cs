using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using System.Net;
using System.IO;
using SBX509;
using SBX509Ext;
using SBCRL;
using SBCustomCertStorage;

namespace SecurePackLibrary.Verification
{
    /// <summary>
    /// Výsledek validace certifikátu
    /// </summary>
    public class CertValidation
    {
        #region Constants
     
        /// <summary>
        /// Otisk vydávajícího certifikátu PostSignum Qualified CA
        /// </summary>
        private const string postSignumCAQualifiedThumbprint = "1bdb87c48102977ca27765e9cca414246c6d88a2";
        
        /// <summary>
        /// Otisk vydávajícího certifikátu PostSignum Qualified CA 2
        /// </summary>
        private const string postSignumCAQualified2Thumbprint = "1004e08a7e0ddfa6fd1c2cf29c490c485390bf3d";

        /// <summary>
        /// Otisk vydávajícího certifikátu ICA Qualified CA/RSA 09/2017
        /// </summary>
        private const string qicaSHA2 = "d2441aa8c203aecaa96e501f124d52b68fe4c375";
        /// <summary>
        /// Otisk vydávajícího certifikátu ICA Qualified CA/RSA 09/2009
        /// </summary>
        private const string qicaSHA1_1 = "6e32893f22a5e1cd9cd632e410e276ff14b766be";
        /// <summary>
        /// Otisk vydávajícího certifikátu ICA Qualified CA/RSA II 10/2004
        /// </summary>
        private const string qicaSHA1_2 = "986658b94448a2a085f97b060f8510acd4aad4b5";
        /// <summary>
        /// Otisk vydávajícího certifikátu ICA Qualified CA/RSA III 09/2002
        /// </summary>
        private const string qicaSHA1_3 = "64902ad7277af3e32cd8cc1dc79de1fd7f8069ea";

        /// <summary>
        /// Chybové kódy validace CRL vracené SecureBlackbox.
        /// </summary>
        private const int CrlErrorInvalidFormat = 8705;
        private const int CrlErrorUnsupportedAlgorithm = 8706;
        private const int CrlErrorNotSignedByCert = 8707;
        private const int CrlErrorInvalidSignature = 8708;
        private const int CrlErrorUnsupportedVersion = 8709;
        private const int CrlErrorUnrecognizedAlgorithm = 8710;
        private const int CrlErrorNotReady = 8711;
        private const int CrlErrorNoPrivateKey = 8714;
        private const int CrlErrorUnsupportedPublicKeyAlgorithm = 8715;
        private const int CrlErrorBufferTooSmall = 8717;

        #endregion

        #region CRL URL download

        // event, v jehož obsluze se provede stáhnutí URL resource
        public class CRLdownloadEventArgs : EventArgs
        {
            protected string fileURL;
            public CRLdownloadEventArgs(string fileURL)
            {
                this.fileURL = fileURL;
            }

            public string FileURL
            {
                get { return fileURL; }
            }
        }
        public delegate void CRLdownloadEventHandler(object sender, CRLdownloadEventArgs e);
        
        public event CRLdownloadEventHandler CRLdownloadStart;

        public event CRLdownloadEventHandler CRLdownloadStop;

        protected void EventCRLdownloadStart(CRLdownloadEventArgs e)
        {
            var h = CRLdownloadStart;
            
            if (h != null)
            {
                h(this, e);
            }
        }

        protected void EventCRLdownloadStop(CRLdownloadEventArgs e)
        {
            var h = CRLdownloadStop;

            if (h != null)
            {
                h(this, e);
            }
        }
        #endregion

        #region Potřeba pozadat o certifikát
        public event EventHandler CertRequest;

        protected void EventCertRequest(EventArgs e)
        {
            var h = CertRequest;

            if (h != null)
            {
                h(this, e);
            }
        }
         #endregion

        #region Sady kořenových certifikátů a jejich metody
        /// <summary>
        /// Sada uživatelských kořenových certifikátů
        /// </summary>
        protected static TElMemoryCertStorage customRootCertStorage = new TElMemoryCertStorage();

        /// <summary>
        /// Sada certifikátů akreditovaných poskytovatelů certifikačních služeb
        /// </summary>
        protected static TElMemoryCertStorage qualifiedRootCertStorage = new TElMemoryCertStorage();

        /// <summary>
        /// Indikace nahrání kořenových certifikátů pro zdroj EU území
        /// </summary>
        protected static List<EUTerritoryCode> addedQualifiedRootCertCountries = new List<EUTerritoryCode>();

        /// <summary>
        /// Nastaví certifikáty, kterým se bude ověřovat existence kořenových certifikátů.
        /// </summary>
        public static TElX509Certificate[] CustomRootCerts
        {
            set
            {
                customRootCertStorage.Clear();
                foreach (TElX509Certificate cert in value)
                {
                    customRootCertStorage.Add(cert, false);
                }
            }
        }

        /// <summary>
        /// Načte kořenové certifikáty akreditovaných poskytovatelů certifikačních služeb území države z IQ registru.
        /// </summary>
        /// <param name="country">Země území</param>
        /// <exception cref="System.Net.WebException">Certifikáty se nepodařilo stahnout z IQ registru.</exception>
        protected static void AddQualifiedRootCertsByCountry(EUTerritoryCode country)
        {
            if (!addedQualifiedRootCertCountries.Contains(country))
            {
                TElX509Certificate[] certs = CertIQ.GetCACertificates(country);

                foreach (TElX509Certificate cert in certs)
                {
                    qualifiedRootCertStorage.Add(cert, false);
                }

                addedQualifiedRootCertCountries.Add(country);
            }
        }

        /// <summary>
        /// Zrusí nahrané certifikáty akreditovaných poskytovatelů certifikačních služeb.
        /// </summary>
        public static void ClearQuaifiedRootCertStorage()
        {
            addedQualifiedRootCertCountries.Clear();
            qualifiedRootCertStorage.Clear();
        }
        #endregion

        #region time variables

        protected static DateTime dateTimeNow;
        /// <summary>
        /// A reliable current time, which is used for the final certificate validation.
        /// </summary>
        public static DateTime DateTimeNow { 
            get { 
                return dateTimeNow; 
            } 
            set { 
                dateTimeNow = value; 
            } 
        }
        #endregion

        #region LoadingCRLinProcess variables

        protected static string _CRLpath = null;
        /// <summary>
        /// CRL path
        /// </summary>
        public static string CRLpath 
        {
            set
            {
                _CRLpath = value;
            }
        }

        /// <summary>
        /// Poslední načtené CRL, a k němu jeho soubor.
        /// </summary>
        protected struct CRLwithPathStruct{
            public TElCertificateRevocationList CRL;
            public string filePath;
        }
        /// <summary>
        /// Poslední načtené CRL a jeho soubor.
        /// </summary>
        protected static CRLwithPathStruct lastLoadedCRL;
        #endregion
        
        #region Certificate validation variables
        /// <summary>
        /// Validovaný certifikát.
        /// </summary>
        protected TElX509Certificate cert;
        
        /// <summary>
        /// Otisk ověřovaného certifikátu, pokud certifikát není uložen.
        /// </summary>
        protected string certThumbprint;
                
        public TElX509Certificate Cert
        {
            get 
            {
                if( cert == null && certThumbprint != null)
                    EventCertRequest(EventArgs.Empty);
                
                return cert;
            }
            set
            {
                if( cert == null && certThumbprint != null )
                {
                    if(SecurePackLibrary.Cert.GetCertThumbprint(value) != certThumbprint)
                        throw new Exception("Nelze přiřadit certifikát s tímto otiskem.");

                    cert = value;
                    InitCertCRLinfo();
                }

            }
        }
        
        public string CertThumbprint
        {
            get { return certThumbprint; }
        }

        /// <summary>
        /// Je-li validovaný certifikát podepisujícího? True pokud ano.
        /// Pokud ano, klade se větší důraz na CRL.
        /// </summary>
        protected bool isSignerCert;                
        
        public bool IsSignerCert
        {
            get { return isSignerCert; }
        }
        /// <summary>
        /// Validace certifikáta vydávajícího daného certifikátu
        /// </summary>
        protected CertValidation issuerCertValidation;     
   
        public CertValidation IssuerCertValidation
        {
            get { return issuerCertValidation; }
        }
        
        /// <summary>
        /// Validace certifikátu vydaného daným certifikátem
        /// </summary>
        protected CertValidation issuedCertValidation;    
   
        public CertValidation IssuedCertValidation
        {
            get { return issuedCertValidation; }
        }

        /// <summary>
        /// Je-li certifikát vydaný certifikáty z důvěryhodného úložiště certifikátů? True pokud ano.
        /// </summary>
        protected bool isTrusted;
   
        public bool IsTrusted
        {
            get { return isTrusted; }
        }
        
        /// <summary>
        /// Je-li certifikát vydaný certifikáty z kvalifikovaného kořenového úložiště certifikátů? True pokud ano.
        /// </summary>
        protected bool isQualified;            
   
        public bool IsQualified
        {
            get { return isQualified; }
        }
        
        /// <summary>
        /// Je-li čas v platnosti certifikátu v nadřazených certifikátech vůči svému subjektu? True pokud ano.
        /// </summary>
        protected bool isTimeValid = true;
                
        public bool IsTimeValid
        {
            get { return isTimeValid; }
        }
        
        /// <summary>
        /// Není-li kód daného certifikátu v nadřazených certifikátech zfalšován? True pokud ne.
        /// </summary>
        protected bool isIntegrity = true;        
        
        public bool IsIntegrity
        {
            get { return isIntegrity; }
        }
        
        /// <summary>
        /// Je-li validně podepsaný certifikát nadřazeným certifikátem proti CRL? (Ověřiteltelná autenticita certifikátu.)
        /// </summary>
        public bool IsOverallValid
        {
            get
            {
                bool issuerCertValidationIsOverallValid = (issuerCertValidation == null || issuerCertValidation.IsOverallValid);
                
                bool isExistAltMechanism = _CRLinfo.CRLUniformResourceIdentifier != null;

                bool notRevoked = isExistAltMechanism ? _CRLinfo.isNotRevoked : true;  

                if (isTrusted && isTimeValid && isIntegrity && (notRevoked) && issuerCertValidationIsOverallValid)
                    return true;

                return false;
            }
        }
        
        /// <summary>
        /// Výsledek validace.
        /// </summary>
        protected CertResultEnum certResult;
        
        public CertResultEnum CertResult
        {
            get { return certResult; }
        }
        /// <summary>
        /// Výsledek validace v podobě textové zprávy
        /// </summary>
        public string CertResultMsg
        {
            get
            {
                switch (certResult)
                {

                    case CertResultEnum.CannotValidateAgainstRelaibleCRL:
                        return "Certifikát nelze zvalidovat vůči CRL.";

                    case CertResultEnum.StorageError:
                        return "Chyba úložiště při validaci.";

                    case CertResultEnum.ChainUnvalidated:
                        return "Chyba chainu certifikátů při validaci.";

                    case CertResultEnum.CertError:
                        return "Chyba certifikátu při validaci.";

                    case CertResultEnum.CRLValidationError:
                        return "Chyba validace CRL.";

                    case CertResultEnum.InvalidCRLFormat:
                        return "Nesprávný formát CRL.";

                    case CertResultEnum.InvalidURLFormatOfCRLAddress:
                        return "Nesprávný URL formát adresy CRL.";

                    case CertResultEnum.CannotSaveCRL:
                        return "Nepodařilo se uložit CRL soubor.";

                    case CertResultEnum.CannotLoadCRL:
                        return "Nepodařilo se přečíst CRL ze souboru.";

                    case CertResultEnum.CannotDownloadCRL:
                        return "Nepodařilo se stáhnout CRL.";
                    case CertResultEnum.UnsupportedCertCountry:
                        return "Certifikát pochází z nepodporované země.";
                    default:
                        return string.Empty;
                }
            }
        }
        
        /// <summary>
        /// Validation results of TElCertificateRevocationList. Not null only, if the CRL accessible via SignerInfo.CRLUniformResourceIdentifier has been tested.
        /// </summary>
        public struct CRLinfoStruct {
            public string CRLUniformResourceIdentifier;
            /// <summary>
            /// True, if the validated certifikate in the parent CertValidation class hasn't been revoked yet.
            /// </summary>
            public bool isNotRevoked;
            /// <summary>
            /// A reliable updating time of the CRL accessible via SignerInfo.CRLUniformResourceIdentifier.
            /// </summary>
            public DateTime? reliableCRLUpdateTime;
            /// <summary>
            /// Validated CRL's validation information.
            /// </summary>
            public CertValidation CRLcertValidation;
        }

        /// <summary>
        /// CRL that degrade the whole chain validation without alternative validation provision. 
        /// </summary>
        protected CRLinfoStruct _CRLinfo;

        public CRLinfoStruct? CRLinfo
        {
            get 
            {
                return (_CRLinfo.CRLUniformResourceIdentifier == null) ? (CRLinfoStruct?)null : _CRLinfo; 
            }
        }

        #endregion


        /// <summary>
        /// Vytvoří nový objekt validace certifikátu
        /// </summary>
        /// <param name="cert">Certifikát</param>
        /// <param name="isSignerCert">Indikace, zda jde o certifikát podepisujícího</param>
        public CertValidation(TElX509Certificate cert, bool isSignerCert)
            : this(cert, null, isSignerCert )
        {

        }

        /// <summary>
        /// Vytvoří nový objekt validace certifikátu
        /// </summary>
        /// <param name="cert">Certifikát</param>
        /// <param name="issuedCertValidation">Validace certifikátu, který byl vydán daným certifikátem</param>
        /// <param name="isSignerCert">Indikace, zda jde o certifikát podepisujícího</param>
        protected CertValidation(TElX509Certificate cert, CertValidation issuedCertValidation, bool isSignerCert)
        {
            this.cert = cert;
            this.issuedCertValidation = issuedCertValidation;
            this.isSignerCert = isSignerCert;
            
            InitCertCRLinfo();
        }

        /// <summary>
        /// Konstruktor pouze pro účely deserializace.
        /// </summary>
        public CertValidation(string certThumbprint,
            bool isNotRevoked, bool isTrusted, bool isQualified, bool isTimeValid, bool isIntegrity,
            DateTime? reliableUpdateTime,
            bool isSignerCert, CertResultEnum certResult)
        {
            this.certThumbprint = certThumbprint;
            
            this.certResult = certResult;
            
            _CRLinfo.isNotRevoked = isNotRevoked;
            _CRLinfo.reliableCRLUpdateTime = reliableUpdateTime;
            
            this.isTrusted = isTrusted;
            this.isQualified = isQualified;
            this.isTimeValid = isTimeValid;
            this.isIntegrity = isIntegrity;
            
            this.isSignerCert = isSignerCert;
        }

        /// <summary>
        /// Převede URL adresu CRL na cestu k souboru v CRL adresáři.
        /// </summary>
        /// <param name="URL">URL adresa CRL.</param>
        /// <returns>Cesta k souboru, nebo null, pokud URL není zadána.</returns>
        protected string URLtoPath(string URL)
        {
            if (string.IsNullOrEmpty(URL))
                return null;

            if (!Regex.IsMatch(URL, "^http\\://[a-zA-Z0-9\\-\\.]+\\.[a-zA-Z]{2,3}(/\\S*)?$", RegexOptions.None))
            {
                certResult = CertResultEnum.InvalidURLFormatOfCRLAddress;
                throw new CertValidationException("Nesprávný URL formát adresy CRL (" + URL + ").");
            }

            int startIndex = URL.IndexOf("://") + "://".Length;
            int queryIndex = URL.IndexOf('?');

            if (queryIndex > 0)
                return Path.Combine(_CRLpath, URL.Substring(startIndex, queryIndex - startIndex).Replace('/', Path.DirectorySeparatorChar));

            return Path.Combine(_CRLpath, URL.Substring(startIndex).Replace('/', Path.DirectorySeparatorChar));
        }

        /// <summary>
        /// Nastaví hodnotu proměnné _CRLinfo.CRLUniformResourceIdentifier.
        /// </summary>
        private void InitCertCRLinfo()
        {
            if (isSignerCert)
            {
                TElCRLDistributionPointsExtension CRLdistPoints;
                CRLdistPoints = cert.Extensions.CRLDistributionPoints;

                TElGeneralNames generalNames;
                
                if ( CRLdistPoints.Count > 0 )
                {

                    generalNames = CRLdistPoints.get_DistributionPoints(0).Name;
                    if ( generalNames.Count > 0 )
                    {

                        //obtain resource if the CRL has a valid URI
                        _CRLinfo.CRLUniformResourceIdentifier = generalNames.get_Names(0).UniformResourceIdentifier;
                    }
                }
            }
        }

        #region CertValidation
        /// <summary>
        /// Validace certifikátu
        /// </summary>
        /// <param name="validityMoment">Okamžik platnosti certifikátu.</param>
        public void Validate(DateTime validityMoment)
        {            
            if( _CRLpath == null)
                throw new MultipleVerificationException("CRL adresář není nastaven.");
            
            if (dateTimeNow == DateTime.MinValue)
                throw new MultipleVerificationException("Aktuální čas není nastaven.");

            if (dateTimeNow < validityMoment)
                throw new MultipleVerificationException("Aktuální čas (" + dateTimeNow + ") je menší než čas, vůči kterému se certifikát validuje (" + validityMoment + ").");
                
            _CRLinfo.isNotRevoked = true;

            //find proper root certificate storage
            TElMemoryCertStorage rootCertStorage;

            rootCertStorage = 
                (customRootCertStorage.GetIssuerCertificate(cert) > -1 || customRootCertStorage.IsPresent(cert)) ? customRootCertStorage
                : qualifiedRootCertStorage;

            if (rootCertStorage == qualifiedRootCertStorage)
            {
                try
                {
                    EUTerritoryCode certCountry = (EUTerritoryCode)Enum.Parse(typeof(EUTerritoryCode), cert.SubjectName.Country);

                    if (!(certCountry == EUTerritoryCode.CZ || certCountry == EUTerritoryCode.EU || certCountry == EUTerritoryCode.SK))
                    {
                        certResult = CertResultEnum.UnsupportedCertCountry;
                        throw new CertValidationException("Certifikát z nepodporované země.");
                    }

                    AddQualifiedRootCertsByCountry(certCountry); //Teprve zde pro podporované země, aby se zbytečně neprováděl request na IQ certifikáty.
                }
                catch (ArgumentException)
                {
                    //Kód země certifikátu nelze převést na EUTerritoryCode.
                }
            }

            int invalidityReason = 0;

            TSBCertificateValidity validity = rootCertStorage.Validate(cert, ref invalidityReason, validityMoment);

            // vyhodnocení výsledku validace certifikátu
            switch (validity)
            {
                case TSBCertificateValidity.cvOk:
                case TSBCertificateValidity.cvSelfSigned:
                case TSBCertificateValidity.cvInvalid:

                    if (validity == TSBCertificateValidity.cvInvalid && (invalidityReason & ~63) != 0)
                    {
                        // neplatné použití klíče CA, neověřitelné CRL/OCSP, nesoulad identity, nepovolené použití nebo blokovaný certifikát
                        ThrowOtherCertError(invalidityReason);
                    }
                    else
                    {
                        // Chain itself does not contain any critical error.

                        //select certificate chain up
                        int certIssuer = (validity == TSBCertificateValidity.cvSelfSigned) ? -1 : rootCertStorage.GetIssuerCertificate(cert);

                        if (certIssuer > -1)
                        {
                            //get next certificate validity in the chain - firstly because we need the next certificate in the chain for validation against CRL.
                            issuerCertValidation = new CertValidation(rootCertStorage.get_Certificates(certIssuer), this, false);
                            issuerCertValidation.Validate(cert.ValidFrom);
                        }

                        isTrusted = issuerCertValidation != null ? issuerCertValidation.isTrusted : rootCertStorage.IsPresent(cert);

                        //check, whether the trusted root CA is qualified
                        isQualified = isTrusted && rootCertStorage == qualifiedRootCertStorage;

                        //vyhodnocení důvodů neplatnosti: čas platnosti, integrita, neznámá CA
                        if (validity == TSBCertificateValidity.cvInvalid)
                        {
                            if ((invalidityReason & 4) != 0 || (invalidityReason & 8) != 0)
                                isTimeValid = false;

                            if ((invalidityReason & 16) != 0 || (invalidityReason & 1) != 0)
                                isIntegrity = false;

                            if ((invalidityReason & 32) != 0)
                                isTrusted = false;

                        }

                        TElCertificateRevocationList CRL = isSignerCert ? LoadActualCRL(validityMoment) : null;

                        if (CRL != null)
                        {
                            int index = CRL.IndexOf(cert);

                            if (index >= 0)
                                _CRLinfo.isNotRevoked = CRL.get_Items(index).RevocationDate > validityMoment;
                        }

                        if (issuerCertValidation == null && issuedCertValidation != null)
                            SetLastLoadedCRLsigningCertValidation(this);
                    }
                    break;

                case TSBCertificateValidity.cvStorageError:
                    certResult = CertResultEnum.StorageError;
                    throw new CertValidationException("Storage error occurred during certificate validation.");

                case TSBCertificateValidity.cvChainUnvalidated:
                    certResult = CertResultEnum.ChainUnvalidated;
                    throw new CertValidationException("Certificate chain error occurred during certificate validation.");
                default:
                    break;
            }
        }

        /// <summary>
        /// Načte aktuální CRL ze souboru nebo z posledně načteného CRL; chybí-li nebo je-li zastaralé, stáhne ho.
        /// Nastaví _CRLinfo.reliableCRLUpdateTime.
        /// </summary>
        /// <param name="validityMoment">Validuační okamžik.</param>
        /// <returns>Načtené CRL, nebo null, pokud certifikát nemá adresu CRL.</returns>
        protected TElCertificateRevocationList LoadActualCRL(DateTime validityMoment)
        {
            if (!SetAlternativeCRLResource(validityMoment))
            {
                certResult = CertResultEnum.CannotValidateAgainstRelaibleCRL;
            }

            string filePath = URLtoPath(_CRLinfo.CRLUniformResourceIdentifier);

            if (filePath == null)
                return null;

            TElCertificateRevocationList CRL = null;

            #region Loading

            FileStream CRLfile = null;

            if (!string.IsNullOrEmpty(lastLoadedCRL.filePath) && filePath == lastLoadedCRL.filePath)
            {
                CRL = lastLoadedCRL.CRL;
            }
            else if (File.Exists(filePath))
            {
                try
                {
                    CRLfile = new FileStream(filePath, FileMode.Open, FileAccess.ReadWrite);
                    CRL = new TElCertificateRevocationList();
                    CRL.LoadFromStream(CRLfile, 0);
                }
                catch (IOException e)
                {
                    if (CRLfile != null)
                        CRLfile.Close();
                    
                    certResult = CertResultEnum.CannotLoadCRL;

                    throw new CertValidationException("Nelze načíst CRL ze souboru " + filePath + ".", e);
                }
                catch (Exception e)
                {
                    if (CRLfile != null)
                        CRLfile.Close();

                    certResult = CertResultEnum.InvalidCRLFormat;

                    throw new CertValidationException("Nesprávný formát CRL souboru " + filePath + ".", e);
                }
            }
            #endregion

            #region Download and renew loaded CRL if necessary:
            // stažení CRL, pokud nebylo načteno, nebo je zastaralé
            if (CRL == null || (CRL.ThisUpdate < validityMoment && CRL.NextUpdate <= dateTimeNow))
            {
                WebClient web = new WebClient();

                try
                {
                    try
                    {
                        CRLdownloadEventArgs eventArgs = new CRLdownloadEventArgs(_CRLinfo.CRLUniformResourceIdentifier);
                        EventCRLdownloadStart(eventArgs);

                        using (MemoryStream memoryStream = new MemoryStream(web.DownloadData(_CRLinfo.CRLUniformResourceIdentifier)))
                        {
                            EventCRLdownloadStop(eventArgs);
                       
                            string dirPath = Path.GetDirectoryName(filePath);

                            if (!Directory.Exists(dirPath))
                                Directory.CreateDirectory(dirPath);

                            if (CRLfile == null)
                                CRLfile = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.Write);

                            CRLfile.SetLength(0);
                            memoryStream.WriteTo(CRLfile);
                            memoryStream.Position = 0;
                            
                            if(CRL == null)
                                CRL = new TElCertificateRevocationList();
                            CRL.LoadFromStream(memoryStream, 0);
                        }
                    }
                    catch (WebException e)
                    {
                        certResult = CertResultEnum.CannotDownloadCRL;

                        throw new CertValidationException("Nelze stáhnout CRL soubor z " + _CRLinfo.CRLUniformResourceIdentifier + ".", e);
                    }
                    catch (IOException e)
                    {
                        certResult = CertResultEnum.CannotSaveCRL;

                        throw new CertValidationException("Nelze uložit stáhnuté CRL do souboru " + filePath + ".", e);
                    }
                    catch (Exception e)
                    {
                        certResult = CertResultEnum.InvalidCRLFormat;

                        throw new CertValidationException("Chyba ve stáhnutém CRL souboru " + filePath + ".", e);
                    }
                }
                finally
                {
                    if (CRLfile != null)
                        CRLfile.Close();
                }
            }
            #endregion        

            if (CRLfile != null)
            {
                CRLfile.Close();

                //save info about current validating
                lastLoadedCRL.CRL = CRL;
                lastLoadedCRL.filePath = filePath;
            }

            _CRLinfo.reliableCRLUpdateTime = (CRL.ThisUpdate < validityMoment) ? (DateTime?)CRL.NextUpdate : null;

            return CRL;
        }

        /// <summary>
        /// Nastaví alternativní adresu CRL (_CRLinfo.CRLUniformResourceIdentifier) pro certifikát podepisujícího, jehož platnost již skončila.
        /// </summary>
        /// <param name="validityMoment"></param>
        /// <returns>False, pokud alternativní zdroj CRL nelze určit.</returns>
        private bool SetAlternativeCRLResource(DateTime validityMoment)
        {
            if (!isSignerCert || cert.ValidTo > dateTimeNow)
                return true;
            
            if (validityMoment >= dateTimeNow || issuerCertValidation == null)
                return false;

            string issuerCertThumbprint = SecurePackLibrary.Cert.GetCertThumbprint(issuerCertValidation.Cert);

            if(issuerCertThumbprint == postSignumCAQualifiedThumbprint ||
                issuerCertThumbprint == postSignumCAQualified2Thumbprint)
            {
                string CAstring = (issuerCertThumbprint == postSignumCAQualifiedThumbprint) ? "QCA" : "QCA2";

                string CRLdateTimeString = validityMoment.ToString("dd-MM-yyyy");

                _CRLinfo.CRLUniformResourceIdentifier = "http://www2.postsignum.cz/icz_szng_pcu/vss?VSS_SERV=ZCU003002&VSS_METH=DATA&VSS_FORM=DATA&_content=DER&_do=%DATE%&qualified=%CA%"
                    .Replace("%CA%", CAstring).Replace("%DATE%", CRLdateTimeString);
                
                return true;
            }

            if(issuerCertThumbprint == qicaSHA1_1 ||
                issuerCertThumbprint == qicaSHA1_2 ||
                issuerCertThumbprint == qicaSHA1_3 ||
                issuerCertThumbprint == qicaSHA2)
            {
                _CRLinfo.CRLUniformResourceIdentifier = GetICA_URLofCRL(validityMoment, cert.ValidFrom, issuerCertThumbprint);
                return true;
            }


            return false;
        }

        /// <summary>
        /// Vrátí URL adresu CRL pro daného vydavatele od I.CA.
        /// </summary>
        /// <param name="issuerCertThumbprint">Otisk vydávajícího certifikátu, pro kterého se parsuje URL adresa CRL.</param>
        /// <param name="validityMoment"></param>
        /// <param name="signerCertDateOfIssue">Vydán subjektu tohoto certifikátu.</param>
        /// <returns>URL adresa CRL.</returns>
        private string GetICA_URLofCRL(DateTime validityMoment, DateTime signerCertDateOfIssue, string issuerCertThumbprint)
        {
            string CRLdateTimeString = validityMoment.ToString("dd.MM.yyyy");
            
            string CRLstring = string.Empty;
            string initialCRLstring = string.Empty;

            if (issuerCertThumbprint == qicaSHA2)
            {
                initialCRLstring = "http://q.ica.cz/cgi-bin/";
                CRLstring = initialCRLstring + "crl_qpub09.cgi";
            }
            else if (issuerCertThumbprint == qicaSHA1_1 || issuerCertThumbprint == qicaSHA1_2 || issuerCertThumbprint == qicaSHA1_3)
            {
                DateTime timeOfInitialIQesla = new DateTime(2005, 06, 30);

                if (signerCertDateOfIssue < timeOfInitialIQesla)
                {
                    initialCRLstring = "http://q.ica.cz/cgi-bin/";
                    CRLstring = initialCRLstring + "crl_qpub_old.cgi"; //For signerCerts created before 30.6.2005
                }
                else
                {
                    initialCRLstring = "http://q.ica.cz/cgi-bin/";
                    CRLstring = initialCRLstring + "crl_qpub.cgi";
                } //For signerCerts created since 30.06.2005
            }
            else
            {
                throw new ArgumentException("Nesprávný otisk vydávajícího certifikátu.");
            }
            
            CRLstring += "?action=getcrllist&id_f=&id_t=&date_f=" + CRLdateTimeString + "&date_t=" + CRLdateTimeString;

            //acquiring list of CRLs for validityMoment
            WebClient webClient = new WebClient();

            string CRLhtmlList = webClient.DownloadString(CRLstring);

            //parsing the HTML &
            //In the desired table cell find link with CRL and add to CRLstring.

            int CRLtag = CRLhtmlList.LastIndexOf("<TD CLASS='BVypis'>");
            
            if (CRLtag >= 0)
            {
                int openingCRLURItag = CRLhtmlList.IndexOf("<TD CLASS='BVypis' ALIGN=CENTER><A HREF=", CRLtag);

                if (openingCRLURItag > CRLtag)
                {
                    int closingCRLURItag = CRLhtmlList.IndexOf(">DER</A></TD>", openingCRLURItag);

                    if (closingCRLURItag > openingCRLURItag)
                    {

                        //I.CA's CRLs can always been loaded from q.ica.cz:80
                        return initialCRLstring + CRLhtmlList.Substring(openingCRLURItag + 40, closingCRLURItag - (openingCRLURItag + 40));
                    }
                }
            }

            certResult = CertResultEnum.CRLValidationError;
            throw new CertValidationException("Nepodařilo se sestavit alternativní URL adresu CRL od I.CA.");
        }

        /// <summary>
        /// Nastaví pomocí rekurze vztaženou na poslední obsazený issuedCertValidation pro posledně načtené CRL
        /// atribut CRLcertValidation na daný výsledek validace, pokud není nastaven atributu CRLcertValidation nižších vrstev.
        /// </summary>
        /// <param name="currentCertValidation"></param>
        protected void SetLastLoadedCRLsigningCertValidation(CertValidation currentCertValidation)
        {
            if (lastLoadedCRL.CRL == null)
                return;

            //Validate whether the CRL has been issued by a parent (issuer) of the lastly validated CertValidation or one of its parnets

            CertValidation CRLsigningCertValidation = null;

            do {
                if (CRLsigningCertValidation == null)
                {
                    int CRLvalidationResult = lastLoadedCRL.CRL.Validate(currentCertValidation.Cert);

                    if (CRLvalidationResult == 0)
                        CRLsigningCertValidation = currentCertValidation;
                    else if (CRLvalidationResult != CrlErrorNotSignedByCert && CRLvalidationResult != CrlErrorInvalidSignature)
                    {
                        ThrowCRLValidationException(CRLvalidationResult);
                    }
                }
                else if (currentCertValidation.issuedCertValidation == null) //set CRL validity information
                    currentCertValidation._CRLinfo.CRLcertValidation = CRLsigningCertValidation;

            } while ((currentCertValidation = currentCertValidation.issuedCertValidation) != null);
        }

        /// <summary>
        /// Rozloží chybu certifikátu na zprávu, která se vytvoří do výjimky.
        /// </summary>
        /// <param name="invalidityReason"></param>
        private void ThrowOtherCertError(Int32 invalidityReason)
        {
            StringBuilder sb = new StringBuilder();

            if ((invalidityReason & (64)) != 0)
                sb.Append("Issuer (CA) certificate was found but it's key usage fields don't allow use of this certificate for signing other certificates.\n");

            if ((invalidityReason & 128) != 0)
                sb.Append("Certificate Revocation List for this certificate could not be retrieved and/or validated.\n");

            if ((invalidityReason & 256) != 0)
                sb.Append("OCSP response for this certificate could not be retrieved and/or validated.\n");

            if ((invalidityReason & 512) != 0)
                sb.Append("Provided certificate doesn't include the specified name and / or IP address. Either the remote side in TLS or sender in S/MIME is misconfigured, or the certificate is misused by the remote side or sender, or authenticity of the remote side or sender is forged.\n");

            if ((invalidityReason & 1024) != 0)
                sb.Append("Provided certificate may not be used for chosen activity (identifying TLS server or client or S/MIME message sender)\n");

            if ((invalidityReason & 2048) != 0)
                sb.Append("Provided certificate has been found in the list of blocked certificates.");

            if (sb.Length == 0)
                sb.Append("Other certificate error thrown.");

            certResult = CertResultEnum.CertError;

            throw new CertValidationException(sb.ToString());
        }

        public enum CertResultEnum : int
        {
            Ok,
            InvalidURLFormatOfCRLAddress,
            InvalidCRLFormat,            
            CannotDownloadCRL,
            CannotSaveCRL,
            CannotLoadCRL,
            CRLValidationError,
            CertError,
            StorageError,
            ChainUnvalidated,
            CannotValidateAgainstRelaibleCRL,          
            UnsupportedCertCountry
        }

        /// <summary>
        /// Vyhodnotí výjimku validace CRL -- vnitřní chyba SecureBlackbox.
        /// </summary>
        /// <param name="CRLvalidationResult"></param>
        private void ThrowCRLValidationException(int CRLvalidationResult) {
            certResult = CertResultEnum.CRLValidationError;            

            #region Exceptions raised by a CRL Validation Exception
            if (CRLvalidationResult == CrlErrorInvalidFormat)
                throw new CertValidationException("The format of the data buffer is not valid");
            
            if (CRLvalidationResult == CrlErrorUnsupportedAlgorithm)
                throw new CertValidationException("The CRL is signed with unknown or unsupported algorithm");
            
            if (CRLvalidationResult == CrlErrorNotSignedByCert)
                throw new CertValidationException("The CRL was not signed with the specified certificate");
            
            if (CRLvalidationResult == CrlErrorInvalidSignature)
                throw new CertValidationException("The signature is invalid. The CRL has been altered or broken.");
            
            if (CRLvalidationResult == CrlErrorUnsupportedVersion)
                throw new CertValidationException("The CRL version is not supported by SecureBlackbox.");
            
            if (CRLvalidationResult == CrlErrorUnrecognizedAlgorithm)
                throw new CertValidationException("The algorithm, used to sign the CRL, was not recognized.");
            
            if (CRLvalidationResult == CrlErrorNotReady)
                throw new CertValidationException("Certificate not specified or certificate algorithm doesn't correspond to CRL signature algorithm.");
            
            if (CRLvalidationResult == CrlErrorNoPrivateKey)
                throw new CertValidationException("Specified certificate doesn't have a private key, necessary to sign the CRL.");
            
            if (CRLvalidationResult == CrlErrorUnsupportedPublicKeyAlgorithm)
                throw new CertValidationException("The certificate utilizes unsupported public key algorithm.");
            
            if (CRLvalidationResult == CrlErrorBufferTooSmall)
                throw new CertValidationException("Specified buffer is too small to save the CRL to.");
            #endregion


            throw new CertValidationException("Other CRL exception thrown.");
        }
        #endregion
    }
}
