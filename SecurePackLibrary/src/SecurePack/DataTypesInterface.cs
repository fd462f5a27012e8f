using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;
using SecurePackLibrary;

namespace SecurePack
{
  #region CommonSignatureConfig
  /// <summary>
  /// Konfigurace obecné části podpisu.
  /// </summary>
  public struct CommonSignatureConfig
  {
    /// <summary>
    /// Zda se do podpisu zahrne i řetez certifikátů.
    /// </summary>
    public bool IncludeCertChain;

    /// <summary>
    /// Hašovací algoritmus.
    /// </summary>
    public HashAlgorithm HashAlgorithm;
  }
  #endregion

  #region ConnectionConfig
  /// <summary>
  /// Konfigurace připojení.
  /// </summary>
  public struct ConnectionConfig
  {
    /// <summary>
    /// Určuje jaké nastavení se použije pro připojení - ConnectionType.
    /// </summary>
    public ConnectionType ConnectionType;

    /// <summary>
    /// Pokud je uživatel nastavil vlastí nastavení proxy, tak zde lze nalézt adresu.
    /// </summary>
    public string CustomProxyURL;

    /// <summary>
    /// Nastavení připojení se proxy serverem. 
    /// </summary>
    public ProxySettings ProxySettings;

  }

  /// <summary>
  /// Výčet možností připojení.
  /// </summary>
  public enum ConnectionType
  {
    /// <summary>
    /// Načte nastavení ze systémového nastavení IE
    /// </summary>
    fromIE,
    /// <summary>
    /// Žádná proxy se nepoužije - nepřipojuje se do internetu - applikace je v tomto nastavení odpojena
    /// </summary>
    noProxy,
    /// <summary>
    /// Použijí se parametry v bloku Proxy
    /// </summary>
    customProxy
  }
  #endregion

  #region HashAlgorithm
  /// <summary>
  /// Hašovací algoritmy podpisu.
  /// </summary>
  public enum HashAlgorithm
  {
    /// <summary>
    /// SHA-256.
    /// </summary>
    SHA256,
    /// <summary>
    /// SHA-384.
    /// </summary>
    SHA384,
    /// <summary>
    /// SHA-512.
    /// </summary>
    SHA512,
    /// <summary>
    /// SHA-1.
    /// </summary>
    SHA1
  }
  #endregion

  #region IntegrationConfig
  /// <summary>
  /// Definuje informace o integraci do Windows.
  /// </summary>
  public struct IntegrationSettings
  {
    /// <summary>
    /// Zda se mají propojovat soubory.
    /// </summary>
    public bool IntegrateToWindows;

    /// <summary>
    /// Koncovky souborů, které mají být propojeny s programem.
    /// </summary>
    public string[] RegisteredFileExtensions;
  }
  #endregion

  #region LicenceType
  /// <summary>
  /// Typ licence.
  /// </summary>
  public enum LicenceType
  {
    /// <summary>
    /// Zkušební verze.
    /// </summary>
    Trial,
    /// <summary>
    /// Plná verze.
    /// </summary>
    Profi
  }
  #endregion

  #region MiscConfig
  /// <summary>
  /// Různé konfigurace.
  /// </summary>
  public struct MiscConfig
  {
    /// <summary>
    /// Zda-li se má aplikace spustit již při startu po spuštění systému Windows.
    /// </summary>
    public bool StartWithWindows;

    /// <summary>
    /// Zda se má spustit okno aplikace v maximalizovaném stavu.
    /// </summary>
    public bool StartMaximized;

    /// <summary>
    /// Zda se má kontrolovat nova verze na WWW při každém startu aplikace. 
    /// </summary>
    public bool CheckForNewVersionOnStartup;

    /// <summary>
    /// Jak a kde se má vyhledávat důvěryhodný čas.
    /// </summary>
    public TimeConfig TimeConfig;
  }
  #endregion

  #region PasswordSettingsStructure
  /// <summary>
  /// Strucktura definující nastavení autentifikace u proxy serveru.
  /// </summary>
  public struct ProxySettings
  {
    /// <summary>
    /// Typ autentifikace u proxy serveru. Pokud je nastaveno windows, tak se bere jméno a heslo uživatele který 
    /// přistupuje na PC.
    /// </summary>
    public AuthType AuthType;

