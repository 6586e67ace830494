namespace OrderEntry
{
    /// <summary>
    /// Form library of QFukuForm (its FrmLib). Adds no members; all behaviour comes from SharedServices.
    /// </summary>
    public class PlainComponent : SharedServices
    {
        public PlainComponent()
        {
        }
    }
}
