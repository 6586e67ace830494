/*
 * Subclass of SharedServices with only an empty constructor; ItemQueryForm creates it.
 */
using System.Windows.Forms;
using Microsoft.Win32;
using AlneNix;

namespace OrderEntry {
/// <summary>
/// ItemQueryLib のまとめです。
/// </summary>
	public class ItemQueryLib:SharedServices {
		public ItemQueryLib() {
			}

		}
	}
