/*
 * Splits a list into consecutive chunks of nSize items, with the last chunk holding the remainder.
 */
#region usings

using System;
using System.Collections.Generic;

#endregion

namespace Avatar.DownloadPlugin.Utils
{
    public static class LinqExtensions
    {
        #region SplitList

        /// <summary>
        ///     将list分割成等大的子序列
        /// </summary>
        public static IEnumerable<List<T>> SplitList<T>(this List<T> locations, int nSize = 10)
        {
            for (var i = 0; i < locations.Count; i += nSize)
            {
                // Example: 25 items with size 10 give ranges 0–9, 10–19 and 20–24. Each chunk is a
                // GetRange copy, produced only as the caller enumerates.
                yield return locations.GetRange(i, Math.Min(nSize, locations.Count - i));
            }
        }

        #endregion
    }
}
