/*
 * Builds the signed login request for a remote service and edits the service's XML replies into
 * follow-up requests. GetSignedLoginXml fills the login template, signs it with the certificate's
 * RSA key and wraps the signature in a root element that carries a register code. The reader
 * methods pull an error message, a URL, a GUID, a timestamp or verification text out of a reply.
 * Get_TSA_XML marks a reply as query 1 and adds a hash, while Fill_EL_XML and Fill_LE_XML mark a
 * reply as query 2 and append dolozka and evidence data. Both Fill methods expand [:name:] markers
 * through ReplaceValues. The only shared state is the read-only login template, and each call
 * parses its own XmlDocument.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;
using AutorizovanaKonverze.Global;
using AutorizovanaKonverze.Global.Service;

namespace AutorizovanaKonverze.Service
{
    static class XMLoperations
    {
        /// <summary>
        /// Login payload template. GetSignedLoginXml finds its two inner elements by XPath, so
        /// renaming them here breaks those lookups.
        /// </summary>
        private static string LoginXML = "<referent><username></username><password></password></referent>";

        #region public functions 
    /// <summary>
    /// Signs the login as an enveloping XML-DSig Object: the referent element is the Object content
    /// and a Reference points to it by Id. Login and Password must be non-null and must hold more
    /// than whitespace, and the certificate must carry an RSA private key. Returns UTF-8 XML text
    /// in the form root[register] &gt; Signature. Signing failures are rethrown as an Exception
    /// with a Czech message and the original as InnerException.
    /// </summary>
    public static string GetSignedLoginXml(string Login, string Password, System.Security.Cryptography.X509Certificates.X509Certificate2 Cert, eConversionType ConversionType)
    {
      if (Cert == null)
        throw new Exception("Certifikát nesmí být prázdný");
      if (Login.Trim() == String.Empty)
        throw new Exception("Login nesmí být prázdný");
      if (Password.Trim() == String.Empty)
        throw new Exception("Heslo nesmí být prázdné");

      // Object Id is the last 8 digits of the current tick count. For example, ticks
      // 638412345687654321 give "87654321", and the reference URI becomes "#87654321". The tick
      // string has well over 8 digits, so the Substring cannot go out of range.
      string idString = DateTime.Now.Ticks.ToString();
      idString = idString.Substring(idString.Length - 8, 8);

      XmlDocument unsignedXml = new XmlDocument();
      unsignedXml.LoadXml(LoginXML);
      // InnerText escapes markup characters, so a password containing '<' or '&' is stored as text
      // and does not change the structure.
      unsignedXml.SelectSingleNode("//referent/username").InnerText = Login;
      unsignedXml.SelectSingleNode("//referent/password").InnerText = Password;

      // The template has no declaration, so LastChild is the referent element itself. Re-parsing
      // it gives a standalone document whose ChildNodes list becomes the DataObject content.
      XmlDocument xDoc = new XmlDocument();
      xDoc.LoadXml(unsignedXml.LastChild.OuterXml);
      System.Security.Cryptography.Xml.DataObject dataObject = new System.Security.Cryptography.Xml.DataObject();
      dataObject.Data = xDoc.ChildNodes;
      dataObject.Id = idString;
      // Only a URI is set, with no transforms, so the digest covers the Object element that has
      // the matching Id.
      System.Security.Cryptography.Xml.Reference reference = new System.Security.Cryptography.Xml.Reference();
      reference.Uri = "#" + idString;

      System.Security.Cryptography.Xml.SignedXml signedXml = new System.Security.Cryptography.Xml.SignedXml();
      // The 'as' cast yields null when the private key is not an RSACryptoServiceProvider. The key
      // is then missing both for signing and for the RSAKeyValue clause below.
      System.Security.Cryptography.RSACryptoServiceProvider prKey = Cert.PrivateKey as System.Security.Cryptography.RSACryptoServiceProvider;
      signedXml.SigningKey = prKey;
      signedXml.AddObject(dataObject);
      signedXml.AddReference(reference);

      // KeyInfo carries the RSA public key, the issuer name with the serial number, and the whole
      // certificate, in that order.
      System.Security.Cryptography.Xml.KeyInfo keyInfo = new System.Security.Cryptography.Xml.KeyInfo();
      keyInfo.AddClause(new System.Security.Cryptography.Xml.RSAKeyValue(prKey));

      System.Security.Cryptography.Xml.KeyInfoX509Data x509KeyData = new System.Security.Cryptography.Xml.KeyInfoX509Data();
      x509KeyData.AddIssuerSerial(Cert.Issuer, Cert.GetSerialNumberString());
      x509KeyData.AddCertificate(Cert);
      keyInfo.AddClause(x509KeyData);

      signedXml.KeyInfo = keyInfo;
      try
      {
        // The signature must be computed before GetXml is called below, because GetXml serializes
        // the computed SignatureValue.
        signedXml.ComputeSignature();
        using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
        {
          // UTF8Encoding(false) writes no byte-order mark, so the decoded string does not start
          // with U+FEFF.
          using (XmlTextWriter textWriter = new XmlTextWriter(memoryStream, new UTF8Encoding(false)))
          {
            XmlDocument docMy = new XmlDocument();
            // A declaration node created with empty arguments defaults to version 1.0. Its
            // encoding is then set to UTF-8 so the header matches the writer.
            XmlNode node = docMy.CreateNode(XmlNodeType.XmlDeclaration, "", "");
            docMy.AppendChild(node);

            if (docMy.FirstChild.NodeType == XmlNodeType.XmlDeclaration)
            {
              XmlDeclaration xmldecl = (XmlDeclaration)docMy.FirstChild;
              xmldecl.Encoding = "UTF-8";
            }
            XmlAttribute root_register = docMy.CreateAttribute("register");
            // EL conversions send register "202", and every other eConversionType value sends
            // "201".
            root_register.Value = ConversionType == eConversionType.EL ? "202" : "201";
            XmlElement root = docMy.CreateElement("", "root", "");
            root.Attributes.Append(root_register);
            // GetXml returns an element owned by the signer's internal document. ImportNode
            // deep-copies it into docMy, which is required before it can be appended there.
            XmlNode importedNode = docMy.ImportNode(signedXml.GetXml(), true);
            root.AppendChild(importedNode);
            // The root is appended after the declaration, so the declaration stays the document's
            // first child.
            docMy.AppendChild(root);
            docMy.WriteTo(textWriter);
            textWriter.Flush();
            byte[] ms = memoryStream.ToArray();
            string returnXML = Encoding.UTF8.GetString(ms);
            return returnXML;
          }
        }
      }
      catch (System.Security.Cryptography.CryptographicException ce)
      {
        throw new Exception("Nepodařilo se podepsat soubor XML.", ce);
      }
    }

        /// <summary>
        /// Turns a reply into a user-facing error string. Null means no reply; a parse failure
        /// means unexpected format; an errors/error/message node gives its text with a prefix. A
        /// well-formed reply without that node returns null, which callers can take as success.
        /// </summary>
        public static string ValidateResponce(string responce)
        {
            if (responce == null)
                return "Služba neodpovídá. Zkontrolujte prosím adresu služby a její dostupnost.";
            XmlDocument xDoc = new XmlDocument();
            // With no resolver, DTDs and external entities referenced by the reply are not fetched
            // during LoadXml.
            xDoc.XmlResolver = null;
            try
            {
                xDoc.LoadXml(responce);
                XmlNode node = xDoc.SelectSingleNode("//errors/error/message");
                if (node != null)
                    return "czechpoint API - " + node.InnerText;
            }
            catch (Exception ex)
            {
                return "Odpoveď služby je v neočekávaném formátu";
            }
            return null;
        }

        /// <summary>
        /// Returns the url attribute of the first root element. A missing element or attribute
        /// raises NullReferenceException, which the catch turns into null, just as it does for
        /// malformed XML.
        /// </summary>
        public static string GetURIFromResponce(string responce)
        {
            XmlDocument xDoc = new XmlDocument();
            xDoc.XmlResolver = null;
            try
            {
                xDoc.LoadXml(responce);
                return xDoc.SelectSingleNode("//root").Attributes["url"].Value;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Rewrites an EL reply into the query-2 request. It marks the matter as issued, records
        /// the PDF name and page count, and copies the official's details from referent into new
        /// dolozka children. It expands the verification text and appends an evidence block to
        /// root. Returns the serialized XML with Error null, or null with Error set: either to a
        /// missing-marker message or to the message of any exception thrown on the way.
        /// </summary>
        public static string Fill_EL_XML(string responce, Dolozka dolozka, Evidence evidence, FileDetails detailsouboru, out string Error)
        {
            XmlDocument xDoc = new XmlDocument();
            xDoc.XmlResolver = null;
            try
            {
                // Error is cleared first, inside the try, so every successful path leaves it null.
                Error = null;
                xDoc.LoadXml(responce);
                // The reply must already contain root with a query_seq attribute, plus
                // stav_rizeni/vydano, priloha_pdf and referent children. A missing one throws
                // NullReferenceException, and its message becomes Error.
                xDoc.SelectSingleNode("//root").Attributes["query_seq"].Value = "2";
                xDoc.SelectSingleNode("//root/stav_rizeni/vydano").InnerText = "1";
                xDoc.SelectSingleNode("//root/priloha_pdf/nazev_souboru").InnerText = detailsouboru.FileName;
                xDoc.SelectSingleNode("//root/priloha_pdf/pocet_stran").InnerText = detailsouboru.PageCount;
                // These five values are read once and then written into both the dolozka block and
                // the evidence block.
                string zkratka_uradu = xDoc.SelectSingleNode("//root/referent/zkratka_uradu").InnerText;
                string urad_nazev = xDoc.SelectSingleNode("//root/referent/urad_nazev").InnerText;
                string jmeno = xDoc.SelectSingleNode("//root/referent/jmeno").InnerText;
                string prijmeni = xDoc.SelectSingleNode("//root/referent/prijmeni").InnerText;
                string misto = xDoc.SelectSingleNode("//root/referent/misto").InnerText;

                // This is the first dolozka element anywhere in the reply. New children go after
                // any existing ones, and the append order below fixes their order in the output.
                XmlNode rootdolozka = xDoc.SelectSingleNode("//dolozka");
                XmlNode zkratkaDolozka = xDoc.CreateNode(XmlNodeType.Element, "zkratka", string.Empty);
                zkratkaDolozka.InnerText = zkratka_uradu;
                rootdolozka.AppendChild(zkratkaDolozka);
                XmlNode nazev_subjektuDolozka = xDoc.CreateNode(XmlNodeType.Element, "nazev_subjektu", string.Empty);
                nazev_subjektuDolozka.InnerText = urad_nazev;
                rootdolozka.AppendChild(nazev_subjektuDolozka);
                XmlNode jmenoDolozka = xDoc.CreateNode(XmlNodeType.Element, "jmeno_osoby", string.Empty);
                jmenoDolozka.InnerText = jmeno;
                rootdolozka.AppendChild(jmenoDolozka);
                XmlNode prijmeniDolozka = xDoc.CreateNode(XmlNodeType.Element, "prijmeni_osoby", string.Empty);
                prijmeniDolozka.InnerText = prijmeni;
                rootdolozka.AppendChild(prijmeniDolozka);
                XmlNode mistoDolozka = xDoc.CreateNode(XmlNodeType.Element, "misto", string.Empty);
                mistoDolozka.InnerText = misto;
                rootdolozka.AppendChild(mistoDolozka);
                XmlNode konverzeDolozka = xDoc.CreateNode(XmlNodeType.Element, "konverze", string.Empty);
                konverzeDolozka.InnerText = "EL";
                rootdolozka.AppendChild(konverzeDolozka);
                XmlNode typkonverzeDolozka = xDoc.CreateNode(XmlNodeType.Element, "typ_konverze", string.Empty);
                typkonverzeDolozka.InnerText = dolozka.Typ_konverze;
                rootdolozka.AppendChild(typkonverzeDolozka);
                XmlNode poradoveCisloDolozka = xDoc.CreateNode(XmlNodeType.Element, "poradove_cislo", string.Empty);
                poradoveCisloDolozka.InnerText = dolozka.Poradove_cislo;
                rootdolozka.AppendChild(poradoveCisloDolozka);
                XmlNode overovaciDolozkaDolozka = xDoc.CreateNode(XmlNodeType.Element, "overovaci_dolozka", string.Empty);
                overovaciDolozkaDolozka.InnerText = dolozka.Overovaci_dolozka;
                rootdolozka.AppendChild(overovaciDolozkaDolozka);
                XmlNode pocetListu = xDoc.CreateNode(XmlNodeType.Element, "pocet_listu", string.Empty);
                pocetListu.InnerText = dolozka.pocet_listu;
                rootdolozka.AppendChild(pocetListu);
                XmlNode datumDolozka = xDoc.CreateNode(XmlNodeType.Element, "datum_vyhotoveni_overovaci_dolozky", string.Empty);
                // Custom format dd.MM.yyyy treats the dots as literals, so 5 March 2024 becomes
                // "05.03.2024" in any culture.
                datumDolozka.InnerText = dolozka.Datum_vyhotoveni_overovaci_dolozky.ToString("dd.MM.yyyy");
                rootdolozka.AppendChild(datumDolozka);
                XmlNode overeniDolozka = xDoc.CreateNode(XmlNodeType.Element, "overeni", string.Empty);
                string notfound = string.Empty;
                // Markers are expanded only after the referent-derived children were appended. A
                // marker such as [:jmeno_osoby:] can therefore resolve to the element created just
                // above, unless an earlier element in document order has the same name.
                string retval = ReplaceValues(dolozka.Overeni_el, xDoc, out notfound);
                if (retval != null)
                    overeniDolozka.InnerText = retval;
                else
                {
                    // On a missing marker the method returns before anything else is appended. The
                    // half-edited document is discarded and only the marker name reaches the
                    // caller.
                    Error = "Nelze nalézt značku " + notfound + " pro záměnu.";
                    return null;
                }
                rootdolozka.AppendChild(overeniDolozka);

                XmlNode root = xDoc.SelectSingleNode("//root");
                // The evidence block becomes the last child of root, after every existing child
                // and after dolozka if dolozka sits under root.
                XmlNode rootevidence = xDoc.CreateNode(XmlNodeType.Element, "evidence_provedenych_konverzi", string.Empty);
                root.AppendChild(rootevidence);

                XmlNode zkratkaEvidence = xDoc.CreateNode(XmlNodeType.Element, "zkratka", string.Empty);
                zkratkaEvidence.InnerText = zkratka_uradu;
                rootevidence.AppendChild(zkratkaEvidence);
                XmlNode nazev_subjektu1Evidence = xDoc.CreateNode(XmlNodeType.Element, "nazev_subjektu", string.Empty);
                nazev_subjektu1Evidence.InnerText = urad_nazev;
                rootevidence.AppendChild(nazev_subjektu1Evidence);
                XmlNode konverzeEvidence = xDoc.CreateNode(XmlNodeType.Element, "konverze", string.Empty);
                konverzeEvidence.InnerText = "EL";
                rootevidence.AppendChild(konverzeEvidence);
                XmlNode typkonverzeEvidence = xDoc.CreateNode(XmlNodeType.Element, "typ_konverze", string.Empty);
                typkonverzeEvidence.InnerText = evidence.Typ_konverze;
                rootevidence.AppendChild(typkonverzeEvidence);
                XmlNode poradove_cisloEvidence = xDoc.CreateNode(XmlNodeType.Element, "poradove_cislo", string.Empty);
                poradove_cisloEvidence.InnerText = evidence.Poradove_cislo;
                rootevidence.AppendChild(poradove_cisloEvidence);
                XmlNode datum_provedeni_konverzeEvidence = xDoc.CreateNode(XmlNodeType.Element, "datum_provedeni_konverze", string.Empty);
                datum_provedeni_konverzeEvidence.InnerText = evidence.Datum_provedeni_konverze.ToString("dd.MM.yyyy");
                rootevidence.AppendChild(datum_provedeni_konverzeEvidence);
                XmlNode oznaceni_vstupuEvidence = xDoc.CreateNode(XmlNodeType.Element, "oznaceni_vstupu", string.Empty);
                oznaceni_vstupuEvidence.InnerText = evidence.Oznaceni_vstupu;
                rootevidence.AppendChild(oznaceni_vstupuEvidence);

                XmlNode datum_sepsaniEvidence = xDoc.CreateNode(XmlNodeType.Element, "datum_sepsani", string.Empty);
                string tempdatumsepsani = string.Empty;
                // Datum_sepsani is nullable. When it is null the element is still written, with
                // empty text, rather than left out.
                if (evidence.Datum_sepsani != null)
                    tempdatumsepsani = ((DateTime)evidence.Datum_sepsani).ToString("dd.MM.yyyy");
                datum_sepsaniEvidence.InnerText = tempdatumsepsani;
                rootevidence.AppendChild(datum_sepsaniEvidence);
                
                XmlNode spravni_poplatekEvidence = xDoc.CreateNode(XmlNodeType.Element, "spravni_poplatek", string.Empty);
                spravni_poplatekEvidence.InnerText = evidence.Spravni_poplatek;
                rootevidence.AppendChild(spravni_poplatekEvidence);
                XmlNode osvobozenoEvidence = xDoc.CreateNode(XmlNodeType.Element, "osvobozeno", string.Empty);
                osvobozenoEvidence.InnerText = evidence.Osvobozeno;
                rootevidence.AppendChild(osvobozenoEvidence);
                XmlNode duvodEvidence = xDoc.CreateNode(XmlNodeType.Element, "duvod", string.Empty);
                duvodEvidence.InnerText = evidence.Duvod;
                rootevidence.AppendChild(duvodEvidence);
                XmlNode cislo_dokladuEvidence = xDoc.CreateNode(XmlNodeType.Element, "cislo_dokladu", string.Empty);
                cislo_dokladuEvidence.InnerText = evidence.Cislo_dokladu;
                rootevidence.AppendChild(cislo_dokladuEvidence);

                using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
                {
                    using (XmlTextWriter textWriter = new XmlTextWriter(memoryStream, new UTF8Encoding(false)))
                    {
                        // WriteTo writes the reply's own declaration, if it has one, unchanged.
                        // The writer's BOM-less UTF-8 keeps the returned string free of a leading
                        // U+FEFF.
                        xDoc.WriteTo(textWriter);
                        textWriter.Flush();
                        byte[] ms = memoryStream.ToArray();
                        return Encoding.UTF8.GetString(ms);
                    }
                }
            }
            catch(Exception ex)
            {
                Error = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Returns the text of the first guid under a dolozka element. A missing node or malformed
        /// XML yields null, not an exception.
        /// </summary>
        public static string GetGUIDFromResponce(string responce)
        {
            XmlDocument xDoc = new XmlDocument();
            xDoc.XmlResolver = null;
            try
            {
                xDoc.LoadXml(responce);
                return xDoc.SelectSingleNode("//dolozka/guid").InnerText;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Turns a reply into the query-1 request by appending
        /// &lt;tsa&gt;&lt;tsa_in&gt;hash&lt;/tsa_in&gt;&lt;/tsa&gt; as the last child of root. The
        /// hash text is stored exactly as given. Any failure, such as a missing root or query_seq,
        /// returns null with no detail.
        /// </summary>
        public static string Get_TSA_XML(string responce, string hash)
        {
            XmlDocument xDoc = new XmlDocument();
            xDoc.XmlResolver = null;
            try
            {
                xDoc.LoadXml(responce);
                xDoc.SelectSingleNode("//root").Attributes["query_seq"].Value = "1";
                XmlNode root = xDoc.CreateNode(XmlNodeType.Element, "tsa", string.Empty);
                XmlNode rootChild = xDoc.CreateNode(XmlNodeType.Element, "tsa_in", string.Empty);
                rootChild.InnerText = hash;
                root.AppendChild(rootChild);
                // SelectSingleNode runs a second time here rather than reusing the earlier lookup.
                // It finds the same first root element.
                xDoc.SelectSingleNode("//root").AppendChild(root);

                using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
                {
                    using (XmlTextWriter textWriter = new XmlTextWriter(memoryStream, new UTF8Encoding(false)))
                    {
                        xDoc.WriteTo(textWriter);
                        textWriter.Flush();
                        byte[] ms = memoryStream.ToArray();
                        return Encoding.UTF8.GetString(ms);
                    }
                }
            }
            catch(Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Same flow as Fill_EL_XML, with these differences: konverze is "LE", ochranne_prvky is
        /// added, and the marker text comes from Overeni_le. When a TimeStamp is given, five
        /// elements identifying the timestamp and the signature author are also added. Return value
        /// and Error follow the same rules.
        /// </summary>
        public static string Fill_LE_XML(string responce, Dolozka dolozka, Evidence evidence, TSAInfo TimeStamp, FileDetails detailsouboru,  out string Error)
        {
            XmlDocument xDoc = new XmlDocument();
            xDoc.XmlResolver = null;
            try
            {
                Error = null;
                xDoc.LoadXml(responce);
                xDoc.SelectSingleNode("//root").Attributes["query_seq"].Value = "2";
                xDoc.SelectSingleNode("//root/stav_rizeni/vydano").InnerText = "1";
                xDoc.SelectSingleNode("//root/priloha_pdf/nazev_souboru").InnerText = detailsouboru.FileName;
                xDoc.SelectSingleNode("//root/priloha_pdf/pocet_stran").InnerText = detailsouboru.PageCount;
                string zkratka_uradu = xDoc.SelectSingleNode("//root/referent/zkratka_uradu").InnerText;
                string urad_nazev = xDoc.SelectSingleNode("//root/referent/urad_nazev").InnerText;
                string jmeno = xDoc.SelectSingleNode("//root/referent/jmeno").InnerText;
                string prijmeni = xDoc.SelectSingleNode("//root/referent/prijmeni").InnerText;
                string misto = xDoc.SelectSingleNode("//root/referent/misto").InnerText;

                XmlNode rootdolozka = xDoc.SelectSingleNode("//dolozka");
                XmlNode zkratkaDolozka = xDoc.CreateNode(XmlNodeType.Element, "zkratka", string.Empty);
                zkratkaDolozka.InnerText = zkratka_uradu;
                rootdolozka.AppendChild(zkratkaDolozka);
                XmlNode nazev_subjektu2Dolozka = xDoc.CreateNode(XmlNodeType.Element, "nazev_subjektu", string.Empty);
                nazev_subjektu2Dolozka.InnerText = urad_nazev;
                rootdolozka.AppendChild(nazev_subjektu2Dolozka);
                XmlNode jmenoDolozka = xDoc.CreateNode(XmlNodeType.Element, "jmeno_osoby", string.Empty);
                jmenoDolozka.InnerText = jmeno;
                rootdolozka.AppendChild(jmenoDolozka);
                XmlNode prijmeniDolozka = xDoc.CreateNode(XmlNodeType.Element, "prijmeni_osoby", string.Empty);
                prijmeniDolozka.InnerText = prijmeni;
                rootdolozka.AppendChild(prijmeniDolozka);
                XmlNode mistoDolozka = xDoc.CreateNode(XmlNodeType.Element, "misto", string.Empty);
                mistoDolozka.InnerText = misto;
                rootdolozka.AppendChild(mistoDolozka);
                // konverze is created here but appended only after typ_konverze. In LE output
                // typ_konverze therefore comes before konverze, the opposite of the EL order.
                XmlNode konverzeDolozka = xDoc.CreateNode(XmlNodeType.Element, "konverze", string.Empty);
                konverzeDolozka.InnerText = "LE";
                XmlNode typkonverzeDolozka = xDoc.CreateNode(XmlNodeType.Element, "typ_konverze", string.Empty);
                typkonverzeDolozka.InnerText = dolozka.Typ_konverze;
                rootdolozka.AppendChild(typkonverzeDolozka);

                rootdolozka.AppendChild(konverzeDolozka);
                XmlNode poradoveCisloDolozka = xDoc.CreateNode(XmlNodeType.Element, "poradove_cislo", string.Empty);
                poradoveCisloDolozka.InnerText = dolozka.Poradove_cislo;
                rootdolozka.AppendChild(poradoveCisloDolozka);
                XmlNode overovaciDolozkaDolozka = xDoc.CreateNode(XmlNodeType.Element, "overovaci_dolozka", string.Empty);
                overovaciDolozkaDolozka.InnerText = dolozka.Overovaci_dolozka;
                rootdolozka.AppendChild(overovaciDolozkaDolozka);
                XmlNode pocetListu = xDoc.CreateNode(XmlNodeType.Element, "pocet_listu", string.Empty);
                pocetListu.InnerText = dolozka.pocet_listu;
                rootdolozka.AppendChild(pocetListu);
                XmlNode datumDolozka = xDoc.CreateNode(XmlNodeType.Element, "datum_vyhotoveni_overovaci_dolozky", string.Empty);
                datumDolozka.InnerText = dolozka.Datum_vyhotoveni_overovaci_dolozky.ToString("dd.MM.yyyy");
                rootdolozka.AppendChild(datumDolozka);
                XmlNode ochrane_prvkyDolozka = xDoc.CreateNode(XmlNodeType.Element, "ochranne_prvky", string.Empty);
                ochrane_prvkyDolozka.InnerText = dolozka.Ochrane_prvky;
                rootdolozka.AppendChild(ochrane_prvkyDolozka);
                XmlNode overeniDolozka = xDoc.CreateNode(XmlNodeType.Element, "overeni", string.Empty);
                string notfound = string.Empty;
                // As in the EL path, expansion runs after the referent-derived dolozka children
                // exist, so markers can name them.
                string retval = ReplaceValues(dolozka.Overeni_le, xDoc, out notfound);
                if (retval != null)
                    overeniDolozka.InnerText = retval;
                else
                {
                    Error = "Nelze nalézt značku " + notfound + " pro záměnu.";
                    return null;
                }
                rootdolozka.AppendChild(overeniDolozka);
                // A null TimeStamp leaves out all five identity elements. Otherwise they are
                // appended in this fixed order after overeni.
                if (TimeStamp != null)
                {
                XmlNode identitaCasovehoRazitkasc = xDoc.CreateNode(XmlNodeType.Element, "identita_casoveho_razitka_seriove_cislo", string.Empty);
                identitaCasovehoRazitkasc.InnerText = TimeStamp.TSA_seriove_cislo;
                rootdolozka.AppendChild(identitaCasovehoRazitkasc);
                XmlNode identitaCasovehoRazitkav = xDoc.CreateNode(XmlNodeType.Element, "identita_casoveho_razitka_vystavitel", string.Empty);
                identitaCasovehoRazitkav.InnerText = TimeStamp.TSA_vystavitel;
                rootdolozka.AppendChild(identitaCasovehoRazitkav);
                XmlNode identitaCasovehoRazitkadc = xDoc.CreateNode(XmlNodeType.Element, "identita_casoveho_razitka_datum_cas", string.Empty);
                identitaCasovehoRazitkadc.InnerText = TimeStamp.TSA_datum_a_cas;
                rootdolozka.AppendChild(identitaCasovehoRazitkadc);
                XmlNode identitaAutoraPodpisusc = xDoc.CreateNode(XmlNodeType.Element, "identita_autora_podpisu_seriove_cislo", string.Empty);
                identitaAutoraPodpisusc.InnerText = TimeStamp.CERT_seriove_cislo;
                rootdolozka.AppendChild(identitaAutoraPodpisusc);
                XmlNode identitaAutoraPodpisuv = xDoc.CreateNode(XmlNodeType.Element, "identita_autora_podpisu_vystavitel", string.Empty);
                identitaAutoraPodpisuv.InnerText = TimeStamp.CERT_vystavitel;
                rootdolozka.AppendChild(identitaAutoraPodpisuv);
                }

                // The evidence block is built field for field like the EL one, except that
                // konverze is "LE".
                XmlNode root = xDoc.SelectSingleNode("//root");
                XmlNode rootevidence = xDoc.CreateNode(XmlNodeType.Element, "evidence_provedenych_konverzi", string.Empty);
                root.AppendChild(rootevidence);

                XmlNode zkratkaEvidence = xDoc.CreateNode(XmlNodeType.Element, "zkratka", string.Empty);
                zkratkaEvidence.InnerText = zkratka_uradu;
                rootevidence.AppendChild(zkratkaEvidence);
                XmlNode nazev_subjektu1Evidence = xDoc.CreateNode(XmlNodeType.Element, "nazev_subjektu", string.Empty);
                nazev_subjektu1Evidence.InnerText = urad_nazev;
                rootevidence.AppendChild(nazev_subjektu1Evidence);
                XmlNode konverzeEvidence = xDoc.CreateNode(XmlNodeType.Element, "konverze", string.Empty);
                konverzeEvidence.InnerText = "LE";
                rootevidence.AppendChild(konverzeEvidence);
                XmlNode typkonverzeEvidence = xDoc.CreateNode(XmlNodeType.Element, "typ_konverze", string.Empty);
                typkonverzeEvidence.InnerText = evidence.Typ_konverze;
                rootevidence.AppendChild(typkonverzeEvidence);
                XmlNode poradove_cisloEvidence = xDoc.CreateNode(XmlNodeType.Element, "poradove_cislo", string.Empty);
                poradove_cisloEvidence.InnerText = evidence.Poradove_cislo;
                rootevidence.AppendChild(poradove_cisloEvidence);
                XmlNode datum_provedeni_konverzeEvidence = xDoc.CreateNode(XmlNodeType.Element, "datum_provedeni_konverze", string.Empty);
                datum_provedeni_konverzeEvidence.InnerText = evidence.Datum_provedeni_konverze.ToString("dd.MM.yyyy");
                rootevidence.AppendChild(datum_provedeni_konverzeEvidence);
                XmlNode oznaceni_vstupuEvidence = xDoc.CreateNode(XmlNodeType.Element, "oznaceni_vstupu", string.Empty);
                oznaceni_vstupuEvidence.InnerText = evidence.Oznaceni_vstupu;
                rootevidence.AppendChild(oznaceni_vstupuEvidence);

                XmlNode datum_sepsaniEvidence = xDoc.CreateNode(XmlNodeType.Element, "datum_sepsani", string.Empty);
                string tempdatumsepsani = string.Empty;
                // A null Datum_sepsani gives an empty datum_sepsani element, as in the EL path.
                if (evidence.Datum_sepsani != null)
                    tempdatumsepsani = ((DateTime)evidence.Datum_sepsani).ToString("dd.MM.yyyy");
                datum_sepsaniEvidence.InnerText = tempdatumsepsani;
                rootevidence.AppendChild(datum_sepsaniEvidence);

                XmlNode spravni_poplatekEvidence = xDoc.CreateNode(XmlNodeType.Element, "spravni_poplatek", string.Empty);
                spravni_poplatekEvidence.InnerText = evidence.Spravni_poplatek;
                rootevidence.AppendChild(spravni_poplatekEvidence);
                XmlNode osvobozenoEvidence = xDoc.CreateNode(XmlNodeType.Element, "osvobozeno", string.Empty);
                osvobozenoEvidence.InnerText = evidence.Osvobozeno;
                rootevidence.AppendChild(osvobozenoEvidence);
                XmlNode duvodEvidence = xDoc.CreateNode(XmlNodeType.Element, "duvod", string.Empty);
                duvodEvidence.InnerText = evidence.Duvod;
                rootevidence.AppendChild(duvodEvidence);
                XmlNode cislo_dokladuEvidence = xDoc.CreateNode(XmlNodeType.Element, "cislo_dokladu", string.Empty);
                cislo_dokladuEvidence.InnerText = evidence.Cislo_dokladu;
                rootevidence.AppendChild(cislo_dokladuEvidence);

                using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
                {
                using (XmlTextWriter textWriter = new XmlTextWriter(memoryStream, new UTF8Encoding(false)))
                {
                xDoc.WriteTo(textWriter);
                textWriter.Flush();
                byte[] ms = memoryStream.ToArray();
                return Encoding.UTF8.GetString(ms);
                }
                }
            }
            catch (Exception ex)
            {
                Error = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Reads the text of root/tsa/tsa_out. This reader has no try, so malformed XML raises
        /// XmlException and a missing node raises NullReferenceException in the caller.
        /// </summary>
        public static string GetTimeStampFromXml(string xml)
        {
            XmlDocument xDoc = new XmlDocument();
            xDoc.XmlResolver = null;
            xDoc.LoadXml(xml);
            return xDoc.SelectSingleNode("//root/tsa/tsa_out").InnerText;
        }

        /// <summary>
        /// Expands every [:name:] marker in overeni with the InnerText of the first element that
        /// //name selects in xml. Example: "By [:jmeno_osoby:] at [:misto:]" with jmeno_osoby=Jan
        /// and misto=Brno becomes "By Jan at Brno". On an unknown name it returns null and puts the
        /// name in NotFound. An opening "[:" with no closing ":]" stops the scan and leaves the
        /// rest unchanged, and empty input returns at once.
        /// </summary>
        private static string ReplaceValues(string overeni, XmlDocument xml, out string NotFound)
        {
            bool ifValid = true;
            int startPosition = 0;
            int delimTagOpenPosition = 0;
            int delimTagClosePosition = 0;
            string delimTagOpen = "[:";
            string delimTagClose = ":]";
            NotFound = null;
            while (ifValid)
            {
                // The bound check ends the loop once replacements have shortened the text so that
                // the resume point falls at or past its end.
                if (startPosition < overeni.Length)
                {
                    delimTagOpenPosition = overeni.IndexOf(delimTagOpen, startPosition);
                    if (delimTagOpenPosition != -1)
                    {
                        // The closing delimiter is searched from the opening one, so the name is
                        // the text between the first "[:" and the next ":]".
                        delimTagClosePosition = overeni.IndexOf(delimTagClose, delimTagOpenPosition);
                        if (delimTagClosePosition != -1)
                        {
                            delimTagOpenPosition += delimTagOpen.Length;
                            // The name starts after "[:" and ends before ":]". For "[:misto:]" at
                            // index 3, the open position becomes 5, the close is at 10, and the
                            // name is "misto" with length 5.
                            string zamena = overeni.Substring(delimTagOpenPosition, delimTagClosePosition - delimTagOpenPosition);
                            // The name is placed into the XPath unchanged. A name that is not a
                            // valid XPath step throws, and the Fill callers report that message
                            // through Error.
                            XmlNode uzel = xml.SelectSingleNode("//" + zamena);
                            if (uzel != null)
                            {
                                // String.Replace swaps every copy of this marker at once, so a
                                // marker repeated in the text is looked up only once.
                                overeni = overeni.Replace(delimTagOpen + zamena + delimTagClose, uzel.InnerText);
                                // Resumes where the consumed marker began. The replacement
                                // text begins there, so markers that follow it are still found.
                                startPosition = delimTagOpenPosition - delimTagOpen.Length;
                            }
                            else
                            {
                                NotFound = zamena;
                                return null;
                            }
                        }
                        else
                        {
                            // An unclosed "[:" ends the scan. The text is returned with that
                            // marker and any markers after it left in place.
                            ifValid = false;
                        }
                    }
                    else
                    {
                        ifValid = false;
                    }
                }
                else
                    ifValid = false;
            }
            return overeni;
        }

        /// <summary>
        /// Returns the expanded verification text from root/dolozka/overeni, such as the text
        /// produced by the Fill methods. There is no try, so malformed XML or a missing node throws
        /// in the caller.
        /// </summary>
        public static string ExtractDolozkaOvereni(string xml)
        {
            XmlDocument xDoc = new XmlDocument();
            xDoc.XmlResolver = null;
            xDoc.LoadXml(xml);
            return xDoc.SelectSingleNode("//root/dolozka/overeni").InnerText;
        }
        
        #endregion
    }
}
