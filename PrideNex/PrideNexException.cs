using System;
using System.Net;
using Newtonsoft.Json.Linq;

namespace PrideNex
{
    /// <summary>
    /// A failed call to a PrideNex server. Detailed errors also carry the HTTP status and the
    /// server's JSON error body.
    /// </summary>
    public class PrideNexException : Exception
    {
        public PrideNexException(string message) : base(message)
        {
        }

        public PrideNexException(string message, Exception innerException) : base(message, innerException)
        {
        }

        public JObject JsonError { get; set; }

        public HttpStatusCode? HttpStatusCode { get; set; }

        public string RawJson => JsonError?.ToString();
    }
}
