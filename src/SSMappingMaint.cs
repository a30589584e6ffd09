/*
 * Maintains the field mappings between ERP order and shipment data and the outside shipping
 * service. The filter row at the top picks an entity type; the views use it to show that type's
 * DorriDor fields, Acumatica fields and mapping lines. The load actions fill each list from the
 * helper schemas only when it is empty. The reset action rebuilds both field lists for both entity
 * types in a background task, saves them, and then seeds the mapping lines. Field-level events
 * hash each field's identifying parts into its code, and they lock or unlock mapping columns
 * according to the chosen rule.
 */
using PX.Data;
using PX.Data.BQL;
using PX.Data.BQL.Fluent;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PX.Objects.CS;
using PX.Objects.CR;
using PX.Objects.FS;
using PX.Objects.IN;
using PX.Metadata;

namespace DorriDor
{
	/// <summary>
	/// Each view's filter parameter comes from MappingSetupFilter.Current, so changing that filter
	/// row changes which rows every view returns.
	/// </summary>
	public class SSMappingMaint : PXGraph<SSMappingMaint>
	{
		/// <summary>
		/// Holds the single filter row. Its three properties select the DorriDor type, the
		/// Acumatica entity and the mapping entity independently.
		/// </summary>
		public PXFilter<SSMappingSetupFilter> MappingSetupFilter;
		/// <summary>
		/// Optional reads the filter's DorriDorMappingType from Current unless a value is passed
		/// explicitly.
		/// </summary>
		[PXFilterable]
		public PXSelect<SSDorriDorMappingField,
			Where<SSDorriDorMappingField.actionType, Equal<Optional<SSMappingSetupFilter.dorriDorMappingType>>>,
			OrderBy<Asc<SSDorriDorMappingField.id>>> DorriDorFields;
		[PXFilterable]
		public PXSelect<SSAcumaticaMappingField,
			Where<SSAcumaticaMappingField.entityType, Equal<Optional<SSMappingSetupFilter.acumaticaExportEntity>>>,
			OrderBy<Asc<SSAcumaticaMappingField.id>>> AcumaticaFields;
		/// <summary>
		/// The inner join means a mapping line is listed only when its SFieldCD matches an existing
		/// DorriDor field code.
		/// </summary>
		[PXFilterable]
		public PXSelectJoin<SSMapping,
			InnerJoin<SSDorriDorMappingField, On<SSDorriDorMappingField.fieldCD, Equal<SSMapping.sFieldCD>>>,
			Where<SSMapping.entityType, Equal<Current<SSMappingSetupFilter.mappingAcumaticaExportEntity>>>,
			OrderBy<Asc<SSMapping.lineNbr>>> OrdersMapping;
		/// <summary>
		/// Same rows as OrdersMapping without the join; the entity type must be passed as a
		/// parameter.
		/// </summary>
		[PXHidden]
		public PXSelect<SSMapping, Where<SSMapping.entityType, Equal<Required<SSMappingSetupFilter.mappingAcumaticaExportEntity>>>> MappingDtls;
		[PXHidden]
		public PXSelectJoin<SSDorriDorMappingField, InnerJoin<SSMapping, On<SSDorriDorMappingField.fieldCD, Equal<SSMapping.sFieldCD>>>,
			Where<SSMapping.entityType, Equal<Required<SSMappingSetupFilter.mappingAcumaticaExportEntity>>>> SSMappingDtls;
		public PXSelectJoin<SSAcumaticaMappingField, InnerJoin<SSMapping,
			On<SSAcumaticaMappingField.fieldCD,Equal<SSMapping.aFieldCD>>>,
			Where<SSMapping.entityType, Equal<Required<SSMappingSetupFilter.mappingAcumaticaExportEntity>>>> AcuMappingDtls;
		public PXSelectReadonly<BAccount, Where<BAccount.bAccountID, Equal<Required<BAccount.bAccountID>>>> BaccountDetail;
		public PXSelect<SSSetup> Settings;
		[PXHidden]
		public SelectFrom<CommonSetup>.View.ReadOnly CommonSetupView;
		/// <summary>
		/// Takes three parameters in order: unit type, from unit and to unit.
		/// </summary>
		[PXHidden]
		public SelectFrom<INUnit>.Where<INUnit.unitType.IsEqual<P.AsShort>
			.And<INUnit.fromUnit.IsEqual<P.AsString>>
			.And<INUnit.toUnit.IsEqual<P.AsString>>>.View.ReadOnly GlobalUnitConversion;
		/// <summary>
		/// Sorted newest request first, so the first row is the latest log entry.
		/// </summary>
		public PXSelectOrderBy<SSLog, OrderBy<Desc<SSLog.requestId>>> LastLog;
		public PXCancel<SSMappingSetupFilter> Cancel;
		public PXSave<SSMappingSetupFilter> Save;
		public PXAction<SSMappingSetupFilter> LoadDorriDorSchema;
		public PXAction<SSMappingSetupFilter> LoadAcumaticaSchema;
		public PXAction<SSMappingSetupFilter> LoadMappingSchema;
		public PXAction<SSMappingSetupFilter> ResetMappingData;


