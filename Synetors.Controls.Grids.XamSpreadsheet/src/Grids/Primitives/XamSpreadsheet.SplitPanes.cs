using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Synetors.Controls.Primitives;

namespace Synetors.Controls.Grids.Primitives
{
	#region SpreadsheetPaneSplitter

	/// <summary>
	/// Represents the splitter that is used to split the worksheet into multiple panes.
	/// </summary>
	[TemplateVisualState(Name = "Vertical", GroupName = "OrientationStates")]
	[TemplateVisualState(Name = "Horizontal", GroupName = "OrientationStates")]
	public class SpreadsheetPaneSplitter : Control
	{
		#region Private members

		/// <summary>
		/// Shows the custom cursor template for this element; it is hidden on mouse leave and when
		/// a drag starts.
		/// </summary>
		private Synetors.Controls.Primitives.CustomCursorHelper _cursorHelper;
		/// <summary>
		/// Area, in this element's coordinates, where the crossing of both splitters lies. While
		/// set, the cursor depends on the mouse position.
		/// </summary>
		private Rect? _intersectionRect;
		/// <summary>
		/// Last cursor chosen. Drag and double click read it to decide whether both directions are
		/// affected.
		/// </summary>
		private SpreadsheetCursor _currentCursor;
		private MouseHelper _mouseHelper;
		/// <summary>
		/// Set only while this element holds mouse capture after a single press. EndMouseCapture
		/// relies on that.
		/// </summary>
		private Point? _mouseDownPoint;
		/// <summary>
		/// Starts the drag after 500 ms if the mouse is held still. Non-null means a press is
		/// waiting to become a drag.
		/// </summary>
		private TimedOperation _dragStartTimer;
		#endregion //Private members

		#region Constructor
		
		/// <summary>
		/// Registers the dependency properties. PaneAfter and PaneBefore are read-only, so only
		/// code holding the keys can set them.
		/// </summary>
		static SpreadsheetPaneSplitter( )
		{
			
			// register properties
			OrientationProperty = DependencyPropertyUtilities.Register( "Orientation", typeof( Orientation ), typeof( SpreadsheetPaneSplitter ),
				DependencyPropertyUtilities.CreateMetadata( KnownBoxes.OrientationVerticalBox, new PropertyChangedCallback( OnOrientationChanged ) ) );

			PaneAfterPropertyKey = DependencyPropertyUtilities.RegisterReadOnly( "PaneAfter", typeof( SpreadsheetScrollRegion ), typeof( SpreadsheetPaneSplitter ),
				null, null );
			PaneAfterProperty = PaneAfterPropertyKey.DependencyProperty;

			PaneBeforePropertyKey = DependencyPropertyUtilities.RegisterReadOnly( "PaneBefore", typeof( SpreadsheetScrollRegion ), typeof( SpreadsheetPaneSplitter ),
				null, null );
			PaneBeforeProperty = PaneBeforePropertyKey.DependencyProperty;

			DefaultStyleKeyProperty.OverrideMetadata(typeof(SpreadsheetPaneSplitter), new FrameworkPropertyMetadata(typeof(SpreadsheetPaneSplitter)));
			// An empty focus visual style keeps a focus rectangle from being drawn around the
			// splitter.
			FocusVisualStyleProperty.OverrideMetadata(typeof(SpreadsheetPaneSplitter), new FrameworkPropertyMetadata(SpreadsheetUtilities.CreateEmptyStyle()));
		}

		/// <summary>
		/// Creates a new <see cref="SpreadsheetPaneSplitter"/>
		/// </summary>
		public SpreadsheetPaneSplitter()
			: base() 
		{
			// The cursor helper must exist before VerifyCursor runs, because VerifyCursor
			// configures it.
			_cursorHelper = new CustomCursorHelper(this, false);
			this.VerifyCursor();

			_mouseHelper = new MouseHelper(this);
		}
		
		#endregion //Constructor

		#region Overrides

		/// <summary>
		/// Called when the template is applied.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			// No transitions here; the template has only just been applied.
			EnsureVisualStates( false );
		}

		/// <summary>
		/// Invoked when the element loses mouse capture.
		/// </summary>
		protected override void OnLostMouseCapture( MouseEventArgs e )
		{
			base.OnLostMouseCapture( e );

			// Losing capture for any reason ends the pending press. Clearing this also keeps a
			// later button-up from releasing capture again.
			_mouseDownPoint = null;
			this.CancelDragTimer();
		}

