using System.Windows;
using System.Windows.Controls;
#if !SILVERLIGHT
#endif
using System.Collections.ObjectModel;
using Synetors.Controls.Charts;

namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Rule evaluating a condition and providing a Style for use.
    /// </summary>
    public abstract class ConditionalStyleRule : DependencyObject
    {

        /// <summary>
        /// Evaluates against a particular item to determine whether or not to apply the Style.
        /// </summary>
        /// <param name="item">Item</param>
        /// <returns>The Style to apply if the rule is met against the item; otherwise null.</returns>
        public abstract Style EvaluateCondition(object item);

        /// <summary>
        /// The Style to apply if the rule is met.
        /// </summary>
        public Style StyleToApply
        {
            get;
            set;
        }
    }

    /// <summary>
    /// ConditionalStyleSelector uses ConditionalStyleRules to perform conditional selection of a Style.
    /// </summary>
    public class ConditionalStyleSelector : StyleSelector
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public ConditionalStyleSelector()
            : base()
        {
            Rules = new ObservableCollection<ConditionalStyleRule>();
        }

        /// <summary>
        /// A collection of ConditionalStyleRules to be evaluated when an item is presented.
        /// </summary>
        public ObservableCollection<ConditionalStyleRule> Rules
        {
            get;
            set;
        }

        /// <summary>
        /// Evaluates each of the rules against the item and returns a Style if a rule returns
        /// one.
        /// </summary>
        /// <param name="item">The item to be styled.</param>
        /// <param name="container">The container of the item.</param>
        /// <returns>A Style that will be applied to the item, if applicable.</returns>
        public override Style SelectStyle(object item, DependencyObject container)
        {
            Style ret;
            foreach (ConditionalStyleRule rule in Rules)
            {
                ret = rule.EvaluateCondition(item);
                if (ret != null)
                {
                    return ret;
                }
            }
            return base.SelectStyle(item, container);
        }
    }
}
