/*
 * Builds a data-entry form that reads rows through MainDh, narrows them by an FDATE period and a
 * KBAN/HIMOKU rule, and can swap MainDh's select and group-by text for summed totals per GENKA or
 * per CODE. Each_Load records which grid columns stay visible and keeps the base SQL strings.
 * Toolbar clicks go through BtnSectBetu_Click to MentBtnsChecked, which rewrites or restores that
 * SQL before MainDh.GetSiboriData reloads. MakeFilter supplies the where clause, and
 * BtnNumCol_Click re-applies column visibility after each mode change. SetOrgBtnsChecked and
 * ReSetBtnsChecked save and restore the four toggle states for Clone().
 */
using System;
using System.Collections.Generic;   // ジェネリック使用
using System.Windows.Forms;

using System.ComponentModel;
using AlneNix;

namespace OrderEntry
{
	/// <summary>
	/// Form whose query shape is driven by four toggle buttons; CostSummaryLib is attached as its
	/// Lib in the constructor.
	/// </summary>
	public class CostSummaryForm: DataEntryForm
	{
	    /// <summary> このクラスの、インスタンスView変数 /// </summary>
        public static CostSummaryForm Instance;

        /// <summary> このクラスの、インスタンスView変数にメンバーのインスタンスを。 /// </summary>
        public CostSummaryLib FrmLib;

        /// <summary>
        /// Columns shown in every mode unless listed in MainDh.NoDispList; filled in Each_Load.
        /// </summary>
        protected List<string> ManyFields;
        /// <summary>
        /// Extra columns kept visible in grouped mode when biz is false and BtnNumCol is checked;
        /// only HIKI is added.
        /// </summary>
        protected List<string> NumFields;

		/// <summary>
        ///  Clone（）で使う変数
        /// </summary>
        public bool OrgBtnSectBetuChecked = false;

        /// <summary>
        ///  Clone（）で使う変数
        /// </summary>
        public bool OrgBtnHimokuBetuChecked = false;

        /// <summary>
        ///  Clone（）で使う変数
        /// </summary>
        public bool OrgBtnZengetuChecked = false;

        /// <summary>
        ///  Clone（）で使う変数
        /// </summary>
        public bool OrgBtnTougetuChecked = false;

        /// <summary>
        /// Select text MainDh had at load. MentBtnsChecked copies it back before each rebuild so
        /// grouped SQL never builds on an earlier grouped version.
        /// </summary>
        public string real_SelectOrgStr = "";
        /// <summary>
        /// Order-by text MainDh had at load, restored together with real_SelectOrgStr.
        /// </summary>
        public string real_OrderByOrgStr = "";
        /// <summary>
        /// True when the form loaded under the name "QGnkS". It changes the ManyFields set and lets
        /// BtnNumCol show every column even while grouped.
        /// </summary>
        private bool biz = true;

		/// <summary>
		/// CostSummaryForm のコンストラクタです。
		/// </summary>
		public CostSummaryForm()
		{
		    // FrmCnt flags are set before InitializeComponent runs, keeping the main grid and tree
		    // view and turning the other panels off.
		    this.FrmCnt.UseMainMei = true;
            this.FrmCnt.UseSubDh = false;
            this.FrmCnt.UseTabCnt = false;
            this.FrmCnt.UseLeftPanel = false;
            this.FrmCnt.UseSubMei = false;
            this.FrmCnt.UseRightPanel = false;
            this.FrmCnt.UseTreeView = true;

            this.FrmCnt.UseBtnKousei = false;
            this.FrmCnt.UseBarDesName = false;

			InitializeComponent();

		    // The same instance is held as FrmLib and as the base Lib, so both names point to one
		    // object.
		    FrmLib = new CostSummaryLib();
            Lib = FrmLib;

		}

