/*
 * Subclasses SharedServices, adding only a constructor that calls the base constructor.
 */
using System.Windows.Forms;
using AlneNix;

namespace Inventory
{
	public class DerivedPlaceholder : SharedServices
	{

		public DerivedPlaceholder() : base()
		{

		}

	}

}
