namespace FilerApp
{
	partial class Form_SelectDragDrop
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.list_Process = new System.Windows.Forms.ListBox();
			this.btn_OK = new System.Windows.Forms.Button();
			this.btn_Cancel = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.radio_Title = new System.Windows.Forms.RadioButton();
			this.radio_Center = new System.Windows.Forms.RadioButton();
			this.label_Target = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// list_Process
			// 
			this.list_Process.FormattingEnabled = true;
			this.list_Process.ItemHeight = 12;
			this.list_Process.Location = new System.Drawing.Point(12, 29);
			this.list_Process.Name = "list_Process";
			this.list_Process.Size = new System.Drawing.Size(299, 136);
			this.list_Process.TabIndex = 0;
			// 
			// btn_OK
			// 
			this.btn_OK.Location = new System.Drawing.Point(66, 221);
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
			this.btn_Cancel.Location = new System.Drawing.Point(180, 221);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
			this.btn_Cancel.TabIndex = 3;
			this.btn_Cancel.Text = "Cancel";
			this.btn_Cancel.UseVisualStyleBackColor = true;
			this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.radio_Title);
			this.groupBox1.Controls.Add(this.radio_Center);
			this.groupBox1.Location = new System.Drawing.Point(12, 178);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(298, 37);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "ドロップ位置";
			// 
			// radio_Title
			// 
			this.radio_Title.AutoSize = true;
			this.radio_Title.Location = new System.Drawing.Point(142, 14);
			this.radio_Title.Name = "radio_Title";
			this.radio_Title.Size = new System.Drawing.Size(114, 16);
			this.radio_Title.TabIndex = 1;
			this.radio_Title.TabStop = true;
			this.radio_Title.Text = "ウィンドウ上部中央";
			this.radio_Title.UseVisualStyleBackColor = true;
			// 
			// radio_Center
			// 
			this.radio_Center.AutoSize = true;
			this.radio_Center.Location = new System.Drawing.Point(28, 14);
			this.radio_Center.Name = "radio_Center";
			this.radio_Center.Size = new System.Drawing.Size(90, 16);
			this.radio_Center.TabIndex = 0;
			this.radio_Center.TabStop = true;
			this.radio_Center.Text = "ウィンドウ中央";
			this.radio_Center.UseVisualStyleBackColor = true;
			// 
			// label_Target
			// 
			this.label_Target.AutoEllipsis = true;
			this.label_Target.Location = new System.Drawing.Point(12, 9);
			this.label_Target.Name = "label_Target";
			this.label_Target.Size = new System.Drawing.Size(298, 17);
			this.label_Target.TabIndex = 4;
			this.label_Target.Text = "label_Target";
			// 
			// Form_SelectDragDrop
			// 
			this.AcceptButton = this.btn_OK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.CancelButton = this.btn_Cancel;
			this.ClientSize = new System.Drawing.Size(321, 248);
			this.ControlBox = false;
			this.Controls.Add(this.label_Target);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.btn_Cancel);
			this.Controls.Add(this.btn_OK);
			this.Controls.Add(this.list_Process);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "Form_SelectDragDrop";
			this.Padding = new System.Windows.Forms.Padding(0, 0, 12, 5);
			this.ShowInTaskbar = false;
			this.Text = "ドロップ先ウィンドウ選択";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.ListBox list_Process;
		private System.Windows.Forms.Button btn_OK;
		private System.Windows.Forms.Button btn_Cancel;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton radio_Title;
		private System.Windows.Forms.RadioButton radio_Center;
		private System.Windows.Forms.Label label_Target;
	}
}
