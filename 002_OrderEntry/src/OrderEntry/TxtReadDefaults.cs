namespace OrderEntry
{
    /// <summary>
    /// Form library of UserAdminForm (its FrmLib). Adds no members; all behaviour comes from SharedServices.
    /// </summary>
    public class TxtReadDefaults : SharedServices
    {
        public TxtReadDefaults()
        {
        }
    }
}