    /// <summary>
    /// Jméno pro autentifikaci na proxy serveru.
    /// </summary>
    public string Name;

    /// <summary>
    /// Heslo pro autentifikaci na proxy serveru.
    /// </summary>
    public string Password;
  }

  /// <summary>
  /// Typ autentifikace.
  /// </summary>
  public enum AuthType
  {
    /// <summary>
    /// Použije se windows autentifikace z nalogovaného uživatele.
    /// </summary>
    windows,

    /// <summary>
    /// Bez autentifikace.
    /// </summary>
    none,

    /// <summary>
    /// Použije se vlastní nastavení.
    /// </summary>
    custom
  }

  /// <summary>
  /// Typ autentifikace.
  /// </summary>
  public enum AuthentificationMode
  {
    /// <summary>
    /// Autentifikace uživatele je pomocí jména a hesla. Implicitní je první možnost.
    /// </summary>
    nameAndPassword,

    /// <summary>
    /// Autentifikace uživatele je pomocí certifikátu.
    /// </summary>
    certificate,

    /// <summary>
    /// Bez autentifikace.
    /// </summary>
    none
  }
  #endregion

  #region PDFConversionType
  /// <summary>
  /// Definice jak budou probíhat převody, ze souboru MSOffice na PDF.
  /// </summary>
  public enum PDFConversionType
  {
    /// <summary>
    /// Soubory nejsou automaticky konvertovány z MS Office  formátu na PDF.
    /// </summary>
    [Description("Žádná")]
    None,

    /// <summary>
    /// Konvertor je PDF Creator.
    /// </summary>
    [Description("PDFCreator")]
    PDFCreator,

    /// <summary>
    /// Kontvertor je MS Office 2007 Add-in: Microsoft Office Save as PDF or XPS.
    /// </summary>
    [Description("MS Office 2007 Add-in")]
    MSOffice2007,
    
    /// <summary>
    /// Konvertor je OpenOffice.
    /// </summary>
    [Description("OpenOffice.org")]
    OpenOffice,
  }
  #endregion

  #region PDFSignatureConfig
  /// <summary>
  /// Konfigurace PDF podpisu.
  /// </summary>
  public struct PDFSignatureConfig
  {
    /// <summary>
    /// Definuje typ podpisu.
    /// </summary>
    public PDFSignatureType PDFSignatureType;
    /// <summary>
    /// Důvod podpisu.
    /// </summary>
    public string SignatureReason;
    /// <summary>
    /// Zda povolit změny vyplnění formulářů v PDF po podpisu.
    /// </summary>
    public bool AllowFillInForms;
    /// <summary>
    /// Zda povolit umožnit komentáře v PDF po podpisu.
    /// </summary>
    public bool AllowComment;
    /// <summary>
    /// Vnitřní podpis
    /// </summary>
    public bool InnerSignature;
    /// <summary>
    /// Zda ukládat podepsaný dokument v PDF.
    /// </summary>
    public bool SaveSignedPDF;
    /// <summary>
    /// Pokud je viditelný podpis - nastavení umístění.
    /// </summary>
    public PDFWidgetSettings WidgetSettings;
  }

  /// <summary>
  /// Definuje typ PDF podpisu.
  /// </summary>
  public enum PDFSignatureType
  {
    /// <summary>
    /// Neviditelný podpis.
    /// </summary>
    [Description("Neviditelný podpis")]
    Invisible,
    /// <summary>
    /// Viditelný podpis.
    /// </summary>
    [Description("Viditelný podpis")]
    Visible,
    /// <summary>
    /// MDP podpis, nelze kombinovat s viditelným podpisem.
    /// </summary>
    [Description("Certifikační podpis (MDP)")]
    MDP
  }

