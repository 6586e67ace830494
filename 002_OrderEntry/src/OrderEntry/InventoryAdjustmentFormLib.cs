/*
 * An empty SharedServices subclass that InventoryAdjustmentForm uses as its helper object.
 */
using System.Windows.Forms;

using AlneNix;

namespace OrderEntry {
  public class InventoryAdjustmentFormLib : SharedServices
  {
    public InventoryAdjustmentFormLib() {
    }
  }
}
