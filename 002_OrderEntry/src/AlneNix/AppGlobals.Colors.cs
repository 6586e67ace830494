/*
 * Holds the program's shared colours as public static fields of the partial AppGlobals class. They
 * cover input-field state backgrounds, grey steps, menu and button colours, list and plan marks,
 * and two ten-step shade ramps. Every value is set once when the type initializes. None is
 * readonly, so any code can assign a new colour, and every reader after that sees it. Values taken
 * from SystemColors follow the Windows colour scheme, while the FromArgb values stay fixed
 * whatever the scheme.
 */
using System.Drawing;

namespace AlneNix
{
    public static partial class AppGlobals
    {
        #region 入力欄の状態色
        /// <remarks>必須項目の背景（設定 RequiredColorChange で変わる）</remarks>
        public static Color RequiredColor = Color.FromArgb(255, 255, 192);
        /// <remarks>要入力項目の背景（設定 NeedColorChange で変わる）</remarks>
        public static Color NeedColor = Color.FromArgb(255, 224, 192);
        /// <summary>
        /// Read-only fields use the system Control background with GrayText for the text, so they
        /// look like disabled Windows controls under any theme.
        /// </summary>
        public static Color ReadOnlyColor = SystemColors.Control;
        public static Color ReadOnlyForeColor = SystemColors.GrayText;
        public static Color NotReadOnlyColor = SystemColors.Window;
        /// <summary>
        /// The Fix and NoFix pairs differ in one way: the Fix variants are fixed RGB tones (224
        /// grey, pale green), and the NoFix variants fall back to the system Control and Window
        /// colours.
        /// </summary>
        public static Color FixReadOnlyColor = Color.FromArgb(224, 224, 224);
        public static Color NoFixReadOnlyColor = SystemColors.Control;
        public static Color FixReadWriteColor = Color.FromArgb(240, 255, 240);
        public static Color NoFixReadWriteColor = SystemColors.Window;
        /// <remarks>文字を見せない時の前景色（背景と同じ）</remarks>
        public static Color HideColor = SystemColors.Window;
        /// <summary>
        /// ErrColor has the same RGB as ErrColorSCM, but they are separate fields, so assigning one
        /// leaves the other unchanged.
        /// </summary>
        public static Color ErrColor = Color.FromArgb(255, 192, 192);
        public static Color HeaderSiboriColumnColor = Color.FromArgb(255, 255, 160);
        public static Color DragGridColor = Color.FromArgb(220, 235, 255);
        #endregion

        #region 灰色
        /// <summary>
        /// Gray1 to Gray9 step down by 16 per channel from 240, and Gray0 holds 192, the tone
        /// between Gray3 (208) and Gray5 (176).
        /// </summary>
        public static Color Gray0 = Color.FromArgb(192, 192, 192);
        public static Color Gray1 = Color.FromArgb(240, 240, 240);
        public static Color Gray2 = Color.FromArgb(224, 224, 224);
        public static Color Gray3 = Color.FromArgb(208, 208, 208);
        public static Color Gray5 = Color.FromArgb(176, 176, 176);
        public static Color Gray6 = Color.FromArgb(160, 160, 160);
        public static Color Gray7 = Color.FromArgb(144, 144, 144);
        public static Color Gray8 = Color.FromArgb(128, 128, 128);
        public static Color Gray9 = Color.FromArgb(112, 112, 112);
        /// <summary>
        /// The BGray steps go down by 10 from 245 to 175, and BGray45 sits halfway between BGray4
        /// and BGray5 at 210.
        /// </summary>
        public static Color BGray1 = Color.FromArgb(245, 245, 245);
        public static Color BGray2 = Color.FromArgb(235, 235, 235);
        public static Color BGray3 = Color.FromArgb(225, 225, 225);
        public static Color BGray4 = Color.FromArgb(215, 215, 215);
        public static Color BGray45 = Color.FromArgb(210, 210, 210);
        public static Color BGray5 = Color.FromArgb(205, 205, 205);
        public static Color BGray6 = Color.FromArgb(195, 195, 195);
        public static Color BGray7 = Color.FromArgb(185, 185, 185);
        public static Color BGray8 = Color.FromArgb(175, 175, 175);
        #endregion

