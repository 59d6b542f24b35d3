/*
 * Lays out one printed page of a report's records in a tabular grid and steps page by page through
 * all the records for pagination. MeasureOverride generates item containers from the current page
 * position's first record and adds header elements for parents shown before their children. It
 * measures each container at infinite size and stops when the next record would overflow the
 * available extent. ArrangeOverride then places the measured entries through ArrangeHelper, using
 * the same _recordMeasureInfoLookup, scale factor and extents that measure left behind. The nested
 * TabularPagePosition holds first and last record indexes, offsets and logical row and column, and
 * the IEmbeddedVisualPaginator members move it and then force a synchronous layout.
 * BeginPagination must run first to set orientation and a fresh position, and EndPagination nulls
 * the position so measure and arrange return early.
 */
namespace Synetors.Windows.DataPresenter
{
	#region Using directives
	
	using System;
	using System.Collections;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Controls.Primitives;
	using System.Windows.Media;
	using Synetors.Windows.Helpers;
	using System.Runtime.InteropServices;
	using Microsoft.Win32.SafeHandles;
	using System.Diagnostics;
    using System.Collections.Generic;
    using Synetors.Windows.Virtualization;
    using Synetors.Collections;
    using System.Linq;
    using Synetors.Windows.Reporting;
	#endregion // Using directives
	
	#region TabularReportViewPanelBase class
    /// <summary>
	/// Base class used for providing the panel to display a report in a tabular format in DataPresenter
	/// </summary>
    public abstract class TabularReportViewPanelBase : RecyclingItemsPanel, IEmbeddedVisualPaginator, IScrollInfo, ISupportMergedCells
    {
        #region Private Members
        
        /// <summary>
        /// Page estimate written only by EstimatePageCount and returned by
        /// IEmbeddedVisualPaginator.EstimatedPageCount.
        /// </summary>
        private int _pageCount;
        /// <summary>
        /// Set when the page position reports its end after a move; CurrentPagePosition then
        /// returns the LastPage sentinel. BeginPagination and MoveToPosition clear it before
        /// moving.
        /// </summary>
        private bool _isEndReached;
        /// <summary>
        /// Reset to 1 at the start of every measure and only lowered in Scale mode, to fit the
        /// widest record into the available extent; arrange and the merged-cell overlay read it
        /// afterwards.
        /// </summary>
        private double _scaleFactor;
        /// <summary>
        /// Shared by reference with each MeasureHelper and keyed by FieldLayoutNestingLevelKey. It
        /// holds the first record given a header (FirstOccurrence) or true (PageBreak). Measure
        /// clears it only in PageBreak mode, so FirstOccurrence entries carry over from page to
        /// page until BeginPagination clears them.
        /// </summary>
        private Hashtable _repeatTypeHelper;
        /// <summary>
        /// Assigned when DataPresenterProperty changes, together with _reportSettings.
        /// </summary>
        private DataPresenterBase _dataPresenter;
        /// <summary>
        /// Current page location; null after EndPagination, and measure and arrange test for that
        /// before doing any work.
        /// </summary>
        private TabularPagePosition _currentPagePosition;
        /// <summary>
        /// Extent across the stacking direction as seen by the last measure (width for vertical
        /// orientation, height for horizontal). MoveToNextPage uses it as the default step between
        /// page parts.
        /// </summary>
        private double _availableExtentInPreviousMeasure;
        /// <summary>
        /// Largest record extent across the stacking direction from the last measure, indent
        /// included. Comparing it with _availableExtentInPreviousMeasure tells how much content
        /// lies past the right (or bottom) edge of one page.
        /// </summary>
        private double _largestRecordExtentInPreviousMeasure;
        /// <summary>
        /// Cached items owner; filled on first use of the RecordListControl property.
        /// </summary>
        private RecordListControl _recordListControl;
        /// <summary>
        /// Taken from the report of the DataPresenterReportControl's section whenever the presenter
        /// changes; supplies repeat type, pagination mode and print order.
        /// </summary>
        private ReportSettings _reportSettings;
        /// <summary>
        /// Copied from the report view's LogicalOrientation in BeginPagination. Vertical means
        /// records stack top to bottom; horizontal means they run left to right as columns.
        /// </summary>
        private Orientation _gridViewOrientation;
        /// <summary>
        /// Last minus first record index of the measured page, one less than the number of records
        /// on it.
        /// </summary>
        private int _totalVisibleGeneratedItems;

        /// <summary>
        /// Overlay for merged cells, created only by GetMergedCellPanel when a measured layout has
        /// merged-cell fields; when present it is the last visual child.
        /// </summary>
        private MergedCellOverlayPanel _mergedCellPanel;
        /// <summary>
        /// With Continue and fixed fields present, MoveToNextPage steps by the fixed-field
        /// scrollable viewport instead of the full available extent.
        /// </summary>
        private CellPageSpanStrategy _cellPageSpanStrategy;

        /// <summary>
        /// Created lazily by the FixedFieldInfo property and refreshed by VerifyFixedFieldInfo
        /// before each relayout.
        /// </summary>
        private FixedFieldInfo _fixedFieldInfo;

        /// <summary>
        /// Repeat memory for headers placed above parent records whose children are displayed
        /// first; same clearing rules as _repeatTypeHelper.
        /// </summary>
        private Hashtable _beforeParentRepeatTypeHelper = new Hashtable();

        /// <summary>
        /// Maps each generated container to the ordered entries (ancestor headers first, then the
        /// record) measured for it. Cleared at the start of every measure and read by arrange;
        /// children without an entry are not positioned by the arrange loop.
        /// </summary>
        private Dictionary<UIElement, RecordMeasureInfo> _recordMeasureInfoLookup = new Dictionary<UIElement, RecordMeasureInfo>();

        /// <summary>
        /// Created on first measure, added as a visual child and then kept; it receives the header
        /// elements built during measure.
        /// </summary>
        private TabularReportViewHeaderPanel _headerPanel;
        /// <summary>
        /// Stored and returned through IScrollInfo.ScrollOwner.
        /// </summary>
        private ScrollViewer _scrollOwner;
        #endregion //Private Members

        #region Constructor
        /// <summary>
        /// initialization constructor
        /// </summary>
        protected internal TabularReportViewPanelBase()
        {
            // Initialize some fields. Others will be intialized in response
            // to specific events.
            _repeatTypeHelper = new Hashtable();
            // A default position starts at record 0 with logical row and column 1, so a measure
            // before BeginPagination still has a start index.
            _currentPagePosition = new TabularPagePosition();
        }
        #endregion // Constructor

        #region Properties

            #region DataPresenter
        /// <summary>
        /// returns the associtaed DataPresenter
        /// </summary>
        public DataPresenterBase DataPresenter
        {
            get
            {
                return _dataPresenter;
            }
        }
            #endregion //DataPresenter

            #region FixedFieldInfo
        internal FixedFieldInfo FixedFieldInfo
        {
            get
            {
                // Created only when the presenter resolves fixed-field support; otherwise it stays
                // null and VerifyFixedFieldInfo does nothing. Once created it is kept for the
                // panel's lifetime.
                if (null == _fixedFieldInfo && null != _dataPresenter && _dataPresenter.IsFixedFieldsSupportedResolved)
                {
                    _fixedFieldInfo = new FixedFieldInfo();
                }
                
                return _fixedFieldInfo;
            }
        }
            #endregion //FixedFieldInfo

            #region HorizontalOffset
        internal double HorizontalOffset
        {
            get
            {
                return _currentPagePosition.HorizontalOffset;
            }
        }
            #endregion //HorizontalOffset

            #region RecordListControl
        internal RecordListControl RecordListControl
        {
            get
            {
                // The owner is looked up through ItemsControl.GetItemsOwner; a null result is not
                // cached, so the lookup repeats on the next call.
                if (null == _recordListControl)
                    _recordListControl = ItemsControl.GetItemsOwner(this) as RecordListControl;

                return _recordListControl;
            }
        }
            #endregion //RecordListControl

            #region ScaleFactor
        internal double ScaleFactor
        {
            get
            {
                return this._scaleFactor;
            }
        }
            #endregion //ScaleFacotr

        #endregion //Properties

        #region Methods

        #region Overrides

            #region ArrangeOverride
        /// <summary>
        /// arranges the children of the panel. Returns the final size of the panel. Called from the framework.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            // Base arrange runs first; every measured entry is then placed again by ArrangeHelper
            // below.
            base.ArrangeOverride(finalSize);

            // After EndPagination there is no page to lay out.
            if (this._currentPagePosition == null)
                return finalSize;

            IList children = this.ChildElements;
            ReportViewBase view = this.DataPresenter.CurrentViewInternal as ReportViewBase;
            // Tree view gets no level indentation. Flat views pass the view's resolved
            // indentation, which ArrangeHelper subtracts once per group-by nesting level for data
            // records.
            double levelIndentation = this.DataPresenter.IsTreeView ? 0d : view.LevelIndentationResolved;
            bool isVertical = this._gridViewOrientation == Orientation.Vertical;
            // Scaling applies only in Scale mode when the last measure lowered the factor below 1;
            // at a factor of exactly 1 the render transforms are cleared instead.
            bool scale = _reportSettings.HorizontalPaginationMode == HorizontalPaginationMode.Scale && _scaleFactor < 1;
            Vector extraOffset = new Vector();
	        Stack<Vector> extraOffsetStack = null;

            // In horizontal orientation the offsets of stacked group-by headers are kept on the
            // page position's stack; summing them gives the starting offset. For example, entries
            // (20,30) and (20,25) give (40,55). Vertical orientation passes a null stack, so no
            // such offsets are tracked.
            if (!isVertical)
            {
                extraOffsetStack = this._currentPagePosition.ExtraOffsetStack;
                if (extraOffsetStack.Count > 0)
                {
                    foreach (Vector v in extraOffsetStack)
                    {
                        extraOffset += v;
                    }
                }

            }

            // One helper serves the whole pass because it carries the running x, y and extra
            // offset from one entry to the next, in child order.
            ArrangeHelper ah = new ArrangeHelper(this.DataPresenter, isVertical, scale, this._scaleFactor, this._largestRecordExtentInPreviousMeasure, finalSize, extraOffset, extraOffsetStack, this._currentPagePosition, levelIndentation);

            foreach(UIElement element in children)
            {
                RecordMeasureInfo rmi;
                // Entries per container are in measure order: ancestor headers first, then the
                // container's own record.
                if (_recordMeasureInfoLookup.TryGetValue(element, out rmi))
                {
                    bool hasSeenFirstVisible = false;
                    for (int i = 0; i < rmi.Records.Count; i++)
                    {
                        RecordInfo ri = rmi.Records[i];
                        ah.ArrangeRecord(ri);

                        // When the first out-of-view entry is found, every earlier entry of the
                        // same container (its headers) is moved out of view too, so no header
                        // stays on the page without its record. The flag then stays set, so later
                        // entries in the list are left as ArrangeRecord placed them.
                        if (!hasSeenFirstVisible && ri.RecordElement != null && ri.RecordElement.IsArrangedInView == false)
                        {
                            // once we see a record that is arranged outside the visible area we want to place
                            // the prior ones outside of that area as well
                            hasSeenFirstVisible = true;

                            for (int j = i - 1; j >= 0; j--)
                            {
                                RecordInfo prevInfo = rmi.Records[j];
                                // Uses the ActualSize that ArrangeRecord just recorded for that
                                // earlier entry.
                                ah.ArrangeRecordOutOfView(prevInfo);
                            }
                        }
                    }
                }
            }

