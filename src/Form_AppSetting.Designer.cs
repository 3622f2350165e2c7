namespace FilerApp
{
    partial class Form_AppSetting
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btn_OK;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.GroupBox group_ContinueType;
        private System.Windows.Forms.RadioButton radio_Mode_Same;
        private System.Windows.Forms.RadioButton radio_Mode_Each;
        private System.Windows.Forms.GroupBox grp_WriteType;
        private System.Windows.Forms.RadioButton radio_Type_NameChg;
        private System.Windows.Forms.RadioButton radio_Type_AddNumber;
        private System.Windows.Forms.RadioButton radio_Type_No;
        private System.Windows.Forms.RadioButton radio_Type_Always;
        private System.Windows.Forms.RadioButton radio_Type_TimeStamp;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label_Overwrite;
        private System.Windows.Forms.GroupBox group_Attr;
        private System.Windows.Forms.RadioButton radio_Attr_Same;
        private System.Windows.Forms.RadioButton radio_Attr_Each;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txt_EditorPath;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txt_EditorOption;
        private System.Windows.Forms.Button btn_RefEditor;
        private System.Windows.Forms.CheckBox chk_EditorOp;
        private System.Windows.Forms.CheckBox chk_ViewerOp;
        private System.Windows.Forms.Button btn_RefViewer;
        private System.Windows.Forms.TextBox txt_ViewerOption;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txt_ViewerPath;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.CheckBox chk_Arc_ExtZip;
        private System.Windows.Forms.CheckBox chk_Arc_ExtRar;
        private System.Windows.Forms.CheckBox chk_Arc_Ext7z;
        private System.Windows.Forms.CheckBox chk_Arc_Overwrite;
        private System.Windows.Forms.CheckBox chk_Arc_MakeDir;
        private PanelEx panelEx1;
        private PanelEx panelEx2;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private PanelEx panelEx3;
        private PanelEx panelEx4;
        private PanelEx panelEx5;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.RadioButton radio_DD_Title;
        private System.Windows.Forms.RadioButton radio_DD_Center;
        private System.Windows.Forms.CheckBox chk_DefViewerUse;
        private System.Windows.Forms.Button btn_ViewerSet;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private PanelEx panelEx6;
        private System.Windows.Forms.RadioButton radio_Mv_Move;
        private System.Windows.Forms.RadioButton radio_Mv_CopyDel;
        private System.Windows.Forms.Label label11;
        private PanelEx panelEx7;
        private System.Windows.Forms.ComboBox cmb_FindTarget;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ComboBox cmb_ArcSort;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.CheckBox chk_Arc_ExtTar;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないようにしてください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btn_OK = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.txt_ViewerOption = new System.Windows.Forms.TextBox();
            this.txt_EditorOption = new System.Windows.Forms.TextBox();
            this.panelEx7 = new FilerApp.PanelEx();
            this.cmb_FindTarget = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.panelEx6 = new FilerApp.PanelEx();
            this.radio_Mv_Move = new System.Windows.Forms.RadioButton();
            this.radio_Mv_CopyDel = new System.Windows.Forms.RadioButton();
            this.label11 = new System.Windows.Forms.Label();
            this.panelEx5 = new FilerApp.PanelEx();
            this.radio_DD_Title = new System.Windows.Forms.RadioButton();
            this.label8 = new System.Windows.Forms.Label();
            this.radio_DD_Center = new System.Windows.Forms.RadioButton();
            this.panelEx4 = new FilerApp.PanelEx();
            this.label9 = new System.Windows.Forms.Label();
            this.btn_ViewerSet = new System.Windows.Forms.Button();
            this.chk_DefViewerUse = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txt_ViewerPath = new System.Windows.Forms.TextBox();
            this.btn_RefViewer = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.chk_ViewerOp = new System.Windows.Forms.CheckBox();
            this.panelEx3 = new FilerApp.PanelEx();
            this.label10 = new System.Windows.Forms.Label();
            this.txt_EditorPath = new System.Windows.Forms.TextBox();
            this.btn_RefEditor = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.chk_EditorOp = new System.Windows.Forms.CheckBox();
            this.panelEx2 = new FilerApp.PanelEx();
            this.chk_Arc_ExtTar = new System.Windows.Forms.CheckBox();
            this.cmb_ArcSort = new System.Windows.Forms.ComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.chk_Arc_Overwrite = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.chk_Arc_MakeDir = new System.Windows.Forms.CheckBox();
            this.chk_Arc_ExtZip = new System.Windows.Forms.CheckBox();
            this.chk_Arc_ExtRar = new System.Windows.Forms.CheckBox();
            this.chk_Arc_Ext7z = new System.Windows.Forms.CheckBox();
            this.panelEx1 = new FilerApp.PanelEx();
            this.label_Overwrite = new System.Windows.Forms.Label();
            this.group_Attr = new System.Windows.Forms.GroupBox();
            this.radio_Attr_Same = new System.Windows.Forms.RadioButton();
            this.radio_Attr_Each = new System.Windows.Forms.RadioButton();
            this.grp_WriteType = new System.Windows.Forms.GroupBox();
            this.radio_Type_NameChg = new System.Windows.Forms.RadioButton();
            this.radio_Type_AddNumber = new System.Windows.Forms.RadioButton();
            this.radio_Type_No = new System.Windows.Forms.RadioButton();
            this.radio_Type_Always = new System.Windows.Forms.RadioButton();
            this.radio_Type_TimeStamp = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.group_ContinueType = new System.Windows.Forms.GroupBox();
            this.radio_Mode_Same = new System.Windows.Forms.RadioButton();
            this.radio_Mode_Each = new System.Windows.Forms.RadioButton();
            this.panelEx7.SuspendLayout();
            this.panelEx6.SuspendLayout();
            this.panelEx5.SuspendLayout();
            this.panelEx4.SuspendLayout();
            this.panelEx3.SuspendLayout();
            this.panelEx2.SuspendLayout();
            this.panelEx1.SuspendLayout();
            this.group_Attr.SuspendLayout();
            this.grp_WriteType.SuspendLayout();
            this.group_ContinueType.SuspendLayout();
            this.SuspendLayout();
            // 
            // btn_OK
            // 
            this.btn_OK.Location = new System.Drawing.Point(142, 474);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(75, 23);
            this.btn_OK.TabIndex = 7;
            this.btn_OK.Text = "OK";
            this.btn_OK.UseVisualStyleBackColor = true;
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(279, 474);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 8;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            // 
            // txt_ViewerOption
            // 
            this.txt_ViewerOption.Location = new System.Drawing.Point(72, 58);
            this.txt_ViewerOption.Name = "txt_ViewerOption";
            this.txt_ViewerOption.Size = new System.Drawing.Size(240, 19);
            this.txt_ViewerOption.TabIndex = 4;
            this.toolTip1.SetToolTip(this.txt_ViewerOption, "通常は先頭にファイル名が挿入されます\r\n挿入位置を指定したい場合は、挿入したい場所に %F% と入力してください");
            // 
            // txt_EditorOption
            // 
            this.txt_EditorOption.Location = new System.Drawing.Point(72, 42);
            this.txt_EditorOption.Name = "txt_EditorOption";
            this.txt_EditorOption.Size = new System.Drawing.Size(240, 19);
            this.txt_EditorOption.TabIndex = 2;
            this.toolTip1.SetToolTip(this.txt_EditorOption, "通常は先頭にファイル名が挿入されます\r\n挿入位置を指定したい場合は、挿入したい場所に %F% と入力してください");
            // 
            // panelEx7
            // 
            this.panelEx7.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.panelEx7.Controls.Add(this.cmb_FindTarget);
            this.panelEx7.Controls.Add(this.label12);
            this.panelEx7.Location = new System.Drawing.Point(272, 422);
            this.panelEx7.Name = "panelEx7";
            this.panelEx7.Size = new System.Drawing.Size(209, 43);
            this.panelEx7.TabIndex = 6;
            this.panelEx7.TopLineOffset = 8;
            // 
            // cmb_FindTarget
            // 
            this.cmb_FindTarget.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_FindTarget.FormattingEnabled = true;
            this.cmb_FindTarget.Items.AddRange(new object[] {
            "サブフォルダ内も検索",
            "現在フォルダのみ検索",
            "前回設定で検索"});
            this.cmb_FindTarget.Location = new System.Drawing.Point(15, 18);
            this.cmb_FindTarget.Name = "cmb_FindTarget";
            this.cmb_FindTarget.Size = new System.Drawing.Size(176, 20);
            this.cmb_FindTarget.TabIndex = 0;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(4, 3);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(87, 12);
            this.label12.TabIndex = 10;
            this.label12.Text = "ファイル検索対象";
            // 
            // panelEx6
            // 
            this.panelEx6.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.panelEx6.Controls.Add(this.radio_Mv_Move);
            this.panelEx6.Controls.Add(this.radio_Mv_CopyDel);
            this.panelEx6.Controls.Add(this.label11);
            this.panelEx6.Location = new System.Drawing.Point(12, 422);
            this.panelEx6.Name = "panelEx6";
            this.panelEx6.Size = new System.Drawing.Size(242, 43);
            this.panelEx6.TabIndex = 3;
            this.panelEx6.TopLineOffset = 8;
            // 
            // radio_Mv_Move
            // 
            this.radio_Mv_Move.AutoSize = true;
            this.radio_Mv_Move.Location = new System.Drawing.Point(127, 18);
            this.radio_Mv_Move.Name = "radio_Mv_Move";
            this.radio_Mv_Move.Size = new System.Drawing.Size(71, 16);
            this.radio_Mv_Move.TabIndex = 1;
            this.radio_Mv_Move.TabStop = true;
            this.radio_Mv_Move.Text = "直接移動";
            this.radio_Mv_Move.UseVisualStyleBackColor = true;
            // 
            // radio_Mv_CopyDel
            // 
            this.radio_Mv_CopyDel.AutoSize = true;
            this.radio_Mv_CopyDel.Location = new System.Drawing.Point(18, 18);
            this.radio_Mv_CopyDel.Name = "radio_Mv_CopyDel";
            this.radio_Mv_CopyDel.Size = new System.Drawing.Size(95, 16);
            this.radio_Mv_CopyDel.TabIndex = 0;
            this.radio_Mv_CopyDel.TabStop = true;
            this.radio_Mv_CopyDel.Text = "コピー後に削除";
            this.radio_Mv_CopyDel.UseVisualStyleBackColor = true;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(4, 3);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(109, 12);
            this.label11.TabIndex = 10;
            this.label11.Text = "ファイル移動時の動作";
            // 
            // panelEx5
            // 
            this.panelEx5.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.panelEx5.Controls.Add(this.radio_DD_Title);
            this.panelEx5.Controls.Add(this.label8);
            this.panelEx5.Controls.Add(this.radio_DD_Center);
            this.panelEx5.Location = new System.Drawing.Point(272, 355);
            this.panelEx5.Name = "panelEx5";
            this.panelEx5.Size = new System.Drawing.Size(209, 61);
            this.panelEx5.TabIndex = 5;
            this.panelEx5.TopLineOffset = 8;
            // 
            // radio_DD_Title
            // 
            this.radio_DD_Title.AutoSize = true;
            this.radio_DD_Title.Location = new System.Drawing.Point(15, 39);
            this.radio_DD_Title.Name = "radio_DD_Title";
            this.radio_DD_Title.Size = new System.Drawing.Size(114, 16);
            this.radio_DD_Title.TabIndex = 1;
            this.radio_DD_Title.TabStop = true;
            this.radio_DD_Title.Text = "ウィンドウ上部中央";
            this.radio_DD_Title.UseVisualStyleBackColor = true;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(3, 3);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(146, 12);
            this.label8.TabIndex = 0;
            this.label8.Text = "ドラッグ＆ドロップ ドロップ位置";
            // 
            // radio_DD_Center
            // 
            this.radio_DD_Center.AutoSize = true;
            this.radio_DD_Center.Location = new System.Drawing.Point(15, 20);
            this.radio_DD_Center.Name = "radio_DD_Center";
            this.radio_DD_Center.Size = new System.Drawing.Size(90, 16);
            this.radio_DD_Center.TabIndex = 0;
            this.radio_DD_Center.TabStop = true;
            this.radio_DD_Center.Text = "ウィンドウ中央";
            this.radio_DD_Center.UseVisualStyleBackColor = true;
            // 
            // panelEx4
            // 
            this.panelEx4.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.panelEx4.Controls.Add(this.label9);
            this.panelEx4.Controls.Add(this.btn_ViewerSet);
            this.panelEx4.Controls.Add(this.chk_DefViewerUse);
            this.panelEx4.Controls.Add(this.label5);
            this.panelEx4.Controls.Add(this.txt_ViewerPath);
            this.panelEx4.Controls.Add(this.btn_RefViewer);
            this.panelEx4.Controls.Add(this.label4);
            this.panelEx4.Controls.Add(this.txt_ViewerOption);
            this.panelEx4.Controls.Add(this.chk_ViewerOp);
            this.panelEx4.Location = new System.Drawing.Point(12, 4);
            this.panelEx4.Name = "panelEx4";
            this.panelEx4.Size = new System.Drawing.Size(469, 84);
            this.panelEx4.TabIndex = 0;
            this.panelEx4.TopLineOffset = 8;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(7, 40);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(59, 12);
            this.label9.TabIndex = 23;
            this.label9.Text = "ビューワパス";
            // 
            // btn_ViewerSet
            // 
            this.btn_ViewerSet.Location = new System.Drawing.Point(130, 12);
            this.btn_ViewerSet.Name = "btn_ViewerSet";
            this.btn_ViewerSet.Size = new System.Drawing.Size(98, 23);
            this.btn_ViewerSet.TabIndex = 1;
            this.btn_ViewerSet.Text = "内蔵ビューワ設定";
            this.btn_ViewerSet.UseVisualStyleBackColor = true;
            this.btn_ViewerSet.Click += new System.EventHandler(this.btn_ViewerSet_Click);
            // 
            // chk_DefViewerUse
            // 
            this.chk_DefViewerUse.AutoSize = true;
            this.chk_DefViewerUse.Location = new System.Drawing.Point(9, 18);
            this.chk_DefViewerUse.Name = "chk_DefViewerUse";
            this.chk_DefViewerUse.Size = new System.Drawing.Size(111, 16);
            this.chk_DefViewerUse.TabIndex = 0;
            this.chk_DefViewerUse.Text = "内蔵ビューワを使う";
            this.chk_DefViewerUse.UseVisualStyleBackColor = true;
            this.chk_DefViewerUse.CheckedChanged += new System.EventHandler(this.chk_DefViewerUse_CheckedChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(4, 3);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(108, 12);
            this.label5.TabIndex = 15;
            this.label5.Text = "デフォルトビューワ設定";
            // 
            // txt_ViewerPath
            // 
            this.txt_ViewerPath.Location = new System.Drawing.Point(72, 37);
            this.txt_ViewerPath.Name = "txt_ViewerPath";
            this.txt_ViewerPath.Size = new System.Drawing.Size(347, 19);
            this.txt_ViewerPath.TabIndex = 2;
            // 
            // btn_RefViewer
            // 
            this.btn_RefViewer.Location = new System.Drawing.Point(422, 35);
            this.btn_RefViewer.Name = "btn_RefViewer";
            this.btn_RefViewer.Size = new System.Drawing.Size(41, 23);
            this.btn_RefViewer.TabIndex = 3;
            this.btn_RefViewer.Text = "参照";
            this.btn_RefViewer.UseVisualStyleBackColor = true;
            this.btn_RefViewer.Click += new System.EventHandler(this.btn_RefViewer_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(7, 61);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(48, 12);
            this.label4.TabIndex = 17;
            this.label4.Text = "オプション";
            // 
            // chk_ViewerOp
            // 
            this.chk_ViewerOp.AutoSize = true;
            this.chk_ViewerOp.Location = new System.Drawing.Point(318, 60);
            this.chk_ViewerOp.Name = "chk_ViewerOp";
            this.chk_ViewerOp.Size = new System.Drawing.Size(145, 16);
            this.chk_ViewerOp.TabIndex = 5;
            this.chk_ViewerOp.Text = "実行時にオプションを確認";
            this.chk_ViewerOp.UseVisualStyleBackColor = true;
            // 
            // panelEx3
            // 
            this.panelEx3.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.panelEx3.Controls.Add(this.label10);
            this.panelEx3.Controls.Add(this.txt_EditorPath);
            this.panelEx3.Controls.Add(this.btn_RefEditor);
            this.panelEx3.Controls.Add(this.label2);
            this.panelEx3.Controls.Add(this.label3);
            this.panelEx3.Controls.Add(this.txt_EditorOption);
            this.panelEx3.Controls.Add(this.chk_EditorOp);
            this.panelEx3.Location = new System.Drawing.Point(12, 94);
            this.panelEx3.Name = "panelEx3";
            this.panelEx3.Size = new System.Drawing.Size(469, 69);
            this.panelEx3.TabIndex = 1;
            this.panelEx3.TopLineOffset = 8;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(7, 23);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(58, 12);
            this.label10.TabIndex = 24;
            this.label10.Text = "エディタパス";
            // 
            // txt_EditorPath
            // 
            this.txt_EditorPath.Location = new System.Drawing.Point(72, 20);
            this.txt_EditorPath.Name = "txt_EditorPath";
            this.txt_EditorPath.Size = new System.Drawing.Size(347, 19);
            this.txt_EditorPath.TabIndex = 0;
            // 
            // btn_RefEditor
            // 
            this.btn_RefEditor.Location = new System.Drawing.Point(422, 18);
            this.btn_RefEditor.Name = "btn_RefEditor";
            this.btn_RefEditor.Size = new System.Drawing.Size(41, 23);
            this.btn_RefEditor.TabIndex = 1;
            this.btn_RefEditor.Text = "参照";
            this.btn_RefEditor.UseVisualStyleBackColor = true;
            this.btn_RefEditor.Click += new System.EventHandler(this.btn_RefEditor_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(7, 5);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(107, 12);
            this.label2.TabIndex = 9;
            this.label2.Text = "デフォルトエディタ設定";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(7, 45);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(48, 12);
            this.label3.TabIndex = 11;
            this.label3.Text = "オプション";
            // 
            // chk_EditorOp
            // 
            this.chk_EditorOp.AutoSize = true;
            this.chk_EditorOp.Location = new System.Drawing.Point(318, 44);
            this.chk_EditorOp.Name = "chk_EditorOp";
            this.chk_EditorOp.Size = new System.Drawing.Size(145, 16);
            this.chk_EditorOp.TabIndex = 3;
            this.chk_EditorOp.Text = "実行時にオプションを確認";
            this.chk_EditorOp.UseVisualStyleBackColor = true;
            // 
            // panelEx2
            // 
            this.panelEx2.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.panelEx2.Controls.Add(this.chk_Arc_ExtTar);
            this.panelEx2.Controls.Add(this.cmb_ArcSort);
            this.panelEx2.Controls.Add(this.label13);
            this.panelEx2.Controls.Add(this.label7);
            this.panelEx2.Controls.Add(this.chk_Arc_Overwrite);
            this.panelEx2.Controls.Add(this.label6);
            this.panelEx2.Controls.Add(this.chk_Arc_MakeDir);
            this.panelEx2.Controls.Add(this.chk_Arc_ExtZip);
            this.panelEx2.Controls.Add(this.chk_Arc_ExtRar);
            this.panelEx2.Controls.Add(this.chk_Arc_Ext7z);
            this.panelEx2.Location = new System.Drawing.Point(272, 169);
            this.panelEx2.Name = "panelEx2";
            this.panelEx2.Size = new System.Drawing.Size(209, 180);
            this.panelEx2.TabIndex = 4;
            this.panelEx2.TopLineOffset = 8;
            // 
            // chk_Arc_ExtTar
            // 
            this.chk_Arc_ExtTar.AutoSize = true;
            this.chk_Arc_ExtTar.Location = new System.Drawing.Point(107, 23);
            this.chk_Arc_ExtTar.Name = "chk_Arc_ExtTar";
            this.chk_Arc_ExtTar.Size = new System.Drawing.Size(84, 16);
            this.chk_Arc_ExtTar.TabIndex = 31;
            this.chk_Arc_ExtTar.Text = "TAR (.TAR)";
            this.chk_Arc_ExtTar.UseVisualStyleBackColor = true;
            // 
            // cmb_ArcSort
            // 
            this.cmb_ArcSort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_ArcSort.FormattingEnabled = true;
            this.cmb_ArcSort.Items.AddRange(new object[] {
            "格納順",
            "PATH名順",
            "Dir→File名順"});
            this.cmb_ArcSort.Location = new System.Drawing.Point(15, 154);
            this.cmb_ArcSort.Name = "cmb_ArcSort";
            this.cmb_ArcSort.Size = new System.Drawing.Size(176, 20);
            this.cmb_ArcSort.TabIndex = 30;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(3, 139);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(75, 12);
            this.label13.TabIndex = 29;
            this.label13.Text = "ファイル表示順";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(3, 84);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(89, 12);
            this.label7.TabIndex = 28;
            this.label7.Text = "解凍時動作設定";
            // 
            // chk_Arc_Overwrite
            // 
            this.chk_Arc_Overwrite.AutoSize = true;
            this.chk_Arc_Overwrite.Location = new System.Drawing.Point(15, 118);
            this.chk_Arc_Overwrite.Name = "chk_Arc_Overwrite";
            this.chk_Arc_Overwrite.Size = new System.Drawing.Size(124, 16);
            this.chk_Arc_Overwrite.TabIndex = 4;
            this.chk_Arc_Overwrite.Text = "既存ファイルを上書き";
            this.chk_Arc_Overwrite.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(3, 5);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(146, 12);
            this.label6.TabIndex = 10;
            this.label6.Text = "内蔵圧縮ファイルビューワ設定";
            // 
            // chk_Arc_MakeDir
            // 
            this.chk_Arc_MakeDir.AutoSize = true;
            this.chk_Arc_MakeDir.Location = new System.Drawing.Point(15, 100);
            this.chk_Arc_MakeDir.Name = "chk_Arc_MakeDir";
            this.chk_Arc_MakeDir.Size = new System.Drawing.Size(104, 16);
            this.chk_Arc_MakeDir.TabIndex = 3;
            this.chk_Arc_MakeDir.Text = "相対Pathも復元";
            this.chk_Arc_MakeDir.UseVisualStyleBackColor = true;
            // 
            // chk_Arc_ExtZip
            // 
            this.chk_Arc_ExtZip.AutoSize = true;
            this.chk_Arc_ExtZip.Location = new System.Drawing.Point(15, 23);
            this.chk_Arc_ExtZip.Name = "chk_Arc_ExtZip";
            this.chk_Arc_ExtZip.Size = new System.Drawing.Size(72, 16);
            this.chk_Arc_ExtZip.TabIndex = 0;
            this.chk_Arc_ExtZip.Text = "ZIP (.ZIP)";
            this.chk_Arc_ExtZip.UseVisualStyleBackColor = true;
            // 
            // chk_Arc_ExtRar
            // 
            this.chk_Arc_ExtRar.AutoSize = true;
            this.chk_Arc_ExtRar.Location = new System.Drawing.Point(15, 42);
            this.chk_Arc_ExtRar.Name = "chk_Arc_ExtRar";
            this.chk_Arc_ExtRar.Size = new System.Drawing.Size(86, 16);
            this.chk_Arc_ExtRar.TabIndex = 1;
            this.chk_Arc_ExtRar.Text = "RAR (.RAR)";
            this.chk_Arc_ExtRar.UseVisualStyleBackColor = true;
            // 
            // chk_Arc_Ext7z
            // 
            this.chk_Arc_Ext7z.AutoSize = true;
            this.chk_Arc_Ext7z.Location = new System.Drawing.Point(15, 60);
            this.chk_Arc_Ext7z.Name = "chk_Arc_Ext7z";
            this.chk_Arc_Ext7z.Size = new System.Drawing.Size(73, 16);
            this.chk_Arc_Ext7z.TabIndex = 2;
            this.chk_Arc_Ext7z.Text = "7Zip (.7Z)";
            this.chk_Arc_Ext7z.UseVisualStyleBackColor = true;
            // 
            // panelEx1
            // 
            this.panelEx1.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.panelEx1.Controls.Add(this.label_Overwrite);
            this.panelEx1.Controls.Add(this.group_Attr);
            this.panelEx1.Controls.Add(this.grp_WriteType);
            this.panelEx1.Controls.Add(this.group_ContinueType);
            this.panelEx1.Location = new System.Drawing.Point(12, 169);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(242, 247);
            this.panelEx1.TabIndex = 2;
            this.panelEx1.TopLineOffset = 8;
            // 
            // label_Overwrite
            // 
            this.label_Overwrite.AutoSize = true;
            this.label_Overwrite.Location = new System.Drawing.Point(4, 4);
            this.label_Overwrite.Name = "label_Overwrite";
            this.label_Overwrite.Size = new System.Drawing.Size(162, 12);
            this.label_Overwrite.TabIndex = 8;
            this.label_Overwrite.Text = "ファイル上書き時のデフォルト設定";
            // 
            // group_Attr
            // 
            this.group_Attr.Controls.Add(this.radio_Attr_Same);
            this.group_Attr.Controls.Add(this.radio_Attr_Each);
            this.group_Attr.Location = new System.Drawing.Point(9, 201);
            this.group_Attr.Name = "group_Attr";
            this.group_Attr.Size = new System.Drawing.Size(219, 38);
            this.group_Attr.TabIndex = 2;
            this.group_Attr.TabStop = false;
            this.group_Attr.Text = "コピー先が上書き禁止の場合";
            // 
            // radio_Attr_Same
            // 
            this.radio_Attr_Same.AutoSize = true;
            this.radio_Attr_Same.Location = new System.Drawing.Point(118, 16);
            this.radio_Attr_Same.Name = "radio_Attr_Same";
            this.radio_Attr_Same.Size = new System.Drawing.Size(71, 16);
            this.radio_Attr_Same.TabIndex = 1;
            this.radio_Attr_Same.TabStop = true;
            this.radio_Attr_Same.Text = "強制実行";
            this.radio_Attr_Same.UseVisualStyleBackColor = true;
            // 
            // radio_Attr_Each
            // 
            this.radio_Attr_Each.AutoSize = true;
            this.radio_Attr_Each.Location = new System.Drawing.Point(11, 16);
            this.radio_Attr_Each.Name = "radio_Attr_Each";
            this.radio_Attr_Each.Size = new System.Drawing.Size(66, 16);
            this.radio_Attr_Each.TabIndex = 0;
            this.radio_Attr_Each.TabStop = true;
            this.radio_Attr_Each.Text = "確認する";
            this.radio_Attr_Each.UseVisualStyleBackColor = true;
            // 
            // grp_WriteType
            // 
            this.grp_WriteType.Controls.Add(this.radio_Type_NameChg);
            this.grp_WriteType.Controls.Add(this.radio_Type_AddNumber);
            this.grp_WriteType.Controls.Add(this.radio_Type_No);
            this.grp_WriteType.Controls.Add(this.radio_Type_Always);
            this.grp_WriteType.Controls.Add(this.radio_Type_TimeStamp);
            this.grp_WriteType.Controls.Add(this.label1);
            this.grp_WriteType.Location = new System.Drawing.Point(9, 24);
            this.grp_WriteType.Name = "grp_WriteType";
            this.grp_WriteType.Size = new System.Drawing.Size(219, 115);
            this.grp_WriteType.TabIndex = 0;
            this.grp_WriteType.TabStop = false;
            this.grp_WriteType.Text = "上書き方法";
            // 
            // radio_Type_NameChg
            // 
            this.radio_Type_NameChg.AutoSize = true;
            this.radio_Type_NameChg.Location = new System.Drawing.Point(25, 68);
            this.radio_Type_NameChg.Name = "radio_Type_NameChg";
            this.radio_Type_NameChg.Size = new System.Drawing.Size(71, 16);
            this.radio_Type_NameChg.TabIndex = 3;
            this.radio_Type_NameChg.TabStop = true;
            this.radio_Type_NameChg.Text = "名前指定";
            this.radio_Type_NameChg.UseVisualStyleBackColor = true;
            // 
            // radio_Type_AddNumber
            // 
            this.radio_Type_AddNumber.AutoSize = true;
            this.radio_Type_AddNumber.Location = new System.Drawing.Point(101, 68);
            this.radio_Type_AddNumber.Name = "radio_Type_AddNumber";
            this.radio_Type_AddNumber.Size = new System.Drawing.Size(95, 16);
            this.radio_Type_AddNumber.TabIndex = 4;
            this.radio_Type_AddNumber.TabStop = true;
            this.radio_Type_AddNumber.Text = "自動番号付番";
            this.radio_Type_AddNumber.UseVisualStyleBackColor = true;
            // 
            // radio_Type_No
            // 
            this.radio_Type_No.AutoSize = true;
            this.radio_Type_No.Location = new System.Drawing.Point(11, 94);
            this.radio_Type_No.Name = "radio_Type_No";
            this.radio_Type_No.Size = new System.Drawing.Size(85, 16);
            this.radio_Type_No.TabIndex = 5;
            this.radio_Type_No.TabStop = true;
            this.radio_Type_No.Text = "上書きしない";
            this.radio_Type_No.UseVisualStyleBackColor = true;
            // 
            // radio_Type_Always
            // 
            this.radio_Type_Always.AutoSize = true;
            this.radio_Type_Always.Location = new System.Drawing.Point(11, 33);
            this.radio_Type_Always.Name = "radio_Type_Always";
            this.radio_Type_Always.Size = new System.Drawing.Size(77, 16);
            this.radio_Type_Always.TabIndex = 1;
            this.radio_Type_Always.TabStop = true;
            this.radio_Type_Always.Text = "常に上書き";
            this.radio_Type_Always.UseVisualStyleBackColor = true;
            // 
            // radio_Type_TimeStamp
            // 
            this.radio_Type_TimeStamp.AutoSize = true;
            this.radio_Type_TimeStamp.Location = new System.Drawing.Point(11, 16);
            this.radio_Type_TimeStamp.Name = "radio_Type_TimeStamp";
            this.radio_Type_TimeStamp.Size = new System.Drawing.Size(119, 16);
            this.radio_Type_TimeStamp.TabIndex = 0;
            this.radio_Type_TimeStamp.TabStop = true;
            this.radio_Type_TimeStamp.Text = "新しいファイルを残す";
            this.radio_Type_TimeStamp.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label1.Location = new System.Drawing.Point(9, 49);
            this.label1.Name = "label1";
            this.label1.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.label1.Size = new System.Drawing.Size(195, 41);
            this.label1.TabIndex = 2;
            this.label1.Text = "名前を変えてコピー";
            // 
            // group_ContinueType
            // 
            this.group_ContinueType.Controls.Add(this.radio_Mode_Same);
            this.group_ContinueType.Controls.Add(this.radio_Mode_Each);
            this.group_ContinueType.Location = new System.Drawing.Point(9, 149);
            this.group_ContinueType.Name = "group_ContinueType";
            this.group_ContinueType.Size = new System.Drawing.Size(219, 38);
            this.group_ContinueType.TabIndex = 1;
            this.group_ContinueType.TabStop = false;
            this.group_ContinueType.Text = "残ファイルの処理";
            // 
            // radio_Mode_Same
            // 
            this.radio_Mode_Same.AutoSize = true;
            this.radio_Mode_Same.Location = new System.Drawing.Point(118, 15);
            this.radio_Mode_Same.Name = "radio_Mode_Same";
            this.radio_Mode_Same.Size = new System.Drawing.Size(83, 16);
            this.radio_Mode_Same.TabIndex = 1;
            this.radio_Mode_Same.TabStop = true;
            this.radio_Mode_Same.Text = "以降同設定";
            this.radio_Mode_Same.UseVisualStyleBackColor = true;
            // 
            // radio_Mode_Each
            // 
            this.radio_Mode_Each.AutoSize = true;
            this.radio_Mode_Each.Location = new System.Drawing.Point(11, 15);
            this.radio_Mode_Each.Name = "radio_Mode_Each";
            this.radio_Mode_Each.Size = new System.Drawing.Size(93, 16);
            this.radio_Mode_Each.TabIndex = 0;
            this.radio_Mode_Each.TabStop = true;
            this.radio_Mode_Each.Text = "ファイル毎指定";
            this.radio_Mode_Each.UseVisualStyleBackColor = true;
            // 
            // Form_AppSetting
            // 
            this.AcceptButton = this.btn_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(496, 505);
            this.ControlBox = false;
            this.Controls.Add(this.panelEx7);
            this.Controls.Add(this.panelEx6);
            this.Controls.Add(this.panelEx5);
            this.Controls.Add(this.panelEx4);
            this.Controls.Add(this.panelEx3);
            this.Controls.Add(this.panelEx2);
            this.Controls.Add(this.panelEx1);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_OK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "Form_AppSetting";
            this.Padding = new System.Windows.Forms.Padding(0, 0, 12, 5);
            this.ShowInTaskbar = false;
            this.Text = "基本設定";
            this.panelEx7.ResumeLayout(false);
            this.panelEx7.PerformLayout();
            this.panelEx6.ResumeLayout(false);
            this.panelEx6.PerformLayout();
            this.panelEx5.ResumeLayout(false);
            this.panelEx5.PerformLayout();
            this.panelEx4.ResumeLayout(false);
            this.panelEx4.PerformLayout();
            this.panelEx3.ResumeLayout(false);
            this.panelEx3.PerformLayout();
            this.panelEx2.ResumeLayout(false);
            this.panelEx2.PerformLayout();
            this.panelEx1.ResumeLayout(false);
            this.panelEx1.PerformLayout();
            this.group_Attr.ResumeLayout(false);
            this.group_Attr.PerformLayout();
            this.grp_WriteType.ResumeLayout(false);
            this.grp_WriteType.PerformLayout();
            this.group_ContinueType.ResumeLayout(false);
            this.group_ContinueType.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
