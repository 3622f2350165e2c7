/*
 * Runs copy, move, delete, zip and overwrite handling through MainForm keys and
 * FileWindowInfo.showCopyDialog on small trees built in temporary folders. Each destination is
 * given by answerFolder and each confirmation by Ui.ExpectMsg, set up before the step that asks.
 * For the overwrite cases copyOnto rebuilds dest with one existing a.txt and sets the AppSetting
 * overwrite options before each copy, and destFiles records the outcome as name=content pairs.
 * Outcomes are gathered inside Ui.Run and asserted after the window closes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace FilerApp.Tests
{
    // File operations through FileWindowInfo as MainForm hosts it (Form_CopyProgress)
    public class CopyProgressTests
    {
        /// <summary>
        /// libc mkdir takes the name as raw bytes, so it can create a folder name that is not valid
        /// UTF-8; it returns 0 on success.
        /// </summary>
        [DllImport("libc")]
        private static extern int mkdir(byte[] path, int mode);

        /// <summary>
        /// Sets up the answer to the next Form_SelectFolder: the folder text goes into the combo
        /// box and OK is pressed.
        /// </summary>
        private static void answerFolder(string folder)
        {
            Ui.Expect<Form_SelectFolder>(f => { Ui.Get<ComboBox>(f, "cmb_Folder").Text = folder; Ui.Click(f, "btn_OK"); });
        }

        // src/a.txt, src/sub/b.txt (read-only), dest/
        private static string makeTree()
        {
            // b.txt gets a fixed write time and is made read-only, so copies can be checked for
            // kept times and move and delete have to cope with it.
            string dir = Ui.NewDir();
            Ui.MakeFile(dir, "src/a.txt", "A");
            string b = Ui.MakeFile(dir, "src/sub/b.txt", "B");
            File.SetLastWriteTime(b, new DateTime(2019, 3, 4, 5, 6, 7));
            new FileInfo(b).IsReadOnly = true;
            Directory.CreateDirectory(Path.Combine(dir, "dest"));
            return dir;
        }

        [Fact]
        public void CopyAFolderTreeKeepingTimestamps()
        {
            string dir = makeTree();
            // bad/ holds a folder that cannot be read (its name is Shift_JIS, not UTF-8)
            string bad = Directory.CreateDirectory(Path.Combine(dir, "bad")).FullName;
            // The path is dir/bad/ in UTF-8, then two raw bytes, then the NUL terminator that the
            // C call expects.
            Assert.Equal(0, mkdir(Encoding.UTF8.GetBytes(bad + "/").Concat(new byte[] { 0x82, 0xA0, 0 }).ToArray(), 0x1ED));
            string message = null;
            Ui.Run(() =>
            {
                MainForm main = Ui.StartMain(dir);
                Ui.CursorTo(main, "bad");
                answerFolder(Path.Combine(dir, "dest"));
                // Collecting the items inside bad fails, so its copy stops with this message and
                // dest/bad is never created.
                Ui.ExpectMsg(DialogResult.OK, t => message = t);
                Ui.Key(main, Keys.C);

                Ui.CursorTo(main, "src");
                answerFolder(Path.Combine(dir, "dest"));
                Ui.Key(main, Keys.C);
                main.Close();
            });
            Assert.StartsWith("対象データの収集に失敗しました", message);
            Assert.False(Directory.Exists(Path.Combine(dir, "dest/bad")));
            Assert.Equal("A", File.ReadAllText(Path.Combine(dir, "dest/src/a.txt")));
            // The copy keeps b.txt's write time and leaves the source in place.
            Assert.Equal(new DateTime(2019, 3, 4, 5, 6, 7), File.GetLastWriteTime(Path.Combine(dir, "dest/src/sub/b.txt")));
            Assert.True(File.Exists(Path.Combine(dir, "src/sub/b.txt")));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void MoveAFolderTreeInBothMoveModes(bool direct)
        {
            string dir = makeTree();
            Ui.Run(() =>
            {
                MainForm main = Ui.StartMain(dir);
                // Both values of isDirectMove must end with the whole tree under dest and src
                // removed.
                AppSetting.instance.isDirectMove = direct;
                Ui.CursorTo(main, "src");
                answerFolder(Path.Combine(dir, "dest"));
                Ui.Key(main, Keys.M);
                main.Close();
            });
            Assert.Equal("B", File.ReadAllText(Path.Combine(dir, "dest/src/sub/b.txt")));
            Assert.True(File.Exists(Path.Combine(dir, "dest/src/a.txt")));
            Assert.False(Directory.Exists(Path.Combine(dir, "src")));
        }

        [Fact]
        public void DeleteAFolderTreeWithAReadOnlyFile()
        {
            string dir = makeTree();
            Ui.Run(() =>
            {
                MainForm main = Ui.StartMain(dir);
                Ui.CursorTo(main, "src");
                // The delete confirmation is answered Yes; the read-only b.txt does not stop src
                // from being removed.
                Ui.ExpectMsg(DialogResult.Yes);
                Ui.Key(main, Keys.D);
                main.Close();
            });
            Assert.False(Directory.Exists(Path.Combine(dir, "src")));
        }

        [Fact]
        public void MakeZipOfTheSelectionWithRelativeNames()
        {
            string dir = makeTree();
            Ui.Run(() =>
            {
                MainForm main = Ui.StartMain(dir);
                Ui.CursorTo(main, "src");
                Ui.Expect<Form_MsgBoxText>(f =>
                {
                    // The proposed archive name is the folder name with ".ZIP" added.
                    Assert.Equal("src.ZIP", Ui.Get<TextBox>(f, "txt_Input").Text);
                    Ui.Click(f, "btn_OK");
                });
                Ui.Key(main, Keys.Z);
                main.Close();
            });
            using (ZipArchive zip = ZipFile.OpenRead(Path.Combine(dir, "src.ZIP")))
            {
                // Entries are named relative to dir, folders end in "/", and they are sorted
                // ordinally before the compare.
                Assert.Equal(new[] { "src/", "src/a.txt", "src/sub/", "src/sub/b.txt" }, zip.Entries.Select(e => e.FullName).OrderBy(n => n, StringComparer.Ordinal));
            }
        }

        [Fact]
        public void CancelStopsALongCopy()
        {
            string dir = Ui.NewDir();
            // 2000 files of 256 KiB each, about 500 MiB, so the copy is still running when Cancel
            // is clicked.
            byte[] data = new byte[256 * 1024];
            for (int i = 0; i < 2000; i++)
            {
                File.WriteAllBytes(Path.Combine(Directory.CreateDirectory(Path.Combine(dir, "src")).FullName, "f" + i), data);
            }
            string dest = Path.Combine(dir, "dest");
            Directory.CreateDirectory(dest);
            DialogResult result = DialogResult.None;
            Ui.Run(() =>
            {
                MainForm main = Ui.StartMain(dir);
                Ui.CursorTo(main, "src");
                answerFolder(dest);
                Ui.Expect<Form_CopyProgress>(f => Ui.Click(f, "btn_Cancel"));
                result = Ui.FileWin(main).showCopyDialog();
                main.Close();
            });
            Assert.Equal(DialogResult.Cancel, result);
            // Cancel returns DialogResult.Cancel, and fewer than all 2000 files reach dest/src.
            Assert.InRange(Directory.GetFiles(Path.Combine(dest, "src")).Length, 0, 1999);
            // Removes the large tree at the end.
            Directory.Delete(dir, true);
        }

        // Copies a.txt onto dest/a.txt ("old", 2020) under the settings, answering as given
        private static void copyOnto(MainForm main, string dir, DateTime srcTime, bool readOnlyTarget, int type, int mode, int attr, params Action[] answers)
        {
            string dest = Path.Combine(dir, "dest");
            foreach (string f in Directory.GetFiles(dest))
            {
                // Read-only is cleared before each delete, since some runs leave a read-only
                // target behind.
                new FileInfo(f).IsReadOnly = false;
                File.Delete(f);
            }
            // A fresh target holding "old", whose write time falls between the test's older and
            // newer source times.
            string target = Ui.MakeFile(dest, "a.txt", "old");
            File.SetLastWriteTime(target, new DateTime(2020, 1, 1));
            new FileInfo(target).IsReadOnly = readOnlyTarget;
            File.SetLastWriteTime(Path.Combine(dir, "a.txt"), srcTime);
            AppSetting aSet = AppSetting.instance;
            aSet.OverWriteType = type;
            aSet.OverWriteMode = mode;
            aSet.OverWriteAttr = attr;
            answerFolder(dest);
            // Extra answers are set up after the folder answer, in the order their dialogs appear.
            foreach (Action a in answers)
            {
                a();
            }
            // The copy is started directly instead of by a key, with the cursor already on a.txt.
            Ui.FileWin(main).showCopyDialog();
        }

        private static string[] destFiles(string dir)
        {
            // Sorted ordinally so that the arrays compare the same way on every run.
            return Directory.GetFiles(Path.Combine(dir, "dest")).OrderBy(f => f, StringComparer.Ordinal).Select(f => Path.GetFileName(f) + "=" + File.ReadAllText(f)).ToArray();
        }

        [Fact]
        public void OverwriteRulesDecideWhatHappensToAnExistingTarget()
        {
            string dir = Ui.NewDir();
            Ui.MakeFile(dir, "a.txt", "new");
            Directory.CreateDirectory(Path.Combine(dir, "dest"));
            DateTime newer = new DateTime(2021, 1, 1);
            DateTime older = new DateTime(2019, 1, 1);
            int same = Def.OVERWRITE_MODE_SAME, each = Def.OVERWRITE_MODE_EACH, force = Def.OVERWRITE_ATTR_SAME, ask = Def.OVERWRITE_ATTR_EACH;
            Action yes = () => Ui.ExpectMsg(DialogResult.Yes), no = () => Ui.ExpectMsg(DialogResult.No), stop = () => Ui.ExpectMsg(DialogResult.Cancel);
            Dictionary<string, string[]> results = new Dictionary<string, string[]>();
            Ui.Run(() =>
            {
                MainForm main = Ui.StartMain(dir);
                Ui.CursorTo(main, "a.txt");
                // Each named case copies once and stores the resulting dest listing under its name
                // for the asserts below.
                Action<string, DateTime, bool, int, int, int, Action[]> run = (name, time, ro, type, mode, attr, answers) =>
                {
                    copyOnto(main, dir, time, ro, type, mode, attr, answers);
                    results[name] = destFiles(dir);
                };
                // Under the timestamp rule a source newer than the target replaces it, and an
                // older one is skipped.
                run("newer kept", newer, false, Def.OVERWRITE_TYPE_TIMESTAMP, same, force, new Action[0]);
                run("older skipped", older, false, Def.OVERWRITE_TYPE_TIMESTAMP, same, force, new Action[0]);
                run("always", older, false, Def.OVERWRITE_TYPE_ALWAYS, same, force, new Action[0]);
                run("never", newer, false, Def.OVERWRITE_TYPE_NO, same, force, new Action[0]);
                // The rename rule asks for a new name: "b.txt" keeps the old a.txt next to it, and
                // Cancel copies nothing.
                run("renamed", newer, false, Def.OVERWRITE_TYPE_FROM_RENAME, same, force, new Action[] { () => Ui.Expect<Form_MsgBoxText>(f => { Ui.Get<TextBox>(f, "txt_Input").Text = "b.txt"; Ui.Click(f, "btn_OK"); }) });
                run("rename cancelled", newer, false, Def.OVERWRITE_TYPE_FROM_RENAME, same, force, new Action[] { () => Ui.Expect<Form_MsgBoxText>(f => Ui.Click(f, "btn_Cancel")) });
                // The number rule writes the copy as a(0).txt and keeps a.txt.
                run("numbered", newer, false, Def.OVERWRITE_TYPE_FROM_NUMBER, same, force, new Action[0]);
                // In per-file mode each overwrite asks: Yes replaces, while No and Cancel both
                // leave "old".
                run("each yes", older, false, Def.OVERWRITE_TYPE_ALWAYS, each, force, new[] { yes });
                run("each no", older, false, Def.OVERWRITE_TYPE_ALWAYS, each, force, new[] { no });
                run("each cancel", older, false, Def.OVERWRITE_TYPE_ALWAYS, each, force, new[] { stop });
                // A read-only target is overwritten without a question under OVERWRITE_ATTR_SAME;
                // with OVERWRITE_ATTR_EACH the answer decides.
                run("read-only forced", newer, true, Def.OVERWRITE_TYPE_ALWAYS, same, force, new Action[0]);
                run("read-only asked yes", newer, true, Def.OVERWRITE_TYPE_ALWAYS, same, ask, new[] { yes });
                run("read-only asked no", newer, true, Def.OVERWRITE_TYPE_ALWAYS, same, ask, new[] { no });
                main.Close();
            });
            Assert.Equal(new[] { "a.txt=new" }, results["newer kept"]);
            Assert.Equal(new[] { "a.txt=old" }, results["older skipped"]);
            Assert.Equal(new[] { "a.txt=new" }, results["always"]);
            Assert.Equal(new[] { "a.txt=old" }, results["never"]);
            Assert.Equal(new[] { "a.txt=old", "b.txt=new" }, results["renamed"]);
            Assert.Equal(new[] { "a.txt=old" }, results["rename cancelled"]);
            Assert.Equal(new[] { "a(0).txt=new", "a.txt=old" }, results["numbered"]);
            Assert.Equal(new[] { "a.txt=new" }, results["each yes"]);
            Assert.Equal(new[] { "a.txt=old" }, results["each no"]);
            Assert.Equal(new[] { "a.txt=old" }, results["each cancel"]);
            Assert.Equal(new[] { "a.txt=new" }, results["read-only forced"]);
            Assert.Equal(new[] { "a.txt=new" }, results["read-only asked yes"]);
            Assert.Equal(new[] { "a.txt=old" }, results["read-only asked no"]);
        }
    }
}
