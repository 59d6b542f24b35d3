using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Automation.Peers;
using System.Windows.Data;
using System.Windows.Input;

using Synetors.AutomationPeers;


namespace Synetors.Controls.Grids.Primitives
{
	/// <summary>
	/// Represents the control that is used to display the 'formula bar', the portion of the <see cref="XamSpreadsheet"/> that displays information relating to the active cell.
	/// </summary>
	[TemplatePart(Name = PartFormulaBarNameBox, Type = typeof(FormulaBarNameBox))]
	[TemplatePart(Name = PartFormulaBarTextEditor, Type = typeof(FormulaBarTextEditor))]
	[TemplatePart(Name = PartFormulaBarNameBoxSplitter, Type = typeof(GridSplitter))]
	public class FormulaBarControl : Control
	{
		#region Private Members

		/// <summary>
		/// Template part names must match the x:Name values in the control template;
		/// OnApplyTemplate throws if the name box or text editor part is missing.
		/// </summary>
		private const string PartFormulaBarNameBox = "FormulaBarNameBox";
		private const string PartFormulaBarTextEditor = "FormulaBarTextEditor";
		private const string PartFormulaBarNameBoxSplitter = "FormulaBarNameBoxSplitter";

		/// <summary>
		/// Shared with FormulaBarTextEditor through a two-way binding, so expanding from either
		/// side keeps both in sync.
		/// </summary>
		internal static readonly DependencyProperty IsFormulaEditorExpandedProperty = DependencyPropertyUtilities.Register(
			"IsFormulaEditorExpanded",
			typeof(bool),
			typeof(FormulaBarControl),
			KnownBoxes.FalseBox);

		private static readonly DependencyPropertyKey IsInEditModePropertyKey = DependencyPropertyUtilities.RegisterReadOnly(
			"IsInEditMode",
			typeof(bool),
			typeof(FormulaBarControl),
			KnownBoxes.FalseBox);

		public static readonly DependencyProperty IsInEditModeProperty = IsInEditModePropertyKey.DependencyProperty;

		/// <summary>
		/// Stored as a GridLength so a template column can bind to it directly. Only absolute
		/// widths are pushed back to the spreadsheet; Auto or star values stay local.
		/// </summary>
		public static readonly DependencyProperty NameBoxWidthProperty = DependencyProperty.Register(
			"NameBoxWidth", typeof(GridLength), typeof(FormulaBarControl), new FrameworkPropertyMetadata(new GridLength(125.0), delegate(DependencyObject o, DependencyPropertyChangedEventArgs e)
			{
				FormulaBarControl formulaBarControl = (FormulaBarControl)o;

				GridLength gridLength = (GridLength)e.NewValue;

				// During OnApplyTemplate or after a disconnect there is no spreadsheet yet, so the
				// change stays local and is read back later by InitializeNameBoxWidth.
				if (null != formulaBarControl._spreadsheetControl &&
					gridLength.IsAbsolute)
				{
					// SetCurrentValue keeps any binding or local value on the spreadsheet
					// property, so a splitter drag does not replace it.
					DependencyPropertyUtilities.SetCurrentValue(formulaBarControl._spreadsheetControl, XamSpreadsheet.NameBoxWidthProperty, gridLength.Value);
				}
			}));

		// The purpose of this property is to keep in sync the FormulaBarControl.IsInEditMode property with the XamSpreadsheet.CellEditMode property.
		private static readonly DependencyProperty CellEditModeProperty = DependencyPropertyUtilities.Register(
			"CellEditMode",
			typeof(SpreadsheetCellEditMode),
			typeof(FormulaBarControl),
			SpreadsheetCellEditMode.NotInEditMode,
			new PropertyChangedCallback(OnCellEditModeChanged));

		private FormulaBarNameBox _formulaBarNameBox;
		private FormulaBarTextEditor _formulaBarTextEditor;
		private GridSplitter _nameBoxSplitter;
		private XamSpreadsheet _spreadsheetControl;

		#endregion

		#region Constructor

		static FormulaBarControl()
		{
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(FormulaBarControl), new FrameworkPropertyMetadata(typeof(FormulaBarControl)));
		}

		/// <summary>
		/// Creates a new instance of the <see cref="FormulaBarControl"/> class.
		/// </summary>
		public FormulaBarControl()
		{
		}

		#endregion 

		#region Base Class Overrides

		#region OnApplyTemplate

