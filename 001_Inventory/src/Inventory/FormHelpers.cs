/*
 * Helper types nested in FormHelpers that work on grid editor pages, lookup maps, table schemas
 * and toolbar controls. ColumnMapBuilder walks a page's grid editors to map each column's data
 * property to its header text while filling VisibleColumnNames. LookupHelpers resolves keys
 * through sorted lists or dictionaries, falling back to the key itself, and decides whether a
 * record may be printed. TableFieldSync first checks and then adds numbered fields across a set of
 * tables, sharing its current table and key fields between its two methods. The remaining classes
 * write a signal into a grid cell, remove a combo item by its text, and clear a filter row's
 * inputs.
 */
using WeifenLuo.WinFormsUI.Docking;
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Data.SqlClient;
using System.IO.Compression;
using System.Linq;
using System.Net.Mail;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using PdfSharp;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using DataTable = System.Data.DataTable;

namespace Inventory {
  public partial class FormHelpers {
    public struct TMailBuffRc {
      public string Mail;
      public string BName;
      public string Buff;
    }

    private sealed partial class ColumnMapBuilder
    {
      /// <summary>
      /// Returns null when the page, its editor list or its active editor is missing. Otherwise it
      /// reads only editors whose MainTblStr matches the active editor's, or every editor when the
      /// page is FormHolder.Frm. Header line breaks become "/", so "Qty\r\nIn" is stored as
      /// "Qty/In".
      /// </summary>
      internal Dictionary<string, string> BuildColumnMap(TemplatePage page)
      {
        if (page == null || page.DhList == null || page.ActiveDh == null)
        {
          return null;
        }
        Dictionary<string, string> columnMap = new Dictionary<string, string>();
        foreach (GridEditor editor in page.DhList)
        {
          if (editor.MainTblStr == page.ActiveDh.MainTblStr || (object)page == (object)FormHolder.Frm)
          {
            foreach (DataGridViewColumn column in editor.grid.Columns)
            {
              // The first editor to supply a property name wins its header. A repeated name gets a
              // second entry only on FormHolder.Frm, for editor "Data1" and columns other than
              // CODE and NAME. In that case a duplicate QTY is stored as QTY1.
              if (!columnMap.ContainsKey(column.DataPropertyName))
              {
                columnMap.Add(column.DataPropertyName, column.HeaderText.Replace("\r\n", "/"));
              }
              else if ((object)page == (object)FormHolder.Frm && editor.Name == "Data1" && AlneNix.TextExtensions.NotIn(column.Name, new string[]{"CODE", "NAME"}))
              {
                columnMap.Add(column.DataPropertyName + "1", column.HeaderText.Replace("\r\n", "/"));
              }
              // Each visible column name is recorded once. On FormHolder.Frm, a Data1 column other
              // than CODE or NAME that is hidden, or already listed, is added with "1" appended
              // instead.
              if (column.Visible && !VisibleColumnNames.Contains(column.DataPropertyName))
              {
                VisibleColumnNames.Add(column.DataPropertyName);
              }
              else if ((object)page == (object)FormHolder.Frm && editor.Name == "Data1" && AlneNix.TextExtensions.NotIn(column.Name, new string[]{"CODE", "NAME"}))
              {
                VisibleColumnNames.Add(column.DataPropertyName + "1");
              }
            }
          }
        }
        return columnMap;
      }
    }

    [Serializable]
    private sealed class LookupHelpers
    {
      public static readonly LookupHelpers SharedInstance = new LookupHelpers();

      public static Func<SortedList<string, string>, string, string> ResolveFromSortedList;

      public static Func<AlneNix.DataRowEditor, bool> CanPrintRecord;

      public static Func<Dictionary<string, string>, string, string> ResolveFromDictionary;

      /// <summary>
      /// Returns the key itself when the map is null or lacks the key, so the caller still gets a
      /// displayable string.
      /// </summary>
      internal string LookupValue(SortedList<string, string> map, string key)
      {
        if (map == null)
        {
          return key;
        }
        if (map.ContainsKey(key))
        {
          return map[key];
        }
        return key;
      }

      /// <summary>
      /// Printing is allowed outright when CanPrintNoSeiban is set. Otherwise it is refused only
      /// when DOSEIBAN exists and is in fbs_SeibanSet, SEIBAN and HVOL both exist, and SEIBAN is
      /// null or HVOL is zero or below. If either field is absent, the record passes.
      /// </summary>
      internal bool CheckSeibanPrintable(AlneNix.DataRowEditor reader)
      {
        if (AlneNix.AppGlobals.NN.CanPrintNoSeiban)
        {
          return true;
        }
        if (reader.FieldExist("DOSEIBAN") && AlneNix.TextExtensions.In(reader.DoSeiban, AlneNix.AppGlobals.fbs_SeibanSet))
        {
          if (reader.FieldExist("SEIBAN") && reader.FieldExist("HVOL"))
          {
            if (AlneNix.TextExtensions.isNull(reader.Seiban) || reader.HVolume <= Decimal.Zero)
            {
              return false;
            }
          }
          return true;
        }
        return true;
      }

      /// <summary>
      /// Tries the exact key first and then its uppercase form, so "abc" finds an "ABC" entry. When
      /// neither is found, the key is returned unchanged.
      /// </summary>
      internal string LookupWithUpperFallback(Dictionary<string, string> map, string key)
      {
        string result = key;
        if (map.ContainsKey(key))
        {
          result = map[key];
        }
        else if (map.ContainsKey(key.ToUpper()))
        {
          result = map[key.ToUpper()];
        }
        return result;
      }
    }

