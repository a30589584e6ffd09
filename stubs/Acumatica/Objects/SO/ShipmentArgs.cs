// Part of a plain in-memory stand-in for the Acumatica host (application part), not the real
// Acumatica application. Arguments of CreateShipmentExtension.CreateShipment and
// ConfirmShipmentExtension.ConfirmShipment.
using System;
using PX.Data;
using PX.Objects.Common;

namespace PX.Objects.SO
{
    public class CreateShipmentArgs
    {
        /// <summary>The order's graph (an SOOrderEntry).</summary>
        public PXGraph Graph { get; set; }
        public bool MassProcess { get; set; }
        public SOOrder Order { get; set; }
        /// <summary>Only lines of this warehouse go into the shipment.</summary>
        public int? SiteID { get; set; }
        public DateTime? ShipDate { get; set; }
        public DateTime? EndDate { get; set; }
        public bool UseOptimalShipDate { get; set; }
        /// <summary>SOOperation of the shipment ("I").</summary>
        public string Operation { get; set; }
        /// <summary>Receives the shipment that is created.</summary>
        public DocumentList<SOShipment> ShipmentList { get; set; }
        public PXQuickProcess.ActionFlow QuickProcessFlow { get; set; }
    }
}

namespace PX.Objects.SO.Models
{
    public class ConfirmShipmentArgs
    {
        public ConfirmShipmentArgs(SOShipment shipment, PXGraph origGraph, bool massProcess)
        {
            Shipment = shipment;
            OrigGraph = origGraph;
            MassProcess = massProcess;
        }

        internal SOShipment Shipment { get; }
        /// <summary>Graph of the originating document (see SOShipmentEntry.GetOrigDocumentGraph).</summary>
        internal PXGraph OrigGraph { get; }
        internal bool MassProcess { get; }
    }
}
