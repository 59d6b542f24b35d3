/*
 * Runs an MDX query over XMLA and turns the reply into a result of row and column axes plus a cell
 * grid. ExecuteCommandAsync builds the statement from the query, merges the connection's execute
 * properties with Catalog, Cube and Format, and starts the provider call; its continuation wraps
 * the task in RequestCompletedEventArgs for OnXmlaServiceExecuteCompleted. That handler
 * deserialises axes and cells, GenerateResult converts each axis with GenerateAxis and places
 * cells with FillCellData, and ExecuteCommandCompleted reports result, error and cancel state. A
 * cancel flag and a cube field used during axis conversion are the instance state these steps
 * share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Synetors.Olap.Data.Xmla.SqlAnalysisServices2008;
using Synetors.Olap.Data.Xmla.Provider.SqlAnalysisServices2008;
using Synetors.Olap.Xmla.Core;
using Synetors.Olap.Data;
using Synetors.Olap.Data.Base;
using System.Xml.Linq;
using System.Globalization;
using Synetors.Olap.Core;
using Synetors.Olap.Core.Data;
using XmlaMdMember = Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.Member;
using XmlaMdTuple = Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.Tuple;

namespace Synetors.Olap.Xmla
{
	/// <summary>
	/// Main api for executing commands against the xmla server
	/// </summary>
	public class XmlaCommand
	{
		/// <summary>
		/// Occurs when command execution is completed.
		/// </summary>
		public event EventHandler<ExecuteCommandCompletedEventArgs> ExecuteCommandCompleted;

		/// <summary>
		/// Occurs when the Xmla soap method is initialized
		/// </summary>
		public event EventHandler<InitXmlaMethodEventArgs> InitXmlaMethod;

		/// <summary>
		/// Connection used by the single-argument ExecuteCommandAsync overload; the two-argument
		/// overload uses the one passed to it instead.
		/// </summary>
		private readonly XmlaConnection _connection;
        /// <summary>
        /// Cube of the query whose result is being built; null outside GenerateResult.
        /// </summary>
        ICube _cube;
		#region Constants
		
		/// <summary>
		/// MDX keywords and punctuation; several carry leading or trailing spaces so they can be
		/// joined directly, as in SELECT followed by a set and then ON COLUMNS.
		/// </summary>
		protected const string CrossJoinStringConstant = "CrossJoin";
		protected const string CatalogPropertyNameStringConstant = "Catalog";
		protected const string CubePropertyNameStringConstant = "Cube";
		protected const string DataSourceInfoStringConstant = "DataSourceInfo";
		protected const string StatementStringConstant = "Statement";
		protected const string HierarchizeStringConstant = "Hierarchize";
		protected const string DrilldownMemberStringConstant = "DrilldownMember";
		protected const string DrilldownLevelStringConstant = "DrilldownLevel";
		protected const string AddCalculatedMembersStringConstant = "AddCalculatedMembers";
		protected const string OpenBracketStringConstant = "(";
		protected const string CloseBracketStringConstant = ")";
		protected const string OpenCurlyBracketStringConstant = "{";
		protected const string CloseCurlyBracketStringConstant = "}";
		protected const string OpenSquareBracketStringConstant = "[";
		protected const string CloseSquareBracketStringConstant = "]";
		protected const string CommaStringConstant = ",";
		protected const string SelectStringConstant = "SELECT ";
		protected const string NonEmptyStringConstant = " NON EMPTY ";
		protected const string AxisPropertiesStringConstant = " DIMENSION PROPERTIES";
		protected const string ChildrenCardinalityPropertyStringConstant = " CHILDREN_CARDINALITY";
		protected const string ParentUniqueNamePropertyStringConstant = " PARENT_UNIQUE_NAME";
		protected const string ColumnsAxisStringConstant = " ON COLUMNS ";
		protected const string RowsAxisStringConstant = " ON ROWS ";
		protected const string FromStringConstant = " FROM ";
		protected const string WhereStringConstant = " WHERE ";
		protected const string ExceptStringConstant = "Except";
		protected const string WithStringConstant = "WITH ";
		/// <summary>
		/// Composite format with four arguments: A, B, 1 and 2 produce A.B.[Set1_2].
		/// </summary>
		protected const string MemberNameTemplate = "{0}.{1}.[Set{2}_{3}]";
		protected const string MemberStringConstant = "MEMBER ";
		protected const string AsStringConstant = " AS ";
		protected const string AggregateStringConstant = "Aggregate";
		protected const string PostStringConstant = "POST";
		protected const string VisualTotalsConstant = "VisualTotals";
		#endregion Constants

		/// <summary>
		/// Initializes a new instance of the <see cref="XmlaCommand" /> class.
		/// </summary>
		/// <param name="connection">The connection.</param>
		public XmlaCommand(XmlaConnection connection)
		{
			this._connection = connection;
		}

		/// <summary>
		/// Read by FillCellData for cells whose Value does not parse as a number.
		/// </summary>
		private bool m_useNativeNonNumericValues;
		public bool UseNativeNonNumericValues
		{
			set
			{ this.m_useNativeNonNumericValues = value; }
			get { return this.m_useNativeNonNumericValues; }
		}

		/// <summary>
		/// Set by ExecuteCommandCancelAsync and checked twice, after the MDX is generated and again
		/// when the reply arrives; each check clears it once it has acted.
		/// </summary>
		private bool m_cancelPending;
		protected bool CancelPending
		{
			get { return this.m_cancelPending; }
		}


		private bool m_parentInFront;
		internal bool ParentInFront
		{
			set
			{ this.m_parentInFront = value; }
			get { return this.m_parentInFront; }
		}

		/// <summary>
		/// Executes the command cancel async.
		/// </summary>
		public void ExecuteCommandCancelAsync()
		{
			// Only raises the flag; the provider call is not touched here, but a statement not yet
			// sent is dropped, and a reply that arrives later is discarded and reported as
			// cancelled.
			this.m_cancelPending = true;
		}

        /// <summary>
        /// Runs the query on the connection given to the constructor.
        /// </summary>
        public void ExecuteCommandAsync(IMdxQuery query)
        {
            this.ExecuteCommandAsync(query, this._connection);
        }

		/// <summary>
		/// Excutes the mdx query. Command will be executed using provided xmla connection.
		/// </summary>
		/// <param name="query">The query.</param>
		/// <param name="connection">The xmla connection.</param>
		public virtual void ExecuteCommandAsync(IMdxQuery query, XmlaConnection connection)
		{
			// Generating before the cancel check means a cancel requested while the statement is
			// being built still stops the send.
			string mdxCommand = this.GenerateCommand(query);
            // A cancel caught here clears the flag and returns without raising
            // ExecuteCommandCompleted.
            if (CancelPending)
            {
                this.m_cancelPending = false;
                return;
            }

            // Connection-level execute properties are copied first, so an entry there for Catalog,
            // Cube or Format wins over the values ensured below.
            IList<KeyValueItem> properties = new List<KeyValueItem>();
            foreach (var p in connection.XmlaConnectionSettings.ExecuteProperties)
            {
                properties.Add(new KeyValueItem() { Key = p.PropertyName, Value = p.Value });
            }
            // Catalog and Cube come from the query's cube and Format is fixed to Native, each
            // added only when no property with that exact key is already in the list.
            this.EnsureProperty(properties, CatalogPropertyNameStringConstant, query.Cube.CatalogName);
            this.EnsureProperty(properties, CubePropertyNameStringConstant, query.Cube.UniqueName);
            this.EnsureProperty(properties, "Format", "Native");

            // OnInitXmlaMethod is handed over as a callback, so InitXmlaMethod is raised whenever
            // the provider invokes it.
            var xmlaProvider = new XmlaDataProvider(connection, OnInitXmlaMethod);

            // Success, fault and cancellation all flow through the continuation, which passes the
            // query along so the handler can rebuild the result against it.
            xmlaProvider.ExecuteStatementAsync(mdxCommand, properties, null)
                .ContinueWith(t => { this.XmlaServiceExecuteCompleted(t, query); });
        }

        /// <summary>
        /// Keys are compared with string equality, which is case-sensitive: a setting named catalog
        /// would not stop Catalog from being added.
        /// </summary>
        private void EnsureProperty(IList<KeyValueItem> properties, string propertyName, string propertyValue)
        {
            if (properties.FirstOrDefault(p => p.Key == propertyName) == null)
            {
                properties.Add(new KeyValueItem() { Key = propertyName, Value = propertyValue });
            }
        }

		/// <summary>
		/// Ensures the property.
		/// </summary>
		/// <param name="method">The method.</param>
		/// <param name="propertyName">Name of the property.</param>
		/// <param name="catalogName">Name of the catalog.</param>
		protected static void EnsureProperty(XmlaSoapMethod method, string propertyName, string catalogName)
		{
			// Same rule as the list overload, applied to the SOAP method: the property is added
			// only when its collection has no entry for the name.
			if (!method.Properties.Contains(propertyName)) 
				method.Properties.Add(new XmlaQueryProperty(propertyName, catalogName));
		}

		/// <summary>
		/// Generates the MDX command.
		/// </summary>
		/// <param name="query">The query.</param>
		protected virtual string GenerateCommand(IMdxQuery query)
		{
            // A new MdxQueryBuilder is made for each call from the query's settings and given the
            // three axes, the calculated members cache and the cube's unique name.
            return new MdxQueryBuilder(query.MdxSettings).BuildMdxQuery(query.ColumnAxis, query.RowAxis, query.SlicerAxis,
                query.CalculatedMembersCache, query.Cube.UniqueName);
		}

		/// <summary>
		/// Generates the result axes.
		/// </summary>
		/// <param name="axis">The axis.</param>
        protected virtual Synetors.Olap.Data.Base.ResultAxis GenerateAxis(Axis axis)
		{
            var result = new List<ITuple>();

            // A null axis, which the handler passes when the query has no such axis, maps to the
            // shared empty result axis.
            if (axis == null)
            {
                return Synetors.Olap.Data.Base.ResultAxis.Empty;
            }

            // Only the first Tuples set of the axis is read; First throws
            // InvalidOperationException when the axis has none.
            var tuples = from t in axis.SetTypes
                         where t is Tuples
                         select (Tuples)t;

            // Flattened list of every level of every hierarchy in the cube; the query is lazy, so
            // it is enumerated again for each member lookup below.
            var levels = from d in _cube.Dimensions
                         from h in d.Hierarchies
                         from l in h.Levels
                         select l;

            // One result tuple is built for each tuple in the reply, keeping their order.
            foreach (var resultTuple in tuples.First().Children)
            {
                List<IMember> members = new List<IMember>();
                // Each element is cast to the provider Member type; any other type throws
                // InvalidCastException.
                foreach (Synetors.Olap.Data.Xmla.Provider.SqlAnalysisServices2008.Member resultMember in resultTuple.Members)
                {
                    // Defaults that stand when the reply omits a property; nothing below assigns
                    // the GUID.
                    string member_GUID = string.Empty;
                    string member_unitUniqueName = string.Empty;
                    string member_Caption = string.Empty;
                    string member_parentUnitUniqueName = string.Empty;
                    string member_LNAme = string.Empty;
                    int member_LNum = 0;
                    int member_childrenCount = 0;
                    bool member_hasChildren = false;
                    bool member_isAggregable = false;

                    /* SSAS2005 result example
                    <Member Hierarchy="[Product]">
                        <UName>[Product].[Categories].&amp;[1]</UName>
                        <Caption>Beverages</Caption>
                        <LName>[Product].[Categories].[Category Name]</LName>
                        <LNum>0</LNum>
                        <ChildrenCardinality>8</ChildrenCardinality>
                    </Member>
                
                    <Member Hierarchy="[Product]">
                        <UName>[Product].[Products].&amp;[1]</UName>
                        <Caption>Chai</Caption>
                        <LName>[Product].[Products].[Product]</LName>
                        <LNum>1</LNum>
                        <DisplayInfo>196608</DisplayInfo>
                        <PARENT_UNIQUE_NAME>[Product].[Categories].&amp;[1]</PARENT_UNIQUE_NAME>
                    </Member>
                    */

                    /*SSAS2012 result example
                    <Member Hierarchy="[Sales Reason]">
                        <UName>[Sales Reason].[Sales Reason].&amp;[15]</UName>
                        <Caption>Review</Caption>
                        <LName>[Sales Reason].[Sales Reason].&amp;[Sales Reason]</LName>
                        <LNum>0</LNum>
                        <DisplayInfo>131072</DisplayInfo>
                        <ANCESTOR_NAMES>&lt;ROOT UName="[Sales Reason].[Sales Reason].[All]"&gt;&lt;Level UName="[Sales Reason].[Sales Reason].[Sales Reason]"&#47;&gt;&lt;/ROOT&gt;</ANCESTOR_NAMES>
                    </Member> 
                    */

                    foreach (XmlaProperty property in resultMember.Properties)
                    {
                        // Properties may come in any order and a later value overwrites an earlier
                        // one; whichever of CHILDREN_CARDINALITY and DisplayInfo comes last sets
                        // the child count.
                        switch (property.Name)
                        {
                            case ("UName"):
                                member_unitUniqueName = property.Value;
                                break;
                            case ("Caption"):
                                member_Caption = property.Value;
                                break;
                            case ("PARENT_UNIQUE_NAME"):
                            // Both names feed the parent through ResolveMemberParentUniqueName,
                            // which derived commands may override to reshape the value.
                            case ("ANCESTOR_NAMES"):
                                member_parentUnitUniqueName = this.ResolveMemberParentUniqueName(property.Value);
                                break;
                            case ("LName"):
                                member_LNAme = property.Value;
                                break;
                            case ("LNum"):
                                // Parsed with the invariant culture; text that is not an integer
                                // throws FormatException, which OnXmlaServiceExecuteCompleted
                                // catches and reports as the error.
                                member_LNum = Int32.Parse(property.Value,CultureInfo.InvariantCulture);
                                break;
                            case ("CHILDREN_CARDINALITY"):
                                member_childrenCount = Int32.Parse(property.Value,CultureInfo.InvariantCulture);
                                break;
                            case ("DisplayInfo"):
                                /*
                                According to the info on msdn:
                                131072 - [isPlaceholderMember] Indicates that the member is a placeholder. A placeholder member has no data, and is not aggregated.
                                65536 - [hasChildren] Indicates that the member has children.
                                262144 -[isDataMember] Indicates that the member is a data member.
                                524288  - [isAggregable] Indicates that the member is aggregable across the hierarchy.
                                */

                                UInt32 displayInfo = UInt32.Parse(property.Value,CultureInfo.InvariantCulture);

                                if ((displayInfo & 65536) == 65536)
                                {
                                    member_hasChildren = true;
                                }
                                // Bit 131072 fills the member's second flag, which the base member
                                // reads as parent-same-as-previous, the XMLA meaning of this bit.
                                if ((displayInfo & 131072) == 131072)
                                {
                                    member_isAggregable = true;
                                }

                                // The flag bits are masked out and the low 16 bits are stored as
                                // the child count; 196608 (65536 + 131072) gives 0.
                                member_childrenCount = (int)(displayInfo & 0xFFFF);

                                break;
                        }
                    }

                    // The level is found by matching LName against each cube level's unique name;
                    // no match leaves currentLevel null.
                    ILevel currentLevel = levels.FirstOrDefault(l => l.UniqueName == member_LNAme);
                    IMember move = null;

                    XmlaMdMember resultTupleMember;
                    // With a known level and a member found in it, the new member carries that
                    // cube member's UniqueId; otherwise it is built without one.
                    if (currentLevel == null || !currentLevel.TryGetMember(member_unitUniqueName, out move))
                    {
                        if (currentLevel == null)
                        {
                            // An unknown level also forces LNum to 0, which skips the parent
                            // lookup below.
                            member_LNum = 0;
                        }

                        resultTupleMember = new XmlaMdMember(member_GUID, member_unitUniqueName,
                            member_Caption, member_parentUnitUniqueName,
                            member_LNAme, member_LNum,
                            currentLevel, member_childrenCount,
                            member_hasChildren, member_isAggregable, false);
                    }
                    else
                    {
                        resultTupleMember = new XmlaMdMember(member_GUID, member_unitUniqueName,
                            member_Caption, member_parentUnitUniqueName,
                            member_LNAme, member_LNum,
                            currentLevel, member_childrenCount,
                            member_hasChildren, member_isAggregable, false, move.UniqueId);
                    }

                    // Besides a positive LNum, a parent name and a known level are required; LNum
                    // 2, for example, searches Levels[1] of the level's hierarchy.
                    if (!string.IsNullOrEmpty(member_parentUnitUniqueName) && currentLevel != null && member_LNum > 0)
                    {
                        IMember parentMember;
                        // The parent is looked up one level up in the same hierarchy; LNum 0 has
                        // no level above, so no lookup is made. Leaves ParentMember null when the
                        // lookup fails.
                        currentLevel.ParentHierarchy.Levels[member_LNum - 1].TryGetMember(member_parentUnitUniqueName, out parentMember);
                        resultTupleMember.ParentMember = parentMember;
                    }
                    members.Add(resultTupleMember);
                }
                // Members keep the order they had in the reply tuple.
                var resTuple = new XmlaMdTuple(new OlapElementCollection<IMember>(members));
                result.Add(resTuple);
            }

            // A Tuples set with no children yields the shared empty axis rather than an empty new
            // one.
            if (result.Count == 0)
            {
                return Synetors.Olap.Data.Base.ResultAxis.Empty;
            }

            return new Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.ResultAxis(result);
		}

		/// <summary>
		/// Hook for derived commands; here the PARENT_UNIQUE_NAME or ANCESTOR_NAMES value is
		/// returned exactly as received.
		/// </summary>
		protected virtual string ResolveMemberParentUniqueName(string parentUniqueName)
		{
			return parentUniqueName;
		}

		/// <summary>
		/// Called when InitXmlaMethod event occurs.
		/// </summary>
		/// <param name="method">The method.</param>
		protected void OnInitXmlaMethod(IXmlaSoapMethod method)
		{
			// The method is wrapped in event args before any subscriber check, and handlers run
			// synchronously on the provider's calling thread.
			InitXmlaMethodEventArgs args = new InitXmlaMethodEventArgs(method);
			if (this.InitXmlaMethod != null)
				this.InitXmlaMethod(this, args);
		}


        /// <summary>
        /// Raises ExecuteCommandCompleted for derived classes; the completion handler in this class
        /// raises the event directly instead.
        /// </summary>
        protected void OnExecuteCommandCompleted(ExecuteCommandCompletedEventArgs args)
        {
            if (this.ExecuteCommandCompleted != null)
            {
                this.ExecuteCommandCompleted(this, args);
            }
        }

		/// <summary>
		/// Called when XmlaServiceExecuteCompleted event occurs.
		/// </summary>
		/// <param name="e">Event args.</param>
        protected virtual void OnXmlaServiceExecuteCompleted(RequestCompletedEventArgs<ExecuteResponseResult> e)
		{
			// The query arrives as the user state; without it the method returns early, raising no
			// event and leaving the cancel flag as it is.
			IMdxQuery query = e.UserState as IMdxQuery;
			if (query == null)
				return;

			Synetors.Olap.Data.Base.Result result = Synetors.Olap.Data.Base.Result.Empty;
			Exception error = e.Error;
			// The reply is converted only when the call succeeded, was cancelled neither by the
			// task nor by ExecuteCommandCancelAsync, and returned a result; in every other case
			// Result.Empty is reported.
			if (e.Error == null && !e.Cancelled && !this.CancelPending && e.Result != null)
			{
				var retNode = e.Result.Return;
				try
				{
					// Axes and cells are both read from the same Return node; a deserialisation
					// failure lands in the catch below.
					Synetors.Olap.Data.Xmla.Provider.SqlAnalysisServices2008.Axes axes = Deserializer.GetAxes(retNode);
					CellData cellData = Deserializer.GetCellData(retNode);

					// Axis positions follow which axes the query has: columns, if present, sit at
					// index 0, and rows at 1 after columns or at 0 in a rows-only query.
					Axis columnAxis = null;
					if (query.ColumnAxis != null)
					{
						columnAxis = axes.AxesCollection.ElementAt(0);
					}

					Axis rowAxis = null;
					if (query.RowAxis != null)
					{
						rowAxis = axes.AxesCollection.ElementAt(columnAxis == null ? 0 : 1);
					}

					result = this.GenerateResult(columnAxis, rowAxis, cellData, query);
				}
				catch(Exception dex)
				{
                    // A failure while building the result is reported once, by the event below.
                    error = dex;
				}
			}

			// A cancel from either source is reported, and the flag is cleared so the next
			// execution does not see it.
			bool cancelled = e.Cancelled || this.CancelPending;
			this.m_cancelPending = false;
			if (this.ExecuteCommandCompleted != null)
				this.ExecuteCommandCompleted(this, new ExecuteCommandCompletedEventArgs(result, error, cancelled, e.UserState));
		}

        private void FillCellData(ICell[,] cells, Synetors.Olap.Data.Xmla.Provider.SqlAnalysisServices2008.CellData cellData)
		{
			// The column count comes from the array's second dimension, which GenerateResult sizes
			// from the column axis.
			int columnsCount = cells.GetLength(1);

			foreach (Synetors.Olap.Data.Xmla.Provider.SqlAnalysisServices2008.Cell cell in cellData.Cells)
			{
				// Both queries are lazy and only their first match is used; a missing property
				// gives null.
				IEnumerable<string> valueS = from property in cell.Properties where property.Name=="Value" select property.Value;
				IEnumerable<string> fmtValue = from property in cell.Properties where property.Name == "FmtValue" select property.Value;
                    // Ordinals run across columns first: with 3 columns, ordinal 7 lands at row 7
                    // / 3 = 2 and column 7 % 3 = 1.
                    int colIndex = cell.CellOrdinal % columnsCount;
                    int rowIndex = cell.CellOrdinal / columnsCount;
                    
                     string actualValue = valueS.FirstOrDefault();
                     string fmtValueString = fmtValue.FirstOrDefault();
                    // NumberStyles.Float with the invariant culture accepts 1.5E3 as 1500 but
                    // rejects text containing thousands separators.
                    if (double.TryParse(actualValue, NumberStyles.Float, CultureInfo.InvariantCulture, out double value))
                    {
                        cells[rowIndex,colIndex] = new Synetors.Olap.Data.Base.Cell(value, fmtValueString);
                    }
                    else if(this.UseNativeNonNumericValues)
                    {
                        cells[rowIndex,colIndex] = new Synetors.Olap.Data.Base.Cell(actualValue, fmtValueString);
                    }
			}
		}

		private Synetors.Olap.Data.Base.Result GenerateResult(Axis columnAxis, Axis rowAxis, Synetors.Olap.Data.Xmla.Provider.SqlAnalysisServices2008.CellData cellData, IMdxQuery query)
		{
            // Must be set before GenerateAxis runs, since that method looks up levels in it.
            _cube = query.Cube;
			var colAxeResult = this.GenerateAxis(columnAxis);
			var rowAxeResult = this.GenerateAxis(rowAxis);

            // Rows form the first dimension: a 4-row, 3-column result gives a 4 by 3 grid indexed
            // as [row, column].
            ICell[,] cells = new ICell[rowAxeResult.Tuples.Count, colAxeResult.Tuples.Count];
			// Cells are filled only when the slicer has a measure filter, otherwise every cell
			// stays null; the slicer axis must be an MdxSlicerAxis for the cast to succeed.
			if (((MdxSlicerAxis)query.SlicerAxis).MeasureFilter != null)
				this.FillCellData(cells, cellData);

            _cube = null;

			// The shared empty axis holds one tuple, so with both axes empty the array is 1 by 1.
			if (colAxeResult == Synetors.Olap.Data.Base.ResultAxis.Empty && rowAxeResult == Synetors.Olap.Data.Base.ResultAxis.Empty && cells[0,0] == null) 
				return Synetors.Olap.Data.Base.Result.Empty;

		    // The constructor takes the row axis before the column axis.
		    var ret = new Synetors.Olap.Data.Base.Result(rowAxeResult, colAxeResult, cells);

		    return ret;
		}

        private void XmlaServiceExecuteCompleted(Task<Synetors.Olap.Core.Data.Result> task, IMdxQuery query)
        {
            // A faulted or cancelled task leaves the response null; task.Exception is an
            // AggregateException wrapping the failures when faulted and null otherwise.
            ExecuteResponseResult response = null;
            if (!task.IsFaulted && !task.IsCanceled)
            {
                // The cast requires the provider's source node to be an XElement; it becomes the
                // Return node the deserialiser reads.
                response = new ExecuteResponseResult()
                {
                    Return = (XElement)task.Result.SourceNode
                };
            }

            var args = new RequestCompletedEventArgs<ExecuteResponseResult>(response, task.Exception, task.IsCanceled, query);
            OnXmlaServiceExecuteCompleted(args);
        }

        private string TrunkUnusedSchemaStuff(string xml)
        {
            // Cuts from just after the first '>' through the end of </OlapInfo>, whose 11
            // characters account for the +11: <r><OlapInfo>x</OlapInfo><Axes/> becomes <r><Axes/>.
            int idx = xml.IndexOf('>')+1;
            int idx2 = xml.IndexOf("</OlapInfo>")+11;
            return  xml.Remove(idx, idx2 - idx);
        }
	}
}
