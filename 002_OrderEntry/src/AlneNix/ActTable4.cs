/*
 * Defines two transaction tables, XHACT and XPICK, as TransactionTable subclasses whose public
 * FieldDef members describe their columns. Each constructor sets the table name, a caption and the
 * table type and kind. setFieldAll then fills each declared FieldDef, either directly with
 * SetField or by copying a Teigi template with SetFieldFromField, adding a label, null rules, a
 * default and sometimes a check expression. Init builds a primary index and three further indexes
 * from those same FieldDef instances and then calls setIndexList. Both overrides call the base
 * implementation before doing their own work.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace AlneNix {

 /// <summary>
 /// 出庫テーブル。
 /// </summary>
 public class ActTable4 : TransactionTable {

  /// <summary>
  /// AID is the only column of ActTable4's primary index, so a single integer identifies each XHACT
  /// row.
  /// </summary>
  public FieldDef AID = new FieldDef();
  /// <summary>
  /// POrder, PEda and Bun are the three fields marked tpKeyField; Index2 combines them with Code
  /// and Bumo.
  /// </summary>
  public FieldDef POrder = new FieldDef();
  public FieldDef PEda = new FieldDef();
  public FieldDef Bun = new FieldDef();
  public FieldDef Code = new FieldDef();
  public FieldDef Bumo = new FieldDef();
  public FieldDef Hokan = new FieldDef();
  public FieldDef AKubu = new FieldDef();
  public FieldDef AKubu2 = new FieldDef();
  public FieldDef Jitu = new FieldDef();
  public FieldDef Jitu0 = new FieldDef();
  public FieldDef IDate = new FieldDef();
  public FieldDef FDate = new FieldDef();
  public FieldDef FTime = new FieldDef();
  public FieldDef HPrice = new FieldDef();
  public FieldDef MinasiZaik = new FieldDef();
  public FieldDef WCode = new FieldDef();
  public FieldDef iPOrder = new FieldDef();
  public FieldDef iEda = new FieldDef();
  public FieldDef iBun = new FieldDef();
  public FieldDef fromPS = new FieldDef();
  public FieldDef manuHiki = new FieldDef();
  public FieldDef DoRirekiKo = new FieldDef();
  public FieldDef DoSeiban = new FieldDef();
  public FieldDef OyaCode = new FieldDef();
  public FieldDef Note = new FieldDef();
  public FieldDef SysNote = new FieldDef();
  public FieldDef HID = new FieldDef();
  public FieldDef WAtrn = new FieldDef();
  public FieldDef KEda = new FieldDef();
  public FieldDef KBan = new FieldDef();

  /// <summary>
  /// Only table metadata is set here. The FieldDef members are still the empty instances from their
  /// initializers; setFieldAll configures them and Init builds the indexes.
  /// </summary>
  public ActTable4( SqlBuilder dbLib ) : base( dbLib ) {
   TableName    = "XHACT";
   // The caption is looked up through MessageTranslator by message number rather than written out
   // as text.
   TableCaption = MessageTranslator.TransMsg( 745 );
   TableType    = TTableType.Table;
   TableKind    = TTableKind.Transaction;
  }


  /// <summary>
  /// Each call passes its settings by position: label, kind, type, size, a default, the required
  /// and not-null rules, an optional condition string, a category such as tpKeyField or tpZaik, an
  /// optional choice list and the IME mode. SetFieldFromField also takes a Teigi field as its first
  /// argument.
  /// </summary>
  public override void setFieldAll() {
   // base.setFieldAll runs before the XHACT fields below are configured.
   base.setFieldAll();

   // AID is the only field in this table set with plain SetField, as an Int defaulting to 0. Every
   // other field copies a Teigi template.
   AID.SetField( "AID", TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg( 20551 ), null, null );
   // POrder, PEda and Bun mark both null rules NullNG. POrder and PEda pass no default (null),
   // while Bun defaults to 0.
   POrder.SetFieldFromField( Teigi.SAct.POrder, MessageTranslator.TransMsg( 3297 ), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField, 0, null, ImeMode.NoControl, null					, null, null					, MessageTranslator.TransMsg( 24361 ), null, "" );
   PEda.SetFieldFromField( Teigi.SAct.PEda, MessageTranslator.TransMsg( 3311 ), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField, 0, null, ImeMode.NoControl, null					, null, null					, MessageTranslator.TransMsg( 24361 ), null, "" );
   Bun.SetFieldFromField( Teigi.SAct.Bun, MessageTranslator.TransMsg( 3312 ), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField, 0, null, ImeMode.NoControl, "", null					, null					, MessageTranslator.TransMsg( 24361 ), null, "" );
   Code.SetFieldFromField( Teigi.Hiki.Code, MessageTranslator.TransMsg( 1739 ), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null					, null					, null					, "", null, "" );
   // The default comes from IdSource.DefaultBumo. PickTable uses the same constant for both Moto
   // and Hokan.
   Bumo.SetFieldFromField( Teigi.Hiki.Bumo, MessageTranslator.TransMsg( 3298 ), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, IdSource.DefaultBumo, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0, null, ImeMode.NoControl, null					, null					, null					, "", null, "" );
   // Hokan defaults to an empty string, unlike Bumo above. Both are tpChkCode with both null rules
   // NullOK.
   Hokan.SetFieldFromField( Teigi.Hiki.Hokan, MessageTranslator.TransMsg( 3009 ), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, "", TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0, null, ImeMode.NoControl, "", null					, null					, MessageTranslator.TransMsg( 9965 ), null, "" );
   AKubu.SetFieldFromField( Teigi.SAct.AKubu, MessageTranslator.TransMsg( 3103 ), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null					, null					, MessageTranslator.TransMsg( 1076 ), null, "" );
   AKubu2.SetFieldFromField( Teigi.SAct.AKubu2, MessageTranslator.TransMsg( 3105 ), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null					, null					, MessageTranslator.TransMsg( 1071 ), null, "" );
   // Jitu and Jitu0 copy the same FloatVol template, use tpZaik and default to 0. They differ in
   // label, in the required rule (NullNG for Jitu, NullOK for Jitu0) and in the trailing text.
   Jitu.SetFieldFromField( Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg( 3302 ), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullOK, "", "", TFieldTp.tpZaik, 0, null, ImeMode.NoControl, "", null					, null					, "", null, "" );
   Jitu0.SetFieldFromField( Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg( 3303 ), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZaik, 0, null, ImeMode.NoControl, "", null					, null					, MessageTranslator.TransMsg( 1077 ), null, "" );
   IDate.SetFieldFromField( Teigi.FieldMaster.Date, MessageTranslator.TransMsg( 3258 ), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null					, null					, MessageTranslator.TransMsg( 15188 ), null, "" );
   // FDate pairs TRequired.NullOK with TNotNull.NullNG, as do MinasiZaik, WCode and WAtrn; Jitu
   // uses the reverse pairing.
   FDate.SetFieldFromField( Teigi.SAct.FDate, MessageTranslator.TransMsg( 3304 ), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null					, null					, MessageTranslator.TransMsg( 1078 ), null, "" );
   FTime.SetFieldFromField( Teigi.FieldMaster.StrTime, MessageTranslator.TransMsg( 8759 ), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null					, null					, MessageTranslator.TransMsg( 32090 ), null, "" );
   HPrice.SetFieldFromField( Teigi.StockFieldDefinitions.ATumiPrice, MessageTranslator.TransMsg( 3305 ), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpVTank, 0, null, ImeMode.NoControl, "", null					, null					, MessageTranslator.TransMsg( 1073 ), null, "" );
   MinasiZaik.SetFieldFromField( Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg( 20473 ), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null					, null					, MessageTranslator.TransMsg( 20476 ), null, "" );
   // WCode is the only copied field given a nonzero size, IdSource.WCodeLen, and it defaults to
   // the literal "NONE".
   WCode.SetFieldFromField( Teigi.Denp.WCode, MessageTranslator.TransMsg( 3065 ), TFieldKind.UnKind, TFieldType.Unknown, IdSource.WCodeLen, 0, true, "NONE", TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null					, null					, null					, null, null, "" );
   iPOrder.SetFieldFromField( Teigi.Hiki.iPOrder, MessageTranslator.TransMsg( 3299 ), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpIPOrder, 0, null, ImeMode.NoControl, "", null					, null					, MessageTranslator.TransMsg( 1079 ), null, "" );
   iEda.SetFieldFromField( Teigi.Hiki.iEda, MessageTranslator.TransMsg( 8516 ), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null					, null					, MessageTranslator.TransMsg( 1079 ), null, "" );
   iBun.SetFieldFromField( Teigi.Hiki.iBun, MessageTranslator.TransMsg( 8515 ), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null					, null					, MessageTranslator.TransMsg( 1079 ), null, "" );
   fromPS.SetFieldFromField( Teigi.Hiki.fromPS, MessageTranslator.TransMsg( 3024 ), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null					, null					, MessageTranslator.TransMsg( 15189 ), null, "" );
   // The condition allows exactly the values 0 to 4, which match the five ChoiceItem entries.
   // Adding or removing a choice means changing both lists together. manuHiki.Name is read while
   // the arguments are evaluated, so the condition uses the name the field has before this call
   // runs.
   manuHiki.SetFieldFromField( Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg( 3306 ), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, 0, TRequired.NullOK, TNotNull.NullOK, manuHiki.Name + " in (0,1,2,3,4)", "", TFieldTp.tpNon, 0, new List<ChoiceItem>() { new ChoiceItem( 0, MessageTranslator.TransMsg( 32095 ), "" ), new ChoiceItem( 1, MessageTranslator.TransMsg( 32096 ), "" ), new ChoiceItem( 2, MessageTranslator.TransMsg( 32097 ), "" ), new ChoiceItem( 3, MessageTranslator.TransMsg( 32098 ), "" ), new ChoiceItem( 4, MessageTranslator.TransMsg( 34304 ), "" ) }, ImeMode.NoControl, "", null					, null					, "", null, "" );
   DoRirekiKo.SetFieldFromField( Teigi.Hiki.DoRirekiKo, MessageTranslator.TransMsg( 3119 ), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null					, null					, null					, null, null, "" );
   DoSeiban.SetFieldFromField( Teigi.Hiki.DoSeiban, MessageTranslator.TransMsg( 15695 ), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null					, null					, null					, null, null, "" );
   OyaCode.SetFieldFromField( Teigi.Hiki.OyaCode, MessageTranslator.TransMsg( 3390 ), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0, null, ImeMode.NoControl, null					, null					, null					, "", null, "" );
   Note.SetFieldFromField( Teigi.FieldMaster.Note, MessageTranslator.TransMsg( 3209 ), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null					, null					, "", null, "" );
   SysNote.SetFieldFromField( Teigi.FieldMaster.Note, MessageTranslator.TransMsg( 45037 ), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null					, null					, "", null, "" );
   // HID is declared here with TFieldKind.ID and TFieldType.Long, while PickTable's HID is Int and
   // UnKind. In both tables HID alone forms Index3.
   HID.SetFieldFromField( Teigi.Hiki.HID, "HID", TFieldKind.ID, TFieldType.Long, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null					, null					, MessageTranslator.TransMsg( 35457 ), null, "" );
   // WAtrn copies the same IntKubun template as manuHiki but has no default, condition or choice
   // list.
   WAtrn.SetFieldFromField( Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg( 35025 ), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, null, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null					, null					, null					, MessageTranslator.TransMsg( 45419 ), null, "" );
   // The condition admits 0 to 9999 inclusive: 9999 passes, while 10000 and -1 fail. The lower
   // bound names the column by the literal KEDA, and the upper bound uses KEda.Name.
   KEda.SetFieldFromField( Teigi.FieldMaster.PEda, MessageTranslator.TransMsg( 44761 ), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "KEDA>=0 and " + KEda.Name + "<=9999", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null					, null					, null					, MessageTranslator.TransMsg( 44760 ), null, "" );
   // KBan's condition only sets a lower bound: 0 passes and -1 fails, with no upper limit, unlike
   // KEda.
   KBan.SetFieldFromField( Teigi.FieldMaster.KBan, MessageTranslator.TransMsg( 31799 ), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "" + KBan.Name + ">=0", null, TFieldTp.tpNon, 0, null, ImeMode.NoControl, null					, null					, null					, MessageTranslator.TransMsg( 44760 ), null, "" );
  }



  /// <summary>
  /// base.Init runs first. setIndexList is called last, once PrimaryIndex and Index1 to Index3 all
  /// hold the definitions built here.
  /// </summary>
  public override void Init() {
   base.Init();

   // Only PrimaryIndex passes true as its second argument. The other three pass false, so values
   // such as one Code shared by many rows are not limited to one row.
   PrimaryIndex = new IndexDef( new FieldDef[] { AID }, true );
   Index1 = new IndexDef( new FieldDef[] { Code }				 , false );
   // Index2's column order starts with the three tpKeyField columns, then adds Code and Bumo.
   Index2 = new IndexDef( new FieldDef[] { POrder, PEda, Bun, Code, Bumo }, false );
   Index3 = new IndexDef( new FieldDef[] { HID }				 , false );
   setIndexList();
  }
 }




 /// <summary>
 /// 引取テーブル。
 /// </summary>
 public class PickTable : TransactionTable {

  /// <summary>
  /// PickTable has no standalone id column like AID. Its primary key in Init combines fromHR, HID,
  /// POrder, PEda and Code.
  /// </summary>
  public FieldDef POrder = new FieldDef();
  public FieldDef PEda = new FieldDef();
  public FieldDef Code = new FieldDef();
  public FieldDef Moto = new FieldDef();
  public FieldDef Hokan = new FieldDef();
  public FieldDef Seiban = new FieldDef();
  public FieldDef BEda = new FieldDef();
  public FieldDef Need = new FieldDef();
  public FieldDef PActVol = new FieldDef();
  public FieldDef KVol = new FieldDef();
  public FieldDef KariVol = new FieldDef();
  public FieldDef PickDate = new FieldDef();
  public FieldDef iPOrder = new FieldDef();
  public FieldDef iEda = new FieldDef();
  public FieldDef iBun = new FieldDef();
  public FieldDef fromPS = new FieldDef();
  public FieldDef LotName = new FieldDef();
  public FieldDef GDate = new FieldDef();
  public FieldDef Rev = new FieldDef();
  public FieldDef PSumi = new FieldDef();
  public FieldDef DoRirekiKo = new FieldDef();
  public FieldDef DoSeiban = new FieldDef();
  public FieldDef PickKu = new FieldDef();
  public FieldDef HID = new FieldDef();
  public FieldDef fromHR = new FieldDef();
  public FieldDef Note = new FieldDef();
  public FieldDef SysNote = new FieldDef();
  public FieldDef WAtrn = new FieldDef();
  public FieldDef KEda = new FieldDef();

  /// <summary>
  /// The constructor follows the same pattern as ActTable4's but names the table XPICK and uses a
  /// different caption message.
  /// </summary>
  public PickTable( SqlBuilder dbLib ) : base( dbLib ) {
   TableName = "XPICK";
   TableCaption = MessageTranslator.TransMsg( 13060 );
   TableType = TTableType.Table;
   TableKind = TTableKind.Transaction;
  }


  /// <summary>
  /// Most fields here use plain SetField with an explicit type and size, such as IdSource.OrderLen,
  /// 25 or 1000. The rest copy Teigi templates.
  /// </summary>
  public override void setFieldAll() {
   base.setFieldAll();

   // POrder is a String of IdSource.OrderLen and PEda is an Int defaulting to 0. Both combine
   // TRequired.NullOK with TNotNull.NullNG, and both belong to the primary key.
   POrder.SetField( MessageTranslator.TransMsg( 12988 ), TFieldKind.UnKind, TFieldType.String, IdSource.OrderLen, 0, false, null, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg( 1079 ), null, null );
   PEda.SetField( MessageTranslator.TransMsg( 2278 ), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg( 1079 ), null, null );
   // Code copies Teigi.FieldMaster.HeadCode rather than the Teigi.Hiki.Code template that
   // ActTable4 uses. Both of its null rules are NullNG.
   Code.SetFieldFromField( Teigi.FieldMaster.HeadCode, MessageTranslator.TransMsg( 1739 ), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null					, null					, null					, "", null, "" );
   // Moto and Hokan are both Strings sized IdSource.BumoLen, categorised tpChkCode, with both null
   // rules NullOK.
   Moto.SetField( MessageTranslator.TransMsg( 12984 ), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, IdSource.DefaultBumo, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0, null, ImeMode.Off, "", "", "", "", null, null );
   Hokan.SetField( MessageTranslator.TransMsg( 12986 ), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, IdSource.DefaultBumo, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0, null, ImeMode.Off, "", "", "", "", null, null );
   Seiban.SetField( MessageTranslator.TransMsg( 2277 ), TFieldKind.UnKind, TFieldType.String, IdSource.SeibanLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null );
   BEda.SetField( MessageTranslator.TransMsg( 12880 ), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null );
   // Need, PActVol, KVol and KariVol copy the FloatVol template but pass TFieldType.Decimal
   // explicitly. All default to 0 and use tpZaik, and only KariVol carries a trailing translated
   // text.
   Need.SetFieldFromField( Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg( 6768 ), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZaik, 0, null, ImeMode.Off, "", "", "", ""						, null, "" );
   PActVol.SetFieldFromField( Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg( 24689 ), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZaik, 0, null, ImeMode.Off, "", "", "", ""						, null, "" );
   KVol.SetFieldFromField( Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg( 3227 ), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZaik, 0, null, ImeMode.Off, "", "", "", ""						, null, "" );
   KariVol.SetFieldFromField( Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg( 3247 ), TFieldKind.UnKind, TFieldType.Decimal, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZaik, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg( 18956 ), null, "" );
   // PickDate and GDate are Strings of length 9 categorised tpDate, so they hold dates as text of
   // at most nine characters.
   PickDate.SetField( MessageTranslator.TransMsg( 24690 ), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg( 24691 ), null, null );
   iPOrder.SetFieldFromField( Teigi.SAct.POrder, MessageTranslator.TransMsg( 33702 ), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null					, null					, null					, MessageTranslator.TransMsg( 32100 ), null, "" );
   iEda.SetField( MessageTranslator.TransMsg( 33703 ), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg( 32101 ), null, null );
   iBun.SetField( MessageTranslator.TransMsg( 33704 ), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg( 32102 ), null, null );
   // fromPS is set here as a four-character String, whereas ActTable4 copies its fromPS from
   // Teigi.Hiki.fromPS.
   fromPS.SetField( MessageTranslator.TransMsg( 3024 ), TFieldKind.UnKind, TFieldType.String, 4, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg( 15189 ), null, null );
   LotName.SetField( MessageTranslator.TransMsg( 3261 ), TFieldKind.UnKind, TFieldType.String, 25, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg( 1052 ), null, null );
   GDate.SetField( MessageTranslator.TransMsg( 23278 ), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate, 0, null, ImeMode.Off, "", "", "", ""						, null, null );
   Rev.SetField( MessageTranslator.TransMsg( 15174 ), TFieldKind.UnKind, TFieldType.String, 4, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", ""						, null, null );
   // PSumi is a one-character String with no default.
   PSumi.SetField( MessageTranslator.TransMsg( 31993 ), TFieldKind.UnKind, TFieldType.String, 1, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg( 46957 ), null, null );
   // DoRirekiKo and PickKu are the only fields in either table that pass Misettei for both null
   // rules.
   DoRirekiKo.SetFieldFromField( Teigi.Head.DoRirekiKo, MessageTranslator.TransMsg( 3119 ), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", ""						, null, "" );
   DoSeiban.SetFieldFromField( Teigi.Slip.DoSeiban, MessageTranslator.TransMsg( 15695 ), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null					, null					, null					, null, null, "" );
   PickKu.SetFieldFromField( Teigi.Item.PickKu, MessageTranslator.TransMsg( 13369 ), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", ""						, null, "" );
   // HID is an Int defaulting to 0, NullNG for both rules, and is the second column of the primary
   // key.
   HID.SetField( "HID", TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg( 35457 ), null, null );
   // fromHR defaults to "H", is NullNG under the not-null rule and leads the primary key. For
   // example, two rows with the same HID, POrder, PEda and Code can coexist if one has fromHR "H"
   // and the other a different value.
   fromHR.SetField( MessageTranslator.TransMsg( 10737 ), TFieldKind.UnKind, TFieldType.String, 4, 0, false, "H", TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg( 44557 ), null, null );
   WAtrn.SetFieldFromField( Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg( 35025 ), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, true, null, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null					, null					, null					, MessageTranslator.TransMsg( 45419 ), null, "" );
   // Note and SysNote are Strings of up to 1000 characters. They are the only fields here with
   // ImeMode.On; the others use Off or NoControl.
   Note.SetField( MessageTranslator.TransMsg( 3209 ), TFieldKind.UnKind, TFieldType.String, 1000, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On, "", "", "", ""							, null, null );
   SysNote.SetField( MessageTranslator.TransMsg( 45037 ), TFieldKind.UnKind, TFieldType.String, 1000, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On, "", "", "", ""							, null, null );
   // KEda repeats ActTable4's 0 to 9999 condition and NullNG rules.
   KEda.SetFieldFromField( Teigi.FieldMaster.PEda, MessageTranslator.TransMsg( 44761 ), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "KEDA>=0 and " + KEda.Name + "<=9999", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null					, null					, null					, MessageTranslator.TransMsg( 44760 ), null, "" ); 
  }



  /// <summary>
  /// As in ActTable4, base.Init runs first and setIndexList is called after all four indexes are
  /// assigned.
  /// </summary>
  public override void Init() {
   base.Init();

   // The primary key's column order is fromHR, HID, POrder, PEda, Code, and only this index passes
   // true.
   PrimaryIndex = new IndexDef( new FieldDef[] { fromHR, HID, POrder, PEda, Code }, true );
   // Index1 repeats the primary key's last three columns without fromHR and HID. It passes false,
   // so one order key and Code may appear under several HID or fromHR values.
   Index1 = new IndexDef( new FieldDef[] { POrder, PEda, Code }, false );
   // Index2 holds Code alone and Index3 holds HID alone, the same single-column choices ActTable4
   // makes for its Index1 and Index3.
   Index2 = new IndexDef( new FieldDef[] { Code }, false );
   Index3 = new IndexDef( new FieldDef[] { HID }, false );
   setIndexList();
  }
 }
}
