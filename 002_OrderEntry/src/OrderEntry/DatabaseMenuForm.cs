/*
 * A start-up form that borrows the DbSettingsForm singleton's tab control. Load moves that control
 * into this form, sets up connection handling, wires both header title buttons to close this form
 * and keeps only the two connection tabs. Closing this form ends the application.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using AlneNix;

namespace OrderEntry {
  public class DatabaseMenuForm : System.Windows.Forms.Form {
    
    ServiceConfig config = AppStartup.Config;
    FormManager formManager = SharedState.Vocabulary;
    public static DatabaseMenuForm Current;
    private System.ComponentModel.IContainer components = null;

    public DatabaseMenuForm() {
      InitializeComponent();
      // The singleton is replaced here, before Load reads it.
      DbSettingsForm.Instance = new DbSettingsForm();
    }

    private void DatabaseMenuForm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e) {
      AppStartup.Ui.ApplicationExit();
    }

    private void DatabaseMenuForm_Load(object sender, EventArgs e) {
      DbSettingsForm.Instance.TabContDB.Parent = this;
      formManager.EnvPnlShow(DbSettingsForm.Instance.TabContDB, DbSettingsForm.Instance);
      DbSettingsForm.Instance.isFirst = true;
      DbSettingsForm.Instance.EdtPassword.KeyDown += DbSettingsForm.Instance.tBxPassword_KeyDown;  
      DbSettingsForm.Instance.SetConn();
      DbSettingsForm.Instance.HeaderDbConn.BtnTitle.Click += this.BtnTitle_Click;
      DbSettingsForm.Instance.HeaderMngConn.BtnTitle.Click += this.BtnTitle_Click;
      // Pages are removed from the end backwards so that removals do not shift the indexes still
      // to be visited. With three pages, n takes the values 2, 1 and 0.
      for(int n = DbSettingsForm.Instance.TabContDB.TabPages.Count - 1; n >= 0; n--) {
        if(TextExtensions.NotIn(DbSettingsForm.Instance.TabContDB.TabPages[n],
                             DbSettingsForm.Instance.TabPageDbConn,
                             DbSettingsForm.Instance.TabPageMngConn)) {
          DbSettingsForm.Instance.TabContDB.TabPages.Remove(
          DbSettingsForm.Instance.TabContDB.TabPages[n]);
        }
      }
    }

    public void BtnTitle_Click(object sender, EventArgs e) {
      this.Close();
    }

    protected override void Dispose(bool disposing) {
      if(disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      this.SuspendLayout();
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(387, 258);
      this.Name = "EDatabase";
      this.Text = MessageTranslator.TransMsg(29133);
      this.Load += new System.EventHandler(this.DatabaseMenuForm_Load);
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DatabaseMenuForm_FormClosed);
      this.ResumeLayout(false);
    }
  }
}
