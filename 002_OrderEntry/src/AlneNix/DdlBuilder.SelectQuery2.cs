/*
 * Parses the list after SELECT into FieldRef objects and exposes them as field lists, name lists
 * and dictionaries. Setting the clause text drops the parsed fields, and SqlFields re-parses them
 * on the next read. Analyze cuts the list at commas, and for the first item only it peels off a
 * leading DISTINCT, ALL or TOP prefix into BetweenSelectAndFieldStr. Schema links on the fields
 * are made by SelectQuery2.SetTeigiField, and the Teigi views fill the gaps with placeholder
 * definitions.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Data.Common;

namespace AlneNix
{
    public partial class DdlBuilder
    {
        /// <summary>
        /// SELECT句の情報
        /// </summary>
        public class SelectClause
        {
            private string fullSelectText;
            private string clauseText;
            private string betweenText;
            /// <summary>
            /// Null means not parsed yet; SqlFields parses on demand when clause text exists.
            /// </summary>
            private List<FieldRef> fields = null;
            private AppUtilities util = AppStartup.Ui;
            public SelectClause()
            {

            }
            public SelectClause(string selectstr)
            {
                Analyze(selectstr);
            }

            /// <summary>
            /// メンバー変数をクリアする
            /// </summary>
            public void Clear()
            {
                // Uses reflection to set every non-public instance field that holds a string to an
                // empty string; null strings fail the is-string test and are skipped.
                foreach (System.Reflection.FieldInfo f in GetType().GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance))
                {
                    if (f.GetValue(this) is string)
                    {
                        string val = (string)f.GetValue(this);
                        val = "";
                        f.SetValue(this, val);
                    }
                }
                // Emptied, not nulled, so SqlFields returns an empty list until Analyze runs
                // again.
                if (fields != null)
                {
                    fields.Clear();
                }
            }

            /// <summary>
            /// SELECT文
            /// </summary>
            public string SelectStr
            {
                get
                {
                    if (TextExtensions.isNull(fullSelectText))
                    {
                        // Rebuilt from the clause text when only SelectClauseStr was set, or when
                        // assigning it cleared the full text.
                        fullSelectText = util.AddStrBefore("Select ", clauseText);
                    }
                    return fullSelectText;
                }
                set
                {
                    string selstr = value.Trim();
                    selstr = util.DelSQLSpc(selstr);
                    // Order matters here: SelectClauseStr clears fullSelectText, so the full text
                    // has to be stored after it.
                    this.SelectClauseStr = selstr;
                    fullSelectText = selstr;
                }
            }

            /// <summary>
            /// Selectの後にあるフィールドなどの文字列
            /// </summary>
            public string SelectClauseStr
            {
                get
                {
                    return clauseText;
                }
                set
                {
                    string selstr = value.Trim();
                    selstr = util.DelSQLSpc(selstr);
                    // Strips the leading cSelect, then drops the cached full text and fields so
                    // both are rebuilt from the new clause.
                    selstr = util.DelHeadStr(cSelect, selstr);
                    clauseText = selstr;
                    fullSelectText = null;
                    fields = null;
                }
            }

            public List<string> FieldStrs
            {
                get
                {
                    List<string> strs = new List<string>();
                    foreach (FieldRef fld in SqlFields)
                    {
                        strs.Add(fld.FieldStr);
                    }
                    return strs;
                }
            }

            /// <summary>
            /// フィールドの表示に出す名前
            /// </summary>
            public List<string> DisplayFieldNames
            {
                get
                {
                    List<string> names = new List<string>();
                    foreach (DdlBuilder.FieldRef tmpfld in SqlFields)
                    {
                        names.Add(tmpfld.DisplayFieldName);
                    }
                    return names;
                }
            }
            /// <summary>
            /// フィールド名を返す
            /// </summary>
            public List<string> StaticFieldNames
            {
                get
                {
                    List<string> names = new List<string>();
                    foreach (DdlBuilder.FieldRef tmpfld in SqlFields)
                    {
                        names.Add(tmpfld.FieldName);
                    }
                    return names;
                }
            }


            /// <summary>
            /// SELECT文に指定されたフィールド
            /// </summary>
            public List<FieldRef> SqlFields
            {
                get
                {
                    // Parses lazily; returns null when there is no clause text.
                    if (fields == null && !TextExtensions.isNull(this.clauseText))
                    {
                        this.Analyze(this.clauseText);
                    }
                    return fields;
                }
            }

            /// <summary>
            /// SELECT文に指定されたフィールド
            /// </summary>
            public Dictionary<string, FieldRef> SqlFieldsDict
            {
                get
                {
                    Dictionary<string, FieldRef> dict = new Dictionary<string, FieldRef>();
                    // Keyed by upper-cased display name, so a repeated name keeps only the first
                    // field. SqlFields must not be null here.
                    foreach (FieldRef tmpfld in SqlFields)
                    {
                        if (!dict.ContainsKey(tmpfld.DisplayFieldName.ToUpper()))
                        {
                            dict.Add(tmpfld.DisplayFieldName.ToUpper(), tmpfld);
                        }
                    }
                    return dict;
                }
            }
            /// <summary>
            /// SELECT文に指定された提供定義情報リスト
            /// </summary>
            public List<FieldDef> TeigiFields
            {
                get
                {
                    List<FieldDef> fields = new List<FieldDef>();
                    foreach (FieldRef tmpfld in SqlFields)
                    {
                        // A field without a schema definition gets a placeholder FieldDef named by
                        // its display name with an empty second argument. The list therefore has
                        // one entry per field, in SqlFields order.
                        if (tmpfld.TeigiField == null)
                        {
                            fields.Add(new FieldDef(tmpfld.DisplayFieldName, ""));
                        }
                        else
                        {
                            fields.Add(tmpfld.TeigiField);
                        }
                    }
                    return fields;
                }
            }

            /// <summary>
            /// SELECT文に指定された提供定義情報リスト
            /// </summary>
            public Dictionary<string, FieldDef> TeigiFieldsDict
            {
                get
                {
                    Dictionary<string, FieldDef> dict = new Dictionary<string, FieldDef>();
                    foreach (FieldRef tmpfld in SqlFields)
                    {
                        if (!dict.ContainsKey(tmpfld.DisplayFieldName.ToUpper()))
                        {
                            if (tmpfld.TeigiField == null)
                            {
                                dict.Add(tmpfld.DisplayFieldName.ToUpper(), new FieldDef(tmpfld.DisplayFieldName, ""));
                            }
                            else
                            {
                                dict.Add(tmpfld.DisplayFieldName.ToUpper(), tmpfld.TeigiField);
                            }
                        }
                    }
                    return dict;
                }
            }


            /// <summary>
            /// 指定したクエリを解析する
            /// </summary>
            /// <param name="selectstr"></param>
            public void Analyze(string selectstr)
            {
                if (TextExtensions.isNull(selectstr))
                {
                    return;
                }
                // Goes through SelectClauseStr, which strips the Select keyword and nulls fields
                // before the new list is created.
                SelectClauseStr = selectstr;
                fields = new List<FieldRef>();
                List<string> fieldlist = util.GetListSQLCutAtKugiri(this.clauseText, ",");
                string wordstr = "";
                for (int i = 0; i < fieldlist.Count; i++)
                {              
                    // Only the first item can carry a prefix such as DISTINCT or TOP, which is
                    // removed before that item is parsed as a field.
                    if (i == 0)
                    {
                        wordstr = fieldlist[i];
                        betweenText = this.ExtractPrefix(ref wordstr);
                        fieldlist[i] = wordstr;

                    }
                    fields.Add(new FieldRef(fieldlist[i]));
                }
            }
            private string ExtractPrefix(ref string jjk)
            {
                string jjt;
                int st;//Selectから消去する単語の開始位置。単語はスペースを含む
                int ki;//Selectから消去する単語の終了位置。単語はスペースを含む
                List<string> ls = util.GetListSQLCutAtKugiri(jjk, " ");
                // Checks the first space-separated word, ignoring case. Example: 'Top 10 Percent
                // a' gives st=2 and ki=3, so the prefix is words 0 to 2, 'Top 10 Percent', and the
                // field text is word 3, 'a'. 'Distinct a' gives prefix 'Distinct' and field 'a'.
                if (ls[0].ToUpper() == "Distinct".ToUpper() || ls[0].ToUpper() == "All".ToUpper())
                {
                    st = 0; ki = 1;
                }
                else if (ls[0].ToUpper() == "TOP".ToUpper())
                {
                    // A TOP item needs at least three words, since ls[2] is read.
                    if (ls[2].ToUpper() == "PERCENT".ToUpper())
                    {
                        st = 2; ki = 3;
                    }
                    else
                    {
                        st = 1; ki = 2;
                    }
                }
                else
                {
                    // With no prefix, jjk stays unchanged and the between text becomes empty.
                    return "";
                }
                TextExtensions.TextDelim(ls, " ");
                jjt = util.ListToKugiriStr(ls, " ", 0, st);
                // Keeps the words from ki on, up to the last word.
                jjk = util.ListToKugiriStr(ls, " ", ki, ls.Count - 1);
                return jjt;
            }


            /// <summary>
            /// Selectという単語から、最初のフィールド名の直前までの単語列
            /// </summary>
            public string BetweenSelectAndFieldStr
            {
                get
                {
                    return betweenText;
                }
                set
                {
                    string betweenstr = value.Trim();
                    betweenstr = util.DelSQLSpc(betweenstr);
                    betweenText = betweenstr;
                }
            }
        }

    }

}
