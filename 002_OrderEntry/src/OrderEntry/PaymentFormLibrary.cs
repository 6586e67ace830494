/*
 * Empty SharedServices subclass that PaymentForm2 creates and stores as its base Lib.
 */
namespace OrderEntry
{
    public class PaymentFormLibrary : SharedServices
    {
    }
}
