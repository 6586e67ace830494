/*
 * Declares flat record structs, each a set of public fields for one kind of record: billing,
 * purchase, work in progress, lots, sales, prices, stock, payments, banks, users, schedules,
 * settings, dictionary text, screen fields, dynamic forms, host and terminal exchange, and cost
 * data. Because each is a value type, assigning it, passing it or reading its All property hands
 * over a copy, so changes to that copy never reach the source variable. Each struct has a Clear
 * method that assigns explicit starting values, mostly empty strings and zero, where a
 * default-constructed struct would hold null strings. A few Clear methods, and TEfldRc.Undifined,
 * read application-wide values from AppStartup, AppGlobals or MessageTranslator when they run, so
 * those values must be loaded before records are cleared.
 */
using System;
using System.Data.OracleClient;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Design;


using System.Security.Cryptography;


using Microsoft.Win32;
using PdfSharp;
using PdfSharp.Drawing;
using PdfSharp.Drawing.Layout;
using PdfSharp.Pdf;



namespace AlneNix
{
	/// <summary>
	/// Iファイル用定義
	/// </summary>


	#region 請求情報レコード構造体定義
	public struct SalesBillingRecord
	{
		/// <summary>
		/// Money fields such as UriageGaku, Tax, NyuKin, ChouseiGaku and HikiateGaku are decimal,
		/// so sums and differences stay exact in base ten rather than picking up binary
		/// floating-point rounding. Dates such as YoteiDate, SimeDate and DDate are plain strings,
		/// not DateTime, and nothing here checks their format.
		/// </summary>
		public string SMonth;
		public string SkyOrder;
		public int SkyEda;
		public string YoteiDate;
		public string Cust;
		public decimal UriageGaku;
		public decimal Tax;
		public decimal NyuKin;
		public decimal ChouseiGaku;
		public decimal HikiateGaku;
		public int Kensuu;
		public string SimeDate;
		public string DDate;
		public string DesNameSkyu;
		public string Note;
		public string SysNote;
		/// <summary>
		/// InputDate is a decimal rather than a DateTime, and Clear resets it to 0, so a cleared
		/// record carries no timestamp until the caller fills one in.
		/// </summary>
		public decimal InputDate;
		public string InputUser;            // 更新者

		/// <summary>
		/// Clear mutates the variable it is called on. Called on a readonly field or on a value
		/// returned from a property or a List&lt;T&gt; indexer, it clears a temporary copy and the
		/// stored record keeps its old values.
		/// </summary>
		public void Clear()
		{
			SMonth="";
			SkyOrder="";
			SkyEda=0;
			YoteiDate="";
			Cust="";
			UriageGaku=0;
			HikiateGaku=0;
			Tax=0;
			NyuKin=0;
			ChouseiGaku=0;
			Kensuu=0;
			SimeDate="";
			DDate="";
			DesNameSkyu="";
			Note="";
			SysNote="";
			InputDate=0;
			InputUser="";
		}
		/// <summary>
		/// All returns this by value, so it yields a snapshot of the whole struct. For example,
		/// r.All.Clear() leaves r untouched, while r.Clear() empties r itself.
		/// </summary>
		public SalesBillingRecord All
		{
			get { return this; }
		}
	}
	#endregion

	#region 買掛情報レコード構造体定義
	/// <summary>
	/// PurchaseOrderLine is copied on assignment like the other structs here. Code that reads one
	/// from a List&lt;T&gt;, changes a field and does not store it back loses the change, whereas
	/// an array element can be changed in place.
	/// </summary>
	public struct PurchaseOrderLine
	{
		public string Vendor;
		public string POrder;
		public int PEda;
		public int KBan;
		public int Bun;
		public string Code;
		public string Name;
		public string Bumo;
		public string VCode;
		public string Opt;
		public string AKubu;
		public string AKubu2;
		public string FDate;
		public string KDate;
		public decimal APrice;
		public decimal Jitu;
		public decimal Buy;
		public decimal BuyGaku;
		public decimal BuyTax;
		public decimal TimeGaku;
        public decimal VMTime;
		public decimal Cons;
		public decimal ConsGaku;
		public decimal ConsTax;
		public string LotName;
		public string Hokan;
		public int Keiri;
		public int DoFukusuu;
		public int Himoku;
		public int GakuJ;
		public string Note;
		public string Seiban;
		public int BEda;

		public string PayOrder;
		public string PayeeCode;
		public decimal TaxRate;

		/// <summary>
		/// Clear also resets the separately grouped PayOrder, PayeeCode and TaxRate, so a reused
		/// PurchaseOrderLine does not carry a previous payee or rate into the next line.
		/// </summary>
		public void Clear()
		{
			Vendor="";
			POrder="";
			PEda=0;
			KBan=0;
			Bun=0;
			Code="";
			Name="";
			Bumo="";
			VCode="";
			Opt="";
			AKubu="";
			AKubu2="";
			FDate="";
			KDate="";
			APrice=0;
			Jitu=0;
			Buy=0;
			BuyGaku=0;
			BuyTax=0;
			TimeGaku=0;
            VMTime=0;
			Cons=0;
			ConsGaku=0;
			ConsTax=0;
			LotName="";
			Hokan="";
			Keiri=0;
			DoFukusuu=0;
			Himoku=0;
			GakuJ=0;
			Note="";
			Seiban="";
			BEda=0;

			PayOrder="";
			PayeeCode="";
			TaxRate=0;
		}
		/// <summary>
		/// A copy of the line, with the same value semantics as the other All properties.
		/// </summary>
		public PurchaseOrderLine All
		{
			get { return this; }
		}
	}
	#endregion

