/*
 * Brings the application database up to the schema version this build expects.
 * CheckAndUpdateDatabase repeatedly reads the version row, and each pass runs the one migration
 * step matching that version. Each step opens its own data context and advances the stored version
 * by one step, so the loop climbs through the version chain one call at a time. An empty database
 * is first seeded with enumeration rows, a default user, settings XML and version "0.8.0". An
 * unrecognised version matches no step and ends in an exception.
 */
using System;
using System.Linq;
using AutorizovanaKonverze.Global;

namespace AutorizovanaKonverze.Database
{
    public static class Versioning
    {
        /// <summary>
        /// Target version for the migration chain. It must equal the string written by the last
        /// UpdateFrom step; otherwise CheckVersion never returns true and the loop ends in the
        /// exception.
        /// </summary>
        private static string appDbVersion
        {
            get { return "0.9.2"; }
        }

        /// <summary>
        /// Example: stored "0.8.0" runs three migrations and returns on the fourth check with count
        /// 3. An unknown version such as one newer than "0.9.2" changes nothing, so the loop spins
        /// until count reaches 101 and throws.
        /// </summary>
        public static void CheckAndUpdateDatabase()
        {
            int count = 0;
            while (!CheckVersion())
            {
                count++;
                if (count > 100)
                {
                    throw new Exception("Verze databáze je novější než verze programu!");
                }
            }
        }

        private static bool CheckVersion()
        {
            // Read fresh on every call, so each pass sees the version committed by the previous
            // step.
            string dbVersion = GetDbVersion();

            if (dbVersion != appDbVersion)
            {
                // Runs at most one step. The loop in CheckAndUpdateDatabase re-checks afterwards
                // instead of assuming success.
                RunSQLUpdateScript(dbVersion);
                return false;
            }

            return true;
        }

        private static string GetDbVersion()
        {
            // Disposed at the end of the block; every read and every migration uses its own
            // short-lived context.
            using (DB dataContext = new DB(Paths.GetConnectionString()))
            {
                // FirstOrDefault yields null when no row with id 1 exists, which
                // RunSQLUpdateScript treats as an uninitialised database.
                string verze = (from v in dataContext.Verze
                                where v.IdVerze == 1
                                select v.Verze1).FirstOrDefault();
                return verze;
            }

        }
        
        /// <summary>
        /// The ifs test the unchanged parameter, not the database, so exactly one step runs for a
        /// known version and none for any other. For example, null seeds to "0.8.0" but does not
        /// continue to the next step in the same call.
        /// </summary>
        private static void RunSQLUpdateScript(string dbVersion)
        {
            if (dbVersion == null)
                UpdateFromInitTo080();

            if (dbVersion == "0.8.0")
                UpdateFrom080To090();

            if (dbVersion == "0.9.0")
                UpdateFrom090To091();

            if (dbVersion == "0.9.1")
                UpdateFrom091To092();
        }

