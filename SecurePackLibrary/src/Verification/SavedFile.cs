using System.IO;
using Crypto2 = AutorizovanaKonverze.Global.Utils.Crypto2;


namespace SecurePackLibrary.Verification
{
    /// <summary>
    /// Either holds a plain file path or an encrypted store path plus a display name. Exactly one
    /// of filePath and cipherFilePath is set, depending on the constructor used.
    /// </summary>
    public class SavedFile
    {
        protected string filePath; // Property will be default if it is not published under specified storage
        protected string cipherFilePath;
        protected string fileName;

        public SavedFile(string filePath)
        {
            this.filePath = filePath;
            this.fileName = Path.GetFileName(filePath);
        }


        /// <summary>
        /// filePath stays null here, so GetFilePath decrypts into a temporary file on every call.
        /// </summary>
        public SavedFile(string cipherFilePath, string fileName)
        {
            this.cipherFilePath = cipherFilePath;
            this.fileName = fileName;
        }

        /// <summary>
        /// fileName
        /// </summary>
        public string FileName
        {
            get { return fileName; }
        }


        /// <summary>
        /// Don't forget to close this stream.
        /// </summary>
        /// <exception cref="FileVerificationException">Wrap IOExceptions</exception>
        public FileStream GetFileStream()
        {
            // The random temp name is used so the stream can delete the file on close without
            // touching a file named after the original.
            string path = GetFilePath(true);
            try
            {
                // The stream deletes the file on dispose only when it was decrypted from the
                // store, and never deletes a plain file.
                return new TempFileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, (cipherFilePath != null));
            }
            catch (IOException ioException)
            {
                throw new FileVerificationException("Chyba při čtení souboru " + path + ".", ioException);
            }
        }

        public string GetFilePath()
        {
            return GetFilePath(false);
        }

        /// <summary>
        /// Publish file if necessary (if is kept in cipher storage)
        /// </summary>
        /// <param name="useRandomTempFileName">If true, then temporary decrypted files have random file names, not original file name</param>
        /// <returns>Path</returns>
        public string GetFilePath(bool useRandomTempFileName)
        {            
            // This local shadows the field of the same name. It holds the path of the decrypted
            // temporary file.
            string filePath = null;


            if (cipherFilePath != null) // then files are saved encrypted
            {

                try
                {
                    using (FileStream cipherStream = new FileStream(cipherFilePath, FileMode.Open, FileAccess.Read))
                    {

                        try
                        {

                            // Path.GetTempFileName creates an empty file, so the Create mode below
                            // overwrites it rather than failing.
                            filePath = useRandomTempFileName ? Path.GetTempFileName() : Utils.GetNotExistedFilePath(fileName, Path.GetTempPath());


                            using (FileStream fstream = new FileStream(filePath, FileMode.Create, FileAccess.Write))
                            {
                                Crypto2.DecryptAndWriteToStreamOneOff(cipherStream, fstream);
                            }


                        }
                        catch (IOException ioException) // (file could not created (premissions to writing)
                        {
                            // An empty path means the temporary file name could not be obtained at
                            // all.
                            throw new FileVerificationException(string.IsNullOrEmpty(filePath) ? "Chyba při vytváření dočasného souboru." : "Chyba při práci s dočasným souborem " + filePath + ".", ioException);
                        }


                    }
                }
                catch (IOException ioException) // (file is busy or does not exist)

                {
                    // This also catches the FileVerificationException? No, that is not an
                    // IOException, so only store-file errors reach here.
                    throw new FileVerificationException("Chyba při práci se souborem v úložišti " + cipherFilePath + ".", ioException);
                }

            } else // save directly
            {
                // For a plain file the path is returned unchanged and nothing is decrypted.
                return this.filePath;
            }

            // The caller owns this temporary file. It is removed only when it is opened through
            // GetFileStream and that stream is disposed.
            return filePath;

        }
    }
}
