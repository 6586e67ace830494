/*
 * Shared static flags and translated marker strings for StockAllocator, plus helpers that
 * reconcile and check order rows and build SQL and message text. IPOrderValidatingChk takes a
 * record found by a search on IPORDER and changes the edited row to match it: it caps the quantity
 * at the record's remaining amount and copies the branch, portion, source and storage fields.
 * ExitOnInvalidData ends the run through AppStartup.Err.Exit when a row's volumes or remaining
 * amount are negative. Each of the three nested helper classes reaches Sql, Util or Settings
 * through its owner field. The caller must fill a helper's public fields before calling its
 * methods.
 */
using System;
using System.Data.OleDb;
using System.Windows.Forms;

namespace AlneNix
{
    public partial class StockAllocator
    {
        public static int UserCount = 0;
        public static bool ssOpenKmoto = false;
        public static bool ssAutoCalcKoutLastProc = false;
        public static bool GQFHActInserted = false;
        public static decimal KoutSouTime;
        /// <summary>
        /// These marker strings are looked up once through MessageTranslator.TransMsg, when the
        /// type is first initialized; cSlNoHead is the only literal.
        /// </summary>
        public static string cDelMark = MessageTranslator.TransMsg(23707);
        public static string cMentMark = MessageTranslator.TransMsg(23817);
        public static string cGenMark = MessageTranslator.TransMsg(23900);
        public static string cTuikaMark = MessageTranslator.TransMsg(23901);
        public static string cFromMark = MessageTranslator.TransMsg(23820);
        public static string cTorikomisumi = MessageTranslator.TransMsg(16526);
        public static string cSlNoHead = "No.";
        public static string cDelByModiMark = MessageTranslator.TransMsg(23902);
        public static string cDelByAkaMark = MessageTranslator.TransMsg(23975);
        public static string cAkaZanMark = MessageTranslator.TransMsg(23976);

