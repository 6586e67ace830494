/*
 * Maps a table name to a newly built data-entry form for that table. The string is compared in
 * turn against a long list of table-name constants from AlneNix.AppStartup and against one
 * instance member, AlternatePayableKey, and the first match picks the form type. The supplied
 * DataHouseControl is stored on the new form as either MainDh or SubDh, depending on the table, so
 * one form type can be bound to two tables through different slots. A few tables choose between
 * form types at call time by reading instance flags. When no table matches, the result stays null,
 * and callers must check for that.
 */
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Net.Mail;
using System.Xml.Serialization;
using System.Xml.XPath;
using HtmlAgilityPack;
using ClosedXML.Excel;

namespace OrderEntry {
    public partial class TextReadForm: BaseDockForm2 {
        /// <summary>
        /// Each call constructs a new form instance and caches nothing, so two calls with the same
        /// tbl return two distinct objects, and the caller is responsible for showing and disposing
        /// them. Every test uses string ==, which compares values ordinally and is case-sensitive,
        /// so a name that differs from a constant only in letter case matches no branch.
        /// </summary>
        public DataEntryForm OwnerForm(string tbl,DataHouseControl dh) {
            // This stays null if no branch matches, and that null is what the method returns. A
            // null tbl matches no branch unless one of the compared constants is itself null.
            DataEntryForm o = null;
            // Branches are tested from top to bottom and the first match wins. If two compared
            // names hold the same string, only the earlier branch can ever run for it. Most
            // branches construct the form and set MainDh, and the few exceptions are commented
            // where they occur.
            if (tbl == AlneNix.AppStartup.AActTbl) {
                o = new TranReadForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.ATrnTbl) {
                o = new TranWriteForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.BaikTbl) {
                o = new BaikForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.BunkTbl) {
                o = new BunkLovForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.CaleTbl) {
                o = new CaleMakeForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.ChngTbl) {
                o = new ChangeForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.ContTbl) {
                o = new ContentView(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.MngeTbl) {
                o = new ManageView(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.DictTbl) {
                o = new DictionaryForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.CostTbl) {
                // CostTbl and Cst2Tbl both produce a CostForm bound through MainDh, so the only
                // difference between the two tables that this method passes on is the dh argument.
                o = new CostForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.Cst2Tbl) {
                o = new CostForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.CurrTbl) {
                o = new CurrencyMasterForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.CustTbl) {
                o = new CustomerMasterForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.WManTbl) {
                o = new WManForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.TActTbl) {
                o = new UDbub(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.DelvTbl) {
                o = new DeliveryForm2(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.DlvMTbl) {
                // DlvMTbl builds the same DeliveryForm2 type as DelvTbl just above, but stores dh
                // in SubDh instead of MainDh. MainDh is not assigned by this method on this path,
                // so it holds whatever the form itself sets.
                o = new DeliveryForm2(); o.SubDh = dh;
            } else if (tbl == AlneNix.AppStartup.DiviTbl) {
                o = new DiviForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.EPBMTbl) {
                o = new InfoForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.SeibTbl) {
                // SeibTbl is one of four tables, with MfctTbl, LnkPTbl and LnkSTbl further down,
                // that each yield an AllocationTreeForm bound through MainDh.
                o = new AllocationTreeForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.GameTbl) {
                // GameTbl and KensTbl both map to MainForm4, and KanmTbl and KanpTbl both map to
                // MainForm3, each wired through MainDh in the same way.
                o = new MainForm4(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.GnkBTbl) {
                o = new SeibanTotalForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.GnkITbl) {
                o = new CostLedgerForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.GnkLTbl) {
                o = new CostLedgerForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.GnkSTbl) {
                o = new CostSummaryForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.HActTbl) {
                o = new ActInputForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.HeadTbl) {
                // HeadTbl and ItemTbl both yield ItemMasterForm2, but HeadTbl fills MainDh here
                // while ItemTbl fills SubDh, matching the slot split used for DelvTbl and DlvMTbl.
                o = new ItemMasterForm2(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.HikiTbl) {
                o = new PurchaseEntryForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.HostTbl) {
                // HostTbl and HsFcTbl produce identical HostWindow setups, and the same is true
                // for TmFcTbl and TrmlTbl with TerminalForm.
                o = new HostWindow(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.HsFcTbl) {
                o = new HostWindow(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.IraiTbl) {
                o = new IraiQueryForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.ItemTbl) {
                // Only SubDh is set for ItemTbl, so the form's MainDh is left as the form's
                // constructor leaves it.
                o = new ItemMasterForm2(); o.SubDh = dh;
            } else if (tbl == AlneNix.AppStartup.JikaTbl) {
                o = new JikaForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.JrnlTbl) {
                o = new JournalView(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.KaikTbl) {
                o = new PayablesForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.KanmTbl) {
                o = new MainForm3(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.KanpTbl) {
                o = new MainForm3(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.KensTbl) {
                o = new MainForm4(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.MfctTbl) {
                o = new AllocationTreeForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.KoutTbl) {
                o = new KoutForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.MituTbl) {
                o = new EstimateForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.NyukTbl) {
                o = new PaymentEntryForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.PActTbl) {
                // Two flags choose among three form types, and UseEditPayableForm is checked
                // first, so it wins when both flags are true. For example, with UseEditPayableForm
                // false and UsePreferredPayableForm true, the result is an OrderEntryForm. With
                // both false, the result is a PickActForm.
                if (UseEditPayableForm) {
                    o = new ActEntryForm();
                } else if (UsePreferredPayableForm) {
                    o = new OrderEntryForm();
                } else {
                    o = new PickActForm();
                }
                // The assignment comes after the inner if so that whichever of the three forms was
                // built receives dh. o cannot be null here, because every inner path assigns a new
                // instance.
                o.MainDh = dh;
             } else if (tbl == AlternatePayableKey) {
                o = new OrderEntryForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.PickTbl) {
                o = new PickForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.ProjTbl) {
                o = new ProjectEditForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.PrtsTbl) {
                o = new PartsStructureForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.RActTbl) {
                o = new ReceiptEntryForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.ReceTbl) {
                o = new ReceOrderForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.SActTbl) {
                o = new InputForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.SectTbl) {
                o = new SectionForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.SeikTbl) {
                // SeikTbl and TimeTbl both yield MrpForm, and TogoTbl and TOrgTbl below both yield
                // BomDetailForm.
                o = new MrpForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.TimeTbl) {
                o = new MrpForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.SikaTbl) {
                o = new SikaForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.SkyuTbl) {
                o = new SkyuForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.SlipTbl) {
                o = new AllocationPanel(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.TankTbl) {
                o = new TankForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.TeikTbl) {
                o = new TeikiTreeForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.TogoTbl) {
                o = new BomDetailForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.TOrgTbl) {
                o = new BomDetailForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.TmplTbl) {
                // TmplTbl yields the older ItemMasterForm type, not the ItemMasterForm2 used for
                // HeadTbl and ItemTbl.
                o = new ItemMasterForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.TmFcTbl) {
                o = new TerminalForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.TrceTbl) {
                o = new TraceTreeForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.TrmlTbl) {
                o = new TerminalForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.UrikTbl) {
                o = new JurikForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.WorkTbl) {
                o = new WorkForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.ZaikTbl) {
                // The flag is negated, so UseAlternateStockForm false gives QZaikForm and true
                // gives StockTakeForm. The ZLotTbl branch below reads the same flag, so both stock
                // tables always get the same form type on a given call.
                if (!UseAlternateStockForm) {
                    o = new QZaikForm();
                } else {
                    o = new StockTakeForm();
                }
                // As with the payable branch, dh is assigned once after the inner choice, so both
                // candidate forms get it through MainDh.
                o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.ZLotTbl) {
                // ZLotTbl makes the same form choice as ZaikTbl but hands dh to SubDh, the same
                // split used for the other paired tables above.
                if (!UseAlternateStockForm) {
                    o = new QZaikForm();
                } else {
                    o = new StockTakeForm();
                }
                o.SubDh = dh;
            } else if (tbl == AlneNix.AppStartup.ZOldTbl) {
                o = new ZoldStockForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.ZuCdTbl) {
                // ZuCdTbl and EPBMTbl both map to InfoForm through MainDh.
                o = new InfoForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.BankTbl) {
                o = new BankForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.LRecTbl) {
                o = new DetailQueryForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.LRAcTbl) {
                o = new MasterQueryForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.LSAcTbl) {
                o = new SplitQueryForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.LHAcTbl) {
                o = new ItemInfoForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.LSlpTbl) {
                o = new SlipForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.LHikTbl) {
                o = new HikiQueryForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.LPAcTbl) {
                o = new MoveFilterForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.LHedTbl) {
                o = new HedQueryForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.LItmTbl) {
                o = new ItemQueryForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.LSctTbl) {
                o = new SelectionForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.LManTbl) {
                o = new ManagementForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.LPrtTbl) {
                o = new PrintForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.LCurTbl) {
                o = new QlCurForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.LTnkTbl) {
                o = new UnitPriceEntryForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.LBnkTbl) {
                o = new QlBnkForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.LDivTbl) {
                o = new QlDivForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.LChgTbl) {
                o = new QlChgForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.LKouTbl) {
                o = new KouQueryForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.LJikTbl) {
                o = new JikQueryForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.LZaiTbl) {
                o = new StockEntryForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.LPyATbl) {
                o = new PyaQueryForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.LNykTbl) {
                o = new NykQueryForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.LSkyTbl) {
                o = new SkyQueryForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.LCalTbl) {
                o = new QlCalForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.LCstTbl) {
                o = new QlCstForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.LBaiTbl) {
                o = new QlBaiForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.LTekTbl) {
                o = new RemarkForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.LWrkTbl) {
                o = new WorkEntryForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.LnkPTbl) {
                o = new AllocationTreeForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.LnkSTbl) {
                o = new AllocationTreeForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.PackTbl) {
                o = new PackForm(); o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.VhclTbl) {
                // From here on, construction and assignment are written on separate lines. This
                // behaves the same as the one-line branches above, since o is always set before
                // MainDh is assigned.
                o = new VehicleMasterForm();
                o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.HaisTbl) {
                o = new DeliveryForm();
                o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.LoadTbl) {
                o = new LoadForm();
                o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.AreaTbl) {
                o = new MainArea();
                o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.UserTbl) {
                o = new NoteEditorForm();
                o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.SPrtTbl) {
                o = new PriceUpdateForm();
                o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.SrvcTbl) {
                o = new ServiceOrderForm();
                o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.RsrvTbl) {
                o = new ReservationForm();
                o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.PayMTbl) {
                o = new PayeeMasterForm();
                o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.PaySTbl) {
                o = new PaymentForm();
                o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.PayATbl) {
                o = new AccountsPayableForm();
                o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.RHikTbl) {
                // RHikTbl and LnkATbl both build a JPickForm bound through MainDh.
                o = new JPickForm();
                o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.LnkATbl) {
                o = new JPickForm();
                o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.EfldTbl) {
                // EfldTbl, UfldTbl, EFrmTbl and ETabTbl all build a ContentView through MainDh, as
                // ContTbl does earlier. The only table-specific input this method gives those
                // forms is the dh argument.
                o = new ContentView();
                o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.UfldTbl) {
                o = new ContentView();
                o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.EFrmTbl) {
                o = new ContentView();
                o.MainDh = dh;
            } else if (tbl == AlneNix.AppStartup.ETabTbl) {
                o = new ContentView();
                o.MainDh = dh;
            }
            // An unrecognized table does not throw. The method returns null, so callers must check
            // the result before using it.
            return o;
        }
    }
}
