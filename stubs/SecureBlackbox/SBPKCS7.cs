// Stands in for SecureBlackbox's SBPKCS7 unit: the signer identification of a PKCS#7 signature,
// written from the project's calls.
namespace SBPKCS7
{
    public class TElPKCS7Issuer
    {
        internal TElPKCS7Issuer(byte[] serialNumber)
        {
            SerialNumber = serialNumber;
        }

        /// <summary>Serial number of the signer's certificate, big-endian without a sign byte.</summary>
        public byte[] SerialNumber { get; private set; }
    }
}
