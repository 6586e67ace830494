/*
 * Describes one master table, XTOGO, as a set of FieldDef objects and gives each its column rules,
 * then defines the table's indexes for the TransactionTable base. The constructor fixes the
 * table's name, caption, type and kind. setFieldAll calls the base and then configures the
 * declared fields. Each is set either directly with SetField or by copying a template field from
 * Teigi through SetFieldFromField. It also generates numbered level columns into Lvl and twenty
 * columns per process into Syousai. Init calls the base, puts CID in the primary index and EndItem
 * in Index1, and then calls setIndexList. The FieldDef objects are created once with the table
 * object, so setFieldAll and Init work on the same instances.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace AlneNix
{
	/// <summary>
	/// 工事情報テーブル
	/// </summary>
	public class ProductStructureTable : TransactionTable
	{
		#region フィールド変数宣言

		/// <summary>
		/// 工事情報ツリー
		/// </summary>
		public FieldDef Tree = new FieldDef();

		/// <summary>
		/// 工事情報階層
		/// </summary>
		public List<FieldDef> Lvl = new List<FieldDef>();

		/// <summary>
		/// 工事ステータス
		/// </summary>
		public FieldDef TStatus = new FieldDef();

		/// <summary>
		/// 工事計上フラグ
		/// </summary>
		public FieldDef Flag = new FieldDef();

		/// <summary>
		/// 階層コード
		/// </summary>
		public FieldDef EndItem = new FieldDef();

		/// <summary>
		/// 工事コード
		/// </summary>
		public FieldDef Code = new FieldDef();

		/// <summary>
		/// 工事名称
		/// </summary>
		public FieldDef Name = new FieldDef();


		/// <summary>
		/// マスター管理部門 
		/// </summary>
		public FieldDef MainBumo = new FieldDef();

		/// <summary>
		/// 数量による集計方法
		/// </summary>
		public FieldDef DoFukusuu = new FieldDef();

		/// <summary>
		/// 重複する番号の処理コード
		/// </summary>
		public FieldDef DoSeiban = new FieldDef();


		/// <summary>
		/// 製番生成階層上位
		/// </summary>
		public FieldDef SeibHku = new FieldDef();


		/// <summary>
		/// 重複する係履歴コードの処理コード（上位）
		/// </summary>
		public FieldDef DoRirekiOya = new FieldDef();


		/// <summary>
		/// 重複する係履歴コードの処理コード（下位）
		/// </summary>
		public FieldDef DoRirekiKo = new FieldDef();


		/// <summary>
		/// 在庫管理をロットで行う
		/// </summary>
		public FieldDef DoLot = new FieldDef();

		/// <summary>
		/// 所属マスターのみ参照
		/// </summary>
		public FieldDef ProjOnly = new FieldDef();

		/// <summary>
		/// 単位
		/// </summary>
		public FieldDef Tani1 = new FieldDef();

		/// <summary>
		/// 場所コード(四半期別係コード下位4桁)
		/// </summary>
		public FieldDef PlantID = new FieldDef();

		/// <summary>
		/// 分類コード(四半期別係コード下位4桁)
		/// </summary>
		public FieldDef Bunr = new FieldDef();

		/// <summary>
		/// 管理部門
		/// </summary>
		public FieldDef Bumo = new FieldDef();

		/// <summary>
		/// 取引先
		/// </summary>
		public FieldDef Vendor = new FieldDef();

		/// <summary>
		/// 有効工事階層レベル
		/// </summary>
		public FieldDef FixLevel = new FieldDef();

		/// <summary>
		/// ライセンスフラグ
		/// </summary>
		public FieldDef DKaku = new FieldDef();

		/// <summary>
		/// ライセンスフラグ（工事単位）
		/// </summary>
		public FieldDef Kaku = new FieldDef();

		/// <summary>
		/// 工程種類
		/// </summary>
		public FieldDef KoteiM = new FieldDef();

		/// <summary>
		/// 安全在庫
		/// </summary>
		public FieldDef StZaik = new FieldDef();

		/// <summary>
		/// 標準リードタイム
		/// </summary>
		public FieldDef Lead = new FieldDef();

		/// <summary>
		/// 労務　リードタイム
		/// </summary>
		public FieldDef Kouki = new FieldDef();

		/// <summary>
		/// 補充区分
		/// </summary>
		public FieldDef Hojyuu = new FieldDef();

		/// <summary>
		/// 繰上区分
		/// </summary>
		public FieldDef Kuriage = new FieldDef();

		/// <summary>
		/// 工数コード
		/// </summary>
		public FieldDef JCode = new FieldDef();

		/// <summary>
		/// 工程払出
		/// </summary>
		public FieldDef KoutHiki = new FieldDef();

		/// <summary>
		/// 保管管理部門（保管場所用）
		/// </summary>
		public FieldDef Hokan = new FieldDef();

		/// <summary>
		/// 次管理部門
		/// </summary>
		public FieldDef NextBumo = new FieldDef();

		/// <summary>
		/// 現品票区分
		/// </summary>
		public FieldDef LotH = new FieldDef();

		/// <summary>
		/// 現品票枚数
		/// </summary>
		public FieldDef LotS = new FieldDef();

		/// <summary>
		/// 現品票枚数2
		/// </summary>
		public FieldDef LotS2 = new FieldDef();

		/// <summary>
		/// 現品票項目数
		/// </summary>
		public FieldDef Himoku = new FieldDef();

		/// <summary>
		/// 不良率
		/// </summary>
		public FieldDef Furyou = new FieldDef();

		/// <summary>
		/// 標準リードタイム２
		/// </summary>
		public FieldDef Lead2 = new FieldDef();

		/// <summary>
		/// 労務　標準単位リードタイム
		/// </summary>
		public FieldDef TaniKouki = new FieldDef();

		/// <summary>
		/// 労務　リードタイム（自由使用）
		/// </summary>
		public FieldDef Kouki2 = new FieldDef();

		/// <summary>
		/// 完了時連動フラグ
		/// </summary>
		public FieldDef LinkSlip = new FieldDef();

		/// <summary>
		/// 番号管理
		/// </summary>
		public FieldDef NoKanri = new FieldDef();

		/// <summary>
		/// 工程品選択区分
		/// </summary>
		public FieldDef PickKu = new FieldDef();

		/// <summary>
		/// 工程棚卸選択枚数
		/// </summary>
		public FieldDef PickLotS = new FieldDef();

		/// <summary>
		/// 特給棚卸選択区分
		/// </summary>
		public FieldDef SPickKu = new FieldDef();

		/// <summary>
		/// 標準外工数管理
		/// </summary>
		public FieldDef HcTenKanri = new FieldDef();

		/// <summary>
		/// 階層変更可能区分
		/// </summary>
		public FieldDef ChangeKaku = new FieldDef();

		/// <summary>
		/// 上限在庫
		/// </summary>
		public FieldDef MaxZaik = new FieldDef();

		/// <summary>
		/// 下限在庫
		/// </summary>
		public FieldDef MinZaik = new FieldDef();

		/// <summary>
		/// 基準現品票単位数区分
		/// </summary>
		public FieldDef MaxLotH = new FieldDef();

		/// <summary>
		/// 基準現品票単位数
		/// </summary>
		public FieldDef MaxLotS = new FieldDef();

		/// <summary>
		/// 標準現品票単位数区分
		/// </summary>
		public FieldDef LotHT = new FieldDef();

		/// <summary>
		/// 現品票発行期間
		/// </summary>
		public FieldDef LotKikan = new FieldDef();

		/// <summary>
		/// ポジション順（棚卸時）
		/// </summary>
		public FieldDef FlatJyun = new FieldDef();

		/// <summary>
		/// 棚卸月
		/// </summary>
		public FieldDef STZaikEnd = new FieldDef();

		/// <summary>
		/// 内示月報締日
		/// </summary>
		public FieldDef Uchikiri = new FieldDef();

		/// <summary>
		/// まとめ記号上下位
		/// </summary>
		public FieldDef MatomeH = new FieldDef();

		/// <summary>
		/// カレンダー
		/// </summary>
		public FieldDef CaleM = new FieldDef();

		/// <summary>
		/// 引落区分
		/// </summary>
		public FieldDef HikiKu = new FieldDef();

		/// <summary>
		/// 引落枚数
		/// </summary>
		public FieldDef HikiLotS = new FieldDef();


		/// <summary>
		/// 見做完了区分
		/// </summary>
		public FieldDef MinasiKubu = new FieldDef();

		/// <summary>
		/// 見做見進度
		/// </summary>
		public FieldDef MinasiGendo = new FieldDef();

		/// <summary>
		/// 複数分割取り扱い
		/// </summary>
		public FieldDef DoLotBunkatu = new FieldDef();

		/// <summary>
		/// Card.上限値
		/// </summary>
		public FieldDef PCapa = new FieldDef();

		/// <summary>
		/// 手動単価区分
		/// </summary>
		public FieldDef TankaH = new FieldDef();

		/// <summary>
		/// 合計金額
		/// </summary>
		public FieldDef SSumPrice = new FieldDef();

		/// <summary>
		/// 止め生産を表示
		/// </summary>
		public FieldDef PKet = new FieldDef();

		/// <summary>
		/// 外注区分
		/// </summary>
		public FieldDef GakuJ = new FieldDef();

		/// <summary>
		/// 換算区分
		/// </summary>
		public FieldDef KanzanZ = new FieldDef();

		/// <summary>
		/// 換算区分
		/// </summary>
		public FieldDef KanzanP = new FieldDef();

		/// <summary>
		/// 換算区分
		/// </summary>
		public FieldDef KanzanZA = new FieldDef();

		/// <summary>
		/// 換算区分
		/// </summary>
		public FieldDef KanzanJ = new FieldDef();

		/// <summary>
		/// 換算区分
		/// </summary>
		public FieldDef KanzanV = new FieldDef();

		/// <summary>
		/// 換算係数
		/// </summary>
		public FieldDef Kanzank = new FieldDef();

		/// <summary>
		/// 使用単位
		/// </summary>
		public FieldDef Tani2 = new FieldDef();


		/// <summary>
		/// A講集計区分
		/// </summary>
		public FieldDef dfAKu = new FieldDef();

		/// <summary>
		/// A講集計値
		/// </summary>
		public FieldDef dfAKu2 = new FieldDef();

		/// <summary>
		/// J講集計区分
		/// </summary>
		public FieldDef dfJKu = new FieldDef();

		/// <summary>
		/// J講集計値
		/// </summary>
		public FieldDef dfJKu2 = new FieldDef();

		/// <summary>
		/// セット部品グループコード
		/// </summary>
		public FieldDef SetGrp = new FieldDef();

		/// <summary>
		/// グループ率
		/// </summary>
		public FieldDef SetGrpRatio = new FieldDef();

		/// <summary>
		/// 賞味期限区分
		/// </summary>
		public FieldDef KigenKubu = new FieldDef();

		/// <summary>
		/// 賞味期限
		/// </summary>
		public FieldDef Kigen = new FieldDef();

		/// <summary>
		/// 目標活動比
		/// </summary>
		public FieldDef ActLimit = new FieldDef();

		/// <summary>
		/// 目標引当日数
		/// </summary>
		public FieldDef HikiLimit = new FieldDef();

		/// <summary>
		/// 備考
		/// </summary>
		public FieldDef Note = new FieldDef();

		/// <summary>
		/// 備考(システム管理用）
		/// </summary>
		public FieldDef SysNote = new FieldDef();

		/// <summary>
		/// 版
		/// </summary>
		public FieldDef Rev = new FieldDef();

		/// <summary>
		/// 変更グループ
		/// </summary>
		public FieldDef ChgGrp = new FieldDef();

		/// <summary>
		/// 親工事コード
		/// </summary>
		public FieldDef OyaCode = new FieldDef();

		/// <summary>
		/// 工事枝番
		/// </summary>
		public FieldDef KEda = new FieldDef();

		/// <summary>
		/// オプション
		/// </summary>
		public FieldDef Opt = new FieldDef();

		/// <summary>
		/// 仕様書コード
		/// </summary>
		public FieldDef Siyou = new FieldDef();

		/// <summary>
		/// 表示用仕様書コード
		/// </summary>
		public FieldDef SiyouW = new FieldDef();

		/// <summary>
		/// 印刷用仕様書コード
		/// </summary>
		public FieldDef SiyouF = new FieldDef();

		/// <summary>
		/// 歩留率
		/// </summary>
		public FieldDef PrtsFuryou = new FieldDef();

		/// <summary>
		/// 開始日
		/// </summary>
		public FieldDef SDate = new FieldDef();

		/// <summary>
		/// 終了日
		/// </summary>
		public FieldDef EDate = new FieldDef();

		/// <summary>
		/// 番号管理
		/// </summary>
		public FieldDef PrtsNoKanri = new FieldDef();

		/// <summary>
		/// 得意先名称
		/// </summary>
		public FieldDef BName = new FieldDef();

		/// <summary>
		/// 名称（打出し用）
		/// </summary>
		public FieldDef DesName = new FieldDef();

		/// <summary>
		/// 元請名称（打出し用）
		/// </summary>
		public FieldDef DesNameGenp = new FieldDef();

		/// <summary>
		/// 仕入先名称
		/// </summary>
		public FieldDef VendorName = new FieldDef();

		/// <summary>
		/// 仕入先名称（打出し用)
		/// </summary>
		public FieldDef VendorDesName = new FieldDef();

		/// <summary>
		/// 保管場所名称
		/// </summary>
		public FieldDef HokanName = new FieldDef();

		/// <summary>
		/// 保管場所名称（打出し用）
		/// </summary>
		public FieldDef HokanDesName = new FieldDef();

		/// <summary>
		/// 計上上位区分
		/// </summary>
		public FieldDef Gku = new FieldDef();

		/// <summary>
		/// 標準計算日数
		/// </summary>
		public FieldDef CaleN = new FieldDef();

		/// <summary>
		/// 外注割当計算日数
		/// </summary>
		public FieldDef CalePowerN = new FieldDef();

		/// <summary>
		/// 表示順
		/// </summary>
		public FieldDef SortOrder = new FieldDef();

		/// <summary>
		/// 分類
		/// </summary>
		public FieldDef BunrS = new FieldDef();

		/// <summary>
		/// 外注値
		/// </summary>
		public FieldDef Power = new FieldDef();

		/// <summary>
		/// 単位外注費
		/// </summary>
		public FieldDef Rate = new FieldDef();

		/// <summary>
		/// 外注割当数量端数処理コード
		/// </summary>
		public FieldDef DoFlat = new FieldDef();

		/// <summary>
		/// 伝票登録パターン
		/// </summary>
		public FieldDef DenpPattern = new FieldDef();

		/// <summary>
		/// 検索区分
		/// </summary>
		public FieldDef TankSearchKu = new FieldDef();

		/// <summary>
		/// 締梅
		/// </summary>
		public FieldDef Sime = new FieldDef();

		/// <summary>
		/// 外貨コード
		/// </summary>
		public FieldDef Curre = new FieldDef();

		/// <summary>
		/// 支払コード
		/// </summary>
		public FieldDef PayeeCode = new FieldDef();

		#endregion


		#region Teigi Listで定義されていた項目

		/// <summary>
		/// ツリーID
		/// </summary>
		public FieldDef TID = new FieldDef();

		/// <summary>
		/// 品目コード
		/// </summary>
		public FieldDef VCode = new FieldDef();
		/// <summary>
		/// 品目梱包名称
		/// </summary>
		public FieldDef MakerName = new FieldDef();

		/// <summary>
		/// 有効開始日
		/// </summary>
		public FieldDef TDate = new FieldDef();
		/// <summary>
		/// 有効終了日
		/// </summary>
		public FieldDef TankEDate = new FieldDef();
		/// <summary>
		/// 容量
		/// </summary>
		public FieldDef TVol = new FieldDef();
		/// <summary>
		/// 標準単価
		/// </summary>
		public FieldDef SPrice = new FieldDef();
		/// <summary>
		/// 不変単価
		/// </summary>
		public FieldDef Price = new FieldDef();
		/// <summary>
		/// 消費税率
		/// </summary>
		public FieldDef TaxRate = new FieldDef();
		/// <summary>
		/// 課税区分
		/// </summary>
		public FieldDef TaxKubu = new FieldDef();

		/// <summary>
		/// 保管場所
		/// </summary>
		public FieldDef TankHokan = new FieldDef();

		/// <summary>
		/// 出図日
		/// </summary>
		public FieldDef DTime = new FieldDef();

		/// <summary>
		/// 指示予定日
		/// </summary>
		public FieldDef STime = new FieldDef();

		/// <summary>
		/// カスタム項目
		/// </summary>
		public List<FieldDef> Syousai = new List<FieldDef>();

		#endregion

		#region リフレクションで定義されていた項目

		/// <summary>
		/// リフレクション
		/// </summary>
		public FieldDef CID = new FieldDef();

		/// <summary>
		/// 再機会化レベル
		/// </summary>
		public FieldDef SaikiLvl = new FieldDef();


		#endregion


		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="dbLib">DBライブラリ</param>
		public ProductStructureTable(SqlBuilder dbLib) : base(dbLib)
		{
			// XTOGO is the physical table name the base class works with. The caption is fetched
			// through MessageTranslator once, here at construction, and stored in TableCaption;
			// later changes to the message text do not reach an existing object.
			TableName = "XTOGO";
			TableCaption = MessageTranslator.TransMsg(44044);
			// Type and kind are fixed before setFieldAll or Init can run, so the base sees a Table
			// of kind Master whenever it configures fields or indexes.
			TableType = TTableType.Table;
			TableKind = TTableKind.Master;
		}

		/// <summary>フィールドプロパティをセットします</summary>
		public override void setFieldAll()
		{
			// The base definitions run before any field of this table is configured. The rest of
			// the method touches only fields declared in this class and the Lvl and Syousai lists.
			base.setFieldAll();

			#region フィールドの定義

			// CID has TFieldKind.ID and type AutoIncLong. TRequired is NullOK while TNotNull is
			// NullNG. Init makes it the only field of PrimaryIndex, and its hint, message 20551,
			// is shared with TID.
			CID.SetField("CID", TFieldKind.ID, TFieldType.AutoIncLong, 0, 0, false,
						0, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpId, 0, null,
						ImeMode.Off, "", "", "", MessageTranslator.TransMsg(20551));

			// Tree is a nullable string of up to 255 characters. It has no kind, no default and no
			// check expression.
			Tree.SetField(MessageTranslator.TransMsg(29023), TFieldKind.UnKind, TFieldType.String, 255,
						0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off);

			// SaikiLvl is set up the same way as Tree, but allows up to 1000 characters.
			SaikiLvl.SetField(MessageTranslator.TransMsg(44450), TFieldKind.UnKind, TFieldType.String, 1000,
						0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off);

			// TStatus is an int that both flags mark NullNG, with a default of 1. Its five choices
			// are numbered 0 through 4 without gaps. No check expression is passed, so the choice
			// list is the only value restriction stated here.
			TStatus.SetField(MessageTranslator.TransMsg(9341), TFieldKind.UnKind, TFieldType.Int,
						0, 0, false, 1, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0,
						new List<ChoiceItem>() {
							new ChoiceItem(0, MessageTranslator.TransMsg(44451), ""),
							new ChoiceItem(1, MessageTranslator.TransMsg(3771), ""),
							new ChoiceItem(2, MessageTranslator.TransMsg(35203), ""),
							new ChoiceItem(3, MessageTranslator.TransMsg(44452), ""),
							new ChoiceItem(4, MessageTranslator.TransMsg(44453), "")}, ImeMode.Off);

			// Flag is a nullable string of at most 8 characters with no choices and no check.
			Flag.SetField(MessageTranslator.TransMsg(43347), TFieldKind.UnKind, TFieldType.String,
						8, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off);

			// EndItem is the required code key: StrItem kind, IdSource.CodeLen length, NullNG on
			// both flags and tpChkCodeKeyField. Init puts it alone in the non-primary Index1.
			EndItem.SetField(MessageTranslator.TransMsg(44454), TFieldKind.StrItem, TFieldType.String,
						IdSource.CodeLen, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpChkCodeKeyField, 0, null, ImeMode.Off);

			//
			// 階層番号はここで名前をつけてください。
			//
			for (int i = 1; i <= AppGlobals.KaisouSuu; i++)
			{
				// The loop runs for i = 1 through AppGlobals.KaisouSuu. If that value is zero or
				// negative, the body never runs and Lvl stays empty. Each level gets a fresh
				// nullable 10-character string whose caption is message 33279 followed by the
				// level number.
				FieldDef item = new FieldDef();
				item.SetField(MessageTranslator.TransMsg(33279) + i.ToString(), TFieldKind.UnKind, TFieldType.String,
							10, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off);

				//:WINDOWS系で作成したデータとの互換性で下記処理になっています。
				if (i < 10)
				{
					// Single-digit levels are padded to two digits: i = 3 gives LVL03 and i = 9
					// gives LVL09.
					item.Name = "LVL0" + (i).ToString();
				}
				else
				{
					// From 10 up the number is used unpadded, so 12 gives LVL12 and a level of 100
					// or more gives three digits, such as LVL100.
					item.Name = "LVL" + (i).ToString();
				}

				// Levels are appended in order, so Lvl[0] is LVL01 and Lvl[i - 1] is level i. This
				// method adds to Lvl without clearing it first.
				Lvl.Add(item);
			}

			//
			// 工程番号はここで名前をつけて下さい。
			//
			for (int i = 1; i <= AppGlobals.KouteiSuu; i++)
			{
				// This prefix is shared by all twenty columns of process i. It is message 7668,
				// the process number and an underscore, so process 2's captions all start with
				// that text followed by "2_". Each column then appends its own label.
				string strKoutTitle = MessageTranslator.TransMsg(7668) + i.ToString() + "_";
				FieldDef item = new FieldDef();
				// KOUTKBAN is a nullable int defaulting to 0 with no choices. The per-process
				// columns use ImeMode.NoControl throughout.
				item.SetField(strKoutTitle + MessageTranslator.TransMsg(31799), TFieldKind.UnKind, TFieldType.Int,
							0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null);
				// Name is assigned after SetField, so it replaces any name that call set. Process
				// numbers here are not padded, so names read KOUTKBAN1 through KOUTKBAN10, unlike
				// the two-digit LVL names.
				item.Name = "KOUTKBAN" + (i).ToString();
				// Syousai receives twenty entries per process in the fixed order of this loop
				// body. The entries for process i start at index (i - 1) * 20, so with KouteiSuu =
				// 3 the list gains 60 entries and KOUTKBAN2 sits at index 20.
				Syousai.Add(item);

				// The local item is reused for each new FieldDef. The previous object is already
				// held by Syousai, so reassigning the variable leaves that entry untouched.
				item = new FieldDef();
				// The string columns in this loop pass an empty string as their default. Most
				// table-level string fields pass null instead.
				item.SetField(strKoutTitle + MessageTranslator.TransMsg(3065), TFieldKind.UnKind, TFieldType.String,
							IdSource.CodeLen, 0, false, "", TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null);
				item.Name = "KOUTWCODE" + (i).ToString();
				Syousai.Add(item);

				item = new FieldDef();
				// The name column takes its length from IdSource.NameLen, the same length source
				// as the table-level Name field.
				item.SetField(strKoutTitle + MessageTranslator.TransMsg(31970), TFieldKind.UnKind, TFieldType.String,
							IdSource.NameLen, 0, false, "", TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null);
				item.Name = "KOUTWNAME" + (i).ToString();
				Syousai.Add(item);

				item = new FieldDef();
				// KOUTVENDOR's length comes from IdSource.BumoLen, the same length PayeeCode uses.
				item.SetField(strKoutTitle + MessageTranslator.TransMsg(13968), TFieldKind.UnKind, TFieldType.String,
							IdSource.BumoLen, 0, false, "", TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null);
				item.Name = "KOUTVENDOR" + (i).ToString();
				Syousai.Add(item);

				item = new FieldDef();
				// KOUTLEAD uses message 11116 as its label, the caption of the table-level Lead.
				// It is a decimal of IdSource.NumKeta digits with no fractional places.
				item.SetField(strKoutTitle + MessageTranslator.TransMsg(11116), TFieldKind.UnKind, TFieldType.Decimal,
							IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null);
				item.Name = "KOUTLEAD" + (i).ToString();
				Syousai.Add(item);

				item = new FieldDef();
				// KOUTKOUKI shares message 11117 with the table-level Kouki. Unlike Kouki, it
				// carries no >=0 check.
				item.SetField(strKoutTitle + MessageTranslator.TransMsg(11117), TFieldKind.UnKind, TFieldType.Decimal,
							IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null);
				item.Name = "KOUTKOUKI" + (i).ToString();
				Syousai.Add(item);

				item = new FieldDef();
				// KOUTTANIKOUKI shares message 11129 with TaniKouki, again without that field's
				// >=0 check.
				item.SetField(strKoutTitle + MessageTranslator.TransMsg(11129), TFieldKind.UnKind, TFieldType.Decimal,
							IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null);
				item.Name = "KOUTTANIKOUKI" + (i).ToString();
				Syousai.Add(item);

				item = new FieldDef();
				// The failure-rate column keeps IdSource.PeriodFuryou decimal places. The other
				// process decimals here use 0, or their own Period constant for volume, price, tax
				// rate and time.
				item.SetField(strKoutTitle + MessageTranslator.TransMsg(3102), TFieldKind.UnKind, TFieldType.Decimal,
							IdSource.NumKeta, IdSource.PeriodFuryou, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null);
				// KOUTFURYOU shares message 3102 with the table-level Furyou. Unlike Furyou, it
				// carries no check limiting it to at least 0 and below 100.
				item.Name = "KOUTFURYOU" + (i).ToString();
				Syousai.Add(item);

				item = new FieldDef();
				// The caption appends the literal TID rather than a translated label, so process 1
				// reads as the prefix followed by "1_TID". This column is a decimal, while the
				// table-level TID is an Int of ID kind.
				item.SetField(strKoutTitle + "TID", TFieldKind.UnKind, TFieldType.Decimal,
							IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null);
				item.Name = "KOUTTID" + (i).ToString();
				Syousai.Add(item);

				item = new FieldDef();
				// KOUTVCODE reuses message 8760, the caption of the table-level VCode, with the
				// same IdSource.CodeLen length.
				item.SetField(strKoutTitle + MessageTranslator.TransMsg(8760), TFieldKind.UnKind, TFieldType.String,
							IdSource.CodeLen, 0, false, "", TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null);
				item.Name = "KOUTVCODE" + (i).ToString();
				Syousai.Add(item);

				item = new FieldDef();
				// Start dates are 9-character strings marked tpSDate. They reuse message 3173, the
				// caption of TDate.
				item.SetField(strKoutTitle + MessageTranslator.TransMsg(3173), TFieldKind.UnKind, TFieldType.String,
							9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpSDate, 0, null, ImeMode.NoControl, "", null, null);
				item.Name = "KOUTTDATE" + (i).ToString();
				Syousai.Add(item);

				item = new FieldDef();
				// End dates mirror the start dates, marked tpEDate and reusing message 17000 from
				// TankEDate.
				item.SetField(strKoutTitle + MessageTranslator.TransMsg(17000), TFieldKind.UnKind, TFieldType.String,
							9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpEDate, 0, null, ImeMode.NoControl, "", null, null);
				item.Name = "KOUTEDATE" + (i).ToString();
				Syousai.Add(item);

				item = new FieldDef();
				// The volume column uses IdSource.PeriodVol for its fractional places. TVol
				// instead takes its shape from the FloatVol template.
				item.SetField(strKoutTitle + MessageTranslator.TransMsg(3174), TFieldKind.UnKind, TFieldType.Decimal,
							IdSource.NumKeta, IdSource.PeriodVol, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null);
				item.Name = "KOUTTVOL" + (i).ToString();
				Syousai.Add(item);

				item = new FieldDef();
				// The two price columns both use IdSource.PeriodTanka. This one reuses SPrice's
				// caption, message 3091.
				item.SetField(strKoutTitle + MessageTranslator.TransMsg(3091) , TFieldKind.UnKind, TFieldType.Decimal,
							IdSource.NumKeta, IdSource.PeriodTanka, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null);
				item.Name = "KOUTSPRICE" + (i).ToString();
				Syousai.Add(item);

				item = new FieldDef();
				// KOUTPRICE reuses message 3176 from Price. Unlike Price and SPrice, both
				// per-process price columns accept null.
				item.SetField(strKoutTitle + MessageTranslator.TransMsg(3176), TFieldKind.UnKind, TFieldType.Decimal,
							IdSource.NumKeta, IdSource.PeriodTanka, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null);
				item.Name = "KOUTPRICE" + (i).ToString();
				Syousai.Add(item);

				item = new FieldDef();
				// The tax-rate column uses IdSource.PeriodTaxRate places and message 24113 like
				// TaxRate, but carries no >=0 check.
				item.SetField(strKoutTitle + MessageTranslator.TransMsg(24113), TFieldKind.UnKind, TFieldType.Decimal,
							IdSource.NumKeta, IdSource.PeriodTaxRate, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null);
				item.Name = "KOUTTAXRATE" + (i).ToString();
				Syousai.Add(item);

				item = new FieldDef();
				// KOUTTAXKUBU defaults to 1 like TaxKubu, but is set up with no choice list and no
				// check expression.
				item.SetField(strKoutTitle + MessageTranslator.TransMsg(24114), TFieldKind.UnKind, TFieldType.Int,
							0, 0, false, 1, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null);
				item.Name = "KOUTTAXKUBU" + (i).ToString();
				Syousai.Add(item);

				item = new FieldDef();
				// Both time columns use IdSource.PeriodTime for their fractional places. Their
				// labels, messages 3184 and 3185, are the captions of DTime and STime.
				item.SetField(strKoutTitle + MessageTranslator.TransMsg(3184), TFieldKind.UnKind, TFieldType.Decimal,
							IdSource.NumKeta, IdSource.PeriodTime, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null);
				item.Name = "KOUTDTIME" + (i).ToString();
				Syousai.Add(item);

				item = new FieldDef();
				item.SetField(strKoutTitle + MessageTranslator.TransMsg(3185), TFieldKind.UnKind, TFieldType.Decimal,
							IdSource.NumKeta,IdSource.PeriodTime, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null);
				item.Name = "KOUTSTIME" + (i).ToString();
				Syousai.Add(item);

				item = new FieldDef();
				// KOUTHIMOKU is a nullable int defaulting to 0. It carries hint message 16450, the
				// same caption and hint as the table-level Himoku.
				item.SetField(strKoutTitle + MessageTranslator.TransMsg(2248), TFieldKind.UnKind, TFieldType.Int,
							0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(16450));
				item.Name = "KOUTHIMOKU" + (i).ToString();
				// This is the twentieth and last column per process. Adding, removing or
				// reordering a column in this loop shifts the index of every later Syousai entry,
				// so any code that reads the list by position must change with it.
				Syousai.Add(item);
			}

			// DTime and STime copy the FloatTime template, passing TFieldType.Unknown and zero
			// sizes as most SetFieldFromField calls here do. Their hints are messages 998 and
			// 3236.
			DTime.SetFieldFromField(Teigi.FieldMaster.FloatTime, MessageTranslator.TransMsg(3184), TFieldKind.UnKind, TFieldType.Unknown,
						0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(998));

			STime.SetFieldFromField(Teigi.FieldMaster.FloatTime, MessageTranslator.TransMsg(3185), TFieldKind.UnKind, TFieldType.Unknown,
						0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(3236));

			// TID is an Int of ID kind that both flags mark NullNG. It is set up separately from
			// CID and is not part of any index defined in Init.
			TID.SetField("TID", TFieldKind.ID, TFieldType.Int,
						0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null,
						ImeMode.Off, "", "", "", MessageTranslator.TransMsg(20551));

			// VCode is a nullable code string of IdSource.CodeLen length, with IME off and hint
			// message 3172.
			VCode.SetField(MessageTranslator.TransMsg(8760), TFieldKind.StrItem, TFieldType.String,
						IdSource.CodeLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null,
						ImeMode.Off, "", "", "", MessageTranslator.TransMsg(3172));

			// MakerName has the same shape as BName, VendorName and HokanName: StrName kind,
			// IdSource.CompLen length and IME on.
			MakerName.SetField(MessageTranslator.TransMsg(18720), TFieldKind.StrName, TFieldType.String,
						IdSource.CompLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On);

			// TDate copies the same FieldMaster.SDate template and hint 939 as SDate further down,
			// but its caption comes from message 3173 instead of 3178.
			TDate.SetFieldFromField(Teigi.FieldMaster.SDate, MessageTranslator.TransMsg(3173), TFieldKind.UnKind, TFieldType.Unknown,
						0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpSDate, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(939));

			// TankEDate copies FieldMaster.EDate and hint 942, the same as EDate, under message
			// 17000.
			TankEDate.SetFieldFromField(Teigi.FieldMaster.EDate, MessageTranslator.TransMsg(17000), TFieldKind.UnKind, TFieldType.Unknown,
						0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpEDate, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(942));

			// TVol's TRequired flag is NullOK while its TNotNull flag is NullNG, so the two flags
			// differ for this field.
			TVol.SetFieldFromField(Teigi.FieldMaster.FloatVol, MessageTranslator.TransMsg(3174), TFieldKind.UnKind, TFieldType.Unknown,
						0, 0, false, 0, TRequired.NullOK, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(1001));

			// SPrice marks both flags NullNG and uses tpTTank. Its caption, message 3091, is
			// reused by SSumPrice.
			SPrice.SetFieldFromField(Teigi.FieldMaster.FloatTank, MessageTranslator.TransMsg(3091), TFieldKind.UnKind, TFieldType.Unknown,
						0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpTTank, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(16451));

			// Price is templated on Teigi.Tank.SPrice rather than a FieldMaster entry. It marks
			// both flags NullNG and uses tpNTank.
			Price.SetFieldFromField(Teigi.Tank.SPrice, MessageTranslator.TransMsg(3176), TFieldKind.UnKind, TFieldType.Unknown,
						0, 0, false, 0, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNTank, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(1005));

			// The check text is built from TaxRate.Name as it stands when the arguments are
			// evaluated, which is before this call runs. The same holds for every check below that
			// concatenates a field's own Name.
			TaxRate.SetFieldFromField(Teigi.FieldMaster.FloatTaxRate, MessageTranslator.TransMsg(24113), TFieldKind.UnKind, TFieldType.Unknown,
						0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, TaxRate.Name + ">=0", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl);

			// TaxKubu defaults to 1. Its check admits exactly 0 and 1, and both values have choice
			// entries.
			TaxKubu.SetFieldFromField(Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(24114), TFieldKind.UnKind, TFieldType.Unknown,
						0, 0, false, 1, TRequired.NullOK, TNotNull.NullOK, TaxKubu.Name + " in (0,1)", "", TFieldTp.tpNon, 0,
						new List<ChoiceItem>() { new ChoiceItem(0, MessageTranslator.TransMsg(31951), ""), new ChoiceItem(1, MessageTranslator.TransMsg(31952), "") }, ImeMode.NoControl);

			// TankHokan is the only field here templated on Teigi.StockFieldDefinitions. It
			// defaults to an empty string.
			TankHokan.SetFieldFromField(Teigi.StockFieldDefinitions.Hokan, MessageTranslator.TransMsg(3216), TFieldKind.UnKind, TFieldType.Unknown,
						0, 0, false, "", TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(13766));

			#endregion


			#region ユーザローカルフィールドセット

			// Code is configured exactly like EndItem except for its caption: a required StrItem
			// key of IdSource.CodeLen with tpChkCodeKeyField.
			Code.SetField(
				MessageTranslator.TransMsg(1739), TFieldKind.StrItem, TFieldType.String, IdSource.CodeLen, 0, false,
				null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpChkCodeKeyField, 0, null,
				ImeMode.Off);

			// Name is nullable and allows IdSource.NameLen characters. It turns the IME on, while
			// the code fields keep it off.
			Name.SetField(
				MessageTranslator.TransMsg(1740), TFieldKind.StrName, TFieldType.String, IdSource.NameLen, 0, false,
				null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null,
				ImeMode.On);

			// MainBumo shares hint message 904 with Bumo.
			MainBumo.SetFieldFromField(
				Teigi.FieldMaster.Bumo, MessageTranslator.TransMsg(44142), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, IdSource.DefaultBumo, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(904));

			// DoFukusuu defaults to 0. Its check and its six choices both cover 0 through 5 with
			// no gaps.
			DoFukusuu.SetFieldFromField(
				Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(13377), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, DoFukusuu.Name + " in (0,1,2,3,4,5)", "", TFieldTp.tpNon, 0,
				new List<ChoiceItem>() {
						new ChoiceItem(0, MessageTranslator.TransMsg(31808), ""),
						new ChoiceItem(1, MessageTranslator.TransMsg(31809), ""),
						new ChoiceItem(2, MessageTranslator.TransMsg(31810), ""),
						new ChoiceItem(3, MessageTranslator.TransMsg(31811), ""),
						new ChoiceItem(4, MessageTranslator.TransMsg(31812), ""),
						new ChoiceItem(5, MessageTranslator.TransMsg(3073), "")
				}, ImeMode.NoControl);

			// DoSeiban admits 0, 1, 2 and 4, so 3 fails the check. Each choice carries a second
			// text besides its label.
			DoSeiban.SetFieldFromField(
				Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(15695), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, DoSeiban.Name + " in (0,1,2,4)", "", TFieldTp.tpNon, 0,
				new List<ChoiceItem>() {
						new ChoiceItem(0, MessageTranslator.TransMsg(4938), MessageTranslator.TransMsg(31813)),
						new ChoiceItem(1, MessageTranslator.TransMsg(31814), MessageTranslator.TransMsg(31815)),
						new ChoiceItem(2, MessageTranslator.TransMsg(31816), MessageTranslator.TransMsg(31817)),
						new ChoiceItem(4, MessageTranslator.TransMsg(31820), MessageTranslator.TransMsg(31821))
				}, ImeMode.NoControl);

			// SeibHku admits 0 and 1 and defaults to 0.
			SeibHku.SetFieldFromField(
				Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(15159), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, SeibHku.Name + " in (0,1)", "", TFieldTp.tpNon, 0,
				new List<ChoiceItem>() {
						new ChoiceItem(0, " ", MessageTranslator.TransMsg(31822)),
						new ChoiceItem(1, "", MessageTranslator.TransMsg(31823))
				}, ImeMode.NoControl);

			// DoRirekiOya admits 0, 1 and 2 and defaults to 0. Each value has a label and a second
			// text.
			DoRirekiOya.SetFieldFromField(
				Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(34623), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, DoRirekiOya.Name + " in (0,1,2)", "", TFieldTp.tpNon, 0,
				new List<ChoiceItem>() {
						new ChoiceItem(0, MessageTranslator.TransMsg(31828), MessageTranslator.TransMsg(31829)),
						new ChoiceItem(1, MessageTranslator.TransMsg(31830), MessageTranslator.TransMsg(31831)),
						new ChoiceItem(2, MessageTranslator.TransMsg(31832), MessageTranslator.TransMsg(31833))
				}, ImeMode.NoControl);
			// Choice 0 uses message 4938 as its label. Many lists below use the same message for
			// 0, including DoSeiban, LotH, MaxLotH, LotHT and the Kanzan fields.
			DoRirekiKo.SetFieldFromField(
				Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(34624), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, DoRirekiKo.Name + " in (0,1,2)", "", TFieldTp.tpNon, 0,
				new List<ChoiceItem>() {
						new ChoiceItem(0, MessageTranslator.TransMsg(4938), MessageTranslator.TransMsg(31834)),
						new ChoiceItem(1, MessageTranslator.TransMsg(4937), MessageTranslator.TransMsg(31835))
				}, ImeMode.NoControl);

			// DoLot admits 0 and 1 and defaults to 0.
			DoLot.SetFieldFromField(
				Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(3116), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, DoLot.Name + " in (0,1)", "", TFieldTp.tpNon, 0,
				new List<ChoiceItem>() {
						new ChoiceItem(0, MessageTranslator.TransMsg(18949), MessageTranslator.TransMsg(31836)),
						new ChoiceItem(1, MessageTranslator.TransMsg(6278), MessageTranslator.TransMsg(31837))
				}, ImeMode.NoControl);

			// ProjOnly lists four choices, 0 through 3, but passes no check expression. Choice 1's
			// second text is message 18534, which is also the field's caption.
			ProjOnly.SetFieldFromField(
				Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(18534), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0,
				new List<ChoiceItem>() {
						new ChoiceItem(0, MessageTranslator.TransMsg(31838), MessageTranslator.TransMsg(31838)),
						new ChoiceItem(1, MessageTranslator.TransMsg(31839), MessageTranslator.TransMsg(18534)),
						new ChoiceItem(2, MessageTranslator.TransMsg(31840), MessageTranslator.TransMsg(31840)),
						new ChoiceItem(3, MessageTranslator.TransMsg(31841), MessageTranslator.TransMsg(31842))
				}, ImeMode.NoControl);

			// Tani1 is a 4-character StrTani string with hint 926. Tani2 repeats this shape with
			// its own caption and hint.
			Tani1.SetField(
				MessageTranslator.TransMsg(3128), TFieldKind.StrTani, TFieldType.String,
				4, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null,
				ImeMode.Off, "", "", "", MessageTranslator.TransMsg(926));

			// PlantID copies the StrBunr template with an empty-string default and no hint.
			PlantID.SetFieldFromField(
				Teigi.FieldMaster.StrBunr, MessageTranslator.TransMsg(38879), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, "", TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl);

			// Bunr passes TRequired.Misettei and TNotNull.Misettei rather than NullOK or NullNG.
			// Note, SysNote and BunrS do the same.
			Bunr.SetFieldFromField(
				Teigi.FieldMaster.StrBunr, MessageTranslator.TransMsg(3050), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "");

			// The department is required and defaults to IdSource.DefaultBumo. MainBumo, Vendor
			// and Hokan follow the same rule.
			Bumo.SetFieldFromField(
				Teigi.FieldMaster.Bumo, MessageTranslator.TransMsg(1916), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, IdSource.DefaultBumo, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(904));

			// Vendor's hint is message 905, while Bumo and MainBumo share 904.
			Vendor.SetFieldFromField(
				Teigi.FieldMaster.Bumo, MessageTranslator.TransMsg(1741), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, IdSource.DefaultBumo, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(905));

			// FixLevel copies the IntParam template, defaults to 0 and must be >=0.
			FixLevel.SetFieldFromField(
				Teigi.FieldMaster.IntParam, MessageTranslator.TransMsg(3051), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, FixLevel.Name + ">=0", null, TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(3052));

			// DKaku and Kaku both copy the FloatLead template and default to 1. They differ only
			// in caption and hint.
			DKaku.SetFieldFromField(
				Teigi.FieldMaster.FloatLead, MessageTranslator.TransMsg(13373), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, 1, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(894));

			Kaku.SetFieldFromField(
				Teigi.FieldMaster.FloatLead, MessageTranslator.TransMsg(31843), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, 1, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(13750));

			// KoteiM defaults to 1 and admits 0 through 3, each with a choice entry.
			KoteiM.SetFieldFromField(
				Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(36179), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, 1, TRequired.NullOK, TNotNull.NullOK, KoteiM.Name +" in (0,1,2,3)", "", TFieldTp.tpNon, 0,
				new List<ChoiceItem>() {
						new ChoiceItem(0, MessageTranslator.TransMsg(37810), ""),
						new ChoiceItem(1, MessageTranslator.TransMsg(37938), ""),
						new ChoiceItem(2, MessageTranslator.TransMsg(37812), ""),
						new ChoiceItem(3, MessageTranslator.TransMsg(37813), "")
				}, ImeMode.NoControl);

			// StZaik copies FloatIVol, defaults to 0 and must be >=0.
			StZaik.SetFieldFromField(
				Teigi.FieldMaster.FloatIVol, MessageTranslator.TransMsg(3054), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, StZaik.Name + ">=0", null, TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(892));

			// Lead defaults to 1 while Kouki, Lead2, TaniKouki and Kouki2 default to 0. All five
			// must be >=0.
			Lead.SetFieldFromField(
				Teigi.FieldMaster.FloatLead, MessageTranslator.TransMsg(11116), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, 1, TRequired.NullOK, TNotNull.NullOK, Lead.Name + ">=0", null, TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(23648));

			Kouki.SetFieldFromField(
				Teigi.FieldMaster.FloatLead, MessageTranslator.TransMsg(11117), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, Kouki.Name + ">=0", null, TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(11216));

			// Hojyuu and Kuriage set ImeMode.Off, where most other templated fields pass
			// NoControl. Hojyuu also adds hint message 33128.
			Hojyuu.SetFieldFromField(
				Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(3063), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, 1, TRequired.NullOK, TNotNull.NullOK, Hojyuu.Name + " in (0,1)", null, TFieldTp.tpNon, 0,
				new List<ChoiceItem>() { new ChoiceItem(0, MessageTranslator.TransMsg(31844), MessageTranslator.TransMsg(33126)), new ChoiceItem(1, MessageTranslator.TransMsg(31846), MessageTranslator.TransMsg(33127)) }, ImeMode.Off, "", null, null, MessageTranslator.TransMsg(33128));

			// Kuriage admits 0 and 1 and defaults to 1, with no hint.
			Kuriage.SetFieldFromField(
				Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(3064), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, 1, TRequired.NullOK, TNotNull.NullOK, Kuriage.Name + " in (0,1)", null, TFieldTp.tpNon, 0,
				new List<ChoiceItem>() { new ChoiceItem(0, MessageTranslator.TransMsg(31849), MessageTranslator.TransMsg(33129)), new ChoiceItem(1, MessageTranslator.TransMsg(31851), MessageTranslator.TransMsg(33130)) }, ImeMode.Off);

			// JCode copies Teigi.Kout.JCode and uses tpChkCode, without the key-field variant used
			// by Code and EndItem. It defaults to an empty string.
			JCode.SetFieldFromField(
				Teigi.Kout.JCode, MessageTranslator.TransMsg(20069), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, "", TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpChkCode, 0, null, ImeMode.NoControl);

			// KoutHiki defaults to 1, admits 0 and 1, and carries hint 31858.
			KoutHiki.SetFieldFromField(
				Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(31853), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, 1, TRequired.NullOK, TNotNull.NullOK, KoutHiki.Name + " in (0,1)", null, TFieldTp.tpNon, 0,
				new List<ChoiceItem>() { new ChoiceItem(0, MessageTranslator.TransMsg(31854), MessageTranslator.TransMsg(31855)), new ChoiceItem(1, MessageTranslator.TransMsg(31856), MessageTranslator.TransMsg(31857)) }, ImeMode.Off, "", null, null, MessageTranslator.TransMsg(31858));

			// Hokan's hint, message 3216, is the caption used by TankHokan.
			Hokan.SetFieldFromField(
				Teigi.FieldMaster.Bumo, MessageTranslator.TransMsg(3068), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, IdSource.DefaultBumo, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(3216));

			// The default comes from AppGlobals.NotNextBumo, not IdSource.DefaultBumo, and the
			// field may be null.
			NextBumo.SetFieldFromField(
				Teigi.FieldMaster.Bumo, MessageTranslator.TransMsg(13374), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, AppGlobals.NotNextBumo, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(13374));

			// LotH admits 0 to 3 and 11 to 13 and defaults to 1. LotHT uses the same value set but
			// defaults to 0.
			LotH.SetFieldFromField(
				Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(3074), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, 1, TRequired.NullOK, TNotNull.NullOK, LotH.Name + " in (0,1,2,3,11,12,13)", "", TFieldTp.tpNon, 0, new List<ChoiceItem>()
				{
					new ChoiceItem(0, MessageTranslator.TransMsg(4938), ""),
					new ChoiceItem(1, MessageTranslator.TransMsg(4066), ""),
					new ChoiceItem(2, MessageTranslator.TransMsg(31859), ""),
					new ChoiceItem(3, MessageTranslator.TransMsg(31860), ""),
					new ChoiceItem(11, MessageTranslator.TransMsg(33131), ""),
					new ChoiceItem(12, MessageTranslator.TransMsg(33132), ""),
					new ChoiceItem(13, MessageTranslator.TransMsg(33133), "")
				}, ImeMode.NoControl);

			// LotS must be strictly greater than 0 and defaults to 1, so an entry of 0 fails.
			// LotS2 and MaxLotS accept 0.
			LotS.SetFieldFromField(
				Teigi.FieldMaster.FloatIVol, MessageTranslator.TransMsg(3075), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, 1, TRequired.NullOK, TNotNull.NullOK, LotS.Name + ">0", null, TFieldTp.tpNon, 0, null,
				ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(909));

			// LotS2 defaults to null and must be >=0.
			LotS2.SetFieldFromField(
				Teigi.FieldMaster.FloatIVol, MessageTranslator.TransMsg(3076), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, LotS2.Name + ">=0", null, TFieldTp.tpNon, 0, null,
				ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(907));

			// Himoku copies IntParam and defaults to 0. KOUTHIMOKU in the process loop shares its
			// caption 2248 and hint 16450.
			Himoku.SetFieldFromField(
				Teigi.FieldMaster.IntParam, MessageTranslator.TransMsg(2248), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(16450));

			// The check is half-open: 0 and 99.5 pass, 100 fails. PrtsFuryou uses the same bounds
			// and hint 925.
			Furyou.SetFieldFromField(
				Teigi.FieldMaster.FloatRitu, MessageTranslator.TransMsg(3102), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, Furyou.Name + ">=0 and " + Furyou.Name + "<100", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(925));

			// Lead2 and Kouki2 share hint message 896 under different captions.
			Lead2.SetFieldFromField(
				Teigi.FieldMaster.FloatLead, MessageTranslator.TransMsg(11112), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, Lead2.Name + ">=0", null, TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(896));

			// TaniKouki's caption, message 11129, is also the label of KOUTTANIKOUKI.
			TaniKouki.SetFieldFromField(
				Teigi.FieldMaster.FloatLead, MessageTranslator.TransMsg(11129), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, TaniKouki.Name + ">=0", null, TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(897));

			Kouki2.SetFieldFromField(
				Teigi.FieldMaster.FloatLead, MessageTranslator.TransMsg(11114), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, Kouki2.Name + ">=0", null, TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(896));

			// LinkSlip admits 0 and 1. Choice 0 has empty texts, and choice 1 has a label and a
			// second text.
			LinkSlip.SetFieldFromField(
				Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(34622), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, LinkSlip.Name + " in (0,1)", "", TFieldTp.tpNon, 0,
				new List<ChoiceItem>() { new ChoiceItem(0, "", ""),new ChoiceItem(1, MessageTranslator.TransMsg(7829), MessageTranslator.TransMsg(33125)) }, ImeMode.NoControl);

			// NoKanri admits 0, 1, 2 and 9. PrtsNoKanri reuses the texts of values 0 and 9 but
			// admits only those two.
			NoKanri.SetFieldFromField(
				Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(9522), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, NoKanri.Name + " in (0,1,2,9)", "", TFieldTp.tpNon, 0,
				new List<ChoiceItem>() {
						new ChoiceItem(0, MessageTranslator.TransMsg(31864), MessageTranslator.TransMsg(31865)),
						new ChoiceItem(1, MessageTranslator.TransMsg(31866), MessageTranslator.TransMsg(31867)),
						new ChoiceItem(2, MessageTranslator.TransMsg(44413), MessageTranslator.TransMsg(37434)),
						new ChoiceItem(9, MessageTranslator.TransMsg(31868), MessageTranslator.TransMsg(31869)) }, ImeMode.NoControl);

			// PickKu admits 0 to 3, 12 and 13, so 11 fails its check.
			PickKu.SetFieldFromField(
				Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(13369), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, PickKu.Name + " in (0,1,2,3,12,13)", "", TFieldTp.tpNon, 0,
				new List<ChoiceItem>() {
						new ChoiceItem(0, MessageTranslator.TransMsg(31870), ""),
						new ChoiceItem(1, MessageTranslator.TransMsg(31871), ""),
						new ChoiceItem(2, MessageTranslator.TransMsg(31872), ""),
						new ChoiceItem(3, MessageTranslator.TransMsg(31873), ""),
						new ChoiceItem(12, MessageTranslator.TransMsg(31874), ""),
						new ChoiceItem(13, MessageTranslator.TransMsg(31875), "")}, ImeMode.NoControl);

			// PickLotS defaults to null and must be >=-1. The values -1 and 0 carry choice labels,
			// and positive quantities have none.
			PickLotS.SetFieldFromField(
				Teigi.FieldMaster.FloatIVol, MessageTranslator.TransMsg(13370), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, PickLotS.Name + ">=-1", null, TFieldTp.tpNon, 0,
				new List<ChoiceItem>() { new ChoiceItem(0, MessageTranslator.TransMsg(31876), ""), new ChoiceItem(-1, MessageTranslator.TransMsg(31877), "") }, ImeMode.NoControl, null, null, null, null);

			// SPickKu admits 0, 1 and 2, each with a label only.
			SPickKu.SetFieldFromField(
				Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(44552), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, SPickKu.Name + " in (0,1,2)", "", TFieldTp.tpNon, 0,
				new List<ChoiceItem>() { new ChoiceItem(0, MessageTranslator.TransMsg(44553), ""), new ChoiceItem(1, MessageTranslator.TransMsg(44554), ""), new ChoiceItem(2, MessageTranslator.TransMsg(44555), "") }, ImeMode.NoControl);

			// HcTenKanri admits 0 and 1, but both choice texts are empty. Its hint is message
			// 3086.
			HcTenKanri.SetFieldFromField(
				Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(3085), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, HcTenKanri.Name + " in (0,1)", "", TFieldTp.tpNon, 0,
				new List<ChoiceItem>() { new ChoiceItem(0, "", ""), new ChoiceItem(1, "", "") }, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(3086));
			
			// ChangeKaku admits 0 and 1 and defaults to 0.
			ChangeKaku.SetFieldFromField(
				Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(9523), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, ChangeKaku.Name + " in (0,1)", "", TFieldTp.tpNon, 0,
				new List<ChoiceItem>() { new ChoiceItem(0, MessageTranslator.TransMsg(31878), MessageTranslator.TransMsg(31879)), new ChoiceItem(1, MessageTranslator.TransMsg(31880), MessageTranslator.TransMsg(31881)) }, ImeMode.NoControl);

			// MaxZaik has no check expression. A single choice gives value 0 a label, and other
			// quantities have none.
			MaxZaik.SetFieldFromField(
				Teigi.FieldMaster.FloatIVol, MessageTranslator.TransMsg(3055), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0,
				new List<ChoiceItem>() { new ChoiceItem(0, MessageTranslator.TransMsg(31882), "") }, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(6352));

			// MinZaik copies FloatIVol with a default of 0, no check and no choices.
			MinZaik.SetFieldFromField(
				Teigi.FieldMaster.FloatIVol, MessageTranslator.TransMsg(3057), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(11521));

			// MaxLotH admits 0, 1 and 2. Each choice uses one message for both its label and its
			// second text.
			MaxLotH.SetFieldFromField(
				Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(3078), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, MaxLotH.Name + " in (0,1,2)", "", TFieldTp.tpNon, 0,
				new List<ChoiceItem>() {
					new ChoiceItem(0, MessageTranslator.TransMsg(4938), MessageTranslator.TransMsg(4938)),
					new ChoiceItem(1, MessageTranslator.TransMsg(31883), MessageTranslator.TransMsg(31883)),
					new ChoiceItem(2, MessageTranslator.TransMsg(33134), MessageTranslator.TransMsg(33134))
				}, ImeMode.NoControl);

			// MaxLotS copies FloatIVol and must be >=0, with hint 908.
			MaxLotS.SetFieldFromField(
				Teigi.FieldMaster.FloatIVol, MessageTranslator.TransMsg(3079), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, MaxLotS.Name + ">=0", null, TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(908));

			// Choices 11 to 13 sit beside 0 to 3, matching the value set LotH uses.
			LotHT.SetFieldFromField(
				Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(3080), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, LotHT.Name + " in (0,1,2,3,11,12,13)", "", TFieldTp.tpNon, 0,
				new List<ChoiceItem>() {
						new ChoiceItem(0, MessageTranslator.TransMsg(4938), ""),
						new ChoiceItem(1, MessageTranslator.TransMsg(31884), ""),
						new ChoiceItem(2, MessageTranslator.TransMsg(31885), ""),
						new ChoiceItem(3, MessageTranslator.TransMsg(31886), ""),
						new ChoiceItem(11, MessageTranslator.TransMsg(33135), ""),
						new ChoiceItem(12, MessageTranslator.TransMsg(33136), ""),
						new ChoiceItem(13, MessageTranslator.TransMsg(33137), "")
				}, ImeMode.NoControl);

			// LotKikan copies FloatLead, defaults to 0 and must be >=0.
			LotKikan.SetFieldFromField(
				Teigi.FieldMaster.FloatLead, MessageTranslator.TransMsg(3081), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, LotKikan.Name + ">=0", null, TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(3082));

			// FlatJyun is set directly as an IntParam int with IME off and a default of 0.
			FlatJyun.SetField(
				MessageTranslator.TransMsg(21940), TFieldKind.IntParam, TFieldType.Int,
				0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off,
				"", "", "", MessageTranslator.TransMsg(33138));

			// STZaikEnd and Uchikiri are 9-character StrDateShift strings marked tpDate19. They
			// differ only in caption and hint.
			STZaikEnd.SetField(
				MessageTranslator.TransMsg(24438), TFieldKind.StrDateShift, TFieldType.String,
				9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate19, 0, null, ImeMode.Off,
				"", "", "", MessageTranslator.TransMsg(24450));

			Uchikiri.SetField(
				MessageTranslator.TransMsg(24317), TFieldKind.StrDateShift, TFieldType.String,
				9, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpDate19, 0, null, ImeMode.Off,
				"", "", "", MessageTranslator.TransMsg(24353));

			// MatomeH defaults to 0, and its check text lists 0, 1 and 2.
			MatomeH.SetFieldFromField(
				Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(37653), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, MatomeH.Name + " in (0,1,2)", "", TFieldTp.tpNon, 0,
				new List<ChoiceItem>() {
						new ChoiceItem(0, MessageTranslator.TransMsg(4938), ""),
						new ChoiceItem(1, MessageTranslator.TransMsg(37654), "")
				}, ImeMode.NoControl);

			// CaleM copies IntParam with a default of 0 and no check.
			CaleM.SetFieldFromField(
				Teigi.FieldMaster.IntParam, MessageTranslator.TransMsg(37655), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(37656));

			// HikiKu admits only 0, 1, 7, 8 and 9, so 2 through 6 fail.
			HikiKu.SetFieldFromField(
				Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(3088), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, HikiKu.Name + " in (0,1,7,8,9)", "", TFieldTp.tpNon, 0,
				new List<ChoiceItem>()
				{
					new ChoiceItem(0, MessageTranslator.TransMsg(31891), ""),
					new ChoiceItem(1, MessageTranslator.TransMsg(31892), ""),
					new ChoiceItem(7, MessageTranslator.TransMsg(27671), ""),
					new ChoiceItem(8, MessageTranslator.TransMsg(31893), ""),
					new ChoiceItem(9, MessageTranslator.TransMsg(31894), "")
				}, ImeMode.NoControl);

			// HikiLotS copies FloatIVol, defaults to 0 and must be >=0.
			HikiLotS.SetFieldFromField(
				Teigi.FieldMaster.FloatIVol, MessageTranslator.TransMsg(24956), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, HikiLotS.Name + ">=0", null, TFieldTp.tpNon, 0, null,
				ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(24970));

			// MinasiKubu lists 0, 1 and 3 through 6 and passes no check expression.
			MinasiKubu.SetFieldFromField(
				Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(20468), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0,
				new List<ChoiceItem>() {
						new ChoiceItem(0, MessageTranslator.TransMsg(4938), ""),
						new ChoiceItem(1, MessageTranslator.TransMsg(31895), ""),
						new ChoiceItem(3, MessageTranslator.TransMsg(31896), ""),
						new ChoiceItem(4, MessageTranslator.TransMsg(31897), ""),
						new ChoiceItem(5, MessageTranslator.TransMsg(31898), ""),
						new ChoiceItem(6, MessageTranslator.TransMsg(31899), "")
				}, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(31900));

			// MinasiGendo copies FloatRitu with only a lower bound of 0. Furyou and PrtsFuryou
			// also cap at 100.
			MinasiGendo.SetFieldFromField(
				Teigi.FieldMaster.FloatRitu, MessageTranslator.TransMsg(20471), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, MinasiGendo.Name + ">=0", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(20472));

			// DoLotBunkatu admits 0, 1 and 2, each with a label and a second text.
			DoLotBunkatu.SetFieldFromField(
				Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(3083), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, DoLotBunkatu.Name + " in (0,1,2)", "", TFieldTp.tpNon, 0,
				new List<ChoiceItem>() {
						new ChoiceItem(0, MessageTranslator.TransMsg(31901), MessageTranslator.TransMsg(31902)),
						new ChoiceItem(1, MessageTranslator.TransMsg(31903), MessageTranslator.TransMsg(31904)),
						new ChoiceItem(2, MessageTranslator.TransMsg(31905), MessageTranslator.TransMsg(31906))
				}, ImeMode.NoControl);

			// The default is the decimal literal of twelve nines, 999,999,999,999, and the check
			// only requires >=0.
			PCapa.SetFieldFromField(
				Teigi.FieldMaster.FloatIVol, MessageTranslator.TransMsg(3084), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, 999999999999m, TRequired.NullOK, TNotNull.NullOK, PCapa.Name + ">=0", null, TFieldTp.tpNon, 0, null,
				ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(912));

			// TankaH defaults to 2, and its check text admits 0, 2 and 3.
			TankaH.SetFieldFromField(
				Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(3095), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, 2, TRequired.NullOK, TNotNull.NullOK, TankaH.Name + " in(0,2,3)", "", TFieldTp.tpNon, 0,
				new List<ChoiceItem>() {
						new ChoiceItem(0, MessageTranslator.TransMsg(31907), ""),
						new ChoiceItem(1, MessageTranslator.TransMsg(31908), ""),
						new ChoiceItem(2, MessageTranslator.TransMsg(31909), ""),
						new ChoiceItem(3, MessageTranslator.TransMsg(31910), "")
				}, ImeMode.NoControl);

			// SSumPrice copies the same Teigi.Tank.SPrice template as Price and reuses SPrice's
			// caption, but is nullable and uses tpKTank.
			SSumPrice.SetFieldFromField(
				Teigi.Tank.SPrice, MessageTranslator.TransMsg(3091), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpKTank, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(919));

			// PKet copies IntParam with a default of 0 and hint 31911.
			PKet.SetFieldFromField(
				Teigi.FieldMaster.IntParam, MessageTranslator.TransMsg(3120), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(31911));

			// GakuJ uses message 31912 for both its caption and its hint, and admits 0, 1 and 2.
			GakuJ.SetFieldFromField(
				Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(31912), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, GakuJ.Name + " in (0,1,2)", "", TFieldTp.tpNon, 0,
				new List<ChoiceItem>() { new ChoiceItem(0, MessageTranslator.TransMsg(31913), ""), new ChoiceItem(1, MessageTranslator.TransMsg(31914), ""), new ChoiceItem(2, MessageTranslator.TransMsg(31915), "") },
				ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(31912));

			// KanzanZ, KanzanP, KanzanZA, KanzanJ and KanzanV share one pattern. Each admits 0, 1
			// and 2, labelled message 4938, the multiplication sign and the division sign.
			KanzanZ.SetFieldFromField(
				Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(3096), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, KanzanZ.Name + " in (0,1,2)", "", TFieldTp.tpNon, 0,
				new List<ChoiceItem>() { new ChoiceItem(0, MessageTranslator.TransMsg(4938), ""), new ChoiceItem(1, "×", ""),new ChoiceItem(2, "÷", "") },
				ImeMode.NoControl);

			// KanzanP's caption is message 3097. Its values and labels are the same as KanzanZ's.
			KanzanP.SetFieldFromField(
				Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(3097), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, KanzanP.Name + " in (0,1,2)", "", TFieldTp.tpNon, 0,
				new List<ChoiceItem>() { new ChoiceItem(0, MessageTranslator.TransMsg(4938), ""), new ChoiceItem(1, "×", ""), new ChoiceItem(2, "÷", "") },
				ImeMode.NoControl);
			
			// KanzanZA repeats the 0, 1, 2 pattern under caption 31917.
			KanzanZA.SetFieldFromField(
				Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(31917), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, KanzanZA.Name + " in (0,1,2)", "", TFieldTp.tpNon, 0,
				new List<ChoiceItem>() { new ChoiceItem(0, MessageTranslator.TransMsg(4938), ""), new ChoiceItem(1, "×", ""), new ChoiceItem(2, "÷", "") },
				ImeMode.NoControl);

			// KanzanJ repeats the 0, 1, 2 pattern under caption 3099.
			KanzanJ.SetFieldFromField(
				Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(3099), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, KanzanJ.Name + " in (0,1,2)", "", TFieldTp.tpNon, 0,
				new List<ChoiceItem>() { new ChoiceItem(0, MessageTranslator.TransMsg(4938), ""), new ChoiceItem(1, "×", ""), new ChoiceItem(2, "÷", "") },
				ImeMode.NoControl);

			// KanzanV repeats the 0, 1, 2 pattern under caption 24319.
			KanzanV.SetFieldFromField(
				Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(24319), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, KanzanV.Name + " in (0,1,2)", "", TFieldTp.tpNon, 0,
				new List<ChoiceItem>() { new ChoiceItem(0, MessageTranslator.TransMsg(4938), ""), new ChoiceItem(1, "×", ""), new ChoiceItem(2, "÷", "") },
				ImeMode.NoControl);

			// Unlike most SetFieldFromField calls, this one passes an explicit FloatKeisu kind and
			// Decimal type. Kanzank defaults to 1 and must be strictly positive, so 0 fails the
			// check.
			Kanzank.SetFieldFromField(
				Teigi.FieldMaster.FloatKanzan, MessageTranslator.TransMsg(1180), TFieldKind.FloatKeisu, TFieldType.Decimal,
				0, 0, false, 1, TRequired.NullOK, TNotNull.NullOK, Kanzank.Name + ">0", "", TFieldTp.tpKanzan, 0, null,
				ImeMode.Off, "", "", "", MessageTranslator.TransMsg(3101));

			// Tani2 mirrors Tani1: a 4-character StrTani string with IME off and hint 924.
			Tani2.SetField(
				MessageTranslator.TransMsg(9524), TFieldKind.StrTani, TFieldType.String,
				4, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null,
				ImeMode.Off, "", "", "", MessageTranslator.TransMsg(924));

			// The single choice item holds the whole comma-joined string I,J,K,L,M,N as one value,
			// not six items. The hint appends AppGlobals.AKubuItems as it stands when setFieldAll
			// runs.
			dfAKu.SetField(
				MessageTranslator.TransMsg(3103), TFieldKind.CharKubun, TFieldType.String,
				1, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, new List<ChoiceItem>() { new ChoiceItem("I,J,K,L,M,N", "", "") }, ImeMode.Off,
				"", "", "", MessageTranslator.TransMsg(3104) + AppGlobals.AKubuItems);

			// dfAKu2 is a 4-character CharKubun string with no choices, while dfAKu holds a single
			// character.
			dfAKu2.SetField(
				MessageTranslator.TransMsg(3105), TFieldKind.CharKubun, TFieldType.String,
				4, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null,
				ImeMode.Off, "", "", "", MessageTranslator.TransMsg(3106));

			// dfJKu follows dfAKu's form: one character, one comma-joined choice S,V,X, and a hint
			// extended with AppGlobals.AKubuJItems.
			dfJKu.SetField(
				MessageTranslator.TransMsg(3107), TFieldKind.CharKubun, TFieldType.String,
				1, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, new List<ChoiceItem>() { new ChoiceItem("S,V,X", "", "") }, ImeMode.Off,
				"", "", "", MessageTranslator.TransMsg(3108) + AppGlobals.AKubuJItems);

			// dfJKu2 is a 4-character CharKubun string with hint 3110, the J counterpart of
			// dfAKu2.
			dfJKu2.SetField(
				MessageTranslator.TransMsg(3109), TFieldKind.CharKubun, TFieldType.String,
				4, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null,
				ImeMode.Off, "", "", "", MessageTranslator.TransMsg(3110));

			// SetGrp is a 12-character StrBunr string with IME off and no default.
			SetGrp.SetField(
				MessageTranslator.TransMsg(23212), TFieldKind.StrBunr, TFieldType.String,
				12, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null,
				ImeMode.Off, "", "", "", MessageTranslator.TransMsg(31923));

			// IdSource.NumKeta is passed as the length. The default is 1, and the check requires
			// strictly more than 0.
			SetGrpRatio.SetField(
				MessageTranslator.TransMsg(23243), TFieldKind.FloatRitu, TFieldType.Decimal, IdSource.NumKeta,
				0, false, 1, TRequired.NullOK, TNotNull.NullOK, SetGrpRatio.Name + ">0", "", TFieldTp.tpNon, 0, null,
				ImeMode.Off, "", "", "", MessageTranslator.TransMsg(23244));

			// KigenKubu admits 0 through 3, each with a label and a second text, and carries hint
			// 23272.
			KigenKubu.SetFieldFromField(
				Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(23267), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, KigenKubu.Name + " in (0,1,2,3)", "", TFieldTp.tpNon, 0, new List<ChoiceItem>() {
					new ChoiceItem(0, MessageTranslator.TransMsg(4938), MessageTranslator.TransMsg(31924)),
					new ChoiceItem(1, MessageTranslator.TransMsg(31925), MessageTranslator.TransMsg(31926)),
					new ChoiceItem(2, MessageTranslator.TransMsg(31927), MessageTranslator.TransMsg(31928)),
					new ChoiceItem(3, MessageTranslator.TransMsg(31929), MessageTranslator.TransMsg(31930)) },
					ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(23272));

			// Kigen is set directly as an IntParam int, defaults to 0 and must be >=0.
			Kigen.SetField(
				MessageTranslator.TransMsg(23266), TFieldKind.IntParam, TFieldType.Int,
				0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, Kigen.Name + ">=0", "", TFieldTp.tpNon, 0, null,
				ImeMode.Off, "", "", "", MessageTranslator.TransMsg(23276));

			// The default is passed as the string "999" from 999.ToString(), while most numeric
			// defaults here are numbers. HikiLimit does the same.
			ActLimit.SetFieldFromField(
				Teigi.FieldMaster.FloatRitu, MessageTranslator.TransMsg(25068), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, 999.ToString (), TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(31931));

			// HikiLimit copies FloatRitu like ActLimit and has no check expression.
			HikiLimit.SetFieldFromField(
				Teigi.FieldMaster.FloatRitu, MessageTranslator.TransMsg(25069), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, 999.ToString(), TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", null, null, MessageTranslator.TransMsg(31932));

			// Note and SysNote copy the same Note template and pass empty strings for the trailing
			// texts.
			Note.SetFieldFromField(
				Teigi.FieldMaster.Note, MessageTranslator.TransMsg(3209), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "");

			// SysNote differs from Note only in its caption, message 45037.
			SysNote.SetFieldFromField(
				Teigi.FieldMaster.Note, MessageTranslator.TransMsg(45037), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, "", "", "", "");

			// BName is a StrName string of IdSource.CompLen with IME on and no default.
			BName.SetField(
				MessageTranslator.TransMsg(3225), TFieldKind.StrName, TFieldType.String, IdSource.CompLen,
				0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On);

			// DesName, VendorDesName and HokanDesName share hint message 13761, while DesNameGenp
			// uses 17055.
			DesName.SetFieldFromField(
				Teigi.FieldMaster.DesName, MessageTranslator.TransMsg(44455), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(13761));

			// DesNameGenp copies the same DesName template as DesName, with its own caption and
			// hint.
			DesNameGenp.SetFieldFromField(
				Teigi.FieldMaster.DesName, MessageTranslator.TransMsg(17034), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(17055));

			// VendorName has the same shape as BName and HokanName and differs only in caption.
			VendorName.SetField(
				MessageTranslator.TransMsg(3067), TFieldKind.StrName, TFieldType.String, IdSource.CompLen,
				0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On);

			// HokanName is set up like VendorName under caption 4562.
			HokanName.SetField(
				MessageTranslator.TransMsg(4562), TFieldKind.StrName, TFieldType.String, IdSource.CompLen,
				0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On);

			// VendorDesName copies the DesName template under caption 44456.
			VendorDesName.SetFieldFromField(
				Teigi.FieldMaster.DesName, MessageTranslator.TransMsg(44456), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(13761));

			// HokanDesName copies the DesName template under caption 44457.
			HokanDesName.SetFieldFromField(
				Teigi.FieldMaster.DesName, MessageTranslator.TransMsg(44457), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(13761));

			// Gku admits 0 through 3 and defaults to 0.
			Gku.SetFieldFromField(
				Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(13994), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, Gku.Name + " in(0,1,2,3)", "", TFieldTp.tpNon, 0,
				new List<ChoiceItem>() {
						new ChoiceItem(0, MessageTranslator.TransMsg(19227), ""),
						new ChoiceItem(1, MessageTranslator.TransMsg(19231), ""),
						new ChoiceItem(2, MessageTranslator.TransMsg(4200), ""),
						new ChoiceItem(3, MessageTranslator.TransMsg(39802), "")
				}, ImeMode.NoControl);

			// CaleN and CalePowerN both default to 1 and must be >=0. Zero passes and negative
			// values fail.
			CaleN.SetField(
				MessageTranslator.TransMsg(3190), TFieldKind.IntParam, TFieldType.Int,
				0, 0, false, 1, TRequired.NullOK, TNotNull.NullOK, CaleN.Name + ">=0", "", TFieldTp.tpNon, 0, null,
				ImeMode.Off, "", "", "", MessageTranslator.TransMsg(943));

			// CalePowerN differs from CaleN only in caption and hint.
			CalePowerN.SetField(
				MessageTranslator.TransMsg(44124), TFieldKind.IntParam, TFieldType.Int,
				0, 0, false, 1, TRequired.NullOK, TNotNull.NullOK, CalePowerN.Name + ">=0", "", TFieldTp.tpNon, 0, null,
				ImeMode.Off, "", "", "", MessageTranslator.TransMsg(44414));

			// SortOrder defaults to 1 and has no check, so negative values are not excluded by an
			// expression here.
			SortOrder.SetField(
				MessageTranslator.TransMsg(33139), TFieldKind.IntParam, TFieldType.Int,
				0, 0, false, 1, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null,
				ImeMode.Off, "", "", "", MessageTranslator.TransMsg(31935));

			// BunrS copies StrBunr under the same caption as Bunr, message 3050, but passes hint
			// 31936 where Bunr passes an empty string.
			BunrS.SetFieldFromField(
				Teigi.FieldMaster.StrBunr, MessageTranslator.TransMsg(3050), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, null, TRequired.Misettei, TNotNull.Misettei, "", "", TFieldTp.tpNon, 0, null,
				ImeMode.NoControl, "", "", "", MessageTranslator.TransMsg(31936));

			// Power passes an explicit IntParam kind together with a Decimal type, and defaults to
			// 8 with tpLoad.
			Power.SetFieldFromField(
				Teigi.FieldMaster.FloatLoad, MessageTranslator.TransMsg(2918), TFieldKind.IntParam, TFieldType.Decimal,
				0, 0, false, 8, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpLoad, 0, null, ImeMode.Off, "", "", "",
				MessageTranslator.TransMsg(944));

			// Rate passes FloatKeisu and Decimal explicitly. It defaults to 1, must be >=0 and
			// uses tpRate.
			Rate.SetFieldFromField(
				Teigi.FieldMaster.FloatRate, MessageTranslator.TransMsg(1182), TFieldKind.FloatKeisu, TFieldType.Decimal,
				0, 0, false, 1, TRequired.NullOK, TNotNull.NullOK, Rate.Name + ">=0", "", TFieldTp.tpRate, 0, null,
				ImeMode.Off, "", "", "", MessageTranslator.TransMsg(950));

			// DoFlat is set with kind FloatRitu but type Int. It defaults to 0 and must be >=0.
			DoFlat.SetField(
				MessageTranslator.TransMsg(3192), TFieldKind.FloatRitu, TFieldType.Int,
				0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, DoFlat.Name + ">=0", "", TFieldTp.tpNon, 0, null,
				ImeMode.Off, "", "", "", MessageTranslator.TransMsg(945));

			// DenpPattern is a 4-character StrBunr string with hint 193.
			DenpPattern.SetField(
				MessageTranslator.TransMsg(192), TFieldKind.StrBunr, TFieldType.String,
				4, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null,
				ImeMode.Off, "", "", "", MessageTranslator.TransMsg(193));

			// TankSearchKu admits 0 and 1 and defaults to 1.
			TankSearchKu.SetFieldFromField(
				Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(24397), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, 1, TRequired.NullOK, TNotNull.NullOK, TankSearchKu.Name + " in (0,1)", "", TFieldTp.tpNon, 0,
				new List<ChoiceItem>() {
					new ChoiceItem(0, MessageTranslator.TransMsg(31943), ""),
					new ChoiceItem(1, MessageTranslator.TransMsg(31944), "") }, ImeMode.NoControl);

			// Between is inclusive, so 0 and 31 both pass and 32 fails. The default is 31.
			Sime.SetField(
				MessageTranslator.TransMsg(3197), TFieldKind.IntParam, TFieldType.Int,
				0, 0, false, 31, TRequired.NullOK, TNotNull.NullOK, Sime.Name + " Between 0 and 31", "", TFieldTp.tpNon, 0, null,
				ImeMode.Off, "", "", "", "");

			// Curre takes its length from IdSource.CurreLen and uses the StrCode kind.
			Curre.SetField(
				MessageTranslator.TransMsg(3328), TFieldKind.StrCode, TFieldType.String,
				IdSource.CurreLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null,
				ImeMode.Off, "", "", "", MessageTranslator.TransMsg(952));

			// PayeeCode uses IdSource.BumoLen for its length and passes an empty hint.
			PayeeCode.SetField(
				MessageTranslator.TransMsg(44434), TFieldKind.StrCode, TFieldType.String,
				IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null,
				ImeMode.Off, "", "", "", "");
			#endregion


			#region リレーションシップや検索フィールドの定義

			// Rev copies the StrKubun template with a null default and no check.
			Rev.SetFieldFromField(
				Teigi.FieldMaster.StrKubun, MessageTranslator.TransMsg(15174), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl);

			// ChgGrp and OyaCode copy the same HeadCode template. OyaCode passes one extra
			// trailing null.
			ChgGrp.SetFieldFromField(Teigi.FieldMaster.HeadCode, MessageTranslator.TransMsg(37814), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl);

			// OyaCode differs from ChgGrp only in caption and that trailing argument.
			OyaCode.SetFieldFromField(
				Teigi.FieldMaster.HeadCode, MessageTranslator.TransMsg(3390), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl, null);

			// KEda is required on both flags and limited to 0 through 9999 inclusive. The lower
			// bound names the column as the literal KEDA, and the upper bound uses KEda.Name.
			KEda.SetFieldFromField(
				Teigi.FieldMaster.PEda, MessageTranslator.TransMsg(2278), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "KEDA>=0 and " + KEda.Name + "<=9999", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
				null, null, null, MessageTranslator.TransMsg(932));

			// Opt passes an explicit StrCode kind, String type and length 12 instead of the
			// Unknown and zero pattern.
			Opt.SetFieldFromField(
				Teigi.FieldMaster.StrCode, MessageTranslator.TransMsg(3384), TFieldKind.StrCode, TFieldType.String,
				12, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl);

			// Siyou defaults to 1 with no check, SiyouW defaults to 1 and must not be 0, and
			// SiyouF defaults to 0 with no check.
			Siyou.SetFieldFromField(
				Teigi.FieldMaster.FloatSiyou, MessageTranslator.TransMsg(1809), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, 1, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpSiyou, 0, null, ImeMode.NoControl,
				"", null, null, MessageTranslator.TransMsg(31945));

			// SiyouW's <>0 check rejects only zero, so negative values pass.
			SiyouW.SetFieldFromField(
				Teigi.FieldMaster.FloatSiyou, MessageTranslator.TransMsg(3177), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, 1, TRequired.NullOK, TNotNull.NullOK, SiyouW.Name + "<>0", "", TFieldTp.tpSiyou, 0, null, ImeMode.NoControl,
				"", "", "", MessageTranslator.TransMsg(31946));

			// SiyouF defaults to 0 and shares the tpSiyou marker with Siyou and SiyouW.
			SiyouF.SetFieldFromField(
				Teigi.FieldMaster.FloatSiyou, MessageTranslator.TransMsg(21737), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpSiyou, 0, null, ImeMode.NoControl,
				"", null, null, MessageTranslator.TransMsg(31947));

			// PrtsFuryou repeats Furyou's half-open range and hint 925 under caption 44762.
			PrtsFuryou.SetFieldFromField(
				Teigi.FieldMaster.FloatRitu, MessageTranslator.TransMsg(44762), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, PrtsFuryou.Name + ">=0 and " + PrtsFuryou.Name + "<100", "", TFieldTp.tpNon, 0, null, ImeMode.NoControl,
				"", null, null, MessageTranslator.TransMsg(925));

			// SDate and EDate copy the same templates as TDate and TankEDate, with captions 3178
			// and 3179.
			SDate.SetFieldFromField(
				Teigi.FieldMaster.SDate, MessageTranslator.TransMsg(3178), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpSDate, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(939));

			// EDate is marked tpEDate and shares hint 942 with TankEDate.
			EDate.SetFieldFromField(
				Teigi.FieldMaster.EDate, MessageTranslator.TransMsg(3179), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpEDate, 0, null, ImeMode.NoControl, null, null, null, MessageTranslator.TransMsg(942));

			// PrtsNoKanri admits only 0 and 9, reusing NoKanri's texts for those two values.
			PrtsNoKanri.SetFieldFromField(
				Teigi.FieldMaster.IntKubun, MessageTranslator.TransMsg(34631), TFieldKind.UnKind, TFieldType.Unknown,
				0, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, PrtsNoKanri.Name + " in (0,9)", "", TFieldTp.tpNon, 0,
				new List<ChoiceItem>() {
						new ChoiceItem(0, MessageTranslator.TransMsg(31864), MessageTranslator.TransMsg(31865)),
						new ChoiceItem(9, MessageTranslator.TransMsg(31868), MessageTranslator.TransMsg(31869))
				}, ImeMode.NoControl);

			#endregion
		}

		/// <summary>初期化します</summary>
		public override void Init()
		{
			// The base initialisation runs before this table's indexes are assigned.
			base.Init();

			#region Index定義

			//インデックスの設定
			PrimaryIndex = new IndexDef(new FieldDef[] { CID }, true);

			// PrimaryIndex holds CID alone and is constructed with true. Index1 holds EndItem
			// alone and is constructed with false.
			Index1 = new IndexDef(new FieldDef[] { EndItem }, false);

			// This runs after PrimaryIndex and Index1 are assigned, so whatever it builds from
			// them sees the definitions above.
			setIndexList();

			#endregion
		}
	}
}
