/*
 * Defines ServiceHost, which inherits SharedServices and adds no behavior of its own.
 */
namespace OrderEntry
{
    public class ServiceHost : SharedServices
    {
        /// <summary>
        /// Performs no setup itself; it implicitly runs the parameterless SharedServices
        /// constructor.
        /// </summary>
        public ServiceHost()
        {
            
        }
   }
}
