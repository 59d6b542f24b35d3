using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Synetors.Collections;
using Synetors.Controls.Menus;
using Synetors.Controls.Primitives;
using Synetors.Windows.Licensing;
using Synetors.Controls.Grids;
using Synetors.Controls.Grids.Primitives;
using Synetors.Controls.Schedules.Primitives;
using Synetors.Controls.Schedules.Primitives.Serialization;
using System.Windows.Threading;
using System.Windows.Input;
using System.Windows.Media;
using PlacementMode = Synetors.Controls.Menus.PlacementMode;
using ContextMenuService = Synetors.Controls.Menus.ContextMenuService;

namespace Synetors.Controls.Schedules
{
	#region XamGantt

	/// <summary>
	/// A control for displaying <see cref="IGanttProject"/> data
	/// </summary>
	/// <remarks>
	/// <p class="body">The XamGantt™ control displays project information with a gantt chart presentation that consists of two panes. The left-hand pane is called the Grid, which displays project data in a tabular format. The right-hand pane is called the Chart, which displays project data in a bar graph format.</p> 
	/// <p class="body">The XamGantt™ control contains a data model called the Project. The control provides the user interface for visualizing and manipulating data within the data model.</p> 
	/// <p class="body">The Project module is similar in concept to ADO’s DataSet. The Project module consists of objects that handle data management in a manner analogous to the way an XamNavigationTree™ object handles data management. Thegetting started topics show how to use Project module objects to associate data with the XamGantt™ control.</p> 
	///
	/// <p class="body">There are many different ways to associate and populate data in XamGantt™, but for most object-oriented applications we recommend the following combination: (1) Bind your data to Tasks and Resources DataItems properties (2) associate the XamGantt with your Project object so that it can call the regeneration of your project hierarchy when new data is bound to the Tasks collection, and (3) optionally, help Project know your DataItem classes and properties by providing the Project with a <see cref="ProjectDataMapper"/> or by handling the <see cref="ProjectDataMapper.DataItemTypeDescriptorNeeded"/> event.</p> 
	/// <p class="body">The following code shows how to associate Project with a XamGantt™ control.</p>
	/// <para class="body" style="font-weight: bold;">
	/// In the Code-Behind:
	/// </para>
	/// <para class="code">[C#]</para>
	/// <code>
	/// this.projectProvider.Project = new Project();
	/// xamGantt.Project = this.projectProvider.Project;
	/// </code>
	/// <para class="code">[VB.NET]</para>
	/// <code>
	/// Me.projectProvider.Project = New Project()
	/// xamGantt.Project = Me.projectProvider.Project
	/// </code>
	/// <p class="body">
	/// In the *core topic*, there is a tutorial titled “Binding and Data Manipulation” that shows you how to use Project to associate data with XamGantt™and the 
	/// project data is also shown in XamDataGrid with sample called “DataBinding.xaml”.
	/// </p>
	/// <p class="body">
	/// XamGantt™ is highly customizable. There are many different properties available on <see cref="Table"/> and <see cref="ProjectColumn"/> to control data being shown and how it behaves.
	/// There are also <see cref="ProjectEditSettingsBase"/> which allow you to customize how to edit the project data.
	/// For customization that cannot be achieved via those properties on Project, there are also properties for different styling and templates available that you can use, i.e. 
	/// <see cref="RowMetricsCalculator"/> to control row height, <see cref="GridCellTemplateSelector"/> to control how to merge different types of cell into one column, 
	/// <see cref="GridCellStyleSelector"/> to override cell style and more.
	/// </p>
	/// </remarks>
	public partial class XamGantt : ProjectControlBase, ICommandTarget
	{
		private class GanttTimescaleManager :
			Synetors.Controls.Schedules.Primitives.TimescaleManager
		{
			private XamGantt _owner;
			internal GanttTimescaleManager(XamGantt owner)
			{
				CoreUtilities.ValidateNotNull(owner);
				_owner = owner;
			}
			internal override void OnSubObjectPropertyChanged(object sender, string property, object extraInfo)
			{
				switch (property)
				{
					case "VisibleDateRange":
						// Transfer the visible date range to the gantt.
						_owner.VisibleDateRange = this.VisibleDateRange;
						break;
				}

				base.OnSubObjectPropertyChanged(sender, property, extraInfo);
			}
		}
		private class ContextMenuHelper
		{
			private XamGantt _gantt;
			private XamContextMenu _currentMenu;
			private GanttContextMenuProvider _menuProvider;
			private ContextMenuManager _menuManager;
			private FrameworkElement _rootElement;
			private XamContextMenu _menuPendingCleanUp;

