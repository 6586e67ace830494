using System.Windows.Forms;
using System.Data.Common;

namespace AlneNix
{
	public partial class DdlBuilder
	{
		#region「データ更新クラス(Update)」
		//===========================*Update*============================
	
		#endregion



	}
}
