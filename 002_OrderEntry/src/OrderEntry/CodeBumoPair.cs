namespace OrderEntry
{
    /// <summary>
    /// An item code with its department, as TestFrm lists the rows of the item table.
    /// </summary>
    internal sealed class CodeBumoPair<TCode, TBumo>
    {
        public TCode Code { get; }

        public TBumo Bumo { get; }

        public CodeBumoPair(TCode code, TBumo bumo)
        {
            Code = code;
            Bumo = bumo;
        }
    }
}
