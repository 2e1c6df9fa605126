using System;

namespace RendaDex.Tests.DBDAO.Players
{
    /// <summary>Unique ids for the rows the tests make.</summary>
    static class Rows
    {
        public static string Unique(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 12);
        }
    }
}
