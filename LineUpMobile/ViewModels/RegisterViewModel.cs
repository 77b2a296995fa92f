/*
 * Backs the registration popup. Its properties read and write a single RegisterBindingModel, so
 * the bound form fills that model field by field. RegisterCommand checks the model locally, sends
 * it to the server, signs the user in with the answer and brings the app back to its main page.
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
    internal sealed class RegisterViewModel : BaseViewModel
    {
        AuthenticationRepository authenticationRepository;
        /// <summary>
        /// There is one model per view model, kept across attempts, so a failed registration leaves
        /// the typed fields in place.
        /// </summary>
        RegisterBindingModel model = new RegisterBindingModel();

        public RegisterViewModel()
        {
            authenticationRepository = new AuthenticationRepository();
            RegisterCommand = new Command(async () => await Register());
        }

        public Command RegisterCommand { get; set; }

        public string FullName
        {
            get { return model.FullName; }
            set { model.FullName = value; OnPropertyChanged(); }
        }

        public string Email
        {
            get { return model.Email; }
            set { model.Email = value; OnPropertyChanged(); }
        }

        public string PhoneNumber
        {
            get { return model.PhoneNumber; }
            set { model.PhoneNumber = value; OnPropertyChanged(); }
        }

        public string Password
        {
            get { return model.Password; }
            set { model.Password = value; OnPropertyChanged(); }
        }

        public string ConfirmPassword
        {
            get { return model.ConfirmPassword; }
            set { model.ConfirmPassword = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Like LoginViewModel.Login: validates locally, then registers, signs in and closes the
        /// popup.
        /// </summary>
        public async Task Register()
        {
            try
            {
                IsBusy = true;
                if (model.IsValid())
                {
                    // If the server call throws, App.Login is never reached and the user stays
                    // signed out.
                    App.Login(await authenticationRepository.Register(model));
                    // The sign-in comes first, so pages that check App.IsLoggedIn when they
                    // appear, such as Profile, find the new user.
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
                // Every exception from the call ends here. ExceptionHandler turns an ApiException
                // into the messages it carries, one per line, and the popup stays open.
                await Application.Current.MainPage.DisplayAlert(StringResource.AnErrorOccurred, ExceptionHandler.Handle(ex), StringResource.Ok);
            }
            IsBusy = false;
        }
    }
}