	#region 仕掛情報レコード構造体定義
	public struct TSikaRc
	{
		public string Code;
		public string Name;
		public string LotName;
		public string Hokan;
		public string POrder;
		public int PEda;
		public int KBan;
		public int Bun;
		public string VCode;
		public decimal RemainingQuantity;
		public decimal Jitu;
		public decimal Jitu0;
		public string FDate;
		public string GDate;
		public decimal Haiki;
		public decimal TUVol;
		public decimal KariUVol;
		public decimal ADTime;
		public decimal ATime;
		public decimal APrice;
		public string Bumo;
		public string Vendor;
		public string AKubu;
		public string AKubu2;
		public string Opt;
		public string IDate;
		public string Note;

		/// <summary>
		/// Clear assigns each of the struct's fields: quantities and times such as
		/// RemainingQuantity, Jitu, Jitu0, Haiki, TUVol, KariUVol, ADTime and ATime become 0, and
		/// strings become empty. A reused TSikaRc therefore keeps nothing from its previous
		/// contents.
		/// </summary>
		public void Clear()
		{
			Code="";
			Name="";
			LotName="";
			Hokan="";
			POrder="";
			PEda=0;
			KBan=0;
			Bun=0;
			VCode="";
			RemainingQuantity=0;
			Jitu=0;
			Jitu0=0;
			FDate="";
			GDate="";
			Haiki=0;
			TUVol=0;
			KariUVol=0;
			ADTime=0;
			ATime=0;
			APrice=0;
			Bumo="";
			Vendor="";
			AKubu="";
			AKubu2="";
			Opt="";
			IDate="";
			Note="";
		}
		public TSikaRc All
		{
			get { return this; }
		}
	}
	#endregion

	#region 注残ロット情報ファイルレコード構造体定義
	public struct LotStockCount
	{
		public string POrder;
		public int PEda;
		public int Bun;
		public string Code;
		public string Hokan;
		public decimal TanaZen;
		public decimal ZaikTana;
		public string Seiban;			// 製番No.(先行工程の製番)
		public int BEda;				// 
		public string fromPS;			//手配システム区分(P)pcs,(S)sin　　デフォルトはp


		public string EResult;          //(20)EXPRESS処理結果:S:成功 E:失敗
		public int ZStatus;             //ステータス:

        // ダンドリ管理備考
        public string Note;

		/// <summary>
		/// Clear assigns all thirteen fields. ZStatus becomes 0 and EResult and Note become empty,
		/// so a cleared record holds no processing result.
		/// </summary>
		public void Clear()
		{
			POrder="";
			PEda=0;
			Bun=0;
			Code="";
			Hokan="";
			TanaZen=0;
			ZaikTana=0;
			Seiban="";			// 製番No.(先行工程の製番)
			BEda=0;
			EResult = "";       //(20)EXPRESS処理結果:S:成功 E:失敗
			ZStatus = 0;         //ステータス
			fromPS="";

            Note = "";
		}
	
		/// <summary>
		/// Returns a copy, so the status fields can be changed on the copy without affecting the
		/// source.
		/// </summary>
		public LotStockCount All
		{
			get { return this; }
		}
	}
		#endregion

	#region 売掛情報レコード構造体定義
	public struct TUrikRc
	{
		public string SOrder;
		public int SEda;
		public int Bun;
		public string Code;
		public string Name;
		public string Hokan;
		public string CCode;
		public string Cust;
		public string AKubu;
		public string AKubu2;
		public string FDate;
		public decimal APrice;
		public decimal Discount;
		public decimal Jitu;
		public decimal Jitu0;
		/// <summary>
		/// UriageGaku and Tax are stored as separate decimals. Nothing in this struct derives one
		/// from the other or from TaxRate, so callers must keep them consistent themselves.
		/// </summary>
		public decimal UriageGaku;
		public decimal Tax;
		public string Nouba;
		public string LotName;
		public string POrder;
		public int PEda;
		public int KBan;
		public int PBun;
		public int Keiri;
		public int Himoku;
		public int GakuJ;

		public decimal TaxRate;
		public string Note;

		/// <summary>
		/// Clear resets every one of the struct's fields, including TaxRate and Discount, to 0 or
		/// an empty string.
		/// </summary>
		public void Clear()
		{
			SOrder="";
			SEda=0;
			Bun=0;
			Code="";
			Name="";
			Hokan="";
			CCode="";
			Cust="";
			AKubu="";
			AKubu2="";
			FDate="";
			APrice=0;
			Discount=0;
			Jitu=0;
			Jitu0=0;
			UriageGaku=0;
			Tax=0;
			Nouba="";
			LotName="";
			POrder="";
			PEda=0;
			KBan=0;
			PBun=0;
			Keiri=0;
			Himoku=0;
			GakuJ=0;
			TaxRate=0;

			Note="";
		}
		public TUrikRc All
		{
			get { return this; }
		}
	}
		#endregion

	#region 売上情報レコード構造体定義
	/// <summary>
	/// The quantity and price fields TVol, Price and APrice sit next to the running totals
	/// SousuuOut and SouOutKinGaku. The struct stores all of them independently and computes none
	/// from the others.
	/// </summary>
	public struct SalesPriceRecord
	{
		public int BID;
		public string Code;
		public string CCode;
		public string Cust;
		public string TDate;
		public string EDate;
		public decimal TVol;
		public decimal Price;
		public decimal APrice;
		
		public decimal TaxRate;
		public int TaxKubu;

		public decimal SousuuOut;		// 総数出荷数量
		public decimal SouOutKinGaku;	// 総数出荷金額
	
