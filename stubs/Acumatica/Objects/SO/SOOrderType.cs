// Part of a plain in-memory stand-in for the Acumatica host (application part), not the real
// Acumatica application. Order type: its behavior ("SO" for sales orders) and whether it is active.
using System;
using PX.Data;

namespace PX.Objects.SO
{
    [Serializable]
    [PXCacheName("Order Type")]
    public class SOOrderType : PXBqlTable, IBqlTable
    {
        #region OrderType
        public abstract class orderType : PX.Data.BQL.BqlString.Field<orderType> { }
        [PXDBString(2, IsKey = true)]
        [PXUIField(DisplayName = "Order Type")]
        public virtual string OrderType { get; set; }
        #endregion

        #region Active
        public abstract class active : PX.Data.BQL.BqlBool.Field<active> { }
        [PXDBBool]
        [PXUIField(DisplayName = "Active")]
        public virtual bool? Active { get; set; }
        #endregion

        #region Behavior
        public abstract class behavior : PX.Data.BQL.BqlString.Field<behavior> { }
        [PXDBString(2)]
        [PXUIField(DisplayName = "Automation Behavior")]
        public virtual string Behavior { get; set; }
        #endregion
    }
}
