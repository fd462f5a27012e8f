namespace AutorizovanaKonverze.Database
{
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Linq;
  using System.Text;
  using System.Xml;
  using System.Xml.Linq;
  using System.Xml.Serialization;

  using AutorizovanaKonverze.Global;
  using static AutorizovanaKonverze.Global.Constants;
  using AutorizovanaKonverze.Global.Service;
  using AutorizovanaKonverze.Global.Utils;

  /// <summary>
  /// Trida obsahujici metody pro pristup k databazi.
  /// </summary>
  public static class DatabaseOperation
  {
    private static string _defaultFolderEL;
    private static string _defaultFolderLE;

    private static string _czechpointUrl;
    private static string _czechpointCheckUrl;

    #region Konverze

    /// <summary>
    /// Vraci seznam vsech konverzi daneho typu
    /// </summary>
    /// <param name="Type">Typ konverzi (EL/LE)</param>
    /// <returns>Seznam konverzi</returns>
    public static List<GridViewConversionInformations> GetConversions(eConversionType Type)
    {
      using (var db = new DB(Paths.GetConnectionString()))
      {
        var result = (from c in db.Konverze1
                      where c.IdTypKonverze == (int)Type
                      orderby c.PoradoveCislo
                      select new GridViewConversionInformations
                      {
                        idKonverze = c.IdKonverze,
                        poradoveCislo = c.PoradoveCislo,
                        organizacniJednotka = c.OrganizacniJednotka,
                        datumKonverze = c.DatumKonverze,
                        vstupniDokument = c.VstupniDokument,
                        datumSepsani = c.DatumVstupnihoDokumentu,
                        uzivatel = c.LoginUzivatel.Jmeno,
                        poznamka = c.Poznamka
                      }).ToList();

        return result;
      }
    }

    /// <summary>
    /// Metoda vrátí informace o konverzi s daným id.
    /// </summary>
    /// <param name="ConversionID">Id konverze</param>
    /// <returns>Konverze</returns>
    public static Konverze1 GetConversion(int ConversionID)
    {
      var db = new DB(Paths.GetConnectionString());
      var conversion = (from a in db.Konverze1
                        where a.IdKonverze == ConversionID
                        select a).FirstOrDefault();
      return conversion;
    }

    /// <summary>
    /// Metoda vrací jedinečný identifikátor z evidence.
    /// </summary>
    /// <param name="ConversionID">Id konverze</param>
    /// <returns>GUID konverze</returns>
    public static string GetGuidByConversionID(int ConversionID)
    {
      using (var db = new DB(Paths.GetConnectionString()))
      {
        return (from c in db.Konverze1
                where c.IdKonverze == ConversionID
                select c).FirstOrDefault().VysledekKonverze.GUID;
      }
    }

    /// <summary>
    /// Ulozi konverzi (LE/EL) do databaze
    /// </summary>
    /// <param name="_type">Typ konverze</param>
    /// <param name="_info">Informace o konverzi</param>
    /// <param name="_login">Login uzivatele</param>
    /// <param name="_file">Informace o souboru (datum sepsani, organizacni jednotka, poznamka, identifikator z evidence)</param>
    /// <param name="dolozka">Dolozka konverze</param>
    /// <param name="dolozkaHTML">Dolozka konverze v HTML formatu</param>
    /// <param name="evidence">Evidencni informace</param>
    /// <param name="error">Pokud nastane chyba (navratova hodnota metody je false), obsahuje tento parametr chybove hlaseni</param>
    /// <returns>true, pokud se konverze uspesne zapise do databaze; false pri chybe</returns>
    public static bool SaveConversion(eConversionType _type, ConversionInfo _info, string _login, cFileInfo _file, string dolozka, string dolozkaHTML, string evidence, out string error)
    {
      error = null;
      Konverze1 novaKonverze;
      using (DB db = new DB(Paths.GetConnectionString()))
      {
        novaKonverze = new Konverze1();
        novaKonverze.DatumKonverze = _info.Evidence.Datum_provedeni_konverze;
        novaKonverze.DatumVstupnihoDokumentu = _file.SignitureDate;
        if (_type == eConversionType.EL)
          novaKonverze.IdTypKonverze = (from a in db.Enum_TypKonverze where a.Typ == ("EL") select a.IdTypKonverze).First();
        else
          novaKonverze.IdTypKonverze = (from a in db.Enum_TypKonverze where a.Typ == ("LE") select a.IdTypKonverze).First();
        if (_info.Evidence.Osvobozeno == "ANO")
          novaKonverze.IdTypPoplatku = (from a in db.Enum_TypPoplatku where a.Poplatek == "Osvobozeno" select a.IdTypPoplatku).First();
        else
          novaKonverze.IdTypPoplatku = (from a in db.Enum_TypPoplatku where a.Poplatek == "Poplatek" select a.IdTypPoplatku).First();

        var user = GetUser(_login);
        novaKonverze.Login = user.Login;
        novaKonverze.Uzivatel = user.Jmeno;
        novaKonverze.OrganizacniJednotka = _file.OU;
        novaKonverze.Poplatek = Convert.ToDouble(_info.Evidence.Spravni_poplatek);
        novaKonverze.PoradoveCislo = Convert.ToInt32(_info.Dolozka.Poradove_cislo);
        novaKonverze.VstupniDokument = _info.DetailSouboru.FileName;
        novaKonverze.IdZadatel = null;
        novaKonverze.Poznamka = _file.note;
        var vysledek = new VysledekKonverze
        {
          Dolozka = dolozka,
          Dolozka_HTML = dolozkaHTML,
          Evidence = evidence,
          GUID = _file.registerGuid
        };
        novaKonverze.VysledekKonverze = vysledek;
        db.Konverze1.InsertOnSubmit(novaKonverze);
        try
        {
          db.SubmitChanges();
          return true;
        }
        catch (Exception e)
        {
          error = e.Message;
          return false;
        }
      }
    }
    #endregion

    #region Globalni nastaveni

    /// <summary>
    /// Metoda nahraje globalni nastaveni konverze z databaze.
    /// </summary>
    /// <returns>Globalni nastaveni konverze</returns>
    public static ConversionGlobalSettingsXml LoadConversionGlobalSettings()
    {
      string settingsFromDb = LoadSettingsFromDb(SettingsDbId.globalConversionInfo);
      if (settingsFromDb == null)
        return null;

      return (ConversionGlobalSettingsXml)DeserializeSettings(typeof(ConversionGlobalSettingsXml), settingsFromDb);
    }

    /// <summary>
    /// Metoda nahraje uzivatelske nastaveni konverze z databaze.
    /// </summary>
    /// <returns>Uzivatelske nastaveni konverze</returns>
    public static ConversionInfo LoadConversionSettings()
    {
      string settingsFromDb = LoadSettingsFromDb(SettingsDbId.conversionInfo);
      if (settingsFromDb == null)
        return null;

      return (ConversionInfo)DeserializeSettings(typeof(ConversionInfo), settingsFromDb);
    }

    /// <summary>
    /// Metoda nahraje nastaveni konverze z databaze.
    /// </summary>
    /// <param name="dbId">Id nastaveni v databazi</param>
    /// <returns>Nastaveni konverze</returns>
    private static string LoadSettingsFromDb(int dbId)
    {
      using (var db = new DB(Paths.GetConnectionString()))
      {
        var settingsFromDb = from s in db.GlobalniNastaveni
                             where s.IdGlobalniNastaveni == dbId
                             select s.Xml;

        if (settingsFromDb.Count() == 0)
          return null;

        return settingsFromDb.FirstOrDefault().ToString();
      }
    }

    /// <summary>
    /// Metoda deserializuje nastaveni konverze z databaze.
    /// </summary>
    /// <param name="type">Typ, na ktery chceme deserializovat</param>
    /// <param name="settingsFromDb">Nastaveni konverze nacitane z databaze</param>
    /// <returns>Nastaveni na vstupu deserializovane</returns>
    private static object DeserializeSettings(Type type, string settingsFromDb)
    {
      var serializer = new XmlSerializer(type);
      object deserializedSettings = new Object();

      using (var memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(settingsFromDb)))
      {
        try
        {
          deserializedSettings = serializer.Deserialize(memoryStream);
        }
        catch (Exception exc)
        {
          exc.ToString();
        }
      }

      return deserializedSettings;
    }

    /// <summary>
    /// Uloží globalni nastaveni konverze do databaze.
    /// </summary>
    /// <param name="settings">Globalni nastaveni konverze</param>
    public static void SaveConversionGlobalSettings(ConversionGlobalSettingsXml settings)
    {
      string settingsXml = SerializeSettings(typeof(ConversionGlobalSettingsXml), settings);
      SaveSettingsToDb(settingsXml, SettingsDbId.globalConversionInfo);
    }

    /// <summary>
    /// Uloží nastaveni konverze do databaze.
    /// </summary>
    /// <param name="conversionInfo">Nastaveni konverze</param>
    public static void SaveConversionSettings(ConversionInfo conversionInfo)
    {
      string settingsXml = SerializeSettings(typeof(ConversionInfo), conversionInfo);
      SaveSettingsToDb(settingsXml, SettingsDbId.conversionInfo);
    }

    /// <summary>
    /// Metoda serializuje nastaveni konverze do XML.
    /// </summary>
    /// <param name="type">Typ, na ktery chceme serializovat</param>
    /// <param name="settings">Nastaveni ktera chceme serializovat</param>
    private static string SerializeSettings(Type type, object settings)
    {
      var serializer = new XmlSerializer(type);
      XDocument document = new XDocument();
      XmlWriter writer = document.CreateWriter();

      try
      {
        serializer.Serialize(writer, settings);
      }
      catch (Exception exc)
      {
        exc.ToString();
      }

      writer.Close();

      return document.Root.ToString();

    }

    /// <summary>
    /// Metoda ulozi nastaveni konverze do databaze.
    /// </summary>
    /// <param name="settingsXml">Nastaveni konverze</param>
    /// <param name="dbId">Id nastaveni v databazi</param>
    private static void SaveSettingsToDb(string settingsXml, int dbId)
    {
      using (var db = new DB(Paths.GetConnectionString()))
      {
        var settingsElement = from c in db.GlobalniNastaveni
                              where c.IdGlobalniNastaveni == dbId
                              select c;

        if (settingsElement.Count() == 0)
        {
          var settingsInDb = new GlobalniNastaveni();
          settingsInDb.IdGlobalniNastaveni = dbId;
          settingsInDb.Xml = settingsXml;
          db.GlobalniNastaveni.InsertOnSubmit(settingsInDb);
        }
        else
        {
          var settingsInDb = (from c in db.GlobalniNastaveni
                              where c.IdGlobalniNastaveni == dbId
                              select c).FirstOrDefault();
          settingsInDb.Xml = settingsXml;
        }

        db.SubmitChanges();
      }
    }

    /// <summary>
    /// Metoda vrati defaultni slozku pro konverze elektronickych dokumentu na listinne.
    /// </summary>
    /// <returns>Cestu k defaultni slozce</returns>
    public static string GetDefaultFolderEL()
    {
      if (_defaultFolderEL == null)
      {
        ConversionGlobalSettingsXml globalSettings = DatabaseOperation.LoadConversionGlobalSettings();
        _defaultFolderEL = globalSettings == null ? null : globalSettings.conversionELdefaultFolder;
      }

      return _defaultFolderEL;
    }

    /// <summary>
    /// Metoda vrati defaultni slozku pro konverze listinnych dokumentu na elektronicke.
    /// </summary>
    /// <returns>Cestu k defaultni slozce</returns>
    public static string GetDefaultFolderLE()
    {
      if (_defaultFolderLE == null)
      {
        ConversionGlobalSettingsXml globalSettings = DatabaseOperation.LoadConversionGlobalSettings();
        _defaultFolderLE = globalSettings == null ? null : globalSettings.conversionLEdefaultFolder;
      }

      return _defaultFolderLE;
    }

    /// <summary>
    /// Vymaze zakesovane hodnoty defaultnich slozek pro konverze.
    /// </summary>
    private static void ResetDefaultFolders()
    {
      _defaultFolderEL = null;
      _defaultFolderLE = null;
    }

    /// <summary>
    /// Metoda vrati Czechpoint url od poskytovatele sluzeb.
    /// </summary>
    /// <returns>Czechpoint url</returns>
    public static string GetCzechpointUrl()
    {
      if (_czechpointUrl == null)
      {
        ConversionGlobalSettingsXml globalSettings = DatabaseOperation.LoadConversionGlobalSettings();
        _czechpointUrl = globalSettings == null ? null : globalSettings.serviceUrl;
      }

      return _czechpointUrl;
    }

    /// <summary>
    /// Vymaze zakesovanou Czechpoint url od poskytovatele.
    /// </summary>
    private static void ResetCzechPointUrl()
    {
      _czechpointUrl = null;
    }

    /// <summary>
    /// Metoda vrati Czechpoint url pro testovani od poskytovatele sluzeb.
    /// </summary>
    /// <returns>Czechpoint testovaci url</returns>
    public static string GetCzechpointCheckUrl()
    {
      if (_czechpointCheckUrl == null)
      {
        ConversionGlobalSettingsXml globalSettings = DatabaseOperation.LoadConversionGlobalSettings();
        _czechpointCheckUrl = globalSettings == null ? null : globalSettings.checkUrl;
      }

      return _czechpointCheckUrl;
    }

    /// <summary>
    /// Vymaze zakesovanou testovaci Czechpoint url od poskytovatele.
    /// </summary>
    private static void ResetCzechpointCheckUrl()
    {
      _czechpointCheckUrl = null;
    }

    /// <summary>
    /// Vymaze zakesovana nastaveni.
    /// </summary>
    public static void ResetCachedSettings()
    {
      ResetCzechpointCheckUrl();
      ResetCzechPointUrl();
      ResetDefaultFolders();
    }

    #endregion

    #region Uzivatele

    /// <summary>
    /// Metoda vrati informace o uzivateli s danym loginem.
    /// </summary>
    /// <param name="login">Login uzivatele</param>
    /// <returns>Uzivatel</returns>
    public static Uzivatel GetUser(string login)
    {
      var db = new DB(Paths.GetConnectionString());
      var user = (from u in db.Uzivatel
                  where u.Login.Equals(login)
                  select u).FirstOrDefault();
      return user;
    }

    /// <summary>
    /// Metoda ulozi nastaveni uzivatele do databaze.
    /// </summary>
    /// <param name="login">Login uzivatele</param>
    /// <param name="czechpointLogin">Prihlasovaci jmeno do Czechpointu</param>
    /// <param name="password">Prihlasovaci heslo do Czechpointu</param>
    public static void SaveCzechpointSettings(string login, string czechpointLogin, string password)
    {
      var db = new DB(Paths.GetConnectionString());
      var user = (from u in db.Uzivatel
                  where u.Login.Equals(login)
                  select u).FirstOrDefault();

      user.CzechpointHeslo = password;
      user.CzechpointLogin = czechpointLogin;
      db.SubmitChanges();
    }

    public static void DeleteUser(string deletedUserLogin)
    {
      using (DB db = new DB(Paths.GetConnectionString()))
      {
        Uzivatel user = db.Uzivatel.First(u => u.Login.Equals(deletedUserLogin));
        if (user.KomercniCertifikat != null)
        {
          string userThumbprint = user.KomercniCertifikat.Otisk;
          string userPath = user.KomercniCertifikat.Umisteni;
          if (db.Uzivatel.Where
              (u => !u.Login.Equals(deletedUserLogin)
                && u.KomercniCertifikat.Otisk.Equals(userThumbprint)
                && Object.Equals(u.KomercniCertifikat.Umisteni, userPath)).Count() == 0)
          {
            db.KomercniCertifikat.DeleteOnSubmit(db.KomercniCertifikat.Where
              (c => c.Otisk.Equals(userThumbprint) && Object.Equals(c.Umisteni, userPath)).First());
          }
        }
        if (user.KvalifikovanyCertifikat != null)
        {
          string userThumbprint = user.KvalifikovanyCertifikat.Otisk;
          string userPath = user.KvalifikovanyCertifikat.Umisteni;
          if (db.Uzivatel.Where
              (u => !u.Login.Equals(deletedUserLogin)
                && u.KvalifikovanyCertifikat.Otisk.Equals(userThumbprint)
                && Object.Equals(u.KvalifikovanyCertifikat.Umisteni, userPath)).Count() == 0)
          {
            db.KvalifikovanyCertifikat.DeleteOnSubmit(db.KvalifikovanyCertifikat.Where
              (c => c.Otisk.Equals(userThumbprint) && Object.Equals(c.Umisteni, userPath)).First());
          }
        }
        db.Uzivatel.DeleteOnSubmit(user);
        db.SubmitChanges();
      }
    }

    /// <summary>
    /// Metoda, ktera zkontroluje jestli je uzivatel v databazi. Pokud neni, tak prida. 
    /// Pokud je, tak porovna zda se jmeno uzivatele shoduje.
    /// </summary>
    /// <param name="login">Login uzivatele</param>
    /// <param name="fullName">Cele uzivatelske jmeno</param>
    /// <returns>true, pokud je v poradku; false v pripade chyby</returns>
    public static bool SynchroniseUser(string login, string fullName)
    {
      Uzivatel userFromDB = GetUser(login);

      if (userFromDB == null)
      {
        return AddUser(login, fullName);
      }

      if (userFromDB.Jmeno == fullName)
      {
        return true;
      }
      else
      {
        return UpdateUser(login, fullName);
      }
    }

    /// <summary>
    /// Prida noveho uzivatele do databaze.
    /// </summary>
    /// <param name="login">Login uzivatele</param>
    /// <param name="fullName">Cele uzivatelske jmeno</param>
    /// <returns>true, pokud je v poradku; false v pripade chyby</returns>
    private static bool AddUser(string login, string fullName)
    {
      using (var db = new DB(Paths.GetConnectionString()))
      {
        var newUser = CreateDefaultUser();
        newUser.Login = login;
        newUser.Jmeno = fullName;
        newUser.Role = (int)eRoles.ModeratorOnlyWithCertificate;
        db.Uzivatel.InsertOnSubmit(newUser);
        try
        {
          db.SubmitChanges();
        }
        catch (Exception)
        {
          return false;
        }
      }

      return true;
    }

    /// <summary>
    /// Aktualizuje uzivatelske jmeno.
    /// </summary>
    /// <param name="login">Login uzivatele</param>
    /// <param name="fullName">Cele uzivatelske jmeno</param>
    /// <returns>true, pokud je v poradku; false v pripade chyby</returns>
    private static bool UpdateUser(string login, string fullName)
    {
      using (var db = new DB(Paths.GetConnectionString()))
      {
        var user = (from u in db.Uzivatel
                    where u.Login.Equals(login)
                    select u).First();
        user.Jmeno = fullName;
        try
        {
          db.SubmitChanges();
        }
        catch
        {
          return false;
        }
      }

      return true;
    }

    /// <summary>
    /// Prida komercni certifikat.
    /// </summary>
    /// <param name="login">Login uzivatele</param>
    /// <param name="thumbprint">Otisk certifikatu</param>
    /// <param name="path">Umisteni certifikatu (null, pokud je v ulozisti klice)</param>
    /// <param name="password">Heslo certifikatu (muze byt null—v tom pripade je v ulozisti)</param>
    public static void AddCommercialCertificate(string login, string thumbprint, string path, string password)
    {
      using (DB db = new DB(Paths.GetConnectionString()))
      {
        if (db.Uzivatel.First(u => u.Login.Equals(login)).KomercniCertifikat != null)
        {
          string userThumbprint = db.Uzivatel.First(u => u.Login.Equals(login)).KomercniCertifikat.Otisk;
          string userPath = db.Uzivatel.First(u => u.Login.Equals(login)).KomercniCertifikat.Umisteni;

          // pokud je jiz uzivatel ma prirazen, nic se nedela
          if (userThumbprint == thumbprint && userPath == path)
            return;

          // pokud ma uzivatel jiny certifikat, nez ktery preje, smaze se z tabulky jestli na nem nen nikdo dalsi zavisly
          if (db.Uzivatel.First(u => u.Login.Equals(login)).KomercniCertifikat != null)
          {
            if (db.Uzivatel.Where
                 (u => !u.Login.Equals(login)
                   && u.KomercniCertifikat.Otisk.Equals(userThumbprint)
                   && Object.Equals(u.KomercniCertifikat.Umisteni, userPath)).Count() == 0)
            {
              db.KomercniCertifikat.DeleteOnSubmit(db.KomercniCertifikat.Where
                (c => c.Otisk.Equals(userThumbprint) && Object.Equals(c.Umisteni, userPath)).First());
            }
          }
        }

        // pokud jiz neni v tabulce s certifikaty prida se
        if (db.KomercniCertifikat.Where(c => c.Otisk.Equals(thumbprint) && Object.Equals(c.Umisteni, path)).Count() == 0)
        {
          KomercniCertifikat newCertificate = CreateAddedCommercialCertificate(thumbprint, path, password);
          db.KomercniCertifikat.InsertOnSubmit(newCertificate);
          db.Uzivatel.First(u => u.Login.Equals(login)).KomercniCertifikat = newCertificate;
        }
        else
        {
          db.Uzivatel.First(u => u.Login.Equals(login)).KomercniCertifikat =
            db.KomercniCertifikat.Where(c => c.Otisk.Equals(thumbprint) && Object.Equals(c.Umisteni, path)).First();
        }

        db.SubmitChanges();
      }
    }

    /// <summary>
    /// Prida kvalifikovany certifikat.
    /// </summary>
    /// <param name="login">Login uzivatele</param>
    /// <param name="thumbprint">Otisk certifikatu</param>
    /// <param name="path">Umisteni certifikatu (null, pokud je v ulozisti klice)</param>
    /// <param name="password">Heslo certifikatu (muze byt null—v tom pripade je v ulozisti)</param>
    public static void AddQualifiedCertificate(string login, string thumbprint, string path, string password)
    {
      using (DB db = new DB(Paths.GetConnectionString()))
      {
        Uzivatel user = db.Uzivatel.First(u => u.Login.Equals(login));

        if (user.KvalifikovanyCertifikat != null)
        {
          string userThumbprint = user.KvalifikovanyCertifikat.Otisk;
          string userPath = user.KvalifikovanyCertifikat.Umisteni;

          // pokud je jiz uzivatel ma prirazen, nic se nedela
          if (userThumbprint == thumbprint && userPath == path)
            return;

          // pokud ma uzivatel jiny certifikat, nez ktery preje, smaze se z tabulky jestli na nem nen nikdo dalsi zavisly
          if (user.KvalifikovanyCertifikat != null)
          {
            if (db.Uzivatel.Where
                 (u => !u.Login.Equals(login)
                   && u.KvalifikovanyCertifikat.Otisk.Equals(userThumbprint)
                   && Object.Equals(u.KvalifikovanyCertifikat.Umisteni, userPath)).Count() == 0)
            {
              db.KvalifikovanyCertifikat.DeleteOnSubmit(db.KvalifikovanyCertifikat.Where
                (c => c.Otisk.Equals(userThumbprint) && Object.Equals(c.Umisteni, userPath)).First());
            }
          }
        }

        // pokud jiz neni v tabulce s certifikaty prida se
        if (db.KvalifikovanyCertifikat.Where(c => c.Otisk.Equals(thumbprint) && Object.Equals(c.Umisteni, path)).Count() == 0)
        {
          KvalifikovanyCertifikat newCertificate = CreateAddedQualifiedCertificate(thumbprint, path, password);
          db.KvalifikovanyCertifikat.InsertOnSubmit(newCertificate);
          user.KvalifikovanyCertifikat = newCertificate;
        }
        else
        {
          user.KvalifikovanyCertifikat =
            db.KvalifikovanyCertifikat.Where(c => c.Otisk.Equals(thumbprint) && Object.Equals(c.Umisteni, path)).First();
        }

        db.SubmitChanges();
      }
    }

    /// <summary>
    /// Metoda vytvori instanci komercniho certifikatu na zaklade zadanych parametru
    /// </summary>
    /// <param name="thumbprint">Otisk certifikatu</param>
    /// <param name="path">Umisteni certifikatu (null, pokud je v ulozisti klice)</param>
    /// <param name="password">Heslo certifikatu (muze byt null—v tom pripade je v ulozisti)</param>
    /// <returns>Vysledny certifikat</returns>
    private static KomercniCertifikat CreateAddedCommercialCertificate(string thumbprint, string path, string password)
    {
      if (path == null)
        return CreateAddedCommercialCertificateFromStore(thumbprint);
      else
        return CreateAddedCommercialCertificateFromFile(thumbprint, path, password);
    }

    /// <summary>
    /// Metoda vytvori instanci komercniho certifikatu certifikatu umisteneho v ulozisti klicu Windows.
    /// </summary>
    /// <param name="thumbprint">Otisk certifikatu</param>
    /// <returns>Vysledny certifikat</returns>
    private static KomercniCertifikat CreateAddedCommercialCertificateFromStore(string thumbprint)
    {
      CertUtils.GetX509CertificateFromStore(thumbprint);

      return new KomercniCertifikat
             {
               IdStavCertifikatu = 1,
               Umisteni = null,
               Heslo = null,
               Otisk = thumbprint,
             };
    }

    /// <summary>
    /// Metoda vytvori instanci komercniho certifikatu certifikatu umisteneho v souboru.
    /// </summary>
    /// <param name="thumbprint">Otisk certifikatu</param>
    /// <param name="path">Umisteni certifikatu</param>
    /// <param name="password">Heslo k certifikatu</param>
    /// <returns>Vysledny certifikat</returns>
    private static KomercniCertifikat CreateAddedCommercialCertificateFromFile(string thumbprint, string path, string password)
    {
      return new KomercniCertifikat
            {
              IdStavCertifikatu = 1,
              Umisteni = path,
              Heslo = password,
              Otisk = thumbprint,
            };
    }

    /// <summary>
    /// Metoda vytvori instanci kvalifikovaneho certifikatu na zaklade zadanych parametru
    /// </summary>
    /// <param name="thumbprint">Otisk certifikatu</param>
    /// <param name="path">Umisteni certifikatu (null, pokud je v ulozisti klice)</param>
    /// <param name="password">Heslo certifikatu (muze byt null—v tom pripade je v ulozisti)</param>
    /// <returns>Vysledny certifikat</returns>
    private static KvalifikovanyCertifikat CreateAddedQualifiedCertificate(string thumbprint, string path, string password)
    {
      if (path == null)
        return CreateAddedQualifiedCertificateFromStore(thumbprint);
      else
        return CreateAddedQualifiedCertificateFromFile(thumbprint, path, password);
    }

    /// <summary>
    /// Metoda vytvori instanci kvalifikovaneho certifikatu certifikatu umisteneho v ulozisti klicu Windows.
    /// </summary>
    /// <param name="thumbprint">Otisk certifikatu</param>
    /// <returns>Vysledny certifikat</returns>
    private static KvalifikovanyCertifikat CreateAddedQualifiedCertificateFromStore(string thumbprint)
    {
      CertUtils.GetX509CertificateFromStore(thumbprint);

      return new KvalifikovanyCertifikat
      {
        IdStavCertifikatu = 1,
        Umisteni = null,
        Heslo = null,
        Otisk = thumbprint,
      };
    }

    /// <summary>
    /// Metoda vytvori instanci kvalifikovaneho certifikatu certifikatu umisteneho v souboru.
    /// </summary>
    /// <param name="thumbprint">Otisk certifikatu</param>
    /// <param name="path">Umisteni certifikatu</param>
    /// <param name="password">Heslo k certifikatu</param>
    /// <returns>Vysledny certifikat</returns>
    private static KvalifikovanyCertifikat CreateAddedQualifiedCertificateFromFile(string thumbprint, string path, string password)
    {
      return new KvalifikovanyCertifikat
      {
        IdStavCertifikatu = 1,
        Umisteni = path,
        Heslo = password,
        Otisk = thumbprint,
      };
    }

    #endregion

    #region Zadatel

    /// <summary>
    /// Metoda vrací seznam všech uložených žadatelů.
    /// </summary>
    /// <returns>Seznam žadatelů</returns>
    public static List<Zadatel> GetApplicants()
    {
      using (DB db = new DB(Paths.GetConnectionString()))
      {
        var applicants = db.Zadatel.OrderBy(z => z.Zadatel1).ToList();
        return applicants;
      }
    }

    /// <summary>
    /// Metoda vloží nového žadatele do databáze.
    /// </summary>
    /// <param name="Zadatel">Žadatel k vložení</param>
    /// <returns>true, pokud je v pořádku; false v případě chyby</returns>
    public static bool InsertApplicant(string Zadatel)
    {
      using (DB db = new DB(Paths.GetConnectionString()))
      {
        var newApplicant = new Zadatel();
        newApplicant.Zadatel1 = Zadatel;
        db.Zadatel.InsertOnSubmit(newApplicant);

        try
        {
          db.SubmitChanges();
          return true;
        }
        catch (Exception)
        {
          return false;
        }
      }
    }

    #endregion

    #region Others

    /// <summary>
    /// Zjisti naposledy pouzity kod organizacni jednotky.
    /// </summary>
    /// <returns>Posledni pouzity kod organizacni jednotky. Pokud zadny definovany neexistuje, je vraceny prazdny retezec</returns>
    public static string GetLastUsedOU()
    {
      using (DB db = new DB(Paths.GetConnectionString()))
      {
        string ou = (from k in db.Konverze1 where k.OrganizacniJednotka != "" orderby k.IdKonverze descending select k.OrganizacniJednotka).FirstOrDefault();
        if (ou == null)
          return string.Empty;
        else
          return ou;
      }
    }

    /// <summary>
    /// Get number of next conversion to be placed in applications header.
    /// </summary>
    /// <returns>Number of next conversion</returns>
    public static int GetNextIdFromDb()
    {
      using (DB db = new DB(Paths.GetConnectionString()))
      {
        var number = (from k in db.Konverze1 orderby k.PoradoveCislo descending select k.PoradoveCislo).FirstOrDefault();
        return number + 1;
      }
    }

    /// <summary>
    /// Metoda který vytvoří instanci defaultního uživatele.
    /// </summary>
    /// <returns>Defaultní uživatel</returns>
    public static Uzivatel CreateDefaultUser()
    {
      return new Uzivatel
      {
        Jmeno = "Výchozí uživatel",
        Login = "admin",
        Role = (int)eRoles.Administrator,
        Heslo = null,
        CzechpointLogin = string.Empty,
        CzechpointHeslo = string.Empty,
        KomercniCertifikat = null,
        KvalifikovanyCertifikat = null,
        AutoLogin = false,
      };
    }
    #endregion
  }
}
