using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Claims;
using System.Threading.Tasks;
using IdentityModel;
using IdentityModel.Client;
using IdentityModel.OidcClient;
using PrideNex;
using PrideNex.Configuration;
using PrideNex.Extensions;
using BRASATEC.Desktop.Licensing.Abstractions;


namespace BRASATEC.Desktop.Licensing.Core
{
    /// <summary>
    /// Wraps OidcClient for desktop sign-in, sign-out with refresh token revocation, and access
    /// token refresh.
    /// </summary>
    public class OidcDesktopClient : IOidcDesktopClient
    {
        private readonly OpenIdSettings _openIdSettings;
        private readonly OidcClient _oidcClient;

        public OidcDesktopClient(OpenIdSettings openIdSettings)
        {
            _openIdSettings = openIdSettings ?? throw new ArgumentNullException(nameof(openIdSettings));

            // Both the OIDC back channel and refresh token calls share this handler, so they reach
            // the account service through the system default proxy.
            var httpClientHandler = new HttpClientHandler
            {
                Proxy = WebRequest.DefaultWebProxy
            };

            var oidcClientOptions = new OidcClientOptions
            {
                Authority = _openIdSettings.AuthorityUri,
                ClientId = _openIdSettings.ClientId,
                LoadProfile = true, // Use Get User Profile Claim to move user claims into ID token.
                Scope = _openIdSettings.Scope,
                RedirectUri = _openIdSettings.RedirectUri,
                BackchannelHandler = httpClientHandler,
                RefreshTokenInnerHttpHandler = httpClientHandler
            };
            _oidcClient = new OidcClient(oidcClientOptions);
        }

        /// <summary>
        /// Returns null when the window closes without callback data, for example when the user
        /// cancels. Callers must handle null as well as IsError.
        /// </summary>
        public async Task<LoginResult> LoginAsync(IRequestSignInWindow signInWindow)
        {
            var state = await _oidcClient.PrepareLoginAsync();

            // Assign this window to be the full-window browser.
            signInWindow.Initialize(state.RedirectUri, state.StartUrl);

            // This is a blocking call for DialogWindow
            signInWindow.ShowModal();

            LoginResult loginResult = null;
            if (signInWindow.CallbackData != null)
            {
                // The prepared state must be the same one used to build the start URL, or response
                // validation fails.
                loginResult = await _oidcClient.ProcessResponseAsync(signInWindow.CallbackData, state);

                if (!loginResult.IsError)
                {
                    // Claims are only added on success, because User and the tokens are only
                    // populated then.
                    PopulateLegacyClaims(loginResult);
                }
                else
                {
                    loginResult.Error = "An error occurred trying to communicate with the Contoso Account server. You may have a firewall or proxy server preventing the connection. More info:\n\n" + loginResult.Error;
                }
            }

            return loginResult;
        }

        /// <summary>
        /// Adds expires_at, access_token and refresh_token claims. ValidateAccessTokenAsync later
        /// looks up each of these with Single, so each must appear exactly once.
        /// </summary>
        private void PopulateLegacyClaims(LoginResult loginResult)
        {
            var identity = (ClaimsIdentity)loginResult.User.Identity;

            // We will add/maintain the claims set that we previously used with IdentityModel.

            // Determine the token expiration time and add an expires_at claim.
            identity.AddClaim(ClaimsExtensions.CreateExpiresAtClaim(loginResult.TokenResponse.ExpiresIn));

            // So we can have quick access when the import request is prepared.
            identity.AddClaim(new Claim("access_token", loginResult.AccessToken));

            // Include a refresh_token claim.
            identity.AddClaim(new Claim("refresh_token", loginResult.RefreshToken));
        }

