using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Windows.Forms;
using AlneNix;
using OrderEntry;
using Xunit;

namespace Suite.Tests.OrderEntry
{
    // How the client opens a screen: the menu dispatcher (MainForm6.btn_Click) hands the screen's
    // class to FormManager, which finds the static field that holds the open form, creates the
    // form there when it is missing, and shows it. The forms' static initialisers read the
    // settings, so these run after a program start on the test database.
    [Collection("database")]
    public class ScreenDispatchTests
    {
        // Every (menu function, screen class) pair that btn_Click dispatches, read from its IL:
        // each Type value it loads, paired with the FuncItem it compared last.
        private static List<KeyValuePair<string, Type>> DispatchedScreens()
        {
            Dictionary<short, OpCode> codes = typeof(OpCodes).GetFields(BindingFlags.Public | BindingFlags.Static)
                .Select(f => (OpCode)f.GetValue(null)).ToDictionary(c => c.Value);
            MethodInfo dispatcher = typeof(MainForm6).GetMethod("btn_Click");
            byte[] il = dispatcher.GetMethodBody().GetILAsByteArray();
            Module module = dispatcher.Module;
            List<KeyValuePair<string, Type>> screens = new List<KeyValuePair<string, Type>>();
            string func = null;
            for (int i = 0; i < il.Length;)
            {
                OpCode code = codes[il[i] == 0xFE ? (short)(0xFE00 | il[i + 1]) : il[i]];
                i += code.Size;
                int token = code.OperandType == OperandType.InlineField || code.OperandType == OperandType.InlineMethod ? BitConverter.ToInt32(il, i) : 0;
                if (code.OperandType == OperandType.InlineField)
                {
                    FieldInfo field = module.ResolveField(token);
                    if (field.FieldType == typeof(FuncItem)) func = field.Name;
                    if (field.FieldType == typeof(Type) && field.IsStatic) screens.Add(new KeyValuePair<string, Type>(func, (Type)field.GetValue(null)));
                }
                else if (code.OperandType == OperandType.InlineMethod && module.ResolveMethod(token) is MethodInfo method && method.GetParameters().Length == 0)
                {
                    if (method.ReturnType == typeof(FuncItem)) func = method.Name.Replace("get_", "");
                    if (method.ReturnType == typeof(Type) && method.IsStatic) screens.Add(new KeyValuePair<string, Type>(func, (Type)method.Invoke(null, null)));
                }
                switch (code.OperandType)
                {
                    case OperandType.InlineNone: break;
                    case OperandType.ShortInlineBrTarget: case OperandType.ShortInlineI: case OperandType.ShortInlineVar: i += 1; break;
                    case OperandType.InlineVar: i += 2; break;
                    case OperandType.InlineI8: case OperandType.InlineR: i += 8; break;
                    case OperandType.InlineSwitch: i += 4 + 4 * BitConverter.ToInt32(il, i); break;
                    default: i += 4; break;
                }
            }
            return screens;
        }

        // The field FormManager keeps the open form of type t in (its own lookup).
        private static FieldInfo HolderField(Type t)
        {
            return (FieldInfo)typeof(FormManager).GetMethod("FrmField", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { t });
        }

        [Fact]
        public void Every_screen_the_menu_dispatches_is_a_form_FormManager_can_create_and_hold()
        {
            List<KeyValuePair<string, Type>> screens = DispatchedScreens();

            // The screens the menu reached under their other names, joined to their classes.
            foreach (KeyValuePair<string, Type> joined in new Dictionary<string, Type>
            {
                { "fcQZaik", typeof(QZaikForm) }, { "fcQZaikAct", typeof(InventoryAdjustmentForm) },
                { "fcQLHAc", typeof(ItemInfoForm) }, { "fcQLHed", typeof(HedQueryForm) },
                { "fcQLTnk", typeof(UnitPriceEntryForm) }, { "fcQLDiv", typeof(QlDivForm) },
                { "fcQLTek", typeof(RemarkForm) }, { "fcQLZai", typeof(StockEntryForm) },
            })
            {
                Assert.Contains(joined, screens);
            }
            Assert.Empty(screens
                .Where(s => s.Value == null || !typeof(Form).IsAssignableFrom(s.Value) || s.Value.IsAbstract
                    || s.Value.GetConstructor(Type.EmptyTypes) == null
                    || HolderField(s.Value) == null || !HolderField(s.Value).FieldType.IsAssignableFrom(s.Value))
                .Select(s => s.Key + " -> " + s.Value));
        }

        [Fact]
        public void A_joined_screen_is_created_once_held_in_its_field_and_made_anew_after_closing()
        {
            new Bootstrapper();
            FormManager forms = SharedState.Vocabulary;
            FunctionCatalog fc = AppStartup.FileLib;
            AppGlobals.AutoTask.On = true; // an error message closes by itself instead of waiting
            try
            {
                foreach (var (func, type) in new (FuncItem, Type)[]
                {
                    (fc.fcQZaik, typeof(QZaikForm)), (fc.fcQZaikAct, typeof(InventoryAdjustmentForm)),
                    (fc.fcQLHAc, typeof(ItemInfoForm)), (fc.fcQLHed, typeof(HedQueryForm)),
                    (fc.fcQLTnk, typeof(UnitPriceEntryForm)), (fc.fcQLDiv, typeof(QlDivForm)),
                    (fc.fcQLTek, typeof(RemarkForm)), (fc.fcQLZai, typeof(StockEntryForm)),
                    (fc.fcQLTog, typeof(ItemDetailForm)), // opened from the BOM template screen
                })
                {
                    // Callers hand FormManager the class's FormType.
                    Assert.Same(type, type.GetField("FormType").GetValue(null));
                    Form first = forms.FormCreate(type, null, func);
                    Assert.IsType(type, first);
                    Assert.Same(func, ((DataEntryForm)first).ThisFunc);
                    Assert.Same(first, HolderField(type).GetValue(null));
                    Assert.Same(first, forms.FormCreate(type, null, func));

                    first.Dispose();
                    Form again = forms.FormCreate(type, null, func);
                    Assert.IsType(type, again);
                    Assert.NotSame(first, again);
                    again.Dispose();
                }
            }
            finally
            {
                AppGlobals.AutoTask.On = false;
            }
        }

        // FormShow cancels a search window whose function the session may not use, before it is
        // shown: here a session whose user holds no role.
        [Fact]
        public void A_search_window_is_not_shown_while_the_session_has_no_right_to_its_function()
        {
            new Bootstrapper();
            FuncItem func = AppStartup.FileLib.fcSItem;
            FuncPermissionManager started = AppStartup.Sessions;
            AppStartup.Sessions = new FuncPermissionManager(AppStartup.ReportDb, false);
            AppStartup.Sessions.MyRoles.Clear();
            AppGlobals.AutoTask.On = true; // the refusal message closes by itself instead of waiting
            try
            {
                Assert.Equal(TKengen.None, AppStartup.Sessions.MyKengen(func));
                Assert.Null(SharedState.Vocabulary.FormShow(SItemForm.FormType, null, "", func));
                Assert.NotNull(SItemForm.Instance);
                Assert.False(SItemForm.Instance.Visible);
            }
            finally
            {
                AppGlobals.AutoTask.On = false;
                AppStartup.Sessions = started;
                if (SItemForm.Instance != null) SItemForm.Instance.Dispose();
            }
        }
    }
}
