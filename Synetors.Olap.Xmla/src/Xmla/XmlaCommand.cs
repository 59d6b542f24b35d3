using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Xml.Linq;
using System.Xml.XPath;
using System.IO;
using System.Globalization;
using Synetors.Olap.Data.Xmla;
using Synetors.Olap.Data.Xmla.Provider;
using Synetors.Olap.Xmla.Core;
using Synetors.Olap.Data.Xmla.Provider.SqlAnalysisServices2008;
using Synetors.Olap.Data;
using Synetors.Olap.Data.Base;
using Synetors.Olap.Core;

namespace Synetors.Olap.Xmla
{
    /// <summary>
    /// Provides the exceute MDX capabilities.
    /// </summary>
    public class XmlaCommand
    {
        #region Constants

        #region Non-Empty Statement

        /// <summary>
        /// Constant represeting the CrossJoin string.
        /// </summary>
        protected const string CrossJoinStringConstant = "CrossJoin";

        /// <summary>
        /// Constant represeting the catalog property name string.
        /// </summary>
        protected const string CatalogPropertyNameStringConstant = "Catalog";

        /// <summary>
        /// Constant represeting the cube string. 
        /// </summary>
        protected const string CubePropertyNameStringConstant = "Cube";

        /// <summary>
        /// Constant represeting the data source info string. 
        /// </summary>
        protected const string DataSourceInfoStringConstant = "DataSourceInfo";

        /// <summary>
        /// Constant represeting the Statement string. 
        /// </summary>
        protected const string StatementStringConstant = "Statement";

        /// <summary>
        /// Constant represeting the Hierarchize string. 
        /// </summary>
        protected const string HierarchizeStringConstant = "Hierarchize";

        /// <summary>
        /// Constant represeting the DrilldownMember string. 
        /// </summary>
        protected const string DrilldownMemberStringConstant = "DrilldownMember";

        /// <summary>
        /// Constant represeting the DrilldownLevel string. 
        /// </summary>
        protected const string DrilldownLevelStringConstant = "DrilldownLevel";

        /// <summary>
        /// Constant represeting the AddCalculatedMembers string. 
        /// </summary>
        protected const string AddCalculatedMembersStringConstant = "AddCalculatedMembers";

        /// <summary>
        /// Constant represeting the open bracket (.
        /// </summary>
        protected const string OpenBracketStringConstant = "(";
        /// <summary>
        /// Constant represeting the close bracket ).
        /// </summary>
        protected const string CloseBracketStringConstant = ")";
        /// <summary>
        /// Constant represeting the open bracket {.
        /// </summary>
        protected const string OpenCurlyBracketStringConstant = "{";
        /// <summary>
        /// Constant represeting the closed bracket }.
        /// </summary>
        protected const string CloseCurlyBracketStringConstant = "}";
        /// <summary>
        /// Constant represeting the open bracket [.
        /// </summary>
        protected const string OpenSquareBracketStringConstant = "[";
        /// <summary>
        /// Constant represeting the closed bracket ].
        /// </summary>
        protected const string CloseSquareBracketStringConstant = "]";
        /// <summary>
        /// Constant represeting the comma character.
        /// </summary>
        protected const string CommaStringConstant = ",";
        /// <summary>
        /// Constant represeting the select cluase string.
        /// </summary>
        protected const string SelectStringConstant = "SELECT ";
        /// <summary>
        /// Constant representing the no empty string;
        /// </summary>
        protected const string NonEmptyStringConstant = " NON EMPTY ";
        /// <summary>
        /// Constant represeting the dimension properties string.
        /// </summary>
        protected const string AxisPropertiesStringConstant = " DIMENSION PROPERTIES";
        /// <summary>
        /// Constant represeting the children cardinality property string.
        /// </summary>
        protected const string ChildrenCardinalityPropertyStringConstant = " CHILDREN_CARDINALITY";
        /// <summary>
        /// Constant represeting the parent unique name property string.
        /// </summary>
        protected const string ParentUniqueNamePropertyStringConstant = " PARENT_UNIQUE_NAME";
        /// <summary>
        /// Constant represeting the columns axis string.
        /// </summary>
        protected const string ColumnsAxisStringConstant = " ON COLUMNS ";
        /// <summary>
        /// Constant represeting the rows axis string.
        /// </summary>
        protected const string RowsAxisStringConstant = " ON ROWS ";
        /// <summary>
        /// Constant represeting the from clause string.
        /// </summary>
        protected const string FromStringConstant = " FROM ";
        /// <summary>
        /// Constant represeting the where clause string.
        /// </summary>
        protected const string WhereStringConstant = " WHERE ";
        /// <summary>
        /// Constant represeting the Except string.
        /// </summary>
        protected const string ExceptStringConstant = "Except";   
        #endregion
        /// <summary>
        /// Constant represeting the with expression string.
        /// </summary>
        protected const string WithStringConstant = "WITH ";
        /// <summary>
        /// Constant represeting the set member name template.
        /// </summary>
        protected const string MemberNameTemplate = "{0}.{1}.[Set{2}_{3}]";
        /// <summary>
        /// Constant represeting the member clause string.
        /// </summary>
        protected const string MemberStringConstant = "MEMBER ";
        /// <summary>
        /// Constant represeting the as clause string.
        /// </summary>
        protected const string AsStringConstant = " AS ";
        /// <summary>
        /// Constant represeting the aggragate string.
        /// </summary>
        protected const string AggregateStringConstant = "Aggregate";
        /// <summary>
        /// Constant represents POST
        /// </summary>
        protected const string PostStringConstant = "POST";
        /// <summary>
        /// Constant represents Visual totals.
        /// </summary>
        protected const string VisualTotalsConstant = "VisualTotals";
        #endregion
        #region Members
        private readonly XmlaConnection _connection;
        private ICube _cube;
        #endregion

