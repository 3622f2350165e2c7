namespace FilerApp
{
	partial class Form_RenameNum
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.label_Count = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.txt_Name = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.num_Start = new System.Windows.Forms.NumericUpDown();
			this.label3 = new System.Windows.Forms.Label();
			this.num_Digit = new System.Windows.Forms.NumericUpDown();
			this.radio_Before = new System.Windows.Forms.RadioButton();
			this.radio_After = new System.Windows.Forms.RadioButton();
			this.chk_Check = new System.Windows.Forms.CheckBox();
			this.btn_OK = new System.Windows.Forms.Button();
			this.btn_Cancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.num_Start)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.num_Digit)).BeginInit();
			this.SuspendLayout();
			// 
			// label_Count
			// 
			this.label_Count.AutoEllipsis = true;
			this.label_Count.Location = new System.Drawing.Point(12, 9);
			this.label_Count.Name = "label_Count";
			this.label_Count.Size = new System.Drawing.Size(300, 12);
			this.label_Count.TabIndex = 10;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 35);
			this.label1.Name = "label1";
			this.label1.TabIndex = 11;
			this.label1.Text = "ファイル名";
			// 
			// txt_Name
			// 
			this.txt_Name.Location = new System.Drawing.Point(92, 32);
			this.txt_Name.Name = "txt_Name";
			this.txt_Name.Size = new System.Drawing.Size(220, 19);
			this.txt_Name.TabIndex = 0;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(12, 62);
			this.label2.Name = "label2";
			this.label2.TabIndex = 12;
			this.label2.Text = "開始番号";
			// 
			// num_Start
			// 
			this.num_Start.Location = new System.Drawing.Point(92, 59);
			this.num_Start.Maximum = new decimal(new int[] { 99999999, 0, 0, 0 });
			this.num_Start.Name = "num_Start";
			this.num_Start.Size = new System.Drawing.Size(80, 19);
			this.num_Start.TabIndex = 1;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(182, 62);
			this.label3.Name = "label3";
			this.label3.TabIndex = 13;
			this.label3.Text = "桁数";
			// 
			// num_Digit
			// 
			this.num_Digit.Location = new System.Drawing.Point(232, 59);
			this.num_Digit.Maximum = new decimal(new int[] { 8, 0, 0, 0 });
			this.num_Digit.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.num_Digit.Name = "num_Digit";
			this.num_Digit.Size = new System.Drawing.Size(80, 19);
			this.num_Digit.TabIndex = 2;
			this.num_Digit.Value = new decimal(new int[] { 1, 0, 0, 0 });
			// 
			// radio_Before
			// 
			this.radio_Before.AutoSize = true;
			this.radio_Before.Location = new System.Drawing.Point(14, 88);
			this.radio_Before.Name = "radio_Before";
			this.radio_Before.TabIndex = 3;
			this.radio_Before.TabStop = true;
			this.radio_Before.Text = "番号を名前の前に付ける";
			this.radio_Before.UseVisualStyleBackColor = true;
			// 
			// radio_After
			// 
			this.radio_After.AutoSize = true;
			this.radio_After.Location = new System.Drawing.Point(170, 88);
			this.radio_After.Name = "radio_After";
			this.radio_After.TabIndex = 4;
			this.radio_After.TabStop = true;
			this.radio_After.Text = "番号を名前の後に付ける";
			this.radio_After.UseVisualStyleBackColor = true;
			// 
			// chk_Check
			// 
			this.chk_Check.AutoSize = true;
			this.chk_Check.Location = new System.Drawing.Point(14, 112);
			this.chk_Check.Name = "chk_Check";
			this.chk_Check.TabIndex = 5;
			this.chk_Check.Text = "変更後の名前を確認する";
			this.chk_Check.UseVisualStyleBackColor = true;
			// 
			// btn_OK
			// 
			this.btn_OK.Location = new System.Drawing.Point(156, 138);
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.Size = new System.Drawing.Size(75, 23);
			this.btn_OK.TabIndex = 6;
			this.btn_OK.Text = "OK";
			this.btn_OK.UseVisualStyleBackColor = true;
			this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_Cancel.Location = new System.Drawing.Point(237, 138);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
			this.btn_Cancel.TabIndex = 7;
			this.btn_Cancel.Text = "Cancel";
			this.btn_Cancel.UseVisualStyleBackColor = true;
			// 
			// Form_RenameNum
			// 
			this.AcceptButton = this.btn_OK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.CancelButton = this.btn_Cancel;
			this.ClientSize = new System.Drawing.Size(324, 169);
			this.ControlBox = false;
			this.Controls.Add(this.btn_Cancel);
			this.Controls.Add(this.btn_OK);
			this.Controls.Add(this.chk_Check);
			this.Controls.Add(this.radio_After);
			this.Controls.Add(this.radio_Before);
			this.Controls.Add(this.num_Digit);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.num_Start);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.txt_Name);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label_Count);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "Form_RenameNum";
			this.Padding = new System.Windows.Forms.Padding(0, 0, 12, 5);
			this.ShowInTaskbar = false;
			this.Text = "連番リネーム";
			((System.ComponentModel.ISupportInitialize)(this.num_Start)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.num_Digit)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Label label_Count;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txt_Name;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.NumericUpDown num_Start;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.NumericUpDown num_Digit;
		private System.Windows.Forms.RadioButton radio_Before;
		private System.Windows.Forms.RadioButton radio_After;
		private System.Windows.Forms.CheckBox chk_Check;
		private System.Windows.Forms.Button btn_OK;
		private System.Windows.Forms.Button btn_Cancel;
	}
}
