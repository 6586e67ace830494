/*
 * Declares a form type that adds no members to its SharedServices base.
 */
using AlneNix;

namespace OrderEntry
{
    public class QFukuDefaultForm : SharedServices
    {
    }
}
