using AlneNix;
using System;
using System.Data;
using System.Windows.Forms;
using static AlneNix.AppGlobals;
using TFieldType = AlneNix.AppGlobals.TFieldType;

namespace OrderEntry
{
    /// <summary>
    /// SQL生成用DataRowダミー
    /// </summary>
    public class RowAccessor
    {
        /// <summary>
        /// The wrapped row; every member reads or writes it directly, so a null row fails on first
        /// use.
        /// </summary>
        private DataRow _DR;
        /// <summary>
        /// InventoryCalculator生成済みのもの
        /// </summary>
        public InventoryCalculator Db = AppStartup.LedgerDb;

        /// <summary>
        /// nullを空文字にして文字列化
        /// </summary>
        private Func<object, string> TypeVal = (obj) =>
        {
            // Treats null as "" so Changed() can compare versions as text; DBNull is not null and
            // goes through ToString().
            if (obj == null)
            {
                return "";
            }
            return obj.ToString();
        };

        /// <summary>
        /// DataRowのダミー生成器
        /// </summary>
        /// <param name="_DR"></param>
        public RowAccessor(DataRow _DR)
        {
            // Stores the reference, not a copy: SetVal and SetNew change the caller's row.
            this._DR = _DR;
        }

        /// <summary>
        /// カラム数
        /// </summary>
        public int Count
        {
            get
            {
                return _DR.Table.Columns.Count;
            }
        }

        /// <summary>
        /// フィールド名取得
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public string FieldName(int i)
        {
            return _DR.Table.Columns[i].ColumnName;
        }

        /// <summary>
        /// 値取得
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public FieldVal GetVal(int i)
        {
            // Only the upper bound is checked; a negative index still throws from the column
            // collection.
            if (i < Count)
            {
                FieldVal val;
                val.FiledName = FieldName(i);
                val.FieldType = FieldType(i);
                val.NewVal = _DR[i, DataRowVersion.Current];
                // An Added row has no Original version, so the current value stands in for both,
                // as in the name overload below.
                val.OrgVal = _DR[i, _DR.RowState == DataRowState.Added ? DataRowVersion.Current : DataRowVersion.Original];
                return val;
            }
            else
            {
                // Out-of-range index gives a default struct: null name and values, default field
                // type.
                return (new FieldVal());
            }
        }

        /// <summary>
        /// 値取得
        /// </summary>
        /// <param name="fld"></param>
        /// <returns></returns>
        public FieldVal GetVal(string fld)
        {
            FieldVal val;
            val.FiledName = fld;
            val.FieldType = FieldType(fld);
            // An Added row has no Original version, so the current value stands in for both and
            // the field then reads as unchanged.
            if (_DR.RowState == DataRowState.Added)
            {
                val.NewVal = _DR[fld, DataRowVersion.Current];
                val.OrgVal = _DR[fld, DataRowVersion.Current];
            }
            else
            {
                val.NewVal = _DR[fld, DataRowVersion.Current];
                val.OrgVal = _DR[fld, DataRowVersion.Original];
            }
            return val;
        }

        /// <summary>
        /// 値設定
        /// </summary>
        /// <param name="i"></param>
        /// <param name="fv"></param>
        public void SetVal(int i, FieldVal fv)
        {
            _DR[i] = fv.NewVal;
        }

        /// <summary>
        /// 値設定
        /// </summary>
        /// <param name="fv"></param>
        public void SetVal(FieldVal fv)
        {
            _DR[fv.FiledName] = fv.NewVal;
        }

        /// <summary>
        /// 新規値取得
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public object NewVal(int i)
        {
            // Returns null past the last column instead of throwing, so callers cannot tell this
            // from a missing value by the result alone.
            if (i < Count)
            {
                return _DR[i, DataRowVersion.Current];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 新規値取得
        /// </summary>
        /// <param name="fld"></param>
        public object NewVal(string fld)
        {
            return _DR[fld, DataRowVersion.Current];
        }

        /// <summary>
        /// 新規値設定
        /// </summary>
        /// <param name="i"></param>
        /// <param name="obj"></param>
        public void SetNew(int i, object obj)
        {
            _DR[i] = obj;
        }

        /// <summary>
        /// 新規値設定
        /// </summary>
        /// <param name="fld"></param>
        public void SetNew(string fld, object obj)
        {
            _DR[fld] = obj;
        }

        /// <summary>
        /// 編集前値取得
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public object OrgVal(int i)
        {
            if (i < Count)
            {
                return _DR[i, DataRowVersion.Original];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 編集前値取得
        /// </summary>
        /// <param name="fld"></param>
        public object OrgVal(string fld)
        {
            return _DR[fld, DataRowVersion.Original];
        }

        /// <summary>
        /// 値が更新されているか確認
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public bool Changed(int i)
        {
            // Compares text forms, so 1 and "1" count as equal, and null and DBNull both read as
            // unchanged. Throws for Added rows, which have no Original version.
            return TypeVal(_DR[i, DataRowVersion.Original]) != TypeVal(_DR[i, DataRowVersion.Current]);
        }

        /// <summary>
        /// 値が更新されているか確認
        /// </summary>
        /// <param name="fld"></param>
        public bool Changed(string fld)
        {
            return TypeVal(_DR[fld, DataRowVersion.Original]) != TypeVal(_DR[fld, DataRowVersion.Current]);
        }

        /// <summary>
        /// フィールドタイプを取得
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public TFieldType FieldType(int i)
        {
            // Type lookup goes through the shared ledger Db set at construction, not the row's own
            // DataColumn.DataType.
            return Db.GetFieldType(_DR.Table.Columns[i]);
        }

        /// <summary>
        /// フィールドタイプを取得
        /// </summary>
        /// <param name="fld"></param>
        public TFieldType FieldType(string fld)
        {
            return Db.GetFieldType(_DR.Table.Columns[fld]);
        }

        /// <summary>
        /// フィールドの内容を取得するための保持用構造体
        /// </summary>
        public struct FieldVal
        {
            public string FiledName;
            public object OrgVal;
            public object NewVal;
            public TFieldType FieldType;
        }
    }
}
