/*
 * Reads launcher settings from an encrypted system.dat file on first access and exposes them as
 * read-only static properties. Every getter calls EnsureLoaded, which runs LoadInternal once under
 * the lock, and Invalidate clears the flag so the next getter reloads. LoadInternal decrypts the
 * file, parses the XML and overlays values from the system element onto the field initializers,
 * which act as defaults.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Xml;
using NortaRixShared;

namespace QuabeLia {
    public static class SystemConfig {
        /// <summary>
        /// Guards the _loaded flag; EnsureLoaded checks the flag again inside the lock, so when
        /// several first callers arrive together only one of them runs LoadInternal.
        /// </summary>
        private static readonly object _gate = new object();
        private static bool   _loaded = false;

        /// <summary>
        /// These initial values stay in use when the file or the system node is missing. A reload
        /// after Invalidate does not restore them; it starts from whatever the previous load left.
        /// </summary>
        private static string _launcherMode = "selector";
        private static string _mutexId      = "NortaRix_Launcher_MU_ONLINE";
        private static string _language     = "es";
        private static string _mainExe      = "";
        private static string _updateUrl    = "";
        private static string _visualKey    = "";
        private static int    _progressType = 0;
        private static bool   _closeOnLaunch  = false;
        private static bool   _runAfterUpdate = false;
        private static bool   _requireSignature = false;
        private static bool   _requireHttps  = false;
        private static string _mainExeHash   = "";
        private static string _updatePublicKeyXml = "";
        private static string _appIconBase64 = "";

        public static string LauncherMode  { get { EnsureLoaded(); return _launcherMode; } }
        public static string MutexId       { get { EnsureLoaded(); return _mutexId;      } }
        public static string Language      { get { EnsureLoaded(); return _language;     } }
        public static string MainExe       { get { EnsureLoaded(); return _mainExe;      } }
        public static string UpdateUrl     { get { EnsureLoaded(); return _updateUrl;    } }
        public static string VisualKey     { get { EnsureLoaded(); return _visualKey;    } }
        public static int    ProgressType  { get { EnsureLoaded(); return _progressType; } }
        public static bool   CloseOnLaunch { get { EnsureLoaded(); return _closeOnLaunch;   } }
        public static bool   RunAfterUpdate { get { EnsureLoaded(); return _runAfterUpdate; } }
        public static string AppIconBase64 { get { EnsureLoaded(); return _appIconBase64; } }
        public static bool   RequireSignature { get { EnsureLoaded(); return _requireSignature; } }
        public static bool   RequireHttps  { get { EnsureLoaded(); return _requireHttps; } }
        public static string MainExeHash   { get { EnsureLoaded(); return _mainExeHash; } }
        // XML RSA público opcional.
        public static string UpdatePublicKeyXml { get { EnsureLoaded(); return _updatePublicKeyXml; } }

        /// <summary>
        /// Returns null when the setting is blank, or when it fails to decode as base64 or as an
        /// icon, in which case a warning is logged. Each call builds a new Icon.
        /// </summary>
        public static Icon CreateAppIcon() {
            string data = AppIconBase64;
            if (string.IsNullOrWhiteSpace(data)) return null;
            try {
                byte[] bytes = Convert.FromBase64String(data.Trim());
                using (MemoryStream ms = new MemoryStream(bytes)) {
                    return new Icon(ms);
                }
            } catch (Exception ex) {
                Logger.Warn("SystemConfig.CreateAppIcon: icono embebido inválido — " + ex.Message);
                return null;
            }
        }

        public static void Invalidate() {
            lock (_gate) { _loaded = false; }
        }

        private static void EnsureLoaded() {
            if (_loaded) return;
            lock (_gate) {
                if (_loaded) return;
                LoadInternal();
                // This is set even when LoadInternal returned early or logged an exception, so a
                // failed load is not retried until Invalidate is called.
                _loaded = true;
            }
        }

        private static void LoadInternal() {
            try {
                string path = AppPaths.ResolveSystemDat();
                if (path == null) {
                    Logger.Warn("SystemConfig: system.dat no encontrado, usando defaults.");
                    return;
                }
                // el system.dat es texto cifrado con AppKeys.MasterKey
                string raw = File.ReadAllText(path);
                string xml = CryptoHelper.Decrypt(raw, AppKeys.MasterKey);
                XmlDocument doc = Security.LoadSafeXml(xml);
                XmlNode node = doc.SelectSingleNode("//system");
                if (node == null) {
                    Logger.Warn("SystemConfig: nodo //system ausente, usando defaults.");
                    return;
                }
                // The ?? only applies when the element is absent. An empty element such as
                // <main_exe/> sets the field to "".
                _launcherMode = node["launcher_mode"]?.InnerText ?? _launcherMode;
                _mutexId      = node["mutex_id"]?.InnerText      ?? _mutexId;
                _language     = node["language"]?.InnerText      ?? _language;
                _mainExe      = node["main_exe"]?.InnerText      ?? _mainExe;
                _updateUrl    = node["update_url"]?.InnerText    ?? _updateUrl;
                _visualKey    = node["visual_key"]?.InnerText    ?? _visualKey;
                _appIconBase64 = node["app_icon"]?.InnerText      ?? _appIconBase64;
                
                int pt;
                // A missing or non-numeric value keeps the current value: "2" sets 2, while "fast"
                // keeps 0 on a first load.
                if (int.TryParse(node["progress_type"]?.InnerText, out pt)) _progressType = pt;
                // Only the text true, in any case, counts: "TRUE" gives true, but "1" or " true "
                // with spaces give false. An absent element resets the flag to false.
                _closeOnLaunch  = (node["close_on_launch"]?.InnerText ?? "false").Equals("true", StringComparison.OrdinalIgnoreCase);
                _runAfterUpdate = (node["run_after_update"]?.InnerText ?? "false").Equals("true", StringComparison.OrdinalIgnoreCase);
                _requireSignature = (node["require_signature"]?.InnerText ?? "false").Equals("true", StringComparison.OrdinalIgnoreCase);
                _requireHttps   = (node["require_https"]?.InnerText   ?? "false").Equals("true", StringComparison.OrdinalIgnoreCase);
                // Unlike the strings above, an absent element clears the hash rather than keeping
                // the previous value.
                _mainExeHash    = (node["main_exe_hash"]?.InnerText    ?? "").Trim();
                string pubB64 = (node["update_pubkey"]?.InnerText ?? "").Trim();
                // The element holds base64 of the key's XML text, decoded as UTF-8. An absent,
                // empty or undecodable value leaves the previous key XML in place.
                if (pubB64.Length > 0) {
                    try { _updatePublicKeyXml = Encoding.UTF8.GetString(Convert.FromBase64String(pubB64)); }
                    catch (Exception pkEx) { Logger.Warn("SystemConfig: update_pubkey inválida — " + pkEx.Message); }
                }
            } catch (Exception ex) {
                // Fields assigned before the exception keep their new values, and the rest stay
                // unchanged.
                Logger.Error("SystemConfig.LoadInternal", ex);
            }
        }
    }
}
