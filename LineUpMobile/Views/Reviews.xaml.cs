/*
 * The reviews page; building it builds a ReviewsViewModel, which starts loading the reviews at
 * once.
 */
using LineUpMobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LineUpMobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Reviews : ContentPage
    {
        public Reviews()
        {
            InitializeComponent();
            BindingContext = new ReviewsViewModel();
        }
    }
}
