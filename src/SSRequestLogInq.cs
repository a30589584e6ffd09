/*
 * Acumatica inquiry graph over SSLog records, listed newest first by last-modified time, with a
 * filter whose start date defaults to six months before the business date. The "Actions" menu
 * button saves pending changes and then runs the menu entry named by ActionName; ClearLog is the
 * one entry added. ClearLog shows the filter as a dialog and asks for confirmation. It then uses a
 * second graph in a long operation to delete logs modified on or before the chosen date, add an
 * entry recording the clearing, and save.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using PX.Data;
using PX.Data.BQL.Fluent;
using PX.Objects.CR;

namespace DorriDor
{
    public class SSRequestLogInq : PXGraph<SSRequestLogInq>
    {
        public PXCancel<SSLog> Cancel;
        public PXSave<SSLog> Save;

        [PXFilterable]
        public PXFilter<SSLogFilter> LogFilter;

        public PXSelectOrderBy<SSLog, OrderBy<Desc<SSLog.lastModifiedDateTime>>> Logs;
        /// <summary>
        /// Sorted by RequestId descending, so its first row holds the highest RequestId, which is
        /// used to number the clearing entry.
        /// </summary>
        public PXSelectOrderBy<SSLog, OrderBy<Desc<SSLog.requestId>>> LastLog;
        public PXSelect<SSSetup> Settings;


        public PXAction<SSLog> action;
        public PXAction<SSLog> ClearLog;
        public SSRequestLogInq()
		{
            // Registering ClearLog here is what lets Action find it by name through Actions.
            action.MenuAutoOpen = true;
            action.AddMenuAction(ClearLog);
        }
        protected virtual void _(Events.FieldDefaulting<SSLogFilter, SSLogFilter.fromDate> e)
        {
            if (e.Row == null) return;

            e.NewValue = Accessinfo.BusinessDate.Value.AddMonths(-6);
            // Cancel stops attribute-level defaulting from replacing this value.
            e.Cancel = true;
        }

        [PXUIField(DisplayName = "Actions", MapEnableRights = PXCacheRights.Select)]
        [PXButton]
        protected virtual IEnumerable Action(PXAdapter adapter, [PXString] string ActionName)
        {
            // An empty or unknown ActionName falls through to adapter.Get() without saving.
            if (!string.IsNullOrEmpty(ActionName))
            {
                PXAction menuAction = Actions[ActionName];
                if (menuAction != null)
                {
                    Save.Press();

                    List<object> results = new List<object>();
                    // Results are copied into a list so the sub-action runs now rather than when
                    // the caller enumerates.
                    foreach (object record in menuAction.Press(adapter)) results.Add(record);

                    return results;
                }
            }

            return adapter.Get();
        }
        [PXButton]
        [PXUIField(DisplayName = "Clear Log")]
        protected virtual IEnumerable clearLog(PXAdapter adapter)
        {

            if (LogFilter.Current != null)
            {

                // Any answer other than OK discards the filter edits in the else branch.
                if (LogFilter.AskExt() == WebDialogResult.OK)
                {
                    if (LogFilter.View.Ask("Warning", "Please confirm if you wish to clear all DorriDor related logs before the selected date.", MessageButtons.YesNo) == WebDialogResult.Yes)
                    {      
                        var settingSelected = Settings.SelectSingle();

                        // The long operation works on this separate graph, so the current filter
                        // row is copied into it first.
                        var graph = CreateInstance<SSRequestLogInq>();
                        graph.LogFilter.Current = LogFilter.Current;
                        var isRecordAvail = false;
                        PXLongOperation.StartOperation(this,
                            () =>
                            {   
                                // Rows are filtered in memory; <= also removes entries stamped
                                // exactly at FromDate, and a null FromDate matches nothing.
                                foreach (var logRow in graph.Logs.Select().RowCast<SSLog>().Where(x => x.LastModifiedDateTime <= graph.LogFilter.Current.FromDate))
                                {
                                    graph.Logs.Current = logRow;
                                    graph.Logs.Delete(graph.Logs.Current);
                                    isRecordAvail = true;
                                }
                                // The clearing entry is written only if at least one row was
                                // deleted.
                                if (isRecordAvail)
                                {
                                    // The new RequestId is the highest existing value plus one, or
                                    // 1 when LastLog finds nothing; a highest value of 41 gives
                                    // 42.
                                    var log = new SSLog
                                    {
                                        ActionName = "ClearLog",
                                        RequestId = (graph.LastLog.SelectSingle() != null) ? graph.LastLog.SelectSingle().RequestId.GetValueOrDefault() + 1 : 1,
                                        Level = "Information",
                                        ExportEntityType = string.Empty,
                                        Description = "Log cleared by user " + graph.Accessinfo.UserName + " for entries before " + graph.LogFilter.Current?.FromDate,
                                        SalesOrderNbr = string.Empty,
                                        ShipmentNbr = string.Empty,
                                        ShipNotifyData = string.Empty
                                    };
                                    graph.Logs.Insert(log);
                                }
                                // A single save commits the deletions and the inserted entry
                                // together.
                                graph.Actions.PressSave();

                            });

                    }
                }
                else
                {
                    LogFilter.Cache.Clear();
                }

            }

            return adapter.Get();
        }
    }
}
