/*
 * Provides extension helpers on any object or sequence for null checks and emptiness tests.
 */
using System.Collections;

namespace NetOpenX.Rest.Utils
{
    public static class UtiliyExtentions
    {
        public static bool isAssigned(this object value)
        {
            return value != null;
        }

        public static bool isNotAssigned(this object value)
        {
            return value == null;
        }

        /// <summary>
        /// Whether the sequence holds anything; false for null.
        /// </summary>
        public static bool HasItems(this IEnumerable items)
        {
            // Asks only for the first element, so a lazy or endless sequence is not run through;
            // true means the sequence has at least one item.
            return items != null && items.GetEnumerator().MoveNext();
        }
    }
}
