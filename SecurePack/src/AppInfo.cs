namespace SecurePack
{
    /// <summary>
    /// Kontaktní údaje aplikace.
    /// </summary>
    public static class AppInfo
    {
        /// <summary>
        /// Adresa podpory (příjemce protokolu chyb, zobrazená v okně O aplikaci).
        /// </summary>
        public const string Email = "helpdesk@vendor.example";
    }
}
