/*
 * Declares TransferFormLib, the SharedServices subclass that TransferForm assigns to Lib, with no
 * members of its own.
 */
using System.Windows.Forms;
#pragma warning disable CS0675, CS0618, IDE1006

namespace Inventory
{
  public class TransferFormLib : SharedServices
  {
  }
}
