using System.Linq;

namespace AlneNix
{
    public partial class AppUtilities
    {
        private DialogButton ShowInputQuery(InputQueryForm dsp, DialogButton[] Btns)
        {
            if (AppGlobals.AutoTask.On)
            {
                string macroBtn;
                ReadMacroIQ(dsp, out macroBtn);
                if (TextExtensions.isNotNull(macroBtn))
                {
                    return ParseDialogButton(macroBtn);
                }
                dsp.UInputQuery_Load(null, null);
                DialogButton autoBtn = DialogButton.Unknown;
                if (TextExtensions.isNotNull(AppGlobals.AutoTask.Btn))
                {
                    autoBtn = ParseDialogButton(AppGlobals.AutoTask.Btn);
                }
                else if (Btns.Contains(DialogButton.Yes))
                {
                    autoBtn = DialogButton.Yes;
                }
                else if (Btns.Contains(DialogButton.OK))
                {
                    autoBtn = DialogButton.OK;
                }
                else if (Btns.Contains(DialogButton.Jikkou))
                {
                    autoBtn = DialogButton.Jikkou;
                }
                if (autoBtn != DialogButton.Unknown)
                {
                    dsp.SetResult(autoBtn);
                    AppGlobals.AutoTask.Btn = "";
                    return autoBtn;
                }
            }
            dsp.ShowDialog();
            return dsp.ResultBtn;
        }

        public DialogButton InputQuery(string Header, string HeaderTitle, DialogButton[] Btns, string _Title, string _Msg, object _Def, TIQType _IQType, string _PropertyName, out TResultRc Result, System.Drawing.Icon _Icon = null)
        {
            InputQueryRequest[] IQRc = new InputQueryRequest[] { new InputQueryRequest(_Title, _Msg, _Def, _IQType, _PropertyName) };
            InputQueryForm dsp = new InputQueryForm(Header, HeaderTitle, Btns, IQRc, _Icon, DialogButton.Yes);
            DialogButton btn = ShowInputQuery(dsp, Btns);
            Result = dsp.ResultAry[0];
            return btn;
        }

        public DialogButton InputQuery(string Header, string HeaderTitle, DialogButton[] Btns, string _Title, string _Msg, object _Def, TIQType _IQType, out TResultRc[] Result, System.Drawing.Icon _Icon = null)
        {
            InputQueryRequest[] IQRc = new InputQueryRequest[] { new InputQueryRequest(_Title, _Msg, _Def, _IQType, "") };
            InputQueryForm dsp = new InputQueryForm(Header, HeaderTitle, Btns, IQRc, _Icon, DialogButton.Yes);
            DialogButton btn = ShowInputQuery(dsp, Btns);
            Result = dsp.ResultAry;
            return btn;
        }

        public DialogButton InputQuery(string Header, string HeaderTitle, DialogButton[] Btns, string _Title, string _Msg, object _Def, TIQType _IQType, string _PropertyName, out TResultRc[] Result, System.Drawing.Icon _Icon = null)
        {
            InputQueryRequest[] IQRc = new InputQueryRequest[] { new InputQueryRequest(_Title, _Msg, _Def, _IQType, _PropertyName) };
            InputQueryForm dsp = new InputQueryForm(Header, HeaderTitle, Btns, IQRc, _Icon, DialogButton.Yes);
            DialogButton btn = ShowInputQuery(dsp, Btns);
            Result = dsp.ResultAry;
            return btn;
        }

        public DialogButton InputQuery(string Header, string HeaderTitle, DialogButton[] Btns, string _Title1, string _Msg1, object _Def1, TIQType _IQType1, string _Title2, string _Msg2, object _Def2, TIQType _IQType2, out TResultRc[] Result, System.Drawing.Icon _Icon = null)
        {
            InputQueryRequest[] IQRc = new InputQueryRequest[] { new InputQueryRequest(_Title1, _Msg1, _Def1, _IQType1, ""), new InputQueryRequest(_Title2, _Msg2, _Def2, _IQType2, "") };
            InputQueryForm dsp = new InputQueryForm(Header, HeaderTitle, Btns, IQRc, _Icon, DialogButton.Yes);
            DialogButton btn = ShowInputQuery(dsp, Btns);
            Result = dsp.ResultAry;
            return btn;
        }

