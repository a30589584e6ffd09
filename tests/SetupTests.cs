/*
 * Tests for the SSSetup preferences: each test writes settings through the inherited Setup helper,
 * reads them back with Read, and checks which combinations are kept or refused. A refused save is
 * expected to leave no setup row at all. The last test builds SSSetupMaint directly to check the
 * field states the screen exposes in order mode.
 */
using System;
using System.Linq;
using PX.Data;
using Xunit;

namespace DorriDor.Tests
{
    public class SetupTests : Company
    {
        [Fact]
        public void AValidOrderSetupIsSaved()
        {
            Setup(s => { s.ExportEntityType = "Order"; s.OrderType = "SO"; s.CurrencyRateType = "SPOT"; });

            SSSetup saved = Read<SSSetup>(s => true);
            Assert.Equal("Order", saved.ExportEntityType);
            Assert.Equal("SO", saved.OrderType);
            // Neither value is set above, so these are the expected defaults of a new row.
            Assert.Equal(100, saved.ExportPageSize);
            Assert.False(saved.NotifyOnShipmentDeletion);
        }

        [Theory]
        [InlineData("OrderType=", "Error: Order Type Cannot be empty.")]
        [InlineData("NotifyOnShipmentDeletion=true", "Please enter the Dorridor API detail/s.")]
        [InlineData("ModifyShipViaonShipmentConfirmation=true", "Error: Carrier Cannot be empty.")]
        [InlineData("CurrencyRateType=", "Error: Currency rate type Cannot be empty.")]
        [InlineData("ExportPageSize=1001", "The export page size cannot exceed 1000.")]
        [InlineData("ConvertWeight=true", "Weight Unit is required when Convert Weight Using UOM Conversion is selected.")]
        public void ContradictorySettingsAreRefused(string change, string message)
        {
            var e = Assert.ThrowsAny<Exception>(() => Setup(s =>
            {
                s.ExportEntityType = "Order"; s.OrderType = "SO"; s.CurrencyRateType = "SPOT";
                string[] pair = change.Split('=');
                var property = typeof(SSSetup).GetProperty(pair[0]);
                // Each change text is split on '=' and applied by reflection: an empty value
                // becomes null, "true" becomes a boolean, and anything else is parsed as an int,
                // so "ExportPageSize=1001" sets 1001 and "OrderType=" clears the order type.
                property.SetValue(s, pair[1] == "" ? null : pair[1] == "true" ? true : (object)int.Parse(pair[1]));
            }));
            Assert.Equal(message, e.Message);
            // A refused save must leave no setup row behind.
            Assert.Null(Read<SSSetup>(s => true));
        }

        [Fact]
        public void AnEmptyRequiredFieldIsRefusedUnlessTheModeRelaxesIt()
        {
            Setup(s => { s.ExportEntityType = "Shipment"; s.ShipVia = "UPS"; s.Carrier = "UPS"; s.CurrencyRateType = "SPOT"; });
            // In shipment mode an empty OrderType is accepted, but the second Setup call expects
            // an empty ShipVia to be refused.
            Assert.Null(Read<SSSetup>(s => true).OrderType);

            Assert.ThrowsAny<Exception>(() => Setup(s => { s.ShipVia = null; }));
        }

        [Fact]
        public void TogglingVersionTwoClearsItsKey()
        {
            Setup(s => { s.ExportEntityType = "Order"; s.OrderType = "SO"; s.CurrencyRateType = "SPOT"; s.EnableDorriDorV2 = true; });
            Setup(s => s.DorriDorV2ApiKey = "k1");
            Assert.Equal("k1", Read<SSSetup>(s => true).DorriDorV2ApiKey);

            // Turning version two off is expected to clear the stored key as well.
            Setup(s => s.EnableDorriDorV2 = false);
            Assert.Null(Read<SSSetup>(s => true).DorriDorV2ApiKey);
        }

        [Fact]
        public void TheScreenOffersOnlyActiveSalesOrderTypesAndFollowsTheMode()
        {
            var graph = PXGraph.CreateInstance<SSSetupMaint>();
            SSSetup row = graph.Setup.Insert();
            row.ExportEntityType = "Order";
            // The result of Update is made Current and read back, so the state queries below see
            // the row as the cache holds it.
            graph.Setup.Current = graph.Setup.Update(row);
            row = graph.Setup.Current;

            var orderTypes = (PXStringState)graph.Setup.Cache.GetStateExt(row, nameof(SSSetup.OrderType));
            Assert.Equal(new[] { "SO" }, orderTypes.AllowedValues);
            Assert.True(orderTypes.MultiSelect);
            var carriers = (PXStringState)graph.Setup.Cache.GetStateExt(row, nameof(SSSetup.ShipVia));
            // The carriers are sorted first, so the check does not depend on the order in which
            // the list is built.
            Assert.Equal(new[] { "FEDEX", "UPS" }, carriers.AllowedValues.OrderBy(c => c));
            Assert.False(PXUIFieldAttribute.GetVisible(graph.Setup.Cache, row, nameof(SSSetup.ShipVia)));
            Assert.True(PXUIFieldAttribute.GetVisible(graph.Setup.Cache, row, nameof(SSSetup.OrderType)));
            // The key field stays disabled because version two is not enabled on this row.
            Assert.False(PXUIFieldAttribute.GetEnabled(graph.Setup.Cache, row, nameof(SSSetup.DorriDorV2ApiKey)));
        }
    }
}
