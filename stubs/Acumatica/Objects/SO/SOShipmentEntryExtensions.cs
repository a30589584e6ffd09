// Part of a plain in-memory stand-in for the Acumatica host (application part), not the real
// Acumatica application. Extensions of SOShipmentEntry: the order links of the current shipment,
// shipment creation from a sales order, and shipment confirmation.
using System;
using System.Collections.Generic;
using System.Linq;
using PX.Data;
using PX.Objects.CM;
using PX.Objects.Common;
using PX.Objects.CS;
using PX.Objects.IN;
using PX.Objects.SO.Models;

namespace PX.Objects.SO.GraphExtensions.SOShipmentEntryExt
{
    /// <summary>The sales orders the current shipment was made from.</summary>
    public class SOOrderExtension : PXGraphExtension<SOShipmentEntry>
    {
        public static bool IsActive() => true;

        public PXSelect<SOOrderShipment,
            Where<SOOrderShipment.shipmentNbr, Equal<Current<SOShipment.shipmentNbr>>>> OrderList;
    }

    /// <summary>Creates a shipment from the open lines of a sales order at one warehouse.</summary>
    public class CreateShipmentExtension : PXGraphExtension<SOShipmentEntry>
    {
        private const string NumberPrefix = "SH";
        private const int NumberDigits = 6;

        public static bool IsActive() => true;

        /// <summary>
        /// Makes one open shipment of args.Order for args.SiteID: a line for each order line of that
        /// warehouse with open quantity (shipping all of it), the link to the order and a currency
        /// info. The shipment is saved, becomes Document.Current and is added to args.ShipmentList.
        /// </summary>
        public virtual void CreateShipment(CreateShipmentArgs args)
        {
            SOOrder order = args.Order;
            if (order == null)
                throw new PXException("There is no sales order to ship.");

            List<SOLine> lines = PXSelectReadonly<SOLine,
                    Where<SOLine.orderType, Equal<Required<SOLine.orderType>>,
                        And<SOLine.orderNbr, Equal<Required<SOLine.orderNbr>>,
                        And<SOLine.siteID, Equal<Required<SOLine.siteID>>>>>>
                .Select(Base, order.OrderType, order.OrderNbr, args.SiteID)
                .FirstTableItems
                .Where(l => l.OpenQty > 0)
                .OrderBy(l => l.LineNbr)
                .ToList();
            if (lines.Count == 0)
                throw new PXException($"Sales order {order.OrderType} {order.OrderNbr} has no open lines to ship from warehouse {args.SiteID}.");

            string operation = args.Operation ?? SOOperation.Issue;
            ShipTerms terms = order.ShipTermsID == null ? null
                : (ShipTerms)PXSelectReadonly<ShipTerms, Where<ShipTerms.shipTermsID, Equal<Required<ShipTerms.shipTermsID>>>>
                    .Select(Base, order.ShipTermsID);

            CurrencyInfo info = Base.currencyinfo.Insert(new CurrencyInfo
            {
                CuryID = order.CuryID,
                CuryEffDate = args.ShipDate
            });

            SOShipment shipment = Base.Document.Insert(new SOShipment
            {
                ShipmentNbr = NextShipmentNbr(),
                ShipmentType = INDocType.Issue,
                Status = SOShipmentStatus.Open,
                Operation = operation,
                ShipDate = args.ShipDate,
                SiteID = args.SiteID,
                CustomerID = order.CustomerID,
                ShipContactID = order.ShipContactID,
                ShipAddressID = order.ShipAddressID,
                ShipVia = order.ShipVia,
                ShipTermsID = order.ShipTermsID,
                FreightAmountSource = terms?.FreightAmountSource ?? FreightAmountSourceAttribute.ShipmentBased,
                OrigDocumentType = order.Behavior,
                CuryID = order.CuryID,
                CuryInfoID = info.CuryInfoID
            });
            Base.Document.Current = shipment;

            decimal shipmentQty = 0m;
            decimal lineTotal = 0m;
            int lineNbr = 0;
            foreach (SOLine line in lines)
            {
                decimal qty = line.OpenQty.GetValueOrDefault();
                Base.Transactions.Insert(new SOShipLine
                {
                    ShipmentNbr = shipment.ShipmentNbr,
                    LineNbr = ++lineNbr,
                    ShipmentType = shipment.ShipmentType,
                    OrigOrderType = line.OrderType,
                    OrigOrderNbr = line.OrderNbr,
                    OrigLineNbr = line.LineNbr,
                    InventoryID = line.InventoryID,
                    SiteID = line.SiteID,
                    Operation = operation,
                    ShippedQty = qty,
                    BaseQty = qty,
                    UnitPrice = line.CuryUnitPrice,
                    UnitWeigth = line.UnitWeigth,
                    ExtWeight = line.UnitWeigth.GetValueOrDefault() * qty
                });
                shipmentQty += qty;
                lineTotal += qty * line.CuryUnitPrice.GetValueOrDefault();
            }

            Base.GetExtension<SOOrderExtension>().OrderList.Insert(new SOOrderShipment
            {
                OrderType = order.OrderType,
                OrderNbr = order.OrderNbr,
                ShipmentNbr = shipment.ShipmentNbr,
                ShipmentType = shipment.ShipmentType,
                ShipmentQty = shipmentQty
            });

            shipment.ShipmentQty = shipmentQty;
            shipment.LineTotal = lineTotal;
            Base.Document.Current = Base.Document.Update(shipment);

            Base.Persist();

            Base.Document.Current = Base.Document.Search<SOShipment.shipmentNbr>(shipment.ShipmentNbr);
            args.ShipmentList?.Add(Base.Document.Current);
        }

