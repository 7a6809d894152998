/*
 * Paints a capsule-shaped option whose fill and text colour show whether it is active or hovered.
 * Clicking flips IsActive and repaints. The size is set once at construction from the text, so
 * changing Text later does not resize the pill.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace QuabeLia
{
    /// Pastilla seleccionable para opciones cortas.
    public class PillToggle : Control
    {
        /// <summary>
        /// Setting IsActive from code does not call Invalidate, so the look changes only on the
        /// next repaint.
        /// </summary>
        public bool IsActive { get; set; }
        private bool _hover;

        public PillToggle(string text, bool active)
        {
            Text = text;
            IsActive = active;
            // Width is the measured text plus 20 px (10 px each side), and height is fixed at 26.
            using (Font font = new Font("Segoe UI", 8.5f))
                Size = new Size(TextRenderer.MeasureText(text, font).Width + 20, 26);
            Cursor = Cursors.Hand;
            SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            BackColor = Color.Transparent;
        }

        /// <summary>
        /// Flips IsActive before the Click handlers run, so a radio group's handler has the last
        /// word.
        /// </summary>
        protected override void OnClick(EventArgs e) { IsActive = !IsActive; Invalidate(); base.OnClick(e); }
        protected override void OnMouseEnter(EventArgs e) { _hover = true; Invalidate(); base.OnMouseEnter(e); }
        protected override void OnMouseLeave(EventArgs e) { _hover = false; Invalidate(); base.OnMouseLeave(e); }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

            // Active takes precedence over hover: an active pill stays orange with white text
            // whether or not the pointer is over it.
            Color fill = IsActive ? Color.FromArgb(255, 140, 0) : (_hover ? Color.FromArgb(45, 45, 50) : Color.FromArgb(40, 40, 45));
            Color textColor = IsActive ? Color.White : (_hover ? Color.FromArgb(255, 140, 0) : Color.FromArgb(160, 160, 165));

            // Both ends are half circles of the control's height.
            using (GraphicsPath path = new GraphicsPath())
            using (var brush = new SolidBrush(fill))
            {
                // The left arc sweeps 180 degrees from the bottom (90) through the left side to
                // the top. The right arc, placed Height px from the right edge, sweeps from the
                // top (270) through the right side. CloseFigure joins them with the straight top
                // and bottom edges.
                path.AddArc(0, 0, Height - 1, Height - 1, 90, 180);
                path.AddArc(Width - Height, 0, Height - 1, Height - 1, 270, 180);
                path.CloseFigure();
                g.FillPath(brush, path);
            }

            using (Font font = new Font("Segoe UI", 8.5f))
            using (var brush = new SolidBrush(textColor))
            using (var sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                g.DrawString(Text, font, brush, new RectangleF(0, 0, Width, Height), sf);
            }
        }
    }
}
