using System;
using System.Collections.Generic;

//ExtLibs - SecureBlackbox
using SBX509;
using SBCustomCertStorage;
using SBUtils;
using System.Security.Cryptography.X509Certificates;
using SecurePack;

namespace SecurePackLibrary.Signing
{
  /// <summary>
  /// Třída zajišťující hromadné podepisování a časová razítka souborů. Do třídy lze přidávat zdrojové 
  /// soubory, podepisovat je a razítkovat.
  /// </summary>
  public class MultipleSigning
  {
    #region event BooleanQuestion

    /// <summary>
    /// Delegate procedury, která dostane BooleanQuestionEventArgs jako vstupní parametr a odpověď 
    /// vrací v jeho vlastnosti Answer.
    /// </summary>
    /// <param name="sender">Odesílatal eventu</param>
    /// <param name="e">Data eventu.</param>
    public delegate void BooleanQuestionEventHandler(object sender, BooleanQuestionEventArgs e);

    /// <summary>
    /// Event, který informuje, že není dostupná časová značka NTP. 
    /// </summary>
    public event BooleanQuestionEventHandler NTPTimeNotAvailable;

    /// <summary>
    /// Event, který informuje, že není complete chain of certificates.
    /// </summary>
    public event BooleanQuestionEventHandler CertChainNotComplete;

    /// <summary>
    /// Handlers answer through e.Answer; with no subscriber Answer stays false and the caller
    /// treats it as a refusal.
    /// </summary>
    protected void EventNTPTimeNotAvailable(BooleanQuestionEventArgs e)
    {
      if (NTPTimeNotAvailable != null)
        NTPTimeNotAvailable(this, e);
    }

    /// <summary>
    /// With no subscriber the incomplete chain is refused and signing stops.
    /// </summary>
    protected void EventCertChainNotComplete(BooleanQuestionEventArgs e)
    {
      if (CertChainNotComplete != null)
        CertChainNotComplete(this, e);
    }
    #endregion

    #region event CACertsRequest

    /// <summary>
    /// Delegate procedury requestu na certifikační autority.
    /// </summary>
    /// <param name="sender">Odesílatal eventu - MultipleSigning.</param>
    /// <param name="e">Data eventu.</param>
    public delegate void CACertsRequestEventHandler(object sender, CACertsRequestEventArgs e);

    public class CACertsRequestEventArgs : EventArgs
    {
      protected TElCustomCertStorage storage;
      public TElCustomCertStorage Storage
      {
         get { return storage; }
         set { storage = value; }
      }

      /// <summary>
      /// Creates a memory storage on first use; clearBeforeAdd matters only when a storage already
      /// exists.
      /// </summary>
      public void AddCertsToStorage(TElX509Certificate[] certs, bool clearBeforeAdd)
      {
         // A null certs array throws in the foreach below.
         if (storage == null)
            storage = new TElMemoryCertStorage();
         else if (clearBeforeAdd)
            storage.Clear();

         foreach (TElX509Certificate cert in certs)
            storage.Add(cert, false);
      }
    }

    /// <summary>
    /// Event, který informuje, že je třeba nahrát CA certifikáty, které scházejí v certifikátu podepisujícího. 
    /// </summary>
    public event CACertsRequestEventHandler CACertsRequestAppeared;
    /// <summary>
    /// With no subscriber Storage stays null and SignAndTimestamp throws MultipleSigningException.
    /// </summary>
    protected void EventCACertsRequestAppeared(CACertsRequestEventArgs e)
    {
       if (CACertsRequestAppeared != null)
          CACertsRequestAppeared(this, e);
    }
    #endregion

    #region event ProgressChanged

    /// <summary>
    /// Delegate procedury jeat informující o změně stavu progressu hromadného podepisování a 
    /// časových razítek.
    /// </summary>
    /// <param name="sender">Odesílatal eventu - MultipleSigning.</param>
    /// <param name="e">Data eventu - typ MultipleSigningProgressEventArgs.</param>
    public delegate void MultipleSigningProgressEventHandler(object sender, MultipleSigningProgressEventArgs e);

    /// <summary>
    /// Event, který informuje o změně stavu progressu hromadného podepisování a časových razítek. 
    /// </summary>
    public event MultipleSigningProgressEventHandler ProgressChanged;
    protected void EventProgressChanged(MultipleSigningProgressEventArgs e)
    {
      if (ProgressChanged != null)
        ProgressChanged(this, e);
    }

    #endregion

    #region private definice

