/*
 * Maps two kinds of record, THikiRc and THActRc, to and from rows of the tables named by
 * AppStartup.HikiTbl and AppStartup.HActTbl, through the DataRowEditor subclasses HikiTable and
 * ActTable. GetAll reads one row's columns into a record, from either current or original values.
 * SetRecord copies a record back into the editor's columns and posts it when AutoCommit is on or a
 * row is being added. MakeInsertStr builds a literal INSERT statement in the instance fields FStr
 * and VStr, aimed at a log table when a mode text is given. Each call rebuilds those fields.
 * Insert runs that SQL and may write a transaction record, and InsertLogATrn decides which log and
 * transaction writes to make from a mode that it infers when the mode is err.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Text.RegularExpressions; //RegularExpression

namespace AlneNix {
    /// <summary>
    /// 引用TBL (Origintbl)
    /// </summary>
    public class HikiTable : DataRowEditor {

        #region
        /// <summary>
        /// tName is assigned before SetDefValInTeigi in every constructor, so that call already
        /// sees this table's name.
        /// </summary>
        public HikiTable() {
            tName = AppStartup.HikiTbl;
            SetDefValInTeigi();
        }
        /// <summary>
        /// HikiTableクラスのコンストラクタ
        /// </summary>
        /// <param name="_DBL">DBL使用時は渡す</param>
        public HikiTable(SqlBuilder _DBL) {
            // DbControl is replaced before anything else runs, so every later SQL call on this
            // instance goes through the given builder.
            DbControl = _DBL;
            tName = AppStartup.HikiTbl;
            SetDefValInTeigi();
        }
        /// <summary>
        /// HikiTableクラスのコンストラクタ
        /// </summary>
        /// <param name="_AutoCommit">False Add,Put時に自動書込がoffになっている</param>
        public HikiTable(bool _AutoCommit) : base(_AutoCommit) {
            tName = AppStartup.HikiTbl;
            SetDefValInTeigi();
        }
        /// <summary>
        /// HikiTableクラスのコンストラクタ
        /// </summary>
        /// <param name="_DBL">DBL使用時は渡す</param>
        /// <param name="_AutoCommit">False Add,Put時に自動書込がoffになっている</param>
        public HikiTable(SqlBuilder _DBL, bool _AutoCommit) : base(_AutoCommit) {
            DbControl = _DBL;
            tName = AppStartup.HikiTbl;
            SetDefValInTeigi();
        }
        #endregion

        #region
        /// <summary>
        /// Origintblにレコードを１行追加する
        /// </summary>
        /// <param name="rc"></param>
        /// <returns></returns>
        public bool Add(THikiRc rc) {
            // An editor with no columns yet fetches the schema only: the where 1=2 clause matches
            // no rows, but the column set is still loaded, so SetRecord has columns to write into.
            if (Table.Columns.Count == 0) {
                GetSQL("select * from " + AppStartup.HikiTbl + " where 1=2");
            }
            // Unlike AddSumi, Add raises message 31790 through Err.ExitEmg and message 31791
            // through Ui.MsgS before it writes the record.
            AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " THikiData");
            AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
            return SetRecord(rc, true);
        }

        /// <summary>
        /// HActData専用 Addを使用するとエラー
        /// </summary>
        /// <param name="rc"></param>
        /// <returns></returns>
        public bool AddSumi(THikiRc rc) {
            if (Table.Columns.Count == 0) {
                GetSQL("select * from " + AppStartup.HikiTbl + " where 1=2");
            }
            // addMode true makes SetRecord post the row even when AutoCommit is false.
            return SetRecord(rc, true);
        }

        /// <summary>
        /// Origintblの現在の行に設定し、書込む (現在レコードが1行のみの場合Add)
        /// </summary>
        /// <param name="rc"></param>
        /// <returns></returns>
        public bool Put(THikiRc rc) {
            // addMode false means the row is posted only if AutoCommit is on; otherwise the values
            // stay in the current row until a later Post.
            return SetRecord(rc, false);
        }
        /// <summary>
        /// Builds one INSERT statement. Each column and value is appended with a leading comma, and
        /// the first comma of both lists is removed at the end. String columns go through
        /// DbControl.QuoteValue, while numeric columns are concatenated as is. A non-empty Kubu
        /// adds MKUBU and ORGDATE and sends the row to AppStartup.LHikTbl instead of tName. For
        /// example, Kubu empty and tName equal to HikiTbl gives "insert into &lt;HikiTbl&gt;
        /// (HID,PORDER,...) values (...)".
        /// </summary>
        public string MakeInsertStr(THikiRc rc, string Kubu = "") {
            FStr = ""; VStr = "";
            // MKUBU and ORGDATE exist only in the log-table variant, so they are added only when a
            // mode text is supplied.
            if (TextExtensions.isNotNull(Kubu)) {
                FStr += ",MKUBU";
                VStr += "," + DbControl.QuoteValue(Kubu);
                FStr += ",ORGDATE";
                VStr += ",'" + LL_DBLib.TodayKousinDate() + "'";
            }
            FStr += ",HID";
            VStr += "," + rc.HID;
            FStr += ",PORDER";
            VStr += "," + DbControl.QuoteValue(rc.POrder);
            FStr += ",PEDA";
            VStr += "," + rc.PEda;
            FStr += ",CODE";
            VStr += "," + DbControl.QuoteValue(rc.Code);
            FStr += ",OYACODE";
            VStr += "," + DbControl.QuoteValue(rc.OyaCode);
            FStr += ",BUMO";
            VStr += "," + DbControl.QuoteValue(rc.Bumo);
            FStr += ",HOKAN";
            VStr += "," + DbControl.QuoteValue(rc.Hokan);
            FStr += ",NEXTBUMO";
            VStr += "," + DbControl.QuoteValue(rc.NextBumo);
            FStr += ",OPT";
            VStr += "," + DbControl.QuoteValue(rc.Opt);
            FStr += ",KVOL";
            VStr += "," + rc.KVol;
            FStr += ",KVOL0";
            VStr += "," + rc.KVol0;
            FStr += ",PICKVOL";
            VStr += "," + rc.PickVol;
            FStr += ",PDATE";
            VStr += "," + DbControl.QuoteValue(rc.PDate);
            FStr += ",NDATE";
            VStr += "," + DbControl.QuoteValue(rc.NDate);
            FStr += ",SEIBAN";
            VStr += "," + DbControl.QuoteValue(rc.Seiban);
            FStr += ",BEDA";
            VStr += "," + rc.BEda;
            FStr += ",TJITU";
            VStr += "," + rc.TJitu;
            FStr += ",IDATE";
            VStr += "," + DbControl.QuoteValue(rc.IDate);
            FStr += ",WCODE";
            VStr += "," + DbControl.QuoteValue(rc.WCode);
            FStr += ",HAND";
            VStr += "," + rc.Hand;
            FStr += ",IPORDER";
            VStr += "," + DbControl.QuoteValue(rc.iPOrder);
            FStr += ",IEDA";
            VStr += "," + rc.iEda;
            FStr += ",IBUN";
            VStr += "," + rc.iBun;
            FStr += ",FROMPS";
            VStr += "," + DbControl.QuoteValue(rc.fromPS);
            FStr += ",NOTE";
            VStr += "," + DbControl.QuoteValue(rc.Note);
            FStr += ",SYSNOTE";
            VStr += "," + DbControl.QuoteValue(rc.SysNote);
            FStr += ",PSUMI";
            VStr += "," + DbControl.QuoteValue(rc.PSumi);
            FStr += ",DOFUKUSUU";
            VStr += "," + rc.DoFukusuu;
            FStr += ",DOSEIBAN";
            VStr += "," + rc.DoSeiban;
            FStr += ",SEIBHKU";    //IP20 8070
            VStr += "," + rc.SeibHku;
            FStr += ",DORIREKIKO";
            VStr += "," + rc.DoRirekiKo;
            FStr += ",HIKIKU";
            VStr += "," + rc.HikiKu;
            FStr += ",PICKKU";
            VStr += "," + rc.PickKu;
            FStr += ",WATRN";
            VStr += "," + rc.WAtrn;
            FStr += ",KEDA";
            VStr += "," + rc.KEda;
            FStr += ",KBAN";
            VStr += "," + rc.KBan;
            // The user-defined fields step runs here, while both lists still carry their leading
            // comma, and before USERID and the input stamp are appended.
            AppendUserFields(TextExtensions.isNotNull(Kubu), rc);

            // Only the HTmpTbl variant has a USERID column. An empty UserID on the passed record
            // is filled with the current user, and the caller's record is changed as a side
            // effect.
            if (tName == AppStartup.HTmpTbl) {
                if (TextExtensions.isNull(rc.UserID)) {
                    rc.UserID = AppGlobals.MyUserID;
                }
                FStr += ",USERID";
                VStr += "," + DbControl.QuoteValue(rc.UserID);
            }
            // INPUTDATE and INPUTUSER always take today's value and the current user, not the
            // values carried in rc.
            FStr += ",INPUTDATE";
            VStr += ",'" + LL_DBLib.TodayInputDate(false, false) + "'";
            FStr += ",INPUTUSER";
            VStr += "," + DbControl.QuoteValue(AppGlobals.MyUserID);
            // Both lists start with a comma at this point, so removing the first character gives
            // valid comma-separated lists.
            FStr = FStr.Remove(0, 1);
            VStr = VStr.Remove(0, 1);

            if (TextExtensions.isNotNull(Kubu)) {
                return "insert into " + AppStartup.LHikTbl + " (" + FStr + ")\r\n values \r\n(" + VStr + ")";
            } else {
                return "insert into " + tName + " (" + FStr + ")\r\n values \r\n(" + VStr + ")";
            }
        }
        /// <summary>
        /// Loads the record into a fresh HikiTable with an empty result and one new row, so the
        /// user-field helpers have a populated row to read from. The user field list is built from
        /// that table only while UserfldList is empty.
        /// </summary>
        private void AppendUserFields(bool isLog, THikiRc rec) {
            HikiTable table = new HikiTable();
            table.GetNoData();
            table.AddRow();
            // Put posts this scratch row only if its own AutoCommit is on.
            table.Put(rec);
            if (UserfldList.Count == 0) { MakeUserFldList(table); }
            UserFldInsertStr(isLog, table);
        }
        /// <summary>
        /// Executes the statement from MakeInsertStr and returns true when at least one row was
        /// affected, so a result of 0 gives false. With IsLogTbl, the Kubu mode is turned into the
        /// MKUBU text and the row goes to the log table.
        /// </summary>
        public bool Insert(THikiRc rc, TDMode Kubu = TDMode.New, bool DoWriteAtrn = true, bool DoWriteLog = false, bool IsLogTbl = false) {
            string STbl = "";
            if (IsLogTbl) {
                STbl = MakeDModeStr(Kubu);
            }
            int Ans = DbControl.ExeSQLNoCheck(MakeInsertStr(rc, STbl));
            // Transaction writing applies only when this instance targets HikiTbl itself, not the
            // temporary table. With DoWriteLog, the record is passed as both old and new to
            // InsertLogATrn with mode New, whatever Kubu was.
            if (tName == AppStartup.HikiTbl) {
                if (DoWriteAtrn) {
                    if (DoWriteLog) {
                        InsertLogATrn(rc, rc, TDMode.New);
                    } else {
                        WriteATrn(AppStartup.HikiTbl, Kubu);
                    }
                }
            }
            return 1 <= Ans;
        }

        #endregion

        #region
        /// <summary>
        /// DataRowEditorのDatatableの1行目のデータを取得する Exeしない
        /// </summary>
        /// <param name="ad"></param>
        /// <param name="Org"></param>
        /// <returns></returns>
        public static THikiRc GetAll(DataRowEditor ad, bool Org) {
            THikiRc Rec;
            Rec = new THikiRc();
            Rec.HID = ad.GetInt("HID", Org);
            Rec.POrder = ad.GetStr("PORDER", Org);
            Rec.PEda = ad.GetInt("PEDA", Org);
            Rec.Code = ad.GetStr("CODE", Org);
            Rec.OyaCode = ad.GetStr("OYACODE", Org);
            Rec.Bumo = ad.GetStr("BUMO", Org);
            Rec.Hokan = ad.GetStr("HOKAN", Org);
            Rec.NextBumo = ad.GetStr("NEXTBUMO", Org);
            Rec.Opt = ad.GetStr("OPT", Org);
            Rec.KVol = ad.GetDcm("KVOL", Org);
            Rec.KVol0 = ad.GetDcm("KVOL0", Org);
            Rec.PickVol = ad.GetDcm("PICKVOL", Org);
            Rec.PDate = ad.GetStr("PDATE", Org);
            Rec.NDate = ad.GetStr("NDATE", Org);
            Rec.Seiban = ad.GetStr("SEIBAN", Org);
            Rec.BEda = ad.GetInt("BEDA", Org);
            if (ad.FieldExist("TJITU")) {
                Rec.TJitu = ad.GetDcm("TJITU", Org);
            } else if (AppStartup.Network.DevelopMode) {
                AppStartup.Ui.MsgS(" AllData no nakade FieldExist(TJITU) ga false ni narimasita");
            }
            Rec.IDate = ad.GetStr("IDATE", Org);
            Rec.WCode = ad.GetStr("WCODE", Org);
            Rec.Hand = ad.GetInt("HAND", Org);
            Rec.iPOrder = ad.GetStr("IPORDER", Org);
            Rec.iEda = ad.GetInt("IEDA", Org);
            Rec.iBun = ad.GetInt("IBUN", Org);
            if (ad.FieldExist("FROMPS")) {
                Rec.fromPS = ad.GetStr("FROMPS", Org);
            } else if (AppStartup.Network.DevelopMode) {
                AppStartup.Ui.MsgS(" AllData no nakade FieldExist(FROMPS) ga false ni narimasita");
            }
            Rec.Note = ad.GetStr("NOTE", Org);
            Rec.SysNote = ad.GetStr("SYSNOTE", Org);
            if (ad.FieldExist("PSUMI")) {
                Rec.PSumi = ad.GetStr("PSUMI", Org);    //IP20 3872
            } else if (AppStartup.Network.DevelopMode) {
                AppStartup.Ui.MsgS(" AllData no nakade FieldExist(PSUMI) ga false ni narimasita");
            }
            Rec.DoFukusuu = ad.GetInt("DOFUKUSUU", Org);
            Rec.DoSeiban = ad.GetInt("DOSEIBAN", Org);
            Rec.SeibHku = ad.GetInt("SEIBHKU", Org);    //IP20 8070
            Rec.DoRirekiKo = ad.GetInt("DORIREKIKO", Org);
            Rec.HikiKu = ad.GetInt("HIKIKU", Org);
            Rec.PickKu = ad.GetInt("PICKKU", Org);
            if (ad.FieldExist("WATRN")) {
                Rec.WAtrn = ad.GetInt("WATRN", Org);
            }
            Rec.KEda = ad.GetInt("KEDA", Org);
            Rec.KBan = ad.GetInt("KBAN", Org);
            if (ad.tName == AppStartup.HTmpTbl) {
                Rec.UserID = ad.GetStr("USERID", Org);
            }
            Rec.InputDate = ad.GetDcm("INPUTDATE", Org);
            Rec.InputUser = ad.GetStr("INPUTUSER", Org);
            return Rec;
        }
        #endregion

        #region
        /// <summary>
        /// Copies every field of rec into the matching column setter of the current row. Some
        /// setter names differ from the record's: PEda goes to ProcessBranch, KVol to KeyVolume,
        /// KVol0 to KeyVolumeOriginal, TJitu to ActualQuantity, DoFukusuu to DoMultiplicity,
        /// SeibHku to ProductionClass, KEda to KBranchNumber and KBan to BatchNumber. It returns
        /// true in every case.
        /// </summary>
        private bool SetRecord(THikiRc rec, bool addMode) {
            //web MakeInsertStrの変更時は同期をとる
            AddMode = addMode;
            HID = rec.HID;
            POrder = rec.POrder;
            ProcessBranch = rec.PEda;
            Code = rec.Code;
            OyaCode = rec.OyaCode;
            Bumo = rec.Bumo;
            Hokan = rec.Hokan;
            NextBumo = rec.NextBumo;
            Opt = rec.Opt;
            KeyVolume = rec.KVol;
            KeyVolumeOriginal = rec.KVol0;
            PickVol = rec.PickVol;
            PDate = rec.PDate;
            NDate = rec.NDate;
            Seiban = rec.Seiban;
            BEda = rec.BEda;
            ActualQuantity = rec.TJitu;
            IDate = rec.IDate;
            WCode = rec.WCode;
            Hand = rec.Hand;
            iPOrder = rec.iPOrder;
            iEda = rec.iEda;
            iBun = rec.iBun;
            fromPS = rec.fromPS;
            Note = rec.Note;
            SysNote = rec.SysNote;
            PSumi = rec.PSumi;
            DoMultiplicity = rec.DoFukusuu;
            DoSeiban = rec.DoSeiban;
            ProductionClass = rec.SeibHku; //IP20 8070
            DoRirekiKo = rec.DoRirekiKo;
            HikiKu = rec.HikiKu;
            PickKu = rec.PickKu;
            WAtrn = rec.WAtrn;
            KBranchNumber = rec.KEda;
            BatchNumber = rec.KBan;
            // UserID is written only for the HTmpTbl variant, falling back to the current user
            // when the record carries none.
            if (tName == AppStartup.HTmpTbl) {
                if (TextExtensions.isNull(rec.UserID)) {
                    rec.UserID = AppGlobals.MyUserID;
                }
                UserID = rec.UserID;
            }
            // The input stamp is set from today's date and the current user, overriding InputDate
            // and InputUser in rec.
            InputDate = LL_DBLib.TodayInputDate(false, false);
            InputUser = AppGlobals.MyUserID;
            // Post runs when either AutoCommit is on or this is an add.
            if (AutoCommit | addMode) {
                Post();
            }
            AddMode = false;
            return true;
        }
        /// <summary>
        /// The getter reads current values (Org false). The setter calls Post unconditionally after
        /// SetRecord, so the assignment is written even when AutoCommit is false.
        /// </summary>
        public THikiRc All {
            get {
                return GetAll(this, false);
            }
            set {
                SetRecord(value, false);
                Post();
            }
        }
        /// <summary>
        /// Reads the row's original values (Org true), for comparison with All.
        /// </summary>
        public THikiRc AllOrg {
            get {
                return GetAll(this, true);
            }
        }
        /// <summary>
        /// 製番情報ｸﾘｱ
        /// </summary>
        /// <param name="doip"></param>
        public void ClearSeib(bool doip = true) {
            Seiban = "";
            BEda = 0;
            if (doip && TextExtensions.In(DoSeiban, AppGlobals.fbs_SeibanSet)) {
                ClearIP();
            }
        }
        /// <summary>
        /// 製番情報ｸﾘｱ
        /// </summary>
        public void ClearIP() {
            iPOrder = "";
            iEda = 0;
            iBun = 0;
        }
        /// <summary>
        /// Writes the change log and then the transaction record. When DoLogWriteHiki is 1, Modi
        /// and New log newrc and Del logs orgrc, through Insert with transaction writing off, so
        /// Insert does not call back into this method. Mode err skips this log step. Ans stays true
        /// when nothing is logged.
        /// </summary>
        public bool InsertLogATrn(THikiRc orgrc, THikiRc newrc, TDMode mode = TDMode.err, bool InDelAct = false) {
            bool Ans = true;
            if (AppStartup.Network.DoLogWriteHiki == 1 && TextExtensions.In(mode, TDMode.Modi, TDMode.Del, TDMode.New)) {
                if (TextExtensions.In(mode, TDMode.Modi, TDMode.New)) {
                    Ans = Insert(newrc, mode, false, false, true);
                } else if (TextExtensions.In(mode, TDMode.Del)) {
                    Ans = Insert(orgrc, mode, false, false, true);
                }
            }
            // The transaction part runs only when Network.WriteHiki is set, and an err mode is
            // resolved first.
            if (AppStartup.Network.WriteHiki) {
                // The mode is inferred from the records. An empty orgrc.POrder means New.
                // Otherwise newrc.KVol of 0 means Del, and any other quantity means Modi. For
                // example, POrder "A1" with KVol 0 gives Del.
                if (mode == TDMode.err) {
                    if (TextExtensions.isNull(orgrc.POrder)) {
                        mode = TDMode.New;
                    } else if (newrc.KVol == 0) {
                        mode = TDMode.Del;
                    } else {
                        mode = TDMode.Modi;
                    }
                }
                // Inside a delete action, a Modi writes no transaction record and returns the log
                // result.
                if (InDelAct && mode == TDMode.Modi) { return Ans; }

                // Del and VerUp rebuild FStr and VStr from the old record with the mode text as
                // MKUBU. Other modes rebuild them from the new record. WriteATrn is called after
                // the rebuild.
                if (TextExtensions.In(mode, TDMode.Del, TDMode.VerUp)) {
                    MakeInsertStr(orgrc, MakeDModeStr(mode));
                } else {
                    MakeInsertStr(newrc);
                }
                WriteATrn(AppStartup.HikiTbl, mode);
            }
            return Ans;
        }
        #endregion

    }
    /// <summary>
    /// 再製作ished-made
    /// </summary>
    public class ActTable : DataRowEditor {
        #region
        /// <summary>
        /// tName is set to HActTbl before SetDefValInTeigi in each constructor.
        /// </summary>
        public ActTable() {
            tName = AppStartup.HActTbl;
            SetDefValInTeigi();
        }
        public ActTable(SqlBuilder _DBL) {
            DbControl = _DBL;
            tName = AppStartup.HActTbl;
            SetDefValInTeigi();
        }
        /// <summary>
        /// ActTableクラスのコンストラクタ
        /// </summary>
        /// <param name="_AutoCommit">False Add,Put時に自動書込がoffになっている</param>
        public ActTable(bool _AutoCommit) : base(_AutoCommit) {
            tName = AppStartup.HActTbl;
            SetDefValInTeigi();
        }
        /// <summary>
        /// ActTableクラスのコンストラクタ
        /// </summary>
        /// <param name="_DBL">DBL使用時は渡す</param>
        /// <param name="_AutoCommit">False Add,Put時に自動書込がoffになっている</param>
        public ActTable(SqlBuilder _DBL, bool _AutoCommit) : base(_AutoCommit) {
            DbControl = _DBL;
            tName = AppStartup.HActTbl;
            SetDefValInTeigi();
        }
        #endregion

        #region
        /// <summary>
        /// Origintblにレコードを１行追加する
        /// </summary>
        /// <param name="rc"></param>
        /// <returns></returns>
        public bool Add(THActRc rc) {
            // With no columns loaded yet, the zero-row query (where 1=2) loads the schema so
            // SetRecord has columns to fill.
            if (Table.Columns.Count == 0) {
                GetSQL("select * from " + AppStartup.HActTbl + " where 1=2");
            }
            // Raises messages 31790 and 31791 through Err.ExitEmg and Ui.MsgS before writing.
            // AddSumi writes the same row without these messages.
            AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " THActData");
            AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
            return SetRecord(rc, true);
        }
        /// <summary>
        /// HActData専用 Addを使用するとエラー
        /// </summary>
        /// <param name="rc"></param>
        /// <returns></returns>
        public bool AddSumi(THActRc rc) {
            if (Table.Columns.Count == 0) {
                GetSQL("select * from " + AppStartup.HActTbl + " where 1=2");
            }
            return SetRecord(rc, true);
        }
        /// <summary>
        /// Origintblの現在の行に設定し、書込む (現在レコードが1行のみの場合Add)
        /// </summary>
        /// <param name="rc"></param>
        /// <returns></returns>
        public bool Put(THActRc rc) {
            return SetRecord(rc, false);
        }
        /// <summary>
        /// Builds the INSERT for an ActTable row with the same comma-prefix and strip scheme as the
        /// HikiTable version. A non-empty Kubu adds MKUBU and ORGDATE and targets
        /// AppStartup.LHAcTbl. This variant has no USERID column, and here the user-defined fields
        /// step runs after INPUTUSER has been appended.
        /// </summary>
        public string MakeInsertStr(THActRc rc, string Kubu = "") {
            FStr = ""; VStr = "";
            if (TextExtensions.isNotNull(Kubu)) {
                FStr += ",MKUBU";
                VStr += "," + DbControl.QuoteValue(Kubu);
                FStr += ",ORGDATE";
                VStr += ",'" + LL_DBLib.TodayKousinDate() + "'";
            }
            FStr += ",AID";
            VStr += "," + rc.AID;
            FStr += ",PORDER";
            VStr += "," + DbControl.QuoteValue(rc.POrder);
            FStr += ",PEDA";
            VStr += "," + rc.PEda;
            FStr += ",BUN";
            VStr += "," + rc.Bun;
            FStr += ",CODE";
            VStr += "," + DbControl.QuoteValue(rc.Code);
            FStr += ",BUMO";
            VStr += "," + DbControl.QuoteValue(rc.Bumo);
            FStr += ",HOKAN";
            VStr += "," + DbControl.QuoteValue(rc.Hokan);
            FStr += ",AKUBU";
            VStr += "," + DbControl.QuoteValue(rc.AKubu);
            FStr += ",AKUBU2";
            VStr += "," + DbControl.QuoteValue(rc.AKubu2);
            FStr += ",JITU";
            VStr += "," + rc.Jitu;
            FStr += ",JITU0";
            VStr += "," + rc.Jitu0;
            FStr += ",IDATE";
            VStr += "," + DbControl.QuoteValue(rc.IDate);
            FStr += ",HPRICE";
            VStr += "," + rc.HPrice;
            FStr += ",MINASIZAIK";
            VStr += "," + rc.MinasiZaik;
            FStr += ",WCODE";
            VStr += "," + DbControl.QuoteValue(rc.WCode);
            FStr += ",IPORDER";
            VStr += "," + DbControl.QuoteValue(rc.iPOrder);
            FStr += ",IEDA";
            VStr += "," + rc.iEda;
            FStr += ",IBUN";
            VStr += "," + rc.iBun;
            FStr += ",FROMPS";
            VStr += "," + DbControl.QuoteValue(rc.fromPS);
            FStr += ",MANUHIKI";
            VStr += "," + rc.manuHiki;
            FStr += ",DORIREKIKO";
            VStr += "," + rc.DoRirekiKo;
            FStr += ",DOSEIBAN";
            VStr += "," + rc.DoSeiban;

            FStr += ",OYACODE";
            VStr += "," + DbControl.QuoteValue(rc.OyaCode);
            FStr += ",NOTE";
            VStr += "," + DbControl.QuoteValue(rc.Note);
            FStr += ",SYSNOTE";
            VStr += "," + DbControl.QuoteValue(rc.SysNote);
            // HID is written wrapped in single quotes rather than as a bare number.
            FStr += ",HID";
            VStr += ",'" + rc.HID + "'";
            FStr += ",WATRN";
            VStr += "," + rc.WAtrn;
            // An empty FDate is replaced by today's date through Ui.GetTodayIfDateIsNull before
            // quoting.
            FStr += ",FDATE";
            VStr += "," + DbControl.QuoteValue(AppStartup.Ui.GetTodayIfDateIsNull(rc.FDate));
            FStr += ",FTIME";
            VStr += "," + DbControl.QuoteValue(rc.FTime);
            FStr += ",KEDA";
            VStr += "," + rc.KEda;
            FStr += ",KBAN";
            VStr += "," + rc.KBan;
            FStr += ",INPUTDATE";
            VStr += ",'" + LL_DBLib.TodayInputDate(false, false) + "'";
            FStr += ",INPUTUSER";
            VStr += "," + DbControl.QuoteValue(AppGlobals.MyUserID);
            AppendUserFields(TextExtensions.isNotNull(Kubu), rc);
            // Removing the first character drops the leading comma of each list, after the user
            // fields step has run.
            FStr = FStr.Remove(0, 1);
            VStr = VStr.Remove(0, 1);
            if (TextExtensions.isNotNull(Kubu)) {
                return "insert into " + AppStartup.LHAcTbl + " (" + FStr + ")\r\n values \r\n(" + VStr + ")";
            } else {
                return "insert into " + tName + " (" + FStr + ")\r\n values \r\n(" + VStr + ")";
            }
        }
        /// <summary>
        /// Puts the record into a scratch ActTable with one new empty row, so the user-field
        /// helpers can read it. The user field list is built only while UserfldList is empty.
        /// </summary>
        private void AppendUserFields(bool isLog, THActRc rec) {
            ActTable table = new ActTable();
            table.GetNoData();
            table.AddRow();
            table.Put(rec);
            if (UserfldList.Count == 0) { MakeUserFldList(table); }
            UserFldInsertStr(isLog, table);
        }
        /// <summary>
        /// Runs the built statement and returns true when one or more rows were affected. Unlike
        /// HikiTable.Insert, the transaction step depends on Kubu not being err rather than on
        /// tName. The AKUBU value of the record is passed to WriteATrn in a dictionary.
        /// </summary>
        public bool Insert(THActRc rc, TDMode Kubu = TDMode.New, bool DoWriteAtrn = true, bool DoWriteLog = false, bool IsLogTbl = false) {
            string STbl = "";
            if (IsLogTbl) {
                STbl = MakeDModeStr(Kubu);
            }
            int Ans = DbControl.ExeSQLNoCheck(MakeInsertStr(rc, STbl));
            if (Kubu != TDMode.err) {
                if (DoWriteAtrn) {
                    if (DoWriteLog) {
                        // The log path passes Kubu through as the mode, so an err mode never
                        // reaches here.
                        InsertLogATrn(rc, rc, Kubu);
                    } else {
                        WriteATrn(AppStartup.HActTbl, Kubu, null, false, new Dictionary<string, string>() { { "AKUBU", rc.AKubu } });
                    }
                }
            }
            return 1 <= Ans;
        }

        #endregion

        #region
        /// <summary>
        /// DataRowEditorのDatatableの1行目のデータを取得する Exeしない
        /// </summary>
        /// <param name="ad"></param>
        /// <param name="Org"></param>
        /// <returns></returns>
        public static THActRc GetAll(DataRowEditor ad, bool Org) {
            // Static so it can read any DataRowEditor positioned on a row of this shape. Org
            // chooses original over current values. Only WATRN is optional: a missing column
            // leaves the record's default value.
            THActRc Rec;
            Rec = new THActRc();
            Rec.AID = ad.GetInt("AID", Org);
            Rec.POrder = ad.GetStr("PORDER", Org);
            Rec.PEda = ad.GetInt("PEDA", Org);
            Rec.Bun = ad.GetInt("BUN", Org);
            Rec.Code = ad.GetStr("CODE", Org);
            Rec.Bumo = ad.GetStr("BUMO", Org);
            Rec.Hokan = ad.GetStr("HOKAN", Org);
            Rec.AKubu = ad.GetStr("AKUBU", Org);
            Rec.AKubu2 = ad.GetStr("AKUBU2", Org);
            Rec.Jitu = ad.GetDcm("JITU", Org);
            Rec.Jitu0 = ad.GetDcm("JITU0", Org);
            Rec.IDate = ad.GetStr("IDATE", Org);
            Rec.FDate = ad.GetStr("FDATE", Org);
            Rec.FTime = ad.GetStr("FTIME", Org);
            Rec.HPrice = ad.GetDcm("HPRICE", Org);
            Rec.MinasiZaik = ad.GetDcm("MINASIZAIK", Org);
            Rec.WCode = ad.GetStr("WCODE", Org);
            Rec.iPOrder = ad.GetStr("IPORDER", Org);
            Rec.iEda = ad.GetInt("IEDA", Org);
            Rec.iBun = ad.GetInt("IBUN", Org);
            Rec.fromPS = ad.GetStr("FROMPS", Org);
            Rec.manuHiki = ad.GetInt("MANUHIKI", Org);
            Rec.DoRirekiKo = ad.GetInt("DORIREKIKO", Org);
            Rec.DoSeiban = ad.GetInt("DOSEIBAN", Org);
            Rec.OyaCode = ad.GetStr("OYACODE", Org);
            Rec.Note = ad.GetStr("NOTE", Org);
            Rec.SysNote = ad.GetStr("SYSNOTE", Org);
            Rec.HID = ad.GetInt("HID", Org);
            if (ad.FieldExist("WATRN")) {
                Rec.WAtrn = ad.GetInt("WATRN", Org);
            }
            Rec.KEda = ad.GetInt("KEDA", Org);
            Rec.KBan = ad.GetInt("KBAN", Org);
            Rec.InputDate = ad.GetDcm("INPUTDATE", Org);
            Rec.InputUser = ad.GetStr("INPUTUSER", Org);
            return Rec;
        }
        #endregion

        #region
        /// <summary>
        /// Copies rec into the row's column setters under their own names: AID goes to AccountId,
        /// PEda to ProcessBranch, Bun to Portion, AKubu and AKubu2 to AccountClass and
        /// AccountClass2, Jitu and Jitu0 to UnitPrice and OriginalUnitPrice, and KEda and KBan to
        /// KBranchNumber and BatchNumber. InputDate and InputUser are restamped with today and the
        /// current user. The row is posted when AutoCommit is on or on add, and AddMode is reset
        /// afterwards.
        /// </summary>
        private bool SetRecord(THActRc rec, bool addMode) {
            //web MakeInsertStrの変更時は同期をとる
            AddMode = addMode;
            AccountId = rec.AID;
            POrder = rec.POrder;
            ProcessBranch = rec.PEda;
            Portion = rec.Bun;
            Code = rec.Code;
            Bumo = rec.Bumo;
            Hokan = rec.Hokan;
            AccountClass = rec.AKubu;
            AccountClass2 = rec.AKubu2;
            UnitPrice = rec.Jitu;
            OriginalUnitPrice = rec.Jitu0;
            IDate = rec.IDate;
            FDate = rec.FDate;
            FTime = rec.FTime;
            HPrice = rec.HPrice;
            MinasiZaik = rec.MinasiZaik;
            WCode = rec.WCode;
            iPOrder = rec.iPOrder;
            iEda = rec.iEda;
            iBun = rec.iBun;
            fromPS = rec.fromPS;
            manuHiki = rec.manuHiki;
            DoRirekiKo = rec.DoRirekiKo;
            DoSeiban = rec.DoSeiban;
            OyaCode = rec.OyaCode;
            Note = rec.Note;
            SysNote = rec.SysNote;
            HID = rec.HID;
            WAtrn = rec.WAtrn;
            KBranchNumber = rec.KEda;
            BatchNumber = rec.KBan;
            InputDate = LL_DBLib.TodayInputDate(false, false);
            InputUser = AppGlobals.MyUserID;
            if (AutoCommit | addMode) {
                Post();
            }
            AddMode = false;
            return true;
        }
        /// <summary>
        /// The setter always posts after SetRecord, regardless of AutoCommit.
        /// </summary>
        public THActRc All {
            get {
                return GetAll(this, false);
            }
            set {
                SetRecord(value, false);
                Post();
            }
        }
        public THActRc AllOrg {
            get {
                return GetAll(this, true);
            }
        }
        /// <summary>
        /// Log書込,tName設定
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="InDelAct"></param>
        /// <returns></returns>
        public bool InsertLogATrn(THActRc orgrc, THActRc newrc, TDMode mode = TDMode.err, bool InDelAct = false) {
            // When DoLogWriteHAct is 1, the log write covers Modi, New and MinusJitu with newrc
            // and Del with orgrc. It calls Insert with IsLogTbl true and transaction writing off.
            bool Ans = true;
            if (AppStartup.Network.DoLogWriteHAct == 1) {
                if (TextExtensions.In(mode, TDMode.Modi, TDMode.New, TDMode.MinusJitu)) {
                    Ans = Insert(newrc, mode, false, false, true);
                } else if (TextExtensions.In(mode, TDMode.Del)) {
                    Ans = Insert(orgrc, mode, false, false, true);
                }
            }
            if (AppStartup.Network.WriteHAct) {
                // Unless WriteAllHAct is set, no transaction record is written when either
                // record's AKubu falls outside AppGlobals.HikiKubuSet. The log result is then
                // returned.
                if (!AppStartup.Network.WriteAllHAct) {
                    if (TextExtensions.NotIn(orgrc.AKubu, AppGlobals.HikiKubuSet)
                    || TextExtensions.NotIn(newrc.AKubu, AppGlobals.HikiKubuSet)) {
                        return Ans;
                    }
                }
                // For an err mode, an empty orgrc.POrder gives New. Otherwise Del is chosen only
                // when both newrc.Jitu and newrc.Jitu0 are 0. For example, Jitu 0 with Jitu0 5
                // still gives Modi.
                if (mode == TDMode.err) {
                    if (TextExtensions.isNull(orgrc.POrder)) {
                        mode = TDMode.New;
                    } else if (newrc.Jitu == 0 && newrc.Jitu0 == 0) {
                        mode = TDMode.Del;
                    } else {
                        mode = TDMode.Modi;
                    }
                }
                // A Modi inside a delete action writes nothing more, but tName is set back to
                // HActTbl before returning.
                if (InDelAct && mode == TDMode.Modi) {
                    tName = AppStartup.HActTbl; //WriteATrnCommonで使用
                    return Ans;
                } else if (TextExtensions.In(mode, TDMode.Del, TDMode.VerUp)) {
                    MakeInsertStr(orgrc, MakeDModeStr(mode));
                    WriteATrn(AppStartup.HActTbl, mode, null, false, new Dictionary<string, string>() { { "AKUBU", orgrc.AKubu } });
                } else {
                    MakeInsertStr(newrc);
                    WriteATrn(AppStartup.HActTbl, mode, null, false, new Dictionary<string, string>() { { "AKUBU", newrc.AKubu } });
                }
            }
            return Ans;
        }
        #endregion
    }
}
