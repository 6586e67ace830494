/*
 * Reads and writes item master records. TItemMemoryRc is a flat value snapshot of an item's
 * planning and stock settings, filled from an ItemTable by AllMemory. ItemTable is a DataRowEditor
 * bound to the item table. It builds SELECTs that join items to their head rows and can filter by
 * plant. It copies TItemRc records to and from the current row through GetAll and SetAll, and
 * turns a TItemRc into an INSERT statement. Insert writes the main row first and then, when a mode
 * is given and item logging is switched on, writes a second copy into the item log table through
 * InsertLogATrn.
 */
using System.Data.Common;
using System.Linq;
using System.Xml.Linq;
// ReSharper disable UnusedVariable
// ReSharper disable AssignNullToNotNullAttribute
// ReSharper disable PossibleNullReferenceException
// ReSharper disable PossibleInvalidOperationException
// ReSharper disable UnusedMember.Global
// ReSharper disable RedundantAssignment
#pragma warning disable 162

namespace AlneNix
{
    /// <summary>
    /// A value-type copy of one item's settings; because it is a struct, each assignment or return
    /// hands out an independent copy, so editing it never changes the ItemTable it came from.
    /// </summary>
    public struct TItemMemoryRc
    {
        public string Code;
        public string Name;
        public string MainBumo;
        public int DoMultiple;
        public int DoSeiban;
        public int LinkSlip;
        public int SerialBlockCount;
        public int DoRirekiKo;
        public int ProjOnly;
        public int ParentFlag;
        public int DoRirekiOya;
        public string Bunr;
        public int FixLevel;
        public string PlantID;
        public decimal Rate;
        public decimal DRate;
        public int FixedPeriod;
        public decimal StartStock;
        public decimal MaxZaik;
        public decimal MinZaik;
        public decimal ZaikMin;
        public decimal Lead;
        public decimal Lead2;
        public decimal ExpiryPeriod;
        public decimal TaniKouki;
        public decimal ExpiryPeriod2;
        public int Replenish;
        public int Kuriage;
        public string Bumo;
        public string Vendor;
        public string Hokan;
        public int LotCount;
        public decimal LotSize;
        public decimal LotSize2;
        public int MaxLotH;
        public decimal MaxLotS;
        public int LotCountTotal;
        public decimal LotKikan;
        public int HcTenKanri;
        public int ChangeKaku;
        public int HikiKu;
        public int KoutHiki;
        public int MinasiKubu;
        public decimal MinasiGendo;
        public int PickKu;
        public decimal PickLotS;
        public int SPickKu;
        public int NoKanri;
        public decimal Furyou;
        public string StZaikEnd;
        public string Uchikiri;
        public int MatoemH;
        public int CaleM;
        public int PDigits;
        public string JCode;
        public decimal PCapa;
        public int LevelJ;
        public int KanzanZ;
        public int KanzanP;
        public int KanzanZA;
        public int KanzanJ;
        public int KanzanV;
        public decimal KanzanK;
        public int DoLotSplit;
        public string Tani1;
        public string Tani2;
        public string DefaultAKu;
        public string DefaultAKu2;
        public string DefaultJKu;
        public string DefaultJKu2;
        public int TankaH;
        public int KigenKubu;
        public int Kigen;
        public string NextBumo;
        public decimal HikiLotS;
        public int Himoku;
        public string Note;
        /// <summary>
        /// Resets the record to blank strings and zeros, except Rate, DRate, FixedPeriod and
        /// KanzanK, which start at 1, so a cleared record differs from default(TItemMemoryRc),
        /// whose strings are null and numbers all 0.
        /// </summary>
        public void Clear()
        {
            Code = "";
            Name = "";
            MainBumo = "";
            DoMultiple = 0;
            DoSeiban = 0;
            LinkSlip = 0;
            SerialBlockCount = 0;
            DoRirekiKo = 0;
            ProjOnly = 0;
            ParentFlag = 0;
            DoRirekiOya = 0;
            Bunr = "";
            FixLevel = 0;
            PlantID = "";
            // Rate and DRate are filled from the Rounding and DisplayRounding properties in
            // AllMemory, and FixedPeriod from FixedMaterialCost; here they start at 1 rather than
            // 0.
            Rate = 1;
            DRate = 1;
            FixedPeriod = 1;
            StartStock = 0;
            MaxZaik = 0;
            MinZaik = 0;
            ZaikMin = 0;
            Lead = 0;
            Lead2 = 0;
            ExpiryPeriod = 0;
            TaniKouki = 0;
            ExpiryPeriod2 = 0;
            Replenish = 0;
            Kuriage = 0;
            Bumo = "";
            Vendor = "";
            Hokan = "";
            LotCount = 0;
            LotSize = 0;
            LotSize2 = 0;
            MaxLotH = 0;
            MaxLotS = 0;
            LotCountTotal = 0;
            LotKikan = 0;
            HcTenKanri = 0;
            ChangeKaku = 0;
            HikiKu = 0;
            KoutHiki = 0;
            MinasiKubu = 0;
            MinasiGendo = 0;
            PickKu = 0;
            PickLotS = 0;
            SPickKu = 0;
            NoKanri = 0;
            Furyou = 0;
            StZaikEnd = "";
            Uchikiri = "";
            MatoemH = 0;
            CaleM = 0;
            PDigits = 0;
            JCode = "";
            PCapa = 0;
            LevelJ = 0;
            KanzanZ = 0;
            KanzanP = 0;
            KanzanZA = 0;
            KanzanJ = 0;
            KanzanV = 0;
            // KanzanK is the only Kanzan field cleared to 1; the other Kanzan values are cleared
            // to 0.
            KanzanK = 1;
            DoLotSplit = 0;
            Tani1 = "";
            Tani2 = "";
            DefaultAKu = "";
            DefaultAKu2 = "";
            DefaultJKu = "";
            DefaultJKu2 = "";
            TankaH = 0;
            KigenKubu = 0;
            Kigen = 0;
            NextBumo = "";
            HikiLotS = 0;
            Himoku = 0;
            Note = "";
        }
    }

