/*
 * A WinForms user control that pairs a caption label with either a text box or a combo box, bound
 * by field name to the current record of a DataHouseControl host. Property setters such as
 * _PullDownList and _ReadOnly decide which of the two boxes is visible, and the value getters
 * (_StrVal, _Value, _IntVal) read whichever one is showing. SetBx must run after those properties
 * are set, because it lays out the label, the boxes and up to three buttons from them. When focus
 * enters, the current text is saved. Enter or an arrow key then runs CheckVal (master-table
 * existence queries, numeric parsing, Min/Max range) and, on success, Set_RightTBx moves focus to
 * a sibling by TabIndex. The search button or search key opens a lookup form chosen by field name,
 * owner form and BtnType, and links that form back to this control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using AlneNix;
using static AlneNix.AppGlobals;
using TFieldType = AlneNix.AppGlobals.TFieldType;
using static AlneNix.MessageTranslator;
using FrmSect = OrderEntry.SectionForm2;
using FrmBak = OrderEntry.InventoryForm;
using FrmCust = OrderEntry.CustomerForm;
using FrmSnd = OrderEntry.SlipTreeForm;
using FrmSlctTrc = OrderEntry.CarryOverForm;
using FrmWMan = OrderEntry.ManagerForm;
using FrmWork = OrderEntry.WorkForm2;
using FrmKout = OrderEntry.MainForm5;
using FrmVhcl = OrderEntry.VehicleForm;
using FrmSei = OrderEntry.SeibanSearchForm;
using FrmMfct = OrderEntry.BatchForm;
using FrmProj = OrderEntry.ProjectForm;
using FrmRece = OrderEntry.ReceiptAllocationForm;
using FrmItem = OrderEntry.SItemForm;
using FrmInfo = OrderEntry.InfoForm2;
using FrmBaik = OrderEntry.BaikForm2;
using FrmBank = OrderEntry.BankForm2;
using FrmTeik = OrderEntry.StandardNaviForm;
using FrmTorM = OrderEntry.AllocationForm4;
using FrmCurr = OrderEntry.CurrencyForm2;
using FrmFTnk = OrderEntry.AllocationForm3;
using FrmZBq = OrderEntry.PaymentForm2;
using FrmJika = OrderEntry.ApplyOrderForm;
using FrmTogo = OrderEntry.TogoSearchForm;

namespace OrderEntry {
    /// <summary>
    /// One instance edits one field. Its EditDbEdt0 and EditDbCmb0 share location, size and dock,
    /// so swapping their visibility never moves the input area.
    /// </summary>
    public class EditDbControl : UserControl {
        /// <summary>
        /// Column name of the bound field. CheckVal and On_btn0_Click pick their checks and lookup
        /// forms by it, _PullDownList uses it as a grid column key, and WritePos stores it.
        /// </summary>
        private string __DataField;
        /// <summary>
        /// Display order, which WritePos saves together with the position.
        /// </summary>
        private int __DspOrder;
        /// <summary>linked form obj</summary>
        public DataEntryForm OwnerForm;
        private bool __OrgReadOnly = false;
        /// <summary>
        /// Settings store used only by WritePos to persist this control's bounds.
        /// </summary>
        private ContStore Db = AppStartup.ClientDb;
        /// <summary>
        /// Horizontal offset of the caption in the Upper and Lower label layouts. The Left and
        /// Right layouts ignore it.
        /// </summary>
        public int Gap = 0;

        /// <summary>labelposition TEditdb Left or Right or Upper or Lower</summary>
        public EditLabelPos lblPos = EditLabelPos.Left;

        /// <summary>有効値が使うField最小値</summary>
        private decimal __Min = 0;
        /// <summary>有効値が使うField最大値</summary>
        private decimal __Max = 0;
        /// <summary>有効値が使うField桁数</summary>
        private int __MaxLen;

        /// <summary>
        /// Starts as string. That means the existence checks in CheckVal apply and the numeric
        /// checks do not, until a caller assigns a numeric type.
        /// </summary>
        private TFieldType __FieldType = TFieldType.ftString;
        /// <summary>
        /// Grid cell that mirrors this field. On_Enter makes it the grid's current cell, and
        /// On_btn0_Click picks a fallback cell when it is still null.
        /// </summary>
        public DataGridViewCell cell;
        /// <summary>
        /// Row count. A value above 1 makes SetBx build a multi-line box, and it makes On_KeyPress
        /// treat Enter as a newline instead of a move to the next box.
        /// </summary>
        private int __RowCount;
        /// <summary>
        /// Set by cBx0_KeyUp when a combo key is rejected. cBx0_KeyPress reads it to swallow the
        /// character that the same keystroke produces.
        /// </summary>
        private bool suppressKeyPress = false;
        /// <summary>
        /// Host that owns the bound record and grid. Most checks guard against it being null, since
        /// the control can also sit directly on a form.
        /// </summary>
        public DataHouseControl dataHost = null;
        /// <summary>
        /// When On_Enter finds this false, it sets OrgStrVal to null and resets the flag. The next
        /// CheckVal then cannot take the unchanged-value shortcut and checks in full.
        /// </summary>
        public bool ValidatingChkOk = true;
        /// <summary>
        /// If this is still true when focus leaves, the text is put back to OrgStrVal. Any text
        /// change in either box clears it.
        /// </summary>
        public bool ErrOccurred = false;
        /// <summary>
        /// Lets a double-click on the control, caption or text box swap between the text box and
        /// the combo box.
        /// </summary>
        public bool ChangeableBx = false;
        /// <summary>半分サイズ</summary>
        public bool HalfSize = false;
        /// <summary>ボタンタイプ　1項目から　2発注所 3顧客 6タンク 7字中 8通貨 9在庫 10作業</summary>
        public int BtnType = 0;
        /// <summary>
        /// Width given to the input box in the Left layout of SetBx. The _BxLeft setter also keeps
        /// it equal to the width that remains right of the box.
        /// </summary>
        private int __OrgBxWidth = 0;
        /// <summary>
        /// While true, the _BackColor setter does nothing, so a colour a caller set by hand
        /// survives changes to _ReadOnly.
        /// </summary>
        public bool SetUserCoror = false;
        private bool __UseSearchBtn = false;
        private bool __UseAddBtn1 = false;
        private bool __UseAddBtn2 = false;
        /// <summary>
        /// Chooses the search button's image in SetBx. NewOrder also makes On_btn0_Click return
        /// without opening anything.
        /// </summary>
        private SearchBtnType __SearchBtnType;
        /// <summary>
        /// One-shot pass flag. CheckVal stores its last result here and returns true at once while
        /// it is set, clearing it as it does. On_Validated also clears it.
        /// </summary>
        public bool CheckValZumi;
        /// <summary>
        /// The first sibling reached during a Set_RightTBx search, which may be read-only. It is
        /// the fallback target when the search runs past either end.
        /// </summary>
        public EditDbControl FirstNextEt;
        /// <summary>
        /// Offset added to (or subtracted from) this control's TabIndex while Set_RightTBx probes
        /// for the next box. It grows by one for each gap in the tab order.
        /// </summary>
        public int FindIndex;
        /// <summary>
        /// Re-entry guard for On_btn0_Click. The finally block there always resets it.
        /// </summary>
        private bool isSearching;
        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.Label captionLabel;
        public TComboBox EditDbCmb0;
        public TTextBox EditDbEdt0;
        public MacroButton2 EditDbBtn0;
        public AppUtilities Util = AppStartup.Ui;
        public FormManager FormUtil = SharedState.Vocabulary;
        /// <summary>
        /// Extra toggle buttons. The constructor builds them hidden, and SetBx shows and places
        /// them to the left of the search button.
        /// </summary>
        public BindingCheckBox EditDbBtn1 = new BindingCheckBox();
        public BindingCheckBox EditDbBtn2 = new BindingCheckBox();
        /// <summary>
        /// Caption for EditDbBtn1, used only when that button has no image.
        /// </summary>
        public string EditDbBtn1_Text = "";
        public string EditDbBtn2_Text = "";
        /// <summary>
        /// Text the box had when focus entered. CheckVal skips unchanged values, and TEditDB1_Leave
        /// restores this text after an error.
        /// </summary>
        public string OrgStrVal = "";
        /// <summary>
        /// Maps combo item indexes to the first-column value of items the user may not choose.
        /// Items here draw grey and cannot be kept as a selection.
        /// </summary>
        public System.Collections.Generic.SortedList<int, string> ReadOnlyList = new System.Collections.Generic.SortedList<int, string>();
        /// <summary>
        /// Stays -1 unless MakeDrawEvent is called with UseOrgval. In that case it holds the
        /// SelectedValue at that time, converted to int, and the selection falls back to it when it
        /// is reverted.
        /// </summary>
        private int FirstComboIndex=-1;
        /// <summary>
        /// Forms on which PageUp or PageDown in a sub-host box pages the main host's records, while
        /// the form is in new-record mode.
        /// </summary>
        private System.Windows.Forms.Form[] duamenuselect = new System.Windows.Forms.Form[] { ReceiptEntryForm.Instance, PickActForm.Instance, InputForm.Current, InputMainForm.Instance, InputForm2.Instance, ASingForm.Instance, ActInputForm.Instance };
        public static int DefEditWidth = 300;
        public static int DefEditBxLeft = 150;
        public static int DefLcBxHeight = 20;
        public string andWhere="";


        /// <summary>
        /// Builds the designer parts, then adds two more toggle buttons. They start at the search
        /// button's spot and stay hidden until SetBx positions them.
        /// </summary>
        public EditDbControl() {
            InitializeComponent();
            EditDbBtn1.AccessibleName = "EditDbBtn";
            EditDbBtn1.Appearance = System.Windows.Forms.Appearance.Button;
            EditDbBtn1.AutoSize = false;
            EditDbBtn1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            EditDbBtn1.Image = null;
            EditDbBtn1.Location = new System.Drawing.Point(253, 0);
            EditDbBtn1.Name = "EditDbBtn1";
            EditDbBtn1.Size = new System.Drawing.Size(20, 21);
            EditDbBtn1.TabIndex = 3;
            EditDbBtn1.Text = "";
            EditDbBtn1.UseVisualStyleBackColor = true;
            EditDbBtn1.Visible = false;
            this.Controls.Add(EditDbBtn1);
            EditDbBtn2.AccessibleName = "EditDbBtn";
            EditDbBtn2.Appearance = System.Windows.Forms.Appearance.Button;
            EditDbBtn2.AutoSize = false;
            EditDbBtn2.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            EditDbBtn2.Image = null;
            EditDbBtn2.Location = new System.Drawing.Point(253, 0);
            EditDbBtn2.Name = "EditDbBtn2";
            EditDbBtn2.Size = new System.Drawing.Size(20, 21);
            EditDbBtn2.TabIndex = 3;
            EditDbBtn2.Text = "";
            EditDbBtn2.UseVisualStyleBackColor = true;
            EditDbBtn2.Visible = false;
            this.Controls.Add(EditDbBtn2);
        }

        /// <summary>
        /// Wires handlers once the control is loaded. The combo KeyDown handler is removed before
        /// it is added because InitializeComponent already attached it; the pair keeps it at a
        /// single subscription.
        /// </summary>
        private void EditDbControl_Load(object sender, EventArgs e) {
            EditDbEdt0.KeyDown += new KeyEventHandler(this.On_tBx0_KeyDown);
            EditDbEdt0.TextChanged += new EventHandler(this.TBx0_TextChanged);
            EditDbCmb0.TextChanged += new EventHandler(this.TBx0_TextChanged);
            EditDbCmb0.KeyDown -= new KeyEventHandler(this.cBx0_KeyUp);
            EditDbCmb0.KeyDown += new KeyEventHandler(this.cBx0_KeyUp);
            EditDbCmb0.KeyPress += new KeyPressEventHandler(this.cBx0_KeyPress);
            this.DoubleClick += new EventHandler(this.On_Bx0_DoubleClick);
            captionLabel.DoubleClick += new EventHandler(this.On_Bx0_DoubleClick);
            EditDbEdt0.DoubleClick += new EventHandler(this.On_Bx0_DoubleClick);
        }

        /// <summary>
        /// Toggling both Visible flags keeps exactly one box visible, provided exactly one was
        /// visible before.
        /// </summary>
        private void On_Bx0_DoubleClick(object sender, EventArgs e) {
            if(ChangeableBx) {
                EditDbEdt0.Visible = !EditDbEdt0.Visible;
                EditDbCmb0.Visible = !EditDbCmb0.Visible;
            }
        }

        /// <summary>[Publicその他] Validatedイベントを発生させる
        /// </summary>
        public void CallValidated(System.EventArgs e) {
            base.OnValidated(e);
        }

        /// <summary>[Publicその他] Validatingのfocus遷移の無い版
        /// </summary>
        public void CallValidating() {
            // The first CheckVal leaves CheckValZumi true when the value passes. The CheckVal
            // inside the simulated Enter then returns at once without querying again, and focus
            // moves to the next box. The final Focus call brings focus back to this control.
            CheckVal();
            On_KeyPress(this, new KeyPressEventArgs((char)13));
            this.Focus();
        }

        /// <summary>フィールド名</summary>
        public string _DataField {
            get { return __DataField; }
            set { __DataField = value; }
        }

        /// <summary>[Publicプロパティ] 表示順
        /// </summary>
        public int _DspOrder {
            get { return __DspOrder; }
            set { __DspOrder = value; }
        }

        /// <summary>原データReadOnly
        /// </summary>
        public bool _OrgReadOnly {
            get { return __OrgReadOnly; }
            set { __OrgReadOnly = value; }
        }

        /// <summary>ラベルキャプション</summary>
        public string _Caption {
            get { return captionLabel.Text; }
            set { captionLabel.Text = value; }
        }

        /// <summary>有効値が使う最小値</summary>
        public decimal _Min {
            get { return __Min; }
            set { __Min = value; }
        }

        /// <summary>有効値が使う最大値</summary>
        public decimal _Max {
            get { return __Max; }
            set { __Max = value; }
        }

        /// <summary>有効値が使う桁数</summary>
        public int _MaxLen {
            get { return __MaxLen; }
            set { __MaxLen = value; }
        }

        /// <summary>有効値が使うTFieldType</summary>
        public TFieldType _FieldType {
            get { return __FieldType; }
            // Numeric types right-align the text box. Nothing here sets it back to left, so a
            // later change to a text type keeps the right alignment. Currency is not in this list.
            set {
                __FieldType = value;
                if(TextExtensions.In(value, TFieldType.ftInteger, TFieldType.ftDecimal, TFieldType.ftDouble, TFieldType.ftFloat)) {
                    EditDbEdt0.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
                }
            }
        }

        /// <summary>行数</summary>
        public int _RowCount {
            get { return __RowCount; }
            set { __RowCount = value; }
        }

        /// <summary>TBxのAnchorStyle</summary>
        public AnchorStyles _TBx0AnchorStyle {
            get {
                return EditDbEdt0.Anchor;
            }
            set {
                EditDbEdt0.Anchor = value;
            }
        }

        /// <summary>[Publicプロパティ] テキストボックス幅を設定用</summary>
        public int _OrgBxWidth {
            get { return __OrgBxWidth; }
            set { __OrgBxWidth = value; }
        }

        /// <summary>リードオンリー設定用</summary>
        public bool _ReadOnly {
            // Reads only the text box's flag. The combo box has no read-only state, which is why
            // setting true always switches to the text box.
            get {
                return EditDbEdt0.ReadOnly;
            }
            set {
                // Read-only always shows the text box, because a combo box cannot refuse edits.
                // This also applies the read-only colour, unless SetUserCoror blocks it.
                if(value) {
                    EditDbCmb0.Visible = false;
                    EditDbEdt0.Visible = true;
                    _BackColor = NoFixReadOnlyColor;
                } else {
                    // Going back to editable restores the combo box only when it has items (the
                    // comma text is not empty). A plain text field stays a text box.
                    if(EditDbCmb0.Visible == false && TextExtensions.isNotNull(_PullDownList)) {
                        EditDbCmb0.Visible = true;
                        EditDbEdt0.Visible = false;
                    }
                    _BackColor = NotReadOnlyColor;
                }
                EditDbEdt0.ReadOnly = value;
            }
        }

        /// <summary>背景色</summary>
        public System.Drawing.Color _BackColor {
            get {
                return EditDbEdt0.BackColor;
            }
            set {
                // Applies one colour to both boxes so the field looks the same whichever is
                // visible.
                if(SetUserCoror == false) {
                    EditDbEdt0.BackColor = value;
                    EditDbCmb0.BackColor = value;
                }
            }
        }

        /// <summary>前景色</summary>
        public System.Drawing.Color _ForeColor {
            set {
                EditDbEdt0.ForeColor = value;
                EditDbCmb0.ForeColor = value;
            }
        }

        /// <summary>
        /// Returns a short tag for a field type. For example, ftCurrency gives "(Dcm)", ftAutoInc
        /// gives "(Int)", and a type in none of the lists gives an empty string.
        /// </summary>
        public string FieldTypeTag(TFieldType ft) {
            string r = "";
            switch(ft) {
            case TFieldType.ftString:
            case TFieldType.ftMemo:
            case TFieldType.ftBlob:
                r = "(Str)";
                break;
            default:
                if(ft == TFieldType.ftInteger || ft == TFieldType.ftAutoInc) {
                    r = "(Int)";
                } else if(ft == TFieldType.ftDouble || ft == TFieldType.ftDecimal || ft == TFieldType.ftFloat || ft == TFieldType.ftCurrency) {
                    r = "(Dcm)";
                }
                break;
            }
            return r;
        }

        /// <summary>ラベル位置とボタンに合わせた配置設定</summary>
        public void SetBx() {
            // A read-only box hides and disables all three buttons, so the later button blocks
            // find the flags false and only hide them again.
            if(EditDbEdt0.ReadOnly) {
                _UseSearchBtn = false;
                EditDbBtn0.Visible = false;
                _UseAddBtn1 = false;
                EditDbBtn1.Visible = false;
                _UseAddBtn2 = false;
                EditDbBtn2.Visible = false;
            }
            // Example: width 273 gives Convert.ToInt32(273 / 2.1) = 130. The box then starts at
            // 130 / 2 = 65 and is 65 wide, with the caption 65 wide in front of it.
            if(HalfSize) {
                Width = Convert.ToInt32(Width / 2.1);
                _BxLeft = Convert.ToInt32(Width / 2);
                captionLabel.Width = _BxLeft;
                captionLabel.AutoSize = false;
            }
            // 左右構造
            if(_LblPos == EditLabelPos.Left) {
                // The box is pushed to the right edge and docked there with its remembered width,
                // leaving the space on the left for the caption.
                if(_OrgBxWidth > 0) {
                    EditDbEdt0.Left = Width - _OrgBxWidth;
                }
                EditDbEdt0.Dock = DockStyle.Right;
                EditDbEdt0.Width = _OrgBxWidth;
                // A multi-line box grows the control to EditHeight times the row count. From three
                // rows on, the caption shrinks to a third of EditBxLeft and the box starts where
                // the caption ends.
                if(_RowCount > 1) {
                    EditDbEdt0.Multiline = true;
                    EditDbEdt0.ScrollBars = ScrollBars.Vertical;
                    Height = EditHeight * _RowCount;
                    EditDbEdt0.Height = Height;
                    if(_RowCount >= 3) {
                        captionLabel.AutoSize = false;
                        captionLabel.Width = EditBxLeft / 3;
                        _BxLeft = captionLabel.Width;
                        captionLabel.Height = Height;
                    }
                } else {
                    // A single-line box whose left edge sits at the right border would have zero
                    // width. It gets 40% for the caption: width 273 puts the box at (int)109.2 =
                    // 109, and the _BxLeft setter makes it 164 wide.
                    if(Width == _BxLeft) {
                        _BxLeft = (int)(Width * 0.4);
                    }
                }
                captionLabel.Location = new System.Drawing.Point(0, 5);
                // 上下構造
            } else if(_LblPos == EditLabelPos.Upper) {
                // Upper layout stacks the caption over a bottom-docked box. The height is scaled
                // by the system font ratio plus 10%, then rounded by Convert.ToInt32.
                Height = Convert.ToInt32(EditUpperHeight * FontSizeRatioSys * 1.1);
                EditDbEdt0.Dock = DockStyle.Bottom;
                if(_RowCount > 1) {
                    EditDbEdt0.Multiline = true;
                    EditDbEdt0.ScrollBars = ScrollBars.Vertical;
                    // Leaves one extra row for the caption plus 2 pixels. For example, if
                    // EditHeight were 20, the ratio 1.0 and three rows, the height would be 20 × 1
                    // × 4 + 2 = 82. The box then gets that height less the caption height and 2.
                    Height = (int)(EditHeight * FontSizeRatioSys * (_RowCount + 1) + 2);
                    // ラベル幅分調整
                    EditDbEdt0.Height = Height - captionLabel.Height - 2;
                }
                // With the combo showing, the caption goes at the top. Otherwise it sits 2 pixels
                // above the text box's current top.
                if(EditDbCmb0.Visible) {
                    captionLabel.Location = new System.Drawing.Point(this.Gap, 5);
                } else {
                    captionLabel.Location = new System.Drawing.Point(this.Gap, EditDbEdt0.Top - captionLabel.Height - 2);
                }
                // 右左構造
            } else if(_LblPos == EditLabelPos.Right) {
                // Right layout docks the box on the left and puts the caption 6 pixels past the
                // box's right edge.
                captionLabel.Location = new System.Drawing.Point(EditDbEdt0.Width + 6, 3);
                EditDbEdt0.Dock = DockStyle.Left;
            } else if(_LblPos == EditLabelPos.Lower) {
                // Lower layout only grows a control that still has the single-row height. It then
                // docks the box at the top and places the caption just below it.
                if(Height == EditHeight) {
                    Height = EditUpperHeight;
                }
                captionLabel.Location = new System.Drawing.Point(this.Gap, EditDbEdt0.Height);
                EditDbEdt0.Dock = DockStyle.Top;
            }
            // コンボをテキストボックスに連動
            EditDbCmb0.Location = EditDbEdt0.Location;
            EditDbCmb0.Size = EditDbEdt0.Size;
            EditDbCmb0.Dock = EditDbEdt0.Dock;
            if(_UseSearchBtn) {
                // An image set beforehand is kept. Otherwise SearcFrm and any type without its own
                // case share the same default image.
                if(EditDbBtn0.Image == null) {
                    switch(_SearchBtnType) {
                    case SearchBtnType.Calendar: {
                            EditDbBtn0.Image = global::BRABERIO.Properties.Resources.Calendar;
                            break;
                        }
                    case SearchBtnType.NewOrder: {
                            EditDbBtn0.Image = global::BRABERIO.Properties.Resources.NewOrder;
                            break;
                        }
                    case SearchBtnType.TenKey: {
                            EditDbBtn0.Image = global::BRABERIO.Properties.Resources.TenKey;
                            break;
                        }
                    case SearchBtnType.SearcFrm: {
                            EditDbBtn0.Image = global::BRABERIO.Properties.Resources.Ten3;
                            break;
                        }
                    default: {
                            EditDbBtn0.Image = global::BRABERIO.Properties.Resources.Ten3;
                            break;
                        }
                    }
                }
                // 左右構造
                if(_LblPos == EditLabelPos.Left) {
                    // Left layout places the button 1 pixel to the left of the box. For example, a
                    // box at 150 and a 20-pixel button put it at 129.
                    EditDbBtn0.Dock = DockStyle.None;
                    EditDbBtn0.Top = 0;
                    EditDbBtn0.Left = EditDbEdt0.Left - EditDbBtn0.Width - 1;
                    // 上下構造
                } else if(_LblPos == EditLabelPos.Upper) {
                    // Upper layout docks the button to the right. The Right and Lower layouts
                    // leave the button where it already was.
                    EditDbBtn0.Dock = DockStyle.Right;
                    EditDbBtn0.Top = 0;
                    EditDbBtn0.Left = Width - EditDbBtn0.Width;
                }
                EditDbBtn0.Visible = true;
                // Removing before adding keeps a single Click subscription however many times
                // SetBx runs.
                EditDbBtn0.Click -= On_btn0_Click;
                EditDbBtn0.Click += On_btn0_Click;
            } else {
                EditDbBtn0.Visible = false;
            }
            // The text from EditDbBtn1_Text is used only when no image is set. The left offset
            // always subtracts the search button's width, even when that button is hidden. With a
            // box at 150 and 20-pixel buttons this gives 150 − 20 − 20 − 1 = 109.
            if(_UseAddBtn1) {
                if(TextExtensions.isNull(EditDbBtn1.Image)) {
                    EditDbBtn1.Text = EditDbBtn1_Text;
                }
                // 左右構造
                if(_LblPos == EditLabelPos.Left) {
                    EditDbBtn1.Dock = DockStyle.None;
                    EditDbBtn1.Top = 0;
                    EditDbBtn1.Left = EditDbEdt0.Left - EditDbBtn0.Width - EditDbBtn1.Width - 1;
                    // 上下構造
                } else if(_LblPos == EditLabelPos.Upper) {
                    EditDbBtn1.Dock = DockStyle.Right;
                    EditDbBtn1.Top = 0;
                    EditDbBtn1.Left = Width - EditDbBtn0.Width - EditDbBtn1.Width;
                }
                EditDbBtn1.Visible = true;
                // The add buttons overlap the area of the search button and caption, so they are
                // raised to stay clickable.
                EditDbBtn1.BringToFront();
            } else {
                EditDbBtn1.Visible = false;
            }
            if(_UseAddBtn2) {
                if(TextExtensions.isNull(EditDbBtn2.Image)) {
                    EditDbBtn2.Text = EditDbBtn2_Text;
                }
                // 左右構造
                if(_LblPos == EditLabelPos.Left) {
                    EditDbBtn2.Dock = DockStyle.None;
                    EditDbBtn2.Top = 0;
                    // Goes one button further left. Same example: 150 − 20 − 20 − 20 − 1 = 89.
                    EditDbBtn2.Left = EditDbEdt0.Left - EditDbBtn0.Width - EditDbBtn1.Width - EditDbBtn2.Width - 1;
                    // 上下構造
                } else if(_LblPos == EditLabelPos.Upper) {
                    EditDbBtn2.Dock = DockStyle.Right;
                    EditDbBtn2.Top = 0;
                    EditDbBtn2.Left = Width - EditDbBtn0.Width - EditDbBtn1.Width - EditDbBtn2.Width;
                }
                EditDbBtn2.Visible = true;
                EditDbBtn2.BringToFront();
            } else {
                EditDbBtn2.Visible = false;
            }
            EditDbEdt0.MaxLength = _MaxLen;
        }

        /// <summary>固定キーパッド設定</summary>
        public void TenKey_tBx0_Enter(object sender, EventArgs e) {
            // Attaches the owner form's numeric keypad to this box, only when the host and its
            // owner form exist and the box is editable.
            if(this.dataHost != null && this.dataHost.OwnerFrm != null && _ReadOnly == false) {
                this.dataHost.OwnerFrm.Set10Key(this);
            }
        }

        public void Calendar_tBx0_Enter(object sender, EventArgs e) {
            // Same guard as TenKey_tBx0_Enter, but attaches the owner form's calendar panel.
            if(this.dataHost != null && this.dataHost.OwnerFrm != null && _ReadOnly == false) {
                this.dataHost.OwnerFrm.SetCalendar(this);
            }
        }

        /// <summary>IME選択プロパティ</summary>
        [System.ComponentModel.Localizable(true)]
        public System.Windows.Forms.ImeMode _ImeMode {
            // Sets the IME mode on the control and both boxes, so input mode does not change when
            // the visible box is swapped.
            get { return this.ImeMode; }
            set {
                this.ImeMode = value;
                EditDbEdt0.ImeMode = value;
                EditDbCmb0.ImeMode = value;
            }
        }

        /// <summary>
        /// Owner-draw handler. Each item must be a DataRowView with at least two columns, because
        /// column 1 supplies the shown text. Restricted indexes draw grey, and the negative index
        /// of an empty area draws nothing.
        /// </summary>
        private void cb0_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e) {
            System.Windows.Forms.ComboBox cBox = (System.Windows.Forms.ComboBox)sender;
            if(e.Index < 0) {
                return;
            }
            string pdt = ((DataRowView)EditDbCmb0.Items[e.Index]).Row.ItemArray[1].ToString();
            System.Drawing.Brush b;
            if(ReadOnlyList.ContainsKey(e.Index)) {
                b = System.Drawing.Brushes.Gray;
            } else {
                b = System.Drawing.Brushes.Black;
            }
            e.DrawBackground();
            e.Graphics.DrawString(pdt, e.Font, b, e.Bounds.X, e.Bounds.Y);
            e.DrawFocusRectangle();
        }

        public void MakeDrawEvent(System.Collections.Generic.List<FuncItem> fncLst, bool UseOrgval = false) {
            // Does nothing for an unbound field or a text-box field, because only the combo has
            // restricted items.
            if(_DataField == null || EditDbCmb0.Visible == false) {
                return;
            }
            EditDbCmb0.DrawMode = DrawMode.OwnerDrawFixed;
            // ReadOnlyList is built only while empty. A second fill would Add indexes that already
            // exist, which SortedList rejects with an exception.
            if(ReadOnlyList.Count <= 0) {
                this.MakeReadOnlyList(fncLst);
            }
            if(UseOrgval) {
                // Records the current selection's value so cb0_SelectedValueChanged can return to
                // it instead of to the stored field value.
                this.FirstComboIndex = Util.ConvI(EditDbCmb0.SelectedValue);
            }
            EditDbCmb0.DrawItem += this.cb0_DrawItem;
            EditDbCmb0.SelectedValueChanged += this.cb0_SelectedValueChanged;
        }

        /// <summary>
        /// Item i of the combo belongs to function i of fncLst. Each function whose permission is
        /// not ReadWrite2 adds its index and the item's first-column value. If the combo has fewer
        /// items than the list, it shows a message and returns the list unchanged.
        /// </summary>
        public System.Collections.Generic.SortedList<int, string> MakeReadOnlyList(System.Collections.Generic.List<FuncItem> fncLst) {
            for(int i = 0; i < fncLst.Count; i++) {
                if(EditDbCmb0.Items.Count < fncLst.Count) {
                    Util.MsgS("func no siteiga matigattemasu", null, null);
                    return this.ReadOnlyList;
                }
                // Example: with three functions and only the second lacking full rights, the list
                // ends as {1: first-column value of item 1}.
                if(AppStartup.Sessions.MyKengen(fncLst[i]) != TKengen.ReadWrite2) {
                    ReadOnlyList.Add(i, ((DataRowView)EditDbCmb0.Items[i])[0].ToString());
                }
            }
            return this.ReadOnlyList;
        }

        /// <summary>
        /// Undoes a selection when the chosen index is restricted, or when the record already holds
        /// a restricted value. Picking item 0 (value "0") while the record holds "2" on a
        /// restricted item puts the selection back.
        /// </summary>
        private void cb0_SelectedValueChanged(object sender, EventArgs e) {
            if(((System.Windows.Forms.ComboBox)sender).SelectedIndex != -1) {
                if(ReadOnlyList.Keys.Contains(Util.ConvI(((System.Windows.Forms.ComboBox)sender).SelectedIndex)) || ReadOnlyList.ContainsValue(dataHost.Database.GetStr(_DataField))) {
                    if(((System.Windows.Forms.ComboBox)sender).SelectedValue.ToString() != dataHost.Database.GetStr(_DataField)) {
                        // A recorded FirstComboIndex wins over the stored field value as the value
                        // to restore.
                        if(FirstComboIndex != -1) {
                            ((System.Windows.Forms.ComboBox)sender).SelectedValue = FirstComboIndex;
                        } else {
                            ((System.Windows.Forms.ComboBox)sender).SelectedValue = dataHost.Database.GetStr(_DataField);
                        }
                        return;
                    }
                }
            }
        }

        /// <summary>テキスト値設定
        /// </summary>
        /// <value>値</value>
        public string _StrVal {
            // Reads the visible box only. A hidden box can hold stale text, since only the setter
            // writes both boxes.
            get {
                if(EditDbCmb0.Visible) {
                    return EditDbCmb0.Text;
                } else {
                    return EditDbEdt0.Text;
                }
            }
            // Writes both boxes so either can be shown afterwards. An empty value also clears the
            // combo selection, because setting Text alone can leave an item selected.
            set {
                EditDbEdt0.Text = value;
                EditDbCmb0.Text = value;
                if(value == "") {
                    EditDbCmb0.SelectedIndex = -1;
                }
            }
        }

        /// <summary>
        /// For a combo this is the bound key (SelectedValue), not the shown text. CheckVal parses
        /// numbers from it, so code lists are checked by their keys.
        /// </summary>
        public string _Value {
            get {
                if(EditDbCmb0.Visible) {
                    return Util.ConvS(EditDbCmb0.SelectedValue);
                } else {
                    return EditDbEdt0.Text;
                }
            }
        }

        /// <summary>テキスト値入力設定
        /// </summary>
        /// <remarks>Setfocusの置き換え</remarks>
        public void SetStrVal(string str) {
            // Focusing first lets On_Enter record the previous text as OrgStrVal, when focus comes
            // from outside. CheckVal then treats the new text as a change.
            SetFocus();
            this._StrVal = str;
        }

        /// <summary>整数値参照
        /// </summary>
        /// <returns>整数値</returns>
        /// <remarks>コンボ表示時は選択値をベース</remarks>
        public int _IntVal {
            // The combo returns its selected key as an int, and the text box parses its text.
            get {
                if(EditDbCmb0.Visible) {
                    return Util.ConvI(EditDbCmb0.SelectedValue);
                } else {
                    return Util.ConvI(this._StrVal);
                }
            }
        }

        public decimal _DcmVal {
            get {
                // Always parses the displayed text, even for a combo whose key differs from its
                // caption.
                return Util.ConvD(this._StrVal);
            }
        }

        /// <summary>Captionサイズ設定</summary>
        public int _BxLeft {
            get {
                return EditDbEdt0.Left;
            }
            // Moves both boxes and gives them the rest of the width. For example, width 273 with
            // value 150 gives a 123-wide box, and _OrgBxWidth also becomes 123.
            set {
                EditDbEdt0.Left = value;
                EditDbCmb0.Left = value;
                int bxW = Width - value;
                EditDbEdt0.Width = bxW;
                EditDbCmb0.Width = bxW;
                _OrgBxWidth = bxW;
            }
        }

        /// <summary>ラベル配置</summary>
        public EditLabelPos _LblPos {
            get { return lblPos; }
            set { lblPos = value; }
        }

        /// <summary>ボタンの表示有無設定
        /// </summary>
        public bool _UseSearchBtn {
            get {
                return __UseSearchBtn;
            }
            set {
                __UseSearchBtn = value;
            }
        }

        /// <summary>追加ボタンの表示有無設定
        /// </summary>
        public bool _UseAddBtn1 {
            get {
                return __UseAddBtn1;
            }
            set {
                __UseAddBtn1 = value;
            }
        }

        public bool _UseAddBtn2 {
            get {
                return __UseAddBtn2;
            }
            set {
                __UseAddBtn2 = value;
            }
        }

        public SearchBtnType _SearchBtnType {
            get {
                return __SearchBtnType;
            }
            set {
                __SearchBtnType = value;
            }
        }

        public void SetFocus() {
            // Focuses the visible box, so the keyboard always reaches the live input.
            if(EditDbEdt0.Visible) {
                EditDbEdt0.Focus();
            } else {
                EditDbCmb0.Focus();
            }
        }

        // Tab onto a box: Mono's ContainerControl.Select selects the box's child even when the box
        // left refused its value (its Validating cancelled), so the refusal ran again and this box kept
        // the refused box as its active control (#42934 at its next focus). As .NET, only a box taken
        // by its container selects its child, and a refused box keeps the focus (Mono left it on no
        // control once the refusal's message was closed, so typed keys reached no box).
        protected override void Select(bool directed, bool forward) {
            // c is null when there is no parent or the runtime is not Mono. The standard selection
            // path is then used unchanged.
            IContainerControl c = Parent == null || Type.GetType("Mono.Runtime") == null ? null : Parent.GetContainerControl();
            if(c == null) {
                base.Select(directed, forward);
                return;
            }
            // The container can refuse the change when the box it leaves cancels Validating. The
            // result is checked by reading ActiveControl back.
            c.ActiveControl = this;
            if(directed && c.ActiveControl == this) {
                // Accepted and directed: selects the first (or, going backwards, the last)
                // tab-stop child inside this control, without wrapping.
                SelectNextControl(null, forward, true, true, false);
            } else if(c.ActiveControl is EditDbControl) {
                ((EditDbControl)c.ActiveControl).SetFocus();
            }
        }

        /// <summary>ポジション情報を保存
        /// </summary>
        public void WritePos() {
            // Saves the bounds as "left,top,width,height", for example "10,40,273,21". The key is
            // the user, form name, host name plus "Meis" ("DataMeis" with no host), field, caption
            // and display order. A control without a Name saves nothing.
            var frmName = this.FindForm().Name;
            string kobetuName = "Data";
            if(dataHost != null) {
                kobetuName = dataHost.Name;
            }
            if(TextExtensions.isNull(this.Name)) {
                return;
            }
            string sapos = this.Left.ToString() + "," + this.Top.ToString() + "," + this.Width.ToString() + "," + this.Height.ToString();
            this.Db.WriteCnt(AppGlobals.MyUserID, frmName, kobetuName + "Meis", this._DataField, this._Caption, this._DspOrder, 0, sapos, AttribType.prv);
        }

        /// <summary>コンボボックスに指定カラムをセット</summary>
        public string _PullDownList {
            // The getter returns the combo items as comma text. An empty result means the field is
            // shown as a plain text box.
            get {
                return TextExtensions.CommaText(EditDbCmb0);
            }
            set {
                // An empty list, or no read-write right on the field, keeps the text box. A listed
                // but read-only field therefore cannot be changed through the combo.
                if(value == "" || AppStartup.Sessions.MyKengenRW(_DataField) == false) {
                    EditDbEdt0.Visible = true;
                    EditDbCmb0.Visible = false;
                } else {
                    EditDbEdt0.Visible = false;
                    EditDbCmb0.Visible = true;
                    if(EditDbCmb0.DataSource != null || EditDbCmb0.Items.Count > 0) {
                        // A bound combo's Items cannot be changed, so the data source is cleared
                        // before the items are.
                        EditDbCmb0.DataSource = null;
                        if(EditDbCmb0.DataSource == null) {
                            EditDbCmb0.Items.Clear();
                        }
                    }
                    // Refills only an empty combo, and only when the host grid has a column of
                    // this name with a known value type. This branch uses dataHost, so it must be
                    // set before a non-empty list is assigned.
                    if(EditDbCmb0.Items.Count == 0 && TextExtensions.isNotNull(this.dataHost.Grid.Columns[_DataField])) {
                        if(this.dataHost.Grid.Columns[_DataField].ValueType != null) {
                            FormUtil.SetPullDownList(EditDbCmb0, this.dataHost.Grid.Columns[_DataField].ValueType, value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Offers to create the missing record before input is accepted. It returns true only when
        /// a row exists afterwards and the typed value has been written to it.
        /// </summary>
        private bool SetDataRowAdd() {
            // Both the form's add button and the navigator's add item are hidden and disabled, so
            // it shows a message and refuses.
            if(dataHost.OwnerFrm.BtnAdd00.Visible == false && dataHost.OwnerFrm.BtnAdd00.Enabled == false && dataHost.nvAdd.Visible == false && dataHost.nvAdd.Enabled == false) {
                Util.MsgS(TransMsg(32366));
                return false;
            }
            // Neither add route is usable as a whole, so it refuses without a message.
            if(dataHost.OwnerFrm.BtnAdd00.Visible == false || dataHost.OwnerFrm.BtnAdd00.Enabled == false) {
                if(dataHost.nvAdd.Visible == false || dataHost.nvAdd.Enabled == false) {
                    return false;
                }
            }
            if(Util.MsgDlg(TransMsg(32367), SystemIcons.Information) == false) {
                return false;
            }
            // Clicking Add can reload the bound boxes for the new row, so the typed text is saved
            // first and put back after.
            string SaveVal = _StrVal;
            if(dataHost.OwnerFrm.BtnAdd00.Visible && dataHost.OwnerFrm.BtnAdd00.Enabled) {
                FormUtil.Click(dataHost.OwnerFrm.BtnAdd00, true);
            } else if(dataHost.nvAdd.IsDisposed == false && dataHost.nvAdd.Enabled) {
                FormUtil.Click(dataHost.nvAdd, true);
            } else {
                return false;
            }
            // No rows after the click means the add did not happen, so the value is not written.
            if(dataHost.Database.Table.Rows.Count == 0) {
                return false;
            }
            // A combo writes its selected key as an int. A text box restores the saved text and
            // writes it as a string.
            if(TextExtensions.isNotNull(_PullDownList)) {
                dataHost.Database.SetVal(_DataField, _IntVal);
            } else {
                _StrVal = SaveVal;
                dataHost.Database.SetVal(_DataField, _StrVal);
            }
            return true;
        }

        /// <summary>入力値チェック
        /// </summary>
        /// <param name="DoMsg">エラー時にメッセージを表示するか</param>
        public bool CheckVal(bool DoMsg = true) {
            // Set by the previous passing call. It is used once, then cleared, so the nested call
            // from CallValidating or On_KeyPress does not query again.
            if(this.CheckValZumi) {
                this.CheckValZumi = false;
                return true;
            }
            bool r = true;
            try {
                // Empty and unchanged values always pass and also set CheckValZumi through the
                // finally block.
                if(_StrVal == "") {
                    return true;
                }
                if(this._StrVal == this.OrgStrVal) {
                    return true;
                }
                // A typed value with no record behind it (not existing and not newly added) first
                // asks to add a row. A refusal fails the check.
                if(dataHost != null && dataHost.Database.ExistRecord == false && TextExtensions.NotIn(dataHost.Database.DbState, System.Data.DataRowState.Added) && this._ReadOnly == false) {
                    if(!SetDataRowAdd()) {
                        r = false;
                        return false;
                    }
                }
                string msg = "";
                decimal d = 0;
                if(_FieldType == TFieldType.ftString) {
                    // Existence checks are skipped when the host edits one of the listed master
                    // tables. These run only for string fields.
                    if(TextExtensions.isNull(dataHost) || TextExtensions.NotIn(dataHost.Database.tName, AppStartup.EPBMTbl, AppStartup.TogoTbl, AppStartup.TOrgTbl, AppStartup.LTogTbl, AppStartup.TmplTbl)) {
                        // 入力時存在チェック
                        string msgTbl = "";
                        string msgMsg = "";
                        string ckField = "";
                        // The lookup value has spaces removed for fields in MojiChkFldList. That
                        // cleaned value is used in the query and the message, while the
                        // comparisons use _StrVal as typed.
                        string encode = Util.ConvS(_StrVal);
                        if(TextExtensions.In(_DataField, AppGlobals.MojiChkFldList)) {
                            Util.RemoveValueSpace(ref encode);
                        }
                        // Product-code existence check. It applies only when the global input
                        // check is on, the field is CODE, KCODE or NEWCODE, and the owner form is
                        // neither of the two listed here.
                        if((AppStartup.Network.InputCheck && TextExtensions.In(_DataField, "CODE", "KCODE", "NEWCODE")) && (this.dataHost != null && TextExtensions.NotIn(this.dataHost.OwnerFrm, ProjectEditForm.Instance, TeikiTreeForm.Current))) {
                            // SEIBAN外で「ALL」固定を許す場合は見ない
                            if(!(AppStartup.Network.CanTourokuJikaNoCode && _StrVal == "ALL")) {
                                // 品名マスタ対応 受注画面以外は存在しないコードを入力できない
                                if(!AppStartup.Network.CanMakeMaster || (this.dataHost != null && TextExtensions.NotIn(this.dataHost.OwnerFrm, ReceOrderForm.Frm))) {
                                    // 親自身の場合はチェックしない
                                    if(this.dataHost == null || this.dataHost.Database.tName != AppStartup.HeadTbl) {
                                        // The item master form may keep an item whose original
                                        // code starts with the UDCode prefix (its first
                                        // UDCode.Length characters), so no check is set for it.
                                        // The item master also gets an extra message line.
                                        if(!(TextExtensions.In(dataHost.OwnerFrm, ItemMasterForm2.Instance) && dataHost.Database.tName == AppStartup.ItemTbl && TextExtensions.Substr(OrgStrVal, 0, AppStartup.Network.UDCode.Length) == AppStartup.Network.UDCode)) {
                                            ckField = "CODE";
                                            msgTbl = AppStartup.HeadTbl;
                                            if(TextExtensions.In(dataHost.OwnerFrm, ItemMasterForm2.Instance) && dataHost.Database.tName == AppStartup.ItemTbl) {
                                                msgMsg = TransMsg(29072) + "\r\n" + TransMsg(37940);
                                            } else {
                                                msgMsg = TransMsg(29072);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Section fields are checked against the section table, except the default
                        // section, the default all-sections value, and when the host edits the
                        // section table itself.
                        if(AppStartup.Network.InputCheck && TextExtensions.In(_DataField, "BUMO", "MAINBUMO", "VENDOR")) {
                            if(this.dataHost == null || this.dataHost.Database.tName != AppStartup.SectTbl) {
                                if(Util.ConvS(_StrVal) != AppGlobals.cDefBumo && TextExtensions.isNotDefaultAllBumo(Util.ConvS(_StrVal))) {
                                    ckField = "BUMO";
                                    msgTbl = AppStartup.SectTbl;
                                    msgMsg = TransMsg(29073);
                                }
                            }
                        }
                        // HOKAN follows its own HokanCheck switch, not InputCheck. Each field name
                        // belongs to one list, so at most one block in this method sets ckField.
                        if(AppStartup.Network.HokanCheck && TextExtensions.In(_DataField, "HOKAN") && Util.ConvS(_StrVal) != AppGlobals.cDefBumo) {
                            ckField = "BUMO";
                            msgTbl = AppStartup.SectTbl;
                            msgMsg = TransMsg(29073);
                            // 次工程は基本0もなのでチェックしない
                        } else if(AppStartup.Network.InputCheck && TextExtensions.In(_DataField, "NEXTBUMO") && (Util.ConvS(_StrVal) != AppGlobals.cDefBumo && (TextExtensions.isNotDefaultAllBumo(Util.ConvS(_StrVal)) && Util.ConvS(_StrVal) != AppGlobals.NotNextBumo))) {
                            ckField = "BUMO";
                            msgTbl = AppStartup.SectTbl;
                            msgMsg = TransMsg(29073);
                        } else {
                            if(AppStartup.Network.InputCheck && TextExtensions.In(_DataField, "CUST")) {
                                if(this.dataHost == null || this.dataHost.Database.tName != AppStartup.CustTbl) {
                                    ckField = "CUST";
                                    msgTbl = AppStartup.CustTbl;
                                    msgMsg = TransMsg(29074);
                                }
                            } else if(AppStartup.Network.InputCheck && (AppStartup.Network.DoNoubaCheck && TextExtensions.In(_DataField, "NOUBA"))) {
                                if(this.dataHost == null || this.dataHost.Database.tName != AppStartup.CustTbl) {
                                    ckField = "CUST";
                                    msgTbl = AppStartup.CustTbl;
                                    msgMsg = TransMsg(29074);
                                }
                            } else if(AppStartup.Network.InputCheck && TextExtensions.In(_DataField, "JCODE")) {
                                if(this.dataHost == null || this.dataHost.Database.tName != AppStartup.KoutTbl) {
                                    ckField = "JCODE";
                                    msgTbl = AppStartup.KoutTbl;
                                    msgMsg = TransMsg(29075);
                                }
                            } else if(AppStartup.Network.InputCheck && TextExtensions.In(_DataField, "WCODE")) {
                                if(this.dataHost == null || this.dataHost.Database.tName != AppStartup.WorkTbl) {
                                    // The literal "NONE" is accepted for WCODE without a lookup,
                                    // and so is the same value for BANK below.
                                    if(Util.ConvS(_StrVal) != "NONE") {
                                        ckField = "WCODE";
                                        msgTbl = AppStartup.WorkTbl;
                                        msgMsg = TransMsg(29076);
                                    }
                                }
                            } else if(AppStartup.Network.InputCheck && TextExtensions.In(_DataField, "BANK")) {
                                if(this.dataHost == null || this.dataHost.Database.tName != AppStartup.BankTbl) {
                                    if(Util.ConvS(_StrVal) != "NONE") {
                                        ckField = "BANK";
                                        msgTbl = AppStartup.BankTbl;
                                        msgMsg = TransMsg(32368);
                                    }
                                }
                            }
                        }
                        if(ckField != "") {
                            // Counts rows whose key column equals the value wrapped by MojiIns. A
                            // count of zero or less fails. For example, a missing customer "C01"
                            // gives message 29074 followed by the line "<caption>=C01".
                            if(AppStartup.LedgerDb.GetInt("Select count(" + ckField.ToUpper() + ") from " + msgTbl + " where " + ckField.ToUpper() + "=" + AppStartup.LedgerDb.MojiIns(encode)) <= 0) {
                                msg = msgMsg + "\r\n" + this._Caption + "=" + encode;
                            }
                        }
                    }
                }
                bool numError = false;
                // Existence checks only run for ftString, so msg is still empty here. A parse
                // failure replaces it with message 29056.
                if(TextExtensions.In(_FieldType, TFieldType.ftInteger, TFieldType.ftDouble, TFieldType.ftDecimal)) {
                    try {
                        d = Util.ConvD(this._Value);
                    } catch {
                        msg = TransMsg(29056);
                        numError = true;
                    }
                }
                // Integer fields without a pull-down list are parsed again as int. A failure adds
                // message 29057, and success makes d the integer value.
                if(!numError && _FieldType == TFieldType.ftInteger && _PullDownList == "") {
                    try {
                        d = (decimal)Util.ConvI(this._Value);
                    } catch {
                        msg += TransMsg(29057);
                        numError = true;
                    }
                }
                // 範囲(Max-Min)
                if(!numError && (_Min != 0 || _Max != 0)) {
                    if(d < _Min) {
                        // 数値の範囲外
                        msg = msg + _Min.ToString() + TransMsg(29058);
                    } else if(_Max != 0 && d > _Max) {
                        // 数値の範囲外 
                        msg = msg + _Max.ToString() + TransMsg(29059);
                    }
                }
                r = (msg == "");
                if(r == false) {
                    // A VENDOR failure on a new row in the project edit form becomes a yes/no
                    // question whose answer is the result. This dialog appears even when DoMsg is
                    // false.
                    if(this.OwnerForm is ProjectEditForm && _DataField == "VENDOR" && this.dataHost.Database.DbState == DataRowState.Added) {
                        r = Util.MsgDlg(TransMsg(35032) + "\r\n" + TransMsg(35033));
                    } else if(DoMsg) {
                        Util.MsgS(msg);
                    }
                }
            } finally {
                // Every path through the try, early returns included, leaves CheckValZumi equal to
                // the result. A pass is then remembered for the next call.
                this.CheckValZumi = r;
            }
            return r;
        }

        /// <summary>
        /// Handles KeyPress for both boxes. In a multi-line box Enter is kept as a newline and
        /// focus stays.
        /// </summary>
        public void On_KeyPress(object sender, KeyPressEventArgs e) {
            if(e == null || (this.__RowCount > 1 && e != null && e.KeyChar == (char)13)) {
                this.SetFocus();
                return;
            }
            // Enter validates, then starts a forward search one TabIndex ahead with the first-time
            // flag set. A failure keeps focus here.
            if(e.KeyChar == (char)13) {
                if(CheckVal()) {
                    this.FirstNextEt = null;
                    this.FindIndex = 1;
                    Set_RightTBx(this, null, true);
                } else {
                    this.SetFocus();
                }
            } else if(dataHost != null && dataHost.Database.ExistRecord == false && TextExtensions.NotIn(dataHost.Database.DbState, System.Data.DataRowState.Added) && this._ReadOnly == false && e.KeyChar != (char)AppStartup.Network.KeyCancel) {
                if(!SetDataRowAdd()) {
                    return;
                }
            }
        }

        /// <summary>上下キーで入力部品を移動、PageUp/PageDownでレコードを移動</summary>
        /// <remarks>
        /// 成功した場合は、e.Handled = True にする事で引き継ぎをしない。
        /// </remarks>
        private void On_cBx0_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
            // Ctrl+A selects the text box's contents even when the key came from the combo box.
            if(e.Control && e.KeyCode == Keys.A) {
                EditDbEdt0.SelectAll();
                return;
            }
            // The host can ask to skip one key-up. The flag is consumed here so only that one key
            // is ignored.
            if(this.dataHost != null && this.dataHost.SkipTEditDBKeyUp) {
                this.dataHost.SkipTEditDBKeyUp = false;
                return;
            }
            // While the combo list is open, the arrows belong to the list and move nothing.
            if(sender is ComboBox && ((ComboBox)sender).DroppedDown) {
                return;
            }
            if(TextExtensions.In(e.KeyCode, Keys.Down, Keys.Up)) {
                if(this.CheckVal()) {
                    this.FirstNextEt = null;
                    this.FindIndex = 1;
                    Set_RightTBx(this, e, true);
                } else {
                    this.SetFocus();
                }
            } else if(dataHost != null && TextExtensions.In(e.KeyCode, Keys.Next, Keys.Prior)) {
                dataHost.CancelEdit();
                System.Windows.Forms.BindingSource dbs;
                // On the listed forms in new-record mode, paging from the sub host moves the main
                // host's records instead.
                if(TextExtensions.In((Form)this.dataHost.OwnerFrm, this.duamenuselect) && this.dataHost.OwnerFrm.BtnNew000.Checked && object.ReferenceEquals(this.dataHost, this.dataHost.OwnerFrm.SubDh)) {
                    dbs = this.dataHost.OwnerFrm.MainDh.bSrc;
                } else {
                    dbs = dataHost.bSrc;
                }
                if(e.KeyCode == Keys.Next) {
                    dbs.MoveNext();
                } else {
                    dbs.MovePrevious();
                }
                e.Handled = true;
            }
        }

        /// <summary>入力部品 進入 フォーカスを得たら元の値を保存し、グリッドのセルを合わせる
        /// </summary>
        protected void On_Enter(object sender, System.EventArgs e) {
            // The saved text is the baseline for CheckVal and the restore point for
            // TEditDB1_Leave. A null baseline forces a full check on the next validation.
            if(this.ValidatingChkOk) {
                this.OrgStrVal = this._StrVal;
            } else {
                this.OrgStrVal = null;
                this.ValidatingChkOk = true;
            }
            if(dataHost != null && dataHost.Grid.RowCount > 0) {
                // The replacement form without a grid panel is left alone.
                if(!(object.ReferenceEquals(dataHost.OwnerFrm, ReplacementForm.Instance) && dataHost.GridPanel == null)) {
                    // Moves the grid's current cell to this field only if the cell belongs to the
                    // host grid, is visible, and is not already current.
                    if(cell != null && object.ReferenceEquals(cell.DataGridView, dataHost.Grid) && object.ReferenceEquals(dataHost.Grid.CurrentCell, cell) == false && cell.Visible) {
                        dataHost.Grid.CurrentCell = cell;
                    }
                    // Clears the whole-row selection so only the current cell is highlighted.
                    dataHost.Grid.Rows[dataHost.Grid.CurrentCell.RowIndex].Selected = false;
                }
            }
        }

        /// <summary>入力部品 脱出 エラーの場合元に戻す
        /// </summary>
        private void TEditDB1_Leave(object sender, System.EventArgs e) {
            // Writing a different text first makes the restore a real change even if the box
            // already shows OrgStrVal. TextChanged then runs and clears ErrOccurred.
            if(this.ErrOccurred) {
                this._StrVal = "dummy";
                this._StrVal = this.OrgStrVal;
            }
        }

        /// <summary>入力部品 最終確定後の処理
        /// </summary>
        protected void On_Validated(object sender, System.EventArgs e) {
            // Clears the one-shot flag so the next visit to the box checks again.
            this.CheckValZumi = false;
        }

        /// <summary>次（上キーの時は前）の入力部品へフォーカスを移す
        /// </summary>
        private void Set_RightTBx(object ado, object e = null, bool FirstTime = false) {
            // Probes the siblings for TabIndex ± FindIndex. For example, from tab 3 with no tab 4,
            // FindIndex 1 misses, the retry uses FindIndex 2, tab 5 matches and gets focus.
            // Read-only boxes are skipped by searching on from them.
            System.Windows.Forms.Control Parent = ((EditDbControl)ado).Parent;
            EditDbControl tmpEt = null;
            object LastNextEt = null;
            if(Parent != null) {
                int NowIndex;
                // Only an Up key searches backwards. Enter, Down and a null event all search
                // forwards.
                bool KeyUp = e is KeyEventArgs && ((KeyEventArgs)e).KeyCode == Keys.Up;
                if(KeyUp) {
                    NowIndex = ((EditDbControl)ado).TabIndex - this.FindIndex;
                } else {
                    NowIndex = ((EditDbControl)ado).TabIndex + this.FindIndex;
                }
                foreach(object cont in Parent.Controls) {
                    if(cont is EditDbControl) {
                        if(((EditDbControl)cont).TabIndex == NowIndex) {
                            // On a first-time pass the first control reached is kept in
                            // FirstNextEt, even if it turns out to be read-only.
                            if(FirstTime) {
                                this.FirstNextEt = (EditDbControl)cont;
                            }
                            if(this.dataHost != null) {
                                // A read-only box is passed over by starting a fresh search from
                                // its own TabIndex. FindIndex is reset to 1 on this control, which
                                // holds the search state.
                                if(((EditDbControl)cont)._ReadOnly) {
                                    // リードオンリーの項目はスキップする
                                    this.FindIndex = 1;
                                    Set_RightTBx(cont, e);
                                    return;
                                }
                            }
                            ((EditDbControl)cont).SetFocus();
                            return;
                        }
                        // Remembers tab 0 as the forward wrap target, and the highest TabIndex
                        // other than 9999 as the backward wrap target.
                        if(((EditDbControl)cont).TabIndex == 0) {
                            tmpEt = (EditDbControl)cont;
                        }
                        if((LastNextEt == null || ((EditDbControl)cont).TabIndex > ((EditDbControl)LastNextEt).TabIndex) && ((EditDbControl)cont).TabIndex != 9999) {
                            LastNextEt = (EditDbControl)cont;
                        }
                    } else if(cont is TextBoxWithLabel) {
                        // A TextBoxWithLabel at the wanted index also takes focus, so mixed forms
                        // keep their tab order.
                        if(((TextBoxWithLabel)cont).TabIndex == NowIndex) {
                            ((TextBoxWithLabel)cont).SetFocus();
                            return;
                        }
                    }
                }
                // 見つからなかった場合
                if(KeyUp == false) {
                    // Forward keeps widening the gap while the probe is below the host's tBxCount
                    // − 1. After that it wraps to FirstNextEt, then to tab 0. Without a host only
                    // the wrap targets are tried.
                    if(this.dataHost != null && (NowIndex < this.dataHost.tBxCount - 1)) {
                        this.FindIndex += 1;
                        Set_RightTBx(ado, e, this.FirstNextEt == null);
                        return;
                    } else if(this.FirstNextEt != null) {
                        this.FirstNextEt.SetFocus();
                        return;
                    } else if(tmpEt != null) {
                        tmpEt.SetFocus();
                        return;
                    }
                } else if(KeyUp) {
                    // Backward keeps widening while the probe is above 0, then wraps to
                    // FirstNextEt or to the highest-TabIndex box.
                    if(NowIndex > 0) {
                        this.FindIndex += 1;
                        Set_RightTBx(ado, e, this.FirstNextEt == null);
                        return;
                    } else if(this.FirstNextEt != null) {
                        this.FirstNextEt.SetFocus();
                        return;
                    } else if(LastNextEt != null) {
                        ((EditDbControl)LastNextEt).SetFocus();
                    }
                }
            }
        }

        /// <summary>直前のキー操作で抑止指定された文字入力を捨てる
        /// </summary>
        private void cBx0_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) {
            // Swallows the character of a key that cBx0_KeyUp has just rejected.
            if(this.suppressKeyPress) {
                e.Handled = true;
                return;
            }
        }

        /// <summary>コンボボックスのキー処理
        /// </summary>
        private void cBx0_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e) {
            // Wired to the combo's KeyDown. Each keystroke first clears the suppress flag, and
            // then only arrows, Home, End, F1–F12 and Ctrl+C get past the filter. So the combo
            // cannot be typed into.
            this.suppressKeyPress = false;
            if(!TextExtensions.In(e.KeyCode, Keys.Down, Keys.Up, Keys.Left, Keys.Right, Keys.End, Keys.Home, Keys.F1, Keys.F2, Keys.F3, Keys.F4, Keys.F5, Keys.F6, Keys.F7, Keys.F8, Keys.F9, Keys.F10, Keys.F11, Keys.F12)) {
                if(e.Control == false || e.KeyCode != Keys.C) {
                    this.suppressKeyPress = true;
                    e.Handled = true;
                    return;
                }
            }
            // With the list closed, Up and Down are marked handled so the combo does not change
            // its selection. Other keys go to this control's OnKeyDown handlers.
            if(TextExtensions.In(e.KeyCode, Keys.Down, Keys.Up) && ((ComboBox)sender).DroppedDown == false) {
                e.Handled = true;
            } else {
                this.OnKeyDown(e);
            }
            if(e.KeyCode == Keys.Return) {
                FormUtil.WriteMacro(this, true);
            }
            // ボタンと連動
            if((_ReadOnly == false) && TextExtensions.In(e.KeyCode, AppStartup.Network.KeySearch)) {
                On_btn0_Click(sender, e);
                return;
            }
        }

        /// <summary>Enterでマクロ記録、検索キーで検索画面を開く
        /// </summary>
        public void On_tBx0_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
            // 入力部品のマクロ記録
            if(e.KeyCode == Keys.Return) {
                FormUtil.WriteMacro(this, true);
            }
            // ボタンと連動
            if((_ReadOnly == false) && TextExtensions.In(e.KeyCode, AppStartup.Network.KeySearch)) {
                this.On_btn0_Click(sender, e);
                return;
            }
        }

        /// <summary>入力部品 値変更後イベント
        /// </summary>
        private void TBx0_TextChanged(object sender, System.EventArgs e) {
            // Any edit clears the error flag, so TEditDB1_Leave keeps what the user typed after
            // fixing a value.
            this.ErrOccurred = false;
        }

        /// <summary>入力部品 ボタンクリックイベント
        /// </summary>
        public void On_btn0_Click(object sender, EventArgs e) {
            // 2重起動しない
            if(this.isSearching) {
                return;
            }
            try {
                this.isSearching = true;
                // NewOrder buttons open nothing here. The finally block still clears isSearching.
                if(this._SearchBtnType == SearchBtnType.NewOrder) {
                    return;
                }
                if(this.OwnerForm == null && this.FindForm() is DataEntryForm) {
                    this.OwnerForm = (DataEntryForm)this.FindForm();
                }
                // A control with no host is handled by a few owner-form cases here. Otherwise it
                // goes through the shared chain below.
                if(dataHost == null && this.OwnerForm != null) {
                    if(TextExtensions.In(_DataField, "CODE") && this.OwnerForm == ProjectEditForm.Instance) {
                        FormUtil.FormShow(InfoForm2.FormType, null, "", AppStartup.FileLib.fcSInfo);
                        InfoForm2.Instance.BringToFront();
                        InfoForm2.Instance.LinkedEdt = this;
                        EditDbBtn0.Tag = InfoForm2.Instance;
                        return;
                    } else if((TextExtensions.In(_DataField, "CODE") && this.OwnerForm == BomDetailForm.CurrentForm)) {
                        FormUtil.FormShow(SItemForm.FormType, null, "", AppStartup.FileLib.fcSItem);
                        // On the bill-of-materials form, item lookup lists only rows with OYAK =
                        // 0, or whose code never appears as KCODE in the parts table.
                        SItemForm.Instance.andWhere = " (OYAK=0 or not exists (select KCODE from " + AppStartup.PrtsTbl + " where i.CODE=KCODE))";
                        SItemForm.Instance.BringToFront();
                        SItemForm.Instance.LinkedEdt = this;
                        EditDbBtn0.Tag = SItemForm.Instance;
                        return;
                    } else if((TextExtensions.In(_DataField, "TOGOCODE") && this.OwnerForm == BomDetailForm.CurrentForm)) {
                        FormUtil.FormShow(TogoSearchForm.FormType, null, "", AppStartup.FileLib.fcSTogo);
                        TogoSearchForm.Instance.andWhere = AppStartup.LedgerDb.IsNull("OYACODE", false);
                        TogoSearchForm.Instance.BringToFront();
                        TogoSearchForm.Instance.LinkedEdt = this;
                        EditDbBtn0.Tag = TogoSearchForm.Instance;
                        return;
                    } else if(this.OwnerForm == ReplacementForm.Instance) {
                        if(TextExtensions.In(_DataField, "CODE")) {
                            FormUtil.FormShow(SItemForm.FormType, null, "", AppStartup.FileLib.fcSItem);
                            SItemForm.Instance.BringToFront();
                            SItemForm.Instance.LinkedEdt = this;
                            EditDbBtn0.Tag = SItemForm.Instance;
                            return;
                        } else if(TextExtensions.In(_DataField, "HOKAN")) {
                            // HOKAN on the replacement form needs a substitute code first. When
                            // one exists, the inventory lookup is limited to that code.
                            if(TextExtensions.isNull(ReplacementForm.Instance.EditDaitaiCode._StrVal)) {
                                AppStartup.Err.CancelProc(TransMsg(46702));
                            }
                            FormUtil.FormShow(InventoryForm.FormType, null, "", AppStartup.FileLib.fcSZaik);
                            if(TextExtensions.isNotNull(ReplacementForm.Instance.EditDaitaiCode._StrVal)) {
                                InventoryForm.Instance.andWhere = " z.CODE=" + AppStartup.LedgerDb.MojiIns(ReplacementForm.Instance.EditDaitaiCode._StrVal);
                            }
                            InventoryForm.Instance.BringToFront();
                            InventoryForm.Instance.LinkedEdt = this;
                            EditDbBtn0.Tag = InventoryForm.Instance;
                            return;
                        }
                    }
                }
                // Calendar and TenKey buttons toggle the owner form's panel for this box instead
                // of opening a lookup.
                if(_SearchBtnType == SearchBtnType.Calendar) {
                    if(this.dataHost != null) {
                        var chkVisible = this.dataHost.OwnerFrm.DPnlCale.Visible;
                        this.dataHost.OwnerFrm.CaleSwitch(this);
                    } else {
                        if(this.FindForm() is DataEntryForm) {
                            ((DataEntryForm)this.FindForm()).CaleSwitch(this);
                        }
                    }
                } else if(_SearchBtnType == SearchBtnType.TenKey) {
                    if(dataHost != null) {
                        this.dataHost.OwnerFrm.TenKeySwitch(this);
                    } else {
                        if(this.FindForm() is DataEntryForm) {
                            ((DataEntryForm)this.FindForm()).TenKeySwitch(this);
                        }
                    }
                } else {
                    if(TextExtensions.isNull(_DataField)) {
                        return;
                    }
                    // Gives the lookup a grid cell to work with: the first row of this field's
                    // column, or cell [0,0] when the column is missing.
                    if(cell == null && dataHost != null && dataHost.Grid != null && dataHost.Grid.ColumnCount > 0 && dataHost.Grid.Rows.Count > 0) {
                        if(dataHost.Grid.Columns.Contains(_DataField)) {
                            cell = dataHost.Grid[_DataField, 0];
                        } else {
                            cell = dataHost.Grid[0, 0];
                        }
                    }
                    // CODE on the order and receipt forms opens the sales-price lookup. This must
                    // stay ahead of the later CODE branches.
                    if(TextExtensions.In(_DataField, "CODE") && dataHost != null && TextExtensions.In(dataHost.OwnerFrm, ReceOrderForm.Frm, ReceiptEntryForm.Instance)) {
                        FormUtil.FormShow(BaikForm2.FormType, null, "", AppStartup.FileLib.fcSBaik);
                        BaikForm2.Instance.BringToFront();
                        BaikForm2.Instance.LinkedEdt = this;
                        EditDbBtn0.Tag = BaikForm2.Instance;
                    } else if(TextExtensions.In(_DataField, "CODE") && ((dataHost != null && TextExtensions.In(dataHost.OwnerFrm, AllocationTreeForm.Instance, OrderEntryForm2.Current)))) {
                        FormUtil.FormShow(SItemForm.FormType, null, "", AppStartup.FileLib.fcSItem);
                        SItemForm.Instance.andWhere = " " + AppStartup.LedgerDb.NotEqOrNull("DOSEIBAN", "0");
                        SItemForm.Instance.BringToFront();
                        SItemForm.Instance.LinkedEdt = this;
                        EditDbBtn0.Tag = SItemForm.Instance;
                    } else if(TextExtensions.In(_DataField, "CODE", "MOTOCODE") && dataHost != null && TextExtensions.In(dataHost.OwnerFrm, DiviForm.Instance)) {
                        FormUtil.FormShow(SItemForm.FormType, null, "", AppStartup.FileLib.fcSItem);
                        SItemForm.Instance.andWhere = " DOFUKUSUU in(2,3)";
                        SItemForm.Instance.BringToFront();
                        SItemForm.Instance.LinkedEdt = this;
                        EditDbBtn0.Tag = SItemForm.Instance;
                    } else if(TextExtensions.In(_DataField, "KCODE", "MOTOCODE", "ITEM", "NEWCODE", "OYACODE")) {
                        FormUtil.FormShow(SItemForm.FormType, null, "", AppStartup.FileLib.fcSItem);
                        SItemForm.Instance.BringToFront();
                        SItemForm.Instance.LinkedEdt = this;
                        EditDbBtn0.Tag = SItemForm.Instance;
                    } else if(TextExtensions.In(_DataField, "BUMO", "MAINBUMO", "NEXTBUMO", "VENDOR") || (TextExtensions.In(_DataField, "HOKAN") && ((this.dataHost == null || TextExtensions.In(this.dataHost.OwnerFrm, QZaikForm.Instance, PickActForm.Instance, ItemMasterForm2.Instance))))) {
                        FormUtil.FormShow(FrmSect.SectionFormType, null, "", AppStartup.FileLib.fcSSect);
                        FrmSect.Frm.BringToFront();
                        FrmSect.Frm.LinkedEdt = this;
                        EditDbBtn0.Tag = FrmSect.Frm;
                        FrmSect.Frm.andWhere = " v.GKU<>3";
                    } else if(TextExtensions.In(_DataField, "HOKAN", "MOTO") && TextExtensions.In(this.dataHost.OwnerFrm, OrderEntryForm.Instance)) {
                        // On the order entry form, HOKAN opens the section list when
                        // SokoAutoAddNouba is on. Otherwise it opens inventory limited to the
                        // record's item code.
                        if(TextExtensions.In(_DataField, "HOKAN") && AppStartup.Network.SokoAutoAddNouba) {
                            FormUtil.FormShow(FrmSect.SectionFormType, null, "", AppStartup.FileLib.fcSSect);
                            FrmSect.Frm.BringToFront();
                            FrmSect.Frm.LinkedEdt = this;
                            EditDbBtn0.Tag = FrmSect.Frm;
                            FrmSect.Frm.andWhere = " v.GKU<>3";
                        } else {
                            FormUtil.FormShow(InventoryForm.FormType, null, "", AppStartup.FileLib.fcSZaik);
                            if(this.dataHost.Database.FieldExist("CODE")) {
                                InventoryForm.Instance.andWhere = " z.CODE=" + AppStartup.LedgerDb.MojiIns(this.dataHost.Database.Code);
                            }
                            InventoryForm.Instance.BringToFront();
                            InventoryForm.Instance.LinkedEdt = this;
                            EditDbBtn0.Tag = InventoryForm.Instance;
                        }
                    } else if(TextExtensions.In(_DataField, "HOKAN")) {
                        // Storage lookup opens the section list when auto-add is on for the input
                        // forms, or on the project edit form when the item has no inventory row.
                        // Otherwise it opens inventory for the code.
                        if((dataHost != null && AppStartup.Network.AutoAddNouba && TextExtensions.In(this.dataHost.OwnerFrm, InputMainForm.Instance, InputForm2.Instance, InputForm.Current, ASingForm.Instance)) || (object.ReferenceEquals(this.dataHost.OwnerFrm, ProjectEditForm.Instance) && AppStartup.LedgerDb.GetInt("select count(CODE) from " + AppStartup.ZaikTbl + " where CODE=" + AppStartup.LedgerDb.MojiIns(dataHost.Database.Code)) == 0)) {
                            FormUtil.FormShow(FrmSect.SectionFormType, null, "", AppStartup.FileLib.fcSSect);
                            FrmSect.Frm.BringToFront();
                            FrmSect.Frm.LinkedEdt = this;
                            EditDbBtn0.Tag = FrmSect.Frm;
                        } else {
                            FormUtil.FormShow(InventoryForm.FormType, null, "", AppStartup.FileLib.fcSZaik);
                            if(this.dataHost.Database.FieldExist("CODE")) {
                                InventoryForm.Instance.andWhere = " z.CODE=" + AppStartup.LedgerDb.MojiIns(this.dataHost.Database.Code);
                            }
                            InventoryForm.Instance.BringToFront();
                            InventoryForm.Instance.LinkedEdt = this;
                            EditDbBtn0.Tag = InventoryForm.Instance;
                        }
                    } else if(TextExtensions.In(_DataField, "CARRIER")) {
                        FormUtil.FormShow(FrmSect.SectionFormType, null, "", AppStartup.FileLib.fcSSect);
                        FrmSect.Frm.BringToFront();
                        FrmSect.Frm.LinkedEdt = this;
                        EditDbBtn0.Tag = FrmSect.Frm;
                        // Carriers are the complement of the section filter above: only GKU = 3.
                        FrmSect.Frm.andWhere = " v.GKU=3";
                    } else if(TextExtensions.In(_DataField, "CUST", "NOUBA")) {
                        FormUtil.FormShow(FrmCust.FormType, null, "", AppStartup.FileLib.fcSCust);
                        FrmCust.Instance.BringToFront();
                        FrmCust.Instance.LinkedEdt = this;
                        EditDbBtn0.Tag = FrmCust.Instance;
                    } else if(TextExtensions.In(_DataField, "CURRE")) {
                        FormUtil.FormShow(FrmCurr.FormType, null, "", AppStartup.FileLib.fcSCurr);
                        FrmCurr.Instance.BringToFront();
                        FrmCurr.Instance.LinkedEdt = this;
                        EditDbBtn0.Tag = FrmCurr.Instance;
                    } else if(TextExtensions.In(_DataField, "JCODE", "NEWJCODE", "MOTOJCODE")) {
                        FormUtil.FormShow(FrmKout.FormType, null, "", AppStartup.FileLib.fcSKout);
                        FrmKout.Current.BringToFront();
                        FrmKout.Current.LinkedEdt = this;
                        EditDbBtn0.Tag = FrmKout.Current;
                    } else if(TextExtensions.In(_DataField, "WCODE")) {
                        FormUtil.FormShow(FrmWork.FormType, null, "", AppStartup.FileLib.fcSWork);
                        FrmWork.Instance.BringToFront();
                        FrmWork.Instance.LinkedEdt = this;
                        EditDbBtn0.Tag = FrmWork.Instance;
                    } else if(TextExtensions.In(_DataField, "CCODE")) {
                        FormUtil.FormShow(FrmBaik.FormType, null, "", AppStartup.FileLib.fcSBaik);
                        FrmBaik.Instance.BringToFront();
                        FrmBaik.Instance.LinkedEdt = this;
                        EditDbBtn0.Tag = FrmBaik.Instance;
                    } else if(TextExtensions.In(_DataField, "PCODE")) {
                        FormUtil.FormShow(FrmTeik.FormType, null, "", AppStartup.FileLib.fcSTeik);
                        FrmTeik.Current.BringToFront();
                        FrmTeik.Current.LinkedEdt = this;
                        EditDbBtn0.Tag = FrmTeik.Current;
                    } else if(TextExtensions.In(_DataField, "WMAN")) {
                        FormUtil.FormShow(FrmWMan.FormType, null, "", AppStartup.FileLib.fcSWMan);
                        FrmWMan.Instance.BringToFront();
                        FrmWMan.Instance.LinkedEdt = this;
                        EditDbBtn0.Tag = FrmWMan.Instance;
                    } else if(TextExtensions.In(_DataField, "BANK")) {
                        FormUtil.FormShow(FrmBank.FormType, null, "", AppStartup.FileLib.fcSBank);
                        FrmBank.Instance.BringToFront();
                        FrmBank.Instance.LinkedEdt = this;
                        EditDbBtn0.Tag = FrmBank.Instance;
                    } else if(TextExtensions.In(_DataField, "VEHICLE")) {
                        FormUtil.FormShow(FrmVhcl.FormType, null, "", AppStartup.FileLib.fcSVhcl);
                        FrmVhcl.Instance.BringToFront();
                        FrmVhcl.Instance.LinkedEdt = this;
                        EditDbBtn0.Tag = FrmVhcl.Instance;
                    } else if(TextExtensions.In(_DataField, "SORDER", "HIKIORDER") || (_DataField == "IPORDER" && (object.ReferenceEquals(dataHost.OwnerFrm, ReceOrderForm.Frm) || (object.ReferenceEquals(dataHost.OwnerFrm, TranReadForm.MainForm) && dataHost.gNum == 10)))) {
                        FormUtil.FormShow(FrmRece.FormType, null, "", AppStartup.FileLib.fcSRece);
                        // Allocation order fields are limited to the record's own item code unless
                        // CanHikiateOtherCode allows other codes.
                        if(TextExtensions.In(_DataField, "HIKIORDER", "IPORDER") && AppStartup.Network.CanHikiateOtherCode == false) {
                            FrmRece.Instance.andWhere = " r.CODE=" + AppStartup.LedgerDb.MojiIns(this.dataHost.Database.Code);
                        }
                        FrmRece.Instance.BringToFront();
                        FrmRece.Instance.LinkedEdt = this;
                        EditDbBtn0.Tag = FrmRece.Instance;
                    } else if(TextExtensions.In(_DataField, "PORDER")) {
                        Form AF;
                        AF = FindForm();
                        // カレント不一致は呼ばせない
                        if(TextExtensions.isNull(dataHost) && TextExtensions.In(AF, InputForm.Current, InputForm2.Instance, InputMainForm.Instance, ASingForm.Instance, ActInputForm.Instance) && ((DataEntryForm)AF).ActiveDh.OwnerFrm.BtnNew000.Checked == false) {
                            return;
                        }
                        FormUtil.FormShow(FrmSnd.SlipTreeFormType, null, "", AppStartup.FileLib.fcSSlip);
                        if(object.ReferenceEquals(AF, PurchaseEntryForm.Current)) {
                            FrmSnd.Frm.andWhere = " s.KVOL>s.TJITU and s.KBAN=0 ";
                        }
                        if((TextExtensions.In(AF, InputForm.Current, InputForm2.Instance, InputMainForm.Instance, ASingForm.Instance)) && (dataHost != null && TextExtensions.isNotNull(dataHost.Database.Code))) {
                            // On the input forms with a code, this replaces the filter set just
                            // above with an item-code match.
                            FrmSnd.Frm.andWhere = " s.CODE=" + AppStartup.LedgerDb.MojiIns(dataHost.Database.Code);
                        }
                        // Builds the active host's filter with WhereAddStr set to a single space,
                        // then resets it to empty. The result is AND-ed into the lookup filter,
                        // and alias c2 is renamed to v.
                        if(TextExtensions.isNull(dataHost) && TextExtensions.In(AF, InputForm.Current, InputForm2.Instance, InputMainForm.Instance, ASingForm.Instance)) {
                            ((DataEntryForm)AF).ActiveDh.WhereAddStr = " ";
                            string filter = ((DataEntryForm)AF).MakeFilter(((DataEntryForm)AF).ActiveDh);
                            FrmSnd.Frm.andWhere = AppStartup.LedgerDb.BetweenAnd(FrmSnd.Frm.andWhere, filter);
                            ((DataEntryForm)AF).ActiveDh.WhereAddStr = "";
                            FrmSnd.Frm.andWhere = FrmSnd.Frm.andWhere.Replace("c2", "v");
                        }
                        FrmSnd.Frm.BringToFront();
                        FrmSnd.Frm.LinkedEdt = this;
                        EditDbBtn0.Tag = FrmSnd.Frm;
                    } else if(TextExtensions.In(_DataField, "IPORDER")) {
                        // Both filters of the carry-over lookup are rebuilt from empty on each
                        // click, so nothing from an earlier click remains.
                        FormUtil.FormShow(FrmSlctTrc.FormType, null, "", AppStartup.FileLib.fcSSAct);
                        FrmSlctTrc.Instance.andWhere = "";
                        FrmSlctTrc.Instance.unionWhere = "";
                        // For HAct records on the input forms, the stored union query is copied,
                        // two quantity expressions in it are rewritten, and it is limited to the
                        // record's HID.
                        if(dataHost.Database.tName == AppStartup.HActTbl && TextExtensions.In(this.dataHost.OwnerFrm, InputForm.Current, InputForm2.Instance, InputMainForm.Instance, ASingForm.Instance)) {
                            // union条件再作成
                            if(TextExtensions.isNotNull(FrmSlctTrc.Instance.MainDh.UnionOrgStr)) {
                                FrmSlctTrc.Instance.UnionStr2 = FrmSlctTrc.Instance.MainDh.UnionOrgStr;
                                FrmSlctTrc.Instance.UnionStr2 = FrmSlctTrc.Instance.UnionStr2.Replace("(s.JITU0)-[TUVOL,KARIUVOL]", "KARIUVOL");
                                FrmSlctTrc.Instance.UnionStr2 = FrmSlctTrc.Instance.UnionStr2.Replace("(s.JITU0)>[TUVOL,KARIUVOL]", "KARIUVOL>0");
                                FrmSlctTrc.Instance.UnionStr2 = FrmSlctTrc.Instance.UnionStr2 + " and s.HID=" + dataHost.Database.HID;
                            }
                        }
                        if(dataHost.Database.FieldExist("CODE") && TextExtensions.isNotNull(dataHost.Database.Code)) {
                            FrmSlctTrc.Instance.andWhere = " s.CODE=" + AppStartup.LedgerDb.MojiIns(dataHost.Database.Code);
                            FrmSlctTrc.Instance.unionWhere = " s.CODE=" + AppStartup.LedgerDb.MojiIns(dataHost.Database.Code);
                        }
                        // With no code on the record, the receipt entry form falls back to the
                        // code of its sub record.
                        if(dataHost.Database.FieldExist("CODE") && TextExtensions.isNull(dataHost.Database.Code) && object.ReferenceEquals(this.FindForm(), ReceiptEntryForm.Instance) && ReceiptEntryForm.Instance.SubRActData.FieldExist("CODE") && TextExtensions.isNotNull(ReceiptEntryForm.Instance.SubRActData.Code)) {
                            FrmSlctTrc.Instance.andWhere = " s.CODE=" + AppStartup.LedgerDb.MojiIns(ReceiptEntryForm.Instance.SubRActData.Code);
                            FrmSlctTrc.Instance.unionWhere = " s.CODE=" + AppStartup.LedgerDb.MojiIns(ReceiptEntryForm.Instance.SubRActData.Code);
                        }
                        // Every carry-over search is also limited to rows with DORIREKIKO non-zero
                        // or DOSEIBAN 1, 2 or 4.
                        FrmSlctTrc.Instance.andWhere = AppStartup.LedgerDb.BetweenAnd(FrmSlctTrc.Instance.andWhere, " (s.DORIREKIKO<>0 or s.DOSEIBAN in(1,2,4) )");
                        FrmSlctTrc.Instance.unionWhere = AppStartup.LedgerDb.BetweenAnd(FrmSlctTrc.Instance.unionWhere, " (s.DORIREKIKO<>0 or s.DOSEIBAN in(1,2,4) )");
                        DataRowEditor tekogl_id = new DataRowEditor();
                        // For HAct rows on the input forms, or for ActInputForm with account class
                        // H, the allocation row with the same HID supplies the order number.
                        // Otherwise the host record does.
                        if(dataHost.Database.tName == AppStartup.HActTbl && (TextExtensions.In(this.dataHost.OwnerFrm, InputForm.Current, InputForm2.Instance, InputMainForm.Instance, ASingForm.Instance) || (object.ReferenceEquals(this.dataHost.OwnerFrm, ActInputForm.Instance) && dataHost.Database.AccountClass == "H"))) {
                            tekogl_id.GetSQL("Select * from " + AppStartup.HikiTbl + " where HID=" + Util.ConvS(dataHost.Database.HID));
                        } else {
                            tekogl_id = dataHost.Database;
                        }
                        if(dataHost.Database.FieldExist("DOSEIBAN") && (TextExtensions.In(dataHost.Database.DoSeiban, AppGlobals.fbs_SeibanSet)) && TextExtensions.isNotNull(tekogl_id.iPOrder)) {
                            FrmSlctTrc.Instance.andWhere = AppStartup.LedgerDb.BetweenAnd(FrmSlctTrc.Instance.andWhere, AppStartup.LedgerDb.MakePOrderEKStr(tekogl_id.iPOrder, tekogl_id.iEda, 0, "s"));
                            // The union filter is skipped only when the owner form is ActInputForm
                            // and the order row has a PICKKU in PickKoByPoSet.
                            if(this.OwnerForm == null || object.ReferenceEquals(this.OwnerForm, ActInputForm.Instance) == false || ( tekogl_id.FieldExist("PICKKU") && (TextExtensions.In(tekogl_id.PickKu, AppGlobals.PickKoByPoSet))) == false) {
                                FrmSlctTrc.Instance.unionWhere = AppStartup.LedgerDb.BetweenAnd(FrmSlctTrc.Instance.unionWhere, AppStartup.LedgerDb.MakePOrderEStr(tekogl_id.iPOrder, tekogl_id.iEda, "s"));
                            }
                        }
                        if(this.OwnerForm != null && object.ReferenceEquals(this.OwnerForm, ReceiptEntryForm.Instance)) {
                            // On the receipt entry form, a receipt with a non-zero DOSEIBAN
                            // narrows by the linked allocation's order. If there is no allocation
                            // row, it narrows by each linked purchase order, OR-ed together.
                            int dosb = AppStartup.LedgerDb.GetInt("select DOSEIBAN from " + AppStartup.ReceTbl + " where " + AppStartup.LedgerDb.MakeSOrderEStr(dataHost.Database.SOrder, dataHost.Database.SlipNumber, ""));
                            if((TextExtensions.NotIn(dosb, 0))) {
                                RHikTable HikiG = new RHikTable();
                                if(HikiG.GetSQL("select * from " + AppStartup.RHikTbl + " where " + AppStartup.LedgerDb.MakeSOrderEStr(dataHost.Database.SOrder, dataHost.Database.SlipNumber, ""))) {
                                    string neworder4 = AppStartup.LedgerDb.MakePOrderEKStr(HikiG.SOrder, HikiG.SlipNumber, 0, "s");
                                    string neworder7 = AppStartup.LedgerDb.MakePOrderEStr(HikiG.SOrder, HikiG.SlipNumber, "s");
                                    // ()がないとOrが解釈されない
                                    neworder4 = "(" + neworder4 + ")";
                                    neworder7 = "(" + neworder7 + ")";
                                    FrmSlctTrc.Instance.andWhere = AppStartup.LedgerDb.BetweenAnd(FrmSlctTrc.Instance.andWhere, neworder4);
                                    FrmSlctTrc.Instance.unionWhere = AppStartup.LedgerDb.BetweenAnd(FrmSlctTrc.Instance.unionWhere, neworder7);
                                } else {
                                    PurchaseLinkLedger sap2 = new PurchaseLinkLedger();
                                    if(sap2.GetSQL("select p.PORDER,p.PEDA from " + AppStartup.LnkPTbl + " p," + AppStartup.LnkSTbl + " s where " + AppStartup.LedgerDb.MakeSOrderEStr(dataHost.Database.SOrder, dataHost.Database.SlipNumber, "") + " and p.SEIBAN=s.SEIBAN and p.BEDA=s.BEDA")) {
                                        string sapo = "";
                                        string sapo3 = "";
                                        do {
                                            sapo = AppStartup.LedgerDb.BetweenOr(sapo, AppStartup.LedgerDb.MakePOrderEKStr(sap2.POrder, sap2.ProcessBranch, 0, "s"));
                                            sapo3 = AppStartup.LedgerDb.BetweenOr(sapo3, AppStartup.LedgerDb.MakePOrderEStr(sap2.POrder, sap2.ProcessBranch, "s"));
                                        }
                                        while(sap2.Next());
                                        sapo = "(" + sapo + ")";
                                        sapo3 = "(" + sapo3 + ")";
                                        FrmSlctTrc.Instance.andWhere = AppStartup.LedgerDb.BetweenAnd(FrmSlctTrc.Instance.andWhere, sapo);
                                        FrmSlctTrc.Instance.unionWhere = AppStartup.LedgerDb.BetweenAnd(FrmSlctTrc.Instance.unionWhere, sapo3);
                                    }
                                }
                            }
                        }
                        // 保管場所で絞り込む
                        if(dataHost.Database.FieldExist("HOKAN") && TextExtensions.isNotNull(dataHost.Database.Hokan) && dataHost.Database.tName != AppStartup.PActTbl) {
                            string sapb3 = dataHost.Database.Hokan;
                            // Pick types 2, 3, 12 and 13 take the storage place from GetHokan for
                            // the code and section instead of the record's HOKAN.
                            if(dataHost.Database.FieldExist("PICKKU") && (TextExtensions.In(dataHost.Database.PickKu, 2, 3, 12, 13))) {
                                sapb3 = AppStartup.LedgerDb.GetHokan(dataHost.Database.Code, dataHost.Database.Bumo);
                            }
                            FrmSlctTrc.Instance.HokanStr = " HOKAN=" + AppStartup.LedgerDb.MojiIns(sapb3) + " ";
                        }
                        // For RHik records, the MOTO field replaces the storage filter set above.
                        if(dataHost.Database.FieldExist("MOTO") && TextExtensions.isNotNull(dataHost.Database.Moto) && dataHost.Database.tName == AppStartup.RHikTbl) {
                            string sapb3 = dataHost.Database.Moto;
                            FrmSlctTrc.Instance.HokanStr = " HOKAN=" + AppStartup.LedgerDb.MojiIns(sapb3) + " ";
                        }
                        // HAct rows with DORIREKIKO 2 and a DOSEIBAN outside the seiban set search
                        // without the storage filter or the union part.
                        if((dataHost.Database.tName == AppStartup.HActTbl) && dataHost.Database.FieldExist("DORIREKIKO") && 2 == dataHost.Database.DoRirekiKo && dataHost.Database.FieldExist("DOSEIBAN")) {
                            if(TextExtensions.NotIn(dataHost.Database.DoSeiban, AppGlobals.fbs_SeibanSet)) {
                                FrmSlctTrc.Instance.HokanStr = "";
                                FrmSlctTrc.Instance.MainDh.UnionOrgStr = "";
                                FrmSlctTrc.Instance.unionWhere = "";
                            }
                        }
                        FrmSlctTrc.Instance.BringToFront();
                        FrmSlctTrc.Instance.LinkedEdt = this;
                        EditDbBtn0.Tag = FrmSlctTrc.Instance;
                    } else if(TextExtensions.In(_DataField, "SEIBAN")) {
                        // SEIBAN opens the batch lookup on the allocation tree form. It opens the
                        // project lookup on the project edit form or its listed seiban boxes, and
                        // the seiban search everywhere else.
                        if(dataHost != null && TextExtensions.In(this.dataHost.OwnerFrm, AllocationTreeForm.Instance)) {
                            FormUtil.FormShow(FrmMfct.FormType, null, "", AppStartup.FileLib.fcSMfct);
                            FrmMfct.Current.BringToFront();
                            FrmMfct.Current.LinkedEdt = this;
                            EditDbBtn0.Tag = FrmMfct.Current;
                        } else if(((dataHost != null && TextExtensions.In(this.dataHost.OwnerFrm, ProjectEditForm.Instance)) || (this.OwnerForm != null && (object.ReferenceEquals(this.OwnerForm, ProjectEditForm.Instance) && TextExtensions.In(this, ProjectEditForm.Instance.EditNewSeiban, ProjectEditForm.Instance.EditTeikSeiban, ProjectEditForm.Instance.EditTeikSeibanNew, ProjectEditForm.Instance.EdNewSeiban))))) {
                            FormUtil.FormShow(FrmProj.FormType, null, "", AppStartup.FileLib.fcSProj);
                            FrmProj.Instance.BringToFront();
                            FrmProj.Instance.LinkedEdt = this;
                            EditDbBtn0.Tag = FrmProj.Instance;
                        } else {
                            FormUtil.FormShow(FrmSei.FormType, null, "", AppStartup.FileLib.fcSSeib);
                            FrmSei.Current.BringToFront();
                            FrmSei.Current.LinkedEdt = this;
                            EditDbBtn0.Tag = FrmSei.Current;
                        }
                    } else if(TextExtensions.In(_DataField, "CODE") && (dataHost != null && (TextExtensions.In(this.dataHost.OwnerFrm, InputForm.Current, ASingForm.Instance, InputMainForm.Instance, InputForm2.Instance) && object.ReferenceEquals(dataHost, ((InputForm)this.OwnerForm).HActDh)))) {
                        FormUtil.FormShow(SItemForm.FormType, null, "", AppStartup.FileLib.fcSItem);
                        // 親自身は見せない
                        SItemForm.Instance.andWhere = " (DOSEIBAN=0 and " + AppStartup.LedgerDb.NotEqOrNull("h.CODE", AppStartup.LedgerDb.MojiIns(dataHost.Database.Code)) + ")";
                        SItemForm.Instance.BringToFront();
                        SItemForm.Instance.LinkedEdt = this;
                        EditDbBtn0.Tag = SItemForm.Instance;
                    } else if(TextExtensions.In(_DataField, "CODE") && (dataHost != null && (TextExtensions.In(this.dataHost.OwnerFrm, InputForm.Current, ASingForm.Instance, InputMainForm.Instance, InputForm2.Instance) && sender == null))) {
                        FormUtil.FormShow(CarryOverForm.FormType, null, "", AppStartup.FileLib.fcSSAct);
                        FrmSlctTrc.Instance.andWhere = "";
                        FrmSlctTrc.Instance.unionWhere = "";
                        FrmSlctTrc.Instance.andWhere = " s.CODE=" + AppStartup.LedgerDb.MojiIns(dataHost.Database.Code);
                        if(dataHost.Database.AccountClass == "D") {
                            FrmSlctTrc.Instance.andWhere = FrmSlctTrc.Instance.andWhere + " and s.AKUBU=" + AppStartup.LedgerDb.MojiIns("M") + " and s.KBAN=" + AppStartup.Ui.ConvS(dataHost.Database.BatchNumber);
                        }
                        FrmSlctTrc.Instance.MainDh.WhereOrgStr = "";
                        FrmSlctTrc.Instance.MainDh.UnionOrgStr = "";
                        FrmSlctTrc.Instance.unionWhere = "";
                        FrmSlctTrc.Instance.BringToFront();
                        FrmSlctTrc.Instance.LinkedEdt = this;
                        EditDbBtn0.Tag = FrmSlctTrc.Instance;
                    } else if(TextExtensions.In(_DataField, "CODE")) {
                        FormUtil.FormShow(SItemForm.FormType, null, "", AppStartup.FileLib.fcSItem);
                        // On the input forms, the item filter OR-joins one condition for each
                        // visible mode button. With no mode button visible, an empty condition
                        // goes to SetKakko.
                        if(dataHost != null && TextExtensions.In(this.dataHost.OwnerFrm, InputForm.Current, ASingForm.Instance, InputMainForm.Instance, InputForm2.Instance)) {
                            string tmpanswer = "";
                            if(((InputForm)this.dataHost.OwnerFrm).BtnHatu.Visible) {
                                tmpanswer = "(h.DOFUKUSUU<>5 and v.DESNAME like " + AppStartup.LedgerDb.MojiIns("SLIP%") + ")";
                            }
                            if(((InputForm)this.dataHost.OwnerFrm).BtnSagyou.Visible) {
                                tmpanswer = AppStartup.LedgerDb.BetweenOr(tmpanswer, "(h.DOFUKUSUU<>5 and v.DESNAME like " + AppStartup.LedgerDb.MojiIns("WORK%") + ")");
                            }
                            if(((InputForm)this.dataHost.OwnerFrm).BtnGai.Visible) {
                                tmpanswer = AppStartup.LedgerDb.BetweenOr(tmpanswer, "(h.DOFUKUSUU<>5 and v.DESNAME like " + AppStartup.LedgerDb.MojiIns("GAIC%") + ")");
                            }
                            if(((InputForm)this.dataHost.OwnerFrm).BtnShikyu.Visible) {
                                tmpanswer = AppStartup.LedgerDb.BetweenOr(tmpanswer, " h.DOFUKUSUU=5 ");
                            }
                            FrmItem.Instance.andWhere = AppStartup.LedgerDb.SetKakko(tmpanswer);
                        }
                        FrmItem.Instance.BringToFront();
                        FrmItem.Instance.LinkedEdt = this;
                        EditDbBtn0.Tag = FrmItem.Instance;
                    } else if(TextExtensions.In(_DataField, "PAYEECODE") && (dataHost != null && TextExtensions.In(this.dataHost.OwnerFrm, SectionForm.Instance, PaymentForm.Current, AccountsPayableForm.Instance))) {
                        FormUtil.FormShow(FrmZBq.FormType, null, "", AppStartup.FileLib.fcSPayM);
                        FrmZBq.Instance.BringToFront();
                        FrmZBq.Instance.LinkedEdt = this;
                        EditDbBtn0.Tag = FrmZBq.Instance;
                    } else if((TextExtensions.In(_DataField, "MOTO") && dataHost != null) && (object.ReferenceEquals(this.dataHost.OwnerFrm, JPickForm.Current))) {
                        FormUtil.FormShow(FrmBak.FormType, null, "", AppStartup.FileLib.fcSZaik);
                        if(this.dataHost.Database.FieldExist("CODE")) {
                            FrmBak.Instance.andWhere = " z.CODE=" + AppStartup.LedgerDb.MojiIns(this.dataHost.Database.Code);
                        }
                        FrmBak.Instance.BringToFront();
                        FrmBak.Instance.LinkedEdt = this;
                        EditDbBtn0.Tag = FrmBak.Instance;
                    } else if(this.dataHost != null && this.dataHost.SearchFieldListOfEfld.ContainsKey(_DataField)) {
                        // Host-declared search fields choose their lookup only by BtnType,
                        // regardless of the field name.
                        if(this.BtnType == 1) {
                            FormUtil.FormShow(SItemForm.FormType, null, "", AppStartup.FileLib.fcSItem);
                            SItemForm.Instance.BringToFront();
                            SItemForm.Instance.LinkedEdt = this;
                            EditDbBtn0.Tag = SItemForm.Instance;
                        } else if(this.BtnType == 2) {
                            FormUtil.FormShow(FrmSect.SectionFormType, null, "", AppStartup.FileLib.fcSSect);
                            FrmSect.Frm.BringToFront();
                            FrmSect.Frm.LinkedEdt = this;
                            EditDbBtn0.Tag = FrmSect.Frm;
                        } else if(this.BtnType == 3) {
                            FormUtil.FormShow(FrmCust.FormType, null, "", AppStartup.FileLib.fcSCust);
                            FrmCust.Instance.BringToFront();
                            FrmCust.Instance.LinkedEdt = this;
                            EditDbBtn0.Tag = FrmCust.Instance;
                        } else if(this.BtnType == 6) {
                            FormUtil.FormShow(FrmFTnk.FormType, null, "", AppStartup.FileLib.fcSTank);
                            FrmFTnk.Current.BringToFront();
                            FrmFTnk.Current.LinkedEdt = this;
                            EditDbBtn0.Tag = FrmFTnk.Current;
                        } else if(this.BtnType == 7) {
                            FormUtil.FormShow(FrmJika.FormType, null, "", AppStartup.FileLib.fcSJika);
                            FrmJika.Instance.BringToFront();
                            FrmJika.Instance.LinkedEdt = this;
                            EditDbBtn0.Tag = FrmJika.Instance;
                        } else if(this.BtnType == 8) {
                            FormUtil.FormShow(FrmCurr.FormType, null, "", AppStartup.FileLib.fcSCurr);
                            FrmCurr.Instance.BringToFront();
                            FrmCurr.Instance.LinkedEdt = this;
                            EditDbBtn0.Tag = FrmCurr.Instance;
                        } else if(this.BtnType == 9) {
                            FormUtil.FormShow(FrmBak.FormType, null, "", AppStartup.FileLib.fcSZaik);
                            FrmBak.Instance.BringToFront();
                            FrmBak.Instance.LinkedEdt = this;
                            EditDbBtn0.Tag = FrmBak.Instance;
                        } else if(this.BtnType == 10) {
                            FormUtil.FormShow(FrmWork.FormType, null, "", AppStartup.FileLib.fcSWork);
                            FrmWork.Instance.BringToFront();
                            FrmWork.Instance.LinkedEdt = this;
                            EditDbBtn0.Tag = FrmWork.Instance;
                        } else if(this.BtnType == 11) {
                            FormUtil.FormShow(FrmKout.FormType, null, "", AppStartup.FileLib.fcSKout);
                            FrmKout.Current.BringToFront();
                            FrmKout.Current.LinkedEdt = this;
                            EditDbBtn0.Tag = FrmKout.Current;
                        } else if(this.BtnType == 12) {
                            FormUtil.FormShow(FrmSnd.SlipTreeFormType, null, "", AppStartup.FileLib.fcSSlip);
                            FrmSnd.Frm.BringToFront();
                            FrmSnd.Frm.LinkedEdt = this;
                            EditDbBtn0.Tag = FrmSnd.Frm;
                        } else if(this.BtnType == 13) {
                            FormUtil.FormShow(FrmSlctTrc.FormType, null, "", AppStartup.FileLib.fcSSAct);
                            FrmSlctTrc.Instance.BringToFront();
                            FrmSlctTrc.Instance.LinkedEdt = this;
                            EditDbBtn0.Tag = FrmSlctTrc.Instance;
                        } else if(this.BtnType == 14) {
                            FormUtil.FormShow(FrmTorM.FormType, null, "", AppStartup.FileLib.fcSJExcept);
                            FrmTorM.Instance.BringToFront();
                            FrmTorM.Instance.LinkedEdt = this;
                            EditDbBtn0.Tag = FrmTorM.Instance;
                        } else if(this.BtnType == 15) {
                            FormUtil.FormShow(FrmMfct.FormType, null, "", AppStartup.FileLib.fcSMfct);
                            FrmMfct.Current.BringToFront();
                            FrmMfct.Current.LinkedEdt = this;
                            EditDbBtn0.Tag = FrmMfct.Current;
                        } else if(this.BtnType == 16) {
                            FormUtil.FormShow(FrmSei.FormType, null, "", AppStartup.FileLib.fcSSeib);
                            FrmSei.Current.BringToFront();
                            FrmSei.Current.LinkedEdt = this;
                            EditDbBtn0.Tag = FrmSei.Current;
                        } else if(this.BtnType == 17) {
                            FormUtil.FormShow(FrmProj.FormType, null, "", AppStartup.FileLib.fcSProj);
                            FrmProj.Instance.BringToFront();
                            FrmProj.Instance.LinkedEdt = this;
                            EditDbBtn0.Tag = FrmProj.Instance;
                        } else if(this.BtnType == 18) {
                            FormUtil.FormShow(FrmRece.FormType, null, "", AppStartup.FileLib.fcSRece);
                            FrmRece.Instance.BringToFront();
                            FrmRece.Instance.LinkedEdt = this;
                            EditDbBtn0.Tag = FrmRece.Instance;
                        } else if(this.BtnType == 19) {
                            FormUtil.FormShow(FrmBaik.FormType, null, "", AppStartup.FileLib.fcSBaik);
                            FrmBaik.Instance.BringToFront();
                            FrmBaik.Instance.LinkedEdt = this;
                            EditDbBtn0.Tag = FrmBaik.Instance;
                        } else if(this.BtnType == 20) {
                            FormUtil.FormShow(FrmBank.FormType, null, "", AppStartup.FileLib.fcSBank);
                            FrmBank.Instance.BringToFront();
                            FrmBank.Instance.LinkedEdt = this;
                            EditDbBtn0.Tag = FrmBank.Instance;
                        } else if(this.BtnType == 21) {
                            FormUtil.FormShow(FrmWMan.FormType, null, "", AppStartup.FileLib.fcSWMan);
                            FrmWMan.Instance.BringToFront();
                            FrmWMan.Instance.LinkedEdt = this;
                            EditDbBtn0.Tag = FrmWMan.Instance;
                        } else if(this.BtnType == 22) {
                            FormUtil.FormShow(FrmTeik.FormType, null, "", AppStartup.FileLib.fcSTeik);
                            FrmTeik.Current.BringToFront();
                            FrmTeik.Current.LinkedEdt = this;
                            EditDbBtn0.Tag = FrmTeik.Current;
                        } else if(this.BtnType == 23) {
                            FormUtil.FormShow(FrmInfo.FormType, null, "", AppStartup.FileLib.fcSInfo);
                            FrmInfo.Instance.BringToFront();
                            FrmInfo.Instance.LinkedEdt = this;
                            EditDbBtn0.Tag = FrmInfo.Instance;
                        } else if(this.BtnType == 24) {
                            FormUtil.FormShow(FrmVhcl.FormType, null, "", AppStartup.FileLib.fcSVhcl);
                            FrmVhcl.Instance.BringToFront();
                            FrmVhcl.Instance.LinkedEdt = this;
                            EditDbBtn0.Tag = FrmVhcl.Instance;
                        } else if(this.BtnType == 25) {
                            FormUtil.FormShow(FrmZBq.FormType, null, "", AppStartup.FileLib.fcSPayM);
                            FrmZBq.Instance.BringToFront();
                            FrmZBq.Instance.LinkedEdt = this;
                            EditDbBtn0.Tag = FrmZBq.Instance;
                        } else if(this.BtnType == 26) {
                            FormUtil.FormShow(FrmTogo.FormType, null, "", AppStartup.FileLib.fcSTogo);
                            FrmTogo.Instance.BringToFront();
                            FrmTogo.Instance.LinkedEdt = this;
                            EditDbBtn0.Tag = FrmTogo.Instance;
                        }
                    } else if(this.dataHost != null && this.dataHost.UserSearchFormFieldListOfEfld.ContainsKey(_DataField)) {
                        // A user-defined search form is created by name. CancelProc is called when
                        // the user has no right to it at all.
                        CurrencyForm frm1 = new CurrencyForm(this.dataHost.UserSearchFormFieldListOfEfld[_DataField].FrmName);
                        frm1.ThisFunc = AppStartup.FileLib.GetTFunc(frm1.FormName);
                        if(AppStartup.Sessions.MyKengen(frm1.ThisFunc) == TKengen.None) {
                            // 当該プログラムの権限が無い場合は処理を中止
                            AppStartup.Err.CancelProc(string.Format(TransMsg(46516), "[" + frm1.ThisFunc.Text + "]"));
                        }
                        frm1.Show();
                        frm1.BringToFront();
                        frm1.LinkedEdt = this;
                        EditDbBtn0.Tag = frm1;
                    }
                    // 検索画面に入力値を引き渡す
                    if(AppStartup.Network.SetEditValOnSearchFrm && this.EditDbBtn0.Tag != null && this.EditDbBtn0.Tag is SearchForm) {
                        SearchForm frm = (SearchForm)this.EditDbBtn0.Tag;
                        if(frm.LinkedEdt != null) {
                            frm.MainDh.EditVal.Text = "";
                            frm.MainDh.EditVal.Text = frm.LinkedEdt._StrVal;
                            if(frm.MainDh.SearchStrip.BtnV.Checked == false) {
                                FormUtil.Click(frm.MainDh.SearchStrip.BtnV, true);
                            }
                        }
                    }
                }
                return;
            } catch(DbOperationException ex) {
                // Database errors from the queries above are reported here, and the click ends.
                // Other exceptions propagate.
                AppStartup.Err.Show("", ex, 0);
            } finally {
                // Always releases the re-entry guard, including after the early returns.
                this.isSearching = false;
            }
        }

        /// <summary>
        /// Disposes the designer container's components, then the control itself.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if(disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup. The combo starts hidden so the text box is the default, and both boxes
        /// get KeyPress → On_KeyPress and KeyUp → On_cBx0_KeyDown. Under Mono the search button
        /// takes no tab stop, so Tab leaves the box at once.
        /// </summary>
        private void InitializeComponent() {
            this.captionLabel = new System.Windows.Forms.Label();
            this.EditDbCmb0 = new TComboBox();
            this.EditDbEdt0 = new TTextBox();
            this.EditDbBtn0 = new MacroButton2();
            this.SuspendLayout();
            // 
            // captionLabel
            // 
            this.captionLabel.AutoSize = true;
            this.captionLabel.BackColor = System.Drawing.SystemColors.Control;
            this.captionLabel.Location = new System.Drawing.Point(1, 5);
            this.captionLabel.Name = "lbl0";
            this.captionLabel.Size = new System.Drawing.Size(64, 12);
            this.captionLabel.TabIndex = 0;
            this.captionLabel.Text = "EditDBDum";
            // 
            // EditDbCmb0
            // 
            this.EditDbCmb0.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.EditDbCmb0.FormattingEnabled = true;
            this.EditDbCmb0.Location = new System.Drawing.Point(123, 1);
            this.EditDbCmb0.Name = "EditDbCmb0";
            this.EditDbCmb0.Size = new System.Drawing.Size(125, 20);
            this.EditDbCmb0.TabIndex = 1;
            this.EditDbCmb0.Visible = false;
            this.EditDbCmb0.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cBx0_KeyUp);
            this.EditDbCmb0.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.On_KeyPress);
            this.EditDbCmb0.KeyUp += new System.Windows.Forms.KeyEventHandler(this.On_cBx0_KeyDown);
            // 
            // EditDbEdt0
            // 
            this.EditDbEdt0.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.EditDbEdt0.Location = new System.Drawing.Point(123, 2);
            this.EditDbEdt0.Name = "EditDbEdt0";
            this.EditDbEdt0.Size = new System.Drawing.Size(125, 19);
            this.EditDbEdt0.TabIndex = 2;
            this.EditDbEdt0.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.On_KeyPress);
            this.EditDbEdt0.KeyUp += new System.Windows.Forms.KeyEventHandler(this.On_cBx0_KeyDown);
            // 
            // EditDbBtn0
            // 
            this.EditDbBtn0.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.EditDbBtn0.Dock = System.Windows.Forms.DockStyle.Right;
            this.EditDbBtn0.FlatAppearance.BorderSize = 0;
            this.EditDbBtn0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.EditDbBtn0.Font = new System.Drawing.Font("MS UI Gothic", 4F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EditDbBtn0.Image = null;
            this.EditDbBtn0.Location = new System.Drawing.Point(253, 0);
            this.EditDbBtn0.Name = "EditDbBtn0";
            this.EditDbBtn0.Size = new System.Drawing.Size(20, 21);
            this.EditDbBtn0.TabIndex = 3;
            this.EditDbBtn0.TabStop = Type.GetType("Mono.Runtime") == null; // under Mono the button shows no focus: Tab leaves the box (and validates it) at once
            this.EditDbBtn0.UseVisualStyleBackColor = false;
            this.EditDbBtn0.Visible = false;
            // 
            // EditDbControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.EditDbBtn0);
            this.Controls.Add(this.EditDbEdt0);
            this.Controls.Add(this.EditDbCmb0);
            this.Controls.Add(this.captionLabel);
            this.Name = "TEditDB";
            this.Size = new System.Drawing.Size(273, 21);
            this.Load += new System.EventHandler(this.EditDbControl_Load);
            this.Enter += new System.EventHandler(this.On_Enter);
            this.Leave += new System.EventHandler(this.TEditDB1_Leave);
            this.Validated += new System.EventHandler(this.On_Validated);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
