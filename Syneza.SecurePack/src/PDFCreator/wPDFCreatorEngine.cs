/*
 * Converts a file to PDF by printing it to the PDFCreator printer. all2pdf picks a route by
 * extension: Word for documents, a blank Word document holding the picture for images, Excel for
 * workbooks, and PDFCreator's own cPrintFile for text and HTML. Each route calls
 * RunAndSettingsPDFCreator, sends one print job, spins until PDFCreator counts it, clears
 * cPrinterStop so conversion runs, and spins until the queue is empty. In finally each route quits
 * its Office application and calls ClosePDFCreator, which releases m_PdfCreator. The static
 * printer name comes from the registry in the constructor and is shared by all instances.
 */
using System;
using System.Configuration;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Win32;
using Syneza.Debug;

using Excel = Microsoft.Office.Interop.Excel;
using PDFCreator;
using Word = Microsoft.Office.Interop.Word;

namespace Syneza.SecurePack.PDFCreator
{
  public partial class WPdfCreatorEngine
  {
    #region private static members
    /// <summary>
    /// Overwritten by every constructor, so all instances use the value read last; it is also
    /// passed to every WDebugSupp created here.
    /// </summary>
    static private string PDFCreatorPrinterName = string.Empty;
    /// <summary>
    /// The printer-restore steps in the finally blocks and in ClosePDFCreator run only when this is
    /// non-empty.
    /// </summary>
    static private string DefaultPrinterName = string.Empty;
    #endregion

    #region SUPPORTED_TYPE
    private struct SUPPORTED_TYPE
    {
      /// <summary>
      /// isPodporovanyTypSouboru searches this string, while all2pdf switches on the single
      /// constants below, so an extension added to one must be added to the other.
      /// </summary>
      public const string m_csSUPPORTED_TYPES = ".docx|.doc|.rtf|.xls|.xlsx|.jpg|.jpeg|.tif|.tiff|.bmp|.png|.gif|.txt|.html|.htm";

      public const string DOC = ".doc";
      public const string DOCX = ".docx";
      public const string RTF = ".rtf";
      public const string XLS = ".xls";
      public const string XLSX = ".xlsx";
      public const string JPG = ".jpg";
      public const string JPEG = ".jpeg";
      public const string TIF = ".tif";
      public const string TIFF = ".tiff";
      public const string BMP = ".bmp";
      public const string PNG = ".png";
      public const string GIF = ".gif";
      public const string TXT = ".txt";
      public const string HTML = ".html";
      public const string HTM = ".htm";
    }
    #endregion

    /// <summary>
    /// reference to PDFCreator
    /// </summary>
    private clsPDFCreatorError m_pErr;
    /// <summary>
    /// ClosePDFCreator releases and nulls this at the end of every conversion, so each route
    /// depends on RunAndSettingsPDFCreator having left it usable before the wait loops read
    /// cCountOfPrintjobs.
    /// </summary>
    private clsPDFCreator m_PdfCreator;

    /// <summary>
    /// our target file extension - we want to convert files to PDF (.PDF)
    /// </summary>
    private const int m_cnTypeFilePDF_A = 9;

    public WPdfCreatorEngine()
    {
      PDFCreatorPrinterName = GetPrinterName();
    }

    #region Event handling
    private void _PDFCreator_eError()
    {
      // Keeps the error object so ClosePDFCreator can release it together with m_PdfCreator.
      m_pErr = m_PdfCreator.cError;
    }

    private void _PDFCreator_eReady()
    {
      //pdfmaker settings
      m_PdfCreator.cPrinterStop = true;
    }
    #endregion

    #region Ini read, update

    /// <summary>
    /// Funkce zjisti jakou PDFCreator tiskarnu pouzivame
    /// </summary>
    /// <returns>string, jmeno typu tiskarny pro convert do PDF</returns>
    /// <remarks>
    /// </remarks>
    private string GetPrinterName()
    {
      // On the first construction PDFCreatorPrinterName is still empty when it is passed to this
      // logger.
      WDebugSupp oDbg = new WDebugSupp(PDFCreatorPrinterName);

      string printerName = string.Empty;
      // The Wow6432Node path is the 32-bit registry view on 64-bit Windows, where this key is
      // read.
      RegistryKey oRegKey = Registry.LocalMachine.OpenSubKey(WObecne.Is64bitOS ? @"SOFTWARE\Wow6432Node\Syneza\SecureSuit" : @"SOFTWARE\Syneza\SecureSuit");

      if (oRegKey != null)
      {
        // A missing value yields the default "PDFCreator", and Trim turns a blank value into an
        // empty string, which the next line also maps to "PDFCreator".
        string tmpPrinterName = ((string)oRegKey.GetValue("SnPdfCreator", "PDFCreator")).Trim();
        printerName = string.IsNullOrEmpty(tmpPrinterName) ? "PDFCreator" : tmpPrinterName;
      }
      else
      {
        printerName = "PDFCreator";
      }
      oDbg.WriteLn(@"- PDFCreator printer: " + printerName);

      return printerName;
    }

