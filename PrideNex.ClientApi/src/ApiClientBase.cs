/*
 * Wraps HTTP GET, POST and PUT calls to one API base address, each in a synchronous and an
 * asynchronous form and with or without a typed result. Every call builds a fresh HttpClient
 * through CreateHttpClient, appends an optional query string to the relative endpoint, and passes
 * the request as a delegate to HandleResponse. HandleResponse chooses one of two error paths by
 * MakeFriendlyErrors: user-facing messages picked by status code, or technical messages carrying
 * the request URI, status and raw body. Only successful responses come back, and their content is
 * read before the client is disposed.
 */
using PrideNex.Configuration;
using PrideNex.Extensions;
using PrideNex.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace PrideNex.ClientApi
{
    /// <summary>
    /// Abstract base class to save on certain parameters and extensions to built in C# functions
    /// Base class for API clients
    /// </summary>
    public abstract class ApiClientBase : IApiClient
    {
        /// <summary>
        /// Stored without a trailing slash so CreateHttpClient can join it to BaseEndpoint with
        /// exactly one slash between them.
        /// </summary>
        protected string BaseServerUri { get; }

        /// <summary>
        /// Attached as the bearer token to every client this class creates.
        /// </summary>
        protected string AccessToken { get; }

        protected string BaseEndpoint { get; }

        /// <summary>
        /// Read each time CreateHttpClient runs, so a change affects only requests started
        /// afterward; the constructor starts it at one minute.
        /// </summary>
        public TimeSpan Timeout { get; set; }

        /// <summary>
        /// Fixed at construction; decides for every call whether HandleFriendlyResponse or
        /// HandleNormalResponse checks the response.
        /// </summary>
        protected bool MakeFriendlyErrors { get; }

        /// <summary>
        /// All three strings must be non-null and non-empty; an empty string also throws
        /// ArgumentNullException, not ArgumentException.
        /// </summary>
        public ApiClientBase(string baseServerUri, string accessToken, string baseEndpoint, bool makeFriendlyErrors)
        {
            if (string.IsNullOrEmpty(baseServerUri))
            {
                throw new ArgumentNullException(nameof(baseServerUri), "ApiClients cannot be initialized without a valid base server Uri.");
            }

            if (string.IsNullOrEmpty(accessToken))
            {
                throw new ArgumentNullException(nameof(accessToken), "ApiClients cannot be initialized without a valid access token.");
            }

            if (string.IsNullOrEmpty(baseEndpoint))
            {
                throw new ArgumentNullException(nameof(baseEndpoint), "ApiClients cannot be initialized without a valid base endpoint.");
            }

            BaseServerUri = baseServerUri.TrimEnd('/');
            AccessToken = accessToken;
            BaseEndpoint = baseEndpoint;
            Timeout = TimeSpan.FromMinutes(1d);
            MakeFriendlyErrors = makeFriendlyErrors;
        }

        #region HttpClient methods

        /// <summary>
        /// Asynchronous GET for a given endpoint and optional query parameters
        /// </summary>
        protected async Task<TResult> GetWebRequestAsync<TResult>(string endpoint, IDictionary<string, string> queryDictionary = null)
        {
            // A new client and handler per call; the using block disposes both, so the content
            // must be read inside it, as it is below.
            using (var client = CreateHttpClient())
            {
                if (queryDictionary != null)
                {
                    // The query text is appended to the endpoint as is, before the relative URI is
                    // resolved against the client's base address.
                    endpoint += queryDictionary.ToQueryString();
                }

                // HandleResponse throws for a failed status code, so the content read below always
                // comes from a success response.
                var response = await HandleResponse(() =>
                {
                    return client.GetAsync(endpoint);
                }).ConfigureAwait(false);

                // ReadAsAsync deserializes the body into TResult with the content's media-type
                // formatters; a body that does not fit TResult throws here.
                var result = await response.Content.ReadAsAsync<TResult>().ConfigureAwait(false);
                return result;
            }
        }

        /// <summary>
        /// Synchronous GET for a given endpoint and optional query parameters
        /// </summary>
        protected TResult GetWebRequest<TResult>(string endpoint, IDictionary<string, string> queryDictionary = null)
        {
            using (var client = CreateHttpClient())
            {
                if (queryDictionary != null)
                {
                    endpoint += queryDictionary.ToQueryString();
                }

                // GetAwaiter().GetResult() blocks the calling thread and rethrows the original
                // exception, such as PrideNexException, rather than an AggregateException.
                var response = HandleResponse(() =>
                {
                    return client.GetAsync(endpoint);
                }).GetAwaiter().GetResult();

                // Blocks again until the body has been read and deserialized, still inside the
                // using block.
                var result = response.Content.ReadAsAsync<TResult>().GetAwaiter().GetResult();
                return result;
            }
        }

        /// <summary>
        /// Asynchronous GET for a given endpoint and optional query parameters (string response)
        /// </summary>
        protected async Task<string> GetWebRequestAsync(string endpoint, IDictionary<string, string> queryDictionary = null)
        {
            using (var client = CreateHttpClient())
            {
                if (queryDictionary != null)
                {
                    endpoint += queryDictionary.ToQueryString();
                }

                var response = await HandleResponse(() =>
                {
                    return client.GetAsync(endpoint);
                }).ConfigureAwait(false);

                // Returns the raw body text without deserializing it, for callers that parse the
                // response themselves.
                var result = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                return result;
            }
        }

        /// <summary>
        /// Synchronous GET for a given endpoint and optional query parameters (string response)
        /// </summary>
        protected string GetWebRequest(string endpoint, IDictionary<string, string> queryDictionary = null)
        {
            using (var client = CreateHttpClient())
            {
                if (queryDictionary != null)
                {
                    endpoint += queryDictionary.ToQueryString();
                }

                var response = HandleResponse(() =>
                {
                    return client.GetAsync(endpoint);
                }).GetAwaiter().GetResult();

                // Same raw-text read as the asynchronous overload, but blocking.
                var result = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                return result;
            }
        }

        /// <summary>
        /// Asynchronous POST for a given endpoint, a model to POST asynchronously, and optional query parameters w/ result
        /// </summary>
        protected async Task<TResult> PostWebRequestAsync<TModel, TResult>(string endpoint, TModel model, IDictionary<string, string> queryDictionary = null)
        {
            using (var client = CreateHttpClient())
            {
                if (queryDictionary != null)
                {
                    endpoint += queryDictionary.ToQueryString();
                }

                var response = await HandleResponse(() =>
                {
                    // PostAsJsonAsync serializes the model as a JSON request body.
                    return client.PostAsJsonAsync(endpoint, model);
                }).ConfigureAwait(false);

                var result = await response.Content.ReadAsAsync<TResult>().ConfigureAwait(false);
                return result;
            }
        }

        /// <summary>
        /// Synchronous POST for a given endpoint, a model to POST, and optional query parameters w/ result
        /// </summary>
        protected TResult PostWebRequest<TModel, TResult>(string endpoint, TModel model, IDictionary<string, string> queryDictionary = null)
        {
            using (var client = CreateHttpClient())
            {
                if (queryDictionary != null)
                {
                    endpoint += queryDictionary.ToQueryString();
                }

                var response = HandleResponse(() =>
                {
                    return client.PostAsJsonAsync(endpoint, model);
                }).GetAwaiter().GetResult();

                var result = response.Content.ReadAsAsync<TResult>().GetAwaiter().GetResult();
                return result;
            }
        }

        /// <summary>
        /// Asynchronous POST for a given endpoint, a model to POST asynchronously, and optional query parameters w/o result
        /// </summary>
        protected async Task PostWebRequestAsync<TModel>(string endpoint, TModel model, IDictionary<string, string> queryDictionary = null)
        {
            using (var client = CreateHttpClient())
            {
                if (queryDictionary != null)
                {
                    endpoint += queryDictionary.ToQueryString();
                }

                // The response is not read; awaiting HandleResponse still makes a failed status
                // code throw to the caller.
                var response = await HandleResponse(() =>
                {
                    return client.PostAsJsonAsync(endpoint, model);
                }).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Synchronous POST for a given endpoint, a model to POST, and optional query parameters w/o result
        /// </summary>
        protected void PostWebRequest<TModel>(string endpoint, TModel model, IDictionary<string, string> queryDictionary = null)
        {
            using (var client = CreateHttpClient())
            {
                if (queryDictionary != null)
                {
                    endpoint += queryDictionary.ToQueryString();
                }

                // The result is discarded; the blocking call exists so that failures still throw
                // here.
                var response = HandleResponse(() =>
                {
                    return client.PostAsJsonAsync(endpoint, model);
                }).GetAwaiter().GetResult();
            }
        }

        /// <summary>
        /// Asynchronous PUT for a given endpoint, a model to PUT asynchronously, and optional query parameters w/o result
        /// </summary>
        protected async Task PutWebRequestAsync<TModel>(string endpoint, TModel model, IDictionary<string, string> queryDictionary = null)
        {
            using (var client = CreateHttpClient())
            {
                if (queryDictionary != null)
                {
                    endpoint += queryDictionary.ToQueryString();
                }

                var response = await HandleResponse(() =>
                {
                    // PutAsJsonAsync serializes the model as a JSON request body, as the POST
                    // methods do.
                    return client.PutAsJsonAsync(endpoint, model);
                }).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Asynchronous PUT for a given endpoint, a model to PUT asynchronously, and optional query parameters w/ result
        /// </summary>
        protected async Task<TResult> PutWebRequestAsync<TModel, TResult>(string endpoint, TModel model, IDictionary<string, string> queryDictionary = null)
        {
            using (var client = CreateHttpClient())
            {
                if (queryDictionary != null)
                {
                    endpoint += queryDictionary.ToQueryString();
                }

                var response = await HandleResponse(() =>
                {
                    return client.PutAsJsonAsync(endpoint, model);
                }).ConfigureAwait(false);

                var result = await response.Content.ReadAsAsync<TResult>().ConfigureAwait(false);
                return result;
            }
        }

        /// <summary>
        /// Synchronous PUT for a given endpoint, a model to PUT, and optional query parameters w/ result
        /// </summary>
        protected TResult PutWebRequest<TModel, TResult>(string endpoint, TModel model, IDictionary<string, string> queryDictionary = null)
        {
            using (var client = CreateHttpClient())
            {
                if (queryDictionary != null)
                {
                    endpoint += queryDictionary.ToQueryString();
                }

                var response = HandleResponse(() =>
                {
                    return client.PutAsJsonAsync(endpoint, model);
                }).GetAwaiter().GetResult();

                var result = response.Content.ReadAsAsync<TResult>().GetAwaiter().GetResult();
                return result;
            }
        }

        /// <summary>
        /// Synchronous PUT for a given endpoint, a model to PUT, and optional query parameters w/o result
        /// </summary>
        protected void PutWebRequest<TModel>(string endpoint, TModel model, IDictionary<string, string> queryDictionary = null)
        {
            using (var client = CreateHttpClient())
            {
                if (queryDictionary != null)
                {
                    endpoint += queryDictionary.ToQueryString();
                }

                // Only the status check matters here; nothing is read from the body.
                HandleResponse(() =>
                {
                    return client.PutAsJsonAsync(endpoint, model);
                }).GetAwaiter().GetResult();
            }
        }

        #endregion

        private HttpClient CreateHttpClient()
        {
            var clientHandler = new HttpClientHandler()
            {
                Proxy = WebRequest.DefaultWebProxy
            };

            // Caller must Dispose when done
            var client = new HttpClient(clientHandler, true);
            // Copies the current Timeout into this client; later changes to the property do not
            // reach a client already created.
            client.Timeout = Timeout;
            client.BaseAddress = new Uri($"{BaseServerUri}/{BaseEndpoint}/");
            // Sets the Authorization header with the Bearer scheme and AccessToken as its value.
            client.SetBearerToken(AccessToken);

            // Traces which proxy address the default proxy reports for the base address, alongside
            // the time.
            Trace.WriteLine($"{DateTime.Now} {nameof(CreateHttpClient)}: ProxyUrl for {client.BaseAddress} determined to be {clientHandler.Proxy.GetProxy(client.BaseAddress)}.");
            return client;
        }

        private Task<HttpResponseMessage> HandleResponse(Func<Task<HttpResponseMessage>> makeRequest)
        {
            // The delegate starts the request only when the chosen handler invokes it, so that
            // handler's try block also covers exceptions raised while sending.
            return MakeFriendlyErrors ? HandleFriendlyResponse(makeRequest) : HandleNormalResponse(makeRequest);
        }

        /// <summary>
        /// Turns failures into PrideNexException with fixed user-facing text: 404, 502 and 504 give
        /// an unreachable-server message, 400 and 500 suggest signing out and in again, 407 points
        /// to proxy settings, and any other failing status gets a generic message with the server's
        /// error detail appended.
        /// </summary>
        private async Task<HttpResponseMessage> HandleFriendlyResponse(Func<Task<HttpResponseMessage>> makeRequest)
        {
            try
            {
                var response = await makeRequest.Invoke().ConfigureAwait(false);
                if (!response.IsSuccessStatusCode)
                {
                    string message = null;

                    if (response.StatusCode == HttpStatusCode.NotFound || response.StatusCode == HttpStatusCode.BadGateway || response.StatusCode == HttpStatusCode.GatewayTimeout)
                    {
                        message = $"The Northwind Research Account server could not be reached.  Please make sure your computer can communicate with {BaseServerUri}.";
                    }
                    else if (response.StatusCode == HttpStatusCode.BadRequest || response.StatusCode == HttpStatusCode.InternalServerError)
                    {
                        message = $"There may be something wrong with your Northwind Research Account.  Try signing out and sign in again.  If this issue persists, please contact Northwind Research Support.";
                    }
                    else if (response.StatusCode == HttpStatusCode.ProxyAuthenticationRequired)
                    {
                        message = $"The Northwind Research Account server could not be reached.  Please check your proxy server settings and if the proxy server allows communication with {BaseServerUri}.";
                    }

                    if (message == null)
                    {
                        // The body is read only here, so a gateway's page that is no JSON cannot
                        // hide the messages above.
                        string defaultErrorMessage = null;
                        try
                        {
                            // The null-conditional access leaves the detail null when the body
                            // deserializes to nothing.
                            defaultErrorMessage = (await response.Content.ReadAsAsync<ErrorMessageModel>().ConfigureAwait(false))?.Message;
                        }
                        catch (Exception ex) when (!(ex is OperationCanceledException))
                        {
                            // A body that cannot be read as an error model leaves the extra detail empty.
                        }
                        // With a null detail, the message ends right after the "Additional
                        // details" heading.
                        message = $"There was an error while communicating with the Northwind Research Account server.  If this issue persists, please contact Northwind Research Support.{Environment.NewLine}{Environment.NewLine}Additional details:{Environment.NewLine}{Environment.NewLine}{defaultErrorMessage}";
                    }

                    // Thrown inside the try, but it is not an OperationCanceledException, so it
                    // reaches the caller unchanged.
                    throw new PrideNexException(message);
                }
                return response;
            }
            catch (OperationCanceledException)
            {
                // HttpClient reports an elapsed Timeout as a TaskCanceledException, which derives
                // from OperationCanceledException, so a timeout ends here; other exceptions, such
                // as network errors, leave this method unwrapped.
                throw new PrideNexException($"The Northwind Research Account server took too long to respond.  Please make sure your computer can communicate with {BaseServerUri}.");
            }
        }

        /// <summary>
        /// Keeps technical detail for callers: a failed status yields a message with the request
        /// URI, the numeric status and the raw body, and the exception also carries the parsed JSON
        /// body and the status code.
        /// </summary>
        private async Task<HttpResponseMessage> HandleNormalResponse(Func<Task<HttpResponseMessage>> makeRequest)
        {
            // Declared outside the try so the catch can still name the request URI once a response
            // has arrived.
            HttpResponseMessage response = null;
            try
            {
                response = await makeRequest.Invoke().ConfigureAwait(false);
                if (!response.IsSuccessStatusCode)
                {
                    var data = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    // A body that is not JSON throws here, and the catch below wraps that
                    // exception, so JsonError and HttpStatusCode stay unset in that case.
                    var error = JsonConvert.DeserializeObject<JObject>(data);
                    throw new PrideNexException($"API call {response?.RequestMessage.RequestUri.ToString() ?? "URI lost"} failed. HTTP Status Code: {(int)response.StatusCode}. Extra data: {data}")
                    {
                        JsonError = error,
                        HttpStatusCode = response.StatusCode
                    };
                }
                return response;
            }
            catch (Exception ex) when (!(ex is PrideNexException))
            {
                // response is still null when sending itself failed, so the chain yields null and
                // the message says "URI lost".
                throw new PrideNexException($"API call {response?.RequestMessage.RequestUri.ToString() ?? "URI lost"} failed. See inner exception.", ex);
            }
        }
    }
}
