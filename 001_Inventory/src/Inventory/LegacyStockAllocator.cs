/*
 * An empty allocator type adding no members to SharedServices.
 */
namespace Inventory
{
	public class LegacyStockAllocator : SharedServices
	{
	}
}
