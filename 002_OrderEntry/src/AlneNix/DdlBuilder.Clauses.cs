/*
 * Cuts clauses out of SQL statement text and builds new statements from the pieces. The Get...Str
 * methods find a clause keyword through sqlSearch, then find the first of a set of keywords after
 * it that ends the clause, and return the trimmed slice, with RestStr holding what follows.
 * ReMakeNoDataSelectSQL and ReMakeTargetCountStr reassemble such slices into a row-less query or a
 * count query, and MakeUnionSQLStr cleans, checks and joins parts around a set operator.
 * MakeJoinSQLStr runs each join clause through SplitJoinClause and ParseJoinOnConditions, which
 * fill a jagged condition array that CheckJoinTableConnection, NeedsSubQueryJoin and
 * BuildOuterJoinPredicate then read. Info.DBType decides between a comma table list with (+)
 * predicates and join text written after the From part.
 */
using System;
using System.Collections.Generic;

namespace AlneNix
{
    public partial class DdlBuilder
    {
        /// <summary>
        /// QuerySQLStr 中の Having 文字列の取得
        /// </summary>
        /// <param name="QuerySQLStr">当該SQLステートメント</param>
        /// <param name="IncludeHaving">文字列の先頭に 「Having」 文字列を含めるか</param>
        /// <param name="RestStr">戻り値 Having 文字列に含まれていない残りの文字列</param>
        /// <returns>戻り値 Having 文字列</returns>
        public string GetHavingStr(string QuerySQLStr, bool IncludeHaving, out string RestStr)
        {
            // Until a Having keyword is found the method returns an empty clause and leaves
            // RestStr as the whole input, so a statement without Having passes through unchanged.
            string HavingStr = "";

            RestStr = QuerySQLStr;

            string buf = "";

            // p is the index where the first Having keyword starts, or a negative value when there
            // is none; the search begins at 0.
            int p = sqlSearch.SQLSearchPos(cHaving, QuerySQLStr, 0, TSQLSearchPosOptions.OpWordSearch,
                 TSQLSearchPosOptions.OpExceptSubQuery);

            if (p >= 0)
            {
                // Union\r\n Intersect\r\n Except\r\n Minus\r\n Order By\r\n を、
                // Having の後から刈り込み開始したSQLステートメントの中から探して、
                // 先頭より何文字か出現したかを EndP に入れる。
                int EndP = sqlSearch.SQLAraaySearchPos(new string[] { cOrderBy, cUnion, cIntersect, cExcept, cMinus, cLimit, cOffset, ForKeyword },
                         QuerySQLStr, p, new TSQLSearchPosOptions[] { TSQLSearchPosOptions.OpWordSearch,
                         TSQLSearchPosOptions.OpExceptSubQuery }, true, ref buf);

                if (EndP == -1)
                {
                    // No terminating keyword means the clause runs to the end of the statement,
                    // and this sentinel lies well past the last index so that EndP - 1 still
                    // covers the final character. Example: for a 40-character statement EndP
                    // becomes 1039 and the slice end is 1038.
                    EndP = QuerySQLStr.Length + 999;
                }

                // 引数の IncludeHaving が False: 先頭の「Having」文字列を含まない
                int StartP = p;
                // Example: with Having at 30 and IncludeHaving false, the slice starts at 30 plus
                // the length of cHaving instead of at 30.
                if (IncludeHaving == false)
                {
                    // The start moves past the keyword; the Trim below removes the leftover blank.
                    StartP = p + cHaving.Length;
                }

                // EndP - 1 is passed as the end so the terminating keyword stays out of the clause
                // and begins RestStr instead. Example: Having at 30 and Order By at 52 give the
                // clause from 30 to 51, trimmed, and a RestStr that starts at 52 with Order By.
                HavingStr = TextExtensions.SubstringPos(QuerySQLStr, StartP, EndP - 1).Trim();
                // RestStr starts at the terminating keyword. With the sentinel EndP it is cut from
                // a start that lies past the end of the statement.
                RestStr = TextExtensions.SubstringPos(QuerySQLStr, EndP, QuerySQLStr.Length);
            }

            return HavingStr;
        }


        /// <summary>
        /// ステートメント中の Group By, Having, Order By 等から始まる後の文字列
        /// </summary>
        /// <param name="QuerySQLStr"></param>
        /// <returns>Where で始まらない文字列</returns>
        public string GetElseWhereStr(string QuerySQLStr)
        {
            // GetStr only receives the keyword each search matched; the result is built from the
            // returned positions alone.
            string GetStr = "";

            string ElseWhereStr = "";
            int StartWhereStr, EndWhereStr;

            ElseWhereStr = "";

            // StartWhereStr is the first index of any of these keywords, so the returned text
            // begins with whichever of Group By, Having, Order By, LIMIT, OFFSET, FOR or FETCH
            // comes first. A value of -1 means none is present and "" is returned.
            StartWhereStr = sqlSearch.SQLAraaySearchPos(new string[] { cGroupBy, cHaving, cOrderBy, "LIMIT", "OFFSET", "FOR", "FETCH" }
                                                 , QuerySQLStr, 0
                                                 , new TSQLSearchPosOptions[] { TSQLSearchPosOptions.OpWordSearch
                                                 , TSQLSearchPosOptions.OpExceptSubQuery }
                                                 , true, ref GetStr);
            if (StartWhereStr >= 0)
            {
                #region Order文のあとの条件文
                // The set-operator search starts at StartWhereStr, so only an operator after the
                // clause part can end it. Example: "Select a From t Where x=1 Group By a Union
                // Select b From u" returns "Group By a".
                EndWhereStr = sqlSearch.SQLAraaySearchPos(new string[] { cUnion, "EXCEPT", "MINUS", "INTERSECT" }
                                                   , QuerySQLStr, StartWhereStr
                                                   , new TSQLSearchPosOptions[] { TSQLSearchPosOptions.OpWordSearch
                                                   , TSQLSearchPosOptions.OpExceptSubQuery }
                                                   , true, ref GetStr);

                // Order文がラスト
                if (EndWhereStr == -1)
                {
                    // No set operator follows, so the slice end is the statement length.
                    EndWhereStr = QuerySQLStr.Length;
                }
                else
                {
                    // One step back, so the slice stops before the set operator's first character.
                    EndWhereStr--;
                }

                ElseWhereStr = TextExtensions.SubstringPos(QuerySQLStr, StartWhereStr, EndWhereStr);
                // The trim removes the blank that stood before the set operator.
                ElseWhereStr = ElseWhereStr.Trim();
                #endregion
            }
            return ElseWhereStr;
        }

        /// <summary>
        /// GetOrderByStr で始まる文字列を、個の順番で探して、
        /// 最初に見つかった文字列までを詰めた文字列を返す
        /// </summary>
        /// <param name="QuerySQLStr">当該SQLステートメント</param>
        /// <param name="IncludeOrderBy">文字列の先頭に 「Order By」 文字列を含めるか</param>
        /// <param name="RestStr">戻り値 Order By 文字列に含まれていない残りの文字列</param>
        /// <returns>戻り値 Order By 文字列</returns>
        public string GetOrderByStr(string QuerySQLStr, bool IncludeOrderBy, out string RestStr)
        {
            // With no Order By the method returns "" and RestStr is the whole input.
            string OrderByStr = "";

            RestStr = QuerySQLStr;

            string buf = "";

            // p is the first Order By found from index 0, searched with the same options as the
            // other clause searches.
            int p = sqlSearch.SQLSearchPos(cOrderBy, QuerySQLStr, 0, TSQLSearchPosOptions.OpWordSearch
                                                               , TSQLSearchPosOptions.OpExceptSubQuery);

            if (p >= 0)
            {
                // Union\r\n Intersect\r\n Except\r\n Minus\r\n を、
                // Order By の後から刈り込み開始したSQLステートメントの中から探して、
                // 先頭より何文字か出現したかを EndP に入れる。
                int EndP = sqlSearch.SQLAraaySearchPos(new string[] { cUnion, cIntersect, cExcept, cMinus, cLimit, cOffset, ForKeyword },
                         QuerySQLStr, p, new TSQLSearchPosOptions[] { TSQLSearchPosOptions.OpWordSearch,
                         TSQLSearchPosOptions.OpExceptSubQuery }, true, ref buf);

                if (EndP == -1)
                {
                    // This is the same past-the-end sentinel as in GetHavingStr, so the Order By
                    // text reaches the last character.
                    EndP = QuerySQLStr.Length + 999;
                }

                // 引数の IncludeOrderBy が False: 先頭の「Order By」文字列を含まない
                int StartP = p;
                if (IncludeOrderBy == false)
                {
                    // The slice start skips exactly the length of cOrderBy, and the following Trim
                    // drops the blank between the keyword and the first sort key.
                    StartP = p + cOrderBy.Length;
                }


                // Example: "Select a From t Order By a Desc Limit 5" with IncludeOrderBy true
                // returns "Order By a Desc", and RestStr starts at "Limit 5".
                OrderByStr = TextExtensions.SubstringPos(QuerySQLStr, StartP, EndP - 1).Trim();
                RestStr = TextExtensions.SubstringPos(QuerySQLStr, EndP, QuerySQLStr.Length);
            }

            return OrderByStr;
        }


