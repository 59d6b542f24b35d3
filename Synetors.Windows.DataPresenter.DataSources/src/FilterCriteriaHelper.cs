/*
 * Turns grid filter criteria into filter expressions for a virtual data source.
 * ProcessFilterCriteria wraps each criteria tuple's ConditionGroup in a ConditionGroupProxy.
 * ApplyFilterCriteriaToUnderlyingDataSource then lets each proxy fold its expressions into one
 * shared expression through EmitFilterExpressions, and that expression replaces the data source's
 * filter list. The other static methods are building blocks: value conversion, complementing, date
 * equality and ranges, the relative-date, month and quarter special operands, And/Or joining and
 * comparison-operator mapping.
 */
using System;
using System.Collections.Generic;
using Synetors.Windows.Controls;
using Synetors.Controls.DataSource;
using System.Collections;
using Synetors.Windows.DataSources;
using Synetors.Windows.Internal;

namespace Synetors.Windows.DataPresenter.DataSources
{
    internal class FilterCriteriaHelper
    {

        /// <summary>
        /// The first proxy is passed no previous operator, so it starts the combined expression;
        /// each later proxy is joined to what came before with logicalOperator. Example: proxies A
        /// and B, each holding one expression, with Or, give A Or B.
        /// </summary>
        private static void ApplyFilterCriteriaToUnderlyingDataSource(List<ConditionGroupProxy> conditionGroupProxies,
            VirtualDataSource virtualDataSource, LogicalOperator logicalOperator)
        {
            
            FilterFactory f = new FilterFactory();

            // Create a filter expression to represent all of the condition group proxies
            FilterExpression filterExpression = null;
            for (int i = 0; i < conditionGroupProxies.Count; i++)
            {
                ConditionGroupProxy conditionGroupProxy = conditionGroupProxies[i];
                // ref lets each proxy extend the accumulated expression in place, so the order of
                // the list decides how the operands nest.
                conditionGroupProxy.EmitFilterExpressions(f, ref filterExpression, i == 0 ? null : (LogicalOperator?)logicalOperator);
            }

            // The list is cleared even when nothing was emitted, so empty criteria remove every
            // filter already on the data source.
            virtualDataSource.FilterExpressions.Clear();

            // Add the combined expression to the filter expressions of the underlying data source
            if (filterExpression != null)
                virtualDataSource.FilterExpressions.Add(filterExpression);
        }

        // returns whether or not the consumer will still be responsible for applying some type of text based filtering
        internal static bool ProcessFilterCriteria(IAsyncPagingDataSource asyncPagingDataSource,
            VirtualDataSource virtualDataSource,
            IEnumerable<Tuple<string, Type, ConditionGroup>> filterCriteria,
            LogicalOperator overallLogicalOperator)
        {
            
            // One proxy is made per criteria tuple, in enumeration order, and that order carries
            // through to how they are combined.
            System.Collections.Generic.List<ConditionGroupProxy> allConditionGroups = new System.Collections.Generic.List<ConditionGroupProxy>();

            foreach (Tuple<string, Type, ConditionGroup> crit in filterCriteria)
            {
                ConditionGroup conditionGroup = crit.Item3;

                // The tuple's string and Type items and the paging data source go to the group's
                // own proxy factory.
                allConditionGroups.Add(conditionGroup.CreateConditionGroupProxy(crit.Item1, crit.Item2, asyncPagingDataSource));
            }

            //All of the criteria are applied as expressions on the underlying data source.
            ApplyFilterCriteriaToUnderlyingDataSource(allConditionGroups, 
                virtualDataSource, overallLogicalOperator);

            // Every criterion has already been pushed to the data source as an expression, so the
            // result is false in all cases.
            return false;
        }
     
