/*
 * Modeless box that shows a message with a progress count; Cancel only closes the form.
 */
using System;
using System.Windows.Forms;

namespace FilerApp
{
	//  処理中表示 (モードレス) : Cancelで閉じると呼び出し元が中止する
	public partial class Form_WaitCancel : DpiChangeableForm {
		private string baseText;

		// type : 0 子ウィンドウから / 1,2 メインウィンドウから (表示は共通)
		public Form_WaitCancel(string text, int type) {
			InitializeComponent();
			initDPI(Owner);

			baseText = text;
			label_Text.Text = text;
		}

		// 進捗 (件数) の表示
		public void setText(string text) {
			// Always built from the original text, so each call replaces the last count instead of
			// adding to it.
			label_Text.Text = baseText + " " + text;
		}

		private void btn_Cancel_Click(object sender, EventArgs e) {
			Close();
		}
	}
}
