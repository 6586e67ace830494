/*
 * Maintains application users, their group and their roles, and also hosts the group master on the
 * main tab. Each user is spread over three rows of AppStartup.MngeTbl, all keyed by USERID,
 * SECTION, ENTRY and CKEY: a USERS row holding the encrypted password, a GROUPS/MYGROUPID row and
 * a ROLES/MYROLENAME row. ReloadUserGrid joins and flattens these into slct, which GridUser shows
 * through bSrcUser. Row validation, key presses and the navigator buttons all end in SaveUser or
 * DelegetChg, which write the rows back inside cmn transactions. The Mada and btnFlg fields are
 * shared by every handler: Mada mutes validation while code edits the grid, and btnFlg marks a
 * user edit that still needs saving.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Text;
using System.Reflection;
using System.Diagnostics;

using AlneNix;
using Forms = System.Windows.Forms;

namespace OrderEntry {
	/// <summary>
	/// The main tab (MainDh) edits group rows through the EachValidatingChk and
	/// EachCheckUpdateRecord overrides, while TabSub holds GridUser, bound to slct. Both views work
	/// on the same management table.
	/// </summary>
	public class UserAdminForm : DataEntryForm {
		#region マスメン共用フィールドメソッド
		/// <summary>
		/// 型情報，ビジネスロジッククラスのインスタンスと項目定義...Do not Change!!
		/// </summary>
		public TxtReadDefaults FrmLib;

		public static UserAdminForm Current;
		public static Type ThisType5 = typeof(UserAdminForm);
		#endregion

		/// <summary>
		/// When true, the next GridUser.RowsAdded stores the index of the added row in NewRowNum,
		/// so a sorted grid can still select the row it just inserted.
		/// </summary>
		public bool FocusNewRow;
		public int NewRowNum;
		/// <summary>
		/// Set by GridUser_CellValueChanged when the user edits a cell. It makes
		/// On_TabUser_RowValidating and SaveUser write the row even if its DataRow state is
		/// Unchanged.
		/// </summary>
		private bool btnFlg;
		/// <summary>
		/// These fields are compared with e.ColumnIndex in CheckCellValue and used to index
		/// GridUser cells; ENTRY keeps its default of 0.
		/// </summary>
		private int ENTRY;
		private int STRVAL = 1;
		private int TEXTVAL = 2;
		private int GROUPMEI = 3;
		private int INTVAL = 4;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Every statement on the management table, and every BeginTrans/EndTrans pair in this
		/// form, goes through this store.
		/// </summary>
		private SettingStore cmn = AppStartup.ReportDb;
		public BindingSource bSrcUser = new BindingSource();
		/// <summary>
		/// Holds the user grid's rows. Its current index is the row that SaveUser, DeleteRecord and
		/// the formatting handler read and write, so handlers move it before they act.
		/// </summary>
		private MngeData2 slct = new MngeData2(AppStartup.ReportDb);
		public EnhancedGrid GridUser = new EnhancedGrid();
		/// <summary>
		/// pTbl, gTbl, sentakuWhere and semei are joined in that order in ReloadUserGrid to build
		/// one query.
		/// </summary>
		private string pTbl = " select m1.*,m2.TEXTVAL as GROUPMEI";
		/// <summary>
		/// The left join pulls each user's MYGROUPID row so that its TEXTVAL appears as GROUPMEI. A
		/// user with no group row still appears, with a null group.
		/// </summary>
		private string gTbl = " from "+AppStartup.MngeTbl+" m1 left join "+AppStartup.MngeTbl+" m2 on m2.USERID=m1.ENTRY and m2.SECTION='GROUPS' and m2.ENTRY='MYGROUPID'";
		private string sentakuWhere = " where m1.SECTION='USERS'";
		private string semei = " order by m1.ENTRY";
		/// <summary>
		/// Navigator for the user tab. copyPositionToNavitagor places it over MainDh.Navigator and
		/// swaps which of the two is visible when the tab changes.
		/// </summary>
		private RecordNavigator bSrvWin = new RecordNavigator();
		/// <summary>
		/// Shown whenever an action would leave no row with the INTVAL box checked.
		/// </summary>
		private string NOADMIN = MessageTranslator.TransMsg(39736);

		#region 制御本体　処理モードの制御部

		/// <summary>
		/// フォーム用インターフェイス クラスの構築子
		/// </summary>
		public UserAdminForm() {
			/// <summary>
			/// Windowsフォーム デザイナでは、
			/// コンポーネント初期化の前に次のシーケンスの設定が必要です

			#region マスメン専用シーケンス制御
			/// 各コントロールの制御が複雑なので初期化用メソッドにまとめた
			FrmCnt.UseMainMei = false;
			FrmCnt.UseSubDh = false;
			FrmCnt.UseSubMei = false;

			FrmCnt.UseTabCnt = true;
			FrmCnt.UseLeftPanel = false;
			FrmCnt.UseRightPanel = false;
			FrmCnt.UseTreeView=false;

			FrmCnt.UseNaviPanel=false;
			FrmCnt.UseRenkeiBtn=false;
			FrmCnt.NeedCaleOpen=false;

			// This is a static switch, so it affects every EnhancedGrid created after this point,
			// not only this form's grids.
			EnhancedGrid.OnlyWrapMode=true;
                
			this.InitializeComponent();
			#endregion

			// Lib and FrmLib refer to the same instance.
			FrmLib = new TxtReadDefaults();
			Lib = FrmLib;
		}

		/// <summary>
		/// Reorders the tabs, builds the user grid's columns, adapts the main grid for multi-plant
		/// use, creates a default administrator if none exists, then loads both grids. The columns
		/// must exist before On_TabCntMain_SelectedIndexChanged runs, because that method returns
		/// early while GridUser has no columns.
		/// </summary>
		public override void Each_Load(object sender, System.EventArgs e) {
			//DBCtrl切替への対応
			MainData.SetDBCtrl(cmn);

			#region マスメン専用シーケンス制御
			///グループ設定タブの順番をメインタブの上に移動させる
			TabCntMain.TabPages.Remove(TabMain);
			// TabSub is removed and added back before TabMain, so the user list becomes the first
			// tab.
			TabCntMain.TabPages.Remove(TabSub);//TabSub -->設定一覧タブ
			TabCntMain.TabPages.Add(TabSub);
			TabCntMain.TabPages.Add(TabMain);
			TabSub.Text=MessageTranslator.TransMsg(4150);
			// Hides the left half of the sub split so that GridUser, docked into Panel2, fills the
			// whole tab.
			PnlBaseSub.Panel1.Visible=false;
			PnlBaseSub.SplitterDistance=0;
			PnlBaseSub.Splitter.Visible=false;
			GridUser.ColumnHeadersDefaultCellStyle.WrapMode=DataGridViewTriState.True;
			GridUser.ColumnHeadersHeightSizeMode=DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			GridUser.AllowUserToResizeRows=false;
			GridUser.Parent = PnlBaseSub.Panel2;
			GridUser.Dock = DockStyle.Fill;
			// These handlers are attached before any data is bound. RowEnter and RowsAdded are
			// attached only at the end of this method, after the first load.
			GridUser.CellValidating+=new DataGridViewCellValidatingEventHandler(On_GridUser_CellValidating);
			GridUser.CellValueChanged+=new DataGridViewCellEventHandler(GridUser_CellValueChanged);
			GridUser.RowValidating+=new DataGridViewCellCancelEventHandler(On_TabUser_RowValidating);
			GridUser.CellFormatting+=new DataGridViewCellFormattingEventHandler(GridUser_CellFormatting);
			BarYose.Visible=false;
			MainDh.BarUser.Visible=false;
			BarGazou.Visible=false;
			MenuSQL.Visible=false;
			MenuTempCanWrite.Visible=false;
			///メニューの追加
			MenuDataKanri.DropDownItems.Insert(0,MenuWinUser);
			MacroButton btnAD=new MacroButton();
			btnAD.Text=MessageTranslator.TransMsg(3988);
			btnAD.Click+=new EventHandler(btnAD_Click);
			dPnlWinUser.Header.Items.Insert(3,btnAD);
			ToolStripLabel spl = new ToolStripLabel();
			spl.Text="   ";
			dPnlWinUser.Header.Items.Insert(4,spl);

			// The delegates only shorten the column definitions below. The column order set here
			// is also the order CheckUserGridData walks.
			Action<string,int,string> addComboCol			=AddComboColSetting;
			Action<string,int,string,bool> addTextCol		=AddTextColSetting;
			Action<string,int,string> addCheckCol			=AddCheckColSetting;

			// Saved widths are read as a comma list, and each CutInt call takes the next value.
			// With the default list, ENTRY gets 76, STRVAL 80, TEXTVAL 80, GROUPMEI 80, InputDate
			// 70 and InputUser 70; check box columns have a fixed width of 22.
			string sWidthList=CommonLib.GetTxt(this.Name,"UserGrid","NONE","76,80,80,80,70,70",AppGlobals.AttribType.prv);
			addTextCol(MessageTranslator.TransMsg(24780),UiMessages.CutInt(ref sWidthList),"ENTRY",false);
			addTextCol(MessageTranslator.TransMsg(3923),UiMessages.CutInt(ref sWidthList),"STRVAL",false);
			addTextCol(MessageTranslator.TransMsg(4107),UiMessages.CutInt(ref sWidthList),"TEXTVAL",false);
			addComboCol(MessageTranslator.TransMsg(29480),UiMessages.CutInt(ref sWidthList),"GROUPMEI");
			// Adds one bool column per role, named after the role so it binds to the column
			// ReloadUserGrid adds to slct. The bound Count-1 leaves out the last role in
			// Fields.AllRoleList.
			for(int i = 0;i<Fields.AllRoleList.Count-1;i++){
				addCheckCol(AppGlobals.GetRoleCaption(Fields.AllRoleList[i].Name),22,Fields.AllRoleList[i].Name);
			}
			// INTVAL and FLOATVAL are stored as 0/1 integers, and SaveUser converts these check
			// boxes into them.
			addCheckCol(MessageTranslator.TransMsg(29481),22,"INTVAL");
			addCheckCol(MessageTranslator.TransMsg(44710),22,"FLOATVAL");
			addTextCol(MessageTranslator.TransMsg(3026),UiMessages.CutInt(ref sWidthList),"InputDate",true);
			addTextCol(MessageTranslator.TransMsg(13749),UiMessages.CutInt(ref sWidthList),"InputUser",true);

			//***********STRVALラベルの表示切替***********************************
			if(!AppStartup.Opt.MultiPlant && MainDh.Grid.Columns.Contains("STRVAL")){
				// With a single plant the STRVAL column on the group grid is only hidden, so any
				// saved layout stays as it is.
				MainDh.Grid.Columns["STRVAL"].Visible=false;
			}else if(AppStartup.Opt.MultiPlant){
				// Multi-plant with no STRVAL column means the saved layout was made without it.
				// The user's stored layout rows for this form and language are deleted, and the
				// column is built by hand.
				if(!MainDh.Grid.Columns.Contains("STRVAL")){
					SqlHelper.ExeSQL(
						"delete from "+AppStartup.EfldTbl
						+" where USERID="+SqlHelper.MojiIns(AppGlobals.MyUserID)
						+" and FORM="+SqlHelper.MojiIns(MainDh.FrmName.ToUpper())
						+" and LANG="+SqlHelper.MojiIns(MessageTranslator.ReadLanguage.ToUpper())
						+" and DATANUM=0"
					);

					DataGridViewColumn cl = new DataGridViewColumn();
					cl.DataPropertyName="STRVAL";
					cl.Name="STRVAL";
					cl.HeaderText=MessageTranslator.TransMsg(29513);
					DataGridViewCell c1 = new DataGridViewTextBoxCell();
					DataGridViewCellStyle s1 = new DataGridViewCellStyle();
					cl.CellTemplate = c1;
					cl.DefaultCellStyle=s1;
					cl.Width=100;
					// DataGridView only allows frozen columns as one run from the left, so
					// inserting a column among frozen ones fails. Every column is unfrozen first,
					// and the first FixCol columns are frozen again after the insert.
					for(int i =0;i<MainDh.Grid.Columns.Count;i++){//全列の凍結を解凍
						MainDh.Grid.Columns[i].Frozen=false;
					}
					MainDh.Grid.Columns.Insert(2,cl);

					for(int i =0;i<MainDh.FixCol;i++){//凍結させている列を再凍結
						MainDh.Grid.Columns[i].Frozen=true;
					}
				}else{
					MainDh.Grid.Columns["STRVAL"].Visible=true;
					// A column that was saved as hidden may come back with width 0, so it is
					// widened to 100 to be visible.
					if(MainDh.Grid.Columns["STRVAL"].Width==0){
						MainDh.Grid.Columns["STRVAL"].Width=100;
					}

				}
			}

			// If no role row has a TEXTVAL containing Admin, a USERS, ROLES and GROUPS row set for
			// an ADMIN user is created, so the system always has one administrator to log in with.
			MngeData2 slctAdmin = new MngeData2(cmn);
			if(!slctAdmin.GetSQL(
				"select * from "+AppStartup.MngeTbl+" where SECTION="+cmn.QuoteValue("ROLES")+" and ENTRY="+cmn.QuoteValue("MYROLENAME")+" and TEXTVAL like "+cmn.QuoteValue("%Admin%")
			)){
				slctAdmin.AddRow();
				slctAdmin.UserID="ALL";
				slctAdmin.Entry="ADMIN";
				slctAdmin.StrVal="ADMIN";
				slctAdmin.TextVal="ADMIN";
				// UserRecordObj encrypts the TextVal set above, just as it does for any saved
				// user. The group row uses GroupLevel 99, the same level the role rows get.
				TMngeRc userC = UserRecordObj(slctAdmin);
				TMngeRc roleC = RoleRecordObj(slctAdmin,"Admin");
				TMngeRc groupC = new TMngeRc();
				groupC.UserID="ADMIN";
				groupC.GroupLevel=99;
				groupC.Section="GROUPS";
				groupC.Entry="MYGROUPID";
				groupC.CKey="NONE";
				groupC.TextVal="ALL";
				slctAdmin.Insert(userC);
				slctAdmin.Insert(roleC);
				slctAdmin.Insert(groupC);
			}

			// The navigator moves through bSrcUser, so its position follows the user grid's
			// binding.
			bSrvWin.BindingSource = bSrcUser;
			// This call places the correct navigator and loads the grid for whichever tab is
			// selected at start, before Redisplay fills both grids.
			On_TabCntMain_SelectedIndexChanged(TabCntMain,null);
			Redisplay(0);
			bSrvWin.nvAdd.Click+=new EventHandler(btnAddDel_Click);
			bSrvWin.nvCancel.Click+=new EventHandler(btnAddDel_Click);
			bSrvWin.nvCopy.Click+=new EventHandler(btnAddDel_Click);
			bSrvWin.nvDel.Click+=new EventHandler(btnAddDel_Click);
			bSrvWin.nvPut.Click+=new EventHandler(btnAddDel_Click);
			// For English, each header is turned into a vertical stack with one character per
			// line, and the full caption moves to the tooltip. For example, Name becomes N, a, m,
			// e on four lines inside a header fixed at 150 pixels.
			if(SystemSettings.MyLanguage=="English"){
				bool crntBtnFlg=btnFlg;
				StringBuilder sb = new StringBuilder();
				foreach(DataGridViewColumn clm in GridUser.Columns){
					clm.ToolTipText=clm.HeaderText;
					sb.Clear();
					for(int i = 0;i<clm.HeaderText.Length;i++){
						sb.AppendLine(clm.HeaderText[i].ToString());
					}
					clm.HeaderText=sb.ToString();
				}
				GridUser.ColumnHeadersHeightSizeMode=DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
				GridUser.ColumnHeadersHeight=150;
				// btnFlg is put back to the value it had before the header rewrite.
				btnFlg=crntBtnFlg;
			}
			// Attached only after the first load, so the initial binding does not run the RowEnter
			// index mapping or record NewRowNum.
			GridUser.RowEnter+=new DataGridViewCellEventHandler(On_GridUser_RowEnter);
			GridUser.RowsAdded+=new DataGridViewRowsAddedEventHandler(GridUser_RowsAdded);
			MainDh.BtnAll.Checked = SystemSettings.DownBtnAll;
			#endregion
		}
		/// <summary>
		/// Formats only the InputDate column of the user tab. Empty or 0 values are left as they
		/// are; any other value is passed through the transaction layer's EachGetText, using the
		/// field type from the table definition.
		/// </summary>
		private void GridUser_CellFormatting(object sender,DataGridViewCellFormattingEventArgs e){
			if(!IsUserTab){return;}
			// RowIndex can reach the new-row placeholder past the data, and slct may have no
			// current record, so both cases are skipped.
			if(e.RowIndex>=GridUser.RowCount || !slct.CurrentExist()){return;}
			string clmName = GridUser.Columns[e.ColumnIndex].DataPropertyName.ToUpper();
			if(clmName!="INPUTDATE"
				|| (clmName=="INPUTDATE" && (e.Value==null || e.Value.ToString()=="0"))
			){return;}
			// EachGetText reads from slct's current row, so the handler moves slct to the row
			// being painted and puts it back in finally. Any exception leaves the cell
			// unformatted.
			int crnt = slct.CurrentIndex;
			try{
				slct.CurrentIndex=e.RowIndex;
				string val = UiMessages.ConvS(e.Value);
				TFieldTp tp = AppStartup.Teigi.GetField(MainData.tName,clmName).Tp;
				AppStartup.Transactions.EachGetText(slct,tp,clmName,ref val,null);
				e.Value=val;
				e.FormattingApplied=true;
				return;
			}catch{return;
			}finally{slct.CurrentIndex=crnt;}
		}
		/// <summary>
		/// On the user tab, Insert and Down first validate and save the current row. Insert then
		/// inserts a new user at the cursor, and Down on the last row appends one; any other key,
		/// or any key on another tab, goes to the base handler.
		/// </summary>
		public override void TX00_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e){
			if(TextExtensions.In(e.KeyCode,Keys.Insert,Keys.Down) && IsUserTab){
				DataGridViewCellCancelEventArgs ce =
					new DataGridViewCellCancelEventArgs(
						GridUser.CurrentCell.ColumnIndex,GridUser.CurrentCell.RowIndex);
				On_TabUser_RowValidating(sender,ce);
				// A non-null EventArgs makes btnAddDel_Click insert at the current index, while
				// passing null (the Down branch) makes it append at the end.
				if(e.KeyCode==Keys.Insert){e.Handled=true;btnAddDel_Click(bSrvWin.nvAdd,new EventArgs());return;}
				else if(e.KeyCode == Keys.Down){
					if(GridUser.CurrentRow.Index==GridUser.RowCount-1){e.Handled=true;btnAddDel_Click(bSrvWin.nvAdd,null);return;}
				}
			}
			else {base.TX00_KeyDown(sender,e);return;}
		}


		/// <summary>
		/// Handles the navigator's add, cancel, copy, delete and put buttons inside one
		/// transaction. Branches that give up roll back and return, and any exception rolls back
		/// through RBTransErr.
		/// </summary>
		void btnAddDel_Click(object sender, System.EventArgs ev) {
			try {
				#region 追加，削除時の動作
				cmn.BeginTrans(MessageTranslator.TransMsg(29482),false);
				GridUser.EndEdit();
				// Adding is refused while the current row lacks an ID or display name. A password
				// is also required unless blank passwords are permitted or Windows user IDs are in
				// use.
				if (sender == bSrvWin.nvAdd){
					if(TextExtensions.isNull(GridUser.GetGridStr("ENTRY",true))||TextExtensions.isNull(GridUser.GetGridStr("STRVAL",true))
						||(!SystemSettings.PermitBlankPassword && !SystemSettings.UseWinUserID && TextExtensions.isNull(GridUser.GetGridStr("TEXTVAL",true)))){
							cmn.RBTrans(MessageTranslator.TransMsg(29482)); return;
					}
					// Saves the row being left before a new one is created. This recursive call
					// goes through the nvPut branch below.
					btnAddDel_Click(bSrvWin.nvPut,ev);//変更-->追加
					// In a sorted grid the new row's position is not idx. FocusNewRow lets
					// GridUser_RowsAdded capture the real index in NewRowNum.
					if(TextExtensions.In(GridUser.SortOrder,SortOrder.Ascending,SortOrder.Descending)){FocusNewRow=true;}
					Mada=true;
					int idx = GridUser.CurrentRow.Index;
					// Mada is set while the row is added so that the validation and change
					// handlers ignore the rows and values set by code.
					if(ev!=null){
						slct.InsertRow(idx);
					}
					else {
						slct.AddRow();
						idx=GridUser.RowCount -1;
					}
					#region 各カラムの表示ＩＮＩ情報
					// New users start in the ALL group.
					slct.SetVal("GROUPMEI","ALL");
					#endregion
					if(TextExtensions.In(GridUser.SortOrder,SortOrder.Ascending,SortOrder.Descending)){
						GridUser[0,NewRowNum].Selected = true;
					}else {
						GridUser.CurrentCell = GridUser[0,idx];
					}
					Mada=false;
				} else if (sender == bSrvWin.nvCancel) {
					// Discards the current edit. A row whose Entry is still empty has never been
					// saved and is deleted; any other row is reverted to its loaded values.
					// AcceptChanges then clears the Added/Modified state so that it does not
					// trigger a save.
					btnFlg=false;
					slct.CancelEdit(false);
					if(GridUser.CurrentRow!=null){
						if(TextExtensions.isNull(slct.Entry)){slct.Table.Rows[slct.CurrentIndex].Delete();}
						else {slct.Table.Rows[slct.CurrentIndex].RejectChanges();}
					}
					slct.AcceptChanges();
				} else if (sender == bSrvWin.nvCopy) {//カレント行をコピーして追加
					Mada=true;
					TMngeRc tmp = slct.All;
					if(!UiMessages.MsgDlg(MessageTranslator.TransMsg(376)+"\r\n"+tmp.Entry)){cmn.RBTrans(MessageTranslator.TransMsg(29482)); return;}
					string groupMei = slct.GetStr("GROUPMEI");
					FocusNewRow = true;
					slct.AddRow();
					tmp.Entry = "";
					slct.Put(tmp);
					slct.SetVal("GROUPMEI",groupMei);
					GridUser[0,NewRowNum].Selected = true;
					Mada=false;
				} else if (sender == bSrvWin.nvDel){
					// The confirmation shows the stored display name (the original STRVAL value)
					// of the row being deleted.
					int curRow=GridUser.CurrentRow.Index;
					string delName = UiMessages.ConvS(slct.OrgVal("STRVAL"));//削除しようとしているカレント行のユーザー名取得
					if(!UiMessages.MsgDlg(MessageTranslator.TransMsg(29483)+"\r\n"+delName)){cmn.RBTrans(MessageTranslator.TransMsg(29482)); return;}//削除確認メッセージ
					bool delok=true;
					string json="";
					// Deletion goes ahead only if some other row has its INTVAL box checked. If
					// none does, delok stays true and the deletion is cancelled with the NOADMIN
					// message.
					for(int i = 0;i<GridUser.RowCount;i++){
						if(i==curRow){continue;}
						if(GridUser[INTVAL,i].Value.ToString()=="True")
						{delok=false;break;}
					}
					if(delok){UiMessages.MsgS(NOADMIN);cmn.RBTrans(MessageTranslator.TransMsg(29482));return;}
					Mada=true;
					json = UiMessages.ConvS(slct.OrgVal("ENTRY"));//削除しようとしているカレント行のEntry取得

					// The database delete uses the original ENTRY, so an unsaved rename on the row
					// does not redirect the delete to another ID.
					DelegetChg(json);

					Mada=false;
				} else if (sender == bSrvWin.nvPut){
					if(!CheckUserGridData()){
						SaveUser(GetRoleList());/// 変更処理
					}
				}
				cmn.EndTrans(MessageTranslator.TransMsg(29482));
				#endregion
			} catch (Exception ex) {
				cmn.RBTransErr(MessageTranslator.TransMsg(29482),ex);
			}
		}

		/// <summary>
		/// When the calendar panel is open, the user navigator is repositioned again once the form
		/// is actually shown.
		/// </summary>
		public override void Each_Shown(object sender, EventArgs e) {
			if(!CaleOpened){return;}

			copyPositionToNavitagor(MainDh.Navigator,bSrvWin);
		}

		/// <summary>
		/// Blocks closing while a batch transaction is still open on BatchPanel. Otherwise it
		/// counts users with INTVAL 0 whose role text is empty and asks for confirmation before the
		/// form closes.
		/// </summary>
		void EnvUser_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e) {
			e.Cancel = false;
			if(cmn.InTrans() && BatchPanel.Visible){
				UiMessages.MsgS(
					MessageTranslator.TransMsg(31152)+"\r\n"+
					MessageTranslator.TransMsg(31153),
					SystemIcons.Exclamation
				);
				e.Cancel = true;
				return;
			}
			MngeData2 gClients = new MngeData2(cmn);
			// The self-join pairs each USERS row (m1) with that user's own ROLES/MYROLENAME row
			// (m2), so RecordCount is the number of such users that have no role.
			if(gClients.GetSQL("select m2.* from "+AppStartup.MngeTbl+" m1,"+AppStartup.MngeTbl+" m2 where m1.USERID='ALL' and m1.SECTION='USERS' and m1.INTVAL=0 and m2.USERID=m1.ENTRY and m2.SECTION="+cmn.QuoteValue("ROLES")+" and m2.ENTRY="+cmn.QuoteValue("MYROLENAME")+" and m2.CKEY="+cmn.QuoteValue("NONE")+" and "+cmn.IsNull(cmn.SQL.Cast("m2.TEXTVAL",true))
			)){
				if(!UiMessages.MsgDlg(MessageTranslator.TransMsg(29484)+"\r\n"+
							  MessageTranslator.TransMsg(29485)+"\r\n"+
							  MessageTranslator.TransMsg(29486)+"\r\n"+
							  MessageTranslator.TransMsg(29487)+gClients.RecordCount.ToString()
				)){e.Cancel=true;return;}
			}
		}
		/// <summary>
		/// Moves bn2 onto bn1's place, copies its size and the visibility of items with the same
		/// names, and the check state of BtnVnv, then hides bn1. A source still at X 0 has not been
		/// laid out, so nothing is changed.
		/// </summary>
		private void copyPositionToNavitagor(BindingNavigator bn1,BindingNavigator bn2){
			Point p=bn1.Location;
			if(p.X == 0){
				p=bn1.Location;
				if(p.X == 0){return;}
			}
			// The first time, bSrvWin is moved into PnlHeader so it can overlay MainDh.Navigator,
			// and it takes that navigator's tab index.
			if(bn2==bSrvWin && bSrvWin.Parent!=PnlHeader){
				PnlHeader.Controls.Add(bSrvWin);
				bn2.TabIndex=bn1.TabIndex;
			}
			bn2.Location=
			bn1.Location;

			bn2.Size=
			bn1.Size;

			foreach(ToolStripItem tsIt2 in bn2.Items){
				foreach(ToolStripItem tsIt1 in bn1.Items){
					if(tsIt1.Name==tsIt2.Name){
						if(tsIt1.Name=="BtnVnv"){
							MacroButton btnW =(MacroButton)tsIt1;
							((MacroButton)tsIt2).Checked=btnW.Checked;
						}else {
							tsIt2.Visible=tsIt1.Visible;
						}
					}
				}
			}
			bn2.BringToFront();
			bn1.Visible=false;
			bn2.Visible=true;
		}
		/// <summary>
		/// Any cell change not made by code marks the row as edited. Rows whose DataRow state stays
		/// Unchanged are therefore still saved on validation.
		/// </summary>
		private void GridUser_CellValueChanged(object sender, DataGridViewCellEventArgs e) {
			if(!Mada){btnFlg=true;}
		}

		/// <summary>
		/// True when the user list tab (TabSub) is selected; several overrides use it to choose
		/// between the user grid and the base behaviour.
		/// </summary>
		private bool IsUserTab {
			get { return TabCntMain.SelectedTab == TabSub; }
		}

		/// <summary>
		/// Records only the first row added after FocusNewRow is set, then clears the flag so later
		/// additions leave NewRowNum as it is.
		/// </summary>
		private void GridUser_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e) {
			if(FocusNewRow) {
				NewRowNum = e.RowIndex;
				FocusNewRow = false;
			}
		}
		/// <summary>
		/// Maps the grid row to slct's table index through the bound DataRowView, so sorting the
		/// grid does not make slct point at the wrong user. Rows outside the table or not found in
		/// it leave slct unchanged.
		/// </summary>
		public void On_GridUser_RowEnter(object sender, DataGridViewCellEventArgs e) {
			if(e.RowIndex < slct.Table.Rows.Count && e.RowIndex>= 0) {
				if(bSrcUser.List.Count > 0) {
					GridUser.CurrentRowIndex = e.RowIndex;
					DataRow dr = ((DataRowView)(bSrcUser.List[GridUser.CurrentRowIndex])).Row;
					int curRow = slct.Table.Rows.IndexOf(dr);
					if(curRow < 0){
						return;
					}
					// When slct's current record is deleted or detached and lies before the
					// target, the target index is lowered by one. For example, a deleted current
					// row 2 and a target of table row 5 give index 4.
					if(TextExtensions.In(slct.DbState,DataRowState.Deleted,DataRowState.Detached)
						&& slct.CurrentIndex<curRow){
						curRow--;
					}
					slct.CurrentIndex = curRow;
				}
			}
		}
		#endregion
		#region セット取得更新チェック
		///<summary>各フォーム毎の入力値チェック処理</summary>
		public override bool? EachValidatingChk(DataRowEditor AllData, string FName, object FVal, ref string ErrStr) {
			// Used by the main (group) tab. The key is forced into the ALL/GROUPS/NONE shape and
			// the group name is stored in upper case, so the checks below compare upper-case
			// names.
			AllData.UserID = "ALL";
			AllData.Section = "GROUPS";
			AllData.Entry = AllData.Entry.ToUpper();
			AllData.CKey = "NONE";
			string New = AllData.Entry;
			// Only a new or renamed group is checked. It may match neither a user ID nor an
			// existing group, and the first error found is returned.
			if(UiMessages.ConvS(AllData.OrgVal("ENTRY")) != New) {
				if(cmn.GetInt("select count(*)  from "+AppStartup.MngeTbl+" where USERID="+cmn.QuoteValue("ALL")+" and SECTION="+cmn.QuoteValue("USERS")+" and ENTRY="+cmn.QuoteValue(New)) >= 1) { ErrStr=TextExtensions.AddLine(ErrStr,MessageTranslator.TransMsg(29499)); return false; }
				if(cmn.GetInt("select COUNT(*) from "+AppStartup.MngeTbl+" where USERID="+cmn.QuoteValue("ALL")+" and SECTION="+cmn.QuoteValue("GROUPS")+" and ENTRY="+cmn.QuoteValue(New)) > 0 ) {ErrStr=TextExtensions.AddLine(ErrStr,MessageTranslator.TransMsg(29500));return false;  }
			}
			return true;

		}

		/// <summary>
		/// On saving a group, applies the same key shape, then handles a rename. The new name must
		/// not match any ENTRY at all, and users assigned to the old name can be moved to it after
		/// confirmation.
		/// </summary>
		public override void EachCheckUpdateRecord(DataHouseControl Dh, bool NewRecord, ref AppGlobals.TKoushinMode koushinMode) {
			Dh.Database.UserID = "ALL";
			Dh.Database.Section = "GROUPS";
			Dh.Database.Entry=Dh.Database.Entry.ToUpper();
			Dh.Database.CKey = "NONE";
			string New = Dh.Database.Entry;
			string Org = UiMessages.ConvS(Dh.Database.OrgVal("ENTRY"));
			if(Org != New) {
				// This check spans every section, so a new group name clashes with any user, group
				// or other entry of the same name.
				if (cmn.GetInt("select COUNT(*) from "+AppStartup.MngeTbl+" where ENTRY="+cmn.QuoteValue(New)) > 0) {AppStartup.Err.Exit(MessageTranslator.TransMsg(29501));}// 新しいグループ名がユーザー名またはグループ名にすでに登録されています
				// Counts users whose MYGROUPID points at the old name. If there are any, the user
				// must confirm; declining redisplays the data and aborts through Err.Exit.
				if (cmn.GetInt("select count(*) from "+AppStartup.MngeTbl+" where SECTION="+cmn.QuoteValue("GROUPS")+" and ENTRY="+cmn.QuoteValue("MYGROUPID")+" and "+cmn.SQL.Cast("TEXTVAL",true)+"="+cmn.QuoteValue(Org))>0) {//グループ名変更かいなか
					if(!UiMessages.MsgDlg(MessageTranslator.TransMsg(32403)+"\r\n"+MessageTranslator.TransMsg(32404))){
						Redisplay(0);
						AppStartup.Err.Exit(MessageTranslator.TransMsg(32405)+"\r\n"+MessageTranslator.TransMsg(690));  // 中止
					}
					// Moves every member to the new group name and stamps the input date.
					cmn.ExeSQL("update "+AppStartup.MngeTbl+" set TEXTVAL="+cmn.QuoteValue(New)+cmn.SetInputDate(false)+" where SECTION="+cmn.QuoteValue("GROUPS")+" and ENTRY="+cmn.QuoteValue("MYGROUPID")+" and "+cmn.SQL.Cast("TEXTVAL",true)+"="+cmn.QuoteValue(Org));
				}
				// An empty original name means a new group, so there are no stored settings to
				// carry over.
				if( TextExtensions.isNotNull(Org)){
					SetteiUpdate(Org,New);
				}
			}
			// Reports no error to the shared error state after all checks have passed.
			SharedState.ErrF.Return(null);
		}
		///<summary>メニュー[件数照会]</summary>
		public override void On_MenuRecordCount_Click(object sender, EventArgs e) {
			// On the user tab this reports slct's table name and row count instead of the base
			// count.
			if(IsUserTab){UiMessages.MsgS(MessageTranslator.TransMsg(28272)+"\r\n"+slct.tName+" = "+slct.RecordCount.ToString()+MessageTranslator.TransMsg(385));return;}
			base.On_MenuRecordCount_Click(sender,e);
		}

		/// <summary>
		/// Bulk delete for the user tab. The delete checkbox must be on and the grid loaded; the
		/// user then picks rows, and an empty pick means all rows.
		/// </summary>
		public override void On_BtnDoDelete_Click(object sender, EventArgs e) {
			if(!IsUserTab){base.On_BtnDoDelete_Click(sender,e);return;}
			if(!CBxDelete.Checked){
				UiMessages.MsgS(MessageTranslator.TransMsg(32406));//全データ削除のチェックを入れてから処理を行ってください
				return;
			}
			// Runs the checkbox handler again, which may clear CBxDelete, so the check below is
			// made after it.
			On_CBxDelete_CheckedChanged(sender,e);
			if(CBxDelete.Checked){
				if(GridUser.Rows.Count <= 0) {
					UiMessages.MsgS(MessageTranslator.TransMsg(698));//照会してからやってください
					return;
				}
				// Null means the dialog was cancelled, and an empty list means no rows were
				// chosen, which deletes all of them.
				List<int> er = ClickInvoker.MsgDlgGrid(GridUser,MessageTranslator.TransMsg(3772),true,true);// 削除する行を選択してください
				if(er==null) {
					return;
				}
				if(er.Count == 0) {
					for(int i = 0;i<GridUser.Rows.Count;i++) {
						er.Add(GridUser.Rows[i].Index);
					}
					// Deleting from the highest index down keeps lower indexes valid while rows
					// are removed. Rows 0, 1, 2 are processed as 2, 1, 0.
					er = er.OrderByDescending(idx => idx).ToList();
				}
				int crntTrans=0;
				try {
					// A return value of 1 ends the method at once, 0 makes the method open its own
					// transaction below, and any other value keeps the existing one.
					crntTrans=cmn.InTrans(AppGlobals.cHenkan+Name);	if(crntTrans==1){return;}
					bool delok = true;
					// At least one row outside the selection must keep INTVAL checked, or the
					// whole delete is cancelled.
					for(int i = 0;i<GridUser.RowCount;i++){
						if(er.Contains(i)){continue;}
						if(GridUser[INTVAL,i].Value.ToString()=="True")
						{delok=false;break;}
					}
					if(delok){UiMessages.MsgS(NOADMIN);return;}
					if(crntTrans ==0){
						cmn.BeginTrans(AppGlobals.cHenkan+Name,false);
					}
					// Asked once, before the loop. The answer decides for every deleted user
					// whether their rows in AppStartup.ContTbl are deleted too.
					bool DelCont = UiMessages.MsgDlgNo(MessageTranslator.TransMsg(40929),null);
					foreach(int idxP in er) {
						slct.CurrentIndex=idxP;
						DataGridViewCellEventArgs ce = new DataGridViewCellEventArgs(GridUser.CurrentCell.ColumnIndex,idxP);
						On_GridUser_RowEnter(sender,ce);

						// The logged-in user's own row is never deleted; it is skipped with a
						// message and the loop goes on to the next row.
						if(GridUser[0,idxP].Value.ToString()== AppGlobals.MyUserID.ToUpper()) {
							UiMessages.MsgS(string.Format(MessageTranslator.TransMsg(29489),AppGlobals.MyUserID.ToUpper()));
							continue;
						}
						DeleteRecord(DelCont);
					}
					Redisplay(0);
					BatchPanel.SetTrans(true,AppGlobals.cHenkan+Name,null,true);
				} catch (Exception ex) {
					cmn.RBTransErr(AppGlobals.cHenkan+Name,ex);
				}
			}
		}

		#endregion

		#region 再表示

		/// <summary>
		/// On the user tab only the user grid is reloaded; the main grid is left as it is.
		/// </summary>
		public override void On_BtnSaihyouji_Click(object sender, EventArgs e) {
			if (IsUserTab){ ReloadUserGrid(); return;}
			base.On_BtnSaihyouji_Click(sender,e);
		}
		/// <summary>
		/// The parameter is not used. Both the group data and the user grid are reloaded.
		/// </summary>
		public override void Redisplay(int i=0){
			MainDh.GetAllData();
			ReloadUserGrid();
		}

		/// <summary>
		/// Rebuilds slct from the database. Any pending row edit is first validated and saved, then
		/// each user's role list and decrypted password are filled into the row.
		/// </summary>
		private void ReloadUserGrid() {
			
			string sent;
			// Saving before the reload keeps a half-edited row from being lost when the data
			// source is replaced.
			if(GridUser.CurrentCell != null) {
				DataGridViewCellCancelEventArgs ce =
					new DataGridViewCellCancelEventArgs(GridUser.CurrentCell.ColumnIndex,GridUser.CurrentCell.RowIndex);
				On_TabUser_RowValidating(null,ce);
			}
			Mada=true;
			bSrcUser.DataSource = null;
			///ユーザ・グループ・権限表示一覧の作成
			if(slct.GetSQL(pTbl+gTbl+sentakuWhere+semei,false)) {
				///選択肢追加
				foreach(Role Roles in AppStartup.FileLib.AllRoleList) {
					// One bool column is added per role, matching the check box columns built in
					// Each_Load by role name.
					slct.Table.Columns.Add(Roles.Name,typeof(bool));
				}
				// The do/while assumes GetSQL left slct on the first row, and Next moves on until
				// it returns false.
				do{///権限取得
					// The user's role text is a comma list, and CutStr takes one item per pass.
					// For example, ",Admin,Sales" yields Admin and Sales, after which only those
					// role columns are true.
					string userKengen = cmn._GetTxtPP(slct.Entry,"ROLES","MYROLENAME","NONE","",AppGlobals.AttribType.pub);
					List<string> userRoles = new List<string>();
					while(TextExtensions.isNotNull(userKengen)){
						userRoles.Add(UiMessages.CutStr(ref userKengen));
					}
					if(TextExtensions.isNotNull(userRoles)){
						foreach(Role Roles in Fields.AllRoleList){
							bool bRole=userRoles.Contains(Roles.Name);
							slct.SetVal(Roles.Name,bRole);
						}
					}
					// The stored password is decrypted for display and editing, and UserRecordObj
					// encrypts it again on save.
					sent=slct.TextVal;
					if(TextExtensions.isNotNull(sent)){
						sent=StringUtility.DecryptString(sent,"PASSWORD_KEY_PLACEHOLDER");
					}
					slct.TextVal=sent;
				}while(slct.Next());
			}
			bSrcUser.DataSource = slct.Table;
			GridUser.DataSource = bSrcUser;

			// The role and password values were set by code. AcceptChanges makes them the row's
			// baseline, so DbState does not report Modified and trigger a save.
			slct.AcceptChanges();
			Mada=false;
		}

		/// <summary>
		/// The search and sort strips are shown only on the group tab (normal is true); the search
		/// panel and sort panel are always closed.
		/// </summary>
		private void ModeSet(bool normal) {
			MainDh.SearchStrip.Visible=normal;
			MainDh.BarSort.Visible = normal;
			MainDh.SearchPanel.Visible=false;
			DPnlSort.Visible=false;
			ClickInvoker.SortToolBar(this,PnlHeader);
		}
		/// <summary>
		/// On every tab change, any pending user-row edit is cancelled first. Then the group
		/// drop-down is rebuilt and the users reloaded for the user tab, or the main navigator is
		/// restored for the group tab.
		/// </summary>
		public override void On_TabCntMain_SelectedIndexChanged(object sender,EventArgs e){
			if(TextExtensions.isNull(TabCntMain.SelectedTab)){return;}
			// Each_Load moves the tabs before it makes the user grid's columns; under Mono adding a
			// tab page raises the change already, with no grid to fill yet.
			if(GridUser.Columns.Count==0){return;}
			btnAddDel_Click(bSrvWin.nvCancel,null);
			if(IsUserTab){
				GridUser.DataSource=null;
				// The group list is rebuilt every time, because groups may have been added or
				// renamed on the main tab in the meantime.
				DataGridViewComboBoxColumn tc = (DataGridViewComboBoxColumn)GridUser.Columns["GROUPMEI"];
				MakeDDList(ref tc);
				ReloadUserGrid();
				copyPositionToNavitagor(MainDh.Navigator,bSrvWin);
			}
			else {
				copyPositionToNavitagor(bSrvWin,MainDh.Navigator);
			}
			ModeSet(!IsUserTab);
		}
		#endregion
		#region 独自メソッド
		/// <summary>
		/// Builds the ALL/USERS row with the password encrypted. Entry, StrVal and the two flags
		/// are taken from slct's current record.
		/// </summary>
		private TMngeRc UserRecordObj(MngeData2 slctU) {
				return  new TMngeRc {
					UserID		="ALL",
					Section		="USERS",
					Entry			=slctU.Entry,
					CKey			="NONE",
					TextVal		=StringUtility.EncryptString(slctU.TextVal,"PASSWORD_KEY_PLACEHOLDER"),
					StrVal		=slctU.StrVal,
					IntVal    =slctU.IntVal,
					FloatVal  =slctU.FloatVal
				}
			;
		}
		/// <summary>
		/// Builds the user's MYGROUPID row. An empty group becomes ALL.
		/// </summary>
		private TMngeRc GroupRecordObj(MngeData2 slctU) {
			return new TMngeRc{
				UserID =slctU.Entry,
				Section	="GROUPS",
				Entry		="MYGROUPID",
				TextVal	=TextExtensions.isNull(slctU.GetStr("GROUPMEI"))?"ALL":slctU.GetStr("GROUPMEI"),
				CKey		="NONE"
			}
			;
		}
		/// <summary>
		/// Builds the user's MYROLENAME row at group level 99; Roles is the comma list from
		/// GetRoleList.
		/// </summary>
		private TMngeRc RoleRecordObj(MngeData2 slctU, string Roles) {
			return new TMngeRc {
				UserID =slctU.Entry,
				GroupLevel =99,
				Section	="ROLES",
				Entry	="MYROLENAME",
				CKey		="NONE",
				TextVal	=Roles
			}
			;
		}

		/// <summary>
		/// Returns a WHERE clause that matches one row by its full four-part key, with each value
		/// quoted by cmn.
		/// </summary>
		private string sqlcd( TMngeRc idx) {
			return   " where USERID="+cmn.QuoteValue(idx.UserID)
							+ " and SECTION="+cmn.QuoteValue(idx.Section)
							+ " and ENTRY="	 +cmn.QuoteValue(idx.Entry)
							+ " and CKEY="	 +cmn.QuoteValue(idx.CKey);
		}

		/// <summary>
		/// A drop-down column bound by name, with its items filled at once by MakeDDList.
		/// </summary>
		private void AddComboColSetting(string headerText,int width,string name) {
			DataGridViewComboBoxColumn clm = new DataGridViewComboBoxColumn();
			clm.HeaderText=headerText;
			clm.HeaderCell.Style.Alignment=DataGridViewContentAlignment.MiddleCenter;
			clm.FlatStyle=FlatStyle.Flat;
			clm.Width=width;
			clm.SortMode=DataGridViewColumnSortMode.Automatic;
			clm.DefaultCellStyle.Alignment=DataGridViewContentAlignment.MiddleLeft;
			clm.DataPropertyName=name;
			clm.Name=name;
			clm.Resizable=DataGridViewTriState.True;
			MakeDDList(ref clm);
			GridUser.Columns.Add(clm);
		}

		private void AddTextColSetting(string headerText,int width,string name,bool readOnly) {
			DataGridViewTextBoxColumn clm = new DataGridViewTextBoxColumn();
			clm.HeaderText=headerText;
			clm.HeaderCell.Style.Alignment=DataGridViewContentAlignment.MiddleCenter;
			clm.Width=width;
			clm.SortMode=DataGridViewColumnSortMode.Automatic;
			// The InputDate column is right-aligned and all other text columns left-aligned.
			if(TextExtensions.In(name.ToUpper(),"INPUTDATE")){
				clm.DefaultCellStyle.Alignment=DataGridViewContentAlignment.MiddleRight;
			}else{
				clm.DefaultCellStyle.Alignment=DataGridViewContentAlignment.MiddleLeft;
			}
			clm.DataPropertyName=name;
			clm.Name=name;
			clm.Resizable=DataGridViewTriState.True;
			if(readOnly){
				clm.ReadOnly=true;
				clm.DefaultCellStyle.BackColor=AppGlobals.Gray3;
			}
			GridUser.Columns.Add(clm);
		}

		/// <summary>
		/// Check box columns cannot be resized, which keeps them at the fixed width given in
		/// Each_Load.
		/// </summary>
		private void AddCheckColSetting(string headerText,int width,string name) {
			DataGridViewCheckBoxColumn clm = new DataGridViewCheckBoxColumn();
			clm.HeaderText=headerText;
			clm.HeaderCell.Style.Alignment=DataGridViewContentAlignment.MiddleCenter;
			clm.Width=width;
			clm.SortMode=DataGridViewColumnSortMode.Automatic;
			clm.DefaultCellStyle.Alignment=DataGridViewContentAlignment.MiddleLeft;
			clm.DataPropertyName=name;
			clm.Name=name;
			clm.Resizable=DataGridViewTriState.False;
			GridUser.Columns.Add(clm);
		}

		/// <summary>
		/// Deletes one user by ID from the per-row delete button. The logged-in user cannot delete
		/// themselves; Err.Exit aborts, and the caller's catch rolls back.
		/// </summary>
		private void DelegetChg(string json) {/// 削除
			if(json == AppGlobals.MyUserID.ToUpper()){///自分の名前は処理を行わない
				string msg = MessageTranslator.TransMsg(29489);
				msg = string.Format(msg,json);
				Err.Exit(msg);
			}
			// Frees any CLIENT slot assigned to this user by blanking the slot's STRVAL and
			// TEXTVAL, matched on the encrypted ID.
			cmn.ExeSQL( "update "+AppStartup.MngeTbl+" set STRVAL="+cmn.QuoteValue("")+",TEXTVAL="+cmn.QuoteValue("")+cmn.SetInputDate(false)+" "
				+"where USERID="+cmn.QuoteValue("ALL")
				+" and SECTION="+cmn.QuoteValue(LicenseManager.ToEncrypt("CLIENT" ,true,true))
				+"and "+cmn.SQL.Cast("TEXTVAL", true)+"="+cmn.QuoteValue(LicenseManager.ToEncrypt(json  ,true,true))
			);
			// The user's USERS, GROUPS and ROLES rows are deleted one after another.
			cmn.ExeSQL( "delete from "+AppStartup.MngeTbl+" "
				+"where USERID="+cmn.QuoteValue("ALL")
				+" and SECTION="	+cmn.QuoteValue("USERS")
				+" and ENTRY="		+cmn.QuoteValue(json)
				+" and CKEY="			+cmn.QuoteValue("NONE")
			);
			cmn.ExeSQL( "delete from "+AppStartup.MngeTbl+" "
				+"where USERID="+cmn.QuoteValue(json)
				+" and SECTION="	+cmn.QuoteValue("GROUPS")
				+" and ENTRY="		+cmn.QuoteValue("MYGROUPID")
				+" and CKEY="			+cmn.QuoteValue("NONE")
			);
			cmn.ExeSQL( "delete from "+AppStartup.MngeTbl+" "
				+"where USERID="+cmn.QuoteValue(json)
				+" and SECTION="	+cmn.QuoteValue("ROLES")
				+" and ENTRY="		+cmn.QuoteValue("MYROLENAME")
				+" and CKEY="			+cmn.QuoteValue("NONE")
			);
			// Then any other level-99 rows of this user are deleted. Only two or fewer such rows
			// let the grid row go; a larger count aborts through Err.Exit, which rolls back
			// everything above in the caller's transaction.
			if(cmn.ExeSQL("delete from "+AppStartup.MngeTbl+" where "
										+"USERID = "+cmn.QuoteValue(json)+" and "
										+SqlHelper.NotEqOrNull("SECTION",cmn.QuoteValue("USERS"))+" and "
										+SqlHelper.NotEqOrNull("SECTION",cmn.QuoteValue("GROUPS"))+" and "
										+SqlHelper.NotEqOrNull("SECTION",cmn.QuoteValue("ROLES"))+" and "
										+"GROUPLEVEL = "+99.ToString()
					)<=2
			){
				slct.Delete(false,false,true);
			}else{
					Err.Exit(MessageTranslator.TransMsg(41336));//ALL側に該当のユーザーの記録が残っていたため、中止しました
			}

			// The user's AppStartup.ContTbl rows are deleted only if some exist and the user
			// agrees.
			if(CommonLib.ExistsSQL("select * from "+AppStartup.ContTbl+" where USERID="+cmn.QuoteValue(json))
				&& UiMessages.MsgDlgNo(MessageTranslator.TransMsg(40929),null)
			){
				CommonLib.ExeSQL("delete from "+AppStartup.ContTbl+" where USERID="+cmn.QuoteValue(json));
			}
			// Commits the removal locally so the deleted row does not show as a pending change.
			slct.AcceptChanges();
		}

		/// <summary>
		/// Writes the current slct row as its three table rows inside its own transaction. It
		/// returns false when the ID would duplicate another user or when any statement throws.
		/// </summary>
		private bool SaveUser(string roleName) {
			bool succeeded=true;
			try {
				cmn.BeginTrans(MessageTranslator.TransMsg(29490),false);
				MngeData2 insertTable = new MngeData2(cmn);
				TMngeRc record = new TMngeRc();
				// The original ENTRY is the key of the rows to update, and Entry is uppercased
				// after it is read, so a lower-case edit still counts as a rename.
				string oldEntry = UiMessages.ConvS(slct.OrgVal("ENTRY"));
				slct.Entry = slct.Entry.ToUpper();
				// A rename onto an ID that already exists as a user is rejected before anything is
				// written.
				if(slct.Changed("ENTRY")
					&& cmn.GetInt("select count(*) from "+AppStartup.MngeTbl+" where USERID="+cmn.QuoteValue("ALL")+" and SECTION="+cmn.QuoteValue("USERS")+" and ENTRY="+cmn.QuoteValue(slct.Entry)+" and CKEY="+cmn.QuoteValue("NONE"))>=1
				){
					UiMessages.MsgS(MessageTranslator.TransMsg(39279));
					cmn.RBTrans(MessageTranslator.TransMsg(29490));
					return false;
				}
				// INTVAL and FLOATVAL are taken from the grid's check boxes, because the grid may
				// hold an edit slct has not seen yet. An empty cell counts as unchecked.
				if(TextExtensions.isNotNull(GridUser.GetGridStr("INTVAL",GridUser.CurrentRow.Index,true)) && GridUser.GetGridBool("INTVAL",GridUser.CurrentRow.Index)){
					slct.IntVal=1;
				}else{
					slct.IntVal=0;
				}
				if(TextExtensions.isNotNull(GridUser.GetGridStr("FLOATVAL",GridUser.CurrentRow.Index,true)) && GridUser.GetGridBool("FLOATVAL",GridUser.CurrentRow.Index)){
					slct.FloatVal=1;
				}else{
					slct.FloatVal=0;
				}
				// Holds all the writes, so that the condition further down can skip the whole
				// group when nothing changed.
				Action saveRecords = () => {
					btnFlg=false;
					string clientSection = cmn.QuoteValue(LicenseManager.ToEncrypt("CLIENT",true,true));
					///フローティングライセンスの空き確認
					if(slct.FloatVal==1 && oldEntry==slct.Entry){
						int clientCount = UiMessages.GetClientCount();
						int userCount = UiMessages.GetClientUserIDCount();
						if(LicenseManager.ClientManager.UserID!=slct.Entry
							&& !cmn.ExistsSQL("select * from "+AppStartup.MngeTbl+" where USERID="+cmn.QuoteValue("ALL")+" and SECTION="+clientSection+" and "+cmn.SQL.Cast("TEXTVAL",true)+"="+cmn.QuoteValue(LicenseManager.ToEncrypt(slct.Entry.ToUpper(),true,true)))
							&& userCount>=clientCount
						){
							UiMessages.MsgS(MessageTranslator.TransMsg(44799));
							slct.FloatVal=0;
						}
					}

					///ユーザー情報
					record = UserRecordObj(slct);
					// Any row already under the new key is deleted first. When the ID is unchanged
					// this also deletes the old row, so the existence check below fails and a
					// fresh insert follows. For a rename from TARO to JIRO, the TARO row is
					// updated in place.
					string newUserKey = sqlcd(new TMngeRc{UserID="ALL",Section="USERS",Entry=slct.Entry,CKey="NONE"});
					if(cmn.ExistsSQL("select * from "+AppStartup.MngeTbl+newUserKey)){
						cmn.ExeSQL("delete from "+AppStartup.MngeTbl+newUserKey);
					}
					string oldUserKey = sqlcd(new TMngeRc{UserID="ALL",Section="USERS",Entry=oldEntry,CKey="NONE"});
					if(cmn.ExistsSQL("select * from "+AppStartup.MngeTbl+oldUserKey)){
						// When a floating user is renamed, the CLIENT slot assigned to the old ID
						// is released.
						if(TextExtensions.isNotNull(oldEntry) && slct.Entry!=oldEntry
							&& cmn.ExistsSQL("select * from "+AppStartup.MngeTbl+" where USERID="+cmn.QuoteValue("ALL")+" and SECTION='USERS' and ENTRY="+cmn.QuoteValue(oldEntry)+" and FLOATVAL='1'")
						){
							cmn.ExeSQL( "update "+AppStartup.MngeTbl+" set STRVAL="+cmn.QuoteValue("")+",TEXTVAL="+cmn.QuoteValue("")+cmn.SetInputDate(false)
								+" where USERID="+cmn.QuoteValue("ALL")
								+" and SECTION="+clientSection
								+" and "+cmn.SQL.Cast("TEXTVAL",true)+"="+cmn.QuoteValue(LicenseManager.ToEncrypt(oldEntry.ToUpper(),true,true))
							);
						}
						cmn.ExeSQL( "update "+AppStartup.MngeTbl+" set "
							+"STRVAL="+cmn.QuoteValue(record.StrVal)
							+",TEXTVAL="+cmn.QuoteValue(record.TextVal)
							+",ENTRY="+cmn.QuoteValue(record.Entry)
							+",INTVAL="+record.IntVal.ToString()
							+",FLOATVAL="+record.FloatVal.ToString()
							+cmn.SetInputDate(false)
							+oldUserKey
						);
					}else{
						insertTable.Insert(record);
					}

					///クライアント割当
					if(LicenseManager.ClientManager.UserID!=slct.Entry
						&& cmn.ExistsSQL("select * from "+AppStartup.MngeTbl+" where USERID="+cmn.QuoteValue("ALL")+" and SECTION='USERS' and ENTRY="+cmn.QuoteValue(slct.Entry)+" and FLOATVAL='1'")
						&& !cmn.ExistsSQL("select * from "+AppStartup.MngeTbl+" where USERID="+cmn.QuoteValue("ALL")+" and SECTION="+clientSection+" and "+cmn.SQL.Cast("TEXTVAL",true)+"="+cmn.QuoteValue(LicenseManager.ToEncrypt(slct.Entry.ToUpper(),true,true)))
					){
						// A floating user without a slot takes the free CLIENT slot with the
						// smallest ENTRY, one whose STRVAL and TEXTVAL are both null.
						cmn.ExeSQL("update "+AppStartup.MngeTbl+" set TEXTVAL="+cmn.QuoteValue(LicenseManager.ToEncrypt(slct.Entry,true,true))+cmn.SetInputDate(false)
							+" where USERID="+cmn.QuoteValue("ALL")
							+" and SECTION="+clientSection
							+" and ENTRY=(select min(ENTRY) from "+AppStartup.MngeTbl+" where USERID="+cmn.QuoteValue("ALL")+" and SECTION="+clientSection+" and "+cmn.SQL.IsNull("STRVAL",false)+" and "+cmn.IsNull(cmn.SQL.Cast("TEXTVAL",true),false)+")"
						);
					}
					// A user that is no longer floating gives up its slot by blanking it. The
					// logged-in client's own user is left out of both slot rules.
					if(LicenseManager.ClientManager.UserID!=slct.Entry
						&& cmn.ExistsSQL("select * from "+AppStartup.MngeTbl+" where USERID="+cmn.QuoteValue("ALL")+" and SECTION='USERS' and ENTRY="+cmn.QuoteValue(slct.Entry)+" and FLOATVAL='0'")
						&& 0!=cmn.GetInt("select count(*) from "+AppStartup.MngeTbl+" where USERID="+cmn.QuoteValue("ALL")+" and SECTION="+clientSection+" and "+cmn.SQL.IsNull("STRVAL",false)+" and "+cmn.SQL.Cast("TEXTVAL",true)+"="+cmn.QuoteValue(LicenseManager.ToEncrypt(slct.Entry.ToUpper(),true,true)))
					){
						cmn.ExeSQL( "update "+AppStartup.MngeTbl+" set STRVAL="+cmn.QuoteValue("")+",TEXTVAL="+cmn.QuoteValue("")+cmn.SetInputDate(false)
							+" where USERID="+cmn.QuoteValue("ALL")
							+" and SECTION="+clientSection
							+"and "+cmn.SQL.Cast("TEXTVAL", true)+"="+cmn.QuoteValue(LicenseManager.ToEncrypt(slct.Entry,true,true))
						);
					}

					///グループ情報
					record = GroupRecordObj(slct);
					// Group row, same pattern as the user row: clear the new key, then update the
					// old key's row to the new ID, or insert when there is no old row.
					string newGroupKey = sqlcd(new TMngeRc{UserID=slct.Entry,Section="GROUPS",Entry="MYGROUPID",CKey="NONE"});
					if(cmn.ExistsSQL("select * from "+AppStartup.MngeTbl+newGroupKey)){
						cmn.ExeSQL("delete from "+AppStartup.MngeTbl+newGroupKey);
					}
					string oldGroupKey = sqlcd(new TMngeRc{UserID=oldEntry,Section="GROUPS",Entry="MYGROUPID",CKey="NONE"});
					if(cmn.ExistsSQL("select * from "+AppStartup.MngeTbl+oldGroupKey)){
						// When the old ID still has settings rows in AppStartup.ContTbl, the user
						// may delete them before the group row moves to the new ID.
						if(CommonLib.ExistsSQL("select * from "+AppStartup.ContTbl+" where USERID="+cmn.QuoteValue(oldEntry))
							&& UiMessages.MsgDlgNo(MessageTranslator.TransMsg(41685)+"\r\n"+MessageTranslator.TransMsg(41686)+oldEntry,null)
						){
							CommonLib.ExeSQL("delete from "+AppStartup.ContTbl+" where USERID="+cmn.QuoteValue(oldEntry));
						}
						cmn.ExeSQL( "update "+AppStartup.MngeTbl+" set "
							+"TEXTVAL="+cmn.QuoteValue(record.TextVal)
							+",USERID="+cmn.QuoteValue(record.UserID)
							+cmn.SetInputDate(false)
							+oldGroupKey
						);
					}else{
						insertTable.Insert(record);
					}

					///権限情報
					record = RoleRecordObj(slct,roleName);
					// Role row, same pattern as the group row, written with the role list passed
					// in.
					string newRoleKey = sqlcd(new TMngeRc{UserID=slct.Entry,Section="ROLES",Entry="MYROLENAME",CKey="NONE"});
					if(cmn.ExistsSQL("select * from "+AppStartup.MngeTbl+newRoleKey)){
						cmn.ExeSQL("delete from "+AppStartup.MngeTbl+newRoleKey);
					}
					string oldRoleKey = sqlcd(new TMngeRc{UserID=oldEntry,Section="ROLES",Entry="MYROLENAME",CKey="NONE"});
					if(cmn.ExistsSQL("select * from "+AppStartup.MngeTbl+oldRoleKey)){
						if(CommonLib.ExistsSQL("select * from "+AppStartup.ContTbl+" where USERID="+cmn.QuoteValue(oldEntry))
							&& UiMessages.MsgDlgNo(MessageTranslator.TransMsg(41685)+"\r\n"+MessageTranslator.TransMsg(41686)+oldEntry,null)
						){
							CommonLib.ExeSQL("delete from "+AppStartup.ContTbl+" where USERID="+cmn.QuoteValue(oldEntry));
						}
						cmn.ExeSQL( "update "+AppStartup.MngeTbl+" set "
							+"TEXTVAL="+cmn.QuoteValue(record.TextVal)
							+",USERID="+cmn.QuoteValue(record.UserID)
							+cmn.SetInputDate(false)
							+oldRoleKey
						);
					}else{
						insertTable.Insert(record);
					}
					slct.AcceptChanges();
				};
				// Writes happen only for a new user, a changed row, or a flagged grid edit;
				// otherwise the transaction is just closed.
				if(TextExtensions.isNull(oldEntry) || TextExtensions.In(slct.DbState,DataRowState.Added,DataRowState.Modified) || btnFlg){
					saveRecords();
				}
				btnFlg=false;
				cmn.EndTrans(MessageTranslator.TransMsg(29490));
			} catch (Exception ex) {
				// Any exception rolls the whole save back and is reported by RBTransErr. Callers
				// treat false as "stay on this row".
				succeeded=false;
				cmn.RBTransErr(MessageTranslator.TransMsg(29490),ex);
			}
			return succeeded;
		}

		/// <summary>
		/// Returns the checked roles of the current grid row as a list with a leading comma, for
		/// example ",Admin,Sales", or null when none is checked. KounyuuOpt is always left out.
		/// </summary>
		private string GetRoleList() {
			string roleName;
			string roles=null;
			foreach(Role role in Fields.AllRoleList){
				roleName=role.Name;
				if(roleName!="KounyuuOpt" && GridUser.GridExist(roleName)
					&& TextExtensions.isNotNull(GridUser.GetGridStr(roleName,GridUser.CurrentRow.Index,true))
					&& GridUser.GetGridBool(roleName,GridUser.CurrentRow.Index)){
					roles=roles+","+roleName;
				}
			}
			return roles;
		}

		/// <summary>
		/// Before the grid leaves a row, saves it if it was edited. A failed check or save cancels
		/// the row change, so focus stays on the row in error.
		/// </summary>
		private void On_TabUser_RowValidating(object sender, DataGridViewCellCancelEventArgs e) {
			// Code that changes rows sets Mada, so those changes neither save nor block.
			if(Mada){return;}
			GridUser.EndEdit();
			if(btnFlg || TextExtensions.In(slct.DbState,DataRowState.Added,DataRowState.Modified)){
				if(CheckUserGridData()){
					e.Cancel=true;
					return;
				}
				if(!SaveUser(GetRoleList())){
					e.Cancel=true;
					return;
				}
				btnFlg=false;
				// Reloads after a successful save so that the grid shows the stored, and again
				// decrypted, values.
				ReloadUserGrid();
			}
		}

		///<summary>セル値の入力チェック　エラーならtrue</summary>
		private bool CheckCellValue(int col, string val) {
			// Shows a message for the first rule the value breaks and returns true when it is
			// invalid; each column has its own rules.
			bool err=false;
			// An empty ID is an error. If the display name is empty too, the row is taken as an
			// abandoned new row and cancelled; otherwise the user is asked for an ID. IDs may not
			// contain half- or full-width spaces, may not exceed 20 characters or the INPUTUSER
			// column length, and may not match a group name.
			if(col==ENTRY){
				if(TextExtensions.isNull(val)){
					if(TextExtensions.isNull(GridUser.GetGridStr("STRVAL",true))){
						btnAddDel_Click(bSrvWin.nvCancel,null);
						btnFlg=false;
						err=true;
					}else{
						UiMessages.MsgS(MessageTranslator.TransMsg(29492));
						err=true;
					}
				}else if(val.Contains(" ") || val.Contains("\u3000")){
					UiMessages.MsgS(MessageTranslator.TransMsg(35606));
					err=true;
				}else if(val.Length>20){
					UiMessages.MsgS(MessageTranslator.TransMsg(40727));
					err=true;
				}else if(val.Length>UiMessages.GetColumnLength(AppStartup.MngeTbl,"INPUTUSER",true)){
					UiMessages.MsgS(MessageTranslator.TransMsg(40728));
					err=true;
				}else if(cmn.GetInt("select count(*) from "+AppStartup.MngeTbl+" where USERID="+cmn.QuoteValue("ALL")+" and SECTION="+cmn.QuoteValue("GROUPS")+" and ENTRY="+cmn.QuoteValue(val))>=1){
					UiMessages.MsgS(MessageTranslator.TransMsg(29493));
					err=true;
				}
			}else if(col==STRVAL && TextExtensions.isNull(val)){
				UiMessages.MsgS(MessageTranslator.TransMsg(29494));
				err=true;
			}else if(col==TEXTVAL){
				// A blank password is allowed only when blank passwords are permitted or Windows
				// user IDs are in use. A non-blank one must consist only of the characters in the
				// pattern.
				if(!SystemSettings.PermitBlankPassword && !SystemSettings.UseWinUserID && TextExtensions.isNull(val)){
					UiMessages.MsgS(MessageTranslator.TransMsg(28936));
					err=true;
				}else if(TextExtensions.isNotNull(val) && !System.Text.RegularExpressions.Regex.IsMatch(val,"^[a-zA-Z0-9~!#$%^&`*+;:\"'?/|{}.=_,-<>@]+$")){
					UiMessages.MsgS(MessageTranslator.TransMsg(29496));
					err=true;
				}
			}else if(col==INTVAL && val=="False"){
				// Unchecking INTVAL is allowed only while another row still has it checked.
				// Otherwise the edit is cancelled with the NOADMIN message.
				err=true;
				for(int i = 0;i<GridUser.RowCount;i++){
					if(i!=GridUser.CurrentRow.Index && GridUser[INTVAL,i].Value.ToString()=="True"){
						err=false;
						break;
					}
				}
				if(err){
					UiMessages.MsgS(NOADMIN);
					GridUser.CancelEdit();
				}
			}
			return err;
		}

		/// <summary>
		/// Cell checks run only after the form has been shown, so binding during load raises no
		/// messages.
		/// </summary>
		private void On_GridUser_CellValidating(object sender, DataGridViewCellValidatingEventArgs e) {
			string val = e.FormattedValue.ToString();
			int col = e.ColumnIndex;
			if(Current.thisShown){
				e.Cancel = CheckCellValue(col,val);
			}
		}

		///<summary>カレント行の全セルの入力チェック　エラーならtrue</summary>
		private bool CheckUserGridData() {
			// Runs every column of the current row rather than stopping at the first error, so
			// every broken rule shows its message. The result is true if any column failed.
			bool hasError=false;
			for(int i = 0;i<GridUser.ColumnCount;i++){
				bool err = CheckCellValue(i,GridUser.GetGridStr(i,GridUser.CurrentRow.Index,true));
				if(err){hasError=err;}
			}
			return hasError;
		}
		#endregion

		#region テーブルからの取得

		/// <summary>
		/// Carries a group's settings rows in AppStartup.ContTbl over to the new name, depending on
		/// SystemSettings.UserGroupChngHouhou, in a transaction of its own. Failures are rolled
		/// back and only pooled, not thrown.
		/// </summary>
		public void SetteiUpdate(string OrgGroup, string NewGroup) {
			try {
				CommonLib.BeginTrans(MessageTranslator.TransMsg(29497),false);
				OrgGroup = cmn.QuoteValue(OrgGroup);
				NewGroup = cmn.QuoteValue(NewGroup);
				// Mode 0 moves the rows to the new name, first deleting rows the new name already
				// has whenever the old name has some. Mode 1 deletes the old name's rows, and any
				// other value leaves them as they are.
				switch (SystemSettings.UserGroupChngHouhou) {
					case 0:
						string sk = "delete from "+AppStartup.ContTbl+" where USERID = "+NewGroup;
						sk += " and exists ( select 'x' from "+AppStartup.ContTbl+" where USERID = "+OrgGroup+" )";
						CommonLib.ExeSQL( sk	);
						string sx ="update "+AppStartup.ContTbl+" set USERID = "+NewGroup+cmn.SetInputDate(false)+" where USERID = "+OrgGroup;
						CommonLib.ExeSQL( sx );
						break;
					case 1:
						CommonLib.ExeSQL( "delete  from "+AppStartup.ContTbl+" where USERID="+OrgGroup );
						break;
					default : break;
				}
				CommonLib.EndTrans(MessageTranslator.TransMsg(29497));
			}catch (Exception) {
				CommonLib.RBTrans(MessageTranslator.TransMsg(29497));
				Err.Pool(MessageTranslator.TransMsg(29498));
			}

		}
		#endregion

		#region 削除時のSQL文作成共通メソッド

		/// <summary>
		/// Deletes slct's current user for the bulk delete. A row only added in the grid is just
		/// removed; otherwise the USERS row is deleted first, and the CLIENT slot, group, role and
		/// optionally settings rows follow only if exactly one user row went.
		/// </summary>
		public void DeleteRecord(bool DelCont) {
			GridUser.EndEdit();
			int crnt = slct.CurrentIndex;
			if (slct.Table.Rows[crnt].RowState == DataRowState.Added) {
				slct.Table.Rows[crnt].Delete();
				return;
			}else{
				string json="";
				try {
					// Every database step from here is in one transaction, and any exception rolls
					// it back and leaves the grid row in place.
					cmn.BeginTrans(AppGlobals.cDhDelTransName,false);
					json = slct.Entry;
					string sql;
					string	Kensaku = " where USERID="+cmn.QuoteValue("ALL")
						+" and SECTION="+cmn.QuoteValue("USERS")
						+" and ENTRY="+cmn.QuoteValue(slct.Entry)
						+" and CKEY="+cmn.QuoteValue("NONE");
					sql = "delete from "+slct.tName+Kensaku;
					// Any count other than 1 means the key did not match exactly one user. The
					// work is rolled back and the SQL reported through Err.Exit.
					if(cmn.ExeSQL(sql)==1) {
						cmn.ExeSQL( "update "+AppStartup.MngeTbl+" set "
							+"STRVAL="+cmn.QuoteValue("")+","
							+"TEXTVAL="+cmn.QuoteValue("")
							+cmn.SetInputDate(false)
							+" where USERID="+cmn.QuoteValue("ALL")
							+" and SECTION="+cmn.QuoteValue(LicenseManager.ToEncrypt("CLIENT" ,true,true))
							+"and "+cmn.SQL.Cast("TEXTVAL",true)+"="+cmn.QuoteValue(LicenseManager.ToEncrypt(json  ,true,true))
						);
						cmn.ExeSQL( "delete from "+AppStartup.MngeTbl+" "
							+"where USERID="+cmn.QuoteValue("ALL")
							+" and SECTION="+cmn.QuoteValue("USERS")
							+" and ENTRY="+cmn.QuoteValue(json)
							+" and CKEY="+cmn.QuoteValue("NONE")
						);
						cmn.ExeSQL( "delete from "+AppStartup.MngeTbl+" "
							+"where USERID="+cmn.QuoteValue(json)
							+" and SECTION="+cmn.QuoteValue("GROUPS")
							+" and ENTRY="+cmn.QuoteValue("MYGROUPID")
							+" and CKEY="+cmn.QuoteValue("NONE")
						);
						cmn.ExeSQL( "delete from "+AppStartup.MngeTbl+" "
							+"where USERID="+cmn.QuoteValue(json)
							+" and SECTION="+cmn.QuoteValue("ROLES")
							+" and ENTRY="+cmn.QuoteValue("MYROLENAME")
							+" and CKEY="+cmn.QuoteValue("NONE")
						);
						if(DelCont) {
							CommonLib.ExeSQL( "delete from "+AppStartup.ContTbl+" "
								+"where USERID="+cmn.QuoteValue(json)
							);
						}
						slct.Table.Rows[slct.CurrentIndex].Delete();
						cmn.EndTrans(AppGlobals.cDhDelTransName);
						// Accepting a deleted row removes it from the table. The following check
						// accepts one more row if deleted rows are still pending.
						slct.Table.Rows[slct.CurrentIndex].AcceptChanges();
						if(slct.Table.GetChanges(DataRowState.Deleted) != null && slct.Table.GetChanges(DataRowState.Deleted).Rows.Count > 0) {
							slct.Table.Rows[slct.CurrentIndex + 1].AcceptChanges();
						}
					}else {
						cmn.RBTrans(AppGlobals.cDhDelTransName);
						AppStartup.Err.Exit(MessageTranslator.TransMsg(28243) + "\r\n" + sql);
						return;
					}
				} catch (Exception ex) {
					cmn.RBTransErr(AppGlobals.cDhDelTransName, ex);
					return;
				}
				// Selects the row at the binding position and runs the RowEnter mapping, so slct
				// points at the row the grid now shows.
				if(GridUser.CurrentRow!=null && slct.Table.Rows.Count > 0) {
					GridUser[0,bSrcUser.Position].Selected = true;
				}
				//次行を再表示し画面データをそろえる
				if(GridUser.CurrentCell != null) {
					DataGridViewCellEventArgs ce =
						new DataGridViewCellEventArgs(GridUser.CurrentCell.ColumnIndex,GridUser.CurrentCell.RowIndex);
					On_GridUser_RowEnter(null,ce);
				}
			}
		}

		/// <summary>
		/// Stops deleting a group from the main tab while any user's MYGROUPID still names it.
		/// </summary>
		public override void EachCheckDeleteRecord(DataHouseControl Dh) {
			if(Dh == MainDh){///グループ名削除時にそのグループに所属するユーザーがいたら削除不可とする
				if(cmn.GetInt(
							" select count(*) from "+AppStartup.MngeTbl+
							" where SECTION="+cmn.QuoteValue("GROUPS")+
							" and ENTRY="+cmn.QuoteValue("MYGROUPID")+
							" and "+cmn.SQL.Cast("TEXTVAL",true)+" = "+cmn.QuoteValue(Dh.Database.Entry)
					   )>0){
					AppStartup.Err.Exit(MessageTranslator.TransMsg(32407)+"\r\n"+MessageTranslator.TransMsg(32408)+"\r\n"+MessageTranslator.TransMsg(32409));
				}
			}
		}

		#endregion

		#region グループ選択リスト
		/// <summary>
		/// Builds the group drop-down from the GROUPS rows as ENTRY:TEXTVAL pairs, always starting
		/// with ALL. With one group SALES whose text is Sales the list is "ALL:ALL;SALES:Sales;".
		/// </summary>
		public  void MakeDDList(ref DataGridViewComboBoxColumn clm) {
			MngeData2 bSrvWork = new MngeData2(cmn);
			string list="ALL:ALL;";
			string sql=
				"select ENTRY,TEXTVAL "+
				" from "+AppStartup.MngeTbl+
				" where USERID = "+cmn.QuoteValue("ALL")+
				" and SECTION = "+cmn.QuoteValue("GROUPS".ToUpper())+
				" and CKEY = "+cmn.QuoteValue("NONE")+
				" ORDER BY ENTRY";
			if(bSrvWork.GetSQL(sql)){
				do{
					list+= bSrvWork.Entry+":"+bSrvWork.TextVal+";";
				}while(bSrvWork.Next());
			}
			ClickInvoker.AddDDList(ref clm,list,typeof(string));
		}


		#endregion

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// Disposes the designer container, then the base form.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if ( disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#region 基本フォーム

		private MacroMenuItem MenuWinUser;
		private TransactionPanel dPnlWinUser;
		private Label label11;
		private TextBoxWithLabel EdtFilter;
		private TextBoxWithLabel EdtLDAPserver;
		/// <summary>
		/// Builds the directory-import panel with its server and filter fields, which are bound by
		/// property name to LDAPServerName and LDAPFilter.
		/// </summary>
		private void InitializeComponent() {
			this.MenuWinUser = new MacroMenuItem();
			this.dPnlWinUser = new TransactionPanel();
			this.label11 = new System.Windows.Forms.Label();
			this.EdtFilter = new TextBoxWithLabel();
			this.EdtLDAPserver = new TextBoxWithLabel();
			((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
			this.DPanelSQL.SuspendLayout();
			this.TabCntMain.SuspendLayout();
			this.TabMain.SuspendLayout();
			this.TabSub.SuspendLayout();
			this.DPnlTrans.SuspendLayout();
			this.BatchPanel.SuspendLayout();
			this.DPnlCale.SuspendLayout();
			this.SplitBase.SuspendLayout();
			this.DPnlSort.SuspendLayout();
			this.plSort.SuspendLayout();
			this.dPnlWinUser.SuspendLayout();
			this.SuspendLayout();
			// 
			// DPanelSQL
			// 
			this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
			// 
			// DPnlTrans
			// 
			this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
			this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
			// 
			// BatchPanel
			// 
			this.BatchPanel.Location = new System.Drawing.Point(487, 171);
			this.BatchPanel.Margin = new System.Windows.Forms.Padding(3, 3, 3, 3000);
			this.BatchPanel.Padding = new System.Windows.Forms.Padding(0, 0, 300, 300);
			this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
			this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
			this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
			this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
			// 
			// CBxDelete
			// 
			this.CBxDelete.Location = new System.Drawing.Point(28, 159);
			// 
			// DPnlCale
			// 
			this.DPnlCale.Controls.SetChildIndex(this.Calendar, 0);
			// 
			// DPnlSort
			// 
			this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);
			// 
			// MenuWinUser
			// 
			this.MenuWinUser.Name = "MenuWinUser";
			this.MenuWinUser.Size = new System.Drawing.Size(172, 22);
			this.MenuWinUser.Text = MessageTranslator.TransMsg(29508);
			this.MenuWinUser.Click += new System.EventHandler(this.MenuWinUser_Click);
			// 
			// dPnlWinUser
			// 
			this.dPnlWinUser._BtnCancelText = MessageTranslator.TransMsg(3770);
			this.dPnlWinUser._BtnDoText = MessageTranslator.TransMsg(10252);
			this.dPnlWinUser._CanClose = true;
			this.dPnlWinUser._DPnlStyle = AppGlobals.DPnlStyle.InTrans;
			this.dPnlWinUser._HeaderText = MessageTranslator.TransMsg(29508);
			this.dPnlWinUser.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.dPnlWinUser.Controls.Add(this.label11);
			this.dPnlWinUser.Controls.Add(this.EdtFilter);
			this.dPnlWinUser.Controls.Add(this.EdtLDAPserver);
			this.dPnlWinUser.Location = new System.Drawing.Point(23, 85);
			this.dPnlWinUser.MinimumSize = new System.Drawing.Size(100, 28);
			this.dPnlWinUser.Name = "dPnlWinUser";
			this.dPnlWinUser.Size = new System.Drawing.Size(433, 163);
			this.dPnlWinUser.TabIndex = 38;
			this.dPnlWinUser.Visible = false;
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(22, 41);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(378, 32);
			this.label11.TabIndex = 3;
			this.label11.Text = MessageTranslator.TransMsg(29509);
			// 
			// EdtFilter
			// 
			this.EdtFilter.EditorWidth = 246;
			this.EdtFilter._Caption = MessageTranslator.TransMsg(29510);
			this.EdtFilter._DefNum = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.EdtFilter._FieldType = AppGlobals.TFieldType.ftString;
			this.EdtFilter._ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.EdtFilter._LblPos = AppGlobals.EditLabelPos.Left;
			this.EdtFilter.MaxValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.EdtFilter.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.EdtFilter._PropertyName = "LDAPFilter";
			this.EdtFilter._RowCount = 0;
			this.EdtFilter._StrVal = "";
			this.EdtFilter.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.EdtFilter.LabelForeColor = System.Drawing.SystemColors.ControlText;
			this.EdtFilter.Location = new System.Drawing.Point(22, 113);
			this.EdtFilter.Name = "EdtFilter";
			this.EdtFilter.ScrollBars = System.Windows.Forms.ScrollBars.None;
			this.EdtFilter.Size = new System.Drawing.Size(378, 20);
			this.EdtFilter.TabIndex = 2;
			this.EdtFilter.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.EdtFilter.EditorFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.EdtFilter.TxBxForeColor = System.Drawing.SystemColors.ControlText;
			// 
			// EdtLDAPserver
			// 
			this.EdtLDAPserver.EditorWidth = 246;
			this.EdtLDAPserver._Caption = MessageTranslator.TransMsg(28831);
			this.EdtLDAPserver._DefNum = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.EdtLDAPserver._FieldType = AppGlobals.TFieldType.ftString;
			this.EdtLDAPserver._ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.EdtLDAPserver._LblPos = AppGlobals.EditLabelPos.Left;
			this.EdtLDAPserver.MaxValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.EdtLDAPserver.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.EdtLDAPserver._PropertyName = "LDAPServerName";
			this.EdtLDAPserver._RowCount = 0;
			this.EdtLDAPserver._StrVal = "";
			this.EdtLDAPserver.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.EdtLDAPserver.LabelForeColor = System.Drawing.SystemColors.ControlText;
			this.EdtLDAPserver.Location = new System.Drawing.Point(22, 82);
			this.EdtLDAPserver.Name = "EdtLDAPserver";
			this.EdtLDAPserver.ScrollBars = System.Windows.Forms.ScrollBars.None;
			this.EdtLDAPserver.Size = new System.Drawing.Size(378, 20);
			this.EdtLDAPserver.TabIndex = 1;
			this.EdtLDAPserver.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.EdtLDAPserver.EditorFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.EdtLDAPserver.TxBxForeColor = System.Drawing.SystemColors.ControlText;
			// 
			// EnvUser
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.ClientSize = new System.Drawing.Size(1272, 640);
			this.Controls.Add(this.dPnlWinUser);
			this.Name = "EnvUser";
			this.Text = "EnvUser";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EnvUser_FormClosing);
			this.Controls.SetChildIndex(this.DPnlSort, 0);
			this.Controls.SetChildIndex(this.SplitBase, 0);
			this.Controls.SetChildIndex(this.DPnl10Key, 0);
			this.Controls.SetChildIndex(this.DPnlCale, 0);
			this.Controls.SetChildIndex(this.dPnlWinUser, 0);
			this.Controls.SetChildIndex(this.BatchPanel, 0);
			this.Controls.SetChildIndex(this.DockPanelCondition, 0);
			this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
			this.Controls.SetChildIndex(this.PnlHeader, 0);
			this.Controls.SetChildIndex(this.DPnlTrans, 0);
			this.Controls.SetChildIndex(this.DPanelSQL, 0);
			((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
			this.DPanelSQL.ResumeLayout(false);
			this.DPanelSQL.PerformLayout();
			this.TabCntMain.ResumeLayout(false);
			this.TabMain.ResumeLayout(false);
			this.TabSub.ResumeLayout(false);
			this.DPnlTrans.ResumeLayout(false);
			this.DPnlTrans.PerformLayout();
			this.BatchPanel.ResumeLayout(false);
			this.BatchPanel.PerformLayout();
			this.DPnlCale.ResumeLayout(false);
			this.DPnlCale.PerformLayout();
			this.SplitBase.ResumeLayout(false);
			this.DPnlSort.ResumeLayout(false);
			this.DPnlSort.PerformLayout();
			this.plSort.ResumeLayout(false);
			this.plSort.PerformLayout();
			this.dPnlWinUser.ResumeLayout(false);
			this.dPnlWinUser.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
		/// <summary>
		/// Hands dPnlWinUser.Switch the server field.
		/// </summary>
		private void MenuWinUser_Click(object sender,EventArgs e){
			dPnlWinUser.Switch(EdtLDAPserver);
		}
		/// <summary>
		/// Imports users from a directory after confirmation. For each search result it adds a
		/// USERS, GROUPS and ROLES row set, with an empty password, group ALL and no roles, unless
		/// any of the three keys exists already.
		/// </summary>
		private void btnAD_Click(object sender,EventArgs e){
			try {
				if(!UiMessages.MsgDlg(
					 MessageTranslator.TransMsg(35607)+"\r\n"+
					 MessageTranslator.TransMsg(45922)+"\r\n"+
					 MessageTranslator.TransMsg(35608)+"\r\n"+
					 MessageTranslator.TransMsg(40729)
				)){return;}
				cmn.BeginTrans(MessageTranslator.TransMsg(29506),false);
				// Connects with secure authentication to the path in SystemSettings.LDAPServerName
				// and searches with SystemSettings.LDAPFilter.
				System.DirectoryServices.DirectoryEntry de = new System.DirectoryServices.DirectoryEntry(SystemSettings.LDAPServerName);
				de.AuthenticationType = System.DirectoryServices.AuthenticationTypes.Secure;
				System.DirectoryServices.DirectorySearcher search = new System.DirectoryServices.DirectorySearcher(de);
				search.Filter = SystemSettings.LDAPFilter;
				System.DirectoryServices.SearchResultCollection results = search.FindAll();
				if(results==null){
					UiMessages.MsgS(MessageTranslator.TransMsg(29507));
					cmn.RBTrans(MessageTranslator.TransMsg(29506));
					dPnlWinUser.Switch();
					return;
				}

				// IDs that exceed 20 characters after removing spaces are collected here and
				// reported together at the end instead of being imported.
				List<string> dangerUser=new List<string>();
				TMngeRc entry = new TMngeRc();
				TMngeRc grp = new TMngeRc();
				TMngeRc role = new TMngeRc();
				// The three TMngeRc objects are reused for every result, so each field is set
				// again on each pass before the key check.
				Func<TMngeRc,string> keyWhere = sqlcd;
				foreach(System.DirectoryServices.SearchResult result in results){
					// The ID is the sAMAccountName when present, else cn. The display name is
					// displayName when present, else the ID.
					string entryN=(string)result.Properties["cn"][0];
					string strval="";
					if(result.Properties["sAMAccountName"].Count>0){
						entryN = (string)result.Properties["sAMAccountName"][0];
					}
					string udN=entryN;
					if(result.Properties["displayName"].Count>0){
						strval = (string)result.Properties["displayName"][0];
					}
					else {
						strval = entryN;
					}
					// Half- and full-width spaces are removed from the ID, since CheckCellValue
					// rejects IDs containing them.
					if(entryN.Contains(" ")){entryN=entryN.Replace(" ", "");}
					if(entryN.Contains('　')){entryN=entryN.Replace("　","");}
					if(entryN.Length>20){
						dangerUser.Add(udN);continue;
					}
					entry.UserID="ALL";
					entry.Section=TextExtensions.Substr("USERS"          ,     0,40);
					entry.Entry	=TextExtensions.Substr(entryN    ,     0,20);
					entry.CKey	="NONE";
					entry.TextVal=				 "";
					entry.StrVal=strval;
					entry.IntVal=				 0;

					grp.UserID=TextExtensions.Substr(entryN  ,     0,20);
					grp.Section="GROUPS";
					grp.Entry="MYGROUPID";
					grp.TextVal="ALL";
					grp.CKey	="NONE";

					role.UserID=TextExtensions.Substr(entryN  ,     0,20);
					role.GroupLevel=99;
					role.Section="ROLES";
					role.Entry="MYROLENAME";
					role.CKey	="NONE";
					role.TextVal="";
					// A user is inserted only when all three keys are free, so a run never
					// overwrites or half-duplicates an existing user.
					if(cmn.GetInt("select count(*) from "+AppStartup.MngeTbl+keyWhere(entry)) +
							cmn.GetInt("select count(*) from "+AppStartup.MngeTbl+keyWhere(grp))+
							cmn.GetInt("select count(*) from "+AppStartup.MngeTbl+keyWhere(role)) ==0){
						slct.Insert(entry);
						slct.Insert(grp);
						slct.Insert(role);
					}
				}
				// The grid is reloaded so that imported users appear while the transaction is
				// still open.
				Redisplay(0);
				if(dangerUser.Count>0){
					UiMessages.MsgS(MessageTranslator.TransMsg(40730)+"\r\n\r\n"+MessageTranslator.TransMsg(36157)+"\r\n"+TextExtensions.Text(dangerUser));
				}
				// The import's open transaction is passed to dPnlWinUser.SetTrans, and any
				// exception before this point rolls it back through RBTransErr.
				dPnlWinUser.SetTrans(true,MessageTranslator.TransMsg(29506),null,true);


			}catch (Exception ex) {
				cmn.RBTransErr(MessageTranslator.TransMsg(29506),ex);
			}
		}
		#endregion
	}
}
