using Newtonsoft.Json;

namespace LineUpMobile.Models.Data
{
    public class Location
    {
        [JsonProperty("fullAddress")]
        public string FullAddress { get; set; }

        [JsonProperty("latitude")]
        public decimal Latitude { get; set; }

        [JsonProperty("longitude")]
        public decimal Longitude { get; set; }

        /// <summary>
        /// The label of the location's pin on the map.
        /// </summary>
        public override string ToString()
        {
            return FullAddress;
        }
    }
}
