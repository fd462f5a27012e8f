// Shared by the stand-ins for the OpenOffice CLI-UNO bridge (stubs/Uno), Word/Excel interop (stubs/Office)
// and the PDFCreator printer (stubs/PDFCreator), which link this file: it hands the rendering of a
// document to PDF to LibreOffice's headless converter
// (soffice --headless --convert-to pdf --outdir <dir> <file>).
// Settings: SOFFICE_PATH (the soffice executable, default "soffice" on PATH).
// Each process uses a private profile (-env:UserInstallation=file:///<temp>/soffice-profile-<pid>) so
// parallel runs don't clash; conversions within one process are serialised.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

namespace LibreOfficeHeadless
{
    internal static class Soffice
    {
        private static readonly object sync = new object();

        private static readonly string profileDir =
            Path.Combine(Path.GetTempPath(), "soffice-profile-" + Process.GetCurrentProcess().Id);

        static Soffice()
        {
            // The private profile lives as long as this process.
            AppDomain.CurrentDomain.ProcessExit += (s, e) =>
            {
                try { if (Directory.Exists(profileDir)) Directory.Delete(profileDir, true); }
                catch (IOException) { }
                catch (UnauthorizedAccessException) { }
            };
        }

        /// <summary>Seconds one conversion may take before soffice is killed.</summary>
        private const int TimeoutSeconds = 180;

        /// <summary>
        /// Renders <paramref name="source"/> to PDF at <paramref name="pdfPath"/> (replaced if present).
        /// <paramref name="pdfA"/> asks for PDF/A-1b. Throws IOException with soffice's message on failure.
        /// </summary>
        internal static void ConvertToPdf(string source, string pdfPath, bool pdfA)
        {
            if (!File.Exists(source))
                throw new FileNotFoundException("Source document not found: " + source, source);

            string outDir = Path.Combine(Path.GetTempPath(), "soffice-out-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(outDir);
            try
            {
                string format = pdfA ? "pdf:writer_pdf_Export:{\"SelectPdfVersion\":{\"type\":\"long\",\"value\":\"1\"}}" : "pdf";
                if (pdfA && IsSpreadsheet(source))
                    format = format.Replace("writer_pdf_Export", "calc_pdf_Export");
                string profile = new Uri(profileDir).AbsoluteUri;
                string args = "-env:UserInstallation=" + profile + " --headless --norestore --convert-to " + Quote(format)
                              + " --outdir " + Quote(outDir) + " " + Quote(Path.GetFullPath(source));
                string log = Run(args);

                string produced = Path.Combine(outDir, Path.GetFileNameWithoutExtension(source) + ".pdf");
                if (!File.Exists(produced))
                    throw new IOException("LibreOffice did not convert " + Path.GetFileName(source) + " to PDF. " + log.Trim());
                if (File.Exists(pdfPath))
                    File.Delete(pdfPath);
                File.Move(produced, pdfPath);
            }
            finally
            {
                try { Directory.Delete(outDir, true); } catch (IOException) { }
            }
        }

        private static bool IsSpreadsheet(string file)
        {
            string ext = Path.GetExtension(file).ToLowerInvariant();
            return ".xls|.xlsx|.xlsm|.xlsb|.xlt|.ods|.ots|.sxc|.stc|.csv".Split('|').Contains(ext);
        }

        private static string Run(string args)
        {
            string exe = Environment.GetEnvironmentVariable("SOFFICE_PATH");
            ProcessStartInfo psi = new ProcessStartInfo(string.IsNullOrEmpty(exe) ? "soffice" : exe, args);
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            psi.RedirectStandardError = true;
            psi.CreateNoWindow = true;
            lock (sync)
            {
                using (Process p = Process.Start(psi))
                {
                    StringBuilder output = new StringBuilder();
                    p.OutputDataReceived += (s, e) => { if (e.Data != null) lock (output) output.AppendLine(e.Data); };
                    p.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (output) output.AppendLine(e.Data); };
                    p.BeginOutputReadLine();
                    p.BeginErrorReadLine();
                    if (!p.WaitForExit(TimeoutSeconds * 1000))
                    {
                        try { p.Kill(); } catch (InvalidOperationException) { }
                        throw new IOException("LibreOffice conversion timed out after " + TimeoutSeconds + " s.");
                    }
                    p.WaitForExit();
                    lock (output) return output.ToString();
                }
            }
        }

        private static string Quote(string s)
        {
            return "\"" + s.Replace("\"", "\\\"") + "\"";
        }

        /// <summary>
        /// Spool folder of a printer: print jobs (copies of the printed documents) wait here until the
        /// printer renders them. Word/Excel PrintOut and PDFCreator's cPrintFile put jobs in; the
        /// PDFCreator stand-in takes them out.
        /// </summary>
        internal static string SpoolDir(string printerName)
        {
            StringBuilder safe = new StringBuilder();
            foreach (char c in printerName ?? string.Empty)
                safe.Append(char.IsLetterOrDigit(c) ? c : '_');
            string dir = Path.Combine(Path.Combine(Path.GetTempPath(), "printer-spool"), safe.ToString());
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>Puts a copy of <paramref name="document"/> into the printer's spool as one job.</summary>
        internal static void Spool(string printerName, string document)
        {
            if (string.IsNullOrEmpty(printerName))
                throw new IOException("No printer selected.");
            string job = Path.Combine(SpoolDir(printerName),
                DateTime.UtcNow.Ticks.ToString("D19") + "-" + Guid.NewGuid().ToString("N").Substring(0, 8) + Path.GetExtension(document));
            File.Copy(document, job + ".part");
            File.Move(job + ".part", job);
        }
    }
}