    /// <summary>
    /// Row editor for the item table; each constructor sets tName to AppStartup.ItemTbl and calls
    /// SetDefValInTeigi, so every instance targets that table unless InsertStr is asked to write to
    /// the log table.
    /// </summary>
    public class ItemTable : DataRowEditor
    {
        /// <summary>
        /// Builds the item SELECT from SelectStr plus the item/head join; _InpStr is appended after
        /// a WHERE condition in both branches, so it must read as a continuation such as " and
        /// ...". When FromFmrp is set, the appended text is repeated in both halves of the union.
        /// </summary>
        public string SelectSQL(string _InpStr = "", bool FromFmrp = false)
        {
            var Outstr = "";
            var FroStr = "";
            var OrderStr = "";
            // The plant-filtered union is used only when FromFmrp is requested and the network has
            // a plant ID; otherwise the plain join is returned and FromFmrp has no effect.
            if (FromFmrp && TextExtensions.isNotNull(AppStartup.Network.PlantID))
            {
                // First half: items whose head row belongs to the current plant or to the shared
                // "ALL" plant.
                FroStr = " From "+AppStartup.HeadTbl+" h,"+AppStartup.ItemTbl+" i where i.CODE=h.CODE and (h.PLANTID="+
                         AppStartup.LedgerDb.QuoteValue(AppStartup.Network.PlantID)+" or h.PLANTID="+AppStartup.LedgerDb.QuoteValue("ALL")+")";
                // Second half: child items reached through the parts table, where p.CODE is a
                // parent whose head h1 is in this plant or "ALL" and p.KCODE is a child whose own
                // head h is not in this plant, has a null plant, or is "ALL". This pulls in
                // components that are used here but registered elsewhere.
                OrderStr= " From "+AppStartup.PrtsTbl+" p,"+AppStartup.HeadTbl+" h1,"+AppStartup.HeadTbl+" h,"+AppStartup.ItemTbl+" i where i.CODE=h.CODE and (h1.PLANTID="+
                          AppStartup.LedgerDb.QuoteValue(AppStartup.Network.PlantID)+" or h1.PLANTID="+AppStartup.LedgerDb.QuoteValue("ALL")+") and ("+
                          AppStartup.LedgerDb.NotEqOrNull("h.PLANTID", AppStartup.LedgerDb.QuoteValue(AppStartup.Network.PlantID))+" or h.PLANTID="+
                          AppStartup.LedgerDb.QuoteValue("ALL")+") and p.CODE=h1.CODE and p.KCODE=h.CODE";
                // The two SELECTs are joined with "Union", so an item that appears in both halves
                // is expected once; SelectStr already starts with distinct for each half.
                Outstr = AppStartup.LedgerDb.MakeUnionSQLStr("Union",new[]
                {
                    "Select "+SelectStr+FroStr+_InpStr,
                    "Select "+SelectStr+OrderStr+_InpStr
                }, "");
            }
            else
            {
                // Plain join with no plant filter; FroStr ends in a WHERE condition so _InpStr can
                // append more conditions.
                FroStr = " From "+AppStartup.ItemTbl+" i,"+AppStartup.HeadTbl+" h Where i.CODE=h.CODE ";
                OrderStr = "";
                Outstr = "Select "+SelectStr+FroStr+_InpStr;
            }

            return Outstr;
        }
        /// <summary>
        /// Copies the editor's current property values into a TItemMemoryRc. Several struct fields
        /// take values from properties with different names, so a search on one name will not find
        /// the other.
        /// </summary>
        public TItemMemoryRc AllMemory()
        {
            // Starts from default, not Clear, so any field not assigned below stays null or 0.
            // MatoemH and CaleM are not assigned here and stay 0.
            var Outrc = default(TItemMemoryRc);
            Outrc.Code = Code;
            Outrc.Name = Name;
            Outrc.Bunr = Bunr;
            Outrc.FixLevel = FixLevel;
            Outrc.PlantID = PlantID;
            // Rate takes Rounding and DRate takes DisplayRounding, the same properties SetAll
            // fills from rc.Kaku and rc.DKaku.
            Outrc.Rate = Rounding;
            Outrc.DRate = DisplayRounding;
            Outrc.FixedPeriod = FixedMaterialCost;
            Outrc.StartStock = StockQuantity;
            Outrc.MaxZaik = MaxZaik;
            Outrc.MinZaik = MinZaik;
            Outrc.ZaikMin = ZaikMin;
            Outrc.Lead = Lead;
            Outrc.Lead2 = Lead2;
            // ExpiryPeriod takes PeriodCode, which SetAll fills from rc.Kouki, and ExpiryPeriod2
            // takes Kouki2.
            Outrc.ExpiryPeriod = PeriodCode;
            Outrc.TaniKouki = TaniKouki;
            Outrc.ExpiryPeriod2 = Kouki2;
            Outrc.Replenish = SupplementQuantity;
            Outrc.Kuriage = Kuriage;
            Outrc.Bumo = Bumo;
            Outrc.Vendor = Vendor;
            Outrc.Hokan = Hokan;
            // LotCount takes LotH, while DoLotSplit further down takes the LotCount property; the
            // two names cross over and are easy to confuse.
            Outrc.LotCount = LotH;
            Outrc.LotSize = LotS;
            Outrc.LotSize2 = LotS2;
            Outrc.MaxLotH = MaxLotH;
            Outrc.MaxLotS = MaxLotS;
            Outrc.LotCountTotal = LotHT;
            Outrc.LotKikan = LotKikan;
            Outrc.HcTenKanri = HcTenKanri;
            Outrc.ChangeKaku = ChangeKaku;
            Outrc.HikiKu = HikiKu;
            Outrc.KoutHiki = KoutHiki;
            Outrc.MinasiKubu = MinasiKubu;
            Outrc.MinasiGendo = MinasiGendo;
            Outrc.PickKu = PickKu;
            Outrc.PickLotS = PickLotS;
            Outrc.SPickKu = SPickKu;
            Outrc.NoKanri = NoKanri;
            Outrc.Furyou = Furyou;
            Outrc.StZaikEnd = STZaikEnd;
            Outrc.Uchikiri = Uchikiri;
            Outrc.PDigits = PieceDigits;
            Outrc.JCode = JCode;
            Outrc.PCapa = PCapa;
            Outrc.LevelJ = AmountJ;
            Outrc.KanzanZ = KanzanZ;
            Outrc.KanzanP = KanzanP;
            Outrc.KanzanZA = KanzanZA;
            Outrc.KanzanJ = KanzanJ;
            Outrc.KanzanV = KanzanV;
            Outrc.KanzanK = KanzanK;
            // DoLotSplit is filled from the LotCount property, not from LotH.
            Outrc.DoLotSplit = LotCount;
            Outrc.Tani1 = Tani1;
            Outrc.Tani2 = Tani2;
            Outrc.DefaultAKu = DefaultAKu;
            Outrc.DefaultAKu2 = DefaultAKu2;
            Outrc.DefaultJKu = DefaultJKu;
            Outrc.DefaultJKu2 = DefaultJKu2;
            Outrc.TankaH = TankaH;
            Outrc.KigenKubu = KigenKubu;
            Outrc.Kigen = Kigen;
            Outrc.NextBumo = NextBumo;
            Outrc.HikiLotS = HikiLotS;
            Outrc.Name = Name;
            Outrc.MainBumo = MainBumo;
            // DoMultiple takes DoMultiplicity and SerialBlockCount takes ProductionClass; these
            // head-table values reach the struct only through these properties.
            Outrc.DoMultiple = DoMultiplicity;
            Outrc.DoSeiban = DoSeiban;
            Outrc.LinkSlip = LinkSlip;
            Outrc.SerialBlockCount = ProductionClass;
            Outrc.DoRirekiKo = DoRirekiKo;
            Outrc.ProjOnly = ProjOnly;
            Outrc.ParentFlag = ParentFlag;
            Outrc.DoRirekiOya = DoRirekiOya;
            Outrc.Himoku = Himoku;
            Outrc.Note = Note;
            return Outrc;
        }

