/*
 * Describes one stored setting: its display text, default value, attribute, and the
 * Section/Entry/CKey key under which it is read and written through the shared ContStore. Typed
 * getters such as TxtVal, IntVal and BoolVal fill the Value cache from the store only while it is
 * null. Setters write the cache and the store together, under the user id SetUserID picks from the
 * attribute. Every constructor funnels into Initialize, which ends by registering the item in the
 * shared AppStartup.SetList under its ParentFnc, so building an item is enough to make it visible
 * to ConfigManager.
 */
namespace AlneNix
{
    using System;
    using System.Collections.Generic;
	using System.Linq;
	using System.Windows.Forms;

	public class ConfigItem
    {
        /// <summary>
        /// These four fields are read from AppStartup by field initializers, which run before any
        /// constructor body, so Initialize and AddList can already use them.
        /// </summary>
        private List<FuncGroup> setList = AppStartup.SetList;
        internal ContStore contStore = AppStartup.ClientDb;
        private AppUtilities utilities = AppStartup.Ui;
        private AppSettings settings = AppStartup.Network;
        private string title;
        private string comment;
        private AppGlobals.AttribType attribute;
        private object defVal;
        private FuncItem parentFnc;
        private string propertyName;
        /// <summary>
        /// Empty until set from outside; ConfigManager.AssignItemNames fills it with the name of
        /// the field that holds the item.
        /// </summary>
        public string Name = "";
        /// <summary>
        /// Consulted by SetUserID for pub items when PubUserName is empty; SetGroupName clears it
        /// and SetSet fills it with AppGlobals.MyGroupID.
        /// </summary>
        public string GroupName = "";
        /// <summary>
        /// Section, Entry and CKey together form the key passed to every ContStore read, write and
        /// delete; the base constructor leaves all three empty.
        /// </summary>
        public string Section = "";
        public string Entry = "";
        public string CKey = "";
        /// <summary>
        /// Copied from the two-element range given to a constructor; both stay 0 when none is
        /// given.
        /// </summary>
        public int InpMin = 0;
        public int InpMax = 0;
        private List<string> dropDownList;
        private Dictionary<object, string> dropDownDict;
        private KeyValuePair<string, object> keyValList;
        /// <summary>
        /// One instance shared by every bool item that gets no list of its own, so a change made
        /// through one such item's ddList shows in all of them.
        /// </summary>
        private static List<string> onOffList = new List<string>()
        {
            "ON",
            "OFF",
            AppGlobals.cMiteigi
        };
        public Control Panel;
        /// <summary>
        /// Cache of the stored value; null means not loaded yet, and the typed getters reload only
        /// on null.
        /// </summary>
        public object Value;
        private bool canConfig = true;

        public string Title
        {
            get
            {
                // Hides a marked span: when both '●<' and '>●' are found and the close comes after
                // the open, the text from the open marker through the end of the close marker is
                // cut, and every occurrence of it is removed. E.g. an open marker at 4 and a close
                // marker at 10 give an inclusive end of 10 + 2 - 1 = 11. With a marker missing or
                // out of order, the raw title is returned, and if the cut throws, the raw title is
                // kept.
                int num = TextExtensions.Pos(this.title, "●<", false);
                int num2 = TextExtensions.Pos(this.title, ">●", false);
                string result;
                if ((num != -1 && num2 != -1) && (0 < (num2 - num)))
                {
                    try
                    {
                        string str = TextExtensions.SubstringPos(this.title, num, (num2 + ">●".Length) - 1);
                        result = this.title.Replace(str, "");
                    }
                    catch (Exception)
                    {
                        result = this.title;
                    }
                }
                else
                {
                    return this.title;
                }
                return result;
            }
            set
            {
                this.title = value;
            }
        }

        /// <summary>
        /// The item as its messages name it, e.g. the missing folders of ClearMailFolder: its Title.
        /// </summary>
        public override string ToString()
        {
            return this.Title;
        }

