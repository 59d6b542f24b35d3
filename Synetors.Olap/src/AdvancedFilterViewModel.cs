/*
 * Keeps an editable list of label filter conditions for one hierarchy and writes them back to the
 * OLAP view model's filter expressions. FillConditions loads the label expressions whose level
 * belongs to Hierarchy and creates the lists that track added and removed conditions. Add, Remove
 * and Clear edit the visible collection and record which conditions are new and which already
 * existed. ApplyConditions reconciles those records with a copy of the filter expression list and
 * assigns the copy back. FillConditions must run before the editing methods, because it creates
 * the tracking lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using Synetors.Olap.Data;

namespace Synetors.Olap
{
	public class AdvancedFilterViewModel : ViewModelBase, IAdvancedFilterViewModel
	{
		#region Private Members
		
		/// <summary>
		/// Conditions offered by the filter-capable view model, handed to every condition view
		/// model created here.
		/// </summary>
		private IEnumerable<LabelFilterCondition> _supportedLabelConditions;

		/// <summary>
		/// Conditions created since the last FillConditions or ApplyConditions; their expressions
		/// are not yet in the filter list.
		/// </summary>
		private List<ILabelConditionViewModel> _newConditions;
		/// <summary>
		/// Previously existing conditions the user removed; ApplyConditions detaches their
		/// expressions from their group and from the filter list.
		/// </summary>
		private List<ILabelConditionViewModel> _removedConditions;

		/// <summary>
		/// Defaults to true, which ApplyConditions maps to the And operator.
		/// </summary>
		private bool _filterByAll = true;
		private bool _hasConditions;
		private bool _hasTwoOrMoreConditions;

	    private ILabelConditionViewModel _lastLabelConditionViewModel;

		#endregion

		#region Construstor

		/// <summary>
		/// When olapViewModel lacks ISupportFilters the constructor returns before anything is
		/// assigned, so Hierarchy, FilterViewModel and LabelConditionViewModels stay null.
		/// </summary>
		public AdvancedFilterViewModel(IFilterViewModel filterViewModel, IOlapViewModel olapViewModel, IHierarchy hierarchy)
		{
            // hierarchy is supported only if olapViewModel supports ISupportFilters.
            var ol = olapViewModel as ISupportFilters;
		    if (ol == null)
		        return;

            _supportedLabelConditions = ol.SupportedLabelConditions;

			FilterViewModel = filterViewModel;
			OlapViewModel = olapViewModel;
			Hierarchy = hierarchy;

			LabelConditionViewModels = new ObservableCollection<ILabelConditionViewModel>();
		}

		#endregion


		#region IAdvancedFilterViewModel

		#region Public Methods

		/// <summary>
		/// A new condition starts on the level selected in the last condition, so successive
		/// conditions default to the same level; with no conditions the level is null.
		/// </summary>
		public void AddLabelCondition()
		{
		    LabelConditionViewModel newCondition;


            if(LastLabelConditionViewModel == null)

			    newCondition  = new LabelConditionViewModel(null, FilterViewModel, _supportedLabelConditions, null, null, null);
            else
                newCondition = new LabelConditionViewModel(null, FilterViewModel, _supportedLabelConditions, LastLabelConditionViewModel.SelectedLevel, null, null);

			// Recording it as new lets RemoveLabelCondition discard it without touching filter
			// expressions, and makes ApplyConditions add its expression.
			_newConditions.Add(newCondition);

			LabelConditionViewModels.Add(newCondition);

			UpdateConditionsDependentProperties();
		}

		public void RemoveLabelCondition(ILabelConditionViewModel condition)
		{
			// Conditions added since the last FillConditions or ApplyConditions are dropped
			// outright; earlier ones are queued so ApplyConditions removes their expressions.
			condition.Destroy();

			if (_newConditions.Contains(condition))
			{
				_newConditions.Remove(condition);
			}
			else
			{
				_removedConditions.Add(condition);
			}

			LabelConditionViewModels.Remove(condition);

			UpdateConditionsDependentProperties();
		}

		/// <summary>
		/// Repeats RemoveLabelCondition's bookkeeping inline, because calling that method would
		/// remove items from LabelConditionViewModels while this foreach enumerates it; the
		/// collection is cleared once afterwards.
		/// </summary>
		public void ClearLabelConditions()
		{
			foreach (var condition in LabelConditionViewModels)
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

			LabelConditionViewModels.Clear();

			UpdateConditionsDependentProperties();
		}

		/// <summary>
		/// Returns without changes when the view model has no filter support.
		/// </summary>
		public void ApplyConditions()
		{
            var ol = OlapViewModel as ISupportFilters;
		    if (ol == null)
		        return;
            
            // Detaches an expression from its current group; used for conditions the user removed.
            Action<IFilterExpression> removeExpressionFromGroup = e =>
			{
				if (e.Group != null)
				{
					e.Group.Expressions.Remove(e);
					e.Group = null;
				}
			};

			// Moves an expression into g after taking it out of any earlier group, so it never
			// sits in two groups.
			Action<IFilterExpression, IFilterExpressionGroup> addExpressionToGroup = (e, g) =>
			{
				if(e.Group != null)
			    {
					e.Group.Expressions.Remove(e);
			    }
				e.Group = g;
				g.Expressions.Add(e);
			};

			// We should work with the copies of collections to avoid
			// conversion operations. At the end we should apply copies.
            List<IFilterExpression> filterExpressionList;
			if (ol.FilterExpressions != null)
			{
                filterExpressionList = ol.FilterExpressions.ToList();
			}
			else
			{
                filterExpressionList = new List<IFilterExpression>();
			}

			var toRemove = new List<ILabelConditionViewModel>();
			var toApply = new List<ILabelConditionViewModel>();
			// Complete conditions rebuild their expression from the edited state. Incomplete ones
			// are only collected here, because RemoveLabelCondition changes
			// LabelConditionViewModels and cannot run inside this loop. An incomplete condition
			// that existed before is queued in _removedConditions, so the next loop strips its
			// expression.
			foreach (var condition in LabelConditionViewModels)
			{
				if (!condition.IsComplete)
				{
					toRemove.Add(condition);
				}
				else
				{
					condition.UpdateExpression();
					toApply.Add(condition);
				}
			}
			foreach (var conditionViewModel in toRemove)
			{
				// Remove invalid condition
				RemoveLabelCondition(conditionViewModel);
			}

			foreach (var conditionViewModel in _removedConditions)
			{
				// Remove condition
				removeExpressionFromGroup(conditionViewModel.Expression);

				filterExpressionList.Remove(conditionViewModel.Expression);
			}

			// Complete conditions that were already in the filters. The query is lazy and is
			// enumerated at both uses below while _newConditions still holds the new ones; the
			// list is cleared only at the end.
			var oldConditions = toApply.Except(_newConditions);
			// All conditions share one group: the first LogicalFilterExpressionGroup of an old
			// condition, or a new group. For example, two old conditions in an Or group plus one
			// new condition with FilterByAll true gives that group And with three expressions.
			var group = oldConditions.Select(c => c.Expression.Group).Where(g => g != null).OfType<LogicalFilterExpressionGroup>().FirstOrDefault()
				?? new LogicalFilterExpressionGroup();
			if (FilterByAll)
				group.Operator = LogicalFilterExpressionGroupOperator.And;
			else
				group.Operator = LogicalFilterExpressionGroupOperator.Or;

			// New expressions join both the group and the list. Old ones are already in the list
			// and only get (re)attached to the group.
			foreach (var condition in _newConditions)
			{
				// Add new condition
				addExpressionToGroup(condition.Expression, group);

				filterExpressionList.Add(condition.Expression);
			}

			foreach (var condition in oldConditions)
			{
				addExpressionToGroup(condition.Expression, group);
			}

            // Apply copy of expressions
			ol.FilterExpressions = filterExpressionList;

			// Applied conditions now sit in the filters and count as existing ones.
			_newConditions.Clear();
		}

		public void FillConditions()
		{
			var ol = OlapViewModel as ISupportFilters;
			// Without filter support LabelConditionViewModels is null; there is nothing to fill,
			// as ApplyConditions has nothing to apply.
			if (ol == null)
				return;

			if (ol.FilterExpressions != null)
			{
				ClearLabelConditions();

				// Only label expressions on a level of this hierarchy are shown. Expressions for
				// other hierarchies stay untouched in the filter list.
				var labelFilterExpressions = ol.FilterExpressions.OfType<LabelConditionExpression>()
					.Where(e => e.Level.ParentHierarchy == Hierarchy);

				foreach (var expression in labelFilterExpressions)
				{
					var condition = new LabelConditionViewModel(expression, FilterViewModel, _supportedLabelConditions,
						expression.Level, expression.Condition, expression.Values.ToArray());

					LabelConditionViewModels.Add(condition);
				}

				var firstExpression = labelFilterExpressions.FirstOrDefault();
				LogicalFilterExpressionGroup expessionGroup = null;
				if (firstExpression != null)
					expessionGroup = firstExpression.Group as LogicalFilterExpressionGroup;
				// The operator is read from the first expression's group. When there is no
				// expression or no group, the result is true (And); an Or group gives false.
				FilterByAll = expessionGroup == null || expessionGroup.Operator == LogicalFilterExpressionGroupOperator.And;
			}
			else
			{
				ClearLabelConditions();
			}

			UpdateConditionsDependentProperties();
			// The tracking lists are recreated after loading, so the conditions just loaded count
			// as existing. Removals queued by ClearLabelConditions above are discarded instead of
			// being applied.
			_newConditions = new List<ILabelConditionViewModel>();
			_removedConditions = new List<ILabelConditionViewModel>();
		}

		#endregion

		#region Public Properties

		public IOlapViewModel OlapViewModel { get; private set; }

		public IFilterViewModel FilterViewModel { get; private set; }

		public IHierarchy Hierarchy { get; private set; }

		/// <summary>
		/// True combines the conditions with And in ApplyConditions and false with Or; a change
		/// notification is raised only when the value actually changes.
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
		/// Set only by UpdateConditionsDependentProperties, so it reflects the collection after the
		/// last Add, Remove, Clear or Fill.
		/// </summary>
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

		public ObservableCollection<ILabelConditionViewModel> LabelConditionViewModels { get; private set; }

	    /// <summary>
	    /// The last item in LabelConditionViewModels, or null when it is empty; AddLabelCondition
	    /// reads its SelectedLevel.
	    /// </summary>
	    public ILabelConditionViewModel LastLabelConditionViewModel
	    {
	        get { return _lastLabelConditionViewModel; }
	        private set
	        {
	            if (_lastLabelConditionViewModel != value) {
	                _lastLabelConditionViewModel = value;
                    OnPropertyChanged("LastLabelConditionViewModel");
                }
	        }
	    }

        #endregion

		#endregion

		#region Private methods
		
		/// <summary>
		/// Recomputed after every edit. With two conditions both flags are true and Last is the
		/// second one; with none both flags are false and Last is null.
		/// </summary>
		private void UpdateConditionsDependentProperties()
		{
			HasConditions = LabelConditionViewModels.Count() > 0;
			HasTwoOrMoreConditions = LabelConditionViewModels.Count() > 1;

		    LastLabelConditionViewModel = LabelConditionViewModels.LastOrDefault();
		}
		
		#endregion
	}
}
