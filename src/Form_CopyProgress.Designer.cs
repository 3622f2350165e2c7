namespace FilerApp
{
	partial class Form_CopyProgress
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.label_Item = new System.Windows.Forms.Label();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.btn_Cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label_Item
			// 
			this.label_Item.AutoEllipsis = true;
			this.label_Item.Location = new System.Drawing.Point(12, 9);
			this.label_Item.Name = "label_Item";
			this.label_Item.Size = new System.Drawing.Size(388, 12);
			this.label_Item.TabIndex = 1;
			this.label_Item.UseMnemonic = false;
			// 
			// progressBar
			// 
			this.progressBar.Location = new System.Drawing.Point(14, 28);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(386, 16);
			this.progressBar.TabIndex = 2;
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.Location = new System.Drawing.Point(170, 52);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
			this.btn_Cancel.TabIndex = 0;
			this.btn_Cancel.Text = "Cancel";
			this.btn_Cancel.UseVisualStyleBackColor = true;
			this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
			// 
			// Form_CopyProgress
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.CancelButton = this.btn_Cancel;
			this.ClientSize = new System.Drawing.Size(415, 83);
			this.ControlBox = false;
			this.Controls.Add(this.btn_Cancel);
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.label_Item);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "Form_CopyProgress";
			this.Padding = new System.Windows.Forms.Padding(0, 0, 12, 5);
			this.ShowInTaskbar = false;
			this.Shown += new System.EventHandler(this.Form_CopyProgress_Shown);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Label label_Item;
		private System.Windows.Forms.ProgressBar progressBar;
		private System.Windows.Forms.Button btn_Cancel;
	}
}
