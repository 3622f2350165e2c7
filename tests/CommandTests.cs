/*
 * Drives MainForm's commands end to end by pressing keys with Ui.Key inside Ui.Run, each test on a
 * fresh folder from Ui.NewDir, and checks the folder, cursor, selection, clipboard or files that
 * result. Any dialog a command opens is answered ahead of time with Ui.Expect or Ui.ExpectMsg, set
 * up before the key that shows it. Handlers that only react to mouse or drag events are reached by
 * reflection through callHandler. Shared singletons such as ViewSetting, JumpSetting,
 * LauncherSetting and ExtSetting are changed in place, and several tests clear or reset what they
 * changed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace FilerApp.Tests
{
    // The main window's commands, through MainForm's own key handling
    public class CommandTests
    {
        /// <summary>
        /// Looks up a non-public instance method by name on the runtime type and invokes it; an
        /// unknown name makes GetMethod return null and the Invoke call throw, and an exception
        /// from the handler itself comes back wrapped in a TargetInvocationException.
        /// </summary>
        private static void callHandler(object target, string name, params object[] args)
        {
            target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
        }

        [Fact]
        public void FolderKeysAndTheFolderHistory()
        {
            string dir = Ui.NewDir();
            string a = Directory.CreateDirectory(Path.Combine(dir, "a")).FullName;
            string b = Directory.CreateDirectory(Path.Combine(dir, "b")).FullName;
            Ui.Run(() =>
            {
                MainForm main = Ui.StartMain(dir);
                FileWindowInfo fw = Ui.FileWin(main);
                Ui.CursorTo(main, "a");
                Ui.Key(main, Keys.Enter);
                // Back from "a" returns to its parent, and the cursor is expected on the folder
                // just left.
                Ui.Key(main, Keys.Back);
                Assert.Equal(dir, fw.getCurrentFolder());
                Assert.Equal("a", Ui.CursorName(fw));
                Ui.Expect<Form_SelectFolder>(f => { Ui.Get<ComboBox>(f, "cmb_Folder").Text = b; Ui.Click(f, "btn_OK"); });
                Ui.Key(main, Keys.G);
                Assert.Equal(b, fw.getCurrentFolder());

                // Enter, Back and G each add one entry, so the history is dir, a, dir, b: "["
                // steps back to dir and then to a, and "]" steps forward to dir again.
                Ui.Key(main, Keys.OemOpenBrackets);
                Assert.Equal(dir, fw.getCurrentFolder());
                Ui.Key(main, Keys.OemOpenBrackets);
                Assert.Equal(a, fw.getCurrentFolder());
                Ui.Key(main, Keys.OemCloseBrackets);
                Assert.Equal(dir, fw.getCurrentFolder());

                // the history buttons and the list of the ">" button
                Assert.True(Ui.Get<Button>(main, "btn_Back").Enabled);
                // From dir, one step back again lands on a, so the buttons share the history that
                // the bracket keys walk.
                Ui.Click(main, "btn_Back");
                Assert.Equal(a, fw.getCurrentFolder());
                Button next = Ui.Get<Button>(main, "btn_Next");
                // A right-button MouseUp on a history button is what fills and shows
                // contextMenu_Hist; for btn_Next it lists the folders ahead, and Single throws
                // unless exactly one entry reads b.
                callHandler(main, "btn_Hist_MouseUp", next, new MouseEventArgs(MouseButtons.Right, 1, 1, 1, 0));
                ContextMenuStrip menu = Ui.Get<ContextMenuStrip>(main, "contextMenu_Hist");
                ToolStripItem last = menu.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == b);
                // The menu is closed first, and the entry is then clicked with PerformClick.
                menu.Close();
                last.PerformClick();
                Assert.Equal(b, fw.getCurrentFolder());
                // b is the last entry of the history, so after the jump there is nothing ahead and
                // Next is disabled.
                Assert.False(Ui.Get<Button>(main, "btn_Next").Enabled);

                // OemPipe goes to the root folder, here "/".
                Ui.Key(main, Keys.OemPipe);
                Assert.Equal("/", fw.getCurrentFolder());
                main.Close();

                // the oldest folder of the history is gone: its entry goes and the history goes on
                string gone = Directory.CreateDirectory(Path.Combine(dir, "gone")).FullName;
                // A new window started on "gone" makes it the oldest entry; after G to a it is
                // deleted, so "[" has no existing folder to step back to.
                main = Ui.StartMain(gone);
                fw = Ui.FileWin(main);
                Ui.Expect<Form_SelectFolder>(f => { Ui.Get<ComboBox>(f, "cmb_Folder").Text = a; Ui.Click(f, "btn_OK"); });
                Ui.Key(main, Keys.G);
                Directory.Delete(gone);
                // Answers the message shown when "[" meets the deleted folder; the window stays on
                // a.
                Ui.ExpectMsg(DialogResult.OK);
                Ui.Key(main, Keys.OemOpenBrackets);
                Assert.Equal(a, fw.getCurrentFolder());
                // A further G to b still works and is recorded after the removed entry.
                Ui.Expect<Form_SelectFolder>(f => { Ui.Get<ComboBox>(f, "cmb_Folder").Text = b; Ui.Click(f, "btn_OK"); });
                Ui.Key(main, Keys.G);
                Assert.Equal(b, fw.getCurrentFolder());

                // the folder before the one shown is gone: after its message the history goes on from the folder
                // shown, whether "[" stepped to it or it was picked from the list of "<"
                foreach (string mid in new[] { a, b })
                {
                    // Recreated on each pass because the previous step deleted it.
                    Directory.CreateDirectory(gone);
                    // Builds the history tail mid, gone, dir with the window on dir, then deletes
                    // gone.
                    foreach (string path in new[] { mid, gone, dir })
                    {
                        Ui.Expect<Form_SelectFolder>(f => { Ui.Get<ComboBox>(f, "cmb_Folder").Text = path; Ui.Click(f, "btn_OK"); });
                        Ui.Key(main, Keys.G);
                    }
                    Directory.Delete(gone);
                    Ui.ExpectMsg(DialogResult.OK);
                    // The first pass reaches the missing folder with "[", the second by picking it
                    // from the list of btn_Back.
                    if (mid == a)
                    {
                        Ui.Key(main, Keys.OemOpenBrackets);
                    }
                    else
                    {
                        callHandler(main, "btn_Hist_MouseUp", Ui.Get<Button>(main, "btn_Back"), new MouseEventArgs(MouseButtons.Right, 1, 1, 1, 0));
                        menu = Ui.Get<ContextMenuStrip>(main, "contextMenu_Hist");
                        last = menu.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == gone);
                        menu.Close();
                        last.PerformClick();
                    }
                    // After the message the window is still on dir and nothing lies ahead of it.
                    Assert.Equal(dir, fw.getCurrentFolder());
                    Assert.False(Ui.Get<Button>(main, "btn_Next").Enabled);
                    // One "[" now reaches mid directly, so the entry for the deleted folder is no
                    // longer in the history.
                    Ui.Key(main, Keys.OemOpenBrackets);
                    Assert.Equal(mid, fw.getCurrentFolder());
                }
                main.Close();
            });
        }

        [Fact]
        public void SelectionKeys()
        {
            string dir = Ui.NewDir();
            Directory.CreateDirectory(Path.Combine(dir, "d"));
            foreach (string n in new[] { "a.txt", "b.txt", "c.txt" })
            {
                Ui.MakeFile(dir, n);
            }
            Ui.Run(() =>
            {
                MainForm main = Ui.StartMain(dir);
                FileWindowInfo fw = Ui.FileWin(main);
                // Joins the selected names in list order, e.g. "a.txt,b.txt", so the asserts can
                // compare one string.
                Func<string> selected = () => string.Join(",", fw.getSelectedItems().Select(i => i.Name));
                Ui.CursorTo(main, "a.txt");
                // Space selects the item under the cursor and moves down; Shift+Space selects and
                // moves back up, leaving a.txt and b.txt selected.
                Ui.Key(main, Keys.Space);
                Assert.Equal("b.txt", Ui.CursorName(fw));
                Ui.Key(main, Keys.Space | Keys.Shift);
                Assert.Equal("a.txt", Ui.CursorName(fw));
                Assert.Equal("a.txt,b.txt", selected());
                // Home and End act on the whole list by its current state: from two selected, one
                // Home clears all, the next selects every item including folder d, and End selects
                // only the files.
                Ui.Key(main, Keys.Home);
                Assert.Equal(0, fw.getSelectedItemNum());
                Ui.Key(main, Keys.Home);
                Assert.Equal("d,a.txt,b.txt,c.txt", selected());
                Ui.Key(main, Keys.Home);
                Ui.Key(main, Keys.End);
                Assert.Equal("a.txt,b.txt,c.txt", selected());
                // This End together with Shift+Down on a.txt leaves only a.txt selected.
                Ui.Key(main, Keys.End);
                Ui.Key(main, Keys.Down | Keys.Shift);
                Assert.Equal("a.txt", selected());
                // The status label reports the number of selected items.
                Assert.Contains("選択 1 項目", Ui.Get<Label>(main, "label_State").Text);

                // a click moves the cursor to the item under the mouse
                Point p = fw.pos2point(4);
                PictureBox pict = Ui.Get<PictureBox>(main, "pictBox");
                // Turns that screen point into pictBox client coordinates by subtracting the form
                // and picture box positions and the view offsets, then adding filesPadTop.
                Point local = new Point(p.X - main.Left - pict.Left - ViewSetting.instance.ofstX, p.Y - main.Top - pict.Top - ViewSetting.instance.ofstY + ViewSetting.instance.filesPadTop);
                // Invoked by reflection because the click is simulated through the handler rather
                // than by real mouse input.
                callHandler(main, "pictBox_MouseDown", pict, new MouseEventArgs(MouseButtons.Left, 1, local.X, local.Y, 0));
                Assert.Equal("c.txt", Ui.CursorName(fw));
                main.Close();
            });
        }

        [Fact]
        public void ClipboardPropertyColumnReloadAndSortMenu()
        {
            string dir = Ui.NewDir();
            Ui.MakeFile(dir, "big.txt", new string('x', 300));
            Ui.MakeFile(dir, "small.dat", "x");
            string property = null;
            Ui.Run(() =>
            {
                MainForm main = Ui.StartMain(dir);
                FileWindowInfo fw = Ui.FileWin(main);
                Ui.CursorTo(main, "big.txt");
                // Ctrl+C copies the full path of the cursor item; Ctrl+U gives the same single
                // path when only the cursor item is involved.
                Ui.Key(main, Keys.C | Keys.Control);
                Assert.Equal(Path.Combine(dir, "big.txt"), Clipboard.GetText());
                Ui.Key(main, Keys.U | Keys.Control);
                Assert.Equal(Path.Combine(dir, "big.txt"), Clipboard.GetText());
                // Ctrl+A puts text naming every item on the clipboard, so small.dat shows up
                // though the cursor is on big.txt.
                Ui.Key(main, Keys.A | Keys.Control);
                Assert.Contains("small.dat", Clipboard.GetText());

                // Captures the text of the property message that Y opens; it is checked after
                // Ui.Run, at the end of the test.
                Ui.ExpectMsg(DialogResult.OK, t => property = t);
                Ui.Key(main, Keys.Y);

                bool single = ViewSetting.instance.singleColUse;
                // W toggles the shared singleColUse setting; the second W restores it.
                Ui.Key(main, Keys.W);
                Assert.NotEqual(single, ViewSetting.instance.singleColUse);
                Ui.Key(main, Keys.W);

                Ui.MakeFile(dir, "added.txt");
                // F5 rereads the folder, so a file created after the window opened is listed.
                Ui.Key(main, Keys.F5);
                Assert.Contains("added.txt", Ui.ShownNames(fw));

                Ui.Key(main, Keys.S);
                ContextMenuStrip menu = Ui.Get<ContextMenuStrip>(main, "contextMenu_Sort");
                // Item 0 of contextMenu_Sort is checked at the start, the initial sort.
                Assert.True(((ToolStripMenuItem)menu.Items[0]).Checked);
                menu.Items[2].PerformClick();
                // Item 2 orders small.dat, added.txt, big.txt, and item 5 gives the exact reverse.
                Assert.Equal(new[] { "small.dat", "added.txt", "big.txt" }, Ui.ShownNames(fw));
                Ui.Key(main, Keys.S);
                menu.Items[5].PerformClick();
                Assert.Equal(new[] { "big.txt", "added.txt", "small.dat" }, Ui.ShownNames(fw));
                Ui.Key(main, Keys.S);
                // Item 0 switches the sort back before the window closes.
                menu.Items[0].PerformClick();
                menu.Close();
                main.Close();
            });
            // fileSortType lives on the shared ViewSetting instance, so it is set back to name
            // order after the window is gone.
            ViewSetting.instance.fileSortType = Def.SORT_NAME;
            Assert.Contains("名前 : big.txt", property);
            Assert.Contains("サイズ : 300 バイト", property);
        }

        [Fact]
        public void IncrementalSearchFindsNextAndShowsNoMatch()
        {
            string dir = Ui.NewDir();
            foreach (string n in new[] { "apple.txt", "bean1.txt", "bean2.txt", "corn.txt" })
            {
                Ui.MakeFile(dir, n);
            }
            Ui.Run(() =>
            {
                MainForm main = Ui.StartMain(dir);
                FileWindowInfo fw = Ui.FileWin(main);
                TextBox box = Ui.Get<TextBox>(main, "txt_IncSearch");
                Ui.Key(main, Keys.I);
                Assert.True(box.Visible);
                Assert.False(Ui.Key(main, Keys.B));
                // Setting the box text runs the search, and the cursor moves to the first name
                // that starts with "be".
                box.Text = "be";
                Assert.Equal("bean1.txt", Ui.CursorName(fw));
                // Down and Up move between the matches, bean1.txt and bean2.txt.
                Ui.Key(main, Keys.Down);
                Assert.Equal("bean2.txt", Ui.CursorName(fw));
                Ui.Key(main, Keys.Up);
                Assert.Equal("bean1.txt", Ui.CursorName(fw));
                // With no match the box turns LightPink and the cursor stays on bean1.txt.
                box.Text = "bz";
                Assert.Equal(Color.LightPink, box.BackColor);
                // Enter hides the box, and Down then moves the plain cursor from bean1.txt to
                // bean2.txt.
                Ui.Key(main, Keys.Enter);
                Assert.False(box.Visible);
                Ui.Key(main, Keys.Down);
                Assert.Equal("bean2.txt", Ui.CursorName(fw));
                main.Close();
            });
        }

        [Fact]
        public void JumpListAndLauncherList()
        {
            string dir = Ui.NewDir();
            string target = Directory.CreateDirectory(Path.Combine(dir, "target")).FullName;
            Ui.MakeFile(dir, "x.txt", "launched");
            Ui.Run(() =>
            {
                MainForm main = Ui.StartMain(dir);
                FileWindowInfo fw = Ui.FileWin(main);
                // An isDir item acts as a group whose items become a submenu; its child has key
                // "1" and points at target.
                JumpSetting.JumpItem group = new JumpSetting.JumpItem { path = "グループ", isDir = true };
                group.items.Add(new JumpSetting.JumpItem { key = "1", path = target });
                JumpSetting.instance.items.Add(group);
                // The launcher runs /bin/cp with "x.txt y.txt", which only resolves inside dir, so
                // the test goes Back to dir before pressing H.
                LauncherSetting.instance.items.Add(new LauncherSetting.LauncherItem { name = "コピー", path = "/bin/cp", option = "x.txt y.txt" });
                try
                {
                    Ui.Key(main, Keys.J);
                    ContextMenuStrip jump = Ui.Get<ContextMenuStrip>(main, "contextMenu_Jump");
                    // The test expects the group at index 2 of contextMenu_Jump and its child
                    // first in the dropdown.
                    ToolStripMenuItem sub = (ToolStripMenuItem)((ToolStripMenuItem)jump.Items[2]).DropDownItems[0];
                    jump.Close();
                    sub.PerformClick();
                    Assert.Equal(target, fw.getCurrentFolder());

                    Ui.Key(main, Keys.Back);
                    Ui.Key(main, Keys.H);
                    ContextMenuStrip launcher = Ui.Get<ContextMenuStrip>(main, "contextMenu_Launcher");
                    launcher.Close();
                    launcher.Items[2].PerformClick();
                    // WaitFile returns the content of y.txt once it appears, so the copy proves
                    // that the launcher ran in dir.
                    Assert.Equal("launched", Ui.WaitFile(Path.Combine(dir, "y.txt")));
                }
                finally
                {
                    // The added entries are removed even when an assert fails, since the settings
                    // are shared by every test.
                    JumpSetting.instance.items.Clear();
                    LauncherSetting.instance.items.Clear();
                }
                main.Close();
            });
        }

        [Fact]
        public void ExitNewWindowSwitchWindowAndDropToAnotherWindow()
        {
            Ui.EnsureEntryAssembly();
            string dir = Ui.NewDir();
            Ui.MakeFile(dir, "a.txt");
            string message = null;
            Ui.Run(() =>
            {
                MainForm main = Ui.StartMain(dir);
                // N starts a new process of the app, and the test waits for it with dir as its
                // argument.
                Ui.Key(main, Keys.N);
                Ui.WaitProcess("ValriZo.exe", dir);

                // a folder whose name ends with a backslash (a drive root on Windows)
                Directory.CreateDirectory(Path.Combine(dir, "w\\"));
                // F5 lists the new folder, and Enter opens it so that N is pressed with it as the
                // current folder.
                Ui.Key(main, Keys.F5);
                Ui.CursorTo(main, "w\\");
                Ui.Key(main, Keys.Enter);
                Ui.Key(main, Keys.N);
                // Here the expected argument is that path followed by a space.
                Ui.WaitProcess("ValriZo.exe", Path.Combine(dir, "w\\") + " ");
                Ui.Key(main, Keys.Back);

                // no other ValriZo window reports a handle here: nothing happens
                Ui.Key(main, Keys.O);
                Assert.Equal(dir, Ui.FileWin(main).getCurrentFolder());

                // B shows this message when no window can take the drop; its text is checked after
                // Ui.Run.
                Ui.ExpectMsg(DialogResult.OK, t => message = t);
                Ui.Key(main, Keys.B);

                // Q closes the main window, which is then disposed.
                Ui.Key(main, Keys.Q);
                Assert.True(main.IsDisposed);
            });
            Assert.Equal("ドロップ先のウィンドウがありません", message);
        }

        [Fact]
        public void DroppedFilesAreCopiedHere()
        {
            string dir = Ui.NewDir();
            string other = Ui.NewDir();
            string f1 = Ui.MakeFile(other, "f1.txt", "one");
            Ui.MakeFile(other, "sub/f2.txt", "two");
            Ui.Run(() =>
            {
                MainForm main = Ui.StartMain(dir);
                // Answers Yes to the confirmation that the drop brings up before it copies.
                Ui.ExpectMsg(DialogResult.Yes);
                // One file and one folder are dropped; the folder's contents have to arrive as
                // well, as the final assert on sub/f2.txt shows.
                DataObject data = new DataObject(DataFormats.FileDrop, new[] { f1, Path.Combine(other, "sub") });
                callHandler(main, "MainForm_DragDrop", main, new DragEventArgs(data, 0, 10, 10, DragDropEffects.Copy, DragDropEffects.Copy));
                Assert.Contains("f1.txt", Ui.ShownNames(Ui.FileWin(main)));
                main.Close();
            });
            Assert.Equal("one", File.ReadAllText(Path.Combine(dir, "f1.txt")));
            Assert.Equal("two", File.ReadAllText(Path.Combine(dir, "sub", "f2.txt")));
        }

        [Fact]
        public void SettingsScreenWithBothBrowseButtonsSavesSettingsThatTakeEffect()
        {
            string dir = Ui.NewDir();
            Ui.MakeFile(dir, "editor.sh");
            Ui.MakeFile(dir, "viewer.sh");
            // Builds a handler for Form_SelectItem that puts the cursor on the given name and
            // picks it with Shift+Enter.
            Func<string, Action<Form_SelectItem>> pick = name => f =>
            {
                Ui.CursorTo(f, name);
                Ui.Key(f, Keys.Enter | Keys.Shift);
            };
            Ui.Run(() =>
            {
                MainForm main = Ui.StartMain(dir);
                // The answers are set up in the order the dialogs appear: Form_AppSetting first,
                // then one Form_SelectItem for btn_RefEditor and one for btn_RefViewer.
                Ui.Expect<Form_AppSetting>(f =>
                {
                    Ui.Get<CheckBox>(f, "chk_DefViewerUse").Checked = false;
                    Ui.Click(f, "btn_RefEditor");
                    Ui.Click(f, "btn_RefViewer");
                    Assert.Equal(Path.Combine(dir, "editor.sh"), Ui.Get<TextBox>(f, "txt_EditorPath").Text);
                    Assert.Equal(Path.Combine(dir, "viewer.sh"), Ui.Get<TextBox>(f, "txt_ViewerPath").Text);
                    Ui.Get<CheckBox>(f, "chk_Arc_ExtZip").Checked = false;
                    Ui.Get<RadioButton>(f, "radio_Type_No").Checked = true;
                    Ui.Click(f, "btn_OK");
                });
                Ui.Expect<Form_SelectItem>(pick("editor.sh"));
                Ui.Expect<Form_SelectItem>(pick("viewer.sh"));
                Ui.Click(main, "btn_Setting");
                // arcExts is read from FileWindowInfo once OK is pressed: with the zip box
                // unchecked, ".ZIP" is gone from it.
                Assert.DoesNotContain(".ZIP", Ui.Get<List<string>>(Ui.FileWin(main), "arcExts"));
                main.Close();
            });
            AppSetting saved = null;
            // OK also writes AppSetting.xml next to the test binary; loading it back shows that
            // the values were stored.
            Def.LoadData(ref saved, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AppSetting.xml"));
            Assert.Equal(Path.Combine(dir, "editor.sh"), saved.EditorPath);
            Assert.False(saved.ArcExtZip);
            Assert.Equal(Def.OVERWRITE_TYPE_NO, saved.OverWriteType);
        }

        [Fact]
        public void DefaultEditorWithConfirmedOptionsAndDefaultViewer()
        {
            string dir = Ui.NewDir();
            Ui.MakeFile(dir, "a.txt", "text");
            Ui.Run(() =>
            {
                MainForm main = Ui.StartMain(dir);
                FileWindowInfo fw = Ui.FileWin(main);
                AppSetting aSet = AppSetting.instance;
                aSet.EditorPath = "/bin/cp";
                // With isEditorOpEdit set, the option is shown for editing first, with %F%
                // replaced by the cursor name.
                aSet.EditorOption = "%F% edited.txt";
                aSet.isEditorOpEdit = true;
                aSet.isUseDefViewer = false;
                aSet.ViewerPath = "/bin/cp";
                aSet.ViewerOption = "viewed.txt";
                Ui.CursorTo(main, "a.txt");
                Ui.Expect<Form_MsgBoxText>(f =>
                {
                    Assert.Equal("a.txt edited.txt", Ui.Get<TextBox>(f, "txt_Input").Text);
                    Ui.Click(f, "btn_OK");
                });
                Ui.Key(main, Keys.E);
                // /bin/cp stands in for the editor, so edited.txt holding "text" shows that it ran
                // with the confirmed option.
                Assert.Equal("text", Ui.WaitFile(Path.Combine(dir, "edited.txt")));
                // With isUseDefViewer off, V runs ViewerPath; viewed.txt holding the file's text
                // shows the file was passed along with ViewerOption.
                Ui.Key(main, Keys.V);
                Assert.Equal("text", Ui.WaitFile(Path.Combine(dir, "viewed.txt")));
                main.Close();
            });
        }

        [Fact]
        public void EnterOnAFileUsesItsAssociationOrTheExecDialog()
        {
            string dir = Ui.NewDir();
            Ui.MakeFile(dir, "doc.txt", "doc");
            Ui.MakeFile(dir, "tool.bat");
            Ui.Run(() =>
            {
                MainForm main = Ui.StartMain(dir);
                FileWindowInfo fw = Ui.FileWin(main);
                // The extension ".TXT" matches doc.txt despite the case difference, and %F%
                // becomes the file name.
                ExtSetting.instance.items.Add(new ExtSetting.ExtItem { ext = ".TXT", program = "/bin/cp", option = "%F% assoc.txt" });
                try
                {
                    Ui.CursorTo(main, "doc.txt");
                    Ui.Key(main, Keys.Enter);
                    Assert.Equal("doc", Ui.WaitFile(Path.Combine(dir, "assoc.txt")));
                }
                finally
                {
                    ExtSetting.instance.items.Clear();
                }
                Ui.CursorTo(main, "tool.bat");
                // tool.bat has no association, so Enter opens Form_FileExec, which is cancelled.
                Ui.Expect<Form_FileExec>(f => Ui.Click(f, "btn_Cancel"));
                Ui.Key(main, Keys.Enter);
                main.Close();
            });
        }
    }
}
