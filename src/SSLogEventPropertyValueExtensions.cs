/*
 * Reduces a rendered Serilog property value to letters, digits, spaces and hyphens. For example, a
 * string rendered with quotes as "SO-0/01" becomes SO-001.
 */
using System.Text.RegularExpressions;
using Serilog.Events;

namespace DorriDor
{
    public static class SSLogEventPropertyValueExtensions
    {
        private static readonly Regex _regex = new Regex("[^a-zA-Z0-9 -]");

        public static string RemoveNonAlphanumerical(this LogEventPropertyValue initString)
            => _regex.Replace(initString.ToString(), string.Empty);
    }
}
