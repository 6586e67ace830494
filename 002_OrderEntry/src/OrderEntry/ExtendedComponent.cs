/*
 * Subclass of SharedServices whose only added member is an empty parameterless constructor.
 */
using System.Xml.Serialization;

namespace OrderEntry
{
	public class ExtendedComponent : SharedServices
	{
		#region 构造函数
		/// <summary>
		/// Its body is empty, so the base SharedServices parameterless constructor runs implicitly.
		/// </summary>
		public ExtendedComponent()
		{
		}
		#endregion
	}
}
