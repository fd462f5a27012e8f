/*
 * Reads the link timestamp from the entry assembly's PE header once, when the class is first used,
 * and keeps it as a local time. ReleaseDate formats it as day.month.year, or returns "..." if
 * reading failed.
 */
using System;
using System.Reflection;
using System.IO;

namespace SecurePackCommon
{
    public static class AppReleaseDate
    {
        /// <summary>
        /// Must stay above m_ReleaseDate because static initializers run in textual order, and
        /// GetLinkerTimestamp returns this value on failure.
        /// </summary>
        private static readonly DateTime m_DefaultDate = new DateTime(2000, 1, 1, 0, 0, 0);
        private static readonly DateTime m_ReleaseDate = GetLinkerTimestamp();

        public static string ReleaseDate
        {
            get
            {
                if (m_ReleaseDate == m_DefaultDate)
                    return "...";
                else
                    return m_ReleaseDate.ToString("d.M.yyyy");
            }
        }

        private static DateTime GetLinkerTimestamp()
        {
            try
            {
                string filePath = Assembly.GetEntryAssembly().Location;
                byte[] b = new byte[2048];
                System.IO.Stream s = null;

                try
                {
                    s = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    s.Read(b, 0, 2048);
                }
                finally
                {
                    if (s != null) s.Close();
                }

                // Offset 60 holds the PE header's file offset; the timestamp lies 8 bytes past it,
                // after the signature, machine and section-count fields. An offset beyond the 2048
                // bytes read throws into the catch.
                int i = System.BitConverter.ToInt32(b, 60);
                int secondsSince1970 = System.BitConverter.ToInt32(b, i + 8);
                DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0);
                dt = dt.AddSeconds(secondsSince1970);
                // Only the whole-hour part of the local UTC offset is added.
                dt = dt.AddHours(System.TimeZone.CurrentTimeZone.GetUtcOffset(dt).Hours);
                return dt;
            }
            catch
            {
                return m_DefaultDate;
            }
        }
    }
} 
