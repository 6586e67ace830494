/*
 * Fills and compares price-candidate columns of a stock table and of TankTbl through confirmed,
 * transactional SQL updates, and routes the form's buttons to them. Each bulk method picks ZaikTbl
 * when TeikaHouTougetuMode is set, or else ZOldTbl limited by a Y4MMDD filter from
 * Database.GetZengetu. It then asks for confirmation, opens a transaction, runs its UPDATE
 * statements, and either ends the transaction and reports or rolls back through RBTransErr.
 * FromBaik, FromJika and FromRAct fill TEIKABAIK, TEIKAJIKA and TEIKARACT, which SetLowPrice and
 * SetTeikaTumiFromBaika later compare. The click handlers read three radio groups and call the
 * DoTankaKosin methods, which narrow their updates to the search shown on TankForm, QZaikForm or
 * ZoldStockForm.
 */
using System;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
    public partial class DateRangeForm : BaseDockForm
    {
        #region 単価・種別設定処理

        /// <summary>売価マスタの平均単価を取り込む
        /// </summary>
        public void FromBaik(string TekiyouDate)
        {
            string sNotice, sWDate;
            int nRec;
            string sTable = "";
            string sExtWhere = "";
            // With TeikaHouTougetuMode off, updates go to ZOldTbl and sExtWhere limits them to
            // rows whose Y4MMDD equals GetZengetu's value. That clause is appended to the outer
            // WHERE through AndPlus, so subqueries are not filtered by it. Every bulk method below
            // repeats this selection.
            if (TeikaHouTougetuMode)
            {
                sTable = AppStartup.ZaikTbl;
            }
            else
            {
                sTable = AppStartup.ZOldTbl;
                sExtWhere = "Y4MMDD=" + Database.MojiIns(Database.GetZengetu("")) + " ";
            }

            // After SetDateFormat, an empty date leaves sWDate empty, so all matching price rows
            // are averaged whatever their validity range. For a date D, sWDate becomes "b.TDATE<=D
            // and D<=b.EDATE", which keeps only rows whose TDATE..EDATE span contains D.
            TekiyouDate = Dialogs.SetDateFormat(TekiyouDate);
            if (AlneNix.TextExtensions.isNull(TekiyouDate))
            {
                sNotice = MessageTranslator.TransMsg(23956);
                sWDate = "";
            }
            else
            {
                sNotice = MessageTranslator.TransMsg(23957) + Dialogs.ShowDateFormat(TekiyouDate);
                sWDate = " and b.TDATE<=" + Database.MojiIns(TekiyouDate) + " and " + Database.MojiIns(TekiyouDate) + "<=b.EDATE";
            }

            // If the user declines, nothing is written and no transaction is opened.
            if (Dialogs.MsgDlg(sNotice))
            {
                try
                {
                    Database.BeginTrans(MessageTranslator.TransMsg(35069));

                    // The SET subquery averages the BaikTbl PRICE rows that pass the
                    // NotEqOrNull(b.PRICE, 0) test and share CODE with the target row. Their HOKAN
                    // must match the target's or be null, so a null HOKAN applies to every HOKAN
                    // of that code. The EXISTS clause repeats the same filter. Without it, rows
                    // with no match would get the NULL that avg returns over no rows. Example:
                    // prices 100 and 200 give TEIKABAIK 150. nRec is the updated-row count shown
                    // at the end.
                    nRec = Database.ExeSQLNoInputDate(
                    "update " + sTable + " set TEIKABAIK=(select avg(PRICE) from " + AppStartup.BaikTbl + " b\r\n" +
                    " where " + AppStartup.LedgerDb.NotEqOrNull("b.PRICE", "0") + " " +
                    " and b.CODE=" + sTable + ".CODE and (b.HOKAN=" + sTable + ".HOKAN or " + Database.IsNull("b.HOKAN") + ")" + sWDate + ")\r\n" +
                    " where exists(select b.CODE from " + AppStartup.BaikTbl + " b\r\n" +
                    " where " + AppStartup.LedgerDb.NotEqOrNull("b.PRICE", "0") + " " +
                    " and b.CODE=" + sTable + ".CODE and (b.HOKAN=" + sTable + ".HOKAN or " + Database.IsNull("b.HOKAN") + ")" + sWDate + ")" + Database.AndPlus(sExtWhere));

                    Database.EndTrans(MessageTranslator.TransMsg(35069));
                    Dialogs.MsgEnd(nRec.ToString() + MessageTranslator.TransMsg(23953));
                }
                catch (Exception e)
                {
                    // BeginTrans, EndTrans and RBTransErr are each given the same translated
                    // label, here and in every method below.
                    Database.RBTransErr(MessageTranslator.TransMsg(35069), e);
                }
            }
        }


        /// <summary>時間と部署レートから時間単価を算出
        /// </summary>
        public void FromJika(bool Only)
        {
            string sNotice, sCList, sTime, sSGKu;
            int nRec;
            string sTable = "";
            string sExtWhere = "";
            if (TeikaHouTougetuMode)
            {
                sTable = AppStartup.ZaikTbl;
            }
            else
            {
                sTable = AppStartup.ZOldTbl;
                sExtWhere = "Y4MMDD=" + Database.MojiIns(Database.GetZengetu("")) + " ";
            }

            // Only changes the confirmation text and, through sSGKu, restricts the section rows
            // joined in both updates to those with GKU=1.
            if (Only)
            {
                sNotice = MessageTranslator.TransMsg(45984) + "\r\n" + MessageTranslator.TransMsg(45985);
            }
            else
            {
                sNotice = MessageTranslator.TransMsg(45986);
            }
            if (Only)
            {
                sSGKu = " and s.GKU=1 ";
            }
            else
            {
                sSGKu = "";
            }

            if (Dialogs.MsgDlg(sNotice))
            {
                try
                {
                    Database.BeginTrans(MessageTranslator.TransMsg(35070));

                    // nRec sums the row counts of the two passes, so the final message reports
                    // both together.
                    nRec = 0;

                    // The first pass covers items whose LOTS and LOTH both pass the NotEqOrNull
                    // test against 0. Per-unit time there is DTIME spread over LOTS plus STIME.
                    // Example: DTIME 60, LOTS 20, STIME 5 gives 60/20+5 = 8, and a RATE of 100
                    // gives 800 for that row before averaging.
                    sCList = " and (" + AppStartup.LedgerDb.NotEqOrNull("i.LOTS", "0") + " and " + AppStartup.LedgerDb.NotEqOrNull("i.LOTH", "0") + " )";
                    sTime = "j.DTIME/i.LOTS+j.STIME";

                    // The join takes JikaTbl rows of the target CODE whose WCODE is 'NONE' and the
                    // ItemTbl row of that code at the head's MAINBUMO. It also takes the section
                    // row whose BUMO is the Jika row's VENDOR, with a nonzero RATE. The EXISTS
                    // guard repeats the same join, so rows without a match keep their old
                    // TEIKAJIKA.
                    nRec += Database.ExeSQLNoInputDate(
                    "update " + sTable + " set TEIKAJIKA=(select avg((" + sTime + ")*s.RATE)\r\n" +
                    " from " + AppStartup.JikaTbl + " j," + AppStartup.SectTbl + " s," + AppStartup.HeadTbl + " h," + AppStartup.ItemTbl + " i\r\n" +
                    " where " + AppStartup.LedgerDb.NotEqOrNull("j.STIME", "0") + " " +
                    " and j.CODE=" + sTable + ".CODE and i.CODE=j.CODE and h.CODE=i.CODE and i.BUMO=h.MAINBUMO\r\n" +
                    " and s.BUMO=j.VENDOR " + sSGKu + " and " + AppStartup.LedgerDb.NotEqOrNull("s.RATE", "0") + " " + sCList + " and j.WCODE=" + Database.MojiIns("NONE") + ")\r\n" +
                    " where exists(select j.CODE from " + AppStartup.JikaTbl + " j," + AppStartup.SectTbl + " s," + AppStartup.HeadTbl + " h," + AppStartup.ItemTbl + " i\r\n" +
                    " where " + AppStartup.LedgerDb.NotEqOrNull("j.STIME", "0") + " " +
                    " and j.CODE=" + sTable + ".CODE and i.CODE=j.CODE and h.CODE=i.CODE and i.BUMO=h.MAINBUMO\r\n" +
                    " and s.BUMO=j.VENDOR " + sSGKu + " and " + AppStartup.LedgerDb.NotEqOrNull("s.RATE", "0") + " " + sCList + " and j.WCODE=" + Database.MojiIns("NONE") + ")" + Database.AndPlus(sExtWhere));
                    // The second pass handles items with LOTS=0 or LOTH=0 and uses STIME alone. In
                    // this pass LOTS is never used as a divisor.
                    sCList = " and (i.LOTS=0 or i.LOTH=0)";
                    sTime = "j.STIME";
                    nRec += Database.ExeSQLNoInputDate(
                    "update " + sTable + " set TEIKAJIKA=(select avg((" + sTime + ")*s.RATE)\r\n" +
                    " from " + AppStartup.JikaTbl + " j," + AppStartup.SectTbl + " s," + AppStartup.HeadTbl + " h," + AppStartup.ItemTbl + " i\r\n" +
                    " where " + AppStartup.LedgerDb.NotEqOrNull("j.STIME", "0") + " " +
                    " and j.CODE=" + sTable + ".CODE and i.CODE=j.CODE and h.CODE=i.CODE and i.BUMO=h.MAINBUMO\r\n" +
                    " and s.BUMO=j.VENDOR " + sSGKu + " and " + AppStartup.LedgerDb.NotEqOrNull("s.RATE", "0") + " " + sCList + " and j.WCODE=" + Database.MojiIns("NONE") + ")\r\n" +
                    " where exists(select j.CODE from " + AppStartup.JikaTbl + " j," + AppStartup.SectTbl + " s," + AppStartup.HeadTbl + " h," + AppStartup.ItemTbl + " i\r\n" +
                    " where " + AppStartup.LedgerDb.NotEqOrNull("j.STIME", "0") + " " +
                    " and j.CODE=" + sTable + ".CODE and i.CODE=j.CODE and h.CODE=i.CODE and i.BUMO=h.MAINBUMO\r\n" +
                    " and s.BUMO=j.VENDOR " + sSGKu + " and " + AppStartup.LedgerDb.NotEqOrNull("s.RATE", "0") + " " + sCList + " and j.WCODE=" + Database.MojiIns("NONE") + ")" + Database.AndPlus(sExtWhere));

                    Database.EndTrans(MessageTranslator.TransMsg(35070));
                    Dialogs.MsgEnd(nRec.ToString() + MessageTranslator.TransMsg(23953));
                }
                catch (Exception e)
                {
                    Database.RBTransErr(MessageTranslator.TransMsg(35070), e);
                }
            }
        }


        /// <summary>比較項目の中で一番安いのを単価に取り込む
        /// </summary>
        public void SetLowPrice()
        {
            // Confirmation is asked before the table is chosen or a transaction begins.
            if (!Dialogs.MsgDlg(MessageTranslator.TransMsg(24271)))
            {
                return;
            }
            string sTable = "";
            string sExtWhere = "";
            if (TeikaHouTougetuMode)
            {
                sTable = AppStartup.ZaikTbl;
            }
            else
            {
                sTable = AppStartup.ZOldTbl;
                sExtWhere = "Y4MMDD=" + Database.MojiIns(Database.GetZengetu("")) + " ";
            }
            try
            {
                Database.BeginTrans(MessageTranslator.TransMsg(35071));

                // The statements must run in this order. The first resets TEIKA to ASUMPRICE with
                // tag ZK on every selected row, with no positivity check. Each later statement
                // replaces TEIKA only with a positive candidate that is strictly lower, so the
                // last source to win is kept and ties keep the earlier one. Example: ASUMPRICE
                // 500, TEIKASACT 0, TEIKATANK 450, TEIKABAIK 480, TEIKAJIKA 400 ends with TEIKA
                // 400, TEIKAFROM TM. An ASUMPRICE of 0 stays, since no candidate is below it.
                Database.ExeSQLNoInputDate(
                "update " + sTable + " set TEIKA=ASUMPRICE,TEIKAFROM=" + Database.MojiIns("ZK") + Database.PlusWhere(sExtWhere));
                Database.ExeSQLNoInputDate(
                "update " + sTable + " set TEIKA=TEIKASACT,TEIKAFROM=" + Database.MojiIns("SA") + " where TEIKASACT<TEIKA and TEIKASACT>0" + Database.AndPlus(sExtWhere));
                Database.ExeSQLNoInputDate(
                "update " + sTable + " set TEIKA=TEIKATANK,TEIKAFROM=" + Database.MojiIns("TK") + " where TEIKATANK<TEIKA and TEIKATANK>0" + Database.AndPlus(sExtWhere));
                Database.ExeSQLNoInputDate(
                "update " + sTable + " set TEIKA=TEIKABAIK,TEIKAFROM=" + Database.MojiIns("BK") + " where TEIKABAIK<TEIKA and TEIKABAIK>0" + Database.AndPlus(sExtWhere));
                Database.ExeSQLNoInputDate(
                "update " + sTable + " set TEIKA=TEIKAJIKA,TEIKAFROM=" + Database.MojiIns("TM") + " where TEIKAJIKA<TEIKA and TEIKAJIKA>0" + Database.AndPlus(sExtWhere));

                Database.EndTrans(MessageTranslator.TransMsg(35071));
                // The statement return values are ignored here, so the end message carries no row
                // count.
                Dialogs.MsgEnd(AppGlobals.EndMsg);
            }
            catch (Exception e)
            {
                Database.RBTransErr(MessageTranslator.TransMsg(35071), e);
            }
        }


        /// <summary>売価または出荷実績の方が安ければ単価積を再設定
        /// </summary>
        public void SetTeikaTumiFromBaika()
        {
            // Declining leaves the table untouched.
            if (!Dialogs.MsgDlg(MessageTranslator.TransMsg(36720)))
            {
                return;
            }
            string sTable = "";
            string sExtWhere = "";
            if (TeikaHouTougetuMode)
            {
                sTable = AppStartup.ZaikTbl;
            }
            else
            {
                sTable = AppStartup.ZOldTbl;
                sExtWhere = "Y4MMDD=" + Database.MojiIns(Database.GetZengetu("")) + " ";
            }
            try
            {
                Database.BeginTrans(MessageTranslator.TransMsg(35072));

                // Where TEIKAFROM is longer than 2, it is replaced by CopyStr(TEIKAFROM, 1, 2). A
                // suffix joined by an earlier run is dropped before a new one is appended below.
                Database.ExeSQLNoInputDate(
                "update " + sTable + " set TEIKAFROM=" + Database.SQL.CopyStr("TEIKAFROM", 1, 2) + " where " + Database.SQL.Len("TEIKAFROM") + ">2" + Database.AndPlus(sExtWhere));
                // TEIKATUMI takes TEIKABAIK when that value is positive, lower than TEIKATUMI and
                // not above TEIKARACT. BK is joined to TEIKAFROM. When TEIKARACT is 0 or less,
                // this step can never apply, because TEIKABAIK would have to be both positive and
                // at most TEIKARACT.
                Database.ExeSQLNoInputDate(
                "update " + sTable + " set TEIKATUMI=TEIKABAIK,TEIKAFROM=TEIKAFROM" + Database.SQL.Joint() + Database.MojiIns("BK") +
                " where TEIKABAIK<TEIKATUMI and TEIKABAIK>0 and TEIKABAIK<=TEIKARACT" + Database.AndPlus(sExtWhere));
                // The tag is trimmed again before the RA step. The RA condition needs
                // TEIKABAIK>TEIKARACT while BK needed TEIKABAIK<=TEIKARACT, so one row gets at
                // most one of the two suffixes.
                Database.ExeSQLNoInputDate(
                "update " + sTable + " set TEIKAFROM=" + Database.SQL.CopyStr("TEIKAFROM", 1, 2) + " where " + Database.SQL.Len("TEIKAFROM") + ">2" + Database.AndPlus(sExtWhere));
                // Example: TEIKATUMI 600, TEIKABAIK 550, TEIKARACT 500. BK is skipped because
                // 550>500, then RA sets TEIKATUMI to 500 and appends RA.
                Database.ExeSQLNoInputDate(
                "update " + sTable + " set TEIKATUMI=TEIKARACT,TEIKAFROM=TEIKAFROM" + Database.SQL.Joint() + Database.MojiIns("RA") +
                " where TEIKARACT<TEIKATUMI and TEIKARACT>0 and TEIKABAIK>TEIKARACT" + Database.AndPlus(sExtWhere));

                Database.EndTrans(MessageTranslator.TransMsg(35072));
                Dialogs.MsgEnd(AppGlobals.EndMsg);
            }
            catch (Exception e)
            {
                Database.RBTransErr(MessageTranslator.TransMsg(35072), e);
            }
        }


        /// <summary>現値と単価積が違ってたら差異をCSVで出力
        /// </summary>
        public void WriteTeikaSa(string fName)
        {
            // MC is declared outside the try so the finally block can reach it.
            AlneNix.DataRowEditor MC = null;
            if (!Dialogs.MsgDlg(MessageTranslator.TransMsg(24275)))
            {
                return;
            }

            string sTable = "";
            string sExtWhere = "";
            if (TeikaHouTougetuMode)
            {
                sTable = AppStartup.ZaikTbl;
            }
            else
            {
                sTable = AppStartup.ZOldTbl;
                sExtWhere = "Y4MMDD=" + Database.MojiIns(Database.GetZengetu("")) + " ";
            }
            // AL returns its argument unchanged, so each column alias is the translated message
            // text as it stands.
            Func<string, string> AL = (string arg) => { return arg; };

            try
            {
                MC = new AlneNix.DataRowEditor();
                // tName names the same table the query reads from.
                if (TeikaHouTougetuMode)
                {
                    MC.tName = AppStartup.ZaikTbl;
                }
                else
                {
                    MC.tName = AppStartup.ZOldTbl;
                }
                string sSQL = "select z.CODE as " + AL(MessageTranslator.TransMsg(1739)) +
					",h.NAME as " + AL(MessageTranslator.TransMsg(1740)) +
					",z.HOKAN as " + AL(MessageTranslator.TransMsg(3068)) +
					",sh.BNAME as " + AL(MessageTranslator.TransMsg(4562)) +
					",z.GENKA as " + AL(MessageTranslator.TransMsg(15628)) +
					",sg.BNAME as " + AL(MessageTranslator.TransMsg(35374)) +
					",z.ZAIK as " + AL(MessageTranslator.TransMsg(3126)) +
					",z.ZAIKK as " + AL(MessageTranslator.TransMsg(3130)) +
					",z.ZAIKM as " + AL(MessageTranslator.TransMsg(3132)) +
					",z.ASUMPRICE as " + AL(MessageTranslator.TransMsg(35375)) +
					",z.ATUMIPRICE as " + AL(MessageTranslator.TransMsg(35376)) +
					",z.TEIKA as " + AL(MessageTranslator.TransMsg(24274)) +
					",z.TEIKAFROM as " + AL(MessageTranslator.TransMsg(35377)) +
					",z.TEIKATUMI as " + AL(MessageTranslator.TransMsg(23997));
                // HeadTbl supplies the name, and SectTbl is joined twice: sh on HOKAN and sg on
                // GENKA, each for its BNAME. Rows are selected through NotEqOrNull(z.ATUMIPRICE,
                // z.TEIKATUMI). AddBetumei puts the z. prefix on the Y4MMDD filter, because the
                // query uses aliases.
                if (MC.GetSQL(sSQL + "\r\n" +
                    "from " + sTable + " z," + AppStartup.HeadTbl + " h," + AppStartup.SectTbl + " sh," + AppStartup.SectTbl + " sg \r\n" +
                    "where " + AppStartup.LedgerDb.NotEqOrNull("z.ATUMIPRICE", "z.TEIKATUMI") + " and h.CODE=z.CODE and sh.BUMO=z.HOKAN and sg.BUMO=z.GENKA" + Database.AndPlus(Database.AddBetumei("z.", sExtWhere))))
                {
                    // The CSV encoding comes from DisplaySettings.PrintCSVFileEncode by name.
                    MC.WriteCSV(fName, false, true, Dialogs.GetEncodingFromName(DisplaySettings.PrintCSVFileEncode));
                }
                else
                {
                    Dialogs.MsgS(MessageTranslator.TransMsg(29446));
                }
            }
            finally
            {
                MC.Free();
            }

            // The end message follows both branches, including the one that only showed a message.
            Dialogs.MsgEnd(AppGlobals.EndMsg);
        }

        /// <summary>出荷実績から最近の価格を取り込む
        /// </summary>
        public void FromRAct(string StartFDate, string LastFDate)
        {
            // The actual-results table name is read through RN once inside the transaction, and
            // the same name is used in every subquery.
            Func<string> RN = () => { return AppStartup.Network.ReferRactName(); };
            string sNotice, sYMD, sJRate, sRact;
            int nRec;
            string sTable = "";
            string sExtWhere = "";
            if (TeikaHouTougetuMode)
            {
                sTable = AppStartup.ZaikTbl;
            }
            else
            {
                sTable = AppStartup.ZOldTbl;
                sExtWhere = "Y4MMDD=" + Database.MojiIns(Database.GetZengetu("")) + " ";
            }

            // With both dates empty, there is no date limit. With one empty, the range is open on
            // that side; for example, only a start S gives "rr.FDATE>=S". With both given, the
            // range is inclusive at both ends.
            StartFDate = Dialogs.SetDateFormat(StartFDate);
            LastFDate = Dialogs.SetDateFormat(LastFDate);
            if (AlneNix.TextExtensions.isNull(StartFDate) && AlneNix.TextExtensions.isNull(LastFDate))
            {
                sNotice = MessageTranslator.TransMsg(24094);
                sYMD = "";
            }
            else
            {
                sNotice = MessageTranslator.TransMsg(24886);
                if (AlneNix.TextExtensions.isNull(StartFDate))
                {
                    sYMD = " and rr.FDATE<=" + Database.MojiIns(LastFDate);
                }
                else if (AlneNix.TextExtensions.isNull(LastFDate))
                {
                    sYMD = " and rr.FDATE>=" + Database.MojiIns(StartFDate);
                }
                else
                {
                    sYMD = "and (" + Database.MojiIns(StartFDate) + "<=rr.FDATE and rr.FDATE<=" + Database.MojiIns(LastFDate) + ")";
                }
            }
            // SonotaHaneiJ adds 'R' to the accepted AKUBU values beside jSeikiKubu.
            if (AppStartup.Network.SonotaHaneiJ)
            {
                sJRate = " and AKUBU in (" + AppGlobals.jSeikiKubu + "," + Database.MojiIns("R") + ")";
            }
            else
            {
                sJRate = " and AKUBU in (" + AppGlobals.jSeikiKubu + ")";
            }

            if (Dialogs.MsgDlg(sNotice))
            {
                try
                {
                    Database.BeginTrans(MessageTranslator.TransMsg(35073));

                    sRact = RN();

                    // For each target row, the inner max subquery finds the code's latest FDATE
                    // within sYMD, over all its rows regardless of price, JITU0 or AKUBU. APRICE
                    // is then averaged only over that date's rows that pass NotEqOrNull against 0,
                    // have JITU0>0 and an accepted AKUBU. If no row on the latest date qualifies,
                    // EXISTS fails and TEIKARACT keeps its old value, even when older qualifying
                    // rows exist.
                    nRec = Database.ExeSQLNoInputDate(
                    "update " + sTable + " set TEIKARACT=\r\n" +
                    "            (select avg(r.APRICE) from " + sRact + " r\r\n" +
                    " where " + AppStartup.LedgerDb.NotEqOrNull("r.APRICE", "0") + " " +
                    " and r.CODE=" + sTable + ".CODE\r\n" +
                    " and r.JITU0>0 " + sJRate + "\r\n" +
                    " and r.FDATE=(select max(FDATE) from " + sRact + " rr where r.CODE=rr.CODE " + sYMD + "))\r\n" +
                    " where exists(select r.CODE from " + sRact + " r\r\n" +
                    " where " + AppStartup.LedgerDb.NotEqOrNull("r.APRICE", "0") + " " +
                    " and r.CODE=" + sTable + ".CODE\r\n" +
                    " and r.JITU0>0 " + sJRate + "\r\n" +
                    " and r.FDATE=(select max(FDATE) from " + sRact + " rr where r.CODE=rr.CODE " + sYMD + "))" + Database.AndPlus(sExtWhere));

                    Database.EndTrans(MessageTranslator.TransMsg(35073));
                    Dialogs.MsgEnd(nRec.ToString() + MessageTranslator.TransMsg(23953));
                }
                catch (Exception e)
                {
                    Database.RBTransErr(MessageTranslator.TransMsg(35073), e);
                }
            }
        }
        #endregion

        #region [ イベント ]

        /// <summary>
        /// Groups are checked in order MainRadioGroup, SubRadioGroup, FourthChoice, and the first
        /// with a selection decides which form opens. Switch(1) is then called on that form's
        /// search panel.
        /// </summary>
        void OnOpenSelectedItemClick(object sender, EventArgs e)
        {
            if (MainRadioGroup._ItemIndex >= 0)
            {
                LayoutManager.FormShow(TankForm.FormType, null, "", AppStartup.FileLib.fcMTank, MainForm2.Instance);
                TankForm.Instance.MainDh.SearchPanel.Switch(1);
            }
            else if (SubRadioGroup._ItemIndex >= 0)
            {
                LayoutManager.FormShow(QZaikForm.FormType, null, "", AppStartup.FileLib.fcQZaik, MainForm2.Instance);
                QZaikForm.Instance.MainDh.SearchPanel.Switch(1);
            }
            else if (FourthChoice._ItemIndex >= 0)
            {
                LayoutManager.FormShow(ZoldStockForm.FormType, null, "", AppStartup.FileLib.fcQZold, MainForm2.Instance);
                ZoldStockForm.Current.MainDh.SearchPanel.Switch(1);
            }
            else
            {
                Dialogs.MsgS(MessageTranslator.TransMsg(14774));
            }
        }

        void OnApplyPriceClick(object sender, EventArgs e)
        {
            // The handler stops at once when ExistAnotherUser returns true.
            if (Dialogs.ExistAnotherUser()) { return; }

            if (MainRadioGroup._ItemIndex < 0 && SubRadioGroup._ItemIndex < 0 && FourthChoice._ItemIndex < 0)
            {
                Dialogs.MsgS(MessageTranslator.TransMsg(14774));
                return;
            }
            // MainRadioGroup takes priority, and the return keeps any Sub or Fourth selection from
            // running as well.
            if (MainRadioGroup._ItemIndex != -1)
            {
                switch (MainRadioGroup._ItemIndex)
                {
                    case 0:
                        DoTankaKosin0();
                        break;
                    case 1:
                        DoTankaKosin1();
                        break;
                    // Indexes 2 and 3 share DoTankaKosin2, which reads MainRadioGroup again to
                    // choose the target column.
                    case 2:
                    case 3:
                        DoTankaKosin2();
                        break;
                    case 4:
                        DoTankaKosin4();
                        break;
                }
                return;
            }
            if (SubRadioGroup._ItemIndex != -1)
            {
                switch (SubRadioGroup._ItemIndex)
                {
                    case 0:
                        DoTankaKosinZ();
                        break;
                    case 1:
                        DoTankaKosinZ1();
                        break;
                    // Index 2 runs both updates in turn. Each asks its own confirmation and uses
                    // its own transaction, so declining or rolling back the second leaves the
                    // first committed.
                    case 2:
                        DoTankaKosinZ();
                        DoTankaKosinZ1();
                        break;
                }
                return;
            }
            // Passing true sends these calls to ZOldTbl and ZoldStockForm's search, with the
            // Y4MMDD filter.
            if (FourthChoice._ItemIndex != -1)
            {
                switch (FourthChoice._ItemIndex)
                {
                    case 0:
                        DoTankaKosinZ(true);
                        break;
                    case 1:
                        DoTankaKosinZ1(true);
                        break;
                    case 2:
                        DoTankaKosinZ(true);
                        DoTankaKosinZ1(true);
                        break;
                }
            }
        }

        void OnOpenCostFormClick(object sender, EventArgs e)
        {
            LayoutManager.FormShow(JikaForm.ThisType2, null, "", AppStartup.FileLib.fcMJika, MainForm2.Instance);
            JikaForm.Instance.MainDh.SearchPanel.Switch(1);
        }

        /// <summary>
        /// A negative index shows the message, and the switch then matches no case.
        /// </summary>
        void OnApplyCostClick(object sender, EventArgs e)
        {
            if (TimeRadioGroup._ItemIndex < 0)
            {
                Dialogs.MsgS(MessageTranslator.TransMsg(14774));
            }
            switch (TimeRadioGroup._ItemIndex)
            {
                case 0:
                    DoJikanKosin0();
                    break;
                case 1:
                    DoJikanKosin1();
                    break;
            }
        }

        #region 各処理

        /// <summary>素材単価を素材係数で設定
        /// </summary>
        public void DoTankaKosin0()
        {
            // ShiboriMsg is added to the prompt shown before this search-limited update.
            if (!Dialogs.MsgDlg(MessageTranslator.TransMsg(29447) + "\r\n(" + AppGlobals.ShiboriMsg + ")"))
            {
                return;
            }
            try
            {
                Database.BeginTrans(MessageTranslator.TransMsg(35074));

                string sSelect, sFrom, sWhere;
                string sExtWhere = "";
                string sTWhere = "";
                // The current TankForm search gives FROM and WHERE text. MakeWhereStrKouseiHyouji
                // rewrites the WHERE and returns sExtWhere, which is prefixed to the UPDATE
                // statement. With an empty search WHERE, sTWhere stays empty and every TankTbl row
                // is updated.
                LayoutManager.GetSQLStr(TankForm.Instance, out sSelect, out sFrom, out sWhere);
                if (AlneNix.TextExtensions.isNotNull(sWhere))
                {
                    sWhere = TankForm.Instance.ActiveDh.MakeWhereStrKouseiHyouji(sWhere, out sExtWhere, true);
                    sTWhere = " where TID in (select t.TID " + sFrom + " " + sWhere + ")";
                }

                Database.ExeSQLNoInputDate(sExtWhere + "Update " + AppStartup.TankTbl + " Set PRICE=SPRICE" + sTWhere);

                Database.EndTrans(MessageTranslator.TransMsg(35074));
                Dialogs.MsgEnd(AppGlobals.EndMsg);
            }
            catch (Exception e)
            {
                Database.RBTransErr(MessageTranslator.TransMsg(35074), e);
            }
        }

        /// <summary>引当単価を素材単価で設定
        /// </summary>
        public void DoTankaKosin1()
        {
            if (!Dialogs.MsgDlg(MessageTranslator.TransMsg(29449) + "\r\n(" + AppGlobals.ShiboriMsg + ")"))
            {
                return;
            }
            try
            {
                Database.BeginTrans(MessageTranslator.TransMsg(35075));

                string sSelect, sFrom, sWhere;
                string sExtWhere = "";
                string sTWhere = "";
                // Uses the same search narrowing as DoTankaKosin0, but copies SPRICE into APRICE
                // instead of PRICE.
                LayoutManager.GetSQLStr(TankForm.Instance, out sSelect, out sFrom, out sWhere);
                if (AlneNix.TextExtensions.isNotNull(sWhere))
                {
                    sWhere = TankForm.Instance.ActiveDh.MakeWhereStrKouseiHyouji(sWhere, out sExtWhere, true);
                    sTWhere = " where TID in (select t.TID " + sFrom + " " + sWhere + ")";
                }

                Database.ExeSQLNoInputDate(sExtWhere + "update " + AppStartup.TankTbl + " set APRICE=SPRICE" + sTWhere);

                Database.EndTrans(MessageTranslator.TransMsg(35075));
                Dialogs.MsgEnd(AppGlobals.EndMsg);
            }
            catch (Exception e)
            {
                Database.RBTransErr(MessageTranslator.TransMsg(35075), e);
            }
        }

        /// <summary>素材係数または素材単価を引当単価で設定
        /// </summary>
        public void DoTankaKosin2()
        {
            string sRate = "";
            string sNotice = "";
            // Index 2 writes APRICE into SPRICE and index 3 writes it into PRICE. Both use the
            // same transaction label and search narrowing.
            switch (MainRadioGroup._ItemIndex)
            {
                case 2:
                    sNotice = MessageTranslator.TransMsg(29451);
                    sRate = "SPRICE";
                    break;
                case 3:
                    sNotice = MessageTranslator.TransMsg(29452);
                    sRate = "PRICE";
                    break;
            }
            if (!Dialogs.MsgDlg(sNotice + "\r\n(" + AppGlobals.ShiboriMsg + ")"))
            {
                return;
            }
            try
            {
                Database.BeginTrans(MessageTranslator.TransMsg(4786));

                string sSelect, sFrom, sWhere;
                string sExtWhere = "";
                string sTWhere = "";
                LayoutManager.GetSQLStr(TankForm.Instance, out sSelect, out sFrom, out sWhere);
                if (AlneNix.TextExtensions.isNotNull(sWhere))
                {
                    sWhere = TankForm.Instance.ActiveDh.MakeWhereStrKouseiHyouji(sWhere, out sExtWhere, true);
                    sTWhere = " where TID in (select t.TID " + sFrom + " " + sWhere + ")";
                }
                Database.ExeSQLNoInputDate(sExtWhere + "UpDate " + AppStartup.TankTbl + " Set " + sRate + "=APRICE" + sTWhere);

                Database.EndTrans(MessageTranslator.TransMsg(4786));
                Dialogs.MsgEnd(AppGlobals.EndMsg);
            }
            catch (Exception e)
            {
                Database.RBTransErr(MessageTranslator.TransMsg(4786), e);
            }
        }

        /// <summary>引当単価を現値から算出
        /// </summary>
        public void DoTankaKosin4()
        {
            // The update is wrapped in a lambda so that both dialog answers that proceed can run
            // it, with or without the search limit.
            Action<bool> DoTankaKosin42 = (bool State) =>
            {
                try
                {
                    Database.BeginTrans(MessageTranslator.TransMsg(4795));

                    string sSelect, sFrom, sWhere;
                    string sExtWhere = "";
                    string sTWhere = "";
                    // With State set, only the rows of the current search on TankForm are updated.
                    if (State)
                    {
                        LayoutManager.GetSQLStr(TankForm.Instance, out sSelect, out sFrom, out sWhere);
                        if (AlneNix.TextExtensions.isNotNull(sWhere))
                        {
                            sWhere = TankForm.Instance.ActiveDh.MakeWhereStrKouseiHyouji(sWhere, out sExtWhere, true);
                            // " and" is used here rather than " where", because every statement
                            // below already has its own WHERE.
                            sTWhere = " and TID in (select t.TID " + sFrom + " " + sWhere + ")";
                        }
                    }

                    // Three passes set APRICE. A row whose HOKAN equals its head's MAINBUMO takes
                    // its own ASUMPRICE. Failing that, a row with an ItemTbl match on CODE and
                    // HOKAN takes that SSUMPRICE. Failing both, it takes the SSUMPRICE of the
                    // ItemTbl row at MAINBUMO. The NOT EXISTS clauses keep each row in at most one
                    // pass, and rows matching none keep their APRICE.
                    Database.ExeSQLNoInputDate(sExtWhere +
                    "update " + AppStartup.TankTbl + " set APRICE=ASUMPRICE Where exists(Select CODE From " + AppStartup.HeadTbl + " Where CODE=" + AppStartup.TankTbl + ".CODE and MAINBUMO=HOKAN)" + sTWhere);
                    Database.ExeSQLNoInputDate(sExtWhere +
                    "update " + AppStartup.TankTbl + " set APRICE=(Select SSUMPRICE From " + AppStartup.ItemTbl + " Where CODE=" + AppStartup.TankTbl + ".CODE and HOKAN=" + AppStartup.TankTbl + ".HOKAN) " +
                    "Where not Exists(Select CODE From " + AppStartup.HeadTbl + " Where CODE=" + AppStartup.TankTbl + ".CODE and MAINBUMO=HOKAN) and Exists(Select CODE,HOKAN From " + AppStartup.ItemTbl + " Where CODE=" + AppStartup.TankTbl + ".CODE and HOKAN=" + AppStartup.TankTbl + ".HOKAN)" + sTWhere);
                    Database.ExeSQLNoInputDate(sExtWhere +
                    "update " + AppStartup.TankTbl + " set APRICE=(Select SSUMPRICE From " + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " h Where i.CODE=h.CODE and i.BUMO=h.MAINBUMO and h.CODE=" + AppStartup.TankTbl + ".CODE) " +
                    "Where not Exists(Select CODE From " + AppStartup.HeadTbl + " Where CODE=" + AppStartup.TankTbl + ".CODE and MAINBUMO=HOKAN) and not Exists(Select CODE,HOKAN From " + AppStartup.ItemTbl + " Where CODE=" + AppStartup.TankTbl + ".CODE and HOKAN=" + AppStartup.TankTbl + ".HOKAN) and Exists(Select i.CODE From " + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " h Where h.CODE=" + AppStartup.TankTbl + ".CODE and i.CODE=h.CODE and i.BUMO=h.MAINBUMO)" + sTWhere);

                    Database.EndTrans(MessageTranslator.TransMsg(4795));
                    Dialogs.MsgEnd(AppGlobals.EndMsg);
                }
                catch (Exception e)
                {
                    Database.RBTransErr(MessageTranslator.TransMsg(4795), e);
                }
            };

            // Yes updates all TankTbl rows, Set limits the update to the TankForm search, and
            // Abort falls through the switch with no change.
            DialogButton iRet = Dialogs.MsgDlgManual(MessageTranslator.TransMsg(29455) + "\r\n(" + AppGlobals.ShiboriMsg + ")" + "\r\n\r\n" + MessageTranslator.TransMsg(11907) + "\r\n" +
            MessageTranslator.TransMsg(29456) + "\r\n" + MessageTranslator.TransMsg(11909) + "\r\n" + MessageTranslator.TransMsg(10815), new DialogButton[] { DialogButton.Yes, DialogButton.Set, DialogButton.Abort });
            switch (iRet)
            {
                case DialogButton.Yes:
                    DoTankaKosin42(false);
                    break;
                case DialogButton.Set:
                    DoTankaKosin42(true);
                    break;
            }
        }


        /// <summary>在庫原価を素材原価積で設定
        /// </summary>
        public void DoTankaKosinZ(bool ZOldMode = false)
        {
            string sNotice;
            string sTable = AppStartup.ZaikTbl;
            string sExtWhere = "";
            // The defaults are ZaikTbl and QZaikForm. ZOldMode switches both the table and the
            // form, and adds the Y4MMDD filter.
            DataEntryForm fo = QZaikForm.Instance;
            if (ZOldMode)
            {
                sNotice = MessageTranslator.TransMsg(42607);
                sTable = AppStartup.ZOldTbl;
                fo = ZoldStockForm.Current;
                sExtWhere = "Y4MMDD=" + Database.MojiIns(Database.GetZengetu("")) + " ";
            }
            else
            {
                sNotice = MessageTranslator.TransMsg(29457);
            }
            if (!Dialogs.MsgDlg(sNotice + "\r\n(" + AppGlobals.ShiboriMsg + ")"))
            {
                return;
            }
            // This check runs before any transaction and counts HeadTbl codes that have no ItemTbl
            // row at their MAINBUMO, over the whole table regardless of the search. A single such
            // code stops the update with a message.
            if (0 < Database.GetInt(
                "Select Count( * )" +
                " from " + AppStartup.HeadTbl + " where not exists" +
                "(Select CODE from " + AppStartup.ItemTbl + " where CODE=" + AppStartup.HeadTbl + ".CODE and BUMO=" + AppStartup.HeadTbl + ".MAINBUMO)"))
            {
                Dialogs.MsgS(MessageTranslator.TransMsg(44009) + "\r\n" + MessageTranslator.TransMsg(1872));
                return;
            }
            try
            {
                Database.BeginTrans(MessageTranslator.TransMsg(35076));

                string sSelect, sFrom, sWhere;
                string sExtWhere2 = "";
                string sTWhere = "";
                LayoutManager.GetSQLStr(fo, out sSelect, out sFrom, out sWhere);
                if (AlneNix.TextExtensions.isNotNull(sWhere))
                {
                    // BetweenAnd merges the search WHERE with the Y4MMDD filter before
                    // MakeWhereStrKouseiHyouji rewrites it. sTWhere then limits both updates to
                    // the distinct codes that the search returns.
                    sWhere = Dialogs.AddWhere(Database.BetweenAnd(sWhere, sExtWhere));
                    sWhere = fo.ActiveDh.MakeWhereStrKouseiHyouji(sWhere, out sExtWhere2, true);
                    sTWhere = " and " + sTable + ".CODE in (select distinct z.CODE " + sFrom + " " + sWhere + ")";
                }

                // ASUMPRICE becomes the average SSUMPRICE of ItemTbl rows with the same CODE and
                // HOKAN. For example, 300 and 500 give 400. The EXISTS guard keeps rows without
                // such items out of this pass.
                Database.ExeSQLNoInputDate(sExtWhere2 +
                "update " + sTable + " set ASUMPRICE=" +
                "(Select avg(SSUMPRICE) from " + AppStartup.ItemTbl + " where CODE=" + sTable + ".CODE and HOKAN=" + sTable + ".HOKAN" + sTWhere + ") " +
                "where Exists(Select CODE,HOKAN from " + AppStartup.ItemTbl + " where CODE=" + sTable + ".CODE and HOKAN=" + sTable + ".HOKAN" + sTWhere + ")"
                + Database.AndPlus(sExtWhere));

                // Rows with no ItemTbl match on CODE and HOKAN fall back to the SSUMPRICE of the
                // item at their head's MAINBUMO. The outer AndPlus keeps the ZOldTbl date limit on
                // both passes.
                Database.ExeSQLNoInputDate(sExtWhere2 +
                "update " + sTable + " set ASUMPRICE=(Select SSUMPRICE from " + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " h where i.CODE=h.CODE and i.BUMO=h.MAINBUMO and h.CODE=" + sTable + ".CODE) " +
                "where not Exists(Select CODE,HOKAN from " + AppStartup.ItemTbl + " where CODE=" + sTable + ".CODE and HOKAN=" + sTable + ".HOKAN" + sTWhere + ") and Exists(Select i.CODE from " + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " h where h.CODE=" + sTable + ".CODE and i.CODE=h.CODE and i.BUMO=h.MAINBUMO" + sTWhere + ")"
                + Database.AndPlus(sExtWhere));

                Database.EndTrans(MessageTranslator.TransMsg(35076));
                Dialogs.MsgEnd(AppGlobals.EndMsg);
            }
            catch (Exception e)
            {
                Database.RBTransErr(MessageTranslator.TransMsg(35076), e);
            }
        }
        #endregion
        #endregion
    }
}
