/*
 * Supports order entry with several shared helpers: order-number duplicate checks, placement of
 * controls on screen, flag conversions, database catalog lookups for column sizes, and
 * classification colours. Its main concern is the "doing" markers, rows in the client control
 * table keyed by section GENERAL, an entry name per DoingType and CKEY NONE, which record the user
 * running a long job. DoingSet, DoingReset and DoingErrSet pass through _DoingSet, which reads the
 * current holder with GetDoingUser and writes with SetDoingState only when the row is free,
 * already ours, or shared text reading. DoingCancel and isDoingOther read the same rows, and
 * DoingAllClear blanks them all at once. The underDoing flag makes DoingCancel, DoingSet and
 * DoingReset return without touching the rows.
 */
using System;
using System.IO;
using System.Data;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using ClosedXML;
using ClosedXML.Excel;
using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;
using System.Data.Common;
using System.Security.Principal;


namespace AlneNix
{

    //****************************************

    public partial class AppUtilities
    {
        /// <summary>
        /// Runs the duplicate check for one order kind and stores the order found into that kind's
        /// own GottenOrder field. Kinds 24 and 25 depend on the Srvc option, kind 22 on PTJBi, and
        /// kind 26 on Delv; when the option is off, RetBool stays false and the field is
        /// overwritten with "". CheckKBan defaults to -999, the same value GetTableLastOrder passes
        /// for all three sub-numbers.
        /// </summary>
        public bool IsDuplicatedOrder(int OrdKind, string CheckOrder, int CheckEda, int CheckBun, int CheckKBan = -999)
        {
            // Receives the out value of the inner overload through the lambda, so each case can
            // copy it into its own field right after the call.
            string GotOr = "";
            // Passes its arguments through to the overload that has an out parameter, with the out
            // value captured into GotOr.
            Func<int,string,int,int,string,int, bool> AnsFunc = (OrKi, ChekOr, ChekEd, ChekBn, GotOr1,ChekK) => IsDuplicatedOrder(OrKi, ChekOr, ChekEd, ChekBn, out GotOr,ChekK );;

            bool RetBool = false;
            switch (OrdKind)
            {
                case 10:   //受注
                    RetBool = AnsFunc(OrdKind,CheckOrder,CheckEda,CheckBun,GottenOrderRece,CheckKBan);
                    GottenOrderRece = GotOr;
                    break;
                case 24:   //サービス出庫
                    // With the option off, no check runs, and the next line still stores the
                    // initial "" into GottenOrderSrvc.
                    if (AppStartup.Opt.Srvc) RetBool = AnsFunc(OrdKind,CheckOrder,CheckEda,CheckBun,GottenOrderSrvc,CheckKBan);
                    GottenOrderSrvc = GotOr;
                    break;
                case 25:   //新サービス出庫
                    if (AppStartup.Opt.Srvc) RetBool = AnsFunc(OrdKind, CheckOrder, CheckEda, CheckBun, GottenOrderNewSrvc,CheckKBan);
                    GottenOrderNewSrvc = GotOr;
                    break;
                case 22:   //輸送入庫
                    if (AppStartup.Opt.PTJBi) RetBool = AnsFunc(OrdKind, CheckOrder, CheckEda, CheckBun, GottenOrderHaiso,CheckKBan);
                    GottenOrderHaiso = GotOr;
                    break;
                case 26:   //出庫納品
                    if (AppStartup.Opt.Delv) RetBool = AnsFunc(OrdKind, CheckOrder, CheckEda, CheckBun, GottenOrderDelv,CheckKBan);
                    GottenOrderDelv = GotOr;
                    break;
                case 16:   //直送
                    RetBool = AnsFunc(OrdKind, CheckOrder, CheckEda, CheckBun, GottenOrderNyuk,CheckKBan);
                    GottenOrderNyuk = GotOr;
                    break;
                case 12:   //その他受入
                    RetBool = AnsFunc(OrdKind, CheckOrder, CheckEda, CheckBun, GottenOrderSonota,CheckKBan);
                    GottenOrderSonota = GotOr;
                    break;
                case 11:   //その他受入受注
                    RetBool = AnsFunc(OrdKind, CheckOrder, CheckEda, CheckBun, GottenOrderSonotaJ,CheckKBan);
                    GottenOrderSonotaJ = GotOr;
                    break;
                case 18:   //入庫実績
                    RetBool = AnsFunc(OrdKind, CheckOrder, CheckEda, CheckBun, GottenOrderSeiban,CheckKBan);
                    GottenOrderSeiban = GotOr;
                    break;
                case 30:   //入庫実績
                    RetBool = AnsFunc(OrdKind, CheckOrder, CheckEda, CheckBun, GottenOrderSeibanAuto,CheckKBan);
                    GottenOrderSeibanAuto = GotOr;
                    break;

                case 19:   //棚卸品質(入力は出庫と同じ)
                    RetBool = AnsFunc(OrdKind,CheckOrder,CheckEda,CheckBun,GottenOrderHsFc,CheckKBan);
                    GottenOrderHsFc = GotOr;
                    break;

                case 15:
                    RetBool = AnsFunc(OrdKind,CheckOrder,CheckEda,CheckBun,GottenOrderIdou,CheckKBan);
                    GottenOrderIdou = GotOr;
                    break;

                default:
                    // Any kind not listed above, for example 13, ends here with a translated error
                    // passed to Err.Exit; RetBool is still false if that call returns.
                    string s = MessageTranslator.TransMsg(19846) + "\r\n" + MessageTranslator.TransMsg(21681);
                    AppStartup.Err.Exit(s);
                    break;
            }
            return RetBool;
        }

        //--------------
        
        public static object GetObjByObjName(object ParentObj, string ObjName)
        {
            //ObjNameのobjectを検索して、objectを返す
            object objret = null;

