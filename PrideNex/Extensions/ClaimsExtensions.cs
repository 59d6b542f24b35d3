using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Claims;
using PrideNex.Configuration;

namespace PrideNex.Extensions
{
    /// <summary>
    /// Reads the tokens kept as claims of a signed-in user (access_token, refresh_token and the
    /// access token's UTC expiry, expires_at), and turns claims into pairs that can be stored.
    /// </summary>
    public static class ClaimsExtensions
    {
        private const string ContactIdClaim = "contact_id";

        public static Claim CreateExpiresAtClaim(int expiresIn)
        {
            return new Claim(OpenIdConnectConstants.ExpiresAtClaim, DateTime.UtcNow.AddSeconds(expiresIn).ToString("o", CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Null when the claims hold no expiry.
        /// </summary>
        public static DateTime? GetExpiresAt(this IEnumerable<Claim> claims)
        {
            var value = claims.FirstOrDefault(c => c.Type == OpenIdConnectConstants.ExpiresAtClaim)?.Value;
            return value == null ? (DateTime?)null : DateTime.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
        }

        /// <summary>
        /// Claims without an expiry count as expired.
        /// </summary>
        public static bool IsAccessTokenExpired(this IEnumerable<Claim> claims)
        {
            var expiresAt = claims.GetExpiresAt();
            return expiresAt == null || DateTime.UtcNow >= expiresAt.Value;
        }

        public static string GetRefreshToken(this IEnumerable<Claim> claims)
        {
            return claims.FirstOrDefault(c => c.Type == "refresh_token")?.Value;
        }

        public static string GetAccessToken(this ClaimsPrincipal principal)
        {
            return principal.FindFirst("access_token")?.Value;
        }

        public static string GetContactId(this ClaimsPrincipal principal)
        {
            return principal.FindFirst(ContactIdClaim)?.Value;
        }

        public static IEnumerable<Tuple<string, string>> ToTuples(this IEnumerable<Claim> claims)
        {
            return claims.Select(c => Tuple.Create(c.Type, c.Value)).ToArray();
        }

        public static IEnumerable<Claim> ToClaims(this IEnumerable<Tuple<string, string>> tuples)
        {
            return tuples.Select(t => new Claim(t.Item1, t.Item2)).ToArray();
        }
    }
}
