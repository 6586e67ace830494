using System.Windows.Forms;
using System.Data.Common;

namespace AlneNix
{
	public partial class DdlBuilder
	{
		#region「データ挿入クラス(Insert)」
		//===========================*Insert*============================
	
		#endregion



	}
}
