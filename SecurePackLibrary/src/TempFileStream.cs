/*
 * A FileStream that can delete its own file when disposed, for temporary copies that must not
 * outlive the stream.
 */
namespace SecurePackLibrary
{
    public class TempFileStream : System.IO.FileStream
    {

        /// <summary>
        /// When true, the file at filePath is removed on Dispose; when false, the stream behaves as
        /// a plain FileStream.
        /// </summary>
        protected bool isTempFile;
        protected string filePath;


        public TempFileStream(string filePath, System.IO.FileMode fileMode, System.IO.FileAccess fileAccess, bool isTempFile) : base(filePath, fileMode, fileAccess) 
        {
            this.isTempFile = isTempFile;
            this.filePath = filePath;
        }

        public TempFileStream(string filePath, System.IO.FileMode fileMode, System.IO.FileAccess fileAccess, System.IO.FileShare fileShare, bool isTempFile) : base(filePath, fileMode, fileAccess, fileShare)
        {
            this.isTempFile = isTempFile;
            this.filePath = filePath;
        }

        protected override void Dispose(bool disposing)
        {
            // The base dispose closes the handle first, so the delete is not blocked by this
            // stream's own open handle. File.Delete does not throw when the file is already gone,
            // so a second Dispose does not fail on the delete.
            base.Dispose(disposing);
            if (isTempFile)
            {
                System.IO.File.Delete(filePath);
            }
        }
    }
}
