namespace AlneNix
{
    using System;

    /// <summary>
    /// The settings object that AppStartup.Network holds and that the stores, tables and forms
    /// receive as NN, Options, Config or IdSource. Each value property reads and writes the
    /// ConfigItem of the same name in PP (the ConfigManager), through the typed getter and setter
    /// of that item, so a value is loaded once and cached in the item until ResetSetAll.
    /// </summary>
    public class AppSettings
    {
        /// <summary>
        /// The item registry. The AppStartup constructor assigns it; an instance made later takes
        /// the registry that exists by then. Read before any start has made one (a config that
        /// can't be read ends the start first), it is made here and its items give their defaults
        /// (ContStore.GetDefault) until a start assigns its own.
        /// </summary>
        public ConfigManager PP
        {
            get { if (pp == null) { AppStartup.ClientDb.GetDefault = true; pp = new ConfigManager(); } return pp; }
            set { pp = value; AppStartup.ClientDb.GetDefault = false; }
        }
        private ConfigManager pp = AppStartup.Pipeline;

        /// <summary>
        /// Set by the AppStartup constructor once the tables (and the UserID column) are found.
        /// </summary>
        public bool IsReady;

        /// <summary>
        /// Set by the AppStartup constructor when the maintenance connection has opened.
        /// </summary>
        public bool IsReadyMnge;

        /// <summary>
        /// True when this object has a property of that name, so that a control can bind to it
        /// through AppStartup.NetworkBinding.
        /// </summary>
        public bool Contains(string propertyName)
        {
            if (string.IsNullOrEmpty(propertyName))
            {
                return false;
            }
            return GetType().GetProperty(propertyName) != null;
        }

        /// <summary>
        /// Clears every cached value, so the next read loads from the store again.
        /// </summary>
        public void ResetSetAll()
        {
            PP.ResetSetAll();
            _HimokuList.Clear();
        }

        /// <summary>
        /// The version shown when the settings table is too old for this program.
        /// </summary>
        public string Version
        {
            get { return typeof(AppSettings).Assembly.GetName().Version.ToString(); }
        }

        /// <summary>
        /// The view style, as the number of an AppGlobals.TViewStyle. Reading it also sets
        /// AppGlobals.ViewStyle, which the start-up reads right after it.
        /// </summary>
        public int ViewStyle
        {
            get
            {
                int style = PP.ViewStyle.IntVal;
                AppGlobals.ViewStyle = (AppGlobals.TViewStyle)style;
                return style;
            }
            set
            {
                PP.ViewStyle.IntVal = value;
            }
        }

        /// <summary>
        /// The IME switch of the name entry fields, stored as ON/OFF.
        /// </summary>
        public System.Windows.Forms.ImeMode IMEOn
        {
            get { return PP.IMEOn.BoolVal ? System.Windows.Forms.ImeMode.On : System.Windows.Forms.ImeMode.Off; }
            set { PP.IMEOn.BoolVal = value == System.Windows.Forms.ImeMode.On; }
        }

        public TDBConnType DBTypeFuku { get { return AppGlobals.CL.StrToTDBConnType(PP.DBTypeFuku.TxtVal); } set { PP.DBTypeFuku.TxtVal = AppGlobals.CL.TDBConnTypeToStr(value); } }
        public TDBAuth DBAuthFuku { get { return AppGlobals.CL.StrToTDBAuth(PP.DBAuthFuku.TxtVal); } set { PP.DBAuthFuku.TxtVal = AppGlobals.CL.TDBAuthToStr(value); } }
        public TDBConnType DBTypeFMRP { get { return AppGlobals.CL.StrToTDBConnType(PP.DBTypeFMRP.TxtVal); } set { PP.DBTypeFMRP.TxtVal = AppGlobals.CL.TDBConnTypeToStr(value); } }
        public TDBAuth DBAuthFMRP { get { return AppGlobals.CL.StrToTDBAuth(PP.DBAuthFMRP.TxtVal); } set { PP.DBAuthFMRP.TxtVal = AppGlobals.CL.TDBAuthToStr(value); } }

        /// <summary>
        /// The right a user has on a function that no role of the user names.
        /// </summary>
        public TKengen DefaultKengen { get { return (TKengen)PP.DefaultKengen.IntVal; } set { PP.DefaultKengen.IntVal = (int)value; } }

        /// <summary>
        /// CalendarRange and PGntCrtRange hold "past, future" (days before and after today).
        /// </summary>
        public int CalendarRangePastDays { get { return RangePart(CalendarRange, 0); } }
        public int CalendarRangeFutureDays { get { return RangePart(CalendarRange, 1); } }
        public int PGntCrtRangePastDays { get { return RangePart(PGntCrtRange, 0); } }
        public int PGntCrtRangeFutureDays { get { return RangePart(PGntCrtRange, 1); } }

        private static int RangePart(string range, int index)
        {
            string[] parts = (range ?? "").Split(',');
            if (parts.Length <= index)
            {
                return 0;
            }
            return AppStartup.Ui.ConvI(parts[index].Trim());
        }

        /// <summary>
        /// Display formats for the digits that the Period settings give.
        /// </summary>
        public string FormatVol { get { return AppStartup.Ui.MakeFormat(PeriodVol); } }
        public string FormatTanka { get { return AppStartup.Ui.MakeFormat(PeriodTanka); } }
        public string FormatSiyou { get { return AppStartup.Ui.MakeFormat(PeriodSiyou); } }
        public string FormatLead { get { return AppStartup.Ui.MakeFormat(PeriodLead); } }

        /// <summary>
        /// The cost items of HimokuStr ("code:name;code:name"), built on first use. Clearing
        /// _HimokuList makes the next read build it again.
        /// </summary>
        public System.Collections.Generic.Dictionary<int, string> _HimokuList = new System.Collections.Generic.Dictionary<int, string>();

        public System.Collections.Generic.Dictionary<int, string> HimokuList
        {
            get
            {
                if (_HimokuList.Count == 0)
                {
                    foreach (string entry in (HimokuStr ?? "").Split(';'))
                    {
                        int colon = entry.IndexOf(':');
                        if (colon < 0)
                        {
                            continue;
                        }
                        int code = AppStartup.Ui.ConvI(entry.Substring(0, colon));
                        if (!_HimokuList.ContainsKey(code))
                        {
                            _HimokuList.Add(code, entry.Substring(colon + 1));
                        }
                    }
                }
                return _HimokuList;
            }
        }

        /// <summary>
        /// The choices of the shortcut-key entries: the function keys, or every key name.
        /// </summary>
        public System.Collections.Generic.List<string> KeyList12 = new System.Collections.Generic.List<string>()
        {
            "F1", "F2", "F3", "F4", "F5", "F6", "F7", "F8", "F9", "F10", "F11", "F12"
        };
        public System.Collections.Generic.List<string> KeyListAll = new System.Collections.Generic.List<string>(Enum.GetNames(typeof(System.Windows.Forms.Keys)));

        /// <summary>
        /// The shortcut keys; an empty or unknown key name gives Keys.None.
        /// </summary>
        public System.Windows.Forms.Keys KeyAll { get { return ToKeys(PP.ShortCutKey_All); } }
        public System.Windows.Forms.Keys KeyCancel { get { return ToKeys(PP.ShortCutKey_Cancel); } }
        public System.Windows.Forms.Keys KeyCopy { get { return ToKeys(PP.ShortCutKey_Copy); } }
        public System.Windows.Forms.Keys KeyGai { get { return ToKeys(PP.ShortCutKey_Gai); } }
        public System.Windows.Forms.Keys KeyHatu { get { return ToKeys(PP.ShortCutKey_Hatu); } }
        public System.Windows.Forms.Keys KeyHelp { get { return ToKeys(PP.ShortCutKey_Help); } }
        public System.Windows.Forms.Keys KeyKansei { get { return ToKeys(PP.ShortCutKey_Kansei); } }
        public System.Windows.Forms.Keys KeyKout { get { return ToKeys(PP.ShortCutKey_Kout); } }
        public System.Windows.Forms.Keys KeyKu0 { get { return ToKeys(PP.ShortCutKey_Ku0); } }
        public System.Windows.Forms.Keys KeyKu3 { get { return ToKeys(PP.ShortCutKey_Ku3); } }
        public System.Windows.Forms.Keys KeyKu9 { get { return ToKeys(PP.ShortCutKey_Ku9); } }
        public System.Windows.Forms.Keys KeyMainBtn { get { return ToKeys(PP.ShortCutKey_MainBtn); } }
        public System.Windows.Forms.Keys KeyMenu { get { return ToKeys(PP.ShortCutKey_Menu); } }
        public System.Windows.Forms.Keys KeyOya { get { return ToKeys(PP.ShortCutKey_Oya); } }
        public System.Windows.Forms.Keys KeyPost { get { return ToKeys(PP.ShortCutKey_Post); } }
        public System.Windows.Forms.Keys KeySaiHyouji { get { return ToKeys(PP.ShortCutKey_SaiHyouji); } }
        public System.Windows.Forms.Keys KeySearch { get { return ToKeys(PP.ShortCutKey_Search); } }
        public System.Windows.Forms.Keys KeyShikyu { get { return ToKeys(PP.ShortCutKey_Shikyu); } }
        public System.Windows.Forms.Keys KeyShousai { get { return ToKeys(PP.ShortCutKey_Shousai); } }
        public System.Windows.Forms.Keys KeySubBtn { get { return ToKeys(PP.ShortCutKey_SubBtn); } }
        public System.Windows.Forms.Keys KeyTekiyou { get { return ToKeys(PP.ShortCutKey_Tekiyou); } }
        public System.Windows.Forms.Keys KeyZaik { get { return ToKeys(PP.ShortCutKey_Zaik); } }

        private static System.Windows.Forms.Keys ToKeys(ConfigItem item)
        {
            System.Windows.Forms.Keys key;
            if (Enum.TryParse(item.TxtVal, true, out key))
            {
                return key;
            }
            return System.Windows.Forms.Keys.None;
        }

        private static System.Windows.Forms.ToolTip hint;

        /// <summary>
        /// Shows the text (a key name or a message) as the hint of a button or control.
        /// </summary>
        public void SetHint(object target, object text)
        {
            string s = text == null ? "" : text.ToString();
            if (target is System.Windows.Forms.ToolStripItem)
            {
                ((System.Windows.Forms.ToolStripItem)target).ToolTipText = s;
            }
            else if (target is System.Windows.Forms.Control)
            {
                if (hint == null)
                {
                    hint = new System.Windows.Forms.ToolTip();
                }
                hint.SetToolTip((System.Windows.Forms.Control)target, s);
            }
        }

        /// <summary>
        /// The same through a tool tip of the form.
        /// </summary>
        public void SetHint(System.Windows.Forms.ToolTip tip, object target, object text)
        {
            string s = text == null ? "" : text.ToString();
            if (target is System.Windows.Forms.ToolStripItem)
            {
                ((System.Windows.Forms.ToolStripItem)target).ToolTipText = s;
            }
            else if (target is System.Windows.Forms.Control)
            {
                tip.SetToolTip((System.Windows.Forms.Control)target, s);
            }
        }

        /// <summary>
        /// Stores the AND switch of the selection list for the given user or group.
        /// </summary>
        public void SetCBMySelectAndChecked(string userId, bool value)
        {
            PP.CBMySelectAndChecked.SetBoolVal(userId, value);
        }

        /// <summary>
        /// The values that the records of a table hold in one column, as column 0 of the first
        /// table of the result.
        /// </summary>
        public System.Data.DataSet getDataSetForDDListName(string tableName, string columnName)
        {
            DataRowEditor reader = new DataRowEditor();
            reader.GetSQL("select distinct " + columnName + " from " + tableName);
            System.Data.DataSet result = new System.Data.DataSet();
            result.Tables.Add(reader.Table.Copy());
            return result;
        }

        /// <summary>
        /// A value as it goes into SQL text: quoted when asked, as it is otherwise.
        /// </summary>
        public string CONVSqlIn(string value, bool quote)
        {
            return quote ? AppStartup.LedgerDb.QuoteValue(value) : value;
        }

        /// <summary>
        /// Puts every item back to its default: the cached value is dropped, so the next read takes
        /// the stored value where there is one and DefVal otherwise.
        /// </summary>
        public void SetTSetVal_to_def()
        {
            foreach (FuncGroup group in PP.SetList)
            {
                foreach (ConfigItem item in group.Items)
                {
                    item.Value = null;
                }
            }
        }

        /// <summary>
        /// The paper size of Excel printing, stored as the number of the ClosedXML size.
        /// </summary>
        public ClosedXML.Excel.XLPaperSize ExcelPrintPeperSize
        {
            get { return (ClosedXML.Excel.XLPaperSize)PP.ExcelPrintPeperSize.IntVal; }
            set { PP.ExcelPrintPeperSize.IntVal = (int)value; }
        }

        /// <summary>
        /// The table that shipment results are taken from.
        /// </summary>
        public string ReferRactName()
        {
            return AppStartup.RActTbl;
        }

