/*
 * Holds a named address with latitude and longitude kept as strings, read from JSON; ID has no
 * attribute, so it binds by its own name.
 */
using Newtonsoft.Json;

namespace Park.Droid
{
    public class AddressModel
    {
        public int ID { get; set; }

        [JsonProperty("Address")]
        public string Address { get; set; }

        [JsonProperty("Latitude")]
        public string Latitude { get; set; }

        [JsonProperty("Longitude")]
        public string Longitude { get; set; }

        [JsonProperty("Name")]
        public string Name { get; set; }
    }
}
