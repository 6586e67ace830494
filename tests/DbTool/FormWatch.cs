using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Suite.Tests.DbTool
{
    // For tests that drive a program's form. A message box or dialog that a tested path opens
    // waits forever under xvfb: while a FormWatch runs, every modal window that comes up is closed
    // and its text kept, so the test fails on it instead. Also reads the form's designer fields
    // and the handlers its events run.
    internal sealed class FormWatch : IDisposable
    {
        public readonly List<string> Shown = new List<string>();
        private readonly Timer timer = new Timer { Interval = 500 };

        public FormWatch()
        {
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    Shown.Add(form.Text + ": " + text?.GetValue(form));
                    form.Close();
                }
            };
            timer.Start();
        }

        public void Dispose()
        {
            timer.Dispose();
        }

        // Runs a job whose confirmations (modal windows) are each answered Yes, as a user answers
        // them, with the suite's auto mode on for the messages that it skips.
        public static void AnsweringYes(Action job)
        {
            using (Timer yes = new Timer { Interval = 300 })
            {
                yes.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        form.DialogResult = DialogResult.Yes;
                    }
                };
                yes.Start();
                global::AlneNix.AppGlobals.AutoTask.Start();
                try
                {
                    job();
                }
                finally
                {
                    global::AlneNix.AppGlobals.AutoTask.End();
                }
            }
        }

        // A private field of a form, as the designer declares it.
        public static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(form);
        }

        // The names of the methods an event of a control or form runs, in the order they were added.
        public static string[] Handlers(Component component, string eventName)
        {
            FieldInfo key = null;
            for (Type t = component.GetType(); t != null && key == null; t = t.BaseType)
            {
                BindingFlags flags = BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly;
                key = t.GetField(eventName + "Event", flags) ?? t.GetField("Event" + eventName, flags);
            }
            EventHandlerList events = (EventHandlerList)typeof(Component).GetProperty("Events", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(component);
            Delegate handlers = events[key.GetValue(null)];
            return handlers == null ? new string[0] : handlers.GetInvocationList().Select(d => d.Method.Name).ToArray();
        }
    }
}
