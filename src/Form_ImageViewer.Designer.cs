namespace FilerApp
{
	partial class Form_ImageViewer
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.SuspendLayout();
			// 
			// Form_ImageViewer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Black;
			this.ClientSize = new System.Drawing.Size(800, 600);
			this.DoubleBuffered = true;
			this.KeyPreview = true;
			this.Name = "Form_ImageViewer";
			this.Text = "ValriZo";
			this.ResumeLayout(false);
		}
	}
}
