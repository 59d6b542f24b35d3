/*
 * Assembles a complete MDX SELECT statement from column, row and slicer axes plus a
 * calculated-members cache. The statement is an optional WITH block, the axis expressions, a FROM
 * clause and an optional WHERE tuple. The slicer axis must also be an IMdxFilterInfo; its filters
 * feed both the WHERE tuple and the FROM clause, which is nested into subselects, one per
 * non-empty filter set and one per extended filter element. Each step is protected virtual so
 * subclasses can replace it.
 */
namespace Synetors.Olap.Xmla
{
    using System;
    using System.Text;

    public class MdxQueryBuilder
    {
        private MdxSettings _mdxSettings;

        public MdxQueryBuilder()
            : this(new MdxSettings())
        { }

        public MdxQueryBuilder(MdxSettings settings)
        {
            // Null is accepted; the getter then substitutes a default MdxSettings on first access.
            this.MdxSettings = settings;
        }

        public MdxSettings MdxSettings
        {
            get
            {
                if (_mdxSettings == null)
                {
                    _mdxSettings = new MdxSettings();
                }
                return _mdxSettings;
            }
            set
            {
                _mdxSettings = value;
            }
        }

        public virtual string BuildMdxQuery(IMdxAxis mdxColumnsAxis, IMdxAxis mdxRowsAxis, IMdxAxis mdxSlicerAxis, MdxCalculatedMembersCache calculatedMembersCache, string cubeName)
        {
            // Direct cast, so a slicer axis that is not an IMdxFilterInfo throws
            // InvalidCastException before anything is built.
            var filterInfo = (IMdxFilterInfo)mdxSlicerAxis;
            var calculatedMembers = GetCalculatedMembers(mdxColumnsAxis, mdxRowsAxis, filterInfo, calculatedMembersCache);
            var whereClause = GetWhereClause(filterInfo);
            var fromClause = GetFromClause(filterInfo, cubeName);

            StringBuilder mdxBuilder = new StringBuilder();
            // adding calculated members (if any)
            if (!string.IsNullOrEmpty(calculatedMembers))
            {
                mdxBuilder.Append("WITH" + Environment.NewLine);
            }
            mdxBuilder.Append(calculatedMembers);

            mdxBuilder.Append("SELECT");
            mdxBuilder.Append(Environment.NewLine);
            if (mdxColumnsAxis != null)
            {
                mdxBuilder.Append(mdxColumnsAxis.MdxExpression);
            }
            if (mdxRowsAxis != null)
            {
                // MDX axes must be numbered from 0 without gaps, so with no column axis the row
                // axis is moved to index 0; this changes the passed axis object and is done before
                // its expression is read.
                if (mdxColumnsAxis == null)
                {
                    mdxRowsAxis.AxisIndex = 0;
                }
                else
                {
                    mdxBuilder.Append("," + Environment.NewLine);
                }
                mdxBuilder.Append(mdxRowsAxis.MdxExpression);
            }
            mdxBuilder.Append(Environment.NewLine);
            mdxBuilder.Append(fromClause);
            if (!string.IsNullOrEmpty(whereClause))
            {
                mdxBuilder.Append(Environment.NewLine);
                mdxBuilder.Append(whereClause);
            }
            return mdxBuilder.ToString();
        }

        protected virtual string GetCalculatedMembers(IMdxAxis mdxColumnsAxis, IMdxAxis mdxRowsAxis, IMdxFilterInfo filterInfo /* used in children */, MdxCalculatedMembersCache calculatedMembersCache)
        {
            // The default ignores the axes and filter info and simply renders the cache.
            return MdxCalculatedMembersCache.GetCalculatedMembers(calculatedMembersCache);
        }

        protected virtual string GetFromClause(IMdxFilterInfo filterInfo, string cubeName)
        {
            // Each filter step below wraps the current clause in a subselect, so the filters-area
            // subselect ends up innermost and the extended filter elements outermost.
            string fromClause = "FROM " + "[" + cubeName + "]";
            var extendedFilterInfo = filterInfo as IMdxExtendedFilterInfo;
            fromClause = GetFilterFromClause(fromClause, filterInfo.FiltersFilter);
            // With a column filter, one subselect puts columns ON COLUMNS and rows ON ROWS;
            // without it the rows filter alone goes ON COLUMNS.
            if (filterInfo.ColumnsFilter != null)
            {
                fromClause = GetFilterFromClause(fromClause, filterInfo.ColumnsFilter, filterInfo.RowsFilter);
            }
            else
            {
                fromClause = GetFilterFromClause(fromClause, filterInfo.RowsFilter);
            }
            if (extendedFilterInfo != null)
            {
                fromClause = GetExtendedFilterInfoFromClause(fromClause, extendedFilterInfo);
            }
            return fromClause;
        }

