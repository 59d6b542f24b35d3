/*
 * Caches one client-credentials access token from the configured token endpoint and shares it
 * process-wide through a lazily created single instance. TokenAsync and Token use the same cached
 * field and the same refresh rule, and they differ only in awaiting or blocking on the token
 * request.
 */
using System;
using System.Security.Authentication;
using System.Threading.Tasks;
using PrideNex.Configuration;
using PrideNex.Extensions;
using PrideNex.Models;
using Thinktecture.IdentityModel.Client;

namespace PrideNex.ClientApi
{
    public class ClientAccessTokenSingleton
    {
        #region Singleton Start
        /// <summary>
        /// Lazy&lt;T&gt; with default settings runs the factory once, even when several threads ask
        /// for Instance at the same time.
        /// </summary>
        private static readonly Lazy<ClientAccessTokenSingleton> _instance = new Lazy<ClientAccessTokenSingleton>(() =>
        new ClientAccessTokenSingleton());

        public static ClientAccessTokenSingleton Instance => _instance.Value;
        #endregion

        /// <summary>
        /// Static and holding one token for one scope: a call with a different scope replaces it,
        /// so callers alternating scopes fetch a new token on each call.
        /// </summary>
        private static ClientAccessToken clientAccessToken = null;

        private ClientAccessTokenSingleton() { }

        public async Task<ClientAccessToken> TokenAsync(string scope = null)
        {
            // Reads the shared field once so the check and the returned value refer to the same
            // token.
            var token = clientAccessToken;
            // Scope is compared by string equality, so a null scope and an empty scope count as
            // different.
            if (token == null || token.IsExpired || token.Scope != scope)
            {
                var tokenResponse =
                    await
                        new OAuth2Client(new Uri(OpenIdConfigurationManager.TokenEndpoint),
                            OpenIdConfigurationManager.ClientCredentialsClientId,
                            OpenIdConfigurationManager.ClientCredentialsClientSecret).
                            RequestClientCredentialsAsync(scope);

                if (tokenResponse.IsError || tokenResponse.IsHttpError)
                {
                    // Reports the protocol error when present, otherwise the HTTP error reason.
                    throw new PrideNexException($"Get Client Access Token failed. Reason: {tokenResponse.Error ?? tokenResponse.HttpErrorReason}");
                }

                // ExpiresAt counts from the moment the response is handled, e.g. ExpiresIn 3600
                // gives one hour after that moment in UTC.
                token = new ClientAccessToken()
                {
                    AccessToken = tokenResponse.AccessToken,
                    ExpiresAt = DateTime.UtcNow.AddSeconds(tokenResponse.ExpiresIn),
                    Scope = scope
                };
                clientAccessToken = token;
            }
            return token;
        }

        public ClientAccessToken Token(string scope = null)
        {
            var token = clientAccessToken;
            if (token == null || token.IsExpired || token.Scope != scope)
            {
                var client = new OAuth2Client(new Uri(OpenIdConfigurationManager.TokenEndpoint),
                    OpenIdConfigurationManager.ClientCredentialsClientId,
                    OpenIdConfigurationManager.ClientCredentialsClientSecret);

                // Task.Run starts the request on a thread-pool thread, so blocking here does not
                // wait on the caller's synchronization context.
                var tokenResponse = Task.Run(() => client.RequestClientCredentialsAsync(scope)).GetAwaiter().GetResult();
                if (tokenResponse.IsError || tokenResponse.IsHttpError)
                {
                    throw new PrideNexException($"Get Client Access Token failed. Reason: {tokenResponse.Error ?? tokenResponse.HttpErrorReason}");
                }

                token = new ClientAccessToken()
                {
                    AccessToken = tokenResponse.AccessToken,
                    ExpiresAt = DateTime.UtcNow.AddSeconds(tokenResponse.ExpiresIn),
                    Scope = scope
                };
                clientAccessToken = token;
            }
            return token;
        }
    }
}
