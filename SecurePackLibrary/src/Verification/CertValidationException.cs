using System;

namespace SecurePackLibrary.Verification
{
    /// <summary>
    /// Chyba validace certifikátů
    /// </summary>
    public class CertValidationException : GeneralVerificationException
    {
        /// <summary>
        /// Vytvoří novou výjimku.
        /// </summary>
        /// <param name="message">Zpráva chyby</param>
        public CertValidationException(string message)
            : base(message)
        { }

        /// <summary>
        /// Vytvoří novou výjimku.
        /// </summary>
        /// <param name="message">Zpráva chyby</param>
        /// <param name="innerException">Předchozí výjimka</param>
        public CertValidationException(string message, Exception innerException)
            : base(message, innerException)
        { }
    }
}
