/*
 * Contact page that binds to a ContactViewModel and offers tap handlers which, after a
 * confirmation dialog, open external links for social media, email, phone and a website. On each
 * appearance it waits until the view model is no longer busy. It then centres the map on the first
 * location and drops one pin per location. The directions handler reads defaultLocation, which
 * OnAppearing sets, so directions work only after a non-empty location list has been shown.
 * Otherwise the handler reports an error instead.
 */
using LineUpMobile.Models.Data;
using LineUpMobile.Models.Static;
using LineUpMobile.Services;
using LineUpMobile.ViewModels;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xamarin.Forms.Xaml;

namespace LineUpMobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Contact : ContentPage
    {
        /// <summary>
        /// Created once in the constructor and used as the binding context; OnAppearing polls its
        /// IsBusy flag and reads its Locations.
        /// </summary>
        private ContactViewModel contactViewModel;
        /// <summary>
        /// Stays null until OnAppearing sees at least one location; GetDirectionClicked relies on
        /// that null to tell whether data arrived.
        /// </summary>
        private Location defaultLocation;

        public Contact()
        {
            InitializeComponent();
            Icon = new Xamarin.Forms.FileImageSource { File = "contact.png" };
            contactViewModel = new ContactViewModel();
            // XAML bindings on this page resolve against the view model from this point on.
            BindingContext = contactViewModel;
            Title = "Contact Us";
        }

        /// <summary>
        /// Each link handler asks before leaving the app and opens the address only on Ok; Cancel
        /// does nothing.
        /// </summary>
        private async void FacebookImageTapped(object sender, EventArgs args)
        {
            // DisplayAlert with both buttons returns true for the accept button (Ok) and false for
            // Cancel.
            var leaveResponse = await Application.Current.MainPage.DisplayAlert(StringResource.LeavingApplication, StringResource.ThisActionWillLeaveAppication, StringResource.Ok, StringResource.Cancel);
            if (leaveResponse)
            {
                // The Uri constructor accepts only an absolute URI string, so each link constant
                // must include its scheme.
                Device.OpenUri(new Uri(ApiUrlEndpoint.FacebookLink));
            }
        }

        private async void TwitterImageTapped(object sender, EventArgs args)
        {
            var leaveResponse = await Application.Current.MainPage.DisplayAlert(StringResource.LeavingApplication, StringResource.ThisActionWillLeaveAppication, StringResource.Ok, StringResource.Cancel);
            if (leaveResponse)
            {
                Device.OpenUri(new Uri(ApiUrlEndpoint.TwitterLink));
            }
        }

        private async void InstagramImageTapped(object sender, EventArgs args)
        {
            var leaveResponse = await Application.Current.MainPage.DisplayAlert(StringResource.LeavingApplication, StringResource.ThisActionWillLeaveAppication, StringResource.Ok, StringResource.Cancel);
            if (leaveResponse)
            {
                Device.OpenUri(new Uri(ApiUrlEndpoint.InstagramLink));
            }
        }

        private async void EMailImageTapped(object sender, EventArgs args)
        {
            var leaveResponse = await Application.Current.MainPage.DisplayAlert(StringResource.LeavingApplication, StringResource.ThisActionWillLeaveAppication, StringResource.Ok, StringResource.Cancel);
            if (leaveResponse)
            {
                Device.OpenUri(new Uri(ApiUrlEndpoint.EmailLink));
            }
        }

        private async void PhoneImageTapped(object sender, EventArgs args)
        {
            var leaveResponse = await Application.Current.MainPage.DisplayAlert(StringResource.LeavingApplication, StringResource.ThisActionWillLeaveAppication, StringResource.Ok, StringResource.Cancel);
            if (leaveResponse)
            {
                // As with the other links, the phone number is opened as a URI, so it must already
                // be written in URI form.
                Device.OpenUri(new Uri(ApiUrlEndpoint.PhoneNumber));
            }
        }

        private async void InternetImageTapped(object sender, EventArgs args)
        {
            var leaveResponse = await Application.Current.MainPage.DisplayAlert(StringResource.LeavingApplication, StringResource.ThisActionWillLeaveAppication, StringResource.Ok, StringResource.Cancel);
            if (leaveResponse)
            {
                Device.OpenUri(new Uri(ApiUrlEndpoint.WebsiteLink));
            }
        }

        /// <summary>
        /// Runs on every appearance; the pins are cleared first, so each location has one pin.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();

            //sleep if the VM is busy
            while (contactViewModel.IsBusy)
            {
                // Polls once a second with no upper limit, so while the view model stays busy the
                // map and button are left untouched.
                await Task.Delay(1000);
            }

            // Any failure while reading locations or updating the map is shown to the user instead
            // of escaping this async void method.
            try
            {
                // A null list hides the directions button and leaves defaultLocation as it was.
                if (contactViewModel.Locations == null)
                {
                    btnGetDirections.IsVisible = false;
                    return;
                }

                // Materialising once lets the count check and the index below work on the same
                // snapshot without enumerating the source again.
                var locationList = contactViewModel.Locations.ToList();

                // An empty list skips this block, so the button keeps its current visibility and
                // any earlier pins remain on the map.
                if (locationList != null && locationList.Count > 0)
                {
                    btnGetDirections.IsVisible = true;
                    // The first location sets the map centre and is the only one used for
                    // directions.
                    defaultLocation = locationList[0];
                    // Latitude and Longitude are cast to double because Position takes doubles;
                    // the span has a two-mile radius around the first location.
                    LocationMap.MoveToRegion(MapSpan.FromCenterAndRadius(new Position((double)defaultLocation.Latitude, (double)defaultLocation.Longitude), Distance.FromMiles(2)));   //Zoom in on a specific location

                    LocationMap.Pins.Clear();
                    foreach (Location item in locationList)
                    {
                        // Each pin is labelled with the location's ToString result.
                        var pin = new Pin()
                        {
                            Type = PinType.Place,
                            Position = new Position((double)item.Latitude, (double)item.Longitude),
                            Label = item.ToString()
                        };

                        LocationMap.Pins.Add(pin);
                    }
                }
            }
            catch (Exception ex)
            {
                // ExceptionHandler.Handle turns the exception into the message text shown in the
                // alert.
                await Application.Current.MainPage.DisplayAlert(StringResource.AnErrorOccurred, ExceptionHandler.Handle(ex), StringResource.Ok);
            }
        }

        private async void GetDirectionClicked(object sender, EventArgs e)
        {
            // link: https://developers.google.com/maps/documentation/urls/guide
            // https://www.google.com/maps/search/?api=1&query=lat,long

            if (defaultLocation != null)
            {
                var leaveResponse = await Application.Current.MainPage.DisplayAlert(StringResource.LeavingApplication, StringResource.ThisActionWillLeaveAppication, StringResource.Ok, StringResource.Cancel);
                if (leaveResponse)
                {
                    // Invariant formatting keeps the decimal point as a dot, so a culture that
                    // uses commas cannot break the query.
                    Device.OpenUri(new Uri(FormattableString.Invariant($"https://www.google.com/maps/search/?api=1&query={defaultLocation.Latitude},{defaultLocation.Longitude}")));
                }
            }
            else
            {
                // No confirmation is shown in this branch; the user only sees that the location
                // data has not been received.
                await Application.Current.MainPage.DisplayAlert(StringResource.AnErrorOccurred, StringResource.LocationDataNotReceived, StringResource.Ok);
            }
        }
    }
}
