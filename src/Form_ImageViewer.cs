/*
 * Shows images from a list of full paths one at a time, moving with arrow, space and page keys and
 * scaling by the zoom mode in ViewerSetting. Each image is copied into a Bitmap so the file is not
 * kept open, and the previous image is disposed when the view moves on. On close the list is saved
 * to ViewerHist.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace FilerApp
{
	//  内蔵画像ビューワ (-M / -H / -V: で起動)
	public partial class Form_ImageViewer : DpiChangeableForm {
		private ViewerSetting viewSet = ViewerSetting.LoadData();
		private List<string> files;
		/// <summary>
		/// -1 means nothing shown yet; OnPaint draws nothing in that state.
		/// </summary>
		private int pos = -1;
		private Image image;

		// files : 表示するファイル (フルパス)
		public Form_ImageViewer(List<string> files) {
			InitializeComponent();
			initDPI(Owner);
			AutoSize = false;
			this.files = files;
			showImage(0);
		}

		private void showImage(int newPos) {
			// An index out of range or equal to the current one is ignored, so stepping past
			// either end stays put, and an empty list shows nothing.
			if (newPos < 0 || newPos >= files.Count || newPos == pos) {
				return;
			}
			pos = newPos;
			if (image != null) {
				image.Dispose();
				image = null;
			}
			try {
				// ファイルをロックしないようにコピーして保持
				using (FileStream fs = File.OpenRead(files[pos]))
				using (Image img = Image.FromStream(fs)) {
					// The copy is made while the stream is open, and then the stream and the first
					// image are both disposed, so only the copy is kept.
					image = new Bitmap(img);
				}
			} catch (Exception) {
				// A file that will not load leaves image null, and OnPaint then writes a message
				// and the path instead.
				image = null;
			}
			Text = Path.GetFileName(files[pos]) + " (" + (pos + 1).ToString() + "/" + files.Count.ToString() + ") - ValriZo";
			Invalidate();
		}

		// 表示倍率に従った描画位置
		public Rectangle getDrawRect() {
			Size cs = ClientSize;
			float scale = 1.0F;
			// The smaller of the two ratios fits the whole image. With an 800x600 client area and
			// a 1600x900 image, 0.5 beats 0.667, so it is drawn 800x450 at (0,75). Fit mode always
			// uses this ratio, auto mode uses it only to shrink, and any other mode draws at full
			// size, centred.
			float fit = Math.Min((float)cs.Width / image.Width, (float)cs.Height / image.Height);
			if (viewSet.viewerZoomMode == Def.IMG_VIEW_ZOOM_FIT || (viewSet.viewerZoomMode == Def.IMG_VIEW_ZOOM_AUTO && fit < 1.0F)) {
				scale = fit;
			}
			int w = (int)(image.Width * scale);
			int h = (int)(image.Height * scale);
			return new Rectangle((cs.Width - w) / 2, (cs.Height - h) / 2, w, h);
		}

		protected override void OnPaint(PaintEventArgs e) {
			base.OnPaint(e);
			if (pos < 0) {
				return;
			}
			if (image == null) {
				TextRenderer.DrawText(e.Graphics, "画像として読み込めません" + Environment.NewLine + files[pos], Font, ClientRectangle, Color.White, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
			} else {
				e.Graphics.DrawImage(image, getDrawRect());
			}
		}

		protected override void OnResize(EventArgs e) {
			base.OnResize(e);
			// The whole form is redrawn because the drawing rectangle depends on the client size.
			Invalidate();
		}

		// キー操作
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
			// keyData is compared whole, so a key pressed with a modifier matches no case and goes
			// to the base class.
			switch (keyData) {
				case Keys.Right:
				case Keys.Down:
				case Keys.Space:
				case Keys.PageDown:
					showImage(pos + 1);
					return true;
				case Keys.Left:
				case Keys.Up:
				case Keys.Back:
				case Keys.PageUp:
					showImage(pos - 1);
					return true;
				case Keys.Escape:
					Close();
					return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		// 閉じる時に表示リストを履歴に保存 (-H で復元)
		protected override void OnFormClosed(FormClosedEventArgs e) {
			ViewerHist hist = new ViewerHist();
			hist.LastFiles.AddRange(files);
			hist.SaveData();
			if (image != null) {
				image.Dispose();
			}
			base.OnFormClosed(e);
		}
	}
}
