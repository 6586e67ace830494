/*
 * Runs the stock maintenance screen on the shared DataEntryForm base, with two extra tabs whose
 * data houses are registered in Each_Load, and a read-only panel showing the rows linked to the
 * current stock record. That panel is filled by GetSikaData, which is called from the menu item,
 * from a cell double-click and from row entry. All three paths run only with the Rireki option,
 * and each wraps the load in a SqlHelper transaction. The menu handlers add missing code/storage
 * rows to the stock table, either from the item master or from configured external tables, and
 * then reload the active grid. The update and delete checks block changes to history rows and
 * deletion of rows that still hold stock.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using AlneNix;

namespace OrderEntry
{
	/// <summary>在庫参作成</summary>
	public class QZaikForm : DataEntryForm
	{
		/// <summary>インスタンス</summary>
		public static QZaikForm Instance;
		/// <summary>追加の Lib</summary>
		public QZaikFormLib FrmLib;
		public static Type FormType = typeof(QZaikForm);

		/// <summary>探索用</summary>
		public DataHouseControl SikaDh;
		/// <summary>土台 当月</summary>
		public DataHouseControl TougetuDh;
		/// <summary>土台 締後</summary>
		public DataHouseControl TeikaDh;

	private System.ComponentModel.IContainer components = null;

	/// <summary>
	/// MenuAdd and MenuReadZaik are placed in the data-management drop-down in Each_Load, while
	/// MenuSika goes on the main menu only when the Rireki option is on.
	/// </summary>
	public MacroMenuItem MenuAdd;
	public MacroMenuItem MenuReadZaik;
	public MacroMenuItem MenuSika;
	/// <summary>在庫を参照する</summary>
	public TransactionPanel PurchasePanel;
	private System.Windows.Forms.TabPage TabTougetu;
	private SplitPanelControl PnlBaseTougetu;
	private System.Windows.Forms.TabPage TabTeika;
	private SplitPanelControl PnlBaseTeika;

	/// <summary>在庫参作成</summary>
	public QZaikForm()
		{
			//Info 必要なら設定を変更します。
			this.FrmCnt.UseMainMei = true;
			// These FrmCnt switches are set before InitializeComponent and the Lib assignment. The
			// left and right side panels are turned off, and the sub data house, tab control and
			// tree view are turned on.
			this.FrmCnt.UseSubDh = true;
			this.FrmCnt.UseTabCnt = true;
			this.FrmCnt.UseLeftPanel = false;
			this.FrmCnt.UseSubMei = true;
			this.FrmCnt.UseRightPanel = false;
			this.FrmCnt.UseTreeView = true;

			this.InitializeComponent();
			
			FrmLib = new QZaikFormLib();
			Lib = FrmLib;
		}



/// <summary>Each 共通処理(接続後の処理)</summary>
/// <param name="sender"></param><param name="e"></param>
		public override void Each_Load(object sender, EventArgs e)
		{
			// The numbers 2 and 3 match the TabIndex values that InitializeComponent gives
			// TabTougetu and TabTeika. Each tab gets a data house built from MainDh, with its grid
			// and detail areas in the two halves of the tab's split panel.
			SetAllDh(ref TougetuDh, MainDh, 2, TabTougetu, true, PnlBaseTougetu.Panel1, PnlBaseTougetu.Panel2, PnlBaseTougetu, true, true);
			SetAllDh(ref TeikaDh, MainDh, 3, TabTeika, true, PnlBaseTeika.Panel1, PnlBaseTeika.Panel2, PnlBaseTeika, true, true);		//Info 在庫参は締前を作らない

			if (AlneNix.AppStartup.Opt.Rireki)
			{
				// Only the placement depends on Rireki. The Click handler below is attached either
				// way, and MenuSika_Click itself returns at once when the option is off.
				this.MenuMain.Items.Insert(2, this.MenuSika);
			}

			this.MenuSika.Click += new System.EventHandler(this.MenuSika_Click);
			this.MenuDataKanri.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
																																															this.MenuAdd,
																																															this.MenuReadZaik,
																																															this.MenuHenkan});
			//Var 探索用
			SetAllDh(ref SikaDh, null, 4, null, false, null, null, null, false, true);

			this.SikaDh.Grid.Parent = this.PurchasePanel;
			ClickInvoker.SetFill(this.SikaDh.Grid, this.PurchasePanel);

			// With the confirm and cancel buttons removed, PurchasePanel only displays data, which
			// matches the read-only settings applied in GetSikaData.
			this.PurchasePanel.Header.DelBtn(this.PurchasePanel.BtnDo);
			this.PurchasePanel.Header.DelBtn(this.PurchasePanel.BtnCancel);


			this.MenuReadZaik.Enabled = AlneNix.AppStartup.Opt.Jyuchuu;



			// After the child-index calls in InitializeComponent the order is TabMain, TabSub,
			// TabTougetu, TabTeika. Removing index 1 and adding TabSub again moves the sub tab to
			// the last position.
			TabCntMain.Controls.RemoveAt(1);
			TabCntMain.Controls.Add(this.TabSub);
		}

		/// <summary>アクティブ Dh を決める</summary>
		public override void SetActiveDh()
		{
			// The base method chooses a default first, and the branches below override it only
			// when one of this form's two extra tabs is selected.
			base.SetActiveDh();

			if(TabCntMain.SelectedTab == TabTougetu)
			{
				this.ActiveDh = this.TougetuDh;
				this.ActivePnl = this.PnlBaseTougetu;
			}
			else if(TabCntMain.SelectedTab == TabTeika)
			{
				this.ActiveDh = this.TeikaDh;
				this.ActivePnl = this.PnlBaseTeika;
			}
		}



		/// <summary>SQL 文を作る。</summary>
		public override void PrepareSQL(DataHouseControl Dh, ref string SelectStr, ref string FromStr, ref string WhereStr, ref string UnionStr, ref string OrderByStr)
		{
			// The base method builds the clause strings, and the two placeholders are then
			// replaced for every data house. A clause without the placeholder passes through
			// unchanged.
			base.PrepareSQL(Dh, ref SelectStr, ref FromStr, ref WhereStr, ref UnionStr, ref OrderByStr);
			//Var 単価算出用に年月を入れる
			FromStr = FromStr.Replace("[NENGETU]", SqlHelper.MojiIns(SqlHelper.GetZengetu()));
			// [SIKAZAIKRATE] becomes a CASE expression. It gives 0 when SIKAZAIK is 0, and
			// otherwise ((ATUMIPRICE-ASUMPRICE) + SSUMPRICE*0.01*rate)*SIKAZAIK, using i2's
			// STUMIPRICE instead when ATUMIPRICE is 0. For example, with ATUMIPRICE 120, ASUMPRICE
			// 100, SSUMPRICE 100, a rate of 5 and SIKAZAIK 3, the result is (20+5)*3 = 75.
			SelectStr = SelectStr.Replace("[SIKAZAIKRATE]", SqlHelper.SQL.Case("", new AlneNix.WhenThenPair("z.SIKAZAIK=0", "0"), SqlHelper.SQL.Case("", new AlneNix.WhenThenPair("z.ATUMIPRICE<>0", "((z.ATUMIPRICE - z.ASUMPRICE) + (i2.SSUMPRICE * 0.01 * " + UiMessages.ConvS(SystemSettings.SikaZaikRate, false) + ")) * z.SIKAZAIK"), "((i2.STUMIPRICE - i2.SSUMPRICE) + (i2.SSUMPRICE * 0.01 * " + UiMessages.ConvS(SystemSettings.SikaZaikRate, false) + ")) * z.SIKAZAIK")));
		}


		/// <summary>タブが変わった時</summary>
		public override void TabChanged()
		{
			base.TabChanged();

			// The sub data house has no linked-row view, so PurchasePanel is hidden and temporary
			// writes are disabled while the sub data house is active.
			if(ActiveDh == SubDh)
			{
				this.MenuTempCanWrite.Enabled = false;
				if(this.PurchasePanel.Visible)
				{
					this.PurchasePanel.Visible = false;
				}
			}
			else
			{
				this.MenuTempCanWrite.Enabled = true;
			}
		}


		#region 参照
		/// <summary>参照データを取得する</summary>
		public void GetSikaData()
		{
			// Nothing is loaded unless Rireki is on and PurchasePanel is currently visible, so
			// callers can invoke this method after toggling the panel without checking its state.
			if(AlneNix.AppStartup.Opt.Rireki)
			{
				if(PurchasePanel.Visible)
				{
					this.SikaDh.ReadOnlyGrid = true;
					this.SikaDh.ReadOnlyMei = true;
					this.SikaDh.SetReadOnlyAndColor(true, true, false, true, "");
					this.PurchasePanel.BringToFront();

					// The filter keeps rows with the same CODE and HOKAN as the current main
					// record that either have ZAN above zero or AKUBU equal to 'A', and that have
					// DORIREKIKO other than 2.
					this.SikaDh.WhereOrgStr = " CODE=" + SqlHelper.MojiIns(MainData.Code) + " and HOKAN=" + SqlHelper.MojiIns(MainData.Hokan) + " and (ZAN>0 or AKUBU=" + SqlHelper.MojiIns("A") + ") and DORIREKIKO<>2";
					SikaDh.GetSiboriData(true);
				}
			}
		}

		/// <summary>メニュウ出荷のイベント</summary>
		public void MenuSika_Click(object sender, EventArgs _e1)
		{
			if(AlneNix.AppStartup.Opt.Rireki == false){return;}
			try
			{
				SqlHelper.BeginTrans(MessageTranslator.TransMsg(30680/*出荷を参照する*/), true);


				// Switch runs before the load, and GetSikaData reads data only if the panel is
				// visible afterwards. A click that hides the panel therefore loads nothing.
				PurchasePanel.Switch();
				GetSikaData();

				SqlHelper.EndTrans(MessageTranslator.TransMsg(30680));
			}
			catch(Exception cc)
			{
				SqlHelper.RBTransShowErrOldStyle(MessageTranslator.TransMsg(30996/*出荷をテーブルを表示しようとしたところ、以下のエラーが発生しました。*/), cc, MessageTranslator.TransMsg(30680));
			}
		}

		/// <summary>セルをダブルクリックした時</summary>
		public override void On_CellDblClick(OrderGrid g, DataGridViewCellEventArgs e)
		{
			if(AlneNix.AppStartup.Opt.Rireki == false){return;}

			// Double-clicks in the linked-row grid or the sub grid are ignored, and so are header
			// cells, which report -1 as their row or column index.
			if(TextExtensions.In(g, SikaDh.Grid, SubDh.Grid)){return;}//Note 探索と参照はしない。
			if(e.ColumnIndex == -1 || e.RowIndex == -1){return;}
			try
			{
				SqlHelper.BeginTrans(MessageTranslator.TransMsg(30997/*在庫管理のセルをダブルクリックした*/), true);


				PurchasePanel.Switch();
				GetSikaData();

				SqlHelper.EndTrans(MessageTranslator.TransMsg(30997/*在庫管理のセルをダブルクリックした*/));
			}
			catch(Exception cc)
			{
				SqlHelper.RBTransShowErrOldStyle(MessageTranslator.TransMsg(30998/*在庫管理のセルをダブルクリックしたところ、以下のエラーが発生しました。*/), cc, MessageTranslator.TransMsg(30997/*在庫管理のセルをダブルクリックした*/));
			}
		}


		/// <summary>行に入った時</summary>
		public override void On_g_RowEnter(DataHouseControl Dh, DataGridViewCellEventArgs e)
		{
			if(AlneNix.AppStartup.Opt.Rireki == false){return;}
			
			// StartEvent lets the data house suppress this handler while its mode changes, so mode
			// switches do not trigger a reload on every row.
			if(this.ActiveDh.StartEvent == false){return;}//Info 絞り込み・りれきモード・歩くなどを切り替えた時に毎回発生しては困る。
			if(TextExtensions.In(Dh, SikaDh, SubDh)){return;}

			// Row entry can fire while another operation already holds a transaction. Returning
			// here keeps a second BeginTrans from starting inside it.
			if(SqlHelper.InTrans()){return;}

			if(PurchasePanel.Visible)
			{
				try
				{
					SqlHelper.BeginTrans(MessageTranslator.TransMsg(30999/*在庫管理の入力を開始した*/), true);

					GetSikaData();

					SqlHelper.EndTrans(MessageTranslator.TransMsg(30999));
				}
				catch(Exception cc)
				{
					SqlHelper.RBTransShowErrOldStyle(MessageTranslator.TransMsg(31000/*在庫管理へ入力を開始しようとしたところ、以下のエラーが発生しました。*/), cc, MessageTranslator.TransMsg(30999));
				}
			}
		}


		#endregion

		/// <summary>デバッグ用</summary>
		public override void On_DebBtn_Click(object sender, EventArgs e)
		{
		}

		#region Menu
		/// <summary>メニュウ共通</summary>
		public void MenuAddClick(object sender, EventArgs _e1)
		{
			try
			{
				SqlHelper.BeginTrans(MessageTranslator.TransMsg(9525/*新規追加*/), false);

				// Nothing is inserted unless the user confirms. The transaction is still ended
				// normally after a refusal.
				if(UiMessages.MsgDlg(MessageTranslator.TransMsg(9569/*新規追加をすると、商品コードマスタに登録されている保管が、在庫参テーブルにプログラムで新規登録されます。*/) + "\r\n" + MessageTranslator.TransMsg(14935/*よろしいですか？*/)))
				{
					UiMessages.MouseH();
					int cnt = 0;
					// The left join combined with the z.CODE null test picks only item
					// code/storage pairs that have no stock row yet. NOKANRI equal to 9 is
					// excluded, while a null NOKANRI is kept. This first pass covers DOFUKUSUU 0,
					// 1 and 2 and takes GENKA from the head's MAINBUMO.
					cnt = SqlHelper.ExeSQL_for_InsertWithUserSql("Insert Into " + AlneNix.AppStartup.ZaikTbl + "(CODE,HOKAN,GENKA" + SqlHelper.DateUserStr(false) + ") " +
					"Select i.CODE,i.HOKAN,h.MAINBUMO" + SqlHelper.DateUserVal(false) + " " +
					"from " + AlneNix.AppStartup.HeadTbl + " h," + AlneNix.AppStartup.ItemTbl + " i left join " + AlneNix.AppStartup.ZaikTbl + " z on i.CODE=z.CODE and i.HOKAN=z.HOKAN " +
					"where " + SqlHelper.IsNull("z.CODE", false) + "and i.CODE=h.CODE and h.DOFUKUSUU in(0,1,2) " +
					"and " + AlneNix.AppStartup.LedgerDb.NotEqOrNull("NOKANRI", "9") + " " +//Note 複数規格も追加する
					"Group by i.CODE,i.HOKAN,h.MAINBUMO", true);

					// The second pass covers DOFUKUSUU 3, 4 and 5 and takes GENKA from the item's
					// BUMO, so each head falls into exactly one of the two inserts. cnt adds up
					// the rows inserted by both passes.
					cnt = cnt + SqlHelper.ExeSQL_for_InsertWithUserSql("Insert Into " + AlneNix.AppStartup.ZaikTbl + "(CODE,HOKAN,GENKA" + SqlHelper.DateUserStr(false) + ") " +
						"Select i.CODE,i.HOKAN,i.BUMO" + SqlHelper.DateUserVal(false) + " " +
						"from " + AlneNix.AppStartup.HeadTbl + " h," + AlneNix.AppStartup.ItemTbl + " i left join " + AlneNix.AppStartup.ZaikTbl + " z on i.CODE=z.CODE and i.HOKAN=z.HOKAN " +
						"where " + SqlHelper.IsNull("z.CODE", false) + "and i.CODE=h.CODE and h.DOFUKUSUU in(3,4,5) " +
						"and " + AlneNix.AppStartup.LedgerDb.NotEqOrNull("NOKANRI", "9") + " " +
						"Group by i.CODE,i.HOKAN,i.BUMO", true);
					if(cnt == 0)
					{
						UiMessages.MsgS(MessageTranslator.TransMsg(1552/*登録データがありませんでした。*/), null, null);
					}
					else
					{
						UiMessages.MsgS(cnt.ToString() + " " + MessageTranslator.TransMsg(1553/*件の登録をしました。*/), null, null);
						// The active grid is reloaded only when rows were added. MouseD in the
						// finally block restores the cursor on every path.
						DoSQL(this.ActiveDh);
					}
				}
				

				SqlHelper.EndTrans(MessageTranslator.TransMsg(9525));
			}
			catch(Exception _e2)
			{
				SqlHelper.RBTransShowErrOldStyle(MessageTranslator.TransMsg(31001/*必要な入数を作成しようとしたところ、以下のエラーが発生しました。*/), _e2, MessageTranslator.TransMsg(9525));
			}
			finally
			{
				UiMessages.MouseD();
			}
		}

		/// <summary>資材の在庫管理テーブルをセットする前に持つべき変数をセットする</summary>
		public void SetDatabaseNameServerName(string dAliasName, ref string dDatabaseName, ref string dServerName, TDBType DBType)
		{
		
		}
		
		/// <summary>SESSIONSエリアの初期化</summary>
		public void SetDB(string AliasName, string Username, string Password, string Ownername, bool LogonPrompt)
		{
		
		}


		/// <summary>ピリオドをつける</summary>
		public string AddPD(string Str)
		{
			string func = null;
			
			// A null Str throws from Trim. A blank or whitespace-only string returns "", any other
			// string ending in a period comes back unchanged, and anything else gets a period
			// appended, so "dbo" becomes "dbo." while "dbo." stays as it is.
			if(TextExtensions.isNull(Str.Trim()))
			{
				func = "";
				return func;
			}

			if(TextExtensions.Substr(Str, Str.Length - 1, 1) != ".")
			{
				func = Str + ".";
			}
			else
			{
				func = Str;
			}

			return func;
		}


		/// <summary>オーナー名をセットする</summary>
		public string SetOwnerName(string dUserName, string dOwnerName, TDBType dDatabaseType)
		{
			string func = null;
			
			// On SQL Server, a user and owner that are both "sa" (in any letter case) are mapped
			// to the owner "dbo". Oracle and DB2 owners are upper-cased before
			// UiMessages.AddPeriod appends the separator.
			if(dDatabaseType == TDBType.MSSQLType && (dUserName.ToUpper() == "SA" && dOwnerName.ToUpper() == "SA"))
			{
				dOwnerName = "dbo";
			}

			if(dDatabaseType == TDBType.OracleType || dDatabaseType == TDBType.DB2Type)
			{
				dOwnerName = dOwnerName.ToUpper();
			}

			func = UiMessages.AddPeriod(dOwnerName);

			return func;
		}


		/// <summary>データベースタイプ</summary>
		public TDBType GetDataBaseType(string Driver, bool Other)
		{
			TDBType func = default(TDBType);
			
			// CharV is reset to "V" on every call, and only the PostgreSQL branch changes it to
			// "v".
			AppGlobals.CharV = "V";
			
			// The checks run top to bottom and the first match wins. For example, "PostgreSQL
			// Unicode" fails the Oracle and SQL Server tests and yields PostgreSQLType. Any driver
			// that matches no test falls back to MSSQLType, with a message shown unless the driver
			// reads "UNKNOWN" in any letter case.
			if(Driver == "ORACLE")
			{
				func = TDBType.OracleType;
			}
			else if (TextExtensions.Pos(Driver, "Oracle", false) >= 0)
			{
				func = TDBType.OracleType;
			}
			else if(Driver == "MSSQL")
				{
					func = TDBType.MSSQLType;
				}
				else if (Driver == "SQL Server")
				{
					func = TDBType.MSSQLType;
				}
				else if (Driver == "SQL Native Client")
				{
					func = TDBType.MSSQLType;
				}
				else if (TextExtensions.Pos(Driver, "Anywhere", false) >= 0)
				{
					func = TDBType.MSSQLType;
				}
				else if(TextExtensions.Pos(Driver, "PostgreSQL", false) >= 0)
					{
						func = TDBType.PostgreSQLType;
						AppGlobals.CharV = "v";
					}
					else if (TextExtensions.Pos(Driver, "DB2", false) >= 0)
					{
						func = TDBType.DB2Type;
					}
					else
					{
						func = TDBType.MSSQLType;
						if(Driver.ToUpper() != "UNKNOWN")
						{
							UiMessages.MsgS(MessageTranslator.TransMsg(11196/*対象のデータベースタイプは登録されていません。*/), null, null);
						}
					}
			
			return func;
		}


		/// <summary>ODBC</summary>
		public string DatabaseDriver(string AliasName)
		{
			string func = "";

			return func;
		}



		/// <summary>他DBのリンクをセット</summary>
		public bool SetOtherDataBase(ref string OtherDatabaseName, ref string OtherOwnerName, ref TDBType OtherDatabaseType)
		{
			bool func = false;

			func = true;
			return func;
		}


		/// <summary>資材の在庫管理を更新する</summary>
		public void SetZaikTbl()
		{
			string NyouhakoTbl = null;
			string NyouhakoCode = null;
			string NyouhakoVol = null;
			string NyouhakoHokan = null;
			string NyuSiaTbl = null;
			string NyuSiaHokan = null;
			string NyuSiaSuryo = null;
			string NyuSiaHakoSuu = null;
			string Where = null;
			TDBType OtherDatabaseType = TDBType.MSSQLType;
			string OtherOwnerName = "";
			string OtherDatabaseName = "";
			string Memo = "";

			NyouhakoTbl = SystemSettings.ZaikTableName;
			NyouhakoCode = SystemSettings.ZCode;
			NyouhakoVol = SystemSettings.ZVol;
			NyouhakoHokan = SystemSettings.ZHokan;
			NyuSiaTbl = SystemSettings.ReceTableName;
			NyuSiaHokan = SystemSettings.RHokan;
			NyuSiaSuryo = SystemSettings.RJitu;
			NyuSiaHakoSuu = SystemSettings.RKVol;

			// The table, quantity column and code column are required, and the method returns with
			// a message when any of them is missing. It does not throw, so the caller's
			// transaction still ends normally.
			if(TextExtensions.isNull(NyouhakoTbl) || TextExtensions.isNull(NyouhakoVol) || TextExtensions.isNull(NyouhakoCode))
			{
				UiMessages.MsgS(MessageTranslator.TransMsg(2407/*特注品用在庫作成画面の入り口テーブルは絶対に設定して下さい。必須項目のため取り込めません。*/) + "\r\n" + MessageTranslator.TransMsg(2406/*マスタ作成|環境設定|データベース|テーブル名変更|特注品用在庫作成で設定を行って下さい。*/));
				return;
			}

			if(SetOtherDataBase(ref OtherDatabaseName, ref OtherOwnerName, ref OtherDatabaseType) == false)
			{
				UiMessages.MsgS(MessageTranslator.TransMsg(21712/*ほかのデータベースのリンクエラーです。実行を中止します。*/) + "\r\n" + MessageTranslator.TransMsg(31002/*テーブル生成ルール変更は、リンクした先のデータベースの変更も確認ください。*/) + "\r\n" + MessageTranslator.TransMsg(31003/*特注品用在庫作成は、使用できません。*/));
				return;
			}
			// When a linked database or owner name is supplied, the source and receipt tables are
			// prefixed with it. SQL Server uses the database.owner form, and other database types
			// use the owner prefix alone.
			if(OtherDatabaseType == TDBType.MSSQLType)
			{
				if(TextExtensions.isNotNull(OtherDatabaseName))
				{
					NyouhakoTbl = OtherDatabaseName + "." + OtherOwnerName + UiMessages.DropOwnerName(NyouhakoTbl);
					NyuSiaTbl = OtherDatabaseName + "." + OtherOwnerName + UiMessages.DropOwnerName(NyuSiaTbl);
				}
			}
			else
			{
				if(TextExtensions.isNotNull(OtherOwnerName))
				{
					NyouhakoTbl = OtherOwnerName + UiMessages.DropOwnerName(NyouhakoTbl);
					NyuSiaTbl = OtherOwnerName + UiMessages.DropOwnerName(NyuSiaTbl);
				}
			}

			// Without a storage column, Where stays null and concatenates as empty text. The stock
			// quantity is then summed per code across all storage values.
			string GroupBy = " Group By " + NyouhakoCode;
			if(TextExtensions.isNotNull(NyouhakoHokan))
			{
				Where = " and " + AlneNix.AppStartup.ZaikTbl + ".HOKAN=" + NyouhakoTbl + "." + NyouhakoHokan;
				GroupBy = GroupBy + "," + NyouhakoHokan;
			}

			try
			{
				UiMessages.MouseH();

				if(TextExtensions.isNotNull(NyuSiaSuryo))
				{
					// Memo turns the receipt test below into r.RKVol-r.RJitu>0. For example, a box
					// count of 10 with 4 actual gives 6, so that row qualifies.
					Memo = "-r." + NyuSiaSuryo;
				}
				else
				{
					Memo = "";
				}


				if(TextExtensions.isNotNull(NyuSiaHokan))
				{
					//在庫反映テーブルの保管がﾏｽﾀをﾍﾞｰｽで作成する系統に存在する場合在庫管理テーブルにｲﾝｻｰﾄ
					
					//composite
					SqlHelper.ExeSQL_for_InsertWithUserSql("insert into " + AlneNix.AppStartup.ZaikTbl + " (CODE,HOKAN,GENKA" + SqlHelper.DateUserStr(false) + ")\r\n" +
						"select distinct i.CODE,i.HOKAN,i.BUMO" + SqlHelper.DateUserVal(false) + "\r\n" +
						"from " + AlneNix.AppStartup.ItemTbl + " i," + NyuSiaTbl + " r," + AlneNix.AppStartup.HeadTbl + " h\r\n" +
						"where i.CODE=r." + NyouhakoCode + " and h.CODE=r." + NyouhakoCode + " and i.HOKAN=r." + NyuSiaHokan + " and r." + NyuSiaHakoSuu + Memo + ">0 and h.DOFUKUSUU in (4,5)\r\n" +
						"and not exists(select CODE,HOKAN from " + AlneNix.AppStartup.ZaikTbl + " z where z.CODE=r." + NyouhakoCode + " and z.HOKAN=i.HOKAN)", true);
				}

				// This insert runs only when the storage column is set, whether or not the receipt
				// storage column is. The not-exists test adds only code/storage pairs missing from the
				// stock table, so repeated imports do not duplicate keys. GENKA comes from the head
				// MAINBUMO.
				if(TextExtensions.isNotNull(NyouhakoHokan))
				{
				SqlHelper.ExeSQL_for_InsertWithUserSql("insert into " + AlneNix.AppStartup.ZaikTbl + " (CODE,HOKAN,GENKA" + SqlHelper.DateUserStr(false) + ")\r\n" +
					"select distinct h.CODE,zz." + NyouhakoHokan + ",h.MAINBUMO" + SqlHelper.DateUserVal(false) + "\r\n" +
					"from " + NyouhakoTbl + " zz," + AlneNix.AppStartup.HeadTbl + " h\r\n" +
					"where h.CODE=zz." + NyouhakoCode + "\r\n" +
					"and not exists(select z.CODE,z.HOKAN from " + AlneNix.AppStartup.ZaikTbl + " z where z.CODE=zz." + NyouhakoCode + " and z.HOKAN=zz." + NyouhakoHokan + ")", true);
				}


				// ZAIK is set to the sum of the source quantity for the matching code, and also
				// for the matching storage when one is configured. For example, source rows for
				// code A in storage 1 with quantities 5 and 3 set ZAIK to 8 on stock row A/1. The
				// outer WHERE updates only stock rows that have at least one source row.
				SqlHelper.ExeSQL("update " + AlneNix.AppStartup.ZaikTbl + " set ZAIK=(Select Sum(" + NyouhakoVol + ") From " + NyouhakoTbl + " where " + AlneNix.AppStartup.ZaikTbl + ".CODE=" + NyouhakoTbl + "." + NyouhakoCode + Where + GroupBy + ")" + SqlHelper.SetInputDate() + " Where " + AlneNix.AppStartup.ZaikTbl + ".CODE=(Select " + NyouhakoCode + " From " + NyouhakoTbl + " Where " + AlneNix.AppStartup.ZaikTbl + ".CODE=" + NyouhakoTbl + "." + NyouhakoCode + Where + GroupBy + ")");
			}
			finally
			{
				UiMessages.MouseD();
			}
		}

		/// <summary>メニュウ在庫取込のイベント</summary>
		public void MenuReadZaikClick(object sender, EventArgs _e1)
		{
			try
			{
				SqlHelper.BeginTrans(MessageTranslator.TransMsg(4812/*特注品在庫を作成する*/), true);

				if(UiMessages.MsgDlg(MessageTranslator.TransMsg(1850/*特注品用在庫テーブルから、在庫管理へ品番コードと保管コードキーを取込ます。*/)))
				{
					// After the import, the active grid is reloaded so that it shows the new keys
					// and quantities.
					SetZaikTbl();
					DoSQL(this.ActiveDh);
				}


				SqlHelper.EndTransWithMsg(MessageTranslator.TransMsg(4812));
			}
			catch(Exception _e2)
			{
				SqlHelper.RBTransShowErrOldStyle(MessageTranslator.TransMsg(31004/*特注品在庫を作成しようとしたところ、以下のエラーが発生しました。*/), _e2, MessageTranslator.TransMsg(4812));
			}
		}

		/// <summary>ケース毎の更新しようとしてるレコードのﾁｪｯｸ</summary>
		public override void EachCheckUpdateRecord(DataHouseControl Dh, bool NewRecord, ref AppGlobals.TKoushinMode koushinMode)
		{
			string Memo;
			if(NewRecord == false)
			{
				// Existing rows are checked against the history flag only when the
				// CanModifyRirekiZaik setting is off. DoRirekiKo is read from the item record for
				// the edited code.
				if(SystemSettings.CanModifyRirekiZaik == false)
				{
					TItemMemoryRc r;
					r = new TItemMemoryRc();
					SqlHelper.GetItemRc(Dh.Database.Code, "", ref r);
					if(r.DoRirekiKo != 0)
					{
						AppStartup.Err.Exit(MessageTranslator.TransMsg(39348/*変更の組は履歴行を含んでいるため、変更できません。*/) + "\r\n" +
							MessageTranslator.TransMsg(39349/*後続の履歴行を削除して、行をコピーして新規追加してください。*/) + "\r\n\r\n" +
							UiMessages.MakeSetteiMsg(MessageTranslator.TransMsg(34891/*履行の修正を許可する*/), SystemSettings.PP.CanModifyRirekiZaik, true, true));
						koushinMode = AppGlobals.TKoushinMode.Cancel;
					}
				}
			}
			

			Memo = "";
			// MentZaik runs twice. The first call, with true, only fills Memo for review, and the
			// second call, with false, runs after the user has had the chance to cancel.
			MasterChecker.MentZaik(Dh.Database, NewRecord, ref Memo, true);
			SharedState.ErrF.Return();
			if(TextExtensions.isNotNull(Memo))
			{
				// In text read/write mode, the memo is written to the log and the update goes
				// ahead without a prompt. Otherwise any choice other than Jikkou cancels the
				// process.
				if(AlneNix.AppGlobals.TextReadWrite)
				{
					AppStartup.Log.Write(1, Memo, true);
				}
				else
				{
					Memo = Memo + "\r\n\r\n" + MessageTranslator.TransMsg(31005/*更新対象を越えた場合は、一時保存と更新は完了しません。*/);
					AlneNix.TResultRc[] qWB = null;
					if(UiMessages.InputQuery(MessageTranslator.TransMsg(3952), "", new DialogButton[] { DialogButton.Jikkou, DialogButton.Abort }, "", Memo, "", TIQType.Lbl, "", out qWB) != DialogButton.Jikkou)
					{
						Err.CancelProc(MessageTranslator.TransMsg(22929/*更新対象を制限しました。*/));
					}
				}
			}

			MasterChecker.MentZaik(Dh.Database, NewRecord, ref Memo, false);
			SharedState.ErrF.Return();
		}


		/// <summary>ケース毎の削除しようとしてるレコードのﾁｪｯｸ</summary>
		public override void EachCheckDeleteRecord(DataHouseControl Dh)
		{
			// With the CanDelZaikoAri setting off, deletion stops if any of the five quantities is
			// above zero. For example, a record with SikaZaik 2 is blocked even when all the other
			// quantities are zero.
			if(SystemSettings.CanDelZaikoAri == false)
			{
				if(Dh.Database.StockQuantity2 > 0m || Dh.Database.StockStartQuantity > 0m || Dh.Database.SikaZaik > 0m || Dh.Database.StockEndQuantity > 0m || Dh.Database.ChakushuZaik > 0m)
				{
					Err.Exit(MessageTranslator.TransMsg(36753/*在庫ゼロでなければ削除できない設定です。在庫数がゼロ以外のため、実行を中止しました。400*/) + "\r\n" +
						AlneNix.AppStartup.Network.PP.CanDelZaikoAri.Title + "=" + "OFF");						
				}
			}
		}

		#endregion

		/// <summary>後始末する</summary>
		/// <param name="disposing">trueの時は Code で設定したオブジェクトのみ Dispose する。</param>
		protected override void Dispose(bool disposing)
		{
			// The designer container is disposed only when disposing is true, and base.Dispose is
			// always called afterwards.
			if (disposing && (components != null)) components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>Windows フォーム デザイナのサポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。	  </summary>
		private void InitializeComponent()
		{
            this.MenuAdd = new MacroMenuItem();
            this.MenuReadZaik = new MacroMenuItem();
            this.MenuSika = new MacroMenuItem();
            this.PurchasePanel = new TransactionPanel();
            this.TabTougetu = new System.Windows.Forms.TabPage();
            this.PnlBaseTougetu = new SplitPanelControl();
            this.TabTeika = new System.Windows.Forms.TabPage();
            this.PnlBaseTeika = new SplitPanelControl();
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
            this.TabTougetu.SuspendLayout();
            this.TabTeika.SuspendLayout();
            this.SuspendLayout();
            // 
            // DPanelSQL
            // 
            this.DPanelSQL.Location = new System.Drawing.Point(754, 339);
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            // 
            // PnlHeader
            // 
            this.PnlHeader.Size = new System.Drawing.Size(1026, 35);
            // 
            // TabCntMain
            // 
            this.TabCntMain.Controls.Add(this.TabTougetu);
            this.TabCntMain.Controls.Add(this.TabTeika);
            this.TabCntMain.Controls.SetChildIndex(this.TabTeika, 0);
            this.TabCntMain.Controls.SetChildIndex(this.TabTougetu, 0);
            this.TabCntMain.Controls.SetChildIndex(this.TabSub, 0);
            this.TabCntMain.Controls.SetChildIndex(this.TabMain, 0);
            // 
            // DPnlTxMessage
            // 
            this.DPnlTxMessage.Location = new System.Drawing.Point(794, 304);
            // 
            // DPnlTrans
            // 
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
            // 
            // BatchPanel
            // 
            this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
            this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
            this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
            this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
            // 
            // DPnlCale
            // 
            this.DPnlCale.Controls.SetChildIndex(this.Calendar, 0);
            // 
            // DPnlSort
            // 
            this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);
            // 
            // MenuAdd
            // 
            this.MenuAdd.Name = "MenuAdd";
            this.MenuAdd.Size = new System.Drawing.Size(217, 22);
            this.MenuAdd.Text = MessageTranslator.TransMsg(9525);
            this.MenuAdd.Click += new System.EventHandler(this.MenuAddClick);
            // 
            // MenuReadZaik
            // 
            this.MenuReadZaik.Name = "MenuReadZaik";
            this.MenuReadZaik.Size = new System.Drawing.Size(217, 22);
            this.MenuReadZaik.Text = MessageTranslator.TransMsg(4812);
            this.MenuReadZaik.Click += new System.EventHandler(this.MenuReadZaikClick);
            // 
            // MenuSika
            // 
            this.MenuSika.Name = "MenuSika";
            this.MenuSika.Size = new System.Drawing.Size(152, 22);
            this.MenuSika.Text = MessageTranslator.TransMsg(30680);
            // 
            // PurchasePanel
            // 
            this.PurchasePanel._BtnCancelText = MessageTranslator.TransMsg(3770);
            this.PurchasePanel._BtnDoText = MessageTranslator.TransMsg(3852);
            this.PurchasePanel._CanClose = true;
            this.PurchasePanel._DPnlStyle = AppGlobals.DPnlStyle.UseCancelBtn;
            this.PurchasePanel._HeaderText = MessageTranslator.TransMsg(9575);
            this.PurchasePanel.BackColor = System.Drawing.SystemColors.Control;
            this.PurchasePanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PurchasePanel.Location = new System.Drawing.Point(697, 419);
            this.PurchasePanel.MinimumSize = new System.Drawing.Size(100, 28);
            this.PurchasePanel.Name = "dPnlSika";
            this.PurchasePanel.Padding = new System.Windows.Forms.Padding(2, 4, 2, 2);
            this.PurchasePanel.Size = new System.Drawing.Size(381, 262);
            this.PurchasePanel.TabIndex = 27;
            this.PurchasePanel.TabStop = true;
            this.PurchasePanel.Visible = false;
            // 
            // TabTougetu
            // 
            this.TabTougetu.Controls.Add(this.PnlBaseTougetu);
            this.TabTougetu.Location = new System.Drawing.Point(4, 22);
            this.TabTougetu.Name = "TabTougetu";
            this.TabTougetu.Padding = new System.Windows.Forms.Padding(3);
            this.TabTougetu.Size = new System.Drawing.Size(156, 104);
            this.TabTougetu.TabIndex = 2;
            this.TabTougetu.Text = "TabTougetu";
            this.TabTougetu.UseVisualStyleBackColor = true;
            // 
            // PnlBaseTougetu
            // 
            this.PnlBaseTougetu.Location = new System.Drawing.Point(19, 6);
            this.PnlBaseTougetu.Name = "PnlBaseTougetu";
            this.PnlBaseTougetu.Size = new System.Drawing.Size(114, 78);
            this.PnlBaseTougetu.SplitterDistance = 70;
            this.PnlBaseTougetu.TabIndex = 0;
            // 
            // TabTeika
            // 
            this.TabTeika.Controls.Add(this.PnlBaseTeika);
            this.TabTeika.Location = new System.Drawing.Point(4, 22);
            this.TabTeika.Name = "TabTeika";
            this.TabTeika.Padding = new System.Windows.Forms.Padding(3);
            this.TabTeika.Size = new System.Drawing.Size(156, 104);
            this.TabTeika.TabIndex = 3;
            this.TabTeika.Text = "TabTeika";
            this.TabTeika.UseVisualStyleBackColor = true;
            // 
            // PnlBaseTeika
            // 
            this.PnlBaseTeika.Location = new System.Drawing.Point(17, 7);
            this.PnlBaseTeika.Name = "PnlBaseTeika";
            this.PnlBaseTeika.Size = new System.Drawing.Size(121, 91);
            this.PnlBaseTeika.SplitterDistance = 70;
            this.PnlBaseTeika.TabIndex = 0;
            // 
            // QZaikForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(1026, 669);
            this.Controls.Add(this.PurchasePanel);
            this.Name = "QZaik";
            this.Text = "QZaik";
            this.Controls.SetChildIndex(this.SplitBase, 0);
            this.Controls.SetChildIndex(this.DPnlSort, 0);
            this.Controls.SetChildIndex(this.DPnlCale, 0);
            this.Controls.SetChildIndex(this.DPnl10Key, 0);
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            this.Controls.SetChildIndex(this.PurchasePanel, 0);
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
            this.TabTougetu.ResumeLayout(false);
            this.TabTeika.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
	}
}
