/*
 * Message box built as an application form: it picks a system icon, fills up to three fixed
 * buttons for the chosen set, and lays them out under the text. Show places it at the owner's
 * top-left shifted by offsets from ViewSetting, or in the centre of the screen when there is no
 * usable owner.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FilerApp
{
	//  アプリ共通のメッセージボックス
	public partial class Form_MsgBox : DpiChangeableForm {
		ViewSetting vSet = ViewSetting.instance;

		public Form_MsgBox(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) {
			InitializeComponent();
			initDPI(Owner);

			Text = caption;
			label_Text.Text = text;

			// アイコン
			switch (icon) {
				case MessageBoxIcon.Hand:
					pict_Icon.Image = SystemIcons.Error.ToBitmap();
					break;
				case MessageBoxIcon.Question:
					pict_Icon.Image = SystemIcons.Question.ToBitmap();
					break;
				case MessageBoxIcon.Exclamation:
					pict_Icon.Image = SystemIcons.Warning.ToBitmap();
					break;
				case MessageBoxIcon.Asterisk:
					pict_Icon.Image = SystemIcons.Information.ToBitmap();
					break;
				default:
					// The hidden icon's bounds still count in the button layout below.
					pict_Icon.Visible = false;
					break;
			}

			// ボタン (右から詰める)
			Button[] btns = { btn_1, btn_2, btn_3 };
			DialogResult[] results;
			switch (buttons) {
				case MessageBoxButtons.YesNo:
					results = new[] { DialogResult.Yes, DialogResult.No };
					break;
				case MessageBoxButtons.YesNoCancel:
					results = new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
					break;
				default:
					results = new[] { DialogResult.OK };
					break;
			}
			// Buttons sit 16 pixels below whichever is lower, the text or the icon.
			int top = Math.Max(label_Text.Bottom, pict_Icon.Bottom) + 16;
			int step = btn_1.Width + 8;
			// The button row ends 12 pixels past the text's right edge, or starts at 12 when the
			// buttons are wider. With 80-pixel buttons (step 88) and two results: text right 300
			// gives left 136, text right 100 gives left 12.
			int left = Math.Max(label_Text.Right, step * results.Length) - step * results.Length + 12;
			for (int i = 0; i < btns.Length; i++) {
				if (i < results.Length) {
					btns[i].DialogResult = results[i];
					btns[i].Text = getButtonText(results[i]);
					btns[i].Location = new Point(left + step * i, top);
				} else {
					btns[i].Visible = false;
				}
			}
			// Enter picks the first button (Yes or OK), and Escape the last one: No for YesNo,
			// Cancel for YesNoCancel, OK for OK.
			AcceptButton = btn_1;
			CancelButton = btns[results.Length - 1];
		}

		private static string getButtonText(DialogResult result) {
			switch (result) {
				case DialogResult.Yes:
					// The ampersand gives the button an Alt access key.
					return "はい(&Y)";
				case DialogResult.No:
					return "いいえ(&N)";
				case DialogResult.Cancel:
					return "キャンセル";
				default:
					return "OK";
			}
		}

		// メッセージ表示 (ownerの左上からオフセットして表示)
		public static DialogResult Show(Form owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) {
			using (Form_MsgBox box = new Form_MsgBox(text, caption, buttons, icon)) {
				// A null or disposed owner falls through to a centred box with no owner; either
				// way using disposes the box after it closes.
				if (owner != null && !owner.IsDisposed) {
					box.StartPosition = FormStartPosition.Manual;
					box.Left = owner.Left + box.vSet.ofstX;
					box.Top = owner.Top + box.vSet.ofstY;
					return box.ShowDialog(owner);
				}
				box.StartPosition = FormStartPosition.CenterScreen;
				return box.ShowDialog();
			}
		}
	}
}
