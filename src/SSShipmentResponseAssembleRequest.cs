/*
 * Carries the filter and the page of shipments that SSShipmentOrderConversion maps into orders.
 */
using System.Collections.Generic;
using PX.Objects.SO;

namespace DorriDor
{
    public class SSShipmentResponseAssembleRequest : ISSAssembleRequest<SOShipment>
    {
        public SSOrderFilter Filter { get; set; }
        public IEnumerable<SOShipment> Entities { get; set; }
    }
}
