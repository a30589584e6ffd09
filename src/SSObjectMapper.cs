/*
 * Fills the properties of an outgoing DorriDor request object from ERP rows that the caller
 * loaded beforehand into MappingValues. Map walks the target's properties and links each one to a
 * view and field name. It does this through the DorriDor field list, the mapping rows and the
 * Acumatica field list, then picks the matching rows by order key, line key or line-and-item key.
 * The value is reshaped by type and field, stripped of characters not allowed in XML, cut to its
 * length limit and written back, with log entries for cut values and empty required ones. The
 * first empty required field marks the request failed and ends the walk.
 */
using PX.Common;
using PX.Data;
using PX.Data.BQL;
using PX.Data.BQL.Fluent;
using PX.Objects.CR;
using PX.Objects.IN;
using PX.Objects.SO;
using Autofac;
using Serilog;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;
using PX.Objects.CA;

namespace DorriDor
{
    public class SSObjectMapper
	{
        /// <summary>
        /// Graph that supplies the settings, the last log entry used for request numbering, account
        /// lookups and note text during mapping.
        /// </summary>
        public readonly SSMappingMaint _mappingMaint;
        public readonly Serilog.Core.Logger _logger;
		
		/// <summary>
		/// Rows per view name and key, filled by the caller before Map runs; Map loads no data
		/// itself, so a key with no rows leaves that property unset.
		/// </summary>
		public Dictionary<SSMappingKey, List<Dictionary<string, object>>> MappingValues { get; set; }


		/// <summary>
		/// The logger is resolved inside a short DI scope, and the graph is created once and reused
		/// by every Map call on this instance.
		/// </summary>
		public SSObjectMapper()
        {
            using (var scope = SSDIContainer.Scope)
                _logger = scope.Resolve<ISSSimpleLogger>().Logger;

            _mappingMaint = PXGraph.CreateInstance<SSMappingMaint>();
        }

