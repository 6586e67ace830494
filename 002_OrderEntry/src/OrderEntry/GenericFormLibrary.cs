/*
 * Subclass of SharedServices that adds no members of its own.
 */
using AlneNix;
using OrderEntry;

namespace OrderEntry
{
	public	class	GenericFormLibrary	:	SharedServices
	{
		public	GenericFormLibrary() : base()
		{
		}
	}
}
