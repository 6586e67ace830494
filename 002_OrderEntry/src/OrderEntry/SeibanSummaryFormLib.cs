/*
 * Library object attached to the summary form as its Lib.
 */
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry {
  public class SeibanSummaryFormLib : SharedServices {
    public SeibanSummaryFormLib() {
    }
  }
}