        #region メニュー・ボタン
        public static Color MenuBtnColor = SystemColors.ButtonFace;
        public static Color MenuBtnFontColor = SystemColors.ControlText;
        /// <summary>
        /// The opened-state text colours are plain Blue rather than system colours, so an opened
        /// menu or child button stands out whatever the theme.
        /// </summary>
        public static Color MenuBtnOpendFontColor = Color.Blue;
        public static Color MyBtnOpendColor = Color.FromArgb(200, 220, 255);
        public static Color ChildBtnColor = SystemColors.ButtonFace;
        public static Color ChildFontColor = SystemColors.ControlText;
        public static Color ChildOpendFontColor = Color.Blue;
        /// <remarks>未完成機能のボタン文字色</remarks>
        public static Color MikanBtnColor = Color.DarkGray;
        public static Color BarColor = SystemColors.Control;
        public static Color BarBtnColor = SystemColors.ButtonFace;
        public static Color BarFontColor = SystemColors.ControlText;
        public static Color OpeningFrmColor = SystemColors.Control;
        public static Color ShuuchuuReadingBtnColor = Color.Orange;
        /// <remarks>起動時に ButtonFace を暗くした色が入る</remarks>
        public static Color DarkButtonFace = SystemColors.ControlDark;
        #endregion

        #region 一覧・計画の色
        public static Color SeibanColor = Color.Blue;
        public static Color FSeibanColor = Color.DarkGreen;
        /// <remarks>未引当の製番</remarks>
        public static Color MihikiSeibColor = Color.Red;
        public static Color KoRirekiColor = Color.Purple;
        public static Color LinkSlipColor = Color.Teal;
        public static Color FukusuuColor = Color.Brown;
        public static Color KBanColor1 = Color.FromArgb(255, 240, 220);
        public static Color KBanColor2 = Color.FromArgb(220, 240, 255);
        public static Color KouteiColor = Color.FromArgb(230, 230, 255);
        public static Color NextBumoColor = Color.DarkBlue;
        public static Color NewPlnColor = Color.FromArgb(255, 255, 200);
        public static Color SaColor = Color.Red;
        public static Color SetGrpColor = Color.FromArgb(230, 255, 230);
        public static Color HenkouColorSCM = Color.FromArgb(255, 255, 160);
        public static Color WDifMotoColorSCM = Color.FromArgb(255, 220, 220);
        public static Color WDifValColorSCM = Color.Red;
        public static Color NeedAnsColoSCM = Color.FromArgb(255, 230, 200);
        public static Color ErrColorSCM = Color.FromArgb(255, 192, 192);
        public static Color NeedShowHikiMotoColor = Color.FromArgb(255, 240, 200);
        /// <summary>
        /// This is a Brush, not a Color, taken from the shared Brushes cache; drawing code uses it
        /// directly and should not dispose it.
        /// </summary>
        public static Brush ddJyogaiSokoColor = Brushes.Gray;
        #endregion

        #region 遅れ・進みの段階色（Red1 が薄く Red10 が濃い。Nbrue も同じ）
        /// <summary>
        /// In Red1 to Red7 the green and blue channels drop by 25 per step (230 down to 80) with
        /// red held at 255. From Red8 to Red10 all channels drop, ending at (200,0,0).
        /// </summary>
        public static Color Red1 = Color.FromArgb(255, 230, 230);
        public static Color Red2 = Color.FromArgb(255, 205, 205);
        public static Color Red3 = Color.FromArgb(255, 180, 180);
        public static Color Red4 = Color.FromArgb(255, 155, 155);
        public static Color Red5 = Color.FromArgb(255, 130, 130);
        public static Color Red6 = Color.FromArgb(255, 105, 105);
        public static Color Red7 = Color.FromArgb(255, 80, 80);
        public static Color Red8 = Color.FromArgb(240, 55, 55);
        public static Color Red9 = Color.FromArgb(220, 30, 30);
        public static Color Red10 = Color.FromArgb(200, 0, 0);
        /// <summary>
        /// Nbrue mirrors the Red ramp on the blue channel: red and green drop by 25 per step to 80
        /// at Nbrue7, then blue drops too, ending at (0,0,200).
        /// </summary>
        public static Color Nbrue1 = Color.FromArgb(230, 230, 255);
        public static Color Nbrue2 = Color.FromArgb(205, 205, 255);
        public static Color Nbrue3 = Color.FromArgb(180, 180, 255);
        public static Color Nbrue4 = Color.FromArgb(155, 155, 255);
        public static Color Nbrue5 = Color.FromArgb(130, 130, 255);
        public static Color Nbrue6 = Color.FromArgb(105, 105, 255);
        public static Color Nbrue7 = Color.FromArgb(80, 80, 255);
        public static Color Nbrue8 = Color.FromArgb(55, 55, 240);
        public static Color Nbrue9 = Color.FromArgb(30, 30, 220);
        public static Color Nbrue10 = Color.FromArgb(0, 0, 200);
        #endregion
    }
}
