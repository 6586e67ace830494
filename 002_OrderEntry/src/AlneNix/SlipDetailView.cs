/*
 * Describes a view of processing slips for a list screen, covering both its column metadata and
 * the SQL that fills it. setFieldAll gives each FieldDef its caption, data type, default, required
 * and null rules, check expression and choice list. ViewSelect builds a SELECT that reads the slip
 * table and left-joins it to the header, item, department and work tables. That SELECT adds
 * derived remaining quantities, time and money totals and a composite slip ID. The constructor
 * names the view VDENP and marks it as a view transaction. The query's column references and
 * output aliases come from each field's Name, so the field definitions and the SQL have to stay in
 * step.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace AlneNix
{
    //加工指示一覧の繰り返し用VIEW
    public class SlipDetailView : SelectView
    {

        #region メンバー
        //No.1=項目名
        //No.2=項目英語表記
        //No.3=データ型
        //No.4=バイト数、配列データ使用数
        //No.5=Decimal桁数(数値型の場合)
        //No.7=項目を削除扱い
        //No.8=デフォルト値　型に注意
        //No.9=PKubun 編集区分
        //No.10=必須区分
        //No.11=非Null区分
        //No.12=CheckValue:入力チェック内容 SQL条件文記述
        //No.13=CheckTable:チェック用テーブル名  これが入っている場合は 12 は無視される
        //No.14=TPType:入力可能文字種
        //No.15=FiLen:既定指定 データ型指定による文字数－必ず-1すること
        //No.16=OChkSetValLst:コンボボックス選択時の値
        //No.17=ImeMode: 入力時の文字種
        //No.18=フィールドにフォーカスがあるときのGridViewのForeColor
        //No.19=フィールドにフォーカスがあるときのGridViewのBackColor
        //No.20=フィールドにフォーカスがあるときのGridViewのFont
        //No.21=意味
        public FieldDef Bumo = new FieldDef();
        /// <summary>
        /// Output alias for sb.BNAME, the name of the department in the slip's BUMO. When the left
        /// join finds no department row, the IsNull case returns an empty string in place of the
        /// name.
        /// </summary>
        public FieldDef BumoName = new FieldDef();
        /// <summary>
        /// Read from sl.VENDOR. The same value joins the department table as alias sv, which
        /// supplies the vendor name, currency and every contact column from Busho to Mail.
        /// </summary>
        public FieldDef Vendor = new FieldDef();
        /// <summary>
        /// Holds sv.BNAME, or an empty string when the IsNull test on sv.BNAME matches. For
        /// example, a VENDOR with no department row shows a blank name but the row is still listed.
        /// </summary>
        public FieldDef VendorName = new FieldDef();
        /// <summary>
        /// In the first branch this is sb.DESNAME when DOFUKUSUU=5 and KBAN=0, and sv.DESNAME
        /// otherwise. For example, DOFUKUSUU=5 with KBAN=2 falls to the vendor's value. The second
        /// branch replaces this column with a fixed text instead.
        /// </summary>
        public FieldDef DesName = new FieldDef();
        /// <summary>
        /// Both branches pick sb.DESNAMEGENP when DOFUKUSUU is 5 and sv.DESNAMEGENP otherwise.
        /// Unlike DesName, KBAN plays no part here.
        /// </summary>
        public FieldDef DesNameGenp = new FieldDef();
        /// <summary>
        /// Join key to the header table (hd, on CODE) and to the item table (i, on CODE plus BUMO).
        /// The second branch also uses it to match the sibling slip.
        /// </summary>
        public FieldDef Code = new FieldDef();
        /// <summary>
        /// Taken from the header row hd, not from the slip. It is null when no header row has the
        /// slip's CODE.
        /// </summary>
        public FieldDef Name = new FieldDef();
        /// <summary>
        /// Together with PEda and KBan this forms the slip identity. The three are joined with "-"
        /// into SLIPID. The second branch also uses PORDER and PEDA to find the KBAN 0 row of the
        /// same order.
        /// </summary>
        public FieldDef POrder = new FieldDef();
        public FieldDef PEda = new FieldDef();
        /// <summary>
        /// Its value decides the query branch. The first branch's DesName choice tests KBAN=0, and
        /// the second branch takes only rows with KBAN other than 0, judged by their KBAN 0
        /// sibling.
        /// </summary>
        public FieldDef KBan = new FieldDef();
        /// <summary>
        /// KVol is the base of every derived amount. KVolZan is KVOL − TJITU, STimeVol is STIME ×
        /// KVOL, HachuuGaku is KVOL × PRICE, and TaxGaku adds TAX to that product.
        /// </summary>
        public FieldDef KVol = new FieldDef();
        /// <summary>
        /// Selected as 0 when PSUMI is 'P' and DDATE tests as null, otherwise sl.WVOL. The WHERE
        /// test on WVOL still uses the raw column, not this adjusted value.
        /// </summary>
        public FieldDef WVol = new FieldDef();
        /// <summary>
        /// The check expression "(TJITU&lt;=KVOL)" keeps the actual count from exceeding the
        /// quantity. ViewSelect writes the column literally as TJITU, so renaming this field does
        /// not change the SQL.
        /// </summary>
        public FieldDef TJitu = new FieldDef();
        /// <summary>
        /// Computed as sl.KVOL − sl.TJITU, for example 100 − 30 = 70. The open-slip condition
        /// KVOL&gt;TJITU holds exactly when this value is positive.
        /// </summary>
        public FieldDef KVolZan = new FieldDef();
        /// <summary>
        /// Both this and ODate are marked TRequired.NullNG and TNotNull.NullNG. They are the only
        /// two date fields here with that setting.
        /// </summary>
        public FieldDef NDate = new FieldDef();
        public FieldDef ODate = new FieldDef();
        /// <summary>
        /// The choice list offers only −1 and 13, while the default argument passed is 0.
        /// </summary>
        public FieldDef Ema = new FieldDef();
        public FieldDef Opt = new FieldDef();
        public FieldDef Seiban = new FieldDef();
        public FieldDef BEda = new FieldDef();
        /// <summary>
        /// Cast with the PeriodVol decimal suffix, the same as the other quantity columns.
        /// </summary>
        public FieldDef HVol = new FieldDef();
        /// <summary>
        /// Resolved by a simple CASE on i.KANZANV. When it is 0 the unit is hd.TANI1 from the
        /// header, and for any other value, including no matching item row, it is i.TANI2.
        /// </summary>
        public FieldDef Tani = new FieldDef();
        public FieldDef DTime = new FieldDef();
        public FieldDef STime = new FieldDef();
        /// <summary>
        /// Computed in SQL as STIME × KVOL and cast with the PeriodTime suffix. For example, 1.5 ×
        /// 40 gives 60. It is declared here with TFieldType.Decimal and TFieldTp.tpTime.
        /// </summary>
        public FieldDef STimeVol = new FieldDef();
        public FieldDef Rate = new FieldDef();
        public FieldDef CRate = new FieldDef();
        public FieldDef VCode = new FieldDef();
        /// <summary>
        /// Declared with SetField as an ID-kind Int that is required and not null. The view selects
        /// it directly as sl.TID.
        /// </summary>
        public FieldDef TID = new FieldDef();
        /// <summary>
        /// Cast with the PeriodTanka suffix. It is the multiplier in HachuuGaku and TaxGaku.
        /// </summary>
        public FieldDef Price = new FieldDef();
        /// <summary>
        /// Computed as KVOL × PRICE with the PeriodGaku suffix. For example, 10 × 250 gives 2500.
        /// It has no source column of its own.
        /// </summary>
        public FieldDef HachuuGaku = new FieldDef();
        /// <summary>
        /// Read as the stored sl.TAX. It is not recalculated from HachuuGaku.
        /// </summary>
        public FieldDef Tax = new FieldDef();
        /// <summary>
        /// Computed as (KVOL × PRICE) + TAX and cast as a whole. For example, 10 × 250 + 250 gives
        /// 2750.
        /// </summary>
        public FieldDef TaxGaku = new FieldDef();
        /// <summary>
        /// Taken from sv.CURRE, the vendor department's currency, with an empty string when it
        /// tests as null. It is not read from the slip row.
        /// </summary>
        public FieldDef Curre = new FieldDef();
        /// <summary>
        /// Joined to the department table as alias sn, which supplies HokanName. The default
        /// argument passed is an empty string.
        /// </summary>
        public FieldDef Hokan = new FieldDef();
        /// <summary>
        /// Holds sn.BNAME, or an empty string when the join on HOKAN finds nothing.
        /// </summary>
        public FieldDef HokanName = new FieldDef();
        public FieldDef JCode = new FieldDef();
        /// <summary>
        /// Default argument "NONE" with TNotNull.NullNG. The column joins the work table w, which
        /// supplies WName.
        /// </summary>
        public FieldDef WCode = new FieldDef();
        /// <summary>
        /// Selected as w's column under this field's Name. It is null when WCODE has no row in the
        /// work table.
        /// </summary>
        public FieldDef WName = new FieldDef();
        /// <summary>
        /// Default is AppGlobals.NotNextBumo. The value joins the department table as alias sx.
        /// </summary>
        public FieldDef NextBumo = new FieldDef();
        /// <summary>
        /// Holds sx.BNAME, or an empty string when no department matches NEXTBUMO.
        /// </summary>
        public FieldDef NextBumoName = new FieldDef();
        /// <summary>
        /// ViewSelect writes this column literally as sl.REV, not through the field's Name.
        /// </summary>
        public FieldDef Rev = new FieldDef();
        /// <summary>
        /// The check text is built from LinkSlip.Name as it stands when the argument is evaluated,
        /// before this call runs. It limits values to 0 and 1, which match the two ChoiceItems.
        /// </summary>
        public FieldDef LinkSlip = new FieldDef();
        /// <summary>
        /// Read from the item row i, selected literally as PCAPA, and cast with the PeriodVol
        /// suffix. It stays null when the item join on CODE and BUMO finds nothing.
        /// </summary>
        public FieldDef PCapa = new FieldDef();
        /// <summary>
        /// Selected literally as i.KENSA, so it comes from the item row and not the slip.
        /// </summary>
        public FieldDef Kensa = new FieldDef();
        /// <summary>
        /// This field and the three after it, together with PickKu and KoutHiki, are listed in the
        /// SQL by literal column names. DOFUKUSUU also steers the DesName and DesNameGenp CASE
        /// expressions.
        /// </summary>
        public FieldDef DoFukusuu = new FieldDef();
        public FieldDef DoSeiban = new FieldDef();
        public FieldDef DoRirekiOya = new FieldDef();
        public FieldDef DoRirekiKo = new FieldDef();
        public FieldDef PickKu = new FieldDef();
        /// <summary>
        /// Default 1 with choices 0 and 1. The check "KoutHiki.Name in (0,1)" uses the name the
        /// field has before this call.
        /// </summary>
        public FieldDef KoutHiki = new FieldDef();
        /// <summary>
        /// Allowed values are 0, 1 and 2, matching both the check expression and the three
        /// ChoiceItems.
        /// </summary>
        public FieldDef Hand = new FieldDef();
        public FieldDef Note = new FieldDef();
        /// <summary>
        /// Configured from the same Teigi.FieldMaster.Note definition as Note. It reads its own
        /// column through its own Name.
        /// </summary>
        public FieldDef SysNote = new FieldDef();
        public FieldDef PDate = new FieldDef();
        public FieldDef YDate = new FieldDef();
        /// <summary>
        /// Defined from Teigi.Denp.YDate, but the SQL selects the literal column sl.FSTDDATE.
        /// </summary>
        public FieldDef FstDDate = new FieldDef();
        /// <summary>
        /// The choice list holds single-letter codes plus an empty code. ViewSelect tests two of
        /// them: 'D' keeps a row listed whatever its quantities, and 'P' with a null DDATE turns
        /// WVol into 0.
        /// </summary>
        public FieldDef PSumi = new FieldDef();
        /// <summary>
        /// The PSUMI 'P' rule for WVol checks this date for null.
        /// </summary>
        public FieldDef DDate = new FieldDef();
        /// <summary>
        /// This column and the contact columns through Mail are read from sv, the vendor's
        /// department row. They are null when VENDOR has no department row.
        /// </summary>
        public FieldDef Busho = new FieldDef();
        public FieldDef Hito = new FieldDef();
        public FieldDef Tel = new FieldDef();
        public FieldDef Fax = new FieldDef();
        public FieldDef Zip = new FieldDef();
        public FieldDef Adr1 = new FieldDef();
        public FieldDef Adr2 = new FieldDef();
        public FieldDef Mail = new FieldDef();
        /// <summary>
        /// ApproveKey, Approver and ApproveDate are selected literally as sl.APPROVEKEY,
        /// sl.APPROVER and sl.APPROVEDATE.
        /// </summary>
        public FieldDef ApproveKey = new FieldDef();
        public FieldDef Approver = new FieldDef();
        public FieldDef ApproveDate = new FieldDef();
        /// <summary>
        /// There is no stored column behind this field. The view builds it as PORDER-PEDA-KBAN, for
        /// example "A100-2-0", and the field allows a length of 2000.
        /// </summary>
        public FieldDef SlipID = new FieldDef();
        /// <summary>
        /// InputDate and InputUser are selected literally as sl.INPUTDATE and sl.INPUTUSER at the
        /// end of both branches.
        /// </summary>
        public FieldDef InputDate = new FieldDef();
        public FieldDef InputUser = new FieldDef();
        #endregion

        #region プロパティ
        /// <summary>
        /// Configures every field of the view. Fields that map to a shared definition use
        /// SetFieldFromField, whose first argument is a Teigi entry. Computed or join-only columns
        /// use SetField, which states the type and length itself, such as String with
        /// IdSource.CompLen for department names or Decimal for the amount totals. Captions come
        /// from MessageTranslator.TransMsg.
        /// </summary>
        public override void setFieldAll()
        {
            // The base class is set up first, and the fields of this view are then configured on
            // top of it.
            base.setFieldAll();

            //部署
            Bumo.SetFieldFromField(Teigi.Item.Bumo, MessageTranslator.TransMsg(1916),
                TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, "", null, "");

            //部署名
            BumoName.SetField(MessageTranslator.TransMsg(3225), TFieldKind.UnKind, TFieldType.String, IdSource.CompLen,
                0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On, "", "", "", "", null, null);

            //出荷先
            Vendor.SetFieldFromField(Teigi.Item.Vendor, MessageTranslator.TransMsg(1741),
                TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpChkCode, 0, null, ImeMode.NoControl, null, null, null, "", null, "");

            //出荷先名
            VendorName.SetField(MessageTranslator.TransMsg(3067), TFieldKind.UnKind, TFieldType.String, IdSource.CompLen,
                0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On, "", "", "", "", null, null);

            //工程
            DesName.SetFieldFromField(Teigi.Sect.DesName, MessageTranslator.TransMsg(13059),
                TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(13761), null, "");

            //工程種類
            DesNameGenp.SetFieldFromField(Teigi.Sect.DesNameGenp, MessageTranslator.TransMsg(17034),
                TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(17055), null, "");

            //品目コード
            Code.SetFieldFromField(Teigi.FieldMaster.ItemCode, MessageTranslator.TransMsg(1739), TFieldKind.UnKind,
                TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "");

            //品目名
            Name.SetField(MessageTranslator.TransMsg(1740), TFieldKind.UnKind, TFieldType.String, IdSource.NameLen,
                0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On, "", "", "", "", null, null);

            //注番
            POrder.SetFieldFromField(Teigi.FieldMaster.POrder, MessageTranslator.TransMsg(3226), TFieldKind.UnKind,
                TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(31986), null, "");

            //枝番
            PEda.SetFieldFromField(Teigi.FieldMaster.PEda, MessageTranslator.TransMsg(2278), TFieldKind.UnKind,
                TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(1020), null, "");

            //加工区分
            KBan.SetFieldFromField(Teigi.FieldMaster.KBan, MessageTranslator.TransMsg(31799), TFieldKind.UnKind,
                TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(13778), null, "");

            //加工数
            KVol.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(3227), TFieldKind.UnKind,
                TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(3720), null, "");

            //着手可能数
            WVol.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(34634), TFieldKind.UnKind,
                TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(32012), null, "");

            //実残数
            TJitu.SetFieldFromField(Teigi.SAct.Jitu, MessageTranslator.TransMsg(3248), TFieldKind.UnKind,
                TFieldType.Unknown, 0, 0, true, 0, TRequired.NullOK, TNotNull.NullOK, "(TJITU<=KVOL)", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(1037), null, "");

            //加工残
            KVolZan.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(32013), TFieldKind.UnKind,
                TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(33165), null, "");

            //要求納期
            NDate.SetFieldFromField(Teigi.FieldMaster.Date, MessageTranslator.TransMsg(3232), TFieldKind.UnKind,
                TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(1029), null, "");

            //発注日
            ODate.SetFieldFromField(Teigi.FieldMaster.Date, MessageTranslator.TransMsg(21996), TFieldKind.UnKind,
                TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(21996), null, "");

            //EMA
            Ema.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(3233), TFieldKind.UnKind,
                TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0,
                new List<ChoiceItem>()
                {
                new ChoiceItem(-1,MessageTranslator.TransMsg(3770),""),
                new ChoiceItem(13, MessageTranslator.TransMsg(20640),"")
                }, ImeMode.NoControl, "", null, null, "", null, "");

            //オプション
            Opt.SetFieldFromField(Teigi.Parts.Opt, MessageTranslator.TransMsg(3234), TFieldKind.UnKind,
                TFieldType.Unknown, 0, 0, true, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(31987), null, "");

            //製番
            Seiban.SetFieldFromField(Teigi.Seib.Seiban, MessageTranslator.TransMsg(2277), TFieldKind.UnKind,
                TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, "", null, "");

            //明細
            BEda.SetFieldFromField(Teigi.Seib.BEda, MessageTranslator.TransMsg(12880), TFieldKind.UnKind,
                TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, "", null, "");

            //引数
            HVol.SetFieldFromField(Teigi.Seib.HVol, MessageTranslator.TransMsg(15177), TFieldKind.UnKind,
                TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(39836), null, "");

            //単位
            Tani.SetFieldFromField(Teigi.Item.Tani2, MessageTranslator.TransMsg(3128), TFieldKind.UnKind,
                TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(24359), null, "");

            //実働時間
            DTime.SetFieldFromField(Teigi.Schedule.DTime, MessageTranslator.TransMsg(3184), TFieldKind.UnKind,
                TFieldType.Unknown, 0, 0, true, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(13779), null, "");

            //標準時間
            STime.SetFieldFromField(Teigi.Schedule.STime, MessageTranslator.TransMsg(3185), TFieldKind.UnKind,
                TFieldType.Unknown, 0, 0, true, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(13779), null, "");

            //金額
            STimeVol.SetField(MessageTranslator.TransMsg(3236), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0,
                TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpTime, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(1026), null, null);

            //賃率
            Rate.SetFieldFromField(Teigi.Sect.Rate, MessageTranslator.TransMsg(1182),
                TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(950), null, "");

            //通貨レート
            CRate.SetFieldFromField(Teigi.Curr.CRateS, MessageTranslator.TransMsg(5843), TFieldKind.UnKind,
                TFieldType.Unknown, 0, 0, true, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, "", null, "");

            //容器
            VCode.SetFieldFromField(Teigi.Tank.VCode, MessageTranslator.TransMsg(8760), TFieldKind.UnKind,
                TFieldType.Unknown, 0, 0, true, null, TRequired.NullOK, TNotNull.NullOK, "", "",
                TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(1019), null, "");

            //単価のTID
            TID.SetField("TID", TFieldKind.ID, TFieldType.Int, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "",
                "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(20551), null, null);

            //単価
            Price.SetFieldFromField(Teigi.Tank.Price, MessageTranslator.TransMsg(3176), TFieldKind.UnKind,
                TFieldType.Unknown, 0, 0, true, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(1019), null, "");

            //発注金額
            HachuuGaku.SetField(MessageTranslator.TransMsg(3237), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0,
                TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNGaku, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(1032), null, null);

            //消費税
            Tax.SetFieldFromField(Teigi.FieldMaster.FloatTax, MessageTranslator.TransMsg(3286),
                TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNGaku, 0, null, ImeMode.NoControl, "", null, null, "", null, "");

            //税込金額
            TaxGaku.SetField(MessageTranslator.TransMsg(17265), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false,
                0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNGaku, 0, null, ImeMode.Off, "", "", "", "", null, null);

            //通貨
            Curre.SetFieldFromField(Teigi.Curr.Curre, MessageTranslator.TransMsg(3328),
                TFieldKind.UnKind, TFieldType.Unknown, IdSource.CurreLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(1006), null, "");

            //保管場所
            Hokan.SetFieldFromField(Teigi.FieldMaster.Bumo, MessageTranslator.TransMsg(3238), TFieldKind.UnKind,
                TFieldType.Unknown, 0, 0, false, "", TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(9952), null, "");


            //保管場所名
            HokanName.SetField(MessageTranslator.TransMsg(3239), TFieldKind.UnKind, TFieldType.String, IdSource.CompLen,
                0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On, "", "", "", MessageTranslator.TransMsg(899), null, null);

            //治工具コード
            JCode.SetFieldFromField(Teigi.Item.JCode, MessageTranslator.TransMsg(20069),
                TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(13777), null, "");

            //部署間工程
            WCode.SetFieldFromField(Teigi.Kout.WCode, MessageTranslator.TransMsg(3065),
                TFieldKind.UnKind, TFieldType.Unknown, IdSource.WCodeLen, 0, false, "NONE", TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(13777), null, "");

            //工程名
            WName.SetFieldFromField(Teigi.FieldMaster.Name, MessageTranslator.TransMsg(31970),
                TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, "", TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, "", null, "");

            //次工程
            NextBumo.SetFieldFromField(Teigi.Item.NextBumo, MessageTranslator.TransMsg(13374),
                TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, AppGlobals.NotNextBumo, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(13898), null, "");

            //次工程名
            NextBumoName.SetField(MessageTranslator.TransMsg(13375), TFieldKind.UnKind, TFieldType.String, IdSource.CompLen,
                0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(899), null, null);

            //REV
            Rev.SetFieldFromField(Teigi.Parts.Rev, MessageTranslator.TransMsg(15174),
                TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "");

            //納入指示
            LinkSlip.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(33167),
                TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, LinkSlip.Name + " in (0,1)", "", TFieldTp.tpNon, 0,
                new List<ChoiceItem>()
                {
                       new ChoiceItem(0,"",""),
                       new ChoiceItem(1,MessageTranslator.TransMsg(7829),MessageTranslator.TransMsg(33168))
                }, ImeMode.NoControl, "", null, null, "", null, "");

            //日生産能力
            PCapa.SetFieldFromField(Teigi.Item.PCapa, MessageTranslator.TransMsg(3084),
                TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(1021), null, "");

            //検査
            Kensa.SetFieldFromField(Teigi.Item.Kensa, MessageTranslator.TransMsg(3115),
                TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "");

            //複数
            DoFukusuu.SetFieldFromField(Teigi.Head.DoFukusuu, MessageTranslator.TransMsg(13377),
                TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "");

            //製番
            DoSeiban.SetFieldFromField(Teigi.Head.DoSeiban,
                MessageTranslator.TransMsg(15695), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "");

            //履歴親
            DoRirekiOya.SetFieldFromField(Teigi.Head.DoRirekiOya, MessageTranslator.TransMsg(3118),
                TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "");

            //履歴子
            DoRirekiKo.SetFieldFromField(Teigi.Head.DoRirekiKo, MessageTranslator.TransMsg(3119),
                TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "");

            //品スキャン
            PickKu.SetFieldFromField(Teigi.Item.PickKu,
                MessageTranslator.TransMsg(13369), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "");

            //工程引落
            KoutHiki.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(31853),
                TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 1, TRequired.NullOK, TNotNull.NullOK,
                KoutHiki.Name + " in (0,1)", null, TFieldTp.tpNon, 0,
                new List<ChoiceItem>()
                {
                 new ChoiceItem(0,MessageTranslator.TransMsg(31854),MessageTranslator.TransMsg(31855)),
                 new ChoiceItem(1,MessageTranslator.TransMsg(31856),MessageTranslator.TransMsg(31857))
                },
                ImeMode.Off, "",
                null, null, MessageTranslator.TransMsg(31858), null, "");

            //割り込み
            Hand.SetFieldFromField(Teigi.Seib.Hand,
                MessageTranslator.TransMsg(17456), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0,
                TRequired.NullOK, TNotNull.NullOK, Hand.Name + " in (0,1,2)", "", TFieldTp.tpNon, 0,
                new List<ChoiceItem>()
                {
                 new ChoiceItem(0,MessageTranslator.TransMsg(31989),MessageTranslator.TransMsg(31990)),
                 new ChoiceItem(1,MessageTranslator.TransMsg(17456),MessageTranslator.TransMsg(31991)),
                 new ChoiceItem(2,MessageTranslator.TransMsg(20100),MessageTranslator.TransMsg(20100))
                },
                ImeMode.NoControl, "", null, null, "", null, "");

            //備考
            Note.SetFieldFromField(Teigi.FieldMaster.Note, MessageTranslator.TransMsg(3209),
                TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, "", null,"");

            //システム備考
            SysNote.SetFieldFromField(Teigi.FieldMaster.Note, MessageTranslator.TransMsg(45037),
                TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, "", null, "");

            //着手日
            PDate.SetFieldFromField(Teigi.FieldMaster.Date, MessageTranslator.TransMsg(3231),
                TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(1024), null, "");

            //予定完了日
            YDate.SetFieldFromField(Teigi.FieldMaster.Date, MessageTranslator.TransMsg(32026),
                TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, null, TRequired.NullOK,
                TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, "", null, "");

            //工程納期
            FstDDate.SetFieldFromField(Teigi.Denp.YDate, MessageTranslator.TransMsg(32082),
                TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "");

            //P処理済
            PSumi.SetFieldFromField(Teigi.FieldMaster.CharKubun, MessageTranslator.TransMsg(31993),
                TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0,
                new List<ChoiceItem>()
                {
                new ChoiceItem("",   "",MessageTranslator.TransMsg(31992)),
                new ChoiceItem("P",  "",MessageTranslator.TransMsg(31993)),
                new ChoiceItem("Z",  "",MessageTranslator.TransMsg(41561)),
                new ChoiceItem("N",  "",MessageTranslator.TransMsg(37165)),
                new ChoiceItem("B",  "",MessageTranslator.TransMsg(43564)),
                new ChoiceItem("I",  "",MessageTranslator.TransMsg(31998)),
                new ChoiceItem("W",  "",MessageTranslator.TransMsg(31938)),
                new ChoiceItem("H",  "",MessageTranslator.TransMsg(37163)),
                new ChoiceItem("D",  "",MessageTranslator.TransMsg(3770)),
                new ChoiceItem("Q",  "",MessageTranslator.TransMsg(43565))
                }, ImeMode.NoControl, "", null, null, "", null, "");

            //D処理日
            DDate.SetFieldFromField(Teigi.FieldMaster.Date, MessageTranslator.TransMsg(3241),
                TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, "", null, "");

            //部署
            Busho.SetFieldFromField(Teigi.Sect.Busho, MessageTranslator.TransMsg(3191), TFieldKind.UnKind,
                TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "");

            //担当者
            Hito.SetFieldFromField(Teigi.Sect.Hito, MessageTranslator.TransMsg(3194), TFieldKind.UnKind,
                TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "");

            //TEL
            Tel.SetFieldFromField(Teigi.Sect.Tel, MessageTranslator.TransMsg(3195), TFieldKind.UnKind,
                TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "");

            //FAX
            Fax.SetFieldFromField(Teigi.Sect.Fax, MessageTranslator.TransMsg(3196), TFieldKind.UnKind,
                TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "");

            //郵便番号
            Zip.SetFieldFromField(Teigi.Sect.Zip, MessageTranslator.TransMsg(3200), TFieldKind.UnKind,
                TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "");

            //住所1
            Adr1.SetFieldFromField(Teigi.Sect.Adr1, MessageTranslator.TransMsg(3201), TFieldKind.UnKind,
                TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "");

            //住所2
            Adr2.SetFieldFromField(Teigi.Sect.Adr2, MessageTranslator.TransMsg(3202), TFieldKind.UnKind,
                TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "");

            //E-Mail        
            Mail.SetFieldFromField(Teigi.Sect.Mail, "EMail", TFieldKind.UnKind,
                TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "");

            //承認コード
            ApproveKey.SetField(MessageTranslator.TransMsg(22478), TFieldKind.StrApproveKey, TFieldType.String, 5, 0, false, null,
                TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "",
                "", MessageTranslator.TransMsg(22478), null, null);

            //承認者
            Approver.SetField(MessageTranslator.TransMsg(21994), TFieldKind.StrName,
                TFieldType.String, IdSource.InputUserLen, 0, false, null,
                TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "",
                "", MessageTranslator.TransMsg(21994), null, null);

            //承認日時
            ApproveDate.SetField(MessageTranslator.TransMsg(22569), TFieldKind.FloatTimeStamp, TFieldType.String,
                IdSource.NumKeta, 0, false, 0,//NullNGにすると一覧で項目が編集可になったりするので0とする
                TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "",
                "", MessageTranslator.TransMsg(22569), null, null);

            //SlipID
            SlipID.SetField(MessageTranslator.TransMsg(44556), TFieldKind.Str, TFieldType.String, 2000,
                 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off,
                 "", "", null, null, "", null);

            //入力日
            InputDate.SetField(MessageTranslator.TransMsg(3026), TFieldKind.UnKind,
                TFieldType.Decimal, IdSource.NumKeta, 0, false, 0,
                TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpTeis, 0, null, ImeMode.Off, "", "",
                "", MessageTranslator.TransMsg(13748), null, null);

            //入力者
            InputUser.SetField(MessageTranslator.TransMsg(13749), TFieldKind.UnKind, TFieldType.String,
                IdSource.InputUserLen, 0, true, "",
                TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon,
                10, null, ImeMode.NoControl, "", "all", "", "", null, null);



        }
        /// <summary>
        /// Adds nothing to the base initialisation, because the fields are configured in
        /// setFieldAll.
        /// </summary>
        public override void Init()
        {
            base.Init();
        }

        #endregion

        #region コンストラクタ
        /// <summary>
        /// The SqlBuilder goes to the base class. The three properties set here identify the view
        /// to the rest of the framework.
        /// </summary>
        public SlipDetailView(SqlBuilder dbLib) : base(dbLib)
        {
            // VDENP is the name this view is known by. The rows themselves come from
            // AppStartup.SlipTbl through ViewSelect.
            TableName = "VDENP";
            TableCaption = MessageTranslator.TransMsg(32035);
            // Marks the source as a view over transaction data rather than a plain table.
            TableKind = TTableKind.ViewTransaction;
        }
        #endregion


        /// <summary>
        /// Returns the full query text as two SELECT branches joined by union all. Both branches
        /// share the same FROM clause and the same SLIPID expressions. The first branch lists slips
        /// that are still open. The second lists slips with a nonzero KBAN whose KBAN 0 sibling is
        /// open, and gives them a fixed DesName.
        /// </summary>
        public override string ViewSelect
        {
            get
            {
                //SlipID用
                string slipStr = "cast(sl.PEDA as nvarchar(10))";
                // The PEDA and KBAN numbers are cast to text so they can be joined with PORDER and
                // "-" into SLIPID.
                string dbanStr = "cast(sl.KBAN as nvarchar(10))";
                // Oracle has no nvarchar type and uses nvarchar2 instead, so the cast target
                // changes for the Oracle database type.
                if (SQL.Info.DBType == TDBType.OracleType)
                {
                    slipStr = "cast(sl.PEDA as nvarchar2(10))";
                    dbanStr = "cast(sl.KBAN as nvarchar2(10))";
                }

                // First branch. Most columns are read from the slip row sl. The names come from
                // the joined department rows, and the amounts are computed inline, each cast with
                // a DecimalTypeSuffix chosen for its kind: Vol, Time, Rate, CurrRate, Tanka or
                // Gaku.
                string sel =
         //0バン分
         "Select sl." + Bumo.Name + " ," + SQL.Case("", new WhenThenPair(SQL.IsNull("sb.BNAME", false), SQL.QuoteValue("")), "sb.BNAME") + " as " + BumoName.Name +
         "\r\n" + ", sl." + Vendor.Name + " ," + SQL.Case("", new WhenThenPair(SQL.IsNull("sv.BNAME", false), SQL.QuoteValue("")), "sv.BNAME") + " as " + VendorName.Name +
         "\r\n," + SQL.Case("", new WhenThenPair("sl.DOFUKUSUU=5 and sl.KBAN=0", "sb.DESNAME"), "sv.DESNAME") + " as " + DesName.Name +
         "\r\n," + SQL.Case("sl.DOFUKUSUU ", new WhenThenPair("5", "sb.DESNAMEGENP"), "sv.DESNAMEGENP") + " as " + DesNameGenp.Name +
         "\r\n,sl." + Code.Name + "  ,hd." + Name.Name +
         "\r\n,sl." + POrder.Name + ",sl." + PEda.Name + ",sl." + KBan.Name +
         "\r\n,cast(sl." + KVol.Name + Database.DecimalTypeSuffix(IdSource.PeriodVol) + "as " + KVol.Name +
         ",cast((case when sl.PSUMI=" + Database.QuoteValue("P") + " and " + Database.IsNull("sl.DDATE", false) + " then 0 else sl.WVOL end)" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + "as " + WVol.Name +
         ",cast(sl.TJITU" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + "as TJITU,cast((sl." + KVol.Name + " - sl.TJITU)" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + "as " + KVolZan.Name +
         "\r\n,sl." + NDate.Name + "\r\n,sl." + ODate.Name + "\r\n,sl." + Ema.Name + "\r\n,sl." + Opt.Name + "\r\n,sl." + Seiban.Name + ",sl." + BEda.Name + "\r\n,cast(sl." + HVol.Name + Database.DecimalTypeSuffix(IdSource.PeriodVol) + "as " + HVol.Name +
         "\r\n," + SQL.Case("i.KANZANV", new WhenThenPair("0", "hd.TANI1"), "i.TANI2") + " as " + Tani.Name +
         "\r\n,cast(sl." + DTime.Name + Database.DecimalTypeSuffix(IdSource.PeriodTime) + "as " + DTime.Name + " ,cast(sl." + STime.Name + Database.DecimalTypeSuffix(IdSource.PeriodTime) + "as " + STime.Name + ",cast((sl." + STime.Name + " * sl." + KVol.Name + ")" + Database.DecimalTypeSuffix(IdSource.PeriodTime) + "as " + STimeVol.Name + ",cast(sl." + Rate.Name + Database.DecimalTypeSuffix(IdSource.PeriodRate) + "as " + Rate.Name +
         "\r\n,cast(sl." + CRate.Name + Database.DecimalTypeSuffix(IdSource.PeriodCurrRate) + "as " + CRate.Name +
         "\r\n,sl." + VCode.Name + "\r\n,sl." + TID.Name + "\r\n,cast(sl." + Price.Name + Database.DecimalTypeSuffix(IdSource.PeriodTanka) + "as " + Price.Name + ",cast((sl." + KVol.Name + " * sl." + Price.Name + ")" + Database.DecimalTypeSuffix(IdSource.PeriodGaku) + "as " + HachuuGaku.Name + ",cast(sl." + Tax.Name + Database.DecimalTypeSuffix(IdSource.PeriodGaku) + "as " + Tax.Name + ",cast((sl." + KVol.Name + " * sl." + Price.Name + ") + sl." + Tax.Name + Database.DecimalTypeSuffix(IdSource.PeriodGaku) + " as " + TaxGaku.Name +
         "," + SQL.Case("", new WhenThenPair(SQL.IsNull("sv.CURRE", false), SQL.QuoteValue("")), "sv.CURRE") + " as " + Curre.Name +
         "\r\n,sl." + Hokan.Name + "," + SQL.Case("", new WhenThenPair(SQL.IsNull("sn.BNAME", false), SQL.QuoteValue("")), "sn.BNAME") + "  as " + HokanName.Name +
         "\r\n,sl." + JCode.Name + ",sl." + WCode.Name + ",w." + WName.Name +
         "\r\n,sl." + NextBumo.Name + "," + SQL.Case("", new WhenThenPair(SQL.IsNull("sx.BNAME", false), SQL.QuoteValue("")), "sx.BNAME") + " as " + NextBumoName.Name +
         "\r\n,sl.REV,sl." + LinkSlip.Name + ",cast(i.PCAPA" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + "as PCAPA,i.KENSA\r\n," +
         "sl.DOFUKUSUU,sl.DOSEIBAN,sl.DORIREKIOYA,sl.DORIREKIKO,sl.PICKKU,sl.KOUTHIKI" +
         "\r\n,sl." + Hand.Name +
         "\r\n,sl." + Note.Name + 
         "\r\n,sl." + SysNote.Name +
         "\r\n,sl." + PDate.Name +
         "\r\n,sl." + YDate.Name + "\r\n,sl.FSTDDATE" +
         "\r\n,sl." + PSumi.Name + "\r\n,sl." + DDate.Name +
         "\r\n,sv." + Busho.Name + ",sv." + Hito.Name + ",sv." + Tel.Name + ",sv." + Fax.Name + ",sv." + Zip.Name + ",sv." + Adr1.Name + ",sv." + Adr2.Name + ",sv." + Mail.Name +
         "\r\n,sl.APPROVEKEY,sl.APPROVER,sl.APPROVEDATE" +
         "\r\n,(" + SQL.Joint(new List<string>() { "sl.PORDER", Database.QuoteValue("-"), slipStr, Database.QuoteValue("-"), dbanStr }) + ") as SLIPID" +
         "\r\n,sl.INPUTDATE,sl.INPUTUSER";

                // Every join is a left join, so a slip row is never dropped for a missing header,
                // item, department or work row; those columns come back null instead. The
                // department table is joined four times under the aliases sb, sv, sn and sx, for
                // BUMO, VENDOR, HOKAN and NEXTBUMO. Both SELECT lists depend on these alias names.
                string from =
                 "from " + AppStartup.SlipTbl + " sl" +
                 "\r\nleft join " + AppStartup.HeadTbl + " hd on sl.CODE=hd.CODE" +
                 "\r\nleft join " + AppStartup.ItemTbl + " i on sl.CODE=i.CODE and sl.BUMO=i.BUMO" +
                 "\r\nleft join " + AppStartup.SectTbl + " sb on sl.BUMO=sb.BUMO" +
                 "\r\nleft join " + AppStartup.SectTbl + " sv on sl.VENDOR=sv.BUMO" +
                 "\r\nleft join " + AppStartup.SectTbl + " sn on sl.HOKAN=sn.BUMO" +
                 "\r\nleft join " + AppStartup.SectTbl + " sx on sl.NEXTBUMO=sx.BUMO" +
                 "\r\nleft join " + AppStartup.WorkTbl + " w on sl.WCODE=w.WCODE";

                // A slip is listed when any of three tests holds. The first is that quantity still
                // exceeds actual (KVOL>TJITU). The second is that PSUMI is 'D'. The third is that
                // WVOL is positive and differs from KVOL. For example, KVOL 50, TJITU 50 and WVOL
                // 20 passes through the third test.
                string where =
                 "where " +
                 "((sl.KVOL>sl.TJITU) or (sl.PSUMI=" + Database.QuoteValue("D") + ") or" +
                 " (sl.WVOL<>sl.KVOL and sl.WVOL>0))";

                //混合手配Vの場合
                string sel1 =
         //0バン・5バン分
         "Select sl." + Bumo.Name + " ," + SQL.Case("", new WhenThenPair(SQL.IsNull("sb.BNAME", false), SQL.QuoteValue("")), "sb.BNAME") + " as " + BumoName.Name +
         "\r\n" + ", sl." + Vendor.Name + " ," + SQL.Case("", new WhenThenPair(SQL.IsNull("sv.BNAME", false), SQL.QuoteValue("")), "sv.BNAME") + " as " + VendorName.Name +
         //ここが違う
         "\r\n, " + Database.MojiIns_Cast("KOUTEI") + " as " + DesName.Name +
          //ここまで
         "\r\n," + SQL.Case("sl.DOFUKUSUU ", new WhenThenPair("5", "sb.DESNAMEGENP"), "sv.DESNAMEGENP") + " as " + DesNameGenp.Name +
         "\r\n,sl." + Code.Name + "  ,hd." + Name.Name +
         "\r\n,sl." + POrder.Name + ",sl." + PEda.Name + ",sl." + KBan.Name +
         "\r\n,cast(sl." + KVol.Name + Database.DecimalTypeSuffix(IdSource.PeriodVol) + "as " + KVol.Name +
         ",cast((case when sl.PSUMI=" + Database.QuoteValue("P") + " and " + Database.IsNull("sl.DDATE", false) + " then 0 else sl.WVOL end)" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + "as " + WVol.Name +
         ",cast(sl.TJITU" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + "as TJITU,cast((sl." + KVol.Name + " - sl.TJITU)" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + "as " + KVolZan.Name +
         "\r\n,sl." + NDate.Name + "\r\n,sl." + ODate.Name + "\r\n,sl." + Ema.Name + "\r\n,sl." + Opt.Name + "\r\n,sl." + Seiban.Name + ",sl." + BEda.Name + "\r\n,cast(sl." + HVol.Name + Database.DecimalTypeSuffix(IdSource.PeriodVol) + "as " + HVol.Name +
         "\r\n," + SQL.Case("i.KANZANV", new WhenThenPair("0", "hd.TANI1"), "i.TANI2") + " as " + Tani.Name +
         "\r\n,cast(sl." + DTime.Name + Database.DecimalTypeSuffix(IdSource.PeriodTime) + "as " + DTime.Name + " ,cast(sl." + STime.Name + Database.DecimalTypeSuffix(IdSource.PeriodTime) + "as " + STime.Name + ",cast((sl." + STime.Name + " * sl." + KVol.Name + ")" + Database.DecimalTypeSuffix(IdSource.PeriodTime) + "as " + STimeVol.Name + ",cast(sl." + Rate.Name + Database.DecimalTypeSuffix(IdSource.PeriodRate) + "as " + Rate.Name +
         "\r\n,cast(sl." + CRate.Name + Database.DecimalTypeSuffix(IdSource.PeriodCurrRate) + "as " + CRate.Name +
         "\r\n,sl." + VCode.Name + "\r\n,sl." + TID.Name + "\r\n,cast(sl." + Price.Name + Database.DecimalTypeSuffix(IdSource.PeriodTanka) + "as " + Price.Name + ",cast((sl." + KVol.Name + " * sl." + Price.Name + ")" + Database.DecimalTypeSuffix(IdSource.PeriodGaku) + "as " + HachuuGaku.Name + ",cast(sl." + Tax.Name + Database.DecimalTypeSuffix(IdSource.PeriodGaku) + "as " + Tax.Name + ",cast((sl." + KVol.Name + " * sl." + Price.Name + ") + sl." + Tax.Name + Database.DecimalTypeSuffix(IdSource.PeriodGaku) + " as " + TaxGaku.Name +
         "," + SQL.Case("", new WhenThenPair(SQL.IsNull("sv.CURRE", false), SQL.QuoteValue("")), "sv.CURRE") + " as " + Curre.Name +
         "\r\n,sl." + Hokan.Name + "," + SQL.Case("", new WhenThenPair(SQL.IsNull("sn.BNAME", false), SQL.QuoteValue("")), "sn.BNAME") + "  as " + HokanName.Name +
         "\r\n,sl." + JCode.Name + ",sl." + WCode.Name + ",w." + WName.Name +
         "\r\n,sl." + NextBumo.Name + "," + SQL.Case("", new WhenThenPair(SQL.IsNull("sx.BNAME", false), SQL.QuoteValue("")), "sx.BNAME") + " as " + NextBumoName.Name +
         "\r\n,sl.REV,sl." + LinkSlip.Name + ",cast(i.PCAPA" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + "as PCAPA,i.KENSA\r\n," +
         "sl.DOFUKUSUU,sl.DOSEIBAN,sl.DORIREKIOYA,sl.DORIREKIKO,sl.PICKKU,sl.KOUTHIKI" +
         "\r\n,sl." + Hand.Name +
         "\r\n,sl." + Note.Name + 
         "\r\n,sl." + SysNote.Name +
         "\r\n,sl." + PDate.Name +
         "\r\n,sl." + YDate.Name + "\r\n,sl.FSTDDATE" +
         "\r\n,sl." + PSumi.Name + "\r\n,sl." + DDate.Name +
         "\r\n,sv." + Busho.Name + ",sv." + Hito.Name + ",sv." + Tel.Name + ",sv." + Fax.Name + ",sv." + Zip.Name + ",sv." + Adr1.Name + ",sv." + Adr2.Name + ",sv." + Mail.Name +
         "\r\n,sl.APPROVEKEY,sl.APPROVER,sl.APPROVEDATE" +
         "\r\n,(" + SQL.Joint(new List<string>() { "sl.PORDER", Database.QuoteValue("-"), slipStr, Database.QuoteValue("-"), dbanStr }) + ") as SLIPID" +
         "\r\n,sl.INPUTDATE,sl.INPUTUSER";

                // Takes only rows with KBAN other than 0. A row qualifies when a slip with the
                // same CODE, PORDER and PEDA and KBAN 0 meets the same three open tests as the
                // first branch. For example, order A100-2 with KBAN 3 is listed when A100-2 with
                // KBAN 0 still has KVOL>TJITU, whatever KBAN 3's own quantities are.
                string where1 =
                 "where " +
                 "((sl.KBAN<>0) and exists (select * from " + AppStartup.SlipTbl + " slp where((sl.CODE=slp.CODE " +
                 "and sl.PORDER=slp.PORDER and sl.PEDA=slp.PEDA and slp.KBAN=0) and" +
                 " ((slp.KVOL>slp.TJITU) or (slp.PSUMI=" + Database.QuoteValue("D") + ") or" +
                 " (slp.WVOL<>slp.KVOL and slp.WVOL>0)))))";


                // union all requires both SELECT lists to have the same number and order of
                // columns. Any column added to sel must therefore be added to sel1 in the same
                // position.
                return sel + "\r\n" + from + "\r\n" + where + "\r\nunion all \r\n" + sel1 + "\r\n" + from + "\r\n" + where1;
            }
        }

    }
}
