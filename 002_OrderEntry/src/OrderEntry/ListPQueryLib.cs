/*
 * Subclass of SharedServices with only an empty constructor; ListPQueryForm creates it.
 */
using System.Windows.Forms;
using Microsoft.Win32;
using AlneNix;

namespace OrderEntry {
/// <summary>
/// ListPQueryLib のまとめです。
/// </summary>
	public class ListPQueryLib : SharedServices {
		public ListPQueryLib() {
			}

		}
}
