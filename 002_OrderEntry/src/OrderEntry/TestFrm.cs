/*
 * A Windows Forms test bench derived from DataEntryForm, in which each button on a hidden panel
 * runs one self-contained experiment: input dialogs, error pooling and transaction rollback,
 * decimal arithmetic and timing loops, dictionary lookups, XML writing, printing, directory and
 * Windows identity queries, and grid filling. The constructor sets FrmCnt layout flags, lets
 * InitializeComponent build and wire the controls, then installs one DefaultComponent4 as both
 * FrmLib and Lib. Each_Load reveals the panel. Most handlers take their input from check boxes or
 * the DebEdit header text and report through Msg or message boxes. State carried between clicks
 * sits in a few fields: the seeded Random pair read by makeRc, the useTrans flag read by Action0
 * and Action3, the oList dictionary built by Dict_Make and probed by Dict_Speed, and the pRc and
 * AllRcList lists.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Xml;
using System.Windows.Forms;
using System.DirectoryServices;
using System.Security.Principal;
using AlneNix;
using System.IO;
using System.Text;
using System.Threading;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using BRABERIO.TxWebService;
namespace OrderEntry
{
  /// <summary>
  /// InitializeComponent reaches base-form panels through this (DPanelSQL, PnlHeader, BatchPanel,
  /// SplitBase and others), so those controls come from DataEntryForm; this class adds the test
  /// panel, its buttons and check boxes, and the handlers they call.
  /// </summary>
  public class TestFrm: DataEntryForm
  {
    /// <summary>
    /// The new modifier hides the base FrmLib with the concrete DefaultComponent4 type; the
    /// constructor stores the same instance in Lib, so base code and this form share one library
    /// object.
    /// </summary>
    public new DefaultComponent4 FrmLib;    //TFrmLibへのアクセスはこれを使って行う。Object_Formに自分のFrmLib型でアクセスできる。キャストの必要なし。 
    public static TestFrm Frm;
    public static System.Type FormType = typeof(TestFrm);
    /// <summary>
    /// Used in four roles: the modulus in makeRc (Bumo0 to Bumo99), the cube edge in
    /// UTFU_DH.makeary (100 x 100 x 100 = 1,000,000 decimals, about 16 MB per call), and the pass
    /// count in button23_Click and btnStreamReader_Click.
    /// </summary>
    const int cBMax = 100;
    /// <summary>
    /// button40_Click increments this before looping, so its messages carry the click number; a
    /// second click handled during that loop's DoEvents shows up under the next number.
    /// </summary>
    int clickCount = 0;

    private System.ComponentModel.IContainer components = null;
    private TransactionPanel dPnlTest;
    private MacroButton2 button1;
    private MacroButton2 button2;
    private BindingCheckBox checkBox1;
    private BindingCheckBox checkBox2;
    private MacroButton2 BtnErr1;
    private MacroButton2 BtnErr2;
    private MacroButton2 BtnErr3;
    private MacroButton2 BtnErr4;
    private MacroButton2 BtnErr5;
    private MacroButton2 BtnErr6;
    private MacroButton2 BtnErr7;
    private MacroButton2 BtnIQ;
    private MacroButton2 BtnIQ1;
    private MacroButton2 BtnIQRc;
    private MacroButton2 BtnSelect;
    private MacroButton2 BtnErr8;
    private MacroButton2 button3;
    private MacroButton2 btnLinQ;
    private TTextBox tBxMakefilter;
    private System.Windows.Forms.Label label9;
    private MacroButton2 btnIQLong;
    private MacroButton2 btnIQXCONT;
    private MacroButton2 button4;
    private MacroButton2 button7;
    private MacroButton2 btnDblDcm;
    private MacroButton2 button5;
    private MacroButton2 DecimalTest;
    private MacroButton2 SeikRcTest;
    private MacroButton2 BtnPrintDocument;
    private System.Drawing.Printing.PrintDocument pd;
    private MacroButton2 BtnTCntProp;
    private MacroButton2 btnOleDB;
    private MacroButton2 btnAdpUpdate;
    private MacroButton2 btnJoinDBardapter;
    private MacroButton2 button8;
    private MacroButton2 button9;
    private MacroButton2 button10;
    private BindingCheckBox cBxAbort;
    private BindingCheckBox cBxNoTrans;
    private MacroButton2 button11;
    private MacroButton2 button14;
    private MacroButton2 button13;
    private MacroButton2 button12;
    private MacroButton2 button15;
    private MacroButton2 button16;
    private MacroButton2 button17;
    private MacroButton2 button18;
    private MacroButton2 button19;
    private MacroButton2 button20;
    private MacroButton2 button21;
    private MacroButton2 button22;
    private MacroButton2 button23;
    private MacroButton2 button24;
    private MacroButton2 btnWebService;
    private MacroButton2 btnIppatu;
    private BindingCheckBox cBxBatta;
    private BindingCheckBox cBxTry0;
    private MacroButton2 btnIppatuNoTrans;
    private BindingCheckBox cBxKaience;
    private BindingCheckBox cBxSQLStr;
    private MacroButton2 btnBatch;
    private BindingCheckBox cBxUseMsgInFun;
    private MacroButton2 btnRenzoku;
    private BindingCheckBox cBxTry;
    private MacroButton2 BtnDelegate;
    private BindingCheckBox cBxUseMsgOut;
    private BindingCheckBox cBxUseMsgOutFun;
    private MacroButton2 btnFinally;
    private MacroButton2 btnLock;
    private MacroButton2 btnAllDataLock;
    private MacroButton2 button6;
    private MacroButton2 btnLsc;
    private MacroButton2 btnLsv;
    private MacroButton2 btnFMRP;
    private MacroButton2 button25;
    private MacroButton2 button26;
    private MacroButton2 button27;
    private MacroButton2 button28;
    private MacroButton2 button29;
    private MacroButton2 button31;
    private MacroButton2 button30;
    private System.Windows.Forms.ToolStrip TestStrip;
    private ValueEditBox toolECTabP1;
    private MacroButton2 button32;
    private MacroButton2 button33;
    private MacroButton2 button34;
    private MacroButton2 button35;
    private MacroButton2 button36;
    private MacroButton2 button37;
    private MacroButton2 button38;
    private MacroButton2 button39;
    private EnhancedGrid txg;
    private MacroButton2 BtnDelegateB;
    private MacroButton2 BtnDelegateA;
    private MacroButton2 BtnDelegateC;

    /// <summary>
    /// Fixed seeds 1 and 2 make makeRc yield the same code and bumo sequence after each form
    /// creation, so runs can be compared.
    /// </summary>
    private Random rndG = new Random(1);
    private Random rndK = new Random(2);
    /// <summary>
    /// Read by Action0 and Action3 to decide whether to call SqlHelper.CheckTrans; BtnErr1_Click
    /// and btnBatch_Click set it true and button12_Click sets it false before calling them.
    /// </summary>
    private bool useTrans = true;
    /// <summary>
    /// Keys are upper-cased strings added by SetObjFunc; each value starts as a one-item list.
    /// Dict_Make clears and refills it, and Dict_Speed only reads it.
    /// </summary>
    private Dictionary<object, List<FuncItem>> oList = new Dictionary<object, List<FuncItem>>();
    /// <summary>
    /// Target key count for Dict_Make; replaced by the number typed in DebEdit when that text
    /// converts, and otherwise left at its previous value.
    /// </summary>
    private int cBMaxDict = 50000;
    /// <summary>
    /// Exclusive upper bound for the random keys, so at most 100,000 distinct keys exist; Dict_Make
    /// also stops on this count, which keeps its loop finite when cBMaxDict is set higher.
    /// </summary>
    private int cBMaxRandom = 100000;
    /// <summary>
    /// button39_Click appends two entries per click and never clears the list, while the grid loop
    /// reads indexes 0 and 1.
    /// </summary>
    private List<src> pRc = new List<src>();

    public TestFrm()
    {

      // The FrmCnt flags are assigned before InitializeComponent, so they are already in place
      // when the controls are built and when later base-form code reads them.
      FrmCnt.UseMainMei = true;     //メインメニュー使うかどうか
      FrmCnt.UseSubDh = false;      //右パネル使うかどうか
      FrmCnt.UseTabCnt = false;     //タブコントロール使うかどうか
      FrmCnt.UseLeftPanel = false;  //左パネル使うかどうか
      FrmCnt.UseSubMei = false;      //サブメニュー使うかどうか
      FrmCnt.UseRightPanel = true;      //右パネル使うかどうか

      InitializeComponent();

      // One instance serves both the typed FrmLib field and the base Lib property.
      FrmLib = new DefaultComponent4();
      Lib = FrmLib;

    }


    public override void Each_Load(Object sender, EventArgs e)
    {
      // InitializeComponent creates dPnlTest with Visible = false, so this is where the test panel
      // appears; BringToFront puts it above the base panels it overlaps.
      dPnlTest.Visible = true;
      dPnlTest.BringToFront();

      // button35 is wired to button36_Click, so the hint describes that handler's ExecuteNonQuery
      // scenario rather than button35_Click.
      SetHint(this.button35, "<ExecuteNonQuery Error> Saigen Test");

      // txg is docked to the bottom of dPnlTest; raising it keeps it above any buttons that
      // overlap its area.
      txg.BringToFront();

    }

    /// <summary>
    /// Drives the shared progress counter for 10,000 steps, updating both message lines on each
    /// step and reporting the elapsed time as a TimeSpan.
    /// </summary>
    private void btnCounter_Click(object sender, EventArgs e)
    {
      const int cTime = 10000;

      AlneNix.AppStartup.Counter.Start("カウンターテスト", cTime, "", true);
      DateTime vTime0 = DateTime.Now;

      for (int i = 0; i < cTime; i++)
      {
        AppStartup.Counter.Count();
        // Checking Canceled after Count lets the user stop the run; the break still falls through
        // to Stop, so the counter is closed on both the cancel and the normal path.
        if (AppStartup.Counter.Canceled)
        {
          Msg("キャンセルされました。"); break;
        }
        AppStartup.Counter.CMsg("CMsg1========" + i.ToString());
        AppStartup.Counter.CMsg2("CMsg2****************" + i.ToString(), false);
      }
      AppStartup.Counter.Stop();

      TimeSpan vTime9 = DateTime.Now - vTime0;
      Msg(vTime9.ToString());


    }


    /// <summary>
    /// Reads the active data house's current row into an item record and a head record, then walks
    /// forward with a do-while. The body runs before Next is tested, so the current row is printed
    /// again first. With three rows and the cursor on the first, the loop prints rows 1, 2 and 3
    /// and stops when Next returns false; vIdx caps the walk at 10 rows.
    /// </summary>
    private void btnGetCurrent_Click(object sender, EventArgs e)
    {
      TItemRc vIRc = new TItemRc();
      ActiveDh.GetCurrentRc(vIRc);
      Msg(vIRc.Code);

      THeadRc vHRc = new THeadRc();
      ActiveDh.GetCurrentRc(vHRc);
      Msg(vHRc.Name);

      int vIdx = 0;
      do
      {
        vIdx++;
        ActiveDh.GetCurrentRc(vIRc);
        Msg(vIRc.Code);
      }
      while (vIdx < 10 && ActiveDh.Database.Next());
    }

    /// <summary>
    /// Called by the base form while it builds SQL; rewrites the [DATE] placeholder in the WHERE
    /// text. If the placeholder is absent, Replace leaves WhereStr unchanged.
    /// </summary>
    public override void PrepareSQL(DataHouseControl Dh, ref string SelectStr, ref string FromStr, ref string WhereStr, ref string UnionStr, ref string OrderByStr)
    {
      //SQLCheckイベントハンドラ......
      if (checkBox2.Checked)
      {
        WhereStr = WhereStr.Replace("[DATE]", " i.BUNR like '%1%' ");
      }
      else
      {
        // The 1=1 tautology keeps the WHERE clause well formed when the filter is off, so the
        // surrounding conditions need no rework.
        WhereStr = WhereStr.Replace("[DATE]", " 1=1 ");
      }
    }

    /// <summary>
    /// Passes five items as groups of four arguments (title, message, default, type): text, radio
    /// group, text, and two check boxes. Results come back in item order, so vRRc[1] is the radio
    /// group and vRRc[3] is the first check box; the fifth result is not shown.
    /// </summary>
    private void BtnIQ_Click(object sender, EventArgs e)
    {
      TResultRc[] vRRc;
      DialogButton vResult = UiMessages.InputQuery("InputQueryのテスト", "ヘッダーです。",
            new DialogButton[] { DialogButton.OK, DialogButton.Cancel, DialogButton.Yes },
            "タイトル1", "message1", "デフォルト", TIQType.Txt,
            "タイトル2", "ラジオグループタイトル,me,sa,ggg,e2", "2", TIQType.RBtn,
                    "", "タイトル省略した", "def", TIQType.Txt,
            "タイトル4", "message4", "1", TIQType.Cbx,
            "タイトル5", "message5", "1", TIQType.Cbx,
            out vRRc);

      // The comparison is against the DialogButton member whose value is zero; any other button
      // returned skips the report.
      if (vResult == 0)
      {
        string vStr = "Text=" + vRRc[0].ResultStr +
              ", SelectedIndex=" + vRRc[1].SelectedIndex.ToString() +
              ",  Text=" + vRRc[2].ResultStr + " Checked=" + vRRc[3].Checked.ToString();
        Msg(vStr);
      }
    }

    /// <summary>
    /// Single-item overload: the answer arrives as one TResultRc through out rather than as an
    /// array, and its text is shown when the zero-valued button is returned.
    /// </summary>
    private void BtnIQ1_Click(object sender, EventArgs e)
    {
      TResultRc vResult;
      if (UiMessages.InputQuery("青色バーのタイトル", "", new DialogButton[] { DialogButton.OK, DialogButton.Cancel }, "", "説明", "デフォルト", TIQType.Txt, out vResult, null, true, DialogButton.Yes) == 0)
      {
        Msg("Text=" + vResult.ResultStr);
      }
    }

    /// <summary>
    /// Same dialog as the positional overloads, but described by an InputQueryRequest array; vRRc
    /// lines up with iqary by index, and the texts are shown only when Yes is returned.
    /// </summary>
    private void BtnIQRc_Click(object sender, EventArgs e)
    {
      TResultRc[] vRRc;

      InputQueryRequest[] iqary = new InputQueryRequest[2];
      iqary[0] = new InputQueryRequest("タイトル1", "説明１", "def", TIQType.Txt, "");
      iqary[1] = new InputQueryRequest("タイトル２", "説明２", "デフォルト", TIQType.Txt, "");

      DialogButton res = UiMessages.InputQuery("タイトルキャプション", "全体のタイトル", new DialogButton[] {DialogButton.Yes, DialogButton.No }, iqary, out vRRc);
      if (res == DialogButton.Yes)
      {
        Msg("Text1=" + vRRc[0].ResultStr + " Text2=" + vRRc[1].ResultStr);
      }
    }

    /// <summary>
    /// Four text items with long descriptions to exercise dialog layout; only the first two results
    /// are reported, and only after Yes.
    /// </summary>
    private void IQLong_Click(object sender, EventArgs e)
    {
      TResultRc[] vRRc;

      if (UiMessages.InputQuery("InputQueryのテスト", "",
            new DialogButton[] { DialogButton.OK, DialogButton.Cancel, DialogButton.Yes },
            "タイトル1", "message1タイトル2タイトル3message4タイトル5タイトル6message7タイトル8タイトル9message10タイトル11タイトル12message13", "UInputQuery.cNoDispDef", TIQType.Txt,
            "たいとる２", "少し長いコメント１少し長いコメント２少し長いコメント３少し長いコメント４少し長いコメント５少し長いコメント６", "xyz", TIQType.Txt,
            "たいとる3", "少し長いコメント１", "111111", TIQType.Txt,
            "たいとる4", "少し長いコメント１", "222222", TIQType.Txt,
             out vRRc) == DialogButton.Yes)
      {
        Msg("Text1=" + vRRc[0].ResultStr + " Text2=" + vRRc[1].ResultStr);
      }
    }


    /// <summary>
    /// Mixes a TIQType.Lbl item with a text item and ends with an extra string argument, which
    /// selects a different overload; results are reported only after Yes.
    /// </summary>
    private void IQ_XCont_Click(object sender, EventArgs e)
    {
      TResultRc[] vRRc;

      if (UiMessages.InputQuery("InputQueryのテスト", "",
            new DialogButton[] { DialogButton.OK, DialogButton.Cancel, DialogButton.Yes },
            "タイトル1", "1行目は説明文を表示するために使用する。\r\nmessage1タイトル2タイトル3message4タイトル5タイトル6message7タイトル8タイトル9message10タイトル11タイトル12message13", "", TIQType.Lbl,
            "", "", "少し長いコメント１少し長いコメント２少し長いコメント３少し長いコメント４少し長いコメント５少し長いコメント６", "DefABC", TIQType.Txt,
            "KoutChangeInProj",
             out vRRc) == DialogButton.Yes)
      {
        Msg("Text1=" + vRRc[0].ResultStr + " Text2=" + vRRc[1].ResultStr);
      }
    }


    /// <summary>
    /// Wired to BtnSelect, not to btnLinQ. It runs a DataTable.Select filter expression on the main
    /// data house's loaded rows, with no new query, and shows how many rows match.
    /// </summary>
    private void btnLinQ_Click(object sender, EventArgs e)
    {
      System.Data.DataRow[] vAry = MainDh.Database.Table.Select("CODE='A' or CODE='B'");
      Msg(vAry.Length.ToString());
      return;
    }

    /// <summary>
    /// Wired to the CreateTable button, which therefore does nothing when clicked.
    /// </summary>
    private void button3_Click(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Wired to the btnLinQ button. After GetSQL loads XITEM, a LINQ query keeps the rows whose
    /// CODE ends in "2" and projects them into CodeBumoPair values. The query runs lazily as
    /// foreach pulls rows, and a DBNull in CODE or BUMO makes the string cast throw.
    /// </summary>
    private void btnTable_Click(object sender, EventArgs e)
    {
      ItemTable Db = new ItemTable();
      if (Db.GetSQL("select * from XITEM", false))
      {
        foreach (CodeBumoPair<string, string> r in Db.Table.AsEnumerable().Where(hgp => ((string)hgp["CODE"]).EndsWith("2")).Select(hgq => new CodeBumoPair<string, string>((string)hgq["CODE"], (string)hgq["BUMO"])))
        {
          Msg(r.Code);
        }
      }
    }


    /// <summary>
    /// Base-form override for the data-house filter: the text box content, when not empty, gets
    /// MainDh.Betumei prepended (Betumei "x." and text CODE='A' give x.CODE='A'), and the result is
    /// combined with the base filter through SqlHelper.BetweenAnd. An empty box passes "" to
    /// BetweenAnd.
    /// </summary>
    public override string MakeFilter(DataHouseControl Dh)
    {
      string vStr;
      vStr = tBxMakefilter.Text;
      if (vStr != "") vStr = MainDh.Betumei + vStr;
      return SqlHelper.BetweenAnd(vStr, base.MakeFilter(Dh));
    }

    private void button4_Click(object sender, EventArgs e)
    {
      string vStr = AlneNix.TextExtensions.Text(AppStartup.Teigi.Denp.GetFieldNameList);
      UiMessages.MsgS(vStr);
      return;
    }

    /// <summary>
    /// Random.Next(1, max) returns 1 to max-1, and it throws when max is below 1, so aG and aK must
    /// be at least 1. Worked case: rndK gives 237, so aBumo is Bumo37 (237 % 100); rndG gives 4, so
    /// aCode is G4Code237.
    /// </summary>
    private void makeRc(int aG, int aK, out string aCode, out string aBumo)
    {
      int n = rndK.Next(1, aK);
      int n2 = n % cBMax;
      aBumo = "Bumo" + (n2).ToString();
      aCode = "G" + rndG.Next(1, aG).ToString() +
                     "Code" + (n).ToString();
    }

    /// <summary>
    /// Allocates a 100-cube of decimals 1,000 times, each discarding the previous one, and logs the
    /// gap between iterations so collector pauses show up as spikes in the CSV
    /// ("index,milliseconds" per line). Any exception, file errors included, goes to Err.Show.
    /// </summary>
    private void btnGC_Click(object sender, EventArgs e)
    {
      try
      {
        int aMax = 1000;

        double d;
        DateTime t0 = new DateTime();
        t0 = DateTime.Now;

        DateTime t1 = new DateTime();
        t1 = DateTime.Now;
        DateTime t9 = DateTime.Now;
        TimeSpan tSpan1 = new TimeSpan();
        List<string> lo = new List<string>();

        for (int i = 0; i < aMax; i++)  //１０００回ループ
        {
          // The gap is measured from the previous iteration's stamp, so row i holds the duration
          // of iteration i-1, allocation included; row 0 is close to zero.
          tSpan1 = DateTime.Now - t1;
          d = tSpan1.TotalSeconds * 1000;
          lo.Add(i + "," + d);
          t1 = DateTime.Now;

          // 1,000,000 elements x 16 bytes is about 16 MB, far above the large-object threshold, so
          // each array goes on the large object heap.
          TestFrm.UTFU_DH dh = new UTFU_DH();
          dh.makeary(cBMax);
        }

        TimeSpan tSpan2 = DateTime.Now - t0;                //トータル ミリ秒計算


        StreamWriter sw = new StreamWriter(@"c:\temp\gc.csv");
        for (int i = 0; i < lo.Count; i++)
        {
          sw.WriteLine(lo[i]);
        }


        sw.Close();
        Msg("end");
      }
      catch (Exception e1)
      {
        AppStartup.Err.Show("ttt",e1);
      }
    }

    /// <summary>
    /// Wired to the Double Decimal button, though every value here is decimal. Each loop adds 1.6
    /// three ways: a plain sum, a sum cut back to at most rd = 7 fraction digits through a string
    /// round trip, and a Math.Round(…, 7) sum. The first loop uses UiMessages.ConvS and ConvD and
    /// the second uses Convert.ToDecimal. Starting from 1.6, 300 additions give 481.6 in the exact
    /// paths.
    /// </summary>
    private void btnND_Click(object sender, EventArgs e)
    {
      string vMsg = "";

      decimal aMae = 1.6M;
      decimal aM = aMae;
      decimal aM2 = aM;
      decimal aM3 = aM2;
      decimal aM9 = aM2;
      string aStr = "";
      int aMax = 300;
      int rd = 7;



      DateTime t0 = DateTime.Now;
      for (int i = 0; i < aMax; i++)
      {
        aM2 += aMae; aM3 += aMae;
        aM9 = Math.Round(aM9 + aMae, rd);

        aStr = UiMessages.ConvS(aM2);
        // A position below zero means there is no decimal point, and the string is parsed back
        // unchanged.
        int p = TextExtensions.Pos(aStr, ".");
        if (0 <= p)
        {
          // aLs counts the digits after the point. For "481.6" the point is at 3 and aLs is 1, so
          // p moves to 4, the last character; with more than 7 digits, p stops 7 places past the
          // point.
          int aLs = aStr.Length - 1 - p;
          if (aLs <= rd)
            p = p + aLs;
          else
            p = p + rd;
          aStr = TextExtensions.SubstringPos(aStr, 0, p);
        }
        aM2 = UiMessages.ConvD(aStr);
      }
      DateTime t1 = DateTime.Now;
      vMsg = TextExtensions.AddLine(vMsg, "Time=" + (t1 - t0).ToString());
      vMsg = TextExtensions.AddLine(vMsg, aM2.ToString() + "   TEST Double +string");
      vMsg = TextExtensions.AddLine(vMsg, aM3.ToString() + "   TEST Double");
      vMsg = TextExtensions.AddLine(vMsg, aM9.ToString() + "   TEST Double+Round");

      decimal aDec = Convert.ToDecimal(aMae);
      decimal aD = Convert.ToDecimal(aM);
      decimal aD2 = aD;
      decimal aD3 = aD;
      t0 = DateTime.Now;
      for (int i = 0; i < aMax; i++)
      {
        aD += aDec; aD2 += aDec;
        aD3 = Math.Round(aD3 + aDec, rd);

        aStr = UiMessages.ConvS(aD);
        int p = TextExtensions.Pos(aStr, ".");
        if (0 <= p)
        {
          int aLs = aStr.Length - 1 - p;
          if (aLs <= rd)
            p = p + aLs;
          else
            p = p + rd;
          aStr = TextExtensions.SubstringPos(aStr, 0, p);
        }
        aD = Convert.ToDecimal(aStr);
      }
      t1 = DateTime.Now;


      vMsg = TextExtensions.AddLine(vMsg, "Time=" + (t1 - t0).ToString());
      vMsg = TextExtensions.AddLine(vMsg, aD.ToString() + "   TEST Decimal+string");
      vMsg = TextExtensions.AddLine(vMsg, aD2.ToString() + "   TEST Decimal");
      vMsg = TextExtensions.AddLine(vMsg, aD3.ToString() + "   TEST Decimal+Round");
      UiMessages.MsgS(vMsg); return;
    }


    /// <summary>
    /// Runs the same million-step decimal recurrence twice and times each pass separately. Each
    /// step divides by 3 and by i and then multiplies back, so aM stays near 100 apart from
    /// 28-digit rounding drift. ttl sums about 100 x 1,000,000 = 1e8, and ttlw sums 33.33/i, which
    /// is roughly 33.33 x 14.39 = 479.8.
    /// </summary>
    private void btnDecimal_Click(object sender, EventArgs e)
    {
      int aMax = 1000000;
      DateTime t0 = new DateTime();
      DateTime t2 = new DateTime();
      t0 = DateTime.Now;

      decimal aM = 100.0m;
      decimal aD = 3.0m;
      decimal aKeisu = 3.0m;
      decimal dw;
      decimal ttlw = 0;

      decimal ttl = 0;



      // The loop starts at 1, not 0, because i is a divisor; i runs 1 to 1,000,000 inclusive.
      for (int i = 1; i < aMax + 1; i++)
      {
        dw = aM / aD / i;
        ttlw = ttlw + dw;
        aM = dw * aKeisu * i;
        ttl = ttl + aM;
      }


      t2 = DateTime.Now;
      decimal aM4 = 100.0m;
      decimal aD4 = 3.0m;
      decimal aKeisu4 = 3.0m;
      decimal dw4;
      decimal ttl4 = 0;
      decimal ttlw4 = 0;

      for (int i = 1; i < aMax + 1; i++)
      {
        dw4 = aM4 / aD4 / i;
        ttlw4 = ttlw4 + dw4;
        aM4 = dw4 * aKeisu4 * i;
        ttl4 = ttl4 + aM4;
      }
      DateTime t3 = DateTime.Now;
      TimeSpan tSpan = new TimeSpan();
      tSpan = t2 - t0;

      TimeSpan tSpan2 = new TimeSpan();
      tSpan2 = t3 - t2;

      Msg("decimal=" + aM.ToString() + " time=" + tSpan.TotalMilliseconds.ToString() + "\r\n ttl=" + ttlw.ToString() + " ttl=" + ttl.ToString() + "\r\ndecimal=" + aM4.ToString() + " time=" + tSpan2.TotalMilliseconds.ToString() + "\r\n ttl=" + ttlw4.ToString() + " ttl=" + ttl4.ToString());
      return;
    }

    /// <summary>
    /// Exercises the in-memory SeikMemory list. Six adds are made: three for code "a" with SKubu 0
    /// to 2 and three for code "b", the last two through the same Rc22 object with fields changed
    /// between adds. Changing Rc20.PV[2] after its add, and writing 987 into the SKubu 1 record
    /// read back, makes the printed PV values show whether the memory keeps the caller's objects or
    /// its own copies.
    /// </summary>
    private void btnSeikRcTest_Click(object sender, EventArgs e)
    {
      MemoryCache ML = AppStartup.MonitorLib;
      TSeikRc Rc9 = new TSeikRc(0);
      TSeikRc Rc10 = new TSeikRc(0);
      TSeikRc Rc11 = new TSeikRc(0);
      TSeikRc Rc20 = new TSeikRc(0);
      TSeikRc Rc21 = new TSeikRc(0);
      TSeikRc Rc22 = new TSeikRc(0);
      TSeikRc RDef = new TSeikRc(0);
      // Clearing first means repeat clicks start from an empty list instead of piling up
      // duplicates.
      ML.SeikMemory.ClearMemory();

      Rc10.Code = "a"; Rc10.Bumo = "b01"; Rc10.NextBumo = "NNB"; Rc10.SKubu = 0; Rc10.PV[2] = 111;
      ML.SeikMemory.AddSeikMemory(Rc10);
      Rc11.Code = "a"; Rc11.Bumo = "b01"; Rc11.NextBumo = "NNB"; Rc11.SKubu = 1; Rc11.PV[2] = 222;
      ML.SeikMemory.AddSeikMemory(Rc11);
      Rc20.Code = "a"; Rc20.Bumo = "b01"; Rc20.NextBumo = "NNB"; Rc20.SKubu = 2; Rc20.PV[2] = 333;
      ML.SeikMemory.AddSeikMemory(Rc20);

      Rc21.Code = "b"; Rc21.Bumo = "b01"; Rc21.NextBumo = "NNB"; Rc21.SKubu = 0; Rc21.PV[2] = 111;
      ML.SeikMemory.AddSeikMemory(Rc21);
      Rc22.Code = "b"; Rc22.Bumo = "b01"; Rc22.NextBumo = "NNB"; Rc22.SKubu = 1; Rc22.PV[2] = 222;
      ML.SeikMemory.AddSeikMemory(Rc22);
      Rc22.Code = "b"; Rc22.Bumo = "b01"; Rc22.NextBumo = "NNB"; Rc22.SKubu = 2; Rc22.PV[2] = 333;
      ML.SeikMemory.AddSeikMemory(Rc22);

      Rc20.PV[2] = 543;
      ML.SeikMemory.FilterSeikMemory2("a");

      // The do-while reads All2 before NextSeikMemory2 is tested, so the body runs once even when
      // the filter matches nothing.
      do
      {
        Rc9 = ML.SeikMemory.All2;
        if (Rc9.SKubu == 1) Rc9.PV[2] = 987;
        Msg("CODE=" + Rc9.Code + " skubu=" + Rc9.SKubu.ToString() + " PV=" + Rc9.PV[2]);
      }
      while (ML.SeikMemory.NextSeikMemory2());

      Msg("2回目");

      // Filtering "a" again restarts the cursor, so this second pass shows whether the 987 written
      // in the first pass stuck.
      ML.SeikMemory.FilterSeikMemory2("a");

      do
      {
        Rc9 = ML.SeikMemory.All2;
        Msg("CODE=" + Rc9.Code + " skubu=" + Rc9.SKubu.ToString() + " PV=" + Rc9.PV[2]);
      }
      while (ML.SeikMemory.NextSeikMemory2());

      Msg("bbb");
      ML.SeikMemory.FilterSeikMemory2("b");

      do
      {
        Rc9 = ML.SeikMemory.All2;
        Msg("CODE=" + Rc9.Code + " skubu=" + Rc9.SKubu.ToString() + " PV=" + Rc9.PV[2]);
      }
      while (ML.SeikMemory.NextSeikMemory2());
    }


    /// <summary>
    /// Print raises PrintPage for each page, which pd_PrintPage handles; a printing failure such as
    /// a missing printer is caught and shown through Err.Show.
    /// </summary>
    private void btnPrintDocument_Click(object sender, EventArgs e)
    {
      try
      {
        pd.Print();
      }
      catch (Exception e1)
      {
        AppStartup.Err.Show("", e1);
      }
    }

    /// <summary>
    /// Draws a line of text at the top-left of the margin area and a red 300 x 400 rectangle at
    /// (100, 200); HasMorePages = false ends the job after this one page.
    /// </summary>
    private void pd_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs ev)
    {
      ev.Graphics.DrawString("test--test--test--test", new Font("MS Pゴシック", 48),
        Brushes.Black, ev.MarginBounds.Left, ev.MarginBounds.Top);

      ev.Graphics.DrawRectangle(new Pen(Color.Red), 100, 200, 300, 400);
      ev.HasMorePages = false;
    }


    /// <summary>
    /// Three XML writer experiments in a row: an XmlWriter into a MemoryStream echoed to the
    /// console, an XmlTextWriter into a StringWriter, and an indented UTF-8 XmlTextWriter writing
    /// to a file.
    /// </summary>
    private void btnLinqtoXml_Click(object sender, EventArgs e)
    {
      XmlWriterSettings writerSettings = new XmlWriterSettings();
      writerSettings.Indent = true;
      writerSettings.IndentChars = "    ";
      using(Stream stream = new MemoryStream())
        {

        // XmlWriterSettings.CloseOutput defaults to false, so disposing the writer leaves the
        // MemoryStream open for the read below.
        using(XmlWriter xw = XmlWriter.Create(stream, writerSettings))
        {
          // The output is root, containing one child with text and a second child that wraps
          // child-child with attr="attr-value" and text.
          xw.WriteStartElement("root");
          xw.WriteElementString("child", "ほげ");
          xw.WriteStartElement("child");
          xw.WriteStartElement("child-child");
          xw.WriteStartAttribute("attr");
          xw.WriteString("attr-value");
          xw.WriteEndAttribute();
          xw.WriteString("へへ");
          xw.WriteEndElement();
          xw.WriteEndElement();
          xw.WriteEndElement();
          xw.Flush();
        }

        // The writer leaves the stream positioned at its end; without rewinding, ReadToEnd would
        // return an empty string.
        stream.Position = 0;
        System.Console.WriteLine(new StreamReader(stream).ReadToEnd());
      }




      StringWriter vSW = new StringWriter();
      XmlTextWriter tw = new XmlTextWriter(vSW);
      // The finally closes the writer even if a write throws; closing also ends any elements still
      // open.
      try
      {
        // Start the document
        tw.WriteStartDocument();
        tw.WriteStartElement("a");
        tw.WriteStartAttribute("attr1", "");
        tw.WriteString("sample1");
        tw.WriteEndAttribute();
        tw.WriteAttributeString("attr2", "", "sample2");
        tw.WriteStartElement("b");
        tw.WriteEndElement();
        // WriteString adds a text node between b and c, so the line break becomes content of a,
        // unlike WriteWhitespace below.
        tw.WriteString("\r\n");
        tw.WriteStartElement("c");
        tw.WriteString("sample3");
        tw.WriteEndElement();
        tw.WriteElementString("d", "sample4");
        // This closes a, the root; the whitespace and comment that follow are legal only because
        // XML allows them after the root element.
        tw.WriteEndElement();

        tw.WriteWhitespace("\r\n");
        
        tw.WriteComment("end of document");
        tw.WriteEndDocument();
      }
      finally
      {
        tw.Close();
      }
      Console.Write(vSW.ToString());

      // WriteStartDocument(true) adds standalone="yes" to the declaration, and Formatting.Indented
      // lays out the nested elements on separate lines.
      XmlTextWriter writer = new XmlTextWriter(@"c:\temp\test.xml", Encoding.UTF8);
      writer.Formatting = System.Xml.Formatting.Indented;

      writer.WriteStartDocument(true);
      writer.WriteComment("Personal Information");
      writer.WriteProcessingInstruction("Instruction", "Personal Record");

      writer.WriteStartElement(@"アドレス帳");

      writer.WriteStartElement("連絡先");
      writer.WriteElementString("名前", "名前１");
      writer.WriteElementString("電話番号", "電話１");
      writer.WriteElementString("住所", "住所１");
      writer.WriteEndElement();

      writer.WriteStartElement("連絡先");
      writer.WriteElementString("名前", "名前２");
      writer.WriteElementString("電話番号", "電話２");
      writer.WriteElementString("住所", "住所２");
      writer.WriteEndElement();

      writer.WriteEndElement();

      writer.WriteEndDocument();
      writer.Close();


     
      return;
    }

    /// <summary>
    /// Wired to the TCntProp button. Generates C# source: it reads a tab-separated list and writes
    /// a partial TContLib class with one get/set property per data line, the accessors calling
    /// GetXxx and SetXxx with the property name and default. Any failure, including a missing file,
    /// goes to Err.Show.
    /// </summary>
    private void btnFldMake_Click(object sender, EventArgs e)
    {
       try
      {
        string vRead = @"c:\!TxCS41\TN.Txt";

        string vWrite = @"c:\!TxCs41\belronex\TCntPrp.Txt";
        string aIndent = "    ";
        string aTypeName = "不明";
        string aMaxLen = "Fumei";
        StreamReader sr = new StreamReader(vRead,Encoding.Default);
        StreamWriter sw = new StreamWriter(vWrite, false,Encoding.UTF8);
        string aLine;
        // The first line is read and dropped as a header before the class preamble is written.
        aLine = sr.ReadLine();
        sw.WriteLine("using System;");
        sw.WriteLine("");
        sw.WriteLine("namespace OrderEntry");
        sw.WriteLine("{");
        sw.WriteLine("  public partial class TContLib : TDBCtrl");
        sw.WriteLine("  {");
        do
        {
          //Data
          aLine = sr.ReadLine();
          // Tabs become '!' so CutStr can split on one separator. The first three fields are
          // dropped; then come the property name, the type, the default, and one more dropped
          // field.
          aLine = aLine.Replace('\t', '!');

          UiMessages.CutStr("!", ref aLine);
          UiMessages.CutStr("!", ref aLine);
          UiMessages.CutStr("!", ref aLine);

          string aPart = UiMessages.CutStr("!", ref aLine);
          string aType = UiMessages.CutStr("!", ref aLine);
          aType = aType.ToUpper();
          // The first two characters of the upper-cased type are a prefix removed before matching,
          // so a type field of xxInteger becomes INTEGER and maps to int with GetInt and SetInt.
          aType = aType.Remove(0, 2);
  

          string aDef = UiMessages.CutStr("!", ref aLine);
          UiMessages.CutStr("!", ref aLine);

          if (aType == "STRING")
          {
            aTypeName = "string";
            aMaxLen = "Str";
          }
          else if (aType == "BOOLEAN")
          {
            aTypeName = "bool";
            aMaxLen = "Bool";
          }
          else if (aType == "INTEGER")
          {
            aTypeName = "int";
            aMaxLen = "Int";
          }
          else if (aType == "FLOAT")
          {
            aTypeName = "decimal";
            aMaxLen = "Dbl";
          }
          else
          {
            // An unknown type is shown, and aTypeName and aMaxLen keep the previous line's
            // mapping, or the initial placeholders on the first line.
            Msg(aType);
          }

          if (aDef.ToUpper() == "FALSE" || aDef.ToUpper() == "TRUE")
          {
            aDef = aDef.ToLower();
          }

          // NUL means no default: a string property then gets "" from the quoting step below,
          // while other types get an empty argument.
          if (aDef.ToUpper() == "NUL")
          {
            aDef = "";
          }



          // String defaults are wrapped in quotes unless the field already holds "", so a default
          // of abc is emitted as "abc".
          if (aTypeName == "string" && aDef != "\"\"")
          {
            aDef = "\"" + aDef + "\"";
          }

          //Property
          string aLine2;
          aLine2 = aIndent + "public " + aTypeName + " " + aPart;
          sw.WriteLine( aLine2);
          sw.WriteLine(aIndent + "{");
          aLine2 = aIndent + @"  get { return Get" + aMaxLen + @"(def.cGeneral, """ + aPart + @""", def.cTNet, " + aDef + @", def.AttribType.pub); } ";
          sw.WriteLine( aLine2);
          aLine2 = aIndent + @"  set {        Set" + aMaxLen + @"(def.cGeneral, """ + aPart + @""", def.cTNet, value, def.AttribType.pub); }";
          sw.WriteLine( aLine2);
          sw.WriteLine(aIndent + "}");

        } while (!sr.EndOfStream);
        sw.WriteLine(@"  }");
        sw.WriteLine(@"}");


        sr.Close();
        sw.Close();
        Msg("end");
      }
      catch (Exception e1)
      {
        AppStartup.Err.Show("err", e1);
      }
    }


    /// <summary>
    /// Wired to the OleDB button. Loads the whole VDnpTbl table, names the DataTable after it, and
    /// saves it as XML without a schema into the executable's folder under the voucher view's file
    /// name.
    /// </summary>
    private void btnOleDB_Click(object sender, EventArgs e)
    {
      DataRowEditor dt = new DataRowEditor(AppStartup.VDnpTbl);
      try
      {
        string aPath = Path.GetDirectoryName(Application.ExecutablePath);
        dt.GetSQL("Select * From " + AppStartup.VDnpTbl);
        dt.Table.TableName = AppStartup.VDnpTbl;
        UiMessages.SaveTo(dt.Table, TFileType.direct_xmlNoSchma, aPath, AppStartup.Teigi.VoucherView.fName, "", AppUtilities.TFileExistMode.Stop, null);


      }
      catch (Exception e1)
      {
        AppStartup.Err.Show("",e1);
      }
    }

    private void btnAdpUpdate_Click(object sender, EventArgs e)
    {
      // The property is read only for its getter's effect; the value is discarded.
      _ = AlneNix.AppStartup.RapTimeLib;
      try
      {
        
        //■ まず初期データ作成==========
        if (!SqlHelper.ExistsSQL("Select * From " + AppStartup.ContTbl + " Where CKEY like " + SqlHelper.MojiIns("CKEY[0-9]%")))
        {
          for (int i = 0; i < 30000; i++)
          {
            SqlHelper.ExeSQL("Insert  into " + AppStartup.ContTbl + "( USERID, SECTION, ENTRY, CKEY, STRVAL, FLOATVAL, INTVAL, TEXTVAL)" +
                                               " values(" + SqlHelper.MojiIns("USER") +
                                                 "," + SqlHelper.MojiIns("SECT") +
                                                 "," + SqlHelper.MojiIns("ENTRY") +
                                                 "," + SqlHelper.MojiIns("CKEY" + i.ToString()) +
                                                 "," + SqlHelper.MojiIns("S" + i.ToString()) +
                                                 "," + i.ToString() +
                                                 ",0" +
                                                 "," + SqlHelper.MojiIns("T" + i.ToString()) +
                                                 ")");
          }
        }

        //initialize---------------------
        SqlHelper.ExeSQL("update  " + AppStartup.ContTbl + " Set INTVAL=0 where CKEY like " + SqlHelper.MojiIns("CKEY[0-9]%") + " and 1<=INTVAL");

        int aFrom = 0;
        int aMax = 3000;
        string aMsg = "";

        Random vSeed = new Random(2324);
        string aWh = "";
        string aWhR = "";
        aMsg = TextExtensions.AddLine(aMsg, "Select======================================================");
        for (int i = 0; i < aMax; i++)
        {

          // Keys CKEY1000 to CKEY3999 are read one at a time through CommonLib.GetRc, and each
          // result's IntVal and StrVal go into the message log.
          aFrom = i + 1000;
          aWh = "USERID =" + SqlHelper.MojiIns("USER") +
                    " and SECTION =" + SqlHelper.MojiIns("SECT") +
                  " and ENTRY =" + SqlHelper.MojiIns("ENTRY") +
                   " and CKEY =" + SqlHelper.MojiIns("CKEY" + (aFrom).ToString());
          TContRc ctRcL = new TContRc();
          ctRcL.UserID = "USER";
          ctRcL.Section = "SECT";
          ctRcL.Entry = "ENTRY";
          ctRcL.CKey = "CKEY" + aFrom.ToString();
          ctRcL = CommonLib.GetRc(ctRcL, AppGlobals.AttribType.pub);

          aWhR = "      / After (" + ctRcL.IntVal.ToString() +  ")" + ctRcL.StrVal;

          aMsg = TextExtensions.AddLine(aMsg, i.ToString() + "    " + aWhR);
        }


        int aCount = SqlHelper.GetInt("Select Count(*) From " + AppStartup.ContTbl + " Where CKEY like " + SqlHelper.MojiIns("CKEY[0-9]%") + " and 1<=INTVAL");
        aMsg = TextExtensions.AddLine(aMsg, "Check Count=" + aCount.ToString());

        // After this reset, the following count is expected to be 0; a non-zero value means rows
        // still have INTVAL of 1 or more after the update.
        SqlHelper.ExeSQL("update  " + AppStartup.ContTbl + " Set INTVAL=0 where CKEY like " + SqlHelper.MojiIns("CKEY[0-9]%") + " and 1<=INTVAL");

        aCount = SqlHelper.GetInt("Select Count(*) From " + AppStartup.ContTbl + " Where CKEY like " + SqlHelper.MojiIns("CKEY[0-9]%") + " and 1<=INTVAL");
        aMsg = TextExtensions.AddLine(aMsg, "Check Clear Count=" + aCount.ToString());

        DataTable dt = new DataTable(AppStartup.ContTbl);
        aMsg = TextExtensions.AddLine(aMsg, "Datateble Locat======================================================");



        // Command, adapter and command builder all come from SqlHelper's factories for the
        // configured connection type, so the same code serves whichever provider DBConnType names.
        DbCommand dcm = SqlHelper.CreateDbCommand(SqlHelper.DBConnType);
        dcm.Connection = SqlHelper.OOPdce;
        dcm.CommandText = "Select * From " + AppStartup.ContTbl + " Where CKEY like " + SqlHelper.MojiIns("CKEY[0-9]%");



        DbDataAdapter da = SqlHelper.CreateDbDataAdapter(SqlHelper.DBConnType);
        da.SelectCommand = dcm;

        DbCommandBuilder acBld = SqlHelper.CreateDbCommandBuilder(SqlHelper.DBConnType, da);

        //OpenDB


        SqlHelper.OpenConnection(da.SelectCommand.Connection, true);


        da.FillLoadOption = LoadOption.OverwriteChanges;
        // FillSchema with SchemaType.Source brings the key columns into dt, which the command
        // builder needs to generate update and delete commands; OverwriteChanges makes Fill
        // replace current and original row values.
        da.FillSchema(dt, SchemaType.Source);

        da.Fill(dt);



        SqlBuilder._SetDbCommandBuilder(acBld, da);

        aFrom = 1000;
        // With aFrom 1000 and aMax 3000 the filter becomes 1000 <=FLOATVAL and FLOATVAL<=4000,
        // inclusive at both ends, so the seeded data yields 3,001 rows.
        string[] wAry = { "USERID =", SqlHelper.MojiIns("USER"),
              " and SECTION =", SqlHelper.MojiIns("SECT"),
              " and ENTRY =", SqlHelper.MojiIns("ENTRY"),
              "  and (", aFrom.ToString(), 
              " <=FLOATVAL and FLOATVAL<=", (aFrom+aMax).ToString(),
              ")"};
        aWh = string.Concat(wAry);

        DataRow[] aRows = dt.Select(aWh);

        int aIdx = 0;
        foreach (DataRow dr in aRows)
        {

          aWhR = " After (" + dr["INTVAL"].ToString() +  ")" + dr["STRVAL"].ToString();
          aMsg = TextExtensions.AddLine(aMsg, aIdx.ToString() + "    " + aWhR);
          aIdx++;
        }

        aCount = SqlHelper.GetInt("Select Count(*) From " + AppStartup.ContTbl + " Where CKEY like " + SqlHelper.MojiIns("CKEY[0-9]%") + " and 1<=INTVAL");
        aMsg = TextExtensions.AddLine(aMsg, "Check Count=" + aCount.ToString());

        SqlHelper.ExeSQL("update  " + AppStartup.ContTbl + " Set INTVAL=0 where CKEY like " + SqlHelper.MojiIns("CKEY[0-9]%") + " and 1<=INTVAL");


        aCount = SqlHelper.GetInt("Select Count(*) From " + AppStartup.ContTbl + " Where CKEY like " + SqlHelper.MojiIns("CKEY[0-9]%") + " and 1<=INTVAL");
        aMsg = TextExtensions.AddLine(aMsg, "Check Clear Count=" + aCount.ToString());
      }
      catch (Exception e1)
      {
        AppStartup.Err.Show("", e1);
      }
    }

    /// <summary>
    /// Wired to the AddBtn button. Adds a text box and two macro buttons to the test panel's header
    /// through three AddBtn overloads; new instances are made on each call, so repeated clicks keep
    /// adding items.
    /// </summary>
    private void button6_Click(object sender, EventArgs e)
    {
      ToolStripTextBox TBL = new ToolStripTextBox();
      MacroButton aBtn = new MacroButton();
      MacroButton aBtn2 = new MacroButton();
      dPnlTest.Header.AddBtn(true, TBL, 100);    //タイトルバー　ツール
      dPnlTest.Header.AddBtn(aBtn, "AAA");             //タイトルバー　ツール
      dPnlTest.Header.AddBtn(true, aBtn2, "BBB");      //タイトルバー　ツール
    }

    /// <summary>
    /// Wired to the InputQuery test button. The ref overload seeds the field with "aaa", writes the
    /// edited text back into aS, and returns whether the dialog was accepted.
    /// </summary>
    private void button2_Click(object sender, EventArgs e)
    {
      string aS = "aaa";
      if (UiMessages.InputQuery("Header", "Title\r\nTitle1\r\nTitle2", ref aS))
      {
        Msg(aS);
      }
      else
      {
        Msg("No");
      }
      bool aRtn = UiMessages.MsgDlg("MsgDlg");
    }


    /// <summary>
    /// Wired to the error-test button. It brackets an update with a log procedure or a transaction,
    /// chosen by cBxNoTrans, writes DebEdit's text into BUNR of item A1, pools an error, and
    /// optionally divides by zero.
    /// </summary>
    private void button10_Click(object sender, EventArgs e)
    {
      int aSizeZero = 9;


      int aZero = 10;
      try
      {
        if (cBxNoTrans.Checked)
        {
          AppStartup.Log.OpenProc("test");
        }
        else
        {
          SqlHelper.BeginTrans("test");
        }

        //生エラー
        SqlHelper.ExeSQL("update XITEM set " +
              "BUNR=" + SqlHelper.MojiIns(DebEdit.Text) +
              " where CODE=" + SqlHelper.MojiIns("A1"));

        AppStartup.Err.Pool("errBunr", "errCont", "errBikou");

        //0割エラー
        if (cBxAbort.Checked)
        {
          // The divisor goes through a variable because dividing an int by the constant 0 does not
          // compile. The run-time DivideByZeroException then skips EndTrans or CloseProc and lands
          // in the catch, which calls neither.
          aZero = 0;
          int aTest = aSizeZero / aZero;
        }

        if (cBxNoTrans.Checked)
        {
          AppStartup.Log.CloseProc("test", true);
        }
        else
        {
          SqlHelper.EndTrans("test");
        }

      }
      catch (Exception e1)
      {
        AppStartup.Err.Show("test", e1);
      }
    }

    /// <summary>
    /// Dispatches on the sender's identity, and the eight BtnErr buttons all arrive here through
    /// AbortList_Click. The checks are separate ifs rather than else-if, but a sender matches one
    /// button at most.
    /// </summary>
    private void BtnErr(object application)
    {
      if (application == BtnErr1) AlneNix.AppStartup.Err.Exit("トレース有りのエラー");
      if (application == BtnErr2) AlneNix.AppStartup.Err.Exit("??区分はXXではダメです。\r\nトレースなしのエラー\r\n軽微なエラーに使用");
      // n2 is a local rather than a literal for the same compile-time reason, so invoking the
      // delegate throws DivideByZeroException.
      Action vDivZero = delegate () { int n1 = 2; int n2 = 0; int dw = n1 / n2; };
      if (application == BtnErr3)
      {
        //エラー１） ゼロ除算エラー
        vDivZero();
      }
      if (application == BtnErr4)
      {
        ItemTable vDb = new ItemTable();
        // Selects a column from a table name that the test expects to fail, so the SQL error
        // surfaces from GetSQL.
        vDb.GetSQL("select abc from xyz", false);
      }
      // Two layers of InCatch: the delegate catches its own division error and reports it, and the
      // surrounding catch reports whatever propagates from that call.
      Action vInCatch = delegate () { try { int n1 = 2; int n2 = 0; int dw = n1 / n2; } catch (Exception e1) { AlneNix.AppStartup.Err.InCatch("1番目のエラーメッセージ", e1, false); } };
      if (application == BtnErr5)
      {
        try
        {
          vInCatch();
        }
        catch (Exception e1)
        {
          AlneNix.AppStartup.Err.InCatch("2番目のエラーメッセージ。", e1, false);
        }
      }
      // Err.Show runs inside the delegate's catch, so the error is displayed at the point of
      // failure, before AbortList_Click is reached.
      Action vShowInCatch = delegate () { try { int n1 = 2; int n2 = 0; int dw = n1 / n2; } catch (Exception e1) { AlneNix.AppStartup.Err.Show("中でCatchしてメッセージを出してしまう。", e1); } };
      if (application == BtnErr6) vShowInCatch();
      if (application == BtnErr7)
      {
        try
        {
          AlneNix.AppStartup.Err.Exit("Btn7 2番目のエラー");
        }
        catch (Exception e1)
        {
          AlneNix.AppStartup.Err.InCatch("Btn7 3番目のエラー", e1, false);
        }
      }

      // An error is pooled and then SharedState.ErrF.Return is called with null; nothing in this
      // branch throws directly.
      if (application == BtnErr8)
      {
        Err.Pool("チェック3結果", "Code", "AAAA");
        SharedState.ErrF.Return(null);
      }
    }



    /// <summary>
    /// The shared Click handler for BtnErr1 through BtnErr8; anything that escapes BtnErr is shown
    /// here with a fixed caption.
    /// </summary>
    private void AbortList_Click(object sender, EventArgs e)
    {
      try
      {
        BtnErr(sender);
      }
      catch (Exception e1)
      {
        Err.Show("エラー処理のテストをしています。", e1);
      }
    }



    /// <summary>
    /// Error scenario with its own try. aLevel 1 or -1 enables the chosen faults and any other
    /// level skips them all; in btnBatch_Click only pass i = 1 triggers them. The order is
    /// CheckTrans, pool 1, the sub-method, pool 2, the unexpected error, pool 3, the SQL error,
    /// pool 4, the fatal exit, pool 5, and then Return.
    /// </summary>
    private void Action0(int aLevel, bool aPool, bool abort, bool aUnexpected, bool aUseSQL, bool aUseMsgSubInFun)
    {
      try
      {
        // The sub-method catches its own error and hands it to InCatch, so the fault is reported
        // with the sub-method's context before the outer steps continue or unwind.
        Action<bool> vActSub =
          delegate (bool bUseMsgSub)
        {
          try
          {
            //サブメソッド用------------
            if (bUseMsgSub)
            {
              if (aLevel == 1 || aLevel == -1)
              {
                Err.DebErrWaruZero();
              }
            }
          }
          catch (Exception e1)
          {
            Err.InCatch("メソッドの中のエラー箇所が分かるか？", e1, false);
          }
        };

        // CheckTrans is skipped when the caller runs without a transaction (useTrans false), as
        // button12_Click does.
        if (useTrans) SqlHelper.CheckTrans();

        if (aPool)
        {
          if (aLevel == 1 || aLevel == -1) Err.Pool("軽いエラー１");
        }
        vActSub(aUseMsgSubInFun);

        if (aPool)
        {
          if (aLevel == 1 || aLevel == -1) Err.Pool("軽いエラー２");
        }

        //(3）予期せぬエラー
        if (aUnexpected)
        {
          if (aLevel == 1 || aLevel == -1) Err.DebErrWaruZero();
        }
        if (aPool)
        {
          if (aLevel == 1 || aLevel == -1) Err.Pool("軽いエラー３");
        }

        //(2）SQL文のエラー
        if (aUseSQL)
        {
          if (aLevel == 1 || aLevel == -1) Err.DebErrSQL();
        }
        if (aPool)
        {
          if (aLevel == 1 || aLevel == -1) Err.Pool("軽いエラー４");
        }
        //(6）致命的エラー
        if (abort)
        {
          if (aLevel == 1 || aLevel == -1) Err.Exit("致命的エラー");
        }
        if (aPool)
        {
          if (aLevel == 1 || aLevel == -1) Err.Pool("軽いエラー５");
        }
        SharedState.ErrF.Return(null);
      }
      catch (Exception e1)
      {
        Err.InCatch(e1, false);
      }
    }



    /// <summary>
    /// The sub-method step without a try, so its division error goes straight to Action3's caller.
    /// </summary>
    private void Action2(int aLevel, bool bUseMsgSub0)
    {
      //サブメソッド用------------
      if (bUseMsgSub0)
      {
        if (aLevel == 1 || aLevel == -1)
        {
          Err.DebErrWaruZero();
        }
      }
    }

    /// <summary>
    /// Same sequence as Action0 but with no try anywhere, so each fault propagates to the calling
    /// handler's catch. It adds two soft exits, mode 1 with the MsgS text and mode 2 with the
    /// MsgDlg text, between the SQL error and pool 4.
    /// </summary>
    private void Action3(int aLevel, bool aPool, bool abort, bool aUnexpected, bool aUseSQL, bool bUseMsgSub0, bool aUseMsgSubOut, bool aUseMsgSubOutDlg)
    {
      if (useTrans) SqlHelper.CheckTrans();

      if (aPool)
      {
        if (aLevel == 1 || aLevel == -1) Err.Pool("軽いエラー１");
      }

      Action2(aLevel, bUseMsgSub0);

      if (aPool)
      {
        if (aLevel == 1 || aLevel == -1) Err.Pool("軽いエラー２");
      }

      //(3）予期せぬエラー
      if (aUnexpected)
      {
        if (aLevel == 1 || aLevel == -1) Err.DebErrWaruZero();
      }
      if (aPool)
      {
        if (aLevel == 1 || aLevel == -1) Err.Pool("軽いエラー３");
      }

      //(2）SQL文のエラー
      if (aUseSQL)
      {
        if (aLevel == 1 || aLevel == -1) Err.DebErrSQL();
      }

      if (aUseMsgSubOut)
      {
        if (aLevel == 1 || aLevel == -1) Err.Exit("ソフトExitで MsgS を出す", 1);
      }

      if (aUseMsgSubOutDlg)
      {
        if (aLevel == 1 || aLevel == -1) Err.Exit("ソフトExitで MsgDlg を出す", 2);
      }

      if (aPool)
      {
        if (aLevel == 1 || aLevel == -1) Err.Pool("軽いエラー４");
      }

      //(6）致命的エラー
      if (abort)
      {
        if (aLevel == 1 || aLevel == -1) Err.Exit("致命的エラー");
      }

      if (aPool)
      {
        if (aLevel == 1 || aLevel == -1) Err.Pool("軽いエラー５");
      }
      SharedState.ErrF.Return(null);
    }




    /// <summary>
    /// Wired to btnIppatu. After confirmation it runs one scenario at level -1 inside a
    /// transaction: Action0 when cBxTry is checked, otherwise Action3. The check boxes map in order
    /// to pooled errors, fatal exit, unexpected error, SQL error, sub-method error, MsgS exit and
    /// MsgDlg exit.
    /// </summary>
    private void BtnErr1_Click(object sender, EventArgs e)
    {



      if (AlneNix.AppStartup.Ui.MsgDlg("エラー処理のテストをします。"))
      {
        useTrans = true;
        try
        {
          SqlHelper.BeginTrans("エラー処理のテスト");

          if (cBxTry.Checked)
          {
            Action0(-1, cBxTry0.Checked, cBxBatta.Checked, cBxKaience.Checked, cBxSQLStr.Checked, cBxUseMsgInFun.Checked);
          }
          else
          {
            Action3(-1, cBxTry0.Checked, cBxBatta.Checked, cBxKaience.Checked, cBxSQLStr.Checked, cBxUseMsgInFun.Checked, cBxUseMsgOutFun.Checked, cBxUseMsgOut.Checked);
          }
          SqlHelper.EndTrans("エラー処理のテスト");
          UiMessages.MsgEnd("処理終了");
        }
        catch (Exception e1)
        {
          // Any exception, including one that escapes Action0's own catch, rolls the transaction
          // back through RBTransErr; EndTrans and MsgEnd are skipped.
          SqlHelper.RBTransErr("エラー処理のテスト", e1);
        }
      }
    }

    /// <summary>
    /// Wired to btnIppatuNoTrans, not to button12. It is the same scenario as BtnErr1_Click, but
    /// bracketed by Err.Begin and Err.End with useTrans false, so CheckTrans is skipped and
    /// failures go to Err.Show.
    /// </summary>
    private void button12_Click(object sender, EventArgs e)
    {
      if (AlneNix.AppStartup.Ui.MsgDlg("エラー処理のテストをします。"))
      {
        useTrans = false;   //Transなしで行う。
        try
        {
          Err.Begin("エラー処理のテスト");

          if (cBxTry.Checked)
          {
            Action0(-1, cBxTry0.Checked, cBxBatta.Checked, cBxKaience.Checked, cBxSQLStr.Checked, cBxUseMsgInFun.Checked);
          }
          else
          {
            Action3(-1, cBxTry0.Checked, cBxBatta.Checked, cBxKaience.Checked, cBxSQLStr.Checked, cBxUseMsgInFun.Checked, cBxUseMsgOutFun.Checked, cBxUseMsgOut.Checked);
          }

          Err.End("エラー処理のテスト");
          UiMessages.MsgEnd("処理終了");


        }
        catch (Exception e1)
        {
          Err.Show("エラー処理のテストでエラー発生", e1);
        }
      }
    }

    /// <summary>
    /// Three passes, each with its own transaction. A failing pass is rolled back by RBTransInLoop
    /// and the loop moves on, then EndLoop runs once after all passes. The level equals the pass
    /// index, so with the boxes checked, passes 0 and 2 commit and pass 1 fails.
    /// </summary>
    private void btnBatch_Click(object sender, EventArgs e)
    {
      if (AlneNix.AppStartup.Ui.MsgDlg("バッチ処理のエラーテストをします。"))
      {
        useTrans = true;
        try
        {
          for (int i = 0; i < 3; i++)
          {
            try
            {
              SqlHelper.BeginTrans("バッチ処理のエラーテスト");

              if (cBxTry.Checked)
              {
                Action0(i, cBxTry0.Checked, cBxBatta.Checked, cBxKaience.Checked, cBxSQLStr.Checked, cBxUseMsgInFun.Checked);
              }
              else
              {
                Action3(i, cBxTry0.Checked, cBxBatta.Checked, cBxKaience.Checked, cBxSQLStr.Checked, cBxUseMsgInFun.Checked, cBxUseMsgOutFun.Checked, cBxUseMsgOut.Checked);
              }
              SqlHelper.EndTrans("バッチ処理のエラーテスト");
            }
            catch (Exception e1)
            {
              SqlHelper.RBTransInLoop("バッチ処理のエラーテスト", e1);
            }
          }
          Err.EndLoop("処理終了");
        }
        catch (Exception e2)
        {
          Err.Show("処理中エラーが発生しました。", e2);
        }
      }
    }

    /// <summary>
    /// Walks every row of the AAct table with one transaction per row, recording status 1 on
    /// success, or 9 plus the error list on failure, into the current activity row. vAct works
    /// through its own connection opened by SetOpenConnection with AutoCommit set. aIdx starts at
    /// -1, so the first row runs at level 0 and only the second row, level 1, raises the enabled
    /// faults.
    /// </summary>
    private void btnRenzoku_Click(object sender, EventArgs e)
    {
      if (AlneNix.AppStartup.Ui.MsgDlg("連続取込処理のエラーテストをします。"))
      {
        InventoryCalculator vDb = new InventoryCalculator("AAct");
        vDb.SetOpenConnection(AlneNix.AppStartup.Config.DataConn, "", false);
        ActivityTable vAct = new ActivityTable(vDb);
        vAct.AutoCommit = true;
        try
        {
          int aIdx = -1;
          if (vAct.GetSQL("select * from " + AppStartup.AActTbl, false))
          {
            Err.BeginLoop();
            do
            {
              aIdx++;
              try
              {
                SqlHelper.BeginTrans("連続取込");

                if (cBxTry.Checked)
                {
                  Action0(aIdx, cBxTry0.Checked, cBxBatta.Checked, cBxKaience.Checked, cBxSQLStr.Checked, cBxUseMsgInFun.Checked);
                }
                else
                {
                  Action3(aIdx, cBxTry0.Checked, cBxBatta.Checked, cBxKaience.Checked, cBxSQLStr.Checked, cBxUseMsgInFun.Checked, cBxUseMsgOutFun.Checked, cBxUseMsgOut.Checked);
                }
                vAct.AStatus = 1;
                SqlHelper.EndTrans("連続取込");
              }
              catch (Exception e1)
              {
                vAct.AStatus = 9;
                vAct.EResult = Err.GetErrList("EEEERRR", ref e1);
                SqlHelper.RBTransInLoop("連続取込", e1);
              }
            }
            while (vAct.Next());
            // EndLoop is reached only when GetSQL found rows; an empty table skips both BeginLoop
            // and EndLoop.
            Err.EndLoop("処理終了");
          }
        }
        catch (Exception e2)
        {
          // A failure outside the per-row try, such as in GetSQL, Next or EndLoop, marks whichever
          // row is current and shows the error.
          vAct.AStatus = 9;
          vAct.EResult = Err.GetErrList("EEEERRR", ref e2);
          Err.Show("処理中エラーが発生しました。", e2);
        }
      }
    }

    /// <summary>
    /// The static lambda displays its argument and returns its length; btnT_F_Click passes "", so
    /// an empty message appears, and CallDelegate discards the returned 0.
    /// </summary>
    delegate int dlgi(string pStr);
    static dlgi dlgF = pStr =>
    {
      AppStartup.Ui.MsgS(pStr);
      return pStr.Length;
    };
    private void CallDelegate(dlgi fn, string pStr)
    {
      fn(pStr);
    }
    private void btnT_F_Click(object sender, EventArgs e)
    {
      CallDelegate(dlgF, "");
    }
    delegate bool XCallBack(DataRowEditor fD, string fKoumoku, object fChangeVal,ref string fT_X);
    /// <summary>
    /// Invokes the callback once per column of a new DataRowEditor's table with fixed empty
    /// arguments; aT_X is passed by ref, so a value set by one call is seen by the next. With zero
    /// columns the callback is not called.
    /// </summary>
    private void CallXCallBack(XCallBack fn)
    {
      DataRowEditor vDb = new DataRowEditor();
      string aKoumoku = "";
      object aChangeVal = null;
      string aT_X = "";
      for (int i = 0; i < vDb.Table.Columns.Count; i++)
      {
        fn(vDb, aKoumoku, aChangeVal, ref aT_X);
      }
    }

    /// <summary>
    /// Wired to btnFinally. The inner finally shows its message before the outer catch reports the
    /// error, which demonstrates that finally runs while the exception is still propagating.
    /// </summary>
    private void button49_Click(object sender, EventArgs e)
    {
      try
      {
        try
        {
          AppStartup.Err.DebErrWaruZero();
        }
        finally
        {
          Msg("finally");
        }
      }
      catch (Exception ex)
      {
        AppStartup.Err.Show("Err in Catch", ex);
      }

    }

    /// <summary>
    /// The message is shown after BeginTrans and before the update, and EndTrans follows the
    /// update, so the ZAIK increment on row X stays uncommitted until the transaction ends.
    /// </summary>
    private void btnLock_Click(object sender, EventArgs e)
    {
      string aCode = "X";
      try
      {
        SqlHelper.BeginTrans("●");
        Msg("UpdateLockを掛けたまま止める");
        SqlHelper.ExeSQL("update " + AppStartup.ZaikTbl + " set ZAIK=ZAIK+1 where CODE=" + SqlHelper.MojiIns(aCode));
        SqlHelper.EndTrans("●");
      }
      catch (Exception e1)
      {
        SqlHelper.RBTransErr("●", e1);
      }
    }

    /// <summary>
    /// Deletes the same CODE 'X' row that btnLock_Click updates, in a separate transaction, rolling
    /// back through RBTransErr on failure.
    /// </summary>
    private void btnAllDataLock_Click(object sender, EventArgs e)
    {
      try
      {
        SqlHelper.BeginTrans("●");
        SqlHelper.ExeSQL("delete from " + AppStartup.ZaikTbl + " where CODE='X'");
        SqlHelper.EndTrans("●");
      }
      catch (Exception e1)
      {
        SqlHelper.RBTransErr("●", e1);
      }
    }

    /// <summary>
    /// Wired to button6 (the timeout-change button); it only shows a message.
    /// </summary>
    private void btnTimeout_Click(object sender, EventArgs e)
    {
      Msg("end");
    }

    private void btnLsc_Click(object sender, EventArgs e)
    {
      // The timer handler is called directly with null sender and arguments, so it must not depend
      // on either; btnLsv_Click does the same for the server side.
      LicenseManager.ClientManager.Elapsed_TimerClient(null, null);
    }

    private void btnLsv_Click(object sender, EventArgs e)
    {
      LicenseManager.ServerManager.Elapsed_TimerServer(null, null);
    }

    private void btnFMRP_Click(object sender, EventArgs e)
    {
    }

    private void button25_Click(object sender, EventArgs e)
    {
      SharedState.Vocabulary.SystemClose();
    }

    /// <summary>
    /// Keys are stored upper-cased. A key that already exists is ignored, so the first FuncItem
    /// registered for a key stays and later ones are dropped. Digit strings are unchanged by
    /// ToUpper, and a null str would throw.
    /// </summary>
    public void SetObjFunc(string str, FuncItem fc, Dictionary<object, List<FuncItem>> oList)
    {
      if (!oList.ContainsKey(str.ToUpper()))
      {
        List<FuncItem> vList = new List<FuncItem>();
        vList.Add(fc);
        oList.Add(str.ToUpper(), vList);
      }
    }

    private void Dict_Make_Click(object sender, EventArgs e)
    {
      try
      {
        // A DebEdit value that ConvI rejects is swallowed, leaving cBMaxDict at its previous
        // value.
        cBMaxDict = UiMessages.ConvI(this.DebEdit.Text);
      }
      catch (Exception)
      {
      }

      //初期化.........
      oList.Clear();

      Random rn = new Random (1);

      // Draws keys in 0 to 99,999 until the target count or 100,000 distinct keys is reached;
      // repeats are absorbed by SetObjFunc. The seed of 1 makes the key set repeatable. For 50,000
      // keys, about 100,000 x ln 2, roughly 69,000 draws, are expected.
      do
      {
        int p = rn.Next(cBMaxRandom);
        SetObjFunc(p.ToString(), ThisFunc, oList);
      }
      while (oList.Count < cBMaxDict && oList.Count < cBMaxRandom);
      Msg("oList has Made ! ListCount=" + oList.Count.ToString());
    }

    private void Dict_Speed_Click(object sender, EventArgs e)
    {
      // The reminder does not return, so with an empty dictionary the timing still runs and
      // reports zero hits.
      if (oList.Count == 0)
      {
        Msg("Click [Dict_Make] button first, Please !");
      }

      const int cLoop = 10000;
      Random rn = new Random();
      int aLoop2;

      int p;
      int p2 = 0;

      DateTime t0 = new DateTime();
      t0 = DateTime.Now;

      // 10,000 unseeded lookups; the expected hit rate is Count divided by 100,000, so about 5,000
      // hits against 50,000 keys.
      for (aLoop2 = 0; aLoop2 < cLoop; aLoop2++)
      {
        p = rn.Next(cBMaxRandom);

        if (oList.ContainsKey(p.ToString())) p2 = p2 + 1;
      }

      DateTime t1 = new DateTime();

      t1 = DateTime.Now;

      Msg("oList Count=" + oList.Count.ToString() + "\r\nHit Count＝" + p2.ToString() + " / Time=" + (t1 - t0).ToString());



    }

    private void button28_Click(object sender, EventArgs e)
    {
      // The search text comes from DebEdit, so different positions can be tried without
      // recompiling.
      string aStr = "あいうabcえおかきくけこあいう";
      string aSrch = DebEdit.Text;
      int aPos = TextExtensions.Pos(aStr, aSrch);
      Msg("   Str = " + aStr + "\r\n   SrchStr = " + aSrch + "\r\n\r\n   Str.Pos(SrchStr) = " + aPos.ToString() + "\r\n\r\n(You can change SrchStr on Header [DebEdit] !)");
    }

    /// <summary>
    /// Ensures sentinel rows exist: a tank with TID -1 and an activity with AID -1, each storing
    /// the table's current maximum ID (in TVol and Bun). The maximum is read before the insert, so
    /// the sentinel's own -1 never affects it, and a sentinel that already exists is left as it is.
    /// </summary>
    public void AddMaxIDRc()
    {
      int aMax;
      TankTable vTank = new TankTable();
      ActTable vAct;
      if (!vTank.GetSQL("Select TID from " + AppStartup.TankTbl + " where TID = -1", false))
      {
        aMax = SqlHelper.GetInt("Select Max(TID) from " + AppStartup.TankTbl);
        TTankRc vRc = new TTankRc();
        vRc.Clear();
        vRc.TID = -1;
        vRc.Code = "NONE";
        vRc.Vendor = SystemSettings.DefaultBumo;
        vRc.TVol = UiMessages.ConvD(aMax);
        vTank.Insert(vRc, TDMode.err, true, false);
      }
      vAct = new ActTable();
      if (!vAct.GetSQL("Select AID from " + AppStartup.HActTbl + " where AID = -1", false))
      {
        aMax = SqlHelper.GetInt("Select Max(AID) from " + AppStartup.HActTbl);
        THActRc vHRc = new THActRc();
        vHRc.Clear();
        vHRc.AID = -1;
        vHRc.Code = "NONE";
        vHRc.POrder = "NONE";
        vHRc.Bumo = SystemSettings.DefaultBumo;
        vHRc.Hokan = SystemSettings.DefaultBumo;
        vHRc.Bun = aMax;
        vAct.Insert(vHRc, TDMode.New, true, false, false);
      }
    }

    private void button29_Click(object sender, EventArgs e)
    {
      AddMaxIDRc();
    }

    private void button31_Click(object sender, EventArgs e)
    {


      // Reading NativeObject forces the directory bind, so connection or credential errors are
      // raised here rather than at FindAll.
      DirectoryEntry oEntry = new DirectoryEntry("LDAP://directory.example");
      oEntry.AuthenticationType = AuthenticationTypes.Secure;
      object obj = oEntry.NativeObject;

      DirectorySearcher oSearcher = new DirectorySearcher(oEntry);
      oSearcher.Filter = "(objectCategory=User)";
      // Only cn and displayName are loaded. cn is read at index 0 unconditionally, while
      // displayName is checked by Count because accounts may lack it.
      oSearcher.PropertiesToLoad.Add("cn");
      oSearcher.PropertiesToLoad.Add("displayName");
      SearchResultCollection results = oSearcher.FindAll();

      if (results == null)
      {
        MessageBox.Show("対象ユーザーがいません。");
        return;
      }

      foreach (SearchResult result in results)
      {
        string sId = (string)result.Properties["cn"][0];
        string sName = "";
        if (result.Properties["displayName"].Count > 0)
        {
          sName = (string)result.Properties["displayName"][0];
        }
        AppStartup.Log.Text("UserID=" + sId + "   DisplayName=" + sName);
      }
    }


    /// <summary>
    /// Wired to the WinUser button. It takes the current process token and passes it through the
    /// WindowsIdentity constructors, the property dump, an anonymous identity and an
    /// impersonate-then-undo round trip, writing results to the console.
    /// </summary>
    private void button30_Click(object sender, EventArgs e)
    {
      IntPtr admintoken;
      admintoken = ShowWindowsIdentity();     //誰かわかる。
      CreateWindowsIdentityFromToken(admintoken);
      CreateWindowsIdentityFromTokenWithAuthenticationType(admintoken);
      CreateWindowsIdentityFromTokenWithAuthenticationTypeUsertype(admintoken);
      CreateWindowsIdentityFromTokenWithAuthenticationTypeUsertypeIsauth(admintoken);
      ShowWindowsIdentityProperties(admintoken);
      CreateAndShowAnonymousIdentity();
      ImpersonateSystemAccountExample(admintoken);
      Console.WriteLine("This sample completed successfully; press Enter to exit.");
      Console.ReadLine();
    }

    //Sample create Windows identity object
    static void CreateWindowsIdentityFromToken(IntPtr accountToken)
    {
      System.Security.Principal.WindowsIdentity newId =
        new System.Security.Principal.WindowsIdentity(accountToken);
      // print out the name of the Windows identity
      Console.WriteLine("Created a Windows identity object named " + newId.Name + ".");
    }

    //Sample create Windows identity object
    static void CreateWindowsIdentityFromTokenWithAuthenticationType(IntPtr token)
    {
      string type = "WindowsAuthentication";
      System.Security.Principal.WindowsIdentity newId =
        new System.Security.Principal.WindowsIdentity(token, type);

      Console.WriteLine("Created a Windows identity object named " + newId.Name + ".");
    }


    //Sample create Windows identity object
    static void CreateWindowsIdentityFromTokenWithAuthenticationTypeUsertype(IntPtr token)
    {
      string type = "WindowsAuthentication";
      System.Security.Principal.WindowsAccountType acctType =
        System.Security.Principal.WindowsAccountType.Guest;
      System.Security.Principal.WindowsIdentity newId =
        new System.Security.Principal.WindowsIdentity(token, type, acctType);

      Console.WriteLine("Created a Windows identity object named " + newId.Name + ".");
    }


    //Sample create Windows identity object
    static void CreateWindowsIdentityFromTokenWithAuthenticationTypeUsertypeIsauth(IntPtr token)
    {
      string type = "WindowsAuthentication";
      System.Security.Principal.WindowsAccountType acctType =
        System.Security.Principal.WindowsAccountType.Guest;
      Boolean isAuthenticated = true;
      System.Security.Principal.WindowsIdentity newId =
        new System.Security.Principal.WindowsIdentity(token, type, acctType, isAuthenticated);

      Console.WriteLine("Created a Windows identity object named " + newId.Name + ".");
    }
    //Sample show Windows identity
    static void ShowWindowsIdentityProperties(IntPtr accountToken)
    {
      // AuthenticationType is checked for null before use, while Owner and Groups are used
      // directly.
      WindowsIdentity id = new WindowsIdentity(accountToken);
      string name = "The Windows identity named ";
      name += id.Name;
      if (!id.IsAnonymous)
      {
        name += " is not an Anonymous account";
      }
      if (id.IsAuthenticated)
      {
        name += ", is authenticated";
      }
      if (id.IsSystem)
      {
        name += ", is a System account";
      }
      if (id.IsGuest)
      {
        name += ", is a Guest account";
      }
      string authType = id.AuthenticationType;
      if (authType != null)
      {
        name = name + " and uses " + authType;
        name += " authentication type.";
      }
      Console.WriteLine(name);
      Console.Write("The SID for the owner is : ");
      Console.WriteLine(id.Owner.ToString());
      Console.WriteLine("Display the SIDs for the groups the current user belongs to.");

      foreach (IdentityReference group in id.Groups)
      {
        Console.WriteLine(group.Value);
      }
      TokenImpersonationLevel impLevel = id.ImpersonationLevel;
      Console.WriteLine("The impersonation level for the current user is : " + impLevel.ToString());
    }

    //get user account token
    static IntPtr ShowWindowsIdentity()
    {

      IntPtr accountToken = WindowsIdentity.GetCurrent().Token;
      Console.WriteLine("Token number is: " + accountToken.ToString());
      return accountToken;
    }

    //Sample create and show anonymous identity
    static void CreateAndShowAnonymousIdentity()
    {
      System.Security.Principal.WindowsIdentity anon =
        System.Security.Principal.WindowsIdentity.GetAnonymous();
    }


    //Impersonate the system account example
    static void ImpersonateSystemAccountExample(IntPtr accountToken)
    {
      // Impersonate switches the thread's identity to the token's user, and Undo restores the
      // previous one; the name is printed before and after, so the two can be compared.
      System.Security.Principal.WindowsIdentity connectionToClient =
        new System.Security.Principal.WindowsIdentity(accountToken);
      System.Security.Principal.WindowsImpersonationContext impersonatedUser =
        // establish the identity of the client for this thread
        connectionToClient.Impersonate();
      // show verification of the client identity
      Console.WriteLine("Name of the identity after impersonation: " +
        System.Security.Principal.WindowsIdentity.GetCurrent().Name + ".");
      Console.WriteLine(connectionToClient.ImpersonationLevel);
      // return the thread token to the system
      // this is where we stop impersonation and
      // continue working as ourselves
      impersonatedUser.Undo();
      // display the name of the current user
      Console.Write("Name of the identity after performing an Undo on the");
      Console.WriteLine(" impersonation: " +
        System.Security.Principal.WindowsIdentity.GetCurrent().Name);
    }

    /// <summary>
    /// Wired to button32; it resets the tool-strip editor.
    /// </summary>
    private void button33_Click(object sender, EventArgs e)
    {
      toolECTabP1.Initialize();
    }


    /// <summary>
    /// Wired to button33 and toggles the editor's mode: in combo mode it switches back to a text
    /// box, and otherwise it attaches the grid's HOJYUU column. The cast throws if that column is
    /// not a DataGridViewComboBoxColumn.
    /// </summary>
    private void button35_Click(object sender, EventArgs e)
    {
      if (toolECTabP1._isCombo)
      {
        toolECTabP1.ShowTextBox();
      }
      else
      {
        DataGridViewComboBoxColumn cmb = (DataGridViewComboBoxColumn)MainDh.Grid.Columns["HOJYUU"];
        toolECTabP1.SetCmb(cmb);
      }
    }



    /// <summary>
    /// Wired to button34's Click. A new ErrorProvider is made on each call; the error icon is set
    /// beside tBxMakefilter when its text is "e" and cleared on this provider otherwise.
    /// </summary>
    private void mBx_Validating(object sender, EventArgs e)
    {
      System.Windows.Forms.ErrorProvider ep = new System.Windows.Forms.ErrorProvider();

      if (tBxMakefilter.Text == "e")
      {
        //エラー表示
        ep.SetError(tBxMakefilter, "Err");
      }
      else
      {
        //エラー表示なし
        ep.SetError(tBxMakefilter, null);
      }
    }


    /// <summary>
    /// Wired to button35, the ExecuteNonQuery error case. rc is loaded and edited outside the
    /// transaction, with errors swallowed; then newRc and rc are posted inside one transaction. Any
    /// failure there rolls back and is rethrown out of the handler, and EndTrans runs only when
    /// both posts succeed.
    /// </summary>
    private void button36_Click(object sender, EventArgs e)
    {
      TankTable rc = new TankTable();
      TankTable newRc = new TankTable();

      try
      {
        rc.GetSQL("Select * from " + AlneNix.AppStartup.TankTbl + " where CODE=" + SqlHelper.MojiIns("X"));
        rc.Note = "AAA";
      }
      catch (Exception)
      {
      }

      try
      {

        SqlHelper.BeginTrans("BBB");

        newRc.GetSQL("Select * from " + AlneNix.AppStartup.TankTbl + " where CODE=" + SqlHelper.MojiIns("Y"));
        newRc.Note = "BBB";

        newRc.Post(true, false, true);


        rc.Note = "bbb";
        rc.Post(true, false, true);
      }
      catch (Exception)
      {
        ((SqlBuilder)SqlHelper).RBTrans("BBB");
        throw;
      }

      SqlHelper.EndTrans("BBB");


    }

    /// <summary>
    /// Wired to button36. It reads every section once (aLoop is 1), shows each name, overwrites it
    /// with "test" and posts it; the do-while runs the body before the first Next is tested.
    /// </summary>
    private void button34_Click(object sender, EventArgs e)
    {
      const int aLoop = 1;
      SectionTable rc = new SectionTable();
      for (int i = 0; i < aLoop; i++)
      {
        rc.GetSQL("select BUMO,BNAME from " + AppStartup.SectTbl);
        do
        {
          UiMessages.MsgS(rc.BName);
          rc.BName = "test";
          rc.Post(true, false, true);
        }
        while (rc.Next());

      }
      UiMessages.MsgS("終了");
    }

    /// <summary>
    /// Wired to button37. Exports VDnpTbl as CSV into the executable's folder; the using disposes
    /// the exporter even when SaveTo throws.
    /// </summary>
    private void btnOleDataSet_Click(object sender, EventArgs e)
    {
      DataRowEditor dt = new DataRowEditor(AppStartup.VDnpTbl);
      try
      {
        string aPath = Path.GetDirectoryName(Application.ExecutablePath);
        dt.GetSQL("Select * From " + AppStartup.VDnpTbl);
        dt.Table.TableName = AppStartup.VDnpTbl;

        using (FileExporter Fb = new FileExporter())
        {
          Fb.SaveTo(TFileType2.csv, dt.Table, Path.Combine(aPath, AppStartup.Teigi.VoucherView.fName));
        }


      }
      catch (Exception e1)
      {
        AppStartup.Err.Show("", e1);
      }

    }

    /// <summary>
    /// Runs three requests on the report session (version, server list, printer list), showing each
    /// Info after its Exec; they run in this fixed order.
    /// </summary>
    private void button38_Click(object sender, EventArgs e)
    {
      //OPROへのアクセス

      OproSession OP = new OproSession();
      OP.CGIUrl= "http://report-server.example/oxs/odcaw2_cgi.exe";

      OP.Version.Exec();                                                   //バージョン情報を取得
      UiMessages.MsgDlg(OP.Version.Info);

      OP.ServerList.Exec();                                                //サーバー一覧を取得
      UiMessages.MsgDlg(OP.ServerList.Info);

      OP.PrinterList.Exec();                                               //プリンタ一覧を取得
      UiMessages.MsgDlg(OP.PrinterList.Info);

    }

    /// <summary>
    /// Builds four grid columns and fills two rows by index: column 0 takes the record's a, and
    /// columns 1 to 3 take pv[0] to pv[2]. Row 0 becomes aaa, 111, 11, 1 and row 1 becomes bbb,
    /// 222, 22, 2; pv[3] and pv[4] are not displayed.
    /// </summary>
    private void button39_Click(object sender, EventArgs e)
    {


      txg.ColumnCount = 4;
      txg.Columns[0].HeaderText = "a";
      txg.Columns[0].DataPropertyName = "a";
      txg.Columns[1].HeaderText = "pv0";
      txg.Columns[1].DataPropertyName = "pv0";
      txg.Columns[2].HeaderText = "pv1";
      txg.Columns[2].DataPropertyName = "pv1";
      txg.Columns[3].HeaderText = "pv2";
      txg.Columns[3].DataPropertyName = "pv2";


      src vRc = new src();
      vRc.pv = new decimal[5];
      vRc.a = "aaa";
      vRc.pv[0] = (decimal)111;
      vRc.pv[1] = (decimal)11;
      vRc.pv[2] = (decimal)1;
      pRc.Add(vRc);

      // src is a struct, so Add stored a copy whose pv still points at the first array; assigning
      // a fresh array here keeps the 222/22/2 values from overwriting the first entry.
      vRc.pv = new decimal[5];
      vRc.a = "bbb";
      vRc.pv[0] = (decimal)222;
      vRc.pv[1] = (decimal)22;
      vRc.pv[2] = (decimal)2;
      pRc.Add(vRc);


      int aRowCount = 2;

      txg.Rows.Add(aRowCount);
      int aAddCol = 1;
      for (int i = 0; i < aRowCount; i++)
      {
        txg[0, i].Value = pRc[i].a;
        for (int k = 0; k < 3; k++)
        {
          txg[aAddCol + (k), i].Value = pRc[i].pv[k];
        }
      }


    }

    /// <summary>
    /// The btnGC_Click loop at 10,000 iterations with DoEvents after each, so the form repaints and
    /// can process other clicks, including a re-entrant click on this button, while the loop runs.
    /// </summary>
    private void button37_Click_1(object sender, EventArgs e)
    {
      try
      {
        const int cMax = 10000;

        double d;
        DateTime t0 = new DateTime();
        t0 = DateTime.Now;

        DateTime t1 = new DateTime();
        t1 = DateTime.Now;
        DateTime t9 = DateTime.Now;
        TimeSpan tSpan1 = new TimeSpan();
        Msg("Loop1 Start!");
        List<string> lo = new List<string>();
        for (int i = 0; i < cMax; i++)
        {
          tSpan1 = DateTime.Now - t1;
          d = tSpan1.TotalSeconds * 1000;
          lo.Add(i + "," + d);
          t1 = DateTime.Now;

          TestFrm.UTFU_DH dh = new UTFU_DH();
          dh.makeary(cBMax);

          Application.DoEvents(); 
        }

        TimeSpan tSpan2 = DateTime.Now - t0;                //トータル ミリ秒計算

        Msg("End 1st Loop!");

        StreamWriter sw = new StreamWriter(@"c:\temp\gc.csv");
        for (int i = 0; i < lo.Count; i++)
        {
          sw.WriteLine(lo[i]);
        }

        Msg("End WriteLine!");

        sw.Close();

        MessageBox.Show(AppGlobals.EndMsg);
      }
      catch (Exception e1)
      {
        AppStartup.Err.Show("ttt",e1);
      }
    }

    private void button38_Click_1(object sender, EventArgs e)
    {
      MessageBox.Show("◆btnLoop2_Click!!!◆");

    }

    /// <summary>
    /// Four passes (k = 1 to 4) of a 10-second Sleep, about 40 seconds in total. The UI is frozen
    /// during each Sleep and processes events only at the DoEvents between passes.
    /// </summary>
    private void button39_Click_1(object sender, EventArgs e)
    {

      #region Loop3
      int cLoop = 5;                                     //回数
      int aSleep = 10000;                                  // msec指定
      for (int k = 1; k < cLoop; k++)             //条件
      {
        Msg("＜Loop3＞__" + k.ToString());
        Thread.Sleep(aSleep);    //10秒
        Application.DoEvents();
      }
      Msg("★★End of Loop3!★★");
      #endregion Loop3
    }

    /// <summary>
    /// Four passes of 3 seconds, about 12 seconds. A click handled during DoEvents starts a nested
    /// run with the next click number; the outer run resumes after the nested one finishes.
    /// </summary>
    private void button40_Click(object sender, EventArgs e)
    {

      clickCount += 1;

      string BtnClickNum = "   Click_<" + clickCount.ToString() + ">";

      #region Loop4
      int aLoop = 5;                                 // 回数

      int aSleep = 3000;                                  // msec指定
      for (int k = 1; k < aLoop; k++)   //条件
      {
        Msg("【Loop4】__" + k.ToString() + BtnClickNum);
        Thread.Sleep(aSleep);    //3秒
        Application.DoEvents();
      }
      Msg("▲▲End of Loop4!▲▲" + BtnClickNum);

      #endregion Loop4
    }

    /// <summary>
    /// Issues 9,999 queries (k runs 1 to 9,999), pumping events after each so the form stays
    /// responsive.
    /// </summary>
    private void button41_Click(object sender, EventArgs e)
    {
      int cLoop = 10000;
      HeadRecordTable rc = new HeadRecordTable();
      for (int k = 1; k < cLoop; k++)   //条件
      {
        rc.GetSQL("Select * from " + AppStartup.HeadTbl);
        Application.DoEvents();
      }
      Msg("▲▲End of Loop5!▲▲");


    }
    /// <summary>オブジェクトのリスト</summary>
    public List<Object> AllRcList = new List<object>();

    /// <summary>
    /// One click appends 40 entries: for tu = 1 to 10, three multiples of tu followed by null. For
    /// tu = 2 the group is 2, 4, 6, null.
    /// </summary>
    private void button42_Click(object sender, EventArgs e)
    {

      for (int tu = 1; tu <= 10; tu++)
      {
        for (int y = 1; y <= 3; y++)
        {
          int j = y * tu;
          AllRcList.Add(j);
        }
        AllRcList.Add(null);
      }


    }

    private void button43_Click(object sender, EventArgs e)
    {

      int aIndexOfNull = -99;
      if (AllRcList.Contains(null))
      {
        MessageBox.Show("Null Exist!");
      }

      // IndexOf finds the first null, which is 3 after one click of button42; with no null present
      // it returns -1, overwriting the -99 placeholder.
      aIndexOfNull = AllRcList.IndexOf(null);
      MessageBox.Show("Index of null is " + aIndexOfNull);

    }

    /// <summary>
    /// Wired to BtnDelegateA; RcvOutDelegate shows 13 for 10 + 3. BtnDelegateB gives 7 and
    /// BtnDelegateC gives 30 through the same call.
    /// </summary>
    private void button45_Click(object sender, EventArgs e)
    {
      d3rd dlg = new d3rd(SubAddInt);
      RcvOutDelegate(dlg,10,3);

    }

    private void button44_Click(object sender, EventArgs e)
    {


      d3rd dlg = new d3rd(SubMinusInt);
      RcvOutDelegate(dlg, 10, 3);

    }
    private int SubAddInt(int pInt1, int pInt2)
    {
      return pInt1 + pInt2;
    }
    private int SubMinusInt(int pInt1, int pInt2)
    {
      return pInt1 - pInt2;
    }
    private void button46_Click(object sender, EventArgs e)
    {
      d3rd dlg = new d3rd(SubMulInt);
      RcvOutDelegate(dlg, 10, 3);
    }
    private int SubMulInt(int pInt1, int pInt2)
    {
      return pInt1 * pInt2;
    }
    private delegate int d3rd(int pInt1, int pInt2);
    /// <summary>
    /// The delegate is invoked with the two operands, so one display routine serves the add,
    /// subtract and multiply handlers.
    /// </summary>
    private void RcvOutDelegate(d3rd dlg,int pInt1,int pInt2)
    {
      int aInt = dlg(pInt1, pInt2);
      Msg("計算結果:" + aInt.ToString());
    }



    protected override void Dispose(bool disposing)
    {

      // The container holds designer-created components such as the PrintDocument; it is disposed
      // only on the explicit path, before the base form releases its own resources.
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Handler names often differ from control names: button33 runs button35_Click, button35 runs
    /// button36_Click, button36 runs button34_Click, button34 runs mBx_Validating, btnLinQ runs
    /// btnTable_Click and BtnSelect runs btnLinQ_Click, so check the wiring before changing a
    /// handler. Layout is suspended on the base panels first and resumed last, dPnlTest starts
    /// hidden, and btnStreamReader is a local reachable only through dPnlTest.Controls.
    /// </summary>
    private void InitializeComponent()
    {
      MacroButton2 btnStreamReader;
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
      this.dPnlTest = new TransactionPanel();
      this.BtnDelegateB = new MacroButton2();
      this.BtnDelegateA = new MacroButton2();
      this.button39 = new MacroButton2();
      this.button38 = new MacroButton2();
      this.button35 = new MacroButton2();
      this.button36 = new MacroButton2();
      this.button37 = new MacroButton2();
      this.button34 = new MacroButton2();
      this.button29 = new MacroButton2();
      this.button30 = new MacroButton2();
      this.button33 = new MacroButton2();
      this.txg = new EnhancedGrid();
      this.button31 = new MacroButton2();
      this.button28 = new MacroButton2();
      this.button32 = new MacroButton2();
      this.button27 = new MacroButton2();
      this.button26 = new MacroButton2();
      this.button25 = new MacroButton2();
      this.btnFMRP = new MacroButton2();
      this.btnLsv = new MacroButton2();
      this.btnLock = new MacroButton2();
      this.btnLsc = new MacroButton2();
      this.btnAllDataLock = new MacroButton2();
      this.btnFinally = new MacroButton2();
      this.button6 = new MacroButton2();
      this.cBxUseMsgInFun = new BindingCheckBox();
      this.BtnDelegate = new MacroButton2();
      this.cBxUseMsgOut = new BindingCheckBox();
      this.cBxUseMsgOutFun = new BindingCheckBox();
      this.cBxTry = new BindingCheckBox();
      this.btnRenzoku = new MacroButton2();
      this.cBxSQLStr = new BindingCheckBox();
      this.cBxKaience = new BindingCheckBox();
      this.button24 = new MacroButton2();
      this.btnWebService = new MacroButton2();
      this.button23 = new MacroButton2();
      this.cBxBatta = new BindingCheckBox();
      this.btnBatch = new MacroButton2();
      this.button16 = new MacroButton2();
      this.cBxTry0 = new BindingCheckBox();
      this.button7 = new MacroButton2();
      this.button19 = new MacroButton2();
      this.button17 = new MacroButton2();
      this.btnIppatuNoTrans = new MacroButton2();
      this.button22 = new MacroButton2();
      this.button21 = new MacroButton2();
      this.cBxNoTrans = new BindingCheckBox();
      this.button18 = new MacroButton2();
      this.button15 = new MacroButton2();
      this.button20 = new MacroButton2();
      this.btnIppatu = new MacroButton2();
      this.button14 = new MacroButton2();
      this.button13 = new MacroButton2();
      this.button12 = new MacroButton2();
      this.button11 = new MacroButton2();
      this.btnAdpUpdate = new MacroButton2();
      this.btnJoinDBardapter = new MacroButton2();
      this.cBxAbort = new BindingCheckBox();
      this.button8 = new MacroButton2();
      this.button10 = new MacroButton2();
      this.btnIQXCONT = new MacroButton2();
      this.button9 = new MacroButton2();
      this.button5 = new MacroButton2();
      this.BtnPrintDocument = new MacroButton2();
      this.btnOleDB = new MacroButton2();
      this.BtnTCntProp = new MacroButton2();
      this.SeikRcTest = new MacroButton2();
      this.button4 = new MacroButton2();
      this.DecimalTest = new MacroButton2();
      this.btnLinQ = new MacroButton2();
      this.btnIQLong = new MacroButton2();
      this.btnDblDcm = new MacroButton2();
      this.button3 = new MacroButton2();
      this.BtnIQ1 = new MacroButton2();
      this.tBxMakefilter = new TTextBox();
      this.BtnSelect = new MacroButton2();
      this.BtnIQRc = new MacroButton2();
      this.BtnErr8 = new MacroButton2();
      this.BtnErr4 = new MacroButton2();
      this.BtnIQ = new MacroButton2();
      this.checkBox2 = new BindingCheckBox();
      this.button1 = new MacroButton2();
      this.checkBox1 = new BindingCheckBox();
      this.button2 = new MacroButton2();
      this.BtnErr1 = new MacroButton2();
      this.BtnErr7 = new MacroButton2();
      this.BtnErr5 = new MacroButton2();
      this.BtnErr2 = new MacroButton2();
      this.BtnErr6 = new MacroButton2();
      this.BtnErr3 = new MacroButton2();
      this.label9 = new System.Windows.Forms.Label();
      this.pd = new System.Drawing.Printing.PrintDocument();
      this.TestStrip = new System.Windows.Forms.ToolStrip();
      this.toolECTabP1 = new ValueEditBox();
      this.BtnDelegateC = new MacroButton2();
      btnStreamReader = new MacroButton2();
      ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
      this.DPanelSQL.SuspendLayout();
      this.PnlHeader.SuspendLayout();
      this.TabCntMain.SuspendLayout();
      this.TabMain.SuspendLayout();
      this.TabSub.SuspendLayout();
      this.DPnlTrans.SuspendLayout();
      this.BatchPanel.SuspendLayout();
      this.DPnlCale.SuspendLayout();
      this.SplitBase.SuspendLayout();
      this.DPnlSort.SuspendLayout();
      this.plSort.SuspendLayout();
      this.dPnlTest.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.txg)).BeginInit();
      this.TestStrip.SuspendLayout();
      this.SuspendLayout();
      // 
      // DPanelSQL
      // 
      this.DPanelSQL.Location = new System.Drawing.Point(768, 403);
      this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
      // 
      // DockPanelCondition
      // 
      this.DockPanelCondition.Location = new System.Drawing.Point(794, 113);
      this.DockPanelCondition.Size = new System.Drawing.Size(158, 155);
      // 
      // PnlHeader
      // 
      this.PnlHeader.Controls.Add(this.TestStrip);
      this.PnlHeader.Size = new System.Drawing.Size(997, 59);
      this.PnlHeader.Controls.SetChildIndex(this.TestStrip, 0);
      // 
      // DPnlTrans
      // 
      this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
      this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
      // 
      // BatchPanel
      // 
      this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
      this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
      this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
      this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
      // 
      // DPnlCale
      // 
      this.DPnlCale.Controls.SetChildIndex(this.Calendar, 0);
      // 
      // DPnlSort
      // 
      this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);
      // 
      // btnStreamReader
      // 
      btnStreamReader.Location = new System.Drawing.Point(240, 366);
      btnStreamReader.Name = "Teigi";
      btnStreamReader.Size = new System.Drawing.Size(75, 23);
      btnStreamReader.TabIndex = 84;
      btnStreamReader.Text = "StreamReader";
      btnStreamReader.UseVisualStyleBackColor = true;
      btnStreamReader.Click += new System.EventHandler(this.btnStreamReader_Click);
      // 
      // dPnlTest
      // 
      this.dPnlTest._BtnCancelText = "キャンセル";
      this.dPnlTest._BtnDoText = "適用";
      this.dPnlTest._CanClose = true;
      this.dPnlTest._DPnlStyle = AppGlobals.DPnlStyle.UseCancelBtn;
      this.dPnlTest._HeaderText = "テスト用パネル";
      this.dPnlTest.BackColor = System.Drawing.SystemColors.Control;
      this.dPnlTest.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.dPnlTest.Controls.Add(this.BtnDelegateC);
      this.dPnlTest.Controls.Add(this.BtnDelegateB);
      this.dPnlTest.Controls.Add(this.BtnDelegateA);
      this.dPnlTest.Controls.Add(this.button39);
      this.dPnlTest.Controls.Add(this.button38);
      this.dPnlTest.Controls.Add(this.button35);
      this.dPnlTest.Controls.Add(this.button36);
      this.dPnlTest.Controls.Add(this.button37);
      this.dPnlTest.Controls.Add(this.button34);
      this.dPnlTest.Controls.Add(this.button29);
      this.dPnlTest.Controls.Add(this.button30);
      this.dPnlTest.Controls.Add(this.button33);
      this.dPnlTest.Controls.Add(this.txg);
      this.dPnlTest.Controls.Add(this.button31);
      this.dPnlTest.Controls.Add(this.button28);
      this.dPnlTest.Controls.Add(this.button32);
      this.dPnlTest.Controls.Add(this.button27);
      this.dPnlTest.Controls.Add(this.button26);
      this.dPnlTest.Controls.Add(this.button25);
      this.dPnlTest.Controls.Add(this.btnFMRP);
      this.dPnlTest.Controls.Add(this.btnLsv);
      this.dPnlTest.Controls.Add(this.btnLock);
      this.dPnlTest.Controls.Add(this.btnLsc);
      this.dPnlTest.Controls.Add(this.btnAllDataLock);
      this.dPnlTest.Controls.Add(this.btnFinally);
      this.dPnlTest.Controls.Add(this.button6);
      this.dPnlTest.Controls.Add(this.cBxUseMsgInFun);
      this.dPnlTest.Controls.Add(this.BtnDelegate);
      this.dPnlTest.Controls.Add(this.cBxUseMsgOut);
      this.dPnlTest.Controls.Add(this.cBxUseMsgOutFun);
      this.dPnlTest.Controls.Add(this.cBxTry);
      this.dPnlTest.Controls.Add(this.btnRenzoku);
      this.dPnlTest.Controls.Add(this.cBxSQLStr);
      this.dPnlTest.Controls.Add(this.cBxKaience);
      this.dPnlTest.Controls.Add(this.button24);
      this.dPnlTest.Controls.Add(this.btnWebService);
      this.dPnlTest.Controls.Add(this.button23);
      this.dPnlTest.Controls.Add(this.cBxBatta);
      this.dPnlTest.Controls.Add(btnStreamReader);
      this.dPnlTest.Controls.Add(this.btnBatch);
      this.dPnlTest.Controls.Add(this.button16);
      this.dPnlTest.Controls.Add(this.cBxTry0);
      this.dPnlTest.Controls.Add(this.button7);
      this.dPnlTest.Controls.Add(this.button19);
      this.dPnlTest.Controls.Add(this.button17);
      this.dPnlTest.Controls.Add(this.btnIppatuNoTrans);
      this.dPnlTest.Controls.Add(this.button22);
      this.dPnlTest.Controls.Add(this.button21);
      this.dPnlTest.Controls.Add(this.cBxNoTrans);
      this.dPnlTest.Controls.Add(this.button18);
      this.dPnlTest.Controls.Add(this.button15);
      this.dPnlTest.Controls.Add(this.button20);
      this.dPnlTest.Controls.Add(this.btnIppatu);
      this.dPnlTest.Controls.Add(this.button14);
      this.dPnlTest.Controls.Add(this.button13);
      this.dPnlTest.Controls.Add(this.button12);
      this.dPnlTest.Controls.Add(this.button11);
      this.dPnlTest.Controls.Add(this.btnAdpUpdate);
      this.dPnlTest.Controls.Add(this.btnJoinDBardapter);
      this.dPnlTest.Controls.Add(this.cBxAbort);
      this.dPnlTest.Controls.Add(this.button8);
      this.dPnlTest.Controls.Add(this.button10);
      this.dPnlTest.Controls.Add(this.btnIQXCONT);
      this.dPnlTest.Controls.Add(this.button9);
      this.dPnlTest.Controls.Add(this.button5);
      this.dPnlTest.Controls.Add(this.BtnPrintDocument);
      this.dPnlTest.Controls.Add(this.btnOleDB);
      this.dPnlTest.Controls.Add(this.BtnTCntProp);
      this.dPnlTest.Controls.Add(this.SeikRcTest);
      this.dPnlTest.Controls.Add(this.button4);
      this.dPnlTest.Controls.Add(this.DecimalTest);
      this.dPnlTest.Controls.Add(this.btnLinQ);
      this.dPnlTest.Controls.Add(this.btnIQLong);
      this.dPnlTest.Controls.Add(this.btnDblDcm);
      this.dPnlTest.Controls.Add(this.button3);
      this.dPnlTest.Controls.Add(this.BtnIQ1);
      this.dPnlTest.Controls.Add(this.tBxMakefilter);
      this.dPnlTest.Controls.Add(this.BtnSelect);
      this.dPnlTest.Controls.Add(this.BtnIQRc);
      this.dPnlTest.Controls.Add(this.BtnErr8);
      this.dPnlTest.Controls.Add(this.BtnErr4);
      this.dPnlTest.Controls.Add(this.BtnIQ);
      this.dPnlTest.Controls.Add(this.checkBox2);
      this.dPnlTest.Controls.Add(this.button1);
      this.dPnlTest.Controls.Add(this.checkBox1);
      this.dPnlTest.Controls.Add(this.button2);
      this.dPnlTest.Controls.Add(this.BtnErr1);
      this.dPnlTest.Controls.Add(this.BtnErr7);
      this.dPnlTest.Controls.Add(this.BtnErr5);
      this.dPnlTest.Controls.Add(this.BtnErr2);
      this.dPnlTest.Controls.Add(this.BtnErr6);
      this.dPnlTest.Controls.Add(this.BtnErr3);
      this.dPnlTest.Location = new System.Drawing.Point(99, 64);
      this.dPnlTest.MinimumSize = new System.Drawing.Size(100, 28);
      this.dPnlTest.Name = "dPnlTest";
      this.dPnlTest.OriginalHeight = 0;
      this.dPnlTest.Padding = new System.Windows.Forms.Padding(2, 4, 2, 2);
      this.dPnlTest.Size = new System.Drawing.Size(745, 576);
      this.dPnlTest.TabIndex = 23;
      this.dPnlTest.TabStop = true;
      this.dPnlTest.Visible = false;
      // 
      // BtnDelegateB
      // 
      this.BtnDelegateB.Location = new System.Drawing.Point(651, 332);
      this.BtnDelegateB.Name = "BtnDelegateB";
      this.BtnDelegateB.Size = new System.Drawing.Size(75, 23);
      this.BtnDelegateB.TabIndex = 124;
      this.BtnDelegateB.Text = "DelegateB";
      this.BtnDelegateB.UseVisualStyleBackColor = true;
      this.BtnDelegateB.Click += new System.EventHandler(this.button44_Click);
      // 
      // BtnDelegateA
      // 
      this.BtnDelegateA.Location = new System.Drawing.Point(651, 300);
      this.BtnDelegateA.Name = "BtnDelegateA";
      this.BtnDelegateA.Size = new System.Drawing.Size(75, 23);
      this.BtnDelegateA.TabIndex = 123;
      this.BtnDelegateA.Text = "DelegateA";
      this.BtnDelegateA.UseVisualStyleBackColor = true;
      this.BtnDelegateA.Click += new System.EventHandler(this.button45_Click);
      // 
      // button39
      // 
      this.button39.Location = new System.Drawing.Point(607, 447);
      this.button39.Name = "button39";
      this.button39.Size = new System.Drawing.Size(75, 23);
      this.button39.TabIndex = 122;
      this.button39.Text = "バインディング";
      this.button39.UseVisualStyleBackColor = true;
      this.button39.Click += new System.EventHandler(this.button39_Click);
      // 
      // button38
      // 
      this.button38.Location = new System.Drawing.Point(652, 234);
      this.button38.Name = "button38";
      this.button38.Size = new System.Drawing.Size(75, 23);
      this.button38.TabIndex = 121;
      this.button38.Text = "OPRO List";
      this.button38.UseVisualStyleBackColor = true;
      this.button38.Click += new System.EventHandler(this.button38_Click);
      // 
      // button35
      // 
      this.button35.Location = new System.Drawing.Point(652, 145);
      this.button35.Name = "button35";
      this.button35.Size = new System.Drawing.Size(75, 23);
      this.button35.TabIndex = 118;
      this.button35.Text = "ExNonQ Err";
      this.button35.UseVisualStyleBackColor = true;
      this.button35.Click += new System.EventHandler(this.button36_Click);
      // 
      // button36
      // 
      this.button36.Location = new System.Drawing.Point(652, 176);
      this.button36.Name = "button36";
      this.button36.Size = new System.Drawing.Size(75, 23);
      this.button36.TabIndex = 119;
      this.button36.Text = "接続Close";
      this.button36.UseVisualStyleBackColor = true;
      this.button36.Click += new System.EventHandler(this.button34_Click);
      // 
      // button37
      // 
      this.button37.Location = new System.Drawing.Point(652, 205);
      this.button37.Name = "button37";
      this.button37.Size = new System.Drawing.Size(75, 23);
      this.button37.TabIndex = 120;
      this.button37.Text = "OPRO";
      this.button37.UseVisualStyleBackColor = true;
      this.button37.Click += new System.EventHandler(this.btnOleDataSet_Click);
      // 
      // button34
      // 
      this.button34.Location = new System.Drawing.Point(652, 114);
      this.button34.Name = "button34";
      this.button34.Size = new System.Drawing.Size(75, 23);
      this.button34.TabIndex = 117;
      this.button34.Text = "button34";
      this.button34.UseVisualStyleBackColor = true;
      this.button34.Click += new System.EventHandler(this.mBx_Validating);
      // 
      // button29
      // 
      this.button29.Location = new System.Drawing.Point(553, 259);
      this.button29.Name = "button29";
      this.button29.Size = new System.Drawing.Size(75, 23);
      this.button29.TabIndex = 111;
      this.button29.Text = "MaxIDRc";
      this.button29.UseVisualStyleBackColor = true;
      this.button29.Click += new System.EventHandler(this.button29_Click);
      // 
      // button30
      // 
      this.button30.Location = new System.Drawing.Point(370, 447);
      this.button30.Name = "button30";
      this.button30.Size = new System.Drawing.Size(75, 23);
      this.button30.TabIndex = 114;
      this.button30.Text = "WinUser";
      this.button30.UseVisualStyleBackColor = true;
      this.button30.Click += new System.EventHandler(this.button30_Click);
      // 
      // button33
      // 
      this.button33.Location = new System.Drawing.Point(652, 75);
      this.button33.Name = "button33";
      this.button33.Size = new System.Drawing.Size(75, 23);
      this.button33.TabIndex = 116;
      this.button33.Text = "ToolECテスト";
      this.button33.UseVisualStyleBackColor = true;
      this.button33.Click += new System.EventHandler(this.button35_Click);
      // 
      // txg
      // 
      this.txg.AllowUserToAddRows = false;
      this.txg.AllowUserToOrderColumns = true;
      this.txg.AllowUserToResizeRows = false;
      dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(209, 224, 237);
      this.txg.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
      this.txg.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.txg.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.txg.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;
      this.txg.EnableHeadersVisualStyles = false;
      this.txg.Location = new System.Drawing.Point(2, 476);
      this.txg.MultiSelect = false;
      this.txg.Name = "txg";
      this.txg.RowHeadersWidth = 21;
      this.txg.RowTemplate.Height = 21;
      this.txg.Size = new System.Drawing.Size(739, 96);
      this.txg.TabIndex = 47;
      // 
      // button31
      // 
      this.button31.Location = new System.Drawing.Point(370, 418);
      this.button31.Name = "button31";
      this.button31.Size = new System.Drawing.Size(75, 23);
      this.button31.TabIndex = 113;
      this.button31.Text = "Winユーザー名取得";
      this.button31.UseVisualStyleBackColor = true;
      this.button31.Click += new System.EventHandler(this.button31_Click);
      // 
      // button28
      // 
      this.button28.Location = new System.Drawing.Point(553, 229);
      this.button28.Name = "button28";
      this.button28.Size = new System.Drawing.Size(75, 23);
      this.button28.TabIndex = 110;
      this.button28.Text = "Pos";
      this.button28.UseVisualStyleBackColor = true;
      this.button28.Click += new System.EventHandler(this.button28_Click);
      // 
      // button32
      // 
      this.button32.Location = new System.Drawing.Point(652, 46);
      this.button32.Name = "button32";
      this.button32.Size = new System.Drawing.Size(75, 23);
      this.button32.TabIndex = 115;
      this.button32.Text = "ToolEC初期化";
      this.button32.UseVisualStyleBackColor = true;
      this.button32.Click += new System.EventHandler(this.button33_Click);
      // 
      // button27
      // 
      this.button27.Location = new System.Drawing.Point(554, 199);
      this.button27.Name = "button27";
      this.button27.Size = new System.Drawing.Size(75, 23);
      this.button27.TabIndex = 109;
      this.button27.Text = "Dict_Speed";
      this.button27.UseVisualStyleBackColor = true;
      this.button27.Click += new System.EventHandler(this.Dict_Speed_Click);
      // 
      // button26
      // 
      this.button26.Location = new System.Drawing.Point(554, 175);
      this.button26.Name = "button26";
      this.button26.Size = new System.Drawing.Size(75, 23);
      this.button26.TabIndex = 108;
      this.button26.Text = "Dict_Make";
      this.button26.UseVisualStyleBackColor = true;
      this.button26.Click += new System.EventHandler(this.Dict_Make_Click);
      // 
      // button25
      // 
      this.button25.Location = new System.Drawing.Point(554, 131);
      this.button25.Name = "button25";
      this.button25.Size = new System.Drawing.Size(75, 23);
      this.button25.TabIndex = 107;
      this.button25.Text = "Terminate";
      this.button25.UseVisualStyleBackColor = true;
      this.button25.Click += new System.EventHandler(this.button25_Click);
      // 
      // btnFMRP
      // 
      this.btnFMRP.Location = new System.Drawing.Point(560, 93);
      this.btnFMRP.Name = "btnFMRP";
      this.btnFMRP.Size = new System.Drawing.Size(75, 23);
      this.btnFMRP.TabIndex = 106;
      this.btnFMRP.Text = "FMRP";
      this.btnFMRP.UseVisualStyleBackColor = true;
      this.btnFMRP.Click += new System.EventHandler(this.btnFMRP_Click);
      // 
      // btnLsv
      // 
      this.btnLsv.Location = new System.Drawing.Point(560, 64);
      this.btnLsv.Name = "btnLsv";
      this.btnLsv.Size = new System.Drawing.Size(75, 23);
      this.btnLsv.TabIndex = 105;
      this.btnLsv.Text = "LService";
      this.btnLsv.UseVisualStyleBackColor = true;
      this.btnLsv.Click += new System.EventHandler(this.btnLsv_Click);
      // 
      // btnLock
      // 
      this.btnLock.Location = new System.Drawing.Point(243, 408);
      this.btnLock.Name = "排他制御";
      this.btnLock.Size = new System.Drawing.Size(93, 23);
      this.btnLock.TabIndex = 101;
      this.btnLock.Text = "排他制御";
      this.btnLock.UseVisualStyleBackColor = true;
      this.btnLock.Click += new System.EventHandler(this.btnLock_Click);
      // 
      // btnLsc
      // 
      this.btnLsc.Location = new System.Drawing.Point(560, 36);
      this.btnLsc.Name = "btnLsc";
      this.btnLsc.Size = new System.Drawing.Size(75, 23);
      this.btnLsc.TabIndex = 104;
      this.btnLsc.Text = "LClient";
      this.btnLsc.UseVisualStyleBackColor = true;
      this.btnLsc.Click += new System.EventHandler(this.btnLsc_Click);
      // 
      // btnAllDataLock
      // 
      this.btnAllDataLock.Location = new System.Drawing.Point(242, 433);
      this.btnAllDataLock.Name = "AllDataの排他";
      this.btnAllDataLock.Size = new System.Drawing.Size(94, 23);
      this.btnAllDataLock.TabIndex = 102;
      this.btnAllDataLock.Text = "AllDataの排他";
      this.btnAllDataLock.UseVisualStyleBackColor = true;
      this.btnAllDataLock.Click += new System.EventHandler(this.btnAllDataLock_Click);
      // 
      // btnFinally
      // 
      this.btnFinally.Location = new System.Drawing.Point(441, 259);
      this.btnFinally.Name = "finallの動き";
      this.btnFinally.Size = new System.Drawing.Size(106, 23);
      this.btnFinally.TabIndex = 100;
      this.btnFinally.Text = "finallの動き";
      this.btnFinally.UseVisualStyleBackColor = true;
      this.btnFinally.Click += new System.EventHandler(this.button49_Click);
      // 
      // button6
      // 
      this.button6.Location = new System.Drawing.Point(67, 442);
      this.button6.Name = "button6";
      this.button6.Size = new System.Drawing.Size(136, 23);
      this.button6.TabIndex = 103;
      this.button6.Text = "タイムアウト時間の変更";
      this.button6.UseVisualStyleBackColor = true;
      this.button6.Click += new System.EventHandler(this.btnTimeout_Click);
      // 
      // cBxUseMsgInFun
      // 
      this.cBxUseMsgInFun._PropertyName = "";
      this.cBxUseMsgInFun._Text = "Subメソッド内のエラー";
      this.cBxUseMsgInFun._UseSSBinding = false;
      this.cBxUseMsgInFun.AutoSize = true;
      this.cBxUseMsgInFun.Location = new System.Drawing.Point(485, 363);
      this.cBxUseMsgInFun.Name = "Subメソッド内のエラー";
      this.cBxUseMsgInFun.Size = new System.Drawing.Size(125, 16);
      this.cBxUseMsgInFun.TabIndex = 94;
      this.cBxUseMsgInFun.Text = "Subメソッド内のエラー";
      this.cBxUseMsgInFun.UseVisualStyleBackColor = true;
      // 
      // BtnDelegate
      // 
      this.BtnDelegate.Location = new System.Drawing.Point(330, 126);
      this.BtnDelegate.Name = "BtnDelegate";
      this.BtnDelegate.Size = new System.Drawing.Size(85, 23);
      this.BtnDelegate.TabIndex = 97;
      this.BtnDelegate.Text = "メソッドの引数";
      this.BtnDelegate.UseVisualStyleBackColor = true;
      this.BtnDelegate.Click += new System.EventHandler(this.btnT_F_Click);
      // 
      // cBxUseMsgOut
      // 
      this.cBxUseMsgOut._PropertyName = "";
      this.cBxUseMsgOut._Text = "MsgDglを出す";
      this.cBxUseMsgOut._UseSSBinding = false;
      this.cBxUseMsgOut.AutoSize = true;
      this.cBxUseMsgOut.Location = new System.Drawing.Point(485, 413);
      this.cBxUseMsgOut.Name = "MsgDglを出す";
      this.cBxUseMsgOut.Size = new System.Drawing.Size(93, 16);
      this.cBxUseMsgOut.TabIndex = 99;
      this.cBxUseMsgOut.Text = "MsgDglを出す";
      this.cBxUseMsgOut.UseVisualStyleBackColor = true;
      // 
      // cBxUseMsgOutFun
      // 
      this.cBxUseMsgOutFun._PropertyName = "";
      this.cBxUseMsgOutFun._Text = "MsgSを出す\r\n";
      this.cBxUseMsgOutFun._UseSSBinding = false;
      this.cBxUseMsgOutFun.AutoSize = true;
      this.cBxUseMsgOutFun.Location = new System.Drawing.Point(485, 395);
      this.cBxUseMsgOutFun.Name = "MsgSを出す";
      this.cBxUseMsgOutFun.Size = new System.Drawing.Size(83, 16);
      this.cBxUseMsgOutFun.TabIndex = 98;
      this.cBxUseMsgOutFun.Text = "MsgSを出す\r\n";
      this.cBxUseMsgOutFun.UseVisualStyleBackColor = true;
      // 
      // cBxTry
      // 
      this.cBxTry._PropertyName = "";
      this.cBxTry._Text = "try有り";
      this.cBxTry._UseSSBinding = false;
      this.cBxTry.AutoSize = true;
      this.cBxTry.Location = new System.Drawing.Point(485, 379);
      this.cBxTry.Name = "try有り";
      this.cBxTry.Size = new System.Drawing.Size(58, 16);
      this.cBxTry.TabIndex = 96;
      this.cBxTry.Text = "try有り";
      this.cBxTry.UseVisualStyleBackColor = true;
      // 
      // btnRenzoku
      // 
      this.btnRenzoku.Location = new System.Drawing.Point(370, 384);
      this.btnRenzoku.Name = "連続取込";
      this.btnRenzoku.Size = new System.Drawing.Size(107, 23);
      this.btnRenzoku.TabIndex = 95;
      this.btnRenzoku.Text = "連続取込";
      this.btnRenzoku.UseVisualStyleBackColor = true;
      this.btnRenzoku.Click += new System.EventHandler(this.btnRenzoku_Click);
      // 
      // cBxSQLStr
      // 
      this.cBxSQLStr._PropertyName = "";
      this.cBxSQLStr._Text = "SQLエラー";
      this.cBxSQLStr._UseSSBinding = false;
      this.cBxSQLStr.AutoSize = true;
      this.cBxSQLStr.Location = new System.Drawing.Point(485, 348);
      this.cBxSQLStr.Name = "SQLErr";
      this.cBxSQLStr.Size = new System.Drawing.Size(72, 16);
      this.cBxSQLStr.TabIndex = 92;
      this.cBxSQLStr.Text = "SQLエラー";
      this.cBxSQLStr.UseVisualStyleBackColor = true;
      // 
      // cBxKaience
      // 
      this.cBxKaience._PropertyName = "";
      this.cBxKaience._Text = "予期せぬエラー";
      this.cBxKaience._UseSSBinding = false;
      this.cBxKaience.AutoSize = true;
      this.cBxKaience.Location = new System.Drawing.Point(485, 334);
      this.cBxKaience.Name = "予期せぬエラー";
      this.cBxKaience.Size = new System.Drawing.Size(95, 16);
      this.cBxKaience.TabIndex = 91;
      this.cBxKaience.Text = "予期せぬエラー";
      this.cBxKaience.UseVisualStyleBackColor = true;
      // 
      // button24
      // 
      this.button24.Location = new System.Drawing.Point(17, 411);
      this.button24.Name = "button24";
      this.button24.Size = new System.Drawing.Size(82, 21);
      this.button24.TabIndex = 85;
      this.button24.Text = "SQLAnalyze";
      this.button24.UseVisualStyleBackColor = true;
      this.button24.Click += new System.EventHandler(this.button24_Click);
      // 
      // btnWebService
      // 
      this.btnWebService.Location = new System.Drawing.Point(137, 385);
      this.btnWebService.Name = "btnWebService";
      this.btnWebService.Size = new System.Drawing.Size(75, 23);
      this.btnWebService.TabIndex = 86;
      this.btnWebService.Text = "WebService";
      this.btnWebService.UseVisualStyleBackColor = true;
      this.btnWebService.Click += new System.EventHandler(this.WebService_Click);
      // 
      // button23
      // 
      this.button23.Location = new System.Drawing.Point(137, 356);
      this.button23.Name = "button23";
      this.button23.Size = new System.Drawing.Size(75, 23);
      this.button23.TabIndex = 83;
      this.button23.Text = "SeedTest";
      this.button23.UseVisualStyleBackColor = true;
      this.button23.Click += new System.EventHandler(this.button23_Click);
      // 
      // cBxBatta
      // 
      this.cBxBatta._PropertyName = "";
      this.cBxBatta._Text = "致命的エラー";
      this.cBxBatta._UseSSBinding = false;
      this.cBxBatta.AutoSize = true;
      this.cBxBatta.Location = new System.Drawing.Point(485, 319);
      this.cBxBatta.Name = "致命的エラー";
      this.cBxBatta.Size = new System.Drawing.Size(87, 16);
      this.cBxBatta.TabIndex = 89;
      this.cBxBatta.Text = "致命的エラー";
      this.cBxBatta.UseVisualStyleBackColor = true;
      // 
      // btnBatch
      // 
      this.btnBatch.Location = new System.Drawing.Point(370, 359);
      this.btnBatch.Name = "バッチ処理の書き方";
      this.btnBatch.Size = new System.Drawing.Size(107, 23);
      this.btnBatch.TabIndex = 93;
      this.btnBatch.Text = "バッチ処理の書き方";
      this.btnBatch.UseVisualStyleBackColor = true;
      this.btnBatch.Click += new System.EventHandler(this.btnBatch_Click);
      // 
      // button16
      // 
      this.button16.Location = new System.Drawing.Point(316, 266);
      this.button16.Name = "button16";
      this.button16.Size = new System.Drawing.Size(75, 23);
      this.button16.TabIndex = 80;
      this.button16.Text = "DoinfCancel";
      this.button16.UseVisualStyleBackColor = true;
      this.button16.Click += new System.EventHandler(this.button16_Click);
      // 
      // cBxTry0
      // 
      this.cBxTry0._PropertyName = "";
      this.cBxTry0._Text = "軽いエラー";
      this.cBxTry0._UseSSBinding = false;
      this.cBxTry0.AutoSize = true;
      this.cBxTry0.Location = new System.Drawing.Point(485, 304);
      this.cBxTry0.Name = "軽いエラー";
      this.cBxTry0.Size = new System.Drawing.Size(73, 16);
      this.cBxTry0.TabIndex = 88;
      this.cBxTry0.Text = "軽いエラー";
      this.cBxTry0.UseVisualStyleBackColor = true;
      // 
      // button7
      // 
      this.button7.Location = new System.Drawing.Point(17, 142);
      this.button7.Name = "button7";
      this.button7.Size = new System.Drawing.Size(107, 23);
      this.button7.TabIndex = 44;
      this.button7.Text = "Rc方式SpeedTest";
      this.button7.UseVisualStyleBackColor = true;
      // 
      // button19
      // 
      this.button19.Location = new System.Drawing.Point(316, 191);
      this.button19.Name = "button19";
      this.button19.Size = new System.Drawing.Size(75, 23);
      this.button19.TabIndex = 77;
      this.button19.Text = "ErrSet";
      this.button19.UseVisualStyleBackColor = true;
      this.button19.Click += new System.EventHandler(this.ErrSet2_Click);
      // 
      // button17
      // 
      this.button17.Location = new System.Drawing.Point(316, 240);
      this.button17.Name = "button17";
      this.button17.Size = new System.Drawing.Size(75, 23);
      this.button17.TabIndex = 79;
      this.button17.Text = "isDoingOther";
      this.button17.UseVisualStyleBackColor = true;
      this.button17.Click += new System.EventHandler(this.isDoingOther2_Click);
      // 
      // btnIppatuNoTrans
      // 
      this.btnIppatuNoTrans.Location = new System.Drawing.Point(370, 330);
      this.btnIppatuNoTrans.Name = "一発Trnなし";
      this.btnIppatuNoTrans.Size = new System.Drawing.Size(107, 23);
      this.btnIppatuNoTrans.TabIndex = 90;
      this.btnIppatuNoTrans.Text = "一発Trnなし";
      this.btnIppatuNoTrans.UseVisualStyleBackColor = true;
      this.btnIppatuNoTrans.Click += new System.EventHandler(this.button12_Click);
      // 
      // button22
      // 
      this.button22.Location = new System.Drawing.Point(240, 340);
      this.button22.Name = "button22";
      this.button22.Size = new System.Drawing.Size(75, 23);
      this.button22.TabIndex = 82;
      this.button22.Text = "TRc作成";
      this.button22.UseVisualStyleBackColor = true;
      this.button22.Click += new System.EventHandler(this.button22_Click);
      // 
      // button21
      // 
      this.button21.Location = new System.Drawing.Point(241, 309);
      this.button21.Name = "button21";
      this.button21.Size = new System.Drawing.Size(75, 23);
      this.button21.TabIndex = 81;
      this.button21.Text = "ClearAllDoing";
      this.button21.UseVisualStyleBackColor = true;
      this.button21.Click += new System.EventHandler(this.button21_Click);
      // 
      // cBxNoTrans
      // 
      this.cBxNoTrans._PropertyName = "";
      this.cBxNoTrans._Text = "Transを使わない";
      this.cBxNoTrans._UseSSBinding = false;
      this.cBxNoTrans.AutoSize = true;
      this.cBxNoTrans.Location = new System.Drawing.Point(333, 95);
      this.cBxNoTrans.Name = "cBxNoTrans";
      this.cBxNoTrans.Size = new System.Drawing.Size(104, 16);
      this.cBxNoTrans.TabIndex = 69;
      this.cBxNoTrans.Text = "Transを使わない";
      this.cBxNoTrans.UseVisualStyleBackColor = true;
      // 
      // button18
      // 
      this.button18.Location = new System.Drawing.Point(316, 216);
      this.button18.Name = "button18";
      this.button18.Size = new System.Drawing.Size(75, 23);
      this.button18.TabIndex = 78;
      this.button18.Text = "Reset";
      this.button18.UseVisualStyleBackColor = true;
      this.button18.Click += new System.EventHandler(this.Reset2_Click);
      // 
      // button15
      // 
      this.button15.Location = new System.Drawing.Point(240, 266);
      this.button15.Name = "button15";
      this.button15.Size = new System.Drawing.Size(75, 23);
      this.button15.TabIndex = 75;
      this.button15.Text = "DoinfCancel";
      this.button15.UseVisualStyleBackColor = true;
      this.button15.Click += new System.EventHandler(this.button15_Click);
      // 
      // button20
      // 
      this.button20.Location = new System.Drawing.Point(316, 166);
      this.button20.Name = "button20";
      this.button20.Size = new System.Drawing.Size(75, 23);
      this.button20.TabIndex = 76;
      this.button20.Text = "DoingSet";
      this.button20.UseVisualStyleBackColor = true;
      this.button20.Click += new System.EventHandler(this.DoingSet2_Click);
      // 
      // btnIppatu
      // 
      this.btnIppatu.Location = new System.Drawing.Point(370, 305);
      this.btnIppatu.Name = "一発処理の書き方";
      this.btnIppatu.Size = new System.Drawing.Size(107, 23);
      this.btnIppatu.TabIndex = 87;
      this.btnIppatu.Text = "一発処理の書き方";
      this.btnIppatu.UseVisualStyleBackColor = true;
      this.btnIppatu.Click += new System.EventHandler(this.BtnErr1_Click);
      // 
      // button14
      // 
      this.button14.Location = new System.Drawing.Point(240, 240);
      this.button14.Name = "button14";
      this.button14.Size = new System.Drawing.Size(75, 23);
      this.button14.TabIndex = 73;
      this.button14.Text = "isDoingOther";
      this.button14.UseVisualStyleBackColor = true;
      this.button14.Click += new System.EventHandler(this.isDoingOther_Click);
      // 
      // button13
      // 
      this.button13.Location = new System.Drawing.Point(240, 216);
      this.button13.Name = "button13";
      this.button13.Size = new System.Drawing.Size(75, 23);
      this.button13.TabIndex = 72;
      this.button13.Text = "Reset";
      this.button13.UseVisualStyleBackColor = true;
      this.button13.Click += new System.EventHandler(this.Reset_Click);
      // 
      // button12
      // 
      this.button12.Location = new System.Drawing.Point(240, 191);
      this.button12.Name = "button12";
      this.button12.Size = new System.Drawing.Size(75, 23);
      this.button12.TabIndex = 71;
      this.button12.Text = "ErrSet";
      this.button12.UseVisualStyleBackColor = true;
      this.button12.Click += new System.EventHandler(this.ErrSet_Click);
      // 
      // button11
      // 
      this.button11.Location = new System.Drawing.Point(240, 166);
      this.button11.Name = "button11";
      this.button11.Size = new System.Drawing.Size(75, 23);
      this.button11.TabIndex = 70;
      this.button11.Text = "DoingSet";
      this.button11.UseVisualStyleBackColor = true;
      this.button11.Click += new System.EventHandler(this.DoingSet_Click);
      // 
      // btnAdpUpdate
      // 
      this.btnAdpUpdate.Location = new System.Drawing.Point(243, 61);
      this.btnAdpUpdate.Name = "btnAdpUpdate";
      this.btnAdpUpdate.Size = new System.Drawing.Size(75, 23);
      this.btnAdpUpdate.TabIndex = 63;
      this.btnAdpUpdate.Text = "ContUpdate";
      this.btnAdpUpdate.UseVisualStyleBackColor = true;
      this.btnAdpUpdate.Click += new System.EventHandler(this.btnAdpUpdate_Click);
      // 
      // btnJoinDBardapter
      // 
      this.btnJoinDBardapter.Location = new System.Drawing.Point(241, 90);
      this.btnJoinDBardapter.Name = "btnJoinDBardapter";
      this.btnJoinDBardapter.Size = new System.Drawing.Size(82, 23);
      this.btnJoinDBardapter.TabIndex = 64;
      this.btnJoinDBardapter.Text = "JoinDBAdapter";
      this.btnJoinDBardapter.UseVisualStyleBackColor = true;
      // 
      // cBxAbort
      // 
      this.cBxAbort._PropertyName = "";
      this.cBxAbort._Text = "Abort";
      this.cBxAbort._UseSSBinding = false;
      this.cBxAbort.AutoSize = true;
      this.cBxAbort.Location = new System.Drawing.Point(333, 75);
      this.cBxAbort.Name = "cBxAbort";
      this.cBxAbort.Size = new System.Drawing.Size(52, 16);
      this.cBxAbort.TabIndex = 68;
      this.cBxAbort.Text = "Abort";
      this.cBxAbort.UseVisualStyleBackColor = true;
      // 
      // button8
      // 
      this.button8.Location = new System.Drawing.Point(242, 118);
      this.button8.Name = "button8";
      this.button8.Size = new System.Drawing.Size(75, 23);
      this.button8.TabIndex = 65;
      this.button8.Text = "AddBtn";
      this.button8.UseVisualStyleBackColor = true;
      this.button8.Click += new System.EventHandler(this.button6_Click);
      // 
      // button10
      // 
      this.button10.Location = new System.Drawing.Point(333, 45);
      this.button10.Name = "button10";
      this.button10.Size = new System.Drawing.Size(75, 23);
      this.button10.TabIndex = 67;
      this.button10.Text = "エラーテスト";
      this.button10.UseVisualStyleBackColor = true;
      this.button10.Click += new System.EventHandler(this.button10_Click);
      // 
      // btnIQXCONT
      // 
      this.btnIQXCONT.BackColor = System.Drawing.Color.Salmon;
      this.btnIQXCONT.Location = new System.Drawing.Point(137, 143);
      this.btnIQXCONT.Name = "btnIQXCONT";
      this.btnIQXCONT.Size = new System.Drawing.Size(94, 23);
      this.btnIQXCONT.TabIndex = 42;
      this.btnIQXCONT.Text = "IQ_XCont";
      this.btnIQXCONT.UseVisualStyleBackColor = false;
      this.btnIQXCONT.Click += new System.EventHandler(this.IQ_XCont_Click);
      // 
      // button9
      // 
      this.button9.BackColor = System.Drawing.Color.Salmon;
      this.button9.Location = new System.Drawing.Point(137, 172);
      this.button9.Name = "button9";
      this.button9.Size = new System.Drawing.Size(75, 23);
      this.button9.TabIndex = 66;
      this.button9.Text = "InputQueryテスト";
      this.button9.UseVisualStyleBackColor = false;
      this.button9.Click += new System.EventHandler(this.button2_Click);
      // 
      // button5
      // 
      this.button5.Location = new System.Drawing.Point(17, 174);
      this.button5.Name = "button5";
      this.button5.Size = new System.Drawing.Size(107, 23);
      this.button5.TabIndex = 46;
      this.button5.Text = "ガベージコレクション";
      this.button5.UseVisualStyleBackColor = true;
      this.button5.Click += new System.EventHandler(this.btnGC_Click);
      // 
      // BtnPrintDocument
      // 
      this.BtnPrintDocument.Location = new System.Drawing.Point(137, 289);
      this.BtnPrintDocument.Name = "BtnPrintDocument";
      this.BtnPrintDocument.Size = new System.Drawing.Size(75, 23);
      this.BtnPrintDocument.TabIndex = 56;
      this.BtnPrintDocument.Text = "PrintDocument";
      this.BtnPrintDocument.UseVisualStyleBackColor = true;
      this.BtnPrintDocument.Click += new System.EventHandler(this.btnPrintDocument_Click);
      // 
      // btnOleDB
      // 
      this.btnOleDB.Location = new System.Drawing.Point(137, 324);
      this.btnOleDB.Name = "btnOleDB";
      this.btnOleDB.Size = new System.Drawing.Size(75, 23);
      this.btnOleDB.TabIndex = 62;
      this.btnOleDB.Text = "OleDB";
      this.btnOleDB.UseVisualStyleBackColor = true;
      this.btnOleDB.Click += new System.EventHandler(this.btnOleDB_Click);
      // 
      // BtnTCntProp
      // 
      this.BtnTCntProp.Location = new System.Drawing.Point(243, 32);
      this.BtnTCntProp.Name = "BtnTCntProp";
      this.BtnTCntProp.Size = new System.Drawing.Size(75, 23);
      this.BtnTCntProp.TabIndex = 61;
      this.BtnTCntProp.Text = "TCntProp";
      this.BtnTCntProp.UseVisualStyleBackColor = true;
      this.BtnTCntProp.Click += new System.EventHandler(this.btnFldMake_Click);
      // 
      // SeikRcTest
      // 
      this.SeikRcTest.Location = new System.Drawing.Point(19, 374);
      this.SeikRcTest.Name = "SeikRcTest";
      this.SeikRcTest.Size = new System.Drawing.Size(75, 23);
      this.SeikRcTest.TabIndex = 50;
      this.SeikRcTest.Text = "SeikRcTest";
      this.SeikRcTest.UseVisualStyleBackColor = true;
      this.SeikRcTest.Click += new System.EventHandler(this.btnSeikRcTest_Click);
      // 
      // button4
      // 
      this.button4.Location = new System.Drawing.Point(17, 345);
      this.button4.Name = "button4";
      this.button4.Size = new System.Drawing.Size(107, 23);
      this.button4.TabIndex = 43;
      this.button4.Text = "List";
      this.button4.UseVisualStyleBackColor = true;
      this.button4.Click += new System.EventHandler(this.button4_Click);
      // 
      // DecimalTest
      // 
      this.DecimalTest.Location = new System.Drawing.Point(137, 248);
      this.DecimalTest.Name = "DecimalTest";
      this.DecimalTest.Size = new System.Drawing.Size(94, 23);
      this.DecimalTest.TabIndex = 49;
      this.DecimalTest.Text = "DecimalTest";
      this.DecimalTest.UseVisualStyleBackColor = true;
      this.DecimalTest.Click += new System.EventHandler(this.btnDecimal_Click);
      // 
      // btnLinQ
      // 
      this.btnLinQ.Location = new System.Drawing.Point(17, 203);
      this.btnLinQ.Name = "btnLinQ";
      this.btnLinQ.Size = new System.Drawing.Size(75, 23);
      this.btnLinQ.TabIndex = 38;
      this.btnLinQ.Text = "LinQ";
      this.btnLinQ.UseVisualStyleBackColor = true;
      this.btnLinQ.Click += new System.EventHandler(this.btnTable_Click);
      // 
      // btnIQLong
      // 
      this.btnIQLong.BackColor = System.Drawing.Color.Salmon;
      this.btnIQLong.Location = new System.Drawing.Point(137, 114);
      this.btnIQLong.Name = "btnIQLong";
      this.btnIQLong.Size = new System.Drawing.Size(94, 23);
      this.btnIQLong.TabIndex = 41;
      this.btnIQLong.Text = "長文のコメント";
      this.btnIQLong.UseVisualStyleBackColor = false;
      this.btnIQLong.Click += new System.EventHandler(this.IQLong_Click);
      // 
      // btnDblDcm
      // 
      this.btnDblDcm.Location = new System.Drawing.Point(137, 219);
      this.btnDblDcm.Name = "btnDblDcm";
      this.btnDblDcm.Size = new System.Drawing.Size(94, 23);
      this.btnDblDcm.TabIndex = 48;
      this.btnDblDcm.Text = "Double Decimal";
      this.btnDblDcm.UseVisualStyleBackColor = true;
      this.btnDblDcm.Click += new System.EventHandler(this.btnND_Click);
      // 
      // button3
      // 
      this.button3.Location = new System.Drawing.Point(17, 315);
      this.button3.Name = "button3";
      this.button3.Size = new System.Drawing.Size(107, 23);
      this.button3.TabIndex = 37;
      this.button3.Text = "CreateTable";
      this.button3.UseVisualStyleBackColor = true;
      this.button3.Click += new System.EventHandler(this.button3_Click);
      // 
      // BtnIQ1
      // 
      this.BtnIQ1.BackColor = System.Drawing.Color.Salmon;
      this.BtnIQ1.Location = new System.Drawing.Point(137, 58);
      this.BtnIQ1.Name = "BtnIQ1";
      this.BtnIQ1.Size = new System.Drawing.Size(94, 23);
      this.BtnIQ1.TabIndex = 33;
      this.BtnIQ1.Text = "InpuQuery 1件";
      this.BtnIQ1.UseVisualStyleBackColor = false;
      this.BtnIQ1.Click += new System.EventHandler(this.BtnIQ1_Click);
      // 
      // tBxMakefilter
      // 
      this.tBxMakefilter.Location = new System.Drawing.Point(10, 283);
      this.tBxMakefilter.Name = "tBxMakefilter";
      this.tBxMakefilter.Size = new System.Drawing.Size(100, 19);
      this.tBxMakefilter.TabIndex = 39;
      // 
      // BtnSelect
      // 
      this.BtnSelect.Location = new System.Drawing.Point(17, 234);
      this.BtnSelect.Name = "BtnSelect";
      this.BtnSelect.Size = new System.Drawing.Size(102, 23);
      this.BtnSelect.TabIndex = 35;
      this.BtnSelect.Text = "DataTable.Select";
      this.BtnSelect.UseVisualStyleBackColor = true;
      this.BtnSelect.Click += new System.EventHandler(this.btnLinQ_Click);
      // 
      // BtnIQRc
      // 
      this.BtnIQRc.BackColor = System.Drawing.Color.Salmon;
      this.BtnIQRc.Location = new System.Drawing.Point(137, 87);
      this.BtnIQRc.Name = "BtnIQRc";
      this.BtnIQRc.Size = new System.Drawing.Size(94, 23);
      this.BtnIQRc.TabIndex = 34;
      this.BtnIQRc.Text = "InputQuery Rc";
      this.BtnIQRc.UseVisualStyleBackColor = false;
      this.BtnIQRc.Click += new System.EventHandler(this.BtnIQRc_Click);
      // 
      // BtnErr8
      // 
      this.BtnErr8.Location = new System.Drawing.Point(440, 229);
      this.BtnErr8.Name = "BtnErr8";
      this.BtnErr8.Size = new System.Drawing.Size(107, 23);
      this.BtnErr8.TabIndex = 36;
      this.BtnErr8.Text = "AbortList";
      this.BtnErr8.UseVisualStyleBackColor = true;
      this.BtnErr8.Click += new System.EventHandler(this.AbortList_Click);
      // 
      // BtnErr4
      // 
      this.BtnErr4.Location = new System.Drawing.Point(440, 119);
      this.BtnErr4.Name = "BtnErr4";
      this.BtnErr4.Size = new System.Drawing.Size(107, 23);
      this.BtnErr4.TabIndex = 28;
      this.BtnErr4.Text = "SQL文のエラー";
      this.BtnErr4.UseVisualStyleBackColor = true;
      this.BtnErr4.Click += new System.EventHandler(this.AbortList_Click);
      // 
      // BtnIQ
      // 
      this.BtnIQ.BackColor = System.Drawing.Color.Salmon;
      this.BtnIQ.Location = new System.Drawing.Point(137, 32);
      this.BtnIQ.Name = "BtnIQ";
      this.BtnIQ.Size = new System.Drawing.Size(94, 23);
      this.BtnIQ.TabIndex = 32;
      this.BtnIQ.Text = "InpuQuery 4件";
      this.BtnIQ.UseVisualStyleBackColor = false;
      this.BtnIQ.Click += new System.EventHandler(this.BtnIQ_Click);
      // 
      // checkBox2
      // 
      this.checkBox2._PropertyName = "";
      this.checkBox2._Text = "SQLCheckイベントハンドラ";
      this.checkBox2._UseSSBinding = false;
      this.checkBox2.AutoSize = true;
      this.checkBox2.Location = new System.Drawing.Point(3, 122);
      this.checkBox2.Name = "checkBox2";
      this.checkBox2.Size = new System.Drawing.Size(149, 16);
      this.checkBox2.TabIndex = 5;
      this.checkBox2.Text = "SQLCheckイベントハンドラ";
      this.checkBox2.UseVisualStyleBackColor = true;
      // 
      // button1
      // 
      this.button1.Location = new System.Drawing.Point(24, 43);
      this.button1.Name = "button1";
      this.button1.Size = new System.Drawing.Size(75, 23);
      this.button1.TabIndex = 2;
      this.button1.Text = "カウンター";
      this.button1.UseVisualStyleBackColor = true;
      this.button1.Click += new System.EventHandler(this.btnCounter_Click);
      // 
      // checkBox1
      // 
      this.checkBox1._PropertyName = "";
      this.checkBox1._Text = "メッセージあり";
      this.checkBox1._UseSSBinding = false;
      this.checkBox1.AutoSize = true;
      this.checkBox1.Checked = true;
      this.checkBox1.CheckState = System.Windows.Forms.CheckState.Checked;
      this.checkBox1.Location = new System.Drawing.Point(24, 68);
      this.checkBox1.Name = "checkBox1";
      this.checkBox1.Size = new System.Drawing.Size(87, 16);
      this.checkBox1.TabIndex = 4;
      this.checkBox1.Text = "メッセージあり";
      this.checkBox1.UseVisualStyleBackColor = true;
      // 
      // button2
      // 
      this.button2.Location = new System.Drawing.Point(24, 90);
      this.button2.Name = "button2";
      this.button2.Size = new System.Drawing.Size(75, 23);
      this.button2.TabIndex = 3;
      this.button2.Text = "GetCurrentRc";
      this.button2.UseVisualStyleBackColor = true;
      this.button2.Click += new System.EventHandler(this.btnGetCurrent_Click);
      // 
      // BtnErr1
      // 
      this.BtnErr1.Location = new System.Drawing.Point(441, 36);
      this.BtnErr1.Name = "BtnErr1";
      this.BtnErr1.Size = new System.Drawing.Size(107, 23);
      this.BtnErr1.TabIndex = 24;
      this.BtnErr1.Text = "Err詳細付き";
      this.BtnErr1.UseVisualStyleBackColor = true;
      this.BtnErr1.Click += new System.EventHandler(this.AbortList_Click);
      // 
      // BtnErr7
      // 
      this.BtnErr7.Location = new System.Drawing.Point(440, 200);
      this.BtnErr7.Name = "BtnErr7";
      this.BtnErr7.Size = new System.Drawing.Size(107, 23);
      this.BtnErr7.TabIndex = 31;
      this.BtnErr7.Text = "Extが2回";
      this.BtnErr7.UseVisualStyleBackColor = true;
      this.BtnErr7.Click += new System.EventHandler(this.AbortList_Click);
      // 
      // BtnErr5
      // 
      this.BtnErr5.Location = new System.Drawing.Point(441, 145);
      this.BtnErr5.Name = "BtnErr5";
      this.BtnErr5.Size = new System.Drawing.Size(107, 23);
      this.BtnErr5.TabIndex = 29;
      this.BtnErr5.Text = "中でErrExit";
      this.BtnErr5.UseVisualStyleBackColor = true;
      this.BtnErr5.Click += new System.EventHandler(this.AbortList_Click);
      // 
      // BtnErr2
      // 
      this.BtnErr2.Location = new System.Drawing.Point(441, 60);
      this.BtnErr2.Name = "BtnErr2";
      this.BtnErr2.Size = new System.Drawing.Size(107, 23);
      this.BtnErr2.TabIndex = 26;
      this.BtnErr2.Text = "Err詳細なし";
      this.BtnErr2.UseVisualStyleBackColor = true;
      this.BtnErr2.Click += new System.EventHandler(this.AbortList_Click);
      // 
      // BtnErr6
      // 
      this.BtnErr6.Location = new System.Drawing.Point(440, 172);
      this.BtnErr6.Name = "BtnErr6";
      this.BtnErr6.Size = new System.Drawing.Size(107, 23);
      this.BtnErr6.TabIndex = 30;
      this.BtnErr6.Text = "中でMsg";
      this.BtnErr6.UseVisualStyleBackColor = true;
      this.BtnErr6.Click += new System.EventHandler(this.AbortList_Click);
      // 
      // BtnErr3
      // 
      this.BtnErr3.Location = new System.Drawing.Point(441, 89);
      this.BtnErr3.Name = "BtnErr3";
      this.BtnErr3.Size = new System.Drawing.Size(107, 23);
      this.BtnErr3.TabIndex = 27;
      this.BtnErr3.Text = "ゼロ除算";
      this.BtnErr3.UseVisualStyleBackColor = true;
      this.BtnErr3.Click += new System.EventHandler(this.AbortList_Click);
      // 
      // label9
      // 
      this.label9.AutoSize = true;
      this.label9.Location = new System.Drawing.Point(15, 266);
      this.label9.Name = "label9";
      this.label9.Size = new System.Drawing.Size(85, 12);
      this.label9.TabIndex = 40;
      this.label9.Text = "MakeFilterテスト";
      // 
      // pd
      // 
      this.pd.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.pd_PrintPage);
      // 
      // TestStrip
      // 
      this.TestStrip.Dock = System.Windows.Forms.DockStyle.None;
      this.TestStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.toolECTabP1 });
      this.TestStrip.Location = new System.Drawing.Point(750, 4);
      this.TestStrip.Name = "TestStrip";
      this.TestStrip.Size = new System.Drawing.Size(18, 25);
      this.TestStrip.TabIndex = 10000;
      this.TestStrip.Text = "toolStrip1";
      // 
      // toolECTabP1
      // 
      this.toolECTabP1._Text = "";
      this.toolECTabP1.Name = "ToolEC";
      this.toolECTabP1.Size = new System.Drawing.Size(6, 25);
      // 
      // BtnDelegateC
      // 
      this.BtnDelegateC.Location = new System.Drawing.Point(653, 363);
      this.BtnDelegateC.Name = "BtnDelegateC";
      this.BtnDelegateC.Size = new System.Drawing.Size(75, 23);
      this.BtnDelegateC.TabIndex = 125;
      this.BtnDelegateC.Text = "DelegateC";
      this.BtnDelegateC.UseVisualStyleBackColor = true;
      this.BtnDelegateC.Click += new System.EventHandler(this.button46_Click);
      // 
      // TestFrm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
      this.ClientSize = new System.Drawing.Size(997, 695);
      this.Controls.Add(this.dPnlTest);
      this.Name = "TestFrm";
      this.Text = "TestFrm";
      this.Controls.SetChildIndex(this.PnlShadow00, 0);
      this.Controls.SetChildIndex(this.SplitBase, 0);
      this.Controls.SetChildIndex(this.PnlHeader, 0);
      this.Controls.SetChildIndex(this.DPnlSort, 0);
      this.Controls.SetChildIndex(this.DPnl10Key, 0);
      this.Controls.SetChildIndex(this.DPnlCale, 0);
      this.Controls.SetChildIndex(this.BatchPanel, 0);
      this.Controls.SetChildIndex(this.DockPanelCondition, 0);
      this.Controls.SetChildIndex(this.DPanelSQL, 0);
      this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
      this.Controls.SetChildIndex(this.DPnlTrans, 0);
      this.Controls.SetChildIndex(this.dPnlTest, 0);
      ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
      this.DPanelSQL.ResumeLayout(false);
      this.DPanelSQL.PerformLayout();
      this.PnlHeader.ResumeLayout(false);
      this.PnlHeader.PerformLayout();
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
      this.dPnlTest.ResumeLayout(false);
      this.dPnlTest.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.txg)).EndInit();
      this.TestStrip.ResumeLayout(false);
      this.TestStrip.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    /// <summary>
    /// button11 and button20 (through DoingSet2_Click) both set the dtBumonGant in-progress flag;
    /// the handlers ending in 2 repeat these four, so two button columns drive the same shared
    /// state.
    /// </summary>
    private void DoingSet_Click(object sender, EventArgs e)
    {
      UiMessages.DoingSet(AppGlobals.DoingType.dtBumonGant);
    }

    private void ErrSet_Click(object sender, EventArgs e)
    {
      UiMessages.DoingErrSet(AppGlobals.DoingType.dtBumonGant, "test");
    }

    private void Reset_Click(object sender, EventArgs e)
    {
      UiMessages.DoingReset(AppGlobals.DoingType.dtBumonGant);
    }

    private void isDoingOther_Click(object sender, EventArgs e)
    {
      bool aRtn = UiMessages.isDoingOther(AppGlobals.DoingType.dtBumonGant);
      Msg(UiMessages.XBool(aRtn));
    }

    /// <summary>
    /// Cancels dtBumonGant within the DoingAll group and shows the returned flag through XBool;
    /// button16_Click does the same.
    /// </summary>
    private void button15_Click(object sender, EventArgs e)
    {
      bool aRtn = UiMessages.DoingCancel(AppGlobals.DoingAll, AppGlobals.DoingType.dtBumonGant);
      Msg(UiMessages.XBool(aRtn));
    }

    private void DoingSet2_Click(object sender, EventArgs e)
    {
      UiMessages.DoingSet(AppGlobals.DoingType.dtBumonGant);
    }

    private void ErrSet2_Click(object sender, EventArgs e)
    {
      UiMessages.DoingErrSet(AppGlobals.DoingType.dtBumonGant, "test");
    }

    private void Reset2_Click(object sender, EventArgs e)
    {
      UiMessages.DoingReset(AppGlobals.DoingType.dtBumonGant);
    }

    private void isDoingOther2_Click(object sender, EventArgs e)
    {
      bool aRtn = UiMessages.isDoingOther(AppGlobals.DoingType.dtBumonGant);
      Msg(UiMessages.XBool(aRtn));
    }

    private void button16_Click(object sender, EventArgs e)
    {
      bool aRtn = UiMessages.DoingCancel(AppGlobals.DoingAll, AppGlobals.DoingType.dtBumonGant);

      Msg(UiMessages.XBool(aRtn));
    }

    private void button21_Click(object sender, EventArgs e)
    {
      UiMessages.DoingAllClear(true);
    }


    private void button22_Click(object sender, EventArgs e)
    {
      UiMessages.CreateTAllRcSorce(AppStartup.Teigi, "");
    }

    /// <summary>
    /// Reads the whole CSV into an array 100 times and discards the result, for timing against
    /// btnStreamReader_Click; a missing file throws out of the handler, since there is no catch.
    /// </summary>
    private void button23_Click(object sender, EventArgs e)
    {
      const int cLoop = cBMax;
      for (int i = 0; i < cLoop; i++)             //条件
      {
        string[] lines = File.ReadAllLines(@"c:\temp2\txitem.csv");
      }
      Msg("end");
    }

    private void btnStreamReader_Click(object sender, EventArgs e)
    {
      string vRead = @"c:\temp2\txitem.csv";
      for (int i = 0; i < cBMax; i++)
      {
        StreamReader sr = new StreamReader(vRead, Encoding.Default);
        do
        {
          sr.ReadLine();
        }
        while (!sr.EndOfStream);
        sr.Close();
      }
      Msg("end");
    }

    /// <summary>
    /// The service result is shown only when isNotNull accepts it; otherwise the click ends
    /// silently.
    /// </summary>
    private void WebService_Click(object sender, EventArgs e)
    {
      FmrpServiceClient vWebS = new FmrpServiceClient();
      string JSKBLog = vWebS.FmrpExecute();
      if (TextExtensions.isNotNull(JSKBLog))
      {
        UiMessages.MsgS("WebService成功です。" + JSKBLog, System.Drawing.SystemIcons.Information);
      }
    }

    /// <summary>
    /// Times 1,000 passes that reload the parsed query's ORDER BY text and run ReplaseTblBetuName
    /// on it for each FROM table alias with "f". aMsg is reset from OrderByStr on each pass, so the
    /// message shows the last pass's result.
    /// </summary>
    private void button24_Click(object sender, EventArgs e)
    {
      DateTime t0 = DateTime.Now;
      string aMsg = "";

      for (int i = 0; i < 1000; i++)             //条件
      {
        AlneNix.DdlBuilder.QueryAnalyzer pHD = SqlHelper.SQL.Query;
        aMsg = pHD.SelectQuery.OrderByStr;

        foreach (AlneNix.DdlBuilder.SqlTable2 pKz in pHD.From.SqlTables)
        {
          SqlHelper.SQL.Lib.ReplaseTblBetuName(ref aMsg, pKz.TableAliasName, "f");
        }
      }
      DateTime now = DateTime.Now;


      // 時間の表示
      TimeSpan TimUll = now - t0;

      UiMessages.MsgS(TimUll.ToString() + "\r\n" + aMsg);



    }

    /// <summary>
    /// Holds one three-dimensional decimal array; makeary replaces it with a new c x c x c array,
    /// so with c = 100 each call allocates 1,000,000 elements, about 16 MB, and drops the previous
    /// one.
    /// </summary>
    public class UTFU_DH
    {
      public decimal[,,] ary;

      public void makeary(int c)
      {
        ary = new decimal[c, c, c];
      }
    }

    public struct trc
    {
      private string _a;
      public string a { get { return _a; } set { _a = value; } }
      private string _b;
      public string b { get { return _b; } set { _b = value; } }
      private string _c;
      public string c { get { return _c; } set { _c = value; } }
      private string _d;
      public string d { get { return _d; } set { _d = value; } }
      private string _E;
      public string e { get { return _E; } set { _E = value; } }
    }

    /// <summary>
    /// A value type: copying an src copies the pv reference, not the array, so copies share
    /// elements until one gets a new array, which button39_Click relies on.
    /// </summary>
    public struct src
    {
      private string _a;
      public decimal[] pv;
      public string a { get { return _a; } set { _a = value; } }
    }
  }
}
