// Stands in for the outside servers the program reaches, on one local HTTP port:
//   POST /czechpoint/...        Czech POINT authorized-conversion service (CzechPoint.cs)
//   POST /tsa                   RFC 3161 time-stamp authority (application/timestamp-query)
//   GET  /crl/testca.crl        CRL of the test CA (Pki.cs); also as an HTTP proxy for any host
//                               (GET http://crl.example.com/crl/testca.crl), routed by path
//   GET  /qca/<COUNTRY>         qualified CA certificates of a country as PEM (CZ: the test CA)
//   GET  /version.xml           the update check's version file (version from --version)
// Usage: mono Services.exe <port> [dataDir] [--account login:password]... [--version 9.9.9] [--version-date yyyy-MM-dd]
//        mono Services.exe --issue <folder> <port> [dataDir] [--password p]
// Environment instead of options: SERVICES_ACCOUNTS="login:password;...", SERVICES_VERSION.
// Only requests from this machine (a loopback remote address) are answered; others get 403.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;

namespace Services
{
    static class Program
    {
        static Pki pki;
        static CzechPoint czechPoint;
        static string version, versionDate;
        static int port;

        static int Main(string[] args)
        {
            List<string> positional = new List<string>();
            Dictionary<string, string> accounts = new Dictionary<string, string>();
            string password = "test";
            bool issue = false;
            version = Environment.GetEnvironmentVariable("SERVICES_VERSION");
            AddAccounts(accounts, Environment.GetEnvironmentVariable("SERVICES_ACCOUNTS"));
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--issue": issue = true; break;
                    case "--account": AddAccounts(accounts, args[++i]); break;
                    case "--version": version = args[++i]; break;
                    case "--version-date": versionDate = args[++i]; break;
                    case "--password": password = args[++i]; break;
                    default: positional.Add(args[i]); break;
                }
            }
            int first = issue ? 1 : 0;
            if (positional.Count <= first || !int.TryParse(positional[first], out port))
            {
                Console.Error.WriteLine("usage: Services.exe <port> [dataDir] [--account login:password] [--version x.y.z]\n" +
                                        "       Services.exe --issue <folder> <port> [dataDir] [--password p]");
                return 2;
            }
            string dataDir = positional.Count > first + 1 ? positional[first + 1]
                : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
            pki = new Pki(dataDir);

            if (issue)
            {
                pki.IssueTestCertificates(positional[0], port, password);
                Console.WriteLine("issued testca.cer, signer.pfx, revoked.pfx to " + positional[0]);
                return 0;
            }

            czechPoint = new CzechPoint(pki, accounts, dataDir);
            HttpListener listener = new HttpListener();
            string prefix = "http://127.0.0.1:" + port + "/";
            // Mono matches a request's Host against the prefixes: a 127.0.0.1 prefix answers proxied
            // requests (Host crl.example.com) with 400, so "*" (all interfaces) and Serve refuses the rest.
            listener.Prefixes.Add("http://*:" + port + "/");
            listener.Start();
            Console.WriteLine("listening on " + prefix + " (answering this machine only)");
            Console.Out.Flush();
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Serve(ctx));
            }
        }

        static void AddAccounts(Dictionary<string, string> accounts, string list)
        {
            if (string.IsNullOrEmpty(list)) return;
            foreach (string item in list.Split(';'))
            {
                int colon = item.IndexOf(':');
                if (colon > 0) accounts[item.Substring(0, colon)] = item.Substring(colon + 1);
            }
        }

        static void Serve(HttpListenerContext ctx)
        {
            HttpListenerRequest req = ctx.Request;
            string path = req.Url.AbsolutePath;
            string baseUrl = "http://127.0.0.1:" + port;
            int status = 200;
            string type = "text/plain; charset=utf-8";
            byte[] body;
            try
            {
                if (!IPAddress.IsLoopback(req.RemoteEndPoint.Address))
                {
                    status = 403;
                    body = Encoding.UTF8.GetBytes("only requests from this machine are answered\n");
                }
                else if (req.HttpMethod == "POST" && path == "/tsa")
                {
                    body = pki.Timestamp(ReadAll(req.InputStream));
                    type = "application/timestamp-reply";
                }
                else if (req.HttpMethod == "POST" && path.StartsWith("/czechpoint/"))
                {
                    string xml = new StreamReader(req.InputStream, Encoding.UTF8).ReadToEnd();
                    body = Encoding.UTF8.GetBytes(czechPoint.Handle(xml, baseUrl + "/czechpoint/konverze.do"));
                    type = "text/xml; charset=utf-8";
                }
                else if (req.HttpMethod == "GET" && path == "/crl/testca.crl")
                {
                    body = pki.Crl();
                    type = "application/pkix-crl";
                }
                else if (req.HttpMethod == "GET" && path.StartsWith("/qca/"))
                {
                    string country = path.Substring(5).ToUpperInvariant();
                    // Any country but CZ gets an empty PEM body with status 200 rather than that
                    // country's qualified CA certificates.
                    body = Encoding.ASCII.GetBytes(country == "CZ" ? Pki.Pem(pki.CaCert) : "");
                    type = "application/x-pem-file";
                }
                else if (req.HttpMethod == "GET" && path == "/version.xml" && !string.IsNullOrEmpty(version))
                {
                    body = VersionFile(baseUrl);
                    type = "text/xml; charset=utf-8";
                }
                else
                {
                    status = 404;
                    body = Encoding.UTF8.GetBytes("not found: " + req.HttpMethod + " " + path + "\n");
                }
            }
            catch (Exception ex)
            {
                status = 500;
                body = Encoding.UTF8.GetBytes(ex.ToString());
            }
            Console.WriteLine(req.HttpMethod + " " + req.Url.PathAndQuery + " -> " + status);
            try
            {
                ctx.Response.StatusCode = status;
                ctx.Response.ContentType = type;
                ctx.Response.ContentLength64 = body.Length;
                ctx.Response.OutputStream.Write(body, 0, body.Length);
                ctx.Response.Close();
            }
            catch (Exception ex)
            {
                Console.WriteLine("response failed: " + ex.Message);
            }
        }

        /// <summary>The file SecurePack.Version deserializes (XmlSerializer, root Version).</summary>
        static byte[] VersionFile(string baseUrl)
        {
            MemoryStream ms = new MemoryStream();
            using (XmlWriter w = XmlWriter.Create(ms, new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true }))
            {
                w.WriteStartElement("Version");
                w.WriteElementString("CurrentVersion", version);
                w.WriteElementString("Date", versionDate ?? DateTime.Today.ToString("yyyy-MM-dd"));
                // The Link points to /download/<version> on this server, which no route here
                // serves, so following it gives 404 instead of a download.
                w.WriteElementString("Link", baseUrl + "/download/" + version);
                w.WriteElementString("Note", "Verze " + version);
                w.WriteEndElement();
            }
            return ms.ToArray();
        }

        static byte[] ReadAll(Stream s)
        {
            MemoryStream ms = new MemoryStream();
            s.CopyTo(ms);
            return ms.ToArray();
        }
    }
}