		#region Actions
		[PXButton]
		[PXUIField(DisplayName = "Load Schema", Visible = false)]
		protected virtual IEnumerable loadDorriDorSchema(PXAdapter adapter)
		{
			// Seeds defaults only when no fields exist yet for the filter's current type, so
			// existing rows and edits are kept.
			if (DorriDorFields.Select().Count == 0)
			{
				foreach (SSDorriDorMappingField field in GetDorriDorSchema())
				{
					DorriDorFields.Insert(field);
				}
			}
			return adapter.Get();
		}

		[PXButton]
		[PXUIField(DisplayName = "Load Schema", Visible = false)]
		protected virtual IEnumerable loadAcumaticaSchema(PXAdapter adapter)
		{
			if (AcumaticaFields.Select().Count == 0)
			{
				foreach (SSAcumaticaMappingField field in GetAcumaticaSchema())
				{
					AcumaticaFields.Insert(field);
				}
			}
			return adapter.Get();
		}
		[PXButton]
		[PXUIField(DisplayName = "Load Order Schema", Visible = false)]
		protected virtual IEnumerable loadMappingSchema(PXAdapter adapter)
		{
			// The count uses the joined view, so mapping rows without matching DorriDor fields
			// do not count and defaults would be inserted again.
			if (OrdersMapping.Select().Count == 0)
			{
				foreach (SSMapping field in GetOrderMappingSchema())
				{
					OrdersMapping.Insert(field);
				}
			}
			return adapter.Get();
		}

