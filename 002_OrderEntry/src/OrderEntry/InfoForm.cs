/*
 * Maintains a structure table (EPBMTbl) in which each row links a ZUBAN to a KZUBAN and a CODE to
 * a KCODE, and carries its contents into the parts, header, item and section tables. TvE is built
 * from the ZUBAN→KZUBAN links and TvM from the CODE→KCODE links. FrmFirstRead climbs to the top
 * parent and fills MakeTreeCodeList before it builds TvM, because TvM filters its rows on that
 * list. Rows move through ESTATUS values: text import marks new and changed rows 1111 and 2222
 * while InfoTextReading is set, then turns them into 1 and 2; editing a row already taken in (11
 * or 22) turns it back to 2 when tracked fields change; BtnTorikomi_Click passes rows through
 * temporary values 111 and 222 on the way to 11, 22 and 99. The drag handlers share mDragNode,
 * mDragFrom and mDragTo between the start and the drop of a drag. The six filter buttons feed
 * MakeFilter, and the Org*Checked fields snapshot and restore their states.
 */
using System ;
using System.Drawing ;
using System.Collections.Generic ;
using System.Windows.Forms ;
using AlneNix ;

namespace OrderEntry{
public partial class InfoForm   : DataEntryForm 
{//InfoForm
	public static InfoForm	Instance									;						//A フォームのインスタンス
	public ApplicationDefaults	    FrmLib								;						//A フォームの共通ライブラリ
		/// <summary>
		/// LIKE pattern set in Each_Load as ZubanHead followed by "%". With a ZubanHead of "Z" it
		/// is "Z%". NewZuban uses it to find the largest ZUBAN already issued in both tables.
		/// </summary>
		private string		mZubanHead									;						//A 新規材番検索用（先頭文字＋%）
		/// <summary>
		/// Length of ZubanHead. NewZuban uses it as the start offset of the numeric part that
		/// follows the head characters.
		/// </summary>
		private int			mZubanHeadL									;						//A 材番先頭文字の長さ

	    	    /// <summary>
	    	    /// Snapshot of the six filter buttons' Checked states. SetOrgBtnsChecked fills it
	    	    /// and ReSetBtnsChecked writes it back, so MentBtnsChecked can clear the buttons
	    	    /// and the base class can restore them later.
	    	    /// </summary>
	    	    public bool 				OrgBtnKZubanChecked;
	    	    public bool 				OrgBtnCodeChecked;
	    	    public bool 				OrgBtnKCodeChecked;
	    	    public bool 				OrgBtnSiyouChecked;
	    	    public bool 				OrgBtnDateChecked;
	    	    public bool 				OrgBtnDeleteChecked;
		/// <summary>
		/// Set when a TvM drag starts and moved under the target node after a successful drop.
		/// Nothing in this class clears it.
		/// </summary>
		private System.Windows.Forms.TreeNode	mDragNode			= null				;						//A ドラッグ中のノード
		/// <summary>
		/// Set on each TvM selection from mmy(node Name). O_BtnTvUp_Click passes it when it
		/// rebuilds TvM one level up, and does not update it itself.
		/// </summary>
		private string		mSelectedOyaZuban							;						//A TvMで選択したノードの親材番
		/// <summary>
		/// True only inside BtnReadInfo_Click, where the finally block resets it. While it is set,
		/// EachCheckUpdateRecord marks saved rows with the import markers 1111 and 2222 instead of
		/// 1 and 2.
		/// </summary>
		public bool InfoTextReading;
		/// <summary>
		/// Latched to true by NewZuban once the next number would exceed NumberingZubanLen digits.
		/// After that, NewZuban returns "" for the rest of this form's life, because nothing here
		/// resets it.
		/// </summary>
		private bool		mAutoNewZuban		= false				;						//A 採番の桁があふれたかどうか
		/// <summary>
		/// Tag (CODE) of the dragged node's parent. It doubles as the drag payload. An empty string
		/// means no drag of ours is in progress, so TvMDrag_DragEnter rejects every drop.
		/// </summary>
		private string		mDragFrom			=""					;						//A ドラッグ元の親コード
		/// <summary>
		/// Tag (KCODE) of the dragged node, the child whose parent CODE is changed on drop.
		/// </summary>
		private string		mDragTo				=""					;						//A ドラッグ中のノードのコード
		/// <summary>
		/// Placed into the SQL CASE expressions as the name to show when neither the ZuCd table nor
		/// the header table has one for a code.
		/// </summary>
		private string		mMuhon				= AlneNix.MessageTranslator.TransMsg(30229)				;						//A 名称が無い時の表示
		/// <summary>
		/// Holds keys of the form "ZUBAN,KZUBAN,ZREV" gathered below the current top ZUBAN.
		/// CreateTreeTvM shows a row if this list is empty, if the row's key is in it, or if its
		/// ZUBAN starts with ZubanHead.
		/// </summary>
		public System.Collections.Generic.List<string>	MakeTreeCodeList	= new System.Collections.Generic.List<string> ();	//A TvM作成時に表示する構成（材番,子材番,ZREV）
		/// <summary>
		/// The Name of the selected TvM node. CreateTreeTvM stores the row's KZUBAN there.
		/// O_BtnTvTenkai_ClickO passes it on when TvM is rebuilt.
		/// </summary>
		private string		mSelectedKZuban		=""					;						//A TvMで選択したノードの子材番
		public static System.Type FormType = typeof(InfoForm);

		/// <summary>
		/// The FrmCnt layout flags are all set before InitializeComponent runs. Lib is then pointed
		/// at the same ApplicationDefaults object held in FrmLib, so both names refer to one
		/// instance.
		/// </summary>
		public InfoForm(){
																						FrmCnt.UseMainMei			= true				;//副名エリア　Dh2WithATabNameを使うかどうか。
																						FrmCnt.UseSubDh				= true				;//基本 顧客を表示するかどうか
																						FrmCnt.UseTabCnt			= true				;
																						FrmCnt.UseLeftPanel			= true				;//左ペインを表示するかどうか
																						FrmCnt.UseSubMei			= true				;//副名をマスターでも表示するかどうか
																						FrmCnt.UseRightPanel		= false				;//詳細表示で右ペインを表示するかどうか
																						FrmCnt.UseTreeView			= false				;//右ペインにツリービューを表示するかどうか
																						FrmCnt.UseBarDesName		= false				;//下に表示する名称表の有無
			InitializeComponent();
			FrmLib	= new ApplicationDefaults();
			Lib		= FrmLib;
		}

		/// <summary>
		/// Runs after the designer layout. It puts the header panels inside the split halves, swaps
		/// in images, enables dragging on TvM only, and wires the six filter buttons to one
		/// handler. It also restores the saved NoPrts checkbox state.
		/// </summary>
		override public void Each_Load(object sender , EventArgs e){
																						// Each header panel is added to the half that
																						// already holds its tree and docked to the top, so
																						// the tree, docked Fill, sits below it.
																						PnlLeftTv.Panel1.Controls.Add(PnlTvE		);	PnlTvE.Dock = DockStyle.Top;
																						PnlLeftTv.Panel2.Controls.Add(PnlTvM		);	PnlTvM.Dock = DockStyle.Top;
																						
																						// These images replace the ones the designer loaded
																						// from the resource file.
																						BtnTree			.Image	= BRABERIO.Properties.Resources.TreeView	;
																						BtnFolderInfo	.Image	= BRABERIO.Properties.Resources.Ten3	;
																						BtnFolderTaihi	.Image	= BRABERIO.Properties.Resources.Ten3	;
																						// Only TvM gets drag handlers. TvE can be browsed
																						// but its links cannot be moved by dragging.
																						TvM.AllowDrop			 = true;	      /* ドロップ可能状態 */
							TvM.ItemDrag      += new ItemDragEventHandler(this.TvMDrag_ItemDrag);	      /* ドラッグ操作開始 */
							// DragOver, not DragEnter, is routed here. The acceptance check and
							// the highlighting of the node under the cursor therefore run on every
							// mouse move during a drag.
							TvM.DragOver      += new DragEventHandler(this.TvMDrag_DragEnter);	      /* ドラッグ中 */
							TvM.DragDrop      += new DragEventHandler(this.TvMDrag_DragDrop);	      /* ドロップ操作 */

																						BarSentaku.BtnV.Image	= BRABERIO.Properties.Resources.DesName;

																						// All six filter toggles share OnBtnSentakuClick.
																						// They differ only in the condition each one adds in
																						// MakeFilter.
																						BtnKZuban			.Click		+= OnBtnSentakuClick						;
																						BtnCode				.Click		+= OnBtnSentakuClick						;
																						BtnKCode			.Click		+= OnBtnSentakuClick						;
																						BtnSiyou			.Click		+= OnBtnSentakuClick						;
																						BtnDate				.Click		+= OnBtnSentakuClick						;
																						BtnDelete			.Click		+= OnBtnSentakuClick						;

																						// The BtnV items of the two reading bars are
																						// switched to text-only and given their own captions
																						// and colour.
																						BarReadInfo.BtnV.DisplayStyle = ToolStripItemDisplayStyle.Text;
																						BarReadTaihi.BtnV.DisplayStyle = ToolStripItemDisplayStyle.Text;
																						BarReadInfo.BtnV.Text = AlneNix.MessageTranslator.TransMsg(34452);
																						BarReadTaihi.BtnV.Text = AlneNix.MessageTranslator.TransMsg(34453);
																						BarReadInfo.BtnV.ForeColor = System.Drawing.Color.MediumBlue;
																						BarReadTaihi.BtnV.ForeColor = System.Drawing.Color.MediumBlue;

																						// Example: ZubanHead "Z" gives mZubanHead "Z%" and
																						// mZubanHeadL 1.
																						mZubanHead 	= SystemSettings.ZubanHead				+ "%"				;
																						mZubanHeadL	= SystemSettings.ZubanHead.Length ;

																						// Both the main and the sub data house get
																						// FormNewRecord, so each new row in either one
																						// starts with a freshly numbered ZUBAN.
																						MainDh   .On_NewRecord            += FormNewRecord;
																						   SubDh .On_NewRecord            += FormNewRecord;
																						// Clicking a grid row or moving with the arrow keys
																						// re-evaluates whether the row may be deleted; see
																						// g_Click.
																						MainDh   .Grid   .Click          += g_Click ;
																						MainDh   .Grid   .KeyUp          += FormI_KeyUp  ;
																						// Reads the private setting NoPrts with a default of
																						// 0, which leaves the box unchecked. FrmClosingSave
																						// writes it back as 1 or 0.
																						CBxNoPrts.Checked=UiMessages.IntToBool(CommonLib.GetInt(this.Name, "NoPrts", "", 0, AlneNix.AppGlobals.AttribType.prv));
																						
																						// BtnV of the filter bar gets its own handler, which
																						// does nothing unless one of the filter buttons is
																						// checked.
																						BarSentaku.BtnV.Click += new System.EventHandler(this.On_BtnSentaku_Click);
		}

        /// <summary>
        /// Saves per user, under this form's Name, the NoPrts checkbox as 1 or 0 and the current
        /// splitter distance. FrmFirstRead reads the splitter distance back.
        /// </summary>
        private void FrmClosingSave(object sender, FormClosingEventArgs e)
        {
            CommonLib.WriteCnt(AlneNix.AppGlobals.MyUserID, this.Name, "NoPrts", "", "", (CBxNoPrts.Checked == true ? 1 : 0), decimal.Zero, "", AlneNix.AppGlobals.AttribType.prv);
            CommonLib.WriteCnt(AlneNix.AppGlobals.MyUserID, this.Name, "PnlLeftTvSplitterDistance", "", "", PnlLeftTv.SplitterDistance, decimal.Zero, "", AlneNix.AppGlobals.AttribType.prv);
        }
	
		/// <summary>
		/// New-row hook for both data houses. It invokes BtnTouroku00, then gives the row the next
		/// ZUBAN from NewZuban. After a numbering overflow the ZUBAN is "".
		/// </summary>
		private void FormNewRecord(System.Data.DataTableNewRowEventArgs e)
		{
                ClickInvoker.Click(BtnTouroku00, true);
    
                e.Row["ZUBAN"]  	= 	 NewZuban();				//材番取得
				// Only rows created in the sub data house get the project default MAINBUMO, and
				// only when the Proj option is on.
				if (ActiveDh==SubDh)
				{
					if(AlneNix.AppStartup.Opt.Proj){
						e.Row["MAINBUMO"]	 = SystemSettings.DefProjBumo;
					}
				}
		}

		/// <summary>
		/// If the calendar is not open, clicking BtnTitle00 is the only thing done and the rest is
		/// skipped. Otherwise it restores the two reading paths and decides whether BtnHanei stays
		/// usable.
		/// </summary>
		override public void Each_Shown(object sender , EventArgs e){
			if(!CaleOpened){
				ClickInvoker.Click(BtnTitle00, true);
				return;
			}
			// Path is rebuilt as folder + "\" + file. Example: folder "in" and file "a.txt" give
			// "in\a.txt".
			EditFileNameInfo.Text	= SystemSettings.ReadFolderForInfo + "\\" + SystemSettings.ReadFileForInfo;
			EditFileNameTaihi.Text	= SystemSettings.ReadFolderForTaihi + "\\" + SystemSettings.ReadFileForTaihi;

			// Without the BMInfo option the method returns at once, so the permission check below
			// only runs when the option is on. The two cases use different tooltips.
			if (AlneNix.AppStartup.Opt.BMInfo == false){
				BtnHanei .Enabled = false          ;
				BtnHanei .ToolTipText = AlneNix.MessageTranslator.TransMsg(35620); 
				return ;
			}
			if (PermissionChecker.MyKengenRW(AlneNix.AppStartup.FileLib.fcMInfo) ==false){
				BtnHanei .Enabled = false          ;
																						BtnHanei .ToolTipText = AlneNix.MessageTranslator.TransMsg(35621);
			}
		}

		/// <summary>
		/// Clears the list first so that repeated calls do not add the bar names twice. The names
		/// are stored upper-cased before the base class builds its own list.
		/// </summary>
		override protected void MakeObjFuncList(){
			EachFrmGeneralBarList.Clear();
			EachFrmGeneralBarList.Add(BarSentaku.Name.ToUpper());
			EachFrmGeneralBarList.Add(BarInfo.Name.ToUpper());
		    PermissionChecker.SetObjFunc(BtnTree.Name, Fields.envTenkaigyaku) ;
			base.MakeObjFuncList();
		}

