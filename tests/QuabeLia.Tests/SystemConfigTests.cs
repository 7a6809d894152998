/*
 * Exercises how SystemConfig reads system.dat: parsing, caching until Invalidate, and keeping
 * earlier values when the file is missing, corrupt or holds a DTD. Load writes the XML as
 * system.dat and invalidates the cache. The next property read loads the file again, and that read
 * is where errors get logged.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using Xunit;
using static QuabeLia.Tests.TestSupport;

namespace QuabeLia.Tests
{
    public class SystemConfigTests
    {
        private static void Load(string xml) { WriteSystemDat(xml); SystemConfig.Invalidate(); }

        [Fact]
        public void ReadsSystemDatAndKeepsValuesThatDoNotParse()
        {
            // update_pubkey holds the Base64 of UTF-8 XML, and SystemConfig is expected to expose
            // the decoded text.
            string key = Convert.ToBase64String(Encoding.UTF8.GetBytes("<RSAKeyValue><Modulus>AQAB</Modulus></RSAKeyValue>"));
            Load("<system><launcher_mode>direct</launcher_mode><main_exe>game.exe</main_exe><progress_type>3</progress_type>"
                + "<close_on_launch>TRUE</close_on_launch><run_after_update>1</run_after_update><main_exe_hash> ab12 </main_exe_hash>"
                + "<update_pubkey>" + key + "</update_pubkey></system>");
            Assert.Equal("direct", SystemConfig.LauncherMode);
            Assert.Equal("game.exe", SystemConfig.MainExe);
            Assert.Equal(3, SystemConfig.ProgressType);
            // TRUE reads as true, but 1 for run_after_update reads as false, and the hash comes
            // back trimmed.
            Assert.True(SystemConfig.CloseOnLaunch);
            Assert.False(SystemConfig.RunAfterUpdate);
            Assert.Equal("ab12", SystemConfig.MainExeHash);
            Assert.Equal("<RSAKeyValue><Modulus>AQAB</Modulus></RSAKeyValue>", SystemConfig.UpdatePublicKeyXml);

            Load("<system><progress_type>rápido</progress_type></system>");
            // A value that doesn't parse, or an element that is absent, leaves the previously
            // loaded value in place.
            Assert.Equal(3, SystemConfig.ProgressType);
            Assert.Equal("direct", SystemConfig.LauncherMode);
        }

        [Fact]
        public void InvalidateRereadsTheFile()
        {
            Load("<system><language>en</language></system>");
            Assert.Equal("en", SystemConfig.Language);
            WriteSystemDat("<system><language>pt</language></system>");
            // Without Invalidate, the cached value is kept even though the file changed.
            Assert.Equal("en", SystemConfig.Language);
            SystemConfig.Invalidate();
            Assert.Equal("pt", SystemConfig.Language);
        }

        [Fact]
        public void MissingSystemDatIsLoggedAndChangesNothing()
        {
            Load("<system><mutex_id>uno</mutex_id></system>");
            Assert.Equal("uno", SystemConfig.MutexId);
            File.Delete(SystemDat);
            SystemConfig.Invalidate();
            string log = CaptureError(() => Assert.Equal("uno", SystemConfig.MutexId));
            Assert.Contains("system.dat no encontrado", log);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void CorruptOrDtdFileIsLoggedAndChangesNothing(bool dtd)
        {
            Load("<system><visual_key>antes</visual_key></system>");
            Assert.Equal("antes", SystemConfig.VisualKey);
            // Security.LoadSafeXml rejects the DTD variant. The other variant writes text that is
            // not in system.dat's encrypted format. Either failure is logged under
            // SystemConfig.LoadInternal.
            if (dtd) WriteSystemDat("<!DOCTYPE system [<!ENTITY e \"x\">]><system><visual_key>&e;</visual_key></system>");
            else File.WriteAllText(SystemDat, "esto no es un system.dat");
            SystemConfig.Invalidate();
            string log = CaptureError(() => Assert.Equal("antes", SystemConfig.VisualKey));
            Assert.Contains("ERROR SystemConfig.LoadInternal", log);
        }

        [Fact]
        public void CreateAppIconDecodesTheIconOrLogsBadData()
        {
            using (var ms = new MemoryStream())
            {
                // The platform's application icon, saved as bytes, gives a valid icon to embed in
                // app_icon.
                SystemIcons.Application.Save(ms);
                Load("<system><app_icon>" + Convert.ToBase64String(ms.ToArray()) + "</app_icon></system>");
            }
            using (Icon icon = SystemConfig.CreateAppIcon()) Assert.True(icon.Width > 0);

            Load("<system><app_icon>" + Convert.ToBase64String(Encoding.UTF8.GetBytes("no es un icono")) + "</app_icon></system>");
            Icon bad = null;
            string log = CaptureError(() => bad = SystemConfig.CreateAppIcon());
            // Undecodable icon bytes give null and a logged message, not an exception.
            Assert.Null(bad);
            Assert.Contains("icono embebido inválido", log);
        }
    }
}
