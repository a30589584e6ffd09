// Part of a plain in-memory stand-in for the Acumatica host (application part), not the real
// Acumatica application. Code values of sales orders and shipments, as BQL constants and as
// plain strings.
namespace PX.Objects.SO
{
    public static class SOOrderStatus
    {
        public const string Open = "N";

        public class open : PX.Data.BQL.BqlString.Constant<open> { public open() : base(Open) { } }
    }

    public static class SOShipmentStatus
    {
        public const string Open = "N";
        public const string Confirmed = "F";
        public const string Cancelled = "L";

        public class open : PX.Data.BQL.BqlString.Constant<open> { public open() : base(Open) { } }
        public class confirmed : PX.Data.BQL.BqlString.Constant<confirmed> { public confirmed() : base(Confirmed) { } }
        public class cancelled : PX.Data.BQL.BqlString.Constant<cancelled> { public cancelled() : base(Cancelled) { } }
    }

    public static class SOOperation
    {
        public const string Issue = "I";

        public class issue : PX.Data.BQL.BqlString.Constant<issue> { public issue() : base(Issue) { } }
    }

    /// <summary>Order type behaviors.</summary>
    public static class SOOrderTypeConstants
    {
        public const string SalesOrder = "SO";

        public class salesOrder : PX.Data.BQL.BqlString.Constant<salesOrder> { public salesOrder() : base(SalesOrder) { } }
    }
}
