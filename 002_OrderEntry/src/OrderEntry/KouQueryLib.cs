/*
 * Subclass of SharedServices with only an empty constructor; KouQueryForm creates it.
 */
using System.Windows.Forms;
using Microsoft.Win32;
using AlneNix;

namespace OrderEntry {
/// <summary>
/// KouQueryLib のまとめです。
/// </summary>
	public class KouQueryLib:SharedServices {
		public KouQueryLib() {
			}

		}
	}
