/*
 * Describes the columns and indexes of the transaction table "XDENP" as a LocalTable subclass.
 * Each column is a FieldDef object made by its field initializer. setFieldAll configures those
 * same objects, most of them from a master definition in Teigi with local overrides. Init then
 * groups them into a primary index and three secondary indexes. The constructor sets the table's
 * name, caption, type and kind after the base constructor has run. Index definitions hold the
 * FieldDef objects themselves, so a field configured here is the same object that the indexes
 * refer to.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Collections.Generic;
using AlneNix;
namespace AlneNix
{
    /// <summary>
    /// Field Group Class
    /// </summary>
    public class VoucherTable : LocalTable
    {
        //====================================
        /// <summary>
        /// Set Field Property
        /// </summary>
        public override void setFieldAll()
        {
            // The base call runs first, so any columns LocalTable defines are configured before
            // this class's own. Every later call sets up one FieldDef. Most use SetFieldFromField,
            // which takes a Teigi master definition plus overrides. TID, ApproveKey, Approver and
            // ApproveDate use SetField with an explicit kind, type and length instead. DID is the
            // only SetFieldFromField call that passes a literal string ("DID") where the others
            // pass a MessageTranslator text. Its default is 0 and both null flags are NullNG.
            base.setFieldAll();
            //.. DID
            DID.SetFieldFromField(Teigi.FieldMaster.ID , "DID" ,
                TFieldKind.UnKind , TFieldType.Unknown
                    , (int)0 //Length
                    , (int)0 //Dec
                    , false , 0 , TRequired.NullNG , TNotNull.NullNG , "" , ""
                    , TFieldTp.tpNon , 0 , null , ImeMode.NoControl
                    , "" , null , null , MessageTranslator.TransMsg(20551) , null , "");
            // TRequired and TNotNull are both NullNG here, as for DID, Code, NDate, CJyun and TID;
            // every other field relaxes at least one of them. Bumo is the first column of Index2.
            Bumo.SetFieldFromField(Teigi.Item.Bumo ,
                MessageTranslator.TransMsg(1916) , TFieldKind.UnKind , TFieldType.Unknown
                    , (int)0 //Length
                    , (int)0 //Dec
                    , true , null , TRequired.NullNG , TNotNull.NullNG , "" , ""
                    , TFieldTp.tpNon , 0 , null , ImeMode.NoControl
                    , null , null , null , "" , null , "");
            // Vendor is the reverse of WCode: TRequired is NullNG while TNotNull is NullOK. It is
            // also the only field configured with TFieldTp.tpChkCode. It is the second column of
            // Index2.
            Vendor.SetFieldFromField(Teigi.Item.Vendor ,
                MessageTranslator.TransMsg(1741) , TFieldKind.UnKind , TFieldType.Unknown
                    , (int)0 //Length
                    , (int)0 //Dec
                    , false , null , TRequired.NullNG , TNotNull.NullOK , "" , ""
                    , TFieldTp.tpChkCode , 0 , null , ImeMode.NoControl
                    , null , null , null , "" , null , "");
            // DesName takes its master from Teigi.Sect, like Rate. Both null flags are NullOK, so
            // the column may be left empty.
            DesName.SetFieldFromField(Teigi.Sect.DesName ,
                MessageTranslator.TransMsg(13059) , TFieldKind.UnKind , TFieldType.Unknown
                    , (int)0 //Length
                    , (int)0 //Dec
                    , false , null , TRequired.NullOK , TNotNull.NullOK , "" , ""
                    , TFieldTp.tpNon , 0 , null , ImeMode.NoControl
                    , null , null , null , MessageTranslator.TransMsg(13761) , null , "");
            // Code is built from FieldMaster.ItemCode and must be filled (NullNG twice). It is the
            // only column of Index1 and the sixth of Index2, so a change to its definition affects
            // both indexes.
            Code.SetFieldFromField(Teigi.FieldMaster.ItemCode ,
                MessageTranslator.TransMsg(1739) , TFieldKind.UnKind , TFieldType.Unknown
                    , (int)0 //Length
                    , (int)0 //Dec
                    , false , null , TRequired.NullNG , TNotNull.NullNG , "" , ""
                    , TFieldTp.tpNon , 0 , null , ImeMode.NoControl
                    , null , null , null , null , null , "");
            // POrder may be empty, yet it is the only column of Index3 and the third of Index2.
            POrder.SetFieldFromField(Teigi.FieldMaster.POrder ,
                MessageTranslator.TransMsg(3226) , TFieldKind.UnKind , TFieldType.Unknown
                    , (int)0 //Length
                    , (int)0 //Dec
                    , false , null , TRequired.NullOK , TNotNull.NullOK , "" , ""
                    , TFieldTp.tpNon , 0 , null , ImeMode.NoControl
                    , null , null , null , MessageTranslator.TransMsg(31986) , null , "");
            // PEda passes FieldDef.NotCons in the slot where KBan, Hand and KoutHiki pass a
            // condition expression and most other fields pass an empty string. Its default is 0,
            // and it is the seventh column of Index2.
            PEda.SetFieldFromField(Teigi.FieldMaster.PEda ,
                MessageTranslator.TransMsg(2278) , TFieldKind.UnKind , TFieldType.Unknown
                    , (int)0 //Length
                    , (int)0 //Dec
                    , false , 0 , TRequired.NullOK , TNotNull.NullOK , FieldDef.NotCons , ""
                    , TFieldTp.tpNon , 0 , null , ImeMode.NoControl
                    , null , null , null , MessageTranslator.TransMsg(1020) , null , "");
            // The condition text is KBan.Name followed by ">=0"; for a Name of "K" it reads
            // "K>=0". The Name is read when the arguments are evaluated, ahead of this call. The
            // slot after the condition is null here, not "". KBan is the last column of Index2.
            KBan.SetFieldFromField(Teigi.FieldMaster.KBan ,
                MessageTranslator.TransMsg(31799) , TFieldKind.UnKind , TFieldType.Unknown
                    , (int)0 //Length
                    , (int)0 //Dec
                    , false , null , TRequired.NullOK , TNotNull.NullOK , KBan.Name + ">=0" , null
                    , TFieldTp.tpNon , 0 , null , ImeMode.NoControl
                    , null , null , null , MessageTranslator.TransMsg(13778) , null , "");
            // KVol and CVol both come from FieldMaster.FloatVol and pass identical settings except
            // for the caption and the trailing MessageTranslator text. Default 0, nullable.
            KVol.SetFieldFromField( Teigi.FieldMaster.FloatVol ,
                 MessageTranslator.TransMsg(3227) , TFieldKind.UnKind , TFieldType.Unknown
                    , (int)0 //Length
                    , (int)0 //Dec
                    , false , 0 , TRequired.NullOK , TNotNull.NullOK , "" , ""
                    , TFieldTp.tpNon , 0 , null , ImeMode.NoControl
                    , "" , null , null , MessageTranslator.TransMsg(3720) , null , "");
            // NDate, PDate and YDate all use FieldMaster.Date. Only NDate is NullNG for both flags
            // and passes false in the flag after Dec; PDate and YDate pass true and may be empty.
            NDate.SetFieldFromField(Teigi.FieldMaster.Date ,
                MessageTranslator.TransMsg(3232) , TFieldKind.UnKind , TFieldType.Unknown
                    , (int)0 //Length
                    , (int)0 //Dec
                    , false , null , TRequired.NullNG , TNotNull.NullNG , "" , ""
                    , TFieldTp.tpNon , 0 , null , ImeMode.NoControl
                    , "" , null , null , MessageTranslator.TransMsg(1029) , null , "");
            // Ema's choice list holds exactly two integer values, -1 and 13, each with a
            // translated caption and an empty third string.
            List<ChoiceItem> lPaEma = new List<ChoiceItem>();
            lPaEma.Add( new ChoiceItem( -1 , MessageTranslator.TransMsg(3770) , "" ));
            lPaEma.Add( new ChoiceItem( 13 , MessageTranslator.TransMsg(20640) , "" ));
            // Ema and KoutHiki share the FieldMaster.IntKubun master. They differ in choice list,
            // default (0 here, 1 there), condition text and ImeMode. Ema is the fourth column of
            // Index2.
            Ema.SetFieldFromField(Teigi.FieldMaster.IntKubun ,
                MessageTranslator.TransMsg(3233) , TFieldKind.UnKind , TFieldType.Unknown
                    , (int)0 //Length
                    , (int)0 //Dec
                    , false , 0 , TRequired.NullOK , TNotNull.NullOK , "" , ""
                    , TFieldTp.tpNon , 0 , lPaEma , ImeMode.NoControl
                    , "" , null , null , "" , null , "");
            // Opt and Rev both come from Teigi.Parts. Opt passes true in the flag after Dec; Rev
            // passes false.
            Opt.SetFieldFromField(Teigi.Parts.Opt ,
                MessageTranslator.TransMsg(3234) , TFieldKind.UnKind , TFieldType.Unknown
                    , (int)0 //Length
                    , (int)0 //Dec
                    , true , null , TRequired.NullOK , TNotNull.NullOK , "" , ""
                    , TFieldTp.tpNon , 0 , null , ImeMode.NoControl
                    , null , null , null , MessageTranslator.TransMsg(31987) , null , "");
            // Seiban, BEda, HVol and Hand all take masters from Teigi.Seib. Seiban's default is
            // null, while BEda, HVol and Hand default to 0.
            Seiban.SetFieldFromField(Teigi.Seib.Seiban,
                MessageTranslator.TransMsg(2277) , TFieldKind.UnKind , TFieldType.Unknown
                    , (int)0 //Length
                    , (int)0 //Dec
                    , false , null , TRequired.NullOK , TNotNull.NullOK , "" , ""
                    , TFieldTp.tpNon , 0 , null , ImeMode.NoControl
                    , "" , null , null , "" , null , "");
            // BEda passes an empty trailing text, as Seiban does, whereas HVol supplies a
            // MessageTranslator text there.
            BEda.SetFieldFromField(Teigi.Seib.BEda ,
                  MessageTranslator.TransMsg(12880) , TFieldKind.UnKind , TFieldType.Unknown
                    , (int)0 //Length
                    , (int)0 //Dec
                    , false , 0 , TRequired.NullOK , TNotNull.NullOK , "" , ""
                    , TFieldTp.tpNon , 0 , null , ImeMode.NoControl
                    , "" , null , null , "" , null , "");
            // HVol is nullable with a default of 0; apart from the master, caption and trailing
            // text, its settings match BEda's.
            HVol.SetFieldFromField(Teigi.Seib.HVol ,
                MessageTranslator.TransMsg(15177) , TFieldKind.UnKind , TFieldType.Unknown
                    , (int)0 //Length
                    , (int)0 //Dec
                    , false , 0 , TRequired.NullOK , TNotNull.NullOK , "" , ""
                    , TFieldTp.tpNon , 0 , null , ImeMode.NoControl
                    , "" , null , null , MessageTranslator.TransMsg(39836) , null , "");
            // DTime and STime both come from Teigi.Schedule and pass the same trailing text
            // (13779). They differ only in master and caption.
            DTime.SetFieldFromField(Teigi.Schedule.DTime ,
                  MessageTranslator.TransMsg(3184) , TFieldKind.UnKind , TFieldType.Unknown
                    , (int)0 //Length
                    , (int)0 //Dec
                    , true , null , TRequired.NullOK , TNotNull.NullOK , "" , ""
                    , TFieldTp.tpNon , 0 , null , ImeMode.NoControl
                    , null , null , null , MessageTranslator.TransMsg(13779) , null , "");
            // Same setup as DTime; an edit to one of the pair usually needs the same edit to the
            // other to keep them consistent.
            STime.SetFieldFromField(Teigi.Schedule.STime ,
                MessageTranslator.TransMsg(3185) , TFieldKind.UnKind , TFieldType.Unknown
                    , (int)0 //Length
                    , (int)0 //Dec
                    , true , null , TRequired.NullOK , TNotNull.NullOK , "" , ""
                    , TFieldTp.tpNon , 0 , null , ImeMode.NoControl
                    , null , null , null , MessageTranslator.TransMsg(13779) , null , "");
            // Rate is nullable and passes true in the flag after Dec, as CRate, VCode and Price
            // do.
            Rate.SetFieldFromField(Teigi.Sect.Rate ,
                MessageTranslator.TransMsg(1182) , TFieldKind.UnKind , TFieldType.Unknown
                    , (int)0 //Length
                    , (int)0 //Dec
                    , true , null , TRequired.NullOK , TNotNull.NullOK , "" , ""
                    , TFieldTp.tpNon , 0 , null , ImeMode.NoControl
                    , null , null , null , MessageTranslator.TransMsg(950) , null , "");
            // The field is named CRate, but its master is Teigi.Curr.CRateS; its trailing text is
            // empty.
            CRate.SetFieldFromField(Teigi.Curr.CRateS ,
                  MessageTranslator.TransMsg(5843) , TFieldKind.UnKind , TFieldType.Unknown
                    , (int)0 //Length
                    , (int)0 //Dec
                    , true , null , TRequired.NullOK , TNotNull.NullOK , "" , ""
                    , TFieldTp.tpNon , 0 , null , ImeMode.NoControl
                    , null , null , null , "" , null , "");
            // VCode and Price both come from Teigi.Tank and share trailing text 1019. Their
            // settings match apart from master and caption.
            VCode.SetFieldFromField(Teigi.Tank.VCode ,
                 MessageTranslator.TransMsg(8760) , TFieldKind.UnKind , TFieldType.Unknown
                    , (int)0 //Length
                    , (int)0 //Dec
                    , true , null , TRequired.NullOK , TNotNull.NullOK , "" , ""
                    , TFieldTp.tpNon , 0 , null , ImeMode.NoControl
                    , null , null , null , MessageTranslator.TransMsg(1019) , null , "");
            // TID is set with SetField, so its kind (ID), type (Int), zero length and IME setting
            // are stated directly rather than inherited from a master. The casts on 0 and null fix
            // the argument types the compiler uses to choose the SetField overload. It shares
            // trailing text 20551 with DID and, like DID, must not be null.
            TID.SetField("TID" , TFieldKind.ID ,
                 TFieldType.Int
                ,  (int)0 //Length
                ,  (int)0 //Dec
                , false , (object)0 , TRequired.NullNG , TNotNull.NullNG , "" , ""
                , TFieldTp.tpNon , 0 , (List<ChoiceItem>)null , ImeMode.Off
                , "" , "" , "" , MessageTranslator.TransMsg(20551) , (string)null , (string)null
                );
            // Price mirrors VCode; both are nullable and carry the same trailing text.
            Price.SetFieldFromField(Teigi.Tank.Price ,
                  MessageTranslator.TransMsg(3176) , TFieldKind.UnKind , TFieldType.Unknown
                    , (int)0 //Length
                    , (int)0 //Dec
                    , true , null , TRequired.NullOK , TNotNull.NullOK , "" , ""
                    , TFieldTp.tpNon , 0 , null , ImeMode.NoControl
                    , null , null , null , MessageTranslator.TransMsg(1019) , null , "");
            // Tax is the only field configured with TFieldTp.tpNGaku. It defaults to 0 and may be
            // empty.
            Tax.SetFieldFromField(Teigi.FieldMaster.FloatTax ,
                 MessageTranslator.TransMsg(3286)
                , TFieldKind.UnKind , TFieldType.Unknown
                    , (int)0 //Length
                    , (int)0 //Dec
                    , false , 0 , TRequired.NullOK , TNotNull.NullOK , "" , ""
                    , TFieldTp.tpNGaku , 0 , null , ImeMode.NoControl
                    , "" , null , null , "" , null , "");
            // Hokan uses FieldMaster.Bumo, whereas the Bumo field uses Teigi.Item.Bumo. Its
            // default is an empty string rather than null.
            Hokan.SetFieldFromField(Teigi.FieldMaster.Bumo ,
                  MessageTranslator.TransMsg(3238) , TFieldKind.UnKind , TFieldType.Unknown
                    , (int)0 //Length
                    , (int)0 //Dec
                    , false , "" , TRequired.NullOK , TNotNull.NullOK , "" , ""
                    , TFieldTp.tpNon , 0 , null , ImeMode.NoControl
                    , null , null , null , MessageTranslator.TransMsg(9952) , null , "");
            // JCode shares trailing text 13777 with WCode and is fully nullable.
            JCode.SetFieldFromField(Teigi.Item.JCode ,
                 MessageTranslator.TransMsg(20069) , TFieldKind.UnKind , TFieldType.Unknown
                    , (int)0 //Length
                    , (int)0 //Dec
                    , false , null , TRequired.NullOK , TNotNull.NullOK , "" , ""
                    , TFieldTp.tpNon , 0 , null , ImeMode.NoControl
                    , null , null , null , MessageTranslator.TransMsg(13777) , null , "");
            // The length comes from IdSource.WCodeLen rather than the master definition. The
            // field is NullNG at the database but NullOK for input, so an empty entry depends on
            // the default "NONE", and "NONE" must fit within WCodeLen.
            WCode.SetFieldFromField(Teigi.Kout.WCode ,
                 MessageTranslator.TransMsg(3065) , TFieldKind.UnKind , TFieldType.Unknown
                    , (int)IdSource.WCodeLen //Length
                    , (int)0 //Dec
                    , false , "NONE" , TRequired.NullOK , TNotNull.NullNG , "" , ""
                    , TFieldTp.tpNon , 0 , null , ImeMode.NoControl
                    , null , null , null , MessageTranslator.TransMsg(13777) , null , "");
            // The default is AppGlobals.NotNextBumo rather than null, so a new row starts with
            // that value until it is changed.
            NextBumo.SetFieldFromField(Teigi.Item.NextBumo ,
                  MessageTranslator.TransMsg(13374) , TFieldKind.UnKind , TFieldType.Unknown
                    , (int)0 //Length
                    , (int)0 //Dec
                    , false , AppGlobals.NotNextBumo , TRequired.NullOK , TNotNull.NullOK , "" , ""
                    , TFieldTp.tpNon , 0 , null , ImeMode.NoControl
                    , null , null , null , MessageTranslator.TransMsg(13898) , null , "");
            // CVol repeats KVol's settings from the same FloatVol master; only the caption and
            // trailing text differ.
            CVol.SetFieldFromField(Teigi.FieldMaster.FloatVol ,
                MessageTranslator.TransMsg(3229) , TFieldKind.UnKind , TFieldType.Unknown
                    , (int)0 //Length
                    , (int)0 //Dec
                    , false , 0 , TRequired.NullOK , TNotNull.NullOK , "" , ""
                    , TFieldTp.tpNon , 0 , null , ImeMode.NoControl
                    , "" , null , null , MessageTranslator.TransMsg(3230) , null , "");
            // Rev passes null as the trailing text, as the four Do fields and PickKu do, where
            // most fields pass a MessageTranslator text or "".
            Rev.SetFieldFromField(Teigi.Parts.Rev ,
                 MessageTranslator.TransMsg(15174) , TFieldKind.UnKind , TFieldType.Unknown
                    , (int)0 //Length
                    , (int)0 //Dec
                    , false , null , TRequired.NullOK , TNotNull.NullOK , "" , ""
                    , TFieldTp.tpNon , 0 , null , ImeMode.NoControl
                    , null , null , null , null , null , "");
            // DoFukusuu, DoSeiban, DoRirekiOya and DoRirekiKo all take masters from Teigi.Head.
            // They are configured identically apart from master and caption: nullable, no default,
            // no condition, null trailing text.
            DoFukusuu.SetFieldFromField(Teigi.Head.DoFukusuu ,
                MessageTranslator.TransMsg(13377) , TFieldKind.UnKind , TFieldType.Unknown
                    , (int)0 //Length
                    , (int)0 //Dec
                    , false , null , TRequired.NullOK , TNotNull.NullOK , "" , ""
                    , TFieldTp.tpNon , 0 , null , ImeMode.NoControl
                    , null , null , null , null , null , "");
            DoSeiban.SetFieldFromField(Teigi.Head.DoSeiban ,
                MessageTranslator.TransMsg(15695) , TFieldKind.UnKind , TFieldType.Unknown
                    , (int)0 //Length
                    , (int)0 //Dec
                    , false , null , TRequired.NullOK , TNotNull.NullOK , "" , ""
                    , TFieldTp.tpNon , 0 , null , ImeMode.NoControl
                    , null , null , null , null , null , "");
            DoRirekiOya.SetFieldFromField(Teigi.Head.DoRirekiOya ,
                MessageTranslator.TransMsg(3118) , TFieldKind.UnKind , TFieldType.Unknown
                    , (int)0 //Length
                    , (int)0 //Dec
                    , false , null , TRequired.NullOK , TNotNull.NullOK , "" , ""
                    , TFieldTp.tpNon , 0 , null , ImeMode.NoControl
                    , null , null , null , null , null , "");
            DoRirekiKo.SetFieldFromField(Teigi.Head.DoRirekiKo ,
                  MessageTranslator.TransMsg(3119) , TFieldKind.UnKind , TFieldType.Unknown
                    , (int)0 //Length
                    , (int)0 //Dec
                    , false , null , TRequired.NullOK , TNotNull.NullOK , "" , ""
                    , TFieldTp.tpNon , 0 , null , ImeMode.NoControl
                    , null , null , null , null , null , "");
            // PickKu comes from Teigi.Item and has the same bare nullable setup as the Do fields
            // above.
            PickKu.SetFieldFromField(Teigi.Item.PickKu ,
                 MessageTranslator.TransMsg(13369) , TFieldKind.UnKind , TFieldType.Unknown
                    , (int)0 //Length
                    , (int)0 //Dec
                    , false , null , TRequired.NullOK , TNotNull.NullOK , "" , ""
                    , TFieldTp.tpNon , 0 , null , ImeMode.NoControl
                    , null , null , null , null , null , "");
            // CJyun comes from Teigi.Bunk and is one of the few fields that must be filled (NullNG
            // for both flags).
            CJyun.SetFieldFromField(Teigi.Bunk.CJyun ,
                MessageTranslator.TransMsg(3206) , TFieldKind.UnKind , TFieldType.Unknown
                    , (int)0 //Length
                    , (int)0 //Dec
                    , false , null , TRequired.NullNG , TNotNull.NullNG , "" , ""
                    , TFieldTp.tpNon , 0 , null , ImeMode.NoControl
                    , null , null , null , MessageTranslator.TransMsg(31988) , null , "");
            // Hand's list holds the integer values 0, 1 and 2. The third entry passes the same
            // MessageTranslator text (20100) in both text slots.
            List<ChoiceItem> lPaHand = new List<ChoiceItem>();
            lPaHand.Add( new ChoiceItem( 0 , MessageTranslator.TransMsg(31989) , MessageTranslator.TransMsg(31990) ));
            lPaHand.Add( new ChoiceItem( 1 , MessageTranslator.TransMsg(17456) , MessageTranslator.TransMsg(31991) ));
            lPaHand.Add( new ChoiceItem( 2 , MessageTranslator.TransMsg(20100) , MessageTranslator.TransMsg(20100) ));
            // The condition is Hand.Name plus " in (0,1,2)"; for a Name of "H" it reads "H in
            // (0,1,2)". This matches the three list values, and the default 0 is one of them.
            // Adding a choice to the list without widening this condition would leave the two out
            // of step.
            Hand.SetFieldFromField(Teigi.Seib.Hand ,
                MessageTranslator.TransMsg(17456) , TFieldKind.UnKind , TFieldType.Unknown
                    , (int)0 //Length
                    , (int)0 //Dec
                    , false , 0 , TRequired.NullOK , TNotNull.NullOK , Hand.Name + " in (0,1,2)" , ""
                    , TFieldTp.tpNon , 0 , lPaHand , ImeMode.NoControl
                    , "" , null , null , "" , null , "");
            // KoutHiki's list holds the two integer values 0 and 1, each with two translated
            // texts.
            List<ChoiceItem> lPAKoutHiki = new List<ChoiceItem>();
            lPAKoutHiki.Add( new ChoiceItem( 0 , MessageTranslator.TransMsg(31854) , MessageTranslator.TransMsg(31855) ));
            lPAKoutHiki.Add( new ChoiceItem( 1 , MessageTranslator.TransMsg(31856) , MessageTranslator.TransMsg(31857) ));
            // The default of 1 selects the second choice. The condition "Name in (0,1)" covers
            // exactly the two list values. The slot after the condition is null, and ImeMode is
            // Off rather than NoControl.
            KoutHiki.SetFieldFromField(Teigi.FieldMaster.IntKubun ,
                MessageTranslator.TransMsg(31853) , TFieldKind.UnKind , TFieldType.Unknown
                    , (int)0 //Length
                    , (int)0 //Dec
                    , false , 1 , TRequired.NullOK , TNotNull.NullOK , KoutHiki.Name + " in (0,1)" , null
                    , TFieldTp.tpNon , 0 , lPAKoutHiki , ImeMode.Off
                    , "" , null , null , MessageTranslator.TransMsg(31858) , null , "");
            // Note and SysNote share the FieldMaster.Note master and identical settings; only the
            // caption differs.
            Note.SetFieldFromField(Teigi.FieldMaster.Note ,
                 MessageTranslator.TransMsg(3209) , TFieldKind.UnKind , TFieldType.Unknown
                    , (int)0 //Length
                    , (int)0 //Dec
                    , false , null , TRequired.NullOK , TNotNull.NullOK , "" , ""
                    , TFieldTp.tpNon , 0 , null , ImeMode.NoControl
                    , null , null , null , "" , null , "");
            // Same configuration as Note, so both columns accept the same input.
            SysNote.SetFieldFromField(Teigi.FieldMaster.Note ,
                MessageTranslator.TransMsg(45037) , TFieldKind.UnKind , TFieldType.Unknown
                    , (int)0 //Length
                    , (int)0 //Dec
                    , false , null , TRequired.NullOK , TNotNull.NullOK , "" , ""
                    , TFieldTp.tpNon , 0 , null , ImeMode.NoControl
                    , null , null , null , "" , null , "");
            // PDate is nullable and is the fifth column of Index2, so rows with an empty PDate
            // still take part in that index.
            PDate.SetFieldFromField(Teigi.FieldMaster.Date ,
                MessageTranslator.TransMsg(3231) , TFieldKind.UnKind , TFieldType.Unknown
                    , (int)0 //Length
                    , (int)0 //Dec
                    , true , null , TRequired.NullOK , TNotNull.NullOK , "" , ""
                    , TFieldTp.tpNon , 0 , null , ImeMode.NoControl
                    , "" , null , null , MessageTranslator.TransMsg(1024) , null , "");
            // YDate matches PDate's settings except for the caption and an empty trailing text.
            YDate.SetFieldFromField(Teigi.FieldMaster.Date ,
                 MessageTranslator.TransMsg(3241) , TFieldKind.UnKind , TFieldType.Unknown
                    , (int)0 //Length
                    , (int)0 //Dec
                    , true , null , TRequired.NullOK , TNotNull.NullOK , "" , ""
                    , TFieldTp.tpNon , 0 , null , ImeMode.NoControl
                    , "" , null , null , "" , null , "");
            // The PSumi list has ten string choices: the empty string followed by nine single
            // letters. Every entry leaves the second argument empty and puts its translated text
            // third.
            List<ChoiceItem> lPaPSumi = new List<ChoiceItem>();
            lPaPSumi.Add( new ChoiceItem( "" , "" , MessageTranslator.TransMsg(31992) ));
            lPaPSumi.Add( new ChoiceItem( "P" , "" , MessageTranslator.TransMsg(31993) ));
            lPaPSumi.Add( new ChoiceItem( "Z" , "" , MessageTranslator.TransMsg(41561) ));
            lPaPSumi.Add( new ChoiceItem( "N" , "" , MessageTranslator.TransMsg(37165) ));
            lPaPSumi.Add( new ChoiceItem( "B" , "" , MessageTranslator.TransMsg(43564) ));
            lPaPSumi.Add( new ChoiceItem( "I" , "" , MessageTranslator.TransMsg(31998) ));
            lPaPSumi.Add( new ChoiceItem( "W" , "" , MessageTranslator.TransMsg(31938) ));
            lPaPSumi.Add( new ChoiceItem( "H" , "" , MessageTranslator.TransMsg(37163) ));
            lPaPSumi.Add( new ChoiceItem( "D" , "" , MessageTranslator.TransMsg(3770) ));
            lPaPSumi.Add( new ChoiceItem( "Q" , "" , MessageTranslator.TransMsg(43565) ));
            // PSumi and GSumi share the FieldMaster.CharKubun master. Neither passes a condition
            // expression, so unlike Hand and KoutHiki their allowed values appear only in the
            // choice list.
            PSumi.SetFieldFromField(Teigi.FieldMaster.CharKubun ,
                MessageTranslator.TransMsg(3242) , TFieldKind.UnKind , TFieldType.Unknown
                    , (int)0 //Length
                    , (int)0 //Dec
                    , true , null , TRequired.NullOK , TNotNull.NullOK , "" , ""
                    , TFieldTp.tpNon , 0 , lPaPSumi , ImeMode.NoControl
                    , "" , null , null , "" , null , "");
            // The GSumi list has three entries: "", "H" and "D". "H" and "D" also occur in the
            // PSumi list but with different translated texts, so the same letter reads differently
            // in the two columns.
            List<ChoiceItem> lPaGSumi = new List<ChoiceItem>();
            lPaGSumi.Add( new ChoiceItem( "" , "" , MessageTranslator.TransMsg(31992) ));
            lPaGSumi.Add( new ChoiceItem( "H" , "" , MessageTranslator.TransMsg(32000) ));
            lPaGSumi.Add( new ChoiceItem( "D" , "" , MessageTranslator.TransMsg(32001) ));
            // GSumi is nullable and passes true in the flag after Dec, like PSumi.
            GSumi.SetFieldFromField(Teigi.FieldMaster.CharKubun ,
                MessageTranslator.TransMsg(9618) , TFieldKind.UnKind , TFieldType.Unknown
                    , (int)0 //Length
                    , (int)0 //Dec
                    , true , null , TRequired.NullOK , TNotNull.NullOK , "" , ""
                    , TFieldTp.tpNon , 0 , lPaGSumi , ImeMode.NoControl
                    , "" , null , null , MessageTranslator.TransMsg(32002) , null , "");
            // ApproveKey is set with SetField as a string of length 5 with kind StrApproveKey. It
            // has no default and IME is switched off. The same MessageTranslator text (22478) is
            // passed first and as the trailing text.
            ApproveKey.SetField(MessageTranslator.TransMsg(22478) , TFieldKind.StrApproveKey
                , TFieldType.String
                ,  (int)5 //Length
                ,  (int)0 //Dec
                , false , (object)null , TRequired.NullOK , TNotNull.NullOK , "" , ""
                , TFieldTp.tpNon , 0 , (List<ChoiceItem>)null , ImeMode.Off
                , "" , "" , "" , MessageTranslator.TransMsg(22478) , (string)null , (string)null
                );
            // The width follows IdSource.InputUserLen, so changing that constant changes this
            // column too.
            Approver.SetField(MessageTranslator.TransMsg(21994) , TFieldKind.StrName , TFieldType.String
                ,  IdSource.InputUserLen //Length
                , (int)0 //Dec
                , false , (object)null , TRequired.NullOK , TNotNull.NullOK , "" , ""
                , TFieldTp.tpNon , 0 , (List<ChoiceItem>)null , ImeMode.Off
                , "" , "" , "" , MessageTranslator.TransMsg(21994) , (string)null , (string)null
                );
            // ApproveDate has kind FloatTimeStamp but type String, with its length taken from
            // IdSource.NumKeta and a boxed 0 as default. The first and trailing texts are both
            // 22569.
            ApproveDate.SetField(MessageTranslator.TransMsg(22569) , TFieldKind.FloatTimeStamp
                , TFieldType.String
                ,  IdSource.NumKeta //Length
                ,  (int)0 //Dec
                , false , (object)0 , TRequired.NullOK , TNotNull.NullOK , "" , ""
                , TFieldTp.tpNon , 0 , (List<ChoiceItem>)null , ImeMode.Off
                , "" , "" , "" , MessageTranslator.TransMsg(22569) , (string)null , (string)null
                );
            // Himoku is the last field configured; it comes from Teigi.Item and is fully nullable.
            Himoku.SetFieldFromField(Teigi.Item.Himoku ,
                 MessageTranslator.TransMsg(2248) , TFieldKind.UnKind , TFieldType.Unknown
                    , (int)0 //Length
                    , (int)0 //Dec
                    , false , null , TRequired.NullOK , TNotNull.NullOK , "" , ""
                    , TFieldTp.tpNon , 0 , null , ImeMode.NoControl
                    , "" , null , null , MessageTranslator.TransMsg(16450) , null , "");
        }
        //====================================
        /// <summary>
        /// Initialize
        /// </summary>
        public override void Init()
        {
            // The base Init runs before the indexes are built. UserID in the primary index is not
            // declared in this class, so it is inherited from LocalTable. Only PrimaryIndex passes
            // true as the second IndexDef argument; the pair (UserID, DID) forms it. Index2 lists
            // eight columns in a fixed order, and reordering them changes the index.
            base.Init();
            //.. PrimaryIndex
            PrimaryIndex = new IndexDef(new FieldDef[] {
                UserID , DID
            } , true);
            //.. Index1
            Index1 = new IndexDef(new FieldDef[] {
                Code
            } , false);
            //.. Index2
            Index2 = new IndexDef(new FieldDef[] {
                Bumo , Vendor , POrder , Ema , PDate , Code , PEda , KBan
            } , false);
            //.. Index3
            Index3 = new IndexDef(new FieldDef[] {
                POrder
            } , false);
            // This runs after all four IndexDef assignments, so any index it reads from these
            // properties is already the new definition.
            setIndexList();
        }
        //====================================
        //  FieldFields
        //--------------------
        public FieldDef DID = new FieldDef();
        /// <summary>
        /// Each FieldDef here is created by its initializer. Derived-class field initializers run
        /// before the base constructor, so these objects exist before base(dbLib) runs. setFieldAll
        /// and Init work on these same instances rather than replacing them.
        /// </summary>
        public FieldDef Bumo = new FieldDef();
        public FieldDef Vendor = new FieldDef();
        public FieldDef DesName = new FieldDef();
        /// <summary>
        /// Code is the whole of Index1 and a column of Index2.
        /// </summary>
        public FieldDef Code = new FieldDef();
        /// <summary>
        /// POrder is the whole of Index3 and a column of Index2.
        /// </summary>
        public FieldDef POrder = new FieldDef();
        public FieldDef PEda = new FieldDef();
        public FieldDef KBan = new FieldDef();
        /// <summary>
        /// KVol,FloatVol
        /// </summary>
        public FieldDef KVol = new FieldDef();
        /// <summary>
        /// Date,Date
        /// </summary>
        public FieldDef NDate = new FieldDef();
        /// <summary>
        /// IntKubun,IntKubun
        /// </summary>
        public FieldDef Ema = new FieldDef();
        public FieldDef Opt = new FieldDef();
        public FieldDef Seiban = new FieldDef();
        public FieldDef BEda = new FieldDef();
        /// <summary>
        /// HVol,FloatVol
        /// </summary>
        public FieldDef HVol = new FieldDef();
        public FieldDef DTime = new FieldDef();
        public FieldDef STime = new FieldDef();
        public FieldDef Rate = new FieldDef();
        /// <summary>
        /// CRateS
        /// </summary>
        public FieldDef CRate = new FieldDef();
        public FieldDef VCode = new FieldDef();
        /// <summary>
        /// TID is configured by SetField rather than from a master, like the three approval fields
        /// below.
        /// </summary>
        public FieldDef TID = new FieldDef();
        public FieldDef Price = new FieldDef();
        /// <summary>
        /// FloatTax,FloatTax
        /// </summary>
        public FieldDef Tax = new FieldDef();
        /// <summary>
        /// Bumo,Bumo
        /// </summary>
        public FieldDef Hokan = new FieldDef();
        public FieldDef JCode = new FieldDef();
        /// <summary>
        /// WCode is the only SetFieldFromField field that passes a nonzero length.
        /// </summary>
        public FieldDef WCode = new FieldDef();
        public FieldDef NextBumo = new FieldDef();
        /// <summary>
        /// FloatVol,FloatVol
        /// </summary>
        public FieldDef CVol = new FieldDef();
        public FieldDef Rev = new FieldDef();
        public FieldDef DoFukusuu = new FieldDef();
        public FieldDef DoSeiban = new FieldDef();
        public FieldDef DoRirekiOya = new FieldDef();
        public FieldDef DoRirekiKo = new FieldDef();
        public FieldDef PickKu = new FieldDef();
        /// <summary>
        /// CJyun,CJyun
        /// </summary>
        public FieldDef CJyun = new FieldDef();
        public FieldDef Hand = new FieldDef();
        /// <summary>
        /// IntKubun,IntKubun
        /// </summary>
        public FieldDef KoutHiki = new FieldDef();
        /// <summary>
        /// Note,Note
        /// </summary>
        public FieldDef Note = new FieldDef();
        /// <summary>
        /// Note,Note
        /// </summary>
        public FieldDef SysNote = new FieldDef();
        /// <summary>
        /// Date,Date
        /// </summary>
        public FieldDef PDate = new FieldDef();
        /// <summary>
        /// Date,Date
        /// </summary>
        public FieldDef YDate = new FieldDef();
        /// <summary>
        /// CharKubun,CharKubun
        /// </summary>
        public FieldDef PSumi = new FieldDef();
        /// <summary>
        /// CharKubun,CharKubun
        /// </summary>
        public FieldDef GSumi = new FieldDef();
        /// <summary>
        /// ApproveKey, Approver and ApproveDate are configured by SetField with explicit string
        /// lengths, not from a Teigi master.
        /// </summary>
        public FieldDef ApproveKey = new FieldDef();
        public FieldDef Approver = new FieldDef();
        public FieldDef ApproveDate = new FieldDef();
        public FieldDef Himoku = new FieldDef();
        //====================================
        /// <summary>
        /// Constractor 
        /// </summary>
        public VoucherTable(SqlBuilder  dbLib) : base(dbLib)
        {
            // These assignments run after base(dbLib) returns, so the base constructor sees
            // whatever TableName held before this line.
            TableName = "XDENP";
            // The caption is a MessageTranslator text, looked up when the table object is
            // constructed.
            TableCaption = MessageTranslator.TransMsg(773);
            TableType = TTableType.Table;
            // Marked as a transaction table, in contrast to the TTableType.Table value set on the
            // previous line, which describes its structure.
            TableKind = TTableKind.Transaction;
        }
    }
}
