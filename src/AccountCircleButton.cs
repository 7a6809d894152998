/*
 * Draws a round badge for one game instance: a number in a grey disc inside a colored ring, with a
 * faint green halo while active. The number starts as the instance's Id and changes only through
 * UpdateId, which repaints at once. The mouse overrides track hover and also repaint. IsActive is
 * a plain property, so whoever sets it must call Invalidate for the change to show.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace QuabeLia
{
    /// Botón circular para cada cuenta/instancia.
    public class AccountCircleButton : Control
    {
        public DynamicLauncherForm.GameInstance Instance { get; }
        public bool IsActive { get; set; }
        private readonly int _size;
        private bool _hover;
        private int _displayId;
        
        private readonly Color ActiveColor = Color.FromArgb(80, 220, 120);
        private readonly Color InactiveColor = Color.FromArgb(60, 60, 65);
        private readonly Color HoverColor = Color.FromArgb(255, 140, 0);
        private readonly Color BgColor = Color.FromArgb(38, 38, 42);

        public AccountCircleButton(DynamicLauncherForm.GameInstance instance, int size)
        {
            Instance = instance;
            _size = size;
            _displayId = instance.Id;
            Size = new Size(size, size);
            Cursor = Cursors.Hand;
            // These styles must be set before BackColor becomes Transparent, because WinForms
            // refuses a transparent back color on a control without SupportsTransparentBackColor.
            SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            BackColor = Color.Transparent;
        }

        public void UpdateId(int newId) { _displayId = newId; Invalidate(); }
        
        protected override void OnMouseEnter(EventArgs e) { _hover = true; Invalidate(); base.OnMouseEnter(e); }
        protected override void OnMouseLeave(EventArgs e) { _hover = false; Invalidate(); base.OnMouseLeave(e); }
        
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            
            int padding = 2;
            // OnPaint works from _size, not Width or Height. With size 40 the disc and ring use
            // (2, 2, 36, 36), while the active halo fills the whole 40 by 40 square around them.
            Rectangle rect = new Rectangle(padding, padding, _size - padding * 2, _size - padding * 2);
            
            // Círculo activo
            if (IsActive) { using (var brush = new SolidBrush(Color.FromArgb(30, ActiveColor))) g.FillEllipse(brush, 0, 0, _size, _size); }
            using (var brush = new SolidBrush(BgColor)) g.FillEllipse(brush, rect);
            
            // Número
            using (Font font = new Font("Segoe UI", 11f, FontStyle.Bold))
            using (var sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                g.DrawString(_displayId.ToString(), font, Brushes.White, new RectangleF(0, 0, _size, _size), sf);
            }
            
            // Borde
            using (Pen pen = new Pen(IsActive ? ActiveColor : (_hover ? HoverColor : InactiveColor), IsActive ? 3 : 2))
                g.DrawEllipse(pen, rect);
        }
    }
}
