/*
 * Opens a file with its associated program, and falls back to the Windows "Open with" dialog when
 * starting the file fails. The fallback calls ShellExecuteEx through a managed copy of its
 * parameter structure.
 */
namespace SecurePack.Logic
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Runtime.InteropServices;

    public class ShellFunctions
    {
        public const uint SW_NORMAL = 1;

        public static void Open(string file)
        {
            try
            {
                // Failures from Process.Start are reported as Win32Exception, for example when no
                // program is associated with the file, and only that exception triggers the
                // fallback.
                Process.Start(file);
            }
            catch (Win32Exception)
            {
                OpenAs(file);
            }
        }

        public static void OpenAs(string file)
        {
            ShellExecuteInfo info = new ShellExecuteInfo();
            // ShellExecuteEx reads the structure size from its first field, so this size must be
            // set before the call.
            info.Size = Marshal.SizeOf(info);
            info.Verb = "openas";
            info.File = file;
            // The value 1 is the same as SW_NORMAL.
            info.Show = 1;
            ShellExecuteEx(ref info);
        }

        [DllImport("shell32.dll", SetLastError=true)]
        public static extern bool ShellExecuteEx(ref ShellExecuteInfo lpExecInfo);

        [Serializable]
        public struct ShellExecuteInfo
        {
            public int Size;
            public uint Mask;
            public IntPtr hwnd;
            public string Verb;
            public string File;
            public string Parameters;
            public string Directory;
            public uint Show;
            public IntPtr InstApp;
            public IntPtr IDList;
            public string Class;
            public IntPtr hkeyClass;
            public uint HotKey;
            public IntPtr Icon;
            public IntPtr Monitor;
        }
    }
}
