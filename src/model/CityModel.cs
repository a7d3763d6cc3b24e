/*
 * Plain internal record of ProId, CityId and Name, without JSON attributes.
 */
namespace Park.Droid.model
{
    class CityModel
    {
        public int ProId { get; set; }
        public int CityId { get; set; }
        public string Name { get; set; }
    }
}
