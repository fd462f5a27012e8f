/*
 * Wraps one log4net logger named "main" behind static methods, so callers can log without holding
 * a logger of their own.
 */
using System.Diagnostics;
using log4net;
using log4net.Config;

namespace AutorizovanaKonverze.Global
{
    public static class Log
    {
        private static ILog logWriter;

        /// <summary>
        /// Must run before any other method, because logWriter stays null until then. The two
        /// GlobalContext properties are set before Configure so that the configuration can use them
        /// for its log file paths.
        /// </summary>
        public static void Init()
        {
            log4net.GlobalContext.Properties["logFile"] = Paths.GetLogFilePath();
            log4net.GlobalContext.Properties["debugLogFile"] = Paths.GetDebugLogFilePath();
            XmlConfigurator.Configure();
            logWriter = LogManager.GetLogger("main");
        }

        public static void Fatal(object message)
        {
            logWriter.Fatal(message);
        }
        public static void Error(object message)
        {
            logWriter.Error(message);
        }

        public static void Warn(object message)
        {
            logWriter.Warn(message);
        }

        public static void Info(object message)
        {
            logWriter.Info(message);
        }

        public static void Debug(object message)
        {
            logWriter.Debug(message);
        }
    }
}