        protected virtual string GetExtendedFilterInfoFromClause(string fromClause, IMdxExtendedFilterInfo extendedFilterInfo)
        {
            // Each element wraps the clause built so far, so the last element is outermost, and
            // every level repeats the WHERE tuple from the same filter info; null or empty
            // FilterElements leaves the clause unchanged.
            if (extendedFilterInfo.FilterElements != null && extendedFilterInfo.FilterElements.Count > 0)
            {
                foreach (var filterElement in extendedFilterInfo.FilterElements)
                {
                    StringBuilder mdxBuilder = new StringBuilder();
                    mdxBuilder.Insert(0,
                        "FROM" + Environment.NewLine + "(" + Environment.NewLine + "SELECT" + Environment.NewLine);
                    mdxBuilder.Append(filterElement.MdxExpression + " ON COLUMNS" + Environment.NewLine);
                    mdxBuilder.Append(fromClause);
                    mdxBuilder.Append(GetWhereClause(extendedFilterInfo));
                    mdxBuilder.Append(")" + Environment.NewLine);
                    fromClause = mdxBuilder.ToString();
                }
            }
            return fromClause;
        }

        protected virtual string GetFilterFromClause(string fromClause, IAxisFilterElement filterInfo1, IAxisFilterElement filterInfo2 = null)
        {
            // A null or empty first filter returns the clause untouched; the second filter is
            // added ON ROWS only when it has elements.
            if (filterInfo1 == null || filterInfo1.FilterCollection.Count == 0)
            {
                return fromClause;
            }

            StringBuilder mdxBuilder = new StringBuilder();
            mdxBuilder.Append("FROM");
            mdxBuilder.Append(Environment.NewLine);
            mdxBuilder.Append("(");
            mdxBuilder.Append(Environment.NewLine);
            mdxBuilder.Append("SELECT");
            mdxBuilder.Append(Environment.NewLine);
            mdxBuilder.Append(filterInfo1.MdxExpression);
            mdxBuilder.Append(" ON COLUMNS");
            if (filterInfo2 != null && filterInfo2.FilterCollection.Count > 0)
            {
                mdxBuilder.Append(Environment.NewLine);
                mdxBuilder.Append(", ");
                mdxBuilder.Append(filterInfo2.MdxExpression);
                mdxBuilder.Append(" ON ROWS");
            }
            mdxBuilder.Append(Environment.NewLine);
            mdxBuilder.Append(fromClause);
            mdxBuilder.Append(Environment.NewLine);
            mdxBuilder.Append(")");
            return mdxBuilder.ToString();
        }

        protected virtual string GetWhereClause(IMdxFilterInfo filterInfo)
        {
            MdxElementCollectionElement singleElementsCollection = new MdxElementCollectionElement();
            // The measure filter contributes only when it holds exactly one element; zero or
            // several are left out.
            if (filterInfo.MeasureFilter != null && filterInfo.MeasureFilter.SingleFilterElements.Count == 1)
            {
                singleElementsCollection.AddElement(filterInfo.MeasureFilter.SingleFilterElements[0]);
            }
            if (filterInfo.FiltersFilter != null)
            {
                foreach (var filterElement in filterInfo.FiltersFilter.SingleFilterElements)
                {
                    singleElementsCollection.AddElement(filterElement);
                }
            }

            // No elements means no WHERE clause at all, rather than an empty tuple.
            if (singleElementsCollection.CollectionElements.Count == 0)
            {
                return string.Empty;
            }
            // Parentheses replace any braces AddElement set, making a tuple: measure "[M]" and
            // filter "[F]" give "WHERE ([M]," newline "[F])".
            singleElementsCollection.WrapExpressionWithBrackets = new string[] { "(", ")" };
            return "WHERE " + singleElementsCollection.MdxExpression;
        }
    }
}
