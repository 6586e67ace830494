namespace OrderEntry
{
    /// <summary>
    /// Form library of HostWindow (its FrmLib). Adds no members; all behaviour comes from SharedServices.
    /// </summary>
    public class ItemModel : SharedServices
    {
        public ItemModel()
        {
        }
    }
}
