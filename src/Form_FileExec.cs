/*
 * Dialog that runs one file with options and a working folder typed by the user; the folder starts
 * as the file's own folder, and OK passes both to Def.execProgram before closing.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace FilerApp
{
	//  ファイル実行 (オプション・作業フォルダ指定)
	public partial class Form_FileExec : DpiChangeableForm {
		private FileSystemInfo item;

		public Form_FileExec(FileSystemInfo item) {
			InitializeComponent();
			initDPI(Owner);

			this.item = item;
			label_File.Text = item.FullName;
			txt_Folder.Text = Path.GetDirectoryName(item.FullName);
		}

		// OKClick
		private void btn_OK_Click(object sender, EventArgs e) {
			Def.execProgram(this, item.FullName, txt_Option.Text, txt_Folder.Text);
			// The result is set to OK once execProgram returns.
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
