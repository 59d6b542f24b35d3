using System;
using System.Windows;
using System.Windows.Controls;
#if !SILVERLIGHT
#endif
using Synetors.Controls.Charts;

namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Conditional Style creator that produces a style if the value pulled from the ValueMemberPath of the data item equals the ComparisonValue.
    /// </summary>
    public class EqualToConditionalStyleRule : PropertyValueConditionalStyleRule
    {
        #region Dependency Properties

#region ComparisonValue
        /// <summary>
        /// Identifies the ComparisonValue dependency property.
        /// </summary>
        public static readonly DependencyProperty ComparisonValueProperty = DependencyProperty.Register(ComparisonValuePropertyName, typeof(object), typeof(EqualToConditionalStyleRule),
            new PropertyMetadata(null, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
            {}));
        private const string ComparisonValuePropertyName = "ComparisonValue";

        /// <summary>
        /// Returns or sets the ComparisonValue of the EqualToConditionalStyleRule object specifying what value the item's property
        /// is compared against.
        /// </summary>
        public object ComparisonValue
        {
            get
            {
                return (object)GetValue(ComparisonValueProperty);
            }
            set
            {
                SetValue(ComparisonValueProperty, value);
            }
        }
        #endregion //ComparisonValue

        #endregion // Dependency Properties
        /// <summary>
        /// Default constructor.
        /// </summary>
        public EqualToConditionalStyleRule()
        {
        }

        /// <summary>
        /// Evaluates against a particular item to determine (True or False) whether or not to apply the Style.
        /// </summary>
        /// <param name="value">Value to evaluate against.</param>
        public override bool EvaluateConditionAgainstPropertyValue(object value)
        {
            if (this.ComparisonValue == null)
            {
                return value == null;
            }
            return this.ComparisonValue.Equals(value);
        }
    }
}
