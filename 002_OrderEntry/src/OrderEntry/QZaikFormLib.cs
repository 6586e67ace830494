namespace OrderEntry
{
	/// <summary>Libイベント</summary>
	public class QZaikFormLib : SharedServices
	{
		/// <summary>Libイベント</summary>
		public QZaikFormLib() { }
	}
}
