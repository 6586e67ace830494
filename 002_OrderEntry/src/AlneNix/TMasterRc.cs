using System.Windows.Forms;

namespace AlneNix
{
    /// <summary>
    /// マスタ参照種別
    /// </summary>
    public struct TMasterRc
    {
        /// <summary>
        /// 品番
        /// </summary>
        public string Code;
        /// <summary>
        /// 客先品番
        /// </summary>
        public string KCode;
        /// <summary>
        /// 新仕様品番
        /// </summary>
        public string NewCode;
        /// <summary>
        /// 部署コード
        /// </summary>
        public string Bumo;
        #region 副集約系
        /// <summary>
        /// 調達先コード
        /// </summary>
        public string Vendor;
        /// <summary>
        /// 副集約系4号機入庫先コード
        /// </summary>
        public string Hokan;
        /// <summary>
        /// 次工程コード
        /// </summary>
        public string NextBumo;
        /// <summary>
        /// 納場コード
        /// </summary>
        public string Nouba;
        #endregion 副集約系
        /// <summary>
        /// 得意先コード
        /// </summary>
        public string WCode;
        /// <summary>
        /// 注文先コード
        /// </summary>
        public string Cust;
        /// <summary>
        /// 品名
        /// </summary>
        public string Name;
        /// <summary>
        /// 親品名
        /// </summary>
        public string OyaName;
        /// <summary>
        /// 子品名
        /// </summary>
        public string KoName;
        /// <summary>
        /// 新仕様品名
        /// </summary>
        public string NewName;
        /// <summary>
        /// 部署コード
        /// </summary>
        public string MainBumo;
        /// <summary>
        /// 部署名
        /// </summary>
        public string MainBumoName;
        /// <summary>
        /// 支給先部署コード
        /// </summary>
        public string Moto;
        /// <summary>
        /// 支給先部署名
        /// </summary>
        public string MotoName;
        /// <summary>
        /// 複数仕入先フラグ
        /// 0:通常、1:あり
        /// </summary>
        public int HasMultiple;
        /// <summary>
        /// 製番オーダ品フラグ
        /// 0:通常、1:製番オーダ
        /// </summary>
        public int DoSeiban;
        /// <summary>
        /// 親部品構成履歴有無フラグ
        /// 0:無し、1:あり
        /// </summary>
        public int DoRirekiOya;
        /// <summary>
        /// 子部品構成履歴有無フラグ
        /// 0:無し、1:あり
        /// </summary>
        public int DoRirekiKo;
        /// <summary>
        /// ロットサイズ品フラグ
        /// 0:全避譲、1:カ避譲
        /// </summary>
        public int HasLot;
        /// <summary>
        /// ProjOnlyフラグ
        /// -1:未取得, 0:OFF, 1:ON
        /// </summary>
        public int ProjOnly;
        /// <summary>
        /// ピッキング区
        /// 0:対象外; 1:ケーブル; 2:ケーブル以外
        /// </summary>
        public int PickKu;
        /// <summary>
        /// Furyou
        /// </summary>
        public decimal Furyou;
        /// <summary>
        /// ロットサイズ
        /// </summary>
        public decimal LotSize;
        /// <summary>
        /// PCapa
        /// </summary>
        public decimal PCapa;
        #region 名称系
        /// <summary>
        /// 部署名
        /// </summary>
        public string BumoName;
        /// <summary>
        /// 単位名称
        /// </summary>
        public string Tani;
        /// <summary>
        /// JCode
        /// </summary>
        public string JCode;
        #region 副集約系
        /// <summary>
        /// 調達先名称
        /// </summary>
        public string VendorName;
        /// <summary>
        /// 副集約系4号機入庫先名称
        /// </summary>
        public string HokanName;
        /// <summary>
        /// 次工程名称
        /// </summary>
        public string NextBumoName;
        /// <summary>
        /// 納場名称
        /// </summary>
        public string NoubaName;
        #endregion 副集約系
        /// <summary>
        /// 設計連絡名称
        /// </summary>
        public string DesName;
        /// <summary>
        /// 原品名称
        /// </summary>
        public string DesNameGenp;
        #endregion 名称系
        /// <summary>
        /// 部署コード
        /// </summary>
        public string Busho;
        /// <summary>
        /// 郵便番号
        /// </summary>
        public string Zip;
        /// <summary>
        /// 住所１
        /// </summary>
        public string Address1;
        /// <summary>
        /// 住所２
        /// </summary>
        public string Address2;
        /// <summary>
        /// 計算法則番号
        /// </summary>
        public int CaleN;
        /// <summary>
        /// 売上利益区分
        /// </summary>
        public int Amount;
        /// <summary>
        /// 支出科目コード
        /// </summary>
        public string CustName;
        /// <summary>
        /// 売上科目コード
        /// </summary>
        public string CCode;
        /// <summary>
        /// 支出科目名称
        /// </summary>
        public string WName;
        /// <summary>
        /// 工程々順ｺｰﾄﾞ
        /// </summary>
        public string VCode;
        /// <summary>
        /// 人員
        /// </summary>
        public string WorkPerson;
        /// <summary>
        /// 売上科目名称
        /// </summary>
        public string MName;
        /// <summary>
        /// 仕入単価
        /// </summary>
        public decimal Price;
        /// <summary>
        /// 単価計算用掛率
        /// </summary>
        public decimal Tax;
        /// <summary>
        /// (加)工能率
        /// </summary>
        public decimal STime;
        /// <summary>
        /// (作)工能率
        /// </summary>
        public decimal DTime;
        /// <summary>
        /// 支払先コード
        /// </summary>
        public string PayeeCode;
        /// <summary>
        /// 支払先名称
        /// </summary>
        public string PName;




