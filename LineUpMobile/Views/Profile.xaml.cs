/*
 * The profile tab keeps one ProfileViewModel for its life. Each time the tab comes on screen, it
 * refreshes that view model from App.Token and shows one of its SignedIn and SignedOut sections.
 */
using LineUpMobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LineUpMobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Profile : ContentPage
    {
        private ProfileViewModel profileViewModel;

        public Profile()
        {
            InitializeComponent();
            profileViewModel = new ProfileViewModel();
            BindingContext = profileViewModel;
        }

        /// <summary>
        /// Shows the user's details when signed in, else the Login and Register buttons.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (App.IsLoggedIn)
            {
                // This is refreshed on every appearing, since the user may have signed in while
                // the tab was away; when signed out it is skipped.
                profileViewModel.SetViewModelUserData(App.Token);
            }
            SignedIn.IsVisible = App.IsLoggedIn;
            SignedOut.IsVisible = !App.IsLoggedIn;
        }
    }
}
