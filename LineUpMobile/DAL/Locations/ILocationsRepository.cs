using LineUpMobile.Models.Authentication;
using LineUpMobile.Models.Data;
using System.Threading.Tasks;
using System.Collections.ObjectModel;

namespace LineUpMobile.DAL.Locations
{
    /// <summary>
    /// Listing locations is anonymous and needs no Token.
    /// </summary>
    internal interface ILocationsRepository
    {
        /// <summary>
        /// Gets all locations
        /// </summary>
        /// <returns>A list of locations</returns>
        Task<ObservableCollection<Location>> GetLocations();

    }
}