        /// <summary>
        /// Uses the base class's default DbControl and commit setting.
        /// </summary>
        public ItemTable()
        {
            tName = AppStartup.ItemTbl;
            SetDefValInTeigi();
        }
        /// <summary>
        /// Replaces DbControl with the given builder, so quoting in InsertStr and execution in
        /// Insert use that connection.
        /// </summary>
        public ItemTable(SqlBuilder _DBL)
        {
            DbControl = _DBL;
            tName = AppStartup.ItemTbl;
            SetDefValInTeigi();
        }
        /// <summary>
        /// Passes the commit setting to the base; SetAll reads it through AutoCommit to decide
        /// whether Put posts immediately.
        /// </summary>
        public ItemTable(bool _AutoCommit)
            : base(_AutoCommit)
        {
            tName = AppStartup.ItemTbl;
            SetDefValInTeigi();
        }
        public ItemTable(SqlBuilder _DBL, bool _AutoCommit)
            : base(_AutoCommit)
        {
            DbControl = _DBL;
            tName = AppStartup.ItemTbl;
            SetDefValInTeigi();
        }

        /// <summary>
        /// Adds a new row from rc, loading the column layout first if the table has none. Unlike
        /// AddSumi, it sends message 31790 through AppStartup.Err.ExitEmg and message 31791 through
        /// AppStartup.Ui.MsgS before calling SetAll.
        /// </summary>
        public bool Add(TItemRc rc)
        {
            if (Table.Columns.Count == 0)
            {
                // "where 1=2" returns no rows, but it gives the DataTable its columns so SetAll
                // has fields to write into.
                GetSQL("select * from " + AppStartup.ItemTbl+" where 1=2");
            }
            AppStartup.Err.ExitEmg(MessageTranslator.TransMsg(31790)+" TItemData");
            AppStartup.Ui.MsgS(MessageTranslator.TransMsg(31791));
            return SetAll(rc, true);
        }
        /// <summary>
        /// Same as Add without the two messages: loads the column layout if needed, then stores rc
        /// as a new row, which always posts because IsAdd is true.
        /// </summary>
        public bool AddSumi(TItemRc rc)
        {
            if (Table.Columns.Count == 0)
            {
                GetSQL("select * from " + AppStartup.ItemTbl+" where 1=2");
            }
            return SetAll(rc, true);
        }
        /// <summary>
        /// Overwrites the current row with rc in edit mode. SetAll posts only when AutoCommit is
        /// on, so otherwise the change waits for a later Post.
        /// </summary>
        public bool Put(TItemRc rc)
        {
            return SetAll(rc, false);
        }

