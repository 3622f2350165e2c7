/*
 * Dialog that shows one name and four attribute checkboxes (read-only, hidden, system, archive).
 * Each attribute comes in as 0, 1 or 2, and after the dialog closes getResult gives back the same
 * codes.
 */
using System;
using System.Windows.Forms;

namespace FilerApp
{
	//  ファイル属性変更 (各属性 0:なし 1:あり 2:混在)
	public partial class Form_ChgAttr : DpiChangeableForm {
		public Form_ChgAttr(string name, int ro, int hd, int ss, int ac) {
			InitializeComponent();
			initDPI(Owner);

			label_Name.Text = name;
			setState(chk_ReadOnly, ro);
			setState(chk_Hidden, hd);
			setState(chk_System, ss);
			setState(chk_Archive, ac);
		}

		// 混在している属性のみ「変更しない」状態を選べる
		private void setState(CheckBox chk, int val) {
			// Only a mixed value turns on three-state clicking. An attribute that was the same on
			// every item can then only be set or cleared, while a mixed one can be left
			// indeterminate.
			chk.ThreeState = (val == 2);
			chk.CheckState = (val == 2) ? CheckState.Indeterminate : ((val == 1) ? CheckState.Checked : CheckState.Unchecked);
		}

		private int getState(CheckBox chk) {
			switch (chk.CheckState) {
				case CheckState.Checked:
					return 1;
				case CheckState.Unchecked:
					return 0;
				default:
					// Indeterminate, and any other state, maps back to 2.
					return 2;
			}
		}

		public void getResult(ref int ro, ref int hd, ref int ss, ref int ac) {
			ro = getState(chk_ReadOnly);
			hd = getState(chk_Hidden);
			ss = getState(chk_System);
			ac = getState(chk_Archive);
		}
	}
}
