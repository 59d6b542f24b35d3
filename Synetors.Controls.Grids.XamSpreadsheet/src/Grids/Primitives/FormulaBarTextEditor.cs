using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

using System.Windows.Data;
using Synetors.Windows;
using System.Windows.Media.TextFormatting;
using System.Globalization;
using System.Windows.Threading;
using Synetors.Documents.Excel;
 
namespace Synetors.Controls.Grids.Primitives
{
	/// <summary>
	/// Control that provides 'formula bar' functionality when editing cells in a <see cref="XamSpreadsheet"/>.
	/// </summary>
	/// <seealso cref="FormulaBarTextEditor"/>
	[TemplatePart(Name = PartFormulaTextBox, Type = typeof(FormulaBarTextEditorControl))]
	[TemplatePart(Name = PartResizeThumb, Type = typeof(Thumb))]
	public sealed class FormulaBarTextEditor : FormulaBarEditorControlBase
	{
		#region Private Members

		private const string PartFormulaTextBox = "FormulaTextBox";
		private const string PartResizeThumb = "ResizeThumb";

		/// <summary>
		/// Expanded line counts are clamped to 2..10. Collapsed always shows 1 line.
		/// </summary>
		private const int DEFAULT_VISIBLE_LINE_COUNT_EXPANDED = 3;
		private const int MIN_VISIBLE_LINE_COUNT_EXPANDED = 2;
		private const int MAX_VISIBLE_LINE_COUNT_EXPANDED = 10;
		private const int VISIBLE_LINE_COUNT_COLLAPSED = 1;
		/// <summary>
		/// Extra height added to the text lines for the text box's border and padding; one
		/// collapsed line is LineHeight + 6.
		/// </summary>
		private const double TEXTBOX_PADDING = 6;

		private FormulaBarTextEditorControl _formulaTextBox;
		private Thumb _resizeThumb;
		private double _lineHeight;
		private int _visibleLineCountWhenExpanded;
		private ToggleButton _expanderButton;
		private bool _ignoreExpanderButtonEvents;
		private double _formulaTextBoxBottomY;
		private int _lineCountAtStartOfResize;
		private bool _expandedStateAtStartOfResize;

		// The purpose of this private property is to allow a controltemplate to expose a visual element for expanding and contracting the editor (i.e., a vertically-scrollable two-line textbox).
		private static readonly DependencyProperty IsExpandedProperty = DependencyPropertyUtilities.Register(
			"IsExpanded",
			typeof(bool),
			typeof(FormulaBarTextEditor),
			KnownBoxes.FalseBox,
			new PropertyChangedCallback(OnIsExpandedChanged));

		#endregion //Private Members

		#region Constructor

		static FormulaBarTextEditor()
		{
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(FormulaBarTextEditor), new FrameworkPropertyMetadata(typeof(FormulaBarTextEditor)));

			// Font changes on the editor invalidate the cached line height.
			Control.FontSizeProperty.OverrideMetadata(typeof(FormulaBarTextEditor), new FrameworkPropertyMetadata(FormulaBarTextEditor.OnFontRelatedPropertyChanged));
            Control.FontFamilyProperty.OverrideMetadata(typeof(FormulaBarTextEditor), new FrameworkPropertyMetadata(FormulaBarTextEditor.OnFontRelatedPropertyChanged));
            Control.FontWeightProperty.OverrideMetadata(typeof(FormulaBarTextEditor), new FrameworkPropertyMetadata(FormulaBarTextEditor.OnFontRelatedPropertyChanged));
			Control.FontStyleProperty.OverrideMetadata(typeof(FormulaBarTextEditor), new FrameworkPropertyMetadata(FormulaBarTextEditor.OnFontRelatedPropertyChanged));
		}

		#endregion

		#region Constructor

		/// <summary>
		/// Instantiates a new instance of <see cref="FormulaBarTextEditor"/>.
		/// </summary>
		public FormulaBarTextEditor()
		{
			// Default of 3 lines, e.g. with a 16px line height, gives 3*16+6 = 54px when expanded.
			this.VisibleLineCountWhenExpanded = DEFAULT_VISIBLE_LINE_COUNT_EXPANDED;
		}

		#endregion

		#region Base Class Overrides

		#region OnApplyTemplate

