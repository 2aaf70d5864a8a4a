using System.Collections.Generic;
using System.Linq;

namespace Renlavex.Actions
{
    public static class IEnumarableExtension
    {
        /// <summary>
        /// Joins the texts of the items with the separator.
        /// </summary>
        public static string ItemsToString<T>(this IEnumerable<T> items, string separator)
        {
            return string.Join(separator, items.Select(z => z?.ToString()));
        }
    }
}
