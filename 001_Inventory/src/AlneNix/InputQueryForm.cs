/*
 * Builds a query dialog: up to seven InputQueryPart rows stacked under a header label, above a
 * panel holding thirteen predefined buttons, of which only those in the caller's Btns array are
 * shown, in that array's order. The constructor measures the title and header to get starting
 * values for formWidth and contentWidth. On Load the saved position is restored, and every
 * SizeChanged runs SetTitle and then SetBtn; these two widen those widths, right-align the button
 * row and stack the visible parts. Shown picks the AcceptButton. A click fills ResultBtn and
 * ResultAry, logs and closes. FormClosing saves the position and FormClosed clears the static
 * Showed flag.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace AlneNix
{
	public class InputQueryForm : Form
	{
		/// <summary>
		/// Shared application objects. dbConn reads and writes the "FormPos" position record, and
		/// msgHelper measures text, cuts strings and applies or reads the form's geometry.
		/// </summary>
		private ContStore dbConn = AppGlobals.CL;
		private AppUtilities msgHelper = AppGlobals.UL;
		private AppContext appCtx = AppGlobals.NN;

		/// <summary>
		/// Static, so one flag covers every instance. Within this class it is only ever assigned
		/// false, in Form_FormClosed.
		/// </summary>
		public static bool Showed = false;

		/// <summary>
		/// One result slot per InputQueryItem. It is allocated only when the constructor gets a
		/// non-null item array, and stays null otherwise. SetResult fills at most the first seven
		/// slots.
		/// </summary>
		public TResultRc[] ResultAry;
		/// <summary>
		/// Starts as Cancel and changes only in SetResult, so a window closed without a button
		/// click reports Cancel.
		/// </summary>
		public InputQueryButton ResultBtn = InputQueryButton.Cancel;

		/// <summary>
		/// Used by the Shown fallback loop. SetBtn replaces the starting 4 with Btns.Length, unless
		/// Btns is null.
		/// </summary>
		int btnCount = 4;
		/// <summary>
		/// Bottom edge of the lowest visible UserControl, recomputed by each SetBtn run. It places
		/// PnlBtn only on the first sizing.
		/// </summary>
		int maxBottom;

		public InputQueryItem[] InputQueries = null;
		public InputQueryButton[] Btns = null;
		/// <summary>
		/// Preferred default button. UInputQuery_Shown tries it before falling back to scanning
		/// Btns.
		/// </summary>
		InputQueryButton DefBtn = InputQueryButton.Yes;

		/// <summary>
		/// Target outer width. The constructor, SetTitle and SetBtn only ever raise it, and
		/// contentWidth moves with it.
		/// </summary>
		int formWidth;
		/// <summary>
		/// Width of the area inside the margins. Wherever both widths are set they stay
		/// LeftOfAllComp * 2 + PlusYohaku apart, which is 60 with the defaults. Example: a part
		/// MaxWidth of 300 gives a formWidth of 360.
		/// </summary>
		int contentWidth;
		/// <summary>
		/// True until the first UInputQuery_SizeChanged finishes. While it is true, that handler
		/// forces Width to formWidth, and SetBtn places PnlBtn and sets the form height.
		/// </summary>
		private bool firstSizing = true;

		/// <summary>
		/// Width at the end of the last SizeChanged. SetBtn compares it with the current width to
		/// tell growing from shrinking.
		/// </summary>
		public int OldWidth = 0;

		/// <summary>
		/// Gap between buttons. SetBtn moves it by one pixel per run, between 0 and
		/// OrgBetweenBtnWidth.
		/// </summary>
		public int BetweenBtnWidth = 15;
		public int OrgBetweenBtnWidth = 15;

		/// <summary>
		/// Gates the position load and save and the click log lines. Clear it to keep this dialog
		/// out of both.
		/// </summary>
		public bool WriteLog = true;

		//==========================================================================================
		//=============================  フォームのイベント =============================
		//==========================================================================================
		public InputQueryForm(string Header, string HeaderTitle, InputQueryButton[] _Btns, InputQueryItem[] _AryIQRc, Icon _Icon, InputQueryButton defBtn = InputQueryButton.Yes)
		{
			// Must run first, because every later statement touches controls that it creates.
			InitializeComponent();

			if (TextExtensions.isNotNull(AppGlobals.FontNameSys))
			{
				// Swaps only the font family; size, style and unit come from the current font.
				this.Font = new Font(AppGlobals.FontNameSys, this.Font.Size, this.Font.Style, this.Font.Unit);
			}


			if (Header == "")
			{
				// An empty header falls back to product name and version as the window title.
				Header = Application.ProductName + " " + Application.ProductVersion;
			}
			this.Text = Header;
			formWidth = 0;
			contentWidth = 0;
			MaximizeBox = false;
			MinimizeBox = false;

			//表示してみて長い方で広げる
			Label tmp = new Label();
			tmp.Text = this.Text;
			// The title is measured in a font one point larger than the form's. Example: a title
			// measuring 120 pixels gives 236 after the 116-pixel allowance, which is then passed
			// to Large together with 205.
			tmp.Font = new Font("MS UI Gothic", this.Font.Size + 1f, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(128)));
			formWidth = msgHelper.TextWidth(tmp) + 116;
			formWidth = msgHelper.Large(205, formWidth);
			// contentWidth is 0 here, so this gives formWidth minus the 60-pixel margin overhead
			// whenever that difference is positive.
			contentWidth = msgHelper.Large(contentWidth, formWidth - (LeftOfAllComp * 2 + PlusYohaku));
			tmp.Dispose();

			//ヘッダの幅を設定してそのヘッダの幅でフォームの幅を設定する
			LblHeader.Text = HeaderTitle;
			// Its Left becomes CtlLeft in SetBtn, so every stacked part shares this left edge.
			LblHeader.Location = new Point(LeftOfAllComp, 20);

			// A header wider than the title-based content area widens both values and keeps the
			// 60-pixel gap.
			if (msgHelper.TextWidth(LblHeader) > contentWidth)
			{
				contentWidth = msgHelper.TextWidth(LblHeader);
				formWidth = contentWidth + (LeftOfAllComp * 2 + PlusYohaku);
			}
			// SetTitle uses each part's Left in its formWidth formula, so all parts must sit at
			// LeftOfAllComp.
			QueryPart1.Left = LeftOfAllComp;
			QueryPart2.Left = LeftOfAllComp;
			QueryPart3.Left = LeftOfAllComp;
			QueryPart4.Left = LeftOfAllComp;
			QueryPart5.Left = LeftOfAllComp;
			QueryPart6.Left = LeftOfAllComp;
			QueryPart7.Left = LeftOfAllComp;

			// Header width plus its left margin on both sides plus PlusYohaku. If that exceeds
			// formWidth, both widths grow by the same amount, so their gap is preserved.
			int ctm = msgHelper.TextWidth(LblHeader) + (LblHeader.Left * 2) + PlusYohaku;

			if (ctm > formWidth)
			{
				contentWidth += ctm - formWidth;
				formWidth = ctm;
			}
			// A hidden header gets height 0, so SetBtn starts stacking parts at its Top instead of
			// its Bottom.
			if(LblHeader.Text != "")
			{
				LblHeader.Visible = true;
				LblHeader.Height = 26;
			}
			else
			{
				LblHeader.Visible = false;
				LblHeader.Height = 0;
			}

			Btns = _Btns;
			DefBtn = defBtn;
			// With a null item array both InputQueries and ResultAry stay null. SetTitle then
			// configures no part, and SetResult records only the button.
			if (_AryIQRc != null)
			{
				InputQueries = _AryIQRc;
				ResultAry = new TResultRc[InputQueries.Length];
			}

			if (_Icon != null)
			{
				// The icon is drawn into a 32×32 bitmap, and pctBxIcon (20×20, Zoom) scales it
				// down. Only the Graphics is disposed; the bitmap stays with the picture box.
				Bitmap bitmap = new Bitmap(32, 32);
				Graphics g = Graphics.FromImage(bitmap);
				g.DrawIcon(_Icon, 0, 0);
				g.Dispose();
				pctBxIcon.Image = bitmap;
			}
			else
			{
				pctBxIcon.Visible = false;
			}
		}

		public void UInputQuery_Load(object sender, EventArgs e)
		{
			// Skips layout and stored-position access when hosted in the Forms designer.
			if (this.DesignMode)
			{
				return;
			}
			// Subscribed here rather than in InitializeComponent, so size changes before Load run
			// no layout.
			this.SizeChanged += UInputQuery_SizeChanged;

			string Gtxt = "";
			string Stxt = "";
			if (WriteLog)
			{
				// FormClosing writes GetxywhU's text under the same form name and "FormPos" key,
				// so this reads back the last saved geometry.
				Stxt = dbConn.GetTxt(this.Name, "FormPos", "", AppGlobals.AttribType.prv);
			}

			// Two fields are cut off the front of the saved text and rejoined with a comma for
			// SetxywhU.
			Gtxt = msgHelper.CutStr(ref Stxt);
			Gtxt = Gtxt + "," + msgHelper.CutStr(ref Stxt);
			msgHelper.SetxywhU(this, Gtxt);

			// Called directly so the first layout runs even when restoring the position raised no
			// SizeChanged. Whichever run comes first sees firstSizing true.
			UInputQuery_SizeChanged(null, null);

			// Setting Width can raise SizeChanged again, now with firstSizing false, which re-lays
			// the buttons at the new width.
			this.Width = formWidth + 1;	//ウインドウを作る度に1ピクセルづつ減るのでそれに対応した
			// Docking happens only after SetBtn has placed the panel once. From then on, height
			// changes keep it at the bottom without SetBtn moving it.
			PnlBtn.Dock = DockStyle.Bottom;
		}

		private void UInputQuery_Shown(object sender, EventArgs e)
		{
			bool Flg1;

			// For this one translated title, the first radio option of part 1 is unchecked and its
			// index set to -1, so nothing starts selected.
			if (this.Text == MessageTranslator.TransMsg(38005))
			{
				QueryPart1.Radio0.rBtns[0].Checked = false;
				QueryPart1.Radio0.fldItemIndex = -1;
			}

			TopMost = true;

			this.BringToFront();
			// Each call succeeds only when DefBtn equals that button kind and the button is
			// visible, which SetBtn allows only for kinds in Btns. The first success becomes
			// AcceptButton and takes focus.
			Flg1 = SetTabIndexNew(DefBtn, InputQueryButton.OK, this.BtnOk);
			if (Flg1 == false)
			{
				Flg1 = SetTabIndexNew(DefBtn, InputQueryButton.Yes, BtnYes);
				if (Flg1 == false)
				{
					Flg1 = SetTabIndexNew(DefBtn, InputQueryButton.Cancel, BtnCancel);
					if (Flg1 == false)
					{
						Flg1 = SetTabIndexNew(DefBtn, InputQueryButton.No, BtnNo);
						if (Flg1 == false)
						{
							Flg1 = SetTabIndexNew(DefBtn, InputQueryButton.Set, BtnSet);
							if (Flg1 == false)
							{
								Flg1 = SetTabIndexNew(DefBtn, InputQueryButton.NoNeed, BtnNoNeed);
								if (Flg1 == false)
								{
									Flg1 = SetTabIndexNew(DefBtn, InputQueryButton.Abort, BtnAbort);
									if (Flg1 == false)
									{
										Flg1 = SetTabIndexNew(DefBtn, InputQueryButton.Ignore, BtnIgnore);
										if (Flg1 == false)
										{
											Flg1 = SetTabIndexNew(DefBtn, InputQueryButton.Jikkou, BtnJikkou);
											if (Flg1 == false)
											{
												Flg1 = SetTabIndexNew(DefBtn, InputQueryButton.All, BtnAll);
												if (Flg1 == false)
												{
													Flg1 = SetTabIndexNew(DefBtn, InputQueryButton.YesToAll, BtnYesToAll);
													if (Flg1 == false)
													{
														Flg1 = SetTabIndexNew(DefBtn, InputQueryButton.NoToAll, BtnNoToAll);
														if (Flg1 == false)
														{
															Flg1 = SetTabIndexNew(DefBtn, InputQueryButton.Preview, BtnPreview);
															if (Flg1 == false)
															{
																// Fallback when DefBtn is not shown: the first Btns
																// entry that is a visible Yes, OK or Jikkou wins.
																// Example: with DefBtn Yes and Btns {OK, Cancel},
																// BtnYes is hidden, so entry 0 makes OK the
																// AcceptButton.
																for (int cnt = 0; cnt < btnCount; cnt++)
																{
																	Flg1 = SetTabIndexNew(Btns[cnt], InputQueryButton.Yes, BtnYes);
																	if (Flg1 == false)
																	{
																		Flg1 = SetTabIndexNew(Btns[cnt], InputQueryButton.OK, BtnOk);
																		if (Flg1 == false)
																		{
																			Flg1 = SetTabIndexNew(Btns[cnt], InputQueryButton.Jikkou, BtnJikkou);
																			if (Flg1 == true)
																			{
																				break;
																			}
																		}
																		else
																		{
																			break;
																		}
																	}
																	else
																	{
																		break;
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}

		//------------------------------
		//　フォームのフォームクローズイベント。
		//　フォームがクローズする場面で発生。

		private void UInputQuery_FormClosing(object sender, FormClosingEventArgs e)
		{
			string Gtxt;

			if (WriteLog)
			{
				// Saves the geometry under the key the Load handler reads.
				Gtxt = msgHelper.GetxywhU(this);
				dbConn.WriteCnt(AppGlobals.MyUserID, this.Name, "FormPos", "NONE", "", 0, 0, Gtxt, AppGlobals.AttribType.prv);
			}

			// Runs on every close, whether or not the position was logged.
			msgHelper.CallCloseInputQuery(this);
		}

		private void Form_FormClosed(object sender, FormClosedEventArgs e)
		{
			Showed = false;
		}

		/// <summary>
		/// Despite the name, this loads each InputQueryItem into the part with the same index and
		/// widens the form to the widest part. It runs on every SizeChanged, so SetType is
		/// reapplied on each resize.
		/// </summary>
		private void SetTitle()
		{
			bool IsOneOnly;

			// True only for exactly one item, and passed to every part.
			IsOneOnly = InputQueries != null && InputQueries.Length == 1;

			if (InputQueries != null && InputQueries.Length > 0)
			{
				QueryPart1.SetType(IsOneOnly, InputQueries[0].Title, InputQueries[0].Msg, InputQueries[0].GFE, InputQueries[0].IQType, InputQueries[0].PropertyName);
			}
			if (InputQueries != null && InputQueries.Length > 1)
			{
				QueryPart2.SetType(IsOneOnly, InputQueries[1].Title, InputQueries[1].Msg, InputQueries[1].GFE, InputQueries[1].IQType, InputQueries[1].PropertyName);
			}
			if (InputQueries != null && InputQueries.Length > 2)
			{
				QueryPart3.SetType(IsOneOnly, InputQueries[2].Title, InputQueries[2].Msg, InputQueries[2].GFE, InputQueries[2].IQType, InputQueries[2].PropertyName);
			}
			if (InputQueries != null && InputQueries.Length > 3)
			{
				QueryPart4.SetType(IsOneOnly, InputQueries[3].Title, InputQueries[3].Msg, InputQueries[3].GFE, InputQueries[3].IQType, InputQueries[3].PropertyName);
			}
			if (InputQueries != null && InputQueries.Length > 4)
			{
				QueryPart5.SetType(IsOneOnly, InputQueries[4].Title, InputQueries[4].Msg, InputQueries[4].GFE, InputQueries[4].IQType, InputQueries[4].PropertyName);
			}
			if (InputQueries != null && InputQueries.Length > 5)
			{
				QueryPart6.SetType(IsOneOnly, InputQueries[5].Title, InputQueries[5].Msg, InputQueries[5].GFE, InputQueries[5].IQType, InputQueries[5].PropertyName);
			}
			if (InputQueries != null && InputQueries.Length > 6)
			{
				QueryPart7.SetType(IsOneOnly, InputQueries[6].Title, InputQueries[6].Msg, InputQueries[6].GFE, InputQueries[6].IQType, InputQueries[6].PropertyName);
			}
			// Each part from the second on whose index is past the last item is reset to
			// TIQType.Non with empty texts.
			if (InputQueries != null && InputQueries.Length < 7)
			{
				QueryPart7.SetType(IsOneOnly, "", "", "", TIQType.Non, "");
			}
			if (InputQueries != null && InputQueries.Length < 6)
			{
				QueryPart6.SetType(IsOneOnly, "", "", "", TIQType.Non, "");
			}
			if (InputQueries != null && InputQueries.Length < 5)
			{
				QueryPart5.SetType(IsOneOnly, "", "", "", TIQType.Non, "");
			}
			if (InputQueries != null && InputQueries.Length < 4)
			{
				QueryPart4.SetType(IsOneOnly, "", "", "", TIQType.Non, "");
			}
			if (InputQueries != null && InputQueries.Length < 3)
			{
				QueryPart3.SetType(IsOneOnly, "", "", "", TIQType.Non, "");
			}
			if (InputQueries != null && InputQueries.Length < 2)
			{
				QueryPart2.SetType(IsOneOnly, "", "", "", TIQType.Non, "");
			}

			// A part replaces the running width only when wider, so after all seven checks
			// contentWidth is at least the widest MaxWidth. The 60-pixel gap is kept.
			if (QueryPart1.MaxWidth > contentWidth)
			{
				contentWidth = QueryPart1.MaxWidth;
				formWidth = QueryPart1.MaxWidth + QueryPart1.Left * 2 + PlusYohaku;
			}
			if (QueryPart2.MaxWidth > contentWidth)
			{
				contentWidth = QueryPart2.MaxWidth;
				formWidth = QueryPart2.MaxWidth + QueryPart2.Left * 2 + PlusYohaku;
			}
			if (QueryPart3.MaxWidth > contentWidth)
			{
				contentWidth = QueryPart3.MaxWidth;
				formWidth = QueryPart3.MaxWidth + QueryPart3.Left * 2 + PlusYohaku;
			}
			if (QueryPart4.MaxWidth > contentWidth)
			{
				contentWidth = QueryPart4.MaxWidth;
				formWidth = QueryPart4.MaxWidth + QueryPart4.Left * 2 + PlusYohaku;
			}
			if (QueryPart5.MaxWidth > contentWidth)
			{
				contentWidth = QueryPart5.MaxWidth;
				formWidth = QueryPart5.MaxWidth + QueryPart5.Left * 2 + PlusYohaku;
			}
			if (QueryPart6.MaxWidth > contentWidth)
			{
				contentWidth = QueryPart6.MaxWidth;
				formWidth = QueryPart6.MaxWidth + QueryPart6.Left * 2 + PlusYohaku;
			}
			if (QueryPart7.MaxWidth > contentWidth)
			{
				contentWidth = QueryPart7.MaxWidth;
				formWidth = QueryPart7.MaxWidth + QueryPart7.Left * 2 + PlusYohaku;
			}
		}

		/// <summary>
		/// Lays out the button row, the tab order and the part stack. When Btns is null it returns
		/// at once and nothing here changes.
		/// </summary>
		private void SetBtn()
		{
			int CtlWidth;
			int CtlLeft;

			int CtlTop;
			int SetYohaku;
			int ctm;
			int cnt;

			if (Btns == null)
			{
				return;
			}

			btnCount = Btns.Length;
			// ctm starts at a 25-pixel margin and gains width plus gap for each requested button.
			// A duplicate entry is counted twice, but its single control ends up at the last
			// position given.
			ctm = 25;
			SetYohaku = 7;

			PnlBtn.Width = this.Width;
			// Every button is hidden first, so only kinds listed in Btns become visible below.
			BtnOk.Visible = false;
			BtnCancel.Visible = false;
			BtnYes.Visible = false;
			BtnNo.Visible = false;
			BtnSet.Visible = false;
			BtnNoNeed.Visible = false;
			BtnIgnore.Visible = false;
			BtnAbort.Visible = false;
			BtnJikkou.Visible = false;
			BtnAll.Visible = false;
			BtnYesToAll.Visible = false;
			BtnNoToAll.Visible = false;
			BtnPreview.Visible = false;

			for (cnt = 0; cnt < btnCount; cnt++)
			{
				if (Btns[cnt] == InputQueryButton.OK)
				{
					ctm = ctm + BtnOk.Width + BetweenBtnWidth;
				}
				else if (Btns[cnt] == InputQueryButton.Cancel)
				{
					ctm = ctm + BtnCancel.Width + BetweenBtnWidth;
				}
				else if (Btns[cnt] == InputQueryButton.Yes)
				{
					ctm = ctm + BtnYes.Width + BetweenBtnWidth;
				}
				else if (Btns[cnt] == InputQueryButton.No)
				{
					ctm = ctm + BtnNo.Width + BetweenBtnWidth;
				}
				else if (Btns[cnt] == InputQueryButton.Set)
				{
					ctm = ctm + BtnSet.Width + BetweenBtnWidth;
				}
				else if (Btns[cnt] == InputQueryButton.NoNeed)
				{
					ctm = ctm + BtnNoNeed.Width + BetweenBtnWidth;
				}
				else if (Btns[cnt] == InputQueryButton.Abort)
				{
					ctm = ctm + BtnAbort.Width + BetweenBtnWidth;
				}
				else if (Btns[cnt] == InputQueryButton.Ignore)
				{
					ctm = ctm + BtnIgnore.Width + BetweenBtnWidth;
				}
				else if (Btns[cnt] == InputQueryButton.Jikkou)
				{
					ctm = ctm + BtnJikkou.Width + BetweenBtnWidth;
				}
				else if (Btns[cnt] == InputQueryButton.All)
				{
					ctm = ctm + BtnAll.Width + BetweenBtnWidth;
				}
				else if (Btns[cnt] == InputQueryButton.YesToAll)
				{
					ctm = ctm + BtnYesToAll.Width + BetweenBtnWidth;
				}
				else if (Btns[cnt] == InputQueryButton.NoToAll)
				{
					ctm = ctm + BtnNoToAll.Width + BetweenBtnWidth;
				}
				else if (Btns[cnt] == InputQueryButton.Preview)
				{
					ctm = ctm + BtnPreview.Width + BetweenBtnWidth;
				}
			}

			// Moves the gap one pixel toward OrgBetweenBtnWidth when the form is not narrower and
			// the row fits. It moves one pixel toward 0 when the form shrank and the row
			// overflows. Example: three 65-pixel buttons at gap 15 give ctm 265, so a shrink to
			// 260 sets the gap to 14.
			if (OldWidth <= this.Width)
			{
				if (BetweenBtnWidth < OrgBetweenBtnWidth)
				{
					if (ctm < this.Width)
					{
						BetweenBtnWidth = BetweenBtnWidth + 1;
					}
				}
			}
			else
			{
				if (OldWidth > this.Width)
				{
					if (BetweenBtnWidth > 0)
					{
						if (ctm > this.Width)
						{
							BetweenBtnWidth = BetweenBtnWidth - 1;
						}
					}
				}
			}

			// Starts near the right edge (Width - 20 with defaults) and subtracts each button's
			// width and gap, leaving the first button's left edge. Example: Width 300 and three
			// 65-pixel buttons at gap 15 give 280 - 240 = 40, so the buttons sit at 40, 120 and
			// 200.
			CtlWidth = this.Width - (LeftOfAllComp + PlusYohaku - OrgBetweenBtnWidth);
			for (cnt = btnCount - 1; cnt >= 0; cnt--)
			{
				if (Btns[cnt] == InputQueryButton.OK)
				{
					CtlWidth = CtlWidth - BtnOk.Width - BetweenBtnWidth;
				}
				else if (Btns[cnt] == InputQueryButton.Cancel)
				{
					CtlWidth = CtlWidth - BtnCancel.Width - BetweenBtnWidth;
				}
				else if (Btns[cnt] == InputQueryButton.Yes)
				{
					CtlWidth = CtlWidth - BtnYes.Width - BetweenBtnWidth;
				}
				else if (Btns[cnt] == InputQueryButton.No)
				{
					CtlWidth = CtlWidth - BtnNo.Width - BetweenBtnWidth;
				}
				else if (Btns[cnt] == InputQueryButton.Set)
				{
					CtlWidth = CtlWidth - BtnSet.Width - BetweenBtnWidth;
				}
				else if (Btns[cnt] == InputQueryButton.NoNeed)
				{
					CtlWidth = CtlWidth - BtnNoNeed.Width - BetweenBtnWidth;
				}
				else if (Btns[cnt] == InputQueryButton.Abort)
				{
					CtlWidth = CtlWidth - BtnAbort.Width - BetweenBtnWidth;
				}
				else if (Btns[cnt] == InputQueryButton.Ignore)
				{
					CtlWidth = CtlWidth - BtnIgnore.Width - BetweenBtnWidth;
				}
				else if (Btns[cnt] == InputQueryButton.Jikkou)
				{
					CtlWidth = CtlWidth - BtnJikkou.Width - BetweenBtnWidth;
				}
				else if (Btns[cnt] == InputQueryButton.All)
				{
					CtlWidth = CtlWidth - BtnAll.Width - BetweenBtnWidth;
				}
				else if (Btns[cnt] == InputQueryButton.YesToAll)
				{
					CtlWidth = CtlWidth - BtnYesToAll.Width - BetweenBtnWidth;
				}
				else if (Btns[cnt] == InputQueryButton.NoToAll)
				{
					CtlWidth = CtlWidth - BtnNoToAll.Width - BetweenBtnWidth;
				}
				else if (Btns[cnt] == InputQueryButton.Preview)
				{
					CtlWidth = CtlWidth - BtnPreview.Width - BetweenBtnWidth;
				}
			}

			// Recounted during placement, so the check below widens formWidth, keeping the gap,
			// when the row needs more room.
			ctm = 25;

			for (cnt = 0; cnt < btnCount; cnt++)
			{
				if (Btns[cnt] == InputQueryButton.OK)
				{
					BtnOk.Top = SetYohaku;
					BtnOk.Visible = true;
					BtnOk.Left = CtlWidth;
					CtlWidth = CtlWidth + BtnOk.Width + BetweenBtnWidth;
					ctm = ctm + BtnOk.Width + BetweenBtnWidth;
				}
				else if (Btns[cnt] == InputQueryButton.Cancel)
				{
					BtnCancel.Top = SetYohaku;
					BtnCancel.Visible = true;
					BtnCancel.Left = CtlWidth;
					CtlWidth = CtlWidth + BtnCancel.Width + BetweenBtnWidth;
					ctm = ctm + BtnCancel.Width + BetweenBtnWidth;
				}
				else if (Btns[cnt] == InputQueryButton.Yes)
				{
					BtnYes.Top = SetYohaku;
					BtnYes.Visible = true;
					BtnYes.Left = CtlWidth;
					CtlWidth = CtlWidth + BtnYes.Width + BetweenBtnWidth;
					ctm = ctm + BtnYes.Width + BetweenBtnWidth;
				}
				else if (Btns[cnt] == InputQueryButton.No)
				{
					BtnNo.Top = SetYohaku;
					BtnNo.Visible = true;
					BtnNo.Left = CtlWidth;
					CtlWidth = CtlWidth + BtnNo.Width + BetweenBtnWidth;
					ctm = ctm + BtnNo.Width + BetweenBtnWidth;
				}
				else if (Btns[cnt] == InputQueryButton.Set)
				{
					BtnSet.Top = SetYohaku;
					BtnSet.Visible = true;
					BtnSet.Left = CtlWidth;
					CtlWidth = CtlWidth + BtnSet.Width + BetweenBtnWidth;
					ctm = ctm + BtnSet.Width + BetweenBtnWidth;
				}
				else if (Btns[cnt] == InputQueryButton.NoNeed)
				{
					BtnNoNeed.Top = SetYohaku;
					BtnNoNeed.Visible = true;
					BtnNoNeed.Left = CtlWidth;
					CtlWidth = CtlWidth + BtnNoNeed.Width + BetweenBtnWidth;
					ctm = ctm + BtnNoNeed.Width + BetweenBtnWidth;
				}
				else if (Btns[cnt] == InputQueryButton.Abort)
				{
					BtnAbort.Top = SetYohaku;
					BtnAbort.Visible = true;
					BtnAbort.Left = CtlWidth;
					CtlWidth = CtlWidth + BtnAbort.Width + BetweenBtnWidth;
					ctm = ctm + BtnAbort.Width + BetweenBtnWidth;
				}
				else if (Btns[cnt] == InputQueryButton.Ignore)
				{
					BtnIgnore.Top = SetYohaku;
					BtnIgnore.Visible = true;
					BtnIgnore.Left = CtlWidth;
					CtlWidth = CtlWidth + BtnIgnore.Width + BetweenBtnWidth;
					ctm = ctm + BtnIgnore.Width + BetweenBtnWidth;
				}
				else if (Btns[cnt] == InputQueryButton.Jikkou)
				{
					BtnJikkou.Top = SetYohaku;
					BtnJikkou.Visible = true;
					BtnJikkou.Left = CtlWidth;
					CtlWidth = CtlWidth + BtnJikkou.Width + BetweenBtnWidth;
					ctm = ctm + BtnJikkou.Width + BetweenBtnWidth;
				}
				else if (Btns[cnt] == InputQueryButton.All)
				{
					BtnAll.Top = SetYohaku;
					BtnAll.Visible = true;
					BtnAll.Left = CtlWidth;
					CtlWidth = CtlWidth + BtnAll.Width + BetweenBtnWidth;
					ctm = ctm + BtnAll.Width + BetweenBtnWidth;
				}
				else if (Btns[cnt] == InputQueryButton.YesToAll)
				{
					BtnYesToAll.Top = SetYohaku;
					BtnYesToAll.Visible = true;
					BtnYesToAll.Left = CtlWidth;
					CtlWidth = CtlWidth + BtnYesToAll.Width + BetweenBtnWidth;
					ctm = ctm + BtnYesToAll.Width + BetweenBtnWidth;
				}
				else if (Btns[cnt] == InputQueryButton.NoToAll)
				{
					BtnNoToAll.Top = SetYohaku;
					BtnNoToAll.Visible = true;
					BtnNoToAll.Left = CtlWidth;
					CtlWidth = CtlWidth + BtnNoToAll.Width + BetweenBtnWidth;
					ctm = ctm + BtnNoToAll.Width + BetweenBtnWidth;
				}
				else if (Btns[cnt] == InputQueryButton.Preview)
				{
					BtnPreview.Top = SetYohaku;
					BtnPreview.Visible = true;
					BtnPreview.Left = CtlWidth;
					CtlWidth = CtlWidth + BtnPreview.Width + BetweenBtnWidth;
					ctm = ctm + BtnPreview.Width + BetweenBtnWidth;
				}
			}

			if (formWidth < ctm)
			{
				contentWidth = ctm - formWidth + contentWidth;
				formWidth = ctm;
			}

			// InitializeComponent gives each part TabStop false. A visible UserControl becomes a
			// tab stop only when objExist finds an input in it.
			foreach (Control cnt2 in this.Controls)
			{
				if (cnt2 is UserControl)
				{
					if (cnt2.Visible == true)
					{
						if (objExist(cnt2) == true)
						{
							cnt2.TabStop = true;
						}
					}
				}
			}

			//--- タブインデックスを設定 ---
			for (cnt = 0; cnt < btnCount; cnt++)
			{
				if (Btns[cnt] == InputQueryButton.OK)
				{
					BtnOk.TabIndex = cnt;
				}
				else if (Btns[cnt] == InputQueryButton.Yes)
				{
					BtnYes.TabIndex = cnt;
				}
				else if (Btns[cnt] == InputQueryButton.Cancel)
				{
					BtnCancel.TabIndex = cnt;
				}
				else if (Btns[cnt] == InputQueryButton.No)
				{
					BtnNo.TabIndex = cnt;
				}
				else if (Btns[cnt] == InputQueryButton.Set)
				{
					BtnSet.TabIndex = cnt;
				}
				else if (Btns[cnt] == InputQueryButton.NoNeed)
				{
					BtnNoNeed.TabIndex = cnt;
				}
				else if (Btns[cnt] == InputQueryButton.Abort)
				{
					BtnAbort.TabIndex = cnt;
				}
				else if (Btns[cnt] == InputQueryButton.Ignore)
				{
					BtnIgnore.TabIndex = cnt;
				}
				else if (Btns[cnt] == InputQueryButton.Jikkou)
				{
					BtnJikkou.TabIndex = cnt;
				}
				else if (Btns[cnt] == InputQueryButton.All)
				{
					BtnAll.TabIndex = cnt;
				}
				else if (Btns[cnt] == InputQueryButton.YesToAll)
				{
					BtnYesToAll.TabIndex = cnt;
				}
				else if (Btns[cnt] == InputQueryButton.NoToAll)
				{
					BtnNoToAll.TabIndex = cnt;
				}
				else if (Btns[cnt] == InputQueryButton.Preview)
				{
					BtnPreview.TabIndex = cnt;
				}
			}

			//***** UControl内を配置
			maxBottom = 0;
			CtlLeft = LblHeader.Left;
			SetYohaku = 5;
			if (LblHeader.Visible == true)
			{
				CtlTop = LblHeader.Bottom;
			}
			else
			{
				CtlTop = LblHeader.Top;
			}

			LblHeader.Width = contentWidth;

			foreach (Control cnt2 in this.Controls)
			{
				//UserControlを探す
				if (cnt2 is UserControl)
				{
					if (cnt2.Visible == true && cnt2 != PnlBtn)
					{
						UserControl cnt3 = ((UserControl)cnt2);

						cnt3.Left = CtlLeft;
						cnt3.Top = CtlTop;
						CtlTop = CtlTop + cnt3.Height + SetYohaku;
						cnt3.Width = this.Width - (LeftOfAllComp * 2 + PlusYohaku);

						if (maxBottom < cnt3.Bottom)
						{
							maxBottom = cnt3.Bottom;
						}
					}
				}
			}

			// Only on the first sizing. Example: maxBottom 300 puts PnlBtn at y 305; its 36-pixel
			// height ends at 341, and the form height becomes 391.
			if (firstSizing == true)
			{
				maxBottom = maxBottom + 5;
				PnlBtn.Location = new Point(0, maxBottom);
				if (Application.RenderWithVisualStyles == true)
				{
					maxBottom = maxBottom + 3;
				}
				Height = PnlBtn.Bottom + 20 + 20 + 10;
			}
		}

		/// <summary>
		/// SetTitle must precede SetBtn, because SetBtn compares against formWidth and sizes the
		/// header from contentWidth, both of which SetTitle may just have raised.
		/// </summary>
		private void UInputQuery_SizeChanged(object sender, EventArgs e)
		{
			SetTitle();

			SetBtn();

			if (firstSizing == true)
			{
				// Assigning Width can raise SizeChanged again before firstSizing is cleared, so
				// that nested run also takes the first-sizing path.
				Width = formWidth;
			}

			firstSizing = false;
			OldWidth = this.Width;
		}

		/// <summary>
		/// Accepts the clicked Button or an InputQueryButton value. BtnCancel, an unknown Button or
		/// any other object yields Cancel, since BtnCancel has no branch of its own.
		/// </summary>
		public void SetResult(object Btn)
		{
			// Reads _ItemIndex from the RadioListControl that must be the first child of a part's
			// PnlRBtn panel.
			Func<Panel, int> GetSelectedIndex = pnl => ((RadioListControl)pnl.Controls[0])._ItemIndex;

			if (Btn is System.Windows.Forms.Button)
			{
				if (Btn == BtnOk)
				{
					ResultBtn = InputQueryButton.OK;
				}
				else if (Btn == BtnYes)
				{
					ResultBtn = InputQueryButton.Yes;
				}
				else if (Btn == BtnNo)
				{
					ResultBtn = InputQueryButton.No;
				}
				else if (Btn == BtnSet)
				{
					ResultBtn = InputQueryButton.Set;
				}
				else if (Btn == BtnNoNeed)
				{
					ResultBtn = InputQueryButton.NoNeed;
				}
				else if (Btn == BtnAbort)
				{
					ResultBtn = InputQueryButton.Abort;
				}
				else if (Btn == BtnIgnore)
				{
					ResultBtn = InputQueryButton.Ignore;
				}
				else if (Btn == BtnJikkou)
				{
					ResultBtn = InputQueryButton.Jikkou;
				}
				else if (Btn == BtnAll)
				{
					ResultBtn = InputQueryButton.All;
				}
				else if (Btn == BtnYesToAll)
				{
					ResultBtn = InputQueryButton.YesToAll;
				}
				else if (Btn == BtnNoToAll)
				{
					ResultBtn = InputQueryButton.NoToAll;
				}
				else if (Btn == BtnPreview)
				{
					ResultBtn = InputQueryButton.Preview;
				}
				else
				{
					ResultBtn = InputQueryButton.Cancel;
				}
			}
			else if (Btn is InputQueryButton)
			{
				ResultBtn = ((InputQueryButton)Btn);
			}
			else
			{
				ResultBtn = InputQueryButton.Cancel;
			}

			// Without items only ResultBtn is set. Otherwise the text, check state and radio index
			// of each part are copied into the slot with the same index.
			if (ResultAry == null)
			{
				return;
			}

			//--- ResultAryに入れる
			if (ResultAry.Length > 0)
			{
				ResultAry[0].ResultStr = QueryPart1.Edit0.tBx0.Text;
				ResultAry[0].Checked = QueryPart1.Check0.Checked;
				ResultAry[0].SelectedIndex = GetSelectedIndex(QueryPart1.PnlRBtn);
			}
			if (ResultAry.Length > 1)
			{
				ResultAry[1].ResultStr = QueryPart2.Edit0.tBx0.Text;
				ResultAry[1].Checked = QueryPart2.Check0.Checked;
				ResultAry[1].SelectedIndex = GetSelectedIndex(QueryPart2.PnlRBtn);
			}
			if (ResultAry.Length > 2)
			{
				ResultAry[2].ResultStr = QueryPart3.Edit0.tBx0.Text;
				ResultAry[2].Checked = QueryPart3.Check0.Checked;
				ResultAry[2].SelectedIndex = GetSelectedIndex(QueryPart3.PnlRBtn);
			}
			if (ResultAry.Length > 3)
			{
				ResultAry[3].ResultStr = QueryPart4.Edit0.tBx0.Text;
				ResultAry[3].Checked = QueryPart4.Check0.Checked;
				ResultAry[3].SelectedIndex = GetSelectedIndex(QueryPart4.PnlRBtn);
			}
			if (ResultAry.Length > 4)
			{
				ResultAry[4].ResultStr = QueryPart5.Edit0.tBx0.Text;
				ResultAry[4].Checked = QueryPart5.Check0.Checked;
				ResultAry[4].SelectedIndex = GetSelectedIndex(QueryPart5.PnlRBtn);
			}
			if (ResultAry.Length > 5)
			{
				ResultAry[5].ResultStr = QueryPart6.Edit0.tBx0.Text;
				ResultAry[5].Checked = QueryPart6.Check0.Checked;
				ResultAry[5].SelectedIndex = GetSelectedIndex(QueryPart6.PnlRBtn);
			}
			if (ResultAry.Length > 6)
			{
				ResultAry[6].ResultStr = QueryPart7.Edit0.tBx0.Text;
				ResultAry[6].Checked = QueryPart7.Check0.Checked;
				ResultAry[6].SelectedIndex = GetSelectedIndex(QueryPart7.PnlRBtn);
			}
		}

		private void Button_Click(object sender, EventArgs e)
		{
			//--- ResultAryに入れる
			SetResult(sender);

			if (WriteLog)
			{
				// A title different from MySystemName is logged with the button caption. Otherwise
				// the Msg of the first item that TextExtensions.isNull does not flag is logged, at
				// most one line.
				if (this.Text != AppGlobals.MySystemName)
				{
					AppGlobals.Log.Write(1, this.Text, MessageTranslator.TransMsg(31649) + "=" + ((System.Windows.Forms.Button)sender).Text, "", true);
				}
				else
				{
					int PrcText = 0;
					while (InputQueries != null && PrcText < InputQueries.Length)
					{
						if (TextExtensions.isNull(InputQueries[PrcText].Msg) == false)
						{
							AppGlobals.Log.Write(1, MessageTranslator.TransMsg(31650), InputQueries[PrcText].Msg, MessageTranslator.TransMsg(31649) + "=" + ((System.Windows.Forms.Button)sender).Text, true);
							break;
						}
						PrcText = PrcText + 1;
					}

				}
			}

			Close();
		}

		/// <summary>
		/// Depth-first search returning true at the first visible editable TextBox, visible
		/// CheckBox or visible RadioButton at any depth. A control with no children returns false.
		/// </summary>
		public bool objExist(Control cnt)
		{
			bool Flg = false;
			foreach (Control cnt2 in cnt.Controls)
			{
				if (cnt2 is TextBox)
				{
					TextBox tbx = ((TextBox)cnt2);
					if (cnt2.Visible == true && tbx.ReadOnly == false)
					{
						Flg = true;
						break;
					}
				}
				else if (cnt2 is CheckBox)
				{
					if (cnt2.Visible == true)
					{
						Flg = true;
						break;
					}
				}
				else if (cnt2 is RadioButton)
				{
					if (cnt2.Visible == true)
					{
						Flg = true;
						break;
					}
				}

				// Also descends into matched-type controls that failed their visibility test, so
				// inputs nested inside them are still found.
				if (cnt2.HasChildren == true)
				{
					if (objExist(cnt2) == true)
					{
						Flg = true;
						break;
					}
				}
			}
			return Flg;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナで生成されたコード

		public System.Windows.Forms.Label LblHeader;
		private System.Windows.Forms.Button BtnOk;
		private System.Windows.Forms.Button BtnCancel;
		private System.Windows.Forms.Button BtnYes;
		private System.Windows.Forms.Button BtnNo;
		/// <summary>
		/// Holds all thirteen buttons. Their Top, Left, Visible and TabIndex are reassigned on
		/// every SetBtn run.
		/// </summary>
		public System.Windows.Forms.Panel PnlBtn;
		/// <summary>
		/// Seven fixed slots, so items past the seventh are neither shown nor copied into
		/// ResultAry.
		/// </summary>
		public InputQueryPart QueryPart1;
		public InputQueryPart QueryPart2;
		public InputQueryPart QueryPart3;
		public InputQueryPart QueryPart4;
		public InputQueryPart QueryPart5;
		public InputQueryPart QueryPart6;
		public InputQueryPart QueryPart7;
		private System.Windows.Forms.Button BtnSet;
		private System.Windows.Forms.Button BtnNoNeed;
		private System.Windows.Forms.Button BtnAbort;
		private System.Windows.Forms.Button BtnIgnore;
		private System.Windows.Forms.Button BtnJikkou;
		private System.Windows.Forms.Button BtnAll;
		private System.Windows.Forms.Button BtnYesToAll;
		private System.Windows.Forms.Button BtnNoToAll;
		private System.Windows.Forms.PictureBox pctBxIcon;
		private Button BtnPreview;

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		//------------------------------
		//　フォームのコントロールを初期化する
		private void InitializeComponent()
		{
			LblHeader = new System.Windows.Forms.Label();
			this.BtnOk = new System.Windows.Forms.Button();
			BtnCancel = new System.Windows.Forms.Button();
			BtnYes = new System.Windows.Forms.Button();
			BtnNo = new System.Windows.Forms.Button();
			PnlBtn = new System.Windows.Forms.Panel();
			BtnSet = new System.Windows.Forms.Button();
			BtnNoNeed = new System.Windows.Forms.Button();
			BtnAbort = new System.Windows.Forms.Button();
			BtnIgnore = new System.Windows.Forms.Button();
			BtnJikkou = new System.Windows.Forms.Button();
			BtnAll = new System.Windows.Forms.Button();
			BtnYesToAll = new System.Windows.Forms.Button();
			BtnNoToAll = new System.Windows.Forms.Button();
			this.pctBxIcon = new System.Windows.Forms.PictureBox();
			QueryPart1 = new InputQueryPart();
			QueryPart2 = new InputQueryPart();
			QueryPart3 = new InputQueryPart();
			QueryPart4 = new InputQueryPart();
			QueryPart5 = new InputQueryPart();
			QueryPart6 = new InputQueryPart();
			QueryPart7 = new InputQueryPart();
			BtnPreview = new Button();
			PnlBtn.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pctBxIcon)).BeginInit();
			this.SuspendLayout();
			//
			//LblHeader
			//
			LblHeader.BackColor = System.Drawing.SystemColors.Control;
			LblHeader.Location = new System.Drawing.Point(13, 12);
			LblHeader.Name = "LblHeader";
			LblHeader.Size = new System.Drawing.Size(266, 12);
			LblHeader.TabIndex = 0;
			//
			//BtnOk
			//
			this.BtnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.BtnOk.Location = new System.Drawing.Point(11, 4);
			this.BtnOk.Name = "BtnOk";
			this.BtnOk.Size = new System.Drawing.Size(65, 20);
			this.BtnOk.TabIndex = 0;
			this.BtnOk.Text = "OK";
			this.BtnOk.UseVisualStyleBackColor = true;
			this.BtnOk.Click += new System.EventHandler(Button_Click);
			//
			//BtnCancel
			//
			BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			BtnCancel.Location = new System.Drawing.Point(119, 4);
			BtnCancel.Name = "BtnCancel";
			BtnCancel.Size = new System.Drawing.Size(65, 20);
			BtnCancel.TabIndex = 2;
			BtnCancel.Text = MessageTranslator.TransMsg(3770);
			BtnCancel.UseVisualStyleBackColor = true;
			BtnCancel.Click += new System.EventHandler(Button_Click);
			//
			//BtnYes
			//
			BtnYes.DialogResult = System.Windows.Forms.DialogResult.Yes;
			BtnYes.Location = new System.Drawing.Point(61, 4);
			BtnYes.Name = "BtnYes";
			BtnYes.Size = new System.Drawing.Size(65, 20);
			BtnYes.TabIndex = 1;
			BtnYes.Text = MessageTranslator.TransMsg(31651);
			BtnYes.UseVisualStyleBackColor = true;
			BtnYes.Click += new System.EventHandler(Button_Click);
			//
			//BtnNo
			//
			BtnNo.DialogResult = System.Windows.Forms.DialogResult.No;
			BtnNo.Location = new System.Drawing.Point(168, 4);
			BtnNo.Name = "BtnNo";
			BtnNo.Size = new System.Drawing.Size(65, 20);
			BtnNo.TabIndex = 3;
			BtnNo.Text = MessageTranslator.TransMsg(31652);
			BtnNo.UseVisualStyleBackColor = true;
			BtnNo.Click += new System.EventHandler(Button_Click);
			//
			//PnlBtn
			//
			PnlBtn.Controls.Add(this.BtnOk);
			PnlBtn.Controls.Add(BtnYes);
			PnlBtn.Controls.Add(BtnCancel);
			PnlBtn.Controls.Add(BtnNo);
			PnlBtn.Controls.Add(BtnSet);
			PnlBtn.Controls.Add(BtnNoNeed);
			PnlBtn.Controls.Add(BtnAbort);
			PnlBtn.Controls.Add(BtnIgnore);
			PnlBtn.Controls.Add(BtnJikkou);
			PnlBtn.Controls.Add(BtnAll);
			PnlBtn.Controls.Add(BtnYesToAll);
			PnlBtn.Controls.Add(BtnNoToAll);
			PnlBtn.Controls.Add(BtnPreview);
			PnlBtn.Location = new System.Drawing.Point(2, 28);
			PnlBtn.Name = "PnlBtn";
			PnlBtn.Size = new System.Drawing.Size(656, 36);
			PnlBtn.TabIndex = 8;
			//
			//BtnSet
			//
			BtnSet.DialogResult = System.Windows.Forms.DialogResult.No;
			BtnSet.Location = new System.Drawing.Point(214, 4);
			BtnSet.Name = "BtnSet";
			BtnSet.Size = new System.Drawing.Size(65, 20);
			BtnSet.TabIndex = 8;
			BtnSet.Text = MessageTranslator.TransMsg(3402);
			BtnSet.UseVisualStyleBackColor = true;
			BtnSet.Click += new System.EventHandler(Button_Click);
			//
			//BtnNoNeed
			//
			BtnNoNeed.DialogResult = System.Windows.Forms.DialogResult.No;
			BtnNoNeed.Location = new System.Drawing.Point(255, 4);
			BtnNoNeed.Name = "BtnNoNeed";
			BtnNoNeed.Size = new System.Drawing.Size(65, 20);
			BtnNoNeed.TabIndex = 4;
			BtnNoNeed.Text = MessageTranslator.TransMsg(18949);
			BtnNoNeed.UseVisualStyleBackColor = true;
			BtnNoNeed.Click += new System.EventHandler(Button_Click);
			//
			//BtnAbort
			//
			BtnAbort.BackColor = System.Drawing.SystemColors.Control;
			BtnAbort.DialogResult = System.Windows.Forms.DialogResult.No;
			BtnAbort.Location = new System.Drawing.Point(300, 4);
			BtnAbort.Name = "BtnAbort";
			BtnAbort.Size = new System.Drawing.Size(65, 20);
			BtnAbort.TabIndex = 6;
			BtnAbort.Text = MessageTranslator.TransMsg(5953);
			BtnAbort.UseVisualStyleBackColor = false;
			BtnAbort.Click += new System.EventHandler(Button_Click);
			//
			//BtnIgnore
			//
			BtnIgnore.DialogResult = System.Windows.Forms.DialogResult.No;
			BtnIgnore.Location = new System.Drawing.Point(341, 4);
			BtnIgnore.Name = "BtnIgnore";
			BtnIgnore.Size = new System.Drawing.Size(65, 20);
			BtnIgnore.TabIndex = 5;
			BtnIgnore.Text = MessageTranslator.TransMsg(31653);
			BtnIgnore.UseVisualStyleBackColor = true;
			BtnIgnore.Click += new System.EventHandler(Button_Click);
			//
			//BtnJikkou
			//
			BtnJikkou.DialogResult = System.Windows.Forms.DialogResult.No;
			BtnJikkou.Location = new System.Drawing.Point(386, 4);
			BtnJikkou.Name = "BtnJikkou";
			BtnJikkou.Size = new System.Drawing.Size(65, 20);
			BtnJikkou.TabIndex = 7;
			BtnJikkou.Text = MessageTranslator.TransMsg(3988);
			BtnJikkou.UseVisualStyleBackColor = false;
			BtnJikkou.Click += new System.EventHandler(Button_Click);
			//
			//BtnAll
			//
			BtnAll.DialogResult = System.Windows.Forms.DialogResult.No;
			BtnAll.Location = new System.Drawing.Point(434, 4);
			BtnAll.Name = "BtnAll";
			BtnAll.Size = new System.Drawing.Size(65, 20);
			BtnAll.TabIndex = 9;
			BtnAll.Text = MessageTranslator.TransMsg(33115);
			BtnAll.UseVisualStyleBackColor = false;
			BtnAll.Click += new System.EventHandler(Button_Click);
			//
			//BtnYesToAll
			//
			BtnYesToAll.DialogResult = System.Windows.Forms.DialogResult.No;
			BtnYesToAll.Location = new System.Drawing.Point(490, 4);
			BtnYesToAll.Name = "BtnYesToAll";
			BtnYesToAll.Size = new System.Drawing.Size(65, 20);
			BtnYesToAll.TabIndex = 10;
			BtnYesToAll.Text = MessageTranslator.TransMsg(33116);
			BtnYesToAll.UseVisualStyleBackColor = false;
			BtnYesToAll.Click += new System.EventHandler(Button_Click);
			//
			//BtnNoToAll
			//
			BtnNoToAll.DialogResult = System.Windows.Forms.DialogResult.No;
			BtnNoToAll.Location = new System.Drawing.Point(544, 4);
			BtnNoToAll.Name = "BtnNoToAll";
			BtnNoToAll.Size = new System.Drawing.Size(65, 20);
			BtnNoToAll.TabIndex = 11;
			BtnNoToAll.Text = MessageTranslator.TransMsg(33117);
			BtnNoToAll.UseVisualStyleBackColor = false;
			BtnNoToAll.Click += new System.EventHandler(Button_Click);
			//
			//pctBxIcon
			//
			this.pctBxIcon.Location = new System.Drawing.Point(2, 2);
			this.pctBxIcon.Name = "pctBxIcon";
			this.pctBxIcon.Size = new System.Drawing.Size(20, 20);
			this.pctBxIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pctBxIcon.TabIndex = 9;
			this.pctBxIcon.TabStop = false;
			//
			//QueryPart1
			//
			QueryPart1.BackColor = System.Drawing.SystemColors.Control;
			QueryPart1.Location = new System.Drawing.Point(13, 45);
			QueryPart1.Name = "IQPrts1";
			QueryPart1.Size = new System.Drawing.Size(307, 53);
			QueryPart1.TabIndex = 1;
			QueryPart1.TabStop = false;
			//
			//QueryPart2
			//
			QueryPart2.BackColor = System.Drawing.SystemColors.Control;
			QueryPart2.Location = new System.Drawing.Point(13, 109);
			QueryPart2.Name = "IQPrts2";
			QueryPart2.Size = new System.Drawing.Size(307, 52);
			QueryPart2.TabIndex = 2;
			QueryPart2.TabStop = false;
			//
			//QueryPart3
			//
			QueryPart3.BackColor = System.Drawing.SystemColors.Control;
			QueryPart3.Location = new System.Drawing.Point(13, 171);
			QueryPart3.Name = "IQPrts3";
			QueryPart3.Size = new System.Drawing.Size(307, 52);
			QueryPart3.TabIndex = 3;
			QueryPart3.TabStop = false;
			//
			//QueryPart4
			//
			QueryPart4.BackColor = System.Drawing.SystemColors.Control;
			QueryPart4.Location = new System.Drawing.Point(13, 229);
			QueryPart4.Name = "IQPrts4";
			QueryPart4.Size = new System.Drawing.Size(307, 52);
			QueryPart4.TabIndex = 4;
			QueryPart4.TabStop = false;
			//
			//QueryPart5
			//
			QueryPart5.BackColor = System.Drawing.SystemColors.Control;
			QueryPart5.Location = new System.Drawing.Point(13, 288);
			QueryPart5.Name = "IQPrts5";
			QueryPart5.Size = new System.Drawing.Size(307, 52);
			QueryPart5.TabIndex = 5;
			QueryPart5.TabStop = false;
			//
			//QueryPart6
			//
			QueryPart6.BackColor = System.Drawing.SystemColors.Control;
			QueryPart6.Location = new System.Drawing.Point(13, 350);
			QueryPart6.Name = "IQPrts6";
			QueryPart6.Size = new System.Drawing.Size(307, 52);
			QueryPart6.TabIndex = 6;
			QueryPart6.TabStop = false;
			//
			//QueryPart7
			//
			QueryPart7.BackColor = System.Drawing.SystemColors.Control;
			QueryPart7.Location = new System.Drawing.Point(13, 412);
			QueryPart7.Name = "IQPrts7";
			QueryPart7.Size = new System.Drawing.Size(307, 52);
			QueryPart7.TabIndex = 7;
			QueryPart7.TabStop = false;
			//
			//BtnPreview
			//
			BtnPreview.DialogResult = System.Windows.Forms.DialogResult.No;
			BtnPreview.Location = new System.Drawing.Point(585, 5);
			BtnPreview.Name = "BtnPreview";
			BtnPreview.Size = new System.Drawing.Size(65, 20);
			BtnPreview.TabIndex = 12;
			BtnPreview.Text = MessageTranslator.TransMsg(37025);
			BtnPreview.UseVisualStyleBackColor = false;
			BtnPreview.Click += new System.EventHandler(Button_Click);
			//
			//UInputQuery
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 12.0f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(668, 459);
			this.Controls.Add(this.pctBxIcon);
			this.Controls.Add(QueryPart1);
			this.Controls.Add(QueryPart2);
			this.Controls.Add(QueryPart3);
			this.Controls.Add(QueryPart4);
			this.Controls.Add(QueryPart5);
			this.Controls.Add(QueryPart6);
			this.Controls.Add(QueryPart7);
			this.Controls.Add(PnlBtn);
			this.Controls.Add(LblHeader);
			this.Name = "UInputQuery";
			this.Text = "UInputQuery";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(UInputQuery_FormClosing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(Form_FormClosed);
			this.Load += new System.EventHandler(UInputQuery_Load);
			this.Shown += new System.EventHandler(UInputQuery_Shown);
			PnlBtn.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pctBxIcon)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion


		/// <summary>
		/// Left margin for the header and parts. Doubled and added to PlusYohaku, it makes the
		/// 60-pixel difference between formWidth and contentWidth. Field initializers run before
		/// the constructor body, so these values are ready there.
		/// </summary>
		public int LeftOfAllComp = 25;
		public int PlusYohaku = 10;

		//----------------
		private bool SetTabIndexNew(InputQueryButton Btn, InputQueryButton chk, System.Windows.Forms.Button obj)
		{
			// Sets no TabIndex. When Btn equals chk and obj is visible, it makes obj the
			// AcceptButton, which answers Enter, focuses it and returns true.
			bool tbr = Btn == chk && obj.Visible;
			if (tbr == true)
			{
				AcceptButton = obj;
				obj.Focus();
			}
			return tbr;
		}
	}
}
