/*
 * A caption Label sits beside a TextComboEditor, and most editor properties are passed through to
 * that inner control. On Load, _StrVal is bound to the column named by _PropertyName. The
 * BindingSource comes from the network binding or from the host form's binder. Typed values are
 * checked by field type and range on Validating and on Enter. Enter, Up and Down move focus to the
 * sibling control whose TabIndex is one step away.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry {
   public partial class TextBoxWithLabel : UserControl
   {
      /// <summary>
      /// Caption x offset, passed to SetBx and used there for the Left and Upper label positions.
      /// </summary>
      public int Gap=0;
      AppUtilities Ld=AppStartup.Ui;  
      private string _Prop="";
      private bool FBackred=false;
      private string _DOCut="/";
      private string _HintMsg1;
      /// <summary>
      /// Read by the _PropertyName getter and by On_Load: when true, the getter paints the control
      /// red and On_Load returns before binding and tooltips.
      /// </summary>
      bool b_SgB => TextExtensions.Pos(_Prop,_DOCut,false)==0; //0이면 SSBinding DataSourcePropertyName . 즉 Real Data Ref가 정의 되어 있지 않으면 반드시 Import를 의심하고 주의
      [DefaultValue("/")]
      public string _PropertyName
      {
         set { _Prop=value; }
         // Reading the property has a side effect: it sets BackColor to red or restores it.
         // FBackred makes sure only a red set here is reset to transparent.
         get {
            if (b_SgB) {
               if (!FBackred) {
                  BackColor=Color.Red;
                  FBackred=true;
               }
            } else {
               if (BackColor==Color.Red&&FBackred) { BackColor=Color.Transparent; FBackred=false; }
            }
            return _Prop;
         }
      }

      private BindingSource bindingSource;
      public string _HintMsg    { get => _HintMsg1;   set => _HintMsg1 = value; }

      public TextBoxWithLabel()
      { InitializeComponent();
         // The inner edit and combo parts get the same key handlers, so Enter and the arrow keys
         // work whichever inner part has focus.
         EdtiEdCb0.EdCbEdt0.KeyPress+=On_KeyPress;
         EdtiEdCb0.EdCbCmb0.KeyPress+=On_KeyPress;
         EdtiEdCb0.EdCbEdt0.KeyUp+=On_KeyUp;
         EdtiEdCb0.EdCbCmb0.KeyUp+=On_KeyUp;
      }
      /// <summary>
      /// Binds only when no binding exists yet. The source is tried in order: the network binding
      /// if it contains the property name, then the host form's binder, chosen by form type. The
      /// binding formats values and writes back on every property change.
      /// </summary>
      public void Do_UseBinding()
      {
         if (DataBindings.Count==0) {
            if (AppStartup.Network.Contains(_PropertyName)) { bindingSource=AppStartup.NetworkBinding; } else if (FindForm() is DataEntryForm) { bindingSource=((DataEntryForm)FindForm()).SourceBinding; } else if (FindForm() is BaseDockForm) { bindingSource=((BaseDockForm)FindForm()).DataBinder; } else if (FindForm() is BaseDockForm2) { bindingSource=((BaseDockForm2)FindForm()).DataBinder; }; //폼의 Binding Source
            this.DataBindings.Add("_StrVal",bindingSource,_PropertyName,true,DataSourceUpdateMode.OnPropertyChanged);
         }
      }
      private void On_Load(object sender,EventArgs e)
      {
         if (DesignMode) {return;}   //디자인모드에서 통과. 컴파일된 exe에서 속성변경이나 격퍼넌씨 체인지등을 막기 위하여
         try {
            // A control that is already bound skips all remaining setup.
            if (this.DataBindings.Count>0) {return;}
            if (TextExtensions.isNull(_PropertyName)&&_UseSSBinding) { Ld.MsgS(MessageTranslator.TransMsg(29069)+"\r\nFormName="+FindForm().Name+" PearentName="+Parent.Name+" Name="+this.Name,null); return;}
            if (b_SgB) { return;}
            if (_UseSSBinding) { Do_UseBinding(); }
            // A single ToolTip is set on the wrapper, the caption and both inner parts, so
            // hovering over any of them shows the hint.
            if (TextExtensions.isNotNull(_HintMsg)) { ToolTip TTR0=new ToolTip(); TTR0.SetToolTip(this,_HintMsg); TTR0.SetToolTip(CaptionLabel,_HintMsg); TTR0.SetToolTip(EdtiEdCb0,_HintMsg); TTR0.SetToolTip(EdtiEdCb0.EdCbEdt0,_HintMsg); TTR0.SetToolTip(EdtiEdCb0.EdCbCmb0,_HintMsg); }
         } catch (Exception Err) { AppStartup.Err.Show(MessageTranslator.TransMsg(29070)+"\r\nFormName="+FindForm().Name+" PearentName="+Parent.Name+" Name="+this.Name+" PropertyName="+_PropertyName,Err); }
         // Reached only when no early return in the try block ran, so controls that were already
         // bound or flagged by b_SgB never track their width.
         if (this!=null) {
            SizeChanged+=On_SizeChanged;
         }
      }
      /// <summary>
      /// Acts only when the label is on the left. The first call records the caption space as width
      /// minus editor width; later calls keep that space and give the editor the rest. For example,
      /// a width of 246 with an editor of 123 records 123, and widening to 300 sets EditorWidth to
      /// 177.
      /// </summary>
      private void On_SizeChanged(object sender,EventArgs e) {
         if (_LblPos!=AppGlobals.EditLabelPos.Left) { return;}
         if (mEWi<=0) { mEWi=this.Width-EditorWidth; return; }
         EditorWidth=this.Width-mEWi;
      }
      public void SetCmb(DataGridViewComboBoxColumn dc)
      { EdtiEdCb0.SetCmb(dc);
      }
      public void SetEdt(DataGridViewColumn dc)
      { EdtiEdCb0.SetEdt(dc);
      }
      public void WritePos()  {   }
      public void ReadPos() {  }
      /// <summary>
      /// Cancelling keeps focus in this control until CheckVal passes.
      /// </summary>
      protected void On_Validating(object sender,CancelEventArgs e)
      { if (!CheckVal()) { e.Cancel=true; }
      }
      public string _Caption
      { get { return CaptionLabel.Text; }
         set { CaptionLabel.Text=value; }
      }
      [DefaultValue(0)]
      public AnchorStyles _TBx0AnchorStyle
      { get { return EdtiEdCb0.Anchor;}
         set { EdtiEdCb0.Anchor=value;}
      }
      decimal _Min0=0,_Max0=0,_DefNum0=0;
      public decimal MinValue
      { get {return _Min0; }
         set { _Min0=value;}
      }
      [DefaultValue(0)]
      public decimal MaxValue
      { get { return _Max0;}
         set { _Max0=value; }
      }
      public decimal _DefNum
      {
         get { return _DefNum0; }
         set { _DefNum0=value; }
      }
      AppGlobals.TFieldType _FTyp0;
      public AppGlobals.TFieldType _FieldType
      { get { return _FTyp0;}
         set { _FTyp0=value;}
      }
      int _RowCount0;
      public int _RowCount
      { get { return _RowCount0;}
         set { _RowCount0=value;}
      }
      /// <summary>
      /// Types not listed in any group, including ftNone, return an empty string.
      /// </summary>
      public string GetFieldTypeTag(AppGlobals.TFieldType ft)
      { string Res="";
         if (TextExtensions.In(ft,new object[] { AppGlobals.TFieldType.ftString,AppGlobals.TFieldType.ftDate,AppGlobals.TFieldType.ftDate99,AppGlobals.TFieldType.ftMemo,AppGlobals.TFieldType.ftBlob})) { Res="(Str)"; } else
         if (TextExtensions.In(ft,new object[] {AppGlobals.TFieldType.ftInteger,AppGlobals.TFieldType.ftAutoInc})) { Res="(Int)"; } else
         if (TextExtensions.In(ft,new object[] { AppGlobals.TFieldType.ftDouble,AppGlobals.TFieldType.ftDecimal,AppGlobals.TFieldType.ftFloat,AppGlobals.TFieldType.ftCurrency})) { Res="(Dcm)"; }
         return Res;
      }
      /// <summary>
      /// Moves the caption and docks the editor to the opposite side. Right places the caption at
      /// the editor width plus 6, and Lower places it at the editor height plus 2.
      /// </summary>
      public static void SetBx(Control Lbl,Control Bx,AppGlobals.EditLabelPos lPs,int gap)
      {
         if (lPs==AppGlobals.EditLabelPos.Left) { Lbl.Location=new Point(gap,3); Bx.Dock=DockStyle.Right; } else
         if (lPs==AppGlobals.EditLabelPos.Right) { Lbl.Location=new Point(Bx.Width+6,3); Bx.Dock=DockStyle.Left; } else
         if (lPs==AppGlobals.EditLabelPos.Upper) { Lbl.Location=new Point(gap,3); Bx.Dock=DockStyle.Bottom; } else
         if (lPs==AppGlobals.EditLabelPos.Lower) { Lbl.Location=new Point(gap,Bx.Height+2); Bx.Dock=DockStyle.Top; }
      }

      [Localizable(true)]
      public ImeMode _ImeMode
      {
         get { return EdtiEdCb0.ImeMode;} set { EdtiEdCb0.ImeMode=value;}
      }
      public string _StrVal
      { get { return EdtiEdCb0._StrVal;}
         set { EdtiEdCb0._StrVal=value;}
      }
      public string _TextVal
      { get { return EdtiEdCb0._TextVal;}
      }

      public void SetFocus()
      { EdtiEdCb0.SetFocus();
      }
      /// <summary>
      /// Focuses the editor first, then writes the value through _StrVal.
      /// </summary>
      public void SetStrVal(string str) { SetFocus();this._StrVal=str; }
      int mEWi=0;
      /// <summary>
      /// A value of 0, or one wider than the control, is clamped to the full width. Each set reruns
      /// SetBx so the docking follows _LblPos.
      /// </summary>
      public int EditorWidth
      { get { return EdtiEdCb0.Width; }
         set {
            if (value==0||value>Width) { value=Width; }
            EdtiEdCb0.Width=value;
            SetBx(CaptionLabel,EdtiEdCb0,_LblPos,Gap);
         }
      }
      AppGlobals.EditLabelPos lPsz;
      /// <summary>
      /// Setting the position lays out the caption and editor immediately.
      /// </summary>
      public AppGlobals.EditLabelPos _LblPos
      { get { return lPsz; }
         set {
            lPsz=value;
            SetBx(CaptionLabel,EdtiEdCb0,lPsz,Gap);
         }
      }
      [DefaultValue('\0')]
      public char PasswordChar
      {
         get { return EdtiEdCb0.PasswordChar; }
         set { EdtiEdCb0.PasswordChar=value; }
      }
      [DefaultValue(false)]
      public bool Multiline
      {
         get { return EdtiEdCb0.Multiline; }
         set { EdtiEdCb0.Multiline=value; }
      }
      [DefaultValue(false)]
      public bool ReadOnly
      {
         set { EdtiEdCb0.ReadOnly=value; }
      }
      [DefaultValue(true)]
      public bool WordWrap
      { get { return EdtiEdCb0.WordWrap; }
         set { EdtiEdCb0.WordWrap=value; }
      }
      [Localizable(true)]
      public ScrollBars ScrollBars
      { get { return EdtiEdCb0.ScrollBars; }
         set { EdtiEdCb0.ScrollBars=value; }
      }
      [Localizable(true)]
      public HorizontalAlignment TextAlign
      {
         get { return EdtiEdCb0.TextAlign; }
         set { EdtiEdCb0.TextAlign=value; }
      }

      [AmbientValue("")]
      [DispId(-512)]
      public Font LabelFont
      {
         get { return CaptionLabel.Font; }
         set { CaptionLabel.Font=value; }
      }
      [AmbientValue("")]
      [DispId(-512)]
      public Font EditorFont
      {
         get { return EdtiEdCb0.Font; }
         set { EdtiEdCb0.Font=value; }
      }
      [DispId(-513)]
      public Color LabelForeColor
      {
         get { return CaptionLabel.ForeColor; }
         set { CaptionLabel.ForeColor=value; }
      }
      [DispId(-513)]
      public Color TxBxForeColor
      {
         get { return EdtiEdCb0.ForeColor; }
         set { EdtiEdCb0.EdCbEdt0.ForeColor=value; EdtiEdCb0.EdCbCmb0.ForeColor=value; }
      }
      public Color TxBxBackColor
      {
         set { EdtiEdCb0.BackColor=value; }
      }

      string _StrVal0="";
      /// <summary>
      /// True copies a non-empty value into _StrVal0 and clears the editor. False puts the copy
      /// back only when one exists.
      /// </summary>
      public bool TextHidden
      {
         set {
            if (value)
            {
               if (TextExtensions.isNotNull(_StrVal)) { _StrVal0=_StrVal; } _StrVal="";
            } else { if (TextExtensions.isNotNull(_StrVal0)) { _StrVal=_StrVal0; } }
         }
      }
      bool bSSU=true;
      [DefaultValue(true)]
      public bool _UseSSBinding
      {
         // Returns false whenever there is no property name, whatever flag was stored.
         get {
            if (TextExtensions.isNull(_PropertyName)) { return false; } else {return bSSU;};
         }
         set { bSSU=value; }
      }
      /// <summary>
      /// ftNone skips every check. For ftDate99, a value ending in "99" is checked as a date after
      /// its leading part from TextExtensions.Substr is joined with "011". An empty decimal or
      /// integer field is filled with _DefNum, truncated for integers, so 3.7 becomes "3". That
      /// value is written back into the editor.
      /// </summary>
      public bool CheckVal()
      { bool Res=true; string Msg;
         if (_FieldType!=AppGlobals.TFieldType.ftNone)
         {
            Msg="";
            decimal pNum;
            pNum=0;
            if (_FieldType==AppGlobals.TFieldType.ftDate&&!Ld.IsDate(_StrVal)) { Msg=MessageTranslator.TransMsg(29071); } else // "Date형식이 잘못되었습니다.";
            if (_FieldType==AppGlobals.TFieldType.ftDate99 && !Ld.IsDate(_StrVal.EndsWith("99")?TextExtensions.Substr(_StrVal,0,6)+"011":_StrVal)) {
               Msg=MessageTranslator.TransMsg(29071); // "Date형식이 잘못되었습니다(99)."
            } else
            if (_FieldType==AppGlobals.TFieldType.ftDecimal)
            {
               if (TextExtensions.isNull(_StrVal)) { _StrVal=_DefNum.ToString(); }
               if (!Ld.IsDcm(_StrVal)) { Msg=MessageTranslator.TransMsg(29056); } // "Decimal형식이 잘못되었습니다.";
            } else if (_FieldType==AppGlobals.TFieldType.ftInteger) {
               if (TextExtensions.isNull(_StrVal)) { _StrVal=Math.Truncate(_DefNum).ToString(); }
               if (!Ld.IsInt(_StrVal)) { Msg+=MessageTranslator.TransMsg(29057); }// "Integer형식이 잘못되었습니다.";
            }
            // The range check runs only when the format is valid and a bound is non-zero, and a
            // MaxValue of 0 means no upper limit. For example, with Min 1 and Max 0, "5" passes
            // and "0" yields "1" followed by the too-small message.
            if (Msg==""&&(MinValue!=0||MaxValue!=0))
            {
               decimal.TryParse(_StrVal,out pNum);
               if (pNum<MinValue) { Msg=Msg+MinValue.ToString()+MessageTranslator.TransMsg(29058); } else // "보다 작습니다.";
               if (MaxValue!=0&&pNum>MaxValue) { Msg=Msg+MaxValue.ToString()+MessageTranslator.TransMsg(29059); }//"보다 큽니다.";
            }
            Res=Msg=="";
            // The message is shown before false is returned, so callers only need the result.
            if (!Res) { Ld.MsgS(Msg); }
         }
         return Res;
      }
      /// <summary>
      /// When Enter fails validation, focus goes back to this control. Every key is then raised
      /// through OnKeyDown to this control's own KeyDown subscribers.
      /// </summary>
      public void On_KeyDown(object sender,KeyEventArgs e) {
         if (e.KeyCode==Keys.Return) {
            if (!CheckVal()) {
               Focus();
            }
         }
         OnKeyDown(e);
      }
      /// <summary>
      /// Enter first moves focus to the next TabIndex, then passes this control to
      /// SharedState.Vocabulary.WriteMacro.
      /// </summary>
      private void On_KeyPress(object Sus,KeyPressEventArgs e) {
            if (e.KeyChar=='\r') {
            On_MoveFocus(this);
            SharedState.Vocabulary.WriteMacro(this,true);
         }
      }
      private void On_KeyUp(object Sus,KeyEventArgs e) { if (TextExtensions.In(e.KeyCode,new Keys[] { Keys.Down,Keys.Up })) { On_MoveFocus(this,e); } }
      /// <summary>
      /// Up targets TabIndex minus 1; any other call targets plus 1, so a control at index 4
      /// pressing Down looks for 5. Only a sibling TextBoxWithLabel or EditDbControl with exactly
      /// that index gets focus. With no match, or no parent, focus stays where it is.
      /// </summary>
      private void On_MoveFocus(object Spl,object e=null,bool bCr=false) { Control SP=((TextBoxWithLabel)Spl).Parent;
         if (SP!=null) { int tC;
            if (e is KeyEventArgs&&((KeyEventArgs)e).KeyCode==Keys.Up) { tC=((TextBoxWithLabel)Spl).TabIndex-1; } else  { tC=((TextBoxWithLabel)Spl).TabIndex+1; }
            foreach (object Spc in SP.Controls) {
               if (Spc is TextBoxWithLabel) {  if (((TextBoxWithLabel)Spc).TabIndex!=tC) continue; ((TextBoxWithLabel)Spc).SetFocus(); return; } else
               if (Spc is EditDbControl) { if (((EditDbControl)Spc).TabIndex==tC) { ((EditDbControl)Spc).SetFocus(); return; } }
            }
         }
      }
   }
}