        #region Constructor
        /// <summary>
        /// XmlaCommand constructor.
        /// </summary>
        /// <param name="connection">A <see cref="XmlaConnection"/> object.</param>        
        public XmlaCommand(XmlaConnection connection)
        {
            _connection = connection;
        }
        #endregion

        #region Events

        /// <summary>
        /// Fired when a new <see cref="IXmlaSoapMethod"/> instance is crated.
        /// </summary>
        public event EventHandler<InitXmlaMethodEventArgs> InitXmlaMethod;
        /// <summary>
        /// Event fired when the <see cref="ExecuteCommandAsync(IMdxQuery)"/> method is completed.
        /// </summary>
        public event EventHandler<ExecuteCommandCompletedEventArgs> ExecuteCommandCompleted;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets a value indicating whether it should use native non-numeric values when generating query results.
        /// </summary>
        /// <remarks>
        /// This property is normally set to <c>false</c>, and then non-numeric values are generated by Presenation layer.
        /// This allows the values to properly reflect culture used within the application.
        /// 
        /// Alternatively, if one prefers the strings generated by the server itself, the property can be set to <c>true</c>.
        /// </remarks>
        public bool UseNativeNonNumericValues { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to put parents before children.
        /// </summary>
        internal bool ParentInFront { get; set; }

        /// <summary>
        /// Gets a value indicated whether the current command has been canceled.
        /// </summary>
        protected bool CancelPending { get; private set; }
        #endregion

        #region Methods
        #region ExecuteCommandCancelAsync

        /// <summary>
        /// Cancels the execute command.
        /// </summary>
        public void ExecuteCommandCancelAsync()
        {
            CancelPending = true;
        }
        #endregion

        #region ExecuteCommandAsync

        /// <summary>
        /// Executes a command asynchronously.
        /// </summary>
        /// <param name="query">A <see cref="IMdxQuery"/> object that hold the execution query information.</param>
        public void ExecuteCommandAsync(IMdxQuery query)
        {
            ExecuteCommandAsync(query, _connection);
        }

        /// <summary>
        /// Executes a command withing the specified connection.
        /// </summary>
        /// <param name="query"><see cref="IMdxQuery"/> object describing query to execute.</param>
        /// <param name="connection"><see cref="XmlaConnection"/> to execute query within.</param>
        public virtual void ExecuteCommandAsync(IMdxQuery query, XmlaConnection connection)
        {
            CancelPending = false;
            var mdx = GenerateCommand(query);

            // CancelPending is checked after the query text is built. A cancel requested before
            // this point sends no request and raises the completed event with the cancelled flag
            // set. The flag is reset at the start of each call, so later calls on this instance
            // run normally.
            if (CancelPending)
            {
                this.OnExecuteCommandCompleted(new ExecuteCommandCompletedEventArgs(null, null, true, query));
                return;
            }

            IList<KeyValueItem> additionalProperties = new List<KeyValueItem>();
            foreach (var p in connection.XmlaConnectionSettings.ExecuteProperties)
            {
                additionalProperties.Add(new KeyValueItem
                {
                    Key = p.PropertyName,
                    Value = p.Value
                });
            }

            // Catalog and Cube are added only when the connection's execute properties do not
            // already supply them; configured values take precedence.
            this.EnsureProperty(additionalProperties, XmlaCommand.CatalogPropertyNameStringConstant, query.Cube.CatalogName);
            this.EnsureProperty(additionalProperties, XmlaCommand.CubePropertyNameStringConstant, query.Cube.UniqueName);

            var provider = new Core.XmlaDataProvider(connection, this.OnInitXmlaMethod);
            var task = provider.ExecuteStatementAsync(mdx, additionalProperties, null);
            // The continuation runs on UITaskScheduler.Instance, so result handling and the
            // completed event run on that scheduler's thread.
            task.ContinueWith(t => this.XmlaServiceExecuteCompleted(t, query), UITaskScheduler.Instance);
        }

        private void EnsureProperty(IList<KeyValueItem> properties, string propertyName, string propertyValue)
        {
            // The property key is matched case-sensitively, so a configured key such as "catalog"
            // would not stop the default from being added.
            var property = properties.FirstOrDefault(p => p.Key == propertyName);
            if (property == null)
            {
                properties.Add(new KeyValueItem
                {
                    Key = propertyName,
                    Value = propertyValue
                });
            }
        }

        /// <summary>
        /// Adds the given <paramref name="propertyName"/> to the <paramref name="method"/> properties collection if 
        /// it is not already present there.
        /// </summary>
        /// <param name="method"><see cref="XmlaSoapMethod"/> indicating method to add properties to.</param>
        /// <param name="propertyName">Name of property to add to the collection.</param>
        /// <param name="catalogName">Name of catalog in which current query is being executed.</param>
        protected static void EnsureProperty(XmlaSoapMethod method, string propertyName, string catalogName)
        {
            // This overload works on a SOAP method's property collection instead of a key list,
            // and adds the property only when it is absent.
            if (!method.Properties.Contains(propertyName))
                method.Properties.Add(new XmlaQueryProperty(propertyName, catalogName));
        }

        #endregion

        #region GenerateCommand

        /// <summary>
        /// Generates the command string from the query.
        /// </summary>
        /// <param name="query">A <see cref="IMdxQuery"/> object.</param>
        /// <returns>A query string from the query.</returns>
        protected virtual string GenerateCommand(IMdxQuery query)
        {
            var builder = new MdxQueryBuilder(query.MdxSettings);            
            var mdx = builder.BuildMdxQuery(query.ColumnAxis, query.RowAxis, query.SlicerAxis, query.CalculatedMembersCache, query.Cube.UniqueName);          

            return mdx;
        }

        #endregion
        
        /// <summary>
        /// Generates a <see cref="ResultAxis"/> from a <see cref="Axis"/> object.
        /// </summary>
        /// <param name="axis"></param>
        /// <returns></returns>
        protected virtual ResultAxis GenerateAxis(Data.Xmla.Provider.SqlAnalysisServices2008.Axis axis)
        {
            var converted = new List<ITuple>();
            if (axis == null)
                return ResultAxis.Empty;

            var sets = axis.SetTypes
                .Where(tuple => tuple is Tuples)
                .Select(tuple => (Tuples) tuple);

            // Collect the known levels of the current cube.
            var knownLevels = 
                from d in _cube.Dimensions 
                from h in d.Hierarchies
                from l in h.Levels
                select l;

            // Only the first Tuples set on the axis is read. First() throws if the axis holds no
            // Tuples element.
            foreach (var set in sets.First().Children)
            {
                var members = new List<IMember>();
                foreach (var tupleNode in set.Members)
                {
                    var memberName = string.Empty;
                    var memberUniqueName = string.Empty;
                    var memberCaption = string.Empty;
                    var memberParentUniqueName = string.Empty;
                    var levelName = string.Empty;
                    var levelDepth = 0;
                    int childrenCardinality = 0;
                    var levelIsShowingInParentMeasureGroup = false;
                    var levelIsVirtual = false;
                    
                    foreach (var property in tupleNode.Properties)
                    {
                        switch (property.Name)
                        {
                            case "UName":
                                memberUniqueName = property.Value;
                                break;
                            case "Caption":
                                memberCaption = property.Value;
                                break;
                            case "PARENT_UNIQUE_NAME":
                            case "ANCESTOR_NAMES":
                                // resolve member parent unique name

                                memberParentUniqueName = ResolveMemberParentUniqueName(property.Value);
                                break;
                            case "LName":
                                levelName = property.Value;
                                break;
                            case "LNum":
                                // LNum and CHILDREN_CARDINALITY are parsed with the invariant
                                // culture; a non-integer value throws FormatException.
                                levelDepth = Int32.Parse(property.Value, CultureInfo.InvariantCulture);
                                break;
                            case "CHILDREN_CARDINALITY":
                                childrenCardinality = Int32.Parse(property.Value, CultureInfo.InvariantCulture);
                                break;
                            case "DisplayInfo":
                                // The DisplayInfo contains information about whether the member is
                                // displayed in the parent measure group and by calculations to other measure groups.
                                var displayInfo = UInt32.Parse(property.Value, CultureInfo.InvariantCulture);
                                // DisplayInfo is parsed as an unsigned 32-bit value; bit 16 marks
                                // a member shown in its parent measure group and bit 17 marks a
                                // virtual level. For example 0x30005 sets both flags and leaves 5.
                                if ((displayInfo & 0x0001 << 16) == (0x0001 << 16))
                                {
                                    // It's the bit with the value of 16th power of two.
                                    levelIsShowingInParentMeasureGroup = true;
                                }
                                if ((displayInfo & 0x0001 << 17) == (0x0001 << 17))
                                {
                                    levelIsVirtual = true;
                                }
                                // The low 16 bits, below the flags, give the children cardinality.
                                childrenCardinality = (int)(displayInfo & 0xFFFF);
                                break;
                        }
                    }

                    // Try to find known level.                    
                    var knownLevel = knownLevels.FirstOrDefault(l => l.UniqueName == levelName);

                    IMember knownMember = null;
                    Data.Xmla.SqlAnalysisServices2008.Member member;

                    if (knownLevel == null || 
                        !knownLevel.TryGetMember(memberUniqueName, out knownMember))
                    {
                        // We don't have level for this member.
                        // Repress such level presence.
                        if (knownLevel == null)
                            levelDepth = 0;

                        member = new Data.Xmla.SqlAnalysisServices2008.Member(
                            memberName, memberUniqueName, memberCaption,
                            memberParentUniqueName, levelName, levelDepth, 
                            knownLevel, childrenCardinality, 
                            levelIsShowingInParentMeasureGroup, 
                            levelIsVirtual, false);
                    }
                    else
                    {
                        // A member already loaded in its level reuses that member's UniqueId, so
                        // result tuples match the members already held by the cube model.
                        member = new Data.Xmla.SqlAnalysisServices2008.Member(
                            memberName, memberUniqueName, memberCaption,
                            memberParentUniqueName, levelName, levelDepth, 
                            knownLevel, childrenCardinality, 
                            levelIsShowingInParentMeasureGroup, 
                            levelIsVirtual, false, 
                            knownMember.UniqueId);
                    }

                    if (!string.IsNullOrEmpty(memberParentUniqueName) && knownLevel != null && levelDepth > 0)
                    {
                        // The parent is looked up one level above the member's depth. This assumes
                        // LNum matches the index into the hierarchy's Levels collection. A depth
                        // of 0 has no level above, so no lookup is made.
                        var parentLevel = knownLevel.ParentHierarchy.Levels[levelDepth - 1];

                        IMember parentMember;

                        // If the parent is not loaded in the level, TryGetMember leaves
                        // parentMember null, and the member is kept with no parent rather than
                        // failing.
                        parentLevel.TryGetMember(memberParentUniqueName, out parentMember);

                        member.ParentMember = parentMember;
                    }

                    members.Add(member);
                }

                var tuple = new Data.Xmla.SqlAnalysisServices2008.Tuple(new OlapElementCollection<IMember>(members));
                converted.Add(tuple);
            }

            return converted.Count == 0
                ? ResultAxis.Empty
                : new Data.Xmla.SqlAnalysisServices2008.ResultAxis(converted);
        }

        /// <summary>
        /// Resolve member parent unique name.
        /// </summary>
        /// <param name="parentUniqueName">Parent unique name.</param>
        /// <returns>Resolve member parent unique name.</returns>
        protected virtual string ResolveMemberParentUniqueName(string parentUniqueName)
        {
            return parentUniqueName;
        }

        /// <summary>
        /// Called when UI thread starts new XMLA method.
        /// </summary>
        /// <param name="method"></param>
        protected void OnInitXmlaMethod(IXmlaSoapMethod method)
        {
            var args = new InitXmlaMethodEventArgs(method);
            if (this.InitXmlaMethod != null)
            {
                this.InitXmlaMethod(this, args);
            }
        }

        /// <summary>
        /// Fires the <see cref="ExecuteCommandCompleted"/> event.
        /// </summary>
        /// <param name="args"></param>
        protected void OnExecuteCommandCompleted(ExecuteCommandCompletedEventArgs args)
        {
            if (this.ExecuteCommandCompleted != null)
                this.ExecuteCommandCompleted(this, args);
        }

        /// <summary>
        /// Called when the <see cref="ExecuteCommandAsync(IMdxQuery)"/> is completed.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnXmlaServiceExecuteCompleted(RequestCompletedEventArgs<ExecuteResponseResult> e)
        {
            var query = e.UserState as IMdxQuery;

            if (query == null)
                return;

            Result result = Result.Empty;

            // A cancel requested through ExecuteCommandCancelAsync after the request was sent is
            // honored here. The response is discarded and the event reports it as cancelled.
            if (e.Error == null && !e.Cancelled && !this.CancelPending)
            {
                if (e.Result != null)
                {
                    var elementResult = e.Result.Return;

                    try
                    {
                        var axes = Deserializer.GetAxes(elementResult);
                        var cellData = Deserializer.GetCellData(elementResult);

                        Data.Xmla.Provider.SqlAnalysisServices2008.Axis columnAxis = null;
                        // Column and row axes are read by position from the response. When the
                        // query has no column axis, the row axis is the first returned axis.
                        if (query.ColumnAxis != null)
                            columnAxis = axes.AxesCollection.ElementAt(0);

                        Data.Xmla.Provider.SqlAnalysisServices2008.Axis rowAxis = null;
                        if (query.RowAxis != null)
                            rowAxis = axes.AxesCollection.ElementAt(columnAxis == null ? 0 : 1);

                        result = GenerateResult(columnAxis, rowAxis, cellData, query);
                    }
                    catch (Exception ex)
                    {
                        var errorArgs = new ExecuteCommandCompletedEventArgs(result, ex, e.Cancelled, e.UserState);

                        if (ExecuteCommandCompleted != null)
                            ExecuteCommandCompleted(this, errorArgs);
                        return;
                    }
                }
            }

            var args = new ExecuteCommandCompletedEventArgs(result, e.Error, e.Cancelled || this.CancelPending, e.UserState);

            if (ExecuteCommandCompleted != null)
                ExecuteCommandCompleted(this, args);
        }

        private void FillCellData(ICell[,] cells, CellData cellData)
        {
            var cols = cells.GetLength(1);

            foreach (Data.Xmla.Provider.SqlAnalysisServices2008.Cell cell in cellData.Cells)
            {
                var rawValue = from property in cell.Properties
                               where property.Name == "Value"
                               select property.Value;
                var formattedValue = from property in cell.Properties
                                     where property.Name == "FmtValue"
                                     select property.Value;

                // CellOrdinal is row-major over the column count. With 4 columns, ordinal 9 goes
                // to row 2, column 1. With zero columns the modulo throws.
                var column = cell.CellOrdinal % cols;
                var row = cell.CellOrdinal / cols;

                var cellRawValue = rawValue.FirstOrDefault();
                var cellFormattedValue = formattedValue.FirstOrDefault();

                double doubleValue;
                // Values are parsed with the invariant culture because the server sends them
                // culture-neutral. Non-numeric values are stored only when
                // UseNativeNonNumericValues is true; otherwise the cell stays null.
                if (Double.TryParse(cellRawValue,
                                    NumberStyles.Float,
                                    CultureInfo.InvariantCulture, out doubleValue))
                {
                    cells[row, column] = new Data.Base.Cell(doubleValue, cellFormattedValue);
                }
                else if (UseNativeNonNumericValues)
                {
                    cells[row, column] = new Data.Base.Cell(cellRawValue, cellFormattedValue);
                }
            }
        }

        private Result GenerateResult(Data.Xmla.Provider.SqlAnalysisServices2008.Axis columnAxis,
                                                          Data.Xmla.Provider.SqlAnalysisServices2008.Axis rowAxis,
                                                          Data.Xmla.Provider.SqlAnalysisServices2008.CellData cellData,
                                                          IMdxQuery query)
        {
            // _cube is set only for the span of axis generation, because GenerateAxis reads it to
            // resolve levels and members. It is cleared afterwards.
            _cube = query.Cube;

            ResultAxis cA = this.GenerateAxis(columnAxis);
            ResultAxis rA = this.GenerateAxis(rowAxis);

            // The grid is sized rows by columns from the converted axes. The shared empty axis
            // holds one tuple, so neither dimension is zero.
            var cells = new ICell[rA.Tuples.Count, cA.Tuples.Count];

            // SlicerAxis is cast to MdxSlicerAxis, so any other slicer type throws here. Cell
            // values are filled only when a measure filter is present.
            if (((MdxSlicerAxis) query.SlicerAxis).MeasureFilter != null)
            {
                this.FillCellData(cells, cellData);
            }

            _cube = null;

            // Result.Empty is returned only when both axes are the shared Empty instance and the
            // first cell is null.
            if (ReferenceEquals(cA, ResultAxis.Empty) && 
                ReferenceEquals(rA, ResultAxis.Empty) && 
                cells[0, 0] == null)
            {
                return Result.Empty;
            }

            return new Result(rA, cA, cells);
        }

        private void XmlaServiceExecuteCompleted(System.Threading.Tasks.Task<Synetors.Olap.Core.Data.Result> task, IMdxQuery query)
        {
            ExecuteResponseResult response = null;
            // task.Result is read only when the task neither faulted nor was cancelled, because
            // reading it otherwise throws. The source XML is reparsed into an element for the
            // deserializer.
            if (!task.IsFaulted && !task.IsCanceled)
            {
                var textReader = new StringReader(task.Result.SourceXml);
                response = new ExecuteResponseResult();
                response.Return = XElement.Load(textReader);
            }
            var e = new RequestCompletedEventArgs<ExecuteResponseResult>(response, 
                task.Exception, task.IsCanceled, query);
            this.OnXmlaServiceExecuteCompleted(e);
        }

        #endregion
    }

