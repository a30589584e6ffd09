// Part of a plain in-memory stand-in for the Acumatica host (application part), not the real
// Acumatica application. Ship via code and the boxes it may use.
using System;
using PX.Data;

namespace PX.Objects.CS
{
    /// <summary>
    /// Only these four fields are declared; the real Carrier has many more settings, so code
    /// reading any other field will not compile against this stub.
    /// </summary>
    [Serializable]
    [PXCacheName("Ship Via Code")]
    public class Carrier : PXBqlTable, IBqlTable
    {
        #region CarrierID
        public abstract class carrierID : PX.Data.BQL.BqlString.Field<carrierID> { }
        [PXDBString(15, IsKey = true, IsUnicode = true)]
        [PXUIField(DisplayName = "Ship Via")]
        public virtual string CarrierID { get; set; }
        #endregion

        #region Description
        public abstract class description : PX.Data.BQL.BqlString.Field<description> { }
        [PXDBString(255, IsUnicode = true)]
        [PXUIField(DisplayName = "Description")]
        public virtual string Description { get; set; }
        #endregion

        #region IsExternal
        public abstract class isExternal : PX.Data.BQL.BqlBool.Field<isExternal> { }
        [PXDBBool]
        [PXUIField(DisplayName = "External Plug-in")]
        public virtual bool? IsExternal { get; set; }
        #endregion

        #region CalcMethod
        /// <summary>"M" = manual.</summary>
        public abstract class calcMethod : PX.Data.BQL.BqlString.Field<calcMethod> { }
        [PXDBString(1)]
        [PXUIField(DisplayName = "Calculation Method")]
        public virtual string CalcMethod { get; set; }
        #endregion
    }

    /// <summary>A box that a ship via code may use.</summary>
    [Serializable]
    [PXCacheName("Carrier Box")]
    public class CarrierPackage : PXBqlTable, IBqlTable
    {
        #region CarrierID
        public abstract class carrierID : PX.Data.BQL.BqlString.Field<carrierID> { }
        [PXDBString(15, IsKey = true, IsUnicode = true)]
        public virtual string CarrierID { get; set; }
        #endregion

        #region BoxID
        public abstract class boxID : PX.Data.BQL.BqlString.Field<boxID> { }
        [PXDBString(15, IsKey = true, IsUnicode = true)]
        [PXUIField(DisplayName = "Box ID")]
        public virtual string BoxID { get; set; }
        #endregion
    }

    /// <summary>
    /// Only the box id is declared; the real box also carries its own weight and weight and size
    /// limits, so nothing can be weighed or sized against this stub.
    /// </summary>
    [Serializable]
    [PXCacheName("Box")]
    public class CSBox : PXBqlTable, IBqlTable
    {
        #region BoxID
        public abstract class boxID : PX.Data.BQL.BqlString.Field<boxID> { }
        [PXDBString(15, IsKey = true, IsUnicode = true)]
        [PXUIField(DisplayName = "Box ID")]
        public virtual string BoxID { get; set; }
        #endregion
    }
}