        public string Comment
        {
            get
            {
                // Same marker stripping as Title, applied to the comment text.
                int num = TextExtensions.Pos(this.comment, "●<", false);
                int num2 = TextExtensions.Pos(this.comment, ">●", false);
                string result;
                if ((num != -1 && num2 != -1) && (0 < (num2 - num)))
                {
                    try
                    {
                        string str = TextExtensions.SubstringPos(this.comment, num, (num2 + ">●".Length) - 1);
                        result = this.comment.Replace(str, "");
                    }
                    catch (Exception)
                    {
                        result = this.comment;
                    }
                }
                else
                {
                    return this.comment;
                }
                return result;
            }
            set
            {
                this.comment = value;
            }
        }

        public AppGlobals.AttribType Attribute
        {
            get
            {
                return this.attribute;
            }
            set
            {
                this.attribute = value;
            }
        }

        public object DefVal
        {
            get
            {
                return this.defVal;
            }
            set
            {
                this.defVal = value;
            }
        }

        public FuncItem ParentFnc
        {
            get
            {
                return this.parentFnc;
            }
            set
            {
                this.parentFnc = value;
            }
        }

        public string PropertyName
        {
            get
            {
                return this.propertyName;
            }
            set
            {
                this.propertyName = value;
            }
        }

        public List<string> ddList
        {
            get
            {
                return this.dropDownList;
            }
            set
            {
                this.dropDownList = value;
            }
        }

        public Dictionary<object, string> ddDict
        {
            get
            {
                return this.dropDownDict;
            }
            set
            {
                this.dropDownDict = value;
            }
        }

        public KeyValuePair<string, object> KeyValList
        {
            get
            {
                return this.keyValList;
            }
            set
            {
                this.keyValList = value;
            }
        }

        public bool CanConfig
        {
            get
            {
                bool result = true;
                // Checks the raw fields, not the stripped Title and Comment, so a '●●' anywhere
                // makes the item not configurable, even one the getters would hide; the
                // constructor's configurable flag can also turn it off.
                int num = TextExtensions.Pos(this.title, "●●", false);
                int num2 = TextExtensions.Pos(this.comment, "●●", false);
                if ((0 <= num) || (0 <= num2))
                {
                    result = false;
                }
                if (!this.canConfig)
                {
                    result = false;
                }
                return result;
            }
        }

        /// <summary>
        /// Returns, and does not store, the user id that the plain setters write under. Pub items
        /// use PubUserName, else GroupName, else "ALL"; sys items always use "ALL"; every other
        /// attribute uses AppGlobals.MyUserID. E.g. a pub item with an empty PubUserName and a
        /// GroupName set by SetSet is written under that group id.
        /// </summary>
        public string SetUserID(AppGlobals.AttribType atr)
        {
            string result = "";
            if (atr == AppGlobals.AttribType.pub)
            {
                if (ConfigManager.PubUserName != "")
                {
                    result = ConfigManager.PubUserName;
                }
                else if (this.GroupName != "")
                {
                    result = this.GroupName;
                }
                else
                {
                    result = "ALL";
                }
            }
            else if (atr == AppGlobals.AttribType.sys)
            {
                result = "ALL";
            }
            else
            {
                return AppGlobals.MyUserID;
            }
            return result;
        }

        /// <summary>
        /// Reads the text for the given user with a null default and leaves the cache alone; GetVal
        /// falls back to it for any DefVal that is not int, decimal, bool or double.
        /// </summary>
        public string _TxtVal(string UID)
        {
            return this.contStore._GetTxtPP(UID, this.Section, this.Entry, this.CKey, null, Attribute);
        }

        public string TxtVal
        {
            get
            {
                if (this.Value == null)
                {
                    // DefVal must be a string or null here, since the cast throws for other types;
                    // the loaded value then stays cached until Value is nulled again.
                    this.Value = this.contStore.GetTxtPP(this.Section, this.Entry, this.CKey, (string)this.DefVal, Attribute);
                }
                return (string)this.Value;
            }
            set
            {
                // The cache is updated before the store write, so it already holds the new value
                // if SetTxt throws.
                this.Value = value;
                this.contStore.SetTxt(this.SetUserID(Attribute), this.Section, this.Entry, this.CKey, value, Attribute);
            }
        }

