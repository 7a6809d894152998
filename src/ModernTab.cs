/*
 * Draws a rounded navigation tab whose width fits its text. It has three looks: selected (orange
 * gradient, white text), hovered (grey fill, orange text) or idle (no fill, grey text). The mouse
 * overrides track hover and repaint. IsSelected is a plain property, so the owner must call
 * Invalidate after setting it, as SettingsPanel.UpdateTabs does.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace QuabeLia
{
    /// Pestaña moderna para navegación.
    public class ModernTab : Control
    {
        public int Index { get; }
        public bool IsSelected { get; set; }
        private bool _hover;
        
        public ModernTab(string text, int index)
        {
            Text = text;
            Index = index;
            using (Font font = new Font("Segoe UI", 9, FontStyle.Bold))
                Size = new Size(TextRenderer.MeasureText(text, font).Width + 24, 28);
            Cursor = Cursors.Hand;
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
            
            // Selection outranks hover for both the text color and the background.
            Color textColor = IsSelected ? Color.White : (_hover ? Color.FromArgb(255, 140, 0) : Color.FromArgb(160, 160, 165));
            
            // Fondo si está seleccionado o hover
            if (IsSelected || _hover)
            {
                using (var path = RoundPath(new Rectangle(0, 0, Width - 1, Height - 1), 6))
                {
                    if (IsSelected)
                        using (var brush = new LinearGradientBrush(new Point(0, 0), new Point(0, Height), Color.FromArgb(255, 160, 50), Color.FromArgb(255, 120, 0)))
                            g.FillPath(brush, path);
                    else
                        using (var brush = new SolidBrush(Color.FromArgb(45, 45, 50)))
                            g.FillPath(brush, path);
                }
            }
            
            using (Font font = new Font("Segoe UI", 9, FontStyle.Bold))
            using (var brush = new SolidBrush(textColor))
            using (var sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                g.DrawString(Text, font, brush, new RectangleF(0, 0, Width, Height), sf);
            }
        }
        
        /// <summary>
        /// Builds the same four-arc rounded rectangle as ModernSection, here with a 6-pixel corner
        /// radius, so each corner arc fits a 12 by 12 square.
        /// </summary>
        private GraphicsPath RoundPath(Rectangle r, int rad)
        {
            GraphicsPath path = new GraphicsPath();
            path.AddArc(r.X, r.Y, rad * 2, rad * 2, 180, 90);
            path.AddArc(r.Right - rad * 2, r.Y, rad * 2, rad * 2, 270, 90);
            path.AddArc(r.Right - rad * 2, r.Bottom - rad * 2, rad * 2, rad * 2, 0, 90);
            path.AddArc(r.X, r.Bottom - rad * 2, rad * 2, rad * 2, 90, 90);
            path.CloseAllFigures();
            return path;
        }
    }
}