    /// <summary>
    /// Funkce zjisti jakou tiskarnu je nastavena jako default
    /// </summary>
    /// <remarks>
    /// </remarks>
    private string GetInternalDefaultPrinter()
    {
      WDebugSupp oDbg = null;

      // Windows writes the printer name into this 256-character buffer; size goes in as the
      // capacity and comes back as the length Windows reports.
      System.Text.StringBuilder defalutPrinter = null;
      try
      {
        oDbg = new WDebugSupp(PDFCreatorPrinterName);

        defalutPrinter = new System.Text.StringBuilder(256);
        int size = defalutPrinter.Capacity;

        // On a false return only the error code is logged, and the method returns whatever the
        // buffer holds.
        if (!Win32.GetDefaultPrinter(defalutPrinter, ref size))
        {
          oDbg.WriteLn("- GetDefaultPrinter, win32api err: " + Marshal.GetLastWin32Error() + @" [FALSE]");
        }
      }
      catch (Exception ex)
      {
        oDbg.WriteLn(@" - nepodarilo se zjistit tiskarnu pomoci WinApi. " + ex.Message + @" [FALSE]");
        // Reached only when an exception was thrown; it falls back to the default printer that
        // PDFCreator reports.
        try
        {
          defalutPrinter.Append(m_PdfCreator.cDefaultPrinter);
        }
        catch (Exception exc)
        {
          oDbg.WriteLn(@" - nepodarilo se zjistit defaultni tiskarnu pomoci PDFCreatoru. : " + exc.Message + @" [FALSE]");
        }
      }

      return defalutPrinter.ToString();
    }

    /// <summary>
    /// Funkce zjisti jakou tiskarnu je nastavena jako default
    /// </summary>
    /// <remarks>
    /// </remarks>
    private string GetDefaultPrinter()
    {
      WDebugSupp oDbg = new WDebugSupp(PDFCreatorPrinterName);
      string printerName = string.Empty;

      RegistryKey oRegKey = Registry.LocalMachine.OpenSubKey(WObecne.Is64bitOS ? @"SOFTWARE\Wow6432Node\Syneza\SecureSuit" : @"SOFTWARE\Syneza\SecureSuit");

      string sValue = "";

      if (oRegKey != null)
      {
        // The flag is compared after ToUpper and Trim, so " true " and "True" both query the
        // printer, while "false" or any other text returns an empty name.
        sValue = ((string)oRegKey.GetValue("GetDefaultPrinter", "true")).ToUpper().Trim();
        printerName = sValue == "TRUE" ? GetInternalDefaultPrinter() : string.Empty;
      }
      else
      {
        // With no registry key, the default printer is always queried.
        printerName = GetInternalDefaultPrinter();
      }

      return printerName;
    }
    #endregion

    /// <summary>
    /// Process init: do some controls
    /// </summary>
    /// <param name="ErrText"></param>
    /// <param name="debug"></param>
    /// <returns></returns>
    public bool Init(out string ErrText, WDebugSupp debug)
    {
      ErrText = string.Empty;

      try
      {
        WDebugSupp oDbg = new WDebugSupp(PDFCreatorPrinterName);
        WObecne.Init(oDbg);

        oDbg.WriteLn(@"--------------------------------------------------------------------------------------------------");
        oDbg.WriteLn(@"- WPDfCreatorEngine.Init");

        // Control installed office
        bool bSuccesInit = true;

        // Succeeds only when both the Office check and the PDFCreator check pass; an exception
        // from either also yields false, with its message in ErrText.
        if (WObecne.IsInstalledWordAndExcel() && WObecne.IsPDFCreatorInstalled())
        {
          oDbg.WriteLn(@"- PDFCreato, Office installed [true]");
          bSuccesInit = true;
        }
        else
        {
          ErrText = @"- Office or PDFCreator notinstalled. [false]";
          bSuccesInit = false;
        }
        return bSuccesInit;
      }
      catch (Exception ex)
      {
        ErrText = ex.Message;
        return false;
      }
    }

    /// <summary>
    /// The file type is be converted by WSecurepdfPacker
    /// </summary>
    /// <param name="extens"></param>
    /// <returns></returns>
    public bool isPodporovanyTypSouboru(string extens)
    {
      // Case is ignored, so ".PNG" is found and the method returns true. The test is a substring
      // search of the pipe-joined list and does not split it into entries.
      return SUPPORTED_TYPE.m_csSUPPORTED_TYPES.IndexOf(extens, StringComparison.OrdinalIgnoreCase) >= 0;
    }

    public bool Do2PDFconversion(string sourcefile, ref string destinfile, out string errortext)
    {
      return all2pdf(sourcefile, ref destinfile, out errortext);
    }

