/*
 * Gives tests fresh GUID strings so their rows do not clash.
 */
using System;

namespace RendaDex.Tests.DBDAO.Resources
{
    /// <summary>Unique ids.</summary>
    static class Rows
    {
        public static string Id() { return Guid.NewGuid().ToString("D"); }
    }
}
