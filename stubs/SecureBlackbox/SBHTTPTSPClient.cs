// Stands in for SecureBlackbox's SBHTTPTSPClient unit: an RFC 3161 time-stamp client over HTTP(S),
// written from the project's calls (POST application/timestamp-query with HttpWebRequest).
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using SBTSPClient;
using SecureBlackboxStandIn;

namespace SBHTTPTSPClient
{
    public class TElHTTPTSPClient : TElCustomTSPClient
    {
        public TElHTTPTSPClient()
        {
        }

        public SBHTTPSClient.TElHTTPSClient HTTPClient { get; set; }

        public string URL { get; set; }

        /// <summary>Posts the request; TLS failures raise EElSimpleSSLClientError, an unreachable server
        /// SocketException, other transport failures give 0x14802 (no reply).</summary>
        internal override int Exchange(byte[] request, out byte[] reply)
        {
            reply = null;
            if (string.IsNullOrEmpty(URL)) return Codes.TspNoParameters;
            try
            {
                var web = (HttpWebRequest)WebRequest.Create(URL);
                web.Method = "POST";
                web.ContentType = "application/timestamp-query";
                web.Accept = "application/timestamp-reply";
                web.ContentLength = request.Length;
                if (HTTPClient != null) HTTPClient.Prepare(web);
                using (Stream body = web.GetRequestStream())
                    body.Write(request, 0, request.Length);
                using (var response = (HttpWebResponse)web.GetResponse())
                using (Stream s = response.GetResponseStream())
                {
                    var ms = new MemoryStream();
                    s.CopyTo(ms);
                    reply = ms.ToArray();
                }
                return 0;
            }
            catch (WebException e)
            {
                if (e.Status == WebExceptionStatus.TrustFailure || e.Status == WebExceptionStatus.SecureChannelFailure)
                    throw new SBSimpleSSL.EElSimpleSSLClientError("TLS connection to " + URL + " failed: " + e.Message, e);
                // a server that cannot be reached is reported as the socket error, as the callers expect
                if (e.Status == WebExceptionStatus.ConnectFailure || e.Status == WebExceptionStatus.NameResolutionFailure)
                    throw e.InnerException as SocketException ?? new SocketException((int)SocketError.ConnectionRefused);
                return Codes.TspNoReply;
            }
            catch (IOException)
            {
                return Codes.TspNoReply;
            }
        }
    }
}
