/*
 * Declares BasicModel, which inherits SharedServices and adds only an empty constructor.
 */
using System.Windows.Forms;

namespace OrderEntry
{
    public class BasicModel : SharedServices
    {
        /// <summary>
        /// Construction does only what the SharedServices parameterless constructor does.
        /// </summary>
        public BasicModel()
        {
      
        }
        
    }
}
