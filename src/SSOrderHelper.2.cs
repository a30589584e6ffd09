using Newtonsoft.Json;
using PX.Data;
using PX.Objects.CS;
using Serilog.Core;
using DorriDor.Models;
using System;
using System.IO;
using System.Linq;
using System.Net;

namespace DorriDor
{
  public class SSOrderHelper
  {
    public static SSOrderResponseInfo GetSsOrder(ISSLoggerProperties loggerProperties, string orderID, string currentUser, SSSetup credentials, Logger _logger)
    {
      string responseResult = (string) null;
      HttpWebRequest httpWebRequest = (HttpWebRequest) WebRequest.Create(string.Format("https://ssapi.dorridor.com/orders?orderNumber={0}", (object) orderID));
      httpWebRequest.Method = "GET";
      httpWebRequest.ContentType = "application/json";
      httpWebRequest.Credentials = (ICredentials) new NetworkCredential(credentials.ApiKey, credentials.ApiPassword);
      httpWebRequest.PreAuthenticate = true;
      ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
      try
      {
        using (HttpWebResponse response = (HttpWebResponse) httpWebRequest.GetResponse())
        {
          if (response.StatusCode != HttpStatusCode.OK)
          {
            string fomattedMessage = SSFormatterHelper.MessageFormatter(currentUser, response.StatusCode, (string) null);
            _logger.Error(loggerProperties, fomattedMessage);
          }
            Stream responseStream = response.GetResponseStream();
            if (responseStream != null && responseStream != Stream.Null)
            {
              using (StreamReader streamReader = new StreamReader(responseStream))
                responseResult = streamReader.ReadToEnd();
            }
            SSOrderResponse deserializedObject = JsonConvert.DeserializeObject<SSOrderResponse>(responseResult);
            return deserializedObject.orders.FirstOrDefault<SSOrderResponseInfo>();
        }
      }
      catch (Exception ex)
      {
        string fomattedMessage = SSFormatterHelper.ExceptionFormatter(ex.Message, currentUser, (string) null);
        _logger.Error(loggerProperties, fomattedMessage);
        return (SSOrderResponseInfo) null;
      }
    }
  }
}
