/*
 * Converts document bytes to PDF by staging them in temp files and driving Word and Excel through
 * COM interop. The constructor splits the pipe-separated extension constants into three lists.
 * Init checks the registry for the Excel and Word versions and, if they match, starts one Word and
 * one Excel instance. KonvertujDoPDF checks the extension, writes the bytes to a temp file, and
 * picks the converter by extension: Word for documents and text, Excel for workbooks, or a new
 * Word document holding the picture. It then reads the PDF back, and RELEAZE quits both
 * applications and releases their COM objects.
 */
using System;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Interop.Excel;
using System.Collections.Generic;
using Syneza.Debug;
using Syneza.SecurePack;
using Conversion = System.Convert;

namespace Syneza.SecurePack.PdfConvert
{
    /// <summary>
    /// Wrapper pro MSOffice AddIn
    /// </summary>
    public class WMSOfficeAddin2Pdf
    {
        #region deklarace promennych
        #region konstanty
        /// <summary>
        /// konstanta obshjaujici typi souboru podporovane konvertorem do PDF pro word, word se meni dle verze MsOffice
        /// </summary>
        public const string C_SUPP_WORD_TYPES = "DOC|DOCX|HTM|HTML|RTF|TXT|MHT";
        /// <summary>
        /// konstanta obshjaujici typi souboru podporovane konvertorem do PDF pro excel, word se meni dle verze MsOffice
        /// </summary>
        public const string C_SUPP_XLS_TYPES = "XLS|XLSX|XLSM|XLSB|CSV|XLA";
        /// <summary>
        /// konstanta obshjaujici typi souboru podporovane konvertorem do PDF pro obrazky
        /// </summary>
        public const string C_SUPP_IMG_TYPES = "BMP|GIF|JPG|JPEG|PNG";
        #endregion
        #region promenne
        /// <summary>
        /// Filled by the constructor with upper-case extensions without the leading dot. Lookups
        /// are case-sensitive, so every caller upper-cases and strips the dot first. No extension
        /// appears in two lists, so the order in which they are checked never changes the result.
        /// </summary>
        private List<string> m_DocSuppTypes = null;
        private List<string> m_XlsSuppTypes = null;
        private List<string> m_ImgSuppTypes = null;

        /// <summary>
        /// Both are set only by a successful Init and must exist before any conversion. All
        /// Word-based conversions, including images, share the one Word instance.
        /// </summary>
        private Microsoft.Office.Interop.Word.Application WordApp = null;
        private Microsoft.Office.Interop.Excel.Application ExcelApp = null;
        private object Unknown;
        #endregion

        #endregion

        #region vlastní metody
        /// <summary>
        /// Metoda provede inicializaci pred provedením konverze do PDF
        /// </summary>
        public bool Init(out string OutChybaText)
        {

            OutChybaText = "";
            // The registry check runs before any COM server is started, so no Word or Excel
            // process is launched when the installed versions do not match.
            if (IsOfficeAddininstalled())
            {
                try
                {
                    // Each ApplicationClass constructor starts a new Word or Excel process. A
                    // failure here, such as an unregistered COM class, is reported through
                    // OutChybaText instead of being thrown.
                    WordApp = new Microsoft.Office.Interop.Word.ApplicationClass();
                    ExcelApp = new Microsoft.Office.Interop.Excel.ApplicationClass();
                    // If Word starts but Excel then throws, WordApp stays set. RELAZE still quits
                    // it because it checks each field on its own.
                    return (WordApp != null && ExcelApp != null);
                }
                catch (Exception e)
                {
                    OutChybaText = e.Message;
                    return false;
                }
            }
            else
            {
                OutChybaText = "Nenalezen Office 2007 nebo Office 2010!";
                return false;
            }
        }

