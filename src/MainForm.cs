using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace FilerApp
{
    //*************************************************
    // メインウィンドウ
    //*************************************************
    public partial class MainForm : DpiChangeableForm
    {
        private InternalSetting iSet = InternalSetting.instance;
        private ViewSetting vSet = ViewSetting.instance;
        private FileWindowInfo fileWin;
        private string cacheState = "";

        public MainForm(string path)
        {
            InitializeComponent();
            initDPI(Owner);
            this.AutoSize = false;
            this.BackColor = this.vSet.colBack;
            this.ForeColor = this.vSet.colFileNormal;

            this.iSet.baseWin = this;
            this.fileWin = new FileWindowInfo(this.pictBox, path);
            this.iSet.baseFileWin = this.fileWin;
            this.fileWin.OnClickDrvButton = (db) => this.updateCurFileInfo();
            SetDpiChangedCallback((newDpi) => { this.fileWin.updateViewAll(newDpi); this.layoutControls(); });

            this.layoutControls();
            this.updateCurFileInfo();
        }

        //*************************************************
        // 配置 (ドライブボタン列 / ファイル一覧 / 情報行)
        //*************************************************
        private void layoutControls()
        {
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

            this.label_Path.SetBounds(Def.LAY_MARGIN_WIN_X, Def.LAY_DRVBTN_Y, w - Def.LAY_MARGIN_WIN_X * 2, lineH + Def.LAY_MARGIN_COMP);
            int top = this.label_Path.Bottom + Def.LAY_MARGIN_COMP;
            int infoTop = h - (lineH + Def.LAY_MARGIN_COMP) * 2 - Def.LAY_MARGIN_TXT_Y;
            int left = drvWidth + Def.LAY_DRVBTN_X;
            this.pictBox.SetBounds(left, top, Math.Max(1, w - left - Def.LAY_MARGIN_COMP), Math.Max(1, infoTop - top - Def.LAY_MARGIN_COMP));
            this.label_Info.SetBounds(Def.LAY_MARGIN_WIN_X, infoTop, w - Def.LAY_MARGIN_WIN_X * 2, lineH + Def.LAY_MARGIN_COMP);
            this.label_State.SetBounds(Def.LAY_MARGIN_WIN_X, this.label_Info.Bottom, w - Def.LAY_MARGIN_WIN_X * 2, lineH + Def.LAY_MARGIN_COMP);

            // ドライブボタンは一覧の上端から並べる
            foreach (Control c in this.Controls)
            {
                if (c is DriveButton)
                {
                    c.Top = top + c.Height * ((DriveButton)c).id;
                }
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (this.fileWin != null && this.WindowState != FormWindowState.Minimized)
            {
                this.layoutControls();
                this.fileWin.changeWindowSize();
                this.updateCurFileInfo();
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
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
        }

        // 一覧の取得元 (1:読込 2:キャッシュ)
        public void updateCacheUseState(int state)
        {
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
            if (this.processKey(keyData))
            {
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        internal bool processKey(Keys keyData)
        {
            Keys key = keyData & Keys.KeyCode;
            bool shift = (keyData & Keys.Shift) == Keys.Shift;
            bool ctrl = (keyData & Keys.Control) == Keys.Control;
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
                    return false;
            }
            this.updateCurFileInfo();
            return true;
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            this.fileWin.changeCursorPosEnd();
        }

        //*************************************************
        // マウス操作
        //*************************************************
        private void pictBox_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.fileWin.changeCursorPos(e.Location, (ModifierKeys & Keys.Shift) == Keys.Shift, (ModifierKeys & Keys.Control) == Keys.Control);
                this.updateCurFileInfo();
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
    }
}
