/*
 * Adds DorriDor fields to shipments; all of them are stored in the database and always active.
 * The shipment entry extension fills the customer order list on update, and the tax, premium
 * freight and freight price on save. It copies the shipping cost into the freight cost when
 * importing is enabled.
 */
using PX.Data;
using PX.Objects.SO;
using System;

namespace DorriDor
{
  public sealed class SSSOShipmentExt : PXCacheExtension<PX.Objects.SO.SOShipment>
  {
    #region UsrSSSOCustomerOrderNbr
    /// <summary>
    /// Holds the comma-joined customer order numbers of all linked sales orders, so every order
    /// number must fit within 2000 characters together.
    /// </summary>
    [PXDBString(2000)]
    [PXUIField(DisplayName = "SO Customer Order")]
    public string UsrSSSOCustomerOrderNbr { get; set; }
    public abstract class usrSSSOCustomerOrderNbr : PX.Data.BQL.BqlString.Field<usrSSSOCustomerOrderNbr> { }
    #endregion

    #region UsrSSLabelCreateDate
    [PXDBDateAndTime]
    [PXUIField(DisplayName = "Label Create Date")]
    public DateTime? UsrSSLabelCreateDate { get; set; }
    public abstract class usrSSLabelCreateDate : PX.Data.BQL.BqlDateTime.Field<usrSSLabelCreateDate> { }
    #endregion

    #region UsrSSShipDate
    [PXDBDateAndTime]
    [PXUIField(DisplayName = "Ship Date")]
    public DateTime? UsrSSShipDate { get; set; }
    public abstract class usrSSShipDate : PX.Data.BQL.BqlDateTime.Field<usrSSShipDate> { }
    #endregion

    #region UsrSSCarrier
    [PXDBString(50, IsUnicode = true)]
    [PXUIField(DisplayName = "Carrier")]
    public string UsrSSCarrier { get; set; }
    public abstract class usrSSCarrier : PX.Data.BQL.BqlString.Field<usrSSCarrier> { }
    #endregion

    #region UsrSSService
    [PXDBString(50, IsUnicode = true)]
    [PXUIField(DisplayName = "Service")]
    public string UsrSSService { get; set; }
    public abstract class usrSSService : PX.Data.BQL.BqlString.Field<usrSSService> { }
    #endregion

    #region UsrSSTrackingNumber
    [PXDBString(50, IsUnicode = true)]
    [PXUIField(DisplayName = "Tracking Number")]
    public string UsrSSTrackingNumber { get; set; }
    public abstract class usrSSTrackingNumber : PX.Data.BQL.BqlString.Field<usrSSTrackingNumber> { }
    #endregion

    #region UsrSSShippingCost
    /// <summary>
    /// Read when the shipment is saved and, when ImportFreightCostvalue is set, copied into the
    /// document's CuryFreightCost.
    /// </summary>
    [PXDBDecimal(19)]
    [PXUIField(DisplayName = "Shipping Cost")]
    public decimal? UsrSSShippingCost { get; set; }
    public abstract class usrSSShippingCost : PX.Data.BQL.BqlDecimal.Field<usrSSShippingCost> { }
    #endregion

    #region UsrSSOrderTotal
    /// <summary>
    /// Hidden on the form but still stored.
    /// </summary>
    [PXDBDecimal]
    [PXUIField(DisplayName = "Order Line Total", Visible = false)]
    public decimal? UsrSSOrderTotal { get; set; }
    public abstract class usrSSOrderTotal : PX.Data.BQL.BqlDecimal.Field<usrSSOrderTotal> { }
    #endregion

    #region UsrSSTaxAmount
    /// <summary>
    /// Sum of the linked orders' tax totals, prorated by shipped quantity when an order ships only
    /// partly.
    /// </summary>
    [PXDBDecimal]
    [PXUIField(DisplayName = "Tax Amount")]
    public decimal? UsrSSTaxAmount { get; set; }
    public abstract class usrSSTaxAmount : PX.Data.BQL.BqlDecimal.Field<usrSSTaxAmount> { }
    #endregion

    #region UsrSSPremiumFreightAmount
    /// <summary>
    /// Sum of the orders' CuryPremiumFreightAmt, prorated the same way.
    /// </summary>
    [PXDBDecimal]
    [PXUIField(DisplayName = "Premium Freight Amount", Visible = false)]
    public decimal? UsrSSPremiumFreightAmount { get; set; }
    public abstract class usrSSPremiumFreightAmount : PX.Data.BQL.BqlDecimal.Field<usrSSPremiumFreightAmount> { }
    #endregion

    #region UsrSSFreightPrice
    /// <summary>
    /// Sum of the orders' CuryFreightAmt, prorated the same way.
    /// </summary>
    [PXDBDecimal]
    [PXUIField(DisplayName = "Freight Price", Visible = false)]
    public decimal? UsrSSFreightPrice { get; set; }
    public abstract class usrSSFreightPrice : PX.Data.BQL.BqlDecimal.Field<usrSSFreightPrice> { }
    #endregion

    #region UsrSSDatesUpdated
    /// <summary>
    /// Defaults to false and is not required to have a value on save; the form shows it read-only.
    /// </summary>
    [PXDBBool()]
    [PXDefault(false, PersistingCheck = PXPersistingCheck.Nothing)]
    [PXUIField(DisplayName = "Delivery Dates Updated", Enabled = false)]
    public bool? UsrSSDatesUpdated { get; set; }
    public abstract class usrSSDatesUpdated : PX.Data.BQL.BqlBool.Field<usrSSDatesUpdated> { }
    #endregion

    public static bool IsActive() => true;
  }
}
