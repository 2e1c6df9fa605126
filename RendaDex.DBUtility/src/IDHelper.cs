using System;

namespace RendaDex.DBUtility
{
    /// <summary>
    /// New record ids: 32 hex digits without hyphens, so that a prefixed id still fits a 50-character key.
    /// </summary>
    public static class IDHelper
    {
        public static string NewID()
        {
            return Guid.NewGuid().ToString("N");
        }
    }
}
