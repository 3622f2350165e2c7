/*
 * Dialog that collects the settings for a numbered rename: base name, start number, digit count,
 * where the number goes and a check flag. The values are loaded from InternalSetting and written
 * back only on OK, so Cancel leaves the saved values as they were.
 */
using System;
using System.Windows.Forms;

namespace FilerApp
{
	//  連番リネーム (入力値は InternalSetting に保持)
	public partial class Form_RenameNum : DpiChangeableForm {
		private InternalSetting iSet = InternalSetting.instance;

		public Form_RenameNum(int count) {
			InitializeComponent();
			initDPI(Owner);

			label_Count.Text = "マークファイル " + count.ToString() + " 項目の名前を連番で変更します";
			txt_Name.Text = iSet.RenameNumName;
			num_Start.Value = iSet.RenameNumStartNum;
			num_Digit.Value = iSet.RenameNumDigit;
			// 0 selects "before"; any other value selects "after".
			if (iSet.RenameNumAddPos == 0) {
				radio_Before.Checked = true;
			} else {
				radio_After.Checked = true;
			}
			chk_Check.Checked = iSet.RenameNumCheck;
		}

		// OKClick
		private void btn_OK_Click(object sender, EventArgs e) {
			iSet.RenameNumName = txt_Name.Text;
			// NumericUpDown values are decimals and are cast to int.
			iSet.RenameNumStartNum = (int)num_Start.Value;
			iSet.RenameNumDigit = (int)num_Digit.Value;
			iSet.RenameNumAddPos = radio_Before.Checked ? 0 : 1;
			iSet.RenameNumCheck = chk_Check.Checked;
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
