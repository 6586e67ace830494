namespace OrderEntry
{
    /// <summary>
    /// Form library of JPickForm (its FrmLib). Adds no members; all behaviour comes from SharedServices.
    /// </summary>
    public class ComponentHost : SharedServices
    {
        public ComponentHost()
        {
        }
    }
}
