/*
 * Supplies the form's Lib with a SharedServices subclass that adds no members.
 */
using System.Windows.Forms;

using AlneNix;

namespace OrderEntry
{
    public class JikaFormLibrary : SharedServices
    {
        public JikaFormLibrary() : base()
        {
        }
    }   // CJM
}   // ns
