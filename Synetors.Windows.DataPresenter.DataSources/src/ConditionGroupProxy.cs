using System.Collections.Generic;
using Synetors.Windows.Controls;
using Synetors.Controls.DataSource;

namespace Synetors.Windows.DataPresenter.DataSources
{
    internal class ConditionGroupProxy
    {
        // Represents the "ConditionGroup" proxy.
        // A ConditionGroup is used to group condition paths
        // The individual top level condition paths are grouped
        // together by AND operands; but any number of individual
        // paths can be nested within a group by which condition
        // paths are OR'ed together

        // Expression Group for outer filter between condition group proxies
        // each condition group can then be either a flat list of expressions
        // or broken down further by nested condition groups

        // List<FilterExpressions>
        // + List<ConditionGroupProxies>
        //      + list<FilterExpressions>
        //      + List<ConditionGroupProxies>


        List<FilterExpression> _filterExpressions;
        List<ConditionGroupProxy> _nestedConditionGroups;

        LogicalOperator _logicalOperator;

        internal ConditionGroupProxy(LogicalOperator logicalOperator)
        {
            this._logicalOperator = logicalOperator;            
        }

        internal List<FilterExpression> FilterExpressions
        {
            get
            {
                if (this._filterExpressions == null)
                {
                    this._filterExpressions = new List<FilterExpression>();
                }
                return this._filterExpressions;

            }

        }

        internal LogicalOperator LogicalOperator
        {
            get
            {
                return this._logicalOperator;
            }
        }

        internal List<ConditionGroupProxy> NestedConditionGroups
        {
            get
            {
                if (this._nestedConditionGroups == null)
                {
                    this._nestedConditionGroups = new List<ConditionGroupProxy>();
                }

                return this._nestedConditionGroups;
            }
        }

        /// <summary>
        /// Appends this group's expressions, then each nested group's, onto filterExpression, which
        /// is shared across all groups and built left to right. previousLogicalOperator joins this
        /// group to what came before. It is used at most once and only if something precedes it;
        /// after that, this group's own operator joins the rest.
        /// </summary>
        internal void EmitFilterExpressions(FilterFactory factory, ref FilterExpression filterExpression, LogicalOperator? previousLogicalOperator)
        {
            List<FilterExpression> listOfExpressions = this.FilterExpressions;
            int cListOfExpressions = listOfExpressions.Count;

            FilterExpression nestedExpression = null;
            // Nothing to join when no earlier group emitted an expression, in which case the first
            // emitted part becomes the whole expression.
            bool applyPreviousLogicalOperator = previousLogicalOperator.HasValue && filterExpression != null;

            // Loop through the list of expressions and combine them into a single expression
            for (int i = 0; i < cListOfExpressions; i++)
            {
                FilterExpression expression = listOfExpressions[i];

                // A single expression is used as it is, without grouping.
                if (cListOfExpressions == 1)
                {
                    nestedExpression = expression;
                    continue;
                }

                // when there are multiple filter expressions in the list
                // we need to combine them together using the AND/OR (whichever is appropriate)

                if (i < (cListOfExpressions - 1))
                {
                    // Expressions are consumed two at a time. With A, B, C, D this gives ((A op B)
                    // op C) op D. An odd last one, such as E in A to E, is joined on its own in
                    // the else branch.
                    if (nestedExpression == null)
                    {
                        nestedExpression = FilterCriteriaHelper.CreateExpressionWithLogicalOperator(this.LogicalOperator, expression, listOfExpressions[i + 1], factory);
                    }
                    else
                    {
                        nestedExpression = FilterCriteriaHelper.CreateExpressionWithLogicalOperator(this.LogicalOperator, nestedExpression, expression, factory);
                        nestedExpression = FilterCriteriaHelper.CreateExpressionWithLogicalOperator(this.LogicalOperator, nestedExpression, listOfExpressions[i + 1], factory);
                    }

                    i++;
                }

                // in the case where the list has an odd number of filter experssions
                // we need to account for the last expression as well; which is not part
                // of the pair at the end of the list
                else
                {
                    nestedExpression = FilterCriteriaHelper.CreateExpressionWithLogicalOperator(this.LogicalOperator, nestedExpression, expression, factory);
                }
            }

            // any time these is more than one expression we wrap the whole group in parenthesis
            // and then write it to the outer
            if (cListOfExpressions > 1)
            {
                // The parentheses keep this group's operator from mixing with the operator that
                // joins it to the outer expression.
                nestedExpression = factory.Group(nestedExpression);
            }

            if (nestedExpression != null)
            {
                if (filterExpression == null)
                {
                    filterExpression = nestedExpression;
                }
                else if (applyPreviousLogicalOperator)
                {
                    // The preceding operator is spent here, so the nested groups below use this
                    // group's operator.
                    filterExpression = FilterCriteriaHelper.CreateExpressionWithLogicalOperator(previousLogicalOperator.Value, filterExpression, nestedExpression, factory);
                    applyPreviousLogicalOperator = false;
                }
                else
                {
                    // Reached when no joining operator was passed in although earlier groups have
                    // already emitted an expression.
                    filterExpression = FilterCriteriaHelper.CreateExpressionWithLogicalOperator(this.LogicalOperator, filterExpression, nestedExpression, factory);
                }
            }


            // Now we deal with the list of nested condition groups
            List<ConditionGroupProxy> listOfConditionGroups = this.NestedConditionGroups;
            int cListOfConditionGroups = listOfConditionGroups.Count;
            for (int i = 0; i < cListOfConditionGroups; i++)
            {
                // The first nested group inherits the preceding operator only if this group
                // emitted nothing itself; the others use this group's operator.
                LogicalOperator logicalOperator = i == 0 && applyPreviousLogicalOperator ? previousLogicalOperator.Value : this.LogicalOperator;

                if (applyPreviousLogicalOperator && i == 0)
                {
                    logicalOperator = previousLogicalOperator.Value;
                    applyPreviousLogicalOperator = false;
                }

                // Passing a value means the nested group joins with it whenever something has
                // already been emitted.
                listOfConditionGroups[i].EmitFilterExpressions(factory, ref filterExpression, logicalOperator);
            }
        }
    }
}
