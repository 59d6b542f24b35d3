using System.Collections.ObjectModel;

using System.Windows;
using System.Windows.Controls;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Represents a style selector that can be configured with conditions to determine the style to return.
	/// </summary>
	public class ConditionalStyleSelector : StyleSelector
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ConditionalStyleSelector"/>.
		/// </summary>
		public ConditionalStyleSelector()
		{
			Rules = new ObservableCollection<ConditionalStyleRule>();
		}

		/// <summary>
		/// Gets or sets the rules used to determine the style to return.
		/// </summary>
		/// <value>The rules used to determine the style to return.</value>
		public ObservableCollection<ConditionalStyleRule> Rules { get; set; }

		/// <summary>
		/// When overridden in a derived class, returns a <see cref="T:System.Windows.Style"/> based on custom logic.
		/// </summary>
		/// <param name="item">The content.</param>
		/// <param name="container">The element to which the style will be applied.</param>
		/// <returns>
		/// Returns an application-specific style to apply; otherwise, null.
		/// </returns>
		public override Style SelectStyle(object item, DependencyObject container)
		{
			// Rules are evaluated in collection order and the first non-null style wins, so
			// earlier rules take priority.
			foreach (var rule in Rules)
			{
				var potentialStyle = rule.EvaluateCondition(item);
				if (potentialStyle != null)
					return potentialStyle;
			}
			// Falls through to the base selector when no rule matches or the collection is empty.
			return base.SelectStyle(item, container);
		}
	}
}
