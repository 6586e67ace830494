/*
 * Checks one entered value against the numeric range of its ConfigItem, choosing the number type
 * from the runtime type of the item's DefVal: Int32, Double, Decimal, or a String item whose Entry
 * is "Gosa", parsed as Decimal. The outcome comes back through three out flags: below InpMin,
 * above InpMax, or not parseable as that type. Other DefVal types, and String items with any other
 * Entry, leave all flags false.
 */
using System;

using AlneNix;

namespace OrderEntry
{
    /// <summary>
    /// 条件項目ごとの入力範囲の正当性検証クラス
    /// 各項目子で個別に検証するよりも、一カ所にまとめたほうがすっきりしそうだったので。
    /// </summary>
    class InputValidator
    {
        private AppSettings settings;
        public InventoryCalculator Labels = AppStartup.LedgerDb;
        public AppUtilities Converter = AppStartup.Ui;
        public ContStore Codes = AppStartup.ClientDb;
        private MemoryCache cache = AppStartup.MonitorLib;

        public InputValidator(AppSettings pSettings)
        {
            this.settings = pSettings;
        }

        public Boolean Validate(ConfigItem f,
            Object FldVal,
            out Boolean isNeesMin,
            out Boolean isNeesMax,
            out Boolean isNeesNum,
            ref String[] arErMsg)
        {
            Boolean ret = true;

            // Out parameters must be assigned before any return, so all three start false here.
            isNeesMin = false;
            isNeesMax = false;
            isNeesNum = false;

            if (f.DefVal is Int32)
            {
                Int32 lbuf;
                // The parse only guards the comparisons; the compared value comes from ConvI, not
                // from lbuf.
                if (Int32.TryParse(Converter.ConvS(FldVal), out lbuf))
                {
                    // A low value does not return, so the upper check below still runs; both flags
                    // are set only when InpMin exceeds InpMax.
                    if (f.InpMin > Converter.ConvI(FldVal))
                    {
                        isNeesMin = true;
                    }
                    // An InpMax of 0 disables the upper bound. Example with InpMin 1, InpMax 10:
                    // "12" sets isNeesMax and returns, "0" sets isNeesMin only; with InpMax 0,
                    // "500" sets no flag.
                    if (f.InpMax != 0 && Converter.ConvI(FldVal) > f.InpMax)
                    {
                        isNeesMax = true;
                        return ret;
                    }
                }
                else
                {
                    isNeesNum = true;
                    return ret;
                }
            }
            else if (f.DefVal is Double)
            {
                Double lbuf;
                if (Double.TryParse(Converter.ConvS(FldVal), out lbuf))
                {
                    if (f.InpMin > Converter.ConvDbl(FldVal))
                    {
                        isNeesMin = true;
                    }
                    if (f.InpMax != 0 && Converter.ConvDbl(FldVal) > f.InpMax)
                    {
                        isNeesMax = true;
                        return ret;
                    }
                }
                else
                {
                    isNeesNum = true;
                    return ret;
                }
            }
            else if (f.DefVal is Decimal)
            {
                Decimal lbuf;
                if (Decimal.TryParse(Converter.ConvS(FldVal), out lbuf))
                {
                    if ((Decimal)f.InpMin > Converter.ConvD(FldVal))
                    {
                        isNeesMin = true;
                    }
                    if (f.InpMax != 0 && Converter.ConvD(FldVal) > (Decimal)f.InpMax)
                    {
                        isNeesMax = true;
                        return ret;
                    }
                }
                else
                {
                    isNeesNum = true;
                    return ret;
                }
            }
            else if (f.DefVal is String)
            {
                // Only the "Gosa" string entry is range-checked, and it compares the parsed lbuf
                // directly.
                if (f.Entry == "Gosa")
                {
                    Decimal lbuf;
                    if (Decimal.TryParse(Converter.ConvS(FldVal), out lbuf))
                    {
                        if ((Decimal)f.InpMin > lbuf)
                        {
                            isNeesMin = true;
                        }
                        if (f.InpMax != 0 && lbuf > (Decimal)f.InpMax)
                        {
                            isNeesMax = true;
                            return ret;
                        }
                    }
                    else
                    {
                        isNeesNum = true;
                    }
                }
            }

            return ret;

        }

    }
}
