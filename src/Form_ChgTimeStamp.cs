/*
 * Dialog that shows a name and one timestamp, with the same value loaded into both a date picker
 * and a time picker.
 */
using System;
using System.Windows.Forms;

namespace FilerApp
{
	//  タイムスタンプ変更
	public partial class Form_ChgTimeStamp : DpiChangeableForm {
		public Form_ChgTimeStamp(string name, DateTime time) {
			InitializeComponent();
			initDPI(Owner);

			label_Name.Text = name;
			dtp_Date.Value = time;
			dtp_Time.Value = time;
		}

		/// <summary>
		/// Each picker's full value is returned as it is; nothing here splits it into a date part
		/// and a time part.
		/// </summary>
		public void getResult(out DateTime date, out DateTime time) {
			date = dtp_Date.Value;
			time = dtp_Time.Value;
		}
	}
}