		/// <summary>
		/// Called when the <see cref="Control.Template"/> has been applied to the control.
		/// </summary>
		public override void OnApplyTemplate()
		{
			// Detaches the parts of an earlier template before the new ones are looked up, so no
			// two parts stay connected to this bar at once.
			if (null != _formulaBarNameBox)
			{
				_formulaBarNameBox.Initialize(null);
			}

			if (null != _formulaBarTextEditor)
			{
				_formulaBarTextEditor.Initialize(null);
			}

			// Fetching template children has to come after base.OnApplyTemplate.
			base.OnApplyTemplate();

			_formulaBarNameBox = this.GetTemplateChild(PartFormulaBarNameBox) as FormulaBarNameBox;

			if (null == _formulaBarNameBox)
			{
				throw new InvalidOperationException(SpreadsheetUtilities.GetResourceString("LE_MissingTemplatePart"
					, PartFormulaBarNameBox
					, typeof(FormulaBarNameBox).Name
					, typeof(FormulaBarControl).Name
				));
			}

			_formulaBarNameBox.Initialize(this);

			_formulaBarTextEditor = this.GetTemplateChild(PartFormulaBarTextEditor) as FormulaBarTextEditor;

			if (null == _formulaBarTextEditor)
			{
				throw new InvalidOperationException(SpreadsheetUtilities.GetResourceString("LE_MissingTemplatePart"
					, PartFormulaBarTextEditor
					, typeof(FormulaBarTextEditor).Name
					, typeof(FormulaBarControl).Name
				));
			}

			_formulaBarTextEditor.Initialize(this);

			// Unsubscribes from the previous splitter so that reapplying the template never leaves
			// two double-click handlers attached.
			if (null != _nameBoxSplitter)
				_nameBoxSplitter.MouseDoubleClick -= new MouseButtonEventHandler(this.OnNameBoxSplitterDoubleClick);

			// The splitter is optional; without it the name box width cannot be reset by
			// double-clicking.
			_nameBoxSplitter = this.GetTemplateChild(PartFormulaBarNameBoxSplitter) as GridSplitter;

			if (null != _nameBoxSplitter)
				_nameBoxSplitter.MouseDoubleClick += new MouseButtonEventHandler(this.OnNameBoxSplitterDoubleClick);
		}
		#endregion //OnApplyTemplate

		#region OnCreateAutomationPeer


		/// <summary>
		/// Returns a class that should be used by automation infrastructure to expose an automation peer for this control.
		/// </summary>
		/// <returns>Instance of FormulaBarControlAutomationPeer class.</returns>
		protected override AutomationPeer OnCreateAutomationPeer()
		{
			return new FormulaBarControlAutomationPeer(this);
		}

		#endregion //OnCreateAutomationPeer

		#endregion //Base Class Overrides

		#region Properties

		#region Public Properties

		#region IsFormulaEditorExpanded

		/// <summary>
		/// Gets or sets whether the formula editor is 'expanded'.
		/// </summary>
		/// <seealso cref="IsFormulaEditorExpandedProperty"/>
		public bool IsFormulaEditorExpanded
		{
			get { return (bool)this.GetValue(IsFormulaEditorExpandedProperty); }
			set { this.SetValue(IsFormulaEditorExpandedProperty, value); }
		}

		#endregion // IsFormulaEditorExpanded

		#region IsInEditMode

		/// <summary>
		/// Gets whether the spreadsheet is in cell edit mode.
		/// </summary>
		/// <seealso cref="IsInEditModeProperty"/>
		/// <seealso cref="XamSpreadsheet.IsInEditMode"/>
		public bool IsInEditMode
		{
			get { return (bool)this.GetValue(FormulaBarControl.IsInEditModeProperty); }
			private set { this.SetValue(FormulaBarControl.IsInEditModePropertyKey, value); }
		}

		#endregion // IsInEditMode

		#region NameBoxWidth

		/// <summary>
		/// Gets or sets the width of the name box.
		/// </summary>
		/// <exception cref="ArgumentException">The value assigned to the property is less than zero.</exception>
		/// <seealso cref="NameBoxWidthProperty"/>
		public double NameBoxWidth
		{
			// Only the numeric part is returned, so the unit type of a non-absolute GridLength is
			// lost.
			get { return ((GridLength)this.GetValue(FormulaBarControl.NameBoxWidthProperty)).Value; }
			set { this.SetValue(FormulaBarControl.NameBoxWidthProperty, new GridLength(value)); }
		}

		#endregion //NameBoxWidth

		#region SpreadsheetControl

		/// <summary>
		/// Gets the associated <see cref="XamSpreadsheet"/>.
		/// </summary>
		public XamSpreadsheet SpreadsheetControl
		{
			get { return _spreadsheetControl; }
		}
		#endregion // SpreadsheetControl

		#endregion // Public Properties

		#region Internal/Private Properties