    /// <summary>
    /// process done: set back default printer
    /// </summary>
    public void Done()
    {

    }

    /// <summary>
    /// Call need conversion 
    /// </summary>
    /// <param name="sourcefilename">source file FULL path</param>
    /// <param name="destfile">destination file FULL path</param>
    /// <returns> true, if conversion is a success</returns>
    #region all2pdf

    public bool all2pdf(string sourcefilename, ref string destfile, out string errortext)
    {
      // Each conversion makes its own logger and passes it to the static helpers before
      // dispatching, so they log to the same target.
      WDebugSupp oDbg = new WDebugSupp(PDFCreatorPrinterName);

      oDbg.WriteLn(@"----------------------------");
      oDbg.WriteLn(@" all2pdf");

      WObecne.Init(oDbg);
      TimerForPDFCreator.Init(oDbg);
      WPDFCreatorProc.Init(oDbg);

      string sExt = Path.GetExtension(sourcefilename);
      // The extension is lowercased before matching, so "Report.DOCX" goes to doc2pdf; a file with
      // no extension gives "" and falls to default. On success destfile, which comes in as a bare
      // name, goes out as a full path.
      switch (sExt.ToLower())
      {
        case SUPPORTED_TYPE.DOCX:
        case SUPPORTED_TYPE.DOC:
        case SUPPORTED_TYPE.RTF:
          return doc2pdf(sourcefilename, ref destfile, out errortext);

        case SUPPORTED_TYPE.XLS:
        case SUPPORTED_TYPE.XLSX:
          return xls2pdf(sourcefilename, ref destfile, out errortext);

        case ".jpg":
        case ".jpeg":
        case ".tif":
        case ".tiff":
        case ".bmp":
        case ".png":
        case ".gif":
          return Image2pdf(sourcefilename, ref destfile, out errortext);

        case ".txt":
        case ".htm":
        case ".html":
          return txt2pdf(sourcefilename, ref destfile, out errortext);

        default:
          errortext = "Typ souboru daný příponou '" + sExt.ToLower() + "' není podporován pro konverzi.";
          return false;
      }
    }
    #endregion

