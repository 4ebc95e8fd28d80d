using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace QuaveNix.Tests
{
    /// <summary>
    /// The program keeps its INI files and settings database under the user's ApplicationData
    /// folder (MagIni, MagDataIni, Settings.ApplicationDataPath). Before any test runs, Mono's
    /// ApplicationData (XDG_CONFIG_HOME) is pointed at a folder in the test output, so tests do not
    /// write into the real user folders.
    /// </summary>
    internal static class UserFolders
    {
        [ModuleInitializer]
        internal static void Redirect()
        {
            if (Type.GetType("Mono.Runtime") != null)
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config"));
        }
    }
}

namespace System.Runtime.CompilerServices
{
    /// <summary>The attribute C# needs for a module initializer; net48 does not have it.</summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    internal sealed class ModuleInitializerAttribute : Attribute { }
}
