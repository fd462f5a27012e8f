using System;
using System.Linq;
using System.Threading;
using System.Diagnostics;
using Syneza.Debug;
namespace Syneza.SecurePack.PDFCreator
{
    /// <summary>
    /// Slouzi k testovani zda je spusten proces PDFCreator procesu a zda tento proces zastavi. Slouzi jako wrapper pro C# Process
    /// </summary>
    public class WPDFCreatorProc : Process
    {
        private const string m_csProcessName = "PDFCreator";
        static WDebugSupp log = null;

        /// <summary>
        /// Inicializace log promene, musi probehnout jeste pred volanim jinych metod
        /// </summary>
        /// <param name="dbg"></param>
        static public void Init(WDebugSupp dbg)
        {
            log = dbg;
        }

        /// <summary>
        /// Metoda slouzi k zastavení vsech procesu PDFCreator
        /// </summary>
        /// <returns>true - proces PDFCreator byl ukoncen, false - proces PDFCreator nebyl detekovan</returns>
        static public bool KillAllPDFCreators()
        {
            // Every process with this name is killed, including ones this program did not start.
            // The result is true when at least one was found, even if a Kill call failed.
            Process[] ProcArray = Process.GetProcessesByName(m_csProcessName);
            foreach (Process p in ProcArray)
            {
                try
                {
                    p.Kill();
                }
                catch (InvalidOperationException) { }
                catch (System.ComponentModel.Win32Exception) { }
            }
            return ProcArray.Length > 0;
        }

        /// <summary>
        /// Pokud je spusten proces PDFCreator, vraci  >0 a pokud neni spusten proces, vraci 0
        /// </summary>
        static public int isRunning()
        {
            int returnvalue = 0;
            Process[] ProcArray = Process.GetProcessesByName(m_csProcessName);
            returnvalue = ProcArray.Length;

            return returnvalue;
        }

        /// <summary>
        /// Vraci dobu behu prvniho nalezeneho procesu PDFCreator, pokud proces nebezi, vraci nulovou dobu.
        /// </summary>
        static public TimeSpan ProcessLifeTime()
        {
            Process[] ProcArray = AllRunningPDFCreators();
            if (ProcArray.Length > 0)
                return (DateTime.Now - ProcArray[0].StartTime);
            else
                return TimeSpan.FromMinutes(0);
        }
        /// <summary>
        /// Navrati pole všech dostupných procesu PDFCreator
        /// </summary>
        static public Process[] AllRunningPDFCreators()
        {
            return Process.GetProcessesByName(m_csProcessName);
        }
    }

    /// <summary>
    /// Timer
    /// </summary>
    class TimerState
    {
        private int count;
        private int endCount;
        private Timer timer;
        private bool m_btestProcessPDFCreator;
        private bool m_btestIsClosePDFCreator;
        private int m_nStoptimeprocess;

        /// <summary>
        /// Slouzi k pocitani do poctu (ridici conter)
        /// </summary>
        internal int Count { get { return count; } set { count = value; } }
        /// <summary>
        /// Slouzi k nastaveni max do cyklu vypoctu
        /// </summary>
        internal int EndCount { get { return endCount; } set { endCount = value; } }
        /// <summary>
        /// Ridici timer promena
        /// </summary>
        internal Timer Timer { get { return timer; } set { timer = value; } }
        /// <summary>
        /// Na zaklade parametru se kontroluje po vysledku timeru i proces PDFCreator
        /// </summary>
        internal bool testProcessPDFCreator { get { return m_btestProcessPDFCreator; } set { m_btestProcessPDFCreator = value; } }
        /// <summary>
        /// Test zda ukoncit pripadný proces PDFCreator vlivem stavu cyklického volání
        /// </summary>
        internal bool testIsClosePDFCreator { get { return m_btestIsClosePDFCreator; } set { m_btestIsClosePDFCreator = value; } }


        /// <summary>
        /// Stop time process in Minutes
        /// </summary>
        internal int stoptimeprocess { get { return m_nStoptimeprocess; } set { m_nStoptimeprocess = value; } }


    }

    /// <summary>
    /// Třída pro stop timer
    /// </summary>
    class TimerForPDFCreator
    {
        static WDebugSupp log = null;
        static Timer m_oTimer = null;
        public static void Init(WDebugSupp dbg)
        {
            log = dbg;
        }

