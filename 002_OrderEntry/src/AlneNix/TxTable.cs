/*
 * TxTable holds one database table or view definition. FieldDef and IndexDef values kept in public
 * fields of a subclass are gathered by reflection into _fields and Indexs. Loading is lazy: the
 * property getters run Init on first use. Columns that exist in the database but are not declared
 * are found by AddUserFldListTeigi through a zero-row select and added as user fields, at most
 * once per instance. The field list feeds several builders that produce comma-separated column
 * strings for SQL. SQLCreate and Create turn the definition into DDL. Create then adds check
 * constraints and indexes, and on Oracle a sequence and an insert trigger. Database must be set
 * before Schema, SchemaTable or DDL are used, and setIndexList must run after Init and before
 * CreateIndexS.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace AlneNix
{
    /// <summary>
    /// Subclasses declare their columns as public FieldDef or List&lt;FieldDef&gt; fields and their
    /// indexes as IndexDef fields; everything below finds them through GetType().GetFields().
    /// </summary>
    public class TxTable
    {
        /// <summary>
        /// Within this class, only SetTeigi assigns Utils. Schema-independent helpers such as
        /// SchemaTable, the user-field scan and the column-string builders all call through it.
        /// </summary>
        public AppUtilities Utils;
        public AppSettings IdSource;

        public SqlBuilder Database;
        public DdlBuilder SQL;

        /// <summary>
        /// Null means "not yet asked". IsCreated fills it from the database on first read, and
        /// ClearIsCreated resets it so the next read queries again.
        /// </summary>
        private bool? _isCreated;

        /// <summary>
        /// Init sets this before doing any work. Without that, getters reached while Init runs (for
        /// example an IndexN read inside setFieldAll) would start Init again and loop.
        /// </summary>
        public bool Inited;
        public DataContext Teigi;

        /// <summary>
        /// When true, SchemaTable returns a dotted TableName unchanged and AddUserFldListTeigi
        /// returns at once, so no extra columns are scanned.
        /// </summary>
        public bool IsUserTable;
        
        /// <summary>
        /// Set only after a complete user-column scan. If the scan returns early under one of its
        /// guards, this stays false and every later getter that checks it tries the scan again.
        /// </summary>
        public bool CheckedUserFields;

        /// <summary>
        /// Raised only for the duration of CreateTableSql. Reading Fields while building a Create
        /// Table then does not query a table that may not exist yet.
        /// </summary>
        public bool SkipUserFields;

        /// <summary>
        /// setIndexList discovers these by reflection. Only the member named _PrimaryIndex gets the
        /// "0" suffix when it is left unnamed; the others are numbered in reflection order.
        /// </summary>
        public IndexDef _PrimaryIndex, _Index1, _Index2, _Index3, _Index4, _Index5, _Index6, _Index7;

        /// <summary>
        /// Gives this table its data context. Utils and IdSource are both taken from it, so the
        /// user-field scan and MakeLogViewSQL depend on this having been called.
        /// </summary>
        public void SetTeigi(DataContext teigi)
        {
            Teigi = teigi;
            Utils = teigi.UserLib;
            IdSource = Teigi.NumberLib;
        }

        /// <summary>
        /// Reading an index slot triggers Init the first time. Init does not fill Indexs, though,
        /// and it clears whatever setIndexList had put there.
        /// </summary>
        public IndexDef PrimaryIndex
        {
            get
            {
                if (!Inited)
                {
                    Init();
                }

                return _PrimaryIndex;
            }

            set
            {
                _PrimaryIndex = value;
            }
        }

        /// <summary>
        /// Index1 to Index7 follow the same lazy pattern as PrimaryIndex. Their setters only
        /// replace the slot, and setIndexList has to run again before the new value reaches Indexs.
        /// </summary>
        public IndexDef Index1
        {
            get
            {
                if (!Inited)
                {
                    Init();
                }

                return _Index1;
            }

            set
            {
                _Index1 = value;
            }
        }

        public IndexDef Index2
        {
            get
            {
                if (!Inited)
                {
                    Init();
                }

                return _Index2;
            }

            set
            {
                _Index2 = value;
            }
        }

        public IndexDef Index3
        {
            get
            {
                if (!Inited)
                {
                    Init();
                }

                return _Index3;
            }

            set
            {
                _Index3 = value;
            }
        }

        public IndexDef Index4
        {
            get
            {
                if (!Inited)
                {
                    Init();
                }

                return _Index4;
            }

            set
            {
                _Index4 = value;
            }
        }

        public IndexDef Index5
        {
            get
            {
                if (!Inited)
                {
                    Init();
                }

                return _Index5;
            }

            set
            {
                _Index5 = value;
            }
        }

        public IndexDef Index6
        {
            get
            {
                if (!Inited)
                {
                    Init();
                }

                return _Index6;
            }

            set
            {
                _Index6 = value;
            }
        }

        public IndexDef Index7
        {
            get
            {
                if (!Inited)
                {
                    Init();
                }

                return _Index7;
            }

            set
            {
                _Index7 = value;
            }
        }

        /// <summary>
        /// Override hook that Init runs between the two reflectionField passes. Member names are
        /// already copied into Name at that point, and Captions are filled only afterwards, so a
        /// Caption set here takes precedence.
        /// </summary>
        public virtual void setFieldAll()
        {
        }

        /// <summary>
        /// Builds the name used in DDL and catalog calls from Schema and TableName. For Table and
        /// TempTable on SQL Server with a non-empty database name, the database name and a dot are
        /// placed in front. Views never get that prefix.
        /// </summary>
        public string SchemaTable
        {
            get
            {
                // A user table whose name already carries a dot qualifier is used as given, with
                // no schema or database added.
                if (IsUserTable && TextExtensions.Pos(TableName, ".") > 0)
                {
                    return TableName;
                }

                string result = Utils.BetweenAddStr(".", Schema, TableName);

                if (TextExtensions.In(TableType, new object[] { TTableType.Table, TTableType.TempTable }))
                {
                    if (Database.Info.DBType == TDBType.MSSQLType)
                    {
                        if (TextExtensions.isNotNull(Database.Info.Database))
                        {
                            result = Database.Info.Database + "." + result;
                        }
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Same composition as SchemaTable's base step, but with a caller-chosen schema and without
        /// the user-table shortcut or the SQL Server database prefix.
        /// </summary>
        public string GetSchmTbl(string tmpschema)
        {
            return Utils.BetweenAddStr(".", tmpschema, TableName);
        }

        public string TableName
        {
            get
            {
                return _tableName;
            }

            set
            {
                _tableName = value;
            }
        }

        public string _tableName = "";

        protected string _name = "";

        /// <summary>
        /// Read from Database.Info on every call, so this throws until Database has been assigned
        /// by a constructor or SetDBLib.
        /// </summary>
        public string Schema
        {
            get
            {
                return Database.Info.Schema;
            }
        }

        public string fName
        {
            get
            {
                return _name;
            }

            set
            {
                _name = value;
            }
        }

        public string TableCaption
        {
            get
            {
                return _tableCaption;
            }

            set
            {
                _tableCaption = value;
            }
        }

        public string _tableCaption = "";

        private string _tableDescription = "";

        public string TableDescription
        {
            get
            {
                return _tableDescription;
            }

            set
            {
                _tableDescription = value;
            }
        }

        /// <summary>
        /// Drives SQLCreate's branch, the check-constraint and index guards, and which types the
        /// user-field scan accepts.
        /// </summary>
        public TTableType TableType = TTableType.Table;
        /// <summary>
        /// Keyed by FieldDef.Name. GetField(string) upper-cases its argument before the lookup, so
        /// a name lookup only succeeds for names stored in upper case.
        /// </summary>
        public Dictionary<string, FieldDef> _fields = new Dictionary<string, FieldDef>();
        public TTableKind TableKind = TTableKind.UnKind;

        /// <summary>
        /// Filled only by setIndexList and emptied by Init through clearList. CreateIndexS creates
        /// exactly what is in this list.
        /// </summary>
        public List<IndexDef> Indexs = new List<IndexDef>();

        public TxTable()
        {
        }

        /// <summary>
        /// Also takes SQL from the builder. The two-argument constructor below does not set SQL,
        /// Utils or IdSource.
        /// </summary>
        public TxTable(SqlBuilder dbLib)
        {
            Database = dbLib;
            SQL = dbLib.SQL;
        }

        public TxTable(SqlBuilder dbLib, DataContext tables)
        {
            Database = dbLib;
            Teigi = tables;
        }

        public void SetDBLib(SqlBuilder dbLib)
        {
            Database = dbLib;
        }

        /// <summary>
        /// Ordered steps. The first reflection pass points each FieldDef at this table and fills
        /// empty Names from member names. setFieldAll then configures the fields. The second pass
        /// fills empty Captions. Fields held in lists get the same treatment, and finally every
        /// field is indexed by name in _fields. Running Init again discards fields added by
        /// AddField or the user-field scan, and CheckedUserFields is not reset here.
        /// </summary>
        public virtual void Init()
        {
            Inited = true;

            clearList();

            reflectionField(true);
            setFieldAll();
            reflectionField(false);

            reflectionPV();

            addFieldList();
        }

        public void clearList()
        {
            _fields.Clear();
            Indexs.Clear();
        }

        /// <summary>
        /// Handles the public FieldDef members of the runtime type. The pre flag marks the pass
        /// before setFieldAll; Caption defaults are applied only in the pass after it.
        /// </summary>
        public void reflectionField(bool @pre/*事前設定*/)
        {
            foreach (System.Reflection.FieldInfo fieldInfo in GetType().GetFields())
            {
                // A member whose value is null fails the "is FieldDef" test, so only assigned
                // FieldDef members are processed.
                if (fieldInfo.GetValue(this) is FieldDef)
                {
                    FieldDef fldEntry = (FieldDef)fieldInfo.GetValue(this);

                    if (@pre)
                    {
                        if (fldEntry == null)
                        {
                            AppStartup.Err.Pool(TableName + MessageTranslator.TransMsg(32200) + "\r\n" + fieldInfo.Name);
                        }
                    }

                    fldEntry.Table = this;

                    // A member left unnamed takes its C# field name. For example, a member
                    // declared as CODE gets Name "CODE".
                    if (TextExtensions.isNull(fldEntry.Name))
                    {
                        fldEntry.Name = fieldInfo.Name;
                    }

                    // Captions fall back to the Name only after setFieldAll has had its chance to
                    // set them.
                    if (!@pre)
                    {
                        if (TextExtensions.isNull(fldEntry.Caption))
                        {
                            fldEntry.Caption = fldEntry.Name;
                        }
                    }

                    fieldInfo.SetValue(this, fldEntry);
                }
            }
        }

        /// <summary>
        /// Only re-points each FieldDef member's Table at this instance. Names, captions, list
        /// members and _fields are left untouched.
        /// </summary>
        public void SetTTable()
        {
            foreach (System.Reflection.FieldInfo fieldInfo in GetType().GetFields())
            {
                if (fieldInfo.GetValue(this) is FieldDef)
                {
                    ((FieldDef)fieldInfo.GetValue(this)).Table = this;
                }
            }
        }

        /// <summary>
        /// Does for every public List&lt;FieldDef&gt; member what the second reflectionField pass
        /// does for single fields: fills an empty Caption from Name and sets Table.
        /// </summary>
        public void reflectionPV()
        {
            foreach (System.Reflection.FieldInfo fieldInfo in GetType().GetFields())
            {
                if (fieldInfo.GetValue(this) is List<FieldDef> && fieldInfo.GetValue(this) != _fields)
                {
                    List<FieldDef> itemList = (List<FieldDef>)fieldInfo.GetValue(this);

                    for (int i = 0, loopTo = itemList.Count - 1; i <= loopTo; i++)
                    {
                        if (TextExtensions.isNull(itemList[i].Caption))
                        {
                            itemList[i].Caption = itemList[i].Name;
                        }

                        itemList[i].Table = this;
                    }
                }
            }
        }

        /// <summary>
        /// Builds _fields from single FieldDef members and from the items of List&lt;FieldDef&gt;
        /// members. A name that is already present is skipped silently, so when names collide, the
        /// first one met in reflection order wins.
        /// </summary>
        public void addFieldList()
        {
            foreach (System.Reflection.FieldInfo fieldInfo in GetType().GetFields())
            {
                if (fieldInfo.GetValue(this) is FieldDef)
                {
                    FieldDef fldEntry = (FieldDef)fieldInfo.GetValue(this);

                    if (!_fields.ContainsKey(fldEntry.Name))
                    {
                        _fields.Add(fldEntry.Name, fldEntry);
                    }
                }

                if (fieldInfo.GetValue(this) is List<FieldDef> && fieldInfo.GetValue(this) != _fields)
                {
                    List<FieldDef> itemList = (List<FieldDef>)fieldInfo.GetValue(this);

                    for (int i = 0, loopTo = itemList.Count - 1; i <= loopTo; i++)
                    {
                        if (!_fields.ContainsKey(itemList[i].Name))
                        {
                            _fields.Add(itemList[i].Name, itemList[i]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Registers every IndexDef member in Indexs and fills its defaults. It appends without
        /// clearing, so calling it twice without an Init in between lists each index twice.
        /// </summary>
        public void setIndexList()
        {
            // Counts only unnamed, non-primary indexes, so an index with an explicit name does not
            // use up a number.
            int indexCnt = 0;
            IEnumerator fieldEnumerator = GetType().GetFields().GetEnumerator();

            while (fieldEnumerator.MoveNext())
            {
                System.Reflection.FieldInfo fieldInfo = (System.Reflection.FieldInfo)fieldEnumerator.Current;

                if (fieldInfo.GetValue(this) is IndexDef)
                {
                    IndexDef indexfield = (IndexDef)fieldInfo.GetValue(this);

                    // An index without its own SchemaTable takes this table's value. CreateIndexS,
                    // however, passes this table's SchemaTable rather than the index's.
                    if (TextExtensions.isNull(indexfield.SchemaTable))
                    {
                        indexfield.SchemaTable = SchemaTable;
                    }

                    if (TextExtensions.isNull(indexfield.Name))
                    {
                        // Example: with TableName ITEM, an unnamed _PrimaryIndex becomes ITEM0,
                        // and the next two unnamed indexes become ITEM1 and ITEM2. On Oracle these
                        // become SCHEMA.ITEM1 and so on; the primary name gets no schema.
                        if (fieldInfo.Name.ToUpper() == "_PrimaryIndex".ToUpper())
                        {
                            indexfield.Name = TableName + "0";
                        }
                        else
                        {
                            indexCnt += 1;
                            indexfield.Name = TableName + (indexCnt);

                            if (Database.DBType == TDBType.OracleType)
                            {
                                indexfield.Name = Schema + "." + indexfield.Name;
                            }
                        }
                    }

                    // Every column of a primary index must be non-nullable. Each field marked
                    // NullOK is listed under one message, with the table and index named, and
                    // AppStartup.Err.Exit is called with it. Fields left as Misettei pass this
                    // check.
                    if (indexfield.IsPrimaryIndex)
                    {
                        string errs = "";

                        foreach (FieldDef fld in indexfield.Fields)
                        {
                            if (fld.NotNull == TNotNull.NullOK)
                            {
                                if (errs == "")
                                {
                                    errs = MessageTranslator.TransMsg(32201);
                                    // fld.Table must already be set here, which Init's reflection
                                    // passes make sure of for declared fields.
                                    errs = TextExtensions.AddLine(errs, "Table=" + fld.Table.TableName);
                                    errs = TextExtensions.AddLine(errs, "Index=" + indexfield.Name);
                                }

                                errs = TextExtensions.AddLine(errs, "Field=" + fld.Name);
                            }
                        }

                        if (errs != "")
                        {
                            AppStartup.Err.Exit(errs);
                        }
                    }

                    fieldInfo.SetValue(this, indexfield);

                    Indexs.Add((IndexDef)fieldInfo.GetValue(this));
                }
            }
        }

        /// <summary>
        /// Adds a user-kind field copied from masterFiled, with Required and NotNull left as
        /// Misettei and no check constraint, foreign key or pull-down list. A name that already
        /// exists is ignored. The user-field scan uses this overload.
        /// </summary>
        public void AddField(FieldDef masterFiled, string name, string Caption, object defVal, TFieldTp tp, string description, ImeMode imeMode, int length, TFieldType type, int decimalPoint )
        {
            FieldDef fld = new FieldDef();
            // The new entry is marked as a user field whenever the master is one, before the copy
            // is made.
            if (masterFiled.isUserField) fld.isUserField = true;

            fld.SetFieldFromField(masterFiled,
                Caption: Caption,
                kind: TFieldKind.User,
                type: type,
                length: length,
                decimalPoint: decimalPoint,
                systemAutoSet: false,
                defVal: defVal,
                required: TRequired.Misettei,
                notNull: TNotNull.Misettei,
                checkConstraint: "",
                foreignKey: "",
                tp: tp,
                defWidth: 0,
                pullDowmList: null,
                imeMode: imeMode,
                hint: "",
                lang: "",
                roll: "",
                description: description,
                name: name,
                tablebetu: ""
                );

            if (!_fields.ContainsKey(fld.Name))
            {
                _fields.Add(fld.Name, fld);
            }
        }


        /// <summary>
        /// Unlike the first overload, Name is assigned after the copy, and Dictionary.Add throws
        /// ArgumentException if a field with that name already exists.
        /// </summary>
        public void AddField(FieldDef masterFiled, string name, string Caption, TFieldKind kind, TFieldType type, int length, int decimalPoint, bool systemAutoSet, object defVal, TRequired required, TNotNull notNull, string checkConstraint, string foreignKey, TFieldTp tp, int defWidth, List<ChoiceItem> pullDowmList, ImeMode imeMode, string hint, string description)
        {
            FieldDef fld = new FieldDef();
            fld.SetFieldFromField(masterFiled, Caption, kind, type, length, decimalPoint, systemAutoSet, defVal, required, notNull, checkConstraint, foreignKey, tp, defWidth, pullDowmList, imeMode, hint, null, null, description, null, "");
            fld.Name = name;

            _fields.Add(fld.Name, fld);
        }

        /// <summary>
        /// Builds a field from scratch through SetField. As above, a duplicate name makes
        /// Dictionary.Add throw.
        /// </summary>
        public void AddField(string name, string Caption, TFieldKind kind, TFieldType type, int length, int decimalPoint, bool systemAutoSet, object defVal, TRequired required, TNotNull notNull, string checkConstraint, string foreignKey, TFieldTp tp, int defWidth, List<ChoiceItem> pullDowmList, ImeMode imeMode, string hint, string lang, string roll, string description)
        {
            FieldDef fld = new FieldDef();
            fld.SetField(name, Caption, kind, type, length, decimalPoint, systemAutoSet, defVal, required, notNull, checkConstraint, foreignKey, tp, defWidth, pullDowmList, imeMode, hint, lang, roll, description);

            _fields.Add(fld.Name, fld);
        }

        /// <summary>
        /// Empty by default. A view subclass overrides this to supply the column list that
        /// CreateViewSql puts in parentheses after the view name; when it is empty, that list is
        /// omitted.
        /// </summary>
        public virtual string ViewList
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// The select body of a view. CreateViewSql places it after "as", wrapped in parentheses
        /// except for SeibanTreeView.
        /// </summary>
        public virtual string ViewSelect
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// Never returns null. An unknown name yields a new blank FieldDef. This overload runs Init
        /// lazily but does not start the user-field scan, so a user column is found here only after
        /// some other member has run the scan.
        /// </summary>
        public FieldDef GetField(string FieldName)
        {
            FieldDef result = new FieldDef();
            FieldName = FieldName.ToUpper();

            if (!Inited & _fields.Count == 0)
            {
                Init();
            }

            if (_fields.ContainsKey(FieldName))
            {
                result = _fields[FieldName];
            }

            return result;
        }

        /// <summary>
        /// Looks a field up by position in _fields' enumeration order, after starting the
        /// user-field scan. Init is reached only if the scan gets past its guards. An index below 0
        /// or at or past Count returns a blank FieldDef.
        /// </summary>
        public FieldDef GetField(int Index)
        {
            if (!CheckedUserFields)
            {
                AddUserFldListTeigi(SchemaTable);
            }

            FieldDef result = new FieldDef();

            if (0 <= Index && Index < _fields.Count)
            {
                result = _fields.ElementAt(Index).Value;
            }

            return result;
        }

        /// <summary>
        /// Finds columns in the live table that have no FieldDef yet and adds them as user fields.
        /// It does nothing for user tables, while SkipUserFields is set, for an empty name, for a
        /// table that does not exist, for types other than Table and View, and for views unless
        /// AppGlobals.IamTx is set.
        /// </summary>
        public void AddUserFldListTeigi(string TName)
        {
            if (SkipUserFields || IsUserTable) return;
            if (TextExtensions.isNull(TName) || !IsCreated || TextExtensions.NotIn(TableType, TTableType.Table, TTableType.View)) return;
            if (TableType == TTableType.View && !AppGlobals.IamTx) return;

            // If this table has a log table, that table's own definition is scanned first, through
            // its TxTable from AppStartup.Teigi.
            if (AppStartup.LedgerDb.HoldLogTbl(TName))
            {
                AppStartup.Teigi.GetTable(AppStartup.LedgerDb.TblToLTbl(TName)).AddUserFldListTeigi(AppStartup.LedgerDb.TblToLTbl(TName));
            }

            if (!CheckedUserFields)
            {
                if (!Inited & _fields.Count == 0)
                {
                    Init();
                }

                DataRowEditor sa = new DataRowEditor();
                if (TName == AppStartup.MngeTbl) sa.SetDBCtrl(AppStartup.ReportDb);// ユーザ項目はMNGEのみ管理
                // The condition 1=2 returns no rows, so only the column metadata in
                // sa.Table.Columns is used.
                sa.GetSQL("select * from " + TName + " where 1=2");// >>> Tableの情報を検索

                foreach (DataColumn clm in sa.Table.Columns)
                {
                    // DataColumn.Caption defaults to ColumnName. The default dictionary comparer
                    // is case-sensitive, so a column whose name differs only in case from a
                    // declared field is added as a new field.
                    if (!_fields.ContainsKey(clm.Caption))
                    {
                        FieldDef fld = new FieldDef();
                        fld.isUserField = true;

                        object DefVal = "";
                        ImeMode imeMode = ImeMode.NoControl;
                        int length = 0;
                        TFieldType type = TFieldType.Other;
                        int len = 0; // ' 小数点以下の桁数

                        // Types other than string and DateTime are treated as numeric: default 0,
                        // IME off and a length of NumKeta. Decimal columns also get their scale.
                        // Int, double and bool get their own types, and anything else, such as
                        // long, becomes Other while keeping the numeric defaults.
                        if (clm.DataType != typeof(string) && clm.DataType != typeof(DateTime))
                        {
                            DefVal = 0;
                            imeMode = ImeMode.Off;
                            length = AppStartup.Network.NumKeta;
                            if (clm.DataType == typeof(decimal))
                            {
                                type = TFieldType.Decimal;
                                len = Utils.GetColumnScale(TName, clm.Caption); // >>> 小数点以下の桁数
                            }
                            else if (clm.DataType == typeof(int))
                            {
                                type = TFieldType.Int;
                            }
                            else if (clm.DataType == typeof(double))
                            {
                                type = TFieldType.Float;
                            }
                            else if (clm.DataType == typeof(bool))
                            {
                                type = TFieldType.Bool;
                            }
                            else
                            {
                                type = TFieldType.Other;
                            }
                        }
                        else if (clm.DataType == typeof(DateTime))
                        {
                            // DateTime columns default to DBNull and keep type Other with length
                            // 0.
                            DefVal = DBNull.Value;
                        }
                        else if (clm.DataType == typeof(string))// 文字列は、文字数を取得
                        {
                            length = Utils.GetColumnLength(TName, clm.Caption);
                            type = TFieldType.String;
                        }

                        // fld serves only as the master to copy from. The field actually stored is
                        // the new one built inside AddField, named after the column and with an
                        // empty caption.
                        AddField(fld, clm.Caption, "", DefVal, TFieldTp.tpNon, "", imeMode, length, type, len);
                    }
                }

                CheckedUserFields = true;
            }
        }

        /// <summary>
        /// Returns a new list, so adding or removing items does not change _fields. Reading it can
        /// run Init and the user-field scan.
        /// </summary>
        public List<FieldDef> Fields
        {
            get
            {
                if (_fields.Count == 0 && !Inited)
                {
                    Init();
                }

                List<FieldDef> result = new List<FieldDef>();

                if (!CheckedUserFields)
                {
                    AddUserFldListTeigi(SchemaTable);
                }

                foreach (FieldDef ent in _fields.Values)
                {
                    result.Add(ent);
                }

                return result;
            }
        }

        /// <summary>
        /// Names come in the same order as Fields, which is the order the column-string builders
        /// below emit them in.
        /// </summary>
        public List<string> GetFieldNameList
        {
            get
            {
                if (_fields.Count == 0 && !Inited)
                {
                    Init();
                }

                List<string> result = new List<string>();

                if (!CheckedUserFields)
                {
                    AddUserFldListTeigi(SchemaTable);
                }

                foreach (FieldDef ent in _fields.Values)
                {
                    result.Add(ent.Name);
                }

                return result;
            }
        }

        /// <summary>
        /// 全項目取得、(but除外項目複数指定可能）
        /// </summary>
        /// <param name="betumei"></param>
        /// <param name="wo">区切り ,</param>
        /// <param name="kanma"></param>
        /// <param name="crlf"></param>
        /// <returns></returns>
        public string GetFieldStrWithOut(string betumei, string wo, bool kanma = true, bool crlf = true, bool WithOutUserFld = false)
        {
            if (!Inited & _fields.Count == 0)
            {
                Init();
            }

            List<string> flds;
            flds = GetFieldNameList;

            List<string> NewList = new List<string>();

            // CutStr consumes wo through the ref parameter, and the loop runs until it is empty.
            // Exclusions are matched by ordinal List.Contains, so they must match the stored names
            // exactly.
            while (TextExtensions.isNotNull(wo))
            {
                NewList.Add(Utils.CutStr(ref wo));
            }

            string result = "";

            if (TextExtensions.isNotNull(betumei) && !betumei.EndsWith("."))
            {
                betumei += ".";
            }

            foreach (string fld in flds)
            {
                // When WithOutUserFld is set, fields flagged as user fields are left out. The flag
                // is read through GetField, which upper-cases the name.
                if (!WithOutUserFld || !GetField(fld).isUserField)
                {
                    if (!NewList.Contains(fld))
                    {
                        result += betumei + fld + ",";
                    }
                }
            }

            if (!kanma)
            {
                result = TextExtensions.RemoveLast(result, ",");
            }

            if (crlf)
            {
                return result + "\r\n";
            }
            else
            {
                return result;
            }
        }

        /// <summary>
        /// Every field not excluded is aliased with the act prefix. For example, betumei "a" with
        /// act "OLD_" yields "a.QTY as OLD_QTY,". User fields are always included, and the CRLF is
        /// always appended.
        /// </summary>
        public string GetFieldStrActWithOut(string betumei, string act, string wo, bool kanma = true)
        {
            if (!Inited & _fields.Count == 0)
            {
                Init();
            }

            List<string> flds;
            flds = GetFieldNameList;

            List<string> NewList = new List<string>();

            while (TextExtensions.isNotNull(wo))
            {
                NewList.Add(Utils.CutStr(ref wo));
            }

            string result = "";
            if (TextExtensions.isNotNull(betumei) && !betumei.EndsWith("."))
            {
                betumei += ".";
            }

            foreach (string fld in flds)
            {
                if (!NewList.Contains(fld))
                {
                    result += betumei + fld + " as " + act + fld + ",";
                }
            }

            if (!kanma)
            {
                result = TextExtensions.RemoveLast(result, ",");
            }

            return result + "\r\n";
        }

        /// <summary>
        /// 全項目取得、(but除外項目複数指定可能）, ただし除外項目はNULLで項目名出力
        /// </summary>
        /// <param name="jyogaiField"></param>
        /// <param name="kanma"></param>
        /// <param name="crlf"></param>
        /// <param name="WithOutUserFld"></param>
        /// <returns></returns>
        public string GetNullFieldStrWithOut(string jyogaiField, bool kanma = true, bool crlf = true, bool WithOutUserFld = false)
        {
            if (!Inited & _fields.Count == 0)
            {
                Init();
            }

            List<string> flds;
            flds = GetFieldNameList;

            List<string> NewList = new List<string>();

            while (TextExtensions.isNotNull(jyogaiField))
            {
                NewList.Add(Utils.CutStr(ref jyogaiField));
            }

            string result = "";

            foreach (string fld in flds)
            {
                if (!WithOutUserFld || !GetField(fld).isUserField)
                {
                    if (!NewList.Contains(fld))
                    {
                        result += "Null as " + fld + ",";
                    }
                }
            }

            if (!kanma)
            {
                result = TextExtensions.RemoveLast(result, ",");
            }

            if (crlf)
            {
                return result + "\r\n";
            }
            else
            {
                return result;
            }
        }

        /// <summary>
        /// Three output forms, given betumei "a" and prefixStr "P_" for field QTY. Normally it
        /// gives "a.QTY as P_QTY,". With asNothing it gives "a.P_QTY,". If QTY is in
        /// prefixJyogaiField, it gives plain "a.QTY,". A field in jyogaiField is dropped entirely,
        /// whatever the other lists say.
        /// </summary>
        public string GetPrefixFieldStrWithOut(string betumei, string prefixStr, string jyogaiField, string prefixJyogaiField, bool kanma = true, bool crlf = true, bool WithOutUserFld = false, bool asNothing = false)
        {
            if (!Inited & _fields.Count == 0)
            {
                Init();
            }

            List<string> flds;
            flds = GetFieldNameList;

            List<string> NewList = new List<string>();
            List<string> NewPrefixList = new List<string>();

            while (TextExtensions.isNotNull(jyogaiField))
            {
                NewList.Add(Utils.CutStr(ref jyogaiField));
            }

            while (TextExtensions.isNotNull(prefixJyogaiField))
            {
                NewPrefixList.Add(Utils.CutStr(ref prefixJyogaiField));
            }

            string result = "";

            if (TextExtensions.isNotNull(betumei) && !betumei.EndsWith("."))
            {
                betumei += ".";
            }

            foreach (string fld in flds)
            {
                if (!WithOutUserFld || !GetField(fld).isUserField)
                {
                    if (!NewList.Contains(fld))
                    {
                        if (NewPrefixList.Contains(fld))
                        {
                            result += betumei + fld + ",";
                        }
                        else if (asNothing)
                        {
                            result += betumei + prefixStr + fld + ",";
                        }
                        else
                        {
                            result += betumei + fld + " as " + prefixStr + fld + ",";
                        }
                    }
                }
            }

            if (!kanma)
            {
                result = TextExtensions.RemoveLast(result, ",");
            }

            if (crlf)
            {
                return result + "\r\n";
            }
            else
            {
                return result;
            }
        }

        /// <summary>
        /// Does not call Init itself. Its positions match GetFieldNameList only while _fields is
        /// not changed between the two calls.
        /// </summary>
        public List<string> GetFieldCaptionList
        {
            get
            {
                if (!CheckedUserFields)
                {
                    AddUserFldListTeigi(SchemaTable);
                }

                List<string> result = new List<string>();

                foreach (FieldDef ent in _fields.Values)
                {
                    result.Add(ent.Caption);
                }

                return result;
            }
        }

        /// <summary>
        /// Reads _fields as it stands. It runs neither Init nor the user-field scan, so it is empty
        /// if nothing else has loaded the fields.
        /// </summary>
        public Dictionary<string, object> GetFieldDefaultList
        {
            get
            {
                Dictionary<string, object> result = new Dictionary<string, object>();

                foreach (FieldDef ent in _fields.Values)
                {
                    result.Add(ent.Name, ent.DefaultVal);
                }

                return result;
            }
        }

        /// <summary>
        /// Each default value is turned into a string by Utils.ConvS, in the same order as
        /// GetFieldNameList.
        /// </summary>
        public List<string> GetFieldDefaultStrList
        {
            get
            {
                if (!CheckedUserFields)
                {
                    AddUserFldListTeigi(SchemaTable);
                }

                List<string> result = new List<string>();

                foreach (FieldDef ent in _fields.Values)
                {
                    result.Add(Utils.ConvS(ent.DefaultVal));
                }

                return result;
            }
        }

        /// <summary>
        /// Only fields whose Required is NullNG are listed. User fields added by the scan carry
        /// Misettei and never appear here.
        /// </summary>
        public List<string> GetFieldRequiredList
        {
            get
            {
                if (!CheckedUserFields)
                {
                    AddUserFldListTeigi(SchemaTable);
                }

                List<string> result = new List<string>();

                foreach (FieldDef ent in _fields.Values)
                {
                    if (ent.Required == TRequired.NullNG)
                    {
                        result.Add(ent.Name);
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// One entry per field, in _fields order, so positions line up with the other list getters.
        /// </summary>
        public List<List<ChoiceItem>> GetPullDowmListList
        {
            get
            {
                if (!CheckedUserFields)
                {
                    AddUserFldListTeigi(SchemaTable);
                }

                List<List<ChoiceItem>> result = new List<List<ChoiceItem>>();

                foreach (FieldDef ent in _fields.Values)
                {
                    result.Add(ent.PullDowmList);
                }

                return result;
            }
        }

        /// <summary>
        /// Uses this table's Schema, with no database prefix.
        /// </summary>
        public string SQLCreate()
        {
            return SQLCreate(this, Schema);
        }

        /// <summary>
        /// The branch is chosen by this instance's TableType, while the builders read txTable's own
        /// type and fields. ClassOnly, and any type not listed, yields an empty string.
        /// </summary>
        public string SQLCreate(TxTable txTable, string Schema)
        {
            string result = "";

            switch (TableType)
            {
                case TTableType.Table:
                case TTableType.TempTable:
                    {
                        result = CreateTableSql(txTable, Schema);
                        break;
                    }

                case TTableType.View:
                case TTableType.TempView:
                    {
                        result = CreateViewSql(txTable, Schema);
                        break;
                    }

                case TTableType.ClassOnly:
                    {
                        break;
                    }
            }

            return result;
        }

        /// <summary>
        /// Table and TempTable both produce "Create Table schema.name (" followed by the field
        /// definitions joined with CRLF and a leading comma, then ")".
        /// </summary>
        private string CreateTableSql(TxTable txTable, string schema)
        {
            string result = "";
            string startStr = "";
            string TableName = schema + "." + txTable.TableName;

            if (txTable.TableType == TTableType.Table)
            {
                startStr = "Create Table " + TableName;
            }

            if (txTable.TableType == TTableType.TempTable)
            {
                startStr = "Create Table " + TableName;
            }

            string flds = "";

            try
            {
                // This sets the flag only on this instance. If txTable is a different table,
                // reading its Fields can still trigger its own user-field scan. The finally block
                // resets the flag to false, not to its earlier value.
                SkipUserFields = true;

                foreach (FieldDef fld in txTable.Fields)
                {
                    if (TextExtensions.isNotNull(fld.Table))// 事前のテーブル定義で、まだ定義しきっていないものはスキップ
                    {
                        flds = TextExtensions.AddDelimi(flds, "\r\n,", fld.Definition(false), false);
                    }
                }

            }
            finally
            {
                SkipUserFields = false;
            }

            result = TextExtensions.AddLine(result, startStr + " (");
            result = TextExtensions.AddLine(result, flds);
            result = TextExtensions.AddLine(result, ")");

            // For databases other than Oracle, a ";" is attached through AddStrAfter. Oracle
            // statements are left without one.
            if (Database.Info.DBType != TDBType.OracleType)
            {
                result = Utils.AddStrAfter(result, ";", true);
            }

            return result;
        }

        /// <summary>
        /// Returns the column-definition part of a Create statement. Declared fields use
        /// Definition(true). User fields are rebuilt from the live catalog when GetUserField is
        /// true and are left out otherwise. Reading Fields can run Init and the user-field scan.
        /// </summary>
        public string GetTeigiStrOnly(bool GetUserField)
        {
            string result = "";

            foreach (FieldDef fld in Fields)
            {
                if (TextExtensions.isNull(fld.Table))
                {
                    fld.Table = this;
                }

                if (!fld.isUserField)
                {
                    result = TextExtensions.AddDelimi(result, "\r\n,", fld.Definition(true), false);
                }
                else if (GetUserField)
                {
                    result = TextExtensions.AddDelimi(result, "\r\n,", GetUserFieldDefinition(TableName, fld.Name), false);
                }
            }

            return result;
        }

        /// <summary>
        /// Rebuilds one column's DDL from the catalog: INFORMATION_SCHEMA.COLUMNS on SQL Server,
        /// ALL_TAB_COLUMNS otherwise. The aliases map the catalog columns onto sa's BName, CName,
        /// WName, MName, GName and NName. If no row is found, the result is an empty string.
        /// </summary>
        private string GetUserFieldDefinition(string tableName, string fieldName)
        {
            string result = "";
            DataRowEditor sa = new DataRowEditor();

            switch (Database.Info.DBType)
            {
                case TDBType.MSSQLType:
                    {
                        if (sa.GetSQL("select COLUMN_NAME as name,DATA_TYPE as BNAME,CHARACTER_MAXIMUM_LENGTH as CNAME,NUMERIC_PRECISION as WNAME,NUMERIC_SCALE as MName,COLUMN_DEFAULT as GName,IS_NULLABLE as NName from INFORMATION_SCHEMA.COLUMNS a where TABLE_CATALOG = " + Database.QuoteValue(Database.Info.Database) + " and TABLE_SCHEMA = " + Database.QuoteValue(Database.Info.Schema) + " and TABLE_NAME = " + Database.QuoteValue(tableName) + " and COLUMN_NAME =" + Database.QuoteValue(fieldName)))
                        {
                            string fldType = sa.BName;// '現存
                            string length = "";// 'サイズ
                            // Fixed-size types in this list get no size part, even though the
                            // catalog reports a numeric precision for integers.
                            if (TextExtensions.NotIn(sa.BName.ToUpper(), new string[] { "TINYINT", "SMALLINT", "INT", "BIGINT", "REAL", "MONEY", "SMALLMONEY", "TEXT", "NTEXT" }))
                            {
                                if (TextExtensions.isNotNull(sa.CName))
                                {
                                    length = Utils.Kakko(sa.CName);
                                    // 'Varchar,Charのみここ
                                }
                                else if (TextExtensions.isNotNull(sa.WName))
                                {
                                    // Precision and scale are joined before Kakko is applied. For
                                    // example, precision 12 and scale 3 give the text "12,3".
                                    length = sa.WName;// 'Decimalのみここ
                                    if (TextExtensions.isNotNull(sa.MName))
                                    {
                                        length += "," + sa.MName;
                                    }
                                    
                                    length = Utils.Kakko(length);
                                }
                            }


                            string defVal = "";// 'デフォルト
                            if (TextExtensions.isNotNull(sa.GName))
                            {
                                defVal = " Default " + sa.GName;
                            }

                            string notNull = "";// 'Not Null
                            // INFORMATION_SCHEMA reports nullability as YES or NO; the Oracle
                            // branch below tests "N" from ALL_TAB_COLUMNS.NULLABLE instead.
                            if (sa.NName == "NO")
                            {
                                notNull = " Not Null";
                            }

                            string charSet = "";

                            if (TextExtensions.In(sa.BName.ToUpper(), new string[] { "NVARCHAR", "VARCHAR", "NCHAR", "CHAR", "NTEXT", "TEXT" }))
                            {
                                charSet = " COLLATE database_default "; // VIEWのため
                                                                        // SQL SERVERのデフォルトタグにあわせた
                            }

                            // The parts are put together as name, type, size, collation, default
                            // and Not Null, each part already carrying its own leading space where
                            // needed.
                            result = fieldName + " " + fldType + length + charSet + defVal + notNull;
                        }
                        break;
                    }

                default:
                    {
                        if (sa.GetSQL("select COLUMN_NAME as name,DATA_TYPE as BName,CHAR_COL_DECL_LENGTH as CName,DATA_PRECISION as WName,DATA_SCALE as MName,DATA_DEFAULT as GName,NULLABLE as NName from ALL_TAB_COLUMNS a where OWNER=" + Database.QuoteValue(Database.Info.Schema) + " and TABLE_NAME = " + Database.QuoteValue(tableName) + " and COLUMN_NAME = " + Database.QuoteValue(fieldName)))
                        {
                            string fldType1 = sa.BName;// '現存

                            string length = "";// 'サイズ
                            // Only CLOB is excluded from a size part on this path.
                            if (TextExtensions.NotIn(sa.BName.ToUpper(), new string[] { "CLOB" }))
                            {
                                if (TextExtensions.isNotNull(sa.CName))
                                {
                                    length = Utils.Kakko(sa.CName);
                                    // 'Varchar,Charのみここ
                                }
                                else if (TextExtensions.isNotNull(sa.WName))
                                {
                                    length = sa.WName;// 'Decimalのみここ
                                    if (TextExtensions.isNotNull(sa.MName))
                                    {
                                        length += "," + sa.MName;
                                    }
                                    
                                    length = Utils.Kakko(length);
                                }
                            }


                            string defVal = "";// 'デフォルト
                            if (TextExtensions.isNotNull(sa.GName))
                            {
                                defVal = " Default " + sa.GName;
                            }

                            string notNull = "";// 'Not Null
                            if (sa.NName == "N")
                            {
                                notNull = " Not Null";
                            }

                            result = fieldName + " " + fldType1 + length + defVal + notNull;
                        }
                        break;
                    }
            }

            return result;
        }

        /// <summary>
        /// Produces "Create View schema.name", an optional column list, then "as" with the
        /// ViewSelect body, wrapped in parentheses except for SeibanTreeView.
        /// </summary>
        private string CreateViewSql(TxTable txTable, string schema)
        {
            string result = "";
            string startStr = "";
            string TableName = schema + "." + txTable.TableName;

            if (txTable.TableType == TTableType.View)
            {
                startStr = "Create View " + TableName;
            }

            if (txTable.TableType == TTableType.TempView)
            {
                startStr = "Create View " + TableName;
            }

            result = TextExtensions.AddLine(result, startStr);

            if (TextExtensions.isNotNull(txTable.ViewList))
            {
                result = TextExtensions.AddLine(result, " (" + txTable.ViewList + ")");
            }

            string st = "(";
            string fi = ")";

            if (txTable is SeibanTreeView)
            {
                st = "";
                fi = "";
            }

            result = TextExtensions.AddLine(result, " as " + st);
            result = TextExtensions.AddLine(result, txTable.ViewSelect);
            result = TextExtensions.AddLine(result, fi);

            // Removes the ledger database qualifier that SQL Server's SchemaTable adds. For
            // example, "LEDGER.dbo.ITEM" inside the body becomes "dbo.ITEM", so the view refers to
            // its tables by schema only.
            result = result.Replace(AppStartup.LedgerDb.Info.Database + "." + schema + ".", schema + ".");
            return result;
        }

        /// <summary>
        /// 生成
        /// </summary>
        public void Create()
        {
            string seqFld = "";

            // >>> Oracleの場合はシーケンスを作成する。
            if (Database.DBType == TDBType.OracleType && TextExtensions.In(SchemaTable, new string[] { AppStartup.JrnlTbl, AppStartup.AActTbl, AppStartup.ATrnTbl, AppStartup.SrvcTbl, AppStartup.RsrvTbl, AppStartup.LBaiTbl, AppStartup.LBnkTbl, AppStartup.LCalTbl, AppStartup.LChgTbl, AppStartup.LCstTbl, AppStartup.LCurTbl, AppStartup.LDivTbl, AppStartup.LHikTbl, AppStartup.LHedTbl, AppStartup.LItmTbl, AppStartup.LJikTbl, AppStartup.LZaiTbl, AppStartup.LKouTbl, AppStartup.LManTbl, AppStartup.LPrtTbl, AppStartup.LSlpTbl, AppStartup.LSAcTbl, AppStartup.LRAcTbl, AppStartup.LRecTbl, AppStartup.LHAcTbl, AppStartup.LPAcTbl, AppStartup.LSctTbl, AppStartup.LTekTbl, AppStartup.LTnkTbl, AppStartup.LWrkTbl, AppStartup.GnkLTbl, AppStartup.TogoTbl, AppStartup.LTogTbl, AppStartup.LPyATbl, AppStartup.LNykTbl, AppStartup.LSkyTbl, AppStartup.MMstTbl, AppStartup.TmplTbl }))
            {
                if (SchemaTable == AppStartup.JrnlTbl)
                {
                    seqFld = "JID";
                }
                else if (TextExtensions.In(SchemaTable, new string[] { AppStartup.AActTbl, AppStartup.ATrnTbl }))
                {
                    seqFld = "ZID";
                }
                else if (TextExtensions.In(SchemaTable, new string[] { AppStartup.LBaiTbl, AppStartup.LBnkTbl, AppStartup.LCalTbl, AppStartup.LChgTbl, AppStartup.LCstTbl, AppStartup.LCurTbl, AppStartup.LDivTbl, AppStartup.LHikTbl, AppStartup.LHedTbl, AppStartup.LItmTbl, AppStartup.LJikTbl, AppStartup.LKouTbl, AppStartup.LManTbl, AppStartup.LZaiTbl, AppStartup.LPrtTbl, AppStartup.LSlpTbl, AppStartup.LSAcTbl, AppStartup.LRAcTbl, AppStartup.LRecTbl, AppStartup.LHAcTbl, AppStartup.LPAcTbl, AppStartup.LSctTbl, AppStartup.LTekTbl, AppStartup.LTnkTbl, AppStartup.LWrkTbl, AppStartup.LTogTbl, AppStartup.LPyATbl, AppStartup.LNykTbl, AppStartup.LSkyTbl }))
                {
                    seqFld = "LID";
                }
                else if (SchemaTable == AppStartup.GnkLTbl)
                {
                    seqFld = "LID";
                }
                else if (SchemaTable == AppStartup.SrvcTbl)
                {
                    seqFld = "SID";
                }
                else if (SchemaTable == AppStartup.RsrvTbl)
                {
                    seqFld = "RID";
                }
                else if (TextExtensions.In(SchemaTable, new string[] { AppStartup.TogoTbl, AppStartup.MMstTbl, AppStartup.TmplTbl }))
                {
                    seqFld = "CID";
                }

                // Dropped before creation so that the sequence created afterwards starts fresh.
                AppStartup.LedgerDb.DropSeqence(TableName, seqFld, Schema);

                // For these two tables the sequence is dropped but, with seqFld cleared, neither
                // recreated nor given a trigger.
                if (TextExtensions.In(SchemaTable, new string[] { AppStartup.SrvcTbl, AppStartup.RsrvTbl }))
                {
                    seqFld = "";
                }
            }

            CreateTableOnly();
            AddCheckConstraintS();
            CreateIndexS();

            // Forces the next IsCreated read to query the database instead of returning a value
            // cached before creation.
            ClearIsCreated();

            // >>> Oracleの場合はシーケンス＋トリガーを作成する。
            if (Database.DBType == TDBType.OracleType && TextExtensions.isNotNull(seqFld))
            {
                AppStartup.LedgerDb.CreateSequence(TableName, seqFld, Schema);
                AppStartup.LedgerDb.CreateInsertTrigger(TableName, seqFld, Schema);
            }
        }

        /// <summary>
        /// 作成（単独Table作成）
        /// </summary>
        public void CreateTableOnly()
        {
            if (Database.DBType != TDBType.OracleType)
            {
                if (!Database.Ddl.Schema.IsExist(Schema))
                {
                    Database.Ddl.Schema.Create(Schema);
                }
            }

            Database.ExeSQL(SQLCreate());
        }

        /// <summary>
        /// Only Table gets check constraints: Alter Table cannot add one to a view. TempTable and TempView are skipped.
        /// </summary>
        public void AddCheckConstraintS()
        {
            switch (TableType)
            {
                case TTableType.Table:
                    {
                        break;
                    }

                case TTableType.View:
                    {
                        return;
                    }

                default:
                    {
                        return;
                    }
            }

            // Reading Fields can bring in user fields. Those carry an empty CheckConstraint, so
            // AddCheckConstraint skips them.
            foreach (FieldDef fld in Fields)
            {
                AddCheckConstraint(fld);
            }
        }

        /// <summary>
        /// Adds a check constraint on SchemaTable for this column when the field has constraint
        /// text; fields with empty text add nothing.
        /// </summary>
        public void AddCheckConstraint(FieldDef fld)
        {
            if (!TextExtensions.isNull(fld.CheckConstraint))
            {
                Database.Ddl.Constraint.Add(TConstraintType.Check, SchemaTable, fld.Name, fld.CheckConstraint);
            }
        }

        /// <summary>
        /// Queries the database on every read. Only IsCreated uses it, and IsCreated caches the
        /// answer.
        /// </summary>
        private bool ExistsInDatabase
        {
            get
            {
                return Database.Ddl.Table.IsExist(SchemaTable);
            }
        }

        /// <summary>
        /// Cached after the first read. The setter lets a caller record the state without a query,
        /// and ClearIsCreated forces a fresh check.
        /// </summary>
        public bool IsCreated
        {
            get
            {
                if (!_isCreated.HasValue)
                {
                    _isCreated = ExistsInDatabase;
                }

                return _isCreated.Value;
            }

            set
            {
                _isCreated = value;
            }
        }
        public void ClearIsCreated()
        {
            _isCreated = null;
        }

        /// <summary>
        /// Clears the cache first so that a later IsCreated reflects the drop. It returns whatever
        /// DropTableAndView reports.
        /// </summary>
        public bool Drop()
        {
            ClearIsCreated();
            return Database.Ddl.Table.DropTableAndView(SchemaTable);
        }

        /// <summary>
        /// Returns false for types other than Table: a view, not schema bound, takes no index. Otherwise it tries every index even
        /// after a failure, and returns false if any one of them failed. Indexs is empty unless
        /// setIndexList has run.
        /// </summary>
        public bool CreateIndexS()
        {
            bool result = true;

            switch (TableType)
            {
                case TTableType.Table:

                    {
                        break;
                    }

                default:
                    {
                        return false;
                    }
            }

            foreach (IndexDef index in Indexs)
            {
                // The name comes from the index, but the table is always this instance's
                // SchemaTable, whatever index.SchemaTable holds.
                if (!Database.Ddl.Index.Create(index.IsPrimaryIndex, index.IsUnique, SchemaTable, index.Name, index.FieldStrs))
                {
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// Builds a union of log rows and current rows for a log view. Column names of the original
        /// table come from the catalog in definition order, so both halves list the same columns in
        /// the same order. Each name is qualified with alias l or a through AddBetumeiToFldsStr.
        /// Current rows get IdSource.MaxLID as LID and empty cast strings for MKUBU and ORGDATE.
        /// </summary>
        public string MakeLogViewSQL(string LogTblStr, string OrgTblStr)
        {
            string result = "";

            string sql = "";
            // The catalog lookup uses this TxTable's bare TableName, with the schema taken from
            // Database.Info.
            TxTable mtbl = AppStartup.Teigi.GetTable(OrgTblStr);
            if (Database.Info.DBType == TDBType.MSSQLType)
            {
                sql = "select COLUMN_NAME from INFORMATION_SCHEMA.COLUMNS where TABLE_CATALOG = " + Database.QuoteValue(Database.Info.Database) + " and TABLE_SCHEMA = " + Database.QuoteValue(Database.Info.Schema) + " and TABLE_NAME = " + Database.QuoteValue(mtbl.TableName) + " order by ORDINAL_POSITION";
                // ORDINAL_POSITIONとあるものは、フィールドの定義順のことで、SQLServerの場合のみしか
            }
            else if (Database.Info.DBType == TDBType.OracleType)
            {
                sql = "select COLUMN_NAME from ALL_TAB_COLUMNS where OWNER = " + Database.QuoteValue(Database.Info.Schema) + " and TABLE_NAME = " + Database.QuoteValue(mtbl.TableName) + " order by COLUMN_ID";
            }

            // Joins the column names with commas. The log table must have columns of the same
            // names, in addition to LID, MKUBU and ORGDATE.
            string flds = Database.GetStrAll(",", sql);

            // This is UNION, not UNION ALL, so rows that are identical across both halves appear
            // only once.
            result = @"
select l.LID,l.MKUBU,l.ORGDATE," + Utils.AddBetumeiToFldsStr(flds, "l") + @" from " + LogTblStr + @" l
union
select " + IdSource.MaxLID + @" as LID," + Database.MojiIns_Cast("") + @" as MKUBU," + Database.MojiIns_Cast("") + @" as ORGDATE, " + Utils.AddBetumeiToFldsStr(flds, "a") + @" from " + OrgTblStr + " a";

            return result;
        }
    }
}
