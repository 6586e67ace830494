/*
 * Splits a button spec into text, policy and URL, labels the button, then either drops it from the
 * toolbar or records it as visible. Static fields hold the panel type, two translated messages and
 * an action mode.
 */
using System;
using System.Linq;

using AlneNix;

namespace OrderEntry
{
	public partial class PlanEditorForm : BaseDockForm2
	{
        public struct TMove { public AlneNix.PlanItem pln; public int X, Y; }

        private void ApplyItemVisibility(SingleButtonToolBar toolBar, string spec, MacroButton button)
        {
            // 텍스트 설정
            string text = Dialogs.CutStr(ref spec);

            // 정책 값
            string policy = Dialogs.CutStr(ref spec);

            // 액션
            Dialogs.CutStr(ref spec);

            // URL
            string url = Dialogs.CutStr(ref spec);

            // 화면에 보이기
            button.Text = text;

            // The button is removed if any one of these checks fails, but its text has already
            // been set either way.
            if (text == "" || policy == "" || url == AppGlobals.cNasi || !allowedValues.Contains(policy))
                toolBar.Items.Remove(button);
            else
                toolBar.BtnVisibleList.Add(button);
        }

        public static Type PanelType = typeof(PlanEditorForm);
        static string OutOfRangeMsg = MessageTranslator.TransMsg(35797);
        static string HiddenCellMsg = MessageTranslator.TransMsg(38089);
        static int actionMode = 0;
    }
}
