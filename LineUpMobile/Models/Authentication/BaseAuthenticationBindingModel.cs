/*
 * Holds the email and password shared by the login and register models, serialized under lowercase
 * JSON names. Validation is left to the subclasses through IValidatable.
 */
using LineUpMobile.Models.Common;
using Newtonsoft.Json;

namespace LineUpMobile.Models.Authentication
{
    public abstract class BaseAuthenticationBindingModel : IValidatable
    {
        protected BaseAuthenticationBindingModel() { }

        // JsonProperty
        // https://stackoverflow.com/questions/37805120/what-is-the-difference-or-benefit-of-using-attributes-vs-data-contacts-in-a-xama
        private string email = "";
        /// <summary>
        /// The backing fields start as empty strings, so a new model has no null fields until a
        /// caller assigns null.
        /// </summary>
        [JsonProperty("email")]
        public string Email
        {
            get { return email; }
            set { email = value; }
        }
        private string password = "";
        [JsonProperty("password")]
        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        public abstract string GetValidationErrors();

        public abstract bool IsValid();

    }
}
