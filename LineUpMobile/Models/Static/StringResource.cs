/*
 * Holds the texts as const strings, so the compiler copies each value into every place that uses
 * it. In the code here, AnErrorOccurred heads the error alerts and ErrorPage, PleaseComplete heads
 * the alert that lists a form's validation errors, and AuthenticationNeeded with PleaseLogIn makes
 * up the sign-in alert.
 */
namespace LineUpMobile.Models.Static
{
    /// <summary>
    /// The texts that the app shows in alerts and pages.
    /// </summary>
    public static class StringResource
    {
        public const string UnableToConnect = "Unable to connect. Please check your internet connection and try again.";
        public const string Retry = "Retry";
        public const string LeavingApplication = "Leaving Application";
        public const string ThisActionWillLeaveAppication = "This action will leave the application. Do you want to continue?";
        public const string Ok = "Ok";
        public const string Cancel = "Cancel";
        public const string AnErrorOccurred = "An error occurred";
        public const string LocationDataNotReceived = "The location data was not received.";
        public const string PleaseComplete = "Please complete the form";
        public const string LogoutConfirmation = "Logout";
        public const string AreYourSureLogOut = "Are you sure you want to log out?";
        public const string AuthenticationNeeded = "Authentication needed";
        public const string PleaseLogIn = "Please log in or register to continue.";
    }
}
