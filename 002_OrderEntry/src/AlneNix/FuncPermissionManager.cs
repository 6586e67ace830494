/*
 * Decides, per logged-in user, whether each function item is hidden (None), read-only or
 * read-write, and applies that level to WinForms controls, grid columns, tool strip items and
 * named fields. The constructor loads the user's roles plus the "SiyouOpt" role, whose lists cap
 * what optional features allow. The registration methods fill ObjFuncList, which maps an
 * upper-cased object name to the function items guarding it, renaming controls with a prefix
 * first. The SetKengen methods then look the name up, ask MyKengen for each item and combine the
 * answers. Registration must therefore come before SetKengen, since a name not yet in ObjFuncList
 * is left untouched. SetTrmlFunc can later demote non-admin functions in every role to read-only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.OracleClient;
using System.Windows.Forms;
using System.Drawing;
using static System.DateTime;
using Microsoft.Win32;

namespace AlneNix
{
	public class FuncPermissionManager
	{
		/// <summary>
		/// Static, so each new manager overwrites the store seen by every other instance.
		/// </summary>
		public static SettingStore MngeLib;

		/// <summary>
		/// Role named "SiyouOpt" from the catalog, or null when no such role exists; in that case
		/// isBought reports None for every option.
		/// </summary>
		public Role MySiyouOpt = null;
		public List<Role> MyRoles = new List<Role>();
		/// <summary>
		/// Keys are upper-cased object or field names. The first registration of a name wins, and
		/// later calls for the same name are ignored rather than merged.
		/// </summary>
		public Dictionary<object, List<FuncItem>> ObjFuncList = new Dictionary<object, List<FuncItem>>();

		/// <summary>
		/// Static and filled once by SetTrmlFunc, so the FuncItem values of the first catalog seen
		/// are kept for the life of the process. IsUpperFuncAdmin reads them, so SetTrmlFunc must
		/// fill them first.
		/// </summary>
		private static FuncItem[] _fcAdmins, _fcto_RW;
		private readonly FunctionCatalog fc = AppStartup.FileLib;
		private readonly AppUtilities lib = AppStartup.Ui;

		public FuncPermissionManager(SettingStore _MngeLib, bool IsCreated)
		{
			MngeLib = _MngeLib;
			string str = "";
			if (IsCreated) {
				str = AppStartup.Network.MyRoleName;
			}
			// With no login role name (or IsCreated false) the user gets the "Admin" role.
			if (str == "") str = "Admin";

			// The loop ends only once CutStr has left str empty. Names that match no role in the
			// catalog are skipped rather than added as null.
			while (str != "") {
				Role addR = new Role();
				addR = GetRoleByName(lib.CutStr(ref str));
				if (addR != null) MyRoles.Add(addR);
			}

			MySiyouOpt = GetRoleByName("SiyouOpt");
		}

		private bool IsUpperFuncAdmin(FuncItem hta)
		{
			// The read-write exception list is checked before the admin list at every level, so
			// the nearest listed ancestor decides. For example, an item whose parent is fcFMRP and
			// whose grandparent is admin yields false, because fcFMRP is met first.
			if (TextExtensions.In(hta, _fcto_RW)) return false;
			if (TextExtensions.In(hta, _fcAdmins)) return true;
			if (hta.ParentFunc == null) return false;
			return IsUpperFuncAdmin(hta.ParentFunc);
		}

		private void ChangeFamily(List<FuncItem> htb, List<FuncItem> htc, FuncItem htd)
		{
			// The root itself is never moved between lists, but its children are still walked
			// below.
			if (htd != fc.fcRoot) {
				// Admin-side items are put into the read-write list even when they were reached
				// only as descendants. Every other item moves to the read-only list and is logged
				// by name.
				if (IsUpperFuncAdmin(htd)) {
					if (!htb.Contains(htd)) {
						htb.Add(htd);
					}
				} else {
					if (!htc.Contains(htd)) {
						AppStartup.Log.Text(htd.Name);
						htc.Add(htd);
						htb.Remove(htd);
					}
				}
			}
			// Recursion covers the whole subtree, so one read-write entry can move many
			// descendants.
			foreach (FuncItem item in htd.ChildFuncs)
			{
				ChangeFamily(htb, htc, item);
			}
		}

		public void SetTrmlFunc()
		{
			// Sets the global mode first, then demotes each role's read-write functions outside
			// the admin subtrees to read-only.
			AppGlobals.SystemMode = TSystemMode.Terminal;
			if (_fcAdmins == null) _fcAdmins = new FuncItem[] { fc.fcNoSet,
				fc.fcJRece, fc.fcWTrml, fc.fcN_Shukka, fc.fcPSeik, fc.fcMCale, fc.fcMItem, fc.fcMCust,
				fc.fcMBaik, fc.fcMCurr, fc.fcN_KanriD, fc.fcN_Ment, fc.fcDashBoard, fc.fcTokubetuOpe,
				fc.fcETranTxtRead, fc.fcETranTxtWrite, fc.fcETxtRead, fc.fcETxtWrite,
				fc.fcTxtReadWriteSystemTables, fc.envTextTran_Set, fc.envTeikText, fc.envTextFile_Dousa,
				fc.envTextFile_Set, fc.envTashaSys_Commons, fc.envTashaSys_Kaik, fc.envTashaSys_Urik,
				fc.envTashaSys_Pay, fc.envTashaSys_Nyuk, fc.fcN_Settei, fc.fcS_Sys, fc.fcN_Cmpny,
				fc.fcN_Search, fc.fcSecurity, fc.fcS_User,
				fc.fcAllLevelSettei, fc.fcGrpLevelSettei,fc.fcPrvLevelSettei
			};
			if (_fcto_RW == null) _fcto_RW = new FuncItem[] { fc.fcFMRP };
			foreach (Role item in MyRoles)
			{
				// Walks backwards because ChangeFamily removes entries from RWFuncList, and may
				// append entries that are not revisited. Removing descendants can shrink the list
				// below i, which the guard on the next line skips.
				for (int i = item.RWFuncList.Count - 1; i >= 0; i--) {
					if (i >= item.RWFuncList.Count) continue;
					ChangeFamily(item.RWFuncList, item.ROFuncList, item.RWFuncList[i]);
				}
			}
		}

		public Role GetRoleByName(string nm)
		{
			// Linear scan with exact, case-sensitive comparison; the first role with that name is
			// returned, or null if none matches.
			foreach (Role item in fc.AllRoleList)
			{
				if (item.Name == nm) return item;
			}
			return null;
		}
		public void SetObjFunc(string str, FuncItem fc)
		{
			// A null str throws on Trim. A blank name throws only in develop mode when the dialog
			// answer is negative. Otherwise it is dropped silently and nothing is registered.
			if (TextExtensions.isNull(str.Trim())) {
				if (AppStartup.Network.DevelopMode && !lib.MsgDlg("SetObjFunc de ObjFuncList ni kuuhaku no Object mei ga tsuika saremasita\r\n" + MessageTranslator.TransMsg(35010))) {
					throw new Exception("SetObjFunc de ObjFuncList ni kuuhaku no Object mei ga tsuika saremasita");
				} else return;
			}
			if (!ObjFuncList.ContainsKey(str.ToUpper())) {
				var hg = new List<FuncItem>();
				hg.Add(fc);
				ObjFuncList.Add(str.ToUpper(), hg);
			}
		}
		/// <summary>
		/// With no items an empty list is registered. MyKengenRW(string) then answers false, while
		/// SetKengen(Control) still grants read-write because its fold starts at ReadWrite2. A call
		/// with one FuncItem binds to the single-item overload above.
		/// </summary>
		public void SetObjFunc(string str, params FuncItem[] fcs)
		{
			if (TextExtensions.isNull(str.Trim())) {
				if (AppStartup.Network.DevelopMode && !lib.MsgDlg("SetObjFunc de ObjFuncList ni kuuhaku no Object mei ga tsuika saremasita\r\n" + MessageTranslator.TransMsg(35010))) {
					throw new Exception("SetObjFunc de ObjFuncList ni kuuhaku no Object mei ga tsuika saremasita");
				} else return;
			}
			if (!ObjFuncList.ContainsKey(str.ToUpper())) {
				var hg = new List<FuncItem>();
				hg.AddRange(fcs);
				ObjFuncList.Add(str.ToUpper(), hg);
			}
		}

		/// <summary>
		/// Prefixes the object's name with AddStr and "_" and returns the resulting name, or the
		/// current name when it already contains AddStr. For example, a Button named "btnSave" with
		/// AddStr "Teib" becomes "Teib_btnSave". An unnamed one whose Text is "Save" becomes
		/// "Teib_Save". Because the object is renamed, later SetKengen lookups find it under the
		/// new name.
		/// </summary>
		public string ReNameObj(
					  object obj	//Button, Control, mnu  etc..
					, string AddStr)
		{
			// Returns true when the name already contains AddStr, so an object already renamed is
			// not prefixed twice. A data panel's bars carry the form name from the start, so the
			// check asks, as its neighbours do, only in develop mode; a negative answer throws.
			Func<string, bool> is2ndPowerName = arg => {
				bool hg = TextExtensions.Pos(arg, AddStr, false) >= 0;
				if (hg && AppStartup.Network.DevelopMode && !lib.MsgDlg("<!!!Exception for Developper!!!>\r\nAddStr is already include in OrgName!!!\r\nOrgName= " + arg
					+ "\r\n AddStr= "+AddStr)) {
					throw new Exception("AddStr is already include in OrgName!!!");
				}
				return hg;
			};
			// Only shows a develop-mode notice when an object's Text has to stand in for an empty
			// Name.
			Action<string, string> Copy2Clip_UsedName = (arg1, arg2) => {
				if (AppGlobals.DevelopMode) {
					lib.MsgS("DevelopMode Message \r\n\r\n" + arg2 + MessageTranslator.TransMsg(42459)
					+ "\r\n\r\n" + MessageTranslator.TransMsg(42460) + "\r\n「" + arg1 + MessageTranslator.TransMsg(42461));
				}
			};

			string hh = "";
			// Control is tested first, so any type deriving from Control is handled by this
			// branch.
			if (obj is Control) {
				if (!is2ndPowerName(((Control)obj).Name)) {
					string bufNm = ((Control)obj).Name;
					if (TextExtensions.isNull(bufNm)) {
						bufNm = ((Control)obj).Text;
						Copy2Clip_UsedName(AddStr, bufNm);
					}
					((Control)obj).Name = AddStr + "_" + bufNm;
				}
				hh = ((Control)obj).Name;
			} else if (obj is ToolStrip) {
				if (!is2ndPowerName(((ToolStrip)obj).Name)) {
					string bufNm = ((ToolStrip)obj).Name;
					if (TextExtensions.isNull(bufNm)) {
						bufNm = ((ToolStrip)obj).Text;
					}
					((ToolStrip)obj).Name = AddStr + "_" + bufNm;
				}
				hh = ((ToolStrip)obj).Name;
			} else if (obj is ToolStripItem) {
				if (!is2ndPowerName(((ToolStripItem)obj).Name)) {
					string bufNm = ((ToolStripItem)obj).Name;
					if (TextExtensions.isNull(bufNm)) {
						bufNm = ((ToolStripItem)obj).Text;
						Copy2Clip_UsedName(AddStr, bufNm);
					}
					((ToolStripItem)obj).Name = AddStr + "_" + bufNm;
				}
				hh = ((ToolStripItem)obj).Name;
			} else {
				// Unsupported types are not renamed and get "" back, which the callers below treat
				// as "register nothing".
				lib.MsgS("<Not Ready!!!>\r\n SetObjFunc_withReNameObj() is not ready for obj you used!!!  "
					+ "\r\nAdd [else if (obj is ...)] step, Please. ");
			}
			return hh;
		}

		public void SetObjFunc_withReNameObj(
					  object obj	//Button, Control, mnu  etc..
					, string AddStr		//"Teib"
		                    , FuncItem fc
					, bool IsBarSort = false)
		{
			string hh = ReNameObj(obj,AddStr);
			// With IsBarSort the object is still renamed, but no permission entry is made for it.
			if (TextExtensions.isNotNull(hh) && !IsBarSort) {
				SetObjFunc(hh, fc);
			}
		}

		public void SetObjFunc_withReNameObj(
					  object obj	//Button, Control, mnu  etc..
					, string AddStr		//"Teib"
                    , params FuncItem[] fcs)
		{
			string hh = ReNameObj(obj, AddStr);
			if (TextExtensions.isNotNull(hh)) {
				SetObjFunc(hh,fcs);
			}
		}

		/// <summary>
		/// Unlike SetObjFunc, this overload has no blank-name check, so a field with an empty Name
		/// registers under the key "".
		/// </summary>
		public void SetObjFunc_Fields(FieldDef fld, FuncItem fc)
		{
			string hg = fld.Name;
			if (!ObjFuncList.ContainsKey(hg.ToUpper()))
			{
				var hs = new List<FuncItem>();
				hs.Add(fc);
				ObjFuncList.Add(hg.ToUpper(), hs);
			}
		}
		public void SetObjFunc_Fields(FieldDef fld, FuncItem[] fcs)
		{
			string hg = fld.Name;
			SetObjFunc(hg, fcs);
		}

		/// <summary>
		/// Table of which option function guards each field or plain object name. Plain strings
		/// such as "ZaikMGaku" register names that have no FieldDef. Array entries make a field
		/// editable when any one of the listed options gives read-write, because the field and
		/// column checks combine with GetKengenStronger.
		/// </summary>
		public void MakeObjFuncListForFields()
		{
			SetObjFunc_Fields(AppStartup.Teigi.Item.dfJKu, fc.OptJyuchuu);
			SetObjFunc_Fields(AppStartup.Teigi.Item.dfJKu2, fc.OptJyuchuu);
			SetObjFunc_Fields(AppStartup.Teigi.StockFieldDefinitions.ZaikM, fc.OptJyuchuu);
			SetObjFunc("ZaikMGaku", fc.OptJyuchuu);
			SetObjFunc_Fields(AppStartup.Teigi.Terminal.CustName, fc.OptJyuchuu);
			SetObjFunc_Fields(AppStartup.Teigi.Seib.SOrder, fc.OptJyuchuu);
			SetObjFunc_Fields(AppStartup.Teigi.Seib.SEda, fc.OptJyuchuu);
			SetObjFunc_Fields(AppStartup.Teigi.AAct.CCode, fc.OptJyuchuu);
			SetObjFunc_Fields(AppStartup.Teigi.AAct.RStatus, fc.OptJyuchuu);
			SetObjFunc_Fields(AppStartup.Teigi.AAct.SLevel, fc.OptJyuchuu);
			SetObjFunc_Fields(AppStartup.Teigi.AAct.CVol, fc.OptJyuchuu);
			SetObjFunc_Fields(AppStartup.Teigi.AAct.UriageGaku, fc.OptJyuchuu);
			SetObjFunc_Fields(AppStartup.Teigi.AAct.JDate, fc.OptJyuchuu);
			SetObjFunc_Fields(AppStartup.Teigi.AAct.Eigyou, fc.OptJyuchuu);
			SetObjFunc_Fields(AppStartup.Teigi.AAct.Discount, fc.OptJyuchuu);

			SetObjFunc_Fields(AppStartup.Teigi.Item.FlatJyun, fc.OptHeijyun);
			SetObjFunc_Fields(AppStartup.Teigi.Sect.DoFlat, fc.OptHeijyun);

			SetObjFunc_Fields(AppStartup.Teigi.Head.DoSeiban, fc.OptSeiban);
			SetObjFunc_Fields(AppStartup.Teigi.Head.SeibHku, fc.OptSeiban);
			SetObjFunc_Fields(AppStartup.Teigi.Parts.Opt, new FuncItem[] { fc.OptSeiban, fc.OptJyuchuu });
			SetObjFunc_Fields(AppStartup.Teigi.Denp.Seiban, fc.OptSeiban);
			SetObjFunc_Fields(AppStartup.Teigi.Denp.BEda, fc.OptSeiban);
			SetObjFunc("aDoSeiban", fc.OptSeiban);

			SetObjFunc_Fields(AppStartup.Teigi.Head.DoRirekiOya, fc.OptRireki);
			SetObjFunc_Fields(AppStartup.Teigi.Head.DoRirekiKo, fc.OptRireki);
			SetObjFunc_Fields(AppStartup.Teigi.Item.KigenKubu, fc.OptRireki);
			SetObjFunc_Fields(AppStartup.Teigi.Item.Kigen, fc.OptRireki);
			SetObjFunc_Fields(AppStartup.Teigi.StockFieldDefinitions.TMKigenOut, fc.OptRireki);
			SetObjFunc("TMKigenOutGaku", fc.OptRireki);
			SetObjFunc_Fields(AppStartup.Teigi.Hiki.iPOrder, new FuncItem[] { fc.OptRireki, fc.OptSeiban });
			SetObjFunc_Fields(AppStartup.Teigi.Hiki.iEda, new FuncItem[] { fc.OptRireki, fc.OptSeiban });
			SetObjFunc_Fields(AppStartup.Teigi.Hiki.iBun, new FuncItem[] { fc.OptRireki, fc.OptSeiban });
			SetObjFunc_Fields(AppStartup.Teigi.Pick.fromPS, new FuncItem[] { fc.OptRireki, fc.OptSeiban });

			SetObjFunc_Fields(AppStartup.Teigi.Pick.GDate, fc.OptRireki);
			SetObjFunc_Fields(AppStartup.Teigi.PAct.TUVol, new FuncItem[] { fc.OptRireki, fc.OptSeiban });
			SetObjFunc_Fields(AppStartup.Teigi.PAct.KariUVol, new FuncItem[] { fc.OptRireki, fc.OptSeiban });
			SetObjFunc_Fields(AppStartup.Teigi.SAct.Haiki, new FuncItem[] { fc.OptRireki, fc.OptSeiban });
			SetObjFunc("aDoRirekiOya", fc.OptRireki);
			SetObjFunc("aDoRirekiKo", fc.OptRireki);

			SetObjFunc("Signal", fc.OptSingouki);
			SetObjFunc_Fields(AppStartup.Teigi.StockFieldDefinitions.ChakushuZaik, fc.OptSingouki);
			SetObjFunc_Fields(AppStartup.Teigi.Slip.Dengon, fc.OptSingouki);
			SetObjFunc_Fields(AppStartup.Teigi.SAct.BDate, fc.OptSingouki);
			SetObjFunc_Fields(AppStartup.Teigi.SAct.BTime, fc.OptSingouki);
			SetObjFunc_Fields(AppStartup.Teigi.Item.Compo, fc.OptSai);
			SetObjFunc_Fields(AppStartup.Teigi.Sect.Web, fc.OptSCM);
			SetObjFunc_Fields(AppStartup.Teigi.Sect.NoAnsTerm, fc.OptSCM);
			SetObjFunc_Fields(AppStartup.Teigi.Head.ProjOnly, new FuncItem[] { fc.OptProj, fc.OptMInfo });
			SetObjFunc_Fields(AppStartup.Teigi.Item.Kensa, fc.OptHinsitu);
			SetObjFunc_Fields(AppStartup.Teigi.Item.kDesName, fc.OptHinsitu);
			SetObjFunc_Fields(AppStartup.Teigi.Item.SlNoHd, fc.OptHinsitu);
			SetObjFunc_Fields(AppStartup.Teigi.Kens.SlNo, fc.OptHinsitu);
			SetObjFunc_Fields(AppStartup.Teigi.Denp.ApproveKey, fc.OptNaibuTou);
			SetObjFunc_Fields(AppStartup.Teigi.Denp.Approver, fc.OptNaibuTou);
			SetObjFunc_Fields(AppStartup.Teigi.Denp.ApproveDate, fc.OptNaibuTou);

			SetObjFunc_Fields(AppStartup.Teigi.Item.SetGrp, fc.OptSetSeisan);


			SetObjFunc_Fields(AppStartup.Teigi.Item.SetGrpRatio, fc.OptSetSeisan);
			SetObjFunc_Fields(AppStartup.Teigi.Head.PlantID, fc.OptFMRP);
			SetObjFunc_Fields(AppStartup.Teigi.Item.FixLevel, fc.OptFMRP);
			SetObjFunc_Fields(AppStartup.Teigi.Item.StZaik, fc.OptFMRP);
			SetObjFunc_Fields(AppStartup.Teigi.Item.Hojyuu, fc.OptFMRP);
			SetObjFunc_Fields(AppStartup.Teigi.Item.Lead2, fc.OptFMRP);
			SetObjFunc_Fields(AppStartup.Teigi.Item.Kouki2, fc.OptFMRP);
			SetObjFunc_Fields(AppStartup.Teigi.Item.ChangeKaku, fc.OptFMRP);
			SetObjFunc_Fields(AppStartup.Teigi.Item.StdCount, fc.OptFMRP);
			SetObjFunc_Fields(AppStartup.Teigi.Item.EmaCount, fc.OptFMRP);
			SetObjFunc_Fields(AppStartup.Teigi.Item.ZaikMin, fc.OptFMRP);
			SetObjFunc_Fields(AppStartup.Teigi.Item.TempZaikMin, fc.OptFMRP);
			SetObjFunc_Fields(AppStartup.Teigi.Item.MaxLotH, fc.OptFMRP);
			SetObjFunc_Fields(AppStartup.Teigi.Item.MaxLotS, fc.OptFMRP);
			SetObjFunc_Fields(AppStartup.Teigi.Item.LotHT, fc.OptFMRP);
			SetObjFunc_Fields(AppStartup.Teigi.Item.LotKikan, fc.OptFMRP);
			SetObjFunc_Fields(AppStartup.Teigi.Item.STZaikEnd, fc.OptFMRP);


			SetObjFunc_Fields(AppStartup.Teigi.Item.JCode, fc.OptKoutei);
			SetObjFunc_Fields(AppStartup.Teigi.Item.KoutHiki, fc.OptKoutei);
			SetObjFunc_Fields(AppStartup.Teigi.Kout.KBan, fc.OptKoutei);
			SetObjFunc_Fields(AppStartup.Teigi.Work.WCode, fc.OptKoutei);
			SetObjFunc_Fields(AppStartup.Teigi.Work.WName, fc.OptKoutei);

			SetObjFunc_Fields(AppStartup.Teigi.Head.DoFukusuu, fc.OptMultiLocation);
			SetObjFunc_Fields(AppStartup.Teigi.Item.NextBumo, fc.OptMultiLocation);
			SetObjFunc("NextBumoName", fc.OptMultiLocation);
			SetObjFunc_Fields(AppStartup.Teigi.Head.PlantID, fc.OptMultiPlant);
		}

		/// <summary>
		/// Order is None &lt; ReadOnly2 &lt; ReadWrite2. Any value other than None and ReadOnly2
		/// counts as ReadWrite2 here.
		/// </summary>
		public TKengen GetKengenWeaker(TKengen k1, TKengen k2)	//より弱い権限を返す
		{
			if (k1 == TKengen.None || k2 == TKengen.None)	//どちらか一方が使用不可ならば
			{
				return TKengen.None;
			}
			if (k1 == TKengen.ReadOnly2 || k2 == TKengen.ReadOnly2)	//どちらか一方が読み取り専用ならば
			{
				return TKengen.ReadOnly2;
			}
			return TKengen.ReadWrite2;
		}

		public TKengen GetKengenStronger(TKengen k1, TKengen k2)    //より強い権限を返す
		{
			// In this direction, any value other than ReadWrite2 and ReadOnly2 counts as None.
			if (k1 == TKengen.ReadWrite2 || k2 == TKengen.ReadWrite2) return TKengen.ReadWrite2;
			if (k1 == TKengen.ReadOnly2 || k2 == TKengen.ReadOnly2) return TKengen.ReadOnly2;
			return TKengen.None;
		}

		/// <summary>
		/// Licensing answer for an option item. An option absent from all three SiyouOpt lists gets
		/// ReadWrite2 if IsOptLicenseOK, else None. A read-write entry also needs IsOptLicenseOK,
		/// while a read-only entry yields ReadOnly2 regardless of the license.
		/// </summary>
		public TKengen isBought(FuncItem fc)
		{
			if (MySiyouOpt == null) return TKengen.None;
			else if (!MySiyouOpt.RWFuncList.Contains(fc) && !MySiyouOpt.ROFuncList.Contains(fc)
				&& !MySiyouOpt.NOFuncList.Contains(fc)) {
				if (fc.IsOptLicenseOK) return TKengen.ReadWrite2;
				return TKengen.None;
			} else {
				if (MySiyouOpt.RWFuncList.Contains(fc) && fc.IsOptLicenseOK) return TKengen.ReadWrite2;
				if (MySiyouOpt.ROFuncList.Contains(fc)) return TKengen.ReadOnly2;
				return TKengen.None;
			}
		}

		/// <summary>
		/// Returns the user's level for fc by combining every role's grant with the strongest-wins
		/// rule. Within a role, the first FamilyFuncs member listed in its NO, RW or RO list
		/// decides, checked in that order. For example, with role A granting read-only on a family
		/// member and role B listing nothing, the result is ReadOnly2.
		/// </summary>
		public TKengen MyKengen(FuncItem fc)
		{
			Func<Role, FuncItem, object> PowerWithOneFC = (arg1, arg2) => {
				if (arg1.NOFuncList.Contains(arg2)) return TKengen.None;
				if (arg1.RWFuncList.Contains(arg2)) {
					// The option caps are read from the requested fc, not from the family member
					// that matched. A read-write grant on an item whose Opt is bought read-only
					// therefore yields ReadOnly2.
					if (fc.Opt != null && fc.Opt2 != null) {
						TKengen ken1 = isBought(fc.Opt);
						TKengen ken2 = isBought(fc.Opt2);
						TKengen ken3 = GetKengenWeaker(ken1, ken2);
						return GetKengenWeaker(ken3, TKengen.ReadWrite2);
					} else if (fc.Opt != null) {
						TKengen ken1 = isBought(fc.Opt);
						return GetKengenWeaker(ken1, TKengen.ReadWrite2);
					} else return TKengen.ReadWrite2;
				}
				if (arg1.ROFuncList.Contains(arg2)) {
					// A read-only grant on an item marked IsWNOnly hides it instead.
					if (fc.IsWNOnly) return TKengen.None;
					if (fc.Opt != null && fc.Opt2 != null) {
						TKengen ken1 = isBought(fc.Opt);
						TKengen ken2 = isBought(fc.Opt2);
						TKengen ken3 = GetKengenWeaker(ken1, ken2);
						return GetKengenWeaker(ken3, TKengen.ReadOnly2);
					} else if (fc.Opt != null) {
						TKengen ken1 = isBought(fc.Opt);
						return GetKengenWeaker(ken1, TKengen.ReadOnly2);
					} else return TKengen.ReadOnly2;
				}
				// null means "this role says nothing about this item", so Stronger can skip it.
				return null;
			};
			Func<object, object, object> Stronger = (arg1, arg2) => {	//含むオブジェクト（list）の中から最も高い権限を与える
				if (arg1 != null && arg2 != null) {
					return GetKengenStronger((TKengen)arg1, (TKengen)arg2);
				} else if (arg1 != null) {
					return arg1;
				} else return arg2;
			};

			// A null item is unrestricted.
			if (fc == null) return TKengen.ReadWrite2;

			if (fc.IsOptItem >= 1) {
				return isBought(fc);
			} else {
				object ken_k = null;
				foreach (Role item in MyRoles) {
					object ken_j = null;
					for (int i = 0; i < fc.FamilyFuncs.Count; i++) {
						FuncItem fc2 = fc.FamilyFuncs[i];
						ken_j = PowerWithOneFC(item, fc2);
						if (ken_j != null) break;
					}
					ken_k = Stronger(ken_k, ken_j);
				}
				if (ken_k != null) {
					return (TKengen)ken_k;
				}
			}
			// Reached when no role decides, including when MyRoles is empty.
			return AppStartup.Network.DefaultKengen;
		}
		public bool MyKengenRW(FuncItem fc)
		{
			return (MyKengen(fc) == TKengen.ReadWrite2);
		}
		public bool MyKengenRW(string str)
		{
			TKengen ken_k = TKengen.None;
			// An unregistered name is editable. A registered one is editable when any of its items
			// gives read-write.
			if (ObjFuncList.ContainsKey(str.ToUpper())) {
				foreach (FuncItem fc2 in ObjFuncList[str.ToUpper()])
				{
					ken_k = GetKengenStronger(ken_k, MyKengen(fc2));
				}
				return (ken_k == TKengen.ReadWrite2);
			} else return true;	//NameLess Object Can be Edit 

		}

        public bool Bought(FuncItem fc)
        {
            // Only read-write counts; a read-only grant makes this false.
            return MyKengenRW(fc);
        }

		private void ApplyKengenToControl(TKengen hte, Control htf)
		{
			if (hte == TKengen.None) {
				htf.Visible = false;
				// A hidden control is also detached from its parent, so later code that looks it
				// up through the parent will not find it.
				if (htf.Parent != null) htf.Parent.Controls.Remove(htf);
			} else if (hte == TKengen.ReadWrite2) {
				htf.Visible = true;
				htf.Enabled = true;
			} else {
				htf.Visible = true;
				// Read-only leaves a DataGridView's Enabled state as it was; every other control
				// is disabled.
				if (!(htf is DataGridView)) htf.Enabled = false;
			}
		}
		private void ApplyKengenToColumn(TKengen htg, DataGridViewColumn hth, ref List<string> hti, List<string> htj)
		{
			// Read-write only makes the column visible (unless listed in htj). It does not undo
			// read-only, width or colours set earlier.
			if (htg == TKengen.ReadWrite2)
			{
				if (!htj.Contains(hth.DataPropertyName))
				{
					hth.Visible = true;
				}
			}
			else
			{
				// Columns in NoDispList keep their visibility. Every column without write access
				// is still made as narrow as the grid allows (MinimumWidth), read-only and painted
				// grey on grey, and is added to hti.
				if (!htj.Contains(hth.DataPropertyName))
				{
					hth.Visible = AppStartup.Network.DispNoOptField;
				}
				hth.ReadOnly = true;
				hth.Width = hth.MinimumWidth;
				hth.DefaultCellStyle.BackColor = Color.DarkGray;
				hth.DefaultCellStyle.ForeColor = hth.DefaultCellStyle.BackColor;
				hti.Add(hth.DataPropertyName);
			}
		}
		public void SetKengen(Control cnt)
		{
			// Starts at ReadWrite2 and takes the weakest answer, so every registered item must
			// allow access. This differs from the column and field checks, where one read-write
			// item is enough. An unregistered name leaves the control unchanged.
			TKengen ken_k = TKengen.ReadWrite2;
			var gt = cnt.Name.ToUpper();
			if (ObjFuncList.ContainsKey(gt)) {
				foreach (FuncItem fc2 in ObjFuncList[gt])
				{
					TKengen ken_j = MyKengen(fc2);
					ken_k = GetKengenWeaker(ken_k, ken_j);
				}
				ApplyKengenToControl(ken_k, cnt);
			}
		}
		public void SetKengen(Control cnt, Control cld)
		{
			TKengen ken_k = TKengen.ReadWrite2;
			var gt = cnt.Name.ToUpper();
			if (ObjFuncList.ContainsKey(gt)) {
				foreach (FuncItem fc2 in ObjFuncList[gt])
				{
					TKengen ken_j = MyKengen(fc2);
					ken_k = GetKengenWeaker(ken_k, ken_j);
				}
				ApplyKengenToControl(ken_k, cnt);
			}
		}
		public void SetKengen(string str, DataGridViewColumn cld, ref List<string> BaseReadOnlyList, List<string> NoDispList)
		{
			// The key is str, not the column's own name. Each item's Text is collected while the
			// running level is still below ReadWrite2, joined without separators. With items A
			// (read-only) then B (None), the tooltip lists A's and then B's text.
			TKengen ken_k = TKengen.None;
			if (ObjFuncList.ContainsKey(str.ToUpper())) {
				var hw = "";
				foreach (FuncItem fc2 in ObjFuncList[str.ToUpper()])
				{
					TKengen ken_j = MyKengen(fc2);
					ken_k = GetKengenStronger(ken_k, ken_j);       //１つでもRWならRW
					if (ken_k != TKengen.ReadWrite2) {
						hw += fc2.Text;
					}
				}
				ApplyKengenToColumn(ken_k, cld, ref BaseReadOnlyList, NoDispList);
				// The tooltip is set only when the column ended up read-only (by this call or
				// earlier) and at least one item text was collected.
				if (cld.ReadOnly && TextExtensions.isNotNull(hw)) {
					hw = MessageTranslator.TransMsg(33278) + "\r\n" + hw;
					cld.ToolTipText = hw;
					cld.CellTemplate.ToolTipText = hw;
				}
			}
		}
		/// <summary>
		/// An unregistered field is read-write. A registered one takes the strongest item answer,
		/// so an empty item list yields None.
		/// </summary>
		public TKengen SetKengenField(string fld)
		{
			TKengen ken_k = TKengen.None;
			if (ObjFuncList.ContainsKey(fld.ToUpper())) {
				foreach (FuncItem fc2 in ObjFuncList[fld.ToUpper()])
				{
					TKengen ken_j = MyKengen(fc2);
					ken_k = GetKengenStronger(ken_k, ken_j);
				}
			} else {
				ken_k = TKengen.ReadWrite2;
			}
			return ken_k;
		}
		private void ApplyKengenToItem(TKengen htk, ToolStripItem htl)
		{
			if (htk == TKengen.None)
			{
				htl.Visible = false;
				// Hiding also overwrites Tag with false and clears any check state, then removes
				// the item from its owner's collection.
				htl.Tag = false;
				htl.Enabled = false;
				if (htl is ToolStripButton)
				{
					((ToolStripButton)htl).Checked = false;
					((ToolStripButton)htl).CheckOnClick = false;
				}
				if (htl.Owner != null && htl.Owner.Items.Contains(htl)) htl.Owner.Items.Remove(htl);
			}
			else if (htk == TKengen.ReadWrite2)
			{
				htl.Enabled = true;
			}
			else
			{
				// Read-only disables the item but leaves its Visible state as it was.
				htl.Enabled = false;
			}
		}

		#region [SetKengen]

        public void SetKengen(Control cnt, ToolStripItem cld)
        {
            // Treats cnt like SetKengen(Control): all registered items must allow access, and only
            // cnt is changed.
            TKengen ken_k = TKengen.ReadWrite2;
            var gt = cnt.Name.ToUpper();
            if (ObjFuncList.ContainsKey(gt)) {
                foreach (FuncItem fc2 in ObjFuncList[gt])
                {
                    TKengen ken_j = MyKengen(fc2);
                    ken_k = GetKengenWeaker(ken_k, ken_j);
                }
                ApplyKengenToControl(ken_k, cnt);
            }
        }
        public void SetKengen(ToolStripItem cnt)
        {
            // Looks the item up by its own Name; every registered item must allow access, and an
            // unregistered name leaves the item unchanged.
            TKengen ken_k = TKengen.ReadWrite2;
            var gt = cnt.Name.ToUpper();
            if (ObjFuncList.ContainsKey(gt)) {
                foreach (FuncItem fc2 in ObjFuncList[gt])
                {
                    TKengen ken_j = MyKengen(fc2);
                    ken_k = GetKengenWeaker(ken_k, ken_j);
                }
                ApplyKengenToItem(ken_k, cnt);
            }
        }
        public void SetKengenTBar(ToolStripItem cnt)
        {
            // Gives the same result as SetKengen(ToolStripItem).
            TKengen ken_k = TKengen.ReadWrite2;
            var gt = cnt.Name.ToUpper();
            if (ObjFuncList.ContainsKey(gt)) {
                foreach (FuncItem fc2 in ObjFuncList[gt])
                {
                    TKengen ken_j = MyKengen(fc2);
                    ken_k = GetKengenWeaker(ken_k, ken_j);
                }
                ApplyKengenToItem(ken_k, cnt);
            }
        }
		#endregion
	}
}