        /// <summary>
        /// QuerySQLStr 中の セット・オペレータ文字列の取得
        /// </summary>
        /// <param name="QuerySQLStr">当該SQLステートメント</param>
        /// <param name="IncludeSetOperators">文字列の先頭に 「セット・オペレータ」 文字列を含めるか</param>
        /// <param name="RestStr">戻り値 セット・オペレータ 文字列に含まれていない残りの文字列</param>
        /// <returns>戻り値セット・オペレータ 文字列</returns>
        public string GetSetOperatorsStr(string QuerySQLStr, bool IncludeSetOperators, out string RestStr)
        {
            // With no set operator, the results are "" and the whole input as RestStr.
            string SetOperatorsStr = "";

            RestStr = QuerySQLStr;

            // buf1 receives the operator text matched by the first search, and its length decides
            // how far the start moves when the operator is to be left out.
            string buf1 = "";
            string buf2 = "";
            string buf3 = "";
            int StEndP, EndEndP;

            // p is where the first Union, Intersect, Except or Minus starts.
            int p = sqlSearch.SQLAraaySearchPos(new string[] { cUnion, cIntersect, cExcept, cMinus },
                 QuerySQLStr, 0, new TSQLSearchPosOptions[] { TSQLSearchPosOptions.OpWordSearch,
                 TSQLSearchPosOptions.OpExceptSubQuery }, true, ref buf1);

            if (p >= 0)
            {
                // The same keyword search is repeated with the flag argument false. Its position
                // is used only as the starting point of the closing-keyword search, while the
                // slice start comes from p.
                int StartP = sqlSearch.SQLAraaySearchPos(new string[] { cUnion, cIntersect, cExcept, cMinus },
                         QuerySQLStr, 0, new TSQLSearchPosOptions[] { TSQLSearchPosOptions.OpWordSearch,
                         TSQLSearchPosOptions.OpExceptSubQuery }, false, ref buf2);


                // Order By\r\n Limit を、ユニオンオペレータの後から刈り込み開始した
                // SQLステートメントの中から探して、
                // 先頭より何文字か出現したかを EndEndP に入れる。
                EndEndP = sqlSearch.SQLAraaySearchPos(new string[] { cOrderBy, cLimit, cOffset, ForKeyword },
                         QuerySQLStr, StartP, new TSQLSearchPosOptions[] { TSQLSearchPosOptions.OpWordSearch,
                         TSQLSearchPosOptions.OpExceptSubQuery }, true, ref buf3);

                if (EndEndP == -1)
                {
                    // Without a closing keyword the set-operator text runs to the end of the
                    // statement.
                    EndEndP = QuerySQLStr.Length + 999;
                }

                // 引数の IncludeSetOperators が False: 先頭の「セット・オペレータ」文字列を含まない
                if (IncludeSetOperators == false)
                {
                    // The start skips buf1.Length rather than a fixed constant, so whichever of
                    // the four operators matched is dropped by its own length. Example: a
                    // five-character operator matched at 20 starts the slice at 25.
                    StEndP = p + buf1.Length;
                }
                else
                {
                    StEndP = p;
                }

                // Example: "Select a From t Union Select b From u Order By 1" with
                // IncludeSetOperators true returns "Union Select b From u", and RestStr starts at
                // "Order By 1".
                SetOperatorsStr = TextExtensions.SubstringPos(QuerySQLStr, StEndP, EndEndP - 1).Trim();
                RestStr = TextExtensions.SubstringPos(QuerySQLStr, EndEndP, QuerySQLStr.Length);
            }

            return SetOperatorsStr;
        }


        /// <summary>
        /// Prefixes str with a comma through sqlSearch.AddStrBefore, and BetweenComma uses it for
        /// every item after the first.
        /// </summary>
        public string CommaPlus(string str)
        {
            return sqlSearch.AddStrBefore(",", str);
        }


        /// <summary>
        /// Appends a comma after str through sqlSearch.AddStrAfter, the mirror of CommaPlus.
        /// </summary>
        public string PlusComma(string str)
        {
            return sqlSearch.AddStrAfter(str, ",", true);
        }


        /// <summary>
        /// Joins the items with commas: the first item is taken as is and each later one is added
        /// through CommaPlus. An empty list returns "".
        /// </summary>
        public string BetweenComma(List<string> list)
        {
            string comStr = "";

            for (int i = 0; i < list.Count; i++)
            {
                if (i == 0)
                {
                    // The first item is assigned rather than appended, which keeps a separator
                    // from leading the result.
                    comStr = list[i];
                }
                else
                {
                    comStr += CommaPlus(list[i]);
                }
            }
            return comStr;
        }


        /// <summary>
        /// Appends " and " after str, with the blanks around the keyword forming part of the
        /// separator.
        /// </summary>
        public string PlusAnd(string str)
        {
            return sqlSearch.AddStrAfter(str, " and ", true);
        }


        /// <summary>
        /// Prefixes str with " and ", and BetweenAnd over a list relies on it for the second and
        /// later items.
        /// </summary>
        public string AndPlus(string str)
        {
            return sqlSearch.AddStrBefore(" and ", str);
        }


        /// <summary>
        /// Joins two conditions with " and " through sqlSearch.BetweenAddStr. MakeJoinSQLStr calls
        /// it with ConditionStr still empty on the first OracleType join and when no OracleType
        /// join occurred.
        /// </summary>
        public string BetweenAnd(string Str1, string Str2)
        {
            return sqlSearch.BetweenAddStr(" and ", Str1, Str2);
        }


        /// <summary>
        /// Follows the same first-item pattern as BetweenComma, with AndPlus as the joiner; an
        /// empty list gives "".
        /// </summary>
        public string BetweenAnd(List<string> list)
        {
            string anStr = "";

            for (int i = 0; i < list.Count; i++)
            {
                if (i == 0)
                {
                    anStr = list[i];
                }
                else
                {
                    anStr += AndPlus(list[i]);
                }
            }
            return anStr;
        }


        /// <summary>
        /// Joins two conditions with " or " through BetweenAddStr.
        /// </summary>
        public string BetweenOr(string str1, string str2)
        {
            return sqlSearch.BetweenAddStr(" or ", str1, str2);
        }


        /// <summary>
        /// Appends " or " after str.
        /// </summary>
        public string PlusOr(string str)
        {
            return sqlSearch.AddStrAfter(str, " or ", true);
        }


        /// <summary>
        /// Prefixes str with " or ".
        /// </summary>
        public string OrPlus(string str)
        {
            return sqlSearch.AddStrBefore(" or ", str);
        }


