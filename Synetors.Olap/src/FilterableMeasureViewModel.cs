/*
 * Backs a filter form for one measure, where the user builds a list of value conditions and this
 * class turns them into filter expressions on the OLAP view model. FillConditions loads the
 * matching expressions into condition view models and resets the change tracking, and it must run
 * before any add, remove or apply, because the tracking lists are created there. Adds and removes
 * go through the Impl methods, which log new and removed conditions. ApplyConditions then turns
 * that log into edits of the filter expression list and one shared logical group. Row or column
 * changes re-derive the hierarchies that conditions can target.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace Synetors.Olap
{
	public class FilterableMeasureViewModel : ViewModelBase, IFilterableMeasureViewModel
	{
		#region Fields
		/// <summary>
		/// Hierarchies of every filter view model on rows and columns, rebuilt by UpdateHierarchies
		/// and passed to each new condition view model.
		/// </summary>
		private IEnumerable<Data.IHierarchy> _hierarchies;
		private IEnumerable<ValueFilterCondition> _supportedValueConditions;
		private IEnumerable<TopValueFilterCondition> _supportedTopValueConditions;

		/// <summary>
		/// Conditions added since the last fill or apply; ApplyConditions adds their expressions to
		/// the filter list, and the other conditions are treated as already applied.
		/// </summary>
		private List<IValueConditionViewModel> _newConditions;
		/// <summary>
		/// Applied conditions the user removed; ApplyConditions takes both of their expressions out
		/// of the filter list and out of their groups.
		/// </summary>
		private List<IValueConditionViewModel> _removedConditions;
		#endregion Fields

		#region Constructor
		/// <summary>
		/// If the view model lacks filter support, construction stops here, so OlapViewModel,
		/// Measure and ValueConditionViewModels stay null.
		/// </summary>
		public FilterableMeasureViewModel(IOlapViewModel olapViewModel, Data.IMeasure measure)
		{
			if (!(olapViewModel is Data.ISupportFilters))
				return;

			var f = olapViewModel as Data.ISupportFilters;
			_supportedTopValueConditions = f.SupportedTopValueConditions;
			_supportedValueConditions = f.SupportedValueConditions;

			this.OlapViewModel = olapViewModel;
			this.Measure = measure;

			this.ValueConditionViewModels = new ObservableCollection<IValueConditionViewModel>();

			if (this.OlapViewModel != null)
			{
				// The handlers keep the hierarchy lists in step when the layout's rows or columns
				// change.
				if (this.OlapViewModel.Rows != null)
					this.OlapViewModel.Rows.CollectionChanged += Rows_CollectionChanged;

				if (this.OlapViewModel.Columns != null)
					this.OlapViewModel.Columns.CollectionChanged += Columns_CollectionChanged;

				this.UpdateHierarchies();
			}
		}
		#endregion Constructor

		#region Methods

		private void Columns_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			UpdateHierarchies();
		}

		private void Rows_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			UpdateHierarchies();
		}

		private void UpdateHierarchies()
		{
			if (this.OlapViewModel != null)
			{
				List<IFilterViewModel> hierarchies = new List<IFilterViewModel>();

				if (this.OlapViewModel.Rows != null)
					hierarchies.AddRange(this.OlapViewModel.Rows.OfType<IFilterViewModel>());

				if (this.OlapViewModel.Columns != null)
					hierarchies.AddRange(this.OlapViewModel.Columns.OfType<IFilterViewModel>());

				// Rows come before columns; items that are not IFilterViewModel are skipped.
				this._hierarchies = hierarchies.Select(vm => vm.Hierarchy);

				this.HasHierarchies = this._hierarchies.Any();

				// A hierarchy is kept only if it has no AllMember and at most one level: AllMember
				// null with 1 level is kept, with 2 levels it is not.
				this.HierarchiesWithoutTotals = this._hierarchies
					.Where(h => h.AllMember == null && h.Levels.Count <= 1);

				// The query object is new on each update, so the reference check in
				// HierarchiesWithoutTotals raises its change notice every time.
				this.HasHierarchiesWithoutTotals = this._hierarchiesWithoutTotals.Any();
			}
		}

		private void AddValueConditionImpl(IValueConditionViewModel condition)
		{
			_newConditions.Add(condition);
			this.ValueConditionViewModels.Add(condition);

			this.UpdateConditionsDependentProperties();
		}

		private void RemoveValueConditionImpl(IValueConditionViewModel condition)
		{
			condition.Destroy();
			// A condition still in the new list was never applied, so dropping it is enough;
			// otherwise it is logged so ApplyConditions deletes its expressions.
			if (_newConditions.Contains(condition))
			{
				_newConditions.Remove(condition);
			}
			else
			{
				_removedConditions.Add(condition);
			}

			this.ValueConditionViewModels.Remove(condition);

			this.UpdateConditionsDependentProperties();
		}

		private void ClearValueConditionsImpl()
		{
			// Only the tracking lists change in this loop, so enumerating the collection stays
			// valid until it is cleared after the loop.
			foreach (var condition in this.ValueConditionViewModels)
			{
				condition.Destroy();
				if (_newConditions.Contains(condition))
				{
					_newConditions.Remove(condition);
				}
				else
				{
					_removedConditions.Add(condition);
				}
			}
			this.ValueConditionViewModels.Clear();

			this.UpdateConditionsDependentProperties();
		}

		private void UpdateConditionsDependentProperties()
		{
			// With two conditions, HasConditions and HasTwoOrMoreConditions are both true and Last
			// is the second one; with none, Last is null.
			this.HasConditions = this.ValueConditionViewModels.Count() > 0;

			this.HasTwoOrMoreConditions = this.ValueConditionViewModels.Count() > 1;

			this.LastValueConditionViewModel = this.ValueConditionViewModels.LastOrDefault();
		}
		#endregion Methods

		#region Properties
		/// <summary>
		/// Gets the instance of OlapViewModel.
		/// </summary>
		public IOlapViewModel OlapViewModel { get; private set; }

		private bool _hasHierarchies;
		/// <summary>
		/// Indicates whether ViewModel has hierarchies.
		/// </summary>
		public bool HasHierarchies
		{
			get { return _hasHierarchies; }
			private set
			{
				if (_hasHierarchies != value)
				{
					_hasHierarchies = value;
					OnPropertyChanged("HasHierarchies");
				}
			}
		}

		private bool _hasHierarchiesWithoutTotals;
		/// <summary>
		/// Indicates whether ViewModel has hierarchies withot totals.
		/// </summary>
		public bool HasHierarchiesWithoutTotals
		{
			get { return _hasHierarchiesWithoutTotals; }
			private set
			{
				if (_hasHierarchiesWithoutTotals != value)
				{
					_hasHierarchiesWithoutTotals = value;
					OnPropertyChanged("HasHierarchiesWithoutTotals");
				}
			}
		}

		private IEnumerable<Data.IHierarchy> _hierarchiesWithoutTotals;
		/// <summary>
		/// Gets hierarchies without totals.
		/// </summary>
		public IEnumerable<Data.IHierarchy> HierarchiesWithoutTotals
		{
			get { return _hierarchiesWithoutTotals; }
			private set
			{
				if (_hierarchiesWithoutTotals != value)
				{
					_hierarchiesWithoutTotals = value;
					OnPropertyChanged("HierarchiesWithoutTotals");
				}
			}
		}

		/// <summary>
		/// Gets the instance of Measure.
		/// </summary>
		public Data.IMeasure Measure { get; private set; }

		/// <summary>
		/// True maps to the And operator of the condition group, false to Or.
		/// </summary>
		private bool _filterByAll = true;
		/// <summary>
		/// Indicates whether Filter by all is selected.
		/// </summary>
		public bool FilterByAll
		{
			get { return _filterByAll; }
			set
			{
				if (_filterByAll != value)
				{
					_filterByAll = value;
					OnPropertyChanged("FilterByAll");
				}
			}
		}

		/// <summary>
		/// Gets the list of conditions.
		/// </summary>
		public ObservableCollection<IValueConditionViewModel> ValueConditionViewModels { get; private set; }


		private bool _hasConditions;
		public bool HasConditions
		{
			get { return _hasConditions; }
			private set
			{
				if (_hasConditions != value)
				{
					_hasConditions = value;
					OnPropertyChanged("HasConditions");
				}
			}
		}

		private bool _hasTwoOrMoreConditions;
		public bool HasTwoOrMoreConditions
		{
			get { return _hasTwoOrMoreConditions; }
			private set
			{
				if (_hasTwoOrMoreConditions != value)
				{
					_hasTwoOrMoreConditions = value;
					OnPropertyChanged("HasTwoOrMoreConditions");
				}
			}
		}

		private IValueConditionViewModel _lastValueConditionViewModel;
		public IValueConditionViewModel LastValueConditionViewModel
		{
			get { return _lastValueConditionViewModel; }
			private set
			{
				if (_lastValueConditionViewModel != value)
				{
					_lastValueConditionViewModel = value;
					OnPropertyChanged("LastValueConditionViewModel");
				}
			}
		}
		#endregion Properties

		#region Filter Actions
		/// <summary>
		/// Adds new value condition.
		/// </summary>
		public void AddValueCondition()
		{
			ValueConditionViewModel vm;
			// The first condition takes the default level; later ones start on the level the last
			// condition selected.
			if (this.LastValueConditionViewModel == null)
				vm = new ValueConditionViewModel(this.Measure, this._hierarchies,
												_supportedValueConditions,
												_supportedTopValueConditions,
												_topConditionViewModelsNotifier);
			else
				// Use the last filter condition level by default
				vm = new ValueConditionViewModel(this.Measure, null, this._hierarchies, this.LastValueConditionViewModel.SelectedLevel,
												_supportedValueConditions,
												_supportedTopValueConditions,
												_topConditionViewModelsNotifier);
			this.AddValueConditionImpl(vm);
		}
		/// <summary>
		/// Removes specified value condition.
		/// </summary>
		/// <param name="condition"></param>
		public void RemoveValueCondition(IValueConditionViewModel condition)
		{
			this.RemoveValueConditionImpl(condition);
		}
		/// <summary>
		/// Removes all value conditions.
		/// </summary>
		public void ClearValueConditions()
		{
			this.ClearValueConditionsImpl();
		}

		/// <summary>
		/// Applies all value conditions to filter.
		/// </summary>
		public void ApplyConditions()
		{
			var supportFilters = this.OlapViewModel as Data.ISupportFilters;
			if (supportFilters != null)
			{
				// Detaches an expression from its group and clears its back reference.
				Action<IFilterExpression> removeConditionFromGroup = e =>
				{
					if (e.Group != null)
					{
						e.Group.Expressions.Remove(e);
						e.Group = null;
					}
				};

				// Moves an expression into the target group, leaving any earlier group first so it
				// is never in two groups.
				Action<IFilterExpression, IFilterExpressionGroup> addConditionToGroup = (e, g) =>
				{
					if (e.Group != null)
					{
						e.Group.Expressions.Remove(e);
					}
					e.Group = g;
					g.Expressions.Add(e);
				};

				// The filter list is edited as a copy and written back once at the end.
				List<IFilterExpression> filterExpressions;
				if (supportFilters.FilterExpressions != null)
					filterExpressions = supportFilters.FilterExpressions.ToList();
				else
					filterExpressions = new List<IFilterExpression>();

				List<IValueConditionViewModel> removedConditionViewModels = new List<IValueConditionViewModel>();
				List<IValueConditionViewModel> conditionViewModels = new List<IValueConditionViewModel>();

				foreach (var condition in this.ValueConditionViewModels)
				{
					// Incomplete conditions are not applied; they are removed below through the
					// normal path, which logs them as removed unless they were new.
					if (condition.IsComplete)
					{
						condition.UpdateExpression();
						conditionViewModels.Add(condition);
					}
					else
					{
						removedConditionViewModels.Add(condition);
					}
				}

				foreach (var condition in removedConditionViewModels)
				{
					this.RemoveValueConditionImpl(condition);
				}

				// Either expression of a removed condition may be the one in use, so both are
				// detached and taken out of the list.
				foreach (var condition in _removedConditions)
				{
					removeConditionFromGroup(condition.ValueExpression);
					filterExpressions.Remove(condition.ValueExpression);

					removeConditionFromGroup(condition.TopValueExpression);
					filterExpressions.Remove(condition.TopValueExpression);
				}

				// The Except query is deferred and reads the new list each time it runs, so the
				// new list must stay unchanged until the loop over existing conditions ends.
				var existingConditions = conditionViewModels.Except(this._newConditions);

				// Existing conditions keep the first logical group found on either of their
				// expressions; a new group is made only when none has one.
				var group = existingConditions.SelectMany(
						c => new List<IFilterExpressionGroup> { c.ValueExpression.Group, c.TopValueExpression.Group })
						.Where(g => g != null).OfType<LogicalFilterExpressionGroup>().FirstOrDefault();

				if (group == null)
					group = new LogicalFilterExpressionGroup();

				if (FilterByAll)
					group.Operator = LogicalFilterExpressionGroupOperator.And;
				else
					group.Operator = LogicalFilterExpressionGroupOperator.Or;

				foreach (var condition in this._newConditions)
				{
					// A condition with a value condition chosen uses its ValueExpression;
					// otherwise its TopValueExpression is used.
					if (condition.SelectedValueFilterCondition.Condition != null)
					{
						addConditionToGroup(condition.ValueExpression, group);
						filterExpressions.Add(condition.ValueExpression);
					}
					else
					{
						addConditionToGroup(condition.TopValueExpression, group);
						filterExpressions.Add(condition.TopValueExpression);
					}
				}

				// An existing condition may have switched kind since it was applied, so the new
				// expression takes the old one's place in the list. For list [A, c.Top, B] where c
				// now has a value condition, index 1 gives [A, c.Value, B]; if the old expression
				// is not in the list, the list is left as it is.
				foreach (var condition in existingConditions)
				{
					if (condition.SelectedValueFilterCondition.Condition != null)
					{
						addConditionToGroup(condition.ValueExpression, group);

						removeConditionFromGroup(condition.TopValueExpression);
						int index = filterExpressions.IndexOf(condition.TopValueExpression);
						if (index >= 0)
						{
							filterExpressions.Remove(condition.TopValueExpression);
							filterExpressions.Insert(index, condition.ValueExpression);
						}
					}
					else
					{
						addConditionToGroup(condition.TopValueExpression, group);

						removeConditionFromGroup(condition.ValueExpression);
						int index = filterExpressions.IndexOf(condition.ValueExpression);
						if (index >= 0)
						{
							filterExpressions.Remove(condition.ValueExpression);
							filterExpressions.Insert(index, condition.TopValueExpression);
						}
					}
				}
				// Assigning the edited copy back is the only write to the view model's filter
				// expressions.
				supportFilters.FilterExpressions = filterExpressions;

				// Applied conditions now sit in the filters and count as existing ones.
				this._newConditions.Clear();
			}
		} 
		#endregion

		#region Fill Actions
		/// <summary>Fills form with filter expressions.
		/// </summary>
		public void FillConditions()
		{
			var filterSupport = this.OlapViewModel as Data.ISupportFilters;
			// Without filter support the instance holds no condition list, so there is nothing to
			// fill, as ApplyConditions has nothing to apply.
			if (filterSupport == null)
				return;

			if (filterSupport.FilterExpressions != null)
			{
				this.ClearValueConditionsImpl();
				// The notifier state shared by the condition view models is emptied before new
				// condition view models are made.
				this._topConditionViewModelsNotifier.State.Clear();

				// The query is deferred, so it is run again for the loop and for FirstOrDefault
				// below.
				var filterExpressions = filterSupport.FilterExpressions.OfType<ValueConditionExpressionBase>().Where(e => e.Measure == this.Measure);

				foreach (var filterExpression in filterExpressions)
				{
					// Use the level from filter expression
					var condition = new ValueConditionViewModel(
						this.Measure,
						filterExpression,
						this._hierarchies, filterExpression.Level,
						_supportedValueConditions,
						_supportedTopValueConditions,
						_topConditionViewModelsNotifier);

					this.ValueConditionViewModels.Add(condition);
				}

				var firstExpression = filterExpressions.FirstOrDefault();
				LogicalFilterExpressionGroup group = null;
				if (firstExpression != null)
					group = firstExpression.Group as LogicalFilterExpressionGroup;

				// The operator is read only from the first matching expression's group; no group,
				// or And, gives FilterByAll true, while an Or group gives false.
				this.FilterByAll = group == null || group.Operator == LogicalFilterExpressionGroupOperator.And;
			}
			else
				this.ClearValueConditions();

			this.UpdateConditionsDependentProperties();
			// New tracking lists are made after loading, so the loaded conditions count as
			// existing and the removals logged by the clear above are dropped.
			_newConditions = new List<IValueConditionViewModel>();
			_removedConditions = new List<IValueConditionViewModel>();
		} 
		#endregion Fill Actions

		/// <summary>
		/// One notifier whose state maps levels to condition view models is passed to every
		/// condition view model this instance creates.
		/// </summary>
		private CommonStateNotifier<IDictionary<Data.ILevel, IValueConditionViewModel>> _topConditionViewModelsNotifier = new CommonStateNotifier<IDictionary<Data.ILevel, IValueConditionViewModel>>(new Dictionary<Data.ILevel, IValueConditionViewModel>());
	}
}