        /// <summary>
        /// The result stays null on every path. The method works through its side effects: it
        /// changes AllData and clears SearchedRc.
        /// </summary>
        public Nullable<bool> IPOrderValidatingChk(DataRowEditor AllData, string FName, object FVal, ref string ErrStr, ref object SearchedRc, bool FromASoko = false)
        {
            Nullable<bool> ret = null;

            // Runs only for the IPORDER field when the search returned a TPActRc. In any other
            // case SearchedRc is returned unchanged.
            if (FName == "IPORDER" && SearchedRc != null && SearchedRc is TPActRc)
            {
                TPActRc Rc = (TPActRc)SearchedRc;

                if (AllData.Code == Rc.Code)
                {
                    // Goes on only when DoRirekiKo is 1 or 2, DoSeiban is in the seiban set, or
                    // the call comes from the ASoko path.
                    if (TextExtensions.In(AllData.DoRirekiKo, 1, 2) || TextExtensions.In(AllData.DoSeiban, AppGlobals.temp_fbs_SeibanSet) || FromASoko)
                    {
                        string TempPOrder = Util.ConvS(AllData.GetOrgVal("IPORDER"));

                        // Acts only when something changed: the stored IPORDER differs from the
                        // new value, or the row's branch, portion or source differs from the
                        // record's.
                        if (TempPOrder != Util.ConvS(FVal) || AllData.iEda != Rc.PEda || AllData.iBun != Rc.Bun || AllData.fromPS != Rc.fromPS)
                        {
                            decimal HikiQty = 0;
                            string HikiColumnName = "";

                            // The table decides which quantity is capped. Hiki and RHik rows use
                            // KeyVolume and write it to KVOL. Other tables use OriginalUnitPrice
                            // and write it to JITU0.
                            if (AllData.tName == AppStartup.HikiTbl || AllData.tName == AppStartup.RHikTbl)
                            {
                                HikiQty = AllData.KeyVolume;
                                HikiColumnName = "KVOL";
                            }
                            else
                            {
                                HikiQty = AllData.OriginalUnitPrice;
                                HikiColumnName = "JITU0";
                            }

                            decimal HikiZan = Rc.GetHikiZan();

                            // Applies to a new entry (no original IPORDER) on the HAct table with
                            // source "P". The cap can then come from PICKVOL of the Hiki row with
                            // this HID. This happens only when PICKVOL is positive and PActTbl
                            // holds the same HID for this order, branch and portion.
                            if (TextExtensions.isNull(TempPOrder) && AllData.tName == AppStartup.HActTbl && AllData.fromPS == "P")
                            {
                                decimal PickVol = Sql.GetDcm("Select PICKVOL from " + AppStartup.HikiTbl + " where HID=" + AllData.HID.ToString());

                                if (PickVol > 0 && AllData.HID == Sql.GetInt("Select HID from " + AppStartup.PActTbl + " where " + Sql.MakePOrderEBStr(AllData.iPOrder, AllData.iEda, AllData.iBun)))
                                {
                                    HikiZan = Util.Small(PickVol, Rc.KariUVol);   //訂正の場合は、最大量がかわる。
                                }
                            }

                            // Lowers the quantity and never raises it. For example, a quantity of
                            // 10 against a remaining amount of 6 sets the column to 6, while a
                            // quantity of 4 is left as it is.
                            if (HikiQty > HikiZan)
                            {
                                AllData.SetVal(HikiColumnName, HikiZan);
                            }

                            // Branch, portion, source and the fields below are copied only when
                            // they differ from the record.
                            if (AllData.iEda != Rc.PEda || AllData.iBun != Rc.Bun || AllData.fromPS != Rc.fromPS)
                            {
                                AllData.iEda = Rc.PEda;
                                AllData.iBun = Rc.Bun;
                                AllData.fromPS = Rc.fromPS;

                                // The record's Hokan goes to Hokan on Hiki and HAct rows and to
                                // Moto on PAct rows. An empty Hokan changes nothing.
                                if (TextExtensions.isNotNull(Rc.Hokan))
                                {
                                    if (TextExtensions.In(AllData.tName, AppStartup.HikiTbl, AppStartup.HActTbl))
                                    {
                                        AllData.Hokan = Rc.Hokan;
                                    }
                                    if (AllData.tName == AppStartup.PActTbl)
                                    {
                                        AllData.Moto = Rc.Hokan;
                                    }
                                }
                                if (FromASoko)
                                {
                                    AllData.DoSeiban = Rc.DoSeiban;
                                    AllData.DoRirekiKo = Rc.DoRirekiKo;
                                }
                            }
                        }

                    }
                }
                // Cleared whenever the outer test passed, even when the codes differ, so the
                // caller can tell the record was used up.
                SearchedRc = null;
            }
            return ret;
        }

        /// <summary>
        /// The message pairs UAct_HActData's code, order, branch, portion and source with row's
        /// order, branch and portion, so UAct_HActData must be set before the call.
        /// </summary>
        private void ExitOnInvalidData(DataRowEditor row)
        {
            string title = "\r\n" + MessageTranslator.TransMsg(37430);
            string details = "\r\n\r\n" + MessageTranslator.TransMsg(1612) + UAct_HActData.Code + " " + MessageTranslator.TransMsg(12860) + UAct_HActData.POrder + " " + MessageTranslator.TransMsg(34697) + Util.ConvS(UAct_HActData.ProcessBranch) + " " + MessageTranslator.TransMsg(39258) + Util.ConvS(UAct_HActData.Portion) + "  " + MessageTranslator.TransMsg(34927) + row.POrder + " " + MessageTranslator.TransMsg(34928) + Util.ConvS(row.ProcessBranch) + " " + MessageTranslator.TransMsg(34929) + Util.ConvS(row.Portion) + " " + MessageTranslator.TransMsg(16862) + UAct_HActData.fromPS;
            // A row with a positive OriginalUnitPrice and a negative TotalVolume or KariUVol is
            // treated as corrupt.
            if (row.OriginalUnitPrice > 0 && (row.TotalVolume < 0 || row.KariUVol < 0))
            {
                AppStartup.Err.Exit(MessageTranslator.TransMsg(37431) + title + details);
            }
            // The second test, through Sql.GetHikiZan, rejects a negative remaining amount for the
            // row.
            if (Sql.GetHikiZan(row) < 0)
            {
                AppStartup.Err.Exit(MessageTranslator.TransMsg(37432) + title + details);
            }
        }

