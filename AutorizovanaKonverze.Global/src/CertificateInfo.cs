/*
 * Holds descriptive data about one certificate as plain settable properties: subject and issuer
 * names, validity window, state and thumbprint, a path and password for a certificate kept in a
 * file, and a user login.
 */
using System;

namespace AutorizovanaKonverze.Global
{
    public class CertificateInfo
    {
        public string type { get; set; }
        public string issuedFor { get; set; }
        public string authority { get; set; }
        public DateTime validFrom { get; set; }
        public DateTime validTo { get; set; }
        public string state { get; set; }
        public string thumbprint { get; set; }
        public string path { get; set; }
        public string password { get; set; }
        public string userLogin { get; set; }
    }
}