		[PXButton(ConfirmationType = PXConfirmationType.Always, ConfirmationMessage = "This will delete and restore all DorriDor and Acumatica schema fields to their default values. Existing mapping records will be seeded only if none are present. Do you want to continue?")]
		[PXUIField(DisplayName = "Reset to Defaults")]
		protected virtual IEnumerable resetMappingData(PXAdapter adapter)
		{
			// The work runs on a separate graph instance, so its filter changes and caches do not
			// touch the screen's own graph.
			SSMappingMaint graph = PXGraph.CreateInstance<SSMappingMaint>();
			// Each block below sets a new filter row first, because the Select, Delete and Insert
			// calls and the Get...Schema helpers all read the filter's Current value.
			PXLongOperation.StartOperation(this, () =>
			{
				// Reset DorriDor Order fields
				graph.MappingSetupFilter.Current = new SSMappingSetupFilter { DorriDorMappingType = "Order" };
				foreach (SSDorriDorMappingField record in graph.DorriDorFields.Select())
				{
					graph.DorriDorFields.Delete(record);
				}
				foreach (SSDorriDorMappingField newField in graph.GetDorriDorSchema())
				{
					graph.DorriDorFields.Insert(newField);
				}

				// Reset DorriDor Shipment fields
				graph.MappingSetupFilter.Current = new SSMappingSetupFilter { DorriDorMappingType = "ShipNotice" };
				foreach (SSDorriDorMappingField record in graph.DorriDorFields.Select())
				{
					graph.DorriDorFields.Delete(record);
				}
				foreach (SSDorriDorMappingField newField in graph.GetDorriDorSchema())
				{
					graph.DorriDorFields.Insert(newField);
				}

				// Reset Acumatica Order fields
				graph.MappingSetupFilter.Current = new SSMappingSetupFilter { AcumaticaExportEntity = "Order" };
				foreach (SSAcumaticaMappingField record in graph.AcumaticaFields.Select())
				{
					graph.AcumaticaFields.Delete(record);
				}
				foreach (SSAcumaticaMappingField newField in graph.GetAcumaticaSchema())
				{
					graph.AcumaticaFields.Insert(newField);
				}

				// Reset Acumatica Shipment fields
				graph.MappingSetupFilter.Current = new SSMappingSetupFilter { AcumaticaExportEntity = "Shipment" };
				foreach (SSAcumaticaMappingField record in graph.AcumaticaFields.Select())
				{
					graph.AcumaticaFields.Delete(record);
				}
				foreach (SSAcumaticaMappingField newField in graph.GetAcumaticaSchema())
				{
					graph.AcumaticaFields.Insert(newField);
				}

				// Save all schema updates
				graph.Actions.PressSave();

				// Seed Order mapping
				graph.MappingSetupFilter.Current = new SSMappingSetupFilter { MappingAcumaticaExportEntity = "Order" };
				if (graph.OrdersMapping.Select().Count == 0)
				{
					foreach (SSMapping mapping in graph.GetOrderMappingSchema())
					{
						graph.OrdersMapping.Insert(mapping);
					}
				}

				// Seed Shipment mapping
				graph.MappingSetupFilter.Current = new SSMappingSetupFilter { MappingAcumaticaExportEntity = "Shipment" };
				if (graph.OrdersMapping.Select().Count == 0)
				{
					foreach (SSMapping mapping in graph.GetOrderMappingSchema())
					{
						graph.OrdersMapping.Insert(mapping);
					}
				}

				// Save all mapping updates
				graph.Actions.PressSave();
			});
			// Returns at once; the reset keeps running in the background.
			return adapter.Get();
		}
		#endregion

		#region Events
		/// <summary>
		/// New mapping lines take their EntityType from the filter, so inserted rows fall under the
		/// entity currently shown.
		/// </summary>
		[PXMergeAttributes(Method = MergeMethod.Append)]
		[PXDefault(typeof(Current<SSMappingSetupFilter.mappingAcumaticaExportEntity>))]
		protected virtual void SSMapping_EntityType_CacheAttached(PXCache e)
		{
		}
		/// <summary>
		/// Lists only Order-type DorriDor fields and shows the field name instead of the hash
		/// code.
		/// </summary>
		[PXMergeAttributes(Method = MergeMethod.Append)]
		[PXSelector(typeof(Search<SSDorriDorMappingField.fieldCD,
			Where<SSDorriDorMappingField.actionType, Equal<SSDorriDorActionEntityConstants.order>>>),
			typeof(SSDorriDorMappingField.xPath), typeof(SSDorriDorMappingField.field),
			SubstituteKey = typeof(SSDorriDorMappingField.field))]
		protected virtual void SSMapping_SFieldCD_CacheAttached(PXCache e)
		{
		}
		[PXMergeAttributes(Method = MergeMethod.Append)]
		[SSAViewSelector]
		protected virtual void SSMapping_AViewName_CacheAttached(PXCache e) { }
		/// <summary>
		/// Limits choices to Acumatica fields of the row's chosen view and the filter's mapping
		/// entity; cleared by the AViewName handler when the view changes.
		/// </summary>
		[PXMergeAttributes(Method = MergeMethod.Append)]
		[PXSelector(typeof(Search<SSAcumaticaMappingField.fieldCD,
				Where<SSAcumaticaMappingField.viewDisplayName, Equal<Current<SSMapping.aViewName>>, And<SSAcumaticaMappingField.entityType, Equal<Current<SSMappingSetupFilter.mappingAcumaticaExportEntity>>>>>),
				typeof(SSAcumaticaMappingField.fieldName),
				SubstituteKey = typeof(SSAcumaticaMappingField.fieldName))]
		protected virtual void SSMapping_AFieldCD_CacheAttached(PXCache e) { }
		#endregion
		#region Event Handlers

