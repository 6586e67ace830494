/*
 * Empty SharedServices subclass that ApplyOrderForm creates and stores as its base Lib.
 */
namespace OrderEntry
{
    public class ApplyOrderFormLibrary : SharedServices
    {
    }
}
