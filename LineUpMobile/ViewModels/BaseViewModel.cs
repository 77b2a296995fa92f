/*
 * Common ground for the view models: bindable change notification, a busy flag with its inverse,
 * and the sign-in check and alert that the pages share.
 */
using LineUpMobile.Models.Static;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace LineUpMobile.ViewModels
{
    internal abstract class BaseViewModel : INotifyPropertyChanged
    {
        bool isBusy;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// While busy the activity indicator runs and the page content is hidden.
        /// </summary>
        public bool IsBusy
        {
            get { return isBusy; }
            // ShowPageContent has no setter and is computed from isBusy, so its change is raised
            // here too; otherwise bound views would keep its old value.
            set { isBusy = value; OnPropertyChanged(); OnPropertyChanged(nameof(ShowPageContent)); }
        }

        public bool ShowPageContent
        {
            get { return !isBusy; }
        }

        /// <summary>
        /// CallerMemberName fills in the calling property's name, so Title's setter raises a change
        /// for "Title".
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected bool CheckAuthenticated()
        {
            return App.IsLoggedIn;
        }

        protected Task DisplayAuthenticationNeeded()
        {
            return Application.Current.MainPage.DisplayAlert(StringResource.AuthenticationNeeded, StringResource.PleaseLogIn, StringResource.Ok);
        }
    }
}
