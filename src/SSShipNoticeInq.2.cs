using DorriDor.Shipment;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using PX.Common;
using PX.Data;
using Autofac;
using Serilog.Core;
using PX.SM;
using CommonServiceLocator;
using System.IO;
using System.Collections;
using PX.Data.SQLTree;
using PX.Objects.CA;
using PX.Objects.CM;
using PX.Objects.CR;
using PX.Objects.CS;
using PX.Objects.GL;
using PX.Objects.IN;
using PX.Objects.SO;
using PX.Objects.TX;
using PX.Objects.FS;
using System.Diagnostics.CodeAnalysis;
using PX.Objects.CN.Common.Extensions;
using PX.Objects.AP;
using DorriDor.Model.Streamlined;
using Serilog;

namespace DorriDor
{
    public class SSShipNoticeInq : PXGraph<SSShipNoticeInq>
    {
        private readonly Logger _logger;
        public PXFilter<SSShipNotifyXmlHolder> Filter;
        public PXSelect<SOShipment, Where<SOShipment.shipmentNbr, Equal<Required<SOShipment.shipmentNbr>>>> ShipNotifyShipment;
        public PXSelectOrderBy<SSLog, OrderBy<Desc<SSLog.requestId>>> LastLog;
        public PXSelect<CarrierPackage, Where<CarrierPackage.carrierID, Equal<Required<CarrierPackage.carrierID>>>> CarrierPackage;
        public PXSelect<SSSetup> Settings;
        public PXAction<SSShipNotifyXmlHolder> ShipNotify;
        public SSShipNoticeInq()
        {
            using var container = SSDIContainer.Scope;
            _logger = container.Resolve<ISSSimpleLogger>().Logger;
        }
        #region Button
        [PXUIField(DisplayName = "Ship Notify")]
        [PXButton]
        public IEnumerable shipNotify(PXAdapter adapter)
        {
            if (!string.IsNullOrWhiteSpace(Filter.Current.ShipNotice))
            {
                var serializer = new XmlSerializer(typeof(SSShipNotice));
                SSShipNotice shipNotice;
                using (TextReader reader = new StringReader(Filter.Current.ShipNotice))
                {
                   shipNotice = (SSShipNotice)serializer.Deserialize(reader);
                }
                ShipNoticeApply(shipNotice);
            }
            return adapter.Get();
        }
        #endregion
        #region Methods