        /// <summary>
        /// データクリア
        /// </summary>
        public void Clear()
        {
            //変数ごとの初期化
            Code = null;
            KCode = null;
            NewCode = null;
            Bumo = null;
            Vendor = null;
            Hokan = null;
            NextBumo = null;
            Nouba = null;
            WCode = null;
            Cust = null;
            Name = null;
            OyaName = null;
            KoName = null;
            NewName = null;
            MainBumo = null;
            MainBumoName = null;
            Moto = null;
            MotoName = null;
            // -1 marks numeric members as not fetched. This lets the Ready checks, which require a
            // value of at least 0, reject cleared values. Strings use null for the same purpose.
            HasMultiple = -1;
            DoSeiban = -1;
            DoRirekiOya = -1;
            DoRirekiKo = -1;
            HasLot = -1;
            ProjOnly=-1;
            PickKu = -1;
            Furyou = -1;
            LotSize = -1;
            PCapa = -1;
            BumoName = null;
            Tani = null;
            JCode = null;
            VendorName = null;
            HokanName = null;
            NextBumoName = null;
            NoubaName = null;
            DesName = null;
            DesNameGenp = null;
            Busho = null;
            Zip = null;
            Address1 = null;
            Address2 = null;
            CaleN = -1;
            Amount = -1;
            CustName = null;
            CCode = null;
            WName = null;
            VCode = null;
            WorkPerson = null;
            MName = null;
            Price = -1;
            Tax = -1;
            STime = -1;
            DTime = -1;
            PayeeCode = null;
            PName = null;
        }
    }

    /// <summary>
    /// dKaku, Kakuのセットを固定化できる構造体。
    /// </summary>
    public struct RoundingPair
    {
        /// <summary>
        /// The arguments are stored in the order given, dDKaku into RoundedValue and dKaku into
        /// RoundingStep. Swapping them at a call site compiles without error.
        /// </summary>
        public RoundingPair(decimal dDKaku, decimal dKaku)
        {
            RoundedValue = dDKaku;
            RoundingStep = dKaku;
        }
        public decimal RoundedValue;
        public decimal RoundingStep;
    }

    public class FieldValueStore //総合マスタ参照定義
    {
        /// <summary>
        /// This is a scratch copy of a list entry. The entry is a value that is changed on this
        /// copy and then written back into FVList, so changes that are not stored back are lost.
        /// </summary>
        private TValsRc fv;

        /// <summary>
        /// This list is static, so every FieldValueStore instance shares the same per-field
        /// entries. Entries are never removed by this class, so values left over from an earlier
        /// lookup persist until the same field is overwritten. SortedList keys are ordinal by
        /// default comparer rules for string and must not be null.
        /// </summary>
        public static System.Collections.Generic.SortedList<string, TValsRc> FVList = new System.Collections.Generic.SortedList<string, TValsRc>();
        /// <summary>
        /// 問い合わせ条件値をセットする。
        /// </summary>
        /// <param name="fld"></param>
        /// <param name="obj"></param>
        public void InpVal(string fld, object obj)
        {
            if (FVList.ContainsKey(fld))
            {
                this.fv = FVList[fld];
                this.fv.InpVal = obj;
                // SetVal is reset to null so the next automatic fill sees InpVal differing from
                // SetVal and skips this field. A later automatic fill takes the field again only
                // if InpVal is set back to null here.
                this.fv.SetVal = null;    //必ず初期化する。
                FVList[fld] = this.fv;
                return;
            }
            // For a new key, this.fv may still hold fields from an earlier call. Only InpVal and
            // SetVal are set before the entry is added.
            this.fv.InpVal = obj;
            this.fv.SetVal = null;    //必ず初期化する。
            FVList.Add(fld, this.fv);
        }