        /// <summary>
        /// test zda je korektni extenze pro konverzi
        /// </summary>
        public bool isPodporovanyTypSouboru(string extens)
        {
            // For example, ".docx" becomes "DOCX", which is found in the Word list. "pdf" becomes
            // "PDF", which is in no list, so the result is false. A name without an extension
            // gives an empty string, which matches no entry.
            string _ext = extens.ToUpper();
            if(_ext.StartsWith("."))
            {
                _ext = _ext.Substring(1);
            }
            return m_DocSuppTypes.Contains(_ext) || m_XlsSuppTypes.Contains(_ext) || m_ImgSuppTypes.Contains(_ext);
        }

        /// <summary>
        /// Metoda slouzi ke testovani spravne konfigurace zda je nainstalovana verze Office 2007 nebo Office 2010
        /// </summary>
        private static bool IsOfficeAddininstalled()
        {
            Microsoft.Win32.RegistryKey key = null;
            String value = String.Empty;

            // The default value of CurVer holds the versioned ProgID. The key is missing when
            // Excel is not registered, and then the check fails at once.
            key = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(@"Excel.Application\CurVer");
            if (key == null)
                return false;

            // GetValue(null, ...) reads the key's unnamed default value. The empty-string fallback
            // can never match the accepted ProgIDs.
            value = (string)key.GetValue(null, (string)"");
            String version = value.Trim().ToUpper();
            // Only the version suffixes 12 and 14 pass. Any other installed version makes the
            // check fail even if it could export PDF.
            if (version != "EXCEL.APPLICATION.12" && version != "EXCEL.APPLICATION.14")
                return false;
            key = null;
            value = String.Empty;
            // The same check repeated for Word. Both applications must pass, because Init starts
            // both.
            key = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(@"Word.Application\CurVer");
            if (key == null)
                return false;

            value = (string)key.GetValue(null, (string)"");
            version = value.Trim().ToUpper();
            if (version != "WORD.APPLICATION.12" && version != "WORD.APPLICATION.14")
                return false;


            return true;
        }

        public void KonvertujDoPDF(byte[] sourcedata, string srcfname, out byte[] destdata, WDebugSupp debug)
        {
            destdata = null;
            System.IO.FileInfo f = new System.IO.FileInfo(srcfname);
            // FileInfo.Extension keeps the dot, so "report.xlsx" gives ".xlsx". The check strips
            // the dot and upper-cases the value before the lookup.
            if (!isPodporovanyTypSouboru(f.Extension))
                throw new Exception("Nepodporovaný typ souboru pro konverzi " + f.Extension);
            string tmpsource = string.Empty;
            string tmpdest = string.Empty;


            try
            {
                // The temp source keeps the original extension because Do2PDFconversion chooses
                // the converter from the extension of this path, not from srcfname.
                tmpsource = WIOSupp.CteateTmpFileName(f.Extension);
                tmpdest = WIOSupp.CteateTmpFileName(".pdf");

                WIOSupp.BytesToFile(sourcedata, tmpsource);

                Do2PDFconversion(tmpsource, tmpdest, debug);

                // FileToBytes returns null when the PDF is missing or empty. destdata can
                // therefore be null without any exception.
                destdata = WIOSupp.FileToBytes(tmpdest);
            }
            catch (Exception e)
            {
                throw e;
            }
            // The temp files are deleted once the conversion has returned normally. On the
            // exception path the rethrow leaves the method before this point.
            if (System.IO.File.Exists(tmpsource))
                System.IO.File.Delete(tmpsource);
            if (System.IO.File.Exists(tmpdest))
                System.IO.File.Delete(tmpdest);
        }

        /// <summary>
        /// Dispatches on the upper-cased extension of the staged file. An extension not in any list
        /// is only logged, which leaves no PDF behind.
        /// </summary>
        private void Do2PDFconversion(string sourcefile, string destinfile, WDebugSupp debug)
        {
            System.IO.FileInfo f = new System.IO.FileInfo(sourcefile);
            string ext = f.Extension;
            // A length of 1 or less (no extension, or a bare dot) skips every converter without
            // logging.
            if (ext.Length > 1)
            {
                if (ext.StartsWith("."))
                    ext = ext.Substring(1);
                ext = ext.ToUpper();
                if (m_DocSuppTypes.Contains(ext))
                    WordText2Pdf(sourcefile, destinfile, debug);
                else
                    if (m_XlsSuppTypes.Contains(ext))
                        Excel2Pdf(sourcefile, destinfile, debug);
                    else
                        if (m_ImgSuppTypes.Contains(ext))
                            Image2Pdf(sourcefile, destinfile, debug);
                        else
                            debug.WriteLn(" Unsupported file extension ");
            }
        }

