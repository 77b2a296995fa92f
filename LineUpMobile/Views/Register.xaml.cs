/*
 * The registration popup; its XAML controls bind to a RegisterViewModel made new with each popup,
 * so each opening starts from a fresh model.
 */
using LineUpMobile.ViewModels;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace LineUpMobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Register : PopupPage
    {
        public Register()
        {
            InitializeComponent();
            BindingContext = new RegisterViewModel();
        }
    }
}
