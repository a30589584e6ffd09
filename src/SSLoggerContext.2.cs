using System;

namespace DorriDor
{
  public class SSLoggerContext : ISSLoggerContext
  {
    public IFormatProvider FormatProvider { get; set; }
  }
}
