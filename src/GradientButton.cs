/*
 * Draws a clickable rounded rectangle filled with a vertical orange gradient, with its Text
 * centred in white bold type. Mouse enter and leave set or clear _hover and repaint. OnPaint picks
 * the lighter gradient while _hover is set and fills the outline that RoundPath builds.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace QuabeLia
{
    /// Botón redondeado con degradado naranja.
    public class GradientButton : Control
    {
        private bool _hover;

        public GradientButton(string text)
        {
            Text = text;
            Cursor = Cursors.Hand;
            // UserPaint with AllPaintingInWmPaint and OptimizedDoubleBuffer lets OnPaint draw
            // everything without flicker. SupportsTransparentBackColor is needed for the
            // transparent BackColor set next, so the parent shows around the rounded corners.
            SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            BackColor = Color.Transparent;
        }

        protected override void OnMouseEnter(EventArgs e) { _hover = true; Invalidate(); base.OnMouseEnter(e); }
        protected override void OnMouseLeave(EventArgs e) { _hover = false; Invalidate(); base.OnMouseLeave(e); }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

            // The same gradient as ModernTab's selected tab, 20 steps lighter under the pointer.
            using (var path = RoundPath(new Rectangle(0, 0, Width - 1, Height - 1), 6))
            using (var brush = _hover
                ? new LinearGradientBrush(new Point(0, 0), new Point(0, Height), Color.FromArgb(255, 180, 70), Color.FromArgb(255, 140, 20))
                : new LinearGradientBrush(new Point(0, 0), new Point(0, Height), Color.FromArgb(255, 160, 50), Color.FromArgb(255, 120, 0)))
                g.FillPath(brush, path);

            using (Font font = new Font("Segoe UI", 9, FontStyle.Bold))
            using (var sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                g.DrawString(Text, font, Brushes.White, new RectangleF(0, 0, Width, Height), sf);
            }
        }

        /// <summary>
        /// Each corner uses a 2·rad square, so the button must be at least 12 px in each
        /// dimension for rad 6. The caller disposes the returned path.
        /// </summary>
        private GraphicsPath RoundPath(Rectangle r, int rad)
        {
            GraphicsPath path = new GraphicsPath();
            // Four quarter arcs go clockwise from the top-left corner, with start angles 180, 270,
            // 0 and 90, and CloseAllFigures adds the straight edges between them. The rectangle
            // passed in is Width - 1 by Height - 1, so the right and bottom edges stay inside the
            // control.
            path.AddArc(r.X, r.Y, rad * 2, rad * 2, 180, 90);
            path.AddArc(r.Right - rad * 2, r.Y, rad * 2, rad * 2, 270, 90);
            path.AddArc(r.Right - rad * 2, r.Bottom - rad * 2, rad * 2, rad * 2, 0, 90);
            path.AddArc(r.X, r.Bottom - rad * 2, rad * 2, rad * 2, 90, 90);
            path.CloseAllFigures();
            return path;
        }
    }
}
