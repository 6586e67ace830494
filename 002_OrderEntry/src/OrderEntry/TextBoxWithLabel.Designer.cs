using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry {
   partial class TextBoxWithLabel
   {
      /// <summary>
      /// 필수 디자이너 변수입니다.
      /// </summary>
      private System.ComponentModel.IContainer p;
      public Label CaptionLabel;
      public OrderEntry.TextComboEditor EdtiEdCb0;
      /// <summary>
      /// 사용 중인 모든 리소스를 정리합니다.
      /// </summary>
      /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
      protected override void Dispose(bool disposing)
      {
         // Only managed parts are released, and only when disposing; base disposal follows either
         // way.
         if (disposing && (p != null))
         {
            p.Dispose();
         }
         base.Dispose(disposing);
      }

      #region 구성요소 디자이너에서 생성한 코드

      /// <summary>
      /// 디자이너 지원에 필요한 메서드입니다. 
      /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
      /// </summary>
      private void InitializeComponent()
      { CaptionLabel=new Label();
         EdtiEdCb0=new OrderEntry.TextComboEditor();
         this.SuspendLayout();
         // 
         // CaptionLabel
         // 
         this.CaptionLabel.AutoSize=true;
         this.CaptionLabel.Location=new System.Drawing.Point(1,5);
         this.CaptionLabel.Name="lbl0";
         this.CaptionLabel.Size=new System.Drawing.Size(32,12);
         this.CaptionLabel.TabIndex=0;
         this.CaptionLabel.Text="TEdit";
         // 
         // EdtiEdCb0
         // 
         this.EdtiEdCb0._StrVal="";
         this.EdtiEdCb0.Anchor=((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top|System.Windows.Forms.AnchorStyles.Bottom)
               |System.Windows.Forms.AnchorStyles.Left)
               |System.Windows.Forms.AnchorStyles.Right));
         this.EdtiEdCb0.Location=new System.Drawing.Point(120,1);
         this.EdtiEdCb0.Name="EdtiEdCb0";
         this.EdtiEdCb0.ScrollBars=System.Windows.Forms.ScrollBars.None;
         this.EdtiEdCb0.Size=new System.Drawing.Size(123,19);
         this.EdtiEdCb0.TabIndex=2;
         this.EdtiEdCb0.TextAlign=System.Windows.Forms.HorizontalAlignment.Left;
         this.EdtiEdCb0.KeyDown+=new System.Windows.Forms.KeyEventHandler(this.On_KeyDown);
         this.EdtiEdCb0.KeyPress+=this.On_KeyPress;
         // 
         // TEdit
         // 
         this.AutoScaleDimensions=new System.Drawing.SizeF(6F,12F);
         this.AutoScaleMode=System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this.EdtiEdCb0);
         this.Controls.Add(this.CaptionLabel);
         this.Name="TEdit";
         this.Size=new System.Drawing.Size(246,20);
         this.Load+=new System.EventHandler(this.On_Load);
         this.Validating+=new System.ComponentModel.CancelEventHandler(this.On_Validating);
         this.ResumeLayout(false);
         this.PerformLayout();

      }

      #endregion
   }
}
