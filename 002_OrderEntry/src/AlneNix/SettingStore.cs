/*
 * Reads and writes rows of the settings table named by AppStartup.Teigi.Mnge.SchemaTable. Each row
 * is keyed by user, section, entry and key, and holds string, integer, decimal and text values.
 * SetMngeRc fills a record, and cRc2Upper upper-cases its keys and fills in fallbacks for empty
 * ones. GetRc, InsertMng and DeleteMng run their SQL through a MngeData2 object created per call
 * and freed afterwards, and WriteMngRc falls back to InsertMng when no row is updated.
 */
using System;
using System.Linq;

namespace AlneNix
{
    public class SettingStore : ContStore
    {
        public override string TargetTable
        {
            get { return AppStartup.Teigi.Mnge.SchemaTable; }
        }

        public SettingStore(string _Name) : base(_Name) { }


        //*** 取得項目でRcの指定項目を置き換える
        public TMngeRc GetRc(TMngeRc DefRc, AppGlobals.AttribType atr)
        {
            //((* 必ずテーブルが作成されていることが必要 *))
            if (!AppStartup.Teigi.Mnge.IsCreated)
                return DefRc;

            // The WHERE text comes from MakeGetWhere with the record's keys and atr. When a row is
            // found, the whole record is replaced by it; otherwise DefRc comes back with its
            // default values. Either way the keys are normalised before return.
            string SQLQuery = "select * from " + TargetTable + MakeGetWhere(DefRc.UserID, DefRc.Section, DefRc.Entry, DefRc.CKey, atr, true);
            MngeData2 BUTgt = new MngeData2(this);
            if (BUTgt.GetSQL(SQLQuery, false))
                DefRc = BUTgt.All;
            BUTgt.Free();
            cRc2Upper(ref DefRc);
            return DefRc;
        }



        /// <summary>
        /// Builds a record whose values serve as defaults and looks it up. The result carries the
        /// stored values when a row exists, and these arguments otherwise.
        /// </summary>
        public TMngeRc GetMng(string UserID, string Section, string Entry, string CKey
                        , string StrVal, int IntVal, decimal DcmVal, string TextVal, AppGlobals.AttribType atr)
        {
            TMngeRc DefRc = new TMngeRc();
            SetMngeRc(ref DefRc, UserID, Section, Entry, CKey, StrVal, IntVal, DcmVal, TextVal, atr);

            return GetRc(DefRc, atr);
        }
        public TMngeRc GetMng(string Section, string Entry, string CKey
                        , string StrVal, int IntVal, decimal DcmVal, string TextVal, AppGlobals.AttribType atr)
        {
            // Passes an empty UserID, which SetMngeRc resolves to ALL for public attributes and to
            // the current user otherwise.
            return GetMng("", Section, Entry, CKey, StrVal, IntVal, DcmVal, TextVal, atr);
        }
        public TMngeRc GetMng(string Section, string Entry, AppGlobals.AttribType atr)
        {
            // Looks up with no key, using empty strings and zeros as the default values.
            return GetMng(Section, Entry, "", "", 0, 0, "", atr);
        }

        //*** レコードの該当ﾃﾞｰﾀの挿入(Insert)
        public bool InsertMng(TMngeRc CntRc)
        {
            //((* 必ずテーブルが作成されていることが必要 *))
            if (!AppStartup.Teigi.Mnge.IsCreated)
                return false;

            MngeData2 BUTgt = new MngeData2(this);
            try
            {
                cRc2Upper(ref CntRc);
                return BUTgt.Insert(CntRc);
            }
            finally
            {
                BUTgt.Free();
            }
        }

        public bool DeleteMng(TMngeRc CntRc)
        {
            MngeData2 BUTgt = new MngeData2(this);
            try
            {
                cRc2Upper(ref CntRc);
                return BUTgt.Delete(CntRc);
            }
            finally
            {
                BUTgt.Free();
            }
        }

