/*
 * Defines plain data carriers. Dolozka, Evidence and FileDetails are grouped into ConversionInfo
 * and are marked for XML serialization. XmlSerializer writes each public field as an element named
 * exactly like the field, so renaming a field changes the XML. TSAInfo holds text about a
 * timestamp and a certificate. cReport carries a success flag, error text, an identifier and an
 * XML string as a result.
 */
using System;
using System.Xml.Serialization;


namespace AutorizovanaKonverze.Global.Service
{    
    #region Objekty pro konstrukci Overovaci dolozky
    [Serializable]
    [XmlRoot("Dolozka")]
    public sealed class Dolozka
    {
        
        public string Typ_konverze;
        public string Poradove_cislo;
        public string Overeni_el;
        public string Overeni_le;
        public string Overovaci_dolozka;
        public string pocet_listu;
        public DateTime Datum_vyhotoveni_overovaci_dolozky;
        public string Ochrane_prvky;
    }

    [Serializable]
    [XmlRoot("Evidence")]
    public sealed class Evidence 
    {        
        
        public string Typ_konverze;
        public string Poradove_cislo;
        public DateTime Datum_provedeni_konverze;
        public string Oznaceni_vstupu;
        /// <summary>
        /// The only date here that may be null; the other DateTime fields always carry a value.
        /// </summary>
        public DateTime? Datum_sepsani;
        public string Spravni_poplatek;
        public string Osvobozeno;
        public string Duvod;
        public string Cislo_dokladu;
    }

    [Serializable]
    [XmlRoot("ConversionInfo")]
    public sealed class ConversionInfo
    {
        public Dolozka Dolozka ;
        public Evidence Evidence;
        public FileDetails DetailSouboru;
    }

    [Serializable]
    [XmlRoot("FileDetails")]
    public sealed class FileDetails
    {
        public string FileName;   
        /// <summary>
        /// The page count is kept as text, not as a number.
        /// </summary>
        public string PageCount;
    }



    #endregion

    public sealed class TSAInfo
    {
        public string TSA_seriove_cislo;
        public string TSA_vystavitel;
        public string TSA_datum_a_cas;
        public string CERT_seriove_cislo;
        public string CERT_vystavitel;
    }

    #region Report Objet

    public class cReport
    {
        public bool IsOk { get; set; }
        public string ErrorMessage { get; set; }
        public string GUID { get; set; }
        public string XML { get; set; }
        
    }

    #endregion
}
