/*
 * Data grid based on ExtendedDataGrid with an owned component container that Dispose releases; the
 * parameterless constructor also turns on double buffering to reduce flicker on redraw.
 */
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.OracleClient;
using System.ComponentModel;
/// CUSTOMIZE CODE
namespace Inventory
{
    public class BufferedControl : ExtendedDataGrid
    {
        private System.ComponentModel.IContainer components;

        public BufferedControl()
        {
            InitializeComponent();
            // The container-taking constructor below does not set this, so only grids built
            // through this constructor are double buffered.
            this.DoubleBuffered = true;
        }

        public BufferedControl(System.ComponentModel.IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

    }
}