		protected virtual void _(Events.FieldDefaulting<SSAcumaticaMappingField, SSAcumaticaMappingField.fieldCD> e)
		{
			var row = e.Row;
			// Uses the same inputs and order as FillFields (BLC name, view, DAC, field), so
			// defaulted codes match the generated ones.
			e.NewValue = SSCDHelper.GetMd5Sum(row.BLCName, row.ViewName, row.DACName, row.FieldName);
		}
		protected virtual void _(Events.FieldDefaulting<SSAcumaticaMappingField, SSDorriDorMappingField.actionType> e)
		{
			var actionEntityDataRow = this.MappingSetupFilter.Current;
			if (actionEntityDataRow != null)
			{
				e.NewValue = actionEntityDataRow.AcumaticaExportEntity;
			}
		}

		protected virtual void _(Events.FieldDefaulting<SSDorriDorMappingField, SSDorriDorMappingField.fieldCD> e)
		{
			var row = e.Row;
			// The code is a hash of XPath plus Field, so the same pair always yields the same
			// FieldCD.
			e.NewValue = SSCDHelper.GetMd5Sum(row.XPath, row.Field);
		}
		protected virtual void _(Events.FieldDefaulting<SSDorriDorMappingField, SSDorriDorMappingField.actionType> e)
		{
			var actionEntityDataRow = this.MappingSetupFilter.Current;
			if (actionEntityDataRow != null)
			{
				e.NewValue = actionEntityDataRow.DorriDorMappingType;
			}
		}

		/// <summary>
		/// The DorriDor field list is read-only in the grid: every descriptive column is
		/// disabled, and MaxAllowed is also hidden.
		/// </summary>
		protected virtual void _(Events.RowSelected<SSDorriDorMappingField> e)
		{
			var row = e.Row;
			var cache = e.Cache;

			if(row != null)
			{
				PXUIFieldAttribute.SetEnabled<SSDorriDorMappingField.field>(cache, row, false);
				PXUIFieldAttribute.SetEnabled<SSDorriDorMappingField.xPath>(cache, row, false);
				PXUIFieldAttribute.SetEnabled<SSDorriDorMappingField.required>(cache, row, false);
				PXUIFieldAttribute.SetEnabled<SSDorriDorMappingField.isContainer>(cache, row, false);
				PXUIFieldAttribute.SetEnabled<SSDorriDorMappingField.maxAllowed>(cache, row, false);

				PXUIFieldAttribute.SetVisible<SSDorriDorMappingField.required>(cache, row, true);
				PXUIFieldAttribute.SetVisible<SSDorriDorMappingField.isContainer>(cache, row, true);
				PXUIFieldAttribute.SetVisible<SSDorriDorMappingField.maxAllowed>(cache, row, false);
			}
		}

		/// <summary>
		/// SetValueExt raises FieldUpdated for AViewName, which then clears AFieldCD, so a rule
		/// change clears both dependent columns.
		/// </summary>
		protected virtual void _(Events.FieldUpdated<SSMapping.mappingRule> e)
		{
			var row = e.Row;
			var cache = e.Cache;

			if (row != null)
			{
				cache.SetValueExt<SSMapping.aViewName>(row, null);
			}
		}	
		protected virtual void _(Events.FieldUpdated<SSMapping.aViewName> e)
		{
			var row = e.Row;
			var cache = e.Cache;

			if (row != null)
			{
				// SetValue raises no further events, so the chain of clearing stops here.
				cache.SetValue<SSMapping.aFieldCD>(row, null);
			}
		}

