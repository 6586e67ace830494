/*
 * Defines the schema objects for a table: SchemaIndex groups FieldDef columns into an index,
 * ForeignKeyLink pairs two key fields, and FieldDef holds the settings of one column. Most
 * FieldDef getters first call InitField, so the owning TxTable is initialized lazily. They then
 * return the field's own value or, while it still holds an "unset" marker, the value inherited
 * from MasterField, and otherwise a fixed default. All SetField overloads funnel into one method
 * that also applies the LOTNAME length rule and, for certain table kinds, appends a date check
 * constraint. FieldDef also builds per-database ALTER TABLE statements, and DbOperationException
 * carries key/value diagnostics for failed statements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Data;

namespace AlneNix
{
    /// <summary>
    /// No SetIndex overload touches the uniqueness flag, so it is only set through IsUnique or
    /// _isUnique.
    /// </summary>
    public class SchemaIndex
    {
        private string b;
        private string c;
        public bool _isPrimaryIndex;
        public bool _isUnique;
        /// <summary>
        /// Both accessors hand over the backing list itself, so callers share and can mutate the
        /// same list instance.
        /// </summary>
        public List<FieldDef> Fields { get { return d; } set { d = value; } }
        /// <summary>
        /// Builds a new list on each read from FieldDef.Name, which uppercases, so a field created
        /// as "code" appears as "CODE".
        /// </summary>
        public List<string> FieldStrs
        {
            get
            {
                List<string> keys = new List<string>();
                foreach (FieldDef cf in d)
                {
                    keys.Add(cf.Name);
                }
                return keys;
            }
        }
        /// <summary>
        /// Folds each uppercased field name into a running string through BetweenAddStr with "," as
        /// the separator; the string starts empty, so an index with no fields yields an empty
        /// result.
        /// </summary>
        public string FieldsStr
        {
            get
            {
                string keys = "";
                foreach (FieldDef cf in d)
                {
                    keys = a.BetweenAddStr(",", keys, cf.Name);
                }
                return keys;
            }
        }
        /// <summary>
        /// Field initializers run before any constructor body, so a and d are ready when the
        /// constructors call SetIndex.
        /// </summary>
        private AppUtilities a = AppGlobals.UL;
        private List<FieldDef> d = new List<FieldDef>();
        public SchemaIndex() { }
        /// <summary>
        /// Goes through the array overload of SetIndex, which copies the array into a new list;
        /// name and schema table stay null.
        /// </summary>
        public SchemaIndex(FieldDef[] fields, bool isPrimaryInde)
        {
            SetIndex(null, null, fields, isPrimaryInde);
        }
        /// <summary>
        /// Stores the caller's list itself, not a copy.
        /// </summary>
        public SchemaIndex(List<FieldDef> fields, bool isPrimaryInde)
        {
            SetIndex(null, null, fields, isPrimaryInde);
        }
        /// <summary>
        /// Each string becomes a new FieldDef named by it; the index name stays null.
        /// </summary>
        public SchemaIndex(string schmTbl, List<string> fields, bool isPrimaryIndex)
        {
            SetIndex(null, schmTbl, fields, isPrimaryIndex);
        }
        /// <summary>
        /// Replaces the backing list by reference, so later edits to the caller's list show through
        /// Fields, FieldStrs and FieldsStr.
        /// </summary>
        public void SetIndex(string name, string schmTbl, List<FieldDef> fields, bool isPrimaryIndex)
        {
            b = name;
            c = schmTbl;
            _isPrimaryIndex = isPrimaryIndex;
            d = fields;
        }
        /// <summary>
        /// fields must be non-null, because ToList throws ArgumentNullException on a null source.
        /// </summary>
        public void SetIndex(string name, string schmTbl, FieldDef[] fields, bool isPrimaryIndex)
        {
            SetIndex(name, schmTbl, fields.ToList(), isPrimaryIndex);
        }
        /// <summary>
        /// Clears and refills the list currently held instead of allocating a new one; if that list
        /// came from the List&lt;FieldDef&gt; overload, the caller's list is emptied and refilled
        /// too.
        /// </summary>
        public void SetIndex(string name, string schmTbl, List<string> fieldstrs, bool isPrimaryIndex)
        {
            b = name;
            c = schmTbl;
            _isPrimaryIndex = isPrimaryIndex;
            d.Clear();
            foreach (string fs in fieldstrs)
            {
                d.Add(new FieldDef(fs));
            }
        }

        public string Name { get => b; set => b = value; }
        public string SchmTbl { get => c; set => c = value; }
        public bool IsPrimaryIndex { get => _isPrimaryIndex; set => _isPrimaryIndex = value; }
        public bool IsUnique { get { return _isUnique; } set { _isUnique = value; } }

    }

    /// <summary>
    /// FieldDef.TriggerConnect holds a list of these pairs.
    /// </summary>
    public class ForeignKeyLink
    {
        public FieldDef TargetKeyField;
        public FieldDef FromKeyField;
        public ForeignKeyLink(FieldDef targetKeyField, FieldDef fromKeyField)
        {
            TargetKeyField = targetKeyField;
            FromKeyField = fromKeyField;
        }
    }

    /// <summary>
    /// The private fields hold only values set on this instance, while the getters blend them with
    /// MasterField, so reading a property can return something other than the value last assigned.
    /// </summary>
    public class FieldDef
    {
        private DdlBuilder a;
        private string b;
        private string c;
        private string d;
        private TFieldKind e;
        private TFieldType f;
        private int g;
        private int h;
        private object i;
        private bool j;
        private TRequired k;
        private TNotNull l;
        private string m;
        private string o;
        private string p;
        private bool q;
        private List<ChoiceItem> r;
        private int s;
        private TFieldTp t;
        private ImeMode u;
        private string v;
        private string w;
        private string x;
        private TxTable y;
        private FieldDef z;
        private FieldDef aa;
        private List<ForeignKeyLink> ab;
        private string ac;
        private string ad;
        private bool? ae;

        /// <summary>
        /// When true, the name-ending-in-DATE rule in SetField and CheckConstraint is skipped, so
        /// only an explicit date Tp brings in the date constraint.
        /// </summary>
        public bool isUserField=false;
        /// <summary>
        /// Returns the stored name uppercased, or "" when none is set; iName returns the same name
        /// with its original case.
        /// </summary>
        public string Name { get { InitField(); return (b == null ? "" : b.ToUpper()); } set { b = value; } }
        public string FieldName { get { return Name; } }
        public string iName { get { return b; } }
        public string TableBetu { get { InitField(); return (c == null ? "" : c); } set { c = value; } }
        /// <summary>
        /// An unset caption falls back to the raw stored name, not the uppercased Name, so a field
        /// named "code" with no caption shows "code".
        /// </summary>
        public string Caption { get { InitField(); return (d == null ? b : d); } set { d = value; } }
        /// <summary>
        /// Inherited getters share one pattern: the own value unless it equals its unset marker
        /// (UnKind here), then MasterField's value, then a fixed default; masters can themselves
        /// have masters, so a lookup walks the whole chain.
        /// </summary>
        public TFieldKind Kind { get { InitField(); return (e == TFieldKind.UnKind ? (z == null ? TFieldKind.UnKind : z.Kind) : e); } set { e = value; } }
        public TFieldType Type { get { InitField(); return (f == TFieldType.Unknown ? (z == null ? TFieldType.Unknown : z.Type) : f); } set { f = value; } }
        /// <summary>
        /// Zero counts as unset, so a length of 0 cannot be kept while a master exists: with g = 0
        /// and a master whose Length is 20, Length returns 20.
        /// </summary>
        public int Length { get { InitField(); return (g == 0 ? (z == null ? 0 : z.Length) : g); } set { g = value; } }
        public int DecimalPoint { get { InitField(); return (h == 0 ? (z == null ? 0 : z.DecimalPoint) : h); } set { h = value; } }
        /// <summary>
        /// After inheritance, a default that TextExtensions.isNull reports as null becomes "" for
        /// String and Memo types, so text columns never report a null default.
        /// </summary>
        public object DefaultVal { get { InitField(); var df = (i == null ? (z == null ? null : z.DefaultVal) : i); if (TextExtensions.isNull(df) && TextExtensions.In(Type, TFieldType.String, TFieldType.Memo)) { df = ""; } return df; } set { i = value; } }
        public bool ReadOny { get { InitField(); return j; } set { j = value; } }
        /// <summary>
        /// Misettei is the unset marker; with no master, the result is NullOK.
        /// </summary>
        public TRequired Required { get { InitField(); return (k == TRequired.Misettei ? (z == null ? TRequired.NullOK : z.Required) : k); } set { k = value; } }
        /// <summary>
        /// Decimal and Int columns always report NullNG, whatever is stored; _NotNull exposes the
        /// raw stored value without this rule or inheritance.
        /// </summary>
        public TNotNull NotNull { get { InitField(); if (TextExtensions.In(Type, TFieldType.Decimal, TFieldType.Int)) { return TNotNull.NullNG; } else { return (l == TNotNull.Misettei ? (z == null ? TNotNull.NullOK : z.NotNull) : l); } } set { l = value; } }
        public TNotNull _NotNull { get { return l; } set { l = value; } }
        /// <summary>
        /// An explicit constraint wins, while a stored value equal to NotCons suppresses every
        /// constraint, including an inherited one, by returning "".
        /// </summary>
        public string CheckConstraint
        {
            get
            {
                InitField();
                if (TextExtensions.isNull(m))
                {
                    // Without an own constraint, inheriting needs a master with the same name, or
                    // both names ending in DATE; for example ORDERDATE with master BASEDATE still
                    // inherits.
                    if (TextExtensions.isNull(z) || (Name != z.Name && !(TextExtensions.Substr(Name, Name.Length - 4, 4) == "DATE" && TextExtensions.Substr(z.Name, z.Name.Length - 4, 4) == "DATE")))
                    {
                        return "";
                    }
                    else if (TextExtensions.In(Tp, TFieldTp.tpDate, TFieldTp.tpDate19, TFieldTp.tpSDate, TFieldTp.tpEDate, TFieldTp.tpY4MM)
                        || (!isUserField && Tp == TFieldTp.tpNon && TextExtensions.Substr(Name, Name.Length - 4, 4) == "DATE" && Name != "INPUTDATE" && Name != "APPROVEDATE"))
                    {
                        // Date-like fields, chosen by Tp (including tpY4MM) or, for non-user tpNon
                        // fields, by a name ending in DATE other than INPUTDATE and APPROVEDATE,
                        // inherit only on plain tables of the listed kinds outside the user and
                        // AActTbl tables; elsewhere they get no constraint.
                        if (TextExtensions.isNotNull(y) && y.TableType == TTableType.Table && TextExtensions.In(y.TableKind, TTableKind.Master, TTableKind.Transaction, TTableKind.Kanri, TTableKind.SrvcMst, TTableKind.SrvcTran)
                            && TextExtensions.NotIn(y.TableKind, TTableKind.DBoard) && TextExtensions.NotIn(y.SchemaTable, AppGlobals.UserTbl, AppGlobals.AActTbl))
                        {
                            return z.CheckConstraint;
                        }
                        else
                        {
                            return "";
                        }
                    }
                    else
                    {
                        // Fields that are not date-like inherit the master's constraint without
                        // further table checks.
                        return z.CheckConstraint;
                    }
                }
                else if (m == NotCons)
                {
                    return "";
                }
                else
                {
                    return m;
                }
            } set { m = value; }
        }
        /// <summary>
        /// Evaluated once by the static initializer; an explicit CheckConstraint equal to this text
        /// marks "no constraint".
        /// </summary>
        public static string NotCons = MessageTranslator.TransMsg(39982);
        /// <summary>
        /// Decides on inheriting with TextExtensions.isNull rather than a plain null test, unlike
        /// Hint, Lang or Roll.
        /// </summary>
        public string ForeignKey { get { InitField(); return (TextExtensions.isNull(o) ? (z == null ? "" : z.ForeignKey) : o); } set { o = value; } }
        /// <summary>
        /// A null hint inherits the master's whole hint. Once set, even to "", the hint is this
        /// text followed by each choice item's Description, or its ShowVal when Description is
        /// empty, joined through AddLine. Only this field's own choice list r is read, not an
        /// inherited one.
        /// </summary>
        public string Hint
        {
            get
            {
                InitField();
                if (p == null)
                {
                    return (z == null ? "" : z.Hint);
                }
                else
                {
                    string hint = "";
                    if (r != null && 0 < r.Count)
                    {
                        foreach (ChoiceItem pd in r)
                        {
                            if (!TextExtensions.isNull(pd.Description))
                            {
                                hint = TextExtensions.AddLine(hint, pd.Description);
                            }
                            else if (!TextExtensions.isNull(pd.ShowVal))
                            {
                                hint = TextExtensions.AddLine(hint, pd.ShowVal);
                            }
                        }
                    }
                    string ret = p;
                    ret = TextExtensions.AddLine(ret, hint);

                    return ret;
                }
            }
            set { p = value; }
        }
        public bool SystemAutoSet { get { InitField(); return q; } set { q = value; } }
        /// <summary>
        /// The choice list is inherited here, yet Hint and Description build their item lines only
        /// from the own list.
        /// </summary>
        public List<ChoiceItem> PullDowmList { get { InitField(); return (r == null ? (z == null ? null : z.PullDowmList) : r); } set { r = value; } }
        /// <summary>
        /// Zero counts as unset; with no master, the width is 10.
        /// </summary>
        public int DefWidth { get { InitField(); return (s == 0 ? (z == null ? 10 : z.DefWidth) : s); } set { s = value; } }
        /// <summary>
        /// Uses the enum's zero value as the unset marker, not tpNon by name.
        /// </summary>
        public TFieldTp Tp { get { InitField(); return (t == 0 ? (z == null ? TFieldTp.tpNon : z.Tp) : t); } set { t = value; } }
        /// <summary>
        /// ImeMode.NoControl is the zero value, so setting NoControl here still defers to a
        /// master's setting.
        /// </summary>
        public ImeMode Ime { get { InitField(); return (u == 0 ? (z == null ? ImeMode.NoControl : z.Ime) : u); } set { u = value; } }
        public string Lang { get { InitField(); return (v == null ? (z == null ? "ja" : z.Lang) : v); } set { v = value; } }
        public string Roll { get { InitField(); return (w == null ? (z == null ? "" : z.Roll) : w); } set { w = value; } }
        /// <summary>
        /// Works like Hint, but each item line is prefixed with InpuVal and a colon. For example,
        /// own text "Status" with items (1, Open) and (2, Closed) gives "Status" followed by
        /// "1:Open" and "2:Closed"; a null InpuVal leaves only the colon.
        /// </summary>
        public string Description
        {
            get
            {
                InitField();
                if (x == null)
                {
                    return (z == null ? "" : z.Description);
                }
                else
                {
                    string desc = "";
                    if (r != null && 0 < r.Count)
                    {
                        foreach (ChoiceItem pd in r)
                        {
                            if (!TextExtensions.isNull(pd.Description))
                            {
                                desc = TextExtensions.AddLine(desc, pd.InpuVal?.ToString() + ":" + pd.Description);
                            }
                            else if (!TextExtensions.isNull(pd.ShowVal))
                            {
                                desc = TextExtensions.AddLine(desc, pd.InpuVal?.ToString() + ":" + pd.ShowVal);
                            }
                        }
                    }
                    string ret = x;
                    ret = TextExtensions.AddLine(ret, desc);

                    return ret;
                }
            }
            set { x = value; }
        }
        /// <summary>
        /// Acts only once a Table is attached and not yet Inited; the getters call it first so
        /// table setup runs before any value is read, and fields without a table simply return
        /// their stored values.
        /// </summary>
        public void InitField()
        {
            if (TextExtensions.isNotNull(y))
            {
                if (!Table.Inited)
                {
                    Table.Init();
                }
            }
        }
        /// <summary>
        /// The setter also replaces a with the table database's SQL object, so the value must be
        /// non-null or reading Database throws NullReferenceException.
        /// </summary>
        public TxTable Table
        {
            get { return y; }
            set { y = value; a = y.Database.SQL; }
        }
        public FieldDef MasterField { get { InitField(); return z; } set { z = value; } }
        public FieldDef TriggerMasterField { get { return aa; } set { aa = value; } }
        public List<ForeignKeyLink> TriggerConnect { get { return ab; } set { ab = value; } }
        /// <summary>
        /// Unlike most getters, it does not call InitField before reading.
        /// </summary>
        public string TriggerSQL { get { return (ac == null ? (z == null ? "" : z.TriggerSQL) : ac); } set { ac = value; } }

        public FieldDef() { }
        /// <summary>
        /// Passes name as SetField's name argument and null as tablebetu. Table is still null
        /// during construction, so SetField never adds the date check constraint here.
        /// </summary>
        public FieldDef(string name = null, string Caption = null
            , TFieldKind kind = TFieldKind.UnKind
            , TFieldType type = TFieldType.Unknown
            , int length = 0
            , int decimalPoint = 0
            , bool systemAutoSet = false
            , object defVal = null
            , TRequired required = TRequired.Misettei
            , TNotNull notNull = TNotNull.Misettei
            , string checkConstraint = ""
            , string foreignKey = ""
            , TFieldTp tp = TFieldTp.tpNon
            , int defWidth = 0
            , List<ChoiceItem> pullDowmList = null
            , ImeMode imeMode = ImeMode.NoControl
            , string hint = null
            , string lang = null
            , string roll = null
            , string description = null)
        {
            string cap = name;
            SetField(Caption, kind, type
                , length
                , decimalPoint
                , systemAutoSet
                , defVal
                , required
                , notNull
                , checkConstraint
                , foreignKey
                , tp
                , defWidth
                , pullDowmList
                , imeMode
                , hint
                , lang
                , roll
                , description
                , cap
                , null);
        }
        /// <summary>
        /// Initializes the master's table first, applies the given values through SetField, and
        /// only then links masterFiled as MasterField, which must be non-null. Hint, lang, roll,
        /// description and Caption default to "" rather than null here, so they are not inherited
        /// unless null is passed; SetField receives null for the table alias, so c is cleared.
        /// </summary>
        public void SetFieldFromField(FieldDef masterFiled
            , string Caption = ""
            , TFieldKind kind = TFieldKind.UnKind
            , TFieldType type = TFieldType.Unknown
            , int length = 0
            , int decimalPoint = 0
            , bool systemAutoSet = false
            , object defVal = null
            , TRequired required = TRequired.Misettei
            , TNotNull notNull = TNotNull.Misettei
            , string checkConstraint = ""
            , string foreignKey = ""
            , TFieldTp tp = TFieldTp.tpNon
            , int defWidth = 0
            , List<ChoiceItem> pullDowmList = null
            , ImeMode imeMode = ImeMode.NoControl
            , string hint = ""
            , string lang = ""
            , string roll = ""
            , string description = ""
            , string name = null, string tablebetu = "")
        {
            if (TextExtensions.isNotNull(masterFiled.Table) && !masterFiled.Table.Inited)
            {
                masterFiled.Table.Init();
            }
            string cap = name;
            SetField(Caption, kind, type
                , length
                , decimalPoint
                , systemAutoSet
                , defVal
                , required
                , notNull
                , checkConstraint
                , foreignKey
                , tp
                , defWidth
                , pullDowmList
                , imeMode
                , hint
                , lang
                , roll
                , description
                , cap
                , null);
            z = masterFiled;
        }
        /// <summary>
        /// Forwards with name null, so the stored name is kept, and sets the table alias.
        /// </summary>
        public void SetField(string Caption, string tablebetu
            , TFieldKind kind
            , TFieldType type
            , int length
            , int decimalPoint
            , bool systemAutoSet
            , object defVal
            , TRequired required
            , TNotNull notNull
            , string checkConstraint
            , string foreignKey
            , TFieldTp tp
            , int defWidth = 0
            , List<ChoiceItem> pullDowmList = null
            , ImeMode imeMode = ImeMode.NoControl
            , string hint = null
            , string lang = null
            , string roll = null
            , string description = null)
        {
            SetField(Caption, kind, type
                , length
                , decimalPoint
                , systemAutoSet
                , defVal
                , required
                , notNull
                , checkConstraint
                , foreignKey
                , tp
                , defWidth
                , pullDowmList
                , imeMode
                , hint
                , lang
                , roll
                , description
                , null
                , tablebetu);
        }
        /// <summary>
        /// Overwrites every stored setting, so omitted arguments reset the values to their unset
        /// markers; only a null name leaves the stored name in place.
        /// </summary>
        public void SetField(string Caption = null
            , TFieldKind kind = TFieldKind.UnKind
            , TFieldType type = TFieldType.Unknown
            , int length = 0
            , int decimalPoint = 0
            , bool systemAutoSet = false
            , object defVal = null
            , TRequired required = TRequired.Misettei
            , TNotNull notNull = TNotNull.Misettei
            , string checkConstraint = ""
            , string foreignKey = ""
            , TFieldTp tp = TFieldTp.tpNon
            , int defWidth = 0
            , List<ChoiceItem> pullDowmList = null
            , ImeMode imeMode = ImeMode.NoControl
            , string hint = null
            , string lang = null
            , string roll = null
            , string description = null
            , string name = null
            , string tablebetu = null)
        {
            if (name != null)
            {
                b = name;
            }
            d = Caption;
            c = tablebetu;
            e = kind;
            q = systemAutoSet;
            f = type;
            // A name containing LOTNAME in any letter case, or Tp tpLotName, replaces whatever
            // length was passed with AppGlobals.NN.CodeLen.
            if (TextExtensions.isNotNull(b) && TextExtensions.Pos(b.ToUpper(), "LOTNAME", false) >= 0
                || tp == TFieldTp.tpLotName)
            {
                length = AppGlobals.NN.CodeLen;
            }
            g = length;
            h = decimalPoint;
            i = defVal;
            k = required;
            l = notNull;

            // The date rule applies only when Table was attached before this call, on a plain
            // Master, Transaction or Kanri table outside the user, AActTbl and LTogTbl tables;
            // this set differs from the one the CheckConstraint getter tests.
            if (TextExtensions.isNotNull(y) && y.TableType == TTableType.Table
                && TextExtensions.In(y.TableKind, TTableKind.Master, TTableKind.Transaction, TTableKind.Kanri)
                && TextExtensions.NotIn(y.TableKind, TTableKind.DBoard) && TextExtensions.NotIn(y.SchemaTable, AppGlobals.UserTbl, AppGlobals.AActTbl, AppGlobals.LTogTbl))
            {
                // Date fields qualify by Tp or, for non-user tpNon fields, by a name ending in
                // DATE other than INPUTDATE and APPROVEDATE; LASTSIMEDATE never receives the
                // clause.
                if (TextExtensions.In(tp, TFieldTp.tpDate, TFieldTp.tpDate19, TFieldTp.tpSDate, TFieldTp.tpEDate)
                    || (!isUserField && tp == TFieldTp.tpNon && TextExtensions.Substr(Name, Name.Length - 4, 4) == "DATE" && Name != "INPUTDATE" && Name != "APPROVEDATE"))
                {
                    if (Name != "LASTSIMEDATE")
                    {
                        // The clause is built as PlusAnd of the passed constraint, then "(", the
                        // IsNull text, " or ", the SQLLen text and "=9)"; the IsNull text is also
                        // kept in ad.
                        ad = AppGlobals.LL.IsNull(Name, false) + " or ";

                        checkConstraint = AppGlobals.LL.PlusAnd(checkConstraint) + "(" + ad + " " + AppGlobals.LL.SQLLen(Name) + "=9)";
                    }
                }
            }
            m = checkConstraint;
            o = foreignKey;
            t = tp;
            s = defWidth;
            r = pullDowmList;
            u = imeMode;
            p = hint;
            v = lang;
            w = roll;
            x = description;
        }
        /// <summary>
        /// A null argument is ignored; otherwise Copy transfers every instance field, including
        /// Table, MasterField and the cached IsCreated result.
        /// </summary>
        public void SetField(FieldDef copyfield)
        {
            if (copyfield != null)
            {
                Copy(copyfield, this);
            }
        }
        /// <summary>
        /// Copies every instance field, public and private, by reflection, looking each one up by
        /// name on fromF's runtime type; reference fields such as the choice list and trigger links
        /// end up shared by both objects.
        /// </summary>
        public void Copy(FieldDef fromF, FieldDef toF)
        {
            System.Reflection.FieldInfo[] fs = toF.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
            System.Type t = fromF.GetType();
            foreach (System.Reflection.FieldInfo f in fs)
            {
                System.Reflection.FieldInfo nf = t.GetField(f.Name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
                f.SetValue(toF, nf.GetValue(fromF));
            }
        }
        /// <summary>
        /// Visits only public fields and copies only values that are non-null in fromF, so private
        /// settings and null values on this object are left as they are.
        /// </summary>
        public void Wrap(FieldDef fromF)
        {
            System.Reflection.FieldInfo[] fs = GetType().GetFields();
            System.Type t = fromF.GetType();
            foreach (System.Reflection.FieldInfo f in fs)
            {
                System.Reflection.FieldInfo nf = t.GetField(f.Name);
                if (nf.GetValue(fromF) != null)
                {
                    f.SetValue(this, nf.GetValue(fromF));
                }
            }
        }
        /// <summary>
        /// Fills a caption that TextExtensions.isNull reports as empty with the raw stored name.
        /// </summary>
        public void Check()
        {
            if (TextExtensions.isNull(d))
            {
                d = b;
            }
        }
        /// <summary>
        /// Tests the stored caption d, not the name; a field built with no caption reports true
        /// until Check runs or Caption is assigned.
        /// </summary>
        public bool IsNull()
        {
            bool ret = false;
            if (d == null)
            {
                ret = true;
            }
            return ret;
        }
        /// <summary>
        /// MemberwiseClone copies shallowly, so the clone shares the choice list, trigger links,
        /// Table and MasterField with the original.
        /// </summary>
        public FieldDef Clone()
        {
            return (FieldDef)MemberwiseClone();
        }
        /// <summary>
        /// a is assigned only by the Table setter, so Table must be set before this is called.
        /// </summary>
        public string Definition(bool NeedCollation = false) { return a.Field.Definition(this, NeedCollation); }
        /// <summary>
        /// Works on tbl and fld, not on this instance. Each branch starts from the column name plus
        /// its type definition; database types other than SQL Server and Oracle fall through
        /// without running any statement.
        /// </summary>
        public void AlterTableOnly_ByAlterColumn(TxTable tbl, FieldDef fld)
        {
            string fN = fld.Name.ToUpper();
            string schTbl = tbl.SchemaTable;
            string s = "";
            string SQL = fN + " " + AppGlobals.LL.SQL.Field.DefinitionFieldType(fld) + "";
            switch (AppGlobals.LL.DBType)
            {
                // SQL Server changes the type and the nullability in one ALTER COLUMN.
                case TDBType.MSSQLType:
                    SQL = AppGlobals.UL.BetweenAddStr(" ", SQL, AppGlobals.LL.SQL.Field.DefinitionNotNull(fld.NotNull));
                    SQL = "Alter Table " + schTbl + " Alter Column " + SQL;
                    AppGlobals.LL.ExeSQL(SQL);
                    break;
                case TDBType.OracleType:
                    // String types are modified in place.
                    if (TextExtensions.In(fld.Type, TFieldType.String, TFieldType.UniString))
                    {
                        SQL = "Alter Table " + schTbl + " Modify " + SQL;
                        AppGlobals.LL.ExeSQL(SQL);
                    }
                    else
                    {
                        // Oracle refuses to change the data type of a column that holds data, so
                        // values are parked in a temporary column. The code adds it with the new
                        // type, a default and NOT NULL, copies values across, empties and modifies
                        // the original, copies them back, then drops the temporary constraint and
                        // column.
                        string strTempName = "TEMP_SCIPT_COLUMN";
                        string chkName = AppGlobals.LL.SQL.Constraint.MakeConstraintName(TConstraintType.Check, tbl.TableName, strTempName);
                        // Replacing every occurrence of the field name text points the check
                        // constraint at the temporary column, so the parked values are checked
                        // too.
                        string check = fld.CheckConstraint.Replace(fN, strTempName);
                        string s1 = AppGlobals.LL.SQL.Field.DefinitionFieldType(fld) + " DEFAULT " + fld.DefaultVal?.ToString() + " NOT NULL";
                        s = strTempName + " " + s1;
                        // A temporary column left over from an earlier run is dropped first, so
                        // the Add cannot collide with it.
                        if (0 < AppGlobals.LL.GetInt("select count(*) from USER_TAB_COLUMNS where TABLE_NAME=" + AppGlobals.LL.MojiIns(tbl.TableName) + " and COLUMN_NAME=" + AppGlobals.LL.MojiIns(strTempName)))
                        {
                            AppGlobals.LL.ExeSQL("Alter table " + schTbl + " Drop(" + strTempName + ")");
                        }
                        AppGlobals.LL.ExeSQL("Alter table " + schTbl + " Add " + s);
                        if (TextExtensions.isNotNull(check))
                        {
                            AppGlobals.LL.ExeSQL("Alter table " + schTbl + " Add CONSTRAINT " + chkName + " CHECK (" + check + ")");
                        }
                        AppGlobals.LL.ExeSQL("Update " + schTbl + " set " + strTempName + "=" + fN);
                        // The original column must accept NULL before it can be emptied; NULLABLE
                        // "N" marks a NOT NULL column.
                        if ("N" == AppGlobals.LL.GetStr("select NULLABLE from USER_TAB_COLUMNS where TABLE_NAME=" + AppGlobals.LL.MojiIns(tbl.TableName) + " and COLUMN_NAME=" + AppGlobals.LL.MojiIns(fN)))
                        {
                            AppGlobals.LL.ExeSQL("Alter table " + schTbl + " Modify " + fN + " NULL");
                        }
                        AppGlobals.LL.ExeSQL("Update " + schTbl + " set " + fN + "=NULL");
                        AppGlobals.LL.ExeSQL("Alter table " + schTbl + " Modify " + SQL);
                        AppGlobals.LL.ExeSQL("Update " + schTbl + " set " + fN + "=" + strTempName);
                        AppGlobals.LL.ExeSQL("Alter table " + schTbl + " Modify " + fN + " NOT NULL");
                        if (TextExtensions.isNotNull(check))
                        {
                            AppGlobals.LL.ExeSQL("Alter table " + schTbl + " Drop CONSTRAINT " + chkName);
                        }
                        AppGlobals.LL.ExeSQL("Alter table " + schTbl + " Drop(" + strTempName + ")");
                    }
                    break;
            }
        }
        /// <summary>
        /// Builds the name, the type, a DEFAULT from ConvS of the default value, and NOT NULL when
        /// NotNull is NullNG; NotNull always reports NullNG for Decimal and Int, so those columns
        /// are added NOT NULL.
        /// </summary>
        public void AlterTableOnly_ByAdd(TxTable tbl, FieldDef fld)
        {
            string fN = fld.Name.ToUpper();
            string schTbl = tbl.SchemaTable;
            string notNull = "";
            if (fld.NotNull == TNotNull.NullNG) { notNull = " NOT NULL "; } else { notNull = ""; }
            string SQL = fN + " " + AppGlobals.LL.SQL.Field.DefinitionFieldType(fld) + " Default " + AppGlobals.UL.ConvS(fld.DefaultVal, false) + notNull;
            switch (AppGlobals.LL.DBType)
            {
                default:
                    break;
                // SQL Server, Oracle and DB2 share one ADD statement; MDB and any other type run
                // nothing.
                case TDBType.MSSQLType:
                case TDBType.OracleType:
                case TDBType.DB2Type:
                    SQL = "Alter Table " + schTbl + " Add " + SQL;
                    AppGlobals.LL.ExeSQL(SQL);
                    break;
                // Appends the CheckConstraint text straight after the definition, backfills the
                // default into existing rows before the NOT NULL statement, and issues a separate
                // default statement when TextExtensions.isNotNull accepts the converted default.
                case TDBType.PostgreSQLType:
                    SQL = "Alter Table " + schTbl + " Add Column " + SQL + fld.CheckConstraint;
                    AppGlobals.LL.ExeSQL(SQL);
                    if (notNull == " NOT NULL ")
                    {
                        AppGlobals.LL.ExeSQL("Update " + schTbl + " set " + fN + "=" + AppGlobals.UL.ConvS(fld.DefaultVal, false));
                        SQL = "Alter Table " + schTbl + " Add Column " + fN + " Set " + notNull;
                        AppGlobals.LL.ExeSQL(SQL);
                    }
                    if (TextExtensions.isNotNull(AppGlobals.UL.ConvS(fld.DefaultVal, false)))
                    {
                        SQL = "Alter Table " + schTbl + " Add Column " + fN + " Set Default " + AppGlobals.UL.ConvS(fld.DefaultVal, false);
                        AppGlobals.LL.ExeSQL(SQL);
                    }
                    break;
                case TDBType.MDBType:
                    break;
            }
        }
        /// <summary>
        /// Queries on every read using the table's schema name, so Table must be set or
        /// y.SchemaTable throws.
        /// </summary>
        public bool IsExist { get { return AppGlobals.LL.Ddl.Field.IsExist(y.SchemaTable, Name, ""); } }
        /// <summary>
        /// Caches the first answer in ae and never refreshes it, so a column created or dropped
        /// later goes unseen; Copy and Clone carry the cached value over.
        /// </summary>
        public bool IsCreated { get { InitField(); if (!ae.HasValue) { ae = IsExist; } return (bool)ae; } }
    }
    /// <summary>
    /// No constructor sets the diagnostic fields, so callers fill them in after creating the
    /// exception.
    /// </summary>
    public class DbOperationException : Exception
    {
        public List<TKeyVal> KeyValList;
        public bool EmergencyErr;
        public System.Data.Common.DbException DbErr;
        public int MsgType;
        public bool isDoujiJikkouErr;
        public bool isKoushinKyougouErr;
        /// <summary>
        /// Creates the list on first use, so KeyValList stays null until a pair is added; duplicate
        /// keys are kept as separate entries.
        /// </summary>
        public void AddKeyVal(string Key, string Value)
        {
            if (KeyValList == null)
            {
                KeyValList = new List<TKeyVal>();
            }
            TKeyVal FKeyVal = new TKeyVal(Key, Value);
            KeyValList.Add(FKeyVal);
        }
        /// <summary>
        /// Records the command text under "Err SQL Statement", prefixed with a line break and four
        /// spaces so it starts on its own indented line; _dbCmd must be non-null.
        /// </summary>
        public void AddDBCommandOnKeyValList(System.Data.Common.DbCommand _dbCmd)
        {
            string dbcSQL = _dbCmd.CommandText;
            AddKeyVal("Err SQL Statement", "\r\n    " + dbcSQL);
        }
        public string TMessage = "";
        public string Trace = "";
    }
    /// <summary>
    /// As a struct, each entry read from KeyValList is a copy, and changing that copy leaves the
    /// stored entry unchanged.
    /// </summary>
    public struct TKeyVal
    {
        public string Key;
        public string Val;
        public TKeyVal(string key, string val)
        {
            Key = key;
            Val = val;
        }
    }
}
