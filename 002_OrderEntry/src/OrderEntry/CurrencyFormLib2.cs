/*
 * An empty SharedServices subclass that CurrencyForm2 uses as its helper object.
 */
using System.Windows.Forms;

using AlneNix;

namespace OrderEntry {
  public class CurrencyFormLib2 : SharedServices
  {
    public CurrencyFormLib2() {
    }
  }
}