        /// <summary>
        ///   画面インスタンスが作成され，表示される前に一回だけ実行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void Each_Load(object sender, EventArgs e)
        {
            // BarTaishou.BtnV gets its image here and is the one MacroButton that Each_Shown does
            // not uncheck.
            this.BarTaishou.BtnV.Image = BRABERIO.Properties.Resources.Sonota;

            ManyFields = new List<string>();
            NumFields = new List<string>();
            // InitializeComponent sets Name to "QGnkS", so the else branch runs only if some other
            // name is in effect when the form loads.
            if (this.Name == "QGnkS")
            {
                this.biz = true;

                this.ManyFields.Add("GENKA");
                this.ManyFields.Add("GENKANAME");
                this.ManyFields.Add("ZENZANGAKU");
                this.ManyFields.Add("HARAIGAKU");
                this.ManyFields.Add("KAKOUHI");
                this.ManyFields.Add("STKAKOUHI");
                this.ManyFields.Add("SAKAKOUHI");
                this.ManyFields.Add("HIKIGAKU");
                this.ManyFields.Add("URIGAKU");
                this.ManyFields.Add("STURIGAKU");
                this.ManyFields.Add("RIEKI");
                this.ManyFields.Add("OTHERGAKU");
                this.ManyFields.Add("ZAIKGAKU");
                this.ManyFields.Add("HIMOKU");
            }
            else
            {
                this.biz = false;

                this.ManyFields.Add("CODE");
                this.ManyFields.Add("NAME");
                this.ManyFields.Add("PORDER");
                this.ManyFields.Add("PEDA");
                this.ManyFields.Add("HIMOKU");
                this.ManyFields.Add("KANSEI");
                this.ManyFields.Add("KAKOUHI");

                // HIKI goes into NumFields, not ManyFields, so it shows in grouped mode only while
                // BtnNumCol is checked.
                this.NumFields.Add("HIKI");

                this.ManyFields.Add("HIKIGAKU");
                this.ManyFields.Add("APRICE");
                this.ManyFields.Add("STPRICE");
                this.ManyFields.Add("SAPRICE");
            }

            // Capture the base SQL after the form is built so MentBtnsChecked can always return to
            // it.
            this.real_SelectOrgStr = MainDh.SelectOrgStr;
            this.real_OrderByOrgStr = MainDh.OrderByOrgStr;
        }


         /// <summary>
        ///     ビューを表示した後、一回だけ実行される。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void Each_Shown(object sender, EventArgs e)
        {
            // Nothing runs unless CaleOpened is true.
            if (CaleOpened==false) return;

            // For SectionBreakdownForm.Current the table must have a BUN column. Without it a
            // message is shown and the form closes before any button is reset.
            if (this == SectionBreakdownForm.Current)
            {
                if (!MainDh.Database.FieldExist("BUN"))
                {
                    UiMessages.MsgS(MessageTranslator.TransMsg(39895), AppStartup.Teigi.CostIndex.TableCaption, null);
                    this.Close();
                    return;
                }
            }

            // Start with every toolbar MacroButton unchecked except BtnV, so the first view is the
            // ungrouped detail list.
            foreach (ToolStripItem ts in BarTaishou.Items)
            {
                if (ts is MacroButton && ts != BarTaishou.BtnV)
                {
                    ((MacroButton)ts).Checked = false;
                }
            }

            // Apply column visibility for the reset button states.
            this.BtnNumCol_Click(sender, e);
        }



