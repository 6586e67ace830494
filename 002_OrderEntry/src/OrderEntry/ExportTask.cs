/*
 * Holds one export entry's state, each a plain read-write property over a private field with no
 * validation or change notification: a checked flag, a done flag, a caption, a file name, SQL text
 * and a name.
 */
using System.Windows.Forms;

namespace OrderEntry
{
    public class ExportTask
    {
        private bool isChecked;
        private bool done;
        private string caption;
        private string fileName;
        private string sql;
        private string name;
        /// <summary>
        /// All four string parameters share one type, so passing sql and name in swapped order
        /// still compiles. Each value is stored through its property unchanged, including null.
        /// </summary>
        public ExportTask(bool check, bool done, string caption, string filename, string sql, string name)
        {
            Checked = check;
            Done = done;
            Caption = caption;
            FileName = filename;
            Name = name;
            SQL = sql;

        }
        public bool Checked
        {
            get { return this.isChecked; }
            set { this.isChecked = value; }
        }
        public bool Done
        {
            get { return this.done; }
            set { this.done = value; }
        }
        public string Caption
        {
            get { return this.caption; }
            set { this.caption = value; }
        }
        public string FileName
        {
            get { return this.fileName; }
            set { this.fileName = value; }
        }
        public string SQL
        {
            get { return this.sql; }
            set { this.sql = value; }
        }
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }
    }
}