		protected virtual void _(Events.RowSelected<SSMapping> e)
		{
			var row = e.Row;
			if (row == null)
			{
				return;
			}

			PXUIFieldAttribute.SetEnabled<SSMapping.lineNbr>(e.Cache, row, false);
			PXUIFieldAttribute.SetEnabled<SSMapping.sFieldCD>(e.Cache, row, false);

			// Example: a null rule or "Mapping" gives true; "Static" on an unchanged row gives
			// false; "Static" on an edited or new row gives true.
			var mappingEnabled = (string.IsNullOrEmpty(row.MappingRule) || row.MappingRule == "Mapping")
				|| (row.MappingRule == "Static" && e.Cache.GetStatus(row) != PXEntryStatus.Notchanged);

			// These three fixed codes, plus a fourth when custom quantity mapping is on in
			// settings, stay fully editable whatever the rule.
			if (row.SFieldCD == "15840490FF7FC314F8B3B92172F12EAD" ||
				row.SFieldCD == "7645A9BE5E6D8DB3EE2AC8D1B83AF9D9" ||
				row.SFieldCD == "0D30B30429505A0FBD8C51807756D3B5"
				||
				(Settings.SelectSingle()?.EnableCustomQuantityMapping == true &&
				 row.SFieldCD == "73F31FAFBDF5ED08C8FBEBE2D866DCFB"))
			{
				PXUIFieldAttribute.SetEnabled<SSMapping.mappingRule>(e.Cache, row, true);
				PXUIFieldAttribute.SetEnabled<SSMapping.aViewName>(e.Cache, row, true);
				PXUIFieldAttribute.SetEnabled<SSMapping.aFieldCD>(e.Cache, row, true);
			}
			else
			{
				PXUIFieldAttribute.SetEnabled<SSMapping.mappingRule>(e.Cache, row, mappingEnabled);
				// The view can be picked only after a rule is set, and the field only after a view
				// is set.
				PXUIFieldAttribute.SetEnabled<SSMapping.aViewName>(e.Cache, row, mappingEnabled && !string.IsNullOrEmpty(row.MappingRule));
				PXUIFieldAttribute.SetEnabled<SSMapping.aFieldCD>(e.Cache, row, mappingEnabled && !string.IsNullOrEmpty(row.AViewName));
			}
		}
		#endregion

