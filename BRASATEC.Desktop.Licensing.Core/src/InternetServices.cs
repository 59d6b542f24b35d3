/*
 * Checks whether the account authority and the license API can be reached by sending one blocking
 * GET to each configured URI through the system default proxy. Each property reads fresh settings
 * and runs the check on every access, so a single read can block the calling thread for about ten
 * seconds when a host does not answer. Results and timings go only to Trace output.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Http;
using PrideNex.Configuration;


namespace BRASATEC.Desktop.Licensing.Core
{
    public static class InternetServices
    {
        public static bool IsAccountWebsiteAvailable
        {
            get
            {
                var accountUri = new OpenIdSettings(ConfigFileType.Desktop).AuthorityUri;
                var connectable = CheckAccountConnectivity(accountUri, TimeSpan.FromSeconds(10));
                Trace.WriteLine($"{DateTime.Now} - Check visit {accountUri} = {connectable}.");
                return connectable;
            }
        }

        public static bool IsLicenseApiAvailable
        {
            get
            {
                var licenseApiUri = new OpenIdSettings(ConfigFileType.Desktop).LicenseApiBaseUri;
                var connectable = CheckAccountConnectivity(licenseApiUri, TimeSpan.FromSeconds(10));
                Trace.WriteLine($"{DateTime.Now} - Check visit {licenseApiUri} = {connectable}.");
                return connectable;
            }
        }

        private static bool CheckAccountConnectivity(string testurl, TimeSpan timeout)
        {
            // The URI is built outside the try, so a missing or malformed address throws to the
            // caller instead of returning false.
            var valletecUri = new Uri(testurl);
            var httpClientHandler = new HttpClientHandler
            {
                Proxy = WebRequest.DefaultWebProxy
            };
            var canConnect = false;
            var stopwatch = new Stopwatch();

            stopwatch.Start();

            // Disposing the client also disposes the handler passed to it.
            using (var httpClient = new HttpClient(httpClientHandler) { Timeout = timeout })
            {
                try
                {
                    Uri proxyURI = httpClientHandler.Proxy.GetProxy(valletecUri);
                    Trace.WriteLine($"{DateTime.Now} URL {testurl} proxies to {proxyURI}.");

                    // GetAwaiter().GetResult() blocks until a response arrives or the 10-second
                    // timeout passes; any 2xx status counts as reachable.
                    var response = httpClient.GetAsync(valletecUri).GetAwaiter().GetResult();
                    if (response.IsSuccessStatusCode)
                    {
                        canConnect = true;
                    }
                    else
                    {
                        // Other statuses still mean the host answered, but the result stays false
                        // and the response body is logged for diagnosis.
                        var responsecontent = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                        Trace.WriteLine($"{DateTime.Now} Connection failure: {responsecontent}");
                    }
                }
                catch (OperationCanceledException)
                {
                    // HttpClient reports its own timeout as a cancellation, so timeouts land here;
                    // every other error falls to the general catch, and both yield false.
                    Trace.WriteLine($"{DateTime.Now} Connection timed out.");
                }
                catch (Exception ex)
                {
                    Trace.WriteLine($"{DateTime.Now} Unexpected connection failure: {ex}");
                }
            }

            stopwatch.Stop();
            Trace.WriteLine($"{DateTime.Now} Can connect: {canConnect}.");
            Trace.WriteLine($"{DateTime.Now} Duration: {stopwatch.ElapsedMilliseconds} ms.");

            return canConnect;
        }
    }
}
