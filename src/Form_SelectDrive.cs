/*
 * Lists the given drives with their type and volume label. OK or a double-click stores the
 * selected list index, which is the same as the position in the drives array passed in.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace FilerApp
{
	//  ドライブ選択
	public partial class Form_SelectDrive : DpiChangeableForm {
		// 選択されたドライブの番号 (未選択は -1)
		public int selectedDriveId = -1;

		public Form_SelectDrive(DriveInfo[] drives) {
			InitializeComponent();
			initDPI(Owner);

			foreach (DriveInfo d in drives) {
				string label = "";
				try {
					// The label is read only for a ready drive, and any exception leaves it empty
					// so the drive is still listed.
					if (d.IsReady) {
						label = d.VolumeLabel;
					}
				} catch {
					// 準備できていないドライブはラベルなし
				}
				list_Drive.Items.Add(d.Name + "  [" + d.DriveType.ToString() + "]  " + label);
			}
			if (list_Drive.Items.Count > 0) {
				list_Drive.SelectedIndex = 0;
			}
		}

		// OKClick
		private void btn_OK_Click(object sender, EventArgs e) {
			// Stays -1 when nothing is selected, for example when the list is empty.
			selectedDriveId = list_Drive.SelectedIndex;
			DialogResult = DialogResult.OK;
			Close();
		}

		// ダブルクリックで確定
		private void list_Drive_DoubleClick(object sender, EventArgs e) {
			if (list_Drive.SelectedIndex != -1) {
				btn_OK_Click(sender, e);
			}
		}
	}
}
