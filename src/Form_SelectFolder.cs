/*
 * Folder picker whose combo box starts with the given path and offers the access history. OK
 * closes only when the typed folder exists, and result returns the typed text.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace FilerApp
{
	//  フォルダ選択 (コピー先・移動先など)
	public partial class Form_SelectFolder : DpiChangeableForm {
		private HistAccessDir histAccessDir = HistAccessDir.instance;

		// arcPath : 圧縮ファイルからのコピー時はその圧縮ファイル (それ以外は null)
		public Form_SelectFolder(string path, string title, string label, string arcPath) {
			InitializeComponent();
			initDPI(Owner);

			Text = title;
			label_Folder.Text = label;
			// Get returns a copy of the history, newest first.
			cmb_Folder.Items.AddRange(histAccessDir.Get().ToArray());
			cmb_Folder.Text = path;
			if (arcPath != null) {
				label_Arc.Text = "圧縮ファイル：" + arcPath;
			} else {
				label_Arc.Visible = false;
			}
		}

		// OKClick : 存在しないフォルダは受け付けない
		private void btn_OK_Click(object sender, EventArgs e) {
			if (!Directory.Exists(cmb_Folder.Text)) {
				// The dialog stays open so the path can be corrected.
				Form_MsgBox.Show(this, "フォルダが存在しません" + Environment.NewLine + cmb_Folder.Text, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
			DialogResult = DialogResult.OK;
			Close();
		}

		public string result() {
			return cmb_Folder.Text;
		}
	}
}
