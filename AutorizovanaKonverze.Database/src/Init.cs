/*
 * Startup database setup: ensure the file exists, then run the version check.
 */
namespace AutorizovanaKonverze.Database
{
    public static class Init
    {
        public static void InitApplication()
        {
            DatabaseFile.CreateIfMissing();
            // Runs second, so the check sees the file created above.
            Versioning.CheckAndUpdateDatabase();
        }
    }
}
