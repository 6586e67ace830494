/*
 * Bundles small helpers used by FormManager: a print-permission check on a row editor, a
 * dictionary lookup, a schema pass that checks for or adds numbered fields across a set of tables,
 * and routines that write a row's SIGNAL cell, drop a combo box entry and reset a condition row's
 * controls. FieldSchemaSync is driven by its public fields, which the caller must fill before
 * calling its methods. Both of its methods also overwrite CurrentTable and CurrentKey as they go.
 * AddMissingFields reports its progress through the shared AppStartup.Counter and writes to
 * AppStartup.Log.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry
{
    public partial class FormManager
    {
        private sealed partial class CsvDelegateCache
        {
            /// <summary>
            /// Refuses printing in one case only: the network flag is off, DOSEIBAN exists and its
            /// value is in fbs_SeibanSet, SEIBAN and HVOL both exist, and SEIBAN is null or HVOL is
            /// zero or below. For example, DoSeiban in the set, Seiban "A1" and HVolume 0 gives
            /// false, while the same row with HVolume 5 gives true.
            /// </summary>
            internal bool CanPrint(DataRowEditor editor)
            {
                if (AppStartup.Network.CanPrintNoSeiban)
                {
                    return true;
                }
                else
                {
                    if (editor.FieldExist("DOSEIBAN") && TextExtensions.In(editor.DoSeiban, AppGlobals.fbs_SeibanSet))
                    {
                        // If either field is missing, the row is allowed without checking their
                        // values.
                        if (editor.FieldExist("SEIBAN") && editor.FieldExist("HVOL"))
                        {
                            return !(TextExtensions.isNull(editor.Seiban) || editor.HVolume <= decimal.Zero);
                        }
                        return true;
                    }
                    else
                    {
                        return true;
                    }
                }
            }

            /// <summary>
            /// Tries the key as given, then its upper-case form, and falls back to the key itself.
            /// So {"ABC":"x"} with "abc" yields "x", while an absent "zz" yields "zz".
            /// </summary>
            internal string LookupValue(Dictionary<string, string> values, string key)
            {
                string value = key;
                if (values.ContainsKey(key))
                {
                    value = values[key];
                }
                else if (values.ContainsKey(key.ToUpper()))
                {
                    value = values[key.ToUpper()];
                }
                return value;
            }
        }

        /// <summary>
        /// Field names are each entry's key followed by a number from StartIndex + 1 through
        /// EndIndex. With key "ITEM", StartIndex 3 and EndIndex 5, the fields are ITEM4 and ITEM5,
        /// and StartIndex equal to EndIndex checks nothing.
        /// </summary>
        private sealed class FieldSchemaSync
        {
            public SortedList<string, TxTable> Entries;
            public TxTable CurrentTable;
            public string CurrentKey;
            public int StartIndex;
            public int EndIndex;

            /// <summary>
            /// Stops at the first missing field and returns false, leaving CurrentTable and
            /// CurrentKey on the table where it stopped. Tables whose IsCreated is false are
            /// skipped and count as complete.
            /// </summary>
            internal bool AllFieldsExist()
            {
                foreach (KeyValuePair<string, TxTable> entry in Entries)
                {
                    CurrentTable = entry.Value;
                    CurrentKey = entry.Key;
                    if (CurrentTable.IsCreated)
                    {
                        for (int index = StartIndex + 1; index <= EndIndex; index++)
                        {
                            if (!CurrentTable.GetField(CurrentKey + index.ToString()).IsExist)
                            {
                                return false;
                            }
                        }
                    }
                }
                return true;
            }

            internal void AddMissingFields()
            {
                try
                {
                    // The progress form is created only on first use and is reused after that.
                    if (AppStartup.Counter == null)
                    {
                        AppStartup.Counter = new ProgressCounterForm();
                    }
                    AppStartup.Counter.Start(MessageTranslator.TransMsg(36424), EndIndex * 2, "", true);
                    foreach (KeyValuePair<string, TxTable> entry in Entries)
                    {
                        CurrentTable = entry.Value;
                        CurrentKey = entry.Key;
                        AppStartup.Counter.CMsg1(CurrentTable.TableName, false);
                        if (CurrentTable.IsCreated)
                        {
                            FieldDef field;
                            for (int index = StartIndex + 1; index <= EndIndex; index++)
                            {
                                // The counter advances for every field checked, whether or not
                                // that field is added.
                                AppStartup.Counter.Count();
                                AppStartup.Counter.CMsg2(CurrentKey + index.ToString(), false);
                                field = CurrentTable.GetField(CurrentKey + index.ToString());
                                if (!field.IsExist)
                                {
                                    AppStartup.Log.Write(1, MessageTranslator.TransMsg(141) + CurrentTable.SchemaTable + "." + field.Name.ToUpper(), true);
                                    // Only missing fields are added, after the addition is logged
                                    // with the schema table and the upper-case field name.
                                    field.AlterTableOnly_ByAdd(CurrentTable, field);
                                }
                            }
                        }
                    }
                }
                finally
                {
                    // Stopping in finally ends the progress display even when adding a field
                    // throws.
                    AppStartup.Counter.Stop();
                }
            }
        }

        private sealed class CanStartContext
        {
            public OrderGrid Grid;
            public int RowIndex;

            /// <summary>
            /// Writes the signal to the SIGNAL column of row RowIndex when a grid is set, and
            /// returns the given signal unchanged either way.
            /// </summary>
            internal string SetSignal(string signal)
            {
                if (Grid != null)
                {
                    Grid.SetGrid("SIGNAL", RowIndex, signal);
                }
                return signal;
            }
        }

        private sealed class ComboItemRemover
        {
            public ToolStripComboBox ComboBox;

            internal void RemoveItem(string itemText)
            {
                for (int index = 0; index < ComboBox.Items.Count; index++)
                {
                    // Matches on the item's ToString text. Only the first match is removed, and
                    // returning at once avoids continuing over indices shifted by the removal.
                    if (ComboBox.Items[index].ToString() == itemText)
                    {
                        ComboBox.Items.RemoveAt(index);
                        return;
                    }
                }
            }
        }

        private sealed class ClearFieldContext
        {
            public bool UseFieldMode;

            /// <summary>
            /// UseFieldMode picks which controls are cleared: the field-side ones when true, the
            /// value-side ones when false.
            /// </summary>
            internal void ResetItems(ConditionRow row)
            {
                for (int index = 0; index < row.Items.Count; index++)
                {
                    // Every macro button is unchecked regardless of mode.
                    if (row.Items[index] is MacroButton)
                    {
                        ((MacroButton)row.Items[index]).Checked = false;
                    }
                    if (row.Items[index] is ToolStripTextBox)
                    {
                        if ((UseFieldMode && row.Items[index].Name == "EditField") || (!UseFieldMode && row.Items[index].Name == "EditVal"))
                        {
                            ((ToolStripTextBox)row.Items[index]).Text = "";
                        }
                    }
                    if (row.Items[index] is ToolStripComboBox)
                    {
                        // The operator combo is reset to cNasiStr in both modes. Other combos are
                        // emptied when their name contains "Field" in field mode, or "Val"
                        // otherwise.
                        if (row.Items[index].Name == "ComboOpe")
                        {
                            ((ToolStripComboBox)row.Items[index]).Text = AppGlobals.cNasiStr;
                        }
                        else if ((UseFieldMode && row.Items[index].Name.Contains("Field")) || (!UseFieldMode && row.Items[index].Name.Contains("Val")))
                        {
                            ((ToolStripComboBox)row.Items[index]).Text = "";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// バッチメール送信バッファ構造体
        /// </summary>
        public struct TMailBuffRc
        {
            /// <summary>
            /// メール送信先Address
            /// </summary>
            public string Mail;
            /// <summary>
            /// リンクするファイルバッファ名称
            /// </summary>
            public string BName;
            /// <summary>
            /// リンクするファイルバッファ
            /// </summary>
            public string Buff;
        }
    }
}
