/*
 * Defines StockItem as a SharedServices subtype with only an empty constructor.
 */
using System.CodeDom.Compiler;
using System.Windows.Forms;

namespace OrderEntry
{
    public class StockItem:SharedServices
    {
        public StockItem()
        {
        }
    }
}
