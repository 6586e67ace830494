/*
 * Declares an empty subclass of SharedServices that adds no members.
 */
using System.Windows.Forms;
using AlneNix;

namespace Inventory
{
    public class CandidateBuilderWrapper : SharedServices
    {
    }
}
