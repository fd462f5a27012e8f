// Stand-in for the Windows Image Acquisition (WIA) scripting library (COM, a scanner device).
// There is no scanner here: the "acquired" page is the image file named by the environment setting
// WIA_SCAN_IMAGE (a tester makes it). Without that setting it answers as WIA does when no scanner
// is attached: a COMException with WIA_S_NO_DEVICE_AVAILABLE (0x80210015).
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace WIA
{
    public enum WiaDeviceType { UnspecifiedDeviceType = 0, ScannerDeviceType = 1, CameraDeviceType = 2, VideoDeviceType = 3 }

    public enum WiaImageIntent { UnspecifiedIntent = 0, ColorIntent = 1, GrayscaleIntent = 2, TextIntent = 4 }

    public enum WiaImageBias { MinimizeSize = 65536, MaximizeQuality = 131072 }

    public class ImageFile
    {
        private readonly string source;

        internal ImageFile(string source)
        {
            this.source = source;
        }

        /// <summary>Extension of the acquired image, without the dot (as WIA gives it).</summary>
        public string FileExtension
        {
            get { return Path.GetExtension(source).TrimStart('.').ToLowerInvariant(); }
        }

        public void SaveFile(string filename)
        {
            if (File.Exists(filename))
                throw new COMException("File already exists", unchecked((int)0x80070050));
            File.Copy(source, filename);
        }
    }

    public class CommonDialogClass
    {
        public const int WIA_S_NO_DEVICE_AVAILABLE = unchecked((int)0x80210015);

        public ImageFile ShowAcquireImage(WiaDeviceType deviceType, WiaImageIntent intent, WiaImageBias bias,
            string formatId, bool alwaysSelectDevice, bool useCommonUI, bool cancelError)
        {
            string image = Environment.GetEnvironmentVariable("WIA_SCAN_IMAGE");
            if (String.IsNullOrEmpty(image) || !File.Exists(image))
                throw new COMException("No WIA device of the selected type is available.", WIA_S_NO_DEVICE_AVAILABLE);
            return new ImageFile(image);
        }
    }
}