			internal ContextMenuHelper(XamGantt gantt)
			{
				_gantt = gantt;
				_menuManager = new ContextMenuManager();
				_menuManager.OpenMode = OpenMode.RightClick;
			}

			private XamContextMenu CurrentMenu
			{
				get
				{
					return _currentMenu;
				}
				set
				{
					// Each assignment moves the gantt's Unloaded handler, the menu's Closed
					// handler and the context menu manager from the old menu to the new one.
					// Setting null detaches all of them from the gantt.
					if (value != _currentMenu)
					{
						if (_currentMenu != null)
						{
							_gantt.Unloaded -= OnGanttUnloaded;
							_currentMenu.Closed -= OnMenuClosed;
							_menuManager.ContextMenu = null;
							ContextMenuService.SetManager(_gantt, null);

							// The old menu is cleaned up later, after the pending work of the menu service.
							// If the same menu is set again before then, the cleanup is skipped.
							_menuPendingCleanUp = _currentMenu;

							// The cleanup is posted to the dispatcher rather than run here, so it
							// happens after the menu service has finished with the menu. The
							// callback acts only if the same menu is still pending. If the menu
							// was set as current again, or a newer menu replaced it as pending,
							// the callback does nothing.
							SendOrPostCallback cb = delegate(object o)
								{
									if (o == _menuPendingCleanUp)
									{
										XamContextMenu menu = o as XamContextMenu;
										_menuPendingCleanUp = null;

										// Restores the gantt as the command target and undoes the
										// placement and data context set when the menu was shown.
										// Menus come from the provider and may be shown again
										// later.
										Commanding.SetCommandTarget(menu, _gantt);
										// When shown, the menu's data context was wrapped in a
										// GanttMenuDataContext that holds the previous value.
										// Unwrapping it restores whatever the menu had before. If
										// it was not wrapped, the locally set value is cleared.
										if (menu.DataContext is GanttMenuDataContext)
											menu.DataContext = ((GanttMenuDataContext)menu.DataContext).OldDataContext;
										else
											menu.ClearValue(FrameworkElement.DataContextProperty);
										menu.ClearValue(XamContextMenu.PlacementProperty);
										menu.ClearValue(XamContextMenu.PlacementRectangleProperty);
										menu.ClearValue(XamContextMenu.PlacementTargetProperty);
									}
								};

							var sync = new DispatcherSynchronizationContext();
							sync.Post(cb, _currentMenu);
						}

						_currentMenu = value;

						if (_currentMenu != null)
						{
							// Reusing the menu that is waiting for cleanup cancels that cleanup.
							// Without this, the posted callback would strip the placement and data
							// context from the menu while it is showing.
							if (value == _menuPendingCleanUp)
								_menuPendingCleanUp = null;

							_gantt.Unloaded += OnGanttUnloaded;
							_currentMenu.Closed += OnMenuClosed;
							_menuManager.ContextMenu = _currentMenu;
							ContextMenuService.SetManager(_gantt, _menuManager);
							Commanding.SetCommandTarget(_currentMenu, _gantt);
						}
					}
				}
			}

			public GanttContextMenuProvider MenuProvider
			{
				get
				{
					return _menuProvider;
				}
				set
				{
					if (value != _menuProvider)
					{
						// Changing the provider closes any open menu, because that menu came from
						// the old provider.
						this.CloseMenu();

						_menuProvider = value;
					}
				}
			}

