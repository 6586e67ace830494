/*
 * Builds the detail panel of a grid host: one EditDbControl per grid field, with its font, colors,
 * tooltips, IME mode, size and search, calendar or ten-key button, then fills those controls from
 * the grid's current row. SetMeiPnl drives the build by calling MakeEditDbAll, which parses the
 * attribute string and calls MakeEditDB once per field. After that, MakeDict indexes the controls
 * by upper-case field name and SetPulDownList fills combo lists. Later, cell-enter events go
 * through MeisaiHyouji to _MeisaiHyouji, which copies the current row into the controls found in
 * Dict. MentImeList must add each field to ImeList before MakeEditDB reads it, and Dict must be
 * filled before any row can be shown.
 */
using Microsoft.CSharp;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using AlneNix;
using WeifenLuo.WinFormsUI.Docking;

namespace OrderEntry
{
    public partial class DataHouseControl : UserControl
    {
        #region EditDbへ設定

        #region 汎用テーブルで設定された項目名に対応するチェックする型と色

        // ★汎用テーブル★
        public void MakeEditDB(Control pnl, ToolTip Hint,
                                int i,
                                int tab, string dField, string Capt,
                                int left, int top, int RowCount, string LabelPos, Boolean HalfSize, float FSize,
                                Color bclr, Color fclr,
                                SortedList<string, string> XyWhList = null)
        {
            // Each call creates and configures exactly one control for one field.
            EditDbControl editDb = new EditDbControl();

            FieldDataAccess fieldData = new FieldDataAccess();
            string hintText = "";

            // Looks up the field's hint row for user ALL, this form, this field and the current
            // language; if no row matches, hintText stays empty and the caption is used as the
            // hint instead.
            if (fieldData.GetSQL("select * from " + AppStartup.EfldTbl + " where" +
                            " USERID=" + Sql.QuoteValue("ALL".ToUpper()) + " and" +
                            " FORM=" + Sql.QuoteValue(FrmName.ToUpper()) + " and" +
                            " FIELD=" + Sql.QuoteValue(dField.ToUpper()) + " and" +
                            " LANG=" + Sql.QuoteValue(MessageTranslator.ReadLanguage.ToUpper())
                           )
               )
            {
                hintText = fieldData.Hint;
            }

            // A USERNOTE field starts out holding the stored note text rather than a grid value.
            if (dField.ToUpper() == "USERNOTE")
            {
                string pLin = IdGenerator.GetTxt(FrmName, "UserNote", Name, AppGlobals.cUserNote, AppGlobals.AttribType.pub);
                editDb._StrVal = pLin;
            }
            // The control is attached to the panel here, so every later font, size, color and
            // position change applies to a control already on the panel.
            pnl.Controls.Add(editDb);

            // 入力データ入力欄のフォント大きさ = 初期値　の場合は
            // FontSizeDataで取得して大きさを決める
            if (FSize == 0f)
            {
                // A font size of 0 means none was given, so the global data font size is used.
                FSize = AppGlobals.FontSizeData;
            }
            // The control, its text box, its combo box and its caption label all get the same
            // size, keeping their own family and style.
            editDb.Font = new Font(editDb.Font.FontFamily, FSize, editDb.Font.Style);
            editDb.EditDbEdt0.Font = new Font(editDb.EditDbEdt0.Font.FontFamily, FSize, editDb.EditDbEdt0.Font.Style);
            editDb.EditDbCmb0.Font = new Font(editDb.EditDbCmb0.Font.FontFamily, FSize, editDb.EditDbCmb0.Font.Style);
            editDb.captionLabel.Font = new Font(editDb.captionLabel.Font.FontFamily, FSize, editDb.captionLabel.Font.Style);

            //ＩＭＥ入力制御
            editDb.ImeMode = ImeList[dField];

            // ControlText is the "no color given" marker that MakeEditDbAll passes by default.
            // ColoringEdit picks where bclr goes: 0 is the background, 1 the caption text, 2 the
            // editor text. Any other mode ignores bclr.
            if (bclr != SystemColors.ControlText)
            {
                if (ConfigSettings.ColoringEdit == 0)
                {
                    editDb._BackColor = bclr;
                    editDb.SetUserCoror = true;
                }
                else if (ConfigSettings.ColoringEdit == 1)
                {
                    editDb.captionLabel.ForeColor = bclr;
                }
                else if (ConfigSettings.ColoringEdit == 2)
                {
                    editDb._ForeColor = bclr;
                }
            }

            // Outside mode 3, fclr sets the editor text color. In mode 0 this happens only when
            // bclr was also given. Example: mode 2 with bclr blue and fclr red ends red, because
            // this step runs after the one above.
            if (ConfigSettings.ColoringEdit != 3)
            {
                if (fclr != SystemColors.ControlText)
                {
                    if (bclr != SystemColors.ControlText || ConfigSettings.ColoringEdit != 0)
                    {
                        editDb._ForeColor = fclr;
                    }
                }
            }

            // Base sizes are scaled by the data font ratio; for example, EditWidth 200 with a
            // ratio of 1.25 gives a width of 250.
            editDb.Height = Convert.ToInt32(EditHeight * AppGlobals.FontSizeRatioData);
            editDb.Width = Convert.ToInt32(EditWidth * AppGlobals.FontSizeRatioData);
            editDb._BxLeft = Convert.ToInt32(EditLeft * AppGlobals.FontSizeRatioData);

            if (DictionaryForm.Frm == OwnerFrm)       // 共通テーブル
            {
                // Width is doubled only when the owner is DictionaryForm.Frm.
                editDb.Width = editDb.Width * 2; //共通テーブルのみ２項目表示なので、横幅をMAX解像度に表示した場合を考慮し大きくする
            }
            if (HalfSize)
            {
                editDb.HalfSize = true;
            }

            // Reads the text box width after width and HalfSize are set, so the stored value
            // reflects both.
            editDb._OrgBxWidth = editDb.EditDbEdt0.Width; //テキストボックス幅をEditDBへ保存

            // Label position codes: U is Upper, W is Lower, R is Right; any other value, including
            // empty, is Left.
            if (LabelPos == "U") editDb._LblPos = AppGlobals.EditLabelPos.Upper;
            else if (LabelPos == "W") editDb._LblPos = AppGlobals.EditLabelPos.Lower;
            else if (LabelPos == "R") editDb._LblPos = AppGlobals.EditLabelPos.Right;
            else editDb._LblPos = AppGlobals.EditLabelPos.Left;

            editDb._Caption = Capt;

            //項目にマウスを合わせた際のヒントメッセージを指定
            if (SectionForm.Instance == OwnerFrm && dField == "MAIL")
            {
                // In each special case the tooltips follow one pattern: the whole control shows
                // the caption plus extra translated lines, the caption label shows the field name
                // plus the same lines, and the text box shows the caption alone.
                Hint.SetToolTip(editDb, Capt + "\r\n" + MessageTranslator.TransMsg(43023) + "\r\n" + MessageTranslator.TransMsg(42961));
                Hint.SetToolTip(editDb.captionLabel, dField + "\r\n" + MessageTranslator.TransMsg(43023) + "\r\n" + MessageTranslator.TransMsg(42961));
                Hint.SetToolTip(editDb.EditDbEdt0, Capt);
            }
            else if (OutstandingChartForm.Current == OwnerFrm && (dField == "DEFN_MF" || dField == "DEF_MAESA"))
            {
                // The two fields get different message pairs but use the same three-tooltip
                // pattern.
                if (dField == "DEFN_MF")
                {
                    Hint.SetToolTip(editDb, Capt + "\r\n" + MessageTranslator.TransMsg(42966) + "\r\n" + MessageTranslator.TransMsg(42963));
                    Hint.SetToolTip(editDb.captionLabel, dField + "\r\n" + MessageTranslator.TransMsg(42966) + "\r\n" + MessageTranslator.TransMsg(42963));
                    Hint.SetToolTip(editDb.EditDbEdt0, Capt);
                }
                if (dField == "DEF_MAESA")
                {
                    Hint.SetToolTip(editDb, Capt + "\r\n" + MessageTranslator.TransMsg(42964) + "\r\n" + MessageTranslator.TransMsg(42965));
                    Hint.SetToolTip(editDb.captionLabel, dField + "\r\n" + MessageTranslator.TransMsg(42964) + "\r\n" + MessageTranslator.TransMsg(42965));
                    Hint.SetToolTip(editDb.EditDbEdt0, Capt);
                }
            }
            else if (JikaForm.Instance == OwnerFrm && (dField == "CODE" || dField == "VENDOR"))
            {
                Hint.SetToolTip(editDb, Capt + "\r\n" + MessageTranslator.TransMsg(42997) + "\r\n" + MessageTranslator.TransMsg(42998));
                Hint.SetToolTip(editDb.captionLabel, dField + "\r\n" + MessageTranslator.TransMsg(42997) + "\r\n" + MessageTranslator.TransMsg(42998));
                Hint.SetToolTip(editDb.EditDbEdt0, Capt);
            }
            else if (DeliveryForm2.Frm == OwnerFrm && dField == "CDATE")
            {
                Hint.SetToolTip(editDb, Capt + "\r\n" + MessageTranslator.TransMsg(43185));
                Hint.SetToolTip(editDb.captionLabel, dField + "\r\n" + MessageTranslator.TransMsg(43185));
                Hint.SetToolTip(editDb.EditDbEdt0, Capt);
            }
            else if (dField == "SP_SUM_CALC")
            {
                // From here on, the field-name checks apply on any owner form, not on one specific
                // form.
                Hint.SetToolTip(editDb, Capt + "\r\n" + MessageTranslator.TransMsg(45992));
                Hint.SetToolTip(editDb.captionLabel, dField + "\r\n" + MessageTranslator.TransMsg(45992));
                Hint.SetToolTip(editDb.EditDbEdt0, Capt);
            }
            else if (dField == "ZAIK_SPSUMCALCDIFF")
            {
                Hint.SetToolTip(editDb, Capt + "\r\n" + MessageTranslator.TransMsg(45993));
                Hint.SetToolTip(editDb.captionLabel, dField + "\r\n" + MessageTranslator.TransMsg(45993));
                Hint.SetToolTip(editDb.EditDbEdt0, Capt);
            }
            else if (dField == "S_SUM_JITU0")
            {
                Hint.SetToolTip(editDb, Capt + "\r\n" + MessageTranslator.TransMsg(45994));
                Hint.SetToolTip(editDb.captionLabel, dField + "\r\n" + MessageTranslator.TransMsg(45994));
                Hint.SetToolTip(editDb.EditDbEdt0, Capt);
            }
            else if (dField == "S_SUM_TUVOL")
            {
                Hint.SetToolTip(editDb, Capt + "\r\n" + MessageTranslator.TransMsg(45995));
                Hint.SetToolTip(editDb.captionLabel, dField + "\r\n" + MessageTranslator.TransMsg(45995));
                Hint.SetToolTip(editDb.EditDbEdt0, Capt);
            }
            else if (dField == "S_SUM_CALC")
            {
                Hint.SetToolTip(editDb, Capt + "\r\n" + MessageTranslator.TransMsg(45996));
                Hint.SetToolTip(editDb.captionLabel, dField + "\r\n" + MessageTranslator.TransMsg(45996));
                Hint.SetToolTip(editDb.EditDbEdt0, Capt);
            }
            else if (dField == "P_SAKI_SUM_JITU")
            {
                Hint.SetToolTip(editDb, Capt + "\r\n" + MessageTranslator.TransMsg(45997));
                Hint.SetToolTip(editDb.captionLabel, dField + "\r\n" + MessageTranslator.TransMsg(45997));
                Hint.SetToolTip(editDb.EditDbEdt0, Capt);
            }
            else if (dField == "P_SUM_TUVOL")
            {
                Hint.SetToolTip(editDb, Capt + "\r\n" + MessageTranslator.TransMsg(45998));
                Hint.SetToolTip(editDb.captionLabel, dField + "\r\n" + MessageTranslator.TransMsg(45998));
                Hint.SetToolTip(editDb.EditDbEdt0, Capt);
            }
            else if (dField == "P_SUM_CALC")
            {
                Hint.SetToolTip(editDb, Capt + "\r\n" + MessageTranslator.TransMsg(45999));
                Hint.SetToolTip(editDb.captionLabel, dField + "\r\n" + MessageTranslator.TransMsg(45999));
                Hint.SetToolTip(editDb.EditDbEdt0, Capt);
            }
            else
            {
                // Default tooltips: caption on the control, field name on the label, and on both
                // editors the database hint if one exists, otherwise the caption.
                Hint.SetToolTip(editDb, Capt);
                Hint.SetToolTip(editDb.captionLabel, dField);

                if (hintText.isNotNull())
                {
                    Hint.SetToolTip(editDb.EditDbEdt0, hintText);
                    Hint.SetToolTip(editDb.EditDbCmb0, hintText);
                }
                else
                {
                    Hint.SetToolTip(editDb.EditDbEdt0, Capt);
                    Hint.SetToolTip(editDb.EditDbCmb0, Capt);
                }
            }

            // リストボックス型だったら、リストボックスの方のリストの中身を
            // TEditDBのヒントに転写 するように
            if (Grid.Columns[dField] is DataGridViewComboBoxColumn)
            {
                // For combo columns bound to a DataTable with a DD column, the choice list is
                // written into the editor tooltips.
                DataGridViewComboBoxColumn c4 = (DataGridViewComboBoxColumn)Grid.Columns[dField];

                if (c4.DataSource != null && c4.DataSource is DataTable)
                {
                    DataTable dt = (DataTable)c4.DataSource;

                    if (dt.Columns.Contains("DD"))
                    {
                        string s = "";

                        foreach (DataRow dr in dt.Rows)
                        {
                            // Each row adds a new line, three spaces, then "VV: DD"; rows (1, A)
                            // and (2, B) give two lines, "1: A" and "2: B".
                            s = s + "\r\n   " + dr["VV"]?.ToString() + ": " + dr["DD"]?.ToString();
                        }

                        if (s.isNotNull())
                        {
                            // A database hint takes precedence, so the list appears only when no
                            // hint row exists.
                            if (hintText.isNotNull())
                            {
                                Hint.SetToolTip(editDb.EditDbEdt0, hintText);
                                Hint.SetToolTip(editDb.EditDbCmb0, hintText);
                            }
                            else
                            {
                                // Puts a translated heading line in front of the list, below the
                                // caption.
                                s = "\r\n" + MessageTranslator.TransMsg(43467) + s;
                                Hint.SetToolTip(editDb.EditDbEdt0, Capt + s);
                                Hint.SetToolTip(editDb.EditDbCmb0, Capt + s);
                            }
                        }
                    }
                }
            }

            // Links the control back to this host, its owner form and the data field it edits.
            editDb.dataHost = this;
            editDb.OwnerForm = OwnerFrm;
            editDb._DataField = dField;


            if (Grid.Columns[dField] != null)
            {
                // Called with tpNon only to get the button type number; a value of 2 right-aligns
                // text fields that would otherwise be left-aligned.
                SetTpFromList(dField, out int SearchBtnTypeNum, TFieldTp.tpNon); //検索ボタン非表示項目設定
                                                                                 // 右寄せにする条件 文字型でも、検索ボタンを付けない場合は右寄せにしない
                if (Grid.Columns[dField].ValueType == typeof(string) || Grid.Columns[dField].ValueType.isNull() || editDb._DataField == "USERNOTE")
                {
                    if (SearchBtnTypeNum != 2)
                    {
                        editDb.EditDbEdt0.TextAlign = HorizontalAlignment.Left;
                    }
                    else
                    {
                        editDb.EditDbEdt0.TextAlign = HorizontalAlignment.Right;
                    }
                }
                else
                {
                    // Columns with a non-string value type are right-aligned.
                    editDb.EditDbEdt0.TextAlign = HorizontalAlignment.Right;
                }
            }

            if (LstMainTblField.Contains(dField) && Grid.Columns[dField] is DataGridViewTextBoxColumn &&
                (Grid.Columns[dField].ValueType == typeof(string) || Grid.Columns[dField].ValueType == typeof(decimal)) &&
                AppStartup.Teigi.GetField(MainTblStr, dField).Tp.NotIn(TFieldTp.tpDate, TFieldTp.tpDate19, TFieldTp.tpSDate, TFieldTp.tpEDate))
            {
                // Main-table string or decimal text columns that are not date types take their
                // maximum length from the grid column.
                editDb._MaxLen = (Grid.Columns[dField] as DataGridViewTextBoxColumn).MaxInputLength;
            }


            // ★★★★★★★★★★★★★★★★★
            // ★部品の検索機能付加★
            // ★★★★★★★★★★★★★★★★★
            if (SearchFieldList.ContainsKey(dField)
                || SearchFieldListOfEfld.ContainsKey(dField)
                || UserSearchFormFieldListOfEfld.ContainsKey(dField))
            {
                // When a field is in more than one search list, SearchFieldList wins, then
                // SearchFieldListOfEfld, then UserSearchFormFieldListOfEfld.
                TFrmMsgRc searchFieldValue;
                if (SearchFieldList.ContainsKey(dField)) searchFieldValue = SearchFieldList[dField];
                else if (SearchFieldListOfEfld.ContainsKey(dField)) searchFieldValue = SearchFieldListOfEfld[dField];
                else searchFieldValue = UserSearchFormFieldListOfEfld[dField];

                // Forms lists the forms where the button is suppressed; a null list means the
                // button shows on every form.
                editDb._UseSearchBtn = searchFieldValue.Forms == null || !searchFieldValue.Forms.Contains(OwnerFrm.Name);
                if (editDb._UseSearchBtn)
                {
                    // Adds the configured search key to the tooltip in angle brackets; if it
                    // prints as F4, the tip reads the message followed by " <F4>".
                    string skey = ConfigSettings.KeySearch.ToString();
                    if (skey.isNotNull()) skey = " <" + skey + ">";
                    Hint.SetToolTip(editDb.EditDbBtn0, searchFieldValue.Msg + skey);

                    editDb._SearchBtnType = AppGlobals.SearchBtnType.SearcFrm;
                }
            }
            else
            {
                //カレンダーボタンを表示する条件（日付型であればカレンダーボタンを付加する）
                TFieldTp type = AppStartup.Teigi.GetField(Database.tName, dField).Tp;
                // The list can override the field type taken from the table definition.
                type = SetTpFromList(dField, out int btnTypeNum, type);

                AppGlobals.TFieldType tf = Sql.GetFieldType(Database.Table.Columns[dField]);

                // Date-type fields, and fields listed for a calendar, get a calendar button that
                // is hooked to the text box's Enter event.
                if (type.In(TFieldTp.tpDate, TFieldTp.tpDate19, TFieldTp.tpSDate, TFieldTp.tpEDate) || CalendarBtnTypeFieldListOfEfld.Contains(dField))
                {
                    editDb._UseSearchBtn = true;
                    editDb.EditDbEdt0.Enter += new EventHandler(editDb.Calendar_tBx0_Enter);
                    editDb._SearchBtnType = AppGlobals.SearchBtnType.Calendar;
                }

                // Only non-combo columns can get the ten-key button. Because this check runs after
                // the calendar check, a numeric field that is also listed for a calendar ends with
                // _SearchBtnType set to TenKey.
                if (Grid.Columns[dField] as DataGridViewComboBoxColumn == null)
                {
                    if (tf.In(AppGlobals.TFieldType.ftInteger, AppGlobals.TFieldType.ftDecimal, AppGlobals.TFieldType.ftDouble, AppGlobals.TFieldType.ftFloat) || //数値項目
                        TenKeyBtnTypeFieldListOfEfld.Contains(dField))//汎用テーブルで指定した項目に10key検索ボタンを表示
                    {
                        editDb._UseSearchBtn = true;
                        editDb.EditDbEdt0.Enter += new EventHandler(editDb.TenKey_tBx0_Enter);
                        editDb._SearchBtnType = AppGlobals.SearchBtnType.TenKey;
                    }

                }
            }


            // Display order is the field's position in the field string, counted from 0.
            editDb._DspOrder = i;

            editDb._Max = 0;
            editDb._Min = 0;

            // Min, max and the pull-down list start cleared; SetPulDownList fills combo lists
            // later.
            editDb._PullDownList = "";
            editDb.Location = new Point(left, top);

            // The control name is the host name, an underscore and the field, e.g. host Dh1 and
            // field CNO give Dh1_CNO; 30 is only the builder's starting capacity.
            StringBuilder nameBuilder = new StringBuilder(Name, 30);
            nameBuilder.Append("_");
            nameBuilder.Append(dField);
            editDb.Name = nameBuilder.ToString();

            if (RowCount > 1)
            {
                // A row count of 1 or less leaves the control's own default.
                editDb._RowCount = RowCount;
            }

            //タブオーダーは残して置く。
            if (tab == -1)
            {
                //-1 = ALL の場合に、9999になるようにした。
                tab = 9999;
            }
            // A tab value of -1 has been turned into 9999, so such controls come last in tab
            // order.
            editDb.TabIndex = tab;

            //レイアウトテーブルを参照して、位置・サイズの決定をおこなう。
            if (XyWhList != null && XyWhList.ContainsKey(editDb._DataField))
            {
                // The saved layout holds left, top, width and height, read in that order. It must
                // be applied after the scaled size and location above, because it overrides them.
                string wrk = XyWhList[editDb._DataField];
                editDb.Left = Messenger.CutInt(ref wrk);
                editDb.Top = Messenger.CutInt(ref wrk);
                editDb.Width = Messenger.CutInt(ref wrk);
                editDb.Height = Messenger.CutInt(ref wrk);
            }

            Form ownerForm = pnl.FindForm();

            if (ownerForm is DataEntryForm)
            {
                // Validation is wired only when the panel sits on a DataEntryForm.
                editDb.Validating += new CancelEventHandler(((DataEntryForm)ownerForm).TEditDB_Validating);
            }
        }
        #endregion