        /// <summary>
        /// Callers set the filter and order fields, call BuildTankSql, then pass its result to
        /// ExecuteTankQuery.
        /// </summary>
        private sealed class TankSearchQuery
        {
            public StockAllocator owner;
            public string whereClause;
            public string orderClause;
            public string commonFilter;
            public string kuZeroFilter;
            public string kuOneFilter;
            public string defaultFilter;
            public bool sqlResult;
            public TankTable tank;

            internal string BuildTankSql(bool whereOnly)
            {
                string sql;
                // With whereOnly, only whereClause is applied: commonFilter and the other filters
                // are left out, and only TID is selected.
                if (whereOnly)
                {
                    sql = "select t.TID from " + AppStartup.TankTbl + " t " + owner.Sql.PlusWhere(whereClause) + orderClause;
                }
                else if (owner.Settings.SearchTankDateHouhou == 2)
                {
                    sql = owner.Sql.MakeUnionSQLStr("Union all", new string[]
                        {
                            "Select t.TID,t.VENDOR,t.VCODE,t.PRICE,t.TEMA,t.TDATE,t.TVOL from " + AppStartup.TankTbl + " t," + AppStartup.SectTbl + " s " + owner.Sql.PlusWhere(whereClause + owner.Sql.AndPlus(commonFilter) + owner.Sql.AndPlus(kuZeroFilter)) + " and t.VENDOR=s.BUMO and s.TANKSEARCHKU=0 ",
                            "Select t.TID,t.VENDOR,t.VCODE,t.PRICE,t.TEMA,t.TDATE,t.TVOL from " + AppStartup.TankTbl + " t," + AppStartup.SectTbl + " s " + owner.Sql.PlusWhere(whereClause + owner.Sql.AndPlus(commonFilter) + owner.Sql.AndPlus(kuOneFilter)) + " and t.VENDOR=s.BUMO and s.TANKSEARCHKU=1"
                        },
                        orderClause);
                }
                else
                {
                    // The default search combines whereClause, commonFilter and defaultFilter.
                    sql = "select t.TID from " + AppStartup.TankTbl + " t " + owner.Sql.PlusWhere(whereClause + owner.Sql.AndPlus(commonFilter) + owner.Sql.AndPlus(defaultFilter)) + orderClause;
                }
                return sql;
            }

            /// <summary>
            /// The success flag goes into sqlResult, but TradeId is read either way, so callers
            /// should check sqlResult before trusting the id.
            /// </summary>
            internal int ExecuteTankQuery(string sql)
            {
                sqlResult = tank.GetSQL(sql);
                return tank.TradeId;
            }
        }

        /// <summary>
        /// When enabled is false, nothing is written. condition is added word for word on its own
        /// line after the SetInputDate fragment, and it limits which rows change.
        /// </summary>
        private sealed class OldTableUpdater
        {
            public StockAllocator owner;
            public bool enabled;
            public string condition;

            internal bool UpdateOldTableValue(decimal amount, string columnName)
            {
                bool result = false;
                string value;
                string prefix = "";
                value = owner.Util.ConvS(amount);
                // Rejects a disabled updater, an empty column name, or an amount that converts to
                // an empty string, without running any SQL.
                if (!enabled || TextExtensions.isNull(columnName) || TextExtensions.isNull(value))
                {
                    result = false;
                    return result;
                }
                else
                {
                    // The column name is made upper case, so matching ignores case and the SQL
                    // uses the upper-case name.
                    columnName = columnName.ToUpper();
                    // TMHIKI and TMOHIKI are added to: an amount of 5 on tmhiki gives
                    // "TMHIKI=TMHIKI+(5)". Any other column is overwritten with the amount.
                    if (columnName == "TMHIKI")
                    {
                        prefix = "TMHIKI+";
                    }
                    else if (columnName == "TMOHIKI")
                    {
                        prefix = "TMOHIKI+";
                    }
                }
                // Returns true only when the update changed at least one row.
                if (0 < owner.Sql.ExeSQL("Update " + AppStartup.ZOldTbl + " Set " + columnName + "=" + prefix + "(" + value + ")\r\n" + owner.Sql.SetInputDate(false) + "\r\n" + condition))
                {
                    result = true;
                }
                else
                {
                    result = false;
                }
                return result;
            }

