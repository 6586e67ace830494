using System;
using System.Collections.Generic;
using System.Data;
using AlneNix;

namespace OrderEntry
{
    public partial class DataHouseControl
    {
        /// <summary>
        /// State of CopyRow: the source row, the list of fields to copy and the new key numbers of
        /// the copy, read from the source row's keys.
        /// </summary>
        private sealed class CopyContext
        {
            public DataRow row;

            public DataHouseControl owner;

            public Func<string, string> getStringValue;

            public Func<string, int> getIntValue;

            public Func<int> getNewKBan;

            public List<string> selectedItems;

            internal string GetText(string fieldName)
            {
                return row[fieldName].ToString();
            }

            internal int GetInt(string fieldName)
            {
                return owner.Messenger.ConvI(row[fieldName].ToString());
            }

            internal int NextPEda()
            {
                return owner.Sql.GetMaxPEda(getStringValue("PORDER")) + 1;
            }

            internal int NextSEda()
            {
                return owner.Sql.GetMaxSEda(getStringValue("SORDER")) + 1;
            }

            internal int NextBEda()
            {
                return owner.Sql.GetMaxBEda(getStringValue("SEIBAN")) + 1;
            }

            internal int GetMaxIBan1()
            {
                return owner.Sql.GetMaxIBan1(getStringValue("PORDER"), getIntValue("PEDA"));
            }

            internal int NextJEda()
            {
                return owner.Sql.GetMaxJEda(getStringValue("SEIBAN"), getIntValue("BEDA")) + 1;
            }

            internal int NextTeikJEda()
            {
                return owner.Sql.GetMaxTeikJEda(getStringValue("PCODE")) + 1;
            }

            internal int NextNEda()
            {
                return owner.Sql.GetMaxNEda(getStringValue("NNUM")) + 1;
            }

            /// <summary>
            /// Tries KBAN+1 first. If a slip already uses it and the highest KBAN has actuals
            /// (JITU+JITU0), the first unused number between KBAN+1 and that maximum is returned,
            /// or -1 when there is none. When the highest KBAN has no actuals, KBAN+1 is returned.
            /// </summary>
            internal int FindFreeKBan()
            {
                int num = getIntValue("KBAN") + 1;
                if (owner.Sql.GetIntParams("select count(PORDER) from " + AppStartup.SlipTbl + " where PORDER={0} and PEDA={1} and KBAN={2}", getStringValue("PORDER"), getIntValue("PEDA"), num) >= 1)
                {
                    int max = owner.Sql.GetMaxKBan(getStringValue("PORDER"), getIntValue("PEDA"));
                    if (owner.Sql.GetDcmParams("select sum(JITU+JITU0) from " + AppStartup.SActTbl + " where PORDER={0} and PEDA={1} and KBAN={2}", getStringValue("PORDER"), getIntValue("PEDA"), max) > 0m)
                    {
                        for (int i = num; i < max; i++)
                        {
                            if (owner.Sql.GetIntParams("select count(PORDER) from " + AppStartup.SlipTbl + " where PORDER={0} and PEDA={1} and KBAN={2}", getStringValue("PORDER"), getIntValue("PEDA"), i) == 0)
                            {
                                return i;
                            }
                        }
                        num = -1;
                    }
                }
                return num;
            }

            /// <summary>
            /// Tries KBAN-1 first. If it is taken, the search goes down to 1 for an unused number;
            /// if all are taken, getNewKBan decides, and a negative result is reported (30028).
            /// </summary>
            internal int FindPrevKBan()
            {
                int num = getIntValue("KBAN") - 1;
                if (owner.Sql.GetIntParams("select count(PORDER) from " + AppStartup.SlipTbl + " where PORDER={0} and PEDA={1} and KBAN={2}", getStringValue("PORDER"), getIntValue("PEDA"), num) >= 1)
                {
                    for (int i = num - 1; i > 0; i--)
                    {
                        if (owner.Sql.GetIntParams("select count(PORDER) from " + AppStartup.SlipTbl + " where PORDER={0} and PEDA={1} and KBAN={2}", getStringValue("PORDER"), getIntValue("PEDA"), i) == 0)
                        {
                            return i;
                        }
                    }
                    num = getNewKBan();
                    if (num < 0)
                    {
                        owner.Messenger.MsgS(MessageTranslator.TransMsg(30028));
                    }
                }
                return num;
            }

            internal void RemoveFromList(string item)
            {
                if (selectedItems.Contains(item))
                {
                    selectedItems.Remove(item);
                }
            }

            internal void AddToList(string item)
            {
                if (!selectedItems.Contains(item))
                {
                    selectedItems.Add(item);
                }
            }
        }

        /// <summary>
        /// State of SetBetumei: the select list of SelectOrgStr (without "select") and the field
        /// whose select expression (別名) is looked for.
        /// </summary>
        private sealed class BetumeiContext
        {
            public DataHouseControl owner;

            public string fieldName;

            public bool distinctFound;

            public List<string> caseBranches;

            public string selectText;

