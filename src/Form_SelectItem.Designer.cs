namespace FilerApp
{
	partial class Form_SelectItem
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.pictBox = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.pictBox)).BeginInit();
			this.SuspendLayout();
			// 
			// pictBox
			// 
			this.pictBox.Location = new System.Drawing.Point(70, 8);
			this.pictBox.Name = "pictBox";
			this.pictBox.Size = new System.Drawing.Size(560, 360);
			this.pictBox.TabIndex = 0;
			this.pictBox.TabStop = false;
			this.pictBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictBox_MouseDown);
			this.pictBox.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.pictBox_MouseDoubleClick);
			// 
			// Form_SelectItem
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.BackColor = System.Drawing.Color.Black;
			this.ClientSize = new System.Drawing.Size(640, 376);
			this.Controls.Add(this.pictBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form_SelectItem";
			this.Padding = new System.Windows.Forms.Padding(0, 0, 8, 8);
			this.ShowInTaskbar = false;
			this.Text = "ファイル選択";
			((System.ComponentModel.ISupportInitialize)(this.pictBox)).EndInit();
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.PictureBox pictBox;
	}
}
