/*
 * Saves and restores a tool strip's item state per user: checked buttons, text box text and combo
 * box text and lists, plus the strip's TabIndex. The record is keyed by form name, parent name and
 * strip name. WritePos joins the item values into one semicolon-separated string in item order,
 * and ReadPos cuts that string back apart while walking the items in the same order, so both
 * methods must skip and consume the same items. Static helpers do the same for a BindingNavigator
 * and show or hide a strip's items from a toggle button. A click handler unchecks buttons that
 * share an AccessibleName.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
  public class StatefulToolStrip : ClickThroughToolStrip
  {
    /// <summary>
    /// Backing field for _AllUpOnClosing; while true, WritePos stores most check buttons as
    /// unchecked.
    /// </summary>
    bool FchangetabIndex = false;

    public bool _AllUpOnClosing
    {
      get { return FchangetabIndex; }
      set { FchangetabIndex = value; }
    }

    /// <summary>
    /// True when any visible item is not named exactly "BtnV"; an empty strip gives false.
    /// </summary>
    public bool Opened
    {
      get
      {
        foreach (ToolStripItem cnt in Items)
        {
          if (cnt.Visible && cnt.Name != "BtnV") { return true; }
        }
        return false;
      }
    }

    #region 位置の記録と読み出し

    public void WritePos(int NewJyokRenban = -1)
    {
      // Unnamed or empty strips are not stored.
      if (TextExtensions.isNull(Name)) { return; }
      if (Items.Count == 0) { return; }

      // The form name is the section, the parent name is the entry and the strip name is the key;
      // O is an extra string value, empty unless set below.
      string Req = FindForm().Name;
      string P = Parent.Name;
      string O = "";
      string N = Name;



      AppStartup.ClientDb.GetRc(Req, P, Name, AppGlobals.AttribType.prv);

      // A strip in PnlSibori is stored under its grandparent's name, which is the same entry
      // ReadPos computes, so both address one record.
      if (P == "PnlSibori") { P = Parent.Parent.Name; }
      // On multi-search panels a ConditionRow given a number gets a numbered key, e.g. Select0
      // with 3 becomes "Select0_3". O becomes the parent's Tag plus "_1" when Or is checked or
      // "_0" when And is checked; ReadPos looks for these suffixes.
      if ((P.EndsWith("_sp") || P == "PnlSeibanFukusuuSibori"))
      {
        if (this is ConditionRow)
        {
          if (NewJyokRenban != -1)
          {
            N = this.Name.ToString() + "_" + NewJyokRenban.ToString();
            O = Parent.Tag.ToString();
            if (((SiboriPanel)Parent).BtnOr.Checked)
            {
              O = O + "_1";
            }

            if (((SiboriPanel)Parent).BtnAnd.Checked)
            {
              O = O + "_0";
            }

          }
        }
      }


      //位置変更リクエストフラグ(常に変更する)
      string Items_s = "";

      foreach (ToolStripItem cnt in Items)
      {
        if (cnt is MacroButton)
        {
          MacroButton Ntr = (MacroButton)cnt;

          string chk;

          // && binds before ||, so a button is stored as "0" either when it is not CheckOnClick,
          // or when the flag is set and its name is not one of the three exempt ones.
          if (FchangetabIndex
            && (TextExtensions.Substr(Ntr.Name, 0, 4) != "BtnV"
                && Ntr.Name != "BtnKikannai"
                && Ntr.Name != "BtnTreeYuukTerm"
                )
            || (Ntr.CheckOnClick == false))
          {
            chk = "0";
          }
          else
          {
            chk = util.BoolToString(Ntr.Checked);
          }

          // Each value is prefixed with ';', so values a and b build ";a;b", and the leading
          // separator is removed below to give "a;b".
          Items_s = Items_s + ";" + chk;
        }

        else if (cnt is ValueEditBox)
        {
          ValueEditBox Nctb = (ValueEditBox)cnt;
          Items_s = Items_s + ";" + Nctb._Text;
        }
        else if (cnt is ToolStripTextBox)
        {
          ToolStripTextBox Nctb = (ToolStripTextBox)cnt;
          Items_s = Items_s + ";" + Nctb.Text;
        }
        else if (cnt is ToolStripComboBox && !TextExtensions.In(cnt.Name, "cBxForm", "cBxData"))
        {
          ToolStripComboBox Ncb = (ToolStripComboBox)cnt;
          // Except for ComboOpe and EditVal, the text is followed by each non-empty list entry,
          // e.g. text "A" with entries A and B gives "A,A,B".
          string sCBItems = Ncb.Text;
          if (Ncb.Name != "ComboOpe" && Ncb.Name != "EditVal")
          {
            foreach (string sI in Ncb.Items)
            {
              if (TextExtensions.isNotNull(sI))
              {
                sCBItems = sCBItems + "," + sI;
              }
            }
          }
          Items_s = Items_s + ";" + sCBItems;
        }
      }

      if (TextExtensions.isNotNull(Items_s))
      {
        Items_s = Items_s.Remove(0, 1);
      }

      // TabIndex is stored as the integer value; the joined item string is the text value.
      AppStartup.ClientDb.WriteCnt(AppGlobals.MyUserID,
                    Req
                  , P
                  , N
                  , O
                  , TabIndex
                  , 0
                  , Items_s
                  , AppGlobals.AttribType.prv);

    }

    /// <summary>
    /// Without a condition name this loads the strip's own record. With one, it queries for the
    /// numbered ConditionRow record saved under that name with either the Or or the And suffix. It
    /// then hands each item its segment in item order.
    /// </summary>
    public void ReadPos(string SelectedJyokenName = "")
    {
      if (DesignMode)
      { return; }

      if (this == null || TextExtensions.isNull(this.Name) || this.FindForm() == null)
      {
        return;
      }

      string SecNm = FindForm().Name;
      string P = Parent.Name;

      if (P == "PnlSibori")
      { P = Parent.Parent.Name; }

      // ClickThrough is refreshed from settings on every read.
      ClickThrough = settings.ClickThroughMode;

      TContRc Rc;
      Rc = new TContRc();

      if (TextExtensions.isNotNull(SelectedJyokenName))
      {
        //条件名が指定されたとき(テーブルメンテ)
        string sql = "select * from " + AppStartup.ContTbl
                      + " where USERID = " + AppStartup.LedgerDb.MojiIns(AppGlobals.MyUserID)
                      + " and ENTRY = " + AppStartup.LedgerDb.MojiIns(P.ToUpper())
                      + " and SECTION = " + AppStartup.LedgerDb.MojiIns(SecNm.ToUpper())
                      + " and CKEY like '" + Name.ToUpper() + "_%' "
                      + " and (STRVAL = " + AppStartup.LedgerDb.MojiIns(SelectedJyokenName + "_1")
                      + " or STRVAL = " + AppStartup.LedgerDb.MojiIns(SelectedJyokenName + "_0") + ")";

        ContData Nydu = new ContData();
        Nydu.GetSQL(sql);
        Rc = Nydu.All;
        // For Select0 the And/Or state comes back from StrVal: if the part CutStrEnd leaves in
        // sJikoJoken is "1", Or is checked, otherwise And.
        if (Name == "Select0")
        {
          string sJikoJoken = Rc.StrVal;
          util.CutStrEnd("_", ref sJikoJoken);
          if (sJikoJoken == "1")
          {
            ((SiboriPanel)(Parent)).BtnOr.Checked = true;
            ((SiboriPanel)(Parent)).BtnAnd.Checked = false;
          }
          else
          {
            ((SiboriPanel)(Parent)).BtnOr.Checked = false;
            ((SiboriPanel)(Parent)).BtnAnd.Checked = true;
          }
        }

      }
      else
      {
        //通常の位置再現処理
        Rc = AppStartup.ClientDb.GetRc(SecNm

                         , P
           , Name
           , AppGlobals.AttribType.prv);
      }

      // An empty saved string restores nothing, not even TabIndex; a zero IntVal keeps the current
      // TabIndex.
      if (Rc.TextVal == "") { return; }
      bool Ko = false;
      if (Rc.IntVal != 0) { this.TabIndex = Rc.IntVal; }
      for (int i = 0; i < Items.Count; i++)
      {
        // Outside develop mode DebBtn is skipped without consuming a segment.
        if (Items[i].Name == "DebBtn" && !settings.DevelopMode)
        {
          continue;
        }
        else if (Items[i] is MacroButton)
        {
          MacroButton itc = (MacroButton)Items[i];
          string N = util.CutStr(";", ref Rc.TextVal);
          // DaitaiBtnCheck overrides this button's saved state: 2 forces checked, 3 forces
          // unchecked, other values keep it. An empty segment leaves Checked as it is.
          if (itc.Name == "BitBtnHikiChange")
          {
            if (settings.DaitaiBtnCheck == 2) { N = "1"; }
            else if (settings.DaitaiBtnCheck == 3) { N = "0"; }
          }

          if (N != "")
          {
            itc.Checked = util.StringToBool(N);
          }
        }
        else if (Items[i] is ValueEditBox)
        {
          ValueEditBox Nctb = (ValueEditBox)Items[i];
          Nctb._Text = util.CutStr(";", ref Rc.TextVal);
        }
        else if (Items[i] is ToolStripTextBox)
        {
          // EditField's segment goes to _FieldText on a ConditionRow, or to the box when the strip
          // name has "_slct" at index 5 (e.g. "Field_slct"). On other strips it consumes nothing.
          if (Items[i].Name == "EditField")
          {
            if (this is ConditionRow)
            { ((ConditionRow)this)._FieldText = util.CutStr(";", ref Rc.TextVal); }
            else if (TextExtensions.Substr(this.Name, 5, 5) == "_slct")
            {
              CanOverflow = false;

              ToolStripTextBox Nctb = (ToolStripTextBox)Items[i];
              Nctb.Text = util.CutStr(";", ref Rc.TextVal);

              // A restored value is also passed to the DataHouseControl held in the box's Tag.
              if (Nctb.Tag is DataHouseControl
                  && TextExtensions.isNotNull(Nctb.Text)
              )
              {
                //保存された条件値を表示
                DataHouseControl JKI = (DataHouseControl)Nctb.Tag;
                JKI.EditVal.SetEdt(JKI, Nctb.Text);
              }

              CanOverflow = true;
            }
          }
          else
          {
            ToolStripTextBox Nctb = (ToolStripTextBox)Items[i];
            // Under DPnlSort plain text boxes are neither restored nor advanced past.
            if (P != "DPnlSort")
            {
              Nctb.Text = util.CutStr(";", ref Rc.TextVal);
            }


          }
        }
        else if (Items[i] is ToolStripComboBox && !TextExtensions.In(Items[i].Name, "cBxForm", "cBxData"))
        {
          ToolStripComboBox Ncb = (ToolStripComboBox)Items[i];
          string sSonN = util.CutStr(";", ref Rc.TextVal);
          // The first part of the segment becomes the text; the rest refills the list only when
          // the list is empty, skipping blanks and duplicates.
          Ncb.Text = util.CutStr(ref sSonN);
          if (Ncb.Name != "ComboOpe"
              && Ncb.Name != "EditVal"
              && Ncb.Items.Count == 0)
          {
            string sS = "";
            while (TextExtensions.isNotNull(sSonN))
            {
              sS = util.CutStr(ref sSonN);
              if (TextExtensions.isNotNull(sS) && !Ncb.Items.Contains(sS))
              {
                Ncb.Items.Add(sS);
              }
            }
          }
          else if (Ncb.Name == "ComboOpe" && Ncb.Text == AppGlobals.cNasiStr
                    && !Ncb.Items.Contains(AppGlobals.cNasiStr)
                    && Ncb.Items.Contains(AppGlobals.cPEQStr))
          {
            Ncb.Text = AppGlobals.cPEQStr;
          }
        }
      }
      #region BtnBetsu and Visible

      // Ko is set when any checked MacroButton's name starts with "BtnV".
      foreach (ToolStripItem cnt in Items)
      {
        if (cnt is MacroButton)
        {
          MacroButton Ntr = (MacroButton)cnt;
          if (Ntr.Name != "" && TextExtensions.Substr(Ntr.Name, 0, 4) == "BtnV" && Ntr.Checked == true)
          {
            Ko = true;
          }
        }
      }

      if (Ko)
      {
        // When Ko is set every item is shown; in BarTree an item whose Tag is a MacroButton shows
        // only if that button is checked.
        foreach (ToolStripItem cnt in Items)
        {
          if (Name == "BarTree" && cnt.Tag is MacroButton)
          {
            cnt.Visible = ((MacroButton)cnt.Tag).Checked;
          }
          else
          {
            cnt.Visible = true;
          }
        }

      }
      #endregion

      // On multi-search panels in normal mode, Select0 rebuilds the parent's CmbBxNm from every
      // saved SELECT0_ record ordered by STRVAL, adding the name part CutStrEnd returns when
      // non-empty, and Header clears the combo text.
      if (P.EndsWith("_sp") || P == "PnlSeibanFukusuuSibori")
      {
        if (TextExtensions.isNull(SelectedJyokenName))
        {
          //複数検索の登録一覧作成
          if (this is ConditionRow && Name == "Select0")
          {
            ((SiboriPanel)Parent).CmbBxNm.Items.Clear();
            ContData Nydu = new ContData();

            Nydu.GetSQL("Select * from " + AppStartup.ContTbl
                        + " where USERID = " + AppStartup.LedgerDb.MojiIns(AppGlobals.MyUserID)
                        + " and ENTRY = " + AppStartup.LedgerDb.MojiIns(P.ToUpper())
                        + " and SECTION =" + AppStartup.LedgerDb.MojiIns(SecNm.ToUpper())
                        + " and CKEY like 'SELECT0_%' " + "order by STRVAL ASC"
            );
            do
            {
              string sCKEY = Nydu.StrVal;
              string sN = "";
              sN = util.CutStrEnd("_", ref sCKEY);
              if (TextExtensions.isNotNull(sN))
              {
                ((SiboriPanel)Parent).CmbBxNm.Items.Add(sN);
              }
            } while (Nydu.Next());
          }
          if (this.Name == "Header")
          {
            (((SiboriPanel)Parent).CmbBxNm).Text = "";
          }
        }
      }
    }

    #region BindingNavigator
    /// <summary>
    /// Unlike ReadPos, TabIndex is restored even when zero. A text starting with "1" after trimming
    /// checks BtnVnv and shows every item; BtnVnv must be a MacroButton.
    /// </summary>
    public static void BindingNavigatorReadPos(BindingNavigator nv)
    {
      TContRc Rc = AppStartup.ClientDb.GetRc(nv.FindForm().Name
        , nv.Parent.Name
        , nv.Name
        , AppGlobals.AttribType.prv);
      if (Rc.TextVal == "") { return; }
      nv.TabIndex = Rc.IntVal;
      if (TextExtensions.Substr(Rc.TextVal.Trim(), 0, 1) == "1")
      {
        foreach (ToolStripItem cnt in nv.Items)
        {
          if (cnt.Name == "BtnVnv")
          {
            ((MacroButton)cnt).Checked = true;
          }
          cnt.Visible = true;
        }
      }
    }

    /// <summary>
    /// Stores "1" or "0" from BtnVnv's Checked; with no BtnVnv the text stays at TContRc's default.
    /// </summary>
    public static void BindingNavigatorWritePos(BindingNavigator nv)
    {
      TContRc R;
      R = new TContRc();
      //位置変更リクエストフラグ(常に変更する)
      foreach (ToolStripItem cnt in nv.Items)
      {
        if (cnt.Name == "BtnVnv")
        {
          if (((MacroButton)cnt).Checked)
          {
            R.TextVal = "1";
          }
          else
          {
            R.TextVal = "0";
          }
        }
      }
      R.UserID = AppGlobals.MyUserID;
      R.Section = nv.FindForm().Name;
      R.Entry = nv.Parent.Name;
      R.CKey = nv.Name;
      R.IntVal = nv.TabIndex;
      AppStartup.ClientDb.WriteCntRc(R, AppGlobals.AttribType.prv);
    }
    #endregion
    #endregion
    /// <summary>
    /// With Open set and BV already checked, nothing changes. A List&lt;ToolStripItem&gt; Tag flips
    /// all listed items to the opposite of the first one's Available. A lone BV flips its own
    /// Checked only while hidden. Otherwise every other item takes BV.Checked.
    /// </summary>
    public static void SetBtnsVisible(MacroButton BV, bool Open = false)
    {

      if (Open && BV.Checked)
      {
        return;
      }
      bool? Aches = null;
      ToolStrip Ts = BV.Owner;

      if (BV.Tag != null && BV.Tag is List<ToolStripItem>)
      {
        foreach (ToolStripItem cnt in (List<ToolStripItem>)BV.Tag)
        {
          if (Aches == null)
          {
            Aches = !cnt.Available;
          }
          cnt.Available = (bool)Aches;
        }
      }
      else if (Ts.Items.Count == 1)
      {
        if (BV.Visible)
        {
          Aches = BV.Checked;
        }
        else
        {
          Aches = !BV.Checked;
        }
      }
      else
      {
        foreach (ToolStripItem cnt in Ts.Items)
        {
          if (cnt != BV)
          {
            cnt.Available = BV.Checked;
            if (Ts.Name == "BarTree" && cnt.Tag is MacroButton)
            {//BindingMoveで外部から切り替えて非表示となった項目は開けないようにする
              // In BarTree an item also stays closed while its Tag button is unchecked.
              cnt.Available = (BV.Checked && ((MacroButton)cnt.Tag).Checked);
            }


            // The first other item's result becomes BV's new Checked, e.g. BV checked with a
            // BarTree item whose Tag button is unchecked ends with BV unchecked.
            if (Aches == null) { Aches = cnt.Available; }
          }

        }
      }
      // Mono's Available skips SetVisibleCore, so a hosted box (text, combo) stayed hidden with no
      // window of its own; its control follows its item here, as SetVisibleCore does on .NET.
      if (Type.GetType("Mono.Runtime") != null)
      {
        foreach (ToolStripItem cnt in Ts.Items)
        {
          if (cnt is ToolStripControlHost) { ((ToolStripControlHost)cnt).Control.Visible = cnt.Available; }
        }
      }
      // Aches stays null for an empty Tag list or no other items, leaving BV.Checked unchanged.
      if (Aches != null) { BV.Checked = (bool)Aches; }
    }

    /// <summary>
    /// A button that is Checked here and whose AccessibleName contains "NAUP" or "ao" is unchecked
    /// and nothing else happens. An unchecked button with an AccessibleName unchecks every other
    /// checked button with the same AccessibleName. Errors go to AppStartup.Err.
    /// </summary>
    void SBc_ItemClicked(Object sender, ToolStripItemClickedEventArgs e)
    {
      try
      {
        if(e.ClickedItem is MacroButton)
        {
          MacroButton N = (MacroButton)e.ClickedItem;
          if(N.Checked && TextExtensions.isNull(N.AccessibleName)==false && N.AccessibleName.Contains("NAUP"))
          {
            N.Checked = false;
            return;
          }
          if(N.Checked && TextExtensions.isNull(N.AccessibleName)==false && N.AccessibleName.Contains("ao"))
          {
            N.Checked = false;
            return;
          }

          if(N.Checked==false && TextExtensions.isNull(N.AccessibleName)==false)
          {
            foreach(ToolStripItem cnt in Items)
            {
              if(cnt is MacroButton && cnt!=N)
              {
                MacroButton Nc = (MacroButton)cnt;
                if(Nc.Checked==true && Nc.AccessibleName == N.AccessibleName)
                {
                  Nc.Checked = false;
                }
              }
            }
          }
        }
      }
      catch(Exception cz)
      {
        AppStartup.Err.Show("●",cz);
      }
    }
    #region 開閉ボタン領域
    /// <summary>
    /// Each insert goes before the current last two items, recomputed after every insert: [A,B,C]
    /// with both separators becomes [A,sep,cnt,sep,B,C]. With fewer than two items the index is
    /// negative and Insert throws. An unnamed item is named txt plus "Added"; a width of 0 keeps
    /// its size.
    /// </summary>
    public virtual void AddBtn(bool sprt1, ToolStripItem cnt, string txt, int w, bool sprt2)
    {
      if(DesignMode)
      {
        return;
      }
      int i;
      cnt.Text = txt;
      if(TextExtensions.isNull(cnt.Name))
      {
        cnt.Name = txt + "Added";
      }
      if(settings.SetPanelHeaderColor)
      {
        cnt.ForeColor = SystemColors.ActiveCaptionText;
      }
      if(w != 0)
      {
        Size wsize = cnt.Size;
        wsize.Width = w;
        cnt.Size = wsize;
      }

      if(sprt1)
      {
        i = Items.Count - 2;
        ToolStripSeparator sprt = new ToolStripSeparator();
        Items.Insert(i,sprt);
      }

      i = Items.Count - 2;
      Items.Insert(i,cnt);

      if(sprt2)
      {
        i = Items.Count - 2;
        ToolStripSeparator sprt = new ToolStripSeparator();
        Items.Insert(i,sprt);
      }
    }

    public virtual void DelBtn(ToolStripItem cnt)
    {
      Items.Remove(cnt);
    }
    public virtual void DelBtn(int i)
    {
      Items.RemoveAt(i);
    }

    /// <summary>
    /// Unchecks every MacroButton; other items are untouched.
    /// </summary>
    public void SetAllBtnOff()
    {
      foreach(ToolStripItem cnt in Items)
      {
        if(cnt is MacroButton)
        {
          ((MacroButton)cnt).Checked = false;
        }
      }
    }

    #endregion
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Disposes the designer container when disposing, then the base strip.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if(disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    private void InitializeComponent()
    {
      this.SuspendLayout();
      // 
      // StatefulToolStrip
      // 
      this.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.SBc_ItemClicked);
      this.ResumeLayout(false);

    }
    /// <summary>
    /// Field initializers run before the constructor body, so util and settings are set before any
    /// handler can fire.
    /// </summary>
    private AppUtilities util  = AppStartup.Ui;
    private AppSettings settings  = AppStartup.Network;

    /// <summary>
    /// InitializeComponent subscribes SBc_ItemClicked to ItemClicked.
    /// </summary>
    public StatefulToolStrip()
    {
      InitializeComponent();
    }
  }
}
