/*
 * Applies a shipment notice, received as XML text in the filter, to sales orders or shipments, and
 * records the result through Serilog under a request id that follows the latest log row. The Ship
 * Notify action deserializes the notice and passes it to ShipNoticeApply. The setup row's export
 * entity type picks the path. In Order mode, one shipment is created per warehouse that has open
 * quantity, then updated and confirmed. In Shipment mode, an existing open shipment is updated and
 * confirmed. Both paths run UpdateShipment, which saves header, currency, lines and carrier fields
 * and then calls PackageDetails to create or update packages.
 */
using Autofac;
using Newtonsoft.Json.Converters;
using PX.Common;
using PX.Data;
using PX.Objects.AR;
using PX.Objects.CR;
using PX.Objects.CS;
using PX.Objects.CM;
using PX.Objects.IN;
using PX.Objects.SO;
using PX.Objects.SO.GraphExtensions.SOShipmentEntryExt;
using PX.Objects.SO.Models;
using Serilog;
using DorriDor;
using PX.Objects.Common;
using PX.Data.BQL.Fluent;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Xml.Serialization;

namespace DorriDor
{
    /// <summary>
    /// Inquiry graph whose filter row holds the raw notice text. Its static helpers work on
    /// SOShipmentEntry graphs that are passed in or created, and never on this graph's own views.
    /// </summary>
    public class SSShipNoticeInq : PXGraph<SSShipNoticeInq>
    {
        /// <summary>
        /// Resolved once in the constructor and kept for the life of the graph instance.
        /// </summary>
        private readonly Serilog.Core.Logger _logger;
        /// <summary>
        /// Current.ShipNotice holds the notice XML as one string; it is both parsed and copied into
        /// the log properties as ShipNotifyData.
        /// </summary>
        public PXFilter<SSShipNotifyXmlHolder> Filter;
        public PXSelect<SOShipment, Where<SOShipment.shipmentNbr, Equal<Required<SOShipment.shipmentNbr>>>> ShipNotifyShipment;
        /// <summary>
        /// Sorted by descending request id, so the first row returned is the latest log entry;
        /// ShipNoticeApply uses it to number the next request.
        /// </summary>
        public PXSelectOrderBy<SSLog, OrderBy<Desc<SSLog.requestId>>> LastLog;
        public PXSelect<CarrierPackage, Where<CarrierPackage.carrierID, Equal<Required<CarrierPackage.carrierID>>>> CarrierPackage;
        /// <summary>
        /// Single setup row whose options decide the entity type, partial-shipment handling,
        /// carrier override, freight import, rate type and default box.
        /// </summary>
        public PXSelect<SSSetup> Settings;
        public PXAction<SSShipNotifyXmlHolder> ShipNotify;

        #region ctor
        /// <summary>
        /// Resolves the logger inside a DI scope; the scope is disposed at the end of the block
        /// while the logger reference stays in the field.
        /// </summary>
        public SSShipNoticeInq()
        {
            using (var scope = SSDIContainer.Scope)
            {
                _logger = scope.Resolve<ISSSimpleLogger>().Logger;
            }
        }
        #endregion

        #region Events
        #region ShipNotify
        /// <summary>
        /// Does nothing when the filter text is null, empty or whitespace; otherwise the XML is
        /// deserialized into SSShipNotice, and a malformed document throws from Deserialize before
        /// any ERP data is touched.
        /// </summary>
        [PXUIField(DisplayName = "Ship Notify")]
        [PXButton]
        public IEnumerable shipNotify(PXAdapter adapter)
        {
            if (!string.IsNullOrWhiteSpace(Filter.Current.ShipNotice))
            {
                SSShipNotice shipNotice; 
                XmlSerializer serializer = new XmlSerializer(typeof(SSShipNotice));

                using (StringReader reader = new StringReader(Filter.Current.ShipNotice))
                {
                    shipNotice = (SSShipNotice)serializer.Deserialize(reader);
                }

                ShipNoticeApply(shipNotice);
            }
            // Returns the adapter's records so the screen keeps its current filter row after the
            // action.
            return adapter.Get();
        }
        #endregion
        #endregion

