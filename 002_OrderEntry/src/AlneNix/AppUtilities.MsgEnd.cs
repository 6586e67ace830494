/*
 * Shows the end message with the processed count placed after a blank line, passing the icon and
 * logging choice on to the string overload.
 */
using System.Drawing;

namespace AlneNix
{
    public partial class AppUtilities
    {
        /// <summary>
        /// 終了メッセージに処理件数を添えて出す。
        /// </summary>
        public void MsgEnd(int Count, Icon NewIcon = null, bool? WriteLog = null)
        {
            MsgEnd(AppGlobals.EndMsg + "\r\n\r\n" + Count.ToString(), NewIcon, WriteLog);
        }
    }
}
