/*
 * Gathers one sales order and the records tied to it into a single dictionary keyed by
 * SSMappingKey. Each value is a list of field-name/value dictionaries built by SSResultsetHelper
 * from a view's cache and rows. Most views take their parameters from the current SOOrder or
 * SOLine, so GetOrder sets Current on the order, each line and each stock item before selecting
 * from the views that depend on them. Header sections are keyed by order number. Stock item,
 * warehouse and attribute sections are keyed per line, collected in separate dictionaries, and
 * merged in after the line loop.
 */
using System.Collections.Generic;
using System.Linq;
using PX.Common;
using PX.Data;
using PX.Objects.CS;
using PX.Objects.CA;
using PX.Objects.AR;
using PX.Objects.CM.Extensions;
using PX.Objects.CR;
using PX.Objects.IN;
using PX.Objects.SO;
using PX.Objects.GL;
using PX.Objects.FS;

namespace DorriDor
{
    public class SSOrderConversionDataMaint : PXGraph<SSOrderConversionDataMaint, SOOrder>
    {
        /// <summary>
        /// Both parameters, order type then order number, must be passed explicitly; GetOrder
        /// re-reads the order this way instead of using the row it was given.
        /// </summary>
        [PXViewName("Order")]
        public PXSelect<
            SOOrder,
            Where<
                SOOrder.orderType, Equal<Required<SOOrder.orderType>>,
                  And<SOOrder.orderNbr, Equal<Required<SOOrder.orderNbr>>>>>
            SOOrder;

        /// <summary>
        /// Optional parameters fall back to the current SOOrder, so this returns the lines of
        /// whichever order GetOrder has made current.
        /// </summary>
        [PXViewName("Document Details")]
        public PXSelectReadonly<
            SOLine,
            Where<
                SOLine.orderType, Equal<Optional<SOOrder.orderType>>,
                    And<SOLine.orderNbr, Equal<Optional<SOOrder.orderNbr>>>>>
            SOLines;

        /// <summary>
        /// Resolves the order's customer as a BAccount row, taking customerID from the current
        /// order when no value is passed.
        /// </summary>
        [PXViewName("Customer")]
        public PXSelect<BAccount, Where<BAccount.bAccountID, Equal<Optional<SOOrder.customerID>>>> BAccount;

        [PXViewName("Shipping Contact")]
        public PXSelect<SOContact, Where<SOContact.contactID, Equal<Current<SOOrder.shipContactID>>>> ShippingContact;

        [PXViewName("Shipping Address")]
        public PXSelect<SOAddress, Where<SOAddress.addressID, Equal<Current<SOOrder.shipAddressID>>>> ShippingAddress;

        [PXViewName("Billing Contact")]
        public PXSelect<SOContact, Where<SOContact.contactID, Equal<Current<SOOrder.billContactID>>>> BillingContact;

        [PXViewName("Payment Method")]
        public PXSelect<PaymentMethod, Where<PaymentMethod.paymentMethodID, Equal<Optional<SOOrder.paymentMethodID>>>>
            PaymentMethod;

        [PXViewName("Card/Account No")]
        public PXSelect<CustomerPaymentMethod, Where<CustomerPaymentMethod.pMInstanceID, Equal<Optional<SOOrder.pMInstanceID>>>> CardAccount;

        /// <summary>
        /// The inner join drops cash accounts with no PaymentMethodAccount link and can return one
        /// row per link.
        /// </summary>
        [PXViewName("Cash Account")]
        public PXSelectJoin<CashAccount,
            InnerJoin<PaymentMethodAccount, On<PaymentMethodAccount.cashAccountID,
                Equal<CashAccount.cashAccountID>>>,
            Where<CashAccount.cashAccountID, Equal<Optional<SOOrder.cashAccountID>>>> CashAccount;

        /// <summary>
        /// Bound to the current SOLine, so it is re-read for each line inside the loop in GetOrder.
        /// </summary>
        [PXViewName("Stock Item")]
        public PXSelect<InventoryItem, Where<InventoryItem.inventoryID, Equal<Optional<SOLine.inventoryID>>>> StockItem;

        [PXViewName("Warehouse")]
        public PXSelect<INSite, Where<INSite.siteID, Equal<Optional<SOLine.siteID>>>> Warehouse;

        /// <summary>
        /// Read only after StockItem.Current is set, so it yields the attributes of the item being
        /// visited.
        /// </summary>
        [PXViewName("Attributes")]
        public CRAttributeList<InventoryItem> Attributes;

        #region Ctor
        public SSOrderConversionDataMaint()
        {
            // Loads the database timestamp once if the graph does not yet hold one.
            if (TimeStamp == null)
            {
                SelectTimeStamp();
            }
        }
        #endregion

