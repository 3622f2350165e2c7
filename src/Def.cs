/*
 * Shared constants, Win32 calls and helpers for the filer's forms. Integer constant groups encode
 * sort keys, list refresh modes, search and overwrite options, and the numbered commands that
 * funcList pairs with display names. LoadData and SaveData read and write settings as XML.
 * execProgram starts external programs and uses getShortPath to shorten long paths. IsExist checks
 * a path on a worker thread, so a slow location returns false instead of blocking past a timeout.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Media;
using SharpCompress.Archives.Rar;
using SharpCompress.Archives.GZip;
using SharpCompress.Archives.Zip;
using SharpCompress.Archives.Tar;
using SharpCompress.Archives.SevenZip;
using SharpCompress.Common;
using SharpCompress.Readers;
using SharpCompress.Writers;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Diagnostics;
using System.ComponentModel.Design;

namespace FilerApp
{
    internal static class Def
    {
        /// <summary>
        /// The low four bits (SORT_MASK) hold one sort key and the higher bits are flags; for
        /// example SORT_SIZE | SORT_FLAG_REV is 0b1_0010 (18), and 18 &amp; SORT_MASK gives back 2,
        /// the size key.
        /// </summary>
        public const int SORT_NAME = 0;
        public const int SORT_EXT = 1;
        public const int SORT_SIZE = 2;
        public const int SORT_DATE = 3;
        public const int SORT_MASK = 0b1111;
        public const int SORT_FLAG_REV = 0b1_0000;
        public const int SORT_FLAG_ATTR = 0b10_0000;

        public const int LIST_NOUPDATE = 0;
        public const int LIST_HIST_TIME = 1;
        public const int LIST_HIST_FORCE = 2;
        public const int LIST_GET_FORCE = 3;

        public const int ATTR_SYSTEM = 0;
        public const int ATTR_HIDDEN = 1;
        public const int ATTR_READONLY = 2;
        public const int ATTR_NORMAL = 3;

        public const int PASS_NONE = 0;
        public const int PASS_EACH = 1;
        public const int PASS_ALL = 2;

        /// <summary>
        /// FIND_TGT_* reuse the values 0 to 2 of the folder options, so an int alone does not show
        /// which group it belongs to.
        /// </summary>
        public const int FIND_SUBFOLDER = 0;
        public const int FIND_CURFOLDER = 1;
        public const int FIND_PREV_SET = 2;
        public const int FIND_TGT_FD = 0;
        public const int FIND_TGT_F = 1;
        public const int FIND_TGT_D = 2;

        public const int ARC_SORT_NONE = 0;
        public const int ARC_SORT_PATH = 1;
        public const int ARC_SORT_DIR = 2;

        /// <summary>
        /// FUNC_UNKNOWN is 255, outside the 0 to 35 range of the real commands, and funcList labels
        /// it as none.
        /// </summary>
        public const int FUNC_UNKNOWN = 255;
        public const int FUNC_EXIT = 0;
        public const int FUNC_CHANGE_DRIVE = 1;
        public const int FUNC_CHANGE_SORT = 2;
        public const int FUNC_CHANGE_DIR = 3;
        public const int FUNC_MAKE_DIR = 4;
        public const int FUNC_RENAME = 5;
        public const int FUNC_COPY = 6;
        public const int FUNC_DELETE = 7;
        public const int FUNC_CHANGE_ATTR = 8;
        public const int FUNC_CHANGE_DATE = 9;
        public const int FUNC_MOVE = 10;
        public const int FUNC_SHOW_JUMP = 11;
        public const int FUNC_FILE_EXEC = 12;
        public const int FUNC_SHOW_LAUNCHER = 13;
        public const int FUNC_COPY_PATH = 14;
        public const int FUNC_COPY_UNCPATH = 15;
        public const int FUNC_GOTO_ROOTDIR = 16;
        public const int FUNC_ALL_SELECT = 17;
        public const int FUNC_GOTO_PARENT = 18;
        public const int FUNC_ONE_SELECT = 19;
        public const int FUNC_OPEN_EDITOR = 20;
        public const int FUNC_OPEN_VIEWER = 21;
        public const int FUNC_MAKE_ZIP = 22;
        public const int FUNC_INC_SEARCH = 23;
        public const int FUNC_NEW_WINDOW = 24;
        public const int FUNC_GOTO_BACK = 25;
        public const int FUNC_GOTO_NEXT = 26;
        public const int FUNC_DRAG_DROP = 27;
        public const int FUNC_SEARCH_FILE = 28;
        public const int FUNC_RELOAD = 29;
        public const int FUNC_ALL_SELECT_FILE = 30;
        public const int FUNC_PICT_VIEWER = 31;
        public const int FUNC_SHOW_PROPERTY = 32;
        public const int FUNC_COPY_ALLNAME = 33;
        public const int FUNC_CHANGE_COLUMN = 34;
        public const int FUNC_SWITCH_WINDOW = 35;

        public const int LAY_MARGIN_COMP = 2;
        public const int LAY_MARGIN_TXT_Y = 6;
        public const int LAY_MARGIN_WIN_X = 10;
        public const int LAY_DRVBTN_X = 6;
        public const int LAY_DRVBTN_Y = 2;
        public const int LAY_LAUNCH_WIN_X = 10;
        public const int LAY_LAUNCH_WIN_Y = 10;

        /// <summary>
        /// The three groups use separate ranges (types 0 to 7, modes 100 to 102, attributes 200 to
        /// 202), so a value from one group never equals a value from another.
        /// </summary>
        public const int OVERWRITE_TYPE_UNKNOWN = 0;
        public const int OVERWRITE_TYPE_TIMESTAMP = 1;
        public const int OVERWRITE_TYPE_ALWAYS = 2;
        public const int OVERWRITE_TYPE_NO = 3;
        public const int OVERWRITE_TYPE_FROM_RENAME = 4;
        public const int OVERWRITE_TYPE_FROM_NUMBER = 5;
        public const int OVERWRITE_TYPE_TO_RENAME = 6;
        public const int OVERWRITE_TYPE_TO_NUMBER = 7;
        public const int OVERWRITE_MODE_UNKNOWN = 100;
        public const int OVERWRITE_MODE_SAME = 101;
        public const int OVERWRITE_MODE_EACH = 102;
        public const int OVERWRITE_ATTR_UNKNOWN = 200;
        public const int OVERWRITE_ATTR_SAME = 201;
        public const int OVERWRITE_ATTR_EACH = 202;

        public const int DRAGDROP_TARGET_CENTER = 1;
        public const int DRAGDROP_TARGET_TITLE = 2;
        
        /// <summary>
        /// Length above which execProgram passes short paths, and the buffer size given to
        /// GetShortPathName.
        /// </summary>
        public const int PATH_MAX_LEN = 260;

        public const string LONGPATH_LOCAL = @"\\?\";    // ローカルドライブに対する拡張表現
        public const string LONGPATH_NET = @"\\?\UNC\";  // ネットワークパスに対する拡張表現

        public const int IMG_VIEW_ZOOM_AUTO = 0;
        public const int IMG_VIEW_ZOOM_FIT = 1;
        public const int IMG_VIEW_ZOOM_REAL = 2;

        public const int LIST_SCROLL_TH = 3;

        /// <summary>
        /// Attribute id that DisableRoundCorner passes to DwmSetWindowAttribute.
        /// </summary>
        private const int DWMWA_WINDOW_CORNER_PREFERENCE = 33;

        //*************************************************
        // ウィンドウ属性を設定
        //*************************************************
        [DllImport("dwmapi.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern int DwmSetWindowAttribute(
            IntPtr hwnd, int attr, ref int attrValue, int attrSize
            );

        //*************************************************
        // DPI 設定を取得
        //*************************************************
        [DllImport("user32.dll")]
        private static extern uint GetDpiForWindow(IntPtr hWnd);
       
        [DllImport("User32.dll")]
        private static extern uint GetDpiForSystem();

        [DllImport("kernel32.dll")]
        private static extern int GetShortPathName(
            string longPath,
            System.Text.StringBuilder shortPathBuffer,
            int bufferSize
        );

        /// <summary>
        /// Selectors for the type argument of IsExist; any value other than DIR is checked as a
        /// file.
        /// </summary>
        public const int DIR = 0;
        public const int FILE = 1;

        //*************************************************
        // XMLデータ読み込み
        //*************************************************
        public static bool LoadData<T>(ref T data, string path)
        {
            // A missing file returns false and leaves data untouched. A deserialization error
            // propagates after the reader is closed, and data is still unchanged because it is
            // assigned only after success.
            if(File.Exists(path))
            {
                StreamReader sr = new StreamReader(path);

                XmlSerializer s = new XmlSerializer(typeof(T));
                T tmp;
                try
                {
                    tmp = (T)s.Deserialize(sr);
                }
                finally
                {
                    sr.Close();
                }

                data = tmp;

                return true;
            }

            return false;
        }

        //*************************************************
        // XMLデータ書き込み
        //*************************************************
        public static void SaveData<T>(T data, string path)
        {
            // StreamWriter creates or overwrites the file before serialization starts; the finally
            // block closes it even if Serialize throws.
            StreamWriter sw = new StreamWriter(path);

            XmlSerializer s = new XmlSerializer(typeof(T));

            try
            {
                s.Serialize(sw, data);
            }
            finally
            {
                sw.Close();
            }
        }

        //*************************************************
        //  ディレクトリ名修正
        //*************************************************
        public static void modifyPathStr(ref string pathStr)
        {
            // Only a full name ending in a colon is rewritten, so "D:" becomes "D:\" and names the
            // root. Any other input is left exactly as passed, not replaced by its full name.
            var tmpDir = new DirectoryInfo(pathStr);
            string tmpStr = tmpDir.FullName;

            if(tmpStr.EndsWith(":"))
            {
                pathStr = tmpStr + Path.DirectorySeparatorChar;
            }
        }

		//** ウィンドウの角の丸めを無効とする
		public static void DisableRoundCorner(IntPtr hWnd)
		{
			var os = Environment.OSVersion;
			// A major version of 10 with build 22000 or higher marks Windows 11; older systems
			// make no call. Any exception from the native call is swallowed and its result is
			// ignored, so a failure leaves the default corners.
			if (os.Platform == PlatformID.Win32NT && os.Version.Major == 10 && os.Version.Build >= 22000)
			{
				// Windows 11
				int value = 1;
				try
				{
					DwmSetWindowAttribute(hWnd, DWMWA_WINDOW_CORNER_PREFERENCE, ref value, Marshal.SizeOf(value));
				}
				catch
				{
				}
			}
		}

		//*************************************************
		// DPI 設定を取得
		//*************************************************
		public static int getDPI(IntPtr hWnd)
        {
            return (int)GetDpiForWindow(hWnd);
        }
    
        public static int getSystemDPI()
        {
            return (int)GetDpiForSystem();
        }

        /// <summary>
        /// Asks GetShortPathName for the short form of longPath into a PATH_MAX_LEN character
        /// buffer and returns the buffer's contents.
        /// </summary>
        public static string getShortPath(string longPath)
        {
            int size = PATH_MAX_LEN;
            System.Text.StringBuilder shortPath = new System.Text.StringBuilder(size);
            GetShortPathName(longPath, shortPath, size);

            return shortPath.ToString();
        }

        /// <summary>
        /// Paths longer than PATH_MAX_LEN are swapped for their short form. workDir is applied only
        /// when not blank, and option must not be null; an empty string means no arguments. Shell
        /// execution lets documents open in their associated program. A start failure is shown in a
        /// message box owned by form and null is returned, so callers must check for null.
        /// </summary>
        public static Process execProgram(Form form, string execPath,  string option, string workDir)	
		{
			ProcessStartInfo processInfo = new ProcessStartInfo();

			if(execPath.Length > PATH_MAX_LEN)
			{
				processInfo.FileName = Def.getShortPath(execPath);
			} else {
				processInfo.FileName = execPath;
			}
			
			if(!string.IsNullOrWhiteSpace(workDir))
			{
				if(workDir.Length > PATH_MAX_LEN)
				{
					processInfo.WorkingDirectory = Def.getShortPath(workDir);
				} else {
					processInfo.WorkingDirectory = workDir;
				}
			}

			if(option.Length != 0)
			{
				processInfo.Arguments = option;
			}

			processInfo.UseShellExecute = true;

			Process proc = null;
			try
			{
				proc = Process.Start(processInfo);
			}
			catch(Exception exp)
			{
				FilerApp.Form_MsgBox.Show(form, exp.Message, "プロセス実行エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return null;
			}

			return proc;
		}

		/// <summary>
		/// The caller waits at most waitMs milliseconds (1000 by default) for the check on a
		/// separate thread. If the thread has not finished by then, the path is reported as missing
		/// and the thread is aborted, so an unreachable path yields false instead of a hang.
		/// </summary>
		public static bool IsExist(int type, string path, int waitMs = 1000)
		{
			bool exists = true;

			Thread thread = new Thread(() =>
			{
				if(type == DIR)
				{
					exists = Directory.Exists(path);
				} else {
					exists = File.Exists(path);
				}
			});
			thread.Start();

			if (!thread.Join(waitMs))
			{
				exists = false;
				thread.Abort();
			}

			return exists;
		}

        /// <summary>
        /// ConditionalAttribute drops every call, along with evaluation of its arguments, from
        /// builds that do not define DEBUG.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        public static void MyDebugOut(string text)
        {

        }

        /// <summary>
        /// Pairs a FUNC_ id with its display name; hasParam is true only for the new-window,
        /// drive-change and directory-change entries in funcList.
        /// </summary>
        public class funcName
        {
            public funcName(int i, string n, bool p = false)
            {
                id = i;
                name = n;
                hasParam = p;
            }

            public int id;
            public string name;
            public bool hasParam;
        }

        /// <summary>
        /// Each FUNC_ id from 0 to 35 appears exactly once, after FUNC_UNKNOWN. Entries are grouped
        /// by purpose rather than sorted by id, so an id cannot be used as an index, and a new
        /// command needs both a constant and an entry here.
        /// </summary>
        public static System.Collections.Generic.List<funcName> funcList = new System.Collections.Generic.List<funcName>()
        {
            new funcName(FUNC_UNKNOWN, "なし"),
            new funcName(FUNC_EXIT, "アプリの終了"),
            new funcName(FUNC_NEW_WINDOW, "新しいウィンドウを開く", true),
            new funcName(FUNC_SWITCH_WINDOW, "他のウィンドウに切替"),
            new funcName(FUNC_CHANGE_DRIVE, "ドライブ変更", true),
            new funcName(FUNC_CHANGE_DIR, "ディレクトリ変更", true),
            new funcName(FUNC_MAKE_DIR, "ディレクトリ作成"),
            new funcName(FUNC_GOTO_ROOTDIR, "ルートディレクトリに移動"),
            new funcName(FUNC_GOTO_PARENT, "親ディレクトリに移動"),
            new funcName(FUNC_GOTO_BACK, "前に戻る"),
            new funcName(FUNC_GOTO_NEXT, "次に進む"),
            new funcName(FUNC_COPY, "ファイルコピー"),
            new funcName(FUNC_DELETE, "ファイル削除"),
            new funcName(FUNC_MOVE, "ファイル移動"),
            new funcName(FUNC_FILE_EXEC, "ファイル実行"),
            new funcName(FUNC_MAKE_ZIP, "ZIPファイル作成"),
            new funcName(FUNC_RENAME, "ファイル名変更"),
            new funcName(FUNC_CHANGE_ATTR, "ファイル属性変更"),
            new funcName(FUNC_CHANGE_DATE, "タイムスタンプ変更"),
            new funcName(FUNC_ONE_SELECT, "カーソルファイル選択/解除"),
            new funcName(FUNC_ALL_SELECT, "全選択/全解除"),
            new funcName(FUNC_ALL_SELECT_FILE, "全選択/全解除(ファイルのみ選択)"),
            new funcName(FUNC_CHANGE_SORT, "ファイル並び順変更"),
            new funcName(FUNC_CHANGE_COLUMN, "ファイル表示列数変更"),
            new funcName(FUNC_RELOAD, "ファイル一覧の再読込"),
            new funcName(FUNC_SEARCH_FILE, "ファイル検索"),
            new funcName(FUNC_INC_SEARCH, "インクリメンタルサーチ開始"),
            new funcName(FUNC_OPEN_EDITOR, "デフォルトエディタで開く"),
            new funcName(FUNC_OPEN_VIEWER, "デフォルトビューワで開く"),
            new funcName(FUNC_PICT_VIEWER, "内蔵画像ビューワで開く"),
            new funcName(FUNC_SHOW_PROPERTY, "プロパティ表示"),
            new funcName(FUNC_SHOW_JUMP, "ジャンプリスト表示"),
            new funcName(FUNC_SHOW_LAUNCHER, "ランチャーリスト表示"),
            new funcName(FUNC_DRAG_DROP, "ドラッグ＆ドロップ実行"),
            new funcName(FUNC_COPY_PATH, "PATH のコピー"),
            new funcName(FUNC_COPY_UNCPATH, "PATH(UNC) のコピー"),
            new funcName(FUNC_COPY_ALLNAME, "ファイル名一覧 のコピー"),
        };

        /// <summary>
        /// Holds the Shift, Control and Alt (Menu) keys in their key-code and modifier forms, the
        /// four arrow keys, Page Up and Page Down (Prior and Next), and Return.
        /// </summary>
        public static System.Collections.Generic.List<System.Windows.Forms.Keys> noAssignKeys = new System.Collections.Generic.List<System.Windows.Forms.Keys>()
        {
            Keys.ShiftKey,
            Keys.Shift,
            Keys.LShiftKey,
            Keys.RShiftKey,
            Keys.ControlKey,
            Keys.Control,
            Keys.LControlKey,
            Keys.RControlKey,
            Keys.Menu,
            Keys.LMenu,
            Keys.RMenu,
            Keys.Up,
            Keys.Down,
            Keys.Right,
            Keys.Left,
            Keys.Prior,
            Keys.Next,
            Keys.Return,
        };

    }
}
