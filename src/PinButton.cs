/*
 * Draws a small rounded square holding a pushpin glyph that shows whether the window is pinned.
 * The pinned state changes only through SetPinned, which repaints; clicking the control does not
 * flip it. Hover only lightens the background, and while pinned the hover shade is not used.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace QuabeLia
{
    /// Botón pin para fijar la ventana.
    public class PinButton : Control
    {
        private bool _hover;
        private bool _pinned;
        private readonly Color AccentColor = Color.FromArgb(255, 140, 0);
        
        public PinButton()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            BackColor = Color.Transparent;
            Size = new Size(32, 30);
            Cursor = Cursors.Hand;
        }

        public void SetPinned(bool pinned) { _pinned = pinned; Invalidate(); }
        
        protected override void OnMouseEnter(EventArgs e) { _hover = true; Invalidate(); base.OnMouseEnter(e); }
        protected override void OnMouseLeave(EventArgs e) { _hover = false; Invalidate(); base.OnMouseLeave(e); }
        
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            
            // Width - 1 and Height - 1 keep the outline inside the client area.
            Rectangle rect = new Rectangle(0, 0, Width - 1, Height - 1);
            // Pinned takes priority and gets the lightest grey. Otherwise hover gives a middle
            // grey, and the idle state the darkest.
            Color bgColor = _pinned ? Color.FromArgb(60, 60, 65) : (_hover ? Color.FromArgb(50, 50, 55) : Color.FromArgb(40, 40, 45));
            
            using (var path = CreateRoundedPath(rect, 5))
            {
                using (var brush = new SolidBrush(bgColor)) g.FillPath(brush, path);
                // Only the pinned state gets the orange outline and the orange glyph brush;
                // otherwise both are grey.
                if (_pinned) using (var border = new Pen(AccentColor, 1)) g.DrawPath(border, path);
                else using (var border = new Pen(Color.FromArgb(60, 60, 65), 1)) g.DrawPath(border, path);
            }
            
            using (Font iconFont = new Font("Segoe UI Emoji", 10f))
            using (var sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            using (var brush = new SolidBrush(_pinned ? AccentColor : Color.FromArgb(150, 150, 155)))
            {
                g.DrawString("📌", iconFont, brush, new RectangleF(0, 0, Width, Height), sf);
            }
        }
        
        /// <summary>
        /// Builds a rounded rectangle from four corner arcs of radius r, joined by CloseAllFigures.
        /// For the 32 by 30 size, rect is (0, 0, 31, 29), so with r 5 the arcs sit in 10 by 10
        /// squares at x 0 or 21 and y 0 or 19.
        /// </summary>
        private GraphicsPath CreateRoundedPath(Rectangle rect, int r)
        {
            GraphicsPath path = new GraphicsPath();
            path.AddArc(rect.X, rect.Y, r * 2, r * 2, 180, 90);
            path.AddArc(rect.Right - r * 2, rect.Y, r * 2, r * 2, 270, 90);
            path.AddArc(rect.Right - r * 2, rect.Bottom - r * 2, r * 2, r * 2, 0, 90);
            path.AddArc(rect.X, rect.Bottom - r * 2, r * 2, r * 2, 90, 90);
            path.CloseAllFigures();
            return path;
        }
    }
}