        public DialogButton InputQuery(string Header, string HeaderTitle, DialogButton[] Btns, string _Title1, string _Msg1, object _Def1, TIQType _IQType1, string _PropertyName1, string _Title2, string _Msg2, object _Def2, TIQType _IQType2, string _PropertyName2, out TResultRc[] Result, System.Drawing.Icon _Icon = null)
        {
            InputQueryRequest[] IQRc = new InputQueryRequest[] { new InputQueryRequest(_Title1, _Msg1, _Def1, _IQType1, _PropertyName1), new InputQueryRequest(_Title2, _Msg2, _Def2, _IQType2, _PropertyName2) };
            InputQueryForm dsp = new InputQueryForm(Header, HeaderTitle, Btns, IQRc, _Icon, DialogButton.Yes);
            DialogButton btn = ShowInputQuery(dsp, Btns);
            Result = dsp.ResultAry;
            return btn;
        }

        public DialogButton InputQuery(string Header, string HeaderTitle, DialogButton[] Btns, string _Title1, string _Msg1, object _Def1, TIQType _IQType1, string _Title2, string _Msg2, object _Def2, TIQType _IQType2, string _Title3, string _Msg3, object _Def3, TIQType _IQType3, out TResultRc[] Result, System.Drawing.Icon _Icon = null)
        {
            InputQueryRequest[] IQRc = new InputQueryRequest[] { new InputQueryRequest(_Title1, _Msg1, _Def1, _IQType1, ""), new InputQueryRequest(_Title2, _Msg2, _Def2, _IQType2, ""), new InputQueryRequest(_Title3, _Msg3, _Def3, _IQType3, "") };
            InputQueryForm dsp = new InputQueryForm(Header, HeaderTitle, Btns, IQRc, _Icon, DialogButton.Yes);
            DialogButton btn = ShowInputQuery(dsp, Btns);
            Result = dsp.ResultAry;
            return btn;
        }

        public DialogButton InputQuery(string Header, string HeaderTitle, DialogButton[] Btns, string _Title1, string _Msg1, object _Def1, TIQType _IQType1, string _PropertyName1, string _Title2, string _Msg2, object _Def2, TIQType _IQType2, string _PropertyName2, string _Title3, string _Msg3, object _Def3, TIQType _IQType3, string _PropertyName3, out TResultRc[] Result, System.Drawing.Icon _Icon = null)
        {
            InputQueryRequest[] IQRc = new InputQueryRequest[] { new InputQueryRequest(_Title1, _Msg1, _Def1, _IQType1, _PropertyName1), new InputQueryRequest(_Title2, _Msg2, _Def2, _IQType2, _PropertyName2), new InputQueryRequest(_Title3, _Msg3, _Def3, _IQType3, _PropertyName3) };
            InputQueryForm dsp = new InputQueryForm(Header, HeaderTitle, Btns, IQRc, _Icon, DialogButton.Yes);
            DialogButton btn = ShowInputQuery(dsp, Btns);
            Result = dsp.ResultAry;
            return btn;
        }

        public DialogButton InputQuery(string Header, string HeaderTitle, DialogButton[] Btns, string _Title1, string _Msg1, object _Def1, TIQType _IQType1, string _Title2, string _Msg2, object _Def2, TIQType _IQType2, string _Title3, string _Msg3, object _Def3, TIQType _IQType3, string _Title4, string _Msg4, object _Def4, TIQType _IQType4, out TResultRc[] Result, System.Drawing.Icon _Icon = null)
        {
            InputQueryRequest[] IQRc = new InputQueryRequest[] { new InputQueryRequest(_Title1, _Msg1, _Def1, _IQType1, ""), new InputQueryRequest(_Title2, _Msg2, _Def2, _IQType2, ""), new InputQueryRequest(_Title3, _Msg3, _Def3, _IQType3, ""), new InputQueryRequest(_Title4, _Msg4, _Def4, _IQType4, "") };
            InputQueryForm dsp = new InputQueryForm(Header, HeaderTitle, Btns, IQRc, _Icon, DialogButton.Yes);
            DialogButton btn = ShowInputQuery(dsp, Btns);
            Result = dsp.ResultAry;
            return btn;
        }

