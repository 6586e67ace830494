/*
 * Defines the columns and SQL of a view over slip order lines with KBAN 0, each row extended with
 * the parent order line it is linked to, the names of both lines' items and sections, and the
 * linked quantity. setFieldAll gives every column a translated caption, type, length and null
 * rules. ViewSelect returns the SQL whose column aliases line up with those fields. The
 * constructor names the view and marks it as a view transaction.
 */
using System;
using System.Windows.Forms;
namespace AlneNix{
	public class OrderLinkView:SelectView{
		/// <summary>
		/// base.setFieldAll runs first, then each field below is configured, every caption coming
		/// from MessageTranslator.TransMsg.
		/// </summary>
		public override void setFieldAll(){
			base.setFieldAll();
			// POrder takes its definition from Teigi.Slip.POrder, passing TFieldType.Unknown and
			// length 0 instead of an explicit type; OyaOrder, TJitu and NHVol are set up the same
			// way from their own source fields.
			POrder.SetFieldFromField(Teigi.Slip.POrder,MessageTranslator.TransMsg(3226),TFieldKind.UnKind,TFieldType.Unknown,0,0,false,null,TRequired.NullNG,TNotNull.NullNG,"","",TFieldTp.tpNon,0,null,ImeMode.NoControl,null,null,null,"",null,"");
			PEda.SetField(MessageTranslator.TransMsg(2278),TFieldKind.UnKind,TFieldType.Int,0,0,false,0,TRequired.NullNG,TNotNull.NullNG,"","",TFieldTp.tpNon,0,null,ImeMode.Off,"","","","",null,null);
			KBan.SetField(MessageTranslator.TransMsg(31799),TFieldKind.UnKind,TFieldType.Int,0,0,false,0,TRequired.NullNG,TNotNull.NullNG,"","",TFieldTp.tpNon,0,null,ImeMode.Off,"","","","",null,null);
			Code.SetField(MessageTranslator.TransMsg(1739),TFieldKind.UnKind,TFieldType.String,IdSource.CodeLen,0,false,null,TRequired.NullNG,TNotNull.NullNG,"","",TFieldTp.tpChkCode,0,null,ImeMode.Off,"","","","",null,null);
			// Name fields use StrName, IME on and TNotNull.NullOK; in ViewSelect their values come
			// from left joins to HeadTbl and SectTbl, so they can be null.
			Name.SetField(MessageTranslator.TransMsg(1740),TFieldKind.StrName,TFieldType.String,IdSource.NameLen,0,false,null,TRequired.NullNG,TNotNull.NullOK,"","",TFieldTp.tpNon,0,null,ImeMode.On,"","","","",null,null);
			// KVol's column alias in ViewSelect is taken from KVol.Name, not written as a literal.
			KVol.SetField(MessageTranslator.TransMsg(3227),TFieldKind.UnKind,TFieldType.Decimal,IdSource.NumKeta,0,false,0,TRequired.NullOK,TNotNull.NullOK,"","",TFieldTp.tpVol,0,null,ImeMode.Off,"","","","",null,null);
			// TJitu is the only field given a condition text, (TJITU<=KVOL), with message 1037
			// beside it, and the only one passing true in the seventh argument.
			TJitu.SetFieldFromField(Teigi.SAct.Jitu,MessageTranslator.TransMsg(3248),TFieldKind.UnKind,TFieldType.Unknown,0,0,true,0,TRequired.NullOK,TNotNull.NullOK,"(TJITU<=KVOL)","",TFieldTp.tpNon,0,null,ImeMode.NoControl,"",null,null,MessageTranslator.TransMsg(1037),null,"");
			Bumo.SetField(MessageTranslator.TransMsg(1916),TFieldKind.UnKind,TFieldType.String,IdSource.BumoLen,0,false,null,TRequired.NullOK,TNotNull.NullOK,"","",TFieldTp.tpChkCode,0,null,ImeMode.Off,"","","","",null,null);
			BumoName.SetField(MessageTranslator.TransMsg(3066),TFieldKind.StrName,TFieldType.String,IdSource.CompLen,0,false,null,TRequired.NullNG,TNotNull.NullOK,"","",TFieldTp.tpNon,0,null,ImeMode.On,"","","","",null,null);
			Vendor.SetField(MessageTranslator.TransMsg(13968),TFieldKind.UnKind,TFieldType.String,IdSource.BumoLen,0,false,null,TRequired.NullOK,TNotNull.NullOK,"","",TFieldTp.tpChkCode,0,null,ImeMode.Off,"","","","",null,null);
			VendorName.SetField(MessageTranslator.TransMsg(13969),TFieldKind.StrName,TFieldType.String,IdSource.CompLen,0,false,null,TRequired.NullNG,TNotNull.NullOK,"","",TFieldTp.tpNon,0,null,ImeMode.On,"","","","",null,null);
			// Allocated quantity is NullNG, unlike KVol. Its value comes from sp1.HVOL in
			// ViewSelect.
			HVol.SetField(MessageTranslator.TransMsg(3308),TFieldKind.UnKind,TFieldType.Decimal,IdSource.NumKeta,0,false,0,TRequired.NullNG,TNotNull.NullNG,"","",TFieldTp.tpVol,0,null,ImeMode.Off,"","","",MessageTranslator.TransMsg(15212),null,null);
			// OyaBumo and OyaVendor use tpNon, unlike Bumo and Vendor with tpChkCode, though both
			// pairs are joined to the same section table.
			OyaBumo.SetField(MessageTranslator.TransMsg(18204),TFieldKind.UnKind,TFieldType.String,IdSource.BumoLen,0,false,null,TRequired.NullOK,TNotNull.NullOK,"","",TFieldTp.tpNon,0,null,ImeMode.Off,"","","","",null,null);
			OyaBumoName.SetField(MessageTranslator.TransMsg(39331),TFieldKind.StrName,TFieldType.String,IdSource.CompLen,0,false,null,TRequired.NullNG,TNotNull.NullOK,"","",TFieldTp.tpNon,0,null,ImeMode.On,"","","","",null,null);
			OyaVendor.SetField(MessageTranslator.TransMsg(18205),TFieldKind.UnKind,TFieldType.String,IdSource.BumoLen,0,false,null,TRequired.NullOK,TNotNull.NullOK,"","",TFieldTp.tpNon,0,null,ImeMode.Off,"","","","",null,null);
			OyaVendorName.SetField(MessageTranslator.TransMsg(39332),TFieldKind.StrName,TFieldType.String,IdSource.CompLen,0,false,null,TRequired.NullNG,TNotNull.NullOK,"","",TFieldTp.tpNon,0,null,ImeMode.On,"","","","",null,null);
			// Seiban and BEda come from sp1.SEIBAN and sp1.BEDA; the linked h.SEIBAN and h.BEDA
			// are returned as NSEIBAN and NBEDA, which no field here defines.
			Seiban.SetField(MessageTranslator.TransMsg(2277),TFieldKind.UnKind,TFieldType.String,IdSource.SeibanLen,0,false,null,TRequired.NullNG,TNotNull.NullNG,"","",TFieldTp.tpNon,0,null,ImeMode.Off,"","","","",null,null);
			BEda.SetField(MessageTranslator.TransMsg(18206),TFieldKind.UnKind,TFieldType.Int,0,0,false,0,TRequired.NullNG,TNotNull.NullNG,"","",TFieldTp.tpNon,0,null,ImeMode.Off,"","","","",null,null);
			// OyaOrder, OyaEda and OyaCode are filled through left joins on h and sp2, so they are
			// null for an order line without a link row.
			OyaOrder.SetFieldFromField(Teigi.Slip.POrder,MessageTranslator.TransMsg(18207),TFieldKind.UnKind,TFieldType.Unknown,0,0,false,null,TRequired.NullNG,TNotNull.NullNG,"","",TFieldTp.tpNon,0,null,ImeMode.NoControl,null,null,null,"",null,"");
			OyaEda.SetField(MessageTranslator.TransMsg(18208),TFieldKind.UnKind,TFieldType.Int,0,0,false,0,TRequired.NullNG,TNotNull.NullNG,"","",TFieldTp.tpNon,0,null,ImeMode.Off,"","","","",null,null);
			OyaCode.SetField(MessageTranslator.TransMsg(18209),TFieldKind.UnKind,TFieldType.String,IdSource.CodeLen,0,false,null,TRequired.NullNG,TNotNull.NullNG,"","",TFieldTp.tpChkCode,0,null,ImeMode.Off,"","","","",null,null);
			OyaName.SetField(MessageTranslator.TransMsg(39333),TFieldKind.StrName,TFieldType.String,IdSource.NameLen,0,false,null,TRequired.NullNG,TNotNull.NullOK,"","",TFieldTp.tpNon,0,null,ImeMode.On,"","","","",null,null);
			// NDate is a 9-character string tagged tpDate, not a date type; its value is
			// sp1.NDATE.
			NDate.SetField(MessageTranslator.TransMsg(3249),TFieldKind.UnKind,TFieldType.String,9,0,false,null,TRequired.NullOK,TNotNull.NullOK,"","",TFieldTp.tpDate,0,null,ImeMode.Off,"","","","",null,null);
			// NHVol is based on Teigi.TempFieldDefs.KVol and tagged tpZaik; ViewSelect turns a
			// missing link quantity into 0.
			NHVol.SetFieldFromField(Teigi.TempFieldDefs.KVol,MessageTranslator.TransMsg(39334),TFieldKind.UnKind,TFieldType.Unknown,0,0,false,0,TRequired.NullNG,TNotNull.NullOK,"","",TFieldTp.tpZaik,0,null,ImeMode.NoControl,"",null,null,"",null,"");
		}
		public override void Init(){
			base.Init();
		}
		/// <summary>
		/// Field initializers run before any base constructor, so these FieldDef objects exist even
		/// if SelectView calls setFieldAll while constructing.
		/// </summary>
		public FieldDef POrder=new FieldDef();
		public FieldDef PEda=new FieldDef();
		public FieldDef KBan=new FieldDef();
		public FieldDef Code=new FieldDef();
		public FieldDef Name=new FieldDef();
		public FieldDef KVol=new FieldDef();
		public FieldDef TJitu=new FieldDef();
		public FieldDef Bumo=new FieldDef();
		public FieldDef BumoName=new FieldDef();
		public FieldDef Vendor=new FieldDef();
		public FieldDef VendorName=new FieldDef();
		public FieldDef HVol=new FieldDef();
		public FieldDef OyaBumo=new FieldDef();
		public FieldDef OyaBumoName=new FieldDef();
		public FieldDef OyaVendor=new FieldDef();
		public FieldDef OyaVendorName=new FieldDef();
		public FieldDef Seiban=new FieldDef();
		public FieldDef BEda=new FieldDef();
		public FieldDef OyaOrder=new FieldDef();
		public FieldDef OyaEda=new FieldDef();
		public FieldDef OyaCode=new FieldDef();
		public FieldDef OyaName=new FieldDef();
		public FieldDef NDate=new FieldDef();
		public FieldDef NHVol=new FieldDef();
		/// <summary>
		/// Sets the view's name, its caption (message 32179) and the ViewTransaction kind; dbLib
		/// goes straight to SelectView.
		/// </summary>
		public OrderLinkView(SqlBuilder dbLib):base(dbLib){
			TableName="VATOK";
			TableCaption=MessageTranslator.TransMsg(32179);
			TableKind=TTableKind.ViewTransaction;
		}
		/// <summary>
		/// Each quantity cast appends Database.DecimalTypeSuffix(IdSource.PeriodVol), so KVOL,
		/// TJITU, HVOL and NHVOL all share one suffix. sb and sv resolve sp1's BUMO and VENDOR in
		/// SectTbl, ob and ov do the same for sp2, and hd and hd2 look up the two CODE names in
		/// HeadTbl.
		/// </summary>
		public override string ViewSelect{
			get{
				// Starts from slip lines sp1 with KBAN 0 and DOSEIBAN 1, 2 or 4. It left joins h,
				// a union of HikiTbl quantities summed per PORDER, PEDA, IPORDER, IEDA, SEIBAN and
				// BEDA, and LnkSTbl rows paired with LnkPTbl on SEIBAN and BEDA. h meets sp1
				// through IPORDER/IEDA, and h's PORDER/PEDA select the parent line sp2 with KBAN
				// 0. Because h can hold several rows for one sp1 line, such as one Hiki sum and
				// one link row, that line then appears once per matching row.
				return "Select sp1.PORDER,sp1.PEDA,sp1.KBAN,sp1.CODE,hd.NAME,sp1.BUMO,sb.BNAME as BUMONAME,sp1.VENDOR,sv.BNAME as VENDORNAME,cast(sp1.KVOL"+Database.DecimalTypeSuffix(IdSource.PeriodVol)+" as "+KVol.Name+",cast(sp1.TJITU"+Database.DecimalTypeSuffix(IdSource.PeriodVol)+"as TJITU,sp1.NDATE" +
				"\r\n,h.SEIBAN as NSEIBAN,h.BEDA as NBEDA" +
				"\r\n,sp1.SEIBAN,sp1.BEDA" +
				"\r\n,h.PORDER as OYAORDER,h.PEDA as OYAEDA,sp2.CODE as OYACODE,hd2.NAME as OYANAME,sp2.BUMO as OYABUMO,ob.BNAME as OYABUMONAME,sp2.VENDOR as OYAVENDOR ,ov.BNAME as OYAVENDORNAME " +
				"\r\n, cast(sp1.HVOL"+Database.DecimalTypeSuffix(IdSource.PeriodVol)+" as HVOL " +
				"\r\n,(case when h.KVOL is null then 0 else cast(h.KVOL"+Database.DecimalTypeSuffix(IdSource.PeriodVol)+" end) as NHVOL " +
				"\r\nFrom "+AppStartup.SlipTbl+" sp1 " +
				"\r\nleft join (Select PORDER,PEDA,IPORDER,IEDA,SEIBAN,BEDA,Sum(KVOL)as KVOL from "+AppStartup.HikiTbl+" where DOSEIBAN in(1,2,4) " +
				"\r\n group by PORDER,PEDA,IPORDER,IEDA,SEIBAN,BEDA" +
				"\r\nunion all " +
				"\r\nSelect s.SORDER as PORDER,SEDA as PEDA,p.PORDER as IPORDER,p.PEDA as IEDA,s.SEIBAN,s.BEDA,s.HVOL as KVOL from "+AppStartup.LnkSTbl+" s,"+AppStartup.LnkPTbl+" p " +
				"\r\nwhere s.SEIBAN=p.SEIBAN and s.BEDA=p.BEDA) h on sp1.PORDER=h.IPORDER and sp1.PEDA=h.IEDA " +
				"\r\nleft join "+AppStartup.SlipTbl+" sp2 on h.PORDER=sp2.PORDER and h.PEDA=sp2.PEDA and sp2.KBAN=0" +
				"\r\nleft join "+AppStartup.HeadTbl+" n on n.CODE=sp1.CODE and n.DOSEIBAN in(2,4) left join "+AppStartup.HeadTbl+" hd on sp1.CODE=hd.CODE "+
				"\r\nleft join "+AppStartup.HeadTbl+" hd2 on sp2.CODE=hd2.CODE "+
				"\r\nleft join "+AppStartup.SectTbl+" sb on sp1.BUMO=sb.BUMO "+
				"\r\nleft join "+AppStartup.SectTbl+" sv on sp1.VENDOR=sv.BUMO "+
				"\r\nleft join "+AppStartup.SectTbl+" ob on sp2.BUMO=ob.BUMO "+
				"\r\nleft join "+AppStartup.SectTbl+" ov on sp2.VENDOR=ov.BUMO "+
				"\r\n where sp1.KBAN=0 and sp1.DOSEIBAN in(1,2,4) ";

			}
		}
	}
}