    #region Image2pdf
    public bool Image2pdf(string sourcefilename, ref string destfile, out string errortext)
    {
      //dbg
      WDebugSupp oDbg = new WDebugSupp(PDFCreatorPrinterName);
      oDbg.WriteLn(@"- Image2pdf");
      Word.ApplicationClass wordApp = null;
      Word.Document doc = null;

      object doNotSave = Type.Missing;
      object visibility = true;
      object falseValue = false;

      errortext = string.Empty;

      try
      {
        FileInfo sourceFile = new FileInfo(sourcefilename);

        // Run PDFCreator
        if (!RunAndSettingsPDFCreator(sourceFile, destfile, ref errortext))
        {
          return false;
        }

        // A fresh Word instance only hosts a blank document into which the picture is inserted.
        wordApp = new Word.ApplicationClass();

        doc = wordApp.Documents.Add(ref doNotSave, ref doNotSave, ref doNotSave, ref doNotSave);

        if (doc == null)
        {
          errortext = "Nepodařilo se přidat word dokument";
          return false;
        }

        // The third argument, set to true, is SaveWithDocument, so the picture is embedded rather
        // than only linked.
        doc.Shapes.AddPicture(sourcefilename, ref doNotSave, ref visibility, ref doNotSave, ref doNotSave, ref doNotSave, ref doNotSave, ref doNotSave);

        // Routes Word's PrintOut to the PDFCreator printer instead of the current one.
        wordApp.ActivePrinter = PDFCreatorPrinterName;
        oDbg.WriteLn(@"- Word: Aktualni tiskarna: " + wordApp.ActivePrinter);

        object paramBackground = true;
        object paramPageNumber = true;
        object paramRange = Word.WdPrintOutRange.wdPrintAllDocument;
        object paramFrom = Type.Missing;
        object paramTo = Type.Missing;
        object paramOutputFileName = Type.Missing;
        object paramItem = Word.WdPrintOutItem.wdPrintDocumentContent;
        object paramCopies = 1;
        object paramPages = Type.Missing;
        object paramPageType = Word.WdPrintOutPages.wdPrintAllPages;
        object paramPrintToFile = false;
        object paramCollate = Type.Missing;
        object paramScale = Type.Missing;
        object paramDuplex = Type.Missing;
        object paramManual = Type.Missing;
        object paramPaperSize = Type.Missing;
        object paramReplace = Type.Missing;
        object paramZoomPaperWidth = Type.Missing;
        object paramZoomPaperHeight = Type.Missing;

        // With Background set to true, PrintOut can return before the job is spooled, so the count
        // loops below do the actual waiting.
        wordApp.PrintOut(
          ref paramBackground, ref paramPageNumber,
          ref paramRange, ref paramFrom, ref paramTo,
          ref paramOutputFileName, ref paramItem, ref paramCopies,
          ref paramPages, ref paramPageType, ref paramPrintToFile,
          ref paramCollate, ref paramScale, ref paramDuplex,
          ref paramManual, ref paramPaperSize, ref paramReplace,
          ref paramZoomPaperWidth, ref paramZoomPaperHeight);

        oDbg.WriteLn(@"- Word: document sent printed.");

        // A busy spin with no sleep or timeout; it ends only when exactly one job is queued, which
        // relies on PDFCreator holding the job while cPrinterStop is true.
        do
        {
        }
        while (m_PdfCreator.cCountOfPrintjobs != 1);
        oDbg.WriteLn(@"- PdfCreator: docs in queue.");

        //pdfmaker settings
        m_PdfCreator.cPrinterStop = false;
        oDbg.WriteLn(@"- PDFCreator: printer started");

        //pockej, dokud neni vse v PDFCreatoru prekonvertovano:
        do
        {
        }
        while (m_PdfCreator.cCountOfPrintjobs != 0);
        oDbg.WriteLn(@"- PdfCreator: ALL CONVERTED.");

        // The result path is the source directory plus the bare name and ".pdf"; for example,
        // C:\in\a.png with destfile "a" gives C:\in\a.pdf.
        destfile = Path.GetDirectoryName(sourcefilename) + @"\" + destfile + ".pdf";

        return true;
      }
      catch (Exception exc)
      {
        oDbg.WriteLn(@"- Chyba: " + exc.Message);
        errortext = exc.Message;
        return false;
      }
      finally
      {
        oDbg.WriteLn(@"- finally:");
        // Every open document is closed with SaveChanges false and its COM wrapper released before
        // Word quits.
        if ((wordApp != null) && (wordApp.Documents != null))
        {
          foreach (Word.Document oDoc in wordApp.Documents)
          {
            oDoc.Close(ref falseValue, ref doNotSave, ref doNotSave);
            Marshal.ReleaseComObject(oDoc);
            oDbg.WriteLn(@" WORD COM releazed OK");
          }
        }

        if (wordApp != null)
        {
          //nastavime zpet defaultni tiskarnu:
          try
          {
            // Restores Word's active printer only when a default printer name is known.
            if (((!string.IsNullOrEmpty(DefaultPrinterName))) && (!string.IsNullOrEmpty(wordApp.ActivePrinter)))
            {
              wordApp.ActivePrinter = DefaultPrinterName;
              oDbg.WriteLn("- Set back the default printer");
            }
          }
          catch (Exception exc)
          {
            oDbg.WriteLn(@"- ERR Setting back default printer. " + exc.Message);
          }

          //wordApp quit:
          try
          {
            wordApp.Quit(ref falseValue, ref doNotSave, ref doNotSave);
            oDbg.WriteLn(@"- wordApp.Quit OK");
          }
          catch (Exception ex)
          {
            oDbg.WriteLn(@"- wordApp.Quit err " + ex.Message);
          }
          // Released even when Quit failed, so the wrapper is always dropped.
          Marshal.ReleaseComObject(wordApp);
          wordApp = null;
        }
        //close PDFCreator:
        ClosePDFCreator(ref errortext);
        // Collecting and then waiting for finalizers lets any COM wrappers still unreferenced be
        // finalized before the next step.
        GC.Collect();
        GC.WaitForPendingFinalizers();


        // Runs last on every path, after ClosePDFCreator, whether or not cClose succeeded.
        WPDFCreatorProc.KillAllPDFCreators();
        oDbg.WriteLn(@"  Image2pdf end = ok");
      }
    }
    #endregion