        #region Methods
        public Dictionary<SSMappingKey, List<Dictionary<string, object>>> GetEntity(string entityType, string entityNbr)
        {
            // If no order matches, soOrder is null, and GetOrder needs a non-null order because it
            // reads OrderNbr straight away.
            SOOrder soOrder = SOOrder.SelectSingle(entityType, entityNbr);
            return GetOrder(soOrder);
        }

        public Dictionary<SSMappingKey, List<Dictionary<string, object>>> GetEntity(SOOrder entity)
        {
            return GetOrder(entity);
        }
        #endregion

        private Dictionary<SSMappingKey, List<Dictionary<string, object>>> GetOrder(SOOrder entity)
        {
            Dictionary<SSMappingKey, List<Dictionary<string, object>>> result = new Dictionary<SSMappingKey, List<Dictionary<string, object>>>();

            // Must come before any select below, because the Current and Optional parameters of
            // the other views read their values from this row.
            SOOrder.Current = entity;

            // All header sections share the order number as their key. Only the section name tells
            // them apart.
            string key = entity.OrderNbr;

            result.Add(new SSMappingKey("Order", key),
                SSResultsetHelper.GetRowsAsDictionary(SOOrder.Cache, SOOrder.Select(entity.OrderType, entity.OrderNbr)));

            result.Add(new SSMappingKey("Document Details", key),
                SSResultsetHelper.GetRowsAsDictionary(SOLines.Cache, SOLines.Select()));

            result.Add(new SSMappingKey("Customer", key),
                   SSResultsetHelper.GetRowsAsDictionary(BAccount.Cache, BAccount.Select()));

            result.Add(new SSMappingKey("Shipping Contact", key),
                   SSResultsetHelper.GetRowsAsDictionary(ShippingContact.Cache, ShippingContact.Select()));

            result.Add(new SSMappingKey("Shipping Address", key),
                   SSResultsetHelper.GetRowsAsDictionary(ShippingAddress.Cache, ShippingAddress.Select()));

            result.Add(new SSMappingKey("Billing Contact", key),
                   SSResultsetHelper.GetRowsAsDictionary(BillingContact.Cache, BillingContact.Select()));

            result.Add(new SSMappingKey("Payment Method", key),
                   SSResultsetHelper.GetRowsAsDictionary(PaymentMethod.Cache, PaymentMethod.Select()));

            result.Add(new SSMappingKey("Card/Account No", key),
                   SSResultsetHelper.GetRowsAsDictionary(CardAccount.Cache, CardAccount.Select()));

            result.Add(new SSMappingKey("Cash Account", key),
                   SSResultsetHelper.GetRowsAsDictionary(CashAccount.Cache, CashAccount.Select()));

            Dictionary<SSMappingKey, List<Dictionary<string, object>>> stockItemResult = new Dictionary<SSMappingKey, List<Dictionary<string, object>>>();
            Dictionary<SSMappingKey, List<Dictionary<string, object>>> warehouseResult = new Dictionary<SSMappingKey, List<Dictionary<string, object>>>();
            Dictionary<SSMappingKey, List<Dictionary<string, object>>> attributesResult = new Dictionary<SSMappingKey, List<Dictionary<string, object>>>();

            // FSxSOLine visibility on the SOLines cache is changed only when that extension is
            // active, before the lines are read again in the loop.
            bool isFSActive = FSxSOLine.IsActive();
            if (isFSActive)
            {
                DACHelper.SetExtensionVisibleInvisible(typeof(FSxSOLine), SOLines.Cache, null, false, false);
            }

            // Setting SOLines.Current on each pass makes StockItem and Warehouse select that
            // line's item and site. Keys use LineNbr, and Dictionary.Add throws if two lines share
            // a number.
            foreach (PXResult<SOLine> soLineResult in SOLines.Select())
            {
                SOLine line = soLineResult;
                SOLines.Current = line;
                stockItemResult.Add(new SSMappingKey("Stock Item",
                    line.LineNbr), SSResultsetHelper.GetRowsAsDictionary(StockItem.Cache, StockItem.Select()));

                warehouseResult.Add(new SSMappingKey("Warehouse",
                    line.LineNbr), SSResultsetHelper.GetRowsAsDictionary(Warehouse.Cache, Warehouse.Select()));

                foreach (PXResult<InventoryItem> inventoryResult in StockItem.Select())
                {
                    InventoryItem inventoryItem = inventoryResult;
                    StockItem.Current = inventoryItem;
                    attributesResult.Add(new SSMappingKey("Attributes",
                        line.LineNbr + "-" + inventoryItem.InventoryID), SSResultsetHelper.GetRowsAsDictionary(Attributes.Cache, Attributes.Select()));

                }
            }

            // The per-line sections are merged only after the loop, grouped as all stock items,
            // then all warehouses, then all attributes.
            result.AddRange(stockItemResult);
            result.AddRange(warehouseResult);
            result.AddRange(attributesResult);

            return result;
        }
    }
}
