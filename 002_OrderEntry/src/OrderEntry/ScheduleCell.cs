/*
 * ScheduleCell presents one row of a shared schedule table, and every row-based property first
 * moves the table's current index to that cell's row before reading it. MainForm3 and LoadForm2
 * are data-entry forms. Each sets its panel flags on FrmCnt, builds its designer layout and
 * attaches an empty library object through Lib. LoadForm2's register button stops on a pending
 * database error or a failed validation; otherwise it runs an aggregate preparation and then the
 * aggregate load.
 */
namespace OrderEntry {
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

public class ScheduleCell
{
	// For DataGridView Cell Color
	public Color BkColor;
	public Color CellColor;
	public decimal KanseiRitu;
	public bool isFurikae;
	// for PSeihin
	public DataGridViewCell Cell;

	/// <summary>
	/// Static, so every ScheduleCell shares one table and one cursor; reading any cell's property
	/// moves the cursor for all others.
	/// </summary>
	public static AlneNix.SlipTable ScheduleData = (AlneNix.SlipTable)DispForm.Frm.MainData;

	/// <summary>
	/// Cache for ColumnOffset, where -1 means not yet computed; once set it is not recomputed, even
	/// if DbCurrent changes.
	/// </summary>
	int luc = -1;

	// This is a past instance list for PSeihin
	public System.Collections.Generic.List<ScheduleCell> MaeList;
	// This is an Atosaki instance list for PSeihin
	public System.Collections.Generic.List<ScheduleCell> AtoList;

	public int DbCurrent;
	/// <summary>
	/// Assigns CurrentIndex only when it differs from DbCurrent, so repeated property reads on the
	/// same row skip the reassignment.
	/// </summary>
	private void SyncCurrent(){ 	if( ScheduleData.CurrentIndex != DbCurrent )	{  		ScheduleData.CurrentIndex = DbCurrent;	} } 

	// This is Column Index for Idouchuu(移動中) Display
	public int PreviousColumnIndex;
	public int IdouMaeColIndex { get{ return PreviousColumnIndex; } set{ PreviousColumnIndex = value; } }

