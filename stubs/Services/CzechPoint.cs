// Stands in for the Czech POINT authorized-conversion service (the "serviceUrl" of the conversion
// settings, .../czechpoint/downloadTemplate.do) as part 004 (Konverze, XMLoperations) speaks it:
// raw XML posted as application/x-www-form-urlencoded, XML answers whose root carries the url of
// the next step and whose //dolozka/guid names the session; errors as //errors/error/message.
//   login      <root register="202|201"><Signature> (XML-DSig, enveloping the referent object)
//   timestamp  query_seq="1" with tsa/tsa_in (hex hash)  -> tsa/tsa_out (base64 RFC 3161 reply)
//   register   query_seq="2" (filled clause + evidence); EL answers with a confirmation step
//   confirm    query_seq="3" (EL: the step-1 answer posted back)  -> registered clause
// The evidence-number counter is kept in dataDir/evidence.txt, so restarts go on counting.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Tsp;

namespace Services
{
    class CzechPoint
    {
        class Session
        {
            public string Guid, Login, Register;
            public readonly HashSet<string> TimestampSerials = new HashSet<string>();
            public string Pending;      // EL: clause + evidence awaiting confirmation
            public bool Registered;
        }

        readonly Pki pki;
        readonly Dictionary<string, string> accounts;
        readonly Dictionary<string, Session> sessions = new Dictionary<string, Session>();
        readonly object sync = new object();
        readonly string counterFile;
        int evidenceCounter;

        public CzechPoint(Pki pki, Dictionary<string, string> accounts, string dataDir)
        {
            this.pki = pki;
            this.accounts = accounts;
            counterFile = Path.Combine(dataDir, "evidence.txt");
            if (File.Exists(counterFile)) evidenceCounter = int.Parse(File.ReadAllText(counterFile).Trim());
        }

        class Fault : Exception { public Fault(string m) : base(m) { } }

        /// <summary>Answers one posted XML; url is the address the next step must be posted to.</summary>
        public string Handle(string body, string url)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.PreserveWhitespace = true;
                doc.XmlResolver = null;
                try { doc.LoadXml(body.Trim()); }
                catch (XmlException) { throw new Fault("Požadavek není platný XML dokument"); }
                if (doc.DocumentElement == null || doc.DocumentElement.Name != "root")
                    throw new Fault("Chybí kořenový element root");
                if (doc.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl).Count > 0)
                    return Login(doc, url);

