/*
 * Lets a user choose up to six filter conditions on fields of the head and item tables, turns them
 * into SQL WHERE text, and runs a multi-stage slip-building batch through a SlipProcessor inside
 * one database transaction. The constructor builds one shared caption list for six combo boxes.
 * Choosing a caption sets up that row's value editor through one of the DataHouseControls of a
 * private item-master form. MakeSiboriStr converts the rows into WHERE text that both the filter
 * panel's data request and MakeSlip use. Context-menu handlers each run one stage of the same
 * pipeline in its own transaction, and they need Load to have created Processor first.
 */
using System;
using AlneNix;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using System.Linq;

namespace OrderEntry
{
    using ProgressStatusStrip = AlneNix.ProgressStatusStrip;
    using InventoryCalculator = AlneNix.InventoryCalculator;
    using ContStore = AlneNix.ContStore;
    using AppUtilities = AlneNix.AppUtilities;
    using AppStartup = AlneNix.AppStartup;
    using TKengen = AlneNix.TKengen;

    /// <summary>
    /// Dockable form that owns the filter panel, its six caption combos and the context menu of
    /// single-stage commands.
    /// </summary>
    public class MakeSlipForm : OrderEntry.BaseDockForm
    {
        /// <summary>
        /// Created in Load from DisplaySettings. The run button and every stage menu handler call
        /// through it, so it is null until Load has run.
        /// </summary>
        public SlipProcessor Processor;
        /// <summary>
        /// Created in Load next to Processor, from the same DisplaySettings.
        /// </summary>
        private DailyPatternProvider dailyPatterns;
        public static MakeSlipForm Instance;
        /// <summary>
        /// Receives the WHERE text when the filter panel raises SiboriGetData. It is called without
        /// a null check.
        /// </summary>
        public DataHouseControl SiboriHelper;
        /// <summary>
        /// One combo per condition row, Select1 to Select6. Each is placed in its row right after
        /// the hidden EditField. All six hold the same caption list, and all six share
        /// ComboField_SelectedIndexChanged.
        /// </summary>
        public TToolStripComboBox ComboField1;
        public TToolStripComboBox ComboField2;
        public TToolStripComboBox ComboField3;
        public TToolStripComboBox ComboField4;
        public TToolStripComboBox ComboField5;
        public TToolStripComboBox ComboField6;

        /// <summary>
        /// Object array copy of the accepted captions. Its first entry is the empty string, so
        /// every combo offers a blank choice that leaves the row unused.
        /// </summary>
        private object[] fieldCaptionItems;
        /// <summary>
        /// Item-master form whose DataHouseControls supply the value editors and the
        /// caption-to-column lookup. EnsureItemMasterForm fills it.
        /// </summary>
        public ItemMasterForm2 MItemFrm;

        private SortedList<string, string> denpPatternList;
        /// <summary>
        /// Captions of the four grid configurations, stored in index order 0 to 3.
        /// ComboField_SelectedIndexChanged tests them in this order to pick MainDh, SubDh, Item1Dh
        /// or Item2Dh.
        /// </summary>
        private List<string> mainCaptions = new List<string>();
        private List<string> subCaptions = new List<string>();
        private List<string> item1Captions = new List<string>();
        private List<string> item2Captions = new List<string>();
        /// <summary>
        /// Two translated lines, each preceded by a line break, that are appended to every
        /// single-stage menu confirmation.
        /// </summary>
        private string confirmSuffix = "\r\n\r\n" + AlneNix.MessageTranslator.TransMsg(39844) + "\r\n" + AlneNix.MessageTranslator.TransMsg(39845);

        private System.ComponentModel.IContainer components;
        private ContextMenuStrip menuMain;
        private MacroMenuItem menuMakeDenpData;
        private MacroMenuItem menuMakeDenpNum1;
        private MacroMenuItem menuDenpBunkatu;
        private MacroMenuItem menuDenpSetVendorTanka;
        private MacroMenuItem menuMakeDenpNum3;
        private MacroMenuItem menuLotBunkatu;
        private MacroMenuItem menuMakeHTmp;
        private MacroMenuItem menuDenpGenryouHikiate;
        private MacroMenuItem menuMakeKoutei;
        private MacroMenuItem menuSetMitumoriIrai;
        private MacroMenuItem menuDenpKousin;
        private MacroMenuItem menuMitumoriShouninn;
        public SearchFilterPanel dPnlSibori;
        private ProgressStatusStrip footer;
        /// <summary>
        /// Shared services are taken from AppStartup and SharedState when the form is constructed.
        /// </summary>
        public InventoryCalculator DbAccess = AppStartup.LedgerDb;
        public ContStore CodeLib = AppStartup.ClientDb;
        public AppUtilities MessageLib = AppStartup.Ui;
        public FormManager FormLib = SharedState.Vocabulary;
        private MacroMenuItem menuDelTmpData;
        private MacroMenuItem menuIkkatuHTmp;
        private MacroMenuItem menuKirikaeXHIKI;
        private MacroMenuItem menuKirikaekoushin;
        private MacroMenuItem menuFSeibanHikiate;
        /// <summary>
        /// Starts from the network setting. MakeDenp_BtnDo_Click replaces it with the MrpForm value
        /// for one MakeSlip call and then restores it. MakeSlip reads it to decide whether
        /// F_SeibanHikiate runs.
        /// </summary>
        private bool doFSeibanHikiate = AppStartup.Network.FSeibanHikiateMakeSlip;

