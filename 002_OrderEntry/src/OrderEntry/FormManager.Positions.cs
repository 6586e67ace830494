/*
 * Lays out windows and controls, fires input events on controls through reflection, and checks
 * whether a record being saved lies inside the user's permitted rows. SetPositionAndSize reads and
 * writes the same "left,top,width,height" text that GetPositionString produces and WriteXywh
 * stores, and it measures against GetCliantSize. MoveStart records the grab point and form size in
 * shared fields, and MoveObj reads them, so MoveStart must run on mouse down first. SortMenuBtn
 * and SortEditDb stack controls in a panel. Each marks the panel's Tag as "sorting" while it runs
 * and restores the Tag afterwards. SortEditDb also keeps the last panel's name and size so it can
 * skip repeat runs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using System.Linq;
using System.Drawing;
using AlneNix;

namespace OrderEntry {
    public partial class FormManager {

        /// <summary>
        /// ユーザー権限の範囲内のデータかどうかをチェックする。
        /// </summary>
        public void Tourokucheck(
            DataHouseControl Dh,
            AlneNix.TDMode DMode,
            AlneNix.DataRowEditor Data,
            ref bool ok,
            bool ActFrm = true,
            bool GetNewData = false) {
            // The check runs only when the permission level for the user-where setting is
            // ReadOnly2 or None; at any other level `ok` keeps the value the caller passed in.
            if (AlneNix.AppStartup.Sessions.MyKengen(AlneNix.AppStartup.FileLib.envSecurity_UserWhere).In(AlneNix.TKengen.ReadOnly2, AlneNix.TKengen.None)) {
                string izV = "";
                string izY = "";
                string izW = "";
                // The original where clause is prefixed with " and " so it can follow the key
                // condition directly; blank or whitespace-only WhereOrgStr adds nothing.
                if (Dh.WhereOrgStr.Trim() != "") { izW = " and " + Dh.WhereOrgStr; }

                // Each branch below builds a query from the data house's select and from strings,
                // a key condition, izW and the group-by text, then sets `ok` to the boolean result
                // of GetSQL. With no user where string, nothing is queried and no message appears.
                if (Dh.isNotNull() && Dh.UserWhereStr.isNotNull()) {
                    // The owner form picks the branch and the first match wins. The later branches
                    // also need a mode other than Del; in Del mode none of them runs, and `ok`
                    // keeps its incoming value.
                    if (Dh.OwnerFrm.In(ActInputForm.Instance)) {
                        AlneNix.ActTable bnU = new AlneNix.ActTable();
                        // GetBetumei supplies the text placed just before the column name. For
                        // AccountId 15 the condition reads "where <prefix>AID=15", followed by "
                        // and <WhereOrgStr>" and the group-by text.
                        if (bnU.GetSQL(Dh.SelectActStr + Dh.FromActStr + " where " + Dh.GetBetumei("AID") + "AID=" + Data.AccountId.ToString() + izW + Dh.GroupByOrgStr)) {
                            ok = true;
                        } else {
                            ok = false;
                        }
                    } else if (Dh.OwnerFrm.In(ReceiptEntryForm.Instance)) {
                        AlneNix.RActTable bnV = new AlneNix.RActTable();
                        // The key condition is built from SOrder, SlipNumber and Portion, with "r"
                        // passed as the last argument.
                        if (bnV.GetSQL(Dh.SelectActStr + Dh.FromActStr + " where " + sqlHelper.MakeSOrderEBStr(Data.SOrder, Data.SlipNumber, Data.Portion, "r") + izW + Dh.GroupByOrgStr)) {
                            ok = true;
                        } else {
                            ok = false;
                        }
                    } else if (Dh.OwnerFrm.In(PickActForm.Instance, ActEntryForm.Instance) && DMode.NotIn(AlneNix.TDMode.Del)) {
                        AlneNix.PActBusiness bnW = new AlneNix.PActBusiness();
                        // The key condition comes from the from-HR, HID, POrder, ProcessBranch and
                        // Code values, with BUN matched against Portion added after it.
                        if (bnW.GetSQL(Dh.SelectActStr + Dh.FromActStr + " where " + sqlHelper.MakeFromHrHIDPOrderECodeStr(Data.fromHR, Data.HID, Data.POrder, Data.ProcessBranch, Data.Code, "p") + " and " + Dh.GetBetumei("BUN") + "BUN=" + Data.Portion.ToString() + izW + Dh.GroupByOrgStr)) {
                            ok = true;
                        } else {
                            ok = false;
                        }
                    } else if (Dh.OwnerFrm.In(AccountsPayableForm.Instance) && DMode.NotIn(AlneNix.TDMode.Del)) {
                        AlneNix.PaymentActualTable bnX = new AlneNix.PaymentActualTable();

                        // The payment-side key is built from PayOrder, PayEda and Portion, with
                        // "a" passed as the last argument.
                        if (bnX.GetSQL(Dh.SelectActStr + Dh.FromActStr + " where " + sqlHelper.MakePayOrderEBStr(Data.PayOrder, Data.PayEda, Data.Portion, "a") + izW + Dh.GroupByOrgStr)) {
                            ok = true;
                        } else {
                            ok = false;
                        }
                    } else if (Dh.OwnerFrm.In(PaymentEntryForm.Instance) && DMode.NotIn(AlneNix.TDMode.Del)) {
                        AlneNix.PaymentActualTable bnY = new AlneNix.PaymentActualTable();
                        // The key condition here is built from NNum and NBranchNumber only.
                        if (bnY.GetSQL(Dh.SelectActStr + Dh.FromActStr + " where " + sqlHelper.MakeNnumEStr(Data.NNum, Data.NBranchNumber, "n") + izW + Dh.GroupByOrgStr)) {
                            ok = true;
                        } else {
                            ok = false;
                        }
                    } else if (!ActFrm && DMode.NotIn(AlneNix.TDMode.Del)) {
                        List<string> keyfields = AlneNix.AppStartup.Teigi.GetTable(Dh.Database.tName).PrimaryIndex.FieldStrs;
                        string sls = "";
                        // Only the first primary-key field's prefix is taken; if the index has no
                        // fields, sls stays "".
                        foreach (string key in keyfields) {
                            sls = Dh.GetBetumei(key);
                            break;
                        }
                        // GetNewData is passed through, so the key values come from either the new
                        // or the old data as MakeWhereByPrimaryKey decides.
                        izV = Data.MakeWhereByPrimaryKey(false, null, sls, GetNewData);
                        if (!string.IsNullOrWhiteSpace(Dh.WhereOrgStr)) {
                            izY = " and " + Dh.WhereOrgStr;
                            string v94=""; string v95=""; string v96=""; string v97="";
                            // PrepareSQL may rewrite izY. The other four ref strings start empty,
                            // and whatever PrepareSQL puts in them is discarded.
                            Dh.OwnerFrm.PrepareSQL(Dh, ref v94, ref v95, ref izY, ref v96, ref v97);
                        }

                        AlneNix.DataRowEditor bnZ = new AlneNix.DataRowEditor();
                        // This branch uses the Org select and from strings instead of the Act
                        // ones. No " where " is inserted, so izV is joined directly after the from
                        // text.
                        if (bnZ.GetSQL(Dh.SelectOrgStr + Dh.FromOrgStr + izV + izY + Dh.GroupByOrgStr)) {
                            ok = true;
                        } else {
                            ok = false;
                        }
                    }
                    // The translated message appears whenever `ok` is false here, including when
                    // no branch ran and the caller passed false.
                    if (!ok) {
                        appHelper.MsgS(AlneNix.MessageTranslator.TransMsg(46603));
                    }
                }
            }
        }

        /// <summary>
        /// SQLでユーザー権限の範囲内のデータかどうかをチェックし、範囲外の時はtrueを返す。
        /// </summary>
        public bool Tourokucheck_Lib(string SQL,
            string UserWhereStr, AlneNix.TDMode DMode,
            AlneNix.DataRowEditor Data) {
            // The method returns true when the record is out of range, which is the reverse of
            // `ok`.
            bool TourokuCheckErr = false;
            // Besides the ReadOnly2/None permission test, a non-null SQL string is required;
            // otherwise the method returns false.
            if (AlneNix.AppStartup.Sessions.MyKengen(AlneNix.AppStartup.FileLib.envSecurity_UserWhere).In(AlneNix.TKengen.ReadOnly2, AlneNix.TKengen.None) && SQL.isNotNull()) {
                // `ok` starts true, so only a failed ActTable2 query can raise the error. That
                // query runs only for a table listed in SActTbl, with a non-empty user where
                // string and a mode other than Del.
                bool ok = true;

                if (UserWhereStr.isNotNull()) {
                    if (Data.tName.In(AlneNix.AppStartup.SActTbl) && DMode.NotIn(AlneNix.TDMode.Del)) {
                        AlneNix.ActTable2 bnV = new AlneNix.ActTable2();
                        if (bnV.GetSQL(SQL)) {
                            ok = true;
                        } else {
                            ok = false;
                        }
                    }
                    if (!ok) {
                        appHelper.MsgS(AlneNix.MessageTranslator.TransMsg(46603));
                        TourokuCheckErr = true;
                    }
                }
            }
            return TourokuCheckErr;
        }



        /// <summary>保存中にBtnSaveなどを無効化したいときに使う処理。</summary>
        public void ChangeEnabled(System.Windows.Forms.Form frm, MacroButton BtnDo, bool Enabled) {
            // Refresh repaints the form at once, so the new button state shows even while a long
            // save blocks the message loop.
            BtnDo.Enabled = Enabled;
            frm.Refresh();
        }
        public void CallKeyDown(System.Type type, object obj, string keystr) {
            // The non-public instance OnKeyDown is looked up on `type`. Invoking it through
            // reflection dispatches virtually, so an override in the actual object still runs.
            MethodInfo methodInfo = type.GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance);
            // Lowercasing and then title-casing turns each part into the Keys enum spelling; for
            // example "CONTROL;s" becomes "Control" and "S".
            keystr = keystr.ToLower();
            System.Globalization.TextInfo textInfo = System.Globalization.CultureInfo.CurrentCulture.TextInfo;
            string keystr1;
            Keys keys = Keys.None;
            // The loop depends on CutStr taking text off the front of keystr up to each ";", and
            // it ends once keystr is used up.
            while (keystr.isNotNull()) {
                keystr1 = textInfo.ToTitleCase(appHelper.CutStr(";", ref keystr));
                // Each parsed name is OR-ed into one flag value, so "control;s" yields
                // Keys.Control | Keys.S. A name the Keys converter does not recognise throws here.
                keys |= (Keys)System.ComponentModel.TypeDescriptor.GetConverter(typeof(Keys)).ConvertFromString(keystr1);
            }
            methodInfo.Invoke(obj, new object[] { new KeyEventArgs(keys) });
            // DoEvents handles any pending window messages before the method returns, so effects
            // queued by the handlers are processed.
            Application.DoEvents();
        }
        public void CallKeyDown(System.Windows.Forms.Form frm, string keystr) {
            // The lookup uses typeof(Form), so it finds the protected OnKeyDown that Form
            // inherits. A form's own override still runs through virtual dispatch.
            CallKeyDown(typeof(System.Windows.Forms.Form), frm, keystr);
        }
        public void CallMouseDown(ToolStripItem item) {
            MethodInfo methodInfo = typeof(ToolStripItem).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance);
            // The simulated press is a single left-button click at the item's centre; for example,
            // an item 80 wide and 24 high gets (40,12).
            methodInfo.Invoke(item, new object[] { new MouseEventArgs(MouseButtons.Left, 1, item.Width / 2, item.Height / 2, 0) });
        }
        public void CallClick(ToolStripItem item) {
            MethodInfo methodInfo = typeof(ToolStripItem).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance);
            // This raises the item's click handler with plain EventArgs and does not go through
            // mouse down or mouse up.
            methodInfo.Invoke(item, new object[] { new EventArgs() });
        }
        public void CallMouseUp(ToolStripItem item) {
            MethodInfo methodInfo = typeof(ToolStripItem).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance);
            methodInfo.Invoke(item, new object[] { new MouseEventArgs(MouseButtons.Left, 1, item.Width / 2, item.Height / 2, 0) });
        }
        public void CallMouseDown(Control cnt) {
            MethodInfo methodInfo = typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance);
            // As with tool strip items, the press is one left click at the centre of the control's
            // current size.
            methodInfo.Invoke(cnt, new object[] { new MouseEventArgs(MouseButtons.Left, 1, cnt.Width / 2, cnt.Height / 2, 0) });
        }
        public void CallClick(Control cnt, int? x = null, int? y = null) {
            MethodInfo methodInfo = typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance);
            // Without x, OnClick gets plain EventArgs. With x, it gets MouseEventArgs at (x, y),
            // so y must also be given or y.Value throws.
            if (x == null) { methodInfo.Invoke(cnt, new object[] { new EventArgs() }); }
            else {
                methodInfo.Invoke(cnt, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x.Value, y.Value, 0) });
            }
        }
        public void CallMouseUp(Control cnt) {
            MethodInfo methodInfo = typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance);
            methodInfo.Invoke(cnt, new object[] { new MouseEventArgs(MouseButtons.Left, 1, cnt.Width / 2, cnt.Height / 2, 0) });
        }

        /// <summary>画面配置の基準となる幅と高さを取得する。</summary>
        /// <param name="BaseWidth">基準の幅</param>
        /// <param name="BaseHeight">基準の高さ</param>
        public void GetCliantSize(out int BaseWidth, out int BaseHeight) {
            // In dock style the usable width is the main window minus the MainForm6 panel; for
            // example, 1600 - 300 gives 1300, while the height is the full main window height.
            if (AlneNix.AppGlobals.ViewStyle == AlneNix.AppGlobals.TViewStyle.DockStyle && MainForm2.Instance != null) {
                BaseWidth = MainForm2.Instance.Width - MainForm6.Instance.Width;
                BaseHeight = MainForm2.Instance.Height;
            } else {
                // Outside dock style, or before MainForm2 exists, the full bounds of the primary
                // screen are used.
                Rectangle Screen = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
                BaseWidth = Screen.Width;
                BaseHeight = Screen.Height;
            }
        }
        /// <summary>
        /// txt is a "left,top,width,height" string. When it is empty, a default placement is
        /// computed from the width and height ratios rw and rh against the base size, and that
        /// placement is then parsed like a saved one.
        /// </summary>
        public void SetPositionAndSize(Control cnt, string txt, decimal? rw = null, decimal? rh = null) {
            // OLDtxt records whether a saved string was given. Only in that case is the off-screen
            // re-placement at the end tried, and because that re-placement passes "", it cannot
            // recurse again.
            string OLDtxt = txt;
            if (txt.isNull()) {
                int BaseWidth;
                int BaseHeight;
                // Default ratios are chosen only when the caller gave no rw. A caller that passes
                // rw is expected to pass rh as well.
                if (rw == null) {
                    if (cnt is SearchForm) {
                        rw = 0.4M;
                        rh = 0.7M;
                    } else if (cnt.In(StockTakeForm.Frm, QFukuForm.Instance, UserAdminForm.Current)) {
                        rw = 0.6M;
                        rh = 0.7M;
                    } else if (cnt is SettingsEditForm ||
                               cnt is RoleEditForm ||
                               cnt is TextReadForm ||
                               cnt is TextWriteForm || cnt is FieldDefinitionForm) {
                        rw = 0.7M;
                        rh = 0.8M;
                    } else if (cnt is PlanEditorForm) {
                        rw = AlneNix.AppStartup.Network.DefaultFormSize;
                        rh = AlneNix.AppStartup.Network.DefaultFormSize;
                    } else if (cnt is TreeNavigatorForm) {
                        rw = 0.35M;
                        rh = 0.65M;
                    } else if (cnt is EnvUpgradeForm) {
                        // A ratio of 0 is the marker for keeping the form's current size, which is
                        // handled below.
                        rw = 0M;
                        rh = 0M;
                    } else {
                        rw = AlneNix.AppStartup.Network.DefaultFormSize;
                        rh = AlneNix.AppStartup.Network.DefaultFormSize;
                    }
                }

                // MainForm2 itself is measured against the screen, because in dock style
                // GetCliantSize is derived from MainForm2's own size.
                if (cnt != MainForm2.Instance) {
                    GetCliantSize(out BaseWidth, out BaseHeight);
                } else {
                    Rectangle Screen = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
                    BaseWidth = Screen.Width;
                    BaseHeight = Screen.Height;
                }
                int newWidth;
                int newHeight;
                int newLeft;
                int newTop;
                // Only rw is tested. With 0 the height stays the same and the width shrinks by one
                // pixel, so the later Size assignment is a real change.
                if (rw == 0M) {
                    //縦はそのままで幅調整
                    newWidth = cnt.Width - 1;
                    newHeight = cnt.Height;
                } else {
                    // For example, a base of 1300 x 900 with ratios 0.4 and 0.7 gives 520 x 630.
                    newWidth = appHelper.ConvI(BaseWidth * rw);
                    newHeight = appHelper.ConvI(BaseHeight * rh);
                }
                // In dock style most forms are placed at 10,10. Progress and input-query dialogs
                // and BaseDockForm are centred instead; for example, (1300 - 520) / 2 gives a left
                // of 390.
                if (AlneNix.AppGlobals.ViewStyle == AlneNix.AppGlobals.TViewStyle.DockStyle &&
                    !(cnt is AlneNix.ProgressCounterForm) &&
                    !(cnt is AlneNix.InputQueryForm) &&
                    !(cnt is BaseDockForm)) {
                    newLeft = 10;
                    newTop = 10;
                } else {
                    newLeft = (BaseWidth - newWidth) / 2;
                    newTop = (BaseHeight - newHeight) / 2;
                }

                // The computed default is written in the same format as a saved position, so one
                // parsing path below handles both cases.
                txt = newLeft.ToString() + "," + newTop.ToString() + "," + newWidth.ToString() + "," + newHeight.ToString();
            }
            int newWth = 0;
            int newHgt = 0;
            // Each CutInt call takes the next comma-separated integer from txt. A width or height
            // that is zero or less stays 0, and the size is then left unchanged.
            int newLft = appHelper.CutInt(ref txt);
            int newTpp = appHelper.CutInt(ref txt);
            int cutVal = appHelper.CutInt(ref txt);
            if (cutVal > 0) { newWth = cutVal; }
            cutVal = appHelper.CutInt(ref txt);
            if (cutVal > 0) { newHgt = cutVal; }
            // Both values are either 0 or positive, so the product is positive only when both a
            // width and a height were given.
            if (newWth * newHgt > 0) {
                // A floating dock content lives inside a separate float window, and that window is
                // the one resized.
                if (cnt is WeifenLuo.WinFormsUI.Docking.DockContent &&
                    ((WeifenLuo.WinFormsUI.Docking.DockContent)cnt).IsFloat &&
                    ((WeifenLuo.WinFormsUI.Docking.DockContent)cnt).FloatPane != null) {
                    ((Form)(((WeifenLuo.WinFormsUI.Docking.DockContent)cnt).FloatPane.FloatWindow)).Size = new Size(newWth, newHgt);
                } else {
                    cnt.Size = new Size(newWth, newHgt);
                }
            }


            //フォームが重なっていないかチェック
            foreach (Form frm in System.Windows.Forms.Application.OpenForms) {
                if (frm.Visible) {
                    if (frm != cnt) {
                        if (frm.Left == newLft) { newLft += 20; }
                        if (frm.Top == newTpp) { newTpp += 20; }
                    }
                }
            }

            // A tree navigator with a float pane is moved by moving the float window. Unlike the
            // resize above, this does not require IsFloat.
            if (cnt is TreeNavigatorForm && cnt is WeifenLuo.WinFormsUI.Docking.DockContent && ((WeifenLuo.WinFormsUI.Docking.DockContent)cnt).FloatPane != null) {
                cnt = ((WeifenLuo.WinFormsUI.Docking.DockContent)cnt).FloatPane.FloatWindow;
            }
            cnt.Left = newLft;
            cnt.Top = newTpp;

            // 画面がスクリーンの領域を超えていないかをチェックして、
            // 超えている場合は、画面を再配置する
            if (OLDtxt.isNotNull() && appHelper.OutOfScreen(cnt)) {
                Size Backup = cnt.Size;
                this.SetPositionAndSize(cnt, "", rw, rh);
                cnt.Size = Backup;
            }
        }
        /// <summary>画面の位置とサイズを「左,上,幅,高さ」の文字列で返す。</summary>
        public string GetPositionString(System.Windows.Forms.Control cnt) {
            // For a floating dock content, the float window's bounds are reported, which is the
            // same window SetPositionAndSize resizes, so a stored string reproduces the placement.
            if (cnt is WeifenLuo.WinFormsUI.Docking.DockContent &&
                ((WeifenLuo.WinFormsUI.Docking.DockContent)cnt).IsFloat &&
                ((WeifenLuo.WinFormsUI.Docking.DockContent)cnt).FloatPane != null) {
                return ((Form)(((WeifenLuo.WinFormsUI.Docking.DockContent)cnt).FloatPane.FloatWindow)).Left.ToString() + "," +
                       ((Form)(((WeifenLuo.WinFormsUI.Docking.DockContent)cnt).FloatPane.FloatWindow)).Top.ToString() + "," +
                       ((Form)(((WeifenLuo.WinFormsUI.Docking.DockContent)cnt).FloatPane.FloatWindow)).Width.ToString() + "," +
                       ((Form)(((WeifenLuo.WinFormsUI.Docking.DockContent)cnt).FloatPane.FloatWindow)).Height.ToString();
            } else {
                return cnt.Left.ToString() + "," + cnt.Top.ToString() + "," + cnt.Width.ToString() + "," + cnt.Height.ToString();
            }
        }

        /// <summary>画面の配置情報を保存する。</summary>
        /// <param name="frm"></param>
        /// <param name="CKey">画面位置指すキー</param>
        public void WriteXywh(System.Windows.Forms.Form frm, string CKey = "NONE") {
            // Minimised and maximised states are skipped, so only normal-window bounds are ever
            // stored.
            if (frm.WindowState != FormWindowState.Normal) { return; }
            string Value = GetPositionString(frm);
            // The value is stored under the current user id, the form name, "FormPos" and CKey, so
            // a single form can keep several placements.
            clipHelper.SetTxt(AlneNix.AppGlobals.MyUserID, frm.Name, "FormPos", CKey, Value, AlneNix.AppGlobals.AttribType.prv);
        }

        /// <summary>コントロールを親コントロールいっぱいに配置する。</summary>
        /// <param name="cnt">指定されたコントロールに対して</param>
        /// <param name="parent">指定されたParentコントロールに対して</param>
        /// <param name="_top">上の余白</param>
        /// <param name="_BottomHeight">下の余白</param>
        /// <param name="_Left">左の余白</param>
        /// <param name="_Right">右の余白</param>
        /// <param name="Mawari">周囲の余白</param>
        public void SetFill(System.Windows.Forms.Control cnt, System.Windows.Forms.Control parent,
            int _top, int _BottomHeight, int _Left, int _Right, int Mawari) {
            if (parent.IsDisposed) { return; }
            // Removing and re-adding the control makes it the newest entry in the parent's
            // collection; the control ends up in the parent even if it started somewhere else.
            if (parent.Contains(cnt)) {
                parent.Controls.Remove(cnt);
            }
            parent.Controls.Add(cnt);
            // When the top, bottom and surrounding margins are all zero, the control docks to fill
            // the parent, and _Left and _Right are ignored.
            if (_top == 0 && _BottomHeight == 0 && Mawari == 0) {
                cnt.Dock = DockStyle.Fill;
            } else {
                cnt.Location = new System.Drawing.Point(_Left + Mawari, _top + Mawari);
                // For example, a parent with a client area of 800 x 600, top 40, bottom 30, left
                // and right 0 and Mawari 5 gives location (5,45) and size 790 x 520.
                int _width = parent.ClientSize.Width - _Right - _Left - Mawari * 2;
                cnt.Size = new System.Drawing.Size(_width, parent.ClientSize.Height - _top - _BottomHeight - Mawari * 2);
                // Anchoring on all four sides keeps these margins when the parent is later
                // resized.
                cnt.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
            }
            // BringToFront moves the control to the top of the z-order, so sibling controls do not
            // cover it.
            cnt.BringToFront();
        }

        /// <summary>コントロールを親コントロールいっぱいに配置する。</summary>
        /// <param name="cnt">指定されたコントロールに対して</param>
        /// <param name="parent">指定されたParentコントロールに対して</param>
        /// <param name="_top">上の余白</param>
        /// <param name="_BottomHeight">下の余白</param>
        /// <param name="Mawari">周囲の余白</param>
        public void SetFill(System.Windows.Forms.Control cnt, System.Windows.Forms.Control parent,
            int _top, int _BottomHeight, int Mawari) {
            // The left and right margins are zero; when top, bottom and Mawari are also zero, this
            // docks to fill.
            this.SetFill(cnt, parent,
            _top, _BottomHeight, 0, 0, Mawari);
        }
        /// <summary>コントロールを親コントロールいっぱいに配置する。</summary>
        /// <param name="cnt">指定されたコントロールに対して</param>
        /// <param name="parent">指定されたParentコントロールに対して</param>
        /// <param name="_top">上の余白</param>
        /// <param name="_BottomHeight">下の余白</param>
        public void SetFill(System.Windows.Forms.Control cnt, System.Windows.Forms.Control parent, int _top, int _BottomHeight) {
            // No side or surrounding margin is set, so a top and bottom of zero makes the control
            // dock to fill.
            this.SetFill(cnt, parent, _top, _BottomHeight, 0, 0, 0);
        }
        /// <summary>コントロールを親コントロールいっぱいに配置する。</summary>
        /// <param name="cnt">指定されたコントロールに対して</param>
        /// <param name="parent">指定されたParentコントロールに対して</param>
        public void SetFill(System.Windows.Forms.Control cnt, System.Windows.Forms.Control parent) {
            // With every margin zero, this overload always docks the control to fill the parent.
            this.SetFill(cnt, parent, 0, 0, 0, 0, 0);
        }

        /// <summary>
        /// MouseDown時に移動開始位置を記憶する。
        /// </summary>
        public void MoveStart(Control Obj, System.Windows.Forms.MouseEventArgs e) {
            // The press point is in the control's own coordinates, and the form size fixes the
            // limits MoveObj enforces. Both methods do nothing when FCanMove is off.
            if (!AlneNix.AppGlobals.FCanMove) { return; }
            StartX = e.X;
            StartY = e.Y;
            FrmWidth = Obj.FindForm().Width;
            FrmHeight = Obj.FindForm().Height;
        }

        /// <summary>コントロールを移動させるために使用する。</summary>
        public void MoveObj(Control Obj, System.Windows.Forms.MouseEventArgs e, bool CanOver = false) {
            if (!AlneNix.AppGlobals.FCanMove) { return; }
            Obj.Cursor = System.Windows.Forms.Cursors.Default;
            if (e.Button == System.Windows.Forms.MouseButtons.Left) {
                // The move delta is the current pointer position minus the grab point; for
                // example, Left 100, StartX 10 and e.X 25 move the control to 115. CanOver drops
                // only the lower bounds, and the check against the form's right limit still
                // applies.
                if (CanOver || Obj.Left + e.X - StartX + Obj.Width > 20) {
                    if (Obj.Left + e.X - StartX < FrmWidth - 20) { Obj.Left += e.X - StartX; }
                }
                // Vertically, the top stays above 0 unless CanOver is set, and it must stay 50
                // pixels above the form's height.
                if (CanOver || Obj.Top + e.Y - StartY > 0) {
                    if (Obj.Top + e.Y - StartY < FrmHeight - 50) { Obj.Top += e.Y - StartY; }
                }
            }
        }

        public void SetWidth(Control cnt) {
            // The right margin equals the left one; for example, a left of 12 in a 500-wide parent
            // gives a width of 476. The control must already have a parent.
            cnt.Width = cnt.Parent.ClientSize.Width - (cnt.Left * 2);
        }

        #region メニューボタンの整列

        /// <summary>メニューボタンを縦に整列する。</summary>
        public void SortMenuBtn(System.Windows.Forms.Control pnl, int _top, bool Need = true) {
            // The original Tag is saved and "sorting" marks the panel, so a nested call returns at
            // once. pnl must be a TabPage, or the cast throws and the catch block reports the
            // error.
            object backTag = pnl.Tag;
            if (appHelper.ConvS(pnl.Tag, false) == "sorting") { return; }
            try {
                pnl.Tag = "sorting";
                this.currentTab = (TabPage)pnl;
                this.savedAutoScroll = this.currentTab.AutoScroll;
                // AutoScroll is switched off while controls move. The early return below stays
                // inside the try, so the finally block still restores both the Tag and AutoScroll.
                if (savedAutoScroll) { this.currentTab.AutoScroll = false; }
                if (pnl.Width <= 0 || pnl.Height <= 0) { return; }
                // The configured button size is scaled by the system font ratio; for example, 120
                // x 30 at a ratio of 1.25 becomes 150 x 38.
                int ButtonWidth = Convert.ToInt32(AlneNix.AppStartup.Network.ButtonWidth * AlneNix.AppGlobals.FontSizeRatioSys);
                int ButtonHeight = Convert.ToInt32(AlneNix.AppStartup.Network.ButtonHeight * AlneNix.AppGlobals.FontSizeRatioSys);
                int cnt;
                SortedList<int, Control> lstCnt = new SortedList<int, Control>();
                // Labels are not arranged. In develop mode, a label not named LblBtnWidth shows
                // its name as a message.
                foreach (Control o_cnt in pnl.Controls) {
                    if ((o_cnt is MenuButton ||
                    o_cnt is MacroButton2 ||
                    o_cnt is Label)) {
                        if (o_cnt is Label) {
                            if (o_cnt.Name != "LblBtnWidth" && AlneNix.AppStartup.Network.DevelopMode) {
                                appHelper.MsgS(o_cnt.Name);
                            }
                        } else if (!(o_cnt is MenuButton) ||
                                 AlneNix.AppStartup.Sessions.MyKengen(((MenuButton)o_cnt)._Func) != AlneNix.TKengen.None ||
                                 o_cnt.Visible) {
                            // Keys start from each control's current Top, so the existing vertical
                            // order is kept. Equal tops are bumped upward, so two buttons at 40
                            // become 40 and 41 in collection order.
                            cnt = o_cnt.Top;
                            while (lstCnt.ContainsKey(cnt)) { cnt++; }
                            lstCnt.Add(cnt, o_cnt);
                        }
                    }
                }

                int padd = 10;

                // The first control starts 10 pixels below _top, and every control gets the scaled
                // button width.
                int tempTop = _top + padd;
                foreach (int _key in lstCnt.Keys) {
                    Control _cnt = lstCnt[_key];
                    _cnt.Width = ButtonWidth;
                    if (_cnt is MenuButton) {
                        ((MenuButton)_cnt).Btn.Height = ButtonHeight;
                    } else if (_cnt is Label) {
                        ((Label)_cnt).Height = ButtonHeight * 3;
                    } else {
                        _cnt.Height = ButtonHeight;
                    }
                }
                int tempLeft;
                tempLeft = this.LeftPosMenuBtn;
                // Controls are stacked at LeftPosMenuBtn, each starting where the previous one
                // ended. A MenuButton with a single child and every MacroButton2 is forced to the
                // button height; other MenuButtons keep their current height.
                foreach (int _key in lstCnt.Keys) {
                    Control _cnt = lstCnt[_key];
                    int _Height = _cnt.Height;
                    if (_cnt is MenuButton) {
                        MenuButton vofnu = (MenuButton)_cnt;
                        if (vofnu.Controls.Count == 1) {
                            _Height = ButtonHeight;
                            vofnu.Height = _Height;
                            vofnu.Btn.Height = _Height;
                        }
                    }
                    if (_cnt is MacroButton2) {
                        _Height = ButtonHeight;
                        _cnt.Height = _Height;
                    }
                    _cnt.Left = tempLeft;
                    _cnt.Top = tempTop;
                    if (_cnt is MenuButton) {
                        MenuButton vofnu = (MenuButton)_cnt;
                        // The picture is centred vertically within the button height; for example,
                        // a height of 40 and a picture of 16 give 20 - 8 = 12.
                        int PictureDrawTop = ((ButtonHeight / 2) - (vofnu.PictureDraw.Height / 2));
                        vofnu.PictureDraw.Top = PictureDrawTop;
                    }
                    tempTop += _Height;
                }
            } catch (Exception err) {
                AlneNix.AppStartup.Err.Show("●", err);
            } finally {
                pnl.Tag = backTag;
                // After AutoScroll comes back on, a focused menu or macro button in the main tab
                // is scrolled into view.
                if (savedAutoScroll) {
                    this.currentTab.AutoScroll = true;
                    if (MainForm6.Instance.ActiveControl is MenuButton ||
                        MainForm6.Instance.ActiveControl is MacroButton2) {
                        MainForm6.Instance.tabMain.ScrollControlIntoView(MainForm6.Instance.ActiveControl);
                    }
                }
            }
        } //SortMenuBtnMenu

        /// <summary>画面左のEdit項目を整列する。</summary>
        /// <param name="MultiCol">複数列に並べるかどうか</param>
        public void SortEditDb(System.Windows.Forms.Panel pnl, int Top = 0, bool MultiCol = true, bool DoSort = false) {
            // The arrangement is skipped when the panel height matches SavedLeft, the name matches
            // the last panel, the Tag is "did", DoSort is false and the width differs from
            // SavedTop. SavedLeft holds a height and SavedTop holds a width.
            if ((SavedLeft == pnl.Height) && SavedTop != pnl.Width && !DoSort && (string)pnl.Tag == "did" && lastPanelName == pnl.Name && SavedLeft == pnl.Height) { return; } //前回と高さが違うときだけ実行する
            if ((string)pnl.Tag == "sorting") { return; }
            if (!pnl.Visible) { return; }
            if (pnl == null || !pnl.HasChildren || pnl.Width <= 0 || pnl.Height <= 0) { return; }
            object backTag = pnl.Tag;
            bool AutoScroll = pnl.AutoScroll;
            try {
                // The panel name and size are recorded before arranging, for the skip test on the
                // next call.
                lastPanelName = pnl.Name;
                SavedLeft = pnl.Height;
                SavedTop = pnl.Width;
                pnl.Tag = "sorting";
                pnl.AutoScroll = false;

                int tempTop = 10;
                int _DspOrder = 0;
                int colWidth = 0;
                // The first pass finds colWidth, the width of the widest visible EditDbControl.
                // tempTop is not advanced here: it stays 10 unless a control is taller than the
                // panel height minus 10, in which case it becomes 3.
                foreach (Control _cnt in pnl.Controls) {
                    if (_cnt.Visible && _cnt is EditDbControl) {
                        EditDbControl obj = (EditDbControl)_cnt;
                        // SetBx runs only while the saved Tag is not the "did" marker, which means
                        // on the first arrangement of the panel.
                        if (backTag != "did") { obj.SetBx(); }
                        if (colWidth < _cnt.Width) { colWidth = _cnt.Width; }
                        if (tempTop + _cnt.Height > pnl.Height) { tempTop = 3; }
                        // The edit and combo fonts are first set to 5 points and then back to the
                        // original size. Each gets two new Font objects, but its size ends
                        // unchanged.
                        if (obj.Font.Size != AlneNix.AppGlobals.FontSizeData) {
                            //ClearType=不鮮明対策
                            float font = obj.Font.Size;
                            obj.EditDbEdt0.Font = new System.Drawing.Font(obj.EditDbEdt0.Font.FontFamily, 5f, obj.EditDbEdt0.Font.Style);
                            obj.EditDbCmb0.Font = new System.Drawing.Font(obj.EditDbCmb0.Font.FontFamily, 5f, obj.EditDbCmb0.Font.Style);

                            obj.EditDbEdt0.Font = new System.Drawing.Font(obj.EditDbEdt0.Font.FontFamily, font, obj.EditDbEdt0.Font.Style);
                            obj.EditDbCmb0.Font = new System.Drawing.Font(obj.EditDbCmb0.Font.FontFamily, font, obj.EditDbCmb0.Font.Style);
                        }
                    }
                }
                int padd = 3;
                // firstTop serves both as the top margin and as the extra gap between columns. The
                // Top argument offsets the layout only vertically.
                int firstTop = tempTop;
                int tempLeft = tempTop;
                tempTop = tempTop + Top;
                int tempLeftOrg = firstTop;
                // The bottom limit is the panel height minus half of EditHeight; for example, 600
                // - 12 gives 588 when EditHeight is 24.
                int _BottomHeight = pnl.Height - (int)(AlneNix.AppGlobals.EditHeight * 0.5); //下は最後の部品の高さ分空けておく
                bool flgColGroup = false;
                foreach (Control _cnt in pnl.Controls) {
                    if (_cnt.Visible && _cnt is EditDbControl) {
                        EditDbControl prmAct = (EditDbControl)_cnt;
                        // Display order is numbered from 0 in the order of the Controls
                        // collection, counting only visible edit controls.
                        prmAct._DspOrder = _DspOrder;
                        _DspOrder += 1;
                        bool wktwoCol = flgColGroup;
                        // Two consecutive controls, each at most half of colWidth, share a row:
                        // the second is right-aligned in the column at the first one's top. The
                        // flag is then cleared, so a third narrow control starts a new row; for
                        // example, with colWidth 300, a 150-wide control sits at the column's left
                        // + 150.
                        flgColGroup = (prmAct.Width <= colWidth / 2);
                        if (wktwoCol && flgColGroup) {
                            prmAct.Left = tempLeftOrg + colWidth - prmAct.Width;
                            prmAct.Top = tempLeft;
                            flgColGroup = false;
                        } else {
                            // A control that would cross the bottom limit starts a new column,
                            // unless the current column is still empty. The new left is the old
                            // left + colWidth + 3 + firstTop; for example, 10 + 300 + 3 + 10 =
                            // 323.
                            if (MultiCol && tempTop + prmAct.Height > _BottomHeight) {
                                if (tempTop != firstTop + Top) {
                                    tempTop = firstTop + Top;
                                    tempLeftOrg = tempLeftOrg + colWidth + padd + firstTop;
                                }
                            }
                            prmAct.Left = tempLeftOrg;
                            prmAct.Top = tempTop;
                            tempTop = tempTop + prmAct.Height + padd;
                        }
                        // After each placement tempLeft holds the last control's top, which is
                        // what a paired narrow control uses.
                        tempLeft = prmAct.Top;
                    }
                }
            } catch (Exception Err) {
                AlneNix.AppStartup.Err.Show(AlneNix.MessageTranslator.TransMsg(30362), Err);
            } finally {
                // A null Tag is replaced by "did", so SetBx is skipped and the skip test can
                // succeed on later calls. Any other original Tag is put back.
                if (backTag == null) { backTag = "did"; }
                pnl.Tag = backTag;
                pnl.AutoScroll = AutoScroll;
            }


        } //SortEditDb
        #endregion
    } //End Of Class
} //End Of Namespace
