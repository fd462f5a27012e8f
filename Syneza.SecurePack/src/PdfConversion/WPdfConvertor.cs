/*
 * Front end for PDF conversion. Callers pass either a file path or a byte array with a file name,
 * plus an engine chosen by enum or by number. The byte overload writes the data to a temp file
 * with the original extension, runs the chosen engine, reads the PDF back and deletes the temp
 * files. The file overload wraps this with a file read and write. Only the Office add-in,
 * PDFCreator printer and OpenOffice engines have branches, and any other engine value returns
 * false.
 */
using System;
using System.IO;

using Syneza.SecurePack.PDFCreator;
using Syneza.SecurePack.PdfConversion;
using Syneza.Debug;


namespace Syneza.SecurePack.PdfConversion
{ 
    public class WPdfConvertor
    {
        #region děla pro "posunuti číslíček"
        /// <summary>
        /// The explicit values are the numbers accepted by the int overloads. No member uses the
        /// values 1 to 3.
        /// </summary>
        public enum TypPdfKonverze
        {
            AdobeLCServer = 0,
            Office2007AddIn = 4,
            PDFCreatorPrinter = 5,
            OpenOffice = 6
        }

        /// <summary>
        /// Casts the number without a range check, so an unlisted value reaches the enum dispatch
        /// and returns false.
        /// </summary>
        public bool Conv2Pdf(string sourcefile, string destfile, int typKonverze, string InputParams, out string outErrTxt)
        {
            return Conv2Pdf(sourcefile, destfile, (TypPdfKonverze)typKonverze, InputParams, out outErrTxt);
        }
        #endregion

        /// <summary>
        /// Test na instalaci interního AddInu pro konverzi do PDF
        /// </summary>
        /// <returns></returns>
        public bool IsInstalledOfficeAddin()
        {
            // Since IsAddinInstalled always returns true, the add-in counts as installed exactly
            // when the supported Word and Excel ProgIDs are both found.
            return (WObecne.IsInstalledWordAndExcel() && WObecne.IsAddinInstalled());
        }

        /// <summary>
        /// Test na instalaci tiskového virtuálního driveru PDFCreator
        /// </summary>
        /// <returns></returns>
        public bool IsInstalledPDFCreator()
        {
            return WObecne.IsPDFCreatorInstalled();
        }

        public bool IsInstalledOpenOffice()
        {

            return WObecne.IsInstalledOpenOffice();
        }

        /// <summary>
        /// Throws when the source file reads as null or empty. Only the file name, without its
        /// directory, is passed on. The destination is written only when conversion succeeded,
        /// because &amp;&amp; skips BytesToFile when the conversion returns false.
        /// </summary>
        public bool Conv2Pdf(string sourcefile, string destfile, TypPdfKonverze ConverEngineType, string InputParams, out string errortext)
        {
            byte[] SourceData = WIOSupp.FileToBytes(sourcefile);
            byte[] DestData = null;
            if (SourceData == null ||  SourceData.Length == 0)
            {
                throw new Exception("Conv2Pdf chyba při načítání zdrojového souboru");
            }
            FileInfo fileInfo = new System.IO.FileInfo(sourcefile);
            bool rtn =(Conv2Pdf(SourceData, fileInfo.Name, out DestData, ConverEngineType, InputParams, out errortext) && WIOSupp.BytesToFile(DestData, destfile)) ;
            return rtn;
        }

