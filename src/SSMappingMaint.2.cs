using System;
using System.Collections.Generic;
using System.Linq;
using PX.Api;
using PX.Data;
using PX.Data.BQL;
using PX.Data.BQL.Fluent;
using PX.Objects.CA;
using PX.Objects.CR;
using PX.Objects.CS;
using PX.Objects.GL;
using PX.Objects.IN;
using PX.Objects.SO;
using PX.Data.Description;
using PX.Metadata;
using PX.Objects.FS;
using PX.SM;

namespace DorriDor
{
    public class SSMappingMaint : PXGraph<SSMappingMaint>
    {
        // filter
        public PXFilter<SSMappingSetupFilter> MappingSetupFilter;

        // DorriDor tab
        [PXFilterable]
        public PXSelect<SSDorriDorMappingField,
               Where<SSDorriDorMappingField.actionType,
                       Equal<Optional<SSMappingSetupFilter.dorriDorMappingType>>>,
                    OrderBy<Asc<SSDorriDorMappingField.id>>> DorriDorFields;

        // Acumatica tab
        [PXFilterable]
        public PXSelect<SSAcumaticaMappingField,
                Where<SSAcumaticaMappingField.entityType,
                Equal<Optional<SSMappingSetupFilter.acumaticaExportEntity>>>,
                OrderBy<Asc<SSAcumaticaMappingField.id>>> AcumaticaFields;

        [PXFilterable]
        public PXSelectJoin<SSMapping,
                InnerJoin<SSDorriDorMappingField,
                On<SSDorriDorMappingField.fieldCD,
                    Equal<SSMapping.sFieldCD>>>,
                    Where<SSMapping.entityType,
                        Equal<Current<SSMappingSetupFilter.mappingAcumaticaExportEntity>>>,
                        OrderBy<Asc<SSMapping.lineNbr>>> OrdersMapping;

        #region PXSelects are used to store the added lines, but not for display

        [PXHidden]
        public PXSelect<SSMapping,
                Where<SSMapping.entityType,
                Equal<Required<SSMappingSetupFilter.mappingAcumaticaExportEntity>>>>
                MappingDtls;

        [PXHidden]
        public PXSelectJoin<SSDorriDorMappingField,
                        InnerJoin<SSMapping,
                            On<SSDorriDorMappingField.fieldCD,
                                Equal<SSMapping.sFieldCD>>>,
                        Where<SSMapping.entityType,
                            Equal<Required<SSMappingSetupFilter.mappingAcumaticaExportEntity>>>> SSMappingDtls;

        public PXSelectJoin<SSAcumaticaMappingField,
                        InnerJoin<SSMapping,
                        On<SSAcumaticaMappingField.fieldCD,
                        Equal<SSMapping.aFieldCD>>>,
                        Where<SSMapping.entityType,
                            Equal<Required<SSMappingSetupFilter.mappingAcumaticaExportEntity>>>> AcuMappingDtls;

        public PXSelectReadonly<BAccount,
            Where<BAccount.bAccountID,
                Equal<Required<BAccount.bAccountID>>>> BaccountDetail;

        public PXSelect<SSSetup> Settings;
        public PXSelectOrderBy<SSLog,
                   OrderBy<Desc<SSLog.requestId>>> LastLog;
        #endregion


        #region Actions

        public PXCancel<SSMappingSetupFilter> Cancel;
        public PXSave<SSMappingSetupFilter> Save;
        [PXButton, PXUIField(DisplayName = "Load Schema", Visible = false)]
        protected virtual System.Collections.IEnumerable loadDorriDorSchema(PXAdapter adapter)
        {
            foreach (SSDorriDorMappingField f in DorriDorFields.Select())
                DorriDorFields.Delete(f);

            foreach (var k in GetDorriDorSchema())
            {
                DorriDorFields.Insert(k);
            }

            return adapter.Get();
        }

        [PXButton, PXUIField(DisplayName = "Load Schema", Visible = false)]
        protected virtual System.Collections.IEnumerable loadAcumaticaSchema(PXAdapter adapter)
        {
            foreach (SSAcumaticaMappingField f in AcumaticaFields.Select())
                AcumaticaFields.Delete(f);

            var res = GetAcumaticaSchema();
            foreach (var k in res)
            {
                AcumaticaFields.Insert(k);
            }

            return adapter.Get();
        }

        [PXButton, PXUIField(DisplayName = "Load Order Schema", Visible = false)]
        protected virtual System.Collections.IEnumerable loadMappingSchema(PXAdapter adapter)
        {
            if (OrdersMapping.Select().Count == 0)
            {
                var res = GetOrderMappingSchema();
                foreach (var k in res)
                {
                    OrdersMapping.Insert(k);
                }
            }

            return adapter.Get();
        }

