/*
 * Defines the persisted preferences record for the DorriDor integration, which the SSSetupMaint
 * graph in PXPrimaryGraph edits. It groups export settings (entity type, order type, page size,
 * date shifts), shipping defaults (ship via, carrier, box, terms), credentials and flags that
 * switch optional behaviour on. Fields with a PXDefault that gives no value must be filled before
 * the record can be saved, and most boolean flags start as false through PXDefault(false).
 * Selectors on currency rate type, carrier, box and shipping terms limit those values to existing
 * records that match their queries.
 */
using System;
using PX.Data;
using PX.Objects.CM;
using PX.Objects.CS;

namespace DorriDor
{
    /// <summary>
    /// PXPrimaryGraph makes SSSetupMaint the graph that opens when a record of this type is
    /// navigated to. PXCacheName supplies the readable name that the platform shows for the type.
    /// </summary>
    [Serializable]
    [PXPrimaryGraph(typeof(SSSetupMaint))]
    [PXCacheName("DorriDor Preferences")]
    public class SSSetup : PXBqlTable, IBqlTable
    {
        #region ExportEntityType

        public abstract class exportEntityType : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlString, string>.Field<exportEntityType>
        {
        }

        /// <summary>
        /// PXDefault gives new records "Shipment", and its persisting check blocks a save if the
        /// value has been cleared. The SSExportEntities attribute also applies to this column.
        /// </summary>
        [PXDBString(30, IsUnicode = true, InputMask = "")]
        [PXDefault("Shipment")]
        [PXUIField(DisplayName = "Export Entity Type", Required = true)]
        [SSExportEntities]
        public String ExportEntityType { get; set; }
        #endregion

        #region OrderType

        public abstract class orderType : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlString, string>.Field<orderType>
        {
        }

        /// <summary>
        /// A PXDefault without a value supplies nothing on insert but still blocks saving until a
        /// value is set. The field is free text of up to 50 characters with no selector.
        /// </summary>
        [PXDBString(50, IsUnicode = true)]
        [PXDefault]
        [PXUIField(DisplayName = "Order Type", Required = true)]
        public String OrderType { get; set; }
        #endregion

        #region NotifyOnShipmentDeletion

        public abstract class notifyOnShipmentDeletion : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlBool, bool>.Field<notifyOnShipmentDeletion>
        {
        }

        /// <summary>
        /// Starts false on a new record and stays off until the user enables it.
        /// </summary>
        [PXDBBool]
        [PXDefault(false)]
        [PXUIField(DisplayName = "Notify on Orders/Shipment Deletion")]
        public virtual Boolean? NotifyOnShipmentDeletion { get; set; }
        #endregion
        #region ShipVia

        public abstract class shipVia : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlString, string>.Field<shipVia>
        {
        }

        /// <summary>
        /// Allows up to 500 characters, much longer than the other code fields. The PXDefault that
        /// gives no value makes it mandatory on save, even though the form does not mark it
        /// Required.
        /// </summary>
        [PXDBString(500, IsUnicode = true)]
        [PXDefault]
        [PXUIField(DisplayName = "Ship Via")]
        public String ShipVia { get; set; }
        #endregion

        #region CurrencyRateType

        public abstract class currencyRateType : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlString, string>.Field<currencyRateType>
        {
        }

        /// <summary>
        /// The selector limits the value to rate type IDs that exist in CurrencyRateType, within
        /// the 6-character column. Filterable lets users filter the lookup list.
        /// </summary>
        [PXDBString(6, IsUnicode = true)]
        [PXDefault]
        [PXUIField(DisplayName = "Currency Rate Type", Visibility = PXUIVisibility.SelectorVisible, Required = true)]
        [PXSelector(typeof(Search<CurrencyRateType.curyRateTypeID>), Filterable = true)]
        public String CurrencyRateType { get; set; }
        #endregion
        #region EnableDorriDorV2
        public abstract class enableDorriDorV2 : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlBool, bool>.Field<enableDorriDorV2>
        {
        }

