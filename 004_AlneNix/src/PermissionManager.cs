/*
 * Works out, for the current user, whether each function is read-write (RW), read-only (RO) or
 * hidden (None), and applies that level to WinForms controls, grid columns and tool strip items.
 * The constructor turns role names into Role objects in MyRoles, and keeps the "SiyouOpt" role
 * apart as the record of purchased options. The SetObjFunc family fills ObjFuncList, which maps
 * upper-cased control or field names to the FuncItems that guard them. MyKengen resolves one
 * FuncItem against all roles and options, and the SetKengen overloads look a name up, combine the
 * levels of its FuncItems and change the UI element to match. Names must be registered before
 * SetKengen runs, because an unregistered name is left untouched. SetTrmlFunc can rewrite the
 * roles' RW lists beforehand.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace AlneNix
{
    /// <summary>
    /// 権限管理用の、役職情報、権限情報、コントロール名／ファンクション対応リスト
    /// </summary>
    public class PermissionManager
    {
        /// <summary>
        /// Static, so each new PermissionManager replaces the value seen by every instance.
        /// </summary>
        public static SettingStore MngeLib;
        /// <summary>
        /// Role whose RW, RO and NO lists record which optional functions are purchased; isBought
        /// reads it, and it is null when no role named "SiyouOpt" exists.
        /// </summary>
        public Role MySiyouOpt;

        /// <summary>
        /// 機能モード SetTrmlFunc() でRW必須関数を追加するための、FuncItem配列
        /// </summary>            
        private static FuncItem[] rwBaseFuncList;
        /// <summary>
        /// SetTrmlFunc()で、フラットな発注だけでは無く、見積設計も択伸できるようにするため、特定のRO必須関数は除外するための、FuncItem配列
        /// </summary>
        private static FuncItem[] ExcSetArray;

        /// <summary>
        /// Both references are copied from AppGlobals when the instance is built, because field
        /// initializers run before the constructor body.
        /// </summary>
        FunctionCatalog FC = AppGlobals.FL;
        AppUtilities MV = AppGlobals.UL;

        /// <summary>
        /// コントロール名／ファンクション対応リスト
        /// </summary>
        public Dictionary<object, List<FuncItem>> ObjFuncList = new Dictionary<object, List<FuncItem>>();

        /// <summary>
        /// 役職情報リスト
        /// </summary>
        public List<Role> MyRoles = new List<Role>();

        /// <summary>
        /// PermissionManager。
        /// </summary>
        /// <param name="_MngeLib">権限管理用ライブラリ</param>
        /// <param name="IsCreated">Changeでは新規名称で、新規名称が""の場合にはAdminにする</param>
        public PermissionManager(SettingStore _MngeLib, bool IsCreated)
        {
            // Assigned first because it is the static shared store, so it is set before any lookup
            // below.
            MngeLib = _MngeLib;
            string str = "";
            // When IsCreated is false, or the stored role name is empty, the user is treated as
            // holding only the "Admin" role.
            if (IsCreated) str = AppGlobals.NN.MyRoleName;

            if (str == "") str = "Admin";

            // The loop ends only once CutStr has emptied str through its ref parameter; each piece
            // it returns is looked up as a role name.
            while (str != "")
            {
                Role nwFm = new Role();
                nwFm = GetRoleByName(AppGlobals.UL.CutStr(ref str));
                // Names with no matching role are skipped, so MyRoles can end up empty. In that
                // case MyKengen falls back to DefaultKengen for ordinary functions.
                if (nwFm != null) MyRoles.Add(nwFm);
            }

            // Looked up in the same catalog as the user's roles. It is not added to MyRoles, so it
            // affects only the purchase checks.
            MySiyouOpt = GetRoleByName("SiyouOpt");
        }

        /// <summary>
        /// dqが、rwBaseFuncList配列に含まれているかを検査する
        /// dqと、dqの親ファンクションを辿り、ExcSetArray配列に含まれていればfalse
        /// rwBaseFuncList配列に含まれていればtrue
        /// どちらにも無ければfalse
        /// </summary>
        /// <param name="dq"></param>
        /// <returns></returns>
        private bool isFuncIn_rwBaseFuncList(FuncItem dq)
        {
            // At each step up the parent chain, an ExcSetArray match is tested before an
            // rwBaseFuncList match. So a function under fcFMRP gives false if fcFMRP is reached
            // before any RW base ancestor.
            if (TextExtensions.In(dq, ExcSetArray)) return false;
            if (TextExtensions.In(dq, rwBaseFuncList)) return true;
            // The root of the chain was reached with no match in either array, so the function is
            // not RW-protected.
            if (dq.ParentFunc == null) return false;
            return isFuncIn_rwBaseFuncList(dq.ParentFunc);
        }

        /// <summary>
        /// dtとその子関数を再帰的に辿り、dt か dtの親関数がRW必須の基本機能なら dt を RWに残す
        /// それ以外は dt を ROに加え、RWのリストから外す
        /// </summary>
        /// <param name="dr">RW</param>
        /// <param name="ds">RO</param>
        /// <param name="dt">対象ファンクション</param>
        private void addRO_Funcs(List<FuncItem> dr, List<FuncItem> ds, FuncItem dt)
        {
            // RootFuncなら、↓の処理は必要ない
            if (dt != FC.fcRoot)
            {
                // Protected functions are kept in RW, or added to it when only an ancestor was
                // granted. This can make the RW list longer while SetTrmlFunc is walking it.
                if (isFuncIn_rwBaseFuncList(dt)) //dt と dtの親ファンクションのうちどちらかにRW必須の基本機能があれば除外
                {
                    if (!dr.Contains(dt)) dr.Add(dt);                    
                }
                else if (!ds.Contains(dt))
                {
                    // Each function moved to read-only is logged by name.
                    AppGlobals.Log.Text(dt.Name);
                    
                    // The ds.Contains check above keeps duplicates out of RO. Removing dt from RW
                    // can make the caller's list shorter.
                    ds.Add(dt);   //ソート順等は、追加される順番を保持しているらしいので、insertでは無くaddとする
                    //RWにあったなら外す!
                    dr.Remove(dt);
                }
            }

            // Children are visited even when dt itself is the root, so calling this on fcRoot
            // reclassifies the whole tree below it.
            foreach (var dqq in dt.ChildFuncs)
            {
                addRO_Funcs(dr, ds, dqq);
            }
        }

        #region read permission from DB & create menu items.
        /// <summary>
        /// Roleがもつ、RW、ROそれぞれのFuncItem権限を元にコントロールを機能させる
        /// </summary>
        public void SetTrmlFunc()
        {
            // The terminal mode flag is set globally before any role is changed.
            AppGlobals.SystemMode = TSystemMode.Trml;
            // Both arrays are static and built on the first call only, using the catalog members
            // as they are at that time. Later calls and later instances reuse them.
            if (rwBaseFuncList == null)
                rwBaseFuncList = new[] {
                    FC.fcNoSet
                    ,FC.fcJRece ,FC.fcWTrml, FC.fcN_Shukka
                    ,FC.fcPSeik, FC.fcMCale, FC.fcMItem, FC.fcMCust, FC.fcMBaik, FC.fcMCurr
                    ,FC.fcN_KanriD, FC.fcN_Ment
                    ,FC.fcDashBoard, FC.fcTokubetuOpe, FC.fcETranTxtRead, FC.fcETranTxtWrite, FC.fcETxtRead, FC.fcETxtWrite ,FC.fcTxtReadWriteSystemTables
                    ,FC.envTextTran_Set, FC.envTeikText, FC.envTextFile_Dousa, FC.envTextFile_Set
                    ,FC.envTashaSys_Commons, FC.envTashaSys_Kaik, FC.envTashaSys_Urik, FC.envTashaSys_Pay, FC.envTashaSys_Nyuk
                    , FC.fcN_Settei, FC.fcS_Sys, FC.fcN_Cmpny, FC.fcN_Search
                    ,FC.fcSecurity, FC.fcS_User, FC.fcAllLevelSettei, FC.fcGrpLevelSettei, FC.fcPrvLevelSettei
                };

            if (ExcSetArray == null)
                ExcSetArray = new[] {
                    FC.fcFMRP
                 };
            // For each role, every RW grant and its whole subtree are reclassified. Anything not
            // under an RW base function (and not cut off by ExcSetArray) ends up in RO instead of
            // RW.
            foreach (Role RS in MyRoles)
            {
                // The loop runs backwards over the count taken at the start, so items that
                // addRO_Funcs appends to the end are not visited.
                for (int i = RS.RWFuncList.Count - 1; i >= 0; i--)
                {
                    // addRO_Funcs can remove several entries from RWFuncList, so i can point past
                    // the shortened end; such indices are skipped.
                    if (i < RS.RWFuncList.Count) addRO_Funcs(RS.RWFuncList, RS.ROFuncList, RS.RWFuncList[i]);
                }
            }
        }


        /// <summary>
        /// 役職名で役職を検索して返す
        /// </summary>
        /// <param name="nm">役職名称</param>
        /// <returns></returns>
        public Role GetRoleByName(string nm)
        {
            // Linear, case-sensitive search of the full role catalog; the first role with an equal
            // Name wins.
            foreach (Role rs in FC.AllRoleList)
            {
                if (rs.Name == nm) return rs;
            }
            return null;
        }
        #endregion read permission from DB & create menu items.

        /// <summary>
        /// OjbFuncListにTKngen区分が付けられたファンクションを保持したFuncItem配列を設定する
        /// </summary>
        /// <param name="str">コントロール名</param>
        /// <param name="fc">ファンクション</param>
        public void SetObjFunc(string str, FuncItem fc)
        {
            // Trim is applied only for this blank check. The key stored below is the untrimmed
            // name upper-cased, so " abc " is stored as " ABC ".
            if (TextExtensions.isNull(str.Trim()))
            {
                // In develop mode, a blank name shows a dialog and throws if MsgDlg returns false.
                // Outside develop mode the blank name is ignored without a message.
                if (AppGlobals.NN.DevelopMode && !MV.MsgDlg("SetObjFunc de ObjFuncList ni kuuhaku no Object mei ga tsuika saremasita" + "\r\n" + MessageTranslator.TransMsg(35010)))
                    throw new Exception("SetObjFunc de ObjFuncList ni kuuhaku no Object mei ga tsuika saremasita");
                return;
            }
            // A name that is already present keeps its original list, and this FuncItem is not
            // merged into it.
            if (!ObjFuncList.ContainsKey(str.ToUpper()))
            {
                List<FuncItem> lst = new List<FuncItem>();
                lst.Add(fc);
                ObjFuncList.Add(str.ToUpper(), lst);
            }
        }

        /// <summary>
        /// Same rules as the single-item overload, but the new list holds every element of fcs.
        /// With an empty array, MyKengenRW(string) for this name returns false.
        /// </summary>
        public void SetObjFunc(string str, FuncItem[] fcs)
        {
            if (TextExtensions.isNull(str.Trim()))
            {
                if (AppGlobals.NN.DevelopMode && !MV.MsgDlg("SetObjFunc de ObjFuncList ni kuuhaku no Object mei ga tsuika saremasita" + "\r\n" + MessageTranslator.TransMsg(35010))) throw new Exception("SetObjFunc de ObjFuncList ni kuuhaku no Object mei ga tsuika saremasita");
                return;
            }
            if (!ObjFuncList.ContainsKey(str.ToUpper()))
            {
                List<FuncItem> lst = new List<FuncItem>();
                lst.AddRange(fcs);
                ObjFuncList.Add(str.ToUpper(), lst);
            }
        }

        /// <summary>
        /// コントロールの名称（使っている場所はほとんど無い(^^;)）にAddStrを先頭に付ける
        /// </summary>
        /// <param name="obj">このインスタンスはControl, ToolStrip, ToolStripItem</param>
        /// <param name="AddStr">文字列</param>
        /// <returns></returns>
        public string ReNameObj(object obj, string AddStr)
        {
            // True when AddStr already occurs in the name. In that case a developer dialog is
            // shown, and a false answer from MsgDlg throws; otherwise the name is left unchanged.
            Func<string, bool> isAddStrIn = (OrgName) =>
            {
                bool b1 = (TextExtensions.Pos(OrgName, AddStr) >= 0);
                if (b1 && !MV.MsgDlg("<!!!Exception for Developper!!!>" + "\r\n" + "AddStr is already include in OrgName!!!"
                            + "\r\n" + "OrgName= " + OrgName + "\r\n" + " AddStr= " + AddStr))
                    throw new System.Exception("AddStr is already include in OrgName!!!");
                return b1;
            };

            // Shows a develop-mode notice when a name had to be built from the element's Text.
            Action<string, string> InfoUndefineName = (oldName, newName) =>
            {
                if (AppGlobals.DevelopMode)
                    MV.MsgS("DevelopMode Message " + "\r\n\r\n" + newName + MessageTranslator.TransMsg(42459)
                        + "\r\n" + "\r\n" + MessageTranslator.TransMsg(42460) + "\r\n" + "「" + oldName + MessageTranslator.TransMsg(42461));
            };

            // Stays empty for unsupported types. Callers test for an empty result and then skip
            // registration.
            string obNm = "";
            if (obj is Control)
            {
                // For example, Name "btnSave" with AddStr "Frm" becomes "Frm_btnSave". A control
                // with an empty Name uses its Text instead, as in "Frm_Save".
                if (!isAddStrIn(((Control)obj).Name))
                {
                    var ts = ((Control)obj).Name;
                    if (TextExtensions.isNull(ts))
                    {
                        ts = ((Control)obj).Text;
                        InfoUndefineName(AddStr, ts);
                    }
                    ((Control)obj).Name = AddStr + "_" + ts;
                }
                // The name is returned whether or not it was changed, so renaming twice with the
                // same AddStr registers the existing name.
                obNm = ((Control)obj).Name;
            }
            else if (obj is ToolStrip)
            {
                if (!isAddStrIn(((ToolStrip)obj).Name))
                {
                    var ts = ((ToolStrip)obj).Name;
                    // Here an empty Name falls back to Text without the develop-mode notice the
                    // other branches show.
                    if (TextExtensions.isNull(ts)) ts = ((ToolStrip)obj).Text;
                    ((ToolStrip)obj).Name = AddStr + "_" + ts;
                }
                obNm = ((ToolStrip)obj).Name;
            }
            else if (obj is ToolStripItem)
            {
                if (!isAddStrIn(((ToolStripItem)obj).Name))
                {
                    var orgName = ((ToolStripItem)obj).Name;
                    if (TextExtensions.isNull(orgName))
                    {
                        orgName = ((ToolStripItem)obj).Text;
                        InfoUndefineName(AddStr, orgName);
                    }
                    ((ToolStripItem)obj).Name = AddStr + "_" + orgName;
                }
                obNm = ((ToolStripItem)obj).Name;
            }
            else
            {
                // Unsupported objects get a message box and are not renamed.
                MV.MsgS("<Not Ready!!!>\r\n SetObjFunc_withReNameObj() is not ready for obj you used!!!  \r\nAdd [else if (obj is ...)] step, Please. ");
            }

            return obNm;
        }

        /// <summary>
        /// ReNameしてSetObjFuncする
        /// </summary>
        /// <param name="obj">このインスタンスはControl, ToolStrip, ToolStripItem</param>
        /// <param name="AddStr">コントロール名に追加する文字列</param>
        /// <param name="fc">ファンクション</param>
        /// <param name="IsBarSort">trueならSetObjFuncしない(ツールバーで触ると位置戻ってしまう対策)</param>
        public void SetObjFunc_withReNameObj(object obj, string AddStr, FuncItem fc, bool IsBarSort = false)
        {
            // With IsBarSort true, only the rename happens and no permission entry is created.
            var _res = ReNameObj(obj, AddStr);
            if (TextExtensions.isNotNull(_res) && !IsBarSort) SetObjFunc(_res, fc);
        }

        public void SetObjFunc_withReNameObj(object obj, string AddStr, FuncItem[] fcs)
        {
            var _res = ReNameObj(obj, AddStr);
            // Has no IsBarSort option, so registration always follows a successful rename.
            if (TextExtensions.isNotNull(_res)) SetObjFunc(_res, fcs);
        }
        public void SetObjFunc_Fields(FieldDef fld, FuncItem fc)
        {
            // Unlike SetObjFunc, there is no blank-name check here, and fld.Name is used as it is
            // before being upper-cased.
            string obNm = fld.Name;
            if (!ObjFuncList.ContainsKey(obNm.ToUpper()))
            {
                List<FuncItem> lst = new List<FuncItem>();
                lst.Add(fc);
                ObjFuncList.Add(obNm.ToUpper(), lst);
            }
        }

        public void SetObjFunc_Fields(FieldDef fld, FuncItem[] fcs)
        {
            string obNm = fld.Name;
            // Unlike the single-item overload, this goes through SetObjFunc, so it also applies
            // the blank-name check.
            SetObjFunc(obNm, fcs);
        }

        /// <summary>
        /// Ties data field names to the optional-module FuncItems that guard them, so grid columns
        /// and field editors can be switched by purchased option.
        /// </summary>
        public void MakeObjFuncListForFields()
        {
            //受注
            SetObjFunc_Fields(AppGlobals.Teigi.Item.dfJKu, FC.OptJyuchuu); //品目_受注区分.
            // Plain string names below, such as "ZaikMGaku", are registered directly because they
            // are not backed by a FieldDef member.
            SetObjFunc_Fields(AppGlobals.Teigi.Item.dfJKu2, FC.OptJyuchuu); //品目_受注区分(社内).

            //在庫
            SetObjFunc_Fields(AppGlobals.Teigi.Zaik.ZaikM, FC.OptJyuchuu);  //在庫_在庫(Main)
            SetObjFunc("ZaikMGaku", FC.OptJyuchuu); //在庫_在庫金額
            SetObjFunc_Fields(AppGlobals.Teigi.Trml.CustName, FC.OptJyuchuu);   //取引先_代表名称

            //明細
            SetObjFunc_Fields(AppGlobals.Teigi.Seib.SOrder, FC.OptJyuchuu); //製番_出庫先
            SetObjFunc_Fields(AppGlobals.Teigi.Seib.SEda, FC.OptJyuchuu);   //制番_出庫先明細枝番
            SetObjFunc_Fields(AppGlobals.Teigi.AAct.CCode, FC.OptJyuchuu);  //実績ACT_取引先コード
            SetObjFunc_Fields(AppGlobals.Teigi.AAct.RStatus, FC.OptJyuchuu);    //実績ACT_割当状況
            SetObjFunc_Fields(AppGlobals.Teigi.AAct.SLevel, FC.OptJyuchuu); //実績ACT_発注受注レベル
            SetObjFunc_Fields(AppGlobals.Teigi.AAct.CVol, FC.OptJyuchuu);   //実績ACT_計算上数量
            SetObjFunc_Fields(AppGlobals.Teigi.AAct.UriageGaku, FC.OptJyuchuu); //実績ACT_売上金額
            SetObjFunc_Fields(AppGlobals.Teigi.AAct.JDate, FC.OptJyuchuu);  //実績ACT_締日
            SetObjFunc_Fields(AppGlobals.Teigi.AAct.Eigyou, FC.OptJyuchuu); //実績ACT_営業担当者
            SetObjFunc_Fields(AppGlobals.Teigi.AAct.Discount, FC.OptJyuchuu);   //実績ACT_値引き

            //Head
            SetObjFunc_Fields(AppGlobals.Teigi.Item.FlatJyun, FC.OptHeijyun);  //品目_平準順序
            SetObjFunc_Fields(AppGlobals.Teigi.Sect.DoFlat, FC.OptHeijyun);  //区分_Flat　可否
            SetObjFunc_Fields(AppGlobals.Teigi.Head.DoSeiban, FC.OptSeiban);  //ヘッダー_制番　可否
            SetObjFunc_Fields(AppGlobals.Teigi.Head.SeibHku, FC.OptSeiban);   //ヘッダー_制番　発行(使われて無し??)
            // A field guarded by two options. How the two combine depends on the caller: column
            // SetKengen uses the stronger level, control SetKengen the weaker.
            SetObjFunc_Fields(AppGlobals.Teigi.Prts.Opt, new FuncItem[] { FC.OptSeiban, FC.OptJyuchuu });  //オプション

            //伝票
            SetObjFunc_Fields(AppGlobals.Teigi.Denp.Seiban, FC.OptSeiban);  //伝票_製番
            SetObjFunc_Fields(AppGlobals.Teigi.Denp.BEda, FC.OptSeiban);    //伝票_製番明細枝番

            // Registers a name as a string rather than a field definition.
            SetObjFunc("aDoSeiban", FC.OptSeiban); //   10= "製番処理を行ないます。";

            //ヘッダ
            SetObjFunc_Fields(AppGlobals.Teigi.Head.DoRirekiOya, FC.OptRireki);  //ヘッダー_履歴親　可否
            SetObjFunc_Fields(AppGlobals.Teigi.Head.DoRirekiKo, FC.OptRireki);  //ヘッダー_履歴子　可否

            //品目
            SetObjFunc_Fields(AppGlobals.Teigi.Item.KigenKubu, FC.OptRireki);  //品目_期限管理区分
            SetObjFunc_Fields(AppGlobals.Teigi.Item.Kigen, FC.OptRireki);  //品目_期限

            //在庫
            SetObjFunc_Fields(AppGlobals.Teigi.Zaik.TMKigenOut, FC.OptRireki);//在庫_当月（期限切れによる）消失（個数)
            SetObjFunc("TMKigenOutGaku", FC.OptRireki);//在庫_当月（期限切れによる）消失（金額)

            //引落し
            SetObjFunc_Fields(AppGlobals.Teigi.Hiki.iPOrder, new FuncItem[] { FC.OptRireki, FC.OptSeiban });  //引落し_発注書番号
            SetObjFunc_Fields(AppGlobals.Teigi.Hiki.iEda, new FuncItem[] { FC.OptRireki, FC.OptSeiban });  //引落し_枝番
            SetObjFunc_Fields(AppGlobals.Teigi.Hiki.iBun, new FuncItem[] { FC.OptRireki, FC.OptSeiban });  //引落し_分割
            //出庫記録
            SetObjFunc_Fields(AppGlobals.Teigi.Pick.fromPS, new FuncItem[] { FC.OptRireki, FC.OptSeiban });
            SetObjFunc_Fields(AppGlobals.Teigi.Pick.GDate, FC.OptRireki); //出庫記録　出庫日

            //ACT
            SetObjFunc_Fields(AppGlobals.Teigi.PAct.TUVol, new FuncItem[] { FC.OptRireki, FC.OptSeiban });   //ACT 計上数量
            SetObjFunc_Fields(AppGlobals.Teigi.PAct.KariUVol, new FuncItem[] { FC.OptRireki, FC.OptSeiban });   //ACT 仮計上数量

            //予定外
            SetObjFunc_Fields(AppGlobals.Teigi.SAct.Haiki, new FuncItem[] { FC.OptRireki, FC.OptSeiban });   //予定外廃棄

            // Registers by string name, like the "aDoSeiban" entry above.
            SetObjFunc("aDoRirekiOya", FC.OptRireki); // 14= "親妥結作業を行います。";
            SetObjFunc("aDoRirekiKo", FC.OptRireki); // 15= "子(枝番)妥結作業を行います。";

            //信号器
            SetObjFunc("Signal", FC.OptSingouki);    //製番信号器発行

            //在庫
            SetObjFunc_Fields(AppGlobals.Teigi.Zaik.ChakushuZaik, FC.OptSingouki);  //在庫_着手残
            //伝票
            SetObjFunc_Fields(AppGlobals.Teigi.Slip.Dengon, FC.OptSingouki);   //伝票_伝言メモ
            //ACT
            SetObjFunc_Fields(AppGlobals.Teigi.SAct.BDate, FC.OptSingouki); //信号記録_出庫日
            SetObjFunc_Fields(AppGlobals.Teigi.SAct.BTime, FC.OptSingouki); //信号記録_出庫時刻

            //WIP
            SetObjFunc_Fields(AppGlobals.Teigi.Item.Compo, FC.OptSai); //品目_構成部品フラグ

            //取引先コード・品目の取引先在庫更新
            SetObjFunc_Fields(AppGlobals.Teigi.Sect.Web, FC.OptSCM); //区分_Webコード
            SetObjFunc_Fields(AppGlobals.Teigi.Sect.NoAnsTerm, FC.OptSCM); //区分_納期回答不要リードタイム

            //プロジェクト情報
            SetObjFunc_Fields(AppGlobals.Teigi.Head.ProjOnly, new FuncItem[] { FC.OptProj, FC.OptMInfo }); //ヘッダー_M情報・プロジェクト情報のみ

            //品質
            SetObjFunc_Fields(AppGlobals.Teigi.Item.Kensa, FC.OptHinsitu); //品目_検査
            SetObjFunc_Fields(AppGlobals.Teigi.Item.kDesName, FC.OptHinsitu); //品目_受入検査仕様
            SetObjFunc_Fields(AppGlobals.Teigi.Item.SlNoHd, FC.OptHinsitu);  //品目_製造番号管理ヘッダー用
            SetObjFunc_Fields(AppGlobals.Teigi.Kens.SlNo, FC.OptHinsitu);  //検査_製造番号

            //伝票_社内統制
            SetObjFunc_Fields(AppGlobals.Teigi.Denp.ApproveKey, FC.OptNaibuTou); //伝票_承認キー
            SetObjFunc_Fields(AppGlobals.Teigi.Denp.Approver, FC.OptNaibuTou); //伝票_承認者
            SetObjFunc_Fields(AppGlobals.Teigi.Denp.ApproveDate, FC.OptNaibuTou); //伝票_承認日

            //セット生産管理
            SetObjFunc_Fields(AppGlobals.Teigi.Item.SetGrp, FC.OptSetSeisan);   //品目_セットグループ
            SetObjFunc_Fields(AppGlobals.Teigi.Item.SetGrpRatio, FC.OptSetSeisan); //品目_セットグループ比率

            //FMRP
            SetObjFunc_Fields(AppGlobals.Teigi.Head.PlantID, FC.OptFMRP);   //ヘッダー_工場ID
            // FMRP-option item fields follow, each mapped to OptFMRP.
            SetObjFunc_Fields(AppGlobals.Teigi.Item.FixLevel, FC.OptFMRP);  //品目_固定レベル
            SetObjFunc_Fields(AppGlobals.Teigi.Item.StZaik, FC.OptFMRP);  //品目_STZ
            SetObjFunc_Fields(AppGlobals.Teigi.Item.Hojyuu, FC.OptFMRP);    //品目_補充
            SetObjFunc_Fields(AppGlobals.Teigi.Item.Lead2, FC.OptFMRP);    //品目_日別S
            SetObjFunc_Fields(AppGlobals.Teigi.Item.Kouki2, FC.OptFMRP);   //品目_EMA
            SetObjFunc_Fields(AppGlobals.Teigi.Item.ChangeKaku, FC.OptFMRP);    //品目_切替回数
            SetObjFunc_Fields(AppGlobals.Teigi.Item.StdCount, FC.OptFMRP); //品目_ﾊﾟｽﾀｲﾑ数
            SetObjFunc_Fields(AppGlobals.Teigi.Item.EmaCount, FC.OptFMRP); //品目_ｴﾏｽﾃｲﾑ数
            SetObjFunc_Fields(AppGlobals.Teigi.Item.ZaikMin, FC.OptFMRP); //品目_最低在庫数
            SetObjFunc_Fields(AppGlobals.Teigi.Item.TempZaikMin, FC.OptFMRP); //品目_一時最低在庫数
            SetObjFunc_Fields(AppGlobals.Teigi.Item.MaxLotH, FC.OptFMRP); //品目_Ｈ最大ロット
            SetObjFunc_Fields(AppGlobals.Teigi.Item.MaxLotS, FC.OptFMRP); //品目_Ｓ最大ロット
            SetObjFunc_Fields(AppGlobals.Teigi.Item.LotHT, FC.OptFMRP); //品目_Ｈ・Ｔ兼用区分
            SetObjFunc_Fields(AppGlobals.Teigi.Item.LotKikan, FC.OptFMRP); //品目_有効期間
            SetObjFunc_Fields(AppGlobals.Teigi.Item.STZaikEnd, FC.OptFMRP); //品目_ＳＴＺ終了年月

            //工程
            SetObjFunc_Fields(AppGlobals.Teigi.Item.JCode, FC.OptKoutei);  			//見出し_Jコード
            SetObjFunc_Fields(AppGlobals.Teigi.Item.KoutHiki, FC.OptKoutei);			//品目_工程引落区分
            SetObjFunc_Fields(AppGlobals.Teigi.Kout.KBan, FC.OptKoutei);  		//工程_工程　枝番
            SetObjFunc_Fields(AppGlobals.Teigi.Work.WCode, FC.OptKoutei);  			//作業マスタ_作業コード
            SetObjFunc_Fields(AppGlobals.Teigi.Work.WName, FC.OptKoutei);  			//作業マスタ_作業名称

            // Multi-location option fields; "NextBumoName" is registered by plain string below.
            SetObjFunc_Fields(AppGlobals.Teigi.Head.DoFukusuu, FC.OptMultiLocation); //ヘッダー_ロケーション複数　可否
            SetObjFunc_Fields(AppGlobals.Teigi.Item.NextBumo, FC.OptMultiLocation); //部門 配置変更先 のフィールド名の取得
            SetObjFunc("NextBumoName", FC.OptMultiLocation);    //部門 配置変更先 部門名称のフィールド名の取得

            SetObjFunc_Fields(AppGlobals.Teigi.Head.PlantID, FC.OptMultiPlant);  //ヘッダー_工場ID
        }

        /// <summary>
        /// 同じオブジェクトを、違う役職で編集するときに、権限の弱いものを返す
        /// </summary>
        /// <param name="k1">k1</param>
        /// <param name="k2">k2</param>
        /// <returns></returns>
        public TKengen GetKengenWeaker(TKengen k1, TKengen k2)
        {
            // Levels are ordered None < RO < RW and this returns the lower one. For example, RO
            // and RW give RO, and None with anything gives None.
            if (k1 == TKengen.None || k2 == TKengen.None) return TKengen.None;
            if (k1 == TKengen.RO || k2 == TKengen.RO) return TKengen.RO;
            return TKengen.RW;
        }
        /// <summary>
        /// 同じオブジェクトを、違う役職で編集するときに、権限の強いものを返す
        /// </summary>
        /// <param name="k1"></param>
        /// <param name="k2"></param>
        /// <returns></returns>
        public TKengen GetKengenStronger(TKengen k1, TKengen k2)
        {
            // Returns the higher of the two levels, for example None and RO give RO. Only two
            // Nones give None.
            if (k1 == TKengen.RW || k2 == TKengen.RW) return TKengen.RW;
            if (k1 == TKengen.RO || k2 == TKengen.RO) return TKengen.RO;
            return TKengen.None;
        }
        /// <summary>
        /// 購入されているかを検査する
        /// </summary>
        /// <param name="fc">fc</param>
        /// <returns></returns>
        public TKengen isBought(FuncItem fc)
        {
            // With no SiyouOpt role, nothing counts as purchased.
            if (MySiyouOpt == null) return TKengen.None;

            // A function not listed anywhere in SiyouOpt depends only on its license flag: RW when
            // IsOptLicenseOK, else None.
            if (!MySiyouOpt.RWFuncList.Contains(fc) && !MySiyouOpt.ROFuncList.Contains(fc) && !MySiyouOpt.NOFuncList.Contains(fc))
            {
                if (fc.IsOptLicenseOK)
                    return TKengen.RW;
                return TKengen.None;
            }

            // A listed function needs both an RW listing and a valid license for RW. An RW listing
            // without a license falls through and gives None unless it is also in the RO list.
            if (MySiyouOpt.RWFuncList.Contains(fc) && fc.IsOptLicenseOK)
                return TKengen.RW;
            if (MySiyouOpt.ROFuncList.Contains(fc))
                return TKengen.RO;
            return TKengen.None;
        }

        /// <summary>
        /// Resolves the user's level for one function. Purchasable items come from isBought alone;
        /// ordinary functions take the strongest level granted by any role.
        /// </summary>
        public TKengen MyKengen(FuncItem fc)
        {
            // A null function means the element is not restricted.
            if (fc == null) return TKengen.RW;
            //一つでもRWならRW、なければRO、いずれでもNO

            Func<Role, FuncItem, object> GetKengen = (ms, mfc) =>
            {
                //全役職内で、no2に含まれていないこと
                if (ms.NOFuncList.Contains(mfc)) return TKengen.None;

                // RWList に含まれていればtrue
                if (ms.RWFuncList.Contains(mfc))
                {
                    // The option checks use the requested fc's Opt and Opt2, not mfc's. For
                    // example, an RW grant with Opt bought as RO and Opt2 as RW gives RO.
                    if (fc.Opt != null && fc.Opt2 != null)
                    {
                        TKengen tmpk1 = isBought(fc.Opt);
                        TKengen tmpk2 = isBought(fc.Opt2);
                        TKengen tmpk = GetKengenWeaker(tmpk1, tmpk2);
                        return GetKengenWeaker(tmpk, TKengen.RW);
                    }
                    if (fc.Opt != null)
                    {
                        TKengen tmpk = isBought(fc.Opt);
                        return GetKengenWeaker(tmpk, TKengen.RW);
                    }
                    return TKengen.RW;
                }

                if (ms.ROFuncList.Contains(mfc))
                {
                    // Functions flagged IsWNOnly get no access from an RO grant; only RW shows
                    // them.
                    if(fc.IsWNOnly)
                        return TKengen.None;

                    if (fc.Opt != null && fc.Opt2 != null)
                    {
                        TKengen tmpk1 = isBought(fc.Opt);
                        TKengen tmpk2 = isBought(fc.Opt2);
                        TKengen tmpk = GetKengenWeaker(tmpk1, tmpk2);
                        return GetKengenWeaker(tmpk, TKengen.RO);
                    }
                    if (fc.Opt != null)
                    {
                        TKengen tmpk = isBought(fc.Opt);
                        return GetKengenWeaker(tmpk, TKengen.RO);
                    }
                    return TKengen.RO;

                }
                // No list of this role mentions this family member, so the caller goes on to the
                // next FamilyFuncs entry.
                return null;
            };



            // Items with IsOptItem of 1 or more are decided only by purchase status; role grants
            // are ignored.
            if (fc.IsOptItem >= 1) //購入品か
            {
                return isBought(fc);
            }
            else //通常
            {
                // Combines per-role results while ignoring nulls, so a role with no opinion never
                // lowers the result.
                Func<object, object, object> strongerKengen = (o1, o2) =>
                {
                    if (o1 != null && o2 != null)
                    {
                        return GetKengenStronger((TKengen)o1, (TKengen)o2);
                    }
                    if (o1 != null)
                    {
                        return o1;
                    }
                    return o2;
                };

                object _res = null;
                foreach (Role fm in MyRoles)
                {
                    object _res2 = null;
                    // The first family member for which the role gives a decision ends the search
                    // for that role. Entries earlier in FamilyFuncs take priority.
                    for (int i = 0; i < fc.FamilyFuncs.Count; i++)
                    {
                        FuncItem dov = fc.FamilyFuncs[i];
                        _res2 = GetKengen(fm, dov);
                        if (_res2 != null) break;
                    }
                    _res = strongerKengen(_res, _res2);
                }
                // If no role decided anything for any family member, the global default level is
                // used.
                if (_res != null) return (TKengen)_res;
                else return AppGlobals.NN.DefaultKengen;
            }
        }
        /// <summary>
        /// RWならTrue. ROやNoならfalse
        /// </summary>
        /// <param name="fc"></param>
        /// <returns></returns>
        public bool MyKengenRW(FuncItem fc)
        {
            // Only RW gives true; RO and None both give false.
            return (MyKengen(fc) == TKengen.RW);
        }

        /// <summary>
        /// ObjFuncListの中から、ファンクションを取り出し、権限強度の強いほうをTKengenに返す
        /// ObjFuncListに対象コントロールがなければtrue
        /// </summary>
        /// <param name="str">コントロール名</param>
        /// <returns></returns>
        public bool MyKengenRW(string str)
        {
            TKengen k = TKengen.None;
            // Registered names take the strongest level over all their functions. Unregistered
            // names count as writable.
            if (ObjFuncList.ContainsKey(str.ToUpper()))
            {
                foreach (FuncItem fc in ObjFuncList[str.ToUpper()])
                {
                    k = GetKengenStronger(k, MyKengen(fc));
                }

                return (k == TKengen.RW);
            }
            return true;
        }

        public bool Bought(FuncItem fc)
        {
            // Named for purchase, but it returns true only when the full role and option
            // resolution gives RW.
            return MyKengenRW(fc);
        }

        private void setEnableAndChecked(TKengen kg, Control cs)
        {
            // A None control is hidden and also taken out of its parent's Controls collection, so
            // a later SetKengen cannot show it again in that container.
            if (kg == TKengen.None)
            {
                cs.Visible = false;
                if (cs.Parent != null) cs.Parent.Controls.Remove(cs);
            }
            else if (kg == TKengen.RW)
            {
                cs.Visible = true;
                cs.Enabled = true;
            }
            else
            {
                cs.Visible = true;
                // An RO DataGridView keeps its Enabled state; every other RO control is disabled.
                if (!(cs is DataGridView)) cs.Enabled = false;
            }
        }

        private void setEnableAndChecked(TKengen kg, DataGridViewColumn cs,
            ref List<string> BaseReadOnlyList, List<string> NoDispList)
        {
            // The RW branch only sets visibility. ReadOnly, width and colours set earlier by the
            // RO branch are not undone.
            if (kg == TKengen.RW)
            {
                if (!NoDispList.Contains(cs.DataPropertyName))
                    cs.Visible = true;
            }
            else
            {
                // Columns listed in NoDispList keep whatever visibility they already had, in both
                // branches.
                if (!NoDispList.Contains(cs.DataPropertyName))
                    cs.Visible = AppGlobals.NN.DispNoOptField;

                cs.ReadOnly = true;
                // Minimum width, together with matching fore and back colours, keeps the cell text
                // unreadable even when the column is visible.
                cs.Width = cs.MinimumWidth;
                cs.DefaultCellStyle.BackColor = Color.DarkGray;
                cs.DefaultCellStyle.ForeColor = cs.DefaultCellStyle.BackColor;
                // The column's data property is recorded in the caller's read-only list for every
                // non-RW column, including None.
                BaseReadOnlyList.Add(cs.DataPropertyName);
            }
        }

        /// <summary>
        /// オブジェクト(cnt)がObjFuncListにあったなら
        /// 　ObjFuncListのfcを取り出しMyKengenを検査して、権限の弱い方を取得
        /// 　その権限に従ってオブジェクトを使用可/不可にする
        /// </summary>
        /// <param name="cnt"></param>
        public void SetKengen(Control cnt)
        {
            // Starts at RW and lowers toward the weakest level, so a single None among the name's
            // functions hides the control.
            TKengen k = TKengen.RW;
            string obName = cnt.Name.ToUpper();
            if (ObjFuncList.ContainsKey(obName))
            {
                foreach (FuncItem fc in ObjFuncList[obName])
                {
                    TKengen _k = MyKengen(fc);
                    k = GetKengenWeaker(k, _k);
                }
                // Unregistered controls are not touched at all.
                setEnableAndChecked(k, cnt);
            }
        }

        /// <summary>
        /// Decides and applies cnt's level exactly as the single-argument Control overload does.
        /// </summary>
        public void SetKengen(Control cnt, Control cld)
        {
            TKengen k = TKengen.RW;
            string obName = cnt.Name.ToUpper();
            if (ObjFuncList.ContainsKey(obName))
            {
                foreach (FuncItem fc in ObjFuncList[obName])
                {
                    TKengen _k = MyKengen(fc);
                    k = GetKengenWeaker(k, _k);
                }
                setEnableAndChecked(k, cnt);
            }
        }

        /// <summary>
        /// RO権限のコントロールに対してToolTipに説明を書く
        /// </summary>
        /// <param name="str">コントロール名</param>
        /// <param name="cld">column</param>
        /// <param name="BaseReadOnlyList">BaseReadOnlyLists</param>
        /// <param name="NoDispList">NoDispLists</param>
        public void SetKengen(string str, DataGridViewColumn cld, ref List<string> BaseReadOnlyList, List<string> NoDispList)
        {
            // Unlike the control overloads, columns start at None and take the strongest level, so
            // one RW function makes the column writable.
            TKengen k = TKengen.None;
            if (ObjFuncList.ContainsKey(str.ToUpper()))
            {
                string szhint = "";
                foreach (FuncItem fc in ObjFuncList[str.ToUpper()])
                {
                    TKengen _k = MyKengen(fc);
                    k = GetKengenStronger(k, _k);
                    if (k != TKengen.RW)
                    {
                        // The running level is checked after each merge. Texts of functions seen
                        // before RW is reached are joined with no separator.
                        szhint += fc.Text;
                    }
                }
                setEnableAndChecked(k, cld, ref BaseReadOnlyList, NoDispList);

                // The tooltip is set only when the column ended up read-only and at least one
                // function name was collected.
                if (cld.ReadOnly && TextExtensions.isNotNull(szhint))
                {
                    szhint = MessageTranslator.TransMsg(33278) + "\r\n" + szhint;
                    cld.ToolTipText = szhint;
                    cld.CellTemplate.ToolTipText = szhint;
                }
            }
        }

        /// <summary>
        /// Only computes the level and leaves the UI alone. Registered fields take the strongest
        /// level, unregistered fields are RW.
        /// </summary>
        public TKengen SetKengenField(string fld)
        {
            TKengen k = TKengen.None;
            if (ObjFuncList.ContainsKey(fld.ToUpper()))
            {
                foreach (FuncItem fc in ObjFuncList[fld.ToUpper()])
                {
                    TKengen _k = MyKengen(fc);
                    k = GetKengenStronger(k, _k);
                }
            }
            else
            {
                k = TKengen.RW;
            }
            return k;
        }

        private void setEnableAndChecked(TKengen kg, ToolStripItem cs)
        {
            // A None item is hidden, disabled, has Tag set to false, and is removed from its owner
            // strip. A ToolStripButton is also unchecked and can no longer toggle.
            if (kg == TKengen.None)
            {
                cs.Visible = false;
                cs.Tag = false;
                cs.Enabled = false;
                if (cs is ToolStripButton)
                {
                    ((ToolStripButton)cs).Checked = false;
                    ((ToolStripButton)cs).CheckOnClick = false;
                }
                if (cs.Owner != null)
                    if (cs.Owner.Items.Contains(cs)) cs.Owner.Items.Remove(cs);
            }
            else if (kg == TKengen.RW)
            {
                // RW and RO only set Enabled; visibility is not changed here.
                cs.Enabled = true;
            }
            else
            {
                cs.Enabled = false;
            }
        }

        /// <summary>
        /// Decides and applies cnt's level in the same way as SetKengen(Control).
        /// </summary>
        public void SetKengen(Control cnt, ToolStripItem cld)
        {
            TKengen k = TKengen.RW;
            string obName = cnt.Name.ToUpper();
            if (ObjFuncList.ContainsKey(obName))
            {
                foreach (FuncItem fc in ObjFuncList[obName])
                {
                    TKengen _k = MyKengen(fc);
                    k = GetKengenWeaker(k, _k);
                }
                setEnableAndChecked(k, cnt);
            }
        }
        public void SetKengen(ToolStripItem cnt)
        {
            // Same weakest-level rule as the control overload, applied through the tool strip item
            // handler.
            TKengen k = TKengen.RW;
            string obName = cnt.Name.ToUpper();
            if (ObjFuncList.ContainsKey(obName))
            {
                foreach (FuncItem fc in ObjFuncList[obName])
                {
                    TKengen _k = MyKengen(fc);
                    k = GetKengenWeaker(k, _k);
                }
                setEnableAndChecked(k, cnt);
            }
        }

        public void SetKengenTBar(ToolStripItem cnt)
        {
            // Behaves the same as SetKengen(ToolStripItem): weakest level over the registered
            // functions, and unregistered items are left as they are.
            TKengen k = TKengen.RW;
            string obName = cnt.Name.ToUpper();
            if (ObjFuncList.ContainsKey(obName))
            {
                foreach (FuncItem fc in ObjFuncList[obName])
                {
                    TKengen _k = MyKengen(fc);
                    k = GetKengenWeaker(k, _k);
                }
                setEnableAndChecked(k, cnt);
            }
        }
    }
}