		/// <summary>
		/// Invoked when the mouse enters the element.
		/// </summary>
		protected override void OnMouseEnter( MouseEventArgs e )
		{
			// the DRT doesn't indicate how the cursor is determined. both 
			// initial and resize panes use the cursor if the mouse is over
			// the scrollbar width. we need to use the intersect rect which
			// represents the area where the splitter can be dragged from - 
			// the scrollbar width even if visible is only part of that
			if ( _intersectionRect != null )
				this.VerifyCursor( e.GetPosition( this ) );

			// Runs after VerifyCursor so the helper shows the cursor just chosen.
			_cursorHelper.ProcessMouseMove( e );
			base.OnMouseEnter( e );
		}

		/// <summary>
		/// Invoked when the mouse leaves the element.
		/// </summary>
		protected override void OnMouseLeave( MouseEventArgs e )
		{
			_cursorHelper.HideTemplate();
			base.OnMouseLeave( e );
		}

		/// <summary>
		/// Invoked when the mouse left button is pressed.
		/// </summary>
		protected override void OnMouseLeftButtonDown( MouseButtonEventArgs e )
		{
			// we want to make sure if you're dragging on the splitter itself and
			// the drag timer starts, that we stop waiting on it since this means the
			// splitter really was dragged
			this.CancelDragTimer();

			if ( _mouseHelper.OnMouseLeftButtonDown( e, true ) )
			{
				// Every press the helper accepts is handled here, including double clicks.
				e.Handled = true;

				// never able to do just a mouse down.
				_mouseDownPoint = null;

				XamSpreadsheet sheet = PresentationUtilities.GetVisualAncestor<XamSpreadsheet>( this, null, null );
				if ( sheet != null )
				{
					// A double click collapses the split instead of starting a drag. The
					// intersection cursor makes it affect both directions.
					if ( _mouseHelper.ClickCount == 2 )
					{
						// Ensure that we don't maintain mouse capture after a double click.
						this.ReleaseMouseCapture( );

						bool isDoubleClickForVertical, isDoubleClickForHorizontal;

						isDoubleClickForHorizontal = this.Orientation == Orientation.Horizontal || this._currentCursor == SpreadsheetCursor.ResizePaneSplitIntersection;
						isDoubleClickForVertical = this.Orientation == Orientation.Vertical || this._currentCursor == SpreadsheetCursor.ResizePaneSplitIntersection;

						// this is a double click - collapse it as appropriate
						sheet.OnDoubleClickSplitter( isDoubleClickForHorizontal, isDoubleClickForVertical );
					}
					else
					{
						// A drag may begin only after any cell edit has been committed or
						// cancelled. If that fails, the press is ignored.
						if ( sheet == null || sheet.TryExitEditMode( true ) )
						{
							ModifierKeys modifierKeys = PresentationUtilities.GetCurrentModifierKeys( e );

							_mouseDownPoint = e.GetPosition( this );

							// if we can't capture the mouse, just ignore this mousedown
							if (this.CaptureMouse() == false)
								_mouseDownPoint = null;
							else
								_dragStartTimer = new TimedOperation(this.OnStartDragTimeout, 500);
						}

						e.Handled = true;
					}
				}
			}
			
			base.OnMouseLeftButtonDown( e );
		}

		/// <summary>
		/// Invoked when the mouse left button is released.
		/// </summary>
		protected override void OnMouseLeftButtonUp( MouseButtonEventArgs e )
		{
			this.EndMouseCapture();
			base.OnMouseLeftButtonUp( e );
		}

		/// <summary>
		/// Invoked when the mouse moves.
		/// </summary>
		protected override void OnMouseMove( MouseEventArgs e )
		{
			if ( _intersectionRect != null )
				this.VerifyCursor( e.GetPosition( this ) );

			_cursorHelper.ProcessMouseMove( e );

			// Only while a press is waiting for its drag to begin.
			if ( _dragStartTimer != null && _mouseDownPoint != null)
			{
				Point pt = e.GetPosition( this );
				Point mouseDown = _mouseDownPoint.Value;

				// if the position changed
				if ( Math.Abs( pt.X - mouseDown.X ) > 16d ||
					 Math.Abs( pt.Y - mouseDown.Y ) > 16d )
				{
					this.StartDrag();
				}

				e.Handled = true;
			}

                base.OnMouseMove(e);
		}

		#endregion //Overrides

		#region Properties

		#region Private Properties

		#region IntersectionRect