        public MakeSlipForm()
        {
            // InitializeComponent must run first because it creates dPnlSibori, which every
            // following line changes.
            InitializeComponent();

            // Rows 1 to 6 lose their import button and their original field editor, because the
            // combo added below takes the field editor's place in each row.
            dPnlSibori.Select1.BtnSelectTorikomi.Visible = false;
            dPnlSibori.Select2.BtnSelectTorikomi.Visible = false;
            dPnlSibori.Select3.BtnSelectTorikomi.Visible = false;
            dPnlSibori.Select4.BtnSelectTorikomi.Visible = false;
            dPnlSibori.Select5.BtnSelectTorikomi.Visible = false;
            dPnlSibori.Select6.BtnSelectTorikomi.Visible = false;

            dPnlSibori.Select1.EditField.Visible = false;
            dPnlSibori.Select2.EditField.Visible = false;
            dPnlSibori.Select3.EditField.Visible = false;
            dPnlSibori.Select4.EditField.Visible = false;
            dPnlSibori.Select5.EditField.Visible = false;
            dPnlSibori.Select6.EditField.Visible = false;
            // Only six rows are used. Row 7 is hidden, and its height is removed from the panel at
            // the end of the constructor.
            dPnlSibori.Select7.Visible = false;

            dPnlSibori.Select1.EditField.Tag = 3;
            dPnlSibori.Select2.EditField.Tag = 3;
            dPnlSibori.Select3.EditField.Tag = 3;
            dPnlSibori.Select4.EditField.Tag = 3;
            dPnlSibori.Select5.EditField.Tag = 3;
            dPnlSibori.Select6.EditField.Tag = 3;
            dPnlSibori.Select7.EditField.Tag = 3;

            dPnlSibori.Header.BtnTitle.Text = AlneNix.MessageTranslator.TransMsg(30819);
            // Each row's Tag holds its zero-based position, 0 to 6.
            dPnlSibori.Select1.Tag = 0; dPnlSibori.Select2.Tag = 1; dPnlSibori.Select3.Tag = 2; dPnlSibori.Select4.Tag = 3; dPnlSibori.Select5.Tag = 4; dPnlSibori.Select6.Tag = 5; dPnlSibori.Select7.Tag = 6;

            // The combos are created here rather than in InitializeComponent, because their
            // contents depend on session rights and grid configuration read below.
            ComboField1 = new TToolStripComboBox();
            ComboField2 = new TToolStripComboBox();
            ComboField3 = new TToolStripComboBox();
            ComboField4 = new TToolStripComboBox();
            ComboField5 = new TToolStripComboBox();
            ComboField6 = new TToolStripComboBox();
            ComboField1.Tag = 0;
            ComboField2.Tag = 0;
            ComboField3.Tag = 0;
            ComboField4.Tag = 0;
            ComboField5.Tag = 0;
            ComboField6.Tag = 0;
            ComboField1.Name = "ComboField1";
            ComboField2.Name = "ComboField2";
            ComboField3.Name = "ComboField3";
            ComboField4.Name = "ComboField4";
            ComboField5.Name = "ComboField5";
            ComboField6.Name = "ComboField6";

            // Size
            ComboField1.Size = dPnlSibori.Select1.EditField.Size;
            // Each combo copies the size of the editor it replaces, so the row width stays the
            // same.
            ComboField2.Size = dPnlSibori.Select2.EditField.Size;
            ComboField3.Size = dPnlSibori.Select3.EditField.Size;
            ComboField4.Size = dPnlSibori.Select4.EditField.Size;
            ComboField5.Size = dPnlSibori.Select5.EditField.Size;
            ComboField6.Size = dPnlSibori.Select6.EditField.Size;
            //items
            dPnlSibori.Select1.Items.AddRange(new ToolStripItem[] { dPnlSibori.Select1.BtnSelectTorikomi, dPnlSibori.Select1.EditField, ComboField1, dPnlSibori.Select1.EditVal, dPnlSibori.Select1.ComboOpe, dPnlSibori.Select1.BtnNot });
            dPnlSibori.Select2.Items.AddRange(new ToolStripItem[] { dPnlSibori.Select2.BtnSelectTorikomi, dPnlSibori.Select2.EditField, ComboField2, dPnlSibori.Select2.EditVal, dPnlSibori.Select2.ComboOpe, dPnlSibori.Select2.BtnNot });
            dPnlSibori.Select3.Items.AddRange(new ToolStripItem[] { dPnlSibori.Select3.BtnSelectTorikomi, dPnlSibori.Select3.EditField, ComboField3, dPnlSibori.Select3.EditVal, dPnlSibori.Select3.ComboOpe, dPnlSibori.Select3.BtnNot });
            dPnlSibori.Select4.Items.AddRange(new ToolStripItem[] { dPnlSibori.Select4.BtnSelectTorikomi, dPnlSibori.Select4.EditField, ComboField4, dPnlSibori.Select4.EditVal, dPnlSibori.Select4.ComboOpe, dPnlSibori.Select4.BtnNot });
            dPnlSibori.Select5.Items.AddRange(new ToolStripItem[] { dPnlSibori.Select5.BtnSelectTorikomi, dPnlSibori.Select5.EditField, ComboField5, dPnlSibori.Select5.EditVal, dPnlSibori.Select5.ComboOpe, dPnlSibori.Select5.BtnNot });
            dPnlSibori.Select6.Items.AddRange(new ToolStripItem[] { dPnlSibori.Select6.BtnSelectTorikomi, dPnlSibori.Select6.EditField, ComboField6, dPnlSibori.Select6.EditVal, dPnlSibori.Select6.ComboOpe, dPnlSibori.Select6.BtnNot });

            ComboField1.Items.Clear();
            ComboField2.Items.Clear();
            ComboField3.Items.Clear();
            ComboField4.Items.Clear();
            ComboField5.Items.Clear();
            ComboField6.Items.Clear();

            string tableName = "";
            string dbFldName = "";
            string captionName = "";

            List<string> flds = new List<string>();
            List<string> caps = new List<string>();
            List<string> userCaps = new List<string>();
            // The leading empty caption gives the blank first item. Because of the Contains test
            // below, it also stops a field whose caption is empty from being added.
            userCaps.Add("");
            // Scratch DataHouseControl. It is used only to load each grid configuration in turn,
            // and is never shown.
            DataHouseControl Dh = new DataHouseControl(null, false, null, null, null, false, -1);

            List<string> fldlist;
            List<string> headflds = AppStartup.Teigi.GetTable(AppStartup.HeadTbl).GetFieldNameList;
            List<string> itemflds = AppStartup.Teigi.GetTable(AppStartup.ItemTbl).GetFieldNameList;

            // Four passes over the grid configurations. Index 0 checks fields against the head
            // table, and indexes 1 to 3 check them against the item table.
            for (int i = 0; i < 4; i++)
            {
                if (i == 0)
                {
                    tableName = AppStartup.HeadTbl;
                    fldlist = headflds;
                }
                else
                {
                    tableName = AppStartup.ItemTbl;
                    fldlist = itemflds;
                }

                // Loads the i-th grid configuration into Dh. Its field and caption strings are
                // read right after.
                FormFieldConfig.EachDataHouse("MItem", Dh, i, true, 0, AppStartup.LedgerDb, false);
                // "[CrLf]" markers become real line breaks before the split. SetFldName in
                // MakeSiboriStr does the same, so the captions compare equal there.
                flds = AlneNix.TextExtensions.CommaTextToList(Dh.GrdFieldStr.Replace("[CrLf]", "\r\n"));
                caps = AlneNix.TextExtensions.CommaTextToList(Dh.GrdCaptnStr.Replace("[CrLf]", "\r\n"));
                // The captions are kept per configuration so that a later selection can be routed
                // to the matching DataHouseControl.
                if (i == 0)
                { mainCaptions = caps; }
                else if (i == 1)
                { subCaptions = caps; }
                else if (i == 2)
                { item1Captions = caps; }
                else if (i == 3)
                { item2Captions = caps; }

                // flds and caps are read in parallel by the same index, so caps must hold at least
                // as many entries as flds.
                for (int j = 0; j < flds.Count; j++)
                {
                    dbFldName = flds[j];
                    captionName = caps[j];
                    // A caption already accepted is skipped, so when two configurations share a
                    // caption only the first one (in index order) is kept. Five note and input
                    // fields are never offered.
                    if (!userCaps.Contains(captionName) && AlneNix.TextExtensions.NotIn(dbFldName, new string[] { "NOTE", "SYSNOTE", "USERNOTE", "INPUTDATE", "INPUTUSER" }))
                    {
                        // A field qualifies if it is in the table's field list, is one of the five
                        // name columns that HenkanBumoName later maps to codes, or is defined as a
                        // user field. The user-field lookup runs only when both earlier tests
                        // fail.
                        if ((fldlist.Contains(dbFldName) || AlneNix.TextExtensions.In(dbFldName, new string[] { "MAINBUMONAME", "BUMONAME", "VENDORNAME", "HOKANNAME", "NEXTBUMONAME"}))
                            || AppStartup.Teigi.GetTable(tableName).GetField(dbFldName).isUserField)
                        {
                            // It must also have ReadWrite2 rights for this session, and it must
                            // not be in the configuration's no-display list.
                            if (AppStartup.Sessions.SetKengenField(dbFldName) == TKengen.ReadWrite2)
                            {
                                if (!Dh.NoDispList.Contains(dbFldName))
                                {
                                    userCaps.Add(captionName);
                                }
                            }
                        }
                    }
                }
            }

            // Copied into an object array because Items.AddRange takes one. The same array is
            // added to all six combos.
            fieldCaptionItems = new Object[userCaps.Count];
            for (int i = 0; i < userCaps.Count; i++)
            {
                fieldCaptionItems[i] = userCaps[i];
            }

            ComboField1.Items.AddRange(fieldCaptionItems);
            ComboField2.Items.AddRange(fieldCaptionItems);
            ComboField3.Items.AddRange(fieldCaptionItems);
            ComboField4.Items.AddRange(fieldCaptionItems);
            ComboField5.Items.AddRange(fieldCaptionItems);
            ComboField6.Items.AddRange(fieldCaptionItems);

            // All rows start with no field chosen, so MakeSiboriStr skips them until the user
            // picks one.
            ComboField1.Text = "";
            ComboField2.Text = "";
            ComboField3.Text = "";
            ComboField4.Text = "";
            ComboField5.Text = "";
            ComboField6.Text = "";

            // Removes the hidden row 7 from the inner panel, then fixes the outer size. This
            // replaces the 438 by 289 size set in InitializeComponent.
            dPnlSibori.PnlSibori.Height -= dPnlSibori.Select7.Height;
            dPnlSibori.Width = 600;
            dPnlSibori.Height = 305;
            // Moves check boxes, buttons and radio buttons 10 pixels left and labels 24 pixels
            // left inside PnlSibori. The lookup by name needs a child control called PnlSibori to
            // exist.
            foreach (Control contl in dPnlSibori.Controls["PnlSibori"].Controls)
            {
                if (contl is CheckBox || contl is Button || contl is RadioButton)
                { contl.Left -= 10; }
                else if (contl is Label)
                { contl.Left -= 24; }
            }
        }

        /// <summary>
        /// Wires the panel, the combos and the menu. Processor is created here, not in the
        /// constructor, so the run button and the menu handlers only work after Load.
        /// </summary>
        public void PMakeSlip_Load(object sender, EventArgs e)
        {
            foreach (Control c in dPnlSibori.Controls)
            {
                // Condition rows are anchored to the top left so that resizing the panel does not
                // stretch them.
                if (c is ConditionRow)
                {
                    c.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left);
                }
            }
            dPnlSibori.BtnDo.Click += new EventHandler(MakeDenp_BtnDo_Click);

            Processor = new SlipProcessor(DisplaySettings);
            dailyPatterns = new DailyPatternProvider(DisplaySettings);

            // Events are attached after Processor exists, because the run button handler passes
            // Processor to MakeSlip.
            dPnlSibori.SiboriGetData += DPnlSibori_SiboriGetData;
            ComboField1.SelectedIndexChanged += ComboField_SelectedIndexChanged;
            ComboField2.SelectedIndexChanged += ComboField_SelectedIndexChanged;
            ComboField3.SelectedIndexChanged += ComboField_SelectedIndexChanged;
            ComboField4.SelectedIndexChanged += ComboField_SelectedIndexChanged;
            ComboField5.SelectedIndexChanged += ComboField_SelectedIndexChanged;
            ComboField6.SelectedIndexChanged += ComboField_SelectedIndexChanged;

            // Links menuMakeKoutei to the OptKoutei function item before ZokuseiSet is applied to
            // the whole menu.
            AppStartup.Sessions.SetObjFunc(menuMakeKoutei.Name, new AlneNix.FuncItem[] { AppStartup.FileLib.OptKoutei });
            FormLib.ZokuseiSet(menuMain);
        }

        private void PMakeSlip_FormClosing(Object sender, FormClosingEventArgs e)
        {
            // Both filter toggles are cleared before AllWriteControlEnv writes the form's control
            // state.
            dPnlSibori.BtnSibori.Checked = false;
            dPnlSibori.BtnKaijyo.Checked = false;
            FormLib.AllWriteControlEnv(this);
            // Done last, after the control state has been written.
            CloseItemMasterForm();
        }

