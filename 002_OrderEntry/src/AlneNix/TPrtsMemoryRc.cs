/*
 * Holds one row of a report array as a value type with public fields. Clear resets every field to
 * fixed starting values. Because it is a struct, calling Clear on a copy leaves the original row
 * unchanged.
 */
namespace AlneNix {
    using System;

    public struct  TPrtsMemoryRc
    {       //帳票配列専用

        public string   Code;     //コード
        public string   Revision;      //改訂No.
        public string   Bumo;     //品番
        public string   Opt;      //製品名
        public string   KCode;    //客先コード
        public int   KeySubNumber;     //客先枝番
        public Decimal   Usage;    //使用数
        public Decimal   UsageWeight;   //使用数 整数部
        public Decimal   UsageFixed;   //使用数 小数部
        public Decimal   Furyou;   //付帯量
        public string   SDate;    //適用開始日
        public string   EDate;    //適用終了日
        public int   NoKanri;  //表示管理No.

        /// <summary>
        /// 行データを初期値に
        /// </summary>
        public void Clear()
        {
            // Usage and UsageWeight start at 1 while UsageFixed and Furyou start at 0. SDate and
            // EDate get the fixed strings below instead of empty strings.
            Code = "";
            Revision = "";
            Bumo = "";
            Opt = "";
            KCode = "";
            KeySubNumber = 0;
            Usage = 1.0m;
            UsageWeight = 1.0m;
            UsageFixed = 0.0m;
            Furyou = 0.0m;
            SDate = "000000011";
            EDate = "999999991";
            NoKanri = 0;
        }

    }
}
