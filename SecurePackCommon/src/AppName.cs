/*
 * Holds constant strings naming the application and its publisher, each in a full form and a
 * simpler form.
 */
namespace SecurePackCommon
{
    /// <summary>
    /// Nazov aplikacie
    /// </summary>
    public static class AppName
    {
        public const string Name = "VerisignIT";
        public const string Publisher = "RENBERA, s.r.o.";
        public const string SimpleName = "VerisignIT";
        public const string SimplePublisher = "Renbera";
    }
}
