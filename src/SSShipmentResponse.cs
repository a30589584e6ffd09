/*
 * The DorriDor v2 shipment as JSON. Only the id and the two delivery dates are read or changed;
 * every other field the service returns is kept in ExtensionData, so the whole shipment can be
 * sent back unchanged but for the dates.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DorriDor.SS.Descriptor
{
    public class SSShipmentResponse
    {
        public class Root
        {
            public string shipment_id { get; set; }
            public DateTime? ship_by_date { get; set; }
            public DateTime? deliver_by_date { get; set; }

            [JsonExtensionData]
            public IDictionary<string, JToken> ExtensionData { get; set; }
        }
    }
}
