/*
 * Names the inclusive greater-or-equal operator, offered only for Int, Double and DateTime
 * operands.
 */
namespace WpfApp3.Operations
{
    public class GreaterThanOrEqualOperation : Operation
    {
        public GreaterThanOrEqualOperation() : base(RuleOperator.GreaterThanOrEqual)
        {
        }

        public override string LongDescription => "greater than or equal";

        public override string ShortDescription => ">=";
    }
}
