namespace FilerApp
{
	partial class Form_SelectFolder
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.label_Arc = new System.Windows.Forms.Label();
			this.label_Folder = new System.Windows.Forms.Label();
			this.cmb_Folder = new System.Windows.Forms.ComboBox();
			this.btn_OK = new System.Windows.Forms.Button();
			this.btn_Cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label_Arc
			// 
			this.label_Arc.AutoEllipsis = true;
			this.label_Arc.Location = new System.Drawing.Point(12, 9);
			this.label_Arc.Name = "label_Arc";
			this.label_Arc.Size = new System.Drawing.Size(413, 12);
			this.label_Arc.TabIndex = 3;
			this.label_Arc.UseMnemonic = false;
			// 
			// label_Folder
			// 
			this.label_Folder.AutoSize = true;
			this.label_Folder.Location = new System.Drawing.Point(12, 28);
			this.label_Folder.Name = "label_Folder";
			this.label_Folder.Size = new System.Drawing.Size(60, 12);
			this.label_Folder.TabIndex = 4;
			// 
			// cmb_Folder
			// 
			this.cmb_Folder.FormattingEnabled = true;
			this.cmb_Folder.Location = new System.Drawing.Point(14, 44);
			this.cmb_Folder.Name = "cmb_Folder";
			this.cmb_Folder.Size = new System.Drawing.Size(411, 20);
			this.cmb_Folder.TabIndex = 0;
			// 
			// btn_OK
			// 
			this.btn_OK.Location = new System.Drawing.Point(269, 74);
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.Size = new System.Drawing.Size(75, 23);
			this.btn_OK.TabIndex = 1;
			this.btn_OK.Text = "OK";
			this.btn_OK.UseVisualStyleBackColor = true;
			this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_Cancel.Location = new System.Drawing.Point(350, 74);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
			this.btn_Cancel.TabIndex = 2;
			this.btn_Cancel.Text = "Cancel";
			this.btn_Cancel.UseVisualStyleBackColor = true;
			// 
			// Form_SelectFolder
			// 
			this.AcceptButton = this.btn_OK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.CancelButton = this.btn_Cancel;
			this.ClientSize = new System.Drawing.Size(437, 105);
			this.ControlBox = false;
			this.Controls.Add(this.btn_Cancel);
			this.Controls.Add(this.btn_OK);
			this.Controls.Add(this.cmb_Folder);
			this.Controls.Add(this.label_Folder);
			this.Controls.Add(this.label_Arc);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "Form_SelectFolder";
			this.Padding = new System.Windows.Forms.Padding(0, 0, 12, 5);
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Label label_Arc;
		private System.Windows.Forms.Label label_Folder;
		private System.Windows.Forms.ComboBox cmb_Folder;
		private System.Windows.Forms.Button btn_OK;
		private System.Windows.Forms.Button btn_Cancel;
	}
}
