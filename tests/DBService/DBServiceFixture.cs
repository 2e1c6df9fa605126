using System;
using System.Diagnostics;
using System.IO;
using System.Net;

namespace RendaDex.Tests.DBService
{
    /// <summary>
    /// Runs the DB web service stand-in (stubs/DBService) for the tests, at the address of the
    /// client's setting, and stops it after them.
    /// </summary>
    public sealed class DBServiceFixture : IDisposable
    {
        readonly Process host;

        public DBServiceFixture()
        {
            host = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(Stubs.Folder, "DBService", "bin", "DBService.dll") + "\"")
                { UseShellExecute = false, RedirectStandardOutput = true });
            // It tells when it listens; the first request then builds the site.
            host.StandardOutput.ReadLine();
            new WebClient().DownloadString(new DBServiceClient.DBClient.DBService().Url);
        }

        public void Dispose()
        {
            host.Kill();
            host.WaitForExit();
        }
    }
}
