/*
 * Two dialogs work together to search for files and folders. Form_SearchFiles collects the search
 * text, the target kind and the subfolder flag, and the caller reads them through getResult after
 * the dialog closes. Form_SearchFilesExec takes those conditions and, once it is first shown,
 * walks the directory tree on a background task. Matches are appended to the list the caller
 * passed in, and each progress update is sent to the UI thread with Invoke. The Cancel button sets
 * a flag that the walk checks before each folder, and when the walk ends the form closes with OK
 * or Cancel.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace FilerApp
{
	public partial class Form_SearchFiles : DpiChangeableForm {
		AppSetting aSet = AppSetting.instance;
		private HistFindFile histFindFile = HistFindFile.instance;

		// 他フォームに渡す返却値
		private string rTxt = "";
		/// <summary>
		/// These keep their defaults, an empty string and false, unless OK is pressed with
		/// non-empty text.
		/// </summary>
		private bool rUseSub; // サブフォルダを使うかどうか

		public Form_SearchFiles(string path) {
			InitializeComponent();
			initDPI(Owner);

            Text = "ファイル検索 : " + path;

            // ファイル名検索履歴読込
            cmb_FindText.Items.AddRange(histFindFile.Get().ToArray());

			cmb_FindPos.SelectedIndex = 0;

			// 設定に従ってサブフォルダを使うかどうかのチェックボックスを有効にする
			switch (aSet.FindTargetSetting) {
				case Def.FIND_SUBFOLDER: // 常に有効
					chk_subFolder.Checked = true;
					break;
				case Def.FIND_CURFOLDER: // 常に無効
					chk_subFolder.Checked = false;
					break;
				default:
					chk_subFolder.Checked = aSet.FindTargetPreSetting;
					break;
			}
		}
		
		// キーダウン
		private void cmb_FindTarget_KeyDown(object sender, KeyEventArgs e){
			// Down opens the history dropdown only when the history has entries and the list is
			// closed; marking the key handled keeps the combo from acting on the key itself.
			if (e.KeyCode == Keys.Down) {
				if (histFindFile.count > 0 && !cmb_FindText.DroppedDown) {
					cmb_FindText.DroppedDown = true;
					
					e.Handled = true;
					return;
				}
			// 候補が表示されているとき上キー以外を押したら候補を消す。
			} else if (cmb_FindText.DroppedDown && e.KeyCode != Keys.Up) {
				cmb_FindText.DroppedDown = false;
				cmb_FindText.SelectionStart = cmb_FindText.Text.Length;
				
				e.Handled = true;
				e.SuppressKeyPress = true;
			}
		}
		// OKClick
		private void btn_ok_Click(object sender, EventArgs e) {
			// 文字列入力されていない場合はCancel(ボタンは押せないハズですが・・・)
			if (cmb_FindText.Text.Length == 0) {
				// An empty search text ends the dialog as Cancel.
				DialogResult = DialogResult.Cancel;

			} else {
				rTxt = cmb_FindText.Text;
				rUseSub = chk_subFolder.Checked;
				DialogResult = DialogResult.OK;
			}
			// フォームを閉じる
			Close();
		}

		public void getResult(
			out string resultText, out int findTarget, out bool isUseSubFolder) {
			resultText = rTxt; 
			// The target is read from the combo at call time, not stored when OK is pressed.
			findTarget = cmb_FindPos.SelectedIndex;
			isUseSubFolder = rUseSub;
		}
	}

	//  別スレッドでのファイル検索(キャンセル機能付)
	//  並列処理で高速化することも可能ですが、並列化をオンオフする方法が見つからないので・・・
	public partial class Form_SearchFilesExec : DpiChangeableForm {

		private bool isCancel = false;

		// 検索条件
		private string startDir;
		private string searchText;
		private int searchTarget;
		private bool isUseSubFolder;
		private FileWindowInfo fileWindowInfo;
		private List<FileSystemInfo> foundList;

		private int checkdDirNum = 0;

		public Form_SearchFilesExec(
			string startDir,
			string searchText,
			int searchTarget,
			bool isUseSubFolder,
			ref List<FileSystemInfo> output,
			FileWindowInfo fi
		) {
			InitializeComponent();
			MaximizeBox = false;
			initDPI(Owner);

			this.startDir = startDir;
			// The text is wrapped so that it matches anywhere in a name; for example "abc" becomes
			// "*abc*".
			this.searchText = "*" + searchText + "*";
			this.searchTarget = searchTarget;
			this.isUseSubFolder = isUseSubFolder;
			this.foundList = output;
			this.fileWindowInfo = fi;

			this.label_BaseDir.Text = "検索対象フォルダ：" + startDir;
			this.label_OngoingDir.Text = "検索中フォルダ　：" + startDir;
			this.label_FoundNum.Visible = false;

		}
		
		// 初回表示
		private void Form_SearchFiles_Shown(object sender, EventArgs e) {
			this.MaximumSize = this.Size; // 画面サイズ固定

			DirectoryInfo baseDi = new DirectoryInfo(startDir);
			// ディレクトリが無くなってしまった場合は何もしない
			if (!baseDi.Exists) {
				Form_MsgBox.Show(this, startDir + "が存在しません", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				DialogResult = DialogResult.Cancel;
				Close();
				return;
			}
			// The walk runs off the UI thread so the window stays responsive and Cancel clicks can
			// be handled.
			Task.Run(() => {
				// UIスレッドとは別のスレッドで検索スタート
				SearchExec(baseDi);
			});
		}

		// キャンセルボタン
		private void btn_C_Click(object sender, EventArgs e) {
			// キャンセル
			isCancel = true;
			btn_C.Text = "停止中...";
			btn_C.Enabled = false;
		}

		// ファイル検索実行
		private void SearchExec(DirectoryInfo di) {
			// 再帰呼び出しです。
			
			SearchExecSub(di);

			// Controls and Close must be used on the UI thread; this runs once the whole walk has
			// finished, whether it was cancelled or not.
			this.Invoke(new MethodInvoker(() => {
				updateUI_Exit();
			}));
		}

		// ファイル検索サブプロシージャ
		private void SearchExecSub(DirectoryInfo di) {
			// キャンセル
			if (isCancel) {
				return;
			}
			// Counts every folder visited; the count is shown as the number after the slash in the
			// progress text.
			checkdDirNum++;
			this.Invoke(new MethodInvoker(()=>{
				updateUI_OngoingDir(di);
				
			}));
			
			// 検索対象をリストに追加
			// アクセス制限がない場所から探したほうが速い!!
			// アクセス権をエラーにしないようにチェックも行うと処理速度が激遅となる。
			// 別スレで検索しているのでキャンセルも効くようにしてあるのでエラーにはならない。
			
			try{
				// Within each folder, the matching folders are added before the matching files,
				// and each group is sorted by name.
				if (searchTarget == Def.FIND_TGT_FD || searchTarget == Def.FIND_TGT_D) {
					foundList.AddRange(di.GetDirectories(searchText).OrderBy(a => a.Name));
				}
				if (searchTarget == Def.FIND_TGT_FD || searchTarget == Def.FIND_TGT_F) {
					foundList.AddRange(di.GetFiles(searchText).OrderBy(a=>a.Name));
				}
			}catch{ // 権限エラーなどが出た場合はスキップする。
				// If listing fails, this folder's subfolders are not searched either.
				return;
			}
			
			// 以降サブフォルダ再帰読み出し　指定がなければ何もしない
			if (!isUseSubFolder)return;
			
			List<DirectoryInfo> subDirs;
			try{
				// This listing has no pattern, so every subfolder is collected for recursion, not
				// only the matching ones.
				subDirs = di.GetDirectories().OrderBy(a=>a.Name).ToList();
			}catch{ // 検索中に消えたり読めなくなった場合はスキップする。
				return;
			}
			foreach (DirectoryInfo val in subDirs){
				// キャンセル
				if (isCancel) {
					break;
				}
				// ジャンクションだったらスキップ
				if (val.Attributes.HasFlag(FileAttributes.ReparsePoint)){
					continue;
				}
				SearchExecSub(val);
			}
			subDirs.Clear();
		}
		
		// 検索中フォルダごとにUI更新
		private void updateUI_OngoingDir(DirectoryInfo di) {
			// Shows the path relative to the start folder; for a start of C:\a and a current
			// folder of C:\a\b, the text shows \b, and for the start folder itself it is empty.
			this.label_OngoingDir.Text = "検索中フォルダ　：" + di.FullName.Substring(startDir.Length);
			this.label_FoundNum.Text = "検出数 = " + foundList.Count +" / " + checkdDirNum;
			this.label_FoundNum.Visible = true;	
			
			fileWindowInfo.updateSearchResult();
		}
		private void updateUI_Exit(){
			fileWindowInfo.updateSearchResult();
			
			// 結果返し
			if (isCancel) {
				// Results already added to the list remain there when the search ends as Cancel.
				DialogResult = DialogResult.Cancel;
			} else {
				DialogResult = DialogResult.OK;
			}
			Close();
		}
	}
}
