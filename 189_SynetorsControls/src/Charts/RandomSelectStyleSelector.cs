using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Represents a style selector that randomly picks a style out of a collection of styles per item.
	/// </summary>
	public class RandomSelectStyleSelector : StyleSelector
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="RandomSelectStyleSelector"/> class.
		/// </summary>
		public RandomSelectStyleSelector()
		{
			Styles = new ObservableCollection<Style>();
		}

		/// <summary>
		/// Gets or sets a collection of styles from which to choose.
		/// </summary>
		/// <value>The collection of styles from which to choose.</value>
		public ObservableCollection<Style> Styles { get; set; }

		/// <summary>
		/// Selects a random style from a collection.
		/// </summary>
		/// <param name="item">The item per which the randomness occurs.</param>
		/// <param name="container">The container to which to apply the styles.</param>
		/// <returns>The randomly selected style.</returns>
		public override Style SelectStyle(object item, DependencyObject container)
		{
			if (Styles.Count > 0)
				return Styles[new Random(item.GetHashCode()).Next(0, Styles.Count)];
			return base.SelectStyle(item, container);
		}
	}
}
