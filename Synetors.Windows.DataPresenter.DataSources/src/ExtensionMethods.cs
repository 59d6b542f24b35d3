/*
 * Translates a ConditionGroup filter tree into a ConditionGroupProxy of data-source filter
 * expressions for one field, recursing into nested groups so the proxy keeps the same nesting and
 * each level's logical operator. Each leaf comparison is first unwrapped from a
 * ComplementCondition if needed, then routed one of three ways. Special operands go through
 * FilterCriteriaHelper when the async paging source reports support for them. Operators with a
 * direct data-source equivalent become an OperationFilterExpression with a converted value. The
 * remaining string operators are built with FilterFactory. A condition that fits none of these
 * paths adds nothing to the proxy.
 */
using System;
using Synetors.Windows.Controls;
using Synetors.Windows.DataSources;

namespace Synetors.Windows.DataPresenter.DataSources
{
	internal static class ExtensionMethods
	{
		/// <summary>
		/// Builds a new proxy and only reads the source group. The same fieldName, fieldType and
		/// data source are passed down on recursion, so every leaf at every depth is filtered
		/// against the one field.
		/// </summary>
		internal static ConditionGroupProxy CreateConditionGroupProxy(
			this ConditionGroup conditionGroup, string fieldName, Type fieldType, IAsyncPagingDataSource asyncPagingDataSource)
		{
			var cg = new ConditionGroupProxy(conditionGroup.LogicalOperator);

			foreach (var c in conditionGroup)
			{
				var conditionGroupCondition = c as ConditionGroup;
				if (conditionGroupCondition != null)
				{
					// Recursion keeps the tree's shape: a group (A Or (B And C)) yields a proxy
					// with A in FilterExpressions and a nested proxy, using And, that holds B and
					// C.
					cg.NestedConditionGroups.Add(conditionGroupCondition.CreateConditionGroupProxy(fieldName, fieldType, asyncPagingDataSource));
				}
				else
				{
					var comparisonCondition = c as ComparisonCondition;
					var complementCondition = c as ComplementCondition;
					var shouldComplement = false;
					// A complement wrapping a comparison is flattened. The inner comparison is
					// processed as usual, and shouldComplement asks the helpers to negate whatever
					// expression it produces.
					if (complementCondition != null && complementCondition.SourceCondition is ComparisonCondition)
					{
						comparisonCondition = complementCondition.SourceCondition as ComparisonCondition;
						shouldComplement = true;
					}

					if (comparisonCondition != null)
					{
						var specialValue = comparisonCondition.Value as SpecialFilterOperandBase;
						if (specialValue != null)
						{
							// An unsupported special operand adds no expression. So does a
							// supported one for which the helper returns null.
							if (asyncPagingDataSource.GetIsSpecialFilterOperandSupported(specialValue))
							{
								var generatedCondition = FilterCriteriaHelper.CreateExpressionForSpecialFilterOperand(specialValue, fieldName, fieldType, shouldComplement);
								if (generatedCondition != null)
								{
									cg.FilterExpressions.Add(generatedCondition);
								}
							}
						}
						else
						{
							var dataSourceOperator = FilterCriteriaHelper.GetDataSourceExpressionOperatorFromComparisonOperator(comparisonCondition.Operator);
							if (dataSourceOperator.HasValue)
							{
								object convertedValue = null;
								// convertedValue is filled through the ref argument. If the value
								// cannot be converted to fieldType, the condition is dropped.
								if (FilterCriteriaHelper.ConvertComparisonConditionValue(comparisonCondition.Value, fieldType, ref convertedValue))
								{
									if (dataSourceOperator.Value == Synetors.Controls.DataSource.FilterExpressionOperatorType.Equal && fieldType == typeof(DateTime))
									{
										// Handle this scenario because BinaryFilterExpression for a DateTime property always produces a true/false clause, 
										//  based solely on time, instead of taking date into consideration.  From docs:
										//Filtering against DateTime properties works as a boolean filter, i.e. it produces match/mismatch depending solely on the time part.
										cg.FilterExpressions.Add(FilterCriteriaHelper.CreateComplementExpression(shouldComplement, FilterCriteriaHelper.CreateDateEqualsExpression(fieldName, (DateTime)convertedValue)));
									}
									else
									{
										// Negation, when requested, wraps the whole operation
										// expression rather than changing the operator.
										cg.FilterExpressions.Add(
											FilterCriteriaHelper.CreateComplementExpression(shouldComplement, 
											new Synetors.Controls.DataSource.OperationFilterExpression(
												new Synetors.Controls.DataSource.PropertyReferenceFilterExpression(fieldName), 
												dataSourceOperator.Value, 
												convertedValue)));
									}
								}
							}
							else
							{
								// Reached only when the comparison operator has no direct
								// data-source operator. These branches cast the value to string,
								// so they expect string operands. Like, NotLike, Match and
								// DoesNotMatch add nothing.
								switch (comparisonCondition.Operator)
								{
									case Synetors.Windows.Controls.ComparisonOperator.Like:
										break;

									case Synetors.Windows.Controls.ComparisonOperator.NotLike:
										break;

									case Synetors.Windows.Controls.ComparisonOperator.Match:
										break;

									case Synetors.Windows.Controls.ComparisonOperator.DoesNotMatch:
										break;

									case Synetors.Windows.Controls.ComparisonOperator.StartsWith:
										{
											cg.FilterExpressions.Add(
												FilterCriteriaHelper.CreateComplementExpression(shouldComplement,
												Synetors.Controls.DataSource.FilterFactory.Build((f) =>
												{
													return f.Property(fieldName).StartsWith((string)comparisonCondition.Value);
												})));
											break;
										}

									case Synetors.Windows.Controls.ComparisonOperator.DoesNotStartWith:
										{
											cg.FilterExpressions.Add(
												FilterCriteriaHelper.CreateComplementExpression(shouldComplement,
												Synetors.Controls.DataSource.FilterFactory.Build((f) =>
												{
													// The negative string forms test the positive result
													// against true with IsNotEqualTo. For example,
													// DoesNotStartWith "ab" becomes StartsWith("ab") !=
													// true, and shouldComplement can still negate that
													// again.
													return f.Property(fieldName).StartsWith((string)comparisonCondition.Value).IsNotEqualTo(true);
												})));
											break;
										}

									case Synetors.Windows.Controls.ComparisonOperator.EndsWith:
										{
											cg.FilterExpressions.Add(
												FilterCriteriaHelper.CreateComplementExpression(shouldComplement,
												Synetors.Controls.DataSource.FilterFactory.Build((f) =>
												{
													return f.Property(fieldName).EndsWith((string)comparisonCondition.Value);
												})));
											break;
										}

									case Synetors.Windows.Controls.ComparisonOperator.DoesNotEndWith:
										{
											cg.FilterExpressions.Add(
												FilterCriteriaHelper.CreateComplementExpression(shouldComplement,
												Synetors.Controls.DataSource.FilterFactory.Build((f) =>
												{
													return f.Property(fieldName).EndsWith((string)comparisonCondition.Value).IsNotEqualTo(true);
												})));
											break;
										}

									case Synetors.Windows.Controls.ComparisonOperator.Contains:
										{
											cg.FilterExpressions.Add(
												FilterCriteriaHelper.CreateComplementExpression(shouldComplement,
												Synetors.Controls.DataSource.FilterFactory.Build((f) =>
												{
													return f.Property(fieldName).Contains((string)comparisonCondition.Value);
												})));
											break;
										}

									case Synetors.Windows.Controls.ComparisonOperator.DoesNotContain:
										{
											cg.FilterExpressions.Add(
												FilterCriteriaHelper.CreateComplementExpression(shouldComplement,
												Synetors.Controls.DataSource.FilterFactory.Build((f) =>
												{
													return f.Property(fieldName).Contains((string)comparisonCondition.Value).IsNotEqualTo(true);
												})));
											break;
										}

									case Synetors.Windows.Controls.ComparisonOperator.In:
									case Synetors.Windows.Controls.ComparisonOperator.NotIn:
										{
											// The value is read as a comma-separated list: "a, b
											// ,c" becomes "a", "b" and "c" after trimming. Split
											// returns at least one element for any string, so
											// items[0] below is always present.
											string[] items = ((string)comparisonCondition.Value).Split(',');
											if (items.Length >= 1)
											{
												for (int i = 0; i < items.Length; i++)
													items[i] = items[i].Trim();

												cg.FilterExpressions.Add(
													Synetors.Controls.DataSource.FilterFactory.Build((f) =>
													{
														bool isInOperator = (comparisonCondition.Operator == Windows.Controls.ComparisonOperator.In);

														Synetors.Controls.DataSource.FilterExpression compositeExpression;

														if (isInOperator)
															compositeExpression = f.Property(fieldName).IsEqualTo(items[0]);
														else
															compositeExpression = f.Property(fieldName).IsNotEqualTo(items[0]);

														// In chains equality tests with Or, and NotIn chains
														// inequality tests with And. For items x, y and z,
														// In yields ((f=x Or f=y) Or f=z) and NotIn yields
														// ((f!=x And f!=y) And f!=z).
														for (int i = 1; i < items.Length; i++)
														{
															if (isInOperator)
															{
																compositeExpression = FilterCriteriaHelper.CreateExpressionWithLogicalOperator(
																	Windows.Controls.LogicalOperator.Or,
																	compositeExpression,
																	f.Property(fieldName).IsEqualTo(items[i]),
																	f);
															}
															else
															{
																compositeExpression = FilterCriteriaHelper.CreateExpressionWithLogicalOperator(
																	Windows.Controls.LogicalOperator.And,
																	compositeExpression,
																	f.Property(fieldName).IsNotEqualTo(items[i]),
																	f);
															}
														}

														// The complement wraps the entire chain, so a
														// complemented In negates the whole Or group rather
														// than each test.
														return FilterCriteriaHelper.CreateComplementExpression(shouldComplement, compositeExpression);
													}));
											}
											break;
										}
								}
							}
							
						}
					}
				}
			}

			// The returned proxy is empty when no condition in the group produced an expression.
			return cg;
		}
	}
}
