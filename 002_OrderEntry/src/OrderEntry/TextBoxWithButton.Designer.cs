using System.Drawing;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
   partial class TextBoxWithButton
   {
      /// <summary>
      /// 필수 디자이너 변수입니다.
      /// </summary>
      private System.ComponentModel.IContainer p;
      public MacroButton2 TEditBtnBtn0;

      /// <summary>
      /// 사용 중인 모든 리소스를 정리합니다.
      /// </summary>
      /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
      protected override void Dispose(bool disposing)
      {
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
      private void InitializeComponent() {
         this.TEditBtnBtn0=new MacroButton2();
         this.SuspendLayout();
         // 
         // CaptionLabel
         // 
         this.CaptionLabel.Location=new Point(0,3);
         // 
         // EdtiEdCb0
         // 
         this.EdtiEdCb0.Anchor=AnchorStyles.Top|AnchorStyles.Left;
         this.EdtiEdCb0.Dock=DockStyle.Bottom;
         this.EdtiEdCb0.Location=new Point(0,23);
         this.EdtiEdCb0.Size=new Size(238,19);
         // 
         // TEditBtnBtn0
         // 
         this.TEditBtnBtn0.Location=new Point(210,3);
         this.TEditBtnBtn0.Name="TEditBtnBtn0";
         this.TEditBtnBtn0.Size=new Size(25,23);
         this.TEditBtnBtn0.TabIndex=1;
         this.TEditBtnBtn0.UseVisualStyleBackColor=true;
         this.TEditBtnBtn0.Click+=new System.EventHandler(this.On_Btn0Click);
         this.EditorWidth=238;
         this._LblPos=AppGlobals.EditLabelPos.Upper;
         // 
         // TEditBtn
         // 
         this.AutoScaleDimensions=new SizeF(6F,12F);
         this.AutoScaleMode=AutoScaleMode.Font;
         this.Controls.Add(this.TEditBtnBtn0);
         this.Name="TEditBtn";
         this.Size=new Size(238,42);
         this.Load+=new System.EventHandler(this.On_Load);
         this.SizeChanged+=new System.EventHandler(this.On_SzChd);
         this.Controls.SetChildIndex(this.TEditBtnBtn0,0);
         this.Controls.SetChildIndex(this.CaptionLabel,0);
         this.Controls.SetChildIndex(this.EdtiEdCb0,0);
         this.ResumeLayout(false);
         this.PerformLayout();

      }
      #endregion
   }
}
