/*
 * Keeps one process-wide login: SetLoggedUser overwrites it, and GetLogin returns it, which is
 * null before the first set.
 */
namespace AutorizovanaKonverze.Global
{
    public static class LoggedUser
    {
        private static string _login;


        public static void SetLoggedUser(string login)
        {
            _login = login;
        }

        public static string GetLogin()
        {
            return _login;
        }
    }
}