    #region Text 2 PDF
    public bool txt2pdf(string sourcefilename, ref string destfile, out string errortext)
    {
      WDebugSupp oDbg = new WDebugSupp(PDFCreatorPrinterName);

      oDbg.WriteLn(@" txt2pdf");
      errortext = string.Empty;

      try
      {
        FileInfo sourceFile = new FileInfo(sourcefilename);

        // Run PDFCreator
        if (!RunAndSettingsPDFCreator(sourceFile, destfile, ref errortext))
        {
          return false;
        }

        //nastaveni defaultni tiskarny:
        m_PdfCreator.cDefaultPrinter = PDFCreatorPrinterName;
        m_PdfCreator.cPrintFile(sourceFile.FullName);
        oDbg.WriteLn(@"- PDFCreator: files in queue.");

        // Gives the print dialog time to appear before it is searched for.
        Thread.Sleep(300);
        if (Path.GetExtension(sourcefilename).ToLower() == ".html" || Path.GetExtension(sourcefilename).ToLower() == ".htm")
        {
          // "#32770" is the Windows dialog class; with a null title, the first such top-level
          // window found is taken.
          int FormHandle = Win32.FindWindow("#32770", null);
          oDbg.WriteLn(@"- print dialog not found. " + ((FormHandle == 0) ? "[FALSE]" : "[TRUE]"));
          IntPtr intPtr = Win32.FindWindowEx(new IntPtr(FormHandle), IntPtr.Zero, "Button", "&Tisk");
          oDbg.WriteLn(@"- print button not found. " + ((intPtr != IntPtr.Zero) ? "[TRUE]" : "[FALSE]"));
          // With no button found an exception is thrown, which the catch below turns into a false
          // return with its message.
          if (intPtr != IntPtr.Zero)
          {
            uint BN_CLICKED = 245;
            Win32.SendMessage((int)intPtr, BN_CLICKED, 0, (int)System.IntPtr.Zero);
          }
          else
          {
            throw new Exception("PDFCreator print dialog got no button ");
          }
        }
        //pockej, dokud neni vse v PDFCreatoru prekonvertovano:
        do
        {
        }
        while (m_PdfCreator.cCountOfPrintjobs != 1);
        oDbg.WriteLn(@"- PdfCreator: docs in queue");

        //pdfmaker settings
        m_PdfCreator.cPrinterStop = false;
        oDbg.WriteLn(@"- PDFCreator: printer started");

        do
        {
        }
        while (m_PdfCreator.cCountOfPrintjobs != 0);
        oDbg.WriteLn(@"- PdfCreator: all files  converted");

        destfile = Path.GetDirectoryName(sourcefilename) + @"\" + destfile + ".pdf";

        return true;
      }
      catch (Exception exc)
      {
        oDbg.WriteLn(exc.Message);
        errortext = exc.Message;
        return false;
      }
      finally
      {
        //close PDFCreator:
        ClosePDFCreator(ref errortext);
        GC.Collect();
        GC.WaitForPendingFinalizers();

        WPDFCreatorProc.KillAllPDFCreators();
      }
    }
    #endregion