        /// <summary>
        /// Builds the where clause: an optional FDATE period part, a KBAN/HIMOKU part, then
        /// whatever base.MakeFilter returns, joined by SqlHelper.BetweenAnd.
        /// </summary>
        public override string MakeFilter(DataHouseControl Dh)
        {
            // Either grouping toggle sets MainDh.SiboriAri to true. It is never set back to false
            // here.
            if (this.BtnSectBetu.Checked || this.BtnHimokuBetu.Checked)
            {
                MainDh.SiboriAri = true;
            }

            string filter_str = "";

            // BtnTougetu wins when both period buttons are checked. The clause matches FDATE
            // between the two SystemSettings bounds, or one of two exact FDATE values.
            if (BtnTougetu.Checked)
            {
                filter_str = SqlHelper.PlusAnd(filter_str) + " (FDATE>=" + SqlHelper.MojiIns(SystemSettings.TogetuStartDate) + " and FDATE<=" + SqlHelper.MojiIns(SystemSettings.TogetuEndDate) + ") or (FDATE=" + SqlHelper.MojiIns(SqlHelper.GetZengetu("", false) + "0") + " or FDATE=" + SqlHelper.MojiIns("999999999") + ")";
            }
            else if (this.BtnZengetu.Checked)
            {
                // Same shape as above, with the Zengetu bounds. Its exact values are built from
                // GetZengetu results with "0" and "9" appended.
                filter_str = SqlHelper.PlusAnd(filter_str) + " (FDATE>=" + SqlHelper.MojiIns(SystemSettings.ZengetuStartDate) + " and FDATE<=" + SqlHelper.MojiIns(SystemSettings.ZengetuEndDate) + ") or (FDATE=" + SqlHelper.MojiIns(SqlHelper.GetZengetu(SystemSettings.ZengetuStartDate, false) + "0") + " or FDATE=" + SqlHelper.MojiIns(SqlHelper.GetZengetu("", false) + "9") + ")";
            }

            string sql = "";
            // With CostViewKoutei on, rows pass when JCODE is null, KBAN is non-zero, or HIMOKU is
            // 4444. The SectionBreakdownForm grouped case narrows this to KBAN=0 or HIMOKU=4444,
            // which is also the rule when CostViewKoutei is off.
            if (SystemSettings.CostViewKoutei)
            {
                sql = "(" + SqlHelper.IsNull("JCODE",false) + " or (KBAN<>0) or HIMOKU=4444)";
                if (this == SectionBreakdownForm.Current && (this.BtnHimokuBetu.Checked || this.BtnSectBetu.Checked))
                {
                    sql = "(KBAN=0 or HIMOKU=4444)";
                }
            }
            else
            {
                sql = "(KBAN=0 or HIMOKU=4444)";
            }

            filter_str = SqlHelper.BetweenAnd(filter_str, sql);
            return SqlHelper.BetweenAnd(filter_str, base.MakeFilter(Dh));
        }

        /// <summary>
        ///   抽出モードを　変更するため、for文が在って、遅かった災いです。20110222add
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void On_BtnAll_Click(object sender, EventArgs e)
        {
            // Turn BtnNumCol on and refresh the columns before the base handler runs, so the
            // all-rows view opens with the number columns showing.
            if (MainDh.BtnAll.Checked)
            {
                this.BtnNumCol.Checked = true;
                BtnNumCol_Click(sender, e);
            }
            base.On_BtnAll_Click(sender, e);
        }

        /// <summary>
        ///     工程（部材）ごと（品番ごと）をクリックした時の処理
        /// </summary>
        /// <param name="sender">ボタン</param>
        /// <param name="e"></param>
        public void BtnSectBetu_Click(object sender, EventArgs e)
        {
            MacroButton ts = null;
            bool SelectChecked = false;
            bool OnClick = false;

            // A MacroButton sender counts as a user click and its current Checked value is passed
            // on. Any other sender calls MentBtnsChecked with a null button and false flags.
            if (sender is MacroButton)
            {
                ts = (MacroButton)sender;
                SelectChecked = ts.Checked;
                OnClick = true;
            }
            MentBtnsChecked(ts, SelectChecked, OnClick);

            // Switching a grouping button on also turns BtnNumCol off, so the grouped view starts
            // with only the ManyFields columns.
            if ((ts == BtnSectBetu && BtnSectBetu.Checked) || (ts == BtnHimokuBetu && BtnHimokuBetu.Checked))
            {
                this.BtnNumCol.Checked = false;
                BtnNumCol_Click(sender, e);
            }

			// Reload after MentBtnsChecked has set the SQL and the filter flags.
			MainDh.GetSiboriData();
        }