        /// <summary>
        /// Never throws. Discovery or revocation failures are ignored, and a missing refresh token
        /// skips revocation entirely.
        /// </summary>
        public async Task LogoutAsync(System.Collections.Generic.IEnumerable<Claim> claims)
        {
            // The work to revoke the refresh token might fail. We don't want this failure
            // to prevent the logout, so we just swallow the error (for now).
            try
            {
                // In OIDC terms, if we want to stop the user from accessing an application, their
                // refresh token must be revoked so it cannot be used to obtain a new access token.
                // For this to happen, the client must have access to the refresh token.
                var refreshToken = claims.GetRefreshToken();

                if (!string.IsNullOrEmpty(refreshToken))
                {
                    // Desktop APP revocation has been observed not to fail, so the following
                    // is unnecessary in practice. But leave it for now in case the server specifically
                    // supports it with desktop clients.

                    // Be sure to use the HttpClientHandler configured for proxy and run reveoke token now.
                    var client = new HttpClient(_oidcClient.Options.BackchannelHandler);
                    // The revocation endpoint comes from the discovery document. If discovery
                    // fails, revocation is skipped silently.
                    var disco = await client.GetDiscoveryDocumentAsync(_openIdSettings.AuthorityUri);
                    if (!disco.IsError)
                    {
                        await client.RevokeTokenAsync(new TokenRevocationRequest
                        {
                            Address = disco.RevocationEndpoint,
                            ClientId = _openIdSettings.ClientId,
                            Token = refreshToken,
                            TokenTypeHint = OidcConstants.TokenTypes.RefreshToken
                        });
                    }
                }
            }
            catch
            {
                // Swallow errors.
            }
        }

        /// <summary>
        /// Returns StillValid, ValidatedNow with replacement claims, SignOutRequired, or Error with
        /// a message. Only ValidatedNow sets RefreshedClaims.
        /// </summary>
        public async ValueTask<AccessTokenValidationInfo> ValidateAccessTokenAsync(System.Collections.Generic.IEnumerable<Claim> claims)
        {
            var info = new AccessTokenValidationInfo();

            // If the token is still good, we don't need to do anything.
            if (!claims.IsAccessTokenExpired())
            {
                info.Result = AccessTokenValidationResult.StillValid;
                return info;
            }

            var refreshToken = claims.GetRefreshToken();

            // Without a refresh token the session cannot be renewed, so the caller must sign the
            // user out.
            if (string.IsNullOrEmpty(refreshToken))
            {
                info.Result = AccessTokenValidationResult.SignOutRequired;
                return info;
            }

            var refreshResult = await _oidcClient.RefreshTokenAsync(refreshToken);

            if (refreshResult.IsError)
            {
                // Only invalid_grant forces sign-out. Network and other server errors leave the
                // stored claims untouched so a later call can retry.
                if (refreshResult.Error == OidcConstants.TokenErrors.InvalidGrant)
                {
                    // A refresh token that is no longer valid at this point will mean the
                    // user account has been revoked. The APP should present an error message
                    // and cause the user to sign out.
                    info.Result = AccessTokenValidationResult.SignOutRequired;
                    return info;
                }

                // All other error causes should just retry later.
                info.Result = AccessTokenValidationResult.Error;
                info.ErrorMessage = "OIDC Error: " + refreshResult.Error;
            }
            else
            {
                // update the stored refresh token and access token
                var updatedClaims = claims.ToList();
                // Single throws if the claim is missing or duplicated, so claims must come from
                // PopulateLegacyClaims or from an earlier refresh.
                var claim = updatedClaims.Single(c => c.Type == "access_token");
                updatedClaims.Remove(claim);
                claim = new Claim("access_token", refreshResult.AccessToken);
                updatedClaims.Add(claim);
                claim = updatedClaims.Single(c => c.Type == "refresh_token");
                updatedClaims.Remove(claim);
                claim = new Claim("refresh_token", refreshResult.RefreshToken);
                updatedClaims.Add(claim);
                // The expiry is recomputed from the new ExpiresIn. Keeping the old claim would
                // make the next check refresh again at once.
                claim = updatedClaims.Single(c => c.Type == OpenIdConnectConstants.ExpiresAtClaim);
                updatedClaims.Remove(claim);
                claim = ClaimsExtensions.CreateExpiresAtClaim(refreshResult.ExpiresIn);
                updatedClaims.Add(claim);
                info.Result = AccessTokenValidationResult.ValidatedNow;
                info.RefreshedClaims = updatedClaims;
            }

            return info;
        }
    }
}