        public DialogButton InputQuery(string Header, string HeaderTitle, DialogButton[] Btns, string _Title1, string _Msg1, object _Def1, TIQType _IQType1, string _PropertyName1, string _Title2, string _Msg2, object _Def2, TIQType _IQType2, string _PropertyName2, string _Title3, string _Msg3, object _Def3, TIQType _IQType3, string _PropertyName3, string _Title4, string _Msg4, object _Def4, TIQType _IQType4, string _PropertyName4, out TResultRc[] Result, System.Drawing.Icon _Icon = null)
        {
            InputQueryRequest[] IQRc = new InputQueryRequest[] { new InputQueryRequest(_Title1, _Msg1, _Def1, _IQType1, _PropertyName1), new InputQueryRequest(_Title2, _Msg2, _Def2, _IQType2, _PropertyName2), new InputQueryRequest(_Title3, _Msg3, _Def3, _IQType3, _PropertyName3), new InputQueryRequest(_Title4, _Msg4, _Def4, _IQType4, _PropertyName4) };
            InputQueryForm dsp = new InputQueryForm(Header, HeaderTitle, Btns, IQRc, _Icon, DialogButton.Yes);
            DialogButton btn = ShowInputQuery(dsp, Btns);
            Result = dsp.ResultAry;
            return btn;
        }

        public DialogButton InputQuery(string Header, string HeaderTitle, DialogButton[] Btns, string _Title1, string _Msg1, object _Def1, TIQType _IQType1, string _Title2, string _Msg2, object _Def2, TIQType _IQType2, string _Title3, string _Msg3, object _Def3, TIQType _IQType3, string _Title4, string _Msg4, object _Def4, TIQType _IQType4, string _Title5, string _Msg5, object _Def5, TIQType _IQType5, out TResultRc[] Result, System.Drawing.Icon _Icon = null)
        {
            InputQueryRequest[] IQRc = new InputQueryRequest[] { new InputQueryRequest(_Title1, _Msg1, _Def1, _IQType1, ""), new InputQueryRequest(_Title2, _Msg2, _Def2, _IQType2, ""), new InputQueryRequest(_Title3, _Msg3, _Def3, _IQType3, ""), new InputQueryRequest(_Title4, _Msg4, _Def4, _IQType4, ""), new InputQueryRequest(_Title5, _Msg5, _Def5, _IQType5, "") };
            InputQueryForm dsp = new InputQueryForm(Header, HeaderTitle, Btns, IQRc, _Icon, DialogButton.Yes);
            DialogButton btn = ShowInputQuery(dsp, Btns);
            Result = dsp.ResultAry;
            return btn;
        }

