/*
 * Holds the order-search URL template, where {0} takes an order number, plus JSON and GET strings.
 */
namespace DorriDor
{
    /// <summary>
    /// Constants related to the API Request
    /// </summary>
    public class SSApiRequestConstants
    {
        public const string UrlForOrder = "https://ssapi.dorridor.com/orders?orderNumber={0}";
        public const string ApplicationJson = "application/json";
        public const string Get = "GET";
    }
}