		internal Rect? IntersectionRect
		{
			get
			{
				return this._intersectionRect;
			}
			set
			{
				Nullable<Rect> newValue = value;
				Nullable<Rect> currentValue = this._intersectionRect;

				// A nullable comparison already covers both null and value changes. Only clearing
				// the rect forces a cursor refresh; a new rect is applied on the next mouse move.
				if (newValue != currentValue ||
                    (newValue != null && (newValue.Value != currentValue.Value)))
				{
					this._intersectionRect = value;
					if (value == null)
						this.VerifyCursor();
				}
			}
		}

		#endregion //IntersectionRect

		#endregion //Private Properties

		#region Public Properties

		#region Orientation

		/// <summary>
		/// Identifies the <see cref="Orientation"/> dependency property
		/// </summary>
		/// <seealso cref="Orientation"/>
		public static readonly DependencyProperty OrientationProperty;

		private static void OnOrientationChanged( DependencyObject d, DependencyPropertyChangedEventArgs e )
		{
			SpreadsheetPaneSplitter splitter = (SpreadsheetPaneSplitter)d;

			// when the orientation changes, update the cursor since the hit rects are based
			// on the initial pane and not the resize pane
			splitter.VerifyCursor( );
			splitter.EnsureVisualStates( true );
		}

		/// <summary>
		/// Returns or sets the <see cref="System.Windows.Controls.Orientation"/> of the splitter.
		/// </summary>
		public Orientation Orientation
		{
			get
			{
				return (Orientation)this.GetValue( OrientationProperty );
			}
			set
			{
				this.SetValue( OrientationProperty, value );
			}
		}

		#endregion //Orientation

		#region PaneAfter

		/// <summary>
		/// Identifies the <see cref="PaneAfter"/> dependency property
		/// </summary>
		/// <seealso cref="PaneAfter"/>
		public static readonly DependencyProperty PaneAfterProperty;
		private static readonly DependencyPropertyKey PaneAfterPropertyKey;

		/// <summary>
		/// Returns the pane for which this splitter should initially be visible.
		/// </summary>
		/// <remarks>
		/// <para class="body">The initial location of the splitter is specified by this property based
		/// on the location of the pane it corresponds to in the active windows. This property specifies the
		/// pane located just after the splitter, for example over a region of the sheet.</para>
		/// </remarks>
		/// <seealso cref="PaneBefore"/>
		/// <seealso cref="Orientation"/>
		public SpreadsheetScrollRegion PaneAfter
		{
			get
			{
				return (SpreadsheetScrollRegion)this.GetValue(PaneAfterProperty);
			}
			internal set
			{
				this.SetValue( PaneAfterPropertyKey, value );
			}
		}

		#endregion //PaneAfter

		#region PaneBefore

		/// <summary>
		/// Identifies the <see cref="PaneBefore"/> dependency property
		/// </summary>
		/// <seealso cref="PaneBefore"/>
		public static readonly DependencyProperty PaneBeforeProperty;
		private static readonly DependencyPropertyKey PaneBeforePropertyKey;

		/// <summary>
		/// Returns the pane for which this splitter should initially be visible.
		/// </summary>
		/// <remarks>
		/// <para class="body">The initial location of the splitter is specified by this property based
		/// on the location of the pane it corresponds to in the active windows. This property specifies the
		/// pane located just before the splitter, for example over the top/left pane given the default setup.</para>
		/// </remarks>
		/// <seealso cref="PaneAfter"/>
		/// <seealso cref="Orientation"/>
		public SpreadsheetScrollRegion PaneBefore
		{
			get
			{
				return (SpreadsheetScrollRegion)this.GetValue(PaneBeforeProperty);
			}
			internal set
			{
				this.SetValue( PaneBeforePropertyKey, value );
			}
		}
		#endregion //PaneBefore

		#endregion //Public Properties

		#endregion //Properties

		#region Methods

		#region Private Methods

		private void CancelDragTimer()
		{
			if (_dragStartTimer != null)
			{
				_dragStartTimer.Cancel();
				_dragStartTimer = null;
			}
		}

		private void EndMouseCapture()
		{
			// if we had mouse capture
			if (_mouseDownPoint != null)
				this.ReleaseMouseCapture();
		}

		private void EnsureVisualStates( bool useTransitions )
		{
			if ( this.Orientation == Orientation.Vertical )
				VisualStateManager.GoToState( this, "Vertical", useTransitions );
			else
				VisualStateManager.GoToState( this, "Horizontal", useTransitions );
		}

