using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Syneza.SecurePack.PDFCreator
{
    /// <summary>
    /// Volání Win32 API (user32, winspool), která používají WPdfCreatorEngine a OpenOfficeTimer.
    /// Where no user32 exists (Mono on Linux), FindWindow and FindWindowEx report "no window", which is
    /// the truth there: the watchdog timers call them on thread-pool threads, where an exception would
    /// end the process. The printer calls throw as usual; their callers fall back to PDFCreator.
    /// </summary>
    internal static class Win32
    {
        [DllImport("user32.dll", EntryPoint = "FindWindow", CharSet = CharSet.Unicode)]
        private static extern int FindWindowNative(string lpClassName, string lpWindowName);

        [DllImport("user32.dll", EntryPoint = "FindWindowEx", CharSet = CharSet.Unicode)]
        private static extern IntPtr FindWindowExNative(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);

        [DllImport("user32.dll")]
        public static extern int SendMessage(int hWnd, uint Msg, int wParam, int lParam);

        [DllImport("winspool.drv", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern bool GetDefaultPrinter(StringBuilder pszBuffer, ref int pcchBuffer);

        [DllImport("winspool.drv", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern bool SetDefaultPrinter(string Name);

        public static int FindWindow(string lpClassName, string lpWindowName)
        {
            try
            {
                return FindWindowNative(lpClassName, lpWindowName);
            }
            catch (DllNotFoundException)
            {
                return 0;
            }
            catch (EntryPointNotFoundException)
            {
                return 0;
            }
        }

        public static IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow)
        {
            try
            {
                return FindWindowExNative(hwndParent, hwndChildAfter, lpszClass, lpszWindow);
            }
            catch (DllNotFoundException)
            {
                return IntPtr.Zero;
            }
            catch (EntryPointNotFoundException)
            {
                return IntPtr.Zero;
            }
        }
    }
}