        public PXAction<SSMappingSetupFilter> LoadDorriDorSchema;

        public PXAction<SSMappingSetupFilter> LoadAcumaticaSchema;

        public PXAction<SSMappingSetupFilter> LoadMappingSchema;
        #endregion


        #region Event Handlers
        [PXMergeAttributes(Method = MergeMethod.Merge)]
        [PXDefault(typeof(Current<SSMappingSetupFilter.mappingAcumaticaExportEntity>))]
        protected virtual void SSMapping_EntityType_CacheAttached(PXCache e) { }

        [PXMergeAttributes(Method = MergeMethod.Merge)]
        [PXSelector(typeof(Search<SSDorriDorMappingField.fieldCD,
            Where<SSDorriDorMappingField.actionType, Equal<SSDorriDorActionEntityConstants.order>>>),
            new System.Type[] {
                typeof(SSDorriDorMappingField.xPath),
                typeof(SSDorriDorMappingField.field),
            }, SubstituteKey = typeof(SSDorriDorMappingField.field))]
        protected virtual void SSMapping_SFieldCD_CacheAttached(PXCache e) { }

        [PXMergeAttributes(Method = MergeMethod.Merge)]
        [SSAViewSelector]
        protected virtual void SSMapping_AViewName_CacheAttached(PXCache e) { }

        [PXMergeAttributes(Method = MergeMethod.Merge)]
        [PXSelector(typeof(Search<SSAcumaticaMappingField.fieldCD,
                 Where<SSAcumaticaMappingField.viewDisplayName,
                     Equal<Current<SSMapping.aViewName>>,
                     And<SSAcumaticaMappingField.entityType,
                     Equal<Current<SSMappingSetupFilter.mappingAcumaticaExportEntity>>>>>),
                new System.Type[]
                {
                    typeof(SSAcumaticaMappingField.fieldName)
                }, SubstituteKey = typeof(SSAcumaticaMappingField.fieldName))]
        protected virtual void SSMapping_AFieldCD_CacheAttached(PXCache e) { }

        #region AcumaticaField

        protected virtual void _(PX.Data.Events.FieldDefaulting<SSAcumaticaMappingField, SSAcumaticaMappingField.fieldCD> e)
        {
            SSAcumaticaMappingField row = e.Row;
            e.NewValue = SSCDHelper.GetMd5Sum(new string[] { row.BLCName, row.ViewName, row.DACName, row.FieldName });
        }

        protected virtual void _(PX.Data.Events.FieldDefaulting<SSAcumaticaMappingField, SSDorriDorMappingField.actionType> e)
        {
            SSMappingSetupFilter row = MappingSetupFilter.Current;
            if (row != null)
            {
                // "Order" or "Shipment"
                e.NewValue = row.AcumaticaExportEntity;
            }
        }

        #endregion

        #region DorriDorField
        protected virtual void _(PX.Data.Events.FieldDefaulting<SSDorriDorMappingField, SSDorriDorMappingField.fieldCD> e)
        {
            SSDorriDorMappingField row = e.Row;
            e.NewValue = SSCDHelper.GetMd5Sum(new string[] { row.XPath, row.Field });
        }

        protected virtual void _(PX.Data.Events.FieldDefaulting<SSDorriDorMappingField, SSDorriDorMappingField.actionType> e)
        {
            SSMappingSetupFilter row = MappingSetupFilter.Current;
            if (row != null)
            {
                // "Order" or "Shipment"
                e.NewValue = row.DorriDorMappingType;
            }
        }

