/*
 * Drives the dialogs behind FileWindowInfo's commands from start to finish. Each test makes a
 * temporary folder, starts the main window on it inside Ui.Run, queues answers with Ui.Expect or
 * Ui.ExpectMsg, and then sends the command key. Ui.Key returns only after the dialog it opens has
 * closed, so the answers must be queued before the key. Ui's timers match queued answers to open
 * forms in queue order, and Ui.Run fails if any answer is left unused. The checks on disk run
 * either inside the step or after Run returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace FilerApp.Tests
{
    // The dialogs FileWindowInfo opens, answered by the test
    public class DialogTests
    {
        /// <summary>
        /// Queues the answer for the next Form_MsgBoxText. It fills txt_Input and clicks OK, so it
        /// has to be called before the key that opens that dialog.
        /// </summary>
        private static void answerText(string text)
        {
            Ui.Expect<Form_MsgBoxText>(f => { Ui.Get<TextBox>(f, "txt_Input").Text = text; Ui.Click(f, "btn_OK"); });
        }

        [Fact]
        public void MakeDirCreatesTheFolderInsideTheCurrentOne()
        {
            string dir = Ui.NewDir();
            Ui.Run(() =>
            {
                MainForm main = Ui.StartMain(dir);
                answerText("new");
                Ui.Key(main, Keys.K);
                Assert.True(Directory.Exists(Path.Combine(dir, "new")));
                // The cursor stands on the new folder, which shows that the list was read again
                // after the folder was made.
                Assert.Equal("new", Ui.CursorName(Ui.FileWin(main)));
                main.Close();
            });
        }

        [Fact]
        public void NamesThatPathCheckRefusesOrThatExistAreNotMade()
        {
            string dir = Ui.NewDir();
            Directory.CreateDirectory(Path.Combine(dir, "old"));
            Ui.MakeFile(dir, "f.txt");
            List<string> messages = new List<string>();
            Ui.Run(() =>
            {
                MainForm main = Ui.StartMain(dir);
                // Each name gets a text answer followed by a message box answer, queued in the
                // order the two dialogs open. As a result, messages holds one text per name, in
                // the same order as the names.
                foreach (string name in new[] { "a/b", "CON", "old", "f.txt" })
                {
                    answerText(name);
                    Ui.ExpectMsg(DialogResult.OK, messages.Add);
                    Ui.Key(main, Keys.K);
                }
                main.Close();
            });
            // Indexes 0 to 3 follow a/b, CON, old and f.txt in turn. The existing file f.txt gives
            // a different message from the existing folder old.
            Assert.StartsWith("不正な文字が含まれています", messages[0]);
            Assert.StartsWith("このファイル名は使えません", messages[1]);
            Assert.StartsWith("既に存在しています", messages[2]);
            Assert.StartsWith("フォルダ作成に失敗しました", messages[3]);
            // Only the two entries made before the step remain, so none of the refused names left
            // anything on disk.
            Assert.Equal(new[] { "f.txt", "old" }, Directory.GetFileSystemEntries(dir).Select(Path.GetFileName).OrderBy(n => n));
        }

        [Fact]
        public void RenameOneItemSelectsTheNameWithoutExtension()
        {
            string dir = Ui.NewDir();
            Ui.MakeFile(dir, "photo.jpeg");
            Ui.MakeFile(dir, "taken.txt");
            string message = null;
            Ui.Run(() =>
            {
                MainForm main = Ui.StartMain(dir);
                Ui.CursorTo(main, "photo.jpeg");
                Ui.Expect<Form_MsgBoxText>(f =>
                {
                    TextBox txt = Ui.Get<TextBox>(f, "txt_Input");
                    Assert.Equal("photo.jpeg", txt.Text);
                    // The selection starts at 0 and covers the 5 characters of "photo", the part
                    // before the last dot, so typed text replaces the name and keeps ".jpeg".
                    Assert.Equal(0, txt.SelectionStart);
                    Assert.Equal(5, txt.SelectionLength);
                    txt.Text = "summer.jpeg";
                    Ui.Click(f, "btn_OK");
                });
                Ui.Key(main, Keys.R);
                Assert.Equal("summer.jpeg", Ui.CursorName(Ui.FileWin(main)));

                // a name that exists is refused
                answerText("taken.txt");
                // Renaming to the existing taken.txt opens a message box instead of renaming. Its
                // text is kept for the check after Run.
                Ui.ExpectMsg(DialogResult.OK, t => message = t);
                Ui.Key(main, Keys.R);
                main.Close();
            });
            // summer.jpeg is still there, so the refused second rename did not touch the result of
            // the first.
            Assert.True(File.Exists(Path.Combine(dir, "summer.jpeg")));
            Assert.StartsWith("同名ファイルが存在しています", message);
        }

        [Fact]
        public void RenameEachSelectedItem()
        {
            string dir = Ui.NewDir();
            Ui.MakeFile(dir, "a.txt");
            Ui.MakeFile(dir, "b.txt");
            Ui.Run(() =>
            {
                MainForm main = Ui.StartMain(dir);
                // Home puts both files in the selection, so R asks for a name once per file. Both
                // answers are queued before the key, and the second dialog is answered by a later
                // timer tick.
                Ui.Key(main, Keys.Home);
                answerText("a2.txt");
                answerText("b2.txt");
                Ui.Key(main, Keys.R);
                main.Close();
            });
            // The names are sorted before comparing, so the check holds no matter which file
            // received which name.
            Assert.Equal(new[] { "a2.txt", "b2.txt" }, Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(n => n));
        }

        [Fact]
        public void NumberTheSelectionWithShiftR()
        {
            string dir = Ui.NewDir();
            Ui.MakeFile(dir, "x.jpg");
            Ui.MakeFile(dir, "y.jpg");
            Ui.Run(() =>
            {
                MainForm main = Ui.StartMain(dir);
                Ui.Key(main, Keys.Home);
                Ui.Expect<Form_RenameNum>(f =>
                {
                    Ui.Get<TextBox>(f, "txt_Name").Text = "trip";
                    // Start 9 with 2 digits numbers the two files 09 and 10, and radio_After
                    // places the number after "trip".
                    Ui.Get<NumericUpDown>(f, "num_Start").Value = 9;
                    Ui.Get<NumericUpDown>(f, "num_Digit").Value = 2;
                    Ui.Get<RadioButton>(f, "radio_After").Checked = true;
                    Ui.Get<CheckBox>(f, "chk_Check").Checked = true;
                    Ui.Click(f, "btn_OK");
                });
                Ui.Expect<Form_RenameNumList>(f =>
                {
                    ListView list = Ui.Get<ListView>(f, "list_Names");
                    // Item 1, sub-item 1 is the new name of the second file: 9 + 1 = 10, padded to
                    // 2 digits.
                    Assert.Equal("trip10.jpg", list.Items[1].SubItems[1].Text);
                    Ui.Click(f, "btn_OK");
                });
                Ui.Key(main, Keys.R | Keys.Shift);
                main.Close();
            });
            Assert.Equal(new[] { "trip09.jpg", "trip10.jpg" }, Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(n => n));
            // The chosen position, after the name, is stored in InternalSetting as 1. The value
            // outlives the dialog and becomes the default the next time.
            Assert.Equal(1, InternalSetting.instance.RenameNumAddPos);
        }

        [Fact]
        public void ChangeAttributesOfOneAndOfSeveralItems()
        {
            string dir = Ui.NewDir();
            string a = Ui.MakeFile(dir, "a.txt");
            string b = Ui.MakeFile(dir, "b.txt");
            Ui.Run(() =>
            {
                MainForm main = Ui.StartMain(dir);
                Ui.CursorTo(main, "a.txt");
                Ui.Expect<Form_ChgAttr>(f =>
                {
                    CheckBox ro = Ui.Get<CheckBox>(f, "chk_ReadOnly");
                    // For a single file each box is two-state, because there is only one current
                    // value to show.
                    Assert.False(ro.ThreeState);
                    ro.Checked = true;
                    Ui.Click(f, "btn_OK");
                });
                Ui.Key(main, Keys.A);
                Assert.True(new FileInfo(a).IsReadOnly);

                // mixed: left mixed changes nothing, set applies to all
                Ui.Key(main, Keys.Home);
                Ui.Expect<Form_ChgAttr>(f =>
                {
                    // a is read-only and b is not, so the box opens in the indeterminate state.
                    Assert.Equal(CheckState.Indeterminate, Ui.Get<CheckBox>(f, "chk_ReadOnly").CheckState);
                    Ui.Click(f, "btn_OK");
                });
                Ui.Key(main, Keys.A);
                // Pressing OK with the box left indeterminate leaves each file's read-only flag as
                // it was.
                Assert.True(new FileInfo(a).IsReadOnly);
                Assert.False(new FileInfo(b).IsReadOnly);
                Ui.Expect<Form_ChgAttr>(f =>
                {
                    // Once set to Unchecked, the box applies to both files, which the checks after
                    // Run confirm.
                    Ui.Get<CheckBox>(f, "chk_ReadOnly").CheckState = CheckState.Unchecked;
                    Ui.Click(f, "btn_OK");
                });
                Ui.Key(main, Keys.A);
                main.Close();
            });
            Assert.False(new FileInfo(a).IsReadOnly);
            Assert.False(new FileInfo(b).IsReadOnly);
        }

        [Fact]
        public void ChangeTheTimestamp()
        {
            string dir = Ui.NewDir();
            string a = Ui.MakeFile(dir, "a.txt");
            Ui.Run(() =>
            {
                MainForm main = Ui.StartMain(dir);
                Ui.CursorTo(main, "a.txt");
                Ui.Expect<Form_ChgTimeStamp>(f =>
                {
                    // Only the date part of dtp_Date and the time part of dtp_Time reach the file:
                    // 2020-01-02 with 03:04:05. The 23:59 and the year 2001 must be dropped.
                    Ui.Get<DateTimePicker>(f, "dtp_Date").Value = new DateTime(2020, 1, 2, 23, 59, 0);
                    Ui.Get<DateTimePicker>(f, "dtp_Time").Value = new DateTime(2001, 5, 6, 3, 4, 5);
                    Ui.Click(f, "btn_OK");
                });
                Ui.Key(main, Keys.T);
                main.Close();
            });
            // File.GetLastWriteTime returns local time, the same kind of value the pickers were
            // given.
            Assert.Equal(new DateTime(2020, 1, 2, 3, 4, 5), File.GetLastWriteTime(a));
        }

        [Fact]
        public void DriveDialogGoesToTheLatestFolderOfTheChosenDrive()
        {
            string dir = Ui.NewDir();
            Directory.CreateDirectory(Path.Combine(dir, "gone"));
            Ui.Run(() =>
            {
                // Starting inside gone makes it the latest folder visited on this drive. Deleting
                // it next leaves that history entry pointing to nothing.
                MainForm main = Ui.StartMain(Path.Combine(dir, "gone"));
                FileWindowInfo fw = Ui.FileWin(main);
                Directory.Delete(Path.Combine(dir, "gone"));
                // the latest folder on the drive is gone: its nearest existing parent
                Ui.Expect<Form_SelectDrive>(f =>
                {
                    ListBox list = Ui.Get<ListBox>(f, "list_Drive");
                    // On this system the drive list shows paths, and the first entry is the root
                    // "/".
                    Assert.StartsWith("/", (string)list.Items[0]);
                    list.SelectedIndex = 0;
                    Ui.Click(f, "btn_OK");
                });
                Ui.Key(main, Keys.L);
                // Going to the drive lands in dir, the nearest parent of gone that still exists.
                Assert.Equal(dir, fw.getCurrentFolder());
                main.Close();
            });
        }

        [Fact]
        public void SelectFolderRefusesAFolderThatDoesNotExist()
        {
            string dir = Ui.NewDir();
            Ui.MakeFile(dir, "a.txt");
            string message = null;
            Ui.Run(() =>
            {
                MainForm main = Ui.StartMain(dir);
                Ui.CursorTo(main, "a.txt");
                Ui.Expect<Form_SelectFolder>(f =>
                {
                    Ui.Get<ComboBox>(f, "cmb_Folder").Text = Path.Combine(dir, "nowhere");
                    // OK with a missing folder opens the queued message box and keeps this dialog
                    // visible. Ui's other timers answer the message box while this handler is
                    // still inside the click.
                    Ui.Click(f, "btn_OK");
                    Assert.True(f.Visible);
                    // Cancel closes the dialog, so C does nothing.
                    Ui.Click(f, "btn_Cancel");
                });
                Ui.ExpectMsg(DialogResult.OK, t => message = t);
                Ui.Key(main, Keys.C);
                main.Close();
            });
            Assert.StartsWith("フォルダが存在しません", message);
            // The missing folder is not created as a side effect of the check.
            Assert.False(Directory.Exists(Path.Combine(dir, "nowhere")));
        }

        [Fact]
        public void RunAFileWithOptions()
        {
            string dir = Ui.NewDir();
            // The script writes its arguments into out.txt in its working folder, so the output
            // shows both the options passed and the folder the run used.
            string script = Ui.MakeFile(dir, "run.sh", "#!/bin/sh\necho \"$@\" > \"$PWD/out.txt\"\n");
            // The script needs the execute bit to be started as a program.
            System.Diagnostics.Process.Start("chmod", "+x " + script).WaitForExit();
            string output = null;
            Ui.Run(() =>
            {
                MainForm main = Ui.StartMain(dir);
                Ui.CursorTo(main, "run.sh");
                Ui.Expect<Form_FileExec>(f =>
                {
                    // The working folder is filled in with the folder the window is showing.
                    Assert.Equal(dir, Ui.Get<TextBox>(f, "txt_Folder").Text);
                    Ui.Get<TextBox>(f, "txt_Option").Text = "one two";
                    Ui.Click(f, "btn_OK");
                });
                Ui.Key(main, Keys.X);
                // The script runs in a separate process, so the test polls until out.txt has
                // content.
                output = Ui.WaitFile(Path.Combine(dir, "out.txt"));
                main.Close();
            });
            // Trim removes the newline that echo writes.
            Assert.Equal("one two", output.Trim());
        }

        [Fact]
        public void WaitWindowCancelsASlowListing()
        {
            string dir = Ui.NewDir();
            string big = Path.Combine(dir, "big");
            string dest = Ui.NewDir();
            Directory.CreateDirectory(big);
            // 100000 empty files make listing big slow enough for the cancel dialog to appear.
            for (int i = 0; i < 100000; i++)
            {
                File.WriteAllBytes(Path.Combine(big, "f" + i), new byte[0]);
            }
            InternalSetting iSet = InternalSetting.instance;
            try
            {
                Ui.Run(() =>
                {
                    MainForm main = Ui.StartMain(dir);
                    // The value is lowered after the start, so only the following listing shows
                    // its cancel dialog at once. The finally block puts all three settings back.
                    iSet.GetListCancelDlgShowTime = 0;
                    Ui.Expect<Form_WaitCancel>(f => Ui.Click(f, "btn_Cancel"));
                    Ui.Key(main, Keys.Down);
                    Ui.Key(main, Keys.Enter);
                    // After Down selects big and Enter tries to open it, cancelling keeps the
                    // window on dir.
                    Assert.Equal(dir, Ui.FileWin(main).getCurrentFolder());

                    // cancelled while big's files are collected for a copy of dir: nothing is copied
                    iSet.GetListCancelDlgShowTime = 1000;
                    iSet.CollectFilesCancelTime = 0;
                    iSet.CollectFilesUpdateTime = 10;
                    // Back goes up to the parent folder with the cursor on dir, so C copies dir
                    // together with all of big.
                    Ui.Key(main, Keys.Back);
                    Assert.Equal(Path.GetFileName(dir), Ui.CursorName(Ui.FileWin(main)));
                    Ui.Expect<Form_SelectFolder>(f => { Ui.Get<ComboBox>(f, "cmb_Folder").Text = dest; Ui.Click(f, "btn_OK"); });
                    Ui.Expect<Form_WaitCancel>(f => Ui.Click(f, "btn_Cancel"));
                    Ui.Key(main, Keys.C);
                    main.Close();
                });
            }
            finally
            {
                iSet.GetListCancelDlgShowTime = 1000;
                iSet.CollectFilesCancelTime = 1000;
                iSet.CollectFilesUpdateTime = 200;
                // big and its 100000 files are removed inside finally, so they are deleted even
                // when the step fails.
                Directory.Delete(dir, true);
            }
            // dest is empty, so cancelling during collection copied nothing at all.
            Assert.Empty(Directory.GetFileSystemEntries(dest));
        }

        [Fact]
        public void FileSearchListsResultsEnterGoesToTheFolderAndDotDotReturns()
        {
            string dir = Ui.NewDir();
            Ui.MakeFile(dir, "deep/er/target1.txt");
            Ui.MakeFile(dir, "other.txt");
            Ui.Run(() =>
            {
                MainForm main = Ui.StartMain(dir);
                FileWindowInfo fw = Ui.FileWin(main);
                // The same search runs twice from dir. Round 0 tries Enter on the first result
                // line, and round 1 tries Enter on the line below it.
                for (int round = 0; round < 2; round++)
                {
                    Ui.Expect<Form_SearchFiles>(f =>
                    {
                        Ui.Get<ComboBox>(f, "cmb_FindText").Text = "target";
                        Ui.Get<CheckBox>(f, "chk_subFolder").Checked = true;
                        Ui.Click(f, "btn_ok");
                    });
                    Ui.Key(main, Keys.F);
                    Assert.Equal(FileWindowInfo.MODE_FIND_RESULT, fw.currentMode);
                    Assert.Contains("target1.txt", fw.getAllFileName());
                    Assert.DoesNotContain("other.txt", fw.getAllFileName());
                    if (round == 0)
                    {
                        Ui.Key(main, Keys.Enter);
                        // Enter on the first result line leaves the results and returns to dir,
                        // which lets round 1 start from the same state.
                        Assert.Equal(dir, fw.getCurrentFolder());
                    }
                    else
                    {
                        Ui.Key(main, Keys.Down);
                        Ui.Key(main, Keys.Enter);
                        // Enter on target1.txt opens the folder that holds it, deep/er, with the
                        // cursor on the file.
                        Assert.Equal(Path.Combine(dir, "deep", "er"), fw.getCurrentFolder());
                        Assert.Equal("target1.txt", Ui.CursorName(fw));
                    }
                    // In both rounds, leaving the results puts the window back in normal mode.
                    Assert.Equal(FileWindowInfo.MODE_NORMAL, fw.currentMode);
                }
                main.Close();
            });
        }
    }
}