        /// <summary>
        /// Leaves things alone if any ItemMasterForm2 is in Application.OpenForms. Otherwise it
        /// closes and disposes the instance held in MItemFrm, if there is one.
        /// </summary>
        private void CloseItemMasterForm()
        {
            foreach (Form f in Application.OpenForms)
            {
                if (f is ItemMasterForm2)
                { return; }
            }

            if (MItemFrm != null)
            {
                MItemFrm.Close();
                MItemFrm.Dispose();
            }


        }

        /// <summary>
        /// Reuses ItemMasterForm2.Instance when such a form is open. Otherwise it creates one with
        /// FormCreate, keeps it in MItemFrm, and clears the static Instance, so later reads of
        /// ItemMasterForm2.Instance do not return this private copy.
        /// </summary>
        private void EnsureItemMasterForm()
        {
            foreach (Form f in Application.OpenForms)
            {
                if (f is ItemMasterForm2)
                {
                    MItemFrm = ItemMasterForm2.Instance;
                    return;
                }
            }
            FormLib.FormCreate(ItemMasterForm2.formType, null, AppStartup.FileLib.fcMItem);
            MItemFrm = ItemMasterForm2.Instance;
            ItemMasterForm2.Instance = null;
        }

        /// <summary>
        /// Sets up the value editor of the row whose combo changed so it suits the chosen field.
        /// The DataHouseControl is chosen by which caption list holds the converted caption, tested
        /// in the order main, sub, item1. Anything else, including the blank entry, falls to
        /// Item2Dh. For example, a caption found in both the main and item1 lists uses MainDh, the
        /// same precedence the constructor used when it removed duplicates.
        /// </summary>
        private void ComboField_SelectedIndexChanged(Object sender, EventArgs e)
        {
            string FldValStr = ((TToolStripComboBox)sender).Text;
            EnsureItemMasterForm();
            DataHouseControl DhTest;
            if (mainCaptions.Contains(MessageLib.ConvS(FldValStr, false)))
            { DhTest = MItemFrm.MainDh; }
            else if (subCaptions.Contains(MessageLib.ConvS(FldValStr, false)))
            { DhTest = MItemFrm.SubDh; }
            else if (item1Captions.Contains(MessageLib.ConvS(FldValStr, false)))
            { DhTest = MItemFrm.Item1Dh; }
            else
            { DhTest = MItemFrm.Item2Dh; }
            // Stops if the chosen DataHouseControl is missing on the item-master form.
            if (AlneNix.TextExtensions.isNull(DhTest))
            { return; }

            // The sender is compared by reference with each combo to find its row. Exactly one
            // branch matches.
            if ((TToolStripComboBox)sender == ComboField1)
            { dPnlSibori.Select1.EditVal.SetEdt(DhTest, FldValStr); }
            if ((TToolStripComboBox)sender == ComboField2)
            { dPnlSibori.Select2.EditVal.SetEdt(DhTest, FldValStr); }
            if ((TToolStripComboBox)sender == ComboField3)
            { dPnlSibori.Select3.EditVal.SetEdt(DhTest, FldValStr); }
            if ((TToolStripComboBox)sender == ComboField4)
            { dPnlSibori.Select4.EditVal.SetEdt(DhTest, FldValStr); }
            if ((TToolStripComboBox)sender == ComboField5)
            { dPnlSibori.Select5.EditVal.SetEdt(DhTest, FldValStr); }
            if ((TToolStripComboBox)sender == ComboField6)
            { dPnlSibori.Select6.EditVal.SetEdt(DhTest, FldValStr); }
        }

        /// <summary>
        /// Answers the panel's data request with the current WHERE text, so the panel shows the
        /// same rows that MakeSlip would lock.
        /// </summary>
        private void DPnlSibori_SiboriGetData()
        {
            string BetuVal = MakeSiboriStr("");
            SiboriHelper.GetSiboriData(BetuVal, "");
        }

