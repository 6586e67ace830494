/*
 * Handles the buttons and data events of a BOM detail form: copying an end item's structure under
 * a changed code, deleting structure rows, creating a new top-level row, and keeping a sub grid in
 * step with the main grid. The copy path runs in this order: input checks, a confirmation, two
 * duplicate checks, then BeginTrans. After that it builds the recursive expansion SQL from the
 * currentCode fragment, inserts into TogoTbl, calls Redisplay and finally EndTrans. Any exception
 * in the try block is passed to RBTransErr. The isInitialized flag is shared by MentBtnsChecked,
 * AfterGetData and RefreshSubData, and decides when the sub grid reloads.
 */
namespace OrderEntry
{
	using System;
	using System.Data;
	using System.Windows.Forms;
	using AlneNix;

	public partial class BomDetailForm : DataEntryForm
	{

		#region ---------- イベント ----------
		// 構成マスタ作成ボタン押下
		private void BuildLevelsClick(object bto, EventArgs btp)
		{
			// 画面入力値取得
			string inputCciCode = this.codeBox._Value;   // 変更CCI品目
			// inputCode names the end item whose rows are copied, and inputCciCode is the text
			// appended to every copied code; both are required by the checks below.
			string inputCode = this.endItemBox._Value;      // 品目

			//-- 入力チェック --
			// 品目入力チェック
			if (TextExtensions.isNull(inputCode))
			{
				// Each failed input check shows its message and returns before anything is written
				// to the database.
				this.UiMessages.MsgS(MessageTranslator.TransMsg(44683), null, null);
				return;
			}

			// 変更CCI品目入力チェック
			if (TextExtensions.isNull(inputCciCode))
			{
				// An empty change code stops here because every copied CODE, OYACODE and ENDITEM
				// is built by appending this value.
				this.UiMessages.MsgS(MessageTranslator.TransMsg(44684), null, null);
				return;
			}

			// 品目存在チェック
			if (SqlHelper.GetInt("select count(*) from " + AppStartup.TogoTbl + " where ENDITEM=" + SqlHelper.MojiIns_Cast(inputCode)) <= 0)
			{
				// The end item must own at least one row in TogoTbl, counted by ENDITEM; a count
				// of zero stops the copy.
				this.UiMessages.MsgS(MessageTranslator.TransMsg(44685), null, null);
				return;
			}

			// 確認ダイアログ
			if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(44686), null))
			{
				// Declining the confirmation leaves the tables untouched.
				return;
			}

