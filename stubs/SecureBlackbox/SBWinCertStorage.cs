// Stands in for SecureBlackbox's SBWinCertStorage unit (system certificate stores), written from the
// project's calls, over .NET X509Store.
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using SBStringList;
using SBX509;

namespace SBWinCertStorage
{
    public enum TSBStorageAccessType
    {
        atStoreCurrentUser,
        atStoreLocalMachine
    }

    /// <summary>The certificates of the system stores named in SystemStores (e.g. "MY", "ROOT", "CA").</summary>
    public class TElWinCertStorage : SBCustomCertStorage.TElCustomCertStorage
    {
        // Windows store names are case-insensitive; Mono's X509Store only knows them in this casing.
        private static readonly string[] StoreNames = { "My", "Root", "CA", "AuthRoot", "TrustedPublisher", "TrustedPeople", "AddressBook", "Disallowed" };

        private readonly TElStringList systemStores = new TElStringList();
        private string loadedKey;

        public TElWinCertStorage()
        {
            AccessType = TSBStorageAccessType.atStoreCurrentUser;
        }

        public TElStringList SystemStores
        {
            get { return systemStores; }
        }

        public TSBStorageAccessType AccessType { get; set; }

        /// <summary>Fills the list with the names of the stores that can be opened.</summary>
        public static void GetAvailableStores(TElStringList Stores, TSBStorageAccessType AccessType)
        {
            Stores.Clear();
            foreach (string name in StoreNames)
            {
                try
                {
                    var store = new X509Store(name, Location(AccessType));
                    store.Open(OpenFlags.ReadOnly | OpenFlags.OpenExistingOnly);
                    store.Close();
                    Stores.Add(name);
                }
                catch (Exception)
                {
                }
            }
        }

        private static StoreLocation Location(TSBStorageAccessType type)
        {
            return type == TSBStorageAccessType.atStoreLocalMachine ? StoreLocation.LocalMachine : StoreLocation.CurrentUser;
        }

        /// <summary>Reloads the certificates whenever the list of store names has changed.</summary>
        protected override void Refresh()
        {
            if (systemStores.UpdateLevel > 0) return;
            var names = new List<string>();
            foreach (object o in systemStores) names.Add(Convert.ToString(o));
            string key = AccessType + ":" + string.Join("|", names);
            if (key == loadedKey) return;
            loadedKey = key;
            Items.Clear();
            foreach (string name in names)
            {
                string known = Array.Find(StoreNames, n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
                var store = new X509Store(known ?? name, Location(AccessType));
                try
                {
                    store.Open(OpenFlags.ReadOnly);
                    foreach (X509Certificate2 cert in store.Certificates)
                    {
                        try
                        {
                            Items.Add(TElX509Certificate.FromNet(cert));
                        }
                        catch (Exception)
                        {
                            // a certificate the parser rejects is left out
                        }
                    }
                }
                catch (Exception)
                {
                    // a store that cannot be opened contributes nothing
                }
                finally
                {
                    store.Close();
                }
            }
        }
    }
}
