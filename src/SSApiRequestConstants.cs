/*
 * Holds the order-search URL template, where {0} takes an order number, plus JSON and GET strings.
 * The order URL template, the authorization method and POST sit beside them.
 */
namespace DorriDor
{
    /// <summary>
    /// Constants related to the API Request
    /// </summary>
    public class SSApiRequestConstants
    {
        public const string UrlForOrder = "https://ssapi.dorridor.com/orders?orderNumber={0}";
        public const string UrlForOrderDeletion = "https://ssapi.dorridor.com/orders/{0}";
        public const string BasicAuthorizationMethod = "Basic";
        public const string ApplicationJson = "application/json";
        public const string Post = "POST";
        public const string Get = "GET";
    }
}
