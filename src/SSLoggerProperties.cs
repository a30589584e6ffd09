/*
 * Carries the order, shipment, request and action fields that the logger extensions attach to
 * every event. ShipNotifyData is changed between calls to hold the current payload.
 */
namespace DorriDor
{
	public class SSLoggerProperties : ISSLoggerProperties
	{
		public string SalesOrderNbr{ get; set; }
		public string ShipmentNbr { get; set; }
		public int RequestId { get; set; }
		public string EntityType { get; set; }
		public string ActionName { get; set; }
		public string ShipNotifyData { get; set; }
	}
}