    internal abstract class FilterExpressionWrapper
    {
        IEnumerable<IFilterExpression> _filterExpressions;

        protected FilterExpressionWrapper(IEnumerable<IFilterExpression> filterExpressions, ILevel level)
        {
            this.Level = level;
            _filterExpressions = filterExpressions;
        }

        public ILevel Level { get; private set; }

        public abstract string GetMdxExpression();

        public virtual IEnumerable<IFilterExpression> GetFilterExpressions()
        {
            return _filterExpressions;
        }
    }

    internal abstract class ValueFilterExpressionWrapper : FilterExpressionWrapper
    {
        protected ValueFilterExpressionWrapper(IEnumerable<IFilterExpression> filterExpressions, ILevel level, IMeasure measure)
            : base(filterExpressions, level)
        {
            this.Measure = measure;
        }

        public IMeasure Measure { get; private set; }
    }

    internal class MdxTopValueFilterWrapper : ValueFilterExpressionWrapper
    {
        const string FilterSetNameString = "FilterSet_";
        const string TupleSubsetNameString = "TupleSubset_";
        const string TabsSymbol = "  ";

        bool _isExpressionReady;
        string _expression;
        static long setCounter = 1;


        public MdxTopValueFilterWrapper(IEnumerable<IFilterExpression> filterExpression, ILevel level, IMeasure measure, int hierarchyIndex)
            : base(filterExpression, level, measure)
        {
            this.HierarchyIndex = hierarchyIndex;
            // Set and subset names take a shared static counter, so each wrapper gets distinct
            // names within a query. The increment is not synchronized across threads.
            FilterSetName = "[" + FilterSetNameString + setCounter + "]";
            TupleSubsetName = "[" + TupleSubsetNameString + setCounter + "]";

            // Only the first filter expression is kept, and it must be a
            // TopValueConditionExpression or the cast throws. With an empty sequence the property
            // stays null.
            foreach (IFilterExpression expression in filterExpression)
            {
                var fe = (TopValueConditionExpression) expression;
                this.TopValueConditionExpression = fe;
                break;
            }

            setCounter++;
        }