        /// <summary>
        /// 自動設定する値をセットする。
        /// </summary>
        /// <param name="fld"></param>
        /// <param name="obj"></param>
        public void SetVal(string fld, object obj)
        {
            if (FVList.ContainsKey(fld))
            {
                this.fv = FVList[fld];
                // Automatic filling happens only while the query value is still the one the last
                // automatic fill left, or while both values are null. Once the user has typed a
                // different InpVal the entry is left alone, so an automatic fill never overwrites
                // manual input. This compares object references, so an equal value in a different
                // boxed object counts as changed.
                if (this.fv.InpVal == this.fv.SetVal)  //２重設定しない！！。
                {
                    this.fv.SetVal = obj;
                    this.fv.InpVal = obj;
                    FVList[fld] = this.fv;
                }
                return;
            }
            // A field seen for the first time is recorded as automatically filled, with InpVal
            // equal to SetVal, so a later SetVal call can overwrite it again.
            this.fv.SetVal = obj;
            this.fv.InpVal = obj;
            FVList.Add(fld, this.fv);
        }

        /// <summary>
        /// 文字列項目の自動設定可否を判定する。
        /// </summary>
        /// <param name="fld"></param>
        /// <param name="val"></param>
        /// <param name="ad"></param>
        /// <param name="inBatch"></param> //バッチ発注
        /// <returns></returns>
        public bool ReadyS(string fld, string val, DataRowEditor ad, bool inBatch) //string
        {
            if (inBatch)
            {
                // In batch ordering the entry list is not consulted at all. A non-empty value and
                // an existing field are enough.
                return (AlneNix.TextExtensions.isNotNull(val) && ad.FieldExist(fld));
            }

            bool b = false;
            if (FVList.ContainsKey(fld))
            {
                this.fv = FVList[fld];
                // The second test is true only when val is neither null nor empty by
                // TextExtensions.isNotNull. The field therefore counts as ready only when
                // it has a query value and the supplied string is not empty.
                if ((this.fv.InpVal != null) && AlneNix.TextExtensions.isNotNull(val))
                    b = ad.FieldExist(fld);
            }
            return b;
        }

        /// <summary>
        /// 整数項目の自動設定可否を判定する。
        /// </summary>
        /// <param name="fld"></param>
        /// <param name="val"></param>
        /// <param name="ad"></param>
        /// <param name="inBatch"></param> //バッチ発注
        /// <returns></returns>
        public bool ReadyI(string fld, int val, DataRowEditor ad, bool inBatch) //int
        {
            if (inBatch)
            {
                return (val >= 0 && ad.FieldExist(fld));
            }

            bool b = false;
            if (FVList.ContainsKey(fld))
            {
                this.fv = FVList[fld];
                // A negative val means no value, matching the -1 that TMasterRc.Clear stores. For
                // example, a value of 0 still passes, while -1 never does.
                if ((this.fv.InpVal != null) && (val >= 0))
                {
                    b = ad.FieldExist(fld);
                    if (b)
                        b = ad.GetInt(fld) == 0;
                }
            }
            return b;
        }
        public bool ReadyD(string fld, decimal val, DataRowEditor ad, bool inBatch) //decimal
        {
            if (inBatch)
            {
                return (val >= decimal.Zero && ad.FieldExist(fld));
            }

            bool b = false;
            if (FVList.ContainsKey(fld))
            {
                this.fv = FVList[fld];
                if ((this.fv.InpVal != null) && (val >= decimal.Zero))
                {
                    b = ad.FieldExist(fld);
                    if (b)
                        b = ad.GetDcm(fld) == decimal.Zero;
                }
            }
            return b;
        }

        /// <summary>
        /// dKaku, Kakuのセットを保持するディクショナリ。
        /// </summary>
        public System.Collections.Generic.Dictionary<string, RoundingPair> DKakuKakuList = new System.Collections.Generic.Dictionary<string, RoundingPair>();
    }
}
