using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;

namespace IdleApps.Tests
{
    /// <summary>
    /// Mono has no WPF, and ZenriVio's classes name WPF types in their fields and signatures. So
    /// that those classes load, WPF's reference assemblies (metadata only: every WPF member throws
    /// when called) are loaded in WPF's place. Mono refuses an assembly marked as a reference
    /// assembly, so the mark's name is changed in the copy loaded here.
    /// </summary>
    internal static class WpfTypes
    {
        [ModuleInitializer]
        internal static void Register()
        {
            // Mono's own WindowsBase lacks types that WPF's other assemblies use, so the reference
            // one is loaded before anything binds Mono's.
            Load("WindowsBase");
            AppDomain.CurrentDomain.AssemblyResolve += (sender, args) => Load(new AssemblyName(args.Name).Name);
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

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}
