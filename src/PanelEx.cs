/*
 * A panel that paints a one-pixel rectangle border in a chosen color on top of the normal panel
 * drawing, with the top edge moved down by TopLineOffset pixels. Setting either property makes the
 * panel repaint.
 */
using System.Drawing;
using System.Windows.Forms;

namespace FilerApp
{
    //*************************************************
    // 枠線付きパネル (上辺は TopLineOffset だけ下に描く)
    //*************************************************
    public class PanelEx : Panel
    {
        private Color _borderColor = SystemColors.ControlDark;
        private int _topLineOffset = 0;

        public Color BorderColor
        {
            get { return this._borderColor; }
            // Invalidate makes the panel repaint so a new color shows without waiting for another
            // redraw.
            set { this._borderColor = value; this.Invalidate(); }
        }

        public int TopLineOffset
        {
            get { return this._topLineOffset; }
            set { this._topLineOffset = value; this.Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Pen pen = new Pen(this._borderColor))
            {
                // The -1 keeps the right and bottom edges inside the panel. For example, a 100x50
                // panel with offset 10 gets edges at x 0 and 99 and y 10 and 49.
                e.Graphics.DrawRectangle(pen, 0, this._topLineOffset, this.Width - 1, this.Height - this._topLineOffset - 1);
            }
        }
    }
}