        public TopValueConditionExpression TopValueConditionExpression { get; set; }
        public int HierarchyIndex { get; private set; }
        public string FilterSetName { get; private set; }
        public string TupleSubsetName { get; private set; }

        public override IEnumerable<IFilterExpression> GetFilterExpressions()
        {
            // Only the single kept top value condition is returned; any further expressions passed
            // to the constructor are dropped.
            return new List<TopValueConditionExpression>() { this.TopValueConditionExpression };
        }

        public override string GetMdxExpression()
        {
            /* C(X, N)
             * "BottomCount",  "TopCount"
             * "BottomPercent","TopPercent"
             * "BottomSum",    "TopSum"
             */
            StringBuilder builder = new StringBuilder();


            string mdxFunction = this.GetMdxFunctionName();
            // The expression iterates the named filter set through its Current member. The caller
            // must define FilterSetName in the surrounding query.
            string expression = FilterSetName + ".Current";
            int tabs = 0;

            builder.Append(mdxFunction + Environment.NewLine);
            builder.Append("(" + Environment.NewLine);

            tabs++;
            string tabSpace = GetTabsOffset(tabs);
            builder.Append(tabSpace + "Filter" + Environment.NewLine);
            builder.Append(tabSpace + "(" + Environment.NewLine);

            tabs++;
            tabSpace = GetTabsOffset(tabs);
            builder.Append(tabSpace + "Except" + Environment.NewLine);
            builder.Append(tabSpace + "(" + Environment.NewLine);

            tabs++;
            tabSpace = GetTabsOffset(tabs);
            builder.Append(tabSpace + "DrillDownLevel" + Environment.NewLine);
            builder.Append(tabSpace + "(" + Environment.NewLine);

            tabs++;
            tabSpace = GetTabsOffset(tabs);
            // The current tuple is aliased as TupleSubsetName so the Except step below can remove
            // it from its own drilldown. The result keeps only the children.
            builder.Append(tabSpace + expression + " AS " + TupleSubsetName + ", " + Environment.NewLine);
            builder.Append(tabSpace + ", " + this.HierarchyIndex + Environment.NewLine);

            tabs--;
            tabSpace = GetTabsOffset(tabs);
            builder.Append(tabSpace + ")" + Environment.NewLine);
            builder.Append(tabSpace + "," + TupleSubsetName + Environment.NewLine);

            tabs--;
            tabSpace = GetTabsOffset(tabs);
            builder.Append(tabSpace + ")" + Environment.NewLine);
            // Tuples whose measure is empty are filtered out before ranking.
            builder.Append(tabSpace + ", (NOT IsEmpty(" + this.Measure.UniqueName + "))" + Environment.NewLine);

            tabs--;
            tabSpace = GetTabsOffset(tabs);
            builder.Append(tabSpace + ")" + Environment.NewLine);

            // The condition value is appended with its default string form, so its output depends
            // on the current culture.
            builder.Append(tabSpace + ", " + this.TopValueConditionExpression.Value + Environment.NewLine);
            builder.Append(tabSpace + ", " + this.Measure.UniqueName + Environment.NewLine);

            tabs--;
            tabSpace = GetTabsOffset(tabs);
            builder.Append(")" + Environment.NewLine);

            return builder.ToString();
        }

        private string GetMdxFunctionName()
        {
            /* C(X, N)
             * "BottomCount",  "TopCount"
             * "BottomPercent","TopPercent"
             * "BottomSum",    "TopSum"
             */
            string mdxFunction = (this.TopValueConditionExpression.IsTop == true) ? "Top" : "Bottom";

            switch (this.TopValueConditionExpression.Condition)
            {
                case TopValueFilterCondition.Count:
                    mdxFunction += "Count";
                    break;
                case TopValueFilterCondition.Sum:
                    mdxFunction += "Sum";
                    break;
                case TopValueFilterCondition.Percent:
                    mdxFunction += "Percent";
                    break;
            }

            return mdxFunction;
        }

        string GetTabsOffset(int tabs)
        {
            // The indent is two spaces per level; for example 3 levels gives six spaces.
            if (tabs == 0)
                return string.Empty;

            string tabSpace = TabsSymbol;
            for (int i = 1; i < tabs; i++)
            {
                tabSpace += TabsSymbol;
            }

            return tabSpace;
        }
    }
}
