/*
 * Holds the application's user accounts and a map from the current operating-system account to the
 * user who logs in automatically. Lookups by login or GUID use SingleOrDefault, so they rely on
 * logins and GUIDs being unique in UserCollection, which AddUser does not enforce. The auto-login
 * map is keyed by the current Windows SID, or by the account name where no SID is available, and
 * it stores the user's GUID. Its nested dictionary type writes and reads the map as flat
 * AutoLoggingUser records, so the whole object can go through XmlSerializer.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Xml;
using System.Linq;
using System.Xml.Serialization;
using System.Xml.Schema;
using SecurePackCommon;


namespace SecurePack
{
    public class Users
    {
        public List<User> UserCollection = new List<User>();
        public AutoLoggingUsersDictionary AutoLoggingUsers = new AutoLoggingUsersDictionary();


        public Users()
        {
        }


        /// <summary>
        /// Klíč automatického přihlášení: SID uživatele Windows; pod Mono, kde SID není k dispozici,
        /// jméno uživatele systému.
        /// </summary>
        private static string CurrentWindowsUser
        {
            get
            {
                var identity = System.Security.Principal.WindowsIdentity.GetCurrent();
                try
                {
                    return identity.User.Value;
                }
                catch (NotImplementedException)
                {
                    return identity.Name;
                }
            }
        }

        public void SetUsersAutoLogging(User user)
        {
            // Contains compares with User.Equals, so the argument must be the stored instance or
            // equal to it.
            if (UserCollection.Contains(user))
            {
                string uname = CurrentWindowsUser;
                // HybridDictionary returns null for a missing key, which selects Add; an existing
                // entry is overwritten, so each OS account has at most one auto-login user.
                string userGuid = (string)(AutoLoggingUsers[uname]);
                if (userGuid != null)
                {
                    AutoLoggingUsers[uname] = user.UserGuid;
                }
                else
                {
                    AutoLoggingUsers.Add(uname, user.UserGuid);
                }
            }
            else
            {
                throw new Exception("User doesnt exist, cannot set auto logging user.");
            }
        }

        public void ClearUsersAutoLogging()
        {
            string uname = CurrentWindowsUser;
            // Removing a key that is not present leaves the dictionary unchanged and does not
            // throw.
            AutoLoggingUsers.Remove(uname);
        }

        public string GetAutoLoggingUser()
        {
            string uname = CurrentWindowsUser;
            // Returns the GUID string, or null when this account has no auto-login user.
            return (string)(AutoLoggingUsers[uname]);
        }

        public int UserCount
        {
            get
            {
                return this.UserCollection.Count;
            }
        }

        public bool UserExists(string login)
        {
            // UserCollection is a public field and may be replaced with null, which these lookups
            // treat as having no users.
            if (UserCollection == null)
                return false;
            
            // SingleOrDefault throws InvalidOperationException if two users share the login,
            // rather than returning either one.
            return (UserCollection.Where(x => x.Login == login).SingleOrDefault() != null);
        }

        public User FindUserByGuid(string userGuid)
        {
            if (UserCollection == null)
                return null;

            return UserCollection.Where(x => x.UserGuid == userGuid).SingleOrDefault();
        }

        public User FindUserByLogin(string login)
        {
            if (UserCollection == null)
                return null;

            return UserCollection.Where(x => x.Login == login).SingleOrDefault();
        }





        public void AddUser(User user)
        {
            // There is no duplicate check: a second user with the same login or GUID makes the
            // later lookups throw.
            UserCollection.Add(user);
        }

        public bool RemoveUser(string userGuid)
        {
            User user = FindUserByGuid(userGuid);

            if (user != null)
            {
                UserCollection.Remove(user);

                return true;
            }

            return false;
        }

        public User GetUser(string login)
        {
            User u = UserCollection.Where(x => x.Login == login).SingleOrDefault();
            return u;
        }

        public void UpdateUser(User user)
        {
            User u1 = UserCollection.Where(x => x.Login == user.Login).Single(); // Single - vyhodi vyjimku kdyz neni, nebo kdyz je jich vice.

            u1.ForgottenPasswordHint = user.ForgottenPasswordHint;
            u1.FullName = user.FullName;
            // Matching was done on Login, so this assignment writes the same value back; a login
            // cannot be renamed here, and UserGuid is never copied.
            u1.Login = user.Login;
            u1.PasswordHash = user.PasswordHash;

            u1.AccountLastUpdateDate = DateTime.Now;
        }



        public class AutoLoggingUsersDictionary : HybridDictionary, IXmlSerializable
        {
            public XmlSchema GetSchema()
            {
                return null;
            }

            /// <summary>
            /// Parses a sequence of AutoLoggingUser records, each holding WUSID and then UserGuid.
            /// counter is the position of the last element opened in the current record, and
            /// recOrder is the position of the node just seen. An element is accepted only if it is
            /// the next one in order, and the record is added when its closing tag follows all
            /// three openings. Trace: AutoLoggingUser sets counter to 0, WUSID sets it to 1 and its
            /// text becomes the key, UserGuid sets it to 2 and its text becomes the value, and the
            /// closing AutoLoggingUser then adds the pair and resets counter to -1.
            /// </summary>
            public void ReadXml(XmlReader reader)
            {
                int counter = -1;
                int recOrder = counter;

                string key = null;
                string value = null;

                while(reader.Read())
                {
                    switch(reader.NodeType)
                    {
                        case XmlNodeType.Element:
                        case XmlNodeType.EndElement:
                            switch(reader.Name)
                            {
                                case "AutoLoggingUser":
                                    recOrder = 0;
                                    break;
                                case "WUSID": recOrder = 1; break;
                                case "UserGuid": recOrder = 2; break;
                                default:
                                    // Any other element name, including the enclosing element's
                                    // end tag, ends reading.
                                    return;
                            }

                            if(reader.NodeType == XmlNodeType.Element)
                            {
                                if(counter + 1 == recOrder)
                                {
                                    counter++;
                                }
                                else
                                {
                                    return;
                                }
                            }
                            else
                            {
                                if((counter == 2) && (recOrder == 0))
                                {
                                    this.Add(key, value);
                                    counter = -1;
                                }
                            }
                            break;
                        case XmlNodeType.Text:
                            switch(recOrder)
                            {
                                case 1:
                                    key = reader.Value;
                                    break;
                                case 2:
                                    value = reader.Value;
                                    break;
                                default:
                                    break;
                            }
                            break;
                        default:
                            continue;
                    }
                }

            }

            public void WriteXml(XmlWriter writer)
            {
                // Emits exactly the layout ReadXml accepts; values are cast to string, so only
                // string GUIDs may be stored.
                foreach(string key in this.Keys)
                {
                    writer.WriteStartElement("AutoLoggingUser");

                    writer.WriteStartElement("WUSID");
                    writer.WriteValue(key);
                    writer.WriteEndElement();

                    writer.WriteStartElement("UserGuid");
                    writer.WriteValue((string)this[key]);
                    writer.WriteEndElement();

                    writer.WriteEndElement();
                }
            }
        }

    }
}