		/// <summary>
		/// Called when the <see cref="Control.Template"/> has been applied to the control.
		/// </summary>
		public override void OnApplyTemplate()
		{
			// Detaches events from parts of a previous template so handlers do not pile up when
			// the template is reapplied.
			if (null != _resizeThumb)
			{
				_resizeThumb.DragStarted -= new DragStartedEventHandler(OnResizeThumbDragStarted);
				_resizeThumb.DragDelta -= new DragDeltaEventHandler(OnResizeThumbDragDelta);
				_resizeThumb.DragCompleted -= new DragCompletedEventHandler(OnResizeThumbDragCompleted);
			}

			if (null != _expanderButton)
			{
				_expanderButton.Checked -= new RoutedEventHandler(OnExpanderButtonCheckedStateChanged);
				_expanderButton.Unchecked -= new RoutedEventHandler(OnExpanderButtonCheckedStateChanged);
				// Reset so ArrangeOverride finds the button again inside the new template.
				_expanderButton = null;
			}

			base.OnApplyTemplate();

			_formulaTextBox = this.GetTemplateChild(PartFormulaTextBox) as FormulaBarTextEditorControl;

			if (null == _formulaTextBox)
			{
				throw new InvalidOperationException(SpreadsheetUtilities.GetResourceString("LE_MissingTemplatePart"
					, PartFormulaTextBox
					, typeof(FormulaBarTextEditorControl).Name
					, typeof(FormulaBarTextEditor).Name
				));
			}

			_resizeThumb = this.GetTemplateChild(PartResizeThumb) as Thumb;

			if (null == _resizeThumb)
			{
				throw new InvalidOperationException(SpreadsheetUtilities.GetResourceString("LE_MissingTemplatePart"
					, PartResizeThumb
					, typeof(Thumb).Name
					, typeof(FormulaBarTextEditor).Name
				));
			}

			_resizeThumb.DragStarted += new DragStartedEventHandler(OnResizeThumbDragStarted);
			_resizeThumb.DragDelta += new DragDeltaEventHandler(OnResizeThumbDragDelta);
			_resizeThumb.DragCompleted += new DragCompletedEventHandler(OnResizeThumbDragCompleted);

			this.Connect();

			// Sets the initial height; the measured LineHeight needs _formulaTextBox, which exists
			// from this point.
			this.VerifyTextBoxHeight();
		}
		#endregion // OnApplyTemplate

		#region ArrangeOverride
		/// <summary>
		/// Called to re-arrange the control
		/// </summary>
		/// <param name="finalSize">The size actually granted to the control</param>
		/// <returns>The actual size used by the control</returns>
		protected override Size ArrangeOverride(Size finalSize)
		{
			if (null == _expanderButton)
			{
				// The expander is located in the text box's own visuals, which exist only after
				// layout, so the lookup waits for the first arrange.
				_expanderButton = Utilities.GetDescendantFromName(_formulaTextBox, "ExpanderButton") as ToggleButton;

				// ToggleButton is three-state by default. We need this setting changed so that
				// we know whether to collapse our formula selector hightlight thumb or not.
				_expanderButton.IsThreeState = false;
				_expanderButton.Checked += new RoutedEventHandler(OnExpanderButtonCheckedStateChanged);
				_expanderButton.Unchecked += new RoutedEventHandler(OnExpanderButtonCheckedStateChanged);

				// Pushes the current IsExpanded to the button right away, since it may have
				// changed before the button was found.
				VerifyExpanderButtonState();
			}

			return base.ArrangeOverride(finalSize);
		}
		#endregion //ArrangeOverride

		#region Initialize

		/// <summary>
		/// Invoked when the control is initialized.
		/// </summary>
		/// <param name="formulaBarControl">The associated <see cref="FormulaBarControl"/>.</param>
		protected internal override void Initialize(FormulaBarControl formulaBarControl)
		{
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
		#endregion //Initialize

		#endregion //Base Class Overrides

		#region Properties

		#region Private Properties
		private static void OnIsExpandedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			FormulaBarTextEditor formulaTextEditor = (FormulaBarTextEditor)d;

			formulaTextEditor.VerifyExpanderButtonState();
            formulaTextEditor.VerifyTextBoxHeight();
		}

		private bool IsExpanded
		{
			get { return (bool)this.GetValue(IsExpandedProperty); }
			set { this.SetValue(IsExpandedProperty, value); }
		}