            // GetMember finds public members by default and returns their metadata. The result is
            // therefore a MemberInfo, not the member's value, and null when nothing matches; a
            // null ParentObj throws on GetType.
            MemberInfo[] TitleMembers = ParentObj.GetType().GetMember(ObjName);
            if (TitleMembers.Length > 0)
            {
                objret= TitleMembers[0];
            }

            return objret;

        }

        public object GetPropValByPropName(object obj, string PropName)
        {
            object objret = null;
            // GetProperty sees only public properties. A missing property and a property whose
            // value is null both give null, so callers cannot tell them apart.
            PropertyInfo pi = obj.GetType().GetProperty(PropName);
            if (pi != null)
            {
                objret = pi.GetValue(obj, null);
            }
            return objret;
        }

        public void SetPropValByPropName(object obj, string PropName, object SetVal)
        {
            // Does nothing when the property does not exist. SetValue still throws when SetVal
            // does not fit the property's type or the property has no setter.
            PropertyInfo pi = obj.GetType().GetProperty(PropName);
            if (pi != null)
            {
                pi.SetValue(obj, SetVal, null);
            }
        }


        /// <summary>
        /// Asks GetSetLastOrder for an order number and checks it with IsDuplicatedOrder, using
        /// -999 for branch, split and KBan, until a number is not already in use. The loop also
        /// stops once the attempt count reaches mrNoToAll. On success, ResultLastOrder holds the
        /// number and the method returns true; otherwise it returns false with "". Each check also
        /// overwrites the per-kind GottenOrder field.
        /// </summary>
        public bool GetTableLastOrder(int OrdKind, out string ResultLastOrder, bool GetDBContValMode)
        {
            //結果をdbにセット

            int i = 0;
            bool isExistOrder = false;
            bool isDuplicated = false;
            string LastOrder = "";
            ResultLastOrder = "";
            bool ret = false;

            do
            {
                i++;
                LastOrder = GetSetLastOrder(OrdKind, GetDBContValMode);
                isDuplicated = IsDuplicatedOrder(OrdKind, LastOrder, -999, -999, -999);

                // Only a free number is reported; the loop condition below ends the search on that
                // same test.
                if (isDuplicated == false)
                {
                    ResultLastOrder = LastOrder;
                    ret = true;
                }
            } while (i != mrNoToAll && isDuplicated != false);

            return ret;
        }


        /// <summary>
        /// Applies a saved "x,y,w,h" string, in the format GetControlBounds writes, to a control. A
        /// null or empty string centres the control instead, and a saved position that lies on no
        /// screen falls back to centring.
        /// </summary>
        public void SetControlBounds(Control cnt, string txt)
        {
            int xw, yw;
            int Cx = 0, Cy = 0;

            // Cx and Cy are the size of the primary screen's working area, so both formulas centre
            // the control on it.
            Action SetCx_Cy = () => { Cx = Screen.PrimaryScreen.WorkingArea.Width; Cy = Screen.PrimaryScreen.WorkingArea.Height; };

            // Keeps the caller's text, because txt is rebuilt below and then consumed by CutInt;
            // only the original tells whether a saved position was given.
            string txtOrg = txt;
            if (TextExtensions.isNull(txt))
            {
                SetCx_Cy();
                // With no text the control is centred on the screen at its own size; one larger
                // than the screen goes to 1, as 0 or less would leave the position unchanged.
                int w = cnt.Width-1;
                int h = cnt.Height;
                int x = Large(1, (Cx - w) / 2);
                int y = Large(1, (Cy - h) / 2);
                txt= x.ToString() + "," + y.ToString() + "," + w.ToString()  + "," + h.ToString();
            }

            int icntw = cnt.Width;
            int icnth = cnt.Height;

            // The four CutInt calls on the same ref string read left, top, width and height in
            // that order. Any value of 0 or less keeps the control's current value.
            int x1 = CutInt(ref txt);
            if (x1 > 0) cnt.Left = x1;

            int y1 = CutInt(ref txt);
            if (y1 > 0) cnt.Top = y1;

            xw = CutInt(ref txt);
            if (xw > 0) icntw = xw;

            xw = CutInt(ref txt);
            if (xw > 0) icnth = xw;

            // InputQueryForm never has its size changed here, so only its position is restored.
            if (icntw * icnth > 0 && (!(cnt is InputQueryForm)))
            {
                cnt.Size = new Size(icntw, icnth);
            }

            // Only an exact 0,0 position centres the control; negative values move nothing. For
            // example, on a 1920x1040 working area an 800x600 control goes to 560,220.
            if (x1 == 0 && y1 == 0)
            {

                SetCx_Cy();
                cnt.Left = (Cx - cnt.Width) / 2;
                cnt.Top = (Cy - cnt.Height) / 2;
            }

            // Runs only when saved text was passed in, and the inner call passes "", so the
            // recursion stops after one level. The centring path writes a width one pixel smaller,
            // so the size taken before the call is put back afterwards.
            if (TextExtensions.isNotNull(txtOrg) && OutOfScreen(cnt))
            {
                Size sza = cnt.Size;
                SetControlBounds(cnt, "");
                if (!(cnt is InputQueryForm)) cnt.Size = sza;
            }

        }





        /// <summary>
        /// Writes the string SetControlBounds reads back, for example "100,50,800,600" for left
        /// 100, top 50, width 800 and height 600.
        /// </summary>
        public string GetControlBounds(Control cnt)
        {
            return cnt.Left.ToString() + "," + cnt.Top.ToString() + "," + cnt.Width.ToString() + "," + cnt.Height.ToString();
        }



