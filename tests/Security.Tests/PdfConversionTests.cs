using System;
using System.IO;
using System.Text;
using SecurePack;
using SecurePackLibrary;
using Syneza.SecurePack.PdfConversion;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// Conversion to PDF with the OpenOffice engine (LibreOffice headless behind the UNO stand-in).
    /// </summary>
    public class PdfConversionTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "pdfconv-" + Guid.NewGuid().ToString("N"));

        public PdfConversionTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        /// <summary>
        /// ConversionToPdfLogic ignores Conv2Pdf's result and trusts the error text, so the engine
        /// must report a type it cannot convert in that text.
        /// </summary>
        [Fact]
        public void OpenOfficeEngine_RejectsUnsupportedType_WithoutWritingOutput()
        {
            string source = Path.Combine(dir, "data.xyz");
            File.WriteAllText(source, "not a document");
            string dest = Path.Combine(dir, "data.pdf");

            string err;
            bool ok = new WPdfConvertor().Conv2Pdf(source, dest, WPdfConvertor.TypPdfKonverze.OpenOffice, string.Empty, out err);

            Assert.False(ok);
            Assert.Contains("není podporován", err);
            Assert.False(File.Exists(dest));
        }
    }
}
