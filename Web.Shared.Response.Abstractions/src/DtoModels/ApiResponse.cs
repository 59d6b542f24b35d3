using System.Net;

namespace Web.Shared.Response.Abstractions.DtoModels
{
    /// <summary>
    /// The envelope a web service answers with: the data, or the reason there is none.
    /// </summary>
    public class ApiResponse<T>
    {
        public T Data { get; set; }

        public HttpStatusCode StatusCode { get; set; }

        public string Message { get; set; }
    }
}
