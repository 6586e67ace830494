/*
 * Holds one row of the translation table as a value type: an integer ID and string columns for the
 * Japanese text, the per-language translations, the Alive flags, and form, line and context
 * fields. TransTable.GetAll fills one from a data row, and PutAll and Insert write one back.
 */
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace AlneNix
{
    // トランズのレコード
    public struct TTransRc
    {
        public int ID;
        public string Jpn;
        public string Alive;
        public string Alive41;
        public string Alive50;
        public string JAll;
        public string Chi;
        public string Trad;
        public string Eng;
        public string Vtn;
        public string Form;
        public string Line;
        public string Bunr;
        public string Cont;
        public string Zenk;
        public string Zenk41;
        public string Zenk50;
        public string ContC;
        public string ContT;
        public string ContE;
        public string ContV;


        /// <summary>
        /// Resets every string to empty, except the three Alive fields, which become "None".
        /// TransTable.Find looks for that value in ALIVE41 to decide whether a row may still be
        /// stamped.
        /// </summary>
        public void Clear()
        {
            ID = 0;
            Jpn = "";
            Alive = "None";  

            Alive41 = "None"; 
            Alive50 = "None";
            JAll = "";

            Chi="";
            Trad = "";
            Eng = "";
            Vtn = "";
            Form = "";
            Line = "";
            Bunr = "";
            Cont = "";
            Zenk = "";

            Zenk41 = "";
            Zenk50 = "";

            ContC = "";
            ContT = "";
            ContE = "";
            ContV = "";
        }
        /// <summary>
        /// Because this is a struct, returning this hands back a copy. Changing the result leaves
        /// the original record as it was.
        /// </summary>
        public TTransRc All
        {
            get 
            {
                return (this);
            }
        }
    }

}