			public FrameworkElement RootElement
			{
				get
				{
					return _rootElement;
				}
				set
				{
					if (value != _rootElement)
					{
						if (_rootElement != null)
						{
							// The handler is moved to the new root so that right clicks are only
							// intercepted on the current root element.
							_rootElement.ContextMenuOpening -= OnContextMenuOpening;
						}

						_rootElement = value;

						if (_rootElement != null)
						{
							_rootElement.ContextMenuOpening += OnContextMenuOpening;
						}

						this.CloseMenu();
					}
				}
			}

			public void CloseMenu()
			{
				if (_currentMenu != null)
					_currentMenu.IsOpen = false;
			}
			public bool ShowContextMenu(MouseButtonEventArgs e)
			{
				bool result = ShowContextMenuForSource(e.OriginalSource as DependencyObject,
					e.GetPosition, false);
				if (result)
					e.Handled = true;
				return result;
			}
			public bool ShowContextMenu(GanttContextMenuArea menuArea, bool checkOnly,
				PlacementMode placement, System.Windows.UIElement placementTarget, Rect placementRectangle, IProjectTask task)
			{
				bool hasMenu;
				return this.ShowContextMenu(menuArea, checkOnly, placement, placementTarget, placementRectangle, task, out hasMenu);
			}
			public bool ShowContextMenu(GanttContextMenuArea menuArea, bool checkOnly,
				PlacementMode placement, System.Windows.UIElement placementTarget, Rect placementRectangle, 
				IProjectTask task, out bool hasMenu
				)
			{
				// In check-only mode nothing is changed. The open menu stays open and no selection
				// or edit mode is affected.
				if(!checkOnly)
					this.CloseMenu();

				// hasMenu reports whether the provider defines a menu for the area at all, even if
				// it has no items. Callers walking up the tree use it to stop at an area that owns
				// a menu.
				XamContextMenu menu = _menuProvider == null ? null : _menuProvider[menuArea] as XamContextMenu;
				hasMenu = menu != null;
				if (menu == null || (menu.Items.Count == 0 && menu.ItemsSource == null))
					return false;

				if (checkOnly)
					return true;

				ProjectTableGrid grid = _gantt._grid;
				// Leaves cell edit mode before showing the menu. If leaving edit mode is refused,
				// for example because the value is invalid, no menu is shown.
				if (grid != null && grid.CurrentEditCell != null)
				{
					if(false == grid.ExitEditMode(false))
						return false;
				}

				menu.Placement = placement;
				menu.PlacementRectangle = placementRectangle;
				menu.PlacementTarget = placementTarget;
				menu.DataContext = new GanttMenuDataContext(_gantt, menuArea, placementTarget, task)
				{ 
					OldDataContext = menu.DataContext 
				};
				this.CurrentMenu = menu;
				// Commands on the menu items re-query CanExecute against the new data context
				// before the menu opens.
				CommandSourceManager.NotifyCanExecuteChanged(typeof(GanttCommand));
				menu.IsOpen = true;

				// Opening can fail or be cancelled, leaving IsOpen false. In that case the current
				// menu is released so the menu is not left bound to the gantt.
				if (menu == this.CurrentMenu && !menu.IsOpen)
					this.CurrentMenu = null;

				return menu.IsOpen;
			}

			private void OnContextMenuOpening(object sender, ContextMenuEventArgs e)
			{
				Func<FrameworkElement, Point> getPositionCallback;
				// CursorLeft and CursorTop are both -1 when the request comes from the keyboard.
				// In that case the menu is placed at the centre of the element it is shown for.
				if (e.CursorLeft == -1.0d && e.CursorTop == -1.0d)
					getPositionCallback = (f) => new Point(f.ActualWidth / 2, f.ActualHeight / 2);
				else
				{
					//The context menu request using the keyboard will not contain the FrameworkElement inside visual tree
					// in OriginalSource. So, when we used the point from CursorLeft and CursorTop the point wont be right.
					// So we are using the value of CursorLeft and CursorTop
					var sourcePoint = new Point(e.CursorLeft, e.CursorTop);
					DependencyObject src = e.OriginalSource as DependencyObject;
					// Content elements have no visual transform. The walk goes up the logical tree
					// to the first UIElement so that TransformToAncestor can map the cursor point.
					while (src is ContentElement)
						src = LogicalTreeHelper.GetParent(src);
					if (!(src is UIElement))
						return;
					getPositionCallback = delegate(FrameworkElement f)
					{ return ((UIElement)src).TransformToAncestor(f).Transform(sourcePoint); };
				}

				//call the Context menu accepting FrameworkElement
				bool result = this.ShowContextMenuForSource(e.OriginalSource as DependencyObject,
					getPositionCallback, false);
				if (result)
					e.Handled = true;
			}

