/*
 * Turns the form into a chart viewer: on load the chart replaces every control in
 * PnlBaseMain.Panel1 and fills it, and the data grids become read-only with their bars hidden.
 * Zoom in, zoom out and reset buttons added to BarTitle all go to ButtonExc_Click. The first zoom
 * lifts the chart out of the panel onto the form and each zoom rescales it, while reset docks it
 * back into the panel. Mouse down and move on the chart are passed to ClickInvoker, and
 * ClickInvoker.MouseDef is called on the chart when the form closes.
 */
using System;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Forms;

using System.Drawing;

namespace OrderEntry
{
	public partial class BaseForm2 : DataEntryForm
	{
		/// <summary>
		/// When true, zooming scales the chart's width; it starts false, so by default only the
		/// height changes (via Tate).
		/// </summary>
		protected bool StretchHorizontal;

		protected System.Windows.Forms.DataVisualization.Charting.Chart Chart02;
		protected System.Windows.Forms.DataVisualization.Charting.Title ChartTitle1;
		protected System.Windows.Forms.DataVisualization.Charting.Title ChartTitle2;

		private MacroButton zoomInButton = new MacroButton();
		private MacroButton zoomOutButton = new MacroButton();
		private MacroButton resetButton = new MacroButton();
		protected bool Tate = true;

		public BaseForm2()
		{
			FrmCnt.UseMainMei = true;
			FrmCnt.UseSubDh = true;
			FrmCnt.UseTabCnt = true;
			FrmCnt.UseLeftPanel = false;
			FrmCnt.UseSubMei = true;
			FrmCnt.UseRightPanel = false;

			//'Button
			FrmCnt.UseBtnKousei = false;
			FrmCnt.UseBtnMultiSelect = false;
			FrmCnt.UseRenkeiBtn = false;

			//'Option
			FrmCnt.NeedCaleOpen = false;
			FrmCnt.UseTreeView = false;
			FrmCnt.UseUserNote = false;

			FrmCnt.UseBarDesName = false;

			InitializeComponent();
		}

		public override void On_DebBtn_Click(object sender, EventArgs e)
		{
		}

		public override void Each_Load(object sender, EventArgs e)
		{
			base.Each_Load(sender, e);


			BarTitle.Items.Add(zoomInButton);
			BarTitle.Items.Add(zoomOutButton);
			BarTitle.Items.Add(resetButton);

			zoomInButton.Click += ButtonExc_Click;
			zoomOutButton.Click += ButtonExc_Click;
			resetButton.Click += ButtonExc_Click;

			zoomInButton.Image = global::BRABERIO.Properties.Resources.ZoomIn;
			zoomOutButton.Image = global::BRABERIO.Properties.Resources.ZoomOut;
			resetButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
			resetButton.Text = "□";

			string cc = global::AlneNix.MessageTranslator.TransMsg(42843) + "\r\n" + global::AlneNix.MessageTranslator.TransMsg(42844);
			zoomInButton.ToolTipText = cc;
			zoomOutButton.ToolTipText = cc;

			resetButton.ToolTipText = global::AlneNix.MessageTranslator.TransMsg(42845);

			ClickInvoker.SetFontSizeTS(resetButton, 13);

			BarGazou.Visible = false;

			foreach (DataHouseControl w in DhList)
			{
				w.BarSort.Visible = false;
				w.Navigator.Visible = false;
				w.SearchStrip.Visible = false;
				w.ReadOnlyMei = true;
				w.ReadOnlyGrid = true;
			}

			// Existing panel contents are hidden rather than removed, so the chart added next is
			// the only visible control there.
			foreach (Control w3 in PnlBaseMain.Panel1.Controls)
			{
				w3.Visible = false;
			}

			PnlBaseMain.Panel1.Controls.Add(Chart02);
			Chart02.Dock = DockStyle.Fill;

			if (global::AlneNix.TextExtensions.NotIn(this, InventoryChartForm.Instance))
			{
				MainDh.BtnAll.Enabled = false;
				BtnRedisplay.Enabled = false;
			}

			MainDh.BarUser.Visible = false;
			SubDh.BarUser.Visible = false;
			Chart02.MouseDown += Chart_MouseDown;
			Chart02.MouseMove += Chart_MouseMove;
		}

		public override void Each_AfterShown()
		{
			base.Each_AfterShown();
			if (global::AlneNix.TextExtensions.NotIn(this, InventoryChartForm.Instance))
			{
				MainDh.BtnAll.Checked = false;
			}
		}

		private void Tx02_Closing(object sender, FormClosingEventArgs e)
		{
			ClickInvoker.MouseDef(Chart02);
		}

		public override void On_TabCntMain_SelectedIndexChanged(object sender, EventArgs e)
		{
			base.On_TabCntMain_SelectedIndexChanged(sender, e);

			// Redisplay is enabled on every tab except TabMain.
			BtnRedisplay.Enabled = !(TabCntMain.SelectedTab == TabMain);
		}

		public void SetChecked(ToolStrip ts, bool chk = false)
		{
			foreach (ToolStripItem c in ts.Items)
			{
				if (c is MacroButton) (c as MacroButton).Checked = chk;
			}
		}

		private void ButtonExc_Click(object sender, EventArgs e)
		{
			if (sender == resetButton)
			{
				PnlBaseMain.Panel1.Controls.Add(Chart02);
				Chart02.Dock = DockStyle.Fill;
				return;
			}

			// Only the first zoom after load or reset moves the chart onto the form; later zooms
			// skip this because the chart is already in Controls.
			if (!Controls.Contains(Chart02))
			{
				// The size is captured before re-parenting because the Fill docking still set
				// would stretch the chart to the form; it is restored once docking is off.
				Size sz = Chart02.Size;
				Controls.Add(Chart02);
				Chart02.BringToFront();
				Chart02.Dock = DockStyle.None;

				Chart02.Top = PnlHeader.Height * 2;
				Chart02.Left = 3;


				Chart02.Size = sz;

				// The chart was brought to front, so the header is raised again to stay above it.
				PnlHeader.BringToFront();

				ClickInvoker.MouseHand(Chart02);
			}

			if (sender == zoomInButton)
			{
				// Each step multiplies or divides by 1.3 and truncates to int, so steps do not
				// cancel exactly: a height of 186 becomes 241, and 241 zooms back out to 185.
				if (StretchHorizontal) Chart02.Width = (int)(Chart02.Width * 1.3);
				if (Tate) Chart02.Height = (int)(Chart02.Height * 1.3);
			}
			else
			{
				if (StretchHorizontal) Chart02.Width = (int)(Chart02.Width / 1.3);
				if (Tate) Chart02.Height = (int)(Chart02.Height / 1.3);
			}
		}

		private void Chart_MouseDown(object sender, MouseEventArgs e)
		{
			ClickInvoker.MoveStart(Chart02, e);
		}

		private void Chart_MouseMove(object sender, MouseEventArgs e)
		{
			try
			{
				// Exceptions during dragging are shown through Err.Show instead of escaping the
				// event handler.
				ClickInvoker.MoveObj(Chart02, e, true);
			}
			catch (System.Exception ex)
			{
				global::AlneNix.AppStartup.Err.Show("", ex, 0);
			}
		}
	}
}