        /// <summary>
        /// Like TxtVal, but reads for the given UID. Only the first call after a reset reaches the
        /// store, so a later call with another UID returns the value cached for the first one.
        /// </summary>
        public string TextVal(string UID)
        {
            if (this.Value == null)
            {
                this.Value = this.contStore._GetTxtPP(UID, this.Section, this.Entry, this.CKey, (string)this.DefVal, Attribute);
            }
            return (string)this.Value;
        }

        /// <summary>
        /// Writes under the caller's UID instead of the one SetUserID would choose.
        /// </summary>
        public void SetTxtVal(string UID, string StrVal)
        {
            this.Value = StrVal;
            this.contStore.SetTxt(UID, this.Section, this.Entry, this.CKey, StrVal, Attribute);
        }

        /// <summary>
        /// Passes a null default, so the result can be null; a null boxed into Value keeps the
        /// cache empty, and GetVal queries again next time.
        /// </summary>
        private bool? GetBoolValue(string userId)
        {
            return this.contStore._GetBoolPP(userId, this.Section, this.Entry, this.CKey, null, Attribute);
        }

        public bool BoolVal
        {
            get
            {
                if (this.Value == null)
                {
                    // Unboxing DefVal needs exactly a boxed bool; an item built with another
                    // default type throws here.
                    this.Value = this.contStore.GetBoolPP(this.Section, this.Entry, this.CKey, (bool)this.DefVal, Attribute);
                }
                return (bool)this.Value;
            }
            set
            {
                this.Value = value;
                this.contStore.SetBool(this.SetUserID(Attribute), this.Section, this.Entry, this.CKey, value, Attribute);
            }
        }

        public void SetBoolVal(string UID, bool BoolVal)
        {
            this.Value = BoolVal;
            this.contStore.SetBool(UID, this.Section, this.Entry, this.CKey, BoolVal, Attribute);
        }

        private int? GetIntValue(string userId)
        {
            return this.contStore._GetIntPP(userId, this.Section, this.Entry, this.CKey, null, Attribute);
        }

        public int IntVal
        {
            get
            {
                if (this.Value == null)
                {
                    // As with BoolVal, DefVal must be a boxed int for this unboxing to succeed.
                    this.Value = this.contStore.GetIntPP(this.Section, this.Entry, this.CKey, (int)this.DefVal, Attribute);
                }
                return (int)this.Value;
            }
            set
            {
                this.Value = value;
                this.contStore.SetInt(this.SetUserID(Attribute), this.Section, this.Entry, this.CKey, value, Attribute);
            }
        }

        public void SetIntVal(string UID, int IntVal)
        {
            this.Value = IntVal;
            this.contStore.SetInt(UID, this.Section, this.Entry, this.CKey, IntVal, Attribute);
        }

        private decimal? GetDcmValue(string userId)
        {
            return this.contStore._GetDcmPP(userId, this.Section, this.Entry, this.CKey, null, Attribute);
        }

        public decimal DcmVal
        {
            get
            {
                if (this.Value == null)
                {
                    // DefVal must be a boxed decimal; an int default such as 0 does not unbox to
                    // decimal.
                    this.Value = this.contStore.GetDcmPP(this.Section, this.Entry, this.CKey, (decimal)this.DefVal, Attribute);
                }
                return (decimal)this.Value;
            }
            set
            {
                this.Value = value;
                this.contStore.SetDcm(this.SetUserID(Attribute), this.Section, this.Entry, this.CKey, value, Attribute);
            }
        }

        public void SetDcmVal(string UID, decimal DcmVal)
        {
            this.Value = DcmVal;
            this.contStore.SetDcm(UID, this.Section, this.Entry, this.CKey, DcmVal, Attribute);
        }

        private double? GetDblValue(string userId)
        {
            return this.contStore._GetDblPP(userId, this.Section, this.Entry, this.CKey, null, Attribute);
        }