        /// <summary>
        /// Measured from "Wg" to cover ascender and descender height in the text box font. Cached
        /// until a font change resets it to 0.
        /// </summary>
        private double LineHeight
        {
            get
            {
				if (0 == _lineHeight)
				{
					// Generate a FormattedText object to help determine the necessary line height.
					FormattedText headerText = new FormattedText(
						"Wg",
						CultureInfo.CurrentCulture, 
						CultureInfo.CurrentCulture.TextInfo.IsRightToLeft ? FlowDirection.RightToLeft : FlowDirection.LeftToRight,
						new Typeface(
						_formulaTextBox.FontFamily,
						_formulaTextBox.FontStyle,
						_formulaTextBox.FontWeight,
						_formulaTextBox.FontStretch),
						_formulaTextBox.FontSize,
						Brushes.White);

					_lineHeight = headerText.Height;
				}

				return _lineHeight;
            }
        }
		
		private double TextBoxSingleLineHeight
		{
			get
			{
				return LineHeight + TEXTBOX_PADDING;
			}
		}

        // This property contains the number of lines that the TextBox control should be able to display without scrolling.
        // The actual height of the TextBox control is dependent upon this number.
        private int VisibleLineCountWhenExpanded
        {
            get
            {
                return _visibleLineCountWhenExpanded;
            }
            set
            {
                // Clamped to 2..10, e.g. 1 becomes 2 and 15 becomes 10.
                int lineCount = Math.Max(MIN_VISIBLE_LINE_COUNT_EXPANDED, value);
                lineCount = Math.Min(MAX_VISIBLE_LINE_COUNT_EXPANDED, lineCount);

                _visibleLineCountWhenExpanded = lineCount;

                this.VerifyTextBoxHeight();
            }
        }

		#endregion // Private Properties

		#endregion //Properties

		#region Methods

		#region Private Members

		private void Connect()
		{
			if (null == this.FormulaBarControl ||
				null == _formulaTextBox)
			{
				return;
			}

			this.SetBinding(
				FormulaBarTextEditor.IsExpandedProperty,
				new Binding()
				{
					Source = this.FormulaBarControl,
					Mode = BindingMode.TwoWay,
					Path = new PropertyPath("IsFormulaEditorExpanded")
				});

			_formulaTextBox.Spreadsheet = this.FormulaBarControl.SpreadsheetControl;
		}

		private void Disconnect()
		{
			if (null != _formulaTextBox)
				_formulaTextBox.Spreadsheet = null;

			BindingOperations.ClearAllBindings(this);
		}

		private void OnExpanderButtonCheckedStateChanged(object sender, RoutedEventArgs e)
		{
			// Set while VerifyExpanderButtonState writes IsChecked, so a programmatic change does
			// not feed back into IsExpanded.
			if (_ignoreExpanderButtonEvents)
				return;

			ToggleButton expanderButton = sender as ToggleButton;

			if (null != expanderButton)
			{
				// IsThreeState is false, so IsChecked always has a value here.
				if (this.IsExpanded != expanderButton.IsChecked.Value)
				{
					this.IsExpanded = expanderButton.IsChecked.Value;
				}
			}
		}

		// The font of the textbox is needed in order to most accurately determine the control's height.
		// The is new static callback is to ensure the _formulaTextBox's Height property is kept in sync with the font properties.
		private static void OnFontRelatedPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			FormulaBarTextEditor formulaTextEditor = sender as FormulaBarTextEditor;