            // The header panel and merged-cell overlay span the whole final rectangle and are
            // arranged after all records have been placed.
            if (null != _headerPanel)
            {
                _headerPanel.InvalidateArrange();
                _headerPanel.Arrange(new Rect(new Point(), finalSize));
            }

            if (null != _mergedCellPanel)
            {
                _mergedCellPanel.InvalidateArrange();
                _mergedCellPanel.Arrange(new Rect(new Point(), finalSize));
            }

            return finalSize;
        }
            #endregion //ArrangeOverride

            #region GetCanCleanupItem
        /// <summary>
        /// Indicates if the specified item in the children collection can be cleaned up. Called from the CleanupItems method
        /// </summary>
        protected override bool GetCanCleanupItem(int itemIndex)
        {
            // Every generated child may be cleaned up by the base recycling logic.
            return true;
        }
            #endregion //GetCanCleanupItem

            #region GetVisualChild
        /// <summary>
        /// Returns the visual child
        /// </summary>
        protected override Visual GetVisualChild(int index)
        {
            // Visual indexes run base children 0..n-1, then the header panel at n, then the
            // merged-cell overlay at n+1 (or at n when there is no header panel). With five base
            // children and both panels: header at 5, overlay at 6.
            if ( null != _mergedCellPanel && index == base.VisualChildrenCount + (null == _headerPanel ? 0 : 1) )
                return _mergedCellPanel;

            // The header panel sits right after the base children.
            if (null != _headerPanel && index == base.VisualChildrenCount)
                return _headerPanel;

            return base.GetVisualChild(index);
        }
            #endregion //GetVisualChild

            #region MeasureOverride
        /// <summary>
        /// measures the required size on the panel. Returns the desired size of the panel. Called from the framework.
        /// </summary>
        protected override Size MeasureOverride(Size availableSize)
        {
            // After EndPagination the panel reports a minimal size without generating anything.
            if (this._currentPagePosition == null)
                return new Size(1, 1);

            // Created on the first measure and added as a visual child once; VisualChildrenCount
            // and GetVisualChild count it from then on.
            if (null == _headerPanel)
            {
                _headerPanel = new TabularReportViewHeaderPanel();
                this.AddVisualChild(_headerPanel);
            }

            // Only invalidated here; OnMeasureCompleted measures it again with the panel's final
            // desired size.
            if (null != _mergedCellPanel)
                _mergedCellPanel.InvalidateMeasure();


            DataPresenterBase dp = this.DataPresenter;
            bool isTreeView = dp.IsTreeView;
            RepeatType repeatType = this._reportSettings.RepeatType; // LevelOrDepthChange is not applicable in case of tree view
            if (isTreeView && repeatType == RepeatType.LevelOrDepthChange)
                repeatType = RepeatType.PageBreak;
            // In PageBreak mode header memory is cleared for every page, so each page shows
            // headers again once per layout and depth. FirstOccurrence keeps its entries across
            // pages.
            if (repeatType == RepeatType.PageBreak)
            {
                _repeatTypeHelper.Clear();
                _beforeParentRepeatTypeHelper.Clear();
            }
            // Running maximum, rebuilt record by record during this measure.
            _largestRecordExtentInPreviousMeasure = 0;
            Size panelDesiredSize = new Size(0, 0);
            bool realized;
            bool infHeight = Double.IsPositiveInfinity(availableSize.Height);
            bool infWidth = Double.IsPositiveInfinity(availableSize.Width);
            // -1 until the first newly realized container needs a slot; after that it is
            // incremented, so later new containers go in order right after it.
            int newChildIndex = -1;
            int childIndex;
            // Generation begins at the page position's first record; after a move the last index
            // is reset and rebuilt below.
            int itemIndex = _currentPagePosition.IndexOfFirstRecordOnPage;
            double availableWidth = availableSize.Width;
            double availableHeight = availableSize.Height;
            double tempScaleFactor = 0;
            this._scaleFactor = 1;
            Vector stackedHeadersOffset = new Vector(); // keeps track of the offset for stacked headers (nested depth > 0)
            bool isVertical = this._gridViewOrientation == Orientation.Vertical;
            // Counts records accepted on this page. The overflow checks skip the first record, so
            // a page always holds at least one record and pagination can move forward even when
            // that record is larger than the page.
            int recordsProcessedSinceLastMeasureOrientation = 0;

            // Header panel generation is bracketed around the loop; EndTabularReportGeneration
            // follows EndGeneration below.
            _headerPanel.BeginTabularReportGeneration();
            _recordMeasureInfoLookup.Clear();

            // Ancestors considered for a before-parent header during this measure. Each parent is
            // evaluated once per page, and the record's own header is suppressed later if it
            // already has one here.
            var fdInProcess = new HashSet<Record>();
            MeasureHelper mh = new MeasureHelper(this, repeatType, isTreeView);
            // Pairs with EndGeneration after the loop; TotalVisibleGeneratedItems from the
            // previous measure is read by the base at this point.
            this.BeginGeneration(Synetors.Windows.Selection.ScrollDirection.Increment);
            {
                GeneratorPosition startPosition = this.GetGeneratorPositionFromItemIndex(itemIndex, out childIndex);
                IItemContainerGenerator generator = this.ActiveItemContainerGenerator;
                // Forward generation that may start on an already realized item, so existing
                // containers are returned instead of being created again.
                using (generator.StartAt(startPosition, GeneratorDirection.Forward, true))
                {
                    int totalItemCount = this.RecordListControl.Items.Count;
                    int childElementCount = this.ChildElements.Count;
                    bool isOneTemplateDataRecord = false;
                    // When the only item is a template data record, the content of its presenter
                    // is hidden below and only header content can remain visible.
                    if (totalItemCount == 1)
                    {
                        DataRecord dr = this.RecordListControl.Items[0] as DataRecord;
                        isOneTemplateDataRecord = dr != null && dr.IsTemplateDataRecord;
                    }
                    while (itemIndex < totalItemCount)
                    {
                        // realized is true only for a newly created container, which still has to
                        // be inserted and prepared.
                        UIElement item = generator.GenerateNext(out realized) as UIElement;

                        // Every generated container is set visible before it is measured, whatever
                        // its earlier state.
                        item.Visibility = Visibility.Visible;

                        if (realized)
                        {
                            // The slot is searched only once per measure; later new containers
                            // follow it.
                            if (newChildIndex < 0)
                                newChildIndex = FindSlotForNewlyRealizedRecordPresenter(itemIndex);

                            // Inserting at the found slot keeps the child order the same as the
                            // item order, which ArrangeOverride depends on because it walks the
                            // children in order.
                            if (newChildIndex >= childElementCount )
                                AddInternalChild(item);
                            else
                                InsertInternalChild(newChildIndex, item);

                            newChildIndex++;
                            childElementCount++;

                            // Preparation follows insertion, so the container is already in the
                            // visual tree when it is prepared.
                            generator.PrepareItemContainer(item);
                        }

                        // A fresh entry list for every container; the main record is added first
                        // and ancestor headers are inserted ahead of it.
                        RecordMeasureInfo measureInfo = new RecordMeasureInfo();
                        RecordInfo mainRcdInfo = CreateRecordInfo(item);
                        measureInfo.Records.Add(mainRcdInfo);
                        _recordMeasureInfoLookup[item] = measureInfo;

                        // Load the headers given the nesting.
                        //
                        RecordPresenter rcdPresenter = mainRcdInfo.RecordElement;

                        // Header handling applies only to containers holding a RecordPresenter;
                        // other containers are measured as single entries.
                        if (null != rcdPresenter)
                        {
                            bool isVisible = !isOneTemplateDataRecord;
	                        rcdPresenter.InitializeRecordContentVisibility( isVisible );
	                        rcdPresenter.InitializeExpandableRecordContentVisibility( isVisible );
                            rcdPresenter.InitializeGroupByRecordContentVisibility( isVisible );

                            // walk up the parent records that may also need headers
                            Record record = rcdPresenter.Record;
                            Record current = record;
                            DataRecord parent = current.ParentDataRecord;

                            // Walks up through every ancestor data record. Each qualifying
                            // parent's header is inserted at index 0, so the outermost ancestor
                            // ends first. Record R under parent P under grandparent G, both
                            // BeforeParent, gives [G header, P header, R].
                            while (null != parent)
                            {
                                if (parent.FieldLayout.ChildRecordsDisplayOrderResolved == ChildRecordsDisplayOrder.BeforeParent)
                                {
                                    // A parent's header is considered when this is its first
                                    // visible child position, when its headers repeat on record
                                    // breaks, or in LevelOrDepthChange mode.
                                    if (parent.VisibleIndex == 0 || parent.FieldLayout.HeaderPlacementResolved == HeaderPlacement.OnRecordBreak ||
                                        repeatType == RepeatType.LevelOrDepthChange)
                                    {
                                        // The set is checked first, so a parent already seen on
                                        // this page is not asked again.
                                        // ShouldShowBeforeParentHeader also records the parent in
                                        // the repeat memory, so calling it more than once per
                                        // parent would change later answers.
                                        if (fdInProcess.Add(parent) && mh.ShouldShowBeforeParentHeader(parent))
                                        {
                                            UIElement headerElement = this._headerPanel.CreateHeader(parent);
                                            RecordInfo parentRcdInfo = CreateRecordInfo(headerElement);
                                            measureInfo.Records.Insert(0, parentRcdInfo);
                                        }
                                    }
                                }

                                current = parent;
                                parent = current.ParentDataRecord;
                            }

                            // the record header should not be shown when it is displayed before its visible child records
                            if (record.FieldLayout.ChildRecordsDisplayOrderResolved == ChildRecordsDisplayOrder.BeforeParent
                                && fdInProcess.Contains(record) && record.IsExpanded && record.HasVisibleChildren
                                )
                            {
                                // The record is displayed after its expanded visible children and
                                // its header was already placed above them in this pass, so its
                                // own header is turned off. ShouldShowHeader is still called so
                                // MeasureHelper updates its previous layout, depth, repeat memory
                                // and merged-cell notice.
                                mh.ShouldShowHeader(record);

                                rcdPresenter.InitializeHeaderContent(false);

                            }
                            else
                            {
                                // The decision also moves MeasureHelper's state forward to this
                                // record's layout and depth.
                                bool isHeaderVisible = mh.ShouldShowHeader(record);

                                rcdPresenter.InitializeHeaderContent(isHeaderVisible);
                            }
                        }

                        foreach (RecordInfo ri in measureInfo.Records)
                        {
                            UIElement rcdElement = ri.Element;
                            rcdElement.InvalidateMeasure(); // we're using our own table layout so force a measure.
                            rcdElement.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
                            // Desired sizes are saved per entry because arrange reads them and the
                            // overflow tests below add them up.
                            ri.DesiredSize = rcdElement.DesiredSize;
                        }

                        // Vertical orientation: entries stack by height, and the page width
                        // follows the widest row.
                        if (isVertical)
                        {
                            this._availableExtentInPreviousMeasure = availableSize.Width;
                            // rowHeights is the total height of this container's entries;
                            // maxRowWidth is its widest entry including indent.
                            double rowHeights = 0;
                            double maxRowWidth = 0;

                            foreach (RecordInfo ri in measureInfo.Records)
                            {
                                rowHeights += ri.DesiredSize.Height;
                                maxRowWidth = Math.Max(maxRowWidth, ri.Indent + ri.DesiredSize.Width);
                            }

                            // Stops before a record that would pass the page height, unless the
                            // height is infinite or no record has been taken yet. With 1000
                            // available, 900 used and 150 needed, the loop breaks, itemIndex is
                            // not advanced and that record starts the next page.
                            if (!infHeight && recordsProcessedSinceLastMeasureOrientation != 0 && panelDesiredSize.Height + rowHeights > availableHeight)
                                break;

                            recordsProcessedSinceLastMeasureOrientation++;

                            _largestRecordExtentInPreviousMeasure = Math.Max(_largestRecordExtentInPreviousMeasure, maxRowWidth);
                            panelDesiredSize.Width = _largestRecordExtentInPreviousMeasure;
                            panelDesiredSize.Height += rowHeights;

                            // Scale mode lowers the factor to available width over row width, only
                            // when that is smaller than the current factor. Width 800 and a row of
                            // 1000 give 0.8; availableHeight becomes 1000 / 0.8 = 1250, because
                            // scaled records take less room than their measured height.
                            if (_reportSettings.HorizontalPaginationMode == HorizontalPaginationMode.Scale)
                            {
                                tempScaleFactor = availableSize.Width / maxRowWidth;
                                if (tempScaleFactor < 1 && tempScaleFactor < _scaleFactor)
                                {
                                    _scaleFactor = tempScaleFactor;
                                    availableHeight = availableSize.Height / _scaleFactor;
                                }

                            }
                        }
                        else
                        {
                            // Horizontal orientation: records run left to right as columns, with
                            // group-by headers stacked above them.
                            this._availableExtentInPreviousMeasure = availableSize.Height;
                            // totalHeight holds the horizontal extent this container would reach.
                            // Group-by entries add the stacked offset, indent and width; a data
                            // entry sets it to the stacked offset plus its own width.
                            double totalHeight = 0;

                            foreach (RecordInfo ri in measureInfo.Records)
                            {
                                bool isGroupByRecord = ri.RecordElement is GroupByRecordPresenter;

                                // use a variable to hold the total width since we want to figure out where the first indented area
                                // would start.
                                if (isGroupByRecord)
                                    totalHeight += stackedHeadersOffset.X + ri.Indent + ri.DesiredSize.Width;
                                else
                                    totalHeight = stackedHeadersOffset.X + ri.DesiredSize.Width;
                            }

                            // ensure we continue to report the extent already reached
                            if (totalHeight < panelDesiredSize.Width)
                                totalHeight = panelDesiredSize.Width;

                            // Same overflow rule as the vertical case, applied to the width.
                            if (!infWidth && recordsProcessedSinceLastMeasureOrientation != 0 && totalHeight > availableWidth)
                                break;

                            recordsProcessedSinceLastMeasureOrientation++;

                            // Second pass moves the stacked header offset forward. Group-by
                            // entries add indent and width to X and height to Y. Data entries add
                            // width to X and indent to Y. Y starts again at 0 when the main record
                            // sits at the top level.
                            double maxColumnExtent = 0;
                            foreach (RecordInfo ri in measureInfo.Records)
                            {
                                bool isGroupByRecord = ri.RecordElement is GroupByRecordPresenter;

                                if (isGroupByRecord && null == rcdPresenter.Record.ParentRecord)
                                    stackedHeadersOffset.Y = 0;

                                if (isGroupByRecord)
                                {
                                    stackedHeadersOffset.X += ri.Indent + ri.DesiredSize.Width;
                                    stackedHeadersOffset.Y += ri.DesiredSize.Height;
                                }
                                else
                                {
                                    stackedHeadersOffset.X += ri.DesiredSize.Width;
                                    stackedHeadersOffset.Y += ri.Indent; // we need to keep track of the indented area of the content
                                    // The panel height takes the largest column extent measured so
                                    // far.
                                    panelDesiredSize.Height = _largestRecordExtentInPreviousMeasure;
                                }

                                // Column extent is the entry's indent plus its height, the
                                // counterpart of row width in vertical orientation.
                                maxColumnExtent = Math.Max(maxColumnExtent, ri.Indent + ri.DesiredSize.Height);
                            }
                            _largestRecordExtentInPreviousMeasure = Math.Max(_largestRecordExtentInPreviousMeasure, maxColumnExtent);

                            panelDesiredSize.Width = totalHeight;

                            // Mirror of the vertical scaling: the factor comes from available
                            // height over column extent, and availableWidth grows by its inverse.
                            if (_reportSettings.HorizontalPaginationMode == HorizontalPaginationMode.Scale)
                            {
                                tempScaleFactor = availableSize.Height / maxColumnExtent;
                                if (tempScaleFactor < 1 && tempScaleFactor < _scaleFactor)
                                {
                                    _scaleFactor = tempScaleFactor;
                                    availableWidth = availableSize.Width / _scaleFactor;
                                }
                            }
                        }

                        // Record accepted. Setting wasFirstRecordProcessed lets MeasureHelper's
                        // top-only group-by rule apply to the records that follow.
                        itemIndex++;
                        mh.wasFirstRecordProcessed = true;

                    }


                    // Records first..itemIndex-1 are on this page, but the last index never falls
                    // below the first. Starting at 10 and stopping at 15 gives last 14. With
                    // nothing measured, last equals first.
                    if (_currentPagePosition.IndexOfLastRecordOnPage != itemIndex - 1)
                        _currentPagePosition.IndexOfLastRecordOnPage = Math.Max(_currentPagePosition.IndexOfFirstRecordOnPage, itemIndex - 1);
                    // One less than the number of records on the page; the base reads it at the
                    // next BeginGeneration.
                    _totalVisibleGeneratedItems = _currentPagePosition.IndexOfLastRecordOnPage - _currentPagePosition.IndexOfFirstRecordOnPage;
                }
            }

            
            this.EndGeneration();

            _headerPanel.EndTabularReportGeneration();

            if (!infWidth)
            {
                // With a finite width the desired width becomes the available width when any
                // measured layout is autofit, when nothing was measured, or when content is wider
                // than the page.
                if (mh.isAutoFit || panelDesiredSize.Width == 0 || panelDesiredSize.Width > availableSize.Width)
                    panelDesiredSize.Width = availableSize.Width;
            }

            if (!infHeight)
            {
                // Height is clamped the same way, without the autofit case.
                if (panelDesiredSize.Height == 0 || panelDesiredSize.Height > availableSize.Height)
                    panelDesiredSize.Height = availableSize.Height;
            }

            // An empty page reports a minimal size and skips remeasuring the overlays.
            if (panelDesiredSize.Height == 0 && panelDesiredSize.Width == 0)
                return new Size(1, 1);

            // Overlays are measured with the page size just computed and with the final scale
            // factor.
            this.OnMeasureCompleted(panelDesiredSize);

            return panelDesiredSize;
        }
            #endregion //MeasureOverride

