using System;
using System.Linq;
using System.Text;

namespace Synetors.Olap.Xmla
{
	/// <summary>
	/// Creates an MDX query based on the given <see cref="IMdxAxis"/> instances.
	/// </summary>
	public class MdxQueryBuilder
	{
		#region Member Variables

        private MdxSettings _mdxSettings;

		#endregion Member Variables

		#region Constructor

		/// <summary>
		/// Creates new instance of <see cref="MdxQueryBuilder"/>
		/// </summary>
		public MdxQueryBuilder()
            : this(new MdxSettings())
		{

		}
        
        /// <summary>
        /// Initializes a new instance of the MdxQueryBuilder class with specified Mdx settings.
        /// </summary>
        /// <param name="settings">The <see cref="MdxSettings"/> instance.</param>
        public MdxQueryBuilder(MdxSettings settings)
        {
            this.MdxSettings = settings;
        }
		#endregion Constructor

		#region Properties

		#region Public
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
            set { _mdxSettings = value; }
        }
		#endregion Public
		#endregion Properties

		#region Methods
		#region Public
		/// <summary>
		/// Builds valid MDX query string based on <see cref="IMdxAxis"/> instances.
		/// </summary>
		/// <param name="mdxColumnsAxis">The instance of MDX columns axis.</param>
		/// <param name="mdxRowsAxis">The instance of MDX rows axis.</param>
		/// <param name="mdxSlicerAxis">The instance of MDX slicer axis.</param>
		/// <param name="calculatedMembersCache">The instance of <see cref="MdxCalculatedMembersCache"/> used in MDX query.</param>
		/// <param name="cubeName">The name of cube.</param>
		/// <returns>Valid MDX query as <see cref="System.String"/>.</returns>
		public virtual string BuildMdxQuery(IMdxAxis mdxColumnsAxis,
			IMdxAxis mdxRowsAxis, IMdxAxis mdxSlicerAxis, MdxCalculatedMembersCache calculatedMembersCache, string cubeName)
		{
			// The slicer axis is cast, not tested, so an axis that does not implement
			// IMdxFilterInfo throws here, and a null slicer axis fails later when the filter
			// properties are read.
			IMdxFilterInfo mdxFilterInfo = (IMdxFilterInfo)mdxSlicerAxis;

			// All three parts are built before any text is written, because the WITH block must
			// come first in the query while the FROM and WHERE text depends on the same filter
			// info.
			string calculatedMembers = GetCalculatedMembers(mdxColumnsAxis, mdxRowsAxis, mdxFilterInfo, calculatedMembersCache);
			string whereClause = GetWhereClause(mdxFilterInfo);
			string fromClause = GetFromClause(mdxFilterInfo, cubeName);

			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();

			// WITH is written only when there is at least one calculated member, since an empty
			// WITH block is not valid MDX.
			if (!string.IsNullOrEmpty(calculatedMembers))
			{
				stringBuilder.Append("WITH" + Environment.NewLine);
			}
			stringBuilder.Append(calculatedMembers);

			stringBuilder.Append("SELECT");
			stringBuilder.Append(Environment.NewLine);

			if (mdxColumnsAxis != null)
			{
				stringBuilder.Append(mdxColumnsAxis.MdxExpression);
			}
			if (mdxRowsAxis != null)
			{
				// With no columns axis the rows axis is renumbered to index 0, because MDX axes
				// must start at COLUMNS; an axis on ROWS alone would be rejected.
				if (mdxColumnsAxis == null)
				{
					mdxRowsAxis.AxisIndex = 0;
				}
				else
				{
					// The comma separating the two axes is written only when both are present, so
					// a single axis never carries a stray separator.
					stringBuilder.Append("," + Environment.NewLine);
				}

				stringBuilder.Append(mdxRowsAxis.MdxExpression);
			}

			stringBuilder.Append(Environment.NewLine);

			stringBuilder.Append(fromClause);

			// WHERE follows FROM on its own line and is left out entirely when no slicer elements
			// exist.
			if (!string.IsNullOrEmpty(whereClause))
			{
				stringBuilder.Append(Environment.NewLine);
				stringBuilder.Append(whereClause);
			}

			string mdxQuery =  stringBuilder.ToString();

			return mdxQuery;
		}
		#endregion Public

		#region Protected

		#region Virtual
		/// <summary>
		/// Builds MDX string based on calculated members
		/// </summary>
		/// <param name="mdxColumnsAxis">The instance of MDX columns axis.</param>
		/// <param name="mdxRowsAxis">The instance of MDX rows axis.</param>
		/// <param name="filterInfo">The <see cref="IMdxFilterInfo"/> which provides information about slicers.</param>
		/// <param name="calculatedMembersCache">The instance of <see cref="MdxCalculatedMembersCache"/> used in MDX query.</param>
		/// <returns></returns>
		protected virtual string GetCalculatedMembers(IMdxAxis mdxColumnsAxis, 
			IMdxAxis mdxRowsAxis, IMdxFilterInfo filterInfo,
            MdxCalculatedMembersCache calculatedMembersCache)
		{
            // Delegates to the cache's static method, so the axes and filter info are ignored
            // here; overrides can use them.
            return MdxCalculatedMembersCache.GetCalculatedMembers(calculatedMembersCache);
		}

