using System.Windows;
using System.Windows.Controls;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Represents a rule that defines a condition under which a style will be applied to a shape.
	/// </summary>
	public abstract class ConditionalStyleRule : DependencyObject
	{
		/// <summary>
		/// Returns the style associated with the current evaluation.
		/// </summary>
		/// <param name="item">The item for which the evaluation will be performed, usually from the series.</param>
		/// <returns>If the condition is met, the value from the StyleToApply property is returned; otherwise null.</returns>
		public abstract Style EvaluateCondition(object item);

		/// <summary>
		/// Gets or sets the style that will be applied to a shape if the condition is met.
		/// </summary>
		/// <value>The style that will be applied to a shape if the condition is met.</value>
		public Style StyleToApply { get; set; }
	}
}
