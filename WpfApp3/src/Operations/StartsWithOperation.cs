/*
 * Names the prefix-match operator; its long text reads "starts with" in rule displays.
 */
namespace WpfApp3.Operations
{
    public class StartsWithOperation : Operation
    {
        public StartsWithOperation() : base(RuleOperator.StartsWith)
        {
        }

        public override string LongDescription => "starts with";
        public override string ShortDescription => "?";
    }
}
