/*
 * Tests archive support in two ways: by calling ArchFuncs directly, and by driving MainForm with
 * simulated keys. They cover listing and sort orders, return codes for missing, broken and
 * password-protected archives, entering and leaving archives, copying entries out, and opening an
 * extracted entry. UI tests run inside Ui.Run. They register the expected dialog or message box
 * with Ui.Expect or Ui.ExpectMsg before pressing the key that opens it, and they close the form at
 * the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace FilerApp.Tests
{
    public class ArchiveTests
    {
        /// <summary>
        /// Prebuilt archives (sample.7z, sample.tar, notime.7z, password.zip) are read from here,
        /// next to the test assembly.
        /// </summary>
        private static readonly string dataDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");

        // Entries stored out of order: z.txt, dir1/, dir1/b.txt, a.txt, dir1/sub/, dir1/sub/c.txt
        private static string makeZip(string dir, string name = "t.zip")
        {
            string path = Path.Combine(dir, name);
            using (ZipArchive zip = ZipFile.Open(path, ZipArchiveMode.Create))
            {
                // Folder keys end in "/" and get no data, so they stay folder entries.
                foreach (string key in new[] { "z.txt", "dir1/", "dir1/b.txt", "a.txt", "dir1/sub/", "dir1/sub/c.txt" })
                {
                    ZipArchiveEntry e = zip.CreateEntry(key);
                    if (!key.EndsWith("/"))
                    {
                        using (StreamWriter w = new StreamWriter(e.Open()))
                        {
                            // Each file's content is the letter before ".txt" plus "!". For
                            // "dir1/b.txt" (length 10), Substring(5, 1) is "b", so it holds "b!".
                            // The copy tests check these contents.
                            w.Write(key.Substring(key.Length - 5, 1) + "!");
                        }
                    }
                }
            }
            return path;
        }

        private static List<string> list(string path, int sortType)
        {
            List<ArcItem> items = new List<ArcItem>();
            // A return code of 0 means the listing succeeded. Any other code fails the test here,
            // before the keys are compared.
            Assert.Equal(0, ArchFuncs.GetFileListInArc(new FileInfo(path), sortType, ref items));
            return items.Select(i => i.key).ToList();
        }

        [Fact]
        public void SortOrdersOfTheEntryList()
        {
            string zip = makeZip(Ui.NewDir());
            // ARC_SORT_NONE keeps the stored order, ARC_SORT_PATH sorts by the full key, and
            // ARC_SORT_DIR lists folder entries ahead of the path-sorted files.
            Assert.Equal(new[] { "z.txt", "dir1/", "dir1/b.txt", "a.txt", "dir1/sub/", "dir1/sub/c.txt" }, list(zip, Def.ARC_SORT_NONE));
            Assert.Equal(new[] { "a.txt", "dir1/", "dir1/b.txt", "dir1/sub/", "dir1/sub/c.txt", "z.txt" }, list(zip, Def.ARC_SORT_PATH));
            Assert.Equal(new[] { "dir1/", "dir1/sub/", "a.txt", "dir1/b.txt", "dir1/sub/c.txt", "z.txt" }, list(zip, Def.ARC_SORT_DIR));
            // In the 7z sample the folder keys carry no trailing slash.
            string[] stored = { "dir1", "dir1/sub", "a.txt", "dir1/b.txt", "dir1/sub/c.txt", "z.txt" };
            Assert.Equal(stored, list(Path.Combine(dataDir, "sample.7z"), Def.ARC_SORT_NONE));
            Assert.Equal(new[] { "z.txt", "dir1/", "dir1/b.txt", "dir1/sub/", "dir1/sub/c.txt", "a.txt" }, list(Path.Combine(dataDir, "sample.tar"), Def.ARC_SORT_NONE));
        }

        [Fact]
        public void ErrorCodesOfMissingBrokenAndPasswordArchives()
        {
            string dir = Ui.NewDir();
            List<ArcItem> items = new List<ArcItem>();
            // The same items list is passed by ref to every call. A missing file returns 2, and a
            // file that is not a valid archive returns 1 for any of the three extensions.
            Assert.Equal(2, ArchFuncs.GetFileListInArc(new FileInfo(Path.Combine(dir, "none.zip")), 0, ref items));
            foreach (string name in new[] { "bad.zip", "bad.7z", "bad.tar" })
            {
                Ui.MakeFile(dir, name, "not an archive");
                Assert.Equal(1, ArchFuncs.GetFileListInArc(new FileInfo(Path.Combine(dir, name)), 0, ref items));
            }
            ArchFuncs funcs = new ArchFuncs();
            // The password archive opens and lists with 0. Extracting an existing entry returns 3,
            // and extracting an unknown entry returns 4.
            Assert.Equal(0, funcs.Open(new FileInfo(Path.Combine(dataDir, "password.zip")), Def.PASS_NONE, false));
            Assert.Equal(3, funcs.CopyTo("a.txt", dir));
            Assert.Equal(4, funcs.CopyTo("missing.txt", dir));
            funcs.Close();
            // Neither failed CopyTo may leave a file behind.
            Assert.False(File.Exists(Path.Combine(dir, "a.txt")));

            // an entry named "../up.txt" is not written outside the chosen folder
            using (ZipArchive zip = ZipFile.Open(Path.Combine(dir, "up.zip"), ZipArchiveMode.Create))
            {
                zip.CreateEntry("../up.txt");
            }
            string sub = Directory.CreateDirectory(Path.Combine(dir, "sub")).FullName;
            // The same ArchFuncs instance is reused after Close to open a second archive.
            Assert.Equal(0, funcs.Open(new FileInfo(Path.Combine(dir, "up.zip")), Def.PASS_NONE, false));
            funcs.SetExtractionOptions(true, true, true, false);
            // Extracting an entry that climbs out of sub returns 1, and nothing appears in sub's
            // parent folder.
            Assert.Equal(1, funcs.CopyTo("../up.txt", sub));
            funcs.Close();
            Assert.False(File.Exists(Path.Combine(dir, "up.txt")));
        }

        [Fact]
        public void EnterAnArchiveListsItsEntriesAndDotDotLeaves()
        {
            string dir = Ui.NewDir();
            makeZip(dir);
            File.Copy(Path.Combine(dataDir, "sample.7z"), Path.Combine(dir, "u.7z"));
            File.Copy(Path.Combine(dataDir, "sample.tar"), Path.Combine(dir, "v.tar"));
            File.Copy(Path.Combine(dataDir, "notime.7z"), Path.Combine(dir, "w.7z"));
            Ui.Run(() =>
            {
                MainForm main = Ui.StartMain(dir);
                FileWindowInfo fw = Ui.FileWin(main);
                // The sort type is read when the archive is entered, so setting it after StartMain
                // still takes effect.
                AppSetting.instance.ArcSortType = Def.ARC_SORT_PATH;
                Ui.CursorTo(main, "t.zip");
                Ui.Key(main, Keys.Enter);
                Assert.Equal(FileWindowInfo.MODE_ARCHIVE, fw.currentMode);
                Assert.Equal(new[] { "a.txt", "dir1/", "dir1/b.txt", "dir1/sub/", "dir1/sub/c.txt", "z.txt" }, Ui.ShownNames(fw));
                Ui.Key(main, Keys.Enter);
                // A second Enter, on the entry where the cursor starts, returns to the folder and
                // puts the cursor back on the archive.
                Assert.Equal(FileWindowInfo.MODE_NORMAL, fw.currentMode);
                Assert.Equal("t.zip", Ui.CursorName(fw));
                foreach (string name in new[] { "u.7z", "v.tar" })
                {
                    Ui.CursorTo(main, name);
                    Ui.Key(main, Keys.Enter);
                    // Both samples hold six entries. Back leaves the archive before the next one
                    // is entered.
                    Assert.Equal(6, Ui.ShownNames(fw).Length);
                    Ui.Key(main, Keys.Back);
                }

                // a folder entry "d" of one letter without a slash, entries without a timestamp
                Ui.CursorTo(main, "w.7z");
                Ui.Key(main, Keys.Enter);
                // The folder entry "d" has no slash and no timestamps, yet it is still listed and
                // the cursor can reach its file.
                Assert.Equal(new[] { "d", "d/x.txt" }, Ui.ShownNames(fw));
                Ui.CursorTo(main, "d/x.txt");
                main.Close();
            });
        }

        [Fact]
        public void CopyEntriesOutWithAndWithoutPathsAndOverwrite()
        {
            string dir = Ui.NewDir();
            makeZip(dir);
            string full = Path.Combine(dir, "full"), flat = Path.Combine(dir, "flat");
            Directory.CreateDirectory(full);
            Ui.MakeFile(flat, "b.txt", "mine");
            string message = null;
            Ui.Run(() =>
            {
                MainForm main = Ui.StartMain(dir);
                AppSetting aSet = AppSetting.instance;
                aSet.ArcSortType = Def.ARC_SORT_PATH;
                Ui.CursorTo(main, "t.zip");
                Ui.Key(main, Keys.Enter);
                Ui.CursorTo(main, "dir1/");
                // Space marks the folder entry dir1/. The copies below extract its contents.
                Ui.Key(main, Keys.Space);
                Ui.Key(main, Keys.Up);

                // With ArcMakeDir on, entries keep their folder paths, so the files land under
                // full/dir1 and full/dir1/sub.
                aSet.ArcMakeDir = true;
                Ui.Expect<Form_SelectFolder>(f =>
                {
                    Assert.Contains("t.zip", Ui.Get<Label>(f, "label_Arc").Text);
                    Ui.Get<ComboBox>(f, "cmb_Folder").Text = full;
                    Ui.Click(f, "btn_OK");
                });
                // Ui.Expect is queued before C because C opens the folder dialog.
                Ui.Key(main, Keys.C);

                aSet.ArcMakeDir = false;
                // With both options off, entries are written flat. The existing b.txt ("mine") is
                // kept, and the summary reports one failure.
                aSet.ArcOverwrite = false;
                Ui.Expect<Form_SelectFolder>(f => { Ui.Get<ComboBox>(f, "cmb_Folder").Text = flat; Ui.Click(f, "btn_OK"); });
                Ui.ExpectMsg(DialogResult.OK, t => message = t);
                Ui.Key(main, Keys.C);
                main.Close();
            });
            Assert.Equal("b!", File.ReadAllText(Path.Combine(full, "dir1/b.txt")));
            Assert.Equal("c!", File.ReadAllText(Path.Combine(full, "dir1/sub/c.txt")));
            Assert.Equal("c!", File.ReadAllText(Path.Combine(flat, "c.txt")));
            Assert.Equal("mine", File.ReadAllText(Path.Combine(flat, "b.txt")));
            Assert.Contains("失敗数 = 1", message);
        }

        [Fact]
        public void EnterOnAnEntryOpensItsExtractedCopy()
        {
            string dir = Ui.NewDir();
            makeZip(dir);
            string opened = Path.Combine(dir, "opened.txt");
            Ui.Run(() =>
            {
                MainForm main = Ui.StartMain(dir);
                // The handler runs the extracted file (%F%) through /bin/cp into opened, so the
                // copy's contents prove which file was launched.
                ExtSetting.instance.items.Add(new ExtSetting.ExtItem { ext = ".txt", program = "/bin/cp", option = "%F% " + opened });
                try
                {
                    Ui.CursorTo(main, "t.zip");
                    Ui.Key(main, Keys.Enter);
                    Ui.CursorTo(main, "z.txt");
                    Ui.Key(main, Keys.Enter);
                    Assert.Equal("z!", Ui.WaitFile(opened));
                }
                finally
                {
                    // ExtSetting.instance is shared, so the handler is removed even if an
                    // assertion fails.
                    ExtSetting.instance.items.Clear();
                }
                main.Close();
            });
            // The extracted copy stays in the temp data folder after the form closes.
            Assert.Equal("z!", File.ReadAllText(Path.Combine(InternalSetting.instance.TempDataPath, "z.txt")));
        }

        [Fact]
        public void BrokenArchiveAndPasswordEntryGiveMessages()
        {
            string dir = Ui.NewDir();
            Ui.MakeFile(dir, "broken.zip", "not a zip");
            File.Copy(Path.Combine(dataDir, "password.zip"), Path.Combine(dir, "secret.zip"));
            List<string> messages = new List<string>();
            Ui.Run(() =>
            {
                MainForm main = Ui.StartMain(dir);
                FileWindowInfo fw = Ui.FileWin(main);
                Ui.CursorTo(main, "broken.zip");
                Ui.ExpectMsg(DialogResult.OK, messages.Add);
                // The broken archive shows an error that ends with code 1, and the window stays in
                // normal mode.
                Ui.Key(main, Keys.Enter);
                Assert.Equal(FileWindowInfo.MODE_NORMAL, fw.currentMode);

                Ui.CursorTo(main, "secret.zip");
                Ui.Key(main, Keys.Enter);
                Ui.CursorTo(main, "a.txt");
                Ui.ExpectMsg(DialogResult.OK, messages.Add);
                // The password archive can be entered and listed, but opening an entry shows the
                // password message instead of extracting.
                Ui.Key(main, Keys.Enter);
                main.Close();
            });
            Assert.StartsWith("圧縮ファイルの展開に失敗しました : 1", messages[0]);
            Assert.Equal("パスワード付きのため閲覧できません", messages[1]);
        }
    }
}