		public string FDate;
		public string Hokan;
		public string Note;
		public string SysNote;
		public decimal InputDate;
		public string InputUser;				// 更新者
		/// <summary>
		/// Unlike most Clear methods here, this one does not leave TDate, EDate and TaxKubu empty
		/// or zero. The two date strings get fixed non-empty values and TaxKubu becomes 1, so a
		/// cleared price record differs from default(SalesPriceRecord), which has null strings and
		/// TaxKubu 0.
		/// </summary>
		public void Clear()
		{
			BID=0;
			Code="";
			CCode="";
			Cust="";
			TDate="000000011";
			EDate="999999991";
			TVol=0;
			Price=0;
			APrice=0;
			
			TaxRate=0;
			TaxKubu=1;

			SousuuOut	= 0;
			
			SouOutKinGaku = 0;

			FDate="";
			Hokan="";
			Note="";
			SysNote="";
			InputDate=0;
			InputUser="";				
		}

		public SalesPriceRecord All
		{
			get { return this; }
		}
	}
	#endregion

	#region 再引当ロット情報ファイルレコード構造体定義
	/// <summary>
	/// Y4MMDD and SDate hold dates as strings. Nothing here checks their format, so whatever the
	/// caller assigns is kept unchanged.
	/// </summary>
	public struct ComponentDailyVolume
	{
		public string Compo;
		public string Y4MMDD;
		public decimal Vol;
		public string SDate;

		public void Clear()
		{
			Compo="";
			Y4MMDD="";
			Vol=0;
			SDate="";
		}

		public ComponentDailyVolume All
		{
			get { return this; }
		}
	}
	#endregion

	#region 完品在庫ファイルレコード構造体定義(2005/9より適用)
	public struct TKanpRc
	{
		public int MID;
		public string Code;
		public string Bumo;
		public decimal Zaik;
		public decimal StZaik;
		public decimal Furyou;
		public decimal HZan;
		public decimal Need;
		public decimal MiOrikomi;
		public decimal SVol;		//１(2005/9時点では未対応)
		public decimal KVol;		//２(2005/9時点では未対応)
		public string NDate;
		public string Note;
		public string SysNote;
		public decimal InputDate;
		public string InputUser;				// 更新者

		/// <summary>
		/// Clear empties Bumo. MonthlyStockBalance.Clear instead takes Bumo from a network default,
		/// so the two stock records start with different department values after clearing.
		/// </summary>
		public void Clear()
		{
			MID=0;
			Code="";
			Bumo="";
			Zaik=0;
			StZaik=0;
			Furyou=0;
			HZan=0;
			Need=0;
			MiOrikomi=0;
			SVol=0;
			KVol=0;
			NDate="";			
			Note="";
			SysNote="";
			InputDate=0;
			InputUser="";				
	
		}

		public TKanpRc All
		{
			get { return this; }
		}
	}
	#endregion

	#region 完品在庫ファイルレコード構造体定義
    public struct MonthlyStockBalance
    {
        public string Code;
        public string Bumo;
        public decimal Zaik;
        public decimal StZaik;
        public decimal Furyou;
        public decimal HZan;
        public decimal Hiki;
        public decimal HVol;
        public decimal SVol;
        public decimal KVol;
        public string NDate;
        public decimal InputDate;
        public string InputUser;// 更新者

        /// <summary>
        /// Clear is the only way this struct gets its department value.
        /// default(MonthlyStockBalance) leaves Bumo null until Clear runs.
        /// </summary>
        public void Clear()
        {
            Code = "";
            // The department default comes from AppStartup.Network at the moment Clear runs.
            // That value must be loaded first, and clearing before startup finishes gives whatever
            // it held then.
            Bumo = AppStartup.Network.DefaultBumo;
            Zaik = 0;
            StZaik = 0;
            Furyou = 0;
            HZan = 0;
            Hiki = 0;
            HVol = 0;
            SVol = 0;
            KVol = 0;
            NDate = "";
            InputDate = 0;
            InputUser = "";
        }

        public MonthlyStockBalance All
        {
            get { return this; }
        }
    }
	#endregion

	#region 入金情報レコード構造体定義
	/// <summary>
	/// Amount and Charge are separate decimals, and the struct does not net one against the other.
	/// Any combined figure is left to the caller.
	/// </summary>
	public struct PaymentReceipt
	{
		public string NNum;
		public int NEda;
		public string SkyOrder;
		public int SkyEda;
		public string PDate;
		public string Cust;
		public string Hito;
		public string NKubu;
		public string Bank;
		public string Bill;
		public string BDate;
		public decimal Amount;
		public decimal Charge;
		public string SMonth;
		public string Note;
		public string SysNote;
		public decimal InputDate;
		public string InputUser;				// 更新者
		/// <summary>
		/// Clear assigns all eighteen fields, so a reused PaymentReceipt keeps no previous amounts,
		/// dates or references.
		/// </summary>
		public void Clear()
		{
			NNum="";
			SkyOrder="";
			SkyEda=0;
			NEda=0;
			PDate="";
			Cust="";
			Hito="";
			NKubu="";
			Bank="";
			Bill="";
			BDate="";
			Amount=0;
			Charge=0;
			SMonth="";
			Note="";
			SysNote="";
			InputDate=0;

			InputUser="";				
		}

		public PaymentReceipt All
		{
			get { return this; }
		}
	}
	#endregion

	#region 銀行情報ファイルレコード構造体定義
	public struct TBankRc
	{
		public string Bank;
		public string ANum;
		public string GName;
		public string NName;
		public string GKubu;
		public string Note;
		public string SysNote;
		public decimal InputDate;
		public string InputUser;				// 更新者

