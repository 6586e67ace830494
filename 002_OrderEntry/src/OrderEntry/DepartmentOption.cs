/*
 * Holds a department code and name pair and builds the text a drop-down shows for it, with special
 * cases for empty and ALL entries.
 */
using System.Management;
using System.Windows.Forms;
using AlneNix;
using static AlneNix.TextExtensions;

namespace OrderEntry
{
    public class DepartmentOption
    {
        #region Variable Definition
        private string _bumo;
        private string _bName;
        #endregion

        #region Properties
        public string Bumo
        {
            get
            {
                return _bumo;
            }
            set
            {
                _bumo = value;
            }
        }
        public string BName
        {
            get
            {
                return _bName;
            }
            set
            {
                _bName = value;
            }
        }
        
        public string DropDownStr
        {
            get {
                // Both parts must pass isNull for the blank result; if only one does, the later
                // lines still run and join it with a colon.
                if (TextExtensions.isNull(Bumo) && TextExtensions.isNull(BName)) { return ""; };
                if (Bumo == "ALL" && BName == "ALL") { return "ALL"; };
                // Name comes before code, so BName "Sales" and Bumo "10" give "Sales:10"; a single
                // ALL side also lands here, as in "ALL:10".
                return BName + ":" +Bumo;
                
            }
        }
        // A combo whose master had no rows gets no DisplayMember (TextExportForm.SetBMNCombo), so
        // its "ALL" entry shows this.
        public override string ToString() { return DropDownStr; }
        #endregion
        public DepartmentOption(string _bumo, string _bName) {
            Bumo = _bumo;
            BName = _bName;
        }
    }
}
