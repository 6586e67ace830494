/*
 * Defines a dashboard-kind view of vendor payments by month: ten field definitions for the grid
 * and a SELECT that returns matching columns. setFieldAll configures each field after the base
 * setup, and the constructor sets the table name, caption and kind. ViewSelect returns SQL that
 * groups slips by vendor and the first six characters of DDATE. Per group it computes amounts,
 * KVOL-weighted average prices, and those prices as percentages of a standard tank price.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace AlneNix
{
	///<summary>
	/// VendorSalesSummary:支払差異照会のクラス
	///</summary>
	///<remarks>VCDWN</remarks>
	public class VendorSalesSummary : SelectView
	{

		/// <summary>
		///フィールド作成
		/// </summary>
		//=========================================================================================
		public override void setFieldAll()
		{

			// Base fields are configured first, then the ten fields of this view.
			base.setFieldAll();

			Vendor.SetField(MessageTranslator.TransMsg(1741), TFieldKind.UnKind, TFieldType.String, IdSource.BumoLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "");
			BName.SetField(MessageTranslator.TransMsg(3067), TFieldKind.StrName, TFieldType.String, IdSource.CompLen, 0, false, null, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, null, ImeMode.On, "", "", "", "");
			Gakusum.SetField(MessageTranslator.TransMsg(42897), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpGaku, 0, null, ImeMode.Off, "", "", "", "");
			// Length 6 matches the six-character DDATE prefix the query groups by. DDate is the
			// only field here set to NullNG for both required and not-null.
			DDate.SetField(MessageTranslator.TransMsg(42801), TFieldKind.UnKind, TFieldType.String, 6, 0, false, null, TRequired.NullNG, TNotNull.NullNG, "", "", TFieldTp.tpNon, 0, null, ImeMode.Off, "", "", "", "");
			Gaku.SetField(MessageTranslator.TransMsg(3237), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpGaku, 0, null, ImeMode.Off, "", "", "", "");
			// STPrice, ODPrice and APrice use tpTank, while Gakusum and Gaku use tpGaku.
			STPrice.SetField(MessageTranslator.TransMsg(43461), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpTank, 0, null, ImeMode.Off, "", "", "", "");
			ODPrice.SetField(MessageTranslator.TransMsg(43462), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpTank, 0, null, ImeMode.Off, "", "", "", "");
			// The two rate fields differ from the price fields: they use kind FloatRitu, a
			// one-entry choice list keyed 0, and an extra translated message. A_St_Rate is set up
			// the same way.
			Od_St_Rate.SetField(MessageTranslator.TransMsg(42810), TFieldKind.FloatRitu, TFieldType.Decimal, IdSource.NumKeta, 0, false, 1, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, new List<ChoiceItem>() { new ChoiceItem(0, MessageTranslator.TransMsg(31959), "") }, ImeMode.Off, "", null, null, MessageTranslator.TransMsg(961), null, null);
			APrice.SetField(MessageTranslator.TransMsg(43464), TFieldKind.UnKind, TFieldType.Decimal, IdSource.NumKeta, 0, false, 0, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpTank, 0, null, ImeMode.Off, "", "", "", "");
			A_St_Rate.SetField(MessageTranslator.TransMsg(42811), TFieldKind.FloatRitu, TFieldType.Decimal, IdSource.NumKeta, 0, false, 1, TRequired.NullOK, TNotNull.NullOK, "", "", TFieldTp.tpNon, 0, new List<ChoiceItem>() { new ChoiceItem(0, MessageTranslator.TransMsg(31959), "") }, ImeMode.Off, "", null, null, MessageTranslator.TransMsg(961), null, null);

		}

		/// <summary>
		///初期化
		/// </summary>
		//=========================================================================================
		public override void Init()
		{

			base.Init();
		}


		public FieldDef Vendor = new FieldDef();					///<summary>仕入先コード</summary>
		public FieldDef BName = new FieldDef();		///<summary>仕入先名</summary>
		/// <summary>
		/// Filled from GAKUSUM, which is summed per vendor over the whole date window rather than
		/// per month. The same value therefore repeats on every month row of a vendor.
		/// </summary>
		public FieldDef Gakusum = new FieldDef();					///<summary>年間支払額</summary>
		public FieldDef DDate = new FieldDef();						///<summary>データ日付</summary>
		public FieldDef Gaku = new FieldDef();						///<summary>支払額</summary>		
		public FieldDef STPrice = new FieldDef();					///<summary>基準タンク単価</summary>
		public FieldDef ODPrice = new FieldDef();					///<summary>支払単価</summary>
		/// <summary>
		/// OD_ST_RATE is payment amount × 100 / KVOL × standard price. For example, 4600 × 100 /
		/// 4400 ≈ 104.545455. When the denominator is 0 the rate is 100.
		/// </summary>
		public FieldDef Od_St_Rate = new FieldDef();				///<summary>単価低下率率</summary>
		/// <summary>
		/// For each slip, the price is the JITU0-weighted APRICE of its PORDER/PEDA actuals. The
		/// slip PRICE is used when no actual row exists. If the JITU0 sum is 0, the subquery yields
		/// 0, not null, so 0 is used.
		/// </summary>
		public FieldDef APrice = new FieldDef();					///<summary>買取単価</summary>
		public FieldDef A_St_Rate = new FieldDef();					///<summary>買取単価低下率</summary>


		///<summary>
		///コンストラクタ
		///</summary>
		//=========================================================================================
		public VendorSalesSummary(SqlBuilder dbLib) : base(dbLib)
		{

			TableName = "VCDWN";								//テーブル名
			TableCaption = MessageTranslator.TransMsg(40007);					//テーブル、ビューの見出し  
			TableKind = TTableKind.DBoard;						//テーブルの種類
		}

		///<summary>
		///SELECT文作成（Viewを作成する場合に上書きする）
		///</summary>
		//=========================================================================================
		public override string ViewSelect
		{

			get
			{
				// Every averaged or rate column is wrapped in this cast: 20 digits, 6 of them
				// decimal places.
				string castType = " decimal(20,6) ";

				// Oracle databases get number(20,6) instead of decimal(20,6).
				if (AppStartup.LedgerDb.Info.DBType == TDBType.OracleType)
				{
					castType = " number(20,6) ";
				}
				// Two slips with KVOL 10 at price 100 and KVOL 30 at price 120 give GAKU 4600 and
				// ODPRICE 4600/40 = 115. Standard prices come from tank rows averaged per
				// CODE/VENDOR/TDATE/EDATE. A tank row matches on code, on equal or blank vendor,
				// and on TDATE ≤ DDATE < EDATE. The where tests on c.GKU and h.DOFUKUSUU drop
				// slips that have no section or head match. Both date filters use the same
				// SQL.Today lower bound.
				return "select s.VENDOR,c.BNAME,u.GAKUSUM," + SQL.Substr("s.DDATE", 1, 6) + " as DDATE,sum(s.KVOL*s.PRICE) as GAKU\r\n" +
				",case when sum(s.KVOL)<>0 then" + AppStartup.LedgerDb.SQL.Cast("sum(s.KVOL*t.SPRICE)/sum(s.KVOL)", castType) + " else 0 end as STPRICE\r\n" +
				",case when sum(s.KVOL)<>0 then" + AppStartup.LedgerDb.SQL.Cast("sum(s.KVOL*s.PRICE)/sum(s.KVOL)", castType) + " else 0 end as ODPRICE\r\n" +
				",case when sum(s.KVOL*t.SPRICE)<>0 then " + AppStartup.LedgerDb.SQL.Cast("sum(s.KVOL*s.PRICE)*100/sum(s.KVOL*t.SPRICE)", castType) + " else 100 end as OD_ST_RATE\r\n" +
				",case when sum(s.KVOL)<>0 then" + AppStartup.LedgerDb.SQL.Cast("sum(s.KVOL*(case when a.APRICE is null then s.PRICE else a.APRICE end))/sum(s.KVOL)", castType) + " else 0 end as APRICE\r\n" +
				",case when sum(s.KVOL*t.SPRICE)<>0 then " + AppStartup.LedgerDb.SQL.Cast("(sum(s.KVOL*(case when a.APRICE is null then s.PRICE else a.APRICE end))*100/sum(s.KVOL*t.SPRICE))", castType) + " else 100 end as A_ST_RATE\r\n" +
				"from " + AppStartup.SlipTbl + " s\r\n" +
				"left join \r\n" +
				"  (select a.PORDER,a.PEDA,case when sum(a.JITU0)<>0 then sum(a.APRICE*a.JITU0)/SUM(a.JITU0) else 0 end as APRICE\r\n" +
				"  from " + AppStartup.SActTbl + " a\r\n" +
				"  group by a.PORDER,a.PEDA\r\n" +
				"  ) a on a.PORDER=s.PORDER and a.PEDA=s.PEDA\r\n" +
				"left join " + AppStartup.SectTbl + " c on s.VENDOR=c.BUMO\r\n" +
				"left join " + AppStartup.HeadTbl + " h on s.CODE=h.CODE \r\n" +
				"left join\r\n" +
				"  (select tt.CODE,tt.VENDOR,tt.TDATE,tt.EDATE,avg(tt.SPRICE) as SPRICE\r\n" +
				"  from " + AppStartup.TankTbl + " tt\r\n" +
				"  group by tt.CODE,tt.VENDOR,tt.TDATE,tt.EDATE\r\n" +
				"  ) t on s.CODE=t.CODE and (s.VENDOR=t.VENDOR or t.VENDOR is null or t.VENDOR='') and (t.TDATE<=s.DDATE and s.DDATE<t.EDATE)\r\n" +
				"left join\r\n" +
				"  (select s.VENDOR,SUM(s.KVOL*s.PRICE) as GAKUSUM\r\n" +
				"  from XSLIP s\r\n" +
				"  where " + SQL.Substr("s.NDATE", 1, 8) + ">=" + SQL.Today(0, -IdSource.MonthNumOnView) + "\r\n" +
				"  group by s.VENDOR\r\n" +
				"  ) u  on s.VENDOR=u.VENDOR\r\n" +
				"where c.GKU=0 and h.DOFUKUSUU<>5 and s.KVOL<>0 and " + SQL.Substr("s.DDATE", 1, 8) + ">=" + SQL.Today(0, -IdSource.MonthNumOnView) + "\r\n" +
				"group by s.VENDOR,c.BNAME,u.GAKUSUM," + SQL.Substr("s.DDATE", 1, 6);
			}
		}
	}
}