		/// <summary>
		/// Clear gives every string field an empty value and InputDate 0, so a cleared bank record
		/// can be compared or concatenated without null checks.
		/// </summary>
		public void Clear()
		{
			Bank="";
			ANum="";
			GName="";
			NName="";
			GKubu="";
			Note="";
			SysNote="";
			InputDate=0;
			InputUser="";
		}

		public TBankRc All
		{
			get { return this; }
		}
	}
	#endregion

	#region ユーザパス情報レコード構造体定義
	public struct TUserRc
	{
		public string QID;
		public string SystemName;
		public string Func;
		public string IDate;
		public string Note;
		public decimal InputDate;
		public string InputUser;
		public string Title;	// 承認者

		/// <summary>
		/// Clear also empties Title, so a cleared user record names no approver.
		/// </summary>
		public void Clear()
		{
			QID="";
			SystemName="";
			Func="";
			IDate="";
			Note="";
			InputDate=0;
			InputUser="";	
			Title="";
		}

		public TUserRc All
		{
			get { return this; }
		}
	}
	#endregion

	#region 予定情報レコード構造体定義
	public struct TYoteRc
	{
		public string PID;
		public string QID;
		public string Func;
		public string IDate;
		public string Note;
		public string Taiou;        // 予定情報用承認対応処理
		public decimal InputDate;
		public string InputUser;				// 更新者

		/// <summary>
		/// Clear also resets Taiou with the other strings.
		/// </summary>
		public void Clear()
		{
			PID="";
			QID="";
			Func="";
			IDate="";
			Note="";
			Taiou="";               // 予定情報用承認対応処理
			InputDate=0;
			InputUser="";			
		}

		public TYoteRc All
		{
			get { return this; }
		}
	}
	#endregion

	#region 完成品日程モニタリング用検索情報レコード構造体定義
	public struct SearchCriteria
	{
		public string Code;
		public string Flag;
		public string UserID;

		/// <summary>
		/// Clear sets all three criteria to empty. Under the default field-by-field
		/// ValueType.Equals, two cleared SearchCriteria therefore compare equal.
		/// </summary>
		public void Clear()
		{
			Code="";
			Flag="";	
			UserID="";
		}

		public SearchCriteria All
		{
			get { return this; }
		}
	}
	#endregion

	#region コンテナファイルレコード構造体定義(2005/9より適用)
	public struct TContRc
	{
		public string UserID;
		public int GroupLevel;
		public string Section;
		public string Entry;
		public string CKey;
		public string StrVal;
		public decimal FloatVal;
		public int IntVal;
		public string TextVal;
		public decimal InputDate;
		public string InputUser;				// 更新者

		/// <summary>
		/// TContRc has the same field layout as TMngeRc, but its Clear sets UserID, Section and
		/// Entry to empty strings instead of the named values TMngeRc.Clear uses.
		/// </summary>
		public void Clear()
		{
			UserID="";
			GroupLevel=0;
			Section="";
			Entry="";
			CKey="";
			StrVal="";
			FloatVal=0;
			IntVal=0;
			TextVal="";
			InputDate=0;
			InputUser="";	
	
		}
		
		public TContRc All
		{
			get { return this; }
		}
	}
	#endregion

	#region 設定管理ファイルレコード構造体定義
	public struct TMngeRc
	{
		public string UserID;		//ユーザID('NONE'でユーザを識別しない)
		public int GroupLevel;	//グループレベル
		public string Section;		//セクション(機能ごとに分ける)
		//---DCB専用---
		public string Entry;		//項目名
		public string CKey;			//キー
		//--------------
		public string StrVal;		//文字列値
		public decimal FloatVal;		//数値
		public int IntVal;			//整数値
		public string TextVal;		//メモ内容
		public decimal InputDate;		//入力日時
		public string InputUser;			//入力者

		/// <summary>
		/// Clear fills Entry with "NONE" and Section with "GENERAL" instead of empty strings, so a
		/// freshly cleared TMngeRc already carries usable key values. Code that builds a settings
		/// key from it without setting these fields gets those defaults.
		/// </summary>
		public void Clear()
		{
			UserID="NONE";
			GroupLevel=0;
			Section="GENERAL";
			Entry="NONE";
			CKey="";
			StrVal="";
			FloatVal=0;
			IntVal=0;
			TextVal="";
			InputDate=0;
			InputUser="";
		}
		
		public TMngeRc All
		{
			get { return this; }
		}
	}
	#endregion

	#region 辞書ファイルレコード構造体定義
	public struct TDictRc
	{
        public string Lng;          //言語識別("JP" or "EN")
        public int DID;			    //文字列ID
        public string TxtVal;		//文字列値
        public string Chng;		    //単語ごと区切り否(0:区切らない、1:区切る)
        public decimal InputDate;   //入力日時
        public string InputUser;    //入力者

		/// <summary>
		/// Clear empties Lng and Chng rather than choosing one of the values listed in their field
		/// comments, so a cleared entry has neither set until the caller assigns them.
		/// </summary>
		public void Clear()
		{
            Lng="";
            DID=0;
            TxtVal="";
            Chng="";
            InputDate=0;
            InputUser="";
		}

        public TDictRc All
		{
			get { return this; }
		}
	}
	#endregion

