/*
 * Runs the main window: it lays out the history buttons, path label, drive buttons, the file list
 * picture box and two info lines, and sends user actions to a FileWindowInfo that owns the
 * listing, cursor, selection and history. Keys arrive in ProcessCmdKey and pass to processKey,
 * which diverts to the incremental search box while it is visible and otherwise maps keys through
 * keyTable to a function code that execFunc dispatches. After actions, updateCurFileInfo redraws
 * the path, current item and totals from the file window. Drops into other programs are built by
 * hand as WM_DROPFILES messages through Win32 calls.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace FilerApp
{
    //*************************************************
    // メインウィンドウ
    //*************************************************
    public partial class MainForm : DpiChangeableForm
    {
        private AppSetting aSet = AppSetting.instance;
        private InternalSetting iSet = InternalSetting.instance;
        private ViewSetting vSet = ViewSetting.instance;
        /// <summary>
        /// Created in the constructor; OnResize checks it for null because a resize can fire before
        /// it exists.
        /// </summary>
        private FileWindowInfo fileWin;
        /// <summary>
        /// Text appended to the state line; set by updateCacheUseState and kept until that method
        /// is called again with 1 or 2.
        /// </summary>
        private string cacheState = "";
        /// <summary>
        /// Where the left button went down in the list; the drag threshold in pictBox_MouseMove is
        /// measured around this point, and dragged files are picked from it.
        /// </summary>
        private Point dragStartPos;
        /// <summary>
        /// True only while DoDragDrop runs from this window, so this window's own drop handlers
        /// refuse the files it is dragging itself.
        /// </summary>
        private bool isDragging = false;

        // キー割り当て (修飾キーは Ctrl のみ区別、Shift は引数で渡す)
        private static readonly Dictionary<Keys, int> keyTable = new Dictionary<Keys, int>()
        {
            { Keys.Q, Def.FUNC_EXIT },
            { Keys.N, Def.FUNC_NEW_WINDOW },
            { Keys.O, Def.FUNC_SWITCH_WINDOW },
            { Keys.L, Def.FUNC_CHANGE_DRIVE },
            { Keys.G, Def.FUNC_CHANGE_DIR },
            { Keys.K, Def.FUNC_MAKE_DIR },
            { Keys.OemPipe, Def.FUNC_GOTO_ROOTDIR },
            { Keys.OemBackslash, Def.FUNC_GOTO_ROOTDIR },
            { Keys.Back, Def.FUNC_GOTO_PARENT },
            { Keys.OemOpenBrackets, Def.FUNC_GOTO_BACK },
            { Keys.OemCloseBrackets, Def.FUNC_GOTO_NEXT },
            { Keys.C, Def.FUNC_COPY },
            { Keys.M, Def.FUNC_MOVE },
            { Keys.D, Def.FUNC_DELETE },
            { Keys.X, Def.FUNC_FILE_EXEC },
            { Keys.Z, Def.FUNC_MAKE_ZIP },
            { Keys.R, Def.FUNC_RENAME },
            { Keys.A, Def.FUNC_CHANGE_ATTR },
            { Keys.T, Def.FUNC_CHANGE_DATE },
            { Keys.Space, Def.FUNC_ONE_SELECT },
            { Keys.Home, Def.FUNC_ALL_SELECT },
            { Keys.End, Def.FUNC_ALL_SELECT_FILE },
            { Keys.S, Def.FUNC_CHANGE_SORT },
            { Keys.W, Def.FUNC_CHANGE_COLUMN },
            { Keys.F5, Def.FUNC_RELOAD },
            { Keys.F, Def.FUNC_SEARCH_FILE },
            { Keys.I, Def.FUNC_INC_SEARCH },
            { Keys.E, Def.FUNC_OPEN_EDITOR },
            { Keys.V, Def.FUNC_OPEN_VIEWER },
            { Keys.P, Def.FUNC_PICT_VIEWER },
            { Keys.Y, Def.FUNC_SHOW_PROPERTY },
            { Keys.J, Def.FUNC_SHOW_JUMP },
            { Keys.H, Def.FUNC_SHOW_LAUNCHER },
            { Keys.B, Def.FUNC_DRAG_DROP },
            { Keys.Control | Keys.C, Def.FUNC_COPY_PATH },
            { Keys.Control | Keys.U, Def.FUNC_COPY_UNCPATH },
            { Keys.Control | Keys.A, Def.FUNC_COPY_ALLNAME },
        };

        /// <summary>
        /// Order matters here: the file window must exist before layoutControls and
        /// updateCurFileInfo run, since both read from it.
        /// </summary>
        public MainForm(string path)
        {
            InitializeComponent();
            initDPI(Owner);
            this.AutoSize = false;
            this.BackColor = this.vSet.colBack;
            this.ForeColor = this.vSet.colFileNormal;
            this.btn_Back.ForeColor = this.btn_Next.ForeColor = this.btn_Setting.ForeColor = SystemColors.ControlText;
            this.btn_Back.BackColor = this.btn_Next.BackColor = this.btn_Setting.BackColor = SystemColors.Control;
            // ボタンはクリックしてもフォーカスを持たない (キーは常に一覧から processKey へ)
            foreach (Button btn in new Button[] { this.btn_Back, this.btn_Next, this.btn_Setting })
            {
                btn.GotFocus += (s, e) => this.pictBox.Focus();
            }

            // Registers this form, and after it is created its file window, as the shared
            // main-window references in InternalSetting.
            this.iSet.baseWin = this;
            this.fileWin = new FileWindowInfo(this.pictBox, path);
            this.iSet.baseFileWin = this.fileWin;
            // Clicking a drive button changes the listing outside processKey, so the info lines
            // are refreshed from this callback.
            this.fileWin.OnClickDrvButton = (db) => this.updateCurFileInfo();
            // On a DPI change the file window rescales its drawing first, then the controls are
            // laid out again with the new sizes.
            SetDpiChangedCallback((newDpi) => { this.fileWin.updateViewAll(newDpi); this.layoutControls(); });

            this.layoutControls();
            this.updateCurFileInfo();
        }

        //*************************************************
        // 配置 (ドライブボタン列 / ファイル一覧 / 情報行)
        //*************************************************
        private void layoutControls()
        {
            // The widest drive button decides where the list starts horizontally; with no drive
            // buttons drvWidth stays 0 and the list starts at LAY_DRVBTN_X.
            int drvWidth = 0;
            foreach (Control c in this.Controls)
            {
                if (c is DriveButton)
                {
                    drvWidth = Math.Max(drvWidth, c.Width);
                }
            }
            int lineH = this.label_Info.PreferredHeight;
            int w = this.ClientSize.Width;
            int h = this.ClientSize.Height;

            // Button sizes follow the info label's text height: with lineH 16 the back and next
            // buttons are 48 px wide and the right-aligned settings button 64 px.
            this.btn_Back.SetBounds(Def.LAY_MARGIN_WIN_X, Def.LAY_DRVBTN_Y, lineH * 3, lineH + Def.LAY_MARGIN_TXT_Y * 2);
            this.btn_Next.SetBounds(this.btn_Back.Right + Def.LAY_MARGIN_COMP, Def.LAY_DRVBTN_Y, lineH * 3, lineH + Def.LAY_MARGIN_TXT_Y * 2);
            this.btn_Setting.SetBounds(w - Def.LAY_MARGIN_WIN_X - lineH * 4, Def.LAY_DRVBTN_Y, lineH * 4, lineH + Def.LAY_MARGIN_TXT_Y * 2);
            // The path label fills the gap between the next button and the settings button, less a
            // window margin on each side.
            this.label_Path.SetBounds(this.btn_Next.Right + Def.LAY_MARGIN_WIN_X, Def.LAY_DRVBTN_Y + Def.LAY_MARGIN_TXT_Y / 2, this.btn_Setting.Left - this.btn_Next.Right - Def.LAY_MARGIN_WIN_X * 2, lineH + Def.LAY_MARGIN_COMP);
            int top = this.btn_Back.Bottom + Def.LAY_MARGIN_COMP;
            // 低いウィンドウでも一覧には1行分を残し、情報行はその下へ
            int infoTop = Math.Max(top + this.fileWin.getListMinHeight() + Def.LAY_MARGIN_COMP, h - (lineH + Def.LAY_MARGIN_COMP) * 2 - Def.LAY_MARGIN_TXT_Y);
            int left = drvWidth + Def.LAY_DRVBTN_X;
            // Math.Max(1, …) keeps the list at least 1 px wide and high even when the window is
            // smaller than the margins.
            this.pictBox.SetBounds(left, top, Math.Max(1, w - left - Def.LAY_MARGIN_COMP), Math.Max(1, infoTop - top - Def.LAY_MARGIN_COMP));
            this.label_Info.SetBounds(Def.LAY_MARGIN_WIN_X, infoTop, w - Def.LAY_MARGIN_WIN_X * 2, lineH + Def.LAY_MARGIN_COMP);
            this.label_State.SetBounds(Def.LAY_MARGIN_WIN_X, this.label_Info.Bottom, w - Def.LAY_MARGIN_WIN_X * 2, lineH + Def.LAY_MARGIN_COMP);
            // The search box sits on top of the info line at the same top, no wider than 300 px.
            this.txt_IncSearch.SetBounds(Def.LAY_MARGIN_WIN_X, infoTop, Math.Min(300, w - Def.LAY_MARGIN_WIN_X * 2), lineH);

            // ドライブボタンは一覧の上端から並べる
            foreach (Control c in this.Controls)
            {
                if (c is DriveButton)
                {
                    // Buttons stack downward from the list top by id: id 0 at the top, id 2 two of
                    // its own heights below, so equal heights give a gapless column.
                    c.Top = top + c.Height * ((DriveButton)c).id;
                }
            }
            // Called last so the file window sees the picture box's final bounds.
            this.fileWin.changeWindowSize();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // fileWin is null while InitializeComponent sizes the form, and a minimized window has
            // no usable client area, so layout is skipped in both cases.
            if (this.fileWin != null && this.WindowState != FormWindowState.Minimized)
            {
                this.layoutControls();
                this.updateCurFileInfo();
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Application settings are written out whenever the main window closes, after any
            // earlier save from the settings dialog.
            AppSetting.instance.Save();
            base.OnFormClosed(e);
        }

        //*************************************************
        // 情報行の更新
        //*************************************************
        public void updateCurFileInfo()
        {
            string path;
            string name;
            long size;
            DateTime time;
            FileAttributes attr;
            // A negative size marks a folder, shown as <DIR>; DateTime.MinValue means no time, so
            // the date is left out of the info line.
            this.fileWin.getCurrentFileInfo(out path, out name, out size, out time, out attr);
            this.label_Path.Text = path;
            this.Text = "ValriZo - " + path;

            string info = name + "    " + ((size < 0) ? "<DIR>" : size.ToString("#,0") + " バイト");
            if (time != DateTime.MinValue)
            {
                info += "    " + time.ToString("yyyy/MM/dd HH:mm:ss");
            }
            this.label_Info.Text = info + "   " + this.fileWin.getAttrString(attr);

            int num;
            long total;
            string state;
            this.fileWin.getSelectedItemInfo(out num, out total);
            // With a selection the state line shows its count and bytes; otherwise it shows every
            // item, and a negative total drops the byte figure, giving for example 全 12 項目 alone.
            if (num > 0)
            {
                state = "選択 " + num.ToString() + " 項目  " + total.ToString("#,0") + " バイト";
            }
            else
            {
                this.fileWin.getAllItemInfo(out num, out total);
                state = "全 " + num.ToString() + " 項目" + ((total >= 0) ? "  " + total.ToString("#,0") + " バイト" : "");
            }
            this.label_State.Text = state + "    " + this.cacheState;
            // The history buttons are enabled only while the file window has a step in that
            // direction.
            this.btn_Back.Enabled = this.fileWin.hasHistPathBack();
            this.btn_Next.Enabled = this.fileWin.hasHistPathNext();
        }

        // 一覧の取得元 (1:読込 2:キャッシュ)
        public void updateCacheUseState(int state)
        {
            // Any value other than 1 or 2 leaves the previous text unchanged.
            if (state == 2)
            {
                this.cacheState = "[キャッシュ使用]";
            }
            else if (state == 1)
            {
                this.cacheState = "[読込]";
            }
        }

        //*************************************************
        // キー操作
        //*************************************************
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Returning true marks the key as handled so the form and the focused control do not
            // process it further; unhandled keys fall through to the base.
            if (this.processKey(keyData))
            {
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        internal bool processKey(Keys keyData)
        {
            // Only the key code and the Shift and Ctrl bits are used; Alt is dropped, so Alt+C
            // acts like C.
            Keys key = keyData & Keys.KeyCode;
            bool shift = (keyData & Keys.Shift) == Keys.Shift;
            bool ctrl = (keyData & Keys.Control) == Keys.Control;

            // インクリメンタルサーチ中は入力欄に文字を渡す
            if (this.txt_IncSearch.Visible)
            {
                switch (key)
                {
                    case Keys.Down:
                    case Keys.Up:
                        // Up and Down move between matches, passing whether Up was pressed; the
                        // search box stays open.
                        this.fileWin.nextSearchMode(key == Keys.Up);
                        break;
                    case Keys.Enter:
                    case Keys.Escape:
                        this.endIncSearch();
                        break;
                    default:
                        // Any other key returns false so it reaches the text box as typed input.
                        return false;
                }
                this.updateCurFileInfo();
                return true;
            }

            switch (key)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                case Keys.PageUp:
                case Keys.PageDown:
                    this.fileWin.changeCursorPos(key, shift, ctrl);
                    break;

                case Keys.Enter:
                    this.fileWin.pressEnter();
                    break;

                default:
                    int func;
                    // Ctrl is folded back into the lookup key while Shift is passed apart: Ctrl+U
                    // looks up Control|U, Shift+R looks up R and runs rename with shift true, and
                    // Ctrl+Q finds no entry and returns false.
                    if (!keyTable.TryGetValue(key | (ctrl ? Keys.Control : Keys.None), out func))
                    {
                        return false;
                    }
                    this.execFunc(func, shift);
                    break;
            }
            // FUNC_EXIT closes this main form, which disposes it, after which its labels must not
            // be touched.
            if (!this.IsDisposed)
            {
                this.updateCurFileInfo();
            }
            return true;
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            // Every key release is reported to the file window, whichever key it was and whether
            // or not processKey handled it.
            this.fileWin.changeCursorPosEnd();
        }

        //*************************************************
        // 機能の実行 (Def.funcList)
        //*************************************************
        private void execFunc(int func, bool shift)
        {
            // Codes not listed are ignored; shift only affects rename, single select and the
            // picture viewer.
            switch (func)
            {
                case Def.FUNC_EXIT:
                    this.Close();
                    break;
                case Def.FUNC_NEW_WINDOW:
                    // 末尾の \ は閉じる " をエスケープしないよう重ねる
                    Def.execProgram(this, Assembly.GetEntryAssembly().Location, "\"" + this.fileWin.getCurrentFolder() + (this.fileWin.getCurrentFolder().EndsWith("\\") ? "\\" : "") + "\"", this.fileWin.getCurrentFolder());
                    break;
                case Def.FUNC_SWITCH_WINDOW:
                    this.switchWindow();
                    break;
                case Def.FUNC_CHANGE_DRIVE:
                    this.fileWin.showChangeDriveDialog();
                    break;
                case Def.FUNC_CHANGE_DIR:
                    this.showChangeDirDialog();
                    break;
                case Def.FUNC_MAKE_DIR:
                    this.fileWin.showMakeDirDialog();
                    break;
                case Def.FUNC_GOTO_ROOTDIR:
                    this.fileWin.gotoRootDir();
                    break;
                case Def.FUNC_GOTO_PARENT:
                    this.fileWin.gotoParentDir();
                    break;
                case Def.FUNC_GOTO_BACK:
                    this.fileWin.gotoHistPathByStep(true);
                    break;
                case Def.FUNC_GOTO_NEXT:
                    this.fileWin.gotoHistPathByStep(false);
                    break;
                case Def.FUNC_COPY:
                    this.fileWin.showCopyDialog();
                    break;
                case Def.FUNC_MOVE:
                    this.fileWin.showMoveDialog();
                    break;
                case Def.FUNC_DELETE:
                    this.fileWin.showDeleteDialog();
                    break;
                case Def.FUNC_FILE_EXEC:
                    this.fileWin.execCurrentViaDialog();
                    break;
                case Def.FUNC_MAKE_ZIP:
                    this.fileWin.showMakeZipDialog();
                    break;
                case Def.FUNC_RENAME:
                    this.fileWin.showRenameDialog(shift);
                    break;
                case Def.FUNC_CHANGE_ATTR:
                    this.fileWin.showChangeAttrDialog();
                    break;
                case Def.FUNC_CHANGE_DATE:
                    this.fileWin.showChangeTimeStampDialog();
                    break;
                case Def.FUNC_ONE_SELECT:
                    this.fileWin.selectCurrentItem(shift);
                    break;
                case Def.FUNC_ALL_SELECT:
                    this.fileWin.selectAllItem(0);
                    break;
                case Def.FUNC_ALL_SELECT_FILE:
                    this.fileWin.selectAllItem(1);
                    break;
                case Def.FUNC_CHANGE_SORT:
                    this.showSortMenu();
                    break;
                case Def.FUNC_CHANGE_COLUMN:
                    this.fileWin.changeColumnNum();
                    break;
                case Def.FUNC_RELOAD:
                    this.fileWin.reloadFiles();
                    break;
                case Def.FUNC_SEARCH_FILE:
                    this.fileWin.showFindDialog(this.fileWin.getCurrentFolder());
                    break;
                case Def.FUNC_INC_SEARCH:
                    this.startIncSearch();
                    break;
                case Def.FUNC_OPEN_EDITOR:
                    this.fileWin.openByDefaultEditor();
                    break;
                case Def.FUNC_OPEN_VIEWER:
                    this.fileWin.openByDefaultViewer();
                    break;
                case Def.FUNC_PICT_VIEWER:
                    this.fileWin.openByPictViewer(shift);
                    break;
                case Def.FUNC_SHOW_PROPERTY:
                    this.showProperty();
                    break;
                case Def.FUNC_SHOW_JUMP:
                    // The file window fills the jump menu; clicks come back to jumpList_Click.
                    this.fileWin.showJumpList(this.contextMenu_Jump, this.jumpList_Click);
                    break;
                case Def.FUNC_SHOW_LAUNCHER:
                    this.showLauncherList();
                    break;
                case Def.FUNC_DRAG_DROP:
                    this.dropToOtherWindow();
                    break;
                case Def.FUNC_COPY_PATH:
                    Clipboard.SetText(this.fileWin.getCurrentFilePath());
                    break;
                case Def.FUNC_COPY_UNCPATH:
                    Clipboard.SetText(this.fileWin.getCurrentFilePathUNC());
                    break;
                case Def.FUNC_COPY_ALLNAME:
                    Clipboard.SetText(this.fileWin.getAllFileName());
                    break;
            }
        }

        // ダイアログの表示位置 (一覧の左上からオフセット)
        private void setDialogPos(Form f)
        {
            // Manual start position is required or ShowDialog would ignore Left and Top; the
            // position is the form's outer corner plus the list's offset inside it plus the
            // configured offset.
            f.StartPosition = FormStartPosition.Manual;
            f.Left = this.Left + this.pictBox.Left + this.vSet.ofstX;
            f.Top = this.Top + this.pictBox.Top + this.vSet.ofstY;
        }

        private void showChangeDirDialog()
        {
            Form_SelectFolder folder = new Form_SelectFolder(this.fileWin.getCurrentFolder(), "ディレクトリ変更", "移動先フォルダ", null);
            this.setDialogPos(folder);
            // The folder changes only on OK; the dialog is disposed either way because a form
            // shown with ShowDialog is not disposed when it closes.
            if (folder.ShowDialog(this) == DialogResult.OK)
            {
                this.fileWin.changeFolder(folder.result());
            }
            folder.Dispose();
        }

        // プロパティ表示
        private void showProperty()
        {
            string path;
            string name;
            long size;
            DateTime time;
            FileAttributes attr;
            this.fileWin.getCurrentFileInfo(out path, out name, out size, out time, out attr);
            // Unlike the info line, the date is always printed here, even when it is
            // DateTime.MinValue.
            string text = "フォルダ : " + path + Environment.NewLine
                + "名前 : " + name + Environment.NewLine
                + "サイズ : " + ((size < 0) ? "<DIR>" : size.ToString("#,0") + " バイト") + Environment.NewLine
                + "日付 : " + time.ToString("yyyy/MM/dd HH:mm:ss") + Environment.NewLine
                + "属性 : " + this.fileWin.getAttrString(attr);
            Form_MsgBox.Show(this, text, "プロパティ", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        //*************************************************
        // 並び順メニュー
        //*************************************************
        private void showSortMenu()
        {
            // fileSortType keeps the sort key in the SORT_MASK bits, with names index 0 to 3 as
            // the key values, and reverse and attribute order as separate flag bits.
            int sort = this.vSet.fileSortType;
            string[] names = { "名前順", "拡張子順", "サイズ順", "日付順" };
            this.contextMenu_Sort.Items.Clear();
            for (int i = 0; i < names.Length; i++)
            {
                // Choosing a key replaces only the mask bits and keeps the flags: from reversed
                // extension order, 日付順 gives the date key with reverse still set. The current key
                // is shown checked.
                this.addSortItem(names[i], (sort & ~Def.SORT_MASK) | i, (sort & Def.SORT_MASK) == i);
            }
            this.contextMenu_Sort.Items.Add(new ToolStripSeparator());
            // The flags are toggled with XOR against the sort value captured when the menu was
            // built.
            this.addSortItem("逆順", sort ^ Def.SORT_FLAG_REV, (sort & Def.SORT_FLAG_REV) != 0);
            this.addSortItem("属性順", sort ^ Def.SORT_FLAG_ATTR, (sort & Def.SORT_FLAG_ATTR) != 0);
            this.contextMenu_Sort.Show(this.pictBox, new Point(Def.LAY_LAUNCH_WIN_X, Def.LAY_LAUNCH_WIN_Y));
        }

        private void addSortItem(string text, int value, bool isChecked)
        {
            // Each item captures its own value; the info lines are refreshed here because the
            // click arrives outside processKey.
            ToolStripMenuItem item = new ToolStripMenuItem(text, null, (s, e) => { this.fileWin.changeSort(value); this.updateCurFileInfo(); });
            item.Checked = isChecked;
            this.contextMenu_Sort.Items.Add(item);
        }

        //*************************************************
        // インクリメンタルサーチ
        //*************************************************
        private void startIncSearch()
        {
            // If earlier text remains, clearing it raises TextChanged with an empty string, which
            // only resets the colour. Focus then moves into the box so typing lands there while
            // processKey passes it through.
            this.txt_IncSearch.Text = "";
            this.txt_IncSearch.BackColor = SystemColors.Window;
            this.txt_IncSearch.Visible = true;
            this.txt_IncSearch.BringToFront();
            this.txt_IncSearch.Focus();
        }

        private void endIncSearch()
        {
            this.txt_IncSearch.Visible = false;
            // Clearing ActiveControl takes focus away from the hidden box.
            this.ActiveControl = null;
        }

        private void txt_IncSearch_TextChanged(object sender, EventArgs e)
        {
            // An empty box runs no search.
            if (this.txt_IncSearch.Text.Length == 0)
            {
                this.txt_IncSearch.BackColor = SystemColors.Window;
                return;
            }
            // 一致なしは入力欄の色で示す
            int num = this.fileWin.execSearchMode(this.txt_IncSearch.Text);
            this.txt_IncSearch.BackColor = (num == 0) ? Color.LightPink : SystemColors.Window;
        }

        //*************************************************
        // ジャンプリスト / ランチャーリスト
        //*************************************************
        private void jumpList_Click(object sender, EventArgs e)
        {
            ToolStripItem item = (ToolStripItem)sender;
            // The menu item's Name carries the target folder; items with an empty Name do nothing.
            if (item.Name.Length != 0)
            {
                this.fileWin.changeFolder(item.Name);
                this.updateCurFileInfo();
            }
        }

        private void showLauncherList()
        {
            // The menu is rebuilt on each call from the current launcher items, under a title
            // label and a separator.
            this.contextMenu_Launcher.Items.Clear();
            this.contextMenu_Launcher.Items.Add(new ToolStripLabel("ランチャーリスト"));
            this.contextMenu_Launcher.Items.Add(new ToolStripSeparator());
            foreach (LauncherSetting.LauncherItem li in LauncherSetting.instance.items)
            {
                LauncherSetting.LauncherItem item = li;
                this.contextMenu_Launcher.Items.Add(new ToolStripMenuItem(item.name, null, (s, e) =>
                {
                    // An empty workDir falls back to the folder shown when the entry is clicked,
                    // not when the menu was built.
                    string dir = (item.workDir.Length != 0) ? item.workDir : this.fileWin.getCurrentFolder();
                    Def.execProgram(this, item.path, item.option, dir);
                }));
            }
            this.contextMenu_Launcher.Show(this.pictBox, new Point(Def.LAY_LAUNCH_WIN_X, Def.LAY_LAUNCH_WIN_Y));
        }

        //*************************************************
        // 表示フォルダ履歴ボタン
        //*************************************************
        private void btn_Back_Click(object sender, EventArgs e)
        {
            // true steps back through the folder history, false steps forward.
            this.fileWin.gotoHistPathByStep(true);
            this.updateCurFileInfo();
        }

        private void btn_Next_Click(object sender, EventArgs e)
        {
            this.fileWin.gotoHistPathByStep(false);
            this.updateCurFileInfo();
        }

        // 右クリックで履歴一覧
        private void btn_Hist_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // Which button was clicked tells the file window the direction; the menu is shown
                // at that button and clicks return to histList_Click.
                this.fileWin.showHistPathList(this.contextMenu_Hist, this.histList_Click, sender == this.btn_Back, (Control)sender);
            }
        }

        private void histList_Click(object sender, EventArgs e)
        {
            // Each history item's Name is parsed as an integer position in the history.
            this.fileWin.gotoHistPathByPtr(int.Parse(((ToolStripItem)sender).Name));
            this.updateCurFileInfo();
        }

        //*************************************************
        // 設定画面
        //*************************************************
        private void btn_Setting_Click(object sender, EventArgs e)
        {
            Form_AppSetting setting = new Form_AppSetting();
            this.setDialogPos(setting);
            if (setting.ShowDialog(this) == DialogResult.OK)
            {
                // Only on OK: the file window re-reads the archive extension list and settings are
                // saved at once, not only on close.
                this.fileWin.updateArcExtList();
                AppSetting.instance.Save();
            }
            setting.Dispose();
        }

        //*************************************************
        // マウス操作 / ドラッグ＆ドロップ
        //*************************************************
        private void pictBox_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // The press point is stored for drag detection, and the cursor moves there with
                // Shift and Ctrl read from the current modifier state.
                this.dragStartPos = e.Location;
                this.fileWin.changeCursorPos(e.Location, (ModifierKeys & Keys.Shift) == Keys.Shift, (ModifierKeys & Keys.Control) == Keys.Control);
                this.updateCurFileInfo();
            }
        }

        // 左ボタンを押したままドラッグ量を超えたら、選択ファイルをドラッグ開始
        private void pictBox_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            Size ds = SystemInformation.DragSize;
            // A DragSize box centred on the press point; while the pointer stays inside it no drag
            // starts, so small jitters during a click are ignored.
            Rectangle rect = new Rectangle(this.dragStartPos.X - ds.Width / 2, this.dragStartPos.Y - ds.Height / 2, ds.Width, ds.Height);
            if (rect.Contains(e.Location))
            {
                return;
            }
            // Files are chosen from the press position, not the current pointer position.
            string[] files = this.fileWin.getSelectedFilesPath(this.dragStartPos);
            if (files.Length != 0)
            {
                this.isDragging = true;
                // DoDragDrop blocks until the drop ends, so isDragging covers the whole drag,
                // including a drop back onto this window.
                this.pictBox.DoDragDrop(new DataObject(DataFormats.FileDrop, files), DragDropEffects.Copy);
                this.isDragging = false;
            }
        }

        private void pictBox_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.fileWin.pressDblClick(e.Location);
                this.updateCurFileInfo();
            }
        }

        // 他のプログラムからのドロップはここにコピー
        private void MainForm_DragEnter(object sender, DragEventArgs e)
        {
            // This window's own drags are refused so files cannot be dropped back into their own
            // list.
            if (!this.isDragging && e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        private void MainForm_DragDrop(object sender, DragEventArgs e)
        {
            string[] files = e.Data.GetData(DataFormats.FileDrop) as string[];
            // isDragging is checked again, and data that is not a string array is ignored.
            if (!this.isDragging && files != null && files.Length != 0)
            {
                this.fileWin.copyFromDragDrop(files);
                this.updateCurFileInfo();
            }
        }

        //*************************************************
        // 他のウィンドウへの切替 / ドロップ (Windows のみ: ウィンドウハンドルを使う)
        //*************************************************
        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);
        [DllImport("user32.dll")]
        private static extern bool PostMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);
        [DllImport("user32.dll")]
        private static extern bool GetClientRect(IntPtr hWnd, out RECT rect);
        [DllImport("user32.dll")]
        private static extern bool GetWindowRect(IntPtr hWnd, out RECT rect);
        [DllImport("kernel32.dll")]
        private static extern IntPtr GlobalAlloc(uint flags, UIntPtr bytes);
        [DllImport("kernel32.dll")]
        private static extern IntPtr GlobalLock(IntPtr hMem);
        [DllImport("kernel32.dll")]
        private static extern bool GlobalUnlock(IntPtr hMem);
        [DllImport("kernel32.dll")]
        private static extern IntPtr GlobalFree(IntPtr hMem);

        /// <summary>
        /// Matches the Win32 RECT layout of four ints so GetClientRect and GetWindowRect can fill
        /// it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct RECT
        {
            public int Left, Top, Right, Bottom;
        }

        private const uint WM_DROPFILES = 0x0233;
        /// <summary>
        /// GHND asks GlobalAlloc for moveable, zero-filled global memory, which the handle passed
        /// with WM_DROPFILES refers to.
        /// </summary>
        private const uint GHND = 0x0042;

        // メインウィンドウを持つ他のプロセス
        private List<Process> getWindowProcesses(bool sameProgram)
        {
            // sameProgram limits the search to processes with this process's name; in both cases
            // this process and processes without a main window are excluded, and sorting by id
            // gives a stable order.
            Process self = Process.GetCurrentProcess();
            IEnumerable<Process> procs = sameProgram ? Process.GetProcessesByName(self.ProcessName) : Process.GetProcesses();
            return procs.Where(p => p.Id != self.Id && p.MainWindowHandle != IntPtr.Zero).OrderBy(p => p.Id).ToList();
        }

        // 次の ValriZo のウィンドウを前面に (無ければ何もしない)
        private void switchWindow()
        {
            List<Process> procs = this.getWindowProcesses(true);
            if (procs.Count != 0)
            {
                int self = Process.GetCurrentProcess().Id;
                // The next higher id wins, wrapping to the lowest: with own id 500 and others 300,
                // 700 and 900 it picks 700; with own id 950 it picks 300.
                Process next = procs.FirstOrDefault(p => p.Id > self) ?? procs[0];
                SetForegroundWindow(next.MainWindowHandle);
            }
        }

        // 選択項目を他のプログラムのウィンドウへドロップ (WM_DROPFILES)
        private void dropToOtherWindow()
        {
            // Only windows with a title are offered, since the selection dialog lists each process
            // name with its title.
            List<Process> procs = this.getWindowProcesses(false).Where(p => p.MainWindowTitle.Length != 0).ToList();
            if (procs.Count == 0)
            {
                Form_MsgBox.Show(this, "ドロップ先のウィンドウがありません", "ドラッグ＆ドロップ", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            List<FileSystemInfo> items = this.fileWin.getSelectedItems();
            if (items.Count == 0)
            {
                return;
            }
            // With three items starting at a.txt the label reads ドロップ対象 : a.txt 他 2 項目.
            string label = "ドロップ対象 : " + items[0].Name + ((items.Count > 1) ? " 他 " + (items.Count - 1).ToString() + " 項目" : "");
            Form_SelectDragDrop select = new Form_SelectDragDrop(procs.Select(p => p.ProcessName).ToList(), procs.Select(p => p.MainWindowTitle).ToList(), label);
            this.setDialogPos(select);
            // tgtPos indexes procs in the order the names were given to the dialog; a negative
            // value means no target was picked.
            if (select.ShowDialog(this) == DialogResult.OK && select.tgtPos >= 0)
            {
                // The chosen drop position is stored in AppSetting before the files are posted.
                this.aSet.DropTargetPos = select.dropPos;
                this.postDropFiles(procs[select.tgtPos].MainWindowHandle, items.Select(i => i.FullName), select.dropPos);
            }
            select.Dispose();
        }

        private void postDropFiles(IntPtr hWnd, IEnumerable<string> files, int dropPos)
        {
            // DROPFILES { pFiles, pt.x, pt.y, fNC, fWide } + ファイル名 (\0 区切り、\0\0 終端)
            byte[] names = Encoding.Unicode.GetBytes(string.Join("\0", files) + "\0\0");
            int x, y, fNC;
            RECT rect;
            // Centre drops use client coordinates with fNC 0; otherwise the point is the middle of
            // the title bar in screen coordinates with fNC 1, e.g. a window from 100 to 500 with
            // top 50 gives x 300 and y 50 + CaptionHeight / 2.
            if (dropPos == Def.DRAGDROP_TARGET_CENTER)
            {
                GetClientRect(hWnd, out rect);
                x = (rect.Right - rect.Left) / 2;
                y = (rect.Bottom - rect.Top) / 2;
                fNC = 0;
            }
            else
            {
                GetWindowRect(hWnd, out rect);
                x = (rect.Left + rect.Right) / 2;
                y = rect.Top + SystemInformation.CaptionHeight / 2;
                fNC = 1;
            }
            // A 20-byte header plus the names: a single file C:\a is 4 chars and 2 nulls, 12
            // bytes, so 32 bytes in all.
            IntPtr hMem = GlobalAlloc(GHND, (UIntPtr)(20 + names.Length));
            IntPtr p = GlobalLock(hMem);
            // pFiles 20 points just past the header where the names begin; fWide 1 at offset 16
            // marks them as UTF-16, matching Encoding.Unicode.
            Marshal.WriteInt32(p, 0, 20);
            Marshal.WriteInt32(p, 4, x);
            Marshal.WriteInt32(p, 8, y);
            Marshal.WriteInt32(p, 12, fNC);
            Marshal.WriteInt32(p, 16, 1);
            Marshal.Copy(names, 0, p + 20, names.Length);
            // The block is unlocked before posting; once the post succeeds, the receiving window
            // owns the handle.
            GlobalUnlock(hMem);
            if (!PostMessage(hWnd, WM_DROPFILES, hMem, IntPtr.Zero))
            {
                // 受け取る相手がいなければ自分で解放する
                GlobalFree(hMem);
            }
        }
    }
}
