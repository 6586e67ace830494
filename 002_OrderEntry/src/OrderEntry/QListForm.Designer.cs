using AlneNix;

namespace OrderEntry {
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;


	public class QListForm:DataEntryForm {
		public static Type FormType=typeof(QListForm);
		public static QListForm Current;
		public CustomComponent FrmLib;
		public DataHouseControl NumDh,DateDh,PriceDh,TimeDh,BumoDh,SeibDh,CategoryDataHolder,RemarksDataHolder;
		public QListForm() {
			FrmCnt.UseMainMei=true;
			FrmCnt.UseSubDh=false;
			FrmCnt.UseTabCnt=true;
			FrmCnt.UseLeftPanel=false;
			FrmCnt.UseSubMei=false;
			FrmCnt.UseRightPanel=false;
			FrmCnt.UseSeibanHyouji=true;
			FrmCnt.SetColor2Rows=false;
			InitializeComponent();
			FrmLib=new CustomComponent();
			Lib=FrmLib;
		}
		public override void Each_Load(object sender,EventArgs e) {
			if (DesignMode) { return; }
			SetAllDh(ref NumDh,MainDh,1,TabNum,true,PnlBaseNum.Panel1,PnlBaseNum.Panel2,PnlBaseNum,true,true,null);
			SetAllDh(ref DateDh,MainDh,2,TabDate,true,PnlBaseDate.Panel1,PnlBaseDate.Panel2,PnlBaseDate,true,true,null);
			SetAllDh(ref PriceDh,MainDh,3,TabPrice,true,PnlBasePrice.Panel1,PnlBasePrice.Panel2,PnlBasePrice,true,true,null);
			SetAllDh(ref TimeDh,MainDh,4,TabTime,true,PnlBaseTime.Panel1,PnlBaseTime.Panel2,PnlBaseTime,true,true,null);
			SetAllDh(ref BumoDh,MainDh,5,TabBumo,true,PnlBaseBumo.Panel1,PnlBaseBumo.Panel2,PnlBaseBumo,true,true,null);
			SetAllDh(ref SeibDh,MainDh,6,TabSeib,true,PnlBaseSeib.Panel1,PnlBaseSeib.Panel2,PnlBaseSeib,true,true,null);
			SetAllDh(ref CategoryDataHolder,MainDh,7,TabKubu,true,PnlBaseKubu.Panel1,PnlBaseKubu.Panel2,PnlBaseKubu,true,true,null);
			SetAllDh(ref RemarksDataHolder,MainDh,8,TabBikou,true,PnlBaseBikou.Panel1,PnlBaseBikou.Panel2,PnlBaseBikou,true,true,null);
			//金額グリッドの調整
			BasePnlCenter.Height=BasePnlCenter.Height-PnlFooter.Height+1;
			Splitter sp=new Splitter();
			Pnl00Sita.Controls.Add(sp);
			sp.Dock=DockStyle.Bottom;
			Pnl00Sita.Controls.Add(PnlFooter);
			PnlFooter.Dock=DockStyle.Bottom;
			GoukeiGrid.Dock=DockStyle.Fill;
			GoukeiGrid.ColumnCount=5;
			GoukeiGrid.Columns[0].HeaderText=MessageTranslator.TransMsg("売上数");
			GoukeiGrid.Columns[0].Width=150;
			GoukeiGrid.Columns[1].HeaderText=MessageTranslator.TransMsg("出荷指示数");
			GoukeiGrid.Columns[1].Width=200;
			GoukeiGrid.Columns[2].HeaderText=MessageTranslator.TransMsg("売上金額");
			GoukeiGrid.Columns[2].Width=200;
			GoukeiGrid.Columns[2].DataPropertyName="Money";
			GoukeiGrid.Columns[3].HeaderText=MessageTranslator.TransMsg("売上計上済金額");
			GoukeiGrid.Columns[3].Width=200;
			GoukeiGrid.Columns[3].DataPropertyName="Money";
			GoukeiGrid.Columns[4].HeaderText=MessageTranslator.TransMsg("在庫移動素引済金額");
			GoukeiGrid.Columns[4].Width=200;
			GoukeiGrid.Columns[4].DataPropertyName="Money";
			GoukeiGrid.CellFormatting+=new DataGridViewCellFormattingEventHandler(GoukeiGrid_CellFormatting);
		}

		public override void Each_Shown(object sender,EventArgs e) {
			if (!CaleOpened) { return; }
			BarKingaku.Enabled=true;
			BtnKingaku.Enabled=true;
		}