		/// <summary>
		/// Any edit mode other than NotInEditMode counts as editing.
		/// </summary>
		private static void OnCellEditModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			FormulaBarControl formulaBarControl = (FormulaBarControl)d;

			formulaBarControl.IsInEditMode =
				SpreadsheetCellEditMode.NotInEditMode != (SpreadsheetCellEditMode)e.NewValue;
		}

		private SpreadsheetCellEditMode CellEditMode
		{
			get { return (SpreadsheetCellEditMode)this.GetValue(FormulaBarControl.CellEditModeProperty); }
			set { this.SetValue(FormulaBarControl.CellEditModeProperty, value); }
		}


		private bool IsConnected
		{
			get
			{
				return null != _spreadsheetControl;
			}
		}

		#endregion // Internal/Private Properties

		#endregion //Properties

		#region Methods

		#region Internal/Private Methods

		/// <summary>
		/// Passing null disconnects the bar. That clears every binding on this control, including
		/// the CellEditMode sync.
		/// </summary>
		internal void Initialize(XamSpreadsheet spreadsheetControl)
		{
			_spreadsheetControl = spreadsheetControl;

			if (null == spreadsheetControl)
			{
				BindingOperations.ClearAllBindings(this);
				return;
			}

			// The width has to be pulled from the spreadsheet before the binding below exists,
			// otherwise the 125 default would persist.
			InitializeNameBoxWidth();

			// One-way binding: the bar follows the spreadsheet's edit mode and never writes it
			// back.
			Binding binding = new Binding();
			binding.Source = this.SpreadsheetControl;
			binding.Mode = BindingMode.OneWay;
			binding.Path = new PropertyPath("CellEditMode");

			this.SetBinding(
				FormulaBarControl.CellEditModeProperty,
				binding);
		}

		internal void InitializeNameBoxWidth()
		{
			if (null != _spreadsheetControl)
			{
				DependencyPropertyUtilities.SetCurrentValue(this, FormulaBarControl.NameBoxWidthProperty, new GridLength(_spreadsheetControl.NameBoxWidth));
			}
		}

		/// <summary>
		/// Handled is set to whatever the command returns, so the double-click keeps routing if the
		/// reset is not carried out.
		/// </summary>
		private void OnNameBoxSplitterDoubleClick(object sender, MouseButtonEventArgs e)
		{
			if (null != _spreadsheetControl)
			{
				e.Handled = _spreadsheetControl.ExecuteCommand(
					SpreadsheetCommandType.ResetNameBoxWidth,
					null,
					sender as FrameworkElement);
			}
		}

		#endregion //Internal/Private Methods

		#endregion //Methods
	}

	/// <summary>
	/// Base class for formula bar editor controls.
	/// </summary>
	public abstract class FormulaBarEditorControlBase : Control
	{

		private FormulaBarControl _formulaBarControl;
		private XamSpreadsheet _spreadsheetControl;

		/// <summary>
		/// Creates an instance of <see cref="FormulaBarEditorControlBase"/>.
		/// </summary>
		internal FormulaBarEditorControlBase()
		{
		}

		/// <summary>
		/// Gets the associated <see cref="FormulaBarControl"/>.
		/// </summary>
		protected FormulaBarControl FormulaBarControl
		{
			get { return _formulaBarControl; }
		}

		/// <summary>
		/// Gets the associated <see cref="XamSpreadsheet"/>.
		/// </summary>
		protected XamSpreadsheet SpreadsheetControl
		{
			get { return _spreadsheetControl; }
		}

		internal bool IsConnected
		{
			get
			{
				return null != _formulaBarControl &&
					   null != _spreadsheetControl;
			}
		}

		/// <summary>
		/// Invoked when the control is initialized.
		/// </summary>
		/// <param name="formulaBarControl">The associated <see cref="FormulaBarControl"/>.</param>
		protected internal virtual void Initialize(FormulaBarControl formulaBarControl)
		{
			// Calling again with the same control and spreadsheet does nothing, so repeated Initialize calls are
			// cheap.
			if (_formulaBarControl == formulaBarControl &&
				(null == formulaBarControl || _spreadsheetControl == formulaBarControl.SpreadsheetControl))
			{
				return;
			}

			// The spreadsheet is captured once from the bar. If the bar is later connected to
			// another spreadsheet, this editor must be initialized again to pick it up.
			if (null != _formulaBarControl)
			{
				_formulaBarControl = null;
				_spreadsheetControl = null;
			}

			if (null != formulaBarControl)
			{
				_formulaBarControl = formulaBarControl;
				_spreadsheetControl = formulaBarControl.SpreadsheetControl;
			}
		}
	}
}
