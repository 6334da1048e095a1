namespace Utility
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;

    /// <summary>
    /// Loads libraries that an assembly carries as embedded resources when the runtime cannot find
    /// them on disk.
    /// </summary>
    public static class AssemblyLoading
    {
        /// <summary>
        /// From now on, a library named in dllNames that the runtime cannot resolve is loaded from
        /// the resource "resourceNamespace.name.dll" of the given assembly. A library without such a
        /// resource stays unresolved.
        /// </summary>
        public static void EnableDynamicLoadingForDlls(Assembly assembly, List<string> dllNames, string resourceNamespace)
        {
            var names = new List<string>(dllNames);
            AppDomain.CurrentDomain.AssemblyResolve += (sender, args) =>
            {
                var name = new AssemblyName(args.Name).Name;
                if (!names.Contains(name))
                {
                    return null;
                }

                using (var stream = assembly.GetManifestResourceStream($"{resourceNamespace}.{name}.dll"))
                {
                    if (stream == null)
                    {
                        return null;
                    }

                    using (var memory = new MemoryStream())
                    {
                        stream.CopyTo(memory);
                        return Assembly.Load(memory.ToArray());
                    }
                }
            };
        }
    }
}
