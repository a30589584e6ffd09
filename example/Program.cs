/*
 * The host's part: a console program that stands in for the Acumatica host around the add-on. It
 * loads a company data file into the in-memory stand-in (stubs/Acumatica), runs one job of the
 * add-on per command as the host would drive it (the acting user is admin, the business date is
 * today, dialogs answer OK and Yes), prints the result and saves the company back.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Autofac;
using PX.Data;
using PX.Objects.CS;
using PX.Objects.IN;
using PX.Objects.SO;

namespace DorriDor.Example
{
    /// <summary>A graph of the host's own, for reading saved rows.</summary>
    public class HostGraph : PXGraph<HostGraph>
    {
    }

    public static class Program
    {
        /// <summary>
        /// Help text only: PrintCommands prints these lines, while the switch in Run does the
        /// dispatch and checks argument counts, so a new command needs an entry in both places.
        /// </summary>
        private static readonly string[] Commands =
        {
            "setup [Field=Value ...]          open the preferences screen, set the fields, save",
            "publish                          publish the add-on (seed the mapping)",
            "mapping ENTITY                   list the mapping lines of Order or Shipment",
            "map ENTITY LINE RULE [VIEW [FIELD]]  edit one mapping line and save",
            "reset-mapping                    Reset to Defaults on the mapping screen",
            "export START END [PAGE]          DorriDor's export call (dates yyyy-MM-dd)",
            "validate FILE                    validate an Orders XML document",
            "shipnotify FILE                  apply a DorriDor ShipNotice XML document",
            "delete-order TYPE NBR            delete a sales order",
            "save-shipment NBR                update and save a shipment",
            "delete-shipment NBR              delete a shipment",
            "log                              list the DorriDor log, newest first",
            "clear-log yyyy-MM-dd             Clear Log up to that date",
            "update-dates TYPE NBR EXTERNALID send an order's delivery dates to DorriDor (v2)",
        };

        /// <summary>
        /// Returns 0 on success, 1 when a command fails or throws, and 2 for a usage error. Once a
        /// company file is named, it is loaded first and saved back last. The save comes after the
        /// try/catch, so it runs even when the command threw.
        /// </summary>
        public static int Main(string[] args)
        {
            // Without a company file, nothing is loaded or saved.
            if (args.Length == 0)
            {
                Console.WriteLine("usage: COMPANY.json COMMAND [ARGS...]");
                return 2;
            }

            string company = args[0];
            // Loaded before any graph is created, since every command reads and writes the store
            // through graphs.
            PXDatabaseStore.Load(company);
            // Every command runs in the same host context: the admin user, today as the business
            // date, and OK and Yes as the answers to any dialog. An action that asks a question
            // gets these answers instead of waiting for a user.
            PXHostSettings.UserName = "admin";
            PXHostSettings.BusinessDate = DateTime.Today;
            PXHostSettings.AskExtAnswer = WebDialogResult.OK;
            PXHostSettings.AskAnswer = WebDialogResult.Yes;

            int result = 0;
            try
            {
                // A company file alone prints the command list, and the file is still loaded and
                // saved. Otherwise, every argument after the command name goes to Run.
                result = args.Length == 1 ? PrintCommands() : Run(args[1], args.Skip(2).ToArray());
            }
            catch (Exception e)
            {
                // Exceptions that a command does not handle itself end here. These include
                // ArgumentException for a bad field, line or shipment, and FormatException for a
                // bad number or date.
                Console.WriteLine(Message(e));
                result = 1;
            }

            PXDatabaseStore.Save(company);
            return result;
        }

        private static int PrintCommands()
        {
            Console.WriteLine("commands:");
            foreach (string command in Commands)
            {
                Console.WriteLine("  " + command);
            }
            return 0;
        }

        /// <summary>
        /// Each case also checks the argument count. A known command with the wrong count falls
        /// through to default: for example, "mapping" with no entity prints the message and the
        /// list and returns 2. setup, publish, reset-mapping and log accept any count, and only
        /// setup reads its arguments.
        /// </summary>
        private static int Run(string command, string[] args)
        {
            switch (command)
            {
                case "setup": return Setup(args);
                case "publish": return Publish();
                case "mapping" when args.Length == 1: return Mapping(args[0]);
                case "map" when args.Length >= 3: return Map(args);
                case "reset-mapping": return ResetMapping();
                case "export" when args.Length >= 2: return Export(args);
                case "validate" when args.Length == 1: return Validate(args[0]);
                case "shipnotify" when args.Length == 1: return ShipNotify(args[0]);
                case "delete-order" when args.Length == 2: return DeleteOrder(args[0], args[1]);
                case "save-shipment" when args.Length == 1: return SaveShipment(args[0]);
                case "delete-shipment" when args.Length == 1: return DeleteShipment(args[0]);
                case "log": return Log();
                // The date is parsed here, so text not in yyyy-MM-dd form throws before the log is
                // touched.
                case "clear-log" when args.Length == 1: return ClearLog(ParseDate(args[0]));
                case "update-dates" when args.Length == 3: return UpdateDates(args[0], args[1], args[2]);
                default:
                    Console.WriteLine($"unknown command or wrong arguments: {command}");
                    PrintCommands();
                    return 2;
            }
        }

        #region Preferences
        /// <summary>
        /// Each argument has the form Field=Value, with the field name matched case-insensitively
        /// against the public properties of SSSetup. After all assignments, it lists every field
        /// declared on SSSetup with its value, visibility, enabled state and any error the events
        /// attached. It then prints the choice lists and saves last.
        /// </summary>
        private static int Setup(string[] assignments)
        {
            var graph = PXGraph.CreateInstance<SSSetupMaint>();
            PXCache cache = graph.Setup.Cache;
            // When there is no saved preferences row, Insert creates one with defaults, so there
            // is always a row to edit.
            SSSetup row = graph.Setup.SelectSingle() ?? graph.Setup.Insert();
            graph.Setup.Current = row;

            foreach (string assignment in assignments)
            {
                // The test equals > 0 rejects text with no '=' and text starting with '='. A bad
                // assignment throws before Save is pressed, so none of the earlier assignments are
                // saved through this graph.
                int equals = assignment.IndexOf('=');
                PropertyInfo property = equals > 0
                    ? typeof(SSSetup).GetProperty(assignment.Substring(0, equals), BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase)
                    : null;
                if (property == null)
                {
                    throw new ArgumentException($"Not a field assignment: {assignment}");
                }
                // As a screen posts an edited field: a copy with the new value goes through Update,
                // which raises the field events.
                var copy = (SSSetup)cache.CreateCopy(row);
                // The value is everything after the first '=', so A=b=c sets A to "b=c". An empty
                // value sets null (see Parse).
                property.SetValue(copy, Parse(property.PropertyType, assignment.Substring(equals + 1)));
                // Update returns the row the cache keeps, including any values the events changed.
                // The next copy is made from this row, so earlier assignments carry forward.
                row = graph.Setup.Update(copy);
                graph.Setup.Current = row;
            }

            row = graph.Setup.Current;
            // The DeclaringType check drops properties inherited from the base table class, and
            // byte array properties are skipped.
            foreach (PropertyInfo property in typeof(SSSetup).GetProperties().Where(p => p.DeclaringType == typeof(SSSetup) && p.PropertyType != typeof(byte[])))
            {
                // The error level is shown only for a PXSetPropertyException; any other error type
                // prints empty brackets before its message.
                Exception message = cache.GetError(row, property.Name);
                Console.WriteLine("{0,-38} {1,-12} {2} {3}{4}", property.Name, Format(property.GetValue(row)),
                    PXUIFieldAttribute.GetVisible(cache, row, property.Name) ? "visible" : "hidden ",
                    PXUIFieldAttribute.GetEnabled(cache, row, property.Name) ? "enabled " : "disabled",
                    message == null ? "" : $"  [{(message as PXSetPropertyException)?.ErrorLevel}] {message.Message}");
            }
            Console.WriteLine("shipVia choices:   " + Choices(cache, row, nameof(SSSetup.ShipVia)));
            Console.WriteLine("orderType choices: " + Choices(cache, row, nameof(SSSetup.OrderType)));

            // Save comes after the listing, so the output shows the state and the errors even when
            // the save is refused. A refusal prints its message and returns 1.
            return Report(() => graph.Save.Press(), "saved");
        }

        /// <summary>
        /// Returns an empty string when the field has no string state or no allowed values.
        /// </summary>
        private static string Choices(PXCache cache, object row, string field)
            => string.Join(",", (cache.GetStateExt(row, field) as PXStringState)?.AllowedValues ?? new string[0]);
        #endregion

        #region Mapping
        /// <summary>
        /// Runs the UpdateDatabase step of the customization plugin as a publish would, then prints
        /// the counts. A failure throws to Main.
        /// </summary>
        private static int Publish()
        {
            new SSCustomizationPlugin().UpdateDatabase();
            PrintMappingCounts();
            return 0;
        }

        private static int ResetMapping()
        {
            var graph = PXGraph.CreateInstance<SSMappingMaint>();
            // Presses the Reset to Defaults action of the mapping screen; any question it asks
            // gets the answers set in Main.
            graph.ResetMappingData.PressButton();
            PrintMappingCounts();
            return 0;
        }

        /// <summary>
        /// Counts through one graph by replacing the current filter row. It first counts the
        /// DorriDor fields for each mapping type. Then, for each entity, it counts the distinct
        /// Acumatica field codes, the mapping lines, and the lines whose Acumatica field is empty
        /// or among those codes. For example, 10 lines with 2 lacking a field, 7 having a known
        /// code and 1 an unknown code give joined 9.
        /// </summary>
        private static void PrintMappingCounts()
        {
            var graph = PXGraph.CreateInstance<SSMappingMaint>();
            foreach (string type in new[] { "Order", "ShipNotice" })
            {
                graph.MappingSetupFilter.Current = new SSMappingSetupFilter { DorriDorMappingType = type };
                Console.WriteLine($"DorriDor fields ({type}): {graph.DorriDorFields.Select().Count}");
            }
            foreach (string entity in new[] { "Order", "Shipment" })
            {
                // Both entity fields get the same entity, so every view of the graph that reads
                // either field selects that entity.
                graph.MappingSetupFilter.Current = new SSMappingSetupFilter { AcumaticaExportEntity = entity, MappingAcumaticaExportEntity = entity };
                // The HashSet keeps each code once, so a code that appears in several rows counts
                // once.
                var acumaticaCodes = new HashSet<string>(graph.AcumaticaFields.Select().RowCast<SSAcumaticaMappingField>().Select(f => f.FieldCD));
                var joined = graph.OrdersMapping.Select().RowCast<SSMapping>().ToList();
                Console.WriteLine($"{entity}: Acumatica fields {acumaticaCodes.Count}, mapping lines {graph.MappingDtls.Select(entity).Count}, " +
                    $"joined both ways {joined.Count(m => m.AFieldCD == null || acumaticaCodes.Contains(m.AFieldCD))}");
            }
        }

        /// <summary>
        /// Both entities are read with the Order mapping type; the ShipNotice type is only counted
        /// in PrintMappingCounts.
        /// </summary>
        private static SSMappingMaint MappingGraph(string entity)
        {
            var graph = PXGraph.CreateInstance<SSMappingMaint>();
            graph.MappingSetupFilter.Current = new SSMappingSetupFilter
            {
                DorriDorMappingType = "Order",
                AcumaticaExportEntity = entity,
                MappingAcumaticaExportEntity = entity
            };
            return graph;
        }

        private static int Mapping(string entity)
        {
            var graph = MappingGraph(entity);
            // GroupBy keeps the first field of each code, because ToDictionary would throw on a
            // code that appears in more than one row.
            var fields = graph.AcumaticaFields.Select().RowCast<SSAcumaticaMappingField>().GroupBy(f => f.FieldCD).ToDictionary(g => g.Key, g => g.First());
            PXCache cache = graph.OrdersMapping.Cache;
            foreach (PXResult<SSMapping, SSDorriDorMappingField> result in graph.OrdersMapping.Select())
            {
                SSMapping line = result;
                SSDorriDorMappingField field = result;
                // Making the line current and reading Current back gives the row the cache holds
                // as current, and the enabled states below are read on that row.
                graph.OrdersMapping.Current = line;
                line = graph.OrdersMapping.Current;
                // Lists the short names rule, view and field for whichever of the three columns
                // are enabled on this line.
                string enabled = string.Join(",", new[] { nameof(SSMapping.MappingRule), nameof(SSMapping.AViewName), nameof(SSMapping.AFieldCD) }
                    .Where(f => PXUIFieldAttribute.GetEnabled(cache, line, f)).Select(f => f == nameof(SSMapping.MappingRule) ? "rule" : f == nameof(SSMapping.AViewName) ? "view" : "field"));
                Console.WriteLine("{0,3} {1,-8} {2,-40} {3,-18} {4,-24} enabled: {5}", line.LineNbr, line.MappingRule, field.XPath, line.AViewName,
                    line.AFieldCD != null && fields.TryGetValue(line.AFieldCD, out var acumaticaField) ? acumaticaField.FieldName : line.AFieldCD, enabled);
            }
            return 0;
        }

        /// <summary>
        /// The arguments are entity, line number and rule, then optionally a view and a field. A
        /// field also needs the view, since it is looked up by view display name and field name
        /// together. A non-numeric line number throws FormatException, and a missing line or field
        /// throws ArgumentException.
        /// </summary>
        private static int Map(string[] args)
        {
            string entity = args[0];
            var graph = MappingGraph(entity);
            int lineNbr = int.Parse(args[1], CultureInfo.InvariantCulture);
            SSMapping line = graph.MappingDtls.Select(entity).RowCast<SSMapping>().FirstOrDefault(m => m.LineNbr == lineNbr)
                ?? throw new ArgumentException($"No mapping line {lineNbr} for {entity}.");
            graph.OrdersMapping.Current = line;
            PXCache cache = graph.OrdersMapping.Cache;

            // Field by field, as the screen posts them: the rule first, whose change clears the view
            // and the field, then the view, then the field.
            cache.SetValueExt<SSMapping.mappingRule>(line, args[2]);
            if (args.Length > 3)
            {
                // The view argument is stored as given, and it is also the value that the field
                // lookup compares with ViewDisplayName.
                cache.SetValueExt<SSMapping.aViewName>(line, args[3]);
            }
            if (args.Length > 4)
            {
                // A field name can occur in several views, so the view display name narrows the
                // match. The value stored on the line is the field's code, not its name.
                SSAcumaticaMappingField field = graph.AcumaticaFields.Select().RowCast<SSAcumaticaMappingField>()
                    .FirstOrDefault(f => f.ViewDisplayName == args[3] && f.FieldName == args[4])
                    ?? throw new ArgumentException($"No Acumatica field {args[4]} in view {args[3]}.");
                cache.SetValueExt<SSMapping.aFieldCD>(line, field.FieldCD);
            }
            // The changes made with SetValueExt are pushed through Update before the save.
            graph.OrdersMapping.Update(line);
            graph.Actions.PressSave();
            Console.WriteLine("saved");
            return 0;
        }
        #endregion

        #region Export
        /// <summary>
        /// The filter values are written straight onto the current filter row without Update, so no
        /// field events run, and the page defaults to 1. Each XML holder the view selects is
        /// printed as one document.
        /// </summary>
        private static int Export(string[] args)
        {
            var graph = PXGraph.CreateInstance<SSOrderResponseAssemblyInq>();
            SSOrderFilter filter = graph.Filter.Current;
            filter.StartDate = ParseDate(args[0]);
            filter.EndDate = ParseDate(args[1]);
            filter.Page = args.Length > 2 ? int.Parse(args[2], CultureInfo.InvariantCulture) : 1;

            int documents = 0;
            foreach (SSXmlHolder holder in graph.XmlHolders.Select().RowCast<SSXmlHolder>())
            {
                Console.WriteLine(holder.Xml);
                documents++;
            }
            if (documents == 0)
            {
                Console.WriteLine("no document");
            }
            return 0;
        }

        /// <summary>
        /// Prints "valid" and returns 0 when validation does not throw; otherwise prints the
        /// message and returns 1. A missing file is reported the same way.
        /// </summary>
        private static int Validate(string file)
        {
            return Report(() => SSXsdValidator.Validate(File.ReadAllText(file)), "valid");
        }
        #endregion

        #region Ship notices
        /// <summary>
        /// Before applying the notice, it records the highest log request id and the last-modified
        /// time of every shipment. Afterwards it prints the shipments that are new or whose time
        /// changed, then the log rows with a higher request id. When the notice fails, its error is
        /// printed, the changes and log rows are still listed, and the result is 1.
        /// </summary>
        private static int ShipNotify(string file)
        {
            var reader = PXGraph.CreateInstance<HostGraph>();
            int lastRequest = LastRequestId(reader);
            var before = Shipments(reader).ToDictionary(s => s.ShipmentNbr, s => s.LastModifiedDateTime);

            var graph = PXGraph.CreateInstance<SSShipNoticeInq>();
            graph.Filter.Current.ShipNotice = File.ReadAllText(file);
            int result = 0;
            try
            {
                graph.ShipNotify.Press();
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + Message(e));
                result = 1;
            }

            // For example, the snapshot holds {S1: t1, S2: t2}. If S2 is now at t3 and S3 is new,
            // S2 and S3 are printed and S1 is not.
            foreach (SOShipment shipment in Shipments(reader).Where(s => !before.TryGetValue(s.ShipmentNbr, out var modified) || modified != s.LastModifiedDateTime))
            {
                PrintShipment(reader, shipment);
            }
            PrintLog(reader, lastRequest);
            return result;
        }

        /// <summary>
        /// A read-only select, so it reads the records without merging rows the graph holds in its
        /// cache.
        /// </summary>
        private static List<SOShipment> Shipments(PXGraph graph)
            => PXSelectReadonly<SOShipment>.Select(graph).RowCast<SOShipment>().ToList();

        /// <summary>
        /// Prints the shipment with its DorriDor extension fields, each line with its item code
        /// (blank when the item is not found), and each package with the split rows packed in it.
        /// </summary>
        private static void PrintShipment(PXGraph graph, SOShipment shipment)
        {
            var extension = shipment.GetExtension<SSSOShipmentExt>();
            Console.WriteLine($"shipment {shipment.ShipmentNbr}: status {shipment.Status}, ship via {shipment.ShipVia}, " +
                $"carrier {extension.UsrSSCarrier}, service {extension.UsrSSService}, tracking {extension.UsrSSTrackingNumber}, cost {Format(extension.UsrSSShippingCost)}");
            foreach (SOShipLine line in PXSelectReadonly<SOShipLine, Where<SOShipLine.shipmentNbr, Equal<Required<SOShipLine.shipmentNbr>>>>.Select(graph, shipment.ShipmentNbr))
            {
                InventoryItem item = PXSelectReadonly<InventoryItem, Where<InventoryItem.inventoryID, Equal<Required<InventoryItem.inventoryID>>>>.Select(graph, line.InventoryID);
                Console.WriteLine($"  line {line.LineNbr}: {item?.InventoryCD} shipped {Format(line.ShippedQty)}");
            }
            foreach (SOPackageDetailEx package in PXSelectReadonly<SOPackageDetailEx, Where<SOPackageDetailEx.shipmentNbr, Equal<Required<SOPackageDetailEx.shipmentNbr>>>>.Select(graph, shipment.ShipmentNbr))
            {
                Console.WriteLine($"  package {package.LineNbr}: box {package.BoxID}, weight {Format(package.Weight)}, tracking {package.TrackNumber}");
                // For each package, selects all split-package rows of the shipment and keeps those
                // whose package line number matches.
                foreach (SOShipLineSplitPackage content in PXSelectReadonly<SOShipLineSplitPackage, Where<SOShipLineSplitPackage.shipmentNbr, Equal<Required<SOShipLineSplitPackage.shipmentNbr>>>>.Select(graph, shipment.ShipmentNbr)
                             .RowCast<SOShipLineSplitPackage>().Where(c => c.PackageLineNbr == package.LineNbr))
                {
                    Console.WriteLine($"    split {content.ShipmentSplitLineNbr}: packed {Format(content.PackedQty)}");
                }
            }
        }
        #endregion

        #region Deletion and shipments
        /// <summary>
        /// Returns 1 when the order is not found; otherwise the deletion and the save go through
        /// Delete.
        /// </summary>
        private static int DeleteOrder(string orderType, string orderNbr)
        {
            var graph = PXGraph.CreateInstance<SOOrderEntry>();
            graph.Document.Current = PXSelect<SOOrder, Where<SOOrder.orderType, Equal<Required<SOOrder.orderType>>, And<SOOrder.orderNbr, Equal<Required<SOOrder.orderNbr>>>>>
                .Select(graph, orderType, orderNbr);
            if (graph.Document.Current == null)
            {
                Console.WriteLine($"Order {orderType} {orderNbr} not found.");
                return 1;
            }
            return Delete(graph, () => graph.Document.Delete(graph.Document.Current));
        }

        /// <summary>
        /// Throws ArgumentException when no shipment has that number, which Main reports with exit
        /// code 1.
        /// </summary>
        private static SOShipmentEntry ShipmentGraph(string shipmentNbr)
        {
            var graph = PXGraph.CreateInstance<SOShipmentEntry>();
            graph.Document.Current = PXSelect<SOShipment, Where<SOShipment.shipmentNbr, Equal<Required<SOShipment.shipmentNbr>>>>.Select(graph, shipmentNbr);
            if (graph.Document.Current == null)
            {
                throw new ArgumentException($"Shipment {shipmentNbr} not found.");
            }
            return graph;
        }

        /// <summary>
        /// Updates the current shipment unchanged and saves it, so the update and save events run
        /// on the stored row. It then rereads the shipment in a fresh host graph and prints the
        /// extension fields and the freight cost as stored.
        /// </summary>
        private static int SaveShipment(string shipmentNbr)
        {
            var graph = ShipmentGraph(shipmentNbr);
            graph.Document.Update(graph.Document.Current);
            graph.Actions.PressSave();

            var reader = PXGraph.CreateInstance<HostGraph>();
            SOShipment shipment = PXSelectReadonly<SOShipment, Where<SOShipment.shipmentNbr, Equal<Required<SOShipment.shipmentNbr>>>>.Select(reader, shipmentNbr);
            var extension = shipment.GetExtension<SSSOShipmentExt>();
            Console.WriteLine($"UsrSSSOCustomerOrderNbr {extension.UsrSSSOCustomerOrderNbr}");
            Console.WriteLine($"UsrSSFreightPrice {Format(extension.UsrSSFreightPrice)}");
            Console.WriteLine($"UsrSSPremiumFreightAmount {Format(extension.UsrSSPremiumFreightAmount)}");
            Console.WriteLine($"UsrSSTaxAmount {Format(extension.UsrSSTaxAmount)}");
            Console.WriteLine($"CuryFreightCost {Format(shipment.CuryFreightCost)}");
            return 0;
        }

        private static int DeleteShipment(string shipmentNbr)
        {
            var graph = ShipmentGraph(shipmentNbr);
            return Delete(graph, () => graph.Document.Delete(graph.Document.Current));
        }

        /// <summary>
        /// The deletion reaches the store only with the save. If either step throws, the message is
        /// printed and 1 is returned.
        /// </summary>
        private static int Delete(PXGraph graph, Action delete)
            => Report(() => { delete(); graph.Actions.PressSave(); }, "deleted");
        #endregion

        #region Log
        /// <summary>
        /// Prints the rows in the order the Logs view of the inquiry returns them.
        /// </summary>
        private static int Log()
        {
            var graph = PXGraph.CreateInstance<SSRequestLogInq>();
            foreach (SSLog log in graph.Logs.Select().RowCast<SSLog>())
            {
                PrintLogRow(log);
            }
            return 0;
        }

        /// <summary>
        /// Returns the highest RequestId in the log, or 0 when the log is empty. For example, rows
        /// with ids 3, 7 and 7 give 7.
        /// </summary>
        private static int LastRequestId(PXGraph graph)
            => PXSelectOrderBy<SSLog, OrderBy<Desc<SSLog.requestId>>>.Select(graph).TopFirst?.RequestId ?? 0;

        private static void PrintLog(PXGraph graph, int afterRequestId)
        {
            // A row with no RequestId is never printed, since the lifted comparison with null is
            // false.
            foreach (SSLog log in PXSelectReadonly<SSLog>.Select(graph).RowCast<SSLog>().Where(l => l.RequestId > afterRequestId))
            {
                PrintLogRow(log);
            }
        }

        /// <summary>
        /// Prints fixed-width columns: request id, modified time to the second, level, action,
        /// entity, order and shipment, then the description.
        /// </summary>
        private static void PrintLogRow(SSLog log)
            => Console.WriteLine($"{log.RequestId,4} {log.LastModifiedDateTime:yyyy-MM-dd HH:mm:ss} {log.Level,-11} {log.ActionName,-10} {log.ExportEntityType,-8} {log.SalesOrderNbr,-8} {log.ShipmentNbr,-8} {log.Description}");

        /// <summary>
        /// After clearing, it lists the rows that remain.
        /// </summary>
        private static int ClearLog(DateTime fromDate)
        {
            var graph = PXGraph.CreateInstance<SSRequestLogInq>();
            // The parsed date has a time of midnight.
            graph.LogFilter.Current.FromDate = fromDate;
            graph.ClearLog.Press();
            return Log();
        }
        #endregion

        #region Delivery dates
        /// <summary>
        /// Reads the order and the preferences row with a host graph, and if either is missing it
        /// prints why and returns 1. Otherwise it asks the order helper to send the delivery dates
        /// for the given external shipment id, then prints "true" or the helper's error.
        /// </summary>
        private static int UpdateDates(string orderType, string orderNbr, string externalShipmentId)
        {
            var graph = PXGraph.CreateInstance<HostGraph>();
            SOOrder order = PXSelectReadonly<SOOrder, Where<SOOrder.orderType, Equal<Required<SOOrder.orderType>>, And<SOOrder.orderNbr, Equal<Required<SOOrder.orderNbr>>>>>
                .Select(graph, orderType, orderNbr);
            SSSetup settings = PXSelectReadonly<SSSetup>.Select(graph);
            if (order == null || settings == null)
            {
                Console.WriteLine(order == null ? $"Order {orderType} {orderNbr} not found." : "Dorridor configuration is missing. Please review");
                return 1;
            }

            Serilog.Core.Logger logger;
            using (ILifetimeScope scope = SSDIContainer.Scope)
            {
                // The Serilog logger comes from the add-on's dependency container.
                logger = scope.Resolve<ISSSimpleLogger>().Logger;
            }
            // Sets the log properties for this call: no shipment, no notice payload, and a
            // RequestId one above the highest in the log. For example, it is 42 when the highest
            // is 41, so these events carry a new request id.
            var properties = new SSLoggerProperties
            {
                ActionName = SSDorriDorActionConstants.UpdateDates,
                EntityType = settings.ExportEntityType,
                RequestId = LastRequestId(graph) + 1,
                SalesOrderNbr = order.OrderNbr,
                ShipmentNbr = string.Empty,
                ShipNotifyData = string.Empty
            };

            bool updated = new SSOrderHelper().UpdateDeliveryDates(settings, externalShipmentId, order, logger, properties, out string error);
            Console.WriteLine(updated ? "true" : error);
            return updated ? 0 : 1;
        }
        #endregion

        #region Parsing and formatting
        private static object Parse(Type type, string text)
        {
            // Nullable types are unwrapped first, so int? converts as int.
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            // Empty text gives null whatever the type, which clears the field.
            if (text.Length == 0)
            {
                return null;
            }
            if (target == typeof(string))
            {
                return text;
            }
            if (target == typeof(DateTime))
            {
                return ParseDate(text);
            }
            // Any other type goes through Convert.ChangeType with the invariant culture, for
            // example "1.5" to decimal 1.5 or "True" to bool. Text that does not convert throws.
            return Convert.ChangeType(text, target, CultureInfo.InvariantCulture);
        }

        private static DateTime ParseDate(string text)
            => DateTime.ParseExact(text, "yyyy-MM-dd", CultureInfo.InvariantCulture);

        /// <summary>
        /// Null prints "(empty)". Decimals keep up to four places without trailing zeros, so
        /// 12.5000 prints 12.5 and 3.00 prints 3. Dates print to the minute.
        /// </summary>
        private static string Format(object value)
            => value switch
            {
                null => "(empty)",
                decimal number => number.ToString("0.####", CultureInfo.InvariantCulture),
                DateTime date => date.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture),
                _ => Convert.ToString(value, CultureInfo.InvariantCulture)
            };

        /// <summary>Runs the step and prints what it gives: the word for success, or the message that refused it.</summary>
        private static int Report(Action step, string success)
        {
            try
            {
                step();
                Console.WriteLine(success);
                return 0;
            }
            catch (Exception e)
            {
                Console.WriteLine(Message(e));
                return 1;
            }
        }

        /// <summary>
        /// Unwraps TargetInvocationException, which reflection calls such as PropertyInfo.SetValue
        /// wrap around the setter's exception. It then joins the message with those of all inner
        /// exceptions in turn, for example "Outer. Inner.".
        /// </summary>
        private static string Message(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null)
            {
                e = e.InnerException;
            }
            // A notice that does not deserialize says where, and its inner exception says why.
            return e.InnerException == null ? e.Message : e.Message + " " + Message(e.InnerException);
        }
        #endregion
    }
}
