/*
 * Extension methods that shuffle a list in place or pick one of its elements at random.
 */
using System;
using System.Collections.Generic;

namespace BelnoVio.DataProviderService
{
    public static class ListExtension
    {
        /// <summary>
        /// One generator shared by every RandomizeOrder call.
        /// </summary>
        static Random rng = new Random();

        public static void RandomizeOrder<T>(this IList<T> list)
        {

            int n = list.Count;

            // Walks n down from the last index and swaps each slot with a random slot at or before
            // it; a list of 0 or 1 items is left as it is.
            while (n > 1)
            {
                n--;

                /* 0 <= k <= n 인 Random 한 값 선택 */
                int k = rng.Next(n + 1);

                /* 값을 교환함. */
                T value = list[k];
                list[k] = list[n];
                list[n] = value;
            }
        }

        public static T RandomOrDefault<T>(this IList<T> list)
        {
            if (list == null || list.Count == 0)
            {
                return default;
            }

            var random = new Random();
            int index = random.Next(list.Count);
            return list[index];
        }
    }
}
