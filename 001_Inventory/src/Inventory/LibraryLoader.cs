/*
 * Creating an instance runs StaticLoader's constructor, which sets up shared static state.
 */
using System;
using AlneNix;
using DD = System.Double;

namespace Inventory
{
    public class LibraryLoader
    {
	public LibraryLoader() {

		new StaticLoader();
	}
    }
}
