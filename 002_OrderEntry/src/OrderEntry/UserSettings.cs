/*
 * Keeps per-form user settings as strings and bools that are read from and written to the client
 * store GN, keyed by the owning form's name. Every property except SeachFormSettei caches its
 * value in a private backing field. The getter loads that value once through GetTxtPP or GetBoolPP
 * with a default, and the setter updates the field and then writes through with SetTxt or SetBool,
 * tagged with the current user ID. The form name is fixed in the constructor, so one instance
 * serves one form's keys for its whole lifetime. CanInputAKubu picks its default by matching that
 * name against several known form instances.
 */
using System;
using System.Windows.Forms;

using AlneNix;

using System.Linq.Expressions;

namespace OrderEntry {
    //フォーム毎の特殊な設定
    public class UserSettings {
        //ピンポイント設定
        public AlneNix.ConfigManager Persistence;

        //ユーザ作成項目
        private string _UserOpe1;
        /// <summary>
        /// The string fields stay null until first read, so null marks "not yet loaded" and a
        /// stored value is fetched at most once per instance.
        /// </summary>
        private string _UserOpe2;
        private string _UserOpe3;

        private string _UserCapt1;
        private string _UserCapt2;
        private string _UserCapt3;
        
        private string _UserCont1;
        private string _UserCont2;
        private string _UserCont3;
        
        private string _UserField1;
        private string _UserField2;
        private string _UserField3;

        /// <summary>
        /// Nullable bools let null mean "not yet loaded", the same marker the string fields use;
        /// the getters cast to bool only after a load has filled them.
        /// </summary>
        private bool? _CanTextRead;
        private bool? _CanTextWrite;
        private bool? _GridSubReadOnly;

        /// <summary>
        /// Its default is not a constant; the CanInputAKubu getter computes it from which known
        /// form this instance belongs to.
        /// </summary>
        private string _CanInputAKubu;

        private string _LastInputData;
        private string _LastInputAKubu;
        private string _LastInputAKubu_AExpt;
        
        /// <summary>
        /// Read through DoRefresh, which falls back to true when nothing is stored.
        /// </summary>
        private bool? _DoRefresh;

        //初期化系
        private AlneNix.AppUtilities White = AlneNix.AppStartup.Ui;
        private AlneNix.FunctionCatalog MyIni = AlneNix.AppStartup.FileLib;
        /// <summary>
        /// GN is the store behind every property here; it is taken from AppStartup.ClientDb when
        /// the instance is built, because field initializers run before the constructor body.
        /// </summary>
        private AlneNix.ContStore GN = AlneNix.AppStartup.ClientDb;

        /// <summary>
        /// First argument of every store call, so settings of different forms live under different
        /// names.
        /// </summary>
        private string MyFormName = "";


        /// <summary>
        /// A null control gives the name "Unit", so all form-less instances share one set of keys.
        /// Otherwise the control must already sit on a form: FindForm() returns null for a detached
        /// control, and reading Name would then throw NullReferenceException.
        /// </summary>
        public UserSettings(Control me) {
            if (me == null) {
                MyFormName = "Unit";
            }
            else {
                MyFormName = me.FindForm().Name;
            }

            // Persistence exposes AppStartup.Pipeline to callers; no member of this class reads
            // it.
            this.Persistence = AlneNix.AppStartup.Pipeline;
        }

