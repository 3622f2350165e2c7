/*
 * Lists and extracts the entries of archive files. Listing .zip files goes through
 * System.IO.Compression, while every other format, and all extraction, goes through SharpCompress.
 * GetFileListInArc is static and self-contained: it opens the archive, wraps each entry in an
 * ArcItem, closes it, sorts and appends. Extraction is stateful: Open keeps one IArchive,
 * SetExtractionOptions may replace the options, CopyTo extracts by key, and Close disposes the
 * archive. Outcomes are reported through the RET_ codes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using SharpCompress.Archives;
using SharpCompress.Common;
using SharpCompress.Readers;

namespace FilerApp
{
    //*************************************************
    // 圧縮ファイルの一覧取得・取り出し
    //   戻り値 0:成功 1:読込失敗 2:ファイルなし 3:パスワード付き
    //          4:項目なし 5:既存ファイルあり(上書きしない)
    //*************************************************
    public class ArchFuncs
    {
        public const int RET_OK = 0;
        public const int RET_ERROR = 1;
        public const int RET_NOFILE = 2;
        public const int RET_CRYPT = 3;
        public const int RET_NOENTRY = 4;
        public const int RET_EXIST = 5;

        /// <summary>
        /// Held between Open and Close; null means nothing is open, which CopyTo reports as
        /// RET_ERROR.
        /// </summary>
        private IArchive archive;
        /// <summary>
        /// writeEntry reads ExtractFullPath and Overwrite itself and also passes the whole object
        /// to WriteToFile.
        /// </summary>
        private ExtractionOptions options = new ExtractionOptions();

        // 項目名の文字コード (UTF-8フラグの無いものはShift_JIS)
        private static Encoding nameEncoding
        {
            // Looked up on each access; both the zip listing and openArchive use it for entry
            // names.
            get { return Encoding.GetEncoding("Shift_JIS"); }
        }

        //*************************************************
        // 圧縮ファイル内の一覧取得
        //*************************************************
        public static int GetFileListInArc(FileInfo arcFile, int sortType, ref List<ArcItem> items)
        {
            // A missing file returns before anything is opened, leaving items untouched.
            if (!File.Exists(arcFile.FullName))
            {
                return RET_NOFILE;
            }
            List<ArcItem> list = new List<ArcItem>();
            // Any failure while opening or reading returns RET_ERROR; entries read so far sit only
            // in list, so items stays unchanged.
            try
            {
                // The extension check ignores case, so ".ZiP" also goes to ZipFile; anything else
                // relies on SharpCompress detecting the format.
                if (arcFile.Extension.ToUpper() == ".ZIP")
                {
                    using (ZipArchive zip = ZipFile.Open(arcFile.FullName, ZipArchiveMode.Read, nameEncoding))
                    {
                        foreach (ZipArchiveEntry entry in zip.Entries)
                        {
                            list.Add(new ArcItem(entry));
                        }
                    }
                }
                else
                {
                    using (IArchive arc = openArchive(arcFile))
                    {
                        foreach (IArchiveEntry entry in arc.Entries)
                        {
                            list.Add(new ArcItem(entry));
                        }
                    }
                }
            }
            catch (Exception)
            {
                return RET_ERROR;
            }

            // Any other sortType keeps the archive's own entry order.
            switch (sortType)
            {
                case Def.ARC_SORT_PATH:
                    list = list.OrderBy(a => a.path + a.body + a.ext, StringComparer.OrdinalIgnoreCase).ToList();
                    break;
                case Def.ARC_SORT_DIR:
                    // Folders first, then by file name, then by path, so files with the same name
                    // in different folders end up next to each other.
                    list = list.OrderBy(a => a.isDir ? 0 : 1).ThenBy(a => a.body + a.ext, StringComparer.OrdinalIgnoreCase).ThenBy(a => a.path, StringComparer.OrdinalIgnoreCase).ToList();
                    break;
            }
            // Appends rather than replaces, so a caller passing a non-empty list keeps its earlier
            // items.
            items.AddRange(list);
            return RET_OK;
        }

        private static IArchive openArchive(FileInfo arcFile)
        {
            ReaderOptions ro = new ReaderOptions();
            ro.ArchiveEncoding = new ArchiveEncoding { Default = nameEncoding };
            return ArchiveFactory.Open(arcFile, ro);
        }

        //*************************************************
        // 取り出し用に開く (passMode: Def.PASS_NONE のみ、パスワード付きは CopyTo が RET_CRYPT を返す / reserved: 未使用)
        //*************************************************
        public int Open(FileInfo arcFile, int passMode, bool reserved)
        {
            // Any previously open archive is disposed first; a failed Open leaves the field null.
            this.Close();
            if (!File.Exists(arcFile.FullName))
            {
                return RET_NOFILE;
            }
            try
            {
                // passMode and reserved have no effect here.
                this.archive = openArchive(arcFile);
            }
            catch (Exception)
            {
                return RET_ERROR;
            }
            return RET_OK;
        }

        // 取り出し設定 (相対Pathも復元, 上書き, 日時を保持, 属性を保持)
        public void SetExtractionOptions(bool extractFullPath, bool overwrite, bool preserveFileTime, bool preserveAttributes)
        {
            this.options = new ExtractionOptions
            {
                ExtractFullPath = extractFullPath,
                Overwrite = overwrite,
                PreserveFileTime = preserveFileTime,
                PreserveAttributes = preserveAttributes
            };
        }

        //*************************************************
        // 項目を destDir に取り出す (フォルダはその配下すべて)
        //*************************************************
        public int CopyTo(string key, string destDir)
        {
            if (this.archive == null)
            {
                return RET_ERROR;
            }
            // Keys are compared with forward slashes, so "dir\sub" matches an entry stored as
            // "dir/sub".
            string norm = key.Replace('\\', '/');
            // Key "dir" or "dir/" gives prefix "dir/", which matches "dir/a.txt" but not
            // "dir2/a.txt". The comparison is ordinal, so case must match.
            string prefix = norm.TrimEnd('/') + "/";
            List<IArchiveEntry> entries = new List<IArchiveEntry>();
            foreach (IArchiveEntry entry in this.archive.Entries)
            {
                string k = entry.Key.Replace('\\', '/');
                if (k == norm || k.StartsWith(prefix, StringComparison.Ordinal))
                {
                    entries.Add(entry);
                }
            }
            if (entries.Count == 0)
            {
                return RET_NOENTRY;
            }
            // Every matched entry is attempted, but only the first failure code is kept; RET_EXIST
            // followed by RET_CRYPT returns RET_EXIST.
            int ret = RET_OK;
            foreach (IArchiveEntry entry in entries)
            {
                int r = this.writeEntry(entry, destDir);
                if (r != RET_OK && ret == RET_OK)
                {
                    ret = r;
                }
            }
            return ret;
        }

        private int writeEntry(IArchiveEntry entry, string destDir)
        {
            // Dropping the trailing slash gives folder entries a last name segment for
            // Path.GetFileName.
            string k = entry.Key.Replace('\\', '/').TrimEnd('/');
            // Without ExtractFullPath, "a/b/c.txt" is written as c.txt directly in destDir.
            string dest = this.options.ExtractFullPath ? Path.Combine(destDir, k.Replace('/', Path.DirectorySeparatorChar)) : Path.Combine(destDir, Path.GetFileName(k));
            try
            {
                // destDir の外 (".." や絶対パスの項目名) には取り出さない
                string root = Path.GetFullPath(destDir).TrimEnd(Path.DirectorySeparatorChar);
                string full = Path.GetFullPath(dest);
                // Appending the separator stops "C:\out2\x" from passing as inside root "C:\out".
                if ((full != root) && !full.StartsWith(root + Path.DirectorySeparatorChar, StringComparison.Ordinal))
                {
                    return RET_ERROR;
                }
            }
            catch (Exception)
            {
                return RET_ERROR;
            }
            if (entry.IsDirectory)
            {
                // Without ExtractFullPath, folder entries create nothing yet still count as
                // success.
                if (this.options.ExtractFullPath)
                {
                    Directory.CreateDirectory(dest);
                }
                return RET_OK;
            }
            // Tested after the folder case, so folder entries in an encrypted archive still
            // succeed.
            if (entry.IsEncrypted)
            {
                return RET_CRYPT;
            }
            if (File.Exists(dest) && !this.options.Overwrite)
            {
                return RET_EXIST;
            }
            try
            {
                // Creates parent folders, which are needed when the archive has no folder entries
                // or they were skipped.
                Directory.CreateDirectory(Path.GetDirectoryName(dest));
                entry.WriteToFile(dest, this.options);
            }
            catch (Exception)
            {
                return RET_ERROR;
            }
            return RET_OK;
        }

        public void Close()
        {
            if (this.archive != null)
            {
                this.archive.Dispose();
                // Cleared so a second Close, or a later CopyTo, sees no archive.
                this.archive = null;
            }
        }
    }
}
