/*
 * Builds an XML export of sales orders or shipments for a date range, as an inquiry graph with one
 * virtual row. The XmlHolders delegate checks the filter dates and the setup, then calls
 * AssembleOrderResponses. That method takes the order or shipment path from
 * SSSetup.ExportEntityType and resolves the matching assembler from the Autofac scope. It passes
 * in a conversion that wraps the data graph created in Load, then copies the page count onto the
 * response. Any failure during assembly is logged with request properties and rethrown. The
 * Orders, Shipments and ShipLines views take their parameters as explicit values.
 */
using System;
using System.Collections;
using Autofac;
using PX.Common;
using PX.Data;
using PX.Objects.CM.Extensions;
using PX.Objects.CS;
using PX.Objects.IN;
using PX.Objects.SO;
using PX.SM;
using Serilog.Core;
using System.Collections.Generic;
using System.Linq;
using PX.Objects.CR;

namespace DorriDor
{
    public class SSOrderResponseAssemblyInq : PXGraph<SSOrderResponseAssemblyInq>
    {
        #region Properties

        /// <summary>
        /// Resolved once in the constructor and used only to log assembly errors.
        /// </summary>
        private readonly Logger _logger;

        /// <summary>
        /// Created in Load and handed to every order conversion, so one graph instance serves all
        /// orders of a run.
        /// </summary>
        private SSOrderConversionDataMaint _ssOrderConversionDataMaint;

        private SSShipmentConversionDataMaint _ssShipmentConversionDataMaint;

        // ReSharper disable once InconsistentNaming
        [PXVirtualDAC]
        [PXFilterable]
        public PXSelect<SSXmlHolder> XmlHolders;

        /// <summary>
        /// Supplies StartDate and EndDate; the delegate produces nothing useful until both are set.
        /// </summary>
        public PXFilter<SSOrderFilter> Filter;

        public PXSelect<SSSetup> Settings;

        /// <summary>
        /// Parameters go in order: the start and end of the last-modified range, then the list of
        /// order types. Only open orders with a branch that the current user can access qualify.
        /// </summary>
        public PXSelect<SOOrder,
             Where<SOOrder.lastModifiedDateTime, Between<
                Required<SOOrder.lastModifiedDateTime>,
                Required<SOOrder.lastModifiedDateTime>>
                 , And2<Where<SOOrder.branchID, IsNotNull, And<Match<SOOrder, Current<AccessInfo.userName>>>>
                 ,         And<SOOrder.status, Equal<SOOrderStatus.open>
                 ,         And<SOOrder.orderType, In<Required<SOOrder.orderType>>>>>>>
                 Orders;

        /// <summary>
        /// Parameters go in order: ship-date start, ship-date end, then the ship-via list. Rows
        /// must be open or cancelled, of issue or transfer type, at a site the user can access.
        /// </summary>
        public PXSelectJoin<SOShipment,
                   InnerJoin<INSite, On<SOShipment.siteID, Equal<INSite.siteID>>>,
                    Where<SOShipment.shipDate, Between<
                        Required<SOShipment.shipDate>,
                        Required<SOShipment.shipDate>>
                        , And<SOShipment.shipVia, In<Required<SOShipment.shipVia>>
                        , And2<Where<INSite.siteID, IsNotNull, And<Match<INSite, Current<AccessInfo.userName>>>>
                        , And2<Where<SOShipment.status, Equal<SOShipmentStatus.open>,
                                     Or<Where<SOShipment.status, Equal<SOShipmentStatus.cancelled>>>>
                        , And<Where<SOShipment.shipmentType, Equal<INDocType.issue>,
                                       Or<SOShipment.shipmentType, Equal<INDocType.transfer>>>>>>>>>
                Shipments;


        public PXSelect<SOShipLine, Where<SOShipLine.shipmentNbr, In<Required<SOShipLine.shipmentNbr>>>> ShipLines;

        /// <summary>
        /// Sorted by request ID descending, so SelectSingle returns the highest ID logged so far.
        /// </summary>
        public PXSelectOrderBy<SSLog, OrderBy<Desc<SSLog.requestId>>> LastLog;
        #endregion

        #region Events

        /// <summary>
        /// The helper graphs are created before base.Load so they exist before any delegate can
        /// run.
        /// </summary>
        public override void Load()
        {
            _ssOrderConversionDataMaint = CreateInstance<SSOrderConversionDataMaint>();
            _ssShipmentConversionDataMaint = CreateInstance<SSShipmentConversionDataMaint>();
            base.Load();
        }

        public override void Unload()
        {
            // Discards the filter row held in the cache when the graph is unloaded.
            Filter.Cache.Clear();
            base.Unload();
        }
        #endregion

        #region Ctor
        public SSOrderResponseAssemblyInq()
        {
            using (ILifetimeScope scope = SSDIContainer.Scope)
            {
                _logger = scope.Resolve<ISSSimpleLogger>().Logger;
            }
        }
        #endregion

        #region Delegate Methods

