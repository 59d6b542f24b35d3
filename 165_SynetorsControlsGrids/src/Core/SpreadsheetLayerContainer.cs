/*
 * Routes mouse input for one layer of a spreadsheet view to a single current mouse operation. A
 * concrete subclass supplies the operation for an input through GetMouseOperation.
 * VerifyCurrentOperation swaps it in only when there is no operation or the current one has gone
 * idle, and rewires its listener, transaction callback, capture and bounds. Capture is held
 * through the Spreadsheet's MouseOperationWithCapture, while cursor and tooltip follow the
 * operation's own properties, reaching the owner through the listener. Operations that return to
 * NoInteractionInProgress are released after mouse leave and after capture loss.
 */
using System;
using Synetors.Controls.Menus;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Synetors.Controls.Core;
using Synetors.Controls.Primitives;
using Synetors.Documents.Excel;
using Synetors.Collections;
using Synetors.Controls.Interactions;
using Synetors.Documents.Excel.SaveOptions;
using Synetors.Documents.Excel.Sorting;
using Synetors.Documents.Excel.FilterOperands;
using System.Windows.Automation.Peers;
using Synetors.Controls.Grids.Primitives;
using Synetors.Controls.Grids.Automation;
using System.Windows.Controls.Primitives;
using Synetors.Controls.Grids.Core;
using Synetors.Controls.Editors;
using Synetors.Utilities;
using Synetors.Documents.Excel.DataVisualization;

namespace Synetors.Controls.Grids.Core
{
    internal abstract class SpreadsheetLayerContainer<T> where T : class, ISupportPropertyChangeNotifications
    {
        IPropertyChangeListener _listener;
        
        T _view;
        private SpreadsheetMouseOperation<T> _currentOperation;
        private InputContactChangeType _currentOperationType;
        private Spreadsheet _controlForCapture;

        /// <summary>
        /// Setting a different control clears the old control's MouseOperationWithCapture and then
        /// hands the current operation to the new one. Setting the same control does nothing, so
        /// changing only the operation needs a reset to null and back, as VerifyCurrentOperation
        /// does.
        /// </summary>
        private Spreadsheet ControlForCapture
        {
            get { return _controlForCapture; }
            set
            {
                if (value != _controlForCapture)
                {
                    if (_controlForCapture != null)
                    {
                        _controlForCapture.MouseOperationWithCapture = null;
                    }
                    _controlForCapture = value;
                    if (_controlForCapture != null)
                    {
                        _controlForCapture.MouseOperationWithCapture = _currentOperation;
                    }
                }
            }
        }

        internal abstract SpreadsheetMouseOperation<T> GetMouseOperation(InputProxy proxy);

        internal readonly ISpreadsheetLayerContainerOwner Owner;
        /// <summary>
        /// The view must not be null. The listener is attached to the view, and the cursor starts
        /// as None because there is no operation yet.
        /// </summary>
        internal SpreadsheetLayerContainer(T view, ISpreadsheetLayerContainerOwner owner)
        {
            CoreUtilities.ValidateNotNull(view);
            this.Owner = owner;
            this._listener = new PropertyChangeListener<SpreadsheetLayerContainer<T>>(this,
                              OnSubObjectPropertyChanged, false);

            PropertyChangeListenerList.ManageListenerHelper<T>(ref this._view, view, this._listener, true);

            this.InitializeCursor();
        }

        SpreadsheetCursor _cursor;
        /// <summary>
        /// The owner is told only when the cursor actually changes.
        /// </summary>
        public SpreadsheetCursor Cursor
        {
            get { return this._cursor; }
            private set
            {
                if (value != this._cursor)
                {
                    this._cursor = value;
                    this.Owner.OnCursorChanged(value);
                }
            }
        }
        internal abstract Spreadsheet Control
        {
            get;
        }

        /// <summary>
        /// Handed to each new operation. When the active pane's owner is an ExcelSheetPaneManager,
        /// the action runs through ExecuteActionWithUndo with the given operation and
        /// keepSelection. With no control, or any other pane owner, it runs directly without undo.
        /// </summary>
        private void ExecuteInTransaction(SpreadsheetTransactionOperation operation, bool keepSelection, Action action)
        {
            Spreadsheet sheet = this.Control;
            if (sheet != null)
            {
                SpreadsheetPane activePane = sheet.ActivePane;
 
                ExcelSheetPaneManager paneManager = activePane.Owner as ExcelSheetPaneManager;
                // poke back into the spreadsheet itself to perform that actual undoable operation in
                // a transaction, with undo descriptions
                if(paneManager != null)
                {
                    sheet.ExecuteActionWithUndo(operation, 
                    action, null, false, null, keepSelection, false);
                    return;
                }
            }
            action();
            
        }

