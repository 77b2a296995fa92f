/*
 * Base class for the HTTP repositories. Each property getter builds a new HttpClient aimed at
 * ApiUrlEndpoint.ServerURI that asks for JSON, and callers dispose it in a using block. The
 * authenticated variant also sends the stored Token's AccessToken as a bearer header, so Token
 * must be set before that getter is read, as PostReview does just before using it.
 */
using System.Net.Http;
using System.Net.Http.Headers;

using LineUpMobile.Models.Static;
using LineUpMobile.Models.Authentication;
using LineUpMobile.Models.Exceptions;

namespace LineUpMobile.DAL
{
    internal abstract class BaseHttpRepository
    {
        /// <summary>
        /// Read only by AuthenticatedHttpClient; it is set through the constructor or assigned
        /// before a call.
        /// </summary>
        public Token Token { get; set; }

        public BaseHttpRepository() { }

        public BaseHttpRepository(Token token) { Token = token; }


        protected HttpClient AuthenticatedHttpClient
        {
            get
            {
                // This throws before any client is built, so no request goes out without a token.
                if (Token == null)
                    throw new UnAuthorizedException();
                HttpClient client = new HttpClient
                {
                    BaseAddress = ApiUrlEndpoint.ServerURI
                };
                client.DefaultRequestHeaders.Accept.Clear();
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Token.AccessToken);
                
                return client;
            }
        }
        protected HttpClient DefaultHttpClient
        {
            get
            {
              
                HttpClient client = new HttpClient
                {
                    BaseAddress = ApiUrlEndpoint.ServerURI
                };

                client.DefaultRequestHeaders.Accept.Clear();
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                return client;
            }
        }
    }
}
