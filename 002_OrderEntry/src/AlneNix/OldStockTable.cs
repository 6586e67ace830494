/*
 * Maps a TZOldRc stock record onto the table named by AppStartup.ZOldTbl through the DataRowEditor
 * base, choosing its columns by the value read from AppStartup.ZOldTbl. Put, Add, AddSumi and the
 * All setter write through SubPut, which copies every record field into the base's row properties
 * and may Post. Insert instead builds a literal INSERT statement from the record and runs it
 * through DbControl. GetAll works the other way: it builds a record from the current or original
 * values of any DataRowEditor. Insert and SubPut both stamp INPUTDATE and INPUTUSER with today and
 * the current user.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace AlneNix
{
    public class ZoldTable : DataRowEditor
    {
        /// <summary>
        /// DbControl is not assigned here, so this instance uses whatever the base constructor
        /// leaves in it.
        /// </summary>
        public ZoldTable()
        {
            tName = AppStartup.ZOldTbl;
            SetDefValInTeigi();
        }

        /// <summary>
        /// Insert and its QuoteValue calls then run through the caller's SqlBuilder.
        /// </summary>
        public ZoldTable(SqlBuilder _DBL)
        {
            DbControl = _DBL;
            tName = AppStartup.ZOldTbl;
            SetDefValInTeigi();
        }

        /// <summary>
        /// The auto-commit flag goes to the base, and SubPut reads it back as AutoCommit to decide
        /// whether a Put posts at once.
        /// </summary>
        public ZoldTable(bool _AutoCommit)
            : base(_AutoCommit)
        {
            tName = AppStartup.ZOldTbl;
            SetDefValInTeigi();
        }

        public ZoldTable(SqlBuilder _DBL, bool _AutoCommit)
            : base(_AutoCommit)
        {
            DbControl = _DBL;
            tName = AppStartup.ZOldTbl;
            SetDefValInTeigi();
        }


        public bool Add(TZOldRc rc)//INSERTDATASが増えたら増やす。
        {
            // The condition 1=2 matches no row, so this query only loads the column schema. It
            // runs only while Table has no columns, so rows already loaded are not replaced.
            if (Table.Columns.Count == 0) GetSQL("select * from " + AppStartup.ZOldTbl + " where 1=2");
            AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790) + " TZOldData");
            AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
            // Passing true puts SubPut in add mode, and SubPut then posts whatever AutoCommit is.
            return SubPut(rc, true);
        }

        /// <summary>
        /// Prepares the schema the same way as Add and posts in add mode, without the ExitEmg and
        /// MsgS calls.
        /// </summary>
        public bool AddSumi(TZOldRc rc)
        {
            if (Table.Columns.Count == 0) GetSQL("select * from " + AppStartup.ZOldTbl + " where 1=2");
            return SubPut(rc, true);
        }


        public bool Put(TZOldRc rc)//INSERTDATASが増えたら増やす。
        {
            // With false the values go into the current row and are posted only when AutoCommit is
            // true.
            return SubPut(rc, false);//BUssOrderUdProcで使用できるような形にする。
        }

        public bool Insert(TZOldRc rc)
        {
            // FStr and VStr are instance members, so each call rebuilds them from empty. Every
            // pair below adds a leading comma, and one leading character is removed afterwards.
            FStr = ""; VStr = "";
            // String columns pass through QuoteValue, while numeric values are appended as their
            // ToString text with no quotes.
            FStr += ",Y4MMDD"; VStr += "," + DbControl.QuoteValue(rc.Y4MMDD);
            FStr += ",CODE"; VStr += "," + DbControl.QuoteValue(rc.Code);
            FStr += ",REV"; VStr += "," + DbControl.QuoteValue(rc.Rev);
            FStr += ",JYOGAI"; VStr += "," + rc.Jyogai.ToString();
            FStr += ",HOKAN"; VStr += "," + DbControl.QuoteValue(rc.Hokan);
            FStr += ",ZAIK"; VStr += "," + rc.Zaik.ToString();
            FStr += ",ZAIKK"; VStr += "," + rc.ZaikK.ToString();
            FStr += ",ZAIKM"; VStr += "," + rc.ZaikM.ToString();
            FStr += ",MINASIZAIK"; VStr += "," + rc.MinasiZaik.ToString();
            FStr += ",TMIN"; VStr += "," + rc.TMIn.ToString();
            FStr += ",TMOUT"; VStr += "," + rc.TMOut.ToString();
            FStr += ",TMOIN"; VStr += "," + rc.TMOIn.ToString();
            FStr += ",TMOOUT"; VStr += "," + rc.TMOOut.ToString();
            FStr += ",TMHIKI"; VStr += "," + rc.TMHiki.ToString();
            FStr += ",TMOHIKI"; VStr += "," + rc.TMOHiki.ToString();
            FStr += ",TMKIGENOUT"; VStr += "," + rc.TMKigenOut.ToString();
            FStr += ",CHAKUSHUZAIK"; VStr += "," + rc.ChakushuZaik.ToString();
            FStr += ",SIKAZAIK"; VStr += "," + rc.SikaZaik.ToString();
            FStr += ",TANAZEN"; VStr += "," + rc.TanaZen.ToString();
            FStr += ",ZAIKTANA"; VStr += "," + rc.ZaikTana.ToString();
            FStr += ",SOUSUUIN"; VStr += "," + rc.SousuuIn.ToString();
            FStr += ",SOUSUUOUT"; VStr += "," + rc.SousuuOut.ToString();
            FStr += ",ASUMPRICE"; VStr += "," + rc.ASumPrice.ToString();
            FStr += ",ATUMIPRICE"; VStr += "," + rc.ATumiPrice.ToString();
            FStr += ",TEIKASACT"; VStr += "," + rc.TeikaSAct.ToString();
            FStr += ",TEIKATANK"; VStr += "," + rc.TeikaTank.ToString();
            FStr += ",TEIKAJIKA"; VStr += "," + rc.TeikaJika.ToString();
            FStr += ",TEIKABAIK"; VStr += "," + rc.TeikaBaik.ToString();
            FStr += ",TEIKARACT"; VStr += "," + rc.TeikaRAct.ToString();
            FStr += ",TEIKA"; VStr += "," + rc.Teika.ToString();
            FStr += ",TEIKAFROM"; VStr += "," + DbControl.QuoteValue(rc.TeikaFrom);
            FStr += ",TEIKATUMI"; VStr += "," + rc.TeikaTumi.ToString();
            FStr += ",SOUKINGAKU"; VStr += "," + rc.SouKingaku.ToString();
            FStr += ",SOUTUMIKINGAKU"; VStr += "," + rc.SouTumiKingaku.ToString();
            FStr += ",SOUOUTKINGAKU"; VStr += "," + rc.SouOutKinGaku.ToString();
            FStr += ",SAIGO"; VStr += "," + DbControl.QuoteValue(rc.Saigo);
            FStr += ",GENKA"; VStr += "," + DbControl.QuoteValue(rc.Genka);
            FStr += ",FINALINDATE"; VStr += "," + DbControl.QuoteValue(rc.FinalInDate);
            FStr += ",FINALOUTDATE"; VStr += "," + DbControl.QuoteValue(rc.FinalOutDate);
            FStr += ",TANASDATE"; VStr += "," + DbControl.QuoteValue(rc.TanaSDate);
            FStr += ",ZENTANADATE"; VStr += "," + DbControl.QuoteValue(rc.ZenTanaDate);
            FStr += ",NOTE"; VStr += "," + DbControl.QuoteValue(rc.Note);
            FStr += ",SYSNOTE"; VStr += "," + DbControl.QuoteValue(rc.SysNote);
            // The record's own InputDate and InputUser are not used. The date comes from
            // TodayInputDate wrapped in hand-written quotes, and the user comes from
            // AppGlobals.MyUserID.
            FStr += ",INPUTDATE"; VStr += ",'" + LL_DBLib.TodayInputDate() + "'";
            FStr += ",INPUTUSER"; VStr += "," + DbControl.QuoteValue(AppGlobals.MyUserID);
            // Strips the first comma. For example, ",Y4MMDD,CODE" becomes "Y4MMDD,CODE", and VStr
            // is trimmed the same way so both lists keep the same positions.
            FStr = FStr.Remove(0, 1);
            VStr = VStr.Remove(0, 1);
            // Passes false as the flag, so the user-field step runs in its non-log form for this
            // plain insert.
            SaveOrgUsrfldJson(false, rc);
            // Returns true when ExeSQLNoCheck reports one or more rows affected.
            return (1 <= DbControl.ExeSQLNoCheck("insert into " + tName + " (" + FStr + ")\r\n values \r\n(" + VStr + ")"));
        }

        /// <summary>
        /// Builds a separate, empty ZoldTable with one added row and puts the record into it.
        /// Because pr is made with the default constructor, its Put posts only if pr's own
        /// AutoCommit is set. The user-field list is built from pr only once, while it is still
        /// empty, and then UserFldInsertStr is called with the jsc flag.
        /// </summary>
        private void SaveOrgUsrfldJson(bool jsc, TZOldRc jsd)
        {
            ZoldTable pr = new ZoldTable();
            pr.GetNoData();//新規
            pr.AddRow(true);//ONにする
            pr.Put(jsd);//登録する一行
            if (UserfldList.Count == 0) MakeUserFldList(pr);
            UserFldInsertStr(jsc, pr);
        }

        /// <summary>
        /// 現在処理中のレコード（編集中ならそこまでの入力値）を返す。
        /// </summary>
        public static TZOldRc GetAll(DataRowEditor ad, bool Org)
        {
            // Org selects the original value rather than the current one for every column. Text
            // columns use GetStr, JYOGAI uses GetInt, and the others use GetDcm, which also covers
            // INPUTDATE.
            return new TZOldRc()
            {
                Y4MMDD = ad.GetStr("Y4MMDD", Org)
            , Code = ad.GetStr("CODE", Org)
            , Rev = ad.GetStr("REV", Org)
            , Jyogai = ad.GetInt("JYOGAI", Org)
            , Hokan = ad.GetStr("HOKAN", Org)
            , Zaik = ad.GetDcm("ZAIK", Org)
            , ZaikK = ad.GetDcm("ZAIKK", Org)
            , ZaikM = ad.GetDcm("ZAIKM", Org)
            , MinasiZaik = ad.GetDcm("MINASIZAIK", Org)
            , TMIn = ad.GetDcm("TMIN", Org)
            , TMOut = ad.GetDcm("TMOUT", Org)
            , TMOIn = ad.GetDcm("TMOIN", Org)
            , TMOOut = ad.GetDcm("TMOOUT", Org)
            , TMHiki = ad.GetDcm("TMHIKI", Org)
            , TMOHiki = ad.GetDcm("TMOHIKI", Org)
            , TMKigenOut = ad.GetDcm("TMKIGENOUT", Org)
            , ChakushuZaik = ad.GetDcm("CHAKUSHUZAIK", Org)
            , SikaZaik = ad.GetDcm("SIKAZAIK", Org)
            , TanaZen = ad.GetDcm("TANAZEN", Org)
            , ZaikTana = ad.GetDcm("ZAIKTANA", Org)
            , SousuuIn = ad.GetDcm("SOUSUUIN", Org)
            , SousuuOut = ad.GetDcm("SOUSUUOUT", Org)
            , ASumPrice = ad.GetDcm("ASUMPRICE", Org)
            , ATumiPrice = ad.GetDcm("ATUMIPRICE", Org)
            , TeikaSAct = ad.GetDcm("TEIKASACT", Org)
            , TeikaTank = ad.GetDcm("TEIKATANK", Org)
            , TeikaJika = ad.GetDcm("TEIKAJIKA", Org)
            , TeikaBaik = ad.GetDcm("TEIKABAIK", Org)
            , TeikaRAct = ad.GetDcm("TEIKARACT", Org)
            , Teika = ad.GetDcm("TEIKA", Org)
            , TeikaFrom = ad.GetStr("TEIKAFROM", Org)
            , TeikaTumi = ad.GetDcm("TEIKATUMI", Org)
            , SouKingaku = ad.GetDcm("SOUKINGAKU", Org)
            , SouTumiKingaku = ad.GetDcm("SOUTUMIKINGAKU", Org)
            , SouOutKinGaku = ad.GetDcm("SOUOUTKINGAKU", Org)
            , Saigo = ad.GetStr("SAIGO", Org)
            , Genka = ad.GetStr("GENKA", Org)
            , FinalInDate = ad.GetStr("FINALINDATE", Org)
            , FinalOutDate = ad.GetStr("FINALOUTDATE", Org)
            , TanaSDate = ad.GetStr("TANASDATE", Org)
            , ZenTanaDate = ad.GetStr("ZENTANADATE", Org)
            , Note = ad.GetStr("NOTE", Org), SysNote = ad.GetStr("SYSNOTE", Org), InputDate = ad.GetDcm("INPUTDATE", Org), InputUser = ad.GetStr("INPUTUSER", Org)
            };
        }

        //ClipのDBOdのSubOrderPutをまねて作る。
        private bool SubPut(TZOldRc jse, bool jsf)//INPUTDATASが増えたら増やす。
        {
            // AddMode stays set only for this call and is cleared before returning, so later
            // property writes are not treated as an add.
            AddMode = jsf;
            // Some row properties carry names that differ from the record fields, for example
            // Y4MMDD goes to DateText and ZaikK to StockStartQuantity. Each field is assigned
            // exactly once.
            DateText = jse.Y4MMDD;
            Code = jse.Code;
            Revision = jse.Rev;
            ExclusionFlag = jse.Jyogai;
            Hokan = jse.Hokan;
            StockQuantity2 = jse.Zaik;
            StockStartQuantity = jse.ZaikK;
            StockEndQuantity = jse.ZaikM;
            MinasiZaik = jse.MinasiZaik;
            TimeIn = jse.TMIn;
            TMOut = jse.TMOut;
            TimeOfficeIn = jse.TMOIn;
            TMOOut = jse.TMOOut;
            TimeDeduction = jse.TMHiki;
            TMOHiki = jse.TMOHiki;
            TMKigenOut = jse.TMKigenOut;
            ChakushuZaik = jse.ChakushuZaik;
            SikaZaik = jse.SikaZaik;
            TanaZen = jse.TanaZen;
            ZaikTana = jse.ZaikTana;
            SousuuIn = jse.SousuuIn;
            SousuuOut = jse.SousuuOut;
            ASumPrice = jse.ASumPrice;
            ATumiPrice = jse.ATumiPrice;
            TeikaSAct = jse.TeikaSAct;
            TeikaTank = jse.TeikaTank;
            ListPriceSpot = jse.TeikaJika;
            TeikaBaik = jse.TeikaBaik;
            TeikaRAct = jse.TeikaRAct;
            Teika = jse.Teika;
            TeikaFrom = jse.TeikaFrom;
            TeikaTumi = jse.TeikaTumi;
            SouKingaku = jse.SouKingaku;
            SouTumiKingaku = jse.SouTumiKingaku;
            SouOutKinGaku = jse.SouOutKinGaku;
            Saigo = jse.Saigo;
            Genka = jse.Genka;
            FinalInDate = jse.FinalInDate;
            FinalOutDate = jse.FinalOutDate;
            TanaSDate = jse.TanaSDate;
            ZenTanaDate = jse.ZenTanaDate;
            Note = jse.Note;
            SysNote = jse.SysNote;
            // The input date and user are replaced with today and the current user, so the values
            // in jse are ignored.
            InputDate = LL_DBLib.TodayInputDate();
            InputUser = AppGlobals.MyUserID;
            // Posts when auto-commit is on or when called in add mode. A Put without auto-commit
            // only leaves the values in the row.
            if (AutoCommit || jsf) Post(true, false, true);
            AddMode = false;
            // The result is true whatever Post did.
            return true;
        }

        //friendは使わずに、UDやclipでは、各プロパティを使う。
        #region 専用プロパティ
        public TZOldRc All
        {
            get { return GetAll(this, false); }
            set
            {
                SubPut(value, false);
                // The setter posts again without checking AutoCommit, so assigning All writes the
                // row even when auto-commit is off.
                Post(true, false, true);//Addの時はSubPut->Add->Post と2回実行されるようになっている（Autocommit true のとき）
            }
        }

        public TZOldRc AllOrg
        {
            get
            {
                // Reads with Org set to true, so it returns the values the row had before editing,
                // which callers can set against All.
                return GetAll(this, true);
            }
        }
        #endregion  専用プロパティ
    }  //ZoldTableクラス

}
