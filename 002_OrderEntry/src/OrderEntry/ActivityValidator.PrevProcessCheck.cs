/*
 * Checks whether an activity record may be saved. The stock check passes at once when parts-free
 * input is allowed or AKubu is "A". Otherwise it walks the draw-down rows for the record's order
 * and branch, comparing each part's required use with summed stock plus what the original record
 * already drew. For process types 1 and 2 it then checks the quantity against earlier process
 * slips. The operator check asks for confirmation when the operator is blank and cancels through
 * AppStartup.Err if declined.
 */
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
public partial class ActivityValidator
{
  protected bool MaekoutZaikCheckOK(decimal OyaKvol, TSActRc Newrc)
  {
    bool w = default;

    HikiTable HikiTbl;
    SlipTable SlipTbl2;
    StockEntity QueryZaik;
    string GenCode;
    decimal HikiVol;
    decimal UseVol;
    decimal OrgTotalHikiVol;
    decimal OrgHikiVol = 0M;
    decimal FreeZaik;
    var YobiStr = "";

    if (Options.CanInputNoPrts)
    {
      w = true;
      return w;
    }
    if (Newrc.AKubu == "A")
    {
      w = true;
      return w;
    }

    w = false;
    SlipTbl2 = new SlipTable();

    try
    {
      var SlipTbl = new SlipTable();
      // The slip row for this order, branch and KBan decides whether draw-down rows are narrowed
      // to the slip's WCode.
      SlipTbl.GetSQL("Select * from " + AppStartup.SlipTbl + " where " + Database.MakePOrderEKStr(Newrc.POrder, Newrc.PEda, Newrc.KBan, ""));
      if (TextExtensions.isNull(SlipTbl.JCode) || SlipTbl.KoutHiki == 1 || TextExtensions.In(Options.KouteiType, new[] { 3, 4 }) || Newrc.KBan > Database.GetMinKBan(Newrc.POrder, Newrc.PEda, "", false))
      {
        YobiStr = " and WCODE=" + Database.MojiIns(SlipTbl.WCode);
      }

      HikiVol = Newrc.Jitu0;

      HikiTbl = new HikiTable();
      QueryZaik = new StockEntity();
      GenCode = "";
      OrgTotalHikiVol = 0M;

      try
      {
        // An empty result leaves nothing to draw, so the check passes.
        if (HikiTbl.GetSQLw("select * from " + AppStartup.HikiTbl + " where PORDER=" + Database.MojiIns(Newrc.POrder) + " and PEDA=" + Newrc.PEda + YobiStr + " Order By CODE"))
        {
          do
          {
            // Rows with HikiKu 9 count as passing; continue still reaches Next, but GenCode is not
            // updated for them.
            if (HikiTbl.HikiKu == 9)
            {
              w = true;
              continue;
            }

            if (QueryZaik.GetSQL("select sum(ZAIK) as ZAIK from " + AppStartup.ZaikTbl + " where CODE=" + Database.MojiIns(HikiTbl.Code)))
            {
              bool QtyMarukuriSiyouUmu;

              var QtyMarukuriTani = Database.GetHikiLotsFloat(HikiTbl.Code, HikiTbl.Bumo, out QtyMarukuriSiyouUmu);
              UseVol = Database.UseHikiVol(OyaKvol, HikiTbl.KeyVolume, HikiVol, QtyMarukuriTani, QtyMarukuriSiyouUmu);

              // Rows come ordered by CODE, so rows for one part sit together and OrgTotalHikiVol
              // sums that part's use across processes before resetting on a new code.
              if (GenCode != HikiTbl.Code)
              {
                OrgTotalHikiVol = 0M; //'同一部品複数工程消費対応
                OrgHikiVol = Database.GetDcm("Select sum(JITU0) from " + AppStartup.HActTbl + " where CODE=" + Database.MojiIns(HikiTbl.Code) + " and PORDER=" + Database.MojiIns(OrgActrc.POrder) + " and PEDA=" + OrgActrc.PEda + " and BUN=" + OrgActrc.Bun);
              }

              // The original record's own draw is added back to stock. For example, UseVol 5,
              // prior total 3, stock 6 and OrgHikiVol 2 give 8 - 8 = 0, which passes when
              // Options.Gosa is zero or more.
              if (UseVol + OrgTotalHikiVol - (QueryZaik.StockQuantity2 + OrgHikiVol) <= Options.Gosa)
              {
                w = true;
                OrgTotalHikiVol = OrgTotalHikiVol + UseVol;
              }
              else
              {
                w = false;
                break;
              }
            }

            GenCode = HikiTbl.Code;
          }
          while (HikiTbl.Next());
        }
        else
        {
          w = true;
        }
      }
      finally
      {
        HikiTbl.Free();
        QueryZaik.Free();
      }

      if (w && TextExtensions.isNotNull(SlipTbl.JCode) && TextExtensions.In(Options.KouteiType, new[] { 1, 2 }))
      {
        // TJITU of the current slip is added to the needed amount.
        FreeZaik = Database.GetDcm("select TJITU from " + AppStartup.SlipTbl + " where PORDER=" + Database.MojiIns(Newrc.POrder) + " and PEDA=" + Newrc.PEda + " and KBAN=" + Newrc.KBan);
        var YobiStr2 = "";
        if (Newrc.KBan > 0)
        {
          YobiStr2 = " and KBAN<" + Helper.ConvS(Newrc.KBan);
        }
        // Picks the slip with the highest KBAN above zero, limited to below Newrc.KBan when KBan
        // is positive.
        if (SlipTbl2.GetSQL("select * from " + AppStartup.SlipTbl + " where" + Database.MakePOrderEStr(Newrc.POrder, Newrc.PEda, "") + " and KBAN=(Select Max(KBAN) from " + AppStartup.SlipTbl + " where " + Database.MakePOrderEStr(Newrc.POrder, Newrc.PEda, "") + " and KBAN>0 " + YobiStr2 + ")"))
        {
          do
          {
            // For example, ActualQuantity 10, HikiVol 4, FreeZaik 7 and an original Jitu0 of 2
            // need 9, so it passes.
            if (SlipTbl2.ActualQuantity >= HikiVol + FreeZaik - OrgActrc.Jitu0)
            {
              w = true;
            }
            else
            {
              w = false;
              break;
            }
          }
          while (SlipTbl2.Next());
        }

        if (w && SlipTbl.KoutHiki == 1 && Newrc.KBan == 0) //'期首工程分消費チェック
        {
          if (SlipTbl2.GetSQL("Select * from " + AppStartup.SlipTbl + " where " + Database.MakePOrderEStr(Newrc.POrder, Newrc.PEda, "") + " and KBAN=" + Database.GetMinKBan(Newrc.POrder, Newrc.PEda, "", false)))
          {
            // This overwrites the earlier result, so only the minimum-KBan slip decides here.
            w = SlipTbl2.ActualQuantity >= HikiVol + FreeZaik - OrgActrc.Jitu0;
          }
        }
      }
    }
    finally
    {
      SlipTbl2.Free();
    }

    return w;
  }

  /// <summary>
  /// Only Gku 1 with UseATAct on is checked.
  /// </summary>
  public void WManNullChk(int Gku, string WMan)
  {
    if (Options.UseATAct && Gku == 1)
    {
      if (TextExtensions.isNull(WMan))
      {
        // With TextReadWrite set, no prompt is shown and nothing is cancelled.
        if (!AppGlobals.TextReadWrite)
        {
          if (!Helper.MsgCheck3("AInpt", "MsgForWManIsNull", Helper.MakeSetteiMsg("\r\n" + MessageTranslator.TransMsg(38734), AppStartup.Pipeline.UseATAct, true, true) + "\r\n\r\n" + Helper.MakeSetteiMsg_withParent(MessageTranslator.TransMsg(39751), AppStartup.Pipeline.WMan, false) + MessageTranslator.TransMsg(39752) + "\r\n" + MessageTranslator.TransMsg(39753) + "\r\n\r\n" + MessageTranslator.TransMsg(38823) + "\r\n" + MessageTranslator.TransMsg(39143) + "\r\n\r\n"))
          {
            AppStartup.Err.CancelProc(MessageTranslator.TransMsg(38736));
          }
        }
      }
    }
  }
}
}
