/*
 * Names the inclusive less-or-equal operator, offered only for Int, Double and DateTime operands.
 */
namespace WpfApp3.Operations
{
    public class LessThanOrEqualOperation : Operation
    {
        public LessThanOrEqualOperation() : base(RuleOperator.LessThanOrEqual)
        {
        }

        public override string LongDescription => "less than or equal";

        public override string ShortDescription => "<=";
    }
}
