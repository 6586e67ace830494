using System;
using System.Collections.Generic;

namespace OrderEntry
{
    /// <summary>
    /// 画面項目の権限の区分（DJIPmu.MyKengen のキー）
    /// </summary>
    public enum TFormItemKbn
    {
        /// <remarks>見せる項目と見出し（InventoryCalculator.GetDataFromKengen が読む）</remarks>
        fikFieldCaptionList
    }

    /// <summary>
    /// The item permission texts of one form for the current user, one per TFormItemKbn. Where
    /// such texts are kept is not in the code, so every text is empty, which restricts nothing.
    /// </summary>
    public class DJIPmu
    {
        public Dictionary<TFormItemKbn, string> MyKengen = new Dictionary<TFormItemKbn, string>();
    }

    public partial class DataEntryForm
    {
        /// <summary>
        /// この画面の項目権限を返す
        /// </summary>
        public DJIPmu GetItemKengen()
        {
            DJIPmu Kgs = new DJIPmu();
            foreach (TFormItemKbn kbn in Enum.GetValues(typeof(TFormItemKbn)))
            {
                Kgs.MyKengen[kbn] = "";
            }
            return Kgs;
        }
    }
}
