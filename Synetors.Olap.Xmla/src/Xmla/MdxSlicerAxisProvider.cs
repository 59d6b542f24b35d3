/*
 * Builds the MDX slicer axis and adds advanced filter parts to it. CreateAxis takes the base axis,
 * then a fresh AdvancedFilterBuilder does the rest. It groups the data source's filter expressions
 * by expression type, level and filter group, and passes each group to the first builder whose
 * hierarchy check accepts it. It then gathers the MDX elements every builder produces. Those
 * elements reach the axis only when the axis implements IMdxExtendedFilterInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Synetors.Olap.Data;

namespace Synetors.Olap.Xmla
{

	/// <summary>
	/// Provides an instance of MDX slicer axis.
	/// </summary>
	public class MdxSlicerAxisProvider : MdxSlicerAxisProviderBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MdxSlicerAxisProvider"/> class.
		/// </summary>
		/// <param name="dataSourceBase">The data source base.</param>
		/// <param name="sourceState">State of the source.</param>
		/// <param name="mdxSettings">The MDX settings.</param>
		public MdxSlicerAxisProvider(XmlaDataSource dataSourceBase, DataSourceBase.DataSourceState sourceState, MdxSettings mdxSettings)
			: this(dataSourceBase, sourceState, mdxSettings, null)
		{
			
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MdxSlicerAxisProvider"/> class.
		/// </summary>
		/// <param name="dataSourceBase">The data source base.</param>
		/// <param name="sourceState">State of the source.</param>
		/// <param name="mdxSettings">The MDX settings.</param>
		/// <param name="slicers">The slicers.</param>
		public MdxSlicerAxisProvider(XmlaDataSource dataSourceBase, DataSourceBase.DataSourceState sourceState, MdxSettings mdxSettings, IEnumerable<IPivotDataSlicer> slicers)
			: base(sourceState, mdxSettings, slicers)
		{
			DataSource = dataSourceBase;
		}

		/// <summary>
		/// Gets the data source.
		/// </summary>
		/// <value>The data source.</value>
		public XmlaDataSource DataSource { get; private set; }

		/// <summary>
		/// Creates the axis.
		/// </summary>
		/// <param name="axisIndex">Index of the axis.</param>
		/// <returns></returns>
		public override IMdxAxis CreateAxis(int axisIndex)
		{
			IMdxAxis axis = base.CreateAxis(axisIndex);
			// A new builder is made on every call, so the filter parts reflect the expressions and
			// area lists current at the time of the call.
			AdvancedFilterBuilder advancedFilterBuilder = new AdvancedFilterBuilder(SourceState, DataSource);
			var filterParts = advancedFilterBuilder.GetFilterParts();

			// Axes without IMdxExtendedFilterInfo are returned without the filter parts, although
			// the parts are still computed.
			var extendedFilterInfo = axis as IMdxExtendedFilterInfo;
			if (extendedFilterInfo != null)
			{
				extendedFilterInfo.FilterElements = filterParts;
			}

			return axis;
		}

		/// <summary>
		/// Provides an instance of class that supports advanced filters
		/// </summary>
		private class AdvancedFilterBuilder
		{
			#region Private Members
			private DataSourceBase.DataSourceState _dataSourceState;
			/// <summary>
			/// Holds at most one builder of each kind, in top-value, value, label order. That order
			/// is also the order in which their MDX elements are returned.
			/// </summary>
			private IList<FiltersBuilder> _builders;
			#endregion //Private Members

			#region Properties
			private ISupportFilters FiltersProvider { get; set; }
			#endregion //Properties

			#region Constructor
			public AdvancedFilterBuilder(DataSourceBase.DataSourceState dataSourceState, ISupportFilters filtersProvider)
			{
				_builders = new List<FiltersBuilder>();

				// Only filter view models contribute hierarchies; the Rows hierarchies go first to
				// each builder and the Columns hierarchies second.
				IList<IHierarchy> columnHierarchies = dataSourceState.Rows.OfType<IFilterViewModel>().Select(fvm => fvm.Hierarchy).ToList();
				IList<IHierarchy> rowHierarchies = dataSourceState.Columns.OfType<IFilterViewModel>().Select(fvm => fvm.Hierarchy).ToList();

				// A builder is created only when the provider reports at least one supported
				// condition of its kind. For a kind with no builder, GetBuilderForHierarchy later
				// returns null and those groups are skipped.
				if (filtersProvider.SupportedTopValueConditions.Count() > 0)
				{
					_builders.Add(new MdxTopValueFiltersBuilder(columnHierarchies, rowHierarchies, filtersProvider));
				}
				if (filtersProvider.SupportedValueConditions.Count() > 0)
				{
					_builders.Add(new MdxValueFiltersBuilder(columnHierarchies, rowHierarchies, filtersProvider));
				}
				if (filtersProvider.SupportedLabelConditions.Count() > 0)
				{
					_builders.Add(new MdxLabelFilterBuilder(columnHierarchies, rowHierarchies, filtersProvider));
				}
				_dataSourceState = dataSourceState;
				FiltersProvider = filtersProvider;
			}
			#endregion //Constructor

			#region Methods

			#region Public

			/// <summary>
			/// Gets filter parts
			/// </summary>
			/// <returns></returns>
			public IList<IMdxElement> GetFilterParts()
			{
				// A null FilterExpressions list makes the whole result null rather than empty, and
				// CreateAxis passes that null on to the axis.
				if (FiltersProvider.FilterExpressions == null)
				{
					return null;
				}

				List<IFilterViewModel> filtersList = new List<IFilterViewModel>();
				if (_dataSourceState.Rows != null)
				{
					filtersList.AddRange(_dataSourceState.Rows.OfType<IFilterViewModel>());
				}
				if (_dataSourceState.Columns != null)
				{
					filtersList.AddRange(_dataSourceState.Columns.OfType<IFilterViewModel>());
				}

				bool hasNoAllMemberInfo = false;
				// Any row or column hierarchy with no All member and at most one level sets the
				// flag. When it is set, no value-condition groups are created below, so those
				// expressions are discarded.
				var measuresArea = filtersList.Select(vm => vm.Hierarchy).Where(h => h.AllMember == null && h.Levels.Count <= 1);
				if (measuresArea.Any())
				{
					hasNoAllMemberInfo = true;
				}

				IList<FilterExpressionsGroupBase> filterExpressionsGroupList = new List<FilterExpressionsGroupBase>();
				foreach (var filterExpression in FiltersProvider.FilterExpressions)
				{
					Type expressionType = filterExpression.GetType();
					// Expressions with the same concrete type, level and filter group share one
					// group. For example, two ValueConditionExpression items on the same level and
					// group end up in one group's list.
					FilterExpressionsGroupBase filterGroup =
						filterExpressionsGroupList.FirstOrDefault(eg => eg.ExpressionsType == expressionType &&
						                                                eg.Level == filterExpression.Level &&
						                                                eg.FilterExpressionGroup == filterExpression.Group);
												
					if (filterGroup == null)
					{
						// A value-condition group keeps the measure of the expression that opened
						// the group.
						if (typeof(ValueConditionExpressionBase).IsAssignableFrom(expressionType) && !hasNoAllMemberInfo)
						{
							var expression = (ValueConditionExpressionBase)filterExpression;
							filterGroup = new FilterExpressionsGroup<IMeasure>(
								filterExpression.Level, expression.Measure, filterExpression.Group, expressionType);
						}
						
						// A label group keeps the hierarchy that owns the expression's level;
						// expressions of any other type get no group and are dropped.
						if (typeof(LabelConditionExpression).IsAssignableFrom(expressionType))
						{
							var expression = (LabelConditionExpression)filterExpression;
							filterGroup = new FilterExpressionsGroup<IHierarchy>(filterExpression.Level, expression.Level.ParentHierarchy,
							                                                     filterExpression.Group, expressionType);
						}
						if (filterGroup != null)
							filterExpressionsGroupList.Add(filterGroup);
					}
										
					if(filterGroup != null)
						filterGroup.FilterExpressions.Add(filterExpression);
				}

				// Passed to each builder and advanced only when a builder accepts a group, so
				// accepted groups get consecutive numbers starting at zero.
				int index = 0;
				foreach (var filterExpressionGroup in filterExpressionsGroupList)
				{
					// The cast below holds because every value-condition group was created as
					// FilterExpressionsGroup<IMeasure>. Only the exact TopValueConditionExpression
					// and ValueConditionExpression types find a builder; other subclasses of the
					// base type are left out.
					if (typeof(ValueConditionExpressionBase).IsAssignableFrom(filterExpressionGroup.ExpressionsType))
					{
						var expression = (FilterExpressionsGroup<IMeasure>)filterExpressionGroup;
						FiltersBuilder filterBuilder = null;
						if (filterExpressionGroup.ExpressionsType == typeof(TopValueConditionExpression))
						{
							filterBuilder = GetBuilderForHierarchy<MdxTopValueFiltersBuilder>(filterExpressionGroup.Level.ParentHierarchy);
						}

						if (filterExpressionGroup.ExpressionsType == typeof(ValueConditionExpression))
						{
							filterBuilder = GetBuilderForHierarchy<MdxValueFiltersBuilder>(filterExpressionGroup.Level.ParentHierarchy);
						}

						if (filterBuilder !=  null && filterBuilder.AddFilterExpression(filterExpressionGroup.FilterExpressions,
												  filterExpressionGroup.Level,
												  expression.OlapElement, index))
						{
							index++;
						}
					}
					// Label groups are matched on their stored hierarchy and pass no OLAP element;
					// only the exact LabelConditionExpression type is handled.
					if (typeof(LabelConditionExpression).IsAssignableFrom(filterExpressionGroup.ExpressionsType))
					{
						var expression = (FilterExpressionsGroup<IHierarchy>)filterExpressionGroup;
						{
							if (filterExpressionGroup.ExpressionsType == typeof(LabelConditionExpression))
							{
								var filterBuilder = GetBuilderForHierarchy<MdxLabelFilterBuilder>(expression.OlapElement);
								if (filterBuilder != null && filterBuilder.AddFilterExpression(filterExpressionGroup.FilterExpressions, filterExpressionGroup.Level,null, index))
								{
									index++;
								}
							}
						}
					}
				}

				IList<IMdxElement> mdxElements = new List<IMdxElement>();
				foreach (FiltersBuilder filterBuilder in _builders)
				{
					filterBuilder.CreateFilterParts(mdxElements);
				}

				return mdxElements;
			}
			#endregion //Public

			#region Private

			/// <summary>
			/// Returns the first builder of type T whose VerifyHierarchy accepts the hierarchy, or
			/// null when none does, including when that kind of builder was never created.
			/// </summary>
			private T GetBuilderForHierarchy<T>(IHierarchy hierarchy) where T : FiltersBuilder
			{
				foreach (var builder in _builders.OfType<T>())
				{
					if (builder.VerifyHierarchy(hierarchy))
					{
						return builder;
					}
				}

				return null;
			}

			#endregion //Private

			#endregion //Methods
		}

		#region FilterExpressionsGroup

		/// <summary>
		/// Its keys are concrete type, level and filter group; the constructor sets them and starts
		/// an empty expression list.
		/// </summary>
		private class FilterExpressionsGroupBase
		{

			public IFilterExpressionGroup FilterExpressionGroup { get; private set; }
			public Type ExpressionsType { get; private set; }
			public ILevel Level { get; private set; }
			public IList<IFilterExpression> FilterExpressions { get; private set; }

			protected FilterExpressionsGroupBase(ILevel level,
												IFilterExpressionGroup filterExpressionGroup,
												Type expressionsType)
			{
				Level = level;
				FilterExpressionGroup = filterExpressionGroup;
				ExpressionsType = expressionsType;
				FilterExpressions = new List<IFilterExpression>();
			}
		}

		/// <summary>
		/// Adds the OLAP element handed to the builder: a measure for value conditions, a hierarchy
		/// for label conditions.
		/// </summary>
		private class FilterExpressionsGroup<T> : FilterExpressionsGroupBase where T: IOlapElement
		{
			public FilterExpressionsGroup(ILevel level, T olapElement, IFilterExpressionGroup filterExpressionGroup, Type expressionsType)
				: base(level, filterExpressionGroup, expressionsType)
			{
				OlapElement = olapElement;
			}

			public T OlapElement { get; private set; }
		}
		#endregion //FilterExpressionsGroup
	}
}
