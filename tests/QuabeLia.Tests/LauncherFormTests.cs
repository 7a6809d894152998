/*
 * Drives DynamicLauncherForm through its buttons: launching clients, switching the circle mode,
 * pinning the window and opening settings. Each test first writes a system.dat naming main_exe and
 * calls SystemConfig.Invalidate, so the form reads that value.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static QuabeLia.Tests.TestSupport;

namespace QuabeLia.Tests
{
    public class LauncherFormTests
    {
        private static DynamicLauncherForm NewLauncher(string mainExe)
        {
            WriteSystemDat("<system><main_exe>" + mainExe + "</main_exe></system>");
            SystemConfig.Invalidate();
            var form = new DynamicLauncherForm();
            form.Show();
            return form;
        }

        private static void Launch(DynamicLauncherForm form) { Click(Find<GradientButton>(form).Single(b => b.Text == "+")); }

        [Fact]
        public void EachLaunchAddsACircleAndAnExitRemovesIt()
        {
            using (DynamicLauncherForm form = NewLauncher("main.exe"))
            {
                // Each launch needs main.exe to start from the application folder. Otherwise
                // LaunchClient logs the failure and adds no circle, and the asserts below fail.
                Launch(form);
                Launch(form);
                var circles = Find<AccountCircleButton>(form);
                try
                {
                    Assert.Equal(new[] { 1, 2 }, circles.Select(c => c.Instance.Id));
                    Assert.Equal(new[] { false, true }, circles.Select(c => c.IsActive));

                    ModeButton mode = Find<ModeButton>(form).Single();
                    // The mode starts at 0, so only the newest, active circle is shown until the
                    // mode button switches to showing all circles.
                    Assert.False(circles[0].Visible);
                    Click(mode);
                    Assert.True(circles[0].Visible);
                    Click(circles[0]);
                    Assert.Equal(new[] { true, false }, circles.Select(c => c.IsActive));

                    circles[0].Instance.Process.Kill();
                    // The circle is removed by a call that the Exited event posts with
                    // BeginInvoke, so messages are pumped here for at most 500 × 20 ms = 10 s.
                    for (int i = 0; i < 500 && Find<AccountCircleButton>(form).Count > 1; i++) { Application.DoEvents(); Thread.Sleep(20); }
                    AccountCircleButton left = Find<AccountCircleButton>(form).Single();
                    // GameInstance.Id is get-only, so the remaining instance keeps launch id 2.
                    // The removed circle was the active one, so the first circle left becomes
                    // active.
                    Assert.Equal(2, left.Instance.Id);
                    Assert.True(left.IsActive);
                    Click(mode);
                    Assert.True(left.Visible);
                }
                finally
                {
                    // circles still holds the killed client, whose HasExited is true, so only
                    // clients that are still running get killed.
                    foreach (var c in circles) if (!c.Instance.Process.HasExited) c.Instance.Process.Kill();
                }
            }
        }

        [Fact]
        public void EmptyMainExeAddsNoCircle()
        {
            using (DynamicLauncherForm form = NewLauncher(""))
            {
                string log = CaptureError(() => Launch(form));
                Assert.Empty(Find<AccountCircleButton>(form));
                Assert.Contains("main_exe", log);
                Assert.True(form.Visible);
            }
        }

        [Fact]
        public void PinSetsTopMostAndSettingsOpenBelow()
        {
            using (DynamicLauncherForm form = NewLauncher("main.exe"))
            {
                Click(Find<PinButton>(form).Single());
                Assert.True(form.TopMost);
                Click(Find<GradientButton>(form).Single(b => b.Text == "AJUSTES"));
                SettingsPanel panel = Application.OpenForms.OfType<SettingsPanel>().Single(p => p.Visible);
                Assert.Equal(form.Bottom, panel.Top);
                panel.Close();
            }
        }
    }
}