        protected void InitializeCursor() 
        {
            
            this.Cursor = (this._currentOperation != null) ? this._currentOperation.Cursor : SpreadsheetCursor.None;
        }

        public T View
        {
            get { return this._view; }
        }

        /// <summary>
        /// Points capture at the current control, which then carries the current operation.
        /// </summary>
        internal void OnGotMouseCapture()
        {
            Spreadsheet sheet = this.Control;
            this.ControlForCapture = sheet;
        }

        /// <summary>
        /// Capture is cleared before the operation hears of the loss, and the operation is dropped
        /// if that leaves it idle.
        /// </summary>
        internal void OnLostMouseCapture()
        {
            this.ControlForCapture = null;
            if (this._currentOperation != null)
            {
                this._currentOperation.OnCaptureLost();
            }

            this.ReleaseOperationIfEnded(ref this._currentOperation);
        }

        /// <summary>
        /// Returns true when the spreadsheet or an operation took the input. If leaving edit mode
        /// fails, the press stops there and reaches no operation.
        /// </summary>
        internal bool OnMouseDown(InputProxy proxy)
        {
            bool handled = false;
            Spreadsheet sheet = this.Control;
            // clear focus if need be.
            if (sheet != null)
            {
                handled = true;
                if (!sheet.TryExitEditMode(true))
                {
                    // if the cell could not be saved the edit is not going to be completed
                    // ignore the mouse down
                    return handled;
                }
                this.Owner.FocusControlIfNeeded();
            }
           
            // if the is anything pressed, try to get its corresponding eleement
            if (proxy.IsInputContactPressed())
            {
                // An operation already in progress is asked first. IgnoreMouseDown keeps it
                // running untouched, any other result ends the capture, CancelOperationAndSkip
                // also stops the press there, and the remaining results go on to normal press
                // handling.
                if (this._currentOperation != null && 
                    this._currentOperation.CurrentState != MouseOperationState.NoInteractionInProgress)
                {
                    handled = true;
                    MouseDownInProgressResult result = this._currentOperation.OnPreMouseDown(proxy);
                    if (result == MouseDownInProgressResult.IgnoreMouseDown)
                    {
                        return handled;
                    }
                    proxy.EndCapture();
                    if (result == MouseDownInProgressResult.CancelOperationAndSkip)
                    {
                        return handled;
                    }
                }

                // Picks an operation for this press only if there is none or the current one is
                // idle.
                this.VerifyCurrentOperation(proxy);

                if (this._currentOperation != null)
                {
                    // Records which kind of input started the operation; OnMouseUp only finishes
                    // the operation for the same kind.
                    this._currentOperationType = proxy.GetChangeType();
                    this._currentOperation.OnMouseDown(proxy);
                    // don't allow bubble if we have a mouse operation
                    handled = true;
                    // Checked again because the press may already have ended the operation,
                    // letting another take over.
                    this.VerifyCurrentOperation(proxy);
                }
            }
            return handled;
        }

        internal void OnMouseEnter(InputProxy proxy)
        {
            this.VerifyCurrentOperation(proxy);
            if (this._currentOperation != null)
            {
                this._currentOperation.OnMouseEnter(proxy);
            }
        }

        internal void OnMouseLeave(InputProxy proxy)
        {
            if (this._currentOperation != null)
            {
                this._currentOperation.OnMouseLeave(proxy);
                // An operation left idle by the leave is released, which also resets the cursor.
                this.ReleaseOperationIfEnded(ref _currentOperation);
            }
        }

        internal void OnMouseMove(InputProxy proxy)
        {
            this.VerifyCurrentOperation(proxy);

            if (this._currentOperation != null)
            {
                this._currentOperation.OnMouseMove(proxy);
            }
        }

        internal void OnMouseUp(InputProxy proxy)
        {
            if (this._currentOperation != null)
            {
                // The operation finishes only when the release matches the input kind that pressed
                // it, or when the kind is None because the operation was swapped in without a
                // press. Capture is dropped before the operation's OnMouseUp runs.
                if (proxy.GetChangeType() == this._currentOperationType || this._currentOperationType == InputContactChangeType.None)
                {
                    this.ControlForCapture = null;
                    this._currentOperation.OnMouseUp(proxy);
                }
                this.VerifyCurrentOperation(proxy);
            }
        }

