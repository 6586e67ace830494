namespace OrderEntry
{
    /// <summary>
    /// Form library of AllocationTreeForm (its FrmLib). Adds no members; all behaviour comes from SharedServices.
    /// </summary>
    public class CJm_CJFtq : SharedServices
    {
        public CJm_CJFtq()
        {
        }
    }
}