        /// <summary>
        /// Builds an INSERT from rc by growing two matching lists, FStr for columns and VStr for
        /// values, so each column's position matches its value's position. Strings go through
        /// DbControl.QuoteValue and numbers through ToString.
        /// </summary>
        public string InsertStr(TItemRc rc, string Kubu, string tName)
        {
            // FStr and VStr are instance fields shared with the user-field helpers, so they must
            // be cleared before each build.
            FStr = "";
            VStr = "";
            // A non-empty Kubu marks a log insert: it adds the MKUBU mode and an ORGDATE stamp,
            // and it also switches the target table to AppStartup.LItmTbl below.
            if (TextExtensions.isNotNull(Kubu))
            {
                FStr += ",MKUBU"; VStr += ",'" + Kubu + "'";
                FStr += ",ORGDATE"; VStr += ",'" + LL_DBLib.TodayKousinDate() + "'";
            }
            // Every fragment starts with a comma; the single leading comma is removed once, after
            // all fields are added.
            FStr += ",CODE"; VStr += "," + DbControl.QuoteValue(rc.Code);
            FStr += ",BUNR"; VStr += "," + DbControl.QuoteValue(rc.Bunr);
            FStr += ",BUMO"; VStr += "," + DbControl.QuoteValue(rc.Bumo);
            FStr += ",VENDOR"; VStr += "," + DbControl.QuoteValue(rc.Vendor);
            FStr += ",FIXLEVEL"; VStr += "," + rc.FixLevel.ToString();
            FStr += ",DKAKU"; VStr += "," + rc.DKaku.ToString();
            FStr += ",KAKU"; VStr += "," + rc.Kaku.ToString();
            FStr += ",KOTEIM"; VStr += "," + rc.KoteiM.ToString();
            FStr += ",STZAIK"; VStr += "," + rc.StZaik.ToString();
            FStr += ",LEAD"; VStr += "," + rc.Lead.ToString();
            FStr += ",KOUKI"; VStr += "," + rc.Kouki.ToString();
            FStr += ",HOJYUU"; VStr += "," + rc.Hojyuu.ToString();
            FStr += ",KURIAGE"; VStr += "," + rc.Kuriage.ToString();
            FStr += ",JCODE"; VStr += "," + DbControl.QuoteValue(rc.JCode);
            FStr += ",KOUTHIKI"; VStr += "," + rc.KoutHiki.ToString();
            FStr += ",HOKAN"; VStr += "," + DbControl.QuoteValue(rc.Hokan);
            FStr += ",NEXTBUMO"; VStr += "," + DbControl.QuoteValue(rc.NextBumo);
            FStr += ",LOTH"; VStr += "," + rc.LotH.ToString();
            FStr += ",LOTS"; VStr += "," + rc.LotS.ToString();
            FStr += ",LOTS2"; VStr += "," + rc.LotS2.ToString();
            FStr += ",HIMOKU"; VStr += "," + rc.Himoku.ToString();
            FStr += ",FURYOU"; VStr += "," + rc.Furyou.ToString();
            FStr += ",LEAD2"; VStr += "," + rc.Lead2.ToString();
            FStr += ",TANIKOUKI"; VStr += "," + rc.TaniKouki.ToString();
            FStr += ",KOUKI2"; VStr += "," + rc.Kouki2.ToString();
            FStr += ",LINKSLIP"; VStr += "," + rc.LinkSlip.ToString();
            FStr += ",NOKANRI"; VStr += "," + rc.NoKanri.ToString();
            FStr += ",PICKKU"; VStr += "," + rc.PickKu.ToString();
            FStr += ",PICKLOTS"; VStr += "," + rc.PickLotS.ToString();
            FStr += ",SPICKKU"; VStr += "," + rc.SPickKu.ToString();
            FStr += ",HCTENKANRI"; VStr += "," + rc.HcTenKanri.ToString();
            FStr += ",CHANGEKAKU"; VStr += "," + rc.ChangeKaku.ToString();
            FStr += ",MAXZAIK"; VStr += "," + rc.MaxZaik.ToString();
            FStr += ",MINZAIK"; VStr += "," + rc.MinZaik.ToString();
            FStr += ",STDCOUNT"; VStr += "," + rc.StdCount.ToString();
            FStr += ",EMACOUNT"; VStr += "," + rc.EmaCount.ToString();
            FStr += ",ZAIKMIN"; VStr += "," + rc.ZaikMin.ToString();
            FStr += ",TEMPZAIKMIN"; VStr += "," + rc.TempZaikMin.ToString();
            FStr += ",MAXLOTH"; VStr += "," + rc.MaxLotH.ToString();
            FStr += ",MAXLOTS"; VStr += "," + rc.MaxLotS.ToString();
            FStr += ",LOTHT"; VStr += "," + rc.LotHT.ToString();
            FStr += ",LOTKIKAN"; VStr += "," + rc.LotKikan.ToString();
            FStr += ",FLATJYUN"; VStr += "," + rc.FlatJyun.ToString();
            FStr += ",STZAIKEND"; VStr += "," + DbControl.QuoteValue(rc.STZaikEnd);
            FStr += ",UCHIKIRI"; VStr += "," + DbControl.QuoteValue(rc.Uchikiri);
            FStr += ",MATOMEH"; VStr += "," + rc.MatomeH.ToString();
            FStr += ",CALEM"; VStr += "," + rc.CaleM.ToString();
            FStr += ",HIKIKU"; VStr += "," + rc.HikiKu.ToString();
            FStr += ",HIKILOTS"; VStr += "," + rc.HikiLotS.ToString();
            FStr += ",MINASIKUBU"; VStr += "," + rc.MinasiKubu.ToString();
            FStr += ",MINASIGENDO"; VStr += "," + rc.MinasiGendo.ToString();
            FStr += ",COMPO"; VStr += "," + DbControl.QuoteValue(rc.Compo);
            FStr += ",DOLOTBUNKATU"; VStr += "," + rc.DoLotBunkatu.ToString();
            FStr += ",PCAPA"; VStr += "," + rc.PCapa.ToString();
            FStr += ",TANKAH"; VStr += "," + rc.TankaH.ToString();
            FStr += ",SSUMPRICE"; VStr += "," + rc.SSumPrice.ToString();
            FStr += ",STUMIPRICE"; VStr += "," + rc.STumiPrice.ToString();
            FStr += ",PKET"; VStr += "," + rc.PKet.ToString();
            FStr += ",GAKUJ"; VStr += "," + rc.GakuJ.ToString();
            FStr += ",KANZANZ"; VStr += "," + rc.KanzanZ.ToString();
            FStr += ",KANZANP"; VStr += "," + rc.KanzanP.ToString();
            FStr += ",KANZANZA"; VStr += "," + rc.KanzanZA.ToString();
            FStr += ",KANZANJ"; VStr += "," + rc.KanzanJ.ToString();
            FStr += ",KANZANV"; VStr += "," + rc.KanzanV.ToString();
            FStr += ",KANZANK"; VStr += "," + rc.KanzanK.ToString();
            FStr += ",TANI2"; VStr += "," + DbControl.QuoteValue(rc.Tani2);
            FStr += ",DFAKU"; VStr += "," + DbControl.QuoteValue(rc.dfAKu);
            FStr += ",DFAKU2"; VStr += "," + DbControl.QuoteValue(rc.dfAKu2);
            FStr += ",DFJKU"; VStr += "," + DbControl.QuoteValue(rc.dfJKu);
            FStr += ",DFJKU2"; VStr += "," + DbControl.QuoteValue(rc.dfJKu2);
            FStr += ",KENSA"; VStr += "," + rc.Kensa.ToString();
            FStr += ",KDESNAME"; VStr += "," + DbControl.QuoteValue(rc.kDesName);
            FStr += ",SLNOHD"; VStr += "," + DbControl.QuoteValue(rc.SlNoHd);
            FStr += ",SETGRP"; VStr += "," + DbControl.QuoteValue(rc.SetGrp);
            FStr += ",SETGRPRATIO"; VStr += "," + rc.SetGrpRatio.ToString();
            FStr += ",KIGENKUBU"; VStr += "," + rc.KigenKubu.ToString();
            FStr += ",KIGEN"; VStr += "," + rc.Kigen.ToString();
            FStr += ",ACTLIMIT"; VStr += "," + rc.ActLimit.ToString();
            FStr += ",HIKILIMIT"; VStr += "," + rc.HikiLimit.ToString();
            FStr += ",NOTE"; VStr += "," + DbControl.QuoteValue(rc.Note);
            FStr += ",SYSNOTE"; VStr += "," + DbControl.QuoteValue(rc.SysNote);
            // INPUTDATE and INPUTUSER come from today's date and AppGlobals.MyUserID, not from
            // rc.InputDate or rc.InputUser, so each insert is stamped with the current time and
            // user.
            FStr += ",INPUTDATE"; VStr += ",'" + LL_DBLib.TodayInputDate().ToString() + "'";
            FStr += ",INPUTUSER"; VStr += "," + DbControl.QuoteValue(AppGlobals.MyUserID);

            // Adds user-defined fields while the lists still start with a comma, so the trim below
            // still removes exactly one separator.
            AddUserFldInsertStr(TextExtensions.isNotNull(Kubu), rc);

            // Remove(0, 1) drops one character, the leading comma. Both lists are non-empty at
            // this point because CODE is always added.
            FStr = FStr.Remove(0, 1);
            VStr = VStr.Remove(0, 1);
            // The same Kubu test as above picks the log table; otherwise the row goes into this
            // instance's own table.
            if (TextExtensions.isNotNull(Kubu))
            {
                return "insert into " + AppStartup.LItmTbl + " (" + FStr + ")\r\n values \r\n(" + VStr + ")";
            }
            return "insert into " + this.tName + " (" + FStr + ")\r\n values \r\n(" + VStr + ")";
        }
        /// <summary>
        /// Gets the user-defined columns for rc by loading rc into a throwaway ItemTable row and
        /// handing that row to UserFldInsertStr.
        /// </summary>
        private void AddUserFldInsertStr(bool IsLog, TItemRc rc)
        {
            var Work = new ItemTable();
            // GetNoData then AddRow(true) give the temporary editor one empty row, so Put has a
            // target to write into.
            Work.GetNoData();
            Work.AddRow(true);
            Work.Put(rc);
            // The user-field list is built only once per instance, from the first temporary row,
            // and reused on later inserts.
            if (UserfldList.Count == 0)
            {
                MakeUserFldList(Work);
            }
            UserFldInsertStr(IsLog, Work);
        }
        /// <summary>
        /// Inserts rc with raw SQL and, when a mode is given, writes a log copy. The result is true
        /// when the execute call returns at least 1; the log insert's result is not included.
        /// </summary>
        public bool Insert(TItemRc rc, TDMode Kubu = TDMode.err, bool DoWriteLog = true, bool IsLogTbl = false)
        {
            var ICubStr = "";

            // Only log-table inserts get a mode string. For a normal call ICubStr stays empty, so
            // InsertStr targets this table without MKUBU or ORGDATE.
            if (IsLogTbl)
            {
                ICubStr = MakeDModeStr(Kubu);
            }

            var rslt = DbControl.ExeSQLNoCheck(InsertStr(rc, ICubStr, tName));

            // The log copy is attempted whatever rslt was. Example: Insert(rc, TDMode.New) inserts
            // into the item table, then InsertLogATrn calls Insert(rc, New, false, true). That
            // second call targets the log table, and because DoWriteLog is false it does not
            // recurse again.
            if (Kubu != TDMode.err && DoWriteLog)
            {
                InsertLogATrn(rc, rc, Kubu, false);
            }

            return (1 <= rslt);

        }
        /// <summary>
        /// Writes a log row only when Network.DoLogWriteItem is 1. New and Modi log the new values;
        /// Del logs the original values. Any other mode, including err, writes nothing and returns
        /// true.
        /// </summary>
        public bool InsertLogATrn(TItemRc orgrc, TItemRc newrc, TDMode mode = TDMode.err, bool InDelAct = false)
        {
            var Outb = true;

            if (AppStartup.Network.DoLogWriteItem == 1)
            {
                if (TextExtensions.In(mode, TDMode.Modi, TDMode.New))
                {
                    // DoWriteLog is false and IsLogTbl is true, so this insert goes to the log
                    // table and does not start another log write.
                    Outb = Insert(newrc, mode, false, true);
                }
                else if (TextExtensions.In(mode, TDMode.Del))
                {
                    Outb = Insert(orgrc, mode, false, true);
                }
            }

            return Outb;
        }

