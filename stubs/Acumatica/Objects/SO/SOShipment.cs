// Part of a plain in-memory stand-in for the Acumatica host (application part), not the real
// Acumatica application. Shipment header, with the fields the add-on reads, writes or maps.
using System;
using PX.Data;

namespace PX.Objects.SO
{
    /// <summary>
    /// Carries the shipment header as plain fields whose attributes give only the storage type, the
    /// key and the caption. Unlike Acumatica's SOShipment, no field here gets a default value, an
    /// automatic number, a value list or a selector. A new row has no shipment number, status or
    /// type until the caller sets them, as CreateShipment does.
    /// </summary>
    [Serializable]
    [PXCacheName("Shipment")]
    public class SOShipment : PXBqlTable, IBqlTable
    {
        #region ShipmentNbr
        public abstract class shipmentNbr : PX.Data.BQL.BqlString.Field<shipmentNbr> { }
        [PXDBString(15, IsKey = true, IsUnicode = true)]
        [PXUIField(DisplayName = "Shipment Nbr.")]
        public virtual string ShipmentNbr { get; set; }
        #endregion

        #region ShipmentType
        /// <summary>INDocType: "I" issue, "T" transfer.</summary>
        public abstract class shipmentType : PX.Data.BQL.BqlString.Field<shipmentType> { }
        [PXDBString(1)]
        [PXUIField(DisplayName = "Type")]
        public virtual string ShipmentType { get; set; }
        #endregion

        #region Status
        /// <summary>SOShipmentStatus: "N" open, "F" confirmed, "L" cancelled.</summary>
        public abstract class status : PX.Data.BQL.BqlString.Field<status> { }
        [PXDBString(1)]
        [PXUIField(DisplayName = "Status")]
        public virtual string Status { get; set; }
        #endregion

        #region Operation
        /// <summary>SOOperation: "I" issue.</summary>
        public abstract class operation : PX.Data.BQL.BqlString.Field<operation> { }
        [PXDBString(1)]
        [PXUIField(DisplayName = "Operation")]
        public virtual string Operation { get; set; }
        #endregion

        #region ShipDate
        public abstract class shipDate : PX.Data.BQL.BqlDateTime.Field<shipDate> { }
        [PXDBDate]
        [PXUIField(DisplayName = "Shipment Date")]
        public virtual DateTime? ShipDate { get; set; }
        #endregion

        #region SiteID
        public abstract class siteID : PX.Data.BQL.BqlInt.Field<siteID> { }
        [PXDBInt]
        [PXUIField(DisplayName = "Warehouse")]
        public virtual int? SiteID { get; set; }
        #endregion

        #region CustomerID
        public abstract class customerID : PX.Data.BQL.BqlInt.Field<customerID> { }
        [PXDBInt]
        [PXUIField(DisplayName = "Customer")]
        public virtual int? CustomerID { get; set; }
        #endregion

        #region ShipContactID
        public abstract class shipContactID : PX.Data.BQL.BqlInt.Field<shipContactID> { }
        [PXDBInt]
        public virtual int? ShipContactID { get; set; }
        #endregion

        #region ShipAddressID
        public abstract class shipAddressID : PX.Data.BQL.BqlInt.Field<shipAddressID> { }
        [PXDBInt]
        public virtual int? ShipAddressID { get; set; }
        #endregion

        #region ShipVia
        public abstract class shipVia : PX.Data.BQL.BqlString.Field<shipVia> { }
        [PXDBString(15, IsUnicode = true)]
        [PXUIField(DisplayName = "Ship Via")]
        public virtual string ShipVia { get; set; }
        #endregion

        #region ShipTermsID
        public abstract class shipTermsID : PX.Data.BQL.BqlString.Field<shipTermsID> { }
        [PXDBString(10, IsUnicode = true)]
        [PXUIField(DisplayName = "Shipping Terms")]
        public virtual string ShipTermsID { get; set; }
        #endregion

        #region FreightAmountSource
        /// <summary>FreightAmountSourceAttribute: "S" shipment-based, "O" order-based.</summary>
        public abstract class freightAmountSource : PX.Data.BQL.BqlString.Field<freightAmountSource> { }
        [PXDBString(1)]
        [PXUIField(DisplayName = "Invoice Freight Price Based On")]
        public virtual string FreightAmountSource { get; set; }
        #endregion

        #region OrigDocumentType
        /// <summary>Behavior of the originating order ("SO"); GetOrigDocumentGraph maps it to a graph.</summary>
        public abstract class origDocumentType : PX.Data.BQL.BqlString.Field<origDocumentType> { }
        [PXDBString(2)]
        public virtual string OrigDocumentType { get; set; }
        #endregion

        #region CuryID
        public abstract class curyID : PX.Data.BQL.BqlString.Field<curyID> { }
        [PXDBString(5, IsUnicode = true)]
        [PXUIField(DisplayName = "Currency")]
        public virtual string CuryID { get; set; }
        #endregion

        #region CuryInfoID
        public abstract class curyInfoID : PX.Data.BQL.BqlInt.Field<curyInfoID> { }
        [PXDBInt]
        public virtual int? CuryInfoID { get; set; }
        #endregion

        #region ShipmentQty
        public abstract class shipmentQty : PX.Data.BQL.BqlDecimal.Field<shipmentQty> { }
        [PXDBDecimal]
        [PXUIField(DisplayName = "Shipped Quantity")]
        public virtual decimal? ShipmentQty { get; set; }
        #endregion

        #region ControlQty
        public abstract class controlQty : PX.Data.BQL.BqlDecimal.Field<controlQty> { }
        [PXDBDecimal]
        [PXUIField(DisplayName = "Control Quantity")]
        public virtual decimal? ControlQty { get; set; }
        #endregion

        #region LineTotal
        public abstract class lineTotal : PX.Data.BQL.BqlDecimal.Field<lineTotal> { }
        [PXDBDecimal]
        [PXUIField(DisplayName = "Line Total")]
        public virtual decimal? LineTotal { get; set; }
        #endregion

        #region CuryFreightAmt
        public abstract class curyFreightAmt : PX.Data.BQL.BqlDecimal.Field<curyFreightAmt> { }
        [PXDBDecimal]
        [PXUIField(DisplayName = "Freight Price")]
        public virtual decimal? CuryFreightAmt { get; set; }
        #endregion

        #region CuryFreightCost
        public abstract class curyFreightCost : PX.Data.BQL.BqlDecimal.Field<curyFreightCost> { }
        [PXDBDecimal]
        [PXUIField(DisplayName = "Freight Cost")]
        public virtual decimal? CuryFreightCost { get; set; }
        #endregion

        #region IsPackageValid
        public abstract class isPackageValid : PX.Data.BQL.BqlBool.Field<isPackageValid> { }
        [PXDBBool]
        public virtual bool? IsPackageValid { get; set; }
        #endregion

        #region NoteID
        public abstract class noteID : PX.Data.BQL.BqlGuid.Field<noteID> { }
        [PXNote]
        public virtual Guid? NoteID { get; set; }
        #endregion

        #region LastModifiedDateTime
        public abstract class lastModifiedDateTime : PX.Data.BQL.BqlDateTime.Field<lastModifiedDateTime> { }
        [PXDBLastModifiedDateTime]
        [PXUIField(DisplayName = "Last Modified On")]
        public virtual DateTime? LastModifiedDateTime { get; set; }
        #endregion
    }
}
