/*
 * Base for drop-down editors. Initialize creates a ComboBox whose items come from the subclass's
 * CreateItemsSource and whose SelectedItem is the bound value. The editable flag is fixed at
 * construction and lets users type a value. ResetItemsSource rebuilds the list for an editor that
 * has already been initialized.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows;

namespace Synetors.Controls.Editors.Primitives
{
	internal abstract class PropertyGridComboEditorBase : PropertyGridTypeEditorBase
	{
		#region Member vars

		/// <summary>
		/// False unless the bool constructor sets it; Initialize copies it to ComboBox.IsEditable.
		/// </summary>
		private bool _isEditable;

		#endregion //Member vars

		#region Constructors

		internal PropertyGridComboEditorBase()
		{
		}

		internal PropertyGridComboEditorBase(bool isEditable)
		{
			_isEditable = isEditable;
		}

		#endregion //Constructors	

		#region Base class overrides

		#region Dispose

		public override void Dispose()
		{
			base.Dispose();
		}

		#endregion //Dispose

		#region Initialize

		internal override void Initialize(PropertyGridPropertyItem propertyItem)
		{
			#region Base
			base.Initialize(propertyItem);
			#endregion //Base	

			ComboBox comboBox;

			this.EditorElement = comboBox = new ComboBox();

			comboBox.IsEnabled = !propertyItem.IsReadOnly;

			comboBox.IsEditable = _isEditable;

			// Typed as object because the items are whatever objects CreateItemsSource returns.
			this.NativeEditorType = typeof(object);
			comboBox.ItemsSource = this.CreateItemsSource();

			this.ValueBindingSource = this.EditorElement;
			this.ValueBindingProperty = Selector.SelectedItemProperty;
			// Commits on selection change, and also on focus loss so that a value typed into an
			// editable box is committed.
			this.CommitValueOnLostKeyboardFocus = true;
			this.CommitValueOnLostFocus = true;
			this.CommitValueOnSelectionChanged = true; 
		}

		#endregion //Initialize

		#endregion //Base class overrides

		#region Methods

		#region Abstract

		protected abstract List<object> CreateItemsSource();

		#endregion //Abstract

		#region Internal

		internal void ResetItemsSource()
		{
			(this.EditorElement as ComboBox).ItemsSource = this.CreateItemsSource();
		}

		#endregion //Internal

		#endregion //Methods
	}
}
