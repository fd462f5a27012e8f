/*
 * Gets the current UTC time from an NTP server over UDP in a single SNTP request and reply.
 * GetDateTimeUTC sends a 48-byte client packet stamped with its send time. It accepts only a
 * server reply that echoes that stamp, then corrects for network delay using four timestamps.
 * ReadTimestamp and WriteTimestamp convert between DateTime and the NTP format, which is 32-bit
 * seconds plus a 32-bit binary fraction counted from 1900. Every failure returns false with the
 * local clock.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace SecurePackLibrary
{
    /// <summary>
    /// Zjištění přesného času z NTP serveru (SNTP, RFC 4330, přes UDP).
    /// </summary>
    public static class NTPClient
    {
        /// <summary>
        /// Servery nabízené v nastavení. Uživatel může zadat i jiný, případně s portem ("host:port").
        /// </summary>
        public static readonly string[] HostsList = new string[]
        {
            "tik.cesnet.cz",
            "tak.cesnet.cz",
            "ntp.nic.cz",
            "pool.ntp.org"
        };

        private const int NtpPort = 123;
        private const int TimeoutMs = 3000;
        private static readonly DateTime NtpEpoch = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Zeptá se serveru na čas. Vrací true a čas v UTC (opravený o zpoždění sítě); při chybě nebo
        /// neplatné odpovědi false a místní čas v UTC.
        /// </summary>
        /// <param name="utc">čas v UTC</param>
        /// <param name="host">jméno nebo adresa serveru, volitelně s ":port"</param>
        public static bool GetDateTimeUTC(out DateTime utc, string host)
        {
            // Set before any return so the out value is the local clock on every failure path.
            utc = DateTime.UtcNow;
            if (string.IsNullOrEmpty(host) || host.Trim().Length == 0)
                return false;

            try
            {
                string name = host.Trim();
                int port = NtpPort;
                int colon = name.LastIndexOf(':');
                // Only a single colon splits off a port, so "ntp.nic.cz:1234" uses port 1234 while
                // a host with several colons is used whole. A non-numeric port throws
                // FormatException, and one above 65535 fails in Connect with an ArgumentException;
                // both are caught below.
                if (colon > 0 && name.IndexOf(':') == colon)
                {
                    port = int.Parse(name.Substring(colon + 1));
                    name = name.Substring(0, colon);
                }

                byte[] request = new byte[48];
                request[0] = 0x1B; // LI 0, version 3, mode 3 (client)
                DateTime t1 = DateTime.UtcNow;
                // Offset 40 is the transmit field; the server copies it into the originate field
                // of its reply, which the loop below compares.
                WriteTimestamp(request, 40, t1);

                byte[] reply;
                DateTime t4;
                using (UdpClient client = new UdpClient())
                {
                    // Without this timeout Receive could block forever; on expiry it throws
                    // SocketException and the method returns false.
                    client.Client.ReceiveTimeout = TimeoutMs;
                    client.Connect(name, port);
                    client.Send(request, request.Length);
                    IPEndPoint remote = new IPEndPoint(IPAddress.Any, 0);
                    reply = client.Receive(ref remote);
                    t4 = DateTime.UtcNow;
                }

                // A server reply (mode 4 or 5) with a stratum of 1..15 that answers our request.
                int mode = reply.Length >= 48 ? reply[0] & 0x07 : 0;
                int stratum = reply.Length >= 48 ? reply[1] : 0;
                // A reply shorter than 48 bytes gets mode 0 and is rejected here, before the
                // fixed-offset reads below.
                if ((mode != 4 && mode != 5) || stratum < 1 || stratum > 15)
                    return false;
                for (int i = 0; i < 8; i++)
                {
                    if (reply[24 + i] != request[40 + i])
                        return false;
                }

                DateTime t2 = ReadTimestamp(reply, 32);
                DateTime t3 = ReadTimestamp(reply, 40);
                // Example: t1=10.000 s, t2=15.050, t3=15.060, t4=10.110 gives (5.050+4.950)/2 =
                // 5.000 s, so the result is t4+5 s = 15.110.
                long offset = ((t2 - t1).Ticks + (t3 - t4).Ticks) / 2;
                utc = t4.AddTicks(offset);
                return true;
            }
            catch (SocketException)
            {
                return false;
            }
            catch (FormatException)
            {
                return false;
            }
            catch (OverflowException)
            {
                return false;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

        private static DateTime ReadTimestamp(byte[] data, int offset)
        {
            ulong seconds = 0, fraction = 0;
            for (int i = 0; i < 4; i++)
            {
                seconds = (seconds << 8) | data[offset + i];
                fraction = (fraction << 8) | data[offset + 4 + i];
            }
            // The fraction is below 2^32, so multiplying by 10^7 ticks fits in a ulong; 0x80000000
            // gives 5,000,000 ticks (0.5 s).
            long ticks = (long)seconds * TimeSpan.TicksPerSecond + (long)((fraction * TimeSpan.TicksPerSecond) >> 32);
            return NtpEpoch.AddTicks(ticks);
        }

        private static void WriteTimestamp(byte[] data, int offset, DateTime utc)
        {
            long ticks = (utc - NtpEpoch).Ticks;
            ulong seconds = (ulong)(ticks / TimeSpan.TicksPerSecond);
            // Inverse of ReadTimestamp: 5,000,000 remaining ticks give 0x80000000.
            ulong fraction = (ulong)(ticks % TimeSpan.TicksPerSecond) * 0x100000000UL / TimeSpan.TicksPerSecond;
            // Filling from index 3 down writes each value big-endian, as NTP requires.
            for (int i = 3; i >= 0; i--)
            {
                data[offset + i] = (byte)seconds;
                data[offset + 4 + i] = (byte)fraction;
                seconds >>= 8;
                fraction >>= 8;
            }
        }
    }
}
