// A stand-in for the account, licence and version web services, written from their clients
// (019/196 VersionCheckerClient, 098 ApiClientBase and ClientAccessTokenSingleton, 120 Licensing,
// OidcDesktopClient, LicenseApiClient and InternetServices). It listens on 127.0.0.1 on a free port.
// As sign-in and token server it always refuses (no sign-in, no token); as licence API it always
// refuses (LicenseApiStatus; a gateway status comes with an HTML page, as a proxy sends it); as
// version service it answers from LatestVersion.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;
using Newtonsoft.Json;

namespace WebServicesStandIn
{
    public class WebServicesStandInServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();

        public WebServicesStandInServer()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = "http://127.0.0.1:" + port;
            _listener.Prefixes.Add(Url + "/");
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        /// <summary>The server's address, without a trailing slash.</summary>
        public string Url { get; }

        /// <summary>The version the version service names as the latest release.</summary>
        public Version LatestVersion { get; set; } = new Version(1, 0, 0);

        /// <summary>The status every licence API call is refused with.</summary>
        public HttpStatusCode LicenseApiStatus { get; set; } = HttpStatusCode.Unauthorized;

        /// <summary>"METHOD /path" of each request received, in order.</summary>
        public List<string> Requests { get; } = new List<string>();

        public void Dispose()
        {
            _listener.Close();
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }

                try
                {
                    Answer(context.Request, context.Response);
                }
                catch (Exception ex)
                {
                    Write(context.Response, HttpStatusCode.InternalServerError, "text/plain", ex.Message);
                }
            }
        }

        private void Answer(HttpListenerRequest request, HttpListenerResponse response)
        {
            string path = request.Url.AbsolutePath.TrimEnd('/');
            lock (Requests)
                Requests.Add(request.HttpMethod + " " + (path.Length == 0 ? "/" : path));
            NameValueCollection query = request.QueryString;
            string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();

            if (path.Length == 0)
            {
                // The home page, which the clients fetch to see whether the service can be reached.
                Write(response, HttpStatusCode.OK, "text/html", "<html><body>Stand-in web services</body></html>");
            }
            else if (path == "/.well-known/openid-configuration")
            {
                WriteJson(response, HttpStatusCode.OK, new Dictionary<string, object>
                {
                    ["issuer"] = Url,
                    ["authorization_endpoint"] = Url + "/connect/authorize",
                    ["token_endpoint"] = Url + "/connect/token",
                    ["userinfo_endpoint"] = Url + "/connect/userinfo",
                    ["revocation_endpoint"] = Url + "/connect/revocation",
                    ["end_session_endpoint"] = Url + "/connect/endsession",
                    ["jwks_uri"] = Url + "/.well-known/openid-configuration/jwks",
                    ["response_types_supported"] = new[] { "code" },
                    ["scopes_supported"] = new[] { "openid", "profile", "email", "offline_access" }
                });
            }
            else if (path == "/.well-known/openid-configuration/jwks")
            {
                WriteJson(response, HttpStatusCode.OK, new { keys = new object[0] });
            }
            else if (path == "/connect/authorize")
            {
                // Every sign-in is refused: back to the client's redirect address with the error.
                response.StatusCode = (int)HttpStatusCode.Found;
                response.RedirectLocation = query["redirect_uri"] + "?error=access_denied&state=" + Uri.EscapeDataString(query["state"] ?? string.Empty);
                response.Close();
            }
            else if (path == "/connect/token")
            {
                // No token for anyone: unknown client for client credentials, else an invalid grant.
                string grantType = HttpUtility.ParseQueryString(body)["grant_type"];
                WriteJson(response, HttpStatusCode.BadRequest, new { error = grantType == "client_credentials" ? "invalid_client" : "invalid_grant" });
            }
            else if (path.StartsWith("/connect/"))
            {
                WriteJson(response, HttpStatusCode.Unauthorized, new { error = "invalid_token" });
            }
            else if (path.StartsWith("/v1/"))
            {
                if (LicenseApiStatus == HttpStatusCode.BadGateway || LicenseApiStatus == HttpStatusCode.GatewayTimeout)
                {
                    Write(response, LicenseApiStatus, "text/html", "<html><body><h1>" + (int)LicenseApiStatus + " " + LicenseApiStatus + "</h1></body></html>");
                }
                else
                {
                    WriteJson(response, LicenseApiStatus, new { Message = "No licence is issued to this account." });
                }
            }
            else if (path == "/Version")
            {
                var latest = new { Version = LatestVersion.ToString(), Description = "Release " + LatestVersion };
                bool older = Version.Parse(query["productVersion"]) < LatestVersion;
                WriteJson(response, HttpStatusCode.OK, new
                {
                    Data = new { HistoryLink = Url + "/history", DownloadLink = Url + "/download", Update = older ? latest : null, Latest = latest },
                    StatusCode = HttpStatusCode.OK,
                    Message = (string)null
                });
            }
            else
            {
                Write(response, HttpStatusCode.NotFound, "text/plain", "Not found");
            }
        }

        private static void WriteJson(HttpListenerResponse response, HttpStatusCode status, object value)
        {
            Write(response, status, "application/json", JsonConvert.SerializeObject(value));
        }

        private static void Write(HttpListenerResponse response, HttpStatusCode status, string contentType, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            response.StatusCode = (int)status;
            response.ContentType = contentType + "; charset=utf-8";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }
    }
}
