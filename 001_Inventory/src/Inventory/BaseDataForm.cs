/*
 * Supplies a base chart screen for other screens to derive from. The constructor builds Chart02
 * with one legend and two titles with translated text: a larger ChartTitle1, and a small
 * ChartTitle2 docked at the bottom right. Derived screens reach the chart and its titles through
 * the protected fields. Closing the form resets the chart's cursor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace Inventory
{
    /// <summary>
    /// Base of the chart screens: a template screen whose main tab shows the chart Chart02.
    /// </summary>
    public class BaseDataForm : TemplatePage
    {
        /// <summary>Zooming also widens the chart.</summary>
        protected bool StretchHorizontal;
        /// <summary>Zooming makes the chart taller.</summary>
        protected bool Tate = true;

        protected Chart Chart02;
        protected Title ChartTitle1;
        protected Title ChartTitle2;

        protected Panel plSort;
        public MonthCalendar Calendar;
        public ContextMenuStrip MenuMain;

        private System.ComponentModel.IContainer components;

        public BaseDataForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Checks or clears every MacroButton of the bar.
        /// </summary>
        public void SetChecked(ToolStrip ts, bool chk = false)
        {
            // Items of other types on the bar are left as they are, so with the default chk every
            // MacroButton ends up cleared.
            foreach (ToolStripItem c in ts.Items)
            {
                if (c is MacroButton) (c as MacroButton).Checked = chk;
            }
        }

        private void BaseDataForm_Closing(object sender, FormClosingEventArgs e)
        {
            // Restores the default cursor after dragging the chart.
            ULF.MouseDef(Chart02);
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// BeginInit and SuspendLayout hold back the chart and the layout until the legend and both
        /// titles are set, and EndInit and ResumeLayout run last.
        /// </summary>
        private void InitializeComponent()
        {
            Legend legend = new Legend();
            ChartTitle1 = new Title();
            ChartTitle2 = new Title();
            Chart02 = new Chart();
            ((System.ComponentModel.ISupportInitialize)Chart02).BeginInit();
            this.SuspendLayout();
            //
            //Chart02
            //
            legend.Name = "Legend1";
            Chart02.Legends.Add(legend);
            this.Chart02.Location = new System.Drawing.Point(159, 88);
            this.Chart02.Name = "Chart02";
            this.Chart02.Size = new System.Drawing.Size(276, 186);
            this.Chart02.TabIndex = 44;
            this.Chart02.Text = "chart1";
            //
            //ChartTitle1
            //
            ChartTitle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
            ChartTitle1.Name = "Title1";
            ChartTitle1.Text = AlneNix.MessageTranslator.TransMsg(42736);
            //
            //ChartTitle2
            //
            ChartTitle2.Alignment = System.Drawing.ContentAlignment.MiddleRight;
            ChartTitle2.Docking = Docking.Bottom;
            ChartTitle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
            ChartTitle2.Name = "Title2";
            ChartTitle2.Text = AlneNix.MessageTranslator.TransMsg(42840);
            Chart02.Titles.Add(ChartTitle1);
            Chart02.Titles.Add(ChartTitle2);
            //
            //TX02
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 12.0f);
            this.ClientSize = new System.Drawing.Size(1257, 640);
            this.Controls.Add(Chart02);
            this.Name = "TX02";
            this.FormClosing += BaseDataForm_Closing;
            ((System.ComponentModel.ISupportInitialize)Chart02).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
