/*
 * Base for all comparison operations: each subclass passes its fixed RuleOperator to the
 * constructor and supplies long and short display text.
 */
namespace WpfApp3.Operations
{
    public abstract class Operation
    {
        protected Operation(RuleOperator ruleOperator)
        {
            this.ruleOperator = ruleOperator;
        }

        public abstract string LongDescription { get; }
        public abstract string ShortDescription { get; }

        public RuleOperator RuleOperator { get => ruleOperator; }
        readonly RuleOperator ruleOperator;
    }
 
}
