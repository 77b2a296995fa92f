/*
 * Login form model whose two validation methods apply the same rules. Both fields must be
 * non-null, the password needs 6 or more characters, and the email must contain "@" and "." with
 * at least 4 characters.
 */
using System;
using System.Text;

namespace LineUpMobile.Models.Authentication
{
    public class LoginBindingModel : BaseAuthenticationBindingModel
    {
        /// <summary>
        /// Empty constructor
        /// </summary>
        public LoginBindingModel() { }

        public LoginBindingModel(string email, string password)
        {
            Email = email;
            Password = password;
        }

        public override string GetValidationErrors()
        {
            var sb = new StringBuilder();
            sb.AppendLine("A validation error occured");
            // A null field stops the checks early, so only the fill-out message follows the header
            // line.
            if (Password == null || Email == null)
            {
                sb.AppendLine("Please fill out the page completetly");
                return sb.ToString();
            }

            if (Password.Length < 6)
            {
                sb.AppendLine("Password must be at least 6 characters long");
            }
            if (!Email.Contains("@") || !Email.Contains(".") || Email.Length < 4)
            {
                sb.AppendLine("Email provided is not valid");
            }
            return sb.ToString();
        }

        public override bool IsValid()
        {
            if (Password == null || Email == null)
            {
                return false;
            }
            return (Email.Contains("@") && Email.Contains(".") && Email.Length > 3 && Password.Length >= 6);
        }
    }
}
