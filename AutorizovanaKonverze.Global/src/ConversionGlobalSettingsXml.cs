/*
 * Maps the ConversionGlobalSettings XML root for XmlSerializer, and each public field becomes a
 * child element of the same name.
 */
using System.Xml.Serialization;

namespace AutorizovanaKonverze.Global
{
    [XmlRoot("ConversionGlobalSettings")]
    public class ConversionGlobalSettingsXml
    {
        public bool integrate;
        public string serviceUrl;
        public string checkUrl;
        public string conversionELdefaultFolder;
        public string conversionLEdefaultFolder;
    }
}