	#region 項目管理ファイルレコード構造体定義
	public struct TEfldRc
	{
		public string UserID;		    //ユーザID(空欄でユーザを識別しない)
		public int GroupLevel;	        //グループレベル
		public string Lang;			    //言語識別("JP" or "EN")
		public string Form;			    //画面ID(フォーム名称)
		public int DataNum;		        //画面毎通し番号
		public string Field;	        //項目ID
		public string Caption;		    //表示文言
		public string DefVal;		    //初期値
		public int Seq;			        //表示順序
		public int TabOrder;		    //TabOrder
		public int DoDisp;	            //項目表示
		public int ROnly;	            //入力可／不可
		public int FontSize;		    //フォントサイズ
		public int ImeMode;		        //IMEモード
		public int LineCount;		    //テキストボックスの行数
		public int GrdPullDown;			//グリッドのプルダウンの列幅(パーセント)
		public int LabelUpper;		    //ラベル大文字小文字区分
		public int HalfSize;		    //半角全角区分指定
		public string BColor;		    //背景色
		public string FColor;		    //文字色
		public string DropDown;		    //プルダウン内容
		public int FieldType;		    //入力項目属性( 0-テキストフィールド　1-日付フィールド　2-数値フィールド　3-テキストエリア)
		public int BtnType;		        //ボタンタイプ
		public int Required;            //必須項目
        public string Hint;             //ヒント補足
        public int Width;               //コントロールサイズ(px)
        public string UserSql;          //ユーザスキーマ
        public decimal InputDate;       //入力日時
        public string InputUser;        //入力者

		/// <summary>
		/// Clear sets every numeric layout attribute to 0. Undifined below sets most of them to -1
		/// instead, so records from the two methods can be told apart by these values.
		/// </summary>
		public void Clear()
		{
			UserID="";			
			GroupLevel=0;   	
			Lang="";			
			Form="";			
			DataNum=0;		    
			Field="";			
			Caption="";			
			DefVal="";			
			Seq=0;				
			TabOrder=0;		    
			DoDisp=0;           
			ROnly=0;			
			FontSize=0;		    
			ImeMode=0;			
			LineCount=0;		
			GrdPullDown=0;		    
			LabelUpper=0;		
			HalfSize=0;		    
			BColor="";			
			FColor="";			
			DropDown="";		
			FieldType=0;		    
			BtnType=0;			
			Required=0;			
            Hint="";            
            Width=0;            
            UserSql="";         
            InputDate=0;        
            InputUser="";       
		}

        /// <summary>
        /// Undifined builds a field definition from the current user and language plus the form,
        /// number, field name and caption passed in. It sets fixed values for the remaining
        /// attributes, not copying anything from an existing record.
        /// </summary>
        public void Undifined(String FormName, int gNum, String FieldName, String Title)
        {
            // UserID and Lang are read from AppGlobals.MyUserID and MessageTranslator.ReadLanguage
            // when this runs. ToUpper throws a NullReferenceException if ReadLanguage or FormName
            // is null, so both must be set before the call.
            UserID = AppGlobals.MyUserID;
            GroupLevel = -99;
            Lang = MessageTranslator.ReadLanguage.ToUpper();
            // Only Form is upper-cased, using the current culture; Field and Caption are stored as
            // passed. For example, Undifined("frmOrder", 3, "txtCode", "Code") gives Form
            // "FRMORDER", DataNum 3, Field "txtCode" and Caption "Code".
            Form = FormName.ToUpper();
            DataNum = gNum; ;
            Field = FieldName;
            Caption = Title;
            DefVal = "";
            // Seq becomes 999 and GroupLevel -99. The attributes from TabOrder through Width
            // become -1 rather than the 0 that Clear uses.
            Seq = 999;
            TabOrder = -1;
            DoDisp = -1;
            ROnly = -1;
            FontSize = -1;
            ImeMode = -1;
            LineCount = -1;
            GrdPullDown = -1;
            LabelUpper = -1;
            HalfSize = -1;
            BColor = "";
            DropDown = "";
            FieldType = -1;
            BtnType = -1;
            Required = -1;
            Hint = "";
            Width = -1;
            UserSql = "";
            InputDate = 0;
            InputUser = "";
        }

	}
	#endregion

	#region ユーザ用DB項目定義レコード定義
	/// <summary>
	/// TUfldRc has Clear but no All property. A copy is still made by plain assignment, since it is
	/// a struct.
	/// </summary>
	public struct TUfldRc
	{
		public string TName;
		public string Field;
		public string UserSql;
		public decimal InputDate;
		public string InputUser;				// 更新者

		public void Clear()
		{
			TName="";
			Field="";
			UserSql="";
			InputDate=0;
			InputUser="";		
		}
	}
	#endregion

	#region 動的フォームフォーム情報レコード定義
	/// <summary>
	/// EditorFormDefinition, like TUfldRc and TETabRc, has no All property, so copies come from
	/// plain assignment.
	/// </summary>
	public struct EditorFormDefinition
	{
		public string FormName;
		public string FormTitle;
		public int FormType;
		public string Container;
		public int Seq;
		public int FormID;
		public decimal InputDate;
		public string InputUser;				// 更新者

		public void Clear()
		{
			FormName="";
            FormTitle="";
			FormType=0;
			Seq=0;
			FormID=0;
			InputDate=0;
			InputUser="";		
		}
	}
	#endregion

	#region 動的フォームタブ情報レコード定義
	/// <summary>
	/// A query is held in parts (SelectStr, FromStr, WhereStr, GroupByStr, OrderByStr, UnionStr).
	/// The struct only stores them and neither joins nor checks them, so assembling them in clause
	/// order is the caller's job.
	/// </summary>
	public struct TETabRc
	{
		public string FormName;
		public int TabNum;
		public string TabTitle;
		public string MainTable;
		public string SelectStr;
		public string FromStr;
		public string WhereStr;
		public string GroupByStr;
		public string OrderByStr;
		public string UnionStr;
		public decimal InputDate;
		public string InputUser;				// 更新者

