/*
 * Builds a borderless, always-on-top settings window with a title, four tabs, a content area and
 * save and cancel buttons. The constructor runs the Init steps in order and then calls ShowTab(0).
 * InitContent must come first, since ShowTab returns at once while contentPanel is null. Clicking
 * a tab stores its index in selectedTab, re-highlights all tabs through UpdateTabs and rebuilds
 * the content area with the matching Create method.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace QuabeLia
{
    /// Panel de configuración flotante.
    public class SettingsPanel : Form
    {
        /// <summary>
        /// These fix the form size, and InitBottomButtons places its buttons relative to them, 48
        /// pixels above the bottom.
        /// </summary>
        private const int PANEL_WIDTH = 1000;
        private const int PANEL_HEIGHT = 400;
        private readonly DynamicLauncherForm _controller;
        /// <summary>
        /// Created by InitContent. It holds only the current tab's sections, which ShowTab empties
        /// and refills.
        /// </summary>
        private Panel contentPanel;
        /// <summary>
        /// UpdateTabs highlights the tab whose Index equals this value.
        /// </summary>
        private int selectedTab = 0;
        
        // Colores
        private readonly Color BgColor = Color.FromArgb(22, 22, 26);
        private readonly Color TextColor = Color.FromArgb(180, 180, 185);
        private readonly Color TextBright = Color.FromArgb(240, 240, 245);
        
        private readonly List<ModernTab> tabs = new List<ModernTab>();

        public SettingsPanel(DynamicLauncherForm controller)
        {
            _controller = controller;
            InitForm();
            InitHeader();
            InitTabs();
            InitContent();
            InitBottomButtons();
            ShowTab(0);
        }

        private void InitForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            // With a manual start position, Location alone decides where the form appears.
            StartPosition = FormStartPosition.Manual;
            TopMost = true;
            ShowInTaskbar = false;
            BackColor = BgColor;
            Size = new Size(PANEL_WIDTH, PANEL_HEIGHT);
            DoubleBuffered = true;
            
            // Without a system border the form paints its own: a 3-pixel orange gradient strip
            // across the top and a grey one-pixel frame starting just below it.
            Paint += (s, e) => {
                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                using (LinearGradientBrush lb = new LinearGradientBrush(new Point(0, 0), new Point(Width, 0), Color.FromArgb(255, 120, 0), Color.FromArgb(255, 160, 0)))
                    e.Graphics.FillRectangle(lb, 0, 0, Width, 3);
                using (Pen pen = new Pen(Color.FromArgb(45, 45, 50), 1))
                    e.Graphics.DrawRectangle(pen, 0, 3, Width - 1, Height - 4);
            };
        }
        
        private void InitHeader()
        {
            Label lblTitle = new Label { Text = "Settings", Font = new Font("Segoe UI", 14, FontStyle.Bold), ForeColor = TextBright, BackColor = Color.Transparent, AutoSize = true, Location = new Point(25, 15) };
            Controls.Add(lblTitle);
        }
        
        private void InitTabs()
        {
            string[] tabNames = { "General", "Juego", "Avanzado", "Acerca de" };
            // Tabs run left to right from x 25 at y 50. Each starts 5 pixels after the previous
            // tab's right edge, since each tab's width depends on its text.
            int x = 25;
            for (int i = 0; i < tabNames.Length; i++)
            {
                ModernTab tab = new ModernTab(tabNames[i], i) { Location = new Point(x, 50) };
                // The index is read from the sender rather than by capturing i. The for loop
                // shares one i, so every handler would otherwise see 4, and ShowTab leaves the
                // content area empty for 4.
                tab.Click += (s, e) => { if (s is ModernTab t) { selectedTab = t.Index; UpdateTabs(); ShowTab(t.Index); } };
                tabs.Add(tab);
                Controls.Add(tab);
                x += tab.Width + 5;
            }
            UpdateTabs();
        }
        
        private void UpdateTabs()
        {
            foreach (var tab in tabs) { tab.IsSelected = tab.Index == selectedTab; tab.Invalidate(); }
        }
        
        private void InitContent()
        {
            // The content area spans y 85 to 335, above the bottom buttons at y 352.
            contentPanel = new Panel { Location = new Point(15, 85), Size = new Size(970, 250), BackColor = BgColor };
            Controls.Add(contentPanel);
        }
        
        /// <summary>
        /// Rebuilds the tab content from scratch each time. Toggle choices made on the previous tab
        /// are not kept when switching; its sections, their controls and the labels' fonts are
        /// disposed. An index outside 0–3 leaves the panel empty.
        /// </summary>
        private void ShowTab(int index)
        {
            if (contentPanel == null) return;
            // The controls are copied out first because Clear empties the same collection.
            Control[] old = contentPanel.Controls.Cast<Control>().ToArray();
            contentPanel.Controls.Clear();
            foreach (Control section in old)
            {
                // Fonts of each section's direct Label children are collected before Dispose,
                // which also disposes the section's child controls. The fonts are freed
                // afterwards.
                Font[] fonts = section.Controls.OfType<Label>().Select(l => l.Font).ToArray();
                section.Dispose();
                foreach (Font font in fonts) font.Dispose();
            }
            switch (index)
            {
                case 0: CreateGeneralTab(); break;
                case 1: CreateGameTab(); break;
                case 2: CreateAdvancedTab(); break;
                case 3: CreateAboutTab(); break;
            }
        }
        
        private void CreateGeneralTab()
        {
            ModernSection section = new ModernSection("Inicio", "Ventana, resolución, rendimiento.", 10, 5, 955, 130);
            contentPanel.Controls.Add(section);
            
            section.Controls.Add(new Label { Text = "Modo:", ForeColor = TextColor, Font = new Font("Segoe UI", 9), Location = new Point(25, 45), AutoSize = true, BackColor = Color.Transparent });
            
            PillToggle toggleWindow = new PillToggle("Ventana", true) { Location = new Point(100, 42) };
            PillToggle toggleFull = new PillToggle("Pantalla completa", false) { Location = new Point(190, 42) };
            // The two mode pills form a pair: clicking either one turns it on and the other off,
            // and both are repainted explicitly.
            toggleWindow.Click += (s, e) => { toggleWindow.IsActive = true; toggleFull.IsActive = false; toggleWindow.Invalidate(); toggleFull.Invalidate(); };
            toggleFull.Click += (s, e) => { toggleFull.IsActive = true; toggleWindow.IsActive = false; toggleWindow.Invalidate(); toggleFull.Invalidate(); };
            section.Controls.Add(toggleWindow);
            section.Controls.Add(toggleFull);
            
            section.Controls.Add(new Label { Text = "Resolución:", ForeColor = TextColor, Font = new Font("Segoe UI", 9), Location = new Point(25, 85), AutoSize = true, BackColor = Color.Transparent });
            string[] resolutions = { "800×600", "1024×768", "1366×768", "1600×900", "1920×1080" };
            // Resolution pills start at x 110, each followed by a gap of its own width plus 8.
            int rx = 110;
            List<PillToggle> resPills = new List<PillToggle>();
            foreach (string res in resolutions)
            {
                // Only the 1366×768 pill starts active.
                PillToggle pill = new PillToggle(res, res == "1366×768") { Location = new Point(rx, 82) };
                // foreach gives each pass a fresh pill, so each handler keeps its own pill and the
                // shared list. A click turns that pill on and all others off, like radio buttons.
                pill.Click += (s, e) => { foreach (var p in resPills) { p.IsActive = (p == pill); p.Invalidate(); } };
                resPills.Add(pill);
                section.Controls.Add(pill);
                rx += pill.Width + 8;
            }
            
            // Audio section
            ModernSection audioSection = new ModernSection("Audio", "Música y efectos.", 10, 145, 470, 100);
            contentPanel.Controls.Add(audioSection);
            audioSection.Controls.Add(new PillToggle("Música", true) { Location = new Point(25, 50) });
            audioSection.Controls.Add(new PillToggle("Sonido", true) { Location = new Point(110, 50) });
            
            // Idioma
            ModernSection languageSection = new ModernSection("Idioma", "Selecciona tu idioma.", 495, 145, 470, 100);
            contentPanel.Controls.Add(languageSection);
            string[] languages = { "ES", "EN", "PT" };
            int lx = 25;
            List<PillToggle> langPills = new List<PillToggle>();
            foreach (string lang in languages)
            {
                PillToggle pill = new PillToggle(lang, lang == "ES") { Location = new Point(lx, 50) };
                // Languages use the same radio-style grouping, with ES on at start and 10-pixel
                // gaps.
                pill.Click += (s, e) => { foreach (var p in langPills) { p.IsActive = (p == pill); p.Invalidate(); } };
                langPills.Add(pill);
                languageSection.Controls.Add(pill);
                lx += pill.Width + 10;
            }
        }
        
        private void CreateGameTab()
        {
            ModernSection performanceSection = new ModernSection("Rendimiento", "Optimiza el rendimiento.", 10, 5, 470, 240);
            contentPanel.Controls.Add(performanceSection);
            string[] toggles = { "No Ef. Estáticos", "No Ef. Dinámicos", "No Skills", "No Brillo", "No Alas", "No Sombras", "AntiLag Zen" };
            // defaults is matched to toggles by index, so both arrays must keep the same length.
            // Only AntiLag Zen starts on.
            bool[] defaults = { false, false, false, false, false, false, true };
            // Seven toggles 28 pixels apart put the last at y 218, inside the 240-pixel section.
            int yy = 50;
            for (int i = 0; i < toggles.Length; i++)
            {
                performanceSection.Controls.Add(new ModernToggle(toggles[i], defaults[i]) { Location = new Point(25, yy) });
                yy += 28;
            }
            
            ModernSection visibilitySection = new ModernSection("Visibilidad", "Controla elementos.", 495, 5, 470, 130);
            contentPanel.Controls.Add(visibilitySection);
            string[] visibilityToggles = { "Ocultar Monsters", "Ocultar PJs", "Ocultar HP", "Ocultar Rank" };
            yy = 50;
            // Only "Ocultar Rank" starts on.
            foreach (string toggle in visibilityToggles) { visibilitySection.Controls.Add(new ModernToggle(toggle, toggle == "Ocultar Rank") { Location = new Point(25, yy) }); yy += 28; }
            
            ModernSection infoSection = new ModernSection("Información", "Datos en pantalla.", 495, 145, 470, 100);
            contentPanel.Controls.Add(infoSection);
            // Four independent pills, all on at start, at fixed x positions.
            infoSection.Controls.Add(new PillToggle("Nombre Mob", true) { Location = new Point(25, 50) });
            infoSection.Controls.Add(new PillToggle("Nivel", true) { Location = new Point(135, 50) });
            infoSection.Controls.Add(new PillToggle("Guild", true) { Location = new Point(205, 50) });
            infoSection.Controls.Add(new PillToggle("Nombre PJ", true) { Location = new Point(275, 50) });
        }
        
        private void CreateAdvancedTab()
        {
            ModernSection graphicsSection = new ModernSection("Gráficos", "Configuración visual.", 10, 5, 600, 200);
            contentPanel.Controls.Add(graphicsSection);
            string[] toggles = { "Niebla (Fog)", "MiniMapa", "Anisotropía", "Linear", "Efecto Tron", "Hora Server" };
            // Toggles fill a column downward and wrap to a new column 220 pixels right once yy
            // passes 160. The fourth toggle lands at y 134 and yy becomes 162, so the fifth and
            // sixth go to x 245 at y 50 and 78.
            int xx = 25, yy = 50;
            foreach (string toggle in toggles)
            {
                graphicsSection.Controls.Add(new ModernToggle(toggle, true) { Location = new Point(xx, yy) });
                yy += 28;
                if (yy > 160) { yy = 50; xx += 220; }
            }
            
            ModernSection cameraSection = new ModernSection("Cámara", "Ajusta el zoom de la cámara.", 625, 5, 340, 100);
            contentPanel.Controls.Add(cameraSection);
            ModernSlider slider = new ModernSlider(35, 10, 50) { Location = new Point(20, 55), Size = new Size(300, 30) };
            cameraSection.Controls.Add(slider);
        }
        
        private void CreateAboutTab()
        {
            ModernSection aboutSection = new ModernSection("NortaRix Dynamic Launcher", "Sistema multiclient para MU Online.", 10, 5, 955, 180);
            contentPanel.Controls.Add(aboutSection);
            aboutSection.Controls.Add(new Label { Text = "Versión: 1.0.0", ForeColor = TextColor, Font = new Font("Segoe UI", 10), Location = new Point(25, 55), AutoSize = true, BackColor = Color.Transparent });
            aboutSection.Controls.Add(new Label { Text = "Desarrollado con NortaRixBuilder", ForeColor = TextColor, Font = new Font("Segoe UI", 10), Location = new Point(25, 80), AutoSize = true, BackColor = Color.Transparent });
            aboutSection.Controls.Add(new Label { Text = "© 2025", ForeColor = TextColor, Font = new Font("Segoe UI", 10), Location = new Point(25, 105), AutoSize = true, BackColor = Color.Transparent });
            aboutSection.Controls.Add(new GradientButton("Restaurar Defaults") { Location = new Point(25, 140), Size = new Size(150, 32) });
            aboutSection.Controls.Add(new GradientButton("Abrir Config") { Location = new Point(190, 140), Size = new Size(120, 32) });
        }
        
        private void InitBottomButtons()
        {
            // With the 1000 by 400 size, Save sits at (730, 352) and Cancel at (860, 352). Both
            // are 38 high, ending 10 pixels above the bottom.
            GradientButton btnSave = new GradientButton("GUARDAR") { Location = new Point(PANEL_WIDTH - 270, PANEL_HEIGHT - 48), Size = new Size(120, 38) };
            Controls.Add(btnSave);
            
            Button btnCancel = new Button { Text = "CANCELAR", Location = new Point(PANEL_WIDTH - 140, PANEL_HEIGHT - 48), Size = new Size(120, 38), FlatStyle = FlatStyle.Flat, BackColor = Color.FromArgb(50, 50, 55), ForeColor = TextBright, Font = new Font("Segoe UI", 9, FontStyle.Bold), Cursor = Cursors.Hand };
            btnCancel.FlatAppearance.BorderColor = Color.FromArgb(70, 70, 75);
            // Cancel only hides the form, so the instance and its current tab remain and can be
            // shown again.
            btnCancel.Click += (s, e) => Hide();
            Controls.Add(btnCancel);
        }
    }
}
