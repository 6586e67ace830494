/*
 * Runs a bill-of-materials expansion into the TogoTbl and TOrgTbl tables, either for every
 * top-level item or for one end item typed into the form. After the user confirms, the method
 * builds one large INSERT…SELECT from SQL fragments: a numbered level column per hierarchy level,
 * a block of columns and joins per process step, and a fixed list of item, section and price
 * columns. It then copies the result into TOrgTbl and refreshes the display, all inside a single
 * transaction. Two smaller helpers set the end-item filter box from the active data and map a code
 * prefix to a numeric kind.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using AlneNix;
 
namespace OrderEntry {
    public partial class BomDetailForm : DataEntryForm { //品目展開
        /// <summary>
        /// 品目展開の実行
        /// </summary>
        public void BtnGetData_Click(object sender, EventArgs e) {
            // CODE, ENDITEM and Alvl stay empty or zero in full-expansion mode; later steps test
            // ENDITEM to choose between per-item and whole-table handling.
            string CODE = ""; //完成品指定時の条件
            string ENDITEM = ""; //展開対象完成品コードリスト
            string Gmsg = ""; //確認メッセージに追記する文字列
            int Alvl = 0;  //品目レベルの起点
            // When the filter box is checked, expansion covers everything and codeInput is
            // ignored. Otherwise a code is required, and with neither the method stops before
            // changing any data.
            if (filterCheckBox.Checked) {//部品以降のみ
                Gmsg = MessageTranslator.TransMsg(44178);
            } else if (codeInput._Value.isNotNull()) { //完成品指定あり
                // CODE becomes " CODE=<quoted value>". ReplaceOnce turns it into " KCODE=…" for
                // PrtsTbl. The code passes only if it exists in HeadTbl and either has OYAK=0 or
                // never appears as a child (KCODE) in PrtsTbl; otherwise message 44179 is shown
                // and nothing runs.
                CODE = " CODE=" + SqlHelper.MojiIns(codeInput._Value);
                //展開対象完成品ではない場合「品目展開中止」
                if (SqlHelper.GetStrField("Select CODE from " + AppStartup.HeadTbl + " where " + CODE + " and (OYAK=0 or not exists(select KCODE from " + AppStartup.PrtsTbl + " where " + CODE.ReplaceOnce("CODE", "KCODE", true) + "))").isNull()) {
                    // This return comes before the try block, so the finally cleanup (timeout
                    // reset, RefreshSubData) does not run.
                    UiMessages.MsgS(MessageTranslator.TransMsg(44179));
                    return;
                }
                // ENDITEM is the condition that scopes the later deletes, the final WHERE (through
                // AndPlus) and the copy into TOrgTbl to this end item only.
                ENDITEM = " ENDITEM=" + SqlHelper.MojiIns(codeInput._Value);
                // The next query takes the highest numeric LVL01 already in TogoTbl, counting
                // empty as 0. It runs before this item's old rows are deleted, so those rows count
                // too. Example: if LVL01 reaches 5, the new level-1 numbers are row_number() 1,2,…
                // plus 5, giving 6,7,….
                Gmsg = codeInput._Value; //メッセージは指定された完成品
                //完成品指定時には付番を終了しているため指定完成品の付番を整える
                Alvl = SqlHelper.GetInt("select MAX(case when LVL01 = " + SqlHelper.MojiIns("") + " then 0 else cast(LVL01 as integer) end) from " + AppStartup.TogoTbl);
            } else { //どちらも指定なし
                // The checkbox caption is passed along with message 44180 so the user sees which
                // option to set.
                UiMessages.MsgS(MessageTranslator.TransMsg(44180), filterCheckBox.Text);
                return;
            }
            // Gmsg is appended to the confirmation text: the end-item code, or message 44178 in
            // full mode. Declining shows 22929 and returns before any change.
            if (!UiMessages.MsgDlg(
                MessageTranslator.TransMsg(44181) + "\r\n"
                + MessageTranslator.TransMsg(44182) + "\r\n"
                + MessageTranslator.TransMsg(44183) + "\r\n"
                + "\r\n"
                + MessageTranslator.TransMsg(44184) + Gmsg
                )
            ) {
                UiMessages.MsgS(MessageTranslator.TransMsg(22929));
                return; //意思確認
            }
            headerGrid.Switch();
            // t holds the current timeout. SetTempCommandTimeout assigns it again through its out
            // parameter, and the finally block hands t to ResetTempCommandTimeout.
            int t = AppGlobals.CommandTimeout; //CommandTimeoutを保存
            try {
                AppStartup.Counter.Start(MessageTranslator.TransMsg(44185), 2);
                AppStartup.Counter.Count_as1();
                // Everything from the deletes to the TOrgTbl copy runs in this transaction, so a
                // failure at any step is rolled back by RBTransErr in the catch block.
                SqlHelper.BeginTrans(MessageTranslator.TransMsg(44147), true);
                UiMessages.SetTempCommandTimeout(out t);
                // Single-item mode removes only that item's rows from both tables, so other end
                // items' expansions and numbers stay in place.
                if (ENDITEM.isNotNull()) {
                    SqlHelper.ExeSQL("delete from " + AppStartup.TogoTbl + " where " + ENDITEM);
                    SqlHelper.ExeSQL("delete from " + AppStartup.TOrgTbl + " where " + ENDITEM);
                } else {
                    // Full mode empties both tables and then calls SetLastID_ToCont for TogoTbl
                    // before the rows are inserted again.
                    SqlHelper.Ddl.Table.Truncate(AppStartup.TogoTbl);
                    SqlHelper.Ddl.Table.Truncate(AppStartup.TOrgTbl);
                    CommonLib.SetLastID_ToCont(AppStartup.TogoTbl, false);
                }

                // str receives the text from MakeWithKuForTogo, strk3 the target column list,
                // strk1 the select list, and str_from and str_where the FROM and WHERE/ORDER BY
                // parts. strk and strk2 collect the per-process select columns and their target
                // names.
                string str = "";
                string str_from = "";
                string str_where = "";
                string strk2 = "";
                string strk3 = "";
                string strk1 = "";
                string strk = "";
                string strkstz = "";
                string strtk = "";
                string strjk = "";

                // The lambda wraps 工程番号文字列付加, which takes ref arguments. Because n and nm are the
                // lambda's own parameters, any change that method makes to them does not reach the
                // loop variable or the caller.
                Func<int, string, string, string> str_ref = (n, nm, k) => 工程番号文字列付加(ref n, ref nm, k);
                Func<int, string, string, string> val_ref = BuildCaseColumn;

                // currentCode, currentName and currentDate are not declared in this method. They
                // are rebuilt from scratch here on every run: currentCode is passed to
                // MakeWithKuForTogo, currentName goes into the target list and currentDate into
                // the select list.
                for (int i = 1; i <= AppGlobals.KaisouSuu; i++) {
                    // Level 1 is numbered across all end items (partitioned by kai only) and
                    // offset by Alvl. Deeper levels restart for each ENDITEM.
                    if (i == 1) {
                        // SQL Server gets an explicit cast to nvarchar. Other database types go
                        // through SqlHelper.SQL.Cast, and the empty-string branch is cast too so
                        // both CASE branches share one type.
                        if (AppStartup.LedgerDb.DBType == TDBType.MSSQLType)
                            currentCode = ",(case kai when 1 then cast(row_number() over(partition by saiki.kai order by saiki.lvl) +" + Alvl + " as nvarchar) else " + SqlHelper.MojiIns("") + " end) as lvl1\r\n";
                        else
                            currentCode = ",(case kai when 1 then " + SqlHelper.SQL.Cast("(row_number() over(partition by saiki.kai order by saiki.lvl) +" + Alvl + " ) ",false) + " else " + SqlHelper.SQL.Cast(SqlHelper.MojiIns(""),false) + " end) as lvl1\r\n";
                        // This first assignment resets currentName and currentDate; later levels
                        // append to them.
                        currentName = ",LVL01";
                        // Level values are copied to the output only when i.main > 0. Rows from
                        // other item records get an empty string instead.
                        currentDate = ",(case when 0 < i.main then saikilvl.lvl1 else " + SqlHelper.MojiIns_Cast("") + " end) as LVL01\r\n";
                    } else if (i < 10) {
                        if (AppStartup.LedgerDb.DBType == TDBType.MSSQLType)
                            currentCode = currentCode + ",(case kai when " + i + " then cast(row_number() over(partition by saiki.ENDITEM, saiki.kai order by saiki.lvl) as nvarchar) else " + SqlHelper.MojiIns("") + " end) as lvl" + i + "\r\n";
                        else
                            currentCode = currentCode + ",(case kai when " + i + " then " + SqlHelper.SQL.Cast("(row_number() over(partition by saiki.ENDITEM, saiki.kai order by saiki.lvl) ) ",false) + " else " + SqlHelper.SQL.Cast(SqlHelper.MojiIns(""),false) + " end) as lvl" + i + "\r\n";
                        // Levels 2–9 are zero-padded to two digits, so i=3 gives LVL03. From 10
                        // on, the name is LVL10, LVL11 and so on.
                        currentName = currentName + ",LVL0" + i;
                        currentDate = currentDate + ",(case when 0 < i.main then saikilvl.lvl" + i + " else " + SqlHelper.MojiIns_Cast("") + " end) as LVL0" + i + "\r\n";
                    } else {
                        if (AppStartup.LedgerDb.DBType == TDBType.MSSQLType)
                            currentCode = currentCode + ",(case kai when " + i + " then cast(row_number() over(partition by saiki.ENDITEM, saiki.kai order by saiki.lvl) as nvarchar) else " + SqlHelper.MojiIns("") + " end) as lvl" + i + "\r\n";
                        else
                            currentCode = currentCode + ",(case kai when " + i + " then " + SqlHelper.SQL.Cast("(row_number() over(partition by saiki.ENDITEM, saiki.kai order by saiki.lvl) ) ",false) + " else " + SqlHelper.SQL.Cast(SqlHelper.MojiIns(""),false) + " end) as lvl" + i + "\r\n";
                        currentName = currentName + ",LVL" + i;
                        // currentName and currentDate must list the levels in the same order,
                        // because the insert matches columns by position.
                        currentDate = currentDate + ",(case when 0 < i.main then saikilvl.lvl" + i + " else " + SqlHelper.MojiIns_Cast("") + " end) as LVL" + i + "\r\n";
                    }
                }
                // Each process step i gets its own table aliases (k, tk and jk plus i), its own
                // joins and its own output columns, from KOUTKBAN1 up to KOUTSTIME of the last
                // step.
                for (int i = 1; i <= AppGlobals.KouteiSuu; i++) {
                    strkstz = "k" + i + ".";
                    strtk = "tk" + i + ".";
                    strjk = "jk" + i + ".";
                    // These 19 values must keep the same order as the 19 KOUT…i names in strk2,
                    // since the insert matches them by position. KBAN–FURYOU come from kout,
                    // TID–TAXKUBU from tank, and DTIME and STIME from jika_kout.
                    strk = strk +
                        val_ref(i, "KBAN", strkstz) +
                        str_ref(i, "WCODE", strkstz) +
                        str_ref(i, "WNAME", strkstz) +
                        str_ref(i, "VENDOR", strkstz) +
                        val_ref(i, "LEAD", strkstz) +
                        val_ref(i, "KOUKI", strkstz) +
                        val_ref(i, "TANIKOUKI", strkstz) +
                        val_ref(i, "FURYOU", strkstz) +
                        val_ref(i, "TID", strtk) +
                        str_ref(i, "VCODE", strtk) +
                        str_ref(i, "TDATE", strtk) +
                        str_ref(i, "EDATE", strtk) +
                        val_ref(i, "TVOL", strtk) +
                        val_ref(i, "SPRICE", strtk) +
                        val_ref(i, "PRICE", strtk) +
                        val_ref(i, "TAXRATE", strtk) +
                        val_ref(i, "TAXKUBU", strtk) +
                        val_ref(i, "DTIME", strjk) +
                        val_ref(i, "STIME", strjk);
                    // kout is joined by the item's JCODE and step number. jika_kout and tank are
                    // matched on the item CODE plus that step's VENDOR and WCODE, so they stay
                    // null when the step row is missing.
                    str_from = str_from +
                        "left join kout k" + i + " on i.JCODE = k" + i + ".JCODE and k" + i + ".koutnum = " + i + "\r\n" +
                        "left join jika_kout jk" + i + " on i.CODE = jk" + i + ".CODE and k" + i + ".VENDOR = jk" + i + ".VENDOR and k" + i + ".WCODE = jk" + i + ".WCODE\r\n" +
                        "left join tank tk" + i + " on i.CODE = tk" + i + ".CODE and k" + i + ".VENDOR = tk" + i + ".VENDOR and k" + i + ".WCODE = tk" + i + ".WCODE\r\n";
                    strk2 = strk2 +
                        ",KOUTKBAN" + i + "\r\n" + ",KOUTWCODE" + i + "\r\n" + ",KOUTWNAME" + i + "\r\n" +
                        ",KOUTVENDOR" + i + "\r\n" + ",KOUTLEAD" + i + "\r\n" + ",KOUTKOUKI" + i + "\r\n" +
                        ",KOUTTANIKOUKI" + i + "\r\n" + ",KOUTFURYOU" + i + "\r\n" +
                        ",KOUTTID" + i + "\r\n" +
                        ",KOUTVCODE" + i + "\r\n" + ",KOUTTDATE" + i + "\r\n" + ",KOUTEDATE" + i + "\r\n" +
                        ",KOUTTVOL" + i + "\r\n" + ",KOUTSPRICE" + i + "\r\n" + ",KOUTPRICE" + i + "\r\n" +
                        ",KOUTTAXRATE" + i + "\r\n" + ",KOUTTAXKUBU" + i + "\r\n" +
                        ",KOUTDTIME" + i + "\r\n" + ",KOUTSTIME" + i + "\r\n";
                }

                // The text from MakeWithKuForTogo is built from the item condition, the level
                // offset, kuJoinSql, kuFilterSql and the level-numbering columns. Where it is
                // placed in the final statement depends on the database type.
                str = SqlHelper.MakeWithKuForTogo(CODE, Alvl, kuJoinSql, kuFilterSql, currentCode);
                // The target column list. It must line up one-for-one with strk1's select list,
                // because INSERT…SELECT assigns by position, not by name or alias.
                strk3 =
                    "TREE" + currentName + "\r\n" +
                    ",SAIKILVL\r\n" +
                    ",TSTATUS\r\n" +
                    ",FLAG\r\n" +
                    ",ENDITEM\r\n" +
                    ",CODE\r\n" +
                    ",OYACODE\r\n" +
                    ",KEDA\r\n" +
                    ",OPT\r\n" +
                    ",SDATE\r\n" +
                    ",EDATE\r\n" +
                    ",NAME\r\n" +
                    ",TANI1\r\n" +
                    ",SIYOU\r\n" +
                    ",SIYOUW\r\n" +
                    ",SIYOUF\r\n" +
                    ",PRTSFURYOU\r\n" +
                    ",PRTSNOKANRI\r\n" +
                    ",DOFUKUSUU\r\n" +
                    ",DOSEIBAN\r\n" +
                    ",SEIBHKU\r\n" +
                    ",DORIREKIOYA\r\n" +
                    ",DORIREKIKO\r\n" +
                    ",DOLOT\r\n" +
                    ",MAINBUMO\r\n" +
                    ",PLANTID\r\n" +
                    ",PROJONLY\r\n" +
                    ",BUMO\r\n" +
                    ",BNAME\r\n" +
                    ",DESNAME\r\n" +
                    ",VENDOR\r\n" +
                    ",VENDORNAME\r\n" +
                    ",VENDORDESNAME\r\n" +
                    ",HOKAN\r\n" +
                    ",HOKANNAME\r\n" +
                    ",HOKANDESNAME\r\n" +
                    ",NEXTBUMO\r\n" +
                    ",BUNR\r\n" +
                    ",FIXLEVEL\r\n" +
                    ",DKAKU\r\n" +
                    ",KAKU\r\n" +
                    ",KOTEIM\r\n" +
                    ",STZAIK\r\n" +
                    ",LEAD\r\n" +
                    ",KOUKI\r\n" +
                    ",LEAD2\r\n" +
                    ",TANIKOUKI\r\n" +
                    ",KOUKI2\r\n" +
                    ",HOJYUU\r\n" +
                    ",KURIAGE\r\n" +
                    ",JCODE\r\n" +
                    ",KOUTHIKI\r\n" +
                    ",LOTH\r\n" +
                    ",LOTS\r\n" +
                    ",LOTS2\r\n" +
                    ",HIMOKU\r\n" +
                    ",FURYOU\r\n" +
                    ",LINKSLIP\r\n" +
                    ",NOKANRI\r\n" +
                    ",PICKKU\r\n" +
                    ",PICKLOTS\r\n" +
                    ",SPICKKU\r\n" +
                    ",HCTENKANRI\r\n" +
                    ",CHANGEKAKU\r\n" +
                    ",MAXZAIK\r\n" +
                    ",MINZAIK\r\n" +
                    ",MAXLOTH\r\n" +
                    ",MAXLOTS\r\n" +
                    ",LOTHT\r\n" +
                    ",LOTKIKAN\r\n" +
                    ",FLATJYUN\r\n" +
                    ",STZAIKEND\r\n" +
                    ",UCHIKIRI\r\n" +
                    ",MATOMEH\r\n" +
                    ",CALEM\r\n" +
                    ",HIKIKU\r\n" +
                    ",HIKILOTS\r\n" +
                    ",MINASIKUBU\r\n" +
                    ",MINASIGENDO\r\n" +
                    ",DOLOTBUNKATU\r\n" +
                    ",PCAPA\r\n" +
                    ",TANKAH\r\n" +
                    ",SSUMPRICE\r\n" +
                    ",PKET\r\n" +
                    ",GAKUJ\r\n" +
                    ",KANZANZ\r\n" +
                    ",KANZANP\r\n" +
                    ",KANZANZA\r\n" +
                    ",KANZANJ\r\n" +
                    ",KANZANV\r\n" +
                    ",KANZANK\r\n" +
                    ",TANI2\r\n" +
                    ",DFAKU\r\n" +
                    ",DFAKU2\r\n" +
                    ",DFJKU\r\n" +
                    ",DFJKU2\r\n" +
                    ",SETGRP\r\n" +
                    ",SETGRPRATIO\r\n" +
                    ",KIGENKUBU\r\n" +
                    ",KIGEN\r\n" +
                    ",ACTLIMIT\r\n" +
                    ",HIKILIMIT\r\n" +
                    ",REV\r\n" +
                    ",CHGGRP\r\n" +
                    ",DESNAMEGENP\r\n" +
                    ",GKU\r\n" +
                    ",CALEN\r\n" +
                    ",CALEPOWERN\r\n" +
                    ",SORTORDER\r\n" +
                    ",BUNRS\r\n" +
                    ",POWER\r\n" +
                    ",RATE\r\n" +
                    ",DOFLAT\r\n" +
                    ",DENPPATTERN\r\n" +
                    ",TANKSEARCHKU\r\n" +
                    ",SIME\r\n" +
                    ",CURRE\r\n" +
                    ",PAYEECODE\r\n" +
                    ",TID\r\n" +
                    ",VCODE\r\n" +
                    ",MAKERNAME\r\n" +
                    ",TDATE\r\n" +
                    ",TANKEDATE\r\n" +
                    ",TVOL\r\n" +
                    ",SPRICE\r\n" +
                    ",PRICE\r\n" +
                    ",TAXRATE\r\n" +
                    ",TAXKUBU\r\n" +
                    ",TANKHOKAN\r\n" +
                    ",DTIME\r\n" +
                    ",STIME\r\n" +
                    strk2 + "\r\n" +
                    SqlHelper.DateUserStr(false) + "\r\n";

                // The mapping is by position, not by alias: saikilvl.kocode fills CODE and
                // saikilvl.oya (aliased CODE) fills OYACODE. Likewise t.EDATE fills TANKEDATE and
                // t.HOKAN fills TANKHOKAN. Nulls are replaced with fixed defaults, for example
                // SIYOUW 0 becomes 1, POWER null becomes 8 and SIME null becomes 31.
                strk1 =
                    "select\r\n" +
                    "(case when 0 < i.main then saikilvl.tree else " + SqlHelper.MojiIns_Cast("") + " end) as TREE\r\n" + currentDate + 
                    ",saikilvl.lvl as SAIKILVL\r\n" +
                    ",0 as TSTATUS\r\n" +
                    ",saikilvl.FLAG as FLAG\r\n" +
                    ",saikilvl.ENDITEM as ENDITEM\r\n" +
                    ",saikilvl.kocode\r\n" +
                    ",saikilvl.oya as CODE\r\n" +
                    ",saikilvl.KEDA\r\n" +
                    ",saikilvl.OPT\r\n" +
                    ",saikilvl.SDATE\r\n" +
                    ",saikilvl.EDATE\r\n" +
                    ",h.NAME\r\n" +
                    ",h.TANI1\r\n" +
                    ",saikilvl.SIYOU\r\n" +
                    ",(case when saikilvl.SIYOUW <> 0 then saikilvl.SIYOUW else 1 end) as SIYOUW\r\n" +
                    ",saikilvl.SIYOUF\r\n" +
                    ",saikilvl.FURYOU as PRTSFURYOU\r\n" +
                    ",saikilvl.NOKANRI as PRTSNOKANRI\r\n" +
                    ",h.DOFUKUSUU\r\n" +
                    ",h.DOSEIBAN\r\n" +
                    ",h.SEIBHKU\r\n" +
                    ",h.DORIREKIOYA\r\n" +
                    ",h.DORIREKIKO\r\n" +
                    ",h.DOLOT\r\n" +
                    ",h.MAINBUMO\r\n" +
                    ",h.PLANTID\r\n" +
                    ",h.PROJONLY\r\n" +
                    ",i.BUMO\r\n" +
                    ",b.BNAME\r\n" +
                    ",b.DESNAME\r\n" +
                    ",i.VENDOR\r\n" +
                    ",v.BNAME as VENDORNAME\r\n" +
                    ",v.DESNAME as VENDORDESNAME\r\n" +
                    ",i.HOKAN\r\n" +
                    ",s3.BNAME as HOKANNAME\r\n" +
                    ",s3.DESNAME as HOKANDESNAME\r\n" +
                    ",i.NEXTBUMO\r\n" +
                    ",i.BUNR\r\n" +
                    ",i.FIXLEVEL\r\n" +
                    ",i.DKAKU\r\n" +
                    ",i.KAKU\r\n" +
                    ",i.KOTEIM\r\n" +
                    ",i.STZAIK\r\n" +
                    ",i.LEAD\r\n" +
                    ",i.KOUKI\r\n" +
                    ",i.LEAD2\r\n" +
                    ",i.TANIKOUKI\r\n" +
                    ",i.KOUKI2\r\n" +
                    ",i.HOJYUU\r\n" +
                    ",i.KURIAGE\r\n" +
                    ",i.JCODE\r\n" +
                    ",i.KOUTHIKI\r\n" +
                    ",i.LOTH\r\n" +
                    ",i.LOTS\r\n" +
                    ",i.LOTS2\r\n" +
                    ",i.HIMOKU\r\n" +
                    ",i.FURYOU\r\n" +
                    ",i.LINKSLIP\r\n" +
                    ",i.NOKANRI\r\n" +
                    ",i.PICKKU\r\n" +
                    ",i.PICKLOTS\r\n" +
                    ",i.SPICKKU\r\n" +
                    ",i.HCTENKANRI\r\n" +
                    ",i.CHANGEKAKU\r\n" +
                    ",i.MAXZAIK\r\n" +
                    ",i.MINZAIK\r\n" +
                    ",i.MAXLOTH\r\n" +
                    ",i.MAXLOTS\r\n" +
                    ",i.LOTHT\r\n" +
                    ",i.LOTKIKAN\r\n" +
                    ",i.FLATJYUN\r\n" +
                    ",i.STZAIKEND\r\n" +
                    ",i.UCHIKIRI\r\n" +
                    ",i.MATOMEH\r\n" +
                    ",i.CALEM\r\n" +
                    ",i.HIKIKU\r\n" +
                    ",i.HIKILOTS\r\n" +
                    ",i.MINASIKUBU\r\n" +
                    ",i.MINASIGENDO\r\n" +
                    ",i.DOLOTBUNKATU\r\n" +
                    ",i.PCAPA\r\n" +
                    ",i.TANKAH\r\n" +
                    ",i.SSUMPRICE\r\n" +
                    ",i.PKET\r\n" +
                    ",i.GAKUJ\r\n" +
                    ",i.KANZANZ\r\n" +
                    ",i.KANZANP\r\n" +
                    ",i.KANZANZA\r\n" +
                    ",i.KANZANJ\r\n" +
                    ",i.KANZANV\r\n" +
                    ",i.KANZANK\r\n" +
                    ",i.TANI2\r\n" +
                    ",i.DFAKU\r\n" +
                    ",i.DFAKU2\r\n" +
                    ",i.DFJKU\r\n" +
                    ",i.DFJKU2\r\n" +
                    ",i.SETGRP\r\n" +
                    ",i.SETGRPRATIO\r\n" +
                    ",i.KIGENKUBU\r\n" +
                    ",i.KIGEN\r\n" +
                    ",i.ACTLIMIT\r\n" +
                    ",i.HIKILIMIT\r\n" +
                    ", saikilvl.REV\r\n" +
                    ", saikilvl.CHGGRP\r\n" +
                    ", b.DESNAMEGENP\r\n" +
                    ", (case when b.GKU is null then 0 else b.GKU end)\r\n" +
                    ", (case when b.CALEN is null then 1 else b.CALEN end)\r\n" +
                    ", (case when b.CALEPOWERN is null then 1 else b.CALEPOWERN end)\r\n" +
                    ", (case when b.SORTORDER is null then 1 else b.SORTORDER end)\r\n" +
                    ", b.BUNRS\r\n" +
                    ", (case when b.POWER is null then 8 else b.POWER end)\r\n" +
                    ", (case when b.RATE is null then 0 else b.RATE end)\r\n" +
                    ", (case when b.DOFLAT is null then 0 else b.DOFLAT end)\r\n" +
                    ", b.DENPPATTERN\r\n" +
                    ", (case when b.TANKSEARCHKU is null then 1 else b.TANKSEARCHKU end)\r\n" +
                    ", (case when b.SIME is null then 31 else b.SIME end)\r\n" +
                    ", b.CURRE\r\n" +
                    ",b.PAYEECODE\r\n" +
                    ",(case when t.TID is not null then t.TID else 0 end) as TID\r\n" +
                    ",t.VCODE\r\n" +
                    ",t.MAKERNAME\r\n" +
                    ",(case when t.TDATE is not null then t.TDATE else " + SqlHelper.MojiIns_Cast("") + " end) as TDATE\r\n" +
                    ",(case when t.EDATE is not null then t.EDATE else " + SqlHelper.MojiIns_Cast("") + " end) as EDATE\r\n" +
                    ",(case when t.TVOL is not null then t.TVOL else 0 end) as TVOL\r\n" +
                    ",(case when t.SPRICE is not null then t.SPRICE else 0 end) as SPRICE\r\n" +
                    ",(case when t.PRICE is not null then t.PRICE else 0 end) as PRICE\r\n" +
                    ",(case when t.TAXRATE is not null then t.TAXRATE else 0 end) as TAXRATE\r\n" +
                    ",(case when t.TAXKUBU is not null then t.TAXKUBU else 0 end) as TAXKUBU\r\n" +
                    ",t.HOKAN\r\n" +
                    ",(case when ji.DTIME is not null then ji.DTIME else 0 end) as DTIME\r\n" +
                    ",(case when ji.STIME is not null then ji.STIME else 0 end) as STIME\r\n" +
                    strk + "\r\n" +
                    SqlHelper.DateUserVal(false);

                // HeadTbl rows are left-joined to item, section, tank and jika_item data, followed
                // by the per-process joins. saikilvl is then added comma-style and tied to h.CODE
                // only by the WHERE clause.
                str_from =
                    " from " + AppStartup.HeadTbl + " h \r\n" +
                    " left join item i on i.CODE = h.CODE \r\n" +//品目
                    " left join " + AppStartup.SectTbl + " b on i.BUMO = b.BUMO \r\n" +//部署
                    " left join " + AppStartup.SectTbl + " v on i.VENDOR = v.BUMO \r\n" +
                    " left join " + AppStartup.SectTbl + " s3 on i.HOKAN = s3.BUMO \r\n" +
                    " left join " + AppStartup.SectTbl + " s4 on i.NEXTBUMO = s4.BUMO \r\n" +
                    " left join tank t on i.CODE = t.CODE and i.VENDOR = t.VENDOR \r\n" +
                    " left join jika_item ji on i.CODE = ji.CODE and i.VENDOR = ji.VENDOR \r\n" +
                    str_from +
                    "\r\n ,saikilvl \r\n";
                // AndPlus adds the ENDITEM condition in single-item mode. The ordering puts each
                // code's main item record (larger i.main) first within a level.
                str_where =
                    " where h.CODE = saikilvl.kocode " + SqlHelper.AndPlus(ENDITEM) + "\r\n" +
                    " order by saikilvl.lvl,h.CODE,i.main desc, i.BUMO \r\n";

                // On SQL Server the MakeWithKuForTogo text comes before INSERT. On other database
                // types it goes between the column list and the SELECT.
                if (AppStartup.LedgerDb.DBType == TDBType.MSSQLType) {
                    SqlHelper.ExeSQL(str + " insert into " + AppStartup.TogoTbl + "\r\n" + UiMessages.Kakko(strk3) + strk1 + str_from + str_where);
                } else {
                    SqlHelper.ExeSQL(" insert into " + AppStartup.TogoTbl + "\r\n" + UiMessages.Kakko(strk3) + str + strk1 + str_from + str_where);
                }
                // TOrgTbl gets the same columns plus CID, copied from the rows just inserted. In
                // single-item mode only that item's rows are copied.
                if (ENDITEM.isNotNull()) {
                    SqlHelper.ExeSQL("insert into " + AppStartup.TOrgTbl + "\r\n" + UiMessages.Kakko(strk3 + ",CID") + " select " + strk3 + ",CID from " + AppStartup.TogoTbl + " where " + ENDITEM);
                } else {
                    SqlHelper.ExeSQL("insert into " + AppStartup.TOrgTbl + "\r\n" + UiMessages.Kakko(strk3 + ",CID") + " select " + strk3 + ",CID from " + AppStartup.TogoTbl);
                }

                // Stop is called here and again in finally, so the counter is stopped on both the
                // success and the failure path. Redisplay runs before EndTrans, so the grid reads
                // the new rows inside the open transaction.
                AppStartup.Counter.Stop();
                Redisplay(0);
                SqlHelper.EndTrans(MessageTranslator.TransMsg(44147));
                UiMessages.MsgS(AppGlobals.EndMsg);
            } catch (Exception x) {
                // Rolls back every delete and insert made in this run and reports the exception
                // under the same transaction label.
                SqlHelper.RBTransErr(MessageTranslator.TransMsg(44147), x);
            }
            finally {
                AppStartup.Counter.Stop();
                // Restores the saved timeout and reloads the sub data whether the expansion
                // committed or rolled back.
                UiMessages.ResetTempCommandTimeout(t);
                RefreshSubData();
            }
        }
        /// <summary>
        /// 完成品の絞込欄を現在の完成品で初期化する
        /// </summary>
        private void RefreshEndItemFilter(object sender, EventArgs e) {
            // Switch is called only when detailGrid is hidden, so a grid that is already shown
            // stays as it is.
            if (!detailGrid.Visible) {
                detailGrid.Switch();
            }
            // The search box gets the active end item, or is cleared when there is none. The
            // end-item checkbox is always left unchecked.
            if (ActiveData.EndItem.isNotNull()) {
                detailSearchBox.SetStrVal(ActiveData.EndItem);
            } else {
                detailSearchBox.SetStrVal("");
            }
            endItemCheck.Checked = false;
        }

        /// <summary>
        /// Maps a code to a kind by its case-sensitive prefix: a null value gives 2, "WORK…" gives
        /// 1, and "SLIP…", "GAIC…" or "CONS…" give 0. Any other prefix returns brw unchanged, so
        /// "ABC1" with brw 5 returns 5.
        /// </summary>
        private int ClassifyCodeKind(string brv, int brw) {
            int ret = brw;
            if (brv.isNull()) {
                ret = 2;
            } else if (brv.StartsWith("WORK")) {
                ret = 1;
            } else if (brv.StartsWith("SLIP") || brv.StartsWith("GAIC") || brv.StartsWith("CONS")) {
                ret = 0;
            }
            return ret;
        }
    }
}
