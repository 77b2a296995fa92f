/*
 * Loads the locations when the view model is constructed and exposes them, plus the first
 * location's address, as bindable properties. The constructor starts an async void initializer
 * that awaits GetLocations, so it returns before any data arrives, and the view updates later
 * through OnPropertyChanged. GetLocations sets IsBusy around the fetch and skips it when there is
 * no network.
 */
using LineUpMobile.DAL.Locations;
using LineUpMobile.Helpers;
using LineUpMobile.Models.Data;
using LineUpMobile.Models.Static;
using LineUpMobile.Services;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;
namespace LineUpMobile.ViewModels
{
    internal sealed class ContactViewModel : BaseViewModel
    {
        ObservableCollection<Location> locations;
        string locationAddress = "";
        LocationsRepository locationsRepository;
        public ContactViewModel()
        {
            locationsRepository = new LocationsRepository();
            InitializeViewModel();
        }

        /// <summary>
        /// Because this is async void, the constructor cannot observe its failures, so GetLocations
        /// catches its own exceptions and shows them as an alert.
        /// </summary>
        async void InitializeViewModel()
        {
            await GetLocations();
        }

        public ObservableCollection<Location> Locations
        {
            get { return locations; }
            set { locations = value; OnPropertyChanged(); }
        }

        public string LocationAddress
        {
            get { return locationAddress; }
            set { locationAddress = value; OnPropertyChanged(); }
        }

        public async Task GetLocations()
        {
            try
            {
                IsBusy = true;
                if (NetworkCheck.Connected())
                {
                    Locations = await locationsRepository.GetLocations();
                    // With a null or empty result, LocationAddress keeps its previous value, which
                    // is an empty string at first.
                    if (Locations != null && Locations.Count > 0)
                    {
                        LocationAddress = Locations[0].FullAddress;
                    }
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
