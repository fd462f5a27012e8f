/*
 * Declares the shared signing vocabulary: a timestamp provider contract, choices of hash algorithm
 * and certificate source, and signature kinds. PDFSignatureConfig groups the options of one PDF
 * signature. None of these types performs signing itself.
 */
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows.Forms;

namespace AutorizovanaKonverze.Global.Utils
{
    public interface ITimeStamp
    {
        byte[] GetTimeStamp(string Hash);
    }
    public enum HashAlgorithm
    {
        SHA256,
        SHA384,
        SHA512,
        SHA1
    }

    public enum CertSource
    {
        store,
        file
    }

    public enum PDFSignatureType
    {
        Invisible,
        Visible,
        MDP
    }

    // Defines common PDF signature parameters.
    public struct PDFSignatureConfig
    {
        public PDFSignatureType PDFSignatureType;
        public string SignatureReason;
        public bool AllowFillInForms;
        public bool AllowComment;
        public bool InnerSignature;
        public bool SaveSignedPDF;
        public bool SigWidgetOnFirstPage;
        public HashAlgorithm HashAlgorithm;
    }
}
