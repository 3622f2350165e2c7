namespace FilerApp
{
	partial class Form_MsgBox
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.pict_Icon = new System.Windows.Forms.PictureBox();
			this.label_Text = new System.Windows.Forms.Label();
			this.btn_1 = new System.Windows.Forms.Button();
			this.btn_2 = new System.Windows.Forms.Button();
			this.btn_3 = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.pict_Icon)).BeginInit();
			this.SuspendLayout();
			// 
			// pict_Icon
			// 
			this.pict_Icon.Location = new System.Drawing.Point(14, 14);
			this.pict_Icon.Name = "pict_Icon";
			this.pict_Icon.Size = new System.Drawing.Size(32, 32);
			this.pict_Icon.TabStop = false;
			// 
			// label_Text
			// 
			this.label_Text.AutoSize = true;
			this.label_Text.Location = new System.Drawing.Point(58, 18);
			this.label_Text.MaximumSize = new System.Drawing.Size(480, 0);
			this.label_Text.Name = "label_Text";
			this.label_Text.Size = new System.Drawing.Size(60, 12);
			this.label_Text.TabIndex = 0;
			this.label_Text.UseMnemonic = false;
			// 
			// btn_1
			// 
			this.btn_1.Name = "btn_1";
			this.btn_1.Size = new System.Drawing.Size(80, 23);
			this.btn_1.TabIndex = 1;
			this.btn_1.UseVisualStyleBackColor = true;
			// 
			// btn_2
			// 
			this.btn_2.Name = "btn_2";
			this.btn_2.Size = new System.Drawing.Size(80, 23);
			this.btn_2.TabIndex = 2;
			this.btn_2.UseVisualStyleBackColor = true;
			// 
			// btn_3
			// 
			this.btn_3.Name = "btn_3";
			this.btn_3.Size = new System.Drawing.Size(80, 23);
			this.btn_3.TabIndex = 3;
			this.btn_3.UseVisualStyleBackColor = true;
			// 
			// Form_MsgBox
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.ClientSize = new System.Drawing.Size(200, 80);
			this.ControlBox = false;
			this.Controls.Add(this.btn_3);
			this.Controls.Add(this.btn_2);
			this.Controls.Add(this.btn_1);
			this.Controls.Add(this.label_Text);
			this.Controls.Add(this.pict_Icon);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "Form_MsgBox";
			this.Padding = new System.Windows.Forms.Padding(0, 0, 12, 10);
			this.ShowInTaskbar = false;
			((System.ComponentModel.ISupportInitialize)(this.pict_Icon)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.PictureBox pict_Icon;
		private System.Windows.Forms.Label label_Text;
		private System.Windows.Forms.Button btn_1;
		private System.Windows.Forms.Button btn_2;
		private System.Windows.Forms.Button btn_3;
	}
}
