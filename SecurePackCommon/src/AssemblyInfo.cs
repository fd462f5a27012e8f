using System;
using System.Reflection;
using System.Text;

namespace SecurePackCommon
{
    /// <summary>
    /// Description for SecurePackCommon.
    /// </summary>
    public class AssemblyInfo
    {
        public static string _ApplicationVersion
        {
            get{
                string sVersion = System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString(4);
                return sVersion;
            }
        }

        public static string _ApplicationVersionWithReleaseDate 
        {
            get {
                StringBuilder sb = new StringBuilder();
                string sVersion = System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString(2);                
                sb.Append(sVersion);
                sb.Append(" (");
                sb.Append(AppReleaseDate.ReleaseDate);
                sb.Append(")");
                string s = sb.ToString();
                return s;
            }
        }
    }
} 
