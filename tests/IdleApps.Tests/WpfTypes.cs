using System;
using System.IO;
using System.Reflection;
using System.Text;

namespace IdleApps.Tests
{
    /// <summary>
    /// Mono has no WPF, and ZenriVio's classes name WPF types in their fields and signatures. So
    /// that those classes load, WPF's reference assemblies (metadata only: every WPF member throws
    /// when called) are loaded in WPF's place. Mono refuses an assembly marked as a reference
    /// assembly, so the mark's name is changed in the copy loaded here.
    /// </summary>
    public class WpfTypes
    {
        private static bool registered = false;

        /// <summary> Test classes that use ZenriVio take this as their fixture. </summary>
        public WpfTypes()
        {
            if (registered) return;
            registered = true;
            // Mono's own WindowsBase lacks types that WPF's other assemblies use, so the reference
            // one is loaded before anything binds Mono's.
            Load("WindowsBase");
            AppDomain.CurrentDomain.AssemblyResolve += (sender, args) => Load(new AssemblyName(args.Name).Name);
            // ZenriVio reads the program's own file (Assembly.GetEntryAssembly), and the tests'
            // domain has none: running this assembly's empty Main makes it the entry assembly.
            if (Assembly.GetEntryAssembly() == null)
                AppDomain.CurrentDomain.ExecuteAssembly(typeof(WpfTypes).Assembly.Location);
        }

        public static void Main()
        {
        }

        private static Assembly Load(string name)
        {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RefWpf", name + ".dll");
            if (!File.Exists(file)) return null;
            byte[] image = File.ReadAllBytes(file);
            byte[] mark = Encoding.ASCII.GetBytes("ReferenceAssemblyAttribute\0");
            for (int i = 0; i + mark.Length <= image.Length; i++)
            {
                int j = 0;
                while (j < mark.Length && image[i + j] == mark[j]) j++;
                if (j == mark.Length) image[i] = (byte)'X';
            }
            return Assembly.Load(image);
        }
    }
}
