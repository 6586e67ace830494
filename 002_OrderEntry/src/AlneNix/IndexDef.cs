/*
 * Describes an index by name, schema table, primary and unique flags, and an ordered field list.
 * The SetIndex overloads fill it from FieldDef lists, arrays or plain names. FieldStrs and
 * FieldsStr read the names back.
 */
namespace AlneNix
{
    public class IndexDef
    {
        private string _name;
        private string _schemaTable;
        public System.Collections.Generic.List<FieldDef> Fields
        {
            get { return _fields; }
            set { _fields = value; }
        }
        /// <summary>
        /// Builds a new list on each read, so adding to the result leaves the index unchanged; a
        /// null Fields makes this throw.
        /// </summary>
        public System.Collections.Generic.List<string> FieldStrs
        {
            get
            {
                System.Collections.Generic.List<string> names =
                    new System.Collections.Generic.List<string>();
                foreach (FieldDef @field in _fields)
                    names.Add(@field.Name);
                return names;
            }
        }
        public string FieldsStr
        {
            get
            {
                // An empty field list gives an empty string; each name goes to BetweenAddStr with
                // a comma and the result so far.
                string result = "";
                foreach (FieldDef @field in _fields)
                    result = this._util.BetweenAddStr(",", result, @field.Name);
                return result;
            }
        }
        /// <summary>
        /// Taken from AppStartup.Ui when each instance is created, before any constructor body
        /// runs.
        /// </summary>
        private AppUtilities _util = AppStartup.Ui;
        private System.Collections.Generic.List<FieldDef> _fields =
            new System.Collections.Generic.List<FieldDef>();
        public IndexDef()
        {
        }
        public IndexDef(FieldDef[] fields, bool isPrimaryInde)
        {
            SetIndex((string) null, (string) null, fields, isPrimaryInde);
        }
        public IndexDef(System.Collections.Generic.List<FieldDef> fields,
            bool isPrimaryInde)
        {
            SetIndex((string) null, (string) null, fields, isPrimaryInde);
        }
        public IndexDef(string schmTbl, System.Collections.Generic.List<string>
            fields, bool isPrimaryIndex)
        {
            // Only the name is left null here; each string becomes a placeholder FieldDef.
            SetIndex((string) null, schmTbl, fields, isPrimaryIndex);
        }
        public void SetIndex(string name, string schmTbl,
            System.Collections.Generic.List<FieldDef> fields, bool isPrimaryIndex)
        {
            _name = name;
            _schemaTable = schmTbl;
            _isPrimaryIndex = isPrimaryIndex;
            // Keeps the caller's list itself, so later changes to it show up in this index, and
            // the reverse.
            _fields = fields;
        }
        public void SetIndex(string name, string schmTbl, FieldDef[] fields,
            bool isPrimaryIndex)
        {
            // ToList copies the array, so the index shares no storage with it.
            SetIndex(name, schmTbl, System.Linq.Enumerable.ToList(fields),
                isPrimaryIndex);
        }
        public void SetIndex(string name, string schmTbl,
            System.Collections.Generic.List<string> fieldstrs,
            bool isPrimaryIndex)
        {
            _name = name;
            _schemaTable = schmTbl;
            _isPrimaryIndex = isPrimaryIndex;
            // Empties the current list in place rather than replacing it, so a list handed in
            // earlier through the FieldDef overload is emptied too.
            _fields.Clear();
            foreach (string f in fieldstrs)
                _fields.Add(new FieldDef(f, (string) null, TFieldKind.UnKind, TFieldType
                        .Unknown, 0, 0, false, (object) null, TRequired
                        .Misettei, TNotNull.Misettei, "", "",
                    TFieldTp.tpNon, 0,
                    (System.Collections.Generic.List<ChoiceItem>) null,
                    System.Windows.Forms.ImeMode.NoControl, (string) null,
                    (string) null, (string) null, (string) null));
        }
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public string SchemaTable
        {
            get { return _schemaTable; }
            set { _schemaTable = value; }
        }
        public bool _isPrimaryIndex;
        public bool IsPrimaryIndex
        {
            get { return _isPrimaryIndex; }
            set { _isPrimaryIndex = value; }
        }
        /// <summary>
        /// No constructor or SetIndex call sets this, so it stays false unless assigned.
        /// </summary>
        public bool _isUnique;
        public bool IsUnique
        {
            get { return _isUnique; }
            set { _isUnique = value; }
        }
    }
}
