using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FilerApp.Tests
{
    // Runs test code on one STA thread with a message loop, and answers the modal dialogs
    // the program opens, in the order the test expects them.
    public static class Ui
    {
        private static Thread thread;
        private static Control invoker;
        private static readonly Queue<KeyValuePair<Type, Action<Form>>> answers = new Queue<KeyValuePair<Type, Action<Form>>>();
        private static readonly List<string> unexpected = new List<string>();
        private static readonly Dictionary<Form, DateTime> seen = new Dictionary<Form, DateTime>();

        private static void ensureThread()
        {
            if (thread != null)
            {
                return;
            }
            ManualResetEvent ready = new ManualResetEvent(false);
            thread = new Thread(() =>
            {
                invoker = new Control();
                invoker.CreateControl();
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (s, e) => answerDialogs();
                timer.Start();
                ready.Set();
                Application.Run();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            ready.WaitOne();
        }

        // Runs the action on the UI thread; fails on an exception, a dialog left unanswered or one not expected
        public static void Run(Action action)
        {
            ensureThread();
            Exception error = null;
            IAsyncResult ar = invoker.BeginInvoke(new MethodInvoker(() =>
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    error = e;
                }
            }));
            bool done = ar.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(120));
            List<string> problems = new List<string>();
            lock (answers)
            {
                if (answers.Count != 0)
                {
                    problems.Add("expected dialog not shown: " + string.Join(", ", answers.Select(a => a.Key.Name)));
                    answers.Clear();
                }
                problems.AddRange(unexpected);
                unexpected.Clear();
            }
            Assert.True(done, "the UI action did not finish");
            if (error != null)
            {
                throw new Exception("UI action failed", error);
            }
            Assert.Empty(problems);
        }

        // Expects a dialog of type T; the handler answers it
        public static void Expect<T>(Action<T> handler) where T : Form
        {
            lock (answers)
            {
                answers.Enqueue(new KeyValuePair<Type, Action<Form>>(typeof(T), f => handler((T)f)));
            }
        }

        // Expects a Form_MsgBox and answers it with the result; the text it showed goes to onText
        public static void ExpectMsg(DialogResult result, Action<string> onText = null)
        {
            Expect<Form_MsgBox>(f =>
            {
                onText?.Invoke(Get<Label>(f, "label_Text").Text);
                f.DialogResult = result;
            });
        }

        private static void answerDialogs()
        {
            List<Form> forms = Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.IsHandleCreated).ToList();
            Action<Form> act = null;
            Form target = null;
            lock (answers)
            {
                if (answers.Count != 0)
                {
                    KeyValuePair<Type, Action<Form>> next = answers.Peek();
                    target = forms.LastOrDefault(f => next.Key.IsInstanceOfType(f));
                    if (target != null)
                    {
                        answers.Dequeue();
                        act = next.Value;
                    }
                }
                // a modal dialog nobody expects: closed after a while so that no test hangs
                foreach (Form f in forms.Where(f => f.Modal))
                {
                    if (f == target)
                    {
                        continue;
                    }
                    if (!seen.ContainsKey(f))
                    {
                        seen[f] = DateTime.Now;
                    }
                    else if ((DateTime.Now - seen[f]).TotalSeconds > 20)
                    {
                        unexpected.Add("unexpected dialog: " + f.GetType().Name + " " + f.Text);
                        seen.Remove(f);
                        f.DialogResult = DialogResult.Cancel;
                    }
                }
            }
            act?.Invoke(target);
        }

        // A private field of the object (controls of a form, etc.)
        public static T Get<T>(object obj, string name)
        {
            for (Type t = obj.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo fi = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (fi != null)
                {
                    return (T)fi.GetValue(obj);
                }
            }
            throw new MissingFieldException(obj.GetType().Name, name);
        }

        public static void Click(Form f, string button)
        {
            Get<Button>(f, button).PerformClick();
        }

        // The program's start: settings beside the exe, the main window on the folder
        public static MainForm StartMain(string dir)
        {
            foreach (string name in new[] { "AppSetting.xml", "ExtSetting.xml", "JumpSetting.xml", "LauncherSetting.xml", "ViewerSetting.xml", "ViewerHist.xml" })
            {
                File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name));
            }
            MainForm main = (MainForm)Program.createMainWindow(new[] { dir });
            main.Show();
            Application.DoEvents();
            return main;
        }

        public static FileWindowInfo FileWin(Form f)
        {
            return Get<FileWindowInfo>(f, "fileWin");
        }

        public static string CursorName(FileWindowInfo fw)
        {
            string path, name;
            long size;
            DateTime time;
            FileAttributes attr;
            fw.getCurrentFileInfo(out path, out name, out size, out time, out attr);
            return name;
        }

        // A new empty folder for one test
        public static string NewDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "valrizo-tests", Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static string MakeFile(string dir, string relPath, string text = "data")
        {
            string path = Path.Combine(dir, relPath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }
    }
}