        // ★汎用テーブル★
        public int MakeEditDbAll(Control pnl, ToolTip Hint,
                                  string FldStr, string TabStr, string CaptStr, string ZokuStr)
        {
            // ACnt starts at -1 so the first field gets index 0. It counts every field, including
            // hidden ones.
            int ACnt = -1;
            int BTab;
            // Every control uses left 20. LTop starts at -20 and grows by 25 per field, so tops
            // run 5, 30, 55 and so on, and a hidden field still uses up its row.
            int CTop = 20;
            int LTop = -20;
            int Ln = 0;


            float CFsiz;
            string AFld; // "FENA,CNO,.." 等のあらわすもの
            string xStr; // 色などを入れるもの
            string HZok; // ヘッダを入れるもの
            string yTmp; // 使用しない
            string x; // 色
            string AYxi; // フォントサイズ
            int AYzk; // IMEモード
            string TabWrk = TabStr;

            string BCol = ""; // ラベル位置
            string FCol = ""; // 「H」ならば半分サイズ



            // ユーザ単位DB項目再配置XYWH
            SortedList<string, string> XyWhList = new SortedList<string, string>();

            // With FixEditDB on, the per-user layout rows for this form and host are loaded in
            // INTVAL order. SortedList.Add needs each CKEY to be distinct.
            if (ConfigSettings.FixEditDB)
            {
                ContData puk = new ContData();

                if (puk.GetSQL("select CKEY,TEXTVAL from " + AppStartup.ContTbl
                        + " where USERID=" + Sql.QuoteValue(AppGlobals.MyUserID)
                        + " and SECTION=" + Sql.QuoteValue(FrmName)
                        + " and ENTRY=" + Sql.QuoteValue((Name + "Meis").ToUpper())
                        + " order by INTVAL", false))
                {
                    // do-while reads the row GetSQL already loaded before calling Next for the
                    // rest.
                    do
                    {
                        XyWhList.Add(puk.CKey, puk.TextVal);
                    } while (puk.Next());
                }
            }


            #region ZokuseiStr解析
            Color fColor;
            Color wColor;
            SortedList<string, string> zokuseiList;

            fColor = SystemColors.ControlText;
            wColor = SystemColors.ControlText;

            string wrk;
            zokuseiList = new SortedList<string, string> { };
            // Each entry is FIELD=value. A trailing semicolon is dropped and the field name is
            // upper-cased. Entries missing a name or value are skipped, and only the first entry
            // for a field is kept.
            while (ZokuStr.isNotNull())
            {
                wrk = Messenger.CutStr(ref ZokuStr);
                AFld = Messenger.CutStr("=", ref wrk, false).ToUpper();

                if (wrk.EndsWith(";"))
                    wrk = wrk.Substr(0, wrk.Length - 1);

                if (AFld.isNotNull() && wrk.isNotNull() && !zokuseiList.ContainsKey(AFld))
                {
                    zokuseiList.Add(AFld, wrk);
                }
            }
            #endregion


            // The field, tab and caption strings are consumed in step, one item each per pass, so
            // the items in all three must be in the same order.
            while (FldStr != "")
            {
                ACnt++;
                LTop = LTop + 25;

                AFld = Messenger.CutStr(",", ref FldStr, false);
                BTab = Messenger.CutInt(ref TabWrk); //テーブルの配置順

                // Unpacks the field's attributes: two colors, row count, label position, half-size
                // flag, font size and IME mode.
                ColumnHelper.GetZokusei(zokuseiList, AFld, out xStr, out x, out Ln, out BCol, out FCol,
                    out AYxi, out yTmp, out AYzk);

                // A font size attribute is used only when it converts to a positive number;
                // otherwise the global data size applies.
                if (AYxi.isNotNull() && Messenger.ConvD(AYxi) > 0)
                {
                    CFsiz = (float)Messenger.ConvDbl(AYxi);
                }
                else
                {
                    CFsiz = AppGlobals.FontSizeData;
                }


                HZok = Messenger.CutStr(ref CaptStr);
                // Must run before MakeEditDB, which reads this field's entry from ImeList.
                MentImeList(zokuseiList, AFld, AYzk);

                // 枠線の色を作る --- ここから ---
                if (xStr.isNotNull())
                {
                    // Colors are stored as Win32 integers; for example, 255 gives red. fColor is
                    // passed as the background argument and wColor as the foreground argument.
                    fColor = ColorTranslator.FromWin32(Convert.ToInt32(xStr));
                }
                else
                {
                    fColor = SystemColors.ControlText;
                }

                if (x.isNotNull())
                {
                    wColor = ColorTranslator.FromWin32(Convert.ToInt32(x));
                }
                else
                {
                    wColor = SystemColors.ControlText;
                }
                // 枠線の色を作る --- ここまで ---


                if (TabStr.isNull())
                {  // 汎用テーブルに指定が無かったら、取敢えず配置順で。
                    // Without a tab string, tab order follows field order.
                    BTab = ACnt;
                }

                // Fields in NoDispList get no control, yet they are still counted and still take
                // up a row.
                if (!NoDispList.Contains(AFld))
                {
                    // 特定画面では TREE・LVLnn 項目の入力欄は作らない
                    if (!((Form)OwnerFrm).In(new Form[] { BomDetailForm.CurrentForm, BomMasterForm.Instance, ItemDetailForm.Instance, ItemMasterForm.Current })
                        || AFld != "TREE" && (!AFld.StartsWith("LVL") || AFld.Length != 5))
                    {
                        // On the four BOM and item forms, the TREE field and five-letter LVL
                        // fields get no control; on other forms every displayed field does.
                        MakeEditDB(pnl, Hint,
                                    ACnt, BTab, AFld, HZok, CTop, LTop, Ln,
                                    BCol, FCol == "H", CFsiz,
                                    fColor, wColor, XyWhList);
                    }
                }
            }

            // Returns the number of fields parsed, hidden ones included.
            return ACnt + 1;
        }

