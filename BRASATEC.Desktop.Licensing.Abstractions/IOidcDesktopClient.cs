using System.Collections.Generic;
using System.Security.Claims;
using System.Threading.Tasks;
using IdentityModel.OidcClient;
using PrideNex.Desktop;

namespace BRASATEC.Desktop.Licensing.Abstractions
{
    /// <summary>
    /// OpenID Connect sign-in, sign-out and token refresh for a desktop program.
    /// </summary>
    public interface IOidcDesktopClient
    {
        Task<LoginResult> LoginAsync(IRequestSignInWindow signInWindow);

        Task LogoutAsync(IEnumerable<Claim> claims);

        ValueTask<AccessTokenValidationInfo> ValidateAccessTokenAsync(IEnumerable<Claim> claims);
    }

    public class AccessTokenValidationInfo
    {
        public AccessTokenValidationResult Result { get; set; }

        /// <summary>
        /// The claims with the new tokens, when the result is ValidatedNow.
        /// </summary>
        public IEnumerable<Claim> RefreshedClaims { get; set; }

        public string ErrorMessage { get; set; }
    }
}
