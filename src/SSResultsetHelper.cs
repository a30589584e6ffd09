/*
 * Turns each query result into a field-name-to-value dictionary through the cache's ToDictionary,
 * keeping the input order.
 */
using System.Collections.Generic;
using PX.Data;
using System.Linq;

namespace DorriDor
{
	public static class SSResultsetHelper
	{
		#region Methods

		public static List<Dictionary<string, object>> GetRowsAsDictionary(this PXCache cache, IEnumerable<PXResult> result)
		{
			return result.Select(cache.ToDictionary).ToList();
		}

		#endregion
	}
}