    /// <summary>
    /// Each PendingTables key is a field-name prefix, and the numbers StartIndex+1 through EndIndex
    /// are appended to it. For example, key "FLD" with StartIndex 3 and EndIndex 5 gives FLD4 and
    /// FLD5. CurrentTable and CurrentKey are left pointing at the last entry visited.
    /// </summary>
    private sealed class TableFieldSync
    {
      public SortedList<string, AlneNix.TxTable> PendingTables;

      public AlneNix.TxTable CurrentTable;

      public string CurrentKey;

      public int StartIndex;

      public int EndIndex;

      /// <summary>
      /// Tables that are not created are skipped. It returns false at the first missing field, and
      /// true when PendingTables is empty or EndIndex is not above StartIndex.
      /// </summary>
      internal bool AllFieldsExist()
      {
        foreach (KeyValuePair<string, AlneNix.TxTable> entry in PendingTables)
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

      internal void EnsureFieldsExist()
      {
        try
        {
          // The progress counter is created on first use and then reused through AppGlobals.
          if (AlneNix.AppGlobals.Counter == null)
          {
            AlneNix.AppGlobals.Counter = new AlneNix.ProgressCounterForm();
          }
          AlneNix.AppGlobals.Counter.Start(AlneNix.MessageTranslator.TransMsg(36424), EndIndex * 2, "", true);
          foreach (KeyValuePair<string, AlneNix.TxTable> entry in PendingTables)
          {
            CurrentTable = entry.Value;
            CurrentKey = entry.Key;
            AlneNix.AppGlobals.Counter.CMsg1(CurrentTable.TableName, false);
            if (CurrentTable.IsCreated)
            {
              int index;
              AlneNix.FieldDef field;
              // The counter advances once per field checked. A missing field is logged with its
              // schema-qualified name before AlterTableOnly_ByAdd adds it.
              for (index = StartIndex + 1; index <= EndIndex; index++)
              {
                AlneNix.AppGlobals.Counter.Count();
                AlneNix.AppGlobals.Counter.CMsg2(CurrentKey + index.ToString(), false);
                field = CurrentTable.GetField(CurrentKey + index.ToString());
                if (!field.IsExist)
                {
                  AlneNix.AppGlobals.Log.Write(1, AlneNix.MessageTranslator.TransMsg(141) + CurrentTable.SchemaTable + "." + field.Name.ToUpper(), true);
                  field.AlterTableOnly_ByAdd(CurrentTable, field);
                }
              }
            }
          }
        }
        finally
        {
          // Stopping in finally clears the progress display even when an alter throws.
          AlneNix.AppGlobals.Counter.Stop();
        }
      }
    }

    private sealed class SignalWriter
    {
      public ItemGrid ResultGrid;

      public int SignalColumn;

      /// <summary>
      /// Writes into the "SIGNAL" column at SignalColumn only when a grid is set. Either way it
      /// returns the signal unchanged, so a call can be chained inline.
      /// </summary>
      internal string WriteSignal(string signal)
      {
        if (ResultGrid != null)
        {
          ResultGrid.SetGrid("SIGNAL", SignalColumn, signal);
        }
        return signal;
      }
    }

    private sealed class ComboBoxItemRemover
    {
      public ToolStripComboBox ItemComboBox;

      /// <summary>
      /// Removes only the first item whose ToString matches the text. Returning right after
      /// RemoveAt means the index shift never affects the loop.
      /// </summary>
      internal void RemoveItemByText(string text)
      {
        for (int i = 0; i < ItemComboBox.Items.Count; i++)
        {
          if (ItemComboBox.Items[i].ToString() == text)
          {
            ItemComboBox.Items.RemoveAt(i);
            return;
          }
        }
      }
    }

    private sealed class EditorClearer
    {
      public bool FieldMode;

      /// <summary>
      /// FieldMode chooses what is cleared: the "EditField" text box and combos whose names contain
      /// "Field", or "EditVal" and combos containing "Val". Macro buttons are always unchecked, and
      /// "ComboOpe" is reset to cNasiStr in both modes.
      /// </summary>
      internal void ClearEditors(FilterRowControl filterRow)
      {
        for (int i = 0; i < filterRow.Items.Count; i++)
        {
          if (filterRow.Items[i] is MacroButton)
          {
            ((MacroButton)filterRow.Items[i]).Checked = false;
          }
          if (filterRow.Items[i] is ToolStripTextBox)
          {
            if (FieldMode && filterRow.Items[i].Name == "EditField" || !FieldMode && filterRow.Items[i].Name == "EditVal")
            {
              ((ToolStripTextBox)filterRow.Items[i]).Text = "";
            }
          }
          if (filterRow.Items[i] is ToolStripComboBox)
          {
            if (filterRow.Items[i].Name == "ComboOpe")
            {
              ((ToolStripComboBox)filterRow.Items[i]).Text = AlneNix.AppGlobals.cNasiStr;
            }
            else if (FieldMode && filterRow.Items[i].Name.Contains("Field") || !FieldMode && filterRow.Items[i].Name.Contains("Val"))
            {
              ((ToolStripComboBox)filterRow.Items[i]).Text = "";
            }
          }
        }
      }
    }
  }
}
