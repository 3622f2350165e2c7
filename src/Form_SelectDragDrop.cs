/*
 * The dialog lists candidate windows as "name (title)" entries and preselects the first one. The
 * drop-position radio buttons are set from the saved setting. On OK it records the selected index
 * and the chosen position, which the caller reads through tgtPos and dropPos.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace FilerApp {
	public partial class Form_SelectDragDrop : DpiChangeableForm {
		AppSetting aSet = AppSetting.instance;
		private int _dropPos = Def.DRAGDROP_TARGET_CENTER;
		private int _tgtPos;
		public Form_SelectDragDrop(List<string> nameList, List<string> titleList, string labelText) {
			InitializeComponent();
			this.MaximizeBox = false;
			initDPI(Owner);

			label_Target.Text = labelText;
			
			// The two lists are paired by index, so titleList needs at least as many entries as
			// nameList.
			for (int a = 0; a < nameList.Count; a++) {
				list_Process.Items.Add(nameList[a] + " (" + titleList[a] +")");
			}
			// 0番の要素を選択状態にする
			if (list_Process.Items.Count > 0) {
				list_Process.SelectedIndex = 0;
			}

			// ドロップ位置の指定状態を設定ファイルから呼び出す
			if (aSet.DropTargetPos == Def.DRAGDROP_TARGET_CENTER) {
				radio_Center.Checked = true;
			} else {
				radio_Title.Checked = true;
			}
		}

		// OKClick
		private void btn_OK_Click(object sender, EventArgs e) {
			// This is -1 when nothing is selected, for example when the list is empty; if the
			// dialog is cancelled, tgtPos stays 0.
			_tgtPos = list_Process.SelectedIndex;
			if (radio_Center.Checked) {
				_dropPos = Def.DRAGDROP_TARGET_CENTER;
			} else {
				_dropPos = Def.DRAGDROP_TARGET_TITLE;
			}
				
			DialogResult = DialogResult.OK;
			// フォームを閉じる
			Close();
		}

		// Cancelボタン
		private void btn_Cancel_Click(object sender, EventArgs e) {
			DialogResult = DialogResult.Cancel;
			// フォームを閉じる
			Close();
		}

		// ドロップした位置(中央か上部タイトルか)の取得
		public int dropPos {
			get { return _dropPos; }
		}

		// ドロップ先ウィンドウを取得
		public int tgtPos {
			get { return _tgtPos; }
		}
	}

}
