namespace FilerApp
{
	partial class Form_FileExec
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.label_File = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.txt_Option = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txt_Folder = new System.Windows.Forms.TextBox();
			this.btn_OK = new System.Windows.Forms.Button();
			this.btn_Cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label_File
			// 
			this.label_File.AutoEllipsis = true;
			this.label_File.Location = new System.Drawing.Point(12, 9);
			this.label_File.Name = "label_File";
			this.label_File.Size = new System.Drawing.Size(413, 12);
			this.label_File.TabIndex = 4;
			this.label_File.UseMnemonic = false;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 33);
			this.label1.Name = "label1";
			this.label1.TabIndex = 5;
			this.label1.Text = "オプション";
			// 
			// txt_Option
			// 
			this.txt_Option.Location = new System.Drawing.Point(80, 30);
			this.txt_Option.Name = "txt_Option";
			this.txt_Option.Size = new System.Drawing.Size(345, 19);
			this.txt_Option.TabIndex = 0;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(12, 58);
			this.label2.Name = "label2";
			this.label2.TabIndex = 6;
			this.label2.Text = "作業フォルダ";
			// 
			// txt_Folder
			// 
			this.txt_Folder.Location = new System.Drawing.Point(80, 55);
			this.txt_Folder.Name = "txt_Folder";
			this.txt_Folder.Size = new System.Drawing.Size(345, 19);
			this.txt_Folder.TabIndex = 1;
			// 
			// btn_OK
			// 
			this.btn_OK.Location = new System.Drawing.Point(269, 84);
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
			this.btn_Cancel.Location = new System.Drawing.Point(350, 84);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
			this.btn_Cancel.TabIndex = 3;
			this.btn_Cancel.Text = "Cancel";
			this.btn_Cancel.UseVisualStyleBackColor = true;
			// 
			// Form_FileExec
			// 
			this.AcceptButton = this.btn_OK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.CancelButton = this.btn_Cancel;
			this.ClientSize = new System.Drawing.Size(437, 115);
			this.ControlBox = false;
			this.Controls.Add(this.btn_Cancel);
			this.Controls.Add(this.btn_OK);
			this.Controls.Add(this.txt_Folder);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.txt_Option);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label_File);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "Form_FileExec";
			this.Padding = new System.Windows.Forms.Padding(0, 0, 12, 5);
			this.ShowInTaskbar = false;
			this.Text = "ファイル実行";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Label label_File;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txt_Option;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txt_Folder;
		private System.Windows.Forms.Button btn_OK;
		private System.Windows.Forms.Button btn_Cancel;
	}
}
