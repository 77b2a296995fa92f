/*
 * Shows a popup page bound to a new AddReviewViewModel and closes it, along with any other open
 * popups, when its close button is tapped.
 */
using Rg.Plugins.Popup.Pages;
using LineUpMobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;

namespace LineUpMobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddReview : PopupPage
    {
        public AddReview()
        {
            InitializeComponent();

            BindingContext = new AddReviewViewModel();
        }

        protected override System.Threading.Tasks.Task OnDisappearingAnimationBegin()
        {
            return Content.FadeTo(1, 250);
        }

        void OnCloseButtonTapped(object sender, EventArgs e)
        {
            ClosePopUp();
        }

        async void ClosePopUp()
        {
            // Pops every popup on the plugin's popup stack, so popups opened above this one also
            // close.
            await Navigation.PopAllPopupAsync();
        }
    }
}
