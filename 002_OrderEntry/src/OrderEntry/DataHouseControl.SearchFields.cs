/*
 * Builds three things for a shared grid control: the lookup of fields that have a search button,
 * the list of grid columns that must not be edited, and the SQL where clause that finds the
 * database row behind a changed grid row. AddSearchFieldList fills SearchFieldList once from a
 * fixed table, then rebuilds the extension-field lists from the first of three extension-field
 * queries that returns data, and copies each record's button type into Dict.
 * MakeColumnsReadOnlyList builds ColumnsReadOnlyList from the grid field string, the grid's
 * columns, global lists, ReadOnlyStr and ZokuseiStr, then gives copies to BaseReadOnlyList and
 * MeisaiReadOnlyList. MakeWhereStr turns the original values of the main-table columns of a
 * DataRow into " and "-joined conditions. Both MakeColumnsReadOnlyList and MakeWhereStr use
 * LstMainTblField: its fields stay editable, and only they identify the row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Collections;
using AlneNix;

namespace OrderEntry
{
    /// <summary>
    /// 共通グリッドビューのクラスの継承クラスです。
    /// </summary>
    public partial class DataHouseControl : UserControl
    {
        /// <summary>
        /// 検索対象フィールドリストにセットします
        /// </summary>
        /// <param name="FromEfld">false:拡張フィールドからも取得、true:固定フィールドのみ</param>
        public void AddSearchFieldList(bool FromEfld = false)
        {
            // The fixed part is filled only while SearchFieldList is empty, so later calls keep
            // what the first call added and never add the same keys again.
            if (SearchFieldList.Count <= 0)
            {
                #region 検索対象フィールド固定
                // Each key gets its own TFrmMsgRc, because rc is given a new instance before every
                // Add.
                TFrmMsgRc rc;

                /* 品目コード */
                rc = new TFrmMsgRc();
                // Forms holds the form names listed for the key, or null when none are listed; Msg
                // is the translated text shown for the key.
                rc.Forms = new string[] { "MItem" };
                rc.Msg = AlneNix.MessageTranslator.TransMsg(30015);// "品目"
                SearchFieldList.Add("CODE", rc);


                // MAINBUMO, NEXTBUMO, VENDOR and CARRIER use the same message as BUMO but list no
                // forms.
                rc = new TFrmMsgRc();
                rc.Forms = null;
                rc.Msg = AlneNix.MessageTranslator.TransMsg(26370);// "部署"
                SearchFieldList.Add("MAINBUMO", rc);

                rc = new TFrmMsgRc();
                rc.Forms = new string[] { "MSect" };
                rc.Msg = AlneNix.MessageTranslator.TransMsg(26370);// "部署"
                SearchFieldList.Add("BUMO", rc);

                rc = new TFrmMsgRc();
                rc.Forms = null;
                rc.Msg = AlneNix.MessageTranslator.TransMsg(26370);// "部署"
                SearchFieldList.Add("NEXTBUMO", rc);

                rc = new TFrmMsgRc();
                rc.Forms = null;
                rc.Msg = AlneNix.MessageTranslator.TransMsg(35777);// "保管場所"
                SearchFieldList.Add("HOKAN", rc);

                rc = new TFrmMsgRc();
                rc.Forms = null;
                rc.Msg = AlneNix.MessageTranslator.TransMsg(26370);// "部署"
                SearchFieldList.Add("VENDOR", rc);

                rc = new TFrmMsgRc();
                rc.Forms = null;
                rc.Msg = AlneNix.MessageTranslator.TransMsg(30015);// "品目"
                SearchFieldList.Add("KCODE", rc);

                rc = new TFrmMsgRc();
                rc.Forms = null;
                rc.Msg = AlneNix.MessageTranslator.TransMsg(30015);// "品目"
                SearchFieldList.Add("MOTOCODE", rc);

                /* 新品番 */
                rc = new TFrmMsgRc();
                rc.Forms = null;
                rc.Msg = AlneNix.MessageTranslator.TransMsg(30015);// "品目"
                SearchFieldList.Add("NEWCODE", rc);

                /* 親品番 */
                rc = new TFrmMsgRc();
                rc.Forms = new string[] { "VRsrv" };
                rc.Msg = AlneNix.MessageTranslator.TransMsg(30015);// "品目"
                SearchFieldList.Add("OYACODE", rc);


                rc = new TFrmMsgRc();
                rc.Forms = new string[] { "MCurr" };
                rc.Msg = AlneNix.MessageTranslator.TransMsg(35535);// "通貨"
                SearchFieldList.Add("CURRE", rc);

                rc = new TFrmMsgRc();
                rc.Forms = new string[] { "MCust" };
                rc.Msg = AlneNix.MessageTranslator.TransMsg(26371);// "客先"
                SearchFieldList.Add("CUST", rc);

                rc = new TFrmMsgRc();
                rc.Forms = null;
                rc.Msg = AlneNix.MessageTranslator.TransMsg(26371);// "客先"
                SearchFieldList.Add("NOUBA", rc);


                /* ｗ処理 (mWORK) */
                rc = new TFrmMsgRc();
                rc.Forms = new string[] { "MWork" };
                rc.Msg = AlneNix.MessageTranslator.TransMsg(26372);// "w処理
                SearchFieldList.Add("WCODE", rc);

                rc = new TFrmMsgRc();
                rc.Forms = new string[] { "MBaik" };
                rc.Msg = AlneNix.MessageTranslator.TransMsg(30016);// "貝先"
                SearchFieldList.Add("CCODE", rc);

                /* 子工程 */
                rc = new TFrmMsgRc();
                rc.Forms = new string[] { "MKout" };
                rc.Msg = AlneNix.MessageTranslator.TransMsg(26373);// "外注工程"
                SearchFieldList.Add("JCODE", rc);

                /* 新工程 */
                rc = new TFrmMsgRc();
                rc.Forms = null;
                rc.Msg = AlneNix.MessageTranslator.TransMsg(26373);// "外注工程"
                SearchFieldList.Add("NEWJCODE", rc);

                rc = new TFrmMsgRc();
                rc.Forms = null;
                rc.Msg = AlneNix.MessageTranslator.TransMsg(26373);// "外注工程"
                SearchFieldList.Add("MOTOJCODE", rc);
                /* 担当者 */
                rc = new TFrmMsgRc();
                rc.Forms = new string[] { "MWMan" };
                rc.Msg = AlneNix.MessageTranslator.TransMsg(32510);// "担当者"
                SearchFieldList.Add("WMAN", rc);

                /* 銀行 */
                rc = new TFrmMsgRc();
                rc.Forms = new string[] { "MBank" };
                rc.Msg = AlneNix.MessageTranslator.TransMsg(32511);// "銀行情報"
                SearchFieldList.Add("BANK", rc);

                /* 指示書番号 */
                rc = new TFrmMsgRc();
                // SORDER lists two form names; every other fixed entry lists one or none.
                rc.Forms = new string[] { "JList", "JRece" };
                rc.Msg = AlneNix.MessageTranslator.TransMsg(26375);// "手配"
                SearchFieldList.Add("SORDER", rc);

                /* 補給指示書番号 */
                rc = new TFrmMsgRc();
                rc.Forms = null;
                rc.Msg = AlneNix.MessageTranslator.TransMsg(26375);// "手配"
                SearchFieldList.Add("HIKIORDER", rc);

                /* 製番 */
                rc = new TFrmMsgRc();
                rc.Forms = new string[] { "PMfct" };
                rc.Msg = AlneNix.MessageTranslator.TransMsg(32512);// "製造番号管理"
                SearchFieldList.Add("SEIBAN", rc);


                rc = new TFrmMsgRc();
                rc.Forms = null;
                rc.Msg = AlneNix.MessageTranslator.TransMsg(33744);// "工程"
                SearchFieldList.Add("PCODE", rc);

                /* 注文書 */
                rc = new TFrmMsgRc();
                rc.Forms = null;
                rc.Msg = AlneNix.MessageTranslator.TransMsg(33998);// "注文"
                SearchFieldList.Add("IPORDER", rc);

                /* 車輌 */
                rc = new TFrmMsgRc();
                rc.Forms = new string[] { "MVhcl" };
                rc.Msg = AlneNix.MessageTranslator.TransMsg(38332);// "車輌マスター"
                SearchFieldList.Add("VEHICLE", rc);

                rc = new TFrmMsgRc();
                rc.Forms = null;
                rc.Msg = AlneNix.MessageTranslator.TransMsg(26370);// "部署"
                SearchFieldList.Add("CARRIER", rc);

                /* 支払先 */
                rc = new TFrmMsgRc();
                rc.Forms = new string[] { "MPay" };
                rc.Msg = AlneNix.MessageTranslator.TransMsg(44094);// "支払先マスター"
                SearchFieldList.Add("PAYEECODE", rc);


            #endregion
            }

            // When FromEfld is true the method stops after the fixed part, so the extension lists
            // keep whatever an earlier call left in them.
            if (!FromEfld)
            {
                // These three lists are emptied before they are rebuilt.
                // UserSearchFormFieldListOfEfld is not emptied, and the ContainsKey check further
                // down keeps its earlier entries.
                SearchFieldListOfEfld.Clear();
                CalendarBtnTypeFieldListOfEfld.Clear();
                TenKeyBtnTypeFieldListOfEfld.Clear();
                AlneNix.FieldDataAccess eRecord = new AlneNix.FieldDataAccess();
                // Reads TEXTVAL from the management table for the row GROUPS / MYUSERID of the
                // current user. The result is the user id used by the second extension-field
                // query.
                string userid = AlneNix.AppStartup.ReportDb.GetStr("select TEXTVAL "
                                               + " from " + AlneNix.AppStartup.MngeTbl
                                               + " where SECTION=" + Sql.MojiIns("GROUPS")
                                               + " and ENTRY=" + Sql.MojiIns("MYUSERID")
                                               + " and USERID=" + Sql.MojiIns(AlneNix.AppGlobals.MyUserID));

                // Tries three owners in order: the current user at GROUPLEVEL MaxDataCount99, then
                // the user id read above at GROUPLEVEL 1, then "ALL" at GROUPLEVEL 0. The negated
                // GetSQL calls are joined with &&, so evaluation stops at the first call that
                // returns true. For example, if the first query succeeds, its negation is false,
                // the second and third queries never run, and eRecord holds the current user's
                // rows ordered by SEQ.
                if ((!eRecord.GetSQL("select * from " + AlneNix.AppStartup.EfldTbl
                                      + " where USERID=" + Sql.MojiIns(AlneNix.AppGlobals.MyUserID)
                                      + " and FORM=" + Sql.MojiIns(FrmName.ToUpper())
                                      + " and DATANUM=" + gNum.ToString()
                                      + " and LANG=" + Sql.MojiIns(MessageTranslator.ReadLanguage.ToUpper())
                                      + " and GROUPLEVEL=" + AlneNix.AppGlobals.MaxDataCount99.ToString()
                                      + " Order by SEQ")
                    //// そのユーザーの拡張フィールドでとってくれるかな
                    && (!eRecord.GetSQL("select * from " + AlneNix.AppStartup.EfldTbl /// 親フィールドでとってくれるかな
                                         + " where USERID=" + Sql.MojiIns(userid)
                                         + " and FORM=" + Sql.MojiIns(FrmName.ToUpper())
                                         + " and DATANUM=" + gNum.ToString()
                                         + " and LANG=" + Sql.MojiIns(MessageTranslator.ReadLanguage.ToUpper())
                                         + " and GROUPLEVEL=1"
                                         + " Order by SEQ")
                        && (!eRecord.GetSQL("select * from " + AlneNix.AppStartup.EfldTbl /// 全てのユーザーのでとってくれるかな
                                         + " where USERID=" + Sql.MojiIns("ALL")
                                         + " and FORM=" + Sql.MojiIns(FrmName.ToUpper())
                                         + " and DATANUM=" + gNum.ToString()
                                         + " and LANG=" + Sql.MojiIns(MessageTranslator.ReadLanguage.ToUpper())
                                         + " and GROUPLEVEL=0"
                                         + " Order by SEQ")))))
                {

                    // Returns only when all three queries fail. The extension lists have already
                    // been cleared, and SearchFieldList keeps its fixed entries.
                    return; ///取れなかったらもう取らない
                }

                TFrmMsgRc eRc = new TFrmMsgRc();
                // The body runs before Next is first called, so the record that is current after
                // the successful query is handled first.
                do
                {
                    // Covers the button types that open a search. A field already in the fixed
                    // SearchFieldList fails this test, so the fixed entry wins and the record
                    // falls through to the later branches.
                    if (TextExtensions.In(eRecord.BtnType, new int[] {
                         (int)AlneNix.FrmLooksPtn.itemcdBtn,
                         (int)AlneNix.FrmLooksPtn.bumoBtn,
                         (int)AlneNix.FrmLooksPtn.custcdBtn,
                         (int)AlneNix.FrmLooksPtn.priceunitBtn,
                         (int)AlneNix.FrmLooksPtn.CIQ_Btn,
                         (int)AlneNix.FrmLooksPtn.currencyBtn,
                         (int)AlneNix.FrmLooksPtn.vendorstore,
                         (int)AlneNix.FrmLooksPtn.workBtn,
                         (int)AlneNix.FrmLooksPtn.processBtn,
                         (int)AlneNix.FrmLooksPtn.sakuhinBtn,
                         (int)AlneNix.FrmLooksPtn.jlineBtn,
                         (int)AlneNix.FrmLooksPtn.tanakaBtn,
                         (int)AlneNix.FrmLooksPtn.jrecBtn,
                         (int)AlneNix.FrmLooksPtn.MoldBtnOnly,
                         (int)AlneNix.FrmLooksPtn.hatyakuBtn,
                         (int)AlneNix.FrmLooksPtn.sorderBtn,
                         (int)AlneNix.FrmLooksPtn.baikatuBtn,
                         (int)AlneNix.FrmLooksPtn.bankBtn,
                         (int)AlneNix.FrmLooksPtn.wmanBtn,
                         (int)AlneNix.FrmLooksPtn.pBtn,
                         (int)AlneNix.FrmLooksPtn.commonBtn,
                         (int)AlneNix.FrmLooksPtn.vehiBtn,
                         (int)AlneNix.FrmLooksPtn.payeeBtn,
                         (int)AlneNix.FrmLooksPtn.iporderBtn
                        }) && !SearchFieldList.ContainsKey(eRecord.Field))
                    {
                        // BtnType is a single value and each inner test names one type, so at most
                        // one of these blocks adds the field. Unlike the fixed entries, every
                        // extension entry is added with Forms set to null.
                        if (TextExtensions.In(eRecord.BtnType, new int[] { (int)AlneNix.FrmLooksPtn.itemcdBtn }))
                        {
                            eRc.Forms = null;
                            eRc.Msg = AlneNix.MessageTranslator.TransMsg(30015);// "品目"
                            SearchFieldListOfEfld.Add(eRecord.Field, eRc);
                        }
                        if (TextExtensions.In(eRecord.BtnType, new int[] { (int)AlneNix.FrmLooksPtn.bumoBtn }))
                        {
                            eRc.Forms = null;
                            eRc.Msg = AlneNix.MessageTranslator.TransMsg(26370);// "部署"
                            SearchFieldListOfEfld.Add(eRecord.Field, eRc);
                        }
                        if (TextExtensions.In(eRecord.BtnType, new int[] { (int)AlneNix.FrmLooksPtn.custcdBtn }))
                        {
                            eRc.Forms = null;
                            eRc.Msg = AlneNix.MessageTranslator.TransMsg(26371);// "客先"
                            SearchFieldListOfEfld.Add(eRecord.Field, eRc);
                        }
                        if (TextExtensions.In(eRecord.BtnType, new int[] { (int)AlneNix.FrmLooksPtn.priceunitBtn }))
                        {
                            eRc.Forms = null;
                            eRc.Msg = AlneNix.MessageTranslator.TransMsg(34842);// "見積単価要素"
                            SearchFieldListOfEfld.Add(eRecord.Field, eRc);
                        }
                        if (TextExtensions.In(eRecord.BtnType, new int[] { (int)AlneNix.FrmLooksPtn.CIQ_Btn }))
                        {
                            eRc.Forms = null;
                            eRc.Msg = AlneNix.MessageTranslator.TransMsg(34844);// "見積相見積集計"
                            SearchFieldListOfEfld.Add(eRecord.Field, eRc);
                        }
                        if (TextExtensions.In(eRecord.BtnType, new int[] { (int)AlneNix.FrmLooksPtn.currencyBtn }))
                        {
                            eRc.Forms = null;
                            eRc.Msg = AlneNix.MessageTranslator.TransMsg(35535);// "通貨"
                            SearchFieldListOfEfld.Add(eRecord.Field, eRc);
                        }
                        if (TextExtensions.In(eRecord.BtnType, new int[] { (int)AlneNix.FrmLooksPtn.vendorstore }))
                        {
                            eRc.Forms = null;
                            eRc.Msg = AlneNix.MessageTranslator.TransMsg(35777);// "保管場所"
                            SearchFieldListOfEfld.Add(eRecord.Field, eRc);
                        }
                        if (TextExtensions.In(eRecord.BtnType, new int[] { (int)AlneNix.FrmLooksPtn.workBtn }))
                        {
                            eRc.Forms = null;
                            eRc.Msg = AlneNix.MessageTranslator.TransMsg(26372);// "ｗ処理
                            SearchFieldListOfEfld.Add(eRecord.Field, eRc);
                        }
                        if (TextExtensions.In(eRecord.BtnType, new int[] { (int)AlneNix.FrmLooksPtn.processBtn }))
                        {
                            eRc.Forms = null;
                            eRc.Msg = AlneNix.MessageTranslator.TransMsg(26373);// "外注工程"
                            SearchFieldListOfEfld.Add(eRecord.Field, eRc);
                        }
                        if (TextExtensions.In(eRecord.BtnType, new int[] { (int)AlneNix.FrmLooksPtn.sakuhinBtn }))
                        {
                            eRc.Forms = null;
                            eRc.Msg = AlneNix.MessageTranslator.TransMsg(28364);// "作品"
                            SearchFieldListOfEfld.Add(eRecord.Field, eRc);
                        }
                        if (TextExtensions.In(eRecord.BtnType, new int[] { (int)AlneNix.FrmLooksPtn.jlineBtn }))
                        {
                            eRc.Forms = null;
                            eRc.Msg = AlneNix.MessageTranslator.TransMsg(34240);// "外注指示書"
                            SearchFieldListOfEfld.Add(eRecord.Field, eRc);
                        }
                        if (TextExtensions.In(eRecord.BtnType, new int[] { (int)AlneNix.FrmLooksPtn.tanakaBtn }))
                        {
                            eRc.Forms = null;
                            eRc.Msg = AlneNix.MessageTranslator.TransMsg(41582);
                            SearchFieldListOfEfld.Add(eRecord.Field, eRc);
                        }
                        if (TextExtensions.In(eRecord.BtnType, new int[] { (int)AlneNix.FrmLooksPtn.jrecBtn }))
                        {
                            eRc.Forms = null;
                            eRc.Msg = AlneNix.MessageTranslator.TransMsg(32631);// "外注受入"
                            SearchFieldListOfEfld.Add(eRecord.Field, eRc);
                        }
                        if (TextExtensions.In(eRecord.BtnType, new int[] { (int)AlneNix.FrmLooksPtn.MoldBtnOnly }))
                        {
                            eRc.Forms = null;
                            eRc.Msg = AlneNix.MessageTranslator.TransMsg(33369);// "金型"
                            SearchFieldListOfEfld.Add(eRecord.Field, eRc);
                        }
                        if (TextExtensions.In(eRecord.BtnType, new int[] { (int)AlneNix.FrmLooksPtn.hatyakuBtn }))
                        {
                            eRc.Forms = null;
                            eRc.Msg = AlneNix.MessageTranslator.TransMsg(33572);// "配賦"
                            SearchFieldListOfEfld.Add(eRecord.Field, eRc);
                        }
                        if (TextExtensions.In(eRecord.BtnType, new int[] { (int)AlneNix.FrmLooksPtn.sorderBtn }))
                        {
                            eRc.Forms = null;
                            eRc.Msg = AlneNix.MessageTranslator.TransMsg(26375);// "手配"
                            SearchFieldListOfEfld.Add(eRecord.Field, eRc);
                        }
                        if (TextExtensions.In(eRecord.BtnType, new int[] { (int)AlneNix.FrmLooksPtn.baikatuBtn }))
                        {
                            eRc.Forms = null;
                            eRc.Msg = AlneNix.MessageTranslator.TransMsg(30016);// "貝先"
                            SearchFieldListOfEfld.Add(eRecord.Field, eRc);
                        }
                        if (TextExtensions.In(eRecord.BtnType, new int[] { (int)AlneNix.FrmLooksPtn.bankBtn }))
                        {
                            eRc.Forms = null;
                            eRc.Msg = AlneNix.MessageTranslator.TransMsg(32511);// "銀行情報"
                            SearchFieldListOfEfld.Add(eRecord.Field, eRc);
                        }
                        if (TextExtensions.In(eRecord.BtnType, new int[] { (int)AlneNix.FrmLooksPtn.wmanBtn }))
                        {
                            eRc.Forms = null;
                            eRc.Msg = AlneNix.MessageTranslator.TransMsg(32510);// "担当者"
                            SearchFieldListOfEfld.Add(eRecord.Field, eRc);
                        }
                        if (TextExtensions.In(eRecord.BtnType, new int[] { (int)AlneNix.FrmLooksPtn.pBtn }))
                        {
                            eRc.Forms = null;
                            eRc.Msg = AlneNix.MessageTranslator.TransMsg(33744);// "工程"
                            SearchFieldListOfEfld.Add(eRecord.Field, eRc);
                        }
                        if (TextExtensions.In(eRecord.BtnType, new int[] { (int)AlneNix.FrmLooksPtn.commonBtn }))
                        {
                            eRc.Forms = null;
                            eRc.Msg = AlneNix.MessageTranslator.TransMsg(34020);// "共通項目設定"
                            SearchFieldListOfEfld.Add(eRecord.Field, eRc);
                        }
                        if (TextExtensions.In(eRecord.BtnType, new int[] { (int)AlneNix.FrmLooksPtn.vehiBtn }))
                        {
                            eRc.Forms = null;
                            eRc.Msg = AlneNix.MessageTranslator.TransMsg(38332);// "車輌"
                            SearchFieldListOfEfld.Add(eRecord.Field, eRc);
                        }
                        if (TextExtensions.In(eRecord.BtnType, new int[] { (int)AlneNix.FrmLooksPtn.payeeBtn }))
                        {
                            eRc.Forms = null;
                            eRc.Msg = AlneNix.MessageTranslator.TransMsg(44094);// "支払先"
                            SearchFieldListOfEfld.Add(eRecord.Field, eRc);
                        }
                        if (TextExtensions.In(eRecord.BtnType, new int[] { (int)AlneNix.FrmLooksPtn.iporderBtn }))
                        {
                            eRc.Forms = null;
                            eRc.Msg = AlneNix.MessageTranslator.TransMsg(44097);// "仕入注文書番号"
                            SearchFieldListOfEfld.Add(eRecord.Field, eRc);
                        }
                    }
                    else if (TextExtensions.In(eRecord.BtnType, new int[] { ((int)AlneNix.FrmLooksPtn.calendarBtn) }))
                    {
                        // Calendar-button fields are kept as names only, and a name already in the
                        // list is not added twice.
                        if (!CalendarBtnTypeFieldListOfEfld.Contains(eRecord.Field))
                        {
                            CalendarBtnTypeFieldListOfEfld.Add(eRecord.Field);
                        }
                    }
                    else if (TextExtensions.In(eRecord.BtnType, new int[] { ((int)AlneNix.FrmLooksPtn.tenkeyBtn) }))
                    {
                        // Ten-key-button fields are collected the same way as calendar fields,
                        // without duplicates.
                        if (!TenKeyBtnTypeFieldListOfEfld.Contains(eRecord.Field))
                        {
                            TenKeyBtnTypeFieldListOfEfld.Add(eRecord.Field);
                        }
                    }
                    else if (eRecord.BtnType >= 10000 && !UserSearchFormFieldListOfEfld.ContainsKey(eRecord.Field))
                    {
                        // A BtnType of 10000 or more is used as a FORMID in EFrmTbl. Two separate
                        // queries read that form's FORMTITLE into Msg and its FORMNAME into
                        // FrmName, and the entry goes to UserSearchFormFieldListOfEfld unless the
                        // field is already there.
                        eRc.Forms = null;
                        eRc.Msg = Sql.GetStr("select FORMTITLE from " + AlneNix.AppStartup.EFrmTbl
                                                 + " where FORMID=" + eRecord.BtnType.ToString());
                        eRc.FrmName = Sql.GetStr("select FORMNAME from " + AlneNix.AppStartup.EFrmTbl
                                                     + " where FORMID=" + eRecord.BtnType.ToString());
                        UserSearchFormFieldListOfEfld.Add(eRecord.Field, eRc);
                    }
                    // Runs for every record, whichever branch above was taken, including fields in
                    // the fixed list. It copies the button type onto the matching Dict entry when
                    // Dict has one.
                    if (Dict.Count > 0 && Dict.ContainsKey(eRecord.Field))
                    {
                        Dict[eRecord.Field].BtnType = eRecord.BtnType;
                    }
                } while (eRecord.Next());
            }
        }

        /// <summary>
        /// グリッドビューの編集禁止カラムリストを作ります。
        /// </summary>
        public void MakeColumnsReadOnlyList()
        {
            // With no SelectOrgStr the method returns before clearing anything, so the existing
            // read-only lists stay as they were.
            if (SelectOrgStr == "") { return; }

            //***********	編集禁止カラムを決定しよう	***********
            ColumnsReadOnlyList.Clear();

            string sa, sb;
            string s = GrdFieldStr.ToUpper();
            // Every name in GrdFieldStr that is not a main-table field becomes read-only. For the
            // BOM detail and item master forms, names containing KOUT are also left editable. For
            // example, with "code,kout1,memo" and CODE in LstMainTblField, other forms get KOUT1
            // and MEMO, while those two forms get only MEMO.
            if (TextExtensions.NotIn(OwnerFrm, new System.Windows.Forms.Form[] { BomDetailForm.CurrentForm, ItemMasterForm.Current }))
            {
                // Each pass cuts the next comma-separated name off the upper-cased copy s and
                // stops once s is empty. GrdFieldStr itself is not changed.
                while (s != "")
                {
                    sb = Messenger.CutStr(",", ref s, false);
                    if (!LstMainTblField.Contains(sb))
                    {
                        ColumnsReadOnlyList.Add(sb);
                    }
                }
            }
            else
            {
                while (s != "")
                {
                    sb = Messenger.CutStr(",", ref s, false);
                    if (!LstMainTblField.Contains(sb) && !sb.Contains("KOUT"))
                    {
                        ColumnsReadOnlyList.Add(sb);
                    }
                }
            }

            //***********	グリッドに基づく編集禁止設定	***********
            for (int j = 0; j < Grid.ColumnCount; j++)
            {
                // Grid-based rules: INPUTDATE and INPUTUSER are never editable, and neither is a
                // grid column whose DataPropertyName is missing from the loaded table.
                sa = Grid.Columns[j].DataPropertyName;
                if (TextExtensions.In(sa, new string[] { "INPUTDATE", "INPUTUSER" })) { AddROList(sa); }
                if (!Database.Table.Columns.Contains(sa)) { AddROList(sa); }/// 元あるSQLにGridのフィールドが存在しない場合
                // Forms named in TranFrm also lock the columns listed in TranReadOnlyList.
                if (AppGlobals.TranFrm.Contains(OwnerFrm.Name) && AppGlobals.TranReadOnlyList.Contains(sa))
                {
                    AddROList(sa);
                }

                // KeyNumReadOnlyList applies except on forms named in InptFrm and on KoutForm. On
                // PickForm it skips IPORDER, IEDA and IBUN, and on StockTakeForm it skips PORDER,
                // PEDA and BUN, so those key columns stay editable there.
                if (!AppGlobals.InptFrm.Contains(OwnerFrm.Name) && OwnerFrm != KoutForm.Instance
                    && (OwnerFrm != PickForm.Instance || TextExtensions.NotIn(sa, "IPORDER", "IEDA", "IBUN"))
                    && (OwnerFrm != StockTakeForm.Frm || TextExtensions.NotIn(sa, "PORDER", "PEDA", "BUN")))
                {
                    if (AppGlobals.KeyNumReadOnlyList.Contains(sa)) { AddROList(sa); }
                }
            }

            //*******	Masterから持ってきたフィールドの参照時の編集禁止カラムの設定	*******
            while (TextExtensions.isNotNull(ReadOnlyStr))
            {
                // The loop runs until ReadOnlyStr is empty and cuts from the field itself, so its
                // names are added on the call that finds it filled. A later call adds nothing from
                // it unless ReadOnlyStr is set again.
                AddROList(Messenger.CutStr(ref ReadOnlyStr));
            }

            //*****	tableManager表に基づいて編集禁止に	*****
            sa = ZokuseiStr;
            // ZokuseiStr is read through the local sa, so cutting items off sa leaves the field
            // intact for the next call.
            if (TextExtensions.isNotNull(sa))
            {
                SortedList<string, string> SLZokrcs = new SortedList<string, string>();
                string sMD1;
                string sMD2;
                while (TextExtensions.isNotNull(sa))
                {
                    // Each item is split at its first "=": the part before it, upper-cased, is the
                    // column name, and the rest is its attribute text. For example, an item
                    // "qty=abc;" gives key QTY and text "abc" once the trailing ";" is dropped.
                    sMD2 = Messenger.CutStr(ref sa);
                    sMD1 = Messenger.CutStr("=", ref sMD2, false).ToUpper();

                    if (sMD2.EndsWith(";")) { sMD2 = TextExtensions.Substr(sMD2, 0, sMD2.Length - 1); }

                    // Items with an empty name or empty text are skipped. If a column name appears
                    // twice, only its first occurrence is kept.
                    if (TextExtensions.isNotNull(sMD1) && TextExtensions.isNotNull(sMD2) && !SLZokrcs.ContainsKey(sMD1))
                    {
                        SLZokrcs.Add(sMD1, sMD2);
                    }
                }

                string sMD3;
                string sMD4;
                string sMD5;
                string sMD6;
                string sMD7;
                int nMD8;
                int nMD9;

                // SortedList visits the columns in key order. GetZokusei reads the attributes of
                // one column from the whole list, and its eighth output is written into sa, which
                // the parsing loop no longer needs.
                foreach (KeyValuePair<string, string> cZckv in SLZokrcs)
                {
                    ColumnHelper.GetZokusei(SLZokrcs, cZckv.Key, out sMD3, out sMD4, out nMD8, out sMD5, out sMD6, out sMD7, out sa, out nMD9);
                    // A column whose attribute there is "R" becomes read-only.
                    if (sa == "R") { AddROList(cZckv.Key); }    //// 参照
                }
            }

            // The old Base and Meisai lists are emptied before being replaced. Each is then a new
            // list copied by ToList, so later changes to ColumnsReadOnlyList do not reach them.
            BaseReadOnlyList.Clear();
            BaseReadOnlyList = ColumnsReadOnlyList.ToList<string>();
            MeisaiReadOnlyList.Clear();
            MeisaiReadOnlyList = ColumnsReadOnlyList.ToList<string>();
        }


        /// <summary>
        /// データベースの where 文字列をつくって返します
        /// </summary>
        /// <param name="ChangedRow"></param>
        /// <param name="DelMode"></param>
        /// <returns></returns>
        public string MakeWhereStr(DataRow ChangedRow, bool DelMode)
        {
            // This builds one condition for column s, with the value ChangedRow was read with (its
            // original version, which a changed or deleted row still has) passed through CONVSqlIn.
            // Every condition starts with " and ", which the code below depends on when it strips
            // the first five characters.
            Func<string, string> s2 = (s) =>
            {
                // Uses the Original version when the row has one and the Default version
                // otherwise, so a row edited in the grid is still matched by the values it was
                // loaded with.
                string s1 = ConfigSettings.CONVSqlIn(ChangedRow[s, ChangedRow.HasVersion(DataRowVersion.Original) ? DataRowVersion.Original : DataRowVersion.Default].ToString(), true);          /// SQL受け渡し用文字列に変換
                if (ConfigSettings.SqlCompatibilityMode)
                {
                    s1 = s + "=" + s1;
                }
                else
                {
                    s1 = s + "=" + s1;
                }

                // The " and EDA=" suffix is added only when not deleting, the table is MeisTbl,
                // and MeisUpdNoWherePtn does not list it. Deletes and every other table get the
                // plain condition.
                if (DelMode || Database.tName != AlneNix.AppStartup.MeisTbl)
                {
                    s1 = " and " + s1 + " ";
                }
                else if (AlneNix.AppGlobals.MeisUpdNoWherePtn.Contains(Database.tName))
                {
                    s1 = " and " + s1 + " ";
                }
                else
                {
                    // The EDA value comes from the column FrmName + "EDA" through the default
                    // indexer, so it is the row's current value and does not pass through
                    // CONVSqlIn. It is repeated after each column's condition.
                    s1 = " and " + s1 + " and EDA=" + ChangedRow[FrmName + "EDA"].ToString();
                }
                return s1;
            };

            string wStr = "";
            string sMD1 = "";
            string mTlN = Sql.SQL.Lib.GetTableNameOnly(Database.tName);

            for (int j = 0; j < Database.Table.Columns.Count; j++)
            {
                // Unless the table is SeikTbl, columns that are keys of UserSQLList are left out
                // of the where clause.
                if (Database.tName != AlneNix.AppStartup.SeikTbl && UserSQLList.Keys.Contains(Database.Table.Columns[j].ColumnName))
                {

                }
                else
                {
                    sMD1 = Database.Table.Columns[j].ColumnName;
                    // KVOL0, HVOL, INPUTDATE and INPUTUSER (which the save marks UPDATING while it
                    // writes) are never used to identify the row.
                    if (TextExtensions.In(sMD1, "KVOL0", "HVOL", "INPUTDATE", "INPUTUSER"))
                    {
                        /// NOP
                    }
                    else if (TextExtensions.isNotNull(OwnerFrm) && OwnerFrm == StockTakeForm.Frm && TextExtensions.isNull(ConfigSettings.TanaStartDate)
                              && ConfigSettings.CanInputZaikTana && TextExtensions.In(sMD1, "ZAIK", "TMOIN"))
                    {
                        /// NOP ZAIK, TMOIN 
                    }
                    else if (LstMainTblField.Contains(sMD1))
                    {
                        // Only main-table fields from LstMainTblField are used, the same list that
                        // MakeColumnsReadOnlyList leaves editable. The StockTakeForm branch above
                        // leaves out ZAIK and TMOIN when TanaStartDate is empty and
                        // CanInputZaikTana is set.
                        wStr += s2(Database.Table.Columns[j].ColumnName);
                    }
                }
            }

            // If no column qualified, wStr stays empty and the method returns "", with no where
            // keyword.
            if (TextExtensions.isNotNull(wStr))
            {
                // Drops the leading " and " of the first condition. For example, " and CODE=<v>
                // and SEQ=<w> " becomes " where CODE=<v>  and SEQ=<w> ".
                wStr = wStr.Remove(0, 5);
                wStr = " where " + wStr;
            }

            return wStr;
        }


    }
}