        /// <summary>
        /// Reads each column of the editor's current row into a TItemRc, taking original values
        /// when Org is true and current values when it is false. Each Get call's type must match
        /// the field's type, since GetStr, GetInt and GetDcm are chosen per column.
        /// </summary>
        public static TItemRc GetAll(DataRowEditor ad, bool Org)
        {
            var Outrc = new TItemRc();
            Outrc.Code = ad.GetStr("CODE", Org);
            Outrc.Bunr = ad.GetStr("BUNR", Org);
            Outrc.Bumo = ad.GetStr("BUMO", Org);
            Outrc.Vendor = ad.GetStr("VENDOR", Org);
            Outrc.FixLevel = ad.GetInt("FIXLEVEL", Org);
            Outrc.DKaku = ad.GetDcm("DKAKU", Org);
            Outrc.Kaku = ad.GetDcm("KAKU", Org);
            Outrc.KoteiM = ad.GetInt("KOTEIM", Org);
            Outrc.StZaik = ad.GetDcm("STZAIK", Org);
            Outrc.Lead = ad.GetDcm("LEAD", Org);
            Outrc.Kouki = ad.GetDcm("KOUKI", Org);
            Outrc.Hojyuu = ad.GetInt("HOJYUU", Org);
            Outrc.Kuriage = ad.GetInt("KURIAGE", Org);
            Outrc.JCode = ad.GetStr("JCODE", Org);
            Outrc.KoutHiki = ad.GetInt("KOUTHIKI", Org);
            Outrc.Hokan = ad.GetStr("HOKAN", Org);
            Outrc.NextBumo = ad.GetStr("NEXTBUMO", Org);
            Outrc.LotH = ad.GetInt("LOTH", Org);
            Outrc.LotS = ad.GetDcm("LOTS", Org);
            Outrc.LotS2 = ad.GetDcm("LOTS2", Org);
            Outrc.Himoku = ad.GetInt("HIMOKU", Org);
            Outrc.Furyou = ad.GetDcm("FURYOU", Org);
            Outrc.Lead2 = ad.GetDcm("LEAD2", Org);
            Outrc.TaniKouki = ad.GetDcm("TANIKOUKI", Org);
            Outrc.Kouki2 = ad.GetDcm("KOUKI2", Org);
            Outrc.LinkSlip = ad.GetInt("LINKSLIP", Org);
            Outrc.NoKanri = ad.GetInt("NOKANRI", Org);
            Outrc.PickKu = ad.GetInt("PICKKU", Org);
            Outrc.PickLotS = ad.GetDcm("PICKLOTS", Org);
            Outrc.SPickKu = ad.GetInt("SPICKKU", Org);
            Outrc.HcTenKanri = ad.GetInt("HCTENKANRI", Org);
            Outrc.ChangeKaku = ad.GetInt("CHANGEKAKU", Org);
            Outrc.MaxZaik = ad.GetDcm("MAXZAIK", Org);
            Outrc.MinZaik = ad.GetDcm("MINZAIK", Org);
            Outrc.StdCount = ad.GetInt("STDCOUNT", Org);
            Outrc.EmaCount = ad.GetInt("EMACOUNT", Org);
            Outrc.ZaikMin = ad.GetDcm("ZAIKMIN", Org);
            Outrc.TempZaikMin = ad.GetDcm("TEMPZAIKMIN", Org);
            Outrc.MaxLotH = ad.GetInt("MAXLOTH", Org);
            Outrc.MaxLotS = ad.GetDcm("MAXLOTS", Org);
            Outrc.LotHT = ad.GetInt("LOTHT", Org);
            Outrc.LotKikan = ad.GetDcm("LOTKIKAN", Org);
            Outrc.FlatJyun = ad.GetInt("FLATJYUN", Org);
            Outrc.STZaikEnd = ad.GetStr("STZAIKEND", Org);
            Outrc.Uchikiri = ad.GetStr("UCHIKIRI", Org);
            Outrc.MatomeH = ad.GetInt("MATOMEH", Org);
            Outrc.CaleM = ad.GetInt("CALEM", Org);
            Outrc.HikiKu = ad.GetInt("HIKIKU", Org);
            Outrc.HikiLotS = ad.GetDcm("HIKILOTS", Org);
            Outrc.MinasiKubu = ad.GetInt("MINASIKUBU", Org);
            Outrc.MinasiGendo = ad.GetDcm("MINASIGENDO", Org);
            Outrc.Compo = ad.GetStr("COMPO", Org);
            Outrc.DoLotBunkatu = ad.GetInt("DOLOTBUNKATU", Org);
            Outrc.PCapa = ad.GetDcm("PCAPA", Org);
            Outrc.TankaH = ad.GetInt("TANKAH", Org);
            Outrc.SSumPrice = ad.GetDcm("SSUMPRICE", Org);
            Outrc.STumiPrice = ad.GetDcm("STUMIPRICE", Org);
            Outrc.PKet = ad.GetInt("PKET", Org);
            Outrc.GakuJ = ad.GetInt("GAKUJ", Org);
            Outrc.KanzanZ = ad.GetInt("KANZANZ", Org);
            Outrc.KanzanP = ad.GetInt("KANZANP", Org);
            Outrc.KanzanZA = ad.GetInt("KANZANZA", Org);
            Outrc.KanzanJ = ad.GetInt("KANZANJ", Org);
            Outrc.KanzanV = ad.GetInt("KANZANV", Org);
            Outrc.KanzanK = ad.GetDcm("KANZANK", Org);
            Outrc.Tani2 = ad.GetStr("TANI2", Org);
            Outrc.dfAKu = ad.GetStr("DFAKU", Org);
            Outrc.dfAKu2 = ad.GetStr("DFAKU2", Org);
            Outrc.dfJKu = ad.GetStr("DFJKU", Org);
            Outrc.dfJKu2 = ad.GetStr("DFJKU2", Org);
            Outrc.Kensa = ad.GetInt("KENSA", Org);
            Outrc.kDesName = ad.GetStr("KDESNAME", Org);
            Outrc.SlNoHd = ad.GetStr("SLNOHD", Org);
            Outrc.SetGrp = ad.GetStr("SETGRP", Org);
            Outrc.SetGrpRatio = ad.GetDcm("SETGRPRATIO", Org);
            Outrc.KigenKubu = ad.GetInt("KIGENKUBU", Org);
            Outrc.Kigen = ad.GetInt("KIGEN", Org);
            Outrc.ActLimit = ad.GetDcm("ACTLIMIT", Org);
            Outrc.HikiLimit = ad.GetDcm("HIKILIMIT", Org);
            Outrc.Note = ad.GetStr("NOTE", Org);
            Outrc.SysNote = ad.GetStr("SYSNOTE", Org);
            // INPUTDATE is read as a decimal, matching the numeric stamp InsertStr and SetAll
            // write from LL_DBLib.TodayInputDate.
            Outrc.InputDate = ad.GetDcm("INPUTDATE", Org);
            Outrc.InputUser = ad.GetStr("INPUTUSER", Org);
            return Outrc;
        }

