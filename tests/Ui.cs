using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Callerio.Tests
{
    /// <summary>
    /// Drives the programs' forms as a user does: fills their controls, calls their event
    /// handlers and answers the modal dialogs they open.
    /// </summary>
    internal static class Ui
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;

        public static T Get<T>(object o, string name)
        {
            return (T)Field(o, name).GetValue(o);
        }

        public static void Set(object o, string name, object value)
        {
            Field(o, name).SetValue(o, value);
        }

        /// <summary>
        /// The field as declared by the object's class or one of its bases.
        /// </summary>
        private static FieldInfo Field(object o, string name)
        {
            Type t = o.GetType();
            while (null == t.GetField(name, Members))
            {
                t = t.BaseType;
            }
            return t.GetField(name, Members);
        }

        public static object Call(object o, string method, params object[] args)
        {
            return o.GetType().GetMethod(method, Members).Invoke(o, args);
        }

        /// <summary>
        /// Calls an event handler with the form as sender and empty event arguments.
        /// </summary>
        public static void Click(object form, string handler)
        {
            Call(form, handler, form, EventArgs.Empty);
        }

        /// <summary>
        /// Lets the message loop run until the condition holds; fails after the timeout.
        /// </summary>
        public static void Until(Func<bool> condition, int timeoutMs = 5000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.ElapsedMilliseconds < timeoutMs, "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public static void Pump(int ms)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }
    }

    /// <summary>
    /// Answers the modal windows that open while it lives: message boxes are recorded and closed
    /// with Answer, any other modal form is handed to the handler given.
    /// </summary>
    internal sealed class Dialogs : IDisposable
    {
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
        private readonly HashSet<Form> seen = new HashSet<Form>();
        public readonly List<string> Messages = new List<string>();
        public DialogResult Answer = DialogResult.OK;

        public Dialogs(Action<Form> handler = null)
        {
            this.seen.UnionWith(Application.OpenForms.Cast<Form>());
            this.timer.Tick += (s, e) =>
            {
                // Stopped while a handler runs, so a dialog that the handler opens is left to a
                // Dialogs of its own.
                this.timer.Stop();
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (!f.Modal || !f.Visible || this.seen.Contains(f))
                    {
                        continue;
                    }
                    this.seen.Add(f);
                    if (f.GetType().Name == "MessageBoxForm")
                    {
                        this.Messages.Add(Ui.Get<string>(f, "msgbox_text"));
                        f.DialogResult = this.Answer;
                    }
                    else if (null != handler)
                    {
                        handler(f);
                    }
                }
                this.timer.Start();
            };
            this.timer.Start();
        }

        /// <summary>
        /// The common dialog (SaveFileDialog, FolderBrowserDialog) that a dialog window belongs to.
        /// </summary>
        public static object Owner(Form f)
        {
            return f.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
        }

        public void Dispose()
        {
            this.timer.Stop();
            this.timer.Dispose();
        }
    }
}