        #region Values of the ConfigManager items
        public decimal AActFloatDefVal { get { return PP.AActFloatDefVal.DcmVal; } set { PP.AActFloatDefVal.DcmVal = value; } }
        public string AActNullVal { get { return PP.AActNullVal.TxtVal; } set { PP.AActNullVal.TxtVal = value; } }
        public int ASingAutoKoushin { get { return PP.ASingAutoKoushin.IntVal; } set { PP.ASingAutoKoushin.IntVal = value; } }
        public int ATrnInterval { get { return PP.ATrnInterval.IntVal; } set { PP.ATrnInterval.IntVal = value; } }
        public string AbortMsg { get { return PP.AbortMsg.TxtVal; } set { PP.AbortMsg.TxtVal = value; } }
        public string AccntFileEncode { get { return PP.AccntFileEncode.TxtVal; } set { PP.AccntFileEncode.TxtVal = value; } }
        public bool ActLimitCancelInput { get { return PP.ActLimitCancelInput.BoolVal; } set { PP.ActLimitCancelInput.BoolVal = value; } }
        public bool ActLimitChkMinus { get { return PP.ActLimitChkMinus.BoolVal; } set { PP.ActLimitChkMinus.BoolVal = value; } }
        public bool ActTrml { get { return PP.ActTrml.BoolVal; } set { PP.ActTrml.BoolVal = value; } }
        public bool AddFMRPSlip { get { return PP.AddFMRPSlip.BoolVal; } set { PP.AddFMRPSlip.BoolVal = value; } }
        public bool AddHokan { get { return PP.AddHokan.BoolVal; } set { PP.AddHokan.BoolVal = value; } }
        public bool AddHokanJPick { get { return PP.AddHokanJPick.BoolVal; } set { PP.AddHokanJPick.BoolVal = value; } }
        public bool AddSetSeisanItemSeikeiGyou { get { return PP.AddSetSeisanItemSeikeiGyou.BoolVal; } set { PP.AddSetSeisanItemSeikeiGyou.BoolVal = value; } }
        public int AddShiftPoint { get { return PP.AddShiftPoint.IntVal; } set { PP.AddShiftPoint.IntVal = value; } }
        public bool AddShiftToUserDateFld { get { return PP.AddShiftToUserDateFld.BoolVal; } set { PP.AddShiftToUserDateFld.BoolVal = value; } }
        public bool AddZaik { get { return PP.AddZaik.BoolVal; } set { PP.AddZaik.BoolVal = value; } }
        public string Address1 { get { return PP.Address1.TxtVal; } set { PP.Address1.TxtVal = value; } }
        public string Address2 { get { return PP.Address2.TxtVal; } set { PP.Address2.TxtVal = value; } }
        public bool AdjustPdateByItem { get { return PP.AdjustPdateByItem.BoolVal; } set { PP.AdjustPdateByItem.BoolVal = value; } }
        public bool AdomitOverJPick { get { return PP.AdomitOverJPick.BoolVal; } set { PP.AdomitOverJPick.BoolVal = value; } }
        public bool AdomitOverPick { get { return PP.AdomitOverPick.BoolVal; } set { PP.AdomitOverPick.BoolVal = value; } }
        public int AdrLen { get { return PP.AdrLen.IntVal; } set { PP.AdrLen.IntVal = value; } }
        public int AkaDefBun { get { return PP.AkaDefBun.IntVal; } set { PP.AkaDefBun.IntVal = value; } }
        public int AkaDefBunJ { get { return PP.AkaDefBunJ.IntVal; } set { PP.AkaDefBunJ.IntVal = value; } }
        public string AkaDefEdaRece { get { return PP.AkaDefEdaRece.TxtVal; } set { PP.AkaDefEdaRece.TxtVal = value; } }
        public int AllTourokMode { get { return PP.AllTourokMode.IntVal; } set { PP.AllTourokMode.IntVal = value; } }
        public bool AllowModToDefault { get { return PP.AllowModToDefault.BoolVal; } set { PP.AllowModToDefault.BoolVal = value; } }
        public bool AlwaysShowHikimoto { get { return PP.AlwaysShowHikimoto.BoolVal; } set { PP.AlwaysShowHikimoto.BoolVal = value; } }
        public string AttachFileCompanyName { get { return PP.AttachFileCompanyName.TxtVal; } set { PP.AttachFileCompanyName.TxtVal = value; } }
        public bool AutoAddNouba { get { return PP.AutoAddNouba.BoolVal; } set { PP.AutoAddNouba.BoolVal = value; } }
        public string AutoExecChar { get { return PP.AutoExecChar.TxtVal; } set { PP.AutoExecChar.TxtVal = value; } }
        public string AutoExecFileName { get { return PP.AutoExecFileName.TxtVal; } set { PP.AutoExecFileName.TxtVal = value; } }
        public int AutoExecInterval { get { return PP.AutoExecInterval.IntVal; } set { PP.AutoExecInterval.IntVal = value; } }
        public bool AutoInputKouteiMoto { get { return PP.AutoInputKouteiMoto.BoolVal; } set { PP.AutoInputKouteiMoto.BoolVal = value; } }
        public bool AutoLogDeleteMode { get { return PP.AutoLogDeleteMode.BoolVal; } set { PP.AutoLogDeleteMode.BoolVal = value; } }
        public bool AutoMakeFolder { get { return PP.AutoMakeFolder.BoolVal; } set { PP.AutoMakeFolder.BoolVal = value; } }
        public bool AutoNumberingOnKaikei_Kaik { get { return PP.AutoNumberingOnKaikei_Kaik.BoolVal; } set { PP.AutoNumberingOnKaikei_Kaik.BoolVal = value; } }
        public bool AutoNumberingOnKaikei_Nyuk { get { return PP.AutoNumberingOnKaikei_Nyuk.BoolVal; } set { PP.AutoNumberingOnKaikei_Nyuk.BoolVal = value; } }
        public bool AutoNumberingOnKaikei_Pay { get { return PP.AutoNumberingOnKaikei_Pay.BoolVal; } set { PP.AutoNumberingOnKaikei_Pay.BoolVal = value; } }
        public bool AutoNumberingOnKaikei_Urik { get { return PP.AutoNumberingOnKaikei_Urik.BoolVal; } set { PP.AutoNumberingOnKaikei_Urik.BoolVal = value; } }
        public bool AutoSetDate { get { return PP.AutoSetDate.BoolVal; } set { PP.AutoSetDate.BoolVal = value; } }
        public int AutoSetKounyuuGaku { get { return PP.AutoSetKounyuuGaku.IntVal; } set { PP.AutoSetKounyuuGaku.IntVal = value; } }
        public int AutoSetVMTime { get { return PP.AutoSetVMTime.IntVal; } set { PP.AutoSetVMTime.IntVal = value; } }
        public int AveLoad { get { return PP.AveLoad.IntVal; } set { PP.AveLoad.IntVal = value; } }
        public int BDefBun { get { return PP.BDefBun.IntVal; } set { PP.BDefBun.IntVal = value; } }
        public bool BIDHanei { get { return PP.BIDHanei.BoolVal; } set { PP.BIDHanei.BoolVal = value; } }
        public string BackUpMailFolder { get { return PP.BackUpMailFolder.TxtVal; } set { PP.BackUpMailFolder.TxtVal = value; } }
        public string BackUpMailFolder_Host { get { return PP.BackUpMailFolder_Host.TxtVal; } set { PP.BackUpMailFolder_Host.TxtVal = value; } }
        public string BackUpMailFolder_Trml { get { return PP.BackUpMailFolder_Trml.TxtVal; } set { PP.BackUpMailFolder_Trml.TxtVal = value; } }
        public string BaikTriggerExceptFld { get { return PP.BaikTriggerExceptFld.TxtVal; } set { PP.BaikTriggerExceptFld.TxtVal = value; } }
        public bool BaikZeroAlert { get { return PP.BaikZeroAlert.BoolVal; } set { PP.BaikZeroAlert.BoolVal = value; } }
        public int BarNumOnChart { get { return PP.BarNumOnChart.IntVal; } set { PP.BarNumOnChart.IntVal = value; } }
        public int BikouTextOut_Kaik { get { return PP.BikouTextOut_Kaik.IntVal; } set { PP.BikouTextOut_Kaik.IntVal = value; } }
        public bool BikouTextOut_Nyuk { get { return PP.BikouTextOut_Nyuk.BoolVal; } set { PP.BikouTextOut_Nyuk.BoolVal = value; } }
        public bool BikouTextOut_Pay { get { return PP.BikouTextOut_Pay.BoolVal; } set { PP.BikouTextOut_Pay.BoolVal = value; } }
        public int BikouTextOut_Urik { get { return PP.BikouTextOut_Urik.IntVal; } set { PP.BikouTextOut_Urik.IntVal = value; } }
        public bool BomMisOperationGuard { get { return PP.BomMisOperationGuard.BoolVal; } set { PP.BomMisOperationGuard.BoolVal = value; } }
        public int BumoLen { get { return PP.BumoLen.IntVal; } set { PP.BumoLen.IntVal = value; } }
        public string BunkTriggerExceptFld { get { return PP.BunkTriggerExceptFld.TxtVal; } set { PP.BunkTriggerExceptFld.TxtVal = value; } }
        public string Busho1 { get { return PP.Busho1.TxtVal; } set { PP.Busho1.TxtVal = value; } }
        public string Busho2 { get { return PP.Busho2.TxtVal; } set { PP.Busho2.TxtVal = value; } }
        public int ButtonHeight { get { return PP.ButtonHeight.IntVal; } set { PP.ButtonHeight.IntVal = value; } }
        public int ButtonWidth { get { return PP.ButtonWidth.IntVal; } set { PP.ButtonWidth.IntVal = value; } }
        public bool CBMySelectAndChecked { get { return PP.CBMySelectAndChecked.BoolVal; } set { PP.CBMySelectAndChecked.BoolVal = value; } }
        public string CSVFileEncode { get { return PP.CSVFileEncode.TxtVal; } set { PP.CSVFileEncode.TxtVal = value; } }
        public bool CalcATumiKubuHDetail { get { return PP.CalcATumiKubuHDetail.BoolVal; } set { PP.CalcATumiKubuHDetail.BoolVal = value; } }
        public bool CalcCDateFromHDate { get { return PP.CalcCDateFromHDate.BoolVal; } set { PP.CalcCDateFromHDate.BoolVal = value; } }
        public int CalcFlat { get { return PP.CalcFlat.IntVal; } set { PP.CalcFlat.IntVal = value; } }
        public bool CalcLot { get { return PP.CalcLot.BoolVal; } set { PP.CalcLot.BoolVal = value; } }
        public bool CalcNoukiFromOyaNDate { get { return PP.CalcNoukiFromOyaNDate.BoolVal; } set { PP.CalcNoukiFromOyaNDate.BoolVal = value; } }
        public bool CalcZaikSeibanToFmrp { get { return PP.CalcZaikSeibanToFmrp.BoolVal; } set { PP.CalcZaikSeibanToFmrp.BoolVal = value; } }
        public bool CalcZaikWithoutFuryo { get { return PP.CalcZaikWithoutFuryo.BoolVal; } set { PP.CalcZaikWithoutFuryo.BoolVal = value; } }
        public int CaleCnt { get { return PP.CaleCnt.IntVal; } set { PP.CaleCnt.IntVal = value; } }
        public int CalePowerCnt { get { return PP.CalePowerCnt.IntVal; } set { PP.CalePowerCnt.IntVal = value; } }
        public int CaleSentouYoyuu { get { return PP.CaleSentouYoyuu.IntVal; } set { PP.CaleSentouYoyuu.IntVal = value; } }
        public string CaleTriggerExceptFld { get { return PP.CaleTriggerExceptFld.TxtVal; } set { PP.CaleTriggerExceptFld.TxtVal = value; } }
        public string CalendarRange { get { return PP.CalendarRange.TxtVal; } set { PP.CalendarRange.TxtVal = value; } }
        public int CanAnsFMRP { get { return PP.CanAnsFMRP.IntVal; } set { PP.CanAnsFMRP.IntVal = value; } }
        public int CanAnsSeib { get { return PP.CanAnsSeib.IntVal; } set { PP.CanAnsSeib.IntVal = value; } }
        public bool CanChangeJizenLot { get { return PP.CanChangeJizenLot.BoolVal; } set { PP.CanChangeJizenLot.BoolVal = value; } }
        public bool CanChngNDateBeyondSeik { get { return PP.CanChngNDateBeyondSeik.BoolVal; } set { PP.CanChngNDateBeyondSeik.BoolVal = value; } }
        public bool CanCorrectCode { get { return PP.CanCorrectCode.BoolVal; } set { PP.CanCorrectCode.BoolVal = value; } }
        public int CanCorrectKeyJ { get { return PP.CanCorrectKeyJ.IntVal; } set { PP.CanCorrectKeyJ.IntVal = value; } }
        public bool CanCorrectKigen { get { return PP.CanCorrectKigen.BoolVal; } set { PP.CanCorrectKigen.BoolVal = value; } }
        public bool CanDelMikan { get { return PP.CanDelMikan.BoolVal; } set { PP.CanDelMikan.BoolVal = value; } }
        public bool CanDelMikanJ { get { return PP.CanDelMikanJ.BoolVal; } set { PP.CanDelMikanJ.BoolVal = value; } }
        public bool CanDelMikanSeiban { get { return PP.CanDelMikanSeiban.BoolVal; } set { PP.CanDelMikanSeiban.BoolVal = value; } }
        public bool CanDelZaikoAri { get { return PP.CanDelZaikoAri.BoolVal; } set { PP.CanDelZaikoAri.BoolVal = value; } }
        public bool CanFukusuuWCodeJika { get { return PP.CanFukusuuWCodeJika.BoolVal; } set { PP.CanFukusuuWCodeJika.BoolVal = value; } }
        public bool CanFukusuuWCodeTank { get { return PP.CanFukusuuWCodeTank.BoolVal; } set { PP.CanFukusuuWCodeTank.BoolVal = value; } }
        public bool CanGetWithOut19 { get { return PP.CanGetWithOut19.BoolVal; } set { PP.CanGetWithOut19.BoolVal = value; } }
        public bool CanHikiateLargeVol { get { return PP.CanHikiateLargeVol.BoolVal; } set { PP.CanHikiateLargeVol.BoolVal = value; } }
        public bool CanHikiateLinkSlip { get { return PP.CanHikiateLinkSlip.BoolVal; } set { PP.CanHikiateLinkSlip.BoolVal = value; } }
        public bool CanHikiateOtherCode { get { return PP.CanHikiateOtherCode.BoolVal; } set { PP.CanHikiateOtherCode.BoolVal = value; } }
        public bool CanInputCRateRAct { get { return PP.CanInputCRateRAct.BoolVal; } set { PP.CanInputCRateRAct.BoolVal = value; } }
        public bool CanInputCRateRece { get { return PP.CanInputCRateRece.BoolVal; } set { PP.CanInputCRateRece.BoolVal = value; } }
        public bool CanInputCRateSAct { get { return PP.CanInputCRateSAct.BoolVal; } set { PP.CanInputCRateSAct.BoolVal = value; } }
        public bool CanInputCRateSlip { get { return PP.CanInputCRateSlip.BoolVal; } set { PP.CanInputCRateSlip.BoolVal = value; } }
        public bool CanInputCustAtJInpt { get { return PP.CanInputCustAtJInpt.BoolVal; } set { PP.CanInputCustAtJInpt.BoolVal = value; } }
        public bool CanInputCustRAct { get { return PP.CanInputCustRAct.BoolVal; } set { PP.CanInputCustRAct.BoolVal = value; } }
        public bool CanInputNaiji { get { return PP.CanInputNaiji.BoolVal; } set { PP.CanInputNaiji.BoolVal = value; } }
        public bool CanInputNoBaik { get { return PP.CanInputNoBaik.BoolVal; } set { PP.CanInputNoBaik.BoolVal = value; } }
        public bool CanInputNoOya { get { return PP.CanInputNoOya.BoolVal; } set { PP.CanInputNoOya.BoolVal = value; } }
        public bool CanInputNoPrts { get { return PP.CanInputNoPrts.BoolVal; } set { PP.CanInputNoPrts.BoolVal = value; } }
        public bool CanInputOverSeik { get { return PP.CanInputOverSeik.BoolVal; } set { PP.CanInputOverSeik.BoolVal = value; } }
        public bool CanInputPastDate { get { return PP.CanInputPastDate.BoolVal; } set { PP.CanInputPastDate.BoolVal = value; } }
        public bool CanInputPastDateJ { get { return PP.CanInputPastDateJ.BoolVal; } set { PP.CanInputPastDateJ.BoolVal = value; } }
        public int CanInputPercentRece { get { return PP.CanInputPercentRece.IntVal; } set { PP.CanInputPercentRece.IntVal = value; } }
        public bool CanInputRireNoOyaHAct { get { return PP.CanInputRireNoOyaHAct.BoolVal; } set { PP.CanInputRireNoOyaHAct.BoolVal = value; } }
        public bool CanInputSameSeiban { get { return PP.CanInputSameSeiban.BoolVal; } set { PP.CanInputSameSeiban.BoolVal = value; } }
        public bool CanInputZaikTana { get { return PP.CanInputZaikTana.BoolVal; } set { PP.CanInputZaikTana.BoolVal = value; } }
        public bool CanKakuteiSrvcNoNaiji { get { return PP.CanKakuteiSrvcNoNaiji.BoolVal; } set { PP.CanKakuteiSrvcNoNaiji.BoolVal = value; } }
        public bool CanMakeMaster { get { return PP.CanMakeMaster.BoolVal; } set { PP.CanMakeMaster.BoolVal = value; } }
        public bool CanMakeNewSrvc { get { return PP.CanMakeNewSrvc.BoolVal; } set { PP.CanMakeNewSrvc.BoolVal = value; } }
        public bool CanMentFinishedNDate { get { return PP.CanMentFinishedNDate.BoolVal; } set { PP.CanMentFinishedNDate.BoolVal = value; } }
        public bool CanModifyKBan { get { return PP.CanModifyKBan.BoolVal; } set { PP.CanModifyKBan.BoolVal = value; } }
        public bool CanModifyKeyField { get { return PP.CanModifyKeyField.BoolVal; } set { PP.CanModifyKeyField.BoolVal = value; } }
        public bool CanModifyRirekiZaik { get { return PP.CanModifyRirekiZaik.BoolVal; } set { PP.CanModifyRirekiZaik.BoolVal = value; } }
        public bool CanModifyXCont { get { return PP.CanModifyXCont.BoolVal; } set { PP.CanModifyXCont.BoolVal = value; } }
        public bool CanModifyZOld { get { return PP.CanModifyZOld.BoolVal; } set { PP.CanModifyZOld.BoolVal = value; } }
        public bool CanNoSectMst { get { return PP.CanNoSectMst.BoolVal; } set { PP.CanNoSectMst.BoolVal = value; } }
        public bool CanNotMail2Send { get { return PP.CanNotMail2Send.BoolVal; } set { PP.CanNotMail2Send.BoolVal = value; } }
        public bool CanNotMail2SendSCM { get { return PP.CanNotMail2SendSCM.BoolVal; } set { PP.CanNotMail2SendSCM.BoolVal = value; } }
        public int CanNotPastPDate1_NDate2 { get { return PP.CanNotPastPDate1_NDate2.IntVal; } set { PP.CanNotPastPDate1_NDate2.IntVal = value; } }
        public int CanNotPastPDate1_NDate2Kout { get { return PP.CanNotPastPDate1_NDate2Kout.IntVal; } set { PP.CanNotPastPDate1_NDate2Kout.IntVal = value; } }
        public int CanNotPastPDate1_NDate2Seib { get { return PP.CanNotPastPDate1_NDate2Seib.IntVal; } set { PP.CanNotPastPDate1_NDate2Seib.IntVal = value; } }
        public bool CanNotTehaiPStatus0 { get { return PP.CanNotTehaiPStatus0.BoolVal; } set { PP.CanNotTehaiPStatus0.BoolVal = value; } }
        public bool CanOmitLotNameOnAKubuM { get { return PP.CanOmitLotNameOnAKubuM.BoolVal; } set { PP.CanOmitLotNameOnAKubuM.BoolVal = value; } }
        public bool CanOmitLotNameOnKoutei { get { return PP.CanOmitLotNameOnKoutei.BoolVal; } set { PP.CanOmitLotNameOnKoutei.BoolVal = value; } }
        public bool CanPrinKarivol0Pick { get { return PP.CanPrinKarivol0Pick.BoolVal; } set { PP.CanPrinKarivol0Pick.BoolVal = value; } }
        public bool CanPrintNoSeiban { get { return PP.CanPrintNoSeiban.BoolVal; } set { PP.CanPrintNoSeiban.BoolVal = value; } }
        public bool CanReadWriteRirekiTables { get { return PP.CanReadWriteRirekiTables.BoolVal; } set { PP.CanReadWriteRirekiTables.BoolVal = value; } }
        public bool CanRemakeHikiOnLinkSlip { get { return PP.CanRemakeHikiOnLinkSlip.BoolVal; } set { PP.CanRemakeHikiOnLinkSlip.BoolVal = value; } }
        public bool CanRemakeHikiOnSeiban24 { get { return PP.CanRemakeHikiOnSeiban24.BoolVal; } set { PP.CanRemakeHikiOnSeiban24.BoolVal = value; } }
        public bool CanRemakeHiki_ifPickSumi { get { return PP.CanRemakeHiki_ifPickSumi.BoolVal; } set { PP.CanRemakeHiki_ifPickSumi.BoolVal = value; } }
        public bool CanSagyInptFromTranWithoutPSumi { get { return PP.CanSagyInptFromTranWithoutPSumi.BoolVal; } set { PP.CanSagyInptFromTranWithoutPSumi.BoolVal = value; } }
        public bool CanSagyInptWithoutPSumi { get { return PP.CanSagyInptWithoutPSumi.BoolVal; } set { PP.CanSagyInptWithoutPSumi.BoolVal = value; } }
        public bool CanSeibTenkaiDoingGantt { get { return PP.CanSeibTenkaiDoingGantt.BoolVal; } set { PP.CanSeibTenkaiDoingGantt.BoolVal = value; } }
        public bool CanSendZeroPrice { get { return PP.CanSendZeroPrice.BoolVal; } set { PP.CanSendZeroPrice.BoolVal = value; } }
        public bool CanSetDropDownList { get { return PP.CanSetDropDownList.BoolVal; } set { PP.CanSetDropDownList.BoolVal = value; } }
        public bool CanSizaiInptFromTranWithoutPSumi { get { return PP.CanSizaiInptFromTranWithoutPSumi.BoolVal; } set { PP.CanSizaiInptFromTranWithoutPSumi.BoolVal = value; } }
        public bool CanSizaiInptWithoutPSumi { get { return PP.CanSizaiInptWithoutPSumi.BoolVal; } set { PP.CanSizaiInptWithoutPSumi.BoolVal = value; } }
        public bool CanTorikomiNaijiData { get { return PP.CanTorikomiNaijiData.BoolVal; } set { PP.CanTorikomiNaijiData.BoolVal = value; } }
        public bool CanTourokuJikaNoCode { get { return PP.CanTourokuJikaNoCode.BoolVal; } set { PP.CanTourokuJikaNoCode.BoolVal = value; } }
        public bool CanTranSeibanKaijo { get { return PP.CanTranSeibanKaijo.BoolVal; } set { PP.CanTranSeibanKaijo.BoolVal = value; } }
        public bool CancelNDateHoliday { get { return PP.CancelNDateHoliday.BoolVal; } set { PP.CancelNDateHoliday.BoolVal = value; } }
        public bool CannotInptNewDenpIfNoubaNG { get { return PP.CannotInptNewDenpIfNoubaNG.BoolVal; } set { PP.CannotInptNewDenpIfNoubaNG.BoolVal = value; } }
        public bool CannotKakuteiIfCancelDenpFound { get { return PP.CannotKakuteiIfCancelDenpFound.BoolVal; } set { PP.CannotKakuteiIfCancelDenpFound.BoolVal = value; } }
        public string ChakushuBatu { get { return PP.ChakushuBatu.TxtVal; } set { PP.ChakushuBatu.TxtVal = value; } }
        public string ChakushuMaru { get { return PP.ChakushuMaru.TxtVal; } set { PP.ChakushuMaru.TxtVal = value; } }
        public string ChakushuMaru2 { get { return PP.ChakushuMaru2.TxtVal; } set { PP.ChakushuMaru2.TxtVal = value; } }
        public string ChakushuSankaku { get { return PP.ChakushuSankaku.TxtVal; } set { PP.ChakushuSankaku.TxtVal = value; } }
        public string ChakushuSikaku { get { return PP.ChakushuSikaku.TxtVal; } set { PP.ChakushuSikaku.TxtVal = value; } }
        public bool ChakushuTorikesiAftBunNou { get { return PP.ChakushuTorikesiAftBunNou.BoolVal; } set { PP.ChakushuTorikesiAftBunNou.BoolVal = value; } }
        public string ChangeCRLF { get { return PP.ChangeCRLF.TxtVal; } set { PP.ChangeCRLF.TxtVal = value; } }
        public string ChangeColon { get { return PP.ChangeColon.TxtVal; } set { PP.ChangeColon.TxtVal = value; } }
        public string ChangeComma { get { return PP.ChangeComma.TxtVal; } set { PP.ChangeComma.TxtVal = value; } }
        public string ChangeExtensionName { get { return PP.ChangeExtensionName.TxtVal; } set { PP.ChangeExtensionName.TxtVal = value; } }
        public bool ChangeOtherSeiban { get { return PP.ChangeOtherSeiban.BoolVal; } set { PP.ChangeOtherSeiban.BoolVal = value; } }
        public bool ChangeScriptFileExt { get { return PP.ChangeScriptFileExt.BoolVal; } set { PP.ChangeScriptFileExt.BoolVal = value; } }
        public string ChangeSemicolon { get { return PP.ChangeSemicolon.TxtVal; } set { PP.ChangeSemicolon.TxtVal = value; } }
        public int CheckANDateHolidayTrml { get { return PP.CheckANDateHolidayTrml.IntVal; } set { PP.CheckANDateHolidayTrml.IntVal = value; } }
        public int CheckFukaritu { get { return PP.CheckFukaritu.IntVal; } set { PP.CheckFukaritu.IntVal = value; } }
        public bool CheckLinkSlipJitu { get { return PP.CheckLinkSlipJitu.BoolVal; } set { PP.CheckLinkSlipJitu.BoolVal = value; } }
        public bool CheckModUserFieldOfEPBM { get { return PP.CheckModUserFieldOfEPBM.BoolVal; } set { PP.CheckModUserFieldOfEPBM.BoolVal = value; } }
        public bool CheckMode { get { return PP.CheckMode.BoolVal; } set { PP.CheckMode.BoolVal = value; } }
        public bool CheckOnlySTZaik0 { get { return PP.CheckOnlySTZaik0.BoolVal; } set { PP.CheckOnlySTZaik0.BoolVal = value; } }
        public bool CheckTableVw { get { return PP.CheckTableVw.BoolVal; } set { PP.CheckTableVw.BoolVal = value; } }
        public bool ChgToBaseCurre_Kaik { get { return PP.ChgToBaseCurre_Kaik.BoolVal; } set { PP.ChgToBaseCurre_Kaik.BoolVal = value; } }
        public bool ChgToBaseCurre_Urik { get { return PP.ChgToBaseCurre_Urik.BoolVal; } set { PP.ChgToBaseCurre_Urik.BoolVal = value; } }
        public bool ChgVendorToJikaTank { get { return PP.ChgVendorToJikaTank.BoolVal; } set { PP.ChgVendorToJikaTank.BoolVal = value; } }
        public bool ChkZenZanTanaZen { get { return PP.ChkZenZanTanaZen.BoolVal; } set { PP.ChkZenZanTanaZen.BoolVal = value; } }
        public bool ChkZenkaku { get { return PP.ChkZenkaku.BoolVal; } set { PP.ChkZenkaku.BoolVal = value; } }
        public bool ChngSeibNaijiTrn { get { return PP.ChngSeibNaijiTrn.BoolVal; } set { PP.ChngSeibNaijiTrn.BoolVal = value; } }
        public string ChngTriggerExceptFld { get { return PP.ChngTriggerExceptFld.TxtVal; } set { PP.ChngTriggerExceptFld.TxtVal = value; } }
        public bool ClearEResult { get { return PP.ClearEResult.BoolVal; } set { PP.ClearEResult.BoolVal = value; } }
        public bool ClearFMRPSeikMemory { get { return PP.ClearFMRPSeikMemory.BoolVal; } set { PP.ClearFMRPSeikMemory.BoolVal = value; } }
        public bool ClearNaviPnl { get { return PP.ClearNaviPnl.BoolVal; } set { PP.ClearNaviPnl.BoolVal = value; } }
        public bool ClearedFMRPData { get { return PP.ClearedFMRPData.BoolVal; } set { PP.ClearedFMRPData.BoolVal = value; } }
        public bool ClickThroughMode { get { return PP.ClickThroughMode.BoolVal; } set { PP.ClickThroughMode.BoolVal = value; } }
        public string CodeHeadKugiri { get { return PP.CodeHeadKugiri.TxtVal; } set { PP.CodeHeadKugiri.TxtVal = value; } }
        public int CodeLen { get { return PP.CodeLen.IntVal; } set { PP.CodeLen.IntVal = value; } }
        public bool CodeStrLChgMode { get { return PP.CodeStrLChgMode.BoolVal; } set { PP.CodeStrLChgMode.BoolVal = value; } }
        public bool ColorByBunr { get { return PP.ColorByBunr.BoolVal; } set { PP.ColorByBunr.BoolVal = value; } }
        public bool ColorBySeiban { get { return PP.ColorBySeiban.BoolVal; } set { PP.ColorBySeiban.BoolVal = value; } }
        public int ColorChar { get { return PP.ColorChar.IntVal; } set { PP.ColorChar.IntVal = value; } }
        public bool ColorRequiredField { get { return PP.ColorRequiredField.BoolVal; } set { PP.ColorRequiredField.BoolVal = value; } }
        public int ColorRowCount { get { return PP.ColorRowCount.IntVal; } set { PP.ColorRowCount.IntVal = value; } }
        public int ColorStart { get { return PP.ColorStart.IntVal; } set { PP.ColorStart.IntVal = value; } }
        public int ColoringEdit { get { return PP.ColoringEdit.IntVal; } set { PP.ColoringEdit.IntVal = value; } }
        public int ColoringGrid { get { return PP.ColoringGrid.IntVal; } set { PP.ColoringGrid.IntVal = value; } }
        public int ColumnNumOnChart { get { return PP.ColumnNumOnChart.IntVal; } set { PP.ColumnNumOnChart.IntVal = value; } }
        public int CommandTimeout { get { return PP.CommandTimeout.IntVal; } set { PP.CommandTimeout.IntVal = value; } }
        public bool CommunicationByFolder { get { return PP.CommunicationByFolder.BoolVal; } set { PP.CommunicationByFolder.BoolVal = value; } }
        public int CompLen { get { return PP.CompLen.IntVal; } set { PP.CompLen.IntVal = value; } }
        public string CompanyName { get { return PP.CompanyName.TxtVal; } set { PP.CompanyName.TxtVal = value; } }
        public int ConnectionTimeout { get { return PP.ConnectionTimeout.IntVal; } set { PP.ConnectionTimeout.IntVal = value; } }
        public bool CopyDisplayValue { get { return PP.CopyDisplayValue.BoolVal; } set { PP.CopyDisplayValue.BoolVal = value; } }
        public string CorpName_Host { get { return PP.CorpName_Host.TxtVal; } set { PP.CorpName_Host.TxtVal = value; } }
        public string CorpName_Trml { get { return PP.CorpName_Trml.TxtVal; } set { PP.CorpName_Trml.TxtVal = value; } }
        public string CostEHojyoNoKubu { get { return PP.CostEHojyoNoKubu.TxtVal; } set { PP.CostEHojyoNoKubu.TxtVal = value; } }
        public string CostEJituKubu { get { return PP.CostEJituKubu.TxtVal; } set { PP.CostEJituKubu.TxtVal = value; } }
        public string CostHojyoNoKubu { get { return PP.CostHojyoNoKubu.TxtVal; } set { PP.CostHojyoNoKubu.TxtVal = value; } }
        public string CostHojyoNoKubuR { get { return PP.CostHojyoNoKubuR.TxtVal; } set { PP.CostHojyoNoKubuR.TxtVal = value; } }
        public string CostJituKubu { get { return PP.CostJituKubu.TxtVal; } set { PP.CostJituKubu.TxtVal = value; } }
        public string CostJituKubuR { get { return PP.CostJituKubuR.TxtVal; } set { PP.CostJituKubuR.TxtVal = value; } }
        public bool CostViewKoutei { get { return PP.CostViewKoutei.BoolVal; } set { PP.CostViewKoutei.BoolVal = value; } }
        public int CounterHyoujiKensuu { get { return PP.CounterHyoujiKensuu.IntVal; } set { PP.CounterHyoujiKensuu.IntVal = value; } }
        public string CurrTriggerExceptFld { get { return PP.CurrTriggerExceptFld.TxtVal; } set { PP.CurrTriggerExceptFld.TxtVal = value; } }
        public int CurreJyuc30 { get { return PP.CurreJyuc30.IntVal; } set { PP.CurreJyuc30.IntVal = value; } }
        public int CurreKaikake30 { get { return PP.CurreKaikake30.IntVal; } set { PP.CurreKaikake30.IntVal = value; } }
        public int CurreLen { get { return PP.CurreLen.IntVal; } set { PP.CurreLen.IntVal = value; } }
        public string CustTriggerExceptFld { get { return PP.CustTriggerExceptFld.TxtVal; } set { PP.CustTriggerExceptFld.TxtVal = value; } }
        public int DApproveLimit1 { get { return PP.DApproveLimit1.IntVal; } set { PP.DApproveLimit1.IntVal = value; } }
        public int DApproveLimit2 { get { return PP.DApproveLimit2.IntVal; } set { PP.DApproveLimit2.IntVal = value; } }
        public int DApproveLimit3 { get { return PP.DApproveLimit3.IntVal; } set { PP.DApproveLimit3.IntVal = value; } }
        public string DDListDesName { get { return PP.DDListDesName.TxtVal; } set { PP.DDListDesName.TxtVal = value; } }
        public string DDListGenpName { get { return PP.DDListGenpName.TxtVal; } set { PP.DDListGenpName.TxtVal = value; } }
        public string DDListKensName { get { return PP.DDListKensName.TxtVal; } set { PP.DDListKensName.TxtVal = value; } }
        public string DDListNouhName { get { return PP.DDListNouhName.TxtVal; } set { PP.DDListNouhName.TxtVal = value; } }
        public string DDListRActPrintName { get { return PP.DDListRActPrintName.TxtVal; } set { PP.DDListRActPrintName.TxtVal = value; } }
        public string DDListSActPrintName { get { return PP.DDListSActPrintName.TxtVal; } set { PP.DDListSActPrintName.TxtVal = value; } }
        public string DDListSkyuName { get { return PP.DDListSkyuName.TxtVal; } set { PP.DDListSkyuName.TxtVal = value; } }
        public string DKubuAka { get { return PP.DKubuAka.TxtVal; } set { PP.DKubuAka.TxtVal = value; } }
        public string DKubuDel { get { return PP.DKubuDel.TxtVal; } set { PP.DKubuDel.TxtVal = value; } }
        public string DKubuModi { get { return PP.DKubuModi.TxtVal; } set { PP.DKubuModi.TxtVal = value; } }
        public string DKubuNew { get { return PP.DKubuNew.TxtVal; } set { PP.DKubuNew.TxtVal = value; } }
        public bool DNoukihen { get { return PP.DNoukihen.BoolVal; } set { PP.DNoukihen.BoolVal = value; } }
        public bool DStateOuterKaku { get { return PP.DStateOuterKaku.BoolVal; } set { PP.DStateOuterKaku.BoolVal = value; } }
        public int DSyougaku { get { return PP.DSyougaku.IntVal; } set { PP.DSyougaku.IntVal = value; } }
        public bool DSyounin { get { return PP.DSyounin.BoolVal; } set { PP.DSyounin.BoolVal = value; } }
        public int DSyouninHenkou { get { return PP.DSyouninHenkou.IntVal; } set { PP.DSyouninHenkou.IntVal = value; } }
        public bool DSyouninSikyu { get { return PP.DSyouninSikyu.BoolVal; } set { PP.DSyouninSikyu.BoolVal = value; } }
        public bool DSyouninSonota { get { return PP.DSyouninSonota.BoolVal; } set { PP.DSyouninSonota.BoolVal = value; } }
        public bool DSyouninSyanai { get { return PP.DSyouninSyanai.BoolVal; } set { PP.DSyouninSyanai.BoolVal = value; } }
        public int DaitaiBtnCheck { get { return PP.DaitaiBtnCheck.IntVal; } set { PP.DaitaiBtnCheck.IntVal = value; } }
        public string DatabaseFMRP { get { return PP.DatabaseFMRP.TxtVal; } set { PP.DatabaseFMRP.TxtVal = value; } }
        public string DatabaseFuku { get { return PP.DatabaseFuku.TxtVal; } set { PP.DatabaseFuku.TxtVal = value; } }
        public string DateSeparator { get { return PP.DateSeparator.TxtVal; } set { PP.DateSeparator.TxtVal = value; } }
        public int DayNumOnView { get { return PP.DayNumOnView.IntVal; } set { PP.DayNumOnView.IntVal = value; } }
        public bool DebugMode { get { return PP.DebugMode.BoolVal; } set { PP.DebugMode.BoolVal = value; } }
        public double DefDate { get { return PP.DefDate.DblVal; } set { PP.DefDate.DblVal = value; } }
        public string DefProjBumo { get { return PP.DefProjBumo.TxtVal; } set { PP.DefProjBumo.TxtVal = value; } }
        public string DefProjHokan { get { return PP.DefProjHokan.TxtVal; } set { PP.DefProjHokan.TxtVal = value; } }
        public decimal DefProjKouki { get { return PP.DefProjKouki.DcmVal; } set { PP.DefProjKouki.DcmVal = value; } }
        public decimal DefProjLead { get { return PP.DefProjLead.DcmVal; } set { PP.DefProjLead.DcmVal = value; } }
        public string DefProjVendor { get { return PP.DefProjVendor.TxtVal; } set { PP.DefProjVendor.TxtVal = value; } }
        public string DefaultAllBumo { get { return PP.DefaultAllBumo.TxtVal; } set { PP.DefaultAllBumo.TxtVal = value; } }
        public string DefaultBumo { get { return PP.DefaultBumo.TxtVal; } set { PP.DefaultBumo.TxtVal = value; } }
        public string DefaultCurre { get { return PP.DefaultCurre.TxtVal; } set { PP.DefaultCurre.TxtVal = value; } }
        public int DefaultFormSize { get { return PP.DefaultFormSize.IntVal; } set { PP.DefaultFormSize.IntVal = value; } }
        public int DefaultItemKubu { get { return PP.DefaultItemKubu.IntVal; } set { PP.DefaultItemKubu.IntVal = value; } }
        public string DefaultNKubu { get { return PP.DefaultNKubu.TxtVal; } set { PP.DefaultNKubu.TxtVal = value; } }
        public bool DefaultProjOnly { get { return PP.DefaultProjOnly.BoolVal; } set { PP.DefaultProjOnly.BoolVal = value; } }
        public string DefaultZRev { get { return PP.DefaultZRev.TxtVal; } set { PP.DefaultZRev.TxtVal = value; } }
        public bool Del0KVol { get { return PP.Del0KVol.BoolVal; } set { PP.Del0KVol.BoolVal = value; } }
        public int DelPickByDelHiki { get { return PP.DelPickByDelHiki.IntVal; } set { PP.DelPickByDelHiki.IntVal = value; } }
        public bool DelPickByHikiKVolMinus { get { return PP.DelPickByHikiKVolMinus.BoolVal; } set { PP.DelPickByHikiKVolMinus.BoolVal = value; } }
        public bool DelSeibTrn { get { return PP.DelSeibTrn.BoolVal; } set { PP.DelSeibTrn.BoolVal = value; } }
        public bool DelZeroRecord { get { return PP.DelZeroRecord.BoolVal; } set { PP.DelZeroRecord.BoolVal = value; } }
        public bool DeleteDenpHtmp { get { return PP.DeleteDenpHtmp.BoolVal; } set { PP.DeleteDenpHtmp.BoolVal = value; } }
        public bool DeliveryNotification { get { return PP.DeliveryNotification.BoolVal; } set { PP.DeliveryNotification.BoolVal = value; } }
        public bool DeliveryNotification_Host { get { return PP.DeliveryNotification_Host.BoolVal; } set { PP.DeliveryNotification_Host.BoolVal = value; } }
        public bool DeliveryNotification_Trml { get { return PP.DeliveryNotification_Trml.BoolVal; } set { PP.DeliveryNotification_Trml.BoolVal = value; } }
        public int DenpAttachMode { get { return PP.DenpAttachMode.IntVal; } set { PP.DenpAttachMode.IntVal = value; } }
        public bool DenpNumOrderByVendor { get { return PP.DenpNumOrderByVendor.BoolVal; } set { PP.DenpNumOrderByVendor.BoolVal = value; } }
        public bool DevelopMode { get { return PP.DevelopMode.BoolVal; } set { PP.DevelopMode.BoolVal = value; } }
        public bool DispByKanzanJ { get { return PP.DispByKanzanJ.BoolVal; } set { PP.DispByKanzanJ.BoolVal = value; } }
        public bool DispCode { get { return PP.DispCode.BoolVal; } set { PP.DispCode.BoolVal = value; } }
        public bool DispDateSL { get { return PP.DispDateSL.BoolVal; } set { PP.DispDateSL.BoolVal = value; } }
        public bool DispDateShift { get { return PP.DispDateShift.BoolVal; } set { PP.DispDateShift.BoolVal = value; } }
        public bool DispDateText { get { return PP.DispDateText.BoolVal; } set { PP.DispDateText.BoolVal = value; } }
        public bool DispNoOptField { get { return PP.DispNoOptField.BoolVal; } set { PP.DispNoOptField.BoolVal = value; } }
        public bool DispNoZan { get { return PP.DispNoZan.BoolVal; } set { PP.DispNoZan.BoolVal = value; } }
        public bool DispUserName { get { return PP.DispUserName.BoolVal; } set { PP.DispUserName.BoolVal = value; } }
        public string DiviTriggerExceptFld { get { return PP.DiviTriggerExceptFld.TxtVal; } set { PP.DiviTriggerExceptFld.TxtVal = value; } }
        public bool DoAllZeroCheck { get { return PP.DoAllZeroCheck.BoolVal; } set { PP.DoAllZeroCheck.BoolVal = value; } }
        public bool DoCalcStock { get { return PP.DoCalcStock.BoolVal; } set { PP.DoCalcStock.BoolVal = value; } }
        public bool DoChangeExtension { get { return PP.DoChangeExtension.BoolVal; } set { PP.DoChangeExtension.BoolVal = value; } }
        public bool DoCheckHikiSiyou { get { return PP.DoCheckHikiSiyou.BoolVal; } set { PP.DoCheckHikiSiyou.BoolVal = value; } }
        public bool DoChouseiPrintWidth { get { return PP.DoChouseiPrintWidth.BoolVal; } set { PP.DoChouseiPrintWidth.BoolVal = value; } }
        public bool DoChouseiPrintWidthBGant { get { return PP.DoChouseiPrintWidthBGant.BoolVal; } set { PP.DoChouseiPrintWidthBGant.BoolVal = value; } }
        public bool DoCommitIkkatu { get { return PP.DoCommitIkkatu.BoolVal; } set { PP.DoCommitIkkatu.BoolVal = value; } }
        public bool DoCommitNaiji { get { return PP.DoCommitNaiji.BoolVal; } set { PP.DoCommitNaiji.BoolVal = value; } }
        public bool DoCommitTana { get { return PP.DoCommitTana.BoolVal; } set { PP.DoCommitTana.BoolVal = value; } }
        public bool DoCustRenzokuJExpt { get { return PP.DoCustRenzokuJExpt.BoolVal; } set { PP.DoCustRenzokuJExpt.BoolVal = value; } }
        public bool DoDenpMakeCheck { get { return PP.DoDenpMakeCheck.BoolVal; } set { PP.DoDenpMakeCheck.BoolVal = value; } }
        public bool DoDivideIntoLotSize { get { return PP.DoDivideIntoLotSize.BoolVal; } set { PP.DoDivideIntoLotSize.BoolVal = value; } }
        public bool DoExists { get { return PP.DoExists.BoolVal; } set { PP.DoExists.BoolVal = value; } }
        public bool DoExistsJ { get { return PP.DoExistsJ.BoolVal; } set { PP.DoExistsJ.BoolVal = value; } }
        public bool DoFlat { get { return PP.DoFlat.BoolVal; } set { PP.DoFlat.BoolVal = value; } }
        public bool DoFlatBackWard { get { return PP.DoFlatBackWard.BoolVal; } set { PP.DoFlatBackWard.BoolVal = value; } }
        public bool DoFlatByLotSize { get { return PP.DoFlatByLotSize.BoolVal; } set { PP.DoFlatByLotSize.BoolVal = value; } }
        public bool DoFlatPar { get { return PP.DoFlatPar.BoolVal; } set { PP.DoFlatPar.BoolVal = value; } }
        public bool DoHikiCheck { get { return PP.DoHikiCheck.BoolVal; } set { PP.DoHikiCheck.BoolVal = value; } }
        public bool DoHikiOnlyifNecessary { get { return PP.DoHikiOnlyifNecessary.BoolVal; } set { PP.DoHikiOnlyifNecessary.BoolVal = value; } }
        public bool DoJituMsgJMinZaik { get { return PP.DoJituMsgJMinZaik.BoolVal; } set { PP.DoJituMsgJMinZaik.BoolVal = value; } }
        public bool DoJituMsgMinZaik { get { return PP.DoJituMsgMinZaik.BoolVal; } set { PP.DoJituMsgMinZaik.BoolVal = value; } }
        public bool DoJituMsgZaikM { get { return PP.DoJituMsgZaikM.BoolVal; } set { PP.DoJituMsgZaikM.BoolVal = value; } }
        public bool DoJizenHikiateAll { get { return PP.DoJizenHikiateAll.BoolVal; } set { PP.DoJizenHikiateAll.BoolVal = value; } }
        public bool DoKakuninBeforeSend { get { return PP.DoKakuninBeforeSend.BoolVal; } set { PP.DoKakuninBeforeSend.BoolVal = value; } }
        public bool DoKakuninBeforeSendSCM { get { return PP.DoKakuninBeforeSendSCM.BoolVal; } set { PP.DoKakuninBeforeSendSCM.BoolVal = value; } }
        public bool DoKanzan { get { return PP.DoKanzan.BoolVal; } set { PP.DoKanzan.BoolVal = value; } }
        public bool DoKarisuuNorma0 { get { return PP.DoKarisuuNorma0.BoolVal; } set { PP.DoKarisuuNorma0.BoolVal = value; } }
        public bool DoKensZaikMsg { get { return PP.DoKensZaikMsg.BoolVal; } set { PP.DoKensZaikMsg.BoolVal = value; } }
        public bool DoKigenFixedOnModi { get { return PP.DoKigenFixedOnModi.BoolVal; } set { PP.DoKigenFixedOnModi.BoolVal = value; } }
        public int DoLogWriteBaik { get { return PP.DoLogWriteBaik.IntVal; } set { PP.DoLogWriteBaik.IntVal = value; } }
        public int DoLogWriteBunk { get { return PP.DoLogWriteBunk.IntVal; } set { PP.DoLogWriteBunk.IntVal = value; } }
        public int DoLogWriteCale { get { return PP.DoLogWriteCale.IntVal; } set { PP.DoLogWriteCale.IntVal = value; } }
        public int DoLogWriteChng { get { return PP.DoLogWriteChng.IntVal; } set { PP.DoLogWriteChng.IntVal = value; } }
        public int DoLogWriteCurr { get { return PP.DoLogWriteCurr.IntVal; } set { PP.DoLogWriteCurr.IntVal = value; } }
        public int DoLogWriteCust { get { return PP.DoLogWriteCust.IntVal; } set { PP.DoLogWriteCust.IntVal = value; } }
        public int DoLogWriteDivi { get { return PP.DoLogWriteDivi.IntVal; } set { PP.DoLogWriteDivi.IntVal = value; } }
        public int DoLogWriteHAct { get { return PP.DoLogWriteHAct.IntVal; } set { PP.DoLogWriteHAct.IntVal = value; } }
        public int DoLogWriteHead { get { return PP.DoLogWriteHead.IntVal; } set { PP.DoLogWriteHead.IntVal = value; } }
        public int DoLogWriteHiki { get { return PP.DoLogWriteHiki.IntVal; } set { PP.DoLogWriteHiki.IntVal = value; } }
        public int DoLogWriteItem { get { return PP.DoLogWriteItem.IntVal; } set { PP.DoLogWriteItem.IntVal = value; } }
        public int DoLogWriteJika { get { return PP.DoLogWriteJika.IntVal; } set { PP.DoLogWriteJika.IntVal = value; } }
        public int DoLogWriteKout { get { return PP.DoLogWriteKout.IntVal; } set { PP.DoLogWriteKout.IntVal = value; } }
        public int DoLogWriteNyuk { get { return PP.DoLogWriteNyuk.IntVal; } set { PP.DoLogWriteNyuk.IntVal = value; } }
        public int DoLogWritePAct { get { return PP.DoLogWritePAct.IntVal; } set { PP.DoLogWritePAct.IntVal = value; } }
        public int DoLogWritePaya { get { return PP.DoLogWritePaya.IntVal; } set { PP.DoLogWritePaya.IntVal = value; } }
        public int DoLogWritePrts { get { return PP.DoLogWritePrts.IntVal; } set { PP.DoLogWritePrts.IntVal = value; } }
        public int DoLogWriteRAct { get { return PP.DoLogWriteRAct.IntVal; } set { PP.DoLogWriteRAct.IntVal = value; } }
        public int DoLogWriteRece { get { return PP.DoLogWriteRece.IntVal; } set { PP.DoLogWriteRece.IntVal = value; } }
        public int DoLogWriteSAct { get { return PP.DoLogWriteSAct.IntVal; } set { PP.DoLogWriteSAct.IntVal = value; } }
        public int DoLogWriteSect { get { return PP.DoLogWriteSect.IntVal; } set { PP.DoLogWriteSect.IntVal = value; } }
        public int DoLogWriteSkyu { get { return PP.DoLogWriteSkyu.IntVal; } set { PP.DoLogWriteSkyu.IntVal = value; } }
        public int DoLogWriteSlip { get { return PP.DoLogWriteSlip.IntVal; } set { PP.DoLogWriteSlip.IntVal = value; } }
        public int DoLogWriteTank { get { return PP.DoLogWriteTank.IntVal; } set { PP.DoLogWriteTank.IntVal = value; } }
        public int DoLogWriteTeik { get { return PP.DoLogWriteTeik.IntVal; } set { PP.DoLogWriteTeik.IntVal = value; } }
        public int DoLogWriteWMan { get { return PP.DoLogWriteWMan.IntVal; } set { PP.DoLogWriteWMan.IntVal = value; } }
        public int DoLogWriteWork { get { return PP.DoLogWriteWork.IntVal; } set { PP.DoLogWriteWork.IntVal = value; } }
        public int DoLogWriteZaik { get { return PP.DoLogWriteZaik.IntVal; } set { PP.DoLogWriteZaik.IntVal = value; } }
        public bool DoMasterRenkei { get { return PP.DoMasterRenkei.BoolVal; } set { PP.DoMasterRenkei.BoolVal = value; } }
        public bool DoMaxLPrn { get { return PP.DoMaxLPrn.BoolVal; } set { PP.DoMaxLPrn.BoolVal = value; } }
        public bool DoMsgForReTakeBaik { get { return PP.DoMsgForReTakeBaik.BoolVal; } set { PP.DoMsgForReTakeBaik.BoolVal = value; } }
        public bool DoMsgForReTakeTank { get { return PP.DoMsgForReTakeTank.BoolVal; } set { PP.DoMsgForReTakeTank.BoolVal = value; } }
        public bool DoMsgMaxDataCount { get { return PP.DoMsgMaxDataCount.BoolVal; } set { PP.DoMsgMaxDataCount.BoolVal = value; } }
        public bool DoNNBHenkan { get { return PP.DoNNBHenkan.BoolVal; } set { PP.DoNNBHenkan.BoolVal = value; } }
        public bool DoNoubaCheck { get { return PP.DoNoubaCheck.BoolVal; } set { PP.DoNoubaCheck.BoolVal = value; } }
        public int DoOyakSetSeiban { get { return PP.DoOyakSetSeiban.IntVal; } set { PP.DoOyakSetSeiban.IntVal = value; } }
        public bool DoPActHikaiteOrderBySActFDate { get { return PP.DoPActHikaiteOrderBySActFDate.BoolVal; } set { PP.DoPActHikaiteOrderBySActFDate.BoolVal = value; } }
        public bool DoPickMsgMinusZaik { get { return PP.DoPickMsgMinusZaik.BoolVal; } set { PP.DoPickMsgMinusZaik.BoolVal = value; } }
        public bool DoPriceWhenZero { get { return PP.DoPriceWhenZero.BoolVal; } set { PP.DoPriceWhenZero.BoolVal = value; } }
        public bool DoQuote { get { return PP.DoQuote.BoolVal; } set { PP.DoQuote.BoolVal = value; } }
        public bool DoReCalePrice { get { return PP.DoReCalePrice.BoolVal; } set { PP.DoReCalePrice.BoolVal = value; } }
        public bool DoReflectToTankMMitu { get { return PP.DoReflectToTankMMitu.BoolVal; } set { PP.DoReflectToTankMMitu.BoolVal = value; } }
        public bool DoReflectToTankMSCM { get { return PP.DoReflectToTankMSCM.BoolVal; } set { PP.DoReflectToTankMSCM.BoolVal = value; } }
        public bool DoRemakeHikiKoSeiban1 { get { return PP.DoRemakeHikiKoSeiban1.BoolVal; } set { PP.DoRemakeHikiKoSeiban1.BoolVal = value; } }
        public bool DoRendouRStatus { get { return PP.DoRendouRStatus.BoolVal; } set { PP.DoRendouRStatus.BoolVal = value; } }
        public bool DoRireki { get { return PP.DoRireki.BoolVal; } set { PP.DoRireki.BoolVal = value; } }
        public bool DoRirekiJ { get { return PP.DoRirekiJ.BoolVal; } set { PP.DoRirekiJ.BoolVal = value; } }
        public bool DoSaiLotMatome { get { return PP.DoSaiLotMatome.BoolVal; } set { PP.DoSaiLotMatome.BoolVal = value; } }
        public bool DoSearchOya { get { return PP.DoSearchOya.BoolVal; } set { PP.DoSearchOya.BoolVal = value; } }
        public bool DoSeibHikiateOrderbyNDateAsc { get { return PP.DoSeibHikiateOrderbyNDateAsc.BoolVal; } set { PP.DoSeibHikiateOrderbyNDateAsc.BoolVal = value; } }
        public bool DoSeibanTenkai { get { return PP.DoSeibanTenkai.BoolVal; } set { PP.DoSeibanTenkai.BoolVal = value; } }
        public bool DoSeikDenpMake { get { return PP.DoSeikDenpMake.BoolVal; } set { PP.DoSeikDenpMake.BoolVal = value; } }
        public bool DoSetKikanMatome { get { return PP.DoSetKikanMatome.BoolVal; } set { PP.DoSetKikanMatome.BoolVal = value; } }
        public bool DoSetSeisan { get { return PP.DoSetSeisan.BoolVal; } set { PP.DoSetSeisan.BoolVal = value; } }
        public bool DoSetSeisanLotMatome { get { return PP.DoSetSeisanLotMatome.BoolVal; } set { PP.DoSetSeisanLotMatome.BoolVal = value; } }
        public bool DoSikyuuAtumi0 { get { return PP.DoSikyuuAtumi0.BoolVal; } set { PP.DoSikyuuAtumi0.BoolVal = value; } }
        public bool DoTJituCheck { get { return PP.DoTJituCheck.BoolVal; } set { PP.DoTJituCheck.BoolVal = value; } }
        public bool DoTJituCheckJ { get { return PP.DoTJituCheckJ.BoolVal; } set { PP.DoTJituCheckJ.BoolVal = value; } }
        public bool DoUpdateCheck { get { return PP.DoUpdateCheck.BoolVal; } set { PP.DoUpdateCheck.BoolVal = value; } }
        public bool DoZaikChouseiPrinted { get { return PP.DoZaikChouseiPrinted.BoolVal; } set { PP.DoZaikChouseiPrinted.BoolVal = value; } }
        public bool DoZenzanHanei { get { return PP.DoZenzanHanei.BoolVal; } set { PP.DoZenzanHanei.BoolVal = value; } }
        public bool DoingStopMode { get { return PP.DoingStopMode.BoolVal; } set { PP.DoingStopMode.BoolVal = value; } }
        public bool DordaVoClose { get { return PP.DordaVoClose.BoolVal; } set { PP.DordaVoClose.BoolVal = value; } }
        public string DordaVoWroteTekiyoMark_Kaik { get { return PP.DordaVoWroteTekiyoMark_Kaik.TxtVal; } set { PP.DordaVoWroteTekiyoMark_Kaik.TxtVal = value; } }
        public string DordaVoWroteTekiyoMark_Nyuk { get { return PP.DordaVoWroteTekiyoMark_Nyuk.TxtVal; } set { PP.DordaVoWroteTekiyoMark_Nyuk.TxtVal = value; } }
        public string DordaVoWroteTekiyoMark_Pay { get { return PP.DordaVoWroteTekiyoMark_Pay.TxtVal; } set { PP.DordaVoWroteTekiyoMark_Pay.TxtVal = value; } }
        public string DordaVoWroteTekiyoMark_Urik { get { return PP.DordaVoWroteTekiyoMark_Urik.TxtVal; } set { PP.DordaVoWroteTekiyoMark_Urik.TxtVal = value; } }
        public bool DownBtnAll { get { return PP.DownBtnAll.BoolVal; } set { PP.DownBtnAll.BoolVal = value; } }
        public bool EasyMRP { get { return PP.EasyMRP.BoolVal; } set { PP.EasyMRP.BoolVal = value; } }
        public int EditBxLeft { get { return PP.EditBxLeft.IntVal; } set { PP.EditBxLeft.IntVal = value; } }
        public int EditHeight { get { return PP.EditHeight.IntVal; } set { PP.EditHeight.IntVal = value; } }
        public int EditSearchWidth { get { return PP.EditSearchWidth.IntVal; } set { PP.EditSearchWidth.IntVal = value; } }
        public int EditWidth { get { return PP.EditWidth.IntVal; } set { PP.EditWidth.IntVal = value; } }
        public int EditorFontNum { get { return PP.EditorFontNum.IntVal; } set { PP.EditorFontNum.IntVal = value; } }
        public int ErrDousaInAutoTask { get { return PP.ErrDousaInAutoTask.IntVal; } set { PP.ErrDousaInAutoTask.IntVal = value; } }
        public bool ErrExitOnPool { get { return PP.ErrExitOnPool.BoolVal; } set { PP.ErrExitOnPool.BoolVal = value; } }
        public int ErrHappened { get { return PP.ErrHappened.IntVal; } set { PP.ErrHappened.IntVal = value; } }
        public string ExcelDesignName { get { return PP.ExcelDesignName.TxtVal; } set { PP.ExcelDesignName.TxtVal = value; } }
        public string ExcelDesignNameForm { get { return PP.ExcelDesignNameForm.TxtVal; } set { PP.ExcelDesignNameForm.TxtVal = value; } }
        public bool ExcelDesignNameHais { get { return PP.ExcelDesignNameHais.BoolVal; } set { PP.ExcelDesignNameHais.BoolVal = value; } }
        public bool ExcelDesignNameMitu { get { return PP.ExcelDesignNameMitu.BoolVal; } set { PP.ExcelDesignNameMitu.BoolVal = value; } }
        public bool ExcelDesignNamePick { get { return PP.ExcelDesignNamePick.BoolVal; } set { PP.ExcelDesignNamePick.BoolVal = value; } }
        public bool ExcelDesignNameRact { get { return PP.ExcelDesignNameRact.BoolVal; } set { PP.ExcelDesignNameRact.BoolVal = value; } }
        public bool ExcelDesignNameRece { get { return PP.ExcelDesignNameRece.BoolVal; } set { PP.ExcelDesignNameRece.BoolVal = value; } }
        public bool ExcelDesignNameSact { get { return PP.ExcelDesignNameSact.BoolVal; } set { PP.ExcelDesignNameSact.BoolVal = value; } }
        public bool ExcelDesignNameSrvc { get { return PP.ExcelDesignNameSrvc.BoolVal; } set { PP.ExcelDesignNameSrvc.BoolVal = value; } }
        public string ExcelPathForPrint { get { return PP.ExcelPathForPrint.TxtVal; } set { PP.ExcelPathForPrint.TxtVal = value; } }
        public int ExcelPrintAuto { get { return PP.ExcelPrintAuto.IntVal; } set { PP.ExcelPrintAuto.IntVal = value; } }
        public string ExcelPrintDesignDirectory { get { return PP.ExcelPrintDesignDirectory.TxtVal; } set { PP.ExcelPrintDesignDirectory.TxtVal = value; } }
        public int ExcelPrintDirection { get { return PP.ExcelPrintDirection.IntVal; } set { PP.ExcelPrintDirection.IntVal = value; } }
        public string ExcelPrintDirectory { get { return PP.ExcelPrintDirectory.TxtVal; } set { PP.ExcelPrintDirectory.TxtVal = value; } }
        public string ExcelPrintFileNameDenp { get { return PP.ExcelPrintFileNameDenp.TxtVal; } set { PP.ExcelPrintFileNameDenp.TxtVal = value; } }
        public string ExcelPrintFileNameGenpJ { get { return PP.ExcelPrintFileNameGenpJ.TxtVal; } set { PP.ExcelPrintFileNameGenpJ.TxtVal = value; } }
        public string ExcelPrintFileNameGenpP { get { return PP.ExcelPrintFileNameGenpP.TxtVal; } set { PP.ExcelPrintFileNameGenpP.TxtVal = value; } }
        public string ExcelPrintFileNameGenpS { get { return PP.ExcelPrintFileNameGenpS.TxtVal; } set { PP.ExcelPrintFileNameGenpS.TxtVal = value; } }
        public string ExcelPrintFileNameHAct { get { return PP.ExcelPrintFileNameHAct.TxtVal; } set { PP.ExcelPrintFileNameHAct.TxtVal = value; } }
        public string ExcelPrintFileNameHais { get { return PP.ExcelPrintFileNameHais.TxtVal; } set { PP.ExcelPrintFileNameHais.TxtVal = value; } }
        public string ExcelPrintFileNameHiki { get { return PP.ExcelPrintFileNameHiki.TxtVal; } set { PP.ExcelPrintFileNameHiki.TxtVal = value; } }
        public string ExcelPrintFileNameIrai { get { return PP.ExcelPrintFileNameIrai.TxtVal; } set { PP.ExcelPrintFileNameIrai.TxtVal = value; } }
        public string ExcelPrintFileNameJituR { get { return PP.ExcelPrintFileNameJituR.TxtVal; } set { PP.ExcelPrintFileNameJituR.TxtVal = value; } }
        public string ExcelPrintFileNameJituS { get { return PP.ExcelPrintFileNameJituS.TxtVal; } set { PP.ExcelPrintFileNameJituS.TxtVal = value; } }
        public string ExcelPrintFileNameLnkA { get { return PP.ExcelPrintFileNameLnkA.TxtVal; } set { PP.ExcelPrintFileNameLnkA.TxtVal = value; } }
        public string ExcelPrintFileNameLoad { get { return PP.ExcelPrintFileNameLoad.TxtVal; } set { PP.ExcelPrintFileNameLoad.TxtVal = value; } }
        public string ExcelPrintFileNameMitu { get { return PP.ExcelPrintFileNameMitu.TxtVal; } set { PP.ExcelPrintFileNameMitu.TxtVal = value; } }
        public string ExcelPrintFileNamePList { get { return PP.ExcelPrintFileNamePList.TxtVal; } set { PP.ExcelPrintFileNamePList.TxtVal = value; } }
        public string ExcelPrintFileNamePick { get { return PP.ExcelPrintFileNamePick.TxtVal; } set { PP.ExcelPrintFileNamePick.TxtVal = value; } }
        public string ExcelPrintFileNameRact { get { return PP.ExcelPrintFileNameRact.TxtVal; } set { PP.ExcelPrintFileNameRact.TxtVal = value; } }
        public string ExcelPrintFileNameRece { get { return PP.ExcelPrintFileNameRece.TxtVal; } set { PP.ExcelPrintFileNameRece.TxtVal = value; } }
        public string ExcelPrintFileNameRoute { get { return PP.ExcelPrintFileNameRoute.TxtVal; } set { PP.ExcelPrintFileNameRoute.TxtVal = value; } }
        public string ExcelPrintFileNameSkyu { get { return PP.ExcelPrintFileNameSkyu.TxtVal; } set { PP.ExcelPrintFileNameSkyu.TxtVal = value; } }
        public string ExcelPrintFileNameSrvc { get { return PP.ExcelPrintFileNameSrvc.TxtVal; } set { PP.ExcelPrintFileNameSrvc.TxtVal = value; } }
        public string ExcelPrintMargin { get { return PP.ExcelPrintMargin.TxtVal; } set { PP.ExcelPrintMargin.TxtVal = value; } }
        public int ExcelPrintScaling { get { return PP.ExcelPrintScaling.IntVal; } set { PP.ExcelPrintScaling.IntVal = value; } }
        public string ExceptionalChar { get { return PP.ExceptionalChar.TxtVal; } set { PP.ExceptionalChar.TxtVal = value; } }
        public bool ExpandHikiateTrVwOnPnlShow { get { return PP.ExpandHikiateTrVwOnPnlShow.BoolVal; } set { PP.ExpandHikiateTrVwOnPnlShow.BoolVal = value; } }
        public decimal FMRPDate { get { return PP.FMRPDate.DcmVal; } set { PP.FMRPDate.DcmVal = value; } }
        public bool FSeibanHikiateMakeSlip { get { return PP.FSeibanHikiateMakeSlip.BoolVal; } set { PP.FSeibanHikiateMakeSlip.BoolVal = value; } }
        public string FaxNumber { get { return PP.FaxNumber.TxtVal; } set { PP.FaxNumber.TxtVal = value; } }
        public bool FixEditDB { get { return PP.FixEditDB.BoolVal; } set { PP.FixEditDB.BoolVal = value; } }
        public bool FixFusokuPlan { get { return PP.FixFusokuPlan.BoolVal; } set { PP.FixFusokuPlan.BoolVal = value; } }
        public string FixKigen { get { return PP.FixKigen.TxtVal; } set { PP.FixKigen.TxtVal = value; } }
        public int FixLevel { get { return PP.FixLevel.IntVal; } set { PP.FixLevel.IntVal = value; } }
        public bool FixNewData { get { return PP.FixNewData.BoolVal; } set { PP.FixNewData.BoolVal = value; } }
        public int FlatBackWard { get { return PP.FlatBackWard.IntVal; } set { PP.FlatBackWard.IntVal = value; } }
        public bool FlatMaedume { get { return PP.FlatMaedume.BoolVal; } set { PP.FlatMaedume.BoolVal = value; } }
        public bool FlatMaedumeAll { get { return PP.FlatMaedumeAll.BoolVal; } set { PP.FlatMaedumeAll.BoolVal = value; } }
        public string FontNameData { get { return PP.FontNameData.TxtVal; } set { PP.FontNameData.TxtVal = value; } }
        public string FontNameSys { get { return PP.FontNameSys.TxtVal; } set { PP.FontNameSys.TxtVal = value; } }
        public double FontSizeData { get { return PP.FontSizeData.DblVal; } set { PP.FontSizeData.DblVal = value; } }
        public int FontSizeOfKaFuka { get { return PP.FontSizeOfKaFuka.IntVal; } set { PP.FontSizeOfKaFuka.IntVal = value; } }
        public double FontSizeSys { get { return PP.FontSizeSys.DblVal; } set { PP.FontSizeSys.DblVal = value; } }
        public bool FromProjJikaCheckForTourokuSlip { get { return PP.FromProjJikaCheckForTourokuSlip.BoolVal; } set { PP.FromProjJikaCheckForTourokuSlip.BoolVal = value; } }
        public bool FromProjTankaCheckForTourokuSlip { get { return PP.FromProjTankaCheckForTourokuSlip.BoolVal; } set { PP.FromProjTankaCheckForTourokuSlip.BoolVal = value; } }
        public int FubanMethodSonataJ { get { return PP.FubanMethodSonataJ.IntVal; } set { PP.FubanMethodSonataJ.IntVal = value; } }
        public bool FuryouShowHikimoto { get { return PP.FuryouShowHikimoto.BoolVal; } set { PP.FuryouShowHikimoto.BoolVal = value; } }
        public int G45 { get { return PP.G45.IntVal; } set { PP.G45.IntVal = value; } }
        public bool GetCRateForRAct { get { return PP.GetCRateForRAct.BoolVal; } set { PP.GetCRateForRAct.BoolVal = value; } }
        public bool GetCRateForSAct { get { return PP.GetCRateForSAct.BoolVal; } set { PP.GetCRateForSAct.BoolVal = value; } }
        public bool GetOptByChar { get { return PP.GetOptByChar.BoolVal; } set { PP.GetOptByChar.BoolVal = value; } }
        public string GnkLTitle { get { return PP.GnkLTitle.TxtVal; } set { PP.GnkLTitle.TxtVal = value; } }
        public decimal Gosa { get { return PP.Gosa.DcmVal; } set { PP.Gosa.DcmVal = value; } }
        public string HActTriggerExceptFld { get { return PP.HActTriggerExceptFld.TxtVal; } set { PP.HActTriggerExceptFld.TxtVal = value; } }
        public string HaisAKubu2 { get { return PP.HaisAKubu2.TxtVal; } set { PP.HaisAKubu2.TxtVal = value; } }
        public int HaisoSakuseiKikan { get { return PP.HaisoSakuseiKikan.IntVal; } set { PP.HaisoSakuseiKikan.IntVal = value; } }
        public int HaisoStartDays { get { return PP.HaisoStartDays.IntVal; } set { PP.HaisoStartDays.IntVal = value; } }
        public string HeadOrderCons { get { return PP.HeadOrderCons.TxtVal; } set { PP.HeadOrderCons.TxtVal = value; } }
        public string HeadOrderDelv { get { return PP.HeadOrderDelv.TxtVal; } set { PP.HeadOrderDelv.TxtVal = value; } }
        public string HeadOrderGaic { get { return PP.HeadOrderGaic.TxtVal; } set { PP.HeadOrderGaic.TxtVal = value; } }
        public string HeadOrderHaiso { get { return PP.HeadOrderHaiso.TxtVal; } set { PP.HeadOrderHaiso.TxtVal = value; } }
        public string HeadOrderHsFc { get { return PP.HeadOrderHsFc.TxtVal; } set { PP.HeadOrderHsFc.TxtVal = value; } }
        public string HeadOrderIdou { get { return PP.HeadOrderIdou.TxtVal; } set { PP.HeadOrderIdou.TxtVal = value; } }
        public string HeadOrderNewSrvc { get { return PP.HeadOrderNewSrvc.TxtVal; } set { PP.HeadOrderNewSrvc.TxtVal = value; } }
        public string HeadOrderNyuk { get { return PP.HeadOrderNyuk.TxtVal; } set { PP.HeadOrderNyuk.TxtVal = value; } }
        public string HeadOrderPay { get { return PP.HeadOrderPay.TxtVal; } set { PP.HeadOrderPay.TxtVal = value; } }
        public string HeadOrderPick { get { return PP.HeadOrderPick.TxtVal; } set { PP.HeadOrderPick.TxtVal = value; } }
        public string HeadOrderRece { get { return PP.HeadOrderRece.TxtVal; } set { PP.HeadOrderRece.TxtVal = value; } }
        public string HeadOrderSPick { get { return PP.HeadOrderSPick.TxtVal; } set { PP.HeadOrderSPick.TxtVal = value; } }
        public string HeadOrderSeiban { get { return PP.HeadOrderSeiban.TxtVal; } set { PP.HeadOrderSeiban.TxtVal = value; } }
        public string HeadOrderSeibanAuto { get { return PP.HeadOrderSeibanAuto.TxtVal; } set { PP.HeadOrderSeibanAuto.TxtVal = value; } }
        public string HeadOrderSky { get { return PP.HeadOrderSky.TxtVal; } set { PP.HeadOrderSky.TxtVal = value; } }
        public string HeadOrderSlip { get { return PP.HeadOrderSlip.TxtVal; } set { PP.HeadOrderSlip.TxtVal = value; } }
        public string HeadOrderSonota { get { return PP.HeadOrderSonota.TxtVal; } set { PP.HeadOrderSonota.TxtVal = value; } }
        public string HeadOrderSonotaH { get { return PP.HeadOrderSonotaH.TxtVal; } set { PP.HeadOrderSonotaH.TxtVal = value; } }
        public string HeadOrderSonotaJ { get { return PP.HeadOrderSonotaJ.TxtVal; } set { PP.HeadOrderSonotaJ.TxtVal = value; } }
        public string HeadOrderSrvc { get { return PP.HeadOrderSrvc.TxtVal; } set { PP.HeadOrderSrvc.TxtVal = value; } }
        public string HeadOrderTuika { get { return PP.HeadOrderTuika.TxtVal; } set { PP.HeadOrderTuika.TxtVal = value; } }
        public string HeadOrderWork { get { return PP.HeadOrderWork.TxtVal; } set { PP.HeadOrderWork.TxtVal = value; } }
        public string HeadOrderZaikAct { get { return PP.HeadOrderZaikAct.TxtVal; } set { PP.HeadOrderZaikAct.TxtVal = value; } }
        public string HeadTriggerExceptFld { get { return PP.HeadTriggerExceptFld.TxtVal; } set { PP.HeadTriggerExceptFld.TxtVal = value; } }
        public string HeaderBetumeiRead { get { return PP.HeaderBetumeiRead.TxtVal; } set { PP.HeaderBetumeiRead.TxtVal = value; } }
        public string HeaderBetumeiWrite { get { return PP.HeaderBetumeiWrite.TxtVal; } set { PP.HeaderBetumeiWrite.TxtVal = value; } }
        public bool HeaderWrapMode { get { return PP.HeaderWrapMode.BoolVal; } set { PP.HeaderWrapMode.BoolVal = value; } }
        public string HelpReadFolder { get { return PP.HelpReadFolder.TxtVal; } set { PP.HelpReadFolder.TxtVal = value; } }
        public int HideDeleteButton { get { return PP.HideDeleteButton.IntVal; } set { PP.HideDeleteButton.IntVal = value; } }
        public bool HideOnAutoTask { get { return PP.HideOnAutoTask.BoolVal; } set { PP.HideOnAutoTask.BoolVal = value; } }
        public bool HikiDefectiveProduct { get { return PP.HikiDefectiveProduct.BoolVal; } set { PP.HikiDefectiveProduct.BoolVal = value; } }
        public int HikiJituBtnHyouji { get { return PP.HikiJituBtnHyouji.IntVal; } set { PP.HikiJituBtnHyouji.IntVal = value; } }
        public bool HikiLimitCancelInput { get { return PP.HikiLimitCancelInput.BoolVal; } set { PP.HikiLimitCancelInput.BoolVal = value; } }
        public bool HikiLimitChkMinus { get { return PP.HikiLimitChkMinus.BoolVal; } set { PP.HikiLimitChkMinus.BoolVal = value; } }
        public string HikiTriggerExceptFld { get { return PP.HikiTriggerExceptFld.TxtVal; } set { PP.HikiTriggerExceptFld.TxtVal = value; } }
        public bool HikiateAfterNDate { get { return PP.HikiateAfterNDate.BoolVal; } set { PP.HikiateAfterNDate.BoolVal = value; } }
        public bool HikiateAfterNDateRece { get { return PP.HikiateAfterNDateRece.BoolVal; } set { PP.HikiateAfterNDateRece.BoolVal = value; } }
        public bool HikiateKoSlip { get { return PP.HikiateKoSlip.BoolVal; } set { PP.HikiateKoSlip.BoolVal = value; } }
        public int HimokuMax { get { return PP.HimokuMax.IntVal; } set { PP.HimokuMax.IntVal = value; } }
        public string HimokuStr { get { return PP.HimokuStr.TxtVal; } set { PP.HimokuStr.TxtVal = value; } }
        public bool HokanCheck { get { return PP.HokanCheck.BoolVal; } set { PP.HokanCheck.BoolVal = value; } }
        public int HowGyakutennBSeiban { get { return PP.HowGyakutennBSeiban.IntVal; } set { PP.HowGyakutennBSeiban.IntVal = value; } }
        public int HowGyakutennFMRP { get { return PP.HowGyakutennFMRP.IntVal; } set { PP.HowGyakutennFMRP.IntVal = value; } }
        public int HowGyakutennFSeiban { get { return PP.HowGyakutennFSeiban.IntVal; } set { PP.HowGyakutennFSeiban.IntVal = value; } }
        public int HowGyakutennSSeiban { get { return PP.HowGyakutennSSeiban.IntVal; } set { PP.HowGyakutennSSeiban.IntVal = value; } }
        public bool HowPSumiBSeiban { get { return PP.HowPSumiBSeiban.BoolVal; } set { PP.HowPSumiBSeiban.BoolVal = value; } }
        public bool HowPSumiFMRP { get { return PP.HowPSumiFMRP.BoolVal; } set { PP.HowPSumiFMRP.BoolVal = value; } }
        public bool HowPSumiFSeiban { get { return PP.HowPSumiFSeiban.BoolVal; } set { PP.HowPSumiFSeiban.BoolVal = value; } }
        public bool HowPSumiSSeiban { get { return PP.HowPSumiSSeiban.BoolVal; } set { PP.HowPSumiSSeiban.BoolVal = value; } }
        public bool HowWriteToXDlvM { get { return PP.HowWriteToXDlvM.BoolVal; } set { PP.HowWriteToXDlvM.BoolVal = value; } }
        public bool HukusuuShowHikimoto { get { return PP.HukusuuShowHikimoto.BoolVal; } set { PP.HukusuuShowHikimoto.BoolVal = value; } }
        public string ImageFolder { get { return PP.ImageFolder.TxtVal; } set { PP.ImageFolder.TxtVal = value; } }
        public bool ImageKensaku { get { return PP.ImageKensaku.BoolVal; } set { PP.ImageKensaku.BoolVal = value; } }
        public int IncEda { get { return PP.IncEda.IntVal; } set { PP.IncEda.IntVal = value; } }
        public bool IncHolidayKaku { get { return PP.IncHolidayKaku.BoolVal; } set { PP.IncHolidayKaku.BoolVal = value; } }
        public bool IncludeFuryouInPrice { get { return PP.IncludeFuryouInPrice.BoolVal; } set { PP.IncludeFuryouInPrice.BoolVal = value; } }
        public bool IncludeHoliday { get { return PP.IncludeHoliday.BoolVal; } set { PP.IncludeHoliday.BoolVal = value; } }
        public int IncludeKoutei { get { return PP.IncludeKoutei.IntVal; } set { PP.IncludeKoutei.IntVal = value; } }
        public bool IncrementEda { get { return PP.IncrementEda.BoolVal; } set { PP.IncrementEda.BoolVal = value; } }
        public bool InputCheck { get { return PP.InputCheck.BoolVal; } set { PP.InputCheck.BoolVal = value; } }
        public bool InputDate { get { return PP.InputDate.BoolVal; } set { PP.InputDate.BoolVal = value; } }
        public bool InputSameSeibanSOrder { get { return PP.InputSameSeibanSOrder.BoolVal; } set { PP.InputSameSeibanSOrder.BoolVal = value; } }
        public int InputUserLen { get { return PP.InputUserLen.IntVal; } set { PP.InputUserLen.IntVal = value; } }
        public string ItemTriggerExceptFld { get { return PP.ItemTriggerExceptFld.TxtVal; } set { PP.ItemTriggerExceptFld.TxtVal = value; } }
        public bool ItemVendor { get { return PP.ItemVendor.BoolVal; } set { PP.ItemVendor.BoolVal = value; } }
        public int JEdaIncNum { get { return PP.JEdaIncNum.IntVal; } set { PP.JEdaIncNum.IntVal = value; } }
        public bool JikaCheckForTourokuSlip { get { return PP.JikaCheckForTourokuSlip.BoolVal; } set { PP.JikaCheckForTourokuSlip.BoolVal = value; } }
        public string JikaTriggerExceptFld { get { return PP.JikaTriggerExceptFld.TxtVal; } set { PP.JikaTriggerExceptFld.TxtVal = value; } }
        public double JikanGosa { get { return PP.JikanGosa.DblVal; } set { PP.JikanGosa.DblVal = value; } }
        public int JituTankaH { get { return PP.JituTankaH.IntVal; } set { PP.JituTankaH.IntVal = value; } }
        public bool JizenHikiateMakeSlip { get { return PP.JizenHikiateMakeSlip.BoolVal; } set { PP.JizenHikiateMakeSlip.BoolVal = value; } }
        public int JounaltBoxContWidth { get { return PP.JounaltBoxContWidth.IntVal; } set { PP.JounaltBoxContWidth.IntVal = value; } }
        public string JrnlPrintDirectory { get { return PP.JrnlPrintDirectory.TxtVal; } set { PP.JrnlPrintDirectory.TxtVal = value; } }
        public string JyogaiKimituField { get { return PP.JyogaiKimituField.TxtVal; } set { PP.JyogaiKimituField.TxtVal = value; } }
        public int KBanSkipNum { get { return PP.KBanSkipNum.IntVal; } set { PP.KBanSkipNum.IntVal = value; } }
        public string KaikJituKubu { get { return PP.KaikJituKubu.TxtVal; } set { PP.KaikJituKubu.TxtVal = value; } }
        public string KaikJituKubuHojyo { get { return PP.KaikJituKubuHojyo.TxtVal; } set { PP.KaikJituKubuHojyo.TxtVal = value; } }
        public int KariBumo_Kaik { get { return PP.KariBumo_Kaik.IntVal; } set { PP.KariBumo_Kaik.IntVal = value; } }
        public int KariBumo_Nyuk { get { return PP.KariBumo_Nyuk.IntVal; } set { PP.KariBumo_Nyuk.IntVal = value; } }
        public int KariBumo_Pay { get { return PP.KariBumo_Pay.IntVal; } set { PP.KariBumo_Pay.IntVal = value; } }
        public int KariBumo_Urik { get { return PP.KariBumo_Urik.IntVal; } set { PP.KariBumo_Urik.IntVal = value; } }
        public int KariKamoku_Kaik { get { return PP.KariKamoku_Kaik.IntVal; } set { PP.KariKamoku_Kaik.IntVal = value; } }
        public int KariKamoku_Nyuk { get { return PP.KariKamoku_Nyuk.IntVal; } set { PP.KariKamoku_Nyuk.IntVal = value; } }
        public int KariKamoku_NyukCharge { get { return PP.KariKamoku_NyukCharge.IntVal; } set { PP.KariKamoku_NyukCharge.IntVal = value; } }
        public int KariKamoku_Pay { get { return PP.KariKamoku_Pay.IntVal; } set { PP.KariKamoku_Pay.IntVal = value; } }
        public int KariKamoku_Urik { get { return PP.KariKamoku_Urik.IntVal; } set { PP.KariKamoku_Urik.IntVal = value; } }
        public int KariTextOut_Kaik { get { return PP.KariTextOut_Kaik.IntVal; } set { PP.KariTextOut_Kaik.IntVal = value; } }
        public int KariTextOut_Urik { get { return PP.KariTextOut_Urik.IntVal; } set { PP.KariTextOut_Urik.IntVal = value; } }
        public int KasiBumo_Kaik { get { return PP.KasiBumo_Kaik.IntVal; } set { PP.KasiBumo_Kaik.IntVal = value; } }
        public int KasiBumo_Nyuk { get { return PP.KasiBumo_Nyuk.IntVal; } set { PP.KasiBumo_Nyuk.IntVal = value; } }
        public int KasiBumo_Pay { get { return PP.KasiBumo_Pay.IntVal; } set { PP.KasiBumo_Pay.IntVal = value; } }
        public int KasiBumo_Urik { get { return PP.KasiBumo_Urik.IntVal; } set { PP.KasiBumo_Urik.IntVal = value; } }
        public int KasiKamoku_Kaik { get { return PP.KasiKamoku_Kaik.IntVal; } set { PP.KasiKamoku_Kaik.IntVal = value; } }
        public int KasiKamoku_Nyuk { get { return PP.KasiKamoku_Nyuk.IntVal; } set { PP.KasiKamoku_Nyuk.IntVal = value; } }
        public int KasiKamoku_Pay { get { return PP.KasiKamoku_Pay.IntVal; } set { PP.KasiKamoku_Pay.IntVal = value; } }
        public int KasiKamoku_PayCharge { get { return PP.KasiKamoku_PayCharge.IntVal; } set { PP.KasiKamoku_PayCharge.IntVal = value; } }
        public int KasiKamoku_Urik { get { return PP.KasiKamoku_Urik.IntVal; } set { PP.KasiKamoku_Urik.IntVal = value; } }
        public int KeikakuKikan { get { return PP.KeikakuKikan.IntVal; } set { PP.KeikakuKikan.IntVal = value; } }
        public bool KigenHanei { get { return PP.KigenHanei.BoolVal; } set { PP.KigenHanei.BoolVal = value; } }
        public bool KoukiScattFuka { get { return PP.KoukiScattFuka.BoolVal; } set { PP.KoukiScattFuka.BoolVal = value; } }
        public string KoutTriggerExceptFld { get { return PP.KoutTriggerExceptFld.TxtVal; } set { PP.KoutTriggerExceptFld.TxtVal = value; } }
        public int KouteiType { get { return PP.KouteiType.IntVal; } set { PP.KouteiType.IntVal = value; } }
        public int KuriageByHoliday { get { return PP.KuriageByHoliday.IntVal; } set { PP.KuriageByHoliday.IntVal = value; } }
        public bool KuriageTaniKouki { get { return PP.KuriageTaniKouki.BoolVal; } set { PP.KuriageTaniKouki.BoolVal = value; } }
        public int LBaiTblHokanNissuu { get { return PP.LBaiTblHokanNissuu.IntVal; } set { PP.LBaiTblHokanNissuu.IntVal = value; } }
        public int LBnkTblHokanNissuu { get { return PP.LBnkTblHokanNissuu.IntVal; } set { PP.LBnkTblHokanNissuu.IntVal = value; } }
        public int LCalTblHokanNissuu { get { return PP.LCalTblHokanNissuu.IntVal; } set { PP.LCalTblHokanNissuu.IntVal = value; } }
        public int LCngTblHokanNissuu { get { return PP.LCngTblHokanNissuu.IntVal; } set { PP.LCngTblHokanNissuu.IntVal = value; } }
        public int LCstTblHokanNissuu { get { return PP.LCstTblHokanNissuu.IntVal; } set { PP.LCstTblHokanNissuu.IntVal = value; } }
        public int LCurTblHokanNissuu { get { return PP.LCurTblHokanNissuu.IntVal; } set { PP.LCurTblHokanNissuu.IntVal = value; } }
        public string LDAPFilter { get { return PP.LDAPFilter.TxtVal; } set { PP.LDAPFilter.TxtVal = value; } }
        public string LDAPServerName { get { return PP.LDAPServerName.TxtVal; } set { PP.LDAPServerName.TxtVal = value; } }
        public int LDivTblHokanNissuu { get { return PP.LDivTblHokanNissuu.IntVal; } set { PP.LDivTblHokanNissuu.IntVal = value; } }
        public int LHAcTblHokanNissuu { get { return PP.LHAcTblHokanNissuu.IntVal; } set { PP.LHAcTblHokanNissuu.IntVal = value; } }
        public int LHedTblHokanNissuu { get { return PP.LHedTblHokanNissuu.IntVal; } set { PP.LHedTblHokanNissuu.IntVal = value; } }
        public int LHikTblHokanNissuu { get { return PP.LHikTblHokanNissuu.IntVal; } set { PP.LHikTblHokanNissuu.IntVal = value; } }
        public int LItmTblHokanNissuu { get { return PP.LItmTblHokanNissuu.IntVal; } set { PP.LItmTblHokanNissuu.IntVal = value; } }
        public int LJikTblHokanNissuu { get { return PP.LJikTblHokanNissuu.IntVal; } set { PP.LJikTblHokanNissuu.IntVal = value; } }
        public int LKouTblHokanNissuu { get { return PP.LKouTblHokanNissuu.IntVal; } set { PP.LKouTblHokanNissuu.IntVal = value; } }
        public int LManTblHokanNissuu { get { return PP.LManTblHokanNissuu.IntVal; } set { PP.LManTblHokanNissuu.IntVal = value; } }
        public int LNykTblHokanNissuu { get { return PP.LNykTblHokanNissuu.IntVal; } set { PP.LNykTblHokanNissuu.IntVal = value; } }
        public int LPAcTblHokanNissuu { get { return PP.LPAcTblHokanNissuu.IntVal; } set { PP.LPAcTblHokanNissuu.IntVal = value; } }
        public int LPrtTblHokanNissuu { get { return PP.LPrtTblHokanNissuu.IntVal; } set { PP.LPrtTblHokanNissuu.IntVal = value; } }
        public int LPyaTblHokanNissuu { get { return PP.LPyaTblHokanNissuu.IntVal; } set { PP.LPyaTblHokanNissuu.IntVal = value; } }
        public int LRAcTblHokanNissuu { get { return PP.LRAcTblHokanNissuu.IntVal; } set { PP.LRAcTblHokanNissuu.IntVal = value; } }
        public int LRecTblHokanNissuu { get { return PP.LRecTblHokanNissuu.IntVal; } set { PP.LRecTblHokanNissuu.IntVal = value; } }
        public int LSAcTblHokanNissuu { get { return PP.LSAcTblHokanNissuu.IntVal; } set { PP.LSAcTblHokanNissuu.IntVal = value; } }
        public int LSecTblHokanNissuu { get { return PP.LSecTblHokanNissuu.IntVal; } set { PP.LSecTblHokanNissuu.IntVal = value; } }
        public int LSkyTblHokanNissuu { get { return PP.LSkyTblHokanNissuu.IntVal; } set { PP.LSkyTblHokanNissuu.IntVal = value; } }
        public int LSlpTblHokanNissuu { get { return PP.LSlpTblHokanNissuu.IntVal; } set { PP.LSlpTblHokanNissuu.IntVal = value; } }
        public string LTblDelDate { get { return PP.LTblDelDate.TxtVal; } set { PP.LTblDelDate.TxtVal = value; } }
        public int LTekTblHokanNissuu { get { return PP.LTekTblHokanNissuu.IntVal; } set { PP.LTekTblHokanNissuu.IntVal = value; } }
        public int LTnkTblHokanNissuu { get { return PP.LTnkTblHokanNissuu.IntVal; } set { PP.LTnkTblHokanNissuu.IntVal = value; } }
        public int LWrkTblHokanNissuu { get { return PP.LWrkTblHokanNissuu.IntVal; } set { PP.LWrkTblHokanNissuu.IntVal = value; } }
        public int LZaiTblHokanNissuu { get { return PP.LZaiTblHokanNissuu.IntVal; } set { PP.LZaiTblHokanNissuu.IntVal = value; } }
        public int LastNumOrderCons { get { return PP.LastNumOrderCons.IntVal; } set { PP.LastNumOrderCons.IntVal = value; } }
        public int LastNumOrderDelv { get { return PP.LastNumOrderDelv.IntVal; } set { PP.LastNumOrderDelv.IntVal = value; } }
        public int LastNumOrderGaic { get { return PP.LastNumOrderGaic.IntVal; } set { PP.LastNumOrderGaic.IntVal = value; } }
        public int LastNumOrderHaiso { get { return PP.LastNumOrderHaiso.IntVal; } set { PP.LastNumOrderHaiso.IntVal = value; } }
        public int LastNumOrderHsFc { get { return PP.LastNumOrderHsFc.IntVal; } set { PP.LastNumOrderHsFc.IntVal = value; } }
        public int LastNumOrderIdou { get { return PP.LastNumOrderIdou.IntVal; } set { PP.LastNumOrderIdou.IntVal = value; } }
        public int LastNumOrderNewSrvc { get { return PP.LastNumOrderNewSrvc.IntVal; } set { PP.LastNumOrderNewSrvc.IntVal = value; } }
        public int LastNumOrderNyuk { get { return PP.LastNumOrderNyuk.IntVal; } set { PP.LastNumOrderNyuk.IntVal = value; } }
        public int LastNumOrderPay { get { return PP.LastNumOrderPay.IntVal; } set { PP.LastNumOrderPay.IntVal = value; } }
        public int LastNumOrderPick { get { return PP.LastNumOrderPick.IntVal; } set { PP.LastNumOrderPick.IntVal = value; } }
        public int LastNumOrderRece { get { return PP.LastNumOrderRece.IntVal; } set { PP.LastNumOrderRece.IntVal = value; } }
        public int LastNumOrderSPick { get { return PP.LastNumOrderSPick.IntVal; } set { PP.LastNumOrderSPick.IntVal = value; } }
        public int LastNumOrderSeiban { get { return PP.LastNumOrderSeiban.IntVal; } set { PP.LastNumOrderSeiban.IntVal = value; } }
        public int LastNumOrderSeibanAuto { get { return PP.LastNumOrderSeibanAuto.IntVal; } set { PP.LastNumOrderSeibanAuto.IntVal = value; } }
        public int LastNumOrderSky { get { return PP.LastNumOrderSky.IntVal; } set { PP.LastNumOrderSky.IntVal = value; } }
        public int LastNumOrderSlip { get { return PP.LastNumOrderSlip.IntVal; } set { PP.LastNumOrderSlip.IntVal = value; } }
        public int LastNumOrderSonota { get { return PP.LastNumOrderSonota.IntVal; } set { PP.LastNumOrderSonota.IntVal = value; } }
        public int LastNumOrderSonotaH { get { return PP.LastNumOrderSonotaH.IntVal; } set { PP.LastNumOrderSonotaH.IntVal = value; } }
        public int LastNumOrderSonotaJ { get { return PP.LastNumOrderSonotaJ.IntVal; } set { PP.LastNumOrderSonotaJ.IntVal = value; } }
        public int LastNumOrderSrvc { get { return PP.LastNumOrderSrvc.IntVal; } set { PP.LastNumOrderSrvc.IntVal = value; } }
        public int LastNumOrderTuika { get { return PP.LastNumOrderTuika.IntVal; } set { PP.LastNumOrderTuika.IntVal = value; } }
        public int LastNumOrderWork { get { return PP.LastNumOrderWork.IntVal; } set { PP.LastNumOrderWork.IntVal = value; } }
        public int LastNumOrderZaikAct { get { return PP.LastNumOrderZaikAct.IntVal; } set { PP.LastNumOrderZaikAct.IntVal = value; } }
        public int LengthOrder { get { return PP.LengthOrder.IntVal; } set { PP.LengthOrder.IntVal = value; } }
        public int LengthOrderSeiban { get { return PP.LengthOrderSeiban.IntVal; } set { PP.LengthOrderSeiban.IntVal = value; } }
        public int LengthSlNo { get { return PP.LengthSlNo.IntVal; } set { PP.LengthSlNo.IntVal = value; } }
        public int LineNumOnChart { get { return PP.LineNumOnChart.IntVal; } set { PP.LineNumOnChart.IntVal = value; } }
        public int LineWidthOfGnt { get { return PP.LineWidthOfGnt.IntVal; } set { PP.LineWidthOfGnt.IntVal = value; } }
        public int LoadHyoujiVal { get { return PP.LoadHyoujiVal.IntVal; } set { PP.LoadHyoujiVal.IntVal = value; } }
        public decimal LockLocalWaitSec { get { return PP.LockLocalWaitSec.DcmVal; } set { PP.LockLocalWaitSec.DcmVal = value; } }
        public int LockMaxRetryCount { get { return PP.LockMaxRetryCount.IntVal; } set { PP.LockMaxRetryCount.IntVal = value; } }
        public decimal LockQueryLockTimeoutFirstSec { get { return PP.LockQueryLockTimeoutFirstSec.DcmVal; } set { PP.LockQueryLockTimeoutFirstSec.DcmVal = value; } }
        public decimal LockQueryLockTimeoutWaitSec { get { return PP.LockQueryLockTimeoutWaitSec.DcmVal; } set { PP.LockQueryLockTimeoutWaitSec.DcmVal = value; } }
        public bool LockStopMode { get { return PP.LockStopMode.BoolVal; } set { PP.LockStopMode.BoolVal = value; } }
        public bool LockTestMode { get { return PP.LockTestMode.BoolVal; } set { PP.LockTestMode.BoolVal = value; } }
        public int LogLevel { get { return PP.LogLevel.IntVal; } set { PP.LogLevel.IntVal = value; } }
        public bool LogWriteNoMakePickMoto { get { return PP.LogWriteNoMakePickMoto.BoolVal; } set { PP.LogWriteNoMakePickMoto.BoolVal = value; } }
        public bool LogWriteNoMakePickMotoJPick { get { return PP.LogWriteNoMakePickMotoJPick.BoolVal; } set { PP.LogWriteNoMakePickMotoJPick.BoolVal = value; } }
        public bool LogWriteNoMakePickSaki { get { return PP.LogWriteNoMakePickSaki.BoolVal; } set { PP.LogWriteNoMakePickSaki.BoolVal = value; } }
        public bool LogWriteNoMakePickSakiJPick { get { return PP.LogWriteNoMakePickSakiJPick.BoolVal; } set { PP.LogWriteNoMakePickSakiJPick.BoolVal = value; } }
        public string MailAddress { get { return PP.MailAddress.TxtVal; } set { PP.MailAddress.TxtVal = value; } }
        public string MailFolder { get { return PP.MailFolder.TxtVal; } set { PP.MailFolder.TxtVal = value; } }
        public int MailLen { get { return PP.MailLen.IntVal; } set { PP.MailLen.IntVal = value; } }
        public string MailMessageCons { get { return PP.MailMessageCons.TxtVal; } set { PP.MailMessageCons.TxtVal = value; } }
        public string MailMessageGaic { get { return PP.MailMessageGaic.TxtVal; } set { PP.MailMessageGaic.TxtVal = value; } }
        public string MailMessageGenp { get { return PP.MailMessageGenp.TxtVal; } set { PP.MailMessageGenp.TxtVal = value; } }
        public string MailMessageIrai { get { return PP.MailMessageIrai.TxtVal; } set { PP.MailMessageIrai.TxtVal = value; } }
        public string MailMessageOrder { get { return PP.MailMessageOrder.TxtVal; } set { PP.MailMessageOrder.TxtVal = value; } }
        public string MailMessagePlanList { get { return PP.MailMessagePlanList.TxtVal; } set { PP.MailMessagePlanList.TxtVal = value; } }
        public string MailMessageSeikNaiji { get { return PP.MailMessageSeikNaiji.TxtVal; } set { PP.MailMessageSeikNaiji.TxtVal = value; } }
        public string MailMessageSrvc { get { return PP.MailMessageSrvc.TxtVal; } set { PP.MailMessageSrvc.TxtVal = value; } }
        public string MailMessageWork { get { return PP.MailMessageWork.TxtVal; } set { PP.MailMessageWork.TxtVal = value; } }
        public string MailSubjectCons { get { return PP.MailSubjectCons.TxtVal; } set { PP.MailSubjectCons.TxtVal = value; } }
        public string MailSubjectGaic { get { return PP.MailSubjectGaic.TxtVal; } set { PP.MailSubjectGaic.TxtVal = value; } }
        public string MailSubjectGenp { get { return PP.MailSubjectGenp.TxtVal; } set { PP.MailSubjectGenp.TxtVal = value; } }
        public string MailSubjectIrai { get { return PP.MailSubjectIrai.TxtVal; } set { PP.MailSubjectIrai.TxtVal = value; } }
        public string MailSubjectOrder { get { return PP.MailSubjectOrder.TxtVal; } set { PP.MailSubjectOrder.TxtVal = value; } }
        public string MailSubjectPlanList { get { return PP.MailSubjectPlanList.TxtVal; } set { PP.MailSubjectPlanList.TxtVal = value; } }
        public string MailSubjectSeikNaiji { get { return PP.MailSubjectSeikNaiji.TxtVal; } set { PP.MailSubjectSeikNaiji.TxtVal = value; } }
        public string MailSubjectSrvc { get { return PP.MailSubjectSrvc.TxtVal; } set { PP.MailSubjectSrvc.TxtVal = value; } }
        public string MailSubjectWork { get { return PP.MailSubjectWork.TxtVal; } set { PP.MailSubjectWork.TxtVal = value; } }
        public string MainMenuColor { get { return PP.MainMenuColor.TxtVal; } set { PP.MainMenuColor.TxtVal = value; } }
        public bool MakeChouseiDenp { get { return PP.MakeChouseiDenp.BoolVal; } set { PP.MakeChouseiDenp.BoolVal = value; } }
        public bool MakeCloseDenp { get { return PP.MakeCloseDenp.BoolVal; } set { PP.MakeCloseDenp.BoolVal = value; } }
        public bool MakeDefaultBumo { get { return PP.MakeDefaultBumo.BoolVal; } set { PP.MakeDefaultBumo.BoolVal = value; } }
        public bool MakeDenpByPDate { get { return PP.MakeDenpByPDate.BoolVal; } set { PP.MakeDenpByPDate.BoolVal = value; } }
        public bool MakeHaisAuto { get { return PP.MakeHaisAuto.BoolVal; } set { PP.MakeHaisAuto.BoolVal = value; } }
        public int MakeHandOrderAut { get { return PP.MakeHandOrderAut.IntVal; } set { PP.MakeHandOrderAut.IntVal = value; } }
        public bool MakeHiki { get { return PP.MakeHiki.BoolVal; } set { PP.MakeHiki.BoolVal = value; } }
        public bool MakeHikiByEachPrtsData { get { return PP.MakeHikiByEachPrtsData.BoolVal; } set { PP.MakeHikiByEachPrtsData.BoolVal = value; } }
        public bool MakeIraiIkkatuFMRP { get { return PP.MakeIraiIkkatuFMRP.BoolVal; } set { PP.MakeIraiIkkatuFMRP.BoolVal = value; } }
        public bool MakeIraiIkkatuSeiban { get { return PP.MakeIraiIkkatuSeiban.BoolVal; } set { PP.MakeIraiIkkatuSeiban.BoolVal = value; } }
        public bool MakeJPickOrderByHDate { get { return PP.MakeJPickOrderByHDate.BoolVal; } set { PP.MakeJPickOrderByHDate.BoolVal = value; } }
        public int MakeKout { get { return PP.MakeKout.IntVal; } set { PP.MakeKout.IntVal = value; } }
        public bool MakeLogFields { get { return PP.MakeLogFields.BoolVal; } set { PP.MakeLogFields.BoolVal = value; } }
        public bool MakeMentSlipDenp { get { return PP.MakeMentSlipDenp.BoolVal; } set { PP.MakeMentSlipDenp.BoolVal = value; } }
        public bool MakeNaijiFromSlip { get { return PP.MakeNaijiFromSlip.BoolVal; } set { PP.MakeNaijiFromSlip.BoolVal = value; } }
        public bool MakeNaijiSeibanAut { get { return PP.MakeNaijiSeibanAut.BoolVal; } set { PP.MakeNaijiSeibanAut.BoolVal = value; } }
        public bool MakeNewVendorSlipDenp { get { return PP.MakeNewVendorSlipDenp.BoolVal; } set { PP.MakeNewVendorSlipDenp.BoolVal = value; } }
        public bool MakePickOrderByPDate { get { return PP.MakePickOrderByPDate.BoolVal; } set { PP.MakePickOrderByPDate.BoolVal = value; } }
        public bool MakePickToKoutHikiVendor { get { return PP.MakePickToKoutHikiVendor.BoolVal; } set { PP.MakePickToKoutHikiVendor.BoolVal = value; } }
        public bool MakePullDataAsPrinted { get { return PP.MakePullDataAsPrinted.BoolVal; } set { PP.MakePullDataAsPrinted.BoolVal = value; } }
        public bool MakeReceNaijiInDelv { get { return PP.MakeReceNaijiInDelv.BoolVal; } set { PP.MakeReceNaijiInDelv.BoolVal = value; } }
        public bool MakeReceSameSOrderInDelv { get { return PP.MakeReceSameSOrderInDelv.BoolVal; } set { PP.MakeReceSameSOrderInDelv.BoolVal = value; } }
        public bool MakeRespDenp { get { return PP.MakeRespDenp.BoolVal; } set { PP.MakeRespDenp.BoolVal = value; } }
        public bool MakeSActQByTanaEndDate { get { return PP.MakeSActQByTanaEndDate.BoolVal; } set { PP.MakeSActQByTanaEndDate.BoolVal = value; } }
        public bool MakeSOrderAut { get { return PP.MakeSOrderAut.BoolVal; } set { PP.MakeSOrderAut.BoolVal = value; } }
        public int MakeSeibanAut { get { return PP.MakeSeibanAut.IntVal; } set { PP.MakeSeibanAut.IntVal = value; } }
        public bool MakeSeikWithMakeDenp { get { return PP.MakeSeikWithMakeDenp.BoolVal; } set { PP.MakeSeikWithMakeDenp.BoolVal = value; } }
        public bool MakeShoukeiViewWithJyogai { get { return PP.MakeShoukeiViewWithJyogai.BoolVal; } set { PP.MakeShoukeiViewWithJyogai.BoolVal = value; } }
        public bool MakeSlipEvenIfGaicPrice0 { get { return PP.MakeSlipEvenIfGaicPrice0.BoolVal; } set { PP.MakeSlipEvenIfGaicPrice0.BoolVal = value; } }
        public bool MakeSlipEvenIfSlipPrice0 { get { return PP.MakeSlipEvenIfSlipPrice0.BoolVal; } set { PP.MakeSlipEvenIfSlipPrice0.BoolVal = value; } }
        public bool MakeSummaryGnkL { get { return PP.MakeSummaryGnkL.BoolVal; } set { PP.MakeSummaryGnkL.BoolVal = value; } }
        public bool MakeTokkyuuCancelDenp { get { return PP.MakeTokkyuuCancelDenp.BoolVal; } set { PP.MakeTokkyuuCancelDenp.BoolVal = value; } }
        public string MakeTrceDate { get { return PP.MakeTrceDate.TxtVal; } set { PP.MakeTrceDate.TxtVal = value; } }
        public int MakeTuikaOrderAut { get { return PP.MakeTuikaOrderAut.IntVal; } set { PP.MakeTuikaOrderAut.IntVal = value; } }
        public bool MakeZeroHiki { get { return PP.MakeZeroHiki.BoolVal; } set { PP.MakeZeroHiki.BoolVal = value; } }
        public bool ManualMode { get { return PP.ManualMode.BoolVal; } set { PP.ManualMode.BoolVal = value; } }
        public bool MarkNewItem { get { return PP.MarkNewItem.BoolVal; } set { PP.MarkNewItem.BoolVal = value; } }
        public int MaxDataCount { get { return PP.MaxDataCount.IntVal; } set { PP.MaxDataCount.IntVal = value; } }
        public int MaxDiviCount { get { return PP.MaxDiviCount.IntVal; } set { PP.MaxDiviCount.IntVal = value; } }
        public int MaxErr { get { return PP.MaxErr.IntVal; } set { PP.MaxErr.IntVal = value; } }
        public int MaxFukaritu { get { return PP.MaxFukaritu.IntVal; } set { PP.MaxFukaritu.IntVal = value; } }
        public int MaxHikiateKouhoItem { get { return PP.MaxHikiateKouhoItem.IntVal; } set { PP.MaxHikiateKouhoItem.IntVal = value; } }
        public int MaxJrnlCount { get { return PP.MaxJrnlCount.IntVal; } set { PP.MaxJrnlCount.IntVal = value; } }
        public string MaxLID { get { return PP.MaxLID.TxtVal; } set { PP.MaxLID.TxtVal = value; } }
        public int MaxLevel { get { return PP.MaxLevel.IntVal; } set { PP.MaxLevel.IntVal = value; } }
        public int MaxLoginRetryCount { get { return PP.MaxLoginRetryCount.IntVal; } set { PP.MaxLoginRetryCount.IntVal = value; } }
        public int MaxNouba { get { return PP.MaxNouba.IntVal; } set { PP.MaxNouba.IntVal = value; } }
        public int MaxNoukiB { get { return PP.MaxNoukiB.IntVal; } set { PP.MaxNoukiB.IntVal = value; } }
        public int MaxPrintLine { get { return PP.MaxPrintLine.IntVal; } set { PP.MaxPrintLine.IntVal = value; } }
        public int MaxPrintLineBGant { get { return PP.MaxPrintLineBGant.IntVal; } set { PP.MaxPrintLineBGant.IntVal = value; } }
        public int Maxb { get { return PP.Maxb.IntVal; } set { PP.Maxb.IntVal = value; } }
        public int Maxtempfilesize { get { return PP.Maxtempfilesize.IntVal; } set { PP.Maxtempfilesize.IntVal = value; } }
        public bool MemoMotoOrder { get { return PP.MemoMotoOrder.BoolVal; } set { PP.MemoMotoOrder.BoolVal = value; } }
        public int MentBumoUwagaki { get { return PP.MentBumoUwagaki.IntVal; } set { PP.MentBumoUwagaki.IntVal = value; } }
        public bool MentKensZaikByJitu { get { return PP.MentKensZaikByJitu.BoolVal; } set { PP.MentKensZaikByJitu.BoolVal = value; } }
        public bool MentMaeKouteiSeib { get { return PP.MentMaeKouteiSeib.BoolVal; } set { PP.MentMaeKouteiSeib.BoolVal = value; } }
        public bool MentSlipResetTank { get { return PP.MentSlipResetTank.BoolVal; } set { PP.MentSlipResetTank.BoolVal = value; } }
        public bool MinusShowHikimoto { get { return PP.MinusShowHikimoto.BoolVal; } set { PP.MinusShowHikimoto.BoolVal = value; } }
        public bool ModKoSlipSeiban { get { return PP.ModKoSlipSeiban.BoolVal; } set { PP.ModKoSlipSeiban.BoolVal = value; } }
        public bool ModSeibanNDate { get { return PP.ModSeibanNDate.BoolVal; } set { PP.ModSeibanNDate.BoolVal = value; } }
        public bool ModiReceSeiban { get { return PP.ModiReceSeiban.BoolVal; } set { PP.ModiReceSeiban.BoolVal = value; } }
        public int MonthNumOnView { get { return PP.MonthNumOnView.IntVal; } set { PP.MonthNumOnView.IntVal = value; } }
        public bool MsgSLog { get { return PP.MsgSLog.BoolVal; } set { PP.MsgSLog.BoolVal = value; } }
        public string MsgSendBCCListAdr { get { return PP.MsgSendBCCListAdr.TxtVal; } set { PP.MsgSendBCCListAdr.TxtVal = value; } }
        public string MsgSendBccListEMailAdr_Host { get { return PP.MsgSendBccListEMailAdr_Host.TxtVal; } set { PP.MsgSendBccListEMailAdr_Host.TxtVal = value; } }
        public string MsgSendBccListEMailAdr_Trml { get { return PP.MsgSendBccListEMailAdr_Trml.TxtVal; } set { PP.MsgSendBccListEMailAdr_Trml.TxtVal = value; } }
        public string MsgSendBodyText_Host { get { return PP.MsgSendBodyText_Host.TxtVal; } set { PP.MsgSendBodyText_Host.TxtVal = value; } }
        public string MsgSendBodyText_Trml { get { return PP.MsgSendBodyText_Trml.TxtVal; } set { PP.MsgSendBodyText_Trml.TxtVal = value; } }
        public string MsgSendCCListAdr { get { return PP.MsgSendCCListAdr.TxtVal; } set { PP.MsgSendCCListAdr.TxtVal = value; } }
        public string MsgSendCCListEMailAdr_Host { get { return PP.MsgSendCCListEMailAdr_Host.TxtVal; } set { PP.MsgSendCCListEMailAdr_Host.TxtVal = value; } }
        public string MsgSendCCListEMailAdr_Trml { get { return PP.MsgSendCCListEMailAdr_Trml.TxtVal; } set { PP.MsgSendCCListEMailAdr_Trml.TxtVal = value; } }
        public string MsgSendCharSet { get { return PP.MsgSendCharSet.TxtVal; } set { PP.MsgSendCharSet.TxtVal = value; } }
        public string MsgSendFromAdr { get { return PP.MsgSendFromAdr.TxtVal; } set { PP.MsgSendFromAdr.TxtVal = value; } }
        public string MsgSendFromAdr_Host { get { return PP.MsgSendFromAdr_Host.TxtVal; } set { PP.MsgSendFromAdr_Host.TxtVal = value; } }
        public string MsgSendFromAdr_Trml { get { return PP.MsgSendFromAdr_Trml.TxtVal; } set { PP.MsgSendFromAdr_Trml.TxtVal = value; } }
        public string MsgSendFromName { get { return PP.MsgSendFromName.TxtVal; } set { PP.MsgSendFromName.TxtVal = value; } }
        public string MsgSendFromName_Host { get { return PP.MsgSendFromName_Host.TxtVal; } set { PP.MsgSendFromName_Host.TxtVal = value; } }
        public string MsgSendFromName_Trml { get { return PP.MsgSendFromName_Trml.TxtVal; } set { PP.MsgSendFromName_Trml.TxtVal = value; } }
        public string MsgSendReplyToAdr { get { return PP.MsgSendReplyToAdr.TxtVal; } set { PP.MsgSendReplyToAdr.TxtVal = value; } }
        public string MsgSendReplyToAdr_Host { get { return PP.MsgSendReplyToAdr_Host.TxtVal; } set { PP.MsgSendReplyToAdr_Host.TxtVal = value; } }
        public string MsgSendReplyToAdr_Trml { get { return PP.MsgSendReplyToAdr_Trml.TxtVal; } set { PP.MsgSendReplyToAdr_Trml.TxtVal = value; } }
        public string MsgSendSubject_Host { get { return PP.MsgSendSubject_Host.TxtVal; } set { PP.MsgSendSubject_Host.TxtVal = value; } }
        public string MsgSendSubject_Trml { get { return PP.MsgSendSubject_Trml.TxtVal; } set { PP.MsgSendSubject_Trml.TxtVal = value; } }
        public string MsgTranBodyText_Host { get { return PP.MsgTranBodyText_Host.TxtVal; } set { PP.MsgTranBodyText_Host.TxtVal = value; } }
        public string MsgTranBodyText_Trml { get { return PP.MsgTranBodyText_Trml.TxtVal; } set { PP.MsgTranBodyText_Trml.TxtVal = value; } }
        public string MsgTranSubject_Host { get { return PP.MsgTranSubject_Host.TxtVal; } set { PP.MsgTranSubject_Host.TxtVal = value; } }
        public string MsgTranSubject_Trml { get { return PP.MsgTranSubject_Trml.TxtVal; } set { PP.MsgTranSubject_Trml.TxtVal = value; } }
        public bool MultiSetDelvOrder { get { return PP.MultiSetDelvOrder.BoolVal; } set { PP.MultiSetDelvOrder.BoolVal = value; } }
        public bool MultiSetHaisoOrder { get { return PP.MultiSetHaisoOrder.BoolVal; } set { PP.MultiSetHaisoOrder.BoolVal = value; } }
        public bool MultiSetHandOrder { get { return PP.MultiSetHandOrder.BoolVal; } set { PP.MultiSetHandOrder.BoolVal = value; } }
        public bool MultiSetPOrder { get { return PP.MultiSetPOrder.BoolVal; } set { PP.MultiSetPOrder.BoolVal = value; } }
        public bool MultiSetSOrder { get { return PP.MultiSetSOrder.BoolVal; } set { PP.MultiSetSOrder.BoolVal = value; } }
        public bool MultiSetSrvcOrder { get { return PP.MultiSetSrvcOrder.BoolVal; } set { PP.MultiSetSrvcOrder.BoolVal = value; } }
        public bool MultiSetTuikaOrder { get { return PP.MultiSetTuikaOrder.BoolVal; } set { PP.MultiSetTuikaOrder.BoolVal = value; } }
        public int MultipliedValueOfTrmnl { get { return PP.MultipliedValueOfTrmnl.IntVal; } set { PP.MultipliedValueOfTrmnl.IntVal = value; } }
        public string MyGroupID { get { return PP.MyGroupID.TxtVal; } set { PP.MyGroupID.TxtVal = value; } }
        public string MyLanguage { get { return PP.MyLanguage.TxtVal; } set { PP.MyLanguage.TxtVal = value; } }
        public string MyRoleName { get { return PP.MyRoleName.TxtVal; } set { PP.MyRoleName.TxtVal = value; } }
        public string MySelect1 { get { return PP.MySelect1.TxtVal; } set { PP.MySelect1.TxtVal = value; } }
        public string MySelect10 { get { return PP.MySelect10.TxtVal; } set { PP.MySelect10.TxtVal = value; } }
        public string MySelect11 { get { return PP.MySelect11.TxtVal; } set { PP.MySelect11.TxtVal = value; } }
        public string MySelect12 { get { return PP.MySelect12.TxtVal; } set { PP.MySelect12.TxtVal = value; } }
        public string MySelect13 { get { return PP.MySelect13.TxtVal; } set { PP.MySelect13.TxtVal = value; } }
        public string MySelect14 { get { return PP.MySelect14.TxtVal; } set { PP.MySelect14.TxtVal = value; } }
        public string MySelect15 { get { return PP.MySelect15.TxtVal; } set { PP.MySelect15.TxtVal = value; } }
        public string MySelect16 { get { return PP.MySelect16.TxtVal; } set { PP.MySelect16.TxtVal = value; } }
        public string MySelect17 { get { return PP.MySelect17.TxtVal; } set { PP.MySelect17.TxtVal = value; } }
        public string MySelect18 { get { return PP.MySelect18.TxtVal; } set { PP.MySelect18.TxtVal = value; } }
        public string MySelect19 { get { return PP.MySelect19.TxtVal; } set { PP.MySelect19.TxtVal = value; } }
        public string MySelect2 { get { return PP.MySelect2.TxtVal; } set { PP.MySelect2.TxtVal = value; } }
        public string MySelect20 { get { return PP.MySelect20.TxtVal; } set { PP.MySelect20.TxtVal = value; } }
        public string MySelect3 { get { return PP.MySelect3.TxtVal; } set { PP.MySelect3.TxtVal = value; } }
        public string MySelect4 { get { return PP.MySelect4.TxtVal; } set { PP.MySelect4.TxtVal = value; } }
        public string MySelect5 { get { return PP.MySelect5.TxtVal; } set { PP.MySelect5.TxtVal = value; } }
        public string MySelect6 { get { return PP.MySelect6.TxtVal; } set { PP.MySelect6.TxtVal = value; } }
        public string MySelect7 { get { return PP.MySelect7.TxtVal; } set { PP.MySelect7.TxtVal = value; } }
        public string MySelect8 { get { return PP.MySelect8.TxtVal; } set { PP.MySelect8.TxtVal = value; } }
        public string MySelect9 { get { return PP.MySelect9.TxtVal; } set { PP.MySelect9.TxtVal = value; } }
        public string MySelectVendor { get { return PP.MySelectVendor.TxtVal; } set { PP.MySelectVendor.TxtVal = value; } }
        public int NaijiKesikomi { get { return PP.NaijiKesikomi.IntVal; } set { PP.NaijiKesikomi.IntVal = value; } }
        public bool NaijiKesikomiCodeOnly { get { return PP.NaijiKesikomiCodeOnly.BoolVal; } set { PP.NaijiKesikomiCodeOnly.BoolVal = value; } }
        public string NaijiKesikomiStatus { get { return PP.NaijiKesikomiStatus.TxtVal; } set { PP.NaijiKesikomiStatus.TxtVal = value; } }
        public int NaijiSakujo { get { return PP.NaijiSakujo.IntVal; } set { PP.NaijiSakujo.IntVal = value; } }
        public int NaijiStatus { get { return PP.NaijiStatus.IntVal; } set { PP.NaijiStatus.IntVal = value; } }
        public int NameLen { get { return PP.NameLen.IntVal; } set { PP.NameLen.IntVal = value; } }
        public string NeedColorChange { get { return PP.NeedColorChange.TxtVal; } set { PP.NeedColorChange.TxtVal = value; } }
        public string NetMsg { get { return PP.NetMsg.TxtVal; } set { PP.NetMsg.TxtVal = value; } }
        public bool NoAddMasterInReading { get { return PP.NoAddMasterInReading.BoolVal; } set { PP.NoAddMasterInReading.BoolVal = value; } }
        public bool NoChakushuIfNotSufficient { get { return PP.NoChakushuIfNotSufficient.BoolVal; } set { PP.NoChakushuIfNotSufficient.BoolVal = value; } }
        public bool NoCodeCopyCCode_Trml { get { return PP.NoCodeCopyCCode_Trml.BoolVal; } set { PP.NoCodeCopyCCode_Trml.BoolVal = value; } }
        public bool NoDeleteJPick { get { return PP.NoDeleteJPick.BoolVal; } set { PP.NoDeleteJPick.BoolVal = value; } }
        public bool NoDeletePick { get { return PP.NoDeletePick.BoolVal; } set { PP.NoDeletePick.BoolVal = value; } }
        public bool NoDeleteTogo { get { return PP.NoDeleteTogo.BoolVal; } set { PP.NoDeleteTogo.BoolVal = value; } }
        public bool NoFlatFixed { get { return PP.NoFlatFixed.BoolVal; } set { PP.NoFlatFixed.BoolVal = value; } }
        public string NoFlatJyun { get { return PP.NoFlatJyun.TxtVal; } set { PP.NoFlatJyun.TxtVal = value; } }
        public bool NoInputHikiZaikBelow0 { get { return PP.NoInputHikiZaikBelow0.BoolVal; } set { PP.NoInputHikiZaikBelow0.BoolVal = value; } }
        public bool NoInputLastMonthJitu { get { return PP.NoInputLastMonthJitu.BoolVal; } set { PP.NoInputLastMonthJitu.BoolVal = value; } }
        public bool NoInputLastMonthPay { get { return PP.NoInputLastMonthPay.BoolVal; } set { PP.NoInputLastMonthPay.BoolVal = value; } }
        public bool NoInputModiWhenAkaExist { get { return PP.NoInputModiWhenAkaExist.BoolVal; } set { PP.NoInputModiWhenAkaExist.BoolVal = value; } }
        public bool NoInputNextMonthJitu { get { return PP.NoInputNextMonthJitu.BoolVal; } set { PP.NoInputNextMonthJitu.BoolVal = value; } }
        public bool NoInputNextMonthNDate { get { return PP.NoInputNextMonthNDate.BoolVal; } set { PP.NoInputNextMonthNDate.BoolVal = value; } }
        public bool NoInputShagaiPrice0 { get { return PP.NoInputShagaiPrice0.BoolVal; } set { PP.NoInputShagaiPrice0.BoolVal = value; } }
        public bool NoInputShanaiTime0 { get { return PP.NoInputShanaiTime0.BoolVal; } set { PP.NoInputShanaiTime0.BoolVal = value; } }
        public bool NoInputShouninNull { get { return PP.NoInputShouninNull.BoolVal; } set { PP.NoInputShouninNull.BoolVal = value; } }
        public bool NoInputZaikBelow0 { get { return PP.NoInputZaikBelow0.BoolVal; } set { PP.NoInputZaikBelow0.BoolVal = value; } }
        public bool NoInputZaikBelow0_Aka { get { return PP.NoInputZaikBelow0_Aka.BoolVal; } set { PP.NoInputZaikBelow0_Aka.BoolVal = value; } }
        public string NoPrintDesName { get { return PP.NoPrintDesName.TxtVal; } set { PP.NoPrintDesName.TxtVal = value; } }
        public bool NoSeachDoKanri { get { return PP.NoSeachDoKanri.BoolVal; } set { PP.NoSeachDoKanri.BoolVal = value; } }
        public bool NoSetTank0 { get { return PP.NoSetTank0.BoolVal; } set { PP.NoSetTank0.BoolVal = value; } }
        public string NoSumKeyFiled { get { return PP.NoSumKeyFiled.TxtVal; } set { PP.NoSumKeyFiled.TxtVal = value; } }
        public bool NoTransForDebug { get { return PP.NoTransForDebug.BoolVal; } set { PP.NoTransForDebug.BoolVal = value; } }
        public bool NoUseOkure { get { return PP.NoUseOkure.BoolVal; } set { PP.NoUseOkure.BoolVal = value; } }
        public bool NoUseRece { get { return PP.NoUseRece.BoolVal; } set { PP.NoUseRece.BoolVal = value; } }
        public bool NoWriteKimitu { get { return PP.NoWriteKimitu.BoolVal; } set { PP.NoWriteKimitu.BoolVal = value; } }
        public int NodeIndent { get { return PP.NodeIndent.IntVal; } set { PP.NodeIndent.IntVal = value; } }
        public bool NotCommitOnGridRowChng { get { return PP.NotCommitOnGridRowChng.BoolVal; } set { PP.NotCommitOnGridRowChng.BoolVal = value; } }
        public int NotFindBaik { get { return PP.NotFindBaik.IntVal; } set { PP.NotFindBaik.IntVal = value; } }
        public bool NotIncludeSiyouFInPrice { get { return PP.NotIncludeSiyouFInPrice.BoolVal; } set { PP.NotIncludeSiyouFInPrice.BoolVal = value; } }
        public bool NotInputJ { get { return PP.NotInputJ.BoolVal; } set { PP.NotInputJ.BoolVal = value; } }
        public bool NotUseWroteFlagOnRemoteAct { get { return PP.NotUseWroteFlagOnRemoteAct.BoolVal; } set { PP.NotUseWroteFlagOnRemoteAct.BoolVal = value; } }
        public bool NotWriteKobuhin { get { return PP.NotWriteKobuhin.BoolVal; } set { PP.NotWriteKobuhin.BoolVal = value; } }
        public bool NotWriteNouki { get { return PP.NotWriteNouki.BoolVal; } set { PP.NotWriteNouki.BoolVal = value; } }
        public bool NotWriteSeib { get { return PP.NotWriteSeib.BoolVal; } set { PP.NotWriteSeib.BoolVal = value; } }
        public string NouhJituKubu { get { return PP.NouhJituKubu.TxtVal; } set { PP.NouhJituKubu.TxtVal = value; } }
        public bool NouhTogetuzanZero { get { return PP.NouhTogetuzanZero.BoolVal; } set { PP.NouhTogetuzanZero.BoolVal = value; } }
        public int NumKeta { get { return PP.NumKeta.IntVal; } set { PP.NumKeta.IntVal = value; } }
        public int NumberingZubanLen { get { return PP.NumberingZubanLen.IntVal; } set { PP.NumberingZubanLen.IntVal = value; } }
        public string NyukTriggerExceptFld { get { return PP.NyukTriggerExceptFld.TxtVal; } set { PP.NyukTriggerExceptFld.TxtVal = value; } }
        public bool OIncToday { get { return PP.OIncToday.BoolVal; } set { PP.OIncToday.BoolVal = value; } }
        public bool OIncTodayJ { get { return PP.OIncTodayJ.BoolVal; } set { PP.OIncTodayJ.BoolVal = value; } }
        public int OffdayCaleNo { get { return PP.OffdayCaleNo.IntVal; } set { PP.OffdayCaleNo.IntVal = value; } }
        public int OiageNissuu { get { return PP.OiageNissuu.IntVal; } set { PP.OiageNissuu.IntVal = value; } }
        public int OkureGendo { get { return PP.OkureGendo.IntVal; } set { PP.OkureGendo.IntVal = value; } }
        public bool OmitKGakuShori { get { return PP.OmitKGakuShori.BoolVal; } set { PP.OmitKGakuShori.BoolVal = value; } }
        public bool OmitUGakuShori { get { return PP.OmitUGakuShori.BoolVal; } set { PP.OmitUGakuShori.BoolVal = value; } }
        public bool OpenKmoto { get { return PP.OpenKmoto.BoolVal; } set { PP.OpenKmoto.BoolVal = value; } }
        public bool OpenReadOnlyMode { get { return PP.OpenReadOnlyMode.BoolVal; } set { PP.OpenReadOnlyMode.BoolVal = value; } }
        public int OrderLen { get { return PP.OrderLen.IntVal; } set { PP.OrderLen.IntVal = value; } }
        public int OtherSeiban { get { return PP.OtherSeiban.IntVal; } set { PP.OtherSeiban.IntVal = value; } }
        public int OutputExcelFileType { get { return PP.OutputExcelFileType.IntVal; } set { PP.OutputExcelFileType.IntVal = value; } }
        public string OutputFileDirectory { get { return PP.OutputFileDirectory.TxtVal; } set { PP.OutputFileDirectory.TxtVal = value; } }
        public string PActTriggerExceptFld { get { return PP.PActTriggerExceptFld.TxtVal; } set { PP.PActTriggerExceptFld.TxtVal = value; } }
        public string PBumoColumnWidth { get { return PP.PBumoColumnWidth.TxtVal; } set { PP.PBumoColumnWidth.TxtVal = value; } }
        public int PBumoDataFontSize { get { return PP.PBumoDataFontSize.IntVal; } set { PP.PBumoDataFontSize.IntVal = value; } }
        public int PBumoDataRowHeight { get { return PP.PBumoDataRowHeight.IntVal; } set { PP.PBumoDataRowHeight.IntVal = value; } }
        public int PBumoFukaFontSize { get { return PP.PBumoFukaFontSize.IntVal; } set { PP.PBumoFukaFontSize.IntVal = value; } }
        public int PBumoFukaRowHeight { get { return PP.PBumoFukaRowHeight.IntVal; } set { PP.PBumoFukaRowHeight.IntVal = value; } }
        public string PBumoHintChange { get { return PP.PBumoHintChange.TxtVal; } set { PP.PBumoHintChange.TxtVal = value; } }
        public int PBumoKikan { get { return PP.PBumoKikan.IntVal; } set { PP.PBumoKikan.IntVal = value; } }
        public string PBumoMeisaiChange { get { return PP.PBumoMeisaiChange.TxtVal; } set { PP.PBumoMeisaiChange.TxtVal = value; } }
        public bool PBumoOpenMeisai { get { return PP.PBumoOpenMeisai.BoolVal; } set { PP.PBumoOpenMeisai.BoolVal = value; } }
        public int PEda9000 { get { return PP.PEda9000.IntVal; } set { PP.PEda9000.IntVal = value; } }
        public string PGntCrtRange { get { return PP.PGntCrtRange.TxtVal; } set { PP.PGntCrtRange.TxtVal = value; } }
        public string POP3Password_Host { get { return PP.POP3Password_Host.TxtVal; } set { PP.POP3Password_Host.TxtVal = value; } }
        public string POP3Password_Trml { get { return PP.POP3Password_Trml.TxtVal; } set { PP.POP3Password_Trml.TxtVal = value; } }
        public int POP3Port_Host { get { return PP.POP3Port_Host.IntVal; } set { PP.POP3Port_Host.IntVal = value; } }
        public int POP3Port_Trml { get { return PP.POP3Port_Trml.IntVal; } set { PP.POP3Port_Trml.IntVal = value; } }
        public string POP3ReceiveAdr_Host { get { return PP.POP3ReceiveAdr_Host.TxtVal; } set { PP.POP3ReceiveAdr_Host.TxtVal = value; } }
        public string POP3ReceiveAdr_Trml { get { return PP.POP3ReceiveAdr_Trml.TxtVal; } set { PP.POP3ReceiveAdr_Trml.TxtVal = value; } }
        public string POP3ServerName_Host { get { return PP.POP3ServerName_Host.TxtVal; } set { PP.POP3ServerName_Host.TxtVal = value; } }
        public string POP3ServerName_Trml { get { return PP.POP3ServerName_Trml.TxtVal; } set { PP.POP3ServerName_Trml.TxtVal = value; } }
        public bool POP3UseSSL_Host { get { return PP.POP3UseSSL_Host.BoolVal; } set { PP.POP3UseSSL_Host.BoolVal = value; } }
        public bool POP3UseSSL_Trml { get { return PP.POP3UseSSL_Trml.BoolVal; } set { PP.POP3UseSSL_Trml.BoolVal = value; } }
        public string POP3UserName_Host { get { return PP.POP3UserName_Host.TxtVal; } set { PP.POP3UserName_Host.TxtVal = value; } }
        public string POP3UserName_Trml { get { return PP.POP3UserName_Trml.TxtVal; } set { PP.POP3UserName_Trml.TxtVal = value; } }
        public string POPbeforeSMTPPassword { get { return PP.POPbeforeSMTPPassword.TxtVal; } set { PP.POPbeforeSMTPPassword.TxtVal = value; } }
        public int POPbeforeSMTPPort { get { return PP.POPbeforeSMTPPort.IntVal; } set { PP.POPbeforeSMTPPort.IntVal = value; } }
        public string POPbeforeSMTPServerName { get { return PP.POPbeforeSMTPServerName.TxtVal; } set { PP.POPbeforeSMTPServerName.TxtVal = value; } }
        public string POPbeforeSMTPUserName { get { return PP.POPbeforeSMTPUserName.TxtVal; } set { PP.POPbeforeSMTPUserName.TxtVal = value; } }
        public string PSeikColumnWidth { get { return PP.PSeikColumnWidth.TxtVal; } set { PP.PSeikColumnWidth.TxtVal = value; } }
        public int Par_MaxItemSuu { get { return PP.Par_MaxItemSuu.IntVal; } set { PP.Par_MaxItemSuu.IntVal = value; } }
        public int Par_StartYoubi { get { return PP.Par_StartYoubi.IntVal; } set { PP.Par_StartYoubi.IntVal = value; } }
        public int Par_WeekSaki { get { return PP.Par_WeekSaki.IntVal; } set { PP.Par_WeekSaki.IntVal = value; } }
        public int Par_WeekSuu { get { return PP.Par_WeekSuu.IntVal; } set { PP.Par_WeekSuu.IntVal = value; } }
        public string PayaTriggerExceptFld { get { return PP.PayaTriggerExceptFld.TxtVal; } set { PP.PayaTriggerExceptFld.TxtVal = value; } }
        public int PeriodCale { get { return PP.PeriodCale.IntVal; } set { PP.PeriodCale.IntVal = value; } }
        public int PeriodCurrRate { get { return PP.PeriodCurrRate.IntVal; } set { PP.PeriodCurrRate.IntVal = value; } }
        public int PeriodFuryou { get { return PP.PeriodFuryou.IntVal; } set { PP.PeriodFuryou.IntVal = value; } }
        public int PeriodGaku { get { return PP.PeriodGaku.IntVal; } set { PP.PeriodGaku.IntVal = value; } }
        public int PeriodHyoujiGaku { get { return PP.PeriodHyoujiGaku.IntVal; } set { PP.PeriodHyoujiGaku.IntVal = value; } }
        public int PeriodHyoujiTanka { get { return PP.PeriodHyoujiTanka.IntVal; } set { PP.PeriodHyoujiTanka.IntVal = value; } }
        public int PeriodKanzan { get { return PP.PeriodKanzan.IntVal; } set { PP.PeriodKanzan.IntVal = value; } }
        public int PeriodLead { get { return PP.PeriodLead.IntVal; } set { PP.PeriodLead.IntVal = value; } }
        public int PeriodLoad { get { return PP.PeriodLoad.IntVal; } set { PP.PeriodLoad.IntVal = value; } }
        public int PeriodRate { get { return PP.PeriodRate.IntVal; } set { PP.PeriodRate.IntVal = value; } }
        public int PeriodSiyou { get { return PP.PeriodSiyou.IntVal; } set { PP.PeriodSiyou.IntVal = value; } }
        public int PeriodTanka { get { return PP.PeriodTanka.IntVal; } set { PP.PeriodTanka.IntVal = value; } }
        public int PeriodTaxRate { get { return PP.PeriodTaxRate.IntVal; } set { PP.PeriodTaxRate.IntVal = value; } }
        public int PeriodTime { get { return PP.PeriodTime.IntVal; } set { PP.PeriodTime.IntVal = value; } }
        public int PeriodVol { get { return PP.PeriodVol.IntVal; } set { PP.PeriodVol.IntVal = value; } }
        public bool PermitBlankPassword { get { return PP.PermitBlankPassword.BoolVal; } set { PP.PermitBlankPassword.BoolVal = value; } }
        public bool PermitMoveToOverMikakuValOnSlip { get { return PP.PermitMoveToOverMikakuValOnSlip.BoolVal; } set { PP.PermitMoveToOverMikakuValOnSlip.BoolVal = value; } }
        public int PickSakuseiCaleN { get { return PP.PickSakuseiCaleN.IntVal; } set { PP.PickSakuseiCaleN.IntVal = value; } }
        public int PickSakuseiCaleNJPick { get { return PP.PickSakuseiCaleNJPick.IntVal; } set { PP.PickSakuseiCaleNJPick.IntVal = value; } }
        public int PickSakuseiKikan { get { return PP.PickSakuseiKikan.IntVal; } set { PP.PickSakuseiKikan.IntVal = value; } }
        public int PickSakuseiKikanJPick { get { return PP.PickSakuseiKikanJPick.IntVal; } set { PP.PickSakuseiKikanJPick.IntVal = value; } }
        public string PlantID { get { return PP.PlantID.TxtVal; } set { PP.PlantID.TxtVal = value; } }
        public string PrintCSVFileEncode { get { return PP.PrintCSVFileEncode.TxtVal; } set { PP.PrintCSVFileEncode.TxtVal = value; } }
        public int PrintDaysBGant { get { return PP.PrintDaysBGant.IntVal; } set { PP.PrintDaysBGant.IntVal = value; } }
        public int PrintFontSize { get { return PP.PrintFontSize.IntVal; } set { PP.PrintFontSize.IntVal = value; } }
        public int PrintFontSizeBGant { get { return PP.PrintFontSizeBGant.IntVal; } set { PP.PrintFontSizeBGant.IntVal = value; } }
        public int PrintFontSizeBGantBody { get { return PP.PrintFontSizeBGantBody.IntVal; } set { PP.PrintFontSizeBGantBody.IntVal = value; } }
        public bool PrintMTime { get { return PP.PrintMTime.BoolVal; } set { PP.PrintMTime.BoolVal = value; } }
        public string PrintMargin { get { return PP.PrintMargin.TxtVal; } set { PP.PrintMargin.TxtVal = value; } }
        public int PrintMituIndent { get { return PP.PrintMituIndent.IntVal; } set { PP.PrintMituIndent.IntVal = value; } }
        public string PrintMituSumNameCrlf { get { return PP.PrintMituSumNameCrlf.TxtVal; } set { PP.PrintMituSumNameCrlf.TxtVal = value; } }
        public bool PrintMituWriteSubTotal { get { return PP.PrintMituWriteSubTotal.BoolVal; } set { PP.PrintMituWriteSubTotal.BoolVal = value; } }
        public bool PrintSagyKout { get { return PP.PrintSagyKout.BoolVal; } set { PP.PrintSagyKout.BoolVal = value; } }
        public bool PrintShukkaDenpWithLoadDenp { get { return PP.PrintShukkaDenpWithLoadDenp.BoolVal; } set { PP.PrintShukkaDenpWithLoadDenp.BoolVal = value; } }
        public string PrintSumField { get { return PP.PrintSumField.TxtVal; } set { PP.PrintSumField.TxtVal = value; } }
        public bool PrintSumRowBy1Key { get { return PP.PrintSumRowBy1Key.BoolVal; } set { PP.PrintSumRowBy1Key.BoolVal = value; } }
        public bool PrintSumRowMaster { get { return PP.PrintSumRowMaster.BoolVal; } set { PP.PrintSumRowMaster.BoolVal = value; } }
        public int PrintTreeDatePos { get { return PP.PrintTreeDatePos.IntVal; } set { PP.PrintTreeDatePos.IntVal = value; } }
        public int PrintTreeNamePos { get { return PP.PrintTreeNamePos.IntVal; } set { PP.PrintTreeNamePos.IntVal = value; } }
        public int PrintTreePOrderPos { get { return PP.PrintTreePOrderPos.IntVal; } set { PP.PrintTreePOrderPos.IntVal = value; } }
        public int PrintTreeSeibVolPos { get { return PP.PrintTreeSeibVolPos.IntVal; } set { PP.PrintTreeSeibVolPos.IntVal = value; } }
        public int PrintTreeVolPos { get { return PP.PrintTreeVolPos.IntVal; } set { PP.PrintTreeVolPos.IntVal = value; } }
        public int PrintTreeklPos { get { return PP.PrintTreeklPos.IntVal; } set { PP.PrintTreeklPos.IntVal = value; } }
        public int Priority { get { return PP.Priority.IntVal; } set { PP.Priority.IntVal = value; } }
        public int Priority_Host { get { return PP.Priority_Host.IntVal; } set { PP.Priority_Host.IntVal = value; } }
        public int Priority_Trml { get { return PP.Priority_Trml.IntVal; } set { PP.Priority_Trml.IntVal = value; } }
        public bool PrnDateSL { get { return PP.PrnDateSL.BoolVal; } set { PP.PrnDateSL.BoolVal = value; } }
        public bool PrnDoComma { get { return PP.PrnDoComma.BoolVal; } set { PP.PrnDoComma.BoolVal = value; } }
        public bool ProjSlipHikiateOfNoSeihin { get { return PP.ProjSlipHikiateOfNoSeihin.BoolVal; } set { PP.ProjSlipHikiateOfNoSeihin.BoolVal = value; } }
        public bool ProtectUnderZaikVal { get { return PP.ProtectUnderZaikVal.BoolVal; } set { PP.ProtectUnderZaikVal.BoolVal = value; } }
        public bool PrtsDataChanged { get { return PP.PrtsDataChanged.BoolVal; } set { PP.PrtsDataChanged.BoolVal = value; } }
        public bool PrtsFuryouShowHikimoto { get { return PP.PrtsFuryouShowHikimoto.BoolVal; } set { PP.PrtsFuryouShowHikimoto.BoolVal = value; } }
        public string PrtsTriggerExceptFld { get { return PP.PrtsTriggerExceptFld.TxtVal; } set { PP.PrtsTriggerExceptFld.TxtVal = value; } }
        public int PullDownCount { get { return PP.PullDownCount.IntVal; } set { PP.PullDownCount.IntVal = value; } }
        public string RActTriggerExceptFld { get { return PP.RActTriggerExceptFld.TxtVal; } set { PP.RActTriggerExceptFld.TxtVal = value; } }
        public string RHokan { get { return PP.RHokan.TxtVal; } set { PP.RHokan.TxtVal = value; } }
        public string RJitu { get { return PP.RJitu.TxtVal; } set { PP.RJitu.TxtVal = value; } }
        public string RKVol { get { return PP.RKVol.TxtVal; } set { PP.RKVol.TxtVal = value; } }
        public bool ReTakeBaikZero { get { return PP.ReTakeBaikZero.BoolVal; } set { PP.ReTakeBaikZero.BoolVal = value; } }
        public string ReadCSVDataAsStr { get { return PP.ReadCSVDataAsStr.TxtVal; } set { PP.ReadCSVDataAsStr.TxtVal = value; } }
        public string ReadFileForInfo { get { return PP.ReadFileForInfo.TxtVal; } set { PP.ReadFileForInfo.TxtVal = value; } }
        public string ReadFileForTaihi { get { return PP.ReadFileForTaihi.TxtVal; } set { PP.ReadFileForTaihi.TxtVal = value; } }
        public string ReadFolder { get { return PP.ReadFolder.TxtVal; } set { PP.ReadFolder.TxtVal = value; } }
        public string ReadFolderForInfo { get { return PP.ReadFolderForInfo.TxtVal; } set { PP.ReadFolderForInfo.TxtVal = value; } }
        public string ReadFolderForTaihi { get { return PP.ReadFolderForTaihi.TxtVal; } set { PP.ReadFolderForTaihi.TxtVal = value; } }
        public bool ReadHeaderBetumei { get { return PP.ReadHeaderBetumei.BoolVal; } set { PP.ReadHeaderBetumei.BoolVal = value; } }
        public bool ReadOnlyGridOnly { get { return PP.ReadOnlyGridOnly.BoolVal; } set { PP.ReadOnlyGridOnly.BoolVal = value; } }
        public bool ReadOrCalcDateJ { get { return PP.ReadOrCalcDateJ.BoolVal; } set { PP.ReadOrCalcDateJ.BoolVal = value; } }
        public string ReadPrintCtrlVal { get { return PP.ReadPrintCtrlVal.TxtVal; } set { PP.ReadPrintCtrlVal.TxtVal = value; } }
        public bool ReadTSV { get { return PP.ReadTSV.BoolVal; } set { PP.ReadTSV.BoolVal = value; } }
        public string ReadTextEncoding { get { return PP.ReadTextEncoding.TxtVal; } set { PP.ReadTextEncoding.TxtVal = value; } }
        public string ReadTextFiles { get { return PP.ReadTextFiles.TxtVal; } set { PP.ReadTextFiles.TxtVal = value; } }
        public string ReadTransTextFiles { get { return PP.ReadTransTextFiles.TxtVal; } set { PP.ReadTransTextFiles.TxtVal = value; } }
        public string ReceTableName { get { return PP.ReceTableName.TxtVal; } set { PP.ReceTableName.TxtVal = value; } }
        public string ReceTriggerExceptFld { get { return PP.ReceTriggerExceptFld.TxtVal; } set { PP.ReceTriggerExceptFld.TxtVal = value; } }
        public string ReceiveDataFolder_Host { get { return PP.ReceiveDataFolder_Host.TxtVal; } set { PP.ReceiveDataFolder_Host.TxtVal = value; } }
        public string ReceiveDataFolder_Trml { get { return PP.ReceiveDataFolder_Trml.TxtVal; } set { PP.ReceiveDataFolder_Trml.TxtVal = value; } }
        public string RecessTime { get { return PP.RecessTime.TxtVal; } set { PP.RecessTime.TxtVal = value; } }
        public bool RemakeLotPOrder { get { return PP.RemakeLotPOrder.BoolVal; } set { PP.RemakeLotPOrder.BoolVal = value; } }
        public string RequiredColorChange { get { return PP.RequiredColorChange.TxtVal; } set { PP.RequiredColorChange.TxtVal = value; } }
        public bool RequiresExpDateKoutei { get { return PP.RequiresExpDateKoutei.BoolVal; } set { PP.RequiresExpDateKoutei.BoolVal = value; } }
        public int RirekiHikiateAfterJituInpt { get { return PP.RirekiHikiateAfterJituInpt.IntVal; } set { PP.RirekiHikiateAfterJituInpt.IntVal = value; } }
        public bool RirekiHikiateByKeshikomi { get { return PP.RirekiHikiateByKeshikomi.BoolVal; } set { PP.RirekiHikiateByKeshikomi.BoolVal = value; } }
        public bool RirekiHikiateByManual { get { return PP.RirekiHikiateByManual.BoolVal; } set { PP.RirekiHikiateByManual.BoolVal = value; } }
        public int RirekiHikiateType { get { return PP.RirekiHikiateType.IntVal; } set { PP.RirekiHikiateType.IntVal = value; } }
        public int RirekiHokanNissuu { get { return PP.RirekiHokanNissuu.IntVal; } set { PP.RirekiHokanNissuu.IntVal = value; } }
        public int RirekiSedaiSuu { get { return PP.RirekiSedaiSuu.IntVal; } set { PP.RirekiSedaiSuu.IntVal = value; } }
        public bool RirekiShowHikimoto { get { return PP.RirekiShowHikimoto.BoolVal; } set { PP.RirekiShowHikimoto.BoolVal = value; } }
        public string SActTriggerExceptFld { get { return PP.SActTriggerExceptFld.TxtVal; } set { PP.SActTriggerExceptFld.TxtVal = value; } }
        public bool SIncToday { get { return PP.SIncToday.BoolVal; } set { PP.SIncToday.BoolVal = value; } }
        public bool SIncTodayJ { get { return PP.SIncTodayJ.BoolVal; } set { PP.SIncTodayJ.BoolVal = value; } }
        public string SKubu13Color { get { return PP.SKubu13Color.TxtVal; } set { PP.SKubu13Color.TxtVal = value; } }
        public string SKubu15Color { get { return PP.SKubu15Color.TxtVal; } set { PP.SKubu15Color.TxtVal = value; } }
        public string SMTPPassword { get { return PP.SMTPPassword.TxtVal; } set { PP.SMTPPassword.TxtVal = value; } }
        public string SMTPPassword_Host { get { return PP.SMTPPassword_Host.TxtVal; } set { PP.SMTPPassword_Host.TxtVal = value; } }
        public string SMTPPassword_Trml { get { return PP.SMTPPassword_Trml.TxtVal; } set { PP.SMTPPassword_Trml.TxtVal = value; } }
        public int SMTPPort { get { return PP.SMTPPort.IntVal; } set { PP.SMTPPort.IntVal = value; } }
        public int SMTPPort_Host { get { return PP.SMTPPort_Host.IntVal; } set { PP.SMTPPort_Host.IntVal = value; } }
        public int SMTPPort_Trml { get { return PP.SMTPPort_Trml.IntVal; } set { PP.SMTPPort_Trml.IntVal = value; } }
        public string SMTPServerName { get { return PP.SMTPServerName.TxtVal; } set { PP.SMTPServerName.TxtVal = value; } }
        public string SMTPServerName_Host { get { return PP.SMTPServerName_Host.TxtVal; } set { PP.SMTPServerName_Host.TxtVal = value; } }
        public string SMTPServerName_Trml { get { return PP.SMTPServerName_Trml.TxtVal; } set { PP.SMTPServerName_Trml.TxtVal = value; } }
        public bool SMTPUsePOPbeforeSMTP { get { return PP.SMTPUsePOPbeforeSMTP.BoolVal; } set { PP.SMTPUsePOPbeforeSMTP.BoolVal = value; } }
        public bool SMTPUsePOPbeforeSMTP_Host { get { return PP.SMTPUsePOPbeforeSMTP_Host.BoolVal; } set { PP.SMTPUsePOPbeforeSMTP_Host.BoolVal = value; } }
        public bool SMTPUsePOPbeforeSMTP_Trml { get { return PP.SMTPUsePOPbeforeSMTP_Trml.BoolVal; } set { PP.SMTPUsePOPbeforeSMTP_Trml.BoolVal = value; } }
        public bool SMTPUseSMTPAuthenticate { get { return PP.SMTPUseSMTPAuthenticate.BoolVal; } set { PP.SMTPUseSMTPAuthenticate.BoolVal = value; } }
        public bool SMTPUseSMTPAuthenticate_Host { get { return PP.SMTPUseSMTPAuthenticate_Host.BoolVal; } set { PP.SMTPUseSMTPAuthenticate_Host.BoolVal = value; } }
        public bool SMTPUseSMTPAuthenticate_Trml { get { return PP.SMTPUseSMTPAuthenticate_Trml.BoolVal; } set { PP.SMTPUseSMTPAuthenticate_Trml.BoolVal = value; } }
        public bool SMTPUseSSL { get { return PP.SMTPUseSSL.BoolVal; } set { PP.SMTPUseSSL.BoolVal = value; } }
        public bool SMTPUseSSL_Host { get { return PP.SMTPUseSSL_Host.BoolVal; } set { PP.SMTPUseSSL_Host.BoolVal = value; } }
        public bool SMTPUseSSL_Trml { get { return PP.SMTPUseSSL_Trml.BoolVal; } set { PP.SMTPUseSSL_Trml.BoolVal = value; } }
        public string SMTPUserName { get { return PP.SMTPUserName.TxtVal; } set { PP.SMTPUserName.TxtVal = value; } }
        public string SMTPUserName_Host { get { return PP.SMTPUserName_Host.TxtVal; } set { PP.SMTPUserName_Host.TxtVal = value; } }
        public string SMTPUserName_Trml { get { return PP.SMTPUserName_Trml.TxtVal; } set { PP.SMTPUserName_Trml.TxtVal = value; } }
        public string STumiDate { get { return PP.STumiDate.TxtVal; } set { PP.STumiDate.TxtVal = value; } }
        public bool SakiZaikHanei { get { return PP.SakiZaikHanei.BoolVal; } set { PP.SakiZaikHanei.BoolVal = value; } }
        public bool SakiZaikHaneiJPick { get { return PP.SakiZaikHaneiJPick.BoolVal; } set { PP.SakiZaikHaneiJPick.BoolVal = value; } }
        public int Sakiyuki { get { return PP.Sakiyuki.IntVal; } set { PP.Sakiyuki.IntVal = value; } }
        public int SakiyukiJ { get { return PP.SakiyukiJ.IntVal; } set { PP.SakiyukiJ.IntVal = value; } }
        public int SakuseiKikan { get { return PP.SakuseiKikan.IntVal; } set { PP.SakuseiKikan.IntVal = value; } }
        public int SakuseiKikanJ { get { return PP.SakuseiKikanJ.IntVal; } set { PP.SakuseiKikanJ.IntVal = value; } }
        public string SchemaFMRP { get { return PP.SchemaFMRP.TxtVal; } set { PP.SchemaFMRP.TxtVal = value; } }
        public string SchemaFuku { get { return PP.SchemaFuku.TxtVal; } set { PP.SchemaFuku.TxtVal = value; } }
        public bool Search255NoFMRP { get { return PP.Search255NoFMRP.BoolVal; } set { PP.Search255NoFMRP.BoolVal = value; } }
        public int SearchByJDate { get { return PP.SearchByJDate.IntVal; } set { PP.SearchByJDate.IntVal = value; } }
        public bool SearchByNouba { get { return PP.SearchByNouba.BoolVal; } set { PP.SearchByNouba.BoolVal = value; } }
        public int SearchFrmDousa { get { return PP.SearchFrmDousa.IntVal; } set { PP.SearchFrmDousa.IntVal = value; } }
        public bool SearchPrtsByNDate { get { return PP.SearchPrtsByNDate.BoolVal; } set { PP.SearchPrtsByNDate.BoolVal = value; } }
        public bool SearchTankByWcode { get { return PP.SearchTankByWcode.BoolVal; } set { PP.SearchTankByWcode.BoolVal = value; } }
        public int SearchTankDateHouhou { get { return PP.SearchTankDateHouhou.IntVal; } set { PP.SearchTankDateHouhou.IntVal = value; } }
        public string SectTriggerExceptFld { get { return PP.SectTriggerExceptFld.TxtVal; } set { PP.SectTriggerExceptFld.TxtVal = value; } }
        public int SeibDDMode { get { return PP.SeibDDMode.IntVal; } set { PP.SeibDDMode.IntVal = value; } }
        public bool SeibDelChk { get { return PP.SeibDelChk.BoolVal; } set { PP.SeibDelChk.BoolVal = value; } }
        public bool SeibHikiateOnlySameOpt { get { return PP.SeibHikiateOnlySameOpt.BoolVal; } set { PP.SeibHikiateOnlySameOpt.BoolVal = value; } }
        public bool SeibTenkaiMakeHikiZero { get { return PP.SeibTenkaiMakeHikiZero.BoolVal; } set { PP.SeibTenkaiMakeHikiZero.BoolVal = value; } }
        public int SeibTenkaiManualMode { get { return PP.SeibTenkaiManualMode.IntVal; } set { PP.SeibTenkaiManualMode.IntVal = value; } }
        public int SeibTenkaiMode { get { return PP.SeibTenkaiMode.IntVal; } set { PP.SeibTenkaiMode.IntVal = value; } }
        public bool SeibTuikaMode { get { return PP.SeibTuikaMode.BoolVal; } set { PP.SeibTuikaMode.BoolVal = value; } }
        public int SeibanHikiKVolDecreaseTypeOnFrm { get { return PP.SeibanHikiKVolDecreaseTypeOnFrm.IntVal; } set { PP.SeibanHikiKVolDecreaseTypeOnFrm.IntVal = value; } }
        public int SeibanHikiKVolDecreaseTypeOnTextRead { get { return PP.SeibanHikiKVolDecreaseTypeOnTextRead.IntVal; } set { PP.SeibanHikiKVolDecreaseTypeOnTextRead.IntVal = value; } }
        public int SeibanLen { get { return PP.SeibanLen.IntVal; } set { PP.SeibanLen.IntVal = value; } }
        public int SeibanRedRitu { get { return PP.SeibanRedRitu.IntVal; } set { PP.SeibanRedRitu.IntVal = value; } }
        public int SeikByDayWriteKikan { get { return PP.SeikByDayWriteKikan.IntVal; } set { PP.SeikByDayWriteKikan.IntVal = value; } }
        public int SeisanJituBtnHyouji { get { return PP.SeisanJituBtnHyouji.IntVal; } set { PP.SeisanJituBtnHyouji.IntVal = value; } }
        public bool SelectFuseiData { get { return PP.SelectFuseiData.BoolVal; } set { PP.SelectFuseiData.BoolVal = value; } }
        public string SendDataFolder_Host { get { return PP.SendDataFolder_Host.TxtVal; } set { PP.SendDataFolder_Host.TxtVal = value; } }
        public string SendDataFolder_Trml { get { return PP.SendDataFolder_Trml.TxtVal; } set { PP.SendDataFolder_Trml.TxtVal = value; } }
        public bool SerachJikaShagai { get { return PP.SerachJikaShagai.BoolVal; } set { PP.SerachJikaShagai.BoolVal = value; } }
        public bool SerachTankShanai { get { return PP.SerachTankShanai.BoolVal; } set { PP.SerachTankShanai.BoolVal = value; } }
        public bool SerchTankByTvol { get { return PP.SerchTankByTvol.BoolVal; } set { PP.SerchTankByTvol.BoolVal = value; } }
        public string ServerFMRP { get { return PP.ServerFMRP.TxtVal; } set { PP.ServerFMRP.TxtVal = value; } }
        public string ServerFuku { get { return PP.ServerFuku.TxtVal; } set { PP.ServerFuku.TxtVal = value; } }
        public bool SetATumiPriceCheck { get { return PP.SetATumiPriceCheck.BoolVal; } set { PP.SetATumiPriceCheck.BoolVal = value; } }
        public bool SetBikouToSlip { get { return PP.SetBikouToSlip.BoolVal; } set { PP.SetBikouToSlip.BoolVal = value; } }
        public bool SetDefaultASumPrice { get { return PP.SetDefaultASumPrice.BoolVal; } set { PP.SetDefaultASumPrice.BoolVal = value; } }
        public bool SetDefaultATumiPrice { get { return PP.SetDefaultATumiPrice.BoolVal; } set { PP.SetDefaultATumiPrice.BoolVal = value; } }
        public bool SetEditValOnSearchFrm { get { return PP.SetEditValOnSearchFrm.BoolVal; } set { PP.SetEditValOnSearchFrm.BoolVal = value; } }
        public bool SetHDateToTodayInDelv { get { return PP.SetHDateToTodayInDelv.BoolVal; } set { PP.SetHDateToTodayInDelv.BoolVal = value; } }
        public bool SetMachineDate { get { return PP.SetMachineDate.BoolVal; } set { PP.SetMachineDate.BoolVal = value; } }
        public bool SetMouseSeiban { get { return PP.SetMouseSeiban.BoolVal; } set { PP.SetMouseSeiban.BoolVal = value; } }
        public bool SetPanelHeaderColor { get { return PP.SetPanelHeaderColor.BoolVal; } set { PP.SetPanelHeaderColor.BoolVal = value; } }
        public bool SetPickSakiVendor { get { return PP.SetPickSakiVendor.BoolVal; } set { PP.SetPickSakiVendor.BoolVal = value; } }
        public bool SetPrintDirection { get { return PP.SetPrintDirection.BoolVal; } set { PP.SetPrintDirection.BoolVal = value; } }
        public bool SetPrintDirectionBGant { get { return PP.SetPrintDirectionBGant.BoolVal; } set { PP.SetPrintDirectionBGant.BoolVal = value; } }
        public bool SetProjNavi2 { get { return PP.SetProjNavi2.BoolVal; } set { PP.SetProjNavi2.BoolVal = value; } }
        public bool SetSameBumo { get { return PP.SetSameBumo.BoolVal; } set { PP.SetSameBumo.BoolVal = value; } }
        public bool SetSameDate { get { return PP.SetSameDate.BoolVal; } set { PP.SetSameDate.BoolVal = value; } }
        public bool SetSameHokan { get { return PP.SetSameHokan.BoolVal; } set { PP.SetSameHokan.BoolVal = value; } }
        public bool SetSameItemSamePriceOnReCalc { get { return PP.SetSameItemSamePriceOnReCalc.BoolVal; } set { PP.SetSameItemSamePriceOnReCalc.BoolVal = value; } }
        public bool SetSameKVol { get { return PP.SetSameKVol.BoolVal; } set { PP.SetSameKVol.BoolVal = value; } }
        public bool SetSameVendor { get { return PP.SetSameVendor.BoolVal; } set { PP.SetSameVendor.BoolVal = value; } }
        public bool SetSeibNDate { get { return PP.SetSeibNDate.BoolVal; } set { PP.SetSeibNDate.BoolVal = value; } }
        public bool SetSeikColor { get { return PP.SetSeikColor.BoolVal; } set { PP.SetSeikColor.BoolVal = value; } }
        public int SetSeisanKikan { get { return PP.SetSeisanKikan.IntVal; } set { PP.SetSeisanKikan.IntVal = value; } }
        public int SetSeisanMaxCount { get { return PP.SetSeisanMaxCount.IntVal; } set { PP.SetSeisanMaxCount.IntVal = value; } }
        public int SetTanaZen { get { return PP.SetTanaZen.IntVal; } set { PP.SetTanaZen.IntVal = value; } }
        public bool SetTransactionOneRecord { get { return PP.SetTransactionOneRecord.BoolVal; } set { PP.SetTransactionOneRecord.BoolVal = value; } }
        public bool SetTransactionOneRecordTana { get { return PP.SetTransactionOneRecordTana.BoolVal; } set { PP.SetTransactionOneRecordTana.BoolVal = value; } }
        public bool SetZaikJitu { get { return PP.SetZaikJitu.BoolVal; } set { PP.SetZaikJitu.BoolVal = value; } }
        public int SetZaikTana { get { return PP.SetZaikTana.IntVal; } set { PP.SetZaikTana.IntVal = value; } }
        public int SetZaikTanaLot { get { return PP.SetZaikTanaLot.IntVal; } set { PP.SetZaikTanaLot.IntVal = value; } }
        public string Shift10Start { get { return PP.Shift10Start.TxtVal; } set { PP.Shift10Start.TxtVal = value; } }
        public string Shift11Start { get { return PP.Shift11Start.TxtVal; } set { PP.Shift11Start.TxtVal = value; } }
        public string Shift12Start { get { return PP.Shift12Start.TxtVal; } set { PP.Shift12Start.TxtVal = value; } }
        public string Shift1Start { get { return PP.Shift1Start.TxtVal; } set { PP.Shift1Start.TxtVal = value; } }
        public string Shift2Start { get { return PP.Shift2Start.TxtVal; } set { PP.Shift2Start.TxtVal = value; } }
        public string Shift3Start { get { return PP.Shift3Start.TxtVal; } set { PP.Shift3Start.TxtVal = value; } }
        public string Shift4Start { get { return PP.Shift4Start.TxtVal; } set { PP.Shift4Start.TxtVal = value; } }
        public string Shift5Start { get { return PP.Shift5Start.TxtVal; } set { PP.Shift5Start.TxtVal = value; } }
        public string Shift6Start { get { return PP.Shift6Start.TxtVal; } set { PP.Shift6Start.TxtVal = value; } }
        public string Shift7Start { get { return PP.Shift7Start.TxtVal; } set { PP.Shift7Start.TxtVal = value; } }
        public string Shift8Start { get { return PP.Shift8Start.TxtVal; } set { PP.Shift8Start.TxtVal = value; } }
        public string Shift9Start { get { return PP.Shift9Start.TxtVal; } set { PP.Shift9Start.TxtVal = value; } }
        public bool ShowCanStartZaikSum { get { return PP.ShowCanStartZaikSum.BoolVal; } set { PP.ShowCanStartZaikSum.BoolVal = value; } }
        public bool ShowCanVol { get { return PP.ShowCanVol.BoolVal; } set { PP.ShowCanVol.BoolVal = value; } }
        public bool ShowDelBtnInDelv { get { return PP.ShowDelBtnInDelv.BoolVal; } set { PP.ShowDelBtnInDelv.BoolVal = value; } }
        public bool ShowJituLine { get { return PP.ShowJituLine.BoolVal; } set { PP.ShowJituLine.BoolVal = value; } }
        public bool ShowJyogaiZaikOnMultiHiki { get { return PP.ShowJyogaiZaikOnMultiHiki.BoolVal; } set { PP.ShowJyogaiZaikOnMultiHiki.BoolVal = value; } }
        public bool ShowPrtsTreeAliveOnly { get { return PP.ShowPrtsTreeAliveOnly.BoolVal; } set { PP.ShowPrtsTreeAliveOnly.BoolVal = value; } }
        public bool ShowPull { get { return PP.ShowPull.BoolVal; } set { PP.ShowPull.BoolVal = value; } }
        public bool ShowPullMaeKout { get { return PP.ShowPullMaeKout.BoolVal; } set { PP.ShowPullMaeKout.BoolVal = value; } }
        public bool ShowReceChkLine { get { return PP.ShowReceChkLine.BoolVal; } set { PP.ShowReceChkLine.BoolVal = value; } }
        public bool ShowRemakeHikiMsg { get { return PP.ShowRemakeHikiMsg.BoolVal; } set { PP.ShowRemakeHikiMsg.BoolVal = value; } }
        public bool ShowSeikeiSusumi { get { return PP.ShowSeikeiSusumi.BoolVal; } set { PP.ShowSeikeiSusumi.BoolVal = value; } }
        public bool ShowSlipChkLine { get { return PP.ShowSlipChkLine.BoolVal; } set { PP.ShowSlipChkLine.BoolVal = value; } }
        public bool ShowSonotaLine { get { return PP.ShowSonotaLine.BoolVal; } set { PP.ShowSonotaLine.BoolVal = value; } }
        public bool ShowSyukkeiSusumi { get { return PP.ShowSyukkeiSusumi.BoolVal; } set { PP.ShowSyukkeiSusumi.BoolVal = value; } }
        public int ShukkaDenpCaleN { get { return PP.ShukkaDenpCaleN.IntVal; } set { PP.ShukkaDenpCaleN.IntVal = value; } }
        public int ShukkaDenpTerm { get { return PP.ShukkaDenpTerm.IntVal; } set { PP.ShukkaDenpTerm.IntVal = value; } }
        public int ShukkoHanei { get { return PP.ShukkoHanei.IntVal; } set { PP.ShukkoHanei.IntVal = value; } }
        public int ShutDownTime { get { return PP.ShutDownTime.IntVal; } set { PP.ShutDownTime.IntVal = value; } }
        public string SikaJituKubu { get { return PP.SikaJituKubu.TxtVal; } set { PP.SikaJituKubu.TxtVal = value; } }
        public string SikaJituKubuHojyo { get { return PP.SikaJituKubuHojyo.TxtVal; } set { PP.SikaJituKubuHojyo.TxtVal = value; } }
        public int SikaZaikMentType { get { return PP.SikaZaikMentType.IntVal; } set { PP.SikaZaikMentType.IntVal = value; } }
        public decimal SikaZaikRate { get { return PP.SikaZaikRate.DcmVal; } set { PP.SikaZaikRate.DcmVal = value; } }
        public int SizaiJituBtnHyouji { get { return PP.SizaiJituBtnHyouji.IntVal; } set { PP.SizaiJituBtnHyouji.IntVal = value; } }
        public int SizeKaiuriHeader { get { return PP.SizeKaiuriHeader.IntVal; } set { PP.SizeKaiuriHeader.IntVal = value; } }
        public bool SkipFieldCaption { get { return PP.SkipFieldCaption.BoolVal; } set { PP.SkipFieldCaption.BoolVal = value; } }
        public string SkubuTitle0 { get { return PP.SkubuTitle0.TxtVal; } set { PP.SkubuTitle0.TxtVal = value; } }
        public string SkubuTitle1 { get { return PP.SkubuTitle1.TxtVal; } set { PP.SkubuTitle1.TxtVal = value; } }
        public string SkubuTitle2 { get { return PP.SkubuTitle2.TxtVal; } set { PP.SkubuTitle2.TxtVal = value; } }
        public string SkubuTitle3 { get { return PP.SkubuTitle3.TxtVal; } set { PP.SkubuTitle3.TxtVal = value; } }
        public string SkubuTitle4 { get { return PP.SkubuTitle4.TxtVal; } set { PP.SkubuTitle4.TxtVal = value; } }
        public string SkubuTitle5 { get { return PP.SkubuTitle5.TxtVal; } set { PP.SkubuTitle5.TxtVal = value; } }
        public string SkubuTitle6 { get { return PP.SkubuTitle6.TxtVal; } set { PP.SkubuTitle6.TxtVal = value; } }
        public string SkubuTitle7 { get { return PP.SkubuTitle7.TxtVal; } set { PP.SkubuTitle7.TxtVal = value; } }
        public string SkubuTitle8 { get { return PP.SkubuTitle8.TxtVal; } set { PP.SkubuTitle8.TxtVal = value; } }
        public string SkubuTitle9 { get { return PP.SkubuTitle9.TxtVal; } set { PP.SkubuTitle9.TxtVal = value; } }
        public string SkyuJigyousyaNumber { get { return PP.SkyuJigyousyaNumber.TxtVal; } set { PP.SkyuJigyousyaNumber.TxtVal = value; } }
        public string SkyuTriggerExceptFld { get { return PP.SkyuTriggerExceptFld.TxtVal; } set { PP.SkyuTriggerExceptFld.TxtVal = value; } }
        public string SlipTriggerExceptFld { get { return PP.SlipTriggerExceptFld.TxtVal; } set { PP.SlipTriggerExceptFld.TxtVal = value; } }
        public bool SokoAutoAddNouba { get { return PP.SokoAutoAddNouba.BoolVal; } set { PP.SokoAutoAddNouba.BoolVal = value; } }
        public bool SokoHanei { get { return PP.SokoHanei.BoolVal; } set { PP.SokoHanei.BoolVal = value; } }
        public bool SonotaHanei { get { return PP.SonotaHanei.BoolVal; } set { PP.SonotaHanei.BoolVal = value; } }
        public bool SonotaHaneiJ { get { return PP.SonotaHaneiJ.BoolVal; } set { PP.SonotaHaneiJ.BoolVal = value; } }
        public bool SonotaHaneiSeiban { get { return PP.SonotaHaneiSeiban.BoolVal; } set { PP.SonotaHaneiSeiban.BoolVal = value; } }
        public string SortFieldOfTreeView { get { return PP.SortFieldOfTreeView.TxtVal; } set { PP.SortFieldOfTreeView.TxtVal = value; } }
        public bool SpeedTestMode { get { return PP.SpeedTestMode.BoolVal; } set { PP.SpeedTestMode.BoolVal = value; } }
        public bool SqlCompatibilityMode { get { return PP.SqlCompatibilityMode.BoolVal; } set { PP.SqlCompatibilityMode.BoolVal = value; } }
        public int SrvcPrtsMailLeadMonth { get { return PP.SrvcPrtsMailLeadMonth.IntVal; } set { PP.SrvcPrtsMailLeadMonth.IntVal = value; } }
        public string SrvcPrtsTeahaiDate { get { return PP.SrvcPrtsTeahaiDate.TxtVal; } set { PP.SrvcPrtsTeahaiDate.TxtVal = value; } }
        public string StartLastTime { get { return PP.StartLastTime.TxtVal; } set { PP.StartLastTime.TxtVal = value; } }
        public string StopBumo { get { return PP.StopBumo.TxtVal; } set { PP.StopBumo.TxtVal = value; } }
        public string StopCode { get { return PP.StopCode.TxtVal; } set { PP.StopCode.TxtVal = value; } }
        public int StopFixLevel { get { return PP.StopFixLevel.IntVal; } set { PP.StopFixLevel.IntVal = value; } }
        public bool StopOyak { get { return PP.StopOyak.BoolVal; } set { PP.StopOyak.BoolVal = value; } }
        public bool SumByCust_Urik { get { return PP.SumByCust_Urik.BoolVal; } set { PP.SumByCust_Urik.BoolVal = value; } }
        public bool SumByVendor_Kaik { get { return PP.SumByVendor_Kaik.BoolVal; } set { PP.SumByVendor_Kaik.BoolVal = value; } }
        public bool SumSyousaiPrice { get { return PP.SumSyousaiPrice.BoolVal; } set { PP.SumSyousaiPrice.BoolVal = value; } }
        public bool SumSyousaiTime { get { return PP.SumSyousaiTime.BoolVal; } set { PP.SumSyousaiTime.BoolVal = value; } }
        public bool SusumiKuriageFixed { get { return PP.SusumiKuriageFixed.BoolVal; } set { PP.SusumiKuriageFixed.BoolVal = value; } }
        public int SystemMsgDisPlayMode { get { return PP.SystemMsgDisPlayMode.IntVal; } set { PP.SystemMsgDisPlayMode.IntVal = value; } }
        public int SyukkaJituBtnHyouji { get { return PP.SyukkaJituBtnHyouji.IntVal; } set { PP.SyukkaJituBtnHyouji.IntVal = value; } }
        public string TActAKubu { get { return PP.TActAKubu.TxtVal; } set { PP.TActAKubu.TxtVal = value; } }
        public bool TIDHanei { get { return PP.TIDHanei.BoolVal; } set { PP.TIDHanei.BoolVal = value; } }
        public string TanaEndDate { get { return PP.TanaEndDate.TxtVal; } set { PP.TanaEndDate.TxtVal = value; } }
        public string TanaStartDate { get { return PP.TanaStartDate.TxtVal; } set { PP.TanaStartDate.TxtVal = value; } }
        public int TanaStartEndFlg { get { return PP.TanaStartEndFlg.IntVal; } set { PP.TanaStartEndFlg.IntVal = value; } }
        public string TankTriggerExceptFld { get { return PP.TankTriggerExceptFld.TxtVal; } set { PP.TankTriggerExceptFld.TxtVal = value; } }
        public int TankaCheckForTourokuSlip { get { return PP.TankaCheckForTourokuSlip.IntVal; } set { PP.TankaCheckForTourokuSlip.IntVal = value; } }
        public int TankaH { get { return PP.TankaH.IntVal; } set { PP.TankaH.IntVal = value; } }
        public int TankaHJika { get { return PP.TankaHJika.IntVal; } set { PP.TankaHJika.IntVal = value; } }
        public decimal Tax { get { return PP.Tax.DcmVal; } set { PP.Tax.DcmVal = value; } }
        public int Tax45 { get { return PP.Tax45.IntVal; } set { PP.Tax45.IntVal = value; } }
        public string TeikTriggerExceptFld { get { return PP.TeikTriggerExceptFld.TxtVal; } set { PP.TeikTriggerExceptFld.TxtVal = value; } }
        public int TeitaiMonth { get { return PP.TeitaiMonth.IntVal; } set { PP.TeitaiMonth.IntVal = value; } }
        public string TelNumber { get { return PP.TelNumber.TxtVal; } set { PP.TelNumber.TxtVal = value; } }
        public string TextFileExt { get { return PP.TextFileExt.TxtVal; } set { PP.TextFileExt.TxtVal = value; } }
        public bool TextNoKanzan { get { return PP.TextNoKanzan.BoolVal; } set { PP.TextNoKanzan.BoolVal = value; } }
        public bool TextRWMitsumori { get { return PP.TextRWMitsumori.BoolVal; } set { PP.TextRWMitsumori.BoolVal = value; } }
        public int TimerIntervalSCM { get { return PP.TimerIntervalSCM.IntVal; } set { PP.TimerIntervalSCM.IntVal = value; } }
        public string TogetuEndDate { get { return PP.TogetuEndDate.TxtVal; } set { PP.TogetuEndDate.TxtVal = value; } }
        public string TogetuStartDate { get { return PP.TogetuStartDate.TxtVal; } set { PP.TogetuStartDate.TxtVal = value; } }
        public string ToukiStartDate { get { return PP.ToukiStartDate.TxtVal; } set { PP.ToukiStartDate.TxtVal = value; } }
        public bool TranIntfSenyou { get { return PP.TranIntfSenyou.BoolVal; } set { PP.TranIntfSenyou.BoolVal = value; } }
        public string TranTextReadFolder { get { return PP.TranTextReadFolder.TxtVal; } set { PP.TranTextReadFolder.TxtVal = value; } }
        public string TranTextWriteFolder { get { return PP.TranTextWriteFolder.TxtVal; } set { PP.TranTextWriteFolder.TxtVal = value; } }
        public bool TumiageHanei { get { return PP.TumiageHanei.BoolVal; } set { PP.TumiageHanei.BoolVal = value; } }
        public bool TumiageKout2ByShosai { get { return PP.TumiageKout2ByShosai.BoolVal; } set { PP.TumiageKout2ByShosai.BoolVal = value; } }
        public string UDCode { get { return PP.UDCode.TxtVal; } set { PP.UDCode.TxtVal = value; } }
        public int UnitOfTime { get { return PP.UnitOfTime.IntVal; } set { PP.UnitOfTime.IntVal = value; } }
        public string UrikJituKubu { get { return PP.UrikJituKubu.TxtVal; } set { PP.UrikJituKubu.TxtVal = value; } }
        public string UrikJituKubuHojyo { get { return PP.UrikJituKubuHojyo.TxtVal; } set { PP.UrikJituKubuHojyo.TxtVal = value; } }
        public bool UseATAct { get { return PP.UseATAct.BoolVal; } set { PP.UseATAct.BoolVal = value; } }
        public bool UseAllAvg { get { return PP.UseAllAvg.BoolVal; } set { PP.UseAllAvg.BoolVal = value; } }
        public bool UseCRateF { get { return PP.UseCRateF.BoolVal; } set { PP.UseCRateF.BoolVal = value; } }
        public bool UseDbDate { get { return PP.UseDbDate.BoolVal; } set { PP.UseDbDate.BoolVal = value; } }
        public bool UseDefaultExt { get { return PP.UseDefaultExt.BoolVal; } set { PP.UseDefaultExt.BoolVal = value; } }
        public bool UseDropDownList { get { return PP.UseDropDownList.BoolVal; } set { PP.UseDropDownList.BoolVal = value; } }
        public bool UseFukusuuCurre { get { return PP.UseFukusuuCurre.BoolVal; } set { PP.UseFukusuuCurre.BoolVal = value; } }
        public bool UseItemPeriodVol { get { return PP.UseItemPeriodVol.BoolVal; } set { PP.UseItemPeriodVol.BoolVal = value; } }
        public int UseItemVendorKout { get { return PP.UseItemVendorKout.IntVal; } set { PP.UseItemVendorKout.IntVal = value; } }
        public int UseItemVendorTank { get { return PP.UseItemVendorTank.IntVal; } set { PP.UseItemVendorTank.IntVal = value; } }
        public bool UseMemorySeiban_Item { get { return PP.UseMemorySeiban_Item.BoolVal; } set { PP.UseMemorySeiban_Item.BoolVal = value; } }
        public bool UseMemorySeiban_Prts { get { return PP.UseMemorySeiban_Prts.BoolVal; } set { PP.UseMemorySeiban_Prts.BoolVal = value; } }
        public bool UseMemorySeiban_Sect { get { return PP.UseMemorySeiban_Sect.BoolVal; } set { PP.UseMemorySeiban_Sect.BoolVal = value; } }
        public bool UseNewLogicBGant { get { return PP.UseNewLogicBGant.BoolVal; } set { PP.UseNewLogicBGant.BoolVal = value; } }
        public bool UseNewSorder { get { return PP.UseNewSorder.BoolVal; } set { PP.UseNewSorder.BoolVal = value; } }
        public bool UseOddOyak { get { return PP.UseOddOyak.BoolVal; } set { PP.UseOddOyak.BoolVal = value; } }
        public bool UseOrgSusumiData { get { return PP.UseOrgSusumiData.BoolVal; } set { PP.UseOrgSusumiData.BoolVal = value; } }
        public bool UseOriginalDate_Kaik { get { return PP.UseOriginalDate_Kaik.BoolVal; } set { PP.UseOriginalDate_Kaik.BoolVal = value; } }
        public bool UseOriginalDate_Urik { get { return PP.UseOriginalDate_Urik.BoolVal; } set { PP.UseOriginalDate_Urik.BoolVal = value; } }
        public bool UsePowerCalendar { get { return PP.UsePowerCalendar.BoolVal; } set { PP.UsePowerCalendar.BoolVal = value; } }
        public bool UsePrevDay { get { return PP.UsePrevDay.BoolVal; } set { PP.UsePrevDay.BoolVal = value; } }
        public bool UseRemoteAct { get { return PP.UseRemoteAct.BoolVal; } set { PP.UseRemoteAct.BoolVal = value; } }
        public bool UseRemoteModi { get { return PP.UseRemoteModi.BoolVal; } set { PP.UseRemoteModi.BoolVal = value; } }
        public bool UseRemoteRece { get { return PP.UseRemoteRece.BoolVal; } set { PP.UseRemoteRece.BoolVal = value; } }
        public bool UseRemoteReceModi { get { return PP.UseRemoteReceModi.BoolVal; } set { PP.UseRemoteReceModi.BoolVal = value; } }
        public bool UseSameCode { get { return PP.UseSameCode.BoolVal; } set { PP.UseSameCode.BoolVal = value; } }
        public bool UseSameFolder { get { return PP.UseSameFolder.BoolVal; } set { PP.UseSameFolder.BoolVal = value; } }
        public bool UseSameFolderTextWrite { get { return PP.UseSameFolderTextWrite.BoolVal; } set { PP.UseSameFolderTextWrite.BoolVal = value; } }
        public bool UseSameFolderTran { get { return PP.UseSameFolderTran.BoolVal; } set { PP.UseSameFolderTran.BoolVal = value; } }
        public int UseSameOrder { get { return PP.UseSameOrder.IntVal; } set { PP.UseSameOrder.IntVal = value; } }
        public bool UseTaskOnGetObj { get { return PP.UseTaskOnGetObj.BoolVal; } set { PP.UseTaskOnGetObj.BoolVal = value; } }
        public bool UseWinUserID { get { return PP.UseWinUserID.BoolVal; } set { PP.UseWinUserID.BoolVal = value; } }
        public int UseYoyuuLead { get { return PP.UseYoyuuLead.IntVal; } set { PP.UseYoyuuLead.IntVal = value; } }
        public bool UseZaikInDelv { get { return PP.UseZaikInDelv.BoolVal; } set { PP.UseZaikInDelv.BoolVal = value; } }
        public string UserFMRP { get { return PP.UserFMRP.TxtVal; } set { PP.UserFMRP.TxtVal = value; } }
        public string UserFuku { get { return PP.UserFuku.TxtVal; } set { PP.UserFuku.TxtVal = value; } }
        public int UserGroupChngHouhou { get { return PP.UserGroupChngHouhou.IntVal; } set { PP.UserGroupChngHouhou.IntVal = value; } }
        public int V45 { get { return PP.V45.IntVal; } set { PP.V45.IntVal = value; } }
        public int VendorGroup { get { return PP.VendorGroup.IntVal; } set { PP.VendorGroup.IntVal = value; } }
        public int WCodeLen { get { return PP.WCodeLen.IntVal; } set { PP.WCodeLen.IntVal = value; } }
        public string WMan { get { return PP.WMan.TxtVal; } set { PP.WMan.TxtVal = value; } }
        public bool WManCheck { get { return PP.WManCheck.BoolVal; } set { PP.WManCheck.BoolVal = value; } }
        public string WManTriggerExceptFld { get { return PP.WManTriggerExceptFld.TxtVal; } set { PP.WManTriggerExceptFld.TxtVal = value; } }
        public int WebSupplyLogLevel { get { return PP.WebSupplyLogLevel.IntVal; } set { PP.WebSupplyLogLevel.IntVal = value; } }
        public string WorkTriggerExceptFld { get { return PP.WorkTriggerExceptFld.TxtVal; } set { PP.WorkTriggerExceptFld.TxtVal = value; } }
        public bool WriteAllHAct { get { return PP.WriteAllHAct.BoolVal; } set { PP.WriteAllHAct.BoolVal = value; } }
        public bool WriteFieldCaption { get { return PP.WriteFieldCaption.BoolVal; } set { PP.WriteFieldCaption.BoolVal = value; } }
        public string WriteFolder { get { return PP.WriteFolder.TxtVal; } set { PP.WriteFolder.TxtVal = value; } }
        public bool WriteHAct { get { return PP.WriteHAct.BoolVal; } set { PP.WriteHAct.BoolVal = value; } }
        public bool WriteHeaderBetumei { get { return PP.WriteHeaderBetumei.BoolVal; } set { PP.WriteHeaderBetumei.BoolVal = value; } }
        public bool WriteHeaderTitle { get { return PP.WriteHeaderTitle.BoolVal; } set { PP.WriteHeaderTitle.BoolVal = value; } }
        public bool WriteHiki { get { return PP.WriteHiki.BoolVal; } set { PP.WriteHiki.BoolVal = value; } }
        public int WriteHojyoKamokuMode_Kaik { get { return PP.WriteHojyoKamokuMode_Kaik.IntVal; } set { PP.WriteHojyoKamokuMode_Kaik.IntVal = value; } }
        public int WriteHojyoKamokuMode_Nyuk { get { return PP.WriteHojyoKamokuMode_Nyuk.IntVal; } set { PP.WriteHojyoKamokuMode_Nyuk.IntVal = value; } }
        public int WriteHojyoKamokuMode_Pay { get { return PP.WriteHojyoKamokuMode_Pay.IntVal; } set { PP.WriteHojyoKamokuMode_Pay.IntVal = value; } }
        public int WriteHojyoKamokuMode_Urik { get { return PP.WriteHojyoKamokuMode_Urik.IntVal; } set { PP.WriteHojyoKamokuMode_Urik.IntVal = value; } }
        public bool WriteJrnlToEditor { get { return PP.WriteJrnlToEditor.BoolVal; } set { PP.WriteJrnlToEditor.BoolVal = value; } }
        public bool WriteKAct { get { return PP.WriteKAct.BoolVal; } set { PP.WriteKAct.BoolVal = value; } }
        public bool WriteKJob { get { return PP.WriteKJob.BoolVal; } set { PP.WriteKJob.BoolVal = value; } }
        public int WriteKensuu { get { return PP.WriteKensuu.IntVal; } set { PP.WriteKensuu.IntVal = value; } }
        public bool WriteLogByEachBumo { get { return PP.WriteLogByEachBumo.BoolVal; } set { PP.WriteLogByEachBumo.BoolVal = value; } }
        public bool WriteLogInpRirePAct { get { return PP.WriteLogInpRirePAct.BoolVal; } set { PP.WriteLogInpRirePAct.BoolVal = value; } }
        public bool WriteLogInpRireRAct { get { return PP.WriteLogInpRireRAct.BoolVal; } set { PP.WriteLogInpRireRAct.BoolVal = value; } }
        public bool WriteLogInpRireSAct { get { return PP.WriteLogInpRireSAct.BoolVal; } set { PP.WriteLogInpRireSAct.BoolVal = value; } }
        public bool WriteMsgRirekiToTbl { get { return PP.WriteMsgRirekiToTbl.BoolVal; } set { PP.WriteMsgRirekiToTbl.BoolVal = value; } }
        public bool WriteNoOptField { get { return PP.WriteNoOptField.BoolVal; } set { PP.WriteNoOptField.BoolVal = value; } }
        public bool WriteNouki { get { return PP.WriteNouki.BoolVal; } set { PP.WriteNouki.BoolVal = value; } }
        public bool WritePAct { get { return PP.WritePAct.BoolVal; } set { PP.WritePAct.BoolVal = value; } }
        public bool WriteRAct { get { return PP.WriteRAct.BoolVal; } set { PP.WriteRAct.BoolVal = value; } }
        public bool WriteRPac { get { return PP.WriteRPac.BoolVal; } set { PP.WriteRPac.BoolVal = value; } }
        public bool WriteRece { get { return PP.WriteRece.BoolVal; } set { PP.WriteRece.BoolVal = value; } }
        public bool WriteSAct { get { return PP.WriteSAct.BoolVal; } set { PP.WriteSAct.BoolVal = value; } }
        public bool WriteSeib { get { return PP.WriteSeib.BoolVal; } set { PP.WriteSeib.BoolVal = value; } }
        public bool WriteSeikProjOnly { get { return PP.WriteSeikProjOnly.BoolVal; } set { PP.WriteSeikProjOnly.BoolVal = value; } }
        public bool WriteSlip { get { return PP.WriteSlip.BoolVal; } set { PP.WriteSlip.BoolVal = value; } }
        public bool WriteTSV { get { return PP.WriteTSV.BoolVal; } set { PP.WriteTSV.BoolVal = value; } }
        public bool WriteTSVKanri { get { return PP.WriteTSVKanri.BoolVal; } set { PP.WriteTSVKanri.BoolVal = value; } }
        public bool WriteTSVText { get { return PP.WriteTSVText.BoolVal; } set { PP.WriteTSVText.BoolVal = value; } }
        public string WriteTextFiles { get { return PP.WriteTextFiles.TxtVal; } set { PP.WriteTextFiles.TxtVal = value; } }
        public bool WriteTranLog { get { return PP.WriteTranLog.BoolVal; } set { PP.WriteTranLog.BoolVal = value; } }
        public bool WriteTranReadLog { get { return PP.WriteTranReadLog.BoolVal; } set { PP.WriteTranReadLog.BoolVal = value; } }
        public string WriteTransTextFiles { get { return PP.WriteTransTextFiles.TxtVal; } set { PP.WriteTransTextFiles.TxtVal = value; } }
        public bool WriteUserFieldAuto { get { return PP.WriteUserFieldAuto.BoolVal; } set { PP.WriteUserFieldAuto.BoolVal = value; } }
        public bool WriteZaikMin { get { return PP.WriteZaikMin.BoolVal; } set { PP.WriteZaikMin.BoolVal = value; } }
        public bool WriteZeroSeikByDay { get { return PP.WriteZeroSeikByDay.BoolVal; } set { PP.WriteZeroSeikByDay.BoolVal = value; } }
        public int YMDFormat { get { return PP.YMDFormat.IntVal; } set { PP.YMDFormat.IntVal = value; } }
        public bool Year2 { get { return PP.Year2.BoolVal; } set { PP.Year2.BoolVal = value; } }
        public string ZCode { get { return PP.ZCode.TxtVal; } set { PP.ZCode.TxtVal = value; } }
        public string ZHokan { get { return PP.ZHokan.TxtVal; } set { PP.ZHokan.TxtVal = value; } }
        public string ZVol { get { return PP.ZVol.TxtVal; } set { PP.ZVol.TxtVal = value; } }
        public bool ZaikKakunin { get { return PP.ZaikKakunin.BoolVal; } set { PP.ZaikKakunin.BoolVal = value; } }
        public string ZaikTableName { get { return PP.ZaikTableName.TxtVal; } set { PP.ZaikTableName.TxtVal = value; } }
        public string ZaikTanaCSV { get { return PP.ZaikTanaCSV.TxtVal; } set { PP.ZaikTanaCSV.TxtVal = value; } }
        public string ZaikTanaCSVLot { get { return PP.ZaikTanaCSVLot.TxtVal; } set { PP.ZaikTanaCSVLot.TxtVal = value; } }
        public string ZaikTanaPrint { get { return PP.ZaikTanaPrint.TxtVal; } set { PP.ZaikTanaPrint.TxtVal = value; } }
        public string ZaikTanaPrintLot { get { return PP.ZaikTanaPrintLot.TxtVal; } set { PP.ZaikTanaPrintLot.TxtVal = value; } }
        public string ZaikTriggerExceptFld { get { return PP.ZaikTriggerExceptFld.TxtVal; } set { PP.ZaikTriggerExceptFld.TxtVal = value; } }
        public bool ZaikoSaigoHikiNull { get { return PP.ZaikoSaigoHikiNull.BoolVal; } set { PP.ZaikoSaigoHikiNull.BoolVal = value; } }
        public string ZengetuEndDate { get { return PP.ZengetuEndDate.TxtVal; } set { PP.ZengetuEndDate.TxtVal = value; } }
        public string ZengetuStartDate { get { return PP.ZengetuStartDate.TxtVal; } set { PP.ZengetuStartDate.TxtVal = value; } }
        public string ZenkiStartDate { get { return PP.ZenkiStartDate.TxtVal; } set { PP.ZenkiStartDate.TxtVal = value; } }
        public string ZipCode { get { return PP.ZipCode.TxtVal; } set { PP.ZipCode.TxtVal = value; } }
        public string ZubanHead { get { return PP.ZubanHead.TxtVal; } set { PP.ZubanHead.TxtVal = value; } }
        public int ZubanLen { get { return PP.ZubanLen.IntVal; } set { PP.ZubanLen.IntVal = value; } }
        public int fmrpMakeHikiDousaOnSeibanTenkai { get { return PP.fmrpMakeHikiDousaOnSeibanTenkai.IntVal; } set { PP.fmrpMakeHikiDousaOnSeibanTenkai.IntVal = value; } }
        public string WorkDays { get { return PP.WorkDays.TxtVal; } set { PP.WorkDays.TxtVal = value; } }
        public string WorkDaysPower { get { return PP.WorkDaysPower.TxtVal; } set { PP.WorkDaysPower.TxtVal = value; } }
        public string DefPower { get { return PP.DefPower.TxtVal; } set { PP.DefPower.TxtVal = value; } }
        public string PasswordFuku { get { return PP.PasswordFuku.TxtVal; } set { PP.PasswordFuku.TxtVal = value; } }
        public string PasswordFMRP { get { return PP.PasswordFMRP.TxtVal; } set { PP.PasswordFMRP.TxtVal = value; } }
        #endregion
    }
}
