/*
 * A data-entry form that adds computed amount columns to the grid query and totals them when an
 * order is selected through BtnSeiban00 and CmbSeiban00. PrepareSQL builds the SGAKU, MGAKU and
 * AGAKU expressions and sets baseWhere. AfterGetData then appends per-Himoku subtotal rows and a
 * grand-total row with Himoku 999, fills the footer boxes and triggers On_CalcFields, which writes
 * MRITU and GVOL into the grid. A separate filter panel runs WriteCsvAll inside a transaction.
 * WriteCsvAll calls PrepareSQL with a null house so that baseWhere is current, queries each
 * matching order's tree and collects the rows in a hidden grid's table for OutPutFile.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using AlneNix;
using System.Data;
using System.Data.OracleClient;
using System.Data.Common;
using System.Collections;

namespace OrderEntry
{
  public class SeibanTotalForm : DataEntryForm
  {
    /// <summary>
    /// Running sums for one Himoku: sg of SubtotalAmount, mg of MiscAmount and ag of
    /// AdjustedAmount. Because it is a struct, callers copy it out of the SortedList, change the
    /// copy and store it back under the same key.
    /// </summary>
    public struct SubtotalAccumulator { public decimal sg, mg, ag; }
    public static SeibanTotalForm Instance;

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Panel PnlFooter;
    private OrderEntry.TTextBox EditMG;
    private OrderEntry.TTextBox EditSG;
    private OrderEntry.TTextBox EditAG;
    private System.Windows.Forms.Label label13;
    private System.Windows.Forms.Label label12;
    private System.Windows.Forms.Label label11;
    private OrderEntry.MacroMenuItem SeibanAllToolStripMenuItem;
    private OrderEntry.TransactionPanel PnlSeibanShibori;
    private System.Windows.Forms.Label label2;
    private OrderEntry.EditDbControl EdtEnd;
    private OrderEntry.EditDbControl EdtStart;
    private OrderEntry.LabeledComboBox CmbStatus;
    private OrderEntry.EditDbControl EdtBumo;
    private OrderEntry.EditDbControl EdtCode;
    private OrderEntry.OrderGrid ShukeiGrid;

    /// <summary>
    /// Joins a key and a level in TreeConcatLkey and splits them apart in TreeSplitLkey; for
    /// example, "A100" and level 3 give "A100:3".
    /// </summary>
    public string Separator = ":";
    /// <summary>
    /// Rewritten by every PrepareSQL call and reused by WriteCsvAll as the only condition besides
    /// the saiki join, so it always reflects the most recent PrepareSQL.
    /// </summary>
    private string baseWhere = "";

    /// <summary>
    /// The FrmCnt layout switches are set before InitializeComponent; afterwards FrmLib gets a
    /// SecondaryFormLib and Lib is pointed at that same instance.
    /// </summary>
    public SeibanTotalForm()
    {
      FrmCnt.UseMainMei = true;
      FrmCnt.UseSubDh = false;
      FrmCnt.UseTabCnt = false;
      FrmCnt.UseLeftPanel = false;
      FrmCnt.UseSubMei = false;
      FrmCnt.UseRightPanel = false;
      FrmCnt.UseTreeView = true;
      FrmCnt.UseBtnKousei = false;
      FrmCnt.UseSeibanHyouji = true;

      //この呼び出しは、Windows フォーム デザイナで必要です。
      InitializeComponent();
      FrmLib = new SecondaryFormLib();
      Lib = FrmLib;
    }
    /// <summary>
    /// The `new` modifier hides the base member, so code typed against the base class does not see
    /// this field; it reaches the instance only through Lib.
    /// </summary>
    public new SecondaryFormLib FrmLib;

    string TreeConcatLkey(string lkey, int hLevel)
    {
      return lkey + Separator + hLevel.ToString();
    }
    /// <summary>
    /// lkey receives what CutStr removes from LKey, and hLevelString gets whatever LKey holds
    /// afterwards; an empty or null remainder becomes "0".
    /// </summary>
    void TreeSplitLkey(string LKey, out string lkey, out string hLevelString)
    {
      lkey = UiMessages.CutStr(Separator, ref LKey, false);
      hLevelString = LKey;
      if ( hLevelString.isNull() )
        hLevelString = "0";
    }

    /// <summary>
    /// Adds the filter-panel menu item, wires the panel's two buttons to the export and close
    /// handlers, and drops two toolbar buttons from the order bar.
    /// </summary>
    public override void Each_Load(object sender, EventArgs e)
    {
      SeibanAllToolStripMenuItem.Text = MessageTranslator.TransMsg(42222);
      MenuDataKanri.DropDownItems.Add(SeibanAllToolStripMenuItem);
      PnlSeibanShibori.BtnDo.Click += new EventHandler(BtnDoSeiban_Click);
      PnlSeibanShibori.BtnCancel.Click += new EventHandler(BtnCancelSeiban_Click);
      BarSeibanHyouji.Items.Remove(BtnSOrder00);
      BarSeibanHyouji.Items.Remove(BtnPOrder00);

      // Copies each main grid column into ShukeiGrid, using the column name as DataPropertyName,
      // so that the table WriteCsvAll builds binds by the same names. A text-box column stays a
      // text-box column; every other type becomes a combo-box column.
      for ( int i = 0; i < MainDh.Grid.Columns.Count; i++ )
      {
        DataGridViewColumn org = MainDh.Grid.Columns[i];
        DataGridViewColumn col;
        if ( org is DataGridViewTextBoxColumn )
          col = new DataGridViewTextBoxColumn();
        else
          col = new DataGridViewComboBoxColumn();
        col.CellTemplate = org.CellTemplate;
        col.DefaultCellStyle = org.DefaultCellStyle;
        col.Name = org.Name;
        col.DataPropertyName = org.Name;
        col.HeaderText = org.Name;
        ShukeiGrid.Columns.Add(col);
      }

      PnlFooter.Parent = PnlFooter.Parent;
      // The custom footer takes the base Footer's height at the bottom of the form, and the base
      // Footer is hidden in its place.
      PnlFooter.Dock = DockStyle.Bottom;
      PnlFooter.Height = Footer.Height;
      Footer.Visible = false;
    }

    public override void Each_Shown(object sender, EventArgs e)
    {
      // The footer controls are repositioned only when CaleOpened is true.
      if ( !CaleOpened )
        return;
      setFooterBtnLocation();
    }

    public override void On_DebBtn_Click(object sender, EventArgs e)
    {
    }

    private void SeibanAllToolStripMenuItem_Click(object sender, EventArgs e)
    {
      PnlSeibanShibori.Switch();
    }


    /// <summary>
    /// Runs the whole export inside one transaction. Any exception goes to RBTransErr, and EndTrans
    /// is then never reached.
    /// </summary>
    private void BtnDoSeiban_Click(object sender, EventArgs e)
    {
      try
      {
        SqlHelper.BeginTrans(MessageTranslator.TransMsg(42223));
        WriteCsvAll();
        SqlHelper.EndTrans(MessageTranslator.TransMsg(42223));
      }
      catch ( Exception exc )
      {
        SqlHelper.RBTransErr(MessageTranslator.TransMsg(42202), exc);
      }
    }

    /// <summary>
    /// Keeps only the characters 0 to 9, so "12/34-5" becomes "12345" and null becomes "". The
    /// result is placed unquoted into the NDATE comparisons.
    /// </summary>
    static string DigitsOnly(string value)
    {
      StringBuilder sb = new StringBuilder();
      foreach ( char ch in value ?? "" )
        if ( ch >= '0' && ch <= '9' )
          sb.Append(ch);
      return sb.ToString();
    }

    public void WriteCsvAll()
    {
      string FromKeySiyou;
      string WhereKeySiyou;
      // Joins saiki in one of two ways. Rows with DOSEIBAN<>0 match on PORDER/PEDA against
      // koip/koed. Rows with DOSEIBAN=0 match on the parent keys and CODE, and also need HID equal
      // or g.MK = 'S'.
      FromKeySiyou = ",saiki ";
      WhereKeySiyou = "( "+ActiveDh.Betumei+"PORDER=saiki.koip and "+ActiveDh.Betumei+"PEDA=saiki.koed and "+ActiveDh.Betumei+"DOSEIBAN<>0)"
                + "or("+ActiveDh.Betumei+"DOSEIBAN=0 and "+ActiveDh.Betumei+"PORDER=saiki.oyapo and "+ActiveDh.Betumei+"PEDA=saiki.oyaed and "+ActiveDh.Betumei+"CODE=saiki.CODE"
                + " and ( "+ActiveDh.Betumei+" HID = saiki.HID or g.MK = "+SqlHelper.MojiIns("S")+" ))";

      string SelectStr, FromStr, WhereStr, UnionStr, OrderByStr;
      SelectStr = ActiveDh.SelectOrgStr;
      FromStr = ActiveDh.FromOrgStr;
      WhereStr = ActiveDh.WhereOrgStr;
      UnionStr = "";
      OrderByStr = ActiveDh.OrderByOrgStr;
      // With a null house, PrepareSQL skips base.PrepareSQL but still appends the amount columns
      // and sets baseWhere; the WhereStr it returns is then replaced on the next lines.
      PrepareSQL(null, ref SelectStr, ref FromStr, ref WhereStr, ref UnionStr, ref OrderByStr);
      FromStr = FromStr + FromKeySiyou;
      WhereStr = " where " + SqlHelper.BetweenAnd(UiMessages.Kakko(WhereKeySiyou), baseWhere);
      SelectStr = SelectStr.Insert(SelectStr.Length, " ,tree,saiki.lvl");
      // Inserts saiki.lvl directly after the "ORDER BY " text (9 characters) found in OrderByStr,
      // making level the leading sort key.
      int orderByIndex = OrderByStr.ToUpper().Pos("ORDER BY ");
      OrderByStr = OrderByStr.Insert(orderByIndex + 9, "saiki.lvl,");

      string message = MessageTranslator.TransMsg(42224);

      DataRowEditor kabo = new DataRowEditor(), bakabo = new DataRowEditor(), SakkuriTbl = new DataRowEditor();

      // Builds the order-table filter one condition at a time, joined by BetweenAnd. The status
      // combo picks HLEVEL 1, HLEVEL 3, or both when any other value is chosen.
      string where = "";
      if ( EdtStart._StrVal.isNotNull() )
        where = SqlHelper.BetweenAnd(where, "NDATE>=" + DigitsOnly(EdtStart._StrVal));
      if ( EdtEnd._StrVal.isNotNull() )
        where = SqlHelper.BetweenAnd(where, "NDATE<=" + DigitsOnly(EdtEnd._StrVal));
      if ( CmbStatus._StrVal == MessageTranslator.TransMsg(42225) )
        where = SqlHelper.BetweenAnd(where, "HLEVEL in (1)");
      else if ( CmbStatus._StrVal == MessageTranslator.TransMsg(33371) )
        where = SqlHelper.BetweenAnd(where, "HLEVEL in (3)");
      else
        where = SqlHelper.BetweenAnd(where, "HLEVEL in (1,3)");
      if ( EdtCode._StrVal.isNotNull() )
        where = SqlHelper.BetweenAnd(where, "CODE =" + SqlHelper.MojiIns(EdtCode._StrVal));
      if ( EdtBumo._StrVal.isNotNull() )
        where = SqlHelper.BetweenAnd(where, "BUMO =" + SqlHelper.MojiIns(EdtBumo._StrVal));

      if ( kabo.GetSQL(" select SEIBAN,BEDA from " + AppStartup.SeibTbl + SqlHelper.PlusWhere(where)) )
      {
        AppStartup.Counter.Start(message, SakkuriTbl.RecordCount);
        do
        {
          // Each SEIBAN/BEDA row from kabo produces a tree prefix, which is placed in front of
          // that order's select.
          string str = SqlHelper.MakeWithKuTreeSiyou(kabo.Seiban, kabo.BEda.ToString());

          string selectStr;
          selectStr = str + SelectStr.Insert(SelectStr.Length, " ,tree,saiki.lvl");
          if ( bakabo.GetSQL(selectStr + FromStr + WhereStr + OrderByStr) )
          {
            // __Shukei appends the subtotal and total rows to bakabo, so they are copied along
            // with the detail rows; First then rewinds bakabo for the copy loop.
            __Shukei(bakabo);
            bakabo.First();
            do
            {
              // On the first copy only, SakkuriTbl gets its columns from an empty "where 1=2"
              // query with the same select, matching bakabo's layout.
              if ( SakkuriTbl.Table.Columns.Count <= 0 )
                SakkuriTbl.GetSQL(selectStr + FromStr + " where 1=2 " + OrderByStr);
              // MRITU is MiscAmount / SubtotalAmount * 100; for example, 30 / 120 * 100 = 25. It
              // is left unset when the subtotal is zero.
              if ( bakabo.SubtotalAmount != 0 )
                bakabo.SetVal("MRITU", bakabo.MiscAmount / bakabo.SubtotalAmount * 100);
              SakkuriTbl.AddRow();
              SakkuriTbl.VMTime = bakabo.VMTime;
              SqlHelper.OrgDataToModiData(bakabo, SakkuriTbl,null,false);
            }
            while ( bakabo.Next() );
          }
        }
        while ( kabo.Next() );
        AppStartup.Counter.Stop();
      }

      ShukeiGrid.DataSource = SakkuriTbl.Table;
      for ( int i = 0; i < ShukeiGrid.Rows.Count; i++ )
      {
        // The row state is captured before MRITU and GVOL are written, so a row changed only by
        // these computed cells can be accepted back to unchanged.
        DataRowState bakabort = SakkuriTbl.Table.Rows[i].RowState;
        if ( SakkuriTbl.GetDcm("SGaku", i) != 0 )
          ShukeiGrid.SetGrid("MRITU", i, SakkuriTbl.GetDcm("MGaku", i) / SakkuriTbl.GetDcm("SGaku", i) * 100);
        else
          ShukeiGrid.SetGrid("MRITU", i,0);
        // GVOL is VOL plus FURYOUVOL; for example, 10 + 2 = 12.
        ShukeiGrid.SetGrid("GVOL", i, SakkuriTbl.GetDcm("VOL", i) + SakkuriTbl.GetDcm("FURYOUVOL", i));

        if ( bakabort.In(DataRowState.Unchanged)  //元が未変更
          && SakkuriTbl.Table.Rows[i].RowState.In(DataRowState.Modified) ) //かつ現在の状態が変更済み
          SakkuriTbl.Table.Rows[i].AcceptChanges();//変更前の状態は忘れる
      }
      OutPutFile(1, ShukeiGrid, null, SakkuriTbl);

    }

    /// <summary>
    /// Sums all rows and, per Himoku, the three amounts; the do-while runs its body once before
    /// Next is tested. Subtotal rows are appended in ascending Himoku order because SortedList is
    /// keyed. For example, rows (1, sg 100), (2, sg 50) and (1, sg 20) yield subtotals of 120 for
    /// Himoku 1 and 50 for Himoku 2, then a Himoku 999 row with 170.
    /// </summary>
    void __Shukei(DataRowEditor SakkuriTbl)
    {
      SortedList<int, SubtotalAccumulator> shukei = new SortedList<int, SubtotalAccumulator>();
      SubtotalAccumulator sal;
      decimal sg = 0, mg = 0, ag = 0;
      SakkuriTbl.First();
      do
      {
        sg += SakkuriTbl.SubtotalAmount;
        mg += SakkuriTbl.MiscAmount;
        ag += SakkuriTbl.AdjustedAmount;
        int himoku = SakkuriTbl.Himoku;
        if ( shukei.ContainsKey(himoku) )
        {
          sal = shukei[himoku];
          sal.sg += SakkuriTbl.SubtotalAmount;
          sal.mg += SakkuriTbl.MiscAmount;
          sal.ag += SakkuriTbl.AdjustedAmount;
          shukei[himoku] = sal;
        }
        else
        {
          // All three fields are overwritten here, so values left in sal from an earlier key never
          // leak into a new entry.
          sal.sg = SakkuriTbl.SubtotalAmount;
          sal.mg = SakkuriTbl.MiscAmount;
          sal.ag = SakkuriTbl.AdjustedAmount;
          shukei.Add(himoku, sal);
        }
      }
      while ( SakkuriTbl.Next() );

      foreach ( KeyValuePair<int, SubtotalAccumulator> p in shukei )
      {
        // Price, volume, tank and purchase columns are zeroed so subtotal rows carry only the
        // summed amounts.
        SakkuriTbl.AddRow();
        SakkuriTbl.Price = 0;
        SakkuriTbl.Volume2 = 0;
        SakkuriTbl.SetVal("GVOL", 0);
        SakkuriTbl.SurplusTank = 0;
        SakkuriTbl.APrice = 0;
        SakkuriTbl.KounyuuGaku = 0;
        SakkuriTbl.ATank = 0;
        SakkuriTbl.Seiban = MessageTranslator.TransMsg(33524);
        SakkuriTbl.Himoku = p.Key;
        SakkuriTbl.SubtotalAmount = p.Value.sg;
        SakkuriTbl.MiscAmount = p.Value.mg;
        SakkuriTbl.AdjustedAmount = p.Value.ag;
        if ( p.Value.sg != 0 )
          SakkuriTbl.SetVal("MRITU", p.Value.mg / p.Value.sg * 100);
      }
      SakkuriTbl.AddRow();
      SakkuriTbl.Price = 0;
      SakkuriTbl.Volume2 = 0;
      SakkuriTbl.SetVal("GVOL", 0);
      SakkuriTbl.SurplusTank = 0;
      SakkuriTbl.APrice = 0;
      SakkuriTbl.KounyuuGaku = 0;
      SakkuriTbl.ATank = 0;
      SakkuriTbl.Seiban = MessageTranslator.TransMsg(32370);
      SakkuriTbl.Himoku = 999;
      SakkuriTbl.SubtotalAmount = sg;
      SakkuriTbl.MiscAmount = mg;
      SakkuriTbl.AdjustedAmount = ag;
      if ( sg != 0 )
        SakkuriTbl.SetVal("MRITU", mg / sg * 100);
      // Marks the appended rows as unchanged so they are not treated as pending edits.
      SakkuriTbl.AcceptChanges();


    }

    private void BtnCancelSeiban_Click(object sender, EventArgs e)
    {
      CloseDPnl();
    }

    /// <summary>
    /// Same per-Himoku and grand-total aggregation as __Shukei, but over MainData and without
    /// zeroing the other columns. It also shows the three totals in the footer.
    /// </summary>
    public override void AfterGetData(DataHouseControl Dh)
    {
      SortedList<int, SubtotalAccumulator> shukei = new SortedList<int, SubtotalAccumulator>();
      SubtotalAccumulator sal;
      // Subtotals and footer totals are computed only when an order is selected and named and
      // the query returned rows. Otherwise the footer boxes are cleared.
      if(BtnSeiban00.Checked && CmbSeiban00.Text.isNotNull() && MainData.RecordCount > 0)
      {
        decimal sg = 0, mg = 0, ag = 0;
        MainData.First();
        do
        {
          sg += MainData.SubtotalAmount;
          mg += MainData.MiscAmount;
          ag += MainData.AdjustedAmount;
          int himoku = MainData.Himoku;
          if ( shukei.ContainsKey(himoku) )
          {
            sal = shukei[himoku];
            sal.sg += MainData.SubtotalAmount;
            sal.mg += MainData.MiscAmount;
            sal.ag += MainData.AdjustedAmount;
            shukei[himoku] = sal;
          }
          else
          {
            sal.sg = MainData.SubtotalAmount;
            sal.mg = MainData.MiscAmount;
            sal.ag = MainData.AdjustedAmount;
            shukei.Add(himoku, sal);
          }
        }
        while ( MainData.Next() );

        foreach ( KeyValuePair<int, SubtotalAccumulator> p in shukei )
        {
          MainData.AddRow();
          MainData.Seiban    = MessageTranslator.TransMsg(33524);
          MainData.Himoku    = p.Key;
          MainData.SubtotalAmount = p.Value.sg;
          MainData.MiscAmount     = p.Value.mg;
          MainData.AdjustedAmount = p.Value.ag;
          if ( p.Value.sg != 0 )
            MainData.SetVal("MRITU", p.Value.mg / p.Value.sg * 100);
        }
        MainData.AddRow();
        MainData.Seiban    = MessageTranslator.TransMsg(32370);
        MainData.Himoku    = 999;
        MainData.SubtotalAmount = sg;
        MainData.MiscAmount     = mg;
        MainData.AdjustedAmount = ag;
        if ( sg != 0 )
          MainData.SetVal("MRITU", mg / sg * 100);
        MainData.AcceptChanges();

        // Each total is converted to a double, passed through Gf45 and formatted with the pattern
        // built from PeriodHyoujiGaku.
        EditSG.Text = (UiMessages.FormatDbl(UiMessages.MakeFormat(SystemSettings.PeriodHyoujiGaku), UiMessages.Gf45(UiMessages.ConvD(sg.ToString()))));
        EditMG.Text = (UiMessages.FormatDbl(UiMessages.MakeFormat(SystemSettings.PeriodHyoujiGaku), UiMessages.Gf45(UiMessages.ConvD(mg.ToString()))));
        EditAG.Text = (UiMessages.FormatDbl(UiMessages.MakeFormat(SystemSettings.PeriodHyoujiGaku), UiMessages.Gf45(UiMessages.ConvD(ag.ToString()))));
        // Recomputes the calculated fields so MRITU and GVOL cover the rows just appended.
        ActiveDh.CallCalcFields(false);//フィールドの再取得
      }
      else
      {
        EditSG.Text = "";
        EditMG.Text = "";
        EditAG.Text = "";
      }
    }

    public override void On_CalcFields(OrderGrid g, int StartRow, int LastRow, DataRowEditor Db)
    {
      // The base calculation runs only when Db is present. MRITU and GVOL are written only for the
      // main grid, and only while an order is selected.
      if ( Db.isNotNull() )
        base.On_CalcFields(g, StartRow, LastRow, Db);
      if ( !BtnSeiban00.Checked || CmbSeiban00.Text.isNull() )
        return;
      if ( (object)g == MainDh.Grid )
      {
        // LastRow is exclusive: rows StartRow through LastRow-1 are processed.
        for ( int i = StartRow; i < LastRow; i++ )
        {
          // i is a grid row, while row is the matching data table row after sorting. Values are
          // read from row and written to the grid at i.
          int row = g.GetDtRowIndex(i);
          DataRowState orgState = Db.Table.Rows[row].RowState;
          if ( MainData.GetDcm("SGaku", row) != 0 )
          {
            g.SetGrid("MRITU", i, UiMessages.f45(MainData.GetDcm("MGaku", row) / MainData.GetDcm("SGaku", row) * 100, 0, 0));
            // The cell turns red when the ratio exceeds SeibanRedRitu; for example, a ratio of 25
            // against a limit of 20 turns red.
            if ( MainData.GetDcm("MGaku", row) / MainData.GetDcm("SGaku", row) * 100 > SystemSettings.SeibanRedRitu )
              g["MRITU", i].Style.BackColor = Color.Red;
          }
          else
            g.SetGrid("MRITU", i, 0);
          g.SetGrid("GVOL", i, MainData.GetDcm("VOL", row) + MainData.GetDcm("FURYOUVOL", row));

          if ( orgState.In(DataRowState.Unchanged)
            && Db.Table.Rows[row].RowState.In(DataRowState.Modified) )
            Db.Table.Rows[row].AcceptChanges();
        }
      }
    }

    /// <summary>
    /// With a null house, base.PrepareSQL is skipped and the amount columns are always added;
    /// otherwise they are added only while an order is selected. baseWhere is recomputed and
    /// appended on every call.
    /// </summary>
    public override void PrepareSQL(DataHouseControl Dh, ref string SelectStr, ref string FromStr, ref string WhereStr, ref string UnionStr, ref string OrderByStr)
    {
      if(Dh.isNotNull())
      {
        base.PrepareSQL(Dh, ref SelectStr, ref FromStr, ref WhereStr, ref UnionStr, ref OrderByStr);
      }
      if ( BtnSeiban00.Checked && CmbSeiban00.Text.isNotNull()
        || Dh.isNull() )
      {
        string kingaku_ACTA = "g.SACTAGAKU";
        string kingaku_SLIPS = "g.SLIPSGAKU";
        // When CostViewKoutei is off and KouteiType is 1, header rows (KBAN=0 with JCODE set) take
        // their amounts from the sum of child rows (KBAN<>0) with the same PORDER/PEDA. Their
        // time, tank and purchase columns become 0. Several replacements match the leading comma,
        // so only the select item is rewritten.
        if ( SystemSettings.CostViewKoutei == false && SystemSettings.KouteiType == 1 )
        {
          kingaku_ACTA = "(case when g.KBAN=0 and "+SqlHelper.IsNotNull("g.JCODE",false)+" then (select SUM(g2.SACTAGAKU) from "+AppStartup.GnkBTbl+" g2 where g2.PORDER=g.PORDER and g2.PEDA=g.PEDA and g2.KBAN<>0) else g.SACTAGAKU end)";
          kingaku_SLIPS = "(case when g.KBAN=0 and "+SqlHelper.IsNotNull("g.JCODE",false)+" then (select SUM(g2.SLIPSGAKU) from "+AppStartup.GnkBTbl+" g2 where g2.PORDER=g.PORDER and g2.PEDA=g.PEDA and g2.KBAN<>0) else g.SLIPSGAKU end)";
          string VMSTime =",(case when g.KBAN=0 and "+SqlHelper.IsNotNull("g.JCODE",false)+" then 0 else g.VMSTIME end) as VMSTIME";
          string VMTime = ",(case when g.KBAN=0 and "+SqlHelper.IsNotNull("g.JCODE",false)+" then 0 else g.VMTIME end) as VMTIME";
          string SKaMaxH =",(case when g.KBAN=0 and "+SqlHelper.IsNotNull("g.JCODE",false)+" then 0 else g.SKAKOUHI end) as SKAKOUHI";
          string AKaMaxH =",(case when g.KBAN=0 and "+SqlHelper.IsNotNull("g.JCODE",false)+" then 0 else g.AKAKOUHI end) as AKAKOUHI";
          string STank = "(case when g.KBAN=0 and "+SqlHelper.IsNotNull("g.JCODE",false)+" then 0 else g.STANK end)";
          string ATank = "(case when g.KBAN=0 and "+SqlHelper.IsNotNull("g.JCODE",false)+" then 0 else g.ATANK end)";
          string KnyGaku="(case when g.KBAN=0 and "+SqlHelper.IsNotNull("g.JCODE",false)+" then 0 else g.KOUNYUUGAKU end)";
          SelectStr=SelectStr.Replace(",g.VMSTIME",VMSTime);
          SelectStr=SelectStr.Replace(",g.VMTIME",VMTime);
          SelectStr=SelectStr.Replace(",g.SKAKOUHI",SKaMaxH);
          SelectStr=SelectStr.Replace(",g.AKAKOUHI",AKaMaxH);
          SelectStr=SelectStr.Replace("g.STANK",STank);
          SelectStr=SelectStr.Replace("g.ATANK",ATank);
          SelectStr=SelectStr.Replace("g.KOUNYUUGAKU",KnyGaku);
        }
        // Removes the zero placeholder columns so that the computed AGAKU, VOL, SGAKU and MGAKU
        // take their place.
        SelectStr=SelectStr.ReplaceUpLw(",0 as AGAKU,0 as VOL,0 as SGAKU,0 as MGAKU","");
        // SGAKU is vol/KVOL times the slips amount (negated when h.DOFUKUSUU=5), plus SHPRICE*vol,
        // and is 0 when STANK or vol is 0; for example, 10/20*400 + 5*10 = 250. MGAKU prorates the
        // actual amount by vol/JITU0 when vol < JITU; otherwise it adds the planned share for
        // vol-JITU to the full actual amount. AGAKU follows the MGAKU pattern but includes
        // FURYOUVOL. Each result is cast with the PeriodGaku decimal suffix.
        SelectStr=SelectStr + ",\r\ncast((" + SqlHelper.SQL.Case("", new List<string>() { "when g.STANK=0 or saiki.vol=0 then 0" }
          , "else (saiki.vol/g.KVOL*"+SqlHelper.SQL.Case("",new WhenThenPair("h.DOFUKUSUU =5","-"+kingaku_SLIPS),kingaku_SLIPS)+"  ) end"
          ) + "+g.SHPRICE*saiki.vol)" + SqlHelper.DecimalTypeSuffix(SystemSettings.PeriodGaku) +  " as SGAKU,"  + "\r\n cast(" +
          SqlHelper.SQL.Case("case ", "when saiki.vol<g.JITU then ("+SqlHelper.SQL.Case("",new List<string>() { "when g.ATANK=0 or saiki.vol=0 then 0" }
            ,"else (saiki.vol/g.JITU0*"+SqlHelper.SQL.Case("",new WhenThenPair("h.DOFUKUSUU =5","-"+kingaku_ACTA),kingaku_ACTA)  +") end"
            )+"+g.AHPRICE*saiki.vol)"
            , " else (("+SqlHelper.SQL.Case("",new List<string>() { "when g.STANK=0 or (saiki.vol-g.JITU)=0 then 0" }
            ,"else ((saiki.vol-g.JITU)/g.KVOL*"+SqlHelper.SQL.Case("",new WhenThenPair("h.DOFUKUSUU =5","-"+kingaku_SLIPS),kingaku_SLIPS)  +" ) end"
            )+")" +
          "+(g.SHPRICE*(saiki.vol-g.JITU))) + ("+SqlHelper.SQL.Case("",new List<string>() { "when g.ATANK=0 or g.JITU0=0 then 0" }
            ,"else ("+SqlHelper.SQL.Case("",new WhenThenPair("h.DOFUKUSUU =5","-"+kingaku_ACTA),kingaku_ACTA)  +") end"
            )+"+g.AHPRICE*g.JITU0) end"
            )
          + SqlHelper.DecimalTypeSuffix(SystemSettings.PeriodGaku) +  " as MGAKU," + "\r\n cast(" +
          SqlHelper.SQL.Case("case ", "when saiki.vol<g.JITU then ("+SqlHelper.SQL.Case("",new List<string>() { "when g.ATANK=0 or (saiki.vol+g.FURYOUVOL)=0 then 0" }
            ,"else ((saiki.vol+g.FURYOUVOL)/g.JITU0*"+SqlHelper.SQL.Case("",new WhenThenPair("h.DOFUKUSUU =5","-"+kingaku_ACTA),kingaku_ACTA)  +") end"
            )+"+g.AHPRICE*(saiki.vol+g.FURYOUVOL))"
            , " else ("+SqlHelper.SQL.Case("",new List<string>() { "when g.ATANK=0 or (g.JITU0+g.FURYOUVOL)=0 then 0" }
            ,"else ((g.JITU0+g.FURYOUVOL)/g.JITU0*"+SqlHelper.SQL.Case("",new WhenThenPair("h.DOFUKUSUU =5","-"+kingaku_ACTA),kingaku_ACTA)  +") end"
            )+"+g.AHPRICE*(g.JITU0+g.FURYOUVOL)) end"
            )
          + SqlHelper.DecimalTypeSuffix(SystemSettings.PeriodGaku) +  " as AGAKU,saiki.vol,saiki.lvl,saiki.kokeda as KEDA";

        // g.MK descending is added as the last sort key, or becomes the whole clause when there is
        // no ORDER BY.
        if(OrderByStr.ToUpper().IndexOf("ORDER BY ")>=0)
        {
          OrderByStr = OrderByStr + ",g.MK desc";
        }
        else
        {
          OrderByStr = "order by g.MK desc";
        }
      }
      // With CostViewKoutei on, rows with no JCODE or with a nonzero or null KBAN are kept;
      // otherwise only rows with KBAN 0 or null are kept.
      if ( SystemSettings.CostViewKoutei )
      {
        baseWhere = "(" + SqlHelper.IsNull("g.JCODE", false) + " or (g.KBAN<>0 or g.KBAN is NULL)) ";
      }
      else
      {
        baseWhere = "(g.KBAN=0 or g.KBAN is NULL)";
      }

      if ( WhereStr.isNull() )
      {
        WhereStr = " where " + baseWhere;
      }
      else
      {
        WhereStr = SqlHelper.BetweenAnd(WhereStr, baseWhere);
      }
    }
    private void SeibanTotalForm_SizeChanged(object sender, EventArgs e)
    {
      setFooterBtnLocation();
    }


    /// <summary>
    /// Lays out the footer controls from the panel's center in Controls order, leaving a 10 px gap
    /// between them. For example, with width 800 the first control sits at 400; if it is 30 wide,
    /// the next starts at 440.
    /// </summary>
    void setFooterBtnLocation()
    {
      int   baseX      = PnlFooter.Width / 2; // 中央から配置
      int lblSpace=10;
      foreach ( Control ctrl in PnlFooter.Controls )
      {
        ctrl.Left = baseX;
        baseX     = ctrl.Right + lblSpace;
      }
    }

    private void EdtDate_Validating(object sender, System.ComponentModel.CancelEventArgs e)
    {
      // Validating either box normalizes both date values.
      EdtStart._StrVal = UiMessages.SetDateFormat(EdtStart._StrVal);
      EdtEnd._StrVal = UiMessages.SetDateFormat(EdtEnd._StrVal);
    }

    /// <summary>
    /// Disposes the designer container's components before the base form is disposed.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if ( disposing ) if ( components != null ) components.Dispose();
      base.Dispose(disposing);
    }

    #region Windows フォーム デザイナで生成されたコード

    /// <summary>
    /// デザイナ サポートに必要なメソッドです。このメソッドの内容をコード エディタで
    /// 変更しないでください。
    /// </summary>
    private   void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
      this.PnlFooter = new System.Windows.Forms.Panel();
      this.label11 = new System.Windows.Forms.Label();
      this.EditSG = new OrderEntry.TTextBox();
      this.label12 = new System.Windows.Forms.Label();
      this.EditMG = new OrderEntry.TTextBox();
      this.label13 = new System.Windows.Forms.Label();
      this.EditAG = new OrderEntry.TTextBox();
      this.SeibanAllToolStripMenuItem = new OrderEntry.MacroMenuItem();
      this.PnlSeibanShibori = new OrderEntry.TransactionPanel();
      this.EdtBumo = new OrderEntry.EditDbControl();
      this.EdtCode = new OrderEntry.EditDbControl();
      this.CmbStatus = new OrderEntry.LabeledComboBox();
      this.EdtEnd = new OrderEntry.EditDbControl();
      this.EdtStart = new OrderEntry.EditDbControl();
      this.label2 = new System.Windows.Forms.Label();
      this.ShukeiGrid = new OrderEntry.OrderGrid(this.components);
      ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
      this.DPanelSQL.SuspendLayout();
      this.TabCntMain.SuspendLayout();
      this.TabMain.SuspendLayout();
      this.TabSub.SuspendLayout();
      this.DPnlTrans.SuspendLayout();
      this.BatchPanel.SuspendLayout();
      this.DPnlCale.SuspendLayout();
      this.SplitBase.SuspendLayout();
      this.DPnlSort.SuspendLayout();
      this.plSort.SuspendLayout();
      this.PnlFooter.SuspendLayout();
      this.PnlSeibanShibori.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.ShukeiGrid)).BeginInit();
      this.SuspendLayout();
      // 
      // DPanelSQL
      // 
      this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
      // 
      // PnlHeader
      // 
      this.PnlHeader.Size = new System.Drawing.Size(997, 38);
      // 
      // DPnlTrans
      // 
      this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
      this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
      // 
      // BatchPanel
      // 
      this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
      this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
      this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
      this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
      // 
      // DPnlCale
      // 
      this.DPnlCale.Controls.SetChildIndex(this.Calendar, 0);
      // 
      // DPnlSort
      // 
      this.DPnlSort.Location = new System.Drawing.Point(713, 311);
      this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);
      // 
      // PnlFooter
      // 
      this.PnlFooter.Controls.Add(this.label11);
      this.PnlFooter.Controls.Add(this.EditSG);
      this.PnlFooter.Controls.Add(this.label12);
      this.PnlFooter.Controls.Add(this.EditMG);
      this.PnlFooter.Controls.Add(this.label13);
      this.PnlFooter.Controls.Add(this.EditAG);
      this.PnlFooter.Location = new System.Drawing.Point(46, 141);
      this.PnlFooter.Name = "PnlFooter";
      this.PnlFooter.Size = new System.Drawing.Size(532, 39);
      this.PnlFooter.TabIndex = 41;
      // 
      // label11
      // 
      this.label11.AutoSize = true;
      this.label11.Location = new System.Drawing.Point(28, 3);
      this.label11.Name = "label11";
      this.label11.Size = new System.Drawing.Size(29, 12);
      this.label11.TabIndex = 2;
      this.label11.Text = MessageTranslator.TransMsg(15983);
      // 
      // EditSG
      // 
      this.EditSG.Location = new System.Drawing.Point(63, 0);
      this.EditSG.Name = "EditSG";
      this.EditSG.Size = new System.Drawing.Size(100, 19);
      this.EditSG.TabIndex = 0;
      this.EditSG.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // label12
      // 
      this.label12.AutoSize = true;
      this.label12.Location = new System.Drawing.Point(182, 3);
      this.label12.Name = "label12";
      this.label12.Size = new System.Drawing.Size(64, 12);
      this.label12.TabIndex = 3;
      this.label12.Text = MessageTranslator.TransMsg(33525);
      // 
      // EditMG
      // 
      this.EditMG.Location = new System.Drawing.Point(252, 0);
      this.EditMG.Name = "EditMG";
      this.EditMG.Size = new System.Drawing.Size(100, 19);
      this.EditMG.TabIndex = 1;
      this.EditMG.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // label13
      // 
      this.label13.AutoSize = true;
      this.label13.Location = new System.Drawing.Point(373, 3);
      this.label13.Name = "label13";
      this.label13.Size = new System.Drawing.Size(29, 12);
      this.label13.TabIndex = 4;
      this.label13.Text = MessageTranslator.TransMsg(2976);
      // 
      // EditAG
      // 
      this.EditAG.Location = new System.Drawing.Point(410, 0);
      this.EditAG.Name = "EditAG";
      this.EditAG.Size = new System.Drawing.Size(100, 19);
      this.EditAG.TabIndex = 5;
      this.EditAG.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // SeibanAllToolStripMenuItem
      // 
      this.SeibanAllToolStripMenuItem.Name = "SeibanAllToolStripMenuItem";
      this.SeibanAllToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
      this.SeibanAllToolStripMenuItem.Text = MessageTranslator.TransMsg(42222);
      this.SeibanAllToolStripMenuItem.Click += new System.EventHandler(this.SeibanAllToolStripMenuItem_Click);
      // 
      // PnlSeibanShibori
      // 
      this.PnlSeibanShibori._BtnCancelText = MessageTranslator.TransMsg(3770);
      this.PnlSeibanShibori._BtnDoText = MessageTranslator.TransMsg(26237);
      this.PnlSeibanShibori._CanClose = true;
      this.PnlSeibanShibori._DPnlStyle = AppGlobals.DPnlStyle.UseCancelBtn;
      this.PnlSeibanShibori._HeaderText = MessageTranslator.TransMsg(42222);
      this.PnlSeibanShibori.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.PnlSeibanShibori.Controls.Add(this.EdtBumo);
      this.PnlSeibanShibori.Controls.Add(this.EdtCode);
      this.PnlSeibanShibori.Controls.Add(this.CmbStatus);
      this.PnlSeibanShibori.Controls.Add(this.EdtEnd);
      this.PnlSeibanShibori.Controls.Add(this.EdtStart);
      this.PnlSeibanShibori.Controls.Add(this.label2);
      this.PnlSeibanShibori.Location = new System.Drawing.Point(504, 275);
      this.PnlSeibanShibori.MinimumSize = new System.Drawing.Size(100, 28);
      this.PnlSeibanShibori.Name = "PnlSeibanShibori";
      this.PnlSeibanShibori.OriginalHeight = 0;
      this.PnlSeibanShibori.Size = new System.Drawing.Size(359, 208);
      this.PnlSeibanShibori.TabIndex = 47;
      this.PnlSeibanShibori.Visible = false;
      // 
      // EdtBumo
      // 
      this.EdtBumo._BackColor = System.Drawing.Color.White;
      this.EdtBumo._BxLeft = 120;
      this.EdtBumo._Caption = MessageTranslator.TransMsg(1916);
      this.EdtBumo._DataField = "BUMO";
      this.EdtBumo._DspOrder = 0;
      this.EdtBumo._FieldType = AppGlobals.TFieldType.ftString;
      this.EdtBumo._ImeMode = ImeMode.NoControl;
      this.EdtBumo._LblPos = AppGlobals.EditLabelPos.Left;
      this.EdtBumo._Max = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.EdtBumo._MaxLen = 0;
      this.EdtBumo._Min = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.EdtBumo._OrgBxWidth = 89;
      this.EdtBumo._OrgReadOnly = false;
      this.EdtBumo._PullDownList = "";
      this.EdtBumo._ReadOnly = false;
      this.EdtBumo._RowCount = 0;
      this.EdtBumo._SearchBtnType = AppGlobals.SearchBtnType.SearcFrm;
      this.EdtBumo._StrVal = "";
      this.EdtBumo._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.EdtBumo._UseSearchBtn = true;
      this.EdtBumo.BackColor = System.Drawing.SystemColors.Control;
      this.EdtBumo.ImeMode = ImeMode.NoControl;
      this.EdtBumo.Location = new System.Drawing.Point(28, 103);
      this.EdtBumo.Name = "EdtBumo";
      this.EdtBumo.Size = new System.Drawing.Size(209, 20);
      this.EdtBumo.TabIndex = 9;
      // 
      // EdtCode
      // 
      this.EdtCode._BackColor = System.Drawing.Color.White;
      this.EdtCode._BxLeft = 120;
      this.EdtCode._Caption = MessageTranslator.TransMsg(1739);
      this.EdtCode._DataField = "CODE";
      this.EdtCode._DspOrder = 0;
      this.EdtCode._FieldType = AppGlobals.TFieldType.ftString;
      this.EdtCode._ImeMode = ImeMode.NoControl;
      this.EdtCode._LblPos = AppGlobals.EditLabelPos.Left;
      this.EdtCode._Max = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.EdtCode._MaxLen = 0;
      this.EdtCode._Min = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.EdtCode._OrgBxWidth = 89;
      this.EdtCode._OrgReadOnly = false;
      this.EdtCode._PullDownList = "";
      this.EdtCode._ReadOnly = false;
      this.EdtCode._RowCount = 0;
      this.EdtCode._SearchBtnType = AppGlobals.SearchBtnType.SearcFrm;
      this.EdtCode._StrVal = "";
      this.EdtCode._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.EdtCode._UseSearchBtn = true;
      this.EdtCode.BackColor = System.Drawing.SystemColors.Control;
      this.EdtCode.ImeMode = ImeMode.NoControl;
      this.EdtCode.Location = new System.Drawing.Point(28, 77);
      this.EdtCode.Name = "EdtCode";
      this.EdtCode.Size = new System.Drawing.Size(209, 20);
      this.EdtCode.TabIndex = 8;
      // 
      // CmbStatus
      // 
      this.CmbStatus.ComboWidth = 90;
      this.CmbStatus._Caption = MessageTranslator.TransMsg(9638);
      this.CmbStatus._FieldType = AppGlobals.TFieldType.ftString;
      this.CmbStatus._ImeMode = ImeMode.NoControl;
      this.CmbStatus._LblPos = AppGlobals.EditLabelPos.Left;
      this.CmbStatus.MaxValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.CmbStatus.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.CmbStatus._PropertyName = "";
      this.CmbStatus._PullDownList = MessageTranslator.TransMsg(42247);
      this.CmbStatus._StrVal = "";
      this.CmbStatus._UseSSBinding = false;
      this.CmbStatus.CmbBxFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.CmbStatus.CmbBxForeColor = System.Drawing.SystemColors.WindowText;
      this.CmbStatus.DataSource = null;
      this.CmbStatus.DropDownWidth = 150;
      this.CmbStatus.ImeMode = ImeMode.NoControl;
      this.CmbStatus.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.CmbStatus.LabelForeColor = System.Drawing.SystemColors.ControlText;
      this.CmbStatus.Location = new System.Drawing.Point(28, 129);
      this.CmbStatus.Name = "CmbStatus";
      this.CmbStatus.SelectedIndex = -1;
      this.CmbStatus.SelectedValue = null;
      this.CmbStatus.Size = new System.Drawing.Size(209, 20);
      this.CmbStatus.TabIndex = 7;
      // 
      // EdtEnd
      // 
      this.EdtEnd._BackColor = System.Drawing.Color.White;
      this.EdtEnd._BxLeft = 50;
      this.EdtEnd._Caption = "～";
      this.EdtEnd._DataField = null;
      this.EdtEnd._DspOrder = 0;
      this.EdtEnd._FieldType = AppGlobals.TFieldType.ftString;
      this.EdtEnd._ImeMode = ImeMode.NoControl;
      this.EdtEnd._LblPos = AppGlobals.EditLabelPos.Left;
      this.EdtEnd._Max = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.EdtEnd._MaxLen = 0;
      this.EdtEnd._Min = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.EdtEnd._OrgBxWidth = 76;
      this.EdtEnd._OrgReadOnly = false;
      this.EdtEnd._PullDownList = "";
      this.EdtEnd._ReadOnly = false;
      this.EdtEnd._RowCount = 0;
      this.EdtEnd._SearchBtnType = AppGlobals.SearchBtnType.Calendar;
      this.EdtEnd._StrVal = "";
      this.EdtEnd._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.EdtEnd._UseSearchBtn = true;
      this.EdtEnd.BackColor = System.Drawing.SystemColors.Control;
      this.EdtEnd.ImeMode = ImeMode.NoControl;
      this.EdtEnd.Location = new System.Drawing.Point(212, 155);
      this.EdtEnd.Name = "EdtEnd";
      this.EdtEnd.Size = new System.Drawing.Size(113, 20);
      this.EdtEnd.TabIndex = 6;
      this.EdtEnd.Validating += new System.ComponentModel.CancelEventHandler(this.EdtDate_Validating);
      // 
      // EdtStart
      // 
      this.EdtStart._BackColor = System.Drawing.Color.White;
      this.EdtStart._BxLeft = 130;
      this.EdtStart._Caption = MessageTranslator.TransMsg(42248);
      this.EdtStart._DataField = null;
      this.EdtStart._DspOrder = 0;
      this.EdtStart._FieldType = AppGlobals.TFieldType.ftString;
      this.EdtStart._ImeMode = ImeMode.NoControl;
      this.EdtStart._LblPos = AppGlobals.EditLabelPos.Left;
      this.EdtStart._Max = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.EdtStart._MaxLen = 0;
      this.EdtStart._Min = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.EdtStart._OrgBxWidth = 79;
      this.EdtStart._OrgReadOnly = false;
      this.EdtStart._PullDownList = "";
      this.EdtStart._ReadOnly = false;
      this.EdtStart._RowCount = 0;
      this.EdtStart._SearchBtnType = AppGlobals.SearchBtnType.Calendar;
      this.EdtStart._StrVal = "";
      this.EdtStart._TBx0AnchorStyle = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.EdtStart._UseSearchBtn = true;
      this.EdtStart.BackColor = System.Drawing.SystemColors.Control;
      this.EdtStart.ImeMode = ImeMode.NoControl;
      this.EdtStart.Location = new System.Drawing.Point(5, 155);
      this.EdtStart.Name = "EdtStart";
      this.EdtStart.Size = new System.Drawing.Size(203, 20);
      this.EdtStart.TabIndex = 5;
      this.EdtStart.Validating += new System.ComponentModel.CancelEventHandler(this.EdtDate_Validating);
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(58, 50);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(242, 12);
      this.label2.TabIndex = 1;
      this.label2.Text = MessageTranslator.TransMsg(42227);
      // 
      // ShukeiGrid
      // 
      this.ShukeiGrid.RowAKubu = "";
      this.ShukeiGrid.AllowUserToAddRows = false;
      this.ShukeiGrid.AllowUserToOrderColumns = true;
      this.ShukeiGrid.AllowUserToResizeRows = false;
      dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(209, 224, 237);
      this.ShukeiGrid.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
      this.ShukeiGrid.Code = "";
      this.ShukeiGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.ShukeiGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;
      this.ShukeiGrid.EnableHeadersVisualStyles = false;
      this.ShukeiGrid.FDate = "";
      this.ShukeiGrid.Hand = 0;
      this.ShukeiGrid.Location = new System.Drawing.Point(364, 228);
      this.ShukeiGrid.MultiSelect = false;
      this.ShukeiGrid.Name = "ShukeiGrid";
      this.ShukeiGrid.RowPEda = 0;
      this.ShukeiGrid.POrder = "";
      this.ShukeiGrid.RowRBan = 0;
      this.ShukeiGrid.RowHeadersWidth = 21;
      this.ShukeiGrid.RowTemplate.Height = 21;
      this.ShukeiGrid.Size = new System.Drawing.Size(59, 51);
      this.ShukeiGrid.TabIndex = 48;
      this.ShukeiGrid.Visible = false;
      // 
      // SeibanTotalForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
      this.ClientSize = new System.Drawing.Size(1295, 802);
      this.Controls.Add(this.ShukeiGrid);
      this.Controls.Add(this.PnlSeibanShibori);
      this.Controls.Add(this.PnlFooter);
      this.Name = "QGnkB";
      this.Text = "QGnkB";
      this.SizeChanged += new System.EventHandler(this.SeibanTotalForm_SizeChanged);
      this.Controls.SetChildIndex(this.PnlShadow00, 0);
      this.Controls.SetChildIndex(this.PnlFooter, 0);
      this.Controls.SetChildIndex(this.SplitBase, 0);
      this.Controls.SetChildIndex(this.PnlHeader, 0);
      this.Controls.SetChildIndex(this.DockPanelCondition, 0);
      this.Controls.SetChildIndex(this.DPanelSQL, 0);
      this.Controls.SetChildIndex(this.DPnlTrans, 0);
      this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
      this.Controls.SetChildIndex(this.BatchPanel, 0);
      this.Controls.SetChildIndex(this.DPnlCale, 0);
      this.Controls.SetChildIndex(this.DPnl10Key, 0);
      this.Controls.SetChildIndex(this.DPnlSort, 0);
      this.Controls.SetChildIndex(this.PnlSeibanShibori, 0);
      this.Controls.SetChildIndex(this.ShukeiGrid, 0);
      ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
      this.DPanelSQL.ResumeLayout(false);
      this.DPanelSQL.PerformLayout();
      this.TabCntMain.ResumeLayout(false);
      this.TabMain.ResumeLayout(false);
      this.TabSub.ResumeLayout(false);
      this.DPnlTrans.ResumeLayout(false);
      this.DPnlTrans.PerformLayout();
      this.BatchPanel.ResumeLayout(false);
      this.BatchPanel.PerformLayout();
      this.DPnlCale.ResumeLayout(false);
      this.DPnlCale.PerformLayout();
      this.SplitBase.ResumeLayout(false);
      this.DPnlSort.ResumeLayout(false);
      this.DPnlSort.PerformLayout();
      this.plSort.ResumeLayout(false);
      this.plSort.PerformLayout();
      this.PnlFooter.ResumeLayout(false);
      this.PnlFooter.PerformLayout();
      this.PnlSeibanShibori.ResumeLayout(false);
      this.PnlSeibanShibori.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.ShukeiGrid)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion
    /// <summary>
    /// 型の取得
    /// </summary>
    public static Type FormType = typeof(SeibanTotalForm);
  }
}
