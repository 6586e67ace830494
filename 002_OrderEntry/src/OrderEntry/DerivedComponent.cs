namespace OrderEntry
{
    /// <summary>
    /// Form library of PaymentForm (its FrmLib). Adds no members; all behaviour comes from SharedServices.
    /// </summary>
    public class DerivedComponent : SharedServices
    {
        public DerivedComponent()
        {
        }
    }
}
