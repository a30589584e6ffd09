// Part of a plain in-memory stand-in for the Acumatica host (application part), not the real
// Acumatica application. Proposes packages for grouped shipment quantities: one package per
// group, in the first box the ship via code allows. Without such a box it proposes none.
using System.Collections.Generic;
using System.Linq;
using PX.Data;
using PX.Objects.CS;
using PX.Objects.IN;

namespace PX.Objects.SO
{
    public class SOPackageEngine
    {
        private readonly PXGraph _graph;

        public SOPackageEngine(PXGraph graph)
        {
            _graph = graph;
        }

        /// <summary>
        /// One pack set per warehouse of the stats. Each stats group becomes one package with the
        /// group's quantity and weight, in the first box (by box ID) linked to the ship via code;
        /// when the code has no box, the pack set stays empty.
        /// </summary>
        public virtual IList<PackSet> Pack(OrderInfo order)
        {
            CSBox box = order.ShipVia == null ? null
                : PXSelectJoin<CSBox,
                        InnerJoin<CarrierPackage, On<CarrierPackage.boxID, Equal<CSBox.boxID>>>,
                        Where<CarrierPackage.carrierID, Equal<Required<CarrierPackage.carrierID>>>>
                    .Select(_graph, order.ShipVia).FirstTableItems
                    .OrderBy(b => b.BoxID)
                    .FirstOrDefault();
            string weightUOM = box == null ? null
                : PXSelectReadonly<CommonSetup>.Select(_graph).FirstTableItems.FirstOrDefault()?.WeightUOM;

            var result = new List<PackSet>();
            foreach (IGrouping<int, ItemStats> site in order.Stats.GroupBy(s => s.SiteID.GetValueOrDefault()))
            {
                var set = new PackSet(site.Key);
                if (box != null)
                {
                    foreach (ItemStats stats in site)
                    {
                        set.Packages.Add(new SOPackageInfoEx
                        {
                            BoxID = box.BoxID,
                            InventoryID = stats.InventoryID > 0 ? stats.InventoryID : null,
                            GrossWeight = stats.BaseWeight,
                            WeightUOM = weightUOM,
                            Qty = stats.BaseQty
                        });
                    }
                }
                result.Add(set);
            }
            return result;
        }

        /// <summary>What is to be packed for one shipment: its ship via code and grouped quantities.</summary>
        public class OrderInfo
        {
            public OrderInfo(string shipVia)
            {
                ShipVia = shipVia;
            }

            internal string ShipVia { get; }

            public List<ItemStats> Stats { get; } = new List<ItemStats>();

            public void AddLine(InventoryItem item, decimal? baseQty)
            {
                // Packing works from the grouped totals (Stats), so single lines are not kept.
            }
        }

        /// <summary>The packages proposed for one warehouse.</summary>
        public class PackSet
        {
            public PackSet(int siteID)
            {
                SiteID = siteID;
            }

            internal int SiteID { get; }

            public List<SOPackageInfoEx> Packages { get; } = new List<SOPackageInfoEx>();
        }

        /// <summary>Total quantity and weight of a group of shipment lines packed together.</summary>
        public class ItemStats
        {
            public int? SiteID { get; set; }
            /// <summary>The item when it is packed separately, otherwise 0.</summary>
            public int? InventoryID { get; set; }
            public string Operation { get; set; }
            public string PackOption { get; set; }
            public decimal BaseQty { get; set; }
            public decimal BaseWeight { get; set; }

            public void AddLine(InventoryItem item, decimal? baseQty)
            {
                // Packing works from the grouped totals (Stats), so single lines are not kept.
            }
        }
    }
}
