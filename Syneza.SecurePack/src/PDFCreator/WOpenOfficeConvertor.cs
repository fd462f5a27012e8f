/*
 * Converts a document file to PDF through a locally installed OpenOffice over the UNO bridge.
 * all2PDF filters by file extension and passes supported files to file2pdf. file2pdf launches
 * soffice, bootstraps a component context, loads the document hidden, stores it as PDF through
 * saveDocument and then terminates the office desktop. The constructor hooks assembly resolution
 * so the cli_ UNO assemblies load from this assembly's folder. Initialise only checks the
 * registry, and the conversion path does not need it to run first.
 */
using Microsoft.Win32;
using System;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using System.Threading;
using unoidl.com.sun.star;
using uno.util;
using Syneza.Debug;
using Syneza.SecurePack.PDFCreator;

namespace Syneza.SecurePack.PDFCreator
{
	public sealed class WOpenOfficeConvertor
	{
        private const string m_csOpenOffice = "OpenOffice";

		public WOpenOfficeConvertor()
		{
            // Removing before adding keeps a single registration of the static handler per
            // AppDomain, however many instances are created. Removing a handler that is not
            // registered does nothing.
            AppDomain.CurrentDomain.AssemblyResolve -= new ResolveEventHandler(_searchAssembly);
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(_searchAssembly);
		}

        public static bool Is64bitOS
        {
            get
            {
                return !(Environment.GetEnvironmentVariable("ProgramFiles(x86)") == null);
            }

           
        }

        private static Assembly _searchAssembly(object o, ResolveEventArgs e)
        {
            WDebugSupp log = new WDebugSupp(m_csOpenOffice);
            log.WriteLn("- _searchAssembly");

            string[] aa = e.Name.Split(",".ToCharArray());
            string assemblyFilename = aa[0] + ".dll";

            if (assemblyFilename.StartsWith("cli_"))
            {
          
                string path;

                // dejme najste asi soucasnou cestu v niz se odehrava toto kouzlo a le bibilotekz hledame
                string p = System.Reflection.Assembly.GetExecutingAssembly().Location;
                path = Path.GetDirectoryName(p) + "\\";

                // LoadFrom throws when the file is missing, so a cli_ assembly that is absent from
                // the folder surfaces as a load exception in the code that needed it.
                return Assembly.LoadFrom(path + assemblyFilename);
              
                
            }
            else
            {
                return null;
            }
        }


        /// <summary>
        /// Returns true only when the OpenOffice registry key exists. Otherwise it returns false
        /// with a message in ErrText, or with the exception text if the check throws. A fresh
        /// OpenOffice logger becomes the shared WObecne logger for the check.
        /// </summary>
        public bool Initialise(out string ErrText, WDebugSupp debug)
		{
            ErrText = string.Empty;

            WDebugSupp log = new WDebugSupp(m_csOpenOffice);
    
			try
			{
				lock(this)
				{
					WObecne.Init(log);

					if(WObecne.IsInstalledOpenOffice() == true)
					{
						return true;
					}
					else
					{
						ErrText = "- Open office není nainstalován";
						return false;
					}
				}
			}
			catch(Exception exc)
			{
				 ErrText = exc.Message;
			}

			return false;
		}

        /// <summary>
        /// Holds the extension constants and the pipe-joined list searched by
        /// isPodporovanyTypSouboru.
        /// </summary>
        struct SUPPORTED_TYPE
        {
            public const string DOC = ".doc";
            public const string DOCX = ".docx";

            public const string RTF = ".rtf";
            public const string TXT = ".txt";

            public const string XLS = ".xls";
            public const string XLSX = ".xlsx";