        /// <summary>
        /// Copies rc into the current row through the typed properties, with AddMode set for the
        /// duration. It always returns true; any failure would have to come from Post or the
        /// property setters.
        /// </summary>
        private bool SetAll(TItemRc rc, bool IsAdd)
        {
            // AddMode is raised only while these assignments and the optional Post run, and it is
            // lowered again before returning.
            AddMode = IsAdd;
            Code = rc.Code;
            Bunr = rc.Bunr;
            Bumo = rc.Bumo;
            Vendor = rc.Vendor;
            FixLevel = rc.FixLevel;
            // Some record fields map to differently named properties: DKaku to DisplayRounding,
            // Kaku to Rounding, KoteiM to FixedMaterialCost, StZaik to StockQuantity, Kouki to
            // PeriodCode, Hojyuu to SupplementQuantity. Further down, PKet maps to PieceDigits,
            // GakuJ to AmountJ and SlNoHd to SerialNoHeader.
            DisplayRounding = rc.DKaku;
            Rounding = rc.Kaku;
            FixedMaterialCost = rc.KoteiM;
            StockQuantity = rc.StZaik;
            Lead = rc.Lead;
            PeriodCode = rc.Kouki;
            SupplementQuantity = rc.Hojyuu;
            Kuriage = rc.Kuriage;
            JCode = rc.JCode;
            KoutHiki = rc.KoutHiki;
            Hokan = rc.Hokan;
            NextBumo = rc.NextBumo;
            LotH = rc.LotH;
            LotS = rc.LotS;
            LotS2 = rc.LotS2;
            Himoku = rc.Himoku;
            Furyou = rc.Furyou;
            Lead2 = rc.Lead2;
            TaniKouki = rc.TaniKouki;
            Kouki2 = rc.Kouki2;
            LinkSlip = rc.LinkSlip;
            NoKanri = rc.NoKanri;
            PickKu = rc.PickKu;
            PickLotS = rc.PickLotS;
            SPickKu = rc.SPickKu;
            HcTenKanri = rc.HcTenKanri;
            ChangeKaku = rc.ChangeKaku;
            MaxZaik = rc.MaxZaik;
            MinZaik = rc.MinZaik;
            StdCount = rc.StdCount;
            EmaCount = rc.EmaCount;
            ZaikMin = rc.ZaikMin;
            TempZaikMin = rc.TempZaikMin;
            MaxLotH = rc.MaxLotH;
            MaxLotS = rc.MaxLotS;
            LotHT = rc.LotHT;
            LotKikan = rc.LotKikan;
            FlatJyun = rc.FlatJyun;
            STZaikEnd = rc.STZaikEnd;
            Uchikiri = rc.Uchikiri;
            MatomeH = rc.MatomeH;
            CaleM = rc.CaleM;
            HikiKu = rc.HikiKu;
            HikiLotS = rc.HikiLotS;
            MinasiKubu = rc.MinasiKubu;
            MinasiGendo = rc.MinasiGendo;
            Compo = rc.Compo;
            DoLotBunkatu = rc.DoLotBunkatu;
            PCapa = rc.PCapa;
            TankaH = rc.TankaH;
            SSumPrice = rc.SSumPrice;
            STumiPrice = rc.STumiPrice;
            PieceDigits = rc.PKet;
            AmountJ = rc.GakuJ;
            KanzanZ = rc.KanzanZ;
            KanzanP = rc.KanzanP;
            KanzanZA = rc.KanzanZA;
            KanzanJ = rc.KanzanJ;
            KanzanV = rc.KanzanV;
            KanzanK = rc.KanzanK;
            Tani2 = rc.Tani2;
            DefaultAKu = rc.dfAKu;
            DefaultAKu2 = rc.dfAKu2;
            DefaultJKu = rc.dfJKu;
            DefaultJKu2 = rc.dfJKu2;
            Kensa = rc.Kensa;
            kDesName = rc.kDesName;
            SerialNoHeader = rc.SlNoHd;
            SetGrp = rc.SetGrp;
            SetGrpRatio = rc.SetGrpRatio;
            KigenKubu = rc.KigenKubu;
            Kigen = rc.Kigen;
            ActLimit = rc.ActLimit;
            HikiLimit = rc.HikiLimit;
            Note = rc.Note;
            SysNote = rc.SysNote;
            // The input stamp is replaced with the current date and user, so rc.InputDate and
            // rc.InputUser are not stored.
            InputDate = LL_DBLib.TodayInputDate();
            InputUser = AppGlobals.MyUserID;
            // New rows always post. Edits post only when AutoCommit is on; the non-short-circuit |
            // gives the same result here as ||.
            if (AutoCommit | IsAdd)
            {
                Post();
            }
            AddMode = false;
            return true;
        }

