/*
 * Static file helpers: finding the directory of the running executable, reading a whole file into
 * bytes, writing bytes to a fresh file, and building temp file names that carry a chosen
 * extension. The PDF conversion uses the last three to stage its input and read back its output.
 */
using System;
using System.IO;

namespace Syneza.SecurePack
{
    public class WIOSupp
    {
        /// <summary>
        /// Slouzi k zjisteni aktualniho umisteni EXE souboru
        /// </summary>
        /// <returns>adresare</returns>
        static public string GetCurrentExeDir()
        {
            // Any failure, for example GetEntryAssembly returning null under a non-managed host,
            // is caught and turned into an empty result.
            try
            {
                string dir = System.Reflection.Assembly.GetEntryAssembly().Location;
                System.IO.FileInfo fi = new System.IO.FileInfo(dir);
                string retval = fi.DirectoryName;
                // The trailing backslash lets callers append a file name directly.
                if (!retval.EndsWith("\\"))
                    retval += "\\";
                return retval;
            }
            catch
            {
                return "";
            }
        }



        /// <summary>
        /// Slouzi k nacteni obsahu souboru do pole bytu
        /// </summary>
        /// <param name="SourceFile">Zdrojovy soubor</param>
        /// <returns>Obsah souboru, null pokud soubor neexistuje nebo je prazdny</returns>
        static public byte[] FileToBytes(string SourceFile)
        {
            // Both a missing file and a zero-length file give null, so callers cannot tell them
            // apart.
            byte[] output = null;
            if (System.IO.File.Exists(SourceFile))
            {
                using (System.IO.FileStream fIn = System.IO.File.OpenRead(SourceFile))
                {
                    if (fIn.Length > 0)
                    {
                        output = new byte[fIn.Length];
                        fIn.Seek(0, System.IO.SeekOrigin.Begin);
                        fIn.Read(output, 0, (int)fIn.Length);
                    }
                }
            }

            return output;
        }


        static public bool BytesToFile(byte[] Output, string DestFile)
        {
            // The existing file is deleted first because FileMode.CreateNew throws if the file is
            // already there.
            if (File.Exists(DestFile))
                File.Delete(DestFile);


            if (File.Exists(DestFile))
                File.Delete(DestFile);

            using (FileStream fOut = new FileStream(DestFile, FileMode.CreateNew, FileAccess.ReadWrite))
            {

                fOut.Write(Output, 0, Output.Length);
            }
            return File.Exists(DestFile);
        }

        static public string CteateTmpFileName()
        {
            return CteateTmpFileName(null);
        }
        static public string CteateTmpFileName(string extension)
        {
            // GetTempFileName creates an empty file and returns its path. Appending an extension
            // gives a different path that does not exist yet. ".pdf" is appended as given, while
            // "pdf" gets a dot added. A null or whitespace-only extension returns the plain temp
            // name.
            string tmpFile = System.IO.Path.GetTempFileName();
            if (extension != null && extension.Trim().Length>0)
            {
                if (extension.StartsWith(".")) tmpFile += extension;
                else tmpFile = tmpFile + "." + extension;
            }
            return tmpFile;
        }
    }
}
