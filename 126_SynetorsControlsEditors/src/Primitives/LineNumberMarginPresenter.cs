/*
 * Draws a right-aligned line number beside each visible line of the document view, inside the
 * template's grid, and forwards clicks in the margin to the view's mouse handler. The constructor
 * subscribes to the view's LayoutChanged event and OnUnloaded unsubscribes. Each layout change
 * repositions the number blocks, reusing the blocks shown by the previous pass through
 * ElementCache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Media;

namespace Synetors.Controls.Editors.Primitives
{
	[TemplatePart(Name = LineNumberGridName, Type = typeof(Grid))]
	public class LineNumberMarginPresenter : MarginPresenterBase
	{
		private const string LineNumberGridName = "LineNumberGrid";

		private Grid _lineNumberGrid;
		private List<UIElement> _elementCache;
		
		static LineNumberMarginPresenter()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(LineNumberMarginPresenter), new FrameworkPropertyMetadata(typeof(LineNumberMarginPresenter)));
		}

		internal LineNumberMarginPresenter(DocumentViewBase documentView, MarginBase Margin)
			: base(documentView, Margin)
		{
		
			this.DocumentView.LayoutChanged += new EventHandler<DocumentViewLayoutChangedEventArgs>(DocumentView_LayoutChanged);
		}

		#region Base class overrides

		#region OnApplyTemplate

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			// find UI elements
			_lineNumberGrid = GetTemplateChild(LineNumberGridName) as Grid;
			// Without the named grid the margin has nowhere to place numbers, so a template
			// lacking it fails immediately.
			if (_lineNumberGrid == null) 
			{
				throw new InvalidOperationException(SyntaxEditorUtilities.GetString("LE_MissingTemplatePart", LineNumberGridName, typeof(Grid).Name, typeof(LineNumberMarginPresenter).Name));
			}
		}

		#endregion // OnApplyTemplate

		#region OnMouseLeftButtonDown
		/// <summary>
		/// Called before the MouseLeftButtonDown event occurs.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
		{
			EditorDocumentView documentView = this.DocumentView as EditorDocumentView;

			if (documentView != null)
			{
				// A double click goes straight to the mouse handler and leaves the event
				// unhandled. A single click first activates the view and gives keyboard focus to
				// its presenter, so caret movement from the margin lands in the editor.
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

		#endregion // OnMouseLeftButtonDown

		#endregion // Base class overrides

		#region Internal Method

		/// <summary>
		/// Called when the margin presenter is unloaded.
		/// </summary>
		protected internal override void OnUnloaded()
		{
			base.OnUnloaded();
			this.DocumentView.LayoutChanged -= new EventHandler<DocumentViewLayoutChangedEventArgs>(DocumentView_LayoutChanged);
		}

		#endregion // Internal Method

		#region Private Methods

		#region ElementCache
		private List<UIElement> ElementCache
		{
			get
			{
				// Created on first use; 30 is only the starting capacity, not a limit on visible
				// lines.
				if ( null == _elementCache )
				{
					_elementCache = new List<UIElement>(30);
				}
				return _elementCache;
			}
		} 
		#endregion // ElementCache

		#region DocumentView_LayoutChanged

		private void DocumentView_LayoutChanged(object sender, DocumentViewLayoutChangedEventArgs e)
		{
			// While hidden or before the template is applied, nothing is laid out and the cache
			// keeps the previous pass's blocks.
			if (this.Visibility != Visibility.Visible || _lineNumberGrid == null)
				return;

			DocumentViewLineCollection lines = this.DocumentView.VisibleLines;
			XamSyntaxEditor editor = this.DocumentView.SyntaxEditor;

			List<UIElement> cache = this.ElementCache;
			UIElementCollection children = _lineNumberGrid.Children;

			// The grid is at least as wide as a seven-character digit string in the margin's
			// appearance.
			double minWidth = editor.LineNumberMarginAppearance.GetStringSize("9999999").Width;

			_lineNumberGrid.MinWidth = minWidth;

			_lineNumberGrid.Background = editor.LineNumberMarginBackground;

			foreach (DocumentViewLine line in lines)
			{
				TextBlock block;

				// if we have a cached element use that before we create a new one
				if (cache.Count > 0)
				{
					block = cache[0] as TextBlock;
					cache.RemoveAt(0);
				}
				// create a new element and properly configure it
				else
				{
					block = new TextBlock();
					// Later code casts this transform back to TranslateTransform and sets its Y to
					// the line's top, so reused blocks must keep this type.
					block.RenderTransform = new TranslateTransform();
					block.VerticalAlignment = VerticalAlignment.Top;
					block.Margin = new Thickness(0, 1, 3, 2);
				}

				block.TextAlignment = TextAlignment.Right;
				block.FontFamily = editor.LineNumberMarginFontFamily != null
					? editor.LineNumberMarginFontFamily
					: editor.FontFamily;
				block.FontSize = editor.FontSize;
				block.FontStyle = editor.LineNumberMarginFontStyle;
				block.FontWeight = editor.LineNumberMarginFontWeight;
				block.Foreground = editor.LineNumberMarginForeground;
				block.Text = line.SnapshotLineInfo.LineNumber.ToString();

				((TranslateTransform)block.RenderTransform).Y = line.Bounds.Top;

				// Reused blocks are already in the grid; the check keeps them from being added
				// twice.
				if (!children.Contains(block))
				{
					children.Add(block);
				}
			}

			// remove the cached elements that were not used
			foreach (TextBlock unused in cache)
			{
				if (children.Contains(unused))
					children.Remove(unused);
			}

			// Rebuilt from every grid child, so the next pass reuses exactly the blocks now on
			// screen.
			this.ElementCache.Clear();

			foreach (UIElement child in children)
				this.ElementCache.Add(child);
		}

		#endregion // DocumentView_LayoutChanged

		#endregion // Private Methods
	}	
}
