using System.Collections.Generic;

namespace RendaDex.Media.DBDAO
{
    /// <summary>
    /// Helpers on collections that the DAOs call as extension methods.
    /// </summary>
    public static class CollectionExtensions
    {
        /// <summary>The items joined by the separator, e.g. "a,b" for a and b with ",".</summary>
        public static string Combine(this IEnumerable<string> items, string separator)
        {
            return string.Join(separator, items);
        }
    }
}