            #region OnPropertyChanged

        /// <summary>
        /// Called when a dependency property on the panel has been changed
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            if (e.Property == DataPresenterBase.DataPresenterProperty)
            {
                // The presenter is expected to be a DataPresenterReportControl; report settings
                // are read from its section's report each time the presenter changes.
                this._dataPresenter = e.NewValue as DataPresenterBase;
                this._reportSettings = ((this._dataPresenter as DataPresenterReportControl).Section.Report).ReportSettings;
            }
        }
            #endregion //OnPropertyChanged

            #region TotalVisibleGeneratedItems
            /// <summary>
            /// returns the total number of generated children elements that are visible. Called from the BeginGeneration method
            /// </summary>
        protected override int TotalVisibleGeneratedItems
        {
            get
            {
                return this._totalVisibleGeneratedItems;
            }
        }

            #endregion //TotalVisibleGeneratedItems

            #region VisualChildrenCount
            /// <summary>
            /// returns the number of visual children
            /// </summary>
            protected override int VisualChildrenCount
            {
                get
                {
                    // Counts one child per overlay that exists, matching the indexes
                    // GetVisualChild hands out.
                    int ret = base.VisualChildrenCount;

                    // Each overlay panel that exists adds one child, matching GetVisualChild's
                    // index mapping.
                    if (null != _mergedCellPanel)
                        ret++;

                    if (null != _headerPanel)
                        return ret + 1;

                    return ret;
                }
            }
            #endregion //VisualChildrenCount

        #endregion // Overrides

            #region GetMergedCellPanel

        /// <summary>
        /// Any existing overlay is returned whatever layout is passed. Without one, it is created
        /// only for a layout with merged-cell fields; otherwise null is returned and callers must
        /// handle that.
        /// </summary>
        internal MergedCellOverlayPanel GetMergedCellPanel(FieldLayout fl = null)
        {
            if (null != this._mergedCellPanel)
                return this._mergedCellPanel;

            if (null != fl && fl.Fields.MergedCellFieldCount > 0)
            {
                this._mergedCellPanel = new MergedCellOverlayPanel(this, this.DataPresenter);
                // Added as a visual child once; it takes the last index in GetVisualChild.
                this.AddVisualChild(_mergedCellPanel);
            }

            return this._mergedCellPanel;
        }
            #endregion //GetMergedCellPanel	
        
            #region OnMeasureCompleted
        /// <summary>
        /// The scale factor is pushed first so the overlay measures at the page's scale.
        /// Invalidating before Measure forces a new pass even when the size has not changed.
        /// </summary>
        internal void OnMeasureCompleted(Size size)
        {
            if (null != _mergedCellPanel)
            {
                _mergedCellPanel.ScaleFactor = this._scaleFactor;
                _mergedCellPanel.InvalidateMeasure();
                _mergedCellPanel.InvalidateArrange();
                _mergedCellPanel.Measure(size);
            }

            if (null != _headerPanel)
            {
                _headerPanel.InvalidateMeasure();
                _headerPanel.InvalidateArrange();
                _headerPanel.Measure(size);
            }
        }
            #endregion //OnMeasureCompleted	
        
            #region OnPageUpdated
	    /// <summary>
	    /// Called when the page has been updated.
	    /// </summary>
	    internal virtual void OnPageUpdated()
	    {
	    }
	    #endregion //OnPageUpdated

            #region VerifyFixedFieldInfo
        /// <summary>
        /// Copies scroll state across the stacking direction into the fixed-field info. Horizontal
        /// orientation uses the vertical values and vertical orientation the horizontal ones. The
        /// offset comes from the page position, the extent is the fixed IScrollInfo value and the
        /// viewport is the panel's actual size. Does nothing without fixed-field support.
        /// </summary>
        internal void VerifyFixedFieldInfo()
        {
            FixedFieldInfo ffi = this.FixedFieldInfo;

            if (null != ffi)
            {
                double offset = 0;
                double extent = 0;
                double viewportExtent = 0;

                IScrollInfo si = this;

                if (null != si)
                {
                    if (Orientation.Horizontal == _gridViewOrientation)
                    {
                        offset = si.VerticalOffset;
                        extent = si.ExtentHeight;
                        viewportExtent = si.ViewportHeight;
                    }
                    else
                    {
                        offset = si.HorizontalOffset;
                        extent = si.ExtentWidth;
                        viewportExtent = si.ViewportWidth;
                    }
                }

                ffi.Offset = offset;
                ffi.Extent = extent;
                ffi.ViewportExtent = viewportExtent;
                // The fixed area is the panel's visual parent, taken again at each call.
                ffi.FixedAreaElement = VisualTreeHelper.GetParent(this) as FrameworkElement;
            }
        }
            #endregion //VerifyFixedFieldInfo
	
        #region Private Methods

            #region CalculateExtraExtentNeeded
        /// <summary>
        /// Content extent that does not fit across one page, or 0 when scaling shrinks it to fit.
        /// Largest 1500 and available 600 give 900; the page position keeps adding parts until its
        /// offset reaches 900.
        /// </summary>
        private double CalculateExtraExtentNeeded()
        {
            bool scale = _reportSettings.HorizontalPaginationMode == HorizontalPaginationMode.Scale && _scaleFactor < 1;
            return scale ? 0 : Math.Max(this._largestRecordExtentInPreviousMeasure - this._availableExtentInPreviousMeasure, 0);
        }
            #endregion //CalculateExtraExtentNeeded	
        
            #region CreateRecordInfo
        /// <summary>
        /// Gives a flat-view indent through the record's CalculateFlatViewIndent with the view's
        /// level indentation. Tree view, or an element with no record (such as a header built by
        /// the header panel), gets 0.
        /// </summary>
        private RecordInfo CreateRecordInfo(UIElement generatedElement)
        {
            RecordInfo ri = new RecordInfo(generatedElement);

            double indent = 0;

            if (!this.DataPresenter.IsTreeView)
            {
                Record rcd = ri.Record;
                ReportViewBase view = this.DataPresenter.CurrentViewInternal as ReportViewBase;

                if (null != view && null != rcd)
                    indent = rcd.CalculateFlatViewIndent(view.LevelIndentationResolved);
            }

            ri.Indent = indent;

            return ri;
        }
            #endregion //CreateRecordInfo	
        
            #region FindSlotForNewlyRealizedRecordPresenter
        /// <summary>
        /// Linear scan for the first realized child whose item index is at least the new one.
        /// Children for items 3, 4 and 9 with new item 5 give slot 2; if every existing index is
        /// smaller, the slot is the end.
        /// </summary>
        private int FindSlotForNewlyRealizedRecordPresenter(int newItemIndex)
        {
            // If new RecordPresenter has to be realized, it can be inserted into any existing slot
            // as long as its index is greater than the indices of the preceeding RecordPresenters
            // and smaller than the indices of the subsequent RecordPresenters. 

            IList childElements = this.ChildElements;
            int count = childElements.Count;
            if (0 == count)
                return 0;

            IItemContainerGenerator generator = this.ActiveItemContainerGenerator;
            for (int i = 0; i < count; i++)
            {
                // We are dealing with realized elements so we can use IndexFromGeneratorPosition
                int index = generator.IndexFromGeneratorPosition(new GeneratorPosition(i, 0));
                if (index >= newItemIndex)
                {
                    return i;
                }
            }

            // If all the existing items are smaller than the new item, then insert new one at the end
            return count;

        }
            #endregion //FindSlotForNewlyRealizedRecordPresenter	
        
            #region GetGeneratorPositionFromItemIndex
        private GeneratorPosition GetGeneratorPositionFromItemIndex(int itemIndex, out int childIndex)
        {
            IItemContainerGenerator generator = this.ActiveItemContainerGenerator;
            // Without a generator, the position is built as an offset from before the first child,
            // so the item is taken as unrealized at its own index.
            GeneratorPosition generatorPosition = generator != null ? generator.GeneratorPositionFromIndex(itemIndex) : new GeneratorPosition( -1, itemIndex + 1 );

            // If the item is realized, then childIndex = offset, otherwise insert the item 
            // right at that index, because that's where it should go.
            childIndex = (generatorPosition.Offset == 0) ? generatorPosition.Index : generatorPosition.Index + 1;

            return generatorPosition;
        }
            #endregion //GetGeneratorPositionFromItemIndex	
        
            #region EstimatePageCount
        private void EstimatePageCount()
        {
            // Estimate the page count based on available extent (extent is a constraint of the 
            // total number of visible items).
            double viewportHeight; 
            
            int rowHeight; 
            
            // Records on the measured page. A value below 1 means the page held nothing, so the
            // count is 0 and the end is marked reached.
            int lowRowIndex = 1 + this._currentPagePosition.IndexOfLastRecordOnPage - this._currentPagePosition.IndexOfFirstRecordOnPage;
            if (lowRowIndex < 1)
            {
                this._pageCount = 0;
                this._isEndReached = true;
                return;
            }

            int itemCount = this._recordListControl.Items.Count;

            // compute the estimatedPageCountUsingtotalWidth
            viewportHeight = this._largestRecordExtentInPreviousMeasure / this._availableExtentInPreviousMeasure;
            // Parts across: largest extent over available extent, rounded up. Largest 1500 and
            // available 600 give 3.
            rowHeight = (int)Math.Ceiling(viewportHeight);

            // compute the estimatedPageCountUsingtotalHeight
            viewportHeight = (double)itemCount / (double)lowRowIndex;

            // Pages down: item count over records on the first page, rounded up. 100 items with 25
            // on the page give 4.
            this._pageCount = (int)Math.Ceiling(viewportHeight);

            // Outside Scale mode every page down has all its parts across, so the example above
            // estimates 12 pages.
            if (rowHeight > 1 && _reportSettings.HorizontalPaginationMode != HorizontalPaginationMode.Scale)
                this._pageCount *= rowHeight;
        }
            #endregion //EstimatePageCount
        #endregion Private Methods

        #endregion //Methods

        #region IEmbeddedVisualPaginator Members
          
        /// <summary>
        /// Starts pagination: reads orientation and cell span strategy from the report view,
        /// replaces the position, clears the end flag and both header memories. The move to the
        /// first page runs a full layout before the estimate, which needs that first page's
        /// measurement.
        /// </summary>
        void IEmbeddedVisualPaginator.BeginPagination(ReportSection section)
        {
            ReportViewBase repView = this._dataPresenter.CurrentViewInternal as ReportViewBase;
            this._gridViewOrientation = repView.LogicalOrientation;
            this._cellPageSpanStrategy = repView.CellPageSpanStrategy;
            this._currentPagePosition = new TabularPagePosition();
            this._currentPagePosition.GridViewOrientation = this._gridViewOrientation;
            this._isEndReached = false;

            this._repeatTypeHelper.Clear();
            this._beforeParentRepeatTypeHelper.Clear();

            (this as IEmbeddedVisualPaginator).MoveToPosition(PagePosition.FirstPage);
            this.EstimatePageCount();
        }

        /// <summary>
        /// Data item of the page's first record, or null when there is no position, the index is
        /// negative or it is past the item count.
        /// </summary>
        object IEmbeddedVisualPaginator.CurrentPageDataContext
        {
            get
            {
                if ( null != _currentPagePosition )
                {
                    int index = _currentPagePosition.IndexOfFirstRecordOnPage;
                    if ( index >= 0 )
                    {
                        RecordListControl rlc = RecordListControl;
                        if ( null != rlc )
                        {
                            if ( rlc.Items.Count > index )
                                return rlc.Items[index];
                        }
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// A clone is returned so a caller can keep it and hand it back to MoveToPosition without
        /// sharing state with the live position. At the end the LastPage sentinel is returned
        /// instead.
        /// </summary>
        PagePosition IEmbeddedVisualPaginator.CurrentPagePosition
        {
            get 
            {
                if (null == this._currentPagePosition)
                    return PagePosition.InvalidPage;

                if (_isEndReached)
                    return PagePosition.LastPage;

                return this._currentPagePosition.Clone() as PagePosition;
            }
        }

        /// <summary>
        /// Logical page number is the position's row; the part number below is its column.
        /// </summary>
        int IEmbeddedVisualPaginator.LogicalPageNumber
        {
            get 
            {
                return this._currentPagePosition.LogicalPageNumber;
            }
        }

        int IEmbeddedVisualPaginator.LogicalPagePartNumber
        {
            get 
            {
                return this._currentPagePosition.LogicalPagePartNumber;
            }
        }

        int IEmbeddedVisualPaginator.EstimatedPageCount
        {
            get 
            {
                return this._pageCount;
            }
        }

        /// <summary>
        /// Nulling the position makes measure and arrange return early and makes
        /// CurrentPagePosition report an invalid page.
        /// </summary>
        void IEmbeddedVisualPaginator.EndPagination()
        {
            this._currentPagePosition = null;
        }

        bool IEmbeddedVisualPaginator.MoveToNextPage()
        {
            // Extra extent and row count from the last measure are stored before moving, because
            // the move methods compare offsets and last index with them.
            double extraExtentNeeded = this.CalculateExtraExtentNeeded();
            this._currentPagePosition.ExtraExtentNeeded = extraExtentNeeded;
            this._currentPagePosition.TotalRowCount = this.RecordListControl.Items.Count;
            // Step size for page parts: the scrollable part of the fixed-field viewport when fixed
            // fields exist and cells continue across pages, otherwise the last measured available
            // extent.
            double availableExtent = (null != _fixedFieldInfo && this._cellPageSpanStrategy == CellPageSpanStrategy.Continue) ? _fixedFieldInfo.GetScrollableViewportExtent() : this._availableExtentInPreviousMeasure;

            // Scale mode has no parts across, so the extra extent is zeroed and only the record
            // index advances: MoveDown for vertical orientation, MoveLeft for horizontal.
            if (_reportSettings.HorizontalPaginationMode == HorizontalPaginationMode.Scale)
            {
	            this._currentPagePosition.ExtraExtentNeeded = 0;
                if (this._gridViewOrientation == Orientation.Vertical)
                {
                    if (!this._currentPagePosition.MoveDown(availableExtent))
                        return false;
                }
                else
                {
                    if (!this._currentPagePosition.MoveLeft(availableExtent))
                        return false;
                }

            }
            else
            {
                // Horizontal print order prints parts across first. When no part is left across,
                // MoveDownGoToStartOfRow starts the next band; if that also fails there are no
                // more pages.
                if (_reportSettings.PagePrintOrder == PagePrintOrder.Horizontal)
                {
                    if (!this._currentPagePosition.MoveLeft(availableExtent))
                    {
                        if (!this._currentPagePosition.MoveDownGoToStartOfRow(availableExtent))
                            return false;
                    }
                    else if (this._gridViewOrientation == Orientation.Vertical)
                    {
                        // In vertical orientation a successful MoveLeft only changes the
                        // horizontal offset, so the same records are arranged again rather than
                        // measured. The method returns here without recomputing the extra extent.
                        this.VerifyFixedFieldInfo();
                        InvalidateArrange(); //take care of fixed fields first
                        UpdateLayout();
                        OnPageUpdated();
				    
                        if (this._currentPagePosition.IsEndReached)
                            _isEndReached = true;

                        return true;
                    }
                }
                else if (_reportSettings.PagePrintOrder == PagePrintOrder.Vertical)
                {
                    // Vertical print order goes down first; when nothing is left below,
                    // MoveLeftGoToTop turns back for the next part across.
                    if (!this._currentPagePosition.MoveDown(availableExtent))
                        if (!this._currentPagePosition.MoveLeftGoToTop(availableExtent))
                            return false;
                }
                else
                    throw new Exception("Invalid PagePrintOrder value!");
            }

            // The move changed the start index or offsets, so fixed-field info is refreshed and a
            // synchronous layout is forced; page state read after this call reflects the new page.
            this.VerifyFixedFieldInfo();
            InvalidateMeasure(); //take care of fixed fields first
            UpdateLayout();
            OnPageUpdated();

            // Recomputed from the new measurement, because the page just measured can have a
            // different widest record.
            extraExtentNeeded = this.CalculateExtraExtentNeeded();
            this._currentPagePosition.ExtraExtentNeeded = extraExtentNeeded;

            if (this._currentPagePosition.IsEndReached)
                _isEndReached = true;

            return true;
        }

        bool IEmbeddedVisualPaginator.MoveToPosition(PagePosition pagePosition)
        {
            // A caller may pass either a saved TabularPagePosition or one of the base sentinels.
            TabularPagePosition tabularPosition = pagePosition as TabularPagePosition;
            _isEndReached = false;

            if (null == tabularPosition)
            {
                if (pagePosition == PagePosition.FirstPage)
                {
                    // Already on the first page: no new layout is done. If the scaled largest
                    // extent still exceeds the available extent, more parts remain and the end is
                    // not reached.
                    if (this._currentPagePosition.IsOnFirstPosition())
                    {
                        if (CoreUtilities.GreaterThan(_scaleFactor * _largestRecordExtentInPreviousMeasure - _availableExtentInPreviousMeasure, 0))
                        {
                            _isEndReached = false;
                            return true;
                        }

                        if (this._currentPagePosition.IsEndReached)
                            _isEndReached = true;

                        return true;
                    }

                    // Resets indexes, offsets, extra extent and logical row and column before the
                    // relayout below.
                    this._currentPagePosition.MoveToFirstPage();
                }
                else if (pagePosition == PagePosition.LastPage)
                {
                    // LastPage does not jump to the end; it moves forward one page through
                    // MoveToNextPage.
                    return (this as IEmbeddedVisualPaginator).MoveToNextPage();
                }
                else
                    throw new ArgumentException(DataPresenterBase.GetString("LE_InvalidMoveToPagePosition", pagePosition));
            }
            else
                this._currentPagePosition = tabularPosition.Clone() as TabularPagePosition;

            // Same relayout sequence as MoveToNextPage: store extra extent and row count, refresh
            // fixed fields, remeasure synchronously, notify, then test for the end.
            double extraExtentNeeded = this.CalculateExtraExtentNeeded();
            this._currentPagePosition.ExtraExtentNeeded = extraExtentNeeded;
            this._currentPagePosition.TotalRowCount = this.RecordListControl.Items.Count;

            this.VerifyFixedFieldInfo();
            InvalidateMeasure(); //take care of fixed fields first
            UpdateLayout();
            OnPageUpdated();

            if (this._currentPagePosition.IsEndReached)
                _isEndReached = true;

            return true;
        }

        #endregion // IEmbeddedVisualPaginator Members

        #region IScrollInfo Members

        bool IScrollInfo.CanHorizontallyScroll
        {
            // Scrolling is not supported, so the capability flags read false and assignments are
            // ignored.
            get { return false; }
            set {  }
        }

        bool IScrollInfo.CanVerticallyScroll
        {
            get { return false; }
            set {  }
        }

        double IScrollInfo.ExtentHeight
        {
            get { return 1e6; }
        }

        double IScrollInfo.ExtentWidth
        {
            get { return 1e6; }
        }

        double IScrollInfo.HorizontalOffset
        {
            // Offsets come from the page position and read 0 once pagination has ended;
            // VerifyFixedFieldInfo reads them through this interface.
            get { return this._currentPagePosition == null ? 0 : this._currentPagePosition.HorizontalOffset; }
        }

        /// <summary>
        /// Line, page and wheel commands do nothing; the page only changes through the paginator
        /// members.
        /// </summary>
        void IScrollInfo.LineDown()
        {
            
        }

        void IScrollInfo.LineLeft()
        {
            
        }

        void IScrollInfo.LineRight()
        {
            
        }

        void IScrollInfo.LineUp()
        {
            
        }

        Rect IScrollInfo.MakeVisible(Visual visual, Rect rectangle)
        {
            // not supported
            return new Rect();
        }

        void IScrollInfo.MouseWheelDown()
        {
            
        }

        void IScrollInfo.MouseWheelLeft()
        {
            
        }

        void IScrollInfo.MouseWheelRight()
        {
            
        }

        void IScrollInfo.MouseWheelUp()
        {
            
        }

        void IScrollInfo.PageDown()
        {
            
        }

        void IScrollInfo.PageLeft()
        {
            
        }

        void IScrollInfo.PageRight()
        {
            
        }

        void IScrollInfo.PageUp()
        {
            
        }

        ScrollViewer IScrollInfo.ScrollOwner
        {
            get
            {
                // Stored and returned only; nothing else in the panel uses it.
                return this._scrollOwner;
            }
            set
            {
                this._scrollOwner = value;
            }
        }

        void IScrollInfo.SetHorizontalOffset(double offset)
        {
            
        }

        void IScrollInfo.SetVerticalOffset(double offset)
        {
            
        }

        double IScrollInfo.VerticalOffset
        {
            get { return this._currentPagePosition == null ? 0 : this._currentPagePosition.VerticalOffset; }
        }

        double IScrollInfo.ViewportHeight
        {
            // Viewport sizes are the panel's actual size from its last arrange.
            get { return this.ActualHeight; }
        }

        double IScrollInfo.ViewportWidth
        {
            get { return this.ActualWidth; }
        }

        #endregion // IScrollInfo Members

        #region ISupportMergedCells Members

        /// <summary>
        /// Called after the main panel has been arranges
        /// </summary>
        /// <param name="finalSize"></param>
        void ISupportMergedCells.OnMainPanelArranged(Size finalSize)
        {
        }

        void ISupportMergedCells.OnDataRecordMeasured(DataRecord dr)
        {
            // Called by MeasureHelper for each measured data record, so the merged-cell overlay is
            // created on the first record whose layout has merged-cell fields; the returned panel
            // is not used here.
            MergedCellOverlayPanel mcp = this.GetMergedCellPanel(dr.FieldLayout);
        }

        #endregion // ISupportMergedCells Members

        #region Private Classes

            #region TabularPagePosition

        /// <summary>
        /// Position of one printed page inside the whole report: record range, offsets across the
        /// content, logical page row and column, and a queue of bands to return to for more parts.
        /// </summary>
        private class TabularPagePosition : PagePosition, ICloneable
        {
            #region Private Members

            /// <summary>
            /// Logical row backs LogicalPageNumber and logical column backs LogicalPagePartNumber;
            /// both start at 1.
            /// </summary>
            private int _logicalRow;
            private int _logicalColumn;

            private int _indexOfFirstRecordOnPage;
            /// <summary>
            /// -1 means the last record is not yet known; measure sets it after generating the
            /// page.
            /// </summary>
            private int _indexOfLastRecordOnPage;

            /// <summary>
            /// Offsets are in content units and grow by the step given to the move methods; arrange
            /// shifts every record by their negatives.
            /// </summary>
            private double _horizontalOffset;
            private double _verticalOffset;

            /// <summary>
            /// Content extent beyond one page; while the offset across is smaller, more parts
            /// remain.
            /// </summary>
            private double _extraExtentNeeded;
            /// <summary>
            /// Item count stored before each move; a last index reaching count - 1 means all
            /// records were placed.
            /// </summary>
            private int _totalRowCount;

            private Orientation _gridViewOrientation;
            private Size _availableSize;
            /// <summary>
            /// Set by MoveLeft and not cleared anywhere in the class; Clone does not copy it, so a
            /// clone starts with it false.
            /// </summary>
            private bool _isLeftThenDown;
            #endregion //Private Members

            #region Constructors

            internal TabularPagePosition()
                : this(0, 0, 0, 0)
            {
            }

            internal TabularPagePosition(int indexOfFirstRecordOnPage)
                : this(indexOfFirstRecordOnPage, 0, 0, 0)
            {
            }

            /// <summary>
            /// Ordered list of bands (first record index and a logical row or column) that still
            /// need more parts. Moves append to the end and resume from index 0, so bands are
            /// revisited in the order they were recorded.
            /// </summary>
            private List<PositionData> _horizontalOptimization = new List<PositionData>();

            /// <summary>
            /// Logical row and column start at 1; extra extent and row count start at 0 until
            /// pagination sets them.
            /// </summary>
            internal TabularPagePosition(int indexOfFirstRecordOnPage, int indexOfLastRecordOnPage, double horizontalOffset, double verticalOffset)
            {
                this._indexOfFirstRecordOnPage = indexOfFirstRecordOnPage;
                this._indexOfLastRecordOnPage = indexOfLastRecordOnPage;

                this._horizontalOffset = horizontalOffset;
                this._verticalOffset = verticalOffset;

                this._extraExtentNeeded = 0;
                _totalRowCount = 0;

                this._logicalRow = 1;
                this._logicalColumn = 1;
            }

            #endregion Constructors

            #region Properties

                #region IsEndReached
            internal bool IsEndReached
            {
                get
                {
                    // After a MoveLeft, the end is reached only when the last record is on the
                    // page and the offset across has covered the extra extent.
                    if (this._isLeftThenDown)
                    {
                        if (this._totalRowCount <= this._indexOfLastRecordOnPage + 1)
                        {
                            if (this._gridViewOrientation == Orientation.Vertical)
                            {
                                if (this._extraExtentNeeded <= this._horizontalOffset)
                                    return true;
                            }
                            else
                            {
                                if (this._extraExtentNeeded <= this._verticalOffset)
                                    return true;
                            }
                        }

                        return false;
                    }
                    else
                    {
                        // Otherwise the offset across must cover the extra extent and no band may
                        // be pending. At offset 0 the last record must also be on the page. Extra
                        // 900, offset 1200 and an empty list give true.
                        double offset = this._gridViewOrientation == Orientation.Vertical ? this._horizontalOffset : this._verticalOffset;
                        if (this._extraExtentNeeded <= offset)
                        {
                            if (offset == 0 && this._totalRowCount <= this._indexOfLastRecordOnPage + 1 && this._horizontalOptimization.Count == 0)
                                return true;
                            else if (offset != 0 && this._horizontalOptimization.Count == 0)
                                return true;
                        }
                    }

                    return false;
                }
            }
                #endregion //IsEndReached

                #region AvailableSize
            internal Size AvailableSize
            {
                get
                {
                    // Stored and returned only.
                    return this._availableSize;
                }
                set
                {
                    this._availableSize = value;
                }
            }
                #endregion //AvailableSize	
        
                #region ExtraOffsetStack
            /// <summary>
            /// Created on first use; ArrangeHelper pushes one entry per group-by header and pops
            /// entries when nesting gets shallower.
            /// </summary>
            private Stack<Vector> _extraOffsetStack;
            internal Stack<Vector> ExtraOffsetStack
            {
                get
                {
                    if (this._extraOffsetStack == null)
                        this._extraOffsetStack = new Stack<Vector>();

                    return this._extraOffsetStack;
                }
            }
                #endregion //ExtraOffsetStack	
        
                #region GridViewOrientation
            internal Orientation GridViewOrientation
            {
                get
                {
                    return this._gridViewOrientation;
                }
                set
                {
                    this._gridViewOrientation = value;
                }
            }
                #endregion //GridViewOrientation	
        
                #region LogicalPageNumber
            internal int LogicalPageNumber
            {
                get 
                {
                    return this._logicalRow;
                }
            }
                #endregion //LogicalPageNumber

                #region LogicalPagePartNumber
            internal int LogicalPagePartNumber
            {
                get 
                {
                    return this._logicalColumn;
                }
            }
                #endregion //LogicalPagePartNumber

                #region IndexOfFirstRecordOnPage
            internal int IndexOfFirstRecordOnPage
            {
                // Changed only by the move methods and MoveToFirstPage.
                get { return this._indexOfFirstRecordOnPage; }
            }
                #endregion //IndexOfFirstRecordOnPage

                #region IndexOfLastRecordOnPage
            internal int IndexOfLastRecordOnPage
            {
                get { return this._indexOfLastRecordOnPage; }
                // Set by measure once it knows how many records fit.
                set { this._indexOfLastRecordOnPage = value; }
            }
                #endregion //IndexOfLastRecordOnPage

                #region HorizontalOffset
            internal double HorizontalOffset
            {
                get { return this._horizontalOffset; }
            }
                #endregion //HorizontalOffset

                #region VerticalOffset
            internal double VerticalOffset
            {
                get { return this._verticalOffset; }
            }
                #endregion //VerticalOffset

                #region ExtraExtentNeeded
            internal double ExtraExtentNeeded
            {
                get
                {
                    return this._extraExtentNeeded;
                }
                set
                {
                    this._extraExtentNeeded = value;
                }
            }
                #endregion //ExtraExtentNeeded
            
                #region TotalRowCount
                internal int TotalRowCount
                {
                    get
                    {
                        return this._totalRowCount;
                    }
                    set
                    {
                        _totalRowCount = value;
                    }
                }
            #endregion //TotalRowCount
        #endregion //Properties

            #region Methods

                #region Object overrides
            /// <summary>
            /// Equality uses only the record range and the two offsets; logical numbers, extra
            /// extent, row count, pending bands and the offset stack are ignored.
            /// </summary>
            public override bool Equals(object obj)
            {
                TabularPagePosition pos = obj as TabularPagePosition;
                if (null == pos)
                    return false;

                if (pos.IndexOfFirstRecordOnPage == this.IndexOfFirstRecordOnPage &&
                    pos.IndexOfLastRecordOnPage == this.IndexOfLastRecordOnPage &&
                    pos.HorizontalOffset == this.HorizontalOffset &&
                    pos.VerticalOffset == this.VerticalOffset)
                {
                    return true;
                }

                return false;
            }

            public override int GetHashCode()
            {
                // Using an addition instead of a ^ since otherwise we could get a value
                // of 0 if for example the first page has a first/last record as 0
                // and no scrolling.
                //
                int hashCode = this._indexOfFirstRecordOnPage.GetHashCode() / 4 +
                    this._indexOfLastRecordOnPage.GetHashCode() / 4 +
                    this._verticalOffset.GetHashCode() / 4 +
                    this._horizontalOffset.GetHashCode() / 4;

                // Uses the same four fields as Equals, so equal positions get equal hashes.
                return hashCode;
            }
                #endregion //Object overrides

                #region Output Conditional
            /// <summary>
            /// Calls compile away unless DEBUG_PRINT is defined, and the body is empty.
            /// </summary>
            [Conditional("DEBUG_PRINT")]
            internal static void Output(string message, params object[] args)
            {
            }
                #endregion //Output Conditional	
        
                #region MoveLeft
            internal bool MoveLeft(double offset)
            {
                // Marks that moves go across first, which switches IsEndReached to its
                // across-then-down rule.
                this._isLeftThenDown = true;
                // Vertical orientation: the next part to the right. With extra 900 and step 600
                // the offset goes 0 to 600 to 1200, then fails, giving three parts.
                if (this._gridViewOrientation == Orientation.Vertical)
                {
                    if (this._extraExtentNeeded <= this._horizontalOffset)
                        return false;

                    this._horizontalOffset += offset;
                }
                else
                {
                    // Horizontal orientation: before moving to the next records, the current band
                    // is queued when content below it still needs parts.
                    if (this._extraExtentNeeded > this._verticalOffset)
                        _horizontalOptimization.Add(new PositionData(this._indexOfFirstRecordOnPage, this._logicalColumn));

                    // No record is left after this page.
                    if (this._totalRowCount <= this._indexOfLastRecordOnPage + 1)
                        return false;
                    
                    // At the top part the next page starts right after the last record; the last
                    // index is reset for the next measure.
                    if (this._verticalOffset == 0)
                    {
                        this._indexOfFirstRecordOnPage = this._indexOfLastRecordOnPage + 1;
                        this._indexOfLastRecordOnPage = -1;
                    }
                    else
                    {
                        // Below the top part, moving across needs a queued band; without one there
                        // is nothing to continue.
                        if (_horizontalOptimization.Count == 0)
                            return false;

                        // Resumes at the first record of the remembered band and restores its
                        // logical column. It returns without the usual column increment.
                        this._indexOfFirstRecordOnPage = _horizontalOptimization[0].FirstRowOnPage;
                        this._indexOfLastRecordOnPage = -1;
                        this._logicalColumn = _horizontalOptimization[0].LogicalRow;
                        _horizontalOptimization.RemoveAt(0);
                        return true;
                    }
                }

                // Each successful move across adds one logical column.
                _logicalColumn++;
                return true;
            }
                #endregion //MoveLeft	
        
                #region MoveLeftGoToTop
            /// <summary>
            /// Vertical orientation: returns to the oldest queued band, restores its logical row,
            /// steps the horizontal offset and goes back to the top. Horizontal orientation:
            /// continues with the records after the last one at the top, with logical row 1. Both
            /// add one column.
            /// </summary>
            internal bool MoveLeftGoToTop(double offset)
            {
                if (this._gridViewOrientation == Orientation.Vertical)
                {
                    if (_horizontalOptimization.Count == 0)
                        return false;

                    this._indexOfFirstRecordOnPage = _horizontalOptimization[0].FirstRowOnPage;
                    this._indexOfLastRecordOnPage = -1;
                    this._logicalRow = _horizontalOptimization[0].LogicalRow;
                    this._horizontalOffset += offset;
                    this._verticalOffset = 0;
                    _horizontalOptimization.RemoveAt(0);
                }
                else
                {
                    if (this._totalRowCount <= this._indexOfLastRecordOnPage + 1)
                        return false;

                    this._verticalOffset = 0;
                    this._indexOfFirstRecordOnPage = this._indexOfLastRecordOnPage + 1;
                    this._indexOfLastRecordOnPage = -1;
                    this._logicalRow = 1;
                }
                _logicalColumn++;
                return true;
            }
                #endregion //MoveLeftGoToTop
        
                #region MoveToFirstPage
            internal void MoveToFirstPage()
            {
                this._indexOfFirstRecordOnPage = 0;
                // -1 marks the last record as unknown until the next measure.
                this._indexOfLastRecordOnPage = -1;
                this._verticalOffset = 0;
                this._horizontalOffset = 0;
                _extraExtentNeeded = 0;

                this._logicalRow = 1;
                this._logicalColumn = 1;
            }
                #endregion //MoveToFirstPage	
        
                #region MoveDown
            /// <summary>
            /// Vertical orientation: queues the current band if parts remain to its right, fails
            /// when all records are placed, and takes the next records at offset 0. Past offset 0
            /// it resumes the oldest queued band and restores that band's row. Horizontal
            /// orientation: steps the vertical offset while content remains below.
            /// </summary>
            internal bool MoveDown(double offset)
            {
                if (this._gridViewOrientation == Orientation.Vertical)
                {
                    if (this._extraExtentNeeded > this._horizontalOffset)
                        _horizontalOptimization.Add(new PositionData(this._indexOfFirstRecordOnPage, this._logicalRow));

                    if (this._totalRowCount <= this._indexOfLastRecordOnPage + 1)
                        return false;
                    
                    if (this._horizontalOffset == 0)
                    {
                        this._indexOfFirstRecordOnPage = this._indexOfLastRecordOnPage + 1;
                        this._indexOfLastRecordOnPage = -1;
                    }
                    else
                    {
                        if (_horizontalOptimization.Count == 0)
                            return false;

                        this._indexOfFirstRecordOnPage = _horizontalOptimization[0].FirstRowOnPage;
                        this._indexOfLastRecordOnPage = -1;
                        this._logicalRow = _horizontalOptimization[0].LogicalRow;
                        _horizontalOptimization.RemoveAt(0);
                        // Returns with the row restored from the band, skipping the row increment
                        // at the end.
                        return true;
                    }
                }
                else
                {
                    if (this._extraExtentNeeded <= this._verticalOffset)
                        return false;

                    this._verticalOffset += offset;
                }

                _logicalRow++;
                return true;
            }
                #endregion //MoveDown	
        
                #region MoveDownGoToStartOfRow
            /// <summary>
            /// Vertical orientation: starts the next band of records at horizontal offset 0.
            /// Horizontal orientation: resumes the oldest queued band one step lower, at horizontal
            /// offset 0. Both branches finish with the row incremented and the column back to 1.
            /// </summary>
            internal bool MoveDownGoToStartOfRow(double offset)
            {
                if (this._gridViewOrientation == Orientation.Vertical)
                {
                    if (this._totalRowCount <= this._indexOfLastRecordOnPage + 1)
                        return false;

                    this._horizontalOffset = 0;
                    this._indexOfFirstRecordOnPage = this._indexOfLastRecordOnPage + 1;
                    this._indexOfLastRecordOnPage = -1;
                }
                else
                {
                    if (_horizontalOptimization.Count == 0)
                        return false;

                    this._indexOfFirstRecordOnPage = _horizontalOptimization[0].FirstRowOnPage;
                    this._indexOfLastRecordOnPage = 0;
                    this._logicalColumn = _horizontalOptimization[0].LogicalRow;
                    this._horizontalOffset = 0;
                    this._verticalOffset += offset;
                    _horizontalOptimization.RemoveAt(0);
                }

                _logicalRow++;
                this._logicalColumn = 1;
                return true;
            }
                #endregion //MoveDownGoToStartOfRow
        
                #region IsOnFirstPosition
            internal bool IsOnFirstPosition()
            {
                // First position means record 0, no offsets and a last index other than 0; right
                // after MoveToFirstPage the last index is -1, so this holds.
                if (this._indexOfFirstRecordOnPage == 0 &&
                    this._indexOfLastRecordOnPage != 0 &&
                    this._verticalOffset == 0 &&
                    this._horizontalOffset == 0)
                {
                    return true;
                }

                return false;
            }
                #endregion //IsOnFirstPosition

            #endregion //Methods

            #region ICloneable Members

            public object Clone()
            {
                // Copies indexes, offsets, orientation, logical numbers, extra extent and a
                // separate pending list. Row count, available size and the left-then-down flag are
                // not copied.
                TabularPagePosition pos = new TabularPagePosition(this._indexOfFirstRecordOnPage, this._indexOfLastRecordOnPage, this._horizontalOffset, this._verticalOffset);
                pos.GridViewOrientation = this.GridViewOrientation;
                pos._logicalColumn = this._logicalColumn;
                pos._logicalRow = this._logicalRow;
                pos._extraExtentNeeded = _extraExtentNeeded;
                pos._horizontalOptimization = new List<PositionData>(_horizontalOptimization);

                // The extra offset stack is used up directly when arranging so on subsequent
                // redraws a populated stack has to be copied in the same order.
                //
                if ( null != _extraOffsetStack && _extraOffsetStack.Count > 0 )
                {
                    // ToArray lists the top first, and the Stack constructor pushes in array
                    // order, so reversing keeps the order. A then B pushed gives [B, A], reversed
                    // [A, B], and the copy again has B on top.
                    Vector[] arr = _extraOffsetStack.ToArray( );
                    Array.Reverse( arr, 0, arr.Length );
                    pos._extraOffsetStack = new Stack<Vector>( arr );
                }
                
                return pos;
            }

            #endregion
        }
            #endregion //TabularPagePosition	

            #region PositionData

        /// <summary>
        /// Queued band: index of its first record and the logical number to restore. MoveLeft
        /// stores the column in LogicalRow and MoveDown stores the row.
        /// </summary>
        private class PositionData
        {
            public int FirstRowOnPage;
            public int LogicalRow;

            public PositionData(int indexRow, int logicalRow)
            {
                this.FirstRowOnPage = indexRow;
                this.LogicalRow = logicalRow;
            }
        }
            #endregion //PositionData	
        
            #region FieldLayoutNestingLevelKey
        /// <summary>
        /// Hashtable key for the repeat memories: one field layout at one nesting depth. Equality
        /// compares the layout by reference and the depth.
        /// </summary>
        private class FieldLayoutNestingLevelKey
        {
            private FieldLayout _fieldLayout;
            private int _nestingLevel;

            internal FieldLayoutNestingLevelKey(FieldLayout fieldLayout, int nestingLevel)
            {
                _fieldLayout = fieldLayout;
                _nestingLevel = nestingLevel;
            }

            public override bool Equals(object obj)
            {
                FieldLayoutNestingLevelKey key = obj as FieldLayoutNestingLevelKey;
                if (key == null)
                    return false;

                return key._nestingLevel == this._nestingLevel && key._fieldLayout == this._fieldLayout;
            }

            public override int GetHashCode()
            {
                // Consistent with Equals, since both parts come from the same two fields.
                return _fieldLayout.GetHashCode() / 10 + _nestingLevel.GetHashCode() / 10;
            }

            internal bool IsSameKey(FieldLayout fl, int nestingDepth)
            {
                // Lets MeasureHelper keep its current key while layout and depth stay the same,
                // instead of making a new one per record.
                return nestingDepth == _nestingLevel && fl == _fieldLayout;
            }
        }
            #endregion //FieldLayoutNestingLevelKey	

            #region RecordInfo
            // Holds the measure information for each generated element so that
            // it can be used by the Arrange pass.
            //
        private class RecordInfo
        {
            /// <summary>
            /// Record and RecordElement are null when the element does not hold a RecordPresenter,
            /// as with some header elements.
            /// </summary>
            public Record Record { get; private set; }
            public UIElement Element { get; private set; }
            public RecordPresenter RecordElement { get; private set; }
            public double Indent { get; set; }
            public Size DesiredSize { get; set; }
            /// <summary>
            /// X, Y and ActualSize are filled by ArrangeRecord; ArrangeRecordOutOfView reads
            /// ActualSize back.
            /// </summary>
            public double X { get; set; }
            public double Y { get; set; }
            public Size ActualSize { get; set; }
            public RecordInfo(UIElement element)
            {
                this.Element = element;
                // The presenter is looked up through RecordListControl's container helper, so a
                // plain element yields null.
                this.RecordElement = RecordListControl.GetRecordPresenterFromContainer(element);
                this.Record = this.RecordElement == null ? null : this.RecordElement.Record;
            }

            public override string ToString()
            {
                return this.Record.ToString();
            }
        }
            #endregion //RecordInfo

            #region RecordMeasureInfo
            // Holds the record infos for each generated element so that
            // they can be used by the Arrange pass.
            //
        private class RecordMeasureInfo
        {
            /// <summary>
            /// Ordered entries for one container: outermost ancestor header first, the container's
            /// own record last.
            /// </summary>
            public List<RecordInfo> Records { get; private set; }
            public RecordMeasureInfo()
            {
                Records = new List<RecordInfo>();
            }

            public override string ToString()
            {
                // Joins each entry's record text with commas.
                return string.Join(",", Records);
            }
        }
            #endregion //RecordMeasureInfo	

            #region MeasureHelper
            
            // Helper that keeps track of the header state while measuring the records.
            //
        private class MeasureHelper
        {
            /// <summary>
            /// Created once per measure; it carries header state from record to record in item
            /// order, so each record must be passed in page order.
            /// </summary>
            private readonly TabularReportViewPanelBase _panel;

            /// <summary>
            /// Key for the current layout and depth, replaced only when either changes.
            /// </summary>
            internal FieldLayoutNestingLevelKey nestingKey;
            internal readonly RepeatType repeatType;
            internal readonly bool isTreeView;
            /// <summary>
            /// The same table instances as the panel's, so entries outlive the helper according to
            /// the panel's clearing rules.
            /// </summary>
            internal readonly Hashtable _repeatTypeHelper;
            private readonly Hashtable _beforeParentRepeatTypeHelper;
            internal Record previousRecord;
            /// <summary>
            /// False until the panel finishes the first record of the page.
            /// </summary>
            internal bool wasFirstRecordProcessed;
            /// <summary>
            /// Set when any measured data record's layout is autofit; measure then gives the page
            /// its full available width.
            /// </summary>
            internal bool isAutoFit;
            /// <summary>
            /// Layout and depth of the last record whose header decision was made; a change starts
            /// a new decision.
            /// </summary>
            internal int previousNestingDepth = 0;
            internal FieldLayout previousFieldLayout = null;
            internal HeaderPlacementInGroupBy previousHeaderPlacementInGroupBy = HeaderPlacementInGroupBy.WithDataRecords;
           

            internal MeasureHelper( TabularReportViewPanelBase panel, RepeatType repeatType, bool isTreeView)
            {
                _panel = panel;
                this.repeatType = repeatType;
                this.isTreeView = isTreeView;
                this._repeatTypeHelper = panel._repeatTypeHelper;
                this._beforeParentRepeatTypeHelper = panel._beforeParentRepeatTypeHelper;
            }

            internal bool ShouldShowBeforeParentHeader(Record parentRecord)
            {
                // In LevelOrDepthChange mode every qualifying parent gets a header.
                if (repeatType == RepeatType.LevelOrDepthChange)
                    return true;

                FieldLayout fl = parentRecord.FieldLayout;
                int nestingDepth = parentRecord.NestingDepth;

                // the repeat type keeps track of the fieldlayout and parent nesting level whose headers have been shown
                // just before the parent before the parent is displayed. this is used to determine whether we should display the
                // parent header
                //
                FieldLayoutNestingLevelKey key = new FieldLayoutNestingLevelKey(fl, nestingDepth);

                // FirstOccurrence stores the first parent seen for the key and afterwards answers
                // true only for that same parent, on this page or later ones.
                if (repeatType == RepeatType.FirstOccurrence)
                {
                    // The pattern match fails when the key is missing, so the first parent is
                    // stored and shown.
                    if (!(this._beforeParentRepeatTypeHelper[key] is Record parent))
                    {
                        this._beforeParentRepeatTypeHelper[key] = parentRecord;
                        return true;
                    }

                    return parent == parentRecord;
                }

                // show the header only once per fieldlayout and nesting level
                if (this._beforeParentRepeatTypeHelper.ContainsKey(key))
                    return false;

                // PageBreak shows one before-parent header per layout and depth; the table is
                // cleared each page, so this is once per page.
                this._beforeParentRepeatTypeHelper[key] = true;
                return true;
            }

            /// <summary>
            /// Decides if a record's header row is shown and moves the helper's state forward. Data
            /// records follow the repeat type, group-by records the top-only rule; other record
            /// kinds get no header.
            /// </summary>
            internal bool ShouldShowHeader(Record rcd)
            {
                bool shouldShowHeader = false;
                int nestingDepth = rcd.NestingDepth;

                if (rcd is DataRecord)
                {
                    // Only plain data records report to the merged-cell overlay, which may create
                    // it.
                    if (rcd.RecordType == RecordType.DataRecord)
                        ((ISupportMergedCells)this._panel).OnDataRecordMeasured(rcd as DataRecord);

                    FieldLayout fl = rcd.FieldLayout;

                    // A single autofit layout on the page is enough to switch the page to full
                    // width.
                    if (fl.IsAutoFit)
                        this.isAutoFit = true;

                    if (null == this.nestingKey || !this.nestingKey.IsSameKey(fl, nestingDepth))
                        this.nestingKey = new FieldLayoutNestingLevelKey(fl, nestingDepth);

                    // if we don't have the same fieldlayout and nesting depth here go ahead and check the header.
                    if (fl != this.previousFieldLayout || nestingDepth != this.previousNestingDepth)
                    {
                        // A header is decided only when layout or depth differs from the previous
                        // record's, so consecutive rows of one layout at one depth get no new
                        // header from the repeat rules.
                        if (this.repeatType == RepeatType.FirstOccurrence)
                        {
                            // the helper will hold the first record for which we showed a header for this nesting depth and fieldlayout
                            //
                            DataRecord prevForKey = this._repeatTypeHelper[this.nestingKey] as DataRecord;
                            // No record yet for this key: it gets the header unless in tree view a
                            // header was already given for any key.
                            if (null == prevForKey)
                            {
                                // In tree view only the first header of the whole table is shown.
                                if (!this.isTreeView || this._repeatTypeHelper.Count == 0)
                                {
                                    shouldShowHeader = true;
                                    this._repeatTypeHelper[this.nestingKey] = rcd;
                                }
                            }
                            else if (prevForKey == rcd && (!rcd.IsExpanded || !rcd.HasVisibleChildren || rcd.FieldLayout.ChildRecordsDisplayOrderResolved != ChildRecordsDisplayOrder.BeforeParent))
                                shouldShowHeader = true;
                        }
                        else if (this.repeatType == RepeatType.PageBreak)
                        {
                            // the helper holds the fieldlayout and nesting levels for which a header was already shown
                            // on this page. In tree view only the first record shows the header.
                            if (!(this._repeatTypeHelper[this.nestingKey] as bool?).HasValue 
                                && (!this.isTreeView || this._repeatTypeHelper.Count == 0 ))
                            {
                                // First time this layout and depth appear on the page, the header
                                // is shown and the key is marked.
                                shouldShowHeader = true;
                                this._repeatTypeHelper[this.nestingKey] = true;
                            }
                        }
                        else
                        {
                            // Every change of layout or depth shows a header in flat view; tree
                            // view shows none here.
                            Debug.Assert(this.repeatType == RepeatType.LevelOrDepthChange);

                            // this is only needed for flat view
                            shouldShowHeader = !this.isTreeView;
                        }

                        this.previousNestingDepth = nestingDepth;
                        this.previousFieldLayout = fl;

                        // We need to know the previous field layout's header placement in group by so that we can 
                        // check for the scenario where the header appears at the top only and the previous 
                        // fl was a group by fl and the current one is a DR.
                        //
                        this.previousHeaderPlacementInGroupBy = fl.HeaderPlacementInGroupByResolved;
                    }

                    if (this.previousRecord is GroupByRecord)
                        shouldShowHeader = true;

                    // When the headers are shown on top only, records under a group by record
                    // don't get a header of their own.
                    //
                    if ( this.wasFirstRecordProcessed && 
                        this.previousHeaderPlacementInGroupBy == HeaderPlacementInGroupBy.OnTopOnly && 
                        rcd.ParentRecord is GroupByRecord )
                        shouldShowHeader = false;
                }
                else if (rcd is GroupByRecord)
                {
                    FieldLayout rcdfl = rcd.FieldLayout;

                    // if we have another fieldlayout then we should
                    // show the header once.
                    //
                    if (rcdfl != this.previousFieldLayout)
                    {
                        // Group-by records decide only when their layout changes. With top-only
                        // placement the header appears for the first layout seen or when the
                        // record is not nested in another group-by record.
                        this.previousHeaderPlacementInGroupBy = rcdfl.HeaderPlacementInGroupByResolved;

                        if (this.previousHeaderPlacementInGroupBy == HeaderPlacementInGroupBy.OnTopOnly)
                        {
                            if (null == this.previousFieldLayout || !(rcd.ParentRecord is GroupByRecord))
                                shouldShowHeader = true;
                        }

                        // Stored so the next data record sees the group-by layout as the previous
                        // one and re-evaluates its header.
                        this.previousNestingDepth = rcd.NestingDepth;
                        this.previousFieldLayout = rcdfl;
                    }
                }

                return shouldShowHeader;
            }
        }
             #endregion //MeasureHelper	

            #region ArrangeHelper
            // Helper class that is invoked during the Arrange pass and keeps track of the arrange state
            private class ArrangeHelper
        {
            /// <summary>
            /// Per-pass arrange state: scaling, running cursor, extra offsets from group-by headers
            /// and how many records have been placed in view.
            /// </summary>
            private readonly bool isVertical;
            private readonly bool scale;
            /// <summary>
            /// Multiplies indents so they shrink with scaled records.
            /// </summary>
            private double _scaleFactor;
            private readonly TabularPagePosition _currentPagePosition;
            /// <summary>
            /// Running offset added by stacked group-by headers. Y grows as headers are stacked and
            /// is reduced when the stack pops; X grows with widths of children of group-by records.
            /// </summary>
            private Vector extraOffset;
            private Stack<Vector> extraOffsetStack;
            private readonly double levelIndentation;
            private int rcdsIncluded;  // helper to keep track of the # of records we have included. We always want to include the first one processed. For the rest, make sure they are within the final size
            private readonly double _largestRecordExtentInPreviousMeasure;
            readonly Size finalSize;
            readonly DataPresenterBase DataPresenter;

            /// <summary>
            /// Running cursor. It starts at the negative page offsets so the visible part of the
            /// content begins at 0; a horizontal offset of 600 starts x at -600.
            /// </summary>
            double x;
            double y;

            internal ArrangeHelper(
                DataPresenterBase dataPresenter,
                bool isVertical,
                bool scale,
                double scaleFactor,
                double largestRecordExtentInPreviousMeasure,
                Size finalSize,
                Vector extraOffset,
                Stack<Vector> extraOffsetStack,
                TabularPagePosition currentPagePosition,
                double levelIndentation)
            {
                this.isVertical = isVertical;
                this.scale = scale;
                this._scaleFactor = scaleFactor;
                this._currentPagePosition = currentPagePosition;
                this.extraOffset = extraOffset;
                this.extraOffsetStack = extraOffsetStack;
                this.levelIndentation = levelIndentation;
                this._largestRecordExtentInPreviousMeasure = largestRecordExtentInPreviousMeasure;
                this.finalSize = finalSize;

                this.DataPresenter = dataPresenter;

                this.y = -_currentPagePosition.VerticalOffset;
                this.x = -_currentPagePosition.HorizontalOffset;

            }

            internal void ArrangeRecord(RecordInfo recordInfo)
            {
                UIElement element = recordInfo.Element;
                RecordPresenter rcdPresenter = recordInfo.RecordElement;

                bool isGroupByRecord = rcdPresenter is GroupByRecordPresenter;

                // If any summaries originate on records that are not included in the report then
                // they would not display. We need to copy the summaries from the source data presenter.
                //
                if (isGroupByRecord)
                {
                    // Only group-by records that have summary results are considered.
                    GroupByRecordPresenter gbrpRecord = rcdPresenter as GroupByRecordPresenter;
                    GroupByRecord groupByRecord = gbrpRecord.Record as GroupByRecord;
                    var summaries = groupByRecord.HasSummaryResults();
                    if (summaries)
                    {
                        // Summaries missing in the report copy are filled from the source group-by
                        // record that has the same description. Nothing is copied when none matches.
                        DataPresenterBase presenter = ((DataPresenterReportControl)this.DataPresenter).SourceDataPresenter;

                        // Matches a top-level group-by record of the source presenter by equal
                        // description; the first match is used.
                        var otherGbrpRcd = presenter.Records
                            .Where(d => d is GroupByRecord && ((GroupByRecord)d).Description.Equals(groupByRecord.Description)).FirstOrDefault()
                            as GroupByRecord;

                        if (null != otherGbrpRcd)
                        {
                            List<SummaryResult> otherSummaries = otherGbrpRcd.GetSummaryResults().ToList();
                            var currSummaries = groupByRecord.GetSummaryResults().ToList();
                            // Summaries are paired by position, and a value is copied only where
                            // the report's result is null and the source's is not.
                            for (int i = otherSummaries.Count, j = 0; j < i; j++)
                            {
                                SummaryResult curr = currSummaries[j];
                                SummaryResult other = otherSummaries[j];

                                if (null == curr.Value && null != other.Value)
                                    curr.InternalSetNewValue(other.Value);
                            }
                        }
                    }
                }

                // Depth of group-by nesting above this record; it decides how many stacked offsets
                // still apply.
                int nestingDepthOfRcds = rcdPresenter.Record.NestingDepthOfGroupByRcds;

                Debug.Assert(recordInfo.Indent == 0 || isGroupByRecord == false, "We associated indent and show the record at that indent when we aren't in tree view");
                double indent = recordInfo.Indent;

                if (null != rcdPresenter)
                {
                    // Only horizontal orientation passes a stack, so this offset handling applies
                    // only there.
                    if (null != this.extraOffsetStack)
                    {
                        // subtract each of the offsets that we will no longer need, given
                        // than our nesting has gone from lower to higher
                        while (nestingDepthOfRcds < this.extraOffsetStack.Count)
                        {
                            // Each pop removes one level's header height. A record at depth 1 with
                            // two stacked entries pops one and subtracts its Y.
                            this.extraOffset.Y -= this.extraOffsetStack.Pop().Y;
                        }

                        if (!isGroupByRecord)
                        {
                            // Data records drop one level indent per group-by level because the
                            // stacked headers already provide that offset. Indent 40, depth 2 and
                            // level 20 give 0.
                            indent -= nestingDepthOfRcds * this.levelIndentation;
                        }
                    }

                    if (isGroupByRecord)
                    {
                        // Group-by headers start at their scaled indent plus the accumulated X;
                        // horizontally they also restart at the top plus the stacked Y.
                        this.x = indent * this._scaleFactor + this.extraOffset.X;

                        if (!this.isVertical)
                            this.y = -this._currentPagePosition.VerticalOffset + this.extraOffset.Y;
                    }
                    else if (this.isVertical)
                    {
                        // Vertical data records are placed across from the page offset; the cursor
                        // y keeps stacking.
                        this.x = -this._currentPagePosition.HorizontalOffset + indent * this._scaleFactor + this.extraOffset.X;
                    }
                    else
                    {
                        // Horizontal data records are placed down from the page offset; the cursor
                        // x keeps running across.
                        this.y = -this._currentPagePosition.VerticalOffset + indent * this._scaleFactor + this.extraOffset.Y;
                    }
                }

                double h = element.DesiredSize.Height;
                double w = element.DesiredSize.Width;

                if (isGroupByRecord && isVertical)
                {
                    if (!this.scale)
                    {
                        // Vertical, unscaled group-by headers stretch to the widest record or the
                        // visible right edge, minus indent, with a minimum of 10. Largest 1500,
                        // page 600, offset 600, indent 20 give 1480 wide at x = 20 - 600 = -580.
                        w = Math.Max(Math.Max(this._largestRecordExtentInPreviousMeasure,
                            this.finalSize.Width + this._currentPagePosition.HorizontalOffset) - indent, 10);

                        this.x = indent;
                        this.x -= this._currentPagePosition.HorizontalOffset;

                        // The fixed-near part is shifted by the offset so it stays in view across
                        // page parts.
                        rcdPresenter.SetValue(
                            RecordPresenter.FixedNearElementTransformPropertyKey,
                            new TranslateTransform(this._currentPagePosition.HorizontalOffset, 0)
                            );

                        // When the record is scrolled over the scrollable elements are offset back.
                        //
                        rcdPresenter.SetValue(
                            RecordPresenter.ScrollableElementTransformPropertyKey,
                            new TranslateTransform(-this._currentPagePosition.HorizontalOffset, 0)
                            );
                    }
                    else
                    {
                        // When scaled the header is at least as wide as the widest record minus
                        // its indent.
                        w = Math.Max(w, this._largestRecordExtentInPreviousMeasure - indent);
                    }
                }

                // adjust the extents used for the offsets based on the scale factor
                double eh = h, ew = w;
                // eh and ew are how far the cursor moves in panel units; the element keeps its
                // unscaled size and a render transform shrinks it.
                if (scale)
                {
	                eh = h * this._scaleFactor;
	                ew = w * this._scaleFactor;
                }

                // A transform left by an earlier scaled page is cleared when the current page is
                // not scaled.
                if (scale)
                    element.RenderTransform = new ScaleTransform(this._scaleFactor, this._scaleFactor);
                else
                {
                    element.ClearValue(UIElement.RenderTransformProperty);
                }

                // Stored so ArrangeRecordOutOfView can reuse this size if the entry is later
                // pushed out of view.
                recordInfo.X = x;
                recordInfo.Y = y;
                recordInfo.ActualSize = new Size(w, h);

                // The first placed record is kept in view. Later ones that pass the final size
                // along the stacking direction go out of view, while the cursor still advances so
                // every following record also falls outside.
                if ( rcdsIncluded > 0 &&
                    ((isVertical && y + eh > finalSize.Height) ||
                    (!isVertical && x + ew > finalSize.Width)))
                {
                    if (null != rcdPresenter)
                        rcdPresenter.IsArrangedInView = false;

                    element.Arrange(new Rect(-100000, -100000, w, h));
                }
                else
                {
                    if (null != rcdPresenter)
                        rcdPresenter.IsArrangedInView = true;

                    element.Arrange(new Rect(x, y, w, h));
                    rcdsIncluded++;
                }

                // Group-by headers push down the cursor and the stacked offset and record (level
                // indent, height) so deeper records can pop it later.
                if (isGroupByRecord)
                {
                    y += eh;
                    this.extraOffset.Y += eh;

                    if (null != this.extraOffsetStack)
                        this.extraOffsetStack.Push(new Vector(this.levelIndentation, eh));
                }
                else
                {
                    if (isVertical)
                    {
                        y += eh;
                    }
                    else
                    {
                        // In horizontal orientation data records advance across; children of
                        // group-by records also add to the X offset used by the next group-by
                        // header.
                        x += ew;

                        if ( rcdPresenter != null && rcdPresenter.Record.ParentRecord is GroupByRecord )
                        {
                            extraOffset.X += ew;
                        }
                    }
                }
            }

                // Arranges a record outside of the visible area.
                //
            internal void ArrangeRecordOutOfView(RecordInfo recordInfo)
            {
                // Moves an already arranged entry to the same off-screen rectangle ArrangeRecord
                // uses, keeping its recorded size. ArrangeOverride calls it only for entries
                // arranged earlier in the same pass, so ActualSize is already set.
                UIElement element = recordInfo.Element;
                RecordPresenter rcdPresenter = recordInfo.RecordElement;

                var desiredSize = recordInfo.ActualSize;

                double h = desiredSize.Height;
                double w = desiredSize.Width;

                // Marks the presenter as not in view, the same flag ArrangeOverride tests.
                if (null != rcdPresenter)
                    rcdPresenter.IsArrangedInView = false;

                element.Arrange(new Rect(-100000, -100000, w, h));
            }
        }
            #endregion //ArrangeHelper	

        #endregion

        
    }
	#endregion // TabularReportViewPanelBase class
}
