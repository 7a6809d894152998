using System;

namespace NortaRixShared
{
    /// Registro mínimo: una línea por llamada en la salida de error.
    public static class Logger
    {
        public static void Warn(string message) { Write("WARN " + message); }

        public static void Error(string context, Exception ex) { Write("ERROR " + context + ": " + ex.Message); }

        private static void Write(string line)
        {
            try { Console.Error.WriteLine(line); } catch { }
        }
    }
}
