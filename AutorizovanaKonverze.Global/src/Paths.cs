/*
 * Builds every per-user file location under the roaming application data folder, each inside an
 * AutorizovanaKonverze.Net subfolder. The document and scan store paths create their folder before
 * returning and end with a slash. The database, log and debug log paths are only combined, so
 * their folder must already exist before those files are opened. Path.Combine keeps the embedded
 * forward slashes, which Windows accepts as separators.
 */
using System;
using System.IO;

namespace AutorizovanaKonverze.Global
{
    public static class Paths
    {
        private static string GetDataPathBase()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        }

        public static string GetConnectionString()
        {
            // Uses the same folder as the other paths, read directly rather than through
            // GetDataPathBase.
            string dataSource = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "AutorizovanaKonverze.Net/Konverze.sdf");
            return "Data Source=" + dataSource + ";Persist Security Info=False;Password=PLACEHOLDER_PASSWORD;";
        }

        public static string GetDocumentStorePath()
        {
            return CreatedDirectory(Path.Combine(GetDataPathBase(), "AutorizovanaKonverze.Net/Documents/"));
        }

        public static string GetScanStorePath()
        {
            return CreatedDirectory(Path.Combine(GetDataPathBase(), "AutorizovanaKonverze.Net/Scan/"));
        }

        // The store folders are written into by file name, so they are created on first use.
        private static string CreatedDirectory(string path)
        {
            Directory.CreateDirectory(path);
            return path;
        }

        public static string GetLogFilePath()
        {
            return Path.Combine(GetDataPathBase(), "AutorizovanaKonverze.Net/AKlog.txt");
        }

        public static string GetDebugLogFilePath()
        {
            return Path.Combine(GetDataPathBase(), "AutorizovanaKonverze.Net/AKdebugLog.txt");
        }
    }
}