            /// <summary>
            /// Unlike UpdateOldTableValue, every column is added to here: an amount of 5 on FOO
            /// gives "FOO=FOO+(5)".
            /// </summary>
            internal bool UpdateOldTableAmount(decimal amount, string columnName)
            {
                bool result = false;
                string value;
                string prefix = "";
                value = owner.Util.ConvS(amount);
                if (!enabled || TextExtensions.isNull(columnName) || TextExtensions.isNull(value))
                {
                    result = false;
                    return result;
                }
                else
                {
                    columnName = columnName.ToUpper();
                    prefix = columnName + "+";
                }
                // SOUOUTKINGAKU adds the amount times the row's own ATUMIPRICE: an amount of 3
                // gives "SOUOUTKINGAKU=SOUOUTKINGAKU+(ATUMIPRICE*(3))".
                if (columnName == "SOUOUTKINGAKU")
                {
                    result = 0 < owner.Sql.ExeSQL("Update " + AppStartup.ZOldTbl + " Set " + columnName + "=" + prefix + "(ATUMIPRICE*(" + value + "))\r\n" + owner.Sql.SetInputDate(false) + "\r\n" + condition);
                }
                else
                {
                    result = 0 < owner.Sql.ExeSQL("Update " + AppStartup.ZOldTbl + " Set " + columnName + "=" + prefix + "(" + value + ")\r\n" + owner.Sql.SetInputDate(false) + "\r\n" + condition);
                }
                return result;
            }
        }

        /// <summary>
        /// Set row and owner before calling BuildCheckMessage. Read isPickWarning afterwards, since
        /// it reflects the last message built.
        /// </summary>
        private sealed class CheckMessageBuilder
        {
            public bool isPickWarning;
            public THActRc row;
            public StockAllocator owner;

            internal string BuildCheckMessage(int seiban, int pickKind, decimal quantity)
            {
                string itemInfo = MessageTranslator.TransMsg(2350) + row.Code + MessageTranslator.TransMsg(243) + owner.Util.ConvS(row.Jitu0);
                // Pick-by-order text is used only when pickKind is in PickKoByPoSet and the
                // quantity is exactly zero.
                bool pickByOrder = TextExtensions.In(pickKind, AppGlobals.PickKoByPoSet) && quantity == 0;
                string message;
                // Reset on each call, so the flag from an earlier message never carries over.
                isPickWarning = false;

                if (TextExtensions.In(seiban, AppGlobals.temp_fbs_SeibanSet))
                {
                    if (pickByOrder)
                    {
                        message = MessageTranslator.TransMsg(36444) + "\r\n" + MessageTranslator.TransMsg(36445) + "\r\n" + itemInfo;
                        // Only the seiban-set pick-by-order case raises the warning flag.
                        isPickWarning = true;
                    }
                    else
                    {
                        message = MessageTranslator.TransMsg(34282) + "\r\n" + itemInfo;
                    }
                }
                else if (pickByOrder)
                {
                    message = MessageTranslator.TransMsg(38956) + "\r\n" + MessageTranslator.TransMsg(38957) + "\r\n" + itemInfo;
                }
                else
                {
                    message = MessageTranslator.TransMsg(45729) + "\r\n" + itemInfo;
                }

                // The closing text is message 1872 when TextReadWrite is on or a pick warning was
                // raised, and message 8676 otherwise.
                int closingMsg = (AppGlobals.TextReadWrite || isPickWarning) ? 1872 : 8676;
                return message + "\r\n\r\n" + MessageTranslator.TransMsg(closingMsg);
            }
        }
    }
}