        /// <summary>"SH" and six digits, one above the highest such number stored or cached.</summary>
        private string NextShipmentNbr()
        {
            int last = PXSelect<SOShipment>.Select(Base).FirstTableItems
                .Select(s => s.ShipmentNbr)
                .Where(n => n != null && n.Length > NumberPrefix.Length && n.StartsWith(NumberPrefix, StringComparison.Ordinal))
                .Select(n => int.TryParse(n.Substring(NumberPrefix.Length), out int v) ? v : 0)
                .DefaultIfEmpty(0)
                .Max();
            return NumberPrefix + (last + 1).ToString(new string('0', NumberDigits));
        }
    }

    /// <summary>Confirms a shipment: its status becomes Confirmed ("F") and it is saved.</summary>
    public class ConfirmShipmentExtension : PXGraphExtension<SOShipmentEntry>
    {
        public static bool IsActive() => true;

        /// <summary>Makes the shipment the graph's current document.</summary>
        public virtual void PrepareShipmentForConfirmation(SOShipment shipment)
        {
            if (shipment != null && !ReferenceEquals(Base.Document.Current, shipment))
                Base.Document.Current = shipment;
        }

        /// <summary>
        /// Confirms an open shipment. When the preferences require a shipment total, the control
        /// quantity must equal the shipped quantity.
        /// </summary>
        public virtual void ConfirmShipment(ConfirmShipmentArgs args)
        {
            SOShipment shipment = args.Shipment ?? Base.Document.Current;
            if (shipment == null)
                throw new PXException("There is no shipment to confirm.");
            if (shipment.Status != SOShipmentStatus.Open)
                throw new PXException($"Shipment {shipment.ShipmentNbr} is not open and cannot be confirmed.");
            if (Base.sosetup.Current?.RequireShipmentTotal == true && shipment.ControlQty != shipment.ShipmentQty)
                throw new PXException($"The control quantity of shipment {shipment.ShipmentNbr} does not match its shipped quantity.");

            shipment.Status = SOShipmentStatus.Confirmed;
            Base.Document.Current = Base.Document.Update(shipment);
            Base.Persist();
        }
    }
}
