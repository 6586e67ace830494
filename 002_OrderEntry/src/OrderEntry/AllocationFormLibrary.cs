/*
 * Adds no members, so the allocation form gets only SharedServices behaviour.
 */
using AlneNix;
using OrderEntry;

namespace OrderEntry
{
	public	class	AllocationFormLibrary	:	SharedServices
	{
		public	AllocationFormLibrary() : base()
		{
		}
	}
}
