/*
 * In-memory history lists, each newest first with duplicates moved to the front: cursor item per
 * folder, accessed folders and search strings (both capped at 20), a record for shown-path
 * history, and a cache of folder listings. The three Hist classes are shared singletons.
 * ListHistData is made per owner with its own size limit and time threshold, and re-reads entries
 * through its FileWindowInfo.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace FilerApp
{
    //*************************************************
    // フォルダごとのカーソル位置の履歴
    //*************************************************
    public class HistCursor
    {
        private static HistCursor _instance = new HistCursor();
        public static HistCursor instance
        {
            get { return _instance; }
        }

        // 新しいものが先頭
        private List<KeyValuePair<string, string>> hist = new List<KeyValuePair<string, string>>();

        public string Get(string path)
        {
            // Exact, case-sensitive key match; an unknown folder gives "".
            int index = this.hist.FindIndex(a => a.Key == path);
            return (index == -1) ? "" : this.hist[index].Value;
        }

        public void Set(string path, string name)
        {
            // Removing first keeps one entry per folder and moves it to the front; this list has
            // no size cap.
            this.hist.RemoveAll(a => a.Key == path);
            this.hist.Insert(0, new KeyValuePair<string, string>(path, name));
        }

        // そのドライブで最後に表示したフォルダ (無ければドライブのルート)
        public string GetLatestPath(string drive)
        {
            // Newest first, so the most recently shown folder on that drive wins; the prefix test
            // ignores case, so "C:\" matches "c:\work".
            foreach (KeyValuePair<string, string> item in this.hist)
            {
                if (item.Key.StartsWith(drive, StringComparison.OrdinalIgnoreCase))
                {
                    return item.Key;
                }
            }
            return drive;
        }

        public HistCursor getCopy()
        {
            HistCursor copy = new HistCursor();
            // A separate list, so later Set calls on either object do not affect the other.
            copy.hist.AddRange(this.hist);
            return copy;
        }
    }

    //*************************************************
    // アクセスしたフォルダの履歴
    //*************************************************
    public class HistAccessDir
    {
        private static HistAccessDir _instance = new HistAccessDir();
        public static HistAccessDir instance
        {
            get { return _instance; }
        }

        public const int MAX_NUM = 20;
        private List<string> hist = new List<string>();

        public void Set(string dir)
        {
            // Remove is an exact, case-sensitive match, so only identical paths are merged.
            this.hist.Remove(dir);
            this.hist.Insert(0, dir);
            // After the insert there are at most 21 entries, so dropping index 20 removes the
            // oldest.
            if (this.hist.Count > MAX_NUM)
            {
                this.hist.RemoveAt(MAX_NUM);
            }
        }

        public List<string> Get()
        {
            // A copy, so callers cannot change the history through it.
            return new List<string>(this.hist);
        }
    }

    //*************************************************
    // ファイル検索文字列の履歴
    //*************************************************
    public class HistFindFile
    {
        private static HistFindFile _instance = new HistFindFile();
        public static HistFindFile instance
        {
            get { return _instance; }
        }

        public const int MAX_NUM = 20;
        private List<string> hist = new List<string>();

        public int count
        {
            get { return this.hist.Count; }
        }

        public void Set(string text)
        {
            // Same newest-first, cap-at-20 handling as the folder history.
            this.hist.Remove(text);
            this.hist.Insert(0, text);
            if (this.hist.Count > MAX_NUM)
            {
                this.hist.RemoveAt(MAX_NUM);
            }
        }

        public List<string> Get()
        {
            return new List<string>(this.hist);
        }
    }

    //*************************************************
    // 表示フォルダ履歴の1項目 (mode 0:通常 1:圧縮ファイル 3:検索結果)
    //*************************************************
    public class HistPathData
    {
        public int mode;
        public string path;

        public HistPathData(int mode, string path)
        {
            this.mode = mode;
            this.path = path;
        }
    }

    //*************************************************
    // フォルダ一覧のキャッシュ
    //*************************************************
    public class ListHistData
    {
        private class ListData
        {
            public string path;
            public List<DirectoryInfo> dirs;
            public List<FileInfo> files;
            public long time;       // 一覧取得にかかった時間
        }

        /// <summary>
        /// Largest number of cached folders.
        /// </summary>
        private int maxNum;
        /// <summary>
        /// Minimum load time for a listing to be cached, in whatever unit the caller passes as
        /// time.
        /// </summary>
        private long thTime;
        private FileWindowInfo fileWin;
        private List<ListData> list = new List<ListData>();     // 新しいものが先頭

        public ListHistData(int maxNum, long thTime, FileWindowInfo fileWin)
        {
            this.maxNum = maxNum;
            this.thTime = thTime;
            this.fileWin = fileWin;
        }

        // 取得に時間がかかった一覧(または強制指定)を保持する
        public void add(string path, List<DirectoryInfo> dirs, List<FileInfo> files, long time, bool isForce)
        {
            // The old entry is removed first, so a fast re-read drops a stale listing even if it
            // is not added again. With thTime 500 and time 120, not forced, the entry goes and
            // nothing is stored.
            this.del(path);
            if (!isForce && (time < this.thTime))
            {
                return;
            }
            // The lists are copied so later changes by the caller do not reach the cache.
            this.list.Insert(0, new ListData { path = path, dirs = new List<DirectoryInfo>(dirs), files = new List<FileInfo>(files), time = time });
            if (this.list.Count > this.maxNum)
            {
                // Removing index maxNum drops the oldest entry beyond the limit.
                this.list.RemoveAt(this.maxNum);
            }
        }

        public bool get(string path, out List<DirectoryInfo> dirs, out List<FileInfo> files, out long time)
        {
            ListData data = this.list.Find(a => a.path == path);
            if (data == null)
            {
                dirs = null;
                files = null;
                time = 0L;
                return false;
            }
            // Copies again, so the caller cannot change the cached lists.
            dirs = new List<DirectoryInfo>(data.dirs);
            files = new List<FileInfo>(data.files);
            time = data.time;
            return true;
        }

        // キャッシュ済みのフォルダを読み直す
        public void update(string path)
        {
            ListData data = this.list.Find(a => a.path == path);
            if (data == null)
            {
                return;
            }
            List<FileInfo> files;
            List<DirectoryInfo> dirs;
            long time;
            bool cancel = false;
            // Passes a cancel flag that nothing here sets. When getFileList returns false the old
            // listing is kept, and an update never moves the entry to the front.
            if (this.fileWin.getFileList(new DirectoryInfo(path), out files, out dirs, out time, true, ref cancel))
            {
                data.files = files;
                data.dirs = dirs;
                data.time = time;
            }
        }

        public void del(string path)
        {
            this.list.RemoveAll(a => a.path == path);
        }
    }
}
