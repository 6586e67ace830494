/*
 * Collects shared helpers on AppUtilities for rounding, guarded division, processing-cost and
 * currency arithmetic, and the handling of dates kept as nine-character strings (yyyyMMdd plus one
 * shift character). Rounding always goes through f45, with the digit count and mode taken from
 * Settings or looked up through Db. The short date forms typed by users are normalised by
 * SetYMD19S before cutting or converting. Display variants funnel through ShowDateFormatOrg into
 * _ShowDateFormat, and entry variants through SetDateFormatOrg into _SetDateFormat. Output depends
 * on shared state read at call time: Settings flags, AppGlobals.NowPrinting and
 * AppGlobals.Today19S. The DateTime conversion temporarily swaps the AppGlobals separator and
 * short-date format and then restores them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace AlneNix
{
  public partial class AppUtilities
  {
    //===============================================
    public AppSettings Settings = AppStartup.Network;
    /// <summary>
    /// These initialisers copy the AppStartup references when the object is constructed, so a later
    /// reassignment of those AppStartup members is not seen through these fields.
    /// </summary>
    public InventoryCalculator Db = AppStartup.LedgerDb;
    public ContStore Calc = AppStartup.ClientDb;
    //===============================================

    //まちがい防止のために、もとの MaxPowerCaleNo=1 のセットは、MDIV.
    //実行 では、初期化ファイルのセットから行う事。ほかは禁止
    public int MaxPowerCaleNo = 1;

    //===============================================

    List<string> hostNames = new List<string>() { "ntp.nict.jp", "time-nw.nist.gov", "ntp.jst.mfeed.ad.jp", "time.asia.apple.com", "0.jp.pool.ntp.org", "1.jp.pool.ntp.org", "2.jp.pool.ntp.org", "3.jp.pool.ntp.org", "ntp.nasa.gov", "time.windows.com" }; //NTPサーバー

    int fallbackNumber = -99999; //時間差

    //===============================================

    //////////////////////////////////////////////////////////////////////////////////
    public decimal RoundVolume(decimal v /*=四捨五入する値*/)
    {
      // The digit count comes from AppStartup.Network directly, while the mode comes from
      // Settings; both point at the same object unless AppStartup.Network is reassigned after
      // construction.
      return f45(v, AppStartup.Network.PeriodVol, Settings.V45);
    }
    public decimal _Taxf45_New(decimal g /*=四捨五入する値*/, string dBumoCust, string TblName)
    {
      //指定された桁数で四捨五入（５揃え不使用・消費税率用）
      int HasuuT;
      // The rounding mode is looked up per department/customer and table, so the same value can
      // round differently for different customers; the digit count is the fixed display-amount
      // setting.
      HasuuT = Db.GetHasuuTax(dBumoCust, TblName);
      return f45(g, Settings.PeriodHyoujiGaku, HasuuT);
    }
    public decimal _TaxCf45_New(decimal g /*=四捨五入する値*/, int Period /*=四捨五入する桁数 Period_* (=GtPeriod.Sheet)指定なしはシートの標準桁数*/
                           , string dBumoCust, string TblName)
    {
      //指定された桁数で四捨五入（５揃え不使用・消費税率用）
      int HasuuT;
      // This is the same lookup as _Taxf45_New, but the caller supplies the digit count instead of
      // PeriodHyoujiGaku.
      HasuuT = Db.GetHasuuTax(dBumoCust, TblName);
      return f45(g, Period, HasuuT);
    }
    //-------------------

    public decimal _Gf45_New(decimal g /*=四捨五入する値*/, string dBumoCust, string TblName)
    {
      //指定された桁数で四捨五入（５揃え不使用・金額用）
      int HasuuG;
      // The amount rounding mode comes from GetHasuuGaku rather than the tax lookup, so tax and
      // amount rounding can differ for the same customer and table.
      HasuuG = Db.GetHasuuGaku(dBumoCust, TblName);
      return f45(g, Settings.PeriodHyoujiGaku, HasuuG);
    }
    public decimal RoundGakuWithPeriod(decimal g /*=四捨五入する値*/, int Period /*=四捨五入する桁数 Period_* (=GtPeriod.Sheet)指定なしはシートの標準桁数*/
                           , string dBumoCust, string TblName)
    {
      //指定された桁数で四捨五入（５揃え不使用・金額用）
      int HasuuG;
      // This is the caller-supplied digit count variant of _Gf45_New, with the amount rounding
      // mode.
      HasuuG = Db.GetHasuuGaku(dBumoCust, TblName);
      return f45(g, Period, HasuuG);
    }
    //-------------------

    public decimal Waru0(decimal bunsi, decimal bunbo)
    {
      //「bunsiをbunboで割った数」を返します。ただし、ゼロ割はゼロを返します

      decimal result;

      // Any divisor whose absolute value is below the tolerance Settings.Gosa counts as zero, not
      // just an exact zero.
      if (System.Math.Abs(bunbo) < Settings.Gosa)
      { result = (decimal)0.0; }
      else
      {
        // Decimal division can still throw, for example on overflow with a tiny divisor just above
        // Gosa. Any exception also yields 0.
        try
        {
          result = bunsi / bunbo;
        }
        catch
        {
          result = (decimal)0.0;
        }
      }
      return result;
    }
    public decimal Waru1(decimal bunsi, decimal bunbo)
    {
      //「bunsiをbunboで割った数」を返します。ただし、ゼロ割は１を返します
      decimal result;

      // This matches Waru0 except that a near-zero divisor or a failed division yields 1, so the
      // result can safely be used as a multiplier.
      if (System.Math.Abs(bunbo) < Settings.Gosa)
      { result = (decimal)1.0; }
      else
      {
        try
        {
          result = (bunsi / bunbo);

        }
        catch
        {
          result = (decimal)1.0;
        }
      }
      return result;
    }
    public decimal Waru(decimal bunsi, decimal bunbo)
    {
      //「bunsiをbunboで割った数」を返します。ただし、ゼロ割はbunsiを返します
      decimal result;

      // A near-zero divisor returns the dividend unchanged, for example Waru(10, 0) = 10. Currency
      // code below relies on this so that a rate of 0 leaves an amount untouched.
      if (System.Math.Abs(bunbo) < Settings.Gosa)
      { result = bunsi; }
      else
      {
        try
        {
          result = bunsi / bunbo;
        }
        catch
        {
          result = bunsi;
        }
      }
      return result;
    }

    public decimal LotMatomeHiki(decimal OrgVol, decimal HikiLotS)
    {
      // A lot size of zero or less means no lot rounding, and the original volume is returned as
      // is.
      if (HikiLotS > decimal.Zero)
      {
        // The volume is first rounded to the volume digit count, then divided by the lot size and
        // rounded to whole lots with mode 1, then multiplied back. For example, volume 30 with lot
        // 12 gives 2.5, which f45 turns into a whole number of lots times 12.
        return f45(f45(OrgVol, Settings.PeriodVol, 1) / HikiLotS, 0, 1) * HikiLotS;
      }
      else
      {
        return OrgVol;
      }
    }
    public decimal LotMatomeLoad(decimal kvol, out decimal bara, TPackRc PackRc) //指定された荷姿・ロット形態により数量をロット単位に揃える
    {
      decimal result;
      // Unlike LotMatomeHiki, the result is not multiplied back, so the return value is a count of
      // lots. A zero LotS makes Waru return kvol itself.
      result = Waru(kvol, PackRc.LotS);
      result = (f45(result, 0/*DWORD Period*/, 1));
      // The remainder is always reported as 0; the leftover volume is not computed here.
      bara = 0;
      return result;
    }
    //===============================================
    //工費を計算して返します（工費金額単価を返します）　変数の内容を確認して使用してください
    public decimal CalcKakouhi(decimal dADTime, decimal dATime, decimal Vol, decimal dRate, decimal dCRate)
    {
      decimal rtn;

      rtn = decimal.Zero;
      // With both time inputs at zero there is no cost, and only the currency step below can apply
      // (to zero).
      if (dADTime != decimal.Zero || dATime != decimal.Zero)
      {
        // This is a per-unit cost: setup time is spread over Vol, plus per-unit time, times the
        // rate. For example, dADTime 60, Vol 30, dATime 2 and rate 100 give (2 + 2) × 100 = 400. A
        // zero Vol drops the setup share because of Waru0.
        rtn = (Waru0(dADTime, Vol) + dATime) * dRate;
      }

      // A positive dCRate multiplies, and a non-positive one divides by its magnitude. For
      // example, -110 divides by 110, while 0 leaves the value unchanged through Waru.
      if (AppStartup.Network.UseFukusuuCurre)
      {
        if (dCRate > 0)
        {
          rtn = rtn * dCRate;
        }
        else
        {
          rtn = Waru(rtn, (dCRate * -1));
        }
      }

      return rtn;
    }

    public decimal CalcKakouGaku(decimal dADTime, decimal dATime, decimal Vol, decimal dRate, decimal dCRate)
    {
      // AppStartup.Err.Exit is called first with a message pointing to CalcKakouGaku_New. The
      // arithmetic below runs only if that call returns.
      AppStartup.Err.Exit("CalcKakouGaku_New() ni Henkou shite kudasai!!!   ----This method is Old Version!!!----");

      decimal rtn;

      rtn = decimal.Zero;
      if (dADTime != decimal.Zero || dATime != decimal.Zero)
      {
        // Unlike CalcKakouhi, this is a total amount: setup time plus per-unit time times Vol, all
        // times the rate.
        rtn = (dADTime + dATime * Vol) * dRate;
      }

      if (AppStartup.Network.UseFukusuuCurre)
      {
        if (dCRate > 0)
        {
          rtn = rtn * dCRate;
        }
        else
        {
          rtn = Waru(rtn, (dCRate * -1));
        }
      }

      return rtn;
    }

    public decimal CalcKakouGaku_New(decimal dVMTime, decimal dTTime, decimal dRate, decimal dCRate)
    {
      decimal rtn;

      rtn = decimal.Zero;
      // A nonzero total time takes precedence, and dVMTime is used only when dTTime is zero; the
      // two are never added together.
      if (dTTime != decimal.Zero)
      {
        rtn = dTTime * dRate;
      }
      else if (dVMTime != decimal.Zero)
      {
        rtn = dVMTime * dRate;
      }


      //2018/12/3 通貨単位積立金額の計算 基本通貨に換算した単価（発行済の伝票データは換算済、注文書などは未換算）を
      //選択された通貨に応じて計算する（基本構造の　換算 とは逆の計算）
      if (AppStartup.Network.UseFukusuuCurre)
      {
        // The currency step is the same as in CalcKakouhi: multiply by a positive rate, otherwise
        // divide by the rate's magnitude.
        if (dCRate > 0)
        {
          rtn = rtn * dCRate;
        }
        else
        {
          rtn = Waru(rtn, (dCRate * -1));
        }
      }

      return rtn;
    }

    //-------------------
    //実際に使用するのは以下のメソッド
    //-------------------

    //金額を計算して返します（通貨単位積立金額を返します） 見積単位が基本通貨以外の指定となり、基本通貨に換算した単価 が渡ってきた時はそれを反映する（通常は見積単位が基本通貨のため、換算しない）
    public decimal CalcGaku(decimal dKounyuuGaku, decimal dCRate)
    {
      // Without multi-currency the amount is returned unchanged; this method adds no cost, only
      // the currency conversion.
      decimal rtn_Gaku = dKounyuuGaku;

      //2018/12/3 通貨単位積立金額の計算 基本通貨に換算した単価（発行済の伝票データは換算済、注文書などは未換算）を
      //選択された通貨に応じて計算する（基本構造の　換算 とは逆の計算）
      if (AppStartup.Network.UseFukusuuCurre)
      {
        if (dCRate > 0)
        {
          rtn_Gaku = rtn_Gaku * dCRate;
        }
        else
        {
          rtn_Gaku = Waru(rtn_Gaku, (dCRate * -1));
        }
      }

      return rtn_Gaku;
    }

    //単価を計算して返します（工程単価を返します）
    public decimal CalcTanka(decimal dAPrice, decimal dADTime, decimal dATime,
                        decimal Vol, decimal dRate, decimal dCRate)
    {
      //＜注意＞ 通貨単位積立金額の計算 が必要な場合は、 CalcTanka() の代わりに CalcGaku() を使用し、
      //          戻り値を  numEditBox_Tan_UT.Text に代入してください

      return (dAPrice + CalcKakouhi(dADTime, dATime, Vol, dRate, dCRate));
    }
    //===============================================

    public string GetAKubu(string kubu, string kubu2)
    {
      // Only a trimmed value of exactly "A" switches to kubu2; kubu must not be null, because Trim
      // is called on it.
      if (kubu.Trim() == "A")
      {
        return Character(kubu2);       //区分２のA区分
      }
      else
      {
        return Character(kubu);       //通常区分の取る
      }
    }
    public void SetAkaData_WATRN(DataRowEditor dAkaData)
    {
      // The write is skipped when the row set has no WATRN column. It sets the column on the row
      // at CurrentIndex only.
      if (dAkaData.FieldExist("WATRN"))
      {
        dAkaData.Table.Rows[dAkaData.CurrentIndex]["WATRN"] = 0;
      }
    }
    public decimal ChgtoBaseCurrency(decimal dVal, decimal dRate, string dCope)
    {
      //2018/09/20　ユーザ通貨単位の金額を基本通貨での金額に変換処理を関数化

      decimal rtn_Val;

      rtn_Val = dVal;   //2018/09/20 入力無しの場合
      // A zero value, a zero rate or a blank operator leaves the value unchanged; dCope must not
      // be null, since Trim is called on it.
      if (dVal != decimal.Zero && dRate != decimal.Zero && TextExtensions.isNotNull(dCope.Trim()))
      {
        // Only "*" multiplies, and any other non-blank operator divides. For example, 1000 with
        // rate 1.1 gives 1100 with "*" and about 909.09 otherwise.
        if (dCope == "*")
        {
          rtn_Val = dVal * dRate;                //基準為替≠１.00 ⇒ 基準為替をかける  例）1000USD=1100CHF  ⇒ CHF/USD=1.1
        }
        else
        {
          rtn_Val = dVal / dRate;                //基準為替≠１.00 ⇒ 基準為替でわる　　例）1000USD=1100CHF　⇒ USD/CHF=1.1
        }
      }
      return rtn_Val;
    }

    //===============================================

    public string YYYYMMDDSToYYYYMM(string YYYYMMDDS)
    {
      // The result is the first six characters, that is year and month of a full nine-character
      // date.
      return TextExtensions.Substr(YYYYMMDDS, 0, 6); // Left(YYYYMMDDS, 6)
    }

    //-------------------
    public string YYYYMMDDStoYYYYMMDD(string YYYYMMDDS)
    {
      // The year is printed with 4 digits in year-month-day order (format 0), with no shift
      // character. Because both separator flags are false, no separator is shown on screen or in
      // print.
      return ShowDateFormatOrg(YYYYMMDDS, true, true, true, false, false, false, false
        , 0, 1, Settings.DateSeparator);
    }

    public string YYYYMMToYYYYMMDDS(string YYYYMM)
    {
      string result = YYYYMM;
      // Day "01" and shift "1" are appended to a non-empty year-month; for example, "202404"
      // becomes "202404011". A null or empty value is returned unchanged.
      if (TextExtensions.isNotNull(YYYYMM))
        result = YYYYMM + "011";

      return result;
    }

    public string YMDc(string ymd)
    {
      // A null or empty value is replaced by a nine-zero string, so the indexing below still
      // works. Any other input must reach nine characters when DispDateShift is on.
      if (TextExtensions.isNull(ymd))
        ymd = "000000000";

      // The result is the two-digit year, month and day (characters 2 to 7), plus the shift
      // character at index 8 only when shift display is enabled.
      string result = TextExtensions.Substr(ymd, 2, 6);
      if (Settings.DispDateShift)
        result = result + ymd[8].ToString();

      return result;
    }

    public string YMD19Sura(string dt)
    {
      // Slashes are always inserted as yyyy/MM/dd, whatever the separator setting. The shift
      // character is dropped, which is the form YYYYMMDDSToTDateTime parses.
      return TextExtensions.Substr(dt, 0, 4) + "/" + TextExtensions.Substr(dt, 4, 2) + "/" + TextExtensions.Substr(dt, 6, 2);
    }
    //-------------------
    public AppGlobals.TYMDFormat ToTYMDFormat(int DateFormat)
    {
      //0： YYYYMMDDS 1： DDMMYYYYS 2： MMDDYYYYS
      AppGlobals.TYMDFormat result = AppGlobals.TYMDFormat.YMD;
      // Values other than 0, 1 and 2 fall back to year-month-day.
      switch (DateFormat) {
        case 0:
          result = AppGlobals.TYMDFormat.YMD;
          break;
        case 1:
          result = AppGlobals.TYMDFormat.DMY;
          break;
        case 2:
          result = AppGlobals.TYMDFormat.MDY;
          break;
      }

      return result;
    }

    public AppGlobals.TShowYearMode ToTShowYearMode(bool ShowYear, bool dYear2)
    {
      AppGlobals.TShowYearMode result = AppGlobals.TShowYearMode.NoYear;
      // With ShowYear false the result is NoYear whatever dYear2 says.
      if (ShowYear)
      {
        if (dYear2)
        {
          result = AppGlobals.TShowYearMode.ShowYear2;
        }
        else
        {
          result = AppGlobals.TShowYearMode.ShowYear4;
        }
      }

      return result;
    }

    public AppGlobals.TShowShiftMode ToTShowShiftMode(bool dDispDateShift, int dAddShiftPoint)
    {
      AppGlobals.TShowShiftMode result = AppGlobals.TShowShiftMode.NoShift;
      if (dDispDateShift)
      {
        // Shift display is on only for positions 0 (head) and 1 (tail); any other position gives
        // NoShift even when dDispDateShift is true.
        switch (dAddShiftPoint) {
          case 0:
            result = AppGlobals.TShowShiftMode.ShowShiftHead;
            break;
          case 1:
            result = AppGlobals.TShowShiftMode.ShowShfitTail;
            break;
        }
      }

      return result;
    }

    public AppGlobals.TShowDateKugiriMode ToTShowDateKugiriMode(bool dDispDateSL, bool dPrnDateSL)
    {
      AppGlobals.TShowDateKugiriMode result = AppGlobals.TShowDateKugiriMode.NoDateKugiri;
      // The four flag combinations map one to one: screen only, print only, both, or neither
      // (NoDateKugiri).
      if (dDispDateSL && !dPrnDateSL)
      {
        result = AppGlobals.TShowDateKugiriMode.ShowDateKugiri;
      }
      else if (!dDispDateSL & dPrnDateSL)
      {
        result = AppGlobals.TShowDateKugiriMode.PrintDateKugiri;
      }
      else if (dDispDateSL & dPrnDateSL)
      {
        result = AppGlobals.TShowDateKugiriMode.ShowPrintDateKugiri;
      }

      return result;
    }
    //-------------------
    public bool ShowDateKugiriModeToShowDateKugiri(AppGlobals.TShowDateKugiriMode ShowDateKugiriMode)
    {
      bool result = true;
      // The answer depends on AppGlobals.NowPrinting at the moment of the call, so a formatted
      // string built while printing may differ from the one built for the screen.
      switch (ShowDateKugiriMode) {
        case AppGlobals.TShowDateKugiriMode.NoDateKugiri:
          result = false;
          break; //no
        case AppGlobals.TShowDateKugiriMode.ShowDateKugiri:
          if (AppGlobals.NowPrinting)
            result = false;
          else
            result = true; //yes
          break;
        case AppGlobals.TShowDateKugiriMode.PrintDateKugiri:
          if (AppGlobals.NowPrinting)
            result = true; //yes
          else
            result = false; //no
          break;
        case AppGlobals.TShowDateKugiriMode.ShowPrintDateKugiri:
          result = true; //yes
          break;
      }

      return result;
    }
    //-------------------

    public string ShowDateFormatYMDS(string YYYYMMDDS)
    {// 常に YYYYMMDDS 形式で出力したい場合
      // The shift character is always shown here, whatever Settings.DispDateShift is; every other
      // part of the format follows settings.
      return ShowDateFormatOrg(YYYYMMDDS, true, true, true, Settings.Year2, Settings.DispDateSL, Settings.PrnDateSL, true,
                          Settings.YMDFormat, Settings.AddShiftPoint, Settings.DateSeparator);
    }

    public string ShowDateFormatYMD(string YYYYMMDDS)
    {
      // This is the same as ShowDateFormatYMDS but with the shift character always suppressed.
      return ShowDateFormatOrg(YYYYMMDDS, true, true, true, Settings.Year2, Settings.DispDateSL, Settings.PrnDateSL, false,
                          Settings.YMDFormat, Settings.AddShiftPoint, Settings.DateSeparator);
    }
    public string ShowDateFormatYM(string YYYYMMDDS)
    {
      // A non-empty input shorter than 8 characters triggers message 2840 with the value, but
      // formatting still goes ahead with the day hidden.
      if (TextExtensions.isNotNull(YYYYMMDDS) && YYYYMMDDS.Length < 8)
      {
        MsgS(MessageTranslator.TransMsg(2840) + YYYYMMDDS);
      }

      return ShowDateFormatOrg(YYYYMMDDS, true, true, false, Settings.Year2, Settings.DispDateSL, Settings.PrnDateSL, false,
                          Settings.YMDFormat, Settings.AddShiftPoint, Settings.DateSeparator);
    }
    public string ShowDateFormatYMS(string YYYYMMDDS, string y, string m)
    {
      // The result is built directly from characters 2 to 5 with a fixed "20" century and the
      // caller's year and month suffixes. For example, "202405151" with "/" and "" gives
      // "2024/05".
      string YY = TextExtensions.Substr(YYYYMMDDS, 2, 2);
      string MM = TextExtensions.Substr(YYYYMMDDS, 4, 2);
      return "20" + YY + y + MM + m;
    }

    //2018/05/29 システム日付システム区切などのお客様対応ができるようによる改修
    public string ShowDateFormatY4(string YYYYMMDDS)
    {
      // The year is always 4 digits, while separators, shift and order still follow settings.
      return ShowDateFormatOrg(YYYYMMDDS, true, true, true, false, Settings.DispDateSL, Settings.PrnDateSL, Settings.DispDateShift,
                          Settings.YMDFormat, Settings.AddShiftPoint, Settings.DateSeparator);
    }
    public string ShowDateFormatY2(string YYYYMMDDS)
    {
      // This is the same as ShowDateFormatY4 but forces a 2-digit year.
      return ShowDateFormatOrg(YYYYMMDDS, true, true, true, true, Settings.DispDateSL, Settings.PrnDateSL, Settings.DispDateShift,
                          Settings.YMDFormat, Settings.AddShiftPoint, Settings.DateSeparator);
    }
    public string ShowDateFormattpTeis(string YYYYMMDDS)
    {
      // Two-digit year, and the separator is forced on for the screen but off for printing, so a
      // printed date carries no separator.
      return ShowDateFormatOrg(YYYYMMDDS, true, true, true, true, true, false, false,
                          Settings.YMDFormat, Settings.AddShiftPoint, Settings.DateSeparator);
    }

    public string ShowDateFormatSuraMDS(string YYYYMMDDS)
    {
      // The year is dropped, separators are forced on for both screen and print, and shift follows
      // settings.
      return ShowDateFormatOrg(YYYYMMDDS, false, true, true, false, true, true, Settings.DispDateShift,
                          Settings.YMDFormat, Settings.AddShiftPoint, Settings.DateSeparator);
    }

    //2018/05/29 システム日付システム区切などのお客様対応ができるようによる改修
    public string ShowDateFormatSuraY2MDS(string YYYYMMDDS)
    {
      // Two-digit year, with separators forced on for screen and print, and shift following
      // settings.
      return ShowDateFormatOrg(YYYYMMDDS, true, true, true, true, true, true, Settings.DispDateShift,
                          Settings.YMDFormat, Settings.AddShiftPoint, Settings.DateSeparator);
    }

    public string ShowDateFormatSura(string YYYYMMDDS)
    {
      // Four-digit year with separators always on and the shift character always off.
      return ShowDateFormatOrg(YYYYMMDDS, true, true, true, false, true, true, false,
                          Settings.YMDFormat, Settings.AddShiftPoint, Settings.DateSeparator);
    }

    //-------------------
    public string ShowDateFormatOrg(string YYYYMMDDS, bool ShowYear, bool ShowMonth, bool ShowDay, bool dYear2
      , bool dDispDateSL, bool dPrnDateSL, bool dDispDateShift, int dYMDFormat, int dAddShiftPoint, string dDateKugiriChar)
    {
      // The flat flags are converted into the enums _ShowDateFormat expects. The separator on/off
      // decision is resolved here against NowPrinting, so it applies only to the current call.
      return _ShowDateFormat(YYYYMMDDS, ToTYMDFormat(dYMDFormat), ToTShowYearMode(ShowYear, dYear2), ShowMonth, ShowDay
        , ToTShowShiftMode(dDispDateShift, dAddShiftPoint), ShowDateKugiriModeToShowDateKugiri(ToTShowDateKugiriMode(dDispDateSL, dPrnDateSL))
        , dDateKugiriChar);

    }

    public string ShowDateFormatMDS(string YYYYMMDDS)
    {
      // The year is hidden, while the separator, shift and order follow settings.
      return ShowDateFormatOrg(YYYYMMDDS, false, true, true, Settings.Year2, Settings.DispDateSL, Settings.PrnDateSL, Settings.DispDateShift
                          , Settings.YMDFormat, Settings.AddShiftPoint, Settings.DateSeparator);
    }

    public string ShowDateFormatMD(string YYYYMMDDS)
    {
      // The same as ShowDateFormatMDS but with the shift character always off.
      return ShowDateFormatOrg(YYYYMMDDS, false, true, true, Settings.Year2, Settings.DispDateSL, Settings.PrnDateSL, false
                          , Settings.YMDFormat, Settings.AddShiftPoint, Settings.DateSeparator);
    }

    public string ShowDateFormatManual(string yyyymmdds, AppGlobals.TYMDFormat YMDFormat, AppGlobals.TShowYearMode ShowYearMode
      , bool ShowMonth, bool ShowDay, AppGlobals.TShowShiftMode ShowShiftMode, AppGlobals.TShowDateKugiriMode ShowDateKugiriMode, string DateKugiriChar)
    {
      // This lets callers pass enum modes directly and bypasses the Settings-based flags. Only the
      // separator mode is still resolved against NowPrinting.
      return _ShowDateFormat(yyyymmdds, YMDFormat, ShowYearMode, ShowMonth, ShowDay, ShowShiftMode
        , ShowDateKugiriModeToShowDateKugiri(ShowDateKugiriMode), DateKugiriChar);
    }
    public string ShowDateFormat(string YYYYMMDDS)
    {
      // This is the default display: every part is shown and every option comes from Settings.
      return ShowDateFormatOrg(YYYYMMDDS, true, true, true, Settings.Year2, Settings.DispDateSL, Settings.PrnDateSL, Settings.DispDateShift,
                          Settings.YMDFormat, Settings.AddShiftPoint, Settings.DateSeparator);
    }

    public string SetYMD19S(string ymd)
    {//YMDを19YMDSに変換する
      // When separator display is on, typed input may contain "/", which is passed through Strip
      // before length checks, so lengths below count digits only.
      if (Settings.DispDateSL)
      {//システム日付区切
        ymd = Strip("/", ymd);
      }

      string result = ymd;
      if (TextExtensions.isNull(result))
        return result;

      // An even length means no shift character was typed, so shift "1" is appended. Odd-length
      // input keeps its last character as the shift.
      if (!Odd(ymd.Length)) //0なら、
      {
        result = ymd + "1";
      }

      // Five characters (MMDD plus shift) take the current year from the first four characters of
      // Today19S. For example, "0515" becomes "05151" and then the current year plus "05151".
      if (result.Length == 5)
      {
        result = TextExtensions.Substr(AppGlobals.Today19S, 0, 4) + result;
      }
      else if ((TextExtensions.Substr(result, 0, 1) == "9") && (result.Length == 7))
      {
        // Seven characters (YYMMDD plus shift) starting with "9" get century "19", for example
        // "990101" becomes "199901011"; other seven-character values get "20". Nine-character
        // input passes through unchanged.
        result = "19" + result; //19で始まる時
      }
      else
      {
        if (result.Length == 7)
        {
          result = "20" + result; // 20で始まる時
        }
      }

      return result;
    }

    public string SetYMD19NowS(string ymd) //'YMDをのNow19YMDSに変換する（シフトはシフトつまる）
    {
      if (Settings.DispDateSL)
      {//システム日付区切
        ymd = Strip("/", ymd);
      }

      string result = ymd;
      if (TextExtensions.isNull(result))
        return result;

      // The shift used here is the last character of today's date string, not the fixed "1" that
      // SetYMD19S uses.
      string shift = TextExtensions.Substr(AppGlobals.Today19S, AppGlobals.Today19S.Length - 1, 255);
      if (!Odd(ymd.Length))
      {
        result = ymd + shift;
      }

      if (result.Length == 5)
      {
        result = TextExtensions.Substr(AppGlobals.Today19S, 0, 4) + result;
      }
      else if ((TextExtensions.Substr(result, 0, 1) == "9") && (result.Length == 7))
      {
        result = "19" + result; //19で始まる時
      }
      else
      {
        if (result.Length == 7)
        {
          result = "20" + result; // 20で始まる時
        }
      }

      // The shift is replaced unconditionally after century handling, so even a shift the user
      // typed is overwritten by today's shift.
      result = TextExtensions.Substr(result, 0, 8) + shift;

      return result;
    }

    //-------------------

    public bool SetDateFormatYMD(bool ShowCheckMsg, ref string dDate)
    {
      bool result;
      // When the date-text setting is off, input is always read in year-month-day order (format
      // 0), ignoring Settings.YMDFormat.
      if (Settings.DispDateText)
      {
        result = SetDateFormatOrg(ref dDate, Settings.YMDFormat, AppGlobals.TDateCheckMode.DateCheck, ShowCheckMsg, true, Settings.DispDateShift, Settings.AddShiftPoint);
      }
      else
      {
        result = SetDateFormatOrg(ref dDate, 0, AppGlobals.TDateCheckMode.DateCheck, ShowCheckMsg, true, Settings.DispDateShift, Settings.AddShiftPoint);
      }
      return result;
    }
    public bool SetDateFormatOrg(ref string dDate, int dDateFormat, AppGlobals.TDateCheckMode DateCheckMode
      , bool ShowCheckMsg, bool OrderByDay, bool dDispDateShift, int dAddShiftPoint)
    {
      // The year mode is always "shown", with 2 or 4 digits taken from Settings.Year2, whatever
      // the caller passes.
      return _SetDateFormat(ref dDate, ToTYMDFormat(dDateFormat), DateCheckMode, ShowCheckMsg, OrderByDay, ToTShowShiftMode(dDispDateShift, dAddShiftPoint), ToTShowYearMode(true, Settings.Year2));
    }

    public string SetDateFormatOrderByYear(string dDate)
    {
      string result = dDate;
      // This uses year-first ordering (OrderByDay false) and no message, and the check result is
      // discarded, so the caller only gets the possibly rewritten string.
      SetDateFormatOrg(ref result, Settings.YMDFormat, AppGlobals.TDateCheckMode.DateCheck, false, false, Settings.DispDateShift, Settings.AddShiftPoint);
      return result;
    }

    public bool SetDateFormatManual(ref string dDate, AppGlobals.TYMDFormat YMDFormat, AppGlobals.TDateCheckMode DateCheckMode, bool ShowCheckMsg
      , bool OrderByDay, AppGlobals.TShowShiftMode ShiftMode, AppGlobals.TShowYearMode YearMode)
    {
      return _SetDateFormat(ref dDate, YMDFormat, DateCheckMode, ShowCheckMsg, OrderByDay, ShiftMode, YearMode);
    }

    public bool SetDateFormatChk(ref string dDate, bool dShowChkMsg = true)
    {
      return SetDateFormatOrg(ref dDate, Settings.YMDFormat, AppGlobals.TDateCheckMode.DateCheck, dShowChkMsg, true, Settings.DispDateShift, Settings.AddShiftPoint);
    }

    public bool SetDateFormatChkEx(ref string dDate, bool dShowChkMsg = true, AppGlobals.TShowShiftMode ShiftMode = AppGlobals.TShowShiftMode.NoShift, AppGlobals.TYMDFormat YMDFormat = AppGlobals.TYMDFormat.DMY)
    {
      // DMY doubles as the "not given" default, so an explicit DMY is also replaced by the
      // configured order; a caller cannot force day-month-year here.
      if (YMDFormat == AppGlobals.TYMDFormat.DMY)
        YMDFormat = ToTYMDFormat(Settings.YMDFormat);

      return _SetDateFormat(ref dDate, YMDFormat, AppGlobals.TDateCheckMode.DateCheck, dShowChkMsg, true, ShiftMode, ToTShowYearMode(true, Settings.Year2));
    }

    public bool SetDateFormatNullChk(ref string dDate, bool dShowChkMsg = true)
    {
      // This runs the check in DateNulCheck mode; the other settings match SetDateFormatChk.
      return SetDateFormatOrg(ref dDate, Settings.YMDFormat, AppGlobals.TDateCheckMode.DateNulCheck, dShowChkMsg, true, Settings.DispDateShift, Settings.AddShiftPoint);
    }

    public string SetDateFormat(string dDate)
    {
      if (TextExtensions.isNull(dDate))
        return dDate;

      // A nine-character value is assumed to be a complete stored date and is returned without
      // reformatting.
      if (dDate.Length == 9) //19YMDS を渡してきた
        return dDate;

      string result = dDate;
      // The string is reformatted without validation or messages. Any check result is discarded.
      SetDateFormatOrg(ref result, Settings.YMDFormat, AppGlobals.TDateCheckMode.NoDateCheck, false, true, Settings.DispDateShift, Settings.AddShiftPoint);

      return result;
    }
    //-------------------
    public string CutMD(string ymd)
    {
      // After normalisation, MDlen characters are taken from position 4, so a missing year or
      // shift is filled in before cutting.
      ymd = SetYMD19S(ymd);
      return TextExtensions.Substr(ymd, 4, AppGlobals.MDlen);
    }

    public string CutYM(string ym)
    {
      // The warning uses the raw length before normalisation, so a typed short form such as YYMMDD
      // still shows message 2840 even though SetYMD19S then completes it. A null ym throws here.
      if (ym.Length < 8)
      {
        MsgS(MessageTranslator.TransMsg(2840) + ym);
      }

      ym = SetYMD19S(ym);
      return TextExtensions.Substr(ym, 0, 6);
    }

    public string CutYMD(string ymd)
    {
      string result;
      // The year width follows Settings.Year2. The separator is then added using the same
      // screen/print rule that ShowDateKugiriModeToShowDateKugiri applies.
      if (Settings.Year2)
      {
        result = CutYYMMDD(ymd);
      }
      else
      {
        result = CutYMD19(ymd);
      }
      if (TextExtensions.isNotNull(result))
      {
        if ((Settings.DispDateSL && !AppGlobals.NowPrinting) || (Settings.PrnDateSL && AppGlobals.NowPrinting))
        {
          result = InsSura(result);
        }
      }
      return result;
    }

    public string CutYMD19(string ymd)
    {
      // The date is normalised to the nine-character form and cut to YMD19len characters.
      return TextExtensions.Substr(SetYMD19S(ymd), 0, AppGlobals.YMD19len);
    }

    public string CutYMD6(string ymd)
    {
      // Only the empty string short-circuits; null goes on to SetYMD19S, which returns it
      // unchanged, before Substr.
      if (ymd == "")
        return "";

      ymd = SetYMD19S(ymd);
      // The century is skipped, giving YYMMDD from the normalised string.
      return TextExtensions.Substr(ymd, 2, 6);
    }

    public string CutYMD8(string ymd)
    {
      ymd = SetYMD19S(ymd);
      // The result is the full four-digit-year date without the shift character.
      return TextExtensions.Substr(ymd, 0, 8);
    }

    /// <summary>
    /// The date ymd moved by d calendar days (see CalcYYMMDD), cut to yyyyMMdd.
    /// </summary>
    public string CutYMD8(string ymd, int d)
    {
      return CutYMD8(CalcYYMMDD(ymd, d));
    }

    public string CutYYMMDD(string ymd)
    {
      // YMDlen characters are taken starting after the century.
      return TextExtensions.Substr(SetYMD19S(ymd), 2, AppGlobals.YMDlen);
    }

    public string DateCHK(string date, int len)
    {
      string result;
      int datelen = date.Length;
      // A date that already has the requested length is returned as is, even if its century is
      // missing.
      if (datelen == len)
      {
        result = date;
        return result;
      }
      string dat = TextExtensions.Substr(date, 0, 2);
      // Eight- or nine-character values starting with "19" or "20" are shortened: the century is
      // dropped for lengths 6 and 7, or the value is truncated for lengths 8 and 9. Other eight-
      // or nine-character values end up returned unchanged.
      if (TextExtensions.In(datelen, new int[] { 8, 9 })) //年８桁を 年６桁とか app.major=1 時に有効
      {
        if ((dat == "19") || (dat == "20"))
        {
          switch (len) {
            case 6:
            case 7:
              result = TextExtensions.Substr(date, 2, len);
              break;
            case 8:
            case 9:
              result = TextExtensions.Substr(date, 0, len);
              break;
            default:
              result = date;
              break;
          }
          return result;
        }
      }

      if (TextExtensions.In(datelen, new int[] { 6, 7 }))
      {
        switch (len) {
          case 6:
          case 7:
            result = TextExtensions.Substr(date, 0, len);
            break;
          case 8:
          case 9:
            string cen;
            // When a century is added to a six- or seven-character value, a leading "9" means the
            // 1900s and anything else the 2000s. For example, "990101" with len 8 gives "19990101"
            // and "240101" gives "20240101".
            if (TextExtensions.Substr(date, 0, 1) == "9")
            {
              cen = "19";
            }
            else
            {
              cen = "20";
            }
            result = TextExtensions.Substr(cen + date, 0, len);
            break;
          default:
            result = date;
            break;
        }
      }
      else
      {
        result = date;
      }

      return result;
    }

    public string GetOiageDate//日付をずらす　祝日・定休は飛ばす
      (
          string Dt,
          decimal KVol,
          decimal Kouki,
          decimal Kouki2,
          decimal TaniKouki,
          int CaleN,
          int DoSeiban,
          bool RetNoErr,
          out bool CaleOk
      )
    {
      // The lead time is first derived from the item's period fields and the volume by CalcKouki,
      // then handed to the index-based overload.
      return GetOiageDate(Dt, CalcKouki(Kouki, Kouki2, TaniKouki, KVol), CaleN, DoSeiban, RetNoErr, out CaleOk, false);
    }

    public string GetOiageDate(string Dt, decimal KVol, TItemMemoryRc ItemRc, TSectRc SectRc, bool RetNoErr, out bool CaleOk)
    {
      // The period values and the calendar come from the item and section records, so callers only
      // supply the date and volume.
      return GetOiageDate(Dt, KVol, ItemRc.ExpiryPeriod, ItemRc.ExpiryPeriod2, ItemRc.TaniKouki, SectRc.CaleN, ItemRc.DoSeiban, RetNoErr, out CaleOk);
    }

    public string GetOiageDate(string Dt, decimal ld, int CaleN, int DoSeiban, bool RetNoErr, out bool CaleOk, bool FromGnt = false)
    {
      int ErrNoUse = 0;
      // With RetNoErr the error code -1 is passed to CaleFind instead of 0, which changes how a
      // missing date is reported there.
      if (RetNoErr)
        ErrNoUse = -1;

      // The date string is turned into a calendar index, shifted by ld on calendar CaleN through
      // CaleOiage, and turned back into a date string by GetDate.
      int jp = CaleFind(Dt, ErrNoUse, out CaleOk);
      jp = CaleOiage(jp, ld, CaleN, true, false, FromGnt);

      return GetDate(jp);
    }

    public decimal KadouJikan(decimal t)
    {
      // Values above 9000 have 9000 removed, for example 9008 gives 8; values of 9000 or less are
      // returned unchanged.
      if (t > 9000)
        return t - 9000;
      else
        return t;
    }

    public int CaleOiageDenp(int jp, decimal oi, int cn)
    {
      // When holidays are included, the index is moved back by the rounded amount as plain
      // arithmetic and capped at Maxb. Math.Round on a decimal rounds halves to even, so 2.5 gives
      // 2. Otherwise the calendar-aware CaleOiage is used.
      if (Settings.IncHolidayKaku)
      {
        jp -= (int)Math.Round(oi);
        if (jp > AppGlobals.Maxb)
          jp = AppGlobals.Maxb;
      }
      else
        jp = CaleOiage(jp, oi, cn, true, false, false);

      return jp;
    }

    public int CaleOiageDenpNr(int jp, decimal oi, int cn) //for Nr
    {
      // This matches CaleOiageDenp but delegates the calendar case to CaleOiageNr.
      if (Settings.IncHolidayKaku)
      {
        jp -= (int)Math.Round(oi);
        if (jp > AppGlobals.Maxb)
          jp = AppGlobals.Maxb;
      }
      else
        jp = CaleOiageNr(jp, oi, cn, true);

      return jp;
    }
    //-------------------

    public char chokuc(int i) //3_SUB_KOHO 整数を文字に変換する（SP,1-9,A-Zのみ対応）
    {
      // The mapping covers 1-9 to '1'-'9', 10-35 to 'A'-'Z' and 36-61 to 'a'-'z'; for example, 10
      // gives 'A'. Anything else, including 0, becomes a space.
      if (1 <= i && i <= 9)
        return ((char)(i + 48));
      else if (10 <= i && i <= 35)
        return ((char)(i + 55));
      else if (36 <= i && i <= 61)
        return ((char)(i + 61));
      else
        return " "[0];
    }

    public int chokui(char c) //3_SUB_KOHO 文字を整数に変換する（SP,1-9,A-Zのみ対応）
    {
      int result;
      // This is the inverse of chokuc: 'A' gives 10 and 'a' gives 36. A space or any other
      // character gives 0, so a blank shift code reads as 0.
      if ('1' <= c && c <= '9')
        result = (c - 48);
      else if ('A' <= c && c <= 'Z')
        result = (c - 55);
      else if ('a' <= c && c <= 'z')
        result = (c - 61);
      else
        result = 0;

      return result;
    }

    public decimal Cale2Decim(string d) //カレンダーの数値を数値に変換する
    {
      if (d == null)
        return decimal.Zero;

      // A blank date part gives 0, the same result as null, so empty calendar cells compare as
      // zero.
      if (TextExtensions.isNull(TextExtensions.Substr(d, 0, AppGlobals.YMD19len).Trim()))
        return 0;

      d = SetYMD19S(d);
      int aa = ConvI(CutYMD8(d));
      char bb = d[8];
      // The result packs the date and the shift code as yyyyMMdd × 100 plus the code. For example,
      // "20240515" with shift '2' gives 2024051502, so values sort by date and then by shift.
      return ((decimal)aa * 100) + chokui(bb);
    }

    public string Decim2Cale(decimal f) //数値をカレンダーの数値に変換する
    {
      string result;
      if (f == 0)
      {
        result = "";
      }
      else
      {
        // This is the inverse of Cale2Decim. An eight-digit value gets shift code 01 appended. In
        // a ten-digit value, digits 8 and 9 become the shift character through chokuc, so
        // 2024051502 gives "20240515" plus '2'.
        string aa = Math.Truncate(f).ToString();
        if (aa.Length == 8)
          aa = aa + "01";

        result = CutYMD8(aa) + (chokuc(ConvI(TextExtensions.Substr(aa, 8, 2)))).ToString();
      }

      return result;
    }

    public string TDateTimeToYYYYMMDDS(DateTime DateTime)
    {
      string ShiftMark = "";
      // The shift character comes from the database for the given time only when shift display is
      // on; otherwise it is fixed at "1".
      if (Settings.DispDateShift)
      {
        ShiftMark = Db.SetShift(DateTime);
      }
      else
      {
        ShiftMark = "1";
      }
      return FormatDateTime("yyyyMMdd", DateTime) + ShiftMark;
    }

    public DateTime YYYYMMDDSToTDateTime(string YYYYMMDDS)
    {
      DateTime result;
      string strOrg = AppGlobals.DateSeparator;
      string sdfOrg = AppGlobals.ShortDateFormat;

      // The string is reshaped to yyyy/MM/dd before parsing, so the shift character never takes
      // part in the conversion.
      Func<string, string> tmpf = YMD19Sura;

      try
      {
        // The separator and short-date format are overridden only for the parse; the finally block
        // restores the saved values even when the conversion throws.
        AppGlobals.DateSeparator = Settings.DateSeparator;
        AppGlobals.ShortDateFormat = "YY" + Settings.DateSeparator + "MM" + Settings.DateSeparator + "DD";

        try
        {
          result = Convert.ToDateTime(tmpf(YYYYMMDDS));
        }
        catch
        {
          // Any unparsable input yields 1000/01/01, which other methods here treat as the "invalid
          // date" marker.
          result = Convert.ToDateTime("1000/01/01"); //20140606
        }
      }
      finally
      {
        AppGlobals.DateSeparator = strOrg;
        AppGlobals.ShortDateFormat = sdfOrg;
      }

      return result;
    }

    public DateTime _YYYYMMDDSToTDateTimeWithDateTypeMsg(string dDate, bool ShowMsg)
    {
      DateTime result = YYYYMMDDSToTDateTime(dDate);

      // A message is shown and the value replaced only when the conversion returns
      // DateTime.MinValue and ShowMsg is set; in every other case the converted value passes
      // through unchanged.
      if (DateTime.MinValue == result)
      {
        if (ShowMsg)
        {
          MsgS(MessageTranslator.TransMsg(1726) + "\r\n" + MessageTranslator.TransMsg(6347));

          result = Convert.ToDateTime("1000/01/01");
        }
      }

      return result;
    }

    public DateTime YYYYMMDDSToTDateTimeWithDateTypeMsg(string dDate)
    {
      return _YYYYMMDDSToTDateTimeWithDateTypeMsg(dDate, true);
    }

    public int _Youbi(string yymmdd, bool ReturnErrNum0)
    {
      int result = 0;

      // TrimEnd with an empty character array removes trailing white space.
      yymmdd = yymmdd.TrimEnd(new char[] { });

      DateTime dt = _YYYYMMDDSToTDateTimeWithDateTypeMsg(yymmdd, false);
      // With ReturnErrNum0, the 1000/01/01 marker yields 0; otherwise the marker's own weekday is
      // returned. Valid dates map Sunday to 1 through Saturday to 7.
      if (ReturnErrNum0 && dt == Convert.ToDateTime("1000/01/01"))
      {//"1000/01/01"なら
        result = 0;
      }
      else
      {
        DayOfWeek youbi = dt.DayOfWeek;

        switch (youbi) {
          case DayOfWeek.Sunday:
            result = 1;
            break; //日曜日
          case DayOfWeek.Monday:
            result = 2;
            break; //月曜日
          case DayOfWeek.Tuesday:
            result = 3;
            break; //火曜日
          case DayOfWeek.Wednesday:
            result = 4;
            break; //水曜日
          case DayOfWeek.Thursday:
            result = 5;
            break; //木曜日
          case DayOfWeek.Friday:
            result = 6;
            break; //金曜日
          case DayOfWeek.Saturday:
            result = 7;
            break; //土曜日
        }
      }

      return result;
    }

    public int GetWeek(string yymmdd)
    {
      return _Youbi(yymmdd, true);
    }

    public int GetWeek(int jp)
    {
      // The calendar index is converted to a date string by GetDate first, so an index outside the
      // calendar depends on what GetDate returns.
      return GetWeek(GetDate(jp));
    }

    public string OffsetDay(string YYYYMMDDS, int NDay)
    {
      DateTime dt = YYYYMMDDSToTDateTime(YYYYMMDDS);

      DateTime dtnow = dt.AddDays(NDay);

      // The shift character is recomputed from the new date by TDateTimeToYYYYMMDDS, not carried
      // over from the input.
      return TDateTimeToYYYYMMDDS(dtnow);
    }

    public string OffsetMonth(string YYYYMMDDS, int NMonth)
    {
      DateTime dt = YYYYMMDDSToTDateTime(YYYYMMDDS);

      // AddMonths clamps to the end of the month, so the 31st plus one month can land on the 28th,
      // 29th or 30th.
      DateTime dtnow = dt.AddMonths(NMonth);

      return TDateTimeToYYYYMMDDS(dtnow);
    }

    public int MaxDay(string yymm)
    {//YYはどちらの形式でも使えるように修正
      string dat = TextExtensions.SubstringPos(yymm, 0, yymm.Length - 3);
      int yy = ConvI(dat);
      // A year below 100 is read as 2000 plus the value, so a two-digit year such as 24 is treated
      // as 2024. The month comes from the last two characters.
      if (yy < 100)
      {
        yy = 2000 + yy;
      }
      dat = TextExtensions.Substr(yymm, yymm.Length - 2);
      int mm = ConvI(dat);
      return DateTime.DaysInMonth(yy, mm);
    }

    public string CalcYY(string ym, int year)
    {
      string y = TextExtensions.Substr(ym, 0, 4);
      string m = TextExtensions.Substr(ym, 4, 2);
      int yy = ConvI(y);
      int mm = ConvI(m);
      // The year shift is applied to the first day of the given month, and only the resulting
      // four-digit year is returned. A month outside 1-12 makes the DateTime constructor throw.
      return FormatDateTime("yyyy", new DateTime(yy, mm, 1).AddYears(year));
    }

    public string CalcYYMM(string ym, int month)
    {
      string y = TextExtensions.Substr(ym, 0, 4);
      string m = TextExtensions.Substr(ym, 4, 2);
      int yy = ConvI(y);
      int mm = ConvI(m);
      // Month arithmetic carries into the year, so "202411" plus 3 gives "202502"; a negative
      // month count moves back in the same way.
      return FormatDateTime("yyyyMM", new DateTime(yy, mm, 1).AddMonths(month));
    }
  }
}
