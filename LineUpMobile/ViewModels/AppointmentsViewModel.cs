/*
 * Exposes three bindable commands that open appointment pages on the current navigation stack.
 * Booking and viewing appointments run CheckAuthenticated first. When it passes, a URL is built
 * from an endpoint base, the user id and the access token, and shown in a DefaultWebView.
 * Otherwise DisplayAuthenticationNeeded is awaited. Reviews open with no check.
 */
using LineUpMobile.Models.Static;
using LineUpMobile.Pages;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
namespace LineUpMobile.ViewModels
{
    internal sealed class AppointmentsViewModel : BaseViewModel
    {
        public AppointmentsViewModel()
        {
            // Each command wraps an async method in an async lambda, so executing the command
            // starts the navigation without the caller awaiting its completion.
            CreateAppointmentCommand = new Command(async () => await CreateAppointment());
            MyAppointmentsCommand = new Command(async () => await ViewExistingAppointments());
            ShowReviewsCommand = new Command(async () => await ShowReviews());
        }
        public Command CreateAppointmentCommand { get; set; }
        public Command ShowReviewsCommand { get; set; }
        public Command MyAppointmentsCommand { get; set; }
        async Task CreateAppointment()
        {
            if (CheckAuthenticated())
            {
                // The user id is appended directly to the endpoint base with no separator added
                // here, then the access token follows as a query parameter.
                string url = ApiUrlEndpoint.BookAppointment + App.Token.UserId + $"?token={App.Token.AccessToken}";
                await Application.Current.MainPage.Navigation.PushAsync(new DefaultWebView(url, "Book Appointment"));
            }
            else
            {
                await DisplayAuthenticationNeeded();
            }
        }

        async Task ViewExistingAppointments()
        {
            if (CheckAuthenticated())
            {
                string url = ApiUrlEndpoint.ManageAppointment + App.Token.UserId + $"?token={App.Token.AccessToken}";
                await Application.Current.MainPage.Navigation.PushAsync(new DefaultWebView(url, "My Appointments"));
            }
            else
            {
                await DisplayAuthenticationNeeded();
            }
        }

        async Task ShowReviews()
        {
            await Application.Current.MainPage.Navigation.PushAsync(new Views.Reviews());
        }
    }
}
