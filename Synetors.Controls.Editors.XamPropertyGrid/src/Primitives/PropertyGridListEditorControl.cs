using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Controls;
using System.Windows;
using System.Xml.Serialization;
using System.ComponentModel;

namespace Synetors.Controls.Editors.Primitives
{
	/// <summary>
	/// A helper control used in the <see cref="XamPropertyGrid"/> Description Pane for displaying the Add List Entry button used by the List type properties.
	/// </summary>
	[TemplatePart(Name = PropertyGridListEditorControl.AddListEntryButton_PartName, Type = typeof(Button))]
	public class PropertyGridListEditorControl : Control
	{
		#region Constants
		private const string AddListEntryButton_PartName = "PART_AddListEntryButton";
		#endregion //Constants

		#region Fields

		private Button _addListEntryButton;

		#endregion //Fields

		#region Constructor
		static PropertyGridListEditorControl()
		{
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(PropertyGridListEditorControl), new FrameworkPropertyMetadata(typeof(PropertyGridListEditorControl)));
		}

		internal PropertyGridListEditorControl(PropertyGridPropertyItem propertyItem)
		{
			this.PropertyItem = propertyItem;
		}
		#endregion //Constructor

		#region Base class overrides

		#region OnApplyTemplate
		/// <summary>
		/// Called when the <see cref="P:Control.Template"/> changes.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			// The button part is required; a template without it fails at apply time rather than
			// later.
			_addListEntryButton = this.GetTemplateChild(PropertyGridListEditorControl.AddListEntryButton_PartName) as Button;

			if (_addListEntryButton == null)
				throw new InvalidOperationException(PropertyGridUtilities.GetString("LE_MissingTemplatePart", PropertyGridListEditorControl.AddListEntryButton_PartName, typeof(Button).Name, typeof(PropertyGridListEditorControl).Name));
		}
		#endregion //OnApplyTemplate

		#endregion //Base class overrides

		#region Properties
	
		#region AddListEntryButtonStyle

		/// <summary>
		/// Gets the style for <see cref="PropertyGridListEditorControl"/>'s Add List Entry button.
		/// </summary>
		public static readonly ResourceKey AddListEntryButtonStyleKey = new Synetors.Windows.Themes.StaticPropertyResourceKey(typeof(PropertyGridListEditorControl), "AddListEntryButtonStyleKey");

		#endregion //AddListEntryButtonStyle

		#region PropertyItem

		/// <summary>
		/// Read-only so the property item is fixed by the internal constructor and cannot be
		/// replaced from outside or by binding.
		/// </summary>
		internal static readonly DependencyPropertyKey PropertyItemPropertyKey =
			DependencyPropertyUtilities.RegisterReadOnly("PropertyItem", typeof(PropertyGridPropertyItem), typeof(PropertyGridListEditorControl),
				null, null);

		/// <summary>
		/// Identifies the read-only <see cref="P:PropertyGridListEditorControl.PropertyItem"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty PropertyItemProperty = PropertyItemPropertyKey.DependencyProperty;

		/// <summary>
		/// Gets the description pane's property item.
		/// </summary>
		/// <seealso cref="PropertyItemProperty"/>
		public PropertyGridPropertyItem PropertyItem
		{
				// Returns null if the stored value is not a PropertyGridPropertyItem.
				get
				{
					return this.GetValue(PropertyGridListEditorControl.PropertyItemProperty) as PropertyGridPropertyItem;
				}
			private set
			{
				this.SetValue(PropertyGridListEditorControl.PropertyItemPropertyKey, value);
			}
		}

		#endregion //PropertyItem	
    
		#endregion //Properties
	}
}
