/*
 * Maps one record type, TTogoRc, to and from rows of the table named by AppStartup.TogoTbl. It
 * works either through the inherited row editor or through a hand-built INSERT statement. GetAll
 * reads every column of a row, current or original values, into a new TTogoRc. AddEditSub writes a
 * TTogoRc back through the editor's typed properties and SetStr/SetInt/SetDcm, and posts when
 * adding or when AutoCommit is on. Add, AddSumi, Put and the All property are thin entry points
 * into those two methods, while Insert builds column and value lists from the same record and runs
 * them with DbControl.ExeSQLNoCheck. The repeating columns depend on AppGlobals.KaisouSuu (LVLnn)
 * and AppGlobals.KouteiSuu (KOUT…n), so Insert, GetAll and AddEditSub must loop over the same
 * ranges.
 */
namespace AlneNix
{
    /// <summary>
    /// Row editor bound to the AppStartup.TogoTbl table. State such as AddMode, FStr, VStr, Table,
    /// tName and DbControl comes from DataRowEditor and is shared by every call made on one
    /// instance, so one instance should not build an Insert while another operation on it is half
    /// done.
    /// </summary>
    public class TogoTable : DataRowEditor
    {
        /// <summary>
        /// Keeps whatever DbControl and AutoCommit the base class sets up by default; only the
        /// table name and the defaults from SetDefValInTeigi are applied here.
        /// </summary>
        public TogoTable()
        {
            tName = AppStartup.TogoTbl;
            SetDefValInTeigi();
        }
        /// <summary>
        /// Supplies the SqlBuilder that later SQL goes through, such as the schema query in Add and
        /// the statement run by Insert. It is assigned inside the body, after the base constructor
        /// has run, so it replaces any default the base set.
        /// </summary>
        public TogoTable(SqlBuilder _DBL)
        {
            DbControl = _DBL;
            tName = AppStartup.TogoTbl;
            SetDefValInTeigi();
        }
        /// <summary>
        /// Passes the auto-commit choice to the base. AddEditSub reads AutoCommit to decide whether
        /// an edit made through Put is posted at once or left for the caller to post.
        /// </summary>
        public TogoTable(bool _AutoCommit)
            : base(_AutoCommit)
        {
            tName = AppStartup.TogoTbl;
            SetDefValInTeigi();
        }
        /// <summary>
        /// Combines both options: an explicit SqlBuilder, assigned after the base constructor, and
        /// the auto-commit setting handed to the base.
        /// </summary>
        public TogoTable(SqlBuilder _DBL, bool _AutoCommit)
            : base(_AutoCommit)
        {
            DbControl = _DBL;
            tName = AppStartup.TogoTbl;
            SetDefValInTeigi();
        }
        /// <summary>データ行を1行追加する</summary>
        /// <returns> <c>true</c> if [add] [the specified 行];otherwise, <c>false</c>.</returns>
        public bool Add(TTogoRc rc)
        {
            // An empty column set means no schema has been loaded yet. The query with the
            // always-false condition 1=2 returns no rows but gives Table its column definitions,
            // so the column writes in AddEditSub have columns to target.
            if(Table.Columns.Count==0)
            {
                GetSQL("select * from "+AppStartup.TogoTbl+" where 1=2",false);
            }
            AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790)+" TTogoData");
            AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
            // AddFlg true puts the editor in add mode for the writes and makes AddEditSub post the
            // row whatever AutoCommit is set to. AddEditSub returns true whenever it completes, so
            // this result is always true.
            return AddEditSub(rc,true);
        }
        /// <summary>済み品目マスタ用Add</summary>
        public bool AddSumi(TTogoRc rc)
        {
            // Runs the same schema check as Add. Once Table has columns, the check is false and
            // the query is not sent again on this instance.
            if(Table.Columns.Count==0)
            {
                GetSQL("select * from "+AppStartup.TogoTbl+" where 1=2",false);
            }
            // Add mode as in Add, so the new row is posted immediately by AddEditSub.
            return AddEditSub(rc,true);
        }
        /// <summary>データ行を編集する</summary>
        public bool Put(TTogoRc rc)
        {
            // Writes rc over whatever row the editor currently holds, without loading a schema
            // first. With AddFlg false the change is posted only when AutoCommit is on; otherwise
            // it stays pending until some later Post.
            return AddEditSub(rc,false);
        }
        //////////////////////////////////////////////////////////////////////////////////////////
        //   パラメータ文字列作成用のInsertSQL文作成ルーチン
        //////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>最適化対応の場合、最後に a.COMMIT();   が必要。</summary>
        public bool Insert(TTogoRc rc)
        {
            // FStr collects column names and VStr the matching literals. Both are instance fields,
            // so they are reset here to drop text left from an earlier call. Every append starts
            // with a comma, and the one leading comma in each list is removed just before the
            // statement is built.
            FStr="";
            VStr="";
            FStr+=",CID";
            // Numbers are written with ToString and left unquoted, while strings go through
            // DbControl.QuoteValue. Each column append is followed by its value append in the same
            // order; adding or removing one without the other shifts every later name out of step
            // with its value.
            VStr+=","+rc.CID.ToString();
            FStr+=",SAIKILVL";
            VStr+=","+DbControl.QuoteValue(rc.SaikiLvl);
            FStr+=",TSTATUS";
            // The TSTATUS column is fed from rc.TVUBUtu, and GetAll reads TSTATUS back into that
            // same field, so the pair must be renamed together.
            VStr+=","+rc.TVUBUtu.ToString();
            FStr+=",FLAG";
            VStr+=","+DbControl.QuoteValue(rc.Flag);
            FStr+=",ENDITEM";
            VStr+=","+DbControl.QuoteValue(rc.EndItem);
            FStr+=",CODE";
            VStr+=","+DbControl.QuoteValue(rc.Code);
            FStr+=",NAME";
            VStr+=","+DbControl.QuoteValue(rc.Name);
            FStr+=",MAINBUMO";
            VStr+=","+DbControl.QuoteValue(rc.MainBumo);
            FStr+=",DOFUKUSUU";
            VStr+=","+rc.DoFukusuu.ToString();
            FStr+=",DOSEIBAN";
            VStr+=","+rc.DoSeiban.ToString();
            FStr+=",SEIBHKU";
            VStr+=","+rc.SeibHku.ToString();
            FStr+=",DORIREKIOYA";
            VStr+=","+rc.DoRirekiOya.ToString();
            FStr+=",DORIREKIKO";
            VStr+=","+rc.DoRirekiKo.ToString();
            FStr+=",DOLOT";
            VStr+=","+rc.DoLot.ToString();
            FStr+=",PLANTID";
            VStr+=","+DbControl.QuoteValue(rc.PlantID);
            FStr+=",PROJONLY";
            VStr+=","+rc.ProjOnly.ToString();
            FStr+=",TANI1";
            VStr+=","+DbControl.QuoteValue(rc.Tani1);
            FStr+=",BUNR";
            VStr+=","+DbControl.QuoteValue(rc.Bunr);
            FStr+=",BUMO";
            VStr+=","+DbControl.QuoteValue(rc.Bumo);
            FStr+=",VENDOR";
            VStr+=","+DbControl.QuoteValue(rc.Vendor);
            FStr+=",FIXLEVEL";
            VStr+=","+rc.FixLevel.ToString();
            FStr+=",DKAKU";
            VStr+=","+rc.DKaku.ToString();
            FStr+=",KAKU";
            VStr+=","+rc.Kaku.ToString();
            FStr+=",KOTEIM";
            VStr+=","+rc.KoteiM.ToString();
            FStr+=",STZAIK";
            VStr+=","+rc.StZaik.ToString();
            FStr+=",LEAD";
            VStr+=","+rc.Lead.ToString();
            FStr+=",KOUKI";
            VStr+=","+rc.Kouki.ToString();
            FStr+=",HOJYUU";
            VStr+=","+rc.Hojyuu.ToString();
            FStr+=",KURIAGE";
            VStr+=","+rc.Kuriage.ToString();
            FStr+=",JCODE";
            VStr+=","+DbControl.QuoteValue(rc.JCode);
            FStr+=",KOUTHIKI";
            VStr+=","+rc.KoutHiki.ToString();
            FStr+=",HOKAN";
            VStr+=","+DbControl.QuoteValue(rc.Hokan);
            FStr+=",NEXTBUMO";
            VStr+=","+DbControl.QuoteValue(rc.NextBumo);
            FStr+=",LOTH";
            VStr+=","+rc.LotH.ToString();
            FStr+=",LOTS";
            VStr+=","+rc.LotS.ToString();
            FStr+=",LOTS2";
            VStr+=","+rc.LotS2.ToString();
            FStr+=",HIMOKU";
            VStr+=","+rc.Himoku.ToString();
            FStr+=",FURYOU";
            VStr+=","+rc.Furyou.ToString();
            FStr+=",LEAD2";
            VStr+=","+rc.Lead2.ToString();
            FStr+=",TANIKOUKI";
            VStr+=","+rc.TaniKouki.ToString();
            FStr+=",KOUKI2";
            VStr+=","+rc.Kouki2.ToString();
            FStr+=",LINKSLIP";
            VStr+=","+rc.LinkSlip.ToString();
            FStr+=",NOKANRI";
            VStr+=","+rc.NoKanri.ToString();
            FStr+=",PICKKU";
            VStr+=","+rc.PickKu.ToString();
            FStr+=",PICKLOTS";
            VStr+=","+rc.PickLotS.ToString();
            FStr+=",SPICKKU";
            VStr+=","+rc.SPickKu.ToString();
            FStr+=",HCTENKANRI";
            VStr+=","+rc.HcTenKanri.ToString();
            FStr+=",CHANGEKAKU";
            VStr+=","+rc.ChangeKaku.ToString();
            FStr+=",MAXZAIK";
            VStr+=","+rc.MaxZaik.ToString();
            FStr+=",MINZAIK";
            VStr+=","+rc.MinZaik.ToString();
            FStr+=",MAXLOTH";
            VStr+=","+rc.MaxLotH.ToString();
            FStr+=",MAXLOTS";
            VStr+=","+rc.MaxLotS.ToString();
            FStr+=",LOTHT";
            VStr+=","+rc.LotHT.ToString();
            FStr+=",LOTKIKAN";
            VStr+=","+rc.LotKikan.ToString();
            FStr+=",FLATJYUN";
            VStr+=","+rc.FlatJyun.ToString();
            FStr+=",STZAIKEND";
            VStr+=","+DbControl.QuoteValue(rc.STZaikEnd);
            FStr+=",UCHIKIRI";
            VStr+=","+DbControl.QuoteValue(rc.Uchikiri);
            FStr+=",MATOMEH";
            VStr+=","+rc.MatomeH.ToString();
            FStr+=",CALEM";
            VStr+=","+rc.CaleM.ToString();
            FStr+=",HIKIKU";
            VStr+=","+rc.HikiKu.ToString();
            FStr+=",HIKILOTS";
            VStr+=","+rc.HikiLotS.ToString();
            FStr+=",MINASIKUBU";
            VStr+=","+rc.MinasiKubu.ToString();
            FStr+=",MINASIGENDO";
            VStr+=","+rc.MinasiGendo.ToString();
            FStr+=",DOLOTBUNKATU";
            VStr+=","+rc.DoLotBunkatu.ToString();
            FStr+=",PCAPA";
            VStr+=","+rc.PCapa.ToString();
            FStr+=",TANKAH";
            VStr+=","+rc.TankaH.ToString();
            FStr+=",SSUMPRICE";
            VStr+=","+rc.SSumPrice.ToString();
            FStr+=",PKET";
            VStr+=","+rc.PKet.ToString();
            FStr+=",GAKUJ";
            VStr+=","+rc.GakuJ.ToString();
            FStr+=",KANZANZ";
            VStr+=","+rc.KanzanZ.ToString();
            FStr+=",KANZANP";
            VStr+=","+rc.KanzanP.ToString();
            FStr+=",KANZANZA";
            VStr+=","+rc.KanzanZA.ToString();
            FStr+=",KANZANJ";
            VStr+=","+rc.KanzanJ.ToString();
            FStr+=",KANZANV";
            VStr+=","+rc.KanzanV.ToString();
            FStr+=",KANZANK";
            VStr+=","+rc.KanzanK.ToString();
            FStr+=",TANI2";
            VStr+=","+DbControl.QuoteValue(rc.Tani2);
            FStr+=",DFAKU";
            VStr+=","+DbControl.QuoteValue(rc.dfAKu);
            FStr+=",DFAKU2";
            VStr+=","+DbControl.QuoteValue(rc.dfAKu2);
            FStr+=",DFJKU";
            VStr+=","+DbControl.QuoteValue(rc.dfJKu);
            FStr+=",DFJKU2";
            VStr+=","+DbControl.QuoteValue(rc.dfJKu2);
            FStr+=",SETGRP";
            VStr+=","+DbControl.QuoteValue(rc.SetGrp);
            FStr+=",SETGRPRATIO";
            VStr+=","+rc.SetGrpRatio.ToString();
            FStr+=",KIGENKUBU";
            VStr+=","+rc.KigenKubu.ToString();
            FStr+=",KIGEN";
            VStr+=","+rc.Kigen.ToString();
            FStr+=",ACTLIMIT";
            VStr+=","+rc.ActLimit.ToString();
            FStr+=",HIKILIMIT";
            VStr+=","+rc.HikiLimit.ToString();
            FStr+=",REV";
            VStr+=","+DbControl.QuoteValue(rc.Rev);
            FStr+=",CHGGRP";
            VStr+=","+DbControl.QuoteValue(rc.ChgGrp);
            FStr+=",OYACODE";
            VStr+=","+DbControl.QuoteValue(rc.OyaCode);
            FStr+=",KEDA";
            VStr+=","+rc.KEda.ToString();
            FStr+=",OPT";
            VStr+=","+DbControl.QuoteValue(rc.Opt);
            FStr+=",SIYOU";
            VStr+=","+rc.Siyou.ToString();
            FStr+=",SIYOUW";
            VStr+=","+rc.SiyouW.ToString();
            FStr+=",SIYOUF";
            VStr+=","+rc.SiyouF.ToString();
            FStr+=",PRTSFURYOU";
            VStr+=","+rc.PrtsFuryou.ToString();
            FStr+=",SDATE";
            VStr+=","+DbControl.QuoteValue(rc.SDate);
            FStr+=",EDATE";
            VStr+=","+DbControl.QuoteValue(rc.EDate);
            FStr+=",PRTSNOKANRI";
            VStr+=","+rc.PrtsNoKanri.ToString();
            FStr+=",CALEN";
            VStr+=","+rc.CaleN.ToString();
            FStr+=",CALEPOWERN";
            VStr+=","+rc.CalePowerN.ToString();
            FStr+=",SORTORDER";
            VStr+=","+rc.SortOrder.ToString();
            FStr+=",DOFLAT";
            VStr+=","+rc.DoFlat.ToString();
            FStr+=",POWER";
            VStr+=","+rc.Power.ToString();
            FStr+=",DESNAME";
            VStr+=","+DbControl.QuoteValue(rc.DesName);
            FStr+=",DESNAMEGENP";
            VStr+=","+DbControl.QuoteValue(rc.DesNameGenp);
            FStr+=",BNAME";
            VStr+=","+DbControl.QuoteValue(rc.BName);
            FStr+=",VENDORDESNAME";
            VStr+=","+DbControl.QuoteValue(rc.VendorDesName);
            FStr+=",VENDORNAME";
            VStr+=","+DbControl.QuoteValue(rc.VendorName);
            FStr+=",HOKANDESNAME";
            VStr+=","+DbControl.QuoteValue(rc.HokanDesName);
            FStr+=",HOKANNAME";
            VStr+=","+DbControl.QuoteValue(rc.HokanName);
            FStr+=",GKU";
            VStr+=","+rc.Gku.ToString();
            FStr+=",BUNRS";
            VStr+=","+DbControl.QuoteValue(rc.BunrS);
            FStr+=",RATE";
            VStr+=","+rc.Rate.ToString();
            FStr+=",DENPPATTERN";
            VStr+=","+DbControl.QuoteValue(rc.DenpPattern);
            FStr+=",TANKSEARCHKU";
            VStr+=","+rc.TankSearchKu.ToString();
            FStr+=",PAYEECODE";
            VStr+=","+DbControl.QuoteValue(rc.PayeeCode);
            FStr+=",SIME";
            VStr+=","+rc.Sime.ToString();
            FStr+=",CURRE";
            VStr+=","+DbControl.QuoteValue(rc.Curre);
            FStr+=",TID";
            VStr+=","+rc.TID.ToString();
            FStr+=",VCODE";
            VStr+=","+DbControl.QuoteValue(rc.VCode);
            FStr+=",MAKERNAME";
            VStr+=","+DbControl.QuoteValue(rc.MakerName);
            FStr+=",TDATE";
            VStr+=","+DbControl.QuoteValue(rc.TDate);
            FStr+=",TANKEDATE";
            VStr+=","+DbControl.QuoteValue(rc.TankEDate);
            FStr+=",TVOL";
            VStr+=","+rc.TVol.ToString();
            FStr+=",SPRICE";
            VStr+=","+rc.SPrice.ToString();
            FStr+=",PRICE";
            VStr+=","+rc.Price.ToString();
            FStr+=",TAXRATE";
            VStr+=","+rc.TaxRate.ToString();
            FStr+=",TAXKUBU";
            VStr+=","+rc.TaxKubu.ToString();
            FStr+=",TANKHOKAN";
            VStr+=","+DbControl.QuoteValue(rc.TankHokan);
            FStr+=",DTIME";
            VStr+=","+rc.DTime.ToString();
            FStr+=",STIME";
            VStr+=","+rc.STime.ToString();
            FStr+=",TREE";
            VStr+=","+DbControl.QuoteValue(rc.Tree);
            // LVL columns are numbered 1 to AppGlobals.KaisouSuu and padded to two digits: i=9
            // gives LVL09 and i=10 gives LVL10. rc.Lvl must have at least KaisouSuu+1 entries,
            // because index 0 is skipped and index KaisouSuu is read.
            for(int i=1;i<=AppGlobals.KaisouSuu;i++)
            {
                if(i<10)
                    FStr+=",LVL0"+i.ToString();
                else
                    FStr+=",LVL"+i.ToString();
                // A zero level is written as a quoted empty string rather than the number 0; any
                // other value is written as its number, so a level of 5 appends ",5" to VStr.
                if(rc.Lvl[i]==0)    VStr+=","+DbControl.QuoteValue("");
                else                VStr+=","+rc.Lvl[i].ToString();
            }
            // Process columns carry the step number without padding. Each step adds 20 columns, so
            // with KouteiSuu 3 the loop appends KOUTKBAN1 to KOUTKBAN3 and likewise for the other
            // 19 names, 60 columns in all. Every rc.Kout array must have KouteiSuu+1 entries.
            for(int i=1;i<=AppGlobals.KouteiSuu;i++)
            {
                FStr+=",KOUTKBAN"+i.ToString();
                VStr+=","+rc.KoutKBan[i].ToString();
                FStr+=",KOUTWCODE"+i.ToString();
                VStr+=","+DbControl.QuoteValue(rc.KoutWCode[i]);
                FStr+=",KOUTWNAME"+i.ToString();
                VStr+=","+DbControl.QuoteValue(rc.KoutWName[i]);
                FStr+=",KOUTVENDOR"+i.ToString();
                VStr+=","+DbControl.QuoteValue(rc.KoutVendor[i]);
                FStr+=",KOUTLEAD"+i.ToString();
                VStr+=","+rc.KoutLead[i].ToString();
                FStr+=",KOUTKOUKI"+i.ToString();
                VStr+=","+rc.KoutKouki[i].ToString();
                FStr+=",KOUTTANIKOUKI"+i.ToString();
                VStr+=","+rc.KoutTaniKouki[i].ToString();
                FStr+=",KOUTFURYOU"+i.ToString();
                VStr+=","+rc.KoutFuryou[i].ToString();
                FStr+=",KOUTTID"+i.ToString();
                VStr+=","+rc.KoutTID[i].ToString();
                FStr+=",KOUTVCODE"+i.ToString();
                VStr+=","+DbControl.QuoteValue(rc.KoutVCode[i]);
                FStr+=",KOUTTDATE"+i.ToString();
                VStr+=","+DbControl.QuoteValue(rc.KoutTDate[i]);
                FStr+=",KOUTEDATE"+i.ToString();
                VStr+=","+DbControl.QuoteValue(rc.KoutEDate[i]);
                FStr+=",KOUTTVOL"+i.ToString();
                VStr+=","+rc.KoutTVol[i].ToString();
                FStr+=",KOUTSPRICE"+i.ToString();
                VStr+=","+rc.KoutSPrice[i].ToString();
                FStr+=",KOUTPRICE"+i.ToString();
                VStr+=","+rc.KoutPrice[i].ToString();
                FStr+=",KOUTTAXRATE"+i.ToString();
                VStr+=","+rc.KoutTaxRate[i].ToString();
                FStr+=",KOUTTAXKUBU"+i.ToString();
                VStr+=","+rc.KoutTaxKubu[i].ToString();
                FStr+=",KOUTDTIME"+i.ToString();
                VStr+=","+rc.KoutDtime[i].ToString();
                FStr+=",KOUTSTIME"+i.ToString();
                VStr+=","+rc.KoutStime[i].ToString();
                FStr+=",KOUTHIMOKU"+i.ToString();
                VStr+=","+rc.KoutHimoku[i].ToString();
            }
            FStr+=",NOTE";
            VStr+=","+DbControl.QuoteValue(rc.Note);
            FStr+=",SYSNOTE";
            VStr+=","+DbControl.QuoteValue(rc.SysNote);
            FStr+=",INPUTDATE";
            // INPUTDATE does not go through QuoteValue; the value from LL_DBLib.TodayInputDate is
            // wrapped in single quotes here. The record's own InputDate and InputUser are not
            // used: the row gets today's date and AppGlobals.MyUserID.
            VStr+=",'"+LL_DBLib.TodayInputDate(false,false).ToString()+"'";
            FStr+=",INPUTUSER";
            VStr+=","+DbControl.QuoteValue(AppGlobals.MyUserID);
            // Called before the leading commas are stripped, so both lists are still in their
            // comma-prefixed form when the user extension columns are handled.
            SetUsrCols(Kubu.isNotNull(),rc);  //ユーザー拡張列パラメータの作成
            // Drops the comma that the first append placed before CID in each list, so
            // ",CID,SAIKILVL" becomes "CID,SAIKILVL". Both strings always contain at least the CID
            // pair at this point, so Remove(0,1) always has a character to remove.
            FStr=FStr.Remove(0,1);VStr=VStr.Remove(0,1);
            // The result is true when ExeSQLNoCheck returns one or more and false for zero or
            // below. Nothing is committed here; the summary above covers the commit that must
            // follow.
            return 1<=DbControl.ExeSQLNoCheck("insert into "+tName+" ("+FStr+")\r\n values \r\n("+VStr+")");
        }
        /// <summary>
        /// Prepares the user extension columns by copying the record into a separate TogoTable.
        /// GetNoData, AddRow(true) and Put(rc) give that instance one row holding rc's values, and
        /// the user field list is built from it only while UserfldList is empty. UserFldInsertStr
        /// then works from that row together with the Add flag passed in.
        /// </summary>
        void SetUsrCols(bool Add,TTogoRc rc)
        {
            // A separate instance keeps the scratch row away from this instance's Table and
            // current row. It is created with the parameterless constructor, so it gets its own
            // table state.
            TogoTable TmpPhp=new TogoTable();
            TmpPhp.GetNoData();
            TmpPhp.AddRow(true);
            // Put runs AddEditSub with AddFlg false on the scratch table, so that row is posted
            // only if the scratch table's AutoCommit is on.
            TmpPhp.Put(rc);
            // The list is filled once from the scratch row and reused by later calls on this
            // instance that find it non-empty.
            if(UserfldList.Count==0)
                MakeUserFldList(TmpPhp);
            UserFldInsertStr(Add,TmpPhp);
        }

        /// <summary>
        /// Static and typed on DataRowEditor, so any editor whose row has these columns can be
        /// read, not only a TogoTable. Org is passed unchanged to every getter; All passes false
        /// and AllOrg passes true. The column-to-field mapping matches Insert and AddEditSub, for
        /// example TSTATUS to TVUBUtu and KEDA to KEda.
        /// </summary>
        public static TTogoRc GetAll(DataRowEditor ad,bool Org)
        {
            TTogoRc rc;
            rc=new TTogoRc();
            rc.CID=ad.GetInt("CID",Org);
            rc.SaikiLvl=ad.GetStr("SAIKILVL",Org);
            rc.TVUBUtu=ad.GetInt("TSTATUS",Org);
            rc.Flag=ad.GetStr("FLAG",Org);
            rc.EndItem=ad.GetStr("ENDITEM",Org);
            rc.Code=ad.GetStr("CODE",Org);
            rc.Name=ad.GetStr("NAME",Org);
            rc.MainBumo=ad.GetStr("MAINBUMO",Org);
            rc.DoFukusuu=ad.GetInt("DOFUKUSUU",Org);
            rc.DoSeiban=ad.GetInt("DOSEIBAN",Org);
            rc.SeibHku=ad.GetInt("SEIBHKU",Org);
            rc.DoRirekiOya=ad.GetInt("DORIREKIOYA",Org);
            rc.DoRirekiKo=ad.GetInt("DORIREKIKO",Org);
            rc.DoLot=ad.GetInt("DOLOT",Org);
            rc.PlantID=ad.GetStr("PLANTID",Org);
            rc.ProjOnly=ad.GetInt("PROJONLY",Org);
            rc.Tani1=ad.GetStr("TANI1",Org);
            rc.Bunr=ad.GetStr("BUNR",Org);
            rc.Bumo=ad.GetStr("BUMO",Org);
            rc.Vendor=ad.GetStr("VENDOR",Org);
            rc.FixLevel=ad.GetInt("FIXLEVEL",Org);
            // The getter used for each column follows the field's type in TTogoRc: GetInt for int
            // fields, GetDcm for decimal fields and GetStr for strings. Changing a field's type
            // therefore means changing its getter here and its ToString or QuoteValue handling in
            // Insert.
            rc.DKaku=ad.GetDcm("DKAKU",Org);
            rc.Kaku=ad.GetDcm("KAKU",Org);
            rc.KoteiM=ad.GetInt("KOTEIM",Org);
            rc.StZaik=ad.GetDcm("STZAIK",Org);
            rc.Lead=ad.GetDcm("LEAD",Org);
            rc.Kouki=ad.GetDcm("KOUKI",Org);
            rc.Hojyuu=ad.GetInt("HOJYUU",Org);
            rc.Kuriage=ad.GetInt("KURIAGE",Org);
            rc.JCode=ad.GetStr("JCODE",Org);
            rc.KoutHiki=ad.GetInt("KOUTHIKI",Org);
            rc.Hokan=ad.GetStr("HOKAN",Org);
            rc.NextBumo=ad.GetStr("NEXTBUMO",Org);
            rc.LotH=ad.GetInt("LOTH",Org);
            rc.LotS=ad.GetDcm("LOTS",Org);
            rc.LotS2=ad.GetDcm("LOTS2",Org);
            rc.Himoku=ad.GetInt("HIMOKU",Org);
            rc.Furyou=ad.GetDcm("FURYOU",Org);
            rc.Lead2=ad.GetDcm("LEAD2",Org);
            rc.TaniKouki=ad.GetDcm("TANIKOUKI",Org);
            rc.Kouki2=ad.GetDcm("KOUKI2",Org);
            rc.LinkSlip=ad.GetInt("LINKSLIP",Org);
            rc.NoKanri=ad.GetInt("NOKANRI",Org);
            rc.PickKu=ad.GetInt("PICKKU",Org);
            rc.PickLotS=ad.GetDcm("PICKLOTS",Org);
            rc.SPickKu=ad.GetInt("SPICKKU",Org);
            rc.HcTenKanri=ad.GetInt("HCTENKANRI",Org);
            rc.ChangeKaku=ad.GetInt("CHANGEKAKU",Org);
            rc.MaxZaik=ad.GetDcm("MAXZAIK",Org);
            rc.MinZaik=ad.GetDcm("MINZAIK",Org);
            rc.MaxLotH=ad.GetInt("MAXLOTH",Org);
            rc.MaxLotS=ad.GetDcm("MAXLOTS",Org);
            rc.LotHT=ad.GetInt("LOTHT",Org);
            rc.LotKikan=ad.GetDcm("LOTKIKAN",Org);
            rc.FlatJyun=ad.GetInt("FLATJYUN",Org);
            rc.STZaikEnd=ad.GetStr("STZAIKEND",Org);
            rc.Uchikiri=ad.GetStr("UCHIKIRI",Org);
            rc.MatomeH=ad.GetInt("MATOMEH",Org);
            rc.CaleM=ad.GetInt("CALEM",Org);
            rc.HikiKu=ad.GetInt("HIKIKU",Org);
            rc.HikiLotS=ad.GetDcm("HIKILOTS",Org);
            rc.MinasiKubu=ad.GetInt("MINASIKUBU",Org);
            rc.MinasiGendo=ad.GetDcm("MINASIGENDO",Org);
            rc.DoLotBunkatu=ad.GetInt("DOLOTBUNKATU",Org);
            rc.PCapa=ad.GetDcm("PCAPA",Org);
            rc.TankaH=ad.GetInt("TANKAH",Org);
            rc.SSumPrice=ad.GetDcm("SSUMPRICE",Org);
            rc.PKet=ad.GetInt("PKET",Org);
            rc.GakuJ=ad.GetInt("GAKUJ",Org);
            rc.KanzanZ=ad.GetInt("KANZANZ",Org);
            rc.KanzanP=ad.GetInt("KANZANP",Org);
            rc.KanzanZA=ad.GetInt("KANZANZA",Org);
            rc.KanzanJ=ad.GetInt("KANZANJ",Org);
            rc.KanzanV=ad.GetInt("KANZANV",Org);
            rc.KanzanK=ad.GetDcm("KANZANK",Org);
            rc.Tani2=ad.GetStr("TANI2",Org);
            rc.dfAKu=ad.GetStr("DFAKU",Org);
            rc.dfAKu2=ad.GetStr("DFAKU2",Org);
            rc.dfJKu=ad.GetStr("DFJKU",Org);
            rc.dfJKu2=ad.GetStr("DFJKU2",Org);
            rc.SetGrp=ad.GetStr("SETGRP",Org);
            rc.SetGrpRatio=ad.GetDcm("SETGRPRATIO",Org);
            rc.KigenKubu=ad.GetInt("KIGENKUBU",Org);
            rc.Kigen=ad.GetInt("KIGEN",Org);
            rc.ActLimit=ad.GetDcm("ACTLIMIT",Org);
            rc.HikiLimit=ad.GetDcm("HIKILIMIT",Org);
            rc.Rev=ad.GetStr("REV",Org);
            rc.ChgGrp=ad.GetStr("CHGGRP",Org);
            rc.OyaCode=ad.GetStr("OYACODE",Org);
            rc.KEda=ad.GetInt("KEDA",Org);
            rc.Opt=ad.GetStr("OPT",Org);
            rc.Siyou=ad.GetDcm("SIYOU",Org);
            rc.SiyouW=ad.GetDcm("SIYOUW",Org);
            rc.SiyouF=ad.GetDcm("SIYOUF",Org);
            rc.PrtsFuryou=ad.GetDcm("PRTSFURYOU",Org);
            rc.SDate=ad.GetStr("SDATE",Org);
            rc.EDate=ad.GetStr("EDATE",Org);
            rc.PrtsNoKanri=ad.GetInt("PRTSNOKANRI",Org);
            rc.CaleN=ad.GetInt("CALEN",Org);
            rc.CalePowerN=ad.GetInt("CALEPOWERN",Org);
            rc.SortOrder=ad.GetInt("SORTORDER",Org);
            rc.DoFlat=ad.GetInt("DOFLAT",Org);
            rc.Power=ad.GetDcm("POWER",Org);
            rc.DesName=ad.GetStr("DESNAME",Org);
            rc.DesNameGenp=ad.GetStr("DESNAMEGENP",Org);
            rc.BName=ad.GetStr("BNAME",Org);
            rc.VendorDesName=ad.GetStr("VENDORDESNAME",Org);
            rc.VendorName=ad.GetStr("VENDORNAME",Org);
            rc.HokanDesName=ad.GetStr("HOKANDESNAME",Org);
            rc.HokanName=ad.GetStr("HOKANNAME",Org);
            rc.Gku=ad.GetInt("GKU",Org);
            rc.BunrS=ad.GetStr("BUNRS",Org);
            rc.Rate=ad.GetDcm("RATE",Org);
            rc.DenpPattern=ad.GetStr("DENPPATTERN",Org);
            rc.TankSearchKu=ad.GetInt("TANKSEARCHKU",Org);
            rc.PayeeCode=ad.GetStr("PAYEECODE",Org);
            rc.Sime=ad.GetInt("SIME",Org);
            rc.Curre=ad.GetStr("CURRE",Org);
            rc.TID=ad.GetInt("TID",Org);
            rc.VCode=ad.GetStr("VCODE",Org);
            rc.MakerName=ad.GetStr("MAKERNAME",Org);
            rc.TDate=ad.GetStr("TDATE",Org);
            rc.TankEDate=ad.GetStr("TANKEDATE",Org);
            rc.TVol=ad.GetDcm("TVOL",Org);
            rc.SPrice=ad.GetDcm("SPRICE",Org);
            rc.Price=ad.GetDcm("PRICE",Org);
            rc.TaxRate=ad.GetDcm("TAXRATE",Org);
            rc.TaxKubu=ad.GetInt("TAXKUBU",Org);
            rc.TankHokan=ad.GetStr("TANKHOKAN",Org);
            rc.DTime=ad.GetDcm("DTIME",Org);
            rc.STime=ad.GetDcm("STIME",Org);
            rc.Tree=ad.GetStr("TREE",Org);
            // Every array gets one extra slot so that column number n is stored at index n. With
            // KaisouSuu 12 the Lvl array has 13 entries and Lvl[0] stays 0. The arrays are sized
            // from the current AppGlobals values, so they match the loops below.
            rc.Lvl=new int[AppGlobals.KaisouSuu+1];
            rc.KoutKBan=new int[AppGlobals.KouteiSuu+1];
            rc.KoutWCode=new string[AppGlobals.KouteiSuu+1];
            rc.KoutWName=new string[AppGlobals.KouteiSuu+1];
            rc.KoutVendor=new string[AppGlobals.KouteiSuu+1];
            rc.KoutLead=new decimal[AppGlobals.KouteiSuu+1];
            rc.KoutKouki=new decimal[AppGlobals.KouteiSuu+1];
            rc.KoutTaniKouki=new decimal[AppGlobals.KouteiSuu+1];
            rc.KoutFuryou=new decimal[AppGlobals.KouteiSuu+1];
            rc.KoutTID=new int[AppGlobals.KouteiSuu+1];
            rc.KoutVCode=new string[AppGlobals.KouteiSuu+1];
            rc.KoutTDate=new string[AppGlobals.KouteiSuu+1];
            rc.KoutEDate=new string[AppGlobals.KouteiSuu+1];
            rc.KoutTVol=new decimal[AppGlobals.KouteiSuu+1];
            rc.KoutSPrice=new decimal[AppGlobals.KouteiSuu+1];
            rc.KoutPrice=new decimal[AppGlobals.KouteiSuu+1];
            rc.KoutTaxRate=new decimal[AppGlobals.KouteiSuu+1];
            rc.KoutTaxKubu=new int[AppGlobals.KouteiSuu+1];
            rc.KoutDtime=new decimal[AppGlobals.KouteiSuu+1];
            rc.KoutStime=new decimal[AppGlobals.KouteiSuu+1];
            rc.KoutHimoku=new int[AppGlobals.KouteiSuu+1];
            // Uses the same two-digit naming as Insert: LVL01 to LVL09, then LVL10 and up.
            for(int i=1;i<=AppGlobals.KaisouSuu;i++)
            {
                if(i<10)
                    rc.Lvl[i]=ad.GetInt("LVL0"+i.ToString(),Org);
                else
                    rc.Lvl[i]=ad.GetInt("LVL"+i.ToString(),Org);
            }
            for(int i=1;i<=AppGlobals.KouteiSuu;i++)
            {
                rc.KoutKBan[i]=ad.GetInt("KOUTKBAN"+i.ToString(),Org);
                rc.KoutWCode[i]=ad.GetStr("KOUTWCODE"+i.ToString(),Org);
                rc.KoutWName[i]=ad.GetStr("KOUTWNAME"+i.ToString(),Org);
                rc.KoutVendor[i]=ad.GetStr("KOUTVENDOR"+i.ToString(),Org);
                rc.KoutLead[i]=ad.GetDcm("KOUTLEAD"+i.ToString(),Org);
                rc.KoutKouki[i]=ad.GetDcm("KOUTKOUKI"+i.ToString(),Org);
                rc.KoutTaniKouki[i]=ad.GetDcm("KOUTTANIKOUKI"+i.ToString(),Org);
                rc.KoutFuryou[i]=ad.GetDcm("KOUTFURYOU"+i.ToString(),Org);
                rc.KoutTID[i]=ad.GetInt("KOUTTID"+i.ToString(),Org);
                rc.KoutVCode[i]=ad.GetStr("KOUTVCODE"+i.ToString(),Org);
                rc.KoutTDate[i]=ad.GetStr("KOUTTDATE"+i.ToString(),Org);
                rc.KoutEDate[i]=ad.GetStr("KOUTEDATE"+i.ToString(),Org);
                rc.KoutTVol[i]=ad.GetDcm("KOUTTVOL"+i.ToString(),Org);
                rc.KoutSPrice[i]=ad.GetDcm("KOUTSPRICE"+i.ToString(),Org);
                rc.KoutPrice[i]=ad.GetDcm("KOUTPRICE"+i.ToString(),Org);
                rc.KoutTaxRate[i]=ad.GetDcm("KOUTTAXRATE"+i.ToString(),Org);
                rc.KoutTaxKubu[i]=ad.GetInt("KOUTTAXKUBU"+i.ToString(),Org);
                rc.KoutDtime[i]=ad.GetDcm("KOUTDTIME"+i.ToString(),Org);
                rc.KoutStime[i]=ad.GetDcm("KOUTSTIME"+i.ToString(),Org);
                rc.KoutHimoku[i]=ad.GetInt("KOUTHIMOKU"+i.ToString(),Org);
            }
            rc.Note=ad.GetStr("NOTE",Org);
            rc.SysNote=ad.GetStr("SYSNOTE",Org);
            // INPUTDATE is read as a decimal, while Insert writes it as a quoted string built from
            // TodayInputDate.
            rc.InputDate=ad.GetDcm("INPUTDATE",Org);
            rc.InputUser=ad.GetStr("INPUTUSER",Org);
            return rc;
        }

        /// <summary>データ行を追加編集する</summary>
        private bool AddEditSub(TTogoRc rc,bool AddFlg)
        {
            AddMode=AddFlg;
            // Most columns are written through properties whose names differ from the record's
            // fields, for example rc.CID to ContractId and rc.TVUBUtu to TransferStatus. SAIKILVL,
            // PRTSFURYOU, PRTSNOKANRI, TANKEDATE and TANKHOKAN are written by column name through
            // SetStr, SetDcm or SetInt instead.
            ContractId=rc.CID;
            SetStr("SAIKILVL",rc.SaikiLvl);
            TransferStatus=rc.TVUBUtu;
            Flag=rc.Flag;
            EndItem=rc.EndItem;
            Code=rc.Code;
            Name=rc.Name;
            MainBumo=rc.MainBumo;
            DoMultiplicity=rc.DoFukusuu;
            DoSeiban=rc.DoSeiban;
            ProductionClass=rc.SeibHku;
            DoRirekiOya=rc.DoRirekiOya;
            DoRirekiKo=rc.DoRirekiKo;
            LotCount=rc.DoLot;
            PlantID=rc.PlantID;
            ProjOnly=rc.ProjOnly;
            Tani1=rc.Tani1;
            Bunr=rc.Bunr;
            Bumo=rc.Bumo;
            Vendor=rc.Vendor;
            FixLevel=rc.FixLevel;
            DisplayRounding=rc.DKaku;
            Rounding=rc.Kaku;
            FixedMaterialCost=rc.KoteiM;
            StockQuantity=rc.StZaik;
            Lead=rc.Lead;
            PeriodCode=rc.Kouki;
            SupplementQuantity=rc.Hojyuu;
            Kuriage=rc.Kuriage;
            JCode=rc.JCode;
            KoutHiki=rc.KoutHiki;
            Hokan=rc.Hokan;
            NextBumo=rc.NextBumo;
            LotH=rc.LotH;
            LotS=rc.LotS;
            LotS2=rc.LotS2;
            Himoku=rc.Himoku;
            Furyou=rc.Furyou;
            Lead2=rc.Lead2;
            TaniKouki=rc.TaniKouki;
            Kouki2=rc.Kouki2;
            LinkSlip=rc.LinkSlip;
            NoKanri=rc.NoKanri;
            PickKu=rc.PickKu;
            PickLotS=rc.PickLotS;
            SPickKu=rc.SPickKu;
            HcTenKanri=rc.HcTenKanri;
            ChangeKaku=rc.ChangeKaku;
            MaxZaik=rc.MaxZaik;
            MinZaik=rc.MinZaik;
            MaxLotH=rc.MaxLotH;
            MaxLotS=rc.MaxLotS;
            LotHT=rc.LotHT;
            LotKikan=rc.LotKikan;
            FlatJyun=rc.FlatJyun;
            STZaikEnd=rc.STZaikEnd;
            Uchikiri=rc.Uchikiri;
            MatomeH=rc.MatomeH;
            CaleM=rc.CaleM;
            HikiKu=rc.HikiKu;
            HikiLotS=rc.HikiLotS;
            MinasiKubu=rc.MinasiKubu;
            MinasiGendo=rc.MinasiGendo;
            DoLotBunkatu=rc.DoLotBunkatu;
            PCapa=rc.PCapa;
            TankaH=rc.TankaH;
            SSumPrice=rc.SSumPrice;
            PieceDigits=rc.PKet;
            AmountJ=rc.GakuJ;
            KanzanZ=rc.KanzanZ;
            KanzanP=rc.KanzanP;
            KanzanZA=rc.KanzanZA;
            KanzanJ=rc.KanzanJ;
            KanzanV=rc.KanzanV;
            KanzanK=rc.KanzanK;
            Tani2=rc.Tani2;
            DefaultAKu=rc.dfAKu;
            DefaultAKu2=rc.dfAKu2;
            DefaultJKu=rc.dfJKu;
            DefaultJKu2=rc.dfJKu2;
            SetGrp=rc.SetGrp;
            SetGrpRatio=rc.SetGrpRatio;
            KigenKubu=rc.KigenKubu;
            Kigen=rc.Kigen;
            ActLimit=rc.ActLimit;
            HikiLimit=rc.HikiLimit;
            Revision=rc.Rev;
            ChangeGroup=rc.ChgGrp;
            OyaCode=rc.OyaCode;
            KBranchNumber=rc.KEda;
            Opt=rc.Opt;
            UsageAmount=rc.Siyou;
            UsageAmountW=rc.SiyouW;
            UsageAmountF=rc.SiyouF;
            SetDcm("PRTSFURYOU",rc.PrtsFuryou);
            SDate=rc.SDate;
            EDate=rc.EDate;
            SetInt("PRTSNOKANRI",rc.PrtsNoKanri);
            CaleN=rc.CaleN;
            CalePowerN=rc.CalePowerN;
            SortOrder=rc.SortOrder;
            DoFlat=rc.DoFlat;
            Power=rc.Power;
            DesName=rc.DesName;
            DesNameGenp=rc.DesNameGenp;
            BName=rc.BName;
            GakuCode=rc.Gku;
            BunrS=rc.BunrS;
            Rate=rc.Rate;
            DenpPattern=rc.DenpPattern;
            TankSearchKu=rc.TankSearchKu;
            PayeeCode=rc.PayeeCode;
            Sime=rc.Sime;
            Curre=rc.Curre;
            TradeId=rc.TID;
            VCode=rc.VCode;
            MakerName=rc.MakerName;
            TDate=rc.TDate;
            SetStr("TANKEDATE",rc.TankEDate);
            TradeVolume=rc.TVol;
            SPrice=rc.SPrice;
            Price=rc.Price;
            TaxRate=rc.TaxRate;
            TaxClass=rc.TaxKubu;
            SetStr("TANKHOKAN",rc.TankHokan);
            DTime=rc.DTime;
            STime=rc.STime;
            Tree=rc.Tree;
            // Writes LVL01 to LVL09, then LVL10 and up, matching GetAll. Unlike Insert, a zero
            // level is passed to SetInt as is, without the empty-string case.
            for(int i=1;i<=AppGlobals.KaisouSuu;i++)
            {
                if(i<10)
                    SetInt("LVL0"+i.ToString(),rc.Lvl[i]);
                else
                    SetInt("LVL"+i.ToString(),rc.Lvl[i]);
            }
            for(int i=1;i<=AppGlobals.KouteiSuu;i++)
            {
                SetInt("KOUTKBAN"+i.ToString(),rc.KoutKBan[i]);
                SetStr("KOUTWCODE"+i.ToString(),rc.KoutWCode[i]);
                SetStr("KOUTWNAME"+i.ToString(),rc.KoutWName[i]);
                SetStr("KOUTVENDOR"+i.ToString(),rc.KoutVendor[i]);
                SetDcm("KOUTLEAD"+i.ToString(),rc.KoutLead[i]);
                SetDcm("KOUTKOUKI"+i.ToString(),rc.KoutKouki[i]);
                SetDcm("KOUTTANIKOUKI"+i.ToString(),rc.KoutTaniKouki[i]);
                SetDcm("KOUTFURYOU"+i.ToString(),rc.KoutFuryou[i]);
                SetInt("KOUTTID"+i.ToString(),rc.KoutTID[i]);
                SetStr("KOUTVCODE"+i.ToString(),rc.KoutVCode[i]);
                SetStr("KOUTTDATE"+i.ToString(),rc.KoutTDate[i]);
                SetStr("KOUTEDATE"+i.ToString(),rc.KoutEDate[i]);
                SetDcm("KOUTTVOL"+i.ToString(),rc.KoutTVol[i]);
                SetDcm("KOUTSPRICE"+i.ToString(),rc.KoutSPrice[i]);
                SetDcm("KOUTPRICE"+i.ToString(),rc.KoutPrice[i]);
                SetDcm("KOUTTAXRATE"+i.ToString(),rc.KoutTaxRate[i]);
                SetInt("KOUTTAXKUBU"+i.ToString(),rc.KoutTaxKubu[i]);
                SetDcm("KOUTDTIME"+i.ToString(),rc.KoutDtime[i]);
                SetDcm("KOUTSTIME"+i.ToString(),rc.KoutStime[i]);
                SetInt("KOUTHIMOKU"+i.ToString(),rc.KoutHimoku[i]);
            }
            Note=rc.Note;
            SysNote=rc.SysNote;
            // InputDate and InputUser come from today's date and AppGlobals.MyUserID, never from
            // rc, so every add or edit records the current user and date.
            InputDate=LL_DBLib.TodayInputDate(false,false);
            InputUser=AppGlobals.MyUserID;
            // The non-short-circuit | evaluates both operands. The row is posted when AutoCommit
            // is on or when this is an add, so adds always post here, while edits with AutoCommit
            // off wait for a later Post.
            if(AutoCommit |AddFlg)Post(true,false,true);
            // Resetting AddMode leaves the editor out of add mode for any writes made after this
            // call.
            AddMode=false;
            return true;
        }

        /// <summary>
        /// The getter reads the current values through GetAll with Org false. The setter edits the
        /// current row like Put and then posts it whatever AutoCommit is set to.
        /// </summary>
        public TTogoRc All
        {
            get{return GetAll(this,false);}
            // Post is called here even when AutoCommit is on and AddEditSub has already posted.
            set{AddEditSub(value,false);Post(true,false,true);}
        }
        /// <summary>
        /// Same read as All, but Org true is passed to every getter.
        /// </summary>
        public TTogoRc AllOrg
        {
            get{return GetAll(this,true);}
        }
    }
}
