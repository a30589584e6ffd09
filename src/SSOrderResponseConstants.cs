#region

using System.Collections.Generic;

#endregion

namespace DorriDor
{
    public class SSOrderResponse
    {
        public List<SSOrderResponseInfo> orders { get; set; }
    }

    public class SSOrderResponseInfo
    {
        public string orderId { get; set; }
        public string orderKey { get; set; }
        public string orderStatus { get; set; }
    }
}
