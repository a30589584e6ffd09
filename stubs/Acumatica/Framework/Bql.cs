// Part of a plain in-memory stand-in for the Acumatica host (framework part), not the real framework.
// Classic BQL: the generic classes that spell a query as type arguments (Where, And, Equal,
// Required, OrderBy, InnerJoin, Search...). They carry no code; BqlEngine.cs interprets them.
using System;

namespace PX.Data
{
    public interface IBqlField
    {
    }

    internal interface IConstantValue
    {
        object Value { get; }
    }

    public abstract class Constant<ConstType> : IConstantValue
    {
        protected Constant(ConstType value)
        {
            Value = value;
        }

        public ConstType Value { get; }

        object IConstantValue.Value => Value;
    }

    public class True : PX.Data.BQL.BqlBool.Constant<True>
    {
        public True() : base(true)
        {
        }
    }

    public class False : PX.Data.BQL.BqlBool.Constant<False>
    {
        public False() : base(false)
        {
        }
    }

    public sealed class Where<Operand, Comparison> { }
    public sealed class Where<Operand, Comparison, NextOperator> { }

    public sealed class And<Operand, Comparison> { }
    public sealed class And<Operand, Comparison, NextOperator> { }
    public sealed class And<Condition> { }
    public sealed class And2<Condition, NextOperator> { }

    public sealed class Or<Operand, Comparison> { }
    public sealed class Or<Condition> { }

    public sealed class Equal<Operand> { }
    public sealed class LessEqual<Operand> { }
    public sealed class Between<OperandFrom, OperandTo> { }
    public sealed class In<Operand> { }
    public sealed class IsNotNull { }

    /// <summary>Row-level access restriction; always true in the stand-in.</summary>
    public sealed class Match<Table, Parameter> { }

    public sealed class Required<Field> { }
    public sealed class Optional<Field> { }
    public sealed class Current<Field> { }

    public sealed class OrderBy<Sort> { }
    public sealed class Asc<Field> { }
    public sealed class Asc<Field, NextSort> { }
    public sealed class Desc<Field> { }
    public sealed class Desc<Field, NextSort> { }

    public sealed class InnerJoin<Table, OnCondition> { }
    public sealed class On<Operand, Comparison> { }

    public sealed class Search<Field> { }
    public sealed class Search<Field, WhereCondition> { }

    public sealed class Mult<Operand1, Operand2> { }
}
