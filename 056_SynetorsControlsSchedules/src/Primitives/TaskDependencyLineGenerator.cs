/*
 * Keeps one link generator per task dependency and draws the dependency lines of the gantt area.
 * Measure gathers the dependencies of each visible row in both directions. It adds links from the
 * LinkCache that pass over the visible rows with both ends off screen, reuses generators keyed by
 * dependency, and calls OnRemoved on the leftovers. Arrange gives every link the whole panel. One
 * listener watches the area, its VisibleRowsManager, the items collection, the project and its
 * flat task collection. Changes either reset the link cache or go through OnBarInfoChanged, which
 * ignores per-task changes for tasks without dependencies.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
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
    /// Content generator that renders the <see cref="ProjectTaskDependency"/>.
    /// </summary>
    internal class TaskDependencyLineGenerator : LayerContentGenerator<TimescaleAreaBase>
    {
        #region Member Variables

        private PropertyChangeListener<TaskDependencyLineGenerator> _itemsListener;
        /// <summary>
        /// Link generators from the last measure, keyed by dependency so the next measure can reuse
        /// them.
        /// </summary>
        private Dictionary<ProjectTaskDependency, TaskLinkGenerator> _dependencies;
        /// <summary>
        /// Read from the area at each measure. None produces no links, so every existing generator
        /// is removed.
        /// </summary>
        private ProjectTaskDependencyLineType _lineType;
        private Project _project;
        private IList<IProjectTask> _items;
        /// <summary>
        /// Caches the links that cross over the visible rows. It must be reset whenever the items,
        /// visible rows or links change.
        /// </summary>
        private LinkCache _linkCache;

        /// <summary>
        /// Starts true, so OnBarInfoChanged does nothing until the first measure clears it.
        /// </summary>
        private bool _isBarInfoDirty = true;

        #endregion Member Variables

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="TaskDependencyLineGenerator"/> class.
        /// </summary>
        /// <param name="ganttArea">The control that is hosting the layer.</param>
        /// <param name="layerInfo">The layer for which the content is needed.</param>
        public TaskDependencyLineGenerator(GanttTimescaleArea ganttArea, ElementLayerInfo layerInfo)
            :
            base(ganttArea, layerInfo)
        {
            // The cache must exist before Items is assigned, because the setter resets it.
            _linkCache = new LinkCache(this);

            _itemsListener = new PropertyChangeListener<TaskDependencyLineGenerator>(this, OnSubObjectPropertyChanged, false);

            // Visible row collection changes, TaskBarVersion and RelativePrimaryBarPositions
            // notifications arrive through these registrations.
            ganttArea.AddListener(_itemsListener, true);
            ganttArea.VisibleRowsManager.AddListener(_itemsListener, true);

            _dependencies = new Dictionary<ProjectTaskDependency, TaskLinkGenerator>();

            // Also hooks the project's flat task collection, which reports LinkVersion changes.
            this.VerifyProject();
            this.Items = ganttArea.Items;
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
            var bounds = new Rect(0, 0, finalSize.Width, finalSize.Height);

            var result = bounds;
            // Each link gets the whole panel, since a line can run between any two rows; the
            // result grows by union.
            foreach (var kvp in _dependencies)
            {
                var dependencyBounds = kvp.Value.Arrange(bounds);
                result.Union(dependencyBounds);
            }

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
            // Size is never increased, so the layer asks for no space of its own.
            Size size = new Size();

            var ganttArea = (GanttTimescaleArea)this.Control;
            var oldDependencies = _dependencies;
            var newDependencies = new Dictionary<ProjectTaskDependency, TaskLinkGenerator>();
            _lineType = ganttArea != null ? ganttArea.TaskDependencyLineType : ProjectTaskDependencyLineType.None;

            if (_lineType != ProjectTaskDependencyLineType.None)
            {
                foreach (var row in ganttArea.VisibleRowsManager.VisibleRows)
                {
                    var task = row.Task;

                    // Pass 0 and pass 1 query the two dependency directions. A link between two
                    // visible tasks is met twice, and MeasureLinkHelper keeps only the first.
                    for (int i = 0; i < 2; i++)
                    {
                        var links = ProjectUtilities.GetDependenciesIfAllocated(task, i == 0);
                        if (links != null)
                        {
                            foreach (var link in links)
                            {
                                this.MeasureLinkHelper(availableSize, oldDependencies, newDependencies, link);
                            }
                        }
                    }
                }

                // Adds links whose ends are both outside the visible rows but that pass over them.
                foreach (var link in _linkCache.GetOverlappingLinks())
                {
                    this.MeasureLinkHelper(availableSize, oldDependencies, newDependencies, link);
                }
            }

            // Generators not claimed in this pass are still in the old dictionary and get
            // OnRemoved.
            _dependencies = newDependencies;

            _isBarInfoDirty = false;

            foreach (var o in oldDependencies)
            {
                o.Value.OnRemoved();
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
            // VerifyProject(true) forces the project to null, removing listeners from the project
            // and its flat tasks.
            var ganttArea = this.Control as GanttTimescaleArea;
            ganttArea.RemoveListener(_itemsListener);
            ganttArea.VisibleRowsManager.RemoveListener(_itemsListener);
            this.Items = null;
            this.VerifyProject(true);
        }
        #endregion // OnUnloaded

        #endregion // Base Class Overrides

        #region Properties

        #region Public Properties

        /// <summary>
        /// Gets the collection of tasks to generate a link for.
        /// </summary>
        public IList<IProjectTask> Items
        {
            get
            {
                return _items;
            }
            private set
            {
                var oldValue = _items;
                if (value != oldValue)
                {
                    var npc = oldValue as ISupportPropertyChangeNotifications;
                    if (npc != null)
                    {
                        npc.RemoveListener(_itemsListener);
                    }

                    _items = value;

                    npc = value as ISupportPropertyChangeNotifications;
                    if (npc != null)
                    {
                        npc.AddListener(_itemsListener, true);
                    }

                    // A new items list changes which links lie outside the visible range, so the
                    // cache is rebuilt on the next measure.
                    _linkCache.DirtyLinkCache();

                    this.OnBarInfoChanged();
                }
            }
        }
        #endregion // Public Properties

        #region Internal Properties

        /// <summary>
        /// Gets how the lines between tasks should be represented.
        /// </summary>
        internal ProjectTaskDependencyLineType LineType
        {
            // Value captured by the last measure.
            get { return _lineType; }
        }
        #endregion // Internal Properties

        #endregion // Properties


        #region Methods

        #region Private Methods

        #region MeasureLinkHelper

        private void MeasureLinkHelper(Size availableSize, Dictionary<ProjectTaskDependency, TaskLinkGenerator> oldDependencies, Dictionary<ProjectTaskDependency, TaskLinkGenerator> newDependencies, ProjectTaskDependency link)
        {
            // The first visit to a link wins. A generator taken from the old dictionary is removed
            // from it, so it is not passed to OnRemoved.
            if (!newDependencies.ContainsKey(link))
            {
                TaskLinkGenerator linkGenerator;
                // we are reusing the old ones from oldDependencies or new ones
                if (oldDependencies.TryGetValue(link, out linkGenerator))
                {
                    oldDependencies.Remove(link);
                }
                else
                {
                    linkGenerator = new TaskLinkGenerator(this);
                }

                newDependencies[link] = linkGenerator;

                linkGenerator.Measure(availableSize, _lineType, link);
            }
        }
        #endregion // MeasureLinkHelper


        #region OnSubObjectPropertyChanged

        private void OnSubObjectPropertyChanged(object dataItem, string propertyName, object extraInfo)
        {
            // The line type goes through OnBarInfoChanged; rounding only invalidates measure.
            if (dataItem == this.Control)
            {
                switch (propertyName)
                {
                    case "Project":
                        this.VerifyProject();
                        break;
                    case "TaskDependencyLineType":
                        this.OnBarInfoChanged();
                        break;
                    case "TaskBarRoundingBehavior":
                        this.InvalidateMeasure();
                        break;
                    case "Items":
                        this.Items = ((GanttTimescaleArea)dataItem).Items;
                        break;
                }
                return;
            }
            else if (extraInfo is NotifyCollectionChangedEventArgs)
            {
                if (dataItem is IList<GanttRow>)
                {
                    _linkCache.DirtyVisibleRowCache();
                    this.OnBarInfoChanged();
                    return;
                }
                if (dataItem == _items)
                {
                    _linkCache.DirtyLinkCache();
                    this.OnBarInfoChanged();
                    return;
                }
                if (dataItem is ProjectTaskDependencyCollection)
                {
                    _linkCache.DirtyLinkCache();
                    this.OnBarInfoChanged();
                    return;
                }
            }
            else if (dataItem is VisibleRowsManager)
            {
                // A task bar version change redraws everything. A bar position change passes its
                // task, so only tasks that have dependencies trigger a remeasure.
                if (propertyName == "TaskBarVersion")
                {
                    this.OnBarInfoChanged();
                }
                else if (propertyName == "RelativePrimaryBarPositions")
                {
                    this.OnBarInfoChanged(extraInfo as IProjectTask);
                }
                return;
            }
            else if (dataItem is GanttRow)
            {
                if (propertyName == "Position")
                {
                    // A row move matters only if its task has dependencies.
                    this.OnBarInfoChanged(((GanttRow)dataItem).Task);
                }
                return;
            }
            else if (dataItem is FlatProjectTaskCollection)
            {
                // A link version change means dependencies were added or removed, so the cache is
                // reset.
                if (propertyName == "LinkVersion")
                {
                    _linkCache.DirtyLinkCache();
                    this.OnBarInfoChanged();
                }
                return;
            }
            else if (dataItem == _project)
            {
                switch (propertyName)
                {
                    case "SettingsResolved":
                    case "TimeZoneInfoProviderResolved":
                        this.InvalidateMeasure();
                        break;
                }
                return;
            }
            else if (dataItem is TimeZoneInfoProvider)
            {
                if (propertyName == "Version")
                {
                    this.InvalidateMeasure();
                }
                return;
            }
        }

        internal void OnBarInfoChanged(IProjectTask task = null)
        {
            // When already dirty, nothing more is needed. With no task, or a task that has
            // dependencies in either direction, the generator is marked dirty and remeasured.
            if (!_isBarInfoDirty)
            {
                if (task != null &&
                    !ProjectUtilities.HasDependencies(task, true) &&
                    !ProjectUtilities.HasDependencies(task, false)
                    )
                {
                    return;
                }
                _isBarInfoDirty = true;
                this.InvalidateMeasure();
            }
        }

        static private void OnSubObjectPropertyChanged(TaskDependencyLineGenerator owner, object dataItem, string propertyName, object extraInfo)
        {
            owner.OnSubObjectPropertyChanged(dataItem, propertyName, extraInfo);
        }
        #endregion // OnSubObjectPropertyChanged


        #region VerifyProject

        /// <summary>
        /// clearProject forces the target project to null, which detaches everything.
        /// </summary>
        private void VerifyProject(bool clearProject = false)
        {
            var gta = this.Control as GanttTimescaleArea;
            Project project = gta != null && clearProject == false ? gta.Project : null;
            if (_project != project)
            {
                if (_project != null)
                {
                    // The listener moves from the old project's flat tasks to the new project's
                    // before the project field itself is swapped.
                    ScheduleUtilities.RemoveListener(_project.TaskCollectionViewManager.FlatTasks, _itemsListener);
                }
                if (project != null)
                {
                    ScheduleUtilities.AddListener(project.TaskCollectionViewManager.FlatTasks, _itemsListener, true);
                }
                ScheduleUtilities.ManageListenerHelper(ref _project, project, _itemsListener, true);

                this.InvalidateMeasure();
            }
        } 
        #endregion // VerifyProject

        #endregion // Private Methods 

        #endregion // Methods



        #region LinkCache class

        /// <summary>
        /// Holds the crossing links in a WeakList. Both reset methods just drop the list, and
        /// GetOverlappingLinks rebuilds it lazily.
        /// </summary>
        private class LinkCache
        {
            private TaskDependencyLineGenerator _generator;
            private WeakList<ProjectTaskDependency> _cachedList;


            internal LinkCache(TaskDependencyLineGenerator generator)
            {
                _generator = generator;
            }


            internal void DirtyLinkCache()
            {
                _cachedList = null;
            }

            internal void DirtyVisibleRowCache()
            {
                _cachedList = null;
            }

            internal IEnumerable<ProjectTaskDependency> GetOverlappingLinks()
            {
                if (_cachedList == null)
                {
                    _cachedList = CreateOverlappingLinksList();
                }

                return _cachedList;
            }

            /// <summary>
            /// Scans only the shorter side outside the visible range, since a crossing link has one
            /// end on each side. For example, with 100 items and visible rows 10 to 19, 10 &lt; 81,
            /// so items 0 to 9 are scanned and links whose other end lies after 19 are kept.
            /// </summary>
            private WeakList<ProjectTaskDependency> CreateOverlappingLinksList()
            {
                var items = _generator._items;
                WeakList<ProjectTaskDependency> result = new WeakList<ProjectTaskDependency>();
                if (items != null &&
                    items.Count > 0)
                {
                    var gta = (GanttTimescaleArea)_generator.Control;
                    var visibleRows = gta.VisibleRowsManager.VisibleRows;
                    if (visibleRows.Count > 0)
                    {
                        var firstVisibleRow = visibleRows.First();
                        var lastVisibleRow = visibleRows.Last();
                        
                        int firstIndex = items.IndexOf(firstVisibleRow.Task);
                        int lastIndex = items.IndexOf(lastVisibleRow.Task);
                        // If the first visible task is missing from items, IndexOf gives -1, isTop
                        // is true and the scan range is empty.
                        bool isTop = firstIndex < items.Count - lastIndex;
                        int start;
                        int end;
                        if (isTop)
                        {
                            start = 0;
                            end = firstIndex;
                        }
                        else
                        {
                            start = lastIndex + 1;
                            end = items.Count;
                        }

                        HashSet<ProjectTaskDependency> added = new HashSet<ProjectTaskDependency>();
                        for (int i = start; i < end; i++)
                        {
                            // Only ProjectTask instances are scanned; other IProjectTask items are
                            // skipped.
                            var task = items[i] as ProjectTask;
                            if (task != null)
                            {
                                for (int j = 0; j < 2; j++)
                                {
                                    var dependencies = task.GetDependenciesIfAllocated(j == 0);
                                    if (dependencies == null)
                                        continue;
                                    foreach (var dependency in dependencies)
                                    {
                                        // The set ensures each dependency is examined once, even
                                        // when both of its ends are scanned.
                                        if (added.Add(dependency))
                                        {
                                            // For the pass 0 list the other end is From, otherwise
                                            // To.
                                            var otherTask = j == 0 ? dependency.From : dependency.To;
                                            int index = items.IndexOf(otherTask);
                                            // The other end must be in items and beyond the
                                            // visible range on the opposite side. Links with an
                                            // end in the visible range are already found through
                                            // the visible rows in measure.
                                            if (index >= 0 &&
                                                (isTop && index > lastIndex ||
                                                !isTop && index < firstIndex))
                                            {
                                                result.Add(dependency);
                                            }
                                        }
                                    }
                                }
                            }

                        }
                    }
                }

                return result;
            }

        } 
        #endregion // LinkCache class

    }
}
