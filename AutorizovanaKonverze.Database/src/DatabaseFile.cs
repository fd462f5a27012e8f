using System.Data.Common;
using System.Data.SqlServerCe;
using System.IO;
using AutorizovanaKonverze.Global;

namespace AutorizovanaKonverze.Database
{
    /// <summary>
    /// Zalozi soubor databaze Konverze.sdf, pokud chybi: prazdnou databazi a v ni tabulky ze
    /// skriptu Konverze.sql (vlozeny prostredek). Data doplni Versioning.
    /// </summary>
    internal static class DatabaseFile
    {
        internal static void CreateIfMissing()
        {
            string connectionString = Paths.GetConnectionString();
            var builder = new DbConnectionStringBuilder();
            builder.ConnectionString = connectionString;
            string file = (string)builder["Data Source"];
            if (File.Exists(file))
                return;

            Directory.CreateDirectory(Path.GetDirectoryName(file));
            new SqlCeEngine(connectionString).CreateDatabase();
            using (var script = new StreamReader(typeof(DatabaseFile).Assembly.GetManifestResourceStream("AutorizovanaKonverze.Database.Konverze.sql")))
            using (DB dataContext = new DB(connectionString))
            {
                dataContext.ExecuteCommand(script.ReadToEnd());
            }
        }
    }
}
