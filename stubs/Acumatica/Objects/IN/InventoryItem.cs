// Part of a plain in-memory stand-in for the Acumatica host (application part), not the real
// Acumatica application. Stock item, with the fields the add-on reads, writes or maps.
using System;
using PX.Data;

namespace PX.Objects.IN
{
    /// <summary>
    /// Only these fields are declared; the real stock item also has its base unit, item class and
    /// weight, so packing by weight cannot read an item weight from this stub.
    /// </summary>
    [Serializable]
    [PXCacheName("Stock Item")]
    public class InventoryItem : PXBqlTable, IBqlTable
    {
        #region InventoryID
        public abstract class inventoryID : PX.Data.BQL.BqlInt.Field<inventoryID> { }
        [PXDBIdentity(IsKey = true)]
        [PXUIField(DisplayName = "Inventory ID")]
        public virtual int? InventoryID { get; set; }
        #endregion

        #region InventoryCD
        public abstract class inventoryCD : PX.Data.BQL.BqlString.Field<inventoryCD> { }
        [PXDBString(30, IsUnicode = true)]
        [PXUIField(DisplayName = "Inventory ID")]
        public virtual string InventoryCD { get; set; }
        #endregion

        #region Descr
        public abstract class descr : PX.Data.BQL.BqlString.Field<descr> { }
        [PXDBString(255, IsUnicode = true)]
        [PXUIField(DisplayName = "Description")]
        public virtual string Descr { get; set; }
        #endregion

        #region DfltShipLocationID
        public abstract class dfltShipLocationID : PX.Data.BQL.BqlInt.Field<dfltShipLocationID> { }
        [PXDBInt]
        [PXUIField(DisplayName = "Default Issue From")]
        public virtual int? DfltShipLocationID { get; set; }
        #endregion

        #region PackageOption
        /// <summary>"N" = not packed, "W" = by weight.</summary>
        public abstract class packageOption : PX.Data.BQL.BqlString.Field<packageOption> { }
        [PXDBString(1)]
        [PXUIField(DisplayName = "Packaging Option")]
        public virtual string PackageOption { get; set; }
        #endregion

        #region PackSeparately
        public abstract class packSeparately : PX.Data.BQL.BqlBool.Field<packSeparately> { }
        [PXDBBool]
        [PXUIField(DisplayName = "Pack Separately")]
        public virtual bool? PackSeparately { get; set; }
        #endregion
    }
}