	/// <summary>
	/// Builds two lines: code and name, then message 352 with POrder, and message 2 with
	/// ProcessBranch.
	/// </summary>
	public string DisplayText { get { SyncCurrent();  return ScheduleData.Code + " " + ScheduleData.Name + "\r\n" + AlneNix.MessageTranslator.TransMsg( 352 ) + ScheduleData.POrder + AlneNix.MessageTranslator.TransMsg( 2 ) + ScheduleData.ProcessBranch; } }
	public string NDate { get { return DispForm.Frm.GetDateGnt( DispForm.Frm.GetCaleNum(Cell.ColumnIndex) ); } }
	/// <summary>
	/// Steps back ColumnOffset working days from the cell's column; for example, column 10 with an
	/// offset of 3 gives the calendar date of column 7.
	/// </summary>
	public string PDate { get { return DispForm.Frm.GetDateGnt( DispForm.Frm.GetCaleNum(Cell.ColumnIndex - ColumnOffset) ); } }
	public string DDate { get { SyncCurrent();  return ScheduleData.DDate; } }
	public string JCode { get { SyncCurrent();  return ScheduleData.JCode; } }
	public string Seiban { get { SyncCurrent();  return ScheduleData.Seiban; } }
	public int BranchEda { get { SyncCurrent();  return ScheduleData.BEda; } }
	public int KanbanNumber { get { SyncCurrent();  return ScheduleData.BatchNumber; } }
	public int DoSeiban { get { SyncCurrent();  return ScheduleData.DoSeiban; } }
	public int CaleN{ get { SyncCurrent();  return ScheduleData.CaleN; } }
	public int LinkSlip{ get { SyncCurrent();  return ScheduleData.LinkSlip; } }
	public decimal Volume { get { SyncCurrent();  return ScheduleData.KeyVolume; } } 
	public decimal ActualQuantity { get { SyncCurrent();  return ScheduleData.ActualQuantity; } }
	public decimal Lead { get { SyncCurrent();  return ScheduleData.Lead; } }
	public int ColumnOffset 
    { 
        get
        { 
            if( luc < 0 ) { luc = CountWorkingDays(); }
            return luc; 
        } 
    }
    private int CountWorkingDays()
    {
        SyncCurrent();
        // A null PDate yields an offset of 0, so PDate then reports the same column as NDate.
        if( AlneNix.TextExtensions.isNull( ScheduleData.PDate ) ) { return 0; }
        bool q; 
        // sc and ec are the calendar positions of the row's PDate and NDate; the out flag is
        // discarded.
        int sc = AlneNix.AppStartup.Ui.CaleFind( ScheduleData.PDate, 0, out q ), ec = AlneNix.AppStartup.Ui.CaleFind( ScheduleData.NDate, 0, out q); 
        int rt = 0;
        // Counts the positions in the half-open range [sc, ec) whose day value in calendar CaleN
        // is above zero; sc=5, ec=9 with a zero at position 7 gives 3, and ec <= sc gives 0.
        for( int i = sc; i < ec; i++ )
        {
            if( AlneNix.AppStartup.Ui.GetCDays( CaleN, i ) > 0 ) { rt++; }
        }
        return rt;
    }
}
public class ScheduleFormLibrary : SharedServices
{
	public ScheduleFormLibrary() { }
}




public class MainForm3 : OrderEntry.DataEntryForm
{
	public static MainForm3 Current; 
	public MainFormLibrary2 FrmLib;
	private System.ComponentModel.IContainer components;
	public static System.Type FormType = typeof( MainForm3);
	public MainForm3()
	{
		// Shows the main and sub detail, the sub data handler, the tab control and the tree view,
		// and hides the left and right panels.
		FrmCnt.UseMainMei = true; FrmCnt.UseSubDh = true; FrmCnt.UseTabCnt = true; FrmCnt.UseLeftPanel = false; FrmCnt.UseSubMei = true; FrmCnt.UseRightPanel = false; FrmCnt.UseTreeView = true;
		InitializeComponent();
		// FrmLib and the inherited Lib refer to the same library instance.
		FrmLib = new MainFormLibrary2(); Lib = FrmLib;
	}
	public override void Each_Load(object sender, EventArgs e)
	{
	}
	
	
	/// <summary> 使用中のリソースに後処理を実行します。</summary>
	/// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
	protected override void Dispose( bool disposing )
	{
		if( disposing && (components != null) )		{  components.Dispose();		}
		base.Dispose( disposing );
	}