            public const string m_csSUPPORTED_TYPES =
"" + DOCX + "|" + DOC + "|" + RTF + "|" + TXT + "|" +
XLS + "|" + XLSX + "|" +
".odt|.sxw|.sdw|.vor|.out|" +
".ods|.ots|.sxc|.stc|.xlt|" +
".odp|.otp|.sxi|.sti|.ppt|" +
".odg|.sxd|.std|.sda|" +
".jpg|.jpeg|.tif|.tiff|.bmp|.png|.gif|" +
".txt|.html|.htm";
        };
		public bool isPodporovanyTypSouboru(string extens)
		{
            // Runs a case-insensitive substring search over the pipe-joined list. For example,
            // ".PDF" is not found and gives false, while ".Xls" is found and gives true.
            if (SUPPORTED_TYPE.m_csSUPPORTED_TYPES.IndexOf(extens, StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

		/// <summary>
		/// Only logs and sets destdata to null, so callers must treat a null result as failure.
		/// </summary>
		public void KonvertujDoPDF(byte[] sourcedata, string sourcefilename, out byte[] destdata, WDebugSupp debug)
		{
            debug.WriteLn("- PDFCreator: this method is not supported. [FALSE]");

            destdata = null;
		}

		public void Do2PDFconversion(string sourcefile, string destinfile, WDebugSupp debug)
		{
            debug.WriteLn("- PDFCreator: this method is not supported. [FALSE]");
        }



		/// <summary>
		/// Converts a file on disk. On success, destinfile is replaced with the full path of the
		/// written PDF, as built in file2pdf.
		/// </summary>
		public bool Do2PDFconversion(string sourcefile, ref string destinfile, out string errortext)
		{
            return all2PDF(sourcefile, ref destinfile, out errortext);  
		}
        
		public void Done()
		{
	
		}

        /// <summary>
        /// Starts soffice.exe with a hidden window and does not wait for it. True means only that
        /// the start did not throw; a failure, such as soffice.exe not being found, returns false
        /// with the exception text.
        /// </summary>
        private bool StartOpenOffice(out string errortext)
        {
            errortext = string.Empty;

            try
            {
                // vytvori proces na spuštení Open Office
                ProcessStartInfo processStartInfo = new ProcessStartInfo("soffice.exe");
                processStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                Process.Start(processStartInfo);
                return true;
            }
            catch (Exception exc)
            {
                errortext = "- OpenOffice process not running. " + exc.Message;
                return false;
            }
        }

        /// <summary>
        /// Konverze dokumentu do PDF.
        /// </summary>
        public bool all2PDF(string sourcefile, ref string destinationfile, out string errortext)
        {
            // One fresh logger is shared with WObecne and OpenOfficeTimer for this conversion.
            WDebugSupp log = new WDebugSupp(m_csOpenOffice);
            WObecne.Init(log);
            OpenOfficeTimer.Init(log);

            errortext = string.Empty;
            string ext = Path.GetExtension(sourcefile);

            // The extension is compared in lowercase, so ".DOCX" takes the same path as ".docx".
            // Every listed case falls through to the same file2pdf call.
            switch (ext.ToLower())
            {
                // MS Word
                case ".docx":
                case ".doc":
                case ".rtf":
                // StarWriter
                case ".odt":
                case ".sxw":
                case ".sdw":
                case ".vor":
                // HTML
                case ".html":
                // Text
                case ".txt":
                // Obrazky
                case ".jpg":
                case ".jpeg":
                case ".tif":
                case ".tiff":
                case ".bmp":
                case ".png":
                case ".gif":
                // MS Excel
                case ".xls":  
                // StarCalc
                case ".ods":
                case ".ots":
                case ".sxc":
                case ".stc":	
                case ".xlt":
                // StarImpress
                case ".odp":
                case ".otp":
                case ".sxi":
                case ".sti":	
                case ".ppt":	// MS PowerPoint
                // StarDraw
                case ".odg":
                case ".otg":
                case ".sxd":
                case ".std":
                case ".sda":
                    return file2pdf(sourcefile, ref destinationfile, out errortext);
               
                // An unlisted extension fails with a message before any office process is started.
                default:
                    errortext = "Daný typ souboru ke konverzi není podporován."; // tohle by teoreticky nemelo nastat
                    return false;
            }
        }

        /// <summary>
        /// Runs the whole UNO session under a lock on this instance, so calls on the same convertor
        /// never overlap. destinationfile arrives as a bare name and leaves as a full path beside
        /// the source. For example, source C:\Temp\tmp1.tmp.docx with name "tmp2" gives
        /// C:\Temp\tmp2.tmp. Any exception, including a failed load or save, is logged and returned
        /// in errortext with false.
        /// </summary>
        private bool file2pdf(string sourcefilename, ref string destinationfile, out string errortext)
        {
            WDebugSupp debug = new WDebugSupp(m_csOpenOffice);
            errortext = string.Empty;

            lock (this)
            {
                try
                {
                    // bootstrap() below starts the office itself when this launch fails, so the
                    // launch error is only logged and does not mark the conversion as failed.
                    string startError;
                    if (!StartOpenOffice(out startError))
                    {
                        debug.WriteLn(startError);
                    }
                    // get the Office
                    unoidl.com.sun.star.uno.XComponentContext xLocalContext = uno.util.Bootstrap.bootstrap();

                    // get the remote office service manager
                    unoidl.com.sun.star.lang.XMultiServiceFactory oServiceManager
                        = (unoidl.com.sun.star.lang.XMultiServiceFactory)xLocalContext.getServiceManager();

                    // instantiate a sample service with the service manager.
                    unoidl.com.sun.star.frame.XComponentLoader oDesktop
                        = (unoidl.com.sun.star.frame.XComponentLoader)
                        oServiceManager.createInstance(
                        "com.sun.star.frame.Desktop");

                    // try load document
                    unoidl.com.sun.star.lang.XComponent oDoc = initDocument(oDesktop, PathConverter(sourcefilename), "_blank");
                    // help to prevent bad file access: the office returns null for a document it cannot load
                    if (oDoc == null)
                    {
                        throw new Exception("Soubor " + sourcefilename + " se nepodařilo načíst.");
                    }

                    // output document
                    destinationfile = Path.Combine(Path.GetDirectoryName(sourcefilename), destinationfile + ".tmp");
                    // The PDF filter is applied regardless of the .tmp extension. The caller reads
                    // the output back from the updated destinationfile.
                    saveDocument(oDoc, PathConverter(destinationfile));

                    // The document is disposed before terminate so the office releases it.
                    // terminate then asks the office desktop to shut down, so the next conversion
                    // bootstraps again.
                    oDoc.dispose();
                    oDoc = null;

                    unoidl.com.sun.star.frame.XDesktop oD = (unoidl.com.sun.star.frame.XDesktop)oDesktop;
                    oD.terminate();

                    // Forces a collection and waits for finalizers, so dropped UNO proxies are
                    // finalized before the method returns.
                    System.GC.Collect();
                    System.GC.WaitForPendingFinalizers(); 

                    return true;
                }
                catch (Exception exc)
                {
                    debug.WriteLn("- OpenOffice Exc: " + exc.Message);
                    errortext = exc.Message;
                    return false;
                }
            }
        }

        /// <summary>
        /// Loads the URL into the given target frame with the Hidden property set, so no window is
        /// shown. The search flags are 0.
        /// </summary>
        private unoidl.com.sun.star.lang.XComponent initDocument(unoidl.com.sun.star.frame.XComponentLoader aLoader, string file, string target)
        {
            // Set properties
            unoidl.com.sun.star.beans.PropertyValue[] loadProps = new unoidl.com.sun.star.beans.PropertyValue[1];

            loadProps[0] = new unoidl.com.sun.star.beans.PropertyValue();
            loadProps[0].Name = "Hidden";
            // Value is a UNO Any, and setValue stores the boolean together with its type.
            loadProps[0].Value.setValue(typeof(bool), true);

            unoidl.com.sun.star.lang.XComponent xComponent = aLoader.loadComponentFromURL(file,
            target, 0, loadProps);

            return xComponent;
        }

        private string PathConverter(string file)
        {
            try
            {
                WDebugSupp debug = new WDebugSupp(m_csOpenOffice);
                debug.WriteLn("- there is tmp file: " + file);

                file = file.Replace("\\", "/");
                const string baseUrl = "file:///";
                return baseUrl + file;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Stores the loaded document at the given URL with the writer_pdf_Export filter. A helper
        /// thread runs OpenOfficeTimer.RunTimer while storeToURL blocks. The finally block stops
        /// the timer and aborts that thread whether or not the store succeeds. A failure is logged
        /// and rethrown as a generic exception, and its message becomes errortext in file2pdf.
        /// </summary>
        private void saveDocument(unoidl.com.sun.star.lang.XComponent xComponent, string fileName)
        {
            Thread thread1 = null;
            WDebugSupp debug = new WDebugSupp(m_csOpenOffice);

            try
            {
                unoidl.com.sun.star.beans.PropertyValue[] storeProps = new unoidl.com.sun.star.beans.PropertyValue[1];

                storeProps[0] = new unoidl.com.sun.star.beans.PropertyValue();
                storeProps[0].Name = "FilterName";
                storeProps[0].Value = new uno.Any("writer_pdf_Export");

                // problem se zamrknutim office kdyz dokument neni plne zavren je osetren 
                thread1 = new Thread(new ThreadStart(OpenOfficeTimer.RunTimer));
                thread1.Start();

                // The cast requires the component to support XStorable. An invalid cast is caught
                // below in the same way as a store failure.
                unoidl.com.sun.star.frame.XStorable storable =
                (unoidl.com.sun.star.frame.XStorable)xComponent;
                storable.storeToURL(fileName, storeProps);
            }
            catch (Exception exc)
            {
                debug.WriteLn(exc.Message);
                throw new Exception("Exception in saveDocument.");
            }
            finally
            {
                OpenOfficeTimer.StopTimer();
                thread1.Abort();
            } 
        }
       
    }
}