    //informace o podepisujícím
    /// <summary>
    /// CN podepisujícího JEDINÉ.
    /// </summary>
    protected string signerCN;
    /// <summary>
    /// Jednoznačný ID podepisující osoby.
    /// </summary>
    protected string userGuid;

    //společné informace pro podepisované soubory
    protected DateTime signingTime;
    /// <summary>
    /// Jak bylo získáno signingTime.
    /// </summary>
    protected TimeType timeType;
    /// <summary>
    /// Znázorňuje zda jsou všechny procedury bezproblémové. 
    /// </summary>
    protected bool isOverallOK = true;
    /// <summary>
    /// Zda se mají soubory převádět na PDF.
    /// </summary>
    protected bool convertToPDF;
    protected string description;
    /// <summary>
    /// Způsob převodu na PDF.
    /// </summary>
    protected PDFConversionType PDFConversionType;
    /// <summary>
    /// Podepisující certifikát, implicitně pro (S/MIME) všechny formáty kromě XML
    /// </summary>
    protected TElX509Certificate cert;
    /// <summary>
    /// Podepisující certifikát, implicitně pro XML formát
    /// </summary>
    protected X509Certificate2 cert2;
    /// <summary>
    /// Konfigurace důvěryhodného času signingTime (lokální čas, NTP atd.) a její serveru.
    /// </summary>
    protected TimeConfig timeSettings;
    /// <summary>
    /// Konfigurace XML podpisu.
    /// </summary>
    protected XmlSignatureConfig _XMLSignatureSettings;
    /// <summary>
    /// Konfigurace ZFO podpisu.
    /// </summary>
    protected ZfoSignatureConfig _ZFOSignatureSettings;
    /// <summary>
    /// Konfigurace obecné části podpisu.
    /// </summary>
    protected CommonSignatureConfig commonSignatureSettings;
    /// <summary>
    /// Konfigurace S/MIME podpisu.
    /// </summary>
    protected FileSignatureConfig signatureSettings;
    /// <summary>
    /// Konfigurace PDF podpisu.
    /// </summary>
    protected PDFSignatureConfig? _PDFSignatureSettings;
    /// <summary>
    /// Konfigurace časového razítka.
    /// </summary>
    protected TimestampConfig? timestampSettings;
    /// <summary>
    /// Kolekce zpráv vykonávajících hromadnou digitální značku a časové razítko. 
    /// </summary>
    protected List<FileToSignAndTimestamp> filesToSignAndTimestamp = new List<FileToSignAndTimestamp>();
    #endregion

    #region verejne definice

    #region get properties
    /// <summary>
    /// CN podepisujícího JEDINÉ.
    /// </summary>
    public string SignerCN
    {
      get
      {
        return this.signerCN;
      }
    }
    /// <summary>
    /// Jednoznačný ID podepisující osoby.
    /// </summary>
    public string UserGuid 
    {
      get 
      { 
        return userGuid; 
      } 
    }
    /// <summary>
    /// Čas podepsání
    /// </summary>
    public DateTime SigningTime
    {
      get
      {
        return this.signingTime;
      }
    }
    /// <summary>
    /// Lokální čas podepsání.
    /// </summary>
    public DateTime SigningLocalTime
    {
      get
      {
        return this.signingTime.ToLocalTime();
      }
    }
    /// <summary>
    /// Popis prováděné operace.
    /// </summary>
    public string Description
    {
      get
      {
        return this.description;
      }
    }
    /// <summary>
    /// Zda převod bude na PDF. Pokud se tak nestane, tak každý soubor v kolekci se bude podepisovat jako BIN.
    /// </summary>
    public bool ConvertToPDF
    {
      get
      {
        return this.convertToPDF;
      }
    }
    /// <summary>
    /// Jak bylo získáno signingTime.
    /// </summary>
    public TimeType TimeType
    {
      get
      {
        return this.timeType;
      }
    }
    /// <summary>
    /// Ověření, zda podpis všech souborů jako celek dopadl dobře.
    /// </summary>
    public bool IsOverallOK
    {
      get
      {
        return this.isOverallOK;
      }
    }
    /// <summary>
    /// Kolekce zpráv vykonávajících hromadnou digitální značku a časové razítko.
    /// </summary>
    public List<FileToSignAndTimestamp> FilesToSignAndTimestamp
    {
      get
      {
        return this.filesToSignAndTimestamp;
      }
    }
    #endregion

    #region konstruktory