        /// <summary>
        /// Resets direct child controls to the unscaled base sizes, without the font ratio or
        /// doubling that MakeEditDB applies.
        /// </summary>
        public void SetEditDBWidth(Control Pnl)
        {
            foreach (Control bon in Pnl.Controls)
            {
                if (bon is EditDbControl)
                {
                    ((bon as EditDbControl).Width) = EditWidth;
                    (bon as EditDbControl).Height = EditHeight;
                    (bon as EditDbControl)._BxLeft = EditLeft;
                }
            }
        }

        public void MentImeList(SortedList<string, string> ZSList, string Fld, int imeMode)
        {
            // When the attribute list has no entry for the field, the IME value from the table
            // definition replaces the one passed in. A null list keeps the passed value.
            if (ZSList.isNotNull() && !ZSList.ContainsKey(Fld))
            {
                ImeMode? fieldIme = AppStartup.Teigi.GetField(MainTblStr, Fld).Ime; //データベースに格納されているimeの値
                imeMode = Messenger.ConvI(fieldIme);
            }

            // The first entry stored for a field is kept; later calls for the same field do
            // nothing.
            if (!ImeList.ContainsKey(Fld))
            {
                // When IME control is off or the language is not in the IME set, the result is
                // NoControl. Values other than 0, 1 and 2 also give NoControl.
                ImeMode r = ImeMode.NoControl;
                //IMEの設定がONならば、固定ON固定OFF使い分けるならば。
                if (ConfigSettings.IMEOn == ImeMode.On &&
                    ConfigSettings.MyLanguage.In(AppGlobals.UseImeLangSet))
                {
                    //データベースから取得したimemodeの値で分岐を分ける
                    switch (imeMode)
                    {
                        case 0:
                            r = ImeMode.NoControl; //NoControl:IMEを通常のON/OFFで使用する
                            break;
                        case 1:
                            r = ImeMode.On;        //On:IMEを使用状態にする
                            break;
                        case 2:
                            r = ImeMode.Off;       //Off:IMEを使用不可能状態にする
                            break;
                    }
                }
                ImeList.Add(Fld, r);
            }
        }