        /// <summary>
        /// Prefixes selectStr with " Select ", blanks included, so the result can follow other text
        /// directly.
        /// </summary>
        public string PlusSelect(string selectStr)
        {
            return sqlSearch.AddStrBefore(" Select ", selectStr);
        }


        #region "句"付加メソッド

        /// <summary>
        /// Prefixes a condition with " Where ". ReMakeNoDataSelectSQL and MakeJoinSQLStr call it
        /// once, after all conditions are combined.
        /// </summary>
        public string PlusWhere(string str)
        {
            return sqlSearch.AddStrBefore(" Where ", str);
        }


        /// <summary>
        /// Prefixes str with " From ".
        /// </summary>
        public string PlusFrom(string str)
        {
            return sqlSearch.AddStrBefore(" From ", str);
        }


        /// <summary>
        /// Prefixes str with " Order By ".
        /// </summary>
        public string PlusOrderBy(string str)
        {
            return sqlSearch.AddStrBefore(" Order By ", str);
        }

        #endregion


        /// <summary>
        /// ステートメントの対象テーブル名を取得する
        /// </summary>
        /// <param name="QuerySQLStr"></param>
        /// <returns></returns>
        public string GetTgtTableName(string QuerySQLStr)
        {
            // The target is the Into table or the From source for a Select, the text before Set
            // for an Update, the text after Into or the keyword for an Insert, and the From source
            // for a Delete. The result is finally cut at its first blank, and non-DML statements
            // give "".
            String ret = "";

            string SQLKubun;
            int StartP, EndP;

            // Every position below is measured on this processed text, so slicing must not use the
            // string the caller passed in.
            QuerySQLStr = sqlSearch.DelSQLSpc(QuerySQLStr);

            #region ステートメントの種類判定

            // SQLKubun receives the statement keyword, which the four checks below compare
            // against; each matching branch writes ret.
            if (Lib.GetSQLStatementSQLLangType(QuerySQLStr, out SQLKubun) == TSQLLangType.DMLType)
            {
                // Selectステートメント
                if (sqlSearch.IsSameAsSearchStr(SQLKubun, cSelect, true, true) == true)
                {
                    // Into文の始まりを算出
                    StartP = sqlSearch.SQLSearchPos("Into", QuerySQLStr, 0, TSQLSearchPosOptions.OpWordSearch,
                                           TSQLSearchPosOptions.OpExceptKakko);
                    // From文の始まりを算出
                    EndP = sqlSearch.SQLSearchPos(cFrom, QuerySQLStr, 0, TSQLSearchPosOptions.OpWordSearch,
                                          TSQLSearchPosOptions.OpExceptKakko);
                    // A Select without From has no table, so "" is returned at once.
                    if (EndP < 0)
                    {
                        return "";
                    }

                    // Into counts only when it stands before From, as in Select ... Into target
                    // From source, and the target between the two keywords becomes the result.
                    // Example: "Select * Into bak From emp" gives "bak".
                    if (0 <= StartP && StartP < EndP)
                    {
                        StartP += "Into".Length;
                        EndP -= 1;
                    }
                    else
                    {
                        string buf = "";

                        // Otherwise the table text starts right after the From keyword.
                        StartP = EndP + cFrom.Length;

                        // The search for a keyword from AfterFromStrList begins at EndP, where
                        // From itself starts.
                        EndP = sqlSearch.SQLAraaySearchPos(AfterFromStrList, QuerySQLStr, EndP
                                                                  , new TSQLSearchPosOptions[] { TSQLSearchPosOptions.OpWordSearch
                                                                  , TSQLSearchPosOptions.OpExceptKakko }, true
                                                                  , ref buf);

                        if (EndP == -1)
                        {
                            // Nothing follows the From list, so the slice reaches the end.
                            EndP = QuerySQLStr.Length;
                        }
                        else
                        {
                            // The end steps back one from the next keyword so that keyword is
                            // excluded. Example: "Select * From emp e Where x=1" slices "emp e",
                            // which the final step cuts to "emp".
                            EndP -= 1;
                        }
                    }

                    ret = TextExtensions.SubstringPos(QuerySQLStr, StartP, EndP);
                }

                // Update ステートメントの場合
                if (sqlSearch.IsSameAsSearchStr(SQLKubun, cUpdate, true, true) == true)
                {
                    // Set文の始まりを算出
                    EndP = sqlSearch.SQLSearchPos(cSet, QuerySQLStr, 0, TSQLSearchPosOptions.OpWordSearch,
                                          TSQLSearchPosOptions.OpExceptKakko);
                    // An Update without Set gives "".
                    if (EndP < 0)
                    {
                        return "";

                    }

                    // The target starts one character past the keyword, counted from index 0.
                    // Example: with a six-letter keyword, "Update emp e Set x=1" starts at 7 and
                    // ends just before Set, giving "emp e" and finally "emp".
                    StartP = cUpdate.Length + 1;
                    EndP -= 1;

                    ret = TextExtensions.SubstringPos(QuerySQLStr, StartP, EndP);
                }

                // Insertステートメントの場合
                if (sqlSearch.IsSameAsSearchStr(SQLKubun, cInsert, true, true) == true)
                {
                    // Into文の始まりを算出
                    StartP = sqlSearch.SQLSearchPos("Into", QuerySQLStr, 0, TSQLSearchPosOptions.OpWordSearch
                                           , TSQLSearchPosOptions.OpExceptKakko);
                    // Without Into the name starts one character past the Insert keyword itself.
                    if (StartP < 0)
                    {
                        StartP = cInsert.Length + 1;
                    }
                    else
                    {
                        StartP += "Into".Length;
                    }

                    // Values文,Select文,Default文の始まりを算出
                    string buf = "";

                    // The first Select, Values or DEFAULT found marks the end of the target part.
                    EndP = sqlSearch.SQLAraaySearchPos(new string[] { cSelect, cValues, "DEFAULT" }, QuerySQLStr, 0,
                              new TSQLSearchPosOptions[] { TSQLSearchPosOptions.OpWordSearch,
                              TSQLSearchPosOptions.OpExceptKakko }, true, ref buf);

                    // As a second attempt, only Select is searched, with OpGetLastPos; if that
                    // also fails, "" is returned.
                    if (EndP == -1)
                    {
                        EndP = sqlSearch.SQLAraaySearchPos(new string[] { cSelect }, QuerySQLStr, 0,
                               new TSQLSearchPosOptions[] { TSQLSearchPosOptions.OpWordSearch,
                               TSQLSearchPosOptions.OpGetLastPos }, true, ref buf);

                        if (EndP == -1)
                        {
                            // Values文とSelect文もなければ、おかしな文なので空文字返す
                            return "";
                        }
                    }
                    else if (EndP < 0)
                    {
                        return "";
                    }

                    // Values文,Select文,Default文の始まりの直前の括弧の始まり位置を算出
                    int p2 = sqlSearch.StartOfKakkoPos(QuerySQLStr, EndP, true);

                    if (p2 == -1)
                    {
                        EndP -= 1;
                    }
                    else
                    {
                        EndP = p2 - 1;
                    }

                    ret = TextExtensions.SubstringPos(QuerySQLStr, StartP, EndP);
                    ret = ret.Trim();

                    // ステートメント末尾が括弧の場合で、
                    // 末尾より呼び出した カッコ始まり算出メソッド より戻り値が入っていたら
                    if (")" == ret[ret.Length - 1].ToString())
                    {
                        // When the trimmed name still ends in ")", the position StartOfKakkoPos
                        // reports from that last character cuts it again. Example: "emp (a, b)" is
                        // cut back to "emp" when that position is the opening bracket.
                        p2 = sqlSearch.StartOfKakkoPos(ret, ret.Length - 1, false);

                        // The check is 0 < p2 rather than 0 <= p2, because a position of 0 would
                        // leave nothing in front of it, so the text then stays as it is.
                        if (0 < p2)
                        {
                            EndP = p2 - 1;
                            ret = TextExtensions.SubstringPos(ret, 0, EndP);
                        }
                    }
                }

                // Deleteステートメントの場合
                if (sqlSearch.IsSameAsSearchStr(SQLKubun, cDelete, true, true) == true)
                {
                    // From文の始まりを算出
                    EndP = sqlSearch.SQLSearchPos(cFrom, QuerySQLStr, 0, TSQLSearchPosOptions.OpWordSearch,
                                          TSQLSearchPosOptions.OpExceptKakko);
                    if (EndP < 0)
                    {
                        // A Delete without From has the table right after the keyword, one
                        // character past it.
                        StartP = cDelete.Length + 1;
                    }
                    else
                    {
                        StartP = EndP + cFrom.Length;
                    }

                    // From文の終わりを算出
                    string buf = "";
                    // Here the end search starts at StartP, not at the From position as in the
                    // Select branch.
                    EndP = sqlSearch.SQLAraaySearchPos(AfterFromStrList, QuerySQLStr, StartP
                                                              , new TSQLSearchPosOptions[] { TSQLSearchPosOptions.OpWordSearch
                                                              , TSQLSearchPosOptions.OpExceptKakko }, true
                                                              , ref buf);
                    if (EndP == -1)
                    {
                        EndP = QuerySQLStr.Length;
                    }
                    else
                    {
                        EndP -= 1;
                    }

                    ret = TextExtensions.SubstringPos(QuerySQLStr, StartP, EndP);
                }
            }
            else
            {
                // Statements that are not DML have no target table.
                ret = "";
            }

            #endregion

            ret = ret.Trim();

            // p3 is the first blank; when it is greater than 0 only the text before it is kept,
            // which removes an alias. Example: "emp e" gives "emp". After the Trim, a blank at
            // position 0 cannot occur.
            int p3 = TextExtensions.Pos(ret, " ", false);
            if (p3 > 0)
            {
                ret = TextExtensions.Substr(ret, 0, p3);
            }

            return ret.Trim();
        }


