/*
 * Builds a plain-text timing report for one run. Start clears the collected lines and writes the
 * title and first row. Each Lap adds a numbered row with the current clock time, the time since
 * the previous row, and a message. Stop adds a closing row and a total line, and puts the total
 * duration at the top. Str returns the lines as text, so calls should go Start, then Lap as
 * needed, then Stop.
 */
using System;
using System.Collections.Generic;

namespace AlneNix
{
    public class StepTimer
    {
        private DateTime startTime;
        private DateTime endTime;
        private DateTime sectionStart; //begin of section
        /// <summary>
        /// Start sets this to 1, and Lap and Stop increment it before writing, so rows are numbered
        /// 1, 2, 3 and onward.
        /// </summary>
        private int step;

        public void Start()
        {
            this.startTime = System.DateTime.Now; //定義起始時間
            sectionStart = this.startTime;

            // Clearing the lines lets the same instance time several runs in turn.
            lines.Clear();
            step = 1;
            lines.Add(MessageTranslator.TransMsg(31654)); //本次批次執行時間報表
            string s = step.ToString().PadLeft(3) + "  " + Util.FormatDateTime("hh:mm:ss.fff", this.startTime) + "\t" +
                Util.FormatDateTime("hh:mm:ss.fff", this.startTime - this.startTime) + "\t" + MessageTranslator.TransMsg(6055) + 
                "\t" + Util.ConvS(this.startTime, false);
            lines.Add(s);
        }

        public void Lap(string msg)
        {
            step++;
            string s;
            DateTime now = System.DateTime.Now;
            s = step.ToString().PadLeft(3) + "  " + Util.FormatDateTime("hh:mm:ss.fff", now) + "\t" + 
                Util.FormatDateTime("hh:mm:ss.fff", now - sectionStart) + "\t" + msg;

            lines.Add(s);
            // Moving the section start forward makes each row show only its own interval. For
            // example, laps at 10.0s and 12.5s report 2.5s for the second.
            sectionStart = now;
        }

        public void Stop()
        {
            step++;
            endTime = System.DateTime.Now;
            string s = step.ToString().PadLeft(3) + "  " + Util.FormatDateTime("hh:mm:ss.fff", endTime) + "\t" + 
                Util.FormatDateTime("hh:mm:ss.fff", endTime - sectionStart) + "\t" + MessageTranslator.TransMsg(3415) + "\t" + Util.ConvS(endTime - this.startTime, false);
            lines.Add(s);

            s = MessageTranslator.TransMsg(31655) + MessageTranslator.TransMsg(31656) + "\t" +
                Util.FormatDateTime("hh:mm:ss.fff", endTime - this.startTime) + "\t" + Util.ConvS(endTime, false);
            lines.Add(s);

            // This line is inserted at index 0 only after the other lines exist, so the total
            // duration sits above the title line added in Start.
            lines.Insert(0, MessageTranslator.TransMsg(31656) + "\t" + Util.FormatDateTime("hh:mm:ss.fff", endTime - this.startTime));
        }

        /// <summary>
        /// The text is rebuilt on every read, so the total header appears only after Stop.
        /// </summary>
        public string Str { get { return TextExtensions.Text(lines); } }
        private List<string> lines = new List<string>();
        #region Util
        public AppUtilities Util = AppStartup.Ui;
        #endregion
    }
}
