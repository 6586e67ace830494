/*
 * Sets the FrmCnt layout flags before InitializeComponent, turning on the main and sub details,
 * sub data handler, tabs and tree view and turning off both side panels. A new MainFormLib then
 * becomes the form's Lib.
 */
using System;
using System.Windows.Forms;

namespace OrderEntry
{
	public partial class MainForm4 : DataEntryForm
	{
		public static System.Type formType = typeof(MainForm4);
		public static MainForm4 Instance;
		public MainFormLib FrmLib;
		//'##########################################################################################

		public MainForm4()
		{
			// 初期設定

			FrmCnt.UseMainMei = true;
			FrmCnt.UseSubDh = true;
			FrmCnt.UseTabCnt = true;
			FrmCnt.UseLeftPanel = false;
			FrmCnt.UseSubMei = true;
			FrmCnt.UseRightPanel = false;
			FrmCnt.UseTreeView = true;

			InitializeComponent();

			FrmLib = new MainFormLib();
			Lib = FrmLib;
		}
		//****************************************************************
	}
}
