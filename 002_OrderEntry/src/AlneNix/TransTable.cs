/*
 * Wraps the translation table as a DataRowEditor, and every constructor sets the table name from
 * TransConfig.TransTbl. Records move as TTransRc: GetAll reads the columns into one, PutAll writes
 * them through SetVal and posts, and Insert sends a literal SQL insert instead. GetData loads a
 * query into Table and binds it to the shared BSrc, posting pending grid edits first. The two Find
 * overloads search the rows already loaded in Table rather than the database, and report anything
 * other than exactly one match as a negative number.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.Windows.Forms;

namespace AlneNix
{
    public class TransTable : DataRowEditor
    {
        /// <summary>
        /// Shared by all instances. GetData assigns its DataSource, so it must be set before
        /// GetData is called.
        /// </summary>
        public static BindingSource BSrc;
        /// <summary>
        /// Last query loaded. GetData reuses it when given an empty query.
        /// </summary>
        public string SQL;
        /// <summary>
        /// When set, the next GetData posts pending edits before reloading, so they are not lost,
        /// and then clears the flag.
        /// </summary>
        public static bool GridChanged;

        public TransTable() :
            base()
        {
            tName = TransConfig.TransTbl;
        }

        public TransTable(SqlBuilder _DBL) :
            base()
        {
            DbControl = _DBL;
            tName = TransConfig.TransTbl;
        }

        public TransTable(bool _AutoCommit) :
            base(_AutoCommit)
        {
            tName = TransConfig.TransTbl;
        }

        public TransTable(SqlBuilder _DBL, bool _AutoCommit) :
            base(_AutoCommit)
        {
            DbControl = _DBL;
            tName = TransConfig.TransTbl;
        }
        #region " 加工 "

        public bool Add(TTransRc  rc)
        {
            // A "where 1=2" query returns no rows but loads the column schema, so that SetVal
            // finds the columns.
            if (Table.Columns.Count == 0)
                GetSQL("select * from " + TransConfig.TransTbl + " where 1=2");

            // Add mode always posts at once, whatever AutoCommit is.
            return PutAll(rc, true);
        }

        public bool Put(TTransRc rc)
        {
            // Edit mode, posted here only when AutoCommit is set.
            return PutAll(rc, false);
        }

        /// <summary>
        /// Null becomes an empty string, and each single quote is doubled for a SQL literal, so
        /// O'Neil becomes O''Neil.
        /// </summary>
        static string SqlText(string v)
        {
            return v == null ? "" : v.Replace("'", "''");
        }

        /// <summary>
        /// Builds comma-prefixed column and value lists and then drops the leading comma from each.
        /// ID is not among the inserted columns. The result is true when at least one row is
        /// affected.
        /// </summary>
        public bool Insert( TTransRc rc)
        {
             FStr = "";
            VStr = "";

            FStr += ",JPN"; VStr += ",'" + SqlText(rc.Jpn) + "'";
            FStr += ",ALIVE"; VStr += ",'" + SqlText(rc.Alive) + "'";
            FStr += ",ALIVE41"; VStr += ",'" + SqlText(rc.Alive41) + "'";
            FStr += ",ALIVE50"; VStr += ",'" + SqlText(rc.Alive50) + "'";
            FStr += ",JALL"; VStr += ",'" + SqlText(rc.JAll) + "'";
            FStr += ",CHI"; VStr += ",'" + SqlText(rc.Chi) + "'";
            FStr += ",TRAD"; VStr += ",'" + SqlText(rc.Trad) + "'";
            FStr += ",ENG"; VStr += ",'" + SqlText(rc.Eng) + "'";
            FStr += ",VTN"; VStr += ",'" + SqlText(rc.Vtn) + "'";
            FStr += ",FORM"; VStr += ",'" + SqlText(rc.Form) + "'";
            FStr += ",LINE"; VStr += ",'" + SqlText(rc.Line) + "'";
            FStr += ",BUNR"; VStr += ",'" + SqlText(rc.Bunr) + "'";
            FStr += ",CONT"; VStr += ",'" + SqlText(rc.Cont) + "'";
            FStr += ",ZENK"; VStr += ",'" + SqlText(rc.Zenk) + "'";
            FStr += ",ZENK41"; VStr += ",'" + SqlText(rc.Zenk41) + "'";
            FStr += ",ZENK50"; VStr += ",'" + SqlText(rc.Zenk50) + "'";
            FStr += ",CONTC"; VStr += ",'" + SqlText(rc.ContC) + "'";
            FStr += ",CONTT"; VStr += ",'" + SqlText(rc.ContT) + "'";
            FStr += ",CONTE"; VStr += ",'" + SqlText(rc.ContE) + "'";
            FStr += ",CONTV"; VStr += ",'" + SqlText(rc.ContV) + "'";
             
            FStr = FStr.Remove(0,1);
            VStr = VStr.Remove(0, 1);
            return (DbControl.ExeSQLNoCheck("insert into " + tName + " (" + FStr + ") values (" + VStr + ")")   >= 1);
        }

        /// <summary>
        /// Org is passed straight to each getter; AllOrg passes true and All passes false.
        /// Full-width apostrophes in JPN are turned back into "'", reversing the substitution
        /// MakeList makes.
        /// </summary>
        public static TTransRc GetAll(DataRowEditor ad, bool Org)
        {
            TTransRc Rc;
            Rc = new TTransRc();
            Rc.ID = ad.GetInt("ID", Org);
            Rc.Jpn = ad.GetStr("JPN", Org);
            if (TextExtensions.Pos(Rc.Jpn, TransConfig.FullWidthApostrophe, false) >= 0) Rc.Jpn = Rc.Jpn.Replace(TransConfig.FullWidthApostrophe, "'");
            Rc.Alive = ad.GetStr("ALIVE", Org);
            Rc.Alive41 = ad.GetStr("ALIVE41", Org);
            Rc.Alive50 = ad.GetStr("ALIVE50", Org);
            Rc.JAll = ad.GetStr("JALL", Org);
            Rc.Chi = ad.GetStr("CHI", Org);
            Rc.Trad = ad.GetStr("TRAD", Org);
            Rc.Eng = ad.GetStr("ENG", Org);
            Rc.Vtn = ad.GetStr("VTN", Org);
            Rc.Form = ad.GetStr("FORM", Org);
            Rc.Line = ad.GetStr("LINE", Org);
            Rc.Bunr = ad.GetStr("BUNR", Org);
            Rc.Cont = ad.GetStr("CONT", Org);
            Rc.Zenk = ad.GetStr("ZENK", Org);
            Rc.Zenk41 = ad.GetStr("ZENK41", Org);
            Rc.Zenk50 = ad.GetStr("ZENK50", Org);
            Rc.ContC = ad.GetStr("CONTC", Org);
            Rc.ContT = ad.GetStr("CONTT", Org);
            Rc.ContE = ad.GetStr("CONTE", Org);
            Rc.ContV = ad.GetStr("CONTV", Org);
            return (Rc);
        }

        /// <summary>
        /// AddMode holds only while the values are set and posted, and is then reset so that later
        /// SetVal calls edit rows. The result is true in every case.
        /// </summary>
        bool PutAll(TTransRc Rc, bool AddMode)
        {
            this.AddMode = AddMode;      
            SetVal("ID", Rc.ID);
            SetVal("JPN", Rc.Jpn);
            SetVal("ALIVE", Rc.Alive);
            SetVal("ALIVE41", Rc.Alive41);
            SetVal("ALIVE50", Rc.Alive50);
            SetVal("JALL", Rc.JAll);
            SetVal("CHI", Rc.Chi);
            SetVal("TRAD", Rc.Trad);
            SetVal("ENG", Rc.Eng);
            SetVal("VTN", Rc.Vtn);
            SetVal("FORM", Rc.Form);
            SetVal("LINE", Rc.Line);
            SetVal("BUNR", Rc.Bunr);
            SetVal("CONT", Rc.Cont);
            SetVal("ZENK", Rc.Zenk);
            SetVal("ZENK41", Rc.Zenk41);
            SetVal("ZENK50", Rc.Zenk50);
            SetVal("CONTC", Rc.ContC);
            SetVal("CONTT", Rc.ContT);
            SetVal("CONTE", Rc.ContE);
            SetVal("CONTV", Rc.ContV);

            if (AutoCommit | AddMode) Post(true, false, true);

            this.AddMode = false;

            return (true);
        }
        #endregion

        public TTransRc All
        {
            get
            {
                return (GetAll(this, false));
            }
            // Posts even when AutoCommit is off. When AutoCommit is on, PutAll has already posted
            // once.
            set
            {
                PutAll(value, false);
                Post(true, false, true);
            }
        }

        public TTransRc AllOrg
        {
            get
            {
                return (GetAll(this, true));
            }
        }

        public bool GetData(string sql)
        {
            if (GridChanged) Post(true, false, true);
            GridChanged = false;
                
            if (TextExtensions.isNull(sql)) 
                sql = SQL;
            bool Ret = GetSQL(sql);
            SQL = sql;
            BSrc.DataSource = Table;
            return Ret;
        }

        /// <summary>
        /// Literal backslash-r-backslash-n sequences in the search text become a real CR LF, so
        /// they match the stored text. QuoteText does not escape quotes, so a jp containing "'"
        /// makes Select throw, and the catch shows a message and returns -1. The result is the ID
        /// of the single match, -1 for none, or minus the count for duplicates; for example, three
        /// matches give -3.
        /// </summary>
        public int Find(string jp,string ud,string Form,string Line)
        {
            try
            {
                if(jp.Contains(@"\r\n"))
                {
                    jp = jp.Replace(@"\r\n", "\r\n");
                }

                string sql="";
                #region " sql文を作る "
                sql = "JPN=" + TransConfig.QuoteText(jp);
                DataRow[] rs = Table.Select(sql);
                if (rs == null) return (-1);

                if (rs.Length > 1)
                {
                    return (-rs.Length);
                }
                else if (rs.Length == 0)
                {
                    return (-1);
                }

                // Only a non-empty ud can stamp a row, and only one whose ALIVE41 is still "None".
                // The change goes to the in-memory row and is not posted here. MakeList passes "",
                // so it never stamps.
                if(TextExtensions.isNotNull(ud))
                if(AppStartup.Ui.ConvS(rs[0]["ALIVE41"])=="None")
                {
                    rs[0]["ALIVE41"]=ud;
                    rs[0]["FORM"]=Form;
                    rs[0]["LINE"]=Line;
                }

                return (Convert.ToInt32(rs[0]["ID"]));
                #endregion
            }
            catch
            {
                TransConfig.MsgS("Findでエラーが発生しました。検索文字列=" + jp);
                return (-1);
            }
        }

        /// <summary>
        /// Uses the same return encoding as the text search and also outputs the row's JPN. Any
        /// error returns -1 without a message, and Jpn is left as "".
        /// </summary>
        public int Find(int id, string ud,string Form,string Line,out string Jpn)
        {
            Jpn="";
            try
            {
                string sql = "";
                #region " sql文を作る "
                sql = "ID=" + id;
                DataRow[]  rs = Table.Select(sql);
                if (rs == null) return (-1);

                if (rs.Length > 1)
                {
                    return (-rs.Length);
                }
                else if (rs.Length == 0)
                {
                    return (-1);
                }

                Jpn = rs[0]["JPN"].ToString();
                return (Convert.ToInt32(rs[0]["ID"]));
                #endregion
            }
            catch
            {
                return (-1);
            }
        }

        /// <summary>
        /// Catches any exception from Post and shows a message instead of passing the exception on.
        /// </summary>
        public void PostT()
        {
            try
            {
                Post(true, false, true);
            }
            catch (Exception)
            {
                TransConfig.MsgS("データの登録でエラーが発生しました。\r\n直前に誰かが同じレコードを訂正した可能性があります。");
            }
        }
    }
}