    /// <summary>
    /// Konstruktor definující počáteční hodnoty pro další podepisování dokumentů a tedy je nutno
    /// vložit zvlášť kolekci filesToSignAndTimestamp souborů, které se mají podepsat.
    /// </summary>
    protected MultipleSigning(string signerCN, string userGuid, string description, bool convertToPDF, TElX509Certificate cert, X509Certificate2 cert2, TimeConfig timeSettings, XmlSignatureConfig XMLSignatureSettings, ZfoSignatureConfig ZFOSignatureSettings, CommonSignatureConfig commonSignatureSettings, FileSignatureConfig signatureSettings, PDFSignatureConfig? PDFSignatureSettings, TimestampConfig? timestampSettings, PDFConversionType PDFConversionType)
    {
      this.signerCN = signerCN;
      this.userGuid = userGuid;
      this.description = description;
      this.convertToPDF = convertToPDF;

      this.cert = cert;
      this.cert2 = cert2;
      this.timeSettings = timeSettings;
      this._XMLSignatureSettings = XMLSignatureSettings;
      this._ZFOSignatureSettings = ZFOSignatureSettings;
      this.commonSignatureSettings = commonSignatureSettings;
      this.signatureSettings = signatureSettings;
      this._PDFSignatureSettings = PDFSignatureSettings;
      this.timestampSettings = timestampSettings;
      this.PDFConversionType = PDFConversionType;
    }

    /// <summary>
    /// Konstruktor definující počáteční hodnoty pro další podepisování dokumentů ze souborů filesPaths.
    /// </summary>
    public MultipleSigning(string signerCN, string userGuid, string description, bool convertToPDF, string[] filesPaths, TElX509Certificate cert, X509Certificate2 cert2, TimeConfig timeSettings, XmlSignatureConfig XMLSignatureSettings, ZfoSignatureConfig ZFOSignatureSettings, CommonSignatureConfig commonSignatureSettings, FileSignatureConfig signatureSettings, PDFSignatureConfig PDFSignatureSettings, TimestampConfig? timestampSettings, PDFConversionType PDFConversionType)
      : this(signerCN, userGuid, description, convertToPDF, cert, cert2, timeSettings, XMLSignatureSettings, ZFOSignatureSettings, commonSignatureSettings, signatureSettings, PDFSignatureSettings, timestampSettings, PDFConversionType)
    {
      // Each file copies the same settings and certificates given to this constructor; signingTime
      // stays default until SignAndTimestamp runs.
      foreach (string path in filesPaths)
        this.filesToSignAndTimestamp.Add(new FileToSignAndTimestamp(path, convertToPDF, cert, cert2, commonSignatureSettings, XMLSignatureSettings, ZFOSignatureSettings, signatureSettings, PDFSignatureSettings, timestampSettings, PDFConversionType));
    }

    /// <summary>
    /// Konstruktor definující počáteční hodnoty pro podepisování dokumentů.
    /// </summary>
    public MultipleSigning(string signerCN, string userGuid, DateTime signingTime, string description, bool convertToPDF, TimeType timeType, FileToSignAndTimestamp[] filesToSignAndTimestamp, TElX509Certificate cert, X509Certificate2 cert2, TimeConfig timeSettings, XmlSignatureConfig XMLSignatureSettings, ZfoSignatureConfig ZFOSignatureSettings, CommonSignatureConfig commonSignatureSettings, FileSignatureConfig signatureSettings, PDFSignatureConfig? PDFSignatureSettings, TimestampConfig? timestampSettings, PDFConversionType PDFConversionType)
      : this(signerCN, userGuid, description, convertToPDF, cert, cert2, timeSettings, XMLSignatureSettings, ZFOSignatureSettings, commonSignatureSettings, signatureSettings, PDFSignatureSettings, timestampSettings, PDFConversionType)
    {
      // The given time and type are overwritten once SignAndTimestamp is called.
      this.signingTime = signingTime;
      this.timeType = timeType;
      this.filesToSignAndTimestamp.AddRange(filesToSignAndTimestamp);
    }

    #endregion

    #region funkce

