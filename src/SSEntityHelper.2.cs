using PX.Data;
using PX.Objects.SO;
using DorriDor.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DorriDor
{

    public class SSEntityHelper
    {
        public static object SOAddress { get; private set; }

        public static List<SOOrder> GetOrdersForExport(SSOrderResponseAssemblyInq graph)
        {
            DateTime startDate = graph.Filter.Current.StartDate.GetValueOrDefault();
            DateTime endDateParameter = graph.Filter.Current.EndDate.GetValueOrDefault();
            string[] strArray = graph.Settings.SelectSingle(Array.Empty<object>()).OrderType.Split(',');
            int? nullable = graph.Settings.SelectSingle(Array.Empty<object>()).ShipDateAdjust;
            int num1 = 0;
            if (nullable.GetValueOrDefault() > num1 & nullable.HasValue)
            {
                nullable = graph.Settings.SelectSingle(Array.Empty<object>()).ShipDateAdjust;
                startDate = startDate.AddDays(-((double)nullable.Value) + 1.0);
            }

            return graph.Orders.Select(startDate, endDateParameter.AddDays(1.0), strArray).RowCastList<SOOrder>();
        }

        public static List<SOShipment> GetShipmentsForExport(SSOrderResponseAssemblyInq graph)
        {
            DateTime startDate = graph.Filter.Current.StartDate.GetValueOrDefault();
            DateTime endDateParameter = graph.Filter.Current.EndDate.GetValueOrDefault();
            string[] strArray = graph.Settings.SelectSingle(Array.Empty<object>()).ShipVia.Split(',');
            int? nullable = graph.Settings.SelectSingle(Array.Empty<object>()).ShipDateAdjust;
            int num1 = 0;
            if (nullable.GetValueOrDefault() > num1 & nullable.HasValue)
            {
                nullable = graph.Settings.SelectSingle(Array.Empty<object>()).ShipDateAdjust;
                startDate = startDate.AddDays(-((double)nullable.Value) + 1.0);
            }

            return graph.Shipments.Select(startDate, endDateParameter.AddDays(1.0), strArray).FirstTableItems.ToList<SOShipment>().Where<SOShipment>(x => x.Operation == "T" || x.Operation == "I").RowCastList<SOShipment>();
        }

        /// <summary>
        /// Maps an SO Order status code to its display name.
        /// </summary>
        public static string GetItemStaus(string status)
        {
            string itemStatus = string.Empty;

            switch (status)
            {
                case "N":
                    itemStatus = "Open";
                    break;
                case "H":
                    itemStatus = "On Hold";
                    break;
                case "P":
                    itemStatus = "Pending Approval";
                    break;
                case "V":
                    itemStatus = "Rejected";
                    break;
                case "R":
                    itemStatus = "Credit Hold";
                    break;
                case "C":
                    itemStatus = "Completed";
                    break;
                case "L":
                    itemStatus = "Canceled";
                    break;
                case "B":
                    itemStatus = "Back Order";
                    break;
                case "S":
                    itemStatus = "Shipping";
                    break;
                case "I":
                    itemStatus = "Invoiced";
                    break;
            }
            return itemStatus;
        }

        public static string GetNotes(SSMappingMaint graph, string entityType, Guid noteID)
        {
            string notes = string.Empty;
            if (entityType == "Order")
            {
                Note _note = PXSelectBase<Note,
                    PXSelectJoin<Note,
                        InnerJoin<SOOrder, On<Note.noteID, Equal<SOOrder.noteID>>>,
                        Where<Note.noteID, Equal<Required<Note.noteID>>>>.Config>.Select(graph, noteID);
                notes = _note?.NoteText;
            }
            else
            {
                Note noteEntity = PXSelectBase<Note, PXSelectJoin<Note, InnerJoin<SOShipment, On<Note.noteID, Equal<SOShipment.noteID>>>, Where<Note.noteID, Equal<Required<Note.noteID>>>>.Config>.Select(graph, noteID);
                notes = noteEntity?.NoteText;

            }
            return notes;
        }
    }
}
