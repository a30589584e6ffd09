/*
 * Keeps shipments in step with their sales orders and with DorriDor. On any shipment update it
 * joins the customer order numbers of all linked sales orders into one field. On save of a
 * shipment whose Status is "N", it copies freight, premium freight and tax from those orders,
 * prorated by shipped quantity, and may replace the freight cost with an imported shipping cost.
 * On delete it asks DorriDor, through SSOrderHelper, whether an order with the shipment's
 * number is still active, and throws to stop the deletion if so. Each handler first reads the
 * single SSSetup record and changes nothing without one.
 */
using Autofac;
using PX.Data;
using PX.Objects.CS;
using PX.Objects.IN;
using PX.Objects.SO;
using Serilog.Core;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DorriDor
{
  public class SSSOShipmentEntryExt : PXGraphExtension<SOShipmentEntry>
  {
    /// <summary>
    /// Resolved once in Initialize; the deletion handler passes it to SSOrderHelper and writes its
    /// own outcome messages through it.
    /// </summary>
    private Logger _logger;
    public PXSelect<SSSetup> SSSettings;
    /// <summary>
    /// Log rows newest first by request id, so SelectSingle yields the highest id used, which
    /// numbers the next request.
    /// </summary>
    public PXSelectOrderBy<SSLog, OrderBy<Desc<SSLog.requestId>>> SSLastLog;
    /// <summary>
    /// The deletion handler takes the original order number of the first line of the shipment, for
    /// logging only.
    /// </summary>
    public PXSelectReadonly<SOShipLine, Where<SOShipLine.shipmentNbr, Equal<Required<SOShipLine.shipmentNbr>>>> SSShipLines;
    /// <summary>
    /// Parameters are the order type, then the order number.
    /// </summary>
    public PXSelectReadonly<SOOrder, Where<SOOrder.orderType, Equal<Required<SOOrder.orderType>>,
                                                  And<SOOrder.orderNbr, Equal<Required<SOOrder.orderNbr>>>>> SSSOOrders;

    /// <summary>
    /// Always true, so the extension is enabled unconditionally.
    /// </summary>
    public static bool IsActive()
    {
      return true;
    }

    public override void Initialize()
    {
      base.Initialize();
      using (ILifetimeScope scope = SSDIContainer.Scope)
      {
        this._logger = scope.Resolve<ISSSimpleLogger>().Logger;
      }
    }

    protected virtual void _(PX.Data.Events.RowUpdated<SOShipment> e)
    {
      SOShipment row = e.Row;
      if (row != null)
      {
        // Without a setup record the customer order list is left unchanged.
        if (this.SSSettings.SelectSingle() != null)
        {
          this.SSSettings.Current = this.SSSettings.SelectSingle();

          //SO Customer Order list
          string soOrders = string.Empty;
          // OrderList holds the SOOrderShipment links of the current shipment; each link's sales
          // order is read to get its CustomerOrderNbr.
          foreach (PXResult<SOOrderShipment> result in Base.GetExtension<PX.Objects.SO.GraphExtensions.SOShipmentEntryExt.SOOrderExtension>().OrderList.Select())
          {
            var orderShipment = (SOOrderShipment)result;
            SOOrder orderInfo = SSSOOrders.SelectSingle(orderShipment.OrderType, orderShipment.OrderNbr);

            // A missing order or an empty customer order number still adds a comma, leaving an
            // empty entry; orders PO1 and PO2 give "PO1,PO2," at this point.
            soOrders = soOrders + orderInfo?.CustomerOrderNbr + ",";
          }
          // Only the trailing separator is removed, so "PO1,PO2," becomes "PO1,PO2".
          if (!string.IsNullOrEmpty(soOrders))
          {
            soOrders = soOrders.TrimEnd(',');
          }


          //Update shipment extension
          if (Base.CurrentDocument.Current != null)
          {
            // Written to the current document rather than e.Row; the field holds up to 2000
            // characters.
            Base.CurrentDocument.Current.GetExtension<SSSOShipmentExt>().UsrSSSOCustomerOrderNbr = soOrders;
          }
        }
      }
    }

    /// <summary>
    /// Runs before the shipment is removed; a PXException thrown here cancels the deletion and
    /// shows its message.
    /// </summary>
    protected virtual void _(PX.Data.Events.RowDeleting<SOShipment> e)
    {
      SOShipment row = e.Row;

      if (row != null)
      {
        if (this.SSSettings.SelectSingle() != null)
        {
          this.SSSettings.Current = this.SSSettings.SelectSingle();
          // An unset notification flag counts as enabled.
          bool notify = SSSettings.Current.NotifyOnShipmentDeletion ?? true;

          // The setting is a comma-separated list that is compared exactly, without trimming
          // spaces, to the shipment's ship via; with no list the check is skipped.
          string[] validShipVias = SSSettings.Current.ShipVia?.Split(',');

          if (SSSettings.Current.ExportEntityType == "Shipment" && notify &&
            Base.Document.Current.ShipVia != null && validShipVias != null &&
            validShipVias.Contains(Base.Document.Current.ShipVia))
          {
            string shipmentNbr = row.ShipmentNbr;
            string SONbr = SSShipLines.SelectSingle(shipmentNbr)?.OrigOrderNbr;
            
            // Credentials are required only once the shipment qualifies for the DorriDor check.
            if (SSSettings.Current.ApiKey == null || SSSettings.Current.ApiPassword == null)
            {
              throw new PXException("Dorridor Preferences are not set. You must enter required settings.");
            }

            // RequestId continues from the newest log entry: a last id of 41 gives 42, and an
            // empty log gives 1.
            SSLoggerProperties logprops = new SSLoggerProperties
            {
              ActionName = "Deletion",
              EntityType = "Shipment",
              RequestId = SSLastLog.SelectSingle() != null ? SSLastLog.SelectSingle().RequestId.GetValueOrDefault() + 1 : 1,
              SalesOrderNbr = SONbr ?? string.Empty,
              ShipmentNbr = shipmentNbr,
              ShipNotifyData = string.Empty
            };


            string userName = Base.Accessinfo.UserName;
            SSOrderResponseInfo orderResponseInfo = SSOrderHelper.GetSsOrder(logprops, shipmentNbr, userName, SSSettings.Current, _logger);

            string message;

            // An order found with an id and any status but "cancelled" blocks the deletion; no
            // response, or a cancelled order, lets it go ahead.
            if (orderResponseInfo != null && orderResponseInfo.orderId != null && orderResponseInfo.orderStatus != "cancelled")
            {
              message = "Shipment " + shipmentNbr + " could not be deleted by user " + userName + ". There is an active shipment with the same number in the DorriDor account";
              _logger.Error(logprops, message);

              throw new PXException("An order with the same number is already active in the DorriDor account. Please delete or cancel the order in DorriDor to be able to delete it in Acumatica.");
            }
            else
            {
              message = "Shipment " + shipmentNbr + " deleted by user " + userName + ". No active shipment with the same number in the DorriDor account";
              _logger.Information(logprops, message);
            }
          }
        }
      }
    }

    /// <summary>
    /// Fills amounts from the sales orders before an inserted or updated shipment is saved; deletes
    /// return at once.
    /// </summary>
    protected virtual void _(PX.Data.Events.RowPersisting<SOShipment> e)
    {
      if (e.Row == null) return;
      if (e.Operation == PXDBOperation.Delete) return;
      // Amounts are refreshed only while Status is "N"; with other statuses the stored values stay
      // as they are.
      if (e.Row.Status == "N")
      {
        if (this.SSSettings.SelectSingle()?.ExportEntityType == "Shipment")
        {
          decimal? freightAmt = 0;
          decimal? taxAmt = 0;
          decimal? freightPrice = 0;

          // Keys missing from the result, as when no orders are linked, leave the amounts at zero.
          foreach (var kvp in GetFreightAmount(this.Base.Document.Current.ShipmentNbr))
          {
            if (kvp.Key == "FreightAmt") freightAmt = kvp.Value;
            if (kvp.Key == "TaxAmt") taxAmt = kvp.Value;
            if (kvp.Key == "FreightPrice") freightPrice = kvp.Value;
          }

          e.Row.GetExtension<SSSOShipmentExt>().UsrSSTaxAmount = taxAmt;
          e.Row.GetExtension<SSSOShipmentExt>().UsrSSPremiumFreightAmount = freightAmt;
          e.Row.GetExtension<SSSOShipmentExt>().UsrSSFreightPrice = freightPrice;
        }

        //Shipping Cost
        if ((e.Row.GetExtension<SSSOShipmentExt>().UsrSSShippingCost != null) &&
          (this.SSSettings.SelectSingle()?.ImportFreightCostvalue == true) && 
              (this.SSSettings.SelectSingle()?.ModifyShipViaonShipmentConfirmation == true || 
              this.SSSettings.SelectSingle()?.ModifyShipViaonShipmentConfirmation == false))
        {
          // With an imported shipping cost and ImportFreightCostvalue set, it replaces the freight
          // cost of the current document.
          Base.CurrentDocument.Current.CuryFreightCost = e.Row.GetExtension<SSSOShipmentExt>().UsrSSShippingCost;
        }
      }
    }

    /// <summary>
    /// Sums freight price, premium freight and tax over every order linked to the current shipment,
    /// under the keys FreightPrice, FreightAmt and TaxAmt; it returns an empty dictionary when no
    /// orders are linked.
    /// </summary>
    public Dictionary<string, decimal?> GetFreightAmount(string shipmentNbr)
    {
      Dictionary<string, decimal?> dict = new Dictionary<string, decimal?>();

      foreach (PXResult<SOOrderShipment> result in Base.GetExtension<PX.Objects.SO.GraphExtensions.SOShipmentEntryExt.SOOrderExtension>().OrderList.Select())
      {
        var orderShipment = (SOOrderShipment)result;

        SOOrder orderInfo = PXSelectReadonly<SOOrder, Where<SOOrder.orderNbr, Equal<Required<SOOrder.orderNbr>>,
          And<SOOrder.orderType, Equal<Required<SOOrder.orderType>>>>>.Config.Select(Base, orderShipment.OrderNbr, orderShipment.OrderType);

        // A fully shipped order contributes its whole amounts.
        if (orderInfo.OrderQty == orderShipment.ShipmentQty)
        {
          // All three keys are added together for the first order, so testing two of them tells
          // whether to add or accumulate.
          if (dict.ContainsKey("FreightAmt") && dict.ContainsKey("TaxAmt"))
          {
            dict["FreightPrice"] = dict["FreightPrice"] + orderInfo.CuryFreightAmt;
            dict["FreightAmt"] = dict["FreightAmt"] + orderInfo.CuryPremiumFreightAmt;
            dict["TaxAmt"] = dict["TaxAmt"] + orderInfo.CuryTaxTotal;
          }
          else
          {
            dict.Add("FreightPrice", orderInfo.CuryFreightAmt);
            dict.Add("FreightAmt", orderInfo.CuryPremiumFreightAmt);
            dict.Add("TaxAmt", orderInfo.CuryTaxTotal);
          }
        }
        else
        {
          // A partial shipment gets a share proportional to quantity: freight of 50 on an order of
          // 10 with 4 shipped adds 50 / 10 × 4 = 20. Amounts that are not positive count as zero.
          decimal? freightPerQtyAmt = orderInfo.CuryFreightAmt > 0 ? orderInfo.CuryFreightAmt / orderInfo.OrderQty : 0;
          decimal? premiumFreightPerQtyAmt = orderInfo.CuryPremiumFreightAmt > 0 ? orderInfo.CuryPremiumFreightAmt / orderInfo.OrderQty : 0;
          decimal? taxPerQtyAmt = orderInfo.CuryTaxTotal > 0 ? orderInfo.CuryTaxTotal / orderInfo.OrderQty : 0;

          if (dict.ContainsKey("FreightAmt") && dict.ContainsKey("TaxAmt"))
          {
            dict["FreightPrice"] = dict["FreightPrice"] + (freightPerQtyAmt * orderShipment.ShipmentQty);
            dict["FreightAmt"] = dict["FreightAmt"] + (premiumFreightPerQtyAmt * orderShipment.ShipmentQty);
            dict["TaxAmt"] = dict["TaxAmt"] + (taxPerQtyAmt * orderShipment.ShipmentQty);
          }
          else
          {
            dict.Add("FreightPrice", freightPerQtyAmt * orderShipment.ShipmentQty);
            dict.Add("FreightAmt", premiumFreightPerQtyAmt * orderShipment.ShipmentQty);
            dict.Add("TaxAmt", taxPerQtyAmt * orderShipment.ShipmentQty);
          }
        }
      }

      return dict;
    }
  }
}
