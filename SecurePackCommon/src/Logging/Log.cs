using System;
using log4net;

namespace SecurePackCommon.Logging
{
    /// <summary>
    /// Logovanie smoduloa Log
    /// </summary>
    public static class Log
    {

            #region Event Definitions
        /// <summary>
        /// Log Event Arguments
        /// </summary>
        public class LogEventArgs : EventArgs
        {
            protected string message;
            protected LogType logType;

            public LogEventArgs(string message, LogType logType)
            {
                this.message = message;
                this.logType = logType;
            }

            public string Message
            {
                get { return message; }
            }
            public LogType LogType
            {
                get { return logType; }
            }
        }

        #endregion

        private static bool m_Initialized = false;
        /// <summary>
        /// Computed once when the type is first used, so later changes to machine details are not
        /// picked up.
        /// </summary>
        private static string m_MachineInfo = MachineInfo.GetMachineInfo();
        /// <summary>
        /// Built once at type initialization from the entry assembly's version and release date; no
        /// later call refreshes it.
        /// </summary>
        private static readonly String m_AppVersion = "VerisignIT: " + AssemblyInfo._ApplicationVersionWithReleaseDate + " " + AssemblyInfo._ApplicationVersion;
        private static String m_Context = string.Empty;
        private static String m_LogFile = Paths.DefaultErrorLogFilename;
        private static ILog log = LogManager.GetLogger(typeof(Log));

        public enum LogType { Info, Warning, Error, Fatal };

        public delegate void LogEventHandler(LogEventArgs e);

        public static event LogEventHandler LogAppeared;

        private static void EventLogAppeared(LogEventArgs e)
        {
            // Handlers run synchronously on the logging thread, and an exception from a handler
            // reaches the caller.
            if (LogAppeared != null)
                LogAppeared(e);
        }

        public static void InitializeLogger()
        {
            // Set before Configure so that a configuration referring to the logFile property sees
            // the current filename.
            log4net.GlobalContext.Properties["logFile"] = m_LogFile;
            log4net.Config.XmlConfigurator.Configure();            
            // ThreadContext properties belong only to the calling thread, so entries written from
            // other threads lack context, version and machine info.
            log4net.ThreadContext.Properties["context"] = m_Context;
            log4net.ThreadContext.Properties["appVersion"] = m_AppVersion;
            log4net.ThreadContext.Properties["machineInfo"] = m_MachineInfo;
            // Set only after every step succeeds, so if Configure throws, the next log call tries
            // to initialize again.
            m_Initialized = true;
        }
        public static void ShutDownLogger()
        {
            // m_Initialized stays true here, so logging after shutdown does not reinitialize;
            // StartUpLogger must be called first.
            log4net.LogManager.Shutdown();
        }
        public static void StartUpLogger()
        {
            // Fetches the logger again because shutdown closed the previous configuration.
            log = log4net.LogManager.GetLogger(typeof(Log));
            InitializeLogger();
        }

        /// <summary>
        /// Kontrola inicializacie permanetneho suboru log4net
        /// </summary>
        private static void InitializationCheck()
        {
            // kontrola rocrastenej inicializacie
            if (m_Initialized == false)
                InitializeLogger(); // inicializacia vnutorneho systemu logovania (rocrastena inicializacia)
        }

        /// <summary>
        /// Nastavenie aktualneho uzirvatela kvoli logu 
        /// </summary>
        /// <param name="context"></param>
        public static void SetUserContext(string context)
        {
            // Reconfigures at once so the new context applies to the calling thread's next entry;
            // each call rereads the configuration.
            m_Context = context;
            InitializeLogger();
        }
        /// <summary>
        /// Nastavenie nazwu suboru pre log
        /// </summary>
        /// <param name="filename"></param>
        public static void SetUserLogFilename(string filename)
        {
            // Reconfigures so the new filename takes effect immediately.
            m_LogFile = filename;
            InitializeLogger();
        }
        /// <summary>
        /// Informacny Log
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="fireEvent"></param>
        public static void Info(string msg, bool fireEvent)
        {
            InitializationCheck();
            log.Info(msg);
            // The event fires only after the entry is written, so the entry is kept even if a
            // handler throws.
            if (fireEvent == true)
                EventLogAppeared(new LogEventArgs(msg, LogType.Info));
        }
        /// <summary>
        /// Informaci log s Exception
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="e"></param>
        /// <param name="fireEvent"></param>
        public static void Info(string msg, Exception ex, bool fireEvent)
        {
            InitializationCheck();
            log.Info(msg, ex);
            if (fireEvent == true)
                EventLogAppeared(new LogEventArgs(msg, LogType.Info));
        }
        /// <summary>
        /// Varovanie
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="fireEvent"></param>
        public static void Warning(string msg, bool fireEvent)
        {
            InitializationCheck();
            log.Warn(msg);
            if (fireEvent == true)
                EventLogAppeared(new LogEventArgs(msg, LogType.Warning));
        }
        /// <summary>
        /// Varovanie s Exception
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="e"></param>
        /// <param name="fireEvent"></param>
        public static void Warning(string msg, Exception ex, bool fireEvent)
        {
            InitializationCheck();
            log.Warn(msg, ex);
            if (fireEvent == true)
                EventLogAppeared(new LogEventArgs(msg, LogType.Warning));
        }
        /// <summary>
        /// Chyba do logu
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="fireEvent"></param>
        /// <param name="e">Exception</param>
        public static void Error(Exception ex)
        {
            Error(ex, false);
        }

        /// <summary>
        /// Chyba do logu
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="fireEvent"></param>
        /// <param name="e">Exception</param>
        public static void Error(Exception ex, bool fireEvent)
        {
            InitializationCheck();
            // A null ex throws before anything is logged. Listeners get an empty message, because
            // this overload has no msg.
            log.Error(String.Format("StackTrace: {0}", ex.StackTrace), ex);
            if (fireEvent == true)
                EventLogAppeared(new LogEventArgs(string.Empty, LogType.Error));
        }
        /// <summary>
        /// Chyba s Exception
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="e"></param>
        /// <param name="fireEvent"></param>
        public static void Error(string msg, Exception ex, bool fireEvent)
        {
            InitializationCheck();
            // Both msg and the stack trace go into the text, and the exception is attached as
            // well.
            log.Error(String.Format("Message: {0} StackTrace: {1}", msg, ex.StackTrace), ex);
            if (fireEvent == true)
                EventLogAppeared(new LogEventArgs(msg, LogType.Error));
        }
        /// <summary>
        /// Chyba 
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="e"></param>
        public static void Error(string msg, bool fireEvent)
        {
            InitializationCheck();
            log.Error(String.Format("Message: {0}", msg));
            if (fireEvent == true)
                EventLogAppeared(new LogEventArgs(msg, LogType.Error));
        }
        /// <summary>
        /// Fatalna chyba do logu
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="fireEvent"></param>
        public static void Fatal(string msg, bool fireEvent)
        {
            InitializationCheck();
            log.Fatal(msg);
            if (fireEvent == true)
                EventLogAppeared(new LogEventArgs(msg, LogType.Fatal));
        }
        /// <summary>
        /// Fatalna chyba s Exception
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="e"></param>
        /// <param name="fireEvent"></param>
        public static void Fatal(string msg, Exception ex, bool fireEvent)
        {
            InitializationCheck();
            log.Fatal(msg, ex);
            if (fireEvent == true)
                EventLogAppeared(new LogEventArgs(msg, LogType.Fatal));
        }
    }
}
