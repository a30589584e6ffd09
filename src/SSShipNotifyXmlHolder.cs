/*
 * Holds one unbound ShipNotice string that lives only in the cache, is never persisted and starts
 * null.
 */
using System;
using PX.Data;

namespace DorriDor
{
    [PXHidden]
    [Serializable]
    public class SSShipNotifyXmlHolder : PXBqlTable, IBqlTable
    {
        #region ShipNotice
        public abstract class shipNotice : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlString, string>.Field<shipNotice>
        {
        }

        [PXString]
        [PXUIField(DisplayName = "ShipNotice")]
        public virtual String ShipNotice { get; set; }
        #endregion
    }
}
