/*
 * Declares an empty library class that adds nothing to SharedServices.
 */
namespace OrderEntry
{
    public class ShippingStatusLib : SharedServices
    {
    }
}
