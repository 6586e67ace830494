/*
 * Defines a view registered as table VHTMP, of kind TTableKind.ViewTransaction, whose rows come
 * from an SQL query rather than from a stored table of the same shape. setFieldAll configures one
 * FieldDef per result column, most of them from Teigi definitions, and ViewSelect builds the query
 * that fills them. The query starts from AppStartup.HikiTbl (alias hk), left-joins
 * AppStartup.SlipTbl, AppStartup.HeadTbl twice, AppStartup.SectTbl four times and
 * AppStartup.SActTbl, then filters on the sl quantities. ViewSelect reads the Name of many of
 * these FieldDefs to alias its columns, so those fields must carry their names by the time the SQL
 * is requested.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Windows.Forms;
using FieldKey = System.String;

namespace AlneNix
{
    #region PurchaseOrderView
    /// <summary>
    /// 受入ビューユーザー情報
    /// </summary>
    public class PurchaseOrderView : SelectView
    {
        #region 初期化

        /// <summary>
        /// フィールド定義
        /// </summary>
        public override void setFieldAll()
        {
            // The base setup runs before any field below is configured. Each call then sets the
            // field's display text through MessageTranslator.TransMsg, its default value, its
            // required and not-null rules, its TFieldTp category and, for a few fields, a choice
            // list or a check expression. SetFieldFromField calls take a Teigi definition and pass
            // TFieldType.Unknown with length 0. The SetField calls used for the name columns and
            // Zan instead state the type and length explicitly.
            base.setFieldAll();
            // Hid is the only field here whose display text is the literal "HID" rather than a
            // translated message. It defaults to 0 and is NullNG for both required and not-null.
            // TransMsg(20551) is passed in the message position near the end of the argument list.
            Hid.SetFieldFromField(Teigi.FieldMaster.ID, "HID", TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(20551), null,"");
            // POrder and PEda are the two fields marked TFieldTp.tpKeyField. POrder allows null
            // while PEda does not. In ViewSelect both are read from hk, and together with hk.WCODE
            // they form the three-column match against sl.
            POrder.SetFieldFromField(Teigi.Denp.POrder, MessageTranslator.TransMsg(3297), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpKeyField, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(32003), null, "");
            PEda.SetFieldFromField(Teigi.Denp.PEda, MessageTranslator.TransMsg(3311), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(32004), null, "");
            // Code is NullNG. In the query hk.CODE is joined to hd.CODE, and that join is the only
            // source of the Name column. When no hd row matches, NAME comes back null.
            Code.SetFieldFromField(Teigi.FieldMaster.ItemCode, MessageTranslator.TransMsg(1739), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, "", null, "");
            // The name fields (Name, OyaName, BumoName, HokanName, NextBumoName) all use SetField
            // with TFieldType.String and ImeMode.On. Each has required NullNG and not-null NullOK.
            // Item names are sized by IdSource.NameLen and the sect-based names by
            // IdSource.CompLen.
            Name.SetField(MessageTranslator.TransMsg(1740), TFieldKind.StrName, TFieldType.String, IdSource.NameLen, 0, false, null, TRequired.NullNG, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On);
            // OyaCode is a nullable tpChkCode field. OyaName is filled through a second HeadTbl
            // alias, ohd, joined on this column. Unlike the sect names, OYANAME is not wrapped in
            // a CASE, so a null or unmatched OyaCode yields a null name.
            OyaCode.SetFieldFromField(Teigi.Denp.Code, MessageTranslator.TransMsg(3390), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0, null, ImeMode.NoControl, null, null, null, "", null, "");
            OyaName.SetField(MessageTranslator.TransMsg(39328), TFieldKind.StrName, TFieldType.String, IdSource.NameLen, 0, false, null, TRequired.NullNG, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On);
            // The department defaults to IdSource.DefaultBumo and must not be null.
            Bumo.SetFieldFromField(Teigi.FieldMaster.Bumo, MessageTranslator.TransMsg(3298), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, IdSource.DefaultBumo, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, "", null, "");
            // BumoName, HokanName and NextBumoName are each produced by a CASE in ViewSelect. That
            // CASE turns a null sb, sh or sn BNAME into a quoted empty string. A missing sect row
            // therefore shows as empty text rather than null.
            BumoName.SetField(MessageTranslator.TransMsg(3066), TFieldKind.StrName, TFieldType.String, IdSource.CompLen, 0, false, null, TRequired.NullNG, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On);
            // Hokan takes its definition from Teigi.Item.Hokan even though the value is read from
            // hk.HOKAN. It is nullable and uses tpChkCode, like OyaCode and NextBumo.
            Hokan.SetFieldFromField(Teigi.Item.Hokan, MessageTranslator.TransMsg(3009), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0, null, ImeMode.NoControl, "", null, null, "", null, "");
            HokanName.SetField(MessageTranslator.TransMsg(3313), TFieldKind.StrName, TFieldType.String, IdSource.CompLen, 0, false, null, TRequired.NullNG, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On);
            // NextBumo defaults to AppGlobals.NotNextBumo instead of null, but both required and
            // not-null are still NullOK. Its name comes from the sn alias of AppStartup.SectTbl,
            // joined on this column.
            NextBumo.SetFieldFromField(Teigi.Denp.NextBumo, MessageTranslator.TransMsg(13374), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, AppGlobals.NotNextBumo, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(13898), null, "");
            NextBumoName.SetField(MessageTranslator.TransMsg(13375), TFieldKind.StrName, TFieldType.String, IdSource.CompLen, 0, false, null, TRequired.NullNG, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On);
            Opt.SetFieldFromField(Teigi.Denp.Opt, MessageTranslator.TransMsg(3234), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, "", null, "");
            // KVol and KVol0 share the Teigi.Denp.KVol definition and differ only in display text.
            // Both default to 0 and use TFieldTp.tpZaik. They are filled from the separate columns
            // hk.KVOL and hk.KVOL0.
            KVol.SetFieldFromField(Teigi.Denp.KVol, MessageTranslator.TransMsg(3227), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZaik, 0, null, ImeMode.NoControl, "", null, null, "", null, "");
            KVol0.SetFieldFromField(Teigi.Denp.KVol, MessageTranslator.TransMsg(44421), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZaik, 0, null, ImeMode.NoControl, "", null, null, "", null, "");
            // Tani1 is Misettei for both rules, as are DesName and most of the sa-based fields
            // below. Its value comes from hd.TANI1, so it is null whenever the hd join finds no
            // row.
            Tani1.SetFieldFromField(Teigi.Head.Tani1, MessageTranslator.TransMsg(3128), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
            // PickVol takes its definition from Teigi.PAct.Jitu0, while its data is hk.PICKVOL
            // cast with the IdSource.PeriodVol suffix.
            PickVol.SetFieldFromField(Teigi.PAct.Jitu0, MessageTranslator.TransMsg(24519), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZaik, 0, null, ImeMode.NoControl, "", null, null, "", null, "");
            // PDate and NDate are selected as hk plus the field's Name, not a fixed column text.
            // Their column in the query is therefore whatever Name these definitions carry. PDate
            // is NullNG; NDate is nullable.
            PDate.SetFieldFromField(Teigi.Denp.PDate, MessageTranslator.TransMsg(16861), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(16902), null, "");
            NDate.SetFieldFromField(Teigi.Denp.NDate, MessageTranslator.TransMsg(34635), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, "", null, "");
            Seiban.SetFieldFromField(Teigi.Denp.Seiban, MessageTranslator.TransMsg(2277), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, "", null, "");
            BEda.SetFieldFromField(Teigi.Denp.BEda, MessageTranslator.TransMsg(12880), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, "", null, "");
            // TJitu is defined from FieldMaster.FloatVol and filled from hk.TJITU. The row filter
            // in ViewSelect compares sl.TJITU, a different column, so this field's value plays no
            // part in which rows appear.
            TJitu.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(3248), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZaik, 0, null, ImeMode.NoControl, "", null, null, "", null, "");
            // WCode is limited to IdSource.WCodeLen characters and defaults to "NONE". Input may
            // be left empty, but the stored value must not be null.
            WCode.SetFieldFromField(Teigi.Denp.WCode, MessageTranslator.TransMsg(34636), TFieldKind.UnKind, TFieldType.Unknown, IdSource.WCodeLen, 0, true, "NONE", TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,null,null, null, null, null, "");
            // Hand.Name is read while the argument list is evaluated, before this call runs, and
            // is concatenated into the check expression " in (0,1,2)". The choice list offers the
            // values 0 and 1, each with two translated texts. The default is 0.
            Hand.SetFieldFromField(Teigi.Denp.Hand, MessageTranslator.TransMsg(17456), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, Hand.Name + " in (0,1,2)", "", TFieldTp.tpNon, 0, new List<ChoiceItem>() { new ChoiceItem(0, MessageTranslator.TransMsg(4937), MessageTranslator.TransMsg(32005)), new ChoiceItem(1, MessageTranslator.TransMsg(4938), MessageTranslator.TransMsg(32006)) }, ImeMode.NoControl, null, null, null, null, null, "");
            // iPOrder, IEda and IBun take their definitions from Teigi.SAct columns. In the query
            // they are the hk side of the sa join, which matches sa.PORDER, sa.PEDA and sa.BUN and
            // also requires sa.KBAN = 0. IEda and IBun default to 0 and are NullNG; iPOrder is
            // nullable.
            iPOrder.SetFieldFromField(Teigi.SAct.POrder, MessageTranslator.TransMsg(33702), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(14051), null, "");
            IEda.SetFieldFromField(Teigi.SAct.PEda, MessageTranslator.TransMsg(33703), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, "", null, "");
            IBun.SetFieldFromField(Teigi.SAct.Bun, MessageTranslator.TransMsg(33704), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, "", null, "");
            // fromPS offers three string choices, "S", "P" and "D", each with two translated
            // texts. It is defined from FieldMaster.StrKubun and read from hk.FROMPS.
            fromPS.SetFieldFromField(Teigi.FieldMaster.StrKubun, MessageTranslator.TransMsg(3024), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, new List<ChoiceItem>() { new ChoiceItem("S", MessageTranslator.TransMsg(751), MessageTranslator.TransMsg(32007)), new ChoiceItem("P", MessageTranslator.TransMsg(13062), MessageTranslator.TransMsg(32008)), new ChoiceItem("D", MessageTranslator.TransMsg(32009), MessageTranslator.TransMsg(32010)) }, ImeMode.NoControl, "", null, null, "", null, "");
            YDate.SetFieldFromField(Teigi.Denp.YDate, MessageTranslator.TransMsg(32026), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "");
            Note.SetFieldFromField(Teigi.FieldMaster.Note, MessageTranslator.TransMsg(3209), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, "", null, "");
            // PSumi offers seven single-letter choices, "P", "M", "T", "N", "B", "I" and "Z". Each
            // choice has an empty third text, unlike the Hand and fromPS choices.
            PSumi.SetFieldFromField(Teigi.Denp.PSumi, MessageTranslator.TransMsg(31993), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, new List<ChoiceItem>() { new ChoiceItem("P", MessageTranslator.TransMsg(31993),""), new ChoiceItem("M", MessageTranslator.TransMsg(31994),""), new ChoiceItem("T", MessageTranslator.TransMsg(31995),""), new ChoiceItem("N", MessageTranslator.TransMsg(31996),""), new ChoiceItem("B", MessageTranslator.TransMsg(31997),""), new ChoiceItem("I", MessageTranslator.TransMsg(31998),""), new ChoiceItem("Z", MessageTranslator.TransMsg(41561),"") }, ImeMode.NoControl, "", null, null, "", null, "");
            // DoFukusuu, DoSeiban, SeibHku and DoRirekiKo take Teigi.Head definitions but are read
            // from hk columns, not from the hd join. HikiKu and PickKu likewise use Teigi.Item
            // definitions with hk data.
            DoFukusuu.SetFieldFromField(Teigi.Head.DoFukusuu, MessageTranslator.TransMsg(13377), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "");
            DoSeiban.SetFieldFromField(Teigi.Head.DoSeiban, MessageTranslator.TransMsg(15695), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "");
            SeibHku.SetFieldFromField(Teigi.Head.SeibHku, MessageTranslator.TransMsg(15159), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "");
            DoRirekiKo.SetFieldFromField(Teigi.Head.DoRirekiKo, MessageTranslator.TransMsg(3119), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "");
            HikiKu.SetFieldFromField(Teigi.Item.HikiKu, MessageTranslator.TransMsg(3088), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "");
            PickKu.SetFieldFromField(Teigi.Item.PickKu, MessageTranslator.TransMsg(13369), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "");
            // DesName is read from ss.DESNAME. ss is joined on sl.VENDOR, so it depends on two
            // joins in a chain: no sl match means no ss match, and DESNAME is null.
            DesName.SetFieldFromField(Teigi.Sect.DesName, MessageTranslator.TransMsg(13059), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
            // The check expression keeps KEda between 0 and 9999 inclusive. For example, 10000 or
            // -1 fail it. The field is NullNG and is read from hk.KEDA.
            KEda.SetFieldFromField(Teigi.FieldMaster.PEda, MessageTranslator.TransMsg(44761), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "KEDA>=0 and "+KEda.Name+"<=9999", "", TFieldTp.tpNon, 0,null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(44760), null, "");
            //SActテーブルの項目
            A_POrder.SetFieldFromField(Teigi.SAct.POrder, MessageTranslator.TransMsg(33702), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
            ActPEda.SetFieldFromField(Teigi.SAct.PEda, MessageTranslator.TransMsg(33703), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
            ActKBan.SetFieldFromField(Teigi.SAct.KBan, MessageTranslator.TransMsg(34642), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
            ActBun.SetFieldFromField(Teigi.SAct.Bun, MessageTranslator.TransMsg(33704), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
            A_Code.SetFieldFromField(Teigi.SAct.Code, MessageTranslator.TransMsg(32040), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
            A_Bumo.SetFieldFromField(Teigi.SAct.Bumo, MessageTranslator.TransMsg(32041), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
            A_Vendor.SetFieldFromField(Teigi.SAct.Vendor, MessageTranslator.TransMsg(32042), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
            ActAKubu.SetFieldFromField(Teigi.SAct.AKubu, MessageTranslator.TransMsg(32043), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
            ActAKubu2.SetFieldFromField(Teigi.SAct.AKubu2, MessageTranslator.TransMsg(32044), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
            ActJitu.SetFieldFromField(Teigi.SAct.Jitu, MessageTranslator.TransMsg(32045), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
            ActJitu0.SetFieldFromField(Teigi.SAct.Jitu0, MessageTranslator.TransMsg(32046), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
            A_IDate.SetFieldFromField(Teigi.SAct.IDate, MessageTranslator.TransMsg(32047), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
            A_BDate.SetFieldFromField(Teigi.SAct.BDate, MessageTranslator.TransMsg(32048), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
            A_BTime.SetFieldFromField(Teigi.SAct.BTime, MessageTranslator.TransMsg(32049), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
            A_FDate.SetFieldFromField(Teigi.SAct.FDate, MessageTranslator.TransMsg(32050), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
            A_FTime.SetFieldFromField(Teigi.SAct.FTime, MessageTranslator.TransMsg(32051), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
            // ADTime, ATime and VMTime are cast with the IdSource.PeriodTime suffix in the query,
            // while RATE and CRATE use IdSource.PeriodRate and IdSource.PeriodCurrRate
            // respectively.
            A_ADTime.SetFieldFromField(Teigi.SAct.ADTime, MessageTranslator.TransMsg(32052), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
            A_ATime.SetFieldFromField(Teigi.SAct.ATime, MessageTranslator.TransMsg(32053), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
            A_VMTime.SetFieldFromField(Teigi.SAct.VMTime, MessageTranslator.TransMsg(32054), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
            A_Rate.SetFieldFromField(Teigi.SAct.Rate, MessageTranslator.TransMsg(32055), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
            A_CRate.SetFieldFromField(Teigi.SAct.CRate, MessageTranslator.TransMsg(32056), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
            A_LotName.SetFieldFromField(Teigi.SAct.LotName, MessageTranslator.TransMsg(32057), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
            A_Note.SetFieldFromField(Teigi.SAct.Note, MessageTranslator.TransMsg(32060), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
            A_Keiri.SetFieldFromField(Teigi.SAct.Keiri, MessageTranslator.TransMsg(33166), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
            A_WCode.SetFieldFromField(Teigi.SAct.WCode, MessageTranslator.TransMsg(32066), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
            ActRev.SetFieldFromField(Teigi.SAct.Rev, MessageTranslator.TransMsg(32067), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
            A_VCode.SetFieldFromField(Teigi.SAct.VCode, MessageTranslator.TransMsg(32068), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
            A_Hokan.SetFieldFromField(Teigi.SAct.Hokan, MessageTranslator.TransMsg(32069), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
            A_MinasiZaik.SetFieldFromField(Teigi.SAct.MinasiZaik, MessageTranslator.TransMsg(32070), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
            ActTUVol.SetFieldFromField(Teigi.SAct.TUVol, MessageTranslator.TransMsg(35026), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
            A_KariUVol.SetFieldFromField(Teigi.SAct.KariUVol, MessageTranslator.TransMsg(35027), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
            A_DoSeiban.SetFieldFromField(Teigi.SAct.DoSeiban, MessageTranslator.TransMsg(32074), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
            A_DoRirekiOya.SetFieldFromField(Teigi.SAct.DoRirekiOya, MessageTranslator.TransMsg(32075), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
            A_DoRirekiKo.SetFieldFromField(Teigi.SAct.DoRirekiKo, MessageTranslator.TransMsg(32076), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
            A_GDate.SetFieldFromField(Teigi.SAct.GDate, MessageTranslator.TransMsg(32077), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "", null, "");
            // Zan has no Teigi source and is set up with SetField as a TFieldType.Decimal of
            // IdSource.NumKeta digits. It defaults to 0, is NullNG and tpZaik, and uses
            // ImeMode.Off. Its value is computed in the query as JITU0 - KARIUVOL - TUVOL from sa.
            // For example, 100 - 20 - 30 gives 50. If any operand is null, including when there is
            // no sa row, SQL arithmetic makes ZAN null.
            Zan.SetField(MessageTranslator.TransMsg(39329), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpZaik, 0, null, ImeMode.Off);
            // SysNote reuses the FieldMaster.Note definition, as Note does, but has its own
            // display text and is read from hk.SYSNOTE.
            SysNote.SetFieldFromField(Teigi.FieldMaster.Note, MessageTranslator.TransMsg(45037), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, "", null, "");
        }

        /// <summary>
        /// クラス初期化
        /// </summary>
        public override void Init()
        {
            // Adds nothing beyond the base initialisation.
            base.Init();
        }
        #endregion
        #region フィールド定義
        // 以下、FieldDef定義情報
        // フィールドインスタンスの参照

        public FieldDef Hid = new FieldDef();

        /// <summary>
        /// Each view object gets its own FieldDef instances here, at construction. setFieldAll
        /// configures them afterwards, and ViewSelect reads their Name values when it builds the
        /// query.
        /// </summary>
        public FieldDef POrder = new FieldDef();
        public FieldDef PEda = new FieldDef();
        public FieldDef Code = new FieldDef();
        public FieldDef Name = new FieldDef();
        public FieldDef OyaCode = new FieldDef();
        public FieldDef OyaName = new FieldDef();
        public FieldDef Bumo = new FieldDef();
        public FieldDef BumoName = new FieldDef();
        public FieldDef Hokan = new FieldDef();
        public FieldDef HokanName = new FieldDef();
        public FieldDef NextBumo = new FieldDef();
        public FieldDef NextBumoName = new FieldDef();
        public FieldDef Opt = new FieldDef();
        public FieldDef KVol = new FieldDef();
        public FieldDef KVol0 = new FieldDef();
        public FieldDef Tani1 = new FieldDef();
        public FieldDef PickVol = new FieldDef();
        public FieldDef PDate = new FieldDef();
        public FieldDef NDate = new FieldDef();
        public FieldDef Seiban = new FieldDef();
        public FieldDef BEda = new FieldDef();
        public FieldDef TJitu = new FieldDef();
        public FieldDef WCode = new FieldDef();
        public FieldDef Hand = new FieldDef();
        /// <summary>
        /// These three fields are the hk-side keys for the sa join, together with the constant KBAN
        /// value 0. Changing how they are defined changes which sa row, if any, fills the A_ and
        /// Act fields.
        /// </summary>
        public FieldDef iPOrder = new FieldDef();
        public FieldDef IEda = new FieldDef();
        public FieldDef IBun = new FieldDef();
        public FieldDef fromPS = new FieldDef();
        public FieldDef YDate = new FieldDef();
        public FieldDef Note = new FieldDef();
        public FieldDef PSumi = new FieldDef();
        public FieldDef DoFukusuu = new FieldDef();
        public FieldDef DoSeiban = new FieldDef();
        public FieldDef SeibHku = new FieldDef();
        public FieldDef DoRirekiKo = new FieldDef();
        public FieldDef HikiKu = new FieldDef();
        public FieldDef PickKu = new FieldDef();
        public FieldDef DesName = new FieldDef();
        public FieldDef KEda = new FieldDef();
        /// <summary>
        /// These fields hold the values of the single sa row joined to each hk row. They are
        /// aliased in the SELECT with their own Name values.
        /// </summary>
        public FieldDef A_POrder = new FieldDef();
        public FieldDef ActPEda = new FieldDef();
        public FieldDef ActKBan = new FieldDef();
        public FieldDef ActBun = new FieldDef();
        public FieldDef A_Code = new FieldDef();
        public FieldDef A_Bumo = new FieldDef();
        public FieldDef A_Vendor = new FieldDef();
        public FieldDef ActAKubu = new FieldDef();
        public FieldDef ActAKubu2 = new FieldDef();
        public FieldDef ActJitu = new FieldDef();
        public FieldDef ActJitu0 = new FieldDef();
        public FieldDef A_IDate = new FieldDef();
        public FieldDef A_BDate = new FieldDef();
        public FieldDef A_BTime = new FieldDef();
        public FieldDef A_FDate = new FieldDef();
        public FieldDef A_FTime = new FieldDef();
        public FieldDef A_ADTime = new FieldDef();
        public FieldDef A_ATime = new FieldDef();
        public FieldDef A_VMTime = new FieldDef();
        public FieldDef A_Rate = new FieldDef();
        public FieldDef A_CRate = new FieldDef();
        public FieldDef A_LotName = new FieldDef();
        public FieldDef A_Note = new FieldDef();
        public FieldDef A_Keiri = new FieldDef();
        public FieldDef A_WCode = new FieldDef();
        public FieldDef ActRev = new FieldDef();
        public FieldDef A_VCode = new FieldDef();
        public FieldDef A_Hokan = new FieldDef();
        public FieldDef A_MinasiZaik = new FieldDef();
        public FieldDef ActTUVol = new FieldDef();
        public FieldDef A_KariUVol = new FieldDef();
        public FieldDef A_DoSeiban = new FieldDef();
        public FieldDef A_DoRirekiOya = new FieldDef();
        public FieldDef A_DoRirekiKo = new FieldDef();
        public FieldDef A_GDate = new FieldDef();
        /// <summary>
        /// Zan is the one field filled purely by a computed expression in ViewSelect rather than by
        /// a table column.
        /// </summary>
        public FieldDef Zan = new FieldDef();
        public FieldDef SysNote = new FieldDef();

        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dbLib">DBサーバ情報</param>
        public PurchaseOrderView(SqlBuilder dbLib)
            : base(dbLib)
        {
            // The view's identity: TableName "VHTMP", a translated caption, and
            // TTableKind.ViewTransaction. The row data itself comes from ViewSelect.
            TableName = "VHTMP";
            TableCaption = MessageTranslator.TransMsg(32078);
            TableKind = TTableKind.ViewTransaction;
        }
        #endregion
        /// <summary>
        /// 表示用SQL
        /// </summary>
        public override string ViewSelect
        {
            // The SQL is rebuilt on every read. The AppStartup table names and IdSource period
            // settings it uses are therefore taken as they are at that moment.
            get
            {
                // Each cast opens with "cast(" and relies on Database.DecimalTypeSuffix for the
                // rest, so the suffix must close the cast for the SQL to parse. A cast expression
                // has no column name of its own, which is why each one is aliased with the
                // matching FieldDef Name. The three sect names go through Database.SQL.Case so
                // that a null BNAME becomes a quoted empty string. YDATE and KBAN come from sl,
                // not hk.
                string SQLcols =
                    "Select hk.HID,hk.PORDER,hk.PEDA" +
                    "\r\n,hk.CODE" +
                    "\r\n,hd.NAME" +
                    "\r\n,hk.OYACODE" +
                    "\r\n,ohd.NAME as OYANAME" +
                    "\r\n,hk.BUMO," + Database.SQL.Case("", new WhenThenPair("sb.BNAME is null", Database.QuoteValue("")), "sb.BNAME") + " as BUMONAME" +
                    "\r\n,hk.HOKAN," + Database.SQL.Case("", new WhenThenPair("sh.BNAME is null", Database.QuoteValue("")), "sh.BNAME") + " as HOKANNAME" +
                    "\r\n,hk.NEXTBUMO," + Database.SQL.Case("", new WhenThenPair("sn.BNAME is null", Database.QuoteValue("")), "sn.BNAME") + " as NEXTBUMONAME" +
                    "\r\n,hk.OPT" +
                    "\r\n,cast(hk.KVOL" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + " as " + KVol.Name +
                    "\r\n,cast(hk.KVOL0" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + " as " + KVol0.Name +
                    "\r\n,hd.TANI1" +
                    "\r\n,cast(hk.PICKVOL" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + " as " + PickVol.Name +
                    "\r\n,hk." + PDate.Name +
                    "\r\n,hk." + NDate.Name +
                    "\r\n,hk.SEIBAN,hk.BEDA" +
                    "\r\n,cast(hk.TJITU" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + " as " + TJitu.Name +
                    "\r\n,hk.WCODE" +
                    "\r\n,hk.HAND" +
                    "\r\n,hk.IPORDER,hk.IEDA,hk.IBUN" +
                    "\r\n,hk.FROMPS" +
                    "\r\n,ss.DESNAME" +
                    "\r\n,hk.KEDA" +
                    "\r\n,sl.YDATE" +
                    "\r\n,sl.KBAN" +
                    "\r\n,hk.NOTE" +
                    "\r\n,hk.PSUMI" +
                    "\r\n,hk.DOFUKUSUU,hk.DOSEIBAN" +
                    "\r\n,hk.SEIBHKU,hk.DORIREKIKO" +
                    "\r\n,hk.HIKIKU" +
                    "\r\n,hk.PICKKU" +
                    "\r\n,sa.PORDER as " + A_POrder.Name +
                    "\r\n,sa.PEDA as " + ActPEda.Name +
                    "\r\n,sa.KBAN as " + ActKBan.Name +
                    "\r\n,sa.BUN as " + ActBun.Name +
                    "\r\n,sa.CODE as " + A_Code.Name +
                    "\r\n,sa.BUMO as " + A_Bumo.Name +
                    "\r\n,sa.VENDOR as " + A_Vendor.Name +
                    "\r\n,sa.AKUBU as " + ActAKubu.Name +
                    "\r\n,sa.AKUBU2 as " + ActAKubu2.Name +
                    "\r\n,cast(sa.JITU" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + " as " + ActJitu.Name +
                    "\r\n,cast(sa.JITU0" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + " as " + ActJitu0.Name +
                    "\r\n,sa.IDATE as " + A_IDate.Name +
                    "\r\n,sa.BDATE as " + A_BDate.Name +
                    "\r\n,sa.BTIME as " + A_BTime.Name +
                    "\r\n,sa.FDATE as " + A_FDate.Name +
                    "\r\n,sa.FTIME as " + A_FTime.Name +
                    "\r\n,cast(sa.ADTIME" + Database.DecimalTypeSuffix(IdSource.PeriodTime) + " as " + A_ADTime.Name +
                    "\r\n,cast(sa.ATIME" + Database.DecimalTypeSuffix(IdSource.PeriodTime) + " as " + A_ATime.Name +
                    "\r\n,cast(sa.VMTIME" + Database.DecimalTypeSuffix(IdSource.PeriodTime) + " as " + A_VMTime.Name +
                    "\r\n,cast(sa.RATE" + Database.DecimalTypeSuffix(IdSource.PeriodRate) + " as " + A_Rate.Name +
                    "\r\n,cast(sa.CRATE" + Database.DecimalTypeSuffix(IdSource.PeriodCurrRate) + " as " + A_CRate.Name +
                    "\r\n,sa.LOTNAME as " + A_LotName.Name +
                    "\r\n,sa.NOTE as " + A_Note.Name +
                    "\r\n,sa.KEIRI as " + A_Keiri.Name +
                    "\r\n,sa.WCODE as " + A_WCode.Name +
                    "\r\n,sa.REV as " + ActRev.Name +
                    "\r\n,sa.VCODE as " + A_VCode.Name +
                    "\r\n,sa.HOKAN as " + A_Hokan.Name +
                    "\r\n,cast(sa.MINASIZAIK" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + " as " + A_MinasiZaik.Name +
                    "\r\n,cast(sa.TUVOL" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + " as " + ActTUVol.Name +
                    "\r\n,cast(sa.KARIUVOL" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + " as " + A_KariUVol.Name +
                    "\r\n,sa.DOSEIBAN as " + A_DoSeiban.Name +
                    "\r\n,sa.DORIREKIOYA as " + A_DoRirekiOya.Name +
                    "\r\n,sa.DORIREKIKO as " + A_DoRirekiKo.Name +
                    "\r\n,sa.GDATE as " + A_GDate.Name +
                    "\r\n,cast(sa.JITU0 - sa.KARIUVOL - sa.TUVOL" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + "as ZAN" +
                    "\r\n,hk.SYSNOTE"
                    ;

                // All joins are left joins, so each hk row is kept even when a joined table has no
                // match; the joined columns are then null. sl matches on three columns at once:
                // PORDER, PEDA and WCODE. Because '=' never matches null, an hk row with a null
                // WCODE gets no sl row. SectTbl is joined four times under separate aliases (ss,
                // sb, sh, sn), one per code column. ss is keyed by sl.VENDOR, not by an hk column.
                string SQLFrom =
                    "From " + AppStartup.HikiTbl + " hk " +
                    "\r\nleft join " + AppStartup.SlipTbl + " sl on hk.PORDER =sl.PORDER and hk.PEDA=sl.PEDA and hk.WCODE=sl.WCODE" +
                    "\r\nleft join " + AppStartup.HeadTbl + " hd on hk." + Code.Name + "=hd.CODE" +
                    "\r\nleft join " + AppStartup.SectTbl + " ss on sl.VENDOR=ss.BUMO" +
                    "\r\nleft join " + AppStartup.SectTbl + " sb on hk." + Bumo.Name + "=sb.BUMO" +
                    "\r\nleft join " + AppStartup.SectTbl + " sh on hk." + Hokan.Name + "=sh.BUMO" +
                    "\r\nleft join " + AppStartup.SectTbl + " sn on hk." + NextBumo.Name + "=sn.BUMO" +
                    "\r\nleft join " + AppStartup.SActTbl + " sa on hk." + iPOrder.Name + "=sa.PORDER and hk." + IEda.Name + " = sa.PEDA and 0 = sa.KBAN and hk." + IBun.Name + " = sa.BUN" +
                    "\r\nleft join " + AppStartup.HeadTbl + " ohd on hk." + OyaCode.Name + "=ohd.CODE";

                //発注残VIEW
                //KVol　　　 - 進度ボリューム
                //TJitu      - 集計時実積量
                string SQLWhere =
                    "where " +
                    " ((sl.KVOL>sl.TJITU) or (sl.KVOL=0))";

                // The filter keeps a row when sl.KVOL exceeds sl.TJITU or sl.KVOL is 0. For
                // example, KVOL 10 with TJITU 4 passes, and KVOL 10 with TJITU 10 does not. An hk
                // row with no sl match has null sl values, both comparisons evaluate to unknown,
                // and the row is excluded. The three parts are joined with CRLF line breaks.
                return SQLcols +
                    "\r\n" + SQLFrom +
                    "\r\n" + SQLWhere;
            }
        }
    }
    #endregion

}
