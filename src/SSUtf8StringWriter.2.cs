using System.IO;
using System.Text;

namespace DorriDor
{
    public class SSUtf8StringWriter : StringWriter
    {
        public override Encoding Encoding => Encoding.UTF8;
    }
}
