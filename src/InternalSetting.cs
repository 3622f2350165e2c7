/*
 * Holds one shared set of tuning values, remembered rename inputs and references to the main
 * window, reached through the static instance property. Thresholds and times are in milliseconds.
 * The main window stores itself and its file window here when it is constructed, so other code can
 * reach them through this object.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace FilerApp
{
    //*************************************************
    // 内部設定 (しきい値・時間はミリ秒)
    //*************************************************
    public class InternalSetting
    {
        private static InternalSetting _instance = new InternalSetting();
        public static InternalSetting instance
        {
            get { return _instance; }
        }

        // 起動からの経過時間
        public Stopwatch totalTime = Stopwatch.StartNew();

        public int TH_IsExistTimeout = 1000;            // フォルダ存在確認のタイムアウト
        public long TH_NoRefreshAfterCopy = 1000;       // これより一覧取得が遅いフォルダはコピー後に再読込しない
        public int ListHistoryNum = 20;                 // 一覧キャッシュのフォルダ数
        public long ListHistoryUseThTime = 500;         // これより一覧取得が遅いフォルダはキャッシュを使う
        public int GetListCancelDlgShowTime = 1000;     // 一覧取得でキャンセル画面を出すまでの時間
        public int CollectFilesCancelTime = 1000;       // 対象収集でキャンセル画面を出すまでの時間
        public int CollectFilesUpdateTime = 200;        // 対象収集中の表示更新間隔
        public int MaxBackNum = 30;                     // 表示フォルダ履歴の最大数

        // 実行ファイルの拡張子
        public string ExecFileExts = ".EXE;.BAT;.CMD;.COM";

        // 連番リネームの前回入力
        public string RenameNumName = "";
        public int RenameNumStartNum = 1;
        public int RenameNumDigit = 3;
        public int RenameNumAddPos = 0;
        public bool RenameNumCheck = true;

        // メインウィンドウ
        public MainForm baseWin = null;
        public FileWindowInfo baseFileWin = null;

        // 圧縮ファイルからの一時取り出し先
        public string TempDataPath
        {
            // Each read rebuilds the path under the user's temp folder and creates that folder.
            // CreateDirectory does nothing when the folder already exists, so callers can write
            // into the returned path at once.
            get
            {
                string path = Path.Combine(Path.GetTempPath(), "ValriZo");
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }
}