        /// <summary>
        /// Reads the input as repeated field=value items closed by the separator marker. Only the
        /// field name is used; the value text is cut out and discarded.
        /// </summary>
        public void SetPulDownList(Dictionary<string, EditDbControl> Dict, string str)
        {
            while (str.isNotNull())
            {
                string xFld = Messenger.CutStr("=", ref str, false).ToUpper();
                Messenger.CutStr("////--<Kugiri>--////,", ref str, false);

                if (Dict.ContainsKey(xFld)
                    && Grid.Columns[xFld] as DataGridViewComboBoxColumn != null)
                {
                    // Only fields that have a control in Dict and a combo column in the grid get
                    // their list copied from that column.
                    TComboBox lBox = Dict[xFld].EditDbCmb0;

                    ColumnHelper.AddDDListFromGridCBox(ref lBox,
                        Grid.Columns[xFld] as DataGridViewComboBoxColumn);
                }
            }
        }

        public void SetMeiPnl(string FrmName, System.Windows.Forms.Panel Pnl)
        {
            // Hosts without a detail panel get no controls.
            if (MeisaiPanel == null)
                return;

            DataHouseControl Dh = this;
            ToolTip Hint = OwnerFrm.Hint00;

            //GridViewに配置されているフィールド（GrdFieldStr）・タブオーダー（TabOrderStr）・見出し（GrdCaptnStr）を格納
            tBxCount = MakeEditDbAll(Pnl, Hint,
                                    Dh.GrdFieldStr, Dh.TabOrderStr,
                                    Dh.GrdCaptnStr.Replace("[CrLf]", "/"),
                                    Dh.ZokuseiStr);
            // Runs after the controls exist, since MakeDict scans the panel for them.
            MakeDict(Pnl, Dh.Dict);

            //ドロップダウン設定があればリストに格納
            if (ConfigSettings.UseDropDownList)
            {
                SetPulDownList(Dh.Dict, DropDownStr);
            }
        }

