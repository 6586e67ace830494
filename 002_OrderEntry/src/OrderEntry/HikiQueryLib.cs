/*
 * Subclass of SharedServices with only an empty constructor; HikiQueryForm creates it.
 */
using System.Windows.Forms;
using Microsoft.Win32;
using AlneNix;

namespace OrderEntry {
/// <summary>
/// HikiQueryLib のまとめです。
/// </summary>
	public class HikiQueryLib:SharedServices {
		public HikiQueryLib() {
			}

		}
	}
