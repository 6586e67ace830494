/*
 * Lib object for CustomerChartForm, built on SharedServices with nothing added.
 */
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
	public class CustomerChartFormLib:SharedServices
	{
		public CustomerChartFormLib()
			: base()
		{

		}
	}
}
