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
            return GraphHelper.RowCast<TNode>(resultSet).ToList();
        }
    }
}
