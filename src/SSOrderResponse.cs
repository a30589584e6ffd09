/*
 * Plain data holder for an order list in which each entry carries an order ID, order key and
 * status as strings.
 */
using System.Collections.Generic;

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
