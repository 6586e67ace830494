/*
 * Works out, reserves and takes back order numbers that are built from a configured head string
 * and a run of digits. Finder methods build a LIKE filter for the database type and ask for the
 * highest number already stored under a head. Counter methods lock a control entry through Calc
 * inside a transaction, with timed retries, before they read or move the cached ConfigItem value.
 * Dispatch methods map a numeric kind code to the configured head, length, cached counter and
 * Gotten field for that kind, and they shut the program down through AppStartup.Err.Exit on an
 * unknown code. SetOrder ties these together: it advances a counter, then turns the number into an
 * order string.
 */
using Oracle.ManagedDataAccess.Client;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Data.OracleClient;

namespace AlneNix
{
    public partial class AppUtilities
    {
        #region
		
        /// <summary>
        /// Picks the head string, total length and last-number setting from AppStartup.Network for
        /// the kind code and passes them to GetMaxKind. Kinds 18 and 30 use LengthOrderSeiban;
        /// every other listed kind uses LengthOrder. The result stays 0 when a kind is gated off or
        /// unknown.
        /// </summary>
        public int GetMaxOrderNum(int OrdKind)
        {
            int ret = 0;
            switch (OrdKind)
            {
                case 3:
                    ret = GetMaxKind(OrdKind, AppStartup.Network.HeadOrderSlip, AppStartup.Network.LengthOrder, AppStartup.Network.LastNumOrderSlip);
                    break;
                case 1:
                    ret = GetMaxKind(OrdKind, AppStartup.Network.HeadOrderWork, AppStartup.Network.LengthOrder, AppStartup.Network.LastNumOrderWork);
                    break;
                case 5:
                    ret = GetMaxKind(OrdKind, AppStartup.Network.HeadOrderGaic, AppStartup.Network.LengthOrder, AppStartup.Network.LastNumOrderGaic);
                    break;
                case 7:
                    ret = GetMaxKind(OrdKind, AppStartup.Network.HeadOrderCons, AppStartup.Network.LengthOrder, AppStartup.Network.LastNumOrderCons);
                    break;
                case 9:
                    ret = GetMaxKind(OrdKind, AppStartup.Network.HeadOrderTuika, AppStartup.Network.LengthOrder, AppStartup.Network.LastNumOrderTuika);
                    break;
                case 22:
                    ret = GetMaxKind(OrdKind, AppStartup.Network.HeadOrderHaiso, AppStartup.Network.LengthOrder, AppStartup.Network.LastNumOrderHaiso);
                    break;
                case 26:
                    ret = GetMaxKind(OrdKind, AppStartup.Network.HeadOrderDelv, AppStartup.Network.LengthOrder, AppStartup.Network.LastNumOrderDelv);
                    break;
                case 12:
                    ret = GetMaxKind(OrdKind, AppStartup.Network.HeadOrderSonota, AppStartup.Network.LengthOrder, AppStartup.Network.LastNumOrderSonota);
                    break;
                case 14:
                    ret = GetMaxKind(OrdKind, AppStartup.Network.HeadOrderSonotaH, AppStartup.Network.LengthOrder, AppStartup.Network.LastNumOrderSonotaH);
                    break;
                case 15:
                    ret = GetMaxKind(OrdKind, AppStartup.Network.HeadOrderIdou, AppStartup.Network.LengthOrder, AppStartup.Network.LastNumOrderIdou);
                    break;
                case 11:
                    ret = GetMaxKind(OrdKind, AppStartup.Network.HeadOrderSonotaJ, AppStartup.Network.LengthOrder, AppStartup.Network.LastNumOrderSonotaJ);
                    break;
                case 17:
                    ret = GetMaxKind(OrdKind, AppStartup.Network.HeadOrderPick, AppStartup.Network.LengthOrder, AppStartup.Network.LastNumOrderPick);
                    break;
                case 16:
                    ret = GetMaxKind(OrdKind, AppStartup.Network.HeadOrderNyuk, AppStartup.Network.LengthOrder, AppStartup.Network.LastNumOrderNyuk);
                    break;
                case 10:
                    ret = GetMaxKind(OrdKind, AppStartup.Network.HeadOrderRece, AppStartup.Network.LengthOrder, AppStartup.Network.LastNumOrderRece);
                    break;
                // Kinds 24 and 25 are looked up only when AppStartup.Opt.Srvc is on. When it is
                // off, the break leaves ret at 0 and no error is raised.
                case 24:
                    if (AppStartup.Opt.Srvc)
                    {
                        ret = GetMaxKind(OrdKind, AppStartup.Network.HeadOrderSrvc, AppStartup.Network.LengthOrder, AppStartup.Network.LastNumOrderSrvc);
                    }
                    break;
                case 25:
                    if (AppStartup.Opt.Srvc)
                    {
                        ret = GetMaxKind(OrdKind, AppStartup.Network.HeadOrderNewSrvc, AppStartup.Network.LengthOrder, AppStartup.Network.LastNumOrderNewSrvc);
                    }
                    break;
                case 19:
                    ret = GetMaxKind(OrdKind, AppStartup.Network.HeadOrderHsFc, AppStartup.Network.LengthOrder, AppStartup.Network.LastNumOrderHsFc);
                    break;
                case 18:
                    ret = GetMaxKind(OrdKind, AppStartup.Network.HeadOrderSeiban, AppStartup.Network.LengthOrderSeiban, AppStartup.Network.LastNumOrderSeiban);
                    break;
                case 30:
                    ret = GetMaxKind(OrdKind, AppStartup.Network.HeadOrderSeibanAuto, AppStartup.Network.LengthOrderSeiban, AppStartup.Network.LastNumOrderSeibanAuto);
                    break;
                case 21:
                    ret = GetMaxKind(OrdKind, AppStartup.Network.HeadOrderZaikAct, AppStartup.Network.LengthOrder, AppStartup.Network.LastNumOrderZaikAct);
                    break;
                case 27:
                    ret = GetMaxKind(OrdKind, AppStartup.Network.HeadOrderPay, AppStartup.Network.LengthOrder, AppStartup.Network.LastNumOrderPay);
                    break;
                case 28:
                    ret = GetMaxKind(OrdKind, AppStartup.Network.HeadOrderSky, AppStartup.Network.LengthOrder, AppStartup.Network.LastNumOrderSky);
                    break;
                case 29:
                    ret = GetMaxKind(OrdKind, AppStartup.Network.HeadOrderSPick, AppStartup.Network.LengthOrder, AppStartup.Network.LastNumOrderSPick);
                    break;
                // An unlisted kind code is put into the message text and handed to
                // AppStartup.Err.Exit. If Exit returns, the method returns 0.
                default:
                    string MsgBody = MessageTranslator.TransMsg(19846) + OrdKind.ToString() + "\r\n" + MessageTranslator.TransMsg(19879);
                    AppStartup.Err.Exit(MsgBody);
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Returns the highest numeric tail stored in Fld of table Tbl among values that start with
        /// HeadOrder, where OrderLength is the full length including the head. It returns 0 without
        /// querying when the length is not positive, the table is not created, or its kind is one
        /// of the four Mikan kinds.
        /// </summary>
        public int GetLastOrderNum(string Tbl, string Fld, string HeadOrder, int OrderLength)
        {
            int ret = 0;
            string Mojiallgetsusetti;
            string Kazuallgetsusetti = "";
            if (OrderLength <= 0 ||
            AppStartup.Teigi.GetTable(Tbl).IsCreated == false ||
            TextExtensions.In(AppStartup.Teigi.GetTable(Tbl).TableKind, new object[] { TTableKind.MikanLog,
            TTableKind.MikanMst,
            TTableKind.MikanTran,
            TTableKind.MikanView })
        )
            {
                ret = 0;
                return ret;
            }
            Mojiallgetsusetti = "";

            // Only the four listed database types get a filter. Db.DBType decides which LIKE
            // dialect is used.
            switch (Db.DBType)
            {
                // SQL Server LIKE accepts [0-9] classes, so one class is added per digit position
                // to match exact-length, all-digit tails. For example, HeadOrder "A" with
                // OrderLength 5 gives the filter Fld like 'A[0-9][0-9][0-9][0-9]'.
                case TDBType.MSSQLType:
                    for (int IX = 0; IX < OrderLength - HeadOrder.Length; IX++)
                    {
                        Kazuallgetsusetti = Kazuallgetsusetti + "[0-9]";
                    }
                    Mojiallgetsusetti = Fld + " like " + Db.MojiIns(HeadOrder + Kazuallgetsusetti);
                    break;
                // These dialects have no character classes, so ten LIKE terms head+digit+% are
                // chained through Db.PlusOr. They only require a digit right after the head and
                // put no limit on the length. HeadOrder "A" gives (Fld like 'A0%') through (Fld
                // like 'A9%').
                case TDBType.OracleType:
                case TDBType.PostgreSQLType:
                case TDBType.DB2Type:
                    for (int iMAA = 0; iMAA <= 9; iMAA++)
                    {
                        Mojiallgetsusetti = Db.PlusOr(Mojiallgetsusetti) + "(" + Fld + " like" + Db.MojiIns(HeadOrder + iMAA.ToString() + "%") + ")";
                    }
                    break;
            }
            // The CASE yields 0 for the branch built by Db.IsNull over Max(Fld). Otherwise it
            // takes the maximum of the integer value of the text starting at position
            // HeadOrder.Length + 1. For example, "A0042" with head "A" reads from position 2 and
            // gives 42.
            string zzSQL = "Select " + Db.SQL.Case("Case ",
                new List<string>() { "When " + Db.IsNull("Max(" + Fld + ")", false) + " then 0" }
                , "Else Max(" + Db.SQL.StrToInt(Db.SQL.Substr(Fld, HeadOrder.Length + 1, OrderLength)) + ") End") + " as MAXNUM from " + Tbl +
                        " where " + Mojiallgetsusetti;
            // A failing query is checked to see whether the column is missing before it is treated
            // as a real error.
            try
            {
                ret = Db.GetInt(zzSQL);
            }
            catch (Exception ex)
            {
                // The condition 1=2 matches no rows, so this call loads only the column list of
                // Tbl, which FieldExist then checks.
                DataRowEditor D = new DataRowEditor();
                D.GetSQL("select * from " + Tbl + " where 1=2");
                if (D.FieldExist(Fld) == false)
                {
                    string MsgBody = MessageTranslator.TransMsg(41683) + "\r\n" + MessageTranslator.TransMsg(41684) + "\r\n" + AppStartup.Teigi.GetTable(Tbl).TableCaption;
                    MsgS(MsgBody);
                    // The column-missing case is reported with the table caption, the newest
                    // error-list entry is removed, and the method returns 0 so that callers carry
                    // on.
                    AppStartup.Err.ErrList.RemoveAt(AppStartup.Err.ErrList.Count - 1);
                    return 0;
                }
                else
                {
                    // For any other failure the exception goes to AppStartup.Err.InCatch and ret
                    // keeps its starting 0.
                    AppStartup.Err.InCatch(ex);
                }
            }
            return ret;
        }

        /// <summary>
        /// Checks the Slip, Work, Gaic and Cons order settings at startup. It pools an error when a
        /// head leaves no room for digits, and another when a configured last number falls behind
        /// what is already stored in the PORDER column of the slip table.
        /// </summary>
        public void CheckLastOrderNum()
        {
            string MsgBody = MessageTranslator.TransMsg(17590) + "\r\n"
                + MessageTranslator.TransMsg(17591) + "\r\n"
                + MessageTranslator.TransMsg(29895) + "\r\n"
                + MessageTranslator.TransMsg(17593);

            // The digit count is total length minus head length, and it is stored in AppGlobals
            // for later use. With LengthOrder 8 and head "SL", LengthNumSlip is 6.
            AppGlobals.LengthNumSlip = Settings.LengthOrder - Settings.HeadOrderSlip.Length;
            AppGlobals.LengthNumWork = Settings.LengthOrder - Settings.HeadOrderWork.Length;
            AppGlobals.LengthNumGaic = Settings.LengthOrder - Settings.HeadOrderGaic.Length;
            AppGlobals.LengthNumCons = Settings.LengthOrder - Settings.HeadOrderCons.Length;
            // A zero or negative digit count marks slip making as failed through DoingErrSet and
            // pools a message naming the head and length. Checking goes on to the other kinds.
            if (AppGlobals.LengthNumSlip <= 0)
            {
                DoingErrSet(AppGlobals.DoingType.dtMakeSlip, MessageTranslator.TransMsg(29898));
                AppStartup.Err.Pool(MessageTranslator.TransMsg(2443) + "\r\n" + Settings.HeadOrderSlip + ":" + Kakko(Settings.LengthOrder) + "\r\n" + MsgBody);
            }
            if (AppGlobals.LengthNumWork <= 0)
            {
                DoingErrSet(AppGlobals.DoingType.dtMakeSlip, MessageTranslator.TransMsg(29898));
                AppStartup.Err.Pool(MessageTranslator.TransMsg(2443) + "\r\n" + Settings.HeadOrderWork + ":" + Kakko(Settings.LengthOrder) + "\r\n" + MsgBody);
            }
            if (AppGlobals.LengthNumGaic <= 0)
            {
                DoingErrSet(AppGlobals.DoingType.dtMakeSlip, MessageTranslator.TransMsg(29898));
                AppStartup.Err.Pool(MessageTranslator.TransMsg(2443) + "\r\n" + Settings.HeadOrderGaic + ":" + Kakko(Settings.LengthOrder) + "\r\n" + MsgBody);
            }
            if (AppGlobals.LengthNumCons <= 0)
            {
                DoingErrSet(AppGlobals.DoingType.dtMakeSlip, MessageTranslator.TransMsg(29898));
                AppStartup.Err.Pool(MessageTranslator.TransMsg(2443) + "\r\n" + Settings.HeadOrderCons + ":" + Kakko(Settings.LengthOrder) + "\r\n" + MsgBody);

            }

            // Reads the current table maximum for each of the four heads. GetLastOrderNum returns
            // 0 for an uncreated or Mikan table, so none of the comparisons below can fire in that
            // case.
            int crnt_lastOrderSlip = GetLastOrderNum(AppStartup.SlipTbl, "PORDER", Settings.HeadOrderSlip, Settings.LengthOrder);
            int crnt_lastOrderWork = GetLastOrderNum(AppStartup.SlipTbl, "PORDER", Settings.HeadOrderWork, Settings.LengthOrder);
            int crnt_lastOrderGaic = GetLastOrderNum(AppStartup.SlipTbl, "PORDER", Settings.HeadOrderGaic, Settings.LengthOrder);
            int crnt_lastOrderCons = GetLastOrderNum(AppStartup.SlipTbl, "PORDER", Settings.HeadOrderCons, Settings.LengthOrder);
            // Shared tail for the messages below; it shows the text of
            // AppStartup.FileLib.envOrders in brackets.
            string msgErr = "\r\n\r\n" + MessageTranslator.TransMsg(35003) + "\r\n[" + AppStartup.FileLib.envOrders.Text + "]";
            // A negative last number skips the check. Otherwise a setting below the table maximum
            // is pooled with both values. For example, setting 120 and table maximum 135 reports
            // that the counter lags.
            if (Settings.LastNumOrderSlip >= 0 && Settings.LastNumOrderSlip < crnt_lastOrderSlip)
            {
                AppStartup.Err.Pool(MessageTranslator.TransMsg(45400) + "\r\n" +
                                    MessageTranslator.TransMsg(45401) + "\r\n" +
                                    MessageTranslator.TransMsg(29853) + Settings.LastNumOrderSlip.ToString() +
                                    MessageTranslator.TransMsg(29854) + crnt_lastOrderSlip.ToString() +
                                    msgErr);
            }
            if (Settings.LastNumOrderWork >= 0 && Settings.LastNumOrderWork < crnt_lastOrderWork)
            {
                AppStartup.Err.Pool(MessageTranslator.TransMsg(45402) + "\r\n" +
                                    MessageTranslator.TransMsg(45401) + "\r\n" +
                                    MessageTranslator.TransMsg(29853) + Settings.LastNumOrderWork.ToString() +
                                    MessageTranslator.TransMsg(29854) + crnt_lastOrderWork.ToString() +
                                    msgErr);
            }
            if (Settings.LastNumOrderGaic >= 0 && Settings.LastNumOrderGaic < crnt_lastOrderGaic)
            {
                AppStartup.Err.Pool(MessageTranslator.TransMsg(45403) + "\r\n" +
                                    MessageTranslator.TransMsg(45401) + "\r\n" +
                                    MessageTranslator.TransMsg(29853) + Settings.LastNumOrderGaic.ToString() +
                                    MessageTranslator.TransMsg(29854) + crnt_lastOrderGaic.ToString() +
                                    msgErr);
            }
            if (Settings.LastNumOrderCons >= 0 && Settings.LastNumOrderCons < crnt_lastOrderCons)
            {
                AppStartup.Err.Pool(MessageTranslator.TransMsg(45404) + "\r\n" +
                                    MessageTranslator.TransMsg(45401) + "\r\n" +
                                    MessageTranslator.TransMsg(29853) + Settings.LastNumOrderCons.ToString() +
                                    MessageTranslator.TransMsg(29854) + crnt_lastOrderCons.ToString() +
                                    msgErr);
            }
        }

        /// <summary>
        /// Passes TargetOrder to GetMaxEda for the listed kinds, with an empty third argument.
        /// Kinds 24 and 25 need Opt.Srvc and kind 26 needs Opt.Delv; when that flag is off, the
        /// result is 0.
        /// </summary>
        public int GetMaxEdaPlusOne(int OrdKind, string TargetOrder)
        {
            int ret = 0;
            switch (OrdKind)
            {
                case 10:
                    ret = GetMaxEda(OrdKind, TargetOrder, "");
                    break;
                case 24:
                    if (AppStartup.Opt.Srvc)
                    {
                        ret = GetMaxEda(OrdKind, TargetOrder, "");
                    }
                    break;
                case 25:
                    if (AppStartup.Opt.Srvc)
                    {
                        ret = GetMaxEda(OrdKind, TargetOrder, "");
                    }
                    break;
                case 26:
                    if (AppStartup.Opt.Delv)
                    {
                        ret = GetMaxEda(OrdKind, TargetOrder, "");
                    }
                    break;
                case 16:
                    ret = GetMaxEda(OrdKind, TargetOrder, "");
                    break;
                case 12:
                    ret = GetMaxEda(OrdKind, TargetOrder, "");
                    break;
                case 11:
                    ret = GetMaxEda(OrdKind, TargetOrder, "");
                    break;
                case 18:
                    ret = GetMaxEda(OrdKind, TargetOrder, "");
                    break;
                case 30:
                    ret = GetMaxEda(OrdKind, TargetOrder, "");
                    break;
                case 19:
                    ret = GetMaxEda(OrdKind, TargetOrder, "");
                    break;
                case 27:
                    ret = GetMaxEda(OrdKind, TargetOrder, "");
                    break;
                case 28:
                    ret = GetMaxEda(OrdKind, TargetOrder, "");
                    break;
                // Any other kind code, including the ones GetMaxOrderNum accepts but this list
                // leaves out, ends in AppStartup.Err.Exit.
                default:
                    string MsgBody = MessageTranslator.TransMsg(19846) + "\r\n" + MessageTranslator.TransMsg(20597);
                    AppStartup.Err.Exit(MsgBody);
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Hands the cancelled order string to SetCancelLast for the listed kinds, and returns its
        /// result. Kinds 24 and 25 run only with Opt.Srvc; otherwise the result is false.
        /// </summary>
        public bool SetCancelLastOrder(int OrdKind, string CancelOrder, bool GetDBContValMode)
        {

            bool ret = false;
            switch (OrdKind)
            {
                case 9:
                    ret = SetCancelLast(OrdKind, CancelOrder, GetDBContValMode);
                    break;
                case 10:
                    ret = SetCancelLast(OrdKind, CancelOrder, GetDBContValMode);
                    break;
                case 24:
                    if (AppStartup.Opt.Srvc)
                    {
                        ret = SetCancelLast(OrdKind, CancelOrder, GetDBContValMode);
                    }
                    break;
                case 25:
                    if (AppStartup.Opt.Srvc)
                    {
                        ret = SetCancelLast(OrdKind, CancelOrder, GetDBContValMode);
                    }
                    break;
                case 16:
                    ret = SetCancelLast(OrdKind, CancelOrder, GetDBContValMode);
                    break;
                case 12:
                    ret = SetCancelLast(OrdKind, CancelOrder, GetDBContValMode);
                    break;
                case 11:
                    ret = SetCancelLast(OrdKind, CancelOrder, GetDBContValMode);
                    break;
                case 18:
                    ret = SetCancelLast(OrdKind, CancelOrder, GetDBContValMode);
                    break;
                case 30:
                    ret = SetCancelLast(OrdKind, CancelOrder, GetDBContValMode);
                    break;
                case 19:
                    ret = SetCancelLast(OrdKind, CancelOrder, GetDBContValMode);
                    break;
                case 27:
                    ret = SetCancelLast(OrdKind, CancelOrder, GetDBContValMode);
                    break;
                // Unlisted kinds exit through AppStartup.Err.Exit with their own message pair.
                default:
                    string MsgBody = MessageTranslator.TransMsg(19846) + "\r\n" + MessageTranslator.TransMsg(19854);
                    AppStartup.Err.Exit(MsgBody);
                    break;
            }
            return ret;
        }

        #endregion

        /// <summary>
        /// Within one transaction, checks whether the cancelled number is still the latest issued
        /// for counter key dCKey. When it is, the number one below it goes out through
        /// ResultOrderNum and the method returns true; in every other case it returns false and
        /// rolls back.
        /// </summary>
        public bool _SetCancelLastOrderNum(string dCKey, int CancelOrderNum, ref int ResultOrderNum)
        {
            bool ret;
            int crntVal;

            ret = false;

            // Zero or negative numbers are never cancelled; the method returns false without
            // opening a transaction.
            if (0 < CancelOrderNum)
            {
                // The transaction must be open before the update below, so that the row it touches
                // stays locked until EndTrans or RBTrans.
                Calc.BeginTrans("_SetCancelLastOrderNum", true);

                try
                {
                    // Writes the marker RowLocking into INPUTUSER of the GENERAL control row for
                    // dCKey to take a write lock on it. When no row is affected, the key has no
                    // control row, so the method rolls back and returns false.
                    if (0 >= Calc.ExeSQL("update " + AppStartup.ContTbl + " Set INPUTUSER=" + Db.MojiIns("RowLocking")
                                     + " where SECTION=" + Db.MojiIns("GENERAL".ToUpper())
                                     + " and CKEY=" + Db.MojiIns(dCKey.ToUpper())))
                    {
                        ((SqlBuilder)Calc).RBTrans("_SetCancelLastOrderNum");
                    }
                    else
                    {
                        // Reads the property of AppStartup.Network named LastNum plus dCKey. For
                        // example, dCKey "OrderRece" reads LastNumOrderRece.
                        crntVal = ConvI(GetPropValByPropName(AppStartup.Network, "LastNum" + dCKey));
                        // Only the latest number can be taken back. When someone else issued a
                        // later number in the meantime, the counter is left alone.
                        if (CancelOrderNum == crntVal)
                        {
                            // キャンセルした伝票番号と一致。
                            --crntVal;
                            // With a current value of 57 and CancelOrderNum 57, ResultOrderNum
                            // becomes 56.
                            ResultOrderNum = crntVal;
                            ret = true;
                        }
                        else
                        {
                            // 他で伝票番号をとっていたため変更しない。
                            ret = false;
                            ((SqlBuilder)Calc).RBTrans("_SetCancelLastOrderNum");
                            return ret;
                        }
                        // Commits only on the matching path; the mismatch path has already rolled
                        // back and returned.
                        Calc.EndTrans("_SetCancelLastOrderNum");
                    }

                }
                catch
                {
                    ((SqlBuilder)Calc).RBTrans("_SetCancelLastOrderNum");
                }
            }

            return ret;
        }

        /// <summary>
        /// Cancels the last number for a kind through a CancelLastOrderOp. The op is given this
        /// instance, the cached AppGlobals counter and the Gotten order string for that kind, and
        /// both values are copied back from the op afterwards.
        /// </summary>
        public bool SetCancelLastOrderNum(int OrdKind, int CancelOrderNum, bool GetDBContValMode)
        {
            // OrderNum and OrderName start at 0 and "" on every call. For each kind that reaches
            // the op, the globals are overwritten with whatever the op leaves in them.
            CancelLastOrderOp op = new CancelLastOrderOp();
            op.Owner = this;
            bool ret = false;
            op.OrderNum = 0;
            op.OrderName = "";
            switch (OrdKind)
            {
                // Each case follows the same pattern: pass in the kind's cached number and name,
                // then store op.OrderNum and op.OrderName back into the same pair.
                case 9:
                    ret = op.CancelLastOrder(OrdKind, CancelOrderNum, AppGlobals.LastNumOrderTuika, GottenOrderTuika, GetDBContValMode);
                    AppGlobals.LastNumOrderTuika = op.OrderNum;
                    GottenOrderTuika = op.OrderName;
                    break;
                case 10:
                    ret = op.CancelLastOrder(OrdKind, CancelOrderNum, AppGlobals.LastNumOrderRece, GottenOrderRece, GetDBContValMode);
                    AppGlobals.LastNumOrderRece = op.OrderNum;
                    GottenOrderRece = op.OrderName;
                    break;
                case 24:
                    if (AppStartup.Opt.Srvc)
                    {
                        ret = op.CancelLastOrder(OrdKind, CancelOrderNum, AppGlobals.LastNumOrderSrvc, GottenOrderSrvc, GetDBContValMode);
                        AppGlobals.LastNumOrderSrvc = op.OrderNum;
                        GottenOrderSrvc = op.OrderName;
                    }
                    break;
                case 25:
                    if (AppStartup.Opt.Srvc)
                    {
                        ret = op.CancelLastOrder(OrdKind, CancelOrderNum, AppGlobals.LastNumOrderNewSrvc, GottenOrderNewSrvc, GetDBContValMode);
                        AppGlobals.LastNumOrderNewSrvc = op.OrderNum;
                        GottenOrderNewSrvc = op.OrderName;
                    }
                    break;
                case 16:
                    ret = op.CancelLastOrder(OrdKind, CancelOrderNum, AppGlobals.LastNumOrderNyuk, GottenOrderNyuk, GetDBContValMode);
                    AppGlobals.LastNumOrderNyuk = op.OrderNum;
                    GottenOrderNyuk = op.OrderName;
                    break;
                case 12:
                    ret = op.CancelLastOrder(OrdKind, CancelOrderNum, AppGlobals.LastNumOrderSonota, GottenOrderSonota, GetDBContValMode);
                    AppGlobals.LastNumOrderSonota = op.OrderNum;
                    GottenOrderSonota = op.OrderName;
                    break;
                case 11:
                    ret = op.CancelLastOrder(OrdKind, CancelOrderNum, AppGlobals.LastNumOrderSonotaJ, GottenOrderSonotaJ, GetDBContValMode);
                    AppGlobals.LastNumOrderSonotaJ = op.OrderNum;
                    GottenOrderSonotaJ = op.OrderName;
                    break;
                case 18:
                    ret = op.CancelLastOrder(OrdKind, CancelOrderNum, AppGlobals.LastNumOrderSeiban, GottenOrderSeiban, GetDBContValMode);
                    AppGlobals.LastNumOrderSeiban = op.OrderNum;
                    GottenOrderSeiban = op.OrderName;
                    break;
                case 30:
                    ret = op.CancelLastOrder(OrdKind, CancelOrderNum, AppGlobals.LastNumOrderSeibanAuto, GottenOrderSeibanAuto, GetDBContValMode);
                    AppGlobals.LastNumOrderSeibanAuto = op.OrderNum;
                    GottenOrderSeibanAuto = op.OrderName;
                    break;
                case 19:
                    ret = op.CancelLastOrder(OrdKind, CancelOrderNum, AppGlobals.LastNumOrderHsFc, GottenOrderHsFc, GetDBContValMode);
                    AppGlobals.LastNumOrderHsFc = op.OrderNum;
                    GottenOrderHsFc = op.OrderName;
                    break;
                case 27:
                    ret = op.CancelLastOrder(OrdKind, CancelOrderNum, AppGlobals.LastNumOrderPay, GottenOrderPay, GetDBContValMode);
                    AppGlobals.LastNumOrderPay = op.OrderNum;
                    GottenOrderPay = op.OrderName;
                    break;
                // Unknown kinds change no cached value and end in AppStartup.Err.Exit.
                default:
                    string MsgBody = MessageTranslator.TransMsg(19846) + "\r\n" + MessageTranslator.TransMsg(19853);
                    AppStartup.Err.Exit(MsgBody);
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Used when an entry is closed by cancel. It takes back the order number of a new, unsaved
        /// record that has no branch number yet, so that the number can be reused.
        /// </summary>
        public bool SetCancelLastOrderforBeforeCancelClose(int OrdKind, DataRowEditor DataSet, bool GetDBContValMode, bool BUNAri)
        {

            bool ret = false;
            // Only rows in the Added state whose branch field, found through OrdKindToEdaField, is
            // 0 qualify. Edited or deleted rows keep their number.
            if (DataSet.DbState == DataRowState.Added && DataSet.GetInt(OrdKindToEdaField(OrdKind)) == 0)
            {
                // When BUNAri is set, the number is released only while Portion is below
                // AppStartup.Network.AkaDefBun.
                if (BUNAri)
                {
                    if (DataSet.Portion < AppStartup.Network.AkaDefBun)
                    {
                        SetCancelLastOrder(OrdKind, DataSet.GetStr(OrdKindToOrderField(OrdKind)), GetDBContValMode);
                    }
                }
                else
                {
                    SetCancelLastOrder(OrdKind, DataSet.GetStr(OrdKindToOrderField(OrdKind)), GetDBContValMode);
                }
            }
            return ret;
        }

        /// <summary>
        /// Like GetLastOrderNum, but OrderLength counts only the digits after HeadOrder. The table
        /// is not checked first, and there is no catch, so errors from Db.GetInt reach the caller.
        /// </summary>
        public int GetLastCodeNum(string Tbl, string Fld, string HeadOrder, int OrderLength)
        {
            // A non-positive digit count returns 0 without querying.
            if (OrderLength <= 0)
            {
                return 0;
            }
            string Mojiallgetsusetti = "";
            string zzSQL = "";
            int MAI;
            string Kazu = "";
            switch (Db.DBType)
            {
                // One [0-9] class is added per digit, for example head "C" with 4 digits gives
                // 'C[0-9][0-9][0-9][0-9]'.
                case TDBType.MSSQLType:
                    for (int MAI2 = 1; MAI2 <= OrderLength; MAI2++)
                    {
                        Kazu = Kazu + "[0-9]";
                    }
                    Mojiallgetsusetti = Fld + " like " + Db.MojiIns(HeadOrder + Kazu);
                    break;
                case TDBType.OracleType:
                case TDBType.PostgreSQLType:
                case TDBType.DB2Type:
                    // Builds OrderLength - 1 single-character wildcards to follow the first digit,
                    // so each term matches an exact length.
                    for (MAI = 1; MAI < OrderLength; MAI++)
                    {
                        Kazu = Kazu + "_";
                    }
                    // With head "C" and 4 digits the terms run from 'C0___' to 'C9___'.
                    for (MAI = 0; MAI <= 9; MAI++)
                    {
                        Mojiallgetsusetti = Db.PlusOr(Mojiallgetsusetti) + "(" + Fld + " like" + Db.MojiIns(HeadOrder + MAI.ToString() + Kazu) + ")";
                    }
                    // When at least one wildcard exists, a second set of ten terms is added with
                    // one wildcard before the head and one fewer after it, for example '_C0__'.
                    // This matches values of the same total length where the head starts at the
                    // second character.
                    if (TextExtensions.isNotNull(Kazu))
                    {
                        Kazu = TextExtensions.Substr(Kazu, 0, Kazu.Length - 1);
                        for (MAI = 0; MAI <= 9; MAI++)
                        {
                            Mojiallgetsusetti = Db.PlusOr(Mojiallgetsusetti) + "(" + Fld + " like" + Db.MojiIns("_" + HeadOrder + MAI.ToString() + Kazu) + ")";
                        }
                    }
                    break;
            }
            // Same CASE query as in GetLastOrderNum: 0 for the Db.IsNull branch, otherwise the
            // highest integer read from position HeadOrder.Length + 1.
            zzSQL = "Select " + Db.SQL.Case("Case ",
                new List<string>() { "When " + Db.IsNull("Max(" + Fld + ")", false) + " then 0" }
                , "Else Max(" + Db.SQL.StrToInt(Db.SQL.Substr(Fld, HeadOrder.Length + 1, OrderLength)) + ") End") + " as MAXNUM from " + Tbl +
                        " where " + Mojiallgetsusetti;
            return Db.GetInt(zzSQL);

        }

        /// <summary>
        /// Raises the cached counter in PP_LastNum to CrntTblMaxNum when the stored counter is
        /// lower, under the control-entry lock with retries. A stored value at or above the table
        /// maximum is left as it is.
        /// </summary>
        public void ResetCrntOrder(ConfigItem PP_LastNum, int CrntTblMaxNum)
        {
            string dSection = "GENERAL";
            string dEntry = "";
            string ddCKey = "NONE";
            AppGlobals.AttribType ddatr = AppGlobals.AttribType.pub;
            int MAX_RETRY_COUNT = AppGlobals.LockMaxRetryCount;
            int NowrLockLocalWaitMSec = 0;

            // Makes up to LockMaxRetryCount + 1 attempts. With a retry count of 3 there are four
            // attempts and three sleeps.
            for (int retryCount = 0; retryCount <= MAX_RETRY_COUNT; retryCount++)
            {
                // The first attempt uses the first-try lock timeout and does not wait. Later
                // attempts first sleep LockLocalWaitMSec and then use the retry timeout.
                if (retryCount == 0)
                {
                    NowrLockLocalWaitMSec = AppGlobals.LockQueryLockTimeoutFirstMSec;
                }
                else
                {
                    Thread.Sleep(AppGlobals.LockLocalWaitMSec);
                    NowrLockLocalWaitMSec = AppGlobals.LockQueryLockTimeoutWaitMSec;
                }

                try
                {
                    // BeginTrans must come before SetLockTimeOut and the write, so that the lock
                    // they take is held until EndTrans or RBTrans.
                    Calc.BeginTrans("GetNextOrder");
                    ConfigItem PP_LastNum2 = PP_LastNum;
                    dEntry = PP_LastNum2.Entry;
                    Calc.SetLockTimeOut(NowrLockLocalWaitMSec, "ALL", dSection, dEntry, ddCKey, ddatr);
                    // Writes the value returned by SetUserID into the counter's own entry. This
                    // takes the write lock before the value is read, so two clients cannot read
                    // the same counter at once.
                    Calc.SetStr(PP_LastNum2.SetUserID(PP_LastNum2.Attribute), PP_LastNum2.Section, PP_LastNum2.Entry, PP_LastNum2.CKey, ""
                        , PP_LastNum2.Attribute);
                    // For example, a stored value of 40 with a table maximum of 52 sets IntVal to
                    // 52.
                    if (Calc.GetInt(PP_LastNum2.Section, PP_LastNum2.Entry, PP_LastNum2.CKey, 0, PP_LastNum2.Attribute) < CrntTblMaxNum)
                    {
                        //正常なんだが、カウンタを信用できないので、実値就行番号を採用する
                        PP_LastNum.IntVal = CrntTblMaxNum;
                    }
                    // A successful commit leaves the loop.
                    Calc.EndTrans("GetNextOrder");
                    break;
                }
                catch (Exception e)
                {
                    ((SqlBuilder)Calc).RBTrans("GetNextOrder");
                    // The last failed attempt reports through InCatch. Earlier ones drop the
                    // newest error-list entry and try again after the rollback.
                    if (retryCount == MAX_RETRY_COUNT)
                    {
                        AppStartup.Err.InCatch(e);
                    }
                    else
                    {
                        AppStartup.Err.ErrList.RemoveAt(AppStartup.Err.ErrList.Count - 1);
                    }
                }
            }
        }

        /// <summary>
        /// Brings PP_LastNum up to an order number used elsewhere. The counter is read under the
        /// same lock-and-retry scheme and then compared with OrderNum.
        /// </summary>
        public void SetLastNumOrderByCompare(ConfigItem PP_LastNum, bool GetDBContValMode, int OrderNum)
        {
            int nextVal = 0;
            string dSection = "GENERAL";
            string dEntry = "";
            string ddCKey = "NONE";
            AppGlobals.AttribType ddatr = AppGlobals.AttribType.pub;
            int MAX_RETRY_COUNT = AppGlobals.LockMaxRetryCount;
            int NowrLockLocalWaitMSec = 0;

            for (int retryCount = 0; retryCount <= MAX_RETRY_COUNT; retryCount++)
            {
                if (retryCount == 0)
                {
                    NowrLockLocalWaitMSec = AppGlobals.LockQueryLockTimeoutFirstMSec;
                }
                else
                {
                    Thread.Sleep(AppGlobals.LockLocalWaitMSec);
                    NowrLockLocalWaitMSec = AppGlobals.LockQueryLockTimeoutWaitMSec;
                }

                try
                {
                    Calc.BeginTrans("SetLastNumOrderByCompare");
                    ConfigItem PP_LastNum2 = PP_LastNum;
                    dEntry = PP_LastNum2.Entry;
                    Calc.SetLockTimeOut(NowrLockLocalWaitMSec, "ALL", dSection, dEntry, ddCKey, ddatr);
                    Calc.SetStr(PP_LastNum2.SetUserID(PP_LastNum2.Attribute), PP_LastNum2.Section, PP_LastNum2.Entry, PP_LastNum2.CKey, ""
                        , PP_LastNum2.Attribute);
                    // In DB mode the stored value is compared with OrderNum; otherwise the cached
                    // IntVal is used, so the result is the larger of IntVal and OrderNum.
                    if (GetDBContValMode)
                    {
                        nextVal = Calc.GetInt(PP_LastNum2.Section, PP_LastNum2.Entry, PP_LastNum2.CKey, 0, PP_LastNum2.Attribute);
                    }
                    else
                    {
                        nextVal = PP_LastNum.IntVal;
                    }
                    // 外部でコードを利用され、キャッシュ値が嘘になるケースが多い
                    if (nextVal < OrderNum)
                    {
                        // For example, a stored 50 with OrderNum 57 sets IntVal to 57.
                        PP_LastNum.IntVal = OrderNum;
                    }
                    else if (PP_LastNum.IntVal < nextVal)
                    {
                        // For example, a stored 60 with a cached 55 and OrderNum 57 sets IntVal to
                        // 60.
                        PP_LastNum.IntVal = nextVal;
                    }

                    Calc.EndTrans("SetLastNumOrderByCompare");
                    break;
                }
                catch (Exception e)
                {
                    ((SqlBuilder)Calc).RBTrans("SetLastNumOrderByCompare");
                    if (retryCount == MAX_RETRY_COUNT)
                    {
                        AppStartup.Err.InCatch(e);
                    }
                    else
                    {
                        AppStartup.Err.ErrList.RemoveAt(AppStartup.Err.ErrList.Count - 1);
                    }
                }
            }
        }

        /// <summary>
        /// Takes the next counter value for PP_LastNum, writes it back to IntVal, and returns it.
        /// It uses the same transaction, lock timeout and retry loop as ResetCrntOrder.
        /// </summary>
        public int GetNextOrder(ConfigItem PP_LastNum, bool GetDBContValMode)
        {
            int ret = -1;
            string dSection = "GENERAL";
            string dEntry = "";
            string ddCKey = "NONE";
            AppGlobals.AttribType ddatr = AppGlobals.AttribType.pub;
            int MAX_RETRY_COUNT = AppGlobals.LockMaxRetryCount;
            int NowrLockLocalWaitMSec = 0;

            for (int retryCount = 0; retryCount <= MAX_RETRY_COUNT; retryCount++)
            {
                if (retryCount == 0)
                {
                    NowrLockLocalWaitMSec = AppGlobals.LockQueryLockTimeoutFirstMSec;
                }
                else
                {
                    Thread.Sleep(AppGlobals.LockLocalWaitMSec);
                    NowrLockLocalWaitMSec = AppGlobals.LockQueryLockTimeoutWaitMSec;
                }

                try
                {
                    Calc.BeginTrans("GetNextOrder");
                    ConfigItem PP_LastNum2 = PP_LastNum;
                    dEntry = PP_LastNum2.Entry;
                    Calc.SetLockTimeOut(NowrLockLocalWaitMSec, "ALL", dSection, dEntry, ddCKey, ddatr);
                    Calc.SetStr(PP_LastNum2.SetUserID(PP_LastNum2.Attribute), PP_LastNum2.Section, PP_LastNum2.Entry, PP_LastNum2.CKey, ""
                        , PP_LastNum2.Attribute);
                    // DB mode adds 1 to the stored counter that was read under the lock, so it
                    // stays in step with other clients. Otherwise it adds 1 to the cached IntVal.
                    if (GetDBContValMode)
                    {
                        ret = Calc.GetInt(PP_LastNum2.Section, PP_LastNum2.Entry, PP_LastNum2.CKey, 0, PP_LastNum2.Attribute) + 1;
                    }
                    else
                    {
                        ret = PP_LastNum.IntVal + 1;
                    }

                    // Storing the new value before EndTrans makes the number reserved once the
                    // commit succeeds. A stored 99 gives 100, and both ret and IntVal become 100.
                    PP_LastNum.IntVal = ret;

                    Calc.EndTrans("GetNextOrder");
                    // Returns straight from inside the loop after a successful commit.
                    return ret;
                }
                catch (Exception e)
                {
                    ((SqlBuilder)Calc).RBTrans("GetNextOrder");
                    if (retryCount == MAX_RETRY_COUNT)
                    {
                        AppStartup.Err.InCatch(e);
                    }
                    else
                    {
                        AppStartup.Err.ErrList.RemoveAt(AppStartup.Err.ErrList.Count - 1);
                    }
                }
            }
            // Reached only when no attempt committed; ret keeps -1 unless a failing attempt had
            // already computed it.
            return ret;
        }

        /// <summary>
        /// Builds the next order string for a head. It advances the counter, works out and caches
        /// the digit count through dLengthNum, and passes both to MakeOrder.
        /// </summary>
        public string SetOrder(string dHeadOrder, int NNLengthOrder,
                            ref int dLengthNum, ConfigItem PP_LastNum, ref int dLastNumOrder, bool GetDBContValMode)
        {
            // DB mode, or a negative cached last number, goes through GetNextOrder and the locked
            // counter. Otherwise the local ref counter is increased by one.
            if (GetDBContValMode || dLastNumOrder < 0)
            {
                dLastNumOrder = GetNextOrder(PP_LastNum, GetDBContValMode);
            }
            else
            {
                // For example, a cached 14 gives 15 without touching the database.
                dLastNumOrder = dLastNumOrder + 1;
            }
            // A non-positive dLengthNum is filled in once from total length minus head length and
            // written back to the caller. For example, head "R" with length 8 gives 7.
            if (dLengthNum <= 0)
            {
                dLengthNum = NNLengthOrder - dHeadOrder.Length;
                // The counter has already moved by this point. A head with no room for digits only
                // shows a message, and "" is returned in place of an order.
                if (dLengthNum <= 0)
                {
                    MsgS(MessageTranslator.TransMsg(2443) + "\r\n" + dHeadOrder + ":" + Kakko(dLengthNum));
                    return "";
                }
            }
            // MakeOrder receives dLastNumOrder by ref, so it may change the caller's counter as
            // well.
            return MakeOrder(ref dLastNumOrder, dHeadOrder, dLengthNum);
        }
    }
}
