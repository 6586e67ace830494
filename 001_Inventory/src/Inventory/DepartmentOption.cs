/*
 * Holds a Bumo code and a BName pair and formats them as one display string;
 * DepartmentFilterOption adds nothing to its base class.
 */
using AlneNix;

namespace Inventory
{
    public class DepartmentOption
    {
        private string bumo; private string bName;
        public string Bumo { get { return bumo; } set { bumo = value; } }
        public string BName { get { return bName; } set { bName = value; } }

        /// <summary>
        /// Both parts failing isNull gives an empty string, both being ALL gives just ALL, and
        /// otherwise the name comes first, so BName Sales with Bumo 10 gives Sales:10.
        /// </summary>
        public string DropDownStr
        {
            get
            {
                if (TextExtensions.isNull(Bumo) && TextExtensions.isNull(BName))
                    return "";
                else if (Bumo == "ALL" && BName == "ALL")
                    return "ALL";
                return BName + ":" + Bumo;
            }
        }

        public DepartmentOption(string _bumo, string _bName)
        {
            Bumo = _bumo;
            BName = _bName;
        }
    }

    public class DepartmentFilterOption: SharedServices
    {
        public DepartmentFilterOption() {}
    }

}
