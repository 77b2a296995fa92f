using LineUpMobile.Helpers;
using LineUpMobile.Models.Authentication;
using LineUpMobile.Models.Static;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace LineUpMobile.DAL.Authentication
{
    internal sealed class AuthenticationRepository : BaseHttpRepository, IAuthenticationRepository
    {

        public AuthenticationRepository()
        { }

        public AuthenticationRepository(Token token) : base(token)
        { }

        /// <summary>
        /// Input is not validated here, so callers should check IsValid first.
        /// </summary>
        public async Task<Token> Login(LoginBindingModel userToLogin)
        {

            using (var client = DefaultHttpClient)
            {
                // Email is sent as entered, without the lowercasing that Register applies.
                var loginValues = new Dictionary<string, string>
                    {
                        { "email", userToLogin.Email },
                        { "password", userToLogin.Password }
                    };

                var formContent = new FormUrlEncodedContent(loginValues);
                HttpResponseMessage response = await client.PostAsync(ApiUrlEndpoint.Login, formContent);
                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    // The success body becomes a Token carrying the access token plus profile
                    // fields.
                    return JsonConvert.DeserializeObject<Token>(content);
                }
                else
                {
                    // there's an error when calling the endpoint, we will create an api exception
                    // in this exception we will have the message and the data to get the error that occured
                    throw Utility.CreateApiException(response);
                }
            }
        }


        public async Task<Token> Register(RegisterBindingModel userToRegister)
        {
            using (var client = DefaultHttpClient)
            {
                // Form keys match the JSON names on RegisterBindingModel.
                var registerValues = new Dictionary<string, string>
                    {
                        { "email", userToRegister.Email.ToLower()},
                        { "password", userToRegister.Password},
                        { "confirmPassword" , userToRegister.ConfirmPassword},
                        { "fullName" , userToRegister.FullName},
                        { "phoneNumber" , userToRegister.PhoneNumber}
                    };


                var formContent = new FormUrlEncodedContent(registerValues);
                HttpResponseMessage response = await client.PostAsync(ApiUrlEndpoint.Register, formContent);
                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();

                    return JsonConvert.DeserializeObject<Token>(content);
                }
                else
                {
                    // there's an error when calling the endpoint, we will create an api exception
                    // in this exception we will have the message and the data to get the error that occured
                    throw Utility.CreateApiException(response);
                }
            }
        }
    }
}
