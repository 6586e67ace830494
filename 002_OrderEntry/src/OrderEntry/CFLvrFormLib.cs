namespace OrderEntry
{
	/// <summary>Libイベント</summary>
	public class CFLvrFormLib : SharedServices
	{
		/// <summary>Libイベント</summary>
		public CFLvrFormLib() { }
	}
}
