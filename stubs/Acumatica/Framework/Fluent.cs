// Part of a plain in-memory stand-in for the Acumatica host (framework part), not the real framework.
// Fluent BQL views: SelectFrom<T>.View, SelectFrom<T>.Where<Condition>.View and their ReadOnly
// forms, which read the saved rows of the store only.
using PX.Data;

namespace PX.Data.BQL.Fluent
{
    public abstract class SelectFrom<Table> where Table : class, IBqlTable, new()
    {
        public class View : PXSelectBase<Table>
        {
            public class ReadOnly : View
            {
                internal override bool IsReadOnly => true;
            }
        }

        public abstract class Where<Condition>
        {
            public class View : PXSelectBase<Table>
            {
                public class ReadOnly : View
                {
                    internal override bool IsReadOnly => true;
                }
            }
        }
    }
}
