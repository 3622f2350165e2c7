namespace FilerApp
{
	partial class Form_ChgAttr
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
			this.chk_ReadOnly = new System.Windows.Forms.CheckBox();
			this.chk_Hidden = new System.Windows.Forms.CheckBox();
			this.chk_System = new System.Windows.Forms.CheckBox();
			this.chk_Archive = new System.Windows.Forms.CheckBox();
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
			this.label_Name.TabIndex = 6;
			this.label_Name.UseMnemonic = false;
			// 
			// chk_ReadOnly
			// 
			this.chk_ReadOnly.AutoSize = true;
			this.chk_ReadOnly.Location = new System.Drawing.Point(20, 32);
			this.chk_ReadOnly.Name = "chk_ReadOnly";
			this.chk_ReadOnly.TabIndex = 0;
			this.chk_ReadOnly.Text = "読み取り専用";
			this.chk_ReadOnly.UseVisualStyleBackColor = true;
			// 
			// chk_Hidden
			// 
			this.chk_Hidden.AutoSize = true;
			this.chk_Hidden.Location = new System.Drawing.Point(140, 32);
			this.chk_Hidden.Name = "chk_Hidden";
			this.chk_Hidden.TabIndex = 1;
			this.chk_Hidden.Text = "隠しファイル";
			this.chk_Hidden.UseVisualStyleBackColor = true;
			// 
			// chk_System
			// 
			this.chk_System.AutoSize = true;
			this.chk_System.Location = new System.Drawing.Point(20, 56);
			this.chk_System.Name = "chk_System";
			this.chk_System.TabIndex = 2;
			this.chk_System.Text = "システム";
			this.chk_System.UseVisualStyleBackColor = true;
			// 
			// chk_Archive
			// 
			this.chk_Archive.AutoSize = true;
			this.chk_Archive.Location = new System.Drawing.Point(140, 56);
			this.chk_Archive.Name = "chk_Archive";
			this.chk_Archive.TabIndex = 3;
			this.chk_Archive.Text = "アーカイブ";
			this.chk_Archive.UseVisualStyleBackColor = true;
			// 
			// btn_OK
			// 
			this.btn_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btn_OK.Location = new System.Drawing.Point(106, 84);
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.Size = new System.Drawing.Size(75, 23);
			this.btn_OK.TabIndex = 4;
			this.btn_OK.Text = "OK";
			this.btn_OK.UseVisualStyleBackColor = true;
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_Cancel.Location = new System.Drawing.Point(187, 84);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
			this.btn_Cancel.TabIndex = 5;
			this.btn_Cancel.Text = "Cancel";
			this.btn_Cancel.UseVisualStyleBackColor = true;
			// 
			// Form_ChgAttr
			// 
			this.AcceptButton = this.btn_OK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.CancelButton = this.btn_Cancel;
			this.ClientSize = new System.Drawing.Size(274, 115);
			this.ControlBox = false;
			this.Controls.Add(this.btn_Cancel);
			this.Controls.Add(this.btn_OK);
			this.Controls.Add(this.chk_Archive);
			this.Controls.Add(this.chk_System);
			this.Controls.Add(this.chk_Hidden);
			this.Controls.Add(this.chk_ReadOnly);
			this.Controls.Add(this.label_Name);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "Form_ChgAttr";
			this.Padding = new System.Windows.Forms.Padding(0, 0, 12, 5);
			this.ShowInTaskbar = false;
			this.Text = "ファイル属性変更";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Label label_Name;
		private System.Windows.Forms.CheckBox chk_ReadOnly;
		private System.Windows.Forms.CheckBox chk_Hidden;
		private System.Windows.Forms.CheckBox chk_System;
		private System.Windows.Forms.CheckBox chk_Archive;
		private System.Windows.Forms.Button btn_OK;
		private System.Windows.Forms.Button btn_Cancel;
	}
}