			private void OnGanttUnloaded(object sender, RoutedEventArgs e)
			{
				if (_currentMenu != null)
					this._currentMenu.IsOpen = false;
			}

			private void OnMenuClosed(object sender, EventArgs e)
			{
				// Only a close of the menu that is still current clears it. Closed events from a
				// menu that was already replaced are ignored.
				if (_currentMenu == sender)
					this.CurrentMenu = null;
			}

			/// <summary>
			/// Walks up the visual tree from the clicked element toward the gantt and uses the
			/// first area that can show a menu. Timescale areas that define a menu stop the walk
			/// even if the menu did not open. Dependency, row selector header, column header, task,
			/// cell and grid areas return their result directly.
			/// </summary>
			private bool ShowContextMenuForSource(DependencyObject originalSource,
				Func<FrameworkElement, Point> getPositionCallback, bool checkOnly)
			{
				DependencyObject original = originalSource;
				while (original is ContentElement)
					original = LogicalTreeHelper.GetParent(original);
				DependencyObject src = original;

				while (src != null && src != _gantt)
				{

					if (src is TimescaleIntervalPresenter)
					{
						// interval presenters show no menu of their own
					}
					else if (src is TimescaleBandPresenter)
					{
						TimescaleBandPresenter presenter = src as TimescaleBandPresenter;
						bool hasMenu;
						bool result = ShowContextMenu(GanttContextMenuArea.TimescaleBandHeader, 
							checkOnly, PlacementMode.Relative, presenter, 
							new Rect(getPositionCallback(presenter), new Size()), null, out hasMenu);
						if (result || hasMenu)
							return result;
					}
					else if (src is TimescaleHeaderPresenter)
					{
						TimescaleHeaderPresenter presenter = src as TimescaleHeaderPresenter;
						bool hasMenu;
						bool result = ShowContextMenu(GanttContextMenuArea.TimescaleHeader,
							checkOnly, PlacementMode.Relative, presenter,
							new Rect(getPositionCallback(presenter), new Size()), null, out hasMenu);
						if (result || hasMenu)
							return result;
					}
                    else if (src is GanttTimescaleArea)
					{
						GanttTimescaleArea presenter = src as GanttTimescaleArea;
						bool hasMenu;
						bool result = ShowContextMenu(GanttContextMenuArea.TimescaleArea,
							checkOnly, PlacementMode.Relative, presenter,
							new Rect(getPositionCallback(presenter), new Size()), null, out hasMenu);
						if (result || hasMenu)
							return result;
					}
					else if (src is GanttTaskDependencyPresenter)
					{
						GanttTaskDependencyPresenter presenter = src as GanttTaskDependencyPresenter;

						return ShowContextMenu(GanttContextMenuArea.TaskDependency,
							checkOnly, PlacementMode.Relative, presenter,
							new Rect(getPositionCallback(presenter), new Size()), null);
					}
					else if (src is RowSelectorHeaderCellControl)
					{
						RowSelectorHeaderCellControl presenter = src as RowSelectorHeaderCellControl;
						return ShowContextMenu(GanttContextMenuArea.RowSelectorHeader,
							checkOnly, PlacementMode.Relative, presenter,
							new Rect(getPositionCallback(presenter), new Size()), null);
					}
					else if (src is HeaderCellControl)
					{
						HeaderCellControl col = src as HeaderCellControl;
						// Right clicking an unselected column header selects that column first, so
						// the menu acts on the clicked column.
						if (!checkOnly && !col.Column.IsSelected)
							col.Column.IsSelected = true;
						return ShowContextMenu(GanttContextMenuArea.ColumnHeader,
							checkOnly, PlacementMode.Relative, col,
							new Rect(getPositionCallback(col), new Size()), null);
					}
					else if (src is GanttTaskPresenterBase)
					{
						GanttTaskPresenterBase tp = src as GanttTaskPresenterBase;
						Row taskRow = _gantt.GetVisibleGridRowFromTask(tp.Task) as Row;
						if (!checkOnly && taskRow != null)
						{
							XamGrid grid = taskRow.ColumnLayout.Grid;
							// The task's row is selected before the menu is shown. If selecting
							// the row fails and the row is still not selected, no menu is shown,
							// so the menu never acts on a different selection.
							if (!_gantt.SelectRow(taskRow, grid, InvokeAction.Code))
							{
								if (!taskRow.IsSelected)
									return false;
							}
						}

						return ShowContextMenu(GanttContextMenuArea.Task,
							checkOnly, PlacementMode.Relative, tp,
							new Rect(getPositionCallback(tp), new Size()), tp.Task);
					}
					else if (src is CellControlBase)
					{
						// start with some information to help determine
						// which type of menu we might want to show.
						CellControlBase cellControl = src as CellControlBase;
						CellBase cell = cellControl.Cell;
						Row row = cell.Row as Row;
						IProjectTask task = row != null ? row.Data as IProjectTask : null;


						// If there is no task for this cell, no need to go any further
						if (task != null)
						{
							XamGrid grid = row.ColumnLayout.Grid;
							GanttContextMenuArea area = GanttContextMenuArea.Cell;

							// this is a complex bit of logic to figure out
							// some more detail about the area where the right
							// click occurred.
							SelectionSettings settings = grid.SelectionSettings;
							// The order of these checks matters. A selected row takes priority
							// over a selected column, and both take priority over the kind of cell
							// clicked.
							if (settings.SelectedRows.Contains(row))
							{
								// the row was selected so return row menu
								area = GanttContextMenuArea.Row;
							}
							else if (settings.SelectedColumns.Contains(cell.Column))
							{
								// this column is selected.  Return column header menu.
								area = GanttContextMenuArea.ColumnHeader;
							}
							else if (cellControl is RowSelectorCellControl)
							{
								// it is a row selector cell so treat it like the row header selection.
								area = GanttContextMenuArea.Row;
								if (!checkOnly && !_gantt.SelectRow(row, grid, InvokeAction.Code))
								{
									return false;
								}
							}
							else if (cellControl is CellControl)
							{
								// the menu shows up in a cell that is not yet selected
								// and therefore only the menu for the cell will show
								// so attempt to select the cell here.
								if (!cell.IsSelected)
								{
									// The column layout filler must not be selected and made editable.
									if (cell.Column is FillerColumn)
										return false;

									// If we're supposed to show the menu, then select the cell;
									if (!checkOnly)
									{
										// change the active cell and select the cell
										grid.SetActiveCell(cell, CellAlignment.NotSet, InvokeAction.Code, true);

										// SetActiveCell accepts any CellBase, but SelectCell needs
										// a Cell, so other cell kinds only become active.
										if (cell is Cell)
											grid.SelectCell(cell as Cell, InvokeAction.Code);
									}
								}
							}
							else
								return false;

							// show the menu at this point
							return ShowContextMenu(area,
								checkOnly, PlacementMode.Relative, cellControl,
								new Rect(getPositionCallback(cellControl), new Size()), task);
						}
					}
					else if (src is ProjectTableGrid)
					{
						ProjectTableGrid o = src as ProjectTableGrid;
						// The grid menu is shown only when the click landed on the grid's panel or
						// inside it. Clicks on other grid parts keep walking up the tree.
						if (original == o.Panel || PresentationUtilities.IsAncestorOf(
							original as System.Windows.UIElement, o.Panel))
						{
							return ShowContextMenu(GanttContextMenuArea.Grid,
								checkOnly, PlacementMode.Relative, o,
								new Rect(getPositionCallback(o), new Size()), null);
						}
					}

					src = System.Windows.Media.VisualTreeHelper.GetParent(src);
				}
				return false;
			}
		}
		private class UnusedTableColumns : LazyReadOnlyNotifyCollection<ProjectColumnDefinition>
		{
			private XamGantt _gantt;
			private ProjectTable _table;
			private Project _project;
			private PropertyChangeListener<UnusedTableColumns> _listener;
			private List<ProjectColumn> _unfilteredColumns;