        /// <summary>
        /// Used before each lookup and write. Here an empty UserID becomes the current user, unlike
        /// SetMngeRc, which uses ALL for public attributes. An empty CKey becomes NONE. The record
        /// is changed in place through ref and also returned.
        /// </summary>
        public TMngeRc cRc2Upper(ref TMngeRc CntRc)
        {
            //*** その他の半角文字を大文字に変換  item.ToUpperなどで。（修了）
            //    キー値はすべて大文字で登録されているので検索時に大文字にしておかないと取得できない。
            //    格納時も大文字にしておかないとチェックできない。
            if (CntRc.UserID.isNull())
                CntRc.UserID = AppGlobals.MyUserID;
            else
                CntRc.UserID = CntRc.UserID.ToUpper();
            CntRc.Section = CntRc.Section.ToUpper();
            CntRc.Entry = CntRc.Entry.ToUpper();
            if (CntRc.CKey.isNull())
                CntRc.CKey = "NONE";
            else
                CntRc.CKey = CntRc.CKey.ToUpper();
            return CntRc;
        }

        public void SetMngeRc(ref TMngeRc CntRc, string UserID, string Section, string Entry, string CKey, string StrVal, int IntVal, decimal DcmVal, string TextVal, AppGlobals.AttribType atr)
        {
            //*** その他の半角文字を大文字に変換  item.ToUpperなどで。（修了）
            //    キー値はすべて大文字で登録されているので検索時に大文字にしておかないと取得できない。
            //    格納時も大文字にしておかないとチェックできない。
            if (UserID.isNull())
            {
                if (atr == AppGlobals.AttribType.pub)
                    CntRc.UserID = "ALL";
                else
                    CntRc.UserID = AppGlobals.MyUserID;
            }
            else
                CntRc.UserID = UserID.ToUpper();
            CntRc.Section = Section.ToUpper();
            // GroupLevel is computed after UserID is resolved, so it reflects ALL or the current
            // user when no user was given.
            CntRc.GroupLevel = GetGroupLevel(this, CntRc.UserID);
            CntRc.Entry = Entry.ToUpper();
            if (CKey.isNull())
                CntRc.CKey = "NONE";
            else
                CntRc.CKey = CKey.ToUpper();
            CntRc.StrVal = StrVal;
            CntRc.IntVal = IntVal;
            CntRc.FloatVal = DcmVal;
            CntRc.TextVal = TextVal;
        }

        public bool WriteMngRc(TMngeRc Rc, AppGlobals.AttribType atr)
        {
            // With no Mnge definition at all, the write counts as successful without touching the
            // database.
            if (AppStartup.Teigi.Mnge == null) return true;
            //((* 必ずテーブルが作成されていることが必要 *))
            if (!AppStartup.Teigi.Mnge.IsCreated)
                return false;

            cRc2Upper(ref Rc);
            bool rtnCancel;
            string SQLStr = "update " + TargetTable + " set STRVAL=" + MojiIns(Rc.StrVal)
                                                    + ",INTVAL=" + Rc.IntVal.ToString()
                                                    + ",FLOATVAL=" + Rc.FloatVal.ToString()
                                                    + ",TEXTVAL=" + MojiInsLarge(Rc.TextVal)
                                                    + SetInputDate(false) + MakeSetWhere(Rc.UserID, Rc.Section, Rc.Entry, Rc.CKey, atr, true);
            int wkAffect = ExeSQL(SQLStr);
            // Works as an upsert: exactly one updated row is success, zero rows falls back to
            // InsertMng, and any other count returns false.
            rtnCancel = wkAffect == 1;
            if (wkAffect == 0)
                rtnCancel = InsertMng(Rc);

            return rtnCancel;
        }

        public bool DeleteMngRc(TMngeRc Rc, AppGlobals.AttribType atr)
        {

            if (Rc.CKey.isNull())
                Rc.CKey = "NONE";
            cRc2Upper(ref Rc);
            return DeleteMng(Rc);
        }

    }

}