        /// <summary>
        /// Saves the four toggle states for ReSetBtnsChecked. On a click, the clicked button's
        /// Checked is flipped only while the states are copied, so the saved value for that one
        /// button is the opposite of its current state.
        /// </summary>
        public override void SetOrgBtnsChecked(DataHouseControl dh, object btn, bool OnClick)
        {
            base.SetOrgBtnsChecked(dh, btn, OnClick);

            if (OnClick)
            {
                if (btn is MacroButton)
                {
                    ((MacroButton)btn).Checked = !((MacroButton)btn).Checked;
                }
            }
            
            OrgBtnSectBetuChecked = this.BtnSectBetu.Checked;
            OrgBtnHimokuBetuChecked = this.BtnHimokuBetu.Checked;
            OrgBtnZengetuChecked = this.BtnZengetu.Checked;
            OrgBtnTougetuChecked = this.BtnTougetu.Checked;

            if (OnClick)
            {

                if (btn is MacroButton)
                {
                    ((MacroButton)btn).Checked = !((MacroButton)btn).Checked;
                }
            }
        }
        /// <summary>
        /// Puts back the four toggle states last saved by SetOrgBtnsChecked, after the base
        /// restore.
        /// </summary>
        public override void ReSetBtnsChecked()
        {
            base.ReSetBtnsChecked();
            
            BtnSectBetu.Checked = OrgBtnSectBetuChecked;
            BtnHimokuBetu.Checked = OrgBtnHimokuBetuChecked;
            BtnZengetu.Checked = OrgBtnZengetuChecked;
            BtnTougetu.Checked = OrgBtnTougetuChecked;
        }

