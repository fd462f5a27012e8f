using System;
using System.IO;
using Syneza.Debug;

using PDFCreator;

namespace Syneza.SecurePack.PDFCreator
{
  public partial class WPdfCreatorEngine
  {
    /// <summary>
    /// Spustí PDFCreator a nastaví automatické ukládání: výstup bude "adresář zdroje\destName.pdf",
    /// cesta, kterou volající sestaví po vyprázdnění fronty. Tiskárna zůstane zastavena
    /// (cPrinterStop = true), dokud volající úlohu nevloží do fronty.
    /// </summary>
    /// <param name="sourceFile">zdrojový soubor; jeho adresář je adresářem výstupu</param>
    /// <param name="destName">jméno výstupního souboru bez přípony</param>
    /// <param name="errortext">popis chyby při neúspěchu</param>
    /// <returns>true, pokud PDFCreator běží a je nastaven</returns>
    private bool RunAndSettingsPDFCreator(FileInfo sourceFile, string destName, ref string errortext)
    {
      WDebugSupp oDbg = new WDebugSupp(PDFCreatorPrinterName);
      oDbg.WriteLn(@"- RunAndSettingsPDFCreator");

      try
      {
        // A PDFCreator left from an earlier run would hold the printer queue.
        WPDFCreatorProc.KillAllPDFCreators();

        m_pErr = null;
        m_PdfCreator = new clsPDFCreator();
        m_PdfCreator.eError += _PDFCreator_eError;
        m_PdfCreator.eReady += _PDFCreator_eReady;

        if (!m_PdfCreator.cStart("/NoProcessingAtStartup", true))
        {
          errortext = @"PDFCreator se nepodařilo spustit. " + (m_pErr != null ? m_pErr.Description : string.Empty);
          oDbg.WriteLn(@"- " + errortext + @" [FALSE]");
          return false;
        }
        oDbg.WriteLn(@"- PDFCreator started.");

        // Remembered so the close can set it back when a conversion changed it.
        DefaultPrinterName = GetDefaultPrinter();
        oDbg.WriteLn(@"- Default printer: " + DefaultPrinterName);

        m_PdfCreator.set_cOption("UseAutosave", 1);
        m_PdfCreator.set_cOption("UseAutosaveDirectory", 1);
        m_PdfCreator.set_cOption("AutosaveDirectory", sourceFile.DirectoryName);
        m_PdfCreator.set_cOption("AutosaveFilename", destName);
        m_PdfCreator.set_cOption("AutosaveFormat", m_cnTypeFilePDF_A);

        // The callers wait for exactly one job in the queue, so it must start empty.
        m_PdfCreator.cClearCache();
        m_PdfCreator.cPrinterStop = true;
        oDbg.WriteLn(string.Format(@"- PDFCreator autosave: {0} [OK]", Path.Combine(sourceFile.DirectoryName, destName + ".pdf")));
        return true;
      }
      catch (Exception exc)
      {
        errortext = @"PDFCreator: " + exc.Message;
        oDbg.WriteLn(@"- RunAndSettingsPDFCreator err: " + exc.Message + @" [FALSE]");
        return false;
      }
    }
  }
}
