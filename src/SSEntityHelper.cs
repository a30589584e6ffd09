/*
 * Picks the sales orders and shipments to export, using the export inquiry's filter and settings.
 * It also maps order status codes and note IDs to text. Both export selectors widen the date
 * window the same way. The start moves back by the ShipDateAdjust setting less one day. The end
 * moves forward by FutureExportDays, and one more day is added to the upper bound passed to the
 * view. Filter.Current and a settings row must exist before either selector is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PX.Data;
using PX.Objects.CS;
using PX.Objects.CM;
using PX.Objects.CR;
using PX.Objects.IN;
using PX.Objects.SO;
using PX.SM;

namespace DorriDor
{
    public class SSEntityHelper
    {
        #region Utility Methods

        public static object SOAddress { get; private set; }

        public static List<SOOrder> GetOrdersForExport(SSOrderResponseAssemblyInq graph)
        {
            // A missing filter date becomes DateTime.MinValue through GetValueOrDefault.
            var startDate = graph.Filter.Current.StartDate.GetValueOrDefault();
            var endDate = graph.Filter.Current.EndDate.GetValueOrDefault();
            var page = graph.Filter.Current.Page;

            // The OrderType setting is a comma-separated list, split without trimming. For
            // example, "A, B" yields "A" and " B" with a leading space. The resulting array is
            // passed to the Orders view as one parameter.
            var orderTypes = graph.Settings.SelectSingle().OrderType.Split(',');

            // Adjust the export date filter, to look for items a bit early to address a Dorridor issue with orders 
            // not appearing in filters until about 30 minutes/1 hour after being created.
            if (graph.Settings.SelectSingle()?.ShipDateAdjust > 0)
            {
                // Example: a ShipDateAdjust of 3 moves the start back 2 days (-3 + 1). The guard
                // above ensures the setting has a value here.
                startDate = startDate.AddDays(-graph.Settings.SelectSingle()?.ShipDateAdjust!.Value + 1 ??
                                              throw new InvalidOperationException());
            }
            var startRow = Convert.ToInt32((page - 1) * graph.Settings.SelectSingle().ExportPageSize);

            // Fetch orders with a date greater or equal to start date and 
            // and date less than or equal to end date.
            endDate = endDate.AddDays(graph.Settings.SelectSingle()?.FutureExportDays ?? 0);
            // Example: an end date of the 10th with FutureExportDays 2 becomes the 12th, and the
            // view receives the 13th as its upper bound.
            return graph.Orders.Select(startDate, endDate.AddDays(1), orderTypes).RowCastList<SOOrder>();
        }

        /// <summary>
        /// Uses the same date window as GetOrdersForExport, but the view is filtered by the
        /// comma-separated ShipVia setting instead of order types.
        /// </summary>
        public static List<SOShipment> GetShipmentsForExport(SSOrderResponseAssemblyInq graph)
        {
            var startDate = graph.Filter.Current.StartDate.GetValueOrDefault();
            var endDate = graph.Filter.Current.EndDate.GetValueOrDefault();

            // ShipVia entries are split on commas without trimming, like the order types.
            var shipVias = graph.Settings.SelectSingle().ShipVia.Split(',');

            var page = graph.Filter.Current.Page;

            // Adjust the export date filter, to look for items a bit early to address a Dorridor issue with orders 
            // not appearing in filters until about 30 minutes/1 hour after being created.
            if (graph.Settings.SelectSingle()?.ShipDateAdjust > 0)
            {
                startDate = startDate.AddDays(-graph.Settings.SelectSingle()?.ShipDateAdjust!.Value + 1 ??
                                              throw new InvalidOperationException());
            }

            var startRow = Convert.ToInt32((page - 1) * graph.Settings.SelectSingle().ExportPageSize);

            endDate = endDate.AddDays(graph.Settings.SelectSingle()?.FutureExportDays ?? 0);
            // Only the SOShipment part of each joined row is kept. Only rows whose Operation is
            // "T" or an issue pass, and this filter runs in memory after the query.
            return graph.Shipments.Select(startDate, endDate.AddDays(1), shipVias)
                .FirstTableItems.ToList().Where(x => x.Operation == "T" || x.Operation == SOOperation.Issue).RowCastList<SOShipment>();
        }

        /// <summary>
        /// Maps a one-letter order status code to its display text. Any other code, or null,
        /// returns an empty string.
        /// </summary>
        public static string GetItemStatus(string status)
        {
            var statusDescription = string.Empty;
            switch (status)
            {
                case "N":
                    statusDescription = "Open";
                    break;
                case "H":
                    statusDescription = "On Hold";
                    break;
                case "P":
                    statusDescription = "Pending Approval";
                    break;
                case "V":
                    statusDescription = "Rejected";
                    break;
                case "R":
                    statusDescription = "Credit Hold";
                    break;
                case "C":
                    statusDescription = "Completed";
                    break;
                case "L":
                    statusDescription = "Canceled";
                    break;
                case "B":
                    statusDescription = "Back Order";
                    break;
                case "S":
                    statusDescription = "Shipping";
                    break;
                case "I":
                    statusDescription = "Invoiced";
                    break;
            }

            return statusDescription;
        }

        /// <summary>
        /// Returns the note text of a sales order when entityType is exactly "Order", and of a
        /// shipment for any other value. Because of the inner join, a note not attached to a record
        /// of that kind is not found, and the result is then null rather than empty.
        /// </summary>
        public static string GetNotes(SSMappingMaint graph, string entityType, Guid noteID)
        {
            string noteText = string.Empty;

            if (entityType == "Order")
            {
                var entity =
                    (Note) PXSelectJoin<Note, InnerJoin<SOOrder, On<Note.noteID, Equal<SOOrder.noteID>>>,
                        Where<Note.noteID, Equal<Required<Note.noteID>>>>.Select(graph, noteID);
                noteText = entity?.NoteText;
            }
            else
            {
                var entity =
                    (Note) PXSelectJoin<Note, InnerJoin<SOShipment, On<Note.noteID, Equal<SOShipment.noteID>>>,
                        Where<Note.noteID, Equal<Required<Note.noteID>>>>.Select(graph, noteID);
                noteText = entity?.NoteText;
            }

            return noteText;
        }
        #endregion
    }
}
