/*
 * Registration form model that adds a confirmation, phone number and full name to the base email
 * and password. IsValid and GetValidationErrors apply matching rules to email, password and
 * confirmation, and neither checks the phone number or full name. GetValidationErrors always
 * starts with a header line, so a non-empty result alone does not mean validation failed; IsValid
 * gives the verdict.
 */
using Newtonsoft.Json;
using System;
using System.Text;

namespace LineUpMobile.Models.Authentication
{
    /// <summary>
    /// RegisterBindingModel is used when a user needs to be registered
    /// </summary>
    public class RegisterBindingModel : BaseAuthenticationBindingModel
    {
        /// <summary>
        /// Like the base fields, these start empty rather than null.
        /// </summary>
        private string confirmPassword = "";
        [JsonProperty("confirmPassword")]
        public string ConfirmPassword
        {
            get { return confirmPassword; }
            set { confirmPassword = value; }
        }

        private string phoneNumber = "";
        [JsonProperty("phoneNumber")]
        public string PhoneNumber
        {
            get { return phoneNumber; }
            set { phoneNumber = value; }
        }

        private string fullName = "";

        [JsonProperty("fullName")]
        public string FullName
        {
            get { return fullName; }
            set { fullName = value; }
        }

        /// <summary>
        /// Empty constructor
        /// </summary>
        public RegisterBindingModel() { }

        /// <summary>
        /// The parameter order differs from the property declarations: phone number comes before
        /// full name.
        /// </summary>
        public RegisterBindingModel(string email, string password, string confirmPassword, string phoneNumber, string fullName)
        {
            this.Email = email;
            this.Password = password;
            this.ConfirmPassword = confirmPassword;
            this.PhoneNumber = phoneNumber;
            this.FullName = fullName;
        }

        public override bool IsValid()
        {
            if (Password == null || Email == null || ConfirmPassword == null)
            {
                return false;
            }
            // The confirmation must equal the password exactly, with case counted, so "secret1"
            // against "Secret1" fails.
            return (Email.Contains("@") && Email.Contains(".") && Email.Length > 3 && Password == ConfirmPassword && Password.Length >= 6);
        }

        public override string GetValidationErrors()
        {
            var sb = new StringBuilder();

             sb.AppendLine("A validation error occured");
            if (Password == null || Email == null || ConfirmPassword == null)
            {
                sb.AppendLine("Please fill out the page completetly");
                return sb.ToString();
            }

            // Unlike the null check, these checks do not return early, so messages can pile up.
            // For example, a 4-character password that differs from its confirmation adds both the
            // length line and the mismatch line.
            if(Password.Length < 6)
            {
                sb.AppendLine("Password must be at least 6 characters long");
            }
            if (Password != ConfirmPassword)
            {
                sb.AppendLine("Password and confirmation do not match");
            }
            if (!Email.Contains("@") || !Email.Contains(".") || Email.Length < 4)
            {
                sb.AppendLine("Email provided is not valid");
            }
            return sb.ToString();
        }
    }
}