        /// <summary>
        /// convertedValue is reset to null first. A known target type goes through the matching
        /// Convert call and returns true; an unlisted type passes the value through unchanged and
        /// returns false. Any exception returns false and leaves convertedValue null. Example: "12"
        /// to int gives 12 and true, while 300 to byte overflows and gives null and false.
        /// </summary>
        internal static bool ConvertComparisonConditionValue(object value, Type toType, ref object convertedValue)
        {
            convertedValue = null;

            try
            {
                if (toType == typeof(Int16))
                    convertedValue = Convert.ToInt16(value);
                else if (toType == typeof(Int32))
                    convertedValue = Convert.ToInt32(value);
                else if (toType == typeof(Int64))
                    convertedValue = Convert.ToInt64(value);
                else if (toType == typeof(UInt16))
                    convertedValue = Convert.ToUInt16(value);
                else if (toType == typeof(UInt32))
                    convertedValue = Convert.ToUInt32(value);
                else if (toType == typeof(UInt64))
                    convertedValue = Convert.ToUInt64(value);
                else if (toType == typeof(Boolean) || toType == typeof(bool))
                    convertedValue = Convert.ToBoolean(value);
                else if (toType == typeof(Byte) || toType == typeof(byte))
                    convertedValue = Convert.ToByte(value);
                else if (toType == typeof(Char) || toType == typeof(char))
                    convertedValue = Convert.ToChar(value);
                else if (toType == typeof(DateTime))
                    convertedValue = Convert.ToDateTime(value);
                else if (toType == typeof(DateTimeOffset))
                    convertedValue = new DateTimeOffset(Convert.ToDateTime(value));
                else if (toType == typeof(Decimal) || toType == typeof(decimal))
                    convertedValue = Convert.ToDecimal(value);
                else if (toType == typeof(Double) || toType == typeof(double))
                    convertedValue = Convert.ToDouble(value);
                else if (toType == typeof(SByte) || toType == typeof(sbyte))
                    convertedValue = Convert.ToSByte(value);
                else if (toType == typeof(float))
                    convertedValue = Convert.ToSingle(value);
                else if (toType == typeof(string) || toType == typeof(string))
                    convertedValue = Convert.ToString(value);
                else // do nothing
                {
                    // Unlisted types keep the original value, so a caller can still use it even
                    // though the result is false.
                    convertedValue = value;
                    return false;
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }

        }

        /// <summary>
        /// The complement is written as expression == false rather than a not operator; when no
        /// complement is wanted, the same instance comes back.
        /// </summary>
        internal static FilterExpression CreateComplementExpression(bool shouldCreateComplement, FilterExpression expression)
        {
            if (!shouldCreateComplement)
            {
                    return expression;
            }
            return expression.IsEqualTo(false);
        }

        /// <summary>
        /// Month, day and year are compared separately, so any time of day on the field still
        /// matches. The group keeps the three conditions together when the result is joined with
        /// others.
        /// </summary>
        internal static FilterExpression CreateDateEqualsExpression(string fieldName, DateTime date)
        {
            return FilterFactory.Build(f => 
            {
                return f.Group(
                    f.Property(fieldName).Month().IsEqualTo(date.Month).And(
                    f.Property(fieldName).Day().IsEqualTo(date.Day).And(
                    f.Property(fieldName).Year().IsEqualTo(date.Year))));                    
            });
        }

        /// <summary>
        /// Both bounds are inclusive, and the pair is grouped so it acts as one operand when joined
        /// with other expressions.
        /// </summary>
        internal static FilterExpression CreateDateInRangeExpression(string fieldName, DateTime date, DateTime dateRangeStart, DateTime dateRangEnd)
        {
            return FilterFactory.Build(f =>
            {
                return f.Group(
                    f.Property(fieldName).IsGreaterThanOrEqualTo(dateRangeStart).And(
                    f.Property(fieldName).IsLessThanOrEqualTo(dateRangEnd)));
            });                
        }

        /// <summary>
        /// Only And gives an And node; every other operator value produces Or.
        /// </summary>
        internal static FilterExpression CreateExpressionWithLogicalOperator(LogicalOperator logicalOperator, FilterExpression left, FilterExpression right, FilterFactory factory)
        {

            if (logicalOperator == LogicalOperator.And)
            {
                return factory.And(left, right);
            }
            else
            {
                return factory.Or(left, right);
            }
        }

        /// <summary>
        /// Only relative-date, month and quarter operands yield an expression; any other operand
        /// returns null. The complement is applied only to an expression that was actually built.
        /// </summary>
        internal static FilterExpression CreateExpressionForSpecialFilterOperand(SpecialFilterOperandBase specialFilterOperand, 
            string fieldName, Type fieldType, bool shouldComplement)
        {            
            FilterExpression filterExpression = null;

            SpecialFilterOperandFactory.RelativeDateOperand relativeDate = specialFilterOperand as SpecialFilterOperandFactory.RelativeDateOperand;

            if (relativeDate != null)
            {
                // as an optimization, we will now cache the values of the start & end,
                // we will still call the GetRelativeDate() function which will rais
                // an event; but now we can discard the value, since we will be using
                // our cached values
                relativeDate.GetRelativeDate();

                Tuple<DateTime, DateTime> cachedStartAndEndDates = relativeDate.GetCachedStartAndEndDates();

                DateTime dateRangeBegin = cachedStartAndEndDates.Item1.Date;
                // The start is moved to midnight. The end is moved to midnight and then 23:59:59 is
                // added, so it lands on the last second of that day.
                // Example: a start at 14:00 on one day and an end at midnight two days later cover
                // midnight of the first day through 23:59:59 of the third.
                DateTime dateRangeEnd = cachedStartAndEndDates.Item2.Date.AddHours(23).AddMinutes(59).AddSeconds(59);

                // The range built above is passed as the inclusive bounds of the field comparison.
                filterExpression = CreateDateInRangeExpression(fieldName, DateTime.Now, dateRangeBegin, dateRangeEnd);
            }
            else if (specialFilterOperand is SpecialFilterOperandFactory.MonthOperand)
            {
                SpecialFilterOperandFactory.MonthOperand month = specialFilterOperand as SpecialFilterOperandFactory.MonthOperand;

                if (month != null)
                {
                    filterExpression = FilterFactory.Build(f =>
                    {
                        return f.Property(fieldName).Month().IsEqualTo(month.GetMonth());
                    });                    
                }
            }
            else if (specialFilterOperand is SpecialFilterOperandFactory.QuarterOperand)
            {
                SpecialFilterOperandFactory.QuarterOperand quarter = specialFilterOperand as SpecialFilterOperandFactory.QuarterOperand;

                if (quarter != null)
                {
                    filterExpression = FilterFactory.Build(f =>
                    {
                        // The month number is divided by 3 and rounded up to get the quarter.
                        // Example: May is 5, and 5 / 3 ≈ 1.67 rounds up to 2; March gives exactly
                        // 1. This holds as long as the division keeps the fraction.
                        return f.Group(f.Property(fieldName).Month().DividedBy(3)).Ceiling().IsEqualTo(quarter.GetQuarter());
                    });
                }
            }

            // Unrecognized operands reach here with null and are returned as null.
            if (null != filterExpression)
            {
                filterExpression = CreateComplementExpression(shouldComplement, filterExpression);
            }

            return filterExpression;

        }

        /// <summary>
        /// The six comparison operators map one-to-one. Any other ComparisonOperator value returns
        /// null, so callers must deal with an operator that has no data source equivalent.
        /// </summary>
        internal static FilterExpressionOperatorType? GetDataSourceExpressionOperatorFromComparisonOperator(ComparisonOperator comparisonOperator)
        {
            switch (comparisonOperator)
            {
                case ComparisonOperator.Equals:
                    return FilterExpressionOperatorType.Equals;

                case ComparisonOperator.NotEquals:
                    return FilterExpressionOperatorType.NotEquals;

                case ComparisonOperator.GreaterThan:
                    return FilterExpressionOperatorType.GreaterThan;

                case ComparisonOperator.LessThan:
                    return FilterExpressionOperatorType.LessThan;

                case ComparisonOperator.GreaterThanOrEqualsTo:
                    return FilterExpressionOperatorType.GreaterThanOrEquals;

                case ComparisonOperator.LessThanOrEqualsTo:
                    return FilterExpressionOperatorType.LessThanOrEquals;
            }

            return null;
        }
    }
}
