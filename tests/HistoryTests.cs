/*
 * Tests the history stores directly, without dialogs. HistCursor keeps a cursor name per folder
 * and a latest folder per drive. HistAccessDir and HistFindFile keep bounded lists with the most
 * recent entry first, and ListHistData caches folder listings. Only the cache test runs inside
 * Ui.Run with a main window, because ListHistData is built with a FileWindowInfo.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace FilerApp.Tests
{
    public class HistoryTests
    {
        [Fact]
        public void HistCursorRemembersTheLatestNamePerFolderAndTheLatestFolderPerDrive()
        {
            HistCursor hist = new HistCursor();
            // A folder that was never set gives an empty string rather than null.
            Assert.Equal("", hist.Get("/a"));
            hist.Set("/a", "x");
            hist.Set("/b", "y");
            hist.Set("/a", "z");
            Assert.Equal("z", hist.Get("/a"));
            // The latest folder for "/" is /a, the one set last. A drive that was never seen gives
            // back the drive itself.
            Assert.Equal("/a", hist.GetLatestPath("/"));
            Assert.Equal(@"Q:\", hist.GetLatestPath(@"Q:\"));

            // a copy (child windows) does not disturb the original
            HistCursor copy = hist.getCopy();
            copy.Set("/a", "other");
            Assert.Equal("z", hist.Get("/a"));
            Assert.Equal("other", copy.Get("/a"));
        }

        [Fact]
        public void HistoryListsAreMostRecentFirstWithoutRepeatsAndBounded()
        {
            HistAccessDir dirs = new HistAccessDir();
            HistFindFile finds = new HistFindFile();
            for (int i = 0; i < 30; i++)
            {
                dirs.Set("/d" + i);
                finds.Set("f" + i);
            }
            // Setting /d25 again moves it to the front instead of adding a second copy. Of the 30
            // names, only MAX_NUM remain.
            dirs.Set("/d25");
            finds.Set("f25");
            Assert.Equal(HistAccessDir.MAX_NUM, dirs.Get().Count);
            Assert.Equal(new[] { "/d25", "/d29", "/d28" }, dirs.Get().Take(3));
            Assert.Single(dirs.Get(), "/d25");
            Assert.Equal(HistFindFile.MAX_NUM, finds.count);
            Assert.Equal(new[] { "f25", "f29", "f28" }, finds.Get().Take(3));
        }

        [Fact]
        public void ListCacheKeepsSlowOrForcedListingsAndRereadsOnUpdate()
        {
            string dir = Ui.NewDir();
            Ui.MakeFile(dir, "a.txt");
            Ui.Run(() =>
            {
                MainForm main = Ui.StartMain(dir);
                ListHistData cache = new ListHistData(2, 100, Ui.FileWin(main));
                List<DirectoryInfo> dirs;
                List<FileInfo> files;
                long time;
                List<FileInfo> one = new List<FileInfo> { new FileInfo(Path.Combine(dir, "a.txt")) };

                cache.add("/fast", new List<DirectoryInfo>(), one, 10, false);
                // A listing that took 10, under the limit of 100, is not kept unless forced, as
                // the next add is.
                Assert.False(cache.get("/fast", out dirs, out files, out time));
                cache.add("/forced", new List<DirectoryInfo>(), one, 10, true);
                Assert.True(cache.get("/forced", out dirs, out files, out time));
                files.Clear();
                // Clearing the list that get returned leaves the cached entry whole.
                Assert.True(cache.get("/forced", out dirs, out files, out time));
                Assert.Single(files);

                // bounded: the oldest goes
                cache.add(dir, new List<DirectoryInfo>(), one, 500, false);
                cache.add("/third", new List<DirectoryInfo>(), one, 500, false);
                Assert.False(cache.get("/forced", out dirs, out files, out time));
                Assert.True(cache.get(dir, out dirs, out files, out time));
                Assert.Equal(500, time);

                // update reads the folder again
                Ui.MakeFile(dir, "b.txt");
                // update reads dir again, so b.txt, made after the entry was cached, appears in
                // it.
                cache.update(dir);
                Assert.True(cache.get(dir, out dirs, out files, out time));
                Assert.Equal(new[] { "a.txt", "b.txt" }, files.Select(f => f.Name).OrderBy(n => n));

                cache.del(dir);
                Assert.False(cache.get(dir, out dirs, out files, out time));
                main.Close();
            });
        }
    }
}
