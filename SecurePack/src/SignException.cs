/*
 * Exception that records which kind of signing failure occurred, read back through _ExceptionType;
 * the delegate gives handlers a signature that receives such an exception.
 */
using System;

namespace SecurePack
{
    public class SignException : Exception
    {
        public enum ExceptionType
        {
            CertificateFault,
            TimeStampAuthorityFault,
            PDFDocumentEncrypted
        }

        public delegate void SignExceptionHandler(SignException ex);

        private readonly ExceptionType m_ExceptionType;

        public SignException(ExceptionType exceptionType)
        {
            m_ExceptionType = exceptionType;
        }

        public ExceptionType _ExceptionType
        {
            get { return m_ExceptionType; }
        }
    }
}
