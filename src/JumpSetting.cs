/*
 * Keeps the jump list as a tree of entries loaded from JumpSetting.xml beside the executable. A
 * group entry uses path as its label and holds child entries. The main window hands its jump menu
 * to the file window, which shows these entries.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace FilerApp
{
    //*************************************************
    // ジャンプリスト (JumpSetting.xml)
    //*************************************************
    public class JumpSetting
    {
        private static JumpSetting _instance = new JumpSetting();
        public static JumpSetting instance
        {
            get { return _instance; }
        }

        public class JumpItem
        {
            public string key = "";         // ショートカットキー
            public string path = "";        // 移動先 (グループでは表示名)
            public bool isDir = false;      // グループ (items がサブメニュー)
            public List<JumpItem> items = new List<JumpItem>();
        }

        public List<JumpItem> items = new List<JumpItem>();

        public static void Load()
        {
            // The shared field is passed by reference so the loader can put the loaded object in
            // its place.
            Def.LoadData(ref _instance, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "JumpSetting.xml"));
        }
    }
}
