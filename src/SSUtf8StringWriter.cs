/*
 * Reports UTF-8 instead of StringWriter's UTF-16, so XML written through it declares utf-8.
 */
using System.IO;
using System.Text;

namespace DorriDor
{
    public class SSUtf8StringWriter : StringWriter
    {
        public override Encoding Encoding
        {
            get { return Encoding.UTF8; }
        }
    }
}
