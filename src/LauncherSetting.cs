/*
 * Keeps the launcher entries, each a program with arguments and a working folder, loaded from
 * LauncherSetting.xml beside the executable. The main window rebuilds its launcher menu from items
 * and starts the chosen program through Def.execProgram.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace FilerApp
{
    //*************************************************
    // ランチャーリスト (LauncherSetting.xml)
    //*************************************************
    public class LauncherSetting
    {
        private static LauncherSetting _instance = new LauncherSetting();
        public static LauncherSetting instance
        {
            get { return _instance; }
        }

        public class LauncherItem
        {
            public string name = "";        // 表示名
            public string path = "";        // 実行プログラム
            public string option = "";      // オプション
            public string workDir = "";     // 作業フォルダ (空なら表示中のフォルダ)
        }

        public List<LauncherItem> items = new List<LauncherItem>();

        public static void Load()
        {
            // The shared field is passed by reference so the loader can put the loaded object in
            // its place.
            Def.LoadData(ref _instance, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LauncherSetting.xml"));
        }
    }
}
