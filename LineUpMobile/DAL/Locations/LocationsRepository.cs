using LineUpMobile.Helpers;
using LineUpMobile.Models.Data;
using LineUpMobile.Models.Static;
using Newtonsoft.Json;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace LineUpMobile.DAL.Locations
{
    internal sealed class LocationsRepository : BaseHttpRepository, ILocationsRepository
    {

        public LocationsRepository() { }

        /// <summary>
        /// No token is needed. A non-success status becomes the exception from CreateApiException,
        /// and a "null" body yields null.
        /// </summary>
        public async Task<ObservableCollection<Location>> GetLocations()
        {
            using (var client = DefaultHttpClient)
            {
                var response = await client.GetAsync(ApiUrlEndpoint.Locations);
                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    return JsonConvert.DeserializeObject<ObservableCollection<Location>>(content);
                }
                else
                {
                    // there's an error when calling the endpoint, we will create an api exception
                    // in this exception we will have the message and the data to get the error that occured
                    throw Utility.CreateApiException(response);
                }
            }
        }
    }
}
