/*
 * Talks to the shipping service over HTTP. A v1 call finds an order by number using key and
 * password credentials. v2 calls read and update a shipment by its external ID, with an api-key
 * header. UpdateDeliveryDates chains the v2 calls: it fetches the full shipment, replaces the two
 * dates from the sales order, sends the whole object back, and logs each step. The
 * loggerProperties object is shared state: GetShipment and PostDataToDorridor set
 * ShipNotifyData, and UpdateDeliveryDates reads the saved reply from it. Every call blocks until
 * the reply arrives.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;
using PX.Data;
using PX.Objects.SO;

namespace DorriDor
{
    public class SSOrderHelper
    {
        #region Utility Methods

        /// <summary>
        /// Returns the first order the service lists for that number. If the request or the parsing
        /// throws, the failure is logged and null is returned.
        /// </summary>
        public static SSOrderResponseInfo GetSsOrder(
            ISSLoggerProperties loggerProperties,
            string orderID,
            string currentUser,
            SSSetup credentials,
            Serilog.Core.Logger logger)
        {
            string responseFromServer = null;

            var request = (HttpWebRequest) WebRequest.Create(string.Format(ApiBase("https://ssapi.dorridor.com/") + "orders?orderNumber={0}", orderID));
            request.Method = "GET";
            request.ContentType = "application/json";
            // PreAuthenticate sends the credentials with the first request instead of waiting for
            // an authentication challenge.
            request.Credentials = new NetworkCredential(credentials.ApiKey, credentials.ApiPassword);
            request.PreAuthenticate = true;
            // ServicePointManager is process-wide, so this sets TLS 1.2 for every later connection
            // the process opens through it, not just this one.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            try
            {
                using (var response = (HttpWebResponse) request.GetResponse())
                {
                    // A non-OK status is logged, but the body is still read and parsed.
                    if (response.StatusCode != HttpStatusCode.OK)
                    {
                        var message = SSFormatterHelper.MessageFormatter(currentUser, response.StatusCode);

                        logger.Error(loggerProperties, message);
                    }

                    var stream = response.GetResponseStream();

                    if (stream != null && stream != Stream.Null)
                    {
                        using (var reader = new StreamReader(stream))
                        {
                            responseFromServer = reader.ReadToEnd();
                        }
                    }

                    // If no body was read, responseFromServer is null and deserializing throws.
                    // The catch below turns that into a logged null result.
                    var root = JsonConvert.DeserializeObject<SSOrderResponse>(responseFromServer);

                    // FirstOrDefault yields null when the returned list is empty.
                    return root.orders.FirstOrDefault();
                }
            }
            catch (Exception exception)
            {
                var message = SSFormatterHelper.ExceptionFormatter(exception.Message, currentUser);

                logger.Error(loggerProperties, message);

                return null;
            }
        }

        /// <summary>
        /// Returns the raw JSON of the shipment with that external ID. On an error status it
        /// returns null, puts the response summary in ShipNotifyData, and logs the body as an
        /// error.
        /// </summary>
        public string GetShipment(SSSetup ssSetup, string externalShipmentId, Serilog.Core.Logger logger, SSLoggerProperties loggerProperties)
        {
            using var client = new HttpClient();
            
            client.BaseAddress = new Uri(ApiBase("https://api.dorridor.com/"));
            client.DefaultRequestHeaders.Add("api-key", ssSetup.DorriDorV2ApiKey);

            var response = client.GetAsync($"/v2/shipments/external_shipment_id/{externalShipmentId}").GetAwaiter().GetResult();
            var responseContent = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();

            if (!response.IsSuccessStatusCode)
            {
                loggerProperties.ShipNotifyData = response.ToString();
                logger.Error(loggerProperties, responseContent);

                responseContent = null;
            }

            return responseContent;
        }

        /// <summary>
        /// Returns true only when the service accepts the update; on false, error holds a localized
        /// reason. Each date is sent as the order's date if that is later than the current UTC
        /// time. Otherwise, or when the date is empty, the current UTC time plus one day is sent.
        /// </summary>
        public bool UpdateDeliveryDates(SSSetup settings, string externalShipmentId, SOOrder soOrder, Serilog.Core.Logger logger, SSLoggerProperties loggerProperties, out string error)
        {
            error = null;

            // Fetch the SS shipment so we can rebuild a full, valid payload for the update by modifying the two date fields.
            var getShipmentResponse = GetShipment(settings, externalShipmentId, logger, loggerProperties);

            if (getShipmentResponse == null)
            {
                error = PXMessages.LocalizeFormatNoPrefix(
                    "The shipment {0} was not found in DorriDor.",
                    externalShipmentId);

                return false;
            }

            // The whole shipment is kept, so the PUT carries every field the service returned with
            // only the two dates changed.
            var responseRoot = JsonConvert.DeserializeObject<DorriDor.SS.Descriptor.SSShipmentResponse.Root>(getShipmentResponse);

            loggerProperties.ShipNotifyData = getShipmentResponse;
            logger.Information(loggerProperties, PXMessages.LocalizeFormatNoPrefix(
                "Step 1 - DorriDor shipment {0} found for external shipment ID {1}. Current ship-by date: {2}, deliver-by date: {3}.",
                responseRoot.shipment_id, externalShipmentId,
                FormatTraceDate(responseRoot.ship_by_date), FormatTraceDate(responseRoot.deliver_by_date)));

            // Example: a ShipDate two days ahead is sent unchanged, while one already past becomes
            // now plus 24 hours. A null date makes the comparison false and takes the fallback.
            responseRoot.ship_by_date = soOrder.ShipDate > DateTime.UtcNow ? soOrder.ShipDate : DateTime.UtcNow.AddDays(1);
            responseRoot.deliver_by_date = soOrder.RequestDate > DateTime.UtcNow ? soOrder.RequestDate : DateTime.UtcNow.AddDays(1);

            var jsonConvertedData = JsonConvert.SerializeObject(responseRoot);
            loggerProperties.ShipNotifyData = jsonConvertedData;

            logger.Information(loggerProperties, PXMessages.LocalizeFormatNoPrefix(
                "Step 2 - Sending ship-by date {0} and deliver-by date {1} to DorriDor (sales order Ship On: {2}, Requested On: {3}).",
                FormatTraceDate(responseRoot.ship_by_date), FormatTraceDate(responseRoot.deliver_by_date),
                FormatTraceDate(soOrder.ShipDate), FormatTraceDate(soOrder.RequestDate)));

            if (!PostDataToDorridor(settings, jsonConvertedData, responseRoot, logger, loggerProperties))
            {
                error = PXMessages.LocalizeNoPrefix(
                    "DorriDor did not accept the delivery dates update. Check the DorriDor Log Details screen.");

                return false;
            }

            // PostDataToDorridor put the service's reply in ShipNotifyData, so this reads the
            // shipment as updated. Null values in the reply are ignored rather than assigned.
            var updatedShipment = JsonConvert.DeserializeObject<DorriDor.SS.Descriptor.SSShipmentResponse.Root>(
                loggerProperties.ShipNotifyData,
                new JsonSerializerSettings {NullValueHandling = NullValueHandling.Ignore});

            logger.Information(loggerProperties, PXMessages.LocalizeFormatNoPrefix(
                "Step 3 - DorriDor accepted the update. Returned ship-by date: {0}, deliver-by date: {1}.",
                FormatTraceDate(updatedShipment?.ship_by_date), FormatTraceDate(updatedShipment?.deliver_by_date)));

            // Cleared so later events logged with the same properties object do not carry this
            // payload.
            loggerProperties.ShipNotifyData = null;

            return true;
        }

        /// <summary>
        /// The DorriDor host given, unless the DORRIDOR_API_URL setting names another base address
        /// for the v1 and v2 requests.
        /// </summary>
        private static string ApiBase(string dorriDorHost)
        {
            var url = Environment.GetEnvironmentVariable("DORRIDOR_API_URL");
            return string.IsNullOrEmpty(url) ? dorriDorHost : url.TrimEnd('/') + "/";
        }

        /// <summary>
        /// Formats the date as round-trip ISO 8601 text, or the word null when it is missing, so
        /// the trace always shows a value.
        /// </summary>
        private static string FormatTraceDate(DateTime? date)
            => date?.ToString("o") ?? "null";

        /// <summary>
        /// Sends the full JSON to the shipment's own address, using the service's shipment ID. On
        /// success the reply body goes into ShipNotifyData for the caller to read. On failure the
        /// response summary goes there instead, and the body is logged as an error.
        /// </summary>
        public bool PostDataToDorridor(SSSetup settings, string jsonConvertedData, DorriDor.SS.Descriptor
                .SSShipmentResponse.Root responseRoot, Serilog.Core.Logger logger,
            SSLoggerProperties loggerProperties)
        {
            using var client = new HttpClient();

            client.BaseAddress = new Uri(ApiBase("https://api.dorridor.com/"));
            client.DefaultRequestHeaders.Add("api-key", settings.DorriDorV2ApiKey);

            StringContent content = new StringContent(jsonConvertedData, Encoding.UTF8, "application/json");

            var response = client.PutAsync("/v2/shipments/" + responseRoot.shipment_id, content).GetAwaiter().GetResult();
            var responseContent = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();

            if (!response.IsSuccessStatusCode)
            {
                loggerProperties.ShipNotifyData = response.ToString();
                logger.Error(loggerProperties, responseContent);

                return false;
            }

            loggerProperties.ShipNotifyData = responseContent;

            return true;
        }
        #endregion
    }
}
