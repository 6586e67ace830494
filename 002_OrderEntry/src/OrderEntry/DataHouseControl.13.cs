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
            // Fires once per header click: the timer is stopped before any work so the tick does
            // not repeat.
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
                // The header text, not the data property name, goes into the search field, and
                // SetEdt gets that same text to set up the value editor.
                this.EditField.Text = this.Grid.Columns[lastHeaderClick.ColumnIndex].HeaderText;

                this.EditVal.SetEdt(this, EditField.Text);
                if (this.BtnDo.Checked)
                {
                    // A new field is chosen, so a checked BtnDo state from the last search is
                    // reset.
                    this.BtnDo.Checked = false;
                }
            }
            return;
        }

        public delegate void AfterCommitEvent(DataHouseControl Dh, bool NewRecord);
        /// <summary>
        /// Handlers set Cancel through ref to stop the delete; likewise for the other ref Cancel
        /// delegates below.
        /// </summary>
        public delegate void AfterDeleteEvent(DataRowEditor DelDb, ref bool Cancel);
        public delegate void AfterScrollEvent(DataHouseControl Dh, DataGridViewCellEventArgs e);
        public delegate void AfterUpdateEvent(DataHouseControl Dh, bool NewRecord, ref bool Cancel);
        public delegate void BeforeCancelEditEvent(DataHouseControl Dh);
        public delegate void BeforeCommitEvent(DataHouseControl Dh, bool NewRecord, ref bool Cancel);
        public delegate void BtnAllClickEvent(object sender, EventArgs e);
        public delegate void BtnDesNameClickEvent(object sender, EventArgs e);
        public delegate void CalcFieldEvent(OrderGrid g, int StartRow, int LastRow, DataRowEditor Db);
        public delegate void CellDoubleClickEvent(OrderGrid g, DataGridViewCellEventArgs e);
        public delegate void DeleteCheckEvent(DataHouseControl Dh, ref bool Cancel);
        public delegate void GridRowEnterEvent(DataHouseControl Dh, DataGridViewCellEventArgs e);
        public delegate string MakeFilterEvent(DataHouseControl Dh);
        public delegate void MeisaiFocusEvent(DataHouseControl Dh);
        public delegate void OnNewRecordEvent(DataTableNewRowEventArgs e);
        public delegate void SetRequiredColorEvent(bool OnNullErr = true);
        /// <summary>
        /// koushinMode is passed by ref so a handler can change the update mode before it is
        /// applied.
        /// </summary>
        public delegate void UpdateCheckEvent(DataHouseControl Dh, bool NewRecord, ref AlneNix.AppGlobals.TKoushinMode koushinMode);

        /// <summary>
        /// フォームとメッセージの組
        /// </summary>
        public struct TFrmMsgRc
        {
            /// <summary>
            /// Form names linked to the message Msg for a SearchFieldList entry.
            /// </summary>
            public string[] Forms;
            public string Msg;
            public string FrmName;
        }
    }
}
