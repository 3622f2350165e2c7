namespace FilerApp
{
	partial class Form_ViewerSetting
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.chk_Resume = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.cmb_Zoom = new System.Windows.Forms.ComboBox();
			this.btn_OK = new System.Windows.Forms.Button();
			this.btn_Cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// chk_Resume
			// 
			this.chk_Resume.AutoSize = true;
			this.chk_Resume.Location = new System.Drawing.Point(14, 12);
			this.chk_Resume.Name = "chk_Resume";
			this.chk_Resume.TabIndex = 0;
			this.chk_Resume.Text = "前回の画像を復元する";
			this.chk_Resume.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 42);
			this.label1.Name = "label1";
			this.label1.TabIndex = 4;
			this.label1.Text = "表示倍率";
			// 
			// cmb_Zoom
			// 
			this.cmb_Zoom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmb_Zoom.FormattingEnabled = true;
			this.cmb_Zoom.Items.AddRange(new object[] {
			"大きい画像のみ縮小",
			"ウィンドウに合わせる",
			"実寸"});
			this.cmb_Zoom.Location = new System.Drawing.Point(80, 38);
			this.cmb_Zoom.Name = "cmb_Zoom";
			this.cmb_Zoom.Size = new System.Drawing.Size(170, 20);
			this.cmb_Zoom.TabIndex = 1;
			// 
			// btn_OK
			// 
			this.btn_OK.Location = new System.Drawing.Point(94, 70);
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.Size = new System.Drawing.Size(75, 23);
			this.btn_OK.TabIndex = 2;
			this.btn_OK.Text = "OK";
			this.btn_OK.UseVisualStyleBackColor = true;
			this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_Cancel.Location = new System.Drawing.Point(175, 70);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
			this.btn_Cancel.TabIndex = 3;
			this.btn_Cancel.Text = "Cancel";
			this.btn_Cancel.UseVisualStyleBackColor = true;
			// 
			// Form_ViewerSetting
			// 
			this.AcceptButton = this.btn_OK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.CancelButton = this.btn_Cancel;
			this.ClientSize = new System.Drawing.Size(262, 101);
			this.ControlBox = false;
			this.Controls.Add(this.btn_Cancel);
			this.Controls.Add(this.btn_OK);
			this.Controls.Add(this.cmb_Zoom);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.chk_Resume);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "Form_ViewerSetting";
			this.Padding = new System.Windows.Forms.Padding(0, 0, 12, 5);
			this.ShowInTaskbar = false;
			this.Text = "内蔵ビューワ設定";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.CheckBox chk_Resume;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox cmb_Zoom;
		private System.Windows.Forms.Button btn_OK;
		private System.Windows.Forms.Button btn_Cancel;
	}
}
