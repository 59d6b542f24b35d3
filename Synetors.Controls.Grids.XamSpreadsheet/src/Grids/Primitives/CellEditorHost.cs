namespace Synetors.Controls.Grids.Primitives
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Controls;
    using System.Windows;
    using System.Windows.Media;
    using Synetors;
    using System.Windows.Documents;
    using System.Windows.Input;
    using Synetors.Controls.Grids;
    using System.Windows.Media.TextFormatting;
    using System.Windows.Automation.Peers;
    using Synetors.Documents.Excel;
    using Synetors.Documents.Core;
    using System.Windows.Threading;
    using System.Collections.Specialized;
    using Synetors.Controls.Primitives;

    /// <summary>
    /// A class that encapsulates the content for a cell editor.
    /// </summary>
    internal class CellEditorHost : System.Windows.Controls.Panel
    {
        #region Member Variables

        /// <summary>
        /// Extra width reserved on each side of the text so the caret stays visible at the edges.
        /// EnterEditMode subtracts it from the left and right indents, and MeasureOverride adds it
        /// back twice when sizing the editor.
        /// </summary>
        private const double CaretPaddingWidth = 5d;

        private XamSpreadsheet _control;
        private IPropertyChangeListener _listener;
        private RectangleGeometry _clipGeometry;

        internal readonly Synetors.Controls.Primitives.ElementPixelConverter PixelConverter;

        private Grid _editorContainer;
        private SpreadsheetCellEditorBase _editor;
        private SpreadsheetCell? _cell;
        private SpreadsheetCellRange _cellRange;
        private SpreadsheetCellRange _cellRangeForPositioning;
        private SpreadsheetPane _pane;
        private ExcelSheetPaneManager _sheetManager;

        private Panel _editorHostPanel;
        private System.Windows.Media.Brush _background;
        private Rect _actualCellBounds;
        private SpreadsheetCellEditInfo _cellInfo;
        private double _preferredWidth;
        private Rect _lastArrangeRect;
        private DispatcherOperation _focusChangeOperation;
        private IWorkbookBrushFactory _brushFactory;

        private bool _isTextMeasureNeeded = true;

        /// <summary>
        /// Text and decorations are left alone when local Run values are reset. Text has just been
        /// assigned and decorations are set on purpose, so clearing them would wipe out the new
        /// value.
        /// </summary>
        private static readonly DependencyProperty[] RunPropertiesToSkipForReset = new DependencyProperty[] { Run.TextProperty, Run.TextDecorationsProperty };

        #region FlowDocumentEditorValue class

        /// <summary>
        /// Snapshot of the editor's FlowDocument as a cell value. The plain text is captured once,
        /// when the snapshot is built, so later edits to the document do not change
        /// UnformattedText.
        /// </summary>
        private class FlowDocumentEditorValue : ISpreadsheetEditorValue
        {
            private FlowDocument _document;
            private WorksheetCellFormatData _editCellFormat;
            private string _unformattedText;

            internal FlowDocumentEditorValue(FlowDocument document, WorksheetCellFormatData editCellFormat)
            {
                _document = document;
                _editCellFormat = editCellFormat;
                string text = new TextRange(document.ContentStart, document.ContentEnd).Text;
                // A TextRange over a whole FlowDocument ends with the paragraph break. Dropping it
                // keeps the committed text from gaining a trailing line break. For example,
                // "abc\r\n" becomes "abc".
                if (text.EndsWith("\r"))
                {
                    text = text.Substring(0, text.Length - 1);
                }
                else if (text.EndsWith("\r\n"))
                {
                    text = text.Substring(0, text.Length - 2);
                }
                _unformattedText = text;
            }

            public IGFormattedTextDocument CreateDocument(out bool hadNonDefaultSettings)
            {
                // Passing null for initializeDocumentProps means the document-level font settings
                // are applied only when the content had non-default settings.
                return CellEditorHost.CreateFormattedTextDocument(_document, _editCellFormat, null, out hadNonDefaultSettings);
            }

            public string UnformattedText 
            { 
                get 
                { 
                    return _unformattedText; 
                } 
            }

            public WorksheetCellFormatData EditCellFormat 
            { 
                get 
                { 
                    return _editCellFormat; 
                } 
            }
        }

        #endregion // FlowDocumentEditorValue

        #endregion // Member Variables

        #region Constructor

        internal CellEditorHost(XamSpreadsheet control)
        {
            CoreUtilities.ValidateNotNull(control);

            this._control = control;

            // The listener is handed to the pane and to its scroll regions through the Pane
            // setter. Scroll and collection changes then come back to
            // OnPrivateSubObjectPropertyChanged.
            this._listener = new PropertyChangeListener<CellEditorHost>(
                this,
                OnPrivateSubObjectPropertyChanged,
                false);

            // Keeps the host above the grid content inside the pane's panel.
            System.Windows.Controls.Panel.SetZIndex(this, 10000);
            // The clip is reset to the full arrange size on each arrange, so nothing drawn by the
            // host spills outside the panel.
            this.Clip = _clipGeometry = new System.Windows.Media.RectangleGeometry();

            this.PixelConverter = new Synetors.Controls.Primitives.ElementPixelConverter(this, this.OnPixelOffsetChanged);

            this._editorContainer = new Grid();
            // A transparent background makes the whole container hit-testable, not just the text.
            this._editorContainer.Background = System.Windows.Media.Brushes.Transparent;

            this.Children.Add(this._editorContainer);

            // The editor is created once and reused for every cell. Entering and leaving edit mode
            // only reconfigures it.
            SpreadsheetCellEditor editor = new SpreadsheetCellEditor();
            editor.BorderThickness = new Thickness(0d);
            editor.Background = System.Windows.Media.Brushes.Transparent;
            editor.Margin = new Thickness(0d);
            editor.Padding = new Thickness(0d);
            editor.TextChanged += this.OnEditorTextChanged;
            editor.KeyDown += this.OnEditorKeyDown;
            editor.Spreadsheet = this._control;
            this._editor = editor;
            this._editorContainer.Children.Add(editor);

            // The host starts hidden (opacity 0, not hit-testable) with an empty one-run document.
            // IsInEditMode depends on the opacity.
            this.InitializeForEditMode(false);
        }

        #endregion // Constructor

        #region Base class overrides

        #region ArrangeOverride
        /// <summary>
        /// Override of <see cref="FrameworkElement.ArrangeOverride"/>.
        /// </summary>
        /// <param name="finalSize">The final arrangement area.</param>
        /// <returns>The amount of space that the on-screen editor takes up inside the cell.</returns>
        protected override Size ArrangeOverride(Size finalSize)
        {
            SpreadsheetPane pane = this._pane;
            // Uses the positioning range, which can be wider than the cell when the text is
            // centered across the selection.
            SpreadsheetCellRange cellRange = this._cellRangeForPositioning;

            bool isInEditMode = this.IsInEditMode;
            // Outside edit mode the hidden editor still follows the active cell. That way it is
            // already in place when editing starts.
            if (!isInEditMode)
            {
                cellRange = this._control.ActiveCellAsRange;
                pane = this._control.ActiveCellPane;
            }

            if (pane != null)
            {
                // Verifying ensures we're in the same coordinate system as the spreadsheet.
                Synetors.Controls.Primitives.ElementPixelConverter elementToPixelConverter = this.PixelConverter;
                if (!elementToPixelConverter.IsInitialized)
                    elementToPixelConverter.Verify();

                // Size of one device pixel in logical units. For example, at 150% DPI the factor
                // is 1.5, so a pixel is about 0.667 units.
                double pixelSize = 1.0 / elementToPixelConverter.LogicalToDevicePixelFactor;

                // The window offset is subtracted after snapping. Snapping then happens in window
                // pixel space, and the result maps back to panel coordinates.
                double pixelOffsetX = -elementToPixelConverter.LastWindowOffset.X;
                double pixelOffsetY = -elementToPixelConverter.LastWindowOffset.Y;

                double zoom = pane.RowScrollRegion.ZoomLevel;

                double availableWidth = finalSize.Width;
                double availableHeight = finalSize.Height;

                // The offsets are unzoomed sheet units. They are multiplied by zoom below to get
                // panel coordinates.
                double x = pane.ColumnScrollRegion.GetRelativeOffset(cellRange.FirstColumn, true);
                double y = pane.RowScrollRegion.GetRelativeOffset(cellRange.FirstRow, true);
                double xEnd = pane.ColumnScrollRegion.GetRelativeOffset(cellRange.LastColumn, false);
                double yEnd = pane.RowScrollRegion.GetRelativeOffset(cellRange.LastRow, false);

                // Preserve the original right edge location.
                double originalXEnd = xEnd;
                double originalYEnd = yEnd;

                // While the row that the editor is placed in has its height governed by 
                // the height of the cell, let the editor extend below it so that its 
                // content is not clipped.
                yEnd = Math.Max(yEnd, y + this._editorContainer.DesiredSize.Height);

                // Check the horizontal alignment and move the bounds accordingly.
                if (isInEditMode)
                    this.AdjustHorizontalForAlignment(pane, zoom, availableWidth, pixelSize, ref x, ref xEnd);

                // Account for the size of the cell borders and grid lines - those are all now
                // rendered bottom/right only so subtracting one pixel ensures the editor is not
                // rendered over the border/grid line
                //
                // Normally we'd round down the floats for a cell's position in order to make the start
                // position. However - since we are positioning the editor's left edge at a whole pixel
                // offset, we need to round up - otherwise we can position the editor right on the edge
                // of a border pixel and so the caret ends up being part of the grid content.
                double xWhole = Math.Max(Math.Min(xEnd - x, (availableWidth - x * zoom) / zoom) - pixelSize, 0);
                double yWhole = Math.Max(Math.Min(yEnd - y, (availableHeight - y * zoom) / zoom) - pixelSize, 0);

                // Now create whole pixel boundaries approximating the float values given above:
                double xPos = elementToPixelConverter.SnapUp(x * zoom) - pixelOffsetX;
                double xPosEnd = elementToPixelConverter.SnapUp((x * zoom) + xWhole) - pixelOffsetX;
                double yPos = elementToPixelConverter.SnapUp(y * zoom) - pixelOffsetY;
                double yPosEnd = elementToPixelConverter.SnapUp((y * zoom) + yWhole) - pixelOffsetY;

                // Negative sizes are clamped, because the snapped end can land before the snapped
                // start once clamping has reduced the size to 0.
                Rect arrange = new Rect(xPos, yPos, Math.Max(xPosEnd - xPos, 0), Math.Max(yPosEnd - yPos, 0));
                _editorContainer.Arrange(arrange);

                // When the editor moves, raise the focus changed automation event asynchronously
                // so that automation clients pick up the new location of the editor.
                if (this._lastArrangeRect != arrange)
                {                    
                    this._lastArrangeRect = arrange;

                    // Only one focus-changed notification is queued at a time. Moves that happen
                    // before it runs are covered by that single event.
                    if (_focusChangeOperation == null)
                    {
                        var automationPeer = UIElementAutomationPeer.FromElement(_editor);

                        if (null != automationPeer)
                        {
                            _focusChangeOperation = Dispatcher.BeginInvoke((Action)(() =>
                            {
                                // Cleared first so that a later move can queue a new notification.
                                this._focusChangeOperation = null;

                                // The automation peer is looked up again, because the editor may
                                // have lost its peer by the time the queued call runs.
                                var currentAP = UIElementAutomationPeer.FromElement(_editor);

                                if (null != currentAP)
                                    currentAP.RaiseAutomationEvent(AutomationEvents.AutomationFocusChanged);
                            }));
                        }
                    }
                }

                // These use the cell's own right and bottom edges, not the edges stretched for
                // text overflow. The background therefore covers the cell itself.
                double xPosEndForPositions = elementToPixelConverter.SnapUp(originalXEnd * zoom) - pixelOffsetX;
                double yPosEndForPositions = elementToPixelConverter.SnapUp(originalYEnd * zoom) - pixelOffsetY;

                // This is used to determine whether the actual cell bounds have changed
                // to know when we need to repaint.
                Rect prevBounds = this._actualCellBounds;

                this._actualCellBounds = new Rect(
                    xPos, yPos,
                    Math.Max(xPosEndForPositions - xPos - pixelSize, 0),
                    Math.Max(yPosEndForPositions - yPos - pixelSize, 0));

                // see if any partial rows were clipped. We won't have any partial columns
                // due to how panes work.
                WorksheetItemPosition itemOffset = pane.RowScrollRegion.GetItemFromRelativeOffset(yEnd - pixelSize);
                if (itemOffset.Index > this._cellRangeForPositioning.LastRow)
                {
                    // slightly adjust the value so that we don't get a partial row rendered at the bottom
                    double newYEnd = pane.RowScrollRegion.GetRelativeOffset(itemOffset.Index, false);
                    // When this happens, the background height is cut back to the end of that row
                    // so no row is painted only partly. Only the background union below uses this
                    // value.
                    yWhole = Math.Max(Math.Min(newYEnd - y, (availableHeight - y * zoom) / zoom) - pixelSize, 0);
                }

                // The background covers both the cell and the area the editor occupies.
                this._actualCellBounds.Union(new Rect(
                    xPos, yPos,
                    Math.Max(xWhole * zoom, 0),
                    Math.Max(yWhole * zoom, 0)));

                // Ensure the clipped text gets invalidated.
                if (isInEditMode && this._actualCellBounds != prevBounds)
                    this.InvalidateVisual();
            }

            Rect arrangeClip = new Rect(0, 0, finalSize.Width, finalSize.Height);
            _clipGeometry.Rect = arrangeClip;

            return finalSize;
        }
        #endregion //ArrangeOverride

        #region MeasureOverride
        /// <summary>
        /// Override of <see cref="FrameworkElement.MeasureOverride"/>.
        /// </summary>
        /// <param name="availableSize">The amount of space we can occupy.</param>
        /// <returns>The desired size.</returns>
        protected override Size MeasureOverride(Size availableSize)
        {
            // This must mirror ArrangeOverride, so that the size measured here matches the size
            // arranged there.
            SpreadsheetPane pane = this._pane;
            SpreadsheetCellRange cellRange = this._cellRangeForPositioning;

            bool isInEditMode = this.IsInEditMode;
            if (!isInEditMode)
            {
                cellRange = this._control.ActiveCellAsRange;
                pane = this._control.ActiveCellPane;
            }

            if (pane != null)
            {
                // See the note in ArrangeOverride.
                Synetors.Controls.Primitives.ElementPixelConverter elementToPixelConverter = this.PixelConverter;
                if (!elementToPixelConverter.IsInitialized)
                    elementToPixelConverter.Verify();

                double pixelSize = 1.0 / elementToPixelConverter.LogicalToDevicePixelFactor;

                double zoom = pane.RowScrollRegion.ZoomLevel;

                double availableWidth = availableSize.Width;
                double availableHeight = availableSize.Height;

                double x = pane.ColumnScrollRegion.GetRelativeOffset(cellRange.FirstColumn, true);
                double y = pane.RowScrollRegion.GetRelativeOffset(cellRange.FirstRow, true);
                double xEnd = pane.ColumnScrollRegion.GetRelativeOffset(cellRange.LastColumn, false);
                double yEnd = pane.RowScrollRegion.GetRelativeOffset(cellRange.LastRow, false);

                // The preferred width includes the indents on both sides so we need to adjust the
                // text width accordingly.
                //
                if (isInEditMode && _isTextMeasureNeeded)
                {
                    _isTextMeasureNeeded = false;
                    _preferredWidth = this.GetPreferredTextWidth();
                    Thickness indent = this._editor.Padding;
                    // Adds back the caret padding that was subtracted from each indent. This makes
                    // the preferred width cover the text, the indents and the caret room.
                    _preferredWidth += indent.Left + indent.Right + (CaretPaddingWidth * 2);
                }

                if (isInEditMode)
                    this.AdjustHorizontalForAlignment(pane, zoom, availableWidth, pixelSize, ref x, ref xEnd);

                // Account for the size of the cell borders and grid lines - those are all now
                // rendered bottom/right only so subtracting one pixel ensures the editor is not
                // rendered over the border/grid line
                double width = Math.Max(Math.Min(xEnd - x, (availableWidth - x * zoom) / zoom) - pixelSize, 0);

                // The height is not limited to the cell's height. The editor may measure taller,
                // and ArrangeOverride then stretches the editor's bottom edge to fit.
                double height = Math.Max((availableHeight - y * zoom) / zoom - pixelSize, 0);

                this._editorContainer.Measure(new Size(width, height));
            }

            return availableSize;
        }
        #endregion //MeasureOverride

        #region OnRender
        protected override void OnRender(DrawingContext dc)
        {
            // Render the background of the cell (if the editor did not have a background).
            if (this._pane != null && this._background != null &&
                this._actualCellBounds.Width > 0 && this._actualCellBounds.Height > 0)
                dc.DrawRectangle(this._background, null, this._actualCellBounds);

            base.OnRender(dc);
        }
        #endregion //OnRender

        #endregion // Base class overrides

        #region Properties

        internal IWorkbookBrushFactory BrushFactory
        {
            get
            {
                // Falls back to the solid-color factory when no factory has been supplied yet, or
                // after one was supplied.
                return _brushFactory ?? WorkbookBrushFactory.ColorInfoSolidColorBrush;
            }
        }

        internal SpreadsheetCell? Cell
        {
            get
            {
                return _cell;
            }
        }

        private SpreadsheetCellRange CellRange
        {
            get
            {
                return _cellRange;
            }
            set
            {
                // Layout is invalidated only when the range really changes.
                if (value != _cellRange)
                {
                    _cellRange = value;
                    this.InvalidateMeasure();
                    this.InvalidateArrange();
                }
            }
        }

        internal SpreadsheetCellEditorBase Editor
        {
            get
            {
                return _editor;
            }
        }

        internal bool IsInEditMode
        {
            get
            {
                // A cell alone is not enough. ExitEditMode clears the cell first, but the host
                // also counts as not editing whenever it is hidden through opacity.
                return _cell.HasValue && this.Opacity != 0d;
            }
        }

        internal SpreadsheetPane Pane
        {
            get
            {
                return _pane;
            }
            set
            {
                if (value != _pane)
                {
                    // Listeners on the old pane's scroll regions are removed before the field
                    // changes, because they are reached through _pane.
                    if (_pane != null)
                    {
                        SpreadsheetUtilities.RemoveListener(_pane.ColumnScrollRegion.ScrollInfo, _listener);
                        SpreadsheetUtilities.RemoveListener(_pane.RowScrollRegion, _listener);
                    }

                    // Swaps the pane field and moves the listener from the old pane to the new
                    // one.
                    PropertyChangeListenerList.ManageListenerHelper<SpreadsheetPane>(ref _pane, value, _listener, true);

                    if (_pane != null)
                    {
                        SpreadsheetUtilities.AddListener(_pane.ColumnScrollRegion, _listener, true);
                        SpreadsheetUtilities.AddListener(_pane.RowScrollRegion, _listener, true);
                    }

                    this.InvalidateMeasure();
                    this.InvalidateArrange();
                }
            }
        }
        #endregion // Properties

        #region Methods

        #region Public

        #region EnterEditMode
        internal void EnterEditMode(
            Panel editorHostPanel,
            ExcelSheetPaneManager sheetManager,
            SpreadsheetPane pane,
            SpreadsheetCell cell,
            string initialText,
            bool disableArrowKeyNavigation,
            bool skipShiftFocus,
            bool preserveStateForIme,
            IWorkbookBrushFactory brushFactory)
        {
            // The cell is a value type, so it needs no null check.
            CoreUtilities.ValidateNotNull(editorHostPanel);
            CoreUtilities.ValidateNotNull(sheetManager);
            CoreUtilities.ValidateNotNull(pane);
            CoreUtilities.ValidateNotNull(brushFactory);

            this.InitializeHostPanel(editorHostPanel);

            this._cell = cell;
            // For a merged cell this is the whole merged range, and that range is what the editor
            // covers.
            this._cellRange = sheetManager.GetCellRange(cell);

            // This determines which cells the editor is positioned over.
            this._cellRangeForPositioning = this._cellRange;

            this._brushFactory = brushFactory;

            CellFill bgFill = sheetManager.GetCellBackground(cell);
            this._background = bgFill == null
                ? SpreadsheetUtilities.CreateBrush(Color.FromArgb(255, 255, 255, 255))
                : SpreadsheetUtilities.CreateCellFillBrush(bgFill.ToResolvedColorFill(sheetManager.Worksheet.Workbook));

            this._sheetManager = sheetManager;
            this.Pane = pane;
            // The pane stops drawing the active cell's value while the editor shows it, and
            // ExitEditMode turns drawing back on.
            pane.HideActiveCellContent = true;

            // Moved up since this governs what the brush factory does and we need to initialize the editor below.
            this.InitializeForEditMode(true);

            SpreadsheetCellEditorBase editor = this._editor;
            editor.DisableArrowNavigation = disableArrowKeyNavigation;
            // Resets the preferred width. Until the first measure of the new text, alignment
            // adjustment treats the text as having zero width.
            this._preferredWidth = 0;

            // we need to arrange and measure so the bounds are recalculated correctly when editing begins
            this.InvalidateMeasure();
            this.InvalidateArrange();

            // We need the same transform that will be applied to the grid
            // so that we render at the same size.
            this._editorContainer.RenderTransform = pane.RowScrollRegion.ZoomTransform;

            SpreadsheetCellEditInfo cellInfo = sheetManager.CreateCellEditInfo(cell);

            // When the cell is centered across the selection, position the editor over 
            // all of the cells it spans.
            //
            if (!cellInfo.ValueInfo.IsMergedCell &&
                cellInfo.Format.AlignmentResolved == HorizontalCellAlignment.CenterAcrossSelection &&
                this._cellRangeForPositioning.LastColumn < cellInfo.ValueInfo.EndColumnIndex)
                this._cellRangeForPositioning = new SpreadsheetCellRange(this._cellRangeForPositioning.FirstRow, this._cellRangeForPositioning.FirstColumn, this._cellRangeForPositioning.LastRow, (int)cellInfo.ValueInfo.EndColumnIndex);

            // use the font of the cell
            IGTextRunProperties documentProps = cellInfo.ValueInfo.FormattedText.TextRunProperties;

            editor.Foreground = cellInfo.ValueInfo.ForegroundBrush;
            editor.FontSize = documentProps.FontRenderingEmSize;
            editor.FontStyle = documentProps.Typeface.Style;
            editor.FontWeight = documentProps.Typeface.Weight;
            editor.FontFamily = documentProps.Typeface.FontFamily;
            this._cellInfo = cellInfo;

            // Adjust the indent of the paragraph.
            editor.Padding = new Thickness(
                cellInfo.ValueInfo.LeftIndent - CaretPaddingWidth,
                cellInfo.ValueInfo.TopIndent,
                cellInfo.ValueInfo.RightIndent - CaretPaddingWidth,
                cellInfo.ValueInfo.BottomIndent);

            // If we are trying to replicate default behavior, we need to check that the 
            // editor is actually in its default state.
            //
            bool isInDefaultState = preserveStateForIme;
            // For IME input the editor's current content is kept when it is empty or fully
            // selected. Replacing it would break the composition in progress.
            if (preserveStateForIme)
            {
                string currentText = new TextRange(editor.Document.ContentStart, editor.Document.ContentEnd).Text;

                if (string.IsNullOrEmpty(currentText) || currentText == "\r\n" ||
                    (editor.Selection.Start.GetNextInsertionPosition(LogicalDirection.Backward) == null &&
                    editor.Selection.End.GetNextInsertionPosition(LogicalDirection.Forward) == null))
                {
                    // We need to be sure the document structure matches our expectations.
                    //
                    Paragraph firstPara = editor.Document.Blocks.FirstBlock as Paragraph;
                    Run firstRun = firstPara == null ? null : firstPara.Inlines.FirstInline as Run;

                    if (null == firstRun)
                    {
                        isInDefaultState = false;
                    }
                    else
                    {
                        // Ensure we set the decoration properly.
                        //
                        firstRun.TextDecorations = Synetors.Documents.Excel.WpfTextUtilities.CreateEditTextDecorations(
                            cellInfo.Format.FontStrikeoutResolved == ExcelDefaultableBoolean.True,
                            cellInfo.Format.FontUnderlineStyleResolved);

                        // Setting the undo limit to 0 and then clearing it throws away the undo
                        // history, so the user cannot undo back to the pre-edit state.
                        editor.UndoLimit = 0;
                        editor.ClearValue(System.Windows.Controls.Primitives.TextBoxBase.UndoLimitProperty);
                    }
                }
                else
                {
                    isInDefaultState = false;
                }
            }

            // A null value flows into GetEditText. How that case is handled depends on
            // SpreadsheetUtilities.
            if (!isInDefaultState)
                InitializeEditorValue(sheetManager.GetCellValue(cell), editor, brushFactory, sheetManager.Worksheet, cellInfo.Format, cell);

            switch (cellInfo.ValueInfo.HorizontalAlignment)
            {
                case HorizontalCellAlignment.Right:
                    editor.Document.TextAlignment = TextAlignment.Right;
                    break;
                case HorizontalCellAlignment.Left:
                // Any alignment without its own case, including General and Fill, shows left
                // aligned in the editor.
                default:
                    editor.Document.TextAlignment = TextAlignment.Left;
                    break;
                case HorizontalCellAlignment.Center:
                    editor.Document.TextAlignment = TextAlignment.Center;
                    break;
                case HorizontalCellAlignment.CenterAcrossSelection:
                    editor.Document.TextAlignment = TextAlignment.Center;
                    break;
                case HorizontalCellAlignment.Justify:
                    // Justify and Distributed cannot be reproduced in a single editing paragraph,
                    // so they are approximated as left and center.
                    editor.Document.TextAlignment = TextAlignment.Left;
                    break;
                case HorizontalCellAlignment.Distributed:
                    editor.Document.TextAlignment = TextAlignment.Center;
                    break;
            }

            switch (cellInfo.ValueInfo.VerticalAlignment)
            {
                case VerticalCellAlignment.Top:
                    editor.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                    break;
                case VerticalCellAlignment.Center:
                case VerticalCellAlignment.Distributed:
                    editor.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    break;
                case VerticalCellAlignment.Bottom:
                case VerticalCellAlignment.Justify:
                default:
                    editor.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                    break;
            }

            // Remove the paragraph spacing.
            Style paragraphStyle = new Style(typeof(Paragraph));
            paragraphStyle.Setters.Add(new Setter(Paragraph.MarginProperty, new Thickness(0)));
            // Removed first because Add throws if the key already exists, and this method runs on
            // every edit.
            this._editorContainer.Resources.Remove(typeof(Paragraph));
            this._editorContainer.Resources.Add(typeof(Paragraph), paragraphStyle);

            // A normal start puts the caret at the end of the text. An IME start keeps the
            // existing caret unless the content was just reloaded.
            if (!preserveStateForIme)
                editor.CaretPosition = editor.Document.ContentEnd;
            else if (!isInDefaultState)
                editor.SelectAll();

            if (!skipShiftFocus)
                editor.Focus();

            this.InvalidateVisual();

            // When we had set the selection above, it was then being cleared by the surface of the 
            // editor so we need to reset it after all of the current operation completes.
            //
            if (initialText != null)
            {
                // Queued at Render priority because the selection set above gets cleared later in
                // the current operation. The callback gives up if editing has ended, has moved to
                // another cell, or the editor has changed.
                editor.Dispatcher.BeginInvoke(DispatcherPriority.Render, (Action<SpreadsheetCell, SpreadsheetCellEditorBase, string>)((c, e, t) =>
                {
                    if (this.IsInEditMode)
                    {
                        SpreadsheetCell current = c;
                        SpreadsheetCell? cellToEdit = this.Cell;

                        if (cellToEdit.HasValue && current == cellToEdit && e == this._editor)
                        {
                            e.SelectAll();
                            // Replaces the whole content with the typed text and places the caret
                            // after it.
                            e.Selection.Text = t;
                            e.CaretPosition = e.Document.ContentEnd;
                        }
                    }
                }), cell, editor, initialText);
            }
        }
        #endregion // EnterEditMode

        #region ExitEditMode
        /// <summary>
        /// Takes the helper out of edit mode.
        /// </summary>
        /// <param name="mustExitEditMode">Indicates if the method should exit edit mode even on cancel scenarios.</param>
        /// <param name="action">
        /// The action that indicates what should trigger the shutdown and determine what should the
        /// content be used for.
        /// </param>
        /// <returns>
        /// False if the edit mode could not be exited (e.g. the update was cancelled).
        /// </returns>
        internal bool ExitEditMode(SpreadsheetCellExitModeAction action, bool mustExitEditMode)
        {
            // Calling this when not editing counts as success, so it is safe to call more than
            // once.
            if (!this.IsInEditMode)
                return true;

            if (action != SpreadsheetCellExitModeAction.MoveWithoutUpdate)
            {
                // create closure which will be used to perform the update on the control
                Func<SpreadsheetTransactionOperation, Func<SpreadsheetOperationResult>, string, SpreadsheetCellRange[], SpreadsheetOperationResult> updateControlFunction = (operation, editAction, editText, targetRangesForUndoInfo) =>
                {
                    SpreadsheetOperationResult updateResult = SpreadsheetOperationResult.Cancelled;

                    Action actionWithUndo = () => { updateResult = editAction(); };

                    var control = this._control;
                    control.ExecuteActionWithUndo(operation, actionWithUndo, targetRangesForUndoInfo, false, editText, true);

                    return updateResult;
                };

                SpreadsheetEditHelper cellUpdateHelper = new SpreadsheetEditHelper(this._sheetManager, this._pane, this._cell.Value, this._control.IsFixedDecimalEnabled, this._control.FixedDecimalPlaceCount, this._control.OnUserPrompt, updateControlFunction);

                CellEditorHost.FlowDocumentEditorValue content = new FlowDocumentEditorValue(_editor.Document, this._cellInfo.Format);
                // Passing !mustExitEditMode lets the update be cancelled, for example through a
                // user prompt, only when leaving edit mode is optional.
                SpreadsheetOperationResult cellUpdateResult = cellUpdateHelper.UpdateCells(action, content, !mustExitEditMode, content.UnformattedText, this._cellInfo.IsVisitedHyperlink);

                if (cellUpdateResult == SpreadsheetOperationResult.Cancelled && !mustExitEditMode)
                    return false;
            }

            // The pane is captured before the Pane setter clears it, so its active cell content
            // can be shown again.
            SpreadsheetPane originalPane = this._pane;
            // The cell is cleared before the layout and focus calls below, so IsInEditMode is
            // already false while they run.
            this._cell = null;
            this._sheetManager = null;
            this._background = null;
            this.Pane = null;
            originalPane.HideActiveCellContent = false;

            this.InitializeForEditMode(false);

            // Focus goes back to the spreadsheet so key input continues on the grid.
            XamSpreadsheet.FocusSpreadsheet(this._control);

            // Re-attaches the hidden host to the active cell's pane, ready for the next edit.
            this.InitializeNotInEditMode();
            this.InvalidateVisual();
            return true;
        }
        #endregion //ExitEditMode

        internal ISpreadsheetEditorValue GetCurrentValue()
        {
            if (this.IsInEditMode == false)
                return null;

            // A fresh snapshot of the document, made without committing it.
            return new FlowDocumentEditorValue(_editor.Document, this._cellInfo.Format);
        }

        #region InitializeNotInEditMode
        internal void InitializeNotInEditMode()
        {
            if (!this.IsInEditMode)
            {
                SpreadsheetPane activeCellPane = this._control.ActiveCellPane;
                // With no active pane the host is removed from its panel.
                Panel editorHostPanel = activeCellPane == null ? null : activeCellPane.Panel;

                this.Pane = activeCellPane;
                this.CellRange = this._control.ActiveCellAsRange;
                this.InitializeHostPanel(editorHostPanel);
            }
        }

        internal void InitializeNotInEditModeCellValue(ExcelSheetPaneManager sheetManager, SpreadsheetCell cell, IWorkbookBrushFactory brushFactory)
        {
            if (!this.IsInEditMode)
            {
                // Loads the value into the hidden editor ahead of time. Nothing happens if a cell
                // is being edited.
                var editInfo = sheetManager.CreateCellEditInfo(cell);
                InitializeEditorValue(sheetManager.GetCellValue(cell), this._editor, brushFactory, sheetManager.Worksheet, editInfo.Format, cell);
            }
        }
        #endregion // InitializeNotInEditMode

        #region PositionCaret

        internal void PositionCaret(Point relativePt, bool captureMouse)
        {
            SpreadsheetCellEditorBase editor = this._editor;
            SpreadsheetCell? positionedCell = this._cell;

            if (editor != null)
            {
                // Positioning the caret applies only while editing. A hidden editor keeps its
                // caret where it is.
                if (this.IsInEditMode)
                {
                    // make sure that the editor content has received its latest measure/arrange data for resolving the point
                    this.UpdateLayout();

                    // make sure we didn't get changed out from underneath us since updating the layout can cause reentrancy
                    if (editor == this.Editor && this.IsInEditMode)
                    {
                        SpreadsheetCell? currentCell = positionedCell;
                        if (currentCell == this._cell)
                        {
                            // convert the point to the editor's coordinate space in order to get the clicked text position
                            Point insertPoint;
                            try
                            {
                                // The transform takes in the zoom RenderTransform, so the point
                                // ends up in the editor's unzoomed text coordinates.
                                insertPoint = this.TransformToVisual(editor).Transform(relativePt);
                            }
                            catch
                            {
                                // an exception may be thrown if the points get scaled out of range
                                // in which case we shouldn't position the caret
                                return;
                            }

                            // Passing true snaps to the nearest character when the point lies
                            // outside the text.
                            TextPointer tp = editor.GetPositionFromPoint(insertPoint, true);

                            if (null != tp)
                                editor.CaretPosition = tp;

                            // if the mouse is still down, we should capture it
                            if (captureMouse && Mouse.LeftButton == MouseButtonState.Pressed)
                                editor.CaptureMouse();
                        }
                    }
                }
            }
        }

        #endregion //PositionCaret

        #endregion // Public

        #region Private        

        /// <summary>
        /// Widens x and xEnd in sheet units so unwrapped text overflows like a cell value. Left
        /// text grows to the right and right text grows to the left, in both cases up to whole
        /// column edges. Centered text grows on both sides, limited by the visible width.
        /// </summary>
        private void AdjustHorizontalForAlignment(SpreadsheetPane pane, double zoom, double availableWidth, double pixelSize, ref double x, ref double xEnd)
        {
            double pixelStartX = x;

            double visibleWidth = availableWidth / zoom;

            // We need to check the resolved wrap text status for stuff that's formatted with a conditional format.
            //
            bool isWrapped = this._cellInfo.ValueInfo.HorizontalAlignment == HorizontalCellAlignment.Distributed ?
                this._cellInfo.ValueInfo.WrapText : this._cellInfo.ValueInfo.ComputedWrapText;

            // Wrapped text stays within the cell width and grows downward instead.
            if (isWrapped)
                return;

            switch (this._cellInfo.ValueInfo.HorizontalAlignment)
            {
                case HorizontalCellAlignment.Left:
                case HorizontalCellAlignment.Fill:
                    if (x + this._preferredWidth > xEnd)
                    {
                        // The end is then pushed out to the right edge of the column where the
                        // text ends, so the editor never stops partway through a column.
                        xEnd = x + this._preferredWidth;

                        // Note we need to offset the pixel size by 1 since otherwise it finds the
                        // column after the one we want.
                        WorksheetItemPosition lastCol = pane.ColumnScrollRegion.GetItemFromRelativeOffset(xEnd - pixelSize);

                        // The column scroll regions map the coordinates to the scroller which is
                        // now continuous so we need to map it back using the index of the column.
                        xEnd = pane.ColumnScrollRegion.GetRelativeOffset(lastCol.Index, false);
                    }
                    break;
                case HorizontalCellAlignment.Right:

                    // Ensure the resulting width does not exceed the cell.
                    x = Math.Max(Math.Min(x, xEnd - this._preferredWidth), 0);

                    // Snapped back to the left edge of the column only when the start actually
                    // moved left.
                    if (pixelStartX > x)
                    {
                        WorksheetItemPosition firstCol = pane.ColumnScrollRegion.GetItemFromRelativeOffset(x);

                        // The column scroll regions map the coordinates to the scroller which is
                        // now continuous so we need to map it back using the index of the column.
                        //
                        x = Math.Max(pane.ColumnScrollRegion.GetRelativeOffset(firstCol.Index, true), 0);
                    }
                    break;
                case HorizontalCellAlignment.Center:
                case HorizontalCellAlignment.CenterAcrossSelection:
                case HorizontalCellAlignment.Distributed:
                    // When the text already fits, the cell bounds are left as they are.
                    if (xEnd - x >= this._preferredWidth)
                        break;

                    double pointCenter = (xEnd - x) / 2 + x;
                    // The width is capped at the visible width, so the editor never gets wider
                    // than the pane.
                    double width = Math.Min(this._preferredWidth, visibleWidth);

                    double leftOfPoint = pointCenter - (width / 2);

                    if (x > leftOfPoint)
                    {
                        x = leftOfPoint;
                        xEnd = pointCenter + (width / 2);

                        // now make sure the left/right are shifted as necessary for the
                        // bounds of the pane.
                        double extraOnRight = xEnd - visibleWidth;
                        double extraOnLeft = 0 - x;
                        // One shift moves both edges together, which keeps the span inside
                        // whichever pane edge it overruns. For example, a span from -20 to 80 in a
                        // 300-wide pane has 20 extra on the left, so it becomes 0 to 60.
                        double extra = Math.Max(extraOnRight, extraOnLeft);

                        if (extra > 0)
                        {
                            x = x + extra;
                            xEnd = xEnd - extra;
                        }

                        WorksheetItemPosition firstCol = pane.ColumnScrollRegion.GetItemFromRelativeOffset(x);

                        // The column scroll regions map the coordinates to the scroller which is
                        // now continuous so we need to map it back using the index of the column.
                        double viewableX = pane.ColumnScrollRegion.GetRelativeOffset(firstCol.Index, true);

                        // Note we need to offset the pixel size by 1 since otherwise it finds the
                        // column after the one we want.
                        WorksheetItemPosition lastCol = pane.ColumnScrollRegion.GetItemFromRelativeOffset(xEnd - pixelSize);

                        // The column scroll regions map the coordinates to the scroller which is
                        // now continuous so we need to map it back using the index of the column.
                        double viewableXEnd = pane.ColumnScrollRegion.GetRelativeOffset(lastCol.Index, false);

                        // Ensure we position it around the center.
                        double distanceToStart = pointCenter - viewableX;
                        double distanceToEnd = viewableXEnd - pointCenter;
                        double distance = Math.Min(distanceToStart, distanceToEnd);
                        // The span is made symmetric around the center, using the shorter side.
                        // This keeps the text centered on the original cell even after snapping to
                        // columns.
                        x = pointCenter - distance;
                        xEnd = pointCenter + distance;
                    }
                    break;
            }
        }

        private static IGFormattedTextDocument CreateFormattedTextDocument(FlowDocument document, WorksheetCellFormatData editCellFormat, bool? initializeDocumentProps, out bool hadNonDefaultSettings)
        {
            var docVisitor = new TextElementToFormattedTextDocumentVisitor();

            foreach (Block block in document.Blocks)
                docVisitor.VisitTextElement(block);

            IGFormattedTextDocument formattedDocument = docVisitor.Document;

            hadNonDefaultSettings = formattedDocument.HasNonDefaultSettings();

            // When null, the document-level settings are applied only if the content had
            // non-default settings. True always applies them, which measuring needs.
            if (initializeDocumentProps ?? hadNonDefaultSettings)
            {
                IGFormattedTextSettings docSettings = formattedDocument.TextSettings;

                docSettings.Font = document.FontFamily;
                docSettings.Bold = document.FontWeight == System.Windows.FontWeights.Bold;
                docSettings.Height = document.FontSize;
                docSettings.Italic = document.FontStyle == System.Windows.FontStyles.Italic;
                docSettings.Foreground = SpreadsheetUtilities.ToColorInfo(document.Foreground);

                // set through the value from the format data in case we have no text
                docSettings.SuperSubScript = editCellFormat.FontSuperscriptSubscriptStyleResolved;
                docSettings.StrikeThrough = editCellFormat.FontStrikeoutResolved == ExcelDefaultableBoolean.True;
                docSettings.UnderlineStyle = editCellFormat.FontUnderlineStyleResolved;

                formattedDocument.ResolveTextProperties();
            }

            // Length is set to the final text length after the properties are resolved.
            formattedDocument.Length = formattedDocument.Text.Length;
            return formattedDocument;
        }

        private double GetPreferredTextWidth()
        {
            bool nonDefaultSettings;
            var document = CreateFormattedTextDocument(this._editor.Document, this._cellInfo.Format, true, out nonDefaultSettings);

            string docText = document.Text.ToString();

            var ws = _control.Workbook;

            double x = 0;

            foreach (var p in document.Children)
            {
                // Each paragraph is measured on its own, and the widest one wins. For example,
                // lines 40 and 70 wide give 70 + 4 = 74.
                SheetFormattedTextSource source = new SheetFormattedTextSource(docText, p, true, ws);

                // use the first run's properties for all of the text.
                var textRunProperties = source.GetTextRun(0).Properties;

                var paraProps = new IGTextParagraphProperties(FlowDirection.LeftToRight,
                    textRunProperties, TextWrapping.NoWrap,
                    IGTextAlignment.Left
                    );

                var stx = new MultilineFormattedText(source, textRunProperties, paraProps, 0, source.Length);

                if (x < stx.WidthIncludingTrailingWhitespace)
                    x = stx.WidthIncludingTrailingWhitespace;
            }

            // a small fixed extra width keeps the caret from wrapping to the next line when the
            // text is right aligned. Since we're including the trailing whitespace the extra
            // width is kept to a minimum.
            return x + 4;
        }

        private void InitializeForEditMode(bool isInEditMode)
        {
            if (isInEditMode)
            {
                // Clearing the local values rather than setting them lets any inherited or styled
                // values take effect again.
                this.ClearValue(FrameworkElement.OpacityProperty);
                this.ClearValue(FrameworkElement.IsHitTestVisibleProperty);
            }
            else
            {
                this.Opacity = 0.0d;
                this.IsHitTestVisible = false;

                // The document is replaced with an empty Paragraph and Run each time.
                // InitializeEditorValue can then reuse that pair, and the IME default-state check
                // expects exactly this shape.
                FlowDocument doc = new FlowDocument();

                Run newRun = new Run();

                Paragraph newParagraph = new Paragraph(newRun);

                doc.Blocks.Add(newParagraph);

                this._editor.Document = doc;
            }
        }

        private static void InitializeEditorValue(object value, RichTextBox editor, IWorkbookBrushFactory brushFactory, Worksheet ws, WorksheetCellFormatData format, SpreadsheetCell cell)
        {
            // try to reuse the existing objects
            bool forceNewParaRun = true;
            Paragraph para = null;

            if (value is FormattedString)
            {
                para = SpreadsheetUtilities.CreateParagraph(value as FormattedString, brushFactory);
            }
            else
            {
                string editText = SpreadsheetUtilities.GetEditText(value, ws, format);

                Run editRun;

                BlockCollection blocks = editor.Document.Blocks;

                // Ensure we set the decoration properly.
                //
                TextDecorationCollection textDecorations = Synetors.Documents.Excel.WpfTextUtilities.CreateEditTextDecorations(
                    format.FontStrikeoutResolved == ExcelDefaultableBoolean.True,
                    format.FontUnderlineStyleResolved);

                if (blocks.Count == 1 && blocks.FirstBlock is Paragraph)
                {
                    para = (Paragraph)blocks.FirstBlock;

                    if (para.Inlines.Count == 1 && para.Inlines.FirstInline is Run)
                    {
                        forceNewParaRun = false;
                        editRun = (Run)para.Inlines.FirstInline;

                        editRun.Text = editText;

                        bool hadDecorations = editRun.TextDecorations != null && editRun.TextDecorations.Count > 0;
                        bool hasDecorations = textDecorations != null && textDecorations.Count > 0;

                        // Decorations are only assigned when there were some before or some are
                        // wanted now, so the property is not touched needlessly.
                        if (hadDecorations || hasDecorations)
                            editRun.TextDecorations = textDecorations;

                        // NOTE: setting the text messes up the local values - clear the local props manually
                        SpreadsheetUtilities.ResetLocalProperties(editRun, RunPropertiesToSkipForReset);
                        SpreadsheetUtilities.ResetLocalProperties(para, null);
                    }
                }

                if (forceNewParaRun)
                {
                    editRun = new Run(editText);
                    para = new Paragraph(editRun);
                    editRun.TextDecorations = textDecorations;
                }
            }

            if (forceNewParaRun)
            {
                // The clear and the add are grouped into one change, so TextChanged treats them as
                // a single edit.
                editor.BeginChange();
                editor.Document.Blocks.Clear();
                editor.Document.Blocks.Add(para);
                editor.EndChange();
            }

            // Clear the undo history so the initial value cannot be undone.
            editor.UndoLimit = 0;
            editor.ClearValue(System.Windows.Controls.Primitives.TextBoxBase.UndoLimitProperty);

            // Everything is selected, so a new value typed without an explicit caret position
            // replaces the old one.
            editor.SelectAll();
        }

        private void InitializeHostPanel(Panel editorHostPanel)
        {
            // The host lives in only one panel at a time. It is removed from the old panel before
            // it is added to the new one, because WPF does not allow an element to have two
            // parents.
            if (this._editorHostPanel != editorHostPanel)
            {
                Panel currentEditorHostPanel = this._editorHostPanel;
                this._editorHostPanel = editorHostPanel;

                if (currentEditorHostPanel != null)
                {
                    currentEditorHostPanel.Children.Remove(this);
                }

                if (editorHostPanel != null)
                {
                    editorHostPanel.Children.Add(this);
                }
            }
        }

        private void OnEditorKeyDown(object sender, KeyEventArgs e)
        {
            if (sender == this._editor)
            {
                Key key = PresentationUtilities.GetKey(e);
                // While editing, the arrow keys move the caret. They go to the grid only when
                // arrow navigation is disabled, which is how the grid can move between cells.
                if ((key == Key.Left ||
                     key == Key.Up ||
                     key == Key.Right ||
                     key == Key.Down)
                    && !this._editor.DisableArrowNavigation)
                {
                    // let the editor handle the arrow keys itself
                    return;
                }

                // Every other key, including Enter, Tab and Escape, goes to the control, which
                // decides whether to commit or navigate.
                _control.ProcessKeyDown(e);
            }
        }
        
        private void OnEditorTextChanged(object sender, TextChangedEventArgs e)
        {
            // The text has to be measured again, so the editor can widen as the user types.
            _isTextMeasureNeeded = true;
            this.InvalidateMeasure();
        }

        private void OnPixelOffsetChanged()
        {
            this.InvalidateArrange();
        }

        private void OnPrivateSubObjectPropertyChanged(object sender, string property, object extraInfo)
        {
            bool invalidateMeasure = false;

            // remeasure if a scroll offset changed or the rows/columns changed
            if (sender is SpreadsheetScrollInfo &&
                // Need to remeasure when the horizontal offset is changed 
                // so we can adjust for the right alignment when a partial
                // cell is shown.
                //
                (string.IsNullOrEmpty(property) || property == "Offset"))
            {
                invalidateMeasure = true;
            }
            else if (this._cell == null &&
                    (sender is IEnumerable<WorksheetItemPosition>) && extraInfo is NotifyCollectionChangedEventArgs)
            {
                invalidateMeasure = true;
            }

            if (invalidateMeasure)
            {
                this.InvalidateMeasure();
                this.InvalidateArrange();
                this.InvalidateVisual();
            }
        }

        /// <summary>
        /// Static handler in the form PropertyChangeListener expects. It forwards to the instance
        /// method.
        /// </summary>
        private static void OnPrivateSubObjectPropertyChanged(CellEditorHost helper, object sender, string property, object extraInfo)
        {
            helper.OnPrivateSubObjectPropertyChanged(sender, property, extraInfo);
        }

        #endregion // Private

        #endregion // Methods
    }
}
