/*
 * Declares MergeHost, a SharedServices subclass adding only an empty constructor.
 */
using System.Xml.Serialization;

using AlneNix;


namespace OrderEntry
{
    public class MergeHost : SharedServices
    {
        public MergeHost() 
        {
        }
    }
}
