using System;
using System.IO;

namespace NortaRixShared
{
    /// Rutas de los ficheros junto al ejecutable.
    public static class AppPaths
    {
        /// <summary>
        /// Full path of system.dat in the application's folder, or null when it does not exist.
        /// </summary>
        public static string ResolveSystemDat()
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "system.dat");
            return File.Exists(path) ? path : null;
        }
    }
}
