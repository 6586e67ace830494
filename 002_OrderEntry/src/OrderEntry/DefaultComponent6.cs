/*
 * Declares a SharedServices subclass that adds no members of its own.
 */
using System.Windows.Forms;

namespace OrderEntry
{
	public class DefaultComponent6 : SharedServices
	{
		/// <summary>
		/// Empty body; only the parameterless SharedServices constructor runs.
		/// </summary>
		public DefaultComponent6()
		{
		}
	}
}