        //ユーザ作成項目
        public string UserOpe1 {
            // Lazy load: the first read queries the store and later reads return the cached field.
            // A value changed in the store by other code after the first read is not seen by this
            // instance.
            get {
                if (_UserOpe1 == null) {
                    // Unlike the caption, content and field settings, which fall back to an empty
                    // string, the UserOpe settings fall back to AppGlobals.cNasiStr.
                    _UserOpe1 = GN.GetTxtPP(MyFormName, "UserOpe1", "Local", AlneNix.AppGlobals.cNasiStr, AlneNix.AppGlobals.AttribType.prv);
                }

                return _UserOpe1;                
            }
            // The cache is updated before the store write. Setting null clears the cache, so the
            // next read queries the store again.
            set {
                _UserOpe1 = value;
                GN.SetTxt(AlneNix.AppGlobals.MyUserID, MyFormName, "UserOpe1", "Local", value, AlneNix.AppGlobals.AttribType.prv);
            }
        }
        public string UserOpe2 {
            get {
                if (_UserOpe2 == null) {
                    _UserOpe2 = GN.GetTxtPP(MyFormName, "UserOpe2", "Local", AlneNix.AppGlobals.cNasiStr, AlneNix.AppGlobals.AttribType.prv);
                }

                return _UserOpe2;
            }
            set {
                _UserOpe2 = value;
                GN.SetTxt(AlneNix.AppGlobals.MyUserID, MyFormName, "UserOpe2", "Local", value, AlneNix.AppGlobals.AttribType.prv);
            }
        }
        public string UserOpe3 {
            get {
                if (_UserOpe3 == null) {
                    _UserOpe3 = GN.GetTxtPP(MyFormName, "UserOpe3", "Local", AlneNix.AppGlobals.cNasiStr, AlneNix.AppGlobals.AttribType.prv);
                }

                return _UserOpe3;
            }
            set {
                _UserOpe3 = value;
                GN.SetTxt(AlneNix.AppGlobals.MyUserID, MyFormName, "UserOpe3", "Local", value, AlneNix.AppGlobals.AttribType.prv);
            }
        }
        public string UserCapt1 {
            get {
                if (_UserCapt1 == null) {
                    // Falls back to an empty string when nothing is stored, like the other
                    // UserCapt, UserCont and UserField getters.
                    _UserCapt1 = GN.GetTxtPP(MyFormName, "UserCapt1", "Local", "", AlneNix.AppGlobals.AttribType.prv);
                }

                return _UserCapt1;
            }
            set {
                _UserCapt1 = value;
                GN.SetTxt(AlneNix.AppGlobals.MyUserID, MyFormName, "UserCapt1", "Local", value, AlneNix.AppGlobals.AttribType.prv);
            }
        }
        public string UserCapt2 {
            get {
                if (_UserCapt2 == null) {
                    _UserCapt2 = GN.GetTxtPP(MyFormName, "UserCapt2", "Local", "", AlneNix.AppGlobals.AttribType.prv);
                }

                return _UserCapt2;
            }
            set {
                _UserCapt2 = value;
                GN.SetTxt(AlneNix.AppGlobals.MyUserID, MyFormName, "UserCapt2", "Local", value, AlneNix.AppGlobals.AttribType.prv);
            }
        }
        public string UserCapt3 {
            get {
                if (_UserCapt3 == null) {
                    _UserCapt3 = GN.GetTxtPP(MyFormName, "UserCapt3", "Local", "", AlneNix.AppGlobals.AttribType.prv);
                }

                return _UserCapt3;
            }
            set {
                _UserCapt3 = value;
                GN.SetTxt(AlneNix.AppGlobals.MyUserID, MyFormName, "UserCapt3", "Local", value, AlneNix.AppGlobals.AttribType.prv);
            }
        }
        public string UserCont1 {
            get {
                if (_UserCont1 == null) {
                    _UserCont1 = GN.GetTxtPP(MyFormName, "UserCont1", "Local", "", AlneNix.AppGlobals.AttribType.prv);
                }

                return _UserCont1;
            }
            set {
                _UserCont1 = value;
                GN.SetTxt(AlneNix.AppGlobals.MyUserID, MyFormName, "UserCont1", "Local", value, AlneNix.AppGlobals.AttribType.prv);
            }
        }
        public string UserCont2 {
            get {
                if (_UserCont2 == null) {
                    _UserCont2 = GN.GetTxtPP(MyFormName, "UserCont2", "Local", "", AlneNix.AppGlobals.AttribType.prv);
                }

                return _UserCont2;
            }
            set {
                _UserCont2 = value;
                GN.SetTxt(AlneNix.AppGlobals.MyUserID, MyFormName, "UserCont2", "Local", value, AlneNix.AppGlobals.AttribType.prv);
            }
        }
        public string UserCont3 {
            get {
                if (_UserCont3 == null) {
                    _UserCont3 = GN.GetTxtPP(MyFormName, "UserCont3", "Local", "", AlneNix.AppGlobals.AttribType.prv);
                }

                return _UserCont3;
            }
            set {
                _UserCont3 = value;
                GN.SetTxt(AlneNix.AppGlobals.MyUserID, MyFormName, "UserCont3", "Local", value, AlneNix.AppGlobals.AttribType.prv);
            }
        }
        public string UserField1 {
            get {
                if (_UserField1 == null) {
                    _UserField1 = GN.GetTxtPP(MyFormName, "UserField1", "Local", "", AlneNix.AppGlobals.AttribType.prv);
                }

                return _UserField1;
            }
            set {
                _UserField1 = value;
                GN.SetTxt(AlneNix.AppGlobals.MyUserID, MyFormName, "UserField1", "Local", value, AlneNix.AppGlobals.AttribType.prv);
            }
        }
        public string UserField2 {
            get {
                if (_UserField2 == null) {
                    _UserField2 = GN.GetTxtPP(MyFormName, "UserField2", "Local", "", AlneNix.AppGlobals.AttribType.prv);
                }

                return _UserField2;
            }
            set {
                _UserField2 = value;
                GN.SetTxt(AlneNix.AppGlobals.MyUserID, MyFormName, "UserField2", "Local", value, AlneNix.AppGlobals.AttribType.prv);
            }
        }
        public string UserField3 {
            get {
                if (_UserField3 == null) {
                    _UserField3 = GN.GetTxtPP(MyFormName, "UserField3", "Local", "", AlneNix.AppGlobals.AttribType.prv);
                }

                return _UserField3;
            }
            set {
                _UserField3 = value;
                GN.SetTxt(AlneNix.AppGlobals.MyUserID, MyFormName, "UserField3", "Local", value, AlneNix.AppGlobals.AttribType.prv);
            }
        }

