/*
 * Keeps a shared, key-sorted list of search-field entries, each pairing form names with a message,
 * and declares the control's callback delegate types. The timer tick handler stops the timer,
 * reads the column index in lastHeaderClick, and skips the SKUBU column when OwnerFrm is
 * MrpForm.Instance. Otherwise, if EditField is visible, it copies that column's header text into
 * EditField.
 */
using AlneNix;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace OrderEntry
{
    public partial class DataHouseControl : UserControl
    {
        /// <summary>
        /// 検索フィールドの一覧
        /// </summary>
        public static SortedList<string, TFrmMsgRc> SearchFieldList = new SortedList<string, TFrmMsgRc>();

        /// <summary>
        /// 列クリック(ソートパネルの設定)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnEditTimerTick(object sender, EventArgs e)
        {
            // Disabling and stopping the timer first means each start produces one tick, so one
            // header click is handled once.
            this.editTimer.Enabled = false;
            this.editTimer.Stop();
            //ユーザーの追加行、一部表示では、PCODE（略称）がクリックできてしまうので、その対策
            if (OwnerFrm == MrpForm.Instance && this.Grid.Columns[lastHeaderClick.ColumnIndex].DataPropertyName == "SKUBU")
            {
                return;
            }

            // フィールド名
            if (this.EditField.Visible)
            {
                this.EditField.Text = this.Grid.Columns[lastHeaderClick.ColumnIndex].HeaderText;

                // EditVal receives this control and the header text just copied, and BtnDo is
                // unchecked afterwards so the edit starts from an unchecked state.
                this.EditVal.SetEdt(this, EditField.Text);
                if (this.BtnDo.Checked)
                {
                    this.BtnDo.Checked = false;
                }
            }
            return;
        }

        public delegate void GridRowEnterEvent(DataHouseControl Dh, DataGridViewCellEventArgs e);
        public delegate void MeisaiFocusEvent(DataHouseControl Dh);
        public delegate void OnNewRecordEvent(DataTableNewRowEventArgs e);
        public delegate void SetRequiredColorEvent(bool OnNullErr = true);

        /// <summary>
        /// フォームとメッセージの組
        /// </summary>
        public struct TFrmMsgRc
        {
            public string[] Forms;
            public string Msg;
            public string FrmName;
        }
    }
}
