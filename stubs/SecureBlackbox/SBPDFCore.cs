// Stands in for SecureBlackbox's SBPDFCore unit: the PDF parse error the project catches.
using System;

namespace SBPDFCore
{
    /// <summary>Raised when a document cannot be read as PDF.</summary>
    public class EElPDFParseError : Exception
    {
        public EElPDFParseError(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
