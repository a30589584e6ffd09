using PX.Data;
using PX.Objects.SO;
using DorriDor.Orders;
using System.Collections.Generic;
using System.Linq;

namespace DorriDor
{
  public class SSDynamicOrderMapper
  {
    private readonly string _sourceEntityType;
    internal Dictionary<SSMappingKey, List<Dictionary<string, object>>> MappingValues {
      get => Mapping.MappingValues;
      set => Mapping.MappingValues = value;
    }
    
    internal SSObjectMapper Mapping { get; set; }

    public SSDynamicOrderMapper(string entityType)
    {
      _sourceEntityType = entityType;
      Mapping = new SSObjectMapper();
    }
    
    internal SSCustomer MapCustomer(string orderNbr, List<SSMapping> MappingDtls, List<SSDorriDorMappingField> SSMappingDtls, List<SSAcumaticaMappingField> AcuMappingDtls)
    {
      SSCustomer customer = new SSCustomer();
      
      SSMapObjectRequest SSMapObjectRequest = new SSMapObjectRequest
      {
        EntityType = _sourceEntityType,
        OrderNbr = orderNbr,
        Target = customer
      };

      customer = (SSCustomer)Mapping.Map(SSMapObjectRequest, MappingDtls, SSMappingDtls, AcuMappingDtls);

      if (SSMapObjectRequest.isFailed == true) customer = null;

      return customer;
    }

    internal SSShipTo MapShipTo(string orderNbr, List<SSMapping> MappingDtls, List<SSDorriDorMappingField> SSMappingDtls,  List<SSAcumaticaMappingField> AcuMappingDtls)
    {
      SSShipTo shipto = new SSShipTo();

      SSMapObjectRequest SSMapObjectRequest = new SSMapObjectRequest
      {
        EntityType = _sourceEntityType,
        OrderNbr = orderNbr,
        Target = shipto
      };
      shipto = (SSShipTo)Mapping.Map(SSMapObjectRequest, MappingDtls, SSMappingDtls, AcuMappingDtls);

      if (SSMapObjectRequest.isFailed == true) shipto = null;

      return shipto;
    }

    internal SSBillTo MapBillTo(string orderNbr, List<SSMapping> MappingDtls, List<SSDorriDorMappingField> SSMappingDtls, List<SSAcumaticaMappingField> AcuMappingDtls)
    {
      SSBillTo billto = new SSBillTo();

      SSMapObjectRequest SSMapObjectRequest = new SSMapObjectRequest
      {
        EntityType = _sourceEntityType,
        OrderNbr = orderNbr,
        Target = billto
      };
      billto = (SSBillTo)Mapping.Map(SSMapObjectRequest, MappingDtls, SSMappingDtls, AcuMappingDtls);

      if (SSMapObjectRequest.isFailed == true) billto = null;

      return billto;
    }

    internal SSOrder MapOrder(string orderNbr, decimal? PremiumFreightAmt, List<SSMapping> MappingDtls, List<SSDorriDorMappingField> SSMappingDtls, List<SSAcumaticaMappingField> AcuMappingDtls)
    {
      SSOrder order = new SSOrder();

      SSMapObjectRequest SSMapObjectRequest = new SSMapObjectRequest
      {
        EntityType = _sourceEntityType,
        OrderNbr = orderNbr,
        PremiumFreight = PremiumFreightAmt,
        Target = order
      };
      order = (SSOrder)Mapping.Map(SSMapObjectRequest, MappingDtls, SSMappingDtls, AcuMappingDtls);

      if (SSMapObjectRequest.isFailed == true) order = null;

      return order;
    }

    internal List<SSItem> MapItems(string orderNbr, List<SSMapping> MappingDtls, List<SSDorriDorMappingField> SSMappingDtls, List<SSAcumaticaMappingField> AcuMappingDtls)
    {
      List<SSItem> items = new List<SSItem>();

      foreach (Dictionary<string, object> soLine in MappingValues.GetValue(
        new SSMappingKey("Document Details", orderNbr), null))
      {
        items.Add(MapItem(soLine, orderNbr, MappingDtls, SSMappingDtls, AcuMappingDtls));
      }

      return items;
    }

    private SSItem MapItem(Dictionary<string, object> soLine, string orderNbr, List<SSMapping> MappingDtls, List<SSDorriDorMappingField> SSMappingDtls, List<SSAcumaticaMappingField> AcuMappingDtls)
    {
      SSItem item = new SSItem();

      List<Dictionary<string, object>> valuesList = MappingValues.GetValue(new SSMappingKey(_sourceEntityType, orderNbr), null);
      if (valuesList == null) return item;

      int inventoryId = (int)MappingValues.GetValue(new SSMappingKey("Stock Item", soLine.GetValue("LineNbr", null)), null).FirstOrDefault().GetValue("InventoryID", null); // convert to int
      int lineNbr = (int)soLine.GetValue("LineNbr", null);  // convert to int

      SSMapObjectRequest SSMapObjectRequest = new SSMapObjectRequest
      {
        EntityType = _sourceEntityType,
        OrderNbr = orderNbr,
        Target = item,
        InventoryId = inventoryId,
        LineNbr = lineNbr
      };
      item = (SSItem)Mapping.Map(SSMapObjectRequest, MappingDtls, SSMappingDtls, AcuMappingDtls);

      item.Options = null;
      item.LineItemId = new CDATA(soLine.GetValue("LineNbr", null).ToString());

      if (Mapping._mappingMaint.Settings.SelectSingle().WeightUnit != null)
        item.WeightUnits = GetWeightUnit(Mapping._mappingMaint.Settings.SelectSingle().WeightUnit);
      else
        item.WeightUnits = Units.NotDefined;
      
      if (SSMapObjectRequest.isFailed == true) item = null;

      return item;
    }

    private Units GetWeightUnit(string weightUnit)
    {
      Units unit = Units.NotDefined;

      switch (weightUnit)
      {
        case "Pounds":
          unit = Units.Pounds;
          break;
        case "Ounces":
          unit = Units.Ounces;
          break;
        case "Grams":
          unit = Units.Grams;
          break;
      }

      return unit;
    }
  }
}
