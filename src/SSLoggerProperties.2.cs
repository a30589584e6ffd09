namespace DorriDor
{
  public class SSLoggerProperties : ISSLoggerProperties
  {
    public string SalesOrderNbr { get; set; }
    public string ShipmentNbr { get; set; }
    public int RequestId { get; set; }
    public string EntityType { get; set; }
    public string ActionName { get; set; }
    public string ShipNotifyData { get; set; }

  }
}
