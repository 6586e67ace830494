namespace OrderEntry
{
    /// <summary>
    /// Form library of EstimateForm (its FrmLib). Adds no members; all behaviour comes from SharedServices.
    /// </summary>
    public class DefaultHandler : SharedServices
    {
        public DefaultHandler()
        {
        }
    }
}