            /// <summary>
            /// Finds the last position where the name stands as a whole field in selectText, both
            /// before and after. Each rejected hit is cut off together with the select item that
            /// holds it, so selectText gets shorter with every pass. Returns -1 when nothing is left.
            /// </summary>
            internal int FindColumnStart(string name)
            {
                FieldEndMatcher matcher = new FieldEndMatcher();
                matcher.context = this;
                matcher.fieldName = name;
                Func<int, bool> isStart = IsFieldStart;
                Func<int, bool> isEnd = matcher.IsFieldEnd;
                int num;
                do
                {
                    num = selectText.ToUpper().LastIndexOf(matcher.fieldName.ToUpper());
                    while (num > 0 && (!isStart(num) || !isEnd(num)))
                    {
                        selectText = selectText.Remove(num);
                        num = selectText.LastIndexOf(",");
                        int closePos = selectText.LastIndexOf(")");
                        // A comma before the last ")" may sit inside a function call: walk back to
                        // the matching "(" so the cut falls on the comma between select items.
                        if (num != -1 && closePos != -1 && num < closePos)
                        {
                            int depth = 1;
                            string str = TextExtensions.Substr(selectText, 0, closePos);
                            while (depth != 0 && TextExtensions.isNotNull(str))
                            {
                                if (str[str.Length - 1] == '(')
                                {
                                    depth--;
                                }
                                else if (str[str.Length - 1] == ')')
                                {
                                    depth++;
                                }
                                str = str.Remove(str.Length - 1);
                            }
                            if (TextExtensions.isNotNull(str))
                            {
                                num = str.LastIndexOf(",");
                            }
                        }
                        selectText = selectText.Remove(num);
                        num = selectText.ToUpper().LastIndexOf(matcher.fieldName.ToUpper());
                    }
                    if (num <= 0 || (isStart(num) && isEnd(num)))
                    {
                        return num;
                    }
                    selectText = selectText.Remove(num);
                }
                while (selectText != "");
                return -1;
            }

            /// <summary>
            /// A field starts at position 0 or right after ".", "," or a space, so a table prefix
            /// like "s.CODE" still matches CODE.
            /// </summary>
            private bool IsFieldStart(int pos)
            {
                if (pos == 0)
                {
                    return true;
                }
                string text = TextExtensions.Substr(selectText, pos - 1, 1);
                return text == "." || text == "," || text == " ";
            }

            /// <summary>
            /// Returns the select item that ends at pos, starting after DISTINCT when it is present
            /// and after the last top-level comma (commas inside parentheses are not separators).
            /// For example, "a, isnull(b,0) X" with pos at X gives " isnull(b,0) ".
            /// </summary>
            internal string ExtractColumnExpr(int pos, bool checkBetumei)
            {
                int start = TextExtensions.Pos(selectText.ToLower(), "distinct", false);
                if (start >= 0)
                {
                    start += 8;
                    distinctFound = true;
                }
                else
                {
                    start = 0;
                }
                string text = TextExtensions.Substr(selectText, start, pos - start);
                pos = text.LastIndexOf(",");
                int closePos = text.LastIndexOf(")");
                if (pos != -1 && closePos != -1 && pos < closePos)
                {
                    int depth = 1;
                    string str = TextExtensions.Substr(text, 0, closePos);
                    while (depth != 0 && TextExtensions.isNotNull(str))
                    {
                        if (str[str.Length - 1] == '(')
                        {
                            depth--;
                        }
                        else if (str[str.Length - 1] == ')')
                        {
                            depth++;
                        }
                        str = str.Remove(str.Length - 1);
                    }
                    if (TextExtensions.isNotNull(str))
                    {
                        pos = str.LastIndexOf(",");
                    }
                }
                text = TextExtensions.Substr(text, pos + 1);
                // In develop mode, a result equal to Betumei means the main-table field list has
                // not been set up, and a notice is shown.
                if (checkBetumei && text == owner.Betumei && owner.ConfigSettings.DevelopMode)
                {
                    owner.Messenger.MsgS("LstMainTblField no List ga set sarete imasenn." + owner.Database.tName);
                }
                return text;
            }

            /// <summary>
            /// A select expression that starts with a quote or a digit, or with "cast(" followed by
            /// one, is a literal and not a field: it becomes "&lt;ERR&gt;" and a message names the field.
            /// </summary>
            internal string CheckLeadingLiteral(string value)
            {
                string text = value;
                int result;
                if (owner.Messenger.ConvS(value[0]) == "'" || int.TryParse(owner.Messenger.ConvS(value[0]), out result) || (value.Length > 5 && owner.Messenger.ConvS(TextExtensions.Substr(value, 0, 5)) == "cast(" && (owner.Messenger.ConvS(value[5]) == "'" || int.TryParse(owner.Messenger.ConvS(value[5]), out result))))
                {
                    string text2 = MessageTranslator.TransMsg(38554);
                    if (owner.OwnerFrm.DPnlSort.Visible)
                    {
                        text2 = MessageTranslator.TransMsg(38555);
                    }
                    text = "<ERR>";
                    owner.Messenger.MsgS(text2 + "\r\n" + MessageTranslator.TransMsg(7847) + "=" + fieldName);
                }
                return text;
            }
        }

        /// <summary>
        /// The end test of BetumeiContext.FindColumnStart for one field name.
        /// </summary>
        private sealed class FieldEndMatcher
        {
            public string fieldName;

            public BetumeiContext context;

            /// <summary>
            /// The field must end at the end of the select text, before "," or before "\r". When a
            /// space follows, the match counts only if "as" does not appear before the next comma,
            /// so an item given an alias through AS is not taken as this field.
            /// </summary>
            internal bool IsFieldEnd(int pos)
            {
                string sql = context.selectText;
                if (pos + fieldName.Length == sql.Length)
                {
                    return true;
                }
                string text = TextExtensions.Substr(sql, pos + fieldName.Length, 1);
                if (text == " ")
                {
                    string rest = TextExtensions.Substr(sql, pos, sql.Length);
                    int comma = TextExtensions.Pos(rest.ToLower(), ",");
                    if (comma >= 0)
                    {
                        rest = TextExtensions.Substr(sql, pos, comma);
                    }
                    return TextExtensions.Pos(rest.ToLower(), "as") < 0;
                }
                return text == "," || text == "\r";
            }
        }
    }
}