        /// <summary>
        /// Rewrites MainDh.SelectOrgStr and OrderByOrgStr from the toggle states. When MyDh is
        /// null, ActiveDh is the target passed to the base and compared with the clicked button.
        /// </summary>
        public override void MentBtnsChecked(object obj, bool SelectChecked, bool OnClick, DataHouseControl MyDh = null)
        {
            DataHouseControl dh;
            if (TextExtensions.isNull(MyDh))
            {
                dh = this.ActiveDh;
            }
            else
            {
                dh = MyDh;
            }

            base.MentBtnsChecked(obj, SelectChecked, OnClick,dh);

            MacroButton button = null;
            if (obj is MacroButton)
            {
                button = (MacroButton)obj;
            }

            bool bLinkSQL = false;
            // A string argument that contains "LinkSQL" is handled like BtnAll or BtnDo.
            if (obj is string && UiMessages.ConvS(obj).Contains("LinkSQL"))
            {
                bLinkSQL = true;
            }

            // Restore the base SQL first. Paths that set nothing new, such as a period button
            // alone, leave the detail query in place.
            MainDh.SelectOrgStr = real_SelectOrgStr;
            MainDh.OrderByOrgStr = real_OrderByOrgStr;

            // BtnAll, BtnDo and LinkSQL clear all four toggles and keep the restored base SQL.
            if (button == dh.BtnAll || button == dh.BtnDo || bLinkSQL)
            {
                BtnSectBetu.Checked = false;
                BtnHimokuBetu.Checked = false;
                BtnZengetu.Checked = false;
                BtnTougetu.Checked = false;
                return;
            }

            string zenzan;

            // On the Instance form BtnHimokuBetu is checked first, so with both on, the
            // per-GENKA-and-HIMOKU grouping is used and BtnSectBetu is ignored.
            if (this == CostSummaryForm.Instance)
            {
                if (BtnHimokuBetu.Checked || BtnSectBetu.Checked)   // 実行なら
                {
                    // KANSEI is summed as 0 for rows whose AKUBU is 'G'.
                    zenzan = SqlHelper.SQL.Case("Case g.AKUBU", new List<string>(){"When " + SqlHelper.MojiIns("G") + " then 0"}, "else g.KANSEI end");

                    string empty;
                    // On PostgreSQL the blank placeholder is cast to varchar; other databases use
                    // the plain quoted literal. Every placeholder column uses this same text.
                    if (SqlHelper.DBType == TDBType.PostgreSQLType)
                    {
                        empty = "cast(" + SqlHelper.MojiIns(" ") + " as varchar)";
                    }
                    else
                    {
                        empty = SqlHelper.MojiIns(" ");
                    }

                    if (BtnHimokuBetu.Checked)
                    {
                        // Text columns are filled with blanks or constants so the grouped result
                        // keeps the same column names as the detail query.
                        MainDh.SelectOrgStr = "select g.GENKA,v.BNAME as GENKANAME," + empty + " as PORDER,0 as PEDA," + empty + " as CODE," + empty + " as NAME," + SqlHelper.SQL.Cast("g.HIMOKU",false)+ " as HIMOKU," + empty + " as GKUBU," + empty + " as KCODE," + empty + " as KONAME," + empty + " as HOKAN,sum(g.ZENZAN) as ZENZAN,sum(g.ZENZANGAKU) as ZENZANGAKU,sum(" + zenzan + ") as KANSEI,sum(g.KAKOUHI) as KAKOUHI,sum(g.STKAKOUHI) as STKAKOUHI,sum(g.SAKAKOUHI) as SAKAKOUHI,sum(HARAI) as HARAI,sum(g.HARAIGAKU) as HARAIGAKU,sum(g.HIKI) as HIKI,sum(g.HIKIGAKU) as HIKIGAKU,sum(g.URI) as URI,sum(g.URIGAKU) as URIGAKU,sum(g.STURIGAKU) as STURIGAKU,sum(g.RIEKI) as RIEKI,sum(g.OTHER) as OTHER,sum(g.OTHERGAKU) as OTHERGAKU,sum(g.ZAIK) as ZAIK,sum(g.ZAIKGAKU) as ZAIKGAKU," + empty + " as AKUBU," + empty + " as AKUBU2," + empty + " as NOTE," + empty + " as FDATE";
                        MainDh.OrderByOrgStr = " group by g.GENKA,v.BNAME,g.HIMOKU \r\n";
                        MainDh.OrderByOrgStr += " order by g.GENKA,g.HIMOKU";
                        return;
                    }
                    if (BtnSectBetu.Checked)
                    {
                        // Same column list as the HIMOKU grouping, but HIMOKU is the fixed value
                        // 1111 and rows are grouped by GENKA and BNAME only.
                        MainDh.SelectOrgStr = "select g.GENKA,v.BNAME as GENKANAME," + empty + " as PORDER,0 as PEDA," + empty + " as CODE," + empty + " as NAME," + SqlHelper.SQL.Cast("1111",false) + " as HIMOKU," + empty + " as GKUBU," + empty + " as KCODE," + empty + " as KONAME," + empty + " as HOKAN,sum(g.ZENZAN) as ZENZAN,sum(g.ZENZANGAKU) as ZENZANGAKU,sum(" + zenzan + ") as KANSEI,sum(g.KAKOUHI) as KAKOUHI,sum(g.STKAKOUHI) as STKAKOUHI,sum(g.SAKAKOUHI) as SAKAKOUHI,sum(HARAI) as HARAI,sum(g.HARAIGAKU) as HARAIGAKU,sum(g.HIKI) as HIKI,sum(g.HIKIGAKU) as HIKIGAKU,sum(g.URI) as URI,sum(g.URIGAKU) as URIGAKU,sum(g.STURIGAKU) as STURIGAKU,sum(g.RIEKI) as RIEKI,sum(g.OTHER) as OTHER,sum(g.OTHERGAKU) as OTHERGAKU,sum(g.ZAIK) as ZAIK,sum(g.ZAIKGAKU) as ZAIKGAKU," + empty + " as AKUBU," + empty + " as AKUBU2," + empty + " as NOTE," + empty + " as FDATE";
                        MainDh.OrderByOrgStr = " group by g.GENKA,v.BNAME \r\n";
                        MainDh.OrderByOrgStr += " order by g.GENKA";
                        return;
                    }
                }
            }
            else if (this == SectionBreakdownForm.Current)
            {
                if (BtnHimokuBetu.Checked || BtnSectBetu.Checked)   // 実行なら
                {
                    // KANSEI counts as 0 when AKUBU is 'G' or when KBAN is not 0 according to
                    // NotEqOrNull.
                    zenzan = SqlHelper.SQL.Case("Case ", new List<string>(){"When g.AKUBU=" + SqlHelper.MojiIns("G") + " or " + AppStartup.LedgerDb.NotEqOrNull("g.KBAN" , "0") + "  then 0"}, "else g.KANSEI end");

                    string empty;
                    if (SqlHelper.DBType == TDBType.PostgreSQLType)
                    {
                        empty = "cast(" + SqlHelper.MojiIns(" ") + " as varchar)";
                    }
                    else
                    {
                        empty = SqlHelper.MojiIns(" ");
                    }

                    string kakouhi = "KAKOUHI";
                    string stprice = "STPRICE";
                    // With KouteiType 1, KAKOUHI and STPRICE count only on rows with null JCODE or
                    // non-zero KBAN. Otherwise they count only where KBAN is 0.
                    if (SystemSettings.KouteiType == 1)
                    {
                        kakouhi = "(Case " + " When " + SqlHelper.IsNull("g.JCODE", false) + " or (g.KBAN<>0) Then KAKOUHI Else 0 End)";
                        stprice = "(Case " + " When " + SqlHelper.IsNull("g.JCODE", false) + " or (g.KBAN<>0) Then STPRICE Else 0 End)";
                    }
                    else
                    {
                        kakouhi = "(Case " + " When (g.KBAN<>0) Then 0 Else KAKOUHI End)";
                        stprice = "(Case  When (g.KBAN<>0) Then 0 Else STPRICE End)";
                    }

                    // Each unit price is a sum divided by the summed KANSEI, falling back to the
                    // undivided total when that sum is 0. Example: kakouhi 300, HIKIGAKU 200 and
                    // KANSEI 10 give APRICE 50; with KANSEI 0 it is 500. The 1.0 factor forces
                    // decimal division.
                    MainDh.SelectOrgStr = "select g.CODE,g.NAME,1111 as HIMOKU,\r\n"
                        + "sum(" + zenzan + ") as KANSEI,sum(" + kakouhi + ") as KAKOUHI,\r\n"
                        + "sum(HIKI) as HIKI,sum(HIKIGAKU) as HIKIGAKU,\r\n"
                        + "cast(case when sum(" + zenzan + ")=0 "
                        + "then 1.0 * (sum(" + kakouhi + ")+sum(HIKIGAKU)) "
                        + "else (1.0 * (sum(" + kakouhi + ")+sum(HIKIGAKU))/sum(" + zenzan + ")) "
                        + "end" + SqlHelper.DecimalTypeSuffix(SystemSettings.PeriodTanka) + "as APRICE,\r\n"
                        + "cast(case when sum(" + zenzan + ")=0 "
                        + "then 1.0 * (sum(STPRICE*HIKI)+sum(" + stprice + "*KANSEI)) "
                        + "else (1.0 * (sum(STPRICE*HIKI)+sum(" + stprice + "*KANSEI))/sum(" + zenzan + ")) "
                        + "end" + SqlHelper.DecimalTypeSuffix(SystemSettings.PeriodTanka) + "as STPRICE,\r\n"
                        + "cast(case when sum(" + zenzan + ")=0 "
                        + "then (sum(STPRICE*HIKI)+sum(" + stprice + "*KANSEI))-(sum(" + kakouhi + ")+sum(HIKIGAKU)) "
                        + "else (1.0 * sum(STPRICE*HIKI)+sum(" + stprice + "*KANSEI)-(sum(" + kakouhi + ")+sum(HIKIGAKU)))/sum(" + zenzan + ") "
                        + "end" + SqlHelper.DecimalTypeSuffix(SystemSettings.PeriodTanka) + "as SAPRICE";
                    // BtnHimokuBetu takes priority here as well, adding PORDER and PEDA to the
                    // columns, the grouping and the sort.
                    if (BtnHimokuBetu.Checked)   // 明細業者あらば
                    {
                        MainDh.OrderByOrgStr = " group by " + "g.CODE,g.NAME,g.PORDER,g.PEDA ";
                        MainDh.OrderByOrgStr += " order by g.CODE,g.PORDER,g.PEDA";
                        MainDh.SelectOrgStr += ",g.PORDER,g.PEDA";
                        return;
                    }
                    if (BtnSectBetu.Checked)
                    {
                        MainDh.OrderByOrgStr = " group by " + "g.CODE,g.NAME ";
                        MainDh.OrderByOrgStr += " order by g.CODE";
                        return;
                    }
                }
            }
        }