		/// <summary>
		/// Pre-save hook for each row. It is skipped entirely while TextReadWrite is set. During an
		/// info import it fills an empty Revision. It runs the structure loop check, and it moves
		/// rows that were already taken in back to a changed status when key fields differ from the
		/// original row. New rows during an import are stamped 1111.
		/// </summary>
		public override void EachCheckUpdateRecord(DataHouseControl Dh,bool NewRecord,ref AlneNix.AppGlobals.TKoushinMode koushinMode){
			if(AlneNix.AppGlobals.TextReadWrite ){
				return;// テキスト読み込み中
			}
			AlneNix.DrawingPartRecord q3;
			if(InfoTextReading){
                // New row during import: Revision is taken from the drawing revision unless that
                // is empty or "0".
                if (NewRecord == true)
                {//新規登録時
                    if (AlneNix.TextExtensions.isNull(Dh.Database.Revision) && AlneNix.TextExtensions.isNotNull(Dh.Database.DrawingRevision) && Dh.Database.DrawingRevision != "0")
                        Dh.Database.Revision = Dh.Database.DrawingRevision;
                }
                else
                {//修正登録時
                    // Existing row: look up the REV already stored for the same ZUBAN, KZUBAN and
                    // ZREV key before deciding what to fill in.
                    string sql="select REV from " +AlneNix.AppStartup.EPBMTbl + " where ZUBAN=" + SqlHelper.QuoteValue(Dh.Database.Zuban) +  " and KZUBAN=" + SqlHelper.QuoteValue(Dh.Database.KZuban)  + " and ZREV=" + SqlHelper.QuoteValue(Dh.Database.DrawingRevision);
                    
                    string RevStr = SqlHelper.GetStr(sql);
                    // The stored REV wins over the drawing revision. Example: Revision empty and
                    // stored REV "B" gives "B". With no stored REV and ZREV "3" the result is "3".
                    // With ZREV "0" Revision stays empty.
                    if (AlneNix.TextExtensions.isNull(Dh.Database.Revision) && AlneNix.TextExtensions.isNotNull(RevStr) )
                        Dh.Database.Revision = RevStr;
                    else if (AlneNix.TextExtensions.isNull(Dh.Database.Revision) && AlneNix.TextExtensions.isNotNull(Dh.Database.DrawingRevision) && Dh.Database.DrawingRevision != "0" && AlneNix.TextExtensions.isNull(RevStr))
                        Dh.Database.Revision = Dh.Database.DrawingRevision;
                }
			}
			// q3 holds the row's current values and q1 below holds its original values; both are
			// read through the EpbmTable view of the record.
			q3= ((AlneNix.EpbmTable)(Dh.Database)).All ;
			
			// Checks the new KZUBAN→ZUBAN link before the save goes on. The recursive tree
			// builders and the parent walkers depend on the structure having no loops.
			SqlHelper.CheckKouseiLoop(AlneNix.AppStartup.EPBMTbl,q3.KZuban,q3.Zuban,null,null,null);//構成ループチェック

			// Only rows loaded from the table have an original row to compare against; new rows
			// skip this block.
			if(Dh.Database.HaveOrgRow){
				bool modUserChanged = false;
				if (SystemSettings.CheckModUserFieldOfEPBM)
				{
					// With CheckModUserFieldOfEPBM on, a change reported by ChkChangedData counts
					// as a change just like the field comparisons below.
					modUserChanged = Dh.Database.ChkChangedData(true, true);
				}
				AlneNix.DrawingPartRecord q1;
				q1= ((AlneNix.EpbmTable)(Dh.Database)).AllOrg ;
				// Applies only when the row had already been taken in (11 or 22) and is not being
				// set to 9 or 99. A change to any of the listed fields makes the row pending
				// again: 2222 during an import, so the import can tell it apart, and 2 otherwise.
				if(AlneNix.TextExtensions.In(q1.EStatus, 11, 22) && AlneNix.TextExtensions.NotIn(q3.EStatus, 9, 99)){
					if( 
						(q1.Code != q3.Code )
						||(q1.KCode != q3.KCode )	
						||(q1.KEda != q3.KEda ) 
						|| (q1.Siyou != q3.Siyou ) 
						|| (q1.SiyouW != q3.SiyouW ) 
						|| (q1.SiyouF != q3.SiyouF ) 
						|| (q1.Bumo != q3.Bumo ) 
						|| (q1.Rev != q3.Rev )
						|| (q1.Opt != q3.Opt )
						|| (q1.ItemKubu != q3.ItemKubu ) 
						|| modUserChanged
					){
						if(InfoTextReading ){
							Dh.Database.EStatus=2222;
						}
						else{								
							Dh.Database.EStatus=2;
						}
					}
				}
			}

			// Runs after the block above, so a new row during an import always ends up with 1111.
			// BtnReadInfo_Click later turns 1111 into 1.
			if(InfoTextReading&NewRecord){				
				Dh.Database.EStatus=1111;
			}
		}

		/// <summary>
		/// Post-save hook for the main data house only. It runs the base logic first. When only the
		/// modification-user check reports a change on a row already taken in, it sets ESTATUS to 2
		/// both in memory and in the table row with the same ZUBAN, KZUBAN and ZREV.
		/// </summary>
		public override void EachCheckAfterUpdate(DataHouseControl Dh,bool NewRecord,ref bool Cancel){
		    base.EachCheckAfterUpdate(Dh, NewRecord, ref Cancel);
			if(Dh == MainDh){
				if(AlneNix.AppGlobals.TextReadWrite ){
					return;// テキスト読み込み中
				}

                if(Dh.Database.HaveOrgRow)
				{	
				    bool modUserChanged = false;
				    if (SystemSettings.CheckModUserFieldOfEPBM)
				    {
				        modUserChanged = Dh.Database.ChkChangedData(true, true);
				    }
					// The original ESTATUS is read through OrgVal with a null default and
					// converted with ConvI before it is checked against 11 and 22. FieldExist
					// keeps this from running on data without that column.
					if(Dh.Database.FieldExist("ESTATUS") && AlneNix.TextExtensions.In(UiMessages.ConvI(Dh.Database.OrgVal("ESTATUS", (int?)null)),11, 22) && AlneNix.TextExtensions.NotIn(Dh.Database.EStatus,9,99) && modUserChanged)
					{
						Dh.Database.EStatus=2;
                        // The update is issued directly because the row has already been saved. It
                        // also stamps the input date through SetInputDate.
                        SqlHelper.ExeSQL ("update "+ AlneNix.AppStartup.EPBMTbl +" set ESTATUS=2" + SqlHelper.SetInputDate(false) + " where ZUBAN=" + SqlHelper.QuoteValue(Dh.Database.Zuban)  + " and KZUBAN=" + SqlHelper.QuoteValue(Dh.Database.KZuban)  + " and ZREV=" + SqlHelper.QuoteValue(Dh.Database.DrawingRevision) );
					}
				}
			}
		}

     	/// <summary>
     	/// Delete is enabled only for rows whose ZUBAN starts with ZubanHead, which is the form
     	/// NewZuban produces. Example: with head "Z", "Z00012" enables delete and "A123" disables
     	/// it.
     	/// </summary>
     	virtual public void  g_Click(object sender, EventArgs e)
	    {
			if (AlneNix.TextExtensions.Substr(ActiveDh.Database.Zuban,0,SystemSettings.ZubanHead.Length) == SystemSettings.ZubanHead){
				ActiveDh.nvDel.Enabled   = true;
    		}
	   		else{
		      	ActiveDh.nvDel.Enabled  = false;
			}
	    }

	    /// <summary>
	    /// Same rule as g_Click, applied after Up or Down moves the current grid row from the
	    /// keyboard.
	    /// </summary>
	    private void FormI_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
	    {
	    	if(AlneNix.TextExtensions.In( e.KeyCode, System.Windows.Forms.Keys.Up , System.Windows.Forms.Keys.Down)){
				if (AlneNix.TextExtensions.Substr(ActiveDh.Database.Zuban,0,SystemSettings.ZubanHead.Length) == SystemSettings.ZubanHead){
			    	ActiveDh.nvDel.Enabled   = true;
			    }
			   	else{
			      	ActiveDh.nvDel.Enabled  = false;
				}
			}
	    }	

		/// <summary>
		/// Colours cells of the main grid only. Red text marks a value that differs from its stored
		/// OLD counterpart. A yellow background marks an empty SDATE or EDATE on a row whose change
		/// needs one. Rows without OldKZUBAN are left as formatted by the base class.
		/// </summary>
		override public void On_CellFormatting(object sender, System.Windows.Forms.DataGridViewCellFormattingEventArgs e)
		{
			if((sender is EnhancedGrid) == false  || (EnhancedGrid)sender != MainDh.Grid){
				return;
			}
			base.On_CellFormatting(sender, e);
			int colno	= e.ColumnIndex;
			int rowno	= e.RowIndex;
			int OldRow	=0;
			EnhancedGrid sndg;
			if(sender is EnhancedGrid){
				sndg= (EnhancedGrid)sender;
			}
			else{
				UiMessages.MsgS( "in CellFormatting sender is not TxGrid", null,null);
				return;
			}
			try{
				// MainData is moved to the row being painted so that its properties read that row.
				// The finally block puts the current index back even when the EDATE branch returns
				// early.
				OldRow	= MainData.CurrentIndex;
				MainData.CurrentIndex	=rowno;
				if(AlneNix.TextExtensions.isNotNull(MainData.OldKZuban)){
					if(AlneNix.TextExtensions.In(sndg.Columns[colno].DataPropertyName,"KCODE" , "KONAME")){
						// KCODE and KONAME are flagged when either the child ZUBAN or the child
						// code has changed.
						if (MainData.OldKZuban!=MainData.KZuban||MainData.OldKCode!=MainData.KCode){
							sndg[colno, rowno].Style.ForeColor=System.Drawing.Color.Red;
						}
					}
					if (sndg.Columns[colno].DataPropertyName=="SIYOU"){
						if (MainData.OldSiyou!=MainData.UsageAmount){
							sndg[colno, rowno].Style.ForeColor=System.Drawing.Color.Red;
						}
					}
					if (sndg.Columns[colno].DataPropertyName=="SIYOUW"){
						if (MainData.OldUsageAmountW!=MainData.UsageAmountW){
							sndg[colno, rowno].Style.ForeColor=System.Drawing.Color.Red;
						}
					}
					if (sndg.Columns[colno].DataPropertyName=="SIYOUF"){
						if (MainData.OldSiyouF!=MainData.UsageAmountF){
							sndg[colno, rowno].Style.ForeColor=System.Drawing.Color.Red;
						}
					}
					// An empty SDATE turns yellow if any tracked value changed or the row is in
					// status 2. A filled SDATE turns red only when it differs from a non-empty
					// OLDSDATE.
					if (sndg.Columns[colno].DataPropertyName=="SDATE"){
						if (AlneNix.TextExtensions.isNull(MainData.SDate)){
							if (MainData.Code!=MainData.OldCode||MainData.KCode!=MainData.OldKCode||MainData.UsageAmount!=MainData.OldSiyou||MainData.UsageAmountW!=MainData.OldUsageAmountW||AlneNix.TextExtensions.isNull(MainData.OldKZuban)||MainData.UsageAmountF!=MainData.OldSiyouF||MainData.EStatus==2){
								//説明:SDATE入力ない場合　&& （以下項目のいづれか修正した）  時黄色表示
								sndg[colno, rowno].Style.BackColor=System.Drawing.Color.Yellow;
							}
						}
						else{
							if (MainData.OldSDate!=MainData.SDate && AlneNix.TextExtensions.isNotNull(MainData.OldSDate)){
								sndg[colno, rowno].Style.ForeColor=System.Drawing.Color.Red;
							}
						}
					}
					// Same idea for EDATE, where status 9 also calls for an end date. These are
					// the kinds of rows that BtnTorikomi_Click refuses to take in while the date
					// is missing.
					if (sndg.Columns[colno].DataPropertyName=="EDATE"){
						if (AlneNix.TextExtensions.isNull(MainData.EDate)){
							if ((MainData.Code!=MainData.OldCode||MainData.KCode!=MainData.OldKCode||MainData.UsageAmount!=MainData.OldSiyou||MainData.UsageAmountW!=MainData.OldUsageAmountW||MainData.UsageAmountF!=MainData.OldSiyouF||AlneNix.TextExtensions.In(MainData.EStatus, 2, 9))&&
								AlneNix.TextExtensions.isNotNull(MainData.OldKZuban)){
								sndg[colno, rowno].Style.BackColor=System.Drawing.Color.Yellow;
								return;
							}
						}
						else{
							if (MainData.OldEDate!=MainData.EDate && AlneNix.TextExtensions.isNotNull(MainData.OldEDate)){
								sndg[colno, rowno].Style.ForeColor=System.Drawing.Color.Red;
							}
						}
					};
				}
			}
			finally{
				MainData.CurrentIndex	= OldRow;
			}
		}

		/// <summary>
		/// For the main data house, each filter button that is both visible and checked contributes
		/// a condition. The conditions are joined with OR, and the result is ANDed with the base
		/// filter. A hidden button adds nothing even if checked. Example: BtnCode and BtnDelete
		/// checked give (CODE vs OLDCODE condition) or ESTATUS=9, then AND the base filter.
		/// </summary>
		public override string MakeFilter(DataHouseControl Dh)
		{
			string ret;
			if(Dh == MainDh){
				ret = "";
				if(BtnKZuban.Visible == true && BtnKZuban.Checked){
					ret = SqlHelper.BetweenOr(ret , " "  + AlneNix.AppStartup.LedgerDb.NotEqOrNull("e.KZUBAN", "e.OLDKZUBAN") + " ");
				}
				if(BtnCode.Visible == true && BtnCode.Checked){
					ret = SqlHelper.BetweenOr(ret , " "  + AlneNix.AppStartup.LedgerDb.NotEqOrNull("e.CODE", "e.OLDCODE") + " ");
				}
				if(BtnKCode.Visible == true && BtnKCode.Checked){
					ret = SqlHelper.BetweenOr(ret , " "  + AlneNix.AppStartup.LedgerDb.NotEqOrNull("e.KCODE", "e.OLDKCODE") + " ");
				}
				if(BtnSiyou.Visible == true && BtnSiyou.Checked){
					// The quantity filter covers all three quantity columns, each compared with
					// its OLD column.
					ret = SqlHelper.BetweenOr(ret , " "  + AlneNix.AppStartup.LedgerDb.NotEqOrNull("e.SIYOU", "e.OLDSIYOU") + " or " + AlneNix.AppStartup.LedgerDb.NotEqOrNull("e.SIYOUW", "e.OLDSIYOUW") + " or " + AlneNix.AppStartup.LedgerDb.NotEqOrNull("e.SIYOUF", "e.OLDSIYOUF"));
				}
				if(BtnDate.Visible == true && BtnDate.Checked){
					ret = SqlHelper.BetweenOr(ret , " "  + AlneNix.AppStartup.LedgerDb.NotEqOrNull("e.SDATE", "e.OLDSDATE") + " or " + AlneNix.AppStartup.LedgerDb.NotEqOrNull("e.EDATE", "e.OLDEDATE") + " ");
				}
				if(BtnDelete.Visible == true && BtnDelete.Checked){
					ret = SqlHelper.BetweenOr(ret , " e.ESTATUS=9 ");
				}
				ret = SqlHelper.BetweenAnd(ret,base.MakeFilter(Dh));
				return ret;
			}
			return 	base.MakeFilter(Dh);
		}