        protected virtual void _(PX.Data.Events.RowSelected<SSDorriDorMappingField> e)
        {
            SSDorriDorMappingField row = e.Row;
            PXCache cache = e.Cache;
            if (row != null)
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
        #endregion

        #region Mapping

        protected virtual void _(PX.Data.Events.FieldUpdated<SSMapping.mappingRule> e)
        {
            object row = e.Row;
            PXCache cache = e.Cache;
            if (row != null)
            {
                cache.SetValueExt<SSMapping.aViewName>(row, null);
            }
        }

        protected virtual void _(PX.Data.Events.FieldUpdated<SSMapping.aViewName> e)
        {
            object row = e.Row;
            PXCache cache = e.Cache;
            if (row != null)
            {
                cache.SetValue<SSMapping.aFieldCD>(row, null);
            }
        }

        protected virtual void _(PX.Data.Events.RowSelected<SSMapping> e)
        {
            SSMapping row = e.Row;
            if (row == null)
                return;

            PXUIFieldAttribute.SetEnabled<SSMapping.lineNbr>(e.Cache, row, false);
            PXUIFieldAttribute.SetEnabled<SSMapping.sFieldCD>(e.Cache, row, false);
            bool enbl;
            enbl = string.IsNullOrEmpty(row.MappingRule) || row.MappingRule == "Mapping" || (row.MappingRule == "Static" && e.Cache.GetStatus(row) != PXEntryStatus.Notchanged);
            PXUIFieldAttribute.SetEnabled<SSMapping.mappingRule>(e.Cache, row, enbl);
            PXUIFieldAttribute.SetEnabled<SSMapping.aViewName>(e.Cache, row, enbl && !string.IsNullOrEmpty(row.MappingRule));
            PXUIFieldAttribute.SetEnabled<SSMapping.aFieldCD>(e.Cache, row, enbl && !string.IsNullOrEmpty(row.AViewName));
        }

        #endregion

        #endregion 

        private IEnumerable<SSDorriDorMappingField> GetDorriDorSchema()
        {
            var row = MappingSetupFilter.Current;

            return new SSDorriDorMappingFieldHelper().GetFields(row.DorriDorMappingType);
        }

        private IEnumerable<SSAcumaticaMappingField> GetAcumaticaSchema()
        {
            var insertQueue = new List<SSAcumaticaMappingField>();
            var row = MappingSetupFilter.Current;
            Type graphType = null;

            if (row != null)
            {
                graphType = row.AcumaticaExportEntity == "Order" ? typeof(SSOrderConversionDataMaint)
                    : row.AcumaticaExportEntity == "Shipment" ? typeof(SSShipmentConversionDataMaint)
                    : null;
            }

            if (graphType == null)
                return insertQueue;

            List<PXViewInfo> views = GraphHelper.GetGraphViews(graphType, true);
            foreach (var view in views)
            {
                if (view.Name == "Warehouse")
                {
                    foreach (var field in WarehouseFields())
                        insertQueue.Add(FillFields(view, graphType, row.AcumaticaExportEntity, field));
                }
                else
                {
                    List<string> fieldNames = DACHelper.GetFieldsName(view.Cache.CacheType);

                    foreach (string field in fieldNames.OrderBy(f => f))
                        if(view.Name != "Warehouse")
                        insertQueue.Add(FillFields(view, graphType, row.AcumaticaExportEntity, field));

                    // for shipment
                    if (view.Name == "Shipment") // SO302000 for container
                    {
                        PXSiteMap.ScreenInfo screen = ScreenUtils.ScreenInfo.TryGet("SO302000");
                        if (screen != null)
                        {
                            FieldInfo[] fields = screen.Containers["Document"].Fields;
                            foreach (var field in fields)
                            {
                                if (!insertQueue.Any(x => x.FieldName == field.FieldName))
                                    insertQueue.Add(FillFields(view, graphType, row.AcumaticaExportEntity, field.FieldName));
                            }
                        }
                    }
                }
            }

            return insertQueue;
        }

        private IEnumerable<SSMapping> GetOrderMappingSchema()
        {
            var row = MappingSetupFilter.Current;
            return new SSMappingHelper().GetFields(row.MappingAcumaticaExportEntity);
        }

        private SSAcumaticaMappingField FillFields(PXViewInfo viewInfo, Type graphType, string entityType, string field)
        {
            string graphName = graphType.FullName;
            string bLCName = graphType.Name;
            string viewName = viewInfo.Name;
            string viewDisplayName = viewInfo.DisplayName;
            string dACName = viewInfo.Cache.Name;
            string dACDisplayName = viewInfo.Cache.DisplayName;
            var fieldsList = PX.Objects.FS.DACHelper.GetFieldsName(viewInfo.Cache.CacheType);

            SSAcumaticaMappingField newField = new SSAcumaticaMappingField
            {
                EntityType = entityType,
                BLC = graphName,
                BLCName = bLCName,
                ViewName = viewName,
                ViewDisplayName = viewDisplayName,
                DACName = dACName,
                DACDisplayName = dACDisplayName,
                FieldName = field,
                FieldCD = SSCDHelper.GetMd5Sum(new string[] { bLCName, viewName, dACName, field })
            };

            return newField;
        }

        private static List<string> WarehouseFields()
        {
            List<string> fieldNames = new List<string>();
            fieldNames.Add("SiteCD");
            fieldNames.Add("Descr");
            fieldNames.Add("UsrSSShipFromLocation");

            return fieldNames;
        }
    }
}
