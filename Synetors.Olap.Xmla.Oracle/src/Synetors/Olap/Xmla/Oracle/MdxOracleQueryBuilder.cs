/*
 * Turns column, row and slicer axes into one MDX statement text: an optional WITH block, then
 * SELECT with columns before rows, then FROM, then an optional WHERE. The slicer axis doubles as
 * the filter source. Its column and row filters re-wrap those axes in MdxOracleSet sets. Filter
 * groups holding more than one member become calculated members named "<root>.[FilterN]", declared
 * under WITH and referenced in WHERE. GetCaclFilterMembersDefinition and GetWhereClause walk the
 * same filter collection in the same order and bump their counter under the same condition, so
 * each name declared in WITH matches the one used in WHERE.
 */
using System;
using System.Linq;
using System.Text;
using Synetors.Olap.Data;


namespace Synetors.Olap.Xmla.Oracle
{
    // Oracle specific implementation of the builder that generates the MDX query.
    public class MdxOracleQueryBuilder : MdxQueryBuilder
    {
        #region Constructors

        public MdxOracleQueryBuilder(MdxSettings settings)
            : base(settings)
        {
        }

        #endregion // Constructors

        #region Base Overrides

        /// <summary>
        /// The axes are rewritten first, so the calculated members and the SELECT text are both
        /// produced from the Oracle-specific sets.
        /// </summary>
        public override string BuildMdxQuery(
            IMdxAxis mdxColumnsAxis, IMdxAxis mdxRowsAxis, IMdxAxis mdxSlicerAxis,
            MdxCalculatedMembersCache calculatedMembersCache, string cubeName)
        {
            // The slicer axis must implement IMdxFilterInfo, because the column, row, measure and
            // filter-area filters are all read from it.
            IMdxFilterInfo filterInfo = (IMdxFilterInfo)mdxSlicerAxis;

            mdxColumnsAxis = GetMdxOracleAxis(filterInfo.ColumnsFilter, mdxColumnsAxis);
            mdxRowsAxis = GetMdxOracleAxis(filterInfo.RowsFilter, mdxRowsAxis);

            string calculatedMembersDefinition = GetCalculatedMembers(
                mdxColumnsAxis, mdxRowsAxis, filterInfo, calculatedMembersCache);

            string caclFilterMembersDefinition = GetCaclFilterMembersDefinition(filterInfo);

            string whereClause = GetWhereClause(filterInfo);

            string fromClause = GetFromClause(filterInfo, cubeName);

            StringBuilder stringBuilder = new StringBuilder();

            // WITH is written when either definition string is non-empty; both strings are then
            // appended unconditionally, since an empty one adds nothing.
            if (!string.IsNullOrEmpty(calculatedMembersDefinition) || !string.IsNullOrEmpty(caclFilterMembersDefinition))
            {
                stringBuilder.Append(@"WITH" + Environment.NewLine);
            }

            stringBuilder.Append(calculatedMembersDefinition);
            stringBuilder.Append(caclFilterMembersDefinition);
            stringBuilder.Append(@"SELECT");
            stringBuilder.Append(Environment.NewLine);


            if (mdxColumnsAxis != null)
            {
                stringBuilder.Append(mdxColumnsAxis.MdxExpression);
            }

            if (mdxRowsAxis != null)
            {
                // With no column axis, the row axis becomes the first and only axis, so it is
                // renumbered to 0 before its expression is read.
                if (mdxColumnsAxis == null)
                {
                    mdxRowsAxis.AxisIndex = 0;
                }
                else
                {
                    // The comma separator is written only when a column axis was already emitted.
                    stringBuilder.Append("," + Environment.NewLine);
                }

                stringBuilder.Append(mdxRowsAxis.MdxExpression);
            }

            stringBuilder.Append(Environment.NewLine);
            stringBuilder.Append(fromClause);

            if (!string.IsNullOrEmpty(whereClause))
            {
                stringBuilder.Append(Environment.NewLine);
                stringBuilder.Append(whereClause);
            }

            string commandText = stringBuilder.ToString();

            return commandText;
        }

        protected override string GetFromClause(IMdxFilterInfo filterInfo, string cubeName)
        {
            // The cube name is placed in square brackets as given, e.g. "Sales" gives "FROM
            // [Sales]".
            string fromClause = "FROM " + string.Format("[{0}]", cubeName);

            return fromClause;
        }

