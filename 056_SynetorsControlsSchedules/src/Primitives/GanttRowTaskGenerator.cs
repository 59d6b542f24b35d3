/*
 * Keeps one bar generator per task for the rows that fit in the vertically scrolled timescale
 * area, and measures and arranges them as a stack. The constructor hooks a single listener to the
 * area, its drag manager, the items collection, the minimum-extent tracker, the project and the
 * view, and OnSubObjectPropertyChanged routes their notifications. Some notifications only call
 * InvalidateMeasure. Others go through OnBarInfoChanged, which invalidates once per measure and
 * bumps the visible-rows task bar version. MeasureOverride rebuilds the task-to-generator
 * dictionary from the scroll position down, reusing and disposing generators and writing bar
 * heights into the shared desired-extent tracker. ArrangeOverride then stacks those generators in
 * the same order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Dynamic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Synetors.Collections;
using Synetors.Controls.Primitives;
using Synetors.Diagnostics;
using Synetors.Controls.Schedules.Primitives;
using Synetors.Controls.Grids.Primitives;
using Synetors.Controls.Grids;
using System.Windows.Controls;
using Synetors.Controls.Schedules.Events;

namespace Synetors.Controls.Schedules.Primitives
{
    /// <summary>
    /// Content generator for the area that renders task bars that represent a <see cref="IProjectTask"/>.
    /// </summary>
    internal class GanttRowTaskGenerator : LayerContentGenerator<TimescaleAreaBase>
    {
        #region Member Variables

        /// <summary>
        /// Whole part is the index of the first item shown; the fractional part is how much of that
        /// row is scrolled off the top. For example, 3.25 starts at item 3, shifted up by a quarter
        /// of its height.
        /// </summary>
        private double _scrollPosition;
        /// <summary>
        /// Generators created by the last measure pass, keyed by task. Measure reuses entries for
        /// tasks still in range, and arrange uses the dictionary to find which tasks have bars.
        /// </summary>
        private Dictionary<IProjectTask, GanttTaskBarGeneratorBase> _generators;
        private IList<IProjectTask> _items;
        private PropertyChangeListener<GanttRowTaskGenerator> _itemsListener;
        /// <summary>
        /// Tracker shared with the area as TaskRowDesiredExtents. Measure writes each measured
        /// bar's height here, and writes null for tasks whose generator is dropped.
        /// </summary>
        private ExtentTracker<IProjectTask> _desiredExtents;
        /// <summary>
        /// Per-task minimum heights taken from the grid rows. A bar is never given less height than
        /// this, and changes to the tracker mark bar info dirty.
        /// </summary>
        private ExtentTracker<IProjectTask> _minExtents;
        private RectangleGeometry _clipGeometry;
        private ProjectView _view;
        /// <summary>
        /// Incremented when the view or a global display option changes; each increment also marks
        /// bar info dirty.
        /// </summary>
        private int _globalTaskStateVersion;
        private Project _project;
        /// <summary>
        /// Recomputed in each measure that has items. It stays null before that, and CanEditLinks
        /// reads null as false.
        /// </summary>
        private bool? _canEditLinks;
        /// <summary>
        /// Starts true, so OnBarInfoChanged does nothing until the first measure clears it;
        /// property setters called during construction therefore only store their values.
        /// </summary>
        private bool _isBarInfoDirty = true;

        #endregion Member Variables

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="GanttRowTaskGenerator"/> class.
        /// </summary>
        /// <param name="ganttArea">The control hosting the bars.</param>
        /// <param name="layerInfo">The layer for which the bars are being generated.</param>
        public GanttRowTaskGenerator(GanttTimescaleArea ganttArea, ElementLayerInfo layerInfo)
            : base(ganttArea, layerInfo)
        {
            // One listener serves every source this generator watches. It reports through the
            // static callback, which forwards to the instance handler.
            _itemsListener = new PropertyChangeListener<GanttRowTaskGenerator>(this, OnSubObjectPropertyChanged, false);
            _generators = new Dictionary<IProjectTask, GanttTaskBarGeneratorBase>();

            // DesiredExtents is only written to, so it gets no listener. MinExtents, Items and
            // ScrollPosition go through setters that attach listeners or mark bar info dirty.
            this.DesiredExtents = ganttArea.TaskRowDesiredExtents;
            this.MinExtents = ganttArea.GridRowDesiredExtents;
            this.Items = ganttArea.Items;
            this.ScrollPosition = ganttArea.VerticalScrollOffset;
            // Both of these registrations are removed again in OnUnloaded.
            ganttArea.AddListener(_itemsListener, true);
            ganttArea.DragManager.AddListener(_itemsListener, true);
            // Captures the area's current view and project and attaches the listener to them.
            this.VerifyView();
            this.VerifyProject();
        }
        #endregion //Constructor

        #region Base Class Overrides

        #region ArrangeOverride

        /// <summary>
        /// Arranges each of the content associated with layer.
        /// </summary>
        /// <param name="finalSize">The area that needs to be arranged within.</param>
        /// <returns>The arranged area.</returns>
        protected internal override Rect ArrangeOverride(Size finalSize)
        {
            // Result starts as the full panel and grows by union with each arranged bar, so it can
            // be larger than finalSize.
            var bounds = new Rect(0, 0, finalSize.Width, finalSize.Height);
            var result = bounds;
            // Each bar spans the full width; Y advances by each bar's height so the bars stack in
            // item order.
            var barBounds = new Rect(0, 0, finalSize.Width, 0);

            if (_items != null)
            {
                // Splits the scroll position into the same first index and fraction that measure
                // used, so arrange matches the measured run.
                int scrollPosition = (int)_scrollPosition;
                double remainingOffset = _scrollPosition % 1;

                // Generators reached in the visible run are removed from this set; whatever is
                // left is parked below.
                HashSet<GanttTaskBarGeneratorBase> remainingElements = new HashSet<GanttTaskBarGeneratorBase>(_generators.Values);
                for (int i = scrollPosition, count = _items.Count; i < count; i++)
                {
                    IProjectTask task = _items[i];
                    GanttTaskBarGeneratorBase generator;
                    if (!_generators.TryGetValue(task, out generator))
                    {
                        // Measure only created generators for a contiguous run starting at the
                        // scroll position, so the first task without one ends the run.
                        break;
                    }

                    remainingElements.Remove(generator);

                    double min = generator.MinHeight;
                    // Same height rule as measure: the larger of the grid-row minimum and the
                    // bar's own desired height.
                    barBounds.Height = Math.Max(min, generator.DesiredSize.Height);
                    if (i == scrollPosition)
                    {
                        // The first row is moved up by its scrolled-off fraction. For example, a
                        // height of 20 at an offset of 0.25 gives Y = -5.
                        barBounds.Y -= barBounds.Height * remainingOffset;
                    }

                    var r = generator.Arrange(barBounds);

                    result.Union(r);
                    barBounds.Y += barBounds.Height;
                }

                // Generators not in the run are still arranged, but at a Y far above the panel, so
                // the clip keeps them out of view.
                barBounds.Y = -10000;
                foreach (var generator in remainingElements)
                {
                    var min = generator.MinHeight;
                    barBounds.Height = Math.Max(min, generator.DesiredSize.Height);
                    generator.Arrange(barBounds);
                }
            }

            // The clip geometry is created in MeasureOverride, so arrange depends on a measure
            // having run. Clipping to the panel hides the partly scrolled first bar's overflow.
            _clipGeometry.Rect = bounds;
            PanelHelper.ArrangeReleasedElements(this.Panel);

            return result;
        }
        #endregion // ArrangeOverride

        #region MeasureOverride

        /// <summary>
        /// Measures the desired size of the layer contents
        /// associated with the generator.
        /// </summary>
        /// <param name="availableSize">The size constraint.</param>
        /// <returns>The desired size of the panel.</returns>
        protected internal override Size MeasureOverride(Size availableSize)
        {
            // The clip is created once and attached to the panel; arrange only updates its
            // rectangle.
            if (_clipGeometry == null)
            {
                this.Panel.Clip = _clipGeometry = new RectangleGeometry();
            }

            Size size = new Size();

            // Infinite height lets each bar report its natural height.
            Size measureConstraint = new Size(availableSize.Width, double.PositiveInfinity);

            // When there are no generators and no items, there is nothing to build or dispose.
            if (_generators.Count > 0 ||
                _items != null)
            {
                // Generators still needed are moved from the old dictionary into the new one.
                // Whatever remains in old afterward is disposed at the end.
                var old = _generators;
                _generators = new Dictionary<IProjectTask, GanttTaskBarGeneratorBase>();


                if (_items != null)
                {
                    var gantt = this.GanttArea.Gantt;
                    var project = gantt != null ? gantt.Project : null;
                    // Links are editable only when a project exists and both the predecessor and
                    // successor id columns can be edited.
                    _canEditLinks = project != null &&
                        ProjectUtilities.CanEditColumn(project, gantt.Grid, gantt.ViewProviderResolved, project.AllTaskColumns["PredecessorsIdText"]) &&
                        ProjectUtilities.CanEditColumn(project, gantt.Grid, gantt.ViewProviderResolved, project.AllTaskColumns["SuccessorsIdText"])
                    ;

                    var scrollPosition = (int)_scrollPosition;
                    double remainingOffset = _scrollPosition % 1;
                    double totalHeight = 0;

                    for (int i = scrollPosition, count = _items.Count; i < count; i++)
                    {
                        var task = _items[i];
                        GanttTaskBarGeneratorBase generator;
                        if (!old.TryGetValue(task, out generator))
                        {
                            generator = new TypeSpecificTaskBarGenerator(this, task);
                        }
                        else
                        {
                            // Removing the reused generator from old keeps it from being disposed
                            // below.
                            old.Remove(task);
                        }

                        _generators[task] = generator;
                        double min = 0;
                        if (_minExtents != null)
                        {
                            // A task with no grid-row extent gets a minimum of 0.
                            min = _minExtents[task] ?? 0;
                        }

                        generator.MinHeight = min;

                        var s = generator.Measure(measureConstraint);


                        // The running visible height counts only the unscrolled part of the first
                        // bar. For example, with 100 available, a first bar of 20 at offset 0.5
                        // and later bars of 30, the totals are 10, 40, 70, 100 and 130. The loop
                        // stops after the 130 bar, so one bar past the edge is still measured and
                        // kept.
                        totalHeight += s.Height;
                        if (i == scrollPosition)
                        {
                            totalHeight -= s.Height * remainingOffset;
                        }

                        // Publishes the bar's own height, without the minimum, to the shared
                        // tracker.
                        _desiredExtents[task] = s.Height;

                        size.Width = Math.Max(s.Width, size.Width);
                        // Height sums the full row heights, including the scrolled-off fraction,
                        // and is clamped to the available height below.
                        size.Height += Math.Max(s.Height, min);

                        if (totalHeight > availableSize.Height)
                        {
                            break;
                        }
                    }
                }

                // Tasks that left the measured run lose their desired extent and their generator
                // is disposed.
                foreach (var o in old.Values)
                {
                    _desiredExtents[o.Task] = null;
                    o.Dispose();
                }
            }

            // Clearing the flag re-arms OnBarInfoChanged for the next change.
            _isBarInfoDirty = false;

            if (size.Width > availableSize.Width)
            {
                size.Width = availableSize.Width;
            }

            if (size.Height > availableSize.Height)
            {
                size.Height = availableSize.Height;
            }

            return size;
        }
        #endregion // MeasureOverride

        #region OnUnloaded

        /// <summary>
        /// Invoked when the layer content has been unloaded from the visual tree.
        /// </summary>
        protected override void OnUnloaded()
        {
            // Detaches from the area and drag manager. Nulling Items and MinExtents through their
            // setters also removes the listener from those objects.
            var ganttArea = this.GanttArea;
            ganttArea.RemoveListener(_itemsListener);
            ganttArea.DragManager.RemoveListener(_itemsListener);
            this.DesiredExtents = null;
            this.MinExtents = null;
            this.Items = null;
        }
        #endregion // OnUnloaded

        #endregion // Base Class Overrides

        /// <summary>
        /// Gets whether links can be edited.
        /// </summary>
        internal bool CanEditLinks
        {
            get
            {
                // Null, meaning not yet measured, reads as false.
                return this._canEditLinks == true;
            }
        }

        /// <summary>
        /// Gets the logical offset for the scrolling of the content that needs to be displayed when retrieving items from the <see cref="Items"/> collection.
        /// </summary>
        public double ScrollPosition
        {
            get
            {
                return _scrollPosition;
            }
            private set
            {
                // Changes within AreClose tolerance are ignored, so tiny offset jitter does not
                // remeasure.
                if (!CoreUtilities.AreClose(value, _scrollPosition))
                {
                    _scrollPosition = value;
                    this.OnBarInfoChanged();
                }
            }
        }

        /// <summary>
        /// Gets the area that the generator provides content for.
        /// </summary>
        internal GanttTimescaleArea GanttArea
        {
            // Null if the hosting control is not a GanttTimescaleArea.
            get { return this.Control as GanttTimescaleArea; }
        }

        /// <summary>
        /// Gets the version number of the global task state number that is used in a couple epochs to flag the entire state dirty.
        /// </summary>
        internal int GlobalTaskStateVersion
        {
            get { return _globalTaskStateVersion; }
        }

        /// <summary>
        /// Gets the collection of tasks that need to be represented by the bars.
        /// </summary>
        public IList<IProjectTask> Items
        {
            get
            {
                return _items;
            }
            private set
            {
                if (_items != value)
                {
                    // The listener moves from the old collection to the new one only when a
                    // collection supports change notifications. Collection changes then reach
                    // OnSubObjectPropertyChanged.
                    var npc = _items as ISupportPropertyChangeNotifications;
                    if (npc != null)
                    {
                        npc.RemoveListener(_itemsListener);
                    }

                    _items = value;

                    npc = _items as ISupportPropertyChangeNotifications;

                    if (npc != null)
                    {
                        npc.AddListener(_itemsListener, true);
                    }

                    this.OnBarInfoChanged();
                }
            }
        }

        private ExtentTracker<IProjectTask> DesiredExtents
        {
            get
            {
                return _desiredExtents;
            }
            set
            {
                if (value != _desiredExtents)
                {
                    _desiredExtents = value;
                }
            }
        }

        private ExtentTracker<IProjectTask> MinExtents
        {
            get
            {
                return _minExtents;
            }
            set
            {
                if (value != _minExtents)
                {
                    // The field and listener swap go through the helper. The tracker's
                    // notifications come back as dataItem == _minExtents and mark bar info dirty.
                    ScheduleUtilities.ManageListenerHelper(ref _minExtents, value, _itemsListener, true);
                    this.OnBarInfoChanged();
                }
            }
        }

        /// <summary>
        /// Gets the view containing the project.
        /// </summary>
        public ProjectView View
        {
            get { return _view; }
        }


        private void BumpGlobalTaskStateVersion()
        {
            // The version is raised before the dirty flag is set, so the next measure sees the new
            // value.
            _globalTaskStateVersion++;
            this.OnBarInfoChanged();
        }

        internal void OnBarInfoChanged()
        {
            // Only the first change after a measure invalidates and bumps the task bar version.
            // Further calls do nothing until MeasureOverride clears the flag.
            if (!_isBarInfoDirty)
            {
                _isBarInfoDirty = true;
                this.InvalidateMeasure();
                ((GanttTimescaleArea)this.Control).VisibleRowsManager.BumpTaskBarVersion();
            }
        }

        void OnSubObjectPropertyChanged(object dataItem, string propertyName, object extraInfo)
        {
            // Only collection-change notifications from the current items list count here.
            if (extraInfo is NotifyCollectionChangedEventArgs && dataItem == _items)
            {
                this.OnBarInfoChanged();
                return;
            }

            if (dataItem == _minExtents)
            {
                this.OnBarInfoChanged();
                return;
            }

            // Rendering settings only invalidate measure. Changes to source objects go through the
            // setters, which re-hook listeners. Visibility and highlighting options bump the
            // global version.
            if (dataItem == this.Control)
            {
                var gta = this.Control as GanttTimescaleArea;
                switch (propertyName)
                {
                    case "Project":
                        this.VerifyProject();
                        break;
                    case "TaskBarRoundingBehavior":
                    case "TaskBarHeight":
                    case "LocalTimeZoneToken":
                    case "TaskRowUnderMouse":
                    case "TaskDependencyLineType":
                        this.InvalidateMeasure();
                        break;
                    case "GridRowDesiredExtents":
                        this.MinExtents = gta.GridRowDesiredExtents;
                        break;
                    case "Items":
                        this.Items = gta.Items;
                        break;
                    case "VerticalScrollOffset":
                        this.ScrollPosition = gta.VerticalScrollOffset;
                        break;
                    case "View":
                        this.VerifyView();
                        break;
                    case "AreCriticalTasksHighlighted":
                    case "IsSlackVisible":
                    case "AreSummaryTasksVisible":
                        this.BumpGlobalTaskStateVersion();
                        break;
                }
                return;
            }
            else if (dataItem is Project)
            {
                // Project, task settings and drag manager changes only invalidate measure; they do
                // not set the dirty flag.
                switch (propertyName)
                {
                    case "TaskSettings":
                    case "IsReadOnly":
                        this.InvalidateMeasure();
                        break;
                }
                return;
            }
            else if (dataItem is ProjectTaskSettings)
            {
                switch (propertyName)
                {
                    case "AllowDragTask":
                    case "AllowDragMilestone":
                    case "AllowDragSummary":
                    case "AllowDragPercentComplete":
                    case "AllowDragDeadline":
                    case "AllowResizeTask":
                    case "AllowResizeSummary":
                        this.InvalidateMeasure();
                        break;
                }
                return;
            }
            else if (dataItem is GanttTaskBarDragManager)
            {
                if (propertyName == "DragInfo")
                {
                    this.InvalidateMeasure();
                }
                return;
            }
        }

        /// <summary>
        /// The listener calls this static form with its owner; it simply forwards to the instance
        /// handler.
        /// </summary>
        private static void OnSubObjectPropertyChanged(GanttRowTaskGenerator owner, object dataItem, string propertyName, object extraInfo)
        {
            owner.OnSubObjectPropertyChanged(dataItem, propertyName, extraInfo);
        }
        /// <summary>
        /// When the area's project differs from the cached one, the listener is moved to the new
        /// project and a remeasure is requested.
        /// </summary>
        private void VerifyProject()
        {
            var gta = this.Control as GanttTimescaleArea;
            Project project = gta != null ? gta.Project : null;
            if (_project != project)
            {
                ScheduleUtilities.ManageListenerHelper(ref _project, project, _itemsListener, true);
                this.InvalidateMeasure();
            }
        }
        /// <summary>
        /// A view change bumps the global version rather than only invalidating measure.
        /// </summary>
        private void VerifyView()
        {
            GanttTimescaleArea gta = this.Control as GanttTimescaleArea;
            var v = gta != null ? gta.View : null;
            if (_view != v)
            {
                ScheduleUtilities.ManageListenerHelper<ProjectView>(ref _view, v, _itemsListener, true);
                this.BumpGlobalTaskStateVersion();
            }
        }
    }
}