    #region Word 2 PDF
    /// <summary>
    /// Convert word 2003, word 2007
    /// </summary>
    /// <param name="sourcefilename"></param>
    /// <param name="destfile"></param>
    /// <param name="errortext"></param>
    /// <returns></returns>
    public bool doc2pdf(string sourcefilename, ref string destfile, out string errortext)
    {
      WDebugSupp oDbg = new WDebugSupp(PDFCreatorPrinterName);

      oDbg.WriteLn(@"- --------------------------");
      oDbg.WriteLn(@"- doc2pdf");

      Word.ApplicationClass oWord = null;
      string sActualPrinter = string.Empty;
      object falseValue = false;
      object wTrue = false;
      object doNotSave = Type.Missing;
      errortext = string.Empty;

      try
      {
        FileInfo sourceFile = new FileInfo(sourcefilename);

        // Run PDFCreator
        if (!RunAndSettingsPDFCreator(sourceFile, destfile, ref errortext))
        {
          return false;
        }
        // OPEN wORD
        {
          // A new Word instance is started for every document; its active printer is switched to
          // PDFCreator before the document is opened.
          oWord = new Word.ApplicationClass();

          oDbg.WriteLn(@"- Word: object was created.");
          oDbg.WriteLn(@"- Word: set print all document.");

          oWord.ActivePrinter = PDFCreatorPrinterName;
          oDbg.WriteLn(@"- Word: PDFCreator printer activated. " + oWord.ActivePrinter + @" ");

          object wdDocName = sourceFile.FullName;
          // The second argument false is ConfirmConversions, so Word does not ask about converting
          // formats such as RTF.
          Word.Document oDoc = oWord.Documents.Open(
                          ref wdDocName,
                          ref falseValue,
                          ref wTrue,
                          ref doNotSave, ref doNotSave,
                          ref doNotSave, ref doNotSave,
                          ref doNotSave, ref doNotSave,
                          ref doNotSave, ref doNotSave,
                          ref doNotSave, ref doNotSave,
                          ref doNotSave, ref doNotSave,
                          ref doNotSave);

          // A null document ends the route with false, and the finally block still quits Word and
          // closes PDFCreator.
          if (oDoc == null)
          {
            errortext = "Nepodařilo se otevřít word dokument";
            oDbg.WriteLn("Nepodařilo se otevřít word dokument");
            return false;
          }

          oDbg.WriteLn(string.Format(@"- Word: document {0} open ok ", wdDocName));
          // Reads ActiveWindow, so this line throws if Word has no active window; the catch below
          // then returns false.
          oDbg.WriteLn("Word: Active win title: " + oWord.ActiveWindow.Caption);

          object paramBackground = true;
          object paramPageNumber = true;
          object paramRange = Word.WdPrintOutRange.wdPrintAllDocument;
          object paramFrom = Type.Missing;
          object paramTo = Type.Missing;
          object paramOutputFileName = Type.Missing;
          object paramItem = Word.WdPrintOutItem.wdPrintDocumentContent;
          object paramCopies = 1;
          object paramPages = Type.Missing;
          object paramPageType = Word.WdPrintOutPages.wdPrintAllPages;
          object paramPrintToFile = false;
          object paramCollate = Type.Missing;
          object paramScale = Type.Missing;
          object paramDuplex = Type.Missing;
          object paramManual = Type.Missing;
          object paramPaperSize = Type.Missing;
          object paramReplace = Type.Missing;
          object paramZoomPaperWidth = Type.Missing;
          object paramZoomPaperHeight = Type.Missing;

          oWord.PrintOut(
            ref paramBackground, ref paramPageNumber,
            ref paramRange, ref paramFrom, ref paramTo,
            ref paramOutputFileName, ref paramItem, ref paramCopies,
            ref paramPages, ref paramPageType, ref paramPrintToFile,
            ref paramCollate, ref paramScale, ref paramDuplex,
            ref paramManual, ref paramPaperSize, ref paramReplace,
            ref paramZoomPaperWidth, ref paramZoomPaperHeight);

          oDbg.WriteLn(@"- Word: document was sent printOut");

          // Exact-one-job wait followed by release and wait-for-empty, as in Image2pdf.
          do
          {
          }
          while (m_PdfCreator.cCountOfPrintjobs != 1);
          oDbg.WriteLn(@"- PdfCreator: docs are in queue");

          //pdfmaker settings                  
          m_PdfCreator.cPrinterStop = false;
          oDbg.WriteLn(@"- PDFCreator printer started.");


          do
          {
          }
          while (m_PdfCreator.cCountOfPrintjobs != 0);
          oDbg.WriteLn(@"- PdfCreator: all files converted ");

          destfile = Path.GetDirectoryName(sourcefilename) + @"\" + destfile + ".pdf";
          return true;
        }
      }
      catch (Exception exc)
      {
        oDbg.WriteLn(@"- ERROR: " + exc.Message);
        errortext = exc.Message;
        return false;
      }
      finally
      {
        if ((oWord != null) && (oWord.Documents != null))
        {
          // Closes and releases every document Word still has open, without saving.
          foreach (Word.Document oDoc in oWord.Documents)
          {
            oDoc.Close(ref falseValue, ref doNotSave, ref doNotSave);
            Marshal.ReleaseComObject(oDoc);
          }
        }

        if (oWord != null)
        {
          try
          {
            if ((!string.IsNullOrEmpty(sActualPrinter)) && (!string.IsNullOrEmpty(oWord.ActivePrinter)))
            {
              oWord.ActivePrinter = sActualPrinter;
              oDbg.WriteLn(@"- Set back the default printer.");
            }
          }
          catch (Exception exc)
          {
            oDbg.WriteLn(@"- Err set back def printer: " + exc.Message);
          }

          try
          {
            // Quit and ReleaseComObject share one try, so if Quit throws, the release and the null
            // assignment are skipped.
            oWord.Quit(ref falseValue, ref doNotSave, ref doNotSave);
            Marshal.ReleaseComObject(oWord);
            oWord = null;
          }
          catch (Exception exc)
          {
            oDbg.WriteLn(@"- Err wordApp.Quit: " + exc.Message);
          }
        }
        ClosePDFCreator(ref errortext);
        GC.Collect();
        GC.WaitForPendingFinalizers();

        WPDFCreatorProc.KillAllPDFCreators();

        oDbg.WriteLn(@"- doc2pdf END");
      }
    }
    #endregion

