using System;

namespace AlneNix
{
    public partial class SqlBuilder
    {
        /// <summary>
        /// GetInt with Values passed as parameters ({0}, {1}... in SQLStr, see MakeParamCommand);
        /// no row or NULL gives 0.
        /// </summary>
        public int GetIntParams(string SQLStr, params object[] Values)
        {
            return GetNullableIntByCommand(MakeParamCommand(SQLStr, Values)) ?? 0;
        }

        /// <summary>
        /// GetDcm with Values passed as parameters ({0}, {1}... in SQLStr, see MakeParamCommand);
        /// no row or NULL gives 0.
        /// </summary>
        public decimal GetDcmParams(string SQLStr, params object[] Values)
        {
            return GetNullableDecimalByCommand(MakeParamCommand(SQLStr, Values)) ?? decimal.Zero;
        }
    }
}
