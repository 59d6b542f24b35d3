using System;

namespace PrideNex.Models
{
    public class ClientAccessToken
    {
        public string AccessToken { get; set; }

        /// <summary>UTC.</summary>
        public DateTime ExpiresAt { get; set; }

        public string Scope { get; set; }

        public bool IsExpired => DateTime.UtcNow >= ExpiresAt;
    }

    /// <summary>
    /// The error body a PrideNex server answers with.
    /// </summary>
    public class ErrorMessageModel
    {
        public string Message { get; set; }
    }
}
