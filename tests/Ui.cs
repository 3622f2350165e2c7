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
        /// <summary>
        /// Created on first use and kept for the whole test run; later tests reuse the same UI
        /// thread.
        /// </summary>
        private static Thread thread;
        private static Control invoker;
        /// <summary>
        /// Expected dialogs in the order they must appear; only the head of the queue is ever
        /// matched.
        /// </summary>
        private static readonly Queue<KeyValuePair<Type, Action<Form>>> answers = new Queue<KeyValuePair<Type, Action<Form>>>();
        private static readonly List<string> unexpected = new List<string>();
        /// <summary>
        /// When each unanswered modal form was first seen, for the 20 second limit.
        /// </summary>
        private static readonly Dictionary<Form, DateTime> seen = new Dictionary<Form, DateTime>();

        /// <summary>
        /// There is no locking here: the assembly attribute runs tests one at a time.
        /// </summary>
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
                // BeginInvoke needs a window handle, and creating it on this thread makes every
                // BeginInvoke run here.
                invoker.CreateControl();
                // Mono does not enter a timer again while its Tick runs: an answer that opens
                // another dialog is answered by the next timer
                for (int i = 0; i < 3; i++)
                {
                    System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
                    timer.Tick += (s, e) => answerDialogs();
                    timer.Start();
                }
                // Work posted before Application.Run starts waits in the queue and runs once the
                // loop starts.
                ready.Set();
                Application.Run();
            });
            thread.SetApartmentState(ApartmentState.STA);
            // As a background thread it does not keep the test process alive after the tests end.
            thread.IsBackground = true;
            thread.Start();
            ready.WaitOne();
        }

        // Runs the action on the UI thread; fails on an exception, a dialog left unanswered or one not expected
        public static void Run(Action action)
        {
            ensureThread();
            Exception error = null;
            // BeginInvoke rather than Invoke, so the test thread can give up after the timeout
            // instead of hanging.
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
            // Leftover answers and problems are cleared, so the next test starts with an empty
            // queue.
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
            // Order of failures: a hang first, then the action's exception, then dialog problems.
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
            // OpenForms lists forms in the order they opened, so the last match below is the
            // newest one.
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
                        // The handler runs after the lock is released. It may open another modal
                        // dialog and stay inside it, and another timer's tick must still be able
                        // to take the lock to answer that one.
                        answers.Dequeue();
                        act = next.Value;
                    }
                }
                // a modal dialog nobody expects: closed after a while so that no test hangs
                foreach (Form f in forms.Where(f => f.Modal))
                {
                    // The dialog being answered on this tick is not counted as unexpected.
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
                        // Setting DialogResult on a modal form ends its ShowDialog.
                        f.DialogResult = DialogResult.Cancel;
                    }
                }
            }
            if (act != null)
            {
                try
                {
                    act(target);
                }
                catch (Exception e)
                {
                    lock (answers)
                    {
                        unexpected.Add("answering " + target.GetType().Name + ": " + e);
                    }
                    // The dialog is cancelled even when the handler fails, so the action waiting
                    // on ShowDialog can go on.
                    target.DialogResult = DialogResult.Cancel;
                }
            }
        }

        // Runs Program.Main as the runtime runs it, on its own UI thread; whileShown runs on that
        // thread once the main window shows, then the window closes. ValriZo.exe becomes the entry assembly.
        public static T RunProgram<T>(string[] args, Func<T> whileShown)
        {
            T result = default(T);
            // Not a background thread; the Join below waits for Main to return.
            Thread t = new Thread(() =>
            {
                // This timer is created on the new thread before Main runs, so it ticks inside
                // Main's message loop.
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    MainForm main = InternalSetting.instance.baseWin;
                    // InvokeRequired false means the main window belongs to this thread, so
                    // whileShown may touch it.
                    if (main != null && main.Visible && main.InvokeRequired == false)
                    {
                        // Stopped before whileShown so a nested message loop cannot tick it a
                        // second time.
                        timer.Stop();
                        result = whileShown();
                        // Closing the main window ends Main's message loop, so ExecuteAssembly
                        // returns.
                        main.Close();
                    }
                };
                timer.Start();
                AppDomain.CurrentDomain.ExecuteAssembly(typeof(MainForm).Assembly.Location, args);
            });
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            Assert.True(t.Join(TimeSpan.FromSeconds(60)), "the program did not end");
            return result;
        }

        public static void EnsureEntryAssembly()
        {
            if (Assembly.GetEntryAssembly() == null)
            {
                // Runs the program once, only while there is no entry assembly yet; it starts on a
                // new empty folder.
                RunProgram(new[] { NewDir() }, () => 0);
            }
        }

        // The command line of a process started since, that holds every part; the process is ended
        public static string WaitProcess(params string[] parts)
        {
            // Reads /proc, so this works only where the platform has one.
            DateTime limit = DateTime.Now.AddSeconds(20);
            while (DateTime.Now < limit)
            {
                foreach (string d in Directory.GetDirectories("/proc"))
                {
                    int pid;
                    if (!int.TryParse(Path.GetFileName(d), out pid))
                    {
                        continue;
                    }
                    string cmd;
                    try
                    {
                        // cmdline separates arguments with NUL and ends each with one, so
                        // "ValriZo.exe\0-H\0" becomes "ValriZo.exe -H ", with a trailing space.
                        cmd = File.ReadAllText(Path.Combine(d, "cmdline")).Replace('\0', ' ');
                    }
                    catch (Exception)
                    {
                        // The process may end between the listing and the read.
                        continue;
                    }
                    // Each part is matched as a substring anywhere in the whole line, not as a
                    // whole argument.
                    if (parts.All(p => cmd.Contains(p)))
                    {
                        try
                        {
                            // Ending the process keeps a later call with the same parts from
                            // finding it again; an error here, e.g. it has already exited, is
                            // ignored.
                            System.Diagnostics.Process.GetProcessById(pid).Kill();
                        }
                        catch (Exception)
                        {
                        }
                        return cmd;
                    }
                }
                // This runs on the UI thread inside Ui.Run, so it pumps messages to let the dialog
                // timers keep answering.
                Application.DoEvents();
                Thread.Sleep(100);
            }
            throw new Exception("no process with: " + string.Join(" ", parts));
        }

        // Waits for a file that another process writes
        public static string WaitFile(string path)
        {
            DateTime limit = DateTime.Now.AddSeconds(20);
            // A file that exists but is still empty counts as not there yet.
            while (!File.Exists(path) || new FileInfo(path).Length == 0)
            {
                Assert.True(DateTime.Now < limit, "no file " + path);
                Application.DoEvents();
                Thread.Sleep(100);
            }
            return File.ReadAllText(path);
        }

        // Sends a key through the form's own key handling (ProcessCmdKey)
        public static bool Key(Form f, Keys keys)
        {
            MethodInfo mi = typeof(Form).GetMethod("ProcessCmdKey", BindingFlags.Instance | BindingFlags.NonPublic);
            // Only key handling that goes through ProcessCmdKey sees this key; the Message is
            // empty.
            return (bool)mi.Invoke(f, new object[] { new Message(), keys });
        }

        // A private field of the object (controls of a form, etc.)
        public static T Get<T>(object obj, string name)
        {
            // Walks the base types, because GetField with NonPublic does not return private fields
            // declared in a base class.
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
            // Settings files are deleted beside the test binaries, where the program reads them.
            foreach (string name in new[] { "AppSetting.xml", "ExtSetting.xml", "JumpSetting.xml", "LauncherSetting.xml", "ViewerSetting.xml", "ViewerHist.xml" })
            {
                File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name));
            }
            // each test starts from the default settings, as a first start does
            typeof(AppSetting).GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, new AppSetting());
            // The folder is passed as the only argument, as on a command line.
            MainForm main = (MainForm)Program.createStartForm(new[] { dir });
            main.Show();
            // Lets the shown window process its pending messages before the test uses it.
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

        // Moves the cursor down (wrapping) to the named item
        public static void CursorTo(Form form, string name)
        {
            FileWindowInfo fw = FileWin(form);
            // At most 100 presses; if the name is never reached the assertion below fails.
            for (int i = 0; i < 100 && CursorName(fw) != name; i++)
            {
                Key(form, Keys.Down);
            }
            Assert.Equal(name, CursorName(fw));
        }

        // The names the list shows (after its header line)
        public static string[] ShownNames(FileWindowInfo fw)
        {
            // RemoveEmptyEntries drops the blank entry after the last line ending.
            return fw.getAllFileName().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).Skip(1).ToArray();
        }

        // A new empty folder for one test
        public static string NewDir()
        {
            // The first 8 hex digits of a GUID give each test its own folder under the temp path.
            string dir = Path.Combine(Path.GetTempPath(), "valrizo-tests", Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static string MakeFile(string dir, string relPath, string text = "data")
        {
            string path = Path.Combine(dir, relPath);
            // relPath may name subfolders, e.g. "pics/c.png".
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }
    }
}