  /// <summary>
  /// Definuje nstavení grafického znázornění PDF podpisu.
  /// </summary>
  public struct PDFWidgetSettings
  {
    /// <summary>
    /// Zda umístit widget na první stranu, jinak na poslední.
    /// </summary>
    public bool WidgetOnFirstPageNotLastPage;
    /// <summary>
    /// Zda používat umístění widgetu pomocí souřadnic.
    /// </summary>
    public bool UseCoordinatesNotPagePos;
    /// <summary>
    /// zda widget umístit nahoře není dole.
    /// </summary>
    public bool UpperPagePosNotLower;
    /// <summary>
    /// Zda widget umístit vlevo není vpravo.
    /// </summary>
    public bool LeftPagePosNotRight;
    /// <summary>
    /// Používá se pokud je UseCoordinatesNotPagePos - zadávají se souřadnice ve formě X,Y.
    /// </summary>
    public int CoorX;
    /// <summary>
    /// Používá se pokud je UseCoordinatesNotPagePos - zadávají se souřadnice ve formě X,Y.
    /// </summary>
    public int CoorY;
  }
  #endregion

  #region SignerCertConfig
  /// <summary>
    /// Konfigurace certifikátu, kterým budou dokumenty podepisovány.
    /// </summary>
  public struct SignerCertConfig
  {
    /// <summary>
    /// Aktuálně vybraný certifikát jako podepisující certifikát.
    /// </summary>
    public string CurrentCertThumbprint;

    /// <summary>
    /// Uživatelem otevírané certifikáty do seznamu, které jsou dostupné k podepisování.
    /// </summary>
    public List<String> UsedCertThumbprints;
  }
  #endregion

  #region TimeConfig
  /// <summary>
  /// Konfigurace získání času podepsání.
  /// </summary>
  public struct TimeConfig
  {
    /// <summary>
    /// Zpusob ziskani casu.
    /// </summary>
    public TimeType TimeType;

    /// <summary>
    /// Adresa serveru NTP.
    /// </summary>
    public string NTPserverHostAddr;
  }

  /// <summary>
  /// Definuje jak má být zjišťován a pracováno s časem.
  /// </summary>
  public enum TimeType
  {
    /// <summary>
    /// Použije se lokálně nastavený čas z operačního systému Windows.
    /// </summary>
    [Description("Čas z lokálního počítače")]
    LocalMachine,
    /// <summary>
    /// Použije se čas z NTP serveru.
    /// </summary>
    [Description("Čas z NTP serveru")]
    NTP,
    /// <summary>
    /// Časová authorita TSP
    /// </summary>
    [Description("Čas od služby časové autority")]
    Timestamp
  }
  #endregion

  #region TmsCertConfig
  /// <summary>
  /// Konfgurace pro komunikaci se serverem TSP.
  /// </summary>
  public struct TmsCertConfig
  {
    /// <summary>
    /// Odkud získat parametry - z úložiště nebo ze souboru.
    /// </summary>
    public CertSource CertSource;

    /// <summary>
    /// Otisk použitého certifikátu (pouze u CertSource = CertSource.store).
    /// </summary>
    public string CertThumbprint;

    /// <summary>
    /// Soubor s certifikátem (pouze u CertSource = CertSource.file).
    /// </summary>
    public string CertFileName;

    /// <summary>
    /// Heslo pro přístup k privátnímu klíči u souboru (pouze u CertSource = CertSource.file).
    /// </summary>
    public string CertFilePassword;
  }

  /// <summary>
  /// Odkud brát certifikát pro SSL pro TSA.
  /// </summary>
  public enum CertSource
  {
    /// <summary>
    /// Úložiště certifikátů.
    /// </summary>
    store,
    /// <summary>
    /// Soubor na disku.
    /// </summary>
    file
  }

  #endregion

  #region Xml/ZfoSignatureConfig
  /// <summary>
  /// Konfigurace XML podpisu.
  /// </summary>
  public struct XmlSignatureConfig
  {
    /// <summary>
    /// Vnitřní podpis.
    /// </summary>
    public bool InnerSignature;
  }

  /// <summary>
  /// Konfigurace podpisu formátu ZFO.
  /// </summary>
  public struct ZfoSignatureConfig
  {
    /// <summary>
    /// Vnitřní podpis.
    /// </summary>
    public bool InnerSignature;
  }
  #endregion

}