        public string ReMakeNoDataSelectSQL(string SelectSQL)
        {
            string ReMakeStr = "";

            // Anything other than a Select returns "" at once.
            if (Lib.GetSQLStatement(SelectSQL).ToUpper() != "SELECT") return ReMakeStr;
            // select　文でなければ 空文字返し

            string stmChkBuf = GetSelectStr(SelectSQL, true);
            // 詰めた select文を取得
            string frmChkBuf = GetFromStr(SelectSQL, true);
            // Select文より始まるステートメントから、Select文より後にあるFrom文を戻り値に
            string whereBuf = GetWhereStr(SelectSQL, false);
            // 詰めた select文より、Where文 取得  Where文の語頭は含めない

            // 条件式の後に強制偽値条件式を記入
            whereBuf = PlusWhere(BetweenAnd(whereBuf, "1=2"));

            // Group By, Having, Order By and the other trailing parts are kept, so the rebuilt
            // statement has the same columns and clauses.
            string elseWhereStr = GetElseWhereStr(SelectSQL);

            // Example: "Select a From t Where b=1 Order By a" becomes the select part, the From
            // part, " Where b=1 and 1=2" and "Order By a". Because 1=2 is false for every row, the
            // query returns no rows.
            ReMakeStr = stmChkBuf + " " + frmChkBuf + whereBuf + " " + elseWhereStr;

            return ReMakeStr;
        }


        #region 担当件数確認系

        /// <summary>
        /// 対象件数確認用のSQLステートメントを作成する
        /// </summary>
        /// <param name="SQLStr"></param>
        /// <returns></returns>
        public string ReMakeTargetCountStr(string SQLStr)
        {
            string ret, bf, bf2, SQLKubun;
            ret = "";
            // DelKakko runs before anything else, so the table name and every clause below are
            // taken from its output.
            SQLStr = sqlSearch.DelKakko(SQLStr);
            bf = "";

            // TblName is computed for every statement kind and then used by the Update and Delete
            // branches.
            string TblName = GetTgtTableName(SQLStr);
            SQLKubun = Lib.GetSQLStatement(SQLStr);

            // Updateであればカウント用SQLに変更
            if (sqlSearch.IsSameAsSearchStr(SQLKubun, cUpdate, true, true) == true)
            {
                // Where文より後の文章を抜き取る。
                bf = GetWhereStr(SQLStr, true);

                // カウント用SQLステートメントを作成
                ret = "Select Count( * ) From " + TblName + " " + bf;
            }

            // Deleteであればカウント用SQLに変更
            if (sqlSearch.IsSameAsSearchStr(SQLKubun, cDelete, true, true) == true)
            {
                // Where文より後の文章を抜き取る。
                bf = GetWhereStr(SQLStr, true);

                // カウント用SQLステートメントを作成
                ret = "Select Count( * ) From " + TblName + " " + bf;
            }

            // Insertであればカウント用SQLに変更
            int p1, p2, p3, p4;
            // Only an Insert fed by a Select gets a count; with a Values list, or a Values before
            // the Select, ret becomes "".
            if (sqlSearch.IsSameAsSearchStr(SQLKubun, cInsert, true, true) == true)
            {
                p1 = sqlSearch.SQLSearchPos(cSelect, SQLStr, 0, TSQLSearchPosOptions.OpWordSearch);
                p2 = sqlSearch.SQLSearchPos(cValues, SQLStr, 0, TSQLSearchPosOptions.OpWordSearch);

                // The Select counts only when it comes before any Values. Example: "Insert Into t
                // (a) Select a From s" has p1 at the Select and p2 equal to -1.
                if (p1 >= 0 && (p2 == -1 || p1 < p2))
                {
                    // p4 is the position EndOfKakkoPos reports when working from the Select. With
                    // none the select runs to the end; otherwise it ends one character before p4.
                    p4 = sqlSearch.EndOfKakkoPos(SQLStr, p1, false);
                    if (p4 == -1)
                    {
                        p4 = SQLStr.Length; 
                        p3 = p1;
                    }
                    else
                    {
                        p4 -= 1;
                        p3 = p1;
                    }

                    SQLStr = TextExtensions.SubstringPos(SQLStr, p3, p4);

                    // Example: the statement above becomes "Select Count( * ) From (Select a From
                    // s) CountTbl".
                    ret = "Select Count( * ) From (" + SQLStr + ") CountTbl";
                }
                else
                {
                    ret = "";
                }
            }

            // Selectであればカウント用SQLに変更
            if (sqlSearch.IsSameAsSearchStr(SQLKubun, cSelect, true, true) == true)
            {

                // StmChkWk is the select list with its keyword.
                string StmChkWk = GetSelectStr(SQLStr, true);

                // An Into in the select list is cut out before counting, because the count wraps
                // the whole statement as a derived table.
                p4 = sqlSearch.SQLSearchPos("Into", StmChkWk, 0, TSQLSearchPosOptions.OpWordSearch
                               , TSQLSearchPosOptions.OpExceptSubQuery);

                if (p4 >= 0)
                {
                    StmChkWk = TextExtensions.SubstringPos(StmChkWk, 0, p4);

                    // bf2 receives the remainder that GetFromStr returns, and it is appended after
                    // the From part so the later clauses still apply.
                    string FrmChkWk = GetFromStr(SQLStr, true, out bf2);

                    SQLStr = StmChkWk + " " + FrmChkWk + " " + bf2;
                }

                //Selectの場合
                ret = "Select Count( * ) From (" + SQLStr + ") CountTbl";
            }

            return ret;
        }

        #endregion


        #region "ソートキーのサフィックスとプレフィックスをリプレースする"

