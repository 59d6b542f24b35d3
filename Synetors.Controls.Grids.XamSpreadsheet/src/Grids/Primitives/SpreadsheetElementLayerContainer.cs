/*
 * Routes mouse input on a spreadsheet element to one pluggable mouse operation at a time, which
 * the subclass picks in GetMouseOperation. Each mouse event first runs VerifyCurrentOperation,
 * which asks for a new operation only while none is active or the current one is back in Ready.
 * The chosen operation gets the view, this container and the control's bounds, and the shared
 * listener so its Cursor and ToolTip changes refresh the cursor and info tip. While this container
 * holds mouse capture, the owning control's MouseOperationWithCapture mirrors the current
 * operation, and operations found in Ready are released on capture loss or mouse leave.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using Synetors.Calculations;
using Synetors.Calculations.Engine;
using Synetors.Collections;
using Synetors.Controls.Primitives;
using Synetors.Documents;
using Synetors.Documents.Excel;
using Synetors.Controls.Menus;
using Synetors.Controls.Grids.Primitives;

namespace Synetors.Controls.Grids.Primitives
{
	internal abstract class SpreadsheetElementLayerContainer<T> : ElementLayerContainer<T>
		where T : class, ISupportPropertyChangeNotifications
	{
		#region Member Variables

		/// <summary>
		/// One listener serves both the view and whichever operation is current; its callback is
		/// the static OnSubObjectPropertyChanged overload, which forwards to the instance handler.
		/// </summary>
		private IPropertyChangeListener _listener;
		private T _view;
		private CustomCursorHelper _cursorHelper;
		/// <summary>
		/// The active operation; while its state is Ready it is idle and VerifyCurrentOperation may
		/// replace it.
		/// </summary>
		private SpreadsheetMouseOperation<T> _currentOperation;
		/// <summary>
		/// Contact type recorded at mouse-down so that OnMouseUp forwards only a matching release;
		/// None accepts any release.
		/// </summary>
		private InputContactChangeType _currentOperationType;
		/// <summary>
		/// Control whose MouseOperationWithCapture is currently set; it is non-null only while this
		/// container holds capture.
		/// </summary>
		private XamSpreadsheet _controlForCapture;
		/// <summary>
		/// Info tip built for the current operation's ToolTip; VerifyToolTip disposes and rebuilds
		/// it.
		/// </summary>
		private InfoTipHelper _toolTipHelper;

		#endregion // Member Variables

		#region Constructor
		internal SpreadsheetElementLayerContainer(T view)
		{
			CoreUtilities.ValidateNotNull(view);

			_listener = new PropertyChangeListener<SpreadsheetElementLayerContainer<T>>(this, OnSubObjectPropertyChanged, false);

			// Stores the view in _view through the listener helper so that the shared listener is
			// attached to it.
			PropertyChangeListenerList.ManageListenerHelper(ref _view, view, _listener, true);

			_cursorHelper = new CustomCursorHelper(this, true);

			// No operation exists yet, so this sets the Auto cursor.
			this.InitializeCursor();

			// A transparent brush, unlike a null background, makes the whole area hit-testable, so
			// mouse events arrive even where nothing is drawn.
			this.Background = Brushes.Transparent;

			XamSpreadsheet control = this.Control;
			// Only bound if a control exists at construction; each change of the control's value
			// reruns touch scroll setup through OnIsTouchSupportEnabledChanged.
			if (control != null)
				this.SetBinding(IsTouchSupportEnabledProperty, new System.Windows.Data.Binding() { Path = new PropertyPath("IsTouchSupportEnabled"), Source = control });
		}
		#endregion

		#region Base Class Override

		protected override void OnGotMouseCapture(MouseEventArgs e)
		{
			XamSpreadsheet control = this.Control;
			// Publishes the current operation to the control as the capturing operation for as
			// long as capture lasts.
			this.ControlForCapture = control;

			base.OnGotMouseCapture(e);
		}

		protected override void OnLostMouseCapture(MouseEventArgs e)
		{
			// Unlinks the control first, then lets the operation react to the loss and releases it
			// only if that leaves it in Ready.
			this.ControlForCapture = null;
			if (_currentOperation != null)
				_currentOperation.OnCaptureLost();

			this.ReleaseOperationIfEnded(ref _currentOperation);

			base.OnLostMouseCapture(e);
		}

		protected override void OnMouseDown(MouseButtonEventArgs e)
		{
			XamSpreadsheet control = this.Control;
			if (control != null)
			{
				// The event is marked handled as soon as a control exists, even if the click goes
				// no further.
				e.Handled = true;

				// If a pending edit cannot be left, the whole click is dropped.
				if (!control.TryExitEditMode(true))
					return;

				DependencyObject elementWithKeyboardFocus = PresentationUtilities.GetElementWithKeyboardFocus();
				// Focus moves to the spreadsheet when nothing has keyboard focus, or when the
				// focused element is neither the control nor passes the IsAncestorOf check against
				// this container.
				if ((elementWithKeyboardFocus == null) || (elementWithKeyboardFocus != control && !PresentationUtilities.IsAncestorOf(this, elementWithKeyboardFocus)))
					XamSpreadsheet.FocusSpreadsheet(control);
			}

			// Non-pressed button states stop here, after the edit-mode and focus handling above.
			if (e.ButtonState != MouseButtonState.Pressed)
				return;

			MouseProxy mouseProxy = new MouseProxy(this, e);

			//Perform a pre-operation

			// An operation is already active
			if (_currentOperation != null && _currentOperation.CurrentState != MouseOperationState.Ready)
			{
				e.Handled = true;

				// Intercept the mouse-down and handle it with the current operation.
				MouseDownInProgressResult result = _currentOperation.OnPreMouseDown(mouseProxy);
				// IgnoreMouseDown leaves the running operation and its capture untouched.
				if (result == MouseDownInProgressResult.IgnoreMouseDown)
					return;

				// Any other result ends capture; CancelOperationAndSkip then drops the click,
				// otherwise the check below may pick a new operation, since ending capture can
				// return the current one to Ready.
				mouseProxy.EndCapture();

				if (result == MouseDownInProgressResult.CancelOperationAndSkip)
					return;
			}

			//Verify there isn't a new operation
			this.VerifyCurrentOperation(e);

			//Fire off the operation
			if (_currentOperation != null)
			{
				// VerifyCurrentOperation resets this to None whenever the operation changes, so
				// the value always belongs to the current operation's press.
				_currentOperationType = mouseProxy.GetChangeType();
				_currentOperation.OnMouseDown(mouseProxy);
				e.Handled = true;

				//Even if the first verify passed, we want to update the cursor immediately in case the mouse-down changed the state.
				this.VerifyCurrentOperation(e);
            }
			

			base.OnMouseDown(e);
		}

		protected override void OnMouseEnter(MouseEventArgs e)
		{
			// Cycle through the operations to figure out if there is a new one
			this.VerifyCurrentOperation(e);

			if (_currentOperation != null)
				_currentOperation.OnMouseEnter(new MouseProxy(this, e));

			base.OnMouseEnter(e);
		}

		protected override void OnMouseLeave(MouseEventArgs e)
		{
			if (_currentOperation != null)
			{
				_currentOperation.OnMouseLeave(new MouseProxy(this, e));

				// An operation that has finished by the time the pointer leaves is detached and
				// the cursor reset.
				this.ReleaseOperationIfEnded(ref _currentOperation);
			}

			base.OnMouseLeave(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			// Cycle through the operations to figure out if there is a new one
			this.VerifyCurrentOperation(e);

			if (_currentOperation != null)
				_currentOperation.OnMouseMove(new MouseProxy(this, e));

			base.OnMouseMove(e);
		}

		protected override void OnMouseUp(MouseButtonEventArgs e)
		{
			if (_currentOperation != null)
			{
				MouseProxy mouseProxy = new MouseProxy(this, e);
				// A release of a different contact type than the one that started the operation is
				// not forwarded, but the operation is still re-verified.
				if (mouseProxy.GetChangeType() == _currentOperationType ||
					_currentOperationType == InputContactChangeType.None)
				{
					_currentOperation.OnMouseUp(mouseProxy);
				}

				// Cycle through the operations to figure out if there is a new one
				this.VerifyCurrentOperation(e);
			}

			base.OnMouseUp(e);
		}
		#endregion

		#region Properties

		/// <summary>
		/// The setter acts only on change: it clears MouseOperationWithCapture on the previous
		/// control and sets the new one to whatever operation is current at that moment, which is
		/// why VerifyCurrentOperation sets it to null and back to republish a changed operation.
		/// </summary>
		private XamSpreadsheet ControlForCapture
		{
			get { return _controlForCapture; }
			set
			{
				if (value != _controlForCapture)
				{
					if (_controlForCapture != null)
						_controlForCapture.MouseOperationWithCapture = null;

					_controlForCapture = value;
					if (_controlForCapture != null)
						_controlForCapture.MouseOperationWithCapture = _currentOperation;
				}
			}
		}

		protected CustomCursorHelper CursorHelper { get { return _cursorHelper; } }

		#endregion // Properties

		#region TouchSupport properties - Dependency property

		private static void OnIsTouchSupportEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			SpreadsheetElementLayerContainer<T> pane = (SpreadsheetElementLayerContainer<T>)d;

			// The subclass may return no touch helper, in which case the flag change has no
			// effect.
			ScrollInfoTouchHelper touchHelper = pane.TouchHelper;
			if (touchHelper != null)
				ScrollInfoTouchHelper.InitializeTouchScrollAreaHelper(touchHelper, pane, (bool)e.NewValue);
		}

		/// <summary>
		/// Defaults to false and is driven only by the binding set up in the constructor.
		/// </summary>
		private static readonly DependencyProperty IsTouchSupportEnabledProperty = DependencyPropertyUtilities.Register("IsTouchSupportEnabled",
				typeof(bool), typeof(SpreadsheetElementLayerContainer<T>), DependencyPropertyUtilities.CreateMetadata(
				KnownBoxes.FalseBox, OnIsTouchSupportEnabledChanged));

		private bool IsTouchSupportEnabled
		{
			get { return (bool)this.GetValue(IsTouchSupportEnabledProperty); }
			set { this.SetValue(IsTouchSupportEnabledProperty, value); }
		}

		#endregion

		#region Private Properties

		/// <summary>
		/// May be null; every caller in this class checks before use.
		/// </summary>
		internal abstract XamSpreadsheet Control { get; }
		internal abstract ScrollInfoTouchHelper TouchHelper { get; }

		public T View { get { return _view; } }
		#endregion // Private Properties

		#region Methods

		/// <summary>
		/// Returning the same instance as the current operation keeps it without reinitialising it;
		/// null means no operation and the Auto cursor.
		/// </summary>
		internal abstract SpreadsheetMouseOperation<T> GetMouseOperation(MouseEventArgs e);

		/// <summary>
		/// Passed to each operation as its ExecuteInTransaction delegate. The action goes through
		/// the control's undo support when the active pane's Owner is an ExcelSheetPaneManager, and
		/// runs directly otherwise or when there is no control.
		/// </summary>
		private void ExecuteInTransaction(SpreadsheetTransactionOperation operation, bool keepSelection, Action action)
		{
			XamSpreadsheet control = this.Control;

			if (control != null)
			{
				SpreadsheetPane activePane = control.ActivePane;

				ExcelSheetPaneManager owner = activePane.Owner as ExcelSheetPaneManager;

				if (owner != null)
					control.ExecuteActionWithUndo(operation, action, null, false, null, keepSelection);
				else
					action();

				return;
			}

			action();
		}

		protected void InitializeCursor()
		{
			// Falls back to SpreadsheetCursor.Auto once ReleaseOperationIfEnded or
			// VerifyCurrentOperation has cleared the operation.
			var mouseCursor = (_currentOperation != null ?_currentOperation.Cursor : SpreadsheetCursor.Auto);

			SpreadsheetCursorManager.InitializeCursorHelper(mouseCursor, this.CursorHelper);

		}

		protected virtual void OnSubObjectPropertyChanged(object sender, string property, object extraInfo)
		{
			// Only the current operation's changes matter here; replaced operations have the
			// listener removed, and the view's own changes fall through.
			if (sender == _currentOperation)
			{
				switch (property)
				{
					case "Cursor":
						this.InitializeCursor();
						break;
					case "ToolTip":
						this.VerifyToolTip();
						break;
				}
			}
		}

		private static void OnSubObjectPropertyChanged(SpreadsheetElementLayerContainer<T> panel, object sender, string property, object extraInfo)
		{
			panel.OnSubObjectPropertyChanged(sender, property, extraInfo);
		}

		/// <summary>
		/// Detaches an operation that is back in Ready: clears the capture link, its transaction
		/// delegate and its initialisation, then nulls the passed field so the next
		/// VerifyCurrentOperation picks afresh.
		/// </summary>
		private void ReleaseOperationIfEnded(ref SpreadsheetMouseOperation<T> operation)
		{
			if (operation != null && operation.CurrentState == MouseOperationState.Ready)
			{
				this.ControlForCapture = null;

				operation.ExecuteInTransaction = null;
				operation.Initialize(null, null, Rect.Empty);
				operation = null;

				this.InitializeCursor();
			}
		}
		private void VerifyCurrentOperation(MouseEventArgs e)
		{
			// A running operation is never replaced mid-gesture; only a null or Ready operation
			// allows a new pick.
			if (_currentOperation == null || _currentOperation.CurrentState == MouseOperationState.Ready)
			{
				SpreadsheetMouseOperation<T> newOperation = this.GetMouseOperation(e);

				// Reference comparison: when the subclass hands back the same reused instance,
				// nothing below runs and the operation keeps its state.
				if (newOperation != _currentOperation)
				{
					SpreadsheetMouseOperation<T> oldOperation = _currentOperation;

					_currentOperation = newOperation;

					// The old operation is reset and unhooked so its later changes no longer reach
					// this container.
					if (oldOperation != null)
					{
						oldOperation.Initialize(null, null, Rect.Empty);
						oldOperation.ExecuteInTransaction = null;
						SpreadsheetUtilities.RemoveListener(oldOperation, _listener);
					}

					if (newOperation != null)
						SpreadsheetUtilities.AddListener(newOperation, _listener, false);

					_currentOperationType = InputContactChangeType.None;

					XamSpreadsheet controlForCapture = this.ControlForCapture;
					// Setting null then the saved control republishes MouseOperationWithCapture
					// for the new operation; if there is none, the link stays cleared.
					if (controlForCapture != null)
					{
						this.ControlForCapture = null;

						if (newOperation != null)
							this.ControlForCapture = controlForCapture;
					}

					if (newOperation != null)
					{
						XamSpreadsheet control = this.Control;
						Rect availableRect = Rect.Empty;
						if (control != null)
						{
							// The control's full bounds in this container's coordinates; if the
							// transform throws, for example when the two visuals share no common
							// ancestor, the operation gets Rect.Empty.
							try { availableRect = control.TransformToVisual(this).TransformBounds(new Rect(0, 0, control.ActualWidth, control.ActualHeight)); }
							catch { }
						}

						// The delegate is set before Initialize so the operation can use it from
						// the start.
						newOperation.ExecuteInTransaction = this.ExecuteInTransaction;
						newOperation.Initialize(this.View, this, availableRect);
					}

					this.InitializeCursor();
					this.VerifyToolTip();
				}
			}
		}

		internal void VerifyToolTip()
		{
			XamSpreadsheet control = this.Control;
			// Tips appear only while ToolTipService is enabled on the control.
			bool toolTipEnabled = control != null && ToolTipService.GetIsEnabled(control);

			// Because a non-null helper itself meets this condition, any existing tip is always
			// disposed, and each call rebuilds it from scratch.
			if (_currentOperation == null || _currentOperation.ToolTip == null ||
				_toolTipHelper != null || !toolTipEnabled)
			{
				if (_toolTipHelper != null)
				{
					InfoTipHelper toolTipHelper = _toolTipHelper;
					_toolTipHelper = null;
					toolTipHelper.Dispose();
				}
			}

			if (toolTipEnabled && _currentOperation != null && _currentOperation.ToolTip != null)
			{
				SpreadsheetResourceProvider resourceProvider = control != null ? control.ResourceProviderResolved : null;

				ContentPresenter contentPresenter = new ContentPresenter();

				// With hit testing off, the tip content does not take the pointer away from this
				// container.
				contentPresenter.IsHitTestVisible = false;

				if (resourceProvider != null)
					contentPresenter.ContentTemplate = (DataTemplate)resourceProvider[SpreadsheetResourceId.ToolTipTemplate];

				contentPresenter.Content = _currentOperation.ToolTip;
				// Placed at the operation's ToolTip.Position relative to this container.
				_toolTipHelper = new InfoTipHelper(contentPresenter, this, this, Rect.Empty, _currentOperation.ToolTip.Position, InfoTipPlacement.UseRelativePoint);
				_toolTipHelper.IsHitTestVisible = false;
				_toolTipHelper.Show();
			}
		}
		#endregion
	}
}
