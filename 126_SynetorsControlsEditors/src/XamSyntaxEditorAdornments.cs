namespace Synetors.Controls.Editors
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Shapes;
    using Synetors.Documents;
    using System.Windows.Threading;
    using System.Windows.Media;
    

	#region WhitespaceAdornmentGenerator Class

	/// <summary>
	/// WhitespaceAdornmentGenerator creates whitespace indicators on a view.
	/// </summary>
	internal partial class WhitespaceAdornmentGenerator : SyntaxEditorAdornmentGeneratorBase
	{
		DocumentViewBase _documentView;
		AdornmentInfo _adornmentInfo;
		Canvas _adornmentCanvas;
		List<UIElement> _elementCache;
		DispatcherTimer _layoutIdleTimer;
		DocumentViewLayoutChangedEventArgs _lastLayoutChangedEventArgs;
		
		// Tracks whether the adornments have been initialized.
		//
		private bool _adornmentsInitialized;					

		#region OnRefreshAdornments

		/// <summary>
		/// Called when we need to refresh the adornments. In this case, we
		/// want to invalidate the layer itself not just the adornments.
		/// </summary>
		protected internal override void OnRefreshAdornments()
		{
			// With null arguments the small-edit path is skipped, so a refresh goes through the
			// visibility check and the idle timer.
			documentView_LayoutChanged(null, null);
		} 
		#endregion // OnRefreshAdornments

		#region OnTextAreaInitialized

		/// <summary>
		/// Called when the editor has initialized its text area.
		/// </summary>
		protected internal override void OnTextAreaInitialized()
		{
			base.OnTextAreaInitialized();
			this.InitializeAdornments();
		} 
		#endregion // OnTextAreaInitialized

		#region OnUnloaded

		/// <summary>
		/// Called when this adornment generator has been unloaded.
		/// </summary>
		protected internal override void OnUnloaded()
		{
			// Unsubscribe before dropping the view so that later layout events no longer reach
			// this generator.
			_documentView.LayoutChanged -= new EventHandler<DocumentViewLayoutChangedEventArgs>(documentView_LayoutChanged);
			if (_layoutIdleTimer != null)
				_layoutIdleTimer.Stop();
			_documentView = null;

			if (_adornmentsInitialized)
			{
				this.AdornmentLayer.RemoveAdornment(_adornmentInfo);
				_adornmentsInitialized = false;
			}
		} 
		#endregion // OnUnloaded

		#region Properties

		#region ElementCache

		/// <summary>
		/// Holds the marker paths from the last pass so they can be reused instead of reallocated.
		/// </summary>
		private List<UIElement> ElementCache
		{
			get
			{
				if (_elementCache == null)
					_elementCache = new List<UIElement>(30);

				return _elementCache;
			}
		}
		#endregion // ElementCache

		#region LayoutIdleTimer

		private DispatcherTimer LayoutIdleTimer
		{
			get
			{
				if (_layoutIdleTimer == null)
				{
					_layoutIdleTimer = new DispatcherTimer();
					// The redraw happens after 600 ms with no further layout change.
					_layoutIdleTimer.Interval = TimeSpan.FromMilliseconds(600);
					_layoutIdleTimer.Tick += new EventHandler(OnLayoutIdleTimerTick);
				}

				return _layoutIdleTimer;
			}
		} 
		#endregion // LayoutIdleTimer

		#endregion // Properties

		#region Methods

		#region InitializeAdornments

		/// <summary>
		/// Initializes the adornment so that we can show whitespace indicators.
		/// </summary>
		private void InitializeAdornments()
		{
			// Runs only once. Without an adornment layer nothing is created,
			// _adornmentsInitialized stays false, and all later layout events are ignored.
			if (_adornmentsInitialized || null == this.AdornmentLayer)
				return;

			_adornmentCanvas = new Canvas();
            // The canvas takes the text area's size at this moment, or zero if no text area exists
            // yet.
            _adornmentCanvas.Width = _documentView.Presenter.TextArea != null ? _documentView.Presenter.TextArea.ActualWidth : 0;
            _adornmentCanvas.Height = _documentView.Presenter.TextArea != null ? _documentView.Presenter.TextArea.ActualHeight : 0;

            _adornmentInfo = this.AdornmentLayer.AddAdornment(_adornmentCanvas, new Point(0, 0));

			_adornmentsInitialized = true;
		} 
		#endregion // InitializeAdornments

		#region InitializeSpaceMarkerPath

		/// <summary>
		/// Does initialization of the path object to represent a space character.
		/// </summary>
		/// <param name="path">Reference to the path object.</param>
		/// <param name="bounds">Position/size of the path.</param>
		/// <returns>Returns a reference to the newly initialized path object.</returns>
		private Path InitializeSpaceMarkerPath(Path path, Rect bounds)
		{
			EllipseGeometry eg = new EllipseGeometry();
			// The dot is centred in the character cell. A radius of 0.75 gives a 1.5-pixel dot
			// whatever the font size.
			eg.Center = new Point(bounds.Left + (bounds.Width / 2), bounds.Top + (bounds.Height / 2));
			eg.RadiusX = 0.75;
			eg.RadiusY = 0.75;

			path.Data = eg;
			return path;
		} 
		#endregion // InitializeSpaceMarkerPath

		#region InitializeTabMarkerPath

		/// <summary>
		/// Does initialization of the path object to represent a tab character.
		/// </summary>
		/// <param name="path">Reference to the path object.</param>
		/// <param name="bounds">Position/size of the path.</param>
		/// <returns>Returns a reference to the newly initialized path object.</returns>
		private Path InitializeTabMarkerPath(Path path, Rect bounds)
		{
			// Build a collection of geometries that represents the following shape:
			//  I------->
			GeometryGroup gg = new GeometryGroup();

			// Add the main bar of the arrow.
			LineGeometry l = new LineGeometry();
			// The shaft starts 3 px into the cell and ends at its right edge. For a cell from X=0
			// to X=8, the shaft runs 3..8 and the head lines reach back to X=4, 3 px above and
			// below the middle.
			l.StartPoint = new Point(bounds.Left + 3, bounds.Top + (bounds.Height / 2));
			l.EndPoint = new Point(bounds.Right, bounds.Top +(bounds.Height / 2));
			gg.Children.Add(l);
			
			// Top half of the arrow head.
			l = new LineGeometry();
			l.StartPoint = new Point(bounds.Right, bounds.Top + (bounds.Height / 2));
			l.EndPoint = new Point(bounds.Right - 4, bounds.Top + (bounds.Height / 2) - 3);
			gg.Children.Add(l);
			
			// Bottom half of the arrow head.
			l = new LineGeometry();
			l.StartPoint = new Point(bounds.Right, bounds.Top + (bounds.Height / 2));
			l.EndPoint = new Point(bounds.Right - 4, bounds.Top + (bounds.Height / 2) + 3);
			gg.Children.Add(l);

			path.Data = gg;
			return path;
		} 
		#endregion // InitializeTabMarkerPath

		#region documentView_LayoutChanged

		/// <summary>
		/// Called when the layout has changed in the view. Whitespace indicators depend on the layout of the text in the view, so we want to update these indicators when the layout has changed. We can't just react directly to the event because replacing content can cause several layouts to occur so we'll use a dispatch timer to wait for the layout to 'settle' before updating the adornments.
		/// </summary>
		private void documentView_LayoutChanged(object sender, DocumentViewLayoutChangedEventArgs e)
		{
			// Layout events that arrive before initialization or after unload are ignored.
			if (!_adornmentsInitialized)
				return;

			XamSyntaxEditor xamSyntaxEditor = _documentView.SyntaxEditor;

			if (xamSyntaxEditor.WhitespaceIndicatorVisibility != Visibility.Visible)
			{
				if (this.LayoutIdleTimer.IsEnabled)
				{
					this.LayoutIdleTimer.Stop();
					// Dropping the timer means the next access builds a new one with the 600 ms
					// interval and a single Tick handler.
					_layoutIdleTimer = null;
				}

				this.RemoveAdornmentsAndClearCache();
				return;
			}

			// Small edits, with fewer than 5 deleted lines, redraw at once. A null argument (as
			// from OnRefreshAdornments) or a larger deletion waits for the idle timer, so a burst
			// of layouts while content is replaced ends in a single redraw.
			if (e != null && e.DeletedLines.Count() < 5)
			{
				this.ProcessLayoutChanged(e);
				return;
			}

			// Another layout change while the timer is pending restarts it at 100 ms. Each further
			// change keeps postponing the redraw, but each wait is shorter than the first 600 ms.
			if (this.LayoutIdleTimer.IsEnabled)
			{
				this.LayoutIdleTimer.Stop();

				// Shorten the interval so adornments will be added faster.
				this.LayoutIdleTimer.Interval = TimeSpan.FromMilliseconds(100);
				this.LayoutIdleTimer.Start();
				_lastLayoutChangedEventArgs = e;

				return;
			}

			_lastLayoutChangedEventArgs = e;
			this.LayoutIdleTimer.Start();

			// Markers are hidden while waiting because their positions belong to the old layout.
			UIElementCollection existingElements = _adornmentCanvas.Children;
			foreach (UIElement elem in existingElements)
			{
				if (elem.Visibility != Visibility.Collapsed)
					elem.Visibility = Visibility.Collapsed;
			}
		} 
		#endregion // documentView_LayoutChanged

		#region GetPathElement

		/// <summary>
		/// Retrieves a path element based on the current contents of the cache.
		/// </summary>
		/// <param name="elementCache">The element cache.</param>
		/// <param name="fill">The brush used to fill the path.</param>
		/// <param name="stroke">The brush used to stroke the path.</param>
		/// <returns>Path element based on the current contents of the cache.</returns>
		Path GetPathElement(List<UIElement> elementCache, Brush fill, Brush stroke)
		{
			// The cache is used from the front. Brushes are set again on every reuse because the
			// resolved whitespace brush may have changed.
			Path path = null;

			if (elementCache.Count > 0)
			{
				path = elementCache[0] as Path;
				elementCache.RemoveAt(0);
			}
			else
			{
				path = new Path();
			}

			path.Stroke = stroke;
			path.Fill = fill;

			return path;
		} 
		#endregion  // GetPathElement

		#region GetCharBounds

		/// <summary>
		/// Returns the bounding rectangle of the character indexed.
		/// </summary>
		/// <param name="charIndex">The char index of the character.</param>
		/// <param name="viewLine">The view line containing the character.</param>
		/// <param name="snapshotLineInfo"> meta information about the line.</param>
		/// <returns>Returns the bounding rectangle of the character.</returns>
		private Rect GetCharBounds(int charIndex, DocumentViewLine viewLine, SnapshotLineInfo snapshotLineInfo)
		{
			Rect rect = new Rect();

			Point charLoc = viewLine.PointFromCharacterIndex(charIndex);
			rect.X = charLoc.X;
			rect.Y = charLoc.Y;

			Point nextCharLoc;

			// The last character has no successor to measure against, so its right and bottom
			// edges come from the line bounds.
			if (charIndex == snapshotLineInfo.Length - 1)
			{
				nextCharLoc = new Point(viewLine.Bounds.Right, viewLine.Bounds.Bottom);
			}
			else
			{
				nextCharLoc = viewLine.PointFromCharacterIndex(charIndex + 1);
				nextCharLoc.X -= 1; // account for kerning + character width.
				nextCharLoc.Y = viewLine.Bounds.Bottom;
			}

			// The +1 makes the width inclusive. A character at X=10 whose successor starts at 18
			// gets X=17 after the -1 above, so its width is 17-10+1 = 8.
			rect.Width = nextCharLoc.X - charLoc.X + 1;
			rect.Height = nextCharLoc.Y - charLoc.Y + 1;
			return rect;
		} 
		#endregion // GetCharBounds

		#region OnLayoutIdleTimerTick

		private void OnLayoutIdleTimerTick(object sender, EventArgs e)
		{
			this.LayoutIdleTimer.Stop();
			// The timer is discarded after each firing, so the shortened 100 ms interval never
			// carries over to the next burst of changes.
			_layoutIdleTimer = null;

			// The document may have gone away during the wait; nothing is drawn then.
			if (this.DocumentView != null && this.DocumentView.Document != null)
			{
				// Visibility may have been switched off while the timer was running.
				if (_documentView.SyntaxEditor.WhitespaceIndicatorVisibility != Visibility.Visible)
				{
					this.RemoveAdornmentsAndClearCache();
					return;
				}

				this.ProcessLayoutChanged(_lastLayoutChangedEventArgs);
			}
		} 
		#endregion // OnLayoutIdleTimerTick

		#region ProcessLayoutChanged

		private void ProcessLayoutChanged(DocumentViewLayoutChangedEventArgs e)
		{
            XamSyntaxEditor xamSyntaxEditor = _documentView.SyntaxEditor;
			DocumentViewLineCollection documentViewLines = _documentView.VisibleLines;
			Brush brush = xamSyntaxEditor.WhitespaceIndicatorBrushResolved;
			
			UIElementCollection existingElements = _adornmentCanvas.Children;
			List<UIElement> elementCache = this.ElementCache;

			// Children and existingElements are the same collection, so clearing it here means
			// every marker found below is added again. Reused paths come from the cache that the
			// previous pass filled.
			_adornmentCanvas.Children.Clear();

			// Iterate through each visible line, character by character.
			foreach (DocumentViewLine viewLine in documentViewLines)
			{
				SnapshotLineInfo snapshotLineInfo = viewLine.SnapshotLineInfo;
				int lineLength = snapshotLineInfo.Length;

				for (int charIndex = 0; charIndex < lineLength; charIndex++)
				{
					char currentChar = snapshotLineInfo.GetCharacter(charIndex);
					Path pathElement = null;

					// Put a special character in place of a tab to indicate its existance.
					if (currentChar.Equals('\t'))
					{
						Rect charBounds = this.GetCharBounds(charIndex, viewLine, snapshotLineInfo);
						pathElement = InitializeTabMarkerPath(this.GetPathElement(elementCache, brush, brush), charBounds);
						if (!existingElements.Contains(pathElement))
							existingElements.Add(pathElement);
					} // if (character == tab)
					else
					// Put a small 'dot' over the whitespace
					if (currentChar.Equals(' '))
					{
						Rect charBounds = this.GetCharBounds(charIndex, viewLine, snapshotLineInfo);
						pathElement = InitializeSpaceMarkerPath(this.GetPathElement(elementCache, brush, brush), charBounds);
						if (!existingElements.Contains(pathElement))
							_adornmentCanvas.Children.Add(pathElement);
					}

					if (pathElement != null)
					{
						if (pathElement.Visibility != Visibility.Visible)
							pathElement.Visibility = Visibility.Visible;
					}
				} // for(int charIndex = 0; charIndex < lineLength; ...
			}

			// So when we do pull them out of the cache they aren't associated with a layer
			foreach (Path cachedPath in elementCache)
			{
				if (existingElements.Contains(cachedPath))
					existingElements.Remove(cachedPath);
			}

			// The cache is rebuilt from the markers shown in this pass. The next pass reuses that
			// many paths before it allocates new ones.
			elementCache.Clear();
			foreach (UIElement element in existingElements)
			{
				elementCache.Add(element);
			}
		}
		#endregion // ProcessLayoutChanged

		#region RemoveAdornmentsAndClearCache

		private void RemoveAdornmentsAndClearCache()
		{
			// now clear out the existing elements and that
			// they are in the cache
			if (_adornmentCanvas.Children.Count > 0)
				_adornmentCanvas.Children.Clear();

			this.ElementCache.Clear();
		} 
		#endregion // RemoveAdornmentsAndClearCache

		#endregion // Methods
	} 
	#endregion // WhitespaceAdornmentGenerator Class

	#region WhitespaceAdornmentGeneratorProvider Class

	/// <summary>
	/// Creates one whitespace generator for each document view it is given.
	/// </summary>
	internal class WhitespaceAdornmentGeneratorProvider : AdornmentGeneratorProvider
	{
		#region Constructor

		public WhitespaceAdornmentGeneratorProvider()
		{ 
		}
		#endregion // Constructor

		#region CreateAdornmentGenerator

		/// <summary>
		/// Creates an instance of a <see cref="SyntaxEditorAdornmentGeneratorBase"/>. 
		/// </summary>
		/// <param name="documentView">A <see cref="DocumentViewBase"/>.</param>
		/// <returns>A <see cref="SyntaxEditorAdornmentGeneratorBase"/>.</returns>
		public override SyntaxEditorAdornmentGeneratorBase CreateAdornmentGenerator(DocumentViewBase documentView)
		{
			WhitespaceAdornmentGenerator generator = new WhitespaceAdornmentGenerator(documentView);
			return generator;
		}
		#endregion // CreateAdornmentGenerator
	}

	#endregion // WhitespaceAdornmentGeneratorProvider Class
}