        [PXDBBool]
        [PXDefault(false)]
        [PXUIField(DisplayName = "Enable DorriDor V2")]
        public virtual Boolean? EnableDorriDorV2 { get; set; }
        #endregion
        #region DorriDorV2ApiKey
        public abstract class dorriDorV2ApiKey : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlString, string>.Field<dorriDorV2ApiKey>
        {
        }

        /// <summary>
        /// PXRSACryptString stores the value encrypted in the database, and IsViewDecrypted = true
        /// makes the form show the decrypted text instead of a masked one.
        /// </summary>
        [PXRSACryptString(512, IsUnicode = true, IsViewDecrypted = true)]
        [PXUIField(DisplayName = "DorriDor V2 API Key")]
        public virtual String DorriDorV2ApiKey { get; set; }
        #endregion
        #region EnableCustomQuantityMapping
        public abstract class enableCustomQuantityMapping : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlBool, bool>.Field<enableCustomQuantityMapping>
        {
        }

        [PXDBBool]
        [PXDefault(false)]
        [PXUIField(DisplayName = "Enable Custom Quantity Mapping")]
        public virtual Boolean? EnableCustomQuantityMapping { get; set; }
        #endregion

        #region ModifyShipViaonShipmentConfirmation

        public abstract class modifyShipViaonShipmentConfirmation : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlBool, bool>.Field<modifyShipViaonShipmentConfirmation>
        {
        }

        [PXDBBool]
        [PXDefault(false)]
        [PXUIField(DisplayName = "Modify ShipVia on Shipment Confirmation")]
        public virtual Boolean? ModifyShipViaonShipmentConfirmation { get; set; }
        #endregion
        #region Carrier

        public abstract class carrier : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlString, string>.Field<carrier>
        {
        }

        /// <summary>
        /// The selector offers only carriers whose isExternal is false and whose calculation method
        /// equals SSExportEntitesConstants.manualCalcMethod, and it shows each carrier's
        /// description next to its ID. The PXDefault that gives no value makes the field mandatory
        /// on save.
        /// </summary>
        [PXDBString(50, IsUnicode = true, InputMask = "")]
        [PXDefault]
        [PXUIField(DisplayName = "Carrier", Visibility = PXUIVisibility.SelectorVisible, Required = true)]
        [PXSelector(typeof(Search<Carrier.carrierID, Where<Carrier.isExternal, Equal<False>, And<Carrier.calcMethod, Equal<SSExportEntitesConstants.manualCalcMethod>>>>), Filterable = true, DescriptionField=typeof(Carrier.description))]
        public String Carrier { get; set; }
        #endregion
        #region DefaultBox

        public abstract class defaultBox : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlString, string>.Field<defaultBox>
        {
        }

        /// <summary>
        /// Optional because it has no PXDefault, so it may stay null. When set, the selector limits
        /// it to existing box IDs.
        /// </summary>
        [PXDBString(30, IsUnicode = true, InputMask = "")]
        [PXUIField(DisplayName = "Default Box", Visibility = PXUIVisibility.SelectorVisible)]
        [PXSelector(typeof(Search<CSBox.boxID>))]
        public String DefaultBox { get; set; }
        #endregion
        #region DefaultShippingTerms

        public abstract class defaultShippingTerms : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlString, string>.Field<defaultShippingTerms>
        {
        }

        /// <summary>
        /// Only shipping terms whose freight amount source is shipment-based can be chosen. Like
        /// DefaultBox, it may be left null.
        /// </summary>
        [PXDBString(30, IsUnicode = true, InputMask = "")]
        [PXUIField(DisplayName = "Default Shipping Terms", Visibility = PXUIVisibility.SelectorVisible)]
        [PXSelector(typeof(Search<ShipTerms.shipTermsID, Where<ShipTerms.freightAmountSource, Equal<FreightAmountSourceAttribute.shipmentBased>>>))]
        public String DefaultShippingTerms { get; set; }
        #endregion
        #region Exportpage Size
        public abstract class exportPageSize : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlInt, Int32>.Field<exportPageSize>
        {
        }

