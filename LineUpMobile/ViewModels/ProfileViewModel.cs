/*
 * Drives the profile screen with commands that open login and register popups and a logout
 * command. It also has a bindable Token that the view fills through SetViewModelUserData. Logout
 * asks for confirmation when App.IsLoggedIn is true, and otherwise opens the login popup.
 */
using Xamarin.Forms;
using System;
using System.Threading.Tasks;
using LineUpMobile.Models.Static;
using LineUpMobile.Models.Authentication;
using LineUpMobile.Views;
using Rg.Plugins.Popup.Extensions;

namespace LineUpMobile.ViewModels
{
    internal sealed class ProfileViewModel : BaseViewModel
    {
        /// <summary>
        /// Starts as a new Token, so bindings see a non-null object before SetViewModelUserData is
        /// called.
        /// </summary>
        Token token = new Token();
        public ProfileViewModel()
        {
            LoginCommand = new Command(async () => await Login());
            RegisterCommand = new Command(async () => await Register());
            LogoutCommand = new Command(async () => await Logout());
        }
        async Task Logout()
        {
            if (App.IsLoggedIn)
            {
                // DisplayAlert returns true only when the Ok button is chosen. Choosing Cancel
                // leaves the session and the navigation stack untouched.
                if (await Application.Current.MainPage.DisplayAlert(StringResource.LogoutConfirmation, StringResource.AreYourSureLogOut, StringResource.Ok, StringResource.Cancel))
                {
                    App.ResetStackBackToMainPage();
                    App.LogOut();
                }
            }
            else
            {
                await Login();  
            }
        }
        async Task Login()
        {
            Login login = new Login();
            // The second argument asks the popup navigation to animate the popup as it appears.
            await Application.Current.MainPage.Navigation.PushPopupAsync(login, true);
        }
   
        async Task Register()
        {
            Register register = new Register();
            await Application.Current.MainPage.Navigation.PushPopupAsync(register, true);
        }

        public Command LoginCommand { get; set; }
        public Command RegisterCommand { get; set; }
        public Command LogoutCommand { get; set; }

        public Token Token
        {
            get { return token; }
            set { token = value; OnPropertyChanged(); }
        }

        public void SetViewModelUserData(Token token)
        {
            Token = token;
        }

    }

}