        /// <summary>
        /// Spans the working areas of all screens and gives back the leftmost and rightmost x. Both
        /// bounds start at 0, so the span always includes x = 0. For example, a screen at -1920..0
        /// beside one at 0..1920 gives LeftPos -1920, RightPos 1920 and a return of 3840.
        /// </summary>
        public int GetTotalDisplayWidth(out int LeftPos, out int RightPos)
        {
            int Left = 0;
            int Right = 0;
            foreach (Screen s in Screen.AllScreens)
            {
                if (Left > s.WorkingArea.X) Left = s.WorkingArea.X;
                if (Right < s.WorkingArea.X + s.WorkingArea.Width) Right = s.WorkingArea.X + s.WorkingArea.Width; ;
            }
            LeftPos = Left;
            RightPos = Right;
            return Right - Left;
        }
        public bool OutOfScreen(Control cnt)
        {
            // Half the difference between the outer and client widths, roughly the side border,
            // clamped to at least 0. The left-edge test allows the border to sit just off screen.
            int ofst = Large(0, (cnt.Width - cnt.ClientSize.Width) / 2);
            bool Ans = true;
            foreach (Screen s in Screen.AllScreens)
            {
                // The control counts as visible if, on some screen, its left edge plus the border
                // and its top edge lie inside the working area, with at least 50 pixels fitting to
                // the right and below. With a working area of 0..1920, a left of 1900 fails
                // because 1950 > 1920.
                if (cnt.Left + ofst >= s.WorkingArea.Left
                    && cnt.Top >= s.WorkingArea.Top
                    && cnt.Left + 50 <= s.WorkingArea.Left + s.WorkingArea.Width
                    && cnt.Top + 50 <= s.WorkingArea.Top + s.WorkingArea.Height)
                {
                    Ans = false;
                    break;
                }
            }
            return Ans;
        }


