/*
 * Holds one select-list item split into a table qualifier, a field name and an alias, and rebuilds
 * the item text from those parts. Analyze looks first for an AS keyword, then for a
 * space-separated alias, and hands the part before it to TableFieldName, which splits off the
 * qualifier. Once SelectQuery2.SetTeigiField links the item, the linked SqlTable2 supplies
 * TableAliasName and TableName, and TeigiField carries the schema definition.
 */
using System;
using System.Windows.Forms;
using System.Data.Common;

namespace AlneNix
{
    public partial class DdlBuilder
    {
        /// <summary>
        /// フィールド一つ分の情報
        /// </summary>
        public class FieldRef
        {
            protected AppUtilities Util = AppStartup.Ui;
            private string fieldNameText = "";
            private string rawText = "";
            private string virtualNameText = "";
            private string displayNameText = "";
            /// <summary>
            /// テーブル名かテーブルのエイリアス名
            /// </summary>
            private string tableAliasText = "";

            /// <summary>
            /// テーブル名
            /// </summary>
            private string tableNameText;
            /// <summary>
            /// テーブル情報
            /// </summary>
            private SqlTable2 owningTable = null;
            /// <summary>
            /// 提供情報
            /// </summary>
            private FieldDef schemaField = null;

            public FieldRef()
            {
            }
            public FieldRef(string fieldstr)
            {
                Analyze(fieldstr);
            }
            public void Analyze()
            {
                Analyze(this.rawText);
            }

            /// <summary>
            /// フィールド列を解析して情報を返す
            /// </summary>
            /// <param name="fieldstr">テーブル名+"."+フィールド名 | テーブル名+"."+フィールド名+" "+フィールドの表示名 | テーブル名+"."+フィールド名+" as "+フィールドの表示名 |　フィールド名+" "+フィールドの表示名 |　フィールド名+" as "+フィールドの表示名</param>
            public void Analyze(string fieldstr)
            {
                // Empty input leaves every earlier parsed part unchanged. Analyze never resets
                // SqlTable or TeigiField.
                if (TextExtensions.isNull(fieldstr))
                {
                    return;
                }
                rawText = fieldstr;
                // Looks for the keyword as with OpWordSearch, OpGetLastPos and OpExceptKakko.
                // Example: 'T.col as Name' gives TableFieldName 'T.col' (qualifier T, field col)
                // and VirtualFieldName 'Name', which also becomes the display name.
                int asi = Util.SQLSearchPos("as", rawText, 0, TSQLSearchPosOptions.OpWordSearch, TSQLSearchPosOptions.OpGetLastPos, TSQLSearchPosOptions.OpExceptKakko);
                if (0 <= asi)
                {
                    this.TableFieldName = TextExtensions.SubstringPos(rawText, 0, Util.PosTyousei(asi - 1, 0, rawText.Length));
                    this.VirtualFieldName = TextExtensions.SubstringPos(rawText, Util.CalcStrEndPos(asi, "as") + 1, rawText.Length);
                    this.DisplayFieldName = VirtualFieldName;
                }
                else
                {
                    // Without AS, a space separates the alias, so 'T.col Name' gives the same
                    // parts as the AS form. With neither, the whole text is the qualified field,
                    // the virtual name is empty, and the display name is the bare field name; for
                    // example 'T.col' displays as 'col'.
                    int spi = Util.SQLSearchPos(" ", rawText, 0, TSQLSearchPosOptions.OpGetLastPos, TSQLSearchPosOptions.OpExceptKakko);
                    if (0 <= spi)
                    {
                        this.TableFieldName = TextExtensions.SubstringPos(rawText, 0, spi - 1).Trim();
                        this.VirtualFieldName = TextExtensions.SubstringPos(rawText, Util.CalcStrEndPos(spi, " ") + 1, rawText.Length);
                        this.DisplayFieldName = VirtualFieldName;
                    }
                    else
                    {
                        this.TableFieldName = rawText;
                        this.VirtualFieldName = "";
                        this.DisplayFieldName = FieldName;
                    }
                }

            }

