/*
 * Shows message dialogs about client usage and system settings, applies configured highlight
 * colors to shared globals, and releases form components. Both handlers read counts from
 * messageService or AppStartup.ReportDb, join translated text with the values, and pass the result
 * to messageService.MsgS. MeisaiColor writes to AppGlobals, so the colors it sets reach every
 * reader of those fields.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
    public partial class MainForm6 : WeifenLuo.WinFormsUI.Docking.DockContent
    {
        /// <summary>
        /// The client list comes back through the out parameter and is appended after the count and
        /// its suffix text.
        /// </summary>
        private void ShowUsageCount(object sender, EventArgs e)
        {
            string clients;
            int count = messageService.GetUsingClientCount(out clients, false, true);
            messageService.MsgS(MessageTranslator.TransMsg(43938) + count.ToString() + MessageTranslator.TransMsg(36688) + clients);
        }
        private void ShowSummary(object sender, EventArgs e)
        {
            int count = 0;
            // Counts rows of the management table whose USERID is ALL, whose SECTION equals the
            // encrypted form of CLIENT, and whose STRVAL is not null; the literals go through
            // MojiIns before they are joined into the SQL.
            count = AppStartup.ReportDb.GetInt("select count(*) from " + AppStartup.MngeTbl
                        + " where USERID=" + AppStartup.ReportDb.MojiIns("ALL")
                        + " and SECTION=" + AppStartup.ReportDb.MojiIns(LicenseManager.ToEncrypt("CLIENT".ToUpper(), true, true))
                        + " and " + AppStartup.ReportDb.SQL.IsNotNull("STRVAL", false));
            string label = MessageTranslator.TransMsg(42216);
            // The date caption switches to the alternate message only when NotNandokukaStr holds a
            // value.
            if (TextExtensions.isNotNull(AppGlobals.NotNandokukaStr))
            {
                label = MessageTranslator.TransMsg(42217);
            }
            // Each value follows its translated caption on its own line; NumOnly reduces the
            // bracketed date to digits before it is formatted.
            messageService.MsgS(MessageTranslator.TransMsg(1719) + AppGlobals.MySystemName + Environment.NewLine + MessageTranslator.TransMsg(28946) + Environment.NewLine + Environment.NewLine + MessageTranslator.TransMsg(41627) + count.ToString() + MessageTranslator.TransMsg(36688) + Environment.NewLine + MessageTranslator.TransMsg(41628) + branch + Environment.NewLine + MessageTranslator.TransMsg(41629) + "2024/03/11" + Environment.NewLine + label + "=【" + messageService.ShowDateFormatSura(messageService.NumOnly("2024-04-15")) + "】" + Environment.NewLine + MessageTranslator.TransMsg(41631) + StatusText + Environment.NewLine + MessageTranslator.TransMsg(1224) + messageService.ConvS(Config.DefDate, false) + Environment.NewLine + MessageTranslator.TransMsg(41632) + Config.TogetuStartDate + Environment.NewLine + MessageTranslator.TransMsg(41633) + Config.TogetuEndDate + Environment.NewLine + MessageTranslator.TransMsg(41634) + Config.ZengetuStartDate + Environment.NewLine + MessageTranslator.TransMsg(41633) + Config.ZengetuEndDate);
        }
        //明細書画面の配色の設定を行います。
        public void MeisaiColor()
        {
            //一括チェック必須の色
            Color? requiredColor = messageService.GetColorFromStr(Config.RequiredColorChange);
            // If the setting cannot be parsed there is no value, so the current global color stays
            // in place.
            if (requiredColor.HasValue && requiredColor != AppGlobals.RequiredColor)
            {
                AppGlobals.RequiredColor = requiredColor.Value;
            }
            //一括チェック要検討の色
            Color? needColor = messageService.GetColorFromStr(Config.NeedColorChange);
            if (needColor.HasValue && needColor != AppGlobals.NeedColor)
            {
                AppGlobals.NeedColor = needColor.Value;
            }
        }
        protected override void Dispose(bool disposing)
        {
            // Child components are released only when disposing is true, not during finalization;
            // the base Dispose is called in both cases.
            if (disposing && (Components != null))
            {
                Components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