        /// <summary>
        /// New records start at 100. No range check exists here, so zero or negative values can be
        /// saved.
        /// </summary>
        [PXDBInt]
        [PXDefault(100)]
        [PXUIField(DisplayName = "Export Page Size")]
        public Int32? ExportPageSize { get; set; }
        #endregion

        #region ShipDateAdjust

        public abstract class shipDateAdjust : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlInt, int>.Field<shipDateAdjust>
        {
        }

        /// <summary>
        /// Has no default, so it is null on a new record, unlike FutureExportDays, which starts at
        /// 0. Code that reads it must handle null.
        /// </summary>
        [PXDBInt]
        [PXUIField(DisplayName = "Adjust export date by")]
        public Int32? ShipDateAdjust { get; set; }
        #endregion
        #region FutureExportDays
        public abstract class futureExportDays : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlInt, int>.Field<futureExportDays>
        {
        }

        [PXDBInt]
        [PXDefault(0)]
        [PXUIField(DisplayName = "Future Export Days")]
        public virtual Int32? FutureExportDays { get; set; }
        #endregion
        #region EnablePartialShipmentSupport
        public abstract class enableSupportPartialShipment : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlBool, bool>.Field<enableSupportPartialShipment>
        {
        }

        /// <summary>
        /// Starts false, so support for partial or split shipments is off until enabled.
        /// </summary>
        [PXDBBool]
        [PXDefault(false)]
        [PXUIField(DisplayName = "Enable support for Partial/Split Shipments from Dorridor")]
        public virtual Boolean? EnableSupportPartialShipment { get; set; }
        #endregion
        #region Import Freight Cost value
        public abstract class importFreightCostvalue : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlBool, bool>.Field<importFreightCostvalue>
        {
        }

        /// <summary>
        /// Has no PXDefault, unlike the flags around it, so on a new record it holds null rather
        /// than false.
        /// </summary>
        [PXDBBool]
        [PXUIField(DisplayName = "Import Freight cost value from DorriDor on Shipment Confirmation")]
        public virtual Boolean? ImportFreightCostvalue { get; set; }

        #endregion
        #region UpdateContentOfShipmentPackage
        public abstract class updateContentOfShipmentPackage : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlBool, bool>.Field<updateContentOfShipmentPackage>
        {
        }

        [PXDBBool]
        [PXDefault(false)]
        [PXUIField(DisplayName = "Update Content of Shipment Package")]
        public virtual Boolean? UpdateContentOfShipmentPackage { get; set; }
        #endregion
        #region Replace blank Bill To/Ship To Company Name with Customer Name
        public abstract class replaceCompanyName : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlBool, bool>.Field<replaceCompanyName>
        {
        }

        /// <summary>
        /// Like ImportFreightCostvalue, it has no default, so null can be stored here as well as
        /// true and false.
        /// </summary>
        [PXDBBool]
        [PXUIField(DisplayName = "Replace blank Bill To/Ship To Company Name with Customer Name")]
        public virtual Boolean? ReplaceCompanyName { get; set; }
        #endregion
        #region ApiKey

        public abstract class apiKey : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlString, string>.Field<apiKey>
        {
        }

        [PXDBString(512, IsUnicode = true, InputMask = "")]
        [PXUIField(DisplayName = "API key")]
        public String ApiKey { get; set; }
        #endregion
        #region ApiPassword

        public abstract class apiPassword : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlString, string>.Field<apiPassword>
        {
        }
              
        /// <summary>
        /// Encrypted in the database the same way as the V2 API key, and shown decrypted on the
        /// form.
        /// </summary>
        [PXRSACryptString(512, IsUnicode = true, IsViewDecrypted = true)]
        [PXUIField(DisplayName = "API Password")]
        public String ApiPassword { get; set; }
        #endregion

        #region ConfirmApiPassword

        public abstract class confirmApiPassword : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlString, string>.Field<confirmApiPassword>
        {
        }
        