        /// <summary>
        /// Runs the whole slip batch. The WHERE text is built from the panel, and a non-empty
        /// WhereStr replaces it entirely. Every stage returns true to continue; a false result
        /// rolls back the transaction and returns. DoMsg is not read.
        /// </summary>
        public void MakeSlip(SlipProcessor UD, bool DoMsg, string WhereStr = "")
        {
            bool DenpExsistBln;
            int lgt = 0;
            int ret = 0;
            string WhereStrVal;
            bool DeniedBln = true;

            string bsh = "";

            // Re-entry guard. The flag is set inside try and cleared in finally. Returning here
            // happens before try, so the form stays open.
            if (AlneNix.AppGlobals.MakeDenpJibunBln)
            {
                MessageLib.MsgS(AlneNix.MessageTranslator.TransMsg(30811), null, null);
                return;
            }

            // Existing rows in DenpTbl need confirmation. Declining aborts, and accepting empties
            // both DenpTbl and HTmpTbl. Leftover HTmpTbl rows alone trigger a second prompt. These
            // deletes run before the transaction begins.
            if (DbAccess.UsedRecs(AppStartup.DenpTbl) > 0)
            {
                if (!MessageLib.MsgDlg(AlneNix.MessageTranslator.TransMsg(30812) + "\r\n"
                    + AlneNix.MessageTranslator.TransMsg(30813) + "\r\n" + AlneNix.MessageTranslator.TransMsg(30814) + "\r\n" + AlneNix.MessageTranslator.TransMsg(30815) + "\r\n" + AlneNix.MessageTranslator.TransMsg(30816)))
                { return; }
                DbAccess.ExeSQL("delete from " + AppStartup.DenpTbl); DbAccess.ExeSQL("delete from " + AppStartup.HTmpTbl);
            }
            if (DbAccess.UsedRecs(AppStartup.HTmpTbl) > 0)
            {
                if (!MessageLib.MsgDlg(AlneNix.MessageTranslator.TransMsg(30817) + "\r\n"
                    + AlneNix.MessageTranslator.TransMsg(30813) + "\r\n" + AlneNix.MessageTranslator.TransMsg(30818) + "\r\n" + AlneNix.MessageTranslator.TransMsg(30815) + "\r\n" + AlneNix.MessageTranslator.TransMsg(30816)))
                { return; }
                DbAccess.ExeSQL("delete from " + AppStartup.HTmpTbl);
            }

            try
            {
                AlneNix.AppGlobals.MakeDenpJibunBln = true;
                dPnlSibori.BtnDo.Enabled = false;

                DenpExsistBln = false;

                lgt = 0;
                // Every later RBTrans and EndTrans in this method, except one, uses the same
                // translated label as this BeginTrans, which pairs them with this transaction.
                DbAccess.BeginTrans(AlneNix.MessageTranslator.TransMsg(30819), false);
                // If the cancel check returns true, the run rolls back with DeniedBln false. The
                // finally block then resets the running entry only when bsh is empty.
                if (MessageLib.DoingCancel(AlneNix.AppGlobals.DoingAllForMakeSlip, AlneNix.AppGlobals.DoingType.dtMakeSlip, false, false))
                {
                    DbAccess.RBTrans(AlneNix.MessageTranslator.TransMsg(30819));
                    DeniedBln = false;
                    return;
                }

                // Registers this run as the dtMakeSlip activity. finally reads that entry back to
                // decide whether to reset it.
                MessageLib.DoingSet(AlneNix.AppGlobals.DoingType.dtMakeSlip, false);

                MessageLib.underDoing = true;

                new AlneNix.SeikTable();

                WhereStrVal = MakeSiboriStr("");
                if (AlneNix.TextExtensions.isNotNull(WhereStr))
                { WhereStrVal = WhereStr; }

                // Locks the CODE rows of the Seik table that match the user filter plus fixed
                // conditions: SKUBU 0, NOKANRI 0 or 2, DOSEIBAN 0 or 1. The h and i aliases here
                // match the prefixes SetFldName puts on filter columns, so the user's WHERE text
                // fits inside this subquery.
                DbAccess.LockWithSQLStr("CODE in( select s.CODE from " + AppStartup.SeikTbl + " s"
                    + " inner join " + AppStartup.ItemTbl + " i on i.CODE = s.CODE and i.BUMO= s.BUMO"
                    + " inner join " + AppStartup.HeadTbl + " h on h.CODE = i.CODE"
                    + " where  " + DbAccess.PlusAnd(WhereStrVal) + " s.SKUBU=0 and i.NOKANRI in(0,2) and h.DOSEIBAN in(0,1) )", true);

                //TIME
                AppStartup.RapTimeLib.Start();

                // The check stage runs only when DisplaySettings asks for it. Each Lap name
                // becomes an entry in the timing string logged in speed-test mode.
                if (DisplaySettings.DoDenpMakeCheck)
                {
                    if (!UD.DenpCheck(false))
                    {
                        DbAccess.RBTrans(AlneNix.MessageTranslator.TransMsg(30819));
                        DeniedBln = false;
                        return;
                    }

                    AppStartup.RapTimeLib.Lap("DenpCheck");
                }

                MessageLib.MsgF(footer, AlneNix.MessageTranslator.TransMsg(30820));
                // DeniedBln carries each stage's result. From here on, true means continue.
                DeniedBln = UD.SwitchHikiOnGroupChange();
                if (!DeniedBln)
                { DbAccess.RBTrans(AlneNix.MessageTranslator.TransMsg(37739)); return; }
                AppStartup.RapTimeLib.Lap("KirikaeByChgGrp");

                // Positive means slip rows were made. Negative rolls back. Zero falls through to
                // the no-data branch below. When DoSeikDenpMake is off, the no-data branch is
                // always taken.
                if (DisplaySettings.DoSeikDenpMake)
                {
                    ret = UD.MakeDenpData(AlneNix.AppGlobals.TodayS, true, true, lgt, WhereStrVal);
                    if (0 < ret)
                    { DenpExsistBln = true; }
                    else if (0 > ret)
                    { DbAccess.RBTrans(AlneNix.MessageTranslator.TransMsg(30819)); DeniedBln = false; return; }
                }

                AppStartup.RapTimeLib.Lap("MakeDenpData");
                MessageLib.MsgFClear(footer);

                // With no slip data, the user gets a message and the transaction is ended only if
                // InTrans returns -1. finally still runs and closes the form.
                if (!DenpExsistBln)
                {
                    MessageLib.MsgS(AlneNix.MessageTranslator.TransMsg(30821), null, null);
                    if (DbAccess.InTrans(AlneNix.MessageTranslator.TransMsg(30819)) == -1)
                    { DbAccess.EndTrans(AlneNix.MessageTranslator.TransMsg(30819)); }
                    return;
                }

                MessageLib.MsgF(footer, AlneNix.MessageTranslator.TransMsg(2165));
                // MakeDenpNum runs twice: with true before splitting and unit-price setting, and
                // with false after them. The order of the stages below is the batch order and must
                // be kept.
                DeniedBln = UD.MakeDenpNum("", true);
                if (!DeniedBln)
                { DbAccess.RBTrans(AlneNix.MessageTranslator.TransMsg(30819)); return; }
                AppStartup.RapTimeLib.Lap("MakeDenpNum");

                MessageLib.MsgF(footer, AlneNix.MessageTranslator.TransMsg(2164));
                DeniedBln = UD.DenpBunkatu("");
                if (!DeniedBln)
                { DbAccess.RBTrans(AlneNix.MessageTranslator.TransMsg(30819)); return; }
                AppStartup.RapTimeLib.Lap("DenpBunkatu");

                MessageLib.MsgF(footer, AlneNix.MessageTranslator.TransMsg(2166));
                DeniedBln = UD.DenpSetVendorTanka();
                if (!DeniedBln)
                { DbAccess.RBTrans(AlneNix.MessageTranslator.TransMsg(30819)); return; }
                AppStartup.RapTimeLib.Lap("DenpSetVendorTanka");

                MessageLib.MsgF(footer, AlneNix.MessageTranslator.TransMsg(2167));
                DeniedBln = UD.MakeDenpNum("", false);
                if (!DeniedBln)
                { DbAccess.RBTrans(AlneNix.MessageTranslator.TransMsg(30819)); return; }
                AppStartup.RapTimeLib.Lap("MakeDenpNum");

                MessageLib.MsgF(footer, AlneNix.MessageTranslator.TransMsg(2169));
                DeniedBln = UD.LotBunkatu();
                if (!DeniedBln)
                { DbAccess.RBTrans(AlneNix.MessageTranslator.TransMsg(30819)); return; }
                AppStartup.RapTimeLib.Lap("LotBunkatu");

                MessageLib.MsgF(footer, AlneNix.MessageTranslator.TransMsg(2168));
                AppStartup.RapTimeLib.Lap("DenpSeibanHikiate");

                MessageLib.MsgF(footer, AlneNix.MessageTranslator.TransMsg(9606));
                DeniedBln = UD.MakeHtmp(1);
                if (!DeniedBln)
                { DbAccess.RBTrans(AlneNix.MessageTranslator.TransMsg(30819)); return; }
                AppStartup.RapTimeLib.Lap("MakeHtmp");

                MessageLib.MsgF(footer, AlneNix.MessageTranslator.TransMsg(14879));
                AppStartup.RapTimeLib.Lap("SeibanReceHikiate");

                // The process stage runs only when the Koutei option is on.
                if (AppStartup.Opt.Koutei)
                {
                    MessageLib.MsgF(footer, AlneNix.MessageTranslator.TransMsg(30822));
                    DeniedBln = UD.MakeKoutei();
                    if (!DeniedBln)
                    { DbAccess.RBTrans(AlneNix.MessageTranslator.TransMsg(30819)); return; }
                    AppStartup.RapTimeLib.Lap("MakeKoutei");
                }

                MessageLib.MsgF(footer, AlneNix.MessageTranslator.TransMsg(19037));
                AppStartup.RapTimeLib.Lap("SetMitumoriIrai");

                // The approval stage runs only if DenpTbl still holds rows after the earlier
                // stages.
                if (DbAccess.UsedRecs(AppStartup.DenpTbl) > 0)
                {
                    DeniedBln = UD.dMitumoriSyounin();
                    if (!DeniedBln)
                    { DbAccess.RBTrans(AlneNix.MessageTranslator.TransMsg(30819)); return; }
                }

                MessageLib.MsgF(footer, AlneNix.MessageTranslator.TransMsg(30823));
                // Confirms the slips with the 19-character date string. The two optional stages
                // that follow run after this.
                DeniedBln = UD.DenpKakutei(AlneNix.AppGlobals.Today19S, "", false);
                if (!DeniedBln)
                { DbAccess.RBTrans(AlneNix.MessageTranslator.TransMsg(30819)); return; }
                AppStartup.RapTimeLib.Lap("DenpKakutei");

                // Needs both the Rireki option and the JizenHikiateMakeSlip display setting.
                if (AppStartup.Opt.Rireki && DisplaySettings.JizenHikiateMakeSlip)
                {
                    MessageLib.MsgF(footer, AlneNix.MessageTranslator.TransMsg(2170));
                    DeniedBln = UD.DenpGenryouHikiate();
                    if (!DeniedBln)
                    { DbAccess.RBTrans(AlneNix.MessageTranslator.TransMsg(30819)); return; }
                    AppStartup.RapTimeLib.Lap("DenpGenryouHikiate");
                }

                // doFSeibanHikiate is the value that MakeDenp_BtnDo_Click set for this call.
                if (AppStartup.Opt.Seiban && doFSeibanHikiate)
                {
                    MessageLib.MsgF(footer, AlneNix.MessageTranslator.TransMsg(46228));
                    DeniedBln = UD.F_SeibanHikiate();
                    if (!DeniedBln)
                    { DbAccess.RBTrans(AlneNix.MessageTranslator.TransMsg(30819)); return; }
                    AppStartup.RapTimeLib.Lap("FSeibanHikiate");
                }
                MessageLib.MsgF(footer, AlneNix.MessageTranslator.TransMsg(37979));
                DeniedBln = UD.KirikaeKoushinn();
                if (!DeniedBln)
                { DbAccess.RBTrans(AlneNix.MessageTranslator.TransMsg(30819)); return; }

                AppStartup.RapTimeLib.Lap("KirikaeKoushinn");

                // Timing stops before the commit. In speed-test mode the lap string is written to
                // the log and the log view opens.
                AppStartup.RapTimeLib.Stop();
                if (DisplaySettings.SpeedTestMode)
                {
                    AppStartup.Log.Write(1, AlneNix.MessageTranslator.TransMsg(7126)
                        + AppStartup.RapTimeLib.Str, true);
                    FormLib.ShowLogVw();
                }
                MessageLib.MsgFClear(footer);

                // An open MrpForm is redrawn before the commit.
                if (FormLib.Appeared(MrpForm.Instance))
                { MrpForm.Instance.Redisplay(0); }

                if (DeniedBln)
                {
                    // Commit under the same label as BeginTrans.
                    DbAccess.EndTrans(AlneNix.MessageTranslator.TransMsg(30819));
                }
                SharedState.ErrF.Return();
            }
            catch (Exception e)
            {
                // Any exception inside try rolls back with an error display. DeniedBln false
                // affects only the reset test in finally.
                DeniedBln = false;
                DbAccess.RBTransShowErrOldStyle(AlneNix.MessageTranslator.TransMsg(35793), e, AlneNix.MessageTranslator.TransMsg(30819));
            }
            finally
            {
                // Runs after every path that entered try: success, any stage failure, cancel, no
                // data, or exception. Each of these ends by closing the form.
                MessageLib.underDoing = false;
                string entryID = MessageLib.GetDoingEntry(AlneNix.AppGlobals.DoingType.dtMakeSlip);
                string doingUser = MessageLib.GetDoingUser(entryID, out bsh);
                // The single | binds tighter than &&, so the entry is reset when the recorded user
                // is this user and either bsh is empty or the run succeeded.
                if (AlneNix.TextExtensions.isNotNull(doingUser) && doingUser == AlneNix.AppGlobals.MyUserID
                    && AlneNix.TextExtensions.isNull(bsh) | DeniedBln)
                {
                    MessageLib.DoingReset(AlneNix.AppGlobals.DoingType.dtMakeSlip, false);
                }
                // Clears the re-entry guard and enables the run button again before the form
                // closes.
                AlneNix.AppGlobals.MakeDenpJibunBln = false; dPnlSibori.BtnDo.Enabled = true;
                AppStartup.Counter.Stop();
                Close();
            }
        }

        /// <summary>
        /// Runs MakeSlip with Processor, using MrpForm's F_SeibanHikiate setting for this run only.
        /// The network default is put back afterwards.
        /// </summary>
        public void MakeDenp_BtnDo_Click(Object sender, EventArgs e)
        {
            doFSeibanHikiate = MrpForm.FSeibanHikiateMakeSlip;
            MakeSlip(Processor, true);
            doFSeibanHikiate = AppStartup.Network.FSeibanHikiateMakeSlip;

        }