        private static void UpdateFromInitTo080()
        {
            // Nothing is written until the single SubmitChanges at the end. A failure there leaves
            // the version row absent, so the next run seeds again.
            using (DB dataContext = new DB(Paths.GetConnectionString()))
            {
                //inicializace anum
                Enum_StavCertifikatu enum_stav1 = new Enum_StavCertifikatu();
                // Ids are set explicitly rather than generated, so other code can refer to these
                // enumeration rows by fixed numbers 1 and 2.
                enum_stav1.IdStavCertifikatu = 1;
                enum_stav1.Stav = "OK";
                dataContext.Enum_StavCertifikatu.InsertOnSubmit(enum_stav1);

                Enum_StavCertifikatu enum_stav2 = new Enum_StavCertifikatu();
                enum_stav2.IdStavCertifikatu = 2;
                enum_stav2.Stav = "Not OK";
                dataContext.Enum_StavCertifikatu.InsertOnSubmit(enum_stav2);

                Enum_UzivatelskaRole uzivatelskaRole1 = new Enum_UzivatelskaRole();
                uzivatelskaRole1.IdUzivatelskaRole = 1;
                uzivatelskaRole1.Role = "admin";
                dataContext.Enum_UzivatelskaRole.InsertOnSubmit(uzivatelskaRole1);

                Enum_UzivatelskaRole uzivatelskaRole2 = new Enum_UzivatelskaRole();
                uzivatelskaRole2.IdUzivatelskaRole = 2;
                uzivatelskaRole2.Role = "uživatel";
                dataContext.Enum_UzivatelskaRole.InsertOnSubmit(uzivatelskaRole2);

                Enum_TypKonverze typKonverze1 = new Enum_TypKonverze();
                typKonverze1.IdTypKonverze = 1;
                typKonverze1.Typ = "EL";
                dataContext.Enum_TypKonverze.InsertOnSubmit(typKonverze1);

                Enum_TypKonverze typKonverze2 = new Enum_TypKonverze();
                typKonverze2.IdTypKonverze = 2;
                typKonverze2.Typ = "LE";
                dataContext.Enum_TypKonverze.InsertOnSubmit(typKonverze2);

                Enum_TypPoplatku typPoplatku1 = new Enum_TypPoplatku();
                typPoplatku1.IdTypPoplatku = 1;
                typPoplatku1.Poplatek = "Osvobozeno";
                dataContext.Enum_TypPoplatku.InsertOnSubmit(typPoplatku1);

                Enum_TypPoplatku typPoplatku2 = new Enum_TypPoplatku();
                typPoplatku2.IdTypPoplatku = 2;
                typPoplatku2.Poplatek = "Poplatek";
                dataContext.Enum_TypPoplatku.InsertOnSubmit(typPoplatku2);

                //uzivatel
                Uzivatel uzivatel = DatabaseOperation.CreateDefaultUser();
                // The user object comes from DatabaseOperation and is inserted in the same batch
                // as the seed data.
                dataContext.Uzivatel.InsertOnSubmit(uzivatel);

                //global nastaveni
                GlobalniNastaveni nastaveni1 = new GlobalniNastaveni();
                // Setting rows are keyed by id: 1 holds application settings, 2 holds conversion
                // settings, and 3 is added later by the 0.8.0 step.
                nastaveni1.IdGlobalniNastaveni = 1;
                nastaveni1.Xml = defaultApplicationSetting;
                dataContext.GlobalniNastaveni.InsertOnSubmit(nastaveni1);
                GlobalniNastaveni nastaveni2 = new GlobalniNastaveni();
                nastaveni2.IdGlobalniNastaveni = 2;
                nastaveni2.Xml = defaultConversionSetting;
                dataContext.GlobalniNastaveni.InsertOnSubmit(nastaveni2);                

                //verze
                Verze verze = new Verze();
                verze.IdVerze = 1;
                verze.Verze1 = "0.8.0";
                // Written last, but committed together with the rest, so it only records a version
                // whose seed data was saved.
                dataContext.Verze.InsertOnSubmit(verze);

                dataContext.SubmitChanges();
            }
        }
        private static void UpdateFrom080To090()
        {
            using (DB dataContext = new DB(Paths.GetConnectionString()))
            {                
                //global nastaveni
                GlobalniNastaveni nastaveni1 = (from i in dataContext.GlobalniNastaveni
                                                   where i.IdGlobalniNastaveni == 1
                                                   select i).First();
                // Overwrites any user-changed application settings with the defaults.
                nastaveni1.Xml = defaultApplicationSetting;

                GlobalniNastaveni nastaveni2 = new GlobalniNastaveni();
                nastaveni2.IdGlobalniNastaveni = 3;
                nastaveni2.Xml = defaultGlobalConversionSetting;
                dataContext.GlobalniNastaveni.InsertOnSubmit(nastaveni2);

                //verze
                Verze verze = (from i in dataContext.Verze select i).First();
                verze.Verze1 = "0.9.0";

                dataContext.SubmitChanges();
            }
        }
        private static void UpdateFrom090To091()
        {
            using (DB dataContext = new DB(Paths.GetConnectionString()))
            {
                // ExecuteCommand runs immediately, outside the pending changes. If SubmitChanges
                // later fails, the column is already altered but the version stays "0.9.0", and
                // the next run repeats the ALTER.
                dataContext.ExecuteCommand("ALTER TABLE Konverze ALTER COLUMN datumVstupnihoDokumentu Datetime NULL;");

                //verze
                Verze verze = (from i in dataContext.Verze select i).First();
                verze.Verze1 = "0.9.1";

                dataContext.SubmitChanges();
            }
        }
        private static void UpdateFrom091To092()
        {
            using (DB dataContext = new DB(Paths.GetConnectionString()))
            {
                // SQL Server rejects this ALTER if an existing row holds NULL or a value that
                // would not fit. The exception then leaves the version at "0.9.1".
                dataContext.ExecuteCommand("ALTER TABLE Konverze ALTER COLUMN vstupniDokument NVarChar(2000) NOT NULL;");

                //verze
                Verze verze = (from i in dataContext.Verze select i).First();
                verze.Verze1 = "0.9.2";

                dataContext.SubmitChanges();
            }
        }

        /// <summary>
        /// Used both when seeding row 1 and when resetting it in the 0.8.0 step, so editing it
        /// changes both paths.
        /// </summary>
        private static string defaultApplicationSetting { get { return @"<ApplicationGlobalSettings xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema""><runAtStartup>false</runAtStartup><maximize>false</maximize><connectionSettings>settings-IE</connectionSettings><proxy /><authentification>authentification-Windows</authentification><proxyAuthentificationName /><proxyAuthentificationPassword /></ApplicationGlobalSettings>"; } }

