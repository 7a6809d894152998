/*
 * Paints a dark rounded card with an orange outline, a bold title and a grey subtitle, and serves
 * as a container for controls placed on it. Title and subtitle are fixed at construction, and the
 * card redraws at whatever size the panel has.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace QuabeLia
{
    /// Sección moderna con título y subtítulo.
    public class ModernSection : Panel
    {
        private readonly string _title;
        private readonly string _sub;
        
        public ModernSection(string title, string sub, int x, int y, int w, int h)
        {
            _title = title;
            _sub = sub;
            Location = new Point(x, y);
            Size = new Size(w, h);
            BackColor = Color.Transparent;
            SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }
        
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            
            // Width - 1 and Height - 1 keep the one-pixel outline inside the client area, so it is
            // not clipped on the right and bottom.
            using (var path = RoundPath(new Rectangle(0, 0, Width - 1, Height - 1), 8))
            using (var brush = new SolidBrush(Color.FromArgb(30, 30, 35)))
            using (var border = new Pen(Color.FromArgb(255, 140, 0), 1))
            {
                g.FillPath(brush, path);
                g.DrawPath(border, path);
            }
            
            using (Font titleFont = new Font("Segoe UI", 10, FontStyle.Bold))
            using (var titleBrush = new SolidBrush(Color.FromArgb(240, 240, 245)))
                g.DrawString(_title, titleFont, titleBrush, 15, 10);
                
            // With the title at y 10 and the subtitle at y 28, child controls are placed from
            // about y 42 down to stay clear of the text.
            using (Font subFont = new Font("Segoe UI", 8))
            using (var subBrush = new SolidBrush(Color.FromArgb(120, 120, 125)))
                g.DrawString(_sub, subFont, subBrush, 15, 28);
                
            // Calling the base last raises the Paint event after the card is drawn, so any Paint
            // handlers draw on top of it.
            base.OnPaint(e);
        }
        
        /// <summary>
        /// Each corner is a quarter arc in a square of side 2 * rad, and CloseAllFigures joins them
        /// with straight edges. For a 955 by 130 section, r is (0, 0, 954, 129), so with rad 8 the
        /// arcs sit at x 0 or 938 and y 0 or 113.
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
