/*
 * Extends the base slicer axis provider so the axis it creates also carries the data source's
 * advanced filter parts for top-value, value and label conditions. CreateAxis lets the base build
 * the axis, then AdvancedFilterBuilder groups the source's filter expressions by expression type,
 * level and group, hands each group to the builder that accepts its hierarchy, and collects the
 * parts all builders produce. The parts are attached only when the axis is an
 * IMdxExtendedFilterInfo, where MdxQueryBuilder turns each one into a nested subselect.
 */
namespace Synetors.Olap.Xmla
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using Synetors.Olap.Data;

    // <summary>
    // Provides access to the mdx filter elements organized together
    // </summary>
    public class MdxSlicerAxisProvider : MdxSlicerAxisProviderBase
    {
        public MdxSlicerAxisProvider(XmlaDataSource dataSourceBase, DataSourceBase.DataSourceState sourceState, MdxSlicerAxisSettings mdxSettings)
            : this(dataSourceBase, sourceState, mdxSettings, null)
        { }
        public MdxSlicerAxisProvider(XmlaDataSource dataSourceBase, DataSourceBase.DataSourceState sourceState, MdxSlicerAxisSettings mdxSettings, IEnumerable<IPivotDataSlicer> slicers)
            : base(sourceState, mdxSettings, slicers)
        {
            DataSource = dataSourceBase;
        }

        public XmlaDataSource DataSource { get; private set; }

        public override IMdxAxis CreateAxis(int axisIndex)
        {
            var mdxAxis = base.CreateAxis(axisIndex);
            // gathering the advanced filters 
            var advancedFilterBuilder = new AdvancedFilterBuilder(SourceState, DataSource);
            var filterParts = advancedFilterBuilder.GetFilterParts();

            var filters = mdxAxis as IMdxExtendedFilterInfo;
            if (filters != null)
            {
                // Axes without the extended interface get no advanced filters; the parts may also
                // be null when the source has no filter expressions, which the query builder
                // treats as none.
                filters.FilterElements = filterParts;
            }

            return mdxAxis;
        }

        private class AdvancedFilterBuilder
        {
            private DataSourceBase.DataSourceState _dataSourceState;
            private IList<FiltersBuilder> _builders;

            private Synetors.Olap.Data.ISupportFilters FiltersProvider { get; set; }

            /// <summary>
            /// Builders are created only for condition kinds the provider lists, in the order top
            /// value, value, label, which is also the order their parts are emitted; each receives
            /// the hierarchies of the filter view models on rows and columns.
            /// </summary>
            public AdvancedFilterBuilder(DataSourceBase.DataSourceState dataSourceState, Synetors.Olap.Data.ISupportFilters filtersProvider)
            {
                _builders = new List<FiltersBuilder>();
                var activeRowsHierarchies = dataSourceState.Rows.OfType<IFilterViewModel>().Select(fvm => fvm.Hierarchy).ToList();
                var activeColsHierarchies = dataSourceState.Columns.OfType<IFilterViewModel>().Select(fvm => fvm.Hierarchy).ToList();

                // Initializing the builders
                if (filtersProvider.SupportedTopValueConditions.Count() > 0)
                {
                    _builders.Add(new MdxTopValueFiltersBuilder(activeRowsHierarchies, activeColsHierarchies, filtersProvider));
                }
                if (filtersProvider.SupportedValueConditions.Count() > 0)
                {
                    _builders.Add(new MdxValueFiltersBuilder(activeRowsHierarchies, activeColsHierarchies, filtersProvider));
                }
                if (filtersProvider.SupportedLabelConditions.Count() > 0)
                {
                    _builders.Add(new MdxLabelFilterBuilder(activeRowsHierarchies, activeColsHierarchies, filtersProvider));
                }
                _dataSourceState = dataSourceState;
                FiltersProvider = filtersProvider;
            }

            /// <summary>
            /// Returns the first builder of type T that accepts the hierarchy, or null when none
            /// does, in which case the group is skipped.
            /// </summary>
            private T GetBuilderForHierarchy<T>(IHierarchy hierarchy)
                where T : FiltersBuilder
            {
                foreach (var builder in this._builders.OfType<T>())
                {
                    if (builder.VerifyHierarchy(hierarchy))
                    {
                        return builder;
                    }
                }
                return null;
            }

            public IList<IMdxElement> GetFilterParts()
            {
                // Returns null, not an empty list, when the provider has no expressions.
                if (FiltersProvider.FilterExpressions == null)
                {
                    return null;
                }

                var filterViewModels = new List<IFilterViewModel>();
                if (_dataSourceState.Rows != null)
                {
                    filterViewModels.AddRange(_dataSourceState.Rows.OfType<IFilterViewModel>());
                }
                if (_dataSourceState.Columns != null)
                {
                    filterViewModels.AddRange(_dataSourceState.Columns.OfType<IFilterViewModel>());
                }

                var isHierarchiesWithoutAll = false;

                // In case there's at least one hierarchy without All, we dont need anylonger the measures for Value conditions
                if (filterViewModels.Select(vm => vm.Hierarchy).Where(h => h.AllMember == null && h.Levels.Count <= 1).Any())
                {
                    isHierarchiesWithoutAll = true;
                }

                // Grouping all the expressions by level and expression type
                var filterGroups = new List<FilterExpressionsGroupBase>();
                foreach (var filterExpression in FiltersProvider.FilterExpressions)
                {
                    var expressionType = filterExpression.GetType();
                    // Groups are keyed by exact runtime type, level and group object; two
                    // ValueConditionExpressions on one level and group share a group, while a
                    // TopValueConditionExpression there gets its own. The measure is taken from
                    // the first expression, and later ones join regardless of their measure.
                    var filterGroup = filterGroups.FirstOrDefault(eg => eg.ExpressionsType == expressionType && eg.Level == filterExpression.Level && eg.FilterExpressionGroup == filterExpression.Group);
                    if (filterGroup == null)
                    {
                        if (typeof(ValueConditionExpressionBase).IsAssignableFrom(expressionType) && !isHierarchiesWithoutAll)
                        {
                            var valConExp = (ValueConditionExpressionBase)filterExpression;
                            filterGroup = new FilterExpressionsGroup<IMeasure>(filterExpression.Level, valConExp.Measure, filterExpression.Group, expressionType);
                        }

                        if (typeof(LabelConditionExpression).IsAssignableFrom(expressionType))
                        {
                            var labelConExp = (LabelConditionExpression)filterExpression;
                            // Label groups carry the hierarchy that owns the expression's level,
                            // which is later used to pick the label builder.
                            filterGroup = new FilterExpressionsGroup<IHierarchy>(filterExpression.Level, labelConExp.Level.ParentHierarchy, filterExpression.Group, expressionType);
                        }

                        // Expression types that are neither value-condition nor label-condition
                        // types get no group and are ignored.
                        if (filterGroup != null)
                        {
                            filterGroups.Add(filterGroup);
                        }
                    }

                    if (filterGroup != null)
                    {
                        filterGroup.FilterExpressions.Add(filterExpression);
                    }
                }

                // Calling the specific builder for the filter expressions - Top value filters need the measure expression which is actually the slicer axis itself
                // This means that we need to pass itereation number.
                int filterNumber = 0;
                foreach (var filterExpressions in filterGroups)
                {
                    if (typeof(ValueConditionExpressionBase).IsAssignableFrom(filterExpressions.ExpressionsType))
                    {
                        // This cast holds because value-condition groups are created above as
                        // FilterExpressionsGroup<IMeasure>.
                        var filterSetGrp = (FilterExpressionsGroup<IMeasure>)filterExpressions;
                        FiltersBuilder builder = null;
                        // Exact type comparisons: other types derived from
                        // ValueConditionExpressionBase leave builder null and the group is
                        // skipped.
                        if (filterExpressions.ExpressionsType == typeof(TopValueConditionExpression))
                        {
                            builder = GetBuilderForHierarchy<MdxTopValueFiltersBuilder>(filterExpressions.Level.ParentHierarchy);
                        }
                        if (filterExpressions.ExpressionsType == typeof(ValueConditionExpression))
                        {
                            builder = GetBuilderForHierarchy<MdxValueFiltersBuilder>(filterExpressions.Level.ParentHierarchy);
                        }
                        if (builder != null && builder.AddFilterExpression(filterExpressions.FilterExpressions, filterExpressions.Level, filterSetGrp.OlapElement, filterNumber))
                        {
                            filterNumber += 1;
                        }
                    }

                    if (typeof(LabelConditionExpression).IsAssignableFrom(filterExpressions.ExpressionsType))
                    {
                        var filterSetGrp = (FilterExpressionsGroup<IHierarchy>)filterExpressions;
                        // Only groups of exactly LabelConditionExpression reach a builder; derived
                        // label types are skipped.
                        if (filterSetGrp.ExpressionsType == typeof(LabelConditionExpression))
                        {
                            var builder = GetBuilderForHierarchy<MdxLabelFilterBuilder>(filterSetGrp.OlapElement);
                            // The label builder gets no OLAP element; the group's hierarchy served
                            // only to choose the builder.
                            if (builder != null && builder.AddFilterExpression(filterExpressions.FilterExpressions, filterExpressions.Level, null, filterNumber))
                            {
                                filterNumber += 1;
                            }
                        }
                    }
                }

                // Creating the filter parts
                var filterParts = new List<IMdxElement>();
                // All builders append to one shared list, in the order the constructor added them.
                foreach (var builder in this._builders)
                {
                    builder.CreateFilterParts(filterParts);
                }
                return filterParts;
            }
        }

        /// <summary>
        /// A set of filter expressions sharing one expression type, level and group object;
        /// GetFilterParts fills FilterExpressions after creating the group.
        /// </summary>
        private class FilterExpressionsGroupBase
        {
            protected FilterExpressionsGroupBase(ILevel level, IFilterExpressionGroup filterExpressionGroup, Type expressionsType)
            {
                Level = level;
                FilterExpressionGroup = filterExpressionGroup;
                ExpressionsType = expressionsType;
                FilterExpressions = new List<IFilterExpression>();
            }

            public IFilterExpressionGroup FilterExpressionGroup { get; private set; }

            public Type ExpressionsType { get; private set; }

            public ILevel Level { get; private set; }

            public IList<IFilterExpression> FilterExpressions { get; private set; }
        }

        /// <summary>
        /// Adds the OLAP element a group needs: the measure for value-condition groups, or the
        /// owning hierarchy for label groups.
        /// </summary>
        private class FilterExpressionsGroup<T> : FilterExpressionsGroupBase where T : IOlapElement
        {
            public FilterExpressionsGroup(ILevel level, T olapElement, IFilterExpressionGroup filterExpressionGroup, Type expressionsType) :
                base(level, filterExpressionGroup, expressionsType)
            {
                OlapElement = olapElement;
            }

            public T OlapElement { get; private set; }
        }
    }
}
