using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Alravio.Listener;

namespace Alravio.Tests
{
    /// <summary>
    /// The console window built as its constructor builds it once the licence check has passed,
    /// and ways to use its menus and dialogs from a test.
    /// </summary>
    static class Ui
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        public static Alravio.UI.Main MainBehindCheck()
        {
            Assert(Environment.GetEnvironmentVariable("DISPLAY") != null, "the UI tests need an X display (Xvfb)");
            Alravio.UI.Main m = (Alravio.UI.Main)FormatterServices.GetUninitializedObject(typeof(Alravio.UI.Main));
            typeof(Form).GetConstructor(Type.EmptyTypes).Invoke(m, null);
            Call(m, "InitializeComponent");
            Get<SplitContainer>(m, "splitContainer").Dock = DockStyle.Fill;
            // Off by default under Mono; on, a view touched from another thread logs the error
            Control.CheckForIllegalCrossThreadCalls = true;
            Call(m, "RefreshUI");
            Call(m, "RefreshMonitor", true);
            m.Show();
            return m;
        }

        static void Assert(bool condition, string message) { if (!condition) throw new Exception(message); }

        public static object Call(object o, string method, params object[] args)
        {
            try { return o.GetType().GetMethod(method, Any).Invoke(o, args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        /// <summary>
        /// A menu item's or button's click handler.
        /// </summary>
        public static void Click(object form, string handler) { Call(form, handler, form, EventArgs.Empty); }

        public static T Get<T>(object o, string field) { return (T)o.GetType().GetField(field, Any).GetValue(o); }

        /// <summary>
        /// The first exception of an action on a dialog; Done throws it.
        /// </summary>
        static Exception Failure;

        /// <summary>
        /// Stops the event views' polling, closes the window and throws what an action on a dialog
        /// threw.
        /// </summary>
        public static void Done(Alravio.UI.Main main)
        {
            Get<Alravio.UI.MonitorListView>(main, "monitorListView1").StopProcessing();
            Get<Alravio.UI.SelfAuditListView>(main, "selfAuditListView1").StopProcessing();
            main.Close();
            Exception e = Failure;
            Failure = null;
            if (e != null) throw new Exception("a dialog action failed", e);
        }

        /// <summary>
        /// Runs act on the first open form of type T as soon as it shows (a modal dialog included);
        /// what it throws closes that form and is thrown again by Done.
        /// </summary>
        public static void When<T>(Action<T> act) where T : Form { When(f => f is T, f => act((T)f)); }

        public static Timer When(Func<Form, bool> match, Action<Form> act)
        {
            Timer t = new Timer();
            t.Interval = 100;
            t.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                    if (f.Visible && match(f))
                    {
                        t.Stop();
                        try { act(f); }
                        catch (Exception e) { Failure = Failure ?? e; f.Close(); }
                        return;
                    }
            };
            t.Start();
            return t;
        }

        /// <summary>
        /// Answers the message box with this caption by its button for result ("Yes", "OK", ...).
        /// </summary>
        public static void Answer(string caption, DialogResult result)
        {
            When(f => f.Text == caption, f => Press(f, result));
        }

        static void Press(Control c, DialogResult result)
        {
            foreach (Control child in c.Controls)
            {
                Button b = child as Button;
                if (b != null && b.Text == result.ToString()) { b.PerformClick(); return; }
                Press(child, result);
            }
        }

        public static void Select(Alravio.UI.Main m, string id)
        {
            ListView list = Get<ListView>(m, "listViewNetworks");
            foreach (ListViewItem item in list.Items) item.Selected = item.Text == id;
        }

        /// <summary>
        /// The commands waiting in the queue, decoded, in order of their text.
        /// </summary>
        public static List<string> Commands()
        {
            List<string> cmds = new List<string>();
            foreach (string name in Util.Registry.GetValueNames("Cmd"))
                cmds.Add(EventUtil.GetStringFromStorage((string)Util.Registry.GetFromRegistry(name, "Cmd"), true));
            cmds.Sort();
            return cmds;
        }
    }
}
