/*
 * Defines the slip record as three related table definitions: SlipTable3 for the XSLIP transaction
 * table, SlipLogTable for the XLSLP log table, and SlipView for the VSLIP view. In each,
 * setFieldAll configures every FieldDef attribute, mostly by copying a column template from Teigi
 * and overriding caption, default, required and not-null flags, expressions and choices. Init then
 * builds the index definitions from those configured fields. The log table adds LID, MKubu and
 * OrgDate and replaces all inherited indexes with a primary key on OrgDate and LID. The view
 * inherits the log table's fields and builds its SELECT from the log and slip table instances that
 * AppStartup holds.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace AlneNix
{
    //--------------------------------------------------------------------
    //  伝票
    //--------------------------------------------------------------------
    public class SlipTable3 : TransactionTable
    {
        /// <summary>
        /// Calls the base first, so TransactionTable's own fields are configured before the slip
        /// fields below. Most calls pass TFieldKind.UnKind, TFieldType.Unknown and a length of 0
        /// after the template. The calls that set these explicitly are Dengon, TID and HVol (kind
        /// and type) and WCode (length).
        /// </summary>
        public override void setFieldAll()
        {
            base.setFieldAll();

            // POrder, PEda and KBan are the only fields marked tpKeyField, and they are exactly
            // the columns of PrimaryIndex in Init. Keep the two lists in step when changing
            // either.
            POrder.SetFieldFromField(Teigi.Denp.POrder,  MessageTranslator.TransMsg(3226), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, null, TRequired.NullNG, TNotNull.NullNG, "",  "", TFieldTp.tpKeyField, 0,  null, System.Windows.Forms.ImeMode.NoControl, null,  null, null,  MessageTranslator.TransMsg(1033), null, ""); 
            // The second expression slot carries PEda >= 0, built from PEda.Name, so it follows
            // the column name. PEda has a null default, while KBan below defaults to 0.
            PEda.SetFieldFromField(Teigi.Denp.PEda,   MessageTranslator.TransMsg(2278), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, null, TRequired.NullNG, TNotNull.NullNG, "",  PEda.Name + ">=0", TFieldTp.tpKeyField, 0,  null, System.Windows.Forms.ImeMode.NoControl, null,  null, null,  MessageTranslator.TransMsg(1033), null, ""); 
            // Unlike the other two key fields, KBan passes null rather than "" in its first
            // expression slot, turns the IME off and has a default of 0.
            KBan.SetFieldFromField(Teigi.Denp.KBan,   MessageTranslator.TransMsg(31799),  TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, 0,    TRequired.NullNG, TNotNull.NullNG, null,  KBan.Name  + ">=0", TFieldTp.tpKeyField, 0,  null, System.Windows.Forms.ImeMode.Off,       null, null, null, MessageTranslator.TransMsg(32079), null, "");
            Code.SetFieldFromField(Teigi.Denp.Code,   MessageTranslator.TransMsg(1739), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, null, TRequired.NullNG, TNotNull.NullNG, "",  "", TFieldTp.tpNon, 0,  null, System.Windows.Forms.ImeMode.NoControl, null,  null, null,  "", null, ""); 
      // Built with SetField instead of a template, so the kind (StrHojyo), type (String) and
      // length (100) are given here directly. Both the required and not-null flags are NullOK, and
      // the IME is switched on.
      Dengon.SetField(  MessageTranslator.TransMsg(11572), TFieldKind.StrHojyo, TFieldType.String, 100, 0, false, null, TRequired.NullOK,TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.On,"", "" , "", "", null, null);
            // Uses the same FieldMaster.FloatVol template as HVol, but passes UnKind, Unknown and
            // tpNon where HVol passes explicit values.
            KariVol.SetFieldFromField(Teigi.FieldMaster.FloatVol,  MessageTranslator.TransMsg(3247), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK,TNotNull.NullOK, "", "", TFieldTp.tpNon,       0,  null, System.Windows.Forms.ImeMode.NoControl, "" , null, null, MessageTranslator.TransMsg(1036), null, ""); 
            Bumo.SetFieldFromField(Teigi.Denp.Bumo,    MessageTranslator.TransMsg(1916), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true,  null,TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon,       0,  null, System.Windows.Forms.ImeMode.NoControl, null, null, null, "", null, "");
            Vendor.SetFieldFromField(Teigi.Denp.Vendor, MessageTranslator.TransMsg(1741), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true,  null,TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpChkCode,   0,  null, System.Windows.Forms.ImeMode.NoControl, null, null, null, "", null, "");
            // Input is required (NullNG) while the not-null flag is NullOK, with a default of 0.
            // KVol0 and WVol below reuse this same Teigi.Denp.KVol template with their own
            // captions and optional input.
            KVol.SetFieldFromField(Teigi.Denp.KVol,   MessageTranslator.TransMsg(3227), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true,  0,TRequired.NullNG, TNotNull.NullOK, "", "", TFieldTp.tpNon,       0,  null, System.Windows.Forms.ImeMode.NoControl, "" , null, null, MessageTranslator.TransMsg(1034), null, "");
            KVol0.SetFieldFromField(Teigi.Denp.KVol,   MessageTranslator.TransMsg(7644), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true,  0,TRequired.NullOK,TNotNull.NullOK, "", "", TFieldTp.tpNon,       0,  null, System.Windows.Forms.ImeMode.NoControl, "" , null, null, MessageTranslator.TransMsg(1034), null, "");  //累計検収数
             WVol.SetFieldFromField(Teigi.Denp.KVol, MessageTranslator.TransMsg(12627), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(12627), null, "");
            // The expression names the TJITU and KVOL columns as literal text, so renaming either
            // column means editing this string. For example, TJitu 5 with KVol 3 makes 5<=3 false.
            TJitu.SetFieldFromField(Teigi.SAct.Jitu,   MessageTranslator.TransMsg(3248), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true,  0,TRequired.NullOK,TNotNull.NullOK, "(TJITU<=KVOL)", "", TFieldTp.tpNon,  0,  null, System.Windows.Forms.ImeMode.NoControl, "" , null, null, MessageTranslator.TransMsg(1037), null, "");  //終了払済計上数
            // Reuses PEda's template, but unlike PEda it is not a key field, its input is optional
            // and it defaults to 0.
            Ema.SetFieldFromField(Teigi.Denp.PEda,     MessageTranslator.TransMsg(3233), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true,  0,TRequired.NullOK,TNotNull.NullOK, "", "", TFieldTp.tpNon,       0,  null, System.Windows.Forms.ImeMode.NoControl, "" , null, null, MessageTranslator.TransMsg(1043), null, "");  //枝番
            PDate.SetFieldFromField(Teigi.Denp.PDate,  MessageTranslator.TransMsg(3231), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true,  null,TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon,       0,  null, System.Windows.Forms.ImeMode.NoControl, null, null, null, null, null, "");  //発注日
            NDate.SetFieldFromField(Teigi.Denp.NDate,  MessageTranslator.TransMsg(3249), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true,  null,TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon,       0,  null, System.Windows.Forms.ImeMode.NoControl, null, null, null, null, null, "");  //納期
            IDate.SetFieldFromField(Teigi.SAct.IDate,  MessageTranslator.TransMsg(3250), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true,  null,TRequired.NullOK,TNotNull.NullOK, "", "", TFieldTp.tpNon,       0,  null, System.Windows.Forms.ImeMode.NoControl, "" , null, null, MessageTranslator.TransMsg(32081), null, "");
            DTime.SetFieldFromField(Teigi.Denp.DTime,  MessageTranslator.TransMsg(3184), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true,  0,TRequired.NullOK,TNotNull.NullOK, "", "", TFieldTp.tpNon,       0,  null, System.Windows.Forms.ImeMode.NoControl, null, null, null, null, null, "");  //納入時刻
            STime.SetFieldFromField(Teigi.Denp.STime,  MessageTranslator.TransMsg(3185), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true,  0,TRequired.NullOK,TNotNull.NullOK, "", "", TFieldTp.tpNon,       0,  null, System.Windows.Forms.ImeMode.NoControl, null, null, null, null, null, "");  //指定時刻
            Tax.SetFieldFromField(Teigi.Denp.Tax,   MessageTranslator.TransMsg(3286), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true,  0,TRequired.NullOK,TNotNull.NullOK, "", "", TFieldTp.tpNon,       0,  null, System.Windows.Forms.ImeMode.NoControl, null, null, null, null, null, "");  //課税
            Rate.SetFieldFromField(Teigi.Sect.Rate,   MessageTranslator.TransMsg(1182), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true,  null, TRequired.NullOK, TNotNull.NullOK,"", "", TFieldTp.tpNon,0,  null, System.Windows.Forms.ImeMode.NoControl,  "", null, null,  MessageTranslator.TransMsg(950), null, "");
            CRate.SetFieldFromField(Teigi.Denp.CRate, MessageTranslator.TransMsg(5843), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true,  null, TRequired.NullOK, TNotNull.NullOK,"", "", TFieldTp.tpNon,     0,  null, System.Windows.Forms.ImeMode.NoControl,  null, null, null,  null, null, "");
            YDate.SetFieldFromField(Teigi.Denp.YDate,  MessageTranslator.TransMsg(32026), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true,  null,TRequired.NullOK,TNotNull.NullOK, "", "", TFieldTp.tpNon,      0,  null, System.Windows.Forms.ImeMode.NoControl,null, null, null, null, null, "");
            // DDate, FstDDate and ODate all reuse the YDate template and differ from YDate only in
            // caption and message text.
            DDate.SetFieldFromField(Teigi.Denp.YDate,  MessageTranslator.TransMsg(3241), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true,  null, TRequired.NullOK,TNotNull.NullOK, "", "", TFieldTp.tpNon,       0,  null, System.Windows.Forms.ImeMode.NoControl,null, null, null,  null, null, "");  //続き入力の日付だけ決まっている時あり若い対応
            FstDDate.SetFieldFromField(Teigi.Denp.YDate, MessageTranslator.TransMsg(32082), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true,  null, TRequired.NullOK, TNotNull.NullOK,"", "", TFieldTp.tpNon,       0,  null, System.Windows.Forms.ImeMode.NoControl,null, null, null,  null, null, "");  //最初の納入日
            // The choice list fixes the stored codes to the literals "P", "W" and "Z", each with a
            // translated caption. Adding a slip state means adding a ChoiceItem here.
            PSumi.SetFieldFromField(Teigi.Denp.PSumi,  MessageTranslator.TransMsg(3242), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true,  null,TRequired.NullOK,TNotNull.NullOK,"",       "",  TFieldTp.tpNon,      0,  new List<ChoiceItem>() { new ChoiceItem("P", "",  MessageTranslator.TransMsg(31993)), new ChoiceItem("W", "",  MessageTranslator.TransMsg(31938)), new ChoiceItem("Z", "", MessageTranslator.TransMsg(41561))}, System.Windows.Forms.ImeMode.NoControl,  null, null, null, null, null, "");
            // TJituM and SikaVol reuse the SAct.Jitu template, as TJitu does, but carry no
            // expression tying them to KVol.
            TJituM.SetFieldFromField(Teigi.SAct.Jitu,  MessageTranslator.TransMsg(3251), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true,  0,    TRequired.NullOK, TNotNull.NullOK,"", "", TFieldTp.tpNon,       0,  null, System.Windows.Forms.ImeMode.NoControl, "",   null, null,  MessageTranslator.TransMsg(32083), null, "");
            SikaVol.SetFieldFromField(Teigi.SAct.Jitu, MessageTranslator.TransMsg(32084), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true,  0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, "", null, null, "", null, "");
            JCode.SetFieldFromField(Teigi.Denp.JCode,  MessageTranslator.TransMsg(20069), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true,  null,TRequired.NullOK,TNotNull.NullOK, "", "", TFieldTp.tpNon,     0,  null, System.Windows.Forms.ImeMode.NoControl, null, null, null, null, null, "");
            // The column is not-null while input is optional. The default "NONE" is what fills it
            // when nothing is entered. The length comes from IdSource.WCodeLen.
            WCode.SetFieldFromField(Teigi.Denp.WCode,  MessageTranslator.TransMsg(3065), TFieldKind.UnKind, TFieldType.Unknown, IdSource.WCodeLen, 0, true,  "NONE", TRequired.NullOK, TNotNull.NullNG,"", "", TFieldTp.tpNon,  0,  null, System.Windows.Forms.ImeMode.NoControl, null, null, null, null, null, "");
            Rev.SetFieldFromField(Teigi.Denp.Rev,      MessageTranslator.TransMsg(15174), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true,  null,TRequired.NullOK,TNotNull.NullOK, "", "", TFieldTp.tpNon,       0,  null, System.Windows.Forms.ImeMode.NoControl, null, null, null, null, null, "");
            Opt.SetFieldFromField(Teigi.Denp.Opt,      MessageTranslator.TransMsg(3234), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true,  null,TRequired.NullOK,TNotNull.NullOK, "", "", TFieldTp.tpNon,       0,  null, System.Windows.Forms.ImeMode.NoControl, null, null, null, null, null, "");
            Seiban.SetFieldFromField(Teigi.Denp.Seiban,MessageTranslator.TransMsg(2277), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true,  null,TRequired.NullOK,TNotNull.NullOK, "", "", TFieldTp.tpNon,       0,  null, System.Windows.Forms.ImeMode.NoControl, null, null, null, null, null, "");
            BEda.SetFieldFromField(Teigi.Denp.BEda,    MessageTranslator.TransMsg(12880),  TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true,  0,    TRequired.NullOK,TNotNull.NullOK, "", "", TFieldTp.tpNon,      0,  null, System.Windows.Forms.ImeMode.NoControl, null, null, null, null, null, "");
            // Defined with SetField as TFieldKind.ID and TFieldType.Int rather than from a
            // template. Both flags are NullNG, the default is 0, the IME is off, and the caption
            // is the literal "TID" rather than a translated message.
            TID.SetField(    "TID",  TFieldKind.ID, TFieldType.Int,  0, 0, false,  0, TRequired.NullNG, TNotNull.NullNG,"", "", TFieldTp.tpNon,        0, null, System.Windows.Forms.ImeMode.Off,      "", "",  "", MessageTranslator.TransMsg(20551), null, null);
            Price.SetFieldFromField(Teigi.Denp.Price,  MessageTranslator.TransMsg(3176), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true,  0,    TRequired.NullOK, TNotNull.NullOK,"", "", TFieldTp.tpNon,      0,  null, System.Windows.Forms.ImeMode.NoControl, null, null, null, null, null, "");

            // VCode and NextBumo default to the named constants IdSource.AActNullVal and
            // AppGlobals.NotNextBumo rather than literals, so their unset value is whatever those
            // constants hold. Hokan, between them, defaults to an empty string.
            VCode.SetFieldFromField(Teigi.Denp.VCode,    MessageTranslator.TransMsg(8760),  TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true,  IdSource.AActNullVal, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon,        0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, null, null, "");
            Hokan.SetFieldFromField(Teigi.Denp.Hokan,    MessageTranslator.TransMsg(3238),  TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true,  "",    TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon,        0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, null, null, "");
            NextBumo.SetFieldFromField(Teigi.Denp.NextBumo,    MessageTranslator.TransMsg(13374),  TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true,  AppGlobals.NotNextBumo, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon,        0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(13898), null, "");
            // 以下は内部数値単位ベースにする
            HVol.SetFieldFromField(Teigi.FieldMaster.FloatVol,    MessageTranslator.TransMsg(15177),  TFieldKind.FloatVol, TFieldType.Decimal, 0, 0, true,  0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpVol, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(39836), null, "");
            // Hand is the only field here that passes Misettei for both the required and the
            // not-null settings.
            Hand.SetFieldFromField(Teigi.Denp.Hand,    MessageTranslator.TransMsg(17456),  TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true,  null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon,        0, null, System.Windows.Forms.ImeMode.NoControl, "", "", "", "", null, "");
            DoFukusuu.SetFieldFromField(Teigi.Denp.DoFukusuu,    MessageTranslator.TransMsg(13377),  TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true,  null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon,        0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, null, null, "");
            DoSeiban.SetFieldFromField(Teigi.Denp.DoSeiban,    MessageTranslator.TransMsg(15695),  TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true,  null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon,        0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, null, null, "");
            // The expression LINKSLIP in (0,1) matches the two ChoiceItem values. The default 0
            // maps to the choice with empty texts. KoutHiki below follows the same pattern, but
            // defaults to 1 and has translated texts for both choices.
            LINKSLIP.SetFieldFromField(Teigi.FieldMaster.IntKubun,   MessageTranslator.TransMsg(33167),  TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, LINKSLIP.Name + " in (0,1)", "", TFieldTp.tpNon,        0, new List<ChoiceItem>() { new ChoiceItem(0, "", ""), new ChoiceItem(1, MessageTranslator.TransMsg(7829), MessageTranslator.TransMsg(33168))}, System.Windows.Forms.ImeMode.NoControl, "", null, null, "", null, "");
            DoRirekiOya.SetFieldFromField(Teigi.Denp.DoRirekiOya,    MessageTranslator.TransMsg(3118),  TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true,  null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon,        0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, null, null, "");  //元伝票確認のため
            DoRirekiKo.SetFieldFromField(Teigi.Denp.DoRirekiKo,    MessageTranslator.TransMsg(3119),  TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true,  null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon,        0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, null, null, "");  //元伝票確認のため
            PickKu.SetFieldFromField(Teigi.Denp.PickKu,    MessageTranslator.TransMsg(13369),  TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true,  null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon,        0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, null, null, "");
            // Unlike LINKSLIP, this field passes null in the second expression slot and turns the
            // IME off.
            KoutHiki.SetFieldFromField(Teigi.FieldMaster.IntKubun,    MessageTranslator.TransMsg(31853),  TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 1, TRequired.NullOK, TNotNull.NullOK, KoutHiki.Name + " in (0,1)", null, TFieldTp.tpNon,        0, new List<ChoiceItem>() { new ChoiceItem(0, MessageTranslator.TransMsg(31854), MessageTranslator.TransMsg(31855)), new ChoiceItem(1, MessageTranslator.TransMsg(31856), MessageTranslator.TransMsg(31857))}, System.Windows.Forms.ImeMode.Off, "", null, null, MessageTranslator.TransMsg(31858), null, "");
            BDate.SetFieldFromField(Teigi.FieldMaster.Date,    MessageTranslator.TransMsg(3252), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK,"", "", TFieldTp.tpDate,  0, null, System.Windows.Forms.ImeMode.NoControl, "",  null, null, MessageTranslator.TransMsg(35288), null, "");
            // BTime is the only field here marked tpNoDisp, while its companion BDate above is
            // marked tpDate.
            BTime.SetFieldFromField(Teigi.FieldMaster.StrTime,    MessageTranslator.TransMsg(3253), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNoDisp,0, null, System.Windows.Forms.ImeMode.NoControl,  "", null, null, MessageTranslator.TransMsg(35289), null, "");
            Note.SetFieldFromField(Teigi.FieldMaster.Note,    MessageTranslator.TransMsg(3209), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon,0,     null, System.Windows.Forms.ImeMode.NoControl,  null,  null,  null, "", null, "");
            // Note and SysNote share the FieldMaster.Note template and differ only in caption.
            SysNote.SetFieldFromField(Teigi.FieldMaster.Note,     MessageTranslator.TransMsg(45037), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.NoControl, null,  null, null, "", null, "");
        
            // ApproveKey, Approver and ApproveDate each pass the same message number for the
            // caption and for the later message slot.
            ApproveKey.SetFieldFromField(Teigi.Denp.ApproveKey,MessageTranslator.TransMsg(22478), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true,  null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon,0, null,  System.Windows.Forms.ImeMode.NoControl, null,  null, null,  MessageTranslator.TransMsg(22478), null, "");
            Approver.SetFieldFromField(Teigi.Denp.Approver,MessageTranslator.TransMsg(21994), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true,  null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon,0,     null, System.Windows.Forms.ImeMode.NoControl,  null, null, null, MessageTranslator.TransMsg(21994), null, "");
            ApproveDate.SetFieldFromField(Teigi.Denp.ApproveDate,MessageTranslator.TransMsg(22569), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true,  null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon,0,     null, System.Windows.Forms.ImeMode.NoControl,  null, null, null, MessageTranslator.TransMsg(22569), null, "");
            ODate.SetFieldFromField(Teigi.Denp.YDate, MessageTranslator.TransMsg(21996), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true,  null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon,        0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(21997), null, "");
            Himoku.SetFieldFromField(Teigi.Item.Himoku, MessageTranslator.TransMsg(2248), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon,  0,  null, System.Windows.Forms.ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(16450), null, "");
            
            // Uses the IntKubun template with no choice list and no default. Input is optional
            // while the not-null flag is NullNG, the same flag pair that WCode pairs with its
            // "NONE" default.
            WAtrn.SetFieldFromField(Teigi.FieldMaster.IntKubun,    MessageTranslator.TransMsg(35025),  TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true,  null, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon,        0, null, System.Windows.Forms.ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(45419), null, "");
        }

       /// <summary>
       /// Runs base.Init first, then assigns the unique primary key and three non-unique lookup
       /// indexes before calling setIndexList. SlipLogTable.Init runs this and then discards these
       /// indexes, so an index added here does not reach the log table or the view.
       /// </summary>
       public override void Init()
        {
            base.Init();

            // Passing true makes the key unique over all three columns. For example, rows with
            // POrder and PEda equal but KBan 0 and 1 are two distinct keys.
            PrimaryIndex = new IndexDef(new FieldDef[] { POrder, PEda, KBan }, true);
            Index1 = new IndexDef(new FieldDef[] { Code }, false);                          //品番
            Index2 = new IndexDef(new FieldDef[] { Code, NDate }, false);                      //常備予備発行用 Code.NDate
            Index3 = new IndexDef(new FieldDef[] { Seiban }, false);                      //製番出庫用
            setIndexList();
        }

        //フィールド属性
        public FieldDef POrder = new FieldDef();            //発注番号
        public FieldDef PEda = new FieldDef();              //発注枝番
        public FieldDef KBan = new FieldDef();              //工程枝番
        public FieldDef Code = new FieldDef();              //品番
        public FieldDef Dengon = new FieldDef();      //伝言
        public FieldDef KariVol = new FieldDef();              //仮発注数量
        public FieldDef Bumo = new FieldDef();              //      発注部門
        public FieldDef Vendor = new FieldDef();            //      発注先
        public FieldDef KVol = new FieldDef();              //      検収残
        public FieldDef KVol0 = new FieldDef();             //      検収済
        public FieldDef WVol = new FieldDef();               //   仕入先作業残
        public FieldDef TJitu = new FieldDef();             //      払い済み数
        public FieldDef Ema = new FieldDef();               //      発注枝番

        public FieldDef PDate = new FieldDef();             //      発注日
        public FieldDef NDate = new FieldDef();             //      納期
        public FieldDef IDate = new FieldDef();             //      未納予定日
        public FieldDef DTime = new FieldDef();             //      納入時間
        public FieldDef STime = new FieldDef();             //      指定時間
        public FieldDef Tax = new FieldDef();               //      課税
        public FieldDef Rate = new FieldDef();              //      消費税率
        public FieldDef CRate = new FieldDef();              //     掛率
        public FieldDef YDate = new FieldDef();             //      予約日
        public FieldDef DDate = new FieldDef();             //      続入時の曜日        //  FstDDate以外はたいてい設定ないです。
        public FieldDef FstDDate = new FieldDef();          //      最初の納入日
        public FieldDef PSumi = new FieldDef();             //      発注状態
        public FieldDef TJituM = new FieldDef();             //      終了払い済数
        public FieldDef SikaVol = new FieldDef();            //      仕掛数
        public FieldDef JCode = new FieldDef();             //      支払先コード
        public FieldDef WCode = new FieldDef();             //      作業部門
        public FieldDef Rev = new FieldDef();               //      工程更新日時
        public FieldDef Opt = new FieldDef();               //      加工場追加追加区分  
        public FieldDef Seiban = new FieldDef();            //      製番
        public FieldDef BEda = new FieldDef();
        public FieldDef TID = new FieldDef();               //オート採番キー
        public FieldDef Price = new FieldDef();             //価格方式
        public FieldDef VCode = new FieldDef();             //活動コード
        public FieldDef Hokan = new FieldDef();             //補完コード
        public FieldDef NextBumo = new FieldDef();          //次工程部門
        public FieldDef HVol = new FieldDef();              //標準指示数
        public FieldDef Hand = new FieldDef();              //手配
        public FieldDef DoFukusuu = new FieldDef();         //明細数 
        public FieldDef DoSeiban = new FieldDef();          //出庫数
        public FieldDef LINKSLIP = new FieldDef();          //LINKSLIP
        public FieldDef DoRirekiOya = new FieldDef();       //元入出庫伝票番号           
        public FieldDef DoRirekiKo = new FieldDef();        //先入出庫番号
        public FieldDef PickKu = new FieldDef();            //つかみ取り先
        public FieldDef KoutHiki = new FieldDef();          //工順引当
        public FieldDef BDate = new FieldDef();             //行先作成日
        public FieldDef BTime = new FieldDef();             //行先作成時間
        public FieldDef Note = new FieldDef();              //注釈
        public FieldDef SysNote = new FieldDef();           //システム用注釈
        public FieldDef ApproveKey = new FieldDef();        //業務更新者
        public FieldDef Approver = new FieldDef();          //業務更新者
        public FieldDef ApproveDate = new FieldDef();       //業務更新日時
        public FieldDef ODate = new FieldDef();             //操作日時
        public FieldDef Himoku = new FieldDef();            //品目
        public FieldDef WAtrn = new FieldDef();             //: 作業区分を工程で決めるか品目で決めるか２系統のフラグ 1:品目に従う

        /// <summary>
        /// Field initializers run before the base(dbLib) call, so every FieldDef above exists
        /// before any base constructor code runs. This body runs after the base constructor, and
        /// subclass constructor bodies run after it.
        /// </summary>
        public SlipTable3(SqlBuilder dbLib) : base(dbLib)
        {
            // SlipLogTable and SlipView assign these four properties again in their own
            // constructor bodies. Since the most derived body runs last, a SlipView ends up with
            // VSLIP, View and TransactionView.
            TableName = "XSLIP";                        //テーブル名 元のテーブル名を内部で持つ
            TableCaption = MessageTranslator.TransMsg(28433);       //テーブル和名
            TableType = TTableType.Table;
            TableKind = TTableKind.Transaction;
        }
    }

    //--------------------------------------------------------------------
    //  テーブル:ログ伝票
    //--------------------------------------------------------------------
    public class SlipLogTable : SlipTable3
    {
        //フィールド属性
       public FieldDef LID = new FieldDef();                  //LOGから挿入時付加数値
       /// <summary>
       /// LID is configured as AutoIncLong with tpId in setFieldAll and forms the second column of
       /// the log primary key.
       /// </summary>
       public FieldDef MKubu = new FieldDef();                //修正区分
       public FieldDef OrgDate = new FieldDef();

        /// <summary>
        /// Configures the three log-only fields before calling base.setFieldAll, the reverse of the
        /// order SlipTable3 uses. All inherited slip fields are then configured as they are in the
        /// slip table.
        /// </summary>
        public override void setFieldAll()
        {
           //追加
           LID.SetField(     "LID", TFieldKind.UnKind, TFieldType.AutoIncLong, 0, 0, false, null, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpId, 0, null, System.Windows.Forms.ImeMode.Off,      "", "",  "", MessageTranslator.TransMsg(21867), null, null);
           // A String column of length 2 with input optional but the not-null flag NullNG. Its
           // caption comes from a translated message rather than a literal.
           MKubu.SetField(   MessageTranslator.TransMsg(33183), TFieldKind.UnKind, TFieldType.String, 2, 0, false, null, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, System.Windows.Forms.ImeMode.Off, "", "", "", MessageTranslator.TransMsg(33184), null, null);
           // Both flags are NullNG, since OrgDate is the first column of the log table's primary
           // key.
           OrgDate.SetFieldFromField(Teigi.FieldMaster.OrgDate,    MessageTranslator.TransMsg(36532), TFieldKind.UnKind, TFieldType.Unknown,  0, 0, false, null, TRequired.NullNG,TNotNull.NullNG, "", "", TFieldTp.tpNon,  0,  null, System.Windows.Forms.ImeMode.NoControl,"",  null, null,  MessageTranslator.TransMsg(33186), null, "");

            base.setFieldAll();
        }

        /// <summary>
        /// The order matters. base.Init builds SlipTable3's indexes and calls setIndexList, then
        /// this override clears Indexs, nulls Index1 through Index3, sets the new primary key and
        /// calls setIndexList again. Calling base.Init after the clearing would bring back the slip
        /// indexes.
        /// </summary>
        public override void Init()
        {
            base.Init();

            //インデックスは作らない
            Indexs.Clear();
            Index1 = null;
            Index2 = null;
            Index3 = null;

            // POrder, PEda and KBan are not in this key, so the same slip key can appear in many
            // log rows. Only the pair OrgDate and LID must be unique.
            PrimaryIndex = new IndexDef(new FieldDef[] { OrgDate ,LID}, true);
            setIndexList();
        }

        //コンストラクタ
        public SlipLogTable(SqlBuilder dbLib) : base(dbLib)
        {
            // Overwrites the XSLIP name set by the SlipTable3 constructor, which ran first.
            TableName = "XLSLP";                                    //テーブル名
            TableCaption = MessageTranslator.TransMsg(36909);        //テーブル名
            TableType = TTableType.Table;
            TableKind = TTableKind.TransactionLog;
        }
    }

    //--------------------------------------------------------------------
    //  テーブル:伝票統合ビュー
    //--------------------------------------------------------------------
    public class SlipView : SlipLogTable
    {
        //コンストラクタ
        public SlipView(SqlBuilder dbLib) : base(dbLib)
        {
            // Because SlipView derives from SlipLogTable, its field set includes LID, MKubu and
            // OrgDate, and its Init produces the same OrgDate and LID primary key. This body
            // overwrites the log table's name, type and kind.
            TableName = "VSLIP";                          //テーブル名
            TableCaption = MessageTranslator.TransMsg(36934);   //テーブル名
            TableType = TTableType.View;
            TableKind = TTableKind.TransactionView;
        }

        /// <summary>
        /// Each get calls MakeLogViewSQL again, passing the log table instance first and the slip
        /// table instance second, both taken from AppStartup. Those instances must be set before
        /// the view text is read.
        /// </summary>
        public override string ViewSelect
        {
            get { return MakeLogViewSQL(AppStartup.LSlpTbl, AppStartup.SlipTbl); }
        }
    }
}
