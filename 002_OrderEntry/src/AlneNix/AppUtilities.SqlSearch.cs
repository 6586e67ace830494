/*
 * Produces order numbers for each order kind and, when an entered order already exists, offers a
 * replacement order, branch and sub-branch. It also inserts SeikTbl rows for items that lack one,
 * moving calendar points forward by counted days, and appends period date filters to SQL WHERE
 * text. It checks field values for disallowed characters and wraps common string and number
 * operations. The largest part finds words in SQL text: SQLSearchPos normalises case and options,
 * then _SQLSearchPos picks a plain, word, subquery-skipping or bracket-skipping search, all built
 * on SQLWordPos and PosFromStartPos. The array, list, cut and replace helpers call SQLSearchPos in
 * loops, while order-number state lives in the static GottenOrder* fields and the AppGlobals
 * counters that GetSetLastOrder updates through SetOrder.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;

namespace AlneNix
{
    public partial class AppUtilities
    {
        /// <summary>
        /// Static, so one set is shared by every AppUtilities instance; GetSetLastOrder writes the
        /// string it just produced into these, and both seiban kinds write GottenOrderSeiban.
        /// </summary>
        public static string GottenOrderRece;
        public static string GottenOrderSrvc;
        public static string GottenOrderNewSrvc;
        public static string GottenOrderNyuk;
        public static string GottenOrderSonota;
        public static string GottenOrderSonotaJ;
        public static string GottenOrderHsFc;
        public static string GottenOrderTuika;
        public static string GottenOrderHaiso;
        public static string GottenOrderDelv;
        public static string GottenOrderSonotaH;
        public static string GottenOrderSeiban;
        public static string GottenOrderIdou;
        public static string GottenOrderPay;
        public static string GottenOrderSky;
        public static string GottenOrderSPick;
        /// <summary>
        /// Maps a numeric order-kind code to its Settings head prefix, its length setting and its
        /// AppGlobals length and last-number globals, then lets SetOrder build the string. The
        /// result is returned and also cached in a static field. Returns "" when a service kind is
        /// requested with the service option off, since temp is never assigned in that case.
        /// </summary>
        public string GetSetLastOrder(int OrdKind, bool GetDBContValMode = true)
        {
            string temp = "";
            switch (OrdKind)
            {
                case 9/*cTuika*/:
                    // The AppGlobals length and last-number globals go in by ref, so SetOrder can
                    // update them in place; the pipeline's last number goes in by value as
                    // read-only input. GetDBContValMode is passed through unchanged.
                    temp = SetOrder(Settings.HeadOrderTuika,
                        Settings.LengthOrder, ref AppGlobals.LengthNumTuika,
                        AppStartup.Pipeline.LastNumOrderTuika, ref AppGlobals.LastNumOrderTuika,
                        GetDBContValMode);
                    GottenOrderTuika = temp;
                    break;
                case 22/*cHaiso*/:
                    temp = SetOrder(Settings.HeadOrderHaiso,
                        Settings.LengthOrder, ref AppGlobals.LengthNumHaiso,
                        AppStartup.Pipeline.LastNumOrderHaiso, ref AppGlobals.LastNumOrderHaiso,
                        GetDBContValMode);
                    GottenOrderHaiso = temp;
                    break;
                case 26/*cDelv*/:
                    temp = SetOrder(Settings.HeadOrderDelv,
                        Settings.LengthOrder, ref AppGlobals.LengthNumDelv,
                        AppStartup.Pipeline.LastNumOrderDelv, ref AppGlobals.LastNumOrderDelv,
                        GetDBContValMode);
                    GottenOrderDelv = temp;
                    break;
                case 10/*cRece*/:
                    temp = SetOrder(Settings.HeadOrderRece,
                        Settings.LengthOrder, ref AppGlobals.LengthNumRece,
                        AppStartup.Pipeline.LastNumOrderRece, ref AppGlobals.LastNumOrderRece,
                        GetDBContValMode);
                    GottenOrderRece = temp;
                    break;
                case 24/*cSrvc*/:
                    // Both service kinds (24 and 25) are produced only when AppStartup.Opt.Srvc is
                    // on; otherwise the static field keeps its old value.
                    if (AppStartup.Opt.Srvc)
                    {
                        temp = SetOrder(Settings.HeadOrderSrvc,
                            Settings.LengthOrder, ref AppGlobals.LengthNumSrvc,
                            AppStartup.Pipeline.LastNumOrderSrvc, ref AppGlobals.LastNumOrderSrvc,
                            GetDBContValMode);
                        GottenOrderSrvc = temp;
                    }
                    break;
                case 25/*cNewSrvc*/:
                    if (AppStartup.Opt.Srvc)
                    {
                        temp = SetOrder(Settings.HeadOrderNewSrvc,
                            Settings.LengthOrder, ref AppGlobals.LengthNumNewSrvc,
                            AppStartup.Pipeline.LastNumOrderNewSrvc, ref AppGlobals.LastNumOrderNewSrvc,
                            GetDBContValMode);
                        GottenOrderNewSrvc = temp;
                    }
                    break;
                case 16/*cNyuk*/:
                    temp = SetOrder(Settings.HeadOrderNyuk,
                        Settings.LengthOrder, ref AppGlobals.LengthNumNyuk,
                        AppStartup.Pipeline.LastNumOrderNyuk, ref AppGlobals.LastNumOrderNyuk,
                        GetDBContValMode);
                    GottenOrderNyuk = temp;
                    break;
                case 12/*cSonota*/:
                    temp = SetOrder(Settings.HeadOrderSonota,
                        Settings.LengthOrder, ref AppGlobals.LengthNumSonota,
                        AppStartup.Pipeline.LastNumOrderSonota, ref AppGlobals.LastNumOrderSonota,
                        GetDBContValMode);
                    GottenOrderSonota = temp;
                    break;
                case 11/*cSonotaJ*/:
                    temp = SetOrder(Settings.HeadOrderSonotaJ,
                        Settings.LengthOrder, ref AppGlobals.LengthNumSonotaJ,
                        AppStartup.Pipeline.LastNumOrderSonotaJ, ref AppGlobals.LastNumOrderSonotaJ,
                        GetDBContValMode);
                    GottenOrderSonotaJ = temp;
                    break;
                case 19/*cHsFc*/:
                    temp = SetOrder(Settings.HeadOrderHsFc,
                        Settings.LengthOrder, ref AppGlobals.LengthNumHsFc,
                        AppStartup.Pipeline.LastNumOrderHsFc, ref AppGlobals.LastNumOrderHsFc,
                        GetDBContValMode);
                    GottenOrderHsFc = temp;
                    break;
                case 14/*cSonotaH*/:
                    temp = SetOrder(Settings.HeadOrderSonotaH,
                        Settings.LengthOrder, ref AppGlobals.LengthNumSonotaH,
                        AppStartup.Pipeline.LastNumOrderSonotaH, ref AppGlobals.LastNumOrderSonotaH,
                        GetDBContValMode);
                    GottenOrderSonotaH = temp;
                    break;
                case 18/*cSeiban*/:
                    // The seiban kinds use Settings.LengthOrderSeiban, while every other kind uses
                    // Settings.LengthOrder.
                    temp = SetOrder(Settings.HeadOrderSeiban,
                        Settings.LengthOrderSeiban, ref AppGlobals.LengthNumSeiban,
                        AppStartup.Pipeline.LastNumOrderSeiban, ref AppGlobals.LastNumOrderSeiban,
                        GetDBContValMode);
                    GottenOrderSeiban = temp;
                    break;
                case 30/*cSeibanAuto*/:
                    // The automatic seiban kind has its own head prefix and counters but caches
                    // into GottenOrderSeiban, so that field holds whichever seiban kind ran last.
                    temp = SetOrder(Settings.HeadOrderSeibanAuto,
                        Settings.LengthOrderSeiban, ref AppGlobals.LengthNumSeibanAuto,
                        AppStartup.Pipeline.LastNumOrderSeibanAuto, ref AppGlobals.LastNumOrderSeibanAuto,
                        GetDBContValMode);
                    GottenOrderSeiban = temp;
                    break;
                case 15/*cIdou*/:
                    temp = SetOrder(Settings.HeadOrderIdou,
                        Settings.LengthOrder, ref AppGlobals.LengthNumIdou,
                        AppStartup.Pipeline.LastNumOrderIdou, ref AppGlobals.LastNumOrderIdou,
                        GetDBContValMode);
                    GottenOrderIdou = temp;
                    break;
                case 17/*cPick*/:
                    temp = SetOrder(Settings.HeadOrderPick,
                        Settings.LengthOrder, ref AppGlobals.LengthNumPick,
                        AppStartup.Pipeline.LastNumOrderPick, ref AppGlobals.LastNumOrderPick,
                        GetDBContValMode);
                    GottenOrderIdou = temp;
                    break;
                case 21/*cZaikAct*/:
                    temp = SetOrder(Settings.HeadOrderZaikAct,
                        Settings.LengthOrder, ref AppGlobals.LengthNumZaikAct,
                        AppStartup.Pipeline.LastNumOrderZaikAct, ref AppGlobals.LastNumOrderZaikAct,
                        GetDBContValMode);
                    GottenOrderIdou = temp;
                    break;
                case 27/*cPay*/:
                    temp = SetOrder(Settings.HeadOrderPay,
                        Settings.LengthOrder, ref AppGlobals.LengthNumPay,
                        AppStartup.Pipeline.LastNumOrderPay, ref AppGlobals.LastNumOrderPay,
                        GetDBContValMode);
                    GottenOrderPay = temp;
                    break;
                case 28/*cSky*/:
                    temp = SetOrder(Settings.HeadOrderSky,
                        Settings.LengthOrder, ref AppGlobals.LengthNumSky,
                        AppStartup.Pipeline.LastNumOrderSky, ref AppGlobals.LastNumOrderSky,
                        GetDBContValMode);
                    GottenOrderSky = temp;
                    break;
                case 29/*cSPick*/:
                    temp = SetOrder(Settings.HeadOrderSPick,
                        Settings.LengthOrder, ref AppGlobals.LengthNumSPick,
                        AppStartup.Pipeline.LastNumOrderSPick, ref AppGlobals.LastNumOrderSPick,
                        GetDBContValMode);
                    GottenOrderSPick = temp;
                    break;
                default:
                    // An unknown kind builds a two-line translated message and hands it to
                    // Err.Exit; if that call returns, the method returns "".
                    string ErrStr = MessageTranslator.TransMsg(19846) +
                    "\r\n" + MessageTranslator.TransMsg(19852);
                    AppStartup.Err.Exit(ErrStr);
                    break;
            }
            return temp;
        }


        /// <summary>
        /// Returns true when the entered order can be used as is or the user accepts replacement
        /// numbers, and false otherwise. InputOrder, InputEda and InputBun are overwritten only on
        /// acceptance. The renumbering step chooses order, branch or sub-branch according to the
        /// GetMax flags and the captions.
        /// </summary>
        public bool CheckDuplicatedOrderAndSet(int OrderKind, ref string InputOrder, ref int InputEda, ref int InputBun,
        bool GetDBContValMode, bool IsDuplicaedThenFalse, //オーダー重複の場合 falseを返す
        bool GetMaxOrder, bool GetMaxEda, bool GetMaxBun, string OrderCaption,
        string EdaCaption, string BunCaption, string SetNewOrderMsgStr, string CouldNotGetLastOrderMsgStr)
        {
            var ro = false;
            // A non-duplicate returns true at once. A duplicate returns false only when
            // IsDuplicaedThenFalse is set; otherwise it continues so that replacement numbers can
            // be offered.
            if (IsDuplicatedOrder(OrderKind, InputOrder, InputEda, InputBun, -999))
            {
                if (IsDuplicaedThenFalse)
                {
                    return false;
                }
            }
            else
            {
                return true;
            }
            int NumRece;
            string tmpRece = InputOrder;
            int NewEda = InputEda;
            int NewBun = InputBun;

            // With no renumbering flag set, the order number itself is renumbered.
            if (!GetMaxOrder && !GetMaxEda && !GetMaxBun)
            {
                GetMaxOrder = true;
            }
            if (GetMaxOrder)
            {
                // Only an order that OrderToOrderNum accepts as numeric for this kind gets a fresh
                // order from GetTableLastOrder. If that fetch fails, the caller's message is shown
                // and the refs are left untouched.
                if (OrderToOrderNum(OrderKind, InputOrder, out NumRece))
                {
                    if (!GetTableLastOrder(OrderKind, out tmpRece, GetDBContValMode))
                    {
                        MsgS(CouldNotGetLastOrderMsgStr);
                        ro = false;
                        return ro;
                    }
                }
                else
                {
                    // An order that is not numeric cannot be renumbered, so the branch is
                    // renumbered instead, unless the caller already asked for branch or
                    // sub-branch.
                    if (!GetMaxEda && !GetMaxBun)
                    {
                        GetMaxEda = true;
                    }
                }
            }
            // Each step runs only when its caption is given: EdaCaption for the branch, BunCaption
            // for the sub-branch.
            if (GetMaxEda && TextExtensions.isNotNull(EdaCaption))
            {
                // tmpRece is either the fresh order or the unchanged input order, so the branch is
                // the next free one under whichever order will be used.
                NewEda = GetMaxEdaPlusOne(OrderKind, tmpRece);
            }
            if (GetMaxBun && TextExtensions.isNotNull(BunCaption))
            {
                // Uses NewEda, so the sub-branch is computed under the possibly new branch and not
                // the one the user typed.
                NewBun = Db.GetMaxBunRAct1(tmpRece, NewEda);
            }

            // Nothing is written back until the user confirms SetNewOrderMsgStr.
            if (MsgDlg(SetNewOrderMsgStr))
            {
                InputOrder = tmpRece;
                InputEda = NewEda;
                InputBun = NewBun;
                ro = true;
            }
            else
            {
                // On refusal, tmpRece is passed to SetCancelLastOrder with the same
                // GetDBContValMode used to obtain it. The caller's refs keep their original
                // values.
                SetCancelLastOrder(OrderKind, tmpRece, GetDBContValMode);
                ro = false;
                return ro;
            }
            return ro;
        }


        /// <summary>
        /// Inserts one SeikTbl row (SKubu 0) for each item matching WhereStr that has no SKubu 0
        /// row for the same CODE and BUMO yet. Each row's two points come from AdjustCalePoint.
        /// count is a running total: it is increased once per inserted row and never reset, so the
        /// caller must start it.
        /// </summary>
        public void MakeSeikRecord(string WhereStr,
             ref int count)
        {
            ItemTable wBUQr; SeikTable wSeikTable;
            TSeikRc wSeikRec;
            int caleN;
            bool done;
            wSeikRec = new TSeikRc(0);
            wBUQr = new ItemTable();
            wSeikTable = new SeikTable();
            // The start calendar point for today's date is worked out once and shared by every
            // row; the done flag is not used.
            caleN = CaleFindStart(AppGlobals.Today19S, -1, out done);
            wSeikTable.Open();
            // The joins keep only items that have a HEAD row and a SECT row for their BUMO. The
            // NOT EXISTS excludes items already carrying an SKUBU 0 row, which is what stops the
            // insert from duplicating.
            if (wBUQr.GetSQL("Select i.CODE,i.BUMO,i.BUNR,FIXLEVEL,KAKU,DKAKU,CALEN" +
               " from " + AppStartup.ItemTbl + " i," + AppStartup.HeadTbl + " h," + AppStartup.SectTbl + " s" +
               " where " + WhereStr +
               " and i.CODE=h.CODE" +
               " and i.BUMO=s.BUMO" +
               " and(not Exists(select CODE from " + AppStartup.SeikTbl + " where (CODE=i.CODE)" +
               "and(SKUBU=0)and(BUMO=i.BUMO)))"))
            {
                // The do/while processes the row the cursor is on after a successful GetSQL, then
                // moves on while Next() returns true.
                do
                {
                    wSeikRec.Code = wBUQr.Code;
                    wSeikRec.Bumo = wBUQr.Bumo;
                    wSeikRec.SKubu = 0;
                    // A calendar number above Settings.CaleCnt is reported and replaced by 1, so
                    // AdjustCalePoint reads calendar row 1 for this item.
                    if (wBUQr.CaleN > Settings.CaleCnt)
                    {
                        string Msg = MessageTranslator.TransMsg(44122) + "\r\n" +
                            MessageTranslator.TransMsg(1916) + "=" + wSeikRec.Bumo + "\r\n" +
                            MessageTranslator.TransMsg(44019) + "=" + wBUQr.CaleN.ToString() + "\r\n" +
                            MessageTranslator.TransMsg(27998) + "=" + Settings.CaleCnt.ToString();
                        MsgS(Msg);
                        wBUQr.CaleN = 1;
                    }
                    // One is subtracted because the start point already counts as a day. For
                    // example, a value of 3 gives kfm 2, which moves the point two counted days
                    // past the start.
                    wSeikRec.SKaku = AdjustCalePoint(caleN, wBUQr.Rounding - decimal.One, wBUQr.CaleN);
                    wSeikRec.SDKaku = AdjustCalePoint(caleN, wBUQr.DisplayRounding - decimal.One, wBUQr.CaleN);
                    wSeikTable.Insert(wSeikRec);
                    count = count + 1;
                } while (wBUQr.Next());
            }
            // Both objects are freed whether or not the query returned rows.
            wBUQr.Free();
            wSeikTable.Free();
        }
        /// <summary>
        /// Moves calendar point kfl forward until kfm counted days are used up in calendar row kfn,
        /// then maps the result back and clamps it to 1..AppGlobals.Maxb. For example, with kfm 1.5
        /// the loop needs two counted steps (1.5 to 0.5 to -0.5). A zero or negative kfm leaves the
        /// point only converted there and back.
        /// </summary>
        private int AdjustCalePoint(int kfl, decimal kfm, int kfn)
        {
            kfl = CalePointChange(kfl, 1);
            // The walk stops at AppGlobals.LDateCalePoint even if days remain to be counted, so
            // the result can fall short of kfm days.
            while ((kfm > 0.0m) && (kfl+1 <= AppGlobals.LDateCalePoint))
            {
                kfl++;
                // A day counts when IncHolidayKaku is set or its KadouJikan is above zero.
                // Non-counted days still move the point, so with kfm 1 and a zero-time day next,
                // the point moves two places.
                if (Settings.IncHolidayKaku || KadouJikan(WideCaleTableOne[kfn,kfl]) > decimal.Zero)
                {
                    kfm--;
                }
            }
            kfl = CalePointChange(kfl, -1);
            // The converted point is clamped into 1..AppGlobals.Maxb.
            if (kfl < 1)
            {
                kfl = 1;
            }
            else if (AppGlobals.Maxb < kfl)
            {
                kfl = AppGlobals.Maxb;
            }
            return kfl;
        }

        /// <summary>
        /// Appends a closing-period date condition to WhereStr through Db.PlusAnd. Tougetu takes
        /// priority over Zengetu, and with neither flag set WhereStr is returned unchanged. Betu is
        /// concatenated directly in front of each column name, so it serves as a table prefix.
        /// </summary>
        public string KakeSim(bool Tougetu, bool Zengetu,
            bool IamKai, string Betu,
            string WhereStr)
        {
            if (Tougetu)
            {
                if (IamKai)
                {
                    // When IamKai is set and Betu is non-empty, rows also qualify through KDATE in
                    // the same period; with Betu empty, only the FDATE part is added.
                    WhereStr = Db.PlusAnd(WhereStr) + "(" + Betu + "FDATE>" +
                        Db.MojiIns(AppGlobals.Shime) + "and(" + Betu + "FDATE<=" +
                        Db.MojiIns(AppGlobals.NextShime) + ")";
                    if (TextExtensions.isNotNull(Betu))
                    {
                        WhereStr = WhereStr + " or (" + Betu + "KDATE>" +
                            Db.MojiIns(AppGlobals.Shime) + ")and(" + Betu + "KDATE<=" +
                            Db.MojiIns(AppGlobals.NextShime) + "))";
                    }
                }
                else
                {
                    // The range is open at the start and closed at the end: FDATE greater than
                    // Shime and at most NextShime, so a row dated exactly at Shime belongs to the
                    // previous period.
                    WhereStr = Db.PlusAnd(WhereStr) + "((" + Betu + "FDATE>" +
                            Db.MojiIns(AppGlobals.Shime) + ")and(" + Betu + "FDATE<=" +
                            Db.MojiIns(AppGlobals.NextShime) + "))";
                }
            }
            else if (Zengetu)
            {
                // The previous period runs from Zenkaishime (exclusive) to Shime (inclusive).
                if (IamKai)
                {
                    WhereStr = Db.PlusAnd(WhereStr) + "(" + Betu + "FDATE>" +
                        Db.MojiIns(AppGlobals.Zenkaishime) + "and(" + Betu + "FDATE<=" +
                        Db.MojiIns(AppGlobals.Shime) + ")";
                    if (TextExtensions.isNotNull(Betu))
                    {
                        WhereStr = WhereStr + " or (" + Betu + "KDATE>" +
                            Db.MojiIns(AppGlobals.Zenkaishime) + ")and(" + Betu + "KDATE<=" +
                            Db.MojiIns(AppGlobals.Shime) + "))";
                    }
                }
                else
                {
                    WhereStr = Db.PlusAnd(WhereStr) + "((" + Betu + "FDATE>" +
                    Db.MojiIns(AppGlobals.Zenkaishime) + ")and(" + Betu + "FDATE<=" +
                    Db.MojiIns(AppGlobals.Shime) + "))";
                }
            }
            return WhereStr;
        }
        /// <summary>
        /// Works like KakeSim but on PDATE only, with no KDATE alternative.
        /// </summary>
        public string PayNyukSim(bool Tougetu, bool Zengetu, string Betu,
            string WhereStr)
        {
            if (Tougetu)
            {
                WhereStr = Db.PlusAnd(WhereStr) + "((" + Betu + "PDATE>" +
                        Db.MojiIns(AppGlobals.Shime) + ")and(" + Betu + "PDATE<=" +
                        Db.MojiIns(AppGlobals.NextShime) + "))";
                }
            else if (Zengetu)
            {
                WhereStr = Db.PlusAnd(WhereStr) + "((" + Betu + "PDATE>" +
                Db.MojiIns(AppGlobals.Zenkaishime) + ")and(" + Betu + "PDATE<=" +
                Db.MojiIns(AppGlobals.Shime) + "))";
            }
            return WhereStr;
        }
        /// <summary>
        /// Returns false and fills ErrStr with a translated message naming the field and value;
        /// ErrStr is untouched on success. NOTE, USERNOTE and TEXTVAL skip both checks.
        /// </summary>
        public bool ValChk(String fld, String val, ref String ErrStr)
        {
            List<char> us = AppStartup.Network.ExceptionalChar.ToList<char>();
            if (TextExtensions.NotIn(fld, new string[] {
                "NOTE", "USERNOTE", "TEXTVAL"
            }))
            {
                // The first value character found in Network.ExceptionalChar rejects the value;
                // the message lists Settings.ExceptionalChar for the user.
                foreach (char c in us)
                {
                    if (val.Contains(c))
                    {
                        ErrStr = MessageTranslator.TransMsg(37534) + Environment.NewLine
                               + MessageTranslator.TransMsg(38577) + fld + "  " + MessageTranslator.TransMsg(38578) + val + Environment.NewLine
                               + Environment.NewLine
                               + MessageTranslator.TransMsg(37535) + Environment.NewLine + "「" + AppStartup.Pipeline.ExceptionalChar.Title + "」" + Environment.NewLine
                               + "<" + MessageTranslator.TransMsg(38579) + ">" + Environment.NewLine
                               + "-----------------" + Environment.NewLine + " " + Settings.ExceptionalChar + Environment.NewLine
                               + "-----------------";
                        return false;
                    }
                }

                // The byte-length check applies only when Network.ChkZenkaku is on and the field
                // is listed in AppGlobals.MojiChkFldList.
                if (AppStartup.Network.ChkZenkaku)
                {
                    if (TextExtensions.In(fld, AppGlobals.MojiChkFldList)) // 対象フィールド内
                    {
                        // For example, "AB" encodes to 2 bytes for 2 chars and passes. Any
                        // non-ASCII character takes 2 to 4 bytes in UTF-8, half-width katakana
                        // included, so the lengths differ and the value fails.
                        if (Encoding.UTF8.GetBytes(val).Length != val.Length)// 半角文字として認識される場合は文字列長にずれが発生する事を利用して、全角文字のチェックを行っている。
                        {
                            ErrStr = MessageTranslator.TransMsg(37536) + Environment.NewLine
                                + AppStartup.Pipeline.ChkZenkaku.Title;
                            return false;
                        }
                    }
                }
            }
            return true;
        }



        //(* 文字列関数 *)
        public int CompareStr(string str1, string str2)
        {
            // string.CompareTo compares with the current culture and returns a negative, zero or
            // positive number.
            return str1.CompareTo(str2);
        }    // 二つの文字列を比較して大小を返します。
        public string Copy(string str, int s, int l)
        {
            return TextExtensions.Substr(str, s, l);
        }
        /// <summary>
        /// Takes the target first and the text second, and swaps them for TextExtensions.Pos;
        /// Pos("B", "ABC") searches for B inside ABC.
        /// </summary>
        public int Pos(string tgt, string str)
        {
            return TextExtensions.Pos(str, tgt, false);            // Returns the index of the first occurrence of a substring in a string.
        }
        public void Delete(ref string str, int s, int l)
        {
            // s is zero-based; string.Remove throws ArgumentOutOfRangeException when s + l runs
            // past the end.
            str = str.Remove(s, l);
        }
        public void Insert(string tgt, ref string str, int s)
        {
            // s is zero-based; string.Insert throws when s is beyond the string's length.
            str = str.Insert(s, tgt);
        }
        public string Trim(string str)
        {
            return str.Trim();
        }
        public string TrimLeft(string str)
        {
            // A null char array makes TrimStart remove white space.
            return str.TrimStart((char[])null);
        }
        public string TrimRight(string str)
        {
            return str.TrimEnd((char[])null);
        }
        public string IntToStr(int i)
        {
            return i.ToString();
        }
        public string DoubleToStr(decimal d)
        {
            return d.ToString();
        }
        public int StrToInt(string s)
        {
            return ConvI(s);
        }
        public decimal StrToDouble(string s)
        {
            return ConvD(s);
        }
        public bool Odd(int i)
        {
            return i % 2 == 1;
        }
        public string UpperCase(string str)
        {
            return str.ToUpper();
        }
        public string LowerCase(string str)
        {
            return str.ToLower();
        }
        public string StringReplace(string str, string m1, string m2)
        {
            return str.Replace(m1, m2);
        }
        //string型の数値データを数値に変換します。 
        public void Val(string str, ref Int32 V, out Int32 r)
        {
            // r is always set to 0, so a failed conversion is not reported through r; V gets
            // whatever ConvI returns.
            V = ConvI(str);
            r = 0;
            //V シンボル 数値を表す文字列
            //r コード 変換に失敗した場合、返される位置
        }
        //string型の数値データを数値に変換します。 
        public void Val(string str, ref decimal V, out Int32 r)
        {
            // Same as the Int32 overload: r is always 0 and V comes from ConvD.
            V = ConvD(str);
            r = 0;
            //V シンボル 数値を表す文字列
            //r コード 変換に失敗した場合、返される位置
        }
        //(* その他,数学関数 *)
        //文字列の長さを調べます。 
        public int Length(string str)
        {
            return str.Length;
        }
        //絶対値(absolute value)
        public int Abs(int i)
        {
            return Math.Abs(i);
        }
        public decimal Abs(decimal d)
        {
            return Math.Abs(d);
        }
        //小数部を求めます。
        public decimal Frac(decimal d)
        {
            // The decimal remainder keeps the sign of d, so -2.75m gives -0.75m.
            return d % 1.0m;
        }
        public double Frac(double d)
        {
            return d % 1;
        }
        //書式付きの時刻表示データを得ます。 : Fmt : 変換する時刻データを表示する書式文字列入力に使われる書式ダイアログボックスで使用し
        //ている書式と同じです。
        public string FormatDateTime(string fmt, DateTime val)
        {
            // fmt is a .NET DateTime format string applied with the current culture.
            return val.ToString(fmt);
        }
        /// <summary>
        /// fmt is ignored. One hour, five minutes, seven seconds and 42 ms gives "1:5 7.042"; only
        /// milliseconds are zero-padded, and days beyond 24 hours are dropped.
        /// </summary>
        public string FormatDateTime(string fmt, TimeSpan val)
        {
            //hhhは使用しない。
            return val.Hours.ToString() + ":" + val.Minutes.ToString() + " " +
                val.Seconds.ToString() + "." + val.Milliseconds.ToString().PadLeft(3, '0');
        }

        /// <summary>
        /// Normalises TimeStr to "HH:mm" and returns true, or returns false and leaves it
        /// unchanged. It accepts "H:M" with one- or two-digit parts, three or four bare digits, or
        /// blank for the current time.
        /// </summary>
        public bool SetTimeFormatChk(ref string TimeStr)
        {
            string hourStr = "";

            string timeset = TimeStr.Trim();

            if (TextExtensions.isNull(timeset))
            {
                // A blank or white-space value is replaced by the current time.
                TimeStr = FormatDateTime("HH:mm", System.DateTime.Now);
                return true;
            }
            else if (timeset.Contains(":"))
            {
                // For "9:5", the hour part is "9" and the rest "5"; each is padded to two digits,
                // giving "09" and "05".
                hourStr = CutStr(":", ref timeset, false);
                if (hourStr.Length == 1)
                {
                    hourStr = "0" + hourStr;
                }
                if (timeset.Length == 1)
                {
                    timeset = "0" + timeset;
                }
            }
            else if (TextExtensions.In(timeset.Length, new int[] { 3, 4 }))
            {
                // "930" is padded to "0930" before CutStr takes the first two digits as the hour,
                // leaving the minutes in timeset.
                if (timeset.Length == 3)
                {
                    timeset = "0" + timeset;
                }
                hourStr = CutStr(2, ref timeset);
            }
            else
            {
                // Other shapes, such as five bare digits, are rejected at once.
                return false;
            }

            int H, M;
            if (int.TryParse(hourStr, out H) && int.TryParse(timeset, out M))
            {
                // Both parts must be exactly two digits; the hour bound 24 and the minute bound 60
                // are both inclusive.
                if (hourStr.Length == 2 && 0 <= H && H <= 24 && timeset.Length == 2 && 0 <= M && M <= 60)
                {
                    TimeStr = hourStr + ":" + timeset;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
            return true;
        }

        //(* Data type transfer *)
        //書式付きのパラメータ表示データを得ます
        public string FormatDcm(string fmt, decimal val)
        {
            return val.ToString(fmt);
        }

        public DateTime Date()
        {
            return DateTime.Today;
        }
        public TimeSpan Time()
        {
            return DateTime.Now.TimeOfDay;
        }
        public string FormatDbl(string FormatStr, decimal v)
        {
            return v.ToString(FormatStr);
        }

        /// <summary>
        /// Copies each connection setting field by field, and UseUnicode is always set to true
        /// whatever the source holds.
        /// </summary>
        public DbConnectionSettings CfgDBConnToTDBInfo(ServiceConfig.DBConnSetting cfgDbconn  )
        {
            DbConnectionSettings m = new DbConnectionSettings();
            m.DBConnType = cfgDbconn.DBConnType;
            m.Server = cfgDbconn.Server;
            m.Database = cfgDbconn.Database;
            m.Schema = cfgDbconn.Schema;
            m.User = cfgDbconn.User;
            m.Password = cfgDbconn.Password;
            m.DBAuth = cfgDbconn.DBAuth;
            m.UseUnicode = true;
            m.ConnectionTimeout = cfgDbconn.ConnectionTimeout;
            return m;
        }

        /// <summary>
        /// Returns the first index at or after StartPos where SearchStr appears as a whole word,
        /// judged by whether the characters next to it are in DdlBuilder.KigouChar; it returns -1
        /// if there is none. Positions outside Str are read as a space.
        /// </summary>
        public int SQLWordPos(string SearchStr, string Str, int StartPos)
        {
            int ro = -1;
            TWordSearchChkMode WordMode;
            string KugiriFront;
            string KugiriEnd;
            int WordPos, WordExPos;
            int wl = -1;
            bool doNotWord = false;

            // A null or empty search string or text gives -1.
            if (TextExtensions.isNull(SearchStr) || TextExtensions.isNull(Str)) { return ro; }

            KugiriFront = " ";
            KugiriEnd = " ";
            int searchStart = StartPos;// 検索スタート位置・・・反復からの処理のため必要になる変数で。
            // By default, both neighbours must be delimiter characters.
            WordMode = TWordSearchChkMode.ChkBoth;
            // For join keywords with a trailing space, the character read is that space (at the
            // trimmed length), so they are checked on the left only: "LEFT " is followed by JOIN.
            if (TextExtensions.In(SearchStr, new string[]{
                "LEFT ","RIGHT ","FULL ","CROSS ","INNER ","JOIN "}))
            {
                if (TextExtensions.In(TextExtensions.Substr(SearchStr, SearchStr.Trim().Length, 1), DdlBuilder.KigouChar))
                {
                    WordMode = TWordSearchChkMode.ChkLeft;
                }
            }
            else
            {
                // A search string that ends in a delimiter already has its right edge, so only the
                // left neighbour is checked.
                if (TextExtensions.In(TextExtensions.Substr(SearchStr, SearchStr.Length - 1, 1), DdlBuilder.KigouChar))
                {
                    WordMode = TWordSearchChkMode.ChkLeft;
                }
            }
            // A leading delimiter switches to a right-only check; this runs last, so it wins over
            // the left-only cases above.
            if (TextExtensions.In(TextExtensions.Substr(SearchStr, 0, 1), DdlBuilder.KigouChar))
            {
                WordMode = TWordSearchChkMode.ChkRight;
            }
            do
            {
                // The do/while runs at least once, even when StartPos is at or past the end of
                // Str.
                WordPos = PosFromStartPos(SearchStr, Str, searchStart);//単語の文字位置検索
                if (0 <= WordPos)//存在するなら
                {//正規の場所かどうかを確認する、文字数が足りない場合は想定しない
                    // A match at index 0 has no character before it, so a space is used as its
                    // left neighbour.
                    if (WordPos - 1 < 0)//１文字前の文字数が足りない場合
                    {
                        KugiriFront = " ";
                    }
                    else//足りる場合
                    {
                        KugiriFront = TextExtensions.Substr(Str, WordPos - 1, 1);
                    }
                    WordExPos = CalcStrEndPos(WordPos, SearchStr);//検索文字列の文字列終了位置を計算
                    if (Str.Length <= WordExPos + 1)//文字数が足りない場合
                    {
                        KugiriEnd = " ";
                    }
                    else//足りる場合
                    {
                        KugiriEnd = TextExtensions.Substr(Str, WordExPos + 1, 1);
                    }
                    switch (WordMode)
                    {
                        case TWordSearchChkMode.ChkLeft://記号を優先する場合
                            doNotWord = TextExtensions.In(KugiriFront, DdlBuilder.KigouChar);
                            break;
                        case TWordSearchChkMode.ChkBoth://記号を前後にそろえる場合
                            doNotWord = TextExtensions.In(KugiriFront, DdlBuilder.KigouChar) && TextExtensions.In(KugiriEnd, DdlBuilder.KigouChar);
                            break;
                        case TWordSearchChkMode.ChkRight://検索文字列の次の文字が記号の場合に変数へ場所を代入
                            doNotWord = TextExtensions.In(KugiriEnd, DdlBuilder.KigouChar);
                            break;
                    }
                    // On a rejected match, the search resumes just past its end. For example, ID
                    // found inside PID, with P not a delimiter, resumes after that D.
                    if (doNotWord)
                    {
                        wl = WordPos;
                    }
                    else
                    {
                        searchStart = WordExPos + 1;
                    }
                }
                else
                {
                    // With no further occurrence, searchStart is moved to the end, which ends the
                    // loop with wl still -1.
                    searchStart = Str.Length;
                }
            } while ((searchStart < Str.Length) && (wl < 0));
            ro = wl;
            return ro;
        }

        /// <summary>
        /// Returns true and puts the end in r for the first of up to 50 ranges containing chkpos.
        /// Unused slots set to -1 cannot contain a non-negative position.
        /// </summary>
        private bool FindRangeEnd(int chkpos, ParenRange[] cols, ref int r)
        {
            bool ro = false;
            r = 0;

            for (int i = 0; i < 50; i++)
            {
                if (cols[i].StartP <= chkpos && chkpos <= cols[i].EndP)
                {
                    ro = true;
                    r = cols[i].EndP;
                    break;
                }
                else if (cols[i].StartP == 0 && cols[i].EndP == 0)
                {
                    break;
                }
            }
            return ro;
        }

        /// <summary>
        /// First records the bracket range around each SELECT, then returns the first match of
        /// SearchStr that falls in none of those ranges, so text inside a subquery is skipped.
        /// Returns -1 when only enclosed matches exist.
        /// </summary>
        public int SQLExceptSubQueryPos(string SearchStr, string Str, int StartPos, bool WordSearch)
        {
            int ro = -1;
            int j = -1;
            int SerectPos, KakkoStart, KakkoEnd;
            int vntPos = -1; ParenRange[] Cols = new ParenRange[50];
            int ColCount = -1;
            string CheckMoji;
            // Every slot starts at -1/-1. At most 50 bracketed SELECTs fit in Cols.
            for (var i = 0; i < 50; i++)
            {
                Cols[i].StartP = -1;
                Cols[i].EndP = -1;
            }
            // SELECT detection runs on an upper-cased copy; the second loop searches Str as given,
            // which SQLSearchPos upper-cases unless OpDefCaseSearch is passed.
            CheckMoji = Str.ToUpper();//検査文字列を設定
            SerectPos = -1;
            KakkoEnd = -1;
            do
            {
                KakkoStart = -1;// 括弧開始位置をクリア
                KakkoEnd = -1;// 括弧終了位置をクリア
                j = SQLWordPos("Select".ToUpper(), CheckMoji, SerectPos);// 括弧内部検査除外文字列の検索・・・Select文字列以降をさがす
                if (0 <= j)//文字列が存在するなら
                {
                    KakkoStart = StartOfKakkoPos(CheckMoji, j, false);// 開き括弧確認
                    KakkoEnd = EndOfKakkoPos(CheckMoji, j, false);// 閉じ括弧確認
                }
                // A range is stored only when both an opening and a closing bracket are found
                // around the SELECT.
                if ((0 <= KakkoStart) && (0 <= KakkoEnd))// 両方の場合
                {
                    ColCount++;//構造体に格納
                    Cols[ColCount].StartP = KakkoStart;//開始
                    Cols[ColCount].EndP = KakkoEnd;//終了位置
                }
                if (j == -1)
                {
                    SerectPos = CheckMoji.Length;
                }
                else
                {
                    // The next SELECT is looked for past the current one's end, with the position
                    // adjusted by PosTyousei.
                    SerectPos = PosTyousei(CalcStrEndPos(j, "Select") + 1, j, CheckMoji.Length - 1);
                }
            } while (!(SerectPos >= CheckMoji.Length));//繰り返し文字数分続ける
            
            // Second pass: from StartPos, take either word or plain matches, depending on
            // WordSearch.
            j = StartPos;// 検索文字列を検索する開始位置を設定
            do
            {
                vntPos = -1;// 文字列のある位置
                if (WordSearch)
                {
                    vntPos = SQLWordPos(SearchStr, Str, j);// 単語検索
                }
                else
                {
                    vntPos = PosFromStartPos(SearchStr, Str, j);// 文字列を始めから尋ねます
                }
                if (0 <= vntPos)
                {
                        // A match inside a recorded range moves the search to just after that
                        // range's closing bracket, which skips the rest of the subquery in one
                        // step.
                        if (FindRangeEnd(vntPos, Cols, ref KakkoEnd))// 配列から条件を満たしているか検索
                        {
                            vntPos = KakkoEnd;// 外部条件を見つけるため、閉じ括弧終了位置を開始とする 優先
                                              // 左右括弧の条件を満たされない場合は、結果として外の調査対象文字列が検索される。[理屈を考えるとわかります。]
                        }
                        else
                        {
                            ro = vntPos;// 検索後に指定箇所に存在する場合、結果として配列に格納
                            break;
                        }
                }
                if (vntPos == -1)
                {
                    j = Str.Length;// 文字位置を終了値にする
                }
                else
                {
                    j = vntPos + 1;// 文字位置を補正する
                }
            } while (!(j >= Str.Length));// 繰り返し文字列の数分処理を内
            return ro;
        }
        /// <summary>
        /// Returns the first match of SearchStr for which neither an enclosing opening nor closing
        /// bracket is found, so anything inside parentheses is skipped; returns -1 otherwise.
        /// </summary>
        public int SQLExceptKakkoPos(string SearchStr, string Str, int StartPos, bool WordSearch)
        {
            int ro = -1;
            ro = -1;// 検索結果
            int pos;
            int KakkoStart, KakkoEnd;
            pos = -1;
            KakkoStart = 0;
            KakkoEnd = 0;
            do//繰り返し
            {
                if (WordSearch)// 最終記号確認
                {
                    pos = SQLWordPos(SearchStr, Str, StartPos);// 単語検索
                }
                else
                {
                    pos = PosFromStartPos(SearchStr, Str, StartPos);// 文字列を始めから尋ねます
                }
                if (pos == -1)
                {
                    StartPos = Str.Length;// データ位置を値終了値にする
                }
                else//見つかった場合
                {
                    KakkoStart = StartOfKakkoPos(Str, pos, false);// 開き括弧確認
                    KakkoEnd = EndOfKakkoPos(Str, pos, false);// 閉じ括弧確認
                    // Only a match where both bracket lookups return -1 counts as being outside
                    // brackets.
                    if (((KakkoStart == -1) && (KakkoEnd == -1)))//正常な場合は・・・
                    {
                        ro = pos;//検索結果を格納
                        break;
                    }
                    if ((((0 <= KakkoStart) || (0 <= KakkoEnd))))//括弧が見つかった場合は、括弧の後の文字を検索する
                    {
                        // A bracketed match moves StartPos past it, with PosTyousei adjusting the
                        // position, before the next search.
                        StartPos = PosTyousei(pos+SearchStr.Length, pos, Str.Length);// カッコ前の文字列が最初からあるとループする可能性がある。
                    }
                }
            } while (!(StartPos >= Str.Length));  // 繰り返し文字列の数分処理を内
            return ro;
        }

        /// <summary>
        /// Modes: 0 is a plain or word search, 1 skips subqueries, 2 skips anything in brackets;
        /// any other mode returns -1.
        /// </summary>
        public int _SQLSearchPos(string SearchStr, string Str, int StartPos, bool WordSearch, int ExceptSearchMode)
        { //,R:数値処理保存変数
            int ro = -1;
            switch (ExceptSearchMode)
            {
                case 0:
                    if (WordSearch)// 最終記号確認
                    {
                        ro = SQLWordPos(SearchStr, Str, StartPos);// 単語検索
                    }
                    else
                    {
                        ro = PosFromStartPos(SearchStr, Str, StartPos);// 文字列を始めから尋ねます
                    }
                    break;
                case 1:
                    ro = SQLExceptSubQueryPos(SearchStr, Str, StartPos, WordSearch);
                    break;
                case 2:
                    ro = SQLExceptKakkoPos(SearchStr, Str, StartPos, WordSearch);
                    break;
                default:
                    break;
            }
            return ro;
        }
        /// <summary>
        /// Keeps searching and returns the last match, advancing past each one. Searching "," in
        /// "A,B,C" finds 1, then 3 from position 2, then nothing from 4, so it returns 3. Matches
        /// do not overlap.
        /// </summary>
        public int SQLSearchLastPos(string SearchStr, string Str, int StartPos, bool WordSearch, int ExceptSearchMode)
        { //,R:数値処理保存変数
            int ro = -1;
            int f = -1;
            do
            {
                f = _SQLSearchPos(SearchStr, Str, StartPos, WordSearch, ExceptSearchMode);
                if (0 <= f)
                {
                    ro = f;
                    StartPos = f + SearchStr.Length;// 文字位置を＋１
                    if (StartPos > Str.Length)// 文字数を確認できる
                    {
                        StartPos = Str.Length;// 文字位置を終了値にする
                    }
                }
                else
                {
                    StartPos = Str.Length;// 文字位置を終了値にする
                }
            } while (!(StartPos >= Str.Length));// 文字数分繰り返す
            return ro;
        }
        /// <summary>
        /// Entry point for SQL text searches; options are read by membership, so order and
        /// duplicates do not matter. A null or empty Str returns -1.
        /// </summary>
        public int SQLSearchPos(string SearchStr, string Str, int StartPos, params TSQLSearchPosOptions[] SQLSearchPosOptions)
        { //,R:数値処理保存変数
            int ro = -1;
            Func<TSQLSearchPosOptions, TSQLSearchPosOptions[], bool> hasOption = (opt, opts) => Array.IndexOf(opts, opt) >= 0;
            bool wordsch, lastpos;
            int exceptmode = 0;
            if (TextExtensions.isNull(Str))
            {
                return ro;// 0ならreturn
            }
            wordsch = false;
            if (hasOption(TSQLSearchPosOptions.OpWordSearch, SQLSearchPosOptions))
            {
                wordsch = true;
            }
            lastpos = false;
            if (hasOption(TSQLSearchPosOptions.OpGetLastPos, SQLSearchPosOptions))
            {
                lastpos = true;
            }
            if (hasOption(TSQLSearchPosOptions.OpExceptSubQuery, SQLSearchPosOptions))
            {
                exceptmode = 1;
            }
            // Checked after OpExceptSubQuery, so passing both selects bracket skipping.
            if (hasOption(TSQLSearchPosOptions.OpExceptKakko, SQLSearchPosOptions))
            {
                exceptmode = 2;
            }
            // Case-insensitive by default: both strings are upper-cased unless OpDefCaseSearch is
            // given.
            if (!hasOption(TSQLSearchPosOptions.OpDefCaseSearch, SQLSearchPosOptions))
            {
                SearchStr = SearchStr.ToUpper();
                Str = Str.ToUpper();
            }
            if (lastpos)
            {
                ro = SQLSearchLastPos(SearchStr, Str, StartPos, wordsch, exceptmode);
            }
            else
            {
                ro = _SQLSearchPos(SearchStr, Str, StartPos, wordsch, exceptmode);
            }
            return ro;
        }

        /// <summary>
        /// Splits Str at the first delimiter outside brackets: returns the text before it and
        /// leaves the text after it in Str. "A,B" returns "A" and leaves "B"; with no delimiter,
        /// the whole text is returned and Str becomes "".
        /// </summary>
        public string SQLCutAtKugiri(ref string Str, string KugiriStr)
        {
            string ro = "";
            if (TextExtensions.isNull(Str))
            {
                return ro;
            }
            int SP = SQLSearchPos(KugiriStr, Str, 0, new TSQLSearchPosOptions[] { TSQLSearchPosOptions.OpExceptKakko });// 次の, を検索する。

            if (0 <= SP)// 検査成功の場合
            {
                ro = TextExtensions.SubstringPos(Str, 0, SP - 1);// (0－1)値からひとつ後の値までの文字を格納する 1から実質値
                Str = TextExtensions.SubstringPos(Str, (SP + KugiriStr.Length), Str.Length);//（その位置＋1）位置から文字数分の文字を格納する
            }
            else
            {
                ro = TextExtensions.SubstringPos(Str, 0, Str.Length);// 変数には（文字数）最終値までの文字を格納
                Str = "";// 検査文字列は空文字を設定
            }
            return ro;
        }
        /// <summary>
        /// Searches Str for each entry with SQLSearchPos and returns the lowest (GetLowestPos) or
        /// highest match position, putting the winning entry in SearchedStr. It returns -1 with
        /// SearchedStr "" if nothing matches or the array is empty.
        /// </summary>
        public int SQLAraaySearchPos(string[] SearchArray, string Str, int StartPos, TSQLSearchPosOptions[] SQLSearchPosOptions, bool GetLowestPos, ref string SearchedStr)
        {
            int ro = -1;

            int StsArayElmInd = 0;
            int EndArayElmInd = 0;

            int ch;
            int lowestPos;//見つかった文字列の最小語位置

            SearchedStr = "";//ここで検索された文字列が入る変数を初期化

            if (SearchArray.Length == 0)// 検索文字列配列がない場合はNullを返す
            {
                return ro;// Nullを返す
            }
            //見つかった語位置の最大語数位置までを初期化データとする
            if (GetLowestPos) { lowestPos = Str.Length + 1; }//見つかった文字列の最小語位置は全文字数＋１した値を初期値とする
            else { lowestPos = -1; }//語位置は大きければ大きいほど、文字列の後ろに文字があることを示すので、最小にしたい場合は全文字数＋１した値を、最大位置を求めたい場合は最初の文字列位置を起点とする

            // The loop bounds come from GetStrArrayStartMaxInd and not directly from
            // SearchArray.Length.
            GetStrArrayStartMaxInd(SearchArray, out StsArayElmInd, out EndArayElmInd);//配列の位置から検索
            for (int i = StsArayElmInd; i <= EndArayElmInd; i++)
            {
                // The first null or empty entry ends the scan, so later entries are ignored.
                if (TextExtensions.isNull(SearchArray[i]))// flush ||空文字の範囲外が入っていた場合
                {
                    break;// 抜ける
                }
                ch = SQLSearchPos(SearchArray[i], Str, StartPos, SQLSearchPosOptions);// 検索を実行

                //検索語位置が最小語位置の場合、その値を保持する
                if (GetLowestPos && 0 <= ch && ch < lowestPos) { lowestPos = ch; SearchedStr = SearchArray[i]; }
                //　検索語位置が最大語位置の場合、その値を保持する
                if (!GetLowestPos && 0 <= ch && lowestPos < ch) { lowestPos = ch; SearchedStr = SearchArray[i]; }
            }

            //見つかった最小語位置が初期値と同じかどうか
            if (GetLowestPos)
            {
                // An unchanged sentinel (length + 1 for lowest, -1 for highest) means nothing
                // matched. Comparisons are strict, so on equal positions the earlier entry stays
                // in SearchedStr.
                if (lowestPos != Str.Length + 1) { ro = lowestPos; }//見つかった語位置の最大語数位置と初期値が異なる時戻り値に格納
            }
            //見つかった語位置の最大語数位置
            else
            { if (lowestPos != -1) { ro = lowestPos; } }//見つかった語位置の最大語数位置と初期値が異なる時戻り値に格納

            return ro;// 見つからないか見つかった語位置をリターン値に格納
        }

        // List<string> 対応 SQLAraaySearchPos()
        public int SQLListSearchPos(List<string> lst, string Str, int StartPos, TSQLSearchPosOptions[] SQLSearchPosOptions, bool GetLowestPos, out string SearchedStr)
        {
            // List form of SQLAraaySearchPos with the same rules: it stops at the first empty
            // entry, keeps the strict lowest or highest match, and returns -1 if none.
            int ro = -1;

            //見つかった語位置の最大語数位置までを初期化データとする
            int ch;
            int lowestPos;//見つかった文字列の最小語位置

            SearchedStr = "";//ここで検索された文字列が入る変数を初期化

            if (GetLowestPos) { lowestPos = Str.Length + 1; }//見つかった文字列の最小語位置は全文字数＋１した値を初期値とする
            else { lowestPos = -1; }//語位置は大きければ大きいほど、文字列の後ろに文字があることを示すので、最小にしたい場合は全文字数＋１した値を、最大位置を求めたい場合は最初の文字列位置を起点とする
            // The starting sentinel is saved so one comparison at the end serves both directions.
            int initPos = lowestPos;

            foreach (string l in lst)// 条件文字列の数ループ foreach構文で回す
            {
                if (TextExtensions.isNull(l))// flush ||空文字の範囲外が入っていた場合
                {
                    break;// 抜ける
                }
                ch = SQLSearchPos(l, Str, StartPos, SQLSearchPosOptions);// 検索を実行

                //検索語位置が最小語位置の場合、その値を保持する
                if (GetLowestPos && 0 <= ch && ch < lowestPos) { lowestPos = ch; SearchedStr = l; }
                //　検索語位置が最大語位置の場合、その値を保持する
                if (!GetLowestPos && 0 <= ch && lowestPos < ch) { lowestPos = ch; SearchedStr = l; }
            }

            //見つかった語位置の最大語数位置と初期値が異なる場合　戻り値に反映
            if (lowestPos != initPos) { ro = lowestPos; }//見つかった語位置の最大語数位置を戻り値に反映　見つからない場合は-1

            return ro;
        }

        public string SQLCutAtComma(ref string Str)
        {
            // Comma form of SQLCutAtKugiri, so commas inside brackets do not split.
            return SQLCutAtKugiri(ref Str, ",");//フェーズ２、分離
        }
        public string ReplaceWord(string Honbun, string OldStr, string NewStr)
        {//前置記号無し、後置記号無し
            // Replaces every whole-word, case-insensitive occurrence. The text is trimmed first by
            // ReplaseSearchStr.
            ReplaseSearchStr(ref Honbun, OldStr, NewStr, true, new TSQLSearchPosOptions[]{TSQLSearchPosOptions.OpWordSearch  });
            return Honbun;
        }


        // //前置記号無し、後置記号無し
        public void ReplaseSearchStr(ref string Str, string SearchStr, string ReplaseStr, bool ReplaseAll = true, params TSQLSearchPosOptions[] SQLSearchPosOptions)
        {
            int ch;
            string Info;
            string rs, ss, rStr;
            // Leading and trailing white space of Str is dropped from the result.
            ss = Str.Trim();
            rs = "";
            int rpts;
            rpts = 0;
            rStr = ReplaseStr;
            // Each pass searches the remaining text from index 0, appends the text before the
            // match plus the replacement, and continues after the match. With "A B A", "A" to "X"
            // and word search, the passes give "X", then " B X", so the result is "X B X".
            while (!TextExtensions.isNull(ss))
            {
                rpts++;//置き換え回数をインクリメント
                if (ReplaseAll || (!ReplaseAll && rpts == 1))
                {
                    ch = SQLSearchPos(SearchStr, ss, 0, SQLSearchPosOptions);
                }
                else
                {
                    // After the first pass with ReplaseAll false, ch is forced to -1, so the second
                    // pass appends the rest of the text unchanged and ends the loop.
                    ch = -1;//一度きりの置き換えの場合、二回目以降は置き換えず、残りをそのまま付ける
                }
                if (0 <= ch)
                {
                    if (ch == 0)
                    {
                        Info = "";
                    }
                    else
                    {
                        Info = TextExtensions.SubstringPos(ss, 0, ch - 1);
                    }
                    // The remaining text starts just past the match, so a replacement is never
                    // searched again.
                    ss = TextExtensions.SubstringPos(ss, ch + SearchStr.Length, ss.Length);
                }
                else
                {
                    // With no match, the rest is appended unchanged and the replacement is cleared
                    // so it is not appended a second time; clearing ss ends the loop.
                    Info = ss;
                    rStr = "";
                    ss = "";
                }
                rs = rs + Info + rStr;
            }
            Str = rs;
        }
    }
}
