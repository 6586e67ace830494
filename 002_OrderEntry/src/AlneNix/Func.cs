/*
 * Builds a tree of application functions (menus, screens, settings, options) and the roles that
 * grant access to them. Each FuncItem is configured by one of its Set or AddOpt methods, which all
 * go through MakeFunc and attach a parent, and can be saved to and loaded from the "FUNCTIONS"
 * section of the report database. Role keeps three function lists (read-write, read-only, none),
 * registers itself in the catalog's AllRoleList, and stores the lists as one encoded string in the
 * "ROLES" section. FuncGroup collects ConfigItems under the function that owns them.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace AlneNix
{
    /// <summary>
    /// DoveTailを構成する機能。
    /// 受注管理システムの機能をleafとするTreeを構成する。
    /// メニューも機能の一種であるが、rootに近い。  
    /// </summary>

    public class FuncItem
    {
        /// <summary>
        /// MakeFunc creates this list empty. AddFamily appends to it, skipping null and duplicates.
        /// </summary>
        public List<FuncItem> FamilyFuncs; // 自分と上位と下位の機能は同じSubSystemということなのでそういう機能しか表示してはならない。
        /// <summary>
        /// MakeFunc replaces this list with a new empty one on every call, so children added before
        /// a Set call are lost; isEndNode reads its count.
        /// </summary>
        public List<FuncItem> ChildFuncs;
        public FuncItem ParentFunc;
        public bool IsMenuItem;
        public bool IsSetteiItem;
        public bool IsSearchFrm = false;//検索ボタンからの検索画面の呼び出し
        /// <summary>
        /// The Set, Settei and menu methods reset this to 0. Only AddOpt gives it another value,
        /// and Role reads 1 and 2 to choose which options a role gets.
        /// </summary>
        public int IsOptItem; // 1=Opt, 2=BetaOpt
        public bool havePub;
        public bool havePrv;
        public bool haveSys;
        public bool IsWNOnly;

        public bool IsPrintItem;
        public bool IsUserForm;

        /// <summary>
        /// Set once by AddOpt and false when no ClientManager exists; the option root itself never
        /// gets a value here.
        /// </summary>
        public bool IsOptLicenseOK;
        
        /// <summary>
        /// MakeFunc overwrites these only with non-null arguments, so a later call that passes null
        /// keeps the earlier options.
        /// </summary>
        public FuncItem Opt;
        public FuncItem Opt2;

        public string Name = ""; // 機能名　
        public string Text = "";   // メニュー等に表示する機能名。
        public string Setumei = "";// いじるカラムに対する説明。


        /// <summary>
        /// Field initializers run at construction, so each instance holds whatever AppStartup held
        /// at the moment it was created.
        /// </summary>
        private AppUtilities ui = AppStartup.Ui;             
        private ContStore clientDb = AppStartup.ClientDb;
        private InventoryCalculator ledgerDb = AppStartup.LedgerDb;

        public FuncItem() { }
        /// <summary>
        /// 機能の生成
        /// </summary>
        /// <param name="Txt"></param>
        /// <param name="_Setumei"></param>
        /// <param name="_Opt"></param>
        /// <param name="_Opt2"></param>
        public void MakeFunc(string Txt, string _Setumei, FuncItem _Opt, FuncItem _Opt2 = null)
        {
            // Both lists are recreated here, which is why isEndNode and AddChild only work after
            // one of the Set methods has run.
            FamilyFuncs = new List<FuncItem>();
            ChildFuncs = new List<FuncItem>();

            Text = Txt;

            // An empty or null description leaves Setumei at its previous value, initially "".
            if (!TextExtensions.isNull(_Setumei))
                Setumei = _Setumei;

            // The stored text length of the management record serves as the limit: with a
            // 10-character StrVal, a 12-character Text shows the warning; an empty StrVal skips
            // the check. The item is still created either way.
            if (Text.Length > AppStartup.Teigi.Mnge.StrVal.Length && AppStartup.Teigi.Mnge.StrVal.Length > 0)
                ui.MsgS("TFuncs Name is Too Long Name=" + Text);

            if (_Opt != null)
                Opt = _Opt;

            if (_Opt2 != null)
                Opt2 = _Opt2;

        }


        /// <summary>
        /// The SetMenu overloads differ only in how many options reach MakeFunc; each one also
        /// registers the item in the global MenuList.
        /// </summary>
        public void SetMenu(FuncItem _Parent, string Txt, bool _IsPrintItem=false)
        {
            MakeFunc(Txt, "", null);
            ParentFunc = _Parent;
            AppStartup.FileLib.MenuList.Add(this);
            IsMenuItem = true; IsSetteiItem = false; IsOptItem = 0;
            IsPrintItem = _IsPrintItem;
        }
        public void SetMenu(FuncItem _Parent, string Txt, FuncItem _Opt, bool _IsPrintItem = false)
        {
            MakeFunc(Txt, "", _Opt);
            ParentFunc = _Parent;
            AppStartup.FileLib.MenuList.Add(this);
            IsMenuItem = true; IsSetteiItem = false; IsOptItem = 0;
            IsPrintItem = _IsPrintItem;
        }
        public void SetMenu(FuncItem _Parent, string Txt, FuncItem _Opt, FuncItem _Opt2, bool _IsPrintItem = false)
        {
            MakeFunc(Txt, "", _Opt, _Opt2);
            ParentFunc = _Parent;
            AppStartup.FileLib.MenuList.Add(this);
            IsMenuItem = true; IsSetteiItem = false; IsOptItem = 0;
            IsPrintItem = _IsPrintItem;
        }

        /// <summary>
        /// SetFunc and its overloads make ordinary non-menu functions and, unlike SetMenu, do not
        /// add them to MenuList.
        /// </summary>
        public void SetFunc(FuncItem _Parent, string Txt)
        {
            MakeFunc(Txt, "", null);
            ParentFunc = _Parent;
            IsMenuItem = false; IsSetteiItem = false; IsOptItem = 0;
        }
        public void SetFunc(FuncItem _Parent, string Txt, FuncItem _Opt)
        {
            MakeFunc(Txt, "", _Opt);
            ParentFunc = _Parent;
            IsMenuItem = false; IsSetteiItem = false; IsOptItem = 0;
        }

        /// <summary>
        /// Runs the two-argument SetFunc first, because MakeFunc does not touch IsWNOnly and the
        /// flag set afterwards survives.
        /// </summary>
        public void SetFunc(FuncItem _Parent, string Txt, bool dWNOnly)
        {
            SetFunc(_Parent, Txt);
            IsWNOnly = dWNOnly;
        }

        /// <summary>
        /// With no parent given, the function hangs directly under the catalog's root.
        /// </summary>
        public void SetFunc(string Txt)
        {
            MakeFunc(Txt, "", null);
            ParentFunc = AppStartup.FileLib.fcRoot;
            IsMenuItem = false; IsSetteiItem = false; IsOptItem = 0;
        }

        /// <summary>
        /// Leaves IsMenuItem, IsSetteiItem and IsOptItem as they were, yet still adds the item to
        /// MenuList like a menu.
        /// </summary>
        public void SetSearchFrm(FuncItem _Parent, string Txt)
        {
            MakeFunc(Txt, "", null);
            ParentFunc = _Parent;
            IsSearchFrm = true;
            AppStartup.FileLib.MenuList.Add(this);
        }

        public void SetSearchFrm(FuncItem _Parent, string Txt, FuncItem _Opt)
        {
            MakeFunc(Txt, "", _Opt);
            ParentFunc = _Parent;
            IsSearchFrm = true;
            AppStartup.FileLib.MenuList.Add(this);
        }

        /// <summary>
        /// Settei marks a setting item; only the first overload forwards a description to MakeFunc.
        /// </summary>
        public void Settei(FuncItem _Parent, string Txt, string _Setumei)
        {
            MakeFunc(Txt, _Setumei, null);
            ParentFunc = _Parent;
            IsMenuItem = false; IsSetteiItem = true; IsOptItem = 0;
        }
        public void Settei(FuncItem _Parent, string Txt, FuncItem _Opt)
        {
            MakeFunc(Txt, "", _Opt);
            ParentFunc = _Parent;
            IsMenuItem = false; IsSetteiItem = true; IsOptItem = 0;
        }

        /// <summary>
        /// Options hang under fcOptRoot; the option root itself is set up through this same method
        /// and gets no parent.
        /// </summary>
        public void AddOpt(string Txt, int opt)
        {
            MakeFunc(Txt, "", null);
            if (this == AppStartup.FileLib.fcOptRoot) ParentFunc = null;
            else ParentFunc = AppStartup.FileLib.fcOptRoot;
            IsMenuItem = false; IsSetteiItem = false; IsOptItem = opt;
            // The license check is skipped for the option root, so IsOptLicenseOK stays false
            // there.
            if (this != AppStartup.FileLib.fcOptRoot)
                IsOptLicenseOK = LicenseManager.ClientManager != null && LicenseManager.ClientManager.IsBoughtOpt(this);
        }

        /// <summary>
        /// Gets the same flags as a plain SetFunc call.
        /// </summary>
        public void SetOutPutData(FuncItem _Parent, string Txt)
        {
            MakeFunc(Txt, "", null);
            ParentFunc = _Parent;
            IsMenuItem = false; IsSetteiItem = false; IsOptItem = 0;
        }
        /// <summary>
        /// 機能同士の関係を記録しているListに機能を加える。
        /// </summary>
        /// <param name="fnc"></param>
        public void AddChild(FuncItem fnc)
        {
            // Null and already present children are ignored, so repeated calls are harmless.
            if (fnc != null && !ChildFuncs.Contains(fnc)) ChildFuncs.Add(fnc);
        }
        public void AddFamily(FuncItem fnc)
        {
            if (fnc != null && !FamilyFuncs.Contains(fnc)) FamilyFuncs.Add(fnc);
        }
        /// <summary>
        /// True when no children were added; ChildFuncs must already exist, so MakeFunc has to have
        /// run.
        /// </summary>
        public bool isEndNode
        {
            get { return (ChildFuncs.Count == 0); }
        }
        /// <summary>
        /// Writes one shared ("ALL") record keyed by Name: StrVal holds Text, TextVal holds
        /// "(ParentName)" when there is a parent, and IntVal is 1 for a menu item and 0 otherwise.
        /// </summary>
        public void WriteTo()
        {
            TMngeRc mngrc = new TMngeRc();

            mngrc.UserID = "ALL";
            mngrc.Section = "FUNCTIONS";
            mngrc.Entry = Name;

            mngrc.StrVal = Text;
            if (ParentFunc != null) mngrc.TextVal = "(" + ParentFunc.Name + ")";

            if (IsMenuItem) mngrc.IntVal = 1; else mngrc.IntVal = 0;
            AppStartup.ReportDb.WriteMngRc(mngrc, AppGlobals.AttribType.pub);
        }
        /// <summary>
        /// Reads the record that WriteTo writes under the given name and rebuilds this item from
        /// it.
        /// </summary>
        public void ReadFrom(String nm)
        {
            TMngeRc cntrc = new TMngeRc();

            cntrc = AppStartup.ReportDb.GetMng("FUNCTIONS", nm, AppGlobals.AttribType.pub);
            SubReadFrom(cntrc, this);
        }
        private void SubReadFrom(TMngeRc htx, FuncItem hty)
        {
            string fun;
            FuncItem upfanc;
            string fnm = htx.StrVal;
            // Passing hty.Opt and a null Opt2 keeps both options, because MakeFunc replaces them
            // only with non-null values.
            hty.MakeFunc(fnm, "", hty.Opt, null);

            hty.IsMenuItem = (htx.IntVal == 1) ? true : false;

            // TextVal is passed by ref, so the cut text is taken out of the record as it is
            // parsed.
            fun = ui.CutStr2("(", ref htx.TextVal, ")");
            // An empty parent name means the item sits under fcRoot.
            if (fun == "") upfanc = AppStartup.FileLib.fcRoot;
            else upfanc = AppStartup.FileLib.GetTFunc(fun);
            hty.ParentFunc = upfanc;

            // The loop ends only once TextVal is empty, so it depends on each cut shortening it;
            // with several parenthesised names, the last one becomes the parent.
            while (htx.TextVal != "")
            {
                fun = ui.CutStr2("(", ref htx.TextVal, ")");
                upfanc = AppStartup.FileLib.GetTFunc(fun);
                hty.ParentFunc = upfanc;
            }
        }
    }
    /// <summary>
    /// A named set of function permissions, stored in the catalog's AllRoleList.
    /// </summary>
    public class Role
    {
        private AppUtilities ui = AppStartup.Ui;                    // 誰でも使えるメソッド。
        private ContStore clientDb = AppStartup.ClientDb;
        private InventoryCalculator ledgerDb = AppStartup.LedgerDb;
        private FunctionCatalog catalog = AppStartup.FileLib;

        public string Name;
        public bool isOptItem;
        /// <summary>
        /// The three lists hold read-only, read-write and no-access functions; the Add methods skip
        /// null and duplicate entries, and the Del methods remove one matching entry.
        /// </summary>
        public List<FuncItem> ROFuncList = new List<FuncItem>();
        public List<FuncItem> RWFuncList = new List<FuncItem>();
        public List<FuncItem> NOFuncList = new List<FuncItem>();

        public void SetRole(string name, FuncItem[] rws, FuncItem[] ros, FuncItem[] nos)
        {
            Name = name;
            isOptItem = false;
            // Inserting at Count appends, so roles keep their creation order.
            catalog.AllRoleList.Insert(catalog.AllRoleList.Count, this);
            AddRWFunc(rws);
            AddROFunc(ros);
            AddNOFunc(nos);
        }
        /// <summary>
        /// List.Insert throws ArgumentOutOfRangeException when pos is greater than the list's
        /// count; this overload adds no functions.
        /// </summary>
        public void SetRole(string RoleName, int pos)
        {
            Name = RoleName;
            isOptItem = false;
            catalog.AllRoleList.Insert(pos, this);
        }

        private void AddOptToKounyu(FuncItem htz)
        {
            // An option is granted read-write access only when a ClientManager exists and reports
            // it as bought.
            if (LicenseManager.ClientManager != null && LicenseManager.ClientManager.IsBoughtOpt(htz)) RWFuncList.Add(htz);
        }
        /// <summary>
        /// Gathers the bought options into a role named "KounyuuOpt". Type 1 options always
        /// qualify, while type 2 ones qualify only in check or develop mode.
        /// </summary>
        public void SetOptRole()
        {
            Name = "KounyuuOpt";
            isOptItem = true;
            catalog.AllRoleList.Insert(catalog.AllRoleList.Count, this);

            foreach (var item in catalog.AllFuncList)
            {
                if (item.IsOptItem == 1) AddOptToKounyu(item);
                if (item.IsOptItem == 2 && (AppStartup.Network.CheckMode || AppStartup.Network.DevelopMode)) AddOptToKounyu(item);
            }
        }

        /// <summary>
        /// Selects options exactly as SetOptRole does; only the role name differs.
        /// </summary>
        public void SetSiyouOptRole()
        {
            Name = "SiyouOpt";
            isOptItem = true;
            catalog.AllRoleList.Insert(catalog.AllRoleList.Count, this);

            foreach (var item in catalog.AllFuncList)
            {
                if (item.IsOptItem == 1) AddOptToKounyu(item);
                if (item.IsOptItem == 2 && (AppStartup.Network.CheckMode || AppStartup.Network.DevelopMode)) AddOptToKounyu(item);
            }
        }
        public void RemoveOpt(Role rl, FuncItem opt)
        {
            if (rl.RWFuncList.Contains(opt)) rl.RWFuncList.Remove(opt);
        }

        /// <summary>
        /// Takes type 2 options out of every role named "KounyuuOpt"; in check or develop mode
        /// nothing is removed, which matches the modes where SetOptRole granted them.
        /// </summary>
        public void RemoveMikanOpt()
        {
            if (AppStartup.Network.CheckMode || AppStartup.Network.DevelopMode) return;
            foreach (var item in catalog.AllRoleList)
            {
                if (item.Name == "KounyuuOpt")
                    foreach (var opt in catalog.AllFuncList)
                    {
                        if (opt.IsOptItem == 2) RemoveOpt(item, opt);
                    }
            }
        }
        public void AddROFunc(FuncItem ro)
        {
            if (ro != null && !ROFuncList.Contains(ro)) ROFuncList.Add(ro);
        }
        public void AddROFunc(FuncItem[] ROs)
        {
            foreach (FuncItem fnc in ROs)
            {
                if (fnc != null) AddROFunc(fnc);
            }
        }
        public void DelROFunc(FuncItem ro)
        {
            ROFuncList.Remove(ro);
        }

        public void AddRWFunc(FuncItem rw)
        {
            if (rw != null && !RWFuncList.Contains(rw))
            {
                RWFuncList.Add(rw);
            }
        }
        public void AddRWFunc(FuncItem[] RWs)
        {
            foreach (FuncItem fnc in RWs)
            {
                if (fnc != null) AddRWFunc(fnc);
            }
        }
        public void DelRWFunc(FuncItem rw)
        {
            RWFuncList.Remove(rw);
        }

        public void AddNOFunc(FuncItem no)
        {
            if (no != null && !NOFuncList.Contains(no)) NOFuncList.Add(no);
        }
        public void AddNOFunc(FuncItem[] NOs)
        {
            foreach (FuncItem fnc in NOs)
            {
                if (fnc != null) AddNOFunc(fnc);
            }
        }
        public void DelNOFunc(FuncItem no)
        {
            NOFuncList.Remove(no);
        }

        /// <summary>
        /// Encodes the lists as upper-cased names in brackets: read-write items "ord" and "inv"
        /// with read-only "inv" give "(ORD)(INV)&lt;INV&gt;". The Contains test keeps each
        /// bracketed name only once per kind.
        /// </summary>
        private string FuncListText
        {
            get
            {
                string rtnstr = ""; string temp = "";
                foreach (FuncItem item in RWFuncList)
                {
                    temp = "(" + item.Name.ToUpper() + ")";
                    if (!rtnstr.Contains(temp)) rtnstr += temp;
                }
                foreach (FuncItem item in ROFuncList)
                {
                    temp = "<" + item.Name.ToUpper() + ">";
                    if (!rtnstr.Contains(temp)) rtnstr += temp;
                }
                foreach (FuncItem item in NOFuncList)
                {
                    temp = "[" + item.Name.ToUpper() + "]";
                    if (!rtnstr.Contains(temp)) rtnstr += temp;
                }
                return rtnstr;
            }
        }

        /// <summary>
        /// Under a test-mode license the text passes through unchanged, so data written in one mode
        /// has to be read in the same mode.
        /// </summary>
        public static string ToEncrypt(string str)
        {
            if (LicenseManager.TestModeLicense) return str;
            return StringUtility.EncryptString(str, "ENCRYPTION_KEY_PLACEHOLDER");
        }
        public static string ToDecrypt(string str)
        {
            if (LicenseManager.TestModeLicense) return str;
            return StringUtility.DecryptString(str, "ENCRYPTION_KEY_PLACEHOLDER");
        }

        /// <summary>
        /// Saves the role as a shared record in "ROLES", keyed by its number, with the trimmed name
        /// in StrVal.
        /// </summary>
        public void WriteRole(int roleNum)
        {
            TMngeRc mngrc = new TMngeRc();

            mngrc.UserID = "ALL";
            mngrc.Section = "ROLES";
            mngrc.Entry = roleNum.ToString();
            mngrc.StrVal = Name.Trim();
            if (TextExtensions.isNull(Name)) AppStartup.Err.Exit(MessageTranslator.TransMsg(26504));

            // The permission string is encoded before it is stored; ReadRole reverses this with
            // ToDecrypt.
            mngrc.TextVal = ToEncrypt(FuncListText);
            AppStartup.ReportDb.WriteMngRc(mngrc, AppGlobals.AttribType.pub);
        }

        /// <summary>
        /// Builds the same record that WriteRole writes, then passes it to DeleteMngRc.
        /// </summary>
        public void DeleteRole(int roleNum)
        {
            TMngeRc mngrc = new TMngeRc();

            mngrc.UserID = "ALL";
            mngrc.Section = "ROLES";
            mngrc.Entry = roleNum.ToString();
            mngrc.StrVal = Name;
            if (TextExtensions.isNull(Name)) AppStartup.Err.Exit(MessageTranslator.TransMsg(26505));

            mngrc.TextVal = ToEncrypt(FuncListText);
            AppStartup.ReportDb.DeleteMngRc(mngrc, AppGlobals.AttribType.pub);
        }

        /// <summary>
        /// Rebuilds the lists from a record written by WriteRole and changes the caller's record,
        /// since TextVal is decoded in place and consumed while parsing.
        /// </summary>
        public void ReadRole(TMngeRc cntrc)
        {
            cntrc.TextVal = ToDecrypt(cntrc.TextVal);

            Name = cntrc.StrVal;
            // Each pass cuts at most one name of each bracket kind and adds the matching function
            // through the catalog.
            while (cntrc.TextVal != "")
            {
                string rw, ro, no;
                FuncItem tfunc;

                rw = ui.CutStr2("(", ref cntrc.TextVal, ")");
                if (TextExtensions.isNotNull(rw))
                {
                    tfunc = catalog.GetTFunc(rw);
                    AddRWFunc(tfunc);
                }

                ro = ui.CutStr2("<", ref cntrc.TextVal, ">");
                if (TextExtensions.isNotNull(ro))
                {
                    tfunc = catalog.GetTFunc(ro);
                    AddROFunc(tfunc);
                }

                no = ui.CutStr2("[", ref cntrc.TextVal, "]");
                if (TextExtensions.isNotNull(no))
                {
                    tfunc = catalog.GetTFunc(no);
                    AddNOFunc(tfunc);
                }

                // Stops when no bracket kind matched, so text left that has no brackets cannot
                // keep the loop running.
                if (TextExtensions.isNull(rw) && TextExtensions.isNull(ro) && TextExtensions.isNull(no)) break;
            }

            // Add does not check for duplicates, so reading the same role twice lists it twice.
            catalog.AllRoleList.Add(this);
        }
    }
    /// <summary>
    /// Groups ConfigItems by their parent function, starting with the item that creates the group.
    /// </summary>
    public class FuncGroup
    {
        public FuncItem Func;
        public List<ConfigItem> Items;
        public FuncGroup(ConfigItem set)
        {
            Func = set.ParentFnc;
            Items = new List<ConfigItem>();
            Items.Add(set);
        }
    }
}
