/*
 * Holds the static state of a plan grid screen: the shared grid `uk`, layout widths, flags and a
 * set of colors. The `TMove` struct wraps one grid cell and reads its row's values from `uk` by
 * column name. It also turns the cell's column into a period position measured from the `PV1`
 * column. Because `uk` is static and `TMove` holds no grid of its own, `uk` must be assigned
 * before any `TMove` property other than `Quantity` is read.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using AlneNix;

namespace Inventory {
    public partial class PlanGrid : TemplatePage {
        public static Type PlanGridType = typeof(PlanGrid);
        public static PlanGrid Frm;
        /// <summary>The plan grid; static, so the screen loaded last decides which grid TMove reads.</summary>
        private static ItemGrid uk;
        /// <summary>
        /// Every row-based getter looks up `uk` by the cell's `RowIndex`, so a cell from another
        /// grid would read unrelated rows; a null `Cell` gives "" or 0 with no lookup.
        /// </summary>
        public struct TMove
        {
            public int X;
            public int Y;
            public DataGridViewCell Cell;
            /// <summary>
            /// Scratch field that each string getter overwrites before returning it, so its value
            /// only reflects the last getter called.
            /// </summary>
            string a;
            public bool isMigi;
            public string Code {
                get {
                    if (Cell == null) a = ""; else a = AppGlobals.StringUtil.ConvS(uk["CODE", Cell.RowIndex].Value, false);
                    return a;
                }
            }
            public string Bumo {
                get {
                    if (Cell == null) a = ""; else a = AppGlobals.StringUtil.ConvS(uk["BUMO", Cell.RowIndex].Value, false);
                    return a;
                }
            }
            public string NextBumo {
                get {
                    if (Cell == null) a = ""; else a = AppGlobals.StringUtil.ConvS(uk["NEXTBUMO", Cell.RowIndex].Value, false);
                    return a;
                }
            }
            public string NDate {
                get {
                    // The date comes from the column offset past the fixed columns; if `PV1` has
                    // index 5, the fixed column is 4, and a cell in column 7 passes 3 to
                    // `GetDate`.
                    if (Cell == null) a = ""; else a = AppGlobals.StringUtil.GetDate(Cell.ColumnIndex - GetSeikFixGridCol());
                    return a;
                }
            }
            public decimal Quantity {
                get {
                    if (Cell == null) return 0;
                    return AppGlobals.StringUtil.ConvD(Cell.Value);
                }
            }
            public int SectionKind {
                get {
                    if (Cell == null) return 0;
                    return AppGlobals.StringUtil.ConvI(uk["SKUBU", Cell.RowIndex].Value);
                }
            }
            public int ConfirmedFlag {
                get {
                    if (Cell == null) return 0;
                    return AppGlobals.StringUtil.ConvI(uk["SKAKU", Cell.RowIndex].Value);
                }
                // Unlike the getter, the setter has no null check, so `Cell` must be set before
                // assigning.
                set {
                    uk["SKAKU", Cell.RowIndex].Value = value;
                }
            }
            /// <summary>
            /// Requires a non-null `Cell`; it returns the same offset that `NDate` passes to
            /// `GetDate`.
            /// </summary>
            public int PvPos { //カラムの位置を返す
                get {
                    return Cell.ColumnIndex - GetSeikFixGridCol();
                }
            }
            // カラムの位置を返す
            public int GetSeikFixGridCol() {
                // One less than `PV1`'s index, so a cell in the `PV1` column has position 1.
                return uk.Columns["PV1"].Index-1;
            }
        }
        public static int WdyWidth = 40;
        public static int HdyWidth = 20;
        public static int ttFixLevel = 0;
        /// <summary>
        /// A static initializer reads this once when the type is first used, so later changes to
        /// the `AppGlobals.NN` setting are not picked up here.
        /// </summary>
        public static bool FSeibanHikiateMakeSlip = AppGlobals.NN.FSeibanHikiateMakeSlip;
        public static string ZeroStr = "";
        /// <summary>
        /// All background colors start as White; only the text color and the two frame colors
        /// differ.
        /// </summary>
        private static Color bcm = Color.White;//背景色ベース
        private static Color bcn = Color.White;//背景色確定表示
        private static Color bco = Color.White;//背景色フレックス
        private static Color bcp = Color.White;//背景色休日
        private static Color bcq = Color.White;//背景色集約
        private static Color bcr = Color.White;//フレックスオーバー
        private static Color bcs = Color.White;//背景色負荷山積
        private static Color bct = Color.White;//休日出勤
        private static Color bcu = Color.White;//NtoN自工程金額
        private static Color bcv = Color.White;//NtoN他工程金額
        private static Color bcw = Color.White;//NtoN合計金額
        private static Color bcx = Color.White;//作業時間修正につき追加
        private static Color bcy = Color.White;//金額集計
        private static Color bcz = SystemColors.ControlText;//文字色
        private static Color bda = Color.LightPink;//枠色（時間）
        private static Color bdb = Color.LightCoral;//枠色（時間）
    }
}
