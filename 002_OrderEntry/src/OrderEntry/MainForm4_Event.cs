using System;
using System.Windows.Forms;

namespace OrderEntry
{
	public partial class MainForm4 : DataEntryForm
	{
		//'##########################################################################################

		public override void Each_Load(object sender, EventArgs e)
		{
		}
	}
}
