namespace OrderEntry
{
	/// <summary>Libイベント</summary>
	public class QUserFormLib : SharedServices
	{
		/// <summary>Libイベント</summary>
		public QUserFormLib() { }
	}
}
