using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.ComponentModel;

namespace Synetors.Controls.Editors 
{
    /// <summary>
    /// Defines the edit and read-only templates to use for a property item.
    /// <seealso cref="PropertyGridEditorDefinition"/>
    /// </summary>
    public class PropertyGridEditorDefinition
    {
        #region Public Properties

        #region ReadOnlyTemplate

        /// <summary>
        /// Gets or sets the template that is used to render properties with the specified target type when the PropertyGridProperty
        /// is not in edit mode. The DataContext for this template will be the PropertyGridItem being rendered.
        /// </summary>
        public DataTemplate ReadOnlyTemplate { get; set; }

        #endregion //ReadOnlyTemplate

        #region EditTemplate

        /// <summary>
        /// Gets or sets the template that is used to render properties with the specified target type when the PropertyGridProperty
        /// is in edit mode. The DataContext for this template will be the PropertyGridItem being rendered.
        /// </summary>
        public DataTemplate EditTemplate { get; set; }

        #endregion //EditTemplate

        #region Category

        /// <summary>
        /// Gets or sets the category or the name of the config group of the properties for which 
        /// the template(s) in this definition will be rendered
        /// </summary>
        /// <remarks>
        /// <para class="note"><b>Note:</b> A category must be specified if neither TargetType nor TargetProperties are specified. If
        /// the category is not specified, the templates in this definition will be used to display properties with a matching type.</para>
        /// </remarks>
        public string Category { get; set; }

        #endregion //Category

        #region TargetType

        /// <summary>
        /// Gets or sets the type of the properties for which the templates in this definition will be rendered.
        /// </summary>
        /// <remarks>
        /// <para class="note"><b>Note:</b> A target type must be specified if neither Category nor TargetProperties are specified.</para>
        /// </remarks>
        public System.Type TargetType { get; set; }

        #endregion //TargetType

        #region TargetProperties

        /// <summary>
        /// Initialized to an empty list. The setter still accepts null, so readers cannot assume it
        /// is non-null.
        /// </summary>
        private List<string> _targetProperties = new List<string>();

        /// <summary>
        /// Gets or sets the collection of property names for which the 
        /// templates in this definition will be rendered. 
        /// </summary>
        /// <remarks>
        /// <para class="note"><b>Note:</b> Target properties must be specified if neither TargetType nor Category are specified.</para>
        /// </remarks>
        public List<string> TargetProperties
        {
            get { return _targetProperties; }
            set { _targetProperties = value; }
        }

        #endregion //TargetProperties

        #endregion //Public Properties
    }

    /// <summary>
    /// Contains methods to directly compare the value of a specified <see cref="PropertyGridProperty"/> against the operand value selected by the <see cref="OperandSource"/>.
    /// </summary>
    public class PropertyGridComparisonCondition : Synetors.Windows.Controls.ComparisonCondition
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyGridComparisonCondition"/> class.
        /// </summary>
        public PropertyGridComparisonCondition()
        {
            // All PropertyGrid condition types default to matching against the property name,
            // unless OperandSource is set.
            this.OperandSource = PropertyGridFilterOperandSource.PropertyName;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyGridComparisonCondition"/> class using the specified comparison operator and comparison value.
        /// </summary>
        /// <param name="comparisonOperator">The <see cref="ComparisonOperator"/> to be used in the comparison condition evaluation.</param>
        /// <param name="value">The value to use when evaluating the comparison condition.</param>
        public PropertyGridComparisonCondition(Synetors.Windows.Controls.ComparisonOperator comparisonOperator, object value)
            : base(comparisonOperator, value)
        {
            this.OperandSource = PropertyGridFilterOperandSource.PropertyName;
        }

        /// <summary>
        /// Same as the two-argument constructor, with display text passed through to the base
        /// condition.
        /// </summary>
        public PropertyGridComparisonCondition(Synetors.Windows.Controls.ComparisonOperator comparisonOperator, object value, string displayText)
            : base(comparisonOperator, value, displayText)
        {
            this.OperandSource = PropertyGridFilterOperandSource.PropertyName;
        }

        /// <summary>
        /// Gets or sets the <see cref="PropertyGridFilterOperandSource">operand source</see> of the comparison condition.
        /// </summary>
        public PropertyGridFilterOperandSource OperandSource { get; set; }
    }

