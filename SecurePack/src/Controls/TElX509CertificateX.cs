/*
 * Wraps one TElX509Certificate and exposes its fields as read-only properties, so that each
 * instance supplies the columns of one grid row. The serial number and thumbprint are formatted by
 * the Cert helpers. The subject, country and organization come from SubjectName. The issuer falls
 * back to the organization when its common name is empty. Every property reads the wrapped
 * certificate on each call, so nothing is cached.
 */
using System;
using SBX509;
using SecurePackLibrary;

namespace SecurePack.Controls
{
    /// <summary>
    /// Řádek tabulky CertOverviewGrid: certifikát CA s vlastnostmi pro sloupce.
    /// </summary>
    public class TElX509CertificateX
    {
        private readonly TElX509Certificate m_Certificate;

        public TElX509CertificateX(TElX509Certificate certificate)
        {
            m_Certificate = certificate;
        }

        public string _SerialNumber
        {
            get { return Cert.SerialNumToHexadecimalString(m_Certificate.SerialNumber); }
        }

        public string _Thumbprint
        {
            get { return Cert.GetCertThumbprint(m_Certificate); }
        }

        public string _Subject
        {
            get { return m_Certificate.SubjectName.CommonName; }
        }

        public string _Country
        {
            get { return m_Certificate.SubjectName.Country; }
        }

        public string _Organization
        {
            get { return m_Certificate.SubjectName.Organization; }
        }

        public DateTime _ValidFrom
        {
            get { return m_Certificate.ValidFrom; }
        }

        public DateTime _ValidTo
        {
            get { return m_Certificate.ValidTo; }
        }

        public string _Issuer
        {
            get
            {
                string issuer = m_Certificate.IssuerName.CommonName;
                // For example, an issuer with an empty or null common name and organization "X"
                // shows "X"; if both are empty, the organization value is returned as it is.
                return string.IsNullOrEmpty(issuer) ? m_Certificate.IssuerName.Organization : issuer;
            }
        }

        public TElX509Certificate _Certificate
        {
            get { return m_Certificate; }
        }
    }
}
