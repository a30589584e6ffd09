/*
 * Holds the format provider that SSLogDataHelper uses to render log messages.
 */
using System;

namespace DorriDor
{
	public class SSLoggerContext : ISSLoggerContext
	{
		public IFormatProvider FormatProvider { get; set; }
	}
}
