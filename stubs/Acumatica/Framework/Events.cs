// Part of a plain in-memory stand-in for the Acumatica host (framework part), not the real framework.
// Event argument types of the handlers that graphs and graph extensions declare as
// `void _(Events.X<...> e)`. The cache creates them and reads back what the handler set.
namespace PX.Data
{
    internal interface IDefaultingEvent
    {
        object NewValue { get; set; }
        bool Cancel { get; set; }
    }

    internal interface ISelectingEvent
    {
        object ReturnState { get; set; }
    }

    internal interface IPersistingEvent
    {
        PXDBOperation Operation { set; }
    }

    public static class Events
    {
        /// <summary>What every typed event gives its handler: the row, as the handler's DAC, and its cache.</summary>
        public abstract class RowEvent<TDAC> where TDAC : class, IBqlTable
        {
            internal RowEvent(PXCache cache, object row)
            {
                Cache = cache;
                Row = (TDAC)row;
            }

            public TDAC Row { get; }
            public PXCache Cache { get; }
        }

        public sealed class FieldDefaulting<TDAC, TField> : RowEvent<TDAC>, IDefaultingEvent where TDAC : class, IBqlTable
        {
            internal FieldDefaulting(PXCache cache, object row) : base(cache, row)
            {
            }

            public object NewValue { get; set; }
            public bool Cancel { get; set; }
        }

        public sealed class FieldSelecting<TDAC, TField> : RowEvent<TDAC>, ISelectingEvent where TDAC : class, IBqlTable
        {
            internal FieldSelecting(PXCache cache, object row) : base(cache, row)
            {
            }

            public object ReturnState { get; set; }
        }

        public sealed class FieldUpdated<TDAC, TField> : RowEvent<TDAC> where TDAC : class, IBqlTable
        {
            internal FieldUpdated(PXCache cache, object row) : base(cache, row)
            {
            }
        }

        /// <summary>The one-argument form: the DAC is the class that declares the field.</summary>
        public sealed class FieldUpdated<TField>
        {
            internal FieldUpdated(PXCache cache, object row)
            {
                Cache = cache;
                Row = row;
            }

            public object Row { get; }
            public PXCache Cache { get; }
        }

        public sealed class RowSelected<TDAC> : RowEvent<TDAC> where TDAC : class, IBqlTable
        {
            internal RowSelected(PXCache cache, object row) : base(cache, row)
            {
            }
        }

        public sealed class RowPersisting<TDAC> : RowEvent<TDAC>, IPersistingEvent where TDAC : class, IBqlTable
        {
            internal RowPersisting(PXCache cache, object row) : base(cache, row)
            {
            }

            public PXDBOperation Operation { get; private set; }

            PXDBOperation IPersistingEvent.Operation
            {
                set => Operation = value;
            }
        }

        public sealed class RowDeleting<TDAC> : RowEvent<TDAC> where TDAC : class, IBqlTable
        {
            internal RowDeleting(PXCache cache, object row) : base(cache, row)
            {
            }
        }

        public sealed class RowUpdated<TDAC> : RowEvent<TDAC> where TDAC : class, IBqlTable
        {
            internal RowUpdated(PXCache cache, object row) : base(cache, row)
            {
            }
        }
    }
}
