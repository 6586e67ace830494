/*
 * Shows a grid of records for the user to pick from and writes the chosen row back to the form
 * that opened it. The caller binds it in one of three ways, and each binder clears the others: an
 * EditDbControl through LinkedEdt, a ToolStripTextBox through SetLinkedToolitem, or a MacroButton
 * through SetLinkedBtn. Double-click, Enter in the grid, the apply key and, in modes 2 and 3, a
 * single click lead to On_BtnTekiyou_Click. That handler tries IsEfldSearchFormThenSetValue first
 * and otherwise calls SetValue, which picks a value from MainData by the linked field name, stores
 * the row in OwnerFrm.SearchedRc, runs caller-specific copies and writes the value back.
 * SystemSettings.SearchFrmDousa (0–3) decides whether the form closes after applying, applies on a
 * single click, and stays on top; SetCanDrag can also make the grid a drag source.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using AlneNix;

namespace OrderEntry
{
    public partial class SearchForm : DataEntryForm
    {
        /// <summary>
        /// True only after a non-null assignment to LinkedEdt; SetLinkedToolitem sets it false. It
        /// decides whether SetValue writes to LinkedEdt or to ToolEdt, and it gates
        /// IsEfldSearchFormThenSetValue.
        /// </summary>
        bool EfldSearchFlg = false;
        bool CanDrag = false;
        /// <summary>
        /// Target of SetValue when the form is bound through SetLinkedToolitem; the LinkedEdt
        /// setter and SetLinkedBtn set it to null.
        /// </summary>
        public ToolStripTextBox ToolEdt;
        /// <summary>
        /// Apply button, built in Each_Load rather than in the designer; double-click, Enter in the
        /// grid and the apply key all click it through ClickInvoker.
        /// </summary>
        public MacroButton BtnTekiyou01;
        ToolStripSeparator SeparatorTekiyou;
        /// <summary>
        /// Row buffer passed in by SetCanDrag; MouseDown fills it, MouseUp empties it, and
        /// MouseMove hands it to DoDragDrop as the payload.
        /// </summary>
        DataRowEditor DragData;

        DataEntryForm _OwnerFrm = null;
        /// <summary>
        /// A null value is ignored, so the previous owner stays. Each non-null assignment calls
        /// OpenFormsList.Add again, so binding twice to the same owner repeats the Add.
        /// </summary>
        public DataEntryForm OwnerFrm
        {
            get { return _OwnerFrm; }
            set
            {
                if (value != null)
                {
                    _OwnerFrm = value;
                    value.OpenFormsList.Add(this);
                }
            }
        }

        /// <summary>
        /// Backing field of LinkedEdt. SetLinkedToolitem also assigns it directly, to a new
        /// EditDbControl that carries only a field name and a caption, so SetValue can read
        /// _DataField in toolbar mode.
        /// </summary>
        public EditDbControl EditControl;
        /// <summary>
        /// A null value is ignored. Otherwise the owner becomes the form that contains the control,
        /// cast to DataEntryForm, and the title joins a translated prefix, the owner's title and
        /// the caption in corner brackets.
        /// </summary>
        public EditDbControl LinkedEdt { get { return EditControl; } set { if (value != null) { EditControl = value; OwnerFrm = (DataEntryForm)(EditControl.FindForm()); EfldSearchFlg = true; this.Text = MessageTranslator.TransMsg(31212) + OwnerFrm.BtnTitle00.Text + "「" + EditControl._Caption + "」"; 
                    // In dock style the form moves from its current parent into the owner form,
                    // and BringToFront keeps it above the owner's own controls. This happens only
                    // when the current parent really contains it.
                    if (AppGlobals.ViewStyle == AppGlobals.TViewStyle.DockStyle && Parent != null && Parent.Controls.Contains(this)) { Parent.Controls.Remove(this); Parent = OwnerFrm; Parent.Controls.Add(this); this.BringToFront(); }
                    ClickInvoker.SortToolBar(this, PnlHeader);
                    // Clears the other two bindings so that only the edit control stays linked.
                    LinkedBtn = null; ToolEdt = null; } } }
        /// <summary>
        /// Binds to a toolbar text box. EfldSearchFlg is false, so SetValue writes into ToolEdt.
        /// The final LinkedEdt = null is ignored by the setter, so the new EditControl stays in
        /// place and supplies Fld as the field name.
        /// </summary>
        public void SetLinkedToolitem(ToolStripTextBox _TEdt, string Lbl, string Fld, DataEntryForm Frm) { ToolEdt = _TEdt; EditControl = new EditDbControl(); EditControl._DataField = Fld; EditControl._Caption = Lbl; OwnerFrm = Frm; this.Text = MessageTranslator.TransMsg(31212) + OwnerFrm.BtnTitle00.Text + "「" + EditControl._Caption + "」"; EfldSearchFlg = false; LinkedBtn = null; LinkedEdt = null; }

        /// <summary>
        /// Button binding set by SetLinkedBtn; the other two binders set it to null.
        /// </summary>
        public MacroButton LinkedBtn;
        /// <summary>
        /// With Multi true, a second translated text is added to the title and grid multi-select is
        /// enabled. LinkedEdt = null is ignored by the setter, so any earlier EditControl and
        /// EfldSearchFlg are left as they were. In dock style the form moves under the owner, as
        /// the LinkedEdt setter does.
        /// </summary>
        public void SetLinkedBtn(MacroButton btn, DataEntryForm frm, bool Multi = false) { LinkedBtn = btn; OwnerFrm = frm; this.Text = MessageTranslator.TransMsg(31212) + OwnerFrm.BtnTitle00.Text + "「" + btn.Text + "」"; if (Multi) this.Text = this.Text + MessageTranslator.TransMsg(31213); /*複数選択可*/ MainDh.Grid.MultiSelect = Multi; LinkedEdt = null; ToolEdt = null; if (AppGlobals.ViewStyle == AppGlobals.TViewStyle.DockStyle && Parent != null && Parent.Controls.Contains(this)) { Parent.Controls.Remove(this); Parent = OwnerFrm; Parent.Controls.Add(this); this.BringToFront(); } }

        /// <summary>
        /// Extra condition that PrepareSQL ANDs onto the WHERE clause; an empty string adds
        /// nothing.
        /// </summary>
        public string andWhere = "";
        /// <summary>
        /// Behaviour menu. Its four items stand for SystemSettings.SearchFrmDousa values 0 to 3, in
        /// the order DdbDousa0 to DdbDousa3.
        /// </summary>
        public MacroDropDownButton DdbDousa = new MacroDropDownButton();
        MacroMenuItem DdbDousa0 = new MacroMenuItem();
        MacroMenuItem DdbDousa1 = new MacroMenuItem();
        MacroMenuItem DdbDousa2 = new MacroMenuItem();
        MacroMenuItem DdbDousa3 = new MacroMenuItem();

        public SearchForm()
        {
            // These FrmCnt switches are set before InitializeComponent runs and turn off the
            // detail, sub-host, tab, side-panel and tree parts of the base form layout.
            FrmCnt.UseMainMei = false;
            FrmCnt.UseSubDh = false;
            FrmCnt.UseTabCnt = false;
            FrmCnt.UseLeftPanel = false;
            FrmCnt.UseSubMei = false;
            FrmCnt.UseRightPanel = false;
            FrmCnt.UseTreeView = false;
            FrmCnt.OrgFormSize = "SeachFrm";
            FrmCnt.UseBarDesName = false;

            InitializeComponent();

            // Platformに応じたコントローラの装着
            if (AppGlobals.ViewStyle == AppGlobals.TViewStyle.DockStyle
                &&
                MainForm2.Instance.dockPanel1.ActiveContent is DataEntryForm)
            {
                // In dock style the form does not open as a separate window. It becomes a child
                // control of the document that is active at the moment, provided that document is
                // a DataEntryForm.
                var cc = MainForm2.Instance.dockPanel1.ActiveContent as DataEntryForm;
                if (cc != null)
                {
                    // A Form can be added to another control's Controls only after TopLevel is
                    // false; adding it while it is still top-level throws.
                    this.TopLevel = false;
                    this.Parent = (Control)cc;
                    ((Control)cc).Controls.Add(this);
                }
            }
        }

        public override void Each_Load(object sender, EventArgs e)
        {
            // Skips all runtime setup in the designer, where the data hosts and global forms used
            // below are not ready.
            if (this.DesignMode)
                return;

            MainDh.DeleteNVBtns(null);

            // The apply button is built here and added after a separator, so it appears at the end
            // of the title bar, which already holds the designer's items.
            BtnTekiyou01 = new MacroButton();
            // 
            // BtnTekiyou01
            // 
            this.BtnTekiyou01.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.BtnTekiyou01.ForeColor = Color.Maroon;
            this.BtnTekiyou01.Name = "BtnTekiyou01";
            this.BtnTekiyou01.Size = new System.Drawing.Size(50, 22);
            this.BtnTekiyou01.Text = AppGlobals.cTekiyou;
            this.BtnTekiyou01.Click += new System.EventHandler(this.On_BtnTekiyou_Click);
            // The apply button is flagged to write selected rows; this goes with the multi-select
            // set by SetLinkedBtn.
            BtnTekiyou01._WriteSelectedRows = true;
            SeparatorTekiyou = new ToolStripSeparator();
            this.BarTitle.Items.Add(SeparatorTekiyou);
            this.BarTitle.Items.Add(BtnTekiyou01);

            this.DdbDousa.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.DdbDousa.Text = MessageTranslator.TransMsg(18689);
            this.DdbDousa0.Text = MessageTranslator.TransMsg(34235);
            this.DdbDousa1.Text = MessageTranslator.TransMsg(34236);
            this.DdbDousa2.Text = MessageTranslator.TransMsg(34237);
            this.DdbDousa3.Text = MessageTranslator.TransMsg(34238);
            this.DdbDousa.Name = "DdbDousa";
            this.DdbDousa0.Name = "DdbMenuDousa0";
            this.DdbDousa1.Name = "DdbMenuDousa1";
            this.DdbDousa2.Name = "DdbMenuDousa2";
            this.DdbDousa3.Name = "DdbMenuDousa3";
            // The four items share one handler, Do_Dousa_Click, which tells them apart by sender.
            this.DdbDousa.DropDownItems.AddRange(new ToolStripItem[] { DdbDousa0, DdbDousa1, DdbDousa2, DdbDousa3 });
            this.BarTitle.Items.Add(this.DdbDousa);
            this.DdbDousa0.Click += new System.EventHandler(this.Do_Dousa_Click);
            this.DdbDousa1.Click += new System.EventHandler(this.Do_Dousa_Click);
            this.DdbDousa2.Click += new System.EventHandler(this.Do_Dousa_Click);
            this.DdbDousa3.Click += new System.EventHandler(this.Do_Dousa_Click);

            // Checks the item that matches the stored mode. A stored value outside 0–3 leaves
            // every item unchecked.
            if (SystemSettings.SearchFrmDousa == 0) this.DdbDousa0.Checked = true;
            else if (SystemSettings.SearchFrmDousa == 1) this.DdbDousa1.Checked = true;
            else if (SystemSettings.SearchFrmDousa == 2) this.DdbDousa2.Checked = true;
            else if (SystemSettings.SearchFrmDousa == 3) this.DdbDousa3.Checked = true;
            // Modes 1 and 3 keep the form on top. Mode 0 closes after applying, mode 1 stays open,
            // mode 2 applies on a single click and closes, and mode 3 applies on a single click
            // and stays.
            this.TopMost = TextExtensions.In(SystemSettings.SearchFrmDousa, new int[] { 1, 3 });

            MainDh.BarUser.TabIndex = 300;

            // A fixed comma list read token by token with CutInt and CutStr: enable flag,
            // quick-search flag, the marker FIELD, then the operator text. Because the string is
            // constant, every branch below is taken.
            string Wk = "1,1,FIELD," + AppGlobals.cPEQStr;
            if (UiMessages.CutInt(ref Wk) == 1)
            {
                MainDh.BtnQuick.Checked = UiMessages.CutInt(ref Wk) == 1;
                if (UiMessages.CutStr(ref Wk) == "FIELD")
                {
                    // The default search column depends on which known form this instance is, and
                    // the first match wins. When none matches, EditField stays as it is and the
                    // fallback to column 0 further down applies.
                    if (TextExtensions.In(this, new Form[] { SItemForm.Instance })) MainDh.EditField.Text = MainDh.Grid.Columns["CODE"].HeaderText;
                    else if (TextExtensions.In(this, new Form[] { MainForm5.Current })) MainDh.EditField.Text = MainDh.Grid.Columns["JCODE"].HeaderText;
                    else if (TextExtensions.In(this, new Form[] { ReceiptAllocationForm.Instance })) MainDh.EditField.Text = MainDh.Grid.Columns["SORDER"].HeaderText;
                    else if (TextExtensions.In(this, new Form[] { SectionForm2.Frm })) MainDh.EditField.Text = MainDh.Grid.Columns["BUMO"].HeaderText;
                    else if (TextExtensions.In(this, new Form[] { SlipTreeForm.Frm })) MainDh.EditField.Text = MainDh.Grid.Columns["PORDER"].HeaderText;
                    else if (TextExtensions.In(this, new Form[] { CustomerForm.Instance })) MainDh.EditField.Text = MainDh.Grid.Columns["CUST"].HeaderText;
                    else if (TextExtensions.In(this, new Form[] { WorkForm2.Instance })) MainDh.EditField.Text = MainDh.Grid.Columns["WCODE"].HeaderText;
                    else if (TextExtensions.In(this, new Form[] { BaikForm2.Instance })) MainDh.EditField.Text = MainDh.Grid.Columns["CODE"].HeaderText;
                    else if (TextExtensions.In(this, new Form[] { ManagerForm.Instance })) MainDh.EditField.Text = MainDh.Grid.Columns["WMAN"].HeaderText;
                    else if (TextExtensions.In(this, new Form[] { BankForm2.Instance })) MainDh.EditField.Text = MainDh.Grid.Columns["BANK"].HeaderText;
                }
                MainDh.ComboOpe.Text = UiMessages.CutStr(ref Wk);
                // Starts with an empty search value, so the first Enter or Space can list every
                // record through ToolEdt_KeyDown.
                MainDh.EditVal._Text = "";
            }
            // Set on this form's own data host; SetValue saves, sets and restores the same flag on
            // the caller's host around writing the value.
            MainDh.SkipDataKoushinFlg = true;

            // Hides printing, data management, count, log, help and link commands, which this
            // lookup form does not offer.
            BarGazou.Visible = false;
            BarYose.Visible = false;
            MenuPrint.Visible = false;
            MenuDataKanri.Visible = false;
            MenuRecordCount.Visible = false;
            MenuLog.Visible = false;
            MenuHelp.Visible = false;
            MenuTempCanWrite.Visible = false;
            BtnRenkei.Visible = false;

            // Single-click apply for modes 2 and 3.
            MainDh.Grid.Click += Grid_Click;


            // Together with the combo-column loop at the end, this keeps the grid view-only: text
            // editors open read-only.
            this.MainDh.Grid.EditingControlShowing += MainDh_Grid_EditingControlShowing;

            BarBaseSeparator2.Visible = false;

            // Falls back to the first grid column when no default search column was chosen above.
            if (TextExtensions.isNull(MainDh.EditField.Text)) MainDh.EditField.Text = MainDh.Grid.Columns[0].HeaderText;

            this.MainDh.Grid.CellDoubleClick += MainDh_Grid_CellDoubleClick;

            // Enter in the grid applies the current row. Enter or Space in the field or value box,
            // with an empty condition, lists every record.
            this.MainDh.Grid.KeyDown += new KeyEventHandler(Grid_KeyDown);
            this.MainDh.EditField.KeyDown += ToolEdt_KeyDown;
            this.MainDh.EditVal.KeyDown += ToolEdt_KeyDown;

            // Brings the quick-search state in line with BtnQuick, whose Checked value was just
            // set from the fixed list.
            this.MainDh.On_BtnQuick_CheckedChanged(sender, e);

            SystemSettings.SetHint(BtnTekiyou01, SystemSettings.KeyTekiyou);

            // Combo columns do not use a TextBoxBase editor, which the EditingControlShowing
            // handler covers, so they are made read-only here.
            foreach (DataGridViewColumn Col in MainDh.Grid.Columns)
            {
                if (Col is DataGridViewComboBoxColumn)
                {
                    Col.ReadOnly = true;
                }
            }
        }
        /// <summary>
        /// Runs each time a cell editor opens; only text-box editors are caught here.
        /// </summary>
        private void MainDh_Grid_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {

            if (e.Control is TextBoxBase)
            {
                (e.Control as TextBoxBase).ReadOnly = true;
            }
        }

        /// <summary>
        /// Lets the base class build the full query, then adds andWhere to its WHERE part through
        /// SqlHelper.BetweenAnd.
        /// </summary>
        public override void PrepareSQL(DataHouseControl Dh, ref string SelectStr, ref string FromStr, ref string WhereStr, ref string UnionStr, ref string OrderByStr)
        {
            base.PrepareSQL(Dh, ref SelectStr, ref FromStr, ref WhereStr, ref UnionStr, ref OrderByStr);

            if (TextExtensions.isNotNull(andWhere))
                WhereStr = SqlHelper.BetweenAnd(WhereStr, andWhere);
        }
        /// <summary>
        /// Saves the mode chosen from the menu into SystemSettings.SearchFrmDousa, so later forms
        /// start with it.
        /// </summary>
        void Do_Dousa_Click(object sender, EventArgs e)
        {
            if (sender == DdbDousa0) SystemSettings.SearchFrmDousa = 0;
            else if (sender == DdbDousa1) SystemSettings.SearchFrmDousa = 1;
            else if (sender == DdbDousa2) SystemSettings.SearchFrmDousa = 2;
            else if (sender == DdbDousa3) SystemSettings.SearchFrmDousa = 3;
            // Wk is the clicked item's string from ConvS. An item stays checked only when its own
            // ConvS string ends with Wk, and an empty Wk unchecks them all.
            string Wk = UiMessages.ConvS(sender);
            // チェック印を個別に
            Action<MacroDropDownButton> action1 = Dd =>
            {
                foreach (MacroMenuItem n in Dd.DropDownItems)
                {
                    if (n != null)
                    {
                        n.Checked = TextExtensions.isNotNull(Wk) && UiMessages.ConvS(n).EndsWith(Wk);
                    }
                }
            };

            action1(DdbDousa);

            // Applies the new mode's TopMost rule at once, without waiting for the next load.
            this.TopMost = TextExtensions.In(SystemSettings.SearchFrmDousa, new int[] { 1, 3 });
        }

        /// <summary>
        /// Handles an edit control whose field is registered in its host's SearchFieldListOfEfld.
        /// It writes a grid value, runs validation and returns true, so On_BtnTekiyou_Click skips
        /// SetValue. In mode 0 this method closes the form itself.
        /// </summary>
        public bool IsEfldSearchFormThenSetValue()
        {
            // The checks run left to right: the binding flag, then a non-null host, then the field
            // in that host's list.
            if (!EfldSearchFlg || LinkedEdt.dataHost == null || !LinkedEdt.dataHost.SearchFieldListOfEfld.ContainsKey(LinkedEdt._DataField))
                return false;

            string field = LinkedEdt._DataField;
            bool fieldShown = false;
            // No break is needed: any visible column whose DataPropertyName equals the linked
            // field sets the flag.
            foreach (DataGridViewColumn Col in MainDh.Grid.Columns)
            {
                if (field == Col.DataPropertyName && Col.Visible) fieldShown = true;
            }

            if (fieldShown)
            {
                LinkedEdt._StrVal = UiMessages.ConvS(MainData.GetVal(field));
            }
            else
            {
                // 表示されている最初の列の値を使う
                string firstField = MainDh.Grid.Columns[0].DataPropertyName;
                // Takes the first visible column. For example, with CODE hidden and NAME visible,
                // NAME is used. If no column is visible, column 0 stays as the source.
                for (int i = 0; i < MainDh.Grid.Columns.Count; i++)
                {
                    if (MainDh.Grid.Columns[i].Visible)
                    {
                        firstField = MainDh.Grid.Columns[i].DataPropertyName;
                        break;
                    }
                }
                LinkedEdt._StrVal = UiMessages.ConvS(MainData.GetVal(firstField));
            }

            // A new CancelEventArgs is passed in and never read afterwards, so a cancel from
            // validation does not stop the Validated call and redisplay that follow.
            LinkedEdt.OwnerForm.TEditDB_Validating(LinkedEdt, new CancelEventArgs());
            LinkedEdt.CallValidated(new EventArgs());
            LinkedEdt.dataHost.MeisaiHyouji();

            if (SystemSettings.SearchFrmDousa == 0) this.Close();
            return true;
        }

        protected void SetValue()
        {
            // With no current record there is nothing to copy, and the method returns before
            // touching any binding.
            if (!MainData.ExistRecord) return;

            // Focus goes back to the caller's edit control before the value is written.
            if (EfldSearchFlg) LinkedEdt.SetFocus();

            string field = LinkedEdt._DataField;
            string value = "";
            bool useSOrder = false;
            // For IPORDER, the SOrder value is used instead of POrder when the owner is
            // ReceOrderForm.Frm, or TranReadForm.MainForm with host gNum 10.
            if (field == "IPORDER" && LinkedEdt != null && LinkedEdt.dataHost != null)
            {
                if (OwnerFrm == ReceOrderForm.Frm || (OwnerFrm == TranReadForm.MainForm && LinkedEdt.dataHost.gNum == 10))
                    useSOrder = true;
            }

            // Maps the linked field name to a MainData property, and several names share one
            // source: for example NEWJCODE and MOTOJCODE both take JCode. Names not listed go to
            // default.
            switch (field)
            {
                case "CODE":
                case "KCODE":
                case "MOTOCODE":
                case "NEWCODE":
                case "BAIK":
                case "OYACODE":
                    value = MainData.Code;
                    break;
                case "BUMO":
                case "MAINBUMO":
                case "NEXTBUMO":
                case "VENDOR":
                    value = MainData.Bumo;
                    break;
                case "NOUBA":
                case "CUST":
                    value = MainData.Cust;
                    break;
                case "JCODE":
                case "NEWJCODE":
                case "MOTOJCODE":
                    value = MainData.JCode;
                    break;
                case "WCODE":
                    value = MainData.WCode;
                    break;
                case "PCODE":
                    value = MainData.PCode;
                    break;
                case "CCODE":
                    value = MainData.CCode;
                    break;
                case "PORDER":
                case "IPORDER":
                    value = useSOrder ? MainData.SOrder : MainData.POrder;
                    break;
                case "SORDER":
                    value = MainData.SOrder;
                    break;
                case "WMAN":
                    value = MainData.WMan;
                    break;
                case "MNAME":
                    value = MainData.MName;
                    break;
                case "BANK":
                    value = MainData.Bank;
                    break;
                case "SEIBAN":
                    value = MainData.Seiban;
                    break;
                case "CURRE":
                    value = MainData.Curre;
                    break;
                // Takes Hokan when a ReplacementForm owner uses InventoryForm over the stock
                // table. It takes Bumo when there is no host or the data is the section table, and
                // Hokan in all other cases.
                case "HOKAN":
                    if (OwnerFrm == ReplacementForm.Instance && this == InventoryForm.Instance && MainData.tName == AppStartup.ZaikTbl)
                        value = MainData.Hokan;
                    else if (LinkedEdt.dataHost == null || MainData.tName == AppStartup.SectTbl)
                        value = MainData.Bumo;
                    else
                        value = MainData.Hokan;
                    break;
                case "VEHICLE":
                    value = MainData.Vehicle;
                    break;
                case "CARRIER":
                    value = MainData.Bumo;
                    break;
                case "BNAME":
                    value = MainData.BName;
                    break;
                case "CNAME":
                    value = MainData.CName;
                    break;
                case "PAYEECODE":
                    value = MainData.PayeeCode;
                    break;
                // MOTO gets a value only in the two owner, form and table pairs checked here; in
                // every other case value stays an empty string.
                case "MOTO":
                    if (OwnerFrm == OrderEntryForm.Instance && this == InventoryForm.Instance && MainData.tName == AppStartup.ZaikTbl)
                        value = MainData.Hokan;
                    if (OwnerFrm == JPickForm.Current && this == InventoryForm.Instance && OwnerFrm.SubDh.Database.tName == AppStartup.RHikTbl)
                        value = MainData.Hokan;
                    break;
                // For other fields a value is set only when the owner's active host lists the
                // field. BtnType 1, 2 or 3 then picks Code, Bumo or Cust; any other BtnType leaves
                // the value empty.
                default:
                    if (OwnerFrm.ActiveDh.SearchFieldListOfEfld.ContainsKey(field))
                    {
                        if (LinkedEdt.BtnType == 1) value = MainData.Code;
                        else if (LinkedEdt.BtnType == 2) value = MainData.Bumo;
                        else if (LinkedEdt.BtnType == 3) value = MainData.Cust;
                    }
                    break;
            }

            // Each block below stores the selected row in OwnerFrm.SearchedRc through the concrete
            // table type of this form's MainData. The cast throws if MainData is not that type.
            if (this == VehicleForm.Instance)
            {
                OwnerFrm.SearchedRc = ((VehicleDataAccess)MainData).All;
                if (OwnerFrm == DeliveryForm.Instance)
                {
                    var skipFields = new List<string>();
                    // When the selected carrier is ALL in any letter case, CARRIER is left out of
                    // the row copy, so the owner's record keeps its own carrier.
                    if (TextExtensions.In(MainDh.Database.Carrier.ToUpper(), new string[] { "ALL" })) skipFields.Add("CARRIER");
                    SqlHelper.CopyDt2Dt(MainDh.Database, LinkedEdt.dataHost.Database, skipFields);
                }
            }
            if (this == SItemForm.Instance) OwnerFrm.SearchedRc = ((ItemTable)MainData).All;
            if (this == CustomerForm.Instance) OwnerFrm.SearchedRc = ((CustomerTable)MainData).All;
            if (this == BankForm2.Instance)
            {
                OwnerFrm.SearchedRc = ((BankAccess)MainData).All;
                // Bank details go into the owner's current record only for the three listed
                // owners, only with an edit binding, and only when a current record exists.
                if (TextExtensions.In(OwnerFrm, new Form[] { PayeeMasterForm.Current, PaymentForm.Current, AccountsPayableForm.Instance })
                    && EfldSearchFlg && LinkedEdt.dataHost != null && LinkedEdt.dataHost.Database.CurrentExist())
                {
                    LinkedEdt.dataHost.Database.ANum = MainData.ANum;
                    LinkedEdt.dataHost.Database.GName = MainData.GName;
                    LinkedEdt.dataHost.Database.NName = MainData.NName;
                    LinkedEdt.dataHost.Database.GroupDivision = MainData.GroupDivision;
                }
            }
            if (this == BaikForm2.Instance) OwnerFrm.SearchedRc = ((BaikRecordTable)MainData).All;
            if (this == MainForm5.Current) OwnerFrm.SearchedRc = ((OutputTable)MainData).All;
            if (this == BatchForm.Current) OwnerFrm.SearchedRc = ((ManufactureOrderLedger)MainData).All;
            if (this == ReceiptAllocationForm.Instance)
            {
                OwnerFrm.SearchedRc = ((ReceiptTableAccess)MainData).All;
                // For ReceOrderForm, the order number and branch editors are filled and validated
                // directly. The method then returns, so the final write-back and the later form
                // blocks are skipped.
                if (TextExtensions.In(field, new string[] { "IPORDER" }) && OwnerFrm == ReceOrderForm.Frm)
                {
                    ReceOrderForm.Frm.EditHikiOrder._StrVal = MainData.SOrder;
                    ReceOrderForm.Frm.EditHikiOrder.Validate();
                    ReceOrderForm.Frm.EditHikiOrder.cell = null;
                    ReceOrderForm.Frm.EditHikiEda._StrVal = MainData.SlipNumber.ToString();
                    ReceOrderForm.Frm.EditHikiEda.Validate();
                    ReceOrderForm.Frm.EditHikiEda.cell = null;
                    return;
                }
                // Other owners that use SOrder for IPORDER, namely TranReadForm with gNum 10, also
                // get the order and slip number on their current record.
                if (field == "IPORDER" && useSOrder)
                {
                    LinkedEdt.dataHost.Database.iPOrder = MainData.SOrder;
                    LinkedEdt.dataHost.Database.iEda = MainData.SlipNumber;
                }
            }
            if (this == SectionForm2.Frm) OwnerFrm.SearchedRc = ((SectionTable)MainData).All;
            if (this == SlipTreeForm.Frm) OwnerFrm.SearchedRc = ((SlipTable)MainData).All;
            // The lookup over carried-over stock builds a TPActRc from the selected row and stores
            // it in SearchedRc at the end. Along the way it copies quantities and locations into
            // the caller's current record according to its table.
            if (this == CarryOverForm.Instance)
            {
                TPActRc rc = new TPActRc();
                rc.Code = MainData.Code;
                rc.POrder = MainData.POrder;
                rc.PEda = MainData.ProcessBranch;
                rc.Bun = MainData.Portion;
                rc.Jitu0 = MainData.OriginalUnitPrice;
                rc.TUVol = MainData.TotalVolume;
                rc.KariUVol = MainData.KariUVol;
                rc.fromPS = MainData.fromPS;
                rc.LotName = MainData.LotName;
                rc.GDate = MainData.GDate;
                rc.DoSeiban = MainData.DoSeiban;
                rc.DoRirekiKo = MainData.DoRirekiKo;

                // The PICKKU of the owner's current record is used only for AllocationForm and
                // PickActForm, and only when that field exists; every other case uses 0.
                int? pickKu = null;
                if (TextExtensions.In(OwnerFrm, new Form[] { AllocationForm.Instance, PickActForm.Instance }))
                {
                    if (LinkedEdt.dataHost.Database.CurrentExist() && LinkedEdt.dataHost.Database.FieldExist("PICKKU"))
                        pickKu = LinkedEdt.dataHost.Database.PickKu;
                    else
                        pickKu = 0;
                }
                else
                    pickKu = 0;

                // Pick kinds 2, 3, 12 and 13 clear the location in rc; every other kind keeps the
                // selected row's Hokan.
                if (TextExtensions.In(pickKu.Value, new int[] { 2, 3, 12, 13 })) rc.Hokan = "";
                else rc.Hokan = MainData.Hokan;

                // The copies below need a current record in the caller's host.
                if (LinkedEdt.dataHost.Database.CurrentExist())
                {
                    if (EfldSearchFlg && LinkedEdt.dataHost != null)
                    {
                        if (LinkedEdt.dataHost.Database.FieldExist("JITU"))
                        {
                            // UnitPrice is passed through Small with the selected balance, except
                            // on the three action tables. ActInputForm is an exception and always
                            // gets it.
                            if (TextExtensions.NotIn(LinkedEdt.dataHost.Database.tName, new string[] { AppStartup.HActTbl, AppStartup.RActTbl, AppStartup.SActTbl }) || OwnerFrm == ActInputForm.Instance)
                                LinkedEdt.dataHost.Database.UnitPrice = UiMessages.Small(LinkedEdt.dataHost.Database.UnitPrice, MainData.Balance);
                        }
                        if (LinkedEdt.dataHost.Database.FieldExist("JITU0") && TextExtensions.NotIn(LinkedEdt.dataHost.Database.tName, new string[] { AppStartup.RActTbl, AppStartup.SActTbl }))
                            LinkedEdt.dataHost.Database.OriginalUnitPrice = UiMessages.Small(LinkedEdt.dataHost.Database.OriginalUnitPrice, MainData.Balance);
                        if (LinkedEdt.dataHost.Database.FieldExist("LOTNAME"))
                            LinkedEdt.dataHost.Database.LotName = MainData.LotName;
                        // For OrderEntryForm, order and branch are copied only when DoSeiban is in
                        // fbs_SeibanSet. Date, source location and the stock unit price for this
                        // code and location are always set.
                        if (OwnerFrm == OrderEntryForm.Instance)
                        {
                            if (TextExtensions.In(LinkedEdt.dataHost.Database.DoSeiban, AppGlobals.fbs_SeibanSet))
                            {
                                LinkedEdt.dataHost.Database.POrder = MainData.POrder;
                                LinkedEdt.dataHost.Database.ProcessBranch = MainData.ProcessBranch;
                            }
                            LinkedEdt.dataHost.Database.GDate = MainData.GDate;
                            LinkedEdt.dataHost.Database.Moto = MainData.Hokan;
                            LinkedEdt.dataHost.Database.HPrice = SqlHelper.GetDcm("Select ATUMIPRICE from " + AppStartup.ZaikTbl + " where CODE=" + SqlHelper.MojiIns(MainData.Code) + " and HOKAN=" + SqlHelper.MojiIns(MainData.Hokan));
                        }
                        // A CODE lookup on the SAct table with account class D copies order,
                        // branch, location and lot, then recalculates the remaining quantity.
                        if (LinkedEdt.dataHost.Database.tName == AppStartup.SActTbl && field == "CODE" && LinkedEdt.dataHost.Database.AccountClass == "D")
                        {
                            LinkedEdt.dataHost.Database.POrder = MainData.POrder;
                            LinkedEdt.dataHost.Database.ProcessBranch = MainData.ProcessBranch;
                            LinkedEdt.dataHost.Database.Hokan = MainData.Hokan;
                            LinkedEdt.dataHost.Database.LotName = MainData.LotName;
                            string orderCond = SqlHelper.MakePOrderEKStr(MainData.POrder, MainData.ProcessBranch, MainData.BatchNumber, "");
                            // Remaining quantity is the sum of JITU0 for AKUBU M minus the sums
                            // for K and D on the same order condition. For example, 100 − 30 − 20
                            // = 50. The result goes through Large with zero before it fills both
                            // UnitPrice and OriginalUnitPrice.
                            decimal remain = SqlHelper.GetDcm("Select sum(JITU0) from " + AppStartup.SActTbl + " where " + orderCond + " and AKUBU=" + SqlHelper.MojiIns("M"))
                                - SqlHelper.GetDcm("Select sum(JITU0) from " + AppStartup.SActTbl + " where " + orderCond + " and AKUBU=" + SqlHelper.MojiIns("K"))
                                - SqlHelper.GetDcm("Select sum(JITU0) from " + AppStartup.SActTbl + " where " + orderCond + " and AKUBU=" + SqlHelper.MojiIns("D"));
                            remain = UiMessages.Large(decimal.Zero, remain);
                            LinkedEdt.dataHost.Database.UnitPrice = remain;
                            LinkedEdt.dataHost.Database.OriginalUnitPrice = remain;
                        }
                    }
                    // Each of the next three blocks copies branch, portion and origin fields by
                    // the caller's table name. For HAct the stock unit price is also fetched.
                    if (LinkedEdt.dataHost.Database.tName == AppStartup.HActTbl)
                    {
                        LinkedEdt.dataHost.Database.iEda = MainData.ProcessBranch;
                        LinkedEdt.dataHost.Database.iBun = MainData.Portion;
                        LinkedEdt.dataHost.Database.fromPS = MainData.fromPS;
                        LinkedEdt.dataHost.Database.Hokan = MainData.Hokan;
                        LinkedEdt.dataHost.Database.HPrice = SqlHelper.GetDcm("Select ATUMIPRICE from " + AppStartup.ZaikTbl + " where CODE=" + SqlHelper.MojiIns(MainData.Code) + " and HOKAN=" + SqlHelper.MojiIns(MainData.Hokan));
                    }
                    if (LinkedEdt.dataHost.Database.tName == AppStartup.AActTbl)
                    {
                        LinkedEdt.dataHost.Database.iEda = MainData.ProcessBranch;
                        LinkedEdt.dataHost.Database.iBun = MainData.Portion;
                        LinkedEdt.dataHost.Database.Kubu = MainData.fromPS;
                    }
                    if (LinkedEdt.dataHost.Database.tName == AppStartup.RHikTbl)
                    {
                        LinkedEdt.dataHost.Database.iEda = MainData.ProcessBranch;
                        LinkedEdt.dataHost.Database.iBun = MainData.Portion;
                        LinkedEdt.dataHost.Database.fromPS = MainData.fromPS;
                        LinkedEdt.dataHost.Database.Moto = MainData.Hokan;
                        LinkedEdt.dataHost.Database.KeyVolume = UiMessages.Small(LinkedEdt.dataHost.Database.KeyVolume, MainData.Balance);
                    }
                    // ReceiptEntryForm takes the link fields through its LinkAHandle host, not
                    // through the linked edit's host.
                    if (OwnerFrm == ReceiptEntryForm.Instance)
                    {
                        ReceiptEntryForm.Instance.LinkAHandle.Database.fromPS = MainData.fromPS;
                        ReceiptEntryForm.Instance.LinkAHandle.Database.iBun = rc.Bun;
                        ReceiptEntryForm.Instance.LinkAHandle.Database.Hokan = MainData.Hokan;
                        ReceiptEntryForm.Instance.LinkAHandle.Database.iPOrder = MainData.POrder;
                        ReceiptEntryForm.Instance.LinkAHandle.Database.iEda = MainData.ProcessBranch;
                    }
                }
                // Stored even when the caller has no current record, so the owner still sees the
                // selected row.
                OwnerFrm.SearchedRc = rc;
            }
            if (this == WorkForm2.Instance) OwnerFrm.SearchedRc = ((WorkTable)MainData).All;
            if (this == ManagerForm.Instance) OwnerFrm.SearchedRc = ((WManTable)MainData).All;
            // Besides SearchedRc, the branch number goes into the ProjectEditForm editor that
            // pairs with the linked one; EdSeiban also fills code and name.
            if (this == SeibanSearchForm.Current)
            {
                OwnerFrm.SearchedRc = ((SeibanTable)MainData).All;
                if (OwnerFrm == ProjectEditForm.Instance && LinkedEdt == ProjectEditForm.Instance.EdSeiban)
                {
                    ProjectEditForm.Instance.BEdaFieldEdit.Text = MainData.BEda.ToString();
                    ProjectEditForm.Instance.EdCode._StrVal = MainData.Code;
                    ProjectEditForm.Instance.EdName._StrVal = MainData.Name;
                }
                if (OwnerFrm == ProjectEditForm.Instance && LinkedEdt == ProjectEditForm.Instance.EditSeiban)
                    ProjectEditForm.Instance.EditBEda._StrVal = MainData.BEda.ToString();
                if (OwnerFrm == ProjectEditForm.Instance && LinkedEdt == ProjectEditForm.Instance.EditChkSeiban)
                    ProjectEditForm.Instance.EditChkBEda._StrVal = MainData.BEda.ToString();
            }
            if (this == ProjectForm.Instance) OwnerFrm.SearchedRc = ((ProjectTable)MainData).All;
            if (this == InfoForm2.Instance && OwnerFrm == ProjectEditForm.Instance)
                ((ProjectEditForm)OwnerFrm).EdNewName._StrVal = MainData.OyaName;
            // A StandardNaviForm pick resets both branch fields on ProjectEditForm to 1.
            if (this == StandardNaviForm.Current && OwnerFrm == ProjectEditForm.Instance)
            {
                ((ProjectEditForm)OwnerFrm).EditTeikJEdaNew._StrVal = "1";
                ((ProjectEditForm)OwnerFrm).EditTeikJEda._StrVal = "1";
            }

            // Write-back for an edit binding. The host's SkipDataKoushinFlg is saved, set to true
            // while SetStrVal runs, and then restored. Validation, Validated and the detail
            // redisplay run only when a host exists.
            if (EfldSearchFlg)
            {
                bool skipFlg = false;
                if (LinkedEdt.dataHost != null)
                {
                    skipFlg = LinkedEdt.dataHost.SkipDataKoushinFlg;
                    LinkedEdt.dataHost.SkipDataKoushinFlg = true;
                }
                LinkedEdt.SetStrVal(value);
                if (LinkedEdt.dataHost != null) LinkedEdt.dataHost.SkipDataKoushinFlg = skipFlg;

                if (LinkedEdt.dataHost != null)
                {
                    OwnerFrm.TEditDB_Validating(LinkedEdt, new CancelEventArgs());
                    LinkedEdt.CallValidated(new EventArgs());
                    LinkedEdt.dataHost.MeisaiHyouji();
                    // In the SAct CODE case with class D, an Enter key press is simulated on the
                    // edit, so its usual Enter handling runs after the value is set.
                    if (this == CarryOverForm.Instance && LinkedEdt.dataHost.Database.CurrentExist() && LinkedEdt.dataHost.Database.tName == AppStartup.SActTbl && field == "CODE" && LinkedEdt.dataHost.Database.AccountClass == "D")
                        LinkedEdt.On_KeyPress(LinkedEdt, new KeyPressEventArgs('\r'));
                }
            }
            else
            {
                // Toolbar binding: the text is set, then the owner's date or refresh button is
                // clicked. For BudomariForm and ProfitRateForm, the other name filter is cleared
                // first: a BNAME pick clears EditMName, and any other pick clears EditBName.
                ToolEdt.Text = value;
                if (OwnerFrm == OutstandingChartForm.Current) ClickInvoker.Click(OutstandingChartForm.Current.BtnDate);
                else if (OwnerFrm == CustomerChartForm.Instance) ClickInvoker.Click(CustomerChartForm.Instance.BtnDate);
                else if (OwnerFrm == CostDownForm.Current) ClickInvoker.Click(CostDownForm.Current.BtnDate);
                else if (OwnerFrm == AchievementChartForm.Instance) ClickInvoker.Click(AchievementChartForm.Instance.BtnDate);
                else if (OwnerFrm == BudomariForm.Instance)
                {
                    if (field == "BNAME") BudomariForm.Instance.EditMName.Text = "";
                    else BudomariForm.Instance.EditBName.Text = "";
                    ClickInvoker.Click(BudomariForm.Instance.BtnDate);
                }
                else if (OwnerFrm == ProfitRateForm.Instance)
                {
                    if (field == "BNAME") ProfitRateForm.Instance.EditMName.Text = "";
                    else ProfitRateForm.Instance.EditBName.Text = "";
                    ClickInvoker.Click(ProfitRateForm.Instance.BtnDateMan);
                }
            }
        }

        /// <summary>
        /// Row index −1 is the header row, so a double-click there does not apply.
        /// </summary>
        private void MainDh_Grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0) ClickInvoker.Click(BtnTekiyou01);
        }

        /// <summary>
        /// When the grid raises the click, the cell is found from the mouse position in e; a click
        /// outside any cell does nothing.
        /// </summary>
        void Grid_Click(object sender, EventArgs e)
        {
            if (sender == MainDh.Grid)
            {
                MainDh.Grid.Cell = MainDh.Grid.GetCellFromMose(((MouseEventArgs)e).X, ((MouseEventArgs)e).Y);
                if (MainDh.Grid.Cell == null) return;
            }
            // Applies only with an edit or toolbar binding and a current record, and only in modes
            // 2 and 3. Focus first returns to the target field, and mode 2 then closes the form.
            if (LinkedEdt != null && MainData.ExistRecord)
            {
                if (TextExtensions.In(SystemSettings.SearchFrmDousa, new int[] { 2, 3 }))
                {
                    if (EfldSearchFlg) LinkedEdt.EditDbEdt0.Focus();
                    else ToolEdt.Focus();

                    On_BtnTekiyou_Click(sender, e);
                }
                if (SystemSettings.SearchFrmDousa == 2) this.Close();
            }
        }

        /// <summary>
        /// 適要や結果のコピーコードを
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void On_BtnTekiyou_Click(object sender, System.EventArgs e)
        {
            // Shared apply path. IsEfldSearchFormThenSetValue has priority, and when it returns
            // true it has already closed the form if needed, so the steps below are skipped.
            if (!MainData.ExistRecord) return;

            if (IsEfldSearchFormThenSetValue()) return;

            SetValue();

            // In ReplacementForm, a location pick moves focus on to the location-name editor.
            if (TextExtensions.In(OwnerFrm, new Form[] { ReplacementForm.Instance }))
            {
                if (LinkedEdt == ReplacementForm.Instance.EditHokan) ReplacementForm.Instance.EditHokanName.SetFocus();
            }

            // Mode 0 closes after applying. The owner's calendar and ten-key panels are hidden
            // afterwards, because they belong to the owner and are still reachable.
            if (SystemSettings.SearchFrmDousa == 0) this.Close();

            // カレンダーが出ていれば消す
            if (OwnerFrm.DPnlCale.Visible) OwnerFrm.DPnlCale.Switch();
            if (OwnerFrm.DPnl10Key.Visible) OwnerFrm.DPnl10Key.Switch();
        }

        /// <summary>
        /// Only when the last count was zero and the value box is empty: Enter or Space clicks the
        /// show-all button and moves focus to the grid. Space is checked through KeyData, so Space
        /// pressed with a modifier does not match.
        /// </summary>
        private void ToolEdt_KeyDown(object sender, KeyEventArgs e)
        {
            // EntarやSpace押下で検索条件が空（全件表示）の場合
            if (this.MainData.RecordCount_Old == 0 && TextExtensions.isNull(this.ActiveDh.EditVal.Text) && (e.KeyCode == Keys.Return || e.KeyData == Keys.Space))
            {
                ClickInvoker.ClickV(this.ActiveDh.BtnAll, ref e);
                this.ActiveControl = MainDh.Grid;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Enter in the grid clicks the apply button, and Handled marks the key as consumed.
        /// </summary>
        void Grid_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                ClickInvoker.ClickV(BtnTekiyou01, ref e);
                e.Handled = true;
            }
        }

        /// <summary>
        /// 適用ボタンのキーダウン処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ToolBtnTekiyou0_KeyDown(object sender, KeyEventArgs e)
        {
            // Form-level key handler attached in the designer. The apply key clicks the apply
            // button; the search key is passed on to the form that contains LinkedEdt.
            if (e.KeyCode == SystemSettings.KeyTekiyou)
            {
                ClickInvoker.ClickV(BtnTekiyou01, ref e);
                e.Handled = true;
            }
            // ここから検索処理
            else if (e.KeyCode == SystemSettings.KeySearch && LinkedEdt.FindForm() is DataEntryForm)
            {
                (LinkedEdt.FindForm() as DataEntryForm).TX00_KeyDown(sender, new KeyEventArgs(SystemSettings.KeySearch));
                e.Handled = true;
            }
        }

        /// <summary>
        /// Puts the cursor in the value box, so the user can type a condition straight away.
        /// </summary>
        public override void Each_Shown(object sender, EventArgs e)
        {
            if (this.DesignMode) return;

            MainDh.EditVal.Focus();
        }

        private void SearchForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Clears the linked edit button's Tag only when it still points to this form, so the
            // caller no longer refers to a closed search form.
            if (LinkedEdt != null) if (LinkedEdt.EditDbBtn0.Tag == this) LinkedEdt.EditDbBtn0.Tag = null;
            // Removes the grid's columns when the form closes.
            ActiveDh.Grid.Columns.Clear();
        }

        /// <summary>
        /// SearchForm から ドラッグ情報 _DragData で受け渡しをする。
        /// </summary>
        /// <param name="_DragData"></param>
        public void SetCanDrag(DataRowEditor _DragData)
        {
            // Attaches the mouse and drag handlers and marks drag mode by setting the alternating
            // row colour to DragGridColor; the handlers check that colour. The source table name
            // is recorded on DragData.
            CanDrag = true;
            MainDh.Grid.MouseDown += Grid_MouseDown;
            MainDh.Grid.MouseMove += Grid_MouseMove;
            MainDh.Grid.MouseUp += Grid_MouseUp;
            MainDh.Grid.DragOver += Grid_DragOver;
            MainDh.Grid.AlternatingRowsDefaultCellStyle.BackColor = AppGlobals.DragGridColor;
            DragData = _DragData;
            DragData.tName = MainData.tName;
        }

        public void ResetCanDrag()
        {
            CanDrag = true;
            // Detaches the same handlers. The colour goes back to BGray1, so any handler still
            // running sees that drag mode is off.
            MainDh.Grid.MouseDown -= Grid_MouseDown;
            MainDh.Grid.MouseMove -= Grid_MouseMove;
            MainDh.Grid.MouseUp -= Grid_MouseUp;
            MainDh.Grid.DragOver -= Grid_DragOver;
            MainDh.Grid.AlternatingRowsDefaultCellStyle.BackColor = AppGlobals.BGray1;
            DragData = null;
        }

        /// <summary>
        /// Emptying the buffer on release means a later move with no new press cannot start a drag.
        /// </summary>
        void Grid_MouseUp(object sender, MouseEventArgs e)
        {
            DragData.Table.Rows.Clear();
        }

        void Grid_MouseDown(object sender, MouseEventArgs e)
        {
            int X, Y;
            // Converts the mouse point to grid indices; Y is negative when the point is not on a
            // data row.
            MainDh.Grid.Point2Index(e.X, e.Y, out X, out Y);
            if (Y >= 0 && MainDh.Grid.AlternatingRowsDefaultCellStyle.BackColor == AppGlobals.DragGridColor)
            {
                // Selects the pressed row in MainData, then copies it into DragData.
                MainData.CurrentIndex = MainDh.Grid.GetDtRowIndex(Y);
                SqlHelper.CopyDt2Dt(MainData, DragData);
                // BUMO and NAME columns are added to the buffer when the source has them but the
                // buffer does not, so the drop target can read them.
                if (MainData.FieldExist("BUMO") && !DragData.FieldExist("BUMO"))
                {
                    var strColumn = new System.Data.DataColumn();
                    strColumn.ColumnName = "BUMO";
                    DragData.Table.Columns.Add(strColumn);
                    DragData.Bumo = MainData.Bumo;
                }
                if (MainData.FieldExist("NAME") && !DragData.FieldExist("NAME"))
                {
                    var strColumn = new System.Data.DataColumn();
                    strColumn.ColumnName = "NAME";
                    DragData.Table.Columns.Add(strColumn);
                    DragData.Name = MainData.Name;
                }
            }
            else
                DragData.Table.Rows.Clear();
        }

        /// <summary>
        /// A drag starts only with the left button, a filled buffer and drag mode on.
        /// </summary>
        void Grid_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && DragData.Table.Rows.Count > 0 && MainDh.Grid.AlternatingRowsDefaultCellStyle.BackColor == AppGlobals.DragGridColor)
            {
                // DoDragDrop does not return until the drop is done or cancelled.
                MainDh.Grid.DoDragDrop(DragData, DragDropEffects.All);
            }
        }

        void Grid_DragOver(object sender, DragEventArgs e)
        {
            // Always offers Move while the drag is over this grid.
            e.Effect = DragDropEffects.Move;
        }

    }
}
