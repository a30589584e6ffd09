using System.Net;
namespace DorriDor
{
  public class SSFormatterHelper
  {
    public static string MessageFormatter(string userName, HttpStatusCode status, string message = null)
    {
      string str = status == HttpStatusCode.OK 
        ? message + " User name: " + userName
        : string.Format("Call failed. Received HTTP {0}", (object) status) + ", User name: " + userName;
      return str;
    }

    public static string ExceptionFormatter(string status, string userName, string exception = null)
    {
      string str = status == "Call failed. Received HTTP {0}" 
        ? string.Format(status, exception) + ", User name: " + userName
        : status + ", User name: " + userName;
      return str;
    }

    public static string WrapInCData(string value) => "<![CData[" + value + "]]>";
  }
}
