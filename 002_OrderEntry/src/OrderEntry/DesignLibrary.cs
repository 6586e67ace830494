/*
 * Empty subclass of SharedServices that has only a parameterless constructor and adds nothing to
 * its base class.
 */
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.ServiceModel;

using AlneNix;

namespace OrderEntry {
    /// <summary>
    /// DModelLib
    /// </summary>
    public class DesignLibrary : SharedServices {
        public DesignLibrary() { }
    } //DesignLibrary-e
}//namespace-e
