/*
 * Paints an on/off switch followed by its Text. Each click flips IsOn, and hovering only changes
 * the colour of the text.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace QuabeLia
{
    /// Interruptor con su texto a la derecha.
    public class ModernToggle : Control
    {
        /// <summary>
        /// Setting IsOn directly does not call Invalidate, so the switch keeps its old look until
        /// the next repaint.
        /// </summary>
        public bool IsOn { get; set; }
        private bool _hover;

        public ModernToggle(string text, bool on)
        {
            Text = text;
            IsOn = on;
            Size = new Size(200, 24);
            Cursor = Cursors.Hand;
            SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            BackColor = Color.Transparent;
        }

        /// <summary>
        /// IsOn is flipped before base.OnClick raises Click, so handlers already see the new state.
        /// </summary>
        protected override void OnClick(EventArgs e) { IsOn = !IsOn; Invalidate(); base.OnClick(e); }
        protected override void OnMouseEnter(EventArgs e) { _hover = true; Invalidate(); base.OnMouseEnter(e); }
        protected override void OnMouseLeave(EventArgs e) { _hover = false; Invalidate(); base.OnMouseLeave(e); }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

            // The track is a 16 px line with round caps from x = 8 to 28, so it spans 0..36. The
            // 12 px knob sits at its left end when off and its right end when on.
            using (var track = new Pen(IsOn ? Color.FromArgb(255, 140, 0) : Color.FromArgb(60, 60, 65), 16) { StartCap = LineCap.Round, EndCap = LineCap.Round })
                g.DrawLine(track, 8, 12, 28, 12);
            using (var knob = new SolidBrush(IsOn ? Color.White : Color.FromArgb(160, 160, 165)))
                g.FillEllipse(knob, IsOn ? 22 : 2, 6, 12, 12);

            using (Font font = new Font("Segoe UI", 9))
            using (var brush = new SolidBrush(_hover ? Color.FromArgb(255, 140, 0) : Color.FromArgb(160, 160, 165)))
            using (var sf = new StringFormat { LineAlignment = StringAlignment.Center })
            {
                // Text starts at x = 44, 8 px past the track's right edge at 36, and takes the
                // rest of the width.
                g.DrawString(Text, font, brush, new RectangleF(44, 0, Width - 44, Height), sf);
            }
        }
    }
}