        public double DblVal
        {
            get
            {
                if (this.Value == null)
                {
                    // DefVal must be a boxed double for this unboxing to succeed.
                    this.Value = this.contStore.GetDblPP(this.Section, this.Entry, this.CKey, (double)this.DefVal, Attribute);
                }
                return (double)this.Value;
            }
            set
            {
                this.Value = value;
                this.contStore.SetDbl(this.SetUserID(Attribute), this.Section, this.Entry, this.CKey, (double)((double)value), Attribute);
            }
        }

        public void SetDblVal(string UID, double DblVal)
        {
            this.Value = DblVal;
            this.contStore.SetDbl(UID, this.Section, this.Entry, this.CKey, DblVal, Attribute);
        }

        /// <summary>
        /// Picks the typed read by the runtime type of DefVal, checked in the order int, decimal,
        /// bool, double, and otherwise falls back to text, which also covers a null DefVal. If the
        /// typed read returns null, Value stays null and null is returned; DefVal is not
        /// substituted here.
        /// </summary>
        public object GetVal(string UID)
        {
            if (this.Value == null)
            {
                if (this.DefVal is int)
                {
                    this.Value = this.GetIntValue(UID);
                }
                else if (this.DefVal is decimal)
                {
                    this.Value = this.GetDcmValue(UID);
                }
                else if (this.DefVal is bool)
                {
                    this.Value = this.GetBoolValue(UID);
                }
                else if (this.DefVal is double)
                {
                    this.Value = this.GetDblValue(UID);
                }
                else
                {
                    this.Value = this._TxtVal(UID);
                }
            }
            return this.Value;
        }