		private SpreadsheetCursor GetCursorForPoint( Nullable<Point> mousePoint )
		{
			bool isVerticalSplit = Orientation.Vertical.Equals( this.Orientation );
			// A vertical splitter resizes horizontally, so the default cursor is for the opposite
			// direction.
			SpreadsheetCursor cursor = isVerticalSplit ? SpreadsheetCursor.ResizeHorizontalPaneSplit : SpreadsheetCursor.ResizeVerticalPaneSplit;

			// Without a point or a rect, only the orientation default applies.
			if ( mousePoint != null && this._intersectionRect != null )
			{
				// if the mouse is over the intersectionrect - then we want to show the intersection cursor regardless
				// of where the splitter is located
				double coord;
				if ( !isVerticalSplit)
				{
					coord = mousePoint.Value.X;
					if ( this._intersectionRect.Value.X <= coord && coord < _intersectionRect.Value.Right )
						cursor = SpreadsheetCursor.ResizePaneSplitIntersection;
				}
				else
				{
					coord = mousePoint.Value.Y;
					if ( this._intersectionRect.Value.Y <= coord && coord < this._intersectionRect.Value.Bottom )
						cursor = SpreadsheetCursor.ResizePaneSplitIntersection;
				}
			}

			return cursor;
		}

		/// <summary>
		/// Invoked when the drag timer elapses.
		/// </summary>
		private void OnStartDragTimeout()
		{
			this.StartDrag();
		}

		/// <summary>
		/// Hands the drag over to the ancestor layout panel. Does nothing if no such panel exists.
		/// </summary>
		private void StartDrag()
		{
			SpreadsheetLayoutPanel panel = PresentationUtilities.GetVisualAncestor<SpreadsheetLayoutPanel>( this, null, null );
			if ( panel != null )
			{
				// use a temp in case the mouse moves during processing of the splitter start
				Nullable<Point> downPoint = _mouseDownPoint;

				// stop processing timer/mouse down while we start
				this.CancelDragTimer();

				// release mouse capture so the panel can take over
				this.ReleaseMouseCapture();

				// verify the cursor against the initial mouse position
				this.VerifyCursor( downPoint );

				// ensure the custom cursor is hidden
				_cursorHelper.HideTemplate();


				bool isDoubleClickForVertical, isDoubleClickForHorizontal;

				// Same rule as for a double click: the intersection cursor drags both splitters
				// together.
				isDoubleClickForHorizontal = this.Orientation == Orientation.Horizontal || this._currentCursor == SpreadsheetCursor.ResizePaneSplitIntersection;
				isDoubleClickForVertical = this.Orientation == Orientation.Vertical || this._currentCursor == SpreadsheetCursor.ResizePaneSplitIntersection;


				panel.StartSplitterDrag( isDoubleClickForHorizontal, isDoubleClickForVertical );
			}
		}

		/// <summary>
		/// With no point, the orientation default cursor is always used.
		/// </summary>
		private void VerifyCursor( Nullable<Point> mousePoint = null )
		{
			_currentCursor = this.GetCursorForPoint( mousePoint );
			SpreadsheetCursorManager.InitializeCursorHelper( _currentCursor, _cursorHelper );
		}
		#endregion //Private Methods

		#endregion //Methods
	}

	#endregion //SpreadsheetPaneSplitter

	#region SpreadsheetPaneSplitterIntersection

	/// <summary>
	/// Element representing the intersection between the horizontal and vertical <see cref="SpreadsheetPaneSplitter"/>s.
	/// </summary>
	public class SpreadsheetPaneSplitterIntersection : Control
	{
		private Synetors.Controls.Primitives.CustomCursorHelper _cursorHelper;

		static SpreadsheetPaneSplitterIntersection( )
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(SpreadsheetPaneSplitterIntersection), new FrameworkPropertyMetadata(typeof(SpreadsheetPaneSplitterIntersection)));
			FocusVisualStyleProperty.OverrideMetadata(typeof(SpreadsheetPaneSplitterIntersection), new FrameworkPropertyMetadata(SpreadsheetUtilities.CreateEmptyStyle()));
		}

		/// <summary>
		/// Initialzes a new <see cref="SpreadsheetPaneSplitterIntersection"/>
		/// </summary>
		public SpreadsheetPaneSplitterIntersection( )
			: base( )
		{
			// Its cursor is fixed to the intersection cursor, because this piece always moves both
			// splitters.
			_cursorHelper = new CustomCursorHelper( this, true );
			SpreadsheetCursorManager.InitializeCursorHelper( SpreadsheetCursor.ResizePaneSplitIntersection, _cursorHelper );
		}
	}

	#endregion //SpreadsheetPaneSplitterIntersection
}