        public bool Conv2Pdf(byte[] sourcedeta
            , string sourcefilename
            , out byte[] destdata
            , int ConverEngineTypeNum
            , string InputParams
            , out string errortext)
        {

            // Validation happens only in this overload. Empty data or a blank name throws
            // ArgumentNullException, and a number outside 0 to 6 throws ArgumentException. Values
            // 1 to 3 pass the check but match no engine, so the call returns false with an empty
            // error text.
            if (sourcedeta == null || sourcedeta.Length == 0)
            {
                throw new System.ArgumentNullException("Conv2Pdf_03 - Parameter [sourcedeta] is NULL or empty");
            }
            if (sourcefilename == null || sourcefilename.Trim().Length == 0)
            {
                throw new System.ArgumentNullException("Conv2Pdf_03 - Parameter [sourcefilename] is NULL or empty");
            }
			
            if(ConverEngineTypeNum < 0 || ConverEngineTypeNum > (int) TypPdfKonverze.OpenOffice)
            {
                throw new System.ArgumentException("Conv2Pdf_02 - Parameter [ConverEngineTypeNum] error expected 0...6");
            }
            
            return Conv2Pdf(sourcedeta, sourcefilename, out destdata, (TypPdfKonverze)ConverEngineTypeNum, InputParams, out errortext);
        }
        
        
        /// <summary>
        /// Konverze do PDF s debugem
        /// </summary>
        public bool Conv2Pdf(byte[] srcdata, string srcfname, out byte[] dstdata, TypPdfKonverze typPdfKonv, string InputParams, out string sOutErrTxt)
        {
            // Every path starts with dstdata null and ret false. An engine with no branch, such as
            // AdobeLCServer, therefore returns false with an empty sOutErrTxt.
            WDebugSupp dbg = new WDebugSupp("Conv2Pdf");
            dstdata = null;
            bool ret = false;
            sOutErrTxt = string.Empty;

            if (typPdfKonv == TypPdfKonverze.Office2007AddIn)
            {
                dbg.WriteLn("Konverze Office2007 addin");

                FileInfo fileInfo = new System.IO.FileInfo(srcfname);

                Syneza.SecurePack.PdfConvert.WMSOfficeAddin2Pdf wmAddin = new Syneza.SecurePack.PdfConvert.WMSOfficeAddin2Pdf();



                // If Init fails, sOutErrTxt holds its message and the method returns false without
                // converting. RELEAZE runs only after a successful Init, and it runs even if the
                // conversion throws.
                if (wmAddin.Init(out sOutErrTxt))
                {
                    try
                    {
                        wmAddin.KonvertujDoPDF(srcdata, srcfname, out dstdata, dbg);
                        ret = (dstdata != null) ? true : false;
                    }
                    finally
                    {
                        wmAddin.RELEAZE();
                    }
                }
            }
            else if (typPdfKonv == TypPdfKonverze.PDFCreatorPrinter)
            {
                // static means thread save
                lock (typeof(WPdfConvertor))
                {
                  

                    // The lock on the type object serializes printer conversions across all
                    // instances in the process.
                    FileInfo fileInfo = new System.IO.FileInfo(srcfname);

                    WPdfCreatorEngine pdfCreatorEngine = new WPdfCreatorEngine();
                    if (pdfCreatorEngine.Init(out sOutErrTxt, dbg))
                    {
                      

                        FileInfo fi = new System.IO.FileInfo(srcfname);

                        // GetTempFileName creates an empty file and returns its path. The source
                        // copy adds the original extension to that path, so C:\Temp\tmpA1.tmp with
                        // .docx gives C:\Temp\tmpA1.tmp.docx and the engine sees the real type.
                        // The destination starts as the bare name tmpB2 of a second temp file, and
                        // the engine replaces it through ref.
                        string tmpSourceBase = System.IO.Path.GetTempFileName();
                        string tmpSourceFilePath = tmpSourceBase + fi.Extension;
                        string tmpDesBase = System.IO.Path.GetTempFileName();
                        string tmpDesFilePath = System.IO.Path.GetFileNameWithoutExtension(tmpDesBase);

                        string dir = System.IO.Path.GetDirectoryName(tmpDesBase);

                        // create vstupniho file dokumentu
                        WIOSupp.BytesToFile(srcdata, tmpSourceFilePath);

                        if (pdfCreatorEngine.Do2PDFconversion(tmpSourceFilePath, ref tmpDesFilePath, out sOutErrTxt))
                        {
                           

                            // -2- Konvertence
                            dstdata = WIOSupp.FileToBytes(tmpDesFilePath);
                            ret = (dstdata != null) ? true : false;
                            // konverze, v blobu vrati PDF
                        }
                        else
                        {
                            ret = false;
                        }

                        // All four paths are attempted. DeleteTempFile skips paths that do not
                        // exist or are not rooted, so a destination name the engine left bare is
                        // not deleted from the current directory.
                        DeleteTempFile(tmpSourceBase);
                        DeleteTempFile(tmpSourceFilePath);
                        DeleteTempFile(tmpDesBase);
                        DeleteTempFile(tmpDesFilePath);
                    }

                    dbg.WriteLn("#### end lock section");
                }

                dbg.WriteLn("end PDFCreatorPrinter");
            }
            else if (TypPdfKonverze.OpenOffice == typPdfKonv)
            {
                dbg.WriteLn("TypPdfKonverze.OpenOffice");

                FileInfo fileInfo = new System.IO.FileInfo(srcfname);

                FileInfo fi = new System.IO.FileInfo(srcfname);

                // Uses the same temp layout as the printer branch. With OpenOffice, file2pdf
                // writes the PDF to the temp directory as tmpB2.tmp, which is the second temp
                // file's own path, so the PDF overwrites that empty file.
                string tmpSourceBase = System.IO.Path.GetTempFileName();
                string tmpSourceFilePath = tmpSourceBase + fi.Extension;
                string tmpDesBase = System.IO.Path.GetTempFileName();
                string tmpDesFilePath = System.IO.Path.GetFileNameWithoutExtension(tmpDesBase);

                string dir = System.IO.Path.GetDirectoryName(tmpDesBase);

                // create vstupniho file dokumentu
                WIOSupp.BytesToFile(srcdata, tmpSourceFilePath);

                // A new convertor is created for each call, and this branch takes no lock of its
                // own.
                WOpenOfficeConvertor oOpenOfficeConvertor = new WOpenOfficeConvertor();

                if (oOpenOfficeConvertor.all2PDF(tmpSourceFilePath, ref tmpDesFilePath, out sOutErrTxt))
                {                  
                    // -2- Konvertence
                    dstdata = WIOSupp.FileToBytes(tmpDesFilePath);
                    ret = (dstdata != null) ? true : false;
                    // konverze, v blobu vrati PDF
                }
                else
                {
                    ret = false;
                }

                // After a successful OpenOffice run, tmpDesBase and tmpDesFilePath name the same
                // file. The second delete finds nothing to remove and does nothing.
                DeleteTempFile(tmpSourceBase);
                DeleteTempFile(tmpSourceFilePath);
                DeleteTempFile(tmpDesBase);
                DeleteTempFile(tmpDesFilePath);

                dbg.WriteLn("end");
            }

           
            return ret;

        } // konec Conv2Pdf

        /// <summary>
        /// Removes temp files on a best-effort basis. Null, empty, relative or missing paths are
        /// skipped, and IO or access errors are swallowed so cleanup never fails a finished
        /// conversion.
        /// </summary>
        private static void DeleteTempFile(string path)
        {
            try
            {
                if (!string.IsNullOrEmpty(path) && System.IO.Path.IsPathRooted(path) && File.Exists(path))
                {
                    File.Delete(path);
                }
            }
            catch (IOException) { }
            catch (UnauthorizedAccessException) { }
        }
    }
}