			internal UnusedTableColumns(XamGantt gantt)
			{
				_gantt = gantt;
				_listener = new PropertyChangeListener<UnusedTableColumns>(this, OnProjectPropertyChanged, false);
				_unfilteredColumns = new List<ProjectColumn>();
			}

			/// <summary>
			/// Rebuilds the list of task columns that are not in the current table. Listeners are
			/// re-attached to each provider column so that changes to its settings mark the list
			/// dirty. With no project the list stays empty.
			/// </summary>
			protected override void VerifyList(IList<ProjectColumnDefinition> list)
			{
				// tear down the old collection in case we never ever displayed it.
				foreach (ProjectColumn column in _unfilteredColumns)
					ScheduleUtilities.RemoveListener(column, _listener);
				_unfilteredColumns.Clear();

				// clear out the previous list.
				list.Clear();

				// re-populate the collection
				if (_project != null)
				{
					var columns = _table == null ? null : _table.Columns;
					var list2 = new List<ProjectColumnDefinition>();
					ProjectViewProviderBase provider = _gantt.ViewProviderResolved;
					foreach (ProjectColumnDefinition c in _project.AllTaskColumns)
					{
						// With no table, every task column counts as unused.
						if (columns == null || !columns.ContainsKey(c.Key))
						{
							// A definition without a provider column is still listed if AllowShow
							// allows it, but it gets no listener.
							ProjectColumn projectCol = provider == null ? null : provider.GetColumn(c.Key);
							if (projectCol != null)
							{
								_unfilteredColumns.Add(projectCol);
								ScheduleUtilities.AddListener(projectCol, _listener, true);
							}

							// The column's own AllowShow setting is honoured even when it is hidden.
							const bool useColumnAllowShowWhenHidden = true;
							bool allowShow = ProjectUtilities.ResolveColumnSettingWithDefault(delegate(ProjectColumnSettingsBase s) { return s.AllowShow; }, 
								projectCol, _gantt.Grid, useColumnAllowShowWhenHidden, c, null);
							if (allowShow)
								list2.Add(c);
						}
					}

					// Sorting by resolved display name gives the list the order in which names
					// appear to the user, for example in a column chooser.
					Comparison<ProjectColumnDefinition> sorter = delegate(ProjectColumnDefinition c1, ProjectColumnDefinition c2)
					{ return Project.KeyCollectionComparer.Compare(c1.DisplayNameResolved, c2.DisplayNameResolved); };
					CoreUtilities.SortMergeGeneric(list2, CoreUtilities.CreateComparer(sorter));
					ProjectUtilities.AddRange(list, list2);
				}
			}
			public Project Project
			{
				get { return _project; }
				set
				{
					if (value != _project)
					{
						// Moves the listener from the old project to the new one, so changes to
						// the project's column collections dirty this list.
						ScheduleUtilities.ManageListenerHelper<Project>(ref _project, value, _listener);
						DirtyCollection();
					}
				}
			}
			public ProjectTable Table
			{
				get { return _table; }
				set
				{
					if (value != _table)
					{
						ScheduleUtilities.ManageListenerHelper<ProjectTable>(ref _table, value, _listener);
						DirtyCollection();
					}
				}
			}

