using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Synetors.Olap.Data;

namespace Synetors.Olap
{
    /// <summary>
    /// A view model for the label filter conditions view
    /// </summary>
    public class LabelConditionViewModel : ViewModelBase, ILabelConditionViewModel
    {
        #region Members

        private IEnumerable<ILevel> _levels;
        private ILevel _selectedLevel;
        private IEnumerable<LabelFilterConditionWrapper> _labelFilterConditions;
        private LabelFilterConditionWrapper _selectedLabelFilterCondition;
        private string _value;
        private bool _isComplete;

        #endregion // Members

        #region Constructor
        /// <summary>
        /// Creates a new instance of view model for label filters.
        /// </summary>
        public LabelConditionViewModel(IFilterViewModel filterViewModel, IEnumerable<LabelFilterCondition> labelConditions) :
            this(null, filterViewModel, labelConditions, null, null, null) { }

        /// <summary>
        /// Creates a new instance of view model for label filters.
        /// </summary>
        public LabelConditionViewModel(IFilterExpression expression, IFilterViewModel filterViewModel, 
            IEnumerable<LabelFilterCondition> labelConditions, ILevel selectedLevel, 
            LabelFilterCondition? selectedLableCondition, string[] values)
        {
            // A null expression gets a fresh LabelConditionExpression; UpdateExpression later
            // casts to that type, so any passed expression must be one too.
            if (null == expression)
                this.Expression = new LabelConditionExpression();
            else
                this.Expression = expression;

            List<LabelFilterConditionWrapper> conditionWrappers = new List<LabelFilterConditionWrapper>();
            // Convert each condition
            foreach (var condition in labelConditions)
            {
                // Between conditions are skipped.
                if (condition != LabelFilterCondition.Between && condition != LabelFilterCondition.NotBetween)
                {
                    conditionWrappers.Add(LabelFilterConditionWrapper.Resolve(condition));
                }
            }

            // The all member is not required since this is associated with a level.
            if (filterViewModel.Hierarchy.AllMember == null)
            {
                _levels = filterViewModel.Hierarchy.Levels.ToList();
            }
            else
            {

                _levels = filterViewModel.Hierarchy.Levels.Skip(1).ToList();
            }

            // Default the level to the first or default if none is specified
            if (!_levels.Contains(selectedLevel))
            {
                _selectedLevel = _levels.FirstOrDefault();
            }
            else
            {
                _selectedLevel = selectedLevel;
            }

            // Order the conditions by the specified order
            _labelFilterConditions = conditionWrappers.OrderBy(o => o.Order);

            // Select a default condition and working value
            if (selectedLableCondition.HasValue)
            {
                // Default to the specified condition.
                this.SelectedLabelFilterCondition = _labelFilterConditions.FirstOrDefault(o => 
                    o.Condition == selectedLableCondition.Value);

                // Set the working value, if applicable
                if (null != values &&
                    values.Length > 0 &&
                    selectedLableCondition.Value != LabelFilterCondition.Between &&
                    selectedLableCondition.Value != LabelFilterCondition.NotBetween)
                {
                    _value = values[0];
                }
            }
            else
            {
                // Default to the first condition
                this.SelectedLabelFilterCondition =
                    _labelFilterConditions.FirstOrDefault();
            }
            this.FilterViewModel = filterViewModel;

            // Update completeness
            UpdateIsComplete();
        }
        #endregion // Constructor

        #region ILabelConditionViewModel Members

        /// <summary>
        /// Gets the <see cref="IFilterExpression"/> object associated to the view.
        /// </summary>
        public IFilterExpression Expression { get; private set; }

        /// <summary>
        /// Gets the <see cref="IFilterViewModel"/> object associated to
        /// the view.
        /// </summary>
        public IFilterViewModel FilterViewModel { get; private set; }

        /// <summary>
        /// Gets a collection of levels containing the available level talbe options.
        /// </summary>
        public IEnumerable<ILevel> Levels
        {
            get
            {
                return _levels;
            }
        }

        /// <summary>
        /// Gets and sets the currently selected <see cref="ILevel"/> object.
        /// </summary>
        public ILevel SelectedLevel
        {
            get
            {
                return _selectedLevel;
            }
            set
            {
                if (_selectedLevel != value)
                {
                    _selectedLevel = value;
                    OnPropertyChanged("SelectedLevel");
                    UpdateIsComplete();
                }
            }
        }

        /// <summary>
        /// Gets a collection containing the available condition for label filters.
        /// </summary>
        public IEnumerable<LabelFilterConditionWrapper> LabelFilterConditions
        {
            get
            {
                return _labelFilterConditions;
            }
        }

        /// <summary>
        /// Gets and sets the currently selected <see cref="LabelFilterCondition"/> object.
        /// </summary>
        public LabelFilterConditionWrapper SelectedLabelFilterCondition
        {
            get
            {
                return _selectedLabelFilterCondition;
            }
            set
            {
                if (_selectedLabelFilterCondition != value)
                {
                    _selectedLabelFilterCondition = value;
                    UpdateIsComplete();
                    OnPropertyChanged("SelectedLabelFilterCondition");
                }
            }
        }

        /// <summary>
        /// Gets and sets the value
        /// </summary>
        public string Value
        {
            get
            {
                return _value;
            }
            set
            {
                if (_value != value)
                {
                    _value = value;
                    UpdateIsComplete();
                    OnPropertyChanged("Value");
                }
            }
        }

        /// <summary>
        /// Defines whether the view is complete and can generate a valid filter.
        /// </summary>
        public bool IsComplete
        {
            get
            {
                return _isComplete;
            }
            set
            {
                if (_isComplete != value)
                {
                    _isComplete = value;
                    OnPropertyChanged("IsComplete");
                }
            }
        }

        /// <summary>
        /// Updates the internal <see cref="Expression"/> with the information in the view.
        /// </summary>
        public void UpdateExpression()
        {
            // Guards the cast and the dereferences below: level, condition and a non-blank value
            // must all be present.
            if (!IsComplete)
                throw new Exception(SR.GetString("AF_UpdateIncompleteLabelVMException"));

            LabelConditionExpression expression = (LabelConditionExpression)this.Expression;
            expression.Level = this.SelectedLevel;
            expression.Condition = this.SelectedLabelFilterCondition.Condition;
            // Values is always replaced by a single-element list holding the current value.
            expression.Values = new List<string>() { this.Value };
        }
        
        #endregion // ILabelConditionViewModel Members

        #region Public Methods

        /// <summary>
        /// Performs any necessary destroy actions on the view model, such as
        /// event un-subscription, disposing of children, etc.
        /// </summary>
        public void Destroy()
        {
        }

        #endregion // Public Methods

        #region Private Methods

        private void UpdateIsComplete()
        {
            // Whitespace-only text counts as missing, so "  " leaves the view incomplete.
            IsComplete = _selectedLevel != null &&
                         _selectedLabelFilterCondition != null &&
                         !string.IsNullOrWhiteSpace(_value);
        }
        
        #endregion // Private Methods
    }
}
