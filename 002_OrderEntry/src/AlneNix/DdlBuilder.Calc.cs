using System;
using System.Collections.Generic;

namespace AlneNix
{
    public partial class DdlBuilder
    {
        /// <summary>
        /// 計算式を項と演算子に分ける。Splits an arithmetic SQL expression at its top-level + - * /
        /// (not inside parentheses or quotes) into terms, each with the operator that follows it
        /// ("" after the last term).
        /// </summary>
        public class CalcExpressionParser
        {
            public static readonly CalcExpressionParser Instance = new CalcExpressionParser();

            public List<TCalc> ParseCalcExpression(string Expr)
            {
                List<TCalc> list = new List<TCalc>();
                if (Expr == null) return list;
                int depth = 0;
                bool inQuote = false;
                int start = 0;
                for (int i = 0; i < Expr.Length; i++)
                {
                    char c = Expr[i];
                    if (c == '\'') inQuote = !inQuote;
                    if (inQuote) continue;
                    if (c == '(') depth++;
                    else if (c == ')') depth--;
                    else if (depth == 0 && (c == '+' || c == '-' || c == '*' || c == '/'))
                    {
                        string term = Expr.Substring(start, i - start).Trim();
                        // A sign at the start of the expression or after another operator belongs
                        // to the term that follows.
                        if (term.Length == 0) continue;
                        list.Add(new TCalc(term, c.ToString()));
                        start = i + 1;
                    }
                }
                string last = Expr.Substring(start).Trim();
                if (last.Length > 0) list.Add(new TCalc(last, ""));
                return list;
            }
        }

        /// <summary>
        /// Joins the terms again with their operators, each term cast to DECIMAL with the volume
        /// digits (DecimalTypeSuffix), so that DB2 does not round the division.
        /// </summary>
        public string CastFieldsToDecimal(List<TCalc> Terms)
        {
            string s = "";
            foreach (TCalc t in Terms)
            {
                s += "cast(" + t.Field + AppStartup.LedgerDb.DecimalTypeSuffix(AppStartup.Network.PeriodVol) + t.Enzansi;
            }
            return s;
        }

        /// <summary>
        /// 完全外部結合の SQL文: a FULL join written as the union of the left and the right outer
        /// join of the same tables (Oracle in its "(+)" form), with WhereStr on both parts and
        /// AfterWhereStr after the union.
        /// </summary>
        private string BuildFullOuterJoinSql(TDBType DBType, string SelectStr, string FromforBaseStr, string LeftJoinTableStr, string RightJoinTableStr,
            string WhereStr, string AfterWhereStr, string[][] jy)
        {
            string leftPart;
            string rightPart;
            if (DBType == TDBType.OracleType)
            {
                string tbl = Lib.GetTableBetuName(LeftJoinTableStr);
                string from = SelectStr + " " + FromforBaseStr + "," + LeftJoinTableStr;
                leftPart = from + PlusWhere(BetweenAnd(BuildOuterJoinPredicate(TJoinMode.LeftOuterMode, true, tbl, jy), WhereStr));
                rightPart = from + PlusWhere(BetweenAnd(BuildOuterJoinPredicate(TJoinMode.RightOuterMode, true, tbl, jy), WhereStr));
            }
            else
            {
                leftPart = SelectStr + " " + FromforBaseStr + " left outer join " + LeftJoinTableStr + " on " + RightJoinTableStr + PlusWhere(WhereStr);
                rightPart = SelectStr + " " + FromforBaseStr + " right outer join " + LeftJoinTableStr + " on " + RightJoinTableStr + PlusWhere(WhereStr);
            }
            return leftPart + " union " + rightPart + AfterWhereStr;
        }
    }
}