        /// <summary>
        /// Flags are stored as "1" and "0"; StringToBool below turns only "1" back into true.
        /// </summary>
        public string BoolToString(bool b)
        {
            if (b)
            {
                return "1";
            }
            else
            {
                return "0";
            }
        }
        /// <summary>
        /// Anything other than exactly "1", including "true", "01", "" and null, gives false.
        /// </summary>
        public bool StringToBool(string str)
        {
            if (str == "1")
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        public int BoolToInt(bool b)
        {
            if (b)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Only 1 is true, so 2 or -1 give false rather than a C-style nonzero true.
        /// </summary>
        public bool IntToBool(int i)
        {
            if (i == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Only "1" maps to 1; any other text, such as "2", gives 0.
        /// </summary>
        public int StringToInt(string str)
        {
            if (str == "1")
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Any value other than 1, for example 5, is written as "0".
        /// </summary>
        public string IntToString(int i)
        {
            if (i == 1)
            {
                return "1";
            }
            else
            {
                return "0";
            }
        }
        /// <summary>
        /// Gives i the sign of d: i=3 and d=-0.5 give -3, and d=0 gives 0 whatever i is. A negative
        /// i with a negative d comes back positive.
        /// </summary>
        public int SetPlusMinus(int i, decimal d)
        {
            //返す数値は絶対に整数
            if (d > 0)
            {
                return i;
            }
            else if (d < 0)
            {
                return i * -1;
            }
            else
            {
                return 0;
            }
        }


        /// <summary>
        /// Returns the schema configured for the connection, or the login user when no schema is
        /// set, for use as the owner in catalog queries. For SQLType0 the name is uppercased.
        /// UseRLX selects the report database's settings instead of Db.
        /// </summary>
        public string GetDBOwner(bool UseRLX = false)
        {
            string s;
            SqlBuilder db;
            if (UseRLX)
            {
                db = AppStartup.ReportDb;
            }
            else
            {
                db = Db;
            }
            if (TextExtensions.isNotNull(db.Info.Schema))
            {
                s = db.Info.Schema;
            }
            else
            {
                s = db.Info.User;
            }
            var eSQLType = db.SQLType;
            if (eSQLType == TSQLType.SQLType0)
            {
                s = s.ToUpper();
            }

            return s;

        }
        /// <summary>
        /// Reads the number of decimal places of a numeric column from the catalog of the current
        /// database type. The Oracle query uses USER_TAB_COLUMNS, so it sees only the connected
        /// user's tables and has no owner filter. The other two filter on GetDBOwner with dots
        /// removed. Any other database type returns 0.
        /// </summary>
        public int GetColumnScale(string Tbl, string FieldName)
        {
            //小数のサイズに利用

            int Ret = 0;
            switch (Db.DBType)
            {
                case TDBType.OracleType:
                    Ret = Db.GetInt("select DATA_SCALE"
                                        + " from USER_TAB_COLUMNS"
                                        + " where TABLE_NAME=" + Db.QuoteValue(DropOwnerName(Tbl))
                                        + " and COLUMN_NAME=" + Db.QuoteValue(FieldName)
                                    );
                    break;
                case TDBType.MSSQLType:
                    Ret = Db.GetInt("select NUMERIC_SCALE"
                                        + " from INFORMATION_SCHEMA.COLUMNS"
                                        + " where TABLE_NAME=" + Db.QuoteValue(DropOwnerName(Tbl))
                                        + " and COLUMN_NAME=" + Db.QuoteValue(FieldName)
                                        + " and TABLE_SCHEMA=" + Db.QuoteValue(Strip(".", GetDBOwner()))
                        //MSSQLは、Ownerは"."も外す必要がある
                                    );
                    break;
                case TDBType.PostgreSQLType:
                    //Postgresは小文字で統一
                    Ret = Db.GetInt("Select numeric_scale"
                                        + " From information_schema.columns"
                                        + " Where table_name=" + Db.QuoteValue(DropOwnerName(Tbl))
                                        + " and column_name=" + Db.QuoteValue(FieldName)
                                        + " and table_schema=" + Db.QuoteValue(Strip(".", GetDBOwner()))
                                    );
                    break;
            }
            return Ret;
        }

        /// <summary>
        /// Same lookup as GetColumnScale for total digits, but with no PostgreSQL case, so
        /// PostgreSQL and any unlisted type return 0.
        /// </summary>
        public int GetColumnPrecision(string Tbl, string FieldName)
        {
            //小数のサイズに利用

            int Ret = 0;
            switch (Db.DBType)
            {
                case TDBType.OracleType:
                    Ret = Db.GetInt("select DATA_PRECISION"
                                        + " from USER_TAB_COLUMNS"
                                        + " where TABLE_NAME=" + Db.QuoteValue(DropOwnerName(Tbl))
                                        + " and COLUMN_NAME=" + Db.QuoteValue(FieldName)
                                    );
                    break;
                case TDBType.MSSQLType:
                    Ret = Db.GetInt("select NUMERIC_PRECISION"
                                        + " from INFORMATION_SCHEMA.COLUMNS"
                                        + " where TABLE_NAME=" + Db.QuoteValue(DropOwnerName(Tbl))
                                        + " and COLUMN_NAME=" + Db.QuoteValue(FieldName)
                                        + " and TABLE_SCHEMA=" + Db.QuoteValue(Strip(".", GetDBOwner()))
                        //MSSQLは、Ownerは"."も外す必要がある
                                    );
                    break;
            }
            return Ret;
        }

        //-----------------------









        public int GetColumnLength(string Tbl, string FieldName, bool UseRLX = false)
        {
            //文字列のサイズに利用
            int Ret = 0;
            // The report database is used only when both conditions hold: the table is MngeTbl and
            // UseRLX is set. Any other table is read from Db even when UseRLX is true.
            SqlBuilder db;
            if (Tbl == AppStartup.MngeTbl && UseRLX )
            {
                db = AppStartup.ReportDb;
            }
            else
            {
                db = Db;
            }

            switch (db.DBType)
            {
                case TDBType.OracleType:
                    Ret = db.GetInt("select CHAR_LENGTH"
                                        + " from USER_TAB_COLUMNS"
                                        + " where TABLE_NAME=" + db.QuoteValue(DropOwnerName(Tbl))
                                        + " and COLUMN_NAME=" + db.QuoteValue(FieldName)
                                    );
                    break;
                case TDBType.MSSQLType:
                    Ret = db.GetInt("select CHARACTER_MAXIMUM_LENGTH"
                                        + " from INFORMATION_SCHEMA.COLUMNS"
                                        + " where TABLE_NAME=" + db.QuoteValue(DropOwnerName(Tbl))
                                        + " and COLUMN_NAME=" + db.QuoteValue(FieldName)
                                        + " and TABLE_SCHEMA=" + db.QuoteValue(Strip(".", GetDBOwner(db == AppStartup.ReportDb)))
                        //MSSQLは、Ownerは"."も外す必要がある
                                    );
                    break;
            }
            // SQL Server reports -1 as the maximum length of max-sized text columns; that case and
            // any other negative value become 0.
            if (Ret < 0) Ret = 0;
            return Ret;
        }

        /// <summary>
        /// Looks up a colour for a classification code from the control table (section GENERAL,
        /// entry BUNRCOLOR, CKEY = code) and returns defColor when there is none. When s and l are
        /// both nonzero, only part of the code is used: s is 1-based, since s-1 is passed on, and
        /// s=2 with l=3 takes three characters from the second.
        /// </summary>
        public System.Drawing.Color BunrColor(int s, int l, string bunr, System.Drawing.Color defColor)
        {
            System.Drawing.Color col = defColor;
            if (s != 0 && l != 0) bunr = TextExtensions.Substr(bunr, s - 1, l);
            string colCode = Calc.GetStr("select STRVAL from " + AppStartup.ContTbl
                    + " where SECTION=" + Db.QuoteValue("GENERAL".ToUpper())
                    + " and ENTRY=" + Db.QuoteValue("BUNRCOLOR")
                    + " and CKEY=" + Db.QuoteValue(bunr)
                ); 
            if (TextExtensions.isNotNull(colCode))
            {
                try
                {
                    // FromHtml throws on a code it cannot parse. The catch shows a message once
                    // and blanks STRVAL, so later calls skip straight to defColor without the
                    // message.
                    col = System.Drawing.ColorTranslator.FromHtml(colCode);
                }
                catch (Exception e)
                {
                    MsgS(MessageTranslator.TransMsg(31658), null);
                    Calc.ExeSQL("update " + AppStartup.ContTbl + " set STRVAL='' "
                                        + " where USERID=" + Db.QuoteValue("ALL") + " and SECTION=" + Db.QuoteValue("GENERAL".ToUpper())
                                        + " and ENTRY=" + Db.QuoteValue("BUNRCOLOR") + " and CKEY=" + Db.QuoteValue(bunr)
                              );

                }
            }
            return col;

        }


        /// <summary>
        /// Same lookup against a dictionary built by MakeBunrColorDict, with no database access.
        /// The code is uppercased, while the dictionary keeps CKEY as stored, so only codes stored
        /// in upper case match.
        /// </summary>
        public System.Drawing.Color BunrColor(int s, int l, string bunr, System.Drawing.Color defColor, Dictionary<string, System.Drawing.Color> dColorDict)
        {
            System.Drawing.Color col = defColor;
            if (s != 0 && l != 0) bunr = TextExtensions.Substr(bunr, s - 1, l);
            bunr = bunr.ToUpper();

            if (dColorDict.ContainsKey(bunr))
            {
                col = dColorDict[bunr];
            }
            return col;
        }

        /// <summary>
        /// Builds a map from CKEY to colour over every BUNRCOLOR row. The do/while reads the
        /// current row before calling Next, so the first row is included.
        /// </summary>
        public void MakeBunrColorDict(out Dictionary<string, System.Drawing.Color> dDict)
        {
            dDict = new Dictionary<string, System.Drawing.Color>();
            ContData dsBunr = new ContData();

            if (dsBunr.GetSQL("select STRVAL,CKEY from " + AppStartup.ContTbl
                                 + " where SECTION=" + Db.QuoteValue("GENERAL".ToUpper())
                                 + " and ENTRY=" + Db.QuoteValue("BUNRCOLOR")))
            {
                do
                {
                    string colCode = dsBunr.StrVal;
                    if (TextExtensions.isNotNull(colCode))
                    {
                        try
                        {
                            System.Drawing.Color col = System.Drawing.ColorTranslator.FromHtml(colCode);
                            // Blank codes are skipped. A code FromHtml rejects, or a second row
                            // with an existing CKEY, throws inside the try and is silently
                            // dropped. That keeps the first colour per key, since the query does
                            // not filter by USERID.
                            dDict.Add(dsBunr.CKey, col);
                        }
                        catch (Exception e)
                        {
                        }
                    }
                } while (dsBunr.Next());
            }
        }

        public void MakeBunrColorDict()
        {
            // Replaces the shared AppGlobals.BunrColorDict with a newly built dictionary on each
            // call.
            MakeBunrColorDict(out AppGlobals.BunrColorDict);
        }

        /// <summary>
        /// Values 0 to 9 return the titles configured in AppStartup.Network; 11, 12, 20, 21 and 90
        /// return fixed translated labels. Any other value, for example 10, returns "".
        /// </summary>
        public string GetSKubuTitle(int dSKubu)
        {
            string s = "";

            switch (dSKubu)
            {
                case 0:
                    s = AppStartup.Network.SkubuTitle0;
                    break;
                case 1:
                    s = AppStartup.Network.SkubuTitle1;
                    break;
                case 2:
                    s = AppStartup.Network.SkubuTitle2;
                    break;
                case 3:
                    s = AppStartup.Network.SkubuTitle3;
                    break;
                case 4:
                    s = AppStartup.Network.SkubuTitle4;
                    break;
                case 5:
                    s = AppStartup.Network.SkubuTitle5;
                    break;
                case 6:
                    s = AppStartup.Network.SkubuTitle6;
                    break;
                case 7:
                    s = AppStartup.Network.SkubuTitle7;
                    break;
                case 8:
                    s = AppStartup.Network.SkubuTitle8;
                    break;
                case 9:
                    s = AppStartup.Network.SkubuTitle9;
                    break;
                case 11:
                    s = MessageTranslator.TransMsg(28660); //"工事用"
                    break;
                case 12:
                    s = MessageTranslator.TransMsg(9110); //"引当済";
                    break;
                case 20:
                    s = MessageTranslator.TransMsg(40364);  //ロット在庫
                    break;
                case 21:
                    s = MessageTranslator.TransMsg(42205); //"入り数在庫"
                    break;
                case 90:
                    s = MessageTranslator.TransMsg(41923);  //保管外棚
                    break;
            }
            return s;
        }

        public static string GetWinUser()
        {
            return new WindowsIdentity(WindowsIdentity.GetCurrent().Token).Name;
        }



        /// <summary>
        /// Builds an "about" string: the executable path and release date, plus a fixed compile
        /// text. Only in development mode, and only when the executable has a particular fixed file
        /// name, is the file's last write time added as MM/dd HH:mm.
        /// </summary>
        public string GetExeCompileDateStr()
        {
            string FPath = System.Windows.Forms.Application.ExecutablePath;
            string vstr = "";
            string ReleaseDateStr = "";
            if (System.IO.Path.GetFileNameWithoutExtension(FPath).ToUpper() == "TX41")
            {
                if (AppStartup.Network.DevelopMode)
                {
                    vstr = " (MyCmp:" + File.GetLastWriteTime(FPath).ToString("MM/dd HH:mm") + ")";
                }
            }

            ReleaseDateStr = "Released:" + AppGlobals.cReleaseDate;
            
            return FPath +vstr+ " (" + ReleaseDateStr + " Compiled:2024/03/11)";
        }


        /// <summary>
        /// Before asking WinForms to exit, sets DoClose on every open ProgressCounterForm; passing
        /// false skips that marking.
        /// </summary>
        public static void ApplicationExit_static(bool IamTx = true)
        {
            if (IamTx)
            {
                for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
                {
                    Form f2 = Application.OpenForms[i];
                    if (f2 is ProgressCounterForm)
                    {
                        ((ProgressCounterForm)f2).DoClose = true;
                    }
                }
            }
            System.Windows.Forms.Application.Exit();
            
        }



        /// <summary>
        /// Instance wrapper so callers holding an AppUtilities need not use the static name.
        /// </summary>
        public void ApplicationExit(bool IamTx=true)
        {
            ApplicationExit_static(IamTx);
        }


        /// <summary>
        /// Maps a type name to a field type. The first four compare against full .NET names, so
        /// "System.Int32" (any case) matches and "Int32" alone does not. The last four compare
        /// against the enum names, such as "ftMemo". Anything else is logged and gives ftUnknown; a
        /// null Str throws on ToUpper.
        /// </summary>
        public AppGlobals.TFieldType StrToTFieldType(string Str)
        {
            AppGlobals.TFieldType RetEntry = AppGlobals.TFieldType.ftUnknown;

            if (Str.ToUpper() == typeof(String).ToString().ToUpper())
            {
                RetEntry= AppGlobals.TFieldType.ftString;
            }
            else if (Str.ToUpper() == typeof(int).ToString().ToUpper())
            {
                RetEntry= AppGlobals.TFieldType.ftInteger;
            }
            else if (Str.ToUpper() == typeof(Decimal).ToString().ToUpper())
            {
                RetEntry= AppGlobals.TFieldType.ftDecimal;
            }
            else if (Str.ToUpper() == typeof(Double).ToString().ToUpper())
            {
                RetEntry= AppGlobals.TFieldType.ftDouble;
            }
            else if (Str.ToUpper() == AppGlobals.TFieldType.ftCurrency.ToString().ToUpper())
            {
                RetEntry= AppGlobals.TFieldType.ftCurrency;
            }
            else if (Str.ToUpper() == AppGlobals.TFieldType.ftAutoInc.ToString().ToUpper())
            {
                RetEntry = AppGlobals.TFieldType.ftAutoInc;
            }
            else if (Str.ToUpper() == AppGlobals.TFieldType.ftBlob.ToString().ToUpper())
            {
                RetEntry = AppGlobals.TFieldType.ftBlob;
            }
            else if (Str.ToUpper() == AppGlobals.TFieldType.ftMemo.ToString().ToUpper())
            {
                RetEntry = AppGlobals.TFieldType.ftMemo;
            }
            else
            {
                AppStartup.Err.Log("StrToTFieldType NoFound TFieldType");
            }
            return RetEntry;
        }



        //---------------------------------------------
        // カーソル処理
        //---------------------------------------------
        public void MouseHgls(ProgressStatusStrip Footer, string Msg)
        {
        }

        public void MouseH()
        {
        }

        public void MouseD()
        {
            // Marks that no process is running in the log and restores the default cursor.
            AppStartup.Log.ProcessNum = -1;
            System.Windows.Forms.Cursor.Current = Cursors.Default;
            
            
        }

        public void MouseDef(ProgressStatusStrip Footer)
        {
        }

        //----------



        private string GetDoingCaption(AppGlobals.DoingType doingType)
        {
            switch (doingType)
            {
                case AppGlobals.DoingType.dtFMRP:
                    return MessageTranslator.TransMsg(2865);
                case AppGlobals.DoingType.dtMakeSlip:
                    return MessageTranslator.TransMsg(29586);
                case AppGlobals.DoingType.dtSeiban:
                    return MessageTranslator.TransMsg(2276);
                case AppGlobals.DoingType.dtCaleKousin:
                    return MessageTranslator.TransMsg(46238);
                case AppGlobals.DoingType.dtRecov:
                    return MessageTranslator.TransMsg(15122);
                case AppGlobals.DoingType.dtSinc:
                    return MessageTranslator.TransMsg(2579);
                case AppGlobals.DoingType.dtReceRead:
                    return MessageTranslator.TransMsg(2874);
                case AppGlobals.DoingType.dtKousin:
                    return MessageTranslator.TransMsg(2875);
                case AppGlobals.DoingType.dtSlipRead:
                    return MessageTranslator.TransMsg(31659);
                case AppGlobals.DoingType.dtSeikRead:
                    return MessageTranslator.TransMsg(20496);
                case AppGlobals.DoingType.dtBumonGant:
                    return MessageTranslator.TransMsg(31660);
                case AppGlobals.DoingType.dtSeibGant:
                    return MessageTranslator.TransMsg(35854);
                case AppGlobals.DoingType.dtMakeTrce:
                    return MessageTranslator.TransMsg(34225);
                case AppGlobals.DoingType.dtTextRead:
                    return MessageTranslator.TransMsg(39445);
                case AppGlobals.DoingType.dtTrans:
                    return MessageTranslator.TransMsg(30254);
                default:
                    MsgS("GetCaption de teigisareteinai DoingType ga kimasita", null);
                    return "";
            }
        }


        /// <summary>
        /// Gives the control-table entry name that holds each job's marker; the names in this
        /// switch and in GetDoingCaption must stay one-to-one. An unhandled type shows a message
        /// and returns "", which would read the wrong row.
        /// </summary>
        public string GetDoingEntry(AppGlobals.DoingType dt)
        {
            switch (dt)
            {
                case AppGlobals.DoingType.dtFMRP:
                    return "DoingFMRP";
                case AppGlobals.DoingType.dtMakeSlip:
                    return "DoingMakeSlip";
                case AppGlobals.DoingType.dtSeiban:
                    return "DoingSeiban";
                case AppGlobals.DoingType.dtCaleKousin:
                    return "DoingCaleKousin";
                case AppGlobals.DoingType.dtRecov:
                    return "DoingRecov";
                case AppGlobals.DoingType.dtSinc:
                    return "DoingSinc";
                case AppGlobals.DoingType.dtKousin:
                    return "DoingKousin";
                case AppGlobals.DoingType.dtReceRead:
                    return "DoingReceRead";
                case AppGlobals.DoingType.dtSlipRead:
                    return "DoingSlipRead";
                case AppGlobals.DoingType.dtSeikRead:
                    return "DoingSeikRead";
                case AppGlobals.DoingType.dtBumonGant:
                    return "DoingBumoGant";
                case AppGlobals.DoingType.dtSeibGant:
                    return "DoingSeibGant";
                case AppGlobals.DoingType.dtMakeTrce:
                    return "DoingMakeTrce";
                case AppGlobals.DoingType.dtTextRead:
                    return "DoingTextRead";
                case AppGlobals.DoingType.dtTrans:
                    return "DoingTrans";
                default:
                    MsgS("GetEntry de teigisareteinai DoingType ga kimasita", null);
                    return "";
            }
        }

        /// <summary>
        /// Reads the marker row for an entry: StrVal is the holder (for text reading a comma list
        /// of users) and TextVal is any attached text, such as an error.
        /// </summary>
        public string GetDoingUser(string Ent, out string txt)
        {
            TContRc ret = AppStartup.ClientDb.GetRc("GENERAL", Ent, "NONE", "", 0, 0, "", AppGlobals.AttribType.pub);
            txt = ret.TextVal;
            return ret.StrVal;
        }

        /// <summary>
        /// Writes a marker row. For DoingTextRead with textReadLogic, STRVAL holds a comma list of
        /// users reading text, and INTVAL is 1 while anyone is in it and 0 once cleared. Every
        /// other entry simply gets user as its STRVAL.
        /// </summary>
        private void SetDoingState(string entry, string user, string text, bool textReadLogic = false, string currentUsers = "")
        {
            if (entry == "DoingTextRead" && textReadLogic)
            {
                string s = "";
                int i = 0;

                if (text == "Clear")
                {
                    List<string> l = new List<string>();
                    l = TextExtensions.CommaTextToList(currentUsers);
                    // A list with one name and no comma is cleared whoever that user is, and
                    // INTVAL becomes 0.
                    if (l.Count == 1 && l.Contains(currentUsers))
                    {
                        s = "";
                        i = 0;
                    }
                    else
                    {
                        // Otherwise only our own ID leaves the list: "U1,U2" cleared by U2 is
                        // written back as "U1" with INTVAL 1.
                        l.Remove(AppGlobals.MyUserID);
                        s = TextExtensions.CommaText(l);
                        i = 1;
                    }
                }
                else
                {

                    i = 1;
                    if (TextExtensions.isNull(currentUsers))
                    {
                        s = user;
                    }
                    else
                    {
                        List<string> l = new List<string>();
                        // Adding an existing user leaves the list as it is; a new one is appended,
                        // so "U1" plus U2 becomes "U1,U2".
                        if (TextExtensions.CommaTextToList(currentUsers).Contains(user))
                        {
                            s = currentUsers;
                        }
                        else
                        {
                            s = currentUsers + "," + user;

                        }
                    }
                }

                AppStartup.ClientDb.WriteCnt("ALL", "GENERAL", entry, "NONE", s, i);
            }
            else
            {
                AppStartup.ClientDb.SetStr("ALL", "GENERAL", entry, "NONE", user, AppGlobals.AttribType.pub);
                
            }


            if (TextExtensions.isNotNull(text))
            {
                // "Clear" is the reset signal from DoingReset, so it blanks TEXTVAL. Any other
                // text, such as an error message, is stored as is.
                if (text == "Clear") text = "";

                AppStartup.ClientDb.SetTxt("ALL", "GENERAL", entry, "NONE", text, AppGlobals.AttribType.pub);
            }
            else
            {
                // An empty text is a plain DoingSet, which leaves TEXTVAL untouched. In
                // DoingStopMode it logs and shows the entry, the active transaction name and the
                // user.
                if (Settings.DoingStopMode)
                {
                    
                    AppStartup.Log.Write(1, "【DoingStopMode】\r\n"
                        + MessageTranslator.TransMsg(43534) + " : " + entry + "; \r\n"
                    + MessageTranslator.TransMsg(37997) + " : " + Db._ActTransName + "; \r\n"
                        + MessageTranslator.TransMsg(24780) + " : " + AppGlobals.MyUserID + ";",true);

                    MsgBox("【DoingStopMode】\r\n"
                        + MessageTranslator.TransMsg(43534) + " : " + entry + "; \r\n"
                    + MessageTranslator.TransMsg(37997) + " : " + Db._ActTransName + "; \r\n"
                        + MessageTranslator.TransMsg(24780) + " : " + AppGlobals.MyUserID + ";", null);
                }
            }


        }

        public int DoingAllClear(bool DoMsg = false)
        {
            // Blanks STRVAL, TEXTVAL and INTVAL on every shared DOING marker row for USERID ALL
            // and CKEY NONE. The last condition limits the update to rows that hold something, so
            // the count returned and shown counts markers that were actually set.
            int i = AppStartup.ClientDb.ExeSQL("update " + AppStartup.ContTbl + " set STRVAL='',TEXTVAL='',INTVAL=0" + Db.SetInputDate(false) +
                                        " where USERID=" + Db.QuoteValue("ALL") +
                                        " and SECTION=" + Db.QuoteValue("GENERAL") + " and ENTRY like " + Db.QuoteValue("DOING%") + " and CKEY=" + Db.QuoteValue("NONE")
                                        + " and (" + Db.IsNotNull("STRVAL") + " or " + Db.IsNotNull(Db.SQL.Cast("TEXTVAL", true)) + " or INTVAL<>0)"
                );
            if (DoMsg) MsgS(i + MessageTranslator.TransMsg(31661), null);
            return i;

        }

        public string GetUserName(string uid)
        {
            // Reads the user's name from the USERS section of the report database, keyed by user
            // ID.
            return AppStartup.ReportDb.GetStr("USERS", uid, "NONE", "", AppGlobals.AttribType.pub);
        }

        /// <summary>
        /// Checks all fifteen job markers in a fixed order and shows, or with NoMsg logs, a list of
        /// those held by someone. Ret is true whenever the list is not empty, even if none of the
        /// busy jobs is in s. StopProc only picks the stronger message and does not change the
        /// return value. Returns false at once while underDoing is set.
        /// </summary>
        public bool DoingCancel(AppGlobals.DoingType[] s, AppGlobals.DoingType dt, bool NoMsg = false, bool TextReadLogicAri = false)
        {
            //true Doing関連の該当有

            if (underDoing) return false;

            bool Ret = true;
            string DoingList = "";
            List<AppGlobals.DoingType> CheckedList = new List<AppGlobals.DoingType>();
            string DoingEntry = "";
            string DoingTitle = "";
            int Cnt = 0;
            bool ErrDoing = false;
            bool DispHelp = false;
            List<string> DoingErrs = new List<string>();
            string CMsg = "";
            bool StopProc;

            Action<AppGlobals.DoingType> aC = (kd) =>
            {
                // Skips a type already checked, so a type listed twice in the calls below is
                // reported once.
                if (CheckedList.Contains(kd)) return;
                CheckedList.Add(kd);

                DoingEntry = GetDoingEntry(kd);
                DoingTitle = GetDoingCaption(kd);
                string kdl;
                CMsg = GetDoingUser(DoingEntry, out kdl);
                // A marker counts as busy when it names a user and either that user is someone
                // else or error text is attached. Our own marker with no text is ignored.
                ErrDoing = TextExtensions.isNotNull(CMsg) && (CMsg != AppGlobals.MyUserID || TextExtensions.isNotNull(kdl));
                if (ErrDoing)
                {
                    Cnt++;
                    DoingList += DoingTitle + " : " + CMsg;
                    if (TextExtensions.isNotNull(kdl))
                    {
                        DoingErrs.Add(kdl);
                        DoingList += " (" + kdl + ")";
                    }
                    DoingList += "\r\n";
                    // A busy job in s is blocking. The exception is dt itself when shared text
                    // reading is allowed: that only adds help text. For example, s={dtTextRead},
                    // dt=dtTextRead and another user reading gives the help message.
                    if (Array.IndexOf(s, kd) >= 0)
                    {
                        if (kd == dt && TextReadLogicAri) DispHelp = true;
                        else StopProc = true;
                    }
                }
            };

            DoingList = "";
            StopProc = false;
            aC(AppGlobals.DoingType.dtBumonGant);
            aC(AppGlobals.DoingType.dtSeibGant);
            aC(AppGlobals.DoingType.dtFMRP);
            aC(AppGlobals.DoingType.dtMakeSlip);
            aC(AppGlobals.DoingType.dtSeiban);
            aC(AppGlobals.DoingType.dtCaleKousin);
            aC(AppGlobals.DoingType.dtRecov);
            aC(AppGlobals.DoingType.dtSinc);
            aC(AppGlobals.DoingType.dtReceRead);
            aC(AppGlobals.DoingType.dtKousin);
            aC(AppGlobals.DoingType.dtSlipRead);
            aC(AppGlobals.DoingType.dtSeikRead);
            aC(AppGlobals.DoingType.dtMakeTrce);
            aC(AppGlobals.DoingType.dtTextRead);
            aC(AppGlobals.DoingType.dtTrans);

            //通知で何使っているか表示させる
            if (TextExtensions.isNotNull(DoingList))
            {
                string s2;
                // StopProc takes priority over DispHelp when both are set; with neither, the plain
                // notice is used.
                if (StopProc)
                {
                    s2 = MessageTranslator.TransMsg(22523) + "\r\n" + DoingList + "\r\n" + MessageTranslator.TransMsg(31663) + "\r\n" + MessageTranslator.TransMsg(37809) + "\r\n\r\n" + MessageTranslator.TransMsg(1872);
                }
                else if (DispHelp)
                {

                    s2 = MessageTranslator.TransMsg(2877) + "\r\n\r\n" + DoingList + "\r\n\r\n" + MessageTranslator.TransMsg(43698) + "\r\n" + MessageTranslator.TransMsg(43699) + "\r\n" + MessageTranslator.TransMsg(43700) + "\r\n\r\n" + MessageTranslator.TransMsg(39323);
                }
                else
                {

                    s2 = MessageTranslator.TransMsg(2877) + "\r\n\r\n" + DoingList + "\r\n\r\n" + MessageTranslator.TransMsg(39323);
                }
                if (NoMsg) AppStartup.Log.Write(1, s2,true);
                else MsgS(s2, null);
            }
            else
            {
                Ret = false;
            }

            return Ret;
        }

        /// <summary>
        /// Writes the marker only when nobody holds it, we hold it, or it is the shared text-read
        /// marker. A marker held by another user is left as it is; for example, DoingReset by B
        /// does not clear A's marker.
        /// </summary>
        public void _DoingSet(AppGlobals.DoingType dt, string uid, string txt, bool TextReadLogicAri = false)
        {
            string doingText;
            string doingUser = GetDoingUser(GetDoingEntry(dt),
                out doingText);

            if (
                TextExtensions.isNull(doingUser)
                || doingUser == AppGlobals.MyUserID
                || (dt == AppGlobals.DoingType.dtTextRead && TextReadLogicAri))
            {
                SetDoingState(GetDoingEntry(dt), uid, txt, TextReadLogicAri, doingUser);
            }
        }

        public void DoingSet(AppGlobals.DoingType dt, bool TextReadLogicAri = false)
        {
            if (underDoing) return;
            // Records our user ID with empty text, so any stored error text stays.
            _DoingSet(dt, AppGlobals.MyUserID, "", TextReadLogicAri);
        }

        public void DoingReset(AppGlobals.DoingType dt, bool TextReadLogicAri = false)
        {
            if (underDoing) return;
            // An empty user and "Clear" blank both the holder and its text.
            _DoingSet(dt, "", "Clear", TextReadLogicAri);
        }

        public void DoingErrSet(AppGlobals.DoingType dt, string ErrMsg, bool TextReadLogicAri = false)
        {
            // Not skipped while underDoing. Because text is stored with our own ID, the checks
            // here count the marker as busy even for us until DoingReset clears it.
            _DoingSet(dt, AppGlobals.MyUserID, ErrMsg, TextReadLogicAri);
        }

        public bool isDoingOther(AppGlobals.DoingType dt)
        {
            string doingText;
            string doingUser = GetDoingUser(GetDoingEntry(dt),
                out doingText);
            // Same busy rule as DoingCancel: our own marker is ignored only when no text is
            // attached.
            return TextExtensions.isNotNull(doingUser) && (doingUser != AppGlobals.MyUserID || TextExtensions.isNotNull(doingText));
        }
        public bool isDoingOther(AppGlobals.DoingType dt, ref Dictionary<AppGlobals.DoingType,string> DoingList)
        {
            string doingText;
            string doingUser = GetDoingUser(GetDoingEntry(dt),
                out doingText);

            bool ret = TextExtensions.isNotNull(doingUser) && (doingUser != AppGlobals.MyUserID || TextExtensions.isNotNull(doingText));
            // Adds "user:caption:text" for a busy type. Dictionary.Add throws if dt is already in
            // the list.
            if(ret) DoingList.Add(dt, doingUser + ":" + GetDoingCaption(dt) + ":" + doingText);
            return ret;
        }

        public bool isDoingOther(AppGlobals.DoingType[] s, out Dictionary<AppGlobals.DoingType, string> DoingList)
        {
            bool ret = false;
            DoingList = new Dictionary<AppGlobals.DoingType, string>();
            foreach (AppGlobals.DoingType ss in s)
            {
                // The || short-circuits: once a busy type is found, later types are not checked.
                // DoingList then holds only the first busy type in the order of s.
                ret = ret || isDoingOther(ss, ref DoingList);
            }
            return ret;
        }
    }
}
