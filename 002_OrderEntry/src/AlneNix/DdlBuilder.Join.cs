using System;

namespace AlneNix
{
    public partial class DdlBuilder
    {
        /// <summary>
        /// 記号文字: the characters that may stand next to a whole word in SQL text (blanks,
        /// line breaks, brackets, separators and operators); the start and end of the text count
        /// as a blank.
        /// </summary>
        public static readonly string[] KigouChar =
        {
            " ", "\t", "\r", "\n", "(", ")", ",", ";", ".", "=", "<", ">", "+", "-", "*", "/", "%", "|", "&", "!", "'", "\""
        };

        /// <summary>The keywords that can end a FROM clause (as in GetFromStr).</summary>
        private static readonly string[] AfterFromStrList =
        {
            cWhere, cGroupBy, cHaving, cOrderBy, cUnion, cIntersect, cExcept, cMinus, cLimit, cOffset, ForKeyword
        };

        /// <summary>
        /// The join mode of a join keyword ("Join", "Inner Join", "Left [Outer] Join", "Right
        /// [Outer] Join", "Full [Outer] Join", "Cross Join"); anything else is NotSetJoinMode.
        /// </summary>
        private static TJoinMode ParseJoinMode(string JoinModeStr)
        {
            string[] words = (JoinModeStr ?? "").ToUpperInvariant().Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[words.Length - 1] != "JOIN")
            {
                return TJoinMode.NotSetJoinMode;
            }
            switch (words.Length == 1 ? "INNER" : words[0])
            {
                case "INNER": return TJoinMode.InnerMode;
                case "LEFT": return TJoinMode.LeftOuterMode;
                case "RIGHT": return TJoinMode.RightOuterMode;
                case "FULL": return TJoinMode.FullMode;
                case "CROSS": return TJoinMode.CrossMode;
                default: return TJoinMode.NotSetJoinMode;
            }
        }
    }
}
