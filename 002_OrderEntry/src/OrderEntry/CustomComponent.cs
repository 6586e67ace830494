/*
 * Defines a SharedServices subclass that adds no members beyond its inherited behavior.
 */
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using System.Security.Cryptography;

namespace OrderEntry
{
    public class CustomComponent : SharedServices
    {
        /// <summary>
        /// Only runs the base constructor; no extra setup.
        /// </summary>
        public CustomComponent()
            : base()
        {
            
        }
    }
}
