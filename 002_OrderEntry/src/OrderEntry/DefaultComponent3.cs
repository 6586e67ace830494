namespace OrderEntry
{
    /// <summary>
    /// Form library of ItemMasterForm (its FrmLib). Adds no members; all behaviour comes from SharedServices.
    /// </summary>
    public class DefaultComponent3 : SharedServices
    {
        public DefaultComponent3()
        {
        }
    }
}
