/*
 * Subclass of SharedServices with only an empty constructor; JikQueryForm creates it.
 */
using System.Windows.Forms;
using Microsoft.Win32;
using AlneNix;

namespace OrderEntry {
/// <summary>
/// JikQueryLib のまとめです。
/// </summary>
	public class JikQueryLib:SharedServices {
		public JikQueryLib() {
			}

		}
	}
