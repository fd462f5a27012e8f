using System;

namespace SecurePack
{
    /// <summary>
    /// Uživatelský účet aplikace (ukládá se v ConfigGlobal.Users).
    /// </summary>
    public class User
    {
        public User()
        {
            // NewUserForm identifikátor nenastavuje, nový účet ho dostane zde.
            UserGuid = Guid.NewGuid().ToString();
            AccountLastUpdateDate = DateTime.Now;
        }

        public string Login { get; set; }

        public string FullName { get; set; }

        /// <summary>
        /// SHA-1 otisk hesla (Crypto.GetSHA1Hash).
        /// </summary>
        public string PasswordHash { get; set; }

        public string ForgottenPasswordHint { get; set; }

        public string UserGuid { get; set; }

        public DateTime AccountLastUpdateDate { get; set; }
    }
}
