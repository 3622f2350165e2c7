/*
 * Runs one file operation chosen by mode on a worker task that starts when the form is first
 * shown, and then closes the form. Each constructor fills a different set of inputs, so the mode
 * has to match the constructor used: modes 1 to 4 read the from and to lists, 5 reads the archive
 * item list, file and target folder, and 6 reads the rename items and new names. The worker
 * reaches the UI through BeginInvoke for progress and through Invoke for overwrite and read-only
 * questions, which pauses it until the user answers. Cancel sets a volatile flag that the main
 * loops check before each item. Failures are counted, and only the first reason is shown in one
 * message at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace FilerApp
{
	//  ファイル操作の実行と進捗表示
	//  mode 1:コピー 2:削除 3:移動 4:ZIP作成 5:圧縮ファイルから取り出し 6:連番リネーム
	public partial class Form_CopyProgress : DpiChangeableForm {
		AppSetting aSet = AppSetting.instance;

		private int mode;
		private string curPath;
		private List<FileInfo> fromFiles;
		private List<DirectoryInfo> fromDirs;
		private List<FileInfo> toFiles;
		private List<DirectoryInfo> toDirs;
		private List<FileSystemInfo> renameItems;
		private List<string> newNames;
		private List<ArcItem> arcItems;
		private FileInfo arcFile;
		private string tDir;

		/// <summary>
		/// volatile because the Cancel button sets it on the UI thread while the worker reads it.
		/// </summary>
		private volatile bool isCancel = false;
		/// <summary>
		/// Set on the worker when the user answers Cancel to the overwrite question; finish reads
		/// it together with isCancel.
		/// </summary>
		private bool isStop = false;    // 上書き確認で中止された
		private int doneNum = 0;
		private int failNum = 0;
		private string failReason = "";

		public Form_CopyProgress(int mode, string curPath, List<FileInfo> fromFiles, List<DirectoryInfo> fromDirs, List<FileInfo> toFiles, List<DirectoryInfo> toDirs) {
			init(mode, curPath);
			this.fromFiles = fromFiles;
			this.fromDirs = fromDirs;
			this.toFiles = toFiles;
			this.toDirs = toDirs;
		}

		public Form_CopyProgress(int mode, string curPath, List<FileSystemInfo> items, List<string> newNames) {
			init(mode, curPath);
			this.renameItems = items;
			this.newNames = newNames;
		}

		public Form_CopyProgress(int mode, string curPath, List<ArcItem> items, FileInfo arcFile, string tDir) {
			init(mode, curPath);
			this.arcItems = items;
			this.arcFile = arcFile;
			this.tDir = tDir;
		}

		private void init(int mode, string curPath) {
			InitializeComponent();
			initDPI(Owner);
			this.mode = mode;
			this.curPath = curPath;
			// The array index is the mode, so entry 0 is an empty placeholder, and a mode above 6
			// throws here.
			string[] titles = { "", "コピー中", "削除中", "移動中", "ZIP作成中", "取り出し中", "名前変更中" };
			Text = titles[mode];
			label_Item.Text = "";
		}

		// 初回表示で処理開始 (UIスレッドとは別のスレッド)
		private void Form_CopyProgress_Shown(object sender, EventArgs e) {
			// An exception that escapes execMain is recorded as a failure instead of being lost
			// inside the task, and finish is then posted to the UI thread so the dialog closes
			// even after an error.
			Task.Run(() => {
				try {
					execMain();
				} catch (Exception ex) {
					addFail(ex.Message);
				}
				this.BeginInvoke(new MethodInvoker(finish));
			});
		}

		/// <summary>
		/// This only raises the flag. The worker stops at its next check, so the item in progress
		/// still completes.
		/// </summary>
		private void btn_Cancel_Click(object sender, EventArgs e) {
			isCancel = true;
			btn_Cancel.Text = "停止中...";
			btn_Cancel.Enabled = false;
		}

		private void finish() {
			if (failNum != 0) {
				Form_MsgBox.Show(this, "処理できなかった項目があります" + Environment.NewLine + "失敗数 = " + failNum.ToString() + Environment.NewLine + failReason, "注意", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			// The result is Cancel whenever the user stopped early, even if some items were
			// already processed.
			DialogResult = (isCancel || isStop) ? DialogResult.Cancel : DialogResult.OK;
			Close();
		}

		private bool isAbort {
			get { return isCancel || isStop; }
		}

		private void addFail(string reason) {
			// Post-increment: only the first failure saves its reason, and later ones just add to
			// the count. Three failures give failNum 3 and the first message.
			if (failNum++ == 0) {
				failReason = reason;
			}
		}

		// 進捗表示
		private void showProgress(string name, int total) {
			// The count is copied into a local variable so the posted update shows the value for
			// this item, even if later items run before the UI thread gets to it.
			int done = ++doneNum;
			this.BeginInvoke(new MethodInvoker(() => {
				label_Item.Text = name;
				// Maximum is kept at 1 or more so a total of 0 still gives a valid bar, and Value
				// is clamped so it can never pass Maximum.
				progressBar.Maximum = Math.Max(total, 1);
				progressBar.Value = Math.Min(done, progressBar.Maximum);
			}));
		}

		// UIスレッドでの問い合わせ
		private T ask<T>(Func<T> func) {
			// Invoke runs func on the UI thread and blocks the worker until it returns, so prompts
			// are shown over this form and their result comes back typed.
			return (T)this.Invoke(func);
		}

		private void execMain() {
			// A mode with no case, such as 0, does nothing and the dialog closes with OK.
			switch (mode) {
				case 1:
				case 3:
					execCopyMove(mode == 3);
					break;
				case 2:
					execDelete();
					break;
				case 4:
					execMakeZip();
					break;
				case 5:
					execExtract();
					break;
				case 6:
					execRename();
					break;
			}
		}

		//*************************************************
		// コピー / 移動
		//*************************************************
		private void execCopyMove(bool isMove) {
			// The total counts the folders to create plus the files; the source folders cleaned up
			// after a move are not counted.
			int total = toDirs.Count + fromFiles.Count;
			// Destination folders are made first so every file copy below has a folder to go into.
			foreach (DirectoryInfo d in toDirs) {
				if (isAbort) {
					return;
				}
				showProgress(d.FullName, total);
				try {
					Directory.CreateDirectory(d.FullName);
				} catch (Exception ex) {
					addFail(d.FullName + " : " + ex.Message);
				}
			}
			// toFiles is matched to fromFiles by index, so toFiles[i] is where fromFiles[i] goes,
			// and it must be at least as long.
			for (int i = 0; i < fromFiles.Count; i++) {
				if (isAbort) {
					return;
				}
				showProgress(fromFiles[i].FullName, total);
				try {
					// The source time is read first because the timestamp overwrite rule compares
					// it, and the copy branch writes it onto the new file.
					DateTime srcTime = File.GetLastWriteTime(fromFiles[i].FullName);
					string target = resolveTarget(toFiles[i].FullName, srcTime);
					if (target == null) {
						continue;
					}
					// A direct move deletes an existing target first so File.Move has a free name.
					// Otherwise the file is copied and, for a move, the source's attributes are
					// reset to Normal before it is deleted so a read-only source can still be
					// removed.
					if (isMove && aSet.isDirectMove) {
						if (File.Exists(target)) {
							File.Delete(target);
						}
						File.Move(fromFiles[i].FullName, target);
					} else {
						File.Copy(fromFiles[i].FullName, target, true);
						File.SetLastWriteTime(target, srcTime);
						if (isMove) {
							File.SetAttributes(fromFiles[i].FullName, FileAttributes.Normal);
							File.Delete(fromFiles[i].FullName);
						}
					}
				} catch (Exception ex) {
					addFail(fromFiles[i].FullName + " : " + ex.Message);
				}
			}
			// Only folders that are now empty are removed, so a folder that still holds skipped or
			// failed files stays.
			if (isMove) {
				// 空になった移動元フォルダを深い方から削除
				for (int i = fromDirs.Count - 1; i >= 0; i--) {
					try {
						if (Directory.Exists(fromDirs[i].FullName) && Directory.GetFileSystemEntries(fromDirs[i].FullName).Length == 0) {
							Directory.Delete(fromDirs[i].FullName);
						}
					} catch (Exception ex) {
						addFail(fromDirs[i].FullName + " : " + ex.Message);
					}
				}
			}
		}

		//*************************************************
		// 書込先の決定 (上書き設定に従う) : null はスキップ
		//*************************************************
		private string resolveTarget(string target, DateTime srcTime) {
			// Loops only for the rename case, whose new name may also exist; every other branch
			// returns on the first pass. null means skip this file. For example: target exists,
			// per-item mode, the user answers Yes, the type is timestamp and the source is not
			// newer, so the result is null.
			while (File.Exists(target)) {
				// Read on each pass, so in per-item mode a renamed target that also exists is
				// asked about again.
				int type = aSet.OverWriteType;
				if (aSet.OverWriteMode == Def.OVERWRITE_MODE_EACH) {
					DialogResult r = ask(() => Form_MsgBox.Show(this, "同名ファイルが存在します" + Environment.NewLine + " >> " + target + Environment.NewLine + "「" + getTypeName(type) + "」で処理しますか？" + Environment.NewLine + "(いいえ:スキップ / キャンセル:中止)", "上書き確認", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question));
					if (r == DialogResult.Cancel) {
						isStop = true;
						return null;
					}
					if (r == DialogResult.No) {
						return null;
					}
				}
				switch (type) {
					case Def.OVERWRITE_TYPE_TIMESTAMP:
						// Only a strictly newer source overwrites; equal times skip.
						if (srcTime <= File.GetLastWriteTime(target)) {
							return null;
						}
						return checkReadOnly(target) ? target : null;
					case Def.OVERWRITE_TYPE_ALWAYS:
						return checkReadOnly(target) ? target : null;
					case Def.OVERWRITE_TYPE_FROM_RENAME:
						string name = ask(() => {
							// Preselects the base name, start 0 for the length of the name without
							// extension, so for "report.txt" "report" is selected. The input box
							// opens at this form's top-left.
							using (Form_MsgBoxText txt = new Form_MsgBoxText("名前指定", "同名ファイルが存在します。新しい名前を指定してください", Path.GetFileName(target), 0, Path.GetFileNameWithoutExtension(target).Length)) {
								txt.StartPosition = FormStartPosition.Manual;
								txt.Left = Left;
								txt.Top = Top;
								return (txt.ShowDialog(this) == DialogResult.OK) ? txt.getResult() : null;
							}
						});
						// A cancelled or empty name skips the file.
						if (string.IsNullOrEmpty(name)) {
							return null;
						}
						target = Path.Combine(Path.GetDirectoryName(target), name);
						break;
					case Def.OVERWRITE_TYPE_FROM_NUMBER:
						// The numbered name is returned without another existence check here.
						return FileWindowInfo.getNumberedName(new FileInfo(target));
					default:
						// Any other type value skips existing files, matching the fallback label
						// in getTypeName.
						return null;
				}
			}
			return target;
		}

		private string getTypeName(int type) {
			switch (type) {
				case Def.OVERWRITE_TYPE_TIMESTAMP:
					return "新しいファイルを残す";
				case Def.OVERWRITE_TYPE_ALWAYS:
					return "常に上書き";
				case Def.OVERWRITE_TYPE_FROM_RENAME:
					return "名前指定";
				case Def.OVERWRITE_TYPE_FROM_NUMBER:
					return "自動番号付番";
				default:
					return "上書きしない";
			}
		}

		// 読み取り専用の上書き先 : 強制実行なら属性を外す / 確認で「いいえ」ならスキップ
		private bool checkReadOnly(string target) {
			// A target that is not read-only passes. In per-item mode the user is asked; in any
			// other mode the attribute is removed without asking.
			if ((File.GetAttributes(target) & FileAttributes.ReadOnly) == 0) {
				return true;
			}
			if (aSet.OverWriteAttr == Def.OVERWRITE_ATTR_EACH) {
				DialogResult r = ask(() => Form_MsgBox.Show(this, "上書き先が読み取り専用です" + Environment.NewLine + " >> " + target + Environment.NewLine + "上書きしますか？", "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question));
				if (r != DialogResult.Yes) {
					return false;
				}
			}
			// Clears only the read-only bit and leaves the other attributes as they are.
			File.SetAttributes(target, File.GetAttributes(target) & ~FileAttributes.ReadOnly);
			return true;
		}

		//*************************************************
		// 削除 (ファイル → フォルダを深い方から)
		//*************************************************
		private void execDelete() {
			// Files go before folders so folders are empty when their turn comes; Directory.Delete
			// without the recursive flag fails on a folder that still has contents, and that
			// failure is recorded.
			int total = fromFiles.Count + fromDirs.Count;
			foreach (FileInfo f in fromFiles) {
				if (isAbort) {
					return;
				}
				showProgress(f.FullName, total);
				try {
					File.SetAttributes(f.FullName, File.GetAttributes(f.FullName) & ~FileAttributes.ReadOnly);
					File.Delete(f.FullName);
				} catch (Exception ex) {
					addFail(f.FullName + " : " + ex.Message);
				}
			}
			for (int i = fromDirs.Count - 1; i >= 0; i--) {
				if (isAbort) {
					return;
				}
				showProgress(fromDirs[i].FullName, total);
				try {
					// File.SetAttributes also takes a folder path here, clearing read-only so the
					// folder can be deleted.
					File.SetAttributes(fromDirs[i].FullName, File.GetAttributes(fromDirs[i].FullName) & ~FileAttributes.ReadOnly);
					Directory.Delete(fromDirs[i].FullName);
				} catch (Exception ex) {
					addFail(fromDirs[i].FullName + " : " + ex.Message);
				}
			}
		}

		//*************************************************
		// ZIP作成 (curPath からの相対パスで格納)
		//*************************************************
		private void execMakeZip() {
			// The ZIP name comes from toFiles[0], placed in curPath. An existing file goes through
			// the usual overwrite rules with the current time as source time, so the timestamp
			// rule replaces it unless its write time is in the future.
			string zipPath = resolveTarget(Path.Combine(curPath, toFiles[0].Name), DateTime.Now);
			if (zipPath == null) {
				return;
			}
			int total = fromDirs.Count + fromFiles.Count;
			// Length of curPath plus one separator, cut from each full path. For curPath C:\work
			// or C:\work\ baseLen is 8, so C:\work\sub\a.txt is stored as "sub/a.txt"; every item
			// must lie under curPath.
			int baseLen = curPath.TrimEnd(Path.DirectorySeparatorChar).Length + 1;
			// ZipArchiveMode.Create needs the file not to exist, so a target that was chosen for
			// overwrite is deleted first.
			if (File.Exists(zipPath)) {
				File.Delete(zipPath);
			}
			using (ZipArchive zip = ZipFile.Open(zipPath, ZipArchiveMode.Create)) {
				foreach (DirectoryInfo d in fromDirs) {
					if (isAbort) {
						// break rather than return, so the using block closes the archive before
						// the partial file is deleted below.
						break;
					}
					showProgress(d.FullName, total);
					// A trailing "/" makes a folder entry, which keeps empty folders in the
					// archive.
					zip.CreateEntry(d.FullName.Substring(baseLen).Replace(Path.DirectorySeparatorChar, '/') + "/");
				}
				foreach (FileInfo f in fromFiles) {
					if (isAbort) {
						break;
					}
					showProgress(f.FullName, total);
					try {
						zip.CreateEntryFromFile(f.FullName, f.FullName.Substring(baseLen).Replace(Path.DirectorySeparatorChar, '/'));
					} catch (Exception ex) {
						addFail(f.FullName + " : " + ex.Message);
					}
				}
			}
			// A cancelled or stopped run leaves no partial ZIP behind.
			if (isAbort) {
				File.Delete(zipPath);
			}
		}

		//*************************************************
		// 圧縮ファイルから取り出し
		//*************************************************
		private void execExtract() {
			ArchFuncs funcs = new ArchFuncs();
			int ret = funcs.Open(arcFile, Def.PASS_NONE, false);
			// If the archive will not open, that counts as a single failure and nothing is
			// extracted.
			if (ret != ArchFuncs.RET_OK) {
				addFail(arcFile.FullName + " : 圧縮ファイルを開けません (" + ret.ToString() + ")");
				return;
			}
			funcs.SetExtractionOptions(aSet.ArcMakeDir, aSet.ArcOverwrite, true, false);
			foreach (ArcItem item in arcItems) {
				if (isAbort) {
					break;
				}
				// Progress here is counted against the number of archive items.
				showProgress(item.key, arcItems.Count);
				ret = funcs.CopyTo(item.key, tDir);
				if (ret == ArchFuncs.RET_CRYPT) {
					addFail(item.key + " : パスワードが必要です");
				} else if (ret == ArchFuncs.RET_EXIST) {
					addFail(item.key + " : 既に存在します (上書きしない設定)");
				} else if (ret != ArchFuncs.RET_OK) {
					addFail(item.key + " : 取り出しに失敗しました (" + ret.ToString() + ")");
				}
			}
			funcs.Close();
		}

		//*************************************************
		// 連番リネーム
		//*************************************************
		private void execRename() {
			// newNames is matched to renameItems by index, and each new name is placed in curPath.
			for (int i = 0; i < renameItems.Count; i++) {
				if (isAbort) {
					return;
				}
				showProgress(renameItems[i].Name, renameItems.Count);
				string target = Path.Combine(curPath, newNames[i]);
				try {
					// Both kinds are checked so a file cannot take a folder's name or the other
					// way round; an existing name is recorded as a failure instead of being
					// overwritten.
					if (File.Exists(target) || Directory.Exists(target)) {
						addFail(renameItems[i].Name + " : 既に存在します >> " + newNames[i]);
					} else if (renameItems[i] is DirectoryInfo) {
						Directory.Move(renameItems[i].FullName, target);
					} else {
						File.Move(renameItems[i].FullName, target);
					}
				} catch (Exception ex) {
					addFail(renameItems[i].Name + " : " + ex.Message);
				}
			}
		}
	}
}
