/*
 * Form library for MasterForm that adds no members to SharedServices.
 */
using System.Windows.Forms;
using AlneNix;

namespace Inventory
{
	public class MasterFormLib : SharedServices
	{
		public MasterFormLib()
		{
		}
	}
}