        /// <summary>
        /// As an iterator, it runs, and any exception is thrown, only when the view is enumerated.
        /// Missing dates yield one null entry, not an empty set.
        /// </summary>
        public virtual IEnumerable xmlHolders()
        {
            SSOrderFilter filter = Filter.Current;

            if (!filter.StartDate.HasValue ||
                !filter.EndDate.HasValue)
            {
                yield return null;
            }
            else
            {
                SSSetup ssSetup = PXSelectReadonly<SSSetup>.Select(this);
                if (ssSetup != null)
                {
                    if (!String.IsNullOrEmpty(ssSetup.CurrencyRateType))
                    {
                        ISSOrderResponse response = AssembleOrderResponses(_ssOrderConversionDataMaint, _ssShipmentConversionDataMaint);

                        if (response.Orders.Count > 0)
                        {
                            string xml = response.ToXml();

                            bool isExportOrders = Settings.SelectSingle()?.ExportEntityType == "Order";

                            // At most one row is produced, holding the whole XML, and only when at
                            // least one order was assembled.
                            yield return new SSXmlHolder
                            {
                                Xml = xml,
                                StartDate = filter.StartDate,
                                EndDate = filter.EndDate
                            };
                        }
                    }
                    else
                    {
                        throw new PXException("Currency Rate Type is missing in the Dorridor configuration. Please review");
                    }

                }
                else
                {
                    throw new PXException("Dorridor configuration is missing. Please review");
                }
            }
        }
        #endregion

        private ISSOrderResponse AssembleOrderResponses(SSOrderConversionDataMaint ssOrderConversionDataMaint, SSShipmentConversionDataMaint ssShipmentConversionDataMaint)
        {
            // RequestId is one more than the latest logged ID, or 1 when there is no log row or
            // its ID is null. For example, a last ID of 41 gives 42.
            SSLoggerProperties properties = new SSLoggerProperties
            {
                ActionName = "Export",
                EntityType = Settings.SelectSingle()?.ExportEntityType ?? "Order",
                RequestId = LastLog.SelectSingle() == null ? 1 : (LastLog.SelectSingle().RequestId ?? 0) + 1,
                SalesOrderNbr = String.Empty,
                ShipmentNbr = String.Empty
            };

            SSSetup ssSetup = Settings.SelectSingle();

            // Falls back to 100 rows per page when there is no setup row or no page size is set.
            int pageSize = ssSetup?.ExportPageSize ?? 100;

            int pages = 0;
            try
            {
                ISSOrderResponse response;
                using (ILifetimeScope scope = SSDIContainer.Scope)
                {
                    // An empty or whitespace entity type is treated as "Order". Any other value
                    // takes the shipment path.
                    if (String.IsNullOrWhiteSpace(ssSetup?.ExportEntityType) || ssSetup.ExportEntityType == "Order")
                    {
                        ISSOrderResponseAssembler<SOOrder> assembler = scope.Resolve<ISSOrderResponseAssembler<SOOrder>>();

                        SSOrderOrderConversion conversion = new SSOrderOrderConversion(ssOrderConversionDataMaint);

                        // pages goes in by reference, and whatever value it holds afterwards is
                        // copied onto the response below.
                        ISSAssembleRequest<SOOrder> request = conversion.PrepareAssemblyRequest(this, pageSize, ref pages);

                        // The conversion has to be attached before AssembleOrderResponse, which
                        // runs the request through it.
                        assembler.SetConversion(conversion);

                        response = assembler.AssembleOrderResponse(request);
                    }
                    else
                    {
                        ISSOrderResponseAssembler<SOShipment> assembler = scope.Resolve<ISSOrderResponseAssembler<SOShipment>>();

                        SSShipmentOrderConversion conversion = new SSShipmentOrderConversion(ssShipmentConversionDataMaint);

                        ISSAssembleRequest<SOShipment> request = conversion.PrepareAssemblyRequest(this, pageSize, ref pages);

                        assembler.SetConversion(conversion);

                        response = assembler.AssembleOrderResponse(request);
                    }
                }

                response.Pages = pages;

                return response;
            }
            catch (Exception e)
            {
                // Logs with the request properties, then rethrows with a bare throw so the
                // original stack trace is kept.
                _logger.Error(properties, e.Message);
                throw;

            }
        }

        /// <summary>
        /// For orders, it maps each order number to an empty string. For shipments, it pairs each
        /// shipment number with an original order number read from ship lines.
        /// </summary>
        private Dictionary<string, string> GetEntitiesDictionary(bool isExportOrders)
        {
            if (isExportOrders)
            {
                Dictionary<string, string> ordersDic = new Dictionary<string, string>();

                List<string> ordersIDs = SSEntityHelper.GetOrdersForExport(this)
                    .Select(x => x.OrderNbr)
                    .ToList();

                // Dictionary.Add throws if the same order number appears twice.
                ordersIDs.ForEach(k => ordersDic.Add(k, string.Empty));

                return ordersDic;
            }

            List<string> shipmentIDs = SSEntityHelper.GetShipmentsForExport(this)
                 .Select(x => x.ShipmentNbr)
                 .ToList();


            // Duplicates are removed from the shipment numbers before they are passed as the
            // single In parameter.
            List<string> ordersIds = ShipLines.Select(new object[] { shipmentIDs.ToDistinctArray() }).RowCastList<SOShipLine>()
                .Select(x => x.OrigOrderNbr)
                .ToList();

            // Zip pairs items by position and stops at the shorter list. ToDictionary throws on a
            // repeated shipment number.
            Dictionary<string, string> shipmentDic = shipmentIDs.Zip(ordersIds, (k, v) => new { k, v }).ToDictionary(x => x.k, x => x.v);

            return shipmentDic;
        }
    }
}
