namespace OrderEntry
{
    /// <summary>
    /// Form library of ActInputForm (its FrmLib). Adds no members; all behaviour comes from SharedServices.
    /// </summary>
    public class EmptyComponent : SharedServices
    {
        public EmptyComponent()
        {
        }
    }
}