        private bool Do2PDFconversion(string sourcefile, ref string destinfile, out string errortext)
        {

            errortext = string.Empty;
            return false;
        }

        #region podpurne metody
        /// <summary>
        /// ReleaseComObject drops the runtime callable wrapper's hold on the COM object. The
        /// collect and finalizer wait sit in finally, so they run even if the release throws, and
        /// they finalize any other wrappers that are no longer referenced.
        /// </summary>
        private void ReleazeCOM(object o)
        {
            try
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(o);
            }
            finally
            {
                GC.Collect(); GC.WaitForPendingFinalizers();
                o = null;
            }
        }

        /// <summary>
        /// Call this once conversions are finished, so that the Word and Excel processes started by
        /// Init end.
        /// </summary>
        public void RELEAZE()
        {
            // The cast to _Application picks the Quit method rather than the Quit event of the
            // same name. The first argument (false) discards any unsaved open documents.
            if (WordApp != null)
            {
                ((Microsoft.Office.Interop.Word._Application)WordApp).Quit(false, WdOriginalFormat.wdWordDocument, false);
                ReleazeCOM(WordApp);
            }


            if (ExcelApp != null)
            {
                ((Microsoft.Office.Interop.Excel._Application)ExcelApp).Quit();
                ReleazeCOM(ExcelApp);
            }
        }
        /// <summary>
        /// Metoda provede konverzi do PDF pro Word i textový soubor
        /// </summary>
        /// <param name="sourcDoc"></param>
        /// <param name="destPdf"></param>
        private void WordText2Pdf(string sourcDoc, string destPdf, WDebugSupp debug)
        {
            // Opens the file with Word's default options and saves the active document, which is
            // the one just opened, as PDF. It then closes that document without saving and
            // releases it.
            try
            {
                // Type.Missing stands for every optional COM parameter that is not supplied, so
                // Word uses its own default.
                object missing = System.Type.Missing;
                object fileName = (object)sourcDoc;
                object secondFileName = (object)destPdf;
                object doNotSaveChanges = false;



                Microsoft.Office.Interop.Word.Document sourceDoc = ((Microsoft.Office.Interop.Word._Application)WordApp).Documents.Open(
                        ref fileName,
                        ref missing, ref missing,
                        ref missing, ref missing,
                        ref missing, ref missing,
                        ref missing, ref missing,
                        ref missing, ref missing,
                        ref missing, ref missing,
                        ref missing, ref missing,
                        ref missing
                );



                // Boxed as an object because SaveAs takes its arguments by ref object.
                object format = Microsoft.Office.Interop.Word.WdSaveFormat.wdFormatPDF;

                /* save the active document as PDF. */
                ((Microsoft.Office.Interop.Word._Document)((Microsoft.Office.Interop.Word._Application)WordApp).ActiveDocument).SaveAs(ref secondFileName, ref format,
                    ref missing, ref missing, ref missing, ref missing,
                    ref missing, ref missing, ref missing,
                    ref missing, ref missing, ref missing, ref missing,
                    ref missing, ref missing, ref missing);

                /* close the active document without saving changes. */
                ((Microsoft.Office.Interop.Word._Document)((Microsoft.Office.Interop.Word._Application)WordApp).ActiveDocument).Close(ref doNotSaveChanges, ref missing, ref missing);

                ReleazeCOM(sourceDoc);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Metoda provede konverzi do PDF pro Excel formát
        /// </summary>
        /// <param name="sourcXls"></param>
        /// <param name="destPdf"></param>
        private void Excel2Pdf(string sourcXls, string destPdf, WDebugSupp debug)
        {
            // Opens the workbook in the shared Excel instance and exports it with
            // ExportAsFixedFormat as PDF to destPdf.
            debug.WriteLn("Excel2Pdf");
            try
            {
                object missing = System.Type.Missing;
                string fileName = sourcXls;
                object secondFileName = destPdf;
                Microsoft.Office.Interop.Excel.Workbook book = ((Microsoft.Office.Interop.Excel._Application)ExcelApp).Workbooks.Open(fileName,
                    missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing
                );
                // The finally block closes the workbook without saving and releases it even if the
                // export throws, so a failed export does not leave it open in the shared Excel
                // instance.
                try
                {
                    ((Microsoft.Office.Interop.Excel._Workbook)book).ExportAsFixedFormat(Microsoft.Office.Interop.Excel.XlFixedFormatType.xlTypePDF, secondFileName,
                        missing, missing, missing, missing, missing, missing, missing
                    );
                }

                finally
                {
                    ((Microsoft.Office.Interop.Excel._Workbook)book).Close(false, missing, missing);
                    ReleazeCOM(book);
                }


            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Metoda provede konverzi do PDF pro uložené obrázky
        /// </summary>
        /// <param name="sourcPic"></param>
        /// <param name="destPdf"></param>
        private void Image2Pdf(string sourcPic, string destPdf, WDebugSupp debug)
        {
            // Builds a PDF from an image by adding a blank Word document, inserting the picture as
            // a shape, and saving that document as PDF.
            try
            {
                object missing = System.Type.Missing;
                object fileName = (object)sourcPic;
                object secondFileName = (object)destPdf;
                object doNotSaveChanges = false;
                // Passed as SaveWithDocument, so the picture data is stored inside the new
                // document rather than only linked to the file.
                object saveWithDocument = true;
                Microsoft.Office.Interop.Word.Document sourceDoc = ((Microsoft.Office.Interop.Word._Application)WordApp).Documents.Add(ref missing, ref missing, ref missing, ref missing);
                ((Microsoft.Office.Interop.Word._Document)sourceDoc).Shapes.AddPicture(
                        (string)fileName,
                        ref missing, ref saveWithDocument,
                        ref missing, ref missing, ref missing,
                        ref missing, ref missing
                );

                object format = Microsoft.Office.Interop.Word.WdSaveFormat.wdFormatPDF;

                /* save the active document as PDF. */
                ((Microsoft.Office.Interop.Word._Document)((Microsoft.Office.Interop.Word._Application)WordApp).ActiveDocument).SaveAs(ref secondFileName, ref format,
                    ref missing, ref missing, ref missing, ref missing,
                    ref missing, ref missing, ref missing,
                    ref missing, ref missing, ref missing, ref missing,
                    ref missing, ref missing, ref missing);

                /* close the active document without saving changes. */
                ((Microsoft.Office.Interop.Word._Document)((Microsoft.Office.Interop.Word._Application)WordApp).ActiveDocument).Close(ref doNotSaveChanges, ref missing, ref missing);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion

        #endregion

        #region konstruktory
        /// <summary>
        /// Splitting the constants yields, for example, BMP, GIF, JPG, JPEG and PNG for images. The
        /// constants contain no empty segments, so no empty entry reaches the lists.
        /// </summary>
        public WMSOfficeAddin2Pdf()
        {
            #region seznam podporovanych typu pro word pro konverzi
            string[] arrDocSuppTypes = C_SUPP_WORD_TYPES.Split('|');
            m_DocSuppTypes = new List<string>(arrDocSuppTypes);
            #endregion
            #region seznam podporovanych typu pro excel pro konverzi
            string[] arrXlsSuppTypes = C_SUPP_XLS_TYPES.Split('|');
            m_XlsSuppTypes = new List<string>(arrXlsSuppTypes);
            #endregion
            #region seznam podporovanych typu pro image pro konverzi

            string[] arrImgSuppTypes = C_SUPP_IMG_TYPES.Split('|');
            m_ImgSuppTypes = new List<string>(arrImgSuppTypes);
            #endregion

            Unknown = System.Type.Missing;
        }
        #endregion



    }
}
