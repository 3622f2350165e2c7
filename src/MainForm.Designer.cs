namespace FilerApp
{
	partial class MainForm
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.label_Path = new System.Windows.Forms.Label();
			this.pictBox = new System.Windows.Forms.PictureBox();
			this.label_Info = new System.Windows.Forms.Label();
			this.label_State = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.pictBox)).BeginInit();
			this.SuspendLayout();
			// 
			// label_Path
			// 
			this.label_Path.AutoEllipsis = true;
			this.label_Path.Location = new System.Drawing.Point(10, 4);
			this.label_Path.Name = "label_Path";
			this.label_Path.Size = new System.Drawing.Size(600, 16);
			this.label_Path.TabIndex = 0;
			this.label_Path.UseMnemonic = false;
			// 
			// pictBox
			// 
			this.pictBox.Location = new System.Drawing.Point(70, 24);
			this.pictBox.Name = "pictBox";
			this.pictBox.Size = new System.Drawing.Size(800, 500);
			this.pictBox.TabIndex = 1;
			this.pictBox.TabStop = false;
			this.pictBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictBox_MouseDown);
			this.pictBox.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.pictBox_MouseDoubleClick);
			// 
			// label_Info
			// 
			this.label_Info.AutoEllipsis = true;
			this.label_Info.Location = new System.Drawing.Point(10, 530);
			this.label_Info.Name = "label_Info";
			this.label_Info.Size = new System.Drawing.Size(700, 16);
			this.label_Info.TabIndex = 2;
			this.label_Info.UseMnemonic = false;
			// 
			// label_State
			// 
			this.label_State.AutoEllipsis = true;
			this.label_State.Location = new System.Drawing.Point(10, 550);
			this.label_State.Name = "label_State";
			this.label_State.Size = new System.Drawing.Size(700, 16);
			this.label_State.TabIndex = 3;
			this.label_State.UseMnemonic = false;
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(900, 580);
			this.Controls.Add(this.label_State);
			this.Controls.Add(this.label_Info);
			this.Controls.Add(this.pictBox);
			this.Controls.Add(this.label_Path);
			this.KeyPreview = true;
			this.Name = "MainForm";
			this.Text = "ValriZo";
			((System.ComponentModel.ISupportInitialize)(this.pictBox)).EndInit();
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.Label label_Path;
		private System.Windows.Forms.PictureBox pictBox;
		private System.Windows.Forms.Label label_Info;
		private System.Windows.Forms.Label label_State;
	}
}
