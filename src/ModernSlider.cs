/*
 * Shows a horizontal track with a round knob and prints the current Value at the right edge.
 * Pressing the mouse, or moving it with the left button held, maps the pointer's x onto the
 * min..max range through SetFromX and repaints. OnPaint maps Value back to a knob position on the
 * same track.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace QuabeLia
{
    /// Deslizador horizontal con su valor a la derecha.
    public class ModernSlider : Control
    {
        /// <summary>
        /// Always within min..max; a press or drag sets it from the pointer's x.
        /// </summary>
        public int Value { get; private set; }
        private readonly int _min;
        private readonly int _max;
        private bool _hover;
        private const int KNOB = 14;
        private const int TEXT_WIDTH = 40;

        public ModernSlider(int value, int min, int max)
        {
            _min = min;
            _max = max;
            Value = value;
            Cursor = Cursors.Hand;
            SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            BackColor = Color.Transparent;
        }

        /// The track runs from TrackLeft to TrackRight; the value text takes the last TEXT_WIDTH px.
        private int TrackLeft => KNOB / 2;
        private int TrackRight => Width - TEXT_WIDTH - KNOB / 2;

        private void SetFromX(int x)
        {
            // t is the pointer's fraction along the track and falls below 0 or above 1 outside it;
            // the clamp on the next line keeps Value in range. Example: Width 200 gives a track
            // from 7 to 153, so x = 80 yields t = 0.5, and for a range of 10..50 Value becomes 10
            // + 20 = 30.
            double t = (double)(x - TrackLeft) / (TrackRight - TrackLeft);
            Value = Math.Max(_min, Math.Min(_max, _min + (int)Math.Round(t * (_max - _min))));
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e) { SetFromX(e.X); base.OnMouseDown(e); }
        /// <summary>
        /// Moves without the left button held change nothing, so hovering never shifts the value.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e) { if (e.Button == MouseButtons.Left) SetFromX(e.X); base.OnMouseMove(e); }
        protected override void OnMouseEnter(EventArgs e) { _hover = true; Invalidate(); base.OnMouseEnter(e); }
        protected override void OnMouseLeave(EventArgs e) { _hover = false; Invalidate(); base.OnMouseLeave(e); }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

            int cy = Height / 2;
            // This is the inverse of SetFromX, using integer division. For Width 200, range 10..50
            // and Value 30, knobX = 7 + 146 * 20 / 40 = 80.
            int knobX = TrackLeft + (TrackRight - TrackLeft) * (Value - _min) / (_max - _min);
            using (var track = new Pen(Color.FromArgb(45, 45, 50), 6) { StartCap = LineCap.Round, EndCap = LineCap.Round })
                g.DrawLine(track, TrackLeft, cy, TrackRight, cy);
            using (var filled = new Pen(Color.FromArgb(255, 140, 0), 6) { StartCap = LineCap.Round, EndCap = LineCap.Round })
                g.DrawLine(filled, TrackLeft, cy, knobX, cy);
            using (var knob = new SolidBrush(_hover ? Color.FromArgb(255, 160, 50) : Color.White))
                g.FillEllipse(knob, knobX - KNOB / 2, cy - KNOB / 2, KNOB, KNOB);

            using (Font font = new Font("Segoe UI", 9, FontStyle.Bold))
            using (var brush = new SolidBrush(Color.FromArgb(160, 160, 165)))
            using (var sf = new StringFormat { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Center })
            {
                // The value is right-aligned in the last TEXT_WIDTH px, beyond the knob's reach at
                // TrackRight.
                g.DrawString(Value.ToString(), font, brush, new RectangleF(Width - TEXT_WIDTH, 0, TEXT_WIDTH, Height), sf);
            }
        }
    }
}