		/// <summary>
		/// Clear empties every query part, so a caller joining the parts of a cleared tab gets
		/// empty pieces rather than null ones.
		/// </summary>
		public void Clear()
		{
			FormName="";
			TabNum=0;
			TabTitle="";
			MainTable="";
			SelectStr="";
			FromStr="";
			WhereStr="";
			GroupByStr="";
			OrderByStr="";
			UnionStr="";
			InputDate=0;
			InputUser="";		
		}
	}
	#endregion

	#region たまごっちレコード定義
	public struct TGameRc
	{
		public string FormName;
		public string UserName;
		public string DesName;
		public string Obj;
		public string Capt;
		public string PField;
		public int XPos;
		public int YPos;
		public int Wid;
		public int Hei;
		public int FSize;
		public int Color;
		public string Note;
		public int TabO;
		public decimal InputDate;
		public string InputUser;

		/// <summary>
		/// Clear zeroes XPos, YPos, Wid and Hei, which places a cleared object at the origin with
		/// zero size.
		/// </summary>
		public void Clear()
		{
			FormName="";
			UserName="";
			DesName="";
			Obj="";
			Capt="";
			PField="";
			XPos=0;
			YPos=0;
			Wid=0;
			Hei=0;
			FSize=0;
			Color=0;
			Note="";
			TabO=0;
			InputDate=0;
			InputUser="";		
		}

		public TGameRc All
		{
			get { return this; }
		}
	}
	#endregion

	#region ホストファイルレコード定義
	/// <summary>
	/// THostRc carries three state strings (DState, ComState, RefState), a command and status,
	/// requested and answered quantities and dates, and error fields. TerminalReceipt has a similar
	/// but separate layout, so moving data between the two means copying field by field.
	/// </summary>
	public struct THostRc
	{
		public string DState;
		public string ComState;
		public string RefState;
		public string Cmmd;
		public int RStatus;
		public string Code;
		public string VCode;
		public string JCode;
		public string WCode;
		public string WName;
		public decimal RCVol;
		public decimal ACVol;
		public string RNDate;
		public string ANDate;
		public decimal APrice;
		public decimal RDateTime;
		public decimal ADateTime;
		public string Vendor;
		public string VendorName;
		public string AHito;
		public string POrder;
		public int PEda;
		public int KBan;
		public int IBan;
		public int WID;
		public string OrgNum;
		public string Hokan;
		public string Bumo;
		public string BumoName;
		public string RHito;
		public int Ema;
		public string YDate;
		public string IDate;
		public decimal TJitu;		// 引当計画時実行時間
		public decimal TJituM;		// ロット計画時実行時間
		public string Rev;
		public string Opt;
		public string Seiban;
		public int BEda;
		public decimal Price;
		public decimal HachuuGaku;
		public string Curre;
		public string Note;
		public string SysNote;
		public string AnsErr;
		public string ErrState;
		public string AttachFile;
		public string TranFile;
		public string RequestAgain;
		public decimal MVol;
		public decimal RMVol;
		public decimal InputDate;
		public string InputUser;			// 更新者

		/// <summary>
		/// Clear sets most strings to empty. RequestAgain is the exception and gets a fixed
		/// non-empty value, the same one TerminalReceipt.Clear uses, so both record types start
		/// with a matching RequestAgain.
		/// </summary>
		public void Clear()
		{
			DState="";
			ComState="";
			RefState="";
			Cmmd="";
			RStatus=0;
			Code="";
			VCode="";
			JCode="";
			WCode="";
			WName="";
			RCVol=0;
			ACVol=0;
			RNDate="";
			ANDate="";
			APrice=0;
			RDateTime=0;
			ADateTime=0;
			Vendor="";
			VendorName="";
			AHito="";
			POrder="";
			PEda=0;
			KBan=0;
			IBan=0;
			WID=0;			
			OrgNum="";
			Hokan="";
			Bumo="";
			BumoName="";
			RHito="";
			Ema=0;
			YDate="";
			IDate="";
			TJitu=0;		
			TJituM=0;
			Rev="";
			Opt="";			
			Seiban="";
			BEda=0;
			Price=0;
			HachuuGaku=0;
			Curre="";
			Note="";
			SysNote="";
			AnsErr="";
			ErrState="";
			AttachFile="";
			TranFile="";
			RequestAgain="0Frst";
			MVol=0;
			RMVol=0;
			InputDate=0;
			InputUser="";	
		}
		public THostRc All
		{
			get{return this;}
		}
	}


	#endregion

	#region 発注書・計画書ファイルレコード定義
	/// <summary>
	/// Current and previous values are kept in pairs: RCVol with LastRCVol, RNDate with LastRNDate.
	/// After Clear both halves of each pair read 0 or empty and are equal.
	/// </summary>
	public struct HostForecast
	{
		public string DState;
		public string ComState;
		public string Cmmd;
		public string Code;
		public string VCode;
		public decimal KVol;
		public decimal RCVol;
		public decimal LastRCVol;
		public string RNDate;
		public string LastRNDate;
		public decimal RDateTime;
		public string Vendor;
		public string VendorName;
		public string POrder;
		public string Hokan;
		public string Bumo;
		public string BumoName;
		public string NextBumo;
		public string NextBumoName;
		public string RHito;
		public string DDate;
		public string AttachFile;
		public string Note;
		public string SysNote;
		public decimal InputDate;
		public string InputUser;			// 更新者

