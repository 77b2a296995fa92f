/*
 * Builds the appointments page from its compiled XAML, binds it to a new view model, and sets its
 * icon and title.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LineUpMobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Appointments : ContentPage
    {
        public Appointments()
        {
            InitializeComponent();
            // Each page instance creates its own view model, so instances share no binding state.
            this.BindingContext = new ViewModels.AppointmentsViewModel();
            this.Icon = new Xamarin.Forms.FileImageSource { File = "appointments.png" };
            Title = "Appointments";
        }
    }
}
