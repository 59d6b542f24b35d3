using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Represents a style selector that chooses a fill from a list of brushes.
	/// </summary>
	public class RandomFillStyleSelector : StyleSelector
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="RandomFillStyleSelector"/> class.
		/// </summary>
		public RandomFillStyleSelector()
		{
			Brushes = new BrushCollection();
		}

		/// <summary>
		/// Gets or sets brushes from which the style can choose.
		/// </summary>
		/// <value>The brushes from which the style can choose.</value>
		public BrushCollection Brushes { get; set; }

		/// <summary>
		/// Selects one brush out of a collection given an item.
		/// </summary>
		/// <param name="item">The item from which to select.</param>
		/// <param name="container">The container.</param>
		/// <returns>A style constructed to select the given brush.</returns>
		public override Style SelectStyle(object item, DependencyObject container)
		{
			if (Brushes != null && Brushes.Count > 0)
			{
				Style style = new Style { TargetType = typeof(Path) };
				// Seeding Random with the item's hash code gives each item the same brush on every
				// render; a null item throws here.
				Brush brush = Brushes[new Random(item.GetHashCode()).Next(0, Brushes.Count)];
				// A new Style wrapping only the fill is built on every call, targeting Path, so it
				// fits only path-based shapes.
				style.Setters.Add(new Setter(Path.FillProperty, brush));
				return style;
			}
			return base.SelectStyle(item, container);
		}
	}
}
