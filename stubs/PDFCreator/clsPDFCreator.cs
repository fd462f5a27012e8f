// Stands in for the PDFCreator 0.9 virtual printer's COM automation (clsPDFCreator, clsPDFCreatorError):
// the members the project calls. The printer's queue is its spool folder (LibreOfficeHeadless.Soffice
// .SpoolDir): Word/Excel PrintOut and cPrintFile put copies of documents there; while the printer is not
// stopped each job is rendered by LibreOffice's headless converter into the auto-save directory and
// file name set through cOption, then eReady is raised. A failed job raises eError with cError set.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LibreOfficeHeadless;

namespace PDFCreator
{
    public delegate void __clsPDFCreator_eReadyEventHandler();
    public delegate void __clsPDFCreator_eErrorEventHandler();

    public class clsPDFCreatorError
    {
        public int Number { get; internal set; }
        public string Description { get; internal set; }
    }

    public class clsPDFCreator
    {
        /// <summary>Name of the printer this program serves.</summary>
        public const string PrinterName = "PDFCreator";

        // Formats of the AutosaveFormat option the printer renders: 0 PDF, 9 PDF/A.
        private const int FormatPdf = 0;
        private const int FormatPdfA = 9;

        private static string defaultPrinter = Environment.GetEnvironmentVariable("PRINTER") ?? string.Empty;

        private readonly Dictionary<string, object> options = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private bool running;
        private bool printerStop;
        private bool processing;
        private int fileCounter;

        public event __clsPDFCreator_eReadyEventHandler eReady;
        public event __clsPDFCreator_eErrorEventHandler eError;

        public clsPDFCreator()
        {
            cError = new clsPDFCreatorError();
            options["UseAutosave"] = 0;
            options["UseAutosaveDirectory"] = 0;
            options["AutosaveDirectory"] = Path.GetTempPath();
            options["AutosaveFilename"] = "<Title>";
            options["AutosaveFormat"] = FormatPdf;
        }

        public clsPDFCreatorError cError { get; private set; }

        /// <summary>
        /// Starts the printer program. "/NoProcessingAtStartup" leaves the jobs already queued waiting;
        /// otherwise they are processed at once.
        /// </summary>
        public bool cStart(string Params, bool ForceInitialize)
        {
            running = true;
            printerStop = (Params ?? string.Empty).IndexOf("/NoProcessingAtStartup", StringComparison.OrdinalIgnoreCase) >= 0;
            ProcessQueue();
            return true;
        }

        public bool cProgramIsRunning { get { return running; } }

        public object get_cOption(string PropertyName)
        {
            object value;
            if (!options.TryGetValue(PropertyName, out value))
                throw new ArgumentException("Unknown option: " + PropertyName);
            return value;
        }

        public void set_cOption(string PropertyName, object Value)
        {
            if (!options.ContainsKey(PropertyName))
                throw new ArgumentException("Unknown option: " + PropertyName);
            options[PropertyName] = Value;
        }

        /// <summary>Empties the printer's queue.</summary>
        public void cClearCache()
        {
            foreach (string job in Jobs())
                File.Delete(job);
        }

        /// <summary>While true, jobs wait in the queue; setting it false processes them.</summary>
        public bool cPrinterStop
        {
            get { return printerStop; }
            set
            {
                printerStop = value;
                ProcessQueue();
            }
        }

        /// <summary>The system default printer, to which cPrintFile prints.</summary>
        public string cDefaultPrinter
        {
            get { return defaultPrinter; }
            set { defaultPrinter = value ?? string.Empty; }
        }

        /// <summary>Prints a file to the default printer (as the shell's print verb would).</summary>
        public void cPrintFile(string Filename)
        {
            if (!File.Exists(Filename))
                throw new FileNotFoundException("File not found: " + Filename, Filename);
            Soffice.Spool(cDefaultPrinter, Filename);
            ProcessQueue();
        }

        public int cCountOfPrintjobs
        {
            get { return Jobs().Length; }
        }

        public bool cClose()
        {
            bool wasRunning = running;
            running = false;
            return wasRunning;
        }

        private string[] Jobs()
        {
            return Directory.GetFiles(Soffice.SpoolDir(PrinterName))
                .Where(f => !f.EndsWith(".part", StringComparison.Ordinal))
                .OrderBy(f => f, StringComparer.Ordinal)
                .ToArray();
        }

        private void ProcessQueue()
        {
            if (!running || printerStop || processing)
                return;
            processing = true;
            try
            {
                foreach (string job in Jobs())
                {
                    try
                    {
                        Soffice.ConvertToPdf(job, OutputPath(), Convert.ToInt32(options["AutosaveFormat"]) == FormatPdfA);
                        File.Delete(job);
                        if (eReady != null)
                            eReady();
                    }
                    catch (Exception e)
                    {
                        File.Delete(job);
                        cError = new clsPDFCreatorError { Number = 1, Description = e.Message };
                        if (eError != null)
                            eError();
                    }
                    // The eReady handler may stop the printer again; the rest of the queue waits then.
                    if (printerStop)
                        break;
                }
            }
            finally
            {
                processing = false;
            }
        }

        private string OutputPath()
        {
            int format = Convert.ToInt32(options["AutosaveFormat"]);
            if (format != FormatPdf && format != FormatPdfA)
                throw new NotSupportedException("Auto-save format " + format + " is not rendered by this printer.");
            if (Convert.ToInt32(options["UseAutosave"]) == 0)
                throw new InvalidOperationException("Auto-save is off; this printer has no save dialog.");
            string dir = Convert.ToInt32(options["UseAutosaveDirectory"]) != 0
                ? Convert.ToString(options["AutosaveDirectory"]) : Path.GetTempPath();
            string name = Convert.ToString(options["AutosaveFilename"]);
            if (string.IsNullOrEmpty(name) || name.IndexOf('<') >= 0)
                name = "PDFCreator-" + (++fileCounter);
            return Path.Combine(dir, name + ".pdf");
        }
    }
}
