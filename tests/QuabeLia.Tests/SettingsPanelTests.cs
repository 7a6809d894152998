/*
 * Checks SettingsPanel's tabs, option controls and cancel button without showing the launcher.
 * Content finds the container of the current tab's sections as the parent of the first
 * ModernSection, so every count comes from whatever the selected tab has built.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static QuabeLia.Tests.TestSupport;

namespace QuabeLia.Tests
{
    public class SettingsPanelTests
    {
        private static SettingsPanel NewPanel() => new SettingsPanel(new DynamicLauncherForm());

        private static Control Content(SettingsPanel panel) => Find<ModernSection>(panel).First().Parent;

        [Fact]
        public void EachTabBuildsItsSections()
        {
            using (SettingsPanel panel = NewPanel())
            {
                var tabs = Find<ModernTab>(panel);
                int[] sections = { 3, 3, 2, 1 };
                // Tabs are visited from last to first so the loop ends on tab 0, whose pills are
                // counted next. The expected section counts per tab are 3, 3, 2 and 1, and a
                // section left over from the previous tab would break the count.
                for (int i = tabs.Count - 1; i >= 0; i--)
                {
                    Click(tabs[i]);
                    Assert.True(tabs[i].IsSelected);
                    Assert.Equal(sections[i], Content(panel).Controls.OfType<ModernSection>().Count());
                }
                Assert.Equal(2 + 5 + 2 + 3, Find<PillToggle>(Content(panel)).Count);
                Click(tabs[1]);
                Assert.Equal(11, Find<ModernToggle>(Content(panel)).Count);
                Click(tabs[2]);
                Assert.Single(Find<ModernSlider>(Content(panel)));
                Click(tabs[3]);
                Assert.Equal(2, Find<GradientButton>(Content(panel)).Count);
            }
        }

        [Fact]
        public void PillsTogglesAndRadioGroups()
        {
            using (SettingsPanel panel = NewPanel())
            {
                var pills = Find<PillToggle>(panel);
                PillToggle res = pills.First(p => p.Text == "1920×1080");
                Click(res);
                // A second click would turn a plain pill off. This pill stays the only active
                // resolution because its radio group's Click handler has the last word.
                Click(res);
                Assert.Equal(new[] { "1920×1080" }, pills.Where(p => p.Text.Contains("×") && p.IsActive).Select(p => p.Text));
                PillToggle window = pills.First(p => p.Text == "Ventana");
                Click(window);
                Assert.True(window.IsActive);
                Click(pills.First(p => p.Text == "Pantalla completa"));
                // Ventana and Pantalla completa form a group, so choosing one deactivates the
                // other.
                Assert.False(window.IsActive);

                PillToggle music = pills.First(p => p.Text == "Música");
                Click(music);
                // Música behaves as an independent toggle: it starts active, and each click flips
                // it.
                Assert.False(music.IsActive);
                Click(music);
                Assert.True(music.IsActive);

                Click(Find<ModernTab>(panel)[1]);
                ModernToggle shadows = Find<ModernToggle>(panel).First(t => t.Text == "No Sombras");
                Click(shadows);
                Assert.True(shadows.IsOn);
            }
        }

        [Fact]
        public void SliderTakesItsValueFromThePointerWithinRange()
        {
            using (SettingsPanel panel = NewPanel())
            {
                Click(Find<ModernTab>(panel)[2]);
                ModernSlider slider = Find<ModernSlider>(panel).Single();
                Assert.Equal(35, slider.Value);
                Raise(slider, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, -50, 10, 0));
                Assert.Equal(10, slider.Value);
                Raise(slider, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, slider.Width + 50, 10, 0));
                Assert.Equal(50, slider.Value);
                Raise(slider, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 7, 10, 0));
                Assert.Equal(50, slider.Value);
                // With TrackLeft at 7 and TrackRight at Width - 47, the track is Width - 54 px
                // long and this x is its midpoint, so t ≈ 0.5 and Value = 10 + 20 = 30. The
                // earlier x values of -50 and Width + 50 clamp to 10 and 50, and the move with no
                // button held is ignored.
                Raise(slider, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 7 + (slider.Width - 54) / 2, 10, 0));
                Assert.Equal(30, slider.Value);
            }
        }

        [Fact]
        public void CancelHidesThePanel()
        {
            using (SettingsPanel panel = NewPanel())
            {
                panel.Show();
                Find<Button>(panel).Single(b => b.Text == "CANCELAR").PerformClick();
                Assert.False(panel.Visible);
            }
        }
    }
}
