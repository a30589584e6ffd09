using Autofac;
using PX.Data;
using PX.Objects.CR;
using PX.Objects.SO;
using Serilog.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml;

namespace DorriDor
{
    public class SSObjectMapper
    {
        public readonly SSMappingMaint _mappingMaint;
        /// <summary>
        /// Logger
        /// </summary>
        public readonly Logger _logger;

        public Dictionary<SSMappingKey, List<Dictionary<string, object>>> MappingValues { get; set; }

        public SSObjectMapper()
        {
            using (var scope = SSDIContainer.Scope)
            {
                _logger = scope.Resolve<ISSSimpleLogger>().Logger;
            }

            _mappingMaint = PXGraph.CreateInstance<SSMappingMaint>();            
        }
        public object Map(SSMapObjectRequest request, List<SSMapping> MappingDtls, List<SSDorriDorMappingField> SSMappingDtls, List<SSAcumaticaMappingField> AcuMappingDtls)
        {
            foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(request.Target))
            {
                if (property.GetChildProperties().Count < 2)
                {
                    string cleanType = request.Target.GetType().Name.Substring(2, request.Target.GetType().Name.Length - 2);

                    var SSmappedField = SSMappingDtls.Where(x => x.Field == property.Name && x.XPath.Contains(cleanType + "/" + property.Name)).FirstOrDefault();
                    var mappedRow = MappingDtls.Where(x => x.SFieldCD == SSmappedField?.FieldCD).FirstOrDefault();
                    var AcuMappedField = AcuMappingDtls.Where(x => x.FieldCD == mappedRow?.AFieldCD).FirstOrDefault();
                    if (mappedRow == null || AcuMappedField == null)
                    {
                        continue;
                    }

                    List<Dictionary<string, object>> ListofDetails;
                    if (AcuMappedField.ViewDisplayName == "Stock Item" && request.LineNbr != null)
                    {
                        ListofDetails = MappingValues.GetValue(new SSMappingKey(AcuMappedField.ViewDisplayName, request.LineNbr), null);
                    }
                    else if (AcuMappedField.ViewDisplayName == "Document Details" && request.LineNbr != null)
                    {
                        ListofDetails = MappingValues.GetValue(new SSMappingKey(AcuMappedField.ViewDisplayName, request.OrderNbr), null)
                            .Where(x => x.GetValue("LineNbr", null).ToString() == request.LineNbr.ToString()).ToList();
                    }
                    else if (AcuMappedField.ViewDisplayName == "Attributes" && request.InventoryId != null && request.LineNbr != null)
                    {
                        ListofDetails = MappingValues.GetValue(new SSMappingKey(AcuMappedField.ViewDisplayName, request.LineNbr.ToString() + "-" + request.InventoryId.ToString()), null);
                        if (request.Iterator != null && ListofDetails != null && request.Iterator < ListofDetails.Count())
                        {
                            var oneValue = new List<Dictionary<string, object>>();
                            oneValue.Add(ListofDetails[(int)request.Iterator]);
                            ListofDetails = oneValue;
                        }
                    }
                    else
                        ListofDetails = MappingValues.GetValue(new SSMappingKey(AcuMappedField.ViewDisplayName, request.OrderNbr), null);

                    if (ListofDetails == null)
                    {
                        continue;
                    }

                    var dictionary = ListofDetails.FirstOrDefault();

                    object value = null;
                    if (dictionary != null && !string.IsNullOrEmpty((dictionary.GetValue(AcuMappedField.FieldName, null))?.ToString()))
                    {
                        value = dictionary.GetValue(AcuMappedField.FieldName, null);
                        if (property.PropertyType == typeof(CDATA))
                        {
                            if (AcuMappedField.FieldName == "OrderNbr")
                            {
                                value = dictionary.GetValue("OrderType", null);
                                var tempValue = string.Empty;
                                tempValue = Convert.ToString(value.ToString()) + "-";
                                value = dictionary.GetValue(AcuMappedField.FieldName, null);
                                value = tempValue + Convert.ToString(value.ToString());
                            }

                            if (AcuMappedField.FieldName == "Status")
                            {
                                value = SSEntityHelper.GetItemStaus(value.ToString());
                            }

                            if (AcuMappedField.FieldName == "NoteID")
                            {
                                value = SSEntityHelper.GetNotes(_mappingMaint, request.EntityType, new Guid(value.ToString()));
                            }
                            if (value != null)
                                value = new CDATA(value.ToString());
                        }
                        if (property.PropertyType == typeof(decimal))
                        {
                            if (AcuMappedField.FieldName == "CuryFreightAmt")
                            {
                                decimal curyFreightAmt = Convert.ToDecimal(value.ToString() == null ? "0.00" : value.ToString());
                                decimal? premiumFreight = null;

                                if (request.PremiumFreight != null)
                                    premiumFreight = curyFreightAmt + (decimal)request.PremiumFreight;

                                value = premiumFreight == null ? decimal.Zero : premiumFreight;
                            }
                        }
                        if (property.PropertyType == typeof(string))
                        {
                            value = RemoveTroublesomeCharacters(value.ToString());
                        }
                        if (property.PropertyType == typeof(CDATA))
                        {
                            value = new CDATA(RemoveTroublesomeCharacters(value?.ToString()));
                        }

                        if (value is DateTime dvalue)
                            value = dvalue.ToString(CultureInfo.InvariantCulture);

                        if (value is decimal && property.PropertyType == typeof(int))
                            value = (int)(decimal)value;

                        property.SetValue(request.Target, value);
                    }
                    else
                    {
                        if ((cleanType == "ShipTo" || cleanType == "BillTo") && property.Name == "Name" && _mappingMaint.Settings.SelectSingle().ReplaceCompanyName == true)
                        {
                            value = dictionary.GetValue("BAccountID", null);
                            if (value != null)
                            {
                                BAccount bAccount = _mappingMaint.BaccountDetail.Select(Convert.ToInt32(value.ToString()));
                                value = new CDATA(RemoveTroublesomeCharacters(bAccount.AcctName));   //company name value
                                property.SetValue(request.Target, value);
                            }
                        }
                    }
                    if (AcuMappedField.FieldName == "State")
                    {
                        var countryID = dictionary.GetValue("CountryID", null);
                        if (countryID?.ToString() == "US" || countryID?.ToString() == "CA")
                        {
                            SSmappedField.Required = true;
                        }
                        else
                        {
                            SSmappedField.Required = false;
                        }
                    }

                    if (property.PropertyType == typeof(CDATA) && SSmappedField.MaxAllowed != null)
                    {
                        if (value?.ToString()?.Length > SSmappedField.MaxAllowed)
                        {
                            value = new CDATA(RemoveTroublesomeCharacters(value.ToString().Substring(0, Convert.ToInt32(SSmappedField.MaxAllowed))));
                            property.SetValue(request.Target, value);
                            var sslogproperties = new SSLoggerProperties()
                            {
                                ActionName = "Export",
                                EntityType = this._mappingMaint.Settings.SelectSingle()?.ExportEntityType ?? "Order",
                                RequestId = this._mappingMaint.LastLog.SelectSingle() == null ? 1 : (this._mappingMaint.LastLog.SelectSingle().RequestId ?? 0) + 1,
                                SalesOrderNbr = this._mappingMaint.Settings.SelectSingle()?.ExportEntityType == "Order" ? request.OrderNbr : string.Empty,
                                ShipmentNbr = this._mappingMaint.Settings.SelectSingle()?.ExportEntityType == "Shipment" ? request.OrderNbr : string.Empty,
                                ShipNotifyData = string.Empty
                            };
                            _logger.Information(sslogproperties, this._mappingMaint.Settings.SelectSingle()?.ExportEntityType + " " + request.OrderNbr + " - " + SSmappedField.Field + "  field length exceeds the allowed limit of characters by DorriDor");
                        }
                    }

                    if (cleanType != "Option" && SSmappedField.Required == true)
                    {
                        if (value == null)
                        {
                            request.isFailed = true;
                            var sslogproperties = new SSLoggerProperties()
                            {
                                ActionName = "Export",
                                EntityType = this._mappingMaint.Settings.SelectSingle()?.ExportEntityType ?? "Order",
                                RequestId = this._mappingMaint.LastLog.SelectSingle() == null ? 1 : (this._mappingMaint.LastLog.SelectSingle().RequestId ?? 0) + 1,
                                SalesOrderNbr = this._mappingMaint.Settings.SelectSingle()?.ExportEntityType == "Order" ? request.OrderNbr : string.Empty,
                                ShipmentNbr = this._mappingMaint.Settings.SelectSingle()?.ExportEntityType == "Shipment" ? request.OrderNbr : string.Empty,
                                ShipNotifyData = string.Empty
                            };
                            _logger.Error(sslogproperties, this._mappingMaint.Settings.SelectSingle()?.ExportEntityType + " Skipped: " + cleanType + " - " + SSmappedField.Field + " may not be empty");
                            break;
                        }
                    }
                }
            }
            return request.Target;
        }
        public static string RemoveTroublesomeCharacters(string inString)
        {
            if (inString == null) return null;

            StringBuilder newString = new StringBuilder();
            char ch;

            for (int i = 0; i < inString.Length; i++)
            {

                ch = inString[i];
                if (XmlConvert.IsXmlChar(ch))
                {
                    newString.Append(ch);
                }
            }
            return newString.ToString();
        }
    }
}