		public void Clear()
		{
			DState="";
			ComState="";
			Cmmd="";
			Code="";
			VCode="";
			KVol=0;
			RCVol=0;
			LastRCVol=0;
			RNDate="";
			LastRNDate="";
			RDateTime=0;
			Vendor="";
			VendorName="";
			POrder="";
			Hokan="";
			Bumo="";
			BumoName="";
			// NextBumo is taken from AppGlobals.NotNextBumo when Clear runs, not left empty. That
			// global must be set before forecasts are cleared, or they start with whatever it
			// held.
			NextBumo=AppGlobals.NotNextBumo;
			NextBumoName="";
			RHito="";
			DDate="";
			AttachFile="";
			Note="";
			SysNote="";
			InputDate=0;
			InputUser="";	
		}
		public HostForecast All
		{
			get{return this;}
		}
	}
	#endregion

	#region 端末ファイルレコード定義
	/// <summary>
	/// TerminalReceipt shares most of its fields with THostRc but adds CCode, Name, Cust, CustName,
	/// Nouba and NoubaName, and it lacks Hokan, MVol and RMVol.
	/// </summary>
	public struct TerminalReceipt
	{
		public string DState;
		public string ComState;
		public string RefState;
		public string Cmmd;
		public int RStatus;
		public string Code;
		public string CCode;
		public string Name;
		public string JCode;
		public string WCode;
		public string WName;
		public decimal RCVol;
		public decimal ACVol;
		public string RNDate;
		public string ANDate;
		public decimal APrice;
		public decimal RDateTime;
		public decimal ADateTime;
		public string Cust;
		public string CustName;
		public string POrder;
		public int PEda;
		public int KBan;
		public int IBan;
		public int WID;
		public string OrgNum;
		public string Bumo;
		public string BumoName;
		public string RHito;
		public string Nouba;
		public string NoubaName;
		public string Vendor;
		public string VendorName;
		public string AHito;
		public int Ema;
		public string IDate;
		public decimal TJitu;
		public decimal TJituM;		// ロット計画時実行時間
		public string YDate;
		public string Rev;
		public string Opt;
		public string Seiban;
		public int BEda;
		public decimal Price;
		public decimal HachuuGaku;
		public string Curre;
		public string Note;
		public string SysNote;
		public string AnsErr;
		public string ErrState;
		public string AttachFile;
		public string TranFile;
		public string RequestAgain;
		public decimal InputDate;
		public string InputUser;			// 更新者
		public void Clear()
		{
			DState="";
			ComState="";
			RefState="";
			Cmmd="";
			RStatus=0;
			Code="";
			CCode="";
			Name="";
			JCode="";
			WCode="";
			WName="";
			RCVol=0;
			ACVol=0;
			RNDate="";
			ANDate="";
			APrice=0;
			RDateTime=0;
			ADateTime=0;
			Cust="";
			CustName="";
			POrder="";
			PEda=0;
			KBan=0;
			IBan=0;
			WID=0;			
			OrgNum="";	
			Bumo="";
			BumoName="";
			RHito="";
			Nouba="";
			NoubaName="";
			Vendor="";
			VendorName="";
			AHito="";
			Ema=0;
			IDate="";
			TJitu=0;		
			TJituM=0;
			YDate="";
			Rev="";
			Opt="";			
			Seiban="";
			BEda=0;
			Price=0;
			HachuuGaku=0;
			Curre="";
			Note="";
			SysNote="";
			AnsErr="";
			ErrState="";
			AttachFile="";
			TranFile="";
			// This is the same fixed starting value THostRc.Clear gives RequestAgain.
			RequestAgain="0Frst";			
			InputDate=0;
			InputUser="";	
		}
		public TerminalReceipt All
		{
			get{return this;}
		}
	}
	#endregion

	#region 納入日変更ファイルレコード定義
	/// <summary>
	/// TerminalForecast is close in layout to HostForecast but adds RefState, Name and the customer
	/// and Nouba fields, and it has no NextBumo. Its Clear therefore reads no global value.
	/// </summary>
	public struct TerminalForecast
	{
		public string DState;
		public string ComState;
		public string RefState;
		public string Cmmd;
		public string Code;
		public string Name;
		public decimal KVol;
		public decimal RCVol;
		public decimal LastRCVol;
		public string RNDate;
		public string LastRNDate;
		public decimal RDateTime;
		public string Cust;
		public string CustName;
		public string POrder;
		public string Bumo;
		public string BumoName;
		public string RHito;
		public string Nouba;
		public string NoubaName;
		public string Vendor;
		public string VendorName;
		public string AHito;
		public string DDate;
		public string TranFile;
		public string Note;
		public string SysNote;
		public decimal InputDate;
		public string InputUser;			// 更新者

		public void Clear()
		{
			DState="";
			ComState="";
			RefState="";
			Cmmd="";
			Code="";
			Name="";
			KVol=0;
			RCVol=0;
			LastRCVol=0;
			RNDate="";
			LastRNDate="";
			RDateTime=0;
			Cust="";
			CustName="";
			POrder="";
			Bumo="";
			BumoName="";
			RHito="";
			Nouba="";
			NoubaName="";
			Vendor="";
			VendorName="";
			AHito="";
			DDate="";
			TranFile="";
			Note="";
			SysNote="";
			InputDate=0;
			InputUser="";	
		}
		public TerminalForecast All
		{
			get{return this;}
		}
	}
	#endregion
	#region 原価引
	/// <summary>
	/// The three price decimals APrice, STPrice and SAPrice and the Hiki/HikiGaku pair are stored
	/// independently. Nothing here derives one from another.
	/// </summary>
	public struct ProductionCostItem
	{
		public string Code;
		public decimal Kansei;
		public decimal Kakouhi;
		public decimal Hiki;
		public decimal HikiGaku;
		public decimal APrice;
		public decimal STPrice;
		public decimal SAPrice;
		public string POrder;
		public int PEda;
		public int KBan;
		public int Himoku;
		public string ActVendor;
		public string PlnVendor;
		public string KCode;
		public string Hokan;
		public string AKubu;
		public string AKubu2;
		public string Note;
		public string FDate;