		#region Private Implementation
		/// <summary>
		/// Reads DorriDorMappingType from the filter's Current row, so the caller must set that
		/// row first.
		/// </summary>
		private IEnumerable<SSDorriDorMappingField> GetDorriDorSchema()
		{
			var currentFilter = MappingSetupFilter.Current;
			return new SSDorriDorMappingFieldHelper().GetFields(currentFilter.DorriDorMappingType);
		}
		/// <summary>
		/// Returns an empty list when the filter is missing or the entity is neither "Order" nor
		/// "Shipment".
		/// </summary>
		private IEnumerable<SSAcumaticaMappingField> GetAcumaticaSchema()
		{
			List<SSAcumaticaMappingField> fields = new List<SSAcumaticaMappingField>();
			var currentFilter = MappingSetupFilter.Current;

			Type graphType = null;
			var exportEntity = currentFilter?.AcumaticaExportEntity;

			if (currentFilter != null)
			{
				switch (exportEntity)
				{
					case "Order":
						graphType = typeof(SSOrderConversionDataMaint);
						break;
					case "Shipment":
						graphType = typeof(SSShipmentConversionDataMaint);
						break;
				}
			}

			if (graphType == null)
			{
				return fields;
			}

			var views = GraphHelper.GetGraphViews(graphType, true);

			// Flatten the views and their properites
			var viewFields = new Dictionary<Type, IEnumerable<string>>();

			// Each view adds one field row per column of its DAC, except Warehouse, which adds
			// only its fixed list.
			foreach (var viewInfo in views)
			{
				// Special case : the "Warehouse" view uses a fixed list of fields
				if (viewInfo.Name == "Warehouse")
				{
					foreach (var warehouseField in WarehouseFields())
					{
						fields.Add(FillFields(viewInfo, graphType, exportEntity, warehouseField));
					}
				}
				else
				{
					IEnumerable<string> dbFields;
					// Caches the column names per DAC type, so views that share a DAC reflect it
					// only once.
					if (!viewFields.TryGetValue(viewInfo.Cache.CacheType, out dbFields))
					{
						dbFields = DACHelper.GetFieldsName(viewInfo.Cache.CacheType);
						viewFields[viewInfo.Cache.CacheType] = dbFields;
					}

					// Columns are added in alphabetical order, which sets their insert order and
					// id sequence.
					foreach (var field in dbFields.OrderBy(f => f))
					{
						if (viewInfo.Name != "Warehouse")
							fields.Add(FillFields(viewInfo, graphType, exportEntity, field));
					}

					// ensure we have the top level fields on the Shipment screen to work with ShipNotice Responses
					if (viewInfo.Name == "Shipment")
					{
						// load the fields from the screen metadata so we don't have to harcode everything
						var screenInfo = PX.Api.ScreenUtils.ScreenInfo.TryGet("SO302000");
						// TryGet can return null; then the Shipment view keeps only its DAC
						// columns.
						if (screenInfo != null)
						{
							foreach (var field in screenInfo.Containers["Document"].Fields)
							{
								// Skips any screen field whose name is already in the list, so
								// each name is added at most once from the screen metadata.
								if (!fields.All(x => x.FieldName != field.FieldName)) continue;

								fields.Add(FillFields(viewInfo, graphType, exportEntity, field.FieldName));
							}
						}
					}
				}
			}

			return fields;
		}

		/// <summary>
		/// Reads MappingAcumaticaExportEntity from the filter's Current row, which reset sets
		/// before each seeding.
		/// </summary>
		private IEnumerable<SSMapping> GetOrderMappingSchema()
		{
			var currentFilter = MappingSetupFilter.Current;

			return new SSMappingHelper().GetFields(currentFilter.MappingAcumaticaExportEntity);
		}

		/// <summary>
		/// Builds one Acumatica field row from graph, view and DAC metadata; FieldCD is hashed from
		/// the BLC short name, view name, DAC name and field, matching the FieldDefaulting handler.
		/// </summary>
		private SSAcumaticaMappingField FillFields(PXViewInfo viewInfo, Type graphType, string entityType, string field)
		{
			var blc = graphType.FullName;
			var blcName = graphType.Name;
			var view = viewInfo.Name;
			var viewName = viewInfo.DisplayName;
			var dac = viewInfo.Cache.Name;
			var dacName = viewInfo.Cache.DisplayName;

			SSAcumaticaMappingField acumaticaField = new SSAcumaticaMappingField
			{
				EntityType = entityType,
				BLC = blc,
				BLCName = blcName,
				ViewName = view,
				ViewDisplayName = viewName,
				DACName = dac,
				DACDisplayName = dacName,
				FieldName = field,
				FieldCD = SSCDHelper.GetMd5Sum(blcName, view, dac, field)
			};
			return acumaticaField;
		}

		/// <summary>
		/// The fixed field names used in place of the Warehouse view's DAC columns.
		/// </summary>
		private static List<string> WarehouseFields()
		{
			var fields = new List<string>();
			fields.Add("SiteCD");
			fields.Add("Descr");
			fields.Add("UsrSSShipFromLocation");
			return fields;
		}
		#endregion

	}
}