         /// <summary>
        ///    動的行変更のイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void BtnNumCol_Click(object sender, EventArgs e)
        {
            // A column shows if it is in ManyFields, or BtnNumCol is on and biz is true, or the
            // view is not grouped, or the column is in NumFields. A NoDispList column never shows.
            // Example: biz false, grouped, BtnNumCol on gives ManyFields plus HIKI.
            bool showNum = this.BtnNumCol.Checked;

            // A checked BtnAll counts as not grouped even if a grouping toggle is still checked.
            bool bShow = ((this.BtnSectBetu.Checked || this.BtnHimokuBetu.Checked) && !this.MainDh.BtnAll.Checked);

            foreach(DataGridViewColumn col in this.MainDh.Grid.Columns)
            {
                col.Visible = (this.ManyFields.Contains(col.DataPropertyName) || (showNum && (biz || !bShow || NumFields.Contains(col.DataPropertyName))))
                                && !this.MainDh.NoDispList.Contains(col.DataPropertyName);
            }
        }

		/// <summary>
		///     選択されているリソースをクリーンアップする
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are disposed only on an explicit Dispose, not from a finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード

		/// <summary>
		/// デザイナ サポートに必要なコードです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
            this.BarTaishou = new SingleButtonToolBar();
            this.BtnSectBetu = new MacroButton();
            this.BtnHimokuBetu = new MacroButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.BtnZengetu = new MacroButton();
            this.BtnTougetu = new MacroButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.BtnNumCol = new MacroButton();
            this.DPanelSQL.SuspendLayout();
            this.BasePnlLeft.SuspendLayout();
            this.PnlHeader.SuspendLayout();
            this.TabCntMain.SuspendLayout();
            this.TabMain.SuspendLayout();
            this.TabSub.SuspendLayout();
            this.DPnlTrans.SuspendLayout();
            this.BatchPanel.SuspendLayout();
            this.BasePnlRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
            this.BarTaishou.SuspendLayout();
            this.SuspendLayout();
            // 
            // DPanelSQL
            // 
            this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
            // 
            // PnlHeader
            // 
            this.PnlHeader.Controls.Add(this.BarTaishou);
            this.PnlHeader.Size = new System.Drawing.Size(997, 38);
            this.PnlHeader.Controls.SetChildIndex(this.BarTaishou, 0);
            // 
            // DPnlTrans
            // 
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
            this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
            // 
            // BatchPanel
            // 
            this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
            this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
            this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
            this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
            // 
            // BarTaishou
            // 
            this.BarTaishou._AllUpOnClosing = false;
            this.BarTaishou._Hint = "";
            this.BarTaishou.Dock = System.Windows.Forms.DockStyle.None;
            this.BarTaishou.Items.AddRange(new ToolStripItem[] {
            this.BtnSectBetu,
            this.BtnHimokuBetu,
            this.toolStripSeparator2,
            this.BtnZengetu,
            this.BtnTougetu,
            this.toolStripSeparator1,
            this.BtnNumCol});
            this.BarTaishou.Location = new System.Drawing.Point(728, 2);
            this.BarTaishou.Name = "BarTaishou";
            this.BarTaishou.Size = new System.Drawing.Size(337, 25);
            this.BarTaishou.TabIndex = 21;
            this.BarTaishou.Text = "taishou";
            // 
            // BtnSectBetu
            // 
            this.BtnSectBetu.AccessibleName = "mm";
            this.BtnSectBetu.CheckOnClick = true;
            this.BtnSectBetu.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnSectBetu.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnSectBetu.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnSectBetu.Name = "BtnSectBetu";
            this.BtnSectBetu.Size = new System.Drawing.Size(69, 22);
            this.BtnSectBetu.Text = MessageTranslator.TransMsg(32882);
            this.BtnSectBetu.ToolTipText = MessageTranslator.TransMsg(32883);
            this.BtnSectBetu.Visible = false;
            this.BtnSectBetu.Click += new System.EventHandler(this.BtnSectBetu_Click);
            // 
            // BtnHimokuBetu
            // 
            this.BtnHimokuBetu.AccessibleName = "mm";
            this.BtnHimokuBetu.CheckOnClick = true;
            this.BtnHimokuBetu.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnHimokuBetu.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnHimokuBetu.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnHimokuBetu.Name = "BtnHimokuBetu";
            this.BtnHimokuBetu.Size = new System.Drawing.Size(69, 22);
            this.BtnHimokuBetu.Text = MessageTranslator.TransMsg(32884);
            this.BtnHimokuBetu.ToolTipText = MessageTranslator.TransMsg(32885);
            this.BtnHimokuBetu.Visible = false;
            this.BtnHimokuBetu.Click += new System.EventHandler(this.BtnSectBetu_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            this.toolStripSeparator2.Visible = false;
            // 
            // BtnZengetu
            // 
            this.BtnZengetu.AccessibleName = "bt";
            this.BtnZengetu.CheckOnClick = true;
            this.BtnZengetu.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnZengetu.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnZengetu.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnZengetu.Name = "BtnZengetu";
            this.BtnZengetu.Size = new System.Drawing.Size(33, 22);
            this.BtnZengetu.Text = MessageTranslator.TransMsg(4606);
            this.BtnZengetu.ToolTipText = MessageTranslator.TransMsg(32886);
            this.BtnZengetu.Visible = false;
            this.BtnZengetu.Click += new System.EventHandler(this.BtnSectBetu_Click);
            // 
            // BtnTougetu
            // 
            this.BtnTougetu.AccessibleName = "bt";
            this.BtnTougetu.CheckOnClick = true;
            this.BtnTougetu.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnTougetu.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnTougetu.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnTougetu.Name = "BtnTougetu";
            this.BtnTougetu.Size = new System.Drawing.Size(33, 22);
            this.BtnTougetu.Text = MessageTranslator.TransMsg(4608);
            this.BtnTougetu.ToolTipText = MessageTranslator.TransMsg(32887);
            this.BtnTougetu.Visible = false;
            this.BtnTougetu.Click += new System.EventHandler(this.BtnSectBetu_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            this.toolStripSeparator1.Visible = false;
            // 
            // BtnNumCol
            // 
            this.BtnNumCol.AccessibleName = "";
            this.BtnNumCol.CheckOnClick = true;
            this.BtnNumCol.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BtnNumCol.ForeColor = System.Drawing.Color.MediumBlue;
            this.BtnNumCol.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnNumCol.Name = "BtnNumCol";
            this.BtnNumCol.Size = new System.Drawing.Size(57, 22);
            this.BtnNumCol.Text = MessageTranslator.TransMsg(32888);
            this.BtnNumCol.ToolTipText = MessageTranslator.TransMsg(32889);
            this.BtnNumCol.Visible = false;
            this.BtnNumCol.Click += new System.EventHandler(this.BtnNumCol_Click);
            // 
            // CostSummaryForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(1185, 599);
            this.Name = "QGnkS";
            this.Text = "QGnkS";
            this.Controls.SetChildIndex(this.PnlHeader, 0);
            this.Controls.SetChildIndex(this.DockPanelCondition, 0);
            this.Controls.SetChildIndex(this.DPanelSQL, 0);
            this.Controls.SetChildIndex(this.DPnlTrans, 0);
            this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
            this.Controls.SetChildIndex(this.BatchPanel, 0);
            this.DPanelSQL.ResumeLayout(false);
            this.DPanelSQL.PerformLayout();
            this.BasePnlLeft.ResumeLayout(false);
            this.PnlHeader.ResumeLayout(false);
            this.PnlHeader.PerformLayout();
            this.TabCntMain.ResumeLayout(false);
            this.TabMain.ResumeLayout(false);
            this.TabSub.ResumeLayout(false);
            this.DPnlTrans.ResumeLayout(false);
            this.DPnlTrans.PerformLayout();
            this.BatchPanel.ResumeLayout(false);
            this.BatchPanel.PerformLayout();
            this.BasePnlRight.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
            this.BarTaishou.ResumeLayout(false);
            this.BarTaishou.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
        /// <summary>
        /// Static handle to this form's Type.
        /// </summary>
        public static Type FormType = typeof(CostSummaryForm);
        private IContainer components;
        protected SingleButtonToolBar BarTaishou;
        protected MacroButton BtnZengetu;
        protected MacroButton BtnTougetu;
        protected MacroButton BtnNumCol;
        protected MacroButton BtnSectBetu;
        protected MacroButton BtnHimokuBetu;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripSeparator toolStripSeparator1;

		#endregion
	}
    
    /// <summary>
    /// Adds nothing to SharedServices. The form's FrmLib holds an instance of it.
    /// </summary>
    public class CostSummaryLib : SharedServices
    {
        public CostSummaryLib()
        {
        }
    }
}
