/*
 * Builds the status and error text written to the connector's log, always ending with the acting
 * user's name.
 */
using System.Net;
using PX.Data;

namespace DorriDor
{
	public class SSFormatterHelper
	{
		#region Utility Methods

		/// <summary>
		/// This method is used to formatt the data as per DorriDor sending data.
		/// </summary>
		/// <param name="status"></param>
		/// <param name="message"></param>
		/// <returns></returns>
		public static string MessageFormatter(string userName, HttpStatusCode status, string message = null)
		{
			// Only an OK status keeps the message. Any other status ignores it; NotFound, for
			// example, gives "Call failed. Received HTTP NotFound, User name: x".
			var cleanedMessage = status == HttpStatusCode.OK ? $"{message} User name: {userName}" 
				: $"Call failed. Received HTTP {status}" + ", User name: " + userName;

			return cleanedMessage;
		}
		
		public static string ExceptionFormatter(string status, string userName, string exception = null)
		{
			// The exception text is substituted only when status is exactly the format template.
			// Any other text, such as an exception message, is used as it is.
			var cleanedMessage =  status == "Call failed. Received HTTP {0}" 
				? string.Format(status, exception) + ", User name: " + userName 
				: status + ", User name: " + userName;
			
			return cleanedMessage;
		}

		public static string WrapInCData(string value)
		{
			// The value is placed between the markers unchanged, with no escaping.
			return $"<![CDATA[{value}]]>";
		}

		#endregion
	}
}
