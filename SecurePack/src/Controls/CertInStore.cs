/*
 * Plain data holder for one certificate row: the constructor copies display fields and the
 * certificate object into settable properties, and SelectionType records whether the certificate
 * is the current signing one, a previously used one, or neither.
 */
using System;
using SBX509;

namespace SecurePack.Controls
{
    /// <summary>
    /// Řádek tabulky CertSelectionGrid: certifikát z úložiště Windows.
    /// </summary>
    public class CertInStore
    {
        /// <summary>
        /// Arguments map one to one onto properties, but validTo is stored as ValidUntil and
        /// subjectCN as SubjectName.
        /// </summary>
        public CertInStore(string subjectCN, string issuerName, DateTime validFrom, DateTime validTo,
            CertSelectionType selectionType, TElX509Certificate certificate)
        {
            SubjectName = subjectCN;
            IssuerName = issuerName;
            ValidFrom = validFrom;
            ValidUntil = validTo;
            SelectionType = selectionType;
            Certificate = certificate;
        }

        public string SubjectName { get; set; }

        public string IssuerName { get; set; }

        public DateTime ValidFrom { get; set; }

        public DateTime ValidUntil { get; set; }

        public CertSelectionType SelectionType { get; set; }

        public TElX509Certificate Certificate { get; set; }
    }
}
