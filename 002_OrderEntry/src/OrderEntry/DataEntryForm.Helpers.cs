using System;
using AlneNix;

namespace OrderEntry
{
    public partial class DataEntryForm
    {
        /// <summary>
        /// State of BindUserButtons: shows or drops each user filter button of the data source's
        /// BarUser by its MySelect setting.
        /// </summary>
        private sealed class ToolbarItemFilter
        {
            public DataEntryForm owner;

            public DataHouseControl dataSource;

            public bool isValid;

            /// <summary>
            /// The setting holds caption, field, an ignored value and operator, cut off in that
            /// order. The button is removed from BarUser unless every part is usable; otherwise it
            /// takes the caption and is listed as visible.
            /// </summary>
            internal void FilterToolbarItem(string definition, MacroButton button)
            {
                string caption = owner.UiMessages.CutStr(ref definition);
                string field = owner.UiMessages.CutStr(ref definition);
                owner.UiMessages.CutStr(ref definition);
                string operation = owner.UiMessages.CutStr(ref definition);
                string resolved = owner.CycleGridField(dataSource, ref field);
                isValid = true;
                // The field counts as present if either the raw name or the resolved name exists.
                if (!dataSource.Database.FieldExist(field))
                {
                    isValid = false;
                    if (dataSource.Database.FieldExist(resolved))
                    {
                        isValid = true;
                    }
                }
                if (caption == "" || field == "" || operation == AppGlobals.cNasi || resolved == "" || resolved == "<ERR>" || !isValid)
                {
                    dataSource.BarUser.Items.Remove(button);
                    return;
                }
                button.Text = caption;
                dataSource.BarUser.BtnVisibleList.Add(button);
            }
        }

        /// <summary>
        /// State of GetBetumei: reads the table alias (別名) of a name field from the data source's
        /// select list.
        /// </summary>
        private sealed class FieldTextReader
        {
            public DataHouseControl dataSource;

            /// <summary>
            /// An absent field yields an empty string instead of calling SetBetumei.
            /// </summary>
            internal string ReadField(string field, string name)
            {
                if (!dataSource.Database.FieldExist(field))
                {
                    return "";
                }
                return dataSource.SetBetumei(name, false, false)[0].Replace(name, "");
            }
        }
    }
}
