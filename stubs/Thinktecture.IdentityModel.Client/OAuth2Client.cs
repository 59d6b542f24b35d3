// A stand-in for Thinktecture.IdentityModel.Client's OAuth2Client (not served), written from its
// caller in 098: the client-credentials token request is handed on to IdentityModel's token client,
// and its answer is given back in the shape 098 reads.
using System;
using System.Net.Http;
using System.Threading.Tasks;
using IdentityModel.Client;

namespace Thinktecture.IdentityModel.Client
{
    public class OAuth2Client
    {
        private readonly Uri _address;
        private readonly string _clientId;
        private readonly string _clientSecret;

        public OAuth2Client(Uri address, string clientId, string clientSecret)
        {
            _address = address;
            _clientId = clientId;
            _clientSecret = clientSecret;
        }

        public async Task<TokenResponse> RequestClientCredentialsAsync(string scope = null)
        {
            using (var client = new HttpClient())
            {
                var response = await client.RequestClientCredentialsTokenAsync(new ClientCredentialsTokenRequest
                {
                    Address = _address.AbsoluteUri,
                    ClientId = _clientId,
                    ClientSecret = _clientSecret,
                    Scope = scope
                }).ConfigureAwait(false);
                return new TokenResponse(response);
            }
        }
    }

    /// <summary>
    /// IsError: the server answered with an OAuth error (Error) or the request failed; IsHttpError:
    /// a non-success status without an OAuth error (HttpErrorReason).
    /// </summary>
    public class TokenResponse
    {
        internal TokenResponse(global::IdentityModel.Client.TokenResponse response)
        {
            IsHttpError = response.ErrorType == ResponseErrorType.Http;
            IsError = response.IsError && !IsHttpError;
            Error = IsError ? response.Error : null;
            HttpErrorReason = response.HttpErrorReason;
            AccessToken = response.AccessToken;
            ExpiresIn = response.ExpiresIn;
        }

        public bool IsError { get; }

        public bool IsHttpError { get; }

        public string Error { get; }

        public string HttpErrorReason { get; }

        public string AccessToken { get; }

        public int ExpiresIn { get; }
    }
}
