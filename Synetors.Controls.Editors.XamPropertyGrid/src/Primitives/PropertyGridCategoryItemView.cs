using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Synetors.Controls.Editors.Primitives
{
	/// <summary>
	/// The row of a category in a <see cref="XamPropertyGrid"/>: its name with a toggle that
	/// expands or collapses the category; clicking the row selects the category.
	/// </summary>
	public class PropertyGridCategoryItemView : ContentControl, IPropertyGridRecyclableElement
	{
		static PropertyGridCategoryItemView()
		{
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(PropertyGridCategoryItemView), new FrameworkPropertyMetadata(typeof(PropertyGridCategoryItemView)));
		}

		protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
		{
			base.OnPreviewMouseLeftButtonDown(e);

			PropertyGridItem item = this.DataContext as PropertyGridItem;
			if (item != null)
				item.Select();
		}

		public void OnDiscarded()
		{
		}

		/// <summary>
		/// A row waiting in the pool is left out of input and the tab order.
		/// </summary>
		public void OnQuiesced()
		{
			this.IsEnabled = false;
			this.IsTabStop = false;
		}

		public void OnAwakened(PropertyGridItem item)
		{
			this.IsEnabled = true;
			this.IsTabStop = true;
			this.DataContext = item;
		}
	}
}
