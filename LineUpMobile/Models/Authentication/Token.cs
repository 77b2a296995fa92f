/*
 * Record of the authenticated user, deserialized from the login and register responses and mapped
 * as a SQLite table with an auto-incremented Id. The formatted properties add labels for display.
 */
using Newtonsoft.Json;
using SQLite;
using System;

namespace LineUpMobile.Models.Authentication
{
    public class Token
    {
        public Token()
        {

        }

        public Token(string token)
        {
            AccessToken = token;
        }

        /// <summary>
        /// Local key that SQLite assigns on insert.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        [JsonProperty("accessToken")]
        public string AccessToken { get; set; }

        [JsonProperty("fullName")]
        public string FullName { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("userId")]
        public string UserId { get; set; }

        [JsonProperty("dateUserCreated")]
        public DateTime DateUserCreated { get; set; }

        [JsonProperty("phoneNumber")]
        public string PhoneNumber { get; set; }

        public string PhoneNumberFormatted
        {
            get { return $"Phone Number: {PhoneNumber}"; }
        }
        public string MemberSince
        {
            // ToLongDateString follows the current culture's long date pattern.
            get { return $"Member Since: {DateUserCreated.ToLongDateString()}"; }
        }

        [JsonProperty("expiryDate")]
        public DateTime ExpiryDate { get; set; }

        public bool IsValid()
        {
            // Returns true for every token; ExpiryDate is not consulted.
            return true; 
        }
    }
}
