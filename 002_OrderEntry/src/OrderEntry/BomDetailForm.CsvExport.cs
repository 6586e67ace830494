/*
 * Builds the SQL WITH text for the item structure queries, in a SQL Server and an Oracle form, and
 * handles the buttons on this part of BomDetailForm. The CSV export checks the output path and
 * asks the user to confirm it. It then fills a separate DataHouseControl with a query made from
 * the form's own SQL pieces, led by the WITH text from MakeWhereStrKouseiHyouji. For each row it
 * runs every user SQL definition with that row's values and adds each result as a column, then
 * writes the grid to a file. Two shared settings are changed during the export and then restored:
 * the grid's CurrentIndex and AppStartup.Network.PrnDoComma.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using AlneNix;
using System.Collections.Generic;

namespace OrderEntry
{
	//------------------------------------------------------------------------
	// BomDetailForm|品目構成情報出力処理
	//------------------------------------------------------------------------

	//----------------------------
	//クラス：BomDetailForm
	//----------------------------

	/// <summary>
	/// 品目構成情報出力処理Un：品目構成情報出力処理のメイン処理(ファイル出力)
	/// </summary>
	public partial class BomDetailForm : DataEntryForm {

		/// <summary>
		/// CSV出力ビューテーブル作成関数
		/// </summary>
		private string BuildHierarchySql(string tableName, int levelOffset, bool isDetail = false)
		{
			// Every branch replaces cc. The text it gets is a chain of CTEs with no final
			// statement, so the caller must append the SELECT that reads the last CTE.
			string cc = "";
			// When isDetail is false, the tree is built from tableName. Each root gets a lvl of
			// its row number plus levelOffset, zero-padded to 5 digits. Each child appends ":" and
			// its own number padded to 3 digits. For example, root row 3 with offset 10 gives
			// "00013", and its second child gives "00013:002". Because the widths are fixed, text
			// order matches tree order while the numbers fit in 5 and 3 digits. The detail branch
			// ignores both tableName and levelOffset.
			if (isDetail)
			{
				// Any DBType other than MSSQLType gets the Oracle text. In the tree forms, the
				// first SELECT of the recursive CTE uses "where 1 = 2". It returns no rows and
				// only fixes the column types for the union.
				if (AppStartup.LedgerDb.DBType == TDBType.MSSQLType)
				{
					// SQL Server form of the detail CTEs. The tank CTE keeps one row per CODE and
					// VENDOR, the one with the lowest rnk. Since rnk orders by TVOL, then PRICE
					// ascending, then TID descending, that is the smallest TVOL, then the
					// cheapest, then the highest TID.
					cc = "with base as\r\n"
						+ "( select cast((row_number() over(order by CODE)) as decimal(28,0)) as ROW,CODE,MAINBUMO,OYACODE,ENDITEM,CID from " + AppStartup.TogoTbl + ")\r\n"
						+ ",prts as \r\n"
						+ "(select * from " + AppStartup.PrtsTbl + " where " + kuJoinSql + ")\r\n"
						+ ",item as \r\n"
						+ "(select(select count(*) from " + AppStartup.HeadTbl + " h where i.CODE = h.CODE and i.BUMO = h.MAINBUMO) as main ,i.* from " + AppStartup.ItemTbl + " i )\r\n"
						+ ",tank_base as \r\n"
						+ "(select ROW_NUMBER() over(order by CODE asc, VENDOR asc, TVOL asc, PRICE asc, TID desc) as rnk ,* from " + AppStartup.TankTbl + " where " + kuFilterSql + " and TEMA=0 )\r\n"
						+ ",tank as \r\n"
						+ "(select * from tank_base t where t.rnk = (select MIN(t2.rnk) from tank_base t2 where t.CODE = t2.CODE and t.VENDOR = t2.VENDOR))\r\n"
						+ ",kout_base as \r\n"
						+ "(select row_number() over(partition by JCODE order by JCODE, KBAN) as koutnum,k.* ,w.WNAME,w.VENDOR,w.LEAD,w.KOUKI,w.TANIKOUKI,w.FURYOU from " + AppStartup.KoutTbl + " k left join " + AppStartup.WorkTbl + " w on k.WCODE = w.WCODE)\r\n"
						+ ",kout as \r\n"
						+ "(select * from kout_base k where k.koutnum=(select top 1 k2.koutnum from kout_base k2 where k.JCODE=k2.JCODE and k.KBAN=k2.KBAN))\r\n"
						+ ",jika_item as \r\n"
						+ "(select * from " + AppStartup.JikaTbl + " where WCODE = " + SqlHelper.MojiIns("NONE") + ")\r\n"
						+ ",jika_kout as \r\n"
						+ "(select j.* from " + AppStartup.JikaTbl + " j left join (select CODE,VENDOR,WCODE,KBAN,(case when WCODE=" + AppStartup.LedgerDb.MojiIns("NONE") + " or WCODE is null then " + AppStartup.LedgerDb.MojiIns("") + " else CODE end) as DUMCODE from " + AppStartup.JikaTbl + ") j2 on j.CODE=j2.CODE and j.VENDOR=j2.VENDOR and j.WCODE=j2.WCODE and j.KBAN=j2.KBAN where j.CODE=j2.CODE and j.VENDOR=j2.VENDOR and j.WCODE=j2.WCODE and j.KBAN=j2.KBAN and j2.DUMCODE=j.CODE)\r\n";
				}
				else
				{
					// Oracle form of the same CTEs. The row number column is named RNUM here and
					// ROW in the SQL Server text, so code reading it must use the name for the
					// active database.
					cc = "with base as\r\n"
						+ "( select cast((row_number() over(order by CODE)) as decimal(28,0)) as RNUM,CODE,MAINBUMO,OYACODE,ENDITEM,CID from " + AppStartup.TogoTbl + ")\r\n"
						+ ",prts as \r\n"
						+ "(select * from " + AppStartup.PrtsTbl + " where " + kuJoinSql + ")\r\n"
						+ ",item as \r\n"
						+ "(select(select count(*) from " + AppStartup.HeadTbl + " h where i.CODE = h.CODE and i.BUMO = h.MAINBUMO) as main ,i.* from " + AppStartup.ItemTbl + " i )\r\n"
						+ ",tank_base as \r\n"
						+ "(select ROW_NUMBER() over(order by CODE asc, VENDOR asc, TVOL asc, PRICE asc, TID desc) as rnk , " + AppStartup.TankTbl + ".* from " + AppStartup.TankTbl + " where " + kuFilterSql + " and TEMA=0 )\r\n"
						+ ",tank as \r\n"
						+ "(select * from tank_base t where t.rnk = (select MIN(t2.rnk) from tank_base t2 where t.CODE = t2.CODE and t.VENDOR = t2.VENDOR))\r\n"
						+ ",kout as \r\n"
						+ "(select row_number() over(partition by JCODE order by JCODE, KBAN) as koutnum,k.* ,w.WNAME,w.VENDOR,w.LEAD,w.KOUKI,w.TANIKOUKI,w.FURYOU from " + AppStartup.KoutTbl + " k left join " + AppStartup.WorkTbl + " w on k.WCODE = w.WCODE)\r\n"
						+ ",jika_item as \r\n"
						+ "(select * from " + AppStartup.JikaTbl + " where WCODE = " + SqlHelper.MojiIns("NONE") + ")\r\n"
						+ ",jika_kout as \r\n"
						+ "(select * from " + AppStartup.JikaTbl + " where " + SqlHelper.NotEqOrNull("WCODE", SqlHelper.MojiIns("NONE")) + ")\r\n";
				}
			}
			else if (AppStartup.LedgerDb.DBType == TDBType.MSSQLType)
			{
				// Builds the structure tree on SQL Server. Rows with a null OYACODE are the roots,
				// and prts turns each child row into a parent-to-child link.
				cc = "with base as\r\n"
					+ "(select cast((row_number() over(order by CODE)) as decimal(28, 0)) as ROW , * from " + tableName + " where " + SqlHelper.IsNull("OYACODE", false) + "),\r\n"
					+ "prts as \r\n"
					+ "(select distinct CODE as KCODE, OYACODE as CODE, MAINBUMO as bumo from " + tableName + " where " + SqlHelper.IsNotNull("OYACODE", false) + "),\r\n"
					+ "saiki as \r\n"
					+ "(select cast(" + AppStartup.LedgerDb.MojiIns("") + " as nvarchar(512)) as lvl,1 as kai,CODE as ENDITEM, CODE as oya, CODE as kocode, cast(" + AppStartup.LedgerDb.MojiIns("") + " as nvarchar(512)) as tree,cast(" + AppStartup.LedgerDb.MojiIns("") + " as nvarchar(8)) as FLAG, MAINBUMO as BUMO from base where 1 = 2\r\n"
					+ "union all select cast(replicate(" + AppStartup.LedgerDb.MojiIns("0") + ", 5 - Len(cast(base.ROW + " + levelOffset + " as nvarchar(512)))) + cast(base.ROW + " + levelOffset + " as nvarchar(512)) as nvarchar(512)) as lvl,1 as kai,CODE as ENDITEM, " + AppStartup.LedgerDb.MojiIns("") + " as oya, CODE as kocode, " + AppStartup.LedgerDb.MojiIns("━") + " as tree,cast(" + AppStartup.LedgerDb.MojiIns("") + " as nvarchar(8)) as FLAG, MAINBUMO as BUMO from base\r\n"
					+ "union all select cast(saiki.lvl + " + AppStartup.LedgerDb.MojiIns(":") + " + cast(replicate(" + AppStartup.LedgerDb.MojiIns("0") + ", 3 - Len(cast((row_number() over(order by p.CODE, p.KCODE)) as nvarchar(512)))) + cast(row_number() over(order by p.CODE, p.KCODE) as nvarchar(512)) as nvarchar(512)) as nvarchar(512)) as lvl,saiki.kai + 1 as kai,saiki.ENDITEM,p.CODE as oya,p.KCODE as kocode,cast(replicate(" + SqlHelper.MojiIns("   ") + ", saiki.kai) + (case row_number() over(order by p.CODE, p.KCODE desc) when 1 then " + SqlHelper.MojiIns("┗ ") + " else " + SqlHelper.MojiIns("┣ ") + " end) as nvarchar(512)) as tree,cast((case when saiki.FLAG = " + AppStartup.LedgerDb.MojiIns("C") + " then saiki.FLAG when  exists(Select p1.CODE From " + AppStartup.PrtsTbl + " p1 Where p1.KCODE=p.KCODE and p1.CODE!=p.CODE and p1.SDATE<= " + AppGlobals.Today19S + " and p1.EDATE>= " + AppGlobals.Today19S + ")  then " + AppStartup.LedgerDb.MojiIns("C") + " else " + AppStartup.LedgerDb.MojiIns("") + " end) as nvarchar(8)) as FLAG,p.bumo as BUMO from saiki, prts p where saiki.kocode = p.CODE),\r\n"
					+ "saikilvl as\r\n"
					+ "(select distinct saiki.ENDITEM, oya, kocode, saiki.tree, OYACODE, saiki.FLAG, saiki.lvl as SAIKILVL ,kai\r\n"
					+ "," + MakeFldStr("", false, false).Replace(",BUMO,", ",tt.BUMO,") + "\r\n"
					+ " from saiki," + tableName + " tt where saiki.kocode = tt.CODE and saiki.oya = tt.OYACODE and saiki.BUMO = tt.BUMO),\r\n"
					+ "saikilvl2 as\r\n"
					+ "(select ENDITEM, oya, kocode, tree, OYACODE, FLAG, SAIKILVL\r\n"
					+ ",(case kai when 1 then cast(row_number() over(partition by kai order by SAIKILVL) + " + levelOffset + " as nvarchar) else " + AppStartup.LedgerDb.MojiIns("") + " end) as LVL01\r\n"
					+ ",(case kai when 2 then cast(row_number() over(partition by ENDITEM, kai order by SAIKILVL) as nvarchar) else " + AppStartup.LedgerDb.MojiIns("") + " end) as LVL02\r\n"
					+ ",(case kai when 3 then cast(row_number() over(partition by ENDITEM, kai order by SAIKILVL) as nvarchar) else " + AppStartup.LedgerDb.MojiIns("") + " end) as LVL03\r\n"
					+ ",(case kai when 4 then cast(row_number() over(partition by ENDITEM, kai order by SAIKILVL) as nvarchar) else " + AppStartup.LedgerDb.MojiIns("") + " end) as LVL04\r\n"
					+ ",(case kai when 5 then cast(row_number() over(partition by ENDITEM, kai order by SAIKILVL) as nvarchar) else " + AppStartup.LedgerDb.MojiIns("") + " end) as LVL05\r\n"
					+ ",(case kai when 6 then cast(row_number() over(partition by ENDITEM, kai order by SAIKILVL) as nvarchar) else " + AppStartup.LedgerDb.MojiIns("") + " end) as LVL06\r\n"
					+ ",(case kai when 7 then cast(row_number() over(partition by ENDITEM, kai order by SAIKILVL) as nvarchar) else " + AppStartup.LedgerDb.MojiIns("") + " end) as LVL07\r\n"
					+ ",(case kai when 8 then cast(row_number() over(partition by ENDITEM, kai order by SAIKILVL) as nvarchar) else " + AppStartup.LedgerDb.MojiIns("") + " end) as LVL08\r\n"
					+ ",(case kai when 9 then cast(row_number() over(partition by ENDITEM, kai order by SAIKILVL) as nvarchar) else " + AppStartup.LedgerDb.MojiIns("") + " end) as LVL09\r\n"
					+ ",(case kai when 10 then cast(row_number() over(partition by ENDITEM, kai order by SAIKILVL) as nvarchar) else " + AppStartup.LedgerDb.MojiIns("") + " end) as LVL10\r\n"
					+ "," + MakeFldStr("", false, false) + "\r\n"
					+ " from saikilvl)\r\n";
			}
			else
			{
				// Oracle form of the tree. Here the recursive CTEs carry explicit column lists.
				cc = "with base as\r\n"
					+ "(select cast((row_number() over(order by CODE)) as decimal(28, 0)) as RNUM , " + tableName + ".* from " + tableName + " where " + SqlHelper.IsNull("OYACODE", false) + "),\r\n"
					+ "prts as \r\n"
					+ "(select distinct CODE as KCODE, OYACODE as CODE, MAINBUMO as bumo,KEDA,SDATE,EDATE from " + tableName + " where " + SqlHelper.IsNotNull("OYACODE", false) + "),\r\n"
					+ "dumsaiki (lvl,kai,ENDITEM,oya,kocode,tree,FLAG,BUMO) as \r\n"
					+ "(select " + AppStartup.LedgerDb.MojiIns_Cast("") + " as lvl,1 as kai,CODE as ENDITEM, CODE as oya, CODE as kocode, " + AppStartup.LedgerDb.MojiIns_Cast("") + " as tree," + AppStartup.LedgerDb.MojiIns_Cast("") + " as FLAG, MAINBUMO as BUMO from base where 1 = 2\r\n"
					+ "union all select  to_nchar(lpad(to_nchar(base.RNUM + " + levelOffset + "), 5 , " + AppStartup.LedgerDb.MojiIns("0") + ")) as lvl,1 as kai,CODE as ENDITEM, " + AppStartup.LedgerDb.MojiIns_Cast("") + " as oya, CODE as kocode, " + AppStartup.LedgerDb.MojiIns_Cast("━") + " as tree," + AppStartup.LedgerDb.MojiIns_Cast("") + " as FLAG, MAINBUMO as BUMO from base),\r\n"
					+ "saiki (lvl,kai,ENDITEM,oya,kocode,tree,FLAG,BUMO) as \r\n"
					+ "(select lvl,kai,ENDITEM,oya,kocode,tree,FLAG,BUMO from dumsaiki\r\n"
					+ "union all select \r\n"
					+ "to_nchar(saiki.lvl " + SqlHelper.SQL.Joint() + AppStartup.LedgerDb.MojiIns(":") + SqlHelper.SQL.Joint() + " to_nchar(lpad((select count(*)+1 from prts  p2 where p.CODE=p2.CODE and (p.KCODE>p2.KCODE or (p.KCODE=p2.KCODE and p.BUMO>p2.BUMO) or (p.KCODE=p2.KCODE and p.BUMO=p2.BUMO and p.KEDA>p2.KEDA))), 3, '0')))  as lvl,saiki.kai + 1 as kai,saiki.ENDITEM,p.CODE as oya,p.KCODE as kocode,\r\n"
					+ "to_nchar(lpad(" + SqlHelper.MojiIns("   ") + ", saiki.kai * 2) " + SqlHelper.SQL.Joint() + " (case (select count(*)+1 from prts p3 where p.CODE=p3.CODE and ((p.KCODE<p3.KCODE) or (p.KCODE=p3.KCODE and p.BUMO<p3.BUMO) or (p.KCODE=p3.KCODE and p.BUMO=p3.BUMO and p.KEDA<p3.KEDA))) when 1 then " + AppStartup.LedgerDb.MojiIns_Cast("┗ ") + " else " + AppStartup.LedgerDb.MojiIns_Cast("┣ ") + " end))  as tree,\r\n"
					+ "to_nchar((case when saiki.FLAG = " + AppStartup.LedgerDb.MojiIns("C") + " then saiki.FLAG when  exists(Select p1.CODE From prts p1 Where p1.KCODE=p.KCODE and p1.CODE!=p.CODE and p1.SDATE<= " + AppGlobals.Today19S + " and p1.EDATE>= " + AppGlobals.Today19S + ")  then " + AppStartup.LedgerDb.MojiIns_Cast("C") + " else " + AppStartup.LedgerDb.MojiIns_Cast("") + " end)) as FLAG,p.bumo as BUMO \r\n"
					+ "from saiki, prts p where saiki.kocode = p.CODE),\r\n"
					+ "saikilvl as\r\n"
					+ "(select distinct saiki.ENDITEM, oya, kocode, saiki.tree, OYACODE, saiki.FLAG, saiki.lvl as SAIKILVL ,kai\r\n"
					+ "," + MakeFldStr("", false, false).Replace(",BUMO,", ",tt.BUMO,") + "\r\n"
					+ " from saiki," + tableName + " tt where saiki.kocode = tt.CODE and (saiki.oya = tt.OYACODE or " + SqlHelper.IsNull("tt.OYACODE", false) + ") and saiki.BUMO = tt.BUMO),\r\n"
					+ "saikilvl2 as\r\n"
					+ "(select ENDITEM, oya, kocode, tree, OYACODE, FLAG, SAIKILVL\r\n"
					+ ",(case kai when 1 then to_nchar(row_number() over(partition by kai order by SAIKILVL) + " + levelOffset + ") else " + AppStartup.LedgerDb.MojiIns_Cast("") + " end) as LVL01\r\n"
					+ ",(case kai when 2 then to_nchar(row_number() over(partition by ENDITEM, kai order by SAIKILVL)) else " + AppStartup.LedgerDb.MojiIns_Cast("") + " end) as LVL02\r\n"
					+ ",(case kai when 3 then to_nchar(row_number() over(partition by ENDITEM, kai order by SAIKILVL)) else " + AppStartup.LedgerDb.MojiIns_Cast("") + " end) as LVL03\r\n"
					+ ",(case kai when 4 then to_nchar(row_number() over(partition by ENDITEM, kai order by SAIKILVL)) else " + AppStartup.LedgerDb.MojiIns_Cast("") + " end) as LVL04\r\n"
					+ ",(case kai when 5 then to_nchar(row_number() over(partition by ENDITEM, kai order by SAIKILVL)) else " + AppStartup.LedgerDb.MojiIns_Cast("") + " end) as LVL05\r\n"
					+ ",(case kai when 6 then to_nchar(row_number() over(partition by ENDITEM, kai order by SAIKILVL)) else " + AppStartup.LedgerDb.MojiIns_Cast("") + " end) as LVL06\r\n"
					+ ",(case kai when 7 then to_nchar(row_number() over(partition by ENDITEM, kai order by SAIKILVL)) else " + AppStartup.LedgerDb.MojiIns_Cast("") + " end) as LVL07\r\n"
					+ ",(case kai when 8 then to_nchar(row_number() over(partition by ENDITEM, kai order by SAIKILVL)) else " + AppStartup.LedgerDb.MojiIns_Cast("") + " end) as LVL08\r\n"
					+ ",(case kai when 9 then to_nchar(row_number() over(partition by ENDITEM, kai order by SAIKILVL)) else " + AppStartup.LedgerDb.MojiIns_Cast("") + " end) as LVL09\r\n"
					+ ",(case kai when 10 then to_nchar(row_number() over(partition by ENDITEM, kai order by SAIKILVL)) else " + AppStartup.LedgerDb.MojiIns_Cast("") + " end) as LVL10\r\n"
					+ "," + MakeFldStr("", false, false) + "\r\n"
					+ " from saikilvl)\r\n";
			}
			// In the tree text, FLAG becomes "C" once a child KCODE also appears under another
			// parent with SDATE <= today <= EDATE, and it then stays "C" for every row below that
			// child. LVL01 numbers the level-1 rows across all roots, starting at levelOffset + 1.
			// LVL02 to LVL10 number the rows within each ENDITEM and level, and only ten levels
			// get a column.
			return cc;
		}

		/// <summary>
		/// 品目構成情報出力処理Un：統合CSVを取り込む
		/// </summary>
		private void OnRefreshClick(object sender, System.EventArgs e)
		{
			// The click only starts ImportTogoCsv. Nothing on the form is read here.
			ImportTogoCsv();
		}

		/// <summary>
		/// 品目構成情報出力処理Un：ファイル参照ボタン
		/// 動作＝押された。
		/// </summary>
		private void OnBrowseFileClick(object sender, System.EventArgs e)
		{
			string folder;
			string fileName = filePathBox.Text;

			// After this call, folder becomes the dialog's start directory and the rest of
			// fileName becomes its preset name.
			folder = UiMessages.CutStrEnd("\\", ref fileName);

			OpenFileDialog dialog = new OpenFileDialog();

			dialog.Title = MessageTranslator.TransMsg(34078);
			dialog.Filter = MessageTranslator.TransMsg(15244);
			dialog.InitialDirectory = folder ;
			dialog.FileName = fileName ;
			dialog.RestoreDirectory = true; //ディレクトリ変更前に以前のディレクトリを回復

			// Only OK writes the chosen file back to the box. Cancel leaves the text as it was.
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				filePathBox.Text = dialog.FileName;
			}
		}

		/// <summary>
		/// 品目構成情報出力処理Un：CSV出力ボタン
		/// 動作＝押された。
		/// </summary>
		private void OnExportCsvClick(object sender, System.EventArgs e)
		{
			// The path is read once here for the checks below. It decides which of three cases
			// applies: empty, a folder, or a path ending in ".csv".
			string outputPath = outputPathBox.Text;
			string currentDir = Environment.CurrentDirectory;

			// An empty path means the file is written as TXTOGO.csv in the current directory,
			// after the user confirms.
			if (outputPath == "")
			{
				// MsgDlg returning true means the user accepted. The empty block then lets the
				// code fall through to the export, and false returns before anything is written.
				if (UiMessages.MsgDlg(MessageTranslator.TransMsg(42638) + "\r\n" + MessageTranslator.TransMsg(42639) + "\r\n" + MessageTranslator.TransMsg(42640) + currentDir + @"\TXTOGO.csv"))
				{
				}
				else
				{
					return;
				}
			}
			else if (!outputPath.EndsWith(".csv"))
			{
				//フォルダー指定の場合
				if (Directory.Exists(outputPath))
				{
					// EndsWith is case-sensitive here, so a name ending in ".CSV" is taken as a
					// folder and must exist as a directory.
					if (UiMessages.MsgDlg(MessageTranslator.TransMsg(44494) + "\r\n" + MessageTranslator.TransMsg(42640) + outputPath + @"\TXTOGO.csv"))
					{
					}
					else
					{
						return;
					}
				}
				else
				{
					// If the folder does not exist, the message is shown and the method returns,
					// so no file is written.
					Msg (MessageTranslator.TransMsg(42641));
					return;
				}
			}
			else
			{
				// For a full file path, only the parent directory has to exist.
				if (Directory.Exists(Path.GetDirectoryName(outputPath)))
				{
					// The prompt shows the path exactly as typed, with no file name appended.
					if (UiMessages.MsgDlg(MessageTranslator.TransMsg(44494) + "\r\n" + MessageTranslator.TransMsg(42640) + outputPath))
					{
					}
					else
					{
						return;
					}
				}
				else
				{
					Msg(MessageTranslator.TransMsg(42641));
					return;
				}
			}

			// Any exception from the query, the user SQL or the file write ends up in the catch
			// below, which shows only the exception message.
			try
			{
				// Maps each field name to the header text that the export grid column will show.
				Dictionary<string, string> headers = new Dictionary<string, string> { };

				// This control is created only for this export. It holds the query result, and its
				// grid is the one written to the file.
				DataHouseControl export = new DataHouseControl();

				export.OwnerFrm = this ;
				// Setting tName to the Togo table makes the field type lookup below use that
				// table's definitions.
				export.Database.tName = AppStartup.TogoTbl;

				// The form's own cell formatting handler is attached to the export grid as well.
				export.Grid.CellFormatting += new DataGridViewCellFormattingEventHandler(On_CellFormatting);

				// フィールドセレクト文、フロム文、Where文
				string selectSql;
				string fromSql;
				string whereSql;
				// The three out values are filled from this form's current state. The SELECT and
				// FROM parts are then passed through GetSelectStr and GetFromStr.
				ClickInvoker.GetSQLStr(this, out selectSql, out fromSql, out whereSql);
				selectSql = SqlHelper.SQL.GetSelectStr(selectSql, false);
				fromSql = SqlHelper.SQL.GetFromStr(fromSql, false);

				// 構成表示用に改めて作成したWhere文を取得
				string withSql;
				// whereSql is replaced with the structure view form, and withSql receives the WITH
				// text. The two are used together in the query below.
				whereSql = ActiveDh.MakeWhereStrKouseiHyouji(whereSql, out withSql);

				string userSql;
				string value;

				List<string> fieldNames;

				// fieldNames keeps the order in which the fields are first met.
				fieldNames = new List<string>();


				// Field names are de-duplicated here because Dictionary.Add below throws on a
				// repeated key.
				foreach (FieldDef field in AppStartup.Teigi.Togo.Fields)
				{
					if (!fieldNames.Contains(field.Name))
					{
						fieldNames.Add(field.Name);
					}
				}

				foreach (string name in fieldNames)
				{
					// The caption shown on the main grid is reused when it has the column.
					// Otherwise the field name is the header.
					if (MainDh.Grid.Columns.Contains(name))
					{
						headers.Add(name, MainDh.Grid.Columns[name].HeaderText);
					}
					else
					{
						headers.Add(name, name);
					}
				}

				foreach (KeyValuePair<string, string> header in headers)
				{
					// Each column gets the field name as its key and as its DataPropertyName, so
					// it binds to the result column of the same name.
					export.Grid.Columns.Add(header.Key, header.Value);
					export.Grid.Columns[header.Key].DataPropertyName = header.Key;
				}

				// Calculated fields are resolved to their result type first, so numeric results
				// are right-aligned like stored numbers.
				for (int i = 0; i < export.Grid.Columns.Count; i++)
				{
					string columnName = export.Grid.Columns[i].DataPropertyName;
					// The type comes from the Togo field definition for the bound column name.
					TFieldTp fieldType = AppStartup.Teigi.GetField(export.Database.tName, columnName).Tp;

					if (fieldType.In(TFieldTp.tpNon))
					{
						// tpNon marks a calculated field. fieldType is passed by ref so its
						// resolved type is used in the test below. For example, a calculated field
						// that resolves to a decimal type gets right alignment.
						AppStartup.Transactions.ReSetTpWhenCalcField(export.Database, ref fieldType, columnName);
					}

					if (fieldType.In(AppGlobals.IntDcmTpSet))
					{
						//数値型フィールドのセル表示を右寄せにします
						export.Grid.Columns[i].DefaultCellStyle.Alignment = DataGridViewContentAlignment.BottomRight;
					}
				}

				// The WITH clause from MakeWhereStrKouseiHyouji must come first, before Select.
				if (export.Database.GetSQL(withSql + "Select " + selectSql + "\r\nFrom " + fromSql + "\r\n" + whereSql + "\r\n" + ActiveDh.OrderByActStr))
				{
					// The result table reaches the grid through the binding source bSrc.
					export.bSrc.DataSource = export.Database.Table;
					export.Grid.DataSource = export.bSrc;

					string filePath;

					// These rules must stay the same as the checks above, or a confirmed path
					// would differ from the file actually written.
					if (outputPath == "")
					{
						// For an empty box the file is TXTOGO.csv in the directory captured before
						// the query ran, the same path shown in the prompt.
						filePath = currentDir + @"\TXTOGO.csv";
					}
					else
					{
						filePath = outputPathBox.Text;

						if (!filePath.EndsWith(".csv"))
						{
							// A folder path gets "\TXTOGO.csv" appended, matching the file named
							// in the folder prompt.
							filePath += @"\TXTOGO.csv";
						}
					}

					// The encoding is looked up by the name kept in the network setting
					// PrintCSVFileEncode.
					Encoding encoding = UiMessages.GetEncodingFromName(AppStartup.Network.PrintCSVFileEncode);
					// The current index is saved because the loop below moves it to every row.
					int savedIndex = export.Database.CurrentIndex;

					// CurrentIndex is moved to each row so GetStr reads that row's values. The
					// saved index is put back afterwards.
					for (int row = 0; row < export.Database.Table.Rows.Count; row++)
					{
						export.Database.CurrentIndex = row;

						// Each key in UserSQLList gives one extra column named by that key, and
						// every row gets a value for it.
						foreach (string key in ActiveDh.UserSQLList.Keys)
						{
							TUserSQL userSqlDef = ActiveDh.UserSQLList[key];

							// userSql starts again from the stored template for every row, so
							// values put in for an earlier row never carry over.
							userSql = ActiveDh.UserSQLList[key].SQLStr;

							foreach (TFld_Type placeholder in userSqlDef.OkikaeList)
							{
								if (placeholder.fType == AppGlobals.TFieldType.ftString)
								{
									// A string value is wrapped by MojiIns before it goes into the
									// SQL text.
									value = SqlHelper.MojiIns(export.Database.GetStr(placeholder.Fld));
								}
								else
								{
									// A non-string value is inserted as the text that GetStr
									// returns.
									value = export.Database.GetStr(placeholder.Fld);
								}

								// Each [Fld] placeholder in the user SQL is replaced with the
								// current row's value. String fields are quoted through MojiIns,
								// and other values are inserted as they are.
								userSql = userSql.Replace("[" + placeholder.Fld + "]", value);

								// The result column is created the first time the key is met. It
								// is typed string or decimal from the placeholder type.
								if (!export.Database.Table.Columns.Contains(key))
								{
									// Only the first placeholder met while the column is missing
									// sets its type. For example, if the first placeholder is a
									// string field, the column is string even if later
									// placeholders are numeric.
									if (placeholder.fType == AppGlobals.TFieldType.ftString)
									{
										export.Database.Table.Columns.Add(key, typeof(string));
									}
									else
									{
										export.Database.Table.Columns.Add(key, typeof(decimal));
									}
								}
							}
							// A definition with no placeholders still gets a column, typed as
							// string.
							if (!export.Database.Table.Columns.Contains(key))
							{
								export.Database.Table.Columns.Add(key, typeof(string));
							}
							// Stores the value of the resolved SQL in the computed column for this
							// row.
							export.Database.Table.Rows[row][key] = SqlHelper.GetStr(userSql);
						}
					}

					// Restoring the index leaves the grid's current row as it was before the loop.
					export.Database.CurrentIndex = savedIndex;

					// Comma formatting is turned off only for the CSV write, and the previous
					// setting is restored afterwards.
					bool savedComma = AppStartup.Network.PrnDoComma;

					// Comma formatting is switched off just for the WriteCSV call below, and the
					// next line puts the saved value back.
					AppStartup.Network.PrnDoComma = false;
					// The field lists are passed as null. The fifth argument is the inverse of
					// TextNoKanzan, and the file is written with the encoding looked up above.
					export.Grid.WriteCSV(filePath, (SortedList<string, string>)null, (List<string>)null, false, !AppStartup.Network.TextNoKanzan, encoding);
					AppStartup.Network.PrnDoComma = savedComma;

					//出力完了メッセージ
					Msg (MessageTranslator.TransMsg(42642));
				}
				else
				{
					// If GetSQL returns false, only a message is shown and no file is written.
					Msg(MessageTranslator.TransMsg(42393));
				}
			}
			catch (System.Exception ex)
			{
				Msg(ex.Message);
			}
		}

		/// <summary>
		/// 品目構成情報出力処理Un：フォルダ選択ボタン
		/// 動作＝押された。
		/// </summary>
		private void OnBrowseFolderClick(object sender, System.EventArgs e)
		{
			FolderBrowserDialog dialog = new FolderBrowserDialog();

			// The description names the fixed file TXTOGO.csv and the path currently in the box.
			dialog.Description = MessageTranslator.TransMsg(29699)+ "\r\n" + MessageTranslator.TransMsg(40287) + "TXTOGO.csv\r\n" + MessageTranslator.TransMsg(29688) + outputPathBox.Text;
			dialog.RootFolder = System.Environment.SpecialFolder.MyComputer;

			// The dialog opens at the box's current text. If that text already ends in the file
			// name, the dialog gets a file path rather than a folder.
			dialog.SelectedPath = outputPathBox.Text;

			if (dialog.ShowDialog() == DialogResult.OK)
			{
				// The fixed file name is appended so the path ends in ".csv" and is taken as a
				// file path by the export.
				outputPathBox.Text = dialog.SelectedPath + @"\TXTOGO.csv";
			}
		}

		/// <summary>
		/// 品目構成情報出力処理Un：テンプレート表示ボタン
		/// 動作＝押された。
		/// </summary>
		private void OnShowTemplateClick (object sender, System.EventArgs e)
		{
			// Opens ItemMasterForm with the template file code fcMTmpl. BringToFront then acts on
			// ItemMasterForm.Current right after FormShow returns.
			ClickInvoker.FormShow(ItemMasterForm.FormType, null, "", AppStartup.FileLib.fcMTmpl);
			ItemMasterForm.Current.BringToFront();
		}

		/// <summary>
		/// 品目構成情報出力処理Un：最終品目を設定する
		/// </summary>
		private void OnSetEndItemClick(object sender, System.EventArgs e)
		{
			// The item grid is switched on first when it is hidden, before the end item is shown.
			if (itemGrid.Visible == false)
			{
				// Switch is called only when the grid is hidden, so a visible grid is left as it
				// is.
				itemGrid.Switch();
			}

			// Without an end item the box is cleared, so no earlier value is left in it.
			if (ActiveData.EndItem.isNotNull())
			{
				// The end item text is taken from ActiveData each time the button is pressed.
				endItemBox.SetStrVal(ActiveData.EndItem);
			}
			else
			{
				endItemBox.SetStrVal("");
			}
		}
	}
}
