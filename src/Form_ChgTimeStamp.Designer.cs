namespace FilerApp
{
	partial class Form_ChgTimeStamp
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.label_Name = new System.Windows.Forms.Label();
			this.dtp_Date = new System.Windows.Forms.DateTimePicker();
			this.dtp_Time = new System.Windows.Forms.DateTimePicker();
			this.btn_OK = new System.Windows.Forms.Button();
			this.btn_Cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label_Name
			// 
			this.label_Name.AutoEllipsis = true;
			this.label_Name.Location = new System.Drawing.Point(12, 9);
			this.label_Name.Name = "label_Name";
			this.label_Name.Size = new System.Drawing.Size(250, 12);
			this.label_Name.TabIndex = 4;
			this.label_Name.UseMnemonic = false;
			// 
			// dtp_Date
			// 
			this.dtp_Date.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtp_Date.Location = new System.Drawing.Point(14, 30);
			this.dtp_Date.Name = "dtp_Date";
			this.dtp_Date.Size = new System.Drawing.Size(120, 19);
			this.dtp_Date.TabIndex = 0;
			// 
			// dtp_Time
			// 
			this.dtp_Time.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			this.dtp_Time.Location = new System.Drawing.Point(142, 30);
			this.dtp_Time.Name = "dtp_Time";
			this.dtp_Time.ShowUpDown = true;
			this.dtp_Time.Size = new System.Drawing.Size(120, 19);
			this.dtp_Time.TabIndex = 1;
			// 
			// btn_OK
			// 
			this.btn_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btn_OK.Location = new System.Drawing.Point(106, 60);
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.Size = new System.Drawing.Size(75, 23);
			this.btn_OK.TabIndex = 2;
			this.btn_OK.Text = "OK";
			this.btn_OK.UseVisualStyleBackColor = true;
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_Cancel.Location = new System.Drawing.Point(187, 60);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
			this.btn_Cancel.TabIndex = 3;
			this.btn_Cancel.Text = "Cancel";
			this.btn_Cancel.UseVisualStyleBackColor = true;
			// 
			// Form_ChgTimeStamp
			// 
			this.AcceptButton = this.btn_OK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.CancelButton = this.btn_Cancel;
			this.ClientSize = new System.Drawing.Size(274, 91);
			this.ControlBox = false;
			this.Controls.Add(this.btn_Cancel);
			this.Controls.Add(this.btn_OK);
			this.Controls.Add(this.dtp_Time);
			this.Controls.Add(this.dtp_Date);
			this.Controls.Add(this.label_Name);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "Form_ChgTimeStamp";
			this.Padding = new System.Windows.Forms.Padding(0, 0, 12, 5);
			this.ShowInTaskbar = false;
			this.Text = "タイムスタンプ変更";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Label label_Name;
		private System.Windows.Forms.DateTimePicker dtp_Date;
		private System.Windows.Forms.DateTimePicker dtp_Time;
		private System.Windows.Forms.Button btn_OK;
		private System.Windows.Forms.Button btn_Cancel;
	}
}