    /// <summary>
    /// Contains methods to compare the inverse of the value specified by a <see cref="SourceCondition"/> to the the operand value in the form of a <see cref="PropertyGridFilterOperandSource"/>.
    /// </summary>
    public class PropertyGridComplementCondition : Synetors.Windows.Controls.ComplementCondition
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyGridComplementCondition"/> class.
        /// </summary>
        public PropertyGridComplementCondition()
        {
            this.OperandSource = PropertyGridFilterOperandSource.PropertyName;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyGridComplementCondition"/> class with the specified source condition.
        /// </summary>
        /// <param name="sourceCondition">The source condition to be used for the <see cref="ComplementCondition"/>.</param>
        public PropertyGridComplementCondition(Synetors.Windows.Controls.ICondition sourceCondition)
            : base(sourceCondition)
        {
            this.OperandSource = PropertyGridFilterOperandSource.PropertyName;
        }

        /// <summary>
        /// Gets or sets the <see cref="PropertyGridFilterOperandSource">operand source</see> of the comparison condition.
        /// </summary>
        public PropertyGridFilterOperandSource OperandSource { get; set; }
    }

    /// <summary>
    /// Represents a collection of conditions that are composed together using a logical operator.
    /// </summary>
    public class PropertyGridConditionGroup : Synetors.Windows.Controls.ConditionGroup
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyGridConditionGroup"/> class.
        /// </summary>
        public PropertyGridConditionGroup()
        {
            this.OperandSource = PropertyGridFilterOperandSource.PropertyName;
        }

