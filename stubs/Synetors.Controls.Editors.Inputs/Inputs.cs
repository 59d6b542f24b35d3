// Stand-ins for the suite's colour picker (XamColorPicker) and date-time input (XamMaskedInput's
// XamDateTimeInput), written from the members the property grid's editors (163
// PropertyGridColorEditor, PropertyGridDateTimeEditor) bind to. They hold their value but have no
// template, so they render nothing.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Synetors.Controls.Editors
{
	public class XamColorPicker : Control
	{
		public static readonly DependencyProperty SelectedColorProperty = DependencyProperty.Register("SelectedColor",
			typeof(Color?), typeof(XamColorPicker), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

		public Color? SelectedColor
		{
			get { return (Color?)this.GetValue(SelectedColorProperty); }
			set { this.SetValue(SelectedColorProperty, value); }
		}
	}

	public class ValueInput : Control
	{
		public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value",
			typeof(object), typeof(ValueInput), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

		public object Value
		{
			get { return this.GetValue(ValueProperty); }
			set { this.SetValue(ValueProperty, value); }
		}
	}

	public class XamDateTimeInput : ValueInput
	{
	}
}
