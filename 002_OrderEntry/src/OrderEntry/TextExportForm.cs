/*
 * Builds journal-entry text files for an accounting package from purchase, sales, payment and
 * receipt records, then sets KEIRI=1 on the rows it exported. Each overridden Write method reads
 * the filter controls and calls the matching Get...TextData method. That method copies the
 * settings for its record kind from AppConfig into instance fields, queries the records joined to
 * the latest currency rate, and walks the result. Each row goes to KaikTextDatatoKaikeiRc, which
 * fills a JournalEntry from those fields and has the shared AccountingFormatter turn it into one
 * line. The formatter is created in the Load handler, so it must exist before any export runs.
 * Settings fields are overwritten by each export and are not all reloaded by every kind, so values
 * can carry over from one export to the next.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NonMailNet;
using System.IO;

using AlneNix;
using System.Data.OleDb;

namespace OrderEntry
{
    /// <summary>
    /// Overrides the four Write methods of TextWriteForm. Each takes the output file name and
    /// returns whether the export ran to its end, including a cancelled run or one stopped at the
    /// group 7 limit.
    /// </summary>
    public class TextExportForm : TextWriteForm
    {
        #region Class Variable

        public static TextExportForm Current;

        /// <summary>
        /// Holds this form's own type.
        /// </summary>
        public static System.Type FormType = typeof(TextExportForm);

        /// <summary>
        /// Created in the Load handler from AppConfig and used for the package name, auxiliary
        /// accounts, closing-day setup and line formatting. It is null until Load has run, so a
        /// Write call before that throws.
        /// </summary>
        AccountingFormatter kaikSy;

        // 計上区分
        private const int kUriKaik = 1;
        /// <summary>
        /// GetKaikTextData passes kUriKaik for purchase rows and GetUrikTextData passes kKaik3restu
        /// for sales rows. The prefixes of these constants do not match the Uri/Kaik prefixes of
        /// the settings fields below.
        /// </summary>
        private const int kKaik3restu = 2;
        /// <summary>
        /// Passed by GetPayTextData. Payments are keyed by vendor and may produce fee-only lines.
        /// </summary>
        private const int kPayKaik = 3;
        /// <summary>
        /// Passed by GetNyukTextData. Receipts are keyed by customer and may produce fee-only
        /// lines.
        /// </summary>
        private const int kNyuKaik = 4;

        // 仮科目のソース区分
        public const int cKariKamokuByItemHimoku = 0;
        /// <summary>
        /// With 0, the item's HIMOKU becomes the debit account of a normal purchase line, or the
        /// credit account of a reversed line. With 1, the configured account is used instead, and
        /// summed queries stop grouping by HIMOKU.
        /// </summary>
        public const int cKariKamokuBySettei = 1;

        // 摘要の出力区分
        public const int cBikouValWriteCode = 0;
        /// <summary>
        /// 0 writes the partner or item code into the description, and 1 writes names. Any other
        /// value leaves the description empty for purchase and sales lines, apart from the prefix
        /// mark and the order number.
        /// </summary>
        public const int cBikouValWriteName = 1;

        public const int cDelmComma = 0;
        public const int cDelmTab = 1;
        #endregion
        #region To SetPropety

        // 仮科目のソース区分
        public static int ssKariKamokuBy = 0;
        // 補助科目の出力モード
        public static int ssWriteHojyoKamokuMode = 0;
        // 摘要の出力区分
        public static int ssBikouVal = 0;


        /// <summary>
        /// Text put in front of every description. It is reloaded from the settings of the kind
        /// being exported, so each kind can carry its own mark.
        /// </summary>
        public System.String ssDordaVoWroteTekiyoMark = "";

        //入出区分CSV区切文字列
        public System.String KaikeiDelim = ",";
        // 基軸通貨へ変換する
        bool ssChgToBaseCurre = false;
        // 計上時のコード自動採番 
        bool ssAutoNumberingOnKaikei = false;
        // 起票日を伝票日付に使用する
        bool ssUseOriginalDate = false;
        // 支払・入金で摘要を出力する
        bool NeKGetBikou = true;

        /// <summary>
        /// The debit and credit accounts for reversed lines: sales, and purchases of supplied
        /// items. Both GetKaikTextData and GetUrikTextData load them, because purchase rows can
        /// land in the reversed branch too.
        /// </summary>
        int ssKariKamokuUri = 0;
        int ssKasiKamokuUri = 0;
        int ssKariBumoUri = 0;
        int ssKasiBumoUri = 0;

        /// <summary>
        /// Loaded only by GetKaikTextData. A sales export reads whatever values it last stored
        /// here, for accounts in no case and for departments in every case, and reads 0 before any
        /// purchase export has run.
        /// </summary>
        int ssKariKamokuKaik = 0;
        int ssKasiKamokuKaik = 0;
        int ssKariBumoKaik = 0;
        int ssKasiBumoKaik = 0;

        /// <summary>
        /// Loaded by GetPayTextData and read only for payment lines.
        /// </summary>
        int ssKariKamokuPay = 0;
        int ssKasiKamokuPay = 0;
        int ssKariBumoPay = 0;
        int ssKasiBumoPay = 0;

        /// <summary>
        /// Loaded by GetNyukTextData and read only for receipt lines.
        /// </summary>
        int ssKariKamokuNyu = 0;
        int ssKasiKamokuNyu = 0;
        int ssKariBumoNyu = 0;
        int ssKasiBumoNyu = 0;
        #endregion

        #region Controls

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel PnlKanri;
        private TextBoxWithLabel EdtDDate;
        private TextBoxWithLabel EdtSimebi;
        private System.Windows.Forms.Label label3;
        private TComboBox CBoxCust;
        private System.Windows.Forms.Label label4;
        private TComboBox CBoxVendor;
        private System.Windows.Forms.Label LblSysName;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Previous-month choice. Together with RBtnTouget it selects the period condition built by
        /// Dialogs.KakeSim and Dialogs.PayNyukSim. The designer checks it by default.
        /// </summary>
        private System.Windows.Forms.RadioButton RBtnZengetu;
        /// <summary>
        /// Current-month choice. When checked, every export looks up currency rates against
        /// AppGlobals.NextShime instead of AppGlobals.Shime.
        /// </summary>
        private System.Windows.Forms.RadioButton RBtnTouget;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// This and the two status buttons below are read only by GetSiki, which turns them into
        /// the KEIRI list pasted into each query.
        /// </summary>
        private System.Windows.Forms.RadioButton RBtnReWrite;
        private System.Windows.Forms.RadioButton RBtnFirst;
        private System.Windows.Forms.RadioButton RBtnTeisei;

        #endregion

        /// <summary>
        /// Only builds the controls. Combo contents, the formatter and the default slip date are
        /// set in the Load handler.
        /// </summary>
        public TextExportForm()
        {
            InitializeComponent();
        }

        #region Private Method

        /// <summary>
        /// Shows the target package name where the master selector normally sits. It also removes
        /// the XML export button and moves the filter panel into the upper split pane.
        /// </summary>
        private void ETranTxtWrite_Load(System.Object sender, EventArgs e)
        {
            // Every later step that calls kaikSy depends on this assignment, including the
            // package-name label on the next lines and all four exports.
            kaikSy = new AccountingFormatter(AppConfig);

            LblSysName.Parent = Container1.Panel1;
            LblSysName.Location = this.cBxMaster.Location;
            LblSysName.Text = kaikSy.KaikeiVersionName(AppConfig.VendorGroup);
            this.BarHeader.Items.Remove(this.BtnWriteXml);

            PnlKanri.Parent = Container1.Panel1;
            PnlKanri.Left = 0;
            // Placed under panel2, which sits in the same split pane, so the filter panel stays
            // below the existing header controls.
            PnlKanri.Top = panel2.Bottom;
            PnlKanri.Width = Container1.Panel1.Width;
            PnlKanri.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            // Fills CBoxVendor from the department table, limited to rows with GKU=0 and ordered
            // by BUMO. Both strings are pasted into the SQL as they stand.
            SetBMNCombo("where GKU=0", "BUMO");
            CBoxVendor.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            CBoxVendor.AutoCompleteSource = AutoCompleteSource.ListItems;
            // The Enter lookup is wired here rather than in the designer, after the items exist,
            // so the handler always has the list to search.
            CBoxVendor.KeyDown += new KeyEventHandler(this.CBoxVendor_KeyDown);
            // Fills CBoxCust with every customer, ordered by CUST. The empty where string adds no
            // condition.
            SetSIRIREExCombo("", "CUST");
            CBoxCust.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            CBoxCust.AutoCompleteSource = AutoCompleteSource.ListItems;
            CBoxCust.KeyDown += new KeyEventHandler(this.CBoxCust_KeyDown);

            // Today's date is the default slip date. The user can overwrite it, and it is passed
            // to every export as EtDDateTxt.
            EdtDDate._StrVal = Dialogs.ShowDateFormatY2(AppGlobals.Today19S);

            // The splitter is sized after the panel has been positioned, so the whole filter panel
            // stays visible.
            Container1.SplitterDistance = PnlKanri.Bottom + 30;

        }

        /// <summary>
        /// On Enter with free text that matches no list item, the item is looked up first by code
        /// and then by name. Only when neither matches is a message shown.
        /// </summary>
        private void CBoxCust_KeyDown(object sender, KeyEventArgs e)
        {

            // Runs only on Enter, with text typed and no item selected. A choice made from the
            // list keeps SelectedItem set and skips the search.
            if (e.KeyCode == Keys.Return && TextExtensions.isNotNull(CBoxCust.Text) && CBoxCust.SelectedItem == null)
            {
                // Every item in the list is a DepartmentOption, the "ALL" entry included. The Cast
                // would throw if any other type were added.
                var KikanList = CBoxCust.Items.Cast<DepartmentOption>();

                // The match is an exact, case-sensitive string comparison with the customer code
                // stored in Bumo. For example, typing "C001" selects the item whose code is
                // "C001", and the first match wins if codes repeat.
                var XList = KikanList.Where(f => f.Bumo == CBoxCust.Text).ToList();

                if (XList.Count > 0)
                {
                    CBoxCust.SelectedItem = XList[0];
                }
                else
                {
                    // Runs only when no code matched. The same typed text is then compared with
                    // the stored name.
                    XList = KikanList.Where(f => f.BName == CBoxCust.Text).ToList();

                    if (XList.Count > 0)
                    {
                        CBoxCust.SelectedItem = XList[0];
                    }
                    else
                    {
                        // SelectedItem stays null after the message. GetBumoCode then returns an
                        // empty string, so the export falls back to the closing-day filter.
                        Dialogs.MsgS(MessageTranslator.TransMsg(30993) + CBoxCust.Text + MessageTranslator.TransMsg(47200));
                    }

                }
            }
        }

        /// <summary>
        /// Same lookup as CBoxCust_KeyDown, run on the vendor list. Only the suffix of the
        /// not-found message differs.
        /// </summary>
        private void CBoxVendor_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return && TextExtensions.isNotNull(CBoxVendor.Text) && CBoxVendor.SelectedItem == null)
            {
                var KikanList = CBoxVendor.Items.Cast<DepartmentOption>();

                // An exact match on the department code is tried first and an exact match on the
                // name second. When several items match, the first in list order is taken.
                var XList = KikanList.Where(f => f.Bumo == CBoxVendor.Text).ToList();

                if (XList.Count > 0)
                {
                    CBoxVendor.SelectedItem = XList[0];
                }
                else
                {
                    XList = KikanList.Where(f => f.BName == CBoxVendor.Text).ToList();

                    if (XList.Count > 0)
                    {
                        CBoxVendor.SelectedItem = XList[0];
                    }
                    else
                    {
                        // Nothing is selected after the message, so WriteKaik and WritePay receive
                        // an empty vendor code and fall back to the closing-day filter.
                        Dialogs.MsgS(MessageTranslator.TransMsg(30993) + CBoxVendor.Text + MessageTranslator.TransMsg(47201));
                    }

                }
            }
        }

        /// <summary>
        /// Formats one record of the given kind (purchase, sales, payment or receipt) and writes it
        /// as a single journal line. Returns true only when the line is written.
        /// </summary>
        public Boolean KaikTextDatatoKaikeiRc(StreamWriter TxtFile, DataRowEditor KaikData, int isKaik, Boolean SumMode, string FName, string EtDDateTxt, ref int RepeatCount)
        {
            // Becomes true only after WriteLine succeeds. Every early return and every exception
            // leaves it false.
            bool val = false;
            bool NyuZeroCase = false;
            // Holds the original order number while auto-numbering is on, so it can be put back in
            // front of the description later.
            string ketasuu = "";
            string OneLine;

            // A fresh entry is built for every row, so no values carry over from the previous
            // line.
            JournalEntry OneRecord = new JournalEntry();

            // VenCode appears only in the closing-day error message. Vname and ktraNeText feed the
            // entry's Bumo field, the auxiliary account and the description.
            string VenCode = "";
            string Vname = "";
            string ktraNeText = "";
            // Purchases and payments are keyed by vendor, sales and receipts by customer. Any
            // other kind leaves the names empty.
            if (TextExtensions.In(isKaik,new[]{kUriKaik,kPayKaik}))
            {
                // The translated label in front of the code makes the error message read as a
                // labelled vendor code.
                VenCode = MessageTranslator.TransMsg(5433) + KaikData.Vendor.Trim();
                Vname = KaikData.Vendor.Trim();
                ktraNeText = KaikData.VendorName.Trim();
            }else if (TextExtensions.In(isKaik,new[]{kKaik3restu,kNyuKaik}))
            {
                VenCode = MessageTranslator.TransMsg(10840) + KaikData.Cust.Trim();
                Vname = KaikData.Cust.Trim();
                ktraNeText = KaikData.CustName.Trim();
            }

            // Wraps ChgToBaseCurre so each amount branch needs a single call. The conversion flags
            // are read at call time, so they follow the settings the calling export loaded.
            Func<decimal, decimal, string, decimal> ToBaseCurrez = (isGaku1, iCRate, opeString) =>
            {
                return ChgToBaseCurre(isGaku1, iCRate, opeString);
            };


            // The count goes up before the line is written, so a record that fails to format still
            // uses up a sequence number. The count is also passed to ChgToKaikeiFormat as the
            // line's sequence value.
            RepeatCount++;

            // The directory is filled in only so the error message shows a full path. The file
            // itself is already open.
            if (TextExtensions.isNull(Path.GetDirectoryName(FName)))
            {
                // For example, "out.txt" becomes the working directory, a backslash, then
                // "out.txt". Only the message text changes.
                FName = Environment.CurrentDirectory + "\\" + FName;
            }

            // The catch below also covers formatter and data-access failures, so one bad row does
            // not stop the export loop.
            try
            {
                // A zero payment amount marks the row as a fee-only row. This is how the
                // duplicated CHARGE rows from the union queries are recognised.
                if (isKaik == kPayKaik && KaikData.PayGaku == 0)
                {
                    // Both flags feed the same variable. Only the one that matches isKaik can be
                    // set, because each test also checks the kind.
                    NyuZeroCase = true;
                }

                if (isKaik == kNyuKaik && KaikData.Amount == 0)
                {
                    NyuZeroCase = true;
                }

                // A record whose closing day is 0 stops the whole export through the error exit.
                // No line is written for it.
                if (KaikData.Sime == 0)
                {
                    // VenCode names the partner whose closing day is missing, so the user can fix
                    // its master data.
                    AppStartup.Err.Exit(MessageTranslator.TransMsg(32412) + VenCode);

                    return false;
                }
                OneRecord.Clear();
                if (isKaik == kUriKaik)
                {
                    // Each kind takes its own document number. For kinds 1 to 4 the Trim calls
                    // remove padding, so the blank literals that summed queries return become
                    // empty.
                    OneRecord.POrder = KaikData.POrder.Trim();
                }
                else if (isKaik == kKaik3restu)
                {
                    OneRecord.POrder = KaikData.SOrder.Trim();
                }
                else if (isKaik == kPayKaik)
                {
                    OneRecord.POrder = KaikData.PayOrder.Trim();
                }
                else if (isKaik == kNyuKaik)
                {
                    OneRecord.POrder = KaikData.NNum.Trim();
                }

                //計上時に自動採番した場合は元の発注番号を摘要欄に埋め込む
                if (ssAutoNumberingOnKaikei)
                {
                    // The number leaves POrder so the formatter gets an empty code. The
                    // description step further down puts it back in front as text.
                    ketasuu = OneRecord.POrder;
                    OneRecord.POrder = "";
                }

                // Summed rows have no meaningful slip date of their own, so they always use the
                // date entered on the screen. Only detail purchase and sales rows may use their
                // original FDATE, and only when the option is on.
                if (SumMode)
                {
                    OneRecord.DDate = EtDDateTxt;
                }
                else if (TextExtensions.In(isKaik,new[]{kUriKaik,kKaik3restu}) && ssUseOriginalDate)
                {
                    // FDATE is used as it stands apart from trimming. Any check of its format is
                    // left to the formatter.
                    OneRecord.DDate = KaikData.FDate.Trim();
                }
                else
                {
                    OneRecord.DDate = EtDDateTxt;
                }

                if (isKaik == kUriKaik)
                {
                    // Items whose DoMultiplicity is in the supplied set are exported on their
                    // consumption amount rather than their purchase amount.
                    if (TextExtensions.In(KaikData.DoMultiplicity,AppGlobals.SikyuuSet))
                    {
                        // For example, a purchase row whose DoMultiplicity is in
                        // AppGlobals.SikyuuSet with CONSGAKU 1200 and BUYGAKU 1500 exports 1200,
                        // converted when base-currency mode applies.
                        OneRecord.FAmount = ToBaseCurrez(KaikData.ConsGaku, KaikData.CRateS, KaikData.OperatorCode);
                    }
                    else
                    {
                        OneRecord.FAmount = ToBaseCurrez(KaikData.PurchaseAmount, KaikData.CRateS, KaikData.OperatorCode);
                    }
                }
                else if (isKaik == kKaik3restu)
                {
                    // Sales use URIAGEGAKU, which summed queries return as the group total.
                    OneRecord.FAmount = ToBaseCurrez(KaikData.UriageGaku, KaikData.CRateS, KaikData.OperatorCode);
                }
                else if (isKaik == kPayKaik)
                {
                    // Payments are converted with the rate and operator from the joined currency
                    // row, like every other kind.
                    OneRecord.FAmount = ToBaseCurrez(KaikData.PayGaku, KaikData.CRateS, KaikData.OperatorCode);
                    // For groups 2 and 8 a fee-only row carries the fee as its amount. CHARGE is
                    // used as it stands, without base-currency conversion.
                    if (TextExtensions.In(AppConfig.VendorGroup,new[]{2,8}) & NyuZeroCase == true)
                    {
                        // For example, in group 2 a fee row with PAYGAKU 0 and CHARGE 500 gets
                        // FAmount 500. The formatter also receives NyuZeroCase true for that row.
                        OneRecord.FAmount = KaikData.Charge;
                    }
                }
                else if (isKaik == kNyuKaik)
                {
                    // Receipts use AMOUNT. On the fee copy made by the union in groups 2 and 8 it
                    // is zero, and the next step then replaces it with CHARGE.
                    OneRecord.FAmount = ToBaseCurrez(KaikData.Amount, KaikData.CRateS, KaikData.OperatorCode);
                    if (TextExtensions.In(AppConfig.VendorGroup,new[]{2,8}) & NyuZeroCase == true)
                    {
                        OneRecord.FAmount = KaikData.Charge;
                    }
                }

                // Vname holds the vendor code for purchases and payments and the customer code for
                // sales and receipts, so Bumo always carries the partner code.
                OneRecord.Bumo = Vname;
                // In multi-currency mode a row with no currency code falls back to the configured
                // display precision. Otherwise the currency's own decimal places are used.
                if (AppConfig.UseFukusuuCurre)
                {
                    if (TextExtensions.isNull(KaikData.Curre.Trim()))
                    {
                        // PeriodHyoujiGaku serves as the display precision for rows with no
                        // currency code.
                        OneRecord.GakuDecimalPoint = AppConfig.PeriodHyoujiGaku;
                    }
                    else
                    {
                        // For example, a row in a currency whose CPointG is 2 is written with two
                        // decimal places, whatever the global setting.
                        OneRecord.GakuDecimalPoint = KaikData.CPointG;
                    }
                }
                else
                {
                    // With multi-currency off, every line uses the global amount precision, and
                    // CPointG from the rate join is ignored.
                    OneRecord.GakuDecimalPoint = AppConfig.PeriodGaku;
                }

                // Kind code passed to ChgToKaikeiFormat: 0 for a normal purchase, 1 for a reversed
                // line (sales or a supplied purchase), 2 for a payment and 3 for a receipt.
                // SetHojyoKamoku receives the same codes as literals.
                int mIsKikan = 0;

                // ==========================================
                // 科目、部門の値を取得
                // ==========================================
                if (TextExtensions.In(isKaik,new []{kUriKaik,kKaik3restu}))
                {
                    // 売上は入手区分が「支給」のものも貸借を反転
                    if (isKaik == kKaik3restu || TextExtensions.In(KaikData.DoMultiplicity,AppGlobals.SikyuuSet))
                    {
                        // For example, a purchase row whose DoMultiplicity is in SikyuuSet takes
                        // the debit account ssKariKamokuUri and, with ssKariKamokuBy 0, its HIMOKU
                        // as the credit account. The sides are swapped compared with a normal
                        // purchase.
                        mIsKikan = 1;

                        OneRecord.KariKamoku = ssKariKamokuUri.ToString();
                        if (ssKariKamokuBy == cKariKamokuByItemHimoku)
                        {
                            // This is the reverse of the normal purchase branch, where HIMOKU
                            // becomes the debit account.
                            OneRecord.KasiKamoku = KaikData.Himoku.ToString();
                        }
                        else
                        {
                            OneRecord.KasiKamoku = ssKasiKamokuUri.ToString();
                        }

                        // Mode 1 tells SetHojyoKamoku which side of the entry the auxiliary
                        // account belongs to for reversed lines. The partner code and name come
                        // along for that account.
                        kaikSy.SetHojyoKamoku(ref OneRecord, ssWriteHojyoKamokuMode, 1, KaikData.Kamoku, Vname, ktraNeText.Trim());
                    }
                    else if (isKaik == kUriKaik)
                    {
                        mIsKikan = 0;
                        if (ssKariKamokuBy == cKariKamokuByItemHimoku)
                        {
                            // For example, a purchase row with HIMOKU 5100 and ssKariKamokuBy 0
                            // writes debit 5100 and credit ssKasiKamokuKaik.
                            OneRecord.KariKamoku = KaikData.Himoku.ToString();
                        }
                        else
                        {
                            OneRecord.KariKamoku = ssKariKamokuKaik.ToString();
                        }
                        OneRecord.KasiKamoku = ssKasiKamokuKaik.ToString();

                        // Mode 0 is the normal purchase case for the auxiliary account, with the
                        // same partner code and name.
                        kaikSy.SetHojyoKamoku(ref OneRecord, ssWriteHojyoKamokuMode, 0, KaikData.Kamoku, Vname, ktraNeText.Trim());
                    }
                    // Every purchase and sales line takes its departments from the purchase
                    // department settings, including sales lines. ssKariBumoUri and ssKasiBumoUri
                    // are loaded but never read here.
                    OneRecord.KariBumo = ssKariBumoKaik.ToString();
                    OneRecord.KasiBumo = ssKasiBumoKaik.ToString();
                }
                else if (isKaik == kPayKaik)
                {
                    // Payments always use configured accounts and departments. HIMOKU plays no
                    // part here.
                    mIsKikan = 2;

                    OneRecord.KariKamoku = ssKariKamokuPay.ToString();
                    OneRecord.KasiKamoku = ssKasiKamokuPay.ToString();
                    kaikSy.SetHojyoKamoku(ref OneRecord, ssWriteHojyoKamokuMode, 2, KaikData.Kamoku, Vname, ktraNeText.Trim());
                    OneRecord.KariBumo = ssKariBumoPay.ToString();
                    OneRecord.KasiBumo = ssKasiBumoPay.ToString();

                }
                else if (isKaik == kNyuKaik)
                {
                    // Receipts also use only configured accounts and departments, loaded by
                    // GetNyukTextData.
                    mIsKikan = 3;

                    OneRecord.KariKamoku = ssKariKamokuNyu.ToString();
                    OneRecord.KasiKamoku = ssKasiKamokuNyu.ToString();
                    kaikSy.SetHojyoKamoku(ref OneRecord, ssWriteHojyoKamokuMode, 3, KaikData.Kamoku, Vname, ktraNeText.Trim());
                    OneRecord.KariBumo = ssKariBumoNyu.ToString();
                    OneRecord.KasiBumo = ssKasiBumoNyu.ToString();
                }

                //摘要欄;
                if (SumMode)
                {
                    // Summed rows carry no item, so the description names the partner: its code
                    // with 0, its name with 1.
                    if (ssBikouVal == cBikouValWriteCode)
                    {
                        OneRecord.Description = Vname;
                    }
                    else if (ssBikouVal == cBikouValWriteName)
                    {
                        OneRecord.Description = ktraNeText;
                    }
                }
                else
                {
                    if (TextExtensions.In(isKaik,new[]{kUriKaik,kKaik3restu}))
                    {
                        if (ssBikouVal == cBikouValWriteCode)
                        {
                            // With code mode, detail purchase and sales lines describe the item
                            // code, not the partner.
                            OneRecord.Description = KaikData.Code.Trim();
                        }
                        else if (ssBikouVal == cBikouValWriteName)
                        {
                            // With name mode, the partner name and the item name are joined with a
                            // colon.
                            OneRecord.Description = Dialogs.BetweenAddStr(":", ktraNeText, KaikData.Name.Trim());
                        }
                    }
                    // For payments and receipts, ssBikouVal is ignored. NeKGetBikou alone decides
                    // whether the partner name is written, and when it is off the description
                    // stays empty.
                    if (TextExtensions.In(isKaik,new[]{kPayKaik,kNyuKaik}) && NeKGetBikou)
                    {
                        // NeKGetBikou keeps the value from the last payment or receipt export. It
                        // starts as true.
                        OneRecord.Description = ktraNeText;
                    }
                    //計上時に自動採番した場合は元の発注番号を摘要欄に埋め込む
                    if (ssAutoNumberingOnKaikei)
                    {
                        // The original order number goes in front of the description, separated by
                        // a colon, so the record can still be traced after auto-numbering. In sum
                        // mode this does not happen, because the summed rows have no order number.
                        OneRecord.Description = Dialogs.BetweenAddStr(":", ketasuu, OneRecord.Description);
                    }
                }

                // Detail sales lines are written with an empty Seiban.
                if (!SumMode && isKaik == kKaik3restu)
                {
                    // Sales rows never set Seiban anywhere else, so in sum mode they also keep
                    // whatever the cleared record holds.
                    OneRecord.Seiban = "";
                }

                // The configured mark is added last, so it leads every description, including the
                // order-number prefix.
                OneRecord.Description = this.ssDordaVoWroteTekiyoMark + OneRecord.Description;

                if (isKaik == kUriKaik)
                {
                    // A row whose Seiban equals the "multiple" placeholder is exported with an
                    // empty Seiban.
                    OneRecord.Seiban = KaikData.Seiban != AppGlobals.cFukuSuuSeiban ? KaikData.Seiban : "";
                    // BEda is copied together with Seiban and applies only to purchase lines.
                    OneRecord.SubNumber = KaikData.BEda;
                }

                // Purchase and sales lines never pass the fee-only flag. Only payments and
                // receipts can produce fee lines.
                if (TextExtensions.In(isKaik,new[]{kUriKaik,kKaik3restu}))
                {
                    // RepeatCount has already been increased for this row, so the first line of a
                    // file gets sequence value 1.
                    OneLine = kaikSy.ChgToKaikeiFormat(mIsKikan, AppConfig.VendorGroup, OneRecord, RepeatCount, KaikeiDelim, KaikData, false);
                }
                else
                {
                    // NyuZeroCase is true for a fee-only row, which lets the formatter produce the
                    // fee entry.
                    OneLine = kaikSy.ChgToKaikeiFormat(mIsKikan, AppConfig.VendorGroup, OneRecord, RepeatCount, KaikeiDelim, KaikData, NyuZeroCase);
                }


                // The line goes to the writer opened by the caller. Closing and encoding belong to
                // the caller.
                TxtFile.WriteLine(OneLine);
                val = true;
            }
            catch (Exception ex)
            {
                val = false;
                // An exception is reported and yields false, so the caller skips marking this row
                // as transferred. The loop then continues with the next row.
                AppStartup.Err.Show(MessageTranslator.TransMsg(32414) + FName, ex);
            }
            // The caller marks the source row as transferred only when this returns true.
            return val;
        }

        // 支払部門
        private void SetBMNCombo(String where1, String ord)
        {
            // The list is rebuilt from scratch, so reloading does not add the rows a second time.
            CBoxVendor.Items.Clear();
            // "ALL" goes in first. It is the default selection and means no vendor filter.
            DepartmentOption X = new DepartmentOption("ALL", "ALL");
            CBoxVendor.Items.Add(X);

            SectionTable TencodeLib = new SectionTable();

            // GetSQL returning true leaves the first row current. The do-while reads that row
            // before moving on, so the first row is not skipped.
            if (TencodeLib.GetSQL("select BUMO,BNAME from " + AppStartup.SectTbl + " " + where1 + " order by " + ord))
            {
                do
                {
                    var addX = new DepartmentOption(TencodeLib.Bumo, TencodeLib.BName);
                    CBoxVendor.Items.Add(addX);

                } while (TencodeLib.Next());

                // Display and value members are set only when rows exist. With an empty table the
                // list holds just "ALL".
                CBoxVendor.DisplayMember = "DropDownStr";
                CBoxVendor.ValueMember = "Bumo";
            }
            // An explicit selection makes GetBumoCode return "ALL" until the user picks another
            // entry.
            CBoxVendor.SelectedItem = X;
        }

        // 取引先
        private void SetSIRIREExCombo(String where1, String ord)
        {
            // Customers are stored as DepartmentOption too, with the customer code in Bumo. This
            // lets the shared Enter lookup and GetBumoCode work on both lists.
            CBoxCust.Items.Clear();
            DepartmentOption X = new DepartmentOption("ALL", "ALL");
            CBoxCust.Items.Add(X);

            CustomerTable TencodeLib = new CustomerTable();

            // Ordered by CUST. The where string comes from the caller and is pasted in as it
            // stands.
            if (TencodeLib.GetSQL("select CUST,CNAME from " + AppStartup.CustTbl + " " + where1 + " order by " + ord))
            {
                do
                {
                    var addX = new DepartmentOption(TencodeLib.Cust, TencodeLib.CName);
                    CBoxCust.Items.Add(addX);

                } while (TencodeLib.Next());


                CBoxCust.DisplayMember = "DropDownStr";
                CBoxCust.ValueMember = "Bumo";
            }
            // Starts on "ALL", which the Write methods treat as no customer filter.
            CBoxCust.SelectedItem = X;
        }

        /// <summary>
        /// Returns an empty string when nothing is selected, for example when typed text did not
        /// match any entry.
        /// </summary>
        private string GetBumoCode(ComboBox cBox)
        {
            if (cBox.SelectedItem == null)
            {
                return "";
            }
            // Items are always DepartmentOption, so the as-cast does not yield null here.
            return (cBox.SelectedItem as DepartmentOption).Bumo;
        }

        /// <summary>
        /// Any text that does not parse as a long becomes the SQL literal NULL. A comparison with
        /// it then matches no rows, and no text from the field reaches the SQL.
        /// </summary>
        private static string ToSqlNumber(string value)
        {
            long number;
            // Surrounding spaces are trimmed before parsing. For example, " 15 " gives "15", while
            // "abc" or an empty string gives "NULL".
            if (long.TryParse(value.Trim(), out number))
            {
                // The invariant culture keeps the number free of group separators, so it reads as
                // a plain SQL integer.
                return number.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            return "NULL";
        }

        #endregion

        #region Method

        /// <summary>
        /// Exports purchase records for the chosen vendor or closing day and marks the exported
        /// rows as transferred. Returns false when there is no filter or no matching row.
        /// </summary>
        public Boolean GetKaikTextData(string FName, string VendorText, string SimebiText, string EtDDateTxt, string Taishou, string WhereKikanKeiriStr, string WhereKikanKeiriStr9)
        {
            // Reset at the start of each export.
            AppGlobals.LogWritten = false;

            // 初期化
            ssKariKamokuUri = AppConfig.KariKamoku_Urik;
            ssKasiKamokuUri = AppConfig.KasiKamoku_Urik;

            // A purchase export loads the sales accounts as well, because supplied-item purchase
            // rows take the reversed branch, which reads ssKariKamokuUri and ssKasiKamokuUri.
            ssKariKamokuKaik = AppConfig.KariKamoku_Kaik;
            ssKasiKamokuKaik = AppConfig.KasiKamoku_Kaik;

            ssKariBumoUri = AppConfig.KariBumo_Urik;
            ssKasiBumoUri = AppConfig.KasiBumo_Urik;
            ssKariBumoKaik = AppConfig.KariBumo_Kaik;
            ssKasiBumoKaik = AppConfig.KasiBumo_Kaik;

            // Decides both the shape of the query and how rows are marked as transferred
            // afterwards.
            Boolean SumByVendor = AppConfig.SumByVendor_Kaik;
            // GetPayTextData and GetNyukTextData do not set ssChgToBaseCurre. Payment and receipt
            // amounts therefore follow the value last stored here or by GetUrikTextData, and it is
            // false before either has run.
            ssChgToBaseCurre = AppConfig.ChgToBaseCurre_Kaik;
            ssAutoNumberingOnKaikei = AppConfig.AutoNumberingOnKaikei_Kaik;
            ssUseOriginalDate = AppConfig.UseOriginalDate_Kaik;
            // ssKariKamokuBy and ssBikouVal are static, so the value stored here is shared by
            // every instance of this form.
            ssKariKamokuBy = AppConfig.KariTextOut_Kaik;
            ssBikouVal = AppConfig.BikouTextOut_Kaik;

            // This assignment changes nothing. It reads and writes the same property.
            AppConfig.VendorGroup = AppConfig.VendorGroup;

            ssDordaVoWroteTekiyoMark = AppConfig.DordaVoWroteTekiyoMark_Kaik;
            // Passed to SetHojyoKamoku for every line of this export.
            ssWriteHojyoKamokuMode = AppConfig.WriteHojyoKamokuMode_Kaik;
            // Group 6 expects tab-separated files. Every other group expects commas.
            if (AppConfig.VendorGroup == 6)
            {
                KaikeiDelim = "\t";
            }
            else
            {
                KaikeiDelim = ",";
            }

            // A left join keeps purchase rows that have no matching department row. Their SIME and
            // names then come back empty from the join.
            String from1 = "\r\nFrom " + AppStartup.KaikTbl + " k left join " + AppStartup.SectTbl + " s on k.VENDOR=s.BUMO";
            String where1 = "";

            // Joined to the department table's CURRE, so the rate depends on the vendor's currency
            // rather than on the purchase row.
            String leftJoinSQLStr;

            //変換レート条件部を作成
            string Siharaibi = "";
            // The rate date follows the month choice. For the previous month, AppGlobals.Shime is
            // the reference.
            if (RBtnTouget.Checked)
            {
                Siharaibi = AppGlobals.NextShime;
            }else{
                Siharaibi = AppGlobals.Shime;
            }
            // This picks, for each currency, the rate row with the latest TDATE on or before the
            // reference closing date. When the current month is selected, the next closing date is
            // used as the reference. A currency with no rate on or before that date joins as null.
            leftJoinSQLStr = "Left Join (select c1.* from " + AppStartup.CurrTbl + " c1,(select CURRE,max(TDATE) as TDATE from " + AppStartup.CurrTbl +
                " where TDATE <= " + Database.MojiIns(Siharaibi) + " group by CURRE) c2 where c1.CURRE=c2.CURRE and c1.TDATE=c2.TDATE) c on s.CURRE=c.CURRE";

            String where0 = "\r\nWhere ";
            // A vendor selection takes priority over the closing day. With neither filled in, the
            // export stops before any query runs.
            if (TextExtensions.isNotNull(VendorText))
            {
                // The vendor code goes through Database.MojiIns rather than straight into the SQL.
                where1 = " k.VENDOR=" + Database.MojiIns(VendorText);
            }
            else if (TextExtensions.isNotNull(SimebiText))
            {
                // The closing day is passed through ToSqlNumber, so text that is not a number
                // becomes NULL and the condition matches no rows.
                where1 = " s.SIME=" + ToSqlNumber(SimebiText);
            }
            else
            {
                Dialogs.MsgDlg(MessageTranslator.TransMsg(2253));
                return false;
            }

            // Taishou comes from GetSiki. For example, "0,2" gives " and k.KEIRI in (0,2)".
            where1 += " and k.KEIRI in (" + Taishou + ")";


            String SQLStr;
            String SQLStr1;
            // Group 0 takes a raw dump of all purchase columns. Every other group takes the fixed
            // column list that the formatter reads.
            if (AppConfig.VendorGroup != 0)
            {
                // Summing produces one line per vendor, HIMOKU, currency rate and tax rate instead
                // of one line per purchase row.
                if (SumByVendor)
                {
                    String SQLStr2;
                    String himoku_Field;
                    String hGroupHimoku_Field;

                    // When the debit account comes from the item's HIMOKU, summing has to stay
                    // separate per HIMOKU. Otherwise a blank HIMOKU is selected and left out of
                    // the GROUP BY.
                    if (ssKariKamokuBy == cKariKamokuByItemHimoku)
                    {
                        // Both fields are the same here, so HIMOKU is selected and grouped
                        // together.
                        himoku_Field = ",k.HIMOKU";
                        hGroupHimoku_Field = ",k.HIMOKU";
                    }
                    else
                    {
                        // A blank literal keeps the HIMOKU column present, so the row shape stays
                        // the same while grouping ignores HIMOKU.
                        himoku_Field = "," + Database.MojiIns(" ") + " as HIMOKU";
                        hGroupHimoku_Field = "";
                    }

                    // Key and text columns are filled with zeros and blank literals, so summed
                    // rows have the same columns as detail rows. KEIRI is a literal 0 here.
                    SQLStr1 = "Select k.VENDOR," + Database.MojiIns(" ") + " as PORDER,0 as KBAN,0 as PEDA,0 as BUN," + Database.MojiIns(" ") +
                " as CODE," + Database.MojiIns(" ") + " as NAME," + Database.MojiIns(" ") + " as FDATE,sum(k.BUYGAKU) as BUYGAKU,sum(k.CONSGAKU) as CONSGAKU " +
                himoku_Field + ",0 as DOFUKUSUU,0 as KEIRI," + Database.MojiIns(" ") + " as NOTE," + Database.MojiIns(" ") + " as SEIBAN,0 as BEDA,s.SIME,s.BNAME as VENDORNAME,s.KAMOKU";
                    SQLStr1 += ",c.CURRE,c.CRATES,c.COPE,c.CPOINTG,k.TAXRATE";

                    // The second half of the union sums only the DOFUKUSUU=5 rows and sets 5 as a
                    // literal. This keeps them as separate totals, with their kind preserved, when
                    // the sums are exported.
                    SQLStr2 = "Select k.VENDOR," + Database.MojiIns(" ") + " as PORDER,0 as KBAN,0 as PEDA,0 as BUN," + Database.MojiIns(" ") +
                " as CODE," + Database.MojiIns(" ") + " as NAME," + Database.MojiIns(" ") + " as FDATE,sum(k.BUYGAKU) as BUYGAKU,sum(k.CONSGAKU) as CONSGAKU " +
                himoku_Field + ",5 as DOFUKUSUU,0 as KEIRI," + Database.MojiIns(" ") + " as NOTE," + Database.MojiIns(" ") + " as SEIBAN,0 as BEDA,s.SIME,s.BNAME as VENDORNAME,s.KAMOKU";
                    SQLStr2 += ",c.CURRE,c.CRATES,c.COPE,c.CPOINTG,k.TAXRATE";

                    // Tax rate and currency rate are part of the key. For example, a vendor with
                    // rows at 8% and 10% gets two summed lines.
                    String groupby = " Group By k.VENDOR " + hGroupHimoku_Field + ",s.SIME,s.BNAME,s.KAMOKU,c.CURRE,c.CRATES,c.COPE,c.CPOINTG,k.TAXRATE";
                    // The first branch excludes DOFUKUSUU 5 but keeps nulls. The second branch
                    // takes only 5. Together they cover every row exactly once.
                    SQLStr = Database.MakeUnionSQLStr("union",new[] {
                            Database.MakeJoinSQLStr(SQLStr1, from1, new[] { leftJoinSQLStr }, where0 + WhereKikanKeiriStr + Database.AndPlus(where1) + " and " + AppStartup.LedgerDb.NotEqOrNull("k.DOFUKUSUU","5") + "  " + groupby)
                            ,Database.MakeJoinSQLStr(SQLStr2, from1, new[] { leftJoinSQLStr }, where0 + WhereKikanKeiriStr + Database.AndPlus(where1) + " and k.DOFUKUSUU=5 " + groupby)
                            });
                }
                else
                {
                    // Detail mode selects the individual key columns. The marking loop needs them
                    // to find each source row.
                    SQLStr1 = "Select k.VENDOR,k.PORDER,k.KBAN,k.PEDA,k.BUN,k.CODE,k.NAME,k.FDATE,k.BUYGAKU,k.CONSGAKU,k.HIMOKU,k.DOFUKUSUU,k.KEIRI,k.NOTE,k.SEIBAN,k.BEDA,k.TAXRATE,s.SIME,s.BNAME as VENDORNAME,s.KAMOKU";
                    SQLStr1 += ",c.CURRE,c.CRATES,c.COPE,c.CPOINTG";

                    SQLStr = Database.MakeJoinSQLStr(SQLStr1, from1, new[] { leftJoinSQLStr }, where0 + WhereKikanKeiriStr + Database.AndPlus(where1));
                }
            }
            else
            {
                // Group 0 selects every purchase column plus the joined names and rate, because
                // the whole result set is written out as CSV.
                SQLStr1 = "Select k.*,s.SIME,s.BNAME as VENDORNAME,s.KAMOKU";
                SQLStr1 += ",c.CURRE,c.CRATES,c.COPE,c.CPOINTG";

                SQLStr = Database.MakeJoinSQLStr(SQLStr1, from1, new[] { leftJoinSQLStr }, where0 + WhereKikanKeiriStr + Database.AndPlus(where1));
            }

            VendorPurchaseTable KaikTbl = new VendorPurchaseTable();
            // Starts as null, so the finally block closes a writer only when one was opened. Group
            // 0 never opens one.
            StreamWriter TxtFile = null;

            // One encoding, taken from settings, serves both the raw CSV and the formatted file.
            var encoding = Dialogs.GetEncodingFromName(AppConfig.AccntFileEncode);

            try
            {
                // Counts lines per export and starts from 0 each time. It feeds both the sequence
                // value and the group 7 limit.
                int RepeatCount = 0;

                // False when there are no rows. The else branch then reports that there is nothing
                // to export.
                if (KaikTbl.GetSQL(SQLStr))
                {
                    // Group 0 writes the whole result set as a raw CSV and does no per-row
                    // formatting. First() rewinds the table so the loop below can still mark every
                    // row as transferred.
                    if (AppConfig.VendorGroup == 0)
                    {
                        // TxtFile stays null for group 0. That is harmless, because the || in the
                        // loop never calls KaikTextDatatoKaikeiRc for group 0.
                        KaikTbl.WriteCSV(FName, false, false, encoding, true);
                        KaikTbl.First();
                    }
                    else
                    {
                        TxtFile = new StreamWriter(FName,false,encoding);
                    }

                    // The record count sets the progress range, and each pass through the loop
                    // advances it once.
                    AppStartup.Counter.Start("Doing...", KaikTbl.RecordCount, "", true);

                    do
                    {
                        AppStartup.Counter.Count();
                        AppStartup.Counter.CMsg(KaikTbl.Vendor);

                        // Cancelling leaves the loop and still returns true. Lines written and
                        // rows marked before the cancel stay as they are.
                        if (AppStartup.Counter.Canceled)
                        {
                            break;
                        }

                        // Group 7 accepts at most 99 records per file. RepeatCount counts records
                        // already passed to KaikTextDatatoKaikeiRc, so the 100th row is neither
                        // written nor marked. The method still returns true after the message, so
                        // the caller treats the export as finished.
                        if ((AppConfig.VendorGroup == 7) && (RepeatCount == 99))
                        {
                            Dialogs.MsgS(MessageTranslator.TransMsg(20443) + "\r\n" + MessageTranslator.TransMsg(32415) + "\r\n" + MessageTranslator.TransMsg(34789)
                                                                    + kaikSy.KaikeiVersionName(7) + MessageTranslator.TransMsg(34790) + "99"
                                                                    + MessageTranslator.TransMsg(385));

                            // The return happens inside try, so the finally block still closes the
                            // file and frees the table.
                            return (true);
                        }

                        // For group 0 every row counts as written, because the CSV has already
                        // been produced.
                        if (AppConfig.VendorGroup == 0 || KaikTextDatatoKaikeiRc(TxtFile, KaikTbl, kUriKaik, SumByVendor, FName, EtDDateTxt, ref RepeatCount))
                        {
                            // In sum mode one summed line stands for many source rows. The update
                            // therefore marks every row matching the period and vendor or
                            // closing-day filter at once, and it is repeated for each summed line.
                            // The filter here has no KEIRI condition, so it can also mark rows
                            // outside the selected status.
                            if (SumByVendor && (AppConfig.VendorGroup != 0))
                            {
                                if (TextExtensions.isNotNull(VendorText))
                                {
                                    // The update runs against the actual table without the k
                                    // alias, so the vendor condition is rebuilt without the
                                    // prefix.
                                    where1 = @"VENDOR=" + Database.MojiIns(VendorText);
                                }
                                else if (TextExtensions.isNotNull(SimebiText))
                                {
                                    // Vendors are found through the department table's closing
                                    // day, because the actual table has no SIME column.
                                    where1 = @"(VENDOR in (Select BUMO From " + AppStartup.SectTbl + " Where SIME=" + ToSqlNumber(SimebiText) + ")))";
                                }
                                Database.ExeSQLNoInputDate(@"update " + AppStartup.SActTbl + " Set KEIRI=1 where " + WhereKikanKeiriStr9 + Database.AndPlus(where1));
                            }
                            else if (TextExtensions.In(KaikTbl.Keiri, new[] { 0, 2 }))
                            {
                                // A detail purchase row is found by order, process branch, batch
                                // number and portion. Rows in status 1 or 9 are left as they are,
                                // so a rewrite does not change them.
                                String KensakuStr = Database.MakePOrderEKBStr(KaikTbl.POrder, KaikTbl.ProcessBranch, KaikTbl.BatchNumber, KaikTbl.Portion, "");
                                Database.ExeSQLNoInputDate("update " + AppStartup.SActTbl + " Set KEIRI=1 where " + KensakuStr);
                            }
                        }
                    } while (KaikTbl.Next());
                }
                else
                {
                    // Reached when the query returns no rows. The export reports nothing to do and
                    // returns false.
                    Dialogs.MsgS(AppGlobals.NoTarget);
                    return (false);
                }
                return (true);
            }
            finally
            {
                if (TxtFile != null)
                {
                    // Closing flushes the buffered lines. A file stopped at the group 7 limit
                    // keeps the lines written before the stop.
                    TxtFile.Close();
                }
                // Frees the table on every path, including the early returns inside try.
                KaikTbl.Free();
                AppStartup.Counter.Stop();
            }
        }

        /// <summary>
        /// Sales counterpart of GetKaikTextData: filtered by customer, and summed per customer when
        /// SumByCust is set.
        /// </summary>
        public Boolean GetUrikTextData(string FName, string CustText, string SimebiText, string EtDDateTxt, string Taishou, string WhereKikanKeiriStr, string WhereKikanKeiriStr9)
        {
            // The sales export loads only the sales accounts. The department values still come
            // from the purchase fields, as noted in KaikTextDatatoKaikeiRc.
            AppGlobals.LogWritten = false;

            // 初期化
            ssKariBumoUri = AppConfig.KariBumo_Urik;
            ssKasiBumoUri = AppConfig.KasiBumo_Urik;

            // Read only by the reversed branch, which every sales row takes.
            ssKariKamokuUri = AppConfig.KariKamoku_Urik;
            ssKasiKamokuUri = AppConfig.KasiKamoku_Urik;

            // Decides both the GROUP BY tail and whether marking uses the broad update.
            Boolean SumByCust = AppConfig.SumByCust_Urik;
            // Also read by later payment and receipt exports, because they do not reload it.
            ssChgToBaseCurre = AppConfig.ChgToBaseCurre_Urik;
            ssAutoNumberingOnKaikei = AppConfig.AutoNumberingOnKaikei_Urik;
            ssUseOriginalDate = AppConfig.UseOriginalDate_Urik;
            ssKariKamokuBy = AppConfig.KariTextOut_Urik;
            ssBikouVal = AppConfig.BikouTextOut_Urik;

            // Leaves the property unchanged.
            AppConfig.VendorGroup = AppConfig.VendorGroup;
            ssDordaVoWroteTekiyoMark = AppConfig.DordaVoWroteTekiyoMark_Urik;
            ssWriteHojyoKamokuMode = AppConfig.WriteHojyoKamokuMode_Urik;
            // Same delimiter rule as the purchase export: tab for group 6, comma otherwise.
            if (AppConfig.VendorGroup == 6)
            {
                KaikeiDelim = "\t";
            }
            else
            {
                KaikeiDelim = ",";
            }
            // select0 holds the GROUP BY tail. It is appended after the where clause, so it ends
            // the query.
            string select0;
            string select1;
            if (AppConfig.VendorGroup != 0)
            {
                if (SumByCust)
                {
                    string himoku_Field;
                    string hGroupHimoku_Field;
                    // The literal 0 is the same value as cKariKamokuByItemHimoku, so HIMOKU is
                    // grouped only when it supplies an account.
                    if (ssKariKamokuBy == 0)
                    {
                        himoku_Field = ",u.HIMOKU";
                        hGroupHimoku_Field = ",u.HIMOKU";
                    }
                    else
                    {
                        himoku_Field = "," + Database.MojiIns(" ") + " as HIMOKU";
                        hGroupHimoku_Field = "";
                    }
                    // KEIRI is a blank literal here, whereas the purchase sum query uses 0. The
                    // sum-mode marking never reads it.
                    select1 = "Select u.CUST," + Database.MojiIns(" ") + " as SORDER,0 as SEDA,0 as BUN,0 as KBAN," + Database.MojiIns(" ") + " as CODE," + Database.MojiIns(" ") + " as NAME," + Database.MojiIns(" ") + " as FDATE,sum(u.URIAGEGAKU) as URIAGEGAKU " + himoku_Field + "," + Database.MojiIns(" ") + " as KEIRI," + Database.MojiIns(" ") + " as NOTE ,s.SIME,s.CNAME as CUSTNAME,s.KAMOKU";
                    select1 += ",c.CURRE,c.CRATES,c.COPE,c.CPOINTG,u.TAXRATE";

                    // One summed line per customer, HIMOKU, currency rate and tax rate.
                    select0 = " Group By u.CUST " + hGroupHimoku_Field + ",s.SIME,s.CNAME,s.KAMOKU,c.CURRE,c.CRATES,c.COPE,c.CPOINTG,u.TAXRATE";
                }
                else
                {
                    // Detail mode lists the key columns SORDER, SEDA, BUN and CODE, which the
                    // marking update needs.
                    select1 = "Select u.CUST,u.SORDER,u.SEDA,u.BUN,u.CODE,u.NAME,u.FDATE,u.URIAGEGAKU,u.HIMOKU,u.KEIRI,u.TAXRATE,u.NOTE,s.SIME,s.CNAME as CUSTNAME,s.KAMOKU";
                    select1 += ",c.CURRE,c.CRATES,c.COPE,c.CPOINTG";

                    select0 = "";
                }
            }
            else
            {
                // Group 0 dumps every sales column along with the customer's names and rate.
                select1 = "Select u.*,s.SIME,s.CNAME as CUSTNAME,s.KAMOKU";
                select1 += ",c.CURRE,c.CRATES,c.COPE,c.CPOINTG";

                select0 = "";
            }
            String where1;
            if (TextExtensions.isNotNull(CustText))
            {
                // The customer code goes through Database.MojiIns. Closing-day text goes through
                // ToSqlNumber on the next branch.
                where1 = "u.CUST=" + Database.MojiIns(CustText);
            }
            else if (TextExtensions.isNotNull(SimebiText))
            {
                // Here SIME comes from the customer table s, which is joined on CUST.
                where1 = "s.SIME=" + ToSqlNumber(SimebiText);
            } else {
                Dialogs.MsgDlg(MessageTranslator.TransMsg(1669));
                return false;
            }

            //変換レート条件部を作成
            string Siharaibi = "";
            // Same rate reference rule as purchases: the next closing date for the current month,
            // otherwise the current one.
            if (RBtnTouget.Checked)
            {
                Siharaibi = AppGlobals.NextShime;
            }
            else
            {
                Siharaibi = AppGlobals.Shime;
            }
            // The rate follows the customer's currency, because the join compares the customer
            // table's CURRE.
            string leftJoinSQLStr = "Left Join (select c1.* from " + AppStartup.CurrTbl + " c1,(select CURRE,max(TDATE) as TDATE from " + AppStartup.CurrTbl +
                " where TDATE <= " + Database.MojiIns(Siharaibi) + " group by CURRE) c2 where c1.CURRE=c2.CURRE and c1.TDATE=c2.TDATE) c on s.CURRE=c.CURRE";

            // Taishou is pasted unquoted, as in the purchase export.
            where1 = where1 + " and u.KEIRI in (" + Taishou + ")";
            // The left join keeps sales rows whose customer is missing. Such rows then carry no
            // closing day.
            string SQLStr = Database.MakeJoinSQLStr(select1, "\r\nFrom " + AppStartup.UrikTbl + " u left join " + AppStartup.CustTbl + " s on u.CUST=s.CUST",
                new[] { leftJoinSQLStr }, "\r\nWhere " + WhereKikanKeiriStr + Database.AndPlus(where1) + select0);

            // Held in a variable named KaikTbl like the other exports, though it reads sales rows.
            UrikRecordTable KaikTbl = new UrikRecordTable();
            StreamWriter TxtFile = null;

            var encoding = Dialogs.GetEncodingFromName(AppConfig.AccntFileEncode);

            try
            {
                int RepeatCount = 0;
                // A query with no rows goes to the else branch and returns false.
                if (KaikTbl.GetSQL(SQLStr))
                {
                    if (AppConfig.VendorGroup == 0)
                    {
                        // As for purchases, the raw CSV is written first, then the table is
                        // rewound for the marking loop.
                        KaikTbl.WriteCSV(FName, false, false, encoding, true);
                        KaikTbl.First();
                    }
                    else
                    {
                        TxtFile = new StreamWriter(FName,false, encoding);
                    }

                    // The progress range is the number of result rows, summed or detail.
                    AppStartup.Counter.Start("Doing...", KaikTbl.RecordCount, "", true);

                    do
                    {
                        AppStartup.Counter.Count();
                        // Shows the customer code being processed.
                        AppStartup.Counter.CMsg(KaikTbl.Cust);
                        if (AppStartup.Counter.Canceled)
                        {
                            break;
                        }
                        // The same 99-line limit for group 7 applies to sales.
                        if ((AppConfig.VendorGroup == 7) && (RepeatCount == 99))
                        {
                            Dialogs.MsgS(MessageTranslator.TransMsg(20443) + "\r\n" + MessageTranslator.TransMsg(32415) + "\r\n" + MessageTranslator.TransMsg(34789)
                                                                    + kaikSy.KaikeiVersionName(7) + MessageTranslator.TransMsg(34790) + "99"
                                                                    + MessageTranslator.TransMsg(385));
                            return (true);
                        }
                        // Sum mode is passed through, so summed sales lines take the screen date
                        // and a partner description.
                        if (AppConfig.VendorGroup == 0 || KaikTextDatatoKaikeiRc(TxtFile, KaikTbl, kKaik3restu, SumByCust, FName, EtDDateTxt, ref RepeatCount))
                        {
                            // Sum mode marks every sales row for the customer or closing day in
                            // the period, because individual rows cannot be recovered from a
                            // summed line.
                            if (SumByCust && (AppConfig.VendorGroup != 0))
                            {
                                if (TextExtensions.isNotNull(CustText))
                                {
                                    // The sales actual table is updated without the u alias, so
                                    // the customer condition is rebuilt without the prefix.
                                    where1 = "CUST=" + Database.MojiIns(CustText);
                                }
                                else if (TextExtensions.isNotNull(SimebiText))
                                {
                                    // Customers are chosen through their closing day in the
                                    // customer table.
                                    where1 = "(CUST in (Select CUST From " + AppStartup.CustTbl + " Where SIME=" + ToSqlNumber(SimebiText) + "))";
                                }
                                // WhereKikanKeiriStr9 is the period condition without a prefix,
                                // built by WriteUrik for this update.
                                Database.ExeSQLNoInputDate("update " + AppStartup.RActTbl + " Set KEIRI=1 where " + WhereKikanKeiriStr9 + Database.AndPlus(where1));
                            }
                            else
                            {
                                // A detail sales row is identified by order, branch, portion and
                                // code. Unlike purchases, it is marked whatever its current KEIRI.
                                string where = "SORDER=" + Database.MojiIns(KaikTbl.SOrder) + " and SEDA=" + KaikTbl.SlipNumber + " and BUN=" + KaikTbl.Portion + " and CODE=" + Database.MojiIns(KaikTbl.Code);
                                // SEDA and BUN are pasted as numbers. SORDER and CODE go through
                                // MojiIns.
                                Database.ExeSQLNoInputDate("update " + AppStartup.RActTbl + " Set KEIRI=1 where " + where);
                            }
                        }
                    } while (KaikTbl.Next());
                }
                else
                {
                    // No rows match the filter, so nothing is written or marked.
                    Dialogs.MsgS(AppGlobals.NoTarget);
                    return false;
                }
                return true;
            }
            finally
            {
                if (TxtFile != null)
                {
                    TxtFile.Close();
                }
                KaikTbl.Free();
                AppStartup.Counter.Stop();
            }
        }

        /// <summary>
        /// Exports payments. Groups 2 and 8 get an extra line for each fee.
        /// </summary>
        public Boolean GetPayTextData(string FName, string VendorText, string SimebiText, string EtDDateTxt, string Taishou, string WhereKikanKeiriStr, string WhereKikanKeiriStr9)
        {
            // A payment export loads only payment accounts and description settings. Base-currency
            // conversion and the date option keep their last stored values.
            AppGlobals.LogWritten = false;

            // 初期化
            ssKariBumoPay = AppConfig.KariBumo_Pay;
            ssKasiBumoPay = AppConfig.KasiBumo_Pay;
            // Read only by the payment branch of KaikTextDatatoKaikeiRc.
            ssKariKamokuPay = AppConfig.KariKamoku_Pay;
            ssKasiKamokuPay = AppConfig.KasiKamoku_Pay;
            // When this is on, the payment order number is moved into the description.
            ssAutoNumberingOnKaikei = AppConfig.AutoNumberingOnKaikei_Pay;
            // Decides whether payment lines carry the partner name as their description.
            NeKGetBikou = AppConfig.BikouTextOut_Pay;

            // Leaves the property unchanged.
            AppConfig.VendorGroup = AppConfig.VendorGroup;

            ssDordaVoWroteTekiyoMark = AppConfig.DordaVoWroteTekiyoMark_Pay;

            ssWriteHojyoKamokuMode = AppConfig.WriteHojyoKamokuMode_Pay;

            // Payments follow the same delimiter rule.
            if (AppConfig.VendorGroup == 6)
            {
                KaikeiDelim = "\t";
            }
            else
            {
                KaikeiDelim = ",";
            }

            // Payments are joined to the payee master for SIME and to the department table for the
            // vendor code, name and currency, all through PAYEECODE.
            String from1 = "\r\nFrom " + AppStartup.PayATbl + " p"
                + " left join " + AppStartup.PayMTbl + " m"
                + " on p.PAYEECODE=m.PAYEECODE"
                + " left join " + AppStartup.SectTbl + " s"
                + " on p.PAYEECODE=s.PAYEECODE";

            if (TextExtensions.In(AppConfig.VendorGroup,new[]{2,8}))
            {
                // Both halves of the union must list the same columns in the same order. Only
                // PAYGAKU differs.
                String SelectField1 = @"PAYORDER,PAYEDA,BUN,PMONTH,PAYEECODE,PAYH,SIMEDATE,PDATE,YOTEIGAKU,TAX";
                // Shared by both halves, so a column added here appears in both.
                String SelectField2 = @"CURRE,BILL,BANK,CHARGE,KEIRI,NOTE,SYSNOTE,INPUTDATE,INPUTUSER";

                // 手数料もレコード出力するために入出力区分結合
                from1 = "\r\nFrom (select " + SelectField1 + ",PAYGAKU," + SelectField2 + " from " + AppStartup.PayATbl
                    + " union all select " + SelectField1 + ",(case when PAYGAKU<>0 then 0 end) as PAYGAKU," + SelectField2 + " from " + AppStartup.PayATbl
                    + @" where CHARGE <> 0) p"
                    + " left join " + AppStartup.PayMTbl + " m"
                    + " on p.PAYEECODE=m.PAYEECODE"
                    + " left join " + AppStartup.SectTbl + " s"
                    + " on p.PAYEECODE=s.PAYEECODE";
            }

            //変換レート条件部を作成
            string Siharaibi = "";
            if (RBtnTouget.Checked)
            {
                Siharaibi = AppGlobals.NextShime;
            }
            else
            {
                Siharaibi = AppGlobals.Shime;
            }
            string leftJoinSQLStr = "Left Join (select c1.* from " + AppStartup.CurrTbl + " c1,(select CURRE,max(TDATE) as TDATE from " + AppStartup.CurrTbl +
                " where TDATE <= " + Database.MojiIns(Siharaibi) + " group by CURRE) c2 where c1.CURRE=c2.CURRE and c1.TDATE=c2.TDATE) c on s.CURRE=c.CURRE";

            String where0 = "\r\nWhere ";
            String where1;
            if (TextExtensions.isNotNull(VendorText))
            {
                // The code chosen in the vendor combo is compared with PAYEECODE.
                where1 = " p.PAYEECODE=" + Database.MojiIns(VendorText);
            }
            else if (TextExtensions.isNotNull(SimebiText))
            {
                // The payee's closing day comes from the payee master m, not from the department
                // table.
                where1 = " m.SIME=" + ToSqlNumber(SimebiText);
            }
            else {
                Dialogs.MsgDlg(MessageTranslator.TransMsg(2253));
                return false;
            }

            // The same unquoted KEIRI list from GetSiki.
            where1 = where1 + " and p.KEIRI in (" + Taishou + ")";

            // s.BUMO is renamed VENDOR, so the record exposes a vendor code for
            // KaikTextDatatoKaikeiRc and the progress text.
            var SelectField = "Select p.*,m.SIME,s.BUMO as VENDOR,s.BNAME as VENDORNAME,s.KAMOKU";
            SelectField += ",c.CURRE,c.CRATES,c.COPE,c.CPOINTG";
            // The rate join uses s.CURRE, so payments take the department's currency rate.
            var SQLStr = Database.MakeJoinSQLStr(SelectField,from1,new[] { leftJoinSQLStr },where0 + WhereKikanKeiriStr + Database.AndPlus(where1));
            if (TextExtensions.In(AppConfig.VendorGroup,new[]{2,8}))
            {
                // Sorting PAYGAKU descending within each order, branch and portion puts the
                // payment row ahead of its fee row. The exported file therefore keeps each payment
                // next to its fee.
                SQLStr += " order by p.PAYORDER,p.PAYEDA,p.BUN,p.PAYGAKU desc";
            }

            // Reads rows from the query built above. In groups 2 and 8 that includes the fee
            // copies.
            PaymentActualTable KaikTbl = new PaymentActualTable();
            StreamWriter TxtFile = null;

            var encoding = Dialogs.GetEncodingFromName(AppConfig.AccntFileEncode);

            try
            {
                // One counter per payment export. Fee lines count toward the group 7 limit as
                // well.
                int RepeatCount = 0;

                // No rows means nothing to export, and the method returns false.
                if (KaikTbl.GetSQL(SQLStr))
                {
                    if (AppConfig.VendorGroup == 0)
                    {
                        KaikTbl.WriteCSV(FName, false, false, encoding, true);
                        KaikTbl.First();
                    }
                    else
                    {
                        // Truncates any existing file before the first line is written.
                        TxtFile = new StreamWriter(FName,false, encoding);
                    }

                    AppStartup.Counter.Start("Doing...", KaikTbl.RecordCount, "", true);

                    do
                    {
                        AppStartup.Counter.Count();
                        // Unlike the other exports, no partner text is shown in the progress
                        // display.
                        if (AppStartup.Counter.Canceled)
                        {
                            break;
                        }
                        // Group 7 stops once 99 lines have been passed to the formatter.
                        if ((AppConfig.VendorGroup == 7) && (RepeatCount == 99))
                        {
                            Dialogs.MsgS(MessageTranslator.TransMsg(20443) + "\r\n" + MessageTranslator.TransMsg(32415) + "\r\n" + MessageTranslator.TransMsg(34789)
                                                                    + kaikSy.KaikeiVersionName(7) + MessageTranslator.TransMsg(34790) + "99"
                                                                    + MessageTranslator.TransMsg(385));
                            return (true);
                        }

                        // Payments are never summed, so false is always passed for sum mode.
                        if (AppConfig.VendorGroup == 0 || KaikTextDatatoKaikeiRc(TxtFile, KaikTbl, kPayKaik, false, FName, EtDDateTxt, ref RepeatCount))
                        {
                            // Only rows in status 0 or 2 are marked. A fee row shares its
                            // payment's key, so both rows update the same record.
                            if (TextExtensions.In(KaikTbl.Keiri ,new[]{0,2}))
                            {
                                // A payment row is keyed by order, branch and portion. The fee
                                // copy has the same values, so it updates the same source row.
                                String KensakuStr = Database.MakePayOrderEBStr(KaikTbl.PayOrder, KaikTbl.PayEda,KaikTbl.Portion, "");
                                // Rows already in status 1 or 9 are not updated, so rewriting them
                                // leaves their status alone.
                                Database.ExeSQLNoInputDate("update " + AppStartup.PayATbl + " Set KEIRI=1 where " + KensakuStr);
                            }
                        }
                    } while (KaikTbl.Next());
                }
                else
                {
                    // Reached when the query returns no rows.
                    Dialogs.MsgS(AppGlobals.NoTarget);
                    return (false);
                }
                return (true);
            }
            finally
            {
                if (TxtFile != null)
                {
                    TxtFile.Close();
                }
                KaikTbl.Free();
                AppStartup.Counter.Stop();
            }
        }

        /// <summary>
        /// Exports receipts. Groups 2 and 8 get an extra line for each fee.
        /// </summary>
        public Boolean GetNyukTextData(string FName, string CustText, string SimebiText, string EtDDateTxt, string Taishou, string WhereKikanKeiriStr, string WhereKikanKeiriStr9)
        {
            // A receipt export loads only receipt accounts and description settings. Conversion
            // and date options keep their earlier values.
            AppGlobals.LogWritten = false;

            // 初期化
            ssKariBumoNyu = AppConfig.KariBumo_Nyuk;
            ssKasiBumoNyu = AppConfig.KasiBumo_Nyuk;
            // Read only by the receipt branch of KaikTextDatatoKaikeiRc.
            ssKariKamokuNyu = AppConfig.KariKamoku_Nyuk;
            ssKasiKamokuNyu = AppConfig.KasiKamoku_Nyuk;
            // When this is on, NNum is moved into the description.
            ssAutoNumberingOnKaikei = AppConfig.AutoNumberingOnKaikei_Nyuk;
            // Decides whether receipt lines carry the customer name as their description.
            NeKGetBikou = AppConfig.BikouTextOut_Nyuk;

            AppConfig.VendorGroup = AppConfig.VendorGroup;

            ssDordaVoWroteTekiyoMark = AppConfig.DordaVoWroteTekiyoMark_Nyuk;

            ssWriteHojyoKamokuMode = AppConfig.WriteHojyoKamokuMode_Nyuk;

            if (AppConfig.VendorGroup == 6)
            {
                KaikeiDelim = "\t";
            }
            else
            {
                KaikeiDelim = ",";
            }

            // CUSTNAME and KAMOKU come from the customer table and feed the description and the
            // auxiliary account.
            var SelectField = "Select n.*,s.SIME,s.CNAME as CUSTNAME,s.KAMOKU";
            SelectField += ",c.CURRE,c.CRATES,c.COPE,c.CPOINTG";

            String where1;

            // A customer choice takes priority over the closing day, as in the other exports.
            if (TextExtensions.isNotNull(CustText))
            {
                where1 = "n.CUST=" + Database.MojiIns(CustText);
            }
            else if (TextExtensions.isNotNull(SimebiText))
            {
                // Text that is not a number turns into NULL here and matches no receipts.
                where1 = "s.SIME=" + ToSqlNumber(SimebiText);
            } else {
                Dialogs.MsgDlg(MessageTranslator.TransMsg(1669));
                return false;
            }

            //変換レート条件部を作成
            string Siharaibi = "";
            // Same rate reference rule as the other exports.
            if (RBtnTouget.Checked)
            {
                Siharaibi = AppGlobals.NextShime;
            }
            else
            {
                Siharaibi = AppGlobals.Shime;
            }
            // Joined on the customer table's CURRE.
            string leftJoinSQLStr = "Left Join (select c1.* from " + AppStartup.CurrTbl + " c1,(select CURRE,max(TDATE) as TDATE from " + AppStartup.CurrTbl +
                " where TDATE <= " + Database.MojiIns(Siharaibi) + " group by CURRE) c2 where c1.CURRE=c2.CURRE and c1.TDATE=c2.TDATE) c on s.CURRE=c.CURRE";

            // The same KEIRI list from GetSiki.
            where1 = where1 + " and n.KEIRI in (" + Taishou + ")";

            // This is the plain query, which groups other than 2 and 8 use unchanged.
            var SQLStr = Database.MakeJoinSQLStr(SelectField, "\r\nFrom " + AppStartup.NyukTbl + " n left join " + AppStartup.CustTbl + " s on n.CUST=s.CUST",
                new[] { leftJoinSQLStr }, "\r\nWhere " + WhereKikanKeiriStr + Database.AndPlus(where1));
            // Only groups 2 and 8 write separate fee lines.
            if (TextExtensions.In(AppConfig.VendorGroup,new[]{2,8}))
            {
                // Both halves of the union share these lists. Only AMOUNT differs between them.
                String SelectField1 = "NNUM,NEDA,SKYORDER,SKYEDA,PDATE,CUST,HITO,NKUBU,BANK,BILL,BDATE";
                String SelectField2 = "CHARGE,SMONTH,KEIRI,NOTE,SYSNOTE,INPUTDATE,INPUTUSER";

                // 手数料もレコード出力するために入出力区分結合
                String from1 = "\r\nFrom ( select " + SelectField1 + ",AMOUNT," + SelectField2 + " from " + AppStartup.NyukTbl + " union all select " + SelectField1 + ",(case when AMOUNT<>0 then 0 end) as AMOUNT,"
                   + SelectField2 + " from " + AppStartup.NyukTbl + @" where CHARGE <> 0) n left join " + AppStartup.CustTbl + @" s on n.CUST=s.CUST";
                // This replaces the query built above with one over the union source. The select
                // list, joins and where clause must stay the same as in the plain query.
                SQLStr = Database.MakeJoinSQLStr(SelectField, from1, new[] { leftJoinSQLStr }, "\r\nWhere " + WhereKikanKeiriStr + Database.AndPlus(where1));
                // AMOUNT descending keeps each receipt row ahead of its fee row within the same
                // NNUM and NEDA.
                SQLStr += " order by n.NNUM,n.NEDA,n.AMOUNT desc";
            }

            // Reads receipt rows, including the fee copies in groups 2 and 8.
            ReceiptAccess KaikTbl = new ReceiptAccess();
            StreamWriter TxtFile = null;

            var encoding = Dialogs.GetEncodingFromName(AppConfig.AccntFileEncode);

            try
            {
                // Fee lines count toward the sequence and toward the group 7 limit.
                int RepeatCount = 0;
                // False when no receipt matches. The method then reports it and returns false.
                if (KaikTbl.GetSQL(SQLStr))
                {
                    if (AppConfig.VendorGroup == 0)
                    {
                        // For group 0 the raw CSV is written, then the table is rewound so the
                        // loop can mark rows.
                        KaikTbl.WriteCSV(FName, false, false, encoding, true);
                        KaikTbl.First();
                    }
                    else
                    {
                        TxtFile = new StreamWriter(FName,false, encoding);
                    }

                    AppStartup.Counter.Start("Doing...", KaikTbl.RecordCount, "", true);

                    do
                    {
                        AppStartup.Counter.Count();
                        // Shows the customer code being processed.
                        AppStartup.Counter.CMsg(KaikTbl.Cust);
                        if (AppStartup.Counter.Canceled)
                        {
                            break;
                        }
                        // The same 99-line limit applies to receipts.
                        if ((AppConfig.VendorGroup == 7) && (RepeatCount == 99))
                        {
                            Dialogs.MsgS(MessageTranslator.TransMsg(20443) + "\r\n" + MessageTranslator.TransMsg(32415) + "\r\n" + MessageTranslator.TransMsg(34789)
                                                                    + kaikSy.KaikeiVersionName(7) + MessageTranslator.TransMsg(34790) + "99"
                                                                    + MessageTranslator.TransMsg(385));
                            return (true);
                        }
                        if (AppConfig.VendorGroup == 0 ||  KaikTextDatatoKaikeiRc(TxtFile, KaikTbl, kNyuKaik, false, FName, EtDDateTxt, ref RepeatCount))
                        {
                            // Receipts are marked by number and branch whatever their current
                            // status. A fee row marks the same record as its receipt.
                            String where = @"NNUM=" + Database.MojiIns(KaikTbl.NNum) + " and NEDA=" + KaikTbl.NBranchNumber;
                            // Marking happens on every successful line. A receipt and its fee copy
                            // therefore update the same row twice.
                            Database.ExeSQLNoInputDate(@"update " + AppStartup.NyukTbl + " Set KEIRI=1 where " + where);
                        }
                    } while (KaikTbl.Next());
                }
                else
                {
                    Dialogs.MsgS(AppGlobals.NoTarget);
                    return (false);
                }
                return (true);
            }
            finally
            {
                if (TxtFile != null)
                {
                    TxtFile.Close();
                }
                KaikTbl.Free();
                AppStartup.Counter.Stop();
            }
        }

        /// <summary>
        /// Maps the transfer-status radio buttons to the KEIRI values that are exported. First
        /// export takes 0 and 2, rewrite takes 1 and 9, and the remaining choice takes only 2. The
        /// result is pasted unquoted into "KEIRI in (...)", so it must stay a comma-separated list
        /// of integers.
        /// </summary>
        private string GetSiki()
        {
            if (this.RBtnFirst.Checked)
            {
                return "0,2";
            }
            if (this.RBtnReWrite.Checked)
            {
                return "1,9";
            }
            // Covers RBtnTeisei and any state where neither of the first two buttons is checked.
            return "2";
        }

        //E-tran会計
        public override Boolean WriteKaik(string FName)
        {
            // The closing day from the screen goes to the formatter before any line is built, in
            // all four Write methods.
            kaikSy.SimebiSet(EdtSimebi._StrVal);
            // Purchases are filtered through the vendor combo, whose items hold department codes.
            string custCode = this.GetBumoCode((ComboBox)CBoxVendor);
            if (custCode == "ALL")
            {
                custCode = "";
            }
            // "ALL" stands for no vendor filter, and an empty string makes GetKaikTextData fall
            // back to the closing-day filter. The two KakeSim results are the same period
            // condition, one with the "k." prefix for the join query and one without it for the
            // update statements.
            return (this.GetKaikTextData(FName, custCode, EdtSimebi._StrVal, EdtDDate._StrVal, this.GetSiki(), Dialogs.KakeSim(RBtnTouget.Checked, RBtnZengetu.Checked, true, "k.", ""), Dialogs.KakeSim(RBtnTouget.Checked, RBtnZengetu.Checked, true, "", "")));
        }
        /// <summary>
        /// Sales are filtered through the customer combo. The period helper gets false where
        /// WriteKaik passes true.
        /// </summary>
        public override Boolean WriteUrik(string FName)
        {
            // Hands the closing day to the formatter before the sales lines are built.
            kaikSy.SimebiSet(EdtSimebi._StrVal);
            // An empty result, when typed text matched nothing, leads to the closing-day filter.
            string venCode = this.GetBumoCode((ComboBox)CBoxCust);
            if (venCode == "ALL")
            {
                venCode = "";
            }
            // The first period condition uses the "u." prefix for the join query. The second has
            // no prefix and goes to the sum-mode update of the sales actual table.
            return (this.GetUrikTextData(FName, venCode, EdtSimebi._StrVal, EdtDDate._StrVal, this.GetSiki(), Dialogs.KakeSim(RBtnTouget.Checked, RBtnZengetu.Checked, false, "u.", ""), Dialogs.KakeSim(RBtnTouget.Checked, RBtnZengetu.Checked, false, "", "")));
        }
        /// <summary>
        /// Payments are filtered through the vendor combo. Its code is compared with PAYEECODE in
        /// GetPayTextData.
        /// </summary>
        public override Boolean WritePay(string FName)
        {
            kaikSy.SimebiSet(EdtSimebi._StrVal);
            string KensakuVendor = this.GetBumoCode((ComboBox)CBoxVendor);
            if (KensakuVendor == "ALL")
            {
                KensakuVendor = "";
            }
            // Both period filters are built with the "p." prefix. The second one is not used by
            // GetPayTextData.
            return GetPayTextData(FName, KensakuVendor, EdtSimebi._StrVal, EdtDDate._StrVal, this.GetSiki(), Dialogs.PayNyukSim(RBtnTouget.Checked, RBtnZengetu.Checked, "p.", ""), Dialogs.PayNyukSim(RBtnTouget.Checked, RBtnZengetu.Checked, "p.", ""));
        }
        /// <summary>
        /// Receipts are filtered through the customer combo. Both period conditions use the "n."
        /// prefix, and GetNyukTextData reads only the first.
        /// </summary>
        public override Boolean WriteNyuk(string FName)
        {
            // Hands the closing day to the formatter before the receipt lines are built.
            kaikSy.SimebiSet(EdtSimebi._StrVal);
            string KensakuVendor = this.GetBumoCode((ComboBox)CBoxCust);
            if (KensakuVendor == "ALL")
            {
                KensakuVendor = "";
            }
            return GetNyukTextData(FName, KensakuVendor, EdtSimebi._StrVal, EdtDDate._StrVal, this.GetSiki(), Dialogs.PayNyukSim(RBtnTouget.Checked, RBtnZengetu.Checked, "n.", ""), Dialogs.PayNyukSim(RBtnTouget.Checked, RBtnZengetu.Checked, "n.", ""));
        }

        /// <summary>
        /// The amount is converted only when multi-currency is enabled and the current record type
        /// asks for base currency. Otherwise the amount is returned as it is.
        /// </summary>
        private decimal ChgToBaseCurre(decimal isGaku, decimal ssRate, string ssOpe)
        {
            // For example, with multi-currency off, 1500 comes back as 1500 whatever the rate.
            var resG = isGaku;
            if (AppConfig.UseFukusuuCurre)
            {
                if (ssChgToBaseCurre)
                {
                    // The rate and operator code come from the currency row joined to the partner,
                    // so a partner with no currency code gets whatever the join returns.
                    resG = Dialogs.ChgtoBaseCurrency(isGaku, ssRate, ssOpe);
                }
            }
            return (resG);
        }

        #endregion

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Defaults set here: first export, previous month, closing day 31, and an empty slip date
        /// that the Load handler replaces with today.
        /// </summary>
        private void InitializeComponent()
        {
            this.PnlKanri = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.RBtnReWrite = new System.Windows.Forms.RadioButton();
            this.RBtnFirst = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.RBtnZengetu = new System.Windows.Forms.RadioButton();
            this.RBtnTouget = new System.Windows.Forms.RadioButton();
            this.EdtDDate = new TextBoxWithLabel();
            this.EdtSimebi = new TextBoxWithLabel();
            this.label3 = new System.Windows.Forms.Label();
            this.CBoxCust = new TComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.CBoxVendor = new TComboBox();
            this.LblSysName = new System.Windows.Forms.Label();
            this.RBtnTeisei = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.Container1)).BeginInit();
            this.Container1.Panel1.SuspendLayout();
            this.Container1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DataBinder)).BeginInit();
            this.PnlKanri.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // PnlKanri
            // 
            this.PnlKanri.AutoScroll = true;
            this.PnlKanri.Controls.Add(this.panel1);
            this.PnlKanri.Controls.Add(this.label1);
            this.PnlKanri.Controls.Add(this.RBtnZengetu);
            this.PnlKanri.Controls.Add(this.RBtnTouget);
            this.PnlKanri.Controls.Add(this.EdtDDate);
            this.PnlKanri.Controls.Add(this.EdtSimebi);
            this.PnlKanri.Controls.Add(this.label3);
            this.PnlKanri.Controls.Add(this.CBoxCust);
            this.PnlKanri.Controls.Add(this.label4);
            this.PnlKanri.Controls.Add(this.CBoxVendor);
            this.PnlKanri.Controls.Add(this.LblSysName);
            this.PnlKanri.Location = new System.Drawing.Point(39, 415);
            this.PnlKanri.Name = "PnlKanri";
            this.PnlKanri.Size = new System.Drawing.Size(1041, 51);
            this.PnlKanri.TabIndex = 100;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.panel1.Controls.Add(this.RBtnTeisei);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.RBtnReWrite);
            this.panel1.Controls.Add(this.RBtnFirst);
            this.panel1.Location = new System.Drawing.Point(810, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(215, 51);
            this.panel1.TabIndex = 13;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 6);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(57, 12);
            this.label2.TabIndex = 15;
            this.label2.Text = MessageTranslator.TransMsg(32417);
            // 
            // RBtnReWrite
            // 
            this.RBtnReWrite.AutoSize = true;
            this.RBtnReWrite.Location = new System.Drawing.Point(83, 18);
            this.RBtnReWrite.Name = "RBtnReWrite";
            this.RBtnReWrite.Size = new System.Drawing.Size(98, 16);
            this.RBtnReWrite.TabIndex = 14;
            this.RBtnReWrite.Text = MessageTranslator.TransMsg(32418);
            this.RBtnReWrite.UseVisualStyleBackColor = true;
            // 
            // RBtnFirst
            // 
            this.RBtnFirst.AutoSize = true;
            this.RBtnFirst.Checked = true;
            this.RBtnFirst.Location = new System.Drawing.Point(83, 3);
            this.RBtnFirst.Name = "RBtnFirst";
            this.RBtnFirst.Size = new System.Drawing.Size(75, 16);
            this.RBtnFirst.TabIndex = 13;
            this.RBtnFirst.TabStop = true;
            this.RBtnFirst.Text = MessageTranslator.TransMsg(32419);
            this.RBtnFirst.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(687, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 12;
            this.label1.Text = MessageTranslator.TransMsg(13546);
            // 
            // RBtnZengetu
            // 
            this.RBtnZengetu.AutoSize = true;
            this.RBtnZengetu.Checked = true;
            this.RBtnZengetu.Location = new System.Drawing.Point(735, 33);
            this.RBtnZengetu.Name = "RBtnZengetu";
            this.RBtnZengetu.Size = new System.Drawing.Size(47, 16);
            this.RBtnZengetu.TabIndex = 11;
            this.RBtnZengetu.TabStop = true;
            this.RBtnZengetu.Text = MessageTranslator.TransMsg(4606);
            this.RBtnZengetu.UseVisualStyleBackColor = true;
            // 
            // RBtnTouget
            // 
            this.RBtnTouget.AutoSize = true;
            this.RBtnTouget.Location = new System.Drawing.Point(735, 17);
            this.RBtnTouget.Name = "RBtnTouget";
            this.RBtnTouget.Size = new System.Drawing.Size(47, 16);
            this.RBtnTouget.TabIndex = 10;
            this.RBtnTouget.Text = MessageTranslator.TransMsg(4608);
            this.RBtnTouget.UseVisualStyleBackColor = true;
            // 
            // EdtDDate
            // 
            this.EdtDDate.EditorWidth = 100;
            this.EdtDDate._Caption = MessageTranslator.TransMsg(4610);
            this.EdtDDate._FieldType = AppGlobals.TFieldType.ftString;
            this.EdtDDate._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdtDDate._LblPos = AppGlobals.EditLabelPos.Left;
            this.EdtDDate.MaxValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdtDDate.MinValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdtDDate._PropertyName = "";
            this.EdtDDate._RowCount = 0;
            this.EdtDDate._StrVal = "";
            this.EdtDDate._UseSSBinding = false;
            this.EdtDDate.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EdtDDate.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.EdtDDate.Location = new System.Drawing.Point(450, 25);
            this.EdtDDate.Name = "EdtDDate";
            this.EdtDDate.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.EdtDDate.Size = new System.Drawing.Size(206, 20);
            this.EdtDDate.TabIndex = 9;
            this.EdtDDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.EdtDDate.EditorFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EdtDDate.TxBxForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // EdtSimebi
            // 
            this.EdtSimebi.EditorWidth = 100;
            this.EdtSimebi._Caption = MessageTranslator.TransMsg(32420);
            this.EdtSimebi._FieldType = AppGlobals.TFieldType.ftInteger;
            this.EdtSimebi._ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EdtSimebi._LblPos = AppGlobals.EditLabelPos.Left;
            this.EdtSimebi.MaxValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdtSimebi.MinValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.EdtSimebi._PropertyName = "";
            this.EdtSimebi._RowCount = 0;
            this.EdtSimebi._StrVal = "31";
            this.EdtSimebi._UseSSBinding = false;
            this.EdtSimebi.LabelFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EdtSimebi.LabelForeColor = System.Drawing.SystemColors.ControlText;
            this.EdtSimebi.Location = new System.Drawing.Point(450, 3);
            this.EdtSimebi.Name = "EdtSimebi";
            this.EdtSimebi.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.EdtSimebi.Size = new System.Drawing.Size(206, 20);
            this.EdtSimebi.TabIndex = 8;
            this.EdtSimebi.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.EdtSimebi.EditorFont = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EdtSimebi.TxBxForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(23, 28);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 7;
            this.label3.Text = MessageTranslator.TransMsg(32421);
            // 
            // CBoxCust
            // 
            this.CBoxCust.FormattingEnabled = true;
            this.CBoxCust.Location = new System.Drawing.Point(233, 25);
            this.CBoxCust.Name = "CBoxCust";
            this.CBoxCust.Size = new System.Drawing.Size(191, 20);
            this.CBoxCust.TabIndex = 6;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(23, 6);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(76, 12);
            this.label4.TabIndex = 5;
            this.label4.Text = MessageTranslator.TransMsg(32422);
            // 
            // CBoxVendor
            // 
            this.CBoxVendor.FormattingEnabled = true;
            this.CBoxVendor.Location = new System.Drawing.Point(233, 3);
            this.CBoxVendor.Name = "CBoxVendor";
            this.CBoxVendor.Size = new System.Drawing.Size(191, 20);
            this.CBoxVendor.TabIndex = 4;
            // 
            // LblSysName
            // 
            this.LblSysName.AutoSize = true;
            this.LblSysName.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.LblSysName.Location = new System.Drawing.Point(94, 18);
            this.LblSysName.Name = "LblSysName";
            this.LblSysName.Size = new System.Drawing.Size(105, 13);
            this.LblSysName.TabIndex = 3;
            this.LblSysName.Text = MessageTranslator.TransMsg(32423);
            // 
            // RBtnTeisei
            // 
            this.RBtnTeisei.AutoSize = true;
            this.RBtnTeisei.Location = new System.Drawing.Point(83, 33);
            this.RBtnTeisei.Name = "RBtnTeisei";
            this.RBtnTeisei.Size = new System.Drawing.Size(75, 16);
            this.RBtnTeisei.TabIndex = 16;
            this.RBtnTeisei.Text = MessageTranslator.TransMsg(32424);
            this.RBtnTeisei.UseVisualStyleBackColor = true;
            // 
            // ETranTxtWrite
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(1171, 567);
            this.Controls.Add(this.PnlKanri);
            this.Name = "ETranTxtWrite";
            this.Text = "ETranTxtWrite";
            this.Load += new System.EventHandler(this.ETranTxtWrite_Load);
            this.Controls.SetChildIndex(this.Container1, 0);
            this.Controls.SetChildIndex(this.PnlKanri, 0);
            this.Container1.Panel1.ResumeLayout(false);
            this.Container1.Panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Container1)).EndInit();
            this.Container1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DataBinder)).EndInit();
            this.PnlKanri.ResumeLayout(false);
            this.PnlKanri.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
