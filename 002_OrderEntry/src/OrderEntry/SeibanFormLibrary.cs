/*
 * Library for the Seiban search form; it adds nothing to SharedServices.
 */
using AlneNix;
using OrderEntry;

namespace OrderEntry
{
	public	class	SeibanFormLibrary	:	SharedServices
	{
		public	SeibanFormLibrary() : base()
		{
		}
	}
}
