namespace OrderEntry
{
    /// <summary>
    /// Form library of TerminalForm (its FrmLib). Adds no members; all behaviour comes from SharedServices.
    /// </summary>
    public class TerminalFormLib : SharedServices
    {
        public TerminalFormLib()
        {
        }
    }
}
