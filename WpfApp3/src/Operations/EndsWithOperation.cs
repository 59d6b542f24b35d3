/*
 * Names the suffix-match operator; its long text reads "ends with" in rule displays.
 */
namespace WpfApp3.Operations
{
    public class EndsWithOperation : Operation
    {
        public EndsWithOperation() : base(RuleOperator.EndsWith)
        {
        }

        public override string LongDescription => "ends with";

        public override string ShortDescription => "=";
    }
}