        /// <summary>
        /// Stored only when seeding row 2. The embedded HTML is XML-escaped so it stays text
        /// content inside its elements.
        /// </summary>
        private static string defaultConversionSetting { get { return @"<ConversionInfo xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema""><Dolozka><Zkratka>ApiKzmuTst</Zkratka><Nazev_subjektu>API KzMU test</Nazev_subjektu><Typ_konverze>z moci úřední</Typ_konverze><Konverze>EL</Konverze><guid>123456789</guid><Overeni_el>&lt;b&gt;[:guid:]&lt;/b&gt; &lt;p&gt;&lt;font face=""Times New Roman"" size=""4""&gt; &lt;b&gt;Ověřovací doložka konverze do dokumentu obsaženého v datové zprávě&lt;/b&gt; &lt;/font&gt; &lt;/p&gt; &lt;p style=""text-align:Justify;""&gt; &lt;font face=""Times New Roman"" size=""4""&gt; Ověřuji pod pořadovým číslem &lt;b&gt;[:poradove_cislo:]&lt;/b&gt;, že tento dokument, který vznikl převedením vstupu z elektroncké podoby do podoby listinné, skládající se z &lt;b&gt;[:pocet_listu:]&lt;/b&gt; listů, se doslovně shoduje s obsahem. &lt;/font&gt; &lt;/p&gt;&lt;font face=""Times New Roman"" size=""4""&gt; Ověřující osoba: &lt;b&gt;[:jmeno_osoby:] [:prijmeni_osoby:]&lt;/b&gt; &lt;/font&gt; &lt;br&gt; &lt;font face=""Times New Roman"" size=""4""&gt; Vystavil: &lt;b&gt;[:misto:]&lt;/b&gt;&lt;/font&gt; &lt;/br&gt; &lt;p&gt; &lt;font face=""Times New Roman"" size=""4""&gt; &lt;b&gt;[:urad_nazev:]&lt;/b&gt; dne &lt;b&gt;[:datum_vyhotoveni_overovaci_dolozky:]&lt;/b&gt; &lt;/font&gt; &lt;/p&gt; </Overeni_el><Overeni_le>&lt;b&gt;[:guid:]&lt;/b&gt; &lt;p&gt;&lt;font face=""Times New Roman"" size=""4""&gt; &lt;b&gt;Ověřovací doložka konverze do dokumentu obsaženého v datové zprávě&lt;/b&gt; &lt;/font&gt; &lt;/p&gt; &lt;p style=""text-align:Justify;""&gt; &lt;font face=""Times New Roman"" size=""4""&gt; Ověřuji pod pořadovým číslem &lt;b&gt; [:poradove_cislo:] &lt;/b&gt;, že tento dokument, který vznikl převedením vstupu v listinné podobě do podoby elektronické, skládající se z &lt;b&gt;[:pocet_listu:]&lt;/b&gt; listů, se doslovně shoduje s obsahem. &lt;/font&gt; &lt;/p&gt; &lt;p&gt; &lt;font face=""Times New Roman"" size=""4""&gt; Zjišťovací prvek: &lt;b&gt;[:ochranne_prvky:]&lt;/b&gt;&lt;/font&gt; &lt;/p&gt; &lt;font face=""Times New Roman"" size=""4""&gt; Ověřující osoba: &lt;b&gt;[:jmeno_osoby:] [:prijmeni_osoby:]&lt;/b&gt; &lt;/font&gt; &lt;br&gt; &lt;font face=""Times New Roman"" size=""4""&gt; Vystavil: &lt;b&gt;[:misto:]&lt;/b&gt;&lt;/font&gt; &lt;/br&gt; &lt;p&gt; &lt;font face=""Times New Roman"" size=""4""&gt; &lt;b&gt;[:urad_nazev:]&lt;/b&gt; dne &lt;b&gt;[:datum_vyhotoveni_overovaci_dolozky:]&lt;/b&gt; &lt;/font&gt; &lt;/p&gt; </Overeni_le><Overovaci_dolozka>Ověřovací doložka konverze do dokumentu obsaženého v datové zprávě</Overovaci_dolozka><Jmeno_osoby>Karel</Jmeno_osoby><Prijmeni_osoby>Vzorový</Prijmeni_osoby><Misto>v API KzMU testu</Misto><Datum_vyhotoveni_overovaci_dolozky>2011-01-26T10:09:28</Datum_vyhotoveni_overovaci_dolozky></Dolozka><Evidence><Zkratka>ApiKzmuTst</Zkratka><Nazev_subjektu>API KzMU test</Nazev_subjektu><Typ_konverze>z moci úřední</Typ_konverze><Konverze>EL</Konverze><Datum_provedeni_konverze>2011-01-31T00:00:00+01:00</Datum_provedeni_konverze><Datum_sepsani xsi:nil=""true"" /><Spravni_poplatek>0</Spravni_poplatek><Osvobozeno>ANO</Osvobozeno><Duvod /><Cislo_dokladu /></Evidence></ConversionInfo>"; } }
        
        /// <summary>
        /// Inserted as setting row 3 by the 0.8.0 step only; an already initialised database never
        /// receives it from seeding.
        /// </summary>
        private static string defaultGlobalConversionSetting { get { return @"<ConversionGlobalSettings xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema""><serviceUrl>https://edu.czechpoint.cz:443/czechpoint/downloadTemplate.do</serviceUrl><checkUrl>https://test.czechpoint.cz/overovacidolozky/search.do</checkUrl></ConversionGlobalSettings>"; } }
    }
}
