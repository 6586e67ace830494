namespace OrderEntry
{
    /// <summary>
    /// Form library of JournalView (its FrmLib). Adds no members; all behaviour comes from SharedServices.
    /// </summary>
    public class DefaultLoginSetup : SharedServices
    {
        public DefaultLoginSetup()
        {
        }
    }
}
