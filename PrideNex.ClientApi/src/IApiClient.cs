using System;

namespace PrideNex.ClientApi
{
    /// <summary>
    /// A client of a PrideNex REST API (see ApiClientBase).
    /// </summary>
    public interface IApiClient
    {
        TimeSpan Timeout { get; set; }
    }
}
