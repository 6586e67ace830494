/*
 * Stores FieldVal records by string key and keeps them in insertion order. The values sit in a
 * list, and a dictionary maps each key to its index in that list. Add appends to the list and then
 * records the new index, so the two collections stay aligned only while they change through Add,
 * Set and Clear. Get returns an empty FieldVal for an unknown key instead of throwing.
 */
using AlneNix;
using System.Collections.Generic;
using System.Windows.Forms;
using static AlneNix.AppGlobals;
using TFieldType = AlneNix.AppGlobals.TFieldType;

namespace OrderEntry
{
    /// <summary>
    /// フィールドの内容を追加順に保持するためのクラスエリア
    /// </summary>
    public class OrderedFieldMap
    {
        /// <summary>
        /// キーからシリアルへ変換
        /// </summary>
        private Dictionary<string, int> SirialList = new Dictionary<string, int>();

        /// <summary>
        /// フィールドの内容を取得するための保持用構造体リスト
        /// </summary>
        private List<FieldVal> FieldValueList = new List<FieldVal>();

        public OrderedFieldMap()
        {
        }

        /// <summary>
        /// リストアイテム数取得
        /// </summary>
        public int Count
        {
            get
            {
                return SirialList.Count;
            }
        }

        /// <summary>
        /// クリア
        /// </summary>
        public void Clear()
        {
            SirialList.Clear();
            FieldValueList.Clear();
        }

        /// <summary>
        /// キー存在チェック
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public bool ContainsKey(string key)
        {
            return SirialList.ContainsKey(key);
        }

        /// <summary>
        /// 追加
        /// </summary>
        /// <param name="key"></param>
        /// <param name="obj"></param>
        public void Add(string key, FieldVal obj)
        {
            FieldValueList.Add(obj);
            // The new index is Count - 1 after the append, so the third item added gets index 2. A
            // duplicate key makes Dictionary.Add throw, so replacing a key's value should go
            // through Set.
            SirialList.Add(key, FieldValueList.Count - 1);
        }

        /// <summary>
        /// 取得
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public FieldVal Get(string key)
        {
            if (SirialList.ContainsKey(key))
            {
                return FieldValueList[SirialList[key]];
            }
            else
            {
                // A default FieldVal has null name and values and the default FieldType. Callers
                // that need to tell a missing key from an empty record should check ContainsKey
                // first.
                return (new FieldVal());
            }
        }

        /// <summary>
        /// 値を設定
        /// </summary>
        /// <param name="key"></param>
        /// <param name="obj"></param>
        public void Set(string key, FieldVal obj)
        {
            if (SirialList.ContainsKey(key))
            {
                // Replacing in place keeps the key's first position, so the order reflects the
                // first insertion, not the latest update.
                FieldValueList[SirialList[key]] = obj;
            }
            else
            {
                this.Add(key, obj);
            }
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