	#region デザイナで生成されたコード
	/// <summary>デザイナ サポートに必要なメソッドです。このメソッドの内容を
	/// コード エディタで変更しないでください。</summary>
	private void InitializeComponent()
	{
		this.DPanelSQL.SuspendLayout();
		this.DockPanelCondition.SuspendLayout();
		this.BasePnlLeft.SuspendLayout();
		this.TabCntMain.SuspendLayout();
		this.TabMain.SuspendLayout();
		this.TabSub.SuspendLayout();
		this.DPnlTrans.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
		this.SuspendLayout();
		// 
		// DPanelSQL
		// 
		this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
		// 
		// DPnlTrans
		// 
		this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
		this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
		// 
		// MainForm3
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
		this.ClientSize = new System.Drawing.Size(997, 599);
		this.Name = "PKanp";
		this.Text = "PKanp";
		this.Controls.SetChildIndex(this.DPnlTrans, 0);
		this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
		this.Controls.SetChildIndex(this.PnlHeader, 0);
		this.Controls.SetChildIndex(this.DPanelSQL, 0);
		this.Controls.SetChildIndex(this.DockPanelCondition, 0);
		this.DPanelSQL.ResumeLayout(false);
		this.DPanelSQL.PerformLayout();
		this.DockPanelCondition.ResumeLayout(false);
		this.DockPanelCondition.PerformLayout();
		this.BasePnlLeft.ResumeLayout(false);
		this.TabCntMain.ResumeLayout(false);
		this.TabMain.ResumeLayout(false);
		this.TabSub.ResumeLayout(false);
		this.DPnlTrans.ResumeLayout(false);
		this.DPnlTrans.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
		this.ResumeLayout(false);
		this.PerformLayout();

	}
	#endregion
}

public class MainFormLibrary2 : SharedServices
{
	public MainFormLibrary2() { }
}


public class LoadForm2 : OrderEntry.DataEntryForm
{
	public static LoadForm2 Current; 
	public LoadFormLibrary FrmLib;
	private System.ComponentModel.IContainer components;
	public static System.Type FormType = typeof( LoadForm2);
	public LoadForm2()
	{
		// Turns off every optional panel, including the bar description name.
		FrmCnt.UseMainMei = false; FrmCnt.UseSubDh = false; FrmCnt.UseTabCnt = false; FrmCnt.UseLeftPanel = false; FrmCnt.UseSubMei = false; FrmCnt.UseRightPanel = false; FrmCnt.UseTreeView = false;  FrmCnt.UseBarDesName = false; 
		InitializeComponent();
		FrmLib = new LoadFormLibrary(); Lib = FrmLib;
	}
	public override void Each_Load(object sender, EventArgs e)
	{
	}
	public override void On_BtnTouroku_Click(object sender, EventArgs e)
	{
		// While the active database holds an error, the user is shown messages 30017 and 30018
		// with the error text. Confirming cancels the pending edit; either way the load is
		// skipped.
		if( ActiveDh.Database.Err_Have ) 
		{
			if( UiMessages.MsgDlg( AlneNix.MessageTranslator.TransMsg( 30017 ) + "\r\n" + AlneNix.MessageTranslator.TransMsg( 30018 ) + ActiveDh.Database.Err_Naiyou ) ) { ActiveDh.On_nvCancel_Click( null, null ); }
			return;
		}
		
		// A failed validation ends the click before any aggregation starts.
		if( ! this.Validate() ) { return; } 
		AlneNix.AccountingFormatter SLib = new AlneNix.AccountingFormatter( AlneNix.AppStartup.Network );
		// All three values stay zero and go unchanged to both calls; preparation runs before the
		// load, with identical arguments.
		int StYM=0; int EdYM=0; int SoKbn=0; 
		SLib.PrepareAggregateLoad( StYM, EdYM, SoKbn, true, true, true, true, "" ); 
		SLib.LoadShuukei( StYM, EdYM, SoKbn, true, true, true, true, "" );
	}

	
	/// <summary> 使用中のリソースに後処理を実行します。</summary>
	/// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
	protected override void Dispose( bool disposing )
	{
		if( disposing && (components != null) )		{  components.Dispose();		}
		base.Dispose( disposing );
	}

	#region デザイナで生成されたコード
	/// <summary>デザイナ サポートに必要なメソッドです。このメソッドの内容を
	/// コード エディタで変更しないでください。</summary>
	private void InitializeComponent()
	{
		this.DPanelSQL.SuspendLayout();
		this.DockPanelCondition.SuspendLayout();
		this.BasePnlLeft.SuspendLayout();
		this.TabCntMain.SuspendLayout();
		this.TabMain.SuspendLayout();
		this.TabSub.SuspendLayout();
		this.DPnlTrans.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
		this.SuspendLayout();
		// 
		// DPanelSQL
		// 
		this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
		// 
		// PnlHeader
		// 
		this.PnlHeader.Size = new System.Drawing.Size(997, 38);
		// 
		// DPnlTrans
		// 
		this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
		this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
		// 
		// LoadForm2
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
		this.ClientSize = new System.Drawing.Size(997, 599);
		this.Name = "PLoad";
		this.Text = "PLoad";
		this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
		this.Controls.SetChildIndex(this.DPnlTrans, 0);
		this.Controls.SetChildIndex(this.PnlHeader, 0);
		this.Controls.SetChildIndex(this.DPanelSQL, 0);
		this.Controls.SetChildIndex(this.DockPanelCondition, 0);
		this.DPanelSQL.ResumeLayout(false);
		this.DPanelSQL.PerformLayout();
		this.DockPanelCondition.ResumeLayout(false);
		this.DockPanelCondition.PerformLayout();
		this.BasePnlLeft.ResumeLayout(false);
		this.TabCntMain.ResumeLayout(false);
		this.TabMain.ResumeLayout(false);
		this.TabSub.ResumeLayout(false);
		this.DPnlTrans.ResumeLayout(false);
		this.DPnlTrans.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
		this.ResumeLayout(false);
		this.PerformLayout();

	}
	#endregion

}

public class LoadFormLibrary : SharedServices
{
	public LoadFormLibrary() { }
}
}