        //エリア毎の読み取り専用
        public bool CanTextRead {
            get {
                if (_CanTextRead == null) {
                    // Defaults to true, so text reading stays allowed unless false has been stored
                    // for this form.
                    _CanTextRead = GN.GetBoolPP(MyFormName, "CanTextRead", "Local", true, AlneNix.AppGlobals.AttribType.prv);
                }
                return (bool)_CanTextRead;
            }
            set {
                _CanTextRead = value;
                GN.SetBool(AlneNix.AppGlobals.MyUserID, MyFormName, "CanTextRead", "Local", value, AlneNix.AppGlobals.AttribType.prv);
            }
        }
        public bool CanTextWrite {
            get {
                if (_CanTextWrite == null) {
                    // Also defaults to true when nothing is stored.
                    _CanTextWrite = GN.GetBoolPP(MyFormName, "CanTextWrite", "Local", true, AlneNix.AppGlobals.AttribType.prv);
                }
                return (bool)_CanTextWrite;
            }
            set {
                _CanTextWrite = value;
                GN.SetBool(AlneNix.AppGlobals.MyUserID, MyFormName, "CanTextWrite", "Local", value, AlneNix.AppGlobals.AttribType.prv);
            }
        }
        public bool GridSubReadOnly {
            get {
                if (_GridSubReadOnly == null) {
                    // Defaults to false, which is the opposite of the two text flags.
                    _GridSubReadOnly = GN.GetBoolPP(MyFormName, "GridSubReadOnly", "Local", false, AlneNix.AppGlobals.AttribType.prv);
                }
                return (bool)_GridSubReadOnly;
            }
            set {
                _GridSubReadOnly = value;
                GN.SetBool(AlneNix.AppGlobals.MyUserID, MyFormName, "GridSubReadOnly", "Local", value, AlneNix.AppGlobals.AttribType.prv);
            }
        }
        
