/*
 * Names the inequality operator, offered with equality for every operand type in operator lists.
 */
namespace WpfApp3.Operations
{
    public class NotEqualOperation : Operation
    {
        public NotEqualOperation() : base(RuleOperator.NotEqual)
        {
        }

        public override string LongDescription => "not equal";

        public override string ShortDescription => "!=";
    }
}
