using System;

namespace LineUpMobile.Models.Static
{
    /// <summary>
    /// The addresses of the API server and of the outside links. The setting LINEUP_SERVER_URI
    /// points the app at another server.
    /// </summary>
    public static class ApiUrlEndpoint
    {
        public static readonly Uri ServerURI = new Uri(Environment.GetEnvironmentVariable("LINEUP_SERVER_URI") ?? "http://localhost:5080/");

        // Relative to ServerURI, the base address of every client.
        public const string Login = "api/account/login";
        public const string Register = "api/account/register";
        public const string Locations = "api/locations";
        public const string Reviews = "api/reviews";

        // Full addresses, opened in a web view with the user id and the token appended.
        public static readonly string BookAppointment = new Uri(ServerURI, "appointments/book/").ToString();
        public static readonly string ManageAppointment = new Uri(ServerURI, "appointments/manage/").ToString();

        public const string FacebookLink = "https://www.facebook.com/";
        public const string TwitterLink = "https://twitter.com/";
        public const string InstagramLink = "https://www.instagram.com/";
        public const string EmailLink = "mailto:info@example.com";
        public const string PhoneNumber = "tel:+15550100";
        public const string WebsiteLink = "https://www.example.com/";
    }
}