        /// <summary>
        /// Dictプロパティの設定
        /// </summary>
        public void MakeDict(System.Windows.Forms.Panel pnl, Dictionary<string, EditDbControl> Dict)
        {
            // Dict is built only once; a filled Dict is left as it is.
            if (Dict.Count > 0)
                return;

            Dict.Clear();

            string lDFld = "";
            foreach (Control lCtl in pnl.Controls)
            {
                if (lCtl is EditDbControl)
                {
                    EditDbControl lTFD = ((EditDbControl)lCtl);
                    if (!lTFD._DataField.isNull())
                    {
                        lDFld = lTFD._DataField;
                        if (!Dict.ContainsKey(lDFld.ToUpper()))
                        {
                            // Keys are upper-cased field names, and the first control found for a
                            // field wins.
                            Dict.Add(lDFld.ToUpper(), lTFD);
                        }
                    }
                }
            }

            // A control gets its field type only when a table column name exactly matches its
            // upper-case key.
            foreach (DataColumn lDCol in Database.Table.Columns)
            {
                if (Dict.ContainsKey(lDCol.ColumnName))
                {
                    Dict[lDCol.ColumnName]._FieldType = Sql.GetFieldType(lDCol);
                }
            }
        }
        #endregion

        #region データハウスⅡ
        // ★汎用テーブル★
        public void _MeisaiHyouji(DataHouseControl Dh)
        {
            // Needs a current row and at least one table row; otherwise the controls are cleared.
            if (Dh.Grid.CurrentRow != null && Dh.Grid.CurrentRow.Cells != null
                && Database.Table.Rows.Count > 0)
            {
                // The grid row index is used directly as the table row index, so grid and table
                // order must match.
                if (Database.Table.Rows[Grid.CurrentRow.Index].RowState
                    == DataRowState.Detached)
                    return;

                if (OwnerFrm == ReplacementForm.Instance && Dh.GridPanel == null)
                {
                    //受注明細表示は、全部出来ないとダメ。
                    return;
                }

                // On these entry forms, forced cell formatting is switched on while values are
                // copied and switched off afterwards.
                if (OwnerFrm.In(InputForm.Current, InputMainForm.Instance, InputForm2.Instance,
                                ASingForm.Instance, ReceiptEntryForm.Instance, PickActForm.Instance, AccountsPayableForm.Instance, PaymentEntryForm.Instance))
                {
                    Dh.ForceCellFormatingFlg = true;
                }

                string cwrk = "";
                for (int i = 0; i < Dh.Grid.CurrentRow.Cells.Count; i++)
                {
                    // Cells are matched to controls by upper-case DataPropertyName; USERNOTE keeps
                    // its own text.
                    DataGridViewCell lCel = Dh.Grid.CurrentRow.Cells[i];
                    cwrk = lCel.OwningColumn.DataPropertyName.ToUpper();

                    if (cwrk != "USERNOTE" && Dh.Dict.ContainsKey(cwrk))
                    {
                        EditDbControl tew = Dh.Dict[cwrk];
                        // Keeps a link to the cell so the control can refer back to it.
                        tew.cell = lCel;    //セルの情報を転入

                        if (Database.Table.Rows[Dh.Grid.CurrentRow.Index].RowState != DataRowState.Deleted)
                        {
                            // A deleted row shows empty controls; any other row shows each cell's
                            // formatted text.
                            tew._StrVal = lCel.FormattedValue.ToString();  //行表示

                            // These five fields are always right-aligned, whatever alignment
                            // MakeEditDB chose.
                            if (cwrk.In(new string[] { "HACHUUGAKU", "STIMEVOL","TAXGAKU" ,"DIFFTIME"
                                ,"DIFFGAKU"}))
                            {
                                tew.EditDbEdt0.TextAlign = HorizontalAlignment.Right;
                            }
                            tew.dataHost = Dh;
                        }
                        else
                        {
                            tew._StrVal = "";
                        }

                        // For controls not read-only from the start, read-only state follows the
                        // cell: the ReadOnlyForeColor text color gives a read-only control with
                        // the read-only background, and anything else gives an editable white one.
                        if (!tew._OrgReadOnly) //元が読取専用だったら、色を変える必要はないよ。
                        {
                            if (lCel.Style.ForeColor == AppGlobals.ReadOnlyForeColor)
                            {
                                tew._BackColor = AppGlobals.ReadOnlyColor;
                                tew._ReadOnly = true;
                            }
                            else
                            {
                                tew._BackColor = Color.White;
                                tew._ReadOnly = false;
                            }
                        }

                        // The shown value becomes the baseline, so changes are measured from this
                        // row's value.
                        if (tew.OrgStrVal != tew._StrVal)
                        {
                            tew.OrgStrVal = tew._StrVal;
                        }
                    }
                }

                if (OwnerFrm.In(InputForm.Current, InputMainForm.Instance, InputForm2.Instance,
                                ASingForm.Instance, ReceiptEntryForm.Instance, PickActForm.Instance, PaymentEntryForm.Instance))
                {
                    Dh.ForceCellFormatingFlg = false;
                }
            }
            else
            {
                Dh.MeisaiClear();
            }

            // Reached after either branch; the early returns above skip it.
            SetRequiredColor(true);
        }


