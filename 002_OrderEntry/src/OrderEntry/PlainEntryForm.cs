using System.Windows.Forms;
using AlneNix;
// ReSharper disable InconsistentNaming
// ReSharper disable RedundantTypeArgumentsOfMethod

namespace OrderEntry
{
	/// <summary>
	/// PlainEntryForm の概要の説明です。
    /// [PMfct-入力画面][PMfct-入力画面]
	/// </summary>
	public class PlainEntryForm : SharedServices
	{
		/// <summary>
		/// Empty constructor; everything this type offers comes from SharedServices.
		/// </summary>
		public PlainEntryForm()
		{
		}
    }
}
