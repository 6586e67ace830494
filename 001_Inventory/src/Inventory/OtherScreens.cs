using AlneNix;

namespace Inventory
{
    // Screens that code in this library compares with, or reads from, through their static Frm.
    // Their layouts and jobs are not part of this library and nothing here opens them, so each
    // Frm stays null unless such a screen is opened and sets it.

    /// <summary>工程表（ガントチャート）画面</summary>
    public class MainFormHolder : TemplatePage
    {
        public static MainFormHolder Frm;
        /// <summary>表示開始日のカレンダー位置</summary>
        public int PGntCrtSaCaleP;
        /// <summary>日付の列より前の固定列の数</summary>
        public int FixColsV;

        /// <summary>
        /// Grid day numbers start at 1 on the display start date; they are moved onto the shared
        /// calendar before the date is looked up.
        /// </summary>
        public string GetDateGnt(int jp)
        {
            return Utility.GetDate(jp - AppGlobals.SaCaleP + PGntCrtSaCaleP);
        }

        /// <summary>
        /// The calendar day shown in grid column i: day 1 is the first column after the fixed
        /// ones.
        /// </summary>
        public int GetCaleNum(int i)
        {
            return i - FixColsV + 1;
        }
    }

    public class FormHolder : TemplatePage
    {
        public static FormHolder Frm;
    }

    public class FormSizeHolder : TemplatePage
    {
        public static FormSizeHolder Frm;
    }

    public class TransForm : TemplatePage
    {
        public static TransForm Frm;
    }

    public class ListForm : TemplatePage
    {
        public static ListForm Frm;
        public System.Windows.Forms.BindingSource bSrc = new System.Windows.Forms.BindingSource();
    }

    public class DeliveryNoteForm : TemplatePage
    {
        public static DeliveryNoteForm Frm;
    }

    public class SlipForm : TemplatePage
    {
        public static SlipForm Frm;
    }

    public class CustomerStockForm : TemplatePage
    {
        public static CustomerStockForm Frm;
    }

    // The input screens whose default input kinds FormUserSettings knows.
    public class InputForm : TemplatePage
    {
        public static InputForm Frm;
    }

    public class InputMainForm : TemplatePage
    {
        public static InputMainForm Frm;
    }

    public class ASingForm : TemplatePage
    {
        public static ASingForm Frm;
    }

    public class TabbedListForm : TemplatePage
    {
        public static TabbedListForm Frm;
    }

    public class ReceiptEntryForm : TemplatePage
    {
        public static ReceiptEntryForm Frm;
    }
}
