/*
 * Empty SharedServices subclass that MainForm4 creates as its Lib.
 */
using System.Windows.Forms;

namespace OrderEntry
{
	public class MainFormLib : SharedServices
	{
		public MainFormLib() //Constructor
		{
		}
	}
}
