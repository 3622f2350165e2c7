/*
 * Shows the application's general settings in a modal dialog and copies them between the shared
 * AppSetting instance and the controls built in InitializeComponent. The constructor loads every
 * value into the controls, mapping Def constants onto radio buttons and stored indexes onto combo
 * selections. btn_OK_Click maps them back the same way and then closes with DialogResult.OK.
 * Nothing is written to the settings before OK, so the Cancel button, which carries
 * DialogResult.Cancel, leaves them unchanged. The two browse handlers fill the editor and viewer
 * path boxes from a file picker, and the built-in viewer checkbox switches which viewer controls
 * can be used.
 */
#nullable disable
using System;
using System.IO;
using System.Windows.Forms;

namespace FilerApp
{
    public partial class Form_AppSetting : DpiChangeableForm
    {
        /// <summary>
        /// Refers to the shared settings object itself, so the assignments in btn_OK_Click change
        /// the live settings at once for any code reading AppSetting.instance.
        /// </summary>
        AppSetting aSet = AppSetting.instance;
        public Form_AppSetting()
        {
            // Must run first, because it creates the controls and wires
            // chk_DefViewerUse_CheckedChanged, which the checkbox assignment below relies on.
            InitializeComponent();
            this.MaximizeBox = false;
            initDPI(this.Owner);
            // The checkbox starts unchecked. Setting it to true raises CheckedChanged, which
            // disables the external viewer path, option, browse and confirm controls. Setting it
            // to false raises nothing, so those controls stay enabled as designed.
            chk_DefViewerUse.Checked = aSet.isUseDefViewer;
            // Sets the built-in viewer settings button explicitly because the handler does not run
            // in the false case; in the true case this repeats what the handler already did.
            if (chk_DefViewerUse.Checked)
            {
                btn_ViewerSet.Enabled = true;
            }
            else
            {
                btn_ViewerSet.Enabled = false;
            }
            txt_ViewerPath.Text = aSet.ViewerPath;
            txt_ViewerOption.Text = aSet.ViewerOption;
            chk_ViewerOp.Checked = aSet.isVierwerOpEdit;
            txt_EditorPath.Text = aSet.EditorPath;
            txt_EditorOption.Text = aSet.EditorOption;
            chk_EditorOp.Checked = aSet.isEditorOpEdit;
            // An OverWriteType matching none of the five constants falls back to the timestamp
            // option, so one radio in the group is always checked and btn_OK_Click always finds a
            // match.
            switch (aSet.OverWriteType)
            {
                case Def.OVERWRITE_TYPE_TIMESTAMP:
                    radio_Type_TimeStamp.Checked = true;
                    break;
                case Def.OVERWRITE_TYPE_ALWAYS:
                    radio_Type_Always.Checked = true;
                    break;
                case Def.OVERWRITE_TYPE_FROM_RENAME:
                    radio_Type_NameChg.Checked = true;
                    break;
                case Def.OVERWRITE_TYPE_FROM_NUMBER:
                    radio_Type_AddNumber.Checked = true;
                    break;
                case Def.OVERWRITE_TYPE_NO:
                    radio_Type_No.Checked = true;
                    break;
                default:
                    radio_Type_TimeStamp.Checked = true;
                    break;
            }
            // An unknown mode value shows as per-file choice, the same as OVERWRITE_MODE_EACH.
            switch (aSet.OverWriteMode)
            {
                case Def.OVERWRITE_MODE_SAME:
                    {
                        radio_Mode_Same.Checked = true;
                        break;
                    }
                case Def.OVERWRITE_MODE_EACH:
                    {
                        radio_Mode_Each.Checked = true;
                        break;
                    }
                default:
                    {
                        radio_Mode_Each.Checked = true;
                        break;
                    }
            }

            // An unknown attribute value likewise shows as confirm each time, the same as
            // OVERWRITE_ATTR_EACH.
            switch (aSet.OverWriteAttr)
            {
                case Def.OVERWRITE_ATTR_SAME:
                    {
                        radio_Attr_Same.Checked = true;
                        break;
                    }
                case Def.OVERWRITE_ATTR_EACH:
                    {
                        radio_Attr_Each.Checked = true;
                        break;
                    }
                default:
                    {
                        radio_Attr_Each.Checked = true;
                        break;
                    }
            }

            if (aSet.isDirectMove)
            {
                radio_Mv_Move.Checked = true;
            }
            else
            {
                radio_Mv_CopyDel.Checked = true;
            }
            chk_Arc_ExtZip.Checked = aSet.ArcExtZip;
            chk_Arc_ExtRar.Checked = aSet.ArcExtRar;
            chk_Arc_Ext7z.Checked = aSet.ArcExt7z;
            chk_Arc_ExtTar.Checked = aSet.ArcExtTar;
            chk_Arc_MakeDir.Checked = aSet.ArcMakeDir;
            chk_Arc_Overwrite.Checked = aSet.ArcOverwrite;
            // ComboBox.SelectedIndex accepts only -1 through Count - 1, which is -1 to 2 for the
            // three sort entries; any other stored value makes this assignment throw.
            cmb_ArcSort.SelectedIndex = aSet.ArcSortType;
            // Any value other than the center constant selects the title option, so after OK an
            // unrecognised stored value is saved back as DRAGDROP_TARGET_TITLE.
            if (aSet.DropTargetPos == Def.DRAGDROP_TARGET_CENTER)
            {
                radio_DD_Center.Checked = true;
            }
            else
            {
                radio_DD_Title.Checked = true;
            }
            // The same range rule as the sort combo applies: 0 to 2 for its three entries, or -1.
            cmb_FindTarget.SelectedIndex = aSet.FindTargetSetting;
        }

