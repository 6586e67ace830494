/*
 * Builds a stock summary view that collapses stock rows into one row per item code, or one row per
 * code and JYOGAI value when IdSource.MakeShoukeiViewWithJyogai is set. setFieldAll gives each
 * public FieldDef a Teigi base definition, a translated caption and its settings. Init picks a
 * unique primary index, and ViewSelect returns the SQL whose column aliases line up with those
 * fields. Init and ViewSelect read the same IdSource flag, so the index keys and the grouping of
 * the query change together. Prices are summed weighted by quantity and then divided back by the
 * total quantity. Each row is also joined to the latest ZOldTbl period whose date key has '99' in
 * characters 7–8, and to estimated quantities worked out from slips and actuals.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace AlneNix
{
	/// <summary>
	/// Most column aliases in ViewSelect are written as literals (ZAIK, TMIN, ZENZAN and so on),
	/// and only some come from a field's Name, such as SouKingaku.Name. When renaming, keep the SQL
	/// and the FieldDef names in step.
	/// </summary>
	public class StockSummaryView2:SelectView
	{
		/// <summary>
		/// Calls the base version first, then sets up each field from a Teigi base definition and a
		/// caption from MessageTranslator.TransMsg. The remaining settings are mostly the same for
		/// every field, and the ones that differ are noted at those fields.
		/// </summary>
		public override void setFieldAll()
		{
			base.setFieldAll();
			// Code, Hokan and Genka are the only fields passed TRequired.NullNG and
			// TNotNull.NullNG; every other field passes NullOK for both.
			Code.SetFieldFromField(Teigi.FieldMaster.HeadCode, 			/*コード*/MessageTranslator.TransMsg(1739), TFieldKind.UnKind, TFieldType.Unknown, 0,0, false, null, 		TRequired.NullNG,TNotNull.NullNG, "","", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null,null,null, "", null, "");
			Rev.SetFieldFromField(Teigi.FieldMaster.StrKubun, 				/*赤ブ  */MessageTranslator.TransMsg(15174), TFieldKind.UnKind, TFieldType.Unknown, 0,0, false, null,		TRequired.NullOK,TNotNull.NullOK, "","", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "",null,null, "", null, "");
			// Jyogai defaults to 0, carries the condition text "<Jyogai.Name> in (0,1)" and has a
			// choice list with the values 0 and 1. ViewSelect returns a real JYOGAI only when
			// IdSource.MakeShoukeiViewWithJyogai is set, and the literal 0 otherwise, which stays
			// inside that range.
			Jyogai.SetFieldFromField(Teigi.FieldMaster.IntKubun, 				/*除外ス*/MessageTranslator.TransMsg(6416), TFieldKind.UnKind, TFieldType.Unknown, 0,0, false, 0,		TRequired.NullOK,TNotNull.NullOK, Jyogai.Name+" in (0,1)","", TFieldTp.tpNon, 0,
                new List<ChoiceItem> 
				{
                    new ChoiceItem(0, /*含む*/MessageTranslator.TransMsg(31972), MessageTranslator.TransMsg(31973)),
                    new ChoiceItem(1, /*含まない*/MessageTranslator.TransMsg(31974), MessageTranslator.TransMsg(31975))
				}, ImeMode.NoControl, "",null,null, "", null, "");
			// Hokan defaults to IdSource.DefaultBumo, but ViewSelect fills HOKAN with one
			// translated caption on every row, so this column never tells rows apart within the
			// key.
			Hokan.SetFieldFromField(Teigi.FieldMaster.Bumo, 					/*倉庫  */MessageTranslator.TransMsg(3068), TFieldKind.UnKind, TFieldType.Unknown, 0,0, false, IdSource.DefaultBumo,TRequired.NullNG,TNotNull.NullNG, "","", TFieldTp.tpNon, 0, null, ImeMode.NoControl,  null,null ,null,  /*０：無効　１：有効が処理対象*/MessageTranslator.TransMsg(3216), null, "");
			// Zaik is the only field given TFieldTp.tpZaik. ASumPrice gets tpZTank, SouKingaku
			// gets tpGaku, and all the rest use tpNon.
			Zaik.SetFieldFromField(Teigi.FieldMaster.FloatVol, 				/*数量  */MessageTranslator.TransMsg(3126), TFieldKind.UnKind, TFieldType.Unknown, 0,0, true, 0, 		TRequired.NullOK,TNotNull.NullOK, "","", TFieldTp.tpZaik , 0, null, ImeMode.NoControl,"",null,null,/*表示されますが、入力できません*/MessageTranslator.TransMsg(31976), null, "");
			ZaikK.SetFieldFromField(Teigi.StockFieldDefinitions.Zaik, 								/*健全棚*/MessageTranslator.TransMsg(3130), TFieldKind.UnKind, TFieldType.Unknown, 0,0, true, 0, 		TRequired.NullOK,TNotNull.NullOK, "","", TFieldTp.tpNon, 0,  null, ImeMode.NoControl,"",null,null,  /*棚卸・検収で実績が登録されると減ります*/MessageTranslator.TransMsg(968), null, "");
			ZaikM.SetFieldFromField(Teigi.StockFieldDefinitions.Zaik, 								/*不良狙*/MessageTranslator.TransMsg(3132), TFieldKind.UnKind, TFieldType.Unknown, 0,0, true, 0, 		TRequired.NullOK,TNotNull.NullOK, "","", TFieldTp.tpNon, 0,  null, ImeMode.NoControl,"",null,null, "", null, "");
			// ViewSelect returns 0 for MINASIZAIK, as it does for ZAIKM, CHAKUSHUZAIK, TANAZEN and
			// ZAIKTANA, because those columns are literals in its inner select rather than sums.
			MinasiZaik.SetFieldFromField(Teigi.StockFieldDefinitions.Zaik, 						/*みなし*/MessageTranslator.TransMsg(20473), TFieldKind.UnKind, TFieldType.Unknown, 0,0, true, 0, 		TRequired.NullOK,TNotNull.NullOK, "","", TFieldTp.tpNon, 0,  null, ImeMode.NoControl,"",null,null,  /*みなし在庫数　不良狙は入りません*/MessageTranslator.TransMsg(20474), null, "");
			TMIn.SetFieldFromField(Teigi.StockFieldDefinitions.Zaik, 								/*入数  */MessageTranslator.TransMsg(3136), TFieldKind.UnKind, TFieldType.Unknown, 0,0, true, 0, 		TRequired.NullOK,TNotNull.NullOK, "","", TFieldTp.tpNon, 0,  null, ImeMode.NoControl,"",null,null,  /*仕入明細から見積貸検収で登録された数量*/MessageTranslator.TransMsg(13763), null, "");
			TMOut.SetFieldFromField(Teigi.StockFieldDefinitions.Zaik, 								/*出数  */MessageTranslator.TransMsg(3138), TFieldKind.UnKind, TFieldType.Unknown, 0,0, false, 0, 		TRequired.NullOK,TNotNull.NullOK, "","", TFieldTp.tpNon, 0,  null, ImeMode.NoControl,"",null,null,  /*出荷伝票で登録された数量*/MessageTranslator.TransMsg(964), null, "");
			TMOIn.SetFieldFromField(Teigi.StockFieldDefinitions.Zaik, 								/*在庫訂正入*/MessageTranslator.TransMsg(3140), TFieldKind.UnKind, TFieldType.Unknown, 0,0, false, 0, 		TRequired.NullOK,TNotNull.NullOK, "","", TFieldTp.tpNon, 0,  null, ImeMode.NoControl,"",null,null,  /*在庫訂正伝票で登録された数量*/MessageTranslator.TransMsg(970), null, "");
			TMOOut.SetFieldFromField(Teigi.StockFieldDefinitions.Zaik, 							/*往返出  */MessageTranslator.TransMsg(3142), TFieldKind.UnKind, TFieldType.Unknown, 0,0, true, 0, 		TRequired.NullOK,TNotNull.NullOK, "","", TFieldTp.tpNon, 0,  null, ImeMode.NoControl,"",null,null,  /*斡旋出荷伝票で登録された数量*/MessageTranslator.TransMsg(18661), null, "");
			TMHiki.SetFieldFromField(Teigi.StockFieldDefinitions.Zaik, 							/*引当数*/MessageTranslator.TransMsg(3144), TFieldKind.UnKind, TFieldType.Unknown, 0,0, true, 0, 		TRequired.NullOK,TNotNull.NullOK, "","", TFieldTp.tpNon, 0,  null, ImeMode.NoControl,"",null,null,  /*出荷伝票で動荷基準も成立で登録された数量*/MessageTranslator.TransMsg(971), null, "");
			TMOHiki.SetFieldFromField(Teigi.StockFieldDefinitions.Zaik, 							/*往引数*/MessageTranslator.TransMsg(3146), TFieldKind.UnKind, TFieldType.Unknown, 0,0, true, 0, 		TRequired.NullOK,TNotNull.NullOK, "","", TFieldTp.tpNon, 0,  null, ImeMode.NoControl,"",null,null,  /*斡旋出荷伝票で消費の引当数登録された数量*/MessageTranslator.TransMsg(974), null, "");
			TMKigenOut.SetFieldFromField(Teigi.StockFieldDefinitions.Zaik, 					/*賞味切れ*/MessageTranslator.TransMsg(23703), TFieldKind.UnKind, TFieldType.Unknown, 0,0, true, 0, 		TRequired.NullOK,TNotNull.NullOK, "","", TFieldTp.tpNon, 0,  null, ImeMode.NoControl,"",null,null,  /*期限切れ数量*/MessageTranslator.TransMsg(23704), null, "");
			ChakushuZaik.SetFieldFromField(Teigi.StockFieldDefinitions.Zaik, 				/*着手在庫*/MessageTranslator.TransMsg(21515), TFieldKind.UnKind, TFieldType.Unknown, 0,0, true, 0, 		TRequired.NullOK,TNotNull.NullOK, "","", TFieldTp.tpNon, 0,  null, ImeMode.NoControl,"",null,null,  /*作業実績で登録された着手在庫数量*/MessageTranslator.TransMsg(21516), null, "");
			// Zenzan and ZenPrice come from the left-joined earlier-period subquery in ViewSelect.
			// Unlike HVOL and CANHVOL they are not turned from null to 0, so a code with no
			// matching earlier row shows null here.
			Zenzan.SetFieldFromField(Teigi.StockFieldDefinitions.Zaik, 							/*前残  */MessageTranslator.TransMsg(3148), TFieldKind.UnKind, TFieldType.Unknown, 0,0, true, 0, 		TRequired.NullOK,TNotNull.NullOK, "","", TFieldTp.tpNon, 0,  null, ImeMode.NoControl,"",null,null,  /*締めで確定した前月在庫表数量*/MessageTranslator.TransMsg(24971), null, "");
			ZenPrice.SetFieldFromField(Teigi.StockFieldDefinitions.ASumPrice, 					/*前消単  */MessageTranslator.TransMsg(4792), TFieldKind.UnKind, TFieldType.Unknown, 0,0, true, 0, 		TRequired.NullOK,TNotNull.NullOK, "","", TFieldTp.tpNon, 0,  null, ImeMode.NoControl,"",null,null,  /*締めで確定した前月在庫表の合計金額*/MessageTranslator.TransMsg(33156), null, "");
			TanaZen.SetFieldFromField(Teigi.StockFieldDefinitions.Zaik, 							/*棚前在*/MessageTranslator.TransMsg(17545), TFieldKind.UnKind, TFieldType.Unknown, 0,0, true, 0, 		TRequired.NullOK,TNotNull.NullOK, "","", TFieldTp.tpNon, 0,  null, ImeMode.NoControl,"",null,null,  MessageTranslator.TransMsg(17546), null, "");
			ZaikTana.SetFieldFromField(Teigi.StockFieldDefinitions.Zaik, 						/*棚在数*/MessageTranslator.TransMsg(11440), TFieldKind.UnKind, TFieldType.Unknown, 0,0,false, 0, 		TRequired.NullOK,TNotNull.NullOK, "","", TFieldTp.tpNon, 0,  null, ImeMode.NoControl,"",null,null,  MessageTranslator.TransMsg(31978), null, "");
			SousuuIn.SetFieldFromField(Teigi.StockFieldDefinitions.Zaik, 						/*総入  */MessageTranslator.TransMsg(3155), TFieldKind.UnKind, TFieldType.Unknown, 0,0, true, 0, 		TRequired.NullOK,TNotNull.NullOK, "","", TFieldTp.tpNon, 0,  null, ImeMode.NoControl,"",null,null,  /*仕入明細・出荷伝票・在庫訂正伝票の増加数量*/MessageTranslator.TransMsg(982), null, "");
			SousuuOut.SetFieldFromField(Teigi.StockFieldDefinitions.Zaik, 						/*総出  */MessageTranslator.TransMsg(3156), TFieldKind.UnKind, TFieldType.Unknown, 0,0, true, 0, 		TRequired.NullOK,TNotNull.NullOK, "","", TFieldTp.tpNon, 0,  null, ImeMode.NoControl,"",null,null,  /*出荷伝票・在庫訂正伝票の減少数量*/MessageTranslator.TransMsg(977), null, "");
			ASumPrice.SetFieldFromField(Teigi.Tank.SPrice, 						/*消単  */MessageTranslator.TransMsg(3157), TFieldKind.UnKind, TFieldType.Unknown, 0,0, true, 0, 		TRequired.NullOK,TNotNull.NullOK, "","", TFieldTp.tpZTank, 0,  null, ImeMode.NoControl,"",null,null,  /*前残 + 仕入明細・出荷伝票・在庫訂正伝票の金額*/MessageTranslator.TransMsg(978), null, "");
			// ATumiPrice, like ASumPrice and the Teika price fields, is a quantity-weighted
			// average: ViewSelect sums ZAIK times the price per group and then divides by the
			// summed ZAIK.
			ATumiPrice.SetFieldFromField(Teigi.StockFieldDefinitions.ASumPrice, 				/*積単  */MessageTranslator.TransMsg(3159), TFieldKind.UnKind, TFieldType.Unknown, 0,0, true, 0, 		TRequired.NullOK,TNotNull.NullOK, "","", TFieldTp.tpNon, 0,  null, ImeMode.NoControl,"",null,null,  /*前残(締めで確定分)  + 総入  */MessageTranslator.TransMsg(31979), null, "");
			TeikaSAct.SetFieldFromField(Teigi.StockFieldDefinitions.ASumPrice, 				/*Ｓ実原*/MessageTranslator.TransMsg(23986), TFieldKind.UnKind, TFieldType.Unknown, 0,0, true, 0, 		TRequired.NullOK,TNotNull.NullOK, "","", TFieldTp.tpNon, 0,  null, ImeMode.NoControl,"",null,null,  /*仕入明細の集計値で再計算*/MessageTranslator.TransMsg(23987), null, "");
			TeikaTank.SetFieldFromField(Teigi.StockFieldDefinitions.ASumPrice, 				/*Ｓ基単*/MessageTranslator.TransMsg(23988), TFieldKind.UnKind, TFieldType.Unknown, 0,0, true, 0, 		TRequired.NullOK,TNotNull.NullOK, "","", TFieldTp.tpNon, 0,  null, ImeMode.NoControl,"",null,null,  /*単価マスタの実際原価（単価親）を使用*/MessageTranslator.TransMsg(23989), null, "");
			StdTimePrice.SetFieldFromField(Teigi.StockFieldDefinitions.ASumPrice, 				/*Ｓ自原*/MessageTranslator.TransMsg(23992), TFieldKind.UnKind, TFieldType.Unknown, 0,0, true, 0, 		TRequired.NullOK,TNotNull.NullOK, "","", TFieldTp.tpNon, 0,  null, ImeMode.NoControl,"",null,null,  /*親元につながる倉庫の自倉実際原価単価*/MessageTranslator.TransMsg(23993), null, "");
			TeikaBaik.SetFieldFromField(Teigi.StockFieldDefinitions.ASumPrice, 				/*Ｓ売単*/MessageTranslator.TransMsg(23990), TFieldKind.UnKind, TFieldType.Unknown, 0,0, true, 0, 		TRequired.NullOK,TNotNull.NullOK, "","", TFieldTp.tpNon, 0,  null, ImeMode.NoControl,"",null,null,  /*商品マスタ定価（売上単価）*/MessageTranslator.TransMsg(23991), null, "");
			TeikaRAct.SetFieldFromField(Teigi.StockFieldDefinitions.ASumPrice, 				/*Ｒ実原*/MessageTranslator.TransMsg(24111), TFieldKind.UnKind, TFieldType.Unknown, 0,0, true, 0, 		TRequired.NullOK,TNotNull.NullOK, "","", TFieldTp.tpNon, 0,  null, ImeMode.NoControl,"",null,null,  /*親元先元につながる倉庫の実際原価単価*/MessageTranslator.TransMsg(24112), null, "");
			Teika.SetFieldFromField(Teigi.StockFieldDefinitions.ASumPrice, 						/*定価  */MessageTranslator.TransMsg(24274), TFieldKind.UnKind, TFieldType.Unknown, 0,0, true, 0, TRequired.NullOK,TNotNull.NullOK, "","", TFieldTp.tpNon, 0,  null, ImeMode.NoControl,"",null,null,  /*定価計算に使った値  */MessageTranslator.TransMsg(23994), null, "");
			// TeikaFrom is built on the StrKubun definition with a null default, and ViewSelect
			// returns an empty quoted string for TEIKAFROM on every row.
			TeikaFrom.SetFieldFromField(Teigi.FieldMaster.StrKubun, 			/*定価出*/MessageTranslator.TransMsg(23995), TFieldKind.UnKind, TFieldType.Unknown, 0,0, true, null,TRequired.NullOK,TNotNull.NullOK, "","", TFieldTp.tpNon, 0,  null, ImeMode.NoControl,"",null,null,  /*定価の元になった単価*/MessageTranslator.TransMsg(23996), null, "");
			TeikaTumi.SetFieldFromField(Teigi.StockFieldDefinitions.ASumPrice, 					/*定価積*/MessageTranslator.TransMsg(23997), TFieldKind.UnKind, TFieldType.Unknown, 0,0, true, 0, 		TRequired.NullOK,TNotNull.NullOK, "","", TFieldTp.tpNon, 0,  null, ImeMode.NoControl,"",null,null,  /*在庫表 合計金額  */MessageTranslator.TransMsg(24358), null, "");
			SouKingaku.SetFieldFromField(Teigi.Tank.SouKingaku, 			/*総合計*/MessageTranslator.TransMsg(3160), TFieldKind.UnKind, TFieldType.Unknown, 0,0, true, 0, 		TRequired.NullOK,TNotNull.NullOK, "","", TFieldTp.tpGaku , 0,  null, ImeMode.NoControl,"",null,null,  /*仕入明細・出荷伝票・在庫訂正伝票の増減金額*/MessageTranslator.TransMsg(3161), null, "");
			// SouTumiKingaku and SouOutKinGaku are the literal 0.0 in ViewSelect's inner select,
			// so they show 0 on every row.
			SouTumiKingaku.SetFieldFromField(Teigi.StockFieldDefinitions.SouKinGaku, 	/*積総合*/MessageTranslator.TransMsg(14391), TFieldKind.UnKind, TFieldType.Unknown, 0,0, true, 0, 		TRequired.NullOK,TNotNull.NullOK, "","", TFieldTp.tpNon, 0,  null, ImeMode.NoControl,"",null,null,  /*前残（締めで確定分） + 総入の金額*/MessageTranslator.TransMsg(3161), null, "");
			SouOutKinGaku.SetFieldFromField(Teigi.StockFieldDefinitions.SouKinGaku, 		/*総出合*/MessageTranslator.TransMsg(3162), TFieldKind.UnKind, TFieldType.Unknown, 0,0, true, 0, 		TRequired.NullOK,TNotNull.NullOK, "","", TFieldTp.tpNon, 0,  null, ImeMode.NoControl,"",null,null,  /*出荷伝票・在庫訂正伝票の金額*/MessageTranslator.TransMsg(25629), null, "");
			// Genka defaults to IdSource.DefaultBumo, and ViewSelect writes that same value,
			// quoted, as GENKA on every row.
			Genka.SetFieldFromField(Teigi.FieldMaster.Bumo, 					/*原価集*/MessageTranslator.TransMsg(15628), TFieldKind.UnKind, TFieldType.Unknown, 0,0, false, IdSource.DefaultBumo,TRequired.NullNG,TNotNull.NullNG, "","", TFieldTp.tpNon, 0,  null, ImeMode.NoControl,"",null,null, /*原価集計単位*/MessageTranslator.TransMsg(15629), null, "");
		}
		/// <summary>
		/// The primary index is Code plus Hokan, with Jyogai added when JYOGAI is grouped, and
		/// is marked unique. Because HOKAN is one fixed caption for every row, Jyogai is needed
		/// to tell apart the rows one CODE gives per JYOGAI value.
		/// </summary>
		public override void Init()
		{
			// The base initialisation runs before PrimaryIndex is assigned, so the index chosen
			// below is the one left in place when Init returns.
			base.Init();
            // IdSource.MakeShoukeiViewWithJyogai is the same flag ViewSelect reads to group by
            // JYOGAI, so the key and the shape of the query's rows switch together. Without the
            // flag, ViewSelect yields one row per CODE.
            PrimaryIndex =	IdSource.MakeShoukeiViewWithJyogai
				? new IndexDef(new[] {Code, Jyogai, Hokan}, true)
				: new IndexDef(new[] {Code, Hokan}, true);
			// Called last, once PrimaryIndex holds the index chosen above.
			setIndexList();
		}
		//自動生成後に修正
		public FieldDef Code = new FieldDef();
		/// <summary>
		/// ViewSelect always returns an empty quoted string for REV.
		/// </summary>
		public FieldDef Rev = new FieldDef();
		public FieldDef Jyogai = new FieldDef();
		public FieldDef Hokan = new FieldDef();
		/// <summary>
		/// Summed ZAIK per group. It is the weight in every inner price sum and the divisor in the
		/// outer select, so a group whose total is 0 shows 0 for every price.
		/// </summary>
		public FieldDef Zaik = new FieldDef();
		public FieldDef ZaikK = new FieldDef();
		public FieldDef ZaikM = new FieldDef();
		public FieldDef MinasiZaik = new FieldDef();
		public FieldDef TMIn = new FieldDef();
		public FieldDef TMOut = new FieldDef();
		public FieldDef TMOIn = new FieldDef();
		public FieldDef TMOOut = new FieldDef();
		public FieldDef TMHiki = new FieldDef();
		public FieldDef TMOHiki = new FieldDef();
		public FieldDef TMKigenOut = new FieldDef();
		public FieldDef ChakushuZaik = new FieldDef();
		public FieldDef Zenzan = new FieldDef();
		public FieldDef ZenPrice = new FieldDef();
		public FieldDef TanaZen = new FieldDef();
		public FieldDef ZaikTana = new FieldDef();
		/// <summary>
		/// SousuuIn and SousuuOut are plain sums over the grouped rows, with no weighting.
		/// </summary>
		public FieldDef SousuuIn = new FieldDef();
		public FieldDef SousuuOut = new FieldDef();
		public FieldDef ASumPrice = new FieldDef();
		public FieldDef ATumiPrice = new FieldDef();
		public FieldDef TeikaSAct = new FieldDef();
		public FieldDef TeikaTank = new FieldDef();
		public FieldDef StdTimePrice = new FieldDef();
		public FieldDef TeikaBaik = new FieldDef();
		public FieldDef TeikaRAct = new FieldDef();
		public FieldDef Teika = new FieldDef();
		public FieldDef TeikaFrom = new FieldDef();
		public FieldDef TeikaTumi = new FieldDef();
		public FieldDef SouKingaku = new FieldDef();
		public FieldDef SouTumiKingaku = new FieldDef();
		public FieldDef SouOutKinGaku = new FieldDef();
		public FieldDef Genka = new FieldDef();
		/// <summary>
		/// Only the table name, caption and kind are set here; the fields get their settings in
		/// setFieldAll.
		/// </summary>
		public StockSummaryView2(SqlBuilder dbLib):base(dbLib)
		{
			TableName =		"VZAIS";
			TableCaption =	/*在庫確認照会*/MessageTranslator.TransMsg(23652);
			TableKind =		TTableKind.ViewKanri;
		}

		/// <summary>
		/// Assembles one SQL select from three parts. s holds the grouped stock rows from
		/// AppStartup.ZaikTbl. o holds the earlier-period totals from AppStartup.ZOldTbl,
		/// left-joined on CODE and JYOGAI. Jisseki3 holds estimated quantities per CODE,
		/// left-joined on CODE. For o, ZOldTbl is grouped by CODE, JYOGAI and Y4MMDD. The HAVING
		/// clause keeps only groups with '99' in Y4MMDD characters 7–8 whose first six characters
		/// equal the largest such prefix among the '99' rows, so only one period contributes.
		/// ZENZAN is that period's summed ZAIK, and ZENPRICE its summed ATUMIPRICE, not divided by
		/// quantity.
		/// </summary>
		public override string ViewSelect
		{
			// Jisseki3 matches AppStartup.SlipTbl rows with KBAN=0 on PORDER and PEDA to a union
			// of totals. These come from SActTbl (KBAN=0, DOSEIBAN 1/2/4, AKUBU in
			// AppGlobals.ZaikInKubuSet) and from PActTbl keyed by IPORDER and IEDA (DOSEIBAN
			// 1/2/4). HVOL_JisekiBun is the smaller of JITU0_sum and HVOL. TUVOL_sum is
			// a.TUVOL_sum plus the negative JITU0 total, floored at 0. HVOL_Suitei is
			// HVOL_JisekiBun minus TUVOL_sum, floored at 0. CANHVOL_Suitei is ZAN minus
			// HVOL_Suitei. Example: HVOL 50, JITU0_sum 80, TUVOL 20, negatives -5 and ZAN 60 give
			// 50, 15, 35 and 25, which are then summed per CODE.
			get
			{
				string c = "";
				// rev is appended to the inner select list and jyogai to its GROUP BY, so the two
				// must stay in step: JYOGAI can be selected plainly only when it is also grouped.
				string rev, jyogai;
				// With the flag set, an item with stock rows at JYOGAI 0 and 1 yields two rows.
				// Without it, those rows merge into one row with JYOGAI 0 and summed quantities.
				if (IdSource.MakeShoukeiViewWithJyogai)
				{
					rev = ",JYOGAI";
					jyogai = ",JYOGAI";
				}
				else
				{
					// With JYOGAI a literal 0, s.JYOGAI matches only ZOldTbl rows with JYOGAI 0 in
					// the join to o, so earlier-period totals under other JYOGAI values are not
					// picked up.
					rev = ",0 as JYOGAI";
					jyogai = "";
				}

				// Inner s stores each price and SOUKINGAKU as SUM(ZAIK*value), and this outer
				// select divides them back by ZAIK, with a CASE that returns 0 when ZAIK is 0 so
				// nothing is divided by zero. Example: ZAIK 10 at ASUMPRICE 100 plus ZAIK 30 at
				// 200 sums to 7000 over ZAIK 40, giving 175. Each value is cast with the decimal
				// type Database.DecimalTypeSuffix gives for IdSource.PeriodGaku, PeriodTanka or
				// PeriodVol. HVOL and CANHVOL are turned from null to 0 for codes with no matching
				// slip.
				return  "Select "
					+ "cast(" + SQL.Case("",new WhenThenPair("ZAIK=0", "0"),   "SOUKINGAKU / ZAIK")  				+ Database.DecimalTypeSuffix(IdSource.PeriodGaku) + " as " + SouKingaku.Name 		+ "\r\n"
				+",cast(" + SQL.Case("",new WhenThenPair("ZAIK=0", "0"),  "ASUMPRICE/ZAIK") 				   	+ Database.DecimalTypeSuffix(IdSource.PeriodTanka) + " as " + ASumPrice.Name 		+ "\r\n"
				+",cast(" + SQL.Case("",new WhenThenPair("ZAIK=0", "0"),  "ATUMIPRICE/ZAIK") 				 	+ Database.DecimalTypeSuffix(IdSource.PeriodTanka) + " as " + ATumiPrice.Name 		+ "\r\n"
				+",cast(" + SQL.Case("",new WhenThenPair("ZAIK=0", "0"),  "TEIKASACT/ZAIK") 				 		+ Database.DecimalTypeSuffix(IdSource.PeriodTanka) + " as " + TeikaSAct.Name 		+ "\r\n"
				+",cast(" + SQL.Case("",new WhenThenPair("ZAIK=0", "0"),  "TEIKATANK/ZAIK") 				 		+ Database.DecimalTypeSuffix(IdSource.PeriodTanka) + "  as " + TeikaTank.Name 		+ "\r\n"
				+",cast(" + SQL.Case("",new WhenThenPair("ZAIK=0", "0"),  "TEIKABAIK/ZAIK") 				   	+ Database.DecimalTypeSuffix(IdSource.PeriodTanka) + " as " + TeikaBaik.Name 		+ "\r\n"
				+",cast(" + SQL.Case("",new WhenThenPair("ZAIK=0", "0"),  "TEIKAJIKA/ZAIK") 				 		+ Database.DecimalTypeSuffix(IdSource.PeriodTanka) + " as " + StdTimePrice.Name 		+ "\r\n"
				+",cast(" + SQL.Case("",new WhenThenPair("ZAIK=0", "0"),  "TEIKA/ZAIK") 				   		+ Database.DecimalTypeSuffix(IdSource.PeriodTanka) + " as " + Teika.Name 		+ "\r\n"
				+",cast(" + SQL.Case("",new WhenThenPair("ZAIK=0", "0"),  "TEIKATUMI/ZAIK")  					+ Database.DecimalTypeSuffix(IdSource.PeriodTanka) + " as " + TeikaTumi.Name 		+ "\r\n"
				+",cast(" + SQL.Case("",new WhenThenPair("ZAIK=0", "0"),  "TEIKARACT/ZAIK") 				   	+ Database.DecimalTypeSuffix(IdSource.PeriodTanka) + " as " + TeikaRAct.Name 		+ "\r\n"
				+"" +c+ "\r\n"
				+",s.CODE,REV,s.JYOGAI,HOKAN"
				+",cast(ZAIK" 				 	+ Database.DecimalTypeSuffix(IdSource.PeriodVol) + 		"as ZAIK"				+""
				+",cast(ZAIKK" 				 	+ Database.DecimalTypeSuffix(IdSource.PeriodVol) + 		"as ZAIKK"				+""
				+",cast(ZAIKM" 				 	+ Database.DecimalTypeSuffix(IdSource.PeriodVol) + 		"as ZAIKM"				+""
				+",cast(MINASIZAIK" 			+ Database.DecimalTypeSuffix(IdSource.PeriodVol) + 		"as MINASIZAIK"			+""
				+",cast(TMIN" 				 	+ Database.DecimalTypeSuffix(IdSource.PeriodVol) + 		"as TMIN"				+""
				+",cast(TMOUT" 				 	+ Database.DecimalTypeSuffix(IdSource.PeriodVol) + 		"as TMOUT"				+""
				+",cast(TMOIN" 				 	+ Database.DecimalTypeSuffix(IdSource.PeriodVol) + 		"as TMOIN"				+""
				+",cast(TMOOUT" 				+ Database.DecimalTypeSuffix(IdSource.PeriodVol) + 		"as TMOOUT"				+""
				+",cast(TMKIGENOUT" 			+ Database.DecimalTypeSuffix(IdSource.PeriodVol) + 		"as TMKIGENOUT"			+""
				+",cast(TMHIKI" 			 	+ Database.DecimalTypeSuffix(IdSource.PeriodVol) + 		"as TMHIKI"				+""
				+",cast(TMOHIKI"				+ Database.DecimalTypeSuffix(IdSource.PeriodVol) + 		"as TMOHIKI"			+""
				+",cast(CHAKUSHUZAIK"			+ Database.DecimalTypeSuffix(IdSource.PeriodVol) + 		"as CHAKUSHUZAIK"		+"\r\n"
				+",cast(TANAZEN"			+ Database.DecimalTypeSuffix(IdSource.PeriodVol) + 		"as TANAZEN"			+""
				+",cast(ZAIKTANA"				+ Database.DecimalTypeSuffix(IdSource.PeriodVol) + 		"as ZAIKTANA"			+""			
				+",cast(SOUSUUIN" 			+ Database.DecimalTypeSuffix(IdSource.PeriodVol) + 		"as SOUSUUIN"			+""
				+",cast(SOUSUUOUT"  			+ Database.DecimalTypeSuffix(IdSource.PeriodVol) + 		"as SOUSUUOUT"			+""
                +",cast(SOUTUMIKINGAKU"		+ Database.DecimalTypeSuffix(IdSource.PeriodGaku) + 	"as SOUTUMIKINGAKU"		+""
                +",cast(SOUOUTKINGAKU"		+ Database.DecimalTypeSuffix(IdSource.PeriodGaku) + 	"as SOUOUTKINGAKU"		+",TEIKAFROM"		+"\r\n"
                
				+",GENKA,cast(o.ZENZAN" 							+ Database.DecimalTypeSuffix(IdSource.PeriodVol) + 		"as ZENZAN"				+""
				+",cast(o.ZENPRICE"								+ Database.DecimalTypeSuffix(IdSource.PeriodTanka) + 		"as ZENPRICE"			+"\r\n"
                
				+",(case when HVOL is null then 0 else HVOL end)as HVOL,(case when CANHVOL is null then 0 else CANHVOL end)as CANHVOL"
				+"\r\n"
				+"  From (Select CODE,"+Database.QuoteValue("")+" as REV"+rev+","+Database.QuoteValue(/*(倉庫)*/MessageTranslator.TransMsg(2111))+" as HOKAN"
				+",cast(SUM(ZAIK)" 					+ Database.DecimalTypeSuffix(IdSource.PeriodVol) + 		" as ZAIK"
				+",cast(SUM(ZAIKK) " 				+ Database.DecimalTypeSuffix(IdSource.PeriodVol) + 		" as ZAIKK"
				+",cast(0.0 " 						+ Database.DecimalTypeSuffix(IdSource.PeriodVol) + 		" as  ZAIKM"
				+",cast(0.0 "						+ Database.DecimalTypeSuffix(IdSource.PeriodVol) + 		" as  MINASIZAIK"
				+",cast(SUM(TMIN) " 				+ Database.DecimalTypeSuffix(IdSource.PeriodVol) + 		" as TMIN"
				+",cast(SUM(TMOUT)" 				+ Database.DecimalTypeSuffix(IdSource.PeriodVol) + 		" as TMOUT"
				+",cast(SUM(TMOIN)" 				+ Database.DecimalTypeSuffix(IdSource.PeriodVol) + 		" as TMOIN"
				+",cast(SUM(TMOOUT)" 				+ Database.DecimalTypeSuffix(IdSource.PeriodVol) + 		" as TMOOUT" 
				+",cast(SUM(TMKIGENOUT)" 				+ Database.DecimalTypeSuffix(IdSource.PeriodVol) + 		" as TMKIGENOUT"
				+",cast(SUM(TMHIKI)" 				+ Database.DecimalTypeSuffix(IdSource.PeriodVol) + 		" as TMHIKI"
				+",cast(SUM(TMOHIKI)" 				+ Database.DecimalTypeSuffix(IdSource.PeriodVol) + 		" as TMOHIKI"
				+",cast(0.0 " 						+ Database.DecimalTypeSuffix(IdSource.PeriodVol) + 		"as CHAKUSHUZAIK"
				+",cast(0.0" 						+ Database.DecimalTypeSuffix(IdSource.PeriodVol) + 		" as TANAZEN"
				+",cast(0.0" 						+ Database.DecimalTypeSuffix(IdSource.PeriodVol)+ 		" as ZAIKTANA"		
			
				+",cast(SUM(SOUSUUIN)" 				+ Database.DecimalTypeSuffix(IdSource.PeriodVol) + 		" as SOUSUUIN"
				+",cast(SUM(SOUSUUOUT)" 				+ Database.DecimalTypeSuffix(IdSource.PeriodVol) + 		" as SOUSUUOUT"
				+",cast(SUM(ZAIK*ASUMPRICE)" 		+ Database.DecimalTypeSuffix(IdSource.PeriodTanka) + 		" as ASUMPRICE" 
				+",cast(SUM(ZAIK*ATUMIPRICE)"		+ Database.DecimalTypeSuffix(IdSource.PeriodTanka) + 		" as ATUMIPRICE"
				+",cast(SUM(ZAIK*SOUKINGAKU)"		+ Database.DecimalTypeSuffix(IdSource.PeriodGaku) + 		" as SOUKINGAKU"
				+",cast(0.0 " 						+ Database.DecimalTypeSuffix(IdSource.PeriodGaku) + 		"as SOUTUMIKINGAKU"			
			
			+",cast(sum(ZAIK*TEIKASACT)" 				+ Database.DecimalTypeSuffix(IdSource.PeriodTanka) + 		" as TEIKASACT "
			+",cast(sum(ZAIK*TEIKATANK) " 				+ Database.DecimalTypeSuffix(IdSource.PeriodTanka) + 		" as TEIKATANK"
			+",cast(sum(ZAIK*TEIKABAIK) " 				+ Database.DecimalTypeSuffix(IdSource.PeriodTanka) + 		" as TEIKABAIK"
			+",cast(sum(ZAIK*TEIKAJIKA)" 				+ Database.DecimalTypeSuffix(IdSource.PeriodTanka) + 		" as TEIKAJIKA"
			+",cast(sum(ZAIK*TEIKA)"				+ Database.DecimalTypeSuffix(IdSource.PeriodTanka) + 	" as TEIKA,"
				+"" + Database.QuoteValue("")		+ 	" as TEIKAFROM"
			+",cast(sum(ZAIK*TEIKATUMI)" 				+ Database.DecimalTypeSuffix(IdSource.PeriodTanka) + 		" as TEIKATUMI"
			+",cast(sum(ZAIK*TEIKARACT)" 				+ Database.DecimalTypeSuffix(IdSource.PeriodTanka) + 		" as TEIKARACT"
				
			+",cast(0.0 " 						+ Database.DecimalTypeSuffix(IdSource.PeriodGaku) + 		"as SOUOUTKINGAKU"
				+"," + Database.QuoteValue(IdSource.DefaultBumo) + 	" as GENKA from  " + AppStartup.ZaikTbl + " group by CODE"+jyogai+") s" 
				+"\r\nleft join " 
					+"(select CODE,JYOGAI,sum(ZAIK) as ZENZAN,sum(ATUMIPRICE) as ZENPRICE from " + AppStartup.ZOldTbl 
					
					+"\r\ngroup by CODE,JYOGAI,Y4MMDD"
					+"\r\nhaving " + SQL.Substr("Y4MMDD", 7, 2) + "=" + SQL.MojiIns("99") + " and "+SQL.Substr("Y4MMDD", 1, 6)+"= (Select(Max("+SQL.Substr("Y4MMDD", 1, 6)+")) from "+ (AppStartup.ZOldTbl)+" where "+SQL.Substr("Y4MMDD", 7, 2)+ "=" + SQL.MojiIns("99") + ")) o " 
				+"\r\non  s.CODE=o.CODE and s.JYOGAI=o.JYOGAI"
				+"\r\nleft join "
				
				+"\r\n(Select CODE,Sum(HVOL_Suitei)as HVOL,Sum(CANHVOL_Suitei) as CANHVOL "
				+"\r\nfrom"
				+"\r\n(Select PORDER,PEDA,CODE,KVOL,TJITU,HVOL,HVOL_JisekiBun,TUVOL_sum,ZAN"
				+"\r\n,(case when HVOL_JisekiBun-TUVOL_sum>0 then HVOL_JisekiBun-TUVOL_sum else 0 end)as HVOL_Suitei"
				+"\r\n,ZAN-(case when HVOL_JisekiBun-TUVOL_sum>0 then HVOL_JisekiBun-TUVOL_sum else 0 end)as CANHVOL_Suitei "
				+"\r\nfrom"
				+"\r\n(Select s.PORDER,s.PEDA,s.CODE,s.KVOL,s.TJITU,s.HVOL,(case when JITU0_sum>HVOL then HVOL else JITU0_sum end) as HVOL_JisekiBun,a.ZAN,(case when a.TUVOL_sum+JITU0_Aka_sum>0 then a.TUVOL_sum+JITU0_Aka_sum else 0 end)as TUVOL_sum "
				+"\r\nfrom "+AppStartup.SlipTbl+" s"

				+"\r\n,(Select PORDER,PEDA,CODE,Sum(case when JITU0>0 then(JITU0-TUVOL) else 0 end)as ZAN,Sum(JITU0)as JITU0_sum,Sum(case when JITU0>0 then TUVOL else 0 end)as TUVOL_sum "
				+"\r\n,Sum(case when JITU0<0 then JITU0 else 0 end)as JITU0_Aka_sum "
				+"\r\nfrom "+AppStartup.SActTbl
				+"\r\nwhere KBAN=0 " // KBAN=0 の実績だけ抽出
				+" and DOSEIBAN in(1,2,4) "	/*取消を除く*/
                + " and AKUBU in(" + AppGlobals.ZaikInKubuSet + ")"    //受入区分のみ
				+"\r\ngroup by PORDER,PEDA,CODE"
				+"\r\nunion all "
				+"\r\nSelect IPORDER,IEDA,CODE,Sum(case when JITU0>0 then(JITU0-TUVOL) else 0 end)as ZAN,Sum(JITU0)as JITU0_sum,Sum(TUVOL)as TUVOL_sum "
				+"\r\n,Sum(case when JITU0<0 then JITU0 else 0 end)as JITU0_Aka_sum "
				+"\r\nfrom "+AppStartup.PActTbl
				+"\r\nwhere DOSEIBAN in(1,2,4) " /*取消を除く*/
				+"\r\n group by IPORDER,IEDA,CODE"
				+"\r\n) a " 
				+"\r\nwhere a.PORDER=s.PORDER and a.PEDA=s.PEDA and s.KBAN=0"
				+"\r\n) Jisseki"
				+"\r\n) Jisseki2 Group by CODE"
				+"\r\n)Jisseki3 "
				+"\r\non s.CODE=Jisseki3.CODE";
			}
		}
	}
}