            public string FieldStr
            {
                get
                {
                    string fieldstr = "";
                    // The three branches cover every case. No alias, or an alias equal to the
                    // field name, gives 'T.col' (or 'col'); an alias without a qualifier gives
                    // 'col as Name'; an alias with a qualifier gives 'T.col as Name'.
                    if (TextExtensions.isNull(VirtualFieldName) || this.FieldName == VirtualFieldName)
                    {
                        fieldstr = Util.BetweenAddStr(".", TableAliasName, FieldName);
                    }
                    else if (TextExtensions.isNull(TableAliasName) && TextExtensions.isNotNull(VirtualFieldName))
                    {
                        fieldstr = FieldName + " as " + VirtualFieldName;
                    }
                    else if (TextExtensions.isNotNull(TableAliasName) && (FieldName != VirtualFieldName))
                    {
                        fieldstr = Util.BetweenAddStr(".", TableAliasName, FieldName) + " as " + VirtualFieldName;
                    }
                    return fieldstr;
                }
                set
                {
                    // Re-parses the text; the SqlTable and TeigiField links stay as they were.
                    string fieldstr = value;
                    fieldstr = Util.DelSQLSpc(fieldstr);
                    this.Analyze(fieldstr);
                }
            }

            /// <summary>
            /// フィールド名
            /// </summary>
            /// <returns>文字列</returns>
            public string FieldName
            {
                get
                {
                    return fieldNameText;
                }
                set
                {
                    // Every string setter here trims its value, so null must not be assigned.
                    fieldNameText = value.Trim();
                }
            }

            /// <summary>
            /// テーブル.列（仮想列名）
            /// </summary>
            public string VirtualFieldName
            {
                get
                {
                    return virtualNameText;
                }
                set
                {
                    virtualNameText = value.Trim();
                }
            }

            /// <summary>
            /// Select表示名
            /// </summary>
            public string DisplayFieldName
            {
                get
                {
                    return displayNameText;
                }
                set
                {
                    displayNameText = value.Trim();
                }
            }

            /// <summary>
            /// テーブル名か、テーブルのエイリアス名
            /// </summary>
            public string TableAliasName
            {
                get
                {
                    // A linked table overrides the stored qualifier and writes its own alias back.
                    // Example: unqualified 'col' linked to the single table 'Orders o' reports
                    // qualifier 'o', so FieldStr becomes 'o.col'.
                    if (SqlTable != null)
                    {
                        tableAliasText = this.SqlTable.TableAliasName;
                    }
                    return tableAliasText;
                }
                set
                {
                    this.tableAliasText = value.Trim();
                }
            }



            /// <summary>
            /// テーブル名.フィールド名
            /// </summary>
            public string TableFieldName
            {
                get
                {
                    return Util.BetweenAddStr(".", TableAliasName, FieldName);
                }
                set
                {
                    string fld = value.Trim();
                    int kari;
                    int dotpos=0;
                    int nextfindpos = 0;
                    int dotcount=0;
                    do
                    {
                        // Counts the dots outside brackets, moving the search start past each dot
                        // it finds.
                        kari= Util.SQLSearchPos(".", fld, nextfindpos,TSQLSearchPosOptions.OpExceptKakko);
                        if(0 <= kari)
                        {
                            dotcount ++ ;
                            nextfindpos=Util.PosTyousei(kari+1, 1, fld.Length);
                            dotpos = kari;
                        }
                    }while(0 <= kari);
                    // Splits only when there is exactly one dot. 'T.col' gives qualifier T and
                    // field col, while 'db.T.col' keeps the whole text as FieldName with an empty
                    // qualifier.
                    if ((0 <= dotpos) & (1 == dotcount))
                    {
                        this.TableAliasName = TextExtensions.SubstringPos(fld, 0, dotpos - 1);
                        this.FieldName = TextExtensions.SubstringPos(fld, dotpos + 1, fld.Length);
                    }
                    else
                    {
                        TableAliasName = "";
                        this.FieldName = fld;
                    }
                }
            }
            /// <summary>
            /// テーブル名
            /// </summary>
            public string TableName
            {
                get
                {
                    // As with TableAliasName, a linked table supplies the name and overwrites the
                    // stored one.
                    if (SqlTable != null)
                    {
                        tableNameText = SqlTable.TableName;
                    }
                    return tableNameText;
                }
                set
                {
                    this.tableNameText = value;
                }
            }

            /// <summary>
            /// テーブルの情報
            /// </summary>
            public SqlTable2 SqlTable
            {
                get
                {
                    return owningTable;
                }
                set
                {
                    owningTable = value;
                }
            }

            /// <summary>
            /// フィールドの定義情報
            /// </summary>
            public FieldDef TeigiField
            {
                get
                {
                    return schemaField;
                }
                set
                {
                    schemaField = value;
                }
            }
        }
    }
}
