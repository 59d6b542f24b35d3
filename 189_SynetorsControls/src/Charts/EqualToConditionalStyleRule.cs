using System;
using System.Windows;
using System.Windows.Controls;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Represents a <see cref="ConditionalStyleRule"/> that performs an equals to comparison between a property's value and another value to determine whether or not a condition is true.
	/// </summary>
	public class EqualToConditionalStyleRule : PropertyValueConditionalStyleRule
	{
		/// <summary>
		/// Identifies the <see cref="ComparisonValue"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ComparisonValueProperty = DependencyProperty.Register("ComparisonValue", 
			typeof(object), 
			typeof(EqualToConditionalStyleRule), 
			new PropertyMetadata(null, (sender, e) => { }));

		private const string ComparisonValuePropertyName = "ComparisonValue";

		/// <summary>
		/// Evaluates the condition specified by the rule against an item.
		/// </summary>
		/// <param name="value">The value to evaluate against.</param>
		/// <returns>True if the condition is met; otherwise, false.</returns>
		public override bool EvaluateConditionAgainstPropertyValue(object value)
		{
			// A null ComparisonValue matches only a null property value, which also avoids calling
			// Equals on null.
			if (ComparisonValue == null)
				return value == null;
			// Uses the Equals of ComparisonValue, so values of different types, such as int 1 and
			// double 1.0, do not match.
			return ComparisonValue.Equals(value);
		}

		/// <summary>
		/// Gets or sets the value to compare against.
		/// </summary>
		/// <value>The value to compare against.</value>
		public object ComparisonValue
		{
			get
			{
				return GetValue(ComparisonValueProperty);
			}
			set
			{
				SetValue(ComparisonValueProperty, value);
			}
		}
	}
}