	    /// <summary>
	    /// Starts a TvM drag after the same option and permission checks Each_Shown uses for
	    /// BtnHanei. A root node has no parent and cannot be dragged. The parent's code is sent as
	    /// the drag data so the drop side can recognise a drag that began here.
	    /// </summary>
	    private void TvMDrag_ItemDrag(object sender, ItemDragEventArgs e)
	    {
			if(AlneNix.TextExtensions.isNull(e)||AlneNix.TextExtensions.isNull(e.Item)){
				return;
			}
			if (!AlneNix.AppStartup.Opt.BMInfo)
			{
				UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(35620), null, null);
				return;
			}
			if (!PermissionChecker.MyKengenRW(AlneNix.AppStartup.FileLib.fcMInfo))
			{
				UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(35621), null, null);
				return;
			}
		    try
		    {
		    	mDragNode		   		=(System.Windows.Forms.TreeNode)(e.Item);	// ドラッグされたノードを取得する
		    	if(AlneNix.TextExtensions.isNull(mDragNode.Parent)){
		    		return;
		    	}
		    	mDragFrom		= (string)mDragNode.Parent.Tag	;	// 親ノードのコード
		    	mDragTo			= (string)mDragNode.Tag			;	// ドラッグされたノードのコード

		    	// The payload is the plain string mDragFrom. TvMDrag_DragEnter and
		    	// TvMDrag_DragDrop compare it with the field, so text dragged in from elsewhere is
		    	// refused unless it happens to equal that code.
		    	TvM.DoDragDrop(mDragFrom, System.Windows.Forms.DragDropEffects.All);
		    }
		    catch (Exception er)
		    {
				AlneNix.AppStartup.Err.Show(AlneNix.MessageTranslator.TransMsg(30656),er,0);
		    }
	    }

	    /// <summary>
	    /// Accepts the drag only while mDragFrom is set and the dragged text equals it. While
	    /// accepted, it selects the node under the cursor to show the drop target. Setting
	    /// SelectedNode also raises AfterSelect, which updates EditOyaCode.
	    /// </summary>
	    private void TvMDrag_DragEnter(object sender, DragEventArgs e)
	    {
			if ((mDragFrom!="") && ((string)e.Data.GetData(DataFormats.Text) == mDragFrom))
			{
				e.Effect = DragDropEffects.All;	// ドラッグ操作を許可する
				TvM.Focus();
			}
			else
			{
				e.Effect = DragDropEffects.None;	// ドラッグ操作を許可しない
			}

			if (e.Effect != DragDropEffects.None) {	// ドラッグ操作が許可されていれば
				TreeNode tn = TvM.FindNodeAt(e.X, e.Y);	// 現在位置のノードを取得
				
				if(tn != null){
					TvM.SelectedNode = tn;									// 指定のノードを選択する
				}
			}
	    }
		
		/// <summary>
		/// Moves the dragged child under the drop target inside the transaction "Drop". The row
		/// whose CODE was the old parent and whose KCODE is the child gets the target's code as its
		/// new CODE. Example: dragging C from under A onto B turns row (A, C) into (B, C). Errors
		/// roll back through RBTransShowErrOldStyle.
		/// </summary>
		private void TvMDrag_DragDrop(object sender, DragEventArgs e)
		{
			try{
				SqlHelper.BeginTrans("Drop",false);
			  	
			  	if ((string)e.Data.GetData(DataFormats.Text) == mDragFrom)
			   	{
					TreeNode tn = TvM.FindNodeAt(e.X, e.Y);
					if(tn != null){
						if (AlneNix.TextExtensions.isNotNull(mDragFrom)&& AlneNix.TextExtensions.isNotNull(mDragTo)){
							string currentToCode = (string)tn.Tag;
							// Checks that linking the child under the target creates no loop
							// before anything is changed.
							SqlHelper.CheckKouseiLoop(AlneNix.AppStartup.EPBMTbl,mDragTo,currentToCode,null,null,null);//構成ループチェック
							
							if(currentToCode == mDragTo) AlneNix.AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(34072));
			
							// A row linking the target to the child already exists, so the drop is
							// refused. The transaction is ended and mDragFrom is cleared before
							// returning.
							if(SqlHelper.GetStr("select CODE from " + AlneNix.AppStartup.EPBMTbl  + " where CODE=" + SqlHelper.QuoteValue(currentToCode) + " and KCODE=" + SqlHelper.QuoteValue(mDragTo)) == currentToCode)
							{
								UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(34073), null, null);
								mDragFrom="";
								SqlHelper.EndTrans("Drop");
								return;
							}
							// LFindCodeKCode locates the (old parent, child) row in MainData. Only
							// when it is found is its Code changed and saved through DataKoushin.
							if(MainData.LFindCodeKCode(mDragFrom, mDragTo)){
								MainData.Code	= currentToCode;
								MainDh.DataKoushin();
							}else{
								AlneNix.AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(34074));
							}
							// The tree node is moved only after the row has been saved, so the
							// display follows the table.
							mDragNode.Remove();
							tn.Nodes.Add(mDragNode);
							tn.Expand();
						}
					}
				    else
				    {
				    	// Dropped on empty space: only a message is shown, and the transaction is
				    	// still ended below.
				    	UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(12519) + "\r\n"  + AlneNix.MessageTranslator.TransMsg(12520), null,null);
				    }
			   	}
			    // Clearing mDragFrom ends the drag, so a later drag-over is rejected until a new
			    // drag starts.
			    mDragFrom="";
				SqlHelper.EndTrans("Drop");
			}
		    catch (Exception er)
		    {
		    	SqlHelper.RBTransShowErrOldStyle(AlneNix.MessageTranslator.TransMsg(30655),er,"Drop" );
		    }
		}

		private void PnlLeftTv_SizeChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Builds a node label from a code, a name and optional quantities, each formatted with
		/// FormatSiyou. A divisor of exactly "1" and a fraction of exactly "0" are left out, since
		/// the checks are done on the text passed in. Example: "A1", "Bolt", "2", "4", "0" give "A1
		/// (Bolt)", then a tab and "× 2", then " /4".
		/// </summary>
		private string MkLbl(string code, string name, string siyou = "", string siyouW = "", string siyouF = "")
		{//ツリーに表示するラベル　コード (名称) × 使用数 /分母 ＋端数
			string fmt		= AlneNix.AppStartup.Network.FormatSiyou;
			string strSiyou	= siyou;
			string strSiyouW	= siyouW;
			string strSiyouF	= siyouF;
			if(AlneNix.TextExtensions.isNotNull(strSiyou)){
				strSiyou	= "  \t× " + UiMessages.FormatDcm(fmt, UiMessages.ConvD(strSiyou));
			}
			if(AlneNix.TextExtensions.isNotNull(strSiyouW) && strSiyouW != "1"){
				strSiyouW	= " /" + UiMessages.FormatDcm(fmt, UiMessages.ConvD(strSiyouW));
			}
			else{
				strSiyouW	= "";
			}
			if(AlneNix.TextExtensions.isNotNull(strSiyouF) && strSiyouF != "0"){
				strSiyouF	= AlneNix.MessageTranslator.TransMsg(21738) + UiMessages.FormatDcm(fmt, UiMessages.ConvD(strSiyouF));
			}
			else{
				strSiyouF	= "";
			}
			return code + " (" + name + ")" + strSiyou + strSiyouW + strSiyouF;
		}
        
	    /// <summary>
	    /// Depth-first TvE builder. For each row whose ZUBAN is parent, it adds a node labelled
	    /// with the KZUBAN and its name, tags the node with that KZUBAN, and recurses into it. The
	    /// name comes from ZuCd, then from the header table, then mMuhon.
	    /// </summary>
	    private void SparseChildren(System.Windows.Forms.TreeNode CBDxtret,string parent)
	    {//TvEの子ノード生成（材番）
	    	
			System.Windows.Forms.TreeNode ctnpr;
			var q1=new AlneNix.EpbmTable ();
			// GetSQL returning true means at least one row is positioned, which is why the loop is
			// do/while with Next. An empty result adds no children.
			if (q1.GetSQL("select e.KZUBAN,e.ZREV,e.SIYOU,e.SIYOUW,e.SIYOUF,(case when z.ZUBAN is not null then z.ZNAME else (case when h.CODE is not null then h.NAME else " + SqlHelper.MojiIns_Cast(mMuhon )+ " END) END) as ZNAME from " +
				AlneNix.AppStartup.EPBMTbl +" e left join " + AlneNix.AppStartup.ZuCdTbl + " z on e.KZUBAN=z.ZUBAN left join "+ AlneNix.AppStartup.HeadTbl + " h on e.KZUBAN=h.CODE where e.ZUBAN=" + SqlHelper.QuoteValue(parent))){
				do{
			    	ctnpr=CBDxtret.Nodes.Add(this.MkLbl( q1.KZuban , q1.ZName , UiMessages.ConvS(q1.UsageAmount,false) , UiMessages.ConvS(q1.UsageAmountW,false) , UiMessages.ConvS(q1.UsageAmountF,false)));
			    	ctnpr.Tag=q1.KZuban;
			        SparseChildren(ctnpr,q1.KZuban);
			    }while(q1.Next());
			}
	    }

	    /// <summary>
	    /// Depth-first TvM builder over rows whose CODE equals parent. Each child node carries
	    /// KCODE in Tag and KZUBAN in Name. The name comes from the first matching ZuCd CODE via
	    /// the smallest non-null name, then from the header table, then mMuhon.
	    /// </summary>
	    private void CreateTreeTvM(System.Windows.Forms.TreeNode CBDxtret,string parent ,string NDRecZuban)
	    {//TvMの子ノード生成（コード）
	    	
			System.Windows.Forms.TreeNode ctnpr;
			var q1=new AlneNix.EpbmTable ();
			String  str1 = "" ;
			string fcldSelect , fcldWhereZ;
			// MakeTopStr(1, …) supplies the select and where fragments that make the Code_name
			// subquery return a single row.
			SqlHelper.SQL.MakeTopStr(1, out fcldSelect, " and ", out fcldWhereZ);
			string Code_name = string.Format("(select " + fcldSelect + " z.CODE from " + AlneNix.AppStartup.ZuCdTbl + " z where e.KCODE=z.CODE " + fcldWhereZ + ")");
			string OyaName_name = string.Format("(select min(z.NAME) from " + AlneNix.AppStartup.ZuCdTbl + " z where e.KCODE=z.CODE and " + SqlHelper.IsNotNull("z.NAME", false) + ")");
			if (q1.GetSQL(
				"select e.ZUBAN,e.ZREV,e.KCODE,e.KZUBAN,e.SIYOU,e.SIYOUW,e.SIYOUF," +
				"(case when " + Code_name + " is not null then " + OyaName_name + " else (case when h.CODE is not null then h.NAME else " + SqlHelper.MojiIns_Cast(mMuhon )+ " END) END) as NAME from " +
				AlneNix.AppStartup.EPBMTbl + " e left join " + AlneNix.AppStartup.HeadTbl + " h on e.KCODE=h.CODE where e.CODE=" + SqlHelper.QuoteValue(parent))){
				do{
					// Example: with MakeTreeCodeList holding "P1,C1,0", the row ZUBAN P1, KZUBAN
					// C1, ZREV 0 is shown and a row from another ZUBAN is not, unless that ZUBAN
					// starts with ZubanHead.
					if(MakeTreeCodeList.Count <= 0 || MakeTreeCodeList.Contains(q1.Zuban + "," + q1.KZuban + "," + q1.DrawingRevision) || AlneNix.TextExtensions.Substr(q1.Zuban,0,SystemSettings.ZubanHead.Length) == SystemSettings.ZubanHead ){
				    	ctnpr=CBDxtret.Nodes.Add(this.MkLbl( q1.KCode , q1.Name , UiMessages.ConvS(q1.UsageAmount,false) , UiMessages.ConvS(q1.UsageAmountW,false) , UiMessages.ConvS(q1.UsageAmountF,false)));
				    	ctnpr.Tag=q1.KCode;
				    	ctnpr.Name=q1.KZuban;
				    	// str1 is declared outside the loop. It takes this row's KZUBAN when
				    	// NDRecZuban is non-empty and otherwise keeps its previous value, starting
				    	// from "".
				    	if(AlneNix.TextExtensions.isNotNull(NDRecZuban)){
							str1	= q1.KZuban;
						}
				    	CreateTreeTvM(ctnpr,q1.KCode,str1);
					}
				}while(q1.Next());
			}
	    }

	    /// <summary>
	    /// Rebuilds TvM from scratch with code as the single root. It looks up the root's name and
	    /// ZUBAN as a parent CODE first and, failing that, as a child KCODE, then adds the children
	    /// and expands everything.
	    /// </summary>
	    private void CreateTreeTvM(string code, string zuban)
	    {//TvMの生成（親コードから）
			TvM.Nodes.Clear();
			System.Windows.Forms.TreeNode tnp;
			string strOyaName	= "";
			string strOyaZuban	= "";
			var q1=new AlneNix.EpbmTable ();
			string fcldSelect , fcldWhereZ;
			SqlHelper.SQL.MakeTopStr(1, out fcldSelect, " and ", out fcldWhereZ);
			string Code_name	= "(select " + fcldSelect + " z.CODE from " + AlneNix.AppStartup.ZuCdTbl + " z where e.CODE=z.CODE " + fcldWhereZ + ")";
			string OyaName_name	= "(select min(z.NAME) from " + AlneNix.AppStartup.ZuCdTbl + " z where e.CODE=z.CODE and " + SqlHelper.IsNotNull("z.NAME", false) + ")";
			string KCode_name	= "(select " + fcldSelect + " z.CODE from " + AlneNix.AppStartup.ZuCdTbl + " z where e.KCODE=z.CODE " + fcldWhereZ + ")";
			string KName_name	= "(select min(z.NAME) from " + AlneNix.AppStartup.ZuCdTbl + " z where e.KCODE=z.CODE and " + SqlHelper.IsNotNull("z.NAME", false) + ")";
			string sqlByCode	= "select (case when " + Code_name + " is not null then " + OyaName_name + " else (case when h.CODE is not null then h.NAME else " + SqlHelper.MojiIns_Cast(mMuhon) + " END) END) as OYANAME,e.ZUBAN from " + AlneNix.AppStartup.EPBMTbl + " e left join " + AlneNix.AppStartup.HeadTbl + " h on e.CODE=h.CODE where e.CODE=" + SqlHelper.QuoteValue(code);
			string sqlByKCode	= "select (case when " + KCode_name + " is not null then " + KName_name + " else (case when h.CODE is not null then h.NAME else " + SqlHelper.MojiIns_Cast(mMuhon) + " END) END) as OYANAME,e.ZUBAN from " + AlneNix.AppStartup.EPBMTbl + " e left join " + AlneNix.AppStartup.HeadTbl + " h on e.KCODE=h.CODE where e.KCODE=" + SqlHelper.QuoteValue(code);
			// The KCODE query runs only when the CODE query returns nothing, because of the
			// short-circuit OR. If both find nothing, the root gets an empty name and Name.
			if(q1.GetSQL(sqlByCode, false, null) || q1.GetSQL(sqlByKCode, false, null)){
				strOyaName	= q1.OyaName;
				strOyaZuban	= q1.Zuban;
			}
			tnp=TvM.Nodes.Add(MkLbl( code , strOyaName,"","",""));
			tnp.Tag=code;
			tnp.Name=strOyaZuban;
			CreateTreeTvM(tnp, code, strOyaZuban);
			// Setting the root as selected raises AfterSelect, which fills EditOyaCode and the
			// selection fields for the root. Setting it back to null then leaves no node
			// highlighted; the handler ignores a null node.
			TvM.SelectedNode	= tnp;
			TvM.SelectedNode	= null;
			TvM.ExpandAll();
			// The tree has just been expanded, so the toggle button is reset to offer closing,
			// matching the check in O_BtnTvTenkaiTojiru_Click.
			BtnTvMClose.Text=AlneNix.AppGlobals.cClose;
	    }

	    /// <summary>
	    /// Recursively collects the key "ZUBAN,KZUBAN,ZREV" of every row below mZuban. Contains
	    /// keeps keys unique, but the walk still descends into a child each time the child appears,
	    /// so a shared sub-structure is visited once per use.
	    /// </summary>
	    private void makeMakeTreeCodeList(string mZuban)
	    {
	            //材番に含まれている構成を全て配列に保存する
			var q1=new AlneNix.EpbmTable ();
			if (q1.GetSQL("select ZUBAN,KZUBAN,ZREV from " +AlneNix.AppStartup.EPBMTbl + " where ZUBAN=" + SqlHelper.QuoteValue(mZuban))){
				do{
					if(MakeTreeCodeList.Contains(q1.Zuban + "," + q1.KZuban + "," + q1.DrawingRevision) == false){
	            		MakeTreeCodeList.Add(q1.Zuban + "," + q1.KZuban + "," + q1.DrawingRevision);
	            	}
			        makeMakeTreeCodeList(q1.KZuban);
			    }while(q1.Next());
			}
	    }
	    /// <summary>
	    /// The list is cleared first, so it reflects only the structure under the new top ZUBAN.
	    /// </summary>
	    private void setMakeTreeCodeList(string mZuban)
	    {
			MakeTreeCodeList.Clear();
			makeMakeTreeCodeList(mZuban);
	    }

		/// <summary>
		/// Climbs from a ZUBAN to its topmost parent by repeatedly looking it up as a KZUBAN.
		/// Example: A→B→C gives mmw("C") = "A". With several parents, GetStr decides which single
		/// ZUBAN is followed.
		/// </summary>
		private string mmw(string mZuban)
		{
			string ret	= SqlHelper.GetStr("select ZUBAN from " + AlneNix.AppStartup.EPBMTbl + " where KZUBAN=" + SqlHelper.QuoteValue(mZuban));
			if(AlneNix.TextExtensions.isNotNull(ret)){
				ret	= mmw(ret);
				return ret;
			}
			return mZuban;
		}

		/// <summary>
		/// Same climb over CODE/KCODE: returns the topmost CODE above mCode, or mCode itself when
		/// it is nobody's KCODE.
		/// </summary>
		private string mmx(string mCode)
		{
			string ret	= SqlHelper.GetStr("select CODE from " + AlneNix.AppStartup.EPBMTbl + " where KCODE=" + SqlHelper.QuoteValue(mCode));
			if(AlneNix.TextExtensions.isNotNull(ret)){
				ret	= mmx(ret);
				return ret;
			}
			return mCode;
		}

	    /// <summary>
	    /// Rebuilds TvE with Zuban as its only root. The root name is looked up as a parent ZUBAN
	    /// first and, if empty, as a child KZUBAN. SparseChildren adds everything below, and the
	    /// tree is fully expanded.
	    /// </summary>
	    private void CrtTreeZbn(string Zuban)
	    {
			// TvEの生成
			TvE.Nodes.Clear();
			System.Windows.Forms.TreeNode tnp ;
			String  strZDispandName	=""		;

			strZDispandName = SqlHelper.GetStr("select (case when z.ZUBAN is not null then z.ZNAME else (case when h.CODE is not null then h.NAME else " + SqlHelper.MojiIns_Cast(mMuhon) + " END) END) as OYAZNAME from " + AlneNix.AppStartup.EPBMTbl + " e left join " + AlneNix.AppStartup.ZuCdTbl + " z on e.ZUBAN=z.ZUBAN left join " + AlneNix.AppStartup.HeadTbl + " h on e.ZUBAN=h.CODE where e.ZUBAN=" + SqlHelper.QuoteValue(Zuban));

			if(AlneNix.TextExtensions.isNull(strZDispandName)){
				strZDispandName = SqlHelper.GetStr("select (case when z.ZUBAN is not null then z.ZNAME else (case when h.CODE is not null then h.NAME else " + SqlHelper.MojiIns_Cast(mMuhon) + " END) END) as OYAZNAME from " + AlneNix.AppStartup.EPBMTbl + " e left join " + AlneNix.AppStartup.ZuCdTbl + " z on e.KZUBAN=z.ZUBAN left join " + AlneNix.AppStartup.HeadTbl + " h on e.KZUBAN=h.CODE where e.KZUBAN=" + SqlHelper.QuoteValue(Zuban));
			}

			tnp=TvE.Nodes.Add(MkLbl( Zuban , strZDispandName,"","",""));
			tnp.Tag=Zuban;
			SparseChildren(tnp, Zuban );
			TvE.ExpandAll();
			BtnTvEClose.Text=AlneNix.AppGlobals.cClose;
	    }

        /// <summary>
        /// Click handler of BtnTree. It puts the left pane in place and restores the saved splitter
        /// distance. It finds the topmost CODE and ZUBAN above the current main row and fills both
        /// edit boxes. Then it builds MakeTreeCodeList, TvM and TvE in that order, since TvM
        /// filters on the list.
        /// </summary>
        private void FrmFirstRead(object sender, EventArgs e)
        {
        	if(BtnLeftRightLeft.Text == AlneNix.AppGlobals.YoseMigiHe){
				ClickInvoker.Click(BtnLeftRightLeft,true);
			}
			PnlLeftTv.SplitterDistance=CommonLib.GetInt(this.Name, "PnlLeftTvSplitterDistance", "", PnlLeftTv.SplitterDistance, AlneNix.AppGlobals.AttribType.prv);
			// An empty CODE on the current row, or a climb that ends empty, stops here before
			// anything is built.
			string strDisplay =mmx(MainData.Code);
			if(AlneNix.TextExtensions.isNull(strDisplay)){
				return;
			}
			EditOyaCode.Text		= strDisplay		;	// 最上位の親コード
			// An empty Tag means no parent is known yet. O_BtnTvUp_Click does nothing until a tree
			// selection fills it.
			EditOyaCode.Tag			= ""				;

			string strClassification	= mmw(MainData.Zuban);

			// When the top ZUBAN starts with ZubanHead, the ZUBAN of a row whose CODE is the top
			// code is used instead.
			if(AlneNix.TextExtensions.Substr(strClassification,0,SystemSettings.ZubanHead.Length) == SystemSettings.ZubanHead){
				strClassification		= SqlHelper.GetStr("select ZUBAN from " + AlneNix.AppStartup.EPBMTbl + " where CODE=" + SqlHelper.QuoteValue(strDisplay));
			}
			if(AlneNix.TextExtensions.isNull(strClassification)){
				return;
			}
			EditOyaZuban.Text		=strClassification	;	// 最上位の親材番
			EditOyaZuban.Tag		= ""				;

			setMakeTreeCodeList(strClassification);
			CreateTreeTvM(strDisplay, strClassification);

			CrtTreeZbn( strClassification);
        }

		/// <summary>
		/// Shared AfterSelect handler of both trees. For TvE it shows the node's ZUBAN and stores
		/// the parent ZUBAN in the edit box's Tag. For TvM it shows the code, keeps the node Name
		/// (a KZUBAN), and stores the parent code and the parent ZUBAN for the Up button.
		/// </summary>
		private void O_AfterSelectTvE(object sender,TreeViewEventArgs e)
		{
            if (AlneNix.TextExtensions.isNull(e)||AlneNix.TextExtensions.isNull(e.Node)||AlneNix.TextExtensions.isNull(e.Node.Tag))
            {
                return;
            }

			if(sender == TvE){//TvEのｴﾝﾄﾘｰ選択時
				EditOyaZuban.Text	= (string)e.Node.Tag;
				// At the top of the tree mmy returns the ZUBAN itself, so pressing Up there
				// rebuilds the same tree.
				EditOyaZuban.Tag	= mmy(EditOyaZuban.Text, "");
				return;
			}
			//TvMのｴﾝﾄﾘｰ選択時
			EditOyaCode.Text	= (string)e.Node.Tag;
			mSelectedKZuban		= e.Node.Name;
			EditOyaCode.Tag		= ParentCode(EditOyaCode.Text, mSelectedKZuban);
			mSelectedOyaZuban	= mmy(mSelectedKZuban, EditOyaCode.Text);
		}

		/// <summary>
		/// Rebuilds the tree whose button was pressed, starting from the value in its edit box. TvE
		/// with an empty box does nothing, because the else-if belongs to the outer if.
		/// </summary>
		private void O_BtnTvTenkai_ClickO(object sender, EventArgs e)
		{//展開
			if(sender == BtnTvETenkai){
				if(AlneNix.TextExtensions.isNotNull(EditOyaZuban.Text)){
					CrtTreeZbn(EditOyaZuban.Text);
					return;
				}
			}
			else if(AlneNix.TextExtensions.isNotNull(EditOyaCode.Text)){
				CreateTreeTvM(EditOyaCode.Text, mSelectedKZuban);
			}
		}

		/// <summary>
		/// One level up: returns the first ZUBAN that has mZuban as its KZUBAN, or mZuban unchanged
		/// when none does. Example: "C" under "B" gives "B", and top "A" gives "A".
		/// </summary>
		private string mmy(string mZuban, string odZuban="")
		{//その材番の親材番　見付からない場合はそのまま　TvE用
			string ret	= "";
			ret			= SqlHelper.GetStr("select ZUBAN from " + AlneNix.AppStartup.EPBMTbl + " where KZUBAN=" + SqlHelper.QuoteValue(mZuban));
			if(AlneNix.TextExtensions.isNull(ret)){
				ret		= mZuban;
			}
			return ret;
		}

		/// <summary>
		/// One level up over codes: returns the first CODE that has mCode as its KCODE, or mCode
		/// itself when there is none.
		/// </summary>
		private string ParentCode(string mCode, string odZuban="")
		{//そのコードの親コード　見付からない場合はそのまま　TvM用
			string ret	= "";
			ret			= SqlHelper.GetStr("select CODE from " + AlneNix.AppStartup.EPBMTbl + " where KCODE=" + SqlHelper.QuoteValue(mCode));
			if(AlneNix.TextExtensions.isNull(ret)){
				ret		= mCode;
			}
			return ret;
		}

		/// <summary>
		/// Moves a tree one level up using the parent kept in the edit box's Tag. The parent
		/// becomes the shown value, its own parent becomes the new Tag, and the tree is rebuilt
		/// from it. Example: text "C" with Tag "B" becomes text "B" with Tag mmy("B").
		/// </summary>
		private void O_BtnTvUp_Click(object sender, EventArgs e)
		{//一つ上の親から展開
			if(sender == BtnTvEUe){
				if(EditOyaZuban.Tag != null){
					string oyaZuban = (string)EditOyaZuban.Tag;
					if(AlneNix.TextExtensions.isNotNull(oyaZuban)){
						EditOyaZuban.Tag	= mmy(oyaZuban, "");
						EditOyaZuban.Text	= oyaZuban;
						CrtTreeZbn(oyaZuban);
						return;
					}
				}
			}
			else if(EditOyaCode.Tag != null){
				string oyaCode = (string)EditOyaCode.Tag;
				if(AlneNix.TextExtensions.isNotNull(oyaCode)){
					EditOyaCode.Tag		= ParentCode(oyaCode, "");
					EditOyaCode.Text	= oyaCode;
					CreateTreeTvM(oyaCode, mSelectedOyaZuban);
				}
			}
		}

		/// <summary>
		/// Toggles expand/collapse of the pressed button's tree. The button's own text, cClose or
		/// cOpen, serves as the state.
		/// </summary>
		private void O_BtnTvTenkaiTojiru_Click(object sender, EventArgs e)
		{//全て閉じる・全て開く
			if(sender == BtnTvEClose){
				if(BtnTvEClose.Text == AlneNix.AppGlobals.cClose){
					TvE.CollapseAll();
					BtnTvEClose.Text	= AlneNix.AppGlobals.cOpen;
					return;
				}
				TvE.ExpandAll();
				BtnTvEClose.Text	= AlneNix.AppGlobals.cClose;
				return;
			}
			if(BtnTvMClose.Text == AlneNix.AppGlobals.cClose){
				TvM.CollapseAll();
				BtnTvMClose.Text	= AlneNix.AppGlobals.cOpen;
				return;
			}
			TvM.ExpandAll();
			BtnTvMClose.Text	= AlneNix.AppGlobals.cClose;
		}

		/// <summary>
		/// BtnTorikomi_Click calls Switch again after a successful run.
		/// </summary>
		private void BtnHanei_Click(object sender, EventArgs e)
		{
			PnlTorikomi.Switch();
		}

		/// <summary>
		/// Imports the info text file into the structure table inside one transaction. While
		/// importing, saves mark rows 1111 and 2222. After import, rows whose KZUBAN was replaced
		/// inherit the old row's values and the old row is removed. The markers then become 1 and
		/// 2, codes are refreshed, and the trees are cleared.
		/// </summary>
		private void BtnReadInfo_Click(object sender, EventArgs e)
		{//情報テキストの読み込み
			string fileName = EditFileNameInfo.Text;
			// GetFolderFName returns the folder and leaves only the file name in fileName.
			// fileName is then reset to the full text, which is the path actually read.
			SystemSettings.ReadFolderForInfo	= UiMessages.GetFolderFName(ref fileName);
			SystemSettings.ReadFileForInfo		= fileName;
			fileName = EditFileNameInfo.Text;
			if(!UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(34075) + "\r\n" + AlneNix.MessageTranslator.TransMsg(34076) + fileName, null)){
				return;
			}
			// DoUpdateCheck is forced on during the import and restored from this copy in the
			// finally block, even on failure.
			bool orgUpdateCheck	= SystemSettings.DoUpdateCheck;
			string transName	= AlneNix.MessageTranslator.TransMsg(34077);
			try{
				SqlHelper.BeginTrans(transName, false);
				InfoTextReading = true;
				if(TextReadForm.Instance == null){
					ClickInvoker.FormCreate(TextReadForm.formType, null, Fields.fcETxtRead, false);
				}
				SystemSettings.DoUpdateCheck = true;
				string epbm = AlneNix.AppStartup.EPBMTbl;
				string zucd = AlneNix.AppStartup.ZuCdTbl;
				// The mapping argument pairs the name on the left of each colon with the column on
				// the right, so the OLD* columns can be loaded from the file.
				TextReadForm.Instance.ReadTextFile(this, epbm, fileName, true, false, "OLD CODE:OLDCODE,OLD KCODE:OLDKCODE,OLD SIYOU:OLDSIYOU,OLD SIYOUW:OLDSIYOUW,OLD SIYOUF:OLDSIYOUF,OLD SDATE:OLDSDATE,OLD EDATE:OLDEDATE", false);
				if(SystemSettings.UseSameCode){
					TextReadForm.Instance.ReadTextFile(this, zucd, fileName, true, true, "ZNAME:OYAZNAME,CO DE:CODE", false);
					TextReadForm.Instance.ReadTextFile(this, zucd, fileName, true, true, "ZUBAN:KZUBAN,ZNAME:KOZNAME", false);
					// Fills CODE and KCODE from ZUBAN and KZUBAN where CODE is empty or equals
					// ZubanHead, then does the same for CODE and NAME in the ZuCd table.
					SqlHelper.ExeSQLNoInputDate("update " + epbm + " set CODE=ZUBAN,KCODE=KZUBAN where " + SqlHelper.IsNull("CODE", false) + " or CODE=" + SqlHelper.QuoteValue(SystemSettings.ZubanHead));
					SqlHelper.ExeSQLNoInputDate("update " + zucd + " set CODE=ZUBAN,NAME=ZNAME where " + SqlHelper.IsNull("CODE", false) + " or CODE=" + SqlHelper.QuoteValue(SystemSettings.ZubanHead));
				}
				//子材番が差し替わった行の旧値を、元の行から引き継ぐ
				Func<string, string> oldRow = column => "(select " + column + " from " + epbm + " e2 where e2.ZUBAN=" + epbm + ".ZUBAN and e2.KZUBAN=" + epbm + ".OLDKZUBAN)\r\n";
				string newCode = oldRow("RTRIM(CODE)");
				// Example: rows (P, C1) and (P, C2) with OLDKZUBAN C1. Row (P, C2) takes CODE and
				// the OLD* values from (P, C1) and gets ESTATUS 2. The trailing exists keeps rows
				// whose old row is missing from having their CODE set to null.
				SqlHelper.ExeSQL("update " + epbm + " set ESTATUS=2\r\n,CODE=" + newCode + ",OLDCODE=" + oldRow("RTRIM(OLDCODE)") + ",OLDKCODE=" + oldRow("RTRIM(OLDKCODE)") + ",OLDSIYOU=" + oldRow("OLDSIYOU") + ",OLDSIYOUW=" + oldRow("OLDSIYOUW") + ",OLDSIYOUF=" + oldRow("OLDSIYOUF") + ",OLDSDATE=" + oldRow("OLDSDATE") + ",OLDEDATE=" + oldRow("OLDEDATE") + SqlHelper.SetInputDate(false) + "\r\n where ESTATUS in(1111,2222) and " + AlneNix.AppStartup.LedgerDb.NotEqOrNull("KZUBAN", "OLDKZUBAN") + " and " + SqlHelper.IsNotNull("OLDKZUBAN", false) + " and exists" + newCode);
				// Then removes the replaced rows, such as (P, C1) above. This has to come after
				// the copy, because the copy reads from them.
				SqlHelper.ExeSQL("delete from " + epbm + " where exists(select ZUBAN from " + epbm + " e2 where e2.ZUBAN=" + epbm + ".ZUBAN and " + SqlHelper.NotEqOrNull(" e2.KZUBAN", epbm + ".KZUBAN") + " and e2.OLDKZUBAN=" + epbm + ".KZUBAN)");
				// The markers are turned into real statuses only now, since the replacement step
				// above selects on 1111 and 2222.
				SqlHelper.ExeSQL("update " + epbm + " set ESTATUS=2" + SqlHelper.SetInputDate(false) + " where ESTATUS in(2222)");
				SqlHelper.ExeSQL("update " + epbm + " set ESTATUS=1" + SqlHelper.SetInputDate(false) + " where ESTATUS in(1111)");
				if(!SystemSettings.UseSameCode){
					int codeCount, kcodeCount;
					UpdateCodesFromZuCd(out codeCount, out kcodeCount);
				}
				TvE.Nodes.Clear();
				TvM.Nodes.Clear();
				TabCntMain.SelectedTab = TabMain;
				SqlHelper.EndTrans(transName);
				Redisplay(0);
				UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(53875), null, null);
			}
			catch(Exception er){
				SqlHelper.RBTransErr(transName, er);
			}
			finally{
				// The reader form is disposed and cleared after every run, so the next import
				// creates a fresh one.
				TextReadForm.Instance.Dispose();
				TextReadForm.Instance = null;
				InfoTextReading = false;
				SystemSettings.DoUpdateCheck = orgUpdateCheck;
			}
		}

		/// <summary>
		/// Imports the second text file into the ZuCd table with no column mapping. It does not set
		/// InfoTextReading, so no import markers are stamped. The sub tab is shown afterwards.
		/// </summary>
		private void BtnReadTaihi_Click(object sender, EventArgs e)
		{//退避テキストの読み込み
			string fileName = EditFileNameTaihi.Text;
			SystemSettings.ReadFolderForTaihi	= UiMessages.GetFolderFName(ref fileName);
			SystemSettings.ReadFileForTaihi		= fileName;
			fileName = EditFileNameTaihi.Text;
			if(!UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(34456) + "\r\n" + AlneNix.MessageTranslator.TransMsg(34076) + fileName, null)){
				return;
			}
			string transName	= AlneNix.MessageTranslator.TransMsg(34077);
			try{
				SqlHelper.BeginTrans(transName, false);
				if(TextReadForm.Instance == null){
					ClickInvoker.FormCreate(TextReadForm.formType, null, Fields.fcETxtRead, false);
				}
				TextReadForm.Instance.ReadTextFile(this, AlneNix.AppStartup.ZuCdTbl, fileName, true, false, "", false);
				TabCntMain.SelectedTab = TabSub;
				SqlHelper.EndTrans(transName);
				Redisplay(0);
				UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(53876), null, null);
			}
			catch(Exception er){
				SqlHelper.RBTransErr(transName, er);
			}
			finally{
				TextReadForm.Instance.Dispose();
				TextReadForm.Instance = null;
			}
		}

		/// <summary>
		/// Browses for the info file, starting in the folder split off the current text. Choosing a
		/// file stores the folder and name in settings and clicks BtnReadInfo at once, which still
		/// asks for confirmation.
		/// </summary>
		private void BtnFolderInfo_Click(object sender, EventArgs e)
		{
			string fileName = EditFileNameInfo.Text;
			// CutStrEnd returns the part before the last backslash and leaves the file name in
			// fileName, giving the dialog's start folder and name.
			string folder	= UiMessages.CutStrEnd("\\", ref fileName);
			OpenFileDialog dlg		= new OpenFileDialog();
			dlg.Title				= AlneNix.MessageTranslator.TransMsg(34078);
			dlg.Filter				= AlneNix.MessageTranslator.TransMsg(15244);
			dlg.InitialDirectory	= folder;
			dlg.FileName			= fileName;
			dlg.RestoreDirectory	= true;
			if(dlg.ShowDialog() == DialogResult.OK){
				EditFileNameInfo.Text	= dlg.FileName;
				fileName				= dlg.FileName;
				SystemSettings.ReadFolderForInfo	= UiMessages.GetFolderFName(ref fileName);
				SystemSettings.ReadFileForInfo		= fileName;
				ClickInvoker.Click(BtnReadInfo, true);
			}
		}

		/// <summary>
		/// Same flow as BtnFolderInfo_Click for the file read into the ZuCd table.
		/// </summary>
		private void BtnFolderTaihi_Click(object sender, EventArgs e)
		{
			string fileName = EditFileNameTaihi.Text;
			string folder	= UiMessages.CutStrEnd("\\", ref fileName);
			OpenFileDialog dlg		= new OpenFileDialog();
			dlg.Title				= AlneNix.MessageTranslator.TransMsg(34078);
			dlg.Filter				= AlneNix.MessageTranslator.TransMsg(15244);
			dlg.InitialDirectory	= folder;
			dlg.FileName			= fileName;
			dlg.RestoreDirectory	= true;
			if(dlg.ShowDialog() == DialogResult.OK){
				EditFileNameTaihi.Text	= dlg.FileName;
				fileName				= dlg.FileName;
				SystemSettings.ReadFolderForTaihi	= UiMessages.GetFolderFName(ref fileName);
				SystemSettings.ReadFileForTaihi		= fileName;
				ClickInvoker.Click(BtnReadTaihi, true);
			}
		}

		/// <summary>
		/// Enter only stores the typed path in the settings. Reading still needs BtnReadInfo.
		/// </summary>
		private void EditFileNameInfo_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Return){
				string fileName = EditFileNameInfo.Text;
				SystemSettings.ReadFolderForInfo	= UiMessages.GetFolderFName(ref fileName);
				SystemSettings.ReadFileForInfo		= fileName;
			}
		}

		/// <summary>
		/// Enter only stores the path for the ZuCd import; nothing is read here.
		/// </summary>
		private void EditFileNameTaihi_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Return){
				string fileName = EditFileNameTaihi.Text;
				SystemSettings.ReadFolderForTaihi	= UiMessages.GetFolderFName(ref fileName);
				SystemSettings.ReadFileForTaihi		= fileName;
			}
		}

		/// <summary>
		/// Takes the highest number after the head in both ZuCd and EPBM, adds one to each, and
		/// pads the larger result with zeros to NumberingZubanLen. Example: length 5, maxima
		/// "Z00041" and "Z00107" give 42 and 108, pads "000" and "00", result "Z00108". After an
		/// overflow it returns "".
		/// </summary>
		public string NewZuban()
		{//新規材番の採番（図番コード表と構成表の大きい方＋１）
			if(mAutoNewZuban){
				return "";
			}
			int zucdNext, epbmNext;
			string zucdNum, epbmNum;
			string zucdPad = "";
			string epbmPad = "";
			string zucdMax	= SqlHelper.GetStr("select max(ZUBAN) from " + AlneNix.AppStartup.ZuCdTbl + " where ZUBAN like " + SqlHelper.QuoteValue(mZubanHead));
			string epbmMax	= SqlHelper.GetStr("select max(ZUBAN) from " + AlneNix.AppStartup.EPBMTbl + " where ZUBAN like " + SqlHelper.QuoteValue(mZubanHead));
			// Up to CodeLen characters after the head are taken and reduced to their digits. No
			// match, or no digits, counts as 0, so the first number issued is 1.
			zucdNum	= AlneNix.TextExtensions.Substr(zucdMax, mZubanHeadL, SystemSettings.CodeLen);
			zucdNum	= UiMessages.NumOnly(zucdNum);
			if(AlneNix.TextExtensions.isNull(zucdNum)){
				zucdNum = "0";
			}
			zucdNext = UiMessages.ConvI(zucdNum) + 1;
			epbmNum	= AlneNix.TextExtensions.Substr(epbmMax, mZubanHeadL, SystemSettings.CodeLen);
			epbmNum	= UiMessages.NumOnly(epbmNum);
			if(AlneNix.TextExtensions.isNull(epbmNum)){
				epbmNum = "0";
			}
			epbmNext = UiMessages.ConvI(epbmNum) + 1;
			// The pad is NumberingZubanLen minus the digit count. When the number already has that
			// many digits or more, the loop adds no zeros.
			for(int i = 0; i < SystemSettings.NumberingZubanLen - zucdNext.ToString().Length; i++){
				zucdPad += "0";
			}
			for(int i = 0; i < SystemSettings.NumberingZubanLen - epbmNext.ToString().Length; i++){
				epbmPad += "0";
			}
			// Both pads contain only zeros, so this keeps the shorter one, which belongs to the
			// larger of the two numbers returned below by Large.
			if(UiMessages.CompareStr(zucdPad, epbmPad) > 0){
				zucdPad = epbmPad;
			}
			if(!mAutoNewZuban && AlneNix.TextExtensions.isNull(zucdPad)){
				// An empty pad with more digits than NumberingZubanLen means the width is used up.
				// Example: length 5 and maximum 99999 give 100000. The latch is set, a message is
				// shown, and "" is returned. Exactly five digits is still accepted.
				if(zucdNext.ToString().Length > SystemSettings.NumberingZubanLen || epbmNext.ToString().Length > SystemSettings.NumberingZubanLen){
					mAutoNewZuban = true;
					UiMessages.MsgS(SystemSettings.PP.NumberingZubanLen.Title + AlneNix.MessageTranslator.TransMsg(35143), null, null);
					return "";
				}
			}
			return SystemSettings.ZubanHead + zucdPad + UiMessages.Large(zucdNext, epbmNext).ToString();
		}

		/// <summary>
		/// Fills an empty ZUBAN with a new number whenever any field is validated. It always
		/// returns true, so this check never rejects input.
		/// </summary>
		public override bool? EachValidatingChk(AlneNix.DataRowEditor AllData, string FName, object FVal, ref string ErrStr)
		{
			bool ret = true;
			if(AlneNix.TextExtensions.isNull(AllData.Zuban)){
				AllData.Zuban = NewZuban();
			}
			return ret;
		}

		/// <summary>
		/// Takes the structure table into the parts, header, item and section tables in one
		/// transaction. It normalises item kinds and refuses on bad data, then inserts missing
		/// masters and new structure rows. It updates dates and branch numbers for changed rows,
		/// ends deleted rows, and copies current values into the OLD* columns. Each early exit
		/// rolls everything back.
		/// </summary>
		private void BtnTorikomi_Click(object sender, EventArgs e)
		{//構成表を部品構成・品目・ヘッダ・部門に取り込む
			int sectInsCount		= 0;
			int prtsDateCount		= 0;
			int prtsInsCount		= 0;
			int deleteDateCount		= 0;
			int oldUpdateCount		= 0;
			int headInsCount		= 0;
			int itemInsCount		= 0;
			int prtsNewEdaCount		= 0;
			string filterE			= "";
			string filter			= "";
			string msg;
			string filterStatusE	= "";
			string filterStatus		= "";
			string projOnly;
			string zubanLike		= SystemSettings.ZubanHead + "%";
			if(!UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(34079), null)){
				return;
			}
			// Taken before any change. The final OLD* update uses it to touch only rows stamped
			// during this run.
			decimal startDate = AlneNix.AppStartup.LedgerDb.TodayInputDate(false, false);
			// The current grid's WHERE clause is reused as a filter unless it is empty or contains
			// "1=2". filterStatus is a copy whose ESTATUS conditions are rewritten to the values
			// rows will have after the take-in.
			if(!MainDh.WhereActStr.Contains("1=2") && AlneNix.TextExtensions.isNotNull(MainDh.WhereActStr)){
				filterE			= " and " + MainDh.WhereActStr;
				filterStatusE	= filterE;
				//取込後の状態値に読み替える
				string[,] statusMap = {
					{"ESTATUS = 0",		"ESTATUS = 11"},
					{"ESTATUS = 1",		"ESTATUS = 11"},
					{"ESTATUS = 2",		"ESTATUS = 22"},
					{"ESTATUS = 9",		"ESTATUS = 99"},
					{"ESTATUS like 0%",	"ESTATUS = 11"},
					{"ESTATUS like 1%",	"ESTATUS = 11"},
					{"ESTATUS like 2%",	"ESTATUS = 22"},
					{"ESTATUS like 9%",	"ESTATUS = 99"},
					{"ESTATUS like %0%",	"ESTATUS = 11"},
					{"ESTATUS like %1%",	"ESTATUS = 11"},
					{"ESTATUS like %2%",	"ESTATUS = 22"},
					{"ESTATUS like %9%",	"ESTATUS = 99"},
					{"ESTATUS >= 0",	"ESTATUS in (11,22,99)"},
					{"ESTATUS >= 1",	"ESTATUS in (11,22,99)"},
					{"ESTATUS >= 2",	"ESTATUS in (22,99)"},
					{"ESTATUS >= 9",	"ESTATUS = 99"},
					{"ESTATUS <= 0",	"ESTATUS = 11"},
					{"ESTATUS <= 1",	"ESTATUS = 11"},
					{"ESTATUS <= 2",	"ESTATUS in (11,22)"},
					{"ESTATUS <= 9",	"ESTATUS in (11,22,99)"},
				};
				// Example: WHERE clause "where e.ESTATUS = 2" gives filter " and  ESTATUS = 2" and
				// filterStatus " and  ESTATUS = 22". The final step then still finds rows that
				// have moved from 2 to 22.
				for(int i = 0; i < statusMap.GetLength(0); i++){
					if(filterStatusE.Contains(statusMap[i, 0])){
						filterStatusE = AlneNix.TextExtensions.ReplaceOnce(filterStatusE, statusMap[i, 0], statusMap[i, 1], true);
					}
				}
				// The word "where" and the "e." alias are stripped so the filter can be appended
				// to statements that query the table without that alias.
				filterE			= AlneNix.TextExtensions.ReplaceOnce(filterE, "where", "", true);
				filter			= filterE.Replace("e.", "");
				filterStatusE	= AlneNix.TextExtensions.ReplaceOnce(filterStatusE, "where", "", true);
				filterStatus	= filterStatusE.Replace("e.", "");
			}
			string transName	= AlneNix.MessageTranslator.TransMsg(3820);
			// Used for the deliberate early exits. Unexpected errors go through RBTransErr in the
			// catch block instead.
			Action rollback		= () => ((AlneNix.SqlBuilder)SqlHelper).RBTrans(transName, (Exception)null);
			try{
				SqlHelper.BeginTrans(transName, false);
				string epbm	= AlneNix.AppStartup.EPBMTbl;
				string prts	= AlneNix.AppStartup.PrtsTbl;
				string head	= AlneNix.AppStartup.HeadTbl;
				string zucd	= AlneNix.AppStartup.ZuCdTbl;
				string item	= AlneNix.AppStartup.ItemTbl;
				string sect	= AlneNix.AppStartup.SectTbl;
				// Rows with ITEMKUBU 19 are excluded from every later step through these two
				// conditions.
				string notDummy		= AlneNix.AppStartup.LedgerDb.NotEqOrNull("ITEMKUBU", "19");
				string notDummyE	= AlneNix.AppStartup.LedgerDb.NotEqOrNull("e.ITEMKUBU", "19");

				//品目区分の整理（ヘッダに無い親は18）
				SqlHelper.ExeSQLNoInputDate("update " + epbm + " set ITEMKUBU=19 where (ITEMKUBU=10 or ITEMKUBU=18)" + filter);
				int count = SqlHelper.ExeSQLNoInputDate("update " + epbm + " set ITEMKUBU=18 where (ITEMKUBU=10 or ITEMKUBU=19) and not Exists(select CODE from " + head + " h where h.CODE=" + epbm + ".CODE)" + filter);
				SqlHelper.ExeSQLNoInputDate("update " + epbm + " set ITEMKUBU=10 where ITEMKUBU=19 and Exists(select CODE from " + head + " h where h.CODE=" + epbm + ".KCODE)" + filter);
				if(count > 0){
					Redisplay(1);
					UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(20424) + "\r\n" + AlneNix.MessageTranslator.TransMsg(34080) + count.ToString() + "\r\n" + AlneNix.MessageTranslator.TransMsg(20426), null, null);
					rollback();
					return;
				}
				// Rows still at 19 abort the run when CanGetWithOut19 is off. Otherwise the user
				// is asked, and a true answer from MsgDlg cancels the run as well.
				count = SqlHelper.GetInt("select count(CODE) from " + epbm + " where ITEMKUBU=19 " + filter);
				if(count > 0){
					Redisplay(1);
					if(!SystemSettings.CanGetWithOut19){
						UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(34081) + "\r\n" + AlneNix.MessageTranslator.TransMsg(20428), null, null);
						rollback();
						return;
					}
					if(UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(20429) + "\r\n" + AlneNix.MessageTranslator.TransMsg(21690) + count.ToString() + "\r\n" + AlneNix.MessageTranslator.TransMsg(34082), null)){
						rollback();
						return;
					}
				}
				// Status pairing, skipped when CBxNoPrts is checked. A status 1 row with a status
				// 9 twin (same CODE, KCODE, REV) becomes 11, and then that status 9 twin becomes
				// 99. A status 1 row whose CODE and KCODE also appear under a ZubanHead ZUBAN
				// becomes 11. The ZubanHead duplicates are then deleted. The order matters because
				// each step reads the previous one's result.
				if(!CBxNoPrts.Checked){
					SqlHelper.ExeSQL("update " + epbm + " set ESTATUS=11" + SqlHelper.SetInputDate(false) + " where " + notDummy + " and exists(select e.CODE from " + epbm + " e where " + epbm + ".CODE=e.CODE and " + epbm + ".KCODE=e.KCODE and " + epbm + ".REV=e.REV and e.ESTATUS=9) and ESTATUS=1");
					SqlHelper.ExeSQL("update " + epbm + " set ESTATUS=99" + SqlHelper.SetInputDate(false) + " where " + notDummy + " and exists(select e.CODE from " + epbm + " e where " + epbm + ".CODE=e.CODE and " + epbm + ".KCODE=e.KCODE and " + epbm + ".REV=e.REV and e.ESTATUS=11) and ESTATUS=9");
					SqlHelper.ExeSQL("update " + epbm + " set ESTATUS=11" + SqlHelper.SetInputDate(false) + " where " + notDummy + " and Exists(select e.CODE from " + epbm + " e where " + epbm + ".CODE=e.CODE and " + epbm + ".KCODE=e.KCODE and ZUBAN like " + SqlHelper.QuoteValue(zubanLike) + ") and not ZUBAN like " + SqlHelper.QuoteValue(zubanLike) + " and ESTATUS=1");
					SqlHelper.ExeSQL("delete from " + epbm + " where exists(select e.CODE from " + epbm + " e where " + epbm + ".CODE=e.CODE and " + epbm + ".KCODE=e.KCODE and not e.ZUBAN like " + SqlHelper.QuoteValue(zubanLike) + ") and ZUBAN like " + SqlHelper.QuoteValue(zubanLike));
				}
				// Each condition is true when a parts row with the same CODE, KCODE and KEDA
				// exists but differs in BUMO, REV or OPT. These three variables are reassigned
				// further down with other meanings.
				string bumoCond	= " or (exists(select p.BUMO from " + prts + " p where p.CODE=" + epbm + ".CODE and " + AlneNix.AppStartup.LedgerDb.NotEqHikaku("p.BUMO", epbm + ".BUMO") + " and p.KCODE=" + epbm + ".KCODE and p.KEDA=" + epbm + ".KEDA)) ";
				string revCond	= " or (exists(select p.REV from " + prts + " p where p.CODE=" + epbm + ".CODE and p.BUMO=" + epbm + ".BUMO and p.KCODE=" + epbm + ".KCODE and p.KEDA=" + epbm + ".KEDA and " + AlneNix.AppStartup.LedgerDb.NotEqHikaku("p.REV", epbm + ".REV") + ")) ";
				string optCond	= " or (exists(select p.OPT from " + prts + " p where p.CODE=" + epbm + ".CODE and p.BUMO=" + epbm + ".BUMO and p.KCODE=" + epbm + ".KCODE and p.KEDA=" + epbm + ".KEDA and " + AlneNix.AppStartup.LedgerDb.NotEqHikaku("p.OPT", epbm + ".OPT") + ")) ";
				string changedCond = AlneNix.AppStartup.LedgerDb.NotEqOrNull("CODE", "OLDCODE") + " or " + AlneNix.AppStartup.LedgerDb.NotEqOrNullW("KCODE", "OLDKCODE") + " or " + AlneNix.AppStartup.LedgerDb.NotEqOrNull("SIYOU", "OLDSIYOU") + " or " + AlneNix.AppStartup.LedgerDb.NotEqOrNull("SIYOUW", "OLDSIYOUW") + " or " + AlneNix.AppStartup.LedgerDb.NotEqOrNull("SIYOUF", "OLDSIYOUF") + bumoCond + revCond + optCond;
				//変更があるのに開始日・終了日が未入力
				count = SqlHelper.GetInt("select Count(ZUBAN) from " + epbm + " where " + notDummy + " and (" + changedCond + " )\r\nand ESTATUS=2 and " + SqlHelper.IsNull("SDATE", false) + " and " + SqlHelper.IsNotNull("OLDKZUBAN", false) + filter);
				count += SqlHelper.GetInt("select Count(ZUBAN) from " + epbm + " where " + notDummy + " and (" + changedCond + " or ESTATUS=9 )\r\nand " + SqlHelper.IsNull("EDATE", false) + " and " + SqlHelper.IsNotNull("OLDKZUBAN", false) + " and ESTATUS in (2,9)" + filter);
				if(count > 0){
					UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(18189), null, null);
					rollback();
					return;
				}
				// Any non-dummy row without CODE or KCODE aborts the run.
				if(0 < SqlHelper.GetInt("select count(CODE) from " + epbm + " where " + notDummy + " and (" + SqlHelper.IsNull("CODE", false) + " or " + SqlHelper.IsNull("KCODE", false) + ")")){
					UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(41896) + "\r\n" + AlneNix.MessageTranslator.TransMsg(20629), null, null);
					rollback();
					return;
				}
				// The HAVING clause returns only groups of duplicated CODE, KCODE, KEDA with
				// status 0 or 1, each with a count above 1. One such group is enough to abort.
				if(1 < SqlHelper.GetInt("select count(CODE) from " + epbm + " where " + notDummy + " group by CODE,KCODE,KEDA,ESTATUS having count(CODE)>1 and (ESTATUS=0 or ESTATUS=1)")){
					UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(18676), null, null);
					rollback();
					return;
				}
				//部門・ヘッダ・品目の追加
				sectInsCount = SqlHelper.ExeSQL("Insert into " + sect + " (BUMO" + SqlHelper.DateUserStr(false) + ") select distinct MAINBUMO" + SqlHelper.DateUserVal(false) + " from " + zucd + " z," + epbm + " e where not Exists(select BUMO from " + sect + " where BUMO=z.MAINBUMO) and " + AlneNix.AppStartup.LedgerDb.NotInOrNull("MAINBUMO", SqlHelper.QuoteValue(SystemSettings.DefaultAllBumo) + "," + SqlHelper.QuoteValue(SystemSettings.DefaultBumo) + "," + SqlHelper.QuoteValue(SystemSettings.DefProjBumo) + "," + SqlHelper.QuoteValue(SystemSettings.DefProjVendor) + "," + SqlHelper.QuoteValue(SystemSettings.DefProjHokan)) + " and (e.ESTATUS<>8)");
				projOnly = SystemSettings.DefaultProjOnly.ToString();
				// Adds header rows for ZuCd codes used as CODE or KCODE of a non-dummy row. Codes
				// already present, codes starting with ZubanHead and empty codes are skipped.
				// PROJONLY comes from the DefaultProjOnly setting.
				headInsCount = SqlHelper.ExeSQL_for_InsertWithUserSql("Insert into " + head + " (CODE,NAME,MAINBUMO,PROJONLY" + SqlHelper.DateUserStr(false) + ") select distinct z.CODE,z.NAME,z.MAINBUMO," + projOnly + SqlHelper.DateUserVal(false) + " from " + zucd + " z," + epbm + " e where " + notDummy + " and (z.CODE=e.CODE or z.CODE=e.KCODE) and not Exists(select CODE from " + head + " where CODE=z.CODE) and not z.CODE like " + SqlHelper.QuoteValue(zubanLike) + " and " + SqlHelper.IsNotNull("z.CODE", false) + filterE + " and e.ESTATUS<>8", true);
				// First item insert: only codes whose MAINBUMO is in the section table. VENDOR is
				// DefaultBumo when the section's GKU is 2 and MAINBUMO otherwise. The second
				// insert then adds the remaining codes without a vendor.
				itemInsCount = SqlHelper.ExeSQL_for_InsertWithUserSql("Insert into " + item + " (CODE,BUMO,VENDOR" + SqlHelper.DateUserStr(false) + ") select distinct z.CODE,z.MAINBUMO," + SqlHelper.SQL.Case("s.GKU", new List<string>(){"When 2 Then " + SqlHelper.QuoteValue(SystemSettings.DefaultBumo)}, "else z.MAINBUMO end") + SqlHelper.DateUserVal(false) + " from " + zucd + " z," + epbm + " e," + sect + " s where " + notDummy + " and (z.MAINBUMO=s.BUMO) and (z.CODE=e.CODE or z.CODE=e.KCODE) and not Exists(select CODE from " + item + " where CODE=z.CODE) and not z.CODE like " + SqlHelper.QuoteValue(zubanLike) + " and " + SqlHelper.IsNotNull("z.CODE", false) + filterE + " and e.ESTATUS<>8", true);
				itemInsCount += SqlHelper.ExeSQL_for_InsertWithUserSql("Insert into " + item + " (CODE,BUMO" + SqlHelper.DateUserStr(false) + ") select distinct z.CODE,z.MAINBUMO" + SqlHelper.DateUserVal(false) + " from " + zucd + " z," + epbm + " e where " + notDummy + " and (z.CODE=e.CODE or z.CODE=e.KCODE) and not Exists(select CODE from " + item + " where CODE=z.CODE) and not z.CODE like " + SqlHelper.QuoteValue(zubanLike) + " and " + SqlHelper.IsNotNull("z.CODE", false) + filterE + " and e.ESTATUS<>8", true);

				// Selects rows that have no parts row for their CODE, KCODE and KEDA and whose
				// CODE does not start with ZubanHead.
				string notInPrts = " and not Exists(select CODE from " + prts + " where CODE=" + epbm + ".CODE and KCODE=" + epbm + ".KCODE and KEDA=" + epbm + ".KEDA) and not CODE like " + SqlHelper.QuoteValue(zubanLike);
				if(!CBxNoPrts.Checked){
					//新規構成の追加
					SqlHelper.ExeSQL("update " + epbm + " set ESTATUS=111 " + SqlHelper.SetInputDate(false) + " where " + notDummy + notInPrts + " and (ESTATUS=0 or ESTATUS=1) " + filter);
					prtsInsCount = SqlHelper.ExeSQL_for_InsertWithUserSql("insert into " + prts + " (CODE,REV,KCODE,KEDA,BUMO,OPT,SIYOU,SIYOUW,SIYOUF,SDATE,EDATE,NOTE" + SqlHelper.DateUserStr(false) + ") \r\nselect CODE,REV,KCODE,KEDA," + SqlHelper.SQL.NullFuncDef("BUMO", SystemSettings.DefaultAllBumo) + ",OPT,SIYOU,SIYOUW,SIYOUF," + SqlHelper.SQL.NullFuncDef("SDATE", "000000011") + "," + SqlHelper.SQL.NullFuncDef("EDATE", "999999991") + ",NOTE" + SqlHelper.DateUserVal(false) + " from " + epbm + " where " + notDummy + notInPrts + " and " + SqlHelper.IsNotNull("CODE", false) + " and ESTATUS=111 ", true);
					SqlHelper.ExeSQL("update " + epbm + " set ESTATUS=11" + SqlHelper.SetInputDate(false) + " where " + notDummy + " and ESTATUS=111");
					// Changed rows (status 2) that are new to the parts table are inserted with
					// their start date only. They keep the 222 tag until it is converted after the
					// date updates below.
					SqlHelper.ExeSQL("update " + epbm + " set ESTATUS=222 " + SqlHelper.SetInputDate(false) + " where " + notDummy + notInPrts + " and ESTATUS=2 " + filter);
					prtsInsCount += SqlHelper.ExeSQL_for_InsertWithUserSql("insert into " + prts + " (CODE,REV,KCODE,KEDA,BUMO,OPT,SIYOU,SIYOUW,SIYOUF,SDATE,NOTE" + SqlHelper.DateUserStr(false) + ") \r\nselect CODE,REV,KCODE,KEDA," + SqlHelper.SQL.NullFuncDef("BUMO", SystemSettings.DefaultAllBumo) + ",OPT,SIYOU,SIYOUW,SIYOUF,SDATE,NOTE" + SqlHelper.DateUserVal(false) + " from " + epbm + " where " + notDummy + notInPrts + " and " + SqlHelper.IsNotNull("CODE", false) + " and ESTATUS=222 ", true);
				}
				if(!CBxNoPrts.Checked){
					//変更された構成の日付更新
					string kcodeChangedEdate	= " (select EDATE from " + epbm + " e where " + notDummyE + " and e.CODE=e.OLDCODE and " + AlneNix.AppStartup.LedgerDb.NotEqOrNull("e.KCODE", "e.OLDKCODE") + " and " + SqlHelper.IsNotNull("e.EDATE", false) + " and e.OLDCODE=" + prts + ".CODE and e.OLDKCODE=" + prts + ".KCODE and e.KEDA=" + prts + ".KEDA)";
					string codeChangedEdate		= " (select EDATE from " + epbm + " e where " + notDummyE + " and " + AlneNix.AppStartup.LedgerDb.NotEqOrNull("e.CODE", "e.OLDCODE") + "  and e.KCODE=e.OLDKCODE and " + SqlHelper.IsNotNull("e.EDATE", false) + " and e.OLDCODE=" + prts + ".CODE and e.OLDKCODE=" + prts + ".KCODE and e.KEDA=" + prts + ".KEDA)";
					string sameRowTail			= " and e.CODE=" + prts + ".CODE and e.KCODE=" + prts + ".KCODE and e.KEDA=" + prts + ".KEDA and CODE=OLDCODE and KCODE=OLDKCODE and SIYOU=OLDSIYOU and SIYOUW=OLDSIYOUW and SIYOUF=OLDSIYOUF and e.BUMO=" + prts + ".BUMO and e.REV=" + prts + ".REV and e.OPT=" + prts + ".OPT and ESTATUS=222)";
					string sdateWhere			= notDummyE + "  and " + AlneNix.AppStartup.LedgerDb.NotEqOrNull("e.SDATE", "e.OLDSDATE") + sameRowTail;
					string edateWhere			= notDummyE + "  and " + AlneNix.AppStartup.LedgerDb.NotEqOrNull("e.EDATE", "e.OLDEDATE") + sameRowTail;
					string sdateChanged			= " (select SDATE from " + epbm + " e where " + sdateWhere;
					string edateChanged			= " (select EDATE from " + epbm + " e where " + edateWhere;
					// When only KCODE changed on a row with an end date, the parts row of the old
					// CODE, KCODE and KEDA takes that end date. The next statement does the same
					// when only CODE changed, with a different fallback value.
					prtsDateCount = SqlHelper.ExeSQL("update " + prts + " set EDATE=" + SqlHelper.SQL.Case("", new AlneNix.WhenThenPair(SqlHelper.IsNotNull(kcodeChangedEdate, false), kcodeChangedEdate), SqlHelper.MojiIns_Cast("999999991")) + SqlHelper.SetInputDate(false) + "\r\n where Exists(select KCODE from " + epbm + " e where " + notDummyE + "  and e.CODE=e.OLDCODE and " + AlneNix.AppStartup.LedgerDb.NotEqOrNull("e.KCODE", "e.OLDKCODE") + " and " + SqlHelper.IsNotNull("e.EDATE", false) + " and e.OLDCODE=" + prts + ".CODE and e.OLDKCODE=" + prts + ".KCODE and e.KEDA=" + prts + ".KEDA)");
					prtsDateCount += SqlHelper.ExeSQL("update " + prts + " set EDATE=" + SqlHelper.SQL.Case("", new AlneNix.WhenThenPair(SqlHelper.IsNotNull(codeChangedEdate, false), codeChangedEdate), SqlHelper.MojiIns_Cast("000000011")) + SqlHelper.SetInputDate(false) + "\r\n where Exists(select CODE  from " + epbm + " e where " + notDummyE + " and " + AlneNix.AppStartup.LedgerDb.NotEqOrNull("e.CODE", "e.OLDCODE") + "  and e.KCODE=e.OLDKCODE and " + SqlHelper.IsNotNull("e.EDATE", false) + " and e.OLDCODE=" + prts + ".CODE and e.OLDKCODE=" + prts + ".KCODE and e.KEDA=" + prts + ".KEDA)");
					// Rows where only dates changed and whose parts row matches on every key,
					// BUMO, REV and OPT are tagged 222. The next two statements copy their new
					// SDATE and EDATE into the parts table.
					SqlHelper.ExeSQL("update " + epbm + " set ESTATUS=222" + SqlHelper.SetInputDate(false) + " where " + notDummy + " and Exists(select CODE from " + prts + " p where p.CODE=" + epbm + ".CODE and p.KCODE=" + epbm + ".KCODE and p.KEDA=" + epbm + ".KEDA and p.BUMO=" + epbm + ".BUMO and p.REV=" + epbm + ".REV and p.OPT=" + epbm + ".OPT) and (" + AlneNix.AppStartup.LedgerDb.NotEqOrNull("SDATE", "OLDSDATE") + " or " + AlneNix.AppStartup.LedgerDb.NotEqOrNull("EDATE", "OLDEDATE") + ") and CODE=OLDCODE and KCODE=OLDKCODE and SIYOU=OLDSIYOU and SIYOUW=OLDSIYOUW and SIYOUF=OLDSIYOUF and ESTATUS=2 " + filter);
					prtsDateCount += SqlHelper.ExeSQL("update " + prts + " set SDATE=" + SqlHelper.SQL.Case("", new AlneNix.WhenThenPair(SqlHelper.SQL.IsNotNull(sdateChanged, false), sdateChanged), SqlHelper.MojiIns_Cast("000000011")) + SqlHelper.SetInputDate(false) + "\r\n where Exists(select SDATE from " + epbm + " e where " + sdateWhere);
					prtsDateCount += SqlHelper.ExeSQL("update " + prts + " set EDATE=" + SqlHelper.SQL.Case("", new AlneNix.WhenThenPair(SqlHelper.SQL.IsNotNull(edateChanged, false), edateChanged), SqlHelper.MojiIns_Cast("999999991")) + SqlHelper.SetInputDate(false) + "\r\n where Exists(select EDATE from " + epbm + " e where " + edateWhere);
					SqlHelper.ExeSQL("update " + epbm + " set ESTATUS=22" + SqlHelper.SetInputDate(false) + " where " + notDummy + " and ESTATUS=222 " + filter);

					//使用数等が変わった構成は枝番を上げて追加
					string siyouChanged = AlneNix.AppStartup.LedgerDb.NotEqOrNull("SIYOU", "OLDSIYOU") + " or " + AlneNix.AppStartup.LedgerDb.NotEqOrNull("SIYOUW", "OLDSIYOUW") + " or " + AlneNix.AppStartup.LedgerDb.NotEqOrNull("SIYOUF", "OLDSIYOUF");
					// A row whose quantities, BUMO, REV or OPT changed gets a new branch number,
					// one above the highest KEDA in the parts table for its CODE and KCODE.
					// Example: existing KEDA 1 and 2 give 3. The row is tagged 222.
					count = SqlHelper.ExeSQL("update " + epbm + " set KEDA=(select max(KEDA)+1 from " + prts + " p where p.CODE=" + epbm + ".CODE and p.KCODE=" + epbm + ".KCODE),ESTATUS=222" + SqlHelper.SetInputDate(false) + " where " + notDummy + " and (" + siyouChanged + bumoCond + revCond + optCond + ") and ESTATUS=2 and CODE=OLDCODE and KCODE=OLDKCODE and  Exists(select CODE from " + prts + " where CODE=" + epbm + ".CODE and KCODE=" + epbm + ".KCODE and KEDA=" + epbm + ".KEDA) and not CODE like " + SqlHelper.QuoteValue(zubanLike) + " and " + AlneNix.AppStartup.LedgerDb.NotEqOrNull("KCODE", SqlHelper.QuoteValue(SystemSettings.ZubanHead)) + filter);
					// Redefined for the insert below. Each condition is now true when no parts row
					// matches the row's BUMO, REV or OPT under its CODE, KCODE and KEDA, which is
					// the case for a freshly numbered branch.
					bumoCond	= " or (not exists(select p.BUMO from " + prts + " p where p.CODE=e.CODE and p.BUMO=e.BUMO and p.KCODE=e.KCODE and p.KEDA=e.KEDA)) ";
					revCond		= " or (not exists(select p.REV from " + prts + " p where p.CODE=e.CODE and p.BUMO=e.BUMO and p.KCODE=e.KCODE and p.KEDA=e.KEDA and p.REV=e.REV)) ";
					optCond		= " or (not exists(select p.OPT from " + prts + " p where p.CODE=e.CODE and p.BUMO=e.BUMO and p.KCODE=e.KCODE and p.KEDA=e.KEDA and p.OPT=e.OPT)) ";
					prtsNewEdaCount = SqlHelper.ExeSQL("insert into " + prts + " (CODE,REV,KCODE,KEDA,BUMO,OPT,SIYOU,SIYOUW,SIYOUF,SDATE,NOTE" + SqlHelper.DateUserStr(false) + ") \r\nselect CODE,REV,KCODE,KEDA," + SqlHelper.SQL.NullFuncDef("BUMO", SystemSettings.DefaultAllBumo) + ",OPT,SIYOU,SIYOUW,SIYOUF,SDATE,NOTE" + SqlHelper.DateUserVal(false) + " from " + epbm + " e  where " + notDummy + " and (" + siyouChanged + bumoCond + revCond + optCond + ") and ESTATUS=222 and  not Exists(select CODE from " + prts + " where CODE=e.CODE and KCODE=e.KCODE and KEDA=e.KEDA) and not CODE like " + SqlHelper.QuoteValue(zubanLike) + " and " + AlneNix.AppStartup.LedgerDb.NotEqOrNull("KCODE", SqlHelper.QuoteValue(SystemSettings.ZubanHead)) + " and " + SqlHelper.IsNotNull("CODE", false) + " and " + SqlHelper.IsNotNull("KCODE", false));
					// The number of renumbered rows is compared with the number inserted. A
					// mismatch is reported only in develop or debug mode and does not stop the
					// run.
					if(count != prtsNewEdaCount){
						if(SystemSettings.DevelopMode || SystemSettings.DebugMode){
							UiMessages.MsgS("c<>psi", null, null);
						}
					}
					bumoCond	= " or (exists(select p.BUMO from " + prts + " p where p.CODE=e.CODE and p.BUMO=e.BUMO and p.KCODE=e.KCODE and p.KEDA=e.KEDA)) ";
					revCond		= " or (exists(select p.REV from " + prts + " p where p.CODE=e.CODE and p.BUMO=e.BUMO and p.KCODE=e.KCODE and p.KEDA=e.KEDA and p.REV=e.REV)) ";
					optCond		= " or (exists(select p.OPT from " + prts + " p where p.CODE=e.CODE and p.BUMO=e.BUMO and p.KCODE=e.KCODE and p.KEDA=e.KEDA and p.OPT=e.OPT)) ";
					//旧枝番の終了日を新枝番の構成から設定
					string prevEdaWhere = notDummyE + "  and e.CODE=" + prts + ".CODE and e.KCODE=" + prts + ".KCODE and e.KEDA=" + prts + ".KEDA+1 and e.OLDSIYOU=" + prts + ".SIYOU and  e.OLDSIYOUW=" + prts + ".SIYOUW and  e.OLDSIYOUF=" + prts + ".SIYOUF and not e.CODE like " + SqlHelper.QuoteValue(zubanLike) + " and (" + AlneNix.AppStartup.LedgerDb.NotEqOrNull("e.SIYOU", "e.OLDSIYOU") + " or " + AlneNix.AppStartup.LedgerDb.NotEqOrNull("e.SIYOUW", "e.OLDSIYOUW") + " or " + AlneNix.AppStartup.LedgerDb.NotEqOrNull("e.SIYOUF", "e.OLDSIYOUF") + bumoCond + revCond + optCond + ") and e.ESTATUS=222)";
					count = SqlHelper.ExeSQL("update " + prts + " set EDATE=(select e.EDATE from " + epbm + " e where " + prevEdaWhere + SqlHelper.SetInputDate(false) + " where Exists(select e.EDATE from " + epbm + " e where " + prevEdaWhere);
					SqlHelper.ExeSQL("update " + epbm + " set ESTATUS=22" + SqlHelper.SetInputDate(false) + " where " + notDummy + " and ESTATUS=222");
				}
				if(!CBxNoPrts.Checked){
					//削除された構成の終了日
					deleteDateCount = SqlHelper.ExeSQL("update " + prts + " set EDATE=(select EDATE from " + epbm + " where ESTATUS=9 and CODE=" + prts + ".CODE and KCODE=" + prts + ".KCODE and KEDA=" + prts + ".KEDA and " + SqlHelper.IsNotNull("EDATE", false) + ")" + SqlHelper.SetInputDate(false) + "\r\n where Exists(select EDATE from " + epbm + " where ESTATUS=9 and CODE=" + prts + ".CODE and KCODE=" + prts + ".KCODE and KEDA=" + prts + ".KEDA and " + SqlHelper.IsNotNull("EDATE", false) + ")");
					SqlHelper.ExeSQL("update " + epbm + " set ESTATUS=99" + SqlHelper.SetInputDate(false) + " where " + notDummy + " and Exists(select CODE from " + prts + " where ESTATUS=9  and CODE=" + epbm + ".CODE and KCODE=" + epbm + ".KCODE and KEDA=" + epbm + ".KEDA and " + SqlHelper.IsNotNull("EDATE", false) + ")");
				}
				//旧値を現在値に揃える
				oldUpdateCount = SqlHelper.ExeSQL("update " + epbm + " set OLDKZUBAN=KZUBAN,OLDCODE=CODE,OLDKCODE=KCODE,OLDSIYOU=SIYOU,OLDSIYOUW=SIYOUW,OLDSIYOUF=SIYOUF,OLDSDATE=SDATE,OLDEDATE=EDATE" + SqlHelper.SetInputDate(false) + "where ESTATUS in (11,22,99) and INPUTDATE>=" + startDate.ToString() + " and " + notDummy + " and (" + AlneNix.AppStartup.LedgerDb.NotEqOrNull("OLDKZUBAN", "KZUBAN") + " or " + AlneNix.AppStartup.LedgerDb.NotEqOrNull("OLDCODE", "CODE") + " or " + AlneNix.AppStartup.LedgerDb.NotEqOrNull("OLDKCODE", "KCODE") + " or " + AlneNix.AppStartup.LedgerDb.NotEqOrNull("OLDSIYOU", "SIYOU") + " or " + AlneNix.AppStartup.LedgerDb.NotEqOrNull("OLDSIYOUW", "SIYOUW") + " or " + AlneNix.AppStartup.LedgerDb.NotEqOrNull("OLDSIYOUF", "SIYOUF") + " or " + AlneNix.AppStartup.LedgerDb.NotEqHikaku("OLDSDATE", "SDATE") + " or " + AlneNix.AppStartup.LedgerDb.NotEqHikaku("OLDEDATE", "EDATE") + " or" + SqlHelper.IsNull("OLDKZUBAN", false) + " or " + SqlHelper.IsNull("OLDCODE", false) + " or " + SqlHelper.IsNull("OLDKCODE", false) + ")" + filterStatus);
				// The transaction is committed before the summary is shown and logged, so a
				// failure while displaying does not undo the take-in.
				SqlHelper.EndTrans(transName);
				Redisplay(1);
				msg = AlneNix.AppGlobals.EndMsg + "\r\n\r\n" +
					AlneNix.MessageTranslator.TransMsg(42914) + " = " + sectInsCount.ToString() + "\r\n" +
					AlneNix.MessageTranslator.TransMsg(42915) + " = " + headInsCount.ToString() + "\r\n" +
					AlneNix.MessageTranslator.TransMsg(42916) + " = " + itemInsCount.ToString() + "\r\n" +
					AlneNix.MessageTranslator.TransMsg(42917) + " = " + prtsInsCount.ToString() + "\r\n" +
					AlneNix.MessageTranslator.TransMsg(42918) + " = " + prtsDateCount.ToString() + "\r\n" +
					AlneNix.MessageTranslator.TransMsg(42919) + " = " + prtsNewEdaCount.ToString() + "\r\n" +
					AlneNix.MessageTranslator.TransMsg(42920) + " = " + deleteDateCount.ToString() + "\r\n" +
					AlneNix.MessageTranslator.TransMsg(42921) + " = " + oldUpdateCount.ToString();
				UiMessages.MsgS(msg, null, null);
				AlneNix.AppStartup.Log.Write(1, msg, true);
				PnlTorikomi.Switch();
			}
			catch(Exception er){
				SqlHelper.RBTransErr(transName, er);
			}
		}

		/// <summary>
		/// Refreshes CODE and KCODE from the ZuCd table by matching ZUBAN and KZUBAN respectively,
		/// trimming trailing blanks. The affected row counts are returned through the out
		/// parameters. Which rows are touched is decided entirely by each statement's WHERE clause.
		/// </summary>
		private void UpdateCodesFromZuCd(out int codeCount, out int kcodeCount)
		{//図番コード表のコードを構成表に反映
			string epbm	= AlneNix.AppStartup.EPBMTbl;
			string zucd	= AlneNix.AppStartup.ZuCdTbl;
			codeCount	= SqlHelper.ExeSQL("update " + epbm + " set  CODE=(select RTRIM(CODE) from " + zucd + " z where z.ZUBAN=" + epbm + ".ZUBAN)" + SqlHelper.SetInputDate(false) + " where ZUBAN=CODE and " + AlneNix.AppStartup.LedgerDb.NotEqOrNull("CODE", "(select CODE from " + zucd + " z where z.ZUBAN=" + epbm + ".ZUBAN)") + " or " + SqlHelper.IsNull("CODE", false));
			kcodeCount	= SqlHelper.ExeSQL("update " + epbm + " set KCODE=(select RTRIM(CODE) from " + zucd + " z where z.ZUBAN=" + epbm + ".KZUBAN)" + SqlHelper.SetInputDate(false) + " where KZUBAN=KCODE or KCODE=OLDKZUBAN or exists(select KZUBAN from " + zucd + " where ZUBAN=" + epbm + ".OLDKZUBAN and CODE=" + epbm + ".OLDKCODE) and " + AlneNix.AppStartup.LedgerDb.NotEqOrNull("KZUBAN", "OLDKZUBAN") + " and " + AlneNix.AppStartup.LedgerDb.NotEqOrNull("KCODE", "(select CODE from " + zucd + " z where z.ZUBAN=" + epbm + ".KZUBAN)") + " or " + SqlHelper.IsNull("KCODE", false));
		}

		/// <summary>
		/// Runs UpdateCodesFromZuCd on request and reports and logs both counts. This handler does
		/// not open a transaction.
		/// </summary>
		private void BtnZuCd2EPBM_Click(object sender, EventArgs e)
		{
			if(UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(18405), null)){
				string msg;
				int codeCount, kcodeCount;
				UpdateCodesFromZuCd(out codeCount, out kcodeCount);
				msg = AlneNix.MessageTranslator.TransMsg(18406) + "\t\t" + codeCount.ToString() + AlneNix.MessageTranslator.TransMsg(385) + "\r\n" + AlneNix.MessageTranslator.TransMsg(18407) + "\t\t" + kcodeCount.ToString() + AlneNix.MessageTranslator.TransMsg(385) + "\r\n" + AlneNix.MessageTranslator.TransMsg(18192);
				UiMessages.MsgS(msg, null, null);
				AlneNix.AppStartup.Log.Write(1, msg, true);
				Redisplay(1);
			}
		}

		/// <summary>
		/// Returns the first ZubanHead-length characters. Example: head "Z" and "Z0012" give "Z".
		/// </summary>
		public string SentouZ(string dZuban)
		{//材番の先頭文字
			return AlneNix.TextExtensions.Substr(dZuban, 0, SystemSettings.ZubanHead.Length);
		}

		/// <summary>
		/// Adds ZuCd records for structure rows whose code and ZUBAN are both missing there: first
		/// for parents (ZUBAN, CODE), then for children (KZUBAN, KCODE). The grid's filter is
		/// applied to both queries.
		/// </summary>
		private void BtnEPBMToZuCd_Click(object sender, EventArgs e)
		{//構成表にある材番を図番コード表に追加
			int addCount;
			string zuban;
			string filter = "";
			string msg;
			// rec is cleared once and reused for every insert. Only ZUBAN, CODE and, with the Proj
			// option, MAINBUMO are set for each record.
			AlneNix.DrawingCodeRecord rec = default(AlneNix.DrawingCodeRecord);
			if(UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(18408), null)){
				string epbm	= AlneNix.AppStartup.EPBMTbl;
				string zucd	= AlneNix.AppStartup.ZuCdTbl;
				var q1		= new AlneNix.EpbmTable();
				var zc		= new AlneNix.ZuCdTable();
				zc.Open();
				if(!MainDh.WhereActStr.Contains("1=2") && AlneNix.TextExtensions.isNotNull(MainDh.WhereActStr)){
					filter = " and " + MainDh.WhereActStr;
					filter = AlneNix.TextExtensions.ReplaceOnce(filter, "where", "", true);
				}
				rec.Clear();
				addCount = 0;
				if(q1.GetSQL("select ZUBAN,CODE from " + epbm + " e where not Exists(select CODE from " + zucd + " where CODE=e.CODE) and not Exists(select CODE from " + zucd + " where ZUBAN=e.ZUBAN)" + filter, false, null)){
					do{
						// Checked again for each row, because an earlier row of the same query may
						// already have inserted this ZUBAN.
						if(!zc.GetSQLw("select * from " + zucd + " where ZUBAN=" + SqlHelper.QuoteValue(q1.Zuban))){
							rec.Zuban	= q1.Zuban;
							rec.Code	= q1.Code;
							if(AlneNix.AppStartup.Opt.Proj){
								rec.MainBumo = SystemSettings.DefProjBumo;
							}
							zc.Insert(rec);
							addCount++;
						}
					}while(q1.Next());
				}
				if(q1.GetSQL("select ZUBAN,KZUBAN,ZREV,KCODE,ESTATUS from " + epbm + " e where not Exists(select CODE from " + zucd + " where CODE=e.KCODE) and not Exists(select CODE from " + zucd + " where ZUBAN=e.KZUBAN)" + filter, false, null)){
					do{
						// A child whose KZUBAN starts with ZubanHead has its KZUBAN overwritten
						// with the row's ZUBAN, and the ZuCd record is made for that ZUBAN. The
						// status in the WHERE clause pins the exact row.
						if(SentouZ(q1.KZuban) == SystemSettings.ZubanHead){
							zuban = q1.Zuban;
							if(SqlHelper.ExeSQL("update " + epbm + " set KZUBAN=ZUBAN" + SqlHelper.SetInputDate(false) + " where ZUBAN=" + SqlHelper.QuoteValue(q1.Zuban) + " and KZUBAN=" + SqlHelper.QuoteValue(q1.KZuban) + " and ZREV=" + SqlHelper.QuoteValue(q1.DrawingRevision) + " and ESTATUS=" + q1.EStatus.ToString()) == 0){
								UiMessages.MsgS("Can Not update", null, null);
							}
						}
						else{
							zuban = q1.KZuban;
						}
						if(!zc.GetSQLw("select * from " + zucd + " where ZUBAN=" + SqlHelper.QuoteValue(zuban))){
							rec.Zuban	= zuban;
							rec.Code	= q1.KCode;
							if(AlneNix.AppStartup.Opt.Proj){
								rec.MainBumo = SystemSettings.DefProjBumo;
							}
							zc.Insert(rec);
							addCount++;
						}
					}while(q1.Next());
				}
				q1.Free();
				zc.Free();
				msg = AlneNix.MessageTranslator.TransMsg(34457) + "\t\t" + addCount.ToString() + AlneNix.MessageTranslator.TransMsg(385) + "\r\n" + AlneNix.MessageTranslator.TransMsg(18196);
				UiMessages.MsgS(msg, null, null);
				AlneNix.AppStartup.Log.Write(1, msg, true);
				SaiHyoujiSub(1);
			}
		}
		
		/// <summary>
		/// A BtnV click is ignored unless at least one of the other MacroButtons in the bar is
		/// checked. Otherwise the button states are handed to MentBtnsChecked and the data is
		/// redisplayed.
		/// </summary>
		public virtual void On_BtnSentaku_Click(object sender,EventArgs e){
			bool bChecked=false;
			if (sender==BarSentaku.BtnV) {
				foreach(ToolStripItem btn in BarSentaku.Items){
					if((btn is MacroButton) && btn!=BarSentaku.BtnV && ((MacroButton)btn).Checked){
						bChecked=true;
						break;
					}
				}
				if(!bChecked)return;
			}
			MentBtnsChecked(sender,((MacroButton)sender).Checked,true);
			
			Redisplay(0);
		}

		/// <summary>
		/// Shared by the six filter buttons. It passes the button and its Checked state with
		/// OnClick set, then redisplays so that MakeFilter reads the new states.
		/// </summary>
		private void OnBtnSentakuClick(object sender, System.EventArgs e){
			MacroButton Sndr=null;
			bool Checked=false;
			bool OnClick=false;
			if(sender is MacroButton){
				Sndr=(MacroButton)sender;
				Checked=Sndr.Checked;
				OnClick=true;
			}
			MentBtnsChecked(Sndr,Checked ,OnClick);
			
			Redisplay(0);
		}

        /// <summary>
        /// Records the six states after the base class. The clicked button is flipped before the
        /// snapshot and flipped back after it, so the stored value for that button is the opposite
        /// of its state at the time of the call.
        /// </summary>
        public override void SetOrgBtnsChecked(DataHouseControl dh,object btn,bool OnClick)
        {
	        base.SetOrgBtnsChecked(dh, btn, OnClick);
	        if(OnClick && btn is MacroButton){
        		((MacroButton)btn).Checked = !((MacroButton)btn).Checked;
        	}
			OrgBtnKZubanChecked	= BtnKZuban.Checked	;
			OrgBtnCodeChecked	= BtnCode.Checked	;
			OrgBtnKCodeChecked	= BtnKCode.Checked	;
			OrgBtnSiyouChecked	= BtnSiyou.Checked	;
			OrgBtnDateChecked	= BtnDate.Checked	;
			OrgBtnDeleteChecked	= BtnDelete.Checked	;
	        if(OnClick && btn is MacroButton){
        		((MacroButton)btn).Checked = !((MacroButton)btn).Checked;
        	}
	    }

	    /// <summary>
	    /// Restores the six filter buttons from the snapshot taken in SetOrgBtnsChecked, after the
	    /// base class has restored its own.
	    /// </summary>
	    public override void ReSetBtnsChecked()
        {
	        base.ReSetBtnsChecked();
			BtnKZuban.Checked	= OrgBtnKZubanChecked	;
			BtnCode.Checked		= OrgBtnCodeChecked		;
			BtnKCode.Checked	= OrgBtnKCodeChecked	;
			BtnSiyou.Checked	= OrgBtnSiyouChecked	;
			BtnDate.Checked		= OrgBtnDateChecked		;
			BtnDelete.Checked	= OrgBtnDeleteChecked	;
	    }

		/// <summary>
		/// With no data house given, the active one is used. After the base logic, pressing that
		/// house's BtnAll or BtnDo, or passing a string containing "LinkSQL", clears all six filter
		/// buttons so their conditions drop out of MakeFilter.
		/// </summary>
		override public void MentBtnsChecked(object obj,bool SelectChecked,bool OnClick ,DataHouseControl MyDh=null){
            DataHouseControl dhMy;
            
            if (AlneNix.TextExtensions.isNull(MyDh))
                dhMy = ActiveDh;
            else
                dhMy = MyDh;
            base.MentBtnsChecked(obj ,SelectChecked ,OnClick ,dhMy);
			MacroButton Sndr=null;
			if(obj is MacroButton){
				Sndr=(MacroButton)obj;
			}
			bool bLink=false;
			if(obj is string && UiMessages.ConvS(obj,false).Contains("LinkSQL")){
				bLink=true;
			}
			if((Sndr == dhMy.BtnAll || Sndr == dhMy.BtnDo) || bLink){
				BtnKZuban.Checked	= false;
				BtnCode.Checked		= false;
				BtnKCode.Checked	= false;
				BtnSiyou.Checked	= false;
				BtnDate.Checked		= false;
				BtnDelete.Checked	= false;
			}
		}
}
}
