/*
 * Holds the application-wide settings as one shared object that is read from and written to
 * AppSetting.xml in the application base directory through Def.LoadData and Def.SaveData. The
 * public fields start at the defaults written beside them. Load is static and works on the shared
 * field, while Save is an instance method that writes whichever object it is called on. ArcExts
 * turns the four archive-type flags into a list of extensions.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace FilerApp
{
    //*************************************************
    // アプリ設定 (AppSetting.xml に保存)
    //*************************************************
    public class AppSetting
    {
        /// <summary>
        /// The shared object; it holds the field defaults until Load runs.
        /// </summary>
        private static AppSetting _instance = new AppSetting();
        public static AppSetting instance
        {
            get { return _instance; }
        }

        public static string filePath
        {
            // Built from the application base directory on each access, so the file is found
            // beside the executable whatever the current working directory is.
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AppSetting.xml"); }
        }

        // デフォルトビューワ / エディタ
        public bool isUseDefViewer = false;
        public string ViewerPath = "";
        public string ViewerOption = "";
        public bool isVierwerOpEdit = false;
        public string EditorPath = "";
        public string EditorOption = "";
        public bool isEditorOpEdit = false;

        // ファイル上書き時のデフォルト設定
        public int OverWriteType = Def.OVERWRITE_TYPE_TIMESTAMP;
        public int OverWriteMode = Def.OVERWRITE_MODE_EACH;
        public int OverWriteAttr = Def.OVERWRITE_ATTR_EACH;

        // ファイル移動時の動作 (true:直接移動 / false:コピー後に削除)
        public bool isDirectMove = true;

        // 圧縮ファイル
        public bool ArcExtZip = true;
        public bool ArcExtRar = true;
        public bool ArcExt7z = true;
        public bool ArcExtTar = true;
        public bool ArcMakeDir = true;
        public bool ArcOverwrite = true;
        public int ArcSortType = Def.ARC_SORT_NONE;

        // ドラッグ＆ドロップ ドロップ位置
        public int DropTargetPos = Def.DRAGDROP_TARGET_CENTER;

        // ファイル検索対象 (前回設定はFindTargetPreSettingに保持)
        public int FindTargetSetting = Def.FIND_PREV_SET;
        public bool FindTargetPreSetting = true;

        //*************************************************
        // 読込 / 保存
        //*************************************************
        public static void Load()
        {
            // The field is passed by reference so LoadData can put a new object in its place; a
            // reference to instance taken before Load could then point to the previous object.
            Def.LoadData(ref _instance, filePath);
        }

        public void Save()
        {
            Def.SaveData(this, filePath);
        }

        // 有効な圧縮ファイルの拡張子一覧 (大文字・ドット付)
        public List<string> ArcExts()
        {
            // The order of the checks sets the list order: .ZIP, .RAR, .7Z, .TAR. With every flag
            // off the result is an empty list, not null.
            List<string> exts = new List<string>();
            if (this.ArcExtZip)
            {
                exts.Add(".ZIP");
            }
            if (this.ArcExtRar)
            {
                exts.Add(".RAR");
            }
            if (this.ArcExt7z)
            {
                exts.Add(".7Z");
            }
            if (this.ArcExtTar)
            {
                exts.Add(".TAR");
            }
            return exts;
        }
    }
}