        /// <summary>
        /// Collects the slicer tuple from the measure filter and the filter-area groups, and
        /// returns an empty string when nothing qualifies.
        /// </summary>
        protected override string GetWhereClause(IMdxFilterInfo filterInfo)
        {
            MdxElementCollectionElement whereElementCollection = new MdxElementCollectionElement();

            // A measure filter contributes only when it holds exactly one element; with several
            // elements it is left out of WHERE.
            if (filterInfo.MeasureFilter != null && filterInfo.MeasureFilter.SingleFilterElements.Count == 1)
                whereElementCollection.AddElement(filterInfo.MeasureFilter.SingleFilterElements[0]);

            if (filterInfo.FiltersFilter != null)
            {
                int i = 0;
                foreach (IMdxElement mdxElement in filterInfo.FiltersFilter.FilterCollection)
                {
                    IMdxCollectionElement filterCollection = ((IMdxCollectionElement)mdxElement);
                    // A one-member group goes into the tuple directly. A larger group is
                    // referenced through the calculated member of the same index declared in WITH.
                    if (filterCollection.CollectionElements.Count == 1)
                        whereElementCollection.AddElement(filterCollection.CollectionElements[0]);
                    else
                    {
                        string calcFilterMemberName = GetCalcFilterMemberName(filterCollection, i);
                        if (!string.IsNullOrEmpty(calcFilterMemberName))
                        {
                            whereElementCollection.AddElement(new MdxSingleElement(
                                calcFilterMemberName, calcFilterMemberName, 0));

                            // The index advances only for groups that got a name, mirroring
                            // filterMemberCount. For groups [A], [B,C] and [D,E], WHERE holds A,
                            // then the root of B with [Filter0], then the root of D with
                            // [Filter1].
                            i++;
                        }
                    }
                }
            }

            if (whereElementCollection.CollectionElements.Count == 0)
                return string.Empty;

            // The parentheses make the slicer a single tuple even when it holds several members.
            whereElementCollection.WrapExpressionWithBrackets = new string[] { "(", ")" };

            string whereClause = "WHERE " + whereElementCollection.MdxExpression;

            return whereClause;
        }
        #endregion // Base Overrides


        #region Private Methods

        /// <summary>
        /// Declares one calculated member per filter group with more than one member, each
        /// aggregating that group's set.
        /// </summary>
        private string GetCaclFilterMembersDefinition(IMdxFilterInfo filterInfo)
        {
            if (filterInfo.FiltersFilter == null || filterInfo.FiltersFilter.FilterCollection.Count == 0)
                return string.Empty;

            int filterMemberCount = 0;

            StringBuilder calcFiltersMembersStringBuilder = new StringBuilder();
            foreach (IMdxElement mdxElement in filterInfo.FiltersFilter.FilterCollection)
            {
                IMdxCollectionElement filterCollection = ((IMdxCollectionElement)mdxElement);
                // Single-member groups get no declaration, because GetWhereClause places them in
                // the tuple directly.
                if (filterCollection.CollectionElements.Count > 1)
                {
                    string calcFilterMemberName = GetCalcFilterMemberName(filterCollection, filterMemberCount);
                    if (!string.IsNullOrEmpty(calcFilterMemberName))
                    {
                        // Each definition is appended as MEMBER <name> AS followed by a quoted
                        // Aggregate expression over the group's MDX set.
                        calcFiltersMembersStringBuilder.Append("MEMBER " + calcFilterMemberName + " AS" + Environment.NewLine);
                        calcFiltersMembersStringBuilder.Append(
                            "'Aggregate(" + filterCollection.MdxExpression + ")'");
                        filterMemberCount++;
                    }
                }
            }

            return calcFiltersMembersStringBuilder.ToString();
        }

        /// <summary>
        /// Derives the calculated member name from the group's first element and the index passed
        /// in, reading the group at index 0.
        /// </summary>
        private string GetCalcFilterMemberName(IMdxCollectionElement filltersCollection, int nameUniqueIndex)
        {
            string calcFilterMemberName = null;

            MdxElement firstFilterElement = (MdxElement)filltersCollection.CollectionElements[0];

            MdxDimensionMember dimensionMember = firstFilterElement as MdxDimensionMember;
            if (dimensionMember != null)
            {
                // Climbs to the top ancestor, so the name hangs off the hierarchy's root member.
                // For a root with unique name [Time].[All] and index 1, the result is
                // "[Time].[All].[Filter1]".
                while (dimensionMember.Parent != null)
                {
                    dimensionMember = dimensionMember.Parent;
                }

                calcFilterMemberName = string.Format("{0}.[Filter{1}]",
                    dimensionMember.ElementUniqueName, nameUniqueIndex);

            }
            else
            {
                // Elements that are not dimension members use their source expression as the
                // prefix instead.
                calcFilterMemberName = string.Format("{0}.[Filter{1}]",
                    firstFilterElement.SourceItemExpression, nameUniqueIndex);
            }

            return calcFilterMemberName;
        }

        /// <summary>
        /// Without a filter, the axis is returned unchanged. With one, a new MdxAxis is built with
        /// the same index and settings. Every set's elements are copied into an MdxOracleSet that
        /// carries the filter, so the axis must then be a non-null MdxAxis.
        /// </summary>
        private IMdxAxis GetMdxOracleAxis(IAxisFilterElement axisFilterElement, IMdxAxis mdxAxis)
        {
            if (axisFilterElement != null)
            {
                MdxAxis mdxOracleAxis = new MdxAxis(mdxAxis.AxisIndex, ((MdxAxis)mdxAxis).MdxSettings);

                // replace each set of the axis with a custom MdxOracleSet
                foreach (IMdxSet mdxSet in mdxAxis.GetMdxSets())
                {
                    // Each set gets its own MdxOracleSet, and they all share the same axis filter.
                    MdxOracleSet mdxOracleSet = new MdxOracleSet(axisFilterElement);

                    foreach (IMdxElement mdxElement in mdxSet.GetMdxElements())
                    {
                        mdxOracleSet.AddElement(mdxElement);
                    }

                    mdxOracleAxis.AddSet(mdxOracleSet);
                }

                mdxAxis = mdxOracleAxis;
            }

            return mdxAxis;
        }
        #endregion Private Methods
    }
}
