using System.Windows;
using System.Windows.Controls;
#if !SILVERLIGHT
#endif
using Synetors.Controls.Charts;

namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Adapter for evaluating a condition against a member path of an object.
    /// </summary>
    public abstract class PropertyValueConditionalStyleRule : ConditionalStyleRule
    {
        #region Dependency Properties

#region ValueMemberPath
        /// <summary>
        /// Identifies the ValueMemberPath dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueMemberPathProperty = DependencyProperty.Register(ValueMemberPathPropertyName, typeof(string), typeof(PropertyValueConditionalStyleRule),
            new PropertyMetadata(null, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
            {}));
        private const string ValueMemberPathPropertyName = "ValueMemberPath";

        /// <summary>
        /// Returns or sets the ValueMemberPath of the PropertyValueConditionalStyleRule object specifying what property on the item
        /// to evaluate the condition against.
        /// </summary>
        public string ValueMemberPath
        {
            get
            {
                return (string)GetValue(ValueMemberPathProperty);
            }
            set
            {
                SetValue(ValueMemberPathProperty, value);
            }
        }
        #endregion //ValueMemberPath

        #endregion // Dependency Properties
        /// <summary>
        /// Default constructor
        /// </summary>
        protected PropertyValueConditionalStyleRule()
        {
        }

        /// <summary>
        /// Evaluates against a particular item to determine whether or not to apply the Style.
        /// </summary>
        /// <param name="item">Item to evaluate against.</param>
        public override Style EvaluateCondition(object item)
        {
            FastReflectionHelper helper = new FastReflectionHelper();
            helper.PropertyName = this.ValueMemberPath;
            object value = helper.GetPropertyValue(item);
            if (this.EvaluateConditionAgainstPropertyValue(value))
            {
            	return this.StyleToApply;
            }
            return null;
        }

        /// <summary>
        /// Abstract method that should be overriden to decide whether the Style is applied, based on a property value of an item.
        /// </summary>
        /// <param name="value">Value of property to evaluate.</param>
        public abstract bool EvaluateConditionAgainstPropertyValue(object value);
    }
}
