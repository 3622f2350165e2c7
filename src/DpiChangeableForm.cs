/*
 * Scales a form from the system DPI to its window's DPI and locks its outer size, or only its
 * height when width expansion is enabled. initDPI must run before showing to record the baseline
 * DPI, font size and size. OnShown then applies the window's DPI while the form is still
 * transparent, sets the size limits and makes it visible. After that, WndProc rescales on DPI
 * changes and rewrites requested sizes to match.
 */
using FilerApp;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Drawing;
using System.Security.Cryptography;

namespace FilerApp
{
    public class DpiChangeableForm : Form
    {
        private float iniFontSize;
        private int sysDPI;
        private int nowDPI;
        private Size iniWSize;
        /// <summary>
        /// Stays Empty until a DPI different from the system DPI has been applied, and Empty turns
        /// off the size clamping in WndProc.
        /// </summary>
        private Size reqWSize = Size.Empty;

		private bool isShown;
		private bool isExpandWidth;
		private bool _forcing;

		public DpiChangeableForm()
        {
            sysDPI = Def.getSystemDPI();
            this.Opacity = 0;
        }

        public int getSysDpi()
        {
            return sysDPI;
        }

        public int getNowDpi()
        {
            return nowDPI;
        }

        public void setIsExpandWidth(bool en)
        {
            this.isExpandWidth = en;
        }

        public delegate void CallbackDelegate(int newDpi);
        private CallbackDelegate _callback = null;
        public void SetDpiChangedCallback(CallbackDelegate callback)
        {
            _callback = callback;
        }

        // OnShown前にフォーム初期化
        public int initDPI(Form posForm = null)
        {
            this.AutoSize = true;
            this.AutoScaleMode = AutoScaleMode.None;
            this.AutoScaleDimensions = new SizeF(96.0F, 96.0F);
            this.DoubleBuffered = true;

            nowDPI = sysDPI;
            iniFontSize = this.Font.Size;
            iniWSize = this.Size;

            return nowDPI;
        }

        // フォームの初期化処理
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            applyDPI(Def.getDPI(this.Handle));

			Size sz;
			// With no rescale, reqWSize is Empty, so the fixed branch sets both limits to Empty
			// and leaves the form freely resizable.
			if (isExpandWidth && reqWSize != Size.Empty)
            {
				// 横方向だけを可変できる
				sz = new Size(0, this.reqWSize.Height); // 幅 0 : 制限なし
				this.MaximumSize = sz;
                this.MinimumSize = sz;
            } else
            {
                // 固定
				this.MaximumSize = sz = reqWSize;
                this.MinimumSize = sz;
            }

            this.Opacity = 1;
			this.isShown = true;
		}

		/// <summary>
		/// Mirrors the Win32 WINDOWPOS layout field for field so the message's LParam can be read
		/// and rewritten; the field order must not change.
		/// </summary>
		public struct WINDOWPOS
		{
			public IntPtr hwnd;
			public IntPtr hwndInsertAfter;
			public int x;
			public int y;
			public int cx;
			public int cy;
			public uint flags;
		}

		// DPIに合わせてサイズ変更
		private void applyDPI(int newDPI)
        {
            this.SuspendLayout();

			if (newDPI != nowDPI)
            {
                // Controls scale by the ratio from the current DPI, but font and size are
                // recomputed from initial values against sysDPI. For example, with sysDPI 96, size
                // 400x300 and newDPI 144, reqWSize becomes 600x450 and a 9 point font becomes
                // 13.5.
                this.Scale(new SizeF((float)newDPI / nowDPI, (float)newDPI / nowDPI));
                this.Font = new Font(this.Font.FontFamily, iniFontSize * newDPI / this.sysDPI);
                this.reqWSize = new Size(iniWSize.Width * newDPI / sysDPI, iniWSize.Height * newDPI / sysDPI);
                this.Size = reqWSize;
                
                this.nowDPI = newDPI;

				// コールバック実行
                _callback?.Invoke(newDPI);
            }

            this.ResumeLayout();
		}

		// 最大サイズより大場合、最大サイズに収める
		protected override void WndProc(ref Message m)
        {
            if (this.isShown)
            {
				switch (m.Msg)
				{
					case 0x2E0: // WM_DPICHANGED (人間が手動で変更)
						// Limits are cleared so the form can reach its new size, and while
						// _forcing is set the size-change messages skip clamping and the base
						// handler.
						_forcing = true;
						this.MinimumSize = MaximumSize = Size.Empty; // 制約解除
						this.applyDPI(Def.getDPI(this.Handle));
						_forcing = false;
						break;

					case 0x46: // WM_WINDOWPOSCHANGING
						WINDOWPOS position = Marshal.PtrToStructure<WINDOWPOS>(m.LParam);

						// フォース時乗っ取り
						if (_forcing)
						{
							m.Result = IntPtr.Zero;
							return;
						}

						// Zero cx or cy is left alone. Otherwise the height is forced to reqWSize,
						// and so is the width unless isExpandWidth, and the struct is written back
						// so the window takes the corrected size.
						if (this.reqWSize != Size.Empty && position.cx != 0 && position.cy != 0)
						{
							if (position.cx != this.reqWSize.Width || position.cy != this.reqWSize.Height)
							{
								position.cx = this.isExpandWidth ? position.cx : this.reqWSize.Width;
								position.cy = this.reqWSize.Height;
								Marshal.StructureToPtr(position, m.LParam, false);
							}
						}
						break;

					case 0x47: // WM_WINDOWPOSCHANGED: // 移動完了 (Location, Size確定)
						// Restores the limits cleared by a DPI change once the window has actually
						// reached reqWSize.
						if (this.reqWSize == this.Size && this.reqWSize != this.MaximumSize)
						{
							// 移動、サイズ変更完了。制約反映
							this.MinimumSize = MaximumSize = this.isExpandWidth ? new Size(0, this.reqWSize.Height) : this.reqWSize;
						}
						break;

					case 0x232: // WM_EXITSIZEMOVE: // ドラッグ・リサイズ完了
						// The method returns after this so the message is not passed to the base
						// handler twice.
						base.WndProc(ref m);
						// 直接 MaximumSize値を変更すると異常終了するので、Invokeで
						this.BeginInvoke((Action)(() =>
						{
							if (this.Height > this.MaximumSize.Height && this.MaximumSize.Height > 0)
							{
								// ここには来ないが、一応入れておく
								this.Size = new Size(this.MaximumSize.Width, this.MaximumSize.Height);

								// フォーム内の座標を更新
								// 下記一行追加で、ウィンドウを大きくするとき、リストの伸びるボタンが描画される
								this.Location = new Point(this.Location.X, this.Location.Y + 1);
								this.Location = new Point(this.Location.X, this.Location.Y - 1);
							}
						}));
						return;                        
				}
			}

			base.WndProc(ref m);
		}
    }
}
