using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using System.Windows.Input;

namespace Synetors.Controls.Grids.Primitives
{
	/// <summary>
	/// Name box control used in the <see cref="XamSpreadsheet"/> formula bar area.
	/// </summary>
	[TemplatePart(Name = PartNameBoxCombo, Type = typeof(ComboBox))]
	public sealed class FormulaBarNameBox : FormulaBarEditorControlBase
	{
		#region Private Members

		private const string PartNameBoxCombo = "NameBoxCombo";

		/// <summary>
		/// Applied as MaxLength on the combo's embedded TextBox.
		/// </summary>
		private const int MAX_CHARS_PER_CELL_NAME = 255;

		internal static readonly DependencyProperty SpreadsheetNameBoxValueProperty =
			DependencyProperty.Register("SpreadsheetNameBoxValue",
			typeof(string),
			typeof(FormulaBarNameBox),
			new FrameworkPropertyMetadata(string.Empty, new PropertyChangedCallback(OnSpreadsheetNameBoxValueChanged)));

		private ComboBox _nameBoxCombo;
		private bool _embeddedTextboxInitializationComplete;

		#endregion

		#region Constructor

		static FormulaBarNameBox()
		{
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(FormulaBarNameBox), new FrameworkPropertyMetadata(typeof(FormulaBarNameBox)));
		}

		/// <summary>
		/// Instantiates a new instance of <see cref="FormulaBarNameBox"/>.
		/// </summary>
		public FormulaBarNameBox()
		{
		}

		#endregion

		#region Base Class Overrides

		/// <summary>
		/// Invoked when the control is initialized.
		/// </summary>
		/// <param name="formulaBarControl">The associated <see cref="FormulaBarControl"/>.</param>
		protected internal override void Initialize(FormulaBarControl formulaBarControl)
		{
			// Unhooks the old combo handlers and bindings before the base class drops its
			// reference to the bar.
			if (null != this.FormulaBarControl)
			{
				this.Disconnect();
			}

			base.Initialize(formulaBarControl);

			if (null != formulaBarControl)
			{
				this.Connect();
			}
		}

		#region MeasureOverride
		/// <summary>
		/// Called to remeasure the control.
		/// </summary>
		/// <param name="constraint">The maximum size that the method can return.</param>
		protected override Size MeasureOverride(Size constraint)
		{
			// The text box used for name box edit scenario will be dynamically rendered during edit mode in
			//  OnMeasureOverride. In order to ensure that when in edit scenario in name box, the MaxLength 
			//  is set on that dynamic editor, we will here determine whether it has been dynamically loaded
			//  yet, and if not, will obtain the TextBox and initialize the max length and context menu information.
			if (false == _embeddedTextboxInitializationComplete)
			{
				// The editable part of the combo may not exist when the template is applied, so
				// the search repeats on each measure until a TextBox is found, then stops.
				TextBox editor = PresentationUtilities.GetVisualDescendant<TextBox>(this);
				if (null != editor)
				{
					editor.MaxLength = FormulaBarNameBox.MAX_CHARS_PER_CELL_NAME;
					// Removes the default TextBox context menu from the name box.
					editor.ContextMenu = null;
					this._embeddedTextboxInitializationComplete = true;
				}
			}

			return base.MeasureOverride(constraint);
		}
		#endregion //MeasureOverride

		#region OnApplyTemplate

		/// <summary>
		/// Called when the <see cref="Control.Template"/> has been applied to the control.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			_nameBoxCombo = this.GetTemplateChild(PartNameBoxCombo) as ComboBox;

			if (null == _nameBoxCombo)
			{
				throw new InvalidOperationException(SpreadsheetUtilities.GetResourceString("LE_MissingTemplatePart"
					, PartNameBoxCombo
					, typeof(ComboBox).Name
					, typeof(FormulaBarNameBox).Name
				));
			}