        public DialogButton InputQuery(string Header, string HeaderTitle, DialogButton[] Btns, string _Title1, string _Msg1, object _Def1, TIQType _IQType1, string _PropertyName1, string _Title2, string _Msg2, object _Def2, TIQType _IQType2, string _PropertyName2, string _Title3, string _Msg3, object _Def3, TIQType _IQType3, string _PropertyName3, string _Title4, string _Msg4, object _Def4, TIQType _IQType4, string _PropertyName4, string _Title5, string _Msg5, object _Def5, TIQType _IQType5, string _PropertyName5, out TResultRc[] Result, System.Drawing.Icon _Icon = null)
        {
            InputQueryRequest[] IQRc = new InputQueryRequest[] { new InputQueryRequest(_Title1, _Msg1, _Def1, _IQType1, _PropertyName1), new InputQueryRequest(_Title2, _Msg2, _Def2, _IQType2, _PropertyName2), new InputQueryRequest(_Title3, _Msg3, _Def3, _IQType3, _PropertyName3), new InputQueryRequest(_Title4, _Msg4, _Def4, _IQType4, _PropertyName4), new InputQueryRequest(_Title5, _Msg5, _Def5, _IQType5, _PropertyName5) };
            InputQueryForm dsp = new InputQueryForm(Header, HeaderTitle, Btns, IQRc, _Icon, DialogButton.Yes);
            DialogButton btn = ShowInputQuery(dsp, Btns);
            Result = dsp.ResultAry;
            return btn;
        }

        public DialogButton InputQuery(string Header, string HeaderTitle, DialogButton[] Btns, string _Title1, string _Msg1, object _Def1, TIQType _IQType1, string _Title2, string _Msg2, object _Def2, TIQType _IQType2, string _Title3, string _Msg3, object _Def3, TIQType _IQType3, string _Title4, string _Msg4, object _Def4, TIQType _IQType4, string _Title5, string _Msg5, object _Def5, TIQType _IQType5, string _Title6, string _Msg6, object _Def6, TIQType _IQType6, out TResultRc[] Result, System.Drawing.Icon _Icon = null)
        {
            InputQueryRequest[] IQRc = new InputQueryRequest[] { new InputQueryRequest(_Title1, _Msg1, _Def1, _IQType1, ""), new InputQueryRequest(_Title2, _Msg2, _Def2, _IQType2, ""), new InputQueryRequest(_Title3, _Msg3, _Def3, _IQType3, ""), new InputQueryRequest(_Title4, _Msg4, _Def4, _IQType4, ""), new InputQueryRequest(_Title5, _Msg5, _Def5, _IQType5, ""), new InputQueryRequest(_Title6, _Msg6, _Def6, _IQType6, "") };
            InputQueryForm dsp = new InputQueryForm(Header, HeaderTitle, Btns, IQRc, _Icon, DialogButton.Yes);
            DialogButton btn = ShowInputQuery(dsp, Btns);
            Result = dsp.ResultAry;
            return btn;
        }

        public DialogButton InputQuery(string Header, string HeaderTitle, DialogButton[] Btns, string _Title1, string _Msg1, object _Def1, TIQType _IQType1, string _PropertyName1, string _Title2, string _Msg2, object _Def2, TIQType _IQType2, string _PropertyName2, string _Title3, string _Msg3, object _Def3, TIQType _IQType3, string _PropertyName3, string _Title4, string _Msg4, object _Def4, TIQType _IQType4, string _PropertyName4, string _Title5, string _Msg5, object _Def5, TIQType _IQType5, string _PropertyName5, string _Title6, string _Msg6, object _Def6, TIQType _IQType6, string _PropertyName6, out TResultRc[] Result, System.Drawing.Icon _Icon = null)
        {
            InputQueryRequest[] IQRc = new InputQueryRequest[] { new InputQueryRequest(_Title1, _Msg1, _Def1, _IQType1, _PropertyName1), new InputQueryRequest(_Title2, _Msg2, _Def2, _IQType2, _PropertyName2), new InputQueryRequest(_Title3, _Msg3, _Def3, _IQType3, _PropertyName3), new InputQueryRequest(_Title4, _Msg4, _Def4, _IQType4, _PropertyName4), new InputQueryRequest(_Title5, _Msg5, _Def5, _IQType5, _PropertyName5), new InputQueryRequest(_Title6, _Msg6, _Def6, _IQType6, _PropertyName6) };
            InputQueryForm dsp = new InputQueryForm(Header, HeaderTitle, Btns, IQRc, _Icon, DialogButton.Yes);
            DialogButton btn = ShowInputQuery(dsp, Btns);
            Result = dsp.ResultAry;
            return btn;
        }
    }
}
