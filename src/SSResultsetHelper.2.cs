using PX.Data;
using System.Collections.Generic;
using System.Linq;

namespace DorriDor
{
  public static class SSResultsetHelper
  {
    public static List<Dictionary<string, object>> GetRowsAsDictionary(
      PXCache cache,
      IEnumerable<PXResult> result)
    {
      return result.Select<PXResult, Dictionary<string, object>>(new System.Func<PXResult, Dictionary<string, object>>(cache.ToDictionary)).ToList<Dictionary<string, object>>();
    }
  }
}
