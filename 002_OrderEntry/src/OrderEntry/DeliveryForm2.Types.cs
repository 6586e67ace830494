/*
 * Nested helper types the delivery form uses during stock allocation. AllocationGroup collects
 * work-order items, sums their volume and writes one completion date back to all of them.
 * DelvAllocationState walks alternate-part records for a search key and passes each record that
 * passes the pattern check to the owner form's AllocateItemLine, carrying a running count.
 * SeikWork clears its record buffers, optionally computes stock from requirements through the
 * owner's recovery object, and stores a record tagged 90 in the owner's pending list. Both worker
 * classes reach the form through Owner, and their fields must be set before Scan or Apply is
 * called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ServiceProcess;
using AlneNix;
using System.Runtime.InteropServices;
using ClosedXML.Excel;
using System.Drawing.Printing;
using System.Management;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.ServiceModel;

namespace OrderEntry
{
    // WM作成
    public partial class DeliveryForm2 : DataEntryForm
    {
        public static Type SelfType = typeof(DeliveryForm2);

        #region (class) AllocationGroup
        /// <summary>
        /// Groups work-order items so their volumes can be summed and a single completion date
        /// applied to all of them.
        /// </summary>
        private class AllocationGroup
        {
            public List<AlneNix.WorkOrderItem> Items;
            public string StartDate;
            public string EndDate;
            public decimal TotalVolume;

            // 引当調整:WEメモリのクリアー
            public void Reset()
            {
                // The list is cleared in place, so Items must already be assigned; the dates go
                // back to empty and the total to zero.
                Items.Clear();
                this.StartDate = "";
                this.EndDate = "";
                this.TotalVolume = 0;
            }

            // 引当調整:メモリ追加
            public void Add(WorkOrderItem item)
            {
                this.Items.Add(item);
                // Dates are overwritten, not merged: after adding items with ANDate A and then B,
                // StartDate is B and EndDate is the second item's CDate.
                this.StartDate = item.ANDate;
                this.EndDate = item.CDate;
                // The total accumulates across adds: AKVol 5 and then 3 gives 8.
                this.TotalVolume += item.AKVol;
            }

            // 引当調整:納入日変更
            public void SetCompletionDate(string date)
            {
                // StartDate holds the last added item's ANDate, so passing that same date clears
                // CDate on every item instead of storing it; any other date is written to all
                // items.
                if (date == this.StartDate)
                {
                    foreach (AlneNix.WorkOrderItem item in this.Items)
                    {
                        item.CDate = "";
                    }
                }
                else
                {
                    foreach (AlneNix.WorkOrderItem item in this.Items)
                    {
                        item.CDate = date;
                    }
                }
            }
        }
        #endregion
        #region (class) DelvAllocationState
        private sealed class DelvAllocationState
        {
            public AlneNix.TPrtsMemoryRc PartsMemory;
            public AlneNix.TItemMemoryRc ItemMemory;
            public DeliveryForm2 Owner;
            public int SearchKey;
            public string PartCode;
            public string Variant;
            public AlneNix.TPrtsMemoryRc Current;
            public AlneNix.WorkOrderItem Record;

            /// <summary>
            /// Returns the incoming count plus one for each alternate-part record that passes the
            /// pattern check, plus whatever AllocateItemLine adds through its ref parameter. When
            /// the first search finds nothing, count comes back unchanged.
            /// </summary>
            internal int Scan(AlneNix.WorkOrderItem item, int count)
            {
                decimal firstValue;
                decimal secondValue;
                firstValue = 0;
                secondValue = 0;

                // Items whose ParentFlag is 255 are scanned only when the Search255NoFMRP network
                // setting is on.
                if (ItemMemory.ParentFlag < 255 || AppStartup.Network.Search255NoFMRP)
                {
                    string extra;
                    // SearchPrtsLK yields the first matching record in Current. NextPrtsLK then
                    // advances under the same SearchKey and also updates PartCode and the two
                    // values.
                    if (Owner.recordSearch.SearchPrtsLK(this.SearchKey, PartsMemory.KCode, PartCode, Variant, out Current, out firstValue, out secondValue, out extra, 1, 1, true))
                    {
                        // その引当順位にある部門の代替部品の在庫で引き当てる
                        do
                        {
                            // パターンチェック
                            if (Owner.SqlHelper.OyakYuukMemory(Record.PDate, Current))
                            {
                                // The count is incremented before the call and then passed by ref,
                                // so the callee sees the new value and can raise it further. The
                                // level passed is MagoLevel + 1.
                                count++;
                                Owner.AllocateItemLine(PartsSearcher.MagoLevel + 1, item, Current, this.Variant, firstValue, secondValue, ref count);
                            }
                        } while (Owner.recordSearch.NextPrtsLK(SearchKey, out Current, out firstValue, out secondValue, out PartCode, 1, 1));
                    }
                }

                return count;
            }
        }
        #endregion

        private enum DeliveryKind
        {
            Zero,
            One,
            Two,
            Three
        }

        private enum InventoryClass
        {
            Zero,
            One,
            Two,
            Three,
            Four
        }

        private enum ActiveTabKind
        {
            Zero,
            One,
            Two,
            Three
        }

        private static int DefaultCapacity = 20;
        private static int DefaultLimit = 21;

        #region (struct) KeyedCount
        private struct KeyedCount
        {
            public string Key;
            public int Count;
        }
        #endregion

        #region (class) SeikWork
        /// <summary>
        /// Holds the record buffers handed to CalcZaikFromSeik0. SkipIndexes lists the buffer
        /// positions whose contents must survive the clearing step in Apply.
        /// </summary>
        private sealed class SeikWork
        {
            public List<int> SkipIndexes;
            public AlneNix.TSeikRc Primary;
            public AlneNix.TSeikRc Second;
            public AlneNix.TSeikRc Third;
            public AlneNix.TSeikRc Fourth;
            public AlneNix.TSeikRc Fifth;
            public AlneNix.TSeikRc Sixth;
            public AlneNix.TSeikRc Seventh;
            public AlneNix.TSeikRc Eighth;
            public DeliveryForm2 Owner;
            public AlneNix.TSeikRc Result;

            internal void Apply()
            {
                // Each index maps to one buffer: 0 Primary, 2 Second, 4 Third, 3 Fourth, 6 Fifth,
                // 7 Sixth. Seventh and Eighth have no index and are cleared on every call.
                if (!SkipIndexes.Contains(0))
                {
                    Primary.Clear(AppGlobals.MaxNoukiP);
                }

                if (!SkipIndexes.Contains(2))
                {
                    Second.Clear(AppGlobals.MaxNoukiP);
                }

                if (!SkipIndexes.Contains(4))
                {
                    Third.Clear(AppGlobals.MaxNoukiP);
                }

                if (!SkipIndexes.Contains(3))
                {
                    Fourth.Clear(AppGlobals.MaxNoukiP);
                }

                if (!SkipIndexes.Contains(6))
                {
                    Fifth.Clear(AppGlobals.MaxNoukiP);
                }

                if (!SkipIndexes.Contains(7))
                {
                    Sixth.Clear(AppGlobals.MaxNoukiP);
                }

                Seventh.Clear(AppGlobals.MaxNoukiP);
                Eighth.Clear(AppGlobals.MaxNoukiP);

                // The calculation runs when UseZaikInDelv is 2, or when it is 1 and the fix level
                // for Primary's Code and Bumo is not 1. Any other case takes the else branch,
                // which zeroes Primary's PV.
                if (TextExtensions.In(Owner.SystemSettings.UseZaikInDelv, new[] { 2 }) || (TextExtensions.In(Owner.SystemSettings.UseZaikInDelv, new[] { 1 }) && Owner.SqlHelper.GetFixLevel(Primary.Code, Primary.Bumo) != 1))
                {
                    int doCount = Owner.SqlHelper.GetDoFukusuu(Primary.Code);
                    string mainBumo = Owner.SqlHelper.GetMainBumo(Primary.Code);

                    // If this inner test fails, nothing is written to the pending list during this
                    // call.
                    if (doCount == 0 || TextExtensions.In(doCount, AppGlobals.MultiHikiSet) || Primary.Bumo == mainBumo)
                    {
                        // For doCount 1 or 2, the cleared Seventh buffer is replaced by the item's
                        // totals before the calculation; otherwise it enters the calculation
                        // cleared.
                        if (TextExtensions.In(doCount, new[] { 1, 2 }))
                        {
                            Seventh = Owner.GetSeikTotalsForItem(Primary.Code);
                        }

                        // 在庫と所要なら
                        Owner.recovery.CalcZaikFromSeik0(
                            true,         // 所要付き
                            this.Primary,       // 所要メモリリソース
                            this.Seventh,       // 在庫メモリリソース
                            this.Fifth,       // 集約出庫
                            Eighth,       // 新在庫メモリリソース
                            Sixth,       // 登録分メモリリソース
                            Fourth,       // 線表
                            Second,       // 預け分リソース
                            Third,       // 預け分リソース
                            out Result,   // 出力リソース
                            AppGlobals.MaxNoukiP,    // 最大納期
                            false);

                        // 部番単位で、いったん出力しておく。後で使いやすいように引当区分：９０ -> 所要付適用
                        Result.SKubu = 90;
                        Owner.pendingList.PutSeikMemory(Result);
                    }
                }
                else
                {
                    // The bound is inclusive, so MaxNoukiP + 1 entries are zeroed; for example,
                    // MaxNoukiP 10 zeroes indexes 0 through 10.
                    for (int index = 0; index <= AppGlobals.MaxNoukiP; index++)
                    {
                        this.Primary.PV[index] = 0;
                    }

                    this.Primary.SKubu = 90;
                    Owner.pendingList.PutSeikMemory(this.Primary);
                }

                // Emptying the list means the next Apply clears every buffer unless the caller
                // refills SkipIndexes first.
                SkipIndexes.Clear();
            }
        }
        #endregion
    }
}
