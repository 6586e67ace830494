/*
 * Holds a list of DataHouseControl items together with the CurrentName, Position and Total
 * progress fields, a scratch RowBuffer and a DataRowEditor. The constructor keeps the caller's
 * list reference and clears the progress fields.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using AlneNix;

namespace OrderEntry
{
  internal class ImportBatch
  { 
    private ImportBatch.RowBuffer row;
    private DataRowEditor buMatome;

    public List<DataHouseControl> Items;
    
    public string CurrentName;
    public int Position;
    public int Total;

    private AppUtilities ui = AppStartup.Ui;

    public ImportBatch(List<DataHouseControl> lst)
    { Items = lst;
      // row starts as default, so Tid, Sequence and both prices are 0, not the -1 markers, until
      // row.Reset() is called.
      row = default(ImportBatch.RowBuffer);
      buMatome = new DataRowEditor();
      Reset();
    }

    public void Reset()
    { CurrentName = null;
      Position = 0;
      Total = 0;
    }

    public struct RowBuffer
    { public string Code;
      public string Vendor;
      public string WorkCode;
      public string Note;
      public string Name;
      public string Bumo;
      public string Description;
      public int Tid;
      public int Sequence;
      public decimal Price;
      public decimal SalePrice;

      /// <summary>
      /// Resets in place; because RowBuffer is a struct, calling this on a copy leaves the original
      /// unchanged.
      /// </summary>
      public void Reset()
      { Code=null;
        Vendor=null;
        WorkCode=null;
        Note=null;
        Name=null;
        Bumo=null;
        Description=null;
        Tid= -1;
        Sequence= -1;
        Price = decimal.MinusOne;
        SalePrice = decimal.MinusOne;
      }
    }
  }
}
