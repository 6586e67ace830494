/*
 * Builds SQL text for form queries: GetWhereStr reads stored condition text from the
 * AppStartup.ContTbl settings table, keyed by user, form section and data number, and combines it
 * with a caller-supplied default, while MainFldsStr produces a comma-separated field list for a
 * table, optionally dropping fields and prefixing an alias. GetWhereStr also writes the pieces it
 * found into currentSession (AllWhereStr and UserWhereStr, and in one branch it clears
 * WhereOrgStr), so those fields reflect its most recent call.
 */
using System;


namespace OrderEntry
{
    public partial class FormFieldConfig
    {
        /// <summary>
        /// SelectのWhere句を取得、Selectは 
        /// select {FormName}.*,..＊＊＊＊, from {FormName} where .. null ..
        /// </summary>
        /// <param name="defstr">デフォルトのWhere条件
        ///    </param>
        /// <param name="UserId">省略すると自分、==AppGlobals.MyGroupID はグループ条件だけ
        ///    </param>
        /// <param name="FormName">フィールドテーブル＝テーブル名が取得できる
        ///    </param>
        /// <returns>SelectのWhere条件
        ///    </returns>
        public static string GetWhereStr(string defstr, string UserId,
              string FormName,string DataNum )
        {
            string KWhereStr = "";
            // An empty UserId means the current user; the resolved id is also compared with the
            // group id further down.
            if (AlneNix.TextExtensions.isNull(UserId) == true)
            {
                UserId = AlneNix.AppGlobals.MyUserID;
            }
            // Per-user condition: the row for this user with CKEY USERWHERE, where SECTION is the
            // upper-cased form name and ENTRY is "DATA" plus DataNum, so DataNum "1" gives DATA1.
            string MyWhereStr = Database.GetStr("select TEXTVAL from " + 
                                AlneNix.AppStartup.ContTbl + " where USERID=" + Database.QuoteValue(UserId)
                          + " and SECTION=" + Database.QuoteValue(FormName.ToUpper())
                          + " and ENTRY=" + Database.QuoteValue("DATA"+DataNum)
                          + " and CKEY=" + Database.QuoteValue("USERWHERE"));
            // Shared condition stored under USERID "ALL" with CKEY WHERE; when present it replaces
            // defstr in the result below.
            string XWhereStr = Database.GetStr("select TEXTVAL from " +
                                AlneNix.AppStartup.ContTbl + " where USERID=" + Database.QuoteValue("ALL")
                          + " and SECTION=" + Database.QuoteValue(FormName.ToUpper())
                          + " and ENTRY=" + Database.QuoteValue("DATA" + DataNum)
                          + " and CKEY=" + Database.QuoteValue("WHERE"));
            // Without a user row, the group's USERWHERE row is used instead, so a user-level row
            // overrides the group one.
            if (AlneNix.TextExtensions.isNull(MyWhereStr) == true)
            {
                MyWhereStr = Database.GetStr("select TEXTVAL from " + 
                                AlneNix.AppStartup.ContTbl + " where USERID=" + Database.QuoteValue(AlneNix.AppGlobals.MyGroupID)
                          + " and SECTION=" + Database.QuoteValue(FormName.ToUpper())
                          + " and ENTRY=" + Database.QuoteValue("DATA"+DataNum)
                          + " and CKEY=" + Database.QuoteValue("USERWHERE"));
            }

            if (AlneNix.TextExtensions.isNull(XWhereStr) == true)
            {
                if (AlneNix.TextExtensions.isNull(MyWhereStr) == true)
                {
                    if (AlneNix.TextExtensions.isNull(defstr) == false &&
                            AlneNix.TextExtensions.isNotNull(defstr) == true)
                    {
                    }
                }
                else if (AlneNix.TextExtensions.isNotNull(MyWhereStr) == true)
                {
                    // With no shared condition, the user or group condition is bracketed and
                    // either starts a new Where clause or is appended to defstr with and; for
                    // example, defstr "where A=1" with condition "B=2" gives "where A=1 and
                    // (B=2)".
                    if (AlneNix.TextExtensions.isNull(defstr) == true)
                    {
                        KWhereStr = " Where (" + MyWhereStr + ")";
                    }
                    else if (AlneNix.TextExtensions.isNotNull(defstr) == true)
                    {
                        KWhereStr = defstr + " and (" + MyWhereStr + ")";
                    }
                    // WhereOrgStr is cleared unless the call was made with the group id itself.
                    if (UserId != AlneNix.AppGlobals.MyGroupID)
                    {
                        currentSession.WhereOrgStr = "";
                    }
                }
            }
            if (AlneNix.TextExtensions.isNotNull(XWhereStr) == true)
            {
                // The shared text is used as it is stored, with no Where prefix added here, and
                // defstr is left out of the result; any user or group condition is appended in
                // brackets.
                KWhereStr = XWhereStr;
                if (AlneNix.TextExtensions.isNull(MyWhereStr) == false)
                {
                    KWhereStr = XWhereStr + " and (" + MyWhereStr + ")";
                }
            }
            // The session keeps the base condition (the shared text, else defstr) and the user or
            // group part separately, even when the returned string is empty.
            if (AlneNix.TextExtensions.isNotNull(XWhereStr) == true)
            {
                currentSession.AllWhereStr = XWhereStr;
            }
            else
            {
                currentSession.AllWhereStr = defstr;
            }
            currentSession.UserWhereStr = MyWhereStr;
            return KWhereStr;
        } //GetWhereStr



        /// <summary>
        /// 結合せずにﾌｨｰﾙﾄﾞ名を列挙する。
        /// </summary>
        /// <param name="tName">ﾃｰﾌﾞﾙ名
        ///    </param>
        /// <param name="Betumei">前につける別名
        ///    </param>
        /// <param name="JyogaiFields">除外ﾌｨｰﾙﾄﾞ名の配列
        ///    </param>
        /// <returns>編集後のﾌｨｰﾙﾄﾞ列挙文字列
        ///    </returns>
        public static string MainFldsStr(string tName,
               string Betumei, string[] JyogaiFields = null)
        {
            // Starts from every field name defined for tName, joined with commas by CommaText.
            string ResStr = AlneNix.TextExtensions.CommaText(
                      AlneNix.AppStartup.Teigi.GetTable(tName).GetFieldNameList);
            if (JyogaiFields != null)
            {
                foreach (string FldNam in JyogaiFields)
                {
                    // The list is wrapped in commas so the first and last names can be removed too.
                    // For example, ",B," in "A,B,C" gives "A,C".
                    ResStr = ("," + ResStr + ",").Replace("," + FldNam + ",", ",").Trim(',');
                }
            }
            // Each comma becomes ", alias." and the alias is put before the first name, so "A,C"
            // with alias "t" gives "t.A, t.C".
            if (AlneNix.TextExtensions.isNotNull(Betumei) == true)
            {
                ResStr = ResStr.Replace(",", ", " + Betumei + ".");
                ResStr = Betumei + "." + ResStr;
            }
            return ResStr;
        } //MainFldsStr

    } //FormFieldConfig

} //OrderEntry