		public void GoukeiGrid_CellFormatting(object sender,DataGridViewCellFormattingEventArgs e) {
			if (((OrderGrid)sender).Columns[e.ColumnIndex].DataPropertyName=="Money") {
				e.Value=AppStartup.Ui.FormatDbl(AppStartup.Ui.MakeFormat(AppStartup.Network.PeriodHyoujiGaku),AppStartup.Ui.Gf45(Convert.ToDecimal(e.Value)));
				return;
			}
		}

		public override void SetActiveDh() {
			base.SetActiveDh();
			if (TabCntMain.SelectedTab==TabNum) {
				ActiveDh=NumDh;
				ActivePnl=PnlBaseNum;
			} else if (TabCntMain.SelectedTab==TabDate) {
				ActiveDh=DateDh;
				ActivePnl=PnlBaseDate;
			} else if (TabCntMain.SelectedTab==TabPrice) {
				ActiveDh=PriceDh;
				ActivePnl=PnlBasePrice;
			} else if (TabCntMain.SelectedTab==TabTime) {
				ActiveDh=TimeDh;
				ActivePnl=PnlBaseTime;
			} else if (TabCntMain.SelectedTab==TabBumo) {
				ActiveDh=BumoDh;
				ActivePnl=PnlBaseBumo;
			} else if (TabCntMain.SelectedTab==TabSeib) {
				ActiveDh=SeibDh;
				ActivePnl=PnlBaseSeib;
			} else if (TabCntMain.SelectedTab==TabKubu) {
				ActiveDh=CategoryDataHolder;
				ActivePnl=PnlBaseKubu;
			} else if (TabCntMain.SelectedTab==TabBikou) {
				ActiveDh=RemarksDataHolder;
				ActivePnl=PnlBaseBikou;
			}
		}

		public override void On_CellFormatting(object sender,DataGridViewCellFormattingEventArgs e) {
			if (!(sender is EnhancedGrid)) { return; }
			if ((EnhancedGrid)sender!=ActiveDh.Grid) { return; }
			base.On_CellFormatting(sender,e);
			if (sender is EnhancedGrid) {
				return;
			}
			AppStartup.Ui.MsgS("in CellFormatting sender is not TxGrid");
		}

		public override void On_CalcFields(OrderGrid g,int StartRow,int LastRow,DataRowEditor Db) {
			//同じ指示の行はPORDER,PEDA,KBAN,CODE,NAME,BUMONAME,VENDORNAMEを灰色表示
			for (int iRow=StartRow;iRow<LastRow;iRow++) {//上から下へのループ
				SharedState.Vocabulary.SetNoSeibanRowColor(g,Db,iRow);
				if (iRow==0) {
					if (g.Rows[0].DefaultCellStyle.BackColor!=AppGlobals.RequiredColor) {
						g.Rows[0].DefaultCellStyle.BackColor=AppGlobals.BGray1;
					}
					continue;
				}
				for (int i=0;i<g.Columns.Count;i++) {//列のループ（ここから）
					if (TextExtensions.In(g.Columns[i].DataPropertyName,new string[] { "PORDER","PEDA","KBAN","CODE","NAME","BUMONAME","VENDORNAME" })) {
						if (g[i,iRow-1].Value.ToString()==g[i,iRow].Value.ToString()) {
							//同値CELLはForeColorをグレーに
							if (TextExtensions.In(g.Columns[i].DataPropertyName,new string[] { "PEDA","KBAN","BUMONAME" ,"VENDORNAME"})) {
								if (g[g.Columns["PORDER"].Index,iRow].Style.ForeColor.Name=="0") { continue; }
							}
							g[i,iRow].Style.ForeColor=AppGlobals.ReadOnlyForeColor;
						} else {
							if (g.Columns[i].DataPropertyName=="PORDER") {
								if (g.Rows[iRow].DefaultCellStyle.BackColor!=AppGlobals.RequiredColor) {
									g.Rows[iRow].DefaultCellStyle.BackColor=AppGlobals.BGray1;
								}
							}
						}
					}
				}//列のループ（ここまで）========
			}

			TItemMemoryRc hinRc=new TItemMemoryRc();

			for (int iRow=StartRow;iRow<LastRow;iRow++) {//上から下へのループ
				int k=g.GetDtRowIndex(iRow);
				decimal renta;
				renta=0;
				//品種売単価取得
				SqlHelper.GetItemRc(ActiveData.GetStr("CODE",k),ActiveData.GetStr("BUMO",k),ref hinRc,"",true);
				if (hinRc.LevelJ==1) {renta=ActiveData.GetDcm("AJITU",k);}
				if (hinRc.LevelJ==0) {renta=ActiveData.GetDcm("AJITU0",k);}
				if (hinRc.LevelJ==2) {renta=AppStartup.Ui.Small(ActiveData.GetDcm("AJITU",k),ActiveData.GetDcm("AJITU0",k));}
				decimal Dj=renta;
				decimal okuri,seikyu,zaii;
				okuri=ActiveData.GetDcm("AVMTIME",k);
				seikyu=ActiveData.GetDcm("AADTIME",k);
				zaii=ActiveData.GetDcm("AATIME",k);

				decimal Kingaku,KingakuSei;
				Kingaku=ActiveData.GetDcm("AKOUNYUUGAKU",k);
				KingakuSei=ActiveData.GetDcm("AAPRICE",k);
				decimal Dsa;
				Dsa=(okuri-(seikyu+zaii*Dj));
				decimal DsaKingaku;
				DsaKingaku=(Kingaku-KingakuSei*Dj);
				okuri=AppStartup.Ui.ConvD(Db.GetDcm("AVMTIME",k));
				string sTehai;
				sTehai=ActiveData.GetStr("AFDATE",k);
				if (TextExtensions.isNotNull(sTehai)) {
					if (ActiveDh.Grid.GridExist("DIFFTIME")) {
						ActiveDh.Grid["DIFFTIME",iRow].Value=Dsa;
						ActiveDh.Grid.Columns["DIFFTIME"].DefaultCellStyle.Alignment=DataGridViewContentAlignment.BottomRight;
					}
				}
				if (TextExtensions.isNotNull(sTehai)) {
					if (ActiveDh.Grid.GridExist("DIFFGAKU")) {
						ActiveDh.Grid["DIFFGAKU",iRow].Value=DsaKingaku;
						ActiveDh.Grid.Columns["DIFFGAKU"].DefaultCellStyle.Alignment=DataGridViewContentAlignment.BottomRight;
					}
				}
			}
		}