    #region Excel 2 PDF
    /// <summary>
    /// Konvert Excel to PDF
    /// </summary>
    /// <param name="sourcefilename"></param>
    /// <param name="destfile"></param>
    /// <param name="errortext"></param>
    /// <returns></returns>
    public bool xls2pdf(string sourcefilename, ref string destfile, out string errortext)
    {
      WDebugSupp oDbg = new WDebugSupp(PDFCreatorPrinterName);

      oDbg.WriteLn(@"- --------------------------");
      oDbg.WriteLn(@"- xls2pdf");

      errortext = string.Empty;
      object doNotSave = Type.Missing;

      Excel.Application oExcel = null;
      Excel.Workbook oBook = null;

      try
      {
        FileInfo sourceFile = new FileInfo(sourcefilename);

        // Run PDFCreator
        if (!RunAndSettingsPDFCreator(sourceFile, destfile, ref errortext))
        {
          return false;
        }

        oExcel = new Excel.ApplicationClass();

        // A hidden instance with DisplayAlerts off keeps Excel from stopping on message boxes
        // during open and print.
        oExcel.Visible = false;
        oExcel.DisplayAlerts = false;
        oDbg.WriteLn(@"- Excel: object created. ");

        oDbg.WriteLn(@"- Excel: active printer is: " + oExcel.ActivePrinter + @" ");

        // Only the file name is given; every other open option keeps Excel's default.
        oBook = oExcel.Workbooks.Open(sourcefilename, doNotSave, doNotSave, doNotSave, doNotSave, doNotSave, doNotSave, doNotSave, doNotSave, doNotSave, doNotSave, doNotSave, doNotSave, doNotSave, doNotSave);
        oDbg.WriteLn(@"- Excel: document was opened. ");

        if (oBook == null)
        {
          errortext = @"Nepodařilo se otevřít dokument";
          oDbg.WriteLn(errortext);
          return false;
        }

        oDbg.WriteLn(string.Format(@"- Word: document was opened. Intput file name {0} ", sourcefilename));

        // Prints pages 1 through 9999, one copy, no preview, to the PDFCreator printer; 9999
        // serves as an upper page bound so that every page is included.
        oBook.Sheets.PrintOut(1, 9999, 1, false, PDFCreatorPrinterName, false, false, doNotSave);
        oDbg.WriteLn(@"- Excel: document was send printOut. ");

        oDbg.WriteLn(@"- PdfCreator: printer is stop: " + m_PdfCreator.cPrinterStop.ToString());
        //pockej, dokud neni vse v PDFCreatoru v rade:
        do
        {
        }
        while (m_PdfCreator.cCountOfPrintjobs < 1);
        oDbg.WriteLn(@"- PdfCreator: documents are in queue. ");

        //pdfmaker settings: vypalime!
        m_PdfCreator.cPrinterStop = false;
        oDbg.WriteLn(@"- PDFCreator: printer was started. ");


        //pockej, dokud neni vse v PDFCreatoru prekonvertovano:
        do
        {
        }
        while (m_PdfCreator.cCountOfPrintjobs != 0);
        oDbg.WriteLn(@"- PdfCreator: all files was converted. [ok]");

        destfile = Path.GetDirectoryName(sourcefilename) + @"\" + destfile + ".pdf";
        oDbg.WriteLn(string.Format("- converted file: {0} ", destfile));
        return true;
      }
      catch (Exception exc)
      {
        oDbg.WriteLn(@"- ERROR: " + exc.Message);
        errortext = exc.Message;
        return false;
      }
      finally
      {
        object falseValue = false;
        oDbg.WriteLn(@"- --------------");
        oDbg.WriteLn(@"- finally block:");
        if ((oExcel != null) && (oBook != null))
        {
          // Closes the workbook with SaveChanges false; it runs only when the open succeeded.
          oBook.Close(falseValue, doNotSave, doNotSave);
          oDbg.WriteLn(@"- excel document clear ");
        }
        if (oExcel != null)
        {
          //nastavime zpet defaultni tiskarnu:
          try
          {
            if ((!string.IsNullOrEmpty(DefaultPrinterName)) && (!string.IsNullOrEmpty(oExcel.ActivePrinter)))
            {
              // Uses Win32.SetDefaultPrinter, which changes the default printer itself rather than
              // Excel's own setting.
              if (!Win32.SetDefaultPrinter(DefaultPrinterName))
              {
                oDbg.WriteLn(@"- SetDefaultPrinter, win32api error: " + Marshal.GetLastWin32Error() + @" [FALSE]");
              }
              else
              {
                oDbg.WriteLn(@"- Set back the default printer. ");
              }
            }
          }
          catch (Exception exc)
          {
            oDbg.WriteLn(@"- Set back the default printer. [FALSE], Description: " + exc.Message);
          }
          //Excel quit:
          try
          {
            oExcel.Quit();
            oDbg.WriteLn(@"- Quit Excel application. ");
          }
          catch (Exception exc)
          {
            oDbg.WriteLn(@"- Quit Excel application. [FALSE] Description: " + exc.Message);
          }
          // Released after Quit whether Quit succeeded or not.
          Marshal.ReleaseComObject(oExcel);
          oExcel = null;
        }
        //close PDFCreator:
        ClosePDFCreator(ref errortext);
        GC.Collect();
        GC.WaitForPendingFinalizers();

        WPDFCreatorProc.KillAllPDFCreators();

        oDbg.WriteLn(@"- xls2pdf: CLEAR ALL. ");
      }
    }
    #endregion

    #region Other functions