                Session s;
                string guid = Text(doc, "//dolozka/guid");
                lock (sync)
                    if (guid == null || !sessions.TryGetValue(guid, out s))
                        throw new Fault("Neznámá relace (guid " + guid + "), přihlaste se znovu");
                lock (s)
                {
                    if (s.Registered)
                        throw new Fault("Konverze v této relaci již byla zaevidována");
                    switch (doc.DocumentElement.GetAttribute("query_seq"))
                    {
                        case "1": return Timestamp(doc, s, url);
                        case "2": return Register(doc, s, url);
                        case "3": return Confirm(doc, s);
                        default: throw new Fault("Neznámý krok požadavku (query_seq)");
                    }
                }
            }
            catch (Fault f)
            {
                return Error(f.Message);
            }
        }

        string Login(XmlDocument doc, string url)
        {
            string register = doc.DocumentElement.GetAttribute("register");
            if (register != "201" && register != "202")
                throw new Fault("Neznámý registr " + register);

            SignedXml signed = new SignedXml(doc);
            signed.LoadXml((XmlElement)doc.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl)[0]);
            X509Certificate2 cert = null;
            foreach (KeyInfoClause clause in signed.KeyInfo)
                if (clause is KeyInfoX509Data && ((KeyInfoX509Data)clause).Certificates != null)
                    cert = ((KeyInfoX509Data)clause).Certificates.Cast<X509Certificate2>().FirstOrDefault();
            if (cert == null)
                throw new Fault("Podpis neobsahuje certifikát");
            bool valid;
            try { valid = signed.CheckSignature(cert, true); }
            catch (Exception ex) { throw new Fault("Podpis přihlašovacích údajů nelze ověřit: " + ex.Message); }
            if (!valid)
                throw new Fault("Podpis přihlašovacích údajů je neplatný");
            if (DateTime.Now < cert.NotBefore || DateTime.Now > cert.NotAfter)
                throw new Fault("Certifikát podpisu není v době přihlášení platný");
            Org.BouncyCastle.X509.X509Certificate bcCert = Org.BouncyCastle.Security.DotNetUtilities.FromX509Certificate(cert);
            if (bcCert.IssuerDN.Equivalent(pki.CaCert.SubjectDN) && pki.IsRevoked(cert.SerialNumber))
                throw new Fault("Certifikát podpisu je zneplatněn");

            // Only the object the signature covers counts as the login.
            Reference reference = (Reference)signed.SignedInfo.References[0];
            string id = reference.Uri.TrimStart('#');
            XmlNode referent = null;
            foreach (XmlElement obj in doc.GetElementsByTagName("Object", SignedXml.XmlDsigNamespaceUrl))
                if (obj.GetAttribute("Id") == id)
                    referent = obj.SelectSingleNode("*[local-name()='referent']");
            if (referent == null)
                throw new Fault("Podepsaný objekt neobsahuje přihlašovací údaje");
            string login = Text(referent, "*[local-name()='username']") ?? "";
            string password = Text(referent, "*[local-name()='password']") ?? "";
            string expected;
            if (!accounts.TryGetValue(login, out expected))
                throw new Fault("Uživatel " + login + " není registrován");
            if (expected != password)
                throw new Fault("Chybné heslo uživatele " + login);

            Session s = new Session { Guid = Guid.NewGuid().ToString(), Login = login, Register = register };
            lock (sync) sessions[s.Guid] = s;

            // The clerk's data come from the signing certificate.
            X509Name subject = bcCert.SubjectDN;
            string cn = First(subject, X509Name.CN) ?? login;
            int space = cn.IndexOf(' ');
            string jmeno = First(subject, X509Name.GivenName) ?? (space > 0 ? cn.Substring(0, space) : cn);
            string prijmeni = First(subject, X509Name.Surname) ?? (space > 0 ? cn.Substring(space + 1) : "");
            string urad = First(subject, X509Name.O) ?? login;
            string misto = First(subject, X509Name.L) ?? urad;
            string zkratka = new string(urad.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(w => char.ToUpper(w[0])).ToArray());

            XmlDocument r = new XmlDocument();
            XmlElement root = r.CreateElement("root");
            r.AppendChild(root);
            root.SetAttribute("url", url);
            root.SetAttribute("query_seq", "0");
            root.SetAttribute("register", register);
            Add(Add(root, "stav_rizeni"), "vydano", "0");
            XmlElement priloha = Add(root, "priloha_pdf");
            Add(priloha, "nazev_souboru", "");
            Add(priloha, "pocet_stran", "");
            XmlElement referentOut = Add(root, "referent");
            Add(referentOut, "login", login);
            Add(referentOut, "zkratka_uradu", zkratka);
            Add(referentOut, "urad_nazev", urad);
            Add(referentOut, "jmeno", jmeno);
            Add(referentOut, "prijmeni", prijmeni);
            Add(referentOut, "misto", misto);
            Add(Add(root, "dolozka"), "guid", s.Guid);
            return Write(r);
        }

        string Timestamp(XmlDocument doc, Session s, string url)
        {
            XmlNode tsa = doc.SelectSingleNode("/root/tsa");
            string hash = Text(doc, "/root/tsa/tsa_in");
            if (string.IsNullOrEmpty(hash))
                throw new Fault("Chybí otisk pro časové razítko (tsa_in)");
            byte[] reply;
            try { reply = pki.TimestampHash(hash); }
            catch (Exception ex) { throw new Fault("Časové razítko nelze vydat: " + ex.Message); }
            TimeStampResponse resp = new TimeStampResponse(reply);
            if (resp.TimeStampToken == null)
                throw new Fault("Časové razítko nelze vydat: " + resp.GetStatusString());
            s.TimestampSerials.Add(resp.TimeStampToken.TimeStampInfo.SerialNumber.ToString());
            Add((XmlElement)tsa, "tsa_out", Convert.ToBase64String(reply));
            doc.DocumentElement.SetAttribute("url", url);
            return Write(doc);
        }

        string Register(XmlDocument doc, Session s, string url)
        {
            string konverze = Text(doc, "/root/dolozka/konverze");
            if (konverze != (s.Register == "202" ? "EL" : "LE"))
                throw new Fault("Konverze " + konverze + " neodpovídá registru " + s.Register + " přihlášení");
            if (Text(doc, "/root/stav_rizeni/vydano") != "1")
                throw new Fault("Doložka není ve stavu vydáno");
            if (string.IsNullOrEmpty(Text(doc, "/root/priloha_pdf/nazev_souboru")))
                throw new Fault("Chybí název souboru přílohy");
            int pages;
            if (!int.TryParse(Text(doc, "/root/priloha_pdf/pocet_stran"), out pages) || pages < 1)
                throw new Fault("Chybný počet stran přílohy");
            foreach (string field in new[] { "poradove_cislo", "typ_konverze", "overovaci_dolozka", "pocet_listu", "overeni" })
                if (string.IsNullOrEmpty(Text(doc, "/root/dolozka/" + field)))
                    throw new Fault("Chybí položka doložky " + field);
            DateTime date;
            if (!DateTime.TryParseExact(Text(doc, "/root/dolozka/datum_vyhotoveni_overovaci_dolozky"), "dd.MM.yyyy",
                CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                throw new Fault("Chybné datum vyhotovení ověřovací doložky");
            if (Text(doc, "/root/dolozka/overeni").Contains("[:"))
                throw new Fault("Text ověření obsahuje nenahrazenou značku");
            if (doc.SelectSingleNode("/root/evidence_provedenych_konverzi") == null)
                throw new Fault("Chybí záznam evidence provedených konverzí");
            if (Text(doc, "/root/evidence_provedenych_konverzi/poradove_cislo") != Text(doc, "/root/dolozka/poradove_cislo"))
                throw new Fault("Pořadové číslo v doložce a v evidenci se liší");
            if (Text(doc, "/root/evidence_provedenych_konverzi/konverze") != konverze)
                throw new Fault("Typ konverze v doložce a v evidenci se liší");

            if (konverze == "LE")
            {
                string serial = Text(doc, "/root/dolozka/identita_casoveho_razitka_seriove_cislo");
                if (serial == null || !s.TimestampSerials.Contains(serial))
                    throw new Fault("Časové razítko doložky nebylo vydáno v této relaci");
                if (string.IsNullOrEmpty(Text(doc, "/root/dolozka/identita_autora_podpisu_seriove_cislo")))
                    throw new Fault("Chybí identita autora podpisu");
                return Commit(doc, s);
            }

            // EL: the answer is posted back unchanged to confirm the registration.
            s.Pending = Snapshot(doc);
            doc.DocumentElement.SetAttribute("query_seq", "3");
            doc.DocumentElement.SetAttribute("url", url);
            return Write(doc);
        }

        string Confirm(XmlDocument doc, Session s)
        {
            if (s.Pending == null || s.Pending != Snapshot(doc))
                throw new Fault("Potvrzení neodpovídá konverzi čekající na zaevidování");
            return Commit(doc, s);
        }

        /// <summary>Gives the conversion its evidence number and puts it into the clause.</summary>
        string Commit(XmlDocument doc, Session s)
        {
            int n;
            lock (sync)
            {
                n = ++evidenceCounter;
                File.WriteAllText(counterFile, n.ToString());
            }
            string number = DateTime.Now.Year + "/" + n.ToString("D6");
            XmlElement dolozka = (XmlElement)doc.SelectSingleNode("/root/dolozka");
            Add(dolozka, "evidencni_cislo", number);
            Add((XmlElement)doc.SelectSingleNode("/root/evidence_provedenych_konverzi"), "evidencni_cislo", number);
            XmlNode overeni = dolozka.SelectSingleNode("overeni");
            overeni.InnerText += " <p><font face=\"Times New Roman\" size=\"4\"> Evidenční číslo ověřovací doložky: <b>" + number + "</b></font></p>";
            doc.DocumentElement.SetAttribute("query_seq", "4");
            s.Pending = null;
            s.Registered = true;
            return Write(doc);
        }

        static string Snapshot(XmlDocument doc)
        {
            return doc.SelectSingleNode("/root/dolozka").OuterXml + doc.SelectSingleNode("/root/evidence_provedenych_konverzi").OuterXml;
        }

        static string Error(string message)
        {
            XmlDocument r = new XmlDocument();
            XmlElement root = r.CreateElement("root");
            r.AppendChild(root);
            XmlElement error = Add(Add(root, "errors"), "error");
            Add(error, "message", message);
            return Write(r);
        }

        static string First(X509Name name, Org.BouncyCastle.Asn1.DerObjectIdentifier oid)
        {
            IList<string> v = name.GetValueList(oid);
            return v.Count > 0 ? v[0] : null;
        }

        static string Text(XmlNode node, string xpath)
        {
            XmlNode n = node.SelectSingleNode(xpath);
            return n == null ? null : n.InnerText;
        }

        static XmlElement Add(XmlElement parent, string name, string text = null)
        {
            XmlElement e = parent.OwnerDocument.CreateElement(name);
            if (text != null) e.InnerText = text;
            parent.AppendChild(e);
            return e;
        }

        static string Write(XmlDocument doc)
        {
            StringBuilder sb = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
            sb.Append(doc.DocumentElement.OuterXml);
            return sb.ToString();
        }
    }
}