        public void SetDenpSiboriPanel(SortedList<string, string> _DenpPatternList)
        {
        }

        /// <summary>
        /// Turns a name column into its code column, and the typed name into a code, by looking up
        /// BUMO where BNAME equals the value in SectTbl. All five name columns use the same table.
        /// MAINBUMONAME is tested first, and the BUMONAME branch excludes NEXTBUMONAME, because
        /// both longer names contain BUMONAME. Example: "i.NEXTBUMONAME" fails the first test,
        /// fails the second because it contains NEXTBUMONAME, fails the vendor and hokan tests, and
        /// becomes "i.NEXTBUMO".
        /// </summary>
        public void HenkanBumoName(ref string FldName, ref string FldVal)
        {
            bool IsBumoNameBln = false;

            if (FldName.ToUpper().Contains("MAINBUMONAME"))
            {
                FldName = "h.MAINBUMO";
                IsBumoNameBln = true;
            }
            else if (FldName.ToUpper().Contains("BUMONAME") && !FldName.ToUpper().Contains("NEXTBUMONAME"))
            {
                FldName = "i.BUMO";
                IsBumoNameBln = true;
            }
            else if (FldName.ToUpper().Contains("VENDORNAME"))
            {
                FldName = "i.VENDOR";
                IsBumoNameBln = true;
            }
            else if (FldName.ToUpper().Contains("HOKANNAME"))
            {
                FldName = "i.HOKAN";
                IsBumoNameBln = true;
            }
            else if (FldName.ToUpper().Contains("NEXTBUMONAME"))
            {
                FldName = "i.NEXTBUMO";
                IsBumoNameBln = true;
            }


            // The value is replaced only for mapped columns. It is quoted with QuoteValue before
            // it is put into the lookup.
            if (IsBumoNameBln)
            { FldVal = DbAccess.GetStr("select BUMO from " + AppStartup.SectTbl + " where BNAME=" + DbAccess.QuoteValue((FldVal))); }
        }

        /// <summary>
        /// Returns the WHERE text for the six rows, or an empty string when the filter toggle is
        /// off or no row yields a column. Betu is not read.
        /// </summary>
        public string MakeSiboriStr(string Betu)
        {
            string Field1 = "";
            string Field2 = "";
            string Field3 = "";
            string Field4 = "";
            string Field5 = "";
            string Field6 = "";
            string FldVal1 = "";
            string FldVal2 = "";
            string FldVal3 = "";
            string FldVal4 = "";
            string FldVal5 = "";
            string FldVal6 = "";

            string WhereStr = "";

            WhereStr = "";

            List<string> captionlist = new List<string>();

            // Maps a caption to its column by scanning MItemFrm.DhList in order; the first
            // DataHouseControl whose captions contain it wins. Head-table columns get the prefix
            // "h." and item-table columns get "i.". An empty caption, or one with no match, yields
            // "", which makes the row skipped.
            Func<string, string> SetFldName = delegate(string _fldVal)
            {
                string _fldName = "";
                string _caption;

                if (AlneNix.TextExtensions.isNull(_fldVal))
                { return _fldName; }

                foreach (DataHouseControl Dh in MItemFrm.DhList)
                {
                    _caption = Dh.GrdCaptnStr.Replace("[CrLf]", "\r\n");
                    captionlist = AlneNix.TextExtensions.CommaTextToList(_caption);
                    if (captionlist.Contains(_fldVal))
                    {
                        _fldName = Dh.GetFieldFromGrid(_fldVal);
                        if (Dh.Database.tName == AppStartup.HeadTbl)
                        { _fldName = "h." + _fldName; }
                        if (Dh.Database.tName == AppStartup.ItemTbl)
                        { _fldName = "i." + _fldName; }
                        break;
                    }
                }

                return _fldName;
            };


            if (dPnlSibori.BtnSibori.Checked)
            {
                // MItemFrm must exist before SetFldName reads its DhList.
                EnsureItemMasterForm();

                // Each row's column is resolved, and then the name-to-code mapping may rewrite
                // both the column and the value before the SQL is built.
                Field1 = SetFldName(ComboField1.Text);
                FldVal1 = dPnlSibori.Select1.EditVal._Text;
                HenkanBumoName(ref Field1, ref FldVal1);

                Field2 = SetFldName(ComboField2.Text);
                FldVal2 = dPnlSibori.Select2.EditVal._Text;
                HenkanBumoName(ref Field2, ref FldVal2);

                Field3 = SetFldName(ComboField3.Text);
                FldVal3 = dPnlSibori.Select3.EditVal._Text;
                HenkanBumoName(ref Field3, ref FldVal3);

                Field4 = SetFldName(ComboField4.Text);
                FldVal4 = dPnlSibori.Select4.EditVal._Text;
                HenkanBumoName(ref Field4, ref FldVal4);

                Field5 = SetFldName(ComboField5.Text);
                FldVal5 = dPnlSibori.Select5.EditVal._Text;
                HenkanBumoName(ref Field5, ref FldVal5);

                Field6 = SetFldName(ComboField6.Text);
                FldVal6 = dPnlSibori.Select6.EditVal._Text;
                HenkanBumoName(ref Field6, ref FldVal6);

                // A row adds a condition only if it resolved to a column, whatever its value. The
                // and/or radio at index 0 is passed as true to MakeSQL, together with the row's
                // operator and NOT strings.
                if (AlneNix.TextExtensions.isNotNull(Field1))
                {
                    FormLib.MakeSQL(ref WhereStr, Field1, (dPnlSibori.RdoAndOr._ItemIndex == 0)
                    , FldVal1, dPnlSibori.Select1._OpeStr, dPnlSibori.Select1._NotStr, 0);
                }

                if (AlneNix.TextExtensions.isNotNull(Field2))
                {
                    FormLib.MakeSQL(ref WhereStr, Field2, (dPnlSibori.RdoAndOr._ItemIndex == 0)
                    , FldVal2, dPnlSibori.Select2._OpeStr, dPnlSibori.Select2._NotStr, 0);
                }

                if (AlneNix.TextExtensions.isNotNull(Field3))
                {
                    FormLib.MakeSQL(ref WhereStr, Field3, (dPnlSibori.RdoAndOr._ItemIndex == 0)
                    , FldVal3, dPnlSibori.Select3._OpeStr, dPnlSibori.Select3._NotStr, 0);
                }

                if (AlneNix.TextExtensions.isNotNull(Field4))
                {
                    FormLib.MakeSQL(ref WhereStr, Field4, (dPnlSibori.RdoAndOr._ItemIndex == 0)
                    , FldVal4, dPnlSibori.Select4._OpeStr, dPnlSibori.Select4._NotStr, 0);
                }

                if (AlneNix.TextExtensions.isNotNull(Field5))
                {
                    FormLib.MakeSQL(ref WhereStr, Field5, (dPnlSibori.RdoAndOr._ItemIndex == 0)
                    , FldVal5, dPnlSibori.Select5._OpeStr, dPnlSibori.Select5._NotStr, 0);
                }

                if (AlneNix.TextExtensions.isNotNull(Field6))
                {
                    FormLib.MakeSQL(ref WhereStr, Field6, (dPnlSibori.RdoAndOr._ItemIndex == 0)
                      , FldVal6, dPnlSibori.Select6._OpeStr, dPnlSibori.Select6._NotStr, 0);
                }

                // Only non-empty text goes through SetKakko.
                if (AlneNix.TextExtensions.isNotNull(WhereStr))
                {
                    WhereStr = DbAccess.SetKakko(WhereStr);
                }
            }
            // The filter is on but no condition was produced. The user is warned, the toggle
            // switches to the release button, and the caller gets an empty string.
            if (AlneNix.TextExtensions.isNull(WhereStr) && dPnlSibori.BtnSibori.Checked)
            {
                MessageLib.MsgS(AlneNix.MessageTranslator.TransMsg(1905), null, null);
                dPnlSibori.BtnSibori.Checked = false;
                dPnlSibori.BtnKaijyo.Checked = true;
                dPnlSibori.BtnKaijyo.Focus();
            }

            return WhereStr;
        }

        private void NoOp_Click(Object sender, EventArgs e)
        {


        }