        /// <summary>
        /// Slouzi pro aktivaci timeru cyklickeho kontrolniho procesu.
        /// </summary>
        /// <param name="EndCount">max count cyklu, timer je volan v intervalu 1 sekundy a po dosazeni poctu skonci.</param>
        /// <param name="testProcessPDFCreator"> 
        /// False - nechceme testovat aktivitu procesu PDFCreator. 
        /// True - chceme testovat aktivitu procesu PDFCreator.</param>
        /// <param name="testProcessPDFCreatorTime">Pokud nastaveno testProcessPDFCreator na True, lze zadat i definovany stop time procesu PDFCreator.</param>
        internal static bool RunTimer(int EndCount, bool testProcessPDFCreator, int testProcessPDFCreatorTime)
        {
            TimerState s = new TimerState();
            s.EndCount = EndCount;
            s.stoptimeprocess = testProcessPDFCreatorTime;

            // The callback runs on a thread-pool thread once per second with the first tick at
            // once, so EndCount 7 ends after about 6 seconds.
            Timer t = new Timer(new TimerCallback(TimerForPDFCreator.DoWork), s, 0, 1000);
            s.Timer = t;
            s.testProcessPDFCreator = testProcessPDFCreator;
            // The calling thread polls every 100 ms until DoWork clears s.Timer, which makes
            // RunTimer block until the timer stops.
            while (s.Timer != null)
            {
                Thread.Sleep(100);
            }
            log.WriteLn("- timer byl ukoncen");
            return true;
        }

        /// <summary>
        /// Slouzi pro aktivaci timeru cyklickeho kontrolniho procesu.
        /// </summary>
        internal static void RunTimer()
        {
            log.WriteLn("- method: RunTimer");
            TimerState s = new TimerState();
            // This overload only counts to 7 and then kills any running PDFCreator; it never
            // checks how long the process has run.
            s.EndCount = 7;
            s.stoptimeprocess = 0;
            m_oTimer = new Timer (new TimerCallback(TimerForPDFCreator.DoWork), s, 0, 1000);
            s.Timer = m_oTimer;
            s.testProcessPDFCreator = false;
            s.testIsClosePDFCreator = true;
            while (s.Timer != null && m_oTimer != null)
            {
                Thread.Sleep(100);
            }
            log.WriteLn("- timer byl ukoncen");

        }

        /// <summary>
        /// Operacni metoda casovace je volana v 1 sekundovem intervalu.
        /// Definice volani: new Timer(new TimerCallback(TimerForPDFCreator.DoWork), s, 0, 1000);
        /// </summary>
        /// <param name="state"></param>
        internal static void DoWork(Object state)
        {
            TimerState ts = (TimerState)state;

            ts.Count += 1;

            log.WriteLn(string.Format("Aktualni stav timeru je {0}: {1}", ts.EndCount, ts.Count));
            // With the test enabled, bOk becomes true and the timer stops early while the process
            // is alive and younger than stoptimeprocess whole minutes. Example: a limit of 5 with
            // a process age of 2 gives true. This branch never kills the process.
            bool bOk = ts.testProcessPDFCreator && 
                        (WPDFCreatorProc.isRunning() > 0) && 
                        !(ts.stoptimeprocess > (int)WPDFCreatorProc.ProcessLifeTime().TotalMinutes);
            log.WriteLn(string.Format("Timer bOk je: [{0}], stop time process: [{1}] <= process time run: [{2}]", bOk, ts.stoptimeprocess, (int)WPDFCreatorProc.ProcessLifeTime().TotalMinutes));
            if (!bOk)
                bOk = ts.testIsClosePDFCreator && (ts.Count == ts.EndCount) && (WPDFCreatorProc.isRunning() > 0) && WPDFCreatorProc.KillAllPDFCreators();
            // The check uses == on the count, so an EndCount of 0 or a negative one is never
            // reached and the timer only stops through bOk.
            if (ts.Count == ts.EndCount || bOk)
            {
                log.WriteLn(string.Format("- timer je zastaven vlivem: [{0}]", bOk ? "Čas žitota běhu procesu překročil definovany čas [bOK = true]!" : "Timer doběhl do konce!"));
                ts.Timer.Dispose();
                ts.Timer = null;
            }
        }

        internal static void StopTimer()
        {
            // This applies only to the timer started by the parameterless RunTimer. If that timer
            // has already run out, m_oTimer still refers to the disposed timer and is disposed
            // again.
            // Null when the timer thread has not reached RunTimer yet.
            if (m_oTimer != null) m_oTimer.Dispose();
            m_oTimer = null;
            log.WriteLn("- timer byl zastaven.");

        }
    }
}
