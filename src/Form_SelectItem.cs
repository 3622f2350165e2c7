/*
 * Dialog that puts a FileWindowInfo file list in pictBox and forwards keys and mouse input to it
 * so the user can browse. Shift+Enter closes with OK, plain Enter is handled by the list itself,
 * and Escape cancels. getResultInfo then returns the item under the cursor.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace FilerApp
{
	//  ファイル一覧からの項目選択 (Shift + Enterで確定)
	public partial class Form_SelectItem : DpiChangeableForm {
		private FileWindowInfo fileWin;

		public Form_SelectItem(string path, string title) {
			InitializeComponent();
			initDPI(Owner);
			Text = title;

			// 存在しないフォルダ指定時はメインウィンドウのフォルダから
			if (!Directory.Exists(path)) {
				path = "";
			}
			fileWin = new FileWindowInfo(pictBox, path, true);
			fileWin.useTempHistCursor();

			// ドライブボタンの右に一覧を配置
			int drvWidth = 0;
			// The widest DriveButton among the form's direct child controls sets where the list
			// starts.
			foreach (Control c in Controls) {
				if (c is DriveButton) {
					drvWidth = Math.Max(drvWidth, c.Width);
				}
			}
			pictBox.Left = drvWidth + Def.LAY_DRVBTN_X;
			// Called after pictBox is moved so the list picks up its new position.
			fileWin.changeWindowSize();
		}

		// キー操作
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
			// Modifiers are removed before the switch so Shift or Ctrl with an arrow key still
			// matches, and they are passed on as flags.
			Keys key = keyData & Keys.KeyCode;
			bool shift = (keyData & Keys.Shift) == Keys.Shift;
			switch (key) {
				case Keys.Up:
				case Keys.Down:
				case Keys.Left:
				case Keys.Right:
				case Keys.PageUp:
				case Keys.PageDown:
					fileWin.changeCursorPos(key, shift, (keyData & Keys.Control) == Keys.Control);
					return true;
				case Keys.Enter:
					if (shift) {
						DialogResult = DialogResult.OK;
						Close();
					} else {
						fileWin.pressEnter(false);
					}
					return true;
				case Keys.Escape:
					DialogResult = DialogResult.Cancel;
					Close();
					return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		protected override void OnKeyUp(KeyEventArgs e) {
			base.OnKeyUp(e);
			// Runs on every key release, not only after cursor keys.
			fileWin.changeCursorPosEnd();
		}

		private void pictBox_MouseDown(object sender, MouseEventArgs e) {
			// Only the left button moves the cursor; other buttons are ignored.
			if (e.Button == MouseButtons.Left) {
				fileWin.changeCursorPos(e.Location);
			}
		}

		private void pictBox_MouseDoubleClick(object sender, MouseEventArgs e) {
			if (e.Button == MouseButtons.Left) {
				fileWin.pressDblClick(e.Location, false);
			}
		}

		// 選択結果 (カーソル位置の項目)
		public FileSystemInfo getResultInfo() {
			// The item under the cursor is read when this is called, not stored when the dialog
			// closes.
			return fileWin.getCurrentFile();
		}
	}
}
