namespace AutorizovanaKonverze.Database
{
    /// <summary>
    /// Uzivatelske role; hodnoty jsou id radku tabulky enum_UzivatelskaRole (1 "admin", 2 "uživatel").
    /// </summary>
    public enum eRoles
    {
        Administrator = 1,
        ModeratorOnlyWithCertificate = 2
    }
}
