/*
 * Holds the registry of per-function settings and the individual setting items. ConfigRegistry
 * walks its SetList of FunctionConfigGroup entries. It names items after the fields that hold
 * them, clears their cached values, pushes pub/prv/sys flags up the function tree and tags items
 * with the current group id from the content table. Each ConfigItem registers itself into
 * AppGlobals.SetList from its constructor. It keeps its value in CurrentValue, which acts as a
 * cache: the typed getters load it lazily from the content library, keyed by Section, Entry and
 * CKey, and the setters write to both the cache and storage. The user id a write goes to is chosen
 * from the item's attribute by SetUserID.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Linq;
using System.Reflection;

namespace AlneNix
{
    /// <summary>
    /// UTFuncSet
    /// 登録関数
    /// </summary>
    public partial class ConfigRegistry
    {
        /// <summary>
        /// Uses reflection on the runtime type to find every public or non-public instance field
        /// that holds a ConfigItem. An item whose Name is still unset takes the field's name as its
        /// Name. Only then are its Section and Entry filled in if they are also unset, so names
        /// given in a constructor are kept.
        /// </summary>
        private void AssignFieldNames()
        {
            Type t = GetType();
            foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                // A field holding null fails the is test and is skipped.
                if (field.GetValue(this) is ConfigItem)
                {
                    ConfigItem set = (ConfigItem)field.GetValue(this);
                    if (TextExtensions.isNull(set.Name))
                    {
                        set.Name = field.Name;
                        if (TextExtensions.isNull(set.Section))
                        {
                            // An unset Section falls back to the name of the function the item
                            // belongs to, and an unset Entry falls back to the field name. For
                            // example, a field named Foo under a function named Bar gets Section
                            // "Bar" and Entry "Foo".
                            set.Section = set.ParentFnc.Name;
                        }
                        if (TextExtensions.isNull(set.Entry))
                        {
                            set.Entry = field.Name;
                        }
                    }
                    // The stored object is the same reference that was read, so the item itself
                    // was already updated in place above.
                    field.SetValue(this, set);
                }
            }
        }

        /// <summary>
        /// 全てのValを初期化する。
        /// </summary>
        public void ResetSetAll()
        {
            // Setting CurrentValue to null makes the next TxtVal, IntVal, BoolVal, DcmVal, DblVal,
            // TextVal or GetVal call load the value again from storage instead of returning the
            // cached one.
            foreach (FunctionConfigGroup set_l in SetList)
            {
                for (int i = 0; i < set_l.lst.Count; i++)
                {
                    set_l.lst[i].CurrentValue = null;
                }
            }
        }
        ///======================================================================
        ///上位もhave0trueにする。↓
        ///======================================================================
        private void PropagateHave(ConfigFunction eq)
        {
            // Copies each flag that is true on eq onto its parent. Flags are only ever set here,
            // never cleared, so an ancestor keeps a flag once any descendant had it.
            if (eq.havePub)
            {
                eq.ParentFunc.havePub = true;
            }
            if (eq.havePrv)
            {
                eq.ParentFunc.havePrv = true;
            }
            if (eq.haveSys)
            {
                eq.ParentFunc.haveSys = true;
            }
            // Recursion climbs one level per call. It stops when the parent has no parent, or when
            // the parent is its own parent. For the chain C→B→A with A.ParentFunc null, C's flags
            // reach B, the recursive call on B copies them to A, and then the walk stops.
            if (eq.ParentFunc.ParentFunc != null && eq.ParentFunc != eq.ParentFunc.ParentFunc)
            {
                PropagateHave(eq.ParentFunc);
            }
        }
        /// <summary>
        /// Marks each group's function as having pub, prv or sys items according to the Attribute
        /// of every item in the group, then spreads those flags to all ancestors through
        /// PropagateHave. Because propagation always climbs to the top, the order of groups in
        /// SetList does not change the final flags.
        /// </summary>
        public void SetFuncHave()
        {
            foreach (FunctionConfigGroup set_l in SetList)
            {
                for (int i = 0; i < set_l.lst.Count; i++)
                {
                    if (set_l.lst[i].Attribute == AppGlobals.AttribType.pub)
                    {
                        set_l.fnc.havePub = true;
                    }
                    else if (set_l.lst[i].Attribute == AppGlobals.AttribType.prv)
                    {
                        set_l.fnc.havePrv = true;
                    }
                    else if (set_l.lst[i].Attribute == AppGlobals.AttribType.sys)
                    {
                        set_l.fnc.haveSys = true;
                    }
                }
                // Root functions with no parent have nothing to propagate to; PropagateHave itself
                // reads eq.ParentFunc without a null check.
                if (set_l.fnc.ParentFunc != null)
                {
                    PropagateHave(set_l.fnc);
                }
            }
        }
        /// <summary>
        /// CONTにグループ定義を使用する場合の　設定セットを行う。
        /// </summary>
        /// <param name="_Entry"></param>
        public void SetSet(string _Entry)
        {
            // An entry starting with "ORDER" is matched by suffix and the search runs over all
            // groups. Any other entry needs an exact match and stops after the group where it
            // first matched. _Entry is not upper-cased, while each item name is, so only an
            // upper-case entry can match.
            bool ord = _Entry.StartsWith("ORDER");
            bool break_sw = false;
            foreach (FunctionConfigGroup set_l in SetList)
            {
                for (int i = 0; i < set_l.lst.Count; i++)
                {
                    ConfigItem set2 = set_l.lst[i];
                    /// ORDERの場合前方一致ではない事（実行順がわからなくなる為）
                    if ((ord && set2.Name.ToUpper().EndsWith(_Entry)) || set2.Name.ToUpper() == _Entry)
                    {
                        // Tagging with MyGroupID makes SetUserID route pub writes for this item to
                        // the group id instead of "ALL".
                        set2.GroupName = AppGlobals.MyGroupID;
                        if (!ord)
                        {
                            break_sw = true;
                        }
                    }
                }
                // The break comes only after the inner loop finishes, so every item in the first
                // matching group is tagged, not just the first one.
                if (break_sw)
                {
                    break;
                }
            }
        }
        /// <summary>
        /// Rebuilds every item's GroupName from scratch. All tags are cleared first, then every
        /// CONT row stored under the current group id re-tags the items named by its ENTRY column.
        /// Without the clearing pass, tags from an earlier group would survive.
        /// </summary>
        public void SetGroupName()
        {
            try
            {
                foreach (FunctionConfigGroup set_l in SetList)
                {
                    for (int i = 0; i < set_l.lst.Count; i++)
                    {
                        set_l.lst[i].GroupName = "";
                    }
                }
                ContentTable db2 = new ContentTable();
                // The group id is passed through AppGlobals.LL.MojiIns before being placed into
                // the WHERE clause.
                if (db2.GetSQL("select USERID,SECTION,ENTRY from " + AppGlobals.ContTbl + " where USERID=" + AppGlobals.LL.MojiIns(AppGlobals.MyGroupID)))
                {
                    // A do-while is used so the row already current after a successful GetSQL is
                    // handled before Next advances. A false result from GetSQL skips the loop
                    // entirely.
                    do
                    {
                        SetSet(db2.Entry);
                    } while (db2.Next());
                }
            }
            catch (Exception ex)
            {
                // Any failure in clearing, querying or tagging is reported through AppGlobals.Err
                // with a translated message and is not rethrown, so items may be left partly
                // tagged.
                AppGlobals.Err.Show(MessageTranslator.TransMsg(26508), ex, 0);
            }
        }
        /// <summary>
        /// Returns the group registered for fnc, or null when no group in SetList has that
        /// function.
        /// </summary>
        public FunctionConfigGroup GetFunc_Sets(ConfigFunction fnc)
        {
            int fnt = IndexOfFunc(fnc);
            if (0 <= fnt)
            {
                return SetList[fnt];
            }
            return null;
        }
        private int IndexOfFunc(ConfigFunction er)
        {
            for (int i = 0; i < SetList.Count; i++)
            {
                // Compares with ==, which for these reference types matches the same
                // ConfigFunction object unless the type overloads the operator. Two separate but
                // equal-looking functions give -1.
                if (SetList[i].fnc == er)
                {
                    return i;
                }
            }
            return -1;
        }
        /// <summary>
        /// モードによって、運用者カラム　か　グループカラムを見に行く。
        /// </summary>
        public static string PubUserName = "";
        /// <summary>
        /// These translated messages are computed once, when the class's static fields are
        /// initialised.
        /// </summary>
        private static string msgGetValue = MessageTranslator.TransMsg(37907);
        private static string msgSetValue = MessageTranslator.TransMsg(46592);
        private static string msgHasValue = MessageTranslator.TransMsg(46356);
        private static string msgDeleteValue = MessageTranslator.TransMsg(41305);
    }
    /// <summary>
    /// UFtu
    /// 機能設定データセット
    /// </summary>
    public class ConfigItem 
    {
        /// <summary>
        /// 機能の名前
        /// </summary>
        private string _Title;
        /// <summary>
        /// 機能の名前
        /// </summary>
        public string Title
        {
            set
            {
                _Title = value;
            }
            // Strips one marked segment, from "●<" up to and including ">●", out of the stored
            // title. For "A●<x>●B", idx1 is 1 and idx2 is 4, so the end index 4+2-1=5 points at
            // the last character of ">●", and the result is "AB".
            get
            {
                int idx1 = TextExtensions.Pos(_Title, "●<", false);
                int idx2 = TextExtensions.Pos(_Title, ">●", false);
                string str2;
                // The closing marker must come after the opening one. Otherwise, or if either
                // marker is absent, the raw title is returned unchanged.
                if (idx1 != -1 && idx2 != -1  && 0 < idx2 - idx1)
                {
                    string str1;
                    try
                    {
                        // Replace removes every occurrence of the extracted segment, not just the
                        // one found.
                        str1 = TextExtensions.SubstringPos(_Title, idx1, idx2 + ">●".Length - 1);
                        str2 = _Title.Replace(str1, "");
                    }
                    catch (Exception ex)
                    {
                        // If extracting the segment throws, the raw title is returned rather than
                        // propagating the error.
                        str2 = _Title;
                    }
                }
                else
                {
                    return _Title;
                }
                return str2;
            }
        }
        /// <summary>
        /// 機能の説明
        /// </summary>
        private string _Comment;
        /// <summary>
        /// 機能の説明
        /// </summary>
        public string Comment
        {
            set
            {
                _Comment = value;
            }
            get
            {
                // Applies the same marker stripping as Title, here to the description text.
                int idx1 = TextExtensions.Pos(_Comment, "●<", false);
                int idx2 = TextExtensions.Pos(_Comment, ">●", false);
                string str2;
                if (idx1 != -1 && idx2 != -1  && 0 < idx2 - idx1)
                {
                    string str1;
                    try
                    {
                        str1 = TextExtensions.SubstringPos(_Comment, idx1, idx2 + ">●".Length - 1);
                        str2 = _Comment.Replace(str1, "");
                    }
                    catch (Exception ex)
                    {
                        str2 = _Comment;
                    }
                }
                else
                {
                    return _Comment;
                }
                return str2;
            }
        }

        /// <summary>
        /// 属性
        /// </summary>
        private AppGlobals.AttribType _atr;
        /// <summary>
        /// 属性
        /// </summary>
        public AppGlobals.AttribType Attribute 
        { 
            set
            {
                _atr = value; 
            }
            get
            {
                return _atr;
            }
        }

        private object _DefVal;
        /// <summary>
        /// デフォルト値
        /// </summary>
        public object DefVal
        {
            set
            {
                _DefVal = value; 
            }
            get
            {
                return _DefVal;
            }
        }

        /// <summary>
        /// 属するファンクタ
        /// </summary>
        ConfigFunction _ParentFnc;
        /// <summary>
        /// 属するファンクタ
        /// </summary>
        public ConfigFunction ParentFnc
        {
            set
            {
                _ParentFnc = value;
            }
            get
            {
                return _ParentFnc;
            }
        }
        private string _PropertyName;
        public string PropertyName
        {
            set { this._PropertyName = value; }
            get { return this._PropertyName; }
        }

        /// <summary>
        /// プルダウン選択肢
        /// </summary>
        private List<string> _ddList;
        /// <summary>
        /// プルダウン選択肢
        /// </summary>
        public List<string> ddList
        {
            set
            {
                _ddList = value;
            }
            get
            {
                return _ddList;
            }
        }
        private Dictionary<object, string> _ddDict;
        /// <summary>
        /// プルダウン選択肢
        /// </summary>
        public Dictionary<object, string> ddDict
        {
            set
            {
                _ddDict = value;
            }
            get
            {
                return _ddDict;
            }
        }
        private KeyValuePair<string, object> _KeyValList;
        /// <summary>
        /// プルダウン選択肢
        /// </summary>
        public KeyValuePair<string, object> KeyValList
        {
            set
            {
                _KeyValList = value;
            }
            get
            {
                return _KeyValList;
            }
        }
        /// <summary>
        /// Input range limits are taken from the constructor's InpMinMax array. They stay 0 when no
        /// array is given.
        /// </summary>
        public int InpMin;
        public int InpMax;
        public bool CanConfig
        {
            get
            {
                bool rsl = true;
                // Looks at the raw stored title and comment, not the stripped getters. A "●●"
                // anywhere in either one, or a false _canC from the constructor, makes the item
                // non-configurable.
                int ptn1 = TextExtensions.Pos(_Title, "●●", false);
                int ptn2 = TextExtensions.Pos(_Comment, "●●", false);
                if (0 <= ptn1 || 0 <= ptn2)
                {
                    rsl = false;
                }
                if (!_canC)
                {
                    rsl = false;
                }
                return rsl;
            }
        }
        /// <summary>
        /// 表示パネルを指定する場合設定
        /// </summary>
        public System.Windows.Forms.Control Panel;

        /// <summary>
        /// 現在の値
        /// </summary>
        public object CurrentValue;

        /// <summary>
        /// grostomsコピーにグループ定義を入れないように追加
        /// KARI
        /// 現状はInit時点で値を取得する運用にしているため、、
        /// 値取得メソッドにグループ番号を渡して取得する仕様になっていない為。
        /// </summary>
        public string GroupName = "";
        /// <summary>
        /// These references are copied from AppGlobals when the object is constructed. Field
        /// initialisers run before the constructor body, so AddList inside Initialize already sees
        /// groupList.
        /// </summary>
        private List<FunctionConfigGroup> groupList = AppGlobals.SetList;
        private ContentLibrary contentLib = AppGlobals.CL;
        private AppUtilities calendarUi = AppGlobals.UL;
        private SystemSettings systemSettings = AppGlobals.NN;
        /// <summary>
        /// 登録名
        /// </summary>
        public string Name = "";
        /// <summary>
        /// 制御値格納テーブル　グローバルテーブル
        /// グループ番号に属する機能で、GroupNameが設定されている場合は、グループ番号の番台が取得される。
        /// </summary>
        public string Section = "";
        /// <summary>
        /// 制御値格納テーブル　エントリ名とほか
        /// </summary>
        public string Entry = "";
        /// <summary>
        /// CSVテーブル名とCSVキー名（行名or列名の項目名）デフォルト行方向
        /// CSVテーブル名だけの場合はxmlと同じオブジェクト名で読み込む
        /// 又、--という記号がCSVテーブル名の次にある場合はXmlと判断する
        /// </summary>
        public string CKey = "";
        /// <summary>
        /// 設定値を変更可能にするか否か。
        /// </summary>
        private bool _canC = true;

        /// <summary>
        /// UFuncSetSのコンストラクタ　基本　ノーマル
        /// </summary>     
        /// <param name="_Fnc">紐づかせるFunc</param>     
        /// <param name="_Title">この項目の項目名</param>     
        /// <param name="_Comment">この項目の注意書き</param>     
        /// <param name="_DefVal">この項目の初めの値</param>     
        /// <param name="_atr">グループ設定の有無</param>
        public ConfigItem(ConfigFunction _Fnc, string _Title, string _Comment, object _DefVal, AppGlobals.AttribType _atr, bool _canConfig = true, int[] _InpMinMax = null)
        {
            // Every constructor chains down to this one. Section, Entry and CKey start as empty
            // strings, and the item is added to the shared group list before the calling
            // overload's body runs.
            this.Initialize(_Fnc, _Title, _Comment, "", "", "", _DefVal, _atr, null, null, _canConfig, _InpMinMax);
        }
        /// <summary>
        /// UFuncSetのコンストラクタ　基本　ノーマル
        /// </summary>     
        /// <param name="_Fnc">紐づかせるFunc</param>     
        /// <param name="_Title">この項目の項目名</param>     
        /// <param name="_Comment">この項目の注意書き</param>     
        /// <param name="_CKey">この項目の項目名once game定義ファイル名 or definelocal記述項目名  tosu テーブルxml CSVキー項目名を指定  ・-・・機能種類    ・・・テーブル名    ・・--CSV キー項目一致(列) </param>     
        /// <param name="_DefVal">この項目の初めの値</param>     
        /// <param name="_atr">グループ設定の有無</param>
        public ConfigItem(ConfigFunction _Fnc, string _Title, string _Comment, string _CKey, object _DefVal, AppGlobals.AttribType _atr, bool _canConfig = true, int[] _InpMinMax = null)
            : this(_Fnc, _Title, _Comment, _DefVal, _atr, _canConfig, _InpMinMax)
        {
            // CKey is assigned after Initialize has already registered the item, so registration
            // never depends on CKey.
            this.CKey = _CKey;
        }

        /// <summary>
        /// UFuncSetのコンストラクタ　プルダウンリスト有り
        /// </summary>     
        /// <param name="_Fnc">紐づかせるFunc</param>     
        /// <param name="_Title">この項目の項目名</param>     
        /// <param name="_Comment">この項目の注意書き</param>     
        /// <param name="_CKey">この項目の項目名once game定義ファイル名 or definelocal記述項目名  tosu テーブルxml CSVキー項目名を指定  ・-・・機能種類    ・・・テーブル名    ・・--CSV キー項目一致(列) </param>     
        /// <param name="_DefVal">この項目の初めの値</param>     
        /// <param name="_atr">グループ設定の有無</param>     
        /// <param name="_ddList">プルダウンリストの選択肢</param>
        public ConfigItem(ConfigFunction _Fnc, string _Title, string _Comment, string _CKey, object _DefVal, AppGlobals.AttribType _atr, List<string> _ddList, bool _canConfig = true, int[] _InpMinMax = null)
            : this(_Fnc, _Title, _Comment, _CKey, _DefVal, _atr, _canConfig, _InpMinMax)
        {
            if (_ddList != null)
            {
                this.ddList = _ddList;
                // The caller's list object is kept and mutated: AppGlobals.cMiteigi is appended to
                // it when missing, so it is always one of the choices.
                if (!ddList.Contains(AppGlobals.cMiteigi))
                {
                    ddList.Add(AppGlobals.cMiteigi);
                }
            }
        }

        /// <summary>
        /// UFuncSetのコンストラクタ　プルダウンリスト有り
        /// </summary>     
        /// <param name="_Fnc">紐づかせるFunc</param>     
        /// <param name="_Title">この項目の項目名</param>     
        /// <param name="_Comment">この項目の注意書き</param>     
        /// <param name="_CKey">この項目の項目名once game定義ファイル名 or definelocal記述項目名  tosu テーブルxml CSVキー項目名を指定  ・-・・機能種類    ・・・テーブル名    ・・--CSV キー項目一致(列) </param>  
        /// <param name="_DefVal">この項目の初めの値</param>     
        /// <param name="_atr">グループ設定の有無</param>     
        /// <param name="_ddDict">プルダウンリストの選択肢</param>
        public ConfigItem(ConfigFunction _Fnc, string _Title, string _Comment, string _CKey, object _DefVal, AppGlobals.AttribType _atr, Dictionary<object, string> _ddDict, bool _canConfig = true, int[] _InpMinMax = null)
            : this(_Fnc, _Title, _Comment, _CKey, _DefVal, _atr, _canConfig, _InpMinMax)
        {
            if (_ddDict != null)
            {
                this.ddDict = _ddDict;
                // As with the list overloads, the caller's dictionary gains a cMiteigi key, mapped
                // to itself, when it lacks one.
                if (!ddDict.ContainsKey(AppGlobals.cMiteigi))
                {
                    ddDict.Add(AppGlobals.cMiteigi, AppGlobals.cMiteigi);
                }
            }
        }
        /// <summary>
        /// UFuncSetのコンストラクタ　ノーマル、表示パネル指定
        /// </summary>     
        /// <param name="_pnl">表示する際に使用するパネル</param>     
        /// <param name="_Title">この項目の項目名</param>     
        /// <param name="_Comment">この項目の注意書き</param>     
        /// <param name="_DefVal">この項目の初めの値</param>     
        /// <param name="_atr">グループ設定の有無</param>
        public ConfigItem(ConfigFunction _Fnc, System.Windows.Forms.Panel _pnl, string _Title, string _Comment, object _DefVal, AppGlobals.AttribType _atr, bool _canConfig = true, int[] _InpMinMax = null)
            : this(_Fnc, _Title, _Comment, _DefVal, _atr, _canConfig, _InpMinMax)
        {
            // Panel stays unset when null is passed, because Initialize is always called with a
            // null panel.
            if (_pnl != null)
            {
                this.Panel = _pnl;
            }
        }

        /// <summary>
        /// UFuncSetのコンストラクタ　プルダウンリスト有り、表示パネル指定
        /// </summary>     
        /// <param name="_Title">この項目の項目名</param>     
        /// <param name="_Comment">この項目の注意書き</param>     
        /// <param name="_DefVal">この項目の初めの値</param>     
        /// <param name="_atr">グループ設定の有無</param>     
        /// <param name="_ddList">プルダウンリストの選択肢</param>
        public ConfigItem(ConfigFunction _Fnc, string _Title, string _Comment, object _DefVal, AppGlobals.AttribType _atr, List<string> _ddList, bool _canConfig = true, int[] _InpMinMax = null)
            : this(_Fnc, _Title, _Comment, _DefVal, _atr, _canConfig, _InpMinMax)
        {
            // A non-null list replaces any default that Initialize set; for bool defaults that
            // default is the shared boolChoices list.
            if (_ddList != null)
            {
                this.ddList = _ddList;
                if (!ddList.Contains(AppGlobals.cMiteigi))
                {
                    ddList.Add(AppGlobals.cMiteigi);
                }
            }
        }

        /// <summary>
        /// UFuncSetのコンストラクタ　全部あり
        /// </summary>     
        /// <param name="_pnl">表示する際に使用するパネル</param>     
        /// <param name="_Title">この項目の項目名</param>     
        /// <param name="_Comment">この項目の注意書き</param>     
        /// <param name="_DefVal">この項目の初めの値</param>     
        /// <param name="_atr">グループ設定の有無</param>     
        /// <param name="_ddList">プルダウンリストの選択肢</param>
        public ConfigItem(ConfigFunction _Fnc, System.Windows.Forms.Panel _pnl, string _Title, string _Comment, string _Entry, string _CKey, object _DefVal, AppGlobals.AttribType _atr, List<string> _ddList, bool _canConfig = true, int[] _InpMinMax = null)
            : this(_Fnc, _Title, _Comment, _DefVal, _atr, _canConfig, _InpMinMax)
        {
            // This overload sets Entry explicitly, but Section stays empty until AssignFieldNames
            // runs, and that method only fills it when Name was unset.
            this.Entry = _Entry;
            this.CKey = _CKey;
            if (_pnl != null)
            {
                this.Panel = _pnl;
            }
            if (_ddList != null)
            {
                this.ddList = _ddList;
                if (!ddList.Contains(AppGlobals.cMiteigi))
                {
                    ddList.Add(AppGlobals.cMiteigi);
                }
            }
    }
        /// <summary>
        /// 初期化
        /// </summary>
        private void Initialize(ConfigFunction _Fnc, string _Title, string _Comment, string _Section, string _Entry, string _CKey, object _DefVal, AppGlobals.AttribType _atr, List<string> _ddList, System.Windows.Forms.Panel _pnl, bool _canC, int[] _InpMax)
        {
            // Assigns the raw values before deriving anything from them. The Comment getter used
            // below needs _Comment to be set first.
            this.Title = _Title;
            this.Comment = _Comment;
            this.Section = _Section;
            this.Entry = _Entry;
            this.CKey = _CKey;
            this.DefVal = _DefVal;
            this.Attribute = _atr;
            this._ParentFnc = _Fnc;
            this._canC = _canC;
            // InpMinMax must hold at least two elements: index 0 is the minimum and index 1 the
            // maximum.
            if (_InpMax != null)
            {
                this.InpMin = _InpMax[0];
                this.InpMax = _InpMax[1];
                // The Comment getter is read here, so any "●<…>●" segment is removed from the
                // stored comment before the range text from NyuuryokuHaniStr is appended.
                this.Comment = this.Comment + this.calendarUi.NyuuryokuHaniStr(this.InpMin, this.InpMax);
            }
            if (_pnl != null)
            {
                this.Panel = _pnl;
            }
            if (_ddList != null)
            {
                this.ddList = _ddList;
                if (!ddList.Contains(AppGlobals.cMiteigi))
                {
                    ddList.Add(AppGlobals.cMiteigi);
                }
            }
            else
            {
                // A bool default with no explicit list gets the ON/OFF/cMiteigi choices.
                if (DefVal is bool)
                {
                    this.ddList = boolChoices;
                }
            }
            // Registration is the last step, so the item joins its function's group with title,
            // default and attribute already set.
            this.AddList(this);
        }
        /// <summary>
        /// One static list shared by every bool item that has no list of its own, so a change to
        /// one item's ddList shows in all of them.
        /// </summary>
        private static List<string> boolChoices = new List<string>() { "ON", "OFF", AppGlobals.cMiteigi };

        /// <summary>
        /// ユーザ設定換算を行う。
        /// </summary>
        public string SetUserID(AppGlobals.AttribType atr)
        {
            // Picks the stored user id for a write from the attribute. For pub it uses PubUserName
            // if set, otherwise this item's GroupName if set, otherwise "ALL". For sys it always
            // uses "ALL", and for any other attribute the current user's id. For example, a pub
            // item tagged with group "G1" and an empty PubUserName writes under "G1".
            string str = "";
            if (atr == AppGlobals.AttribType.pub)
            {
                if (ConfigRegistry.PubUserName != "")
                {
                    /// UserGenの級数値を指定運用に移行させる。
                    str = ConfigRegistry.PubUserName;
                }
                else if (this.GroupName != "")
                {
                    /// グループ番号を運用とみなして使用(グループ設定の事)
                    str = this.GroupName;
                }
                else
                {
                    /// Allが設定されている
                    str = "ALL";
                }
            }
            else if (atr == AppGlobals.AttribType.sys)
            {
                /// 機器設定はグループ設定でも運用外として扱われ、All以外は存在しないはず
                str = "ALL";
            }
            else
            {
                /// 個別設定
                return AppGlobals.MyUserID;
            }

            return str;
        }

        /// <summary>
        /// Reads the stored text for an explicit user id with a null default, bypassing
        /// CurrentValue. GetVal uses it when no value is cached.
        /// </summary>
        public string _TxtVal(string UID)
        {
            return this.contentLib._GetTxtPP(UID, this.Section, this.Entry, this.CKey, null, this.Attribute);
        }
        /// <summary>
        /// string de UTFuncSet no stetic value no iminoTx_Luog henkan
        /// </summary>
        public string TxtVal
        {
            get
            {
                // Loads once with DefVal as the fallback and caches the result. Later reads return
                // the cache until ResetSetAll or a setter replaces it.
                if (CurrentValue == null)
                {
                    this.CurrentValue = this.contentLib.GetTxtPP(this.Section, this.Entry, this.CKey, (string)this.DefVal, this.Attribute);
                }
                // The direct cast requires the cached value to be a string, or null.
                return (string)this.CurrentValue;
            }
            set
            {
                this.CurrentValue = value;
                // The cache is updated before storage, and the user id comes from SetUserID, so a
                // pub item may be written under "ALL" or a group id rather than the current user.
                this.contentLib.SetTxt(this.SetUserID(this.Attribute), this.Section, this.Entry, this.CKey, value, this.Attribute);
            }
        }
        /// <summary>
        /// ユーザーID指定してSQLを検索して値を取得する
        /// </summary>
        public string TextVal(string UID)
        {
            // Queries under UID only when nothing is cached yet. Once CurrentValue is filled, a
            // call with a different UID returns the same cached value.
            if (this.CurrentValue == null)
            {
                this.CurrentValue = this.contentLib._GetTxtPP(UID, this.Section, this.Entry, this.CKey, (string)this.DefVal, this.Attribute);
            }
            return (string)this.CurrentValue;
        }
        /// <summary>
        /// ユーザーID指定して値を登録する
        /// </summary>
        public void SetTxtVal(string UID, string StrVal)
        {
            // Writes under the given user id directly, without the SetUserID mapping, and caches
            // the new value.
            this.CurrentValue = StrVal;
            this.contentLib.SetTxt(UID, this.Section, this.Entry, this.CKey, StrVal, this.Attribute);
        }

        /// <summary>
        /// Like _TxtVal, this typed helper passes null as the default, so a missing stored value
        /// can come back as null.
        /// </summary>
        private bool? _BolVal(string es)
        {
            return this.contentLib._GetBoolPP(es, this.Section, this.Entry, this.CKey, null, this.Attribute);
        }
        /// <summary>
        /// bool de UTFuncSet no class no stetic value no iminoTx_Luog henkan
        /// </summary>
        public bool BoolVal
        {
            get
            {
                if (CurrentValue == null)
                {
                    // Both casts need DefVal, and any value already cached, to be a boxed bool; an
                    // int or string there raises InvalidCastException.
                    this.CurrentValue = this.contentLib.GetBoolPP(this.Section, this.Entry, this.CKey, (bool)this.DefVal, this.Attribute);
                }
                return (bool)this.CurrentValue;
            }
            set
            {
                this.CurrentValue = value;
                // Same write path as TxtVal: cache first, then storage under the user id chosen by
                // SetUserID.
                this.contentLib.SetBool(this.SetUserID(this.Attribute), this.Section, this.Entry, this.CKey, value, this.Attribute);
            }
        }
        /// <summary>
        /// ユーザーID指定して値を登録する
        /// </summary>
        public void SetBoolVal(string UID, bool BoolVal)
        {
            this.CurrentValue = BoolVal;
            this.contentLib.SetBool(UID, this.Section, this.Entry, this.CKey, BoolVal, this.Attribute);
        }

        /// <summary>
        /// Explicit-user int read with a null default, used only by GetVal.
        /// </summary>
        private int? _IntVal(string et)
        {
            return this.contentLib._GetIntPP(et, this.Section, this.Entry, this.CKey, null, this.Attribute);
        }
        /// <summary>
        /// int key de type ha class no stetic value no iminoTx_Luog henkan
        /// </summary>
        public int IntVal
        {
            get
            {
                if (CurrentValue == null)
                {
                    // The same lazy load as TxtVal; DefVal must be a boxed int, because unboxing
                    // to int does not convert from other numeric types.
                    this.CurrentValue = this.contentLib.GetIntPP(this.Section, this.Entry, this.CKey, (int)this.DefVal, this.Attribute);
                }
                return (int)this.CurrentValue;
            }
            set
            {
                this.CurrentValue = value;

                this.contentLib.SetInt(this.SetUserID(this.Attribute), this.Section, this.Entry, this.CKey, value, this.Attribute);
            }
        }
        /// <summary>
        /// ユーザーID指定して値を登録する
        /// </summary>
        public void SetIntVal(string UID, int IntVal)
        {
            this.CurrentValue = IntVal;
            this.contentLib.SetInt(UID, this.Section, this.Entry, this.CKey, IntVal, this.Attribute);
        }


        /// <summary>
        /// Explicit-user decimal read with a null default, used only by GetVal.
        /// </summary>
        private decimal? _DcmVal(string eu)
        {
            return this.contentLib._GetDcmPP(eu, this.Section, this.Entry, this.CKey, null, this.Attribute);
        }
        /// <summary>
        /// decimal key de type ha class no stetic value no iminoTx_Luog henkan
        /// </summary>
        public decimal DcmVal
        {
            get
            {
                if (CurrentValue == null)
                {
                    // DefVal and any cached value must be boxed decimals; a boxed int or double
                    // fails the unboxing cast.
                    this.CurrentValue = this.contentLib.GetDcmPP(this.Section, this.Entry, this.CKey, (decimal)this.DefVal, this.Attribute);
                }
                return (decimal)this.CurrentValue;
            }
            set
            {
                this.CurrentValue = value;
                this.contentLib.SetDcm(this.SetUserID(this.Attribute), this.Section, this.Entry, this.CKey, value, this.Attribute);
            }
        }
        /// <summary>
        /// ユーザーID指定して値を登録する
        /// </summary>
        public void SetDcmVal(string UID, decimal DcmVal)
        {
            this.CurrentValue = DcmVal;
            this.contentLib.SetDcm(UID, this.Section, this.Entry, this.CKey, DcmVal, this.Attribute);
        }
        /// <summary>
        /// Explicit-user double read with a null default, used only by GetVal.
        /// </summary>
        private double? _DblVal(string ev)
        {
            return this.contentLib._GetDblPP(ev, this.Section, this.Entry, this.CKey, null, this.Attribute);
        }
        /// <summary>
        /// Double型のStetic値を取得
        /// </summary>
        public double DblVal
        {
            get
            {
                if (CurrentValue == null)
                {
                    // DefVal and any cached value must be boxed doubles for this cast to succeed.
                    this.CurrentValue = this.contentLib.GetDblPP(this.Section, this.Entry, this.CKey, (double)this.DefVal, this.Attribute);
                }
                return (double)this.CurrentValue;
            }
            set
            {
                this.CurrentValue = value;
                this.contentLib.SetDbl(this.SetUserID(this.Attribute), this.Section, this.Entry, this.CKey, (double)value, this.Attribute);
            }
        }
        /// <summary>
        /// Writes a double under the given user id, bypassing SetUserID, and caches it.
        /// </summary>
        public void SetDblVal(string UID, double DblVal)
        {
            this.CurrentValue = DblVal;
            this.contentLib.SetDbl(UID, this.Section, this.Entry, this.CKey, DblVal, this.Attribute);
        }

        /// <summary>
        /// Loads a cached value for UID using the storage type picked from DefVal's runtime type. A
        /// null DefVal, or any type other than int, decimal, bool and double, is read as text.
        /// </summary>
        public object GetVal(string UID)
        {
            if (this.CurrentValue == null)
            {
                // The helpers return nullable values, so when storage has nothing CurrentValue can
                // stay null and the next call queries again.
                if (this.DefVal is int)
                {
                    this.CurrentValue = this._IntVal(UID);
                }
                else if (this.DefVal is decimal)
                {
                    this.CurrentValue = this._DcmVal(UID);
                }
                else if (this.DefVal is bool)
                {
                    this.CurrentValue = this._BolVal(UID);
                }
                else if (this.DefVal is double)
                {
                    this.CurrentValue = this._DblVal(UID);
                }
                else
                {
                    this.CurrentValue = this._TxtVal(UID);
                }
            }
            return this.CurrentValue;
        }

        /// <summary>
        /// Dispatches on DefVal's type and unboxes value to exactly that type. With an int DefVal,
        /// passing a boxed decimal 3m throws InvalidCastException. Each Set*Val helper also sets
        /// CurrentValue, so the assignment above is repeated.
        /// </summary>
        public void SetVal(string UID, object value)
        {
            this.CurrentValue = value;
            if (this.DefVal is int)
            {
                this.SetIntVal(UID, (int)value);
            }
            else if (this.DefVal is decimal)
            {
                this.SetDcmVal(UID, (decimal)value);
            }
            else if (this.DefVal is bool)
            {
                this.SetBoolVal(UID, (bool)value);
            }
            else if (this.DefVal is double)
            {
                this.SetDblVal(UID, (double)value);
            }
            else
            {
                this.SetTxtVal(UID, (string)value);
            }
        }

        /// <summary>
        /// Converts value to DefVal's type through AppGlobals.UL and writes it only when it differs
        /// from the default, returning true in that case. For an int DefVal of 5, a value that
        /// ConvI turns into 5 writes nothing, leaves the cache and any stored row untouched, and
        /// returns false.
        /// </summary>
        public bool SetChengedVal(string UID, object value)
        {
            bool rut = false;
            if (this.DefVal is int)
            {
                int va_int = this.calendarUi.ConvI(value);
                if ((int)this.DefVal != va_int)
                {
                    this.SetIntVal(UID, va_int);
                    this.CurrentValue = va_int;
                    rut = true;
                }
            }
            else if (this.DefVal is decimal)
            {
                decimal va_dec = this.calendarUi.ConvD(value);
                if ((decimal)this.DefVal != va_dec)
                {
                    this.SetDcmVal(UID, va_dec);
                    this.CurrentValue = va_dec;
                    rut = true;
                }
            }
            else if (this.DefVal is bool)
            {
                bool va_bool = this.calendarUi.ConvB(value);
                if ((bool)this.DefVal != va_bool)
                {
                    this.SetBoolVal(UID, va_bool);
                    this.CurrentValue = va_bool;
                    rut = true;
                }
            }
            else if (this.DefVal is double)
            {
                double va_dbl = this.calendarUi.ConvDbl(value);
                if ((double)this.DefVal != va_dbl)
                {
                    this.SetDblVal(UID, va_dbl);
                    this.CurrentValue = va_dbl;
                    rut = true;
                }
            }
            else
            {
                // The text branch calls ToString on both DefVal and value, so neither may be null,
                // and value must actually be a string for the cast used in the write.
                if (this.DefVal.ToString() != value.ToString())
                {
                    this.SetTxtVal(UID, (string)value);
                    this.CurrentValue = value;
                    rut = true;
                }
            }

            // True means a write happened; false means the converted value equalled the default.
            return rut;
        }

        /// <summary>
        /// 現実に存在してる値（無い場合はデフォルト値）
        /// </summary>
        public object NowVal
        {
            // Reads straight from the content library with an empty user id and DefVal as the
            // fallback, and never reads or writes CurrentValue. Bool values are read as INT and
            // converted with ConvB.
            get
            {
                object rut = null;
                if (DefVal is string)
                {
                    rut = this.contentLib.GetVal(TContDataType.TEXT, "", this.Section, this.Entry, this.CKey, (string)this.DefVal, this.Attribute);
                }
                else if (DefVal is int)
                {
                    rut = this.contentLib.GetVal(TContDataType.INT, "", this.Section, this.Entry, this.CKey, (int)this.DefVal, this.Attribute);
                    rut = this.calendarUi.ConvI(rut);
                }
                else if (DefVal is decimal)
                {
                    rut = this.contentLib.GetVal(TContDataType.DECIMAL, "", this.Section, this.Entry, this.CKey, (decimal)this.DefVal, this.Attribute);
                }
                else if (DefVal is bool)
                {
                    rut = this.contentLib.GetVal(TContDataType.INT, "", this.Section, this.Entry, this.CKey, (bool)this.DefVal, this.Attribute);
                    rut = this.calendarUi.ConvB(rut);
                }
                else
                {
                    // Every DefVal that is not a string, int, decimal or bool lands here and is
                    // cast to double, so DefVal must be a boxed double in that case.
                    rut = this.contentLib.GetVal(TContDataType.DECIMAL, "", this.Section, this.Entry, this.CKey, (double)this.DefVal, this.Attribute);
                    rut = this.calendarUi.ConvDbl(rut);
                }
                return rut;
            }
        }

        /// <summary>
        /// 現データベースにおけるこの機能を削除する
        /// </summary>
        public void Delete(string UID)
        {
            // Removes the stored value for UID, then refreshes the cache from NowVal, so the cache
            // holds whatever value or default still applies after deletion.
            this.contentLib.DelCnt(UID, this.Section, this.Entry, this.CKey, this.Attribute);
            this.CurrentValue = this.NowVal;
        }

        /// <summary>
        /// Puts the item into the group of its parent function. Only the first group whose fnc
        /// matches is used, and the item is added only if TextExtensions.Fukumu does not report it
        /// as already there, so repeat calls do not duplicate it.
        /// </summary>
        public void AddList(ConfigItem set)
        {
            foreach (FunctionConfigGroup se_ in this.groupList)
            {
                if (se_.fnc == set._ParentFnc)
                {
                    if (!TextExtensions.Fukumu(se_.lst, set))
                    {
                        se_.lst.Add(set);
                    }
                    return;
                }
            }
            // No group exists yet for this function, so a new FunctionConfigGroup is built from
            // the item and appended to the shared list.
            FunctionConfigGroup setd = new FunctionConfigGroup(set);
            this.groupList.Add(setd);
        }

    }


}