        /// <summary>
        /// Gets or sets the <see cref="PropertyGridFilterOperandSource">operand source</see> of the comparison condition.
        /// </summary>
        public PropertyGridFilterOperandSource OperandSource { get; set; }
    }
        
    #region ItemFilterConditionEvaluator
    /// <summary>
    /// Evaluates filter conditions against a single item. Each nested condition or group can switch
    /// which item field is compared, and a stack carries that choice down the tree.
    /// </summary>
    internal class ItemFilterConditionEvaluator
    {
        private PropertyGridItem _item;
        private Stack<PropertyGridFilterOperandSource> _operandSource;
        /// <summary>
        /// One context is shared by every evaluation. It forces case-insensitive, string-typed
        /// comparison.
        /// </summary>
        private ItemEvaluationContext _itemEvaluationContext;

        internal ItemFilterConditionEvaluator(PropertyGridItem item)
        {
            _item = item;
            _itemEvaluationContext = new ItemEvaluationContext();
        }

        internal bool EvaluateFilterCondition(Synetors.Windows.Controls.ICondition filterCondition)
        {
            // A null filter matches everything.
            if (filterCondition == null)
    			return true;

            // The stack is rebuilt on every call, seeded with PropertyName as the outermost
            // default. Conditions that are not PropertyGrid types inherit the operand source of
            // the enclosing group.
            _operandSource = new Stack<PropertyGridFilterOperandSource>(3);
            _operandSource.Push(PropertyGridFilterOperandSource.PropertyName);
            bool isMatch = true;
            var conditionGroup = filterCondition as Synetors.Windows.Controls.ConditionGroup;
            if (conditionGroup != null)
    		{
    			isMatch = this.EvaluateConditionGroup(conditionGroup);
    		}
    		else
    		{
    			isMatch = this.EvaluateCondition(filterCondition);
    		}
            // Each Push has a matching Pop, so the stack returns to its seed before it is
            // discarded.
            _operandSource.Pop();
    		return isMatch;       
        }

        private bool EvaluateCondition(Synetors.Windows.Controls.ICondition condition)
		{
    		this._operandSource.Push(GetOperandSource(condition, _operandSource.Peek()));
            bool isMatch = true;
		    object valueToMatch;
            // If the item has no value for the chosen source, the condition counts as a match. For
            // example, a PropertyName test on a category item always passes.
            bool success = TryGetValueToMatch(_item, this._operandSource.Peek(), out valueToMatch);
            if (success)
            {
			    isMatch = condition.IsMatch(valueToMatch, _itemEvaluationContext);
            }
            this._operandSource.Pop();
            return isMatch;
		}

		private bool EvaluateConditionGroup(Synetors.Windows.Controls.ConditionGroup conditionGroup)
		{
    		this._operandSource.Push(GetOperandSource(conditionGroup, _operandSource.Peek()));
            // An Or group starts false and an And group starts true. An empty group therefore
            // matches only when its operator is not Or.
            bool isMatch = conditionGroup.LogicalOperator == Synetors.Windows.Controls.LogicalOperator.Or ? false : true;
            bool eval = false;
    		var subGroup = conditionGroup;
    		foreach (Synetors.Windows.Controls.ICondition condition in conditionGroup)
    		{
        		subGroup = condition as Synetors.Windows.Controls.ConditionGroup;
        		if (subGroup != null)
        		{
            		eval = this.EvaluateConditionGroup(subGroup);
        		}
        		else
        		{
            		eval = this.EvaluateCondition(condition);
        		}

        		// Short-circuits: an Or group stops at the first match, and any other operator
        		// stops at the first miss.
        		if (conditionGroup.LogicalOperator == Synetors.Windows.Controls.LogicalOperator.Or)
        		{
            		if (eval)
            		{
                		isMatch = true;
                		break;
            		}
            		continue;
        		}

        		if (!eval)
        		{
            		isMatch = false;
            		break;
        		}
    		}
            // Popped after a break too, which keeps the stack balanced for the caller.
            this._operandSource.Pop();
    		return isMatch;
		}

        /// <summary>
        /// Plain library conditions carry no operand source, so they fall back to the enclosing
        /// value.
        /// </summary>
        PropertyGridFilterOperandSource GetOperandSource(Synetors.Windows.Controls.ICondition condition, PropertyGridFilterOperandSource defaultValue)
        {
            var propGridCompare = condition as PropertyGridComparisonCondition;
            if (propGridCompare != null)
            {
                return propGridCompare.OperandSource;
            }

            var propGridComplement = condition as PropertyGridComplementCondition;
            if (propGridComplement != null)
            {
                return propGridComplement.OperandSource;
            }

            var propGridConditionGroup = condition as PropertyGridConditionGroup;
            if (propGridConditionGroup != null)
            {
                return propGridConditionGroup.OperandSource;
            }

            return defaultValue;
        }

        bool TryGetValueToMatch(PropertyGridItem item, PropertyGridFilterOperandSource operandSource, out object valueToMatch)
        {
            valueToMatch = null;
            switch (operandSource)
            {
                // Category items match by their own DisplayName. Property items match by the
                // category they belong to.
                case PropertyGridFilterOperandSource.CategoryName:
                    var propertyItem = item as PropertyGridPropertyItem;
                    if (propertyItem != null)
                        valueToMatch = propertyItem.CategoryName;
                    else
                        valueToMatch = item.DisplayName;

                    return true;
                case PropertyGridFilterOperandSource.Description:
                    valueToMatch = item.Description;
                    return true;
                case PropertyGridFilterOperandSource.DisplayName:
                    valueToMatch = item.DisplayName;
                    return true;
                case PropertyGridFilterOperandSource.PropertyName:
                    {
                        // Reuses the variable declared in the CategoryName case, which is legal
                        // because all switch sections share one scope.
                        propertyItem = item as PropertyGridPropertyItem;
                        if (propertyItem != null)
                        {
                            valueToMatch = propertyItem.PropertyName;
                            return true;
                        }
                    }
                    // Category items have no property name. Returning false makes the condition
                    // count as a match rather than a miss.
                    break;
            }

            return false;
        }
    }
    #endregion //ItemFilterConditionEvaluator

    #region ItemEvaluationContext
    /// <summary>
    /// Evaluation context with no value-list support. It tells the conditions to compare
    /// case-insensitively as strings.
    /// </summary>
    internal class ItemEvaluationContext : Synetors.Windows.Controls.ConditionEvaluationContext
    {
        public override System.Collections.Generic.IEnumerable<Synetors.Windows.Controls.ValueEntry> AllValues
        {
            get
            {
                // Not supported
                return null;
            }
        }

        public override Synetors.Windows.Controls.ValueEntry CurrentValue
        {
            get
            {
                // Not supported
                return null;
            }
        }

        public override bool IgnoreCase
        {
            get
            {
                return true;
            }
        }

        public override System.Type PreferredComparisonDataType
        {
            get
            {
                return typeof(string);
            }
        }
    }    
    #endregion //ItemEvaluationContext
}
