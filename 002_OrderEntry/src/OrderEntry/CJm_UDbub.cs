namespace OrderEntry
{
    /// <summary>
    /// Form library of UDbub (its FrmLib). Adds no members; all behaviour comes from SharedServices.
    /// </summary>
    public class CJm_UDbub : SharedServices
    {
        public CJm_UDbub()
        {
        }
    }
}
