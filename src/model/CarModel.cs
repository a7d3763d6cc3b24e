/*
 * JSON-bound vehicle record whose property names differ from its keys: for example, licenceno
 * fills Plate and car_type fills Brand. Id has no attribute and binds by its own name.
 */
using Newtonsoft.Json;

namespace Park.Droid.model
{
    public class CarModel
    {
        public int Id { get; set; }
        [JsonProperty("mobileno")]
        public string Mobile { get; set; }
        [JsonProperty("licenceno")]
        public string Plate { get; set; }
        [JsonProperty("car_color")]
        public string Color { get; set; }//独立代码表中棵据分类码查询
        [JsonProperty("car_type")]
        public string Brand { get; set; }//独立代码表中棵据分类码查询
        [JsonProperty("link_person")]
        public string Link_Person { get; set; }
        [JsonProperty("isdefault")]
        public bool Default { get; set; }
    }
}