        public string CanInputAKubu {
            get {
                //デフォルトのサブ区分
                Func<string> CanInputAKubu_def = () => {
                    if (MyFormName == InputForm.Current?.Name) {
                        return "I,J,K,L,M,N";
                    }
                    else if (MyFormName == InputMainForm.Instance?.Name) {
                        return "I,J,K,L,M,N";
                    }
                    else if (MyFormName == ASingForm.Instance?.Name) {
                        return "I,J,K,L,M,N";
                    }
                    else if (MyFormName == TabbedListForm.Instance?.Name) {
                        return "C,H";
                    }
                    else if (MyFormName == ReceiptEntryForm.Instance?.Name) {
                        return "S,V,X";
                    }


                    //それ以外
                    return "";
                };
                // The lambda is invoked only while the cache is empty, so the known form instances
                // are consulted on the first read alone. Its result is passed to GetTxtPP as the
                // fallback.
                if (_CanInputAKubu == null) {
                    _CanInputAKubu = GN.GetTxtPP(MyFormName, "CanInputAKubu", "Local", CanInputAKubu_def(), AlneNix.AppGlobals.AttribType.prv);
                }
                return _CanInputAKubu;
            }
            set {
                // As with the other string settings, storing null empties the cache and the next
                // read computes the default again.
                _CanInputAKubu = value;
                GN.SetTxt(AlneNix.AppGlobals.MyUserID, MyFormName, "CanInputAKubu", "Local", value, AlneNix.AppGlobals.AttribType.prv);
            }
        }

        public string LastInputData {
            get {
                if (_LastInputData == null) {
                    // Defaults to an empty string and is cached like the user-created items above.
                    _LastInputData = GN.GetTxtPP(MyFormName, "LastInputData", "Local", "", AlneNix.AppGlobals.AttribType.prv);
                }
                return _LastInputData;
            }
            set {
                _LastInputData = value;
                GN.SetTxt(AlneNix.AppGlobals.MyUserID, MyFormName, "LastInputData", "Local", value, AlneNix.AppGlobals.AttribType.prv);
            }
        }
        public string LastInputAKubu {
            get {
                if (_LastInputAKubu == null) {
                    // Kept under its own key beside LastInputData, with the same empty-string
                    // default.
                    _LastInputAKubu = GN.GetTxtPP(MyFormName, "LastInputAKubu", "Local", "", AlneNix.AppGlobals.AttribType.prv);
                }
                return _LastInputAKubu;
            }
            set {
                _LastInputAKubu = value;
                GN.SetTxt(AlneNix.AppGlobals.MyUserID, MyFormName, "LastInputAKubu", "Local", value, AlneNix.AppGlobals.AttribType.prv);
            }
        }
        public string LastInputAKubu_AExpt {
            get {
                if (_LastInputAKubu_AExpt == null) {
                    // Same lazy pattern as LastInputAKubu, stored under the key
                    // "LastInputAKubu_AExpt".
                    _LastInputAKubu_AExpt = GN.GetTxtPP(MyFormName, "LastInputAKubu_AExpt", "Local", "", AlneNix.AppGlobals.AttribType.prv);
                }
                return _LastInputAKubu_AExpt;
            }
            set {
                _LastInputAKubu_AExpt = value;
                GN.SetTxt(AlneNix.AppGlobals.MyUserID, MyFormName, "LastInputAKubu_AExpt", "Local", value, AlneNix.AppGlobals.AttribType.prv);
            }
        }

        public bool DoRefresh {
            get {
                if (_DoRefresh == null) {
                    // Defaults to true when nothing is stored for this form.
                    _DoRefresh = GN.GetBoolPP(MyFormName, "DoRefresh", "Local", true, AlneNix.AppGlobals.AttribType.prv);
                }
                return (bool)_DoRefresh;
            }
            set {
                _DoRefresh = value;
                GN.SetBool(AlneNix.AppGlobals.MyUserID, MyFormName, "DoRefresh", "Local", value, AlneNix.AppGlobals.AttribType.prv);
            }
        }

        /// <summary>
        /// This property has no backing field, so every get queries the store and every set writes
        /// without caching. It also passes "NONE" where all other properties pass "Local".
        /// </summary>
        public string SeachFormSettei {
            get {
                // The default is built on each call by appending AppGlobals.cPEQStr to the literal
                // "1,1,FIELD,".
                return GN.GetTxtPP(MyFormName, "SeachFormSettei", "NONE", "1,1,FIELD," + AlneNix.AppGlobals.cPEQStr, AlneNix.AppGlobals.AttribType.prv);
            }
            set {
                GN.SetTxt(AlneNix.AppGlobals.MyUserID, MyFormName, "SeachFormSettei", "NONE", value, AlneNix.AppGlobals.AttribType.prv);
            }
        }
    }
}
