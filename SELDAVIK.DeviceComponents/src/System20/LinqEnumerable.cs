/*
 * Provides three extension methods that walk a sequence once, in enumeration order, and stop at
 * the first element whose value satisfies the predicate. Each throws ArgumentNullException for a
 * null source or predicate before iterating.
 */
using System.Collections.Generic;

namespace System20
{
    /// <summary>
    /// A subset of LINQ to Objects implemented with C# 2.0 with .NET Framework 2.0 for use on .NET Compact Framework 2.0
    /// </summary>
    internal static class LinqEnumerable
    {
        #region 拡張メソッド

        /// <summary>述語を満たす最初の要素、なければデフォルト値</summary>
        public static TSource FirstOrDefault<TSource>(
            this IEnumerable<TSource> source,
            Func<TSource, bool> predicate
        )
        {
            if (source == null)
                throw new System.ArgumentNullException("source");
            if (predicate == null)
                throw new System.ArgumentNullException("predicate");

            foreach (TSource element in source)
            {
                if (predicate(element))
                {
                    return element;
                }
            }

            // The default is null for reference types and 0 for int, so a matching element equal
            // to that value cannot be told apart from no match.
            return default(TSource);
        }


        /// <summary>述語を満たす要素の有無</summary>
        public static bool Any<TSource>(
            this IEnumerable<TSource> source,
            Func<TSource, bool> predicate
        )
        {
            if (source == null)
                throw new System.ArgumentNullException("source");
            if (predicate == null)
                throw new System.ArgumentNullException("predicate");

            // Iteration stops at the first match, so later elements are never passed to the
            // predicate.
            foreach (TSource element in source)
            {
                if (predicate(element))
                {
                    return true;
                }
            }

            return false;
        }


        /// <summary>述語が満たされる値を持つキーを探す</summary>
        public static TKey FindKey<TKey, TValue>(
            this IEnumerable<KeyValuePair<TKey, TValue>> source,
            Func<TValue, bool> predicate,
            TKey defaultKey
        )
        {
            if (source == null)
                throw new System.ArgumentNullException("source");
            if (predicate == null)
                throw new System.ArgumentNullException("predicate");

            // The predicate tests values, and the key of the first matching pair is returned; for
            // the pairs {A:1, B:2} with predicate v > 1 the result is B, and if nothing matches
            // the result is defaultKey.
            foreach (KeyValuePair<TKey, TValue> element in source)
            {
                if (predicate(element.Value))
                {
                    return element.Key;
                }
            }

            return defaultKey;
        }


        #endregion
    }
}
