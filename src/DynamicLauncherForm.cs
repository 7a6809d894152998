using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using NortaRixShared;

namespace QuabeLia
{
    /// Ventana principal: lanza clientes del juego y muestra un círculo por cada uno.
    public class DynamicLauncherForm : Form
    {
        /// Un cliente lanzado. Id is given in launch order and never reused.
        public class GameInstance
        {
            public int Id { get; }
            public Process Process { get; }

            public GameInstance(int id, Process process) { Id = id; Process = process; }
        }

        private readonly FlowLayoutPanel _bar;
        private readonly ModeButton _modeButton = new ModeButton { Margin = new Padding(3, 11, 3, 11) };
        private readonly List<AccountCircleButton> _circles = new List<AccountCircleButton>();
        private AccountCircleButton _active;
        private SettingsPanel _settings;
        private int _nextId = 1;
        /// 0: only the active circle is shown; 1: all of them.
        private int _mode;

        public DynamicLauncherForm()
        {
            Text = "Launcher";
            Icon = SystemConfig.CreateAppIcon() ?? Icon;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            BackColor = Color.FromArgb(22, 22, 26);

            _bar = new FlowLayoutPanel { AutoSize = true, WrapContents = false, Padding = new Padding(6), BackColor = BackColor };
            GradientButton btnLaunch = new GradientButton("+") { Size = new Size(40, 40) };
            btnLaunch.Click += (s, e) => LaunchClient();
            _modeButton.Click += (s, e) => { _mode = 1 - _mode; _modeButton.SetMode(_mode); SetActive(_active); };
            PinButton pinButton = new PinButton { Margin = new Padding(3, 8, 3, 8) };
            pinButton.Click += (s, e) => { TopMost = !TopMost; pinButton.SetPinned(TopMost); };
            GradientButton btnSettings = new GradientButton("AJUSTES") { Size = new Size(80, 30), Margin = new Padding(3, 8, 3, 8) };
            btnSettings.Click += (s, e) => ShowSettings();
            _bar.Controls.AddRange(new Control[] { btnLaunch, _modeButton, pinButton, btnSettings });
            Controls.Add(_bar);
            // The window follows the bar as circles come and go.
            _bar.SizeChanged += (s, e) => ClientSize = _bar.Size;
            ClientSize = _bar.Size;
        }

        /// <summary>
        /// Starts SystemConfig.MainExe from the application's folder and adds its circle as the
        /// active one. An empty or unstartable main_exe is logged and adds nothing.
        /// </summary>
        private void LaunchClient()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            string exe = SystemConfig.MainExe;
            if (string.IsNullOrWhiteSpace(exe)) { Logger.Warn("DynamicLauncherForm: main_exe vacío, no se lanza ningún cliente."); return; }
            Process process;
            try { process = Process.Start(new ProcessStartInfo(Path.Combine(dir, exe)) { WorkingDirectory = dir, UseShellExecute = false }); }
            catch (Exception ex) { Logger.Error("DynamicLauncherForm.LaunchClient", ex); return; }

            AccountCircleButton circle = new AccountCircleButton(new GameInstance(_nextId++, process), 40);
            circle.Click += (s, e) => SetActive(circle);
            _circles.Add(circle);
            _bar.Controls.Add(circle);
            // Circles stand in launch order between the launch button and the mode button.
            _bar.Controls.SetChildIndex(circle, _circles.Count);
            SetActive(circle);

            process.Exited += (s, e) => { if (!IsDisposed) BeginInvoke((Action)(() => RemoveCircle(circle))); };
            process.EnableRaisingEvents = true;
        }

        /// <summary>
        /// Runs on the UI thread when a client exits. The circles left are renumbered 1..n; the
        /// first of them becomes active when the removed one was.
        /// </summary>
        private void RemoveCircle(AccountCircleButton circle)
        {
            _circles.Remove(circle);
            _bar.Controls.Remove(circle);
            circle.Dispose();
            for (int i = 0; i < _circles.Count; i++) _circles[i].UpdateId(i + 1);
            SetActive(circle == _active ? (_circles.Count > 0 ? _circles[0] : null) : _active);
        }

        /// Marks the active circle and applies the mode to every circle's visibility.
        private void SetActive(AccountCircleButton active)
        {
            _active = active;
            foreach (AccountCircleButton c in _circles)
            {
                c.IsActive = c == active;
                c.Visible = _mode == 1 || c.IsActive;
                c.Invalidate();
            }
        }

        private void ShowSettings()
        {
            if (_settings == null) _settings = new SettingsPanel(this);
            _settings.Location = new Point(Left, Bottom);
            _settings.Show();
        }
    }
}