		/// <summary>
		/// Builds MDX string based on FROM clause
		/// </summary>
		/// <param name="filterInfo"><see cref="IMdxFilterInfo"/> which provides the information about query slicer.</param>
		/// <param name="cubeName">Name of cube.</param>
		/// <returns></returns>
		protected virtual string GetFromClause(IMdxFilterInfo filterInfo, string cubeName)
		{
			// The cube name is wrapped in brackets without escaping, so a name that already
			// contains a closing bracket would end the identifier early.
			string fromClause = "FROM " + "[" + cubeName + "]";

			// May be null when the filter info does not implement the extended interface; then the
			// extra subcube wrapping is skipped.
			IMdxExtendedFilterInfo extendedFilterInfo = filterInfo as IMdxExtendedFilterInfo;

			// Each call nests the FROM built so far inside a new subselect, so the general filters
			// end up innermost and the row and column filters wrap them.
			fromClause = GetFilterFromClause(fromClause, filterInfo.FiltersFilter);

			if (filterInfo.ColumnsFilter != null && filterInfo.ColumnsFilter.FilterCollection.Count > 0)
			{
				// When a columns filter has entries, the rows filter goes into the same subselect ON
				// ROWS; otherwise the rows filter alone is placed ON COLUMNS.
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

		/// <summary>
		/// Builds MDX string based on <see cref="IMdxExtendedFilterInfo"/>
		/// </summary>
		/// <param name="fromClause">Represents FROM clause.</param>
		/// <param name="extendedFilterInfo"><see cref="IMdxExtendedFilterInfo"/> which provides the information about query slicer.</param>
		/// <returns></returns>
		protected virtual string GetExtendedFilterInfoFromClause(string fromClause, IMdxExtendedFilterInfo extendedFilterInfo)
		{
			if (extendedFilterInfo.FilterElements != null
					&& extendedFilterInfo.FilterElements.Count > 0)
			{
				// Every element adds one more nesting level, so with N elements the last element's
				// subselect is outermost. Each level repeats the same WHERE text built from the
				// filter info.
				foreach (var element in extendedFilterInfo.FilterElements)
				{
					// Insert at position 0 on an empty builder behaves the same as Append.
					StringBuilder sb = new StringBuilder();

					sb.Insert(0, "FROM" + Environment.NewLine + "(" + Environment.NewLine + "SELECT" + Environment.NewLine);
					sb.Append(element.MdxExpression + " ON COLUMNS" + Environment.NewLine);
					sb.Append(fromClause);
					sb.Append(GetWhereClause(extendedFilterInfo));
					sb.Append(")" + Environment.NewLine);

					fromClause = sb.ToString();
				}
			}
			return fromClause;
		}

		/// <summary>
		/// Builds MDX string based on the <see cref="IAxisFilterElement"/>
		/// </summary>
		/// <param name="fromClause">Represents FROM clause.</param>
		/// <param name="filterInfo1"><see cref="IAxisFilterElement"/> which provides the information about query slicer.</param>
		/// <param name="filterInfo2"><see cref="IAxisFilterElement"/> which provides the information about query slicer.</param>
		/// <returns></returns>
		protected virtual string GetFilterFromClause(string fromClause, IAxisFilterElement filterInfo1, IAxisFilterElement filterInfo2 = null)
		{
			// A null filter or one with no filter entries leaves the FROM clause unchanged, so no
			// empty subselect is produced.
			if (filterInfo1 == null || filterInfo1.FilterCollection.Count == 0)
			{
				return fromClause;
			}

			StringBuilder sb = new StringBuilder();

			sb.Append("FROM");
			sb.Append(Environment.NewLine);
			sb.Append("(");
			sb.Append(Environment.NewLine);
			sb.Append("SELECT");
			sb.Append(Environment.NewLine);
			sb.Append(filterInfo1.MdxExpression);
			sb.Append(" ON COLUMNS");

			// The second filter is ignored when it has no entries, which gives a subselect with a
			// columns axis only.
			if (filterInfo2 != null && filterInfo2.FilterCollection.Count > 0)
			{
				sb.Append(Environment.NewLine);
				sb.Append(", ");

				sb.Append(filterInfo2.MdxExpression);
				sb.Append(" ON ROWS");
			}

			sb.Append(Environment.NewLine);
			sb.Append(fromClause);
			sb.Append(Environment.NewLine);

			sb.Append(")");

			return sb.ToString();
		}

        /// <summary>
        /// Builds WHERE clause of MDX query based on the given filter information.
        /// </summary>
        /// <param name="filterInfo">The instance of <see cref="IMdxFilterInfo"/> which provides the information about query slicer.</param>
        /// <returns>Representation of WHERE clause as <see cref="System.String"/>.</returns>
        protected virtual string GetWhereClause(IMdxFilterInfo filterInfo)
        {
            MdxElementCollectionElement collectionElement = new MdxElementCollectionElement();

            // A measure is placed on the slicer only when exactly one is selected; zero or several
            // measures add nothing here.
            if (filterInfo.MeasureFilter != null &&
                filterInfo.MeasureFilter.SingleFilterElements.Count == 1)
            {
                collectionElement.AddElement(filterInfo.MeasureFilter.SingleFilterElements[0]);
            }

            if (filterInfo.FiltersFilter != null)
            {
                foreach (var element in filterInfo.FiltersFilter.SingleFilterElements)
                {
                    collectionElement.AddElement(element);
                }
            }

			if (collectionElement.CollectionElements.Count == 0)
			{
				return string.Empty;
			}
			else
			{
                // The brackets make the slicer a tuple, for example "WHERE ([Measures].[A],
                // [B].[C])".
                collectionElement.WrapExpressionWithBrackets = new string[] { "(", ")" };

				return "WHERE " + collectionElement.MdxExpression;
			}

        }
        #endregion Virtual
		#endregion Protected
		#endregion Methods
	}
}
