namespace FilerApp
{
	partial class Form_MsgBoxText
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.label_Text = new System.Windows.Forms.Label();
			this.txt_Input = new System.Windows.Forms.TextBox();
			this.btn_OK = new System.Windows.Forms.Button();
			this.btn_Cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label_Text
			// 
			this.label_Text.AutoEllipsis = true;
			this.label_Text.Location = new System.Drawing.Point(12, 9);
			this.label_Text.Name = "label_Text";
			this.label_Text.Size = new System.Drawing.Size(413, 12);
			this.label_Text.TabIndex = 3;
			this.label_Text.UseMnemonic = false;
			// 
			// txt_Input
			// 
			this.txt_Input.Location = new System.Drawing.Point(14, 26);
			this.txt_Input.Name = "txt_Input";
			this.txt_Input.Size = new System.Drawing.Size(411, 19);
			this.txt_Input.TabIndex = 0;
			// 
			// btn_OK
			// 
			this.btn_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btn_OK.Location = new System.Drawing.Point(269, 55);
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.Size = new System.Drawing.Size(75, 23);
			this.btn_OK.TabIndex = 1;
			this.btn_OK.Text = "OK";
			this.btn_OK.UseVisualStyleBackColor = true;
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_Cancel.Location = new System.Drawing.Point(350, 55);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
			this.btn_Cancel.TabIndex = 2;
			this.btn_Cancel.Text = "Cancel";
			this.btn_Cancel.UseVisualStyleBackColor = true;
			// 
			// Form_MsgBoxText
			// 
			this.AcceptButton = this.btn_OK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.CancelButton = this.btn_Cancel;
			this.ClientSize = new System.Drawing.Size(437, 86);
			this.ControlBox = false;
			this.Controls.Add(this.btn_Cancel);
			this.Controls.Add(this.btn_OK);
			this.Controls.Add(this.txt_Input);
			this.Controls.Add(this.label_Text);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "Form_MsgBoxText";
			this.Padding = new System.Windows.Forms.Padding(0, 0, 12, 5);
			this.ShowInTaskbar = false;
			this.Shown += new System.EventHandler(this.Form_MsgBoxText_Shown);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Label label_Text;
		private System.Windows.Forms.TextBox txt_Input;
		private System.Windows.Forms.Button btn_OK;
		private System.Windows.Forms.Button btn_Cancel;
	}
}
