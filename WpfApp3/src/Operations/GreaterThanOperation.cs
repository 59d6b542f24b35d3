/*
 * Names the strict greater-than operator, offered only for Int, Double and DateTime operands.
 */
namespace WpfApp3.Operations
{
    public class GreaterThanOperation : Operation
    {
        public GreaterThanOperation() : base(RuleOperator.GreaterThan)
        {
        }
            
        public override string LongDescription => "greater than";

        public override string ShortDescription => ">";
    }
}
