/*
 * Lazily yields the first element seen for each key, in source order, and skips any later element
 * whose key the HashSet already holds under TKey's default equality.
 */
using System;
using System.Collections.Generic;


namespace TaldaRia.Domain.Models.Shared
{
    public static class DistinctClass
    {
        public static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        {
            var seenKeys = new HashSet<TKey>();
            foreach (var element in source)
            {
                if (seenKeys.Add(keySelector(element)))
                {
                    yield return element;
                }
            }
        }
    }
}
