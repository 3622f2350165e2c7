/*
 * Dialog with one line of text input. The starting text and selection are set in the constructor,
 * and the selection is applied in the Shown handler after the box gets focus. getResult returns
 * the text however the dialog was closed, so callers check DialogResult first.
 */
using System;
using System.Windows.Forms;

namespace FilerApp
{
	//  1行入力ダイアログ
	public partial class Form_MsgBoxText : DpiChangeableForm {
		private int selStart;
		private int selLen;

		// selStart >= 0 : selStart から selLen 文字を選択 / -1 : 全体を選択
		public Form_MsgBoxText(string title, string label, string text, int selStart, int selLen) {
			InitializeComponent();
			initDPI(Owner);

			Text = title;
			label_Text.Text = label;
			txt_Input.Text = text;
			this.selStart = selStart;
			this.selLen = selLen;
		}

		// 表示時に選択範囲を設定
		private void Form_MsgBoxText_Shown(object sender, EventArgs e) {
			txt_Input.Focus();
			if (selStart >= 0) {
				// For example, (0, 6) on "report.txt" selects "report".
				txt_Input.Select(selStart, selLen);
			} else {
				txt_Input.SelectAll();
			}
		}

		public string getResult() {
			return txt_Input.Text;
		}
	}
}
