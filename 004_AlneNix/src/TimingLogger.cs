/*
 * Builds a numbered timing log. Start clears the list and writes a header and a first row. Each
 * Lap adds a row with the time since the previous row, and Stop adds a closing row and a total
 * line, then puts the total at the top. MidTime is the shared mark that each row measures from.
 * Str joins the rows into text.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace AlneNix
{
    public class TimingLogger
    {
        DateTime StartTime, StopTime, MidTime;
        /// <summary>
        /// Row counter. Start sets it to 1, and each Lap or Stop adds one before writing, so rows
        /// number 1, 2, 3.
        /// </summary>
        int i = 0;
        private List<String> LogS = new List<string>();

        public void Start()
        {
            StartTime = DateTime.Now;
            // Start's row shows a zero interval, and the first Lap measures from here.
            this.MidTime = StartTime;
            LogS.Clear();
            i = 1;
            LogS.Add(MessageTranslator.TransMsg(31654));
            String str = i.ToString().PadLeft(3) + "  " + this.Utils.FormatDateTime("hh:mm:ss.fff", StartTime) + "\t" +
                this.Utils.FormatDateTime("hh:mm:ss.fff", StartTime - StartTime) + "\t" + MessageTranslator.TransMsg(6055) + "\t" + this.Utils.ConvS(StartTime, false);
            LogS.Add(str);
        }

        public void Lap(string msg)
        {
            i++;
            String str;
            DateTime now = DateTime.Now;
            str = i.ToString().PadLeft(3) + "  " + this.Utils.FormatDateTime("hh:mm:ss.fff", now) + "\t" +
                this.Utils.FormatDateTime("hh:mm:ss.fff", now - this.MidTime) + "\t" + msg;
            LogS.Add(str);
            // Moving the mark after writing makes each interval cover only the latest step.
            this.MidTime = now;
        }

        public void Stop()
        {
            i++;
            this.StopTime = DateTime.Now;
            String str = i.ToString().PadLeft(3) + "  " + this.Utils.FormatDateTime("hh:mm:ss.fff", this.StopTime) + "\t" +
                this.Utils.FormatDateTime("hh:mm:ss.fff", this.StopTime - this.MidTime) + "\t" + MessageTranslator.TransMsg(3415) + "\t" + this.Utils.ConvS(this.StopTime - StartTime, false);
            LogS.Add(str);
            str = MessageTranslator.TransMsg(31655) + MessageTranslator.TransMsg(31656) + "\t" + this.Utils.FormatDateTime("hh:mm:ss.fff", this.StopTime - StartTime) + "\t" + this.Utils.ConvS(this.StopTime, false);
            LogS.Add(str);
            // Index 0 places the total above Start's header.
            LogS.Insert(0, MessageTranslator.TransMsg(31656) + "\t" + this.Utils.FormatDateTime("hh:mm:ss.fff", this.StopTime - StartTime));
        }

        public String Str
        {
            get { return TextExtensions.Text(LogS); }
        }
        public AppUtilities Utils = AppGlobals.UL;
        public TimingLogger()
        {
        }
    }
}
