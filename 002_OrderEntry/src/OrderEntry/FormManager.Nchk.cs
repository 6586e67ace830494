/*
 * Returns the given default when the value is null or DBNull, as with an empty DataRow field, and
 * otherwise returns the value itself unchanged.
 */
using System;

namespace OrderEntry
{
    public partial class FormManager
    {
        /// <summary>
        /// 値がNullならば既定値を返す
        /// </summary>
        /// <param name="Value">値（DataRowの項目など）</param>
        /// <param name="Default">値がnullかDBNullのときに返す値</param>
        public object Nchk(object Value, object Default)
        {
            if (Value == null || Value is DBNull)
            {
                return Default;
            }
            return Value;
        }
    }
}
