/*
 * Builds the delimited text for one journal entry in the layout of a chosen accounting format.
 * KaikeiType picks the field layout, and KaiUriMode picks which side carries tax and which
 * alternate sub-account is used. The method first defines local helpers that pad, cut and
 * terminate fields. One switch case then normalises the entry number, date and amounts, fills the
 * debit-side and credit-side strings for the mode, and joins the fields with Delim. Several fields
 * of KaikeiRc are reassigned along the way, including POrder, DDate and the sub-accounts. An
 * unknown KaikeiType shows a message and returns an empty string.
 */
using System;
using static AlneNix.TextExtensions;

namespace AlneNix
{
    public partial class AccountingFormatter
    {
        /// <summary>
        /// 会計用のデータに変換する 受領
        /// </summary>
        /// <param name="KaiUriMode">会計処理＜売＞ 0:仕入計上/受領 1:売上計上/受領 2入金 3支払 4=会計経由売上</param>
        /// <param name="KaikeiType">会計形式</param>
        /// <param name="KaikeiRc">DBからとってきたデータセット</param>
        /// <param name="Delim">区切り文字</param>
        public string ChgToKaikeiFormat(int KaiUriMode, int KaikeiType, JournalEntry KaikeiRc, int RepeatCount, string Delim, DataRowEditor KaikData, bool Charge = false)
        {

            // amount and taxAmount are set inside each case with that case's own rounding helper.
            // taxRate is a percentage, so a FAmount of 10000 at rate 10 gives 10000 * 10 * 0.01 =
            // 1000 before rounding.
            decimal amount;
            decimal taxRate;
            decimal taxAmount;
            // Holds the finished text. It stays empty when KaikeiType matches no case, and that
            // empty string is what the method then returns.
            string row = "";

            // In cases 1, 2, 3 and 6 the plain names (kbn, nTax, tax) feed the debit side and the
            // K-suffixed names (ntaxK, nTaxK, taxK) feed the credit side. Note that nTaxK is a
            // credit amount while ntaxK is a credit code. All start empty, so a KaiUriMode outside
            // 0–3 leaves these fields blank.
            string kbn = "";
            string kbn1 = "";
            string nTax = "";
            string tax = "";
            string exTax = "";
            string nTaxK = "";
            string ntaxK = "";
            string taxK = "";
            string exTaxK = "";
            // Used only by case 6, where both are filled from KaikeiRc.Seiban.
            string kesame = "";
            string kesameK = "";

            // Returns the sub-account unchanged unless the department, after Database.CutMatch,
            // begins with '#' and the sub-account begins with anything other than the digits 1 to
            // 9; then a leading '#' becomes '0'. For bumo "#A" and kamoku "#12" the result is
            // "012", while "512" or "012" come back as they are.
            Func<string, string, string> ReplSegment = (bumo, kamoku) =>
            {
                bumo = Database.CutMatch(bumo, TextExtensions.SPList);
                if (bumo[0] == '#')
                {
                    // An empty sub-account is returned as it is.
                    if (TextExtensions.isNotNull(kamoku) && !TextExtensions.In(kamoku[0], '1', '2', '3', '4', '5', '6', '7', '8', '9'))
                    {
                        kamoku = kamoku.Substring(0, 1).Replace("#", "0") + kamoku.Substring(1);
                    }
                }
                return kamoku;
            };

            // Fits a value to a fixed width. The text goes through Database.MojiInsS with an empty
            // second argument and the length, and Substr from position 0 then keeps length
            // characters, so overlong codes or descriptions are cut at the field width.
            Func<string, int, string> f2 = (instr, length) =>
            {
                string retStr;

                if (instr == null || instr == "")
                {
                    // A null or empty value is replaced by a run of spaces before the same fit, so
                    // the field is built from spaces.
                    retStr = TextExtensions.Substr(Database.MojiInsS("                                                                                                                       ", "", length), 0, length);
                }
                else
                {
                    retStr = TextExtensions.Substr(Database.MojiInsS(instr, "", length), 0, length);
                }
                return retStr;
            };

            // Appends a long run of spaces before calling f2, so short text, or null, is padded
            // out with spaces to the full width (40 in case 1).
            Func<string, int, string> f23 = (instr, length) =>
            {
                return f2(instr + "                                                                                                                       ", length);
            };

            // Same fit as f2, but it passes a single space as MojiInsS's second argument and fits
            // an empty or null value from an empty string instead of from spaces. Case 1 uses it
            // for its fixed-width fields.
            Func<string, int, string> f2r = (instr, length) =>
            {
                string retStr;

                if (instr == null || instr == "")
                {
                    retStr = TextExtensions.Substr(Database.MojiInsS("", " ", length), 0, length);
                }
                else
                {
                    retStr = TextExtensions.Substr(Database.MojiInsS(instr, " ", length), 0, length);
                }
                return retStr;
            };

            // Formats an amount with AppStartup.Ui.ConvS and the false flag, the same call other
            // cases make inline. Only case 1 uses it.
            Func<decimal, string> f3 = (instr) =>
            {
                return AppStartup.Ui.ConvS((object)instr, false);
            };

            Func<string, string> f4 = (instr) =>
            {
                return instr + ",";
            };

            // Makes a comma-terminated 20-character field: null becomes empty, and text of up to
            // 20 characters is padded with spaces and cut to exactly 20. For "#2" the result is
            // "#2", 18 spaces and a comma. The comma is added whatever Delim is, and case 6
            // appends Delim after it as well.
            Func<string, string> f41 = (instr) =>
            {
                instr = instr ?? "";

                // Text longer than 20 characters is kept whole, so case 6's description reaches
                // the row at its full f2 width of 256.
                if (instr.Length > 20)
                    return f4(instr);
                instr = instr + "                    ";

                return f4(TextExtensions.Substr(instr, 0, 20));
            };

            // The settings rate serves cases 5, 3, 1, 6 and 7. Case 2/8 takes its rate from
            // KaikData.TaxRate instead.
            taxRate = settings.Tax;

            row = "";

            // A null or empty Delim falls back to a comma, which every case then puts between
            // fields.
            if (TextExtensions.isNull(Delim)) Delim = ",";

            // Each case sets its own amount rounding, date form, codes and field order. Modes 0
            // and 1 carry tax, while modes 2 and 3 write zero tax or none.
            switch (KaikeiType)
            {
                case 5:        // 大蔵大臣(GDS開発)

                    // An empty entry number becomes "0" before NumPrts processes it.
                    if (TextExtensions.isNull(KaikeiRc.POrder)) KaikeiRc.POrder = "0";
                    KaikeiRc.POrder = NumPrts(KaikeiRc.POrder);
                    // CutYMD8 gives the date that the row later splits into year, month and day
                    // slices of 4, 2 and 2 characters.
                    KaikeiRc.DDate = AppStartup.Ui.CutYMD8(KaikeiRc.DDate);

                    amount = AppStartup.Ui.OrgF45(KaikeiRc.FAmount, 0, settings.G45);
                    // Tax is computed from the unrounded FAmount and rounded with settings.Tax45,
                    // while amount uses settings.G45. With FAmount 10000 and Tax 10, taxAmount is
                    // 1000.
                    taxAmount = AppStartup.Ui.OrgF45(KaikeiRc.FAmount * taxRate * (decimal)0.01, 0, settings.Tax45);

                    if (KaiUriMode == 0)
                    {
                        nTax = AppStartup.Ui.ConvS(amount, false);
                        kbn = "52";
                        kbn1 = "1159";
                        tax = AppStartup.Ui.ConvS(taxAmount, false);
                        // In mode 0 a non-empty second debit sub-account replaces the first and is
                        // then emptied, so only one value reaches the row. Mode 1 does the same on
                        // the credit side.
                        if (TextExtensions.isNotNull(KaikeiRc.KariHojoKamoku2))
                        {
                            KaikeiRc.KariHojoKamoku = KaikeiRc.KariHojoKamoku2;
                            KaikeiRc.KariHojoKamoku2 = "";
                        }
                        nTaxK = AppStartup.Ui.ConvS(amount, false);
                        ntaxK = "";
                        exTax = "";
                        taxK = AppStartup.Ui.ConvS(taxAmount, false);
                    }

                    if (KaiUriMode == 1)
                    {
                        nTax = AppStartup.Ui.ConvS(amount, false);
                        kbn = "";
                        kbn1 = "";
                        tax = AppStartup.Ui.ConvS(taxAmount, false);

                        nTaxK = AppStartup.Ui.ConvS(amount, false);
                        ntaxK = "12";
                        exTax = "2123";
                        taxK = AppStartup.Ui.ConvS(taxAmount, false);
                        if (TextExtensions.isNotNull(KaikeiRc.KasiHojoKamoku2))
                        {
                            KaikeiRc.KasiHojoKamoku = KaikeiRc.KasiHojoKamoku2;
                            KaikeiRc.KasiHojoKamoku2 = "";
                        }
                    }

                    if (KaiUriMode == 2 || KaiUriMode == 3)
                    {
                        nTax = AppStartup.Ui.ConvS(amount, false);
                        kbn = "";
                        kbn1 = "";
                        tax = AppStartup.Ui.ConvS(0, false);
                        if (TextExtensions.isNotNull(KaikeiRc.KariHojoKamoku2))
                        {
                            KaikeiRc.KariHojoKamoku = KaikeiRc.KariHojoKamoku2;
                            KaikeiRc.KariHojoKamoku2 = "";
                        }
                        nTaxK = AppStartup.Ui.ConvS(amount, false);
                        ntaxK = "";
                        exTax = "";
                        taxK = AppStartup.Ui.ConvS(0, false);
                    }

                    // Runs after the sub-account swaps above, so a moved value also gets its
                    // leading '#' turned into '0' when the department starts with '#'.
                    KaikeiRc.KariHojoKamoku = ReplSegment(KaikeiRc.Bumo, KaikeiRc.KariHojoKamoku);
                    KaikeiRc.KasiHojoKamoku = ReplSegment(KaikeiRc.Bumo, KaikeiRc.KasiHojoKamoku);

                    row = TextExtensions.Substr(KaikeiRc.DDate, 0, 4) + Delim; //年計
                    row += TextExtensions.Substr(KaikeiRc.DDate, 4, 2) + Delim;
                    row += TextExtensions.Substr(KaikeiRc.DDate, 6, 2) + Delim;

                    // Codes and amounts are fitted with f2: the entry number to 5 characters,
                    // accounts to 4 and amounts to 11.
                    row += f2(KaikeiRc.POrder, 5) + Delim;
                    row += "0" + Delim;
                    row += f2(KaikeiRc.KariKamoku, 4) + Delim;
                    row += f2(KaikeiRc.KariHojoKamoku, 4) + Delim;
                    row += f2(KaikeiRc.KasiKamoku, 4) + Delim;
                    row += f2(KaikeiRc.KasiHojoKamoku, 4) + Delim;

                    row += f2(nTax, 11) + Delim;
                    row += f2(nTaxK, 11) + Delim;

                    // kbn1 and exTax hold the mode-specific codes set above. For modes 2 and 3
                    // both are empty, which leaves these fields blank.
                    row += f2(kbn1, 4) + Delim;
                    row += Delim; //空白
                    row += f2(exTax, 4) + Delim;
                    row += Delim; //空白

                    // kbn and ntaxK are written without fitting, so their lengths come straight
                    // from the literals chosen per mode.
                    row += kbn + Delim;
                    row += ntaxK + Delim;

                    row += "0" + Delim;
                    row += "0" + Delim;


                    row += f2(tax, 11) + Delim;
                    row += f2(taxK, 11) + Delim;

                    // The description is cut to 48 characters, and the row ends with a delimiter
                    // after the credit department.
                    row += f2(KaikeiRc.Description, 48) + Delim;
                    row += f2(KaikeiRc.KariBumo, 4) + Delim;
                    row += f2(KaikeiRc.KasiBumo, 4) + Delim;

                    break;

                case 4:         // 大蔵大臣(日本システム)

                    if (TextExtensions.isNull(KaikeiRc.POrder)) KaikeiRc.POrder = "0";
                    KaikeiRc.POrder = NumPrts(KaikeiRc.POrder);
                    // The date is converted with YYYYMMDDStoYYYYMMDD and then YMD19Sura, and is
                    // written whole rather than split.
                    KaikeiRc.DDate = AppStartup.Ui.YMD19Sura(AppStartup.Ui.YYYYMMDDStoYYYYMMDD(KaikeiRc.DDate));

                    // Case 4 writes no tax. The amount is rounded by Gf45, and the same value goes
                    // to both debit and credit.
                    amount = AppStartup.Ui.Gf45(KaikeiRc.FAmount);

                    // The two text columns of this layout come from translated messages chosen per
                    // mode, not from code literals.
                    if (KaiUriMode == 0)
                    {
                        kbn = MessageTranslator.TransMsg(11965/* 仕入計上 */);
                        if (TextExtensions.isNotNull(KaikeiRc.KariHojoKamoku2))
                        {
                            KaikeiRc.KariHojoKamoku = KaikeiRc.KariHojoKamoku2;
                            KaikeiRc.KariHojoKamoku2 = "";
                        }
                        ntaxK = MessageTranslator.TransMsg(11884/* 仕入 */);
                    }

                    if (KaiUriMode == 1)
                    {
                        kbn = MessageTranslator.TransMsg(11884/* 仕入 */);
                        ntaxK = MessageTranslator.TransMsg(11885/* 売上 */);
                        if (TextExtensions.isNotNull(KaikeiRc.KasiHojoKamoku2))
                        {
                            KaikeiRc.KasiHojoKamoku = KaikeiRc.KasiHojoKamoku2;
                            KaikeiRc.KasiHojoKamoku2 = "";
                        }
                    }

                    if (KaiUriMode == 2 || KaiUriMode == 3)
                    {
                        kbn = MessageTranslator.TransMsg(11884/* 仕入 */);
                        if (TextExtensions.isNotNull(KaikeiRc.KariHojoKamoku2))
                        {
                            KaikeiRc.KariHojoKamoku = KaikeiRc.KariHojoKamoku2;
                            KaikeiRc.KariHojoKamoku2 = "";
                        }
                        ntaxK = MessageTranslator.TransMsg(11884/* 仕入 */);
                    }

                    KaikeiRc.KariHojoKamoku = ReplSegment(KaikeiRc.Bumo, KaikeiRc.KariHojoKamoku);
                    KaikeiRc.KasiHojoKamoku = ReplSegment(KaikeiRc.Bumo, KaikeiRc.KasiHojoKamoku);

                    // The row starts with the fixed value "1000" and uses 14-character fields for
                    // accounts, sub-accounts and departments.
                    row = "1000" + Delim;
                    row += f2(KaikeiRc.POrder, 6) + Delim;
                    row += KaikeiRc.DDate + Delim;
                    row += f2(KaikeiRc.KariKamoku, 14) + Delim;
                    row += f2(KaikeiRc.KariHojoKamoku, 14) + Delim;
                    row += f2(KaikeiRc.KariBumo, 14) + Delim;
                    row += kbn + Delim;
                    row += f2(AppStartup.Ui.ConvS(amount, false), 11) + Delim;
                    row += f2(KaikeiRc.KasiKamoku, 14) + Delim;
                    row += f2(KaikeiRc.KasiHojoKamoku, 14) + Delim;
                    row += f2(KaikeiRc.KasiBumo, 14) + Delim;
                    row += f2(ntaxK, 10) + Delim;
                    row += f2(AppStartup.Ui.ConvS(amount, false), 11) + Delim;
                    row += f2(KaikeiRc.Description, 40) + Delim;
                    // After the description come a "0" and nine empty fields, each closed by
                    // Delim.
                    row += "0" + Delim;
                    row += Delim; //空白
                    row += Delim; //空白
                    row += Delim; //空白
                    row += Delim; //空白
                    row += Delim; //空白
                    row += Delim; //空白
                    row += Delim; //空白
                    row += Delim; //空白
                    row += Delim; //空白
                    break;

                case 2:        // 奉行シリーズ    受領分
                case 8:        // 奉行シリーズ(建築業モード)    受領分

                    if (TextExtensions.isNull(KaikeiRc.POrder)) KaikeiRc.POrder = "0";
                    KaikeiRc.POrder = NumPrts(KaikeiRc.POrder);
                    KaikeiRc.DDate = AppStartup.Ui.CutYMD8(KaikeiRc.DDate);

                    amount = AppStartup.Ui.OrgF45(KaikeiRc.FAmount, 0, settings.G45);

                    taxAmount = 0;
                    // Only modes 0 and 1 get tax, here at KaikData.TaxRate. For modes 2 and 3,
                    // taxAmount stays 0.
                    if (TextExtensions.In(KaiUriMode, 0, 1))
                    {
                        taxAmount = AppStartup.Ui.OrgF45(KaikeiRc.FAmount * KaikData.TaxRate * (decimal)0.01, 0, settings.Tax45);
                    }

                    if (KaiUriMode == 0)
                    {

                        // The debit code depends on the rate: 8 gives "Q6", 10 gives "Q5" and any
                        // other rate gives "00". A "00" code later makes the debit side print
                        // amount plus tax with a zero tax field.
                        if (KaikData.TaxRate == 8)
                        {
                            kbn = "Q6";
                        }
                        else if (KaikData.TaxRate == 10)
                        {
                            kbn = "Q5";
                        }
                        else
                        {
                            kbn = "00";
                        }

                        nTax = AppStartup.Ui.ConvS(amount, false);
                        tax = AppStartup.Ui.ConvS(taxAmount, false);

                        if (TextExtensions.isNotNull(KaikeiRc.KariHojoKamoku2))
                        {
                            KaikeiRc.KariHojoKamoku = KaikeiRc.KariHojoKamoku2;
                            KaikeiRc.KariHojoKamoku2 = "";
                        }

                        // With the credit code fixed to "00", the credit side of a mode 0 row
                        // prints the total. For amount 10000 at rate 10, the debit shows 10000 and
                        // 1000 and the credit shows 11000 and 0.
                        ntaxK = "00";
                        nTaxK = AppStartup.Ui.ConvS(amount, false);
                        taxK = AppStartup.Ui.ConvS(taxAmount, false);
                    }

                    if (KaiUriMode == 1)
                    {

                        // Mode 1 mirrors mode 0: the rate picks the credit code ("B6", "B5" or
                        // "00") and the debit code is "00", so the debit side prints the total.
                        if (KaikData.TaxRate == 8)
                        {
                            ntaxK = "B6";
                        }
                        else if (KaikData.TaxRate == 10)
                        {
                            ntaxK = "B5";
                        }
                        else
                        {
                            ntaxK = "00";
                        }

                        kbn = "00";
                        nTax = AppStartup.Ui.ConvS(amount, false);
                        tax = AppStartup.Ui.ConvS(taxAmount, false);

                        nTaxK = AppStartup.Ui.ConvS(amount, false);
                        taxK = AppStartup.Ui.ConvS(taxAmount, false);

                        if (TextExtensions.isNotNull(KaikeiRc.KasiHojoKamoku2))
                        {
                            KaikeiRc.KasiHojoKamoku = KaikeiRc.KasiHojoKamoku2;
                            KaikeiRc.KasiHojoKamoku2 = "";
                        }
                    }

                    if (KaiUriMode == 2 || KaiUriMode == 3)
                    {
                        kbn = "00";
                        nTax = AppStartup.Ui.ConvS(amount, false);
                        tax = AppStartup.Ui.ConvS(0, false);
                        if (TextExtensions.isNotNull(KaikeiRc.KariHojoKamoku2))
                        {
                            KaikeiRc.KariHojoKamoku = KaikeiRc.KariHojoKamoku2;
                            KaikeiRc.KariHojoKamoku2 = "";
                        }
                        ntaxK = "00";
                        nTaxK = AppStartup.Ui.ConvS(amount, false);
                        taxK = AppStartup.Ui.ConvS(0, false);

                        // A charge line in mode 2 clears the debit code, amount, department and
                        // account. It takes the credit account from
                        // AppStartup.Network.KasiKamoku_PayCharge and uses the credit code "R5".
                        if (Charge && KaiUriMode == 2)
                        {
                            kbn = "";
                            ntaxK = "R5";
                            nTax = "";
                            KaikeiRc.KariBumo = "";
                            KaikeiRc.KariKamoku = "";
                            KaikeiRc.KasiKamoku = AppStartup.Ui.ConvS(AppStartup.Network.KasiKamoku_PayCharge, false);
                        }
                        // The main mode 2 line adds KaikData.Charge to the debit amount only. With
                        // amount 10000 and Charge 440 the debit shows 10440 while the credit keeps
                        // 10000.
                        if (!Charge && KaiUriMode == 2)
                        {
                            nTax = AppStartup.Ui.ConvS(amount + KaikData.Charge, false);
                        }

                        // A charge line in mode 3 is the mirror case: the credit department,
                        // account and amount are cleared, the debit account comes from
                        // AppStartup.Network.KariKamoku_NyukCharge, and the debit code is "Q5".
                        if (Charge && KaiUriMode == 3)
                        {
                            kbn = "Q5";
                            ntaxK = "";
                            nTaxK = "";
                            KaikeiRc.KasiBumo = "";
                            KaikeiRc.KasiKamoku = "";
                            KaikeiRc.KariKamoku = AppStartup.Ui.ConvS(AppStartup.Network.KariKamoku_NyukCharge, false);
                        }
                        // The main mode 3 line adds the charge to the credit amount instead, so
                        // 10000 + 440 gives 10440 on the credit side.
                        if (!Charge && KaiUriMode == 3)
                        {
                            nTaxK = AppStartup.Ui.ConvS(amount + KaikData.Charge, false);
                        }

                    }



                    // This standard layout is always built first but is replaced entirely below
                    // when settings.VendorGroup is 8.
                    row = KaikeiRc.DDate + Delim;
                    row += f2(KaikeiRc.POrder, 5) + Delim;
                    if (TextExtensions.In(KaiUriMode, 2, 3))
                    {
                        row += "0" + Delim; //単振になるので「0」
                    }
                    else
                    {
                        row += "2" + Delim; //複合伝票になるので「2」
                    }
                    row += KaikeiRc.KariBumo + Delim;

                    // In mode 2, a non-charge line with a bill number writes the fixed account
                    // "301" in place of the debit account.
                    if (TextExtensions.In(KaiUriMode, 2) && Charge == false && TextExtensions.isNotNull(KaikData.Bill))  //案件⇒受取手形
                    {
                        row += "301" + Delim;
                    }
                    else
                    {
                        row += KaikeiRc.KariKamoku + Delim;
                    }

                    row += Delim; //借方補助科目
                    row += KaikeiRc.KariHojoKamoku + Delim;
                    row += Delim; //空白
                    row += kbn + Delim;

                    // For modes 0 and 1, a debit code of "00" makes the debit amount amount +
                    // taxAmount with a 0 tax field. Otherwise nTax and tax go out as set above,
                    // including the charge adjustments of modes 2 and 3.
                    if (TextExtensions.In(KaiUriMode, 0, 1) && kbn == "00")   //本体も税額も同じ科目なら合計金額を出力
                    {
                        row += f2(AppStartup.Ui.ConvS(amount + taxAmount, false), 11) + Delim;
                        row += f2(AppStartup.Ui.ConvS(0, false), 10) + Delim;
                    }
                    else
                    {
                        row += f2(nTax, 11) + Delim;
                        row += f2(tax, 10) + Delim;
                    }

                    //2ページ目
                    row += KaikeiRc.KasiBumo + Delim;

                    // In mode 3, a non-charge line needs both a bill number and a bill date before
                    // "150" replaces the credit account.
                    if (TextExtensions.In(KaiUriMode, 3) && Charge == false && TextExtensions.isNotNull(KaikData.Bill) && TextExtensions.isNotNull(KaikData.BDate))  //案件⇒支払手形
                    {
                        row += "150" + Delim;
                    }
                    else
                    {
                        row += KaikeiRc.KasiKamoku + Delim;
                    }

                    row += Delim; //貸方補助科目
                    row += KaikeiRc.KasiHojoKamoku + Delim;
                    row += Delim; //空白
                    row += ntaxK + Delim;

                    // The credit side applies the same total rule, using ntaxK.
                    if (TextExtensions.In(KaiUriMode, 0, 1) && ntaxK == "00")   //本体も税額も同じ科目なら合計金額を出力
                    {
                        row += f2(AppStartup.Ui.ConvS(amount + taxAmount, false), 11) + Delim;
                        row += f2(AppStartup.Ui.ConvS(0, false), 10) + Delim;
                    }
                    else
                    {
                        row += f2(nTaxK, 11) + Delim;
                        row += f2(taxK, 10) + Delim;
                    }
                    // Only the main mode 3 line writes a due date, taken from KaikData.BDate
                    // through CutYMD6. Every other line leaves this field empty.
                    if (TextExtensions.In(KaiUriMode, 3) && Charge == false)
                    {
                        var dt = AppStartup.Ui.CutYMD6(KaikData.BDate);
                        row += dt + Delim; //支払期日
                    }
                    else
                    {
                        row += Delim;
                    }

                    // The bill number is written for main lines of modes 2 and 3. It is left empty
                    // for charge lines and for modes 0 and 1.
                    if (TextExtensions.In(KaiUriMode, 2, 3) && Charge == false)
                    {
                        row += KaikData.Bill + Delim;   //手形
                    }
                    else
                    {
                        row += Delim;
                    }

                    // The description closes the standard row with no trailing delimiter.
                    row += KaikeiRc.Description;

                    // For VendorGroup 8 the row is rebuilt from scratch in a longer layout with
                    // the same amounts and codes. It adds the fixed values "21" and "0", writes
                    // "1" rather than "0" for modes 2 and 3, and ends with empty fields each
                    // followed by Delim.
                    if (settings.VendorGroup == 8)
                    {
                        row = KaikeiRc.DDate + Delim;
                        row += f2(KaikeiRc.POrder, 5) + Delim; //伝票No
                        row += "21" + Delim; //原始方法コード
                        row += "0" + Delim; //消費税繰延区分＝繰延なし
                        if (TextExtensions.In(KaiUriMode, 2, 3))
                        {
                            row += "1" + Delim;//単振になるので「1」
                        }
                        else
                        {
                            row += "2" + Delim;//複合伝票になるので「2」
                        }

                        // Modes 2 and 3 write "000" as the debit department, except a mode 2
                        // charge line, which leaves it empty. Modes 0 and 1 use KaikeiRc.KariBumo.
                        if (TextExtensions.In(KaiUriMode, 2, 3))
                        {
                            if (Charge && TextExtensions.In(KaiUriMode, 2))
                            {
                                row += Delim;
                            }
                            else
                            {
                                row += "000" + Delim;
                            }
                        }
                        else
                        {
                            row += KaikeiRc.KariBumo + Delim;  //部門
                        }

                        row += Delim; //予備１

                        // Same bill override as the standard layout: "301" for a main mode 2 line
                        // with a bill number.
                        if (TextExtensions.In(KaiUriMode, 2) && Charge == false && TextExtensions.isNotNull(KaikData.Bill))  //案件⇒受取手形
                        {
                            row += "301" + Delim;
                        }
                        else
                        {
                            row += KaikeiRc.KariKamoku + Delim;
                        }
                        row += Delim; //借方予備１
                        row += KaikeiRc.KariHojoKamoku + Delim;
                        row += Delim; //予備４
                        row += kbn + Delim;
                        row += Delim; //税率

                        // Totals follow the same "00" rule as the standard layout, with an empty
                        // tax-rate field written just before them.
                        if (TextExtensions.In(KaiUriMode, 0, 1) && kbn == "00")   //本体も税額も同じ科目なら合計金額を出力
                        {
                            row += f2(AppStartup.Ui.ConvS(amount + taxAmount, false), 11) + Delim;
                            row += f2(AppStartup.Ui.ConvS(0, false), 10) + Delim;
                        }
                        else
                        {
                            row += f2(nTax, 11) + Delim;
                            row += f2(tax, 10) + Delim;
                        }

                        //2ページ目
                        if (TextExtensions.In(KaiUriMode, 2, 3))
                        {
                            row += "1" + Delim;//単振になるので「1」
                        }
                        else
                        {
                            row += "2" + Delim;//複合伝票になるので「2」
                        }
                        // The credit department is "000" for every mode 2 and 3 line, charge lines
                        // included, unlike the debit side.
                        if (TextExtensions.In(KaiUriMode, 2, 3))
                        {
                            row += "000" + Delim;
                        }
                        else
                        {
                            row += KaikeiRc.KasiBumo + Delim;
                        }
                        row += Delim; //予備１

                        if (TextExtensions.In(KaiUriMode, 3) && Charge == false && TextExtensions.isNotNull(KaikData.Bill) && TextExtensions.isNotNull(KaikData.BDate))  //案件⇒支払手形
                        {
                            row += "150" + Delim;
                        }
                        else
                        {
                            row += KaikeiRc.KasiKamoku + Delim;
                        }

                        row += Delim; //貸方予備１
                        row += KaikeiRc.KasiHojoKamoku + Delim;
                        row += Delim; //予備４
                        row += ntaxK + Delim;
                        row += Delim; //税率

                        if (TextExtensions.In(KaiUriMode, 0, 1) && ntaxK == "00")   //本体も税額も同じ科目なら合計金額を出力
                        {
                            row += f2(AppStartup.Ui.ConvS(amount + taxAmount, false), 11) + Delim;
                            row += f2(AppStartup.Ui.ConvS(0, false), 10) + Delim;
                        }
                        else
                        {
                            row += f2(nTaxK, 11) + Delim;
                            row += f2(taxK, 10) + Delim;
                        }
                        // Unlike the standard layout, the description here comes before the
                        // due-date and bill fields.
                        row += KaikeiRc.Description + Delim;
                        if (TextExtensions.In(KaiUriMode, 3) && Charge == false)
                        {
                            var dt = AppStartup.Ui.CutYMD6(KaikData.BDate);
                            row += dt + Delim; //支払期日
                        }
                        else
                        {
                            row += Delim;
                        }

                        if (TextExtensions.In(KaiUriMode, 2, 3) && Charge == false)
                        {
                            row += KaikData.Bill + Delim;   //手形
                        }
                        else
                        {
                            row += Delim;
                        }
                        // The remaining fields are written empty.
                        row += Delim; //課所コード
                        row += Delim; //部門日付
                        row += Delim; //時刻
                        row += Delim; //重複確認
                        row += Delim; //汎用データ


                        row += Delim; //通貨コード
                        row += Delim; //単価
                        row += Delim; //数量小数点位置
                        row += Delim; //単位10
                        row += Delim; //数量２
                        row += Delim; //単価２

                        //簿記税種別解除
                        row += Delim;  //新形式判定
                    }

                    break;

                case 3:        // ＦＸシリーズ

                    // Case 3 applies NumPrts without first defaulting an empty entry number.
                    KaikeiRc.POrder = NumPrts(KaikeiRc.POrder);
                    KaikeiRc.DDate = AppStartup.Ui.CutYMD8(KaikeiRc.DDate);

                    amount = AppStartup.Ui.Gf45(KaikeiRc.FAmount);
                    // Amount and tax are rounded by Gf45 and Taxf45 rather than by the OrgF45
                    // settings used in cases 5, 2, 6 and 7.
                    taxAmount = AppStartup.Ui.Taxf45(KaikeiRc.FAmount * taxRate * (decimal)0.01);

                    // On the debit side, mode 0 uses the codes "21" and "0", while modes 1, 2 and
                    // 3 use "0" and "3". On the credit side, modes 0, 2 and 3 use "0" and "3",
                    // while mode 1 uses "11" and "0".
                    if (KaiUriMode == 0)
                    {
                        kbn = "21";
                        kbn1 = "0";
                        nTax = AppStartup.Ui.ConvS(amount, false);
                        tax = AppStartup.Ui.ConvS(taxAmount, false);
                        if (TextExtensions.isNotNull(KaikeiRc.KariHojoKamoku2))
                        {
                            KaikeiRc.KariHojoKamoku = KaikeiRc.KariHojoKamoku2;
                            KaikeiRc.KariHojoKamoku2 = "";
                        }
                        ntaxK = "0";
                        exTaxK = "3";
                        nTaxK = AppStartup.Ui.ConvS(amount, false);
                        taxK = AppStartup.Ui.ConvS(taxAmount, false);
                    }

                    if (KaiUriMode == 1)
                    {
                        kbn = "0";
                        kbn1 = "3";
                        nTax = AppStartup.Ui.ConvS(amount, false);
                        tax = AppStartup.Ui.ConvS(taxAmount, false);

                        ntaxK = "11";
                        exTaxK = "0";
                        nTaxK = AppStartup.Ui.ConvS(amount, false);
                        taxK = AppStartup.Ui.ConvS(taxAmount, false);
                        if (TextExtensions.isNotNull(KaikeiRc.KasiHojoKamoku2))
                        {
                            KaikeiRc.KasiHojoKamoku = KaikeiRc.KasiHojoKamoku2;
                            KaikeiRc.KasiHojoKamoku2 = "";
                        }
                    }

                    if (KaiUriMode == 2 || KaiUriMode == 3)
                    {
                        kbn = "0";
                        kbn1 = "3";
                        nTax = AppStartup.Ui.ConvS(amount, false);
                        tax = AppStartup.Ui.ConvS(0, false);
                        if (TextExtensions.isNotNull(KaikeiRc.KariHojoKamoku2))
                        {
                            KaikeiRc.KariHojoKamoku = KaikeiRc.KariHojoKamoku2;
                            KaikeiRc.KariHojoKamoku2 = "";
                        }
                        ntaxK = "0";
                        exTaxK = "3";
                        nTaxK = AppStartup.Ui.ConvS(amount, false);
                        taxK = AppStartup.Ui.ConvS(0, false);
                    }

                    KaikeiRc.KariHojoKamoku = ReplSegment(KaikeiRc.Bumo, KaikeiRc.KariHojoKamoku);
                    KaikeiRc.KasiHojoKamoku = ReplSegment(KaikeiRc.Bumo, KaikeiRc.KasiHojoKamoku);

                    // Sub-accounts that are still empty after the swaps and ReplSegment are
                    // written as "0".
                    if (TextExtensions.isNull(KaikeiRc.KariHojoKamoku)) KaikeiRc.KariHojoKamoku = "0";
                    if (TextExtensions.isNull(KaikeiRc.KasiHojoKamoku)) KaikeiRc.KasiHojoKamoku = "0";

                    // The entry number leads the row at width 7. It is followed by the fixed "1"
                    // and the date passed through Database.MojiInsS.
                    row = f2(KaikeiRc.POrder, 7) + Delim;
                    row += "1" + Delim;
                    row += Database.MojiInsS(KaikeiRc.DDate) + Delim;
                    row += f2(KaikeiRc.KariKamoku, 4) + Delim;
                    row += f2(KaikeiRc.KariHojoKamoku, 4) + Delim;
                    row += f2(KaikeiRc.KariBumo, 4) + Delim;
                    row += kbn + Delim;
                    row += "0" + Delim; //空白
                    row += kbn1 + Delim;
                    // The settings tax rate itself is written on both the debit and credit side,
                    // fitted to 2 characters.
                    row += f2(AppStartup.Ui.ConvS(taxRate, false), 2) + Delim;
                    row += f2(nTax, 11) + Delim;
                    row += f2(tax, 11) + Delim;
                    row += f2(KaikeiRc.KasiKamoku, 4) + Delim;
                    row += f2(KaikeiRc.KasiHojoKamoku, 4) + Delim;
                    row += f2(KaikeiRc.KasiBumo, 4) + Delim;
                    row += ntaxK + Delim;
                    row += "0" + Delim;
                    row += exTaxK + Delim;
                    row += f2(AppStartup.Ui.ConvS(taxRate, false), 2) + Delim;
                    row += f2(nTaxK, 11) + Delim;
                    row += f2(taxK, 11) + Delim;
                    // The description goes through MojiInsS, is fitted to 80 characters and ends
                    // the row without a delimiter.
                    row += f2(Database.MojiInsS(KaikeiRc.Description), 80);

                    break;

                case 1:     //A―13

                    KaikeiRc.POrder = NumPrts(KaikeiRc.POrder);
                    // Case 1 uses the six-character date from CutYMD6.
                    KaikeiRc.DDate = AppStartup.Ui.CutYMD6(KaikeiRc.DDate);

                    amount = AppStartup.Ui.Gf45(KaikeiRc.FAmount);
                    taxAmount = AppStartup.Ui.Taxf45(KaikeiRc.FAmount * taxRate * (decimal)0.01);

                    if (KaiUriMode == 0)
                    {
                        // All four amount fields use f3. Modes 0 and 1 carry the computed tax on
                        // both sides, while modes 2 and 3 write zero tax.
                        nTax = f3(amount);
                        tax = f3(taxAmount);
                        if (TextExtensions.isNotNull(KaikeiRc.KariHojoKamoku2))
                        {
                            KaikeiRc.KariHojoKamoku = KaikeiRc.KariHojoKamoku2;
                            KaikeiRc.KariHojoKamoku2 = "";
                        }
                        nTaxK = f3(amount);
                        taxK = f3(taxAmount);
                    }

                    if (KaiUriMode == 1)
                    {
                        nTax = f3(amount);
                        tax = f3(taxAmount);

                        nTaxK = f3(amount);
                        taxK = f3(taxAmount);
                        if (TextExtensions.isNotNull(KaikeiRc.KasiHojoKamoku2))
                        {
                            KaikeiRc.KasiHojoKamoku = KaikeiRc.KasiHojoKamoku2;
                            KaikeiRc.KasiHojoKamoku2 = "";
                        }
                    }

                    if (KaiUriMode == 2 || KaiUriMode == 3)
                    {
                        nTax = f3(amount);
                        tax = f3(0); //0円 
                        if (TextExtensions.isNotNull(KaikeiRc.KariHojoKamoku2))
                        {
                            KaikeiRc.KariHojoKamoku = KaikeiRc.KariHojoKamoku2;
                            KaikeiRc.KariHojoKamoku2 = "";
                        }
                        nTaxK = f3(amount);
                        taxK = f3(0); //0円 
                    }

                    KaikeiRc.KariHojoKamoku = ReplSegment(KaikeiRc.Bumo, KaikeiRc.KariHojoKamoku);
                    KaikeiRc.KasiHojoKamoku = ReplSegment(KaikeiRc.Bumo, KaikeiRc.KasiHojoKamoku);

                    // Empty sub-accounts become four spaces, matching the 4-character field width
                    // used below.
                    if (TextExtensions.isNull(KaikeiRc.KariHojoKamoku)) KaikeiRc.KariHojoKamoku = TextExtensions.Substr("                                                                                                                       ", 0, 4);
                    if (TextExtensions.isNull(KaikeiRc.KasiHojoKamoku)) KaikeiRc.KasiHojoKamoku = TextExtensions.Substr("                                                                                                                       ", 0, 4);

                    // The row opens with "*" and a single-space field, and each side lists
                    // department before account.
                    row = "*" + Delim;
                    row += " " + Delim;
                    row += KaikeiRc.DDate + Delim;
                    row += f2r(KaikeiRc.POrder, 6) + Delim;
                    row += f2r(KaikeiRc.KariBumo, 4) + Delim;
                    row += f2r(KaikeiRc.KariKamoku, 4) + Delim;
                    row += f2r(KaikeiRc.KariHojoKamoku, 4) + Delim;
                    row += f2r(nTax, 11) + Delim;
                    row += f2r(tax, 10) + Delim;
                    row += " " + Delim;
                    // An empty field fitted by f2r sits between single-space fields on both sides.
                    row += f2r("", 2) + Delim;
                    row += " " + Delim;
                    row += f2r(KaikeiRc.KasiBumo, 4) + Delim;
                    row += f2r(KaikeiRc.KasiKamoku, 4) + Delim;
                    row += f2r(KaikeiRc.KasiHojoKamoku, 4) + Delim;
                    row += f2r(nTaxK, 11) + Delim;
                    row += f2r(taxK, 10) + Delim;
                    row += " " + Delim;
                    row += f2r("", 2) + Delim;
                    row += " " + Delim;
                    // f23 pads the description with spaces to exactly 40 characters. It ends the
                    // row without a delimiter.
                    row += f23(KaikeiRc.Description, 40);

                    break;

                case 6:        // ＮＳシリーズ   固定長 

                    if (TextExtensions.isNull(KaikeiRc.POrder)) KaikeiRc.POrder = "0";
                    KaikeiRc.POrder = NumPrts(KaikeiRc.POrder);
                    // The date is converted by YYYYMMDDStoYYYYMMDD and written whole. Case 6 does
                    // no sub-account swap and no ReplSegment, only the clearing below.
                    KaikeiRc.DDate = AppStartup.Ui.YYYYMMDDStoYYYYMMDD(KaikeiRc.DDate);

                    amount = AppStartup.Ui.OrgF45(KaikeiRc.FAmount, 0, settings.G45);   // Rounding(整数) 
                    taxAmount = AppStartup.Ui.OrgF45(KaikeiRc.FAmount * taxRate * (decimal)0.01, 0, settings.Tax45);

                    // Mode 0 writes amount and tax separately on the debit side, and their sum
                    // with tax "0" on the credit side, so 10000 and 1000 give 11000 as the credit.
                    // Mode 1 below puts the sum on the debit side instead.
                    if (KaiUriMode == 0)
                    {
                        kbn = "";
                        nTax = AppStartup.Ui.ConvS(amount, false);
                        tax = AppStartup.Ui.ConvS(taxAmount, false);
                        kesame = KaikeiRc.Seiban;   //消し貸方の請求書番号
                        ntaxK = "";
                        nTaxK = AppStartup.Ui.ConvS(amount + taxAmount, false);
                        taxK = "0";
                        kesameK = KaikeiRc.Seiban;   //消し借方の請求書番号     消し貸方と同じ番号になる
                        // Clearing the second credit sub-account leaves its later field blank.
                        // Mode 1 clears the second debit sub-account instead, and modes 2 and 3
                        // clear the credit one.
                        if (TextExtensions.isNotNull(KaikeiRc.KasiHojoKamoku2))
                        { KaikeiRc.KasiHojoKamoku2 = ""; }
                    }

                    if (KaiUriMode == 1)
                    {
                        kbn = "";
                        nTax = AppStartup.Ui.ConvS(amount + taxAmount, false);
                        tax = "0";
                        kesame = KaikeiRc.Seiban;   //消し貸方の請求書番号
                        if (TextExtensions.isNotNull(KaikeiRc.KariHojoKamoku2))
                        {
                            KaikeiRc.KariHojoKamoku2 = "";
                        }
                        ntaxK = "";
                        nTaxK = AppStartup.Ui.ConvS(amount, false);
                        taxK = AppStartup.Ui.ConvS(taxAmount, false);
                        kesameK = KaikeiRc.Seiban;   //消し借方の請求書番号     消し貸方と同じ番号になる
                    }

                    // Modes 2 and 3 write the bare amount on both sides with tax "0".
                    if (KaiUriMode == 2 || KaiUriMode == 3)
                    {
                        kbn = "";
                        nTax = AppStartup.Ui.ConvS(amount, false);
                        tax = "0";
                        kesame = KaikeiRc.Seiban;

                        if (TextExtensions.isNotNull(KaikeiRc.KasiHojoKamoku2))
                        {
                            KaikeiRc.KasiHojoKamoku2 = "";
                        }
                        ntaxK = "";
                        nTaxK = AppStartup.Ui.ConvS(amount, false);
                        taxK = "0";
                        kesameK = KaikeiRc.Seiban;
                    }

                    // Most text fields pass through f41, which adds its own comma before the
                    // following Delim. Values already fitted by f2 are then padded to 20
                    // characters when shorter.
                    row = f41("#2") + Delim; //データ区分
                    row += KaikeiRc.DDate + Delim; //日付
                    row += f2(KaikeiRc.POrder, 8) + Delim; //伝票番号
                    row += "2" + Delim; //単振複合
                    // The registration date is today's date, so rows built on different days
                    // differ in this field.
                    row += AppStartup.Ui.YYYYMMDDStoYYYYMMDD(AppStartup.Ui.TDateTimeToYYYYMMDDS(DateTime.Today)) + Delim; //登録日付
                    if (TextExtensions.In(KaiUriMode, 2, 3))
                    {
                        row += "0" + Delim; //単振になるので「0」
                    }
                    else
                    {
                        row += "2" + Delim; //複合伝票になるので「2」
                    }
                    row += "0" + Delim; //空白
                    row += f41(f2(KaikeiRc.KariBumo, 7)) + Delim; //借方⑪部門
                    row += f41("") + Delim; //借方⑫部門取引先
                    row += f41(f2(KaikeiRc.KariKamoku, 4)) + Delim; //借方⑬科目
                    row += f41("") + Delim; //借方⑭科目取引先
                    row += f41(f2(KaikeiRc.KariHojoKamoku, 5)) + Delim; //借方⑮「補助科目」
                    row += f41(KaikeiRc.KariHojoKamokuName) + Delim; // 4608,余白フィールドを使って、補助科目名をいれる
                    row += f41(f2(KaikeiRc.KariHojoKamoku2, 5)) + Delim; //借方部門⑯2000番台 「補助科目(消し)」
                    row += f41("") + Delim; //補助科目取引先コード

                    row += "0" + Delim; //消費税⑱
                    row += f41(kbn) + Delim; //税区分⑰
                    row += f41("") + Delim; //借方⑲取引先名
                    row += f41("") + Delim; //借方部門取引先名                

                    // Amounts are fitted to 14 characters and not wrapped in f41, so no extra
                    // comma follows them.
                    row += f2(nTax, 14) + Delim; //借方金額⑳
                    row += f2(tax, 14) + Delim;
                    row += f41(f2(KaikeiRc.Description, 256)) + Delim; //⑱摘要

                    row += "0" + Delim; //金額⑲手形手計
                    row += "0" + Delim;
                    row += f41("") + Delim; //手形区分

                    row += f41(f2(KaikeiRc.KasiBumo, 7)) + Delim; //貸⑪部門
                    row += f41("") + Delim; //貸⑫部門取引先
                    row += f41(f2(KaikeiRc.KasiKamoku, 4)) + Delim; //貸⑬科目
                    row += f41("") + Delim; //貸⑭科目取引先
                    row += f41(f2(KaikeiRc.KasiHojoKamoku, 5)) + Delim; //貸⑮「補助科目」
                    row += f41(KaikeiRc.KasiHojoKamokuName) + Delim; // 4608,余白フィールドを使って、補助科目名をいれる
                    row += f41(f2(KaikeiRc.KasiHojoKamoku2, 5)) + Delim; //貸部門「補助科目(消し)」⑯[2000番台]
                    row += f41("") + Delim; //補助科目取引先コード
                    row += "0" + Delim; //消費税⑱
                    row += f41(ntaxK) + Delim; //税⑰
                    row += f41("") + Delim; //貸⑲取引先名
                    row += f41("") + Delim; //貸部門⑲取引先名
                    row += f2(nTaxK, 14) + Delim; //貸金額⑳
                    row += f2(taxK, 14) + Delim;

                    // The same Seiban number goes into both matching-number fields.
                    row += f41(kesame) + Delim; //請求No
                    row += f41("") + Delim; //原始No
                    row += f41("") + Delim; //原始データNo
                    row += f41("") + Delim; //売上管理No
                    row += f41("") + Delim; //売上管理データNo
                    row += f41("") + Delim; //消し込み⑨
                    row += f41(kesameK) + Delim; //消込み請求No⑩
                    row += f41("") + Delim;
                    row += f41("") + Delim;
                    row += f41("") + Delim;
                    row += f41("") + Delim;
                    row += f41("") + Delim;
                    // Ten fixed "0" fields follow the empty text fields.
                    row += "0" + Delim;
                    row += "0" + Delim;
                    row += "0" + Delim;
                    row += "0" + Delim;
                    row += "0" + Delim;
                    row += "0" + Delim;
                    row += "0" + Delim;
                    row += "0" + Delim;
                    row += "0" + Delim;
                    row += "0" + Delim;
                    row += f41("") + Delim; //資産管理
                    row += f41("") + Delim; //資産件数
                    row += f41("") + Delim; //明細タイプ
                    row += "0" + Delim; //機能供給

                    row += "0" + Delim; //部門全体
                    row += "0" + Delim; //明細管理

                    row += "0" + Delim; //原始現地通貨

                    row += "0" + Delim;//金額現地
                    row += "0" + Delim;//賃借現地
                    row += "0" + Delim;//分割計
                    row += "0" + Delim;//手形通貨
                    row += "0" + Delim;//手計手計
                    row += "0" + Delim;

                    row += f41("") + Delim; //入力者操作員
                    row += f41("") + Delim; //入力者部門
                    // The last field is an f41 value, so the row still ends with f41's comma even
                    // though no Delim is added.
                    row += f41("");   //申告対象取引先

                    break;

                case 7:        // ＮＳＶシリーズ

                    // An empty entry number here defaults to "999999" rather than "0" before
                    // NumPrts.
                    if (TextExtensions.isNull(KaikeiRc.POrder)) KaikeiRc.POrder = "999999"; //指定なしの場合6桁目は9が半角で入る
                    KaikeiRc.POrder = NumPrts(KaikeiRc.POrder);
                    KaikeiRc.DDate = AppStartup.Ui.YYYYMMDDStoYYYYMMDD(KaikeiRc.DDate);   //元のデータだけが半角スラッシュだった

                    amount = AppStartup.Ui.OrgF45(KaikeiRc.FAmount, 0, settings.G45);
                    taxAmount = AppStartup.Ui.OrgF45(KaikeiRc.FAmount * taxRate * (decimal)0.01, 0, settings.Tax45);

                    // Only amount is written in this layout, on both the debit and credit side,
                    // for modes 0 to 3.
                    if (TextExtensions.In(KaiUriMode, 0, 2))
                    {
                        nTax = AppStartup.Ui.ConvS(amount, false);
                        nTaxK = AppStartup.Ui.ConvS(amount, false);
                    }

                    if (TextExtensions.In(KaiUriMode, 1, 3))
                    {
                        nTax = AppStartup.Ui.ConvS(amount, false);
                        nTaxK = AppStartup.Ui.ConvS(amount, false);
                    }

                    // When RepeatCount is 1, the output starts with a header line of eleven
                    // translated captions ended by CRLF, and the record follows it. Any other
                    // count yields the record alone.
                    if (RepeatCount == 1)
                    {
                        row = MessageTranslator.TransMsg(4610/* 削除ﾓｰﾄﾞ */) + Delim;
                        row += MessageTranslator.TransMsg(9364/* ｺﾝﾊﾟﾆｰ */) + Delim;
                        row += MessageTranslator.TransMsg(20412/* 日付 */) + Delim;
                        row += MessageTranslator.TransMsg(20413/* 起票No */) + Delim;//7
                        row += MessageTranslator.TransMsg(20414/* 借方部門 */) + Delim;
                        row += MessageTranslator.TransMsg(20415/* 借方科目 */) + Delim;
                        row += MessageTranslator.TransMsg(20416/* 借方補助 */) + Delim;
                        row += MessageTranslator.TransMsg(20417/* 借方金額 */) + Delim;
                        row += MessageTranslator.TransMsg(20418/* 貸方部門 */) + Delim;
                        row += MessageTranslator.TransMsg(20419/* 貸方科目 */) + Delim;
                        row += MessageTranslator.TransMsg(20420/* 貸方補助 */);
                        row += "\r\n";
                    }
                    // The record has eleven unfitted fields, with the description last and no
                    // trailing delimiter.
                    row += KaikeiRc.DDate + Delim;
                    row += KaikeiRc.POrder + Delim;
                    row += KaikeiRc.KariBumo + Delim;
                    row += KaikeiRc.KariKamoku + Delim;
                    row += KaikeiRc.KariHojoKamoku + Delim;
                    row += nTax + Delim;
                    row += KaikeiRc.KasiBumo + Delim;
                    row += KaikeiRc.KasiKamoku + Delim;
                    row += KaikeiRc.KasiHojoKamoku + Delim;
                    row += nTaxK + Delim;
                    row += KaikeiRc.Description;

                    break;

                default:

                    // An unknown KaikeiType only shows a message, and the method then returns the
                    // empty row.
                    AppStartup.Ui.MsgS(MessageTranslator.TransMsg(17184/* 未定義の入力形式です。 */));
                    break;
            }

            return row;
        }

    }
}
