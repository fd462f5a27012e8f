using System;
using System.IO;

namespace AutorizovanaKonverze.Global.Utils
{
    public static class PdfOperations
    {
        /// <summary>
        /// Every operation gets a fresh merger, so no pages carry over between calls.
        /// </summary>
        private static ExpertPdf.MergePdf.PDFMerge InitLib()
        {
            ExpertPdf.MergePdf.PDFMerge merger = new ExpertPdf.MergePdf.PDFMerge();
            return merger;
        }

        /// <summary>
        /// This function will merge two files. File1 will be first, File2 will be second
        /// </summary>
        /// <param name="file1">Byte array of first file</param>
        /// <param name="file2">Byte array of second file</param>
        /// <param name="Filename">Where result of merge will be saved</param>
        /// <returns>Merge successfull = true</returns>
        /// 
        public static bool Merge(byte[] file1, byte[] file2, string Filename)
        {
            // A null input returns false before the output file is opened. The target file is
            // created only after both inputs were appended.
            ExpertPdf.MergePdf.PDFMerge merger = InitLib();

            if (file1 != null)
            {
                try
                {                    
                    MemoryStream ms1 = new MemoryStream(file1);
                    merger.AppendPDFStream(ms1);
                    ms1.Close();
                }
                catch (Exception ex)
                {
                    return false;
                }
            }
            else
                return false;

            if (file2 != null)
            {
                try
                {
                    MemoryStream ms2 = new MemoryStream(file2);
                    merger.AppendPDFStream(ms2);
                    ms2.Close();
                }
                catch (Exception ex)
                {
                    return false;
                }
            }
            else return false;

            try
            {
                // FileMode.Create overwrites any existing file at Filename.
                FileStream fs = new FileStream(Filename, FileMode.Create);
                merger.SaveMergedPDFToStream(fs);
                fs.Close();
            }
            catch (Exception ex)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// This function will return number of pages in your pdf file
        /// </summary>
        /// <param name="path">Path to your pdf file</param>
        /// <returns>Number of pages in pdf file or 0</returns>
        public static int GetNumberOfPages(string path)
        {
            ExpertPdf.MergePdf.PDFMerge merger = InitLib();
            // A missing or unreadable file yields 0, so callers cannot tell a load failure from an
            // empty count.
            try
            {
                merger.AppendPDFFile(path);
            }
            catch
            {
                return 0;
            }
            return merger.GetCurrentPageCount();
        }

        /// <summary>
        /// This function appends image file to the end of pdf file.
        /// If pdf file doesn't exist new file is created before appending.
        /// </summary>
        /// <param name="imageFilePath">Filepath of image </param>
        /// <param name="PdfFilePath">Filepath of pdf file</param>
        /// <returns>Image was appended successfully = true</returns>
        public static bool AppendImageToPdfFile(string imageFilePath, string PdfFilePath)
        {
            ExpertPdf.MergePdf.PDFMerge merger = InitLib();
            try
            {
                // Without an existing PDF, the image alone becomes the new file.
                if (File.Exists(PdfFilePath))
                {
                    merger.AppendPDFFile(PdfFilePath);
                }
                merger.AppendImageFile(imageFilePath);
                // Saves over the same path that was read, replacing the original content with the
                // merged result.
                merger.SaveMergedPDFToFile(PdfFilePath);
                return true;

            }
            catch(Exception e)
            {
                // Any failure from loading, appending or saving is reported only as false.
                return false;
            }
        }
    }
}
