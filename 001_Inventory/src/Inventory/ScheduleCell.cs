/*
 * Holds one schedule grid cell of a process. It stores its colours, completion rate, the grid cell
 * it paints, its preceding and following cells, and the index of its detail row. Most read-only
 * properties first call UpdateMei, which moves the static, shared Record cursor to DbCurrent and
 * then reads from the current row. Because every instance shares Record, each read leaves that
 * cursor on this cell's row. NDate and PDate map the cell's grid column to a calendar date through
 * MainFormHolder.Frm. PDate is offset by PeriodDayCount, which is computed once per instance.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AlneNix;

namespace Inventory
{
    /// <summary>
    /// 個享のユニット情報
    /// </summary>
    public class ScheduleCell
    {
        /// <summary>
        /// セル背景色を保存しておく
        /// </summary>
        public Color BkColor;

        /// <summary>
        /// 塗り潰し色
        /// </summary>
        public Color CellColor;

        /// <summary>
        /// 完成率
        /// </summary>
        public decimal KanseiRitu;

        /// <summary>
        /// 振替情報なので工程中日線を引かない
        /// </summary>
        public bool isFurikae;

        /// <summary>
        /// 塗りつぶす必要ある時
        /// </summary>
        public DataGridViewCell Cell;

        /// <summary>
        /// 直前の工程
        /// </summary>
        public List<ScheduleCell> MaeList;

        /// <summary>
        /// 直後の工程
        /// </summary>
        public List<ScheduleCell> AtoList;

        /// <summary>
        /// 工程明細のリスト番号
        /// </summary>
        public int DbCurrent;
        /// <summary>
        /// Backing field for IdouMaeColIndex; both names read and write the same value.
        /// </summary>
        public int MovedFromColumn;
        /// <summary>
        /// 異動で作られたセルになる時、その元になったセルのインデックスを覚えておく
        /// </summary>
        public int IdouMaeColIndex
        {
            set { MovedFromColumn = value; }
            get { return MovedFromColumn; }
        }
        private void UpdateMei()
        {
            // Skips the assignment when the shared cursor is already on this cell's row.
            if (Record.CurrentIndex != DbCurrent)
            {
                Record.CurrentIndex = DbCurrent;
            }
        }
        public string Summary
        {
            get
            {
                this.UpdateMei();
                // The first line is Code and Name. The second line joins translated message 352,
                // POrder, message 2 and ProcessBranch.
                return Record.Code + " " + Record.Name + "\r\n" + MessageTranslator.TransMsg(352) + Record.POrder + MessageTranslator.TransMsg(2) + Record.ProcessBranch.ToString();
            }
        }

        public string NDate
        {
            // Reads Cell.ColumnIndex directly, so Cell must be set before NDate or PDate is read.
            get { return MainFormHolder.Frm.GetDateGnt(MainFormHolder.Frm.GetCaleNum(Cell.ColumnIndex)); }
        }
        public string PDate
        {
            // Steps PeriodDayCount columns to the left; for example, column 20 with a count of 3
            // looks up column 17.
            get { return MainFormHolder.Frm.GetDateGnt(MainFormHolder.Frm.GetCaleNum(Cell.ColumnIndex - PeriodDayCount)); }
        }
        public string DDate
        {
            get { this.UpdateMei(); return Record.DDate; }

        }
        public string JCode
        {
            get { this.UpdateMei(); return Record.JCode; }
        }
        public string Seiban
        {
            get { this.UpdateMei(); return Record.Seiban; }
        }
        public int BranchNumber
        {
            get { this.UpdateMei(); return Record.BEda; }
        }
        public int ItemNumber
        {
            get { this.UpdateMei(); return Record.BatchNumber; }
        }
        public int DoSeiban
        {
            get { this.UpdateMei(); return Record.DoSeiban; }
        }
        public int CaleN
        {
            get { this.UpdateMei(); return Record.CaleN; }
        }
        public int LinkSlip
        {
            get { this.UpdateMei(); return Record.LinkSlip; }
        }
        public decimal PlannedVolume
        {
            get { this.UpdateMei(); return Record.KeyVolume; }
        }
        public decimal ActualTotal
        {
            get { this.UpdateMei(); return Record.ActualQuantity; }
        }
        public decimal Lead
        {
            get { this.UpdateMei(); return Record.Lead; }
        }

        /// <summary>
        /// A value of -1 means not yet computed. CountPeriodDays never returns a negative, so a
        /// cached 0 is kept.
        /// </summary>
        private int periodDays = -1;
        /// <summary>
        /// この工程の納期日と、n番目の日が何営業日の差があるか返す
        /// </summary>
        public int PeriodDayCount
        {
            get
            {
                if (this.periodDays < 0)
                {
                    // The result is cached for the life of the instance, so later changes to the
                    // row's dates are not reflected.
                    this.periodDays = this.CountPeriodDays();
                }
                return this.periodDays;
            }
        }

        /// <summary>
        /// 納期日までの差異日
        /// </summary>
        /// <returns></returns>
        private int CountPeriodDays()
        {
            this.UpdateMei();
            // With no PDate the count is 0, which makes the PDate property resolve to the same
            // column as NDate.
            if (TextExtensions.isNull(Record.PDate)) return 0; // 引き当日がない

            bool _;
            int p = AppGlobals.UL.CaleFind(Record.PDate, 0, out _);
            int n = AppGlobals.UL.CaleFind(Record.NDate, 0, out _);
            int r = 0;
            // Counts indexes from p up to but not including n. For example, p = 10 and n = 14
            // checks 10 to 13; if only 12 has GetCDays of 0, the result is 3. If n is not greater
            // than p, the result is 0.
            for (int i = p; i < n; i++)
            {
                if (AppGlobals.UL.GetCDays(CaleN, i) > 0) r++;
            }
            return r;
        }

        /// <summary>
        /// Set once, on first use of the type, from MainFormHolder.Frm.MainData; every instance
        /// reads through this one record and its cursor.
        /// </summary>
        public static SlipTable Record = (SlipTable)MainFormHolder.Frm.MainData;
    }
    
    public class MainFormLib : SharedServices
    {
    }
}
