using PX.Data;
using PX.Objects.EP;
using Autofac;
using PX.Objects.IN;
using PX.Objects.FS;
using PX.Objects.SO;
using PX.Objects.CS;
using PX.Objects.GL;
using PX.Objects.AR;
using PX.Objects.Common;
using System.Security.Cryptography;
using PX.Objects.PM;
using CommonServiceLocator;

namespace DorriDor
{
}