        /// <summary>
        /// 明細のデータを表示する
        /// </summary>
        /// <param name="RowID"></param>
        public void MeisaiHyouji(int RowID)
        {
            //表示が終わったら、Modifiedへ戻す
            bool lmod = Modified;

            // Modified is restored in finally, so showing a row never changes the modified state,
            // even on return or error.
            try
            {
                //・明細表示対象でない
                //・内部の初期化ができてない
                if (MeisaiPanel == null || SkipMeisaiHyoujiFlg || Dict == null || Dict.Count == 0)
                    return;

                // 複数画面で表示しているものは、表示の切り替えを行わない。
                if (!OwnerFrm.In(TranReadForm.MainForm, TranWriteForm.Instance) ||
                    OwnerFrm.ActiveDh == this)
                {
                    // On the two Tran forms, only the active host refreshes its panel; other forms
                    // always refresh.
                    _MeisaiHyouji(this);
                }
            }
            catch (Exception ERW)
            {
                // Errors are reported and swallowed, so the caller continues.
                AppStartup.Err.Show("DataHouse no MeisiHyouji de Err ga hassei simasita", ERW);
                return;
            }
            finally
            {
                Modified = lmod;
            }
        }

        public void MeisaiHyouji()
        {
            if (Grid != null && Grid.CurrentRow != null)
            {
                // Shows the current row, and does nothing when there is no grid or no current row.
                MeisaiHyouji(Grid.CurrentRow.Index);
            }
        }