        private void Sibori_Refresh(Object sender, EventArgs e)
        {
            string BetuVal = MakeSiboriStr("");
        }
        /// <summary>
        /// Empties both work tables after confirmation. No transaction is started here.
        /// </summary>
        private void MenuDelTmpData_Click(Object sender, EventArgs e)
        {
            if (!MessageLib.MsgDlg(AlneNix.MessageTranslator.TransMsg(32846)))
            { return; }
            DbAccess.ExeSQL("delete from " + AppStartup.DenpTbl);
            DbAccess.ExeSQL("delete from " + AppStartup.HTmpTbl);
        }
        /// <summary>
        /// Pattern shared by the stage handlers below: confirm with confirmSuffix added; open a
        /// transaction under one label; run one Processor stage; stop the counter; clear the
        /// re-entry flag; commit. The stage's bool result is not read, so only an exception causes
        /// a rollback with an error display.
        /// </summary>
        private void MenuKirikaeXHIKI_Click(Object sender, EventArgs e)
        {
            if (!MessageLib.MsgDlg(AlneNix.MessageTranslator.TransMsg(37980) + confirmSuffix))
            { return; }
            try
            {
                DbAccess.BeginTrans(AlneNix.MessageTranslator.TransMsg(30826), true);
                // Runs only the group-change switch stage.
                Processor.SwitchHikiOnGroupChange();
                AppStartup.Counter.Stop();
                AlneNix.AppGlobals.MakeDenpJibunBln = false;
                DbAccess.EndTrans(AlneNix.MessageTranslator.TransMsg(30826));
            }
            catch (Exception ex)
            {
                DbAccess.RBTransShowErrOldStyle(AlneNix.MessageTranslator.TransMsg(30827), ex, AlneNix.MessageTranslator.TransMsg(30826));
            }
        }
        private void MenuKirikaekoushin_Click(Object sender, EventArgs e)
        {
            if (!MessageLib.MsgDlg(AlneNix.MessageTranslator.TransMsg(37981) + confirmSuffix))
            { return; }
            try
            {
                DbAccess.BeginTrans(AlneNix.MessageTranslator.TransMsg(30826), true);
                // Runs only the KirikaeKoushinn stage.
                Processor.KirikaeKoushinn();
                AppStartup.Counter.Stop();
                AlneNix.AppGlobals.MakeDenpJibunBln = false;
                DbAccess.EndTrans(AlneNix.MessageTranslator.TransMsg(30826));
            }
            catch (Exception ex)
            {
                DbAccess.RBTransShowErrOldStyle(AlneNix.MessageTranslator.TransMsg(30827), ex, AlneNix.MessageTranslator.TransMsg(30826));
            }
        }
        private void MenuMakeDenpData_Click(Object sender, EventArgs e)
        {
            if (!MessageLib.MsgDlg(AlneNix.MessageTranslator.TransMsg(39109) + confirmSuffix))
            { return; }
            try
            {
                DbAccess.BeginTrans(AlneNix.MessageTranslator.TransMsg(30826), true);
                // Called with two arguments. The other MakeDenpData call sites also pass the two
                // check flags, lgt and the filter, and this call passes neither lgt nor a filter.
                Processor.MakeDenpData(AlneNix.AppGlobals.TodayS, true);
                AppStartup.Counter.Stop();
                AlneNix.AppGlobals.MakeDenpJibunBln = false;
                DbAccess.EndTrans(AlneNix.MessageTranslator.TransMsg(30826));
            }
            catch (Exception ex)
            {
                DbAccess.RBTransShowErrOldStyle(AlneNix.MessageTranslator.TransMsg(30827), ex, AlneNix.MessageTranslator.TransMsg(30826));
            }
        }
        private void MenuMakeDenpNum1_Click(Object sender, EventArgs e)
        {
            if (!MessageLib.MsgDlg(AlneNix.MessageTranslator.TransMsg(30828) + confirmSuffix))
            { return; }
            try
            {
                DbAccess.BeginTrans(AlneNix.MessageTranslator.TransMsg(30826), true);
                // First numbering pass, with true, as MakeSlip does before splitting.
                Processor.MakeDenpNum("", true);
                AppStartup.Counter.Stop();
                AlneNix.AppGlobals.MakeDenpJibunBln = false;
                DbAccess.EndTrans(AlneNix.MessageTranslator.TransMsg(30826));
            }
            catch (Exception ex)
            {
                DbAccess.RBTransShowErrOldStyle(AlneNix.MessageTranslator.TransMsg(30827), ex, AlneNix.MessageTranslator.TransMsg(30826));
            }
        }
        private void MenuDenpBunkatu_Click(Object sender, EventArgs e)
        {
            if (!MessageLib.MsgDlg(AlneNix.MessageTranslator.TransMsg(39110) + confirmSuffix))
            { return; }
            try
            {
                DbAccess.BeginTrans(AlneNix.MessageTranslator.TransMsg(30826), true);
                // Runs only the DenpBunkatu stage.
                Processor.DenpBunkatu("");
                AppStartup.Counter.Stop();
                AlneNix.AppGlobals.MakeDenpJibunBln = false;
                DbAccess.EndTrans(AlneNix.MessageTranslator.TransMsg(30826));
            }
            catch (Exception ex)
            {
                DbAccess.RBTransShowErrOldStyle(AlneNix.MessageTranslator.TransMsg(30827), ex, AlneNix.MessageTranslator.TransMsg(30826));
            }
        }
        private void MenuDenpSetVendorTanka_Click(Object sender, EventArgs e)
        {
            if (!MessageLib.MsgDlg(AlneNix.MessageTranslator.TransMsg(39111) + confirmSuffix))
            { return; }
            try
            {
                DbAccess.BeginTrans(AlneNix.MessageTranslator.TransMsg(30826), true);
                // Runs only the DenpSetVendorTanka stage.
                Processor.DenpSetVendorTanka();
                AppStartup.Counter.Stop();
                AlneNix.AppGlobals.MakeDenpJibunBln = false;
                DbAccess.EndTrans(AlneNix.MessageTranslator.TransMsg(30826));
            }
            catch (Exception ex)
            {
                DbAccess.RBTransShowErrOldStyle(AlneNix.MessageTranslator.TransMsg(30827), ex, AlneNix.MessageTranslator.TransMsg(30826));
            }
        }
        private void MenuMakeDenpNum3_Click(Object sender, EventArgs e)
        {
            if (!MessageLib.MsgDlg(AlneNix.MessageTranslator.TransMsg(39112) + confirmSuffix))
            { return; }
            try
            {
                DbAccess.BeginTrans(AlneNix.MessageTranslator.TransMsg(30826), true);
                // Second numbering pass, with false, as MakeSlip does after unit prices are set.
                Processor.MakeDenpNum("", false);
                AppStartup.Counter.Stop();
                AlneNix.AppGlobals.MakeDenpJibunBln = false;
                DbAccess.EndTrans(AlneNix.MessageTranslator.TransMsg(30826));
            }
            catch (Exception ex)
            {
                DbAccess.RBTransShowErrOldStyle(AlneNix.MessageTranslator.TransMsg(30827), ex, AlneNix.MessageTranslator.TransMsg(30826));
            }
        }
        private void MenuLotBunkatu_Click(Object sender, EventArgs e)
        {
            if (!MessageLib.MsgDlg(AlneNix.MessageTranslator.TransMsg(39113) + confirmSuffix))
            { return; }
            try
            {
                DbAccess.BeginTrans(AlneNix.MessageTranslator.TransMsg(30826), true);
                // Runs only the LotBunkatu stage.
                Processor.LotBunkatu();
                AppStartup.Counter.Stop();
                AlneNix.AppGlobals.MakeDenpJibunBln = false;
                DbAccess.EndTrans(AlneNix.MessageTranslator.TransMsg(30826));
            }
            catch (Exception ex)
            {
                DbAccess.RBTransShowErrOldStyle(AlneNix.MessageTranslator.TransMsg(30827), ex, AlneNix.MessageTranslator.TransMsg(30826));
            }
        }
        private void MenuMakeHTmp_Click(Object sender, EventArgs e)
        {
            if (!MessageLib.MsgDlg(AlneNix.MessageTranslator.TransMsg(39114) + confirmSuffix))
            { return; }
            try
            {
                DbAccess.BeginTrans(AlneNix.MessageTranslator.TransMsg(30826), true);
                // Runs only MakeHtmp, with the same argument 1 that MakeSlip uses.
                Processor.MakeHtmp(1);
                AppStartup.Counter.Stop();
                AlneNix.AppGlobals.MakeDenpJibunBln = false;
                DbAccess.EndTrans(AlneNix.MessageTranslator.TransMsg(30826));
            }
            catch (Exception ex)
            {
                DbAccess.RBTransShowErrOldStyle(AlneNix.MessageTranslator.TransMsg(30827), ex, AlneNix.MessageTranslator.TransMsg(30826));
            }
        }

        private void MenuDenpGenryouHikiate_Click(Object sender, EventArgs e)
        {
            if (!MessageLib.MsgDlg(AlneNix.MessageTranslator.TransMsg(39115) + confirmSuffix))
            { return; }
            try
            {
                DbAccess.BeginTrans(AlneNix.MessageTranslator.TransMsg(30826), true);
                // Runs only the DenpGenryouHikiate stage, with none of the option checks MakeSlip
                // applies.
                Processor.DenpGenryouHikiate();
                AppStartup.Counter.Stop();
                AlneNix.AppGlobals.MakeDenpJibunBln = false;
                DbAccess.EndTrans(AlneNix.MessageTranslator.TransMsg(30826));
            }
            catch (Exception ex)
            {
                DbAccess.RBTransShowErrOldStyle(AlneNix.MessageTranslator.TransMsg(30827), ex, AlneNix.MessageTranslator.TransMsg(30826));
            }
        }

        private void MenuMakeKoutei_Click(Object sender, EventArgs e)
        {
            if (!MessageLib.MsgDlg(AlneNix.MessageTranslator.TransMsg(39116) + confirmSuffix))
            { return; }
            try
            {
                DbAccess.BeginTrans(AlneNix.MessageTranslator.TransMsg(30826), true);
                // Runs only the process stage, whether or not the Koutei option is on.
                Processor.MakeKoutei();
                AppStartup.Counter.Stop();
                AlneNix.AppGlobals.MakeDenpJibunBln = false;
                DbAccess.EndTrans(AlneNix.MessageTranslator.TransMsg(30826));
            }
            catch (Exception ex)
            {
                DbAccess.RBTransShowErrOldStyle(AlneNix.MessageTranslator.TransMsg(30827), ex, AlneNix.MessageTranslator.TransMsg(30826));
            }
        }

