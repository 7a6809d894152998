using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// SystemConfig is static and reads one system.dat beside the tests, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuabeLia.Tests
{
    internal static class TestSupport
    {
        public static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;
        public static readonly string SystemDat = Path.Combine(Dir, "system.dat");

        /// Writes system.dat beside the tests through the SystemDatBuilder stand-in.
        public static void WriteSystemDat(string xml)
        {
            string plain = Path.Combine(Dir, "system.xml");
            File.WriteAllText(plain, xml);
            Assert.Equal(0, SystemDatBuilder.Program.Main(new[] { plain, SystemDat }));
        }

        /// Calls a control's protected On… method, as a real click or press does.
        public static void Raise(Control control, string method, EventArgs e)
        {
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
        }

        public static void Click(Control control) { Raise(control, "OnClick", EventArgs.Empty); }

        public static List<T> Find<T>(Control root) where T : Control
        {
            var found = new List<T>();
            foreach (Control c in root.Controls)
            {
                if (c is T t) found.Add(t);
                found.AddRange(Find<T>(c));
            }
            return found;
        }

        /// Runs the action with standard error captured and returns what was written.
        public static string CaptureError(Action action)
        {
            TextWriter old = Console.Error;
            var sw = new StringWriter();
            Console.SetError(sw);
            try { action(); } finally { Console.SetError(old); }
            return sw.ToString();
        }
    }
}
