using System.Windows.Forms;
using AlneNix;
using AlneNix.FrameWorks;
using AlneNix.Controls;

namespace Inventory
{
	/// <summary>
	/// Holds no members of its own; the form sets it as its Lib.
	/// </summary>
	public class MasterFormLib : SharedServices
	{
		public MasterFormLib()
		{
		}
	}
}
