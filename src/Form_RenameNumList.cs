/*
 * Read-only list that shows each item's current name next to its planned new name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace FilerApp
{
	//  連番リネームの変更前後の名前の確認
	public partial class Form_RenameNumList : DpiChangeableForm {
		public Form_RenameNumList(List<FileSystemInfo> items, List<string> newNames) {
			InitializeComponent();
			initDPI(Owner);

			// newNames is matched to items by index and must be at least as long.
			for (int i = 0; i < items.Count; i++) {
				list_Names.Items.Add(new ListViewItem(new string[] { items[i].Name, newNames[i] }));
			}
		}
	}
}
