/*
 * Builds a list of timing rows using wall-clock time. Start clears the list and counter, then adds
 * a header and a first row. Each Lap adds a row with the gap since the previous row, and Stop adds
 * a final row and a total line, then puts the total at the top. Str joins the rows into text, so
 * Start should be called before Lap and Stop.
 */
using System;
using System.Collections.Generic;

namespace AlneNix
{
    /// <summary>
    /// 測試計時工具
    /// </summary>
    public class StopwatchLog
    {
        /// <summary>
        /// 起點
        /// </summary>
        DateTime _StartTime;
        /// <summary>
        /// 終點
        /// </summary>
        DateTime _StopTime;
        /// <summary>
        /// 上次時間
        /// </summary>
        DateTime _LastTime;
        /// <summary>
        /// 計數
        /// </summary>
        int _Count;

        /// <summary>
        /// 開始
        /// </summary>
        public void Start ( )
        {
            _StartTime   = DateTime.Now;
            _LastTime    = _StartTime;

            _Result.Clear();
            // The count starts at 1 for the Start row, so Lap rows are numbered 2, 3 and so on.
            _Count       = 1;

            _Result.Add(MessageTranslator.TransMsg(31654));
            // The gap column here is start minus start, which is always zero.
            string Item  = _Count.ToString().PadLeft(3) + "  " + TimeFormatter.FormatDateTime("hh:mm:ss.fff", _StartTime) + "\t" + TimeFormatter.FormatDateTime("hh:mm:ss.fff", _StartTime - _StartTime) + "\t" + MessageTranslator.TransMsg(6055) + "\t" + TimeFormatter.ConvS(_StartTime, false);
            _Result.Add(Item);
        }
        /// <summary>
        /// 記錄
        /// </summary>
        /// <param name="msg">訊息</param>
        public void Lap ( string msg )
        {
            _Count++;

            string Item;
            DateTime dtEnd = DateTime.Now;
            // The gap is measured from the previous row, not from Start. For example, a previous
            // row at 10:00:00.000 and now 10:00:01.250 gives a 1.25 s gap.
            Item = _Count.ToString().PadLeft(3) + "  " + TimeFormatter.FormatDateTime("hh:mm:ss.fff", dtEnd) + "\t" + TimeFormatter.FormatDateTime("hh:mm:ss.fff", dtEnd - _LastTime) + "\t" + msg;
            _Result.Add(Item);
            // Updating this after the row is added keeps the next Lap's gap relative to this row.
            _LastTime = dtEnd;
        }
        /// <summary>
        /// 停止
        /// </summary>
        public void Stop ( )
        {
            _Count++;

            _StopTime = DateTime.Now;
            // The final row shows the gap since the last Lap, followed by the total time since
            // Start.
            string Item = _Count.ToString().PadLeft(3) + "  " + TimeFormatter.FormatDateTime("hh:mm:ss.fff", _StopTime) + "\t" + TimeFormatter.FormatDateTime("hh:mm:ss.fff", _StopTime - _LastTime) + "\t" + MessageTranslator.TransMsg(3415) + "\t" + TimeFormatter.ConvS(_StopTime - _StartTime, false);
            _Result.Add(Item);
            Item = MessageTranslator.TransMsg(31655) + MessageTranslator.TransMsg(31656) + "\t" + TimeFormatter.FormatDateTime("hh:mm:ss.fff", _StopTime - _StartTime) + "\t" + TimeFormatter.ConvS( _StopTime, false );
            _Result.Add(Item);

            // Inserting at index 0 puts the total line ahead of the header that Start added.
            _Result.Insert( 0 , MessageTranslator.TransMsg(31656) + "\t" + TimeFormatter.FormatDateTime("hh:mm:ss.fff", _StopTime - _StartTime) );
        }
        /// <summary>
        /// 結果
        /// </summary>
        public String Str
        {
            get
            {
                return TextExtensions.Text(_Result);
            }
        }
        /// <summary>
        /// 計時結果集合
        /// </summary>
        List<string> _Result = new List<string>();
        /// <summary>
        /// Every row is formatted through this public field, so replacing it changes the output of
        /// all later rows.
        /// </summary>
        public AppUtilities TimeFormatter = AppGlobals.UL;
    }
}