        private void MenuSetMitumoriIrai_Click(Object sender, EventArgs e)
        {
            if (!MessageLib.MsgDlg(AlneNix.MessageTranslator.TransMsg(39117) + confirmSuffix))
            { return; }
            try
            {
                DbAccess.BeginTrans(AlneNix.MessageTranslator.TransMsg(30826), true);
                // Runs SetMitumoriIrai, which MakeSlip itself never calls.
                Processor.SetMitumoriIrai();
                AppStartup.Counter.Stop();
                AlneNix.AppGlobals.MakeDenpJibunBln = false;
                DbAccess.EndTrans(AlneNix.MessageTranslator.TransMsg(30826));
            }
            catch (Exception ex)
            {
                DbAccess.RBTransShowErrOldStyle(AlneNix.MessageTranslator.TransMsg(30827), ex, AlneNix.MessageTranslator.TransMsg(30826));
            }
        }
        private void MenuMitumoriShouninn_Click(Object sender, EventArgs e)
        {
            if (!MessageLib.MsgDlg(AlneNix.MessageTranslator.TransMsg(39118) + confirmSuffix))
            { return; }
            try
            {
                DbAccess.BeginTrans(AlneNix.MessageTranslator.TransMsg(30826), true);
                // Runs the approval stage even if DenpTbl is empty, unlike MakeSlip.
                Processor.dMitumoriSyounin();
                AppStartup.Counter.Stop();
                AlneNix.AppGlobals.MakeDenpJibunBln = false;
                DbAccess.EndTrans(AlneNix.MessageTranslator.TransMsg(30826));
            }
            catch (Exception ex)
            {
                DbAccess.RBTransShowErrOldStyle(AlneNix.MessageTranslator.TransMsg(30827), ex, AlneNix.MessageTranslator.TransMsg(30826));
            }
        }

        private void MenuFSeibanHikiate_Click(Object sender, EventArgs e)
        {
            if (!MessageLib.MsgDlg(AlneNix.MessageTranslator.TransMsg(46229) + confirmSuffix))
            { return; }

            try
            {
                DbAccess.BeginTrans(AlneNix.MessageTranslator.TransMsg(30826), true);
                // Runs only the F_SeibanHikiate stage, with neither the Seiban option check nor
                // doFSeibanHikiate.
                Processor.F_SeibanHikiate();
                AppStartup.Counter.Stop();
                AlneNix.AppGlobals.MakeDenpJibunBln = false;
                DbAccess.EndTrans(AlneNix.MessageTranslator.TransMsg(30826));
            }
            catch (Exception ex)
            {
                DbAccess.RBTransShowErrOldStyle(AlneNix.MessageTranslator.TransMsg(30827), ex, AlneNix.MessageTranslator.TransMsg(30826));
            }
        }

        private void MenuDenpKousin_Click(Object sender, EventArgs e)
        {
            if (!MessageLib.MsgDlg(AlneNix.MessageTranslator.TransMsg(30840) + confirmSuffix))
            { return; }
            try
            {
                DbAccess.BeginTrans(AlneNix.MessageTranslator.TransMsg(30826), true);
                // Locks the codes present in DenpTbl before confirming, similar to the lock
                // MakeSlip takes before its stages.
                DbAccess.LockWithSQLStr("CODE in(select CODE from " + AppStartup.DenpTbl + ")", true);
                Processor.DenpKakutei(AlneNix.AppGlobals.Today19S, "", false);
                AppStartup.Counter.Stop();
                AlneNix.AppGlobals.MakeDenpJibunBln = false;
                DbAccess.EndTrans(AlneNix.MessageTranslator.TransMsg(30826));
            }
            catch (Exception ex)
            {
                DbAccess.RBTransShowErrOldStyle(AlneNix.MessageTranslator.TransMsg(30827), ex, AlneNix.MessageTranslator.TransMsg(30826));
            }
        }
        private void ClearSibori_Click(Object sender, EventArgs e)
        {
            // Resets the filter panel's rows through FormLib.
            FormLib.ClearSiboriPnl(dPnlSibori, false);
        }

