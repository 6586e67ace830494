/*
 * Holds one SQL script entry as six mutable values, two flags and four strings, each a public
 * property over its own private field, all set by the constructor and changeable afterwards.
 */
namespace Inventory
{
    public class SqlScriptItem
    {
        private bool isChecked;
        private bool isDone;
        private string caption;
        private string fileName;
        private string sql;
        private string name;
        /// <summary>
        /// Assigns each argument through its property setter, which stores it unchanged, so null or
        /// empty strings are kept as given and nothing is validated.
        /// </summary>
        public SqlScriptItem(bool check, bool done, string caption, string filename, string sql, string name)
        {
            this.Checked = check;
            this.Done = done;
            this.Caption = caption;
            this.FileName = filename;
            this.Name = name;
            this.SQL = sql;
        }

        /// <summary>
        /// Checked and Done are independent; setting one never changes the other.
        /// </summary>
        public bool Checked
        {
            get
            {
                return this.isChecked;
            }
            set
            {
                this.isChecked = value;
            }
        }

        public bool Done
        {
            get
            {
                return this.isDone;
            }
            set
            {
                this.isDone = value;
            }
        }

        public string Caption
        {
            get
            {
                return this.caption;
            }
            set
            {
                this.caption = value;
            }
        }

        public string FileName
        {
            get
            {
                return this.fileName;
            }
            set
            {
                this.fileName = value;
            }
        }

        /// <summary>
        /// Holds the script text separately from FileName; nothing here reads the file or keeps the
        /// two in step.
        /// </summary>
        public string SQL
        {
            get
            {
                return this.sql;
            }
            set
            {
                this.sql = value;
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }
    }
}
