/*
 * Adds a stored ship-from location of up to 100 characters to INSite records; IsActive returning
 * true keeps the extension always enabled.
 */
using PX.Data;
using PX.Objects.IN;
using PX.Objects.IN.WMS;

namespace DorriDor
{
  public sealed class SSINSiteExt : PXCacheExtension<INSite>
  {
#region UsrSSShipFromLocation
    [PXDBString(100)]
    [PXUIField(DisplayName = "SS Ship From Location")]
    public string UsrSSShipFromLocation { get; set; }
    public abstract class usrSSShipFromLocation : PX.Data.BQL.BqlString.Field<usrSSShipFromLocation> { }
#endregion

    public static bool IsActive() => true;
  }
}