        private void ShipNoticeApply(SSShipNotice shipNotice)
        {
            SSSetup settings = Settings.SelectSingle();
#pragma warning disable PX1050 // Instance of a DAC-graph is being instantiated from within another graph
            SSShipNoticeInq graph = CreateInstance<SSShipNoticeInq>();
#pragma warning restore PX1050 // Instance of a DAC-graph is being instantiated from within another graph
            SSLoggerProperties loggerProperties = new()
            {
                ActionName = "ShipNotify",
                EntityType = settings.ExportEntityType,
                RequestId = LastLog.SelectSingle() != null ? LastLog.SelectSingle().RequestId.GetValueOrDefault() + 1 : 1,
                SalesOrderNbr = settings.ExportEntityType == "Order" ? shipNotice.OrderId.Text : string.Empty,
                ShipmentNbr = settings.ExportEntityType == "Shipment" ? shipNotice.OrderId.Text : string.Empty,
                ShipNotifyData = Filter.Current.ShipNotice
            };
#pragma warning disable PX1050 // Instance of a DAC-graph is being instantiated from within another graph
            SOOrderEntry soOrderGraph = CreateInstance<SOOrderEntry>();
#pragma warning restore PX1050 // Instance of a DAC-graph is being instantiated from within another graph
#pragma warning disable PX1050 // Instance of a DAC-graph is being instantiated from within another graph
            SOShipmentEntry shipmentGraph = CreateInstance<SOShipmentEntry>();
#pragma warning restore PX1050 // Instance of a DAC-graph is being instantiated from within another graph
            SSShipNoticeInq notice = CreateInstance<SSShipNoticeInq>();
            var logger = notice._logger;
            PXLongOperation.StartOperation(this, () =>
            {
                bool flag = false;
                try
                {

                    if (settings.ExportEntityType == "Order")
                    {
                        string orderNbr = shipNotice.OrderId.Text;
                        string orderType = string.Empty;
                        if (shipNotice.OrderId.Text.Contains('-'))
                        {
                            orderType = shipNotice.OrderId.Text.Split('-')[0];
                            orderNbr = shipNotice.OrderId.Text.Split('-')[1];
                        }
                        SOOrder order = PXSelect<SOOrder,
                            Where<SOOrder.orderNbr, Equal<Required<SOOrder.orderNbr>>,
                            And<SOOrder.behavior, Equal<SOOrderTypeConstants.salesOrder>,
                            And<SOOrder.orderType, Equal<Required<SOOrder.orderType>>>>>>.Select(soOrderGraph, orderNbr, orderType);
                        if (order != null)
                        {
                            soOrderGraph.Document.Current = order;
                            if (settings.EnableSupportPartialShipment == true)
                            {
                                if (soOrderGraph.Document.Current.ShipComplete != "B")
                                {
                                    soOrderGraph.Document.SetValueExt<SOOrder.shipComplete>(soOrderGraph.Document.Current, "B");
                                    soOrderGraph.Document.Update(soOrderGraph.Document.Current);
                                }
                                foreach (SOLine soLine in soOrderGraph.Transactions.Select().ToList())
                                {
                                    if (soLine.ShipComplete != "B")
                                    {
                                        soOrderGraph.Transactions.Current = soLine;
                                        soOrderGraph.Transactions.Current.ShipComplete = "B";
                                        soOrderGraph.Transactions.Update(soOrderGraph.Transactions.Current);
                                    }
                                }
                                soOrderGraph.Actions.PressSave();
                            }

                            List<int?> siteIds = new List<int?>();
                            foreach (SOLine soLine in PXSelectReadonly<SOLine,
                                Where<SOLine.orderNbr, Equal<Required<SOLine.orderNbr>>,
                                    And<SOLine.orderType, Equal<Required<SOLine.orderType>>>>>.Select(soOrderGraph, order.OrderNbr,
                                            order.OrderType))
                            {
                                if (soLine.SiteID != null && !siteIds.Contains(soLine.SiteID) && soLine.OpenQty > 0)
                                {
                                    siteIds.Add(soLine.SiteID);
                                }
                            }
                            foreach (int siteId in siteIds)
                            {
                                string status = string.Empty;
                                shipmentGraph.Clear();
                                DocumentList<SOShipment> documentList = new DocumentList<SOShipment>(shipmentGraph);
                                CreateShipmentArgs createShipmentArgs = new CreateShipmentArgs();
                                createShipmentArgs.Graph = soOrderGraph;
                                createShipmentArgs.Operation = "I";
                                createShipmentArgs.Order = soOrderGraph.Document.Current;
                                createShipmentArgs.ShipDate = soOrderGraph.Accessinfo.BusinessDate;
                                createShipmentArgs.SiteID = siteId;
                                createShipmentArgs.MassProcess=false;
                                createShipmentArgs.ShipmentList=documentList;
                                shipmentGraph.CreateShipment(createShipmentArgs);
                                UpdateShipment(shipmentGraph, shipNotice, settings);
                                ConfirmShipment(documentList.FirstOrDefault().ShipmentNbr, out status);
                                SOShipment confirmedShipment = PXSelectReadonly<SOShipment, Where<SOShipment.shipmentNbr, Equal<Required<SOShipment.shipmentNbr>>>>.Select(shipmentGraph, documentList.FirstOrDefault().ShipmentNbr);
                                if (confirmedShipment != null)
                                {
                                    status = confirmedShipment.Status;
                                }
                                if (status == SOShipmentStatus.Confirmed)
                                {
                                    logger.Information(loggerProperties, "Shipment Updated and confirmed successfully.");
                                }
                                else
                                {
                                    logger.Error(loggerProperties, "Shipment Updated but the Shipment is not Confirmed.Please check the log for more information");
                                }
                            }
                        }
                        else
                        {
                            logger.Error(loggerProperties, $"Shipment Notification received from DorriDor. But unable to process since order Order {shipNotice.OrderId.Text} is not available in Acumatica");
                        }
                    }
                    else
                    {
                        string status = string.Empty;
                        shipmentGraph.Document.Current = shipmentGraph.Document.Search<SOShipment.shipmentNbr>(shipNotice.OrderId.Text);
                        shipmentGraph.CurrentDocument.Current = shipmentGraph.Document.Search<SOShipment.shipmentNbr>(shipNotice.OrderId.Text);
                        if (shipmentGraph.Document.Current != null)
                        {
                            if (shipmentGraph.Document.Current.Status == SOShipmentStatus.Open)
                            {
                                UpdateShipment(shipmentGraph, shipNotice, settings);
                                flag = true;
                                shipmentGraph.confirmShipmentAction.Press();
                                PXLongOperation.WaitCompletion(shipmentGraph.UID);
                                PXLongOperation.WaitCompletion(shipmentGraph.UID);
                                logger.Information(loggerProperties, "Shipment Updated and confirmed successfully.");
                            }
                        }

                    }
                }
                catch (Exception ex)
                {
                    logger.Error(loggerProperties, ex.Message);
                    if (flag)
                    {
                        try
                        {
                            shipmentGraph.Clear();
                            shipmentGraph.Document.Current = shipmentGraph.Document.Search<SOShipment.shipmentNbr>(shipNotice.OrderId.Text);
                            if (shipmentGraph.Document.Current != null)
                            {
                                shipmentGraph.confirmShipmentAction.Press();
                                PXLongOperation.WaitCompletion(shipmentGraph.UID);
                                logger.Information(loggerProperties, "Shipment Updated and confirmed successfully.");
                            }
                        }
                        catch (Exception shipmentException)
                        {
                            logger.Error(loggerProperties, ex.Message);
                            throw shipmentException;
                        }
                    }
                    else
                    {
                        throw ex;
                    }
                }
                finally
                {
                    soOrderGraph.Clear();
                    shipmentGraph.Clear();
                }
            });
        }

