/*
 * Puts a square button to the right of the labelled editor it inherits, with the caption above the
 * editor. Every size change reruns the layout, and a click on the button is raised as this
 * control's own Click event.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry {
   public partial class TextBoxWithButton : TextBoxWithLabel
	{
      public TextBoxWithButton()
      {
         InitializeComponent();
      }
      public Image _Image
      { set { TEditBtnBtn0.Image=value; }
         get { return TEditBtnBtn0.Image; }
      }
      /// <summary>
      /// Undocks the editor, since the designer docks it to the bottom, then sizes the button to
      /// the editor height plus 2 and gives the editor the remaining width. For example, a width of
      /// 238 and an editor height of 19 give a 21-pixel button at left 217 and an editor 216 wide.
      /// </summary>
      void ReSize() {
         EdtiEdCb0.Dock=DockStyle.None;
         TEditBtnBtn0.Width=EdtiEdCb0.Height+2;
         TEditBtnBtn0.Height=EdtiEdCb0.Height+2;
         EdtiEdCb0.Width=this.Width-TEditBtnBtn0.Width-1;
         TEditBtnBtn0.Left=this.Width-TEditBtnBtn0.Width;
         CaptionLabel.Left=0;
         CaptionLabel.Top=0;
         EdtiEdCb0.Left=0;
         EdtiEdCb0.Top=CaptionLabel.Height+2;
         Height=CaptionLabel.Height+EdtiEdCb0.Height+2;
         TEditBtnBtn0.Top=EdtiEdCb0.Top-2;
         if (TextExtensions.isNotNull(Parent)&&Parent.Width-this.Left<this.Width) {
            this.Width=Parent.Width-(this.Left+50);
         }
      }
      private void On_Load(object sender,EventArgs e) {
         if (DesignMode) { return; }
      }
      private void On_SzChd(object sender,EventArgs e) {
         ReSize();
      }
      private void On_Btn0Click(object sender,EventArgs e)
      {
         OnClick(e);
      }

	}
}