			public void OnGanttColumnSettingsChanged()
			{
				DirtyCollection();
			}

			private void OnProjectPropertyChanged(object dataItem, string property, object extraInfo)
			{
				// Only collection changes on AllTaskColumns or the table's Columns affect which
				// columns are unused. Other property changes on the project or table are ignored,
				// except for column setting changes.
				if (extraInfo is NotifyCollectionChangedEventArgs)
				{
					if (_project != null && dataItem == _project.AllTaskColumns
						|| _table != null && dataItem == _table.Columns)
					{
						DirtyCollection();
					}
				}
				if (dataItem is ProjectColumnSettingsBase)
				{
					DirtyCollection();
				}
			}

			/// <summary>
			/// This static overload matches the listener's callback form. It keeps the listener
			/// from holding an instance delegate.
			/// </summary>
			private static void OnProjectPropertyChanged(UnusedTableColumns owner, object dataItem, string property, object extraInfo)
			{
				owner.OnProjectPropertyChanged(dataItem, property, extraInfo);
			}
		}
		private partial class SelectedProjectTaskCollection : ObservableCollectionExtended<IProjectTask>
		{
			private XamGantt _owner;
			private PropertyChangeListener<SelectedProjectTaskCollection> _listener;
			private IEnumerable<ProjectTask> _ancestorOnlyTasks;
			private bool _ancestorOnlyTasksContainsRoot;

