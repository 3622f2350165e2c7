namespace FilerApp
{
	partial class Form_SearchFiles
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.label1 = new System.Windows.Forms.Label();
			this.btn_ok = new System.Windows.Forms.Button();
			this.btn_cancel = new System.Windows.Forms.Button();
			this.chk_subFolder = new System.Windows.Forms.CheckBox();
			this.cmb_FindText = new System.Windows.Forms.ComboBox();
			this.cmb_FindPos = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(246, 12);
			this.label1.TabIndex = 0;
			this.label1.Text = "検索文字列 ： ワイルドカード(*/?)を利用可能です";
			// 
			// btn_ok
			// 
			this.btn_ok.Location = new System.Drawing.Point(269, 63);
			this.btn_ok.Name = "btn_ok";
			this.btn_ok.Size = new System.Drawing.Size(75, 23);
			this.btn_ok.TabIndex = 3;
			this.btn_ok.Text = "OK";
			this.btn_ok.UseVisualStyleBackColor = true;
			this.btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
			// 
			// btn_cancel
			// 
			this.btn_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_cancel.Location = new System.Drawing.Point(350, 63);
			this.btn_cancel.Name = "btn_cancel";
			this.btn_cancel.Size = new System.Drawing.Size(75, 23);
			this.btn_cancel.TabIndex = 4;
			this.btn_cancel.Text = "Cancel";
			this.btn_cancel.UseVisualStyleBackColor = true;
			// 
			// chk_subFolder
			// 
			this.chk_subFolder.AutoSize = true;
			this.chk_subFolder.Location = new System.Drawing.Point(14, 78);
			this.chk_subFolder.Name = "chk_subFolder";
			this.chk_subFolder.Size = new System.Drawing.Size(163, 16);
			this.chk_subFolder.TabIndex = 2;
			this.chk_subFolder.Text = "サブフォルダも検索対象にする";
			this.chk_subFolder.UseVisualStyleBackColor = true;
			// 
			// cmb_FindText
			// 
			this.cmb_FindText.FormattingEnabled = true;
			this.cmb_FindText.Location = new System.Drawing.Point(14, 23);
			this.cmb_FindText.Name = "cmb_FindText";
			this.cmb_FindText.Size = new System.Drawing.Size(411, 20);
			this.cmb_FindText.TabIndex = 0;
			this.cmb_FindText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmb_FindTarget_KeyDown);
			// 
			// cmb_FindPos
			// 
			this.cmb_FindPos.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmb_FindPos.FormattingEnabled = true;
			this.cmb_FindPos.Items.AddRange(new object[] {
			"ファイル+フォルダ",
			"ファイルのみ",
			"フォルダのみ"});
			this.cmb_FindPos.Location = new System.Drawing.Point(71, 51);
			this.cmb_FindPos.Name = "cmb_FindPos";
			this.cmb_FindPos.Size = new System.Drawing.Size(171, 20);
			this.cmb_FindPos.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(12, 56);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(53, 12);
			this.label2.TabIndex = 5;
			this.label2.Text = "検索対象";
			// 
			// Form_SearchFiles
			// 
			this.AcceptButton = this.btn_ok;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.CancelButton = this.btn_cancel;
			this.ClientSize = new System.Drawing.Size(437, 105);
			this.ControlBox = false;
			this.Controls.Add(this.label2);
			this.Controls.Add(this.cmb_FindPos);
			this.Controls.Add(this.cmb_FindText);
			this.Controls.Add(this.chk_subFolder);
			this.Controls.Add(this.btn_cancel);
			this.Controls.Add(this.btn_ok);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "Form_SearchFiles";
			this.Padding = new System.Windows.Forms.Padding(0, 0, 12, 5);
			this.ShowInTaskbar = false;
			this.Text = "ファイル検索";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btn_ok;
		private System.Windows.Forms.Button btn_cancel;
		private System.Windows.Forms.CheckBox chk_subFolder;
		private System.Windows.Forms.ComboBox cmb_FindText;
		private System.Windows.Forms.ComboBox cmb_FindPos;
		private System.Windows.Forms.Label label2;
	}

	partial class Form_SearchFilesExec
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.label_BaseDir = new System.Windows.Forms.Label();
			this.label_OngoingDir = new System.Windows.Forms.Label();
			this.btn_C = new System.Windows.Forms.Button();
			this.label_FoundNum = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label_BaseDir
			// 
			this.label_BaseDir.AutoEllipsis = true;
			this.label_BaseDir.Location = new System.Drawing.Point(12, 9);
			this.label_BaseDir.Name = "label_BaseDir";
			this.label_BaseDir.Size = new System.Drawing.Size(388, 12);
			this.label_BaseDir.TabIndex = 0;
			this.label_BaseDir.Text = "検索対象フォルダ：label_BaseDir";
			this.label_BaseDir.UseMnemonic = false;
			// 
			// label_OngoingDir
			// 
			this.label_OngoingDir.AutoEllipsis = true;
			this.label_OngoingDir.Location = new System.Drawing.Point(12, 28);
			this.label_OngoingDir.Name = "label_OngoingDir";
			this.label_OngoingDir.Size = new System.Drawing.Size(388, 12);
			this.label_OngoingDir.TabIndex = 1;
			this.label_OngoingDir.Text = "検索中フォルダ：label_OngoingDir";
			this.label_OngoingDir.UseMnemonic = false;
			// 
			// btn_C
			// 
			this.btn_C.Location = new System.Drawing.Point(167, 53);
			this.btn_C.Name = "btn_C";
			this.btn_C.Size = new System.Drawing.Size(75, 23);
			this.btn_C.TabIndex = 3;
			this.btn_C.Text = "Cancel";
			this.btn_C.UseVisualStyleBackColor = true;
			this.btn_C.Click += new System.EventHandler(this.btn_C_Click);
			// 
			// label_FoundNum
			// 
			this.label_FoundNum.AutoSize = true;
			this.label_FoundNum.Location = new System.Drawing.Point(12, 57);
			this.label_FoundNum.Name = "label_FoundNum";
			this.label_FoundNum.Size = new System.Drawing.Size(129, 12);
			this.label_FoundNum.TabIndex = 4;
			this.label_FoundNum.Text = "検出数：label_FoundNum";
			this.label_FoundNum.UseMnemonic = false;
			// 
			// Form_SearchFilesExec
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.ClientSize = new System.Drawing.Size(415, 83);
			this.ControlBox = false;
			this.Controls.Add(this.label_FoundNum);
			this.Controls.Add(this.btn_C);
			this.Controls.Add(this.label_OngoingDir);
			this.Controls.Add(this.label_BaseDir);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "Form_SearchFilesExec";
			this.Padding = new System.Windows.Forms.Padding(0, 0, 12, 5);
			this.ShowInTaskbar = false;
			this.Text = "ファイル検索";
			this.Shown += new System.EventHandler(this.Form_SearchFiles_Shown);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Label label_BaseDir;
		private System.Windows.Forms.Label label_OngoingDir;
		private System.Windows.Forms.Button btn_C;
		private System.Windows.Forms.Label label_FoundNum;
	}
}
