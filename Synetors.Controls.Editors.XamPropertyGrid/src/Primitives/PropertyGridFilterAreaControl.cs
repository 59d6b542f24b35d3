using System.Windows;
using System.Windows.Controls;

namespace Synetors.Controls.Editors.Primitives
{
	/// <summary>
	/// The area above the properties of a <see cref="XamPropertyGrid"/>: the sort buttons and the
	/// filter text box, whose text is the grid's <see cref="XamPropertyGrid.FilterText"/>.
	/// </summary>
	[TemplatePart(Name = FilterTextBox_PartName, Type = typeof(TextBox))]
	public class PropertyGridFilterAreaControl : Control
	{
		private const string FilterTextBox_PartName = "PART_FilterTextBox";

		private TextBox _filterTextBox;

		static PropertyGridFilterAreaControl()
		{
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(PropertyGridFilterAreaControl), new FrameworkPropertyMetadata(typeof(PropertyGridFilterAreaControl)));
		}

		#region PropertyGrid

		private static readonly DependencyPropertyKey PropertyGridPropertyKey = DependencyPropertyUtilities.RegisterReadOnly("PropertyGrid",
			typeof(XamPropertyGrid), typeof(PropertyGridFilterAreaControl), null, null);

		/// <summary>
		/// Identifies the read-only <see cref="PropertyGrid"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty PropertyGridProperty = PropertyGridPropertyKey.DependencyProperty;

		/// <summary>
		/// The grid this area filters; the template binds to it.
		/// </summary>
		public XamPropertyGrid PropertyGrid
		{
			get { return (XamPropertyGrid)this.GetValue(PropertyGridProperty); }
			private set { this.SetValue(PropertyGridPropertyKey, value); }
		}

		#endregion //PropertyGrid

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			_filterTextBox = this.GetTemplateChild(FilterTextBox_PartName) as TextBox;
		}

		internal void Initialize(XamPropertyGrid propertyGrid)
		{
			this.PropertyGrid = propertyGrid;
		}

		internal void SetFocusToTextBox()
		{
			if (_filterTextBox != null)
				_filterTextBox.Focus();
		}
	}
}
