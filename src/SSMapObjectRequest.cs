namespace DorriDor
{
  public class SSMapObjectRequest
  {
        public string EntityType { get; set; }

        public string OrderNbr { get; set; }

        public object Target { get; set; }

        public int? LineNbr { get; set; }

        public int? InventoryId { get; set; }

        public decimal? PremiumFreight { get; set; }

        public bool? isFailed { get; set; }

        public int? Iterator { get; set; }
    }
}