		public override string DesNameFilter(DataHouseControl Dh,string whereStr) {
			string s="";
			if (Dh.BtnDesKansei.Checked) {
				string s2="";
				s2="h.OYAK=0 and " +AppStartup.LedgerDb.NotEqOrNull("h.DOFUKUSUU","5");
				s2=SqlHelper.BetweenAnd(s2,"s.KBAN=0");
				if (s2!="") {
					s="("+s2+")";
				}
			}
			if (Dh.BtnDesKout.Checked) {
				string s2="";
				s2="h.OYAK>0 and h.OYAK<255 and "+AppStartup.LedgerDb.NotEqOrNull("h.DOFUKUSUU","5");
				s2=SqlHelper.BetweenAnd(s2,"("+"v.DESNAME like " + SqlHelper.MojiIns("WORK%") +" or "+ "sav.DESNAME like " + SqlHelper.MojiIns("WORK%")+")");
				s2=SqlHelper.BetweenAnd(s2,"s.KBAN=0");
				if (s2!="") {s2="("+s2+")";
					s=SqlHelper.BetweenOr(s,s2);
				}
			}
			if (Dh.BtnDesShousai.Checked) {
				s=SqlHelper.BetweenOr(s,"s.KBAN>0");
			}
			if (Dh.BtnDesGai.Checked) {
				string s2="";
				s2="("+AppStartup.LedgerDb.NotEqOrNull("h.DOFUKUSUU","5")+" )";
				s2=SqlHelper.BetweenAnd(s2,"("+"v.DESNAME like " + SqlHelper.MojiIns("GAIC%")+" or "+"sav.DESNAME like " + SqlHelper.MojiIns("GAIC%")+")");
				if (s2!="") {s2="("+s2+")";
					s=SqlHelper.BetweenOr(s,s2);
				}
			}
			if (Dh.BtnDesHatu.Checked) {
				string s2="";
				s2="("+AppStartup.LedgerDb.NotEqOrNull("h.DOFUKUSUU","5")+" )";
				s2=SqlHelper.BetweenAnd(s2,"("+"v.DESNAME like " + SqlHelper.MojiIns("SLIP%")+" or "+"sav.DESNAME like " + SqlHelper.MojiIns("SLIP%")+")");
				if (s2!="") {s2="("+s2+")";
					s=SqlHelper.BetweenOr(s,s2);
				}
			}
			if (Dh.BtnDesShikyu.Checked) {
				string s2="";
				s2="(h.DOFUKUSUU=5)";
				if (s2!="") {s2="("+s2+")";
					s=SqlHelper.BetweenOr(s,s2);
				}
			}
			if (s!="") {
				s="("+s+")";
			}
			whereStr=SqlHelper.BetweenAnd(whereStr,s);
			return whereStr;
		}

