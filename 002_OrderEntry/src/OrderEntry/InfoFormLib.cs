/*
 * An empty SharedServices subclass that InfoForm2 uses as its helper object.
 */
using System.Windows.Forms;

using AlneNix;

namespace OrderEntry {
  public class InfoFormLib : SharedServices
  {
    public InfoFormLib() {
    }
  }
}