			// Connect returns early if Initialize has not yet supplied a FormulaBarControl;
			// whichever of the two runs last completes the hookup.
			this.Connect();
		}
		#endregion // OnApplyTemplate

		#region OnKeyDown

		/// <summary>
		/// Invoked when the <see cref="UIElement.KeyDown"/> event is received by the control.
		/// </summary>
		/// <param name="e">Information about the event.</param>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			Key key = PresentationUtilities.GetKey(e);

			switch (key)
			{
				// Set handled for Tab key. Otherwise when the editor for name box
				// is active and we press Tab, the keywork will be called when focus is moved away.
				case Key.Tab:
					{
						e.Handled = true;
						break;
					}
			}

			base.OnKeyDown(e);
		}
 
		#endregion

		#endregion //Base Class Overrides

		#region Properties

		#region Private Properties

		// The is new static callback is to ensure the combobox's text is always kept in sync with the Spreadsheet's NameBoxValue.
		private static void OnSpreadsheetNameBoxValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			FormulaBarNameBox formulaBarNameBox = (FormulaBarNameBox)d;

			// Ignores changes that arrive before the combo exists or while disconnected.
			if (formulaBarNameBox.IsConnected && (null != formulaBarNameBox._nameBoxCombo))
			{
				formulaBarNameBox.InitializeNameBoxComboText();
			}
		}

		/// <summary>
		/// Gets or sets the value of the current cell name.
		/// </summary>
		/// <remarks>
		/// This is an internal property used only by the name box.
		/// </remarks>
		internal string SpreadsheetNameBoxValue
		{
			get
			{
				return (string)this.GetValue(FormulaBarNameBox.SpreadsheetNameBoxValueProperty);
			}
			set
			{
				this.SetValue(FormulaBarNameBox.SpreadsheetNameBoxValueProperty, value);
			}
		}

		#endregion // Private Properties

		#endregion //Properties

		#region Methods

		#region Private Methods

		private void Connect()
		{
			if (null == this.FormulaBarControl ||
				null == _nameBoxCombo)
			{
				return;
			}

			this.SetBinding(
				FormulaBarNameBox.SpreadsheetNameBoxValueProperty,
				new Binding()
				{
					Source = this.SpreadsheetControl,
					Mode = BindingMode.OneWay,
					Path = new PropertyPath("NameBoxValue")
				});

			// The item list comes from the spreadsheet's NameBoxItems. Text search is turned off
			// so typing a name does not auto-select an item.
			_nameBoxCombo.ItemsSource = this.SpreadsheetControl.NameBoxItems;
            _nameBoxCombo.KeyDown += new KeyEventHandler(this.OnNameBoxComboKeyDown);
			_nameBoxCombo.DropDownClosed += new EventHandler(OnNameBoxComboDropDownClosed);
			_nameBoxCombo.IsTextSearchEnabled = false;
		}

		private void Disconnect()
		{
			// Also drops the NameBoxValue binding, so later value changes do not reach this combo.
			BindingOperations.ClearAllBindings(this);

			if (null != _nameBoxCombo)
			{
				_nameBoxCombo.ItemsSource = null;
				_nameBoxCombo.KeyDown -= new KeyEventHandler(this.OnNameBoxComboKeyDown);
				_nameBoxCombo.DropDownClosed -= new EventHandler(OnNameBoxComboDropDownClosed);
			}
		}

		// This method is called when the ComboBox is first created and every time the SpreadSheet.NameBoxValue property changes.
		//
		// This method sets the _nameBoxCombo.Text to the value of the Spreadsheet.NameBoxValue property.
		//
		// Then it unselects the current item if the combobox's text is different than the combobox's
		// selected value.  This ensures that the 'selected item' is always in sync with the NameBoxValue.
		private void InitializeNameBoxComboText()
		{
			if (null != _nameBoxCombo)
			{
				string nameBoxValue = this.SpreadsheetNameBoxValue;

				// Text is set once before the selection check and again after deselecting.
				// Clearing SelectedIndex may reset the text, and the second set restores it.
				_nameBoxCombo.Text = nameBoxValue;
				// when switching between worksheets, deselect item in combo if the text no longer matches with the selected item
				if (false == object.Equals(nameBoxValue, _nameBoxCombo.SelectedValue))
				{
					_nameBoxCombo.SelectedIndex = -1;
					_nameBoxCombo.Text = nameBoxValue; //when previous selected index is -1, ChangingValue is False and Text remains unchanged 
				}
			}
		}

		private void OnNameBoxComboDropDownClosed(object sender, EventArgs e)
		{
			// Closing the drop-down without a selection leaves SelectedValue empty, and nothing is
			// navigated.
			string selectedValue = (string)_nameBoxCombo.SelectedValue;

			// If the user 'Selects'/'Double-Clicks' an item, we must call OnNameBoxValueChanged to navigate to the item.
			//
			// NOTE:  If the user selects an item, that item will no longer be visible in the combo so we cannot
			//        know which Reference the user had selected.  Therefore we will pass As name the Text property of the combo.
			//        This is Okay because the logic in OnNameBoxValueChanged works from the Name to the Item.
			if (false == string.IsNullOrEmpty(selectedValue))
			{
				// A false return means the name could not be applied, so the combo is restored to
				// the spreadsheet's current name.
				if (false == this.SpreadsheetControl.OnNameBoxValueChanged(_nameBoxCombo.Text))
				{
					this.InitializeNameBoxComboText();
				}
			}
		}

		private void OnNameBoxComboKeyDown(object sender, KeyEventArgs e)
		{
			if (false == this.IsConnected)
				return;

			// Only Enter commits typed text. Other keys pass through unhandled.
			if (e.Key == Key.Enter)
			{
				if (false == this.SpreadsheetControl.OnNameBoxValueChanged(_nameBoxCombo.Text))
				{
					this.InitializeNameBoxComboText();
				}

				e.Handled = true;
			}
		}

		#endregion // Private Methods

		#endregion //Methods
	}
}
