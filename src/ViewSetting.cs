/*
 * A single shared object holds the default look of the file list: text and drive-badge colors, a
 * monospace font, selection and folder marks with their widths, column limits, dialog offsets, and
 * sort and single-column options. All values are public fields set by their initializers, and
 * nothing here reads or writes them to disk.
 */
using System;
using System.Drawing;
using System.IO;

namespace FilerApp
{
    //*************************************************
    // 表示設定 (既定値のみ、保存しない)
    //*************************************************
    public class ViewSetting
    {
        /// <summary>
        /// The instance is created once, when the class is first used. Every caller of instance
        /// gets this same object, so a change to one of its fields is seen by all of them.
        /// </summary>
        private static ViewSetting _instance = new ViewSetting();
        public static ViewSetting instance
        {
            get { return _instance; }
        }

        // 色
        public Color colBack = Color.Black;
        public Color colSelect = Color.Yellow;
        public Color colFileNormal = Color.White;
        public Color colFileDir = Color.Cyan;
        public Color colFileSystem = Color.Magenta;
        public Color colFileHide = Color.Gray;
        public Color colFileRead = Color.LightGreen;

        // ドライブバッジ
        public bool drvBadgeEnable = true;
        public Color colDrvFix = Color.LimeGreen;
        public Color colDrvNetwork = Color.Orange;
        public Color colDrvRemovable = Color.DodgerBlue;
        public Color colDrvCdrom = Color.Red;

        // ファイル一覧のフォント (等幅)
        public string itemFontName = (Environment.OSVersion.Platform == PlatformID.Win32NT) ? "ＭＳ ゴシック" : "IPAGothic";
        public int itemFontSize = 12;

        // マーク / 桁数 (半角文字単位)
        public string selMark = "* ";
        /// <summary>
        /// This width equals the length of the default selMark "* ", which is 2.
        /// </summary>
        public int markLen = 2;
        public string dirMark = Path.DirectorySeparatorChar.ToString();
        /// <summary>
        /// This width equals the length of the one-character separator in dirMark.
        /// </summary>
        public int dirMarkLen = 1;
        public int itemLenMax = 32;
        public int extLenMax = 6;
        public int filesPadTop = 4;

        // ダイアログ表示位置のオフセット
        public int ofstX = 40;
        public int ofstY = 40;

        // 並び順 / 1列表示
        public int fileSortType = Def.SORT_NAME;
        public bool singleColUse = false;
        public int singleColHideItem = 0;
    }
}
