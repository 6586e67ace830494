/*
 * Library for StandardNaviForm, adding no members beyond SharedServices.
 */
using AlneNix;
using OrderEntry;

namespace OrderEntry
{
	public	class	StandardNaviFormLibrary	:	SharedServices
	{
		public	StandardNaviFormLibrary() : base()
		{
		}
	}
}