        /// <summary>
        /// Also stored encrypted; nothing in this class compares it with ApiPassword.
        /// </summary>
        [PXRSACryptString(512, IsUnicode = true, InputMask = "", IsViewDecrypted = true)]
        [PXUIField(DisplayName = "Confirm API Password")]
        public String ConfirmApiPassword { get; set; }
        #endregion

        #region ConvertWeight
        public abstract class convertWeight : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlBool, bool>.Field<convertWeight>
        {
        }

        /// <summary>
        /// Starts false. This class does not link it to WeightUnit by any rule.
        /// </summary>
        [PXDBBool]
        [PXDefault(false)]
        [PXUIField(DisplayName = "Convert Weight Using UOM Conversion")]
        public virtual Boolean? ConvertWeight { get; set; }
        #endregion

        #region WeightUnit

        public abstract class weightUnit : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlString, string>.Field<weightUnit>
        {
        }

        /// <summary>
        /// The allowed values and their labels are the same three words, so the stored value is the
        /// text shown on the form. With no default, it stays null until a unit is chosen.
        /// </summary>
        [PXDBString(30, IsUnicode = true, InputMask = "")]
        [PXUIField(DisplayName = "Weight Unit")]
        [PXStringList(new string[] 
        { 
            "Pounds", 
            "Ounces", 
            "Grams"
        }, 
        new string[] 
        {
            "Pounds",
            "Ounces",
            "Grams"
        })]
        public virtual String WeightUnit { get; set; }
        #endregion

        #region NoteID
        public abstract class noteID : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlGuid, System.Guid>.Field<noteID>
        {
        }
        /// <summary>
        /// Links the preferences record to notes and attachments through the NoteID that PXNote
        /// assigns on insert.
        /// </summary>
        [PXNote()]
        public virtual Guid? NoteID { get; set; }
        #endregion

        #region CreatedByID

        public abstract class createdByID : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlGuid, System.Guid>.Field<createdByID>
        {
        }

        /// <summary>
        /// The framework sets these audit columns on insert and update; callers do not assign them.
        /// </summary>
        [PXDBCreatedByID]
        public virtual Guid? CreatedByID { get; set; }
        #endregion
        #region CreatedByScreenID

        public abstract class createdByScreenID : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlString, string>.Field<createdByScreenID>
        {
        }

        [PXDBCreatedByScreenID()]
        public virtual String CreatedByScreenID { get; set; }
        #endregion
        #region CreatedDateTime

        public abstract class createdDateTime : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlDateTime, System.DateTime>.Field<createdDateTime>
        {
        }

        [PXDBCreatedDateTime]
        [PXUIField(DisplayName = "Created Date Time")]
        public virtual DateTime? CreatedDateTime { get; set; }
        #endregion
        #region LastModifiedByID

        public abstract class lastModifiedByID : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlGuid, System.Guid>.Field<lastModifiedByID>
        {
        }

        [PXDBLastModifiedByID()]
        public virtual Guid? LastModifiedByID { get; set; }
        #endregion
        #region LastModifiedByScreenID

        public abstract class lastModifiedByScreenID : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlString, string>.Field<lastModifiedByScreenID>
        {
        }

        [PXDBLastModifiedByScreenID()]
        public virtual String LastModifiedByScreenID { get; set; }
        #endregion
        #region LastModifiedDateTime

        public abstract class lastModifiedDateTime : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlDateTime, System.DateTime>.Field<lastModifiedDateTime>
        {
        }

        [PXDBLastModifiedDateTime]
        [PXUIField(DisplayName = "Last Modified Date Time")]
        public virtual DateTime? LastModifiedDateTime { get; set; }
        #endregion
        #region Tstamp

        public abstract class tstamp : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlByte, byte>.Field<tstamp>
        {
        }

        /// <summary>
        /// Row version that the framework checks when the preferences record is saved, so a stale
        /// copy cannot overwrite a newer one.
        /// </summary>
        [PXDBTimestamp]
        [PXUIField(DisplayName = "Tstamp")]
        public virtual Byte[] Tstamp { get; set; }
        #endregion
    }
}