        /// <summary>
        /// Rebuilds the work tables in one transaction. This runs the stages from MakeDenpData
        /// through MakeHtmp in MakeSlip's order, without its prompts, lock or running-activity
        /// entry.
        /// </summary>
        private void MenuIkkatuHTmp_Click(Object sender, EventArgs e)
        {
            if (!MessageLib.MsgDlg(AlneNix.MessageTranslator.TransMsg(32847) + confirmSuffix))
            { return; }
            try
            {
                DbAccess.BeginTrans(AlneNix.MessageTranslator.TransMsg(32848), true);
                // Both tables are emptied after BeginTrans, inside the same transaction as the
                // stages.
                DbAccess.ExeSQL("delete from " + AppStartup.DenpTbl);
                DbAccess.ExeSQL("delete from " + AppStartup.HTmpTbl);
                // A failing stage (false, or a negative count from MakeDenpData) stops the later
                // ones and rolls the whole batch back.
                if (0 > Processor.MakeDenpData(AlneNix.AppGlobals.TodayS, true)
                    || !Processor.MakeDenpNum("", true)
                    || !Processor.DenpBunkatu("")
                    || !Processor.DenpSetVendorTanka()
                    || !Processor.MakeDenpNum("", false)
                    || !Processor.LotBunkatu()
                    || !Processor.MakeHtmp(1))
                { AppStartup.Counter.Stop(); DbAccess.RBTrans(AlneNix.MessageTranslator.TransMsg(32848)); return; }
                // A MakeDenpData result of zero counts as success here and goes on to commit,
                // while MakeSlip stops with a no-data message.
                AppStartup.Counter.Stop();
                AlneNix.AppGlobals.MakeDenpJibunBln = false;
                DbAccess.EndTrans(AlneNix.MessageTranslator.TransMsg(32848));
            }
            catch (Exception ex)
            {
                DbAccess.RBTransShowErrOldStyle(AlneNix.MessageTranslator.TransMsg(32849), ex, AlneNix.MessageTranslator.TransMsg(32848));
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the container that owns the menu items created with it in
            // InitializeComponent.
            if (disposing && components != null) { components.Dispose(); }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the context menu, the filter panel and the footer, and wires Load and
        /// FormClosing. The panel starts hidden, and the constructor later overrides its size. The
        /// menu is attached to both the panel and the footer, and its item order is the order the
        /// user sees.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuMain = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuDelTmpData = new MacroMenuItem(this.components);
            this.menuKirikaeXHIKI = new MacroMenuItem(this.components);
            this.menuMakeDenpData = new MacroMenuItem(this.components);
            this.menuMakeDenpNum1 = new MacroMenuItem(this.components);
            this.menuDenpBunkatu = new MacroMenuItem(this.components);
            this.menuDenpSetVendorTanka = new MacroMenuItem(this.components);
            this.menuMakeDenpNum3 = new MacroMenuItem(this.components);
            this.menuLotBunkatu = new MacroMenuItem(this.components);
            this.menuMakeHTmp = new MacroMenuItem(this.components);
            this.menuMakeKoutei = new MacroMenuItem(this.components);
            this.menuSetMitumoriIrai = new MacroMenuItem(this.components);
            this.menuMitumoriShouninn = new MacroMenuItem(this.components);
            this.menuDenpKousin = new MacroMenuItem(this.components);
            this.menuDenpGenryouHikiate = new MacroMenuItem(this.components);
            this.menuKirikaekoushin = new MacroMenuItem(this.components);
            this.menuIkkatuHTmp = new MacroMenuItem(this.components);
            this.dPnlSibori = new SearchFilterPanel();
            this.footer = new AlneNix.ProgressStatusStrip();
            this.menuFSeibanHikiate = new MacroMenuItem(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.DataBinder)).BeginInit();
            this.menuMain.SuspendLayout();
            this.SuspendLayout();
            // MenuMain
            this.menuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuDelTmpData,
            this.menuKirikaeXHIKI,
            this.menuMakeDenpData,
            this.menuMakeDenpNum1,
            this.menuDenpBunkatu,
            this.menuDenpSetVendorTanka,
            this.menuMakeDenpNum3,
            this.menuLotBunkatu,
            this.menuMakeHTmp,
            this.menuMakeKoutei,
            this.menuSetMitumoriIrai,
            this.menuMitumoriShouninn,
            this.menuDenpKousin,
            this.menuDenpGenryouHikiate,
            this.menuKirikaekoushin,
            this.menuFSeibanHikiate,
            this.menuIkkatuHTmp});
            this.menuMain.Name = "MenuMain";
            this.menuMain.Size = new System.Drawing.Size(181, 400);
            // MenuDelTmpData
            this.menuDelTmpData.Name = "MenuDelTmpData";
            this.menuDelTmpData.Size = new System.Drawing.Size(180, 22);
            this.menuDelTmpData.Text = AlneNix.MessageTranslator.TransMsg(32850);
            this.menuDelTmpData.Click += new System.EventHandler(this.MenuDelTmpData_Click);
            // MenuKirikaeXHIKI
            this.menuKirikaeXHIKI.Name = "MenuKirikaeXHIKI";
            this.menuKirikaeXHIKI.Size = new System.Drawing.Size(180, 22);
            this.menuKirikaeXHIKI.Text = AlneNix.MessageTranslator.TransMsg(37744);
            this.menuKirikaeXHIKI.Click += new System.EventHandler(this.MenuKirikaeXHIKI_Click);
            // MenuMakeDenpData
            this.menuMakeDenpData.Name = "MenuMakeDenpData";
            this.menuMakeDenpData.Size = new System.Drawing.Size(180, 22);
            this.menuMakeDenpData.Text = AlneNix.MessageTranslator.TransMsg(30841);
            this.menuMakeDenpData.Click += new System.EventHandler(this.MenuMakeDenpData_Click);
            // MenuMakeDenpNum1
            this.menuMakeDenpNum1.Name = "MenuMakeDenpNum1";
            this.menuMakeDenpNum1.Size = new System.Drawing.Size(180, 22);
            this.menuMakeDenpNum1.Text = AlneNix.MessageTranslator.TransMsg(30842);
            this.menuMakeDenpNum1.Click += new System.EventHandler(this.MenuMakeDenpNum1_Click);
            // MenuDenpBunkatu
            this.menuDenpBunkatu.Name = "MenuDenpBunkatu";
            this.menuDenpBunkatu.Size = new System.Drawing.Size(180, 22);
            this.menuDenpBunkatu.Text = AlneNix.MessageTranslator.TransMsg(4422);
            this.menuDenpBunkatu.Click += new System.EventHandler(this.MenuDenpBunkatu_Click);
            // MenuDenpSetVendorTanka
            this.menuDenpSetVendorTanka.Name = "MenuDenpSetVendorTanka";
            this.menuDenpSetVendorTanka.Size = new System.Drawing.Size(180, 22);
            this.menuDenpSetVendorTanka.Text = AlneNix.MessageTranslator.TransMsg(8328);
            this.menuDenpSetVendorTanka.Click += new System.EventHandler(this.MenuDenpSetVendorTanka_Click);
            // MenuMakeDenpNum3
            this.menuMakeDenpNum3.Name = "MenuMakeDenpNum3";
            this.menuMakeDenpNum3.Size = new System.Drawing.Size(180, 22);
            this.menuMakeDenpNum3.Text = AlneNix.MessageTranslator.TransMsg(2867);
            this.menuMakeDenpNum3.Click += new System.EventHandler(this.MenuMakeDenpNum3_Click);
            // MenuLotBunkatu
            this.menuLotBunkatu.Name = "MenuLotBunkatu";
            this.menuLotBunkatu.Size = new System.Drawing.Size(180, 22);
            this.menuLotBunkatu.Text = AlneNix.MessageTranslator.TransMsg(3083);
            this.menuLotBunkatu.Click += new System.EventHandler(this.MenuLotBunkatu_Click);
            // MenuMakeHTmp
            this.menuMakeHTmp.Name = "MenuMakeHTmp";
            this.menuMakeHTmp.Size = new System.Drawing.Size(180, 22);
            this.menuMakeHTmp.Text = AlneNix.MessageTranslator.TransMsg(9077);
            this.menuMakeHTmp.Click += new System.EventHandler(this.MenuMakeHTmp_Click);
            // MenuMakeKoutei
            this.menuMakeKoutei.Name = "MenuMakeKoutei";
            this.menuMakeKoutei.Size = new System.Drawing.Size(180, 22);
            this.menuMakeKoutei.Text = AlneNix.MessageTranslator.TransMsg(2431);
            this.menuMakeKoutei.Click += new System.EventHandler(this.MenuMakeKoutei_Click);
            // MenudSetMitumoriIrai
            this.menuSetMitumoriIrai.Name = "MenudSetMitumoriIrai";
            this.menuSetMitumoriIrai.Size = new System.Drawing.Size(180, 22);
            this.menuSetMitumoriIrai.Text = AlneNix.MessageTranslator.TransMsg(30843);
            this.menuSetMitumoriIrai.Click += new System.EventHandler(this.MenuSetMitumoriIrai_Click);
            // MenuMitumoriShouninn
            this.menuMitumoriShouninn.Name = "MenuMitumoriShouninn";
            this.menuMitumoriShouninn.Size = new System.Drawing.Size(180, 22);
            this.menuMitumoriShouninn.Text = AlneNix.MessageTranslator.TransMsg(30844);
            this.menuMitumoriShouninn.Click += new System.EventHandler(this.MenuMitumoriShouninn_Click);
            // MenuDenpKousin
            this.menuDenpKousin.Name = "MenuDenpKousin";
            this.menuDenpKousin.Size = new System.Drawing.Size(180, 22);
            this.menuDenpKousin.Text = AlneNix.MessageTranslator.TransMsg(30845);
            this.menuDenpKousin.Click += new System.EventHandler(this.MenuDenpKousin_Click);
            // MenuDenpGenryouHikiate
            this.menuDenpGenryouHikiate.Name = "MenuDenpGenryouHikiate";
            this.menuDenpGenryouHikiate.Size = new System.Drawing.Size(180, 22);
            this.menuDenpGenryouHikiate.Text = AlneNix.MessageTranslator.TransMsg(14819);
            this.menuDenpGenryouHikiate.Click += new System.EventHandler(this.MenuDenpGenryouHikiate_Click);
            // MenuKirikaekoushin
            this.menuKirikaekoushin.Name = "MenuKirikaekoushin";
            this.menuKirikaekoushin.Size = new System.Drawing.Size(180, 22);
            this.menuKirikaekoushin.Text = AlneNix.MessageTranslator.TransMsg(37978);
            this.menuKirikaekoushin.Click += new System.EventHandler(this.MenuKirikaekoushin_Click);
            // MenuIkkatuHTmp
            this.menuIkkatuHTmp.Name = "MenuIkkatuHTmp";
            this.menuIkkatuHTmp.Size = new System.Drawing.Size(180, 22);
            this.menuIkkatuHTmp.Text = AlneNix.MessageTranslator.TransMsg(32851);
            this.menuIkkatuHTmp.Click += new System.EventHandler(this.MenuIkkatuHTmp_Click);
            // dPnlSibori
            this.dPnlSibori._BtnCancelText = AlneNix.MessageTranslator.TransMsg(3770);
            this.dPnlSibori._BtnDoText = AlneNix.MessageTranslator.TransMsg(3988);
            this.dPnlSibori._CanClose = true;
            this.dPnlSibori._DPnlStyle = AlneNix.AppGlobals.DPnlStyle.Normal;
            this.dPnlSibori._FieldText1 = "";
            this.dPnlSibori._FieldText2 = "";
            this.dPnlSibori._FieldText3 = "";
            this.dPnlSibori._FieldText4 = "";
            this.dPnlSibori._FieldText5 = "";
            this.dPnlSibori._FieldText6 = "";
            this.dPnlSibori._FieldText7 = "";
            this.dPnlSibori._HeaderText = AlneNix.MessageTranslator.TransMsg(30819);
            this.dPnlSibori._SetumeiText = "";
            this.dPnlSibori._ValText1 = "";
            this.dPnlSibori._ValText2 = "";
            this.dPnlSibori._ValText3 = "";
            this.dPnlSibori._ValText4 = "";
            this.dPnlSibori._ValText5 = "";
            this.dPnlSibori._ValText6 = "";
            this.dPnlSibori._ValText7 = "";
            this.dPnlSibori.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dPnlSibori.ContextMenuStrip = this.menuMain;
            this.dPnlSibori.Location = new System.Drawing.Point(0, 1);
            this.dPnlSibori.MinimumSize = new System.Drawing.Size(100, 28);
            this.dPnlSibori.Name = "dPnlSibori";
            this.dPnlSibori.OriginalHeight = 0;
            this.dPnlSibori.Padding = new System.Windows.Forms.Padding(1, 0, 1, 1);
            this.dPnlSibori.Size = new System.Drawing.Size(438, 289);
            this.dPnlSibori.TabIndex = 31;
            this.dPnlSibori.TabStop = true;
            this.dPnlSibori.Visible = false;
            // Footer
            this.footer.ContextMenuStrip = this.menuMain;
            this.footer.Location = new System.Drawing.Point(0, 290);
            this.footer.Name = "Footer";
            this.footer.Size = new System.Drawing.Size(437, 22);
            this.footer.TabIndex = 20;
            this.footer.Text = "tFooter1";
            // MenuFSeibanHikiate
            this.menuFSeibanHikiate.Name = "MenuFSeibanHikiate";
            this.menuFSeibanHikiate.Size = new System.Drawing.Size(180, 22);
            this.menuFSeibanHikiate.Text = AlneNix.MessageTranslator.TransMsg(46225);
            this.menuFSeibanHikiate.Click += new System.EventHandler(this.MenuFSeibanHikiate_Click);
            // PMakeSlip
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(437, 312);
            this.Controls.Add(this.footer);
            this.Controls.Add(this.dPnlSibori);
            this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Name = "PMakeSlip";
            this.Text = "PMakeSlip";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PMakeSlip_FormClosing);
            this.Load += new System.EventHandler(this.PMakeSlip_Load);
            ((System.ComponentModel.ISupportInitialize)(this.DataBinder)).EndInit();
            this.menuMain.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        /// <summary>
        /// Static Type of this form, in the same role as ItemMasterForm2.formType, which is passed
        /// to FormLib.FormCreate.
        /// </summary>
        public static Type FormType = typeof(MakeSlipForm);
    }
}
