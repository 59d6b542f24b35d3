/*
 * Keeps a two-axis scroll position, the content and viewport sizes, and the scrollbar thumb
 * geometry, and hands all drawing and native scrolling to an IScrollerView, which the View getter
 * creates on first use as a ScrollerView. Keys, the mouse wheel, content drags and thumb drags all
 * end in ScrollBy or ScrollTo, which add to a pending delta and ask the view to run Update once.
 * Update applies the drag axis lock, rounds and clamps the position, writes ScrollTop and
 * ScrollLeft, moves the thumbs, and raises the scroll start, scrolling and delayed stop events.
 * Every property setter goes through OnPropertyUpdated, which raises PropertyChanged and then
 * PropertyUpdatedOverride, where size and brush changes are pushed to the view. Under the Fading
 * and Thin styles, each scroll shows a bar at status 1 and restarts a timer that later animates
 * the status to 0; Update and these timers call ExecutionContext, so it has to be assigned before
 * the first scroll that moves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using Synetors.Controls.Charts;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Windows.Controls;

namespace Synetors.Controls.Navigation.Implementation
{
	[DontObfuscateAttribute]
	internal class Scroller : INotifyPropertyChanged
	{
		/// <summary>
		/// These names are switch labels in PropertyUpdatedOverride and are also the names
		/// PropertyChanged reports, so each one must stay unique.
		/// </summary>
		internal const string SmallVerticalChangePropertyName = "SmallVerticalChange";
		internal const string LargeVerticalChangePropertyName = "LargeVerticalChange";
		internal const string ActualSmallVerticalChangePropertyName = "ActualSmallVerticalChange";
		internal const string ActualLargeVerticalChangePropertyName = "ActualLargeVerticalChange";
		internal const string SmallHorizontalChangePropertyName = "SmallHorizontalChange";
		internal const string LargeHorizontalChangePropertyName = "LargeHorizontalChange";
		internal const string ActualSmallHorizontalChangePropertyName = "ActualSmallHorizontalChange";
		internal const string ActualLargeHorizontalChangePropertyName = "ActualLargeHorizontalChange";
		double _contentWidth;
		internal const string ContentWidthPropertyName = "ContentWidth";
		internal const string MinScrollbarSizePropertyName = "MinScrollbarSize";
		internal const string ScrollbarSpanPropertyName = "ScrollbarSpan";
		double _verticalTrackStartInset;
		internal const string VerticalTrackStartInsetPropertyName = "VerticalTrackStartInset";
		Brush _scrollbarBrush;
		internal const string ScrollbarBrushPropertyName = "ScrollbarBrush";
		Brush _scrollbarHoverBrush;
		internal const string ScrollbarHoverBrushPropertyName = "ScrollbarHoverBrush";
		Brush _scrollbarActiveBrush;
		internal const string ScrollbarActiveBrushPropertyName = "ScrollbarActiveBrush";

		/// <summary>
		/// While true, ScrollTop and ScrollLeft changes are not pushed to the view; the setter
		/// pushes both positions when the flag returns to false.
		/// </summary>
		bool _suspendScrollUpdates;
		double _contentHeight;
		internal const string ContentHeightPropertyName = "ContentHeight";
		internal const string ViewportWidthPropertyName = "ViewportWidth";
		double _viewportWidth;
		internal const string ViewportHeightPropertyName = "ViewportHeight";
		double _viewportHeight;
		internal const string ScrollTopPropertyName = "ScrollTop";
		double _scrollTop;
		internal const string ScrollLeftPropertyName = "ScrollLeft";
		double _scrollLeft;
		IScrollerView _view;
#pragma warning disable 0414
		/// <summary>
		/// No case in PropertyUpdatedOverride matches this name or the horizontal one below, so a
		/// change in thumb length only raises PropertyChanged.
		/// </summary>
		const string ActualVerticalScrollbarHeightPropertyName = "ActualVerticalScrollbarHeight";
#pragma warning restore
		double _actualVerticalScrollbarHeight;
#pragma warning disable 0414
		const string ActualHorizontalScrollbarWidthPropertyName = "ActualHorizontalScrollbarWidth";
#pragma warning restore
		double _actualHorizontalScrollbarWidth;

#pragma warning disable 0414
		/// <summary>
		/// A style change makes the view rebuild its scrollbar status with
		/// UpdateScrollbarStatus(true).
		/// </summary>
		const string ScrollbarStylePropertyName = "ScrollbarStyle";
#pragma warning restore
		ScrollbarStyle _scrollbarStyle;
		/// <summary>
		/// Visibility level of each bar: set to 1 when it is activated and animated toward 0 after
		/// the fade delay. PropertyChanged reports the vertical one as "VerticalOpacity".
		/// </summary>
		double _horizontalScrollbarStatus;
		const string HorizontalScrollbarStatusPropertyName = "HorizontalScrollbarStatus";
		double _verticalScrollbarStatus;
		const string VerticalScrollbarStatusPropertyName = "VerticalOpacity";
		/// <summary>
		/// Both animators are built with 0, 1 and 400; only their TransitionProgress is read, to
		/// blend between the From and To status values.
		/// </summary>
		DoubleAnimator _horizontalAnimation;
		DoubleAnimator _verticalAnimation;

		internal const string IsDraggingVBarPropertyName = "IsDraggingVBar";
		bool _isDraggingVBar = false;

		internal const string IsDraggingHBarPropertyName = "IsDraggingHBar";
		bool _isDraggingHBar = false;

		internal const string IsHoveringVBarPropertyName = "IsHoveringVBar";
		bool _isHoveringVBar = false;

		internal const string IsHoveringHBarPropertyName = "IsHoveringHBar";
		bool _isHoveringHBar = false;

		/// <summary>
		/// Centre of each thumb along its track, written by UpdateScrollbar and read by the thumb
		/// hit tests together with the visibility flags below.
		/// </summary>
		double _hThumbTrackPosition;
		double _vThumbTrackPosition;
		bool _isHThumbVisible = false;
		bool _isVThumbVisible = false;

		/// <summary>
		/// Set at most once per drag by OnDragDelta; while _isScrollDirectionLocked is true, Update
		/// zeroes the delta of the other axis. Drag start, drag end and the wheel clear all three.
		/// </summary>
		bool _isVerticalExclusive = false;
		bool _isHorizontalExclusive = false;
		bool _isScrollDirectionLocked = false;
		Point _previousDragPosition;
		bool _isDragging = false;


		/// <summary>
		/// Deltas added by ScrollBy and ScrollByImmediate, overwritten by ScrollTo, and read and
		/// zeroed by Update.
		/// </summary>
		double _pendingScrollX = 0;
		double _pendingScrollY = 0;
		/// <summary>
		/// True while an Update is queued with the view, so a burst of ScrollBy calls is merged
		/// into one Update.
		/// </summary>
		bool _pendingUpdate;
		/// <summary>
		/// The keys read the Actual values. Within this class, setting SmallVerticalChange or its
		/// horizontal partner does not change the matching Actual value.
		/// </summary>
		double _smallVerticalChange = 49.0;
		/// <summary>
		/// While LargeVerticalChange is NaN, a viewport height change copies ViewportHeight into
		/// ActualLargeVerticalChange, so PageUp and PageDown move one viewport at a time.
		/// </summary>
		double _largeVerticalChange = double.NaN;
		double _actualSmallVerticalChange = 49.0;
		double _actualLargeVerticalChange = Double.NaN;
		double _smallHorizontalChange = 48.0;
		double _largeHorizontalChange = Double.NaN;
		double _actualSmallHorizontalChange = 48.0;
		double _actualLargeHorizontalChange = Double.NaN;
		/// <summary>
		/// MinScrollbarSize is the shortest thumb UpdateScrollbar allows; ScrollbarSpan is the
		/// width of the band at the viewport edge where a pointer counts as over a thumb.
		/// </summary>
		double _minScrollbarSize = 20d;
		double _scrollbarSpan = 8d;
		bool _lockScrollDirection = true;

		/// <summary>
		/// One entry per Update that moved, in the order their delayed stop callbacks were queued.
		/// Each new entry is true and the entry before it is set to false. When a callback runs it
		/// reads index 0, which is its own entry, and then removes it; so only the latest scroll in
		/// a burst, with no newer one queued within 50, raises OnScrollStop.
		/// </summary>
		List<bool> _timerStates = new List<bool>();
		/// <summary>
		/// Fade delay, in the units of ExecutionContext.GetCurrentRelativeTime and ExecuteDelayed.
		/// </summary>
		int _deactivateDuration = 500;

		/// <summary>
		/// Time of the latest deactivation. Moving it forward while a check is pending makes that
		/// check wait for the remaining time.
		/// </summary>
		long _hStartTime;
		long _vStartTime;

		/// <summary>
		/// True while a CheckHTimer or CheckVTimer call is pending. Clearing it turns the pending
		/// call into a no-op.
		/// </summary>
		bool _hRunning = false;
		bool _vRunning = false;
		bool _hActive = false;
		bool _vActive = false;
		/// <summary>
		/// When false, activating a bar keeps a running fade timer. Update clears it around its
		/// activate and deactivate pair so continuous scrolling reuses one timer chain.
		/// </summary>
		bool _killHTimer = true;
		bool _killVTimer = true;

		#region Constructor

		public Scroller()
		{
			// Reading View here creates the default ScrollerView bound to this instance during
			// construction.
			_scrollbarBrush = View.GetDefaultScrollbarBrush();
			_horizontalAnimation = new DoubleAnimator(0d, 1d, 400);
			_verticalAnimation = new DoubleAnimator(0d, 1d, 400);
			// The shared animation state is given a context tied to the dispatcher of the calling
			// thread, so the scroller has to be built on the UI thread it will animate.
			var context = new WPFExecutionContext(Dispatcher.CurrentDispatcher);
            GlobalAnimationState.Instance.SetExecutionContext(context);

			_horizontalAnimation.EasingFunction = new CubicEase { EasingMode = System.Windows.Media.Animation.EasingMode.EaseInOut };
			_verticalAnimation.EasingFunction = new CubicEase { EasingMode = System.Windows.Media.Animation.EasingMode.EaseInOut };

			// Each animator change recomputes the matching status from its progress; see the
			// handlers near the end.
			_horizontalAnimation.PropertyChanged += new PropertyChangedEventHandler(_horizontalAnimation_PropertyChanged);
			_verticalAnimation.PropertyChanged += new PropertyChangedEventHandler(_verticalAnimation_PropertyChanged);
		}

		#endregion Constructor

		#region Public Properties

		
		public double SmallVerticalChange
		{
			get
			{
				return _smallVerticalChange;
			}
			set
			{
				// Every setter in this class follows this pattern: store the value, then notify
				// only if it differs from the old one.
				double oldValue = _smallVerticalChange;
				_smallVerticalChange = value;
				if (oldValue != _smallVerticalChange)
				{
					OnPropertyUpdated(SmallVerticalChangePropertyName, oldValue, _smallVerticalChange);
				}
			}
		}

		/// <summary>
		/// Each key handler offers the key to this listener first. A true result means the key was
		/// consumed and the built-in scrolling is skipped.
		/// </summary>
		public IScrollerKeyboardListener KeyboardListener { get; set; }

		public double LargeVerticalChange
		{
			get
			{
				return _largeVerticalChange;
			}
			set
			{
				// NaN never equals itself, so assigning NaN when the value is already NaN still
				// raises a notification.
				double oldValue = _largeVerticalChange;
				_largeVerticalChange = value;
				if (oldValue != _largeVerticalChange)
				{
					OnPropertyUpdated(LargeVerticalChangePropertyName, oldValue, _largeVerticalChange);
				}
			}
		}


		protected internal double ActualSmallVerticalChange
		{
			get
			{
				return _actualSmallVerticalChange;
			}
			set
			{
				double oldValue = _actualSmallVerticalChange;
				_actualSmallVerticalChange = value;
				if (oldValue != _actualSmallVerticalChange)
				{
					OnPropertyUpdated(ActualSmallVerticalChangePropertyName, oldValue, _actualSmallVerticalChange);
				}
			}
		}

		protected internal double ActualLargeVerticalChange
		{
			get
			{
				return _actualLargeVerticalChange;
			}
			set
			{
				double oldValue = _actualLargeVerticalChange;
				_actualLargeVerticalChange = value;
				if (oldValue != _actualLargeVerticalChange)
				{
					OnPropertyUpdated(ActualLargeVerticalChangePropertyName, oldValue, _actualLargeVerticalChange);
				}
			}
		}

		public double SmallHorizontalChange
		{
			get
			{
				return _smallHorizontalChange;
			}
			set
			{
				double oldValue = _smallHorizontalChange;
				_smallHorizontalChange = value;
				if (oldValue != _smallHorizontalChange)
				{
					OnPropertyUpdated(SmallHorizontalChangePropertyName, oldValue, _smallHorizontalChange);
				}
			}
		}

		public double LargeHorizontalChange
		{
			get
			{
				return _largeHorizontalChange;
			}
			set
			{
				double oldValue = _largeHorizontalChange;
				_largeHorizontalChange = value;
				if (oldValue != _largeHorizontalChange)
				{
					OnPropertyUpdated(LargeHorizontalChangePropertyName, oldValue, _largeHorizontalChange);
				}
			}
		}

		protected internal double ActualSmallHorizontalChange
		{
			get
			{
				return _actualSmallHorizontalChange;
			}
			set
			{
				double oldValue = _actualSmallHorizontalChange;
				_actualSmallHorizontalChange = value;
				if (oldValue != _actualSmallHorizontalChange)
				{
					OnPropertyUpdated(ActualSmallHorizontalChangePropertyName, oldValue, _actualSmallHorizontalChange);
				}
			}
		}

		protected internal double ActualLargeHorizontalChange
		{
			get
			{
				return _actualLargeHorizontalChange;
			}
			set
			{
				double oldValue = _actualLargeHorizontalChange;
				_actualLargeHorizontalChange = value;
				if (oldValue != _actualLargeHorizontalChange)
				{
					OnPropertyUpdated(ActualLargeHorizontalChangePropertyName, oldValue, _actualLargeHorizontalChange);
				}
			}
		}

		public double ContentWidth
		{
			get
			{
				return _contentWidth;
			}
			set
			{
				double oldValue = _contentWidth;
				_contentWidth = value;
				if (oldValue != _contentWidth)
				{
					OnPropertyUpdated(ContentWidthPropertyName, oldValue, _contentWidth);
				}
			}
		}

		public double MinScrollbarSize
		{
			get
			{
				return _minScrollbarSize;
			}
			set
			{
				double oldValue = _minScrollbarSize;
				_minScrollbarSize = value;
				if (oldValue != _minScrollbarSize)
				{
					OnPropertyUpdated(MinScrollbarSizePropertyName, oldValue, _minScrollbarSize);
				}
			}
		}

		public double ScrollbarSpan
		{
			get
			{
				return _scrollbarSpan;
			}
			set
			{
				double oldValue = _scrollbarSpan;
				_scrollbarSpan = value;
				if (oldValue != _scrollbarSpan)
				{
					OnPropertyUpdated(ScrollbarSpanPropertyName, oldValue, _scrollbarSpan);
				}
			}
		}
		#endregion Public Properties

		#region Keyboard Input

		/// <summary>
		/// Returns true when the key was handled. The shift and ctrl flags reach only the listener;
		/// the built-in scrolling ignores them.
		/// </summary>
		internal bool OnKeyDown(System.Windows.Input.Key key, bool isShiftPressed, bool isCtrlPressed)
		{
			switch (key)
			{
				case System.Windows.Input.Key.PageDown:
					return OnPageDown(isShiftPressed, isCtrlPressed);
				case System.Windows.Input.Key.PageUp:
					return OnPageUp(isShiftPressed, isCtrlPressed);
				case System.Windows.Input.Key.Down:
					return OnDownArrow(isShiftPressed, isCtrlPressed);
				case System.Windows.Input.Key.Up:
					return OnUpArrow(isShiftPressed, isCtrlPressed);
				case System.Windows.Input.Key.Left:
					return OnLeftArrow(isShiftPressed, isCtrlPressed);
				case System.Windows.Input.Key.Right:
					return OnRightArrow(isShiftPressed, isCtrlPressed);
				case System.Windows.Input.Key.Home:
					return OnHome(isShiftPressed, isCtrlPressed);
				case System.Windows.Input.Key.End:
					return OnEnd(isShiftPressed, isCtrlPressed);
				case System.Windows.Input.Key.Tab:
					return OnTab(isShiftPressed, isCtrlPressed);
				case System.Windows.Input.Key.Enter:
					return OnEnter(isShiftPressed, isCtrlPressed);
				case System.Windows.Input.Key.Escape:
					return OnEscape();
				case System.Windows.Input.Key.F2:
					return OnF2();
				case System.Windows.Input.Key.Space:
					return OnSpace(isShiftPressed, isCtrlPressed);
				default:
					return OnKey(key, isShiftPressed, isCtrlPressed);
			}
		}

		private bool OnSpace(bool isShiftPressed, bool isCtrlPressed)
		{
			if (this.KeyboardListener != null)
			{
				if (this.KeyboardListener.OnSpace(isShiftPressed, isCtrlPressed))
				{
					return true;
				}
			}
			return false;
		}

		private bool OnF2()
		{
			if (this.KeyboardListener != null)
			{
				if (this.KeyboardListener.OnF2())
				{
					return true;
				}
			}
			return false;
		}

		private bool OnEscape()
		{
			if (this.KeyboardListener != null)
			{
				if (this.KeyboardListener.OnEscape())
				{
					return true;
				}
			}
			return false;
		}

		private bool OnTab(bool isShiftPressed, bool isCtrlPressed)
		{
			if (this.KeyboardListener != null)
			{
				if (this.KeyboardListener.OnTab(isShiftPressed, isCtrlPressed))
				{
					return true;
				}
			}
			return false;
		}

		internal void OnGotFocus(bool isShiftPressed, bool isKeyboardFocus)
		{
			if (this.KeyboardListener != null)
			{
				this.KeyboardListener.OnGotFocus(isShiftPressed, isKeyboardFocus);
			}
		}

		private bool OnEnd(bool isShiftPressed, bool isCtrlPressed)
		{
			if (this.KeyboardListener != null)
			{
				if (this.KeyboardListener.OnEnd(isShiftPressed, isCtrlPressed))
				{
					return true;
				}
			}
			// Already at or past the bottom: nothing to do, and the key is reported as unhandled.
			if (ScrollTop + ViewportHeight >= ContentHeight)
				return false;

			// Moves exactly to the bottom. For example, content 1000, viewport 300, top 200 gives
			// ScrollBy(0, 500) and a top of 700. Because ScrollBy adds to any delta already
			// pending, the target is exact only when nothing else is queued. This path returns
			// false even after it scrolls.
			ScrollBy(0, ContentHeight - ViewportHeight - ScrollTop);
			return false;
		}

		private bool OnHome(bool isShiftPressed, bool isCtrlPressed)
		{
			if (this.KeyboardListener != null)
			{
				if (this.KeyboardListener.OnHome(isShiftPressed, isCtrlPressed))
				{
					return true;
				}
			}
			if (ScrollTop <= 0)
				return false;
			// The negative of the current offset brings the top to 0, again on top of any delta
			// still pending.
			ScrollBy(0, -ScrollTop);
			return false;
		}

		private bool OnRightArrow(bool isShiftPressed, bool isCtrlPressed)
		{
			if (this.KeyboardListener != null)
			{
				if (this.KeyboardListener.OnRightArrow(isShiftPressed, isCtrlPressed))
				{
					return true;
				}
			}

			// At the right edge the key is returned unhandled, so the caller can use it for
			// something else.
			if (ScrollLeft + ViewportWidth >= ContentWidth)
				return false;

			// One small step; if the step passes the edge, Update clamps it to ContentWidth -
			// ViewportWidth.
			ScrollBy(ActualSmallHorizontalChange, 0);

			return true;
		}

		private bool OnLeftArrow(bool isShiftPressed, bool isCtrlPressed)
		{
			if (this.KeyboardListener != null)
			{
				if (this.KeyboardListener.OnLeftArrow(isShiftPressed, isCtrlPressed))
				{
					return true;
				}
			}
			if (ScrollLeft <= 0)
				return false;

			ScrollBy(ActualSmallHorizontalChange * -1, 0);

			return true;
		}

		private bool OnUpArrow(bool isShiftPressed, bool isCtrlPressed)
		{
			if (this.KeyboardListener != null)
			{
				if (this.KeyboardListener.OnUpArrow(isShiftPressed, isCtrlPressed))
				{
					return true;
				}
			}
			if (ScrollTop <= 0)
				return false;

			// Update clamps an overshoot past the top to 0.
			ScrollBy(0, ActualSmallVerticalChange * -1);

			return true;
		}

		private bool OnDownArrow(bool isShiftPressed, bool isCtrlPressed)
		{
			if (this.KeyboardListener != null)
			{
				if (this.KeyboardListener.OnDownArrow(isShiftPressed, isCtrlPressed))
				{
					return true;
				}
			}
			if (ScrollTop + ViewportHeight >= ContentHeight)
				return false;

			ScrollBy(0, ActualSmallVerticalChange);

			return true;
		}

		private bool OnPageUp(bool isShiftPressed, bool isCtrlPressed)
		{
			if (this.KeyboardListener != null)
			{
				if (this.KeyboardListener.OnPageUp(isShiftPressed, isCtrlPressed))
				{
					return true;
				}
			}
			if (ScrollTop < 0)
				return false;

			// Moves up one large step, which follows ViewportHeight while LargeVerticalChange is
			// NaN.
			ScrollBy(0, ActualLargeVerticalChange * -1);

			return true;
		}

		private bool OnPageDown(bool isShiftPressed, bool isCtrlPressed)
		{
			if (this.KeyboardListener != null)
			{
				if (this.KeyboardListener.OnPageDown(isShiftPressed, isCtrlPressed))
				{
					return true;
				}
			}
			if (ScrollTop + ViewportHeight >= ContentHeight)
				return false;

			// A large step past the bottom is clamped in Update to ContentHeight - ViewportHeight.
			ScrollBy(0, ActualLargeVerticalChange);

			return true;
		}

		private bool OnEnter(bool isShiftPressed, bool isCtrlPressed)
		{
			if (this.KeyboardListener != null)
			{
				if (this.KeyboardListener.OnEnter(isShiftPressed, isCtrlPressed))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Any key without its own handler goes only to the listener and is unhandled when there is
		/// none.
		/// </summary>
		private bool OnKey(System.Windows.Input.Key key, bool isShiftPressed, bool isCtrlPressed)
		{
			if (this.KeyboardListener != null)
			{
				return this.KeyboardListener.OnKeyDown(key, isShiftPressed, isCtrlPressed);
			}
			return false;
		}

		#endregion Keyboard Input

		#region VerticalTrackStartInset


		public double VerticalTrackStartInset
		{
			get
			{
				return _verticalTrackStartInset;
			}
			set
			{
				double oldValue = _verticalTrackStartInset;
				_verticalTrackStartInset = value;
				if (oldValue != _verticalTrackStartInset)
				{
					OnPropertyUpdated(VerticalTrackStartInsetPropertyName, oldValue, _verticalTrackStartInset);
				}
			}
		}
		#endregion

		#region ScrollbarBrush


		public Brush ScrollbarBrush
		{
			get
			{
				return _scrollbarBrush;
			}
			set
			{
				Brush oldValue = _scrollbarBrush;
				_scrollbarBrush = value;
				if (oldValue != _scrollbarBrush)
				{
					OnPropertyUpdated(ScrollbarBrushPropertyName, oldValue, _scrollbarBrush);
				}
			}
		}

		#endregion ScrollbarBrush

		#region ScrollbarHoverBrush


		public Brush ScrollbarHoverBrush
		{
			get
			{
				return _scrollbarHoverBrush;
			}
			set
			{
				Brush oldValue = _scrollbarHoverBrush;
				_scrollbarHoverBrush = value;
				if (oldValue != _scrollbarHoverBrush)
				{
					OnPropertyUpdated(ScrollbarHoverBrushPropertyName, oldValue, _scrollbarHoverBrush);
				}
			}
		}

		#endregion ScrollbarHoverBrush

		#region ScrollbarActiveBrush


		public Brush ScrollbarActiveBrush
		{
			get
			{
				return _scrollbarActiveBrush;
			}
			set
			{
				Brush oldValue = _scrollbarActiveBrush;
				_scrollbarActiveBrush = value;
				if (oldValue != _scrollbarActiveBrush)
				{
					OnPropertyUpdated(ScrollbarActiveBrushPropertyName, oldValue, _scrollbarActiveBrush);
				}
			}
		}

		/// <summary>
		/// Dragging takes precedence over hovering. The active and hover brushes each fall back to
		/// the base brush, and a brush that is still null is replaced by the view's default.
		/// </summary>
		public Brush GetEffectiveHScrollbarBrush()
		{
			Brush brush = this._scrollbarBrush;
			if (this.IsDraggingHBar)
			{
				brush = (_scrollbarActiveBrush != null) ? _scrollbarActiveBrush : _scrollbarBrush;
			}
			else if (this.IsHoveringHBar)
			{
				brush = (_scrollbarHoverBrush != null) ? _scrollbarHoverBrush : _scrollbarBrush;
			}

			if(brush == null && View != null)
			{
				brush = View.GetDefaultScrollbarBrush();
			}

			return brush;
		}

		public Brush GetEffectiveVScrollbarBrush()
		{
			Brush brush = this._scrollbarBrush;
			if (this.IsDraggingVBar)
			{
				brush = (_scrollbarActiveBrush != null) ? _scrollbarActiveBrush : _scrollbarBrush;
			}
			else if (this.IsHoveringVBar)
			{
				brush = (_scrollbarHoverBrush != null) ? _scrollbarHoverBrush : _scrollbarBrush;
			}
			if (brush == null && View != null)
			{
				brush = View.GetDefaultScrollbarBrush();
			}
			return brush;
		}
		#endregion ScrollbarActiveBrush


		/// <summary>
		/// PropertyChanged is raised before the side effects in PropertyUpdatedOverride, so
		/// subscribers see the new value before any clamping or view update that follows.
		/// </summary>
		private void OnPropertyUpdated(string propertyName, object oldValue, object newValue)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
			PropertyUpdatedOverride(propertyName, oldValue, newValue);
		}

		/// <summary>
		/// Update sets this to true while it writes both positions and sets it back in its finally
		/// block, so the view gets both positions together, once, after the thumbs have moved.
		/// </summary>
		bool SuspendScrollUpdates
		{
			get
			{
				return _suspendScrollUpdates;
			}
			set
			{
				_suspendScrollUpdates = value;
				if (false == _suspendScrollUpdates)
				{
					View.UpdateScrollTop(ScrollTop);
					View.UpdateScrollLeft(ScrollLeft);
				}
			}
		}

		/// <summary>
		/// Pushes each changed value to the view and restores invariants, such as keeping the
		/// visible range inside the content when sizes change.
		/// </summary>
		protected virtual void PropertyUpdatedOverride(string propertyName, object oldValue, object newValue)
		{
			switch (propertyName)
			{
				case ContentWidthPropertyName:
					{
						View.OnContentWidthChanged(ContentWidth);
						double content = (Double)newValue;
						double contentPre = (Double)oldValue;

						// When content narrows past the visible range, the position is pulled back
						// at once. For example, content 800 to 600 with ScrollLeft 500 and
						// viewport 300: 800 >= 600, so the delta is -200 and ScrollLeft becomes
						// 300. The immediate Update also applies any deltas still pending.
						if (content < contentPre)
						{
							if (ScrollLeft + ViewportWidth >= content)
							{
								ScrollByImmediate(content - (ScrollLeft + ViewportWidth), 0);
							}
                        }

                        UpdateHScrollbar();
						break;
					}
				case ContentHeightPropertyName:
					{
						View.OnContentHeightChanged(ContentHeight);
						double content = (Double)newValue;
						double contentPre = (Double)oldValue;

						if (content < contentPre)
						{
							// The vertical shrink clamp runs only when the view is already
							// scrolled down; at the top there is nothing to pull back.
							if (ScrollTop > 0)
							{

								if (ScrollTop + ViewportHeight >= content)
								{
									ScrollByImmediate(0, content - (ScrollTop + ViewportHeight));
								}
							}
						}

                        UpdateVScrollbar();
						break;
					}
				case ScrollTopPropertyName:
					// While Update is writing positions, the push is deferred to the
					// SuspendScrollUpdates setter.
					if (!_suspendScrollUpdates)
						View.UpdateScrollTop(ScrollTop);
					break;
				case ScrollLeftPropertyName:
					if (!_suspendScrollUpdates)
						View.UpdateScrollLeft(ScrollLeft);
					break;
				case ViewportWidthPropertyName:
					{
						View.OnViewportWidthChanged(ViewportWidth);
						if (Double.IsNaN(LargeVerticalChange))
							ActualLargeHorizontalChange = ViewportWidth;

						// A wider viewport can expose space past the content end. For example,
						// content 1000, ScrollLeft 700 and width 300 changed to 400 gives 1100 >
						// 1000, so the delta is -100 and ScrollLeft becomes 600.
						if (ContentWidth > 0)
						{
							if (ScrollLeft + ViewportWidth > ContentWidth)
							{
								ScrollByImmediate(ContentWidth - ViewportWidth - ScrollLeft, 0);
							}
						}

						UpdateHScrollbar();

						// The position is pushed again if the view reports a different one, since
						// resizing can move the native offset.
						if (View.GetInitialScrollLeft() != ScrollLeft)
							View.UpdateScrollLeft(ScrollLeft);
						break;
					}
				case ViewportHeightPropertyName:
					{
						View.OnViewportHeightChanged(ViewportHeight);
						if (Double.IsNaN(LargeVerticalChange))
							ActualLargeVerticalChange = ViewportHeight;

						UpdateVScrollbar();
									
						if (View.GetInitialScrollTop() != ScrollTop)
							View.UpdateScrollTop(ScrollTop);
						break;
					}
				// Any brush or pointer state change only needs the view to pick a new effective
				// brush.
				case ScrollbarBrushPropertyName:
				case ScrollbarHoverBrushPropertyName:
				case ScrollbarActiveBrushPropertyName:
				case IsHoveringHBarPropertyName:
				case IsHoveringVBarPropertyName:
				case IsDraggingHBarPropertyName:
				case IsDraggingVBarPropertyName:
					{
						this.View.UpdateScrollbarBrush();
						break;
					}
				// Thumb size and track layout depend on these values, so both thumbs are
				// recomputed.
				case ScrollbarSpanPropertyName:
				case MinScrollbarSizePropertyName:
				case VerticalTrackStartInsetPropertyName:
					{
						UpdateVScrollbar();
						UpdateHScrollbar();
					}
					break;
				// Status changes from the fade animation refresh the bars without a rebuild,
				// unlike a style change.
				case HorizontalScrollbarStatusPropertyName:
				case VerticalScrollbarStatusPropertyName:
					View.UpdateScrollbarStatus(false);
					break;
				case ScrollbarStylePropertyName:
					{
						View.UpdateScrollbarStatus(true);
					}
					break;
				default:
					break;
			}
		}

		#region ContentHeight

		public double ContentHeight
		{
			get
			{
				return _contentHeight;
			}
			set
			{
				double oldValue = _contentHeight;
				_contentHeight = value;
				if (oldValue != _contentHeight)
				{
					OnPropertyUpdated(ContentHeightPropertyName, oldValue, _contentHeight);
				}
			}
		}
		#endregion ContentHeight



		/// <summary>
		/// Turns a thumb drag distance into a content distance. The thumb centre moves between
		/// inset + size/2 and ViewportHeight - size/2. For example, viewport 400, inset 0 and thumb
		/// 100 give a track of 50..350, or 300; content 1600 leaves 1200 scrollable, so dist 30
		/// scrolls 30/300*1200 = 120.
		/// </summary>
		internal void OnVBarDelta(double dist)
		{
			double scrollbarSize = Math.Max(MinScrollbarSize, ActualVerticalScrollbarHeight);

			double topVScrollbar = VerticalTrackStartInset + scrollbarSize / 2;
			double bottomVScrollbar = ViewportHeight - scrollbarSize / 2;

			double deltaContent = (dist / (bottomVScrollbar - topVScrollbar)) * (ContentHeight - ViewportHeight);

			ScrollBy(0, deltaContent);
		}

		/// <summary>
		/// Same mapping as OnVBarDelta for the horizontal thumb, with no track inset.
		/// </summary>
		internal void OnHBarDelta(double dist)
		{
			double scrollbarSize = Math.Max(MinScrollbarSize, ActualHorizontalScrollbarWidth);

			double topVScrollbar = 0 + scrollbarSize / 2;
			double bottomVScrollbar = ViewportWidth - scrollbarSize / 2;

			double deltaContent = (dist / (bottomVScrollbar - topVScrollbar)) * (ContentWidth - ViewportWidth);

			ScrollBy(deltaContent, 0);
		}

		#region ViewportWidth

		/// <summary>
		/// Writes the size fields directly, so without notify no property logic runs. ScrollBy(0,
		/// 0) queues an Update, which clamps both axes against the new viewport. With notify set, a
		/// change on either axis notifies both widths and heights.
		/// </summary>
		[DontObfuscateAttribute]
		internal void OnViewportSizeChanged(double width, double height, bool notify = false)
		{
			double pre = this._viewportWidth;
			double pre2 = this._viewportHeight;
			_viewportWidth = width;
			_viewportHeight = height;

			if (!double.IsNaN(this.ContentWidth))
			{
				if (this.ContentWidth != 0)
				{
					if (this.ScrollLeft > 0)
					{
						if (this.ScrollLeft + this._viewportWidth > this.ContentWidth)
						{
							ScrollBy(0, 0);
						}
					}
				}
			}

			if (!double.IsNaN(this.ContentHeight))
			{
				if (this.ContentHeight != 0)
				{
					if (this.ScrollTop > 0)
					{
						if (this.ScrollTop + this._viewportHeight > this.ContentHeight)
						{
							ScrollBy(0, 0);
						}

					}
				}
			}

			if (notify)
			{
				if (pre != width || pre2 != height)
				{
					OnPropertyUpdated(ViewportWidthPropertyName, pre, width);
					OnPropertyUpdated(ViewportHeightPropertyName, pre2, height);
				}
			}
		}

		public double ViewportWidth
		{
			get
			{
				return _viewportWidth;
			}
			private set
			{
				double oldValue = _viewportWidth;
				_viewportWidth = value;
				if (oldValue != _viewportWidth)
				{
					OnPropertyUpdated(ViewportWidthPropertyName, oldValue, _viewportWidth);
				}
			}
		}
		#endregion ViewportWidth


		#region ViewportHeight

		public double ViewportHeight
		{
			get
			{
				return _viewportHeight;
			}
			private set
			{
				double oldValue = _viewportHeight;
				_viewportHeight = value;
				if (oldValue != _viewportHeight)
				{
					OnPropertyUpdated(ViewportHeightPropertyName, oldValue, _viewportHeight);
				}
			}
		}
		#endregion ViewportHeight

		#region ScrollTop

		public double ScrollTop
		{
			get
			{
				return _scrollTop;
			}
			set
			{
				double oldValue = _scrollTop;
				_scrollTop = value;
				if (oldValue != _scrollTop)
				{
					OnPropertyUpdated(ScrollTopPropertyName, oldValue, _scrollTop);
				}
			}
		}
		#endregion ScrollTop

		#region ScrollLeft

		public double ScrollLeft
		{
			get
			{
				return _scrollLeft;
			}
			set
			{
				double oldValue = _scrollLeft;
				_scrollLeft = value;
				if (oldValue != _scrollLeft)
				{
					OnPropertyUpdated(ScrollLeftPropertyName, oldValue, _scrollLeft);
				}
			}
		}
		#endregion ScrollLeft

		#region View
		/// <summary>
		/// An assigned null is replaced by a new ScrollerView on the next read.
		/// </summary>
		public IScrollerView View
		{
			get
			{
				if (_view == null)
					_view = new ScrollerView(this);
				return _view;
			}
			set
			{
				_view = value;
			}
		}
		#endregion View

		/// <summary>
		/// The container must be provided first so the view can report its initial offsets. These
		/// are written to the fields directly, so nothing is notified or pushed back, and then both
		/// thumbs are placed.
		/// </summary>
		public void ProvideContainer(object container)
		{
			View.ProvideContainer(container);
			_scrollTop = View.GetInitialScrollTop();
			_scrollLeft = View.GetInitialScrollLeft();
			UpdateHScrollbar();
			UpdateVScrollbar();
		}

		[DontObfuscateAttribute]
		internal void OnDetachedFromUI()
		{
			View.OnDetachedFromUI();
		}

		[DontObfuscateAttribute]
		internal void OnAttachedToUI()
		{
			View.OnAttachedToUI();
		}

		public void ProvideContent(object content)
		{
			View.ProvideContent(content);
		}

		/// <summary>
		/// Wheel input clears any drag axis lock and cancels inertia. The delta goes through the
		/// queued ScrollBy path, and the wheel is always reported as handled.
		/// </summary>
		internal bool OnMouseWheel(Point point, double deltaX, double deltaY)
		{
			_isScrollDirectionLocked = false;
			_isHorizontalExclusive = false;
			_isVerticalExclusive = false;

			View.CancelInertia();
			if (this.KeyboardListener != null)
			{
				this.KeyboardListener.OnWheel();
			}
			ScrollBy(deltaX, deltaY);
			return true;
		}

		#region LockScrollDirection

		/// <summary>
		/// When the getter returns true, OnDragDelta locks each drag to the axis of its first
		/// movement.
		/// </summary>
		public bool LockScrollDirection
		{
			get
			{
				return _lockScrollDirection;
			}
			set
			{
				this._lockScrollDirection = true;
			}
		}
		#endregion LockScrollDirection

		#region IgnoreScrollUpdates

		internal bool IgnoreScrollUpdates
		{
			get;
			set;
		}
		#endregion IgnoreScrollUpdates

		#region ActualVerticalScrollbarHeight

		/// <summary>
		/// Thumb length from the last visible UpdateScrollbar pass, used by OnVBarDelta and by the
		/// vertical hit test.
		/// </summary>
		public double ActualVerticalScrollbarHeight
		{
			get
			{
				return _actualVerticalScrollbarHeight;
			}
			private set
			{
				double oldValue = _actualVerticalScrollbarHeight;
				_actualVerticalScrollbarHeight = value;
				if (oldValue != _actualVerticalScrollbarHeight)
				{
					OnPropertyUpdated(ActualVerticalScrollbarHeightPropertyName, oldValue, _actualVerticalScrollbarHeight);
				}
			}
		}
		#endregion ActualVerticalScrollbarHeight

		#region ActualHorizontalScrollbarWidth

		public double ActualHorizontalScrollbarWidth
		{
			get
			{
				return _actualHorizontalScrollbarWidth;
			}
			private set
			{
				double oldValue = _actualHorizontalScrollbarWidth;
				_actualHorizontalScrollbarWidth = value;
				if (oldValue != _actualHorizontalScrollbarWidth)
				{
					OnPropertyUpdated(ActualHorizontalScrollbarWidthPropertyName, oldValue, _actualHorizontalScrollbarWidth);
				}
			}
		}
		#endregion ActualHorizontalScrollbarWidth


		#region ScrollbarStyle

		/// <summary>
		/// Fading and Thin enable the show-then-fade behaviour in the activate and deactivate
		/// methods; other styles only toggle the active flags.
		/// </summary>
		public ScrollbarStyle ScrollbarStyle
		{
			get
			{
				return _scrollbarStyle;
			}
			set
			{
				ScrollbarStyle oldValue = _scrollbarStyle;
				_scrollbarStyle = value;
				if (oldValue != _scrollbarStyle)
				{
					OnPropertyUpdated(ScrollbarStylePropertyName, oldValue, _scrollbarStyle);
				}
			}
		}
		#endregion ScrollbarStyle

		#region HorizontalScrollbarStatus

		public double HorizontalScrollbarStatus
		{
			get
			{
				return _horizontalScrollbarStatus;
			}
			private set
			{
				double oldValue = _horizontalScrollbarStatus;
				_horizontalScrollbarStatus = value;
				if (oldValue != _horizontalScrollbarStatus)
				{
					OnPropertyUpdated(HorizontalScrollbarStatusPropertyName, oldValue, _horizontalScrollbarStatus);
				}
			}
		}
		#endregion HorizontalScrollbarStatus

		#region VerticalScrollbarStatus

		public double VerticalScrollbarStatus
		{
			get
			{
				return _verticalScrollbarStatus;
			}
			private set
			{
				double oldValue = _verticalScrollbarStatus;
				_verticalScrollbarStatus = value;
				if (oldValue != _verticalScrollbarStatus)
				{
					OnPropertyUpdated(VerticalScrollbarStatusPropertyName, oldValue, _verticalScrollbarStatus);
				}
			}
		}
		#endregion VerticalScrollbarStatus

		#region HorizontalAnimation

		public DoubleAnimator HorizontalAnimation
		{
			get
			{
				return _horizontalAnimation;
			}
		}
		#endregion HorizontalAnimation

		#region VerticalAnimation

		public DoubleAnimator VerticalAnimation
		{
			get
			{
				return _verticalAnimation;
			}
		}
		#endregion VerticalAnimation

		#region FromHorizontalStatus

		/// <summary>
		/// End points for the fade interpolation. For example, from 1 to 0 at progress 0.25 gives a
		/// status of 0.75.
		/// </summary>
		private double FromHorizontalStatus { get; set; }

		#endregion FromHorizontalStatus

		#region ToHorizontalStatus

		private double ToHorizontalStatus { get; set; }

		#endregion ToHorizontalStatus

		#region FromVerticalStatus

		private double FromVerticalStatus { get; set; }

		#endregion FromVerticalStatus

		#region ToVerticalStatus

		private double ToVerticalStatus { get; set; }

		#endregion ToVerticalStatus

		#region ExecutionContext

		/// <summary>
		/// Gets or sets the context used for delayed execution.
		/// </summary>
		public IExecutionContext ExecutionContext { get; set; }

		#endregion ExecutionContext

		#region IsVerticalActive

		/// <summary>
		/// True between an activate call and the matching deactivate call, which Update makes in
		/// the same pass.
		/// </summary>
		public bool IsVerticalActive
		{
			get
			{
				return _vActive;
			}
		}
		#endregion IsVerticalActive

		#region IsHorizontalActive

		public bool IsHorizontalActive
		{
			get
			{
				return _hActive;
			}
		}
		#endregion IsHorizontalActive

		#region IsDragging

		/// <summary>
		/// While true, DeactivateVerticalScrollbar leaves the bar active and OnPointerMoved stops
		/// changing hover state.
		/// </summary>
		public bool IsDraggingVBar
		{
			get
			{
				return _isDraggingVBar;
			}
			internal set
			{
				bool oldValue = _isDraggingVBar;
				_isDraggingVBar = value;
				if(oldValue != _isDraggingVBar)
				{
					OnPropertyUpdated(IsDraggingVBarPropertyName, oldValue, _isDraggingVBar);
				}
			}
		}

		public bool IsDraggingHBar
		{
			get
			{
				return _isDraggingHBar;
			}
			internal set
			{
				bool oldValue = _isDraggingHBar;
				_isDraggingHBar = value;
				if (oldValue != _isDraggingHBar)
				{
					OnPropertyUpdated(IsDraggingHBarPropertyName, oldValue, _isDraggingHBar);
				}
			}
		}
		#endregion IsDragging

		#region IsHovering

		public bool IsHoveringVBar
		{
			get
			{
				return _isHoveringVBar;
			}
			internal set
			{
				bool oldValue = _isHoveringVBar;
				_isHoveringVBar = value;
				if (oldValue != _isHoveringVBar)
				{
					OnPropertyUpdated(IsHoveringVBarPropertyName, oldValue, _isHoveringVBar);
				}
			}
		}

		public bool IsHoveringHBar
		{
			get
			{
				return _isHoveringHBar;
			}
			internal set
			{
				bool oldValue = _isHoveringHBar;
				_isHoveringHBar = value;
				if (oldValue != _isHoveringHBar)
				{
					OnPropertyUpdated(IsHoveringHBarPropertyName, oldValue, _isHoveringHBar);
				}
			}
		}
		#endregion IsHovering

		#region Public Methods

		public bool IsOverHThumb(Point point)
		{
			if (!_isHThumbVisible)
				return false;
			// dat is correct, the horizontal mouse position must match the 
			// y-placement of the scrollbar thumb.
			double hbarThickness = (double)this.ActualHorizontalScrollbarWidth/2;
			// The hit band runs along the bottom edge. For example, ViewportHeight 400 and
			// ScrollbarSpan 8 give y 390..398; a thumb centred at 200 with length 60 then covers x
			// 170..230.
			if(point.Y >= ViewportHeight - ScrollbarSpan -2 && point.Y <= ViewportHeight -2)
			{
				if( point.X >= _hThumbTrackPosition - hbarThickness && point.X <= _hThumbTrackPosition + hbarThickness )
				{
					return true;
				}
			}
			return false;
		}

		public bool IsOverVThumb(Point point)
		{
			if(!_isVThumbVisible)
				return false;
			// dat is correct, the vertical mouse position must match the 
			// x-placement of the scrollbar thumb.
			double vbarThickness = (double)this.ActualVerticalScrollbarHeight/2;
			// Mirrors IsOverHThumb along the right edge, with the thumb length taken from
			// ActualVerticalScrollbarHeight.
			if(point.X >= ViewportWidth - ScrollbarSpan -2&& point.X <= ViewportWidth - 2)
			{
				if( point.Y >= _vThumbTrackPosition - vbarThickness && point.Y <= _vThumbTrackPosition + vbarThickness )
				{
					return true;
				}
			}
			return false;
		}

		#endregion Public Methods

		#region Event Handling

		#region HandlePointerMoved

		public void OnPointerMoved(Point point)
		{
			// Hover is frozen while a thumb is dragged, so the active brush stays on even if the
			// pointer leaves the thumb.
			if (this._isDraggingHBar || this._isDraggingVBar)
				return;
			this.IsHoveringHBar = IsOverHThumb(point);
			this.IsHoveringVBar = IsOverVThumb(point);
			
		}
		#endregion HandlePointerMoved

		#region HandlePointerExited

		public void OnPointerLeft()
		{
			this.IsHoveringHBar = false;
			this.IsHoveringVBar = false;
		}
		#endregion HandlePointerExited

		#endregion Event Handling

		#region INotifyPropertyChanged

		public event PropertyChangedEventHandler PropertyChanged;


		#endregion

		public void Focus()
		{
			View.Focus();
		}

		/// <summary>
		/// Takes focus, clears any axis lock left from earlier input, and records the starting
		/// point for the first delta.
		/// </summary>
		internal void OnDragStarted(Point point)
		{
			View.Focus();
			_isVerticalExclusive = false;
			_isHorizontalExclusive = false;
			_isScrollDirectionLocked = false;
			_isDragging = true;
			this._previousDragPosition = new Point(point.X, point.Y);
		}
		internal void OnDragDelta(Point point)
		{
			if(_isDragging)
			{
				double deltaY = point.Y - this._previousDragPosition.Y;
				double deltaX = point.X - this._previousDragPosition.X;

				// The direction is decided once per drag, from the first delta; the axis with the
				// larger movement wins, and a first delta of zero on both axes leaves neither axis
				// exclusive for the rest of the drag.
				if(LockScrollDirection && !_isScrollDirectionLocked)
				{
					this._isScrollDirectionLocked = true;
					
					if(deltaY != 0 || deltaX != 0)
					{
						if(Math.Abs(deltaY) > Math.Abs(deltaX))
						{
							this._isVerticalExclusive = true;
						}
						else
						{
							this._isHorizontalExclusive = true;
						}
					}
				}

				

				// The content moves against the pointer: dragging down by 10 gives ScrollBy(...,
				// -10), which scrolls up.
				this._previousDragPosition = new Point(point.X, point.Y);
				ScrollBy(-deltaX, -deltaY);
			}
		}

		public event ScrollerScrollingEventHandler OnScrolling;
		public event ScrollerScrollingEventHandler OnScrollStart;
		public event ScrollerScrollingEventHandler OnScrollStop;

		/// <summary>
		/// Set true by the first moving Update of a burst and set back to false by the delayed stop
		/// callback.
		/// </summary>
		public bool IsScrolling { get; set; }

		#region ScrollBy

		/// <summary>
		/// Replaces any queued deltas with the distance from the current position to the target, so
		/// earlier ScrollBy calls not yet applied are dropped.
		/// </summary>
		public void ScrollTo(double x, double y)
		{
			View.DetachNativeScroll();
			_pendingScrollX = x - ScrollLeft;
			_pendingScrollY = y - ScrollTop;
			QueueUpdate();
		}

		/// <summary>
		/// Every scroll path detaches native scrolling first; the stop callback in Update attaches
		/// it again.
		/// </summary>
		private void ScrollBy(double deltaX, double deltaY)
		{
			View.DetachNativeScroll();
			_pendingScrollX += deltaX;
			_pendingScrollY += deltaY;
			QueueUpdate();
		}

		/// <summary>
		/// Runs Update synchronously, which also applies and clears any deltas already queued.
		/// </summary>
		private void ScrollByImmediate(double deltaX, double deltaY)
		{
			View.DetachNativeScroll();
			_pendingScrollX += deltaX;
			_pendingScrollY += deltaY;
			Update();
		}

		/// <summary>
		/// Only the first request in a burst reaches the view; later ones just add to the pending
		/// deltas.
		/// </summary>
		private void QueueUpdate()
		{ 
			if(this._pendingUpdate)
				return;
			this._pendingUpdate = true;

			View.RequestWork(this.Update);
		}

		private void Update()
		{
			// The flag is cleared before any events are raised, so a ScrollBy from a handler
			// queues a new Update.
			this._pendingUpdate = false;
			double deltaX = _pendingScrollX;
			double deltaY = _pendingScrollY;

			this._pendingScrollX = 0;
			this._pendingScrollY = 0;

			if(this._isScrollDirectionLocked)
			{
				if(this._isVerticalExclusive)
				{
					deltaX = 0;
				}
				if(this._isHorizontalExclusive)
				{
					deltaY = 0;
				}
			}

			// Showing and then at once deactivating the bar restarts the fade countdown. With
			// _killHTimer false, a running timer is kept and only its start time moves, so the
			// fade begins one delay after the last scroll.
			if (deltaX != 0)
			{
				_killHTimer = false;
				ActivateHorizontalScrollbar();
				DeactivateHorizontalScrollbar();
				_killHTimer = true;
			}
			if (deltaY != 0)
			{
				_killVTimer = false;
				ActivateVerticalScrollbar();
				DeactivateVerticalScrollbar();
				_killVTimer = true;
			}

			// Positions are whole pixels. Math.Round rounds halves to even, so 10.5 becomes 10 and
			// 11.5 becomes 12.
			double newScrollTop = Math.Round(ScrollTop + deltaY);
			double newScrollLeft = Math.Round(ScrollLeft + deltaX);

			if (newScrollTop < 0)
			{
				newScrollTop = 0;
				if(deltaY == 0)
					View.CancelInertia();
			}
			if (newScrollLeft < 0)
			{
				newScrollLeft = 0;
				if(deltaX == 0)
					View.CancelInertia();
			}
			// Content shorter than the viewport gives a negative limit, which is raised to 0. For
			// example, content 300 and viewport 400 give -100, then 0.
			if (newScrollTop + ViewportHeight> ContentHeight)
			{
				newScrollTop = ContentHeight - ViewportHeight;
				if(newScrollTop < 0)
				{
					newScrollTop = 0;
				}

				if(deltaX == 0)
					View.CancelInertia();
			}
			if (newScrollLeft + ViewportWidth > ContentWidth)
			{
				newScrollLeft = ContentWidth - ViewportWidth;
				if(newScrollLeft < 0)
				{
					newScrollLeft = 0;
				}
				if(deltaY == 0)
					View.CancelInertia();
			}

			// The deltas are recomputed after clamping, so a request at an edge becomes zero and
			// raises no events.
			deltaY = newScrollTop - ScrollTop;
			deltaX = newScrollLeft - ScrollLeft;
			if (deltaY != 0 || deltaX != 0)
			{
				try
				{
					SuspendScrollUpdates = true;
					this.IgnoreScrollUpdates = true;
					ScrollTop = newScrollTop;
					ScrollLeft = newScrollLeft;
					UpdateVScrollbar();
					UpdateHScrollbar();
					this.IgnoreScrollUpdates = false;

					if (!this.IsScrolling)
					{
						this.IsScrolling = true;
						if (this.OnScrollStart != null)
						{
							this.OnScrollStart(this, new ScrollerScrollingEventArgs { DeltaX = deltaX, DeltaY = deltaY });
						}
					}

					if (this.OnScrolling != null)
					{
						this.OnScrolling(this, new ScrollerScrollingEventArgs { DeltaX = deltaX, DeltaY = deltaY });
					}

					// Marks the previous scroll's stop callback as superseded and adds this one;
					// see _timerStates.
					if (_timerStates.Count > 0)
						_timerStates[_timerStates.Count - 1] = false;
					_timerStates.Add(true);
					ExecutionContext.ExecuteDelayed(() =>
					{
						if (_timerStates[0])
						{
							if (this.OnScrollStop != null)
							{
								this.OnScrollStop(this, new ScrollerScrollingEventArgs { DeltaX = deltaX, DeltaY = deltaY });
							}
							this.IsScrolling = false;
							View.AttachNativeScroll();
						}
						_timerStates.RemoveAt(0);
					}, 50);
				}
				finally
				{
					// Clearing the suspension pushes both positions to the view even if a handler
					// above threw.
					SuspendScrollUpdates = false;
				}
			}
		}

		#endregion ScrollBy

		#region UpdateScrollbar

		internal void UpdateVScrollbar()
		{
			// NaN content means the size is not known yet, so the thumb is left as it is.
			if (double.IsNaN(this.ContentHeight))
				return;

			UpdateScrollbar(ContentHeight, ViewportHeight, ScrollTop, true);
		}

		internal void UpdateHScrollbar()
		{
			if (double.IsNaN(this.ContentWidth))
				return;

			UpdateScrollbar(ContentWidth, ViewportWidth, ScrollLeft, false);
		}

		/// <summary>
		/// Two values count as equal when they are within 2 pixels of each other.
		/// </summary>
		bool CloseEnough(double value1, double value2)
		{
			if (Math.Abs(value1 - value2) <= 2)
				return true;

			return false;
		}
		/// <summary>
		/// Thumb length is viewport²/content, less the inset, but at least MinScrollbarSize. For
		/// example, viewport 400 and content 1600 give a thumb of 100, a centre range of 50..350,
		/// and at scrollStart 600 (600/1200 = 0.5) a centre of 200. Content no larger than the
		/// viewport always takes the hide branch, so the division below always has a positive
		/// denominator.
		/// </summary>
		void UpdateScrollbar(double contentSize, double viewportSize, double scrollStart, bool isVertical)
		{
			if (viewportSize == 0 || contentSize == 0)
				return;

			double thumbSize = Math.Round(viewportSize / contentSize * viewportSize);
			double trackStart = isVertical ? VerticalTrackStartInset : 0;
			thumbSize -= trackStart;
			if (thumbSize < MinScrollbarSize)
				thumbSize = MinScrollbarSize;
			// Content of 402 in a viewport of 400 gives a thumb of 398, within 2 of the track, so
			// the bar is hidden.
			if (thumbSize >= viewportSize - trackStart || CloseEnough(thumbSize, viewportSize - trackStart))
			{
				if (isVertical)
				{
					_isVThumbVisible = false;
					View.HideVScrollbar();
				}
				else
				{
					_isHThumbVisible = false;
					View.HideHScrollbar();
				}
			}
			else
			{
				double startBound = trackStart + thumbSize / 2;
				double endBound = viewportSize - thumbSize / 2;
				double percent = scrollStart / (contentSize - viewportSize);
				double thumbPos = Math.Round(startBound + ((endBound - startBound) * percent));
				if (isVertical)
				{
					ActualVerticalScrollbarHeight = thumbSize;
					_vThumbTrackPosition = thumbPos;
					_isVThumbVisible = true;
					View.UpdateVScrollbar(thumbPos, thumbSize);
				}
				else
				{
					ActualHorizontalScrollbarWidth = thumbSize;
					_hThumbTrackPosition = thumbPos;
					_isHThumbVisible = true;
					View.UpdateHScrollbar(thumbPos, thumbSize);
				}
			}
			
		}
		#endregion UpdateScrollbar

		#region OnDragCompleted

		/// <summary>
		/// Clears the drag state so the next input starts without an axis lock.
		/// </summary>
		internal void OnDragCompleted(Point point)
		{
			this._isScrollDirectionLocked = false;
			_isHorizontalExclusive = false;
			_isVerticalExclusive = false;
			_isDragging = false;
		}
		#endregion OnDragCompleted

		#region _horizontal_Animation_PropertyChanged

		/// <summary>
		/// Runs on every animator change and moves the status from From toward To by the animator's
		/// progress.
		/// </summary>
		void _horizontalAnimation_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			HorizontalScrollbarStatus = FromHorizontalStatus + (_horizontalAnimation.TransitionProgress * (ToHorizontalStatus - FromHorizontalStatus));
		}
		#endregion _horizontal_Animation_PropertyChanged

		#region _vertical_Animation_PropertyChanged

		void _verticalAnimation_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			VerticalScrollbarStatus = FromVerticalStatus + (_verticalAnimation.TransitionProgress * (ToVerticalStatus - FromVerticalStatus));
		}
		#endregion _vertical_Animation_PropertyChanged

		#region ActivateHorizontalScrollbar

		/// <summary>
		/// Repeated calls do nothing. Under Fading or Thin, any running fade is stopped and the bar
		/// is shown fully. With _killHTimer true, a pending timer is made void by clearing
		/// _hRunning.
		/// </summary>
		internal void ActivateHorizontalScrollbar()
		{
			if (_hActive)
				return;
			if (this.ScrollbarStyle == Navigation.ScrollbarStyle.Fading || this.ScrollbarStyle == Navigation.ScrollbarStyle.Thin)
			{
				if (_horizontalAnimation.AnimationActive())
					_horizontalAnimation.Stop();

				HorizontalScrollbarStatus = 1;

				if (_hRunning && _killHTimer)
					_hRunning = false;
			}

			this._hActive = true;
		}
		#endregion ActivateHorizontalScrollbar

		#region ActivateVerticalScrollbar

		internal void ActivateVerticalScrollbar()
		{
			if (_vActive)
				return;
			
			if (this.ScrollbarStyle == Navigation.ScrollbarStyle.Fading || this.ScrollbarStyle == Navigation.ScrollbarStyle.Thin)
			{
				if (_verticalAnimation.AnimationActive())
					_verticalAnimation.Stop();

				VerticalScrollbarStatus = 1;

				if (_vRunning && _killVTimer)
					_vRunning = false;
			}

			this._vActive = true;
			
		}
		#endregion ActivateVerticalScrollbar

		#region DeactivateHorizontalScrollbar

		/// <summary>
		/// A bar being dragged stays active. Otherwise, under Fading or Thin, the fade countdown is
		/// started or restarted.
		/// </summary>
		internal void DeactivateHorizontalScrollbar()
		{
			if (!_hActive || this._isDraggingHBar)
				return;

			if (this.ScrollbarStyle == Navigation.ScrollbarStyle.Fading || this.ScrollbarStyle == Navigation.ScrollbarStyle.Thin)
			{
				StartHTimer();
			}

			this._hActive = false;
			
		}
		#endregion DeactivateHorizontalScrollbar

		#region DeactivateVerticalScrollbar

		internal void DeactivateVerticalScrollbar()
		{
			if (!_vActive || this._isDraggingVBar)
				return;
			if (this.ScrollbarStyle == Navigation.ScrollbarStyle.Fading || this.ScrollbarStyle == Navigation.ScrollbarStyle.Thin)
			{
				StartVTimer();
			}

			this._vActive = false;
		}
		#endregion DeactivateVerticalScrollbar

		#region StartHTimer

		/// <summary>
		/// Only one check is queued at a time; a later call while it is pending just moves the
		/// start time forward.
		/// </summary>
		private void StartHTimer()
		{
			if (!_hRunning)
			{
				_hRunning = true;
				_hStartTime = ExecutionContext.GetCurrentRelativeTime();
				ExecutionContext.ExecuteDelayed(this.CheckHTimer, _deactivateDuration);
			}
			else
				_hStartTime = ExecutionContext.GetCurrentRelativeTime();
		}
		#endregion StartHTimer

		#region StartVTimer

		private void StartVTimer()
		{
			if (!_vRunning)
			{
				_vRunning = true;
				_vStartTime = ExecutionContext.GetCurrentRelativeTime();
				ExecutionContext.ExecuteDelayed(this.CheckVTimer, _deactivateDuration);
			}
			else
				_vStartTime = ExecutionContext.GetCurrentRelativeTime();
		}
		#endregion StartVTimer

		#region CheckHTimer

		private void CheckHTimer()
		{
			if (!_hRunning)
				return;
			long time = ExecutionContext.GetCurrentRelativeTime();
			// For example, start 1000 and check 1500 gives 500 elapsed, so the fade starts. If the
			// start time was moved to 1300, only 200 has elapsed, and the check is queued again
			// for the remaining 300.
			if (time - _hStartTime >= _deactivateDuration)
			{
				// The fade starts only from a visible bar and never over an animation that is
				// already running.
				if(!this._horizontalAnimation.AnimationActive() && this.HorizontalScrollbarStatus != 0)
				{
					this.FromHorizontalStatus = this.HorizontalScrollbarStatus;
					this.ToHorizontalStatus = 0;
					_horizontalAnimation.Start();
				}
				
				_hRunning = false;
			}
			else
				ExecutionContext.ExecuteDelayed(this.CheckHTimer, (int)(_deactivateDuration - (time - _hStartTime)));
		}
		#endregion CheckHTimer

		#region CheckVTimer

		private void CheckVTimer()
		{
			if (!_vRunning)
				return;
			long time = ExecutionContext.GetCurrentRelativeTime();
			// Same rule as CheckHTimer, applied to the vertical bar.
			if (time - _vStartTime >= _deactivateDuration)
			{
				if (!this._verticalAnimation.AnimationActive() && this.VerticalScrollbarStatus != 0)
				{
					this.FromVerticalStatus = this.VerticalScrollbarStatus;
					this.ToVerticalStatus = 0;
					_verticalAnimation.Start();
				}
				_vRunning = false;
			}
			else
				ExecutionContext.ExecuteDelayed(this.CheckVTimer, (int)(_deactivateDuration - (time - _vStartTime)));
		}
		#endregion CheckVTimer
	}
}
