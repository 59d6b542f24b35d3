/*
 * Names the equality operator, offered for every operand type in the operator lists.
 */
namespace WpfApp3.Operations
{
    public class EqualOperation : Operation
    {
        public EqualOperation() : base(RuleOperator.Equal)
        {
        }

        public override string LongDescription => "equal";

        public override string ShortDescription => "==";
    }
}
