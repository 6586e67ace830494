/*
 * Defines two WinForms screens derived from SearchForm, each paired with a library class derived
 * from SharedServices. Each constructor runs InitializeComponent first. It then creates the
 * screen's own library and stores it both in FrmLib and in the inherited Lib, so both references
 * point to one shared object. The designer code only reorders and lays out controls inherited from
 * SearchForm and sets size and name. Dispose releases the components container before the base
 * class cleans up.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Security;
using Microsoft.Win32;
namespace OrderEntry
{
	#region [ExtraFormLibrary]
	/// <summary>
	/// Adds nothing to SharedServices, and neither form below creates it.
	/// </summary>
	public class ExtraFormLibrary : SharedServices
	{
		#region [ExtraFormLibrary:Constructor]
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ExtraFormLibrary() { }
		#endregion
	}
	#endregion

	#region [MainForm5]
	/// <summary>
	/// Sets only the size, name and z-order of inherited controls; all other behaviour comes from
	/// SearchForm and MainFormLibrary3.
	/// </summary>
	public class MainForm5 : SearchForm
	{
		#region フィールドの定義
		//クラスライブラリのフォーム
		//メンバ変数【FrmLib】 = CJm_XXXX
		public MainFormLibrary3 FrmLib;

		/// <summary>
		/// メンバ変数【Current】
		/// </summary>
		public static MainForm5 Current;

		/// <summary>
		/// InitializeComponent never assigns this, so it stays null and Dispose's null check skips
		/// it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		#endregion

		#region [MainForm5:Constructor]
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public MainForm5()
		{
			// The base constructor has already created the inherited panels, so the layout calls
			// here can reach them.
			InitializeComponent();

			// クラスライブラリのフォーム作成
			FrmLib = new MainFormLibrary3();
			// Base-class code uses Lib, and this form uses the typed FrmLib; both refer to one
			// instance.
			Lib = FrmLib; //基底クラスに渡す

		}
		#endregion

		#region [MainForm5:Dispose]
		/// <summary>
		/// フォーム破棄
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			// Components are released only on explicit disposal, not from a finalizer.
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}

			base.Dispose(disposing);
		}
		#endregion

		#region [MainForm5:コンポーネントデザイナで生成されたコード]

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.DPanelSQL.SuspendLayout();
			this.DockPanelCondition.SuspendLayout();
			this.BasePnlLeft.SuspendLayout();
			this.TabCntMain.SuspendLayout();
			this.TabMain.SuspendLayout();
			this.TabSub.SuspendLayout();
			this.DPnlTrans.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
			this.SuspendLayout();
			// 
			// DPanelSQL
			// 
			this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
			// 
			// DPnlTrans
			// 
			this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
			this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
			// 
			// SKout
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.ClientSize = new System.Drawing.Size(1003, 640);
			this.Name = "SKout";
			this.Text = "SKout";
			this.Controls.SetChildIndex(this.DPnlTrans, 0);
			this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
			this.Controls.SetChildIndex(this.DPanelSQL, 0);
			this.Controls.SetChildIndex(this.PnlHeader, 0);
			this.Controls.SetChildIndex(this.DockPanelCondition, 0);
			this.DPanelSQL.ResumeLayout(false);
			this.DPanelSQL.PerformLayout();
			this.DockPanelCondition.ResumeLayout(false);
			this.DockPanelCondition.PerformLayout();
			this.BasePnlLeft.ResumeLayout(false);
			this.TabCntMain.ResumeLayout(false);
			this.TabMain.ResumeLayout(false);
			this.TabSub.ResumeLayout(false);
			this.DPnlTrans.ResumeLayout(false);
			this.DPnlTrans.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		/// <summary>
		/// フォームの型
		/// </summary>
		public static Type FormType = typeof(MainForm5);

	}
	#endregion

	#region [MainFormLibrary3]
	/// <summary>
	/// MainFormLibrary3
	/// </summary>
	public class MainFormLibrary3 : SharedServices
	{
		#region [MainFormLibrary3:Constructor]
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public MainFormLibrary3() { }
		#endregion
	}
	#endregion

	#region  [BatchForm]
	/// <summary>
	/// Like MainForm5, but it also lays out BatchPanel and BasePnlRight.
	/// </summary>
	public class BatchForm : SearchForm
	{
		#region フィールドの定義
		//クラスライブラリのフォーム
		//メンバ変数【FrmLib】 = CJm_XXXX
		public BatchFormLibrary FrmLib;

		/// <summary>
		/// メンバ変数【Current】
		/// </summary>
		public static BatchForm Current;

		private System.ComponentModel.IContainer components;
		#endregion

		#region [BatchForm:Constructor]
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public BatchForm()
		{
			InitializeComponent();

			// クラスライブラリのフォーム作成
			FrmLib = new BatchFormLibrary();
			// Sharing one BatchFormLibrary through Lib and FrmLib keeps base and derived code in
			// step.
			Lib = FrmLib; //基底クラスに渡す

		}
		#endregion

		#region [BatchForm:Dispose]
		/// <summary>
		/// フォーム破棄
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}

			// Runs last, so inherited controls are released after this form's own container.
			base.Dispose(disposing);
		}
		#endregion

		#region [BatchForm:コンポーネントデザイナで生成されたコード]
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.DPanelSQL.SuspendLayout();
			this.BasePnlLeft.SuspendLayout();
			this.TabCntMain.SuspendLayout();
			this.TabMain.SuspendLayout();
			this.TabSub.SuspendLayout();
			this.DPnlTrans.SuspendLayout();
			this.BatchPanel.SuspendLayout();
			this.BasePnlRight.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).BeginInit();
			this.SuspendLayout();
			// 
			// DPanelSQL
			// 
			this.DPanelSQL.Controls.SetChildIndex(this.SqlPanel, 0);
			// 
			// DPnlTrans
			// 
			this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans0, 0);
			this.DPnlTrans.Controls.SetChildIndex(this.LabelTrans1, 0);
			// 
			// BatchPanel
			// 
			this.BatchPanel.Controls.SetChildIndex(this.CBxDelete, 0);
			this.BatchPanel.Controls.SetChildIndex(this.BtnDoHenkan00, 0);
			this.BatchPanel.Controls.SetChildIndex(this.ECValue, 0);
			this.BatchPanel.Controls.SetChildIndex(this.EditKoumoku00, 0);
			// 
			// SMfct
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.ClientSize = new System.Drawing.Size(1017, 640);
			this.Name = "SMfct";
			this.Text = "SMfct";
			this.Controls.SetChildIndex(this.DockPanelCondition, 0);
			this.Controls.SetChildIndex(this.BatchPanel, 0);
			this.Controls.SetChildIndex(this.PnlHeader, 0);
			this.Controls.SetChildIndex(this.DPanelSQL, 0);
			this.Controls.SetChildIndex(this.DPnlTxMessage, 0);
			this.Controls.SetChildIndex(this.DPnlTrans, 0);
			this.DPanelSQL.ResumeLayout(false);
			this.DPanelSQL.PerformLayout();
			this.BasePnlLeft.ResumeLayout(false);
			this.TabCntMain.ResumeLayout(false);
			this.TabMain.ResumeLayout(false);
			this.TabSub.ResumeLayout(false);
			this.DPnlTrans.ResumeLayout(false);
			this.DPnlTrans.PerformLayout();
			this.BatchPanel.ResumeLayout(false);
			this.BatchPanel.PerformLayout();
			this.BasePnlRight.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.SourceBinding)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}



		#endregion


		/// <summary>
		/// フォームの型
		/// </summary>
		public static Type FormType = typeof(BatchForm);

	}
	#endregion

	#region [BatchFormLibrary]
	/// <summary>
	/// BatchFormLibrary
	/// </summary>
	public class BatchFormLibrary : SharedServices
	{
		#region [BatchFormLibrary:Constructor]
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public BatchFormLibrary() { }
		#endregion
	}
	#endregion

}
