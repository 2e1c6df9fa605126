using System;
using System.IO;

namespace RendaDex.Tests
{
    /// <summary>
    /// Finds the repository's stubs/ folder from the test's output folder.
    /// </summary>
    static class Stubs
    {
        public static string Folder
        {
            get
            {
                var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                while (dir != null && !Directory.Exists(Path.Combine(dir.FullName, "stubs")))
                    dir = dir.Parent;
                return Path.Combine(dir.FullName, "stubs");
            }
        }

        /// <summary>Puts stubs/ first on PATH, so that host programs such as cmd.exe are found there.</summary>
        public static void PutOnPath()
        {
            var path = Environment.GetEnvironmentVariable("PATH") ?? "";
            if (!path.StartsWith(Folder + Path.PathSeparator))
                Environment.SetEnvironmentVariable("PATH", Folder + Path.PathSeparator + path);
        }
    }
}
