/*
 * Defines the columns of a stock cost view and builds the single SELECT statement that produces
 * its rows. The constructor sets the view's name and caption, setFieldAll gives every output
 * column its caption, type, width and checks, and ViewSelect returns the SQL. ViewSelect reads
 * classification lists from IdSource to build AKUBU and AKUBU2 filters, then forms eighteen branch
 * queries over the actual, stock, slip and item tables. It joins the branches with UNION ALL and
 * wraps them in an outer query that casts each quantity and amount column. Several output columns
 * are aliased with these FieldDefs' Name values, so the field list and the SQL columns must stay
 * in step.
 */
using System;
using System.Data;
using System.Data.OracleClient;
using System.Management;
using System.Net.Mail;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace AlneNix {
	/// <summary>
	/// テーブル定義クラス
	/// </summary>
	public class StockCostView : SelectView {

		/// <summary>
		/// Sets the caption, type, width and checks of each output column. The Decimal columns take
		/// their width from IdSource.NumKeta.
		/// </summary>
		public override void setFieldAll() {
			// The base setup runs first. Each quantity column below (tpZaik) is followed by its
			// amount column (tpZGaku), in the same order the outer query in ViewSelect returns
			// them. Genka is the one String in this group: a BumoLen-wide code that defaults to
			// IdSource.DefaultBumo.
			base.setFieldAll();
			///フィールド定義の作成
			///Ｇ単価
			Genka.SetField(MessageTranslator.TransMsg(15628), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, IdSource.DefaultBumo, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpChkCode, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(15629), null, null);
			///前残数量
			Zenzan.SetField(MessageTranslator.TransMsg(34652), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZaik, 0, null, ImeMode.Off, "", "", "", "", null, null);
			///前残金額
			ZenzanGaku.SetField(MessageTranslator.TransMsg(34653), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZGaku, 0, null, ImeMode.Off, "", "", "", "", null, null);
			///払出数量
			Harai.SetField(MessageTranslator.TransMsg(34654), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZaik, 0, null, ImeMode.Off, "", "", "", "", null, null);
			///払出金額
			HaraiGaku.SetField(MessageTranslator.TransMsg(34655), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZGaku, 0, null, ImeMode.Off, "", "", "", "", null, null);
			///完成数量
			Kansei.SetField(MessageTranslator.TransMsg(15636), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZaik, 0, null, ImeMode.Off, "", "", "", "", null, null);
			///加工費
			Kakouhi.SetField(MessageTranslator.TransMsg(15637), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZGaku, 0, null, ImeMode.Off, "", "", "", "", null, null);
			///標準加工費
			StKakouhi.SetField(MessageTranslator.TransMsg(15639), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZGaku, 0, null, ImeMode.Off, "", "", "", "", null, null);
			///差加工費
			SaKakouhi.SetField(MessageTranslator.TransMsg(15640), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZGaku, 0, null, ImeMode.Off, "", "", "", "", null, null);
			///引落数量
			Hiki.SetField(MessageTranslator.TransMsg(3274), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZaik, 0, null, ImeMode.Off, "", "", "", "", null, null);
			///引落金額
			HikiGaku.SetField(MessageTranslator.TransMsg(21408), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZGaku, 0, null, ImeMode.Off, "", "", "", "", null, null);
			///売上数量
			Uri.SetField(MessageTranslator.TransMsg(34656), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZaik, 0, null, ImeMode.Off, "", "", "", "", null, null);
			///売上金額
			UriGaku.SetField(MessageTranslator.TransMsg(34657), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZGaku, 0, null, ImeMode.Off, "", "", "", "", null, null);
			///標準売上金額
			StUriGaku.SetField(MessageTranslator.TransMsg(34658), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZGaku, 0, null, ImeMode.Off, "", "", "", "", null, null);
			///利益金額
			Rieki.SetField(MessageTranslator.TransMsg(15644), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZGaku, 0, null, ImeMode.Off, "", "", "", "", null, null);
			///その他数量
			Other.SetField(MessageTranslator.TransMsg(16458), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZaik, 0, null, ImeMode.Off, "", "", "", "", null, null);
			///その他金額
			OtherGaku.SetField(MessageTranslator.TransMsg(16459), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZGaku, 0, null, ImeMode.Off, "", "", "", "", null, null);
			///在庫数量
			Zaik.SetField(MessageTranslator.TransMsg(34659), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZaik, 0, null, ImeMode.Off, "", "", "", "", null, null);
			///在庫金額
			ZaikGaku.SetField(MessageTranslator.TransMsg(34660), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpZGaku, 0, null, ImeMode.Off, "", "", "", "", null, null);

			// Built with SetFieldFromField on the Teigi.SAct.POrder definition instead of
			// SetField, passing TFieldType.Unknown and width 0. It is the only column in this view
			// marked tpKeyField.
			POrder.SetFieldFromField(Teigi.SAct.POrder, MessageTranslator.TransMsg(3226), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpKeyField, 0, null, ImeMode.NoControl, null, null, null, null, null, "");
			///工程順
			PEda.SetField(MessageTranslator.TransMsg(2278), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);
			///加工番号
			KBan.SetField(MessageTranslator.TransMsg(31799), TFieldKind.UnKind, TFieldType.Int, 0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);
			///コード
			Code.SetField(MessageTranslator.TransMsg(1739), TFieldKind.UnKind, TFieldType.String, IdSource.CodeLen, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpChkCode, 0, null, ImeMode.Off, "", "", "", "", null, null);
			///品名
			Name.SetField(MessageTranslator.TransMsg(1740), TFieldKind.StrName, TFieldType.String, IdSource.NameLen, 0, false, null, TRequired.NullNG, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On, "", "", "", "", null, null);
			// In ViewSelect, HIMOKU carries the item value only in the actual-shipment branches.
			// The other branches put a fixed number here (4444, 5555, 6666, 7777, 8888 or 9999) in
			// its place.
			Himoku.SetFieldFromField(Teigi.Item.Himoku, MessageTranslator.TransMsg(2248), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, null, null, "");
			///内外区分
			GKubu.SetField(MessageTranslator.TransMsg(10737), TFieldKind.UnKind, TFieldType.String, 8, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "", null, null);
			///子コード
			KCode.SetField(MessageTranslator.TransMsg(1808), TFieldKind.UnKind, TFieldType.String, IdSource.CodeLen, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpChkCode, 0, null, ImeMode.Off, "", "", "", "", null, null);
			///子品名
			KoName.SetField(MessageTranslator.TransMsg(18259), TFieldKind.StrName, TFieldType.String, IdSource.NameLen, 0, false, null, TRequired.NullNG, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On, "", "", "", "", null, null);
			///保管場所
			Hokan.SetField(MessageTranslator.TransMsg(3009), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0, null, ImeMode.Off, "", "", "", "", null, null);
			// AKUBU is the column ViewSelect filters against the IdSource classification lists.
			// The WIP branches fill it with 'P' followed by p.KUBU rather than a stored AKUBU.
			AKubu.SetFieldFromField(Teigi.SAct.AKubu, MessageTranslator.TransMsg(3103), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", MessageTranslator.TransMsg(1076), null, "");
			// AKUBU2 is the column that the optional exclusion lists (CostHojyoNoKubu and
			// CostHojyoNoKubuR) are tested against in ViewSelect.
			AKubu2.SetFieldFromField(Teigi.SAct.AKubu2, MessageTranslator.TransMsg(3105), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", MessageTranslator.TransMsg(1071), null, "");
			///備考
			Note.SetField(MessageTranslator.TransMsg(3209), TFieldKind.UnKind, TFieldType.String, 1000, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On, "", "", "", "", null, null);
			///日付
			FDate.SetField(MessageTranslator.TransMsg(8758), TFieldKind.UnKind, TFieldType.String, 9, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpDate, 0, null, ImeMode.Off, "", "", "", MessageTranslator.TransMsg(32089), null, null);
			// Only the branches that join the slip table (T_Shukka, T_Shukka_N, T_Shukka_U) fill
			// JCODE from p.JCODE; every other branch leaves it blank.
			JCode.SetFieldFromField(Teigi.Item.JCode, MessageTranslator.TransMsg(20069), TFieldKind.UnKind, TFieldType.Unknown, 0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(13777), null, "");

		}

		/// <summary>
		/// フィールド、フィールドグループの初期設定用
		/// </summary>
		public override void Init() {
			// Adds nothing to the base initialization; the column setup for this view is done in
			// setFieldAll.
			base.Init();
		}

		/// <summary>
		/// One FieldDef per output column of the view, each configured in setFieldAll; ViewSelect
		/// uses the Name of several of them as SQL column aliases.
		/// </summary>
		public FieldDef Genka = new FieldDef();
		public FieldDef Zenzan = new FieldDef();
		public FieldDef ZenzanGaku = new FieldDef();
		public FieldDef Harai = new FieldDef();
		public FieldDef HaraiGaku = new FieldDef();
		public FieldDef Kansei = new FieldDef();
		public FieldDef Kakouhi = new FieldDef();
		public FieldDef StKakouhi = new FieldDef();
		public FieldDef SaKakouhi = new FieldDef();
		public FieldDef Hiki = new FieldDef();
		public FieldDef HikiGaku = new FieldDef();
		public FieldDef Uri = new FieldDef();
		public FieldDef UriGaku = new FieldDef();
		public FieldDef StUriGaku = new FieldDef();
		public FieldDef Rieki = new FieldDef();
		public FieldDef Other = new FieldDef();
		public FieldDef OtherGaku = new FieldDef();
		public FieldDef Zaik = new FieldDef();
		public FieldDef ZaikGaku = new FieldDef();
		public FieldDef POrder = new FieldDef();
		public FieldDef PEda = new FieldDef();
		public FieldDef KBan = new FieldDef();
		public FieldDef Code = new FieldDef();
		public FieldDef Name = new FieldDef();
		public FieldDef Himoku = new FieldDef();
		public FieldDef GKubu = new FieldDef();
		public FieldDef KCode = new FieldDef();
		public FieldDef KoName = new FieldDef();
		public FieldDef Hokan = new FieldDef();
		public FieldDef AKubu = new FieldDef();
		public FieldDef AKubu2 = new FieldDef();
		public FieldDef Note = new FieldDef();
		public FieldDef FDate = new FieldDef();
		public FieldDef JCode = new FieldDef();

		/// <summary>
		/// Constructor
		/// </summary>
		public StockCostView(SqlBuilder dbLib) : base(dbLib) {
			///テーブル名
			TableName = "VGNKS";
			///テーブル表示名
			TableCaption = MessageTranslator.TransMsg(15576);
			TableKind = TTableKind.ViewShuukei;

		}

		/// <summary>
		/// Rebuilds the whole statement on every get from the current IdSource settings and
		/// SQL.Info.DBType. A change to those settings therefore shows up on the next read without
		/// recreating the view.
		/// </summary>
		public override string ViewSelect {
			get {
				// The AKUBU2 filter strings (shukkaHojyoWhere, hikiHojyoWhere, nyukoHojyoWhere)
				// stay empty when no exclusion codes are configured, so they add no condition to
				// the branch queries.
				string shukkaKubuWhere = "";
				string shukkaHojyoWhere = "";
				// These three hold the single codes N, U and B, each of which drives its own
				// shipment branch.
				string shukkaKubuWhereN = "";
				string shukkaKubuWhereU = "";
				string shukkaKubuWhereB = "";
				string hikiHojyoWhere = "";
				string hikiKubuWhere = "";
				string nyukoKubuWhere = "";
				string nyukoHojyoWhere = "";

				// Both actual-classification settings are merged into one list, and CutStr takes
				// items off it one at a time. For example, with "A,N" and "U", hikiKubuWhere
				// receives A, N and U, while shukkaKubuWhere receives only A. Unlike the AKUBU2
				// loops below, this loop does not skip empty tokens.
				string kubuList = IdSource.CostJituKubu + "," + IdSource.CostEJituKubu;
				while (kubuList.isNotNull()) {
					string kubu = AppStartup.Ui.CutStr(ref kubuList);
					hikiKubuWhere += "," + SQL.MojiIns(kubu);
					// N, U and B are split off here so that the ordinary shipment branches
					// (T_Shukka, T_Shukka_Zaik_0) never include them. Each of those codes is
					// counted by its own branch with different column rules.
					if (kubu == "N") {
						shukkaKubuWhereN = kubu;
					}
					else if (kubu == "U") {
						shukkaKubuWhereU = kubu;
					}
					else if (kubu == "B") {
						shukkaKubuWhereB = kubu;
					}
					else {
						// Any other code goes to the ordinary shipment filter, quoted through
						// SQL.MojiIns.
						shukkaKubuWhere += "," + SQL.MojiIns(kubu);
					}
				}
				// Every item was appended with a leading comma, and the Substr call is there to
				// drop the first one before the list is wrapped in an "in (...)" test on s.AKUBU.
				shukkaKubuWhere = shukkaKubuWhere.Substr(1, 9999);
				shukkaKubuWhere = " and s.AKUBU in (" + shukkaKubuWhere + ")";
				// The consumption filter uses every configured code, N, U and B included, tested
				// against the h alias.
				hikiKubuWhere = hikiKubuWhere.Substr(1, 9999);
				hikiKubuWhere = " and h.AKUBU in (" + hikiKubuWhere + ")";
				// Each of N, U and B becomes a one-value in-list on s.AKUBU, for use by
				// T_Shukka_N, T_Shukka_U/T_Shukka_Zaik_0U and T_Shukka_5 respectively.
				shukkaKubuWhereN = " and s.AKUBU in (" + SQL.MojiIns(shukkaKubuWhereN) + ")";
				shukkaKubuWhereU = " and s.AKUBU in (" + SQL.MojiIns(shukkaKubuWhereU) + ")";
				shukkaKubuWhereB = " and s.AKUBU in (" + SQL.MojiIns(shukkaKubuWhereB) + ")";

				// The AKUBU2 exclusion codes come from the two hojyo settings, and empty tokens
				// are skipped. The same list is applied to shipments (alias s) and consumption
				// (alias h).
				kubuList = IdSource.CostHojyoNoKubu + "," + IdSource.CostEHojyoNoKubu;
				while (kubuList.isNotNull()) {
					string kubu = AppStartup.Ui.CutStr(ref kubuList);
					if (kubu.isNotNull()) {
						shukkaHojyoWhere += "," + SQL.MojiIns(kubu);
					}
				}
				shukkaHojyoWhere = shukkaHojyoWhere.Substr(1, 9999);
				// When no code remains after trimming, both strings stay empty and no AKUBU2
				// condition is added to those branches.
				if (shukkaHojyoWhere.isNotNull()) {
					kubuList = shukkaHojyoWhere;
					// Database.NotInOrNull builds the AKUBU2 exclusion from the list, and the
					// result is bracketed so it combines correctly with the other and-joined
					// conditions.
					shukkaHojyoWhere = " and (" + Database.NotInOrNull("s.AKUBU2", kubuList) + ")";
					hikiHojyoWhere = " and (" + Database.NotInOrNull("h.AKUBU2", kubuList) + ")";
				}

				// Receipts use their own pair of settings (CostJituKubuR for AKUBU,
				// CostHojyoNoKubuR for AKUBU2), applied to the r alias in T_SaguchiShiji and
				// T_SaguchiByFuku.
				kubuList = IdSource.CostJituKubuR;
				while (kubuList.isNotNull()) {
					string kubu = AppStartup.Ui.CutStr(ref kubuList);
					nyukoKubuWhere += "," + SQL.MojiIns(kubu);
				}
				// As above, the Substr call removes the leading separator before the list is
				// wrapped in an in-list on r.AKUBU.
				nyukoKubuWhere = nyukoKubuWhere.Substr(1, 9999);
				nyukoKubuWhere = " and r.AKUBU in (" + nyukoKubuWhere + ")";

				kubuList = IdSource.CostHojyoNoKubuR;
				while (kubuList.isNotNull()) {
					string kubu = AppStartup.Ui.CutStr(ref kubuList);
					if (kubu.isNotNull()) {
						nyukoHojyoWhere += "," + SQL.MojiIns(kubu);
					}
				}
				nyukoHojyoWhere = nyukoHojyoWhere.Substr(1, 9999);
				// Left empty when no receipt exclusion codes are set, so the receipt branches then
				// have no AKUBU2 condition.
				if (nyukoHojyoWhere.isNotNull()) {
					nyukoHojyoWhere = " and (" + Database.NotInOrNull("r.AKUBU2", nyukoHojyoWhere) + ")";
				}

				// Oracle's national varchar type is NVARCHAR2; other database types use NVARCHAR.
				string varcharType = "NVARCHAR";
				if (SQL.Info.DBType == TDBType.OracleType) {
					varcharType += "2";
				}
				// In a UNION the first branch sets the column names, and T_Shukka is first, so its
				// text columns are cast to fixed widths. GKUBU's width of 8 matches the GKubu
				// field, and KCODE and KONAME use CodeLen and NameLen like KCode and KoName. The
				// other branches use Database.MojiIns_Cast instead.
				string gkubuCol = "cast(" + SQL.MojiIns(MessageTranslator.TransMsg(4994)) + " as " + varcharType + "(8)) ";
				string kcodeCol = "cast(" + SQL.MojiIns("") + " as " + varcharType + "(" + IdSource.CodeLen.ToString() + ")) ";
				string konameCol = "cast(" + SQL.MojiIns("") + " as " + varcharType + "(" + IdSource.NameLen.ToString() + ")) ";

				// Actual processing cost for a shipment. A negative CRATE acts as a divisor and a
				// positive one as a multiplier. Example: APRICE 100 and JITU0 10 give 1000*2 =
				// 2000 with CRATE 2, or 1000/4 = 250 with CRATE -4.
				string actKakouhi = "(case when s.CRATE<0 then s.APRICE*s.JITU0/(-s.CRATE) else APRICE*s.JITU0*s.CRATE end)";
				// The same rule applied to the planned price and rate from the slip row p; it is
				// only usable in branches that join the slip table. Example: PRICE 80, JITU0 10
				// and CRATE 1 give 800.
				string stdKakouhi = "(case when p.CRATE<0 then p.PRICE*s.JITU0/(-p.CRATE) else PRICE*s.JITU0*p.CRATE end)";

				//出荷
				string shukkaJitu = " p.VENDOR as PLNVENDOR,s.VENDOR as ACTVENDOR,z.GENKA,s.PORDER,s.PEDA,s.KBAN,s.CODE, n.NAME, s.HIMOKU," + gkubuCol + "as GKUBU," + kcodeCol + "as KCODE," + konameCol + "as KONAME, s.HOKAN," +
							"0 as ZENZAN,0 as ZENZANGAKU,0 as HARAI,0 as HARAIGAKU,s.JITU0 as KANSEI,VMTIME*b.RATE+" + actKakouhi + " as KAKOUHI,(p.DTIME+p.STIME*s.JITU0)*b.RATE+" + stdKakouhi + " as STKAKOUHI," +
							"0 as HIKI,0 as HIKIGAKU,0 as URI,0 as URIGAKU,0 as STURIGAKU,-(VMTIME*b.RATE+" + actKakouhi + ") as RIEKI,0 as OTHER,0 as OTHERGAKU,0 as ZAIK,0 as ZAIKGAKU," +
							" s.AKUBU, s.AKUBU2,s.NOTE, s.FDATE, p.JCODE";
				// Used for shipments that have no slip row. PLNVENDOR and JCODE are blank, and the
				// standard cost is the item's i.SSUMPRICE times the quantity instead of the slip's
				// times and rates. Example: SSUMPRICE 500 and JITU0 10 give STKAKOUHI 5000.
				string shukkaNoSlip = " " + Database.MojiIns_Cast("") + " as PLNVENDOR,s.VENDOR as ACTVENDOR,z.GENKA, s.PORDER, s.PEDA,s.KBAN,s.CODE, n.NAME, s.HIMOKU," + Database.MojiIns_Cast(MessageTranslator.TransMsg(4994)) + " as GKUBU," + Database.MojiIns_Cast("") + " as KCODE," + Database.MojiIns_Cast("") + " as KONAME, s.HOKAN," +
						 "0 as ZENZAN,0 as ZENZANGAKU,0 as HARAI,0 as HARAIGAKU,s.JITU0 as KANSEI,VMTIME*b.RATE+" + actKakouhi + " as KAKOUHI,i.SSUMPRICE*s.JITU0 as STKAKOUHI," +
						 "0 as HIKI,0 as HIKIGAKU,0 as URI,0 as URIGAKU,0 as STURIGAKU,-(VMTIME*b.RATE+" + actKakouhi + ") as RIEKI,0 as OTHER,0 as OTHERGAKU,0 as ZAIK,0 as ZAIKGAKU, s.AKUBU, s.AKUBU2,s.NOTE, s.FDATE, " + Database.MojiIns_Cast("") + " as JCODE";
				// For N, the quantity counts both as completed (KANSEI) and as sold (URI). The
				// actual cost goes to KAKOUHI and URIGAKU, the standard cost to STKAKOUHI and
				// STURIGAKU, and RIEKI is 0.
				string shukkaN = " p.VENDOR as PLNVENDOR,s.VENDOR as ACTVENDOR,z.GENKA, s.PORDER, s.PEDA,s.KBAN,s.CODE, n.NAME, s.HIMOKU," + Database.MojiIns_Cast(MessageTranslator.TransMsg(4994)) + " as GKUBU," + Database.MojiIns_Cast("") + " as KCODE," + Database.MojiIns_Cast("") + " as KONAME, s.HOKAN," +
										"0 as ZENZAN,0 as ZENZANGAKU,0 as HARAI,0 as HARAIGAKU,s.JITU0 as KANSEI,VMTIME*b.RATE+" + actKakouhi + " as KAKOUHI,(p.DTIME+p.STIME*s.JITU0)*b.RATE+" + stdKakouhi + " as STKAKOUHI," +
										"0 as HIKI,0 as HIKIGAKU,s.JITU0 as URI,VMTIME*b.RATE+" + actKakouhi + " as URIGAKU,(p.DTIME+p.STIME*s.JITU0)*b.RATE+" + stdKakouhi + " as STURIGAKU,0 as RIEKI,0 as OTHER,0 as OTHERGAKU,0 as ZAIK,0 as ZAIKGAKU, s.AKUBU, s.AKUBU2,s.NOTE, s.FDATE, p.JCODE ";
				// For U, only the sale side is filled: KANSEI, KAKOUHI and STKAKOUHI are 0.
				// URIGAKU takes the actual cost, while STURIGAKU and RIEKI both take the standard
				// cost built from the slip.
				string shukkaU = " p.VENDOR as PLNVENDOR,s.VENDOR as ACTVENDOR,z.GENKA, s.PORDER, s.PEDA,s.KBAN,s.CODE, n.NAME,9999 as HIMOKU," + Database.MojiIns_Cast(MessageTranslator.TransMsg(3812)) + " as GKUBU," + Database.MojiIns_Cast("") + " as KCODE," + Database.MojiIns_Cast("") + " as KONAME, s.HOKAN," +
										"0 as ZENZAN,0 as ZENZANGAKU,0 as HARAI,0 as HARAIGAKU,0 as KANSEI,0 as KAKOUHI,0 as STKAKOUHI," +
										"0 as HIKI,0 as HIKIGAKU,s.JITU0 as URI,VMTIME*b.RATE+" + actKakouhi + " as URIGAKU,(p.DTIME+p.STIME*s.JITU0)*b.RATE+" + stdKakouhi + " as STURIGAKU,(p.DTIME+p.STIME*s.JITU0)*b.RATE+" + stdKakouhi + " as RIEKI,0 as OTHER,0 as OTHERGAKU,0 as ZAIK,0 as ZAIKGAKU, s.AKUBU, s.AKUBU2,s.NOTE, s.FDATE, p.JCODE ";
				// The no-slip form of the U columns. The standard sale amount and RIEKI both
				// become i.SSUMPRICE times the quantity.
				string shukkaUNoSlip = " " + Database.MojiIns_Cast("") + " as PLNVENDOR,s.VENDOR as ACTVENDOR,z.GENKA, s.PORDER, s.PEDA,s.KBAN,s.CODE, n.NAME,9999 as HIMOKU," + Database.MojiIns_Cast(MessageTranslator.TransMsg(3812)) + " as GKUBU," + Database.MojiIns_Cast("") + " as KCODE," + Database.MojiIns_Cast("") + " as KONAME, s.HOKAN," +
										"0 as ZENZAN,0 as ZENZANGAKU,0 as HARAI,0 as HARAIGAKU,0 as KANSEI,0 as KAKOUHI,0 as STKAKOUHI," +
										"0 as HIKI,0 as HIKIGAKU,s.JITU0 as URI,VMTIME*b.RATE+" + actKakouhi + " as URIGAKU,i.SSUMPRICE*s.JITU0 as STURIGAKU,i.SSUMPRICE*s.JITU0 as RIEKI,0 as OTHER,0 as OTHERGAKU,0 as ZAIK,0 as ZAIKGAKU, s.AKUBU, s.AKUBU2,s.NOTE, s.FDATE, " + Database.MojiIns_Cast("") + " as JCODE ";

				// For B, the shipment is reported only under OTHER and OTHERGAKU, with OTHERGAKU
				// holding the actual processing cost; every cost, sale and profit column is 0.
				string GenkaKanshiShukka = " " + Database.MojiIns_Cast("") + " as PLNVENDOR,s.VENDOR as ACTVENDOR,z.GENKA, s.PORDER, s.PEDA,s.KBAN,s.CODE, n.NAME,7777 as HIMOKU," + Database.MojiIns_Cast(MessageTranslator.TransMsg(15646)) + " as GKUBU," + Database.MojiIns_Cast("") + " as KCODE," + Database.MojiIns_Cast("") + " as KONAME, s.HOKAN," +
										"0 as ZENZAN,0 as ZENZANGAKU,0 as HARAI,0 as HARAIGAKU,0 as KANSEI,0 as KAKOUHI,0 as STKAKOUHI," +
										"0 as HIKI,0 as HIKIGAKU,0 as URI,0 as URIGAKU,0 as STURIGAKU,0 as RIEKI,s.JITU0 as OTHER,VMTIME*b.RATE+" + actKakouhi + " as OTHERGAKU,0 as ZAIK,0 as ZAIKGAKU, s.AKUBU, s.AKUBU2,s.NOTE, s.FDATE, " + Database.MojiIns_Cast("") + " as JCODE";
				// Pairs each consumption row h with its shipment s. The parent item comes from s
				// through n1 and z1, and the consumed child fills KCODE and KONAME through n2. The
				// amount uses i.STUMIPRICE and is subtracted in RIEKI. Example: JITU0 3 and
				// STUMIPRICE 200 give HIKIGAKU 600 and RIEKI -600.
				string HaraiShiji = " " + Database.MojiIns_Cast("") + " as PLNVENDOR," + Database.MojiIns_Cast("") + " as ACTVENDOR,z1.GENKA, s.PORDER, s.PEDA,s.KBAN,s.CODE,n1.NAME,4444 as HIMOKU," + Database.MojiIns_Cast(MessageTranslator.TransMsg(9617)) + " as GKUBU,h.CODE as KCODE,n2.NAME as KONAME, h.HOKAN," +
										"0 as ZENZAN,0 as ZENZANGAKU,0 as HARAI,0 as HARAIGAKU,0 as KANSEI,0 as KAKOUHI,0 as STKAKOUHI," +
										"h.JITU0 as HIKI,i.STUMIPRICE*h.JITU0 as HIKIGAKU,0 as URI,0 as URIGAKU,0 as STURIGAKU,-i.STUMIPRICE*h.JITU0 as RIEKI,0 as OTHER,0 as OTHERGAKU,0 as ZAIK,0 as ZAIKGAKU, h.AKUBU, h.AKUBU2, h.NOTE, h.FDATE, " + Database.MojiIns_Cast("") + " as JCODE";
				//Wip出庫
				string HaraiWip = " " + Database.MojiIns_Cast("") + " as PLNVENDOR," + Database.MojiIns_Cast("") + " as ACTVENDOR,z.GENKA,p.PORDER,p.PEDA,0 as KBAN,p.CODE, n.NAME,5555 as HIMOKU," + Database.MojiIns_Cast(MessageTranslator.TransMsg(12986)) + " as GKUBU," + Database.MojiIns_Cast("") + " as KCODE," + Database.MojiIns_Cast("") + " as KONAME, p.HOKAN," +
										"0 as ZENZAN,0 as ZENZANGAKU,p.JITU0 as HARAI,p.HPRICE*p.JITU0 as HARAIGAKU,0 as KANSEI,0 as KAKOUHI,0 as STKAKOUHI," +
										"0 as HIKI,0 as HIKIGAKU,0 as URI,0 as URIGAKU,0 as STURIGAKU,0 as RIEKI,0 as OTHER,0 as OTHERGAKU,0 as ZAIK,0 as ZAIKGAKU,'P'" + Database.SQL.Joint() + "p.KUBU as AKUBU," + Database.MojiIns_Cast("") + " as AKUBU2, p.NOTE,p.FDATE, " + Database.MojiIns_Cast("") + " as JCODE ";
				// The source-location side of a WIP movement: HOKAN is p.MOTO, and the quantity
				// counts as a sale at p.HPRICE, with STURIGAKU and RIEKI at i.STUMIPRICE. The
				// destination side (HaraiWip above) counts the same quantity as HARAI at p.HOKAN.
				// AKUBU is 'P' followed by p.KUBU.
				string HaraiWipMoto = " " + Database.MojiIns_Cast("") + " as PLNVENDOR," + Database.MojiIns_Cast("") + " as ACTVENDOR,z.GENKA,p.PORDER,p.PEDA,0 as KBAN,p.CODE, n.NAME,6666 as HIMOKU," + Database.MojiIns_Cast(MessageTranslator.TransMsg(12984)) + " as GKUBU," + Database.MojiIns_Cast("") + " as KCODE," + Database.MojiIns_Cast("") + " as KONAME," + "p.MOTO as HOKAN," +
										"0 as ZENZAN,0 as ZENZANGAKU,0 as HARAI,0 as HARAIGAKU,0 as KANSEI,0 as KAKOUHI,0 as STKAKOUHI," +
										"0 as HIKI,0 as HIKIGAKU,p.JITU0 as URI,p.HPRICE*p.JITU0 as URIGAKU,i.STUMIPRICE*p.JITU0 as STURIGAKU,i.STUMIPRICE*p.JITU0 as RIEKI,0 as OTHER,0 as OTHERGAKU,0 as ZAIK,0 as ZAIKGAKU,'P'" + Database.SQL.Joint() + "p.KUBU as AKUBU," + Database.MojiIns_Cast("") + " as AKUBU2, p.NOTE,p.FDATE, " + Database.MojiIns_Cast("") + " as JCODE ";
				// Used by T_HikiByFuku for consumption rows with PICKKU 0 or 1. These count as
				// sales at h.HPRICE, with the standard amount and RIEKI at i.STUMIPRICE.
				string HikiShiji = " " + Database.MojiIns_Cast("") + " as PLNVENDOR," + Database.MojiIns_Cast("") + " as ACTVENDOR,z.GENKA, h.PORDER, h.PEDA,0 as KBAN,h.CODE, n.NAME,7777 as HIMOKU," + Database.MojiIns_Cast(MessageTranslator.TransMsg(15646)) + " as GKUBU," + Database.MojiIns_Cast("") + " as KCODE," + Database.MojiIns_Cast("") + " as KONAME, h.HOKAN," +
										"0 as ZENZAN,0 as ZENZANGAKU,0 as HARAI,0 as HARAIGAKU,0 as KANSEI,0 as KAKOUHI,0 as STKAKOUHI," +
										"0 as HIKI,0 as HIKIGAKU,h.JITU0 as URI,h.HPRICE*h.JITU0 as URIGAKU,i.STUMIPRICE*h.JITU0 as STURIGAKU,i.STUMIPRICE*h.JITU0 as RIEKI,0 as OTHER,0 as OTHERGAKU,0 as ZAIK,0 as ZAIKGAKU, h.AKUBU, h.AKUBU2, h.NOTE, h.FDATE, " + Database.MojiIns_Cast("") + " as JCODE ";
				// Used by T_HikiByMain. The quantity and amount are negated so that they reduce
				// HARAI. Example: JITU0 5 and HPRICE 100 give HARAI -5 and HARAIGAKU -500.
				string HikiMain = " " + Database.MojiIns_Cast("") + " as PLNVENDOR," + Database.MojiIns_Cast("") + " as ACTVENDOR,z.GENKA, h.PORDER, h.PEDA,0 as KBAN,h.CODE, n.NAME,7777 as HIMOKU," + Database.MojiIns_Cast(MessageTranslator.TransMsg(15646)) + " as GKUBU," + Database.MojiIns_Cast("") + " as KCODE," + Database.MojiIns_Cast("") + " as KONAME, h.HOKAN," +
									"0 as ZENZAN,0 as ZENZANGAKU,-h.JITU0 as HARAI,-h.HPRICE*h.JITU0 as HARAIGAKU,0 as KANSEI,0 as KAKOUHI,0 as STKAKOUHI," +
									"0 as HIKI,0 as HIKIGAKU,0 as URI,0 as URIGAKU,0 as STURIGAKU,0 as RIEKI,0 as OTHER,0 as OTHERGAKU,0 as ZAIK,0 as ZAIKGAKU, h.AKUBU, h.AKUBU2, h.NOTE, h.FDATE, " + Database.MojiIns_Cast("") + " as JCODE";
				// These are the same columns as HikiShiji; the only difference is the branch that
				// uses it, T_HikiByFukuSa.
				string HikiNoShiji = " " + Database.MojiIns_Cast("") + " as PLNVENDOR," + Database.MojiIns_Cast("") + " as ACTVENDOR,z.GENKA, h.PORDER, h.PEDA,0 as KBAN,h.CODE, n.NAME,7777 as HIMOKU," + Database.MojiIns_Cast(MessageTranslator.TransMsg(15646)) + " as GKUBU," + Database.MojiIns_Cast("") + " as KCODE," + Database.MojiIns_Cast("") + " as KONAME, h.HOKAN," +
										"0 as ZENZAN,0 as ZENZANGAKU,0 as HARAI,0 as HARAIGAKU,0 as KANSEI,0 as KAKOUHI,0 as STKAKOUHI," +
										"0 as HIKI,0 as HIKIGAKU,h.JITU0 as URI,h.HPRICE*h.JITU0 as URIGAKU,i.STUMIPRICE*h.JITU0 as STURIGAKU,i.STUMIPRICE*h.JITU0 as RIEKI,0 as OTHER,0 as OTHERGAKU,0 as ZAIK,0 as ZAIKGAKU, h.AKUBU, h.AKUBU2, h.NOTE, h.FDATE, " + Database.MojiIns_Cast("") + " as JCODE ";
				// Used by T_HikiByFuku0 for consumption rows with neither a pick-list nor a
				// shipment match. These go to OTHER and OTHERGAKU at h.HPRICE.
				string HikiOther = " " + Database.MojiIns_Cast("") + " as PLNVENDOR," + Database.MojiIns_Cast("") + " as ACTVENDOR,z.GENKA, h.PORDER, h.PEDA,0 as KBAN,h.CODE, n.NAME,7777 as HIMOKU," + Database.MojiIns_Cast(MessageTranslator.TransMsg(15646)) + " as GKUBU," + Database.MojiIns_Cast("") + " as KCODE," + Database.MojiIns_Cast("") + " as KONAME, h.HOKAN," +
										"0 as ZENZAN,0 as ZENZANGAKU,0 as HARAI,0 as HARAIGAKU,0 as KANSEI,0 as KAKOUHI,0 as STKAKOUHI," +
										"0 as HIKI,0 as HIKIGAKU,0 as URI,0 as URIGAKU,0 as STURIGAKU,0 as RIEKI,h.JITU0 as OTHER,h.HPRICE*h.JITU0 as OTHERGAKU,0 as ZAIK,0 as ZAIKGAKU, h.AKUBU, h.AKUBU2, h.NOTE, h.FDATE, " + Database.MojiIns_Cast("") + " as JCODE ";
				//入庫
				string NifuShiji = " " + Database.MojiIns_Cast("") + " as PLNVENDOR," + Database.MojiIns_Cast("") + " as ACTVENDOR,z.GENKA,r.SORDER as PORDER, r.SEDA,0 as KBAN,r.CODE, n.NAME,9999 as HIMOKU," + Database.MojiIns_Cast(MessageTranslator.TransMsg(3812)) + " as GKUBU," + Database.MojiIns_Cast("") + " as KCODE," + Database.MojiIns_Cast("") + " as KONAME, r.HOKAN," +
										"0 as ZENZAN,0 as ZENZANGAKU,0 as HARAI,0 as HARAIGAKU,0 as KANSEI,0 as KAKOUHI,0 as STKAKOUHI," +
										"0 as HIKI,0 as HIKIGAKU,r.JITU0 as URI,z.ATUMIPRICE*r.JITU0 as URIGAKU,i.STUMIPRICE*r.JITU0 as STURIGAKU,i.STUMIPRICE*r.JITU0 as RIEKI,0 as OTHER,0 as OTHERGAKU,0 as ZAIK,0 as ZAIKGAKU, r.AKUBU, r.AKUBU2,r.NOTE as NOTE, r.FDATE, " + Database.MojiIns_Cast("") + " as JCODE ";
				// This is the same text as NifuShiji; the two receipt branches differ only in
				// their DOFUKUSUU range and item join. UNION columns are taken by position, so
				// r.SEDA lands in PEDA. URIGAKU uses the stock row's z.ATUMIPRICE, while STURIGAKU
				// and RIEKI use i.STUMIPRICE.
				string NifuWip = " " + Database.MojiIns_Cast("") + " as PLNVENDOR," + Database.MojiIns_Cast("") + " as ACTVENDOR,z.GENKA,r.SORDER as PORDER, r.SEDA,0 as KBAN,r.CODE, n.NAME,9999 as HIMOKU," + Database.MojiIns_Cast(MessageTranslator.TransMsg(3812)) + " as GKUBU," + Database.MojiIns_Cast("") + " as KCODE," + Database.MojiIns_Cast("") + " as KONAME, r.HOKAN," +
										"0 as ZENZAN,0 as ZENZANGAKU,0 as HARAI,0 as HARAIGAKU,0 as KANSEI,0 as KAKOUHI,0 as STKAKOUHI," +
										"0 as HIKI,0 as HIKIGAKU,r.JITU0 as URI,z.ATUMIPRICE*r.JITU0 as URIGAKU,i.STUMIPRICE*r.JITU0 as STURIGAKU,i.STUMIPRICE*r.JITU0 as RIEKI,0 as OTHER,0 as OTHERGAKU,0 as ZAIK,0 as ZAIKGAKU, r.AKUBU, r.AKUBU2,r.NOTE as NOTE, r.FDATE, " + Database.MojiIns_Cast("") + " as JCODE ";
				//在庫
				string zaik1 = " " + Database.MojiIns_Cast("") + " as PLNVENDOR," + Database.MojiIns_Cast("") + " as ACTVENDOR,z.GENKA," + Database.MojiIns_Cast("") + " as PORDER,0 as PEDA,0 as KBAN,z.CODE, n.NAME,8888 as HIMOKU," + Database.MojiIns_Cast(MessageTranslator.TransMsg(3726)) + " as GKUBU," + Database.MojiIns_Cast("") + " as KCODE," + Database.MojiIns_Cast("") + " as KONAME," + Database.MojiIns_Cast("") + " as HOKAN," +
										"0 as ZENZAN,0 as ZENZANGAKU,0 as HARAI,0 as HARAIGAKU,0 as KANSEI,0 as KAKOUHI,0 as STKAKOUHI," +
										"0 as HIKI,0 as HIKIGAKU,0 as URI,0 as URIGAKU,0 as STURIGAKU,0 as RIEKI,0 as OTHER,0 as OTHERGAKU,sum(ZAIK) as ZAIK,Sum(ZAIK*ATUMIPRICE) as ZAIKGAKU," + Database.MojiIns_Cast("") + " as AKUBU," + Database.MojiIns_Cast("") + " as AKUBU2," + Database.MojiIns_Cast(MessageTranslator.TransMsg(3726)) + " as NOTE," + Database.MojiIns_Cast("999999999") + " as FDATE, " + Database.MojiIns_Cast("") + " as JCODE ";
				//過去
				string zaikPast = " " + Database.MojiIns_Cast("") + " as PLNVENDOR," + Database.MojiIns_Cast("") + " as ACTVENDOR,z.GENKA," + Database.MojiIns_Cast("") + " as PORDER,0 as PEDA,0 as KBAN,z.CODE, n.NAME,8888 as HIMOKU," + Database.MojiIns_Cast(MessageTranslator.TransMsg(3726)) + " as GKUBU," + Database.MojiIns_Cast("") + " as KCODE," + Database.MojiIns_Cast("") + " as KONAME," + Database.MojiIns_Cast("") + " as HOKAN," +
										"0 as ZENZAN,0 as ZENZANGAKU,0 as HARAI,0 as HARAIGAKU,0 as KANSEI,0 as KAKOUHI,0 as STKAKOUHI," +
										"0 as HIKI,0 as HIKIGAKU,0 as URI,0 as URIGAKU,0 as STURIGAKU,0 as RIEKI,0 as OTHER,0 as OTHERGAKU,sum(ZAIK) as ZAIK,Sum(ZAIK*ATUMIPRICE) as ZAIKGAKU," + Database.MojiIns_Cast("") + " as AKUBU," + Database.MojiIns_Cast("") + " as AKUBU2," + Database.MojiIns_Cast(MessageTranslator.TransMsg(3726)) + " as NOTE,Y4MMDD" + SQL.Joint() + Database.MojiIns_Cast("9") + " as FDATE, " + Database.MojiIns_Cast("") + " as JCODE ";
				// There are three stock rows, all with HIMOKU 8888. zaik1 takes the current sums
				// into ZAIK and ZAIKGAKU with an FDATE of nine characters, matching the FDate
				// width of 9. zaikPast takes per-snapshot sums into the same columns with FDATE
				// Y4MMDD plus '9', and zaikPastZenzan takes them into ZENZAN and ZENZANGAKU with
				// Y4MMDD plus '0', so the two rows for one snapshot differ in FDATE.
				string zaikPastZenzan = " " + Database.MojiIns_Cast("") + " as PLNVENDOR," + Database.MojiIns_Cast("") + " as ACTVENDOR,z.GENKA," + Database.MojiIns_Cast("") + " as PORDER,0 as PEDA,0 as KBAN,z.CODE, n.NAME,8888 as HIMOKU," + Database.MojiIns_Cast(MessageTranslator.TransMsg(3726)) + " as GKUBU," + Database.MojiIns_Cast("") + " as KCODE," + Database.MojiIns_Cast("") + " as KONAME," + Database.MojiIns_Cast("") + " as HOKAN," +
										"sum(ZAIK) as ZENZAN,sum(ZAIK*ATUMIPRICE) as ZENZANGAKU,0 as HARAI,0 as HARAIGAKU,0 as KANSEI,0 as KAKOUHI,0 as STKAKOUHI," +
										"0 as HIKI,0 as HIKIGAKU,0 as URI,0 as URIGAKU,0 as STURIGAKU,0 as RIEKI,0 as OTHER,0 as OTHERGAKU,0 as ZAIK,0 as ZAIKGAKU," + Database.MojiIns_Cast("") + " as AKUBU," + Database.MojiIns_Cast("") + " as AKUBU2," + Database.MojiIns_Cast(MessageTranslator.TransMsg(3726)) + " as NOTE,Y4MMDD" + SQL.Joint() + Database.MojiIns_Cast("0") + " as FDATE, " + Database.MojiIns_Cast("") + " as JCODE ";
				// Every branch below must keep the same column count and order, because UNION ALL
				// matches columns by position.
				string sql = "";
				// Ordinary shipments that have a slip row. These are inner joins, so a shipment
				// without a matching stock, section, head, slip or item row does not appear. The
				// section row b is found through the stock row's GENKA, and its RATE prices
				// VMTIME.
				string T_Shukka = "Select " + shukkaJitu + "\r\n" +
								 "From " + AppStartup.SActTbl + " s," + AppStartup.SectTbl + " b," + AppStartup.ZaikTbl + " z," + AppStartup.HeadTbl + " n," + AppStartup.SlipTbl + " p," + AppStartup.ItemTbl + " i \r\n" +
								 "where z.GENKA=b.BUMO and s.CODE=z.CODE and s.HOKAN=z.HOKAN and s.CODE=n.CODE and p.PORDER=s.PORDER and p.PEDA=s.PEDA and p.KBAN=s.KBAN and s.CODE=i.CODE and s.BUMO=i.BUMO \r\n" +
								 shukkaKubuWhere + shukkaHojyoWhere;

				// The correlated subquery can only return values equal to s.PORDER, so a
				// not-equal-to-all test passes only when no slip row matches PORDER, PEDA and
				// KBAN. This splits ordinary shipments exactly between this branch and T_Shukka.
				string T_Shukka_Zaik_0 = "Select " + shukkaNoSlip + "\r\n" +
								 "From " + AppStartup.SActTbl + " s," + AppStartup.SectTbl + " b," + AppStartup.ZaikTbl + " z," + AppStartup.HeadTbl + " n," + AppStartup.ItemTbl + " i \r\n" +
								 "where z.GENKA=b.BUMO and s.CODE=z.CODE and s.HOKAN=z.HOKAN and s.CODE=n.CODE and s.CODE=i.CODE and s.BUMO=i.BUMO \r\n" +
								 "and " + Database.NotEqOrNull("s.PORDER", "All(Select p.PORDER From " + AppStartup.SlipTbl + " p where p.PORDER=s.PORDER and p.PEDA=s.PEDA and p.KBAN=s.KBAN)") + " \r\n" +
								 shukkaKubuWhere + shukkaHojyoWhere;

				// N shipments with a slip row. Only the slip-joined form exists for N; U, by
				// contrast, also has a no-slip branch.
				string T_Shukka_N = "Select " + shukkaN + "\r\n" +
								 "From " + AppStartup.SActTbl + " s," + AppStartup.SectTbl + " b," + AppStartup.ZaikTbl + " z," + AppStartup.HeadTbl + " n," + AppStartup.SlipTbl + " p," + AppStartup.ItemTbl + " i \r\n" +
								 "where z.GENKA=b.BUMO and s.CODE=z.CODE and s.HOKAN=z.HOKAN and s.CODE=n.CODE and p.PORDER=s.PORDER and p.PEDA=s.PEDA and p.KBAN=s.KBAN and s.CODE=i.CODE and s.BUMO=i.BUMO \r\n" +
								 shukkaKubuWhereN + shukkaHojyoWhere;
				// U shipments with a slip row. The item table is not joined because shukkaU takes
				// nothing from i.
				string T_Shukka_U = "Select " + shukkaU + " From " + AppStartup.SActTbl + " s," + AppStartup.SectTbl + " b," + AppStartup.ZaikTbl + " z," + AppStartup.HeadTbl + " n," + AppStartup.SlipTbl + " p \r\n" +
								 "where z.GENKA=b.BUMO and s.CODE=z.CODE and s.HOKAN=z.HOKAN and s.CODE=n.CODE and p.PORDER=s.PORDER and p.PEDA=s.PEDA and p.KBAN=s.KBAN \r\n" +
								 shukkaKubuWhereU + shukkaHojyoWhere;
				// U shipments without a slip row, split from T_Shukka_U by the same
				// not-equal-to-all test as T_Shukka_Zaik_0.
				string T_Shukka_Zaik_0U = "Select " + shukkaUNoSlip + " From " + AppStartup.SActTbl + " s," + AppStartup.SectTbl + " b," + AppStartup.ZaikTbl + " z," + AppStartup.HeadTbl + " n," + AppStartup.ItemTbl + " i \r\n" +
								 "where z.GENKA=b.BUMO and s.CODE=z.CODE and s.HOKAN=z.HOKAN and s.CODE=n.CODE and s.CODE=i.CODE and s.BUMO=i.BUMO \r\n" +
								 "and " + Database.NotEqOrNull("s.PORDER", "All(Select p.PORDER From " + AppStartup.SlipTbl + " p where p.PORDER=s.PORDER and p.PEDA=s.PEDA and p.KBAN=s.KBAN)") + " \r\n" +
								 shukkaKubuWhereU + shukkaHojyoWhere;
				// B shipments, whether or not they have a slip row. Neither the slip nor the item
				// table is joined, because GenkaKanshiShukka uses neither.
				string T_Shukka_5 = "Select " + GenkaKanshiShukka + " From " + AppStartup.SActTbl + " s," + AppStartup.SectTbl + " b," + AppStartup.ZaikTbl + " z," + AppStartup.HeadTbl + " n \r\n" +
								 "where z.GENKA=b.BUMO and s.CODE=z.CODE and s.HOKAN=z.HOKAN and s.CODE=n.CODE \r\n" +
								 shukkaKubuWhereB + shukkaHojyoWhere;

				// Consumption matched to its shipment on PORDER, PEDA, WCODE and BUN. The head
				// table is joined twice, as n1 for the parent and n2 for the child. The item price
				// row is found through the child's CODE and BUMO.
				string T_Hiki = "Select " + HaraiShiji + " From " + AppStartup.HActTbl + " h," + AppStartup.SActTbl + " s," + AppStartup.HeadTbl + " n1," + AppStartup.HeadTbl + " n2," + AppStartup.ZaikTbl + " z1," + AppStartup.ItemTbl + " i \r\n" +
								 "where h.PORDER=s.PORDER and h.PEDA=s.PEDA and h.WCODE=s.WCODE and h.BUN=s.BUN and s.CODE=n1.CODE and h.CODE=n2.CODE and s.CODE=z1.CODE and s.HOKAN=z1.HOKAN and i.CODE=h.CODE and i.BUMO=h.BUMO \r\n" +
								 hikiKubuWhere + hikiHojyoWhere;
				// WIP payouts at the destination location. Rows with KUBU HC or ZC are excluded,
				// and there is no AKUBU or AKUBU2 filter.
				string T_ShiharaiWip = "Select " + HaraiWip + " From " + AppStartup.PActTbl + " p," + AppStartup.ZaikTbl + " z," + AppStartup.HeadTbl + " n \r\n" +
								 "where p.CODE=z.CODE and p.HOKAN=z.HOKAN and p.CODE=n.CODE and " + Database.NotInOrNull("p.KUBU", Database.MojiIns("HC") + "," + Database.MojiIns("ZC"));

				// The source side of WIP movements, joined to stock through p.MOTO and priced
				// through the head's MAINBUMO. Unlike T_ShiharaiWip, it has no KUBU condition.
				string T_ShiharaiWip1 = "Select " + HaraiWipMoto + " From " + AppStartup.PActTbl + " p," + AppStartup.ZaikTbl + " z," + AppStartup.HeadTbl + " n," + AppStartup.ItemTbl + " i \r\n" +
								 "where p.CODE=z.CODE and p.MOTO=z.HOKAN and p.CODE=n.CODE and i.CODE=p.CODE and i.BUMO=n.MAINBUMO";
				// Consumption joined to the pick-list table on PORDER, PEDA, WCODE and CODE. Each
				// matching h2 row with PICKKU 0 or 1 yields its own output row.
				string T_HikiByFuku = "Select " + HikiShiji + " From " + AppStartup.HActTbl + " h," + AppStartup.ZaikTbl + " z," + AppStartup.HeadTbl + " n," + AppStartup.ItemTbl + " i," + AppStartup.HikiTbl + " h2 \r\n" +
								 "where h.CODE=z.CODE and h.HOKAN=z.HOKAN and h.CODE=n.CODE and i.CODE=h.CODE and i.BUMO=n.MAINBUMO \r\n" +
								 "and h.PORDER=h2.PORDER and h.PEDA=h2.PEDA and h.WCODE=h2.WCODE and h.CODE=h2.CODE \r\n" +
								 "and h2.PICKKU in(0,1) " + hikiKubuWhere + hikiHojyoWhere;
				// Same join as T_HikiByFuku, but for PICKKU 2, 3, 12 or 13, which go to negative
				// HARAI. A pick-list row with any other PICKKU value appears in neither branch.
				string T_HikiByMain = "Select " + HikiMain + " From " + AppStartup.HActTbl + " h," + AppStartup.ZaikTbl + " z," + AppStartup.HeadTbl + " n," + AppStartup.ItemTbl + " i," + AppStartup.HikiTbl + " h2 \r\n" +
								 "where h.CODE=z.CODE and h.HOKAN=z.HOKAN and h.CODE=n.CODE and i.CODE=h.CODE and i.BUMO=n.MAINBUMO \r\n" +
								 "and h.PORDER=h2.PORDER and h.PEDA=h2.PEDA and h.WCODE=h2.WCODE and h.CODE=h2.CODE \r\n" +
								 "and h2.PICKKU in(2,3,12,13) " + hikiKubuWhere + hikiHojyoWhere;
				// Consumption with no pick-list row for its PORDER, PEDA and WCODE (the test
				// ignores CODE), but with a shipment matching PORDER, PEDA, WCODE and BUN.
				string T_HikiByFukuSa = "Select " + HikiNoShiji + "From " + AppStartup.HActTbl + " h," + AppStartup.ZaikTbl + " z," + AppStartup.HeadTbl + " n," + AppStartup.ItemTbl + " i," + AppStartup.SActTbl + " s \r\n" +
								 "where h.CODE=z.CODE and h.HOKAN=z.HOKAN and h.CODE=n.CODE and i.CODE=h.CODE and i.BUMO=n.MAINBUMO \r\n" +
								 "and h.PORDER=s.PORDER and h.PEDA=s.PEDA and h.WCODE=s.WCODE and h.BUN=s.BUN \r\n" +
								 "and " + Database.NotEqOrNull("h.PORDER", "All(Select h2.PORDER From " + AppStartup.HikiTbl + " h2 where h2.PORDER=h.PORDER and h2.PEDA=h.PEDA and h2.WCODE=h.WCODE)") + " \r\n" + hikiKubuWhere + hikiHojyoWhere;
				// Consumption with neither a pick-list row nor a matching shipment. It is filtered
				// only by the AKUBU2 exclusion, not by hikiKubuWhere, and no item row is joined.
				string T_HikiByFuku0 = "Select " + HikiOther + "From " + AppStartup.HActTbl + " h," + AppStartup.ZaikTbl + " z," + AppStartup.HeadTbl + " n \r\n" +
								 "where h.CODE=z.CODE and h.HOKAN=z.HOKAN and h.CODE=n.CODE \r\n" +
								 "and " + Database.NotEqOrNull("h.PORDER", "All(Select h2.PORDER From " + AppStartup.HikiTbl + " h2 where h2.PORDER=h.PORDER and h2.PEDA=h.PEDA and h2.WCODE=h.WCODE)") + " \r\n" +
								 "and " + Database.NotEqOrNull("h.PORDER", "All(Select s.PORDER From " + AppStartup.SActTbl + " s where s.PORDER=h.PORDER and s.PEDA=h.PEDA and s.WCODE=h.WCODE and s.BUN=h.BUN)") + " \r\n" + hikiHojyoWhere;
				// Receipts for items whose DOFUKUSUU is 0, 1 or 2, priced through the head's
				// MAINBUMO.
				string T_SaguchiShiji = "Select " + NifuShiji + " From " + AppStartup.RActTbl + " r," + AppStartup.ZaikTbl + " z," + AppStartup.HeadTbl + " n," + AppStartup.ItemTbl + " i \r\n" +
								 "where r.CODE=z.CODE and r.HOKAN=z.HOKAN and r.CODE=n.CODE and n.CODE=i.CODE and n.MAINBUMO=i.BUMO \r\n" +
								 "and n.DOFUKUSUU in (0,1,2) " + nyukoKubuWhere + nyukoHojyoWhere;
				// Receipts for items whose DOFUKUSUU is 3, 4 or 5, priced through the item row for
				// the same HOKAN and CODE. Items with any other DOFUKUSUU appear in neither
				// receipt branch.
				string T_SaguchiByFuku = "Select " + NifuWip + " From " + AppStartup.RActTbl + " r," + AppStartup.ZaikTbl + " z," + AppStartup.HeadTbl + " n," + AppStartup.ItemTbl + " i \r\n" +
								 "where r.CODE=z.CODE and r.HOKAN=z.HOKAN and r.CODE=n.CODE and r.HOKAN=i.HOKAN and r.CODE=i.CODE \r\n" +
								 "and n.DOFUKUSUU in (3,4,5) \r\n" + nyukoKubuWhere + nyukoHojyoWhere;
				// Current stock, summed per GENKA, code and name. Example: two rows of 10 at
				// ATUMIPRICE 50 and 4 at 60 give ZAIK 14 and ZAIKGAKU 500 + 240 = 740.
				string T_Zaiko = "Select " + zaik1 + " From " + AppStartup.ZaikTbl + " z," + AppStartup.HeadTbl + " n \r\n" +
								 "where z.CODE=n.CODE group by GENKA,z.CODE,n.NAME";

				// Past stock from ZOldTbl, also grouped by Y4MMDD, so each snapshot date yields
				// its own row.
				string T_Past = "Select " + zaikPast + " From " + AppStartup.ZOldTbl + " z," + AppStartup.HeadTbl + " n \r\n" +
								 "where z.CODE=n.CODE group by GENKA,z.CODE,n.NAME,z.Y4MMDD";
				// Same source and grouping as T_Past, but the sums go into the opening-balance
				// columns.
				string T_PastH = "Select " + zaikPastZenzan + " From " + AppStartup.ZOldTbl + " z," + AppStartup.HeadTbl + " n \r\n" +
								 "where z.CODE=n.CODE group by GENKA,z.CODE,n.NAME,z.Y4MMDD";
				// The outer query computes nothing but SAKAKOUHI, as KAKOUHI minus STKAKOUHI after
				// the union. For example, 6250 and 5000 give 1250. DecimalTypeSuffix supplies the
				// rest of each cast, so the following " as " is the column alias; quantity columns
				// use PeriodVol and amount columns use PeriodGaku. The branches are wrapped with
				// KakkoChk and joined with UNION ALL, so duplicate rows are kept.
				sql = "Select d1.GENKA,d1.PORDER,d1.PEDA,d1.KBAN,d1.CODE,d1.NAME,d1.HIMOKU,d1.GKUBU,d1.KCODE,d1.KONAME\r\n" +
						",d1.HOKAN,cast(d1.ZENZAN" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + " as " + Zenzan.Name + ",cast(d1.ZENZANGAKU" + Database.DecimalTypeSuffix(IdSource.PeriodGaku) + " as " + ZenzanGaku.Name + ",cast(d1.HARAI" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + " as " + Harai.Name + ",cast(d1.HARAIGAKU" + Database.DecimalTypeSuffix(IdSource.PeriodGaku) + " as " + HaraiGaku.Name + ",cast(d1.KANSEI" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + " as " + Kansei.Name + "\r\n" +
						",cast(d1.KAKOUHI" + Database.DecimalTypeSuffix(IdSource.PeriodGaku) + " as KAKOUHI\r\n" +
						",cast(d1.STKAKOUHI" + Database.DecimalTypeSuffix(IdSource.PeriodGaku) + " as STKAKOUHI\r\n" +
						",cast((d1.KAKOUHI)-(d1.STKAKOUHI)" + Database.DecimalTypeSuffix(IdSource.PeriodGaku) + " as SAKAKOUHI\r\n" +
						",cast(d1.HIKI" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + " as " + Hiki.Name + ",cast(d1.HIKIGAKU" + Database.DecimalTypeSuffix(IdSource.PeriodGaku) + " as " + HikiGaku.Name + ",cast(d1.URI" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + " as " + Uri.Name + "\r\n" +
						",cast(d1.URIGAKU" + Database.DecimalTypeSuffix(IdSource.PeriodGaku) + " as URIGAKU\r\n" +
						",cast(d1.STURIGAKU" + Database.DecimalTypeSuffix(IdSource.PeriodGaku) + " as STURIGAKU\r\n" +
						",cast(d1.RIEKI" + Database.DecimalTypeSuffix(IdSource.PeriodGaku) + " as RIEKI\r\n" +
						",cast(d1.OTHER" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + " as " + Other.Name + "\r\n" +
						",cast(d1.OTHERGAKU" + Database.DecimalTypeSuffix(IdSource.PeriodGaku) + " as " + OtherGaku.Name + "\r\n" +
						",cast(d1.ZAIK" + Database.DecimalTypeSuffix(IdSource.PeriodVol) + " as " + Zaik.Name + ",cast(d1.ZAIKGAKU" + Database.DecimalTypeSuffix(IdSource.PeriodGaku) + " as " + ZaikGaku.Name + ",d1.AKUBU,d1.AKUBU2,d1.NOTE,d1.FDATE,d1.JCODE\r\nFrom (\r\n" +

								SQL.MakeUnionSQLStr("Union All", new string[] { AppStartup.Ui.KakkoChk(T_Shukka), AppStartup.Ui.KakkoChk(T_Shukka_Zaik_0), AppStartup.Ui.KakkoChk(T_Shukka_N), AppStartup.Ui.KakkoChk(T_Shukka_U), AppStartup.Ui.KakkoChk(T_Shukka_Zaik_0U), AppStartup.Ui.KakkoChk(T_Shukka_5), AppStartup.Ui.KakkoChk(T_Hiki), AppStartup.Ui.KakkoChk(T_ShiharaiWip), AppStartup.Ui.KakkoChk(T_ShiharaiWip1), AppStartup.Ui.KakkoChk(T_HikiByFuku), AppStartup.Ui.KakkoChk(T_HikiByMain), AppStartup.Ui.KakkoChk(T_HikiByFukuSa), AppStartup.Ui.KakkoChk(T_HikiByFuku0), AppStartup.Ui.KakkoChk(T_SaguchiShiji), AppStartup.Ui.KakkoChk(T_SaguchiByFuku), AppStartup.Ui.KakkoChk(T_Zaiko), AppStartup.Ui.KakkoChk(T_Past), AppStartup.Ui.KakkoChk(T_PastH) }, "") + "\r\n" + ") d1 ";
				//最終処理
				sql = AppStartup.Ui.DelSQLSpc(sql);
				// DelSQLSpc is applied to the finished text, so the value returned is its output
				// rather than the raw concatenation.
				return sql;
			}
		}



	}
}
