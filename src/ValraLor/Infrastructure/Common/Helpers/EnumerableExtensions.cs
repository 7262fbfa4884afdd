/*
 * Extension helpers over single items and sequences, built on LINQ.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValraLor.Infrastructure.Common.Helpers
{
    public static class EnumerableExtensions
    {
        public static T[] AsArray<T>(this T item)
        {
            return new[] { item };
        }

        public static bool IsNullOrEmpty<T>(this IEnumerable<T> source)
        {
            // A null source returns true without enumerating; otherwise Any reads at most one
            // element.
            return source == null || !source.Any();
        }

        /// <summary>
        /// Keeps the first item of each key, in the source's order.
        /// </summary>
        public static IEnumerable<T> Distinct<T, TKey>(this IEnumerable<T> source, Func<T, TKey> keySelector)
        {
            var seenKeys = new HashSet<TKey>();
            // HashSet.Add returns false for a key already seen, which filters out repeats; the set
            // is shared by every enumeration of the result, so a second pass yields nothing.
            return source.Where(item => seenKeys.Add(keySelector(item)));
        }
    }
}
