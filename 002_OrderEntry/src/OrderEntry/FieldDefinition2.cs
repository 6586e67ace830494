/*
 * Holds a flat field-definition record and drives a dialog that lists every stock row sharing the
 * caller's CODE. FieldDefinition2 only stores its constructor arguments behind get/set properties.
 * For RevisionCheckForm, the caller must call SetGrid before the form is shown, because Shown and
 * the Do, Cancel and change buttons all read stockData and stockList. Grid row entry keeps
 * stockList's cursor on the selected row. Do reloads stockData from that row when its HOKAN
 * differs, optionally writes the HOKAN into the item table, and closes. Cancel cancels pending
 * edits on stockList and editData.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using AlneNix;
namespace OrderEntry{public class FieldDefinition2{private string caption;private string fieldName;private object defaultValue;private int tabOrder;private bool doDisp,readOnlyFlag;private float fontSize;private int imeMode,rowCount;private bool gridPullDown,labelUpper,halfSize;private System.Drawing.Color backColor,foreColor;private string dropDown;private int fieldType,buttonType,required;private string hint,userSql;private bool isReadOnly;private int width;public FieldDefinition2(string field,string capt,object defval,bool dodisp,bool ronly,int taborder,float fontsize,int rowcount,bool grdpulldown,
bool lblupper,bool halfsize,System.Drawing.Color bcolor,System.Drawing.Color fcolor,string dropdown,int fieldtype,int btntype,int required,string hint,string usersql,
bool isreadonly,int imemode,int width){Field=field;Caption=capt;DefVal=defval;DoDisp=dodisp;ROnly=ronly;TabOrder=taborder;FontSize=fontsize;RowCount=rowcount;
// Every argument goes through its property setter, and those setters only store the value, so
// nothing is checked or converted.
GrdPullDown=grdpulldown;LabelUpper=lblupper;HalfSize=halfsize;BColor=bcolor;FColor=fcolor;DropDown=dropdown;UserSQL=usersql;FieldType=fieldtype;IsReadOnly=isreadonly;IMEMode=imemode;Width=width;BtnType=btntype;Required=required;Hint=hint;}
/// <summary>
/// Each property here is a bare wrapper over its matching private field, so a null Caption, Field,
/// DefVal or string passes through unchanged.
/// </summary>
public string Caption{get{return this.caption;}set{this.caption=value;}}public string Field{get{return this.fieldName;}set{this.fieldName=value;}}public object DefVal{get{return this.defaultValue;}set{this.defaultValue=value;}}public int TabOrder{get{return this.tabOrder;}
set{this.tabOrder=value;}}public bool DoDisp{get{return this.doDisp;}set{this.doDisp=value;}}public bool ROnly{get{return this.readOnlyFlag;}set{this.readOnlyFlag=value;}}public float FontSize{get{return this.fontSize;}set{this.fontSize=value;}}public int 
IMEMode{get{return this.imeMode;}set{this.imeMode=value;}}public int RowCount{get{return this.rowCount;}set{this.rowCount=value;}}public bool GrdPullDown{get{return this.gridPullDown;}set{this.gridPullDown=value;}}public bool LabelUpper{get{return this.labelUpper;}
set{this.labelUpper=value;}}public bool HalfSize{get{return this.halfSize;}set{this.halfSize=value;}}public System.Drawing.Color BColor{get{return this.backColor;}set{this.backColor=value;}}public System.Drawing.Color FColor{get{return this.foreColor;}
set{this.foreColor=value;}}public string DropDown{get{return this.dropDown;}set{this.dropDown=value;}}public int FieldType{get{return this.fieldType;}set{this.fieldType=value;}}public int BtnType{get{return this.buttonType;}set{this.buttonType=value;}}public int Required{get{return 
this.required;}set{this.required=value;}}public string Hint{get{return this.hint;}set{this.hint=value;}}public string UserSQL{get{return this.userSql;}set{this.userSql=value;}}public bool IsReadOnly{get{return this.isReadOnly;}set{this.isReadOnly=value;}}
public int Width{get{return this.width;}set{this.width=value;}}}}
namespace OrderEntry{public class RevisionCheckForm:BaseDockForm{public static RevisionCheckForm Frm;private IContainer components;public TransactionPanel dPnlRevCheck;private System.Windows.Forms.BindingSource bindingSource=new System.Windows.Forms
.BindingSource();private AlneNix.StockEntity stockData,stockList=new AlneNix.StockEntity();private AlneNix.DataRowEditor editData;public bool Canceled;public string Revision="";MacroButton butCopyRev=new MacroButton();MacroButton
butRevCng=new MacroButton();System.Windows.Forms.ToolStripTextBox txtHokan=new System.Windows.Forms.ToolStripTextBox();System.Windows.Forms.Label lblRev;EnhancedGrid grid;BindingCheckBox cbxHaneiItemMaster;public RevisionCheckForm()
{InitializeComponent();grid.RowTemplate.Height=21;}public void EnvRevCheck_Load(object sender,System.EventArgs e){if(CloseFormWithErr)return;dPnlRevCheck.BtnCancel.Alignment=System.Windows.Forms.ToolStripItemAlignment.Right;butCopyRev.Text=AlneNix.MessageTranslator.TransMsg(32381);this.butRevCng.Text=AlneNix.MessageTranslator.TransMsg(16088);butCopyRev.ToolTipText=AlneNix.MessageTranslator.TransMsg(32382);this.butRevCng.ToolTipText=AlneNix.MessageTranslator.TransMsg(32383);dPnlRevCheck.BtnDo.ToolTipText=AlneNix.MessageTranslator.TransMsg(32384);dPnlRevCheck.BtnCancel.ToolTipText=AlneNix.MessageTranslator.TransMsg(22864);
// Insert needs the header to already hold at least seven items. Inserting in this order places the
// copy button, the change button and the text box side by side at positions 7 to 9.
dPnlRevCheck.Header.Items.Insert(7,butCopyRev);dPnlRevCheck.Header.Items.Insert(8,this.butRevCng);dPnlRevCheck.Header.Items.Insert(9,txtHokan);butCopyRev.Click+=butCopyRev_Click;this.butRevCng.Click+=ItemRevCnG_Click;
// Load runs once per form instance, so each handler is attached only once.
grid.RowEnter+=Grid_RowEnter;grid.RowLeave+=Grid_RowLeave;grid.EditingControlShowing+=grdItemMaster_EditingControlShowing;dPnlRevCheck.BtnDo.Click+=e_BtnDo_Click;dPnlRevCheck.BtnCancel.Click+=e_BtnCancel_Click;}
/// <summary>
/// The edit cell is forced read-only even though the grid uses EditOnKeystroke. The cast works
/// because setting ColumnCount in SetGrid creates text box columns.
/// </summary>
void grdItemMaster_EditingControlShowing(object sender,System.Windows.Forms.DataGridViewEditingControlShowingEventArgs e){((TextBoxBase)e.Control).ReadOnly=true;}void RevisionCheckForm_Shown(object sender,System.EventArgs e)
{if(CloseFormWithErr){base.Close();return;}stockList.First();
// The do-while tests the first row before calling Next. It selects the HOKAN column of the first
// row whose Hokan equals stockData's; if no row matches, no cell is chosen. Setting CurrentCell
// raises RowEnter, which moves stockList's cursor to that row.
do{if(stockList.Hokan==stockData.Hokan){grid.CurrentCell=grid[1,stockList.CurrentIndex];return;}}while(stockList.Next());}void Grid_RowEnter(object sender,System.Windows.Forms.DataGridViewCellEventArgs e){stockList.CurrentIndex=e.RowIndex;}void Grid_RowLeave(object sender,
System.Windows.Forms.DataGridViewCellEventArgs e){}void e_BtnCancel_Click(object sender,System.EventArgs e){Canceled=true;stockList.CancelEdit();editData.CancelEdit();base.Close();}void 
e_BtnDo_Click(object sender,System.EventArgs e){if(stockData.Hokan!=stockList.Hokan){if(!AppStartup.Ui.MsgDlg(AlneNix.MessageTranslator.TransMsg(32385)+"\r\n"+AlneNix.MessageTranslator.TransMsg(32386)+stockData.Hokan+AlneNix.MessageTranslator.TransMsg
(32387)+stockList.Hokan))return;stockData.GetSQL("select * from "+stockData.tName+" where CODE="+listHelper.MojiIns(stockList.Code)+" and HOKAN="+listHelper.MojiIns(stockList.Hokan));}if(cbxHaneiItemMaster.Checked){if(listHelper.GetDoFukusuu
(stockData.Code)!=0)AppStartup.Ui.MsgS(AlneNix.MessageTranslator.TransMsg(32388));AlneNix.AppStartup.LedgerDb.ExeSQL("update "+AlneNix.AppStartup.ItemTbl+" set HOKAN="+listHelper.MojiIns(stockList.Hokan)+" where CODE="+
listHelper.MojiIns(stockData.Code));}base.Close();}private void EnvRevCheck_FormClosing(object sender,System.Windows.Forms.FormClosingEventArgs e){}public void SetGrid(ref AlneNix.StockEntity zData,
ref AlneNix.DataRowEditor aData){stockData=zData;editData=aData;Revision=zData.Revision;lblRev.Text=AlneNix.MessageTranslator.TransMsg(16095);if(AlneNix.TextExtensions.isNull(Revision)){lblRev.Text=lblRev.Text+AlneNix.MessageTranslator.TransMsg(16096);}else
{lblRev.Text=lblRev.Text+Revision;}if(grid.ColumnCount==0){grid.ColumnCount=5;string headers=AlneNix.MessageTranslator.TransMsg(32389);string fields="CODE,HOKAN,REV,ZAIK,GENKA";string widths="200,100,80,90,100";for(int col=0;col<grid.ColumnCount;col++){grid.Columns[col].HeaderText=AlneNix.AppStartup.Ui.CutStr(ref headers);
// Both lists are passed by ref and read once per column, so each column takes the next
// comma-separated entry. For example, column 0 gets CODE at width 200 and column 1 gets HOKAN at
// width 100.
grid.Columns[col].DataPropertyName=AlneNix.AppStartup.Ui.CutStr(ref fields);grid.Columns[col].Width=AlneNix.AppStartup.Ui.CutInt(ref widths);grid.Columns[col].DefaultCellStyle.BackColor=AlneNix.AppGlobals.NoFixReadOnlyColor;}
// Columns and the grid binding are built only on the first SetGrid call; later calls just re-query
// stockList for the current CODE and rebind it. The change handler that follows rejects an empty
// text box first, then a value for which GetBumoName returns nothing.
grid.DataSource=bindingSource;}stockList.GetSQL("select * from "+zData.tName+" where CODE="+listHelper.MojiIns(stockData.Code));bindingSource.DataSource=stockList.Table;}void ItemRevCnG_Click(object sender,System.EventArgs e){if(AlneNix.TextExtensions.isNull
(txtHokan.Text)){AppStartup.Ui.MsgS(AlneNix.MessageTranslator.TransMsg(32390),null);return;}if(AlneNix.TextExtensions.isNull(listHelper.GetBumoName(txtHokan.Text))){AppStartup.Ui.MsgS(AlneNix.MessageTranslator.TransMsg(32391));return;}
// Genka is read before AddRow so that it comes from the row selected in the grid, not from the new
// row. The new row takes its CODE from stockData, its HOKAN from the text box and today's input
// date, and is then posted.
if(!AppStartup.Ui.MsgDlg(AlneNix.MessageTranslator.TransMsg(32392)))return;string genka=stockList.Genka;stockList.AddRow();stockList.Code=stockData.Code;stockList.Hokan=txtHokan.Text;stockList.Genka=genka;listHelper.SetTodayInputDate((AlneNix.DataRowEditor)stockList,false);stockList.Post();
// stockData is reloaded to the newly added CODE/HOKAN row, so a later Do compares against that
// HOKAN. The copy handler asks for confirmation and then copies the Revision captured in SetGrid
// into editData, skipping the copy when editData is null.
stockData.GetSQL("select * from "+stockData.tName+" where CODE="+listHelper.MojiIns(stockData.Code)+" and HOKAN="+listHelper.MojiIns(txtHokan.Text));}void butCopyRev_Click(object sender,System.EventArgs e){if(!AppStartup.Ui.MsgDlg(AlneNix.MessageTranslator.TransMsg
(32393)+"\r\n"+AlneNix.MessageTranslator.TransMsg(32394)+Revision)){return;}if(editData!=null)editData.Revision=Revision;}private void EnvRevCheck_FormClosed(object sender,System.Windows.Forms.FormClosedEventArgs e){base.Dispose();}
/// <summary>
/// InitializeComponent wraps its setup in BeginInit/SuspendLayout and EndInit/ResumeLayout so that
/// layout is applied once. It also wires the Load, Shown, FormClosing and FormClosed handlers. The
/// row height of 30 set here is replaced by 21 in the constructor, which runs after it.
/// </summary>
protected override void Dispose(bool disposing){if(disposing&&(components!=null)){components.Dispose();}base.Dispose(disposing);}private void InitializeComponent(){this.dPnlRevCheck=new TransactionPanel();this.lblRev=new System.Windows.Forms.Label();this.grid=new EnhancedGrid();this.cbxHaneiItemMaster=new BindingCheckBox();((System.ComponentModel.ISupportInitialize)this.DataBinder).
BeginInit();this.dPnlRevCheck.SuspendLayout();((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();this.SuspendLayout();this.dPnlRevCheck._BtnCancelText=AlneNix.MessageTranslator.TransMsg(3770);
this.dPnlRevCheck._BtnDoText=AlneNix.MessageTranslator.TransMsg(3852);this.dPnlRevCheck._CanClose=true;this.dPnlRevCheck._DPnlStyle=AlneNix.AppGlobals.DPnlStyle.UseCancelBtn;this.dPnlRevCheck._HeaderText=AlneNix.MessageTranslator.TransMsg
(32395);this.dPnlRevCheck.BorderStyle=System.Windows.Forms.BorderStyle.FixedSingle;this.dPnlRevCheck.Controls.Add(this.grid);this.dPnlRevCheck.Controls.Add(this.cbxHaneiItemMaster);this.dPnlRevCheck.Controls.Add
(this.lblRev);this.dPnlRevCheck.Location=new System.Drawing.Point(1,2);this.dPnlRevCheck.Name="dPnlRevCheck";this.dPnlRevCheck.Size=new System.Drawing.Size(560,309);this.dPnlRevCheck.TabIndex=0;
this.dPnlRevCheck.Visible=false;this.lblRev.AutoSize=true;this.lblRev.Location=new System.Drawing.Point(364,37);this.lblRev.Name="LblRev";this.lblRev.Size=new System.Drawing.Size(35,12);this.lblRev.TabIndex=3;
this.lblRev.Text="label1";this.grid.AllowUserToOrderColumns=true;this.grid.AllowUserToResizeRows=false;this.grid.Anchor=((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top|System.Windows.Forms.AnchorStyles.Bottom)
 | System.Windows.Forms.AnchorStyles.Left)|System.Windows.Forms.AnchorStyles.Right)));this.grid.ColumnHeadersHeightSizeMode=System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
this.grid.EditMode=System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;this.grid.EnableHeadersVisualStyles=false;this.grid.Location=new System.Drawing.Point(3,55);this.grid.MultiSelect=false;
this.grid.Name="Grid";this.grid.RowHeadersWidth=21;this.grid.RowTemplate.Height=30;this.grid.Size=new System.Drawing.Size(552,249);this.grid.TabIndex=1;this.cbxHaneiItemMaster.AutoSize=true;this.cbxHaneiItemMaster.Location=new System.Drawing.Point
(25,33);this.cbxHaneiItemMaster.Name="CBxHaneiItemMaster";this.cbxHaneiItemMaster.Size=new System.Drawing.Size(231,16);this.cbxHaneiItemMaster.TabIndex=2;this.cbxHaneiItemMaster.Text=AlneNix.MessageTranslator.TransMsg(16092);Hint.SetToolTip(this.cbxHaneiItemMaster,AlneNix.MessageTranslator.TransMsg(32396));
this.cbxHaneiItemMaster.UseVisualStyleBackColor=true;this.AutoScaleDimensions=new System.Drawing.SizeF(6F,12F);this.AutoScaleMode=System.Windows.Forms.AutoScaleMode.Font;this.ClientSize=new System.Drawing.Size
(561,314);this.Controls.Add(this.dPnlRevCheck);this.Name="EnvRevCheck";this.Text="EnvRevCheck";this.FormClosing+=new System.Windows.Forms.FormClosingEventHandler(this.EnvRevCheck_FormClosing);
this.FormClosed+=new System.Windows.Forms.FormClosedEventHandler(this.EnvRevCheck_FormClosed);this.Load+=new System.EventHandler(this.EnvRevCheck_Load);this.Shown+=new System.EventHandler
(this.RevisionCheckForm_Shown);((System.ComponentModel.ISupportInitialize)this.DataBinder).EndInit();this.dPnlRevCheck.ResumeLayout(false);this.dPnlRevCheck.PerformLayout();((System.ComponentModel.
ISupportInitialize)(this.grid)).EndInit();this.ResumeLayout(false);}public static System.Type FormType=typeof(RevisionCheckForm);}}
