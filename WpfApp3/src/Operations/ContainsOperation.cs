/*
 * Names the substring-containment operator; its long text reads "contains" in rule displays.
 */
namespace WpfApp3.Operations
{
    public class ContainsOperation : Operation
    {
        public ContainsOperation() : base(RuleOperator.Contains)
        {
        }

        public override string LongDescription => "contains";
        public override string ShortDescription => "?";
    }
}
