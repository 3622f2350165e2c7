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
			this.components = new System.ComponentModel.Container();
			this.btn_Back = new System.Windows.Forms.Button();
			this.btn_Next = new System.Windows.Forms.Button();
			this.btn_Setting = new System.Windows.Forms.Button();
			this.label_Path = new System.Windows.Forms.Label();
			this.pictBox = new System.Windows.Forms.PictureBox();
			this.label_Info = new System.Windows.Forms.Label();
			this.label_State = new System.Windows.Forms.Label();
			this.txt_IncSearch = new System.Windows.Forms.TextBox();
			this.contextMenu_Hist = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.contextMenu_Jump = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.contextMenu_Launcher = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.contextMenu_Sort = new System.Windows.Forms.ContextMenuStrip(this.components);
			((System.ComponentModel.ISupportInitialize)(this.pictBox)).BeginInit();
			this.SuspendLayout();
			// 
			// btn_Back
			// 
			this.btn_Back.Location = new System.Drawing.Point(10, 2);
			this.btn_Back.Name = "btn_Back";
			this.btn_Back.Size = new System.Drawing.Size(24, 20);
			this.btn_Back.TabIndex = 0;
			this.btn_Back.TabStop = false;
			this.btn_Back.Text = "<";
			this.btn_Back.UseVisualStyleBackColor = true;
			this.btn_Back.Click += new System.EventHandler(this.btn_Back_Click);
			this.btn_Back.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btn_Hist_MouseUp);
			// 
			// btn_Next
			// 
			this.btn_Next.Location = new System.Drawing.Point(36, 2);
			this.btn_Next.Name = "btn_Next";
			this.btn_Next.Size = new System.Drawing.Size(24, 20);
			this.btn_Next.TabIndex = 1;
			this.btn_Next.TabStop = false;
			this.btn_Next.Text = ">";
			this.btn_Next.UseVisualStyleBackColor = true;
			this.btn_Next.Click += new System.EventHandler(this.btn_Next_Click);
			this.btn_Next.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btn_Hist_MouseUp);
			// 
			// btn_Setting
			// 
			this.btn_Setting.Location = new System.Drawing.Point(820, 2);
			this.btn_Setting.Name = "btn_Setting";
			this.btn_Setting.Size = new System.Drawing.Size(60, 20);
			this.btn_Setting.TabIndex = 2;
			this.btn_Setting.TabStop = false;
			this.btn_Setting.Text = "設定";
			this.btn_Setting.UseVisualStyleBackColor = true;
			this.btn_Setting.Click += new System.EventHandler(this.btn_Setting_Click);
			// 
			// label_Path
			// 
			this.label_Path.AutoEllipsis = true;
			this.label_Path.Location = new System.Drawing.Point(66, 4);
			this.label_Path.Name = "label_Path";
			this.label_Path.Size = new System.Drawing.Size(600, 16);
			this.label_Path.TabIndex = 3;
			this.label_Path.UseMnemonic = false;
			// 
			// pictBox
			// 
			this.pictBox.Location = new System.Drawing.Point(70, 24);
			this.pictBox.Name = "pictBox";
			this.pictBox.Size = new System.Drawing.Size(800, 500);
			this.pictBox.TabIndex = 4;
			this.pictBox.TabStop = false;
			this.pictBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictBox_MouseDown);
			this.pictBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictBox_MouseMove);
			this.pictBox.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.pictBox_MouseDoubleClick);
			// 
			// label_Info
			// 
			this.label_Info.AutoEllipsis = true;
			this.label_Info.Location = new System.Drawing.Point(10, 530);
			this.label_Info.Name = "label_Info";
			this.label_Info.Size = new System.Drawing.Size(700, 16);
			this.label_Info.TabIndex = 5;
			this.label_Info.UseMnemonic = false;
			// 
			// label_State
			// 
			this.label_State.AutoEllipsis = true;
			this.label_State.Location = new System.Drawing.Point(10, 550);
			this.label_State.Name = "label_State";
			this.label_State.Size = new System.Drawing.Size(700, 16);
			this.label_State.TabIndex = 6;
			this.label_State.UseMnemonic = false;
			// 
			// txt_IncSearch
			// 
			this.txt_IncSearch.Location = new System.Drawing.Point(10, 530);
			this.txt_IncSearch.Name = "txt_IncSearch";
			this.txt_IncSearch.Size = new System.Drawing.Size(200, 19);
			this.txt_IncSearch.TabIndex = 7;
			this.txt_IncSearch.Visible = false;
			this.txt_IncSearch.TextChanged += new System.EventHandler(this.txt_IncSearch_TextChanged);
			// 
			// MainForm
			// 
			this.AllowDrop = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(900, 580);
			this.Controls.Add(this.txt_IncSearch);
			this.Controls.Add(this.label_State);
			this.Controls.Add(this.label_Info);
			this.Controls.Add(this.pictBox);
			this.Controls.Add(this.label_Path);
			this.Controls.Add(this.btn_Setting);
			this.Controls.Add(this.btn_Next);
			this.Controls.Add(this.btn_Back);
			this.KeyPreview = true;
			this.Name = "MainForm";
			this.Text = "ValriZo";
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.MainForm_DragDrop);
			this.DragEnter += new System.Windows.Forms.DragEventHandler(this.MainForm_DragEnter);
			((System.ComponentModel.ISupportInitialize)(this.pictBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Button btn_Back;
		private System.Windows.Forms.Button btn_Next;
		private System.Windows.Forms.Button btn_Setting;
		private System.Windows.Forms.Label label_Path;
		private System.Windows.Forms.PictureBox pictBox;
		private System.Windows.Forms.Label label_Info;
		private System.Windows.Forms.Label label_State;
		private System.Windows.Forms.TextBox txt_IncSearch;
		private System.Windows.Forms.ContextMenuStrip contextMenu_Hist;
		private System.Windows.Forms.ContextMenuStrip contextMenu_Jump;
		private System.Windows.Forms.ContextMenuStrip contextMenu_Launcher;
		private System.Windows.Forms.ContextMenuStrip contextMenu_Sort;
	}
}
