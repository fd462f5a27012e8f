/*
 * Writes prefixed, timestamped lines through System.Diagnostics.Trace, so the output goes to
 * whatever trace listeners are configured.
 */
using System;
using System.Diagnostics;
using System.Threading;

namespace Syneza.Debug
{
    public class WDebugSupp
    {
        public bool Is64bitOS
        {
            get
            {
                return !(Environment.GetEnvironmentVariable("ProgramFiles(x86)") == null);
            }
        }

        private string moPrefix = "";

        public WDebugSupp(string prefix)
        {
            moPrefix = prefix;
        }

        public void WriteLn(string sDebugText)
        {
            System.DateTime d = DateTime.Now;
            // Example: prefix OpenOffice at 14:05:09.042 on thread 7 gives
            // "[OpenOffice][02:05:09-42][ thread: 7] text". The hh format is a 12-hour clock, and
            // milliseconds are not zero-padded.
            string def = "[" + moPrefix + "][" + d.ToString("hh:mm:ss") + "-" + d.Millisecond.ToString() + "][ thread: " + Thread.CurrentThread.ManagedThreadId + "] " + sDebugText.Trim();
            System.Diagnostics.Trace.WriteLine(def);  
        }
    }
}
