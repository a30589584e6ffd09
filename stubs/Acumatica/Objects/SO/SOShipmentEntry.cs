// Part of a plain in-memory stand-in for the Acumatica host (application part), not the real
// Acumatica application. Shipment entry graph: the shipment header (Document and CurrentDocument
// share the SOShipment cache), its lines, packages and currency info, and the sales order
// preferences. The application extensions (SOOrderExtension, CreateShipmentExtension,
// ConfirmShipmentExtension, PackageDetail) and the add-on's SSSOShipmentEntryExt attach to it.
using System.Collections.Generic;
using System.Linq;
using PX.Data;
using PX.Objects.CM;
using PX.Objects.SO.GraphExtensions.SOShipmentEntryExt;

namespace PX.Objects.SO
{
    public class SOShipmentEntry : PXGraph<SOShipmentEntry>
    {
        public PXSave<SOShipment> Save;

        public PXSelect<SOShipment> Document;

        public PXSelect<SOShipment,
            Where<SOShipment.shipmentNbr, Equal<Current<SOShipment.shipmentNbr>>>> CurrentDocument;

        public PXSelect<SOShipLine,
            Where<SOShipLine.shipmentNbr, Equal<Current<SOShipment.shipmentNbr>>>> Transactions;

        public PXSelect<SOPackageDetailEx,
            Where<SOPackageDetailEx.shipmentNbr, Equal<Current<SOShipment.shipmentNbr>>>> Packages;

        public PXSelect<CurrencyInfo,
            Where<CurrencyInfo.curyInfoID, Equal<Current<SOShipment.curyInfoID>>>> currencyinfo;

        /// <summary>Current is never null: the stored preferences row, or a default one.</summary>
        public PXSelect<SOSetup> sosetup;

        public SOShipmentEntry()
        {
            CurrencyInfoAttribute.Bind(Document.Cache, this, currencyinfo);
            SetSetupCurrent();
        }

        public override void Clear()
        {
            base.Clear();
            SetSetupCurrent();
        }

        private void SetSetupCurrent()
        {
            sosetup.Current = PXSelectReadonly<SOSetup>.Select(this).FirstTableItems.FirstOrDefault()
                ?? new SOSetup { RequireShipmentTotal = false };
        }

        /// <summary>The graph of the document the shipment was made from: sales order entry.</summary>
        public virtual PXGraph GetOrigDocumentGraph(string origDocumentType)
        {
            return CreateInstance<SOOrderEntry>();
        }

        /// <summary>The base quantity and the weight of a line follow its shipped quantity.</summary>
        protected virtual void _(Events.FieldUpdated<SOShipLine, SOShipLine.shippedQty> e)
        {
            SOShipLine line = e.Row;
            line.BaseQty = line.ShippedQty;
            line.ExtWeight = line.UnitWeigth.GetValueOrDefault() * line.ShippedQty.GetValueOrDefault();
        }

        /// <summary>The shipment's quantity and line total, and the shipped quantity of its order links, follow its lines.</summary>
        protected virtual void _(Events.RowUpdated<SOShipLine> e)
        {
            UpdateTotals(e.Row, false);
        }

        protected virtual void _(Events.RowDeleting<SOShipLine> e)
        {
            UpdateTotals(e.Row, true);
        }

        private void UpdateTotals(SOShipLine changed, bool deleted)
        {
            SOShipment shipment = Document.Current;
            if (shipment == null || changed == null || changed.ShipmentNbr != shipment.ShipmentNbr)
            {
                return;
            }
            List<SOShipLine> lines = Transactions.Select().FirstTableItems
                .Where(l => !deleted || l.LineNbr != changed.LineNbr)
                .ToList();
            shipment.ShipmentQty = lines.Sum(l => l.ShippedQty.GetValueOrDefault());
            shipment.LineTotal = lines.Sum(l => l.ShippedQty.GetValueOrDefault() * l.UnitPrice.GetValueOrDefault());
            Document.Update(shipment);

            PXSelectBase<SOOrderShipment> orderList = GetExtension<SOOrderExtension>()?.OrderList;
            if (orderList == null)
            {
                return;
            }
            foreach (SOOrderShipment link in orderList.Select().FirstTableItems.ToList())
            {
                link.ShipmentQty = lines
                    .Where(l => l.OrigOrderType == link.OrderType && l.OrigOrderNbr == link.OrderNbr)
                    .Sum(l => l.ShippedQty.GetValueOrDefault());
                orderList.Update(link);
            }
        }

        /// <summary>A package inserted without a line number gets the next one of its shipment.</summary>
        protected virtual void _(Events.FieldDefaulting<SOPackageDetailEx, SOPackageDetailEx.lineNbr> e)
        {
            string shipmentNbr = e.Row?.ShipmentNbr ?? Document.Current?.ShipmentNbr;
            int last = PXSelect<SOPackageDetailEx,
                    Where<SOPackageDetailEx.shipmentNbr, Equal<Required<SOPackageDetailEx.shipmentNbr>>>>
                .Select(this, shipmentNbr).FirstTableItems
                .Select(p => p.LineNbr ?? 0)
                .DefaultIfEmpty(0)
                .Max();
            e.NewValue = last + 1;
        }

        /// <summary>Package contents: split quantities packed into the current package.</summary>
        public class PackageDetail : PXGraphExtension<SOShipmentEntry>
        {
            public static bool IsActive() => true;

            public PXSelect<SOShipLineSplitPackage,
                Where<SOShipLineSplitPackage.shipmentNbr, Equal<Current<SOShipment.shipmentNbr>>,
                    And<SOShipLineSplitPackage.packageLineNbr, Equal<Current<SOPackageDetailEx.lineNbr>>>>> PackageDetailSplit;
        }
    }
}