			internal SelectedProjectTaskCollection(XamGantt owner)
				: base(false, false)
			{
				_owner = owner;
				_listener = new PropertyChangeListener<SelectedProjectTaskCollection>(this, OnItemPropertyChanged, false);
			}

			protected override void ClearItems()
			{
				// Clearing an empty collection raises no change notification, so no invalidation
				// is queued.
				if (this.Count == 0)
					return;



				base.ClearItems();
			}
			protected override bool NotifyItemsChanged
			{
				get { return true; }
			}
			protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
			{
				// Any change invalidates the cached ancestor-only task list, so it is rebuilt on
				// the next use.
				_ancestorOnlyTasks = null;
				_owner.QueueInvalidation(InternalFlags.SelectedTaskProperties);
				base.OnCollectionChanged(e);
			}
			protected override void OnItemAdded(IProjectTask itemAdded)
			{
				ScheduleUtilities.AddListener(itemAdded as ISupportPropertyChangeNotifications, _listener, true);
				base.OnItemAdded(itemAdded);
			}
			protected override void OnItemAdding(IProjectTask itemAdded)
			{
				// A null task is rejected before it is added, so listeners are only attached to
				// real tasks.
				if (itemAdded == null)
					throw new ArgumentNullException();

				base.OnItemAdding(itemAdded);
			}
			protected override void OnItemRemoved(IProjectTask itemRemoved)
			{
				ScheduleUtilities.RemoveListener(itemRemoved as ISupportPropertyChangeNotifications, _listener);
				base.OnItemRemoved(itemRemoved);
			}
		}

		/// <summary>
		/// Occurs when <see cref="TaskDragStart"/> and <see cref="IsInteractivityEnabled"/> are both enabled to check if a task can be dragged.
		/// </summary>
		/// <remarks>
		/// <p class="note"><b>Note:</b> This event is raised after the <see cref="TaskBarDragStarting"/> event; it is only raised if the <see cref="TaskBarDragStarting"/> event is not canceled.</p> 
		/// </remarks>
		/// <seealso cref="TaskBarDragStarting"/>
		/// <seealso cref="TaskDragStart"/>
		public event EventHandler<GanttTaskBarDraggingEventArgs> TaskBarDragging;
		/// <summary>
		/// Called when TaskBarDragging is fired
		/// </summary>
		/// <param name="e"></param>
		protected internal virtual void OnTaskBarDragging(GanttTaskBarDraggingEventArgs e)
		{
			EventHandler<GanttTaskBarDraggingEventArgs> handler = this.TaskBarDragging;
			if (handler != null)
				handler(this, e);
		}

		/// <summary>
		/// Occurs when the user clicks a task bar with <see cref="IsInteractivityEnabled"/> and <see cref="TaskDragStart"/> enabled to check if a user can drag the task.
		/// </summary>
		public event EventHandler<GanttTaskBarDragStartingEventArgs> TaskBarDragStarting;
		/// <summary>
		/// Called when <see cref="TaskBarDragStarting"/> is fired
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected internal virtual void OnTaskBarDragStarting(GanttTaskBarDragStartingEventArgs e)
		{
			EventHandler<GanttTaskBarDragStartingEventArgs> handler = this.TaskBarDragStarting;
			if (handler != null)
				handler(this, e);
		}

		object ICommandTarget.GetParameter(CommandSource source)
		{
			return this.GetParameter(source);
		}

		bool ICommandTarget.SupportsCommand(ICommand command)
		{
			return this.SupportsCommand(command);
		}
	}
	#endregion
}
