/*
 * Shows a modal language picker from its constructor and writes the user's choice to
 * MessageTranslator.SelectedLanguage whenever a radio button's checked state changes. Each
 * button's Tag holds the language symbol that gets written, and the static helpers return the same
 * five symbols. GetLangfromOSLangID maps a decimal Windows language ID to a symbol, and
 * GetLangfromOSLocale maps a four-digit hex locale. GetOSLang reads the locale through WMI, so a
 * caller can work out a default to pass to the constructor.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Management;

namespace AlneNix
{
    public partial class LanguageSelectionForm : System.Windows.Forms.Form
    {
        //------Dispose時のエラー回避用
        private System.ComponentModel.IContainer components;

        //------コンストラクタ
        public LanguageSelectionForm(string dLng)
        {
            //------コンポーネントの初期化
            this.InitializeComponent();

            //------ラジオボタンのタグにシンボルをセットする
            this.RB_Jp.Tag = "Japanese";
            this.RB_Chi.Tag = "Chinese";
            this.RB_Trad.Tag = "ChiTrad";
            this.RB_Eng.Tag = "English";
            this.RB_VTN.Tag = "Vietnam";

            //------ラジオボタンのチェック状態を処理する。
            switch (dLng)
            {
                // Setting Checked raises RBt_Language_CheckedChanged, which reads Tag, so the tags
                // above must be set first. A dLng outside these cases leaves every button
                // unchecked and writes nothing to SelectedLanguage.
                case "Japanese":
                    this.RB_Jp.Checked = true;
                    break;
                // An empty preference is treated the same as Japanese.
                case "":
                    this.RB_Jp.Checked = true;
                    break;
                case "Chinese":
                    this.RB_Chi.Checked = true;
                    break;
                case "ChiTrad":
                    this.RB_Trad.Checked = true;
                    break;
                case "English":
                    this.RB_Eng.Checked = true;
                    break;
                case "Vietnam":
                    this.RB_VTN.Checked = true;
                    break;
            }
            //------フォームモードで開く
            this.ShowDialog();
        }

        // OSの言語コードから言語判定を行い、結果を返します。
        // <param name="OSLangID">4桁のOSの言語ID</param>
        // <returns>LangSettings.xmlの定義に沿った言語</returns>
        public static String GetLangfromOSLangID(string OSLangID)
        {
            // Matches decimal IDs as exact strings, e.g. "2052" (0x0804) gives "Chinese". The hex
            // form "0804" does not match here and falls to the default.
            string retLang = "";
            switch (OSLangID)
            {
                //Japanese
                case "1041":
                    retLang = "Japanese";
                    break;
                //Chinese
                //中国(0x0804)
                //シンガポール(0x1004)
                //香港 SAR(0x0C04)
                case "2052":
                case "3076":
                case "4100":
                    retLang = "Chinese";
                    break;
                //ChiTrad
                case "1028":
                    retLang = "ChiTrad";
                    break;
                //English
                //0x0409 - 米国 (既定値)
                //0x0809 - 英国
                //0x0C09 - オーストラリア
                //0x1009 - カナダ
                //0x1409 - ニュージーランド
                //0x1809 - アイルランド
                //0x1C09 - 南アフリカ
                //0x2009 - ジャマイカ
                //0x2809 - ベリーズ
                //0x2C09 - トリニダード・トバゴ
                case "1033":
                case "2057":
                case "11273":
                case "7177":
                case "3081":
                case "5129":
                case "8201":
                case "6153":
                case "4105":
                case "10249":
                    retLang = "English";
                    break;
                //Vietnam
                case "1066":
                    retLang = "Vietnam";
                    break;
                //Japanese
                default:
                    // Any unlisted ID, including an empty string, gives "Japanese".
                    retLang = "Japanese";
                    break;
            }
            return retLang;
        }

        // OSの言語コードから言語判定を行い、結果を返します。
        // <param name="OSLocale">WMIからとれるLocale</param>
        // <returns>LangSettings.xmlの定義に沿った言語</returns>
        public static String GetLangfromOSLocale(string OSLocale)
        {
            string retLang = "";
            // Matches uppercase four-digit hex as exact strings, e.g. "0409" gives "English" and
            // "042A" gives "Vietnam". Lowercase "042a" or a decimal value falls through to the
            // default.
            switch (OSLocale)
            {
                //Japanese
                case "0411":
                    retLang = "Japanese";
                    break;
                //Chinese
                //中国(0x0804)
                //シンガポール(0x1004)
                //香港 SAR(0x0C04)
                case "0804":
                case "0C04":
                case "1004":
                    retLang = "Chinese";
                    break;
                //ChiTrad
                case "0404":
                    retLang = "ChiTrad";
                    break;
                //English
                //0x0409 - 米国 (既定値)
                //0x0809 - 英国
                //0x0C09 - オーストラリア
                //0x1009 - カナダ
                //0x1409 - ニュージーランド
                //0x1809 - アイルランド
                //0x1C09 - 南アフリカ
                //0x2009 - ジャマイカ
                //0x2809 - ベリーズ
                //0x2C09 - トリニダード・トバゴ
                case "0409":
                case "0809":
                case "2C09":
                case "1C09":
                case "0C09":
                case "1409":
                case "2009":
                case "1809":
                case "1009":
                case "2809":
                    retLang = "English";
                    break;
                //Vietnam
                case "042A":
                    retLang = "Vietnam";
                    break;
                //Japanese
                default:
                    // Unlisted locales, including the empty string GetOSLang passes when WMI
                    // returns no instance, give "Japanese".
                    retLang = "Japanese";
                    break;
            }
            return retLang;
        }

        /// <summary>
        /// OSのロケールから言語判定を行い、結果を返します。
        /// </summary>
        /// <returns>LangSettings.xmlの定義に沿った言語</returns>
        public static String GetOSLang()
        {
            string strWMILocale = "";
            // Asks WMI for every Win32_OperatingSystem instance and reads its Locale property.
            ManagementClass mc = new ManagementClass("Win32_OperatingSystem");
            ManagementObjectCollection moc = mc.GetInstances();

            // Only the Locale of the last instance enumerated is kept. If there are no instances,
            // strWMILocale stays empty.
            foreach (ManagementObject mo in moc)
            {
                strWMILocale = mo["Locale"].ToString();
                mo.Dispose();
            }

            moc.Dispose();
            mc.Dispose();

            // The WMI objects are already disposed, because only the copied string is needed for
            // the mapping.
            return LanguageSelectionForm.GetLangfromOSLocale(strWMILocale);
        }

        //------ [ OKボタン ]が押された時の処理
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Closing ends ShowDialog, so the constructor returns. The choice has already been
            // stored by the CheckedChanged handler, so nothing is saved here.
            Close();
        }

        //------ 選択された時のイベント
        private void RBt_Language_CheckedChanged(object sender, EventArgs e)
        {
            // This runs for the button being unchecked as well as the one being checked, and
            // Checked is not tested. SelectedLanguage therefore ends up holding whichever button's
            // tag is written last.
            MessageTranslator.SelectedLanguage = ((RadioButton)sender).Tag.ToString();
        }
    }
}
