/*
 * Edits two viewer settings on its own copy from ViewerSetting.LoadData and saves them only on OK.
 */
using System;
using System.Windows.Forms;

namespace FilerApp
{
	//  内蔵ビューワ設定
	public partial class Form_ViewerSetting : DpiChangeableForm {
		private ViewerSetting viewSet = ViewerSetting.LoadData();

		public Form_ViewerSetting() {
			InitializeComponent();
			initDPI(Owner);

			chk_Resume.Checked = viewSet.viewerImgUseResume;
			// The combo index is stored as the zoom mode, so the item order must match the zoom
			// constants.
			cmb_Zoom.SelectedIndex = viewSet.viewerZoomMode;
		}

		// OKClick
		private void btn_OK_Click(object sender, EventArgs e) {
			viewSet.viewerImgUseResume = chk_Resume.Checked;
			viewSet.viewerZoomMode = cmb_Zoom.SelectedIndex;
			viewSet.SaveData();
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
