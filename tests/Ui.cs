using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

namespace ZENTEDOR.Tests
{
    /// <summary>
    /// Runs the tests' window work on one thread, as the program does, and answers the message
    /// boxes and dialogs that the windows open: a message box's text is kept in Messages and it
    /// is answered with the next of Answers (OK, or No for a question, when none is queued).
    /// </summary>
    static class Ui
    {
        private static readonly BlockingCollection<Action> s_Work = new BlockingCollection<Action>();
        private static readonly List<KeyValuePair<Type, Action<Form>>> s_WhenShown = new List<KeyValuePair<Type, Action<Form>>>();
        private static ExceptionDispatchInfo s_Error = null;
        public static readonly List<string> Messages = new List<string>();
        public static readonly Queue<DialogResult> Answers = new Queue<DialogResult>();

        static Ui()
        {
            Thread Worker = new Thread(() =>
            {
                System.Windows.Forms.Timer Watch = new System.Windows.Forms.Timer();
                Watch.Interval = 50;
                Watch.Tick += delegate { Answer(); };
                Watch.Start();
                foreach (Action Work in s_Work.GetConsumingEnumerable()) Work();
            });
            Worker.IsBackground = true;
            Worker.SetApartmentState(ApartmentState.STA);
            Worker.Start();
        }

        /// <summary>
        /// Runs Work on the window thread and waits for it; its exception is thrown here.
        /// </summary>
        public static void Run(Action Work)
        {
            ExceptionDispatchInfo Error = null;
            using (ManualResetEventSlim Done = new ManualResetEventSlim())
            {
                s_Work.Add(() =>
                {
                    try { TestEnv.Init(); Work(); Application.DoEvents(); }
                    catch (Exception e) { Error = ExceptionDispatchInfo.Capture(e); }
                    Error = s_Error ?? Error;
                    s_Error = null;
                    Done.Set();
                });
                Assert(Done.Wait(TimeSpan.FromSeconds(60)), "the window work did not end");
            }
            if (Error != null) Error.Throw();
        }

        private static void Assert(bool bln, string sWhy)
        {
            if (!bln) throw new Exception(sWhy);
        }

        /// <summary>
        /// Runs Act once on the next shown window of type T, inside the dialog's own loop.
        /// </summary>
        public static void WhenShown<T>(Action<T> Act) where T : Form
        {
            s_WhenShown.Add(new KeyValuePair<Type, Action<Form>>(typeof(T), f => Act((T)f)));
        }

        private static void Answer()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
            {
                if (!f.Visible) continue;
                if (f.GetType().Name == "MessageBoxForm")
                {
                    if (f.DialogResult != DialogResult.None) continue;
                    string sText = (string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
                    Messages.Add(sText);
                    bool blnQuestion = f.Controls.OfType<Button>().Any(b => b.DialogResult == DialogResult.No);
                    f.DialogResult = Answers.Count > 0 ? Answers.Dequeue() : (blnQuestion ? DialogResult.No : DialogResult.OK);
                    continue;
                }
                int i = s_WhenShown.FindIndex(w => w.Key == f.GetType());
                if (i < 0) continue;
                Action<Form> Act = s_WhenShown[i].Value;
                s_WhenShown.RemoveAt(i);
                // Posted, not run in the tick: the timer does not tick again while its tick runs.
                f.BeginInvoke((MethodInvoker)(() =>
                {
                    try { Act(f); }
                    catch (Exception e) { s_Error = s_Error ?? ExceptionDispatchInfo.Capture(e); f.Close(); }
                }));
            }
        }

        /// <summary>
        /// A window's control by its field name.
        /// </summary>
        public static T Ctl<T>(object Owner, string sName)
        {
            for (Type t = Owner.GetType(); ; t = t.BaseType)
            {
                FieldInfo Field = t.GetField(sName, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (Field != null) return (T)Field.GetValue(Owner);
            }
        }

        public static void Click(object Owner, string sButton)
        {
            Ctl<Button>(Owner, sButton).PerformClick();
        }

        /// <summary>
        /// Clicks the tool strip button of a bar item.
        /// </summary>
        public static void Tool(Control Owner, string sItem)
        {
            foreach (Control Ctl in Owner.Controls)
            {
                ToolStrip Strip = Ctl as ToolStrip;
                if (Strip != null && Strip.Items.ContainsKey(sItem))
                {
                    Strip.Items[sItem].PerformClick();
                    return;
                }
                Tool(Ctl, sItem);
            }
        }

        /// <summary>
        /// Types sKeys into the control as the keyboard does, each one's key down, character and key
        /// up; '\b' is Backspace.
        /// </summary>
        public static void Type(Control Ctl, string sKeys)
        {
            MethodInfo WndProc = typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance);
            foreach (char c in sKeys)
            {
                int Key = (int)(c == '\b' ? Keys.Back : c == '.' ? Keys.OemPeriod : (Keys)char.ToUpper(c));
                foreach (int[] Msg in new[] { new[] { 0x100, Key }, new[] { 0x102, c }, new[] { 0x101, Key } })
                {
                    try { WndProc.Invoke(Ctl, new object[] { Message.Create(Ctl.Handle, Msg[0], (IntPtr)Msg[1], IntPtr.Zero) }); }
                    catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
                }
            }
        }

        public static string LastMessage()
        {
            return Messages.Count > 0 ? Messages[Messages.Count - 1] : null;
        }
    }
}
