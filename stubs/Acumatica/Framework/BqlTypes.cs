// Part of a plain in-memory stand-in for the Acumatica host (framework part), not the real framework.
// Typed BQL building blocks: field and constant base classes per data type, positional fluent
// parameters, and the fluent IsEqual/And condition classes. These are type arguments only; the
// query interpreter (BqlEngine.cs) reads them by reflection.
using System;

namespace PX.Data.BQL
{
    public interface IBqlDataType { }
    public interface IBqlString : IBqlDataType { }
    public interface IBqlInt : IBqlDataType { }
    public interface IBqlShort : IBqlDataType { }
    public interface IBqlBool : IBqlDataType { }
    public interface IBqlDecimal : IBqlDataType { }
    public interface IBqlDateTime : IBqlDataType { }
    public interface IBqlGuid : IBqlDataType { }
    public interface IBqlByte : IBqlDataType { }

    public abstract class BqlType<TBqlType, TValue> where TBqlType : IBqlDataType
    {
        public abstract class Field<TSelf> : IBqlField where TSelf : Field<TSelf>
        {
            public sealed class IsEqual<TOperand> : FluentCondition<IsEqual<TOperand>>
            {
            }
        }

        public abstract class Constant<TSelf> : PX.Data.Constant<TValue> where TSelf : Constant<TSelf>
        {
            protected Constant(TValue value) : base(value)
            {
            }
        }
    }

    public abstract class BqlString : BqlType<IBqlString, string> { }
    public abstract class BqlInt : BqlType<IBqlInt, int> { }
    public abstract class BqlShort : BqlType<IBqlShort, short> { }
    public abstract class BqlBool : BqlType<IBqlBool, bool> { }
    public abstract class BqlDecimal : BqlType<IBqlDecimal, decimal> { }
    public abstract class BqlDateTime : BqlType<IBqlDateTime, DateTime> { }
    public abstract class BqlGuid : BqlType<IBqlGuid, Guid> { }
    public abstract class BqlByte : BqlType<IBqlByte, byte> { }

    public abstract class FluentCondition<TSelf>
    {
        public sealed class And<TCondition> : FluentCondition<And<TCondition>>
        {
        }
    }

    /// <summary>Positional parameters of fluent queries, filled from the Select arguments in order.</summary>
    public static class P
    {
        public sealed class AsShort { }
        public sealed class AsString { }
    }
}