		public void Clear()
		{
			Code="";
			Kansei=0;
			Kakouhi=0;
			Hiki=0;
			HikiGaku=0;
			APrice=0;
			STPrice=0;
			SAPrice=0;
			POrder="";
			PEda=0;
			KBan=0;
			Himoku=0;
			ActVendor="";
			PlnVendor="";
			KCode="";
			Hokan="";
			AKubu="";
			AKubu2="";
			Note="";
			FDate="";
		}
		public ProductionCostItem All
		{
			get{return this;}
		}
	}
	#endregion
	#region 原価振
	/// <summary>
	/// ProductionCostLot keeps planned figures (ATank through LOBut) next to actual figures (SGaku
	/// through Rate), each as its own decimal. Any comparison between plan and actual is done by
	/// callers.
	/// </summary>
	public struct ProductionCostLot
	{
		public int LID;
		public string Tree;
		public string POrder;
		public int PEda;
		public int Bun;
		public string OyaCode;
		public string iPOrder;
		public int ParentLineNo;
		public int ParentSplitNo;
		public string Code;
		public string Bumo;
		public string Vendor;
		public int Himoku;
		public string fromPS;
		public string AKubu;
		public string AKubu2;
		public decimal Jitu0;
		public decimal Vol;			// 完成数量
		public decimal ATank;	//計画-タンク
		public decimal AGaku;	//計画-額
		public decimal ATime;	//計画-時間
		public decimal ADTime;	//計画-段取時間
        public decimal VMTime;	//計画-VM時間
		public decimal ARate;	//計画-単価
		public decimal LOBut;	//計画-ロスなし部品数
		public decimal SGaku;	//実績-額
		public decimal STime;	//実績-時間
		public decimal DTime;	//実績-段取時間
		public decimal Rate;	//実績-単価
		public string LotName;
		public string FDate;
		public string Note;
		public string MK;

		/// <summary>
		/// Clear sets each identifier it names to empty or 0 and zeroes the planned and actual
		/// figures it lists. This is what lets one instance be reused from lot to lot.
		/// </summary>
		public void Clear()
		{
			LID=0;
			Tree="";
			POrder="";
			PEda=0;
			Bun=0;
			OyaCode="";
			iPOrder="";
			ParentLineNo=0;
			ParentSplitNo=0;
			Code="";
			Bumo="";
			Vendor="";
			Himoku=0;
			fromPS="";
			AKubu="";
			AKubu2="";
			Jitu0=0;
			Vol=0;			// 完成数量
			ATank=0;	//計画-タンク
			AGaku=0;	//計画-額
			ATime=0;	//計画-時間
			ADTime=0;	//計画-段取時間
			ARate=0;	//計画-単価
			LOBut=0;	//計画-ロスなし部品数
			SGaku=0;	//実績-額
			STime=0;	//実績-時間
			DTime=0;	//実績-段取時間
			Rate=0;	//実績-単価
			LotName="";
			FDate="";
			Note="";
			MK="";
		}
		public ProductionCostLot All
		{
			get{return this;}
		}
	}
	#endregion
	#region 原価差
	/// <summary>
	/// Quantities and amounts come in pairs (Zenzan/ZenzanGaku, Harai/HaraiGaku, Hiki/HikiGaku,
	/// Uri/UriGaku, Other/OtherGaku, Zaik/ZaikGaku) held as independent decimals. Rieki is stored
	/// as given, not computed from them here.
	/// </summary>
	public struct ProductionCostSummary
	{
		public string Genka;
		public decimal Zenzan;
		public decimal ZenzanGaku;
		public decimal Harai;
		public decimal HaraiGaku;
		public decimal Kansei;
		public decimal Kakouhi;
		public decimal StKakouhi;
		public decimal SaKakouhi;
		public decimal Hiki;
		public decimal HikiGaku;
		public decimal Uri;
		public decimal UriGaku;
		public decimal StUriGaku;
		public decimal Rieki;
		public decimal Other;
		public decimal OtherGaku;
		public decimal Zaik;
		public decimal ZaikGaku;

		public string POrder;
		public int PEda;
		public int KBan;
		public string Code;
		public int Himoku;
		public string GKubu;
		public string KCode;
		public string Hokan;
		public string AKubu;
		public string AKubu2;
		public string Note;
		public string FDate;

		public void Clear()
		{
			// Genka starts from AppStartup.Network.DefaultBumo, the same source
			// MonthlyStockBalance.Clear uses for Bumo, so it holds whatever that setting contains
			// when Clear is called.
			Genka=AppStartup.Network.DefaultBumo;
			Zenzan=0;
			ZenzanGaku=0;
			Harai=0;
			HaraiGaku=0;
			Kansei=0;
			Kakouhi=0;
			StKakouhi=0;
			SaKakouhi=0;
			Hiki=0;
			HikiGaku=0;
			Uri=0;
			UriGaku=0;
			StUriGaku=0;
			Rieki=0;
			Other=0;
			OtherGaku=0;
			Zaik=0;
			ZaikGaku=0;

			POrder="";
			PEda=0;
			KBan=0;
			Code="";
			Himoku=0;

			GKubu="";
			KCode="";
			Hokan="";
			AKubu="";
			AKubu2="";
			Note="";
			FDate="";
		}
		/// <summary>
		/// Returns a copy of the summary, so changing totals on it leaves the original record
		/// unchanged.
		/// </summary>
		public ProductionCostSummary All
		{
			get{return this;}
		}
	}
	#endregion
}