        private static void UpdateShipment(SOShipmentEntry shipmentGraph, SSShipNotice shipNotice, SSSetup settings)
        {
            bool flag = shipmentGraph.Document.Current != null;
            if (flag)
            {
                //current document update
                if (settings.ModifyShipViaonShipmentConfirmation == true) shipmentGraph.Document.Current.ShipVia = settings.Carrier;
                if (shipmentGraph.Document.Current.ShipTermsID == null && settings?.DefaultShippingTerms != null && shipmentGraph.Document.Current.FreightAmountSource == "S")
                {
                    shipmentGraph.Document.Current.ShipTermsID = settings.DefaultShippingTerms;
                }
                shipmentGraph.Document.Update(shipmentGraph.Document.Current);
                SOShipLine soShipLine = shipmentGraph.Transactions.Select().FirstOrDefault();
                //SetCurrencyValues
                SOOrder order = PXSelect<SOOrder, Where<SOOrder.orderType, Equal<Required<SOOrder.orderType>>, And<SOOrder.orderNbr,
                                    Equal<Required<SOOrder.orderNbr>>>>>.Select(shipmentGraph.Document.Graph, soShipLine?.OrigOrderType, soShipLine?.OrigOrderNbr);

                if (order != null && order.CuryID != shipmentGraph.Document.Current.CuryID)
                {
                    var curyID = shipmentGraph.Document.Current.CuryID;
                    var newCuryInfo = CurrencyInfoAttribute.SetDefaults<SOShipment.curyInfoID>(shipmentGraph.CurrentDocument.Cache, shipmentGraph.CurrentDocument.Current);
                    if (newCuryInfo != null)
                        shipmentGraph.CurrentDocument.Cache.SetValue<SOShipment.curyID>(shipmentGraph.CurrentDocument.Current, order.CuryID);
                    if (shipmentGraph.currencyinfo.Current == null)
                        newCuryInfo = shipmentGraph.currencyinfo.Select();
                    newCuryInfo.CuryID = order.CuryID;
                    newCuryInfo.CuryEffDate = shipmentGraph.currencyinfo.Current?.CuryEffDate ?? shipmentGraph.Document.Current.ShipDate;
                    shipmentGraph.currencyinfo.Cache.SetValueExt<CurrencyInfo.curyRateTypeID>(shipmentGraph.currencyinfo.Current, settings?.CurrencyRateType);

                    CurrencyRate rateRow = PXSelectReadonly<CurrencyRate, Where<CurrencyRate.toCuryID, Equal<Required<CurrencyInfo.baseCuryID>>,
                                                                And<CurrencyRate.fromCuryID, Equal<Required<CurrencyInfo.curyID>>,
                                                                    And<CurrencyRate.curyRateType, Equal<Required<CurrencyInfo.curyRateTypeID>>,
                                                                        And<CurrencyRate.curyEffDate, LessEqual<Required<CurrencyInfo.curyEffDate>>>>>>,
                                                            OrderBy<Desc<CurrencyRate.curyEffDate>>>.SelectWindowed(shipmentGraph, 0, 1, curyID, order.CuryID, settings?.CurrencyRateType, newCuryInfo.CuryEffDate);

                    newCuryInfo.CuryRate = Math.Round((rateRow?.CuryRate).GetValueOrDefault(), 8);
                    newCuryInfo.CuryMultDiv = rateRow?.CuryMultDiv;
                    newCuryInfo.RecipRate = Math.Round((rateRow?.RateReciprocal).GetValueOrDefault(), 8);
                    var curyInfo = (CurrencyInfo)shipmentGraph.currencyinfo.Cache.CreateCopy(newCuryInfo);
                    shipmentGraph.currencyinfo.Cache.Update(curyInfo);
                    shipmentGraph.currencyinfo.Current = curyInfo;
                }
                shipmentGraph.Actions.PressSave();
                if (settings.ExportEntityType == "Order")
                {
                    foreach (SOShipLine shipLine in shipmentGraph.Transactions.Select())
                    {
                        InventoryItem item = PXSelect<InventoryItem, Where<InventoryItem.inventoryID, Equal<Required<InventoryItem.inventoryID>>>>.Select(shipmentGraph, shipLine.InventoryID);
                        if (item != null)
                        {
                            if (shipNotice.Items.Any(x => x.SKU.Text.Trim() == item.InventoryCD.Trim()))
                            {
                                shipLine.ShippedQty = (decimal)shipNotice.Items.Where(x => x.SKU.Text.Trim() == item.InventoryCD.Trim()).FirstOrDefault().Quantity;
                                shipmentGraph.Transactions.Update(shipLine);
                            }
                            else
                            {
                                shipmentGraph.Transactions.Delete(shipLine);
                            }
                        }
                    }
                }
                //Freight Cost
                if (settings.ImportFreightCostvalue == true)
                {
                    //Update Freight Amount Fields to the value provided from DorriDor
                    shipmentGraph.Document.Cache.SetValueExt<SOShipment.curyFreightCost>(shipmentGraph.Document.Current, shipNotice.ShippingCost);
                }
                if (shipmentGraph.sosetup.Current.RequireShipmentTotal == true)
                {
                    shipmentGraph.Document.Current.ControlQty = shipmentGraph.Document.Current.ShipmentQty;
                }
                SSSOShipmentExt soShipmentExt = shipmentGraph.Document.Current.GetExtension<SSSOShipmentExt>();
                soShipmentExt.UsrSSCarrier = shipNotice.Carrier.Text;
                soShipmentExt.UsrSSLabelCreateDate = DateTime.Parse(shipNotice.LabelCreateDate);
                soShipmentExt.UsrSSService = shipNotice.Service.Text;
                soShipmentExt.UsrSSShipDate = DateTime.Parse(shipNotice.ShipDate);
                soShipmentExt.UsrSSShippingCost = shipNotice.ShippingCost;
                soShipmentExt.UsrSSTrackingNumber = shipNotice.TrackingNumber.Text;
                shipmentGraph.Document.Update(shipmentGraph.Document.Current);
                shipmentGraph.Actions.PressSave();
                PackageDetails(shipmentGraph, shipNotice, settings);
            }
        }

