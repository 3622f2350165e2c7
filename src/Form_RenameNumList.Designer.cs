namespace FilerApp
{
	partial class Form_RenameNumList
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.list_Names = new System.Windows.Forms.ListView();
			this.col_Old = new System.Windows.Forms.ColumnHeader();
			this.col_New = new System.Windows.Forms.ColumnHeader();
			this.btn_OK = new System.Windows.Forms.Button();
			this.btn_Cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// list_Names
			// 
			this.list_Names.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.col_Old,
			this.col_New});
			this.list_Names.FullRowSelect = true;
			this.list_Names.HideSelection = false;
			this.list_Names.Location = new System.Drawing.Point(12, 12);
			this.list_Names.Name = "list_Names";
			this.list_Names.Size = new System.Drawing.Size(420, 240);
			this.list_Names.TabIndex = 0;
			this.list_Names.UseCompatibleStateImageBehavior = false;
			this.list_Names.View = System.Windows.Forms.View.Details;
			// 
			// col_Old
			// 
			this.col_Old.Text = "変更前";
			this.col_Old.Width = 205;
			// 
			// col_New
			// 
			this.col_New.Text = "変更後";
			this.col_New.Width = 205;
			// 
			// btn_OK
			// 
			this.btn_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btn_OK.Location = new System.Drawing.Point(276, 260);
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.Size = new System.Drawing.Size(75, 23);
			this.btn_OK.TabIndex = 1;
			this.btn_OK.Text = "OK";
			this.btn_OK.UseVisualStyleBackColor = true;
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_Cancel.Location = new System.Drawing.Point(357, 260);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
			this.btn_Cancel.TabIndex = 2;
			this.btn_Cancel.Text = "Cancel";
			this.btn_Cancel.UseVisualStyleBackColor = true;
			// 
			// Form_RenameNumList
			// 
			this.AcceptButton = this.btn_OK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.CancelButton = this.btn_Cancel;
			this.ClientSize = new System.Drawing.Size(444, 291);
			this.ControlBox = false;
			this.Controls.Add(this.btn_Cancel);
			this.Controls.Add(this.btn_OK);
			this.Controls.Add(this.list_Names);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "Form_RenameNumList";
			this.Padding = new System.Windows.Forms.Padding(0, 0, 12, 5);
			this.ShowInTaskbar = false;
			this.Text = "連番リネーム確認";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.ListView list_Names;
		private System.Windows.Forms.ColumnHeader col_Old;
		private System.Windows.Forms.ColumnHeader col_New;
		private System.Windows.Forms.Button btn_OK;
		private System.Windows.Forms.Button btn_Cancel;
	}
}