        #region Actions
        /// <summary>
        /// Chooses the Order or Shipment path from the setup row and logs the outcome of each path.
        /// Errors are logged and then either rethrown or, after a shipment update has already run,
        /// answered with one more confirmation attempt. Both working graphs are cleared at the end
        /// whatever the outcome.
        /// </summary>
        private void ShipNoticeApply(SSShipNotice shipNotice)
        {
            var settings= Settings.SelectSingle();
            var loggerProps = new SSLoggerProperties
            {
                ActionName = "ShipNotify",
                RequestId = (LastLog.SelectSingle() == null) ? 1 : LastLog.SelectSingle().RequestId + 1 ?? 1,
                EntityType = settings.ExportEntityType,
                SalesOrderNbr = settings.ExportEntityType == "Order" ? shipNotice.OrderId.Text : string.Empty,
                ShipmentNbr = settings.ExportEntityType == "Shipment" ? shipNotice.OrderId.Text : string.Empty,
                ShipNotifyData = Filter.Current.ShipNotice
            };
            
            SOOrderEntry graph = CreateInstance<SOOrderEntry>();
            SOShipmentEntry shipmentGraph = CreateInstance<SOShipmentEntry>();
            // The logger used here comes from a fresh instance of this graph, whose constructor
            // resolves it.
            var selfGraph = CreateInstance<SSShipNoticeInq>();
            Serilog.Core.Logger logger = selfGraph._logger;
            // Set only on the Shipment path, after UpdateShipment succeeds; the catch block uses
            // it to decide between retrying confirmation and rethrowing.
            bool isShipmentCreated = false;
            try
            {
                if (settings.ExportEntityType == "Order")
                {
                    // The notice's order id is read as "type-number". Example: "SO-000123" gives
                    // type "SO" and number "000123", and "A-B-C" gives number "B". Without a
                    // hyphen, the whole text is the number and the type stays empty.
                    var orderNbr = shipNotice.OrderId.Text;
                    var orderType = string.Empty;
                    if (shipNotice.OrderId.Text.Contains("-"))
                    {
                        orderType = shipNotice.OrderId.Text.Split('-')[0];
                        orderNbr = shipNotice.OrderId.Text.Split('-')[1];
                    }
                    // Matches only orders whose behavior is sales order, besides the type and
                    // number taken from the notice.
                    SOOrder order = PXSelect<SOOrder,
                        Where<SOOrder.orderNbr, Equal<Required<SOOrder.orderNbr>>,
                        And<SOOrder.behavior, Equal<SOOrderTypeConstants.salesOrder>,
                        And<SOOrder.orderType, Equal<Required<SOOrder.orderType>>>>>>
                        .Select(graph, orderNbr, orderType);
                    if (order != null)
                    {
                        graph.Document.Current = order;
                        bool maintainPartialShipment = false;
                        // The partial-shipment changes, the shipment creation and the confirmation
                        // all run inside this scope; work is rolled back when the scope is
                        // disposed without Complete.
                        using (var ts = new PXTransactionScope())
                        {
                            // When the option is on, the header and every line not already set to
                            // ShipComplete "B" are changed to "B" and saved before any shipment is
                            // created.
                            if (settings.EnableSupportPartialShipment == true)
                            {
                                maintainPartialShipment = graph.Document.Current.ShipComplete != "B";
                                if (maintainPartialShipment)
                                {
                                    graph.Document.SetValueExt<SOOrder.shipComplete>(graph.Document.Current, "B");
                                    graph.Document.Update(graph.Document.Current);
                                }

                                foreach (SOLine line in graph.Transactions.Select())
                                {
                                    maintainPartialShipment = line.ShipComplete != "B";
                                    if (maintainPartialShipment)
                                    {
                                        graph.Transactions.Current = line;
                                        graph.Transactions.Current.ShipComplete = "B";
                                        graph.Transactions.Update(graph.Transactions.Current);
                                    }
                                }
                                graph.Actions.PressSave();
                            }

                            // Collects each distinct warehouse that has at least one line with
                            // open quantity. Lines with a null site or an open quantity of zero or
                            // less are skipped. Example: lines at sites 1, 1 and 2, all open, give
                            // [1, 2].
                            var siteIDs = new List<int?>();
                            foreach (SOLine line in PXSelectReadonly<SOLine,
                                Where<SOLine.orderNbr, Equal<Required<
                                SOLine.orderNbr>>,
                                And<SOLine.orderType, Equal<Required<
                                SOLine.orderType>>>>>
                                .Select(graph, order.OrderNbr, order.OrderType))
                            {
                                if (line.SiteID != null && !siteIDs.Contains(line.SiteID) && line.OpenQty > 0)
                                {
                                    siteIDs.Add(line.SiteID);
                                }
                            }

                            foreach (var siteId in siteIDs)
                            {
                                string status = string.Empty;
                                // Clearing before each site keeps the previous shipment out of the
                                // graph; the DocumentList receives the shipments that
                                // CreateShipment produces.
                                shipmentGraph.Clear();
                                DocumentList<SOShipment> list = new DocumentList<SOShipment>(shipmentGraph);
                                // Creates the shipment for one warehouse, using the business date
                                // as both ship date and end date; mass processing and the
                                // quick-process flow are both off.
                                shipmentGraph.GetExtension<CreateShipmentExtension>().CreateShipment(
                                    new CreateShipmentArgs
                                    {
                                        Graph = graph,
                                        MassProcess = false,
                                        Order = graph.Document.Current,
                                        SiteID = siteId,
                                        ShipDate = graph.Accessinfo.BusinessDate,
                                        EndDate = graph.Accessinfo.BusinessDate,
                                        UseOptimalShipDate = false,
                                        Operation = "I",
                                        ShipmentList = list,
                                        QuickProcessFlow = PXQuickProcess.ActionFlow.NoFlow
                                    });

                                // Works on shipmentGraph.Document.Current, which at this point is
                                // the shipment just created.
                                UpdateShipment(shipmentGraph, shipNotice, settings);
                                // Confirms the first shipment in the list in a separate graph
                                // instance and returns its status.
                                ConfirmShipment(list.FirstOrDefault().ShipmentNbr, out status);

                                // Rereads the shipment so the logged status comes from the saved
                                // record; if it is not found, the status from ConfirmShipment is
                                // kept.
                                SOShipment confirmedShipment = PXSelectReadonly<SOShipment,
                                    Where<SOShipment.shipmentNbr,
                                    Equal<Required<SOShipment.shipmentNbr>>>>.Select(
                                    shipmentGraph, list.FirstOrDefault().ShipmentNbr);

                                if (confirmedShipment != null)
                                {
                                    status = confirmedShipment.Status;
                                }
                                // Only status "F" is logged as success; any other status is logged
                                // as an error without throwing, and the loop goes on to the next
                                // warehouse.
                                if (status == "F")
                                {
                                    logger.Information(loggerProps, "Shipment Updated and confirmed successfully.");
                                }
                                else
                                {
                                    logger.Error(loggerProps, "Shipment Updated but the Shipment is not Confirmed.Please check the log for more information");
                                }
                            }
                            ts.Complete();
                        }
                    }
                    else
                    {
                        // A missing order is only logged, and no exception reaches the caller.
                        logger.Error(loggerProps, "Shipment Notification received from DorriDor. But unable to process since order Order " + shipNotice.OrderId.Text + " is not available in Acumatica");
                    }
                }
                else // For update shipment
                {
                    // In Shipment mode, the notice's order id is the shipment number. Both
                    // Document and CurrentDocument are set because UpdateShipment reads and writes
                    // through both.
                    shipmentGraph.Document.Current = shipmentGraph.Document.Search<
                        SOShipment.shipmentNbr>(shipNotice.OrderId.Text);

                    shipmentGraph.CurrentDocument.Current = shipmentGraph.Document.Search<
                        SOShipment.shipmentNbr>(shipNotice.OrderId.Text);

                    // A shipment that is not found, or that is not Open, is left unchanged and
                    // nothing is logged.
                    if (shipmentGraph.Document.Current != null)
                    {
                        if (shipmentGraph.Document.Current.Status == SOShipmentStatus.Open)
                        {
                            using (var ts = new PXTransactionScope())
                            {
                                // The shipment is updated, then prepared and confirmed in the same
                                // graph, inside one transaction.
                                UpdateShipment(shipmentGraph, shipNotice, settings);
                                isShipmentCreated = true;

                                var extension = shipmentGraph.GetExtension<ConfirmShipmentExtension>();
                                extension.PrepareShipmentForConfirmation(shipmentGraph.Document.Current);
                                PXGraph origGraph = shipmentGraph.GetOrigDocumentGraph(shipmentGraph.Document.Current.OrigDocumentType);
                                extension.ConfirmShipment(new ConfirmShipmentArgs(shipmentGraph.Document.Current, origGraph, true));
                                ts.Complete();
                                logger.Information(loggerProps, "Shipment Updated and confirmed successfully.");
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // After the error is logged, if the update had completed, it is applied again and confirmation is tried
                // once more on a cleared graph outside the transaction, and a failure there is
                // thrown. Otherwise the original exception is thrown again.
                logger.Error(loggerProps, ex.Message);
                if (isShipmentCreated)
                {
                    try
                    {
                        // Clearing drops the cached changes of the failed attempt before the
                        // shipment is searched again by the notice's number.
                        shipmentGraph.Clear();
                        shipmentGraph.Document.Current = shipmentGraph.Document.Search<SOShipment.shipmentNbr>(shipNotice.OrderId.Text);
                        if (shipmentGraph.Document.Current != null)
                        {
                            UpdateShipment(shipmentGraph, shipNotice, settings);
                            var extension = shipmentGraph.GetExtension<ConfirmShipmentExtension>();
                            extension.PrepareShipmentForConfirmation(shipmentGraph.Document.Current);
                            PXGraph origGraph = shipmentGraph.GetOrigDocumentGraph(shipmentGraph.Document.Current.OrigDocumentType);
                            extension.ConfirmShipment(new ConfirmShipmentArgs(shipmentGraph.Document.Current, origGraph, true));
                            logger.Information(loggerProps, "Shipment Updated and confirmed successfully.");
                        }
                    }
                    catch (Exception subEx)
                    {
                        logger.Error(loggerProps, subEx.Message);
                        throw subEx;
                    }
                }
                else
                {
                    throw ex;
                }
            }
            finally
            {
                // Runs on every exit, so neither graph keeps cached records after this call.
                graph.Clear();
                shipmentGraph.Clear();
            }
        }

        /// <summary>
        /// Applies the settings and the notice to the current shipment through several saves:
        /// header and currency first, then lines, freight and carrier fields, then packages. Each
        /// later step reads what the earlier saves stored. Does nothing when no shipment is
        /// current.
        /// </summary>
        private static void UpdateShipment(SOShipmentEntry shipmentGraph, SSShipNotice shipNotice, SSSetup settings)
        {
            if(shipmentGraph.Document.Current != null)
            {
                // With the option on, ShipVia is replaced by the carrier from settings.
                if (settings.ModifyShipViaonShipmentConfirmation == true)
                {
                    shipmentGraph.Document.Current.ShipVia = settings.Carrier;
                }

                // Default terms are filled in only when the shipment has none, settings supply
                // some, and the freight amount source is "S".
                if (shipmentGraph.Document.Current.ShipTermsID == null &&
                    settings.DefaultShippingTerms != null &&
                    shipmentGraph.Document.Current.FreightAmountSource == "S")
                {
                    shipmentGraph.Document.Current.ShipTermsID = settings.DefaultShippingTerms;
                }
                
                shipmentGraph.Document.Update(shipmentGraph.Document.Current);

                // The first shipment line points to the originating order; the order currency is
                // compared only when that order is found.
                var soLine = (SOShipLine)shipmentGraph.Transactions.Select()?.FirstOrDefault();
                var soOrder = PXSelect<SOOrder, Where<SOOrder.orderType, Equal<Required<SOOrder.orderType>>, And<SOOrder.orderNbr, Equal<Required<SOOrder.orderNbr>>>>>
                    .Select(shipmentGraph, soLine?.OrigOrderType, soLine?.OrigOrderNbr)?.TopFirst;

                // When the order currency differs from the shipment's, the shipment is switched to
                // the order currency and a new rate is set from the rate table.
                if (soOrder != null && soOrder.CuryID != shipmentGraph.Document.Current.CuryID)
                {
                    string shipmentCuryID = shipmentGraph.Document.Current.CuryID;

                    CurrencyInfo info = CurrencyInfoAttribute.SetDefaults<SOShipment.curyInfoID>(shipmentGraph.CurrentDocument.Cache, shipmentGraph.CurrentDocument.Current);
                    if (info != null)
                        shipmentGraph.CurrentDocument.Cache.SetValue<SOShipment.curyID>(shipmentGraph.CurrentDocument.Current, soOrder.CuryID);

                    if (shipmentGraph.currencyinfo.Current == null)
                        info = shipmentGraph.currencyinfo.Select();
                    info.CuryID = soOrder.CuryID;
                    // The effective date is the current currency info's date, or the ship date
                    // when that is missing.
                    info.CuryEffDate = shipmentGraph.currencyinfo.Current?.CuryEffDate ?? shipmentGraph.Document.Current.ShipDate;
                    shipmentGraph.currencyinfo.Cache.SetValueExt<CurrencyInfo.curyRateTypeID>(shipmentGraph.currencyinfo.Current, settings?.CurrencyRateType);
                    // Picks the latest rate dated on or before the effective date, from the order
                    // currency to the shipment's previous currency, for the rate type in settings.
                    // Example: order in EUR and shipment in USD looks up EUR to USD.
                    CurrencyRate currencyRate = PXSelectReadonly<CurrencyRate, Where<CurrencyRate.toCuryID, Equal<Required<CurrencyInfo.baseCuryID>>,
                            And<CurrencyRate.fromCuryID, Equal<Required<CurrencyInfo.curyID>>,
                            And<CurrencyRate.curyRateType, Equal<Required<CurrencyInfo.curyRateTypeID>>,
                            And<CurrencyRate.curyEffDate, LessEqual<Required<CurrencyInfo.curyEffDate>>>>>>, OrderBy<Desc<CurrencyRate.curyEffDate>>>
                        .SelectWindowed(shipmentGraph, 0, 1, shipmentCuryID, soOrder.CuryID, settings?.CurrencyRateType, info.CuryEffDate);
                    // A missing rate becomes 0 through GetValueOrDefault; found rates are rounded
                    // to 8 places, so 1.234567891 becomes 1.23456789.
                    info.CuryRate = Math.Round((currencyRate?.CuryRate).GetValueOrDefault(), 8);
                    info.CuryMultDiv = currencyRate?.CuryMultDiv;
                    info.RecipRate = Math.Round((currencyRate?.RateReciprocal).GetValueOrDefault(), 8);

                    // The changed info is written back as a cache copy through Update, so the
                    // cache records it, and the copy becomes Current.
                    var infoCopy = (CurrencyInfo)shipmentGraph.currencyinfo.Cache.CreateCopy(info);
                    shipmentGraph.currencyinfo.Cache.Update(infoCopy);
                    shipmentGraph.currencyinfo.Current = infoCopy;

                }

                // Header and currency changes are saved before the lines are processed.
                shipmentGraph.Actions.PressSave();

                // In Order mode, lines are matched to notice items by trimmed SKU against trimmed
                // InventoryCD. A matched line takes the first matching item's quantity as
                // ShippedQty, and an unmatched line is deleted. Example: lines A and B with a
                // notice holding A ×3 gives A shipped 3 and B removed. Lines whose item is not
                // found stay as they are.
                if (settings.ExportEntityType == "Order")
                {
                    foreach (PXResult<SOShipLine> line in shipmentGraph.Transactions.Select())
                    {
                        var shipLine = (SOShipLine)line;

                        InventoryItem inventoryItem = PXSelect<InventoryItem,
                            Where<InventoryItem.inventoryID, Equal<Required<InventoryItem.inventoryID>>>>
                            .Select(shipmentGraph, shipLine.InventoryID);
                        if (inventoryItem != null)
                        {
                            if (shipNotice.Items.Any(x => x.SKU.Text.Trim() == inventoryItem.InventoryCD.Trim()))
                            {
                                shipLine.ShippedQty = shipNotice.Items.Where(x => x.SKU.Text.Trim() == inventoryItem.InventoryCD.Trim()).FirstOrDefault().Quantity;
                                shipmentGraph.Transactions.Update(shipLine);
                            }
                            else
                            {
                                shipmentGraph.Transactions.Delete(shipLine);
                            }
                        }
                    }
                }
                // SetValueExt runs the field's events, so values that depend on the freight cost
                // are recalculated from the notice amount.
                if (settings.ImportFreightCostvalue == true)
                { shipmentGraph.CurrentDocument.Cache.SetValueExt<SOShipment.curyFreightCost>(shipmentGraph.CurrentDocument.Current, shipNotice.ShippingCost); }

                // When setup requires a shipment total, the control quantity is set to the
                // shipment quantity so the two agree.
                if (shipmentGraph.sosetup.Current.RequireShipmentTotal == true)
                {
                    shipmentGraph.Document.Current.ControlQty = shipmentGraph.Document.Current.ShipmentQty;
                }

                SSSOShipmentExt shipmentExtension = shipmentGraph.Document.Current.GetExtension<SSSOShipmentExt>();
                // Carrier and service are cut to 30 characters. Example: a 35-character service
                // keeps its first 30. A missing element gives null.
                shipmentExtension.UsrSSCarrier = shipNotice is null || shipNotice?.Carrier?.Text.Length <= 30 ? shipNotice?.Carrier?.Text : shipNotice?.Carrier?.Text.Substring(0, 30);
                // DateTime.Parse reads the notice's month-first text and throws on a null or unparsable date,
                // which ends the update with an exception.
                shipmentExtension.UsrSSLabelCreateDate = DateTime.Parse(shipNotice.LabelCreateDate, CultureInfo.InvariantCulture);
                shipmentExtension.UsrSSService = shipNotice is null || shipNotice?.Service?.Text.Length <= 30 ? shipNotice?.Service?.Text : shipNotice?.Service?.Text.Substring(0, 30);
                shipmentExtension.UsrSSShipDate = DateTime.Parse(shipNotice.ShipDate, CultureInfo.InvariantCulture);
                shipmentExtension.UsrSSShippingCost = shipNotice.ShippingCost;
                shipmentExtension.UsrSSTrackingNumber = shipNotice?.TrackingNumber?.Text;

                shipmentGraph.Document.Update(shipmentGraph.Document.Current);

                // The shipment is saved before PackageDetails, which reads the stored lines and
                // packages.
                shipmentGraph.Actions.PressSave();
                PackageDetails(shipmentGraph, shipNotice, settings);

                // Only in Shipment mode with the content option on are the notice items packed
                // into the first package.
                if (settings.ExportEntityType == "Shipment" && settings.UpdateContentOfShipmentPackage == true)
                {
                    SOPackageDetailEx packageDetails = (SOPackageDetailEx)shipmentGraph.Packages.Select()?.FirstOrDefault();

                    if (packageDetails != null)
                    {
                        shipmentGraph.Packages.Current = packageDetails;

                        foreach (var item in shipNotice.Items)
                        {
                            // Quantity of this item still to be placed in the package.
                            decimal? itemQty = item.Quantity;
                            InventoryItem inventoryItem = PXSelect<InventoryItem,
                                Where<InventoryItem.inventoryCD, Equal<Required<InventoryItem.inventoryCD>>>>
                                .Select(shipmentGraph, item.SKU.Text.Trim());

                            if (inventoryItem != null)
                            {
                                SOShipmentEntry.PackageDetail packageDetailEntry = shipmentGraph.GetExtension<PX.Objects.SO.SOShipmentEntry.PackageDetail>();

                                // Split lines are matched by shipment, item and the notice's
                                // LineItemId. Convert.ToInt16 throws on text that is not numeric
                                // or is above 32767.
                                var records = PXSelect<SOShipLineSplit,
                                    Where<SOShipLineSplit.shipmentNbr, Equal<Required<SOShipLineSplit.shipmentNbr>>, And<SOShipLineSplit.inventoryID, Equal<Required<SOShipLineSplit.inventoryID>>, And<SOShipLineSplit.lineNbr, Equal<Required<SOShipLineSplit.lineNbr>>>>>>
                                    .Select(shipmentGraph, shipmentGraph.Document.Current.ShipmentNbr, inventoryItem.InventoryID, Convert.ToInt16(item.LineItemId.Text.Trim()));

                                // Fills split lines in order until the quantity runs out. Example:
                                // 5 to place over splits of 3 and 4 packs 3, then 2, then stops.
                                foreach (SOShipLineSplit soShipLine in records)
                                {
                                    if (itemQty == 0)
                                        break;

                                    var detailSplit = (PX.Objects.SO.SOShipLineSplitPackage)packageDetailEntry.PackageDetailSplit.Cache.Insert();
                                    detailSplit.ShipmentSplitLineNbr = soShipLine.SplitLineNbr;

                                    if (itemQty <= soShipLine.Qty)
                                    {
                                        detailSplit.PackedQty = itemQty;
                                        packageDetailEntry.PackageDetailSplit.Cache.Update(detailSplit);
                                        break;
                                    }

                                    detailSplit.PackedQty = soShipLine.Qty;
                                    itemQty -= soShipLine.Qty;
                                    packageDetailEntry.PackageDetailSplit.Cache.Update(detailSplit);
                                }
                            }
                        }

                        // One save covers all package split rows inserted for every item.
                        shipmentGraph.Actions.PressSave();
                    }
                }
            }
        }

        /// <summary>
        /// Loads the shipment into a new graph, prepares and confirms it, and returns the status
        /// the document holds after confirmation.
        /// </summary>
        private static void ConfirmShipment(string ShipmentNbr, out string status)
        {
            SOShipmentEntry graph = CreateInstance<SOShipmentEntry>();
            graph.Document.Current = graph.Document.Search<SOShipment.shipmentNbr>(ShipmentNbr);
            var extension = graph.GetExtension<ConfirmShipmentExtension>();
            extension.PrepareShipmentForConfirmation(graph.Document.Current);
            PXGraph origGraph = graph.GetOrigDocumentGraph(graph.Document.Current.OrigDocumentType);
            extension.ConfirmShipment(new ConfirmShipmentArgs(graph.Document.Current, origGraph, true));

            status = graph.Document.Current.Status;
        }

        /// <summary>
        /// With no packages, packages are computed from the lines using the default box, each
        /// marked confirmed with tracking, carrier and service; if the engine produces none, one
        /// package with the default box, weight 1 and the first line's item is inserted. Existing
        /// packages are instead updated with the same values and saved one by one.
        /// </summary>
        private static void PackageDetails(SOShipmentEntry shipmentGraph, SSShipNotice shipNotice, SSSetup settings)
        {
            int numberOfDefaultPacks = 1;
            var packageDetails = shipmentGraph.Packages.SelectSingle();
            if (packageDetails == null)
            {
                IList<SOPackageEngine.PackSet> packSets = CalculatePackages(shipmentGraph, settings.DefaultBox, shipmentGraph.Document.Current, out SOPackageEngine.PackSet manualPackSet);

                if (packSets.Any(x => x.Packages.Count > 0))
                {
                    foreach (SOPackageEngine.PackSet item in packSets)
                    {
                        foreach (SOPackageInfoEx package in item.Packages)
                        {
                            // Writes the carrier and service text and their lengths to the trace.
                            PXTrace.WriteInformation("CustomRefNbr1 " + shipNotice?.Carrier?.Text);
                            PXTrace.WriteInformation("CustomRefNbr1 length " + shipNotice?.Carrier?.Text.Length);
                            PXTrace.WriteInformation("CustomRefNbr2 " + shipNotice?.Service?.Text);
                            PXTrace.WriteInformation("CustomRefNbr2 length " + shipNotice?.Service?.Text.Length);
                            SOPackageDetailEx detail = new SOPackageDetailEx()
                            {
                                PackageType = "M",
                                ShipmentNbr = shipmentGraph.Document.Current.ShipmentNbr,
                                BoxID = package.BoxID,
                                Weight = package.GrossWeight,
                                WeightUOM = package.WeightUOM,
                                Qty = package.Qty,
                                QtyUOM = package.QtyUOM,
                                InventoryID = package.InventoryID,
                                DeclaredValue = package.DeclaredValue,
                                TrackNumber = shipNotice?.TrackingNumber?.Text,
                                CustomRefNbr1 = shipNotice?.Carrier?.Text.Length <= 30 ? shipNotice?.Carrier?.Text : shipNotice?.Carrier?.Text.Substring(0, 30),
                                CustomRefNbr2 = shipNotice?.Service?.Text.Length <= 30 ? shipNotice?.Service?.Text : shipNotice?.Service?.Text.Substring(0, 30),
                                Confirmed = true
                            };
                            detail = shipmentGraph.Packages.Insert(detail);
                        }
                    }
                }
                else
                {
                    SOPackageDetailEx soPackage = new SOPackageDetailEx()
                    {
                        PackageType = "M",
                        ShipmentNbr = shipmentGraph.Document.Current.ShipmentNbr,
                        BoxID = settings.DefaultBox,
                        Weight = numberOfDefaultPacks,
                        InventoryID = shipmentGraph.Transactions.SelectSingle()?.InventoryID,
                        TrackNumber = shipNotice?.TrackingNumber?.Text,
                        CustomRefNbr1 = shipNotice?.Carrier?.Text.Length <= 30 ? shipNotice?.Carrier?.Text : shipNotice?.Carrier?.Text.Substring(0, 30),
                        CustomRefNbr2 = shipNotice?.Service?.Text.Length <= 30 ? shipNotice?.Service?.Text : shipNotice?.Service?.Text.Substring(0, 30),
                        Confirmed = true
                    };
                    soPackage = shipmentGraph.Packages.Insert(soPackage);
                }
                // Marked valid before the save that stores the new packages.
                shipmentGraph.Document.Current.IsPackageValid = true;
                shipmentGraph.Actions.PressSave();
            }
            else
            {
                foreach (var item in shipmentGraph.Packages.Select())
                {
                    SOPackageDetailEx packageDetail = (SOPackageDetailEx)item;
                    // SetValue by field name sets both content fields to "Other" without raising
                    // field events.
                    shipmentGraph.Packages.Cache.SetValue(packageDetail, "ContentType", "Other");
                    shipmentGraph.Packages.Cache.SetValue(packageDetail, "ContentTypeDesc", "Other");

                    packageDetail.TrackNumber = shipNotice?.TrackingNumber?.Text;
                    packageDetail.CustomRefNbr1 = shipNotice?.Carrier?.Text.Length <= 30 ? shipNotice?.Carrier?.Text : shipNotice?.Carrier?.Text.Substring(0, 30);
                    packageDetail.CustomRefNbr2 = shipNotice?.Service?.Text.Length <= 30 ? shipNotice?.Service?.Text : shipNotice?.Service?.Text.Substring(0, 30);
                    packageDetail.Confirmed = true;
                    shipmentGraph.Packages.Update(packageDetail);
                    // Saves after each package update, not once at the end.
                    shipmentGraph.Actions.PressSave();
                }
            }
        }

        /// <summary>
        /// Groups shipment lines into item stats keyed by site, item (only for pack-separately
        /// items, otherwise 0), package option and operation, then lets SOPackageEngine pack them.
        /// Example key: site 5 and an item not packed separately give "5.0.W." followed by the
        /// operation.
        /// </summary>
        protected static IList<SOPackageEngine.PackSet> CalculatePackages(SOShipmentEntry graph, string boxID, SOShipment shipment, out SOPackageEngine.PackSet manualPackSet)
        {
            Dictionary<string, SOPackageEngine.ItemStats> dictionary = new Dictionary<string, SOPackageEngine.ItemStats>();
            SOPackageEngine.OrderInfo orderInfo = new SOPackageEngine.OrderInfo(shipment.ShipVia);
            // SiteID.Value throws InvalidOperationException when the shipment has no site.
            manualPackSet = new SOPackageEngine.PackSet(shipment.SiteID.Value);
            // Selects the lines bound to the given shipment instead of relying on the graph's
            // current document.
            foreach (SOShipLine item in graph.Transactions.View.SelectMultiBound(new object[1] { shipment }))
            {
                InventoryItem inventoryItem = (InventoryItem)PXSelectorAttribute.Select(graph.Transactions.Cache, item, graph.Transactions.Cache.GetField(typeof(SOShipLine.inventoryID)));
                // Every item is given package option "W" here, so all lines share that part of the
                // key.
                inventoryItem.PackageOption = "W";
                if (inventoryItem.PackageOption == "N")
                    continue;

                orderInfo.AddLine(inventoryItem, item.BaseQty);
                int? num = 0;
                if (inventoryItem.PackSeparately.GetValueOrDefault())
                    num = item.InventoryID;

                string key = $"{item.SiteID}.{num}.{inventoryItem.PackageOption}.{item.Operation}";
                // Lines with the same key are merged. Example: quantities 2 and 3 with weights 1.5
                // and 2 give 5 and 3.5.
                if (dictionary.ContainsKey(key))
                {
                    SOPackageEngine.ItemStats itemStats = dictionary[key];
                    itemStats.BaseQty += item.BaseQty.GetValueOrDefault();
                    itemStats.BaseWeight += item.ExtWeight.GetValueOrDefault();
                    itemStats.AddLine(inventoryItem, item.BaseQty);
                }
                else
                {
                    var itemStats = new SOPackageEngine.ItemStats
                    {
                        SiteID = item.SiteID,
                        InventoryID = num,
                        Operation = item.Operation,
                        PackOption = inventoryItem.PackageOption,

                        BaseQty = (item.BaseQty.GetValueOrDefault()),
                        BaseWeight = (item.ExtWeight.GetValueOrDefault())
                    };
                    itemStats.AddLine(inventoryItem, item.BaseQty);
                    dictionary.Add(key, itemStats);
                }
            }
            // All grouped stats go to the order info, and the engine returns the pack sets.
            orderInfo.Stats.AddRange(dictionary.Values);
            SOPackageEngine packageEngine = CreatePackageEngine(graph);
            return packageEngine.Pack(orderInfo);
        }

        /// <summary>
        /// Builds a new packaging engine bound to the given graph.
        /// </summary>
        protected static SOPackageEngine CreatePackageEngine(PXGraph graph)
        {
            return new SOPackageEngine(graph);
        }
        #endregion
    }
}