        /// <summary>
        /// Writes every control back onto aSet, then closes with DialogResult.OK so the caller of
        /// ShowDialog can tell that the settings were applied.
        /// </summary>
        private void btn_OK_Click(object sender, EventArgs e)
        {
            aSet.isUseDefViewer = chk_DefViewerUse.Checked;
            aSet.ViewerPath = txt_ViewerPath.Text;
            aSet.ViewerOption = txt_ViewerOption.Text;
            aSet.isVierwerOpEdit = chk_ViewerOp.Checked;
            aSet.EditorPath = txt_EditorPath.Text;
            aSet.EditorOption = txt_EditorOption.Text;
            aSet.isEditorOpEdit = chk_EditorOp.Checked;

            // The order of this chain does not matter because the five radios share one group box
            // and only one can be checked; if none were checked, OverWriteType would keep its old
            // value.
            if (radio_Type_TimeStamp.Checked)
            {
                aSet.OverWriteType = Def.OVERWRITE_TYPE_TIMESTAMP;
            }
            else if (radio_Type_Always.Checked)
            {
                aSet.OverWriteType = Def.OVERWRITE_TYPE_ALWAYS;
            }
            else if (radio_Type_No.Checked)
            {
                aSet.OverWriteType = Def.OVERWRITE_TYPE_NO;
            }
            else if (radio_Type_NameChg.Checked)
            {
                aSet.OverWriteType = Def.OVERWRITE_TYPE_FROM_RENAME;
            }
            else if (radio_Type_AddNumber.Checked)
            {
                aSet.OverWriteType = Def.OVERWRITE_TYPE_FROM_NUMBER;
            }
            if (radio_Mode_Each.Checked)
            {
                aSet.OverWriteMode = Def.OVERWRITE_MODE_EACH;
            }
            else if (radio_Mode_Same.Checked)
            {
                aSet.OverWriteMode = Def.OVERWRITE_MODE_SAME;
            }
            if (radio_Attr_Each.Checked)
            {
                aSet.OverWriteAttr = Def.OVERWRITE_ATTR_EACH;
            }
            else if (radio_Attr_Same.Checked)
            {
                aSet.OverWriteAttr = Def.OVERWRITE_ATTR_SAME;
            }
            if (radio_Mv_Move.Checked)
            {
                aSet.isDirectMove = true;
            }
            else
            {
                aSet.isDirectMove = false;
            }
            aSet.ArcExtZip = chk_Arc_ExtZip.Checked;
            aSet.ArcExtRar = chk_Arc_ExtRar.Checked;
            aSet.ArcExt7z = chk_Arc_Ext7z.Checked;
            aSet.ArcExtTar = chk_Arc_ExtTar.Checked;
            aSet.ArcMakeDir = chk_Arc_MakeDir.Checked;
            aSet.ArcOverwrite = chk_Arc_Overwrite.Checked;
            // Stores the raw index, 0 to 2 in the order the entries were added, or -1 if nothing
            // is selected.
            aSet.ArcSortType = cmb_ArcSort.SelectedIndex;
            if (radio_DD_Center.Checked)
            {
                aSet.DropTargetPos = Def.DRAGDROP_TARGET_CENTER;
            }
            else
            {
                aSet.DropTargetPos = Def.DRAGDROP_TARGET_TITLE;
            }
            aSet.FindTargetSetting = cmb_FindTarget.SelectedIndex;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        /// <summary>
        /// Lets the user pick the editor file with the app's own item picker, which opens at C:\
        /// and is placed over this dialog's top-left corner.
        /// </summary>
        private void btn_RefEditor_Click(object sender, EventArgs e)
        {
            Form_SelectItem fSelect = new Form_SelectItem("C:\\", "ファイル選択(Shift + Enterで確定)");
            fSelect.StartPosition = FormStartPosition.Manual;
            fSelect.Top = this.Top;
            fSelect.Left = this.Left;
            var ret = fSelect.ShowDialog(this);
            // The result is read before Dispose, while the picker's state is still available, and
            // it is used only when the picker returned OK.
            var info = fSelect.getResultInfo();
            fSelect.Dispose();
            if (ret == DialogResult.OK)
            {
                // A folder selection is refused with a message, and the text box keeps its
                // previous path.
                if (info.Attributes.HasFlag(FileAttributes.Directory))
                {
                    Form_MsgBox.Show(this, "ファイルの指定が必要です", "確認", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                else
                {
                    txt_EditorPath.Text = info.FullName;
                }

            }

        }

        /// <summary>
        /// Follows the same flow as btn_RefEditor_Click but writes the chosen file into the viewer
        /// path box.
        /// </summary>
        private void btn_RefViewer_Click(object sender, EventArgs e)
        {
            Form_SelectItem fSelect = new Form_SelectItem("C:\\", "ファイル選択(Shift + Enterで確定)");
            fSelect.StartPosition = FormStartPosition.Manual;
            fSelect.Top = this.Top;
            fSelect.Left = this.Left;
            var ret = fSelect.ShowDialog(this);
            var info = fSelect.getResultInfo();
            fSelect.Dispose();
            if (ret == DialogResult.OK)
            {
                if (info.Attributes.HasFlag(FileAttributes.Directory))
                {
                    Form_MsgBox.Show(this, "ファイルの指定が必要です", "確認", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                else
                {
                    txt_ViewerPath.Text = info.FullName;
                }

            }

        }

        /// <summary>
        /// Makes the two viewer choices exclusive. With the built-in viewer on, the external viewer
        /// inputs are disabled and only its settings button can be used; with it off, the reverse
        /// holds. Disabled fields keep their text, and btn_OK_Click still saves them.
        /// </summary>
        private void chk_DefViewerUse_CheckedChanged(object sender, EventArgs e)
        {
            if (chk_DefViewerUse.Checked)
            {
                txt_ViewerPath.Enabled = false;
                txt_ViewerOption.Enabled = false;
                btn_RefViewer.Enabled = false;
                chk_ViewerOp.Enabled = false;
                btn_ViewerSet.Enabled = true;
            }
            else
            {
                txt_ViewerPath.Enabled = true;
                txt_ViewerOption.Enabled = true;
                btn_RefViewer.Enabled = true;
                chk_ViewerOp.Enabled = true;
                btn_ViewerSet.Enabled = false;
            }
        }

        /// <summary>
        /// Opens the built-in viewer settings modally over this dialog; its result is ignored here,
        /// and the form is disposed once it closes.
        /// </summary>
        private void btn_ViewerSet_Click(object sender, EventArgs e)
        {
            Form_ViewerSetting fSelect = new Form_ViewerSetting();
            fSelect.StartPosition = FormStartPosition.Manual;
            fSelect.Top = this.Top;
            fSelect.Left = this.Left;
            fSelect.ShowDialog(this);
            fSelect.Dispose();

        }
    }
}
