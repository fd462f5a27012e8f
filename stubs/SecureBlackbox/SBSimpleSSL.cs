// Stands in for SecureBlackbox's SBSimpleSSL unit: the TLS client error the project catches.
using System;

namespace SBSimpleSSL
{
    /// <summary>Raised when the TLS connection to a server cannot be set up.</summary>
    public class EElSimpleSSLClientError : Exception
    {
        public EElSimpleSSLClientError(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