        /// <summary>
        /// value must be boxed as the same type as DefVal, e.g. a boxed long given to an int item
        /// throws InvalidCastException. The typed setter repeats the cache assignment.
        /// </summary>
        public void SetVal(string UID, object value)
        {
            this.Value = value;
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
        /// Converts value to DefVal's type with the utilities helpers and writes only when the
        /// result differs from DefVal, not from the stored value; returns true only when it wrote.
        /// E.g. with DefVal 5, a converted 7 is stored under UID and true is returned, while a
        /// converted 5 writes nothing, leaves Value as it was and returns false.
        /// </summary>
        public bool SetChengedVal(string UID, object value)
        {
            bool result = false;
            if (this.DefVal is int)
            {
                int num = this.utilities.ConvI(value);
                if ((int)this.DefVal != num)
                {
                    this.SetIntVal(UID, num);
                    this.Value = num;
                    result = true;
                }
            }
            else if (this.DefVal is decimal)
            {
                decimal num2 = this.utilities.ConvD(value);
                if ((decimal)this.DefVal != num2)
                {
                    this.SetDcmVal(UID, num2);
                    this.Value = num2;
                    result = true;
                }
            }
            else if (this.DefVal is bool)
            {
                bool flag = this.utilities.ConvB(value);
                if ((bool)this.DefVal != flag)
                {
                    this.SetBoolVal(UID, (bool)flag);
                    this.Value = flag;
                    result = true;
                }
            }
            else if (this.DefVal is double)
            {
                double num3 = this.utilities.ConvDbl(value);
                if ((double)this.DefVal != num3)
                {
                    this.SetDblVal(UID, (double)num3);
                    this.Value = num3;
                    result = true;
                }
            }
            else if (this.DefVal.ToString() != value.ToString())
            {
                this.SetTxtVal(UID, (string)value);
                this.Value = value;
                result = true;
            }
            return result;
        }

        public object NowVal
        {
            get
            {
                // Reads the current value afresh through ContStore.GetVal, neither using nor
                // changing the Value cache. Int results pass through ConvI.
                object NowVal = null;
            if (this.DefVal is string)
            {
                NowVal = this.contStore.GetVal(TContDataType.TEXT, @"", this.Section, this.Entry, this.CKey, (string)this.DefVal, Attribute);
            }
            else if (this.DefVal is int)
            {
                NowVal = this.contStore.GetVal(TContDataType.INT, @"", this.Section, this.Entry, this.CKey, (int)this.DefVal, Attribute);
                NowVal = this.utilities.ConvI(NowVal);
            }
            else if (this.DefVal is decimal)
            {
                NowVal = this.contStore.GetVal(TContDataType.DECIMAL, @"", this.Section, this.Entry, this.CKey, (decimal)this.DefVal, Attribute);
            }
            else if (this.DefVal is bool)
            {
                // Bool items are read as the INT kind and turned back into a bool by ConvB.
                NowVal = this.contStore.GetVal(TContDataType.INT, @"", this.Section, this.Entry, this.CKey, (bool)this.DefVal, Attribute);
                NowVal = this.utilities.ConvB(NowVal);
            }
            else
            {
                // Every DefVal that is not string, int, decimal or bool lands here, including
                // null, and the (double) unboxing then needs a boxed double.
                NowVal = this.contStore.GetVal(TContDataType.DECIMAL, @"", this.Section, this.Entry, this.CKey, (double)this.DefVal, Attribute);
                NowVal = this.utilities.ConvDbl(NowVal);
            }
            return NowVal;
            }
        }

        /// <summary>
        /// Removes UID's stored entry, then sets Value from NowVal rather than to null, so later
        /// typed getters return that re-read value without reloading.
        /// </summary>
        public void Delete(string UID)
        {
            this.contStore.DelCnt(UID, this.Section, this.Entry, this.CKey, Attribute);
            this.Value = this.NowVal;
        }

        /// <summary>
        /// Every other constructor chains to this one, so Initialize, and with it the registration
        /// in AddList, always runs while Section, Entry and CKey are still empty; the chained
        /// constructors set CKey, Entry, Panel or the list afterwards.
        /// </summary>
        public ConfigItem(FuncItem _Fnc, string _Title, string _Comment, object _DefVal, AppGlobals.AttribType _atr, bool _canConfig = true, int[] _InpMinMax = null)
        {
            this.Initialize(_Fnc, _Title, _Comment, "", "", "", _DefVal, _atr, null, null, _canConfig, _InpMinMax);
        }

        public ConfigItem(FuncItem _Fnc, string _Title, string _Comment, string _CKey, object _DefVal, AppGlobals.AttribType _atr, bool _canConfig = true, int[] _InpMinMax = null) : this(_Fnc, _Title, _Comment, _DefVal, _atr, _canConfig, _InpMinMax)
        {
            this.CKey = _CKey;
        }

        /// <summary>
        /// The caller's list itself is stored, so cMiteigi is appended to that list; for a bool
        /// default, this replaces the onOffList that Initialize assigned.
        /// </summary>
        public ConfigItem(FuncItem _Fnc, string _Title, string _Comment, string _CKey, object _DefVal, AppGlobals.AttribType _atr, List<string> _ddList, bool _canConfig = true, int[] _InpMinMax = null) : this(_Fnc, _Title, _Comment, _CKey, _DefVal, _atr, _canConfig, _InpMinMax)
        {
            if (_ddList != null)
            {
                this.ddList = _ddList;
                if (!this.ddList.Contains(AppGlobals.cMiteigi))
                {
                    this.ddList.Add(AppGlobals.cMiteigi);
                }
            }
        }

        /// <summary>
        /// Dictionary variant: when missing, cMiteigi is added as both key and text, again into the
        /// caller's own dictionary.
        /// </summary>
        public ConfigItem(FuncItem _Fnc, string _Title, string _Comment, string _CKey, object _DefVal, AppGlobals.AttribType _atr, Dictionary<object, string> _ddDict, bool _canConfig = true, int[] _InpMinMax = null) : this(_Fnc, _Title, _Comment, _CKey, _DefVal, _atr, _canConfig, _InpMinMax)
        {
            if (_ddDict != null)
            {
                this.ddDict = _ddDict;
                if (!this.ddDict.ContainsKey(AppGlobals.cMiteigi))
                {
                    this.ddDict.Add(AppGlobals.cMiteigi, AppGlobals.cMiteigi);
                }
            }
        }

        public ConfigItem(FuncItem _Fnc, Panel _pnl, string _Title, string _Comment, object _DefVal, AppGlobals.AttribType _atr, bool _canConfig = true, int[] _InpMinMax = null) : this(_Fnc, _Title, _Comment, _DefVal, _atr, _canConfig, _InpMinMax)
        {
            if (_pnl != null)
            {
                this.Panel = _pnl;
            }
        }

        public ConfigItem(FuncItem _Fnc, string _Title, string _Comment, object _DefVal, AppGlobals.AttribType _atr, List<string> _ddList, bool _canConfig = true, int[] _InpMinMax = null) : this(_Fnc, _Title, _Comment, _DefVal, _atr, _canConfig, _InpMinMax)
        {
            if (_ddList != null)
            {
                this.ddList = _ddList;
                if (!this.ddList.Contains(AppGlobals.cMiteigi))
                {
                    this.ddList.Add(AppGlobals.cMiteigi);
                }
            }
        }

        /// <summary>
        /// The Entry set here is kept by AssignItemNames, which only fills Entry while it is empty.
        /// </summary>
        public ConfigItem(FuncItem _Fnc, Panel _pnl, string _Title, string _Comment, string _Entry, string _CKey, object _DefVal, AppGlobals.AttribType _atr, List<string> _ddList, bool _canConfig = true, int[] _InpMinMax = null) : this(_Fnc, _Title, _Comment, _DefVal, _atr, _canConfig, _InpMinMax)
        {
            this.Entry = _Entry;
            this.CKey = _CKey;
            if (_pnl != null)
            {
                this.Panel = _pnl;
            }
            if (_ddList != null)
            {
                this.ddList = _ddList;
                if (!this.ddList.Contains(AppGlobals.cMiteigi))
                {
                    this.ddList.Add(AppGlobals.cMiteigi);
                }
            }
        }

        private void Initialize(FuncItem fnc, string titleText, string commentText, string section, string entry, string cKey, object defaultValue, AppGlobals.AttribType attribType, List<string> list, Panel panel, bool configurable, int[] inputRange)
        {
            // Title and Comment go through their setters, so the raw text, markers included, is
            // stored.
            this.Title = titleText;
            this.Comment = commentText;
            this.Section = section;
            this.Entry = entry;
            this.CKey = cKey;
            this.DefVal = defaultValue;
            this.Attribute = attribType;
            this.ParentFnc = fnc;
            this.canConfig = configurable;
            // inputRange must hold at least two elements: index 0 is the minimum and index 1 the
            // maximum.
            if (inputRange != null)
            {
                this.InpMin = inputRange[0];
                this.InpMax = inputRange[1];
                // The += reads through the stripping Comment getter, so for items with an input
                // range, any marked span is dropped from the stored comment itself before the
                // range text is appended.
                this.Comment += this.utilities.NyuuryokuHaniStr(this.InpMin, this.InpMax);
            }
            if (panel != null)
            {
                this.Panel = panel;
            }
            // With no list, only bool items get a drop-down, the shared onOffList; items of other
            // types keep a null ddList.
            if (list == null)
            {
                if (this.DefVal is bool)
                {
                    this.ddList = ConfigItem.onOffList;
                }
            }
            else
            {
                this.ddList = list;
                if (!this.ddList.Contains(AppGlobals.cMiteigi))
                {
                    this.ddList.Add(AppGlobals.cMiteigi);
                }
            }
            // Registration comes last, so ParentFnc is already set when AddList looks for its
            // group.
            this.AddList(this);
        }

        /// <summary>
        /// Finds the first group whose Func is == to the item's ParentFnc and adds the item unless
        /// TextExtensions.ContainsTitle reports it already there; the return stops at that first
        /// group. With no match, a new FuncGroup built from the item is appended, so a later item
        /// with the same ParentFnc joins that group.
        /// </summary>
        public void AddList(ConfigItem set)
        {
            foreach (FuncGroup ef in this.setList)
            {
                if (ef.Func == set.ParentFnc)
                {
                    if (!TextExtensions.ContainsTitle(ef.Items, set))
                    {
                        ef.Items.Add(set);
                    }
                    return;
                }
            }
            FuncGroup item = new FuncGroup(set);
            this.setList.Add(item);
        }
    }
}
