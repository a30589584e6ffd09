/*
 * One row per logged event of a DorriDor request: the request id that groups the events of one
 * request, the entity, action, order and shipment it concerns, the Serilog level, the payload sent
 * or received and the rendered message. Rows are kept until the log inquiry clears them.
 */
using System;
using PX.Data;

namespace DorriDor
{
    /// <summary>
    /// Program reads these rows read-only: it prints them in order of RequestId and uses the
    /// highest RequestId to pick the next one.
    /// </summary>
    [Serializable]
    [PXCacheName("DorriDor Log")]
    public class SSLog : PXBqlTable, IBqlTable
    {
        #region Id
        public abstract class id : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlInt, int>.Field<id>
        {
        }

        /// <summary>
        /// The key is a database identity, so several rows can share one RequestId.
        /// </summary>
        [PXDBIdentity(IsKey = true)]
        public virtual Int32? Id { get; set; }
        #endregion

        #region RequestId
        public abstract class requestId : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlInt, int>.Field<requestId>
        {
        }

        /// <summary>
        /// RequestId is nullable, and Program's listing of new rows never shows a row where it is
        /// null, because its comparison with a number is false.
        /// </summary>
        [PXDBInt]
        [PXUIField(DisplayName = "Request ID")]
        public virtual Int32? RequestId { get; set; }
        #endregion

        #region ExportEntityType
        public abstract class exportEntityType : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlString, string>.Field<exportEntityType>
        {
        }

        /// <summary>
        /// Takes the preferences' ExportEntityType when the delivery-dates command logs.
        /// </summary>
        [PXDBString(30, IsUnicode = true)]
        [PXUIField(DisplayName = "Export Entity Type")]
        public virtual String ExportEntityType { get; set; }
        #endregion

        #region ActionName
        public abstract class actionName : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlString, string>.Field<actionName>
        {
        }

        /// <summary>
        /// Holds an action name such as the UpdateDates constant used by Program.
        /// </summary>
        [PXDBString(30, IsUnicode = true)]
        [PXUIField(DisplayName = "Action Name")]
        public virtual String ActionName { get; set; }
        #endregion

        #region SalesOrderNbr
        public abstract class salesOrderNbr : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlString, string>.Field<salesOrderNbr>
        {
        }

        /// <summary>
        /// Program fills it with the order number for delivery-date updates.
        /// </summary>
        [PXDBString(50, IsUnicode = true)]
        [PXUIField(DisplayName = "Sales Order Nbr.")]
        public virtual String SalesOrderNbr { get; set; }
        #endregion

        #region ShipmentNbr
        public abstract class shipmentNbr : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlString, string>.Field<shipmentNbr>
        {
        }

        /// <summary>
        /// The delivery-date command leaves it empty, since that call concerns an order only.
        /// </summary>
        [PXDBString(50, IsUnicode = true)]
        [PXUIField(DisplayName = "Shipment Nbr.")]
        public virtual String ShipmentNbr { get; set; }
        #endregion

        #region Level
        public abstract class level : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlString, string>.Field<level>
        {
        }

        /// <summary>
        /// Holds the level as text; the listing pads it to 11 characters.
        /// </summary>
        [PXDBString(20, IsUnicode = true)]
        [PXUIField(DisplayName = "Level")]
        public virtual String Level { get; set; }
        #endregion

        #region ShipNotifyData
        public abstract class shipNotifyData : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlString, string>.Field<shipNotifyData>
        {
        }

        /// <summary>
        /// No length is given, so a notice payload of any size fits in one row.
        /// </summary>
        [PXDBString(IsUnicode = true)]
        [PXUIField(DisplayName = "Ship Notify Data")]
        public virtual String ShipNotifyData { get; set; }
        #endregion

        #region Description
        public abstract class description : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlString, string>.Field<description>
        {
        }

        /// <summary>
        /// The rendered message, printed last on each listing line.
        /// </summary>
        [PXDBString(IsUnicode = true)]
        [PXUIField(DisplayName = "Description")]
        public virtual String Description { get; set; }
        #endregion

        #region LastModifiedDateTime
        public abstract class lastModifiedDateTime : PX.Data.BQL.BqlType<PX.Data.BQL.IBqlDateTime, System.DateTime>.Field<lastModifiedDateTime>
        {
        }

        /// <summary>
        /// The platform sets this on every insert and update, and the listing prints it as the
        /// event time to the second.
        /// </summary>
        [PXDBLastModifiedDateTime]
        [PXUIField(DisplayName = "Last Modified Date Time")]
        public virtual DateTime? LastModifiedDateTime { get; set; }
        #endregion
    }
}
