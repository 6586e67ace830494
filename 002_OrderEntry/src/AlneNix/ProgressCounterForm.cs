/*
 * A progress window that callers drive step by step while they run long work. Start resets and
 * shows it, and Count or Inc advance the bar. Stop either hides the window or, if an outer
 * "absolute" counter was begun with StartAbs, restores that outer counter. The Stop button only
 * sets a flag, and the next Count turns that flag into a confirmation dialog. Closing the window
 * is refused unless Terminat set DoClose, and a permitted close saves the window position.
 */
namespace AlneNix
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;


	/// <summary>
	/// Windowsを表します。
	/// </summary>
	public class ProgressCounterForm : Form
	{
		protected AppUtilities LayoutHelper = AppStartup.Ui;

		/// <summary>
		/// Nothing here ever sets this to false, so CMsg1, CMsg2 and CMsg3 show text only when
		/// called with dw true, and Count and Inc leave lblCount unchanged.
		/// </summary>
		private bool quietMode=true;
		/// <summary>
		/// Read from the network settings on Load; the memory-lib counter skips Start when the
		/// given maximum is positive but below this value.
		/// </summary>
		private int minCountToShow = 100;

		/// <summary>
		/// Only Terminat sets this; without it FormClosing cancels the close.
		/// </summary>
		public bool DoClose = false;

		public string CName = "";
		private string absMsg1 = "";
		private Font normalTitleFont;

		private bool absShowStopBtn = true;
		private bool canceled = false;
		private bool stopRequested = false;

		/// <summary>
		/// AbsMax and AbsPBarValue keep the outer counter's maximum and position while nested Start
		/// calls take over the bar.
		/// </summary>
		public int AbsMax = 0;
		public int AbsPBarValue = 0;
		/// <summary>
		/// When true, Stop relabels the form in place to return to the outer counter; otherwise it
		/// calls Start again.
		/// </summary>
		public bool NewSwitchingCounters = false;

		public bool BtnStoped = false;

		//----------------------------------------------
		private System.ComponentModel.IContainer components;
		private Label lblTitle;
		private Label lblMsg1;
		private Label lblMsg2;
		private Label lblMsg3;
		private Label lblStart;
		public ProgressBar PBar;
		private Button btnStop;
		private TTextBoxLib tBxErrorMsg;
		private System.Windows.Forms.ToolTip toolTip;

		private Label lblCount;
		public Label AbsTitleMsg;

		//-------------------------------------------------

		public static int DefMax = 1000;

		//-------------------------------------------------

		public ProgressCounterForm() : base()
		{
			InitializeComponent();
		}

		private void CounterFormLoad(object sender, System.EventArgs e)
		{
			Text = AppGlobals.MySystemName;

			string s = AppStartup.ClientDb.GetTxt(Name, "FormPos", "", AppGlobals.AttribType.prv );
			if ( TextExtensions.isNotNull( s ) )
			{
				// The stored value is cut twice and rejoined with a comma before being applied as
				// the form bounds.
				s = LayoutHelper.CutStr( ref s ) + "," + LayoutHelper.CutStr( ref s );
			}

			LayoutHelper.SetControlBounds( this, s );

			minCountToShow = AppStartup.Network.CounterHyoujiKensuu;

			//閉じるボタンのないウィンドウ
			ControlBox = false;

			normalTitleFont = lblTitle.Font;	//Normal
		}

		private void CounterFormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			if ( DoClose )
			{
				string s = LayoutHelper.GetControlBounds( this );
				AppStartup.ClientDb.WriteCnt( AppGlobals.MyUserID, Name, "FormPos", "NONE", "", 0, 0, s, AppGlobals.AttribType.prv );
              
			}
			else
			{
				// A user close becomes a cancel request: the window stays open and only regains
				// focus if the user declines.
				e.Cancel = true;
				Canceled = ConfirmCancel();
				if ( !Canceled ) {
					this.Focus();
				}
			}
		}

		public bool Canceled
		{
			get
			{
				return canceled;
			}
			set
			{
				canceled = value;
			}
		}

		/// <summary>
		/// 絶対的な進捗カウンター
		/// </summary>
		/// <param name="Msg"></param>
		public void StartAbs( string Msg )
		{
			CName = Msg;
			AbsPBarValue = 0;
			Start( Msg, 0, "", true );
		}

		/// <summary>
		/// 絶対的な進捗カウンター
		/// </summary>
		/// <param name="Msg"></param>
		/// <param name="Max"></param>
		/// <param name="Msg1"></param>
		/// <param name="ShowStopBtn"></param>
		public void StartAbs( string Msg, int Max=0, string Msg1="", bool ShowStopBtn=true, bool dNewSwitchingCounters=false )
		{
			CName = Msg;
			NewSwitchingCounters = dNewSwitchingCounters;
			AbsMax = Max;
			absMsg1 = Msg1;
			absShowStopBtn = ShowStopBtn;

			AbsPBarValue = 0;
			Start( Msg, Max, Msg1, ShowStopBtn );
		}

		public void Start( string Msg, int Max=0, string Msg1="", bool ShowStopBtn=true )
		{
			// Small jobs on the memory-lib counter show no window at all.
			if( this == AppStartup.CounterForMemoryLib && Max>0 && Max<minCountToShow ) {
				return;
			}

			this.Visible = true;
			ClearDisplay();

			lblTitle.Text = "Wait... ";
			// The window stays topmost only for a Tx process outside debug and develop modes.
			if ( !AppGlobals.IamTx || AppStartup.Network.DebugMode || AppStartup.Network.DevelopMode )
			{
				this.TopMost = false;
				btnStop.ForeColor = Color.Red;
			}
			else
			{
				this.TopMost = true;
				btnStop.ForeColor = Color.Black;
			}

			tBxErrorMsg.Visible = false;
			Canceled = false;
			BtnStoped = false;

			PBar.Value = 0;
			PBar.Step = 1;
			ResetTitle( Msg );
			ResetMax( Max );
			if ( TextExtensions.isNotNull( Msg1 ) ) {
				CMsg( Msg1 );
			}

			Application.DoEvents();

			string s = "hh:mm";
			lblStart.Text = "(" + System.DateTime.Now.ToString( s ) + ")";
			s = MessageTranslator.TransMsg(31644); //"hh:mm:ss";
			toolTip.SetToolTip( (Control)this, System.DateTime.Now.ToString( s ) );

			if ( !this.Visible ) {
				Show();
			}

			btnStop.Visible = ShowStopBtn;

			this.BringToFront();
		}

		/// <summary>
		/// Blanks every label, including the start time and count, and sets Maximum to 0 so
		/// ResetMax will always accept the new maximum.
		/// </summary>
		private void ClearDisplay()
		{
			tBxErrorMsg.Text = "";
			for ( int i = 0; i < Controls.Count; i++ )
			{
				if ( Controls[ i ] is Label )
				{
					( Controls[ i ] as Label ).Text = "";
				}
			}
			PBar.Value = 0;
			PBar.Maximum = 0;
		}

		public void ResetTitle( string Msg )
		{
			lblTitle.Text = Msg + " ";

			// While a nested step runs under an outer counter, the outer progress is shown above
			// it; for example, CName "Import" with 2 of 5 done shows "Import 2/5" and puts the
			// title in italics.
			if ( TextExtensions.isNotNull( CName ) && CName != Msg && AbsMax<DefMax  )
			{
				AbsTitleMsg.Text = CName + " " + AbsPBarValue.ToString() + "/" + AbsMax.ToString();

				lblTitle.Font = new Font( lblTitle.Font, FontStyle.Italic );
			}
			else
			{
				AbsTitleMsg.Text = "";
				lblTitle.Font = normalTitleFont;
			}

			lblMsg1.Text = "";
			lblMsg2.Text = "";
			lblMsg1.Width = 0;
			lblMsg2.Width = 0;
			Application.DoEvents();
		}

		/// <summary>
		/// The bar maximum is Max times Baisuu, or DefMax times Baisuu when Max is not positive;
		/// for example ResetMax2(0) gives 2000.
		/// </summary>
		public void ResetMax( int Max, int Baisuu )
		{
			int w = 0;
			if ( Max > 0 )
			{
				w = ( Max * Baisuu );
			}
			else
			{
				w = ( DefMax * Baisuu );
			}

			// On the outer counter's own title the maximum can only grow: a bar at 10 keeps 10
			// after ResetMax(5), and AbsMax then follows the bar.
			if ( ! ( TextExtensions.isNotNull( CName )  &&  lblTitle.Text == CName + " " ) || PBar.Maximum <= w) {
				PBar.Maximum = w;
			}

			//絶対的な進捗カウンター
			if (TextExtensions.isNotNull( CName )  &&  lblTitle.Text == CName + " " )
			{
				AbsMax = PBar.Maximum;
			}

			PBar.Value = 0;
			if ( Max > 0 )
			{
				lblCount.Text = Max.ToString();
			}
		}
		public void ResetMax( int Max )
		{
			ResetMax( Max, 1 );
		}

		public void ResetMax2( int Max )
		{
			ResetMax( Max, 2 );
		}

		public void ResetMax3( int Max )
		{
			ResetMax( Max, 3 );
		}

		public void CMsg( string Msg )
		{
			if( this == AppStartup.CounterForMemoryLib && PBar.Maximum>0 && PBar.Maximum<50 ) {
				return;
			}

			lblMsg1.Text = Msg + " ";
			lblMsg2.Text = "";
			lblMsg1.Update();
			lblMsg2.Update();
		}

		public void CMsg1( string Msg, bool dw=false )
		{
			if( this == AppStartup.CounterForMemoryLib && PBar.Maximum>0 && PBar.Maximum<50 ) {
				return;
			}

			if ( quietMode  &&  !dw )
			{
				return;
			}


			lblMsg1.Text = Msg + " ";
			lblMsg1.Update();
		}

		public void CMsg2( string Msg, bool dw=false )
		{
			if ( quietMode  &&  !dw )
			{
				return;
			}

			// Avoids leaving a lone space when the message is cleared.
			if ( Msg != "" )
			{
				Msg += " ";
			}

			lblMsg2.Text = Msg;
			lblMsg2.Update();
		}

		public void CMsg3( string Msg, bool dw=false )
		{
			if ( quietMode  &&  !dw )
			{
				return;
			}

			lblMsg3.Text = Msg + " ";
			lblMsg3.Update();
		}

		public void Count()
		{
			if( this == AppStartup.CounterForMemoryLib && PBar.Maximum>0 && PBar.Maximum<50 ) {
				return;
			}

			// In develop mode, counting on a hidden window asks the user, and declining throws.
			if(!this.Visible && this!=AppStartup.CounterForMemoryLib && AppStartup.Network.DevelopMode ) {
				if ( ! LayoutHelper.MsgDlg( MessageTranslator.TransMsg(36276) + "\r\n" + MessageTranslator.TransMsg(35010), null ) )
				{
					throw new Exception( MessageTranslator.TransMsg(36277) );
				}
			}

			// The click handler only raises the flag, so the confirmation runs here, on the thread
			// doing the work.
			if ( stopRequested )
			{
				stopRequested = false;
				Canceled = ConfirmCancel();
			}
			// The bar wraps: with Maximum 3 it counts 1, 2, 3, then resets to 0 and steps to 1.
			if ( PBar.Value == PBar.Maximum ) {
				PBar.Value = 0;
			}
			PBar.PerformStep();
			if ( !quietMode ) {
				lblCount.Text = PBar.Value.ToString() + "/" + PBar.Maximum.ToString();
			}

			//絶対的な進捗カウンター
			if ( TextExtensions.isNotNull( CName ) && lblTitle.Text == CName + " " )
			{
				// Only steps taken while the outer title is shown move the saved outer position.
				AbsPBarValue = PBar.Value;
			}

			Application.DoEvents();
		}

		public void Count_as1()
		{
			// Develop mode ends the program when this one-step display is used on a large maximum.
			if ( AppStartup.Network.DevelopMode && PBar.Maximum > 100 ) {
				AppStartup.Err.Exit( MessageTranslator.TransMsg(43533) + "\r\n" + "On Counter.Count_as1(), \r\nMaximum no atai ga ookisugimasu!!! " );
			}
			lblCount.Text = "";
			// Setting another value then 1 forces the bar to repaint at 1 even when it already holds 1.
			PBar.Value = PBar.Maximum >= 2 ? 2 : 0;
			PBar.Value = 1;
		}

		//キャンセルフラグをセットして抜け出す
		public void Count_CancelExit()
		{
			// Counts one step and, if the user confirmed a stop, hands off to the error handler's
			// cancel routine.
			Count();
			if ( Canceled ) {
				AppStartup.Err.CancelProc("");
			}
		}

		public void Inc( int i )
		{
			PBar.Step = i;
			PBar.PerformStep();
			// Restores the single step that Count relies on.
			PBar.Step = 1;
			if ( !quietMode ) {
				lblCount.Text = PBar.Value.ToString() + "/" + PBar.Maximum.ToString();
			}
			if ( PBar.Value > PBar.Maximum ) {
				PBar.Value = 0;
			}
			Application.DoEvents();
		}

		public void Max()
		{
			PBar.Value = PBar.Maximum;
		}

		public void NoStop()
		{
			btnStop.Enabled = false;
		}

		public void EMsg( string Msg )
		{
			tBxErrorMsg.Visible = true;
			tBxErrorMsg.Text = Msg;
			Application.DoEvents();
		}

		public void ClearEMsg()
		{
			tBxErrorMsg.Visible = false;
			Application.DoEvents();
		}

		/// <summary>
		/// No is the default button. On Yes the method shows a stopping message, logs the active
		/// transaction name if there is one, and stops the counter; a Tx process is then handed to
		/// CancelProc.
		/// </summary>
		private bool ConfirmCancel()
		{
			string s = "";

			Canceled = DialogResult.Yes == MessageBox.Show
						(
						MessageTranslator.TransMsg(642) + //処理を中止します。
						"\r\n\r\n" +
						MessageTranslator.TransMsg(31645) + //よろしいですか？
						"\r\n" +
						MessageTranslator.TransMsg(31646), //（デフォルトは[いいえ]です。）
						Text, 
						MessageBoxButtons.YesNo, 
						MessageBoxIcon.Exclamation, 
						MessageBoxDefaultButton.Button2,
						MessageBoxOptions.DefaultDesktopOnly
						);

			if ( Canceled )
			{
				EMsg( MessageTranslator.TransMsg(320) ) ; //処理を中止しています。 Stopping process... 
				s = AppStartup.LedgerDb._ActTransName ;
				if ( TextExtensions.isNull( s ) ) {
					s = MessageTranslator.TransMsg(31647);
				} else {
					s = MessageTranslator.TransMsg(31647) + "\r\n" + MessageTranslator.TransMsg(31648) + s;
				}

				AppStartup.Log.Write( 1, s, MessageTranslator.TransMsg(43493), true );
				// Stop may restart an outer counter, which clears Canceled and BtnStoped, so both
				// are set again after it.
				Stop();
				Canceled = true;
				BtnStoped = true;
				if ( AppGlobals.IamTx )
				{
					AppStartup.Err.CancelProc( s );
				}
			}
			return Canceled;
		}

		/// <summary>
		/// Sets DoClose first so FormClosing lets the window close and saves its position.
		/// </summary>
		public void Terminat()
		{
			DoClose = true;
			Close();
		}

		public void BtnStopClick( object sender, System.EventArgs _e1 )
		{
			stopRequested = true;
		}

		/// <summary>
		/// Clearing CName makes the following Stop hide the window instead of restoring an outer
		/// counter.
		/// </summary>
		public void StopAbs()
		{
			CName = "";
			NewSwitchingCounters = false;
			Stop();
		}

		public void Stop()
		{
			// Mirrors the early returns in Start and Count for the memory-lib counter on small
			// jobs.
			if ( this == AppStartup.CounterForMemoryLib && PBar.Maximum > 0 && PBar.Maximum < 50 )
			{
				return;
			}

			//絶対的な進捗カウンター
			if ( TextExtensions.isNotNull( CName ) )
			{
				if( NewSwitchingCounters )
				{
					lblTitle.Text = CName + " ";
					AbsTitleMsg.Text = "";
					lblTitle.Font = normalTitleFont;
					lblMsg1.Text = "";
					lblMsg2.Text = "";
					lblMsg1.Width = 0;
					lblMsg2.Width = 0;

					PBar.Maximum = AbsMax;
					if ( TextExtensions.isNotNull( absMsg1 ) )
					{
						CMsg( absMsg1 );
					}
				}
				else
				{
					// Start clears the display and redraws the outer counter's title, maximum and
					// message.
					Start( CName, AbsMax, absMsg1, absShowStopBtn );
				}

				// Puts back the outer counter's saved position, passed with the bar maximum
				// through LayoutHelper.Small.
				PBar.Value = LayoutHelper.Small( AbsPBarValue, PBar.Maximum );
				Application.DoEvents();
				return;
			}

			// With no outer counter, the bar is filled, the flags are reset and the window is
			// hidden.
			Max();

			Canceled = false;
			BtnStoped = false;
			this.Visible = false;
			Application.DoEvents();

			this.Visible = false;
		}

		/// <summary>
		/// Stops only the first counter window found among the open forms; with Err set, that
		/// counter is marked canceled before Stop runs.
		/// </summary>
		public static void CloseAllCounters( bool Err )
		{
			foreach ( Form oForm in Application.OpenForms )
			{
				if ( oForm is ProgressCounterForm )
				{
					if ( Err )
					{
						( oForm as ProgressCounterForm ).Canceled = true;
					}
					( oForm as ProgressCounterForm ).Stop();
					return ;
				}
			}
		}
		
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null ) {
					components.Dispose();
				}
			}

			base.Dispose( disposing );
		}

		/// <summary>
		/// The Stop button is both AcceptButton and CancelButton, so Enter or Escape also raise a
		/// stop request; the Load and FormClosing handlers are wired at the end.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();

			this.lblTitle = new Label();
			this.lblMsg1 = new Label();
			this.lblMsg2 = new Label();
			this.lblMsg3 = new Label();
			this.lblStart = new Label();
			this.PBar = new ProgressBar();
			this.btnStop = new Button();
			this.tBxErrorMsg = new TTextBoxLib();
			this.toolTip = new ToolTip(this.components);

			this.lblCount = new Label();
			this.AbsTitleMsg = new Label();

			this.SuspendLayout();
			// 
			// LblTitle1
			// 
			this.lblTitle.AutoSize = true;
			this.lblTitle.Location = new System.Drawing.Point(31, 29);
			this.lblTitle.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblTitle.Name = "TitleMsg";
			this.lblTitle.Size = new System.Drawing.Size(54, 18);
			this.lblTitle.TabIndex = 0;
			this.lblTitle.Text = "TitleMsg";
			this.lblTitle.UseCompatibleTextRendering = true;
			this.lblTitle.UseWaitCursor = true;

			// 
			// LblMsg1
			// 
			this.lblMsg1.AutoSize = true;
			this.lblMsg1.Font = new System.Drawing.Font( "MS UI Gothic", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.lblMsg1.Location = new System.Drawing.Point(69, 63);
			this.lblMsg1.Name = "Msg1";
			this.lblMsg1.Size = new System.Drawing.Size(32, 12);
			this.lblMsg1.TabIndex = 1;
			this.lblMsg1.Text = "Msg1";
			this.lblMsg1.UseWaitCursor = true;

			// 
			// LblMsg2
			// 
			this.lblMsg2.AutoSize = true;
			this.lblMsg2.Font = new System.Drawing.Font( "MS UI Gothic", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.lblMsg2.Location = new System.Drawing.Point(185, 79);
			this.lblMsg2.Name = "Msg2";
			this.lblMsg2.Size = new System.Drawing.Size(32, 12);
			this.lblMsg2.TabIndex = 2;
			this.lblMsg2.Text = "Msg2";
			this.lblMsg2.UseWaitCursor = true;

			// 
			// LblMsg3
			// 
			this.lblMsg3.AutoSize = true;
			this.lblMsg3.Font = new System.Drawing.Font( "MS UI Gothic", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.lblMsg3.Location = new System.Drawing.Point(250, 46);
			this.lblMsg3.Name = "Msg3";
			this.lblMsg3.Size = new System.Drawing.Size(32, 12);
			this.lblMsg3.TabIndex = 3;
			this.lblMsg3.Text = "Msg3";
			this.lblMsg3.UseWaitCursor = true;

			// 
			// LblMsg4
			// 
			this.lblStart.AutoSize = true;
			this.lblStart.Font = new System.Drawing.Font( "MS UI Gothic", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.lblStart.Location = new System.Drawing.Point(12, 99);
			this.lblStart.Name = "Kaisi";
			this.lblStart.Size = new System.Drawing.Size(53, 12);
			this.lblStart.TabIndex = 5;
			this.lblStart.Text = MessageTranslator.TransMsg(5041);  //開始：
			this.lblStart.UseWaitCursor = true;

			// 
			//PBar
			// 
			this.PBar.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.PBar.Location = new System.Drawing.Point(0, 140);
			this.PBar.Name = "PBar";
			this.PBar.Size = new System.Drawing.Size(388, 21);
			this.PBar.TabIndex = 6;
			this.PBar.UseWaitCursor = true;

			// 
			// BtnStop
			// 
			this.btnStop.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnStop.Location = new System.Drawing.Point(328, 94);
			this.btnStop.Name = "BtnStop";
			this.btnStop.Size = new System.Drawing.Size(56, 23);
			this.btnStop.TabIndex = 7;
			this.btnStop.Text = "Stop";
			this.btnStop.UseVisualStyleBackColor = true;
			this.btnStop.UseWaitCursor = true;
			this.btnStop.Click += new System.EventHandler(BtnStopClick);

			// 
			// tBxErrorMsg
			// 
			this.tBxErrorMsg.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			this.tBxErrorMsg.Font = new System.Drawing.Font( "MS UI Gothic", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.tBxErrorMsg.Location = new System.Drawing.Point(68, 94);
			this.tBxErrorMsg.Multiline = true;
			this.tBxErrorMsg.Name = "tBxErrorMsg";
			this.tBxErrorMsg.Size = new System.Drawing.Size(255, 40);
			this.tBxErrorMsg.TabIndex = 8;
			this.tBxErrorMsg.UseWaitCursor = true;

			// 
			// LblCount
			// 
			this.lblCount.AutoSize = true;
			this.lblCount.Font = new System.Drawing.Font( "MS UI Gothic", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.lblCount.Location = new System.Drawing.Point(330, 13);
			this.lblCount.Name = "LblCount";
			this.lblCount.Size = new System.Drawing.Size(35, 12);
			this.lblCount.TabIndex = 9;
			this.lblCount.Text = "Count";
			this.lblCount.UseWaitCursor = true;

			// 
			// LblAbsTitleMsg
			// 
			this.AbsTitleMsg.AutoSize = true;
			this.AbsTitleMsg.Location = new System.Drawing.Point(21, 11);
			this.AbsTitleMsg.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.AbsTitleMsg.Name = "AbsTitleMsg";
			this.AbsTitleMsg.Size = new System.Drawing.Size(76, 18);
			this.AbsTitleMsg.TabIndex = 10;
			this.AbsTitleMsg.Text = "AbsTitleMsg";
			this.AbsTitleMsg.UseCompatibleTextRendering = true;
			this.AbsTitleMsg.UseWaitCursor = true;
			// 
			// TCounter
			// 
			this.AcceptButton = this.btnStop;
			this.AutoScaleDimensions = new System.Drawing.SizeF(8f, 13f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnStop;
			this.ClientSize = new System.Drawing.Size(388, 161);
			this.Controls.Add(this.AbsTitleMsg);
			this.Controls.Add(this.lblCount);
			this.Controls.Add(this.tBxErrorMsg);
			this.Controls.Add(this.btnStop);
			this.Controls.Add(this.PBar);
			this.Controls.Add(this.lblStart);
			this.Controls.Add(this.lblMsg3);
			this.Controls.Add(this.lblMsg2);
			this.Controls.Add(this.lblMsg1);
			this.Controls.Add(this.lblTitle);
			this.Font = new System.Drawing.Font("MS UI Gothic", 9.75f, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
			this.Name = "TCounter";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = FormStartPosition.Manual ;
			this.Text = MessageTranslator.TransMsg(35452);  //進行状況
			this.UseWaitCursor = true;

			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CounterFormClosing);
			this.Load += new System.EventHandler( this.CounterFormLoad );

			this.ResumeLayout(false);
			this.PerformLayout();
		}

	}
}