        /// <summary>
        /// 
        /// </summary>
        /// <param name="bef"></param>
        /// <param name="aft"></param>
        /// <param name="keyData"></param>
        private void AddColumnAliases(string[] bef, string[] aft, ref string[] keyData)
        {
            // For each key between the bounds GetStrArrayStartMaxInd reports, a differing bef[i]
            // becomes the key's alias. An existing as-alias has aft[i] replaced by bef[i];
            // otherwise " as " and bef[i] are appended. bef and aft need entries at every index in
            // that range.
            int i;
            int p1 = 0, p2 = 0;

            // bef か aft が空だったら処理を抜ける
            if (bef.Length == 0 || aft.Length == 0)
                return;

            // keyData に記入されている項目毎にLOOP
            sqlSearch.GetStrArrayStartMaxInd(keyData, out p1, out p2);
            for (i = p1; i <= p2; i++)
            {
                // The first empty key ends the loop, so keys after a gap are not processed.
                if (TextExtensions.isNull(keyData[i]))
                {
                    break;
                }

                // bef(i) と aft(i) が同じであれば当該Loopは無視し、次の項目へ

                if (bef[i] != aft[i])
                {
                    // aft(i) を bef(i) に置き換え
                    int p3 = sqlSearch.SQLSearchPos("as", keyData[i], 0, TSQLSearchPosOptions.OpWordSearch
                                                                  , TSQLSearchPosOptions.OpGetLastPos
                                                                  , TSQLSearchPosOptions.OpExceptKakko);

                    // p3 only decides between replacing the name after an existing as and
                    // appending a new alias. Example: "e.name" with aft "name" and bef "emp_name"
                    // becomes "e.name as emp_name".
                    if (p3 >= 0)
                    {
                        sqlSearch.ReplaseSearchStr(ref keyData[i], aft[i], bef[i], false,
                                             TSQLSearchPosOptions.OpWordSearch,
                                             TSQLSearchPosOptions.OpExceptKakko);
                    }
                    else
                    {
                        keyData[i] = keyData[i] + " as " + bef[i];
                    }
                }
            }
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="DBVN"></param>
        /// <param name="selback"></param>
        /// <returns></returns>
        private string NormalizeOrderBy(TDBType DBVN, string selback)
        {
            // The sort text is rewritten only for MSSQLType, MDBType, PostgreSQLType and DB2Type;
            // every other type gets selback back unchanged.
            string ret;

            // 戻り値初期化
            ret = selback;

            // SQLServerかAccessかPostgreSQLかDB2であれば
            if (DBVN == TDBType.MSSQLType || DBVN == TDBType.MDBType ||
                DBVN == TDBType.PostgreSQLType || DBVN == TDBType.DB2Type)
            {
                selback = sqlSearch.DelSQLSpc(selback, true, true);

                //Order文が先頭にあるかどうかを調べる
                if (sqlSearch.SQLSearchPos(cOrderBy, selback, 0, TSQLSearchPosOptions.OpWordSearch,
                                    TSQLSearchPosOptions.OpExceptSubQuery) == 0)
                {
                    selback = sqlSearch.DelHeadStr(cOrderBy, selback);

                    // Both arrays hold 11 entries, so at most 11 sort keys are handled, matching
                    // the loop bound of 10.
                    string[] soaESL = new string[11];
                    string[] soaEKOL = new string[11];

                    sqlSearch.SetElementOfArrayCutAtKugiri(selback, ",", ref soaESL);

                    for (int c = 0; c <= 10; c++)
                    {
                        // The loop stops at the first empty slot, which leaves the later soaEKOL
                        // entries null.
                        if (TextExtensions.isNull(soaESL[c]))
                        {
                            break;
                        }

                        string buf;
                        // Only the second output of each split is kept, and buf is discarded, so
                        // the rebuilt list holds just that part of each key.
                        AppStartup.Ui.DivideFieldTableBatuName(soaESL[c], out buf, out soaEKOL[c]);
                    }

                    // The kept parts are joined with commas behind a fresh "Order By ", which
                    // JoinUnionParts then places after the last query.
                    ret = "Order By " + sqlSearch.ArrayStrToStr(soaEKOL, ",");
                }
            }

            return ret;
        }

        #endregion


        /// <summary>
        /// 付属SQLステートメントを演算子で連結し、最後に Order By を付ける
        /// </summary>
        /// <param name="UnionStr">Union Exceptなどの演算子</param>
        /// <param name="SubQuery">付属SQLステートメント</param>
        /// <param name="OrderByStr">Order By</param>
        /// <returns>連結させたSQLステートメントの文字列</returns>
        private string JoinUnionParts(string UnionStr, string[] SubQuery, string OrderByStr)
        {
            string ret = "";
            string devComment = "";
            int StartInd = 0;
            int MaxInd = 0;

            // An empty array gives "" before any index bounds are read.
            if (SubQuery.Length == 0)
            {
                return ret;
            }

            // StartInd and MaxInd come from GetStrArrayStartMaxInd, and every index between them
            // is joined.
            sqlSearch.GetStrArrayStartMaxInd(SubQuery, out StartInd, out MaxInd);

            for (int i = StartInd; i <= MaxInd; i++)
            {
                // 開発モードでは連結位置に番号コメントを付ける
                if (AppStartup.Network.DevelopMode)
                {
                    // The "--" starts an SQL line comment, and the "\r\n" that follows ends it, so
                    // the next query is not commented out. Once set, devComment keeps the latest
                    // index for each later join.
                    devComment = " --" + i.ToString();
                }

                // ret starts empty and grows by one part per index, with UnionStr on its own line
                // between neighbours. Example: parts A and B with Union give A, a line break,
                // Union, a line break, then B.
                ret = sqlSearch.BetweenAddStr("\r\n" + UnionStr + devComment + "\r\n", ret, SubQuery[i]);
            }

            // The sort text goes last on its own line, so it follows the whole compound statement.
            ret = sqlSearch.BetweenAddStr("\r\n", ret, OrderByStr);

            return ret;
        }


        /// <summary>
        /// 付属SQLステートメントに Order By や Union が含まれていないか調べる
        /// </summary>
        /// <param name="SubQuery">付属SQLステートメント</param>
        /// <returns>含まれていなければ true</returns>
        private bool ValidateSubQuery(string SubQuery)
        {
            // Both checks run even when the first fails, so both problems are reported, and the
            // result is false if either keyword is found.
            bool ret = true;

            if (0 <= sqlSearch.SQLSearchPos(cOrderBy, SubQuery, 0, TSQLSearchPosOptions.OpWordSearch,
                                      TSQLSearchPosOptions.OpExceptSubQuery))
            {
                // ExitDb receives the translated messages, a label and the offending part.
                AppStartup.Err.ExitDb(MessageTranslator.TransMsg(20541) + "\r\n" +
                                      MessageTranslator.TransMsg(20515), "SubQuery", SubQuery);
                ret = false;
            }

            if (0 <= sqlSearch.SQLSearchPos(cUnion, SubQuery, 0, TSQLSearchPosOptions.OpWordSearch,
                                      TSQLSearchPosOptions.OpExceptSubQuery))
            {
                AppStartup.Err.ExitDb(MessageTranslator.TransMsg(20580) + "\r\n" +
                                      MessageTranslator.TransMsg(20581), "SubQuery", SubQuery);
                ret = false;
            }

            return ret;
        }


        /// <summary>
        /// テーブル量分のorder等を付けて付属SQLステートメントを連結させたSQLステートメントを作成
        /// </summary>
        /// <param name="UnionStr">Union Exceptなどの演算子</param>
        /// <param name="SubQuery">付属SQLステートメント</param>
        /// <param name="OrderByStr">Order By</param>
        /// <returns>連結させたSQLステートメントの文字列</returns>
        public string MakeUnionSQLStr(String UnionStr, string[] SubQuery, string OrderByStr = "")
        {
            string ret = "";

            // 引数が空だったら空文字返し
            if (SubQuery.Length == 0)
            {
                return ret;
            }

            int i;
            int NotNullCount;
            // UnionCount is -1 and serves only as the "no index yet" marker for SingleProc.
            int UnionCount = -1;
            int SingleProc = UnionCount;

            // 付属SQLステートメントの数をカウント
            NotNullCount = 0;
            for (i = 0; i <= SubQuery.Length - 1; i++)
            {
                // Blank parts are not counted, and SingleProc takes the index of the first
                // non-blank part.
                if (TextExtensions.isNotNull(SubQuery[i].Trim()))
                {
                    NotNullCount++;
                    if (SingleProc == UnionCount)
                    {
                        SingleProc = i;
                    }
                }
            }

            if (NotNullCount < 1)
            {
                // 引数Nullだったら空文字返し
                return ret;
            }
            else if (NotNullCount == 1)
            {
                // With exactly one real part, that part is returned with the sort text after a
                // blank, and the cleaning, validation and NormalizeOrderBy steps below are not
                // run. Example: {"", "Select a From t"} with "Order By a" gives that query
                // followed by " Order By a".
                ret = SubQuery[SingleProc] + sqlSearch.AddStrBefore(" ", OrderByStr);
                return ret;
            }


            #region 引数を配列詰めしたものに変換

            // HoldA is sized by the first count, and NotNullCount is then reset and reused as the
            // write index.
            string[] HoldA = new string[NotNullCount];

            NotNullCount = 0;

            // The processed text is written back into SubQuery, so the caller's array is changed.
            for (i = 0; i <= SubQuery.Length - 1; i++)
            {
                //付属SQLステートメントのスペース、制御文字等を除去
                SubQuery[i] = sqlSearch.DelSQLSpc(SubQuery[i]);

                // Union,Select文に Orderステートメントが入っていたら警告
                ValidateSubQuery(SubQuery[i]);

                // 当該引数の値が null 出なかったら
                if (TextExtensions.isNotNull(SubQuery[i]))
                {
                    // 前処理で操作したテーブル毎の付属SQLステートメントを保存しておく
                    HoldA[NotNullCount] = SubQuery[i];

                    // 消化した繰り返しカウントを取る
                    NotNullCount++;
                }
            }
            
            #endregion

            // NormalizeOrderBy adapts the sort text to Info.DBType before JoinUnionParts puts it
            // after the last part.
            ret = JoinUnionParts(UnionStr, HoldA, NormalizeOrderBy(Info.DBType, OrderByStr));

            return ret;
        }


        /// <summary>
        /// SelectStr と FromforBaseStr と JoinStr と WhereStr を合成してSQL文を作成する
        /// </summary>
        /// <param name="SelectStr"></param>
        /// <param name="FromforBaseStr"></param>
        /// <param name="JoinStr"></param>
        /// <param name="WhereStr"></param>
        /// <returns></returns>
        public string MakeJoinSQLStr(string SelectStr, string FromforBaseStr, string[] JoinStr, string WhereStr)
        {
            // For OracleType, joined tables become a comma list in Tblme and their conditions
            // gather in ConditionStr with (+) marks. For the other types, join text is appended to
            // Tblme. A full join built by BuildFullOuterJoinSql replaces the whole result.
            string OutStr;

            TJoinMode DevJoinMode = TJoinMode.NotSetJoinMode;
            TJoinMode PrevJoinMode = TJoinMode.NotSetJoinMode;
            string Tblme = "";
            int i, num;    //ループカウンタ
            string JoinModeStr = "";
            string LeftJoinTableStr = "";
            string RightJoinTableStr = "";
            string ConditionStr = "";
            string AfterWhereStr; // Where文 処理後文字列

            string accRetStirng;  // 完全外部結合で作成したSQL文
            /* 戻り値の配列設定 ************************************************************/
            string[][] Joinjyouken=new string[7][];

            for (int jjq = 0; jjq < Joinjyouken.Length; jjq++) 
            {
                Joinjyouken[jjq] = new string [11];
            }


            OutStr = "";


            if (JoinStr.Length == 0)
                return OutStr;

            // 配列要素の数を取得
            num = JoinStr.GetUpperBound(0);

            // Where文 初期化
            WhereStr = sqlSearch.DelSQLSpc(WhereStr, true, false);
            // WhereStr is processed and loses a leading Where keyword, so PlusWhere can add the
            // keyword once at the end.
            WhereStr = sqlSearch.DelHeadStr(cWhere, WhereStr);

            // ステートメント中の OrderBy 文字列より、後の文字列
            AfterWhereStr = GetElseWhereStr(WhereStr);

            // The tail returned by GetElseWhereStr is removed from WhereStr and kept in
            // AfterWhereStr, so join conditions can be and-ed to the condition part and the tail
            // re-added last. Example: "Where x=1 Order By a" leaves "x=1" and "Order By a".
            sqlSearch.ReplaseSearchStr(ref WhereStr, AfterWhereStr, "", true, new TSQLSearchPosOptions[] { } );

            accRetStirng = "";

            DevJoinMode = TJoinMode.NotSetJoinMode;


            #region パーサより結合条件の文字列毎に解体を繰り返す

            // Empty entries are skipped, and because num is the upper bound, the loop includes the
            // last entry.
            for (i = 0; i <= num; i++)
            {
                if (TextExtensions.isNull(JoinStr[i]))
                {
                    continue;
                }

                // 結合モード、結合テーブル名、結合条件
                SplitJoinClause(JoinStr[i], ref JoinModeStr, ref LeftJoinTableStr, ref RightJoinTableStr);

                // 結合条件を Joinjyouken に格納
                ParseJoinOnConditions(RightJoinTableStr, ref Joinjyouken);

                // PrevJoinMode keeps the mode of the previous non-empty clause, and the full-join
                // branch checks it.
                PrevJoinMode = DevJoinMode;

                // 結合キーワードにより結合モード変更
                DevJoinMode = ParseJoinMode(JoinModeStr);

                switch (DevJoinMode)
                {

                    case TJoinMode.InnerMode:
                        switch (Info.DBType)
                        {
                            // DBシステムによって処理分け
                            case TDBType.OracleType:
                                // The table joins the comma list, and its conditions are and-ed in
                                // brackets into ConditionStr.
                                Tblme = Tblme + "," + LeftJoinTableStr;

                                ConditionStr = this.BetweenAnd(ConditionStr, this.BuildOuterJoinPredicate(TJoinMode.InnerMode, true, Lib.GetTableBetuName(LeftJoinTableStr), Joinjyouken));
                                break;
                            case TDBType.MSSQLType:
                            case TDBType.PostgreSQLType:
                            case TDBType.DB2Type:

                                // The join is written as mode text, table, on and condition, and
                                // ConditionStr is emptied because the condition lives in the on
                                // text.
                                Tblme += " " + JoinModeStr + " " + LeftJoinTableStr + " on " + RightJoinTableStr;

                                ConditionStr = "";

                                break;
                        }
                        break;

                    case TJoinMode.LeftOuterMode:
                    case TJoinMode.RightOuterMode:
                        #region

                        // Each outer-joined table must link to exactly one other table across its
                        // conditions, otherwise CheckJoinTableConnection stops with an error.
                        CheckJoinTableConnection(Lib.GetTableBetuName(LeftJoinTableStr), Joinjyouken);

                        switch (Info.DBType)
                        {
                            case TDBType.OracleType:
                                Tblme = Tblme + "," + LeftJoinTableStr;

                                // DevJoinMode tells BuildOuterJoinPredicate which side gets the
                                // (+).
                                ConditionStr = this.BetweenAnd(ConditionStr, this.BuildOuterJoinPredicate(DevJoinMode, true, Lib.GetTableBetuName(LeftJoinTableStr), Joinjyouken));
                                break;
                            case TDBType.MSSQLType:
                            case TDBType.MDBType:
                            case TDBType.PostgreSQLType:
                            case TDBType.DB2Type:
                                Tblme += " " + JoinModeStr + " " + LeftJoinTableStr + " on " + RightJoinTableStr;
                                ConditionStr = "";
                                break;
                            default:
                                break;
                        }

                        break;

                    #endregion

                    case TJoinMode.FullMode:
                        #region
                        // A full join after any earlier non-empty clause ends in Err.Exit, so it
                        // is accepted only as the first clause.
                        if (PrevJoinMode != TJoinMode.NotSetJoinMode)
                        {
                            AppStartup.Err.Exit(MessageTranslator.TransMsg(22751) + "\r\n" +
                                         MessageTranslator.TransMsg(22752));
                        }
                        else
                        {
                            CheckJoinTableConnection(Lib.GetTableBetuName(LeftJoinTableStr), Joinjyouken);

                            switch (Info.DBType)
                            {
                                case TDBType.OracleType:

                                    // OracleType builds the full join as one complete statement
                                    // from all the parts, and that text becomes the method's
                                    // result.
                                    accRetStirng = this.BuildFullOuterJoinSql(Info.DBType, SelectStr, FromforBaseStr
                                                                      , LeftJoinTableStr, RightJoinTableStr, WhereStr, AfterWhereStr, Joinjyouken);
                                    break;
                                case TDBType.PostgreSQLType:
                                case TDBType.DB2Type:

                                    // PostgreSQLType and DB2Type use the complete-statement form
                                    // only when NeedsSubQueryJoin flags a condition; otherwise the
                                    // full join is written as plain join text, as for MSSQLType.
                                    if (this.NeedsSubQueryJoin(Info.DBType, Joinjyouken) == true)
                                        accRetStirng = this.BuildFullOuterJoinSql(Info.DBType, SelectStr, FromforBaseStr,
                                                                              LeftJoinTableStr, RightJoinTableStr,
                                                                              WhereStr, AfterWhereStr, Joinjyouken);
                                    else
                                    {
                                        Tblme += " " + JoinModeStr + " " + LeftJoinTableStr + " on " + RightJoinTableStr;
                                        ConditionStr = "";
                                    }

                                    break;
                                case TDBType.MSSQLType:

                                    Tblme += " " + JoinModeStr + " " + LeftJoinTableStr + " on " + RightJoinTableStr;
                                    ConditionStr = "";

                                    break;

                                default:
                                    break;
                            }
                        }
                        break;
                       

                        #endregion

                }

            }
            
            #endregion

            // Without a complete-statement result, the collected conditions and the caller's
            // condition are and-ed, prefixed with Where, and followed by the tail. Example for
            // MSSQLType: "Select *", "From emp e", "Inner Join dept d On e.k = d.k" and "x=1" give
            // those parts in order, then " Where x=1".
            if (TextExtensions.isNull(accRetStirng))
            {
                WhereStr = this.BetweenAnd(ConditionStr, WhereStr);
                WhereStr = PlusWhere(WhereStr);
                OutStr = SelectStr + " " + FromforBaseStr + Tblme + WhereStr + AfterWhereStr;
            }
            else
            {
                OutStr = accRetStirng;
            }

            return OutStr;
        }


        /// <summary>
        /// テーブルブレンド用文字配列の作成
        /// </summary>
        /// <param name="joinC"></param>
        /// <param name="hg2"></param>
        private void ParseJoinOnConditions(string joinC, ref string[][] hg2)
        {
            int i;

            string ConditionLeftStr="";
            string ConditionRightStr="";

            // 結合条件を条件文と論理演算子に分解
            Lib.SetWherePredicateArray(joinC, ref hg2[0], ref hg2[6], false, false);

            // Only the first ten slots are examined. Each filled condition needs a comparison
            // operator and a non-empty table part on both sides, or ExitDb reports it.
            for (i = 0; i < 10; i++)
            {
                // 文字が入っていたら
                if (!TextExtensions.isNull(hg2[0][i]))
                {
                    //比較演算子を探す
                    string[] skh = { "=", "<", ">", "<=", ">=", "<>", "!=" };

                    // The matched operator is stored in hg2[3][i]. Example: "e.k = d.k" stores
                    // "=".
                    if (sqlSearch.SQLAraaySearchPos(skh, hg2[0][i], 0
                                                , new TSQLSearchPosOptions[] { TSQLSearchPosOptions.OpExceptKakko }
                                                , true, ref hg2[3][i]) == -1)
                    {
                        // 見つからなかったらエラー処理
                        AppStartup.Err.ExitDb(MessageTranslator.TransMsg(22750), "Join on Statement", hg2[0][i]);
                    }
                    else
                    {
                        // 比較演算子を境に文字列を取得
                        sqlSearch.DivideStrAtKeyStr(hg2[3][i], hg2[0][i], out ConditionLeftStr, out ConditionRightStr
                                                , new TSQLSearchPosOptions[] { TSQLSearchPosOptions.OpExceptKakko }
                                                , TDivideStrOpt.OpExceptKey);
                        // The left side is split into hg2[1][i] and hg2[2][i], and an empty
                        // hg2[1][i] is reported as an error.
                        sqlSearch.DivideFieldTableBatuName(ConditionLeftStr, out hg2[1][i], out hg2[2][i]);
                        if (TextExtensions.isNull(hg2[1][i]))
                        {
                            AppStartup.Err.ExitDb(MessageTranslator.TransMsg(20583), "Join on Statement", hg2[0][i]);
                        }

                        // The right side is split the same way into rows 4 and 5.
                        sqlSearch.DivideFieldTableBatuName(ConditionRightStr, out hg2[4][i], out hg2[5][i]);
                        if (TextExtensions.isNull(hg2[4][i]))
                        {
                            AppStartup.Err.ExitDb(MessageTranslator.TransMsg(20583), "Join on Statement", hg2[0][i]);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// テーブルブレンド処理軸の作成
        /// </summary>
        /// <param name="TblName"></param>
        /// <param name="jy"></param>
        /// <returns></returns>
        private bool CheckJoinTableConnection(string TblName, string[][] jy)
        {

            // Goes through every filled condition and compares TblName with both table parts.
            bool ret = false;
            int io;
            string WhichSideTable = "";


            for (io = 0; io <= 10; io++)
            {
                if (!TextExtensions.isNull(jy[0][io]))
                {
                    // 左方テーブル名と合致する場合
                    if (TblName.Trim().ToUpper() == jy[1][io].Trim().ToUpper())
                    {
                        if (TextExtensions.isNull(WhichSideTable))
                        {
                            // The first condition that touches TblName fixes its partner table,
                            // and every later condition must name the same one.
                            WhichSideTable = jy[4][io];
                        }
                        // 右方テーブルと合致しない場合
                        else if (WhichSideTable.Trim().ToUpper() != jy[4][io].Trim().ToUpper())
                        {
                            // Example: if TblName is on the left in two conditions whose right
                            // table parts are e and f, then e is recorded first, f differs, and
                            // the error carries both names.
                            DbOperationException errForm = new DbOperationException();

                            errForm.Source = MessageTranslator.TransMsg(20584) + "\r\n" +
                                            MessageTranslator.TransMsg(20585);
                            errForm.AddKeyVal("JoinBetu", TblName);
                            errForm.AddKeyVal("ConnectToBetuName", WhichSideTable);
                            errForm.AddKeyVal(" RightBetu", jy[4][io]);
                            errForm.AddKeyVal("Join On Statement", jy[0][io]);
                            AppStartup.Err.Exit(errForm, 1);

                            ret = false;
                            // 異なったテーブル列の場合、処理を抜ける
                        }
                    }

                    // 右方テーブル名と合致する場合
                    if (TblName.Trim().ToUpper() == jy[4][io].Trim().ToUpper())
                    {
                        // The same rule applies with TblName on the right side, where its partner
                        // is the left table.
                        if (TextExtensions.isNull(WhichSideTable))
                        {
                            WhichSideTable = jy[1][io];
                        }
                        // 左のテーブルと合致しない場合
                        else if (WhichSideTable.Trim().ToUpper() != jy[1][io].Trim().ToUpper())
                        {
                            DbOperationException errForm = new DbOperationException();

                            errForm.Source = MessageTranslator.TransMsg(20584) + "\r\n" +
                                            MessageTranslator.TransMsg(20585);
                            errForm.AddKeyVal("JoinBetu", TblName);
                            errForm.AddKeyVal("ConnectToBetuName", WhichSideTable);
                            errForm.AddKeyVal("LeftBetu=", jy[1][io]);
                            errForm.AddKeyVal("Join OnStatement", jy[0][io]);
                            AppStartup.Err.Exit(errForm, 1);

                            ret = false;
                            // 異なったテーブル列の場合、処理を抜ける
                        }
                    }
                }
            }

            return ret;
        }


        /// <summary>
        /// 副問い合わせによる結合が必要か
        /// </summary>
        /// <param name="DBVN"></param>
        /// <param name="jy"></param>
        /// <returns></returns>
        private bool NeedsSubQueryJoin(TDBType DBVN, string[][] jy)
        {
            // The result becomes true as soon as either rule below fires for any condition, and
            // later conditions cannot reset it.
            bool ret = false;
            int i;

            for (i = 0; i <= 10; i++)
            {
                // A side with no table part is searched for a Select in its remaining text, and
                // for OracleType, PostgreSQLType and DB2Type such a Select needs the subquery
                // form.
                if (!TextExtensions.isNull(jy[0][i]))
                {
                    //副問い合わせで外部結合は対応しない
                    if (TextExtensions.isNull(jy[1][i]) || TextExtensions.isNull(jy[4][i]))
                    {

                        // 左辺または右辺に Select 文が含まれていたら
                        if (sqlSearch.SQLSearchPos(cSelect, jy[2][i], 0, TSQLSearchPosOptions.OpWordSearch) >= 0
                           || sqlSearch.SQLSearchPos(cSelect, jy[5][i], 0, TSQLSearchPosOptions.OpWordSearch) >= 0)

                        {
                            switch (DBVN)
                            {
                                case TDBType.OracleType:
                                case TDBType.PostgreSQLType:
                                case TDBType.DB2Type:

                                    ret = true;
                                    break;
                            }
                        }
                    }
                    //等号ではない場合
                    if ("=" != jy[3][i].Trim())
                    {
                        // On PostgreSQLType, any comparison other than "=" needs the subquery
                        // form. Example: "e.k >= d.k" returns true there.
                        switch (DBVN)
                        {
                            case TDBType.PostgreSQLType:

                                ret = true;
                                break;
                        }
                    }
                }
            }

            return ret;
        }


        /// <summary>
        /// 入力DBシステム用のブレンド条件式作成
        /// </summary>
        /// <param name="joinmode"></param>
        /// <param name="BracketFlg"></param>
        /// <param name="TableName"></param>
        /// <param name="jy"></param>
        /// <returns></returns>
        private string BuildOuterJoinPredicate(TJoinMode joinmode, bool BracketFlg, string TableName, string[][] jy)
        {
            int i;

            string RetStr = "";

            for (i = 0; i <= 10; i++)
            {
                if (!TextExtensions.isNull(jy[0][i]))
                {
                    switch (joinmode)
                    {
                        case TJoinMode.NotSetJoinMode:
                        case TJoinMode.InnerMode:
                        case TJoinMode.FullMode:

                            // Inner, full and unset modes reuse each condition text unchanged,
                            // followed by its row-6 text.
                            RetStr += jy[0][i] + jy[6][i];
                            break;

                        case TJoinMode.LeftOuterMode:
                            // In a left outer join, if TableName is the left table the (+) goes
                            // after the left column, and if it is the right table the (+) goes
                            // after the right column. Conditions naming TableName on neither side
                            // are left out.
                            if (TableName.Trim().ToUpper() == jy[1][i].Trim().ToUpper())
                            {
                                RetStr += sqlSearch.BetweenAddStr(".", jy[1][i], jy[2][i]) + "(+)" +
                                                  jy[3][i] +
                                                  sqlSearch.BetweenAddStr(".", jy[4][i], jy[5][i].Trim()) +
                                                  jy[6][i];
                            }
                            else if (TableName.Trim().ToUpper() == jy[4][i].Trim().ToUpper())
                            {
                                RetStr += sqlSearch.BetweenAddStr(".", jy[1][i], jy[2][i]) +
                                                  jy[3][i] +
                                                  sqlSearch.BetweenAddStr(".", jy[4][i], jy[5][i].Trim()) + "(+)" +
                                                  jy[6][i];
                            }
                            break;

                        case TJoinMode.RightOuterMode:

                            // A right outer join mirrors this: the (+) goes on the side opposite
                            // TableName.
                            if (TableName.Trim().ToUpper() == jy[1][i].Trim().ToUpper())
                            {
                                RetStr += sqlSearch.BetweenAddStr(".", jy[1][i], jy[2][i]) +
                                          jy[3][i] +
                                          sqlSearch.BetweenAddStr(".", jy[4][i], jy[5][i].Trim()) +
                                          "(+)" +
                                          jy[6][i];
                            }
                            else if (TableName.Trim().ToUpper() == jy[4][i].Trim().ToUpper())
                            {
                                RetStr += sqlSearch.BetweenAddStr(".", jy[1][i], jy[2][i]) +
                                          "(+)" + jy[3][i] +
                                          sqlSearch.BetweenAddStr(".", jy[4][i], jy[5][i].Trim()) + jy[6][i];
                            }
                            break;
                    }
                }
            }

            if (BracketFlg)
            {
                // Example: with BracketFlg, "e.k=d.k(+)" becomes "(e.k=d.k(+))", which keeps it
                // together when MakeJoinSQLStr and-s it with other conditions.
                RetStr = "(" + RetStr + ")";
            }

            return RetStr;

        }


        /// <summary>
        /// 結合文字列を結合モード、結合テーブル、結合条件に分解する
        /// </summary>
        /// <param name="TableJoinOnStr"></param>
        /// <param name="JoinModeStr"></param>
        /// <param name="TableLeftStr"></param>
        /// <param name="TableRightStr"></param>
        private void SplitJoinClause(string TableJoinOnStr, ref string JoinModeStr, ref string TableLeftStr, ref string TableRightStr)
        {
            // All three outputs are reset, so values from the caller's previous clause never carry
            // over.
            JoinModeStr = "";
            TableLeftStr = "";
            TableRightStr = "";

            // 結合モード判定
            int p = sqlSearch.SQLSearchPos("Join", TableJoinOnStr, 0, TSQLSearchPosOptions.OpWordSearch);
            if (p >= 0)
            {
                // JoinModeStr is everything up to the end of the Join word. Example: "Left Outer
                // Join dept d On e.k = d.k" gives "Left Outer Join".
                JoinModeStr = TextExtensions.SubstringPos(TableJoinOnStr, 0, sqlSearch.CalcStrEndPos(p, "Join"));
            }
            else
            {
                // Without a Join word, the mode defaults to cLeftJoin.
                JoinModeStr = cLeftJoin;
            }
            JoinModeStr = JoinModeStr.Trim();

            // 結合条件 ON
            int k = sqlSearch.SQLSearchPos(OnKeyword, TableJoinOnStr, 0, TSQLSearchPosOptions.OpWordSearch);

            // On が存在したら
            if (k >= 0)
            {
                //結合テーブル代入
                TableLeftStr = TextExtensions.SubstringPos(TableJoinOnStr, p + "Join".Length, k - 1);

                //結合条件代入
                TableRightStr = TextExtensions.SubstringPos(TableJoinOnStr, k + OnKeyword.Length, TableJoinOnStr.Length);
            }
            else
            {
                // Cross Join が存在したら
                if (0 <= sqlSearch.SQLSearchPos("Cross", JoinModeStr, 0, TSQLSearchPosOptions.OpWordSearch))
                {
                    // A Cross Join has no On, so everything after Join becomes the table and the
                    // condition is empty.
                    TableLeftStr = TextExtensions.SubstringPos(TableJoinOnStr, p + "Join".Length, TableJoinOnStr.Length);
                    TableRightStr = "";
                }
                else
                {
                    // Any other clause without On ends in Err.Exit.
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(20509));
                }
            }

            TableLeftStr = TableLeftStr.Trim();
            TableRightStr = TableRightStr.Trim();

        }


    }
}
