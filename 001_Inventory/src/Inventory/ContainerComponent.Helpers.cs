/*
 * Keeps helper code for ContainerComponent: two labels translated once at type load, a routine
 * that keeps or drops a MacroButton by a spec string, and two line parsers. Each parser takes a
 * line apart with four CutStr calls in order, then updates its own counters or filter lists. Both
 * parsers read and call members of Owner, so Owner must be set before the first call.
 * FilterBuilder also needs VendorFilters or Filters, whichever UseVendorFilter selects. Counters
 * and Index carry over from call to call on the same instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using AlneNix;
using WeifenLuo.WinFormsUI.Docking;
namespace Inventory
{
    public partial class ContainerComponent : BindingFormC
    {
        #region 클래스 변수

        public static Type SelfType = typeof(ContainerComponent);
        /// <summary>
        /// These labels are looked up through MessageTranslator only once, when the type is first
        /// initialized.
        /// </summary>
        private static String primaryLabel = AlneNix.MessageTranslator.TransMsg(35797);
        private static String secondaryLabel = AlneNix.MessageTranslator.TransMsg(38089);
        private static Int32 itemCount = 0;

        #endregion

        #region 보정

        /// <summary>
        /// 메뉴판, 액션패널판 키 선정함수
        /// </summary>
        private void ConfigureMenuItem(ToolbarHost host, String spec, MacroButton item)
        {
            // CutStr takes the next field off spec by ref, so these four calls must stay in this
            // order.
            String cmd1 = AppStartup.Ui.CutStr(ref spec);           // 타입1
            String cmd2 = AppStartup.Ui.CutStr(ref spec);           // 타입2
            String cmd3 = AppStartup.Ui.CutStr(ref spec);           // 타입3
            String title = AppStartup.Ui.CutStr(ref spec);          // = 이후가 타이틀

            // Text is set before the check, so a removed item still carries cmd1.
            item.Text = cmd1;                            // New 정의

            //---------------------- Menu Only
            if (cmd1 == "" ||
                cmd2 == "" ||
                title == AlneNix.AppGlobals.cNasi ||         //UI미정의 또는 false는 탈락
                !allowedVendors.Contains(cmd2))
            {
                // The item leaves the host when cmd1 or cmd2 is empty, when title equals cNasi, or
                // when cmd2 is not in allowedVendors. Otherwise it stays and is added to
                // BtnVisibleList.
                host.Items.Remove(item);                // 메뉴에서 삭제
            }
            else
            {
                //----------------- Panel Only
                host.BtnVisibleList.Add(item);
            }
        }
        #endregion

        #region Apply_Data

        /// <summary>
        /// 보정 수리 승인처리
        /// </summary>
        private sealed class ImportRowCounter
        {
            /// <summary>
            /// Holds the parts of the most recent line only, since CountRow clears them each time.
            /// </summary>
            public String FirstField, KeyField, ThirdField, ValueField;
            public ContainerComponent Owner;
            /// <summary>
            /// These counts grow with each CountRow call and nothing in this class resets them.
            /// </summary>
            public Int32 Total, DgvCount, DgbCount;
            public ImportRowCounter()
            {
            }
            internal void CountRow(String line)
            {
                FirstField = "";
                KeyField = "";
                ThirdField = "";
                ValueField = "";

                FirstField = AppStartup.Ui.CutStr(ref line);
                KeyField = AppStartup.Ui.CutStr(ref line);
                ThirdField = AppStartup.Ui.CutStr(ref line);
                ValueField = AppStartup.Ui.CutStr(ref line);

                // Only rows with a non-null key and a value other than cNasi add to Total.
                if (AlneNix.TextExtensions.isNotNull(KeyField) && ValueField != AlneNix.AppGlobals.cNasi)
                {
                    Total++;

                    // The grid decides which key pair is tested. For example, with SubGrid active,
                    // a key matching message 13968 adds to Total only, not to DgvCount or
                    // DgbCount.
                    if (Owner.activeGrid == Owner.MainGrid && AlneNix.TextExtensions.In(KeyField, new String[] { AlneNix.MessageTranslator.TransMsg(13968), AlneNix.MessageTranslator.TransMsg(13969) }))
                        DgvCount++;    //승인
                    else if (Owner.activeGrid == Owner.SubGrid && AlneNix.TextExtensions.In(KeyField, new String[] { AlneNix.MessageTranslator.TransMsg(1916), AlneNix.MessageTranslator.TransMsg(3225) }))
                        DgbCount++;    //수리
                }
            }
        }
        /// 
        /// <summary>
        /// 조달업체관리
        /// </summary>
        private sealed class FilterBuilder
        {
            public ContainerComponent Owner;
            public String Name, Column, Value, Operator;
            public Int32 Index;
            public Boolean UseVendorFilter;
            public SortedList<Int32, Expression<Func<String, Boolean>>> VendorFilters;
            /// <summary>
            /// Both lists are keyed by Index, so filters are kept in the order their lines were
            /// parsed.
            /// </summary>
            public SortedList<Int32, Expression<Func<KeyValuePair<String, PlanItem>, Boolean>>> Filters;
            public FilterBuilder()
            {
            }
            internal void ParseFilter(String line)
            {
                Name = "";
                Column = "";
                Value = "";
                Operator = "";

                Name = AppStartup.Ui.CutStr(ref line);
                Column = AppStartup.Ui.CutStr(ref line);
                Value = AppStartup.Ui.CutStr(ref line);
                // The raw operator field goes through Owner.eh before it is compared with
                // cNasiStr.
                Operator = Owner.eh(AppStartup.Ui.CutStr(ref line));

                // An empty Value is allowed only for the column that matches message 13375.
                // Otherwise Err.Exit is called with a message that names the column.
                if (Column != AlneNix.MessageTranslator.TransMsg(13375) && AlneNix.TextExtensions.isNull(Value))
                {
                    Owner.Err.Exit("\r\n" + AlneNix.MessageTranslator.TransMsg(44651) + "\r\n\r\n    " + AlneNix.MessageTranslator.TransMsg(4822) + " = " + Column + ", " + AlneNix.MessageTranslator.TransMsg(5064) + " = " + AlneNix.MessageTranslator.TransMsg(16096));
                }

                if (AlneNix.TextExtensions.isNotNull(Column) && Operator != AlneNix.AppGlobals.cNasiStr)
                {
                    // Index is shared by both lists and is raised before each Add, so keys stay
                    // unique per instance.
                    Index++;

                    if (UseVendorFilter)
                    {
                        // In vendor mode the filter goes only to VendorFilters, and the return
                        // skips Filters.
                        VendorFilters.Add(Index, Owner.MakeWhereForLinQ_VendorBumo(Column, Value, Operator, false));
                        return;
                    }

                    Filters.Add(Index, Owner.MakeWhereForLinQ(Column, Value, Operator, false));
                }
            }
        }

        #endregion

        #region Form_TPutWork65_411

        /// <summary>
        /// Pairs a plan entry with X and Y values.
        /// </summary>
        public struct TMove
        {
            public PlanItem Entry;
            public Int32 X, Y;
        }

        #endregion

    }
    public class VendorMenuView : SharedServices
    {
        public VendorMenuView()
        {
        }
    }
}
