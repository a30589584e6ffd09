/*
 * Adds to each shipment line a stored, read-only extended price that PXFormula recalculates as
 * shipped quantity times unit price, so 3 × 2.50 gives 7.50.
 */
using PX.Data;
using PX.Objects.IN;
using PX.Objects.SO;

namespace DorriDor
{
  public sealed class SSSOShipLineExt : PXCacheExtension<SOShipLine>
  {
    #region UsrSSExtPrice
    [PXDBDecimal]
    [PXUIField(DisplayName = "ExtPrice", Enabled = false)]
    [PXFormula(typeof(Mult<SOShipLine.shippedQty, SOShipLine.unitPrice>))]
    public decimal? UsrSSExtPrice { get; set; }
    public abstract class usrSSExtPrice : PX.Data.BQL.BqlDecimal.Field<SSSOShipLineExt.usrSSExtPrice> { }

    public static bool IsActive() => true;
    #endregion
  }
}
