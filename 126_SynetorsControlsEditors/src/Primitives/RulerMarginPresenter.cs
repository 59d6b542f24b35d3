using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Automation.Peers;
namespace Synetors.Controls.Editors.Primitives
{
	[TemplatePart(Name = RulerGridName, Type = typeof(Grid))]
	public class RulerMarginPresenter : MarginPresenterBase
	{
		private const string RulerGridName = "RulerGrid";

		/// <summary>
		/// All vertical positions are measured from this fixed 18 pixel height, and tick marks grow
		/// upward from the bottom edge.
		/// </summary>
		private readonly double OVERALL_HEIGHT = 18;
		private readonly double SMALL_TICKMARK_HEIGHT = 5;

		private readonly double MEDIUM_TICKMARK_HEIGHT = 10;
		private readonly double LARGE_TICKMARK_HEIGHT = 15;
		private readonly double CARET_INDICATOR_WIDTH = 5;
		private readonly double TEXTBLOCK_FONTSIZE = 10;

		private Grid _rulerGrid;
		private List<Line> _tickMarkCache;
		private List<TextBlock> _textBlockCache;

		private TextDocumentAppearance _textBlockAppearance;
		private Shape _caretIndicatorElement;


		static RulerMarginPresenter()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(RulerMarginPresenter), new FrameworkPropertyMetadata(typeof(RulerMarginPresenter)));
		}

		internal RulerMarginPresenter(DocumentViewBase documentView, RulerMargin margin)
			: base(documentView, margin)
		{
			this.Height = OVERALL_HEIGHT;

			// Both handlers are detached in OnUnloaded; until then the view and editor keep this
			// presenter alive and keep redrawing it.
			this.DocumentView.LayoutChanged += new EventHandler<DocumentViewLayoutChangedEventArgs>(DocumentView_LayoutChanged);
			this.DocumentView.SyntaxEditor.SelectionChanged += new EventHandler<SyntaxEditorSelectionChangedEventArgs>(SyntaxEditor_SelectionChanged);

			// the appearance used to measure the text blocks uses their font size
			this._textBlockAppearance = new TextDocumentAppearance();
			this._textBlockAppearance.FontSize = this.TEXTBLOCK_FONTSIZE;
		}

		#region Base class overrides

		#region OnApplyTemplate

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			// find UI elements
			_rulerGrid = GetTemplateChild(RulerGridName) as Grid;
			if (_rulerGrid == null)
			{
				throw new InvalidOperationException(SyntaxEditorUtilities.GetString("LE_MissingTemplatePart", RulerGridName, typeof(Grid).Name, typeof(RulerMarginPresenter).Name));
			}

			// release all the cached elements and then we'll update the ruler to recache some
			this.ReleaseCachedElements();
		}

		#endregion // OnApplyTemplate

		#region OnMousePressed
		/// <summary>
		/// Overrides the mouse down behavior for the element
		/// </summary>
		/// <param name="e">The event args</param>
		protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
		{
			EditorDocumentView documentView = this.DocumentView as EditorDocumentView;

			if (documentView != null)
			{
				if (e.ClickCount == 2)
				{
					documentView.MouseHandler.OnMouseDoubleClick(e);
				}
				else
				{
					documentView.Activate();
					documentView.Presenter.Focus();

					Keyboard.Focus(documentView.Presenter);

					documentView.MouseHandler.OnMouseLeftButtonDown(e, true);

					e.Handled = true;
				}
			}
		}

		#endregion // OnMousePressed

		#endregion // Base class overrides

		#region Private Properties

		#region CaretIndicatorElement

		private Shape CaretIndicatorElement
		{
			get
			{
				if (null == this._caretIndicatorElement)
				{
					this._caretIndicatorElement = new Ellipse();
					this._caretIndicatorElement.Width = CARET_INDICATOR_WIDTH;
					this._caretIndicatorElement.Height = CARET_INDICATOR_WIDTH;
					this._caretIndicatorElement.RenderTransform = new TranslateTransform();
					this._caretIndicatorElement.HorizontalAlignment = HorizontalAlignment.Left;
					this._caretIndicatorElement.VerticalAlignment = VerticalAlignment.Top;

					this._caretIndicatorElement.SetValue(AutomationProperties.AutomationIdProperty, "caretPositionIndicator");
				}

				return this._caretIndicatorElement;
			}
		}
		#endregion // CaretIndictorElement

		#region TextBlockCache

		private List<TextBlock> TextBlockCache
		{
			get
			{
				if ( null == this._textBlockCache )
					this._textBlockCache = new List<TextBlock>(10);

				return this._textBlockCache;
			}
		}

		#endregion // TextBlockCache

		#region TickMarkCache
		private List<Line> TickMarkCache
		{
			get
			{
				if ( null == this._tickMarkCache )
					this._tickMarkCache = new List<Line>(70);

				return this._tickMarkCache;
			}
		} 
		#endregion // TickMarkCache

		#endregion // Private Properties

		#region Private Methods

		#region AreClose
		/// <summary>
		/// Verify whether two values are 'essentially' the same.
		/// </summary>
		/// <param name="value1">A value to compare.</param>
		/// <param name="value2">The other value to compare.</param>
		/// <returns>A boolean indicating whether the two values are <b>nearly</b> equal.</returns>
		/// <remarks>
		/// <para class="body">
		/// Floating point math often lacks sufficient precision to make a direct comparison.
		/// This allows comparison of values slightly greater or less than the test value that
		/// are within the tolerance of the double's precision. There is no internal caching
		/// of these values as the double's value in the extremes can be very small.
		/// </para>
		/// </remarks>
		private bool AreClose(double value1, double value2)
		{
			//in case they are Infinities (then epsilon check does not work)
			if (value1 == value2) return true;

			// This computes (|value1| + |value2| + 10.0) * DBL_EPSILON
			double eps = (Math.Abs(value1) + Math.Abs(value2) + 10.0) * 2.220446049250313E-16;
			double delta = value1 - value2;
			return (-eps < delta) && (eps > delta);
		}
		#endregion //AreClose

		#region DocumentView_LayoutChanged
		private void DocumentView_LayoutChanged(object sender, DocumentViewLayoutChangedEventArgs e)
		{
			this.UpdateRuler();
		}
		#endregion // DocumentView_LayoutChanged

		#region GetCachedTextBlockElement
		/// <summary>
		/// Elements are taken from the front, in the child order the cache was filled in. A new one
		/// gets its font size, transform and alignment once; the caller sets the per-update values.
		/// </summary>
		private TextBlock GetCachedTextBlockElement()
		{
			TextBlock textBlock = null;
			List<TextBlock> cache = this.TextBlockCache;

			// if we have a cached element use that before we create a new one
			if (cache.Count > 0)
			{
				textBlock = cache[0];
				cache.RemoveAt(0);
			}
			// create a new element and properly configure it
			else
			{
				textBlock = new TextBlock();

				textBlock.FontSize = this.TEXTBLOCK_FONTSIZE;

				textBlock.RenderTransform = new TranslateTransform();
				textBlock.VerticalAlignment = VerticalAlignment.Top;
				textBlock.Margin = new Thickness(0, 1, 3, 2);
			}

			return textBlock;
		}
		#endregion // GetCachedTextBlockElement
		
		#region GetCachedTickMarkElement
		private Line GetCachedTickMarkElement()
		{
			Line tickMark = null;
			List<Line> tickMarkCache = this.TickMarkCache;

			// if we have a cached element use that before we create a new one
			if (tickMarkCache.Count > 0)
			{
				tickMark = tickMarkCache[0];
				tickMarkCache.RemoveAt(0);
			}
			// create a new element and properly configure it
			else
			{
				tickMark = new Line();
				tickMark.VerticalAlignment = VerticalAlignment.Bottom;
				tickMark.RenderTransform = new TranslateTransform();
			}

			return tickMark;
		}
		#endregion //GetCachedTickMarkElement

		#region OnUnloaded
		/// <summary>
		/// Called when the margin presenter is unloaded.
		/// </summary>
		protected internal override void OnUnloaded()
		{
			this.DocumentView.LayoutChanged -= new EventHandler<DocumentViewLayoutChangedEventArgs>(DocumentView_LayoutChanged);
			this.DocumentView.SyntaxEditor.SelectionChanged -= new EventHandler<SyntaxEditorSelectionChangedEventArgs>(SyntaxEditor_SelectionChanged);

			this.ReleaseCachedElements();
		}
		#endregion // OnUnloaded	

		#region ReleaseCachedElements
		/// <summary>
		/// Cached elements are children of the previous template's grid, and WPF throws when an
		/// element that already has a parent is added to another panel. After a new template they
		/// are dropped and recreated, the caret indicator included.
		/// </summary>
		private void ReleaseCachedElements()
		{
			this._caretIndicatorElement = null;

			this.TickMarkCache.Clear();
			this.TextBlockCache.Clear();
		}
		#endregion // ReleaseCachedElements

		#region SyntaxEditor_SelectionChanged
		/// <summary>
		/// Invoked when the syntax editors selection has changed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SyntaxEditor_SelectionChanged(object sender, SyntaxEditorSelectionChangedEventArgs e)
		{
			this.UpdateRuler();
		} 
		#endregion // SyntaxEditor_SelectionChanged

		#region UpdateRuler

		private void UpdateRuler()
		{
			// Nothing is drawn until the template supplies the grid.
			if (null == this._rulerGrid)
				return;

			DocumentViewBase documentView = this.DocumentView;
			double textAreaWidth = documentView.TextAreaBounds.Width;
			double leftMarginWidth = documentView.GetMarginAreaWidth(EditorDocumentViewMarginLocation.Left);

			XamSyntaxEditor editor = documentView.SyntaxEditor;
			this.Background = editor.RulerMarginBackground;
			this.BorderBrush = editor.RulerMarginBorderBrush;

			// Column width is taken from "B" in the control appearance, so the ruler treats every
			// character as that wide.
			double charWidth = editor.ControlAppearance.GetStringSize("B", true).Width;
			// The truncated column count plus two covers partly visible columns at both edges: 400
			// px of text area with 8 px characters gives 52.
			int visibleCharacterCount = (int)(textAreaWidth / charWidth + 2);
			int charIndex = 0;
			// The scroll offset is walked in whole characters. With 8 px characters and an offset
			// of 20, two full columns are skipped and 4 px of the third are hidden, so drawing
			// starts at charIndex 3 (column 4), 4 px past the left margins.
			double leftover = documentView.HorizontalLineOffset;
			double horizontalOffset = 0.0;

			// determine how many characters are horizontally scrolled
			while (leftover > 0)
			{
				// if the text editor just horizontally scrolled the char width we would
				// need to adjust the offset by that amount
				if (AreClose(leftover, charWidth))
				{
					// An offset within rounding of one character counts as exactly one, so the
					// next column starts flush with no sliver.
					horizontalOffset = 0.0;
					charIndex++;
					break;
				}

				// if the remaining scroll offset is less than a character, the first
				// visible tick mark is shifted right by the rest of that character
				if (leftover < charWidth)
				{
					horizontalOffset = charWidth - leftover;

					if (horizontalOffset <= 0)
						break;

					charIndex++;
					break;
				}

				leftover -= charWidth;
				charIndex++;
			}

			double pixelOffset = leftMarginWidth + horizontalOffset;

			Grid rulerGrid = this._rulerGrid;
			UIElementCollection children = rulerGrid.Children;

			// Labels sit above the small tick band: Y = 18 - 5 - the height of "3" at font size
			// 10.
			double caretIndicatorOffsetY = this._textBlockAppearance.GetStringSize("3", true).Height;

			Shape caretIndicatorElement = this.CaretIndicatorElement;
			// The indicator is hidden on every update, so it shows only when the caret column is
			// among the drawn columns and the view is active.
			caretIndicatorElement.Visibility = System.Windows.Visibility.Hidden;

			for (int i = 0; i < visibleCharacterCount; i++)
			{
				double tickMarkHeight = 0;

				// either each 10th column or column 1 needs to show a text block
				if (charIndex == 0 || (charIndex + 1) % 10 == 0)
				{
					// charIndex is zero-based and labels are one-based: charIndex 0 shows "1", 9
					// shows "10" and 19 shows "20", while charIndex 4 and 14 get medium ticks.
					tickMarkHeight = LARGE_TICKMARK_HEIGHT;
					TextBlock textBlock = GetCachedTextBlockElement();
					textBlock.Text = (charIndex + 1).ToString();
					textBlock.Foreground = editor.RulerMarginTextBrush;
					((TranslateTransform)textBlock.RenderTransform).X = pixelOffset + 2;
					((TranslateTransform)textBlock.RenderTransform).Y = OVERALL_HEIGHT - SMALL_TICKMARK_HEIGHT -
						caretIndicatorOffsetY;

					if (!children.Contains(textBlock))
						children.Add(textBlock);
				}
				// multiple of 5, render medium tick mark
				else if ((charIndex + 1) % 5 == 0)
				{
					tickMarkHeight = MEDIUM_TICKMARK_HEIGHT;
				}
				else
				{
					// render a small tick mark
					tickMarkHeight = SMALL_TICKMARK_HEIGHT;
				}

				bool isCaretCharacter	= false;
				EditorDocumentView docView = documentView as EditorDocumentView;

				if (docView != null)
				{
					// The display column is one-based, so column 1 matches charIndex 0.
					isCaretCharacter = docView.Caret.CharacterDisplayColumn - 1 == charIndex;
				}

				Line tickMark = GetCachedTickMarkElement();
				tickMark.Stroke = editor.RulerMarginTickMarkBrush;
				// A tick runs from 18 minus its height down to 18, so a large tick spans 3 to 18.
				tickMark.Y1 = OVERALL_HEIGHT - tickMarkHeight;
				tickMark.Y2 = OVERALL_HEIGHT;
				((TranslateTransform)tickMark.RenderTransform).X = pixelOffset;

				if (!children.Contains(tickMark))
					children.Add(tickMark);


				if (isCaretCharacter && docView != null && docView.IsActive)
				{
					// X = pixelOffset + charWidth / 2 - 2.5 centres the 5 px dot over the column,
					// and Y = 13 puts it on the bottom edge.
					caretIndicatorElement.Visibility = System.Windows.Visibility.Visible;
					caretIndicatorElement.Fill = editor.RulerMarginCaretPositionHighlightBrush;
					((TranslateTransform)caretIndicatorElement.RenderTransform).X = pixelOffset + charWidth /
						2 - this.CARET_INDICATOR_WIDTH /2;
					((TranslateTransform)caretIndicatorElement.RenderTransform).Y = OVERALL_HEIGHT - this.CARET_INDICATOR_WIDTH;

					if (!children.Contains(caretIndicatorElement))
						children.Add(caretIndicatorElement);
				}

				pixelOffset += charWidth;
				charIndex++;
			}

			// remove any cached items that were not used
			foreach (TextBlock unused in this.TextBlockCache)
			{
				if (children.Contains(unused))
					children.Remove(unused);
			}

			// Both caches are rebuilt from every TextBlock and Line now in the grid, in child
			// order, so the next update reuses them before creating any. The caret indicator is in
			// neither list and stays in the grid.
			this.TextBlockCache.Clear();
			foreach (UIElement possibleText in children)
			{
				if (possibleText is TextBlock)
					this.TextBlockCache.Add(possibleText as TextBlock);
			}

			foreach (Line unused in this.TickMarkCache)
			{
				if (children.Contains(unused))
					children.Remove(unused);
			}

			this.TickMarkCache.Clear();
			foreach (UIElement possibleLine in children)
			{
				if (possibleLine is Line)
					this.TickMarkCache.Add(possibleLine as Line);
			}
		} 

		#endregion // UpdateRuler

		#endregion // Private Methods
	}
}
