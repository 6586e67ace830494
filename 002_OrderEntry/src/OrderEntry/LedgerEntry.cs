/*
 * Declares LedgerEntry, whose only member is an empty constructor, so its behaviour comes from
 * SharedServices.
 */
namespace OrderEntry
{
    public class LedgerEntry : SharedServices
    {
        // LedgerEntry
        #region Constructors

        // LedgerEntry
        public LedgerEntry()
        {
        }

        #endregion Constructors
    }
}
