/*
 * Maps file extensions to an external program, an option string and a working folder, kept as one
 * shared object loaded from ExtSetting.xml in the base directory. Get finds a file's entry by
 * extension, ignoring case, and builds the program path, argument string and folder to launch
 * with. An extension with no entry gives three empty strings, so callers test program for empty.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace FilerApp
{
    //*************************************************
    // 拡張子ごとの関連付け (ExtSetting.xml)
    //*************************************************
    public class ExtSetting
    {
        private static ExtSetting _instance = new ExtSetting();
        public static ExtSetting instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// One association. ext keeps its leading dot because it is compared directly with
        /// FileInfo.Extension.
        /// </summary>
        public class ExtItem
        {
            public string ext = "";         // 拡張子 (ドット付)
            public string program = "";     // 実行プログラム
            public string option = "";      // オプション (%F% はファイル名)
            public string workDir = "";     // 作業フォルダ
        }

        public List<ExtItem> items = new List<ExtItem>();

        public static void Load()
        {
            Def.LoadData(ref _instance, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ExtSetting.xml"));
        }

        //*************************************************
        // 関連付けの取得 (未登録は program = "")
        //*************************************************
        public void Get(FileInfo file, out string program, out string arguments, out string folder)
        {
            program = "";
            arguments = "";
            folder = "";
            // Find returns the first match, so when an extension appears twice the earlier entry
            // wins; an entry ".TXT" matches "a.txt".
            ExtItem item = this.items.Find(a => a.ext.Equals(file.Extension, StringComparison.OrdinalIgnoreCase));
            if (item == null)
            {
                return;
            }
            string name = file.FullName;
            // A path containing a space is wrapped in double quotes so it reaches the program as
            // one argument: C:\My Docs\a.txt becomes "C:\My Docs\a.txt".
            if (name.Contains(" "))
            {
                name = "\"" + name + "\"";
            }
            // With %F% every occurrence is replaced by the name, so "-r %F%" gives "-r name".
            // Without it the name comes first, followed by a space and the options, or stands
            // alone when the options are empty.
            if (item.option.Contains("%F%"))
            {
                arguments = item.option.Replace("%F%", name);
            }
            else if (item.option.Length != 0)
            {
                arguments = name + " " + item.option;
            }
            else
            {
                arguments = name;
            }
            program = item.program;
            folder = item.workDir;
        }
    }
}
