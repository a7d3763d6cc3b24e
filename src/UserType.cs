/*
 * User account kinds; only VIPUser may proceed to transfer a spot.
 */
namespace Park.Droid
{
    public enum UserType
    {
        Normal = 0,
        ParkingAdministrator = 1,
        VIPUser = 2,
        ProxyUser = 3
    }
}
