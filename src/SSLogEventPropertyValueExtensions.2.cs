using Serilog.Events;
using System.Text.RegularExpressions;

namespace DorriDor
{
    public static class SSLogEventPropertyValueExtensions
    {
        private static readonly Regex _regex = new Regex("[^a-zA-Z0-9 -]");

        public static string RemoveNonAlphanumerical(this LogEventPropertyValue initString) 
            => _regex.Replace(initString.ToString(), string.Empty);
    }
}
