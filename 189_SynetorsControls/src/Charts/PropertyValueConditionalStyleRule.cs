using System.Windows;
using System.Windows.Controls;
using Synetors;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Represents a rule that defines a condition under which a style will be applied to a shape based on a property value of a data item.
	/// </summary>
	public abstract class PropertyValueConditionalStyleRule : ConditionalStyleRule
	{
		/// <summary>
		/// Evaluates the condition specified by the rule against an item.
		/// </summary>
		/// <param name="item">The item to evaluate.</param>
		/// <returns>True if the condition is met; otherwise, false.</returns>
		public override Style EvaluateCondition(object item)
		{
			// A new reflection helper is built on each call, so changing ValueMemberPath takes
			// effect at once.
			var value = new FastReflectionHelper() { PropertyName = ValueMemberPath }.GetPropertyValue(item);
			// On no match this returns null, which lets the selector move on to the next rule.
			return EvaluateConditionAgainstPropertyValue(value) ? StyleToApply : null;
		}

		/// <summary>
		/// Evaluates the condition specified by the rule against a property value.
		/// </summary>
		/// <param name="value">The value to evaluate.</param>
		/// <returns>True if the condition is met; otherwise, false.</returns>
		public abstract bool EvaluateConditionAgainstPropertyValue(object value);

		/// <summary>
		/// Identifies the <see cref="ValueMemberPath"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ValueMemberPathProperty = DependencyProperty.Register(ValueMemberPathPropertyName, 
			typeof(string), 
			typeof(PropertyValueConditionalStyleRule), 
			new PropertyMetadata(null, (sender, e) => { }));

		private const string ValueMemberPathPropertyName = "ValueMemberPath";

		/// <summary>
		/// Gets or sets the path of the property to compare on item being considered.
		/// </summary>
		/// <value>The path of the property to compare on item being considered.</value>
		public string ValueMemberPath
		{
			get
			{
				return GetValue(ValueMemberPathProperty) as string;
			}
			set
			{
				SetValue(ValueMemberPathProperty, value);
			}
		}
	}
}