        private static void ConfirmShipment(string ShipmentNbr, out string status)
        {
            SOShipmentEntry shipmentGraph = PXGraph.CreateInstance<SOShipmentEntry>();
            shipmentGraph.Document.Current = shipmentGraph.Document.Search<SOShipment.shipmentNbr>(ShipmentNbr);
            shipmentGraph.confirmShipmentAction.Press();
            PXLongOperation.WaitCompletion(shipmentGraph.UID);
            status = shipmentGraph.Document.Current.Status;
        }
        private static void PackageDetails(SOShipmentEntry shipmentGraph, SSShipNotice shipNotice, SSSetup settings)
        {
            int package = 1;
            SOPackageDetailEx packageDetails = shipmentGraph.Packages.SelectSingle();
            if (packageDetails == null)
            {
                //Calculate the packages to fulfill the shipment
                IList<SOPackageEngine.PackSet> packSets = CalculatePackages(shipmentGraph, settings.DefaultBox, shipmentGraph.Document.Current, out SOPackageEngine.PackSet manualPackSet);
                if (packSets.Any(x => x.Packages.Count > 0))
                {
                    //Create package details on Logistics for the calculated packages
                    foreach (SOPackageEngine.PackSet packSet in packSets)
                    {
                        foreach (SOPackageInfoEx packInfoEx in packSet.Packages)
                        {
                            SOPackageDetailEx packageData = new SOPackageDetailEx()
                            {
                                PackageType = "M",
                                ShipmentNbr = shipmentGraph.Document.Current.ShipmentNbr,
                                BoxID = packInfoEx.BoxID,
                                Weight = packInfoEx.GrossWeight,
                                WeightUOM = packInfoEx.WeightUOM,
                                Qty = packInfoEx.Qty,
                                QtyUOM = packInfoEx.QtyUOM,
                                InventoryID = packInfoEx.InventoryID,
                                DeclaredValue = packInfoEx.DeclaredValue,
                                TrackNumber = shipNotice.TrackingNumber.Text,
                                CustomRefNbr1 = shipNotice.Carrier.Text,
                                CustomRefNbr2 = shipNotice.Service.Text,
                                Confirmed = true
                            };
                            packageData = shipmentGraph.Packages.Insert(packageData);
                        }
                    }
                }
                else
                {
                    SOPackageDetailEx packageData = new SOPackageDetailEx()
                    {
                        PackageType = "M",
                        ShipmentNbr = shipmentGraph.Document.Current.ShipmentNbr,
                        BoxID = settings.DefaultBox,
                        Weight = package,
                        InventoryID = shipmentGraph.Transactions.SelectSingle()?.InventoryID,
                        TrackNumber = shipNotice.TrackingNumber.Text,
                        CustomRefNbr1 = shipNotice.Carrier.Text,
                        CustomRefNbr2 = shipNotice.Service.Text,
                        Confirmed = true
                    };
                    packageData = shipmentGraph.Packages.Insert(packageData);
                }
                shipmentGraph.Document.Current.IsPackageValid = true;
                shipmentGraph.Actions.PressSave();
            }
            else
            {
                foreach (SOPackageDetailEx packages in shipmentGraph.Packages.Select())
                {
                    shipmentGraph.Packages.Cache.SetValue(packages, "ContentType", "Other");
                    shipmentGraph.Packages.Cache.SetValue(packages, "ContentTypeDesc", "Other");
                    packages.TrackNumber = shipNotice.TrackingNumber.Text;
                    packages.CustomRefNbr1 = shipNotice.Carrier.Text;
                    packages.CustomRefNbr2 = shipNotice.Service.Text;
                    packages.Confirmed = true;
                    shipmentGraph.Packages.Update(packages);
                    shipmentGraph.Actions.PressSave();
                }
            }
        }
        protected static IList<SOPackageEngine.PackSet> CalculatePackages(
            SOShipmentEntry graph, string boxID,
            SOShipment shipment,
            out SOPackageEngine.PackSet manualPackSet)
        {
            var stats = new Dictionary<string, SOPackageEngine.ItemStats>();
            var info = new SOPackageEngine.OrderInfo(shipment.ShipVia);
            manualPackSet = new SOPackageEngine.PackSet(shipment.SiteID.Value);
            var nonpackableItems = new List<string>();

            foreach (SOShipLine transaction in (List<Object>)graph.Transactions.View.SelectMultiBound(new object[] { shipment }))
            {
                SOOrder order = (SOOrder)PXParentAttribute.SelectParent(graph.Transactions.Cache, transaction, typeof(SOOrder));

                InventoryItem iitem = (InventoryItem)PXSelectorAttribute.Select(graph.Transactions.Cache, transaction, graph.Transactions.Cache.GetField(typeof(SOShipLine.inventoryID)));
                iitem.PackageOption = "W";
                if (iitem.PackageOption != "N")
                {
                    info.AddLine(iitem, transaction.BaseQty);

                    int? inventoryID = 0;
                    if (iitem.PackSeparately == true)
                    {
                        inventoryID = transaction.InventoryID.Value;
                    }

                    string index = $"{transaction.SiteID}.{inventoryID}.{iitem.PackageOption}.{transaction.Operation}";

                    if (stats.ContainsKey(index))
                    {
                        var itemStats = stats[index];
                        itemStats.BaseQty += transaction.BaseQty.GetValueOrDefault();
                        itemStats.BaseWeight += transaction.ExtWeight.GetValueOrDefault();
                        itemStats.AddLine(iitem, transaction.BaseQty);
                    }
                    else
                    {
                        var itemStats = new SOPackageEngine.ItemStats();
                        itemStats.SiteID = transaction.SiteID;
                        itemStats.InventoryID = inventoryID;
                        itemStats.Operation = transaction.Operation;
                        itemStats.PackOption = iitem.PackageOption;
                        itemStats.BaseQty += transaction.BaseQty.GetValueOrDefault();
                        itemStats.BaseWeight += transaction.ExtWeight.GetValueOrDefault();
                        itemStats.AddLine(iitem, transaction.BaseQty);
                        stats.Add(index, itemStats);
                    }
                }
            }

            info.Stats.AddRange(stats.Values);

            SOPackageEngine engine = CreatePackageEngine(graph);

            var list = engine.Pack(info);

            return list;
        }
        protected static SOPackageEngine CreatePackageEngine(PXGraph graph)
        {
            return new SOPackageEngine(graph);
        }
        #endregion
    }
}
