/*
 * Builds and maintains per-day header rows in TActTbl, one per date, worker and vendor, from the
 * detail rows in SActTbl, filtered by the date, section and worker combos on the action bar.
 * Genkyou turns those combo choices into the WHERE fragment that MakeFilter, the detail tab and
 * every batch step share. The steps are meant to run in order. The make button seeds headers and
 * fills their defaults and recess through DKeisan. The work-time button turns start, last and
 * recess into hours. The register button spreads those hours over the detail rows and stores
 * totals and ratios on each header. Each batch step runs in a SqlHelper transaction that
 * RBTransErr rolls back on an exception.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using AlneNix;

namespace OrderEntry
{
    /// <summary>
    /// Form whose main grid (MainDh/MainData) holds header rows filtered on YMD. Its sub grid
    /// (SubDh) holds detail rows filtered on FDATE. Both grids filter through Genkyou unless their
    /// All button is checked.
    /// </summary>
    public class UDbub : DataEntryForm
    {
        /// <summary>
        /// Form-specific library object; the constructor also hands it to the base class through
        /// Lib.
        /// </summary>
        public CJm_UDbub FrmLib;

        public static UDbub Current;

        /// <summary>
        /// Passed as is to UserAccess.MentZaikAPrice_on_ATAct whenever a detail row is registered
        /// or saved from the sub grid.
        /// </summary>
        StockEntity dp;

        private System.ComponentModel.IContainer components;


        /// <summary>
        /// Layout flags are set before InitializeComponent runs: main and sub grids, tabs and the
        /// action bar are on, and side panels, tree view and navigation panel are off. FrmLib is
        /// created afterwards and assigned to Lib.
        /// </summary>
        public UDbub()
        {

            FrmCnt.UseMainMei = true;
            FrmCnt.UseSubDh = true;
            FrmCnt.UseSubMei = true;
            FrmCnt.UseTabCnt = true;

            FrmCnt.UseLeftPanel = false;
            FrmCnt.UseRightPanel = false;
            FrmCnt.UseTreeView = false;
            FrmCnt.UseNaviPanel = false;
            FrmCnt.UseDousaBtn = true;


            InitializeComponent();

            FrmLib = new CJm_UDbub();

            Lib = FrmLib;

        }


        /// <summary>
        /// Rearranges the action bar. The make and work-time buttons go to the front at positions 0
        /// and 1, and the base add and cancel buttons are removed. The date, section and worker
        /// combos and then the show button are appended in that order. All three combos share one
        /// change handler.
        /// </summary>
        public override void Each_Load(object sender, EventArgs e)
        {


            BtnTouroku00.Text = AlneNix.MessageTranslator.TransMsg(38674);
            BtnMakeMoto.Text = AlneNix.MessageTranslator.TransMsg(21118);
            BtnMakeMoto.Click += TBtnMakeMoto_Click;
            BarDousa.Items.Insert(0, BtnMakeMoto);

            BtnCalcWorkTime.Text = AlneNix.MessageTranslator.TransMsg(33153);
            BtnCalcWorkTime.Click += TBtnCalcWorkTime_Click;
            BarDousa.Items.Insert(1, BtnCalcWorkTime);

            BarDousa.Items.Remove(BtnAdd00);
            BarDousa.Items.Remove(BtnCancel00);

            BarDousa.Items.Add(CmbDate);
            BarDousa.Items.Add(CmbSect);
            BarDousa.Items.Add(CmbWMan);

            CmbDate.SelectedIndexChanged += CmB_SelectedIndexChanged;
            CmbSect.SelectedIndexChanged += CmB_SelectedIndexChanged;
            CmbWMan.SelectedIndexChanged += CmB_SelectedIndexChanged;

            BtnShow.Text = AlneNix.MessageTranslator.TransMsg(32668);
            BarDousa.Items.Add(BtnShow);
            BtnShow.Click += TBtnShow_Click;
            BtnShow.ToolTipText = AlneNix.MessageTranslator.TransMsg(35125);

            BtnTouroku00.ToolTipText = AlneNix.MessageTranslator.TransMsg(32669) + "\r\n" + AlneNix.MessageTranslator.TransMsg(32670);
            BtnMakeMoto.ToolTipText = AlneNix.MessageTranslator.TransMsg(32671);
            BtnCalcWorkTime.ToolTipText = AlneNix.MessageTranslator.TransMsg(38675);
            CmbDate.ToolTipText = AlneNix.MessageTranslator.TransMsg(32672);
            CmbSect.ToolTipText = AlneNix.MessageTranslator.TransMsg(32673) + "\r\n" + AlneNix.MessageTranslator.TransMsg(32674);
            CmbWMan.ToolTipText = AlneNix.MessageTranslator.TransMsg(32675) + "\r\n" + AlneNix.MessageTranslator.TransMsg(32676);

            // Width is reset to 50 in Each_Shown once the date list is filled.
            CmbDate.Width = 80;

            // The edit toggle is placed first in the settings menu; its handler is Change_Edit.
            MenuEdit.Text = AlneNix.MessageTranslator.TransMsg(33410);
            MenuEdit.Click += Change_Edit;
            MenuSettei.DropDownItems.Insert(0, MenuEdit);

            // The sub grid is read-only except for the three time columns and WMAN. Its navigator
            // loses add, delete and copy, so detail rows can only be changed through these fields.
            SubDh.SetReadOnlyAndColor(true);
            SubDh.SetReadOnlyAndColor("ADTIME", false);
            SubDh.SetReadOnlyAndColor("ATIME", false);
            SubDh.SetReadOnlyAndColor("VMTIME", false);
            SubDh.SetReadOnlyAndColor("WMAN", false);

            SubDh.Navigator.Items.Remove(SubDh.nvAdd);
            SubDh.Navigator.Items.Remove(SubDh.nvDel);
            SubDh.Navigator.Items.Remove(SubDh.nvCopy);

        }

        /// <summary>
        /// Flips the edit menu check. While it is checked SETTACT is editable in the sub grid, and
        /// unchecking makes it read-only again.
        /// </summary>
        void Change_Edit(object cha, EventArgs chb)
        {
            MenuEdit.Checked = !MenuEdit.Checked;
            SubDh.SetReadOnlyAndColor("SETTACT", !MenuEdit.Checked);
        }

        protected override void MakeObjFuncList()
        {
            base.MakeObjFuncList();
        }



        /// <summary>
        /// When the AT setting is off, the make and register buttons are disabled; nothing in this
        /// form enables them again.
        /// </summary>
        void ATCheck()
        {
            if (!SystemSettings.UseATAct)
            {
                BtnMakeMoto.Enabled = false;
                BtnTouroku00.Enabled = false;
            }
        }

        /// <summary>
        /// Does nothing until the calendar is open. Otherwise it fills the date combo with today
        /// and the nine previous days (offsets 0 to -9) and selects today. It loads the section
        /// list from GKU=1 rows showing BUMO and leaves the worker list empty until a section is
        /// picked.
        /// </summary>
        public override void Each_Shown(object sender, EventArgs e)
        {
            if (!CaleOpened)
            {
                return;
            }

            CmbDate.ToolTipText = AlneNix.MessageTranslator.TransMsg(32677);

            CmbDate.Items.Clear();
            CmbDate.Text = "";

            for (int i = 0; i < 10; i++)
            {
                string w = UiMessages.CalcYYMMDD(AlneNix.AppGlobals.Today19S, -i, "");
                CmbDate.Items.Add(UiMessages.ShowDateFormat(w));
            }

            CmbDate.Width = 50;

            CmbDate.Text = UiMessages.ShowDateFormat(AlneNix.AppGlobals.Today19S);



            CmbSect._BaseTbl = AlneNix.AppGlobals.TBaseTbl.Sect;
            CmbSect.SetList("GKU=1", "BUMO", true);
            CmbSect.ToolTipText = AlneNix.MessageTranslator.TransMsg(32678);


            CmbWMan._BaseTbl = AlneNix.AppGlobals.TBaseTbl.WMan;
            CmbWMan.Items.Clear();
            CmbWMan.ToolTipText = AlneNix.MessageTranslator.TransMsg(32679);


            // With both selections cleared, Genkyou at first filters on the date alone.
            CmbSect._StrVal = "";

            CmbWMan.Text = "";

            ATCheck();

        }

        public override void PrepareSQL(DataHouseControl Dh,
            ref string SelectStr,
            ref string FromStr,
            ref string WhereStr,
            ref string UnionStr,
            ref string OrderByStr)
        {
            base.PrepareSQL(Dh, ref SelectStr, ref FromStr, ref WhereStr, ref UnionStr, ref OrderByStr);
        }

        /// <summary>
        /// With the All button checked, either grid gets the base filter. Otherwise the main grid
        /// filters header rows on t.YMD and the sub grid filters detail rows on s.FDATE, both with
        /// the combo selections.
        /// </summary>
        public override string MakeFilter(DataHouseControl Dh)
        {
            if (Dh == MainDh)
            {
                if (Dh.BtnAll.Checked)
                {
                    return base.MakeFilter(Dh);
                }
                else
                {
                    return Genkyou("t.", "YMD");
                }

            }
            else
            {
                if (Dh.BtnAll.Checked)
                {
                    return base.MakeFilter(Dh);
                }
                else
                {
                    return Genkyou("s.", "FDATE");
                }
            }
        }

        /// <summary>
        /// Builds a WHERE fragment from the combos, where ek is the alias prefix ("t.", "s." or
        /// empty) and el is the date column. Example with "s." and "FDATE" and both a section and a
        /// worker chosen: " s.FDATE=&lt;date&gt; and s.VENDOR=&lt;section&gt; and
        /// s.WMAN=&lt;worker&gt;", each value quoted by MojiIns. There is no leading "where", so
        /// callers prepend it or join the result with "and".
        /// </summary>
        string Genkyou(string ek, string el)
        {
            string smyy, _BUMO, _WMan;

            _BUMO = CmbSect._Value;

            _WMan = CmbWMan._Value;

            // For the section, the code keeps what CutStr leaves in _BUMO; for the worker below,
            // it uses the part CutStr returns. Only a non-empty section part adds a VENDOR
            // condition.
            smyy = UiMessages.CutStr(":", ref _BUMO, false);

            if (TextExtensions.isNotNull(_BUMO))
            {
                _BUMO = " and " + ek + "VENDOR=" + SqlHelper.MojiIns(_BUMO);
            }

            smyy = UiMessages.CutStr(":", ref _WMan, false);

            // An empty worker part clears _WMan, so no WMAN condition is added.
            if (TextExtensions.isNotNull(smyy))
            {
                _WMan = " and " + ek + "WMAN=" + SqlHelper.MojiIns(smyy);
            }
            else
            {
                _WMan = "";
            }

            // The displayed date goes back through SetDateFormat before it is compared with the
            // date column. The batch buttons check CmbDate for empty before they call this.
            return " " + ek + el + "=" + SqlHelper.MojiIns(UiMessages.SetDateFormat(CmbDate.Text)) + _BUMO + _WMan;
        }

        /// <summary>
        /// Switches to the detail tab and reloads it with the combo filter. The c2.GKU=1 condition
        /// needs the sub grid's FROM clause to define alias c2.
        /// </summary>
        void TBtnShow_Click(object sender, EventArgs e)
        {
            TabCntMain.SelectedTab = TabSub;

            SubDh.WhereActStr = "where c2.GKU=1 and " + Genkyou("s.", "FDATE");

            SubDh.GetData(SubDh.SelectActStr,
            SubDh.FromActStr,
            SubDh.WhereActStr,
            SubDh.OrderByActStr, true);
        }

        void CmB_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (sender == CmbSect)
            {
                // With no section, the worker list covers all workers. Otherwise it is limited to
                // workers whose VENDOR equals the raw section value.
                if (TextExtensions.isNull(CmbSect._StrVal))
                {
                    CmbWMan.SetList("", "WMAN", true);
                }
                else
                {
                    string CmBYY = CmbSect._Value;

                    CmbWMan.SetList(" VENDOR=" + SqlHelper.MojiIns(CmBYY), "WMAN", true);
                }
            }
            else if (sender == CmbWMan)
            {
                // After CutStr on both values, a non-empty worker part that differs from the
                // section part clears the section. This keeps a worker pick from being combined
                // with a section filter that does not match it.
                string hor, smy;
                hor = CmbSect._Value;
                smy = CmbWMan._Value;

                UiMessages.CutStr(":", ref hor, false);
                UiMessages.CutStr(":", ref smy, false);

                if (TextExtensions.isNotNull(smy) && hor != smy)
                {
                    CmbSect._StrVal = "";
                }

            }

            // Simulates a click on the show button, so the detail tab follows every combo change;
            // the main tab is not reloaded here.
            if (TabCntMain.SelectedTab == TabSub)
            {
                ClickInvoker.Click(BtnShow, true);
            }
        }


        /// <summary>
        /// Creates TActTbl header rows for the chosen date from SActTbl detail rows, then fills
        /// defaults and recess. A date is required. The confirmation text depends on whether any
        /// filtered detail rows still have no WMAN.
        /// </summary>
        public void TBtnMakeMoto_Click(object sender, EventArgs e)
        {
            if (TextExtensions.isNull(CmbDate.Text))
            {
                UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(32680), null);
                return;
            }

            if (SqlHelper.GetInt("select count(*) from " + AppStartup.SActTbl +
                " where " + SqlHelper.IsNull("WMAN") + " and " + Genkyou("", "FDATE")) > 0)
            {
                if (!UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(38676), null))
                {
                    return;
                }
            }
            else if (!UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(32681), null))
            {
                return;
            }

            // Switches to the main tab before the batch, so the resulting headers show there.
            TabCntMain.SelectedTab = TabMain;

            try
            {
                SqlHelper.BeginTrans(AlneNix.MessageTranslator.TransMsg(32682), false);

                // Detail rows with no worker take their VENDOR as WMAN, so every detail row has a
                // worker to group by in the insert below.
                SqlHelper.ExeSQL("update " + AppStartup.SActTbl +
                    " set WMAN=VENDOR" + SqlHelper.SetInputDate() +
                    " where " + SqlHelper.IsNull("WMAN") + " and " + Genkyou("", "FDATE"));



                string T_sTimeA;

                // StartLastTime holds the default times. CutStr splits off the first part for
                // STARTTIME and leaves the rest in _sTime for LASTTIME.
                string _sTime = SystemSettings.StartLastTime;

                T_sTimeA = UiMessages.CutStr(ref _sTime);

                string insFlds = " (YMD,WMAN,VENDOR,STARTTIME,LASTTIME"
                    + SqlHelper.DateUserStr() + ")";

                // distinct collapses detail rows to one per date, worker and vendor; only vendors
                // whose section row has GKU=1 are used.
                string selFlds = " distinct s.FDATE,s.WMAN,s.VENDOR"
                 + "," + SqlHelper.MojiIns(T_sTimeA) + "," + SqlHelper.MojiIns(_sTime)
                 + SqlHelper.DateUserVal();


                // When TActTbl is empty the plain insert is used. Otherwise the not exists clause
                // skips any date, worker and vendor combination already present, so pressing the
                // button again adds no duplicate headers.
                if (SqlHelper.GetInt("select count(*) from " + AppStartup.TActTbl) == 0)
                {
                    SqlHelper.ExeSQL_for_InsertWithUserSql("insert into " + AppStartup.TActTbl + insFlds
                        + "\r\nselect " + selFlds
                        + "\r\nfrom " + AppStartup.SActTbl + "  s," + AppStartup.SectTbl + " c"
                        + "\r\nwhere " + Genkyou("s.", "FDATE") + " and s.VENDOR=c.BUMO and c.GKU=1", true);
                }
                else
                {
                    SqlHelper.ExeSQL_for_InsertWithUserSql("insert into " + AppStartup.TActTbl + insFlds
                        + "\r\nselect " + selFlds
                        + "\r\nfrom " + AppStartup.SActTbl + "  s," + AppStartup.SectTbl + " c"
                        + "\r\nwhere s.VENDOR=c.BUMO and c.GKU=1 and " + Genkyou("s.", "FDATE") + " and not exists( select t.YMD from " + AppStartup.TActTbl + " t where "
                        + Genkyou("s.", "FDATE") + " and t.YMD=s.FDATE and t.WMAN=s.WMAN and t.VENDOR=s.VENDOR)", true);
                }



                // Loads the headers for the same filter, both new and existing, and then
                // overwrites their defaults from WManTbl.
                string smyy = Genkyou("t.", "YMD");

                MainDh.GetSiboriData(smyy, "", true);

                MainData.First();
                do
                {
                    WManTable _db = new WManTable();
                    string where = " where WMAN=" + SqlHelper.MojiIns(MainData.WMan)
                        + " and VENDOR=" + SqlHelper.MojiIns(MainData.Vendor);

                    // A row with a WManTbl entry for its worker and vendor takes NUM and HAN from
                    // it. The entry's start and last times are copied only when both are set;
                    // otherwise the StartLastTime defaults remain. Rows without an entry are not
                    // updated here.
                    if (_db.GetSQL("select STARTTIME,LASTTIME,NUM,HAN from " +
                        AppStartup.WManTbl + where))
                    {
                        MainData.Num = _db.Num;
                        MainData.Han = _db.Han;

                        if (TextExtensions.isNotNull(_db.StartTime) && TextExtensions.isNotNull(_db.LastTime))
                        {
                            MainData.StartTime = _db.StartTime;
                            MainData.LastTime = _db.LastTime;
                        }

                        MainData.Update(false, "", false, true);
                    }

                } while (MainData.Next());

                // Recomputes and saves the recess minutes for every loaded header row.
                DKeisan();

                // With All unchecked, MakeFilter returns the combo filter rather than the base one
                // when the grid is redisplayed.
                MainDh.BtnAll.Checked = false;
                Redisplay(0);

                SqlHelper.EndTrans(AlneNix.MessageTranslator.TransMsg(32682));
            }
            catch (Exception er)
            {
                SqlHelper.RBTransErr(AlneNix.MessageTranslator.TransMsg(32682), er);
            }

        }

        /// <summary>
        /// Checks and normalizes edits. A header time is split at ':' and each part padded to two
        /// digits, so "9:5" is stored as "09:05". Hours above 24 or minutes above 60 add an error
        /// and return false, but the normalized value is still written. The current row's recess is
        /// then recomputed without a transaction or save.
        /// </summary>
        public override Boolean? EachValidatingChk(DataRowEditor AllData, string FName, Object FVal, ref string ErrStr)
        {
            bool ret = true;

            if (AllData == MainDh.Database)
            {
                if (TextExtensions.In(FName, "STARTTIME", "LASTTIME"))
                {
                    string _smin, _ssyu;

                    _ssyu = FVal.ToString();

                    _smin = UiMessages.CutStr(":", ref _ssyu, false);

                    if (_smin.Length == 1)
                    {
                        _smin = "0" + _smin;
                    }

                    if (_ssyu.Length == 1)
                    {
                        _ssyu = "0" + _ssyu;
                    }

                    if (_smin.Length != 2 || UiMessages.ConvI(_smin) < 0 || UiMessages.ConvI(_smin) > 24
                        || _ssyu.Length != 2 || UiMessages.ConvI(_ssyu) < 0 || UiMessages.ConvI(_ssyu) > 60)
                    {
                        ret = false;
                        ErrStr = ErrStr + AlneNix.MessageTranslator.TransMsg(32683);
                    }

                    AllData.SetVal(FName, _smin + ":" + _ssyu);

                    DKeisan(false);
                }
            }
            else
            {
                // For detail rows the three times stay linked as VMTIME = ADTIME + ATIME. Example:
                // ADTIME 10 and ATIME 20 give VMTIME 30; setting VMTIME to 45 instead sets ATIME
                // to 35.
                if (TextExtensions.In(FName, "ADTIME", "ATIME"))
                {
                    AllData.VMTime = AllData.ADTime + AllData.ATime;
                }
                else if (TextExtensions.In(FName, "VMTIME"))
                {
                    AllData.ATime = AllData.VMTime - AllData.ADTime;
                }

                // SETTACT becomes 1 when VMTIME is zero and 0 otherwise. The register button
                // allocates time to SETTACT=1 rows and counts SETTACT=0 rows as fixed time.
                if (TextExtensions.In(FName, "ADTIME", "ATIME", "VMTIME"))
                {
                    if (AllData.VMTime == 0)
                    {
                        AllData.SetTAct = 1;
                    }
                    else
                    {
                        AllData.SetTAct = 0;
                    }
                }
            }

            return ret;
        }



        /// <summary>
        /// Computes Recess in minutes as the overlap between each header's start-to-last span and
        /// the recess windows from RecessTime. With in_dh true it locks the filtered detail heads,
        /// walks every MainData row and saves each one, all in one transaction. With in_dh false it
        /// handles only the current row and saves nothing.
        /// </summary>
        void DKeisan(bool in_dh = true)
        {
            string irtz, smyy, PoF;

            int _recess_num = 10, KY;

            // Room for ten windows; an eleventh window in RecessTime throws, and the catch below
            // handles it.
            DateTime[,] recessa = new DateTime[_recess_num, 2];

            DateTime _sTime, _lTime;

            irtz = SystemSettings.RecessTime;

            try
            {
                smyy = irtz;
                KY = 0;

                // Each pass takes one window: a start cut at ';' and an end cut at ','. Time-only
                // strings convert to today's date, and the Year > 2000 test below uses this to
                // tell filled slots from empty ones, which keep year 1.
                while (TextExtensions.isNotNull(smyy))
                {
                    recessa[KY, 0] = Convert.ToDateTime(UiMessages.CutStr(";", ref smyy, false));
                    recessa[KY, 1] = Convert.ToDateTime(UiMessages.CutStr(",", ref smyy, false));
                    KY++;
                }

                if (in_dh)
                {
                    SqlHelper.BeginTrans(AlneNix.MessageTranslator.TransMsg(43499), true);

                    smyy = Genkyou("", "FDATE");

                    // Locks the head records of the filtered detail rows before the header rows
                    // are updated.
                    SqlHelper.LockWithAllHead(" where CODE in(select CODE from " + AppStartup.SActTbl
                            + " where " + smyy + ")");

                    MainData.First();
                }

                // With in_dh false the loop condition stops after one pass, so only the current
                // row is handled.
                do
                {
                    if (!TextExtensions.isNull(MainData.StartTime) && !TextExtensions.isNull(MainData.LastTime))
                    {
                        _sTime = Convert.ToDateTime(MainData.StartTime);



                        // A last time of the form 24:mm does not parse, so it is rewritten to
                        // 00:mm of the next day; "24:30" becomes 00:30 tomorrow. Any other
                        // unparsable value ends through Err.Exit.
                        if (!DateTime.TryParse(MainData.LastTime, out _lTime))
                        {
                            PoF = MainData.LastTime;

                            if (PoF.Substr(0, 2) != "24")
                            {
                                AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(32692));
                            }

                            PoF = PoF.Replace("24:", "00:");

                            _lTime = DateTime.Parse(PoF);
                            _lTime = _lTime.AddDays(1);
                        }

                        bool PorF = false;



                        // An end earlier than the start counts as an overnight shift, so
                        // 22:00–06:00 runs to 06:00 the next day. PorF records this for the second
                        // recess pass.
                        if (_sTime > _lTime)
                        {
                            _lTime = _lTime.AddDays(1);
                            PorF = true;
                        }
                        System.TimeSpan zikang = System.TimeSpan.Zero;
                       
                        // Adds the overlap of the shift with each filled window. A start inside a
                        // window adds window end minus start, an end inside adds end minus window
                        // start, and a shift covering the window adds the whole window. Example:
                        // shift 08:00–17:00 with window 12:00–13:00 adds 60 minutes.
                        System.Func < System.TimeSpan, System.TimeSpan> tq = delegate(System.TimeSpan total)
                        {
                            for (int ps = 0; ps < _recess_num; ps++)
                            {
                                DateTime w_sTime = recessa[ps, 0];
                                DateTime w_lTime = recessa[ps, 1];

                                if (w_sTime.Year > 2000)
                                {
                                    if (_sTime > w_sTime && _sTime < w_lTime)
                                    {
                                        total += w_lTime - _sTime;
                                    }
                                    else if (_lTime > w_sTime && _lTime < w_lTime)
                                    {
                                        total += _lTime - w_sTime;
                                    }
                                    else if (_sTime < w_lTime && _lTime > w_sTime)
                                    {
                                        total += w_lTime - w_sTime;
                                    }
                                }
                            }
                            return total;
                        };
                        zikang = tq(zikang);
                        // For overnight shifts the windows are moved one day forward and counted
                        // again. They are then moved back, because the same array serves the next
                        // row.
                        if (PorF)
                        {
                            for (int ps = 0; ps < KY; ps++)
                            {
                                recessa[ps, 0] = recessa[ps, 0].AddDays(1);
                                recessa[ps, 1] = recessa[ps, 1].AddDays(1);
                            }

                            zikang = tq(zikang);

                            for (int ps = 0; ps < KY; ps++)
                            {
                                recessa[ps, 0] = recessa[ps, 0].AddDays(-1);
                                recessa[ps, 1] = recessa[ps, 1].AddDays(-1);
                            }
                        }

                        // Stored as total minutes; two one-hour overlaps give 120.
                        MainData.Recess = (decimal)zikang.TotalMinutes;

                        if (in_dh)
                        {
                            MainData.Update(false, "", false, true);
                        }

                    }

                } while (in_dh && MainData.Next());


                if (in_dh)
                {
                    SqlHelper.EndTrans(AlneNix.MessageTranslator.TransMsg(43499));

                }
            }
            catch (Exception er)
            {
                // With in_dh false the exception is dropped without any message.
                if (in_dh)
                {
                    SqlHelper.RBTransErr(AlneNix.MessageTranslator.TransMsg(43499), er);
                }
            }

        }


        /// <summary>
        /// Computes WorkTime in hours for every filtered header row. Pending grid errors offer to
        /// cancel the edit and stop. A failed validation, no date, no rows or a declined
        /// confirmation also stop before any transaction starts.
        /// </summary>
        void TBtnCalcWorkTime_Click(object sender, EventArgs e)
        {
            if (ActiveDh.Database.Err_Have)
            {
                if (UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(30017) + "\r\n" + AlneNix.MessageTranslator.TransMsg(30018) + ActiveDh.Database.Err_Naiyou, null))
                {
                    ActiveDh.On_nvCancel_Click(null, null);
                }

                return;
            }

            if (!Validate())
            {
                return;
            }

            if (TextExtensions.isNull(CmbDate.Text))
            {
                UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(32686), null);
                return;
            }


            string irtz, smyy_Irtz;


            int _recess_num = 10, KY;

            // Divisor that turns minutes into hours.
            decimal _Han = 60;

            DateTime[,] recessa = new DateTime[_recess_num, 2];

            DateTime _sTime, _lTime;

            irtz = SystemSettings.RecessTime;

            // Forces the main grid onto the combo filter, so only the chosen date's rows are
            // processed.
            MainDh.BtnAll.Checked = false;
            Redisplay(0);

            if (!MainData.ExistRecord)
            {
                UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(38677) + "\r\n"
                    + AlneNix.MessageTranslator.TransMsg(32688) + "\r\n" + AlneNix.MessageTranslator.TransMsg(32689));
                return;
            }

            if (!UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(38678), null))
            {
                return;
            }

            try
            {

                smyy_Irtz = irtz;
                KY = 0;

                while (TextExtensions.isNotNull(smyy_Irtz))
                {
                    recessa[KY, 0] = Convert.ToDateTime(UiMessages.CutStr(";", ref smyy_Irtz, false));
                    recessa[KY, 1] = Convert.ToDateTime(UiMessages.CutStr(",", ref smyy_Irtz, false));
                    KY++;
                }

                SqlHelper.BeginTrans(AlneNix.MessageTranslator.TransMsg(38679), true);

                string smyy = Genkyou("", "FDATE");

                SqlHelper.LockWithAllHead(" where CODE in(select CODE from " + AppStartup.SActTbl
                        + " where " + smyy + ")");

                MainData.First();
                do
                {
                    // Rows missing a start or last time get WorkTime 0; continue jumps to the
                    // Next() check, so the loop still advances.
                    if (TextExtensions.isNull(MainData.StartTime) || TextExtensions.isNull(MainData.LastTime))
                    {
                        MainData.WorkTime = 0;
                        MainData.Update(false, "", false, true);
                        continue;
                    }

                    _sTime = Convert.ToDateTime(MainData.StartTime);

                    if (!DateTime.TryParse(MainData.LastTime, out _lTime))
                    {
                        string wrk = MainData.LastTime;

                        if (wrk.Substr(0, 2) != "24")
                        {
                            AppStartup.Err.Exit(AlneNix.MessageTranslator.TransMsg(32692));
                        }

                        wrk = wrk.Replace("24:", "00:");

                        _lTime = DateTime.Parse(wrk);
                        _lTime = _lTime.AddDays(1);
                    }

                    // Overnight shifts are handled as in DKeisan, by moving the end one day
                    // forward.
                    if (_sTime > _lTime)
                    {
                        _lTime = _lTime.AddDays(1);
                    }

                    // The Recess minutes stored by DKeisan are subtracted from the span.
                    TimeSpan timeSpan, recess = TimeSpan.FromMinutes(Convert.ToDouble(MainData.Recess));

                    timeSpan = _lTime - _sTime - recess;

                    decimal _a= Convert.ToDecimal(timeSpan.TotalMinutes);

                    if (_a < 0)
                    {
                        _a = _a + 24;
                    }

                    decimal _num = MainData.Num;

                    // A Num below 1 counts as 1, so the minutes are never multiplied by zero or a
                    // negative.
                    if (_num <= 0)
                    {
                        _num = 1;
                    }

                    // WorkTime = (minutes × Num − NoTime) / 60. Example: 08:00–17:00 with 60
                    // recess minutes leaves 480; with Num 2 and NoTime 0 that gives 960 / 60 = 16.
                    MainData.WorkTime = (_a * _num - MainData.NoTime) / _Han;

                    MainData.Update(false, "", false, true);

                }
                while (MainData.Next());

                Redisplay(0);

                SqlHelper.EndTrans(AlneNix.MessageTranslator.TransMsg(38679));


            }
            catch (Exception er)
            {
                SqlHelper.RBTransErr(AlneNix.MessageTranslator.TransMsg(38679), er);
            }

        }

        /// <summary>
        /// Registers the day: for each filtered header it spreads WorkTime over that header's
        /// detail rows and stores standard time, difference and ratio on the header. Its guards
        /// match the work-time button, plus a confirmation when any header of the date still has
        /// WORKTIME 0 or null.
        /// </summary>
        public override void On_BtnTouroku_Click(object sender, EventArgs e)
        {
            if (ActiveDh.Database.Err_Have)
            {
                if (UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(30017) + "\r\n" + AlneNix.MessageTranslator.TransMsg(30018) + ActiveDh.Database.Err_Naiyou, null))
                {
                    ActiveDh.On_nvCancel_Click(null, null);
                }

                return;
            }

            if (!Validate())
            {
                return;
            }



            string siyou, smyy_siyou;

            if (TextExtensions.isNull(CmbDate.Text))
            {
                UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(32686), null);
                return;
            }

            MainDh.BtnAll.Checked = false;
            Redisplay(0);

            if (!MainData.ExistRecord)
            {
                UiMessages.MsgS(AlneNix.MessageTranslator.TransMsg(32687) + "\r\n"
                    + AlneNix.MessageTranslator.TransMsg(32688) + "\r\n" + AlneNix.MessageTranslator.TransMsg(32689));
                return;
            }

            if (SqlHelper.GetInt("select count(*) from " + AppStartup.TActTbl +
                 " where (WORKTIME=0 or WORKTIME is null) and YMD=" + SqlHelper.MojiIns(UiMessages.SetDateFormat(CmbDate.Text))) > 0)
            {
                if (!UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(38680), null))
                {
                    return;
                }
            }

            if (!UiMessages.MsgDlg(AlneNix.MessageTranslator.TransMsg(32690), null))
            {
                return;
            }


            try
            {
                SqlHelper.BeginTrans(AlneNix.MessageTranslator.TransMsg(32691), true);

                // Rebuilds the main grid's own query with the search panel conditions. The lock
                // then covers the detail rows behind the displayed headers, joined on date, worker
                // and vendor.
                string where = MainDh.SiboriWhereBun(MainDh.SearchPanel,
                    MainDh.SearchPanel.BtnDo.Checked, MainDh.SearchPanel.BtnAnd.Checked);

                string SelStrs = MainDh.SelectOrgStr;
                string FromStrs = MainDh.FromOrgStr;
                string WhereStrt = MainDh.WhereOrgStr;

                where = MainDh.MakeWhere(WhereStrt, true, where);

                string tnb = SelStrs + "\r\n" + FromStrs + "\r\n" + SqlHelper.SQL.PlusWhere(where);

                SqlHelper.LockWithSQLStr("CODE in(Select distinct a.CODE From " + AppStartup.SActTbl
                        + " a ,(" + tnb + ") t Where a.FDATE=t.YMD and a.WMAN=t.WMAN and a.VENDOR=t.VENDOR)");

                // db holds the detail rows of one header, dbT the grouped totals and chk the
                // standard-time lookups; all three are reused for every header.
                ActTable2 db = new ActTable2();
                ActTable2 dbT = new ActTable2();
                DataRowEditor chk = new DataRowEditor();


                MainData.First();
                do
                {
                    decimal wtime, ATime;

                    wtime = 0; ATime = 0;


                    decimal VMTime_T, vmtimeKei;

                    decimal _wrk = 0;

                    string where_T = " where a.FDATE=" + SqlHelper.MojiIns(MainData.YMD) + " and a.WMAN=" + SqlHelper.MojiIns(MainData.WMan)
                        + " and a.VENDOR=" + SqlHelper.MojiIns(MainData.Vendor);

                    smyy_siyou = "";

                    // Pieces cut from TActAKubu are each quoted by MojiIns and joined with commas,
                    // and the leading comma is stripped. The result limits AKUBU through an in()
                    // list.
                    siyou = SystemSettings.TActAKubu;

                    while (TextExtensions.isNotNull(siyou))
                    {
                        smyy_siyou = smyy_siyou + "," + SqlHelper.MojiIns(UiMessages.CutStr(ref siyou));
                    }

                    if (smyy_siyou.StartsWith(","))
                    {
                        smyy_siyou = smyy_siyou.RemoveStart(1);
                    }

                    where_T += " and a.AKUBU in(" + smyy_siyou + ")";

                    if (db.GetSQL("select CODE,HOKAN,PORDER,PEDA,KBAN,BUN,VENDOR,WCODE,VMTIME,JITU,JITU0,RATE,INPUTDATE,INPUTUSER from " + AppStartup.SActTbl + " a " + where_T + "and a.SETTACT=1"))
                    {
                        // Standard time per group is DTIME plus JITU × STIME. It is taken from the
                        // slip row when one matches the detail's order key (s.BUMO not null) and
                        // from JikaTbl otherwise.
                        string jt = SqlHelper.SQL.Case(" case", " when s.BUMO is null then sum(j.DTIME + a.JITU*j.STIME)", " else sum(s.DTIME + a.JITU*s.STIME) end") + " as ATIME";

                        if (dbT.GetSQL("select a.FDATE,a.WMAN,a.VENDOR, " + jt + " from " +
                       AppStartup.SActTbl + " a left join " + AppStartup.SlipTbl + " s "
                       + "on a.PORDER=s.PORDER and a.PEDA=s.PEDA and a.KBAN=s.KBAN "
                       + "left join " + AppStartup.JikaTbl
                       + " j on j.CODE=a.CODE and j.VENDOR=a.VENDOR and j.WCODE=a.WCODE \r\n" + where_T + " and a.SETTACT=1\r\n"
                       + " group by s.BUMO,a.FDATE,a.WMAN,a.VENDOR"))
                        {
                            // VMTime_T sums standard time over SETTACT=1 rows; vmtimeKei sums the
                            // VMTIME already on SETTACT=0 rows.
                            VMTime_T = 0;
                            vmtimeKei = 0;

                            do
                            {
                                VMTime_T += dbT.ATime;
                            } while (dbT.Next());


                            if (dbT.GetSQL("select a.FDATE,a.WMAN,a.VENDOR,sum(a.VMTIME) as VMTIME  from " +
                       AppStartup.SActTbl + " a" + where_T + " and a.SETTACT=0\r\n"
                       + " group by a.FDATE,a.WMAN,a.VENDOR"))
                            {
                                do
                                {
                                    vmtimeKei += dbT.VMTime;
                                } while (dbT.Next());
                            }



                            // Runs only when there is standard time to weight by. The hours left
                            // after the fixed rows, WorkTime − vmtimeKei, are split over SETTACT=1
                            // rows by each row's share of standard time. Example: WorkTime 8 with
                            // 2 fixed leaves 6; rows with standard times 1 and 3 (total 4) get 1.5
                            // and 4.5.
                            if (VMTime_T > 0)
                            {
                                wtime = MainData.WorkTime - vmtimeKei;

                                do
                                {
                                    ATime = 0;

                                    // A row's standard time is looked up by the slip's order key
                                    // first, then by CODE, VENDOR and WCODE in JikaTbl. With
                                    // neither found it stays 0, and the row gets no share.
                                    if (chk.GetSQL("select DTIME,STIME from " + AppStartup.SlipTbl + " where " + db.MakePOrderPKStr()))
                                    {
                                        ATime = chk.DTime + chk.STime * db.UnitPrice;
                                    }
                                    else
                                    {
                                        if (chk.GetSQL("select DTIME,STIME from " + AppStartup.JikaTbl + " where CODE=" + SqlHelper.MojiIns(db.Code) + " and VENDOR=" + SqlHelper.MojiIns(db.Vendor) + " and WCODE=" + SqlHelper.MojiIns(db.WCode)))
                                        {
                                            ATime = chk.DTime + chk.STime * db.UnitPrice;
                                        }
                                    }

                                    _wrk += ATime;

                                    db.VMTime = wtime * ATime / VMTime_T;
                                    // Each row goes to the price routine with its new VMTime
                                    // before the whole set is posted.
                                    UserAccess.MentZaikAPrice_on_ATAct(db, dp);

                                } while (db.Next());

                                db.Post(true, false, true);
                            }
                        }
                    }

                    // Fixed SETTACT=0 rows keep their VMTIME but still go through the price
                    // routine and are posted.
                    if (db.GetSQL("select CODE,HOKAN,PORDER,PEDA,KBAN,BUN,WCODE,VMTIME,JITU,JITU0,RATE,INPUTDATE,INPUTUSER from " + AppStartup.SActTbl + " a " + where_T + "and a.SETTACT=0"))
                    {
                        do
                        {
                            UserAccess.MentZaikAPrice_on_ATAct(db, dp);

                        } while (db.Next());

                        db.Post(true, false, true);
                    }

                    // SdTime is the summed standard time of the allocated rows, 0 when nothing was
                    // allocated.
                    MainData.SdTime = _wrk;

                    // Sa = SdTime − WorkTime and Ratio = SdTime × 100 / WorkTime; SdTime 6 and
                    // WorkTime 8 give −2 and 75. A zero WorkTime sets both to 0 instead of
                    // dividing.
                    if (MainData.WorkTime != 0)
                    {
                        MainData.Sa = MainData.SdTime - MainData.WorkTime;
                        MainData.Ratio = MainData.SdTime * 100 / MainData.WorkTime;
                    }
                    else
                    {
                        MainData.Sa = 0;
                        MainData.Ratio = 0;
                    }

                    MainData.Update(false, "", false, true);
                }
                while (MainData.Next());

                Redisplay(0);

                SqlHelper.EndTrans(AlneNix.MessageTranslator.TransMsg(32691));


            }
            catch (Exception er)
            {
                SqlHelper.RBTransErr(AlneNix.MessageTranslator.TransMsg(32691), er);
            }

        }

        /// <summary>
        /// Before a detail row from the sub grid is saved, it goes through the same price routine
        /// as registered rows, with the same dp.
        /// </summary>
        public override void EachCheckUpdateRecord(DataHouseControl Dh,
            Boolean NewRecord,
            ref AppGlobals.TKoushinMode koushinMode)
        {
            if (Dh == SubDh)
            {
                UserAccess.MentZaikAPrice_on_ATAct((ActTable2)SubData, dp);
            }
        }

        /// <summary>
        /// Disposes the designer components first, then lets the base form release its own
        /// resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public static System.Type FormType = typeof(UDbub);
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
            // DPanelSQL
            this.DPanelSQL.SuspendLayout();
            // TabCntMain
            this.TabCntMain.SuspendLayout();
            // TabMain
            this.TabMain.SuspendLayout();
            // TabSub
            this.TabSub.SuspendLayout();
            // DPnlTrans
            this.DPnlTrans.SuspendLayout();
            // BatchPanel
            this.BatchPanel.SuspendLayout();
            // SplitBase
            this.SplitBase.SuspendLayout();
            // DPnlSort
            this.DPnlSort.SuspendLayout();
            // plSort
            this.plSort.SuspendLayout();
            // UDbub
            this.SuspendLayout();
            // DPanelSQL
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            // DPnlTrans
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
            // BatchPanel
            this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
            this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
            this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
            this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
            // DPnlSort
            this.DPnlSort.Controls.SetChildIndex(this.plSort, 0);
            // UDbub
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(1272, 640);
            this.Name = "ATAct";
            this.Text = "ATAct";
            this.Controls.SetChildIndex(this.DPnlSort, 0);
            this.Controls.SetChildIndex(this.SplitBase, 0);
            this.Controls.SetChildIndex(this.DPnl10Key, 0);
            this.Controls.SetChildIndex(this.DPnlCale, 0);
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
            this.DPanelSQL.ResumeLayout(false);
            this.DPanelSQL.PerformLayout();
            this.TabCntMain.ResumeLayout(false);
            this.TabMain.ResumeLayout(false);
            this.TabSub.ResumeLayout(false);
            this.DPnlTrans.ResumeLayout(false);
            this.DPnlTrans.PerformLayout();
            this.BatchPanel.ResumeLayout(false);
            this.BatchPanel.PerformLayout();
            this.SplitBase.ResumeLayout(false);
            this.DPnlSort.ResumeLayout(false);
            this.DPnlSort.PerformLayout();
            this.plSort.ResumeLayout(false);
            this.plSort.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// Buttons created in code and placed on the action bar in Each_Load.
        /// </summary>
        MacroButton BtnShow = new MacroButton();
        MacroButton BtnMakeMoto = new MacroButton();
        MacroButton BtnCalcWorkTime = new MacroButton();

        /// <summary>
        /// Holds dates in display format; SetDateFormat converts the chosen text back for SQL.
        /// </summary>
        ToolStripComboBox CmbDate = new ToolStripComboBox();

        /// <summary>
        /// Section list (BUMO where GKU=1), and below it the worker list filtered by the selected
        /// section.
        /// </summary>
        BaseTableComboBox CmbSect = new BaseTableComboBox();
        BaseTableComboBox CmbWMan = new BaseTableComboBox();

        string[] EditableFields = new string[] { "WMAN", "ADTIME", "ATIME", "VMTIME" };

        /// <summary>
        /// Its checked state decides whether SETTACT is editable in the sub grid.
        /// </summary>
        MacroMenuItem MenuEdit = new MacroMenuItem();
        
    }
}
