/*
 * Small LINQ shortcuts. One removes duplicates with default equality and builds an array. The
 * other casts Acumatica query results to a table type and collects them in a list.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PX.Data;

namespace DorriDor
{
    public static class SSEnumerableExtensions
    {
        public static TSource[] ToDistinctArray<TSource>(this IEnumerable<TSource> source)
        {
            return source.Distinct().ToArray();
        }

        public static List<TNode> RowCastList<TNode>(this IEnumerable resultSet) where TNode : IBqlTable
        {
            return resultSet.RowCast<TNode>().ToList();
        }
    }
}
