/*
 * Subclass of SharedServices with only an empty constructor; HedQueryForm creates it.
 */
using System.Windows.Forms;
using Microsoft.Win32;
using AlneNix;

namespace OrderEntry {
/// <summary>
/// HedQueryLib のまとめです。
/// </summary>
	public class HedQueryLib:SharedServices {
		public HedQueryLib() {
			}

		}
	}