			if (null != formulaTextEditor)
			{
				// Deferred so the new font has reached the inner text box before the line height
				// is measured again.
				formulaTextEditor.Dispatcher.BeginInvoke(new Action(() =>
				{
					// The actual height of the TextBox depends upon how many lines it wants to show when expanded.
					//  This information is located in the editor's VisibleLineCountWhenExpanded property.
					formulaTextEditor._lineHeight = 0;
					formulaTextEditor.VerifyTextBoxHeight();
				}));
			}
		}

		private void OnResizeThumbDragCompleted(object sender, DragCompletedEventArgs e)
		{
			// If a drag collapsed the editor, the expanded line count from before the drag is
			// restored, so expanding again shows the earlier size.
			if (_expandedStateAtStartOfResize && false == IsExpanded)
			{
				// Restore the line count to what was set prior to dragging.
				this.VisibleLineCountWhenExpanded = _lineCountAtStartOfResize;
			}
		}

		private void OnResizeThumbDragDelta(object sender, DragDeltaEventArgs e)
		{
			// Determine how many lines in height have been added/removed by the user during the drag.
			//
			// NOTE:  If the user is still dragging and has scrolled the mouse cursor past the client rectangle
			//		  of the Spreadsheet control then extranneous lines may get added or removed.  This is okay.
			Point mousePosInSpreadsheetClient = Mouse.GetPosition(this.SpreadsheetControl);
			// Distance between the pointer and the text box's bottom at the last line change.
			// Positive means the drag went below it.
			double verticalDeltaFromFormulaTextBoxBottom = mousePosInSpreadsheetClient.Y - _formulaTextBoxBottomY;

			bool userRemovingVisibleLines = verticalDeltaFromFormulaTextBoxBottom < 0;
			// Both operands are truncated to int, so only whole lines count. E.g. a 40px delta
			// with a 16px line is 2 lines, while -10px is 0 and nothing changes.
			int numLinesAddedOrRemoved = (int)verticalDeltaFromFormulaTextBoxBottom / (int)this.LineHeight;

			// Have we gained or lost any visible lines in the control?
			int previousVisibleLineCount = (this.IsExpanded) ? this.VisibleLineCountWhenExpanded : VISIBLE_LINE_COUNT_COLLAPSED;
			// Clamped to 1..10. A result of 1 is handled below as collapsing.
			int newVisibleLineCount = Math.Min(MAX_VISIBLE_LINE_COUNT_EXPANDED, Math.Max(VISIBLE_LINE_COUNT_COLLAPSED, previousVisibleLineCount + numLinesAddedOrRemoved));

			if (newVisibleLineCount == previousVisibleLineCount)
			{
				return;
			}

			if (userRemovingVisibleLines)
			{
				if(false == this.IsExpanded)
				{
					// User is dragging already at smallest size.
					return;
				}
				// A count of 1 while shrinking collapses the editor instead of expanding it to
				// just one line.
				if (newVisibleLineCount < MIN_VISIBLE_LINE_COUNT_EXPANDED)
				{
					// We don't want to end up with a crammed textbox, so if the user is dragging the formulabar to a tiny height, then collapse the formulabar.
					this.IsExpanded = false;
				}
				else
				{
					// Resize the control to the user's desired size.
					this.VisibleLineCountWhenExpanded = newVisibleLineCount;
					this.IsExpanded = true;
				}
			}
			else
			{
				if (newVisibleLineCount > VISIBLE_LINE_COUNT_COLLAPSED)
				{
					this.VisibleLineCountWhenExpanded = newVisibleLineCount;
					this.IsExpanded = true;
				}
				else
				{
					this.IsExpanded = false;
				}
			}

			this.VerifyTextBoxHeight();
			this.VerifyExpanderButtonState();
			// The new bottom becomes the reference point, so the next delta is measured from the
			// resized edge and lines are not counted twice.
			this.SaveFormulaTextBoxBottomY();
		}

		private void OnResizeThumbDragStarted(object sender, DragStartedEventArgs e)
		{
			this.SaveFormulaTextBoxBottomY();

			// Saved so DragCompleted can restore the expanded size if the drag ends collapsed.
			_lineCountAtStartOfResize = this.VisibleLineCountWhenExpanded;
			_expandedStateAtStartOfResize = IsExpanded;
		}

		private void SaveFormulaTextBoxBottomY()
		{
			// Height is NaN until first set, so the one-line height stands in for it.
			double height = !double.IsNaN(_formulaTextBox.Height) ?
				_formulaTextBox.Height :
				this.TextBoxSingleLineHeight;

			_formulaTextBoxBottomY = _formulaTextBox.TranslatePoint(
				new Point(0, height),
				this.SpreadsheetControl).Y;
		}

		private void VerifyExpanderButtonState()
		{
			if (null == _expanderButton)
			{
				return;
			}

			_ignoreExpanderButtonEvents = true;

			// The finally block clears the flag even if setting IsChecked throws, so button clicks
			// are not ignored from then on.
			try
			{
				_expanderButton.IsChecked = IsExpanded;
			}
			finally
			{
				_ignoreExpanderButtonEvents = false;
			}
		}

		private void VerifyTextBoxHeight()
		{
			if (null == _formulaTextBox)
			{
				return;
			}

			if (false == IsExpanded)
			{
				_formulaTextBox.Height = TextBoxSingleLineHeight;
			}
			else
			{
				double height = this.VisibleLineCountWhenExpanded * this.LineHeight + TEXTBOX_PADDING;

				// Only writes when the height differs, to avoid an extra layout pass.
				if (_formulaTextBox.Height != height)
				{
					_formulaTextBox.Height = height;
				}
			}
		}

		#endregion // Private Methods

		#endregion //Methods
	}
}
