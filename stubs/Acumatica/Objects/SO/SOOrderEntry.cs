// Part of a plain in-memory stand-in for the Acumatica host (application part), not the real
// Acumatica application. Sales order entry graph: the order header and the lines of the current
// order. The add-on's SSSOOrderEntryExt attaches to it.
using PX.Data;

namespace PX.Objects.SO
{
    public class SOOrderEntry : PXGraph<SOOrderEntry>
    {
        public PXSave<SOOrder> Save;

        public PXSelect<SOOrder> Document;

        public PXSelect<SOLine,
            Where<SOLine.orderType, Equal<Current<SOOrder.orderType>>,
                And<SOLine.orderNbr, Equal<Current<SOOrder.orderNbr>>>>> Transactions;
    }
}