        /// <summary>
        /// The current row as a TItemRc. The setter applies the record and then calls Post.
        /// </summary>
        public TItemRc All
        {
            get
            {
                return GetAll(this, false);
            }
            set
            {
                SetAll(value, false);
                // Post runs here regardless of AutoCommit, so assigning All always reaches Post.
                // With AutoCommit on, SetAll has already posted once before this call.
                Post();
            }
        }
        /// <summary>
        /// The row's original values, as they were before the pending edits, read through GetAll
        /// with Org set to true.
        /// </summary>
        public TItemRc AllOrg
        {
            get
            {
                return GetAll(this, true);
            }
        }

        /// <summary>
        /// The column list shared by both SelectSQL branches. Unprefixed names are resolved by the
        /// database across the joined tables, so any added column that exists in more than one of
        /// them needs an h. or i. prefix.
        /// </summary>
        public static string SelectStr="distinct h.NAME,"+
                                       "BUNR,FIXLEVEL,KAKU,DKAKU,KOTEIM,STZAIK,MAXZAIK,MINZAIK,ZAIKMIN,KURIAGE,HOJYUU,"+
                                       "h.PLANTID,h.MAINBUMO,h.DOFUKUSUU,h.DORIREKIKO,h.PROJONLY,h.DORIREKIOYA,h.DOSEIBAN,h.SEIBHKU,"+
                                       "i.LINKSLIP,CHANGEKAKU,KOUKI,KOUKI2,TANIKOUKI,LEAD,LEAD2,i.FURYOU,LOTH,LOTS,LOTS2,STZAIKEND,"+
                                       "UCHIKIRI,MATOMEH,CALEM,MAXLOTH,MAXLOTS,LOTHT,LOTKIKAN,VENDOR,HIKIKU,MINASIKUBU,MINASIGENDO,"+
                                       "PICKKU,PICKLOTS,SPICKKU,HOKAN,i.CODE,i.BUMO,HCTENKANRI,PKET,KOUTHIKI,i.INPUTDATE,"+
                                       "h.DOLOT,h.TANI1,i.TANI2,i.DFAKU,i.DFAKU2,i.DFJKU,i.DFJKU2,"+
                                       "h.OYAK,i.NOKANRI,i.JCODE,i.PCAPA,i.GAKUJ,i.KANZANZ,i.KANZANZA,i.KANZANP,i.KANZANJ,i.KANZANV,i.KANZANK,"+
                                       "i.TANKAH,i.KIGENKUBU,i.KIGEN,i.NEXTBUMO,i.HIKILOTS,i.HIMOKU,i.NOTE ";
    };


}
