// Part of a plain in-memory stand-in for the Acumatica host (application part), not the real
// Acumatica application. Sales order preferences (a single row).
using System;
using PX.Data;

namespace PX.Objects.SO
{
    [Serializable]
    [PXCacheName("Sales Order Preferences")]
    public class SOSetup : PXBqlTable, IBqlTable
    {
        #region RequireShipmentTotal
        public abstract class requireShipmentTotal : PX.Data.BQL.BqlBool.Field<requireShipmentTotal> { }
        [PXDBBool]
        [PXUIField(DisplayName = "Validate Shipment Total on Confirmation")]
        public virtual bool? RequireShipmentTotal { get; set; }
        #endregion
    }
}
