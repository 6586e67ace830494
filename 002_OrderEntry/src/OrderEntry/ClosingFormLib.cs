namespace OrderEntry
{
	/// <summary>Libイベント</summary>
	public class ClosingFormLib : SharedServices
	{
		/// <summary>Libイベント</summary>
		public ClosingFormLib() { }
	}
}
