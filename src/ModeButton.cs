/*
 * Shows a flat panel with a centered label naming one of two view modes, picked by index through
 * SetMode. Clicks on the label are raised as the panel's own Click, but clicking never changes the
 * mode by itself.
 */
using System.Drawing;
using System.Windows.Forms;

namespace QuabeLia
{
    /// Botón para cambiar el modo de visualización.
    public class ModeButton : Panel
    {
        private int _mode;
        private readonly Label _label;
        private readonly string[] _texts = { "SOLO ACTIVO", "VER TODOS" };
        
        public ModeButton()
        {
            Size = new Size(90, 24);
            BackColor = Color.FromArgb(40, 40, 45);
            Cursor = Cursors.Hand;
            
            _label = new Label { Text = _texts[0], Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, ForeColor = Color.FromArgb(200, 200, 205), Font = new Font("Segoe UI", 7.5f, FontStyle.Bold), BackColor = Color.Transparent, Cursor = Cursors.Hand };
            Controls.Add(_label);
            
            MouseEnter += (s, e) => BackColor = Color.FromArgb(55, 55, 60);
            MouseLeave += (s, e) => BackColor = Color.FromArgb(40, 40, 45);
            // Moving from the panel onto the docked label fires the panel's MouseLeave, so the
            // label repeats both hover handlers to keep the highlight.
            _label.MouseEnter += (s, e) => BackColor = Color.FromArgb(55, 55, 60);
            _label.MouseLeave += (s, e) => BackColor = Color.FromArgb(40, 40, 45);
            _label.Click += (s, e) => OnClick(e);
        }

        /// <summary>
        /// Only 0 and 1 are valid. Any other value is stored in _mode and then throws
        /// IndexOutOfRangeException on the lookup.
        /// </summary>
        public void SetMode(int mode)
        {
            _mode = mode;
            _label.Text = _texts[_mode];
        }
    }
}