    /// <summary>
    /// Read settings for process time control
    /// </summary>
    /// <param name="l_nTimeOutTimer"></param>
    /// <param name="l_nTimeKillProces"></param>
    private void ReadSettingsTimeForPDFCreator(out int l_nTimeOutTimer, out int l_nTimeKillProces)
    {
      WDebugSupp oDbg = new WDebugSupp(PDFCreatorPrinterName);

      // A missing or non-numeric setting falls back to 300 for the timer and 5 for the kill time.
      if (!int.TryParse(ConfigurationSettings.AppSettings["TimeOutTimer"], out l_nTimeOutTimer))
      {
        l_nTimeOutTimer = 300;
      }
      if (!int.TryParse(ConfigurationSettings.AppSettings["TimeKillProces"], out l_nTimeKillProces))
      {
        l_nTimeKillProces = 5;
      }

      oDbg.WriteLn(string.Format(@"- Cas ukonceni timeru v sekundach: {0}", l_nTimeOutTimer));
      oDbg.WriteLn(string.Format(@"- Maximalni doba bebehu procesu PDFcreator {0}, pak bude killnut.", l_nTimeKillProces));
    }

    private bool ClosePDFCreator(ref string errortext)
    {
      WDebugSupp oDbg = new WDebugSupp(PDFCreatorPrinterName);

      // Does nothing and returns true when no PDFCreator object exists.
      if (m_PdfCreator != null)
      {
        try
        {
          // Stopping the printer first means PDFCreator converts no further jobs while it is being
          // closed.
          m_PdfCreator.cPrinterStop = true;
          oDbg.WriteLn("- PDFCreator printer stopped. ");
        }
        catch (Exception exc)
        {
          string sErr = @"- PDFCreator stopping err: " + exc.Message;
          oDbg.WriteLn(sErr);
          errortext = errortext + sErr;
        }
        //nastaveni defaultni tiskarny:
        if (!string.IsNullOrEmpty(DefaultPrinterName) && DefaultPrinterName != m_PdfCreator.cDefaultPrinter)
        {
          try
          {
            if (!Win32.SetDefaultPrinter(DefaultPrinterName))
            {
              oDbg.WriteLn(@"- SetDefaultPrinter, win32api error: " + Marshal.GetLastWin32Error() + @" [FALSE]");
            }
            else
            {
              oDbg.WriteLn(@"- Set back default printer. ");
            }
          }
          catch (Exception exc)
          {
            oDbg.WriteLn(@" Err setting back default printer(Win32.SetDefaultPrinter). " + exc.Message);

              // If the Win32 call throws, PDFCreator's own setter is tried; if that also fails,
              // the method returns false and skips the close and release steps below.
              try
              {
                  oDbg.WriteLn(@"- Default printer now is: " + DefaultPrinterName + @" ");
                  m_PdfCreator.cDefaultPrinter = DefaultPrinterName;
                  oDbg.WriteLn(string.Format(@"- Default printer now is: {0}, Default printer will be set: {1}", m_PdfCreator.cDefaultPrinter, DefaultPrinterName));
                  oDbg.WriteLn(@"- PdfCreator: the default printer set back.");
              }
              catch (Exception exc2)
              {
                  oDbg.WriteLn(@"- The PDFCreator dont back a default printer(m_oCreator.cDefaultPrinter). [FALSE] Description: " + exc2.Message);
                  return false;
              }
          }
        }
        else
        {
          oDbg.WriteLn(@"- PdfCreator: default printer set already.");
        }
        Thread tCreator = null;
        bool bOK = false;
        try
        {
          // Create thread for timer
          TimerForPDFCreator.Init(oDbg);
          // RunTimer runs on its own thread for as long as cClose runs; StopTimer and Abort in
          // finally end it on every outcome.
          tCreator = new Thread(TimerForPDFCreator.RunTimer);
          // Start thread
          tCreator.Start();
          oDbg.WriteLn(@"- Thread was created");

          // cClose is called only when PDFCreator reports its program running, so bOK stays false
          // and "NOK" is logged otherwise.
          if (m_PdfCreator.cProgramIsRunning)
          {
            bOK = m_PdfCreator.cClose();
          }
        }
        catch (Exception exc)
        {
          oDbg.WriteLn(@"- PDFCreator closing. err: " + exc.Message);
          return false;
        }
        finally
        {
          oDbg.WriteLn(string.Format(@"- PDFCreator closed. {0}", bOK ? @"OK" : @"NOK"));
          // Stop timer
          TimerForPDFCreator.StopTimer();
          tCreator.Abort();
          oDbg.WriteLn(string.Format(@"- Thread aborted. "));
        }

        // Pauses briefly between closing PDFCreator and releasing its COM objects.
        Thread.Sleep(200);
        //release COM objects:
        try
        {
          // The main object is released first. If releasing m_pErr throws, both fields keep their
          // references and the error is only logged.
          Marshal.ReleaseComObject(m_PdfCreator);
          Marshal.ReleaseComObject(m_pErr);

          m_PdfCreator = null;
          m_pErr = null;
        }
        catch (Exception exc)
        {
          oDbg.WriteLn(string.Format(@"- ReleaseComObject error. : " + exc.Message));
        }
      }
      // True also covers the case where cClose reported failure; only the failed printer restore
      // and an exception during closing return false.
      return true;
    }
    #endregion
  }
}
