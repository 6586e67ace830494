using System.Windows.Forms;
using System.Data.Common;

namespace AlneNix
{
	public partial class DdlBuilder
	{
		#region「データ削除クラス(Delete)」
		//===========================*Delete*============================
	
		#endregion



	}
}
