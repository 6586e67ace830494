/*
 * An empty subclass of FormLibraryDefault that adds no members.
 */
using System.Net.Sockets;
using System.Windows.Forms;

namespace OrderEntry
{
	public class FormLibRoot:FormLibraryDefault
	{
	}
}
