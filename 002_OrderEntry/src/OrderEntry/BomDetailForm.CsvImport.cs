/*
 * Toolbar handlers here build a "[Betumei]" filter from the current record and open another master
 * form with it through ClickInvoker.FormShow. Cell formatting for the sub grid and a CSV import
 * into the parts expansion table are also handled here. The import runs inside one transaction: it
 * reads the CSV into a temp table, rejects duplicate root codes, inserts hierarchy rows into
 * TogoTbl and detail rows into TOrgTbl, then drops the temp table, redisplays and commits. Every
 * failure path drops the temp table and rolls back, and a finally block disposes the shared
 * TextReadForm.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Xml.Serialization;
using System.Linq;
using System.Linq.Expressions;
using AlneNix;
using WeifenLuo.WinFormsUI.Docking;

namespace OrderEntry
{
    public partial class BomDetailForm : DataEntryForm
    {
        #region ToolStrip

        /// <summary>
        /// Builds an IN list of quoted section codes: MainBumo first, then Bumo, Vendor and Hokan,
        /// each added only when it is not null and differs from the earlier ones, then the
        /// KOUTVENDOR of every sub row. For example, MainBumo "A", Bumo "A" and Vendor "B" give
        /// 'A', 'B'.
        /// </summary>
        void ShowBumoDetails(object sender, EventArgs e)
        {
            try
            {
                // Without MainBumo the list has no first element, so message 30277 is shown and no
                // form is opened.
                if (TextExtensions.isNull(MainDh.Database.MainBumo))
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(30277)); // "品番の親部課がありません。\r\n検索できません。",
                    return;
                }
                string inSql = SqlHelper.QuoteValue(MainDh.Database.MainBumo);
                // The inequality checks skip a value already added as MainBumo, so the same code
                // does not appear twice from the header fields.
                if (TextExtensions.isNotNull(MainDh.Database.Bumo) && MainDh.Database.MainBumo != MainDh.Database.Bumo)
                {
                    inSql += ", " + SqlHelper.QuoteValue(MainDh.Database.Bumo);
                }
                if (TextExtensions.isNotNull(MainDh.Database.Vendor) && MainDh.Database.MainBumo != MainDh.Database.Vendor && MainDh.Database.Bumo != MainDh.Database.Vendor)
                {
                    inSql += ", " + SqlHelper.QuoteValue(MainDh.Database.Vendor);
                }
                if (TextExtensions.isNotNull(MainDh.Database.Hokan) && MainDh.Database.MainBumo != MainDh.Database.Hokan && MainDh.Database.Bumo != MainDh.Database.Hokan && MainDh.Database.Vendor != MainDh.Database.Hokan)
                {
                    inSql += ", " + SqlHelper.QuoteValue(MainDh.Database.Hokan);
                }
                // Sub rows are appended with no duplicate check, so one vendor can appear more
                // than once in the list.
                if (TextExtensions.isNotNull(SubDh.Database) && SubDh.Database.RecordCount > 0)
                {
                    // Select() with no filter returns every row of the table.
                    foreach (DataRow dr in SubDh.Database.Table.Select())
                    {
                        inSql += "," + SqlHelper.QuoteValue(dr.Field<string>("KOUTVENDOR"));
                    }
                }
                // The finished list is wrapped by UiMessages.Kakko, prefixed with the BUMO IN
                // condition and passed as the filter to the section master form.
                inSql = "[Betumei]BUMO in " + UiMessages.Kakko(inSql);
                // 部課マスター検索へ
                ClickInvoker.FormShow(SectionForm.FormType, null, inSql, Fields.fcMSect, MainForm2.Instance);
            }
            catch (System.Exception ex)
            {
                // Any exception while building the filter or opening the form is reported with
                // message 30278 instead of propagating to the toolbar.
                AppStartup.Err.Show(MessageTranslator.TransMsg(30278), ex); // "部課検索が行なえませんでした。",
            }
        }

        /// <summary>
        /// Filters the parts structure form by the grid's current Code. Only an exactly empty Code
        /// stops it, with the same 30277 message the section search uses.
        /// </summary>
        void ShowCodeDetails(object sender, EventArgs e)
        {
            try
            {
                if (MainDh.Grid.Code == "")
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(30277)); // "品番の親部課がありません。\r\n検索できません。",
                    return;
                }
                // The filter is a single equality on CODE, with the value quoted through
                // SqlHelper.QuoteValue.
                string inSql = "[Betumei]CODE=" + SqlHelper.QuoteValue(MainDh.Grid.Code);
                // 部品表作成（品番）へ
                ClickInvoker.FormShow(PartsStructureForm.FormType, null, inSql, Fields.fcMPrts, MainForm2.Instance);
            }
            catch (System.Exception ex)
            {
                AppStartup.Err.Show(MessageTranslator.TransMsg(30278), ex);// "部課検索が行なえませんでした。",
            }
        }

        /// <summary>
        /// Uses the same Code check and equality filter as ShowCodeDetails, but opens the tank
        /// form.
        /// </summary>
        void ShowTankByCode(object sender, EventArgs e)
        {
            try
            {
                if (MainDh.Grid.Code == "")
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(30277)); // "品番の親部課がありません。\r\n検索できません。",
                    return;
                }
                // The filter string is identical to the one ShowCodeDetails builds; only the
                // target form and field set differ.
                string inSql = "[Betumei]CODE=" + SqlHelper.QuoteValue(MainDh.Grid.Code);
                // 手配情報へ
                ClickInvoker.FormShow(TankForm.FormType, null, inSql, Fields.fcMTank, MainForm2.Instance);
            }
            catch (System.Exception ex)
            {
                AppStartup.Err.Show(MessageTranslator.TransMsg(30278), ex); // "部課検索が行なえませんでした。",
            }
        }

        /// <summary>
        /// Uses the same Code check and filter again, but opens the Jika form.
        /// </summary>
        void ShowJikaByCode(object sender, EventArgs e)
        {
            try
            {
                if (MainDh.Grid.Code == "")
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(30277)); // "品番の親部課がありません。\r\n検索できません。",
                    return;
                }
                string inSql = "[Betumei]CODE=" + SqlHelper.QuoteValue(MainDh.Grid.Code);
                // This handler passes JikaForm.ThisType2 where the other handlers pass a FormType.
                ClickInvoker.FormShow(JikaForm.ThisType2, null, inSql, Fields.fcMJika, MainForm2.Instance);
            }
            catch (System.Exception ex)
            {
                AppStartup.Err.Show(MessageTranslator.TransMsg(30278), ex); // "部課検索が行なえませんでした。",
            }
        }

        /// <summary>
        /// Filters the work center form by the KOUTWCODE of every sub row. With no sub rows inSql
        /// stays "", and the form opens with no filter.
        /// </summary>
        void ShowWorkCenters(object sender, EventArgs e)
        {
            try
            {
                string inSql = "";
                if (TextExtensions.isNotNull(SubDh.Database) && SubDh.Database.RecordCount > 0)
                {
                    foreach (DataRow dr in SubDh.Database.Table.Select())
                    {
                        // Each value is appended with a leading comma, so the first element always
                        // carries one extra comma.
                        inSql += "," + SqlHelper.QuoteValue(dr.Field<string>("KOUTWCODE"));
                    }
                    // RemoveStart(1) strips that leading comma, for example ",'W1','W2'" becomes
                    // "'W1','W2'".
                    inSql = inSql.RemoveStart(1);
                    inSql = "[Betumei]WCODE in " + UiMessages.Kakko(inSql);
                }
                // 総合工程情報へ
                ClickInvoker.FormShow(WorkForm.FormType, null, inSql, Fields.fcMWork, MainForm2.Instance);
            }
            catch (System.Exception exception)
            {
                AppStartup.Err.Show(MessageTranslator.TransMsg(30278), exception); // "部課検索が行なえませんでした。",
            }
        }

        /// <summary>
        /// Opens the process order form filtered by the header JCode. When JCode is null the filter
        /// is empty and the form opens unfiltered.
        /// </summary>
        void ShowJCodeDetails(object sender, EventArgs e)
        {
            try
            {
                string inSql = "";
                if (TextExtensions.isNotNull(MainDh.Database.JCode))
                {
                    inSql = "[Betumei]JCODE=" + SqlHelper.QuoteValue(MainDh.Database.JCode);
                }
                // 部品表作成（工程順序）へ
                ClickInvoker.FormShow(KoutForm.FormType, null, inSql, Fields.fcMKout, MainForm2.Instance);
            }
            catch (System.Exception exception)
            {
                AppStartup.Err.Show(MessageTranslator.TransMsg(30278), exception); // "部課検索が行なえませんでした。",
            }
        }

        /// <summary>
        /// Handles formatting only for the sub grid. Other EnhancedGrid senders go to the base
        /// implementation, and senders that are not EnhancedGrid are ignored entirely.
        /// </summary>
        public override void On_CellFormatting
            (object sender, System.Windows.Forms.DataGridViewCellFormattingEventArgs e)
        {
            if (!(sender is EnhancedGrid))
            {
                return;
            }
            if ((EnhancedGrid)sender == SubDh.Grid)
            {
                if (e.Value == null)
                {
                    return;
                }
                // A row index beyond the grid's row count, or a database with no current record,
                // leaves the value unformatted.
                if (e.RowIndex >= SubDh.Grid.RowCount || !SubDh.Database.CurrentExist())
                {
                    return;
                }
                // Formatting is skipped unless the sub handler is active, its detail panel is
                // visible or its grid is visible, so a hidden sub grid does no conversion work.
                if (!(SubDh == ActiveDh ||
                    (SubDh.MeisaiPanel != null && SubDh.MeisaiPanel.Visible) ||
                    SubDh.Grid.Visible))
                {
                    return; // Nothing to do
                }
                // Nullならば、無変換とする
                string fldName = ((OrderGrid)sender).Columns[e.ColumnIndex].DataPropertyName;
                // An INPUTDATE of "0" is left as the raw value rather than converted as a date.
                if (TextExtensions.In(fldName, "INPUTDATE"))
                {
                    if (e.Value == null || e.Value.ToString() == "0")
                    {
                        return; // No Convert
                    }
                }
                // The conversion reads through the database's current record, so CurrentIndex is
                // moved to the painted row. GetDtRowIndex maps a grid row to a data row, and the
                // finally block restores the user's position even if conversion throws.
                int saveC = SubDh.Database.CurrentIndex;
                string strChg = "";
                try
                {
                    SubDh.Database.CurrentIndex = SubDh.Grid.GetDtRowIndex(e.RowIndex);
                    strChg = UiMessages.ConvS(e.Value);

                    // Only transaction tables get type-specific text; for other tables the ConvS
                    // string is used unchanged.
                    if (SubDh.isTxTable)
                    {
                        TFieldTp tp = AppStartup.Teigi.GetField(SubDh.Database.tName, fldName).Tp;
                        // KOUTTDATE and KOUTEDATE are forced to start and end date types before
                        // SetTpFromList gets a chance to override the type again.
                        if (fldName == "KOUTTDATE")
                        {
                            tp = TFieldTp.tpSDate;
                        }
                        else if (fldName == "KOUTEDATE")
                        {
                            tp = TFieldTp.tpEDate;
                        }
                        tp = SubDh.SetTpFromList(fldName, out _, tp);
                        // EachGetText rewrites strChg by reference according to the field type and
                        // the grid column.
                        AppStartup.Transactions.EachGetText(SubDh.Database, tp, fldName, ref strChg,
                            SubDh.Grid.Columns[fldName]);
                    }

                    // Setting FormattingApplied tells the DataGridView the value is final.
                    // Call_CellFormatting then lets further handlers adjust it.
                    e.Value = strChg;
                    e.FormattingApplied = true;
                    Call_CellFormatting(sender, e);
                }
                finally
                {
                    SubDh.Database.CurrentIndex = saveC;
                }
                // Returning here keeps base.On_CellFormatting from formatting the sub grid a
                // second time.
                return;
            }
            base.On_CellFormatting(sender, e);
        }

        /// <summary>
        /// Imports a CSV into the parts expansion table. Path and confirmation checks come before
        /// the transaction. Inside it, the file is read into a temp table, root codes are checked
        /// for duplicates, and the rows are inserted into TogoTbl and then TOrgTbl.
        /// </summary>
        void ImportTogoCsv()
        {
            string fNm = filePathBox.Text;
            // The default file is TXTOGO.csv in the process's current directory.
            string fNmEx = Environment.CurrentDirectory + "\\TXTOGO.csv";
            // With an empty path, the user is asked whether to use the default file. Declining
            // returns before anything is changed.
            if (fNm == "") // ファイルパスが無い場合
            {
                if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(42635) + "\r\n" // "ファイルパスが指定されていません。"
                    + MessageTranslator.TransMsg(44491)))// "デフォルトのファイル名(TXTOGO.csv)で読み込みますか？"))
                {
                    return;
                }
                fNm = fNmEx;
            }
            // A missing file is reported together with its path; no transaction has started yet,
            // so a plain return is enough.
            if (!File.Exists(fNm))
            {
                Msg(MessageTranslator.TransMsg(42637) + "\r\n" // "指定されたファイルが存在しません。"
                    + MessageTranslator.TransMsg(34076) + fNm
                    );//"ファイルパス："
                return;
            }
            // The user must confirm the final path before the transaction begins.
            if (!UiMessages.MsgDlg(MessageTranslator.TransMsg(42600) + "\r\n" // "取込を開始しますか？"
                + MessageTranslator.TransMsg(34076) + fNm))//"ファイルパス："
            {
                return;
            }
            // tfle is passed by ref, so CreateTempTableFromSubQuery may change the name, and every
            // later statement uses the returned value.
            string tfle = "TTOGOR";
            try
            {
                /// Step 01
                SqlHelper.BeginTrans(MessageTranslator.TransMsg(44492)); // "部品展開表取込"
                /// Step 02
                AppGlobals.TextReadWrite = true;
                // "where 1=2" matches no rows, so the temp table takes TogoTbl's columns but
                // starts empty.
                if (!SqlHelper.Ddl.TempTable.CreateTempTableFromSubQuery(ref tfle,
                        "select * from " + AppStartup.TogoTbl + " where 1=2", new List<string>()))
                {
                    // When the temp table cannot be created, the failure is logged, the
                    // transaction is rolled back and the import stops.
                    AppStartup.Err.Log(MessageTranslator.TransMsg(44493));// "一時テーブルの作成に失敗しました。"
                    ((SqlBuilder)SqlHelper).RBTrans(MessageTranslator.TransMsg(44492)); // "部品展開表取込"
                    return;
                }
                // TextReadForm is created on demand. The finally block disposes it and sets
                // Instance to null on every exit from the try block.
                if (TextReadForm.Instance == null)
                {
                    ClickInvoker.FormCreate(TextReadForm.formType, null, Fields.fcETxtRead);
                }
                /// Step 03
                TextReadForm.Instance.ReadTextFile(this, tfle, fNm, false);
                // TextReadWrite is true only while the file is being read into the temp table.
                AppGlobals.TextReadWrite = false;
                /// Step 04
                ///-重複チェック
                string tmpMsg = "";
                // brCk serves as a cursor: GetSQL returns true when at least one row matches, and
                // the do/while collects each Code until Next returns false.
                TogoTable brCk = new TogoTable();
                // First check: root rows (OYACODE null) whose CODE occurs more than once in the
                // CSV. Two root rows with CODE "P1" would list "P1" and stop the import.
                if (brCk.GetSQL("select CODE from " + tfle
                    + " where " + SqlHelper.IsNull("OYACODE") + " group by CODE having count(*)>1",
                    false))
                {
                    do
                    {
                        tmpMsg += "\r\n" + brCk.Code;
                    }
                    while (brCk.Next());
                    // Each rejection drops the temp table, shows the collected codes and rolls
                    // back before returning.
                    SqlHelper.Ddl.TempTable.Drop(tfle);
                    UiMessages.MsgS(MessageTranslator.TransMsg(44781) + "\r\n"// "入力ＣＳＶ１～２項目内に重複があります。\r\n"
                            + tmpMsg);
                    ((SqlBuilder)SqlHelper).RBTrans(MessageTranslator.TransMsg(44492)); // "部品展開表取込"
                    return;
                }
                // Second check: a root CODE in the CSV already exists in TogoTbl. tmpMsg is still
                // empty here, because the first check returns whenever it adds anything.
                if (brCk.GetSQL("select CODE from " + tfle
                    + " where " + SqlHelper.IsNull("OYACODE")
                    + " and exists (select CODE from " + AppStartup.TogoTbl + " t where t.CODE=" + tfle + ".CODE)",
                    false))
                {
                    do
                    {
                        tmpMsg += "\r\n" + brCk.Code;
                    }
                    while (brCk.Next());
                    SqlHelper.Ddl.TempTable.Drop(tfle);
                    UiMessages.MsgS(MessageTranslator.TransMsg(44782) + "\r\n"// "CSVと部品展開表の１から３項目内に重複があります。\r\n"
                            + tmpMsg);
                    ((SqlBuilder)SqlHelper).RBTrans(MessageTranslator.TransMsg(44492)); // "部品展開表取込"
                    return;
                }

                /// Step 05
                int maxLvl = SqlHelper.GetInt("select MAX(case when LVL01 = " + SqlHelper.MojiIns("") + " then 0 else cast(LVL01 as integer) end) from " + AppStartup.TogoTbl);
                string sql1 = BuildHierarchySql(tfle, maxLvl, false);
                string sql2 = BuildHierarchySql(tfle, maxLvl, true);
                /// Step 06
                AppStartup.Counter.Start(MessageTranslator.TransMsg(38109), 2);
                // maxCID is read before any insert, so the TOrgTbl insert can keep only base rows
                // whose CID is above the table's previous maximum.
                int maxCID = SqlHelper.GetInt("select MAX(CID) from " + AppStartup.TogoTbl);

                // These are the select columns for process step 1, drawn from aliases k1, tk1 and
                // jk1 with nulls and zeros mapped to 0. Replace("1","N") copies them for steps 2
                // to 10 by changing every "1" character, so "k1" becomes "k10" and "KOUTKBAN1"
                // becomes "KOUTKBAN10". The text must therefore contain no other "1".
                string kouSel = "" +
                ",(Case  When (k1.KBAN=0 or k1.KBAN is null) Then 0 Else k1.KBAN End) as KOUTKBAN1" +
                "\r\n,k1.WCODE as KOUTWCODE1" +
                "\r\n,k1.WNAME as KOUTWNAME1" +
                "\r\n,k1.VENDOR as KOUTVENDOR1" +
                "\r\n,(Case When(k1.LEAD = 0 or k1.LEAD is null) Then 0 Else k1.LEAD End) as KOUTLEAD1" +
                "\r\n,(Case When(k1.KOUKI = 0 or k1.KOUKI is null) Then 0 Else k1.KOUKI End) as KOUTKOUKI1" +
                "\r\n,(Case When(k1.TANIKOUKI = 0 or k1.TANIKOUKI is null) Then 0 Else k1.TANIKOUKI End) as KOUTTANIKOUKI1" +
                "\r\n,(Case When(k1.FURYOU = 0 or k1.FURYOU is null) Then 0 Else k1.FURYOU End) as KOUTFURYOU1" +
                "\r\n,(Case When(tk1.TID = 0 or tk1.TID is null) Then 0 Else tk1.TID End) as KOUTTID1" +
                "\r\n,tk1.VCODE as KOUTVCODE1" +
                "\r\n,tk1.TDATE as KOUTTDATE1" +
                "\r\n,tk1.EDATE as KOUTEDATE1" +
                "\r\n,(Case When(tk1.TVOL = 0 or tk1.TVOL is null) Then 0 Else tk1.TVOL End) as KOUTTVOL1" +
                "\r\n,(Case When(tk1.SPRICE = 0 or tk1.SPRICE is null) Then 0 Else tk1.SPRICE End) as KOUTSPRICE1" +
                "\r\n,(Case When(tk1.PRICE = 0 or tk1.PRICE is null) Then 0 Else tk1.PRICE End) as KOUTPRICE1" +
                "\r\n,(Case When(tk1.TAXRATE = 0 or tk1.TAXRATE is null) Then 0 Else tk1.TAXRATE End) as KOUTTAXRATE1" +
                "\r\n,(Case When(tk1.TAXKUBU = 0 or tk1.TAXKUBU is null) Then 0 Else tk1.TAXKUBU End) as KOUTTAXKUBU1" +
                "\r\n,(Case When(jk1.DTIME = 0 or jk1.DTIME is null) Then 0 Else jk1.DTIME End) as KOUTDTIME1" +
                "\r\n,(Case When(jk1.STIME = 0 or jk1.STIME is null) Then 0 Else jk1.STIME End) as KOUTSTIME1" +
                "\r\n,0 as KOUTHIMOKU1\r\n";
                // This joins kout step 1 by JCODE and koutnum, then jika_kout and tank on the item
                // code plus that step's vendor and work center. The Replace copies also turn
                // "koutnum = 1" into the matching step number.
                string kouJoin = "left join kout k1 on i.JCODE = k1.JCODE and k1.koutnum = 1" +
                "\r\nleft join jika_kout jk1 on i.CODE = jk1.CODE and k1.VENDOR = jk1.VENDOR and k1.WCODE = jk1.WCODE" +
                "\r\nleft join tank tk1 on i.CODE = tk1.CODE and k1.VENDOR = tk1.VENDOR and k1.WCODE = tk1.WCODE\r\n";

                // For MDBType, the sql1 and sql2 text goes before the insert, the NAME column is
                // bracketed and blank dates use QuoteValue. The other branch places sql1 and sql2
                // after the insert column list and uses MojiIns_Cast for blank dates.
                if (AppStartup.LedgerDb.DBType == TDBType.MDBType)
                {
                    /// CSVから
                    SqlHelper.ExeSQL(sql1 +
                        " insert into " + AppStartup.TogoTbl +
                        " (TREE,OYACODE,ENDITEM,SAIKILVL,FLAG,LVL01,LVL02,LVL03,LVL04,LVL05,LVL06,LVL07,LVL08,LVL09,LVL10," +
                        MakeFldStr() + SqlHelper.DateUserStr(false) + ")" +
                        "\r\n select tree,OYACODE,ENDITEM,SAIKILVL,FLAG,LVL01,LVL02,LVL03,LVL04,LVL05,LVL06,LVL07,LVL08,LVL09,LVL10," +
                        MakeFldStr("saikilvl2") + SqlHelper.DateUserVal(false) +
                        "\r\n from saikilvl2" +
                        "\r\n order by saikilvl2.SAIKILVL\r\n");
                    // The counter step is taken here, after the hierarchy insert into TogoTbl.
                    AppStartup.Counter.Count();
                    // Sets FLAG 'C' on every TogoTbl row whose CODE appears at more than one
                    // SAIKILVL anywhere in the table, not only in the imported rows. A code at
                    // levels 2 and 3 gets 'C' on both rows.
                    SqlHelper.ExeSQLNoInputDate("update " + AppStartup.TogoTbl + " set FLAG='C' where CODE in " +
                    "(select distinct t1.CODE from " + AppStartup.TogoTbl + " t1, " + AppStartup.TogoTbl + " t2 " +
                    " where t1.CODE = t2.CODE and t1.SAIKILVL <> t2.SAIKILVL)");
                    // Inserts detail rows into TOrgTbl by joining the header, item, section
                    // masters, tank, jika_item and ten process steps. CODE comes from prts.CODE
                    // when present, otherwise base.OYACODE, and KCODE from prts.KCODE, otherwise
                    // h.CODE. SIYOUW falls back to 1 when it is not non-zero.
                    SqlHelper.ExeSQL(sql2 +
                    " insert into " + AppStartup.TOrgTbl +
                    " (CID,OYACODE,ENDITEM," +
                    MakeFldStr() + SqlHelper.DateUserStr(false) + ")" +
                    "\r\n (select base.CID,(case when " + SqlHelper.IsNull("prts.CODE") + " then base.OYACODE else prts.CODE end) as CODE,base.ENDITEM,(case when " + SqlHelper.IsNull("prts.KCODE") + " then h.CODE else prts.KCODE end) as KCODE" +
                    "\r\n,h.[NAME],h.MAINBUMO,h.DOFUKUSUU,h.DOSEIBAN,h.SEIBHKU,h.DORIREKIOYA,h.DORIREKIKO,h.DOLOT,h.PROJONLY,h.TANI1,h.PLANTID,i.BUNR,i.BUMO,i.VENDOR,i.FIXLEVEL,i.DKAKU,i.KAKU,i.KOTEIM,i.STZAIK,i.LEAD,i.KOUKI,i.HOJYUU,i.KURIAGE,i.JCODE,i.KOUTHIKI,i.HOKAN,i.NEXTBUMO,i.LOTH,i.LOTS,i.LOTS2,i.HIMOKU,i.FURYOU,i.LEAD2,i.TANIKOUKI,i.KOUKI2,i.LINKSLIP,i.NOKANRI,i.PICKKU,i.PICKLOTS,i.SPICKKU" +
                    "\r\n,i.HCTENKANRI,i.CHANGEKAKU,i.MAXZAIK,i.MINZAIK,i.MAXLOTH,i.MAXLOTS,i.LOTHT,i.LOTKIKAN,i.FLATJYUN,i.STZAIKEND,i.UCHIKIRI,i.MATOMEH,i.CALEM,i.HIKIKU,i.HIKILOTS,i.MINASIKUBU,i.MINASIGENDO,i.DOLOTBUNKATU,i.PCAPA,i.TANKAH,i.SSUMPRICE,i.PKET,i.GAKUJ,i.KANZANZ,i.KANZANP,i.KANZANZA,i.KANZANJ,i.KANZANV,i.KANZANK,i.TANI2,i.DFAKU,i.DFAKU2,i.DFJKU,i.DFJKU2,i.SETGRP,i.SETGRPRATIO,i.KIGENKUBU,i.KIGEN,i.ACTLIMIT,i.HIKILIMIT," +
                    SqlHelper.QuoteValue("") + " as NOTE," + SqlHelper.QuoteValue("") + " as SYSNOTE" +
                    "\r\n,prts.REV,prts.CHGGRP" +
                    ",(case when prts.KEDA is null then 0 else  prts.KEDA end) as KEDA" +
                    ",prts.OPT" +
                    ",(case when prts.SIYOU is null then 0 else  prts.SIYOU end) as SIYOU" +
                    ",(case when prts.SIYOUW <> 0 then prts.SIYOUW else  1 end) as SIYOUW" +
                    ",(case when prts.SIYOUF is null then 0 else  prts.SIYOUF end) as SIYOUF" +
                    ",(case when prts.FURYOU is null then 0 else  prts.FURYOU end) as PRTSFURYOU" +
                    ",prts.SDATE,prts.EDATE" +
                    ",(case when prts.NOKANRI is null then 0 else  prts.NOKANRI end) as PRTSNOKANRI" +
                    "\r\n,b.BNAME,b.DESNAME, b.DESNAMEGENP" +
                    ",v.BNAME as VENDORNAME,v.DESNAME as VENDORDESNAME" +
                    ",s3.BNAME as HOKANNAME,s3.DESNAME as HOKANDESNAME" +
                    ", b.GKU, b.CALEN, b.CALEPOWERN, b.SORTORDER, b.BUNRS, b.POWER, b.RATE, b.DOFLAT" +
                    ", b.DENPPATTERN, b.TANKSEARCHKU, b.SIME, b.CURRE,b.PAYEECODE" +
                    "\r\n,(case when t.TID is not null then t.TID else  0 end) as TID" +
                    ",t.VCODE,t.MAKERNAME" +
                    ",(case when t.TDATE is not null then t.TDATE else " + SqlHelper.QuoteValue("") + " end) as TDATE" +
                    ",(case when t.EDATE is not null then t.EDATE else " + SqlHelper.QuoteValue("") + " end) as EDATE" +
                    ",(case when t.TVOL is not null then t.TVOL else  0 end) as TVOL" +
                    "\r\n,(case when t.SPRICE is not null then t.SPRICE else  0 end) as SPRICE" +
                    ",(case when t.PRICE is not null then t.PRICE else  0 end) as PRICE" +
                    ",(case when t.TAXRATE is not null then t.TAXRATE else  0 end) as TAXRATE" +
                    ",(case when t.TAXKUBU is not null then t.TAXKUBU else  0 end) as TAXKUBU" +
                    ",t.HOKAN" +
                    ",(case when ji.DTIME is not null then ji.DTIME else  0 end) as DTIME" +
                    ",(case when ji.STIME is not null then ji.STIME else  0 end) as STIME\r\n" +
                    kouSel +
                    kouSel.Replace("1", "2") +
                    kouSel.Replace("1", "3") +
                    kouSel.Replace("1", "4") +
                    kouSel.Replace("1", "5") +
                    kouSel.Replace("1", "6") +
                    kouSel.Replace("1", "7") +
                    kouSel.Replace("1", "8") +
                    kouSel.Replace("1", "9") +
                    kouSel.Replace("1", "10") +
                    SqlHelper.DateUserVal(false) +
                    "\r\n from base " +
                    "\r\n left join " + AppStartup.HeadTbl + " h on base.CODE=h.CODE" +
                    "\r\n left join item i on i.CODE=h.CODE" +
                    "\r\n left join " + AppStartup.SectTbl + " b on i.BUMO = b.BUMO " +
                    "\r\n left join " + AppStartup.SectTbl + " v on i.VENDOR = v.BUMO " +
                    "\r\n left join " + AppStartup.SectTbl + " s3 on i.HOKAN = s3.BUMO " +
                    "\r\n left join " + AppStartup.SectTbl + " s4 on i.NEXTBUMO = s4.BUMO " +
                    "\r\n left join tank t on i.CODE = t.CODE and i.VENDOR = t.VENDOR " +
                    "\r\n left join jika_item ji on i.CODE = ji.CODE and i.VENDOR = ji.VENDOR " +
                    "\r\n" + kouJoin + kouJoin.Replace("1", "2") + kouJoin.Replace("1", "3") + kouJoin.Replace("1", "4") + kouJoin.Replace("1", "5")
                    + kouJoin.Replace("1", "6") + kouJoin.Replace("1", "7") + kouJoin.Replace("1", "8") + kouJoin.Replace("1", "9") + kouJoin.Replace("1", "10")
                    + " left join prts on h.CODE = prts.KCODE and base.CODE=h.CODE and base.OYACODE=prts.CODE" +
                    "\r\n where ((h.CODE = prts.KCODE and base.CODE=h.CODE and (base.OYACODE=prts.CODE))" +
                    "\r\n or (base.CODE=h.CODE and ((not exists (select CODE from prts where h.CODE = prts.KCODE and base.CODE=h.CODE and base.OYACODE=prts.CODE))))" +
                    "\r\n or (" + SqlHelper.IsNull("base.OYACODE") + " and base.CODE=h.CODE)) and base.CID>" + maxCID + "" +
                    "\r\n)" +
                    "\r\n order by h.CODE,i.main desc, i.BUMO " +
                    "\r\n");

                }
                else
                {
                    // This is the same hierarchy insert into TogoTbl as the MDBType branch, with
                    // sql1 placed between the column list and the select.
                    SqlHelper.ExeSQL(
                        " insert into " + AppStartup.TogoTbl +
                        " (TREE,OYACODE,ENDITEM,SAIKILVL,FLAG,LVL01,LVL02,LVL03,LVL04,LVL05,LVL06,LVL07,LVL08,LVL09,LVL10," +
                        MakeFldStr() + SqlHelper.DateUserStr(false) + ")" +
                        "\r\n" + sql1 +
                        "\r\n select tree,OYACODE,ENDITEM,SAIKILVL,FLAG,LVL01,LVL02,LVL03,LVL04,LVL05,LVL06,LVL07,LVL08,LVL09,LVL10," +
                        MakeFldStr("saikilvl2") + SqlHelper.DateUserVal(false) +
                        "\r\n from saikilvl2" +
                        "\r\n order by saikilvl2.SAIKILVL\r\n");
                    // The counter step is taken after the hierarchy insert, the same as in the
                    // MDBType branch.
                    AppStartup.Counter.Count();
                    // This is the same FLAG 'C' update as the MDBType branch, marking codes found
                    // at more than one SAIKILVL.
                    SqlHelper.ExeSQLNoInputDate("update " + AppStartup.TogoTbl + " set FLAG='C' where CODE in " +
                            "(select distinct t1.CODE from " + AppStartup.TogoTbl + " t1, " + AppStartup.TogoTbl + " t2 " +
                            " where t1.CODE = t2.CODE and t1.SAIKILVL <> t2.SAIKILVL)");
                    ///-部番構成出力用
                    SqlHelper.ExeSQL(
                        " insert into " + AppStartup.TOrgTbl +
                        " (CID,OYACODE,ENDITEM,"
                        + MakeFldStr() + SqlHelper.DateUserStr(false) + ")" +
                        "\r\n" + sql2 +
                        "\r\n (select base.CID,(case when " + SqlHelper.IsNotNull("prts.CODE") + " then prts.CODE else base.OYACODE end) as CODE,base.ENDITEM,(case when " + SqlHelper.IsNotNull("prts.KCODE") + " then prts.KCODE else h.CODE end) as KCODE" +
                        "\r\n,h.NAME,h.MAINBUMO,h.DOFUKUSUU,h.DOSEIBAN,h.SEIBHKU,h.DORIREKIOYA,h.DORIREKIKO,h.DOLOT,h.PROJONLY,h.TANI1,h.PLANTID,i.BUNR,i.BUMO,i.VENDOR,i.FIXLEVEL,i.DKAKU,i.KAKU,i.KOTEIM,i.STZAIK,i.LEAD,i.KOUKI,i.HOJYUU,i.KURIAGE,i.JCODE,i.KOUTHIKI,i.HOKAN,i.NEXTBUMO,i.LOTH,i.LOTS,i.LOTS2,i.HIMOKU,i.FURYOU,i.LEAD2,i.TANIKOUKI,i.KOUKI2,i.LINKSLIP,i.NOKANRI,i.PICKKU,i.PICKLOTS,i.SPICKKU" +
                        "\r\n,i.HCTENKANRI,i.CHANGEKAKU,i.MAXZAIK,i.MINZAIK,i.MAXLOTH,i.MAXLOTS,i.LOTHT,i.LOTKIKAN,i.FLATJYUN,i.STZAIKEND,i.UCHIKIRI,i.MATOMEH,i.CALEM,i.HIKIKU,i.HIKILOTS,i.MINASIKUBU,i.MINASIGENDO,i.DOLOTBUNKATU,i.PCAPA,i.TANKAH,i.SSUMPRICE,i.PKET,i.GAKUJ,i.KANZANZ,i.KANZANP,i.KANZANZA,i.KANZANJ,i.KANZANV,i.KANZANK,i.TANI2,i.DFAKU,i.DFAKU2,i.DFJKU,i.DFJKU2,i.SETGRP,i.SETGRPRATIO,i.KIGENKUBU,i.KIGEN,i.ACTLIMIT,i.HIKILIMIT," +
                        SqlHelper.QuoteValue("") + " as NOTE," + SqlHelper.QuoteValue("") + " as SYSNOTE" +
                        "\r\n,prts.REV,prts.CHGGRP" +
                        ",(case when prts.KEDA is null then 0 else  prts.KEDA end) as KEDA" +
                        ",prts.OPT" +
                        ",(case when prts.SIYOU is null then 0 else  prts.SIYOU end) as SIYOU" +
                        ",(case when prts.SIYOUW <> 0 then prts.SIYOUW else  1 end) as SIYOUW" +
                        ",(case when prts.SIYOUF is null then 0 else  prts.SIYOUF end) as SIYOUF" +
                        ",(case when prts.FURYOU is null then 0 else  prts.FURYOU end) as PRTSFURYOU" +
                        ",prts.SDATE,prts.EDATE" +
                        ",(case when prts.NOKANRI is null then 0 else  prts.NOKANRI end) as PRTSNOKANRI" +
                        "\r\n,b.BNAME,b.DESNAME, b.DESNAMEGENP" +
                        ",v.BNAME as VENDORNAME,v.DESNAME as VENDORDESNAME" +
                        ",s3.BNAME as HOKANNAME,s3.DESNAME as HOKANDESNAME" +
                        ", b.GKU, b.CALEN, b.CALEPOWERN, b.SORTORDER, b.BUNRS, b.POWER, b.RATE, b.DOFLAT" +
                        ", b.DENPPATTERN, b.TANKSEARCHKU, b.SIME, b.CURRE,b.PAYEECODE" +
                        "\r\n,(case when t.TID is not null then t.TID else  0 end) as TID" +
                        ",t.VCODE,t.MAKERNAME" +
                        ",(case when t.TDATE is not null then t.TDATE else " + SqlHelper.MojiIns_Cast("") + " end) as TDATE" +
                        ",(case when t.EDATE is not null then t.EDATE else " + SqlHelper.MojiIns_Cast("") + " end) as EDATE" +
                        ",(case when t.TVOL is not null then t.TVOL else  0 end) as TVOL" +
                        "\r\n,(case when t.SPRICE is not null then t.SPRICE else  0 end) as SPRICE" +
                        ",(case when t.PRICE is not null then t.PRICE else  0 end) as PRICE" +
                        ",(case when t.TAXRATE is not null then t.TAXRATE else  0 end) as TAXRATE" +
                        ",(case when t.TAXKUBU is not null then t.TAXKUBU else  0 end) as TAXKUBU" +
                        ",t.HOKAN" +
                        ",(case when ji.DTIME is not null then ji.DTIME else  0 end) as DTIME" +
                        ",(case when ji.STIME is not null then ji.STIME else  0 end) as STIME\r\n" +
                        kouSel +
                        kouSel.Replace("1", "2") +
                        kouSel.Replace("1", "3") +
                        kouSel.Replace("1", "4") +
                        kouSel.Replace("1", "5") +
                        kouSel.Replace("1", "6") +
                        kouSel.Replace("1", "7") +
                        kouSel.Replace("1", "8") +
                        kouSel.Replace("1", "9") +
                        kouSel.Replace("1", "10") +
                        SqlHelper.DateUserVal(false) +
                        "\r\n from base " +
                        "\r\n left join " + AppStartup.HeadTbl + " h on base.CODE=h.CODE" +
                        "\r\n left join item i on i.CODE=h.CODE" +
                        "\r\n left join " + AppStartup.SectTbl + " b on i.BUMO = b.BUMO " +
                        "\r\n left join " + AppStartup.SectTbl + " v on i.VENDOR = v.BUMO " +
                        "\r\n left join " + AppStartup.SectTbl + " s3 on i.HOKAN = s3.BUMO " +
                        "\r\n left join " + AppStartup.SectTbl + " s4 on i.NEXTBUMO = s4.BUMO " +
                        "\r\n left join tank t on i.CODE = t.CODE and i.VENDOR = t.VENDOR " +
                        "\r\n left join jika_item ji on i.CODE = ji.CODE and i.VENDOR = ji.VENDOR " +
                        "\r\n" + kouJoin + kouJoin.Replace("1", "2") + kouJoin.Replace("1", "3") + kouJoin.Replace("1", "4") + kouJoin.Replace("1", "5")
                        + kouJoin.Replace("1", "6") + kouJoin.Replace("1", "7") + kouJoin.Replace("1", "8") + kouJoin.Replace("1", "9") + kouJoin.Replace("1", "10")
                        + " left join prts on h.CODE = prts.KCODE and base.CODE=h.CODE and base.OYACODE=prts.CODE" +
                        "\r\n where base.CID>" + maxCID + " and ((h.CODE = prts.KCODE and base.CODE=h.CODE and (base.OYACODE=prts.CODE))" +
                        "\r\n or (base.CODE=h.CODE and ((not exists (select CODE from prts where h.CODE = prts.KCODE and base.CODE=h.CODE and base.OYACODE=prts.CODE))))" +
                        "\r\n or (" + SqlHelper.IsNull("base.OYACODE") + " and base.CODE=h.CODE))" +
                        "\r\n)" +
                        "\r\n order by h.CODE,i.main desc, i.BUMO " +
                        "\r\n");
                }

                // On success the temp table is dropped and the form is redisplayed before the
                // counter stops and the transaction commits.
                SqlHelper.Ddl.TempTable.Drop(tfle);
                Redisplay(0);
                AppStartup.Counter.Stop();
                SqlHelper.EndTrans(MessageTranslator.TransMsg(44492)); // "部品展開表取込"

                UiMessages.MsgS(MessageTranslator.TransMsg(42634)); // "取込が終了しました。"
                return;
            }
            catch (System.Exception exception)
            {
                // An exception drops the temp table, then RBTransErr rolls back and reports the
                // error with the import title.
                SqlHelper.Ddl.TempTable.Drop(tfle);
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(44492), exception);// "部品展開表取込"
            }
            finally
            {
                // This block runs after every exit from the try block, including the rejection
                // returns. The flag is cleared and TextReadForm is disposed and set to null, so
                // the next import creates a fresh one; the counter is stopped if still visible,
                // such as after an exception during the inserts.
                AppGlobals.TextReadWrite = false;
                if (TextReadForm.Instance != null)
                {
                    ((System.ComponentModel.Component)TextReadForm.Instance).Dispose();
                }
                TextReadForm.Instance = null;
                if (AppStartup.Counter.Visible)
                {
                    AppStartup.Counter.Stop();
                }
            }
        }
        #endregion
    }
}
