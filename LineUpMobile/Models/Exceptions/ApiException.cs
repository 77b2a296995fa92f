using System;
using System.Net.Http;

namespace LineUpMobile.Models.Exceptions
{
    /// <summary>
    /// A call to the API server that did not succeed. Utility.CreateApiException puts the server's
    /// messages into Data.
    /// </summary>
    public class ApiException : Exception
    {
        public ApiException(HttpResponseMessage response)
            : base($"The server answered {(int)response.StatusCode} {response.ReasonPhrase}")
        { }
    }
}