		private void BtnKingaku_Click(object gsr,EventArgs gss) {
			if (GoukeiGrid.RowCount>0) {
				GoukeiGrid.Rows.Clear();
			}
			//明細表示がなされてから処理を実効させる
			if (TextExtensions.isNull(MainData) || MainData.RecordCount<1) {
				AppStartup.Ui.MsgS(MessageTranslator.TransMsg("明細データがありません。\r\n検索条件を指定し明細表示をして下さい。"));
			} else {
				decimal PriceRes=0;
				decimal TJituRes=0;
				decimal KouRes=0;
				string venCode="";
				string venName="";
				List<string> venL=new System.Collections.Generic.List<string>();
				DataRowEditor rc2=new DataRowEditor();
				string WherePlus="";
				string WherePlus2="";

				if (TextExtensions.isNull(MainDh.WhereActStr)) {
					WherePlus=" where "+SqlHelper.IsNotNull("s.VENDOR",false);
					WherePlus2=" where "+SqlHelper.IsNotNull("s.AVENDOR",false);
				} else {
					WherePlus=" and "+SqlHelper.IsNotNull("s.VENDOR",false);
					WherePlus2=" and "+SqlHelper.IsNotNull("s.AVENDOR",false);
				}
				string selectInGenerated="";
				string selGenerated="";
				if (BtnSeiban00.Checked || BtnSOrder00.Checked || BtnPOrder00.Checked) {
					selGenerated=MainDh.SelectActStr;
					selectInGenerated=AppStartup.Ui.CutStrEnd("select",ref selGenerated);
				}
				if (rc2.GetSQL(selectInGenerated+"select distinct s.VENDOR "+MainDh.FromActStr+MainDh.WhereActStr+WherePlus+" order by s.VENDOR")) {
					do {
						if (venL.Contains(rc2.Vendor)==false) {
							venL.Add(rc2.Vendor);
						}
					} while (rc2.Next());
				}
				if (rc2.GetSQL(selectInGenerated+"select distinct s.AVENDOR as VENDOR "  +MainDh.FromActStr+MainDh.WhereActStr+WherePlus2+" order by s.AVENDOR")) {
					do {
						if (venL.Contains(rc2.Vendor)==false) {
							venL.Add(rc2.Vendor);
						}
					} while (rc2.Next());
				}
				if (venL.Count==1) {
					venCode=venL[0];
					venName=SqlHelper.GetBumoName(venL[0]);
				}

				rc2.GetSQL(selectInGenerated+"select sum(s.KVOL * s.PRICE) as PRICE, sum((s.KVOL - s.TJITU) * s.PRICE) as TJITU "
					+ MainDh.FromActStr
					+",(select s.PORDER,s.PEDA,min(s.ABUN) as BUN "
					+ MainDh.FromActStr
					+" group by s.PORDER,s.PEDA) j "
					+AppStartup.Ui.AddWhere(AppStartup.Ui.AddStrAfter(MainDh.WhereActStr," and ",true)+" s.PORDER=j.PORDER and s.PEDA=j.PEDA and (s.ABUN=j.BUN or "+SqlHelper.IsNull("s.ABUN",false)+")"));
				PriceRes=rc2.Price;
				TJituRes=rc2.ActualQuantity;
				KouRes=SqlHelper.GetDcm(selectInGenerated+"select sum(s.AKOUNYUUGAKU)"+MainDh.FromActStr+MainDh.WhereActStr);
				GoukeiGrid.Rows.Add(new object[] { venCode,venName,PriceRes,TJituRes,KouRes });
			}
		}

		public override void AfterGetData(DataHouseControl Dh) {
			base.AfterGetData(Dh);
			if (GoukeiGrid.RowCount>0) {
				GoukeiGrid.Rows.Remove(GoukeiGrid.Rows[0]);
			}
		}

