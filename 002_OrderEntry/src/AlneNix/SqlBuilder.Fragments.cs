/*
 * Turns SQL text with placeholder table names into text that uses the configured table names, and
 * builds the pieces that queries are made from: null-handling select items, quoted literals,
 * key-match WHERE fragments and the split parts of an UPDATE statement. Most members pass their
 * work straight to the SQL object or to Util, so the database-specific text comes from there. The
 * rest join strings here, using instance state (Name, Info.SchemaName, DBType, Options) and the
 * static table names on AppStartup. No call order is needed between the methods; each one builds
 * its result from its arguments and that state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace AlneNix
{
    public partial class SqlBuilder
    {
        /// <summary>
        /// Sends str through ReplaceDirectional once for each placeholder, passing the table name
        /// configured on AppStartup and sw12 every time. Each step works on the output of the step
        /// before it, so the order of the calls is part of the result. The XHEAD and XSECT steps
        /// depend on this builder's Name.
        /// </summary>
        public string X_TblHenkan_Old(string str, bool CheckPrd, bool sw12 = true)
        {
            // When CheckPrd is set, text that already contains a dot is returned as it is and no
            // placeholder is replaced. This test runs before the empty check below.
            if (CheckPrd && TextExtensions.Pos(str, ".", false) >= 0)
            {
                return str;
            }
            // Empty input, as isNull judges it, gives "" and not the input.
            if (TextExtensions.isNull(str))
            {
                return "";
            }

            str = ReplaceDirectional(str, "XCONT", AppStartup.ContTbl, sw12);
            str = ReplaceDirectional(str, "XMNGE", AppStartup.MngeTbl, sw12);
            str = ReplaceDirectional(str, "XEFLD", AppStartup.EfldTbl, sw12);
            str = ReplaceDirectional(str, "XUFLD", AppStartup.UfldTbl, sw12);
            str = ReplaceDirectional(str, "XDICT", AppStartup.DictTbl, sw12);
            str = ReplaceDirectional(str, "XUSER", AppStartup.UserTbl, sw12);
            str = ReplaceDirectional(str, "XAACT", AppStartup.AActTbl, sw12);
            str = ReplaceDirectional(str, "XATRN", AppStartup.ATrnTbl, sw12);
            // Only a builder named "LL" uses the configured HeadTbl. Any other builder gets the
            // placeholder qualified with its own schema, so a SchemaName of "S1" gives "S1.XHEAD".
            if (this.Name == "LL")
            {
                str = ReplaceDirectional(str, "XHEAD", AppStartup.HeadTbl, sw12);
            }
            else
            {
                str = ReplaceDirectional(str, "XHEAD", Info.SchemaName + ".XHEAD", sw12);
            }
            str = ReplaceDirectional(str, "XITEM", AppStartup.ItemTbl, sw12);
            str = ReplaceDirectional(str, "XTOGO", AppStartup.TogoTbl, sw12);
            str = ReplaceDirectional(str, "XTORG", AppStartup.TOrgTbl, sw12);
            str = ReplaceDirectional(str, "XMMST", AppStartup.MMstTbl, sw12);
            str = ReplaceDirectional(str, "XTMPL", AppStartup.TmplTbl, sw12);

            // The XSECT step follows the same Name rule as XHEAD: "LL" takes SectTbl, and every
            // other name gets Info.SchemaName + ".XSECT".
            if (this.Name == "LL")
            {
                str = ReplaceDirectional(str, "XSECT", AppStartup.SectTbl, sw12);
            }
            else
            {
                str = ReplaceDirectional(str, "XSECT", Info.SchemaName + ".XSECT", sw12);
            }
            str = ReplaceDirectional(str, "XWMAN", AppStartup.WManTbl, sw12);
            str = ReplaceDirectional(str, "XPRTS", AppStartup.PrtsTbl, sw12);
            str = ReplaceDirectional(str, "XZAIK", AppStartup.ZaikTbl, sw12);
            str = ReplaceDirectional(str, "XJIKA", AppStartup.JikaTbl, sw12);
            str = ReplaceDirectional(str, "XKOUT", AppStartup.KoutTbl, sw12);
            str = ReplaceDirectional(str, "XCHNG", AppStartup.ChngTbl, sw12);
            str = ReplaceDirectional(str, "XSLIP", AppStartup.SlipTbl, sw12);
            str = ReplaceDirectional(str, "XSACT", AppStartup.SActTbl, sw12);
            str = ReplaceDirectional(str, "XHIKI", AppStartup.HikiTbl, sw12);
            str = ReplaceDirectional(str, "XHACT", AppStartup.HActTbl, sw12);
            str = ReplaceDirectional(str, "XBUNK", AppStartup.BunkTbl, sw12);
            str = ReplaceDirectional(str, "XDIVI", AppStartup.DiviTbl, sw12);
            str = ReplaceDirectional(str, "XTANK", AppStartup.TankTbl, sw12);

            str = ReplaceDirectional(str, "XBAIK", AppStartup.BaikTbl, sw12);
            str = ReplaceDirectional(str, "XCUST", AppStartup.CustTbl, sw12);
            str = ReplaceDirectional(str, "XSEIK", AppStartup.SeikTbl, sw12);
            str = ReplaceDirectional(str, "XTIME", AppStartup.TimeTbl, sw12);
            str = ReplaceDirectional(str, "XPICK", AppStartup.PickTbl, sw12);
            str = ReplaceDirectional(str, "XPACT", AppStartup.PActTbl, sw12);
            str = ReplaceDirectional(str, "XTACT", AppStartup.TActTbl, sw12);
            str = ReplaceDirectional(str, "XRECE", AppStartup.ReceTbl, sw12);
            str = ReplaceDirectional(str, "XRACT", AppStartup.RActTbl, sw12);
            str = ReplaceDirectional(str, "XLNKP", AppStartup.LnkPTbl, sw12);
            str = ReplaceDirectional(str, "XLNKS", AppStartup.LnkSTbl, sw12);
            str = ReplaceDirectional(str, "XRHIK", AppStartup.RHikTbl, sw12);
            str = ReplaceDirectional(str, "XLNKA", AppStartup.LnkATbl, sw12);
            str = ReplaceDirectional(str, "XMFCT", AppStartup.MfctTbl, sw12);
            str = ReplaceDirectional(str, "XSEIB", AppStartup.SeibTbl, sw12);
            str = ReplaceDirectional(str, "XZOLD", AppStartup.ZOldTbl, sw12);
            str = ReplaceDirectional(str, "XJRNL", AppStartup.JrnlTbl, sw12);
            // The V-prefixed placeholders mixed into this run go through the same call as the
            // X-prefixed ones.
            str = ReplaceDirectional(str, "VGNKB", AppStartup.GnkBTbl, sw12);
            str = ReplaceDirectional(str, "XKANM", AppStartup.KanmTbl, sw12);
            str = ReplaceDirectional(str, "VGNKI", AppStartup.GnkITbl, sw12);
            str = ReplaceDirectional(str, "XKANP", AppStartup.KanpTbl, sw12);
            str = ReplaceDirectional(str, "VGNKS", AppStartup.GnkSTbl, sw12);
            str = ReplaceDirectional(str, "XKENS", AppStartup.KensTbl, sw12);
            str = ReplaceDirectional(str, "VKAIK", AppStartup.KaikTbl, sw12);
            str = ReplaceDirectional(str, "VMITU", AppStartup.MituTbl, sw12);
            str = ReplaceDirectional(str, "VSIKA", AppStartup.SikaTbl, sw12);
            str = ReplaceDirectional(str, "XZLOT", AppStartup.ZLotTbl, sw12);
            str = ReplaceDirectional(str, "VUKEB", AppStartup.UkebTbl, sw12);
            str = ReplaceDirectional(str, "XNYUK", AppStartup.NyukTbl, sw12);
            str = ReplaceDirectional(str, "VURIK", AppStartup.UrikTbl, sw12);
            str = ReplaceDirectional(str, "VZAIS", AppStartup.ZaisTbl, sw12);
            str = ReplaceDirectional(str, "XLHIK", AppStartup.LHikTbl, sw12);
            str = ReplaceDirectional(str, "XLSLP", AppStartup.LSlpTbl, sw12);
            str = ReplaceDirectional(str, "XLREC", AppStartup.LRecTbl, sw12);
            str = ReplaceDirectional(str, "XLRAC", AppStartup.LRAcTbl, sw12);
            str = ReplaceDirectional(str, "XLSAC", AppStartup.LSAcTbl, sw12);
            str = ReplaceDirectional(str, "XLHAC", AppStartup.LHAcTbl, sw12);
            str = ReplaceDirectional(str, "XLPAC", AppStartup.LPAcTbl, sw12);
            str = ReplaceDirectional(str, "XLHED", AppStartup.LHedTbl, sw12);
            str = ReplaceDirectional(str, "XLITM", AppStartup.LItmTbl, sw12);
            str = ReplaceDirectional(str, "XLSCT", AppStartup.LSctTbl, sw12);
            str = ReplaceDirectional(str, "XLMAN", AppStartup.LManTbl, sw12);
            str = ReplaceDirectional(str, "XLPRT", AppStartup.LPrtTbl, sw12);
            str = ReplaceDirectional(str, "XLCUR", AppStartup.LCurTbl, sw12);
            str = ReplaceDirectional(str, "XLTNK", AppStartup.LTnkTbl, sw12);
            str = ReplaceDirectional(str, "XLBNK", AppStartup.LBnkTbl, sw12);
            str = ReplaceDirectional(str, "XLDIV", AppStartup.LDivTbl, sw12);
            str = ReplaceDirectional(str, "XLCHG", AppStartup.LChgTbl, sw12);
            str = ReplaceDirectional(str, "XLKOU", AppStartup.LKouTbl, sw12);
            str = ReplaceDirectional(str, "XLJIK", AppStartup.LJikTbl, sw12);
            str = ReplaceDirectional(str, "XLCAL", AppStartup.LCalTbl, sw12);
            str = ReplaceDirectional(str, "XLCST", AppStartup.LCstTbl, sw12);
            str = ReplaceDirectional(str, "XLBAI", AppStartup.LBaiTbl, sw12);
            str = ReplaceDirectional(str, "XLTEK", AppStartup.LTekTbl, sw12);
            str = ReplaceDirectional(str, "XLWRK", AppStartup.LWrkTbl, sw12);
            str = ReplaceDirectional(str, "XLTOG", AppStartup.LTogTbl, sw12);

            // From here the list is mostly V-prefixed placeholders, each mapped to its own
            // AppStartup field, in a fixed order like the steps above.
            str = ReplaceDirectional(str, "VSLIP", AppStartup.VSlpTbl, sw12);
            str = ReplaceDirectional(str, "VSACT", AppStartup.VSAcTbl, sw12);
            str = ReplaceDirectional(str, "VHIKI", AppStartup.VHikTbl, sw12);
            str = ReplaceDirectional(str, "VRACT", AppStartup.VRAcTbl, sw12);
            str = ReplaceDirectional(str, "VHACT", AppStartup.VHAcTbl, sw12);
            str = ReplaceDirectional(str, "VLREC", AppStartup.VLReTbl, sw12);
            str = ReplaceDirectional(str, "VPACT", AppStartup.VPAcTbl, sw12);

            str = ReplaceDirectional(str, "VHEAD", AppStartup.VHedTbl, sw12);
            str = ReplaceDirectional(str, "VITEM", AppStartup.VItmTbl, sw12);
            str = ReplaceDirectional(str, "VSECT", AppStartup.VSctTbl, sw12);
            str = ReplaceDirectional(str, "VWMAN", AppStartup.VManTbl, sw12);
            str = ReplaceDirectional(str, "VPRTS", AppStartup.VPrtTbl, sw12);
            str = ReplaceDirectional(str, "VCURR", AppStartup.VCurTbl, sw12);
            str = ReplaceDirectional(str, "VTANK", AppStartup.VTnkTbl, sw12);
            str = ReplaceDirectional(str, "VBUNK", AppStartup.VBnkTbl, sw12);
            str = ReplaceDirectional(str, "VDIVI", AppStartup.VDivTbl, sw12);
            str = ReplaceDirectional(str, "VCHNG", AppStartup.VChgTbl, sw12);
            str = ReplaceDirectional(str, "VKOUT", AppStartup.VKouTbl, sw12);
            str = ReplaceDirectional(str, "VJIKA", AppStartup.VJikTbl, sw12);
            str = ReplaceDirectional(str, "VCALE", AppStartup.VCalTbl, sw12);
            str = ReplaceDirectional(str, "VCUST", AppStartup.VCstTbl, sw12);
            str = ReplaceDirectional(str, "VBAIK", AppStartup.VBaiTbl, sw12);
            str = ReplaceDirectional(str, "VTEIK", AppStartup.VTekTbl, sw12);
            str = ReplaceDirectional(str, "VWORK", AppStartup.VWrkTbl, sw12);
            str = ReplaceDirectional(str, "VZAIK", AppStartup.VZaiTbl, sw12);


            // The placeholders below are handled in the same way. Each new placeholder needs its
            // own line and its own AppStartup field.
            str = ReplaceDirectional(str, "XPROJ", AppStartup.ProjTbl, sw12);
            str = ReplaceDirectional(str, "XBANK", AppStartup.BankTbl, sw12);
            str = ReplaceDirectional(str, "XCALE", AppStartup.CaleTbl, sw12);
            str = ReplaceDirectional(str, "XSAIB", AppStartup.SaiBTbl, sw12);
            str = ReplaceDirectional(str, "XSKYU", AppStartup.SkyuTbl, sw12);
            str = ReplaceDirectional(str, "XCOST", AppStartup.CostTbl, sw12);
            str = ReplaceDirectional(str, "XSRCH", AppStartup.SrchTbl, sw12);
            str = ReplaceDirectional(str, "XCST2", AppStartup.Cst2Tbl, sw12);
            str = ReplaceDirectional(str, "XCURR", AppStartup.CurrTbl, sw12);
            str = ReplaceDirectional(str, "XTEIK", AppStartup.TeikTbl, sw12);
            str = ReplaceDirectional(str, "XDELV", AppStartup.DelvTbl, sw12);
            str = ReplaceDirectional(str, "XDLVM", AppStartup.DlvMTbl, sw12);
            str = ReplaceDirectional(str, "XTEMP", AppStartup.TempTbl, sw12);
            str = ReplaceDirectional(str, "XDENP", AppStartup.DenpTbl, sw12);
            str = ReplaceDirectional(str, "XTMFC", AppStartup.TmFcTbl, sw12);
            str = ReplaceDirectional(str, "XEPBM", AppStartup.EPBMTbl, sw12);
            str = ReplaceDirectional(str, "XTRCE", AppStartup.TrceTbl, sw12);
            str = ReplaceDirectional(str, "XGAME", AppStartup.GameTbl, sw12);
            str = ReplaceDirectional(str, "XTRML", AppStartup.TrmlTbl, sw12);
            str = ReplaceDirectional(str, "XGNKL", AppStartup.GnkLTbl, sw12);
            str = ReplaceDirectional(str, "VGNKL", AppStartup.VGnkLTbl, sw12);
            str = ReplaceDirectional(str, "XWORK", AppStartup.WorkTbl, sw12);
            str = ReplaceDirectional(str, "XHOST", AppStartup.HostTbl, sw12);
            str = ReplaceDirectional(str, "XHSFC", AppStartup.HsFcTbl, sw12);
            str = ReplaceDirectional(str, "XHTMP", AppStartup.HTmpTbl, sw12);
            str = ReplaceDirectional(str, "XZUCD", AppStartup.ZuCdTbl, sw12);
            str = ReplaceDirectional(str, "XIRAI", AppStartup.IraiTbl, sw12);
            str = ReplaceDirectional(str, "VATOK", AppStartup.AtoKTbl, sw12);
            str = ReplaceDirectional(str, "VDENP", AppStartup.VDnpTbl, sw12);
            str = ReplaceDirectional(str, "VHTMP", AppStartup.VHtpTbl, sw12);
            str = ReplaceDirectional(str, "VSLHI", AppStartup.SlHiTbl, sw12);
            str = ReplaceDirectional(str, "VMSEI", AppStartup.MSeiTbl, sw12);
            str = ReplaceDirectional(str, "VRECE", AppStartup.VRceTbl, sw12);
            str = ReplaceDirectional(str, "XPACK", AppStartup.PackTbl, sw12);
            str = ReplaceDirectional(str, "XLPCK", AppStartup.LPckTbl, sw12);
            str = ReplaceDirectional(str, "VPACK", AppStartup.VPckTbl, sw12);
            str = ReplaceDirectional(str, "XVHCL", AppStartup.VhclTbl, sw12);
            str = ReplaceDirectional(str, "XLVHC", AppStartup.LVhcTbl, sw12);
            str = ReplaceDirectional(str, "VVHCL", AppStartup.VVhcTbl, sw12);
            str = ReplaceDirectional(str, "XAREA", AppStartup.AreaTbl, sw12);
            str = ReplaceDirectional(str, "XLARE", AppStartup.LAreTbl, sw12);
            str = ReplaceDirectional(str, "VAREA", AppStartup.VAreTbl, sw12);
            str = ReplaceDirectional(str, "XHAIS", AppStartup.HaisTbl, sw12);
            str = ReplaceDirectional(str, "XLHAI", AppStartup.LHaiTbl, sw12);
            str = ReplaceDirectional(str, "VHAIS", AppStartup.VHaiTbl, sw12);
            str = ReplaceDirectional(str, "XLOAD", AppStartup.LoadTbl, sw12);
            str = ReplaceDirectional(str, "XLLOA", AppStartup.LLoaTbl, sw12);
            str = ReplaceDirectional(str, "VLOAD", AppStartup.VLoaTbl, sw12);
            str = ReplaceDirectional(str, "VSNCP", AppStartup.VSncPTbl, sw12);
            str = ReplaceDirectional(str, "VSNCJ", AppStartup.VSncJTbl, sw12);
            str = ReplaceDirectional(str, "VZSUI", AppStartup.VZSuiTbl, sw12);
            str = ReplaceDirectional(str, "VTEHI", AppStartup.VTehiTbl, sw12);
            str = ReplaceDirectional(str, "VNORI", AppStartup.VNoriTbl, sw12);
            str = ReplaceDirectional(str, "VCDWN", AppStartup.VCDwnTbl, sw12);
            str = ReplaceDirectional(str, "VMBSK", AppStartup.VMBskTbl, sw12);
            str = ReplaceDirectional(str, "VBDMR", AppStartup.VBdmrTbl, sw12);
            str = ReplaceDirectional(str, "VSSDK", AppStartup.VSsDkTbl, sw12);


            // The final steps follow the same pattern. The string returned after the last step is
            // the fully converted text.
            str = ReplaceDirectional(str, "XSPRT", AppStartup.SPrtTbl, sw12);
            str = ReplaceDirectional(str, "XSRVC", AppStartup.SrvcTbl, sw12);
            str = ReplaceDirectional(str, "XRSRV", AppStartup.RsrvTbl, sw12);

            str = ReplaceDirectional(str, "XPAYM", AppStartup.PayMTbl, sw12);
            str = ReplaceDirectional(str, "XPAYS", AppStartup.PaySTbl, sw12);
            str = ReplaceDirectional(str, "XPAYA", AppStartup.PayATbl, sw12);

            return str;
        }




        /// <summary>
        /// Chooses the vendor code by ItemRc.TankaH. A value of 1 gives SeikBumo. A value of 2
        /// gives the item's own Vendor when isNotNullBumo accepts it, and SeikBumo otherwise. A
        /// value of 3 gives dNextBumo only when dDoFukusuu is in AppGlobals.SikyuuSet. Any other
        /// case returns "".
        /// </summary>
        public string GetDenpVendor(TItemRc ItemRc, int dDoFukusuu, string SeikBumo, string dNextBumo)
        {
            string retV = "";
            switch (ItemRc.TankaH)
            {
                case 1:
                    retV = SeikBumo;
                    break;
                case 2:
                    if (TextExtensions.isNotNullBumo(ItemRc.Vendor))
                    {
                        retV = ItemRc.Vendor;
                    }
                    else
                    {
                        retV = SeikBumo;
                    }
                    break;
                case 3:
                    // If TankaH is 3 but dDoFukusuu is not in SikyuuSet, retV keeps its starting
                    // value of "".
                    if (TextExtensions.In(dDoFukusuu, AppGlobals.SikyuuSet))
                    {
                        retV = dNextBumo;
                    }
                    break;
            }
            return retV;
        }

        /// <summary>
        /// Returns SeikHokan when isNotNull accepts it, and "" otherwise. The other two parameters
        /// play no part in the result.
        /// </summary>
        public string GetDenpHokan(int dDoFukusuu, string SeikHokan, string SeikNextBumo)
        {
            string retV = "";
            if (TextExtensions.isNotNull(SeikHokan))
            {
                retV = SeikHokan;
            }
            return retV;
        }

        /// <summary>
        /// SQL.Now() supplies the expression, and GetDateTime turns it into the DateTime returned
        /// here.
        /// </summary>
        public DateTime GetDBNow()
        {
            return GetDateTime(SQL.Now());
        }



        /// <summary>
        /// Builds the end of a numeric type expression. The precision comes from Options.NumKeta
        /// and the scale from pketa. With NumKeta 18 and pketa 2 the result is " as number(18,2)) "
        /// on Oracle and " as decimal(18,2)) " on any other DBType. The second ')' closes a
        /// parenthesis that the caller must already have opened before the expression.
        /// </summary>
        public string DecimalTypeSuffix(int pketa)
        {
            string s = "(" + Options.NumKeta.ToString() + "," + pketa.ToString() + ")) ";
            switch (DBType)
            {
                case TDBType.OracleType:
                    return " as number" + s;
                default:
                    return " as decimal" + s;
            }
        }



        /// <summary>
        /// Passes the FROM text to SQL.Lib, which splits it into a table name and its alias.
        /// </summary>
        public void DivideFromStr(string FromStr, out string TblName, out string TblBetuName)
        {
            SQL.Lib.DivideFromStr(FromStr, out TblName, out TblBetuName);
        }

        /// <summary>
        /// Util splits a qualified field into its alias part and its field part.
        /// </summary>
        public void DivideFieldTableBatuName(string TblFieldName, out string TableBetuName, out string FieldName)
        {
            Util.DivideFieldTableBatuName(TblFieldName, out TableBetuName, out FieldName);
        }

        /// <summary>
        /// Splits an UPDATE statement in two passes. The first cuts the text at the word "Set",
        /// leaving the head in UpdateStr and the rest in s. The second cuts s at "Where". Both
        /// passes use the word-search and OpExceptKakko options. OpExceptKey leaves the keyword out
        /// of both halves, so the last two lines put "Set " and "Where " back in front through
        /// AddStrBefore.
        /// </summary>
        public void DivideUpdateSQLStr(string UpdateSQLStr, out string UpdateStr, out string SetStr, out string WhereStr)
        {
            string s = "";
            // All three outputs start as "" so that each one has a value before the Util calls
            // assign it.
            UpdateStr = "";
            SetStr = "";
            WhereStr = "";
            Util.DivideStrAtKeyStr("Set", UpdateSQLStr, out UpdateStr, out s
                , new TSQLSearchPosOptions[] { TSQLSearchPosOptions.OpWordSearch, TSQLSearchPosOptions.OpExceptKakko }
                , TDivideStrOpt.OpExceptKey);
            // Works on the text after "Set" only, so a "Where" inside the head of the statement is
            // never matched.
            Util.DivideStrAtKeyStr("Where", s, out SetStr, out WhereStr
                , new TSQLSearchPosOptions[] { TSQLSearchPosOptions.OpWordSearch, TSQLSearchPosOptions.OpExceptKakko }
                , TDivideStrOpt.OpExceptKey);
            SetStr = Util.AddStrBefore("Set ", SetStr);
            WhereStr = Util.AddStrBefore("Where ", WhereStr);
        }

        /// <summary>
        /// Forwards the call to SQL.Lib with its last argument fixed to true. The two arrays are
        /// passed by ref and filled by that call.
        /// </summary>
        public void SetWherePredicateArray(string WhereStr, ref string[] PredicateArrayStr, ref string[] AndOrArrayStr)
        {
            SQL.Lib.SetWherePredicateArray(WhereStr, ref PredicateArrayStr, ref AndOrArrayStr, true);
        }




         /// <summary>
         /// SQL.Lib returns the alias part of a table expression.
         /// </summary>
         public string GetTableBetuName(string TableStr)
        {
            return SQL.Lib.GetTableBetuName(TableStr);
        }


        /// <summary>
        /// Rewrites every "ShiboriBetu." prefix in WhereSQL to the given alias. A dot is added to
        /// the alias if it lacks one, so "T1" turns "ShiboriBetu.CODE" into "T1.CODE". An empty
        /// alias removes the prefix and leaves "CODE". A null ChgtoBetu throws at Trim.
        /// </summary>
        public string ChgWhereBetu(string WhereSQL, string ChgtoBetu)
        {
            ChgtoBetu = ChgtoBetu.Trim();
            if (!TextExtensions.isNull(ChgtoBetu) && !ChgtoBetu.EndsWith("."))
            {
                ChgtoBetu = ChgtoBetu + ".";
            }
            return WhereSQL.Replace("ShiboriBetu.", ChgtoBetu);
        }

        /// <summary>
        /// This method and the comparison helpers after it pass their arguments straight through to
        /// the SQL object. The database-specific null tests and comparisons are written there.
        /// </summary>
        public string IsNull(string Field, bool ForceNoUnicode = false)
        {
            return SQL.IsNull(Field, ForceNoUnicode);
        }

        public string IsNotNull(string Field, bool ForceNoUnicode = false)
        {
            return SQL.IsNotNull(Field, ForceNoUnicode);
        }

        public string IsNotNullForTextVal(string Field)
        {
            return SQL.IsNotNullForTextVal(Field);
        }

         public string EqChkNull(string Field, string str)
        {
            return SQL.EqChkNull(Field, str);
        }

       public string NotEqStr(string Field, string SearchStr)
        {
            return SQL.NotEqStr(Field, SearchStr);
        }

        public string NotEqOrNull(string Field, string value)
        {
            return SQL.NotEqOrNull(Field, value);
        }

        public string NotEqOrNullW(string Field, string value)
        {
            return SQL.NotEqOrNullW(Field, value);
        }

        public string NotInOrNull(string Field, string value)
        {
            return SQL.NotInOrNull(Field, value);
        }

        public string NotEqHikaku(string Field, string value)
        {
            return SQL.NotEqHikaku(Field, value);
        }


        /// <summary>
        /// Builds one select item per comma-separated field, taking the main alias's column and
        /// falling back to the other alias's column when the main one is null. With fields "A" and
        /// aliases "h" and "o" the item is "(case when h.A is null then o.A else h.A end) as A". If
        /// both aliases are empty, OrgFldsStr is returned without change, apart from the trailing
        /// comma.
        /// </summary>
        public string NullFuncMultiField(string OrgFldsStr, string MainBetumei, string OtherBetumei, bool Kanma = true)
        {
            string str = OrgFldsStr;
            if (TextExtensions.isNotNull(MainBetumei) || TextExtensions.isNotNull(OtherBetumei))
            {
                str = "";
                // Each alias gets a dot only when it is not empty. An empty alias therefore writes
                // the bare field name on its side of the case.
                if (TextExtensions.isNotNull(MainBetumei))
                {
                    MainBetumei = MainBetumei + ".";
                }
                if (TextExtensions.isNotNull(OtherBetumei))
                {
                    OtherBetumei = OtherBetumei + ".";
                }


                ArrayList List = new ArrayList();
                List.Clear();
                // CommaText fills List with the separate field names taken from OrgFldsStr.
                TextExtensions.CommaText(List, OrgFldsStr);
                foreach (string Fld in List)
                {
                    string field = Fld;
                    // A field written with an alias and a dot is passed through CutStr on "."
                    // before the new aliases are put in front of it.
                    if (TextExtensions.Pos(field, ".", false) >= 0)
                    {
                        Util.CutStr(".", ref field, false);
                    }

                    // BetweenAddStr adds each item to str, with ",\r\n" used as the separator
                    // between items.
                    str = Util.BetweenAddStr(",\r\n", str,
                        "(case when " + MainBetumei + field + " is null then " + OtherBetumei + field + " else " +
                        MainBetumei + field + " end) as " + field);
                }
            }
            // Kanma adds a trailing ",\r\n" so that another select item can follow.
            if (Kanma)
            {
                str = str + ",\r\n";
            }
            return str;
        }


        /// <summary>
        /// Builds a single select item that chooses between two aliased copies of MainFld,
        /// depending on whether OrgFld is null. For example, "(case when &lt;OrgFld not null&gt;
        /// then h.X else o.X end) as X", where the null test comes from SQL.IsNotNull. As in the
        /// overload above, OrgFld is returned unchanged when both aliases are empty.
        /// </summary>
        public string NullFuncOrgField(string OrgFld, string MainFld, string MainBetumei, string OtherBetumei, bool Kanma = true)
        {
            string str = OrgFld;
            if (TextExtensions.isNotNull(MainBetumei) || TextExtensions.isNotNull(OtherBetumei))
            {
                str = "";
                if (TextExtensions.isNotNull(MainBetumei))
                {
                    MainBetumei = MainBetumei + ".";
                }
                if (TextExtensions.isNotNull(OtherBetumei))
                {
                    OtherBetumei = OtherBetumei + ".";
                }
                // Only the part of MainFld after CutStr's cut is used, both in the case branches
                // and as the output name.
                if (TextExtensions.Pos(MainFld, ".", false) >= 0)
                {
                    Util.CutStr(".", ref MainFld, false);
                }
                str = Util.BetweenAddStr(",\r\n", str,
                        "(case when " + IsNotNull(OrgFld, false) + " then " + MainBetumei + MainFld + " else " +
                        OtherBetumei + MainFld + " end) as " + MainFld);
            }
            if (Kanma)
            {
                str = str + ",\r\n";
            }
            return str;
        }


        /// <summary>
        /// Builds a four-way fallback for each field. The result is the first of Betumei1, Betumei2
        /// or Betumei3 whose column is not null, and otherwise Betumei4's column, even when that
        /// one is null too.
        /// </summary>
        public string NullFuncMultiField(string OrgFldsStr, string Betumei1, string Betumei2, string Betumei3, string Betumei4, bool Kanma = true)
        {
            string str = OrgFldsStr;
            str = "";

            // Unlike the two-alias form, an empty alias is not skipped here: it becomes "." and is
            // written in front of the field. A null alias throws at EndsWith.
            if (!Betumei1.EndsWith("."))
            {
                Betumei1 = Betumei1 + ".";
            }
            if (!Betumei2.EndsWith("."))
            {
                Betumei2 = Betumei2 + ".";
            }
            if (!Betumei3.EndsWith("."))
            {
                Betumei3 = Betumei3 + ".";
            }
            if (!Betumei4.EndsWith("."))
            {
                Betumei4 = Betumei4 + ".";
            }

            ArrayList List = new ArrayList();
            List.Clear();
            TextExtensions.CommaText(List, OrgFldsStr);
            foreach (string Fld in List)
            {
                string field = Fld;
                if (TextExtensions.Pos(field, ".", false) >= 0)
                {
                    Util.CutStr(".", ref field, false);
                }

                str = Util.BetweenAddStr(",\r\n", str,
                    "(case when " + Betumei1 + field + " is not null then " + Betumei1 + field +
                    " when " + Betumei2 + field + " is not null then " + Betumei2 + field +
                    " when " + Betumei3 + field + " is not null then " + Betumei3 + field +
                    " else " + Betumei4 + field + " end) as " + field);
            }
            if (Kanma)
            {
                str = str + ",\r\n";
            }
            return str;
        }

        /// <summary>
        /// Wraps Field in SQL.NullFunc with DefVal, gives it the output name AsStr, and adds a
        /// trailing ",\r\n" when doKanma is set.
        /// </summary>
        public string NullFuncStrAs(string Field, string DefVal, string AsStr, bool doKanma = true)
        {
            string str = SQL.NullFunc(Field, DefVal) + " as " + AsStr;
            if (doKanma)
            {
                str = str + ",\r\n";
            }
            return str;
        }

        /// <summary>
        /// This overload takes the default value as SQL text and passes it to SQL.NullFuncDef.
        /// </summary>
        public string NullFuncNumStrAs(string Field, string DefStr, string AsStr, bool doKanma = true)
        {
            string str = SQL.NullFuncDef(Field, DefStr) + " as " + AsStr;
            if (doKanma)
            {
                str = str + ",\r\n";
            }
            return str;
        }

        /// <summary>
        /// The decimal default is turned into text with decimal.ToString() under the current
        /// culture before SQL.NullFuncNum receives it.
        /// </summary>
        public string NullFuncNumStrAs(string Field, decimal DefVal, string AsStr, bool doKanma = true)
        {
            string str = SQL.NullFuncNum(Field, DefVal.ToString()) + " as " + AsStr;
            if (doKanma)
            {
                str = str + ",\r\n";
            }
            return str;
        }

        /// <summary>
        /// This method and the null helpers below return the SQL object's text for each test or
        /// default without change.
        /// </summary>
        public string NullFuncDefStrField(string StrField, string DefStrField)
        {
            return SQL.NullFuncDefStrField(StrField, DefStrField);
        }

        public string IsNull0(string field)
        {
            return SQL.IsNull0(field);
        }

        public string IsNotNull0(string field)
        {
            return SQL.IsNotNull0(field);
        }

        public string NullFuncNum(string Field, string DefVal)
        {
            return SQL.NullFuncNum(Field, DefVal);
        }

        public string NullFunc0(string Field)
        {
            return SQL.NullFunc0(Field);
        }

        public string NullFuncDefNum(string Field, decimal DefNum)
        {
            return SQL.NullFuncDefNum(Field, DefNum);
        }

        public string NullFuncDefNumField(string NumField, string DefNumField)
        {
            return SQL.NullFuncDefNumField(NumField, DefNumField);
        }



        /// <summary>
        /// Returns "" for an empty str so that no alias is left standing alone. Otherwise it joins
        /// b and str as they are, so b must already end with its dot, as in "T1.".
        /// </summary>
        public string AddBetumei(string b, string str)
        {
            if (TextExtensions.isNull(str))
            {
            return "";
            }
            return b + str;
        }



        /// <summary>
        /// SQL.DateTimeIns writes the date-time literal for str.
        /// </summary>
        public string DateTimeIns(string str)
        {
            return SQL.DateTimeIns(str);
        }

        /// <summary>
        /// Gives the same result as MojiIns called with ForceNoUnicode left at false.
        /// </summary>
        public string QuoteValue(string str)
        {
            return SQL.MojiIns(str);
        }

        public string MojiIns(string str, bool ForceNoUnicode = false)
        {
            return SQL.MojiIns(str, ForceNoUnicode);
        }

        /// <summary>
        /// The literal without the N prefix, as MojiInsS_Null writes it; DataTable.Select
        /// filters take only this form.
        /// </summary>
        public string MojiInsS(string str)
        {
            // SQL.MojiIns is called with ForceNoUnicode set to true.
            return SQL.MojiIns(str, true);
        }

        /// <summary>
        /// Fits str to a fixed-width field: with a pad, str is right-aligned in length characters
        /// by padding on the left (e.g. "12", " ", 5 gives "   12"); with no pad it is returned
        /// as it is, for the caller to cut.
        /// </summary>
        public string MojiInsS(string str, string pad, int length)
        {
            // A null str is treated as "", so with a pad the result is made of pad characters
            // only.
            if (str == null)
            {
                str = "";
            }
            if (string.IsNullOrEmpty(pad))
            {
                return str;
            }
            // The whole pad string is added on the left on each pass, so a pad of more than one
            // character can go past length. For example, "12" with pad "ab" and length 5 grows to
            // "ab12" (4 characters) and then "abab12" (6). A str that is already at length or
            // longer is returned unchanged.
            while (str.Length < length)
            {
                str = pad + str;
            }
            return str;
        }

        /// <summary>
        /// Builds an equality test on Fld. An empty str becomes a null test on Fld instead of a
        /// comparison with an empty literal, so rows where Fld is null match.
        /// </summary>
        public string MojiIns_Null(string str, string Fld)
        {
            if (TextExtensions.isNull(str))
            {
                return IsNull(Fld);
            }
            return Fld + "=" + SQL.MojiIns(str);
        }

        /// <summary>
        /// SQL.MojiInsLarge builds the literal for a large text value.
        /// </summary>
        public string MojiInsLarge(string str)
        {
            return SQL.MojiInsLarge(str);
        }



        /// <summary>
        /// The quoting and cast are both done by SQL.MojiIns_Cast9.
        /// </summary>
        public string MojiIns_Cast(string str)
        {
            return SQL.MojiIns_Cast9(str);
        }



        /// <summary>
        /// Cuts FldVal so that its UTF-8 encoding fits in FldByteSize bytes, but only when the
        /// ledger database's DBType is Oracle. The type is read from AppStartup.LedgerDb and not
        /// from this builder. Every other database gets the value back unchanged.
        /// </summary>
        public string MentByteSize(string FldVal, int FldByteSize)
        {
            string s1 = FldVal;
            switch (AppStartup.LedgerDb.Info.DBType)
            {
                case TDBType.OracleType:
                    Encoding enc = System.Text.Encoding.UTF8;
                    if (enc.GetByteCount(s1) > FldByteSize)
                    {
                        // Keeps the longest leading run of characters whose UTF-8 byte count still
                        // fits. For "aéb" with FldByteSize 2, "a" is 1 byte and "aé" is 3, so the
                        // result is "a".
                        s1 = new string(s1.TakeWhile((c, i) => enc.GetByteCount(s1.Substring(0, i + 1)) <= FldByteSize).ToArray());
                    }
                    break;
                default:
                    break;
            }
            return s1;
        }



        /// <summary>
        /// Builds a quoted literal without using the SQL object. Each single quote is doubled and
        /// the text is wrapped in quotes, so O'Neil gives 'O''Neil' and null gives ''. No prefix is
        /// added and nothing depends on the database type.
        /// </summary>
        public static string MojiIns_static(string str)
        {
            if (str == null)
            {
                str = "";
            }
            str = str.Replace("'", "''");
            return "'" + str + "'";
        }



        /// <summary>
        /// This instance method simply calls the static quoting routine above.
        /// </summary>
        public string QuoteStringValueStatic(string str)
        {
            return MojiIns_static(str);
        }

        /// <summary>
        /// Works like MojiIns_Null, but both the null test and the literal are built with
        /// ForceNoUnicode set to true, which is the form that the MojiInsS comment above requires.
        /// </summary>
        public string MojiInsS_Null(string str, string Fld)
        {
            if (TextExtensions.isNull(str))
            {
                return IsNull(Fld, true);
            }
            return Fld + "=" + SQL.MojiIns(str, true);
        }



        /// <summary>
        /// ParenthesizeNumber and KakkoF return the same text, both taken from SQL.KakkoF.
        /// </summary>
        public string ParenthesizeNumber(decimal v)
        {
            return SQL.KakkoF(v);
        }

        public string KakkoF(decimal v)
        {
            return SQL.KakkoF(v);
        }

        /// <summary>
        /// This method and the joiners below leave the placement of commas, and/or connectives and
        /// clause keywords to the SQL object.
        /// </summary>
        public string SetKakko(string str)
        {
            return SQL.Kakko(str);
        }

        public string CommaPlus(string str)
        {
            return SQL.CommaPlus(str);
        }

        public string PlusComma(string str)
        {
            return SQL.PlusComma(str);
        }

        /// <summary>
        /// The list overload passes the whole list to SQL.BetweenComma.
        /// </summary>
        public string BetweenComma(List<string> List)
        {
            return SQL.BetweenComma(List);
        }

        public string PlusAnd(string str)
        {
            return SQL.PlusAnd(str);
        }

        public string AndPlus(string str)
        {
            return SQL.AndPlus(str);
        }

        public string BetweenAnd(string Str1, string Str2)
        {
            return SQL.BetweenAnd(Str1, Str2);
        }

        /// <summary>
        /// The list overload passes the whole list to SQL.BetweenAnd.
        /// </summary>
        public string BetweenAnd(List<string> list)
        {
            return SQL.BetweenAnd(list);
        }

        public string BetweenOr(string str1, string str2)
        {
            return SQL.BetweenOr(str1, str2);
        }

        public string PlusOr(string str)
        {
            return SQL.PlusOr(str);
        }

        public string OrPlus(string str)
        {
            return SQL.OrPlus(str);
        }

        /// <summary>
        /// PlusSelect, PlusWhere, PlusFrom and PlusOrderBy each ask the SQL object to attach the
        /// matching clause keyword to the given text.
        /// </summary>
        public string PlusSelect(string selectStr)
        {
            return SQL.PlusSelect(selectStr);
        }

        public string PlusWhere(string str)
        {
            return SQL.PlusWhere(str);
        }

        public string PlusFrom(string str)
        {
            return SQL.PlusFrom(str);
        }

        public string PlusOrderBy(string str)
        {
            return SQL.PlusOrderBy(str);
        }

        /// <summary>
        /// SQL.SQLLen builds the length expression that suits the database.
        /// </summary>
        public string SQLLen(string FieldStr)
        {
            return SQL.SQLLen(FieldStr);
        }


        //--where1文追加


        public string MakePOrderEKBStr(string po, int pe, int k, int b, string betu = "")
        {
            if (TextExtensions.isNotNull(betu) && !betu.EndsWith("."))
            {
                betu += ".";
            }
            return " " + betu + "PORDER=" + QuoteValue(po) + " and " + betu + "PEDA=" + pe.ToString() + " and " +
                betu + "KBAN=" + k.ToString() + " and " + betu + "BUN=" + b.ToString();
        }

        /// <summary>
        /// Gives the same result as MakePOrderEKBStr, except that a b of 0 is written as BUN=1.
        /// </summary>
        public string MakePOrderEKB1Str(string po, int pe, int k, int b, string betu = "")
        {
            if (TextExtensions.isNotNull(betu) && !betu.EndsWith("."))
            {
                betu += ".";
            }
            if (b == 0)
            {
                b = 1;
            }
            return " " + betu + "PORDER=" + QuoteValue(po) + " and " + betu + "PEDA=" + pe.ToString() + " and " +
                betu + "KBAN=" + k.ToString() + " and " + betu + "BUN=" + b.ToString();
        }

        /// <summary>
        /// Matches PORDER, PEDA and KBAN. KBAN is 0 when k is not passed.
        /// </summary>
        public string MakePOrderEKStr(string po, int pe, int k = 0, string betu = "")
        {
            if (TextExtensions.isNotNull(betu) && !betu.EndsWith("."))
            {
                betu += ".";
            }
            return " " + betu + "PORDER=" + QuoteValue(po) + " and " + betu + "PEDA=" + pe.ToString() + " and " +
                betu + "KBAN=" + k.ToString();
        }

        /// <summary>
        /// Matches PORDER, PEDA, KBAN and IBAN.
        /// </summary>
        public string MakePOrderEKIStr(string po, int pe, int k, int i, string betu = "")
        {
            if (TextExtensions.isNotNull(betu) && !betu.EndsWith("."))
            {
                betu += ".";
            }
            return " " + betu + "PORDER=" + QuoteValue(po) + " and " + betu + "PEDA=" + pe.ToString() + " and " +
                betu + "KBAN=" + k.ToString() + " and " + betu + "IBAN=" + i.ToString();
        }

        /// <summary>
        /// Matches PORDER and PEDA only.
        /// </summary>
        public string MakePOrderEStr(string po, int pe, string betu = "")
        {
            if (TextExtensions.isNotNull(betu) && !betu.EndsWith("."))
            {
                betu += ".";
            }
            return " " + betu + "PORDER=" + QuoteValue(po) + " and " + betu + "PEDA=" + pe.ToString();
        }

        /// <summary>
        /// Matches PORDER, PEDA and BUN, without KBAN.
        /// </summary>
        public string MakePOrderEBStr(string po, int pe, int bn, string betu = "")
        {
            if (TextExtensions.isNotNull(betu) && !betu.EndsWith("."))
            {
                betu += ".";
            }
            return " " + betu + "PORDER=" + QuoteValue(po) + " and " + betu + "PEDA=" + pe.ToString() + " and " +
                betu + "BUN=" + bn.ToString();
        }

        /// <summary>
        /// Matches the PAYORDER/PAYEDA pair, with the same alias and quoting rules as the PORDER
        /// builders.
        /// </summary>
        public string MakePayOrderEStr(string po, int pe, string betu = "")
        {
            if (TextExtensions.isNotNull(betu) && !betu.EndsWith("."))
            {
                betu += ".";
            }
            return " " + betu + "PAYORDER=" + QuoteValue(po) + " and " + betu + "PAYEDA=" + pe.ToString();
        }
        /// <summary>
        /// Matches the SKYORDER/SKYEDA pair.
        /// </summary>
        public string MakeSkyOrderEStr(string po, int pe, string betu = "")
        {
            if (TextExtensions.isNotNull(betu) && !betu.EndsWith("."))
            {
                betu += ".";
            }
            return " " + betu + "SKYORDER=" + QuoteValue(po) + " and " + betu + "SKYEDA=" + pe.ToString();
        }

        /// <summary>
        /// Matches PAYORDER, PAYEDA and BUN.
        /// </summary>
        public string MakePayOrderEBStr(string po, int pe, int bn, string betu = "")
        {
            if (TextExtensions.isNotNull(betu) && !betu.EndsWith("."))
            {
                betu += ".";
            }
            return " " + betu + "PAYORDER=" + QuoteValue(po) + " and " + betu + "PAYEDA=" + pe.ToString() + " and " +
                betu + "BUN=" + bn.ToString();
        }
        /// <summary>
        /// Matches SKYORDER, SKYEDA and BUN.
        /// </summary>
        public string MakeSkyOrderEBStr(string po, int pe, int bn, string betu = "")
        {
            if (TextExtensions.isNotNull(betu) && !betu.EndsWith("."))
            {
                betu += ".";
            }
            return " " + betu + "SKYORDER=" + QuoteValue(po) + " and " + betu + "SKYEDA=" + pe.ToString() + " and " +
                betu + "BUN=" + bn.ToString();
        }

        /// <summary>
        /// Matches NNUM alone, with po quoted by QuoteValue.
        /// </summary>
        public string MakeNnumEBStr(string po, string betu = "")
        {
            if (TextExtensions.isNotNull(betu) && !betu.EndsWith("."))
            {
                betu += ".";
            }
            return " " + betu + "NNUM=" + QuoteValue(po);
        }

        /// <summary>
        /// Matches NNUM and NEDA.
        /// </summary>
        public string MakeNnumEStr(string po, int eda, string betu = "")
        {
            if (TextExtensions.isNotNull(betu) && !betu.EndsWith("."))
            {
                betu += ".";
            }
            return " " + betu + "NNUM=" + QuoteValue(po) + " and " + betu + "NEDA=" + eda.ToString();
        }

        /// <summary>
        /// Matches PORDER and PEDA, plus CODE as a quoted literal.
        /// </summary>
        public string MakePOrderECodeStr(string po, int pe, string code, string betu = "")
        {
            if (TextExtensions.isNotNull(betu) && !betu.EndsWith("."))
            {
                betu += ".";
            }
            return " " + betu + "PORDER=" + QuoteValue(po) + " and " + betu + "PEDA=" + pe.ToString() +
                " and " + betu + "CODE=" + QuoteValue(code);
        }

        /// <summary>
        /// Adds a quoted BUMO match to the PORDER/PEDA/CODE match.
        /// </summary>
        public string MakePOrderECodeBumoStr(string po, int pe, string code, string bumo, string betu = "")
        {
            if (TextExtensions.isNotNull(betu) && !betu.EndsWith("."))
            {
                betu += ".";
            }
            return " " + betu + "PORDER=" + QuoteValue(po) + " and " + betu + "PEDA=" + pe.ToString() +
                " and " + betu + "CODE=" + QuoteValue(code) + " and " + betu + "BUMO=" + QuoteValue(bumo);
        }

        /// <summary>
        /// Adds an unquoted numeric HID match to the PORDER/PEDA/CODE match.
        /// </summary>
        public string MakePOrderECodeHIDStr(string po, int pe, string code, int hid, string betu = "")
        {
            if (TextExtensions.isNotNull(betu) && !betu.EndsWith("."))
            {
                betu += ".";
            }
            return " " + betu + "PORDER=" + QuoteValue(po) + " and " + betu + "PEDA=" + pe.ToString() +
                " and " + betu + "CODE=" + QuoteValue(code) + " and " + betu + "HID=" + hid.ToString();
        }

        /// <summary>
        /// Adds the HID match and a quoted FROMHR match to the PORDER/PEDA/CODE match.
        /// </summary>
        public string MakePOrderECodeHIDFromHRStr(string po, int pe, string code, int hid, string fromHR, string betu = "")
        {
            if (TextExtensions.isNotNull(betu) && !betu.EndsWith("."))
            {
                betu += ".";
            }
            return " " + betu + "PORDER=" + QuoteValue(po) + " and " + betu + "PEDA=" + pe.ToString() +
                " and " + betu + "CODE=" + QuoteValue(code) + " and " + betu + "HID=" + hid.ToString() +
                " and " + betu + "FROMHR=" + QuoteValue(fromHR);
        }

    }
}