    /// <summary>
    /// Funkce podepisuje a časově razítkuje všechny soubory v kolekci.
    /// </summary>
    /// <returns>False, pokud uživatel podepisování odmítl dokončit, jinak true.</returns>
    public bool SignAndTimestamp()
    {
      //T1:Pokud je nastaveno - includeCertChain
      TElX509Certificate[] certChain = null;
      // When the chain is requested, the handler is asked repeatedly until the storage it returns
      // yields at least one issuer; returning a null Storage ends the loop and leads to the
      // exception below.
      if (commonSignatureSettings.IncludeCertChain)
      {
        CACertsRequestEventArgs ceArgs;
        do
        {
          ceArgs = new CACertsRequestEventArgs();
          this.EventCACertsRequestAppeared(ceArgs);
          if (ceArgs.Storage == null)
            break;

          certChain = this.FindChainCerts(ceArgs.Storage);
        }
        while (certChain == null);

        if(ceArgs.Storage == null)
          throw new MultipleSigningException("K podepisujícímu certifikátu nebyly nalezeny žádné certifikáty certifikační autority.");

        // The chain is treated as complete only when its last certificate is self-signed;
        // otherwise the user decides through CertChainNotComplete, and a false Answer aborts the
        // whole batch before any file is touched.
        if (!certChain[certChain.Length - 1].SelfSigned)
        {
          BooleanQuestionEventArgs bqeArgs = new BooleanQuestionEventArgs();
          this.EventCertChainNotComplete(bqeArgs);
          if (!bqeArgs.Answer)
            return false;
        }
      }

      //stanovuje čas podepsání
      switch (timeSettings.TimeType)
      {
        case TimeType.LocalMachine:
          // signingTime is always kept in UTC; SigningLocalTime converts it back for display.
          this.signingTime = DateTime.Now.ToUniversalTime();
          this.timeType = TimeType.LocalMachine;
          break;
        case TimeType.NTP:
        // Any TimeType other than LocalMachine, including Timestamp, is resolved through NTP here.
        default:
          // If the NTP query fails, timeType drops to LocalMachine and the user is asked whether
          // to continue; signingTime then holds whatever GetDateTimeUTC wrote to the out
          // parameter.
          this.timeType = NTPClient.GetDateTimeUTC(out this.signingTime, timeSettings.NTPserverHostAddr) ? TimeType.NTP : TimeType.LocalMachine;
          if (this.timeType == TimeType.LocalMachine)
          {
            BooleanQuestionEventArgs bqeArgs = new BooleanQuestionEventArgs();
            this.EventNTPTimeNotAvailable(bqeArgs);
            if (!bqeArgs.Answer)
              return false;
          }
          break;
      }


      //průcvod přes kolekcí souborů k podepsání - podpis a timestamp
      int sum = filesToSignAndTimestamp.Count;
      int i = 0;
      // One signing time and one chain are shared by every file, so all signatures in a batch
      // carry the same time.
      foreach (FileToSignAndTimestamp item in filesToSignAndTimestamp)
      {
        // Progress is raised before each file with a zero-based index, so for 3 files the handler
        // sees 0, 1, 2 and never sees index 3.
        this.EventProgressChanged(new MultipleSigningProgressEventArgs(item.OriginalFileName, sum, i));
        try
        {
          item.SignAndTimestamp(signingTime, certChain);
          // a failure recorded only as a result code (no exception) also spoils the batch
          if (item.SigningResult != FileToSignAndTimestamp.SigningResultEnum.Ok || item.TimestampingResult > FileToSignAndTimestamp.TimestampingResultEnum.Ok)
            this.isOverallOK = false;
        }
        catch (FileToSignAndTimestampException ex) //výskyt potenciální chyby při podpisu
        {
          // A failing file does not stop the batch; it only clears isOverallOK, which never
          // returns to true for this instance.
          this.isOverallOK = false;
          ex.EventExceptionAppeared();
        }
        i++;
      }
      // True means the batch ran to the end, not that every file succeeded; check IsOverallOK for
      // that.
      return true;
    }

    /// <summary>
    /// Walks issuers upward from the signing certificate, so the array is ordered from the direct
    /// issuer toward the root; returns null when the storage holds no issuer of the signer.
    /// </summary>
    public TElX509Certificate[] FindChainCerts(TElCustomCertStorage storage)
    {
       int idx = -1;
       List<TElX509Certificate> certChain = null;
       TElX509Certificate issuer = cert;

       do
       {
          // A self-signed certificate in the storage can be returned as its own issuer, so the
          // loop depends on GetIssuerCertificate stopping at the root.
          idx = storage.GetIssuerCertificate(issuer);
          if (idx >= 0)
          {
             issuer = storage.get_Certificates(idx);

             if (certChain == null)
                certChain = new List<TElX509Certificate>(1);
             certChain.Add(issuer);
          }
       }
       while (idx >= 0);

       return certChain != null ? certChain.ToArray() : null;
    }
    #endregion

    #endregion
  }
}