		protected override void Dispose(bool disposing) {
			if (disposing && this.components!=null) {
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QListForm));
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			this.TabNum = new System.Windows.Forms.TabPage();
			this.PnlBaseNum = new SplitPanelControl();
			this.TabDate = new System.Windows.Forms.TabPage();
			this.PnlBaseDate = new SplitPanelControl();
			this.TabPrice = new System.Windows.Forms.TabPage();
			this.PnlBasePrice = new SplitPanelControl();
			this.TabTime = new System.Windows.Forms.TabPage();
			this.PnlBaseTime = new SplitPanelControl();
			this.TabSeib = new System.Windows.Forms.TabPage();
			this.PnlBaseSeib = new SplitPanelControl();
			this.TabKubu = new System.Windows.Forms.TabPage();
			this.PnlBaseKubu = new SplitPanelControl();
			this.TabBikou = new System.Windows.Forms.TabPage();
			this.PnlBaseBikou = new SplitPanelControl();
			this.TabBumo = new System.Windows.Forms.TabPage();
			this.PnlBaseBumo = new SplitPanelControl();
			this.BarKingaku = new StatefulToolStrip();
			this.BtnKingaku = new System.Windows.Forms.ToolStripButton();
			this.PnlFooter = new System.Windows.Forms.Panel();
			this.GoukeiGrid = new OrderGrid(this.components);
			((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
			this.DPanelSQL.SuspendLayout();
			this.PnlHeader.SuspendLayout();
			this.TabCntMain.SuspendLayout();
			this.TabMain.SuspendLayout();
			this.TabSub.SuspendLayout();
			this.DPnlTrans.SuspendLayout();
			this.BatchPanel.SuspendLayout();
			this.DPnlCale.SuspendLayout();
			this.SplitBase.SuspendLayout();
			this.DPnlSort.SuspendLayout();
			this.plSort.SuspendLayout();
			this.TabNum.SuspendLayout();
			this.TabDate.SuspendLayout();
			this.TabPrice.SuspendLayout();
			this.TabTime.SuspendLayout();
			this.TabSeib.SuspendLayout();
			this.TabKubu.SuspendLayout();
			this.TabBikou.SuspendLayout();
			this.TabBumo.SuspendLayout();
			this.BarKingaku.SuspendLayout();
			this.PnlFooter.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.GoukeiGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// DPanelSQL
			// 
			this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel,0);
			// 
			// PnlHeader
			// 
			this.PnlHeader.Controls.Add(this.BarKingaku);
			this.PnlHeader.Size=new System.Drawing.Size(1113,38);
			this.PnlHeader.Controls.SetChildIndex(this.BarKingaku,0);
			// 
			// TabCntMain
			// 
			this.TabCntMain.Controls.Add(this.TabNum);
			this.TabCntMain.Controls.Add(this.TabDate);
			this.TabCntMain.Controls.Add(this.TabTime);
			this.TabCntMain.Controls.Add(this.TabBumo);
			this.TabCntMain.Controls.Add(this.TabSeib);
			this.TabCntMain.Controls.Add(this.TabKubu);
			this.TabCntMain.Controls.Add(this.TabBikou);
			this.TabCntMain.Controls.Add(this.TabPrice);
			this.TabCntMain.Controls.SetChildIndex(this.TabPrice,0);
			this.TabCntMain.Controls.SetChildIndex(this.TabBikou,0);
			this.TabCntMain.Controls.SetChildIndex(this.TabKubu,0);
			this.TabCntMain.Controls.SetChildIndex(this.TabSeib,0);
			this.TabCntMain.Controls.SetChildIndex(this.TabBumo,0);
			this.TabCntMain.Controls.SetChildIndex(this.TabTime,0);
			this.TabCntMain.Controls.SetChildIndex(this.TabDate,0);
			this.TabCntMain.Controls.SetChildIndex(this.TabNum,0);
			this.TabCntMain.Controls.SetChildIndex(this.TabSub,0);
			this.TabCntMain.Controls.SetChildIndex(this.TabMain,0);
			// 
			// DPnlTrans
			// 
			this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0,0);
			this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1,0);
			// 
			// BatchPanel
			// 
			this.BatchPanel.Controls.SetChildIndex(this.CBxDelete,0);
			this.BatchPanel.Controls.SetChildIndex(this.ECValue,0);
			this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00,0);
			this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00,0);
			// 
			// DPnlCale
			// 
			this.DPnlCale.Controls.SetChildIndex(this.Calendar,0);
			// 
			// DPnlSort
			// 
			this.DPnlSort.Controls.SetChildIndex(this.plSort,0);
			// 
			// TabNum
			// 
			this.TabNum.Controls.Add(this.PnlBaseNum);
			this.TabNum.Location=new System.Drawing.Point(4,22);
			this.TabNum.Name="TabNum";
			this.TabNum.Padding=new System.Windows.Forms.Padding(3);
			this.TabNum.Size=new System.Drawing.Size(156,104);
			this.TabNum.TabIndex=2;
			this.TabNum.Text=MessageTranslator.TransMsg("数量");
			this.TabNum.UseVisualStyleBackColor=true;
			// 
			// PnlBaseNum
			// 
			this.PnlBaseNum.Dock=System.Windows.Forms.DockStyle.Fill;
			this.PnlBaseNum.Location=new System.Drawing.Point(3,3);
			this.PnlBaseNum.Name="PnlBaseNum";
			this.PnlBaseNum.Size=new System.Drawing.Size(150,98);
			this.PnlBaseNum.SplitterDistance=70;
			this.PnlBaseNum.TabIndex=0;
			// 
			// TabDate
			// 
			this.TabDate.Controls.Add(this.PnlBaseDate);
			this.TabDate.Location=new System.Drawing.Point(4,22);
			this.TabDate.Name="TabDate";
			this.TabDate.Padding=new System.Windows.Forms.Padding(3);
			this.TabDate.Size=new System.Drawing.Size(156,104);
			this.TabDate.TabIndex=3;
			this.TabDate.Text=MessageTranslator.TransMsg("日付");
			this.TabDate.UseVisualStyleBackColor=true;
			// 
			// PnlBaseDate
			// 
			this.PnlBaseDate.Dock=System.Windows.Forms.DockStyle.Fill;
			this.PnlBaseDate.Location=new System.Drawing.Point(3,3);
			this.PnlBaseDate.Name="PnlBaseDate";
			this.PnlBaseDate.Size=new System.Drawing.Size(150,98);
			this.PnlBaseDate.SplitterDistance=70;
			this.PnlBaseDate.TabIndex=0;
			// 
			// TabPrice
			// 
			this.TabPrice.Controls.Add(this.PnlBasePrice);
			this.TabPrice.Location=new System.Drawing.Point(4,22);
			this.TabPrice.Name="TabPrice";
			this.TabPrice.Padding=new System.Windows.Forms.Padding(3);
			this.TabPrice.Size=new System.Drawing.Size(156,104);
			this.TabPrice.TabIndex=10;
			this.TabPrice.Text=MessageTranslator.TransMsg("金額");
			this.TabPrice.UseVisualStyleBackColor=true;
			// 
			// PnlBasePrice
			// 
			this.PnlBasePrice.Dock=System.Windows.Forms.DockStyle.Fill;
			this.PnlBasePrice.Location=new System.Drawing.Point(3,3);
			this.PnlBasePrice.Name="PnlBasePrice";
			this.PnlBasePrice.Size=new System.Drawing.Size(150,98);
			this.PnlBasePrice.SplitterDistance=70;
			this.PnlBasePrice.TabIndex=0;
			// 
			// TabTime
			// 
			this.TabTime.Controls.Add(this.PnlBaseTime);
			this.TabTime.Location=new System.Drawing.Point(4,22);
			this.TabTime.Name="TabTime";
			this.TabTime.Padding=new System.Windows.Forms.Padding(3);
			this.TabTime.Size=new System.Drawing.Size(156,104);
			this.TabTime.TabIndex=4;
			this.TabTime.Text=MessageTranslator.TransMsg("時間");
			this.TabTime.UseVisualStyleBackColor=true;
			// 
			// PnlBaseTime
			// 
			this.PnlBaseTime.Dock=System.Windows.Forms.DockStyle.Fill;
			this.PnlBaseTime.Location=new System.Drawing.Point(3,3);
			this.PnlBaseTime.Name="PnlBaseTime";
			this.PnlBaseTime.Size=new System.Drawing.Size(150,98);
			this.PnlBaseTime.SplitterDistance=70;
			this.PnlBaseTime.TabIndex=0;
			// 
			// TabSeib
			// 
			this.TabSeib.Controls.Add(this.PnlBaseSeib);
			this.TabSeib.Location=new System.Drawing.Point(4,22);
			this.TabSeib.Name="TabSeib";
			this.TabSeib.Padding=new System.Windows.Forms.Padding(3);
			this.TabSeib.Size=new System.Drawing.Size(156,104);
			this.TabSeib.TabIndex=5;
			this.TabSeib.Text=MessageTranslator.TransMsg("生区分");
			this.TabSeib.UseVisualStyleBackColor=true;
			// 
			// PnlBaseSeib
			// 
			this.PnlBaseSeib.Dock=System.Windows.Forms.DockStyle.Fill;
			this.PnlBaseSeib.Location=new System.Drawing.Point(3,3);
			this.PnlBaseSeib.Name="PnlBaseSeib";
			this.PnlBaseSeib.Size=new System.Drawing.Size(150,98);
			this.PnlBaseSeib.SplitterDistance=70;
			this.PnlBaseSeib.TabIndex=0;
			// 
			// TabKubu
			// 
			this.TabKubu.Controls.Add(this.PnlBaseKubu);
			this.TabKubu.Location=new System.Drawing.Point(4,22);
			this.TabKubu.Name="TabKubu";
			this.TabKubu.Padding=new System.Windows.Forms.Padding(3);
			this.TabKubu.Size=new System.Drawing.Size(156,104);
			this.TabKubu.TabIndex=7;
			this.TabKubu.Text=MessageTranslator.TransMsg("区分");
			this.TabKubu.UseVisualStyleBackColor=true;
			// 
			// PnlBaseKubu
			// 
			this.PnlBaseKubu.Dock=System.Windows.Forms.DockStyle.Fill;
			this.PnlBaseKubu.Location=new System.Drawing.Point(3,3);
			this.PnlBaseKubu.Name="PnlBaseKubu";
			this.PnlBaseKubu.Size=new System.Drawing.Size(150,98);
			this.PnlBaseKubu.SplitterDistance=70;
			this.PnlBaseKubu.TabIndex=0;
			// 
			// TabBikou
			// 
			this.TabBikou.Controls.Add(this.PnlBaseBikou);
			this.TabBikou.Location=new System.Drawing.Point(4,22);
			this.TabBikou.Name="TabBikou";
			this.TabBikou.Padding=new System.Windows.Forms.Padding(3);
			this.TabBikou.Size=new System.Drawing.Size(156,104);
			this.TabBikou.TabIndex=8;
			this.TabBikou.Text=MessageTranslator.TransMsg("備考");
			this.TabBikou.UseVisualStyleBackColor=true;
			// 
			// PnlBaseBikou
			// 
			this.PnlBaseBikou.Dock=System.Windows.Forms.DockStyle.Fill;
			this.PnlBaseBikou.Location=new System.Drawing.Point(3,3);
			this.PnlBaseBikou.Name="PnlBaseBikou";
			this.PnlBaseBikou.Size=new System.Drawing.Size(150,98);
			this.PnlBaseBikou.SplitterDistance=70;
			this.PnlBaseBikou.TabIndex=0;
			// 
			// TabBumo
			// 
			this.TabBumo.Controls.Add(this.PnlBaseBumo);
			this.TabBumo.Location=new System.Drawing.Point(4,22);
			this.TabBumo.Name="TabBumo";
			this.TabBumo.Padding=new System.Windows.Forms.Padding(3);
			this.TabBumo.Size=new System.Drawing.Size(156,104);
			this.TabBumo.TabIndex=9;
			this.TabBumo.Text=MessageTranslator.TransMsg("得意先");
			this.TabBumo.UseVisualStyleBackColor=true;
			// 
			// PnlBaseBumo
			// 
			this.PnlBaseBumo.Dock=System.Windows.Forms.DockStyle.Fill;
			this.PnlBaseBumo.Location=new System.Drawing.Point(3,3);
			this.PnlBaseBumo.Name="PnlBaseBumo";
			this.PnlBaseBumo.Size=new System.Drawing.Size(150,98);
			this.PnlBaseBumo.SplitterDistance=70;
			this.PnlBaseBumo.TabIndex=0;
			// 
			// BarKingaku
			// 
			this.BarKingaku._AllUpOnClosing=false;
			this.BarKingaku.ClickThrough=false;
			this.BarKingaku.Dock=System.Windows.Forms.DockStyle.None;
			this.BarKingaku.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnKingaku});
			this.BarKingaku.Location=new System.Drawing.Point(831,0);
			this.BarKingaku.Name="BarKingaku";
			this.BarKingaku.Size=new System.Drawing.Size(71,25);
			this.BarKingaku.TabIndex=10000;
			this.BarKingaku.Text="BarKingaku";
			// 
			// BtnKingaku
			// 
			this.BtnKingaku.DisplayStyle=System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.BtnKingaku.ForeColor=System.Drawing.Color.Maroon;
			this.BtnKingaku.Image=((System.Drawing.Image)(resources.GetObject("BtnKingaku.Image")));
			this.BtnKingaku.ImageTransparentColor=System.Drawing.Color.Magenta;
			this.BtnKingaku.Name="BtnKingaku";
			this.BtnKingaku.Size=new System.Drawing.Size(59,22);
			this.BtnKingaku.Text=MessageTranslator.TransMsg("計算");
			this.BtnKingaku.ToolTipText=MessageTranslator.TransMsg("取得データを集計します");
			this.BtnKingaku.Click+= new System.EventHandler(this.BtnKingaku_Click);
			// 
			// PnlFooter
			// 
			this.PnlFooter.Controls.Add(this.GoukeiGrid);
			this.PnlFooter.Location=new System.Drawing.Point(394,349);
			this.PnlFooter.Name="PnlFooter";
			this.PnlFooter.Size=new System.Drawing.Size(211,84);
			this.PnlFooter.TabIndex=47;
			// 
			// GoukeiGrid
			// 
			this.GoukeiGrid.RowAKubu="";
			this.GoukeiGrid.AllowUserToAddRows=false;
			this.GoukeiGrid.AllowUserToOrderColumns=true;
			this.GoukeiGrid.AllowUserToResizeRows=false;
			dataGridViewCellStyle2.BackColor=System.Drawing.Color.FromArgb(((int)(((byte)(209)))),((int)(((byte)(224)))),((int)(((byte)(237)))));
			this.GoukeiGrid.AlternatingRowsDefaultCellStyle=dataGridViewCellStyle2;
			this.GoukeiGrid.Code="";
			this.GoukeiGrid.ColumnHeadersHeightSizeMode=System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.GoukeiGrid.EditMode=System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;
			this.GoukeiGrid.EnableHeadersVisualStyles=false;
			this.GoukeiGrid.FDate="";
			this.GoukeiGrid.Hand=0;
			this.GoukeiGrid.Location=new System.Drawing.Point(17,17);
			this.GoukeiGrid.MultiSelect=false;
			this.GoukeiGrid.Name="Grid";
			this.GoukeiGrid.RowPEda=0;
			this.GoukeiGrid.POrder="";
			this.GoukeiGrid.RowRBan=0;
			this.GoukeiGrid.RowHeadersWidth=21;
			this.GoukeiGrid.RowTemplate.Height=21;
			this.GoukeiGrid.Size=new System.Drawing.Size(173,39);
			this.GoukeiGrid.TabIndex=0;
			// 
			// QListForm
			// 
			this.AutoScaleDimensions=new System.Drawing.SizeF(6F,12F);
			this.ClientSize=new System.Drawing.Size(1113,601);
			this.Controls.Add(this.PnlFooter);
			this.Name="QList";
			this.Text="QList";
			this.Controls.SetChildIndex(this.PnlShadow00,0);
			this.Controls.SetChildIndex(this.DPnlSort,0);
			this.Controls.SetChildIndex(this.SplitBase,0);
			this.Controls.SetChildIndex(this.DPnl10Key,0);
			this.Controls.SetChildIndex(this.DPnlCale,0);
			this.Controls.SetChildIndex(this.PnlHeader,0);
			this.Controls.SetChildIndex(this.BatchPanel,0);
			this.Controls.SetChildIndex(this.DockPanelCondition,0);
			this.Controls.SetChildIndex(this.DPnlTrans,0);
			this.Controls.SetChildIndex(this.DPnlTxMessage,0);
			this.Controls.SetChildIndex(this.DPanelSQL,0);
			this.Controls.SetChildIndex(this.PnlFooter,0);
			((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
			this.DPanelSQL.ResumeLayout(false);
			this.DPanelSQL.PerformLayout();
			this.PnlHeader.ResumeLayout(false);
			this.PnlHeader.PerformLayout();
			this.TabCntMain.ResumeLayout(false);
			this.TabMain.ResumeLayout(false);
			this.TabSub.ResumeLayout(false);
			this.DPnlTrans.ResumeLayout(false);
			this.DPnlTrans.PerformLayout();
			this.BatchPanel.ResumeLayout(false);
			this.BatchPanel.PerformLayout();
			this.DPnlCale.ResumeLayout(false);
			this.DPnlCale.PerformLayout();
			this.SplitBase.ResumeLayout(false);
			this.DPnlSort.ResumeLayout(false);
			this.DPnlSort.PerformLayout();
			this.plSort.ResumeLayout(false);
			this.plSort.PerformLayout();
			this.TabNum.ResumeLayout(false);
			this.TabDate.ResumeLayout(false);
			this.TabPrice.ResumeLayout(false);
			this.TabTime.ResumeLayout(false);
			this.TabSeib.ResumeLayout(false);
			this.TabKubu.ResumeLayout(false);
			this.TabBikou.ResumeLayout(false);
			this.TabBumo.ResumeLayout(false);
			this.BarKingaku.ResumeLayout(false);
			this.BarKingaku.PerformLayout();
			this.PnlFooter.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.GoukeiGrid)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		System.ComponentModel.IContainer components;
		System.Windows.Forms.TabPage TabNum;
		SplitPanelControl PnlBaseNum;
		System.Windows.Forms.TabPage TabDate;
		SplitPanelControl PnlBaseDate;
		System.Windows.Forms.TabPage TabPrice;
		SplitPanelControl PnlBasePrice;
		System.Windows.Forms.TabPage TabTime;
		SplitPanelControl PnlBaseTime;
		System.Windows.Forms.TabPage TabSeib;
		SplitPanelControl PnlBaseSeib;
		System.Windows.Forms.TabPage TabKubu;
		SplitPanelControl PnlBaseKubu;
		System.Windows.Forms.TabPage TabBikou;
		SplitPanelControl PnlBaseBikou;
		System.Windows.Forms.TabPage TabBumo;
		SplitPanelControl PnlBaseBumo;
		StatefulToolStrip BarKingaku;
		System.Windows.Forms.ToolStripButton BtnKingaku;
		System.Windows.Forms.Panel PnlFooter;
		OrderGrid GoukeiGrid;
	}
}
