/*
 * Drives an editor for one value filter on a measure: the user picks a hierarchy, a level below
 * it, a condition and a numeric text, and the result is written into either a comparison
 * expression or a top/bottom expression. The condition choices are wrapper objects built once in
 * the constructor and sorted by their Order. Several view models share one notifier whose
 * dictionary maps a level to the view model that holds a top/bottom condition there. Top/bottom
 * wrappers are offered only while no other view model owns that level. UpdateExpression may run
 * only when IsComplete is true. Destroy releases this view model's dictionary entry and its
 * notifier subscription.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Synetors.Olap.Data;

namespace Synetors.Olap
{
    /// <summary>
    /// Error reporting through IDataErrorInfo covers only TextValue; every other property name
    /// yields no error.
    /// </summary>
    public class ValueConditionViewModel : ViewModelBase, IValueConditionViewModel, INotifyPropertyChanged, IDataErrorInfo
    {
        /// <summary>
        /// With no expression and no level, the full constructor picks the first hierarchy, starts
        /// from two empty expressions and leaves no condition selected.
        /// </summary>
        public ValueConditionViewModel(IMeasure measure,
                                       IEnumerable<IHierarchy> hierarchies,
                                       IEnumerable<ValueFilterCondition> supportedValueConditions,
                                       IEnumerable<TopValueFilterCondition> supportedTopValueConditions,
                                       CommonStateNotifier<IDictionary<ILevel, IValueConditionViewModel>> topConditionViewModelsNotifier)
            : this(measure, null, hierarchies, null, supportedValueConditions, supportedTopValueConditions, topConditionViewModelsNotifier)
        {
        }

        /// <summary>
        /// The order of steps matters: the notifier and the wrapper list are assigned before the
        /// hierarchy and level are chosen, because the SelectedLevel setter reads both through
        /// UpdateValueFilterConditions.
        /// </summary>
        public ValueConditionViewModel(IMeasure measure,
                                       IFilterExpression expression,
                                       IEnumerable<IHierarchy> hierarchies,
                                       ILevel selectedLevel,
                                       IEnumerable<ValueFilterCondition> supportedValueConditions,
                                       IEnumerable<TopValueFilterCondition> supportedTopValueConditions,
                                       CommonStateNotifier<IDictionary<ILevel, IValueConditionViewModel>> topConditionViewModelsNotifier)
        {
            Measure = measure;

            // The SelectedValueFilterCondition and SelectedLevel setters, Destroy and
            // UpdateValueFilterConditions all read and change the State of this shared notifier.
            _topConditionViewModelsNotifier = topConditionViewModelsNotifier;
            _topConditionViewModelsNotifier.OnNotify += TopConditionViewModelsNotifierNotification;

            var valueFilterConditions = new List<ValueFilterConditionWrapper>();

            foreach (var condition in supportedValueConditions)
            {
                // Only the six plain comparisons get a wrapper; Between, NotBetween and any other
                // value make Resolve return null and are skipped.
                var vm = ValueFilterConditionWrapper.Resolve(condition, null, null);

                if (vm != null)
                {
                    valueFilterConditions.Add(vm);
                }
            }

            foreach (var condition in supportedTopValueConditions)
            {
                // Each supported top condition yields two wrappers, a top one here and a bottom
                // one just below, so Items gives Top Items and Bottom Items.
                var vmTop = ValueFilterConditionWrapper.Resolve(null, condition, true);

                if (vmTop != null)
                {
                    valueFilterConditions.Add(vmTop);
                }

                var vmBottom = ValueFilterConditionWrapper.Resolve(null, condition, false);

                if (vmBottom != null)
                {
                    valueFilterConditions.Add(vmBottom);
                }
            }

            // OrderBy is deferred, so the sort is repeated on each enumeration, but it reads the
            // same materialized list each time. FirstOrDefault and the reference comparisons in
            // the setters therefore get the same wrapper instances. Orders 1 to 6 (top/bottom)
            // come before 7 to 12 (comparisons).
            _valueFilterConditions = valueFilterConditions.OrderBy(o => o.Order);

            _hierarchies = hierarchies;

            // The hierarchy must be set before the level, because the hierarchy setter resets
            // SelectedLevel to that hierarchy's first usable level.
            if (selectedLevel != null)
            {
                SelectedHierarchy = selectedLevel.ParentHierarchy;
                SelectedLevel = selectedLevel;
            }
            else
            {
                SelectedHierarchy = _hierarchies.FirstOrDefault();
            }

            // This is needed when the hierarchy setter never ran, for example with an empty
            // hierarchy list where SelectedHierarchy stays null. The filtered list is then still
            // unset, and this call fills it with all wrappers, since a null level allows top
            // conditions. If the level setter already computed the same permission, the call
            // returns early.
            UpdateValueFilterConditions(false);

            // Both expressions always exist after construction, so UpdateExpression can write into
            // whichever one the chosen wrapper needs.
            if (expression is ValueConditionExpression)
            {
                ValueExpression = (ValueConditionExpression)expression;
                TopValueExpression = new TopValueConditionExpression();

                // No wrapper exists for Between or NotBetween, so such an expression leaves the
                // condition unselected.
                SelectedValueFilterCondition = _filteredValueFilterConditions.FirstOrDefault(o => o.Condition == ValueExpression.Condition);

                // Between and NotBetween hold two values that one text box cannot show; every
                // other condition shows its first value.
                if (ValueExpression.Condition != ValueFilterCondition.Between && ValueExpression.Condition != ValueFilterCondition.NotBetween)
                {
                    TextValue = ValueExpression.Values[0].ToString();
                }
            }
            else if (expression is TopValueConditionExpression)
            {
                ValueExpression = new ValueConditionExpression();
                TopValueExpression = (TopValueConditionExpression)expression;

                // Selecting a top/bottom wrapper here registers this view model as owner of the
                // level. If another view model already owns it, top wrappers were filtered out and
                // the search yields null.
                SelectedValueFilterCondition = _filteredValueFilterConditions.FirstOrDefault(o => o.TopCondition == TopValueExpression.Condition &&
                                                                                                  o.IsTop == TopValueExpression.IsTop);

                TextValue = TopValueExpression.Value.ToString();
            }
            else
            {
                ValueExpression = new ValueConditionExpression();
                TopValueExpression = new TopValueConditionExpression();
            }

            // This recomputes completeness once after the loaded text and condition are both in
            // place.
            UpdateIsComplete();
        }

        /// <summary>
        /// This holds every wrapper built from the supported conditions.
        /// _filteredValueFilterConditions is the subset currently offered.
        /// </summary>
        private IEnumerable<ValueFilterConditionWrapper> _valueFilterConditions;
        private CommonStateNotifier<IDictionary<ILevel, IValueConditionViewModel>> _topConditionViewModelsNotifier;

        /// <summary>
        /// This starts as null so that the first UpdateValueFilterConditions call never takes its
        /// early return.
        /// </summary>
        private bool? _allowTopConditions = null;

        public IMeasure Measure { get; private set; }

        public ValueConditionExpression ValueExpression { get; private set; }
        public TopValueConditionExpression TopValueExpression { get; private set; }

        private IEnumerable<IHierarchy> _hierarchies;
        private IHierarchy _selectedHierarchy;
        public IEnumerable<IHierarchy> Hierarchies
        {
            get { return _hierarchies; }
        }

        /// <summary>
        /// Changing the hierarchy rebuilds Levels and selects its first entry. When the hierarchy
        /// or its Levels is null, Levels and SelectedLevel keep their previous values.
        /// </summary>
        public IHierarchy SelectedHierarchy
        {
            get { return _selectedHierarchy; }
            set
            {
                if (_selectedHierarchy != value)
                {
                    _selectedHierarchy = value;
                    OnPropertyChanged("SelectedHierarchy");

                    if (_selectedHierarchy != null && _selectedHierarchy.Levels != null)
                    {
                        // When the hierarchy has an all member, its first level is left out of the
                        // choices; otherwise every level is offered.
                        if (_selectedHierarchy.AllMember == null)
                            Levels = _selectedHierarchy.Levels.ToList();
                        else
                            Levels = _selectedHierarchy.Levels.Skip(1).ToList();

                        // An empty level list gives a null level, which makes IsComplete false.
                        SelectedLevel = _levels.FirstOrDefault();
                    }

                    UpdateIsComplete();
                }
            }
        }

        private IEnumerable<ILevel> _levels;
        public IEnumerable<ILevel> Levels
        {
            get { return _levels; }
            private set
            {
                if (_levels != value)
                {
                    _levels = value;
                    OnPropertyChanged("Levels");
                }
            }
        }

        private ILevel _selectedLevel;
        /// <summary>
        /// The condition is cleared while _selectedLevel still holds the old level, so a top/bottom
        /// ownership entry is removed under the old key before the level changes. Top availability
        /// is then recomputed for the new level.
        /// </summary>
        public ILevel SelectedLevel
        {
            get { return _selectedLevel; }
            set
            {
                if (_selectedLevel != value)
                {
                    SelectedValueFilterCondition = null;

                    _selectedLevel = value;
                    OnPropertyChanged("SelectedLevel");

                    UpdateValueFilterConditions(true);

                    UpdateIsComplete();
                }
            }
        }


        private IEnumerable<ValueFilterConditionWrapper> _filteredValueFilterConditions;
        public IEnumerable<ValueFilterConditionWrapper> ValueFilterConditions
        {
            get { return _filteredValueFilterConditions; }
        }

        private ValueFilterConditionWrapper _selectedValueFilterCondition;
        public ValueFilterConditionWrapper SelectedValueFilterCondition
        {
            get { return _selectedValueFilterCondition; }
            set
            {
                // Ownership of the level in the shared dictionary changes only when the selection
                // crosses between a comparison and a top/bottom wrapper. Moving from Top Items to
                // Bottom Sum keeps the existing entry. With no level selected, the dictionary is
                // not touched.
                if (_selectedValueFilterCondition != value)
                {
                    var prev = _selectedValueFilterCondition;

                    _selectedValueFilterCondition = value;

                    if (SelectedLevel != null)
                    {
                        var prevIsTop = (prev != null && prev.TopCondition != null);
                        var isTop = (value != null && value.TopCondition != null);

                        // switch top/bottom => just remove from state
                        if (prevIsTop && !isTop)
                        {
                            // Notify passes this view model as sender. The handler in every other
                            // subscriber then recomputes which wrappers it offers, and this
                            // instance ignores its own notice.
                            _topConditionViewModelsNotifier.State.Remove(SelectedLevel);
                            _topConditionViewModelsNotifier.Notify(this);
                        }
                        // switch bottom/top => just add to state
                        else if (!prevIsTop && isTop)
                        {
                            _topConditionViewModelsNotifier.State.Add(SelectedLevel, this);
                            _topConditionViewModelsNotifier.Notify(this);
                        }
                    }

                    OnPropertyChanged("SelectedValueFilterCondition");

                    // Re-raising TextValue gets its error indexer asked again against the new
                    // condition. For example, 150 passes for Top Items but fails for Top Percent.
                    if (!string.IsNullOrWhiteSpace(TextValue))
                    {
                        OnPropertyChanged("TextValue");
                    }

                    UpdateIsComplete();
                }
            }
        }

        /// <summary>
        /// This parses the trimmed text with double.TryParse using the current culture. Null, blank
        /// or non-numeric text gives null, and " 12.5 " gives 12.5.
        /// </summary>
        public double? Value
        {
            get
            {
                double v;
                if (TextValue != null && double.TryParse(TextValue.Trim(), out v))
                {
                    return v;
                }
                return null;
            }
        }

        private string _textValue;
        public string TextValue
        {
            get { return _textValue; }
            set
            {
                if (_textValue != value)
                {
                    _textValue = value;
                    OnPropertyChanged("TextValue");
                    UpdateIsComplete();
                }
            }
        }

        /// <summary>
        /// A change is raised only when completeness flips.
        /// </summary>
        private bool _isComplete;
        public bool IsComplete
        {
            get { return _isComplete; }
            private set
            {
                if (_isComplete != value)
                {
                    _isComplete = value;
                    OnPropertyChanged("IsComplete");
                }
            }
        }

        /// <summary>
        /// It throws when incomplete. A comparison wrapper rewrites ValueExpression with a
        /// one-element Values list. A top/bottom wrapper rewrites TopValueExpression, including its
        /// top/bottom flag. The other expression is left unchanged.
        /// </summary>
        public void UpdateExpression()
        {
            if (!IsComplete)
            {
                throw new Exception(SR.GetString("AF_UpdateIncompleteValueVMException"));
            }

            if (SelectedValueFilterCondition.Condition != null)
            {
                ValueExpression.Level = SelectedLevel;
                ValueExpression.Measure = Measure;
                ValueExpression.Condition = SelectedValueFilterCondition.Condition.Value;
                ValueExpression.Values = new List<double> { Value.Value };
            }
            else if (SelectedValueFilterCondition.TopCondition != null && SelectedValueFilterCondition.IsTop != null)
            {
                TopValueExpression.Level = SelectedLevel;
                TopValueExpression.Measure = Measure;
                TopValueExpression.Condition = SelectedValueFilterCondition.TopCondition.Value;
                TopValueExpression.IsTop = SelectedValueFilterCondition.IsTop.Value;
                TopValueExpression.Value = Value.Value;
            }
        }

        /// <summary>
        /// The level entry is removed only if this instance owns it, so another view model's claim
        /// survives. Unsubscribing stops the notifier from calling back into this instance.
        /// </summary>
        public void Destroy()
        {
            if (SelectedLevel != null && _topConditionViewModelsNotifier.State.ContainsKey(SelectedLevel) && _topConditionViewModelsNotifier.State[SelectedLevel] == this)
            {
                _topConditionViewModelsNotifier.State.Remove(SelectedLevel);
                _topConditionViewModelsNotifier.Notify(this);
            }

            _topConditionViewModelsNotifier.OnNotify -= TopConditionViewModelsNotifierNotification;
        }

        /// <summary>
        /// No object-level error is reported; only the TextValue column is validated.
        /// </summary>
        public string Error { get { return null; } }
        public string this[string columnName]
        {
            get
            {
                if (columnName == "TextValue")
                    return ValidateValue();
                else
                    return null;
            }
        }

        /// <summary>
        /// Only notices raised by other view models matter, since this instance has already
        /// adjusted its own state before notifying.
        /// </summary>
        private void TopConditionViewModelsNotifierNotification(object sender, CommonStateNotifierEventArgs<IDictionary<ILevel, IValueConditionViewModel>> e)
        {
            if (sender != this)
                UpdateValueFilterConditions(true);
        }

        /// <summary>
        /// Top/bottom wrappers are allowed when no level is selected, when the level is unclaimed,
        /// or when this view model owns it. For example, if view model A owns level L through Top
        /// Items, view model B on L is offered only the comparison wrappers. The method returns
        /// early when the permission is unchanged, so the selection is not disturbed.
        /// </summary>
        private void UpdateValueFilterConditions(bool triggerPropertyChanged)
        {
            var prev = _allowTopConditions;

            _allowTopConditions = SelectedLevel == null ||
                                  !_topConditionViewModelsNotifier.State.ContainsKey(SelectedLevel) ||
                                   _topConditionViewModelsNotifier.State[SelectedLevel] == this;

            if (prev != null && prev.Value == _allowTopConditions.Value)
                return;
            
            if (_allowTopConditions.Value)
                _filteredValueFilterConditions = _valueFilterConditions;
            else
                _filteredValueFilterConditions = _valueFilterConditions.Where(o => o.TopCondition == null);

            // The selection is cleared before the list change is raised and restored afterwards.
            // This keeps the chosen wrapper selected once a bound list is replaced. A top wrapper
            // stays selected only while this instance owns the level and top wrappers are allowed,
            // so the restore keeps the same ownership.
            if (triggerPropertyChanged)
            {
                var tmp = _selectedValueFilterCondition;
                SelectedValueFilterCondition = null;
                OnPropertyChanged("ValueFilterConditions");
                SelectedValueFilterCondition = tmp;
            }
        }

        /// <summary>
        /// Only parseability of the text counts here; the range checks in ValidateValue do not
        /// affect completeness.
        /// </summary>
        private void UpdateIsComplete()
        {
            IsComplete = (SelectedHierarchy != null && SelectedLevel != null && SelectedValueFilterCondition != null && Value != null);
        }

        /// <summary>
        /// This returns a localized message or null. A missing condition or empty text gives null,
        /// and non-numeric text gives the number message. Items needs a value above 0, so 0 fails
        /// and 1 passes. Percent needs 0 to 100 inclusive, so 100 passes and 100.5 fails. Sum and
        /// every comparison accept any number.
        /// </summary>
        private string ValidateValue()
        {
            // in incomplete state we don't want to preocupy user with error reporting
            if (SelectedValueFilterCondition == null || string.IsNullOrEmpty(TextValue))
                return null;

            if (Value == null)
                return SR.GetString("AF_Validation_ValueMustBeNumber");

            if (SelectedValueFilterCondition.TopCondition != null)
            {
                switch (SelectedValueFilterCondition.TopCondition.Value)
                {
                    case TopValueFilterCondition.Sum:
                        {
                            break;
                        }
                    case TopValueFilterCondition.Items:
                        {
                            if (Value.Value <= 0)
                            {
                                return SR.GetString("AF_Validation_ValueMustBeGreaterThan0");
                            }
                            break;
                        }
                    case TopValueFilterCondition.Percent:
                        {
                            if (Value.Value < 0 || Value.Value > 100)
                            {
                                return SR.GetString("AF_Validation_ValueMustBeBetween0And100");
                            }
                            break;
                        }
                }
            }
            else if (SelectedValueFilterCondition.Condition != null)
            {
                switch (SelectedValueFilterCondition.Condition.Value)
                {
                    case ValueFilterCondition.Equals:
                        {
                            break;
                        }
                    case ValueFilterCondition.DoesNotEqual:
                        {
                            break;
                        }
                    case ValueFilterCondition.GreaterThan:
                        {
                            break;
                        }
                    case ValueFilterCondition.GreaterThanOrEqualTo:
                        {
                            break;
                        }
                    case ValueFilterCondition.LessThan:
                        {
                            break;
                        }
                    case ValueFilterCondition.LessThanOrEqualTo:
                        {
                            break;
                        }
                    case ValueFilterCondition.Between:
                        {
                            break;
                        }
                    case ValueFilterCondition.NotBetween:
                        {
                            break;
                        }
                }
            }

            // Any case that did not return a message falls through to here and means the value is
            // accepted.
            return null;
        }
    }


    /// <summary>
    /// Each concrete wrapper fixes a sort order, a localized display name, and either a comparison
    /// condition or a top condition with its top/bottom flag, never both.
    /// </summary>
    public abstract class ValueFilterConditionWrapper
    {
        /// <summary>
        /// Exactly one of the two conditions must be given, and isTop must be given exactly when
        /// the top condition is. Otherwise the result is null. Resolve(Equals, null, null) gives an
        /// Equals wrapper, Resolve(null, Items, null) gives null, and Resolve(Between, null, null)
        /// falls through the switch to null. Each call creates a new instance.
        /// </summary>
        public static ValueFilterConditionWrapper Resolve(ValueFilterCondition? valueCondition,
                                                          TopValueFilterCondition? topValueCondition,
                                                          bool? isTop)
        {
            if (valueCondition.HasValue == topValueCondition.HasValue ||
                topValueCondition.HasValue != isTop.HasValue)
                return null;

            if (valueCondition != null)
            {
                switch (valueCondition.Value)
                {
                    case ValueFilterCondition.Equals:
                        return new EqualsValueFilterConditionWrapper();
                    case ValueFilterCondition.DoesNotEqual:
                        return new DoesNotEqualValueFilterConditionWrapper();
                    case ValueFilterCondition.GreaterThan:
                        return new GreaterThanValueFilterConditionWrapper();
                    case ValueFilterCondition.GreaterThanOrEqualTo:
                        return new GreaterThanOrEqualToValueFilterConditionWrapper();
                    case ValueFilterCondition.LessThan:
                        return new LessThanValueFilterConditionWrapper();
                    case ValueFilterCondition.LessThanOrEqualTo:
                        return new LessThanOrEqualToValueFilterConditionWrapper();
                }
            }
            else if (topValueCondition != null && isTop != null)
            {
                switch (topValueCondition.Value)
                {
                    case TopValueFilterCondition.Items:
                        {
                            if (isTop.Value)
                                return new TopItemsValueFilterConditionWrapper();
                            else
                                return new BottomItemsValueFilterConditionWrapper();
                        }
                    case TopValueFilterCondition.Percent:
                        {
                            if (isTop.Value)
                                return new TopPercentValueFilterConditionWrapper();
                            else
                                return new BottomPercentValueFilterConditionWrapper();
                        }
                    case TopValueFilterCondition.Sum:
                        {
                            if (isTop.Value)
                                return new TopSumValueFilterConditionWrapper();
                            else
                                return new BottomSumValueFilterConditionWrapper();
                        }
                }
            }

            return null;
        }

        /// <summary>
        /// This is the sort key used by the view model constructor: 1 to 6 for top/bottom wrappers
        /// and 7 to 12 for comparisons.
        /// </summary>
        public abstract int Order { get; }
        public abstract string DisplayName { get; }
        public abstract ValueFilterCondition? Condition { get; }
        public abstract TopValueFilterCondition? TopCondition { get; }
        public abstract bool? IsTop { get; }
    }

    /// <summary>
    /// This one is listed first and pairs Items with the top flag; it is the only combination
    /// Resolve maps to it.
    /// </summary>
    public class TopItemsValueFilterConditionWrapper : ValueFilterConditionWrapper
    {
        public override int Order { get { return 1; } }
        public override string DisplayName { get { return SR.GetString("AF_TopItems"); } }
        public override ValueFilterCondition? Condition { get { return null; } }
        public override TopValueFilterCondition? TopCondition { get { return TopValueFilterCondition.Items; } }
        public override bool? IsTop { get { return true; } }
    }

    public class TopPercentValueFilterConditionWrapper : ValueFilterConditionWrapper
    {
        public override int Order { get { return 2; } }
        public override string DisplayName { get { return SR.GetString("AF_TopPercent"); } }
        public override ValueFilterCondition? Condition { get { return null; } }
        public override TopValueFilterCondition? TopCondition { get { return TopValueFilterCondition.Percent; } }
        public override bool? IsTop { get { return true; } }
    }

    public class TopSumValueFilterConditionWrapper : ValueFilterConditionWrapper
    {
        public override int Order { get { return 3; } }
        public override string DisplayName { get { return SR.GetString("AF_TopSum"); } }
        public override ValueFilterCondition? Condition { get { return null; } }
        public override TopValueFilterCondition? TopCondition { get { return TopValueFilterCondition.Sum; } }
        public override bool? IsTop { get { return true; } }
    }

    /// <summary>
    /// It shares TopCondition Items with the top wrapper and differs only in IsTop, which
    /// UpdateExpression copies into the top expression.
    /// </summary>
    public class BottomItemsValueFilterConditionWrapper : ValueFilterConditionWrapper
    {
        public override int Order { get { return 4; } }
        public override string DisplayName { get { return SR.GetString("AF_BottomItems"); } }
        public override ValueFilterCondition? Condition { get { return null; } }
        public override TopValueFilterCondition? TopCondition { get { return TopValueFilterCondition.Items; } }
        public override bool? IsTop { get { return false; } }
    }

    public class BottomPercentValueFilterConditionWrapper : ValueFilterConditionWrapper
    {
        public override int Order { get { return 5; } }
        public override string DisplayName { get { return SR.GetString("AF_BottomPercent"); } }
        public override ValueFilterCondition? Condition { get { return null; } }
        public override TopValueFilterCondition? TopCondition { get { return TopValueFilterCondition.Percent; } }
        public override bool? IsTop { get { return false; } }
    }

    public class BottomSumValueFilterConditionWrapper : ValueFilterConditionWrapper
    {
        public override int Order { get { return 6; } }
        public override string DisplayName { get { return SR.GetString("AF_BottomSum"); } }
        public override ValueFilterCondition? Condition { get { return null; } }
        public override TopValueFilterCondition? TopCondition { get { return TopValueFilterCondition.Sum; } }
        public override bool? IsTop { get { return false; } }
    }

    /// <summary>
    /// This is the first of the comparison wrappers. They carry a Condition but no TopCondition or
    /// IsTop, so UpdateExpression writes them into ValueExpression.
    /// </summary>
    public class EqualsValueFilterConditionWrapper : ValueFilterConditionWrapper
    {
        public override int Order { get { return 7; } }
        public override string DisplayName { get { return SR.GetString("AF_Equals"); } }
        public override ValueFilterCondition? Condition { get { return ValueFilterCondition.Equals; } }
        public override TopValueFilterCondition? TopCondition { get { return null; } }
        public override bool? IsTop { get { return null; } }
    }

    public class DoesNotEqualValueFilterConditionWrapper : ValueFilterConditionWrapper
    {
        public override int Order { get { return 8; } }
        public override string DisplayName { get { return SR.GetString("AF_DoesNotEqual"); } }
        public override ValueFilterCondition? Condition { get { return ValueFilterCondition.DoesNotEqual; } }
        public override TopValueFilterCondition? TopCondition { get { return null; } }
        public override bool? IsTop { get { return null; } }
    }

    public class GreaterThanValueFilterConditionWrapper : ValueFilterConditionWrapper
    {
        public override int Order { get { return 9; } }
        public override string DisplayName { get { return SR.GetString("AF_GreaterThan"); } }
        public override ValueFilterCondition? Condition { get { return ValueFilterCondition.GreaterThan; } }
        public override TopValueFilterCondition? TopCondition { get { return null; } }
        public override bool? IsTop { get { return null; } }
    }

    public class GreaterThanOrEqualToValueFilterConditionWrapper : ValueFilterConditionWrapper
    {
        public override int Order { get { return 10; } }
        public override string DisplayName { get { return SR.GetString("AF_GreaterThanOrEqualTo"); } }
        public override ValueFilterCondition? Condition { get { return ValueFilterCondition.GreaterThanOrEqualTo; } }
        public override TopValueFilterCondition? TopCondition { get { return null; } }
        public override bool? IsTop { get { return null; } }
    }

    public class LessThanValueFilterConditionWrapper : ValueFilterConditionWrapper
    {
        public override int Order { get { return 11; } }
        public override string DisplayName { get { return SR.GetString("AF_LessThan"); } }
        public override ValueFilterCondition? Condition { get { return ValueFilterCondition.LessThan; } }
        public override TopValueFilterCondition? TopCondition { get { return null; } }
        public override bool? IsTop { get { return null; } }
    }

    /// <summary>
    /// With Order 12, this wrapper sorts last among the offered conditions.
    /// </summary>
    public class LessThanOrEqualToValueFilterConditionWrapper : ValueFilterConditionWrapper
    {
        public override int Order { get { return 12; } }
        public override string DisplayName { get { return SR.GetString("AF_LessThanOrEqualTo"); } }
        public override ValueFilterCondition? Condition { get { return ValueFilterCondition.LessThanOrEqualTo; } }
        public override TopValueFilterCondition? TopCondition { get { return null; } }
        public override bool? IsTop { get { return null; } }
    }
}
