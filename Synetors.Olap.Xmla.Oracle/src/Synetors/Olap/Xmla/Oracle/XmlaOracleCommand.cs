using System;


namespace Synetors.Olap.Xmla.Oracle
{
    // Class that controls executing of the XMLA commands for the Oracle Database data source.
    public class XmlaOracleCommand : XmlaCommand
    {
        #region Constants

        /// <summary>
        /// Requested as a dimension property on both axes so each returned member carries its
        /// ancestor names.
        /// </summary>
        protected const string AncestorNamesPropertyStringConstant = "ANCESTOR_NAMES";

        #endregion // Constants

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the XmlaOracleCommand class.
        /// </summary>
        /// <param name="connection">Xmla connection.</param>
        public XmlaOracleCommand(XmlaOracleConnection connection)
            : base(connection)
        {
        }

        #endregion // Constructors

        #region Base Overrides

        /// <summary>
        /// Overwrites the query's dimension properties on every call, so any properties set earlier
        /// on either axis are dropped in favour of ANCESTOR_NAMES alone.
        /// </summary>
        protected override string GenerateCommand(IMdxQuery query)
        {
            // set the default properties
            query.MdxSettings.DimensionPropertiesOnColumns.Clear();
            query.MdxSettings.DimensionPropertiesOnColumns.Add(XmlaOracleCommand.AncestorNamesPropertyStringConstant);

            query.MdxSettings.DimensionPropertiesOnRows.Clear();
            query.MdxSettings.DimensionPropertiesOnRows.Add(XmlaOracleCommand.AncestorNamesPropertyStringConstant);


            // update the hierarchies' expressions - for example the Level.MemberCount
            // changes are not reflected until the expression is regenerated
            if (query.ColumnAxis != null)
                query.ColumnAxis.RebuildExpression();
            // Either axis may be null; only the present ones are rebuilt before the builder reads
            // their expressions.
            if (query.RowAxis != null)
                query.RowAxis.RebuildExpression();

            MdxQueryBuilder builder = new MdxOracleQueryBuilder(query.MdxSettings);

            string commandText = builder.BuildMdxQuery(
                query.ColumnAxis, query.RowAxis, query.SlicerAxis, query.CalculatedMembersCache, query.Cube.UniqueName);

            return commandText;
        }

        /// <summary>
        /// Reduces a space-separated unique name to its first bracketed chunk, e.g. "[Time] [Time]"
        /// gives "[Time]". Null or empty input gives an empty string.
        /// </summary>
        protected override string ResolveMemberParentUniqueName(string parentUniqueName)
        {
            if (string.IsNullOrEmpty(parentUniqueName))
                return string.Empty;

            // for oracle valid unique name looks like that:
            // [Time] [Time]
            // in this case after spliting the string we should get the first chunk of it: [Time].
            string[] members = parentUniqueName.Split(' ');
            string parentLevelUniqueName = members[0].Trim();
            // Strips the outer brackets before rewrapping, so the first chunk must be at least two
            // characters long or Substring throws.
            string parentData = parentLevelUniqueName.Substring(1, parentLevelUniqueName.Length - 2);
            return "[" + parentData + "]";
        }
        #endregion // Base Overrides
    }
}
