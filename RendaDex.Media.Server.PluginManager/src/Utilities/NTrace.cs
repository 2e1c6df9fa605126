using System;
using System.Diagnostics;

namespace RendaDex.Media.Server.PluginManager.Utilities
{
    public static class NTrace
    {
        /// <summary>
        /// Writes an application's error to the trace listeners.
        /// </summary>
        public static void LogAppError(string application, Exception exception)
        {
            Trace.TraceError("{0}: {1}", application, exception);
        }
    }
}