        /// <summary>
        /// Defines the data construct to be exported to DorriDor
        /// </summary>
        public object Map(SSMapObjectRequest request, List<SSMapping> MappingDtls, List<SSDorriDorMappingField> SSMappingDtls, List<SSAcumaticaMappingField> AcuMappingDtls)
		{
			// request.Target is written in place and returned, so the caller's object holds the
			// mapped values even when the request ends up marked failed.
			foreach (System.ComponentModel.PropertyDescriptor property in TypeDescriptor.GetProperties(request.Target))
			{
				// Properties with two or more child properties are skipped here, so nested objects
				// are not mapped by this pass.
				if (property.GetChildProperties().Count < 2)
				{
					// Drops the first two characters of the type name, so a type named SSShipTo
					// gives ShipTo, which must appear with the property name in the field's XPath.
					var cleanType = request.Target.GetType().Name.Substring(2, request.Target.GetType().Name.Length - 2);
					var SSmappedField = SSMappingDtls.FirstOrDefault(x => x.Field == property.Name && x.XPath.Contains(cleanType + "/" + property.Name));
					// Chain of lookups: DorriDor field, then mapping row by SFieldCD, then
					// Acumatica field by AFieldCD; a break anywhere skips the property.
					var mappedRow = MappingDtls.FirstOrDefault(x => x.SFieldCD == SSmappedField?.FieldCD);
					
                    var AcuMappedField = AcuMappingDtls.FirstOrDefault(x => x.FieldCD == mappedRow?.AFieldCD);

					if (mappedRow == null || AcuMappedField == null) continue;
					List<Dictionary<string, object>> rows;
					// Stock item rows, and an order's warehouse rows, are keyed by line number, while
					// header-level views use the order number.
					if ((AcuMappedField.ViewDisplayName == "Stock Item" || (AcuMappedField.ViewDisplayName == "Warehouse" && request.EntityType == "Order")) && request.LineNbr != null)
					{
						rows = MappingValues.GetValue(new SSMappingKey(AcuMappedField.ViewDisplayName, request.LineNbr), null);
					}
					else if (AcuMappedField.ViewDisplayName == "Document Details" && request.LineNbr != null)
                    {
						// Document detail rows are stored under the order number, so they are
						// narrowed to those whose LineNbr text equals the request's line.
						rows = MappingValues.GetValue(new SSMappingKey(AcuMappedField.ViewDisplayName, request.OrderNbr), null)?.Where(x => x.GetValue("LineNbr", null).ToString() == request.LineNbr.ToString()).ToList();
                    }
					else if (AcuMappedField.ViewDisplayName == "Attributes" && request.InventoryId != null && request.LineNbr != null)
					{
						rows = MappingValues.GetValue(new SSMappingKey(AcuMappedField.ViewDisplayName, request.LineNbr.ToString() + "-" + request.InventoryId.ToString()), null);
						if (request.Iterator != null && request.Iterator < rows?.Count())
						{
							List<Dictionary<string, object>> selectedRows = new List<Dictionary<string, object>>();
							selectedRows.Add(rows[(int)request.Iterator]);
							rows = selectedRows;
						}
					}
					else
						rows = MappingValues.GetValue(new SSMappingKey(AcuMappedField.ViewDisplayName, request.OrderNbr), null);

					if (rows == null)	continue;

					var first = rows.FirstOrDefault();
					object cData = null;
					// Only the first row is read; an empty or missing value takes the fallback
					// branch below and leaves cData null.
					if (first != null && !string.IsNullOrEmpty(first.GetValue(AcuMappedField.FieldName, null)?.ToString()))
					{
						cData = first.GetValue(AcuMappedField.FieldName, null);
					
						if (property.PropertyType == typeof(CDATA))
						{
							if (AcuMappedField.FieldName == "OrderNbr")
							{
								// Order numbers are sent with their type in front, so type SO and
								// number 000123 become SO-000123.
								cData = first.GetValue("OrderType", null);
								string textCData = string.Empty;
								textCData = Convert.ToString(cData.ToString());
								cData = first.GetValue(AcuMappedField.FieldName, null);
								cData = textCData + "-" + Convert.ToString(cData.ToString());
							}

							if (AcuMappedField.FieldName == "Status")
							{
								cData = SSEntityHelper.GetItemStatus(cData.ToString());
							}

							if (AcuMappedField.FieldName == "NoteID")
							{
								// The stored value is a note GUID, which the helper turns into
								// note text for this entity type.
								cData = SSEntityHelper.GetNotes(this._mappingMaint, request.EntityType, new Guid(cData.ToString()));
                            }

							if (cData != null)
							{
								cData = new CDATA(cData.ToString());
							}
						}

						if (property.PropertyType == typeof(decimal))
						{
							if (AcuMappedField.FieldName == "CuryFreightAmt")
							{
								// Shipments set to take freight from the order use FreightPrice
								// plus PremiumFreight, each counted as 0 when null. Otherwise the
								// mapped amount is parsed and PremiumFreight is added, so 10.00
								// and 2.50 give 12.50.
								if (request.EntityType == "Shipment" && request.FreightAmountSource == "O")
								{
									var orderFreightPrice = request.FreightPrice ?? 0;
									var orderPremiumFreight = request.PremiumFreight ?? 0;
									cData = orderFreightPrice + orderPremiumFreight;
								}
								else
								{
									var freightAmt = Convert.ToDecimal(cData.ToString() ?? "0.00");
									var premiumFreight = request.PremiumFreight ?? 0;
									cData = freightAmt + premiumFreight;
								}
							}
						}

						if (property.PropertyType == typeof(string))
							cData = RemoveTroublesomeCharacters(cData.ToString());

						// Cleaned again after the field-specific changes above, because status and
						// note text did not pass through the earlier cleanup.
						if (property.PropertyType == typeof(CDATA))
							cData = new CDATA(RemoveTroublesomeCharacters(cData?.ToString()));
					
						if (cData is DateTime)
						{
							DateTime dateValue = (DateTime)cData;
							cData = dateValue.ToString(CultureInfo.InvariantCulture);
						}

						// The cast drops the fraction, so 3.7 is written as 3.
						if (cData is decimal && property.PropertyType == typeof(int))
							cData = (int)(decimal)cData;

						property.SetValue(request.Target, cData);
					}
					else
					{
						//Get Store Name from BAccount
						//Mapping acumatica field to BAccount.AcctName is not possible since its mandatory in external customer
						if ((cleanType == "ShipTo" || cleanType == "BillTo") && property.Name == "Name" && this._mappingMaint.Settings.SelectSingle().ReplaceCompanyName == true)
						{
							cData = rows.FirstOrDefault()?.GetValue("BAccountID", null);
							if (cData != null)
							{
							
								BAccount baccount = this._mappingMaint.BaccountDetail.Select(Convert.ToInt32(cData.ToString()));
								cData = new CDATA(RemoveTroublesomeCharacters(baccount.AcctName));
								property.SetValue(request.Target, cData);
							}
						}
					}

					// State becomes required only for US and CA addresses; the flag is set on the
					// shared field item, so it stays for the required check below and for later
					// calls.
					if (AcuMappedField.FieldName == "State")
					{
						var countryID = first?.GetValue("CountryID", null);
						if (countryID?.ToString() == "US" || countryID?.ToString() == "CA")
						{
							SSmappedField.Required = true;
						}
						else
						{
							SSmappedField.Required = false;
						}
					}

					// A value longer than MaxAllowed is cut to that many characters, cleaned and
					// rewritten, and an information entry is logged; mapping then goes on.
					if (property.PropertyType == typeof(CDATA) && SSmappedField.MaxAllowed != null)
					{
						if (cData?.ToString()?.Length > SSmappedField.MaxAllowed)
						{
							string fieldValue = cData.ToString().Substring(0, Convert.ToInt32(SSmappedField.MaxAllowed));
							cData = new CDATA(RemoveTroublesomeCharacters(fieldValue));
							property.SetValue(request.Target, cData);
							// The request number is one past the last log entry's, or 1 when none
							// exists; the document number goes to SalesOrderNbr or ShipmentNbr
							// according to the export entity type.
							var SSLoggerProps = new SSLoggerProperties()
							{
								ActionName = "Export",
								EntityType = this._mappingMaint.Settings.SelectSingle()?.ExportEntityType ?? "Order",
								RequestId = this._mappingMaint.LastLog.SelectSingle() != null ? this._mappingMaint.LastLog.SelectSingle().RequestId.GetValueOrDefault() + 1 : 1,
								SalesOrderNbr = this._mappingMaint.Settings.SelectSingle()?.ExportEntityType == "Order" ? request.OrderNbr : string.Empty,
								ShipmentNbr = this._mappingMaint.Settings.SelectSingle()?.ExportEntityType == "Shipment" ? request.OrderNbr : string.Empty,
								ShipNotifyData = string.Empty
							};

							_logger.Information(SSLoggerProps, this._mappingMaint.Settings.SelectSingle()?.ExportEntityType + " " + request.OrderNbr + " - " + SSmappedField.Field + "  field length exceeds the allowed limit of characters by DorriDor");
						}
					}

					// Option items are never checked; a required field left null marks the request
					// failed, logs an error and breaks out of the loop, so later properties stay
					// unmapped.
					if (cleanType != "Option" && SSmappedField.Required == true)
                    {
						if (cData == null)
                        {
							request.isFailed = true;
							var SSLoggerProps = new SSLoggerProperties()
							{
								ActionName = "Export",
								EntityType = this._mappingMaint.Settings.SelectSingle()?.ExportEntityType ?? "Order",
								RequestId = this._mappingMaint.LastLog.SelectSingle() != null ? this._mappingMaint.LastLog.SelectSingle().RequestId.GetValueOrDefault() + 1 : 1,
								SalesOrderNbr = this._mappingMaint.Settings.SelectSingle()?.ExportEntityType == "Order" ? request.OrderNbr : string.Empty,
								ShipmentNbr = this._mappingMaint.Settings.SelectSingle()?.ExportEntityType == "Shipment" ? request.OrderNbr : string.Empty,
								ShipNotifyData = string.Empty
							};

							_logger.Error(SSLoggerProps, this._mappingMaint.Settings.SelectSingle()?.ExportEntityType + " Skipped: " + cleanType + " - " + SSmappedField.Field + " may not be empty");
							break;
						}
                    }
				}
			}

			return request.Target;
		}

        /// <summary>
        /// Keeps only characters that XmlConvert.IsXmlChar accepts, so control characters such as
        /// NUL are dropped before the text goes into XML; null input returns null.
        /// </summary>
        public static string RemoveTroublesomeCharacters(string inString)
        {
            if (inString == null) return null;

            StringBuilder newString = new StringBuilder();
            char ch;

            for (int i = 0; i < inString.Length; i++)
            {

                ch = inString[i];
                // remove any characters that are not valid XML characters
                if (System.Xml.XmlConvert.IsXmlChar(ch))
                {
                    newString.Append(ch);
                }
            }
            return newString.ToString();
        }

	}
}
