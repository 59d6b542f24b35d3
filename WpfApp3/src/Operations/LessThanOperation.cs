/*
 * Names the strict less-than operator, offered for Int, Double and DateTime operands.
 */
namespace WpfApp3.Operations
{
    public class LessThanOperation : Operation
    {
        public LessThanOperation() : base(RuleOperator.LessThan)
        {
        }

        public override string LongDescription => "less than";

        public override string ShortDescription => "<";
    }
}