        protected virtual void OnSubObjectPropertyChanged(object sender, string property, object extraInfo)
        {
            // Only the current operation's properties matter: Cursor refreshes the container's
            // cursor and ToolTip re-evaluates the tooltip.
            if (sender == this._currentOperation)
            {
                switch (property)
                {
                    case "Cursor":
                        this.InitializeCursor();
                        break;
                    case "ToolTip":
                        VerifyToolTip();
                        break;
                }
            }
        }
        static void OnSubObjectPropertyChanged(SpreadsheetLayerContainer<T> panel, object sender, string property, object extraInfo)
        {
            panel.OnSubObjectPropertyChanged(sender, property, extraInfo);
        }

        /// <summary>
        /// Takes the field by reference so it can null it. An idle operation loses capture and its
        /// transaction callback and is reset with empty bounds, and the cursor falls back to None.
        /// </summary>
        void ReleaseOperationIfEnded(ref SpreadsheetMouseOperation<T> operation)
        {
            if (operation != null && operation.CurrentState == MouseOperationState.NoInteractionInProgress)
            {
                this.ControlForCapture = null;
                operation.ExecuteInTransaction = null;
                operation.Initialize(null, Rect.Empty, Rect.Empty);

                operation = null;
                this.InitializeCursor();
            }
        }

        void VerifyCurrentOperation(InputProxy proxy)
        {
            // A running operation is never replaced; only an absent or idle one is.
            if (this._currentOperation == null
                || (this._currentOperation.CurrentState == MouseOperationState.NoInteractionInProgress))
            {
                SpreadsheetMouseOperation<T> newOperation = this.GetMouseOperation(proxy);

                if (newOperation != this._currentOperation)
                {
                    SpreadsheetMouseOperation<T> oldOp = this._currentOperation;
                    this._currentOperation = newOperation;

                    if (oldOp != null)
                    {
                        // The outgoing operation is reset, detached from transactions and no
                        // longer reports to this container's listener.
                        oldOp.Initialize(null, Rect.Empty, Rect.Empty);
                        oldOp.ExecuteInTransaction = null;
                        SpreadsheetUtilities.RemoveListener(oldOp, this._listener);
                    }
                    if (newOperation != null)
                    {
                        SpreadsheetUtilities.AddListener(newOperation, this._listener);
                    }

                    // Reset so the next mouse-up can finish the new operation until a press
                    // records a kind.
                    this._currentOperationType = InputContactChangeType.None;
                    // preserve mouse capture.
                    Spreadsheet sheet = this.ControlForCapture;
                    // If capture was held, it is re-seated on the same control so
                    // MouseOperationWithCapture now refers to the new operation; with no new
                    // operation, capture is released.
                    if (sheet != null)
                    {
                        this.ControlForCapture = null;
                        if (newOperation != null)
                        {
                            this.ControlForCapture = sheet;
                        }
                    }

                    if (newOperation != null)
                    {
                        
                        Spreadsheet currentSheet = this.Control;
                        Rect controlBounds = this.Owner.GetRelativeSpreadsheetControlBounds();
                        Size layerSize = this.Owner.GetLayerContainerSize();
                        newOperation.ExecuteInTransaction = this.ExecuteInTransaction;
                        // The operation gets the view, the layer area placed at the origin, and
                        // the spreadsheet bounds the owner reports.
                        newOperation.Initialize(this.View, new Rect(0, 0, layerSize.Width, layerSize.Height), controlBounds);
                    }

                    this.InitializeCursor();
                    this.VerifyToolTip();
                }
            }
        }

        internal void VerifyToolTip()
        {
            // Hides the tooltip when there is none or tooltips are not allowed, and otherwise
            // shows the current one, so calling this after any change brings the owner in line.
            bool tooltipAllowed = this.Owner.IsToolTipAllowed();
            if (this._currentOperation == null
                || this._currentOperation.ToolTip == null
                || !tooltipAllowed)
            {
                this.Owner.HideToolTip();
            }
            if ( tooltipAllowed
                && this._currentOperation != null 
                && this._currentOperation.ToolTip != null)
            {
                this.Owner.ShowToolTip(this._currentOperation.ToolTip);
            }
        }
    }
}