			// The duplicate checks and the insert share this try, so an exception from any of
			// them, including the checks before BeginTrans, is passed to RBTransErr.
			try
			{
				// 品目構成変更編集チェック
				TemplateTable sqlRes = new TemplateTable();
				// Builds every distinct code of the end item with inputCciCode appended and looks
				// for it in HeadTbl; a true result means at least one target code already exists
				// there, so the copy is refused.
				if (
					sqlRes.GetSQL(
						"select distinct CODE " + SqlHelper.SQL.Joint() + " " + SqlHelper.MojiIns_Cast(inputCciCode) + " as CODE from " + AppStartup.TogoTbl + " "
						+ "where ENDITEM=" + SqlHelper.MojiIns_Cast(inputCode) + " and CODE " + SqlHelper.SQL.Joint() + " " + SqlHelper.MojiIns_Cast(inputCciCode) + " in (select CODE from " + AppStartup.HeadTbl + ")",
						false
						)
					)
				{
					// Collects the clashing codes one per line for the message, e.g. codes A and B
					// with suffix X give "AX\r\nBX\r\n".
					string str = "";
					// A do-while is used because a true result from GetSQL means the first row is
					// already current; Next moves on until it returns false.
					do
					{
						// Code holds the CODE column of the current result row, which is the
						// suffixed code.
						str += sqlRes.Code + "\r\n";
					} while (sqlRes.Next());
					// Shows the clashes and returns, so no transaction is begun.
					this.UiMessages.MsgS(MessageTranslator.TransMsg(44687) + "\r\n" + str);
					// Returning here means no insert runs while any suffixed code is already in
					// HeadTbl.
					return;
				}

				// 品目構成変更編集チェック
				if (
					sqlRes.GetSQL(
						"select distinct CODE " + SqlHelper.SQL.Joint() + " " + SqlHelper.MojiIns_Cast(inputCciCode) + " as CODE from " + AppStartup.TogoTbl + " "
						+ "where ENDITEM=" + SqlHelper.MojiIns_Cast(inputCode) + " and CODE " + SqlHelper.SQL.Joint() + " " + SqlHelper.MojiIns_Cast(inputCciCode) + " in (select CODE from " + AppStartup.TogoTbl + ")",
						false
						)
					)
				{
					// Same check against TogoTbl itself, so running the copy twice with the same
					// change code is refused here.
					string str2 = "";
					do
					{
						str2 += sqlRes.Code + "\r\n";
					} while (sqlRes.Next());
					// Shows the codes already present in TogoTbl and stops before the transaction.
					this.UiMessages.MsgS(MessageTranslator.TransMsg(44688) + "\r\n" + str2);
					return;
				}

				// --  登録  --
				#region 変数
				SqlHelper.BeginTrans(MessageTranslator.TransMsg(44689), true);
				// REV情報メイン画面の品目の次のレベル
				int lvl = SqlHelper.GetInt("select MAX(CAST(LVL01 as int)) from " + AppStartup.TogoTbl);
				// 再展開SQL作成用ループ（１階層からKaisouSuuまで、増える度に新たに ",(case kai when ?）～" をつけたしていく為メイン画面の"=構成作成"ボタン直下の" LVLnn  " とは少し仕様が違う。）
				for (int i = 1; i <= AppGlobals.KaisouSuu; i++)
				{
					// The loop builds currentCode, a list of LVL columns appended to the saikilvl
					// select, one per level up to KaisouSuu. Each column holds a number only on
					// rows whose depth kai equals that level, and an empty string on other rows.
					if (i == 1)
					{
						// Level 1 numbers the top rows in lvl order and adds lvl, the current MAX
						// of LVL01, so copies continue after existing top numbers: with a max of
						// 7, the first copied top row gets 8.
						this.currentCode = ",(case kai when 1 then " + 
							SqlHelper.SQL.Cast("(row_number() over(partition by saiki.kai order by saiki.lvl) +" + lvl.ToString() + " ) ", false) + 
							" else " + SqlHelper.MojiIns_Cast("") + " end) as LVL01\r\n";
					}
					else if (i < 10)
					{
						// Levels 2 to 9 restart numbering per ENDITEM and depth, and are named
						// with a leading zero (LVL02 to LVL09).
						this.currentCode += ",(case kai" + 
							" when " + i.ToString() + 
							" then " + SqlHelper.SQL.Cast("(row_number() over(partition by saiki.ENDITEM, saiki.kai order by saiki.lvl) ) ", false) + 
							" else " + SqlHelper.MojiIns_Cast("") + 
							" end) as LVL0" + i.ToString() + "\r\n";
					}
					else
					{
						// Levels of 10 and above are named without padding, e.g. LVL10.
						this.currentCode += ",(case kai" + 
							" when " + i.ToString() + 
							" then " + SqlHelper.SQL.Cast("(row_number() over(partition by saiki.ENDITEM, saiki.kai order by saiki.lvl) ) ", false) +
							" else " + SqlHelper.MojiIns_Cast("") + 
							" end) as LVL" + i.ToString() + "\r\n";
					}
				}
				// 登録SQL作成用
				string list = this.MakeFldStr("", false, false) + ",TSTATUS,FLAG,TREE,LVL01,LVL02,LVL03,LVL04,LVL05,LVL06,LVL07,LVL08,LVL09,LVL10,OYACODE,ENDITEM,SAIKILVL" + SqlHelper.DateUserStr(false);
				// 登録SQL作成用
				string select = TextExtensions.ReplaceOnce(
					                TextExtensions.ReplaceOnce(this.MakeFldStr("t", false, false), "t.CODE,", "(t.CODE " + SqlHelper.SQL.Joint() + " " + SqlHelper.MojiIns_Cast(inputCciCode) + ") as CODE,", true), "t.TID,", "0,", true)
					                + ",1,saikilvl.FLAG,saikilvl.tree,saikilvl.LVL01,saikilvl.LVL02,saikilvl.LVL03,saikilvl.LVL04,saikilvl.LVL05,saikilvl.LVL06,saikilvl.LVL07,saikilvl.LVL08,saikilvl.LVL09,saikilvl.LVL10" + 
							        ",(case when " + SqlHelper.IsNull("saikilvl.oya", false) + " then saikilvl.oya else (saikilvl.oya " + SqlHelper.SQL.Joint() + " " + SqlHelper.MojiIns_Cast(inputCciCode) + ") end) as OYACODE" + 
							        ",saikilvl.ENDITEM " + SqlHelper.SQL.Joint() + " " + SqlHelper.MojiIns_Cast(inputCciCode) + " as ENDITEM,saikilvl.lvl as SAIKILVL" + SqlHelper.DateUserVal(false);
				// sentense holds the WITH prefix. head is the end item's root row (OYACODE null)
				// and prts is the distinct parent/child links. saiki walks from the root down
				// through OYACODE, with kai counting depth. The arm with 1 = 2 returns no rows.
				// The root's lvl is 1+lvl padded to five characters, e.g. "00008", and each child
				// appends ":" and a three-digit sequence, giving "00008:001:002". tree indents by
				// depth and draws ┗ for the last sibling, ┣ otherwise. FLAG becomes C when a code
				// also appears under another parent in this end item, and stays C below.
				string sentense = "";
				#endregion


				// DBの種類
				if (AppStartup.LedgerDb.DBType == TDBType.MSSQLType)
				{
					// 再展開
					sentense =
						"with head as \r\n(\r\n select CODE,MAINBUMO,SAIKILVL\r\n from "
						+ AppStartup.TogoTbl + "\r\n"
						+ "where CODE=" + SqlHelper.MojiIns(inputCode) + " and " + SqlHelper.IsNull("OYACODE", false) + "\r\n"
						+ ")\r\n"
						+ ",prts as\r\n(\r\n"
						+ "select distinct CODE,OYACODE,BUMO,KEDA\r\n"
						+ "from " + AppStartup.TogoTbl + "\r\n"
						+ ")\r\n"
						+ ",saiki as\r\n(\r\n"
						+ "select\r\n"
						+ "cast(" + AppStartup.LedgerDb.MojiIns("") + " as nvarchar(512)) as lvl\r\n"	
						+ ",1 as kai\r\n"
						+ ",h.CODE as ENDITEM\r\n"
						+ ",h.CODE as oya\r\n"
						+ ",h.CODE as kocode\r\n"
						+ ",cast(" + AppStartup.LedgerDb.MojiIns("") + " as nvarchar(512)) as tree\r\n"
						+ ",h.MAINBUMO as bumo\r\n"
						+ ",cast(" + AppStartup.LedgerDb.MojiIns("") + " as nvarchar(8)) as FLAG\r\n"
						+ "from head h, prts p\r\n"
						+ "where h.CODE = p.CODE\r\n"
						+ "and 1 = 2\r\n"
						+ "union all\r\n"
						+ "select\r\n"
						+ "cast(replicate(" + AppStartup.LedgerDb.MojiIns("0") + ", 5 - Len(cast(1 +" + lvl.ToString() + " as nvarchar(512)))) + cast(1 +" + lvl.ToString() + " as nvarchar(512)) as nvarchar(512)) as lvl\r\n"
						+ ",1 as kai\r\n"
						+ ",CODE as ENDITEM\r\n"
						+ "," + AppStartup.LedgerDb.MojiIns("") + " as oya\r\n"
						+ ",h.CODE as kocode\r\n"
						+ "," + AppStartup.LedgerDb.MojiIns("━") + " as tree\r\n"
						+ ",h.MAINBUMO as bumo\r\n"
						+ ",cast(" + AppStartup.LedgerDb.MojiIns("") + " as nvarchar(8)) as FLAG\r\n"
						+ "from head h\r\n"
						+ "union all\r\n"
						+ "select\r\n"
						+ "  cast(saiki.lvl + " + AppStartup.LedgerDb.MojiIns(":") + " + cast(replicate(" + AppStartup.LedgerDb.MojiIns("0") + ", 3 - Len(cast((row_number() over(order by p.OYACODE, p.CODE)) as nvarchar(512)))) + cast(row_number() over(order by p.OYACODE, p.CODE) as nvarchar(512)) as nvarchar(512)) as nvarchar(512)) as lvl\r\n"
						+ "  ,saiki.kai + 1 as kai\r\n"
						+ ",saiki.ENDITEM\r\n"
						+ ",p.OYACODE as oya\r\n"
						+ ",p.CODE as kocode\r\n"
						+ ",cast(replicate(" + AppStartup.LedgerDb.MojiIns("   ") + ", saiki.kai) + (case row_number() over(order by p.OYACODE, p.CODE desc) when 1 then " + AppStartup.LedgerDb.MojiIns("┗ ") + " else " + AppStartup.LedgerDb.MojiIns("┣ ") + " end) as nvarchar(512)) as tree\r\n"
						+ ",p.BUMO\r\n"
						+ ",cast((case when saiki.FLAG = " + AppStartup.LedgerDb.MojiIns("C") + " then saiki.FLAG when exists(Select t1.CODE From " + AppStartup.TogoTbl + " t1 Where t1.CODE=p.CODE and t1.OYACODE!=p.OYACODE and t1.ENDITEM=" + SqlHelper.MojiIns(inputCode) + ") then " + AppStartup.LedgerDb.MojiIns("C") + " else " + AppStartup.LedgerDb.MojiIns("") + " end) as nvarchar(8)) as FLAG\r\n"
						+ "from saiki,prts p\r\n"
						+ "where saiki.kocode = p.OYACODE \r\n"
						+ ")\r\n"
						+ ",saikilvl as\r\n"
						+ "(\r\n"
						+ "select *\r\n"
						+ currentCode
						+ "from saiki\r\n"
						+ ")\r\n";
				}
				else
				{
					// 再展開
					sentense =
						"with head as \r\n(\r\n select CODE,MAINBUMO,SAIKILVL\r\n from "
						+ AppStartup.TogoTbl + "\r\n"
						+ "where CODE=" + SqlHelper.MojiIns(inputCode) + " and " + SqlHelper.IsNull("OYACODE", false) + "\r\n"
						+ ")\r\n"
						+ ",prts as\r\n(\r\n"
						+ "select distinct CODE,OYACODE,BUMO,KEDA\r\n"
						+ "from " + AppStartup.TogoTbl + "\r\n"
						+ ")\r\n"
						+ ",dumsaiki (lvl,kai,ENDITEM,oya,kocode,tree,bumo,FLAG) as \r\n(\r\n"
						+ "select\r\n"
						+ SqlHelper.MojiIns_Cast("") + " as lvl\r\n"
						+ ",1 as kai\r\n"
						+ ",h.CODE as ENDITEM\r\n"
						+ ",h.CODE as oya\r\n"
						+ ",h.CODE as kocode\r\n"
						+ "," + SqlHelper.MojiIns_Cast("") + " as tree\r\n"
						+ ",h.MAINBUMO as bumo\r\n" 
						+ "," + SqlHelper.MojiIns_Cast("") + " as FLAG\r\n"
						+ "from head h, prts p\r\n"
						+ "where h.CODE = p.CODE\r\n"
						+ "and 1 = 2\r\n"
						+ "union all\r\n"
						+ "select\r\n"
						+ AppStartup.LedgerDb.SQL.Cast("lpad(" + AppStartup.LedgerDb.SQL.Cast("1 +" + lvl.ToString(), false) + ", 5,'0')", false) + " as lvl\r\n"
						+ ",1 as kai\r\n"
						+ ",CODE as ENDITEM\r\n"
						+ "," + SqlHelper.MojiIns_Cast("") + " as oya\r\n"
						+ ",h.CODE as kocode\r\n"
						+ "," + SqlHelper.MojiIns_Cast("━") + " as tree\r\n"
						+ ",h.MAINBUMO as bumo\r\n"
						+ "," + SqlHelper.MojiIns_Cast("") + " as FLAG\r\n"
						+ "from head h\r\n"
						+ ")\r\n"
						+ ",saiki (lvl,kai,ENDITEM,oya,kocode,tree,bumo,FLAG) as\r\n"
						+ "(\r\n"
						+ "select\r\n"
						+ "lvl\r\n"
						+ ",1 as kai\r\n"
						+ ",ENDITEM\r\n"
						+ "," + SqlHelper.MojiIns_Cast("") + " as oya\r\n"
						+ ",kocode\r\n"
						+ "," + SqlHelper.MojiIns_Cast("━") + " as tree\r\n"
						+ ",bumo\r\n"
						+ "," + SqlHelper.MojiIns_Cast("") + " as FLAG\r\n"
						+ "from dumsaiki h\r\n"
						+ "union all\r\n"
						+ "select\r\n"
						+ AppStartup.LedgerDb.SQL.Cast("(saiki.lvl "
							+ AppStartup.LedgerDb.SQL.Joint() + " " + AppStartup.LedgerDb.MojiIns(":") + " "
							+ AppStartup.LedgerDb.SQL.Joint() + " " + AppStartup.LedgerDb.SQL.Cast("(lpad((select count(*)+1 from " + AppStartup.TogoTbl + " t2 where p.OYACODE=t2.OYACODE and t2.ENDITEM=" + SqlHelper.MojiIns_Cast(inputCode) + " and (p.CODE>t2.CODE or (p.CODE=t2.CODE and p.BUMO>t2.BUMO) or (p.CODE=t2.CODE and p.BUMO=t2.BUMO and p.KEDA>t2.KEDA))), 3, " + AppStartup.LedgerDb.MojiIns("0") + ")))", false), false) + " as lvl\r\n"
						+ "  ,saiki.kai + 1 as kai\r\n"
						+ ",saiki.ENDITEM\r\n"
						+ ",p.OYACODE as oya\r\n"
						+ ",p.CODE as kocode\r\n"
						+ "," + AppStartup.LedgerDb.SQL.Cast("(lpad(" + AppStartup.LedgerDb.MojiIns("   ") + ", saiki.kai * 2) " + AppStartup.LedgerDb.SQL.Joint() + " (case (select count(*)+1 from " + AppStartup.TogoTbl + " t3 where p.OYACODE=t3.OYACODE and t3.ENDITEM=" + SqlHelper.MojiIns_Cast(inputCode) + " and ((p.CODE<t3.CODE) or (p.CODE=t3.CODE and p.BUMO<t3.BUMO) or (p.CODE=t3.CODE and p.BUMO=t3.BUMO and p.KEDA<t3.KEDA))) when 1 then " + AppStartup.LedgerDb.MojiIns("┗ ") + " else " + AppStartup.LedgerDb.MojiIns("┣ ") + " end)) ", false) + " as tree\r\n"
						+ ",p.BUMO\r\n"
						+ "," + AppStartup.LedgerDb.SQL.Cast("(case when saiki.FLAG = " + AppStartup.LedgerDb.MojiIns("C") + " then saiki.FLAG when  exists(Select t1.CODE From " + AppStartup.TogoTbl + " t1 Where t1.CODE=p.CODE and t1.OYACODE!=p.OYACODE and ENDITEM=" + SqlHelper.MojiIns_Cast(inputCode) + ")  then " + AppStartup.LedgerDb.MojiIns("C") + " else " + AppStartup.LedgerDb.MojiIns("") + " end)", false) + " as FLAG\r\n"
						+ "from saiki,prts p\r\n"
						+ "where saiki.kocode = p.OYACODE \r\n"
						+ ")\r\n"
						+ ",saikilvl as\r\n"
						+ "(\r\n"
						+ "select saiki.*\r\n"
						+ currentCode
						+ "from saiki\r\n"
						+ ")\r\n";
				}

				// 再展開用SQL
				if (AppStartup.LedgerDb.DBType == TDBType.MSSQLType)
				{
					// REV前品目データ 
					SqlHelper.ExeSQL(
						sentense
						+ " insert into " + AppStartup.TogoTbl + "\r\n"
						+ this.UiMessages.Kakko(list) + "\r\n"

						+ "(select distinct " + select
						+ "\r\n"
						+ "from saikilvl," + AppStartup.TogoTbl + " t \r\n"
						+ "where saikilvl.kocode=t.CODE"
						+ " and saikilvl.oya=t.OYACODE"
						+ " and saikilvl.ENDITEM=t.ENDITEM"
						+ " and t.ENDITEM=" + SqlHelper.MojiIns_Cast(inputCode) + " )"
					);
				}
				else
				{
					// REV前品目データ
					SqlHelper.ExeSQL(
						" insert into " + AppStartup.TogoTbl+ "\r\n"
						+ this.UiMessages.Kakko(list) + "\r\n"
						+ sentense
						+ "\r\n"
						+ "(select distinct " + select
						+ "\r\n"
						+ "from saikilvl," + AppStartup.TogoTbl + " t \r\n"
						+ "where saikilvl.kocode=t.CODE"
						+ " and (saikilvl.oya=t.OYACODE or (" + SqlHelper.IsNull("saikilvl.oya", false) + " and " + SqlHelper.IsNull("t.OYACODE", false) + "))"
						+ " and saikilvl.ENDITEM=t.ENDITEM"
						+ " and t.ENDITEM=" + SqlHelper.MojiIns_Cast(inputCode) + " )"
					);
				}

				// 再表示
				Redisplay(0);

				// Redisplay runs before EndTrans, so the grid reload happens inside the
				// transaction. The insert above copies each of the end item's rows matched to
				// saikilvl by code, parent and end item, replacing TID with 0 and setting TSTATUS
				// to 1. CODE, OYACODE and ENDITEM are suffixed, except that a null parent stays
				// null.
				SqlHelper.EndTrans(MessageTranslator.TransMsg(44689));

				// 処理終了後のメッセージ
				this.UiMessages.MsgS(AppGlobals.EndMsg);

				// オリジナル構成をたたむ
				if (itemGrid.Visible)
				{
					// オリジナル表示フィルターを消す
					itemGrid.Switch();
				}
			}
			catch (Exception rbtransErrEx)
			{
				// Errors are passed with the same transaction message used by BeginTrans and
				// EndTrans.
				SqlHelper.RBTransErr(MessageTranslator.TransMsg(44689), rbtransErrEx);
			}
		}

		// オリジナル構成表示ボタン押下
		private void OnOpenQueryClick(object btq, EventArgs btr)
		{
			// オリジナル画面呼出
			ClickInvoker.FormShow(ItemDetailForm.FormType, null, "", AppStartup.FileLib.fcQLTog);
			// オリジナル画面をメインの前面に表示
			ItemDetailForm.Instance.BringToFront();
		}

		// 再表示
		public override void Redisplay(int i = 0)
		{
			// 再表示
			base.Redisplay(i);

			// The sub grid depends on the main grid's current row, so it is refreshed only when
			// the main handler is active.
			if (this.ActiveDh == this.MainDh)
			{
				// 有効ｶｰｿﾙがメインの場合
				this.RefreshSubData();
			}
		}

		/// <summary>
		/// ﾒｲﾝ照会表示
		/// </summary>
		///
		private void RefreshSubData()
		{
			// 照会ﾌﾗｸﾞOFF
			this.isInitialized = false;

			// 照会配置
			if (
				(this.MainDh.Grid.CurrentRow != null) 
				&&
				(this.MainData.RecordCount != 0) 
				&& 
				TextExtensions.NotIn(this.MainData.DbState, DataRowState.Deleted)
			)
			{
				// Limits the sub grid to rows whose CID matches the current main row's ContractId.
				this.SubDh.GetSiboriData(" t2.CID=" + this.MainData.ContractId, "", true, null);
			}
			else
			{
				// The always-false condition empties the sub grid when there is no current row, no
				// records, or the current row is deleted.
				this.SubDh.GetSiboriData(" 1=2", "", true, null);
			}
		}

		// ﾒｲﾝﾃﾞｰﾀｿｰｽ_MentBtnChecked
		public override void MentBtnsChecked(object obj, bool SelectChecked, bool OnClick, DataHouseControl MyDh = null)
		{
			// ｸﾘｯｸ、SELECTED時
			base.MentBtnsChecked(obj, SelectChecked, OnClick, MyDh);

			// 照会のON
			this.isInitialized = true;
		}

		// ﾍﾟｲﾝ︰ﾆｭｰ移動ﾀｲﾐﾝｸﾞ
		public override void AfterGetData(DataHouseControl Dh)
		{
			// 移動ﾀｲﾐﾝｸﾞ
			base.AfterGetData(Dh);

			// isInitialized is set by MentBtnsChecked and cleared at the start of RefreshSubData,
			// so each click or selection reloads the sub grid once on the next data load rather
			// than on every one.
			if (this.isInitialized)
			{
				// Because RefreshSubData clears the flag first, later AfterGetData calls skip the
				// reload until MentBtnsChecked runs again.
				this.RefreshSubData();
			}
		}


		// 構成削除
		private void OnFilterClick(object bts, EventArgs btt)
		{
			// オリジナルの構成が表示されていなかったら表示
			if (!filterPanel.Visible)
			{
				// Switch toggles the panel, so the visibility guard ensures this click only ever
				// opens it.
				this.filterPanel.Switch();
			}

			// ENDITEMのデフォルト値をセット
			if (TextExtensions.isNotNull(this.ActiveData.EndItem))
			{
				// Prefills the delete target with the active row's end item, or clears it when
				// that is empty.
				this.statusSearchBox.SetStrVal(this.ActiveData.EndItem);
			}
			else
			{
				this.statusSearchBox.SetStrVal("");
			}

			// 全件削除は解除しておく
			this.allItemsCheck.Checked = false;
		}

		// 削除実行
		private void OnDeleteClick(object btu, EventArgs btv)
		{
			// 指定品目テーブル削除条件
			string where = "";
			// 削除対象品目
			string code = "";

			// チェックボックスが入っている場合
			if (this.allItemsCheck.Checked)
			{
				// テーブルを全件削除する
				code = MessageTranslator.TransMsg(44178);      // 全件
			}
			else
			{
				// 指定品目テーブルに入力値が入っている場合
				if (TextExtensions.isNotNull(this.statusSearchBox._Value))
				{
					// 品目のチェック
					String checkItem = this.SqlHelper.GetStrField("Select CODE from " + AppStartup.TogoTbl + " where CODE=" + SqlHelper.MojiIns(this.statusSearchBox._Value) + " and CODE in (select distinct ENDITEM from " + AppStartup.TogoTbl + ")");
					// 指定品目が品目一覧に存在しない場合エラー
					if (TextExtensions.isNull(checkItem))
					{
						// エラーメッセージ
						this.UiMessages.MsgS(MessageTranslator.TransMsg(44216));
						// The entered code must exist as a CODE that is also used as some row's
						// ENDITEM; otherwise nothing is deleted.
						return;
					}

					// 指定品目のみ削除する場合
					where = " ENDITEM=" + SqlHelper.MojiIns(this.statusSearchBox._Value);
					// code is only shown in the confirmation text, while where drives the delete
					// statements.
					code = this.statusSearchBox._Value;
				}
				else
				{
					// チェックボックスが入ってない且つ除外品目が空の場合は入力エラー
					this.UiMessages.MsgS(MessageTranslator.TransMsg(44180), this.allItemsCheck.Text);
					// Neither the all-items box nor a code was given, so the user is told to use
					// one of them.
					return;
				}

			}

			// 削除実行確認
			if (!this.UiMessages.MsgDlg(MessageTranslator.TransMsg(44719) + "\r\n" + MessageTranslator.TransMsg(44183) + "\r\n\r\n" + MessageTranslator.TransMsg(44184) + code, null))
			{
				// 削除を中止しました。
				this.UiMessages.MsgS(MessageTranslator.TransMsg(22929));
				// Cancelling shows a message and returns before the transaction starts.
				return;
			}

			//-- 登録処理 --
			try
			{
				// Both tables are cleared inside one transaction so that a failure rolls back both
				// through RBTransErr.
				SqlHelper.BeginTrans(MessageTranslator.TransMsg(44720), true);
				// A non-empty where means a single end item, whose rows are deleted from TogoTbl
				// and TOrgTbl; an empty where can only come from the all-items path, which
				// truncates both tables.
				if (TextExtensions.isNotNull(where))
				{
					// 指定品目テーブル削除
					SqlHelper.ExeSQL("delete from " + AppStartup.TogoTbl + " where " + where);
					// オリジナル品目テーブル削除
					SqlHelper.ExeSQL("delete from " + AppStartup.TOrgTbl + " where " + where);
				}
				else
				{
					// 指定品目テーブル削除
					SqlHelper.Ddl.Table.Truncate(AppStartup.TogoTbl);
					// オリジナル品目テーブル削除
					SqlHelper.Ddl.Table.Truncate(AppStartup.TOrgTbl);
				}
				// The transaction ends before Redisplay here, unlike the copy, which redisplays
				// first.
				SqlHelper.EndTrans(MessageTranslator.TransMsg(44720));

				// 再表示
				this.Redisplay(0);

				// オリジナル構成をたたむ
				if (filterPanel.Visible)
				{
					// オリジナル表示フィルターを消す
					this.filterPanel.Switch();
				}
			}
			catch (Exception rbtransErrEx)
			{
				// Errors from the deletes or the truncates are passed with the same transaction
				// message used by BeginTrans and EndTrans.
				SqlHelper.RBTransErr(MessageTranslator.TransMsg(44720), rbtransErrEx);
			}

			
		}

		// 新規作成ボタン押下
		private void OnNewClick(object btw, EventArgs btx)
		{
			// Clears the sub grid before the new row is added, since the new row has no sub data
			// yet.
			this.SubDh.GetSiboriData(" 1=2", "", true, null);
			TogoTable togoTable = new TogoTable();
			
			// 標準の新規作成処理実行
			base.Dh_Add_Click(btw, btx);

			// The new row becomes the next top-level number: with a current LVL01 maximum of 7 it
			// gets 8. SAIKILVL is then built from five zeros plus the number's text, passed to
			// RemoveStart with the digit count, to line up with the padded lvl written by the copy
			// SQL.
			int lvl = this.SqlHelper.GetInt("select MAX(CAST(LVL01 as int)) from " + AppStartup.TogoTbl) + 1;

			// LVL01にMAX+1情報レベル付与
			this.ActiveData.SetVal("LVL01", lvl);
			// TREEをセット
			this.ActiveData.Tree = "━";
			// SAIKILVLに再展開テーブルのLVL01と合わせるように付与レベルを6桁にしてセット
			this.ActiveData.SetVal("SAIKILVL", TextExtensions.RemoveStart("00000" + this.UiMessages.ConvS(lvl, false), this.UiMessages.ConvS(lvl, false).Length));
			// 使用量列の数量
			this.ActiveData.UsageAmount = 0;
			// 使用量列の使用単位
			this.ActiveData.UsageAmountF = 0;

			// 品目コードのセルにフォーカスを移動
			this.MainDh.FindEditDb("CODE", true).SetFocus();
		}
		#endregion




		#region ---------- メソッド ----------
		/// <summary>
		/// リソースのクリーンアップを行います。
		/// </summary>
		/// <param name="disposing">
		/// マネージ リソースを破棄する場合は true 、アンマネージ リソースのみを解放する場合は false です。
		/// </param>
		protected override void Dispose (bool disposing)
		{
			// Owned components are disposed only on the managed path (disposing true).
			if (disposing)
			{
				// components can be null when the form holds no designer components.
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}

			// The base class is always called, whichever path was taken.
			base.Dispose(disposing);
		}
		#endregion
	}
}