        /// <summary>
        /// Clears the baseline, the value and the cell link of every control that matches a grid
        /// column, leaving USERNOTE as it is.
        /// </summary>
        public void MeisaiClear()
        {
            string cwrk = "";
            for (int i = 0; i < Grid.ColumnCount; i++)
            {
                cwrk = Grid.Columns[i].DataPropertyName.ToUpper();

                if (cwrk != "USERNOTE" && Dict.ContainsKey(cwrk))
                {
                    Dict[cwrk].OrgStrVal = "";
                    Dict[cwrk]._StrVal = null;
                    Dict[cwrk].cell = null;
                }
            }
        }

        #region イベント

        public void On_g_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Refreshes the panel first, then sets the grid IME mode from the entered column's
            // name, falling back to NoControl.
            MeisaiHyouji(e.RowIndex);

            if (MainTblStr.isNotNull() && isTxTable)
            {
                string fName = Grid.CurrentCell.OwningColumn.Name;
                if (ImeList.ContainsKey(fName))
                {
                    Grid.ImeMode = ImeList[fName];
                }
                else
                {
                    Grid.ImeMode = ImeMode.NoControl;
                }
            }

            // Runs for every cell enter, whatever the table type.
            ShowRealValOnFooter();
        }

        private void UpdateEditFieldCaption(object sender, EventArgs e)
        {
            try
            {
                // Shows the current column's header text in EditField, except for the SKUBU column
                // on the MRP form.
                if (Grid.CurrentCell != null)
                {
                    //「エディットフィールドテキストボックス」に現在フォーカスがあるフィールドのヘッダーのテキストを入力
                    if (OwnerFrm != MrpForm.Instance || Grid.Columns[Grid.CurrentCell.ColumnIndex].DataPropertyName != "SKUBU")
                    {
                        EditField.Text = Grid.Columns[Grid.CurrentCell.ColumnIndex].HeaderText;
                    }
                }
            }
            catch (Exception ERX)
            {
                // Errors are shown with a translated message instead of being thrown.
                AppStartup.Err.Show(MessageTranslator.TransMsg(30013), ERX);
            }
        }

        /// <summary>
        /// Empty handler; attaching it adds no behavior.
        /// </summary>
        private void DoNothing(object sender, EventArgs e)
        {
        }
        #endregion

        #endregion
    }
}
