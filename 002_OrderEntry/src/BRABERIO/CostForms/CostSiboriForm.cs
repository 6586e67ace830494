/*
 * Sets up a cost narrowing screen hosting one `SearchFilterPanel`, which `InitializeComponent`
 * creates hidden with empty field and value texts. The constructor then adjusts the panel: it
 * hides the import button on all seven selectors, fills field texts 1–4 with translated messages,
 * resizes it, numbers the selectors and shifts the inner controls left. The clear button handler
 * writes the same four field texts again.
 */
using System;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

using AlneNix;
using OrderEntry;

namespace BRABERIO.CostForms {
	public class CostSiboriForm:BaseDockForm{
		//画面定義------------------------------------------
		public static CostSiboriForm CurrentForm;                              //自画面インスタンス	

		System.ComponentModel.IContainer components = null;
		public SearchFilterPanel DblPanelSiboriRen = default(SearchFilterPanel);
		public CostSiboriForm() {
			InitializeComponent();

			this.DblPanelSiboriRen.Select1.BtnSelectTorikomi.Visible = false;
			this.DblPanelSiboriRen.Select2.BtnSelectTorikomi.Visible = false;
			this.DblPanelSiboriRen.Select3.BtnSelectTorikomi.Visible = false;
			this.DblPanelSiboriRen.Select4.BtnSelectTorikomi.Visible = false;
			this.DblPanelSiboriRen.Select5.BtnSelectTorikomi.Visible = false;
			this.DblPanelSiboriRen.Select6.BtnSelectTorikomi.Visible = false;
			this.DblPanelSiboriRen.Select7.BtnSelectTorikomi.Visible = false;

			// Only fields 1–4 receive text; fields 5–7 keep the empty strings from
			// `InitializeComponent`. `BtnClearField_Click` uses the same four message ids, so
			// change both places together.
			this.DblPanelSiboriRen._FieldText1 = AlneNix.MessageTranslator.TransMsg(1739);
			this.DblPanelSiboriRen._FieldText2 = AlneNix.MessageTranslator.TransMsg(1916);
			this.DblPanelSiboriRen._FieldText3 = AlneNix.MessageTranslator.TransMsg(3050);
			this.DblPanelSiboriRen._FieldText4 = AlneNix.MessageTranslator.TransMsg(3121);

			// These values replace the 413×336 size set in `InitializeComponent`.
			this.DblPanelSiboriRen.Width = 600;
			this.DblPanelSiboriRen.Height = 305;

			// Each selector's `Tag` holds its zero-based position, 0 for `Select1` up to 6 for
			// `Select7`.
			this.DblPanelSiboriRen.Select1.Tag = 0;
			this.DblPanelSiboriRen.Select2.Tag = 1;
			this.DblPanelSiboriRen.Select3.Tag = 2;
			this.DblPanelSiboriRen.Select4.Tag = 3;
			this.DblPanelSiboriRen.Select5.Tag = 4;
			this.DblPanelSiboriRen.Select6.Tag = 5;
			this.DblPanelSiboriRen.Select7.Tag = 6;

			// `Controls["PnlSibori"]` returns null when no child has that name, which would make
			// this loop throw. Checkboxes, buttons and radio buttons move 10 px left, and labels
			// move 24 px left.
			foreach (Control control in DblPanelSiboriRen.Controls["PnlSibori"].Controls) {
				if (control is CheckBox || control is Button || control is RadioButton) {
					control.Left = control.Left - 10;
				} else if (control is Label) {
					control.Left = control.Left - 24;
				}
			}
            
			this.DblPanelSiboriRen.BtnClearFiled.Click += new System.EventHandler(BtnClearField_Click);
		}

		/// <summary>
		/// Writes back the four field texts the constructor set.
		/// </summary>
		void BtnClearField_Click(Object sender, EventArgs e) {
			this.DblPanelSiboriRen._FieldText1 = AlneNix.MessageTranslator.TransMsg(1739);
			this.DblPanelSiboriRen._FieldText2 = AlneNix.MessageTranslator.TransMsg(1916);
			this.DblPanelSiboriRen._FieldText3 = AlneNix.MessageTranslator.TransMsg(3050);
			this.DblPanelSiboriRen._FieldText4 = AlneNix.MessageTranslator.TransMsg(3121);
		}

		void CostSiboriForm_Load(Object sender, EventArgs e){        
        }

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent() {
            this.DblPanelSiboriRen = new SearchFilterPanel();
            ((System.ComponentModel.ISupportInitialize)(this.DataBinder)).BeginInit();
            this.SuspendLayout();
            // 
            // DblPanelSiboriRen
            // 
            this.DblPanelSiboriRen._BtnCancelText = AlneNix.MessageTranslator.TransMsg(3770);
            this.DblPanelSiboriRen._BtnDoText = AlneNix.MessageTranslator.TransMsg(3852);
            this.DblPanelSiboriRen._CanClose = true;
            this.DblPanelSiboriRen._DPnlStyle = AlneNix.AppGlobals.DPnlStyle.NoBtn;
            this.DblPanelSiboriRen._FieldText1 = "";
            this.DblPanelSiboriRen._FieldText2 = "";
            this.DblPanelSiboriRen._FieldText3 = "";
            this.DblPanelSiboriRen._FieldText4 = "";
            this.DblPanelSiboriRen._FieldText5 = "";
            this.DblPanelSiboriRen._FieldText6 = "";
            this.DblPanelSiboriRen._FieldText7 = "";
            this.DblPanelSiboriRen._HeaderText = AlneNix.MessageTranslator.TransMsg(30978);
            this.DblPanelSiboriRen._SetumeiText = AlneNix.MessageTranslator.TransMsg(30979);
            this.DblPanelSiboriRen._ValText1 = "";
            this.DblPanelSiboriRen._ValText2 = "";
            this.DblPanelSiboriRen._ValText3 = "";
            this.DblPanelSiboriRen._ValText4 = "";
            this.DblPanelSiboriRen._ValText5 = "";
            this.DblPanelSiboriRen._ValText6 = "";
            this.DblPanelSiboriRen._ValText7 = "";
            this.DblPanelSiboriRen.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.DblPanelSiboriRen.Location = new System.Drawing.Point(2, 1);
            this.DblPanelSiboriRen.MinimumSize = new System.Drawing.Size(100, 28);
            this.DblPanelSiboriRen.Name = "DblPanelSiboriRen";
            this.DblPanelSiboriRen.OriginalHeight = 0;
            this.DblPanelSiboriRen.Padding = new System.Windows.Forms.Padding(1, 0, 1, 1);
            this.DblPanelSiboriRen.Size = new System.Drawing.Size(413, 336);
            this.DblPanelSiboriRen.TabIndex = 40;
            this.DblPanelSiboriRen.Visible = false;
            this.DblPanelSiboriRen.LblKoumoku.Location = new System.Drawing.Point(56, 60);
            this.DblPanelSiboriRen.LblAtai.Location = new System.Drawing.Point(220, 60);
            this.DblPanelSiboriRen.LblHikaku.Location = new System.Drawing.Point(430, 60);
            this.DblPanelSiboriRen.LblIgai.Location = new System.Drawing.Point(550, 60);
            // 
            // QCostSibori
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(416, 337);
            this.Controls.Add(this.DblPanelSiboriRen);
            this.Name = "QCostSibori";
            this.Text = "QCostSibori";
            this.Load += new System.EventHandler(this.CostSiboriForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.DataBinder)).EndInit();
            this.ResumeLayout(false);

		}

        public static Type FormType = typeof(CostSiboriForm);
    }
}
