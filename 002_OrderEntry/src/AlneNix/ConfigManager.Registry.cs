/*
 * Fills in and maintains the ConfigItem registry that ConfigItem.AddList builds in SetList.
 * AssignItemNames names items after the fields that hold them, and SetFuncHave marks which
 * attribute kinds each function and its ancestors carry. SetGroupName re-reads which entries the
 * current group has stored and lets SetSet give matching items the group id, which
 * ConfigItem.SetUserID then uses for pub writes. ResetSetAll empties every item's Value cache so
 * the next typed read goes back to the store.
 */
namespace AlneNix
{
    using System;
    using System.Reflection;

    public partial class ConfigManager
    {
        /// <summary>
        /// Checked first by ConfigItem.SetUserID for pub items; while it is empty, GroupName or
        /// "ALL" is used instead.
        /// </summary>
        public static string PubUserName = @"";
        private static string TitleText = MessageTranslator.TransMsg(37907);
        private static string NoticeText = MessageTranslator.TransMsg(46592);
        private static string PromptText = MessageTranslator.TransMsg(46356);
        private static string LabelText = MessageTranslator.TransMsg(41305);

        private void AssignItemNames()
        {
            // Scans the public and non-public instance fields of the runtime type. Each field
            // holding a ConfigItem whose Name TextExtensions.isNull treats as empty gets the field
            // name as Name, plus, where still empty, ParentFnc.Name as Section and the field name
            // as Entry. E.g. a field retryCount with nothing set ends with Name and Entry
            // retryCount. ParentFnc must be set whenever Section is empty.
            FieldInfo[] fields = base.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
            foreach (FieldInfo info in fields)
            {
                if (info.GetValue(this) is ConfigItem)
                {
                    ConfigItem configItem = (ConfigItem)info.GetValue(this);
                    if (TextExtensions.isNull(configItem.Name))
                    {
                        configItem.Name = info.Name;
                        if (TextExtensions.isNull(configItem.Section))
                        {
                            configItem.Section = configItem.ParentFnc.Name;
                        }
                        if (TextExtensions.isNull(configItem.Entry))
                        {
                            configItem.Entry = info.Name;
                        }
                    }
                    // ConfigItem is a class, so this writes the same reference back.
                    info.SetValue(this, configItem);
                }
            }
        }

        public void ResetSetAll()
        {
            foreach (FuncGroup ef in this.SetList)
            {
                for (int i = 0; i < ef.Items.Count; i++)
                {
                    ef.Items[i].Value = null;
                }
            }
        }

        /// <summary>
        /// Copies each true flag one level up and recurses toward the root; flags are only set,
        /// never cleared. It stops when the grandparent is null or the parent is its own parent.
        /// E.g. for C under B under a root R whose ParentFunc is R: C's flags reach B, the call on
        /// B passes them to R, and recursion stops because R's parent is R. The caller must ensure
        /// ParentFunc is non-null.
        /// </summary>
        private void PropagateFlags(FuncItem func)
        {
            if (func.havePub)
            {
                func.ParentFunc.havePub = true;
            }
            if (func.havePrv)
            {
                func.ParentFunc.havePrv = true;
            }
            if (func.haveSys)
            {
                func.ParentFunc.haveSys = true;
            }
            if ((func.ParentFunc.ParentFunc != null) && (func.ParentFunc != func.ParentFunc.ParentFunc))
            {
                this.PropagateFlags(func.ParentFunc);
            }
        }

        public void SetFuncHave()
        {
            foreach (FuncGroup ef in this.SetList)
            {
                for (int i = 0; i < ef.Items.Count; i++)
                {
                    // Each attribute only turns flags on, so flags left by an earlier run stay
                    // set.
                    AppGlobals.AttribType type = ef.Items[i].Attribute;
                    if (type == AppGlobals.AttribType.pub)
                    {
                        ef.Func.havePub = true;
                        continue;
                    }
                    if (type == AppGlobals.AttribType.prv)
                    {
                        ef.Func.havePrv = true;
                        continue;
                    }
                    if (type == AppGlobals.AttribType.sys)
                    {
                        ef.Func.haveSys = true;
                    }
                }
                if (ef.Func.ParentFunc != null)
                {
                    this.PropagateFlags(ef.Func);
                }
            }
        }

        public void SetSet(string _Entry)
        {
            // An _Entry starting with ORDER matches every item whose uppercased Name ends with it,
            // across all groups. Any other _Entry must equal the uppercased name, and the scan
            // stops after the group holding the first match. E.g. ORDERQTY matches names orderQty
            // and defaultOrderQty. _Entry itself is not uppercased, so a lowercase entry never
            // matches.
            bool flag = _Entry.StartsWith("ORDER");
            bool flag2 = false;
            foreach (FuncGroup ef in this.SetList)
            {
                for (int i = 0; i < ef.Items.Count; i++)
                {
                    ConfigItem configItem = ef.Items[i];
                    if ((flag && configItem.Name.ToUpper().EndsWith(_Entry)) || (configItem.Name.ToUpper() == _Entry))
                    {
                        configItem.GroupName = AppGlobals.MyGroupID;
                        if (!flag)
                        {
                            flag2 = true;
                        }
                    }
                }
                if (flag2)
                {
                    return;
                }
            }
        }

        public void SetGroupName()
        {
            // Clears every GroupName first, so items whose entry the group no longer holds fall
            // back to PubUserName or "ALL" in SetUserID. It then passes the Entry of each row
            // stored under the quoted MyGroupID to SetSet. The do-while handles the first row
            // before Next is called. Any exception is shown through AppStartup.Err, leaving the
            // names as far as the loop got.
            try
            {
                ContData contData;
                foreach (FuncGroup ef in this.SetList)
                {
                    for (int i = 0; i < ef.Items.Count; i++)
                    {
                        ef.Items[i].GroupName = "";
                    }
                }
                contData = new ContData();
                if (contData.GetSQL(string.Concat(new[]
                {
                    "select USERID,SECTION,ENTRY from ",
                    AppStartup.ContTbl,
                    " where USERID=",
                    AppStartup.LedgerDb.QuoteValue(AppGlobals.MyGroupID)
                }), false, null))
                {
                    do
                    {
                        this.SetSet(contData.Entry);
                    }
                    while (contData.Next());
                }
            }
            catch (Exception ex)
            {
                AppStartup.Err.Show(MessageTranslator.TransMsg(26508), ex, 0);
            }
        }

        public FuncGroup GetFunc_Sets(FuncItem fnc)
        {
            // Returns null when no group holds that function.
            int num = this.IndexOfFunc(fnc);
            if (num >= 0)
            {
                return this.SetList[num];
            }
            return null;
        }

        /// <summary>
        /// Linear scan using ==; the first matching group wins.
        /// </summary>
        private int IndexOfFunc(FuncItem func)
        {
            for (int i = 0; i < this.SetList.Count; i++)
            {
                if (this.SetList[i].Func == func)
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
