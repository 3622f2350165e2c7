namespace FilerApp
{
    using SharpCompress.Archives;
    using SharpCompress.Common;
    using SharpCompress.Readers;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Forms;

    /// <summary>
    /// State for a single pane. A child pane is one built with isChild while iSet.baseFileWin
    /// exists. It starts from copies of the base pane's lists and path history and uses the same
    /// listHist object as the base pane. A main pane creates its own listHist and is the only kind
    /// that releases its drawing resources in the finalizer.
    /// </summary>
    public sealed class FileWindowInfo
    {
        /// <summary>
        /// Shortcuts to the setting singletons. vSet supplies colours, font, padding, sort type and
        /// column options, and some of its values are written back here (sort type, single-column
        /// flag, hidden columns). iSet supplies timeouts, thresholds and the base window
        /// references. aSet supplies archive, editor, viewer and search options.
        /// </summary>
        private AppSetting aSet = AppSetting.instance;
        private ViewSetting vSet = ViewSetting.instance;
        private ExtSetting eSet = ExtSetting.instance;
        private JumpSetting jSet = JumpSetting.instance;
        private InternalSetting iSet = InternalSetting.instance;
        /// <summary>
        /// Values held in _currentMode. MODE_NORMAL (0) lists a folder and MODE_ARCHIVE (1) lists
        /// the entries of currentArcFile. MODE_FIND_EXEC (2) is set while the search dialog is
        /// still filling findFiles, and MODE_FIND_RESULT (3) shows a finished search.
        /// </summary>
        public const int MODE_ARCHIVE = 1;
        /// <summary>
        /// Archive extensions taken from aSet. pressEnter compares each item's upper-cased
        /// Extension (dot included) against this list, so an entry only matches if it is stored in
        /// that form.
        /// </summary>
        private List<string> arcExts;
        /// <summary>
        /// Entries of the open archive as filled by ArchFuncs.GetFileListInArc. arcSelItems holds
        /// the marked subset; marks are tested and toggled with Contains and IndexOf on this list.
        /// </summary>
        private List<ArcItem> arcItems;
        private List<ArcItem> arcSelItems;
        /// <summary>
        /// Written by the UI thread in collectSelectedItems once the wait dialog has been closed.
        /// It is polled by collectSelectedItemsMain and collectSelectedItemsCore on the background
        /// task, which then stop and return false.
        /// </summary>
        private bool cancelCollectingSelectedItems;
        /// <summary>
        /// Index (0 or 1) of the canvas that is drawn on and shown. Scrolling copies
        /// canvas[curCanvas] onto canvas[curCanvas ^ 1] with an offset and then flips this value,
        /// so the view never needs a full redraw just to scroll.
        /// </summary>
        private int curCanvas;
        /// <summary>
        /// The two offscreen bitmaps, rebuilt by updateCanvas. Each one is larger than the pane so
        /// that a partly shown column or row can be drawn in full.
        /// </summary>
        private Bitmap[] canvas;
        public const int MODE_FIND_EXEC = 2;
        public const int MODE_FIND_RESULT = 3;
        public const int MODE_NORMAL = 0;
        /// <summary>
        /// The current display mode, read from outside through currentMode. Every dispatch method
        /// (showFiles, moveCursor, drawScrollBar, pressEnter and others) switches on it.
        /// </summary>
        private int _currentMode;
        /// <summary>
        /// Remembers, for each folder path, the name the cursor was on; showFilesNormal reads it to
        /// put the cursor back. useTempHistCursor can replace the shared object with a private
        /// copy.
        /// </summary>
        private HistCursor histCursor = HistCursor.instance;
        private HistAccessDir histAccessDir = HistAccessDir.instance;
        private HistFindFile histFindFile = HistFindFile.instance;
        /// <summary>
        /// Cache of folder listings with the time each took to enumerate. updateFiles reads and
        /// adds to it, and copy, move and delete tell it about folders they changed. A child pane
        /// holds the same object as its base pane.
        /// </summary>
        public ListHistData listHist;
        /// <summary>
        /// Indices into the current list (without the isSubDir offset) whose names start with the
        /// last incremental-search string. execSearchMode fills it and nextSearchMode cycles
        /// through it.
        /// </summary>
        private List<int> incSerchMatchList;
        /// <summary>
        /// Flags used when a selection mark is drawn through TextRenderer in drawSelect. The mark
        /// is clipped with an ellipsis on a single line with no extra padding.
        /// </summary>
        private const TextFormatFlags itemTextFlags = TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine | TextFormatFlags.NoPadding;
        /// <summary>
        /// Pixel size of the letter "A" in itemFont, rounded up. All layout treats text as a grid
        /// of cells of this size, with each Shift_JIS byte of a name taking one cell.
        /// </summary>
        private Size itemChSize;
        /// <summary>
        /// Optional callback that OnClickDriveButton runs after the pane has switched drives, so
        /// the owner can react to the click.
        /// </summary>
        public FileWindowInfo.OnClickDrvButtonDelegate OnClickDrvButton;
        /// <summary>
        /// Marked items of a plain folder listing. updateFiles replaces them with the matching
        /// objects from a fresh listing (matched by name) and drops names that vanished. This
        /// matters because drawing tests membership with Contains against the objects in items.
        /// </summary>
        private List<FileSystemInfo> SelItems;
        private Font itemFont;
        /// <summary>
        /// One Graphics per canvas, created from canvas[i] in updateCanvas and disposed together
        /// with it.
        /// </summary>
        private Graphics[] g;
        private DriveButton[] driveButtons;
        /// <summary>
        /// The folder being shown. In archive and search modes it still holds the folder to return
        /// to: the archive's folder, or the folder the search started from.
        /// </summary>
        private string currentPath;
        private FileInfo currentArcFile;
        /// <summary>
        /// Sorted listing used for drawing and indexing: all of itemDirs first, then all of
        /// itemFiles. A position p (with the '..' offset) is a folder exactly when p &lt;
        /// itemDirs.Count + isSubDir.
        /// </summary>
        private List<FileSystemInfo> items;
        private List<DirectoryInfo> itemDirs;
        private List<FileInfo> itemFiles;
        /// <summary>
        /// 1 when the list starts with a '..' row at position 0, 0 at a drive root. Archive and
        /// search views always set it to 1, because their first row is a way back or a header.
        /// </summary>
        private int isSubDir;
        /// <summary>
        /// Widest base name and widest extension in Shift_JIS bytes, after being capped to
        /// vSet.itemLenMax and vSet.extLenMax. The *Act fields keep the uncapped widths so the
        /// single-line layout can use spare room.
        /// </summary>
        private int NameMaxByte;
        private int NameMaxByteAct;
        private int ExtMaxByte;
        private int ExtMaxByteAct;
        /// <summary>
        /// Minimum size-column width set by the archive and search layouts; nothing else in this
        /// class reads it.
        /// </summary>
        private int SizeMaxByte;
        /// <summary>
        /// Width in pixels of one column of the multi-column layout (mark, name and extension
        /// cells). In single-column mode it is the whole pane width.
        /// </summary>
        private int LineLenPix;
        /// <summary>
        /// Rows per column in the multi-column layout, or rows shown in a single-line layout. Every
        /// position-to-row and position-to-column calculation divides by it.
        /// </summary>
        private int LineNum;
        /// <summary>
        /// Index of the leftmost column drawn in the multi-column layout. Item positions below
        /// firstColumnNum * LineNum are off screen to the left.
        /// </summary>
        private int firstColumnNum;
        /// <summary>
        /// Columns at least partly inside the pane (at least 1), and columns fully inside it (may
        /// be 0 when one column is wider than the pane). allItemColumnNum is how many columns all
        /// items need.
        /// </summary>
        private int partShownColumns;
        private int fullShownColumns;
        private int allItemColumnNum;
        /// <summary>
        /// Cursor position including the '..' row. It can be -1 only when the list is empty and
        /// there is no '..' row.
        /// </summary>
        private int cursorPos;
        /// <summary>
        /// Position shown on the first row in single-line layouts (single-column folder view,
        /// archive view, search view).
        /// </summary>
        private int topLineItemPos;
        /// <summary>
        /// Search results filled by Form_SearchFilesExec, which receives this list by reference.
        /// findFilesStr is the search string shown in the header row and in menus.
        /// </summary>
        private List<FileSystemInfo> findFiles;
        private string findFilesStr;
        /// <summary>
        /// True until the first cursor key has been handled, and set back by changeCursorPosEnd.
        /// Wrap-around from first to last item (and back) is only allowed while it is true, so a
        /// held-down key stops at the ends instead of wrapping.
        /// </summary>
        private bool isChangeCursorStart = true;
        /// <summary>
        /// Shift_JIS encoding whose encoder writes "??" for characters it cannot represent and
        /// whose decoder drops invalid bytes. clipString relies on both behaviours to cut names by
        /// byte width.
        /// </summary>
        private readonly Encoding FileNameEnc;
        /// <summary>
        /// itemListRspTime is how many milliseconds the last listing took to enumerate (or the
        /// cached figure). itemListRefreshTime is the iSet.totalTime reading when the list was last
        /// loaded. getMagFromLastRefresh combines the two.
        /// </summary>
        private long itemListRspTime;
        private long itemListRefreshTime;
        /// <summary>
        /// True for a pane that owns its resources and reports to the main window. The finalizer,
        /// the cache-state report in updateFiles and the updateCurFileInfo calls are limited to it.
        /// </summary>
        private bool isMainWin;
        private PictureBox pictBox;
        /// <summary>
        /// Pane size recorded at the last updateCanvas. Layout uses this stored size, and
        /// changeWindowSize compares it with the live size to detect a resize.
        /// </summary>
        private Size pictBoxSize;
        /// <summary>
        /// Folder, archive and search history, newest at index 0. histPathPtr is the index of the
        /// shown entry, so going back means a larger index and going forward a smaller one.
        /// </summary>
        private List<HistPathData> histPath;
        private int histPathPtr;
        /// <summary>
        /// Upper-cased extensions from iSet.ExecFileExts (split on ';'). pressEnter does not open
        /// archive entries with these extensions, and runs such files through execCurrentViaDialog
        /// when no association exists.
        /// </summary>
        private List<string> exeExts;
        /// <summary>
        /// Folder the last search started in; basePath and relative result paths are derived from
        /// it.
        /// </summary>
        private string findFilesPath;
        /// <summary>
        /// Number of search results already drawn, so updateSearchResult only draws the rows added
        /// since its last call.
        /// </summary>
        private int findFilesDrawnNum;
        private int findFilesTarget;
        /// <summary>
        /// Cursor position in the search results. moveCursorSearch saves it and showFilesSearch
        /// restores it, so returning to the results keeps the cursor.
        /// </summary>
        private int findFilesLastPos;
        /// <summary>
        /// DPI of the pane's window and of the system. updateItemFont scales the configured font
        /// size by nowDpi / sysDpi.
        /// </summary>
        private int nowDpi;
        private int sysDpi;

        /// <summary>
        /// Read-only view of _currentMode for other classes; only this class changes the mode.
        /// </summary>
        public int currentMode
        {
            get
            {
                return this._currentMode;
            }
        }

        /// <summary>
        /// GDI functions used to draw straight onto a canvas's device context. TextOut draws
        /// exactly textLength characters from the start of the string, which lets one string of
        /// spaces be cut to any cell width to blank out a row.
        /// </summary>
        [DllImport("gdi32.dll", CharSet=CharSet.Auto)]
        private static extern bool TextOut(IntPtr hdc, int nXStart, int nYStart, string text, int textLength);
        [DllImport("gdi32.dll", CharSet=CharSet.Auto)]
        private static extern IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj);
        [DllImport("gdi32.dll", CharSet=CharSet.Auto)]
        private static extern bool DeleteObject(IntPtr objectHandle);
        [DllImport("gdi32.dll", CharSet=CharSet.Auto)]
        private static extern uint SetTextColor(IntPtr hdc, int crColor);
        [DllImport("gdi32.dll", CharSet=CharSet.Auto)]
        private static extern uint SetBkColor(IntPtr hdc, int crColor);
        /// <summary>
        /// Builds the pane for PictureBox p. It sets up lists, DPI, font and canvases; then it
        /// either copies its state from the base pane or creates a fresh listHist and loads path;
        /// finally it draws, creates drive buttons and reads the archive and exec extension lists.
        /// </summary>
        public FileWindowInfo(PictureBox p, string path, bool isChild = false)
        {
            // The encoder fallback "??" and the decoder fallback "" are part of how clipString
            // trims names, so changing them changes how names are cut.
            this.FileNameEnc = Encoding.GetEncoding("Shift_JIS", new EncoderReplacementFallback("??"), new DecoderReplacementFallback(""));
            this.items = new List<FileSystemInfo>();
            this.itemDirs = new List<DirectoryInfo>();
            this.itemFiles = new List<FileInfo>();
            this.isSubDir = 1;
            this.arcItems = new List<ArcItem>();
            this.arcSelItems = new List<ArcItem>();
            this.arcExts = new List<string>();
            this.findFiles = new List<FileSystemInfo>();
            this.findFilesStr = "";
            this.incSerchMatchList = new List<int>();
            this.histPath = new List<HistPathData>();
            this.SelItems = new List<FileSystemInfo>();
            this.findFilesPath = "";
            // Two canvases and two Graphics objects for the scrolling double buffer; updateCanvas
            // fills them.
            this.canvas = new Bitmap[2];
            this.g = new Graphics[2];
            this.pictBox = p;
            this.sysDpi = Def.getSystemDPI();
            this.nowDpi = Def.getDPI(p.Handle);
            // Top padding on the PictureBox. point2pos subtracts vSet.filesPadTop when it maps a
            // click to a row.
            this.pictBox.Padding = new Padding(0, this.vSet.filesPadTop, 0, 0);
            // The font must be set up before the canvases, because updateCanvas sizes the bitmaps
            // from itemChSize.
            this.updateItemFont();
            this.updateCanvas();
            if (isChild && (this.iSet.baseFileWin != null))
            {
                this.isMainWin = false;
                this.currentPath = this.iSet.baseFileWin.currentPath;
                // Copies the base pane's lists, response time, '..' flag, listHist and cleaned
                // history into this pane. Marks are not copied, and SelItems is cleared right
                // after.
                this.iSet.baseFileWin.copyFileWindowInfoData(this);
                this.SelItems.Clear();
                // Asked for the base pane's own folder (or no folder): LIST_NOUPDATE keeps the
                // copied lists and only re-sorts and re-measures them. Any other path goes through
                // the cache rules of LIST_HIST_TIME.
                if (this.currentPath.Equals(path) || (path.Length == 0))
                {
                    this.updateFiles(this.currentPath, Def.LIST_NOUPDATE);
                }
                else
                {
                    this.updateFiles(path, Def.LIST_HIST_TIME);
                }
            }
            else
            {
                this.isMainWin = true;
                // Walks up from the requested path to the nearest folder that exists, so a start
                // path that has been deleted still opens.
                this.currentPath = this.searchExistFolder(path, true);
                // listHist must exist before updateFiles runs, because updateFiles both reads it
                // and adds to it.
                this.listHist = new ListHistData(this.iSet.ListHistoryNum, this.iSet.ListHistoryUseThTime, this);
                // Enumerates the start folder with isBG set to true: no wait cursor, no cancel
                // dialog and no error box during start-up. The listing is then stored in the
                // cache.
                this.getFileList(new DirectoryInfo(this.currentPath), out this.itemFiles, out this.itemDirs, out this.itemListRspTime, true);
                this.listHist.add(this.currentPath, this.itemDirs, this.itemFiles, this.itemListRspTime, true);
                // LIST_HIST_FORCE makes updateFiles take the listing just cached instead of
                // enumerating the folder a second time.
                this.updateFiles(this.currentPath, Def.LIST_HIST_FORCE);
            }
            this.showFiles(0);
            this.updateDriveButtons();
            this.updateArcExtList();
            // Extensions are split on ';' as written in the setting; pressEnter compares them with
            // upper-cased file extensions.
            this.exeExts = this.iSet.ExecFileExts.Split(new char[] { ';' }).ToList<string>();
        }

        /// <summary>
        /// Only the main pane removes its drive buttons, clears its lists and disposes its font,
        /// Graphics objects and bitmaps here; a child pane leaves all of these alone.
        /// </summary>
        ~FileWindowInfo()
        {
            if (this.isMainWin)
            {
                this.DeleteDriveButton();
                this.items.Clear();
                this.itemDirs.Clear();
                this.itemFiles.Clear();
                this.arcItems.Clear();
                this.arcSelItems.Clear();
                this.arcExts.Clear();
                if (this.itemFont != null)
                {
                    this.itemFont.Dispose();
                }
                for (int i = 0; i < 2; i++)
                {
                    if (this.g[i] != null)
                    {
                        this.g[i].Dispose();
                    }
                    if (this.canvas[i] != null)
                    {
                        this.canvas[i].Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the shared cursor history with a copy, so cursor positions recorded from now on
        /// stay in this pane's copy.
        /// </summary>
        public void useTempHistCursor()
        {
            this.histCursor = this.histCursor.getCopy();
        }

        /// <summary>
        /// Seeds copyTarget from this pane. The lists are copied into new List objects that hold
        /// the same FileSystemInfo instances, listHist is passed by reference, and the path history
        /// is reduced by getHistPathData, which also returns the matching pointer.
        /// </summary>
        public void copyFileWindowInfoData(FileWindowInfo copyTarget)
        {
            copyTarget.items = new List<FileSystemInfo>(this.items);
            copyTarget.itemDirs = new List<DirectoryInfo>(this.itemDirs);
            copyTarget.itemFiles = new List<FileInfo>(this.itemFiles);
            copyTarget.itemListRspTime = this.itemListRspTime;
            copyTarget.isSubDir = this.isSubDir;
            copyTarget.listHist = this.listHist;
            copyTarget.histPathPtr = this.getHistPathData(ref copyTarget.histPath);
        }

        /// <summary>
        /// Reloads the archive extension list from aSet, for example after the settings have
        /// changed.
        /// </summary>
        public void updateArcExtList()
        {
            this.arcExts = this.aSet.ArcExts();
        }

        /* drive list */
        public bool updateDriveButtons()
        {
            // Layout is suspended while the controls are removed and added, so the parent lays
            // itself out once rather than once per button.
            this.pictBox.Parent.SuspendLayout();
            this.DeleteDriveButton();
            string[] logicalDrives = Directory.GetLogicalDrives();
            this.driveButtons = new DriveButton[logicalDrives.Length];
            for (int i = 0; i < logicalDrives.Length; i++)
            {
                this.driveButtons[i] = new DriveButton();
                this.driveButtons[i].id = i;
                this.driveButtons[i].dInfo = new DriveInfo(logicalDrives[i]);
                this.driveButtons[i].Name = "DB" + i.ToString();
                this.driveButtons[i].Text = logicalDrives[i].ToUpper();
                this.driveButtons[i].Font = this.itemFont;
                // Each button is six character cells wide and two tall, so it grows with the font
                // and the DPI.
                this.driveButtons[i].Size = new Size(this.itemChSize.Width * 6, this.itemChSize.Height * 2);
                this.driveButtons[i].Location = new Point(0, this.pictBox.Top + (this.driveButtons[i].Height * i));
                this.driveButtons[i].FlatStyle = FlatStyle.Flat;
                // A case-insensitive prefix test picks the drive of the shown folder: "C:\"
                // matches "c:\Work\a", and that button gets the selected colours.
                if (this.currentPath.StartsWith(logicalDrives[i], StringComparison.OrdinalIgnoreCase))
                {
                    this.driveButtons[i].ForeColor = this.vSet.colBack;
                    this.driveButtons[i].BackColor = this.vSet.colSelect;
                }
                else
                {
                    this.driveButtons[i].ForeColor = SystemColors.ControlDark;
                    this.driveButtons[i].BackColor = this.vSet.colBack;
                }
                this.pictBox.Parent.Controls.Add(this.driveButtons[i]);
                this.driveButtons[i].Click += new EventHandler(this.OnClickDriveButton);
                this.driveButtons[i].Paint += new PaintEventHandler(this.OnPaintDriveButton);
            }
            this.pictBox.Parent.ResumeLayout();
            // Rechecks the shown folder now that the drive list is current; if its drive has gone,
            // the pane moves to a folder that exists.
            string str = this.searchExistFolder(this.currentPath, true);
            if (str != this.currentPath)
            {
                this.updateFiles(str, Def.LIST_HIST_TIME);
                this.showFiles(0);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Draws a small coloured dot in the lower-right corner of a drive button according to its
        /// drive type, with a ring in the background colour one pixel larger around it. For
        /// example, with a 8-pixel cell on a 48-wide button, the ring starts at x 37 with width 10
        /// and the dot at x 38 with width 8. RAM disks and unknown types get no dot.
        /// </summary>
        private void OnPaintDriveButton(object sender, PaintEventArgs e)
        {
            if (this.vSet.drvBadgeEnable)
            {
                DriveButton driveButton = (DriveButton) sender;
                int width = this.itemChSize.Width;
                SolidBrush brush = new SolidBrush(this.vSet.colBack);
                Rectangle rect = new Rectangle(driveButton.Width - width - 3, (driveButton.Height - width) - 3, width + 2, width + 2);
                SolidBrush badgeBrush = null;
                Rectangle badgeRect = new Rectangle(driveButton.Width - width - 2, (driveButton.Height - width) - 2, width, width);

                switch (driveButton.dInfo.DriveType)
                {
                    case DriveType.Fixed:
                        e.Graphics.FillEllipse(brush, rect);
                        badgeBrush = new SolidBrush(this.vSet.colDrvFix);
                        e.Graphics.FillEllipse(badgeBrush, badgeRect);
                        break;

                    case DriveType.Network:
                        e.Graphics.FillEllipse(brush, rect);
                        badgeBrush = new SolidBrush(this.vSet.colDrvNetwork);
                        e.Graphics.FillEllipse(badgeBrush, badgeRect);
                        break;

                    case DriveType.Removable:
                        e.Graphics.FillEllipse(brush, rect);
                        badgeBrush = new SolidBrush(this.vSet.colDrvRemovable);
                        e.Graphics.FillEllipse(badgeBrush, badgeRect);
                        break;

                    case DriveType.Ram:
                        break;

                    case DriveType.CDRom:
                        e.Graphics.FillEllipse(brush, rect);
                        badgeBrush = new SolidBrush(this.vSet.colDrvCdrom);
                        e.Graphics.FillEllipse(badgeBrush, badgeRect);
                        break;

                    default:
                        break;
                }
                // Both brushes are disposed on every path; badgeBrush stays null for drive types
                // that draw nothing.
                brush.Dispose();
                if (badgeBrush != null)
                {
                    badgeBrush.Dispose();
                }
            }
        }

        /// <summary>
        /// The button text is the logical drive string, such as "C:\". changeDrive uses it to find
        /// the last folder visited on that drive, and the button colours are then updated before
        /// the owner's callback runs.
        /// </summary>
        private void OnClickDriveButton(object sender, EventArgs e)
        {
            DriveButton db = (DriveButton) sender;
            this.changeDrive(db.Text);
            this.updateDriveButtonColor(-1);
            if (this.OnClickDrvButton != null)
            {
                this.OnClickDrvButton(db);
            }
        }

        /// <summary>
        /// Removes every drive button from the parent (if the pane still has a parent), unhooks the
        /// click handler and disposes it. Afterwards driveButtons is null, which updateDriveButtons
        /// expects before it builds new buttons.
        /// </summary>
        private void DeleteDriveButton()
        {
            if (this.driveButtons != null)
            {
                foreach (DriveButton button in this.driveButtons)
                {
                    if (this.pictBox.Parent != null)
                    {
                        this.pictBox.Parent.Controls.Remove(button);
                    }
                    button.Click -= new EventHandler(this.OnClickDriveButton);
                    button.Dispose();
                }
                this.driveButtons = null;
            }
        }

        /// <summary>
        /// Highlights the button at index id and greys out the rest. With id -1 the index is found
        /// by comparing button texts with the upper-cased root of currentPath, such as "D:\"; if no
        /// button matches, id stays -1 and no button is highlighted.
        /// </summary>
        private void updateDriveButtonColor(int id)
        {
            if (id == -1)
            {
                DirectoryInfo info = new DirectoryInfo(this.currentPath);
                for (int i = 0; i < this.driveButtons.Length; i++)
                {
                    if (this.driveButtons[i].Text == info.Root.FullName.ToUpper())
                    {
                        id = i;
                        break;
                    }
                }
            }
            for (int j = 0; j < this.driveButtons.Length; j++)
            {
                if (j == id)
                {
                    this.driveButtons[j].ForeColor = this.vSet.colBack;
                    this.driveButtons[j].BackColor = this.vSet.colSelect;
                }
                else
                {
                    this.driveButtons[j].ForeColor = SystemColors.ControlDark;
                    this.driveButtons[j].BackColor = this.vSet.colBack;
                }
            }
        }

        /// <summary>
        /// Shows the drive picker at the pane's top-left corner plus the configured offsets, using
        /// the DriveInfo of each button. selectedDriveId is -1 when nothing was chosen, in which
        /// case the drive does not change.
        /// </summary>
        public void showChangeDriveDialog()
        {
            DriveInfo[] drives = new DriveInfo[this.driveButtons.Length];
            for (int i = 0; i < this.driveButtons.Length; i++)
            {
                drives[i] = this.driveButtons[i].dInfo;
            }
            Form_SelectDrive drive = new Form_SelectDrive(drives);
            drive.StartPosition = FormStartPosition.Manual;
            drive.Top = (this.pictBox.Parent.Top + this.pictBox.Top) + this.vSet.ofstY;
            drive.Left = (this.pictBox.Parent.Left + this.pictBox.Left) + this.vSet.ofstX;
            if ((drive.ShowDialog(this.pictBox.Parent) == DialogResult.OK) && (drive.selectedDriveId != -1))
            {
                this.changeDrive(drives[drive.selectedDriveId].Name);
            }
            drive.Dispose();
        }

        /// <summary>
        /// Recreates itemFont at the configured size scaled by nowDpi / sysDpi; for example, 9
        /// points at 144 DPI on a 96 DPI system becomes 13.5. It then measures one "A" without
        /// typographic padding to get the cell size that all layout uses.
        /// </summary>
        public void updateItemFont()
        {
            if (this.itemFont != null)
            {
                this.itemFont.Dispose();
            }
            this.itemFont = new Font(this.vSet.itemFontName, (this.vSet.itemFontSize * this.nowDpi) / this.sysDpi);
            Bitmap image = new Bitmap(100, 100);
            Graphics graphics = Graphics.FromImage(image);
            // Size.Ceiling rounds the measured width and height up, so cells never overlap; a
            // measured 7.3 x 15.1 becomes 8 x 16.
            this.itemChSize = Size.Ceiling(graphics.MeasureString("A", this.itemFont, 100, StringFormat.GenericTypographic));
            graphics.Dispose();
            image.Dispose();
        }

        // 一覧に1行を表示するのに要る高さ (上下の余白込み)
        public int getListMinHeight()
        {
            return this.itemChSize.Height + this.vSet.filesPadTop * 2;
        }

        /// <summary>
        /// Rebuilds both canvases for the current pane size. Nothing happens when the PictureBox
        /// has no size, such as while the window is minimised, so the previous bitmaps stay.
        /// </summary>
        public void updateCanvas()
        {
            if (!this.pictBox.Size.IsEmpty)
            {
                this.pictBoxSize = this.pictBox.Size;
                for (int i = 0; i < 2; i++)
                {
                    if (this.g[i] != null)
                    {
                        this.g[i].Dispose();
                    }
                    if (this.canvas[i] != null)
                    {
                        this.canvas[i].Dispose();
                    }
                    // Each bitmap is one widest possible column wider and one row taller than the
                    // pane. For example, an 800 x 600 pane with 8 x 16 cells, markLen 2,
                    // itemLenMax 40 and extLenMax 8 gives 800 + 8 * 50 = 1200 by 616 pixels.
                    this.canvas[i] = new Bitmap(this.pictBoxSize.Width + (this.itemChSize.Width * ((this.vSet.markLen + this.vSet.itemLenMax) + this.vSet.extLenMax)), this.pictBoxSize.Height + this.itemChSize.Height);
                    this.g[i] = Graphics.FromImage(this.canvas[i]);
                }
            }
        }

        /// <summary>
        /// Loads path into itemDirs, itemFiles and items and recomputes the name widths. The result
        /// is 0 when the folder is missing or the listing failed or was cancelled, 1 when the
        /// folder was enumerated, and 2 when the cached listing was used. With LIST_NOUPDATE the
        /// current lists are kept and the result is 0 even for a folder that exists.
        /// </summary>
        public int updateFiles(string path, int refreshType = Def.LIST_GET_FORCE)
        {
            int num = 0;
            DirectoryInfo info = new DirectoryInfo(path);
            // The existence check has a timeout, so an unreachable network path ends up in the
            // error box instead of blocking the UI.
            if (Def.IsExist(Def.DIR, path, this.iSet.TH_IsExistTimeout))
            {
                // Opening another folder resets horizontal and vertical scrolling and drops the
                // marks; reloading the same folder keeps them.
                if (this.currentPath != path)
                {
                    this.firstColumnNum = 0;
                    this.topLineItemPos = 0;
                    this.SelItems.Clear();
                }
                if (refreshType != Def.LIST_NOUPDATE)
                {
                    List<FileInfo> files;
                    List<DirectoryInfo> dirs;
                    long rspTime;
                    // The cache is used when the caller forces it, or under LIST_HIST_TIME when
                    // the cached listing was slow to get. For example, with ListHistoryUseThTime
                    // at 500 a folder that took 1200 ms comes from the cache, while one that took
                    // 30 ms is enumerated again.
                    if (this.listHist.get(path, out dirs, out files, out rspTime) && ((refreshType == Def.LIST_HIST_FORCE) || ((refreshType == Def.LIST_HIST_TIME) && (rspTime >= this.iSet.ListHistoryUseThTime))))
                    {
                        this.itemFiles = files;
                        this.itemDirs = dirs;
                        this.itemListRspTime = rspTime;
                        num = 2;
                    }
                    if (num != 2)
                    {
                        // On failure or cancel the method returns at once with 0, leaving the
                        // lists, currentPath and history as they were.
                        if (!this.getFileList(info, out files, out dirs, out rspTime, false))
                        {
                            return num;
                        }
                        this.itemFiles = files;
                        this.itemDirs = dirs;
                        this.itemListRspTime = rspTime;
                        num = 1;
                    }
                    // Folders that are reparse points are removed from the list. Decrementing
                    // index after RemoveAt makes the loop look at the entry that moved into the
                    // freed slot.
                    for (int index = 0; index < this.itemDirs.Count; index++)
                    {
                        if ((this.itemDirs[index].Attributes & FileAttributes.ReparsePoint) == FileAttributes.ReparsePoint)
                        {
                            this.itemDirs.RemoveAt(index--);
                        }
                    }
                    // Only a drive root has no parent, so only there is the '..' row left out.
                    if (info.Parent != null)
                    {
                        this.isSubDir = 1;
                    }
                    else
                    {
                        this.isSubDir = 0;
                    }
                    if (this.SelItems.Count != 0)
                    {
                        // Marks are carried over by name, folders against folders and files
                        // against files. The new objects from the fresh listing are stored,
                        // because mark drawing uses Contains on items.
                        List<FileSystemInfo> newSelItems = new List<FileSystemInfo>();
                        foreach (FileSystemInfo sel in this.SelItems)
                        {
                            if ((sel.Attributes & FileAttributes.Directory) == FileAttributes.Directory)
                            {
                                int pos = this.itemDirs.FindIndex(a => a.Name == sel.Name);
                                if (pos != -1)
                                {
                                    newSelItems.Add(this.itemDirs[pos]);
                                }
                            }
                            else
                            {
                                int pos = this.itemFiles.FindIndex(a => a.Name == sel.Name);
                                if (pos != -1)
                                {
                                    newSelItems.Add(this.itemFiles[pos]);
                                }
                            }
                        }
                        this.SelItems.Clear();
                        this.SelItems.AddRange(newSelItems);
                    }
                }
                // From here the folder counts as shown: the refresh time is taken, the listing is
                // stored in listHist, the folder goes onto the path history and items is rebuilt
                // in sort order.
                this.currentPath = path;
                this.itemListRefreshTime = this.iSet.totalTime.ElapsedMilliseconds;
                this.listHist.add(path, this.itemDirs, this.itemFiles, this.itemListRspTime, false);
                this.setHistPath(MODE_NORMAL, path);
                this.sortFiles();
                Encoding encoding = Encoding.GetEncoding("Shift_JIS");
                // Widths start at 8 name bytes and 4 extension bytes. Extension includes the dot,
                // so "report.xlsx" counts 6 bytes of name and 5 of extension. Folder names count
                // entirely toward the name width.
                this.NameMaxByte = 8;
                this.ExtMaxByte = 4;
                for (int i = 0; i < this.itemFiles.Count; i++)
                {
                    int byteCount = encoding.GetByteCount(this.itemFiles[i].Name.Substring(0, this.itemFiles[i].Name.Length - this.itemFiles[i].Extension.Length));
                    if (this.NameMaxByte < byteCount)
                    {
                        this.NameMaxByte = byteCount;
                    }
                    byteCount = encoding.GetByteCount(this.itemFiles[i].Extension);
                    if (this.ExtMaxByte < byteCount)
                    {
                        this.ExtMaxByte = byteCount;
                    }
                }
                for (int j = 0; j < this.itemDirs.Count; j++)
                {
                    int byteCount = encoding.GetByteCount(this.itemDirs[j].Name);
                    if (this.NameMaxByte < byteCount)
                    {
                        this.NameMaxByte = byteCount;
                    }
                }
                // The uncapped widths are kept before capping, so the single-line layout can show
                // long names in full when the pane is wide enough.
                this.NameMaxByteAct = this.NameMaxByte;
                this.ExtMaxByteAct = this.ExtMaxByte;
                if (this.NameMaxByte > this.vSet.itemLenMax)
                {
                    this.NameMaxByte = this.vSet.itemLenMax;
                }
                if (this.ExtMaxByte > this.vSet.extLenMax)
                {
                    this.ExtMaxByte = this.vSet.extLenMax;
                }
                // The main pane tells the base window whether the cache was used (2), the folder
                // was read (1) or nothing was loaded (0).
                if (this.isMainWin && (this.iSet.baseWin != null))
                {
                    this.iSet.baseWin.updateCacheUseState(num);
                }
            }
            else
            {
                Form_MsgBox.Show((Form) this.pictBox.Parent, "指定されたパスが見つかりません" + Environment.NewLine + path, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            return num;
        }

        /// <summary>
        /// Convenience overload for callers that cannot cancel a background listing; it passes a
        /// local false flag.
        /// </summary>
        public bool getFileList(DirectoryInfo di, out List<FileInfo> files, out List<DirectoryInfo> dirs, out long time, bool isBG)
        {
            bool cancelBG = false;
            return this.getFileList(di, out files, out dirs, out time, isBG, ref cancelBG);
        }

        /// <summary>
        /// Enumerates the files and subfolders of di on two parallel tasks and returns true if both
        /// finished. On cancel or error it returns false, with files and dirs holding what was
        /// gathered and time the milliseconds spent. A foreground call (isBG false) shows a wait
        /// cursor and, after GetListCancelDlgShowTime ms, a cancel dialog with a running count. A
        /// background call stops when the caller's cancelBG becomes true.
        /// </summary>
        public bool getFileList(DirectoryInfo di, out List<FileInfo> files, out List<DirectoryInfo> dirs, out long time, bool isBG, ref bool cancelBG)
        {
            CancellationToken token;
            bool flag = false;
            List<FileInfo> tmpFList = new List<FileInfo>();
            List<DirectoryInfo> tmpDList = new List<DirectoryInfo>();
            long num = 0L;
            Form_WaitCancel cancel = null;
            if (!isBG)
            {
                Cursor.Current = Cursors.WaitCursor;
            }
            try
            {
                // The result starts as true and is set to false only by a cancel or an exception.
                flag = true;
                Task[] tasks = new Task[2];
                bool isDone = false;
                CancellationTokenSource source = new CancellationTokenSource();
                token = source.Token;
                long startTime = this.iSet.totalTime.ElapsedMilliseconds;
                // The token is checked on every entry as well as passed to Task.Run, so cancelling
                // stops the enumeration between entries.
                tasks[0] = Task.Run(delegate
                {
                    foreach (FileInfo info in di.EnumerateFiles())
                    {
                        if (token.IsCancellationRequested)
                        {
                            return;
                        }
                        tmpFList.Add(info);
                    }
                }, token);
                tasks[1] = Task.Run(delegate
                {
                    foreach (DirectoryInfo info in di.EnumerateDirectories())
                    {
                        if (token.IsCancellationRequested)
                        {
                            return;
                        }
                        tmpDList.Add(info);
                    }
                }, token);
                // First wait, up to the dialog delay. Most folders finish here and never show the
                // dialog.
                isDone = Task.WaitAll(tasks, this.iSet.GetListCancelDlgShowTime);
                if (!isBG && !isDone)
                {
                    cancel = new Form_WaitCancel("ファイル一覧収集中...", this.isMainWin ? 2 : 0) {
                        StartPosition = FormStartPosition.Manual,
                        Left = (this.pictBox.Parent.Left + this.pictBox.Left) + this.vSet.ofstX + 10,
                        Top = (this.pictBox.Parent.Top + this.pictBox.Top) + this.vSet.ofstY + 10
                    };
                    cancel.setText(String.Empty);
                    // The count is blank until the first poll fills it in.
                    cancel.Show(this.pictBox.Parent);
                }
                // Polls every 200 ms until both tasks finish. Application.DoEvents keeps the
                // window responsive and lets the user close the dialog or other handlers set
                // cancelBG.
                while (!isDone)
                {
                    isDone = Task.WaitAll(tasks, 200);
                    if (cancel != null)
                    {
                        // The dialog is disposed once the user has closed it, which is taken as a
                        // cancel request.
                        if (cancel.IsDisposed)
                        {
                            source.Cancel();
                            flag = false;
                            break;
                        }
                        cancel.setText((tmpFList.Count + tmpDList.Count).ToString());
                    }
                    else if (isBG & cancelBG)
                    {
                        source.Cancel();
                        flag = false;
                        break;
                    }
                    Application.DoEvents();
                }
                // The elapsed time is also measured after a cancel; updateFiles compares it with
                // ListHistoryUseThTime when deciding whether to use the cache next time.
                num = this.iSet.totalTime.ElapsedMilliseconds - startTime;
                if ((cancel != null) && (!cancel.IsDisposed))
                {
                    cancel.Close();
                }
                source.Dispose();
            }
            catch (Exception exception)
            {
                flag = false;
                if ((cancel != null) && (!cancel.IsDisposed))
                {
                    cancel.Close();
                }
                if (!isBG)
                {
                    this.show1stException(exception, di.FullName);
                }
            }
            if (!isBG)
            {
                Cursor.Current = Cursors.Default;
            }
            files = tmpFList;
            dirs = tmpDList;
            time = num;
            return flag;
        }

        /// <summary>
        /// Unwraps nested AggregateException objects down to the first inner exception. It shows an
        /// access-denied message for UnauthorizedAccessException and the exception text for
        /// anything else.
        /// </summary>
        private void show1stException(Exception ex, string path)
        {
            if (ex is AggregateException)
            {
                this.show1stException(((AggregateException) ex).InnerExceptions[0], path);
            }
            else if (ex is UnauthorizedAccessException)
            {
                Form_MsgBox.Show((Form) this.pictBox.Parent, "このフォルダへのアクセス権がありません" + Environment.NewLine + path, "アクセスエラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else
            {
                Form_MsgBox.Show((Form) this.pictBox.Parent, ex.Message, "想定外エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        public long getResponseTime()
        {
            return this.itemListRspTime;
        }

        /// <summary>
        /// Ratio of the time since the list was loaded to how long loading took. For example, 10 s
        /// after a load that took 200 ms it returns 50. A zero response time returns 0 instead of
        /// dividing by zero.
        /// </summary>
        public long getMagFromLastRefresh()
        {
            if (this.itemListRspTime == 0L)
            {
                return 0L;
            }
            return ((this.iSet.totalTime.ElapsedMilliseconds - this.itemListRefreshTime) / this.itemListRspTime);
        }

        /// <summary>
        /// Reads the entry list of arcFile and switches the pane to archive view. It returns false,
        /// after a message, when the file is missing, the read reports an error code or an
        /// exception is thrown. The previous archive list and marks are cleared before the read,
        /// and the mode changes only on success.
        /// </summary>
        private bool updateFilesArc(FileInfo arcFile)
        {
            this.currentArcFile = arcFile;
            this.arcItems.Clear();
            this.arcSelItems.Clear();
            int arcNum = 0;
            try
            {
                arcNum = ArchFuncs.GetFileListInArc(arcFile, this.aSet.ArcSortType, ref this.arcItems);
                if (arcNum == ArchFuncs.RET_NOFILE)
                {
                    Form_MsgBox.Show((Form) this.pictBox.Parent, "ファイルが見つかりません" + Environment.NewLine + " >> " + arcFile.Name, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return false;
                }
                if (arcNum != ArchFuncs.RET_OK)
                {
                    Form_MsgBox.Show((Form) this.pictBox.Parent, "圧縮ファイルの展開に失敗しました : " + arcNum.ToString() + Environment.NewLine + " >> " + arcFile.Name, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return false;
                }
            }
            catch (Exception exception)
            {
                Form_MsgBox.Show((Form) this.pictBox.Parent, "圧縮ファイルの展開に失敗しました" + Environment.NewLine + " >> " + exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            // Called while the mode is still the folder mode, so the folder's cursor history
            // stores the archive's file name; leaving the archive then puts the cursor back on it.
            this.setHistCursorCurrent();
            this._currentMode = MODE_ARCHIVE;
            this.cursorPos = 0;
            // The archive view always has a '..' row at position 0 that leads back to the folder.
            this.isSubDir = 1;
            this.showFiles(0);
            return true;
        }

        /// <summary>
        /// Rebuilds items from itemDirs and itemFiles according to vSet.fileSortType, which packs a
        /// sort key (SORT_MASK) with a reverse flag and an attribute-grouping flag. Folders always
        /// come before files, even in reverse. With the attribute flag, entries are first grouped
        /// by getAttrType, and the reverse flag reverses every key, name ties included.
        /// </summary>
        public void sortFiles()
        {
            int sortType = (this.vSet.fileSortType & Def.SORT_MASK);
            int revFlag = (this.vSet.fileSortType & Def.SORT_FLAG_REV);
            int attrFlag = (this.vSet.fileSortType & Def.SORT_FLAG_ATTR);
            this.items.Clear();
            switch (sortType)
            {
                // Extension sort compares upper-cased extensions and then names. Folders have no
                // extension to sort by and are ordered by name only.
                case Def.SORT_EXT:
                    if (revFlag != 0)
                    {
                        if (attrFlag != 0)
                        {
                            this.items.AddRange(this.itemDirs.OrderByDescending(a => this.getAttrType(a)).ThenByDescending(a => a.Name));
                            this.items.AddRange(this.itemFiles.OrderByDescending(a => this.getAttrType(a)).ThenByDescending(a => a.Extension.ToUpper()).ThenByDescending(a => a.Name));
                        }
                        else
                        {
                            this.items.AddRange(this.itemDirs.OrderByDescending(a => a.Name));
                            this.items.AddRange(this.itemFiles.OrderByDescending(a => a.Extension.ToUpper()).ThenByDescending(a => a.Name));
                        }
                    }
                    else if (attrFlag != 0)
                    {
                        this.items.AddRange(this.itemDirs.OrderBy(a => this.getAttrType(a)).ThenBy(a => a.Name));
                        this.items.AddRange(this.itemFiles.OrderBy(a => this.getAttrType(a)).ThenBy(a => a.Extension.ToUpper()).ThenBy(a => a.Name));
                    }
                    else
                    {
                        this.items.AddRange(this.itemDirs.OrderBy(a => a.Name));
                        this.items.AddRange(this.itemFiles.OrderBy(a => a.Extension.ToUpper()).ThenBy(a => a.Name));
                    }
                    return;

                // Size sort orders files by Length and then name; folders are ordered by name,
                // because folders have no length here.
                case Def.SORT_SIZE:
                    if (revFlag != 0)
                    {
                        if (attrFlag != 0)
                        {
                            this.items.AddRange(this.itemDirs.OrderByDescending(a => this.getAttrType(a)).ThenByDescending(a => a.Name));
                            this.items.AddRange(this.itemFiles.OrderByDescending(a => this.getAttrType(a)).ThenByDescending(a => a.Length).ThenByDescending(a => a.Name));
                        }
                        else
                        {
                            this.items.AddRange(this.itemDirs.OrderByDescending(a => a.Name));
                            this.items.AddRange(this.itemFiles.OrderByDescending(a => a.Length).ThenByDescending(a => a.Name));
                        }
                    }
                    else if (attrFlag != 0)
                    {
                        this.items.AddRange(this.itemDirs.OrderBy(a => this.getAttrType(a)).ThenBy(a => a.Name));
                        this.items.AddRange(this.itemFiles.OrderBy(a => this.getAttrType(a)).ThenBy(a => a.Length).ThenBy(a => a.Name));
                    }
                    else
                    {
                        this.items.AddRange(this.itemDirs.OrderBy(a => a.Name));
                        this.items.AddRange(this.itemFiles.OrderBy(a => a.Length).ThenBy(a => a.Name));
                    }
                    return;

                // Date sort orders folders and files alike by LastWriteTime and then by name.
                case Def.SORT_DATE:
                    if (revFlag != 0)
                    {
                        if (attrFlag != 0)
                        {
                            this.items.AddRange(this.itemDirs.OrderByDescending(a => this.getAttrType(a)).ThenByDescending(a => a.LastWriteTime).ThenByDescending(a => a.Name));
                            this.items.AddRange(this.itemFiles.OrderByDescending(a => this.getAttrType(a)).ThenByDescending(a => a.LastWriteTime).ThenByDescending(a => a.Name));
                        }
                        else
                        {
                            this.items.AddRange(this.itemDirs.OrderByDescending(a => a.LastWriteTime).ThenByDescending(a => a.Name));
                            this.items.AddRange(this.itemFiles.OrderByDescending(a => a.LastWriteTime).ThenByDescending(a => a.Name));
                        }
                    }
                    else if (attrFlag != 0)
                    {
                        this.items.AddRange(this.itemDirs.OrderBy(a => this.getAttrType(a)).ThenBy(a => a.LastWriteTime).ThenBy(a => a.Name));
                        this.items.AddRange(this.itemFiles.OrderBy(a => this.getAttrType(a)).ThenBy(a => a.LastWriteTime).ThenBy(a => a.Name));
                    }
                    else
                    {
                        this.items.AddRange(this.itemDirs.OrderBy(a => a.LastWriteTime).ThenBy(a => a.Name));
                        this.items.AddRange(this.itemFiles.OrderBy(a => a.LastWriteTime).ThenBy(a => a.Name));
                    }
                    return;

                case Def.SORT_NAME:
                default:
                    if (revFlag != 0)
                    {
                        if (attrFlag != 0)
                        {
                            this.items.AddRange(this.itemDirs.OrderByDescending(a => this.getAttrType(a)).ThenByDescending(a => a.Name));
                            this.items.AddRange(this.itemFiles.OrderByDescending(a => this.getAttrType(a)).ThenByDescending(a => a.Name));
                        }
                        else
                        {
                            this.items.AddRange(this.itemDirs.OrderByDescending(a => a.Name));
                            this.items.AddRange(this.itemFiles.OrderByDescending(a => a.Name));
                        }
                    }
                    else if (attrFlag != 0)
                    {
                        this.items.AddRange(this.itemDirs.OrderBy(a => this.getAttrType(a)).ThenBy(a => a.Name));
                        this.items.AddRange(this.itemFiles.OrderBy(a => this.getAttrType(a)).ThenBy(a => a.Name));
                    }
                    else
                    {
                        this.items.AddRange(this.itemDirs.OrderBy(a => a.Name));
                        this.items.AddRange(this.itemFiles.OrderBy(a => a.Name));
                    }
                    return;
            }
        }

        /* file_view */

        public void showFiles(int defCurPos = 0)
        {
            SolidBrush brush = new SolidBrush(this.vSet.colBack);
            this.g[this.curCanvas].FillRectangle(brush, new Rectangle(0, 0, this.canvas[this.curCanvas].Width, this.canvas[this.curCanvas].Height));
            this.g[this.curCanvas ^ 1].FillRectangle(brush, new Rectangle(0, 0, this.canvas[this.curCanvas].Width, this.canvas[this.curCanvas].Height));
            brush.Dispose();
            switch (this._currentMode)
            {
                case MODE_NORMAL:
                    this.showFilesNormal(defCurPos);
                    break;

                case MODE_ARCHIVE:
                    this.showFilesArc();
                    break;

                case MODE_FIND_EXEC:
                case MODE_FIND_RESULT:
                    this.showFilesSearch();
                    break;
            }
        }

        /// <summary>
        /// Lays out and draws a folder. In single-column mode each row is one item with size and
        /// date; otherwise items run top to bottom in columns of LineNum rows. It then restores the
        /// cursor from the cursor history, clamps it, scrolls it into view, and draws every
        /// position (off-screen ones are skipped by the draw routine).
        /// </summary>
        private void showFilesNormal(int defCurPos)
        {
            if (this.vSet.singleColUse)
            {
                // Single-column rows round up, so a partly visible last row counts. For example, a
                // 500-pixel pane with padding 4 and 16-pixel rows gives (492 + 15) / 16 = 31 rows.
                this.LineNum = ((this.pictBoxSize.Height - (this.vSet.filesPadTop * 2)) + this.itemChSize.Height) - 1;
                this.LineNum /= this.itemChSize.Height;
                this.LineLenPix = this.pictBoxSize.Width;
            }
            else
            {
                // Multi-column rows round down, so a column holds only whole rows: 492 / 16 = 30.
                this.LineNum = this.pictBoxSize.Height - (this.vSet.filesPadTop * 2);
                this.LineNum /= this.itemChSize.Height;
                this.LineLenPix = this.itemChSize.Width * ((this.vSet.markLen + this.NameMaxByte) + this.ExtMaxByte);
                // Columns at least partly visible, rounded up. For example, an 800-pixel pane with
                // 224-pixel columns gives ceil(3.57) = 4 partly shown and 3 fully shown.
                this.partShownColumns = (this.pictBoxSize.Width + this.LineLenPix) - 1;
                this.partShownColumns /= this.LineLenPix;
                if (this.partShownColumns == 0)
                {
                    this.partShownColumns = 1;
                }
                this.fullShownColumns = this.pictBox.Width / this.LineLenPix;
                if (this.items != null)
                {
                    // Columns needed for all positions, rounded up: 100 items plus '..' with 37
                    // rows per column gives ceil(101 / 37) = 3.
                    this.allItemColumnNum = (this.items.Count + this.isSubDir) + this.LineNum;
                    this.allItemColumnNum--;
                    this.allItemColumnNum /= this.LineNum;
                }
                else
                {
                    this.allItemColumnNum = 0;
                }
            }
            // The remembered name is looked up in items and shifted by isSubDir. A remembered ".."
            // or a name that no longer exists leaves the cursor at defCurPos.
            string curName = this.histCursor.Get(this.currentPath);
            if (curName.Length != 0)
            {
                this.cursorPos = this.items.FindIndex(a => a.Name == curName);
            }
            else
            {
                this.cursorPos = -1;
            }
            if (this.cursorPos == -1)
            {
                this.cursorPos = defCurPos;
            }
            else
            {
                this.cursorPos += this.isSubDir;
            }
            // Clamps the cursor to the last position. On an empty root listing this gives -1, and
            // the list is then drawn as "No files".
            if (this.cursorPos >= (this.items.Count + this.isSubDir))
            {
                this.cursorPos = (this.items.Count + this.isSubDir) - 1;
            }
            // Keeps the cursor LIST_SCROLL_TH rows away from the top and bottom edges. If the
            // cursor is above the top row, the view starts that many rows before it (but not
            // before 0); if it is near the bottom, the view moves down just enough.
            if (this.vSet.singleColUse)
            {
                if (this.topLineItemPos > this.cursorPos)
                {
                    this.topLineItemPos = this.cursorPos - Def.LIST_SCROLL_TH;
                    if (this.topLineItemPos < 0)
                    {
                        this.topLineItemPos = 0;
                    }
                }
                else if ((this.topLineItemPos + this.LineNum) < (this.cursorPos + Def.LIST_SCROLL_TH))
                {
                    this.topLineItemPos = (this.cursorPos - this.LineNum) + Def.LIST_SCROLL_TH;
                }
            }
            else if (((this.firstColumnNum == 0) || ((this.firstColumnNum * this.LineNum) > this.cursorPos)) || (((this.firstColumnNum + this.fullShownColumns) * this.LineNum) <= this.cursorPos) || (((this.firstColumnNum + this.fullShownColumns) * this.LineNum) > (this.items.Count + this.LineNum)))
            {
                if (this.fullShownColumns == 0)
                {
                    this.firstColumnNum = this.cursorPos / this.LineNum;
                }
                else if ((this.cursorPos / this.LineNum) > (this.fullShownColumns - 1))
                {
                    // Puts the cursor's column at the right edge of the full columns. For example,
                    // with 37 rows, 3 full columns and cursor 150 (column 4), the first shown
                    // column becomes 4 - 2 = 2.
                    this.firstColumnNum = (this.cursorPos / this.LineNum) - (this.fullShownColumns - 1);
                }
                else
                {
                    this.firstColumnNum = 0;
                }
            }
            // Only a root folder with nothing in it reaches this branch; any other folder has at
            // least its '..' row.
            if ((this.items.Count + this.isSubDir) == 0)
            {
                this.drawNoItem();
            }
            else
            {
                List<int> itemList = new List<int>(this.items.Count + this.isSubDir);
                for (int i = 0; i < (this.items.Count + this.isSubDir); i++)
                {
                    itemList.Add(i);
                }
                if (this.vSet.singleColUse)
                {
                    this.drawItemOneLine(MODE_NORMAL, itemList, true);
                    this.drawScrollBar();
                }
                else
                {
                    this.drawItemMultiLine(itemList, true);
                    this.drawScrollBar();
                }
            }
            // Assigning the bitmap is what makes the new drawing visible.
            this.pictBox.Image = this.canvas[this.curCanvas];
        }

        /// <summary>
        /// Lays out the archive view as single-line rows. The row count is one more than the whole
        /// rows that fit, so a partial bottom row is drawn. Widths start at 10 name and 5 extension
        /// bytes, grow to the widest entry and are capped by the settings. Cursor and scroll are
        /// reset to the top.
        /// </summary>
        private void showFilesArc()
        {
            this.LineNum = this.pictBoxSize.Height - this.vSet.filesPadTop;
            this.LineNum /= this.itemChSize.Height;
            this.LineNum++;
            Encoding encoding = Encoding.GetEncoding("Shift_JIS");
            this.NameMaxByte = 10;
            this.ExtMaxByte = 5;
            this.SizeMaxByte = 5;
            for (int i = 0; i < this.arcItems.Count; i++)
            {
                int byteCount = encoding.GetByteCount(this.arcItems[i].body);
                if (this.NameMaxByte < byteCount)
                {
                    this.NameMaxByte = byteCount;
                }
                byteCount = encoding.GetByteCount(this.arcItems[i].ext);
                if (this.ExtMaxByte < byteCount)
                {
                    this.ExtMaxByte = byteCount;
                }
            }
            if (this.NameMaxByte > this.vSet.itemLenMax)
            {
                this.NameMaxByte = this.vSet.itemLenMax;
            }
            if (this.ExtMaxByte > this.vSet.extLenMax)
            {
                this.ExtMaxByte = this.vSet.extLenMax;
            }
            this.cursorPos = 0;
            this.isSubDir = 1;
            this.topLineItemPos = 0;
            List<int> itemList = new List<int>(this.arcItems.Count + this.isSubDir);
            for (int j = 0; j < (this.arcItems.Count + this.isSubDir); j++)
            {
                itemList.Add(j);
            }
            this.drawItemOneLine(MODE_ARCHIVE, itemList, false);
            this.drawScrollBar();
            this.pictBox.Image = this.canvas[this.curCanvas];
        }

        /// <summary>
        /// Lays out the search results as single-line rows. Position 0 is a header describing the
        /// search, and the cursor is restored from findFilesLastPos. NameMaxByte here measures the
        /// whole name including its extension, and drawItemOneLine subtracts ExtMaxByte when
        /// drawing a file's base name.
        /// </summary>
        private void showFilesSearch()
        {
            this.LineNum = this.pictBoxSize.Height - this.vSet.filesPadTop;
            this.LineNum /= this.itemChSize.Height;
            this.LineNum++;
            Encoding encoding = Encoding.GetEncoding("Shift_JIS");
            // Width in cells available for names. When FindTargetPreSetting is set, half the pane
            // is kept, leaving room for the relative folder path; otherwise 28 cells are set aside
            // for the size column, the date column and spacing.
            int num = this.pictBoxSize.Width - this.vSet.filesPadTop;
            if (this.aSet.FindTargetPreSetting)
            {
                num /= 2;
                num /= this.itemChSize.Width;
            }
            else
            {
                num /= this.itemChSize.Width;
                num -= 7 + 19 + 2;              // sizeByte + dateTime + space
            }
            this.NameMaxByte = 15;
            this.ExtMaxByte = 4;
            this.SizeMaxByte = 5;
            for (int i = 0; i < this.findFiles.Count; i++)
            {
                int byteCount = encoding.GetByteCount(this.findFiles[i].Extension);
                if (this.ExtMaxByte < byteCount)
                {
                    this.ExtMaxByte = byteCount;
                }
                byteCount = encoding.GetByteCount(this.findFiles[i].Name);
                if (this.NameMaxByte < byteCount)
                {
                    this.NameMaxByte = byteCount;
                }
            }
            if (this.NameMaxByte > num)
            {
                this.NameMaxByte = num;
            }
            // With no results yet, the name column gets all of the width, so later results need no
            // change of layout.
            if (this.findFiles.Count == 0)
            {
                this.NameMaxByte = num;
            }
            if (this.ExtMaxByte > this.vSet.extLenMax)
            {
                this.ExtMaxByte = this.vSet.extLenMax;
            }
            this.cursorPos = this.findFilesLastPos;
            this.isSubDir = 1;
            this.topLineItemPos = 0;
            // Scrolls so a restored cursor near the bottom stays LIST_SCROLL_TH rows away from the
            // edge.
            if ((this.topLineItemPos + this.LineNum) < (this.cursorPos + Def.LIST_SCROLL_TH))
            {
                this.topLineItemPos = (this.cursorPos - this.LineNum) + Def.LIST_SCROLL_TH;
            }
            List<int> itemList = new List<int>(this.findFiles.Count + this.isSubDir);
            for (int j = 0; j < (this.findFiles.Count + this.isSubDir); j++)
            {
                itemList.Add(j);
            }
            this.drawItemOneLine(MODE_FIND_RESULT, itemList, false);
            this.drawScrollBar();
            this.pictBox.Image = this.canvas[this.curCanvas];
        }

        /// <summary>
        /// Formats a byte count into at most a few digits and a unit by counting the digit groups
        /// of "#,0". For example, 999 gives "999"; 1234 gives "1,234", and since the first group
        /// has 2 or fewer digits the comma becomes a dot and 3 characters are kept, giving "1.2K".
        /// 123456 gives "123K", 12345678 gives "12.3M", and five or more groups give "Over".
        /// </summary>
        private string makeLenText(long len)
        {
            string str = len.ToString("#,0");
            int num = str.Count<char>(c => c == ',');
            int index = str.Length;
            if (num != 0)
            {
                index = str.IndexOf(',');
                if (index <= 2)
                {
                    // A short first group keeps one more digit after it: "12,345,678" keeps 4
                    // characters after the comma becomes a dot, giving "12.3".
                    index = index + 2;
                    str = str.Replace(',', '.');
                }
            }
            switch (num)
            {
                case 0:
                    return str;

                case 1:
                    return (str.Substring(0, index) + "K");

                case 2:
                    return (str.Substring(0, index) + "M");

                case 3:
                    return (str.Substring(0, index) + "G");

                case 4:
                    return (str.Substring(0, index) + "T");
            }
            return "Over";
        }

        /// <summary>
        /// Draws the "No files" text at the top-left of the current canvas in the normal file
        /// colour.
        /// </summary>
        private void drawNoItem()
        {
            string text = "  << No files >>";
            IntPtr hdc = this.g[this.curCanvas].GetHdc();
            IntPtr hFont = this.itemFont.ToHfont();
            IntPtr oldFont = SelectObject(hdc, hFont);
            SetTextColor(hdc, ColorTranslator.ToWin32(this.vSet.colFileNormal));
            SetBkColor(hdc, ColorTranslator.ToWin32(this.vSet.colBack));
            TextOut(hdc, 0, 0, text, text.Length);
            // SelectObject gives back the font that was selected (the temporary one made by
            // ToHfont), and DeleteObject then frees it, so no GDI font handle is left behind.
            DeleteObject(SelectObject(hdc, oldFont));
            this.g[this.curCanvas].ReleaseHdc(hdc);
        }

        /// <summary>
        /// Draws the given positions in the multi-column layout: column = pos / LineNum -
        /// firstColumnNum, row = pos % LineNum. For example, with 37 rows and firstColumnNum 1,
        /// position 80 goes to column 1 (x = LineLenPix) and row 6 (y = 96 with 16-pixel rows).
        /// Positions left of the first shown column, or starting past the pane's right edge, are
        /// skipped.
        /// </summary>
        private void drawItemMultiLine(List<int> itemList, bool isMarkDraw = false)
        {
            string text;
            Color windowText = this.vSet.colBack;
            Color backColor = this.vSet.colBack;
            // A string of spaces NameMaxByte + ExtMaxByte long ("{0,N}" right-aligns one space in
            // N characters). Cut to the needed length, it blanks cells before text is drawn over
            // them.
            string str = string.Format("{0," + (this.NameMaxByte + this.ExtMaxByte).ToString() + "}", " ");
            IntPtr hdc = this.g[this.curCanvas].GetHdc();
            IntPtr hFont = this.itemFont.ToHfont();
            IntPtr oldFont = SelectObject(hdc, hFont);
            foreach (int pos in itemList)
            {
                if (pos >= (this.firstColumnNum * this.LineNum))
                {
                    int x = this.LineLenPix * ((pos / this.LineNum) - this.firstColumnNum);
                    if (x < this.pictBoxSize.Width)
                    {
                        int y = (pos % this.LineNum) * this.itemChSize.Height;
                        // The mark cells get the selection mark for a marked item and blanks
                        // otherwise, so unmarking also erases the old mark.
                        if (isMarkDraw)
                        {
                            SetTextColor(hdc, ColorTranslator.ToWin32(this.vSet.colSelect));
                            SetBkColor(hdc, ColorTranslator.ToWin32(this.vSet.colBack));
                            if ((((pos >= this.isSubDir) && (pos < (this.items.Count + this.isSubDir))) && this.SelItems.Contains(this.items[pos - this.isSubDir])))
                            {
                                TextOut(hdc, x, y, this.vSet.selMark, this.vSet.markLen);
                            }
                            else
                            {
                                TextOut(hdc, x, y, str, this.vSet.markLen);
                            }
                        }
                        x += this.itemChSize.Width * this.vSet.markLen;
                        // The cursor row is drawn inverted: the background takes the item's colour
                        // and the text takes the background colour. Every other row uses the item
                        // colour on the background.
                        if (pos == this.cursorPos)
                        {
                            this.getTextColor(pos, ref backColor);
                            windowText = this.vSet.colBack;
                        }
                        else
                        {
                            this.getTextColor(pos, ref windowText);
                            backColor = this.vSet.colBack;
                        }
                        SetTextColor(hdc, ColorTranslator.ToWin32(windowText));
                        SetBkColor(hdc, ColorTranslator.ToWin32(backColor));
                        // Blanking the whole name area first erases what was there and paints the
                        // cursor bar. Positions past the end get only this blank, in colours that
                        // getTextColor makes invisible.
                        TextOut(hdc, x, y, str, this.NameMaxByte + this.ExtMaxByte);
                        if ((pos >= 0) && (pos < (this.items.Count + this.isSubDir)))
                        {
                            if (pos < (this.itemDirs.Count + this.isSubDir))
                            {
                                if (pos < this.isSubDir)
                                {
                                    text = "<..>";
                                    TextOut(hdc, x, y, text, text.Length);
                                }
                                else
                                {
                                    // A folder name is clipped to leave vSet.dirMarkLen cells, and
                                    // the folder mark is drawn in those last cells of the name
                                    // area.
                                    text = this.clipString(this.items[pos - this.isSubDir].Name, (this.NameMaxByte + this.ExtMaxByte) - this.vSet.dirMarkLen);
                                    TextOut(hdc, x, y, text, text.Length);
                                    TextOut(hdc, x + (this.itemChSize.Width * ((this.NameMaxByte + this.ExtMaxByte) - this.vSet.dirMarkLen)), y, this.vSet.dirMark, this.vSet.dirMark.Length);
                                }
                                continue;
                            }
                            // A file with an extension is drawn in two parts: its base name
                            // clipped to NameMaxByte cells, and its extension clipped into the
                            // extension column after it. Without an extension the whole name uses
                            // the name column.
                            int extLen = this.items[pos - this.isSubDir].Extension.Length;
                            if (extLen != 0)
                            {
                                int nameLen = this.items[pos - this.isSubDir].Name.Length;
                                text = this.clipString(this.items[pos - this.isSubDir].Name.Substring(0, nameLen - extLen), this.NameMaxByte);
                                TextOut(hdc, x, y, text, text.Length);
                                text = this.clipString(this.items[pos - this.isSubDir].Extension, this.ExtMaxByte);
                                TextOut(hdc, x + (this.itemChSize.Width * this.NameMaxByte), y, text, text.Length);
                            }
                            else
                            {
                                text = this.clipString(this.items[pos - this.isSubDir].Name, this.NameMaxByte);
                                TextOut(hdc, x, y, text, text.Length);
                            }
                        }
                    }
                }
            }
            DeleteObject(SelectObject(hdc, oldFont));
            this.g[this.curCanvas].ReleaseHdc(hdc);
        }

        /// <summary>
        /// Draws the given positions as single-line rows for folder, archive or search views.
        /// Positions are sorted first, so drawing can stop at the first row below the pane. Each
        /// row is blanked across its width and then gets its name, extension, size, date and, in
        /// archive and search views, a path.
        /// </summary>
        private void drawItemOneLine(int mode, List<int> itemList, bool isMarkDraw = false)
        {
            itemList.Sort();
            // Cells across the pane after keeping filesPadTop pixels at the right for the scroll
            // bar, minus the mark cells; this is the full row width in cells.
            int num = this.pictBoxSize.Width - this.vSet.filesPadTop;
            num /= this.itemChSize.Width;
            num -= this.vSet.markLen;
            string str = string.Format("{0," + num.ToString() + "}", " ");
            // Bit 1 of singleColHideItem hides the size column (5 characters plus 2 of spacing)
            // and bit 2 hides the date column (17 plus 2).
            bool showSize = (this.vSet.singleColHideItem & 1) == 0;
            bool showDate = (this.vSet.singleColHideItem & 2) == 0;
            int sizeDateByte = 0;
            if (showSize)
            {
                sizeDateByte += 7;
            }
            if (showDate)
            {
                sizeDateByte += 19;
            }
            // Name width in folder view: the room left after extension, size and date. For
            // example, 100 cells with a 4-byte extension and both columns shown leave 100 - 4 - 26
            // = 70. If the longest name is only 30, nameByte becomes 30 and the extension gets 100
            // - 30 - 26 = 44, capped to the longest extension. Archive and search views use
            // NameMaxByte and ExtMaxByte directly.
            int nameByte = (num - this.ExtMaxByte) - sizeDateByte;
            int extMaxByte = this.ExtMaxByte;
            if (nameByte > this.NameMaxByteAct)
            {
                nameByte = this.NameMaxByteAct;
                extMaxByte = (num - nameByte) - sizeDateByte;
                if (extMaxByte > this.ExtMaxByteAct)
                {
                    extMaxByte = this.ExtMaxByteAct;
                }
            }
            int itemNum = 0;
            string basePath = null;
            switch (mode)
            {
                case MODE_NORMAL:
                    itemNum = this.items.Count + this.isSubDir;
                    break;

                case MODE_ARCHIVE:
                    itemNum = this.arcItems.Count + this.isSubDir;
                    break;

                default:
                    itemNum = this.findFiles.Count + this.isSubDir;
                    basePath = this.findFilesPath;
                    // Adds a separator to the search root so it can be cut from the front of each
                    // result's full path.
                    if (!this.findFilesPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    {
                        basePath = basePath + Path.DirectorySeparatorChar;
                    }
                    // Search rows never show marks, whatever the caller passed.
                    isMarkDraw = false;
                    break;
            }
            int x = 0;
            int y = 0;
            bool isDir = false;
            string text;
            Color windowText = this.vSet.colBack;
            Color backColor = this.vSet.colBack;
            IntPtr hdc = this.g[this.curCanvas].GetHdc();
            IntPtr hFont = this.itemFont.ToHfont();
            IntPtr oldFont = SelectObject(hdc, hFont);
            foreach (int pos in itemList)
            {
                if (pos >= this.topLineItemPos)
                {
                    x = 0;
                    y = (pos - this.topLineItemPos) * this.itemChSize.Height;
                    // Positions are ascending, so once a row starts below the pane none of the
                    // later ones can be visible.
                    if (y > this.pictBoxSize.Height)
                    {
                        break;
                    }
                    if (isMarkDraw)
                    {
                        SetTextColor(hdc, ColorTranslator.ToWin32(this.vSet.colSelect));
                        SetBkColor(hdc, ColorTranslator.ToWin32(this.vSet.colBack));
                        if ((pos >= this.isSubDir) && (pos < itemNum))
                        {
                            if (((mode == MODE_NORMAL) && this.SelItems.Contains(this.items[pos - this.isSubDir])) || ((mode == MODE_ARCHIVE) && this.arcSelItems.Contains(this.arcItems[pos - this.isSubDir])))
                            {
                                TextOut(hdc, x, y, this.vSet.selMark, this.vSet.markLen);
                            }
                            else
                            {
                                TextOut(hdc, x, y, str, this.vSet.markLen);
                            }
                        }
                        else
                        {
                            TextOut(hdc, x, y, str, this.vSet.markLen);
                        }
                    }
                    x += this.itemChSize.Width * this.vSet.markLen;
                    Color front = this.vSet.colBack;
                    // The '..' row and rows past the end get the folder colour; only the real rows
                    // pick a colour by mode.
                    if (pos < this.isSubDir)
                    {
                        front = this.vSet.colFileDir;
                    }
                    else if (pos > (itemNum - 1))
                    {
                        front = this.vSet.colFileDir;
                    }
                    else if (mode == MODE_NORMAL)
                    {
                        this.getTextColor(pos, ref front);
                    }
                    else if (mode == MODE_ARCHIVE)
                    {
                        if (this.arcItems[pos - this.isSubDir].isDir)
                        {
                            front = this.vSet.colFileDir;
                        }
                        else
                        {
                            front = this.vSet.colFileNormal;
                        }
                    }
                    else
                    {
                        // isDir is set here while choosing the colour, and is read again further
                        // down to choose the search row's text. The colour step must therefore run
                        // first for the same position.
                        isDir = (this.findFiles[pos - this.isSubDir].Attributes & FileAttributes.Directory) == FileAttributes.Directory;
                        if (isDir)
                        {
                            front = this.vSet.colFileDir;
                        }
                        else
                        {
                            front = this.vSet.colFileNormal;
                        }
                    }
                    if (pos == this.cursorPos)
                    {
                        backColor = front;
                        windowText = this.vSet.colBack;
                    }
                    else
                    {
                        windowText = front;
                        backColor = this.vSet.colBack;
                    }
                    SetTextColor(hdc, ColorTranslator.ToWin32(windowText));
                    SetBkColor(hdc, ColorTranslator.ToWin32(backColor));
                    TextOut(hdc, x, y, str, num);
                    if (pos < this.isSubDir)
                    {
                        if ((mode == MODE_NORMAL) || (mode == MODE_ARCHIVE))
                        {
                            TextOut(hdc, x, y, "<..>", 4);
                        }
                        else
                        {
                            // The search header shows the search folder, the search string and the
                            // FindTargetPreSetting flag instead of '..'.
                            text = "検索場所=" + this.findFilesPath + " , 検索文字列=" + this.findFilesStr + " , サブフォルダ検索=" + this.aSet.FindTargetPreSetting.ToString();
                            TextOut(hdc, x, y, text, text.Length);
                        }
                        continue;
                    }
                    if (pos <= (itemNum - 1))
                    {
                        if (mode == MODE_NORMAL)
                        {
                            if (pos < (this.itemDirs.Count + this.isSubDir))
                            {
                                // Folders use the name and extension widths together, followed by
                                // "<DIR>" in the size column when that column is shown.
                                text = this.clipString(this.items[pos - this.isSubDir].Name, nameByte + extMaxByte);
                                TextOut(hdc, x, y, text, text.Length);
                                x += ((nameByte + extMaxByte) + 2) * this.itemChSize.Width;
                                if (showSize)
                                {
                                    text = "<DIR>";
                                    TextOut(hdc, x, y, text, text.Length);
                                    x += 7 * this.itemChSize.Width;
                                }
                            }
                            else
                            {
                                int nameLen = this.items[pos - this.isSubDir].Name.Length;
                                int extLen = this.items[pos - this.isSubDir].Extension.Length;
                                text = this.clipString(this.items[pos - this.isSubDir].Name.Substring(0, nameLen - extLen), nameByte);
                                TextOut(hdc, x, y, text, text.Length);
                                x += nameByte * this.itemChSize.Width;
                                text = this.clipString(this.items[pos - this.isSubDir].Extension, extMaxByte);
                                TextOut(hdc, x, y, text, text.Length);
                                x += (extMaxByte + 2) * this.itemChSize.Width;
                                if (showSize)
                                {
                                    // The size is right-aligned in 5 characters, and 7 cells are
                                    // used including the spacing.
                                    string sizeText = this.makeLenText(((FileInfo) this.items[pos - this.isSubDir]).Length).PadLeft(5);
                                    TextOut(hdc, x, y, sizeText, sizeText.Length);
                                    x += 7 * this.itemChSize.Width;
                                }
                            }
                            if (showDate)
                            {
                                // The date is always 17 characters (yy/MM/dd HH:mm:ss).
                                text = this.items[pos - this.isSubDir].LastWriteTime.ToString("yy/MM/dd HH:mm:ss");
                                TextOut(hdc, x, y, text, text.Length);
                            }
                        }
                        else if (mode == MODE_ARCHIVE)
                        {
                            if (this.arcItems[pos - this.isSubDir].isDir)
                            {
                                text = this.clipString(this.arcItems[pos - this.isSubDir].body, this.NameMaxByte + this.ExtMaxByte);
                                TextOut(hdc, x, y, text, text.Length);
                                x += ((this.NameMaxByte + this.ExtMaxByte) + 2) * this.itemChSize.Width;
                                TextOut(hdc, x, y, "<DIR>", 5);
                                x += 7 * this.itemChSize.Width;
                            }
                            else
                            {
                                text = this.clipString(this.arcItems[pos - this.isSubDir].body, this.NameMaxByte);
                                TextOut(hdc, x, y, text, text.Length);
                                x += this.NameMaxByte * this.itemChSize.Width;
                                text = this.clipString(this.arcItems[pos - this.isSubDir].ext, this.ExtMaxByte);
                                TextOut(hdc, x, y, text, text.Length);
                                x += (this.ExtMaxByte + 2) * this.itemChSize.Width;
                                string sizeText = this.makeLenText(this.arcItems[pos - this.isSubDir].size).PadLeft(5);
                                TextOut(hdc, x, y, sizeText, 5);
                                x += 7 * this.itemChSize.Width;
                            }
                            // An archive entry without a time leaves the date blank but still
                            // moves over the date column, so the path column stays aligned.
                            if (this.arcItems[pos - this.isSubDir].time.HasValue)
                            {
                                text = this.arcItems[pos - this.isSubDir].time.Value.ToString("yy/MM/dd HH:mm:ss");
                                TextOut(hdc, x, y, text, 17);
                            }
                            x += 19 * this.itemChSize.Width;
                            // The archive path of the entry is drawn last, after the date column,
                            // without clipping.
                            TextOut(hdc, x, y, this.arcItems[pos - this.isSubDir].path, this.arcItems[pos - this.isSubDir].path.Length);
                        }
                        else
                        {
                            if (isDir)
                            {
                                text = this.clipString(this.findFiles[pos - this.isSubDir].Name, this.NameMaxByte);
                                TextOut(hdc, x, y, text, text.Length);
                                x += (this.NameMaxByte + 2) * this.itemChSize.Width;
                                TextOut(hdc, x, y, "<DIR>", 5);
                                x += 7 * this.itemChSize.Width;
                            }
                            else
                            {
                                int nameLen = this.findFiles[pos - this.isSubDir].Name.Length;
                                int extLen = this.findFiles[pos - this.isSubDir].Extension.Length;
                                // In search view NameMaxByte covers the whole name, so the base
                                // name gets NameMaxByte - ExtMaxByte cells and the extension the
                                // rest.
                                text = this.clipString(this.findFiles[pos - this.isSubDir].Name.Substring(0, nameLen - extLen), this.NameMaxByte - this.ExtMaxByte);
                                TextOut(hdc, x, y, text, text.Length);
                                x += (this.NameMaxByte - this.ExtMaxByte) * this.itemChSize.Width;
                                text = this.clipString(this.findFiles[pos - this.isSubDir].Extension, this.ExtMaxByte);
                                TextOut(hdc, x, y, text, text.Length);
                                x += (this.ExtMaxByte + 2) * this.itemChSize.Width;
                                string sizeText = this.makeLenText(((FileInfo) this.findFiles[pos - this.isSubDir]).Length).PadLeft(5);
                                TextOut(hdc, x, y, sizeText, 5);
                                x += 7 * this.itemChSize.Width;
                            }
                            text = this.findFiles[pos - this.isSubDir].LastWriteTime.ToString("yy/MM/dd HH:mm:ss");
                            TextOut(hdc, x, y, text, text.Length);
                            x += 19 * this.itemChSize.Width;
                            // The folder part of a result, relative to the search root. With
                            // basePath "C:\work\" and full name "C:\work\a\b\x.txt", cutting the
                            // root gives "a\b\x.txt", and cutting the name gives "a\b\".
                            text = this.findFiles[pos - this.isSubDir].FullName.Substring(basePath.Length);
                            text = text.Substring(0, text.Length - this.findFiles[pos - this.isSubDir].Name.Length);
                            TextOut(hdc, x, y, text, text.Length);
                        }
                    }
                }
            }
            DeleteObject(SelectObject(hdc, oldFont));
            this.g[this.curCanvas].ReleaseHdc(hdc);
        }

        /// <summary>
        /// Cuts text so it fills exactly num Shift_JIS bytes, ending with dots when it was longer.
        /// For example, "abcdefghijkl" with num 10 keeps 9 bytes and adds one dot: "abcdefghi.". If
        /// a double-byte character is split by the cut, the partial byte decodes to nothing and one
        /// more dot is added.
        /// </summary>
        private string clipString(string text, int num)
        {
            if (this.FileNameEnc.GetByteCount(text) > num)
            {
                // num - 1 bytes are kept, so at least one dot always shows that the name was cut.
                string str = this.FileNameEnc.GetString(this.FileNameEnc.GetBytes(text), 0, num - 1);
                while (true)
                {
                    // Characters that Shift_JIS cannot hold were written as "??" by the encoder.
                    // Each such pair is replaced by the character at the same index of the
                    // original text, so those characters still show.
                    int index = str.IndexOf("??");
                    if (index == -1)
                    {
                        break;
                    }
                    str = str.Insert(index, text.Substring(index, 1)).Remove(index + 1, 2);
                }
                // The dots fill whatever byte width is left after decoding. For example,
                // "abcdefgh" followed by two double-byte characters with num 10 decodes to 8
                // bytes, giving two dots.
                num -= this.FileNameEnc.GetByteCount(str);
                for (int i = 0; i < num; i++)
                {
                    str = str + ".";
                }
                return str;
            }
            return text;
        }

        /// <summary>
        /// Sends a cursor move to the handler for the current mode; moves are ignored while a
        /// search is still running (MODE_FIND_EXEC).
        /// </summary>
        private void moveCursor(int newCursorPos)
        {
            switch (this._currentMode)
            {
                case MODE_NORMAL:
                    this.moveCursorNormal(newCursorPos);
                    break;

                case MODE_ARCHIVE:
                    this.moveCursorArc(newCursorPos);
                    break;

                case MODE_FIND_RESULT:
                    this.moveCursorSearch(newCursorPos);
                    break;
            }
        }

        /// <summary>
        /// Moves the folder cursor to newCursorPos and redraws as little as possible. If the view
        /// must scroll, the shown canvas is copied onto the other one shifted by whole rows or
        /// columns, curCanvas flips, and only the newly exposed positions plus the old and new
        /// cursor positions are redrawn.
        /// </summary>
        private void moveCursorNormal(int newCursorPos)
        {
            List<int> itemList = new List<int>();
            int cursorPos = this.cursorPos;
            this.cursorPos = newCursorPos;
            if (this.vSet.singleColUse)
            {
                int scrollLines;
                int topLineItemPos = this.topLineItemPos;
                // Keeps LIST_SCROLL_TH rows of margin above and below the cursor. When scrolling
                // down, the top is limited so the last item does not rise above LineNum -
                // LIST_SCROLL_TH rows from the top.
                if (newCursorPos < (this.topLineItemPos + Def.LIST_SCROLL_TH))
                {
                    topLineItemPos = newCursorPos - Def.LIST_SCROLL_TH;
                    if (topLineItemPos < 0)
                    {
                        topLineItemPos = 0;
                    }
                }
                else if (newCursorPos > ((this.topLineItemPos + this.LineNum) - Def.LIST_SCROLL_TH))
                {
                    topLineItemPos = newCursorPos - (this.LineNum - Def.LIST_SCROLL_TH);
                    if (topLineItemPos > (this.items.Count - (this.LineNum - Def.LIST_SCROLL_TH)))
                    {
                        topLineItemPos = this.items.Count - (this.LineNum - Def.LIST_SCROLL_TH);
                    }
                }
                // Positive scrollLines means the view moved up (content shifts down), negative
                // means it moved down. For example, going from top 10 to top 13 gives -3, and with
                // 37 rows positions 47, 48 and 49 are redrawn at the bottom.
                scrollLines = this.topLineItemPos - topLineItemPos;
                if (scrollLines != 0)
                {
                    // The copy is drawn onto the other canvas before the flip, so after the flip
                    // the shifted image is the one being drawn on.
                    this.g[this.curCanvas ^ 1].DrawImage(this.canvas[this.curCanvas], 0, this.itemChSize.Height * scrollLines);
                    this.curCanvas ^= 1;
                    this.topLineItemPos = topLineItemPos;
                    if (scrollLines >= 0)
                    {
                        for (int i = topLineItemPos; i < (topLineItemPos + scrollLines); i++)
                        {
                            itemList.Add(i);
                        }
                    }
                    else
                    {
                        for (int j = (topLineItemPos + this.LineNum) + scrollLines; j < (topLineItemPos + this.LineNum); j++)
                        {
                            itemList.Add(j);
                        }
                    }
                    this.drawScrollBar();
                }
            }
            else
            {
                // Columns to scroll, from getScrollSize; negative values scroll left.
                int scrollSize = this.getScrollSize(newCursorPos);
                if (scrollSize != 0)
                {
                    this.g[this.curCanvas ^ 1].DrawImage(this.canvas[this.curCanvas], this.LineLenPix * scrollSize * -1, 0);
                    this.curCanvas ^= 1;
                    this.firstColumnNum += scrollSize;
                    if (scrollSize < 0)
                    {
                        for (int k = 0; k < ((scrollSize * this.LineNum) * -1); k++)
                        {
                            itemList.Add((this.firstColumnNum * this.LineNum) + k);
                        }
                    }
                    else
                    {
                        for (int m = 0; m < (scrollSize * this.LineNum); m++)
                        {
                            // After scrolling right by s columns, the rightmost s partly shown
                            // columns are redrawn. For example, going from firstColumnNum 0 to 1
                            // with 4 partly shown columns and 37 rows redraws positions 148 to
                            // 184.
                            itemList.Add((((this.firstColumnNum + this.partShownColumns) - scrollSize) * this.LineNum) + m);
                        }
                    }
                    this.drawScrollBar();
                }
            }
            // The old cursor position is redrawn to remove its highlight, and the new one to draw
            // it.
            itemList.Add(cursorPos);
            itemList.Add(newCursorPos);
            if (this.vSet.singleColUse)
            {
                this.drawItemOneLine(MODE_NORMAL, itemList, true);
            }
            else
            {
                this.drawItemMultiLine(itemList, true);
            }
        }

        /// <summary>
        /// Single-line cursor move in the archive view, with the same scroll rules as the
        /// single-column folder view. The bottom limit is based on arcItems.Count, and the scroll
        /// bar is redrawn every time.
        /// </summary>
        private void moveCursorArc(int newCursorPos)
        {
            int scrollLines;
            int topLineItemPos = this.topLineItemPos;
            if (newCursorPos < (this.topLineItemPos + Def.LIST_SCROLL_TH))
            {
                topLineItemPos = newCursorPos - Def.LIST_SCROLL_TH;
                if (topLineItemPos < 0)
                {
                    topLineItemPos = 0;
                }
            }
            else if (newCursorPos > ((this.topLineItemPos + this.LineNum) - Def.LIST_SCROLL_TH))
            {
                topLineItemPos = newCursorPos - (this.LineNum - Def.LIST_SCROLL_TH);
                if (topLineItemPos > (this.arcItems.Count - (this.LineNum - Def.LIST_SCROLL_TH)))
                {
                    topLineItemPos = this.arcItems.Count - (this.LineNum - Def.LIST_SCROLL_TH);
                }
            }
            scrollLines = this.topLineItemPos - topLineItemPos;
            List<int> itemList = new List<int>();
            int cursorPos = this.cursorPos;
            this.cursorPos = newCursorPos;
            itemList.Add(cursorPos);
            if (scrollLines != 0)
            {
                this.g[this.curCanvas ^ 1].DrawImage(this.canvas[this.curCanvas], 0, this.itemChSize.Height * scrollLines);
                this.curCanvas ^= 1;
                this.topLineItemPos = topLineItemPos;
                if (scrollLines >= 0)
                {
                    for (int i = topLineItemPos; i < (topLineItemPos + scrollLines); i++)
                    {
                        itemList.Add(i);
                    }
                }
                else
                {
                    for (int j = (topLineItemPos + this.LineNum) + scrollLines; j < (topLineItemPos + this.LineNum); j++)
                    {
                        itemList.Add(j);
                    }
                }
            }
            itemList.Add(this.cursorPos);
            this.drawItemOneLine(MODE_ARCHIVE, itemList, true);
            this.drawScrollBar();
        }

        /// <summary>
        /// Single-line cursor move in the search results. It also saves the position in
        /// findFilesLastPos, so showFilesSearch can restore it.
        /// </summary>
        private void moveCursorSearch(int newCursorPos)
        {
            int scrollLines;
            int topLineItemPos = this.topLineItemPos;
            if (newCursorPos < (this.topLineItemPos + Def.LIST_SCROLL_TH))
            {
                topLineItemPos = newCursorPos - Def.LIST_SCROLL_TH;
                if (topLineItemPos < 0)
                {
                    topLineItemPos = 0;
                }
            }
            else if (newCursorPos > ((this.topLineItemPos + this.LineNum) - Def.LIST_SCROLL_TH))
            {
                topLineItemPos = newCursorPos - (this.LineNum - Def.LIST_SCROLL_TH);
                if (topLineItemPos > (this.findFiles.Count - (this.LineNum - Def.LIST_SCROLL_TH)))
                {
                    topLineItemPos = this.findFiles.Count - (this.LineNum - Def.LIST_SCROLL_TH);
                }
            }
            scrollLines = this.topLineItemPos - topLineItemPos;
            List<int> itemList = new List<int>();
            int cursorPos = this.cursorPos;
            this.cursorPos = newCursorPos;
            itemList.Add(cursorPos);
            if (scrollLines != 0)
            {
                this.g[this.curCanvas ^ 1].DrawImage(this.canvas[this.curCanvas], 0, this.itemChSize.Height * scrollLines);
                this.curCanvas ^= 1;
                this.topLineItemPos = topLineItemPos;
                if (scrollLines >= 0)
                {
                    for (int i = topLineItemPos; i < (topLineItemPos + scrollLines); i++)
                    {
                        itemList.Add(i);
                    }
                }
                else
                {
                    for (int j = (topLineItemPos + this.LineNum) + scrollLines; j < (topLineItemPos + this.LineNum); j++)
                    {
                        itemList.Add(j);
                    }
                }
            }
            itemList.Add(this.cursorPos);
            this.findFilesLastPos = this.cursorPos;
            this.drawItemOneLine(MODE_FIND_RESULT, itemList, false);
            this.drawScrollBar();
        }

        /// <summary>
        /// Number of columns to scroll so that tgtPos's column becomes visible: negative to the
        /// left, 0 if already visible. For example, with firstColumnNum 0, 3 full columns and the
        /// target in column 4, it returns 4 - 0 - 2 = 2, which puts that column at the right edge.
        /// With no full column, the target column becomes the first.
        /// </summary>
        private int getScrollSize(int tgtPos)
        {
            int num = tgtPos / this.LineNum;
            if (num < this.firstColumnNum)
            {
                return (num - this.firstColumnNum);
            }
            if (this.fullShownColumns == 0)
            {
                return (num - this.firstColumnNum);
            }
            if ((this.firstColumnNum + (this.fullShownColumns - 1)) < num)
            {
                return ((num - this.firstColumnNum) - (this.fullShownColumns - 1));
            }
            return 0;
        }

        /// <summary>
        /// Picks the text colour for a folder-view position. '..' uses the folder colour and
        /// positions outside the list use the background colour, so they draw nothing visible.
        /// Otherwise system beats hidden, which beats read-only, as in getAttrType; plain entries
        /// use the folder or file colour depending on their position.
        /// </summary>
        private void getTextColor(int pos, ref Color front)
        {
            if ((pos == 0) && (this.isSubDir == 1))
            {
                front = this.vSet.colFileDir;
            }
            else if ((pos < 0) || (pos >= (this.items.Count + this.isSubDir)))
            {
                front = this.vSet.colBack;
            }
            else
            {
                switch (this.getAttrType(this.items[pos - this.isSubDir]))
                {
                    case Def.ATTR_SYSTEM:
                        front = this.vSet.colFileSystem;
                        break;

                    case Def.ATTR_HIDDEN:
                        front = this.vSet.colFileHide;
                        break;

                    case Def.ATTR_READONLY:
                        front = this.vSet.colFileRead;
                        break;

                    default:
                        if (pos < (this.itemDirs.Count + this.isSubDir))
                        {
                            front = this.vSet.colFileDir;
                        }
                        else
                        {
                            front = this.vSet.colFileNormal;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Draws the scroll bar for the current layout: a vertical strip on the right for
        /// single-line views, a horizontal strip near the bottom for the multi-column view. The
        /// thumb is drawn only when the list is longer than the view. Each strip is first cleared
        /// to the background colour, so an old thumb disappears.
        /// </summary>
        private void drawScrollBar()
        {
            int num = 0;
            if (this._currentMode == MODE_NORMAL)
            {
                if (this.vSet.singleColUse)
                {
                    Rectangle rect = new Rectangle(this.pictBox.Width - this.vSet.filesPadTop, 0, this.vSet.filesPadTop, this.pictBox.Height);
                    SolidBrush brush = new SolidBrush(this.vSet.colBack);
                    this.g[this.curCanvas].FillRectangle(brush, rect);
                    // The thumb height is the visible share of the list: pane height * LineNum /
                    // (positions + 1). For example, 600 * 37 / 1001 = 22 pixels. A thumb shorter
                    // than one row is raised to one row, and its position is then spread over the
                    // height minus the thumb, so it still ends at the bottom.
                    if (this.LineNum < ((this.items.Count + this.isSubDir) + 1))
                    {
                        brush.Color = this.vSet.colSelect;
                        rect.Height = (this.pictBox.Height * this.LineNum) / ((this.items.Count + this.isSubDir) + 1);
                        if (rect.Height < this.itemChSize.Height)
                        {
                            rect.Height = this.itemChSize.Height;
                            num = rect.Height;
                        }
                        rect.Y = ((this.pictBox.Height - num) * this.topLineItemPos) / ((this.items.Count + this.isSubDir) + 1);
                        this.g[this.curCanvas].FillRectangle(brush, rect);
                    }
                    brush.Dispose();
                }
                else
                {
                    // The horizontal strip is filesPadTop high and lies filesPadTop above the
                    // pane's bottom edge.
                    Rectangle rect = new Rectangle(0, this.pictBox.Height - (this.vSet.filesPadTop * 2), this.pictBox.Width, this.vSet.filesPadTop);
                    SolidBrush brush = new SolidBrush(this.vSet.colBack);
                    this.g[this.curCanvas].FillRectangle(brush, rect);
                    int fullShownColumns = this.fullShownColumns;
                    if (fullShownColumns == 0)
                    {
                        fullShownColumns = 1;
                    }
                    // Shown only when there are at least 2 columns and more than fit fully; a pane
                    // with no full column counts as one.
                    if (((this.allItemColumnNum >= 2) && (fullShownColumns < this.allItemColumnNum)))
                    {
                        brush.Color = this.vSet.colSelect;
                        // Thumb width is the fully shown share of all columns, at least two cells
                        // wide. Its x position is firstColumnNum scaled to the pane width; the
                        // minimum-width case is scaled over the width minus one cell.
                        rect.Width = (this.pictBox.Width * fullShownColumns) / this.allItemColumnNum;
                        if (rect.Width < (this.itemChSize.Width * 2))
                        {
                            rect.Width = this.itemChSize.Width * 2;
                            rect.X = ((this.pictBox.Width - this.itemChSize.Width) * this.firstColumnNum) / this.allItemColumnNum;
                        }
                        else
                        {
                            rect.X = (this.pictBox.Width * this.firstColumnNum) / this.allItemColumnNum;
                        }
                        this.g[this.curCanvas].FillRectangle(brush, rect);
                    }
                    brush.Dispose();
                }
            }
            else if (this._currentMode == MODE_ARCHIVE)
            {
                Rectangle rect = new Rectangle(this.pictBox.Width - this.vSet.filesPadTop, 0, this.vSet.filesPadTop, this.pictBox.Height);
                SolidBrush brush = new SolidBrush(this.vSet.colBack);
                this.g[this.curCanvas].FillRectangle(brush, rect);
                if (this.LineNum < ((this.arcItems.Count + this.isSubDir) + 1))
                {
                    brush.Color = this.vSet.colSelect;
                    rect.Height = (this.pictBox.Height * this.LineNum) / ((this.arcItems.Count + this.isSubDir) + 1);
                    if (rect.Height < this.itemChSize.Height)
                    {
                        rect.Height = this.itemChSize.Height;
                        num = rect.Height;
                    }
                    rect.Y = ((this.pictBox.Height - num) * this.topLineItemPos) / ((this.arcItems.Count + this.isSubDir) + 1);
                    this.g[this.curCanvas].FillRectangle(brush, rect);
                }
                brush.Dispose();
            }
            else if ((this._currentMode == MODE_FIND_EXEC) || (this._currentMode == MODE_FIND_RESULT))
            {
                // The search view clears a strip one cell wide but draws a thumb filesPadTop wide
                // at the right edge.
                Rectangle rect = new Rectangle(this.pictBox.Width - this.itemChSize.Width, 0, this.itemChSize.Width, this.pictBox.Height);
                SolidBrush brush = new SolidBrush(this.vSet.colBack);
                this.g[this.curCanvas].FillRectangle(brush, rect);
                if (this.LineNum < ((this.findFiles.Count + this.isSubDir) + 1))
                {
                    brush.Color = this.vSet.colSelect;
                    rect.X = this.pictBox.Width - this.vSet.filesPadTop;
                    rect.Width = this.vSet.filesPadTop;
                    rect.Height = (this.pictBox.Height * this.LineNum) / ((this.findFiles.Count + this.isSubDir) + 1);
                    if (rect.Height < this.itemChSize.Height)
                    {
                        rect.Height = this.itemChSize.Height;
                        num = rect.Height;
                    }
                    rect.Y = ((this.pictBox.Height - num) * this.topLineItemPos) / ((this.findFiles.Count + this.isSubDir) + 1);
                    this.g[this.curCanvas].FillRectangle(brush, rect);
                }
                brush.Dispose();
            }
        }

        /// <summary>
        /// Incremental search: collects every entry whose name starts with str (ignoring case) and
        /// moves the cursor to the first one. Archive entries are matched on body plus ext, search
        /// results and folder items on Name. It returns the number of matches, and the main pane
        /// also refreshes the current-file information.
        /// </summary>
        public int execSearchMode(string str)
        {
            this.incSerchMatchList.Clear();
            if (this._currentMode == MODE_ARCHIVE)
            {
                for (int i = 0; i < this.arcItems.Count; i++)
                {
                    if ((this.arcItems[i].body + this.arcItems[i].ext).StartsWith(str, StringComparison.OrdinalIgnoreCase))
                    {
                        this.incSerchMatchList.Add(i);
                    }
                }
                
            }
            else if (this._currentMode == MODE_FIND_RESULT)
            {
                for (int j = 0; j < this.findFiles.Count; j++)
                {
                    if (this.findFiles[j].Name.StartsWith(str, StringComparison.OrdinalIgnoreCase))
                    {
                        this.incSerchMatchList.Add(j);
                    }
                }
            }
            else
            {
                for (int k = 0; k < this.items.Count; k++)
                {
                    if (this.items[k].Name.StartsWith(str, StringComparison.OrdinalIgnoreCase))
                    {
                        this.incSerchMatchList.Add(k);
                    }
                }
            }
            if (this.incSerchMatchList.Count != 0)
            {
                // Matches are stored as list indices, so isSubDir is added to get a cursor
                // position.
                this.moveCursor(this.incSerchMatchList[0] + this.isSubDir);
                this.pictBox.Image = this.canvas[this.curCanvas];
                if (this.isMainWin)
                {
                    ((MainForm) this.pictBox.Parent).updateCurFileInfo();
                }
            }
            return this.incSerchMatchList.Count;
        }

        /// <summary>
        /// Moves the cursor to the next match after the current one (or to the previous one when
        /// isRev), wrapping from the end to the start and back. Nothing happens when the cursor is
        /// not on a match.
        /// </summary>
        public void nextSearchMode(bool isRev = false)
        {
            for (int i = 0; i < this.incSerchMatchList.Count; i++)
            {
                if (this.incSerchMatchList[i] == (this.cursorPos - this.isSubDir))
                {
                    if (isRev)
                    {
                        if (i == 0)
                        {
                            this.moveCursor(this.incSerchMatchList[this.incSerchMatchList.Count - 1] + this.isSubDir);
                        }
                        else
                        {
                            this.moveCursor(this.incSerchMatchList[i - 1] + this.isSubDir);
                        }
                    }
                    else if (i == (this.incSerchMatchList.Count - 1))
                    {
                        this.moveCursor(this.incSerchMatchList[0] + this.isSubDir);
                    }
                    else
                    {
                        this.moveCursor(this.incSerchMatchList[i + 1] + this.isSubDir);
                    }
                    this.pictBox.Image = this.canvas[this.curCanvas];
                    if (this.isMainWin)
                    {
                        ((MainForm) this.pictBox.Parent).updateCurFileInfo();
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Toggles the mark of the item at position pos in folder or archive view and draws or
        /// erases the mark right away. The '..' row and positions past the end are ignored, and
        /// search results cannot be marked.
        /// </summary>
        private void selectItem(int pos)
        {
            if (this._currentMode == MODE_ARCHIVE)
            {
                if ((pos >= this.isSubDir) && (this.arcItems.Count + this.isSubDir) > pos)
                {
                    int index = this.arcSelItems.IndexOf(this.arcItems[pos - this.isSubDir]);
                    if (index == -1)
                    {
                        this.arcSelItems.Add(this.arcItems[pos - this.isSubDir]);
                        this.drawSelect(pos, true, IntPtr.Zero);
                    }
                    else
                    {
                        this.arcSelItems.RemoveAt(index);
                        this.drawSelect(pos, false, IntPtr.Zero);
                    }
                }
            }
            else if (this._currentMode == MODE_NORMAL)
            {
                if ((pos >= this.isSubDir) && ((this.items.Count + this.isSubDir) > pos))
                {
                    int index = this.SelItems.IndexOf(this.items[pos - this.isSubDir]);
                    if (index == -1)
                    {
                        this.SelItems.Add(this.items[pos - this.isSubDir]);
                        this.drawSelect(pos, true, IntPtr.Zero);
                    }
                    else
                    {
                        this.SelItems.RemoveAt(index);
                        this.drawSelect(pos, false, IntPtr.Zero);
                    }
                }
            }
        }

        /// <summary>
        /// Draws or erases the mark cells for pos on the current canvas, converting the position
        /// like the layout does. Positions outside the pane are skipped. With a device context from
        /// the caller (who has already selected font and colours), the mark is drawn through it
        /// with TextOut. Otherwise TextRenderer draws it on the Graphics, which cannot be used
        /// while its HDC is held.
        /// </summary>
        private void drawSelect(int pos, bool isSet, IntPtr hDC)
        {
            int x, y;
            if ((this._currentMode == MODE_NORMAL) && !this.vSet.singleColUse)
            {
                x = this.LineLenPix * ((pos / this.LineNum) - this.firstColumnNum);
                if (x < 0 || x >= this.pictBoxSize.Width)
                {
                    return;
                }
                y = (pos % this.LineNum) * this.itemChSize.Height;
            }
            else
            {
                x = 0;
                y = (pos - this.topLineItemPos) * this.itemChSize.Height;
                if (y < 0 || y >= this.pictBoxSize.Height)
                {
                    return;
                }
            }
            Rectangle bounds = new Rectangle(x, y, this.itemChSize.Width * this.vSet.markLen, this.itemChSize.Height);
            if (isSet)
            {
                if (hDC == IntPtr.Zero)
                {
                    TextRenderer.DrawText(this.g[this.curCanvas], this.vSet.selMark, this.itemFont, bounds, this.vSet.colSelect, itemTextFlags);
                }
                else
                {
                    TextOut(hDC, x, y, this.vSet.selMark, this.vSet.markLen);
                }
            }
            else
            {
                SolidBrush brush = new SolidBrush(this.vSet.colBack);
                this.g[this.curCanvas].FillRectangle(brush, bounds);
                brush.Dispose();
            }
        }

        /// <summary>
        /// Marks the cursored item and steps down (up with Shift), the usual way to mark a run of
        /// items. On the '..' row nothing is marked and, without Shift, the cursor just moves to
        /// the first item.
        /// </summary>
        public void selectCurrentItem(bool withShift)
        {
            int num;
            if (this._currentMode == MODE_ARCHIVE)
            {
                num = this.arcItems.Count;
            }
            else if (this._currentMode == MODE_NORMAL)
            {
                num = this.items.Count;
            }
            else
            {
                return;
            }
            if (this.cursorPos < this.isSubDir)
            {
                if (!withShift && num > 0)
                {
                    this.moveCursor(this.cursorPos + 1);
                }
            }
            else
            {
                this.selectItem(this.cursorPos);
                if (withShift)
                {
                    if (this.cursorPos > 0)
                    {
                        this.moveCursor(this.cursorPos - 1);
                    }
                }
                else if (this.cursorPos < ((num + this.isSubDir) - 1))
                {
                    this.moveCursor(this.cursorPos + 1);
                }
            }
            this.pictBox.Image = this.canvas[this.curCanvas];
        }

        /// <summary>
        /// Toggles marking of the whole list: if anything is marked, all marks are cleared;
        /// otherwise everything is marked. In folder view, mode 1 marks files only. Search results
        /// are left alone.
        /// </summary>
        public void selectAllItem(int mode = 0)
        {
            if (this._currentMode == MODE_ARCHIVE)
            {
                if (this.arcSelItems.Count != 0)
                {
                    this.arcSelItems.Clear();
                    this.drawSelectAll(false, false, 0);
                }
                else
                {
                    this.arcSelItems.AddRange(this.arcItems);
                    this.drawSelectAll(true, false, 0);
                }
            }
            else if (this._currentMode == MODE_NORMAL)
            {
                if (this.SelItems.Count != 0)
                {
                    this.SelItems.Clear();
                    this.drawSelectAll(false, false, 0);
                }
                else if (mode == 1)
                {
                    foreach (FileSystemInfo info in this.items)
                    {
                        if ((info.Attributes & FileAttributes.Directory) != FileAttributes.Directory)
                        {
                            this.SelItems.Add(info);
                        }
                    }
                    this.drawSelectAll(true, false, 1);
                }
                else
                {
                    this.SelItems.AddRange(this.items);
                    this.drawSelectAll(true, false, 0);
                }
            }
            else
            {
                return;
            }
            this.pictBox.Image = this.canvas[this.curCanvas];
        }

        /// <summary>
        /// Draws the marks of a whole list at once through one device context, or wipes the mark
        /// cells of every shown column when clearing. The archive branch draws the first
        /// arcSelItems.Count positions, which matches only because selectAllItem has just marked
        /// every entry. Mode 1 starts at itemDirs.Count, because files follow folders in items.
        /// </summary>
        private void drawSelectAll(bool isSet, bool isUpdateView = false, int mode = 0)
        {
            if (isSet)
            {
                IntPtr hdc = this.g[this.curCanvas].GetHdc();
                IntPtr hFont = this.itemFont.ToHfont();
                IntPtr oldFont = SelectObject(hdc, hFont);
                SetTextColor(hdc, ColorTranslator.ToWin32(this.vSet.colSelect));
                SetBkColor(hdc, ColorTranslator.ToWin32(this.vSet.colBack));
                if (this._currentMode == MODE_ARCHIVE)
                {
                    for (int i = 0; i < this.arcSelItems.Count; i++)
                    {
                        this.drawSelect(i + this.isSubDir, true, hdc);
                    }
                }
                else if (this._currentMode == MODE_NORMAL)
                {
                    if (mode == 1)
                    {
                        for (int j = this.itemDirs.Count; j < this.items.Count; j++)
                        {
                            this.drawSelect(j + this.isSubDir, true, hdc);
                        }
                    }
                    else
                    {
                        for (int k = 0; k < this.items.Count; k++)
                        {
                            this.drawSelect(k + this.isSubDir, true, hdc);
                        }
                    }
                }
                DeleteObject(SelectObject(hdc, oldFont));
                this.g[this.curCanvas].ReleaseHdc(hdc);
            }
            else
            {
                int x = 0;
                SolidBrush brush = new SolidBrush(this.vSet.colBack);
                if ((this._currentMode == MODE_NORMAL) && !this.vSet.singleColUse)
                {
                    for (int m = 0; m < this.partShownColumns; m++)
                    {
                        x = this.LineLenPix * m;
                        Rectangle rect = new Rectangle(x, 0, this.itemChSize.Width * this.vSet.markLen, this.itemChSize.Height * this.LineNum);
                        this.g[this.curCanvas].FillRectangle(brush, rect);
                    }
                }
                else
                {
                    Rectangle rect = new Rectangle(0, 0, this.itemChSize.Width * this.vSet.markLen, this.itemChSize.Height * this.LineNum);
                    this.g[this.curCanvas].FillRectangle(brush, rect);
                }
                brush.Dispose();
            }
            if (isUpdateView)
            {
                this.pictBox.Image = this.canvas[this.curCanvas];
            }
        }

        /// <summary>
        /// Full paths to hand over for dragging: all marked items when any exist, otherwise the
        /// item under point p. The result is empty for the '..' row, for points that are not on an
        /// item, and outside folder view.
        /// </summary>
        public string[] getSelectedFilesPath(Point p)
        {
            List<string> list = new List<string>();
            if (this._currentMode == MODE_NORMAL)
            {
                if (this.SelItems.Count != 0)
                {
                    foreach (FileSystemInfo info in this.SelItems)
                    {
                        list.Add(info.FullName);
                    }
                }
                else
                {
                    int num = this.point2pos(p);
                    if (num >= this.isSubDir)
                    {
                        list.Add(this.items[num - this.isSubDir].FullName);
                    }
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// Single attribute class used for colouring and attribute sorting, checked in the order
        /// system, hidden, read-only; an entry with several of them falls into the first.
        /// </summary>
        private int getAttrType(FileSystemInfo fi)
        {
            if ((fi.Attributes & FileAttributes.System) != 0)
            {
                return Def.ATTR_SYSTEM;
            }
            if ((fi.Attributes & FileAttributes.Hidden) != 0)
            {
                return Def.ATTR_HIDDEN;
            }
            if ((fi.Attributes & FileAttributes.ReadOnly) != 0)
            {
                return Def.ATTR_READONLY;
            }
            return Def.ATTR_NORMAL;
        }

        /// <summary>
        /// Four flag characters after a leading space, in the order system, hidden, read-only,
        /// archive; for example, a hidden file with the archive bit gives " -H-A".
        /// </summary>
        public string getAttrString(FileAttributes attr)
        {
            StringBuilder builder = new StringBuilder(" ");
            if ((attr & FileAttributes.System) != 0)
            {
                builder.Append("S");
            }
            else
            {
                builder.Append("-");
            }
            if ((attr & FileAttributes.Hidden) != 0)
            {
                builder.Append("H");
            }
            else
            {
                builder.Append("-");
            }
            if ((attr & FileAttributes.ReadOnly) != 0)
            {
                builder.Append("R");
            }
            else
            {
                builder.Append("-");
            }
            if ((attr & FileAttributes.Archive) != 0)
            {
                builder.Append("A");
            }
            else
            {
                builder.Append("-");
            }
            return builder.ToString();
        }

        /// <summary>
        /// Fills the status information for the cursor row in each mode: folder, name, size, time
        /// and attributes. Size is -1 for folders and header rows. The '..' row reports the shown
        /// folder itself, and search rows give their path relative to the search folder.
        /// </summary>
        public void getCurrentFileInfo(out string Path, out string FileName, out long size, out DateTime time, out FileAttributes attr)
        {
            int index = this.cursorPos - this.isSubDir;
            if (this._currentMode == MODE_NORMAL)
            {
                Path = this.currentPath;
                // Only an empty root folder has no row at all, so it reports the folder itself
                // under a placeholder name.
                if ((this.items.Count == 0) && (this.isSubDir == 0))
                {
                    DirectoryInfo info = new DirectoryInfo(this.currentPath);
                    FileName = " << No files >> ";
                    size = -1L;
                    time = info.LastWriteTime;
                    attr = info.Attributes;
                    return;
                }
                if (this.cursorPos < this.isSubDir)
                {
                    DirectoryInfo info = new DirectoryInfo(this.currentPath);
                    FileName = "..";
                    size = -1L;
                    time = info.LastWriteTime;
                    attr = info.Attributes;
                }
                else
                {
                    FileName = this.items[index].Name;
                    if (this.cursorPos < (this.itemDirs.Count + this.isSubDir))
                    {
                        size = -1L;
                    }
                    else if (this.items[index].Exists)
                    {
                        size = ((FileInfo) this.items[index]).Length;
                    }
                    else
                    {
                        size = 0L;
                    }
                    time = this.items[index].LastWriteTime;
                    attr = this.items[index].Attributes;
                }
            }
            else if (this._currentMode == MODE_ARCHIVE)
            {
                Path = this.currentArcFile.FullName;
                if (this.cursorPos < this.isSubDir)
                {
                    DirectoryInfo info = new DirectoryInfo(Path);
                    FileName = "..";
                    size = -1L;
                    time = info.LastWriteTime;
                    attr = info.Attributes;
                }
                else
                {
                    FileName = this.arcItems[index].key;
                    if (this.arcItems[index].isDir)
                    {
                        size = -1L;
                    }
                    else
                    {
                        size = this.arcItems[index].size;
                    }
                    // An archive entry without a time reports DateTime.MinValue.
                    time = this.arcItems[index].time ?? DateTime.MinValue;
                    attr = this.arcItems[index].attr;
                }
            }
            else if (this._currentMode == MODE_FIND_RESULT)
            {
                Path = this.findFilesPath;
                if (this.cursorPos < this.isSubDir)
                {
                    FileName = "検索文字列 : " + this.findFilesStr;
                    size = -1L;
                    time = DateTime.MinValue;
                    attr = default(FileAttributes);
                }
                else
                {
                    int num = 0;
                    // The separator is counted only when the search folder lacks one: for
                    // "C:\work" and "C:\work\a\x.txt" this gives "a\x.txt".
                    if (!Path.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                    {
                        num = 1;
                    }
                    FileName = this.findFiles[index].FullName.Substring(Path.Length + num);
                    if ((this.findFiles[index].Attributes & FileAttributes.Directory) == FileAttributes.Directory)
                    {
                        size = -1L;
                    }
                    else
                    {
                        size = ((FileInfo) this.findFiles[index]).Length;
                    }
                    time = this.findFiles[index].LastWriteTime;
                    attr = this.findFiles[index].Attributes;
                }
            }
            else
            {
                Path = "";
                FileName = "";
                size = -1L;
                time = new DateTime();
                attr = default(FileAttributes);
            }
        }

        public string getCurrentFolder()
        {
            return this.currentPath;
        }

        public string getCurrentFilePath()
        {
            // On the '..' row the shown folder is returned instead of an item.
            if (this.cursorPos < this.isSubDir)
            {
                return this.currentPath;
            }
            return this.items[this.cursorPos - this.isSubDir].FullName;
        }
        
        /// <summary>
        /// Returns the cursor path with a mapped network drive letter replaced by its remote name.
        /// For a root like "Z:\", WNetGetConnection fills the buffer with the remote name R, and
        /// "Z:\dir\a.txt" becomes R + "\dir\a.txt". For a drive that is not a network connection,
        /// the buffer stays empty and the local path is returned.
        /// </summary>
        public string getCurrentFilePathUNC()
        {
            string str = this.getCurrentFilePath();
            string fullName = new DirectoryInfo(this.currentPath).Root.FullName;
            if (fullName.Substring(1) == @":\")
            {
                int capacity = 0x400;
                StringBuilder builder = new StringBuilder(capacity);
                WNetGetConnection(fullName.Substring(0, 2), builder, ref capacity);
                if (builder.Length != 0)
                {
                    return (builder.ToString() + str.Substring(2));
                }
            }
            return str;
        }

        /// <summary>
        /// On the '..' row a DirectoryInfo for the shown folder is returned instead of an item.
        /// </summary>
        public FileSystemInfo getCurrentFile()
        {
            if (this.cursorPos < this.isSubDir)
            {
                return new DirectoryInfo(this.currentPath);
            }
            return this.items[this.cursorPos - this.isSubDir];
        }

        /// <summary>
        /// Returns the marked items themselves, as the live SelItems list, when any exist.
        /// Otherwise it returns a new list with the shown folder (on '..'), the cursor item, or
        /// nothing for an empty root.
        /// </summary>
        public List<FileSystemInfo> getSelectedItems()
        {
            if (this.SelItems.Count == 0)
            {
                List<FileSystemInfo> list = new List<FileSystemInfo>();
                if ((this.items.Count == 0) && (this.isSubDir == 0))
                {
                    list.Clear();
                }
                else if (this.cursorPos < this.isSubDir)
                {
                    list.Add(new DirectoryInfo(this.currentPath));
                }
                else
                {
                    list.Add(this.items[this.cursorPos - this.isSubDir]);
                }
                return list;
            }
            return this.SelItems;
        }

        public int getSelectedItemNum()
        {
            return this.SelItems.Count;
        }

        /// <summary>
        /// Count and total size of the marked items, where folders count but add no size. Outside
        /// folder and archive views both values are -1.
        /// </summary>
        public void getSelectedItemInfo(out int itemNum, out long itemSize)
        {
            if (this._currentMode == MODE_NORMAL)
            {
                itemNum = this.SelItems.Count;
                itemSize = 0L;
                for (int i = 0; i < itemNum; i++)
                {
                    if ((this.SelItems[i].Attributes & FileAttributes.Directory) != FileAttributes.Directory)
                    {
                        itemSize += ((FileInfo) this.SelItems[i]).Length;
                    }
                }
            }
            else if (this._currentMode == MODE_ARCHIVE)
            {
                itemNum = this.arcSelItems.Count;
                itemSize = 0L;
                for (int j = 0; j < itemNum; j++)
                {
                    if (!this.arcSelItems[j].isDir)
                    {
                        itemSize += this.arcSelItems[j].size;
                    }
                }
            }
            else
            {
                itemNum = -1;
                itemSize = -1L;
            }
        }

        public void getAllItemInfo(out int itemNum, out long itemSize)
        {
            if (this._currentMode == MODE_NORMAL)
            {
                // The size adds up only files that still exist, while the returned count is all
                // items, folders included.
                itemNum = this.itemFiles.Count;
                itemSize = 0L;
                for (int i = 0; i < itemNum; i++)
                {
                    if (this.itemFiles[i].Exists)
                    {
                        itemSize += this.itemFiles[i].Length;
                    }
                }
                itemNum = this.items.Count;
            }
            else if (this._currentMode == MODE_ARCHIVE)
            {
                itemNum = this.arcItems.Count;
                itemSize = 0L;
                for (int j = 0; j < itemNum; j++)
                {
                    if (!this.arcItems[j].isDir)
                    {
                        itemSize += this.arcItems[j].size;
                    }
                }
            }
            else if (this._currentMode == MODE_FIND_RESULT)
            {
                itemNum = this.findFiles.Count;
                itemSize = -1L;
            }
            else
            {
                itemNum = -1;
                itemSize = -1L;
            }
        }

        /// <summary>
        /// Plain-text dump of the shown list with a header line. Folder view gives names; archive
        /// view gives path + body (+ ext for files); search view gives result names.
        /// </summary>
        public string getAllFileName()
        {
            StringBuilder builder = new StringBuilder();
            switch (this.currentMode)
            {
                case MODE_NORMAL:
                    builder.AppendLine("===== PATH: " + this.currentPath + " =====");
                    for (int i = 0; i < this.items.Count; i++)
                    {
                        builder.AppendLine(this.items[i].Name);
                    }
                    break;

                case MODE_ARCHIVE:
                    builder.AppendLine("===== ArcFile: " + this.currentArcFile.FullName + " =====");
                    for (int j = 0; j < this.arcItems.Count; j++)
                    {
                        builder.Append(this.arcItems[j].path);
                        builder.Append(this.arcItems[j].body);
                        if (!this.arcItems[j].isDir)
                        {
                            builder.AppendLine(this.arcItems[j].ext);
                        }
                        else
                        {
                            builder.AppendLine();
                        }
                    }
                    break;

                case MODE_FIND_EXEC:
                case MODE_FIND_RESULT:
                    builder.AppendLine("===== Search: Path=" + this.findFilesPath + " / Str=" + this.findFilesStr + " =====");
                    for (int k = 0; k < this.findFiles.Count; k++)
                    {
                        builder.AppendLine(this.findFiles[k].Name);
                    }
                    break;
            }
            return builder.ToString();
        }

        /// <summary>
        /// Copies the path history into list, keeping only plain folder entries and dropping an
        /// entry equal to the one before it. The returned pointer is moved back by one for each
        /// removed entry that lay before it. For example, [search, A, B] with pointer 2 becomes [A,
        /// B] with pointer 1.
        /// </summary>
        public int getHistPathData(ref List<HistPathData> list)
        {
            int index = this.histPathPtr;
            list.Clear();
            list.AddRange(this.histPath);
            for (int i = 0; i < list.Count; i++)
            {
                if ((list[i].mode != MODE_NORMAL) || ((i != 0) && list[i].path.Equals(list[i - 1].path)))     //重複した履歴は除外する。
                {
                    if (index > i)
                    {
                        index--;
                    }
                    list.RemoveAt(i--);
                }
            }
            return index;
        }

        /// <summary>
        /// Replaces the path history and pointer with ones built elsewhere; list is used as given.
        /// </summary>
        public void setHistPathData(int ptr, List<HistPathData> list)
        {
            this.histPathPtr = ptr;
            this.histPath = list;
        }

        /// <summary>
        /// Saves the cursor for the shown folder in the cursor history: the item name, ".." on the
        /// '..' row, or the archive's file name in archive view. It returns the cursor position in
        /// folder view and 0 otherwise. Most navigation calls it before leaving a view, so coming
        /// back restores the cursor.
        /// </summary>
        public int setHistCursorCurrent()
        {
            if (this._currentMode == MODE_ARCHIVE)
            {
                this.histCursor.Set(this.currentPath, this.currentArcFile.Name);
                return 0;
            }
            if (this._currentMode == MODE_NORMAL)
            {
                if (this.cursorPos < this.isSubDir)
                {
                    this.histCursor.Set(this.currentPath, "..");
                }
                else
                {
                    this.histCursor.Set(this.currentPath, this.items[this.cursorPos - this.isSubDir].Name);
                }
                return this.cursorPos;
            }
            return 0;
        }

        /// <summary>
        /// Records the cursor name after a rename: newName if the cursor item still has oldName,
        /// otherwise that item's current name. The reload that follows then finds the renamed
        /// entry.
        /// </summary>
        public void setHistCursor_NameChanged(string oldName, string newName)
        {
            if (this.cursorPos >= this.isSubDir)
            {
                if (this.items[this.cursorPos - this.isSubDir].Name == oldName)
                {
                    this.histCursor.Set(this.currentPath, newName);
                }
                else
                {
                    this.histCursor.Set(this.currentPath, this.items[this.cursorPos - this.isSubDir].Name);
                }
            }
        }

        /* history */

        private void setHistPath(int mode, string path)
        {
            // The count check must come first, because an empty list has no entry to read at the
            // pointer.
            if ((this.histPath.Count == 0) || ((this.histPath[this.histPathPtr].mode != mode) || (this.histPath[this.histPathPtr].path != path)))
            {
                this.histPath.RemoveRange(0, this.histPathPtr);
                // Only one search is kept in the history. Older search entries are removed, and
                // when one sat between two equal entries, the duplicate after it goes too.
                if (mode == MODE_FIND_RESULT)
                {
                    for (int i = 0; i < this.histPath.Count; i++)
                    {
                        if (this.histPath[i].mode == MODE_FIND_RESULT)
                        {
                            if ((i > 0) && (((i + 1) < this.histPath.Count) && ((this.histPath[i - 1].mode == this.histPath[i + 1].mode) && (this.histPath[i - 1].path == this.histPath[i + 1].path))))
                            {
                                this.histPath.RemoveAt(i + 1);
                            }
                            this.histPath.RemoveAt(i--);
                        }
                    }
                    // A null path (a search has started but has no result yet) only does the
                    // cleanup above and leaves the pointer on the newest entry.
                    if (path == null)
                    {
                        this.histPathPtr = 0;
                        return;
                    }
                }
                this.histPath.Insert(0, new HistPathData(mode, path));
                this.histPathPtr = 0;
                if (this.histPath.Count > this.iSet.MaxBackNum)
                {
                    this.histPath.RemoveAt(this.iSet.MaxBackNum);
                }
            }
        }

        // 開けなかった履歴を除き、ポインタは表示中のままの項目に戻す
        private void removeHistPath(int mode, string path, HistPathData shown)
        {
            // Going backwards through the list with i-- after RemoveAt removes every matching
            // entry without skipping the one that moved into its place.
            for (int i = 0; i < this.histPath.Count; i++)
            {
                if ((this.histPath[i].mode == mode) && (this.histPath[i].path == path))
                {
                    this.histPath.RemoveAt(i);
                    i--;
                }
            }
            this.histPathPtr = Math.Max(0, this.histPath.IndexOf(shown));
        }

        /// <summary>
        /// Shows history entry pos. The cursor is saved and the pointer moves first; then the entry
        /// is loaded by its mode. A search entry just switches back to the kept results, an archive
        /// is reopened, and a folder is reloaded. If loading fails, the entry is removed and the
        /// pointer goes back to what was shown.
        /// </summary>
        private void gotoHistPath(int pos)
        {
            HistPathData hist = this.histPath[pos];
            HistPathData shown = this.histPath[this.histPathPtr];
            this.histPathPtr = pos;
            this.setHistCursorCurrent();
            if (hist.mode == MODE_FIND_RESULT)
            {
                // Only the mode and folder change; findFiles still holds the last search, and
                // showFiles draws it.
                this._currentMode = MODE_FIND_RESULT;
                this.currentPath = hist.path;
            }
            else if (hist.mode == MODE_ARCHIVE)
            {
                FileInfo arcFile = new FileInfo(hist.path);
                if (!this.updateFilesArc(arcFile))
                {
                    this.removeHistPath(hist.mode, hist.path, shown);
                    return;
                }
                this._currentMode = MODE_ARCHIVE;
                // In archive view currentPath is the archive's folder, which '..' and
                // gotoParentDir return to.
                this.currentPath = arcFile.DirectoryName;
            }
            else
            {
                if (this.updateFiles(hist.path, Def.LIST_HIST_TIME) == 0)
                {
                    this.removeHistPath(hist.mode, hist.path, shown);
                    return;
                }
                this._currentMode = MODE_NORMAL;
            }
            this.showFiles(0);
            this.updateDriveButtonColor(-1);
        }

        /// <summary>
        /// Jumps to a history index picked from the menu built by showHistPathList; indices outside
        /// the list return false.
        /// </summary>
        public bool gotoHistPathByPtr(int pos)
        {
            if ((pos < 0) || (pos >= this.histPath.Count))
            {
                return false;
            }
            this.gotoHistPath(pos);
            return true;
        }

        /// <summary>
        /// Back means an older entry (pointer + 1) and forward a newer one (pointer - 1). It
        /// returns false when there is nothing in that direction.
        /// </summary>
        public bool gotoHistPathByStep(bool isBack)
        {
            if (isBack)
            {
                if (this.hasHistPathBack())
                {
                    this.gotoHistPath(this.histPathPtr + 1);
                    return true;
                }
            }
            else if (this.hasHistPathNext())
            {
                this.gotoHistPath(this.histPathPtr - 1);
                return true;
            }
            return false;
        }

        public bool hasHistPathBack()
        {
            return (this.histPathPtr < (this.histPath.Count - 1));
        }

        public bool hasHistPathNext()
        {
            return (this.histPathPtr > 0);
        }

        /// <summary>
        /// Fills contextMenu with the history entries in one direction and shows it at the pane's
        /// top-left. Back lists older entries nearest first, forward lists newer entries nearest
        /// first. Each item's Name is its history index as text, for use with gotoHistPathByPtr.
        /// When there is nothing in that direction, the menu is cleared but not shown.
        /// </summary>
        public void showHistPathList(ContextMenuStrip contextMenu, EventHandler eventHandler, bool isBack, Control parent = null)
        {
            if (parent == null)
            {
                parent = this.pictBox;
            }
            contextMenu.Items.Clear();
            contextMenu.Items.Add(new ToolStripLabel("表示フォルダ履歴 "));
            contextMenu.Items.Add(new ToolStripSeparator());
            List<ToolStripMenuItem> list = new List<ToolStripMenuItem>();
            if (isBack)
            {
                if (!this.hasHistPathBack())
                {
                    return;
                }
                contextMenu.Items[0].Text = contextMenu.Items[0].Text + "(戻る)";
                for (int i = this.histPathPtr + 1; i < this.histPath.Count; i++)
                {
                    if (this.histPath[i].mode == MODE_FIND_RESULT)
                    {
                        // Search entries are labelled with the current findFilesStr, since only
                        // one search is kept in the history.
                        list.Add(new ToolStripMenuItem("検索[" + this.findFilesStr + "]> " + this.histPath[i].path, null, eventHandler, i.ToString()));
                    }
                    else if (this.histPath[i].mode == MODE_ARCHIVE)
                    {
                        list.Add(new ToolStripMenuItem("圧縮> " + this.histPath[i].path, null, eventHandler, i.ToString()));
                    }
                    else
                    {
                        list.Add(new ToolStripMenuItem(this.histPath[i].path, null, eventHandler, i.ToString()));
                    }
                }
            }
            else
            {
                if (!this.hasHistPathNext())
                {
                    return;
                }
                contextMenu.Items[0].Text = contextMenu.Items[0].Text + "(進む)";
                for (int j = this.histPathPtr - 1; j >= 0; j--)
                {
                    if (this.histPath[j].mode == MODE_FIND_RESULT)
                    {
                        list.Add(new ToolStripMenuItem("検索[" + this.findFilesStr + "]> " + this.histPath[j].path, null, eventHandler, j.ToString()));
                    }
                    else if (this.histPath[j].mode == MODE_ARCHIVE)
                    {
                        list.Add(new ToolStripMenuItem("圧縮> " + this.histPath[j].path, null, eventHandler, j.ToString()));
                    }
                    else
                    {
                        list.Add(new ToolStripMenuItem(this.histPath[j].path, null, eventHandler, j.ToString()));
                    }
                }
            }
            contextMenu.Items.AddRange(list.ToArray());
            contextMenu.Show(parent, 10, 10);
            contextMenu.Select();
        }

        /// <summary>
        /// Asks for search settings and runs a search from curDir, showing results as they arrive.
        /// The cursor is saved, the mode becomes MODE_FIND_EXEC and earlier search history is
        /// pruned. Then the results are reset, an empty search view is drawn and the search dialog
        /// runs. It fills findFiles by reference and calls back into this pane, after which the
        /// mode becomes MODE_FIND_RESULT. Cancel is returned only outside folder view or when
        /// curDir is missing.
        /// </summary>
        public DialogResult showFindDialog(string curDir)
        {
            if (this._currentMode != MODE_NORMAL)
            {
                return DialogResult.Cancel;
            }
            if (!Def.IsExist(Def.DIR, curDir, this.iSet.TH_IsExistTimeout))
            {
                return DialogResult.Cancel;
            }
            Form_SearchFiles search = new Form_SearchFiles(curDir);
            search.StartPosition = FormStartPosition.Manual;
            search.Top = (this.pictBox.Parent.Top + this.pictBox.Top) + this.vSet.ofstY;
            search.Left = (this.pictBox.Parent.Left + this.pictBox.Left) + this.vSet.ofstX;
            if (search.ShowDialog(this.pictBox.Parent) == DialogResult.OK)
            {
                this.findFilesLastPos = 0;
                this.setHistCursorCurrent();
                this._currentMode = MODE_FIND_EXEC;
                this.setHistPath(MODE_FIND_RESULT, null);
                this.findFiles.Clear();
                this.findFilesDrawnNum = 0;
                // getResult writes the subfolder option straight into aSet.FindTargetPreSetting,
                // so the setting is kept for the next search and used by the layout.
                search.getResult(out this.findFilesStr, out this.findFilesTarget, out this.aSet.FindTargetPreSetting);
                this.histFindFile.Set(this.findFilesStr);
                this.findFilesPath = curDir;
                this.showFiles(0);
                Form_SearchFilesExec exec = new Form_SearchFilesExec(curDir, this.findFilesStr, this.findFilesTarget, this.aSet.FindTargetPreSetting, ref this.findFiles, this) {
                    StartPosition = FormStartPosition.Manual,
                    Top = (this.pictBox.Parent.Top + this.pictBox.Top) + this.vSet.ofstY,
                    Left = (this.pictBox.Parent.Left + this.pictBox.Left) + this.vSet.ofstX
                };
                exec.ShowDialog(this.pictBox.Parent);
                this._currentMode = MODE_FIND_RESULT;
                this.setHistPath(MODE_FIND_RESULT, curDir);
                exec.Dispose();
            }
            search.Dispose();
            return DialogResult.OK;
        }

        /// <summary>
        /// Called while the search runs: draws the positions from findFilesDrawnNum up to the new
        /// result count. Position 0 is the header, so result i sits at position i + 1. For example,
        /// 3 drawn and 5 found redraws positions 3, 4 and 5.
        /// </summary>
        public void updateSearchResult()
        {
            int count = this.findFiles.Count;
            if (this.findFilesDrawnNum < count)
            {
                List<int> itemList = new List<int>();
                for (int i = this.findFilesDrawnNum; i < (count + 1); i++)
                {
                    itemList.Add(i);
                }
                this.findFilesDrawnNum = count;
                this.drawItemOneLine(MODE_FIND_EXEC, itemList, false);
                this.drawScrollBar();
                this.pictBox.Image = this.canvas[this.curCanvas];
            }
        }

        /// <summary>
        /// Leaves search view. With a path it reloads that folder; without one the caller loads a
        /// folder itself.
        /// </summary>
        private void exitSearchMode(string path = null)
        {
            this._currentMode = MODE_NORMAL;
            if (path != null)
            {
                this.updateFiles(path, Def.LIST_HIST_TIME);
                this.showFiles(0);
            }
        }

        /// <summary>
        /// Asks for a folder name and creates it in the shown folder; only in folder view.
        /// </summary>
        public void showMakeDirDialog()
        {
            if (this._currentMode == MODE_NORMAL)
            {
                Form_MsgBoxText text = new Form_MsgBoxText("フォルダ作成", "作成フォルダ名", "", -1, 0) {
                    StartPosition = FormStartPosition.Manual,
                    Top = (this.pictBox.Parent.Top + this.pictBox.Top) + this.vSet.ofstY,
                    Left = (this.pictBox.Parent.Left + this.pictBox.Left) + this.vSet.ofstX
                };
                if (text.ShowDialog(this.pictBox.Parent) == DialogResult.OK)
                {
                    this.makeDir(text.getResult());
                }
                text.Dispose();
            }
        }

        /// <summary>
        /// Creates folder name in the shown folder after checking it, rejecting names that already
        /// exist. On success it puts the cursor on the new folder and refreshes only the folder
        /// list. LIST_NOUPDATE then re-sorts, re-measures and re-caches without enumerating the
        /// files again.
        /// </summary>
        private bool makeDir(string name)
        {
            string dir = this.currentPath + Path.DirectorySeparatorChar + name;
            if (!pathCheck((Form) this.pictBox.Parent, this.currentPath, name))
            {
                return false;
            }
            if (Directory.Exists(dir))
            {
                Form_MsgBox.Show((Form) this.pictBox.Parent, "既に存在しています" + Environment.NewLine + name, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            try
            {
                Directory.CreateDirectory(dir);
            }
            catch (Exception exception)
            {
                Form_MsgBox.Show((Form) this.pictBox.Parent, "フォルダ作成に失敗しました" + Environment.NewLine + " >> " + exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            this.histAccessDir.Set(dir);
            this.histCursor.Set(this.currentPath, name);
            DirectoryInfo info = new DirectoryInfo(this.currentPath);
            this.itemDirs.Clear();
            this.itemDirs = info.GetDirectories().ToList<DirectoryInfo>();
            this.updateFiles(this.currentPath, Def.LIST_NOUPDATE);
            this.showFiles(0);
            return true;
        }

        /// <summary>
        /// Renames in folder view. With no marks, the cursor item is renamed through a dialog. With
        /// Shift and only files marked, all marked files get numbered names in one go. Otherwise
        /// each marked item gets its own dialog. Afterwards the folder is reloaded and the cursor
        /// position kept; a failed or cancelled rename returns Cancel.
        /// </summary>
        public DialogResult showRenameDialog(bool wShift = false)
        {
            string newName;
            if (this._currentMode != MODE_NORMAL)
            {
                return DialogResult.Cancel;
            }
            if (this.SelItems.Count == 0)
            {
                if (this.cursorPos < this.isSubDir)
                {
                    return DialogResult.Cancel;
                }
                if (this.renameExec(this.items[this.cursorPos - this.isSubDir], out newName))
                {
                    // The item still holds its old name here; recording the new one lets the
                    // reload put the cursor on the renamed entry.
                    this.setHistCursor_NameChanged(this.items[this.cursorPos - this.isSubDir].Name, newName);
                }
                else
                {
                    return DialogResult.Cancel;
                }
            }
            else if (wShift && !this.isDirectorySelected())
            {
                Form_RenameNum renameNum = new Form_RenameNum(this.SelItems.Count);
                renameNum.StartPosition = FormStartPosition.Manual;
                renameNum.Top = (this.pictBox.Parent.Top + this.pictBox.Top) + this.vSet.ofstY;
                renameNum.Left = (this.pictBox.Parent.Left + this.pictBox.Left) + this.vSet.ofstX;
                DialogResult result = renameNum.ShowDialog(this.pictBox.Parent);
                renameNum.Dispose();
                if (result != DialogResult.OK)
                {
                    return DialogResult.Cancel;
                }
                List<string> newNames = new List<string>();
                // Numbered names join the number, padded to RenameNumDigit digits, with
                // RenameNumName on the side chosen by RenameNumAddPos, and then the original
                // extension. For example, start 1, 3 digits and "photo" give "001photo.jpg" or
                // "photo001.jpg".
                string format = "D" + this.iSet.RenameNumDigit.ToString();
                if (this.iSet.RenameNumAddPos == 0)
                {
                    for (int i = 0; i < this.SelItems.Count; i++)
                    {
                        newNames.Add((this.iSet.RenameNumStartNum + i).ToString(format) + this.iSet.RenameNumName + this.SelItems[i].Extension);
                    }
                }
                else
                {
                    for (int j = 0; j < this.SelItems.Count; j++)
                    {
                        newNames.Add(this.iSet.RenameNumName + (this.iSet.RenameNumStartNum + j).ToString(format) + this.SelItems[j].Extension);
                    }
                }
                // Only the first generated name is checked for invalid characters, because all
                // names follow the same pattern. A failed check reopens the whole numbered rename.
                if (!pathCheck((Form) this.pictBox.Parent, this.currentPath, newNames[0]))
                {
                    return this.showRenameDialog(wShift);
                }
                for (int k = 0; k < this.SelItems.Count; k++)
                {
                    // A generated name equal (ignoring case) to an existing file in the folder
                    // stops the batch with a message and reopens the dialog.
                    if (this.itemFiles.FindIndex(n => n.Name.Equals(newNames[k], StringComparison.OrdinalIgnoreCase)) != -1)
                    {
                        Form_MsgBox.Show((Form) this.pictBox.Parent, "変更後のファイル名が既に存在します" + Environment.NewLine + " >> " + newNames[k], "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return this.showRenameDialog(wShift);
                    }
                }
                if (this.iSet.RenameNumCheck)
                {
                    Form_RenameNumList list = new Form_RenameNumList(this.SelItems, newNames);
                    list.StartPosition = FormStartPosition.Manual;
                    list.Top = (this.pictBox.Parent.Top + this.pictBox.Top) + this.vSet.ofstY;
                    list.Left = (this.pictBox.Parent.Left + this.pictBox.Left) + this.vSet.ofstX;
                    DialogResult listResult = list.ShowDialog(this.pictBox.Parent);
                    list.Dispose();
                    if (listResult != DialogResult.OK)
                    {
                        return this.showRenameDialog(wShift);
                    }
                }
                Form_CopyProgress progress = new Form_CopyProgress(6, this.currentPath, this.SelItems, newNames) {
                    StartPosition = FormStartPosition.Manual,
                    Top = (this.pictBox.Parent.Top + this.pictBox.Top) + this.vSet.ofstY,
                    Left = (this.pictBox.Parent.Left + this.pictBox.Left) + this.vSet.ofstX
                };
                progress.ShowDialog(this.pictBox.Parent);
                progress.Dispose();
            }
            else
            {
                bool flag = false;
                foreach (FileSystemInfo info in this.SelItems)
                {
                    if (this.renameExec(info, out newName))
                    {
                        flag = true;
                    }
                    else if (Form_MsgBox.Show((Form) this.pictBox.Parent, "残りのファイルの処理を継続しますか？", "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        break;
                    }
                }
                // If at least one rename worked, the marks are cleared and erased and the cursor
                // saved; if none did, Cancel is returned and the folder is not reloaded.
                if (flag)
                {
                    this.SelItems.Clear();
                    this.drawSelectAll(false, true, 0);
                    this.setHistCursorCurrent();
                }
                else
                {
                    return DialogResult.Cancel;
                }
            }
            this.updateFiles(this.currentPath, Def.LIST_GET_FORCE);
            this.showFiles(this.cursorPos);
            return DialogResult.OK;
        }

        /// <summary>
        /// Reports whether any marked item is a folder, checking the items in parallel. Break stops
        /// starting items after the one found, and the shared flag is only ever set to true.
        /// </summary>
        public bool isDirectorySelected()
        {
            bool ret = false;
            Parallel.ForEach<FileSystemInfo>(this.SelItems, delegate(FileSystemInfo item, ParallelLoopState state) 
                { 
                    if ((item.Attributes & FileAttributes.Directory) == FileAttributes.Directory) 
                    {
                        ret = true;
                        state.Break();
                    } 
                });
            return ret;
        }

        /// <summary>
        /// Asks for a new name for tgt and renames it in the shown folder. It returns false when
        /// cancelled, when the name is invalid or already in use, or when the move fails. newName
        /// is null when the dialog was cancelled.
        /// </summary>
        private bool renameExec(FileSystemInfo tgt, out string newName)
        {
            bool flag = true;
            newName = null;
            Form_MsgBoxText text = new Form_MsgBoxText("名前変更", "変更前： " + tgt.Name, tgt.Name, 0, tgt.Name.Length - tgt.Extension.Length) {
                StartPosition = FormStartPosition.Manual,
                Top = (this.pictBox.Parent.Top + this.pictBox.Top) + this.vSet.ofstY,
                Left = (this.pictBox.Parent.Left + this.pictBox.Left) + this.vSet.ofstX
            };
            if (text.ShowDialog(this.pictBox.Parent) == DialogResult.OK)
            {
                newName = text.getResult();
                string str = this.currentPath + Path.DirectorySeparatorChar + newName;
                if (!pathCheck((Form) this.pictBox.Parent, this.currentPath, newName))
                {
                    flag = false;
                }
                else if ((tgt.Attributes & FileAttributes.Directory) == FileAttributes.Directory)
                {
                    try
                    {
                        // A change in letter case only is done in two steps through a free
                        // numbered name, because Windows sees names that differ only in case as
                        // the same path. MoveTo updates tgt to its new path, so the second MoveTo
                        // starts from the numbered name.
                        if (String.Compare(tgt.Name, newName, true) == 0)
                        {
                            ((DirectoryInfo) tgt).MoveTo(getNumberedName(tgt));
                            ((DirectoryInfo) tgt).MoveTo(str);
                        }
                        else if (Directory.Exists(str))
                        {
                            Form_MsgBox.Show((Form) this.pictBox.Parent, "同名フォルダが存在しています" + Environment.NewLine + " >> " + newName, "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            flag = false;
                        }
                        else
                        {
                            ((DirectoryInfo) tgt).MoveTo(str);
                        }
                    }
                    catch (Exception exception)
                    {
                        Form_MsgBox.Show((Form) this.pictBox.Parent, "名前変更に失敗しました" + Environment.NewLine + " >> " + exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        flag = false;
                    }
                }
                else
                {
                    try
                    {
                        if (String.Compare(tgt.Name, newName, true) == 0)
                        {
                            ((FileInfo) tgt).MoveTo(getNumberedName(tgt));
                            ((FileInfo) tgt).MoveTo(str);
                        }
                        else if (File.Exists(str))
                        {
                            Form_MsgBox.Show((Form) this.pictBox.Parent, "同名ファイルが存在しています" + Environment.NewLine + " >> " + newName, "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            flag = false;
                        }
                        else
                        {
                            ((FileInfo) tgt).MoveTo(str);
                        }
                    }
                    catch (Exception exception)
                    {
                        Form_MsgBox.Show((Form) this.pictBox.Parent, "名前変更に失敗しました" + Environment.NewLine + " >> " + exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        flag = false;
                    }
                }
            }
            else
            {
                flag = false;
            }
            text.Dispose();
            return flag;
        }

        /* copymove_delete_etc_dialog */

        public DialogResult showCopyDialog()
        {
            if (this._currentMode == MODE_ARCHIVE)
            {
                return this.fileCopyArc();
            }
            if (this._currentMode == MODE_NORMAL)
            {
                return this.fileCopyNormal();
            }
            return DialogResult.Cancel;
        }

        /// <summary>
        /// Copies the marked items (or the cursor item) to a folder the user picks. It lists every
        /// file and folder with its target, runs the copy dialog, records the target folder, and
        /// tells listHist about the target and each created subfolder. It returns the result of the
        /// last dialog shown.
        /// </summary>
        private DialogResult fileCopyNormal()
        {
            DialogResult result;
            if ((this.SelItems.Count == 0) && (this.cursorPos < this.isSubDir))
            {
                return DialogResult.Cancel;
            }
            List<FileSystemInfo> selItems = new List<FileSystemInfo>();
            if (this.SelItems.Count == 0)
            {
                selItems.Add(this.items[this.cursorPos - this.isSubDir]);
            }
            else
            {
                selItems.AddRange(this.SelItems);
            }
            string tDir = "";
            Form_SelectFolder folder = new Form_SelectFolder(this.currentPath, "コピー先フォルダ選択", "コピー先フォルダ", null) {
                StartPosition = FormStartPosition.Manual,
                Left = (this.pictBox.Parent.Left + this.pictBox.Left) + this.vSet.ofstX,
                Top = (this.pictBox.Parent.Top + this.pictBox.Top) + this.vSet.ofstY
            };
            result = folder.ShowDialog(this.pictBox.Parent);
            if (result == DialogResult.OK)
            {
                tDir = new DirectoryInfo(folder.result()).FullName;
                List<FileInfo> fromFiles = new List<FileInfo>();
                List<FileInfo> toFiles = new List<FileInfo>();
                List<DirectoryInfo> fromDirs = new List<DirectoryInfo>();
                List<DirectoryInfo> toDirs = new List<DirectoryInfo>();
                if (this.collectSelectedItems(selItems, tDir, fromFiles, fromDirs, toFiles, toDirs))
                {
                    Form_CopyProgress progress = new Form_CopyProgress(1, this.currentPath, fromFiles, fromDirs, toFiles, toDirs) {
                        StartPosition = FormStartPosition.Manual,
                        Left = (this.pictBox.Parent.Left + this.pictBox.Left) + this.vSet.ofstX,
                        Top = (this.pictBox.Parent.Top + this.pictBox.Top) + this.vSet.ofstY
                    };
                    result = progress.ShowDialog(this.pictBox.Parent);
                    this.histAccessDir.Set(tDir);
                    progress.Dispose();
                    if (this.currentPath != tDir)
                    {
                        this.listHist.update(tDir);
                    }
                    for (int i = 0; i < toDirs.Count; i++)
                    {
                        this.listHist.update(toDirs[i].FullName);
                    }
                }
            }
            folder.Dispose();
            selItems.Clear();
            // The shown folder is not reloaded when it was slow to list (over
            // TH_NoRefreshAfterCopy) and the copy went elsewhere or was cancelled. Trailing
            // separators are trimmed, so "C:\a\" and "C:\a" count as the same folder.
            if ((this.getResponseTime() > this.iSet.TH_NoRefreshAfterCopy) && (String.IsNullOrEmpty(tDir) || (tDir.TrimEnd(new char[] { Path.DirectorySeparatorChar }) != this.currentPath.TrimEnd(new char[] { Path.DirectorySeparatorChar }))))
            {
                return result;
            }
            this.updateFiles(this.currentPath, Def.LIST_GET_FORCE);
            this.showFiles(this.cursorPos);
            return result;
        }

        /// <summary>
        /// Extracts the marked archive entries (or the cursor entry) into a folder the user picks,
        /// through the copy dialog in its archive mode, then records the target folder.
        /// </summary>
        private DialogResult fileCopyArc()
        {
            if ((this.arcSelItems.Count == 0) && (this.cursorPos < this.isSubDir))
            {
                return DialogResult.Cancel;
            }
            List<ArcItem> selItems = new List<ArcItem>();
            if (this.arcSelItems.Count == 0)
            {
                selItems.Add(this.arcItems[this.cursorPos - this.isSubDir]);
            }
            else
            {
                selItems.AddRange(this.arcSelItems);
            }
            Form_SelectFolder folder = new Form_SelectFolder(this.currentPath, "コピー先フォルダ選択", "コピー先フォルダ", this.currentArcFile.FullName) {
                StartPosition = FormStartPosition.Manual,
                Left = (this.pictBox.Parent.Left + this.pictBox.Left) + this.vSet.ofstX,
                Top = (this.pictBox.Parent.Top + this.pictBox.Top) + this.vSet.ofstY
            };
            DialogResult result = folder.ShowDialog(this.pictBox.Parent);
            if (result == DialogResult.OK)
            {
                string tDir = new DirectoryInfo(folder.result()).FullName;
                Form_CopyProgress progress = new Form_CopyProgress(5, this.currentPath, selItems, this.currentArcFile, tDir) {
                    StartPosition = FormStartPosition.Manual,
                    Left = (this.pictBox.Parent.Left + this.pictBox.Left) + this.vSet.ofstX,
                    Top = (this.pictBox.Parent.Top + this.pictBox.Top) + this.vSet.ofstY
                };
                result = progress.ShowDialog(this.pictBox.Parent);
                this.histAccessDir.Set(tDir);
                progress.Dispose();
                this.listHist.update(tDir);
            }
            folder.Dispose();
            selItems.Clear();
            return result;
        }

        /// <summary>
        /// Copies dropped paths into the shown folder after confirmation. Each path is checked as a
        /// file, then as a folder, in parallel; the list is locked while adding because List is not
        /// thread-safe. Paths that are neither are ignored. After copying, the folder is reloaded
        /// with the cursor history saved.
        /// </summary>
        public void copyFromDragDrop(string[] files)
        {
            if (this._currentMode == MODE_NORMAL)
            {
                if (Form_MsgBox.Show((Form) this.pictBox.Parent, "ファイルを " + this.currentPath + " にコピーします" + Environment.NewLine + "よろしいですか？", "Drag & Drop", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.No)
                {
                    string tDir = this.currentPath;
                    List<FileInfo> fromFiles = new List<FileInfo>();
                    List<FileInfo> toFiles = new List<FileInfo>();
                    List<DirectoryInfo> fromDirs = new List<DirectoryInfo>();
                    List<DirectoryInfo> toDirs = new List<DirectoryInfo>();
                    Cursor.Current = Cursors.WaitCursor;
                    List<FileSystemInfo> selItems = new List<FileSystemInfo>();
                    Parallel.ForEach<string>(files, delegate(string p)
                    {
                        if (Def.IsExist(Def.FILE, p, this.iSet.TH_IsExistTimeout))
                        {
                            FileInfo item = new FileInfo(p);
                            lock (selItems)
                            {
                                selItems.Add(item);
                            }
                        }
                        else if (Def.IsExist(Def.DIR, p, this.iSet.TH_IsExistTimeout))
                        {
                            DirectoryInfo item = new DirectoryInfo(p);
                            lock (selItems)
                            {
                                selItems.Add(item);
                            }
                        }
                    });
                    if (this.collectSelectedItems(selItems, tDir, fromFiles, fromDirs, toFiles, toDirs))
                    {
                        Cursor.Current = Cursors.Default;
                        Form_CopyProgress progress = new Form_CopyProgress(1, this.currentPath, fromFiles, fromDirs, toFiles, toDirs) {
                            StartPosition = FormStartPosition.Manual,
                            Left = (this.pictBox.Parent.Left + this.pictBox.Left) + this.vSet.ofstX,
                            Top = (this.pictBox.Parent.Top + this.pictBox.Top) + this.vSet.ofstY
                        };
                        progress.ShowDialog(this.pictBox.Parent);
                        progress.Dispose();
                        this.histAccessDir.Set(tDir);
                        this.setHistCursorCurrent();
                        this.updateFiles(this.currentPath, Def.LIST_GET_FORCE);
                        this.showFiles(0);
                    }
                    else
                    {
                        Cursor.Current = Cursors.Default;
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the marked items, or the cursor item, after confirmation. A single cursor item
        /// is added to SelItems first, so both cases share the rest of the code. Deleted folders
        /// are removed from listHist, and the marks are cleared before the folder is reloaded.
        /// </summary>
        public DialogResult showDeleteDialog()
        {
            DialogResult result;
            if (this._currentMode != MODE_NORMAL)
            {
                return DialogResult.Cancel;
            }
            if ((this.SelItems.Count == 0) && (this.cursorPos < this.isSubDir))
            {
                return DialogResult.Cancel;
            }
            if (this.SelItems.Count == 0)
            {
                if (Form_MsgBox.Show((Form) this.pictBox.Parent, this.items[this.cursorPos - this.isSubDir].Name + Environment.NewLine + "を削除します。 よろしいですか？", "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    return DialogResult.Cancel;
                }
                this.SelItems.Add(this.items[this.cursorPos - this.isSubDir]);
            }
            else if (Form_MsgBox.Show((Form) this.pictBox.Parent, "マークされた " + this.SelItems.Count.ToString() + "項目を削除します" + Environment.NewLine + "よろしいですか？", "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return DialogResult.Cancel;
            }
            List<FileInfo> fromFiles = new List<FileInfo>();
            List<DirectoryInfo> fromDirs = new List<DirectoryInfo>();
            // Only sources are collected for a delete; the null target arguments tell the
            // collector to skip them.
            if (!this.collectSelectedItems(this.SelItems, null, fromFiles, fromDirs, null, null))
            {
                return DialogResult.Cancel;
            }
            Form_CopyProgress progress = new Form_CopyProgress(2, this.currentPath, fromFiles, fromDirs, null, null) {
                StartPosition = FormStartPosition.Manual,
                Left = (this.pictBox.Parent.Left + this.pictBox.Left) + this.vSet.ofstX,
                Top = (this.pictBox.Parent.Top + this.pictBox.Top) + this.vSet.ofstY
            };
            result = progress.ShowDialog(this.pictBox.Parent);
            progress.Dispose();
            for (int i = 0; i < fromDirs.Count; i++)
            {
                this.listHist.del(fromDirs[i].FullName);
            }
            this.SelItems.Clear();
            this.drawSelectAll(false, true, 0);
            this.updateFiles(this.currentPath, Def.LIST_GET_FORCE);
            this.showFiles(this.cursorPos);
            return result;
        }

        /// <summary>
        /// Moves the marked items (or the cursor item) to a folder the user picks. A move into the
        /// shown folder itself is refused. It returns the result of the last dialog shown.
        /// </summary>
        public DialogResult showMoveDialog()
        {
            DialogResult result;
            if (this._currentMode != MODE_NORMAL)
            {
                return DialogResult.Cancel;
            }
            if ((this.SelItems.Count == 0) && (this.cursorPos < this.isSubDir))
            {
                return DialogResult.Cancel;
            }
            List<FileSystemInfo> selItems = new List<FileSystemInfo>();
            if (this.SelItems.Count == 0)
            {
                selItems.Add(this.items[this.cursorPos - this.isSubDir]);
            }
            else
            {
                selItems.AddRange(this.SelItems);
            }
            string tDir = "";
            Form_SelectFolder folder = new Form_SelectFolder(this.currentPath, "移動先フォルダ選択", "移動先フォルダ", null) {
                StartPosition = FormStartPosition.Manual,
                Left = (this.pictBox.Parent.Left + this.pictBox.Left) + this.vSet.ofstX,
                Top = (this.pictBox.Parent.Top + this.pictBox.Top) + this.vSet.ofstY
            };
            result = folder.ShowDialog(this.pictBox.Parent);
            if (result == DialogResult.OK)
            {
                tDir = new DirectoryInfo(folder.result()).FullName;
                // A bare drive like "D:" gets a separator so it compares with and joins paths like
                // "D:\".
                if (tDir.EndsWith(":"))
                {
                    tDir = tDir + Path.DirectorySeparatorChar;
                }
                if (tDir == new DirectoryInfo(this.currentPath).FullName)
                {
                    Form_MsgBox.Show((Form) this.pictBox.Parent, "移動元と移動先が同じです", "確認", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    folder.Dispose();
                    selItems.Clear();
                    return DialogResult.Cancel;
                }
                else
                {
                    List<FileInfo> fromFiles = new List<FileInfo>();
                    List<FileInfo> toFiles = new List<FileInfo>();
                    List<DirectoryInfo> fromDirs = new List<DirectoryInfo>();
                    List<DirectoryInfo> toDirs = new List<DirectoryInfo>();
                    if (this.collectSelectedItems(selItems, tDir, fromFiles, fromDirs, toFiles, toDirs))
                    {
                        Form_CopyProgress progress = new Form_CopyProgress(3, this.currentPath, fromFiles, fromDirs, toFiles, toDirs) {
                            StartPosition = FormStartPosition.Manual,
                            Left = (this.pictBox.Parent.Left + this.pictBox.Left) + this.vSet.ofstX,
                            Top = (this.pictBox.Parent.Top + this.pictBox.Top) + this.vSet.ofstY
                        };
                        result = progress.ShowDialog(this.pictBox.Parent);
                        progress.Dispose();
                        this.histAccessDir.Set(tDir);
                        this.SelItems.Clear();
                        this.drawSelectAll(false, true, 0);
                        this.listHist.update(tDir);
                        for (int i = 0; i < toDirs.Count; i++)
                        {
                            this.listHist.update(toDirs[i].FullName);
                        }
                    }
                }
            }
            folder.Dispose();
            selItems.Clear();
            // The reload is skipped only when the folder is slow to list and no target was chosen;
            // after a real move the source folder is always reloaded.
            if ((this.getResponseTime() > this.iSet.TH_NoRefreshAfterCopy) && (String.IsNullOrEmpty(tDir)))
            {
                return result;
            }
            this.updateFiles(this.currentPath, Def.LIST_GET_FORCE);
            this.showFiles(this.cursorPos);
            return result;
        }

        /// <summary>
        /// Zips the marked items (or the cursor item) into one file named by the user. The default
        /// name is the first item's base name plus ".ZIP", so "report.docx" gives "report.ZIP" and
        /// a folder "photos" gives "photos.ZIP". The folder is reloaded only if the zip dialog ran.
        /// </summary>
        public void showMakeZipDialog()
        {
            if (this._currentMode == MODE_NORMAL)
            {
                if ((this.SelItems.Count != 0) || (this.cursorPos >= this.isSubDir))
                {
                    List<FileSystemInfo> selItems = new List<FileSystemInfo>();
                    if (this.SelItems.Count == 0)
                    {
                        selItems.Add(this.items[this.cursorPos - this.isSubDir]);
                    }
                    else
                    {
                        selItems.AddRange(this.SelItems);
                    }
                    List<FileInfo> fromFiles = new List<FileInfo>();
                    List<DirectoryInfo> fromDirs = new List<DirectoryInfo>();
                    if (this.collectSelectedItems(selItems, null, fromFiles, fromDirs, null, null))
                    {
                        string newName = selItems[0].Name.Substring(0, selItems[0].Name.Length - selItems[0].Extension.Length) + ".ZIP";
                        Form_MsgBoxText text = new Form_MsgBoxText("Zipファイル作成", "作成ファイル名", newName, -1, 0) {
                            StartPosition = FormStartPosition.Manual,
                            Top = (this.pictBox.Parent.Top + this.pictBox.Top) + this.vSet.ofstY,
                            Left = (this.pictBox.Parent.Left + this.pictBox.Left) + this.vSet.ofstX
                        };
                        if (text.ShowDialog(this.pictBox.Parent) == DialogResult.OK)
                        {
                            List<FileInfo> toFiles = new List<FileInfo>();
                            toFiles.Add(new FileInfo(text.getResult()));
                            Form_CopyProgress progress = new Form_CopyProgress(4, this.currentPath, fromFiles, fromDirs, toFiles, null) {
                                StartPosition = FormStartPosition.Manual,
                                Left = (this.pictBox.Parent.Left + this.pictBox.Left) + this.vSet.ofstX,
                                Top = (this.pictBox.Parent.Top + this.pictBox.Top) + this.vSet.ofstY
                            };
                            progress.ShowDialog(this.pictBox.Parent);
                            progress.Dispose();
                            this.updateFiles(this.currentPath, Def.LIST_GET_FORCE);
                            this.showFiles(this.cursorPos);
                        }
                        text.Dispose();
                        selItems.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// Shows the attribute dialog for the marked items (or the cursor item) and applies the
        /// result to every one of them. Each attribute starts with a summary of the items: -1 for
        /// none seen, 0 all clear, 1 all set, 2 mixed. For example, two files with one read-only
        /// give ro = 2. After the dialog, 0 clears the attribute, 1 sets it and any other value
        /// leaves each item unchanged.
        /// </summary>
        public void showChangeAttrDialog()
        {
            if (this._currentMode == MODE_NORMAL)
            {
                if ((this.SelItems.Count != 0) || (this.cursorPos >= this.isSubDir))
                {
                    string name = "マークファイル " + this.SelItems.Count.ToString() + " 項目";
                    List<FileSystemInfo> selItems = new List<FileSystemInfo>();
                    if (this.SelItems.Count == 0)
                    {
                        selItems.Add(this.items[this.cursorPos - this.isSubDir]);
                        name = this.items[this.cursorPos - this.isSubDir].Name;
                    }
                    else
                    {
                        selItems.AddRange(this.SelItems);
                    }
                    int ro = -1;
                    int hd = -1;
                    int ss = -1;
                    int ac = -1;
                    foreach (FileSystemInfo info in selItems)
                    {
                        // Same three-way summary for each attribute: the first item decides 0 or
                        // 1, and a later item that differs turns the value into 2.
                        if ((info.Attributes & FileAttributes.ReadOnly) != 0)
                        {
                            if (ro == -1)
                            {
                                ro = 1;
                            }
                            else if (ro == 0)
                            {
                                ro = 2;
                            }
                        }
                        else if (ro == -1)
                        {
                            ro = 0;
                        }
                        else if (ro == 1)
                        {
                            ro = 2;
                        }
                        if ((info.Attributes & FileAttributes.Hidden) != 0)
                        {
                            if (hd == -1)
                            {
                                hd = 1;
                            }
                            else if (hd == 0)
                            {
                                hd = 2;
                            }
                        }
                        else if (hd == -1)
                        {
                            hd = 0;
                        }
                        else if (hd == 1)
                        {
                            hd = 2;
                        }
                        if ((info.Attributes & FileAttributes.System) != 0)
                        {
                            if (ss == -1)
                            {
                                ss = 1;
                            }
                            else if (ss == 0)
                            {
                                ss = 2;
                            }
                        }
                        else if (ss == -1)
                        {
                            ss = 0;
                        }
                        else if (ss == 1)
                        {
                            ss = 2;
                        }
                        if ((info.Attributes & FileAttributes.Archive) != 0)
                        {
                            if (ac == -1)
                            {
                                ac = 1;
                            }
                            else if (ac == 0)
                            {
                                ac = 2;
                            }
                        }
                        else if (ac == -1)
                        {
                            ac = 0;
                        }
                        else if (ac == 1)
                        {
                            ac = 2;
                        }
                    }
                    Form_ChgAttr attr = new Form_ChgAttr(name, ro, hd, ss, ac);
                    attr.StartPosition = FormStartPosition.Manual;
                    attr.Left = (this.pictBox.Parent.Left + this.pictBox.Left) + this.vSet.ofstX;
                    attr.Top = (this.pictBox.Parent.Top + this.pictBox.Top) + this.vSet.ofstY;
                    if (attr.ShowDialog(this.pictBox.Parent) == DialogResult.OK)
                    {
                        attr.getResult(ref ro, ref hd, ref ss, ref ac);
                        int failNum = 0;
                        // Items are updated in parallel; failures are counted with Interlocked, so
                        // the count stays exact across threads.
                        Parallel.ForEach<FileSystemInfo>(selItems, f =>
                        {
                            try
                            {
                                if (ro == 0)
                                {
                                    f.Attributes &= ~FileAttributes.ReadOnly;
                                }
                                else if (ro == 1)
                                {
                                    f.Attributes |= FileAttributes.ReadOnly;
                                }
                                if (hd == 0)
                                {
                                    f.Attributes &= ~FileAttributes.Hidden;
                                }
                                else if (hd == 1)
                                {
                                    f.Attributes |= FileAttributes.Hidden;
                                }
                                if (ss == 0)
                                {
                                    f.Attributes &= ~FileAttributes.System;
                                }
                                else if (ss == 1)
                                {
                                    f.Attributes |= FileAttributes.System;
                                }
                                if (ac == 0)
                                {
                                    f.Attributes &= ~FileAttributes.Archive;
                                }
                                else if (ac == 1)
                                {
                                    f.Attributes |= FileAttributes.Archive;
                                }
                            }
                            catch (Exception)
                            {
                                Interlocked.Increment(ref failNum);
                            }
                        });
                        if (failNum != 0)
                        {
                            Form_MsgBox.Show((Form) this.pictBox.Parent, "一部のファイルで属性変更に失敗しました" + Environment.NewLine + "失敗数 = " + failNum.ToString(), "注意", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                        // Re-sorting is needed because attribute grouping and colours depend on
                        // the new attributes; the saved cursor keeps the view on the same item.
                        this.setHistCursorCurrent();
                        this.sortFiles();
                        this.showFiles(0);
                    }
                    attr.Dispose();
                    selItems.Clear();
                }
            }
        }

        /// <summary>
        /// Sets the last-write time of the marked items (or the cursor item) to a date and time
        /// from a dialog, which starts with the first item's time. Items are updated in parallel
        /// and failures counted. The list is re-sorted only when it is sorted by date.
        /// </summary>
        public void showChangeTimeStampDialog()
        {
            int failNum;
            if (this._currentMode == MODE_NORMAL)
            {
                if ((this.SelItems.Count != 0) || (this.cursorPos >= this.isSubDir))
                {
                    string name = "マークファイル " + this.SelItems.Count.ToString() + " 項目";
                    List<FileSystemInfo> selItems = new List<FileSystemInfo>();
                    if (this.SelItems.Count == 0)
                    {
                        selItems.Add(this.items[this.cursorPos - this.isSubDir]);
                        name = this.items[this.cursorPos - this.isSubDir].Name;
                    }
                    else
                    {
                        selItems.AddRange(this.SelItems);
                    }
                    Form_ChgTimeStamp stamp = new Form_ChgTimeStamp(name, selItems[0].LastWriteTime) {
                        StartPosition = FormStartPosition.Manual,
                        Left = (this.pictBox.Parent.Left + this.pictBox.Left) + this.vSet.ofstX,
                        Top = (this.pictBox.Parent.Top + this.pictBox.Top) + this.vSet.ofstY
                    };
                    if (stamp.ShowDialog(this.pictBox.Parent) == DialogResult.OK)
                    {
                        DateTime date;
                        DateTime time;
                        stamp.getResult(out date, out time);
                        // Year, month and day come from the date value, and hour, minute and
                        // second from the time value; seconds below one are dropped.
                        DateTime output = new DateTime(date.Year, date.Month, date.Day, time.Hour, time.Minute, time.Second);
                        failNum = 0;
                        Parallel.ForEach<FileSystemInfo>(selItems, f =>
                        {
                            try
                            {
                                // Read-only, hidden and system are cleared while the time is
                                // written, then the saved attributes are put back, so such items
                                // can be stamped too.
                                FileAttributes attributes = f.Attributes;
                                f.Attributes &= ~(FileAttributes.ReadOnly | FileAttributes.Hidden | FileAttributes.System);
                                if ((f.Attributes & FileAttributes.Directory) == FileAttributes.Directory)
                                {
                                    ((DirectoryInfo) f).LastWriteTime = output;

                                }
                                else
                                {
                                    ((FileInfo) f).LastWriteTime = output;
                                }
                                f.Attributes = attributes;
                            }
                            catch (Exception)
                            {
                                Interlocked.Increment(ref failNum);
                            }
                        });
                        if (failNum != 0)
                        {
                            Form_MsgBox.Show((Form) this.pictBox.Parent, "一部のファイルでタイムスタンプ変更に失敗しました" + Environment.NewLine + "失敗数 = " + failNum.ToString(), "注意", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                        if ((this.vSet.fileSortType & Def.SORT_MASK) == Def.SORT_DATE)
                        {
                            this.setHistCursorCurrent();
                            this.sortFiles();
                            this.showFiles(0);
                        }
                    }
                    stamp.Dispose();
                }
            }
        }

        /// <summary>
        /// Gathers the source (and, when tDir is set, target) file and folder lists for a copy,
        /// move, delete or zip on a background task. The UI thread waits up to
        /// CollectFilesCancelTime; after that it shows a cancel dialog with a running count and
        /// polls, pumping messages. Closing the dialog sets the flag that stops the collector. It
        /// returns the collector's result: false on cancel or error, with an error message shown.
        /// </summary>
        private bool collectSelectedItems(List<FileSystemInfo> selItems, string tDir, List<FileInfo> fromFiles, List<DirectoryInfo> fromDirs, List<FileInfo> toFiles, List<DirectoryInfo> toDirs)
        {
            Task<bool> task = null;
            Form_WaitCancel cancel = null;
            int num = 0;
            this.cancelCollectingSelectedItems = false;
            this.pictBox.Cursor = Cursors.WaitCursor;
            Exception error = null;
            // Exceptions from the collector, such as a folder that cannot be read, are caught
            // inside the task and kept in error, so they are reported here.
            task = Task.Run<bool>(() =>
            {
                try
                {
                    return this.collectSelectedItemsMain(selItems, tDir, fromFiles, fromDirs, toFiles, toDirs);
                }
                catch (Exception exception)
                {
                    error = exception;
                    return false;
                }
            });
            task.Wait(this.iSet.CollectFilesCancelTime);
            if (!task.IsCompleted)
            {
                cancel = new Form_WaitCancel("対象データ収集中：", this.isMainWin ? 1 : 0) {
                    StartPosition = FormStartPosition.Manual,
                    Left = (this.pictBox.Parent.Left + this.pictBox.Left) + this.vSet.ofstX + 10,
                    Top = (this.pictBox.Parent.Top + this.pictBox.Top) + this.vSet.ofstY + 10
                };
                cancel.Show(this.pictBox.Parent);
            }
            while (!task.IsCompleted)
            {
                if ((cancel != null) && !cancel.IsDisposed)
                {
                    num = fromDirs.Count + fromFiles.Count;
                    cancel.setText(num.ToString());
                }
                else
                {
                    // Only reached after the dialog has been closed, which counts as a cancel
                    // request.
                    this.cancelCollectingSelectedItems = true;
                }
                task.Wait(this.iSet.CollectFilesUpdateTime);
                Application.DoEvents();
            }
            if ((cancel != null) && (!cancel.IsDisposed))
            {
                cancel.Close();
            }
            this.pictBox.Cursor = Cursors.Default;
            if (error != null)
            {
                // 読めないフォルダがあれば中止する
                Form_MsgBox.Show((Form) this.pictBox.Parent, "対象データの収集に失敗しました" + Environment.NewLine + " >> " + error.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            return task.Result;
        }

        /// <summary>
        /// Walks the selection in order. A file is added with its target path. A folder is added
        /// with its target before its contents, which are then gathered depth-first by
        /// collectSelectedItemsCore. Source and target lists stay aligned index by index: folder
        /// "a" holding "x" copied to T gives fromDirs [a], toDirs [T\a], fromFiles [a\x], toFiles
        /// [T\a\x]. A null list is simply not filled.
        /// </summary>
        private bool collectSelectedItemsMain(List<FileSystemInfo> selItems, string tDir, List<FileInfo> fromFiles, List<DirectoryInfo> fromDirs, List<FileInfo> toFiles, List<DirectoryInfo> toDirs)
        {
            bool flag = true;
            foreach (FileSystemInfo info in selItems)
            {
                if (this.cancelCollectingSelectedItems)
                {
                    return false;
                }
                if ((info.Attributes & FileAttributes.Directory) == FileAttributes.Directory)
                {
                    if (fromDirs != null)
                    {
                        fromDirs.Add((DirectoryInfo) info);
                    }
                    if (toDirs != null)
                    {
                        toDirs.Add(new DirectoryInfo(tDir + Path.DirectorySeparatorChar + info.Name));
                    }
                    if (tDir != null)
                    {
                        flag = this.collectSelectedItemsCore(info.FullName, tDir + Path.DirectorySeparatorChar + info.Name, fromFiles, fromDirs, toFiles, toDirs);
                    }
                    else
                    {
                        flag = this.collectSelectedItemsCore(info.FullName, null, fromFiles, fromDirs, null, null);
                    }
                }
                else
                {
                    if (fromFiles != null)
                    {
                        fromFiles.Add((FileInfo) info);
                    }
                    if (toFiles != null)
                    {
                        toFiles.Add(new FileInfo(tDir + Path.DirectorySeparatorChar + info.Name));
                    }
                }
                if (!flag)
                {
                    return false;
                }
            }
            return flag;
        }

        /// <summary>
        /// Adds the files of fDir, then each subfolder followed by its own contents, mapping
        /// targets under tDir when it is not null. It returns false as soon as cancellation is seen
        /// or a deeper level returns false. GetFiles and GetDirectories throw on folders that
        /// cannot be read, and the caller reports that.
        /// </summary>
        private bool collectSelectedItemsCore(string fDir, string tDir, List<FileInfo> fromFiles, List<DirectoryInfo> fromDirs, List<FileInfo> toFiles, List<DirectoryInfo> toDirs)
        {
            DirectoryInfo info = new DirectoryInfo(fDir);
            foreach (FileInfo file in info.GetFiles())
            {
                if (this.cancelCollectingSelectedItems)
                {
                    return false;
                }
                if (fromFiles != null)
                {
                    fromFiles.Add(file);
                }
                if (toFiles != null)
                {
                    toFiles.Add(new FileInfo(tDir + Path.DirectorySeparatorChar + file.Name));
                }
            }
            foreach (DirectoryInfo subDir in info.GetDirectories())
            {
                if (this.cancelCollectingSelectedItems)
                {
                    return false;
                }
                if (fromDirs != null)
                {
                    fromDirs.Add(subDir);
                }
                if (toDirs != null)
                {
                    toDirs.Add(new DirectoryInfo(tDir + Path.DirectorySeparatorChar + subDir.Name));
                }
                if (tDir != null)
                {
                    if (!this.collectSelectedItemsCore(subDir.FullName, tDir + Path.DirectorySeparatorChar + subDir.Name, fromFiles, fromDirs, toFiles, toDirs))
                    {
                        return false;
                    }
                }
                else
                {
                    if (!this.collectSelectedItemsCore(subDir.FullName, null, fromFiles, fromDirs, null, null))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Checks that name can be created in dir, telling the user what is wrong and returning
        /// false otherwise. The check covers characters not allowed in file names and reserved
        /// device names as a whole path segment (such as "con.txt" or "a\LPT1"). Any path that
        /// Path.GetFullPath rejects, for example for length or format, also fails.
        /// </summary>
        public static bool pathCheck(Form owner, string dir, string name)
        {
            char[] invalidFileNameChars = Path.GetInvalidFileNameChars();
            if (name.IndexOfAny(invalidFileNameChars) >= 0)
            {
                Form_MsgBox.Show(owner, "不正な文字が含まれています" + Environment.NewLine + name, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            if (Regex.IsMatch(name, @"(^|\\|/)(CON|PRN|AUX|NUL|CLOCK\$|COM[0-9]|LPT[0-9])(\.|\\|/|$)", RegexOptions.IgnoreCase))
            {
                Form_MsgBox.Show(owner, "このファイル名は使えません" + Environment.NewLine + name, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            string str = dir + Path.DirectorySeparatorChar + name;
            try
            {
                Path.GetFullPath(str);
            }
            catch (ArgumentException)
            {
                Form_MsgBox.Show(owner, "不正な文字が含まれています" + Environment.NewLine + name, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            catch (System.Security.SecurityException)
            {
                Form_MsgBox.Show(owner, "アクセスできない場所です" + Environment.NewLine + str, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            catch (NotSupportedException)
            {
                Form_MsgBox.Show(owner, "不正な文字が含まれています" + Environment.NewLine + name, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            catch (PathTooLongException)
            {
                Form_MsgBox.Show(owner, "パスが長すぎます" + Environment.NewLine + name, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            catch (Exception exception)
            {
                Form_MsgBox.Show(owner, exception.ToString(), "エラー(想定外)", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Finds a free name next to tgt by adding "(n)" before the extension, trying n from 0 to
        /// 99. For example, "report.txt" with "report(0).txt" taken gives "report(1).txt". If all
        /// 100 are taken, tgt's own path is returned.
        /// </summary>
        public static string getNumberedName(FileSystemInfo tgt)
        {
            string directoryName = Path.GetDirectoryName(tgt.FullName);
            string body = tgt.Name.Substring(0, tgt.Name.Length - tgt.Extension.Length);
            string extension = tgt.Extension;
            int no;
            if ((tgt.Attributes & FileAttributes.Directory) == FileAttributes.Directory)
            {
                for (no = 0; no < 100; no++)
                {
                    if (!Directory.Exists(((directoryName + Path.DirectorySeparatorChar + body) + "(" + no.ToString() + ")") + extension))
                    {
                        break;
                    }
                }
            }
            else
            {
                for (no = 0; no < 100; no++)
                {
                    if (!File.Exists(((directoryName + Path.DirectorySeparatorChar + body) + "(" + no.ToString() + ")") + extension))
                    {
                        break;
                    }
                }
            }
            if (no != 100)
            {
                return (((directoryName + Path.DirectorySeparatorChar + body) + "(" + no.ToString() + ")") + extension);
            }
            return tgt.FullName;
        }

        /* input_file_proccess */

        private string searchExistFolder(string path, bool canOtherDrive = true)
        {
            DirectoryInfo info;
            try
            {
                info = new DirectoryInfo(path);
                while (!info.Exists)
                {
                    path = path.Substring(0, path.LastIndexOf(Path.DirectorySeparatorChar));
                    // No separator after the drive letter means the walk is down to a bare drive
                    // such as "C:", which gets a separator and is checked as a root.
                    if (path.IndexOf(Path.DirectorySeparatorChar, 2) == -1)
                    {
                        path = path + Path.DirectorySeparatorChar;
                        info = new DirectoryInfo(path);
                        if (info.Exists)
                        {
                            return path;
                        }
                        if (canOtherDrive)
                        {
                            info = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                        }
                        return info.Root.FullName;
                    }
                    info = new DirectoryInfo(path);
                }
                return path;
            }
            catch
            {
                info = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                return info.Root.FullName;
            }
        }

        /* common_function */

        private int point2pos(Point p)
        {
            if ((p.Y / this.itemChSize.Height) >= this.LineNum)
            {
                return -1;
            }
            if (p.Y < this.vSet.filesPadTop)
            {
                return -1;
            }
            int num;
            if (this._currentMode == MODE_NORMAL)
            {
                if (this.vSet.singleColUse)
                {
                    num = this.topLineItemPos + ((p.Y - this.vSet.filesPadTop) / this.itemChSize.Height);
                }
                else
                {
                    num = ((this.firstColumnNum + (p.X / this.LineLenPix)) * this.LineNum) + ((p.Y - this.vSet.filesPadTop) / this.itemChSize.Height);
                }
                if (num >= (this.items.Count + this.isSubDir))
                {
                    return -1;
                }
                return num;
            }
            if (this._currentMode == MODE_ARCHIVE)
            {
                num = this.topLineItemPos + ((p.Y - this.vSet.filesPadTop) / this.itemChSize.Height);
                if (num >= (this.arcItems.Count + this.isSubDir))
                {
                    return -1;
                }
                return num;
            }
            num = this.topLineItemPos + ((p.Y - this.vSet.filesPadTop) / this.itemChSize.Height);
            if (num >= (this.findFiles.Count + this.isSubDir))
            {
                return -1;
            }
            return num;
        }

        /// <summary>
        /// Returns a point in the parent's coordinates plus the configured offsets, at the middle
        /// of the cell for pos in the multi-column layout, or five cells in and at mid-height of
        /// its row in single-line layouts.
        /// </summary>
        public Point pos2point(int pos)
        {
            Point location = new Point(this.pictBox.Parent.Left + this.pictBox.Left + this.vSet.ofstX, this.pictBox.Parent.Top + this.pictBox.Top + this.vSet.ofstY);
            if ((this._currentMode == MODE_NORMAL) && !this.vSet.singleColUse)
            {
                location.Offset(((pos - (this.firstColumnNum * this.LineNum)) / this.LineNum) * this.LineLenPix + (this.LineLenPix / 2), ((pos - (this.firstColumnNum * this.LineNum)) % this.LineNum) * this.itemChSize.Height + (this.itemChSize.Height / 2));
            }
            else
            {
                location.Offset(this.itemChSize.Width * 5, this.vSet.filesPadTop + (this.itemChSize.Height * (pos - this.topLineItemPos)) + (this.itemChSize.Height / 2));
            }
            return location;
        }

        /// <summary>
        /// Extracts the cursored archive entry into iSet.TempDataPath and returns the extracted
        /// file's path, or null after a message when it failed or the archive needs a password. The
        /// archive is closed on both the normal and the exception path.
        /// </summary>
        private string copyToTempFromArc()
        {
            string str = null;
            ArchFuncs funcs = new ArchFuncs();
            try
            {
                funcs.Open(this.currentArcFile, Def.PASS_NONE, false);
                funcs.SetExtractionOptions(false, true, true, false);
                int ret = funcs.CopyTo(this.arcItems[this.cursorPos - this.isSubDir].key, this.iSet.TempDataPath);
                if (ret == ArchFuncs.RET_CRYPT)
                {
                    Form_MsgBox.Show((Form) this.pictBox.Parent, "パスワード付きのため閲覧できません", "確認", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if (ret != ArchFuncs.RET_OK)
                {
                    Form_MsgBox.Show((Form) this.pictBox.Parent, "圧縮ファイルからの取り出しに失敗しました :" + ret.ToString(), "確認", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    str = this.iSet.TempDataPath + Path.DirectorySeparatorChar + this.arcItems[this.cursorPos - this.isSubDir].body + this.arcItems[this.cursorPos - this.isSubDir].ext;
                }
                funcs.Close();
            }
            catch (Exception exception)
            {
                funcs.Close();
                Form_MsgBox.Show((Form) this.pictBox.Parent, "圧縮ファイルからの取り出しに失敗しました" + Environment.NewLine + " >> " + exception.Message, "確認", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return str;
        }

        /// <summary>
        /// Leaves archive view and drops its entries and marks. With a path it reloads that folder;
        /// without one the caller loads a folder itself.
        /// </summary>
        private void exitArcMode(string path = null)
        {
            this._currentMode = MODE_NORMAL;
            this.arcItems.Clear();
            this.arcSelItems.Clear();
            if (path != null)
            {
                this.updateFiles(path, Def.LIST_HIST_TIME);
                this.showFiles(0);
            }
        }

        public int getcursorPos()
        {
            return this.cursorPos;
        }

        /// <summary>
        /// True when the cursor is on a real item rather than the '..' or header row.
        /// </summary>
        public bool isItemCursored()
        {
            return (this.cursorPos >= this.isSubDir);
        }

        /// <summary>
        /// Moves the cursor for a navigation key and redraws the changed rows. Page keys move by a
        /// screen, Left and Right move by a column (or change hidden columns in single-column
        /// mode), and Up and Down move by one. Ctrl jumps to the ends, and Shift marks the items
        /// passed over. Wrapping around the ends is allowed only on the first key of a press, until
        /// changeCursorPosEnd.
        /// </summary>
        public void changeCursorPos(Keys k, bool withShift = false, bool withCtrl = false)
        {
            int cursorPos = this.cursorPos;
            int lastPos;
            if (this._currentMode == MODE_NORMAL)
            {
                lastPos = (this.items.Count + this.isSubDir) - 1;
            }
            else if (this._currentMode == MODE_ARCHIVE)
            {
                lastPos = (this.arcItems.Count + this.isSubDir) - 1;
            }
            else
            {
                lastPos = (this.findFiles.Count + this.isSubDir) - 1;
            }
            // A negative last position means an empty root listing, which has no cursor to move.
            if (lastPos >= 0)
            {
                switch (k)
                {
                    case Keys.Prior:
                        if ((this._currentMode == MODE_NORMAL) && !this.vSet.singleColUse)
                        {
                            // In the multi-column view a page is all partly visible columns: 37
                            // rows and 4 columns move 148 positions. Single-line views move one
                            // screen less one row, so one row stays in view.
                            if ((this.cursorPos - (this.LineNum * this.partShownColumns)) > 0)
                            {
                                this.moveCursor(this.cursorPos - (this.LineNum * this.partShownColumns));
                            }
                            else
                            {
                                this.moveCursor(0);
                            }
                        }
                        else if ((this.cursorPos - (this.LineNum - 1)) > 0)
                        {
                            this.moveCursor(this.cursorPos - (this.LineNum - 1));
                        }
                        else
                        {
                            this.moveCursor(0);
                        }
                        break;

                    case Keys.Next:
                        if ((this._currentMode == MODE_NORMAL) && !this.vSet.singleColUse)
                        {
                            if ((this.cursorPos + (this.LineNum * this.partShownColumns)) > lastPos)
                            {
                                this.moveCursor(lastPos);
                            }
                            else
                            {
                                this.moveCursor(this.cursorPos + (this.LineNum * this.partShownColumns));
                            }
                        }
                        else if ((this.cursorPos + (this.LineNum - 1)) > lastPos)
                        {
                            this.moveCursor(lastPos);
                        }
                        else
                        {
                            this.moveCursor(this.cursorPos + (this.LineNum - 1));
                        }
                        break;

                    case Keys.Left:
                        if (this._currentMode != MODE_NORMAL)
                        {
                            return;
                        }
                        if (withCtrl)
                        {
                            this.moveCursor(0);
                        }
                        else
                        {
                            if (this.vSet.singleColUse)
                            {
                                this.changeColumnShowItem(false);
                                return;
                            }
                            // From the first column, Left wraps to the same row in the last
                            // column. For example, with 37 rows and 3 columns, cursor 5 goes to 74
                            // + 5 = 79, or to the last item if 79 is past the end. With Shift it
                            // stops at position 0 instead.
                            if ((this.cursorPos - this.LineNum) < 0)
                            {
                                if (withShift)
                                {
                                    this.moveCursor(0);
                                }
                                else if (this.isChangeCursorStart)
                                {
                                    if (((this.LineNum * (this.allItemColumnNum - 1)) + this.cursorPos) < lastPos)
                                    {
                                        this.moveCursor((this.LineNum * (this.allItemColumnNum - 1)) + this.cursorPos);
                                    }
                                    else
                                    {
                                        this.moveCursor(lastPos);
                                    }
                                }
                            }
                            else
                            {
                                this.moveCursor(this.cursorPos - this.LineNum);
                            }
                            if (withShift)
                            {
                                // Marks every position from the old cursor down to one after the
                                // new one, so the column that was passed is toggled.
                                for (int i = cursorPos; i > this.cursorPos; i--)
                                {
                                    this.selectItem(i);
                                }
                            }
                        }
                        break;

                    case Keys.Right:
                        if (this._currentMode != MODE_NORMAL)
                        {
                            return;
                        }
                        if (withCtrl)
                        {
                            this.moveCursor(lastPos);
                        }
                        else
                        {
                            if (this.vSet.singleColUse)
                            {
                                this.changeColumnShowItem(true);
                                return;
                            }
                            if ((this.cursorPos + this.LineNum) > lastPos)
                            {
                                // From the last column, Right wraps to the same row of the first
                                // column (for example, cursor 80 with 37 rows goes to 6). From an
                                // earlier column with no item to the right, it goes to the last
                                // item.
                                if (((this.cursorPos / this.LineNum) == (this.allItemColumnNum - 1)) && !withShift)
                                {
                                    if (this.isChangeCursorStart)
                                    {
                                        this.moveCursor(this.cursorPos % this.LineNum);
                                    }
                                }
                                else
                                {
                                    this.moveCursor(lastPos);
                                }
                            }
                            else
                            {
                                this.moveCursor(this.cursorPos + this.LineNum);
                            }
                            if (withShift)
                            {
                                // Marks the LineNum positions starting at the old cursor;
                                // selectItem ignores those past the end.
                                for (int j = cursorPos; j < (cursorPos + this.LineNum); j++)
                                {
                                    this.selectItem(j);
                                }
                            }
                        }
                        break;

                    case Keys.Down:
                        if (!withCtrl)
                        {
                            if (this.cursorPos == lastPos)
                            {
                                if (this.isChangeCursorStart && !withShift)
                                {
                                    this.moveCursor(0);
                                }
                            }
                            else
                            {
                                this.moveCursor(this.cursorPos + 1);
                            }
                            // Shift+Down toggles the item the cursor left, while Shift+Up toggles
                            // the item it arrived on. Either way a run of Shift presses marks each
                            // item once.
                            if (withShift && (cursorPos >= this.isSubDir))
                            {
                                this.selectItem(cursorPos);
                            }
                        }
                        else
                        {
                            this.moveCursor(lastPos);
                        }
                        break;

                    case Keys.Up:
                        if (!withCtrl)
                        {
                            if (this.cursorPos == 0)
                            {
                                if (this.isChangeCursorStart && !withShift)
                                {
                                    this.moveCursor(lastPos);
                                }
                            }
                            else
                            {
                                this.moveCursor(this.cursorPos - 1);
                            }
                            if (withShift && (this.cursorPos >= this.isSubDir))
                            {
                                this.selectItem(this.cursorPos);
                            }
                        }
                        else
                        {
                            this.moveCursor(0);
                        }
                        break;
                }
                this.pictBox.Image = this.canvas[this.curCanvas];
                // Later keys of the same press (auto-repeat) no longer wrap around the ends.
                this.isChangeCursorStart = false;
            }
        }

        /// <summary>
        /// Moves the cursor to the clicked item. Ctrl toggles that item's mark, and Shift toggles
        /// every item from the previous cursor to the clicked one, both ends included. Clicks
        /// outside any item do nothing.
        /// </summary>
        public void changeCursorPos(Point p, bool withShift = false, bool withCtrl = false)
        {
            int cursorPos = this.cursorPos;
            int pos = this.point2pos(p);
            if (pos != -1)
            {
                this.moveCursor(pos);
                if (withCtrl)
                {
                    this.selectItem(pos);
                }
                else if (withShift)
                {
                    int min = Math.Min(cursorPos, pos);
                    int max = Math.Max(cursorPos, pos);
                    for (int i = min; i <= max; i++)
                    {
                        this.selectItem(i);
                    }
                }
                this.pictBox.Image = this.canvas[this.curCanvas];
            }
        }

        public void changeCursorPosEnd()
        {
            this.isChangeCursorStart = true;
        }

        /// <summary>
        /// Opens the cursored entry in the way that fits the mode. In search view, '..' returns to
        /// the folder, a folder opens with its cursor on '..', and a file opens its folder with the
        /// cursor on it. In archive view, '..' leaves, and a file entry is extracted to the temp
        /// folder and opened unless its extension is in exeExts. In folder view, '..' goes up, a
        /// folder is entered, a shortcut is followed, and an archive is opened as a list. Any other
        /// file is run; isEnableExec false blocks running, extracting and opening archives.
        /// </summary>
        public void pressEnter(bool isEnableExec = true)
        {
            FileInfo exec = null;
            string str = "";
            if ((this._currentMode == MODE_FIND_EXEC) || (this._currentMode == MODE_FIND_RESULT))
            {
                if (this.cursorPos < this.isSubDir)
                {
                    this.exitSearchMode(this.currentPath);
                }
                else if ((this.findFiles[this.cursorPos - this.isSubDir].Attributes & FileAttributes.Directory) == FileAttributes.Directory)
                {
                    this.histCursor.Set(this.findFiles[this.cursorPos - this.isSubDir].FullName, "..");
                    this.exitSearchMode(this.findFiles[this.cursorPos - this.isSubDir].FullName);
                }
                else
                {
                    this.histCursor.Set(((FileInfo) this.findFiles[this.cursorPos - this.isSubDir]).DirectoryName, this.findFiles[this.cursorPos - this.isSubDir].Name);
                    this.exitSearchMode(((FileInfo) this.findFiles[this.cursorPos - this.isSubDir]).DirectoryName);
                }
            }
            else if (this._currentMode == MODE_ARCHIVE)
            {
                if (this.cursorPos < this.isSubDir)
                {
                    this.exitArcMode(this.currentPath);
                }
                else if (!this.arcItems[this.cursorPos - this.isSubDir].isDir && !this.exeExts.Contains(this.arcItems[this.cursorPos - this.isSubDir].ext.ToUpper()))
                {
                    if (isEnableExec)
                    {
                        string path = this.copyToTempFromArc();
                        if (String.IsNullOrEmpty(path))
                        {
                            return;
                        }
                        exec = new FileInfo(path);
                        str = this.iSet.TempDataPath;
                    }
                }
            }
            else if (this.cursorPos < this.isSubDir)
            {
                this.gotoParentDir();
            }
            else if (this.cursorPos < (this.itemDirs.Count + this.isSubDir))
            {
                this.setHistCursorCurrent();
                if (this.updateFiles(this.items[this.cursorPos - this.isSubDir].FullName, Def.LIST_HIST_TIME) != 0)
                {
                    this.showFiles(0);
                }
            }
            else if (this.items[this.cursorPos - this.isSubDir].Extension.ToUpper() == ".LNK")  /* is Lnk file */
            {
                // Creates the COM shortcut object from its class ID and reads the .lnk file. Both
                // COM objects are released on every path out of this branch.
                IWshRuntimeLibrary.WshShell shell = (IWshRuntimeLibrary.WshShell) Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("72C24DD5-D70A-438B-8A42-98424B88AFB8")));
                IWshRuntimeLibrary.IWshShortcut shortcut = (IWshRuntimeLibrary.IWshShortcut) shell.CreateShortcut(this.items[this.cursorPos - this.isSubDir].FullName);
                if (String.IsNullOrEmpty(shortcut.TargetPath))
                {
                    Marshal.FinalReleaseComObject(shortcut);
                    Marshal.FinalReleaseComObject(shell);
                    return;
                }
                // A shortcut to a folder opens it in this pane; a shortcut to a file runs its
                // target with its arguments and working folder; a target that cannot be reached
                // shows an error.
                if (Def.IsExist(Def.DIR, shortcut.TargetPath, this.iSet.TH_IsExistTimeout))
                {
                    this.setHistCursorCurrent();
                    if (this.updateFiles(shortcut.TargetPath, Def.LIST_HIST_TIME) != 0)
                    {
                        this.showFiles(0);
                        this.updateDriveButtonColor(-1);
                    }
                }
                else if (Def.IsExist(Def.FILE, shortcut.TargetPath, this.iSet.TH_IsExistTimeout))
                {
                    if (isEnableExec)
                    {
                        Def.execProgram((Form) this.pictBox.Parent, shortcut.TargetPath, shortcut.Arguments, shortcut.WorkingDirectory);
                    }
                }
                else
                {
                    Form_MsgBox.Show((Form) this.pictBox.Parent, "リンク先にアクセスできませんでした" + Environment.NewLine + shortcut.TargetPath, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                Marshal.FinalReleaseComObject(shortcut);
                Marshal.FinalReleaseComObject(shell);
            }
            else if (isEnableExec && this.arcExts.Contains(this.items[this.cursorPos - this.isSubDir].Extension.ToUpper()))
            {
                int index = this.cursorPos - this.isSubDir;
                if (this.updateFilesArc((FileInfo) this.items[index]))
                {
                    // The archive is put into the path history only after it has been read, so a
                    // broken archive never appears there.
                    this.setHistPath(MODE_ARCHIVE, this.items[index].FullName);
                }
            }
            else if (isEnableExec)
            {
                exec = (FileInfo) this.items[this.cursorPos - this.isSubDir];
                str = this.currentPath;
            }
            if (exec != null)
            {
                string fileName;
                string arguments;
                string currentDirectory;
                // The extension settings may name a program, arguments and working folder for the
                // file. Without a program, an executable extension goes through the run dialog and
                // anything else is started directly, in the file's folder (or the temp folder for
                // archive entries).
                this.eSet.Get(exec, out fileName, out arguments, out currentDirectory);
                if (fileName.Length != 0)
                {
                    if (currentDirectory.Length != 0)
                    {
                        str = currentDirectory;
                    }
                    Def.execProgram((Form) this.pictBox.Parent, fileName, arguments, str);
                }
                else if (this.exeExts.Contains(exec.Extension.ToUpper()))
                {
                    this.execCurrentViaDialog();
                }
                else
                {
                    Def.execProgram((Form) this.pictBox.Parent, exec.FullName, "", str);
                }
            }
        }

        /// <summary>
        /// Shows the run dialog for the cursored item in folder view; the '..' row is ignored.
        /// </summary>
        public void execCurrentViaDialog()
        {
            if (this._currentMode == MODE_NORMAL)
            {
                if (this.cursorPos >= this.isSubDir)
                {
                    Form_FileExec exec = new Form_FileExec(this.items[this.cursorPos - this.isSubDir]) {
                        StartPosition = FormStartPosition.Manual,
                        Top = (this.pictBox.Parent.Top + this.pictBox.Top) + this.vSet.ofstY,
                        Left = (this.pictBox.Parent.Left + this.pictBox.Left) + this.vSet.ofstX
                    };
                    exec.ShowDialog(this.pictBox.Parent);
                    exec.Dispose();
                }
            }
        }

        /// <summary>
        /// Opens the cursored file in the configured editor. The file name is put where "%F%"
        /// appears in the editor option, or placed before the option when there is no "%F%". For
        /// example, option "-n %F%" with "my file.txt" gives -n "my file.txt". In folder view a
        /// folder or '..' passes an empty name, and search results pass the file with its own
        /// folder as the working folder. When isEditorOpEdit is set, the arguments can be edited
        /// first.
        /// </summary>
        public void openByDefaultEditor()
        {
            if (this.aSet.EditorPath.Length != 0)
            {
                string file;
                string currentDirectory;
                if (this._currentMode == MODE_NORMAL)
                {
                    file = (this.cursorPos >= (this.itemDirs.Count + this.isSubDir)) ? this.items[this.cursorPos - this.isSubDir].Name : "";
                    currentDirectory = this.currentPath;
                }
                else
                {
                    if (this._currentMode != MODE_FIND_RESULT)
                    {
                        return;
                    }
                    if (this.cursorPos < this.isSubDir)
                    {
                        return;
                    }
                    if ((this.findFiles[this.cursorPos - this.isSubDir].Attributes & FileAttributes.Directory) == FileAttributes.Directory)
                    {
                        return;
                    }
                    file = this.findFiles[this.cursorPos - this.isSubDir].Name;
                    currentDirectory = ((FileInfo) this.findFiles[this.cursorPos - this.isSubDir]).DirectoryName;
                }
                // Names with spaces are quoted, so the editor gets them as one argument.
                if (file.Contains(" "))
                {
                    file = "\"" + file + "\"";
                }
                string arguments;
                if (this.aSet.EditorOption.Contains(@"%F%"))
                {
                    arguments = this.aSet.EditorOption.Replace(@"%F%", file);
                }
                else if (this.aSet.EditorOption.Length != 0)
                {
                    arguments = file + " " + this.aSet.EditorOption;
                }
                else
                {
                    arguments = file;
                }
                if (this.aSet.isEditorOpEdit)
                {
                    Form_MsgBoxText text = new Form_MsgBoxText("デフォルトエディタで開く  :  オプション指定", "エディタ: " + Path.GetFileName(this.aSet.EditorPath), arguments, -1, 0) {
                        StartPosition = FormStartPosition.Manual,
                        Top = (this.pictBox.Parent.Top + this.pictBox.Top) + this.vSet.ofstY,
                        Left = (this.pictBox.Parent.Left + this.pictBox.Left) + this.vSet.ofstX
                    };
                    if (text.ShowDialog(this.pictBox.Parent) == DialogResult.OK)
                    {
                        arguments = text.getResult();
                        Def.execProgram((Form) this.pictBox.Parent, this.aSet.EditorPath, arguments, currentDirectory);
                    }
                    text.Dispose();
                }
                else
                {
                    Def.execProgram((Form) this.pictBox.Parent, this.aSet.EditorPath, arguments, currentDirectory);
                }
            }
        }

        /// <summary>
        /// Opens the cursored file in a viewer. With isUseDefViewer this program starts again with
        /// -V: and the full path; otherwise the external viewer gets the file name in its working
        /// folder, placed like the editor arguments. Archive entries are extracted to the temp
        /// folder first. Folders, '..' and header rows are ignored.
        /// </summary>
        public void openByDefaultViewer()
        {
            if (this.aSet.isUseDefViewer || (this.aSet.ViewerPath.Length != 0))
            {
                string str;
                string currentDirectory;
                if (this._currentMode == MODE_NORMAL)
                {
                    if (this.cursorPos < this.isSubDir)
                    {
                        return;
                    }
                    if (this.cursorPos < (this.itemDirs.Count + this.isSubDir))
                    {
                        return;
                    }
                    str = this.items[this.cursorPos - this.isSubDir].FullName;
                    currentDirectory = this.currentPath;
                }
                else if (this._currentMode == MODE_ARCHIVE)
                {
                    str = this.copyToTempFromArc();
                    if (String.IsNullOrEmpty(str))
                    {
                        return;
                    }
                    if (!Def.IsExist(Def.FILE, str, this.iSet.TH_IsExistTimeout))
                    {
                        return;
                    }
                    currentDirectory = Path.GetDirectoryName(str);
                }
                else
                {
                    if (this._currentMode != MODE_FIND_RESULT)
                    {
                        return;
                    }
                    if (this.cursorPos < this.isSubDir)
                    {
                        return;
                    }
                    if ((this.findFiles[this.cursorPos - this.isSubDir].Attributes & FileAttributes.Directory) == FileAttributes.Directory)
                    {
                        return;
                    }
                    str = this.findFiles[this.cursorPos - this.isSubDir].FullName;
                    currentDirectory = ((FileInfo) this.findFiles[this.cursorPos - this.isSubDir]).DirectoryName;
                }
                if (this.aSet.isUseDefViewer)
                {
                    Def.execProgram((Form) this.pictBox.Parent, Assembly.GetEntryAssembly().Location, " -V:\"" + str + "\"", AppDomain.CurrentDomain.BaseDirectory);
                }
                else
                {
                    str = Path.GetFileName(str);
                    if (str.Contains(" "))
                    {
                        str = "\"" + str + "\"";
                    }
                    string arguments;
                    if (this.aSet.ViewerOption.Contains(@"%F%"))
                    {
                        arguments = this.aSet.ViewerOption.Replace(@"%F%", str);
                    }
                    else if (this.aSet.ViewerOption.Length != 0)
                    {
                        arguments = str + " " + this.aSet.ViewerOption;
                    }
                    else
                    {
                        arguments = str;
                    }
                    if (this.aSet.isVierwerOpEdit)
                    {
                        Form_MsgBoxText text = new Form_MsgBoxText("デフォルトビューワで開く  :  オプション指定", "ビューワ: " + Path.GetFileName(this.aSet.ViewerPath), arguments, -1, 0) {
                            StartPosition = FormStartPosition.Manual,
                            Top = (this.pictBox.Parent.Top + this.pictBox.Top) + this.vSet.ofstY,
                            Left = (this.pictBox.Parent.Left + this.pictBox.Left) + this.vSet.ofstX
                        };
                        if (text.ShowDialog(this.pictBox.Parent) == DialogResult.OK)
                        {
                            arguments = text.getResult();
                            Def.execProgram((Form) this.pictBox.Parent, this.aSet.ViewerPath, arguments, currentDirectory);
                        }
                        text.Dispose();
                    }
                    else
                    {
                        Def.execProgram((Form) this.pictBox.Parent, this.aSet.ViewerPath, arguments, currentDirectory);
                    }
                }
            }
        }

        /// <summary>
        /// Starts this program as a picture viewer. Shift with resume enabled and a saved history
        /// passes -H to reopen the last files. Otherwise it passes -M with the marked or cursored
        /// files, and each marked folder adds its top-level files sorted by name. Paths are quoted
        /// and made relative to the shown folder, which is also the working folder:
        /// "C:\pics\a\1.jpg" becomes "a\1.jpg".
        /// </summary>
        public void openByPictViewer(bool wShift = false)
        {
            if (this._currentMode == MODE_NORMAL)
            {
                if (wShift)
                {
                    if (!ViewerSetting.LoadData().viewerImgUseResume || (ViewerHist.LoadData().LastFiles.Count == 0))
                    {
                        wShift = false;
                    }
                    if (wShift)
                    {
                        Def.execProgram((Form) this.pictBox.Parent, Assembly.GetEntryAssembly().Location, "-H", this.currentPath);
                        return;
                    }
                }
                if ((this.SelItems.Count != 0) || (this.cursorPos >= this.isSubDir))
                {
                    List<FileSystemInfo> selItems = new List<FileSystemInfo>();
                    if (this.SelItems.Count == 0)
                    {
                        selItems.Add(this.items[this.cursorPos - this.isSubDir]);
                    }
                    else
                    {
                        selItems.AddRange(this.SelItems);
                    }
                    List<FileInfo> files = new List<FileInfo>();
                    foreach (FileSystemInfo info in selItems)
                    {
                        if ((info.Attributes & FileAttributes.Directory) == FileAttributes.Directory)
                        {
                            List<FileInfo> dirFiles = new List<FileInfo>(((DirectoryInfo) info).GetFiles("*", SearchOption.TopDirectoryOnly));
                            files.AddRange(from a in dirFiles orderby a.Name select a);
                        }
                        else
                        {
                            files.Add((FileInfo) info);
                        }
                    }
                    if (files.Count != 0)
                    {
                        StringBuilder builder = new StringBuilder();
                        int length = this.currentPath.Length;
                        if (!this.currentPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                        {
                            length++;
                        }
                        builder.Append("-M");
                        for (int i = 0; i < files.Count; i++)
                        {
                            builder.Append(" \"");
                            builder.Append(files[i].FullName.Substring(length));
                            builder.Append("\"");
                        }
                        Def.execProgram((Form) this.pictBox.Parent, Assembly.GetEntryAssembly().Location, builder.ToString(), this.currentPath);
                    }
                }
            }
        }

        /// <summary>
        /// A double click moves the cursor to the clicked item and acts as Enter on it; clicks
        /// outside any item do nothing.
        /// </summary>
        public void pressDblClick(Point p, bool isEnableExec = true)
        {
            int pos = this.point2pos(p);
            if (pos != -1)
            {
                this.moveCursor(pos);
                this.pressEnter(isEnableExec);
            }
        }

        /// <summary>
        /// Goes up one level: archive and search views return to their folder, and a folder view
        /// loads its parent with the cursor on the folder just left. A drive root does nothing.
        /// </summary>
        public void gotoParentDir()
        {
            if (this._currentMode == MODE_ARCHIVE)
            {
                this.exitArcMode(this.currentPath);
            }
            else if (this._currentMode == MODE_FIND_RESULT)
            {
                this.exitSearchMode(this.currentPath);
            }
            else if ((this._currentMode == MODE_NORMAL) && (this.isSubDir == 1))
            {
                this.setHistCursorCurrent();
                DirectoryInfo info = new DirectoryInfo(this.currentPath);
                if (this.updateFiles(info.Parent.FullName, Def.LIST_HIST_TIME) != 0)
                {
                    this.histCursor.Set(info.Parent.FullName, info.Name);
                    this.showFiles(0);
                }
            }
        }

        /// <summary>
        /// Switches to the last folder visited on drive, taken from the cursor history.
        /// canOtherDrive is false, so a missing folder falls back on the same drive instead of
        /// moving to another one.
        /// </summary>
        public void changeDrive(string drive)
        {
            this.setHistCursorCurrent();
            if (this._currentMode == MODE_ARCHIVE)
            {
                this.exitArcMode(null);
            }
            else if (this._currentMode == MODE_FIND_RESULT)
            {
                this.exitSearchMode(null);
            }
            this.updateFiles(this.searchExistFolder(this.histCursor.GetLatestPath(drive), false), Def.LIST_HIST_TIME);
            this.showFiles(0);
            this.updateDriveButtonColor(-1);
        }

        /// <summary>
        /// Opens path after normalising it to a full path and leaving archive or search view, and
        /// records it in the folder access history.
        /// </summary>
        public void changeFolder(string path)
        {
            path = new DirectoryInfo(path).FullName;
            this.setHistCursorCurrent();
            if (this._currentMode == MODE_ARCHIVE)
            {
                this.exitArcMode(null);
            }
            else if (this._currentMode == MODE_FIND_RESULT)
            {
                this.exitSearchMode(null);
            }
            this.histAccessDir.Set(path);
            this.updateFiles(path, Def.LIST_HIST_TIME);
            this.showFiles(0);
            this.updateDriveButtonColor(-1);
        }

        /// <summary>
        /// Opens the root of the shown folder's drive; at a root already, only archive or search
        /// view is left.
        /// </summary>
        public void gotoRootDir()
        {
            this.setHistCursorCurrent();
            if (this._currentMode == MODE_ARCHIVE)
            {
                this.exitArcMode(null);
            }
            else if (this._currentMode == MODE_FIND_RESULT)
            {
                this.exitSearchMode(null);
            }
            if (this.isSubDir == 1)
            {
                DirectoryInfo info = new DirectoryInfo(this.currentPath);
                this.updateFiles(info.Root.FullName, Def.LIST_HIST_TIME);
                this.showFiles(0);
            }
        }

        /// <summary>
        /// Changes the sort stored in vSet and re-sorts without reading the folder again; the saved
        /// cursor keeps the same item selected.
        /// </summary>
        public void changeSort(int sort)
        {
            if (this._currentMode == MODE_NORMAL)
            {
                this.vSet.fileSortType = sort;
                this.setHistCursorCurrent();
                this.sortFiles();
                this.showFiles(0);
            }
        }

        /// <summary>
        /// Toggles between the multi-column and single-column layouts, stored in vSet, and redraws
        /// with the cursor kept.
        /// </summary>
        public void changeColumnNum()
        {
            if (this._currentMode == MODE_NORMAL)
            {
                this.vSet.singleColUse = !this.vSet.singleColUse;
                this.setHistCursorCurrent();
                this.showFiles(0);
            }
        }

        /// <summary>
        /// Cycles singleColHideItem: Right goes 0, 1, 2, 3, 0 and Left the other way. Bit 1 hides
        /// the size column and bit 2 the date column, so 3 hides both.
        /// </summary>
        private void changeColumnShowItem(bool isRight)
        {
            if ((this._currentMode == MODE_NORMAL) && this.vSet.singleColUse)
            {
                if (isRight)
                {
                    if (this.vSet.singleColHideItem == 0)
                    {
                        this.vSet.singleColHideItem = 1;
                    }
                    else if (this.vSet.singleColHideItem == 1)
                    {
                        this.vSet.singleColHideItem = 2;
                    }
                    else if (this.vSet.singleColHideItem == 2)
                    {
                        this.vSet.singleColHideItem = 3;
                    }
                    else
                    {
                        this.vSet.singleColHideItem = 0;
                    }
                }
                else if (this.vSet.singleColHideItem == 0)
                {
                    this.vSet.singleColHideItem = 3;
                }
                else if (this.vSet.singleColHideItem == 3)
                {
                    this.vSet.singleColHideItem = 2;
                }
                else if (this.vSet.singleColHideItem == 2)
                {
                    this.vSet.singleColHideItem = 1;
                }
                else
                {
                    this.vSet.singleColHideItem = 0;
                }
                this.setHistCursorCurrent();
                this.showFiles(0);
            }
        }

        /// <summary>
        /// Rebuilds the canvases and redraws when the pane has been resized. If the DPI changed at
        /// the same time, only the new DPI is stored here and nothing is redrawn.
        /// </summary>
        public void changeWindowSize()
        {
            if (!(this.pictBoxSize == this.pictBox.Size))
            {
                int dpi = Def.getDPI(this.pictBox.Handle);
                if (this.nowDpi != dpi)
                {
                    this.nowDpi = dpi;
                }
                else
                {
                    this.setHistCursorCurrent();
                    this.updateCanvas();
                    this.showFiles(0);
                }
            }
        }

        /// <summary>
        /// Rebuilds everything that depends on DPI in dependency order: font and cell size first,
        /// then drive buttons and canvases sized from them. In folder view the current lists are
        /// then re-measured without reading the folder.
        /// </summary>
        public void updateViewAll(int newDpi)
        {
            this.nowDpi = newDpi;
            this.updateItemFont();
            this.updateDriveButtons();
            this.updateCanvas();
            if (this._currentMode == MODE_NORMAL)
            {
                this.updateFiles(this.currentPath, Def.LIST_NOUPDATE);
            }
            this.showFiles(0);
        }

        /// <summary>
        /// Reads the shown folder again from disk, ignoring the cache, and drops the marks; in
        /// search view it only redraws the kept results.
        /// </summary>
        public void reloadFiles()
        {
            if (this._currentMode == MODE_NORMAL)
            {
                this.setHistCursorCurrent();
                this.SelItems.Clear();
                this.updateFiles(this.currentPath, Def.LIST_GET_FORCE);
                this.showFiles(0);
            }
            else if (this._currentMode == MODE_FIND_RESULT)
            {
                this.SelItems.Clear();
                this.showFiles(0);
            }
        }

        /* jump_list */

        public void showJumpList(ContextMenuStrip contextMenu, EventHandler execJumpList)
        {
            if (contextMenu.Items.Count == 0)
            {
                this.makeJumpList(contextMenu, execJumpList);
            }

            contextMenu.Show(this.pictBox, 10, 10);
            contextMenu.Select();
        }

        /// <summary>
        /// Fills contextMenu with a header and one item per jump entry; group entries get their
        /// children as sub-menus, built recursively by getSubJumpList.
        /// </summary>
        public void makeJumpList(ContextMenuStrip contextMenu, EventHandler execJumpList)
        {
            contextMenu.Items.Clear();
            contextMenu.Items.Add(new ToolStripLabel("ジャンプリスト"));

            contextMenu.Items.Add(new ToolStripSeparator());
            for (int i = 0; i < this.jSet.items.Count; i++)
            {
                string text;
                string key;
                this.makeJumpListText(this.jSet.items[i], out text, out key);
                ToolStripMenuItem dropDownItem = new ToolStripMenuItem(text, null, execJumpList, key);
                if (this.jSet.items[i].isDir)
                {
                    this.getSubJumpList(dropDownItem, this.jSet.items[i], execJumpList);
                }
                contextMenu.Items.Add(dropDownItem);
            }
        }

        private void getSubJumpList(ToolStripMenuItem item, JumpSetting.JumpItem ji, EventHandler execJumpList)
        {
            for (int i = 0; i < ji.items.Count; i++)
            {
                string text;
                string key;
                this.makeJumpListText(ji.items[i], out text, out key);
                ToolStripMenuItem dropDownItem = new ToolStripMenuItem(text, null, execJumpList, key);
                if (ji.items[i].isDir)
                {
                    this.getSubJumpList(dropDownItem, ji.items[i], execJumpList);
                }
                item.DropDownItems.Add(dropDownItem);
            }
        }

        /// <summary>
        /// Builds the text and name of a jump-list item. A key letter becomes the item's access key
        /// through the leading "&amp;"; items without one are indented to line up. Groups get an
        /// empty name, and other items carry their path as the name for the click handler.
        /// </summary>
        private void makeJumpListText(JumpSetting.JumpItem item, out string viewStr, out string nameStr)
        {
            if (item.key.Length != 0)
            {
                viewStr = "&" + item.key + ": " + item.path;
            }
            else
            {
                viewStr = "　 " + item.path;
            }
            if (item.isDir)
            {
                nameStr = "";
            }
            else
            {
                nameStr = item.path;
            }
        }

        /// <summary>
        /// Empty debug hook; calls to it are kept only when the DEBUG symbol is defined.
        /// </summary>
        [Conditional("DEBUG")]
        private void MyDebugOut(string text)
        {
        }

        /// <summary>
        /// Windows networking call used by getCurrentFilePathUNC to find the remote name behind a
        /// drive letter.
        /// </summary>
        [DllImport("mpr.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern int WNetGetConnection([MarshalAs(UnmanagedType.LPTStr)] string localName, [MarshalAs(UnmanagedType.LPTStr)] StringBuilder remoteName, ref int length);
        /// <summary>
        /// Signature of OnClickDrvButton, which receives the clicked drive button.
        /// </summary>
        public delegate void OnClickDrvButtonDelegate(DriveButton db);
    }
}
