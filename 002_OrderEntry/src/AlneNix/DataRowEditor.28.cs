using System;

namespace AlneNix
{
    // Column properties and the column check that callers use on every table row editor.
    // WName comes from the second copy of this class (004 RecordEditor); the others follow the
    // same pattern as the string column properties of the other parts.
    public partial class DataRowEditor
    {
        public string Code
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count) return "";
                    if (Table.Rows[CurrentIndex]["CODE"] is System.DBNull) return "";
                    return Table.Rows[CurrentIndex]["CODE"].ToString();
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Code", e, false, false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["CODE"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["CODE"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Code", e, false, false);
                }
            }
        }

        public string Name
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count) return "";
                    if (Table.Rows[CurrentIndex]["NAME"] is System.DBNull) return "";
                    return Table.Rows[CurrentIndex]["NAME"].ToString();
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Name", e, false, false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["NAME"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["NAME"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "Name", e, false, false);
                }
            }
        }

        public string BName
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count) return "";
                    if (Table.Rows[CurrentIndex]["BNAME"] is System.DBNull) return "";
                    return Table.Rows[CurrentIndex]["BNAME"].ToString();
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "BName", e, false, false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["BNAME"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["BNAME"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "BName", e, false, false);
                }
            }
        }

        public string CName
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count) return "";
                    if (Table.Rows[CurrentIndex]["CNAME"] is System.DBNull) return "";
                    return Table.Rows[CurrentIndex]["CNAME"].ToString();
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "CName", e, false, false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["CNAME"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["CNAME"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "CName", e, false, false);
                }
            }
        }

        public string WName
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count) return "";
                    if (Table.Rows[CurrentIndex]["WNAME"] is System.DBNull) return "";
                    return Table.Rows[CurrentIndex]["WNAME"].ToString();
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WName", e, false, false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["WNAME"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["WNAME"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "WName", e, false, false);
                }
            }
        }

        public string VName
        {
            get
            {
                try
                {
                    if (CurrentIndex >= Table.Rows.Count) return "";
                    if (Table.Rows[CurrentIndex]["VNAME"] is System.DBNull) return "";
                    return Table.Rows[CurrentIndex]["VNAME"].ToString();
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "VName", e, false, false);
                    return "";
                }
            }
            set
            {
                try
                {
                    if (AddMode)
                    {
                        NewAddRow["VNAME"] = value;
                    }
                    else
                    {
                        Table.Rows[CurrentIndex]["VNAME"] = value;
                        if (AutoCommit) Post(true, false, true);
                    }
                }
                catch (Exception e)
                {
                    errorHandler.InCatch(MessageTranslator.TransMsg(34619) + MessageTranslator.TransMsg(34620) + tName + MessageTranslator.TransMsg(34621) + "VName", e, false, false);
                }
            }
        }

        /// <summary>
        /// True when the loaded table has a column of that name.
        /// </summary>
        public bool FieldExist(string fld)
        {
            return Table.Columns.Contains(fld);
        }
    }
}
