/*
 * A Button drawn flat with no border that never takes focus. It carries a FuncItem and an
 * attribute type that other code sets and reads through its properties. The components container
 * is created in InitializeComponent and released in Dispose.
 */
namespace OrderEntry
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using global::AlneNix;

    public class FlatButton : Button
    {
        private FuncItem func;
        private AppGlobals.AttribType attribute;
        private IContainer components;

        public FlatButton()
        {
            this.InitializeComponent();
            this.FlatStyle = FlatStyle.Flat;
            this.FlatAppearance.BorderSize = 0;
            // With Selectable cleared, a click does not move focus to the button, so focus stays
            // on the control that already had it.
            this.SetStyle(ControlStyles.Selectable, false);
        }

        public FuncItem _Func
        {
            get
            {
                return this.func;
            }
            set
            {
                this.func = value;
            }
        }

        public AppGlobals.AttribType Attribute
        {
            get
            {
                return this.attribute;
            }
            set
            {
                this.attribute = value;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
        }
    }
}
