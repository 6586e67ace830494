namespace OrderEntry {
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using AlneNix;

	/// <summary>
	/// 再計算 (ecReCalc): the recalculation screen of the maintenance menu, a holder of settings
	/// panels that the menu docks one at a time (dPnlClc first). The recalculation jobs stand
	/// nowhere in this tree; this class carries what the menu and the shared form code use of it:
	/// the instance, the type and its panels.
	/// </summary>
	public class EnvReCalcForm : BaseDockForm {
		/// <summary>
		/// 一意のインスタンスを保持するフィールド
		/// </summary>
		public static EnvReCalcForm Instance;
		public static Type SelfType = typeof(EnvReCalcForm);

		public TransactionPanel dPnlClc;
		public TransactionPanel dPnlSeibShuukei;
		public TransactionPanel dPnlCalcZaik;
		public TransactionPanel dPnlCalcAPrice;
		public TransactionPanel dPnlATumiPriceSaisyuukei;
		public TransactionPanel dPnlTougetuSaiSyukei;
		public TransactionPanel dPnlMakeHiki;
		public TransactionPanel dPnlSetHPrice;
		public TransactionPanel dPnlSetAPriceTana;
		public TransactionPanel dPnlCalcTJituH;
		public TransactionPanel dPnlCalcTJituJ;
		public TransactionPanel dPnlCalcTJitu;
		public TransactionPanel dPnlTeikaHou;

		public EnvReCalcForm() {
			this.InitializeComponent();
		}

		private TransactionPanel NewPanel(string name, int tabIndex) {
			TransactionPanel pnl = new TransactionPanel();
			pnl.SuspendLayout();
			pnl._CanClose = true;
			pnl._DPnlStyle = AppGlobals.DPnlStyle.NoBtn;
			pnl.BorderStyle = BorderStyle.FixedSingle;
			pnl.Location = new Point(16, 16);
			pnl.MinimumSize = new Size(100, 100);
			pnl.Name = name;
			pnl.Size = new Size(455, 208);
			pnl.TabIndex = tabIndex;
			pnl.TabStop = true;
			pnl.Visible = false;
			this.Controls.Add(pnl);
			pnl.ResumeLayout(false);
			return pnl;
		}

		private void InitializeComponent() {
			this.SuspendLayout();
			this.dPnlClc = NewPanel("dPnlClc", 0);
			this.dPnlSeibShuukei = NewPanel("dPnlSeibShuukei", 1);
			this.dPnlCalcZaik = NewPanel("dPnlCalcZaik", 2);
			this.dPnlCalcAPrice = NewPanel("dPnlCalcAPrice", 3);
			this.dPnlATumiPriceSaisyuukei = NewPanel("dPnlATumiPriceSaisyuukei", 4);
			this.dPnlTougetuSaiSyukei = NewPanel("dPnlTougetuSaiSyukei", 5);
			this.dPnlMakeHiki = NewPanel("dPnlMakeHiki", 6);
			this.dPnlSetHPrice = NewPanel("dPnlSetHPrice", 7);
			this.dPnlSetAPriceTana = NewPanel("dPnlSetAPriceTana", 8);
			this.dPnlCalcTJituH = NewPanel("dPnlCalcTJituH", 9);
			this.dPnlCalcTJituJ = NewPanel("dPnlCalcTJituJ", 10);
			this.dPnlCalcTJitu = NewPanel("dPnlCalcTJitu", 11);
			this.dPnlTeikaHou = NewPanel("dPnlTeikaHou", 12);
			// 
			// EnvReCalcForm
			// 
			this.AutoScaleDimensions = new SizeF(6F, 12F);
			this.ClientSize = new Size(1036, 765);
			this.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
			this.Name = "EnvReCalc";
			this.Text = "EnvReCalc";
			this.ResumeLayout(false);
		}
	}
}
