/*
 * Backs the login form. Email and Password are bound properties, and LoginCommand runs Login.
 * Login builds a LoginBindingModel from them and validates it. On success it passes the repository
 * result to App.Login, resets navigation to the main page and closes all popups. Invalid input
 * shows the model's validation errors instead. Any exception becomes an alert, and IsBusy is
 * cleared afterwards in every case.
 */
using LineUpMobile.DAL.Authentication;
using LineUpMobile.Models.Authentication;
using LineUpMobile.Models.Static;
using LineUpMobile.Services;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Rg.Plugins.Popup.Extensions;

namespace LineUpMobile.ViewModels
{
    internal sealed class LoginViewModel : BaseViewModel
    {
        AuthenticationRepository authenticationRepository;
        string email = "", password = "";

        public LoginViewModel()
        {
            authenticationRepository = new AuthenticationRepository();
            LoginCommand = new Command(async () => await Login());
        }

        public Command LoginCommand { get; set; }

        public string Email
        {
            get { return email; }
            set { email = value; OnPropertyChanged(); }
        }

        public string Password
        {
            get { return password; }
            set { password = value; OnPropertyChanged(); }
        }

        public async Task Login()
        {
            try
            {
                IsBusy = true;
                LoginBindingModel model = new LoginBindingModel(Email, Password);
                if (model.IsValid())
                {

                    // The repository call is awaited first, so if it throws, App.Login is never
                    // called and the navigation stack and popups stay unchanged.
                    App.Login(await authenticationRepository.Login(model));
                    App.ResetStackBackToMainPage();
                    await Application.Current.MainPage.Navigation.PopAllPopupAsync();

                }
                else
                {
                    await Application.Current.MainPage.DisplayAlert(StringResource.PleaseComplete, model.GetValidationErrors(), StringResource.Ok);
                }
            }
            catch (Exception ex)
            {
                await Application.Current.MainPage.DisplayAlert(StringResource.AnErrorOccurred, ExceptionHandler.Handle(ex), StringResource.Ok);

            }
            IsBusy = false;
        }
    }
}
