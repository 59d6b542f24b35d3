/*
 * Loads OLAP metadata and members from an XMLA server and builds them into the
 * SqlAnalysisServices2008 object model, reporting each load through the base class completion
 * events. Each Load method copies the connection's discover properties, adds catalog and cube
 * restrictions, starts a discover call on a fresh Core service and attaches a completion handler
 * that runs synchronously when the task finishes. The handlers convert the returned core objects
 * into model objects and attach them to the schema, cube, hierarchy, level or member passed along
 * as state. Dimension loading is a chain of dimensions, then hierarchies, then levels, and
 * LoadDimensionsCompleted is raised once, at the end or at the first failure. Member results are
 * routed by the type of the state object, so they fill a hierarchy, a level or a member's
 * children.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;
using Synetors.Olap.Core;
using Catalog = Synetors.Olap.Core.Data.Catalog;
using Cube = Synetors.Olap.Core.Data.Cube;
using Dimension = Synetors.Olap.Core.Data.Dimension;
using Hierarchy = Synetors.Olap.Core.Data.Hierarchy;
using Kpi = Synetors.Olap.Core.Data.Kpi;
using Level = Synetors.Olap.Core.Data.Level;
using Measure = Synetors.Olap.Core.Data.Measure;
using MeasureGroup = Synetors.Olap.Core.Data.MeasureGroup;
using MeasureGroupDimension = Synetors.Olap.Core.Data.MeasureGroupDimension;
using Member = Synetors.Olap.Core.Data.Member;
using Synetors.Olap.Data;
using Synetors.Olap.Data.Base;
using Axes = Synetors.Olap.Data.Xmla.Provider.SqlAnalysisServices2008.Axes;
using Axis = Synetors.Olap.Data.Xmla.Provider.SqlAnalysisServices2008.Axis;
using Cell = Synetors.Olap.Data.Xmla.Provider.SqlAnalysisServices2008.Cell;
using CellData = Synetors.Olap.Data.Xmla.Provider.SqlAnalysisServices2008.CellData;
using DeserializeException = Synetors.Olap.Data.Xmla.Provider.SqlAnalysisServices2008.DeserializeException;
using Deserializer = Synetors.Olap.Data.Xmla.Provider.SqlAnalysisServices2008.Deserializer;
using System.Threading.Tasks;

namespace Synetors.Olap.Xmla
{
	/// <summary>
	/// Represents an XMLA Data Provider.
	/// </summary>
	public class XmlaDataProvider : DataProviderBase
	{
		#region Constants

		/// <summary>
		/// Names of XMLA schema rowsets, restriction columns and properties; they are sent to or
		/// read from the server exactly as written, so a changed value no longer matches what the
		/// server returns or expects.
		/// </summary>
		protected const string SchemaCatalogsStringConstant = "DBSCHEMA_CATALOGS";
		protected const string SchemaCubesStringConstant = "MDSCHEMA_CUBES";
		protected const string RestrictionListStringConstant = "RestrictionList";
		protected const string PropertyListStringConstant = "PropertyList";
		protected const string CatalogNameStringConstant = "CATALOG_NAME";
		protected const string DataSourceInfoStringConstant = "DataSourceInfo";
		protected const string CatalogPropertyNameStringConstant = "Catalog";
		protected const string SchemaNameStringConstant = "SCHEMA_NAME";
		protected const string RowStringConstant = "row";
		protected const string CubeNameStringConstant = "CUBE_NAME";
		protected const string CubeCaptionStringConstant = "CUBE_CAPTION";
		protected const string DescriptionStringConstant = "DESCRIPTION";
		protected const string CubeTypeStringConstant = "CUBE_TYPE";
		protected const string LastDataUpdateStringConstant = "LAST_DATA_UPDATE";
		protected const string LastSchemaUpdateStringConstant = "LAST_SCHEMA_UPDATE";
		protected const string CubeStringConstant = "CUBE";
		protected const string DimensionStringConstant = "DIMENSION";
		protected const string SchemaDimensionsStringConstant = "MDSCHEMA_DIMENSIONS";
		protected const string SchemaMeasureGroupsStringConstant = "MDSCHEMA_MEASUREGROUPS";
		protected const string MeasureGroupNameStringConstant = "MEASUREGROUP_NAME";
		protected const string MeasureGroupCaptionStringConstant = "MEASUREGROUP_CAPTION";
		protected const string SchemaMeasureGroupDimensionsStringConstant = "MDSCHEMA_MEASUREGROUP_DIMENSIONS";
		protected const string DimensionNameStringConstant = "DIMENSION_NAME";
		protected const string DimensionUniqueNameStringConstant = "DIMENSION_UNIQUE_NAME";
		protected const string DimensionCaptionStringConstant = "DIMENSION_CAPTION";
		protected const string SchemaMeasuresStringConstant = "MDSCHEMA_MEASURES";
		protected const string MeasureNameStringConstant = "MEASURE_NAME";
		protected const string MeasureUniqueNameStringConstant = "MEASURE_UNIQUE_NAME";
		protected const string MeasureCaptionStringConstant = "MEASURE_CAPTION";
		protected const string MeasureAggregatorStringConstant = "MEASURE_AGGREGATOR";
		protected const string DimensionTypeStringConstant = "DIMENSION_TYPE";
		protected const string SchemaHierarchiesStringConstant = "MDSCHEMA_HIERARCHIES";
		protected const string HierarchyNameStringConstant = "HIERARCHY_NAME";
		protected const string HierarchyUniqueNameStringConstant = "HIERARCHY_UNIQUE_NAME";
		protected const string HierarchyCaptionStringConstant = "HIERARCHY_CAPTION";
		protected const string HierarchyOriginStringConstant = "HIERARCHY_ORIGIN";
		protected const string DefaultMemberStringConstant = "DEFAULT_MEMBER";
		protected const string AllMemberStringConstant = "ALL_MEMBER";
		protected const string LevelNameStringConstant = "LEVEL_NAME";
		protected const string LevelCaptionStringConstant = "LEVEL_CAPTION";
		protected const string LevelUniqueNameStringConstant = "LEVEL_UNIQUE_NAME";
		protected const string LevelNumberStringConstant = "LEVEL_NUMBER";
		protected const string LevelCardinalityStringConstant = "LEVEL_CARDINALITY";
		protected const string SchemaLevelsStringConstant = "MDSCHEMA_LEVELS";
		protected const string SchemaMembersStringConstant = "MDSCHEMA_MEMBERS";
		protected const string TreeOpStringConstant = "TREE_OP";
		protected const string MemberNameStringConstant = "MEMBER_NAME";
		protected const string MemberUniqueNameStringConstant = "MEMBER_UNIQUE_NAME";
		protected const string MemberCaptionStringConstant = "MEMBER_CAPTION";
		protected const string ParentUniqueNameStringConstant = "PARENT_UNIQUE_NAME";
		protected const string ChildrenCardinalityStringConstant = "CHILDREN_CARDINALITY";
		protected const string DefaultFormatStringConstant = "DEFAULT_FORMAT_STRING";
		protected const string HierarchyDisplayFolderStringConstant = "HIERARCHY_DISPLAY_FOLDER";
		protected const string ScopeStringConstant = "SCOPE";

		#endregion // Constants

		#region Members

		/// <summary>
		/// Set once in the constructor; every discover call and the connection settings are read
		/// through it.
		/// </summary>
		private readonly XmlaConnection _xmlaConnection;
		/// <summary>
		/// Continuation option passed to every ContinueWith here; ExecuteSynchronously runs each
		/// handler synchronously as its task completes, so the chained discovers in the dimension
		/// handlers are also started from there.
		/// </summary>
		private TaskContinuationOptions _taskScheduler;
		#endregion //Members

		#region Constructor

		public XmlaDataProvider(IOlapConnection connection)
		{
			// The as cast yields null for any other connection type, and ConnectionSettings and
			// every Load method then throw when they dereference it.
			_xmlaConnection = connection as XmlaConnection;
			_taskScheduler = TaskContinuationOptions.ExecuteSynchronously;
		}
		#endregion //Constructor

		#region Events
		/// <summary>
		/// Raised through OnInitXmlaMethod, which every Core service is given as its callback, so
		/// subscribers receive each method object the service hands to that callback.
		/// </summary>
		public event EventHandler<InitXmlaMethodEventArgs> InitXmlaMethod;

		#endregion //Events

		#region Public Properties

		public override IConnectionSettings ConnectionSettings
		{
			get
			{
				return _xmlaConnection.ConnectionSettings;
			}
		}

		public XmlaConnection Connection
		{
			get
			{
				return _xmlaConnection;
			}
		}

		#endregion //Public Properties

		#region Protected Properties

		protected XmlaConnectionSettings XmlaConnectionSettings
		{
			get
			{
				// Null when the settings are of another type; DiscoverProperties then throws on
				// the dereference.
				return ConnectionSettings as XmlaConnectionSettings;
			}
		}

		protected XmlaPropertiesCollection DiscoverProperties
		{
			get
			{
				// Each Load method copies this collection into its own key/value list, so every
				// request works from the values present when it starts.
				return this.XmlaConnectionSettings.DiscoverProperties;
			}
		}
		#endregion //Protected Properties

		#region Public Methods

		/// <summary>
		/// Discovers catalogs with the configured properties only: restrictions are null and no
		/// Catalog property is added, since no catalog is chosen at this point. The handler turns
		/// each catalog into a database of a new schema.
		/// </summary>
		public override void LoadSchemaAsync()
		{
			// A new Core service per call, given OnInitXmlaMethod as its callback; the calls share
			// nothing but the connection.
			var service = new Core.XmlaDataProvider(_xmlaConnection, OnInitXmlaMethod);
			var properties = new List<KeyValueItem>();

			foreach (var prop in DiscoverProperties)
			{
				properties.Add(new KeyValueItem() { Key = prop.PropertyName, Value = prop.Value });
			}

			var result = service.DiscoverCatalogsAsync(properties, null);
			result.
				ContinueWith(XmlaServiceDiscoverSchemaCompleted, _taskScheduler);
		}

		/// <summary>
		/// Lists the cubes of one catalog through the CATALOG_NAME restriction; a Catalog property
		/// is also added, but only when the discover properties don't already carry one, so a
		/// configured value takes precedence.
		/// </summary>
		public override void LoadCubesAsync(string catalogName)
		{
			var service = new Core.XmlaDataProvider(_xmlaConnection, OnInitXmlaMethod);
			var restrictions = new List<KeyValueItem>()
				{
					new KeyValueItem() { Key = CatalogNameStringConstant, Value = catalogName }
				};

			var properties = new List<KeyValueItem>();

			foreach (var prop in DiscoverProperties)
			{
				properties.Add(new KeyValueItem() { Key = prop.PropertyName, Value = prop.Value });
			}

			// Appended after the copied properties, and only when none of them is already keyed
			// Catalog.
			EnsureCatalogNameProperty(properties, catalogName);

			var result = service.DiscoverCubesAsync(properties, restrictions);
			result.ContinueWith(
				XmlaServiceDiscoverCubesCompleted, _taskScheduler);
		}

		/// <summary>
		/// Restricts measures to the given cube by catalog and cube name; the handler fills that
		/// same cube object, which the continuation casts to the SqlAnalysisServices2008 cube type.
		/// </summary>
		public override void LoadMeasuresAsync(ICube cube)
		{
			var service = new Core.XmlaDataProvider(_xmlaConnection, OnInitXmlaMethod);
			var restrictions = new List<KeyValueItem>()
				{
					new KeyValueItem() { Key = CatalogNameStringConstant, Value = cube.CatalogName },
					new KeyValueItem() { Key = CubeNameStringConstant, Value = cube.Name }
				};

			var properties = new List<KeyValueItem>();

			foreach (var prop in DiscoverProperties)
			{
				properties.Add(new KeyValueItem() { Key = prop.PropertyName, Value = prop.Value });
			}

			EnsureCatalogNameProperty(properties, cube.CatalogName);

			var result = service.DiscoverMeasuresAsync(properties, restrictions);
			result.ContinueWith(
				(t) => XmlaServiceDiscoverMeasuresCompleted(t, (Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.Cube)cube), _taskScheduler);
		}

		/// <summary>
		/// Starts the dimension chain; only its last step, or a failing one, raises
		/// LoadDimensionsCompleted, so a caller gets one event after dimensions, hierarchies and
		/// levels are attached.
		/// </summary>
		public override void LoadDimensionsAsync(ICube cube)
		{
			var service = new Core.XmlaDataProvider(_xmlaConnection, OnInitXmlaMethod);
			var restrictions = new List<KeyValueItem>()
				{
					new KeyValueItem() { Key = CatalogNameStringConstant, Value = cube.CatalogName },
					new KeyValueItem() { Key = CubeNameStringConstant, Value = cube.Name }
				};

			var properties = new List<KeyValueItem>();

			foreach (var prop in DiscoverProperties)
			{
				properties.Add(new KeyValueItem() { Key = prop.PropertyName, Value = prop.Value });
			}

			EnsureCatalogNameProperty(properties, cube.CatalogName);

			var result = service.DiscoverDimensionsAsync(properties, restrictions);
			result.ContinueWith(
				(t) => XmlaServiceDiscoverDimensionsCompleted(t, (Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.Cube)cube), _taskScheduler);
		}

		/// <summary>
		/// Loads which dimensions belong to which measure group; the handler stores each pair by
		/// group name and dimension unique name.
		/// </summary>
		public override void LoadMeasureGroupDimensionsAsync(ICube cube)
		{
			var service = new Core.XmlaDataProvider(_xmlaConnection, OnInitXmlaMethod);
			var restrictions = new List<KeyValueItem>()
				{
					new KeyValueItem() { Key = CatalogNameStringConstant, Value = cube.CatalogName },
					new KeyValueItem() { Key = CubeNameStringConstant, Value = cube.Name }
				};

			var properties = new List<KeyValueItem>();

			foreach (var prop in DiscoverProperties)
			{
				properties.Add(new KeyValueItem() { Key = prop.PropertyName, Value = prop.Value });
			}

			EnsureCatalogNameProperty(properties, cube.CatalogName);

			var result = service.DiscoverMeasureGroupDimensionsAsync(properties, restrictions);
			result.ContinueWith((t) =>
				XmlaServiceDiscoverMeasureGroupDimensionsCompleted(t, (Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.Cube)cube), _taskScheduler);
		}

		/// <summary>
		/// Loads the cube's measure groups; the handler also adds the shared AllMeasureGroup entry
		/// when the server returns any group.
		/// </summary>
		public override void LoadMeasureGroupsAsync(ICube cube)
		{
			var service = new Core.XmlaDataProvider(_xmlaConnection, OnInitXmlaMethod);
			var restrictions = new List<KeyValueItem>()
				{
					new KeyValueItem() { Key = CatalogNameStringConstant, Value = cube.CatalogName },
					new KeyValueItem() { Key = CubeNameStringConstant, Value = cube.Name }
				};

			var properties = new List<KeyValueItem>();

			foreach (var prop in DiscoverProperties)
			{
				properties.Add(new KeyValueItem() { Key = prop.PropertyName, Value = prop.Value });
			}

			EnsureCatalogNameProperty(properties, cube.CatalogName);

			var result = service.DiscoverMeasureGroupsAsync(properties, restrictions);
			result.
				ContinueWith((t) => XmlaServiceDiscoverMeasureGroupsCompleted(t, (Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.Cube)cube), _taskScheduler);
		}

		/// <summary>
		/// Members of one level are requested with a LEVEL_UNIQUE_NAME restriction, and the level
		/// travels as state so the handler knows to fill it. A level of another model type returns
		/// with no request and no completion event.
		/// </summary>
		public override void LoadMembersAsync(ICube cube, ILevel level)
		{
			var xmlaLevel = level as Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.Level;
			if (xmlaLevel == null)
			{
				return;
			}

			var restrictions = new Dictionary<string, object>();
			restrictions.Add(LevelUniqueNameStringConstant, level.UniqueName);

			LoadMembersAsyncImpl(cube, xmlaLevel, restrictions);
		}

		/// <summary>
		/// Requests every member of the hierarchy in one call; the handler later splits the flat
		/// result across its levels by depth.
		/// </summary>
		public override void LoadMembersAsync(ICube cube, IHierarchy hierarchy)
		{
			var xmlaHierarchy = hierarchy as Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.Hierarchy;
			if (xmlaHierarchy == null)
			{
				return;
			}


			var restrictions = new Dictionary<string, object>();
			restrictions.Add(HierarchyUniqueNameStringConstant, hierarchy.UniqueName);

			LoadMembersAsyncImpl(cube, xmlaHierarchy, restrictions);
		}

		/// <summary>
		/// A filter member marked for delayed loading is reported loaded at once, with no server
		/// call and the filter member as state. Otherwise TREE_OP 1 and the member's unique name
		/// are sent, and the handler unwraps the filter member to its model member.
		/// </summary>
		public override void LoadMembersAsync(ICube cube, IFilterMember filterMember)
		{
			if (filterMember.DelayLoading)
			{
				filterMember.IsLoaded = true;
				this.OnLoadMembersCompleted(new AsyncCompletedEventArgs(null, false, filterMember));
				return;
			}
			var xmlaMember = filterMember.Member as Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.Member;
			int TreeOp = 1;
			// No request and no event when the wrapped member is not a SqlAnalysisServices2008
			// member.
			if (xmlaMember == null)
			{
				return;
			}


			var restrictions = new Dictionary<string, object>();
			restrictions.Add(TreeOpStringConstant, TreeOp);
			restrictions.Add(MemberUniqueNameStringConstant, xmlaMember.UniqueName);

			LoadMembersAsyncImpl(cube, filterMember, restrictions);
		}

		/// <summary>
		/// Turns an execute response into members by reading the cells in pairs: the first property
		/// of the first cell of a pair becomes CatalogName, that of the second cell CubeName. The
		/// list then takes the same path as a discover result, with the request's user state.
		/// </summary>
		private void QueryUpdateSlicersState_RequestCompleted(object sender, RequestCompletedEventArgs<ExecuteResponseResult> e)
		{
			// A cancelled request or a null result ends here without raising any completion.
			if (e.Cancelled || e.Result == null)
			{
				return;
			}

			var client = (XmlaSoapWebClient<ExecuteResponseResult>)sender;

			XElement executeElement = e.Result.Return;

			try
			{
				Axes axes = Deserializer.GetAxes(executeElement);

				CellData cells = Deserializer.GetCellData(executeElement);

				Axis rows = axes.AxesCollection.ElementAt(0);
				Axis cols = axes.AxesCollection.ElementAt(1);

				int numberOfProperties = 2;
				// Integer division pairs the cells: 6 cells give 3 members built from cells 0–1,
				// 2–3 and 4–5, and a trailing odd cell is not read.
				int numberOfMembers = cells.Cells.Count() / numberOfProperties;

				List<Member> members = new List<Member>();
				var v = cells.Cells as List<Cell>;
				for (int i = 0; i < numberOfMembers; i++)
				{
					int cellPosition = i * numberOfProperties;
					var propertiesStrings = v[cellPosition].Properties.Where(property => property.Name == "Value").Select(property => property.Value);
					var member = new Member() { CatalogName = v[cellPosition].Properties.ElementAt(0).Value, CubeName = v[cellPosition + 1].Properties.ElementAt(0).Value };
					members.Add(member);
				}

				Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.Cube cube = null;
				// The TaskCompletionSource yields an already finished task, so
				// XmlaServiceDiscoverMembersCompleted sees it as neither faulted nor cancelled and
				// processes the list.
				var tcs = new TaskCompletionSource<IEnumerable<Synetors.Olap.Core.Data.Member>>();
				tcs.SetResult(members);
				XmlaServiceDiscoverMembersCompleted(tcs.Task, cube, e.UserState);
			}
			catch (DeserializeException)
			{
			}
		}

		/// <summary>
		/// Requests the members the handler places one level below this member, using the same
		/// TREE_OP and unique name restrictions as for a filter member, with the member itself as
		/// state.
		/// </summary>
		public override void LoadMembersAsync(ICube cube, IMember member)
		{
			var xmlaMember = member as Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.Member;
			if (xmlaMember == null)
			{
				return;
			}

			var restrictions = new Dictionary<string, object>();
			restrictions.Add(TreeOpStringConstant, 1);
			restrictions.Add(MemberUniqueNameStringConstant, xmlaMember.UniqueName);

			LoadMembersAsyncImpl(cube, xmlaMember, restrictions);
		}

		/// <summary>
		/// Loads KPIs; since the handler creates value and goal measures only when cube.Measures
		/// has no entry under that name, its outcome depends on whether LoadMeasuresAsync has
		/// already filled the cube.
		/// </summary>
		public override void LoadKpisAsync(ICube cube)
		{
			var service = new Core.XmlaDataProvider(_xmlaConnection, OnInitXmlaMethod);
			var restrictions = new List<KeyValueItem>()
				{
					new KeyValueItem() { Key = CatalogNameStringConstant, Value = cube.CatalogName },
					new KeyValueItem() { Key = CubeNameStringConstant, Value = cube.Name }
				};

			var properties = new List<KeyValueItem>();

			foreach (var prop in DiscoverProperties)
			{
				properties.Add(new KeyValueItem() { Key = prop.PropertyName, Value = prop.Value });
			}

			EnsureCatalogNameProperty(properties, cube.CatalogName);

			var result = service.DiscoverKpisAsync(properties, restrictions);
			result.
				ContinueWith((t) => XmlaServiceDiscoverKpisCompleted(t, (Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.Cube)cube), _taskScheduler);
		}
		#endregion //Public Methods

		#region Protected Methods

		#region Event Handling

		/// <summary>
		/// Wraps the method object in event args and raises InitXmlaMethod synchronously; with no
		/// subscriber the args are dropped.
		/// </summary>
		protected void OnInitXmlaMethod(IXmlaSoapMethod method)
		{
			var args = new InitXmlaMethodEventArgs(method);
			if (InitXmlaMethod != null)
			{
				InitXmlaMethod(this, args);
			}
		}
		#endregion

		protected static void AddKeyPerformanceIndicator(Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.Cube cube,
														 Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.KeyPerformanceIndicator keyPerformanceIndicator)
		{
			cube.KeyPerformanceIndicatorsCollection.Add(keyPerformanceIndicator);
		}

		/// <summary>
		/// Used by XmlaServiceDiscoverSchemaCompleted to add one database per discovered catalog.
		/// </summary>
		protected static void AddDatabase(Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.OlapSchema schema,
										  Synetors.Olap.Data.Xmla.IDatabase database)
		{
			schema.DatabasesCollection.Add(database);
		}
		#endregion //Protected Methods

		#region Private Methods

		/// <summary>
		/// Overload for a SOAP method object: adds a Catalog query property only when the method's
		/// properties don't already contain one.
		/// </summary>
		private void EnsureCatalogNameProperty(XmlaSoapMethod method, string catalogName)
		{
			if (!method.Properties.Contains(CatalogPropertyNameStringConstant))
			{
				method.Properties.Add(new XmlaQueryProperty(CatalogPropertyNameStringConstant, catalogName));
			}
		}

		/// <summary>
		/// Adds a Catalog entry only if no item has that exact key; the comparison is ordinal and
		/// case-sensitive, so a key cased differently counts as absent.
		/// </summary>
		private void EnsureCatalogNameProperty(IList<KeyValueItem> properties, string catalogName)
		{
			if (properties.FirstOrDefault(p => p.Key == CatalogPropertyNameStringConstant) == null)
			{
				properties.Add(new KeyValueItem() { Key = CatalogPropertyNameStringConstant, Value = catalogName });
			}
		}

		/// <summary>
		/// Explicit XElement conversions with a fallback for a missing element: null here, an empty
		/// string in StringOrEmpty, the given date in DateTimeOrDeafult, 0 in IntValue and the
		/// default number as text in EnumValue, e.g. 2 gives "2".
		/// </summary>
		private static string StringOrNull(XElement element)
		{
			if (element == null)
			{
				return null;
			}

			return (String)element;
		}

		private static string StringOrEmpty(XElement element)
		{
			if (element == null)
			{
				return String.Empty;
			}

			return (String)element;
		}

		private static DateTime DateTimeOrDeafult(XElement element, DateTime defaultDateTime)
		{
			if (element == null)
			{
				return defaultDateTime;
			}

			// The explicit DateTime conversion parses the element text by XML rules and throws
			// FormatException when it doesn't parse.
			return (DateTime)element;
		}

		private static int IntValue(XElement element)
		{
			if (element == null)
			{
				return 0;
			}

			// Parses the text by XML rules; non-numeric text throws FormatException.
			return (int)element;
		}

		private static string EnumValue(XElement element, int enumDefault)
		{
			if (element == null)
			{
				return enumDefault.ToString();
			}

			return (string)element;
		}

		/// <summary>
		/// Shared by all member loads: CATALOG_NAME and CUBE_NAME come first, then each caller
		/// restriction as text, e.g. TREE_OP 1 becomes "1". userState passes untouched to the
		/// handler, which chooses what to fill by its type.
		/// </summary>
		private void LoadMembersAsyncImpl(ICube cube, object userState, IDictionary<string, object> restrictions)
		{
			var service = new Core.XmlaDataProvider(_xmlaConnection, OnInitXmlaMethod);
			var srs = new List<KeyValueItem>()
				{
					new KeyValueItem() { Key = CatalogNameStringConstant, Value = cube.CatalogName },
					new KeyValueItem() { Key = CubeNameStringConstant, Value = cube.Name }
				};
			foreach (var restriction in restrictions)
			{
				// A null restriction value throws NullReferenceException at ToString.
				srs.Add(new KeyValueItem() { Key = restriction.Key, Value = restriction.Value.ToString() });
			}

			var properties = new List<KeyValueItem>();

			foreach (var prop in DiscoverProperties)
			{
				properties.Add(new KeyValueItem() { Key = prop.PropertyName, Value = prop.Value });
			}

			EnsureCatalogNameProperty(properties, cube.CatalogName);

			var result = service.DiscoverMembersAsync(properties, srs);
			result.
				ContinueWith((t) => XmlaServiceDiscoverMembersCompleted(t, (Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.Cube)cube, userState), _taskScheduler);
		}

		/// <summary>
		/// Builds a new schema on every call with one database per catalog; on failure or
		/// cancellation the schema stays empty and is still reported, with the task's exception and
		/// cancelled flag.
		/// </summary>
		private void XmlaServiceDiscoverSchemaCompleted(Task<IEnumerable<Catalog>> task)
		{
			var schema = new Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.OlapSchema();
			if (!task.IsFaulted && !task.IsCanceled)
			{
				foreach (var catalog in task.Result)
				{
					var db = new Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.Database(catalog.Name, catalog.UniqueName, catalog.Caption, catalog.Description);
					AddDatabase(schema, db);
				}
			}

			// The schema is both the result and the user state of the event args.
			OnLoadSchemaCompleted(new LoadSchemaCompletedEventArgs(schema, task.Exception, task.IsCanceled, schema));
		}

		/// <summary>
		/// A fresh schema is cleared and filled, so each completion reports only the cubes of this
		/// response.
		/// </summary>
		private void XmlaServiceDiscoverCubesCompleted(Task<IEnumerable<Cube>> task)
		{
			var schema = new Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.OlapSchema();
			if (!task.IsFaulted && !task.IsCanceled)
			{
				ClearCubes(schema);
				foreach (var rCube in task.Result)
				{
					// LastProcessed and LastUpdated are passed straight through from the core
					// cube.
					var cube = new Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.Cube(rCube.Name, rCube.Caption, rCube.Description, rCube.CubeType, rCube.CatalogName, rCube.LastProcessed, rCube.LastUpdated);
					AddCube(schema, cube);
				}
			}

			OnLoadCubesCompleted(new LoadCubesCompletedEventArgs(schema, task.Exception, task.IsCanceled, schema));
		}

		/// <summary>
		/// Converts each measure and copies the display folder, which the constructor doesn't take;
		/// LoadMeasuresCompleted is raised with the cube as state even when the task failed.
		/// </summary>
		private void XmlaServiceDiscoverMeasuresCompleted(Task<IEnumerable<Measure>> task, Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.Cube cube)
		{
			if (!task.IsFaulted && !task.IsCanceled)
			{
				foreach (var rMeasure in task.Result)
				{
					var measure = new Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.Measure(rMeasure.Name, rMeasure.UniqueName, rMeasure.Caption, rMeasure.Description, rMeasure.DefaultFormatString, rMeasure.MeasureGroupName, rMeasure.AggregatorType);
					measure.MeasureDisplayFolder = rMeasure.MeasureDisplayFolder;
					AddMeasure(cube, measure);
				}
			}

			OnLoadMeasuresCompleted(new AsyncCompletedEventArgs(task.Exception, task.IsCanceled, cube));
		}

		private void XmlaServiceDiscoverDimensionsCompleted(Task<IEnumerable<Dimension>> task, Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.Cube cube)
		{
			// On failure the completion is raised with the task's error and the cancelled flag,
			// and a cube whose dimensions may be partly filled.
			if (task.IsFaulted || task.IsCanceled)
			{
				OnLoadDimensionsCompleted(new AsyncCompletedEventArgs(task.Exception, task.IsCanceled, cube));
				return;
			}

			// Measure-type dimensions are kept apart in cube.MeasureDimension instead of being
			// added to the cube's dimensions; if several of that type arrive, the last one
			// returned wins.
			foreach (var item in task.Result)
			{
				var dimension = new Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.Dimension(item.Name,
					item.UniqueName,
					item.Caption,
					item.Description,
					item.DimensionType);

				if (dimension.DimensionType != Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.DimensionType.Measure)
				{
					AddDimension(cube, dimension);
				}
				else
				{
					cube.MeasureDimension = dimension;
				}
			}

			// Hierarchies are discovered only after every dimension is attached, because their
			// handler looks each parent up in cube.Dimensions.
			var service = new Core.XmlaDataProvider(_xmlaConnection, OnInitXmlaMethod);
			var restrictions = new List<KeyValueItem>()
				{
					new KeyValueItem() { Key = CatalogNameStringConstant, Value = cube.CatalogName },
					new KeyValueItem() { Key = CubeNameStringConstant, Value = cube.Name }
				};

			var properties = new List<KeyValueItem>();

			foreach (var prop in DiscoverProperties)
			{
				properties.Add(new KeyValueItem() { Key = prop.PropertyName, Value = prop.Value });
			}

			EnsureCatalogNameProperty(properties, cube.CatalogName);

			var nextresult = service.DiscoverHierarchiesAsync(properties, restrictions);
			nextresult.
				ContinueWith((t) => XmlaServiceDiscoverHierarchiesCompleted(t, cube), _taskScheduler);
		}

		/// <summary>
		/// The MeasureGroupDimension object carries the two names into AddMeasureGroupDimensions;
		/// completion is raised with the cube as state either way.
		/// </summary>
		private void XmlaServiceDiscoverMeasureGroupDimensionsCompleted(Task<IEnumerable<MeasureGroupDimension>> task, Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.Cube cube)
		{
			if (!task.IsFaulted && !task.IsCanceled)
			{
				foreach (var rMeasureGroup in task.Result)
				{
					var measureGroupDimmension = new MeasureGroupDimension
					{
						DimensionUniqueName = rMeasureGroup.DimensionUniqueName,
						MeasureGroupName = rMeasureGroup.MeasureGroupName
					};
					AddMeasureGroupDimensions(cube, measureGroupDimmension.MeasureGroupName, measureGroupDimmension.DimensionUniqueName);
				}
			}

			OnLoadMeasureGroupDimensionsCompleted(new AsyncCompletedEventArgs(task.Exception, task.IsCanceled, cube));
		}

		/// <summary>
		/// Example: three groups returned give four entries, with AllMeasureGroup first; an empty
		/// response adds nothing, not even the all entry. The result is enumerated twice, by Count
		/// and by the loop.
		/// </summary>
		private void XmlaServiceDiscoverMeasureGroupsCompleted(Task<IEnumerable<MeasureGroup>> task, Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.Cube cube)
		{
			if (!task.IsFaulted && !task.IsCanceled)
			{
				if (task.Result.Count() > 0)
				{
					AddMeasureGroup(cube, Synetors.Olap.Data.Base.MeasureGroup.AllMeasureGroup);
				}
				foreach (var rMeasureGroup in task.Result)
				{
					var measureGroup = new Synetors.Olap.Data.Base.MeasureGroup(rMeasureGroup.Name, rMeasureGroup.Caption, rMeasureGroup.Description);
					AddMeasureGroup(cube, measureGroup);
				}
			}

			OnLoadMeasureGroupsCompleted(new AsyncCompletedEventArgs(task.Exception, task.IsCanceled, cube));
		}

		/// <summary>
		/// Second step of the dimension chain; a failure here ends the chain and raises
		/// LoadDimensionsCompleted with the error.
		/// </summary>
		private void XmlaServiceDiscoverHierarchiesCompleted(Task<IEnumerable<Hierarchy>> task, Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.Cube cube)
		{
			if (task.IsFaulted || task.IsCanceled)
			{
				OnLoadDimensionsCompleted(new AsyncCompletedEventArgs(task.Exception, task.IsCanceled, cube));
				return;
			}

			foreach (var rHierarchy in task.Result)
			{
				// The parent is looked up by dimension unique name, and the hierarchy is attached
				// only when it ends up with a parent dimension.
				IDimension parentDim = cube.Dimensions[rHierarchy.DimensionUniqueName];
				var hierarchy = new Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.Hierarchy(rHierarchy.Name,
																								  rHierarchy.UniqueName,
																								  rHierarchy.Caption,
																								  rHierarchy.Description,
																								  rHierarchy.DefaultMember,
																								  rHierarchy.AllMember,
																								  parentDim,
																								  rHierarchy.HierarchyDisplayFolder,
																								  rHierarchy.HierarchyOrigin);

				if (hierarchy.ParentDimension != null)
				{
					AddHierarchy(hierarchy.ParentDimension as Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.Dimension, hierarchy);
				}
			}

			// Levels are requested only now, because their handler finds each level's hierarchy
			// through the dimensions filled above.
			var service = new Core.XmlaDataProvider(_xmlaConnection, OnInitXmlaMethod);
			var restrictions = new List<KeyValueItem>()
				{
					new KeyValueItem() { Key = CatalogNameStringConstant, Value = cube.CatalogName },
					new KeyValueItem() { Key = CubeNameStringConstant, Value = cube.Name }
				};

			var properties = new List<KeyValueItem>();

			foreach (var prop in DiscoverProperties)
			{
				properties.Add(new KeyValueItem() { Key = prop.PropertyName, Value = prop.Value });
			}

			EnsureCatalogNameProperty(properties, cube.CatalogName);

			var result = service.DiscoverLevelsAsync(properties, restrictions);
			result.
				ContinueWith((t) => XmlaServiceDiscoverLevelsCompleted(t, cube), _taskScheduler);
		}

		/// <summary>
		/// Last step of the chain: LoadDimensionsCompleted is raised here whether the level
		/// discover succeeded or not.
		/// </summary>
		private void XmlaServiceDiscoverLevelsCompleted(Task<IEnumerable<Level>> task, Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.Cube cube)
		{
			if (!task.IsFaulted && !task.IsCanceled)
			{
				// Sorting by Depth hands each hierarchy its levels shallowest first; the member
				// handlers index Levels by Depth + 1 and Depth - 1, so a level's position is
				// expected to match its depth.
				foreach (var rLevel in task.Result.OrderBy(l => l.Depth))
				{
					IDimension parentDim = cube.Dimensions[rLevel.DimensionUniqueName];
					// A level whose dimension isn't in cube.Dimensions is skipped, and one whose
					// hierarchy lookup gives null is created but not attached.
					if (parentDim != null)
					{
						IHierarchy parentHier = parentDim.Hierarchies[rLevel.HierarchyUniqueName];
						// MembersCount is set after construction because the constructor doesn't
						// take it.
						var level = new Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.Level(rLevel.Name, rLevel.Caption, rLevel.UniqueName, rLevel.Description, rLevel.Depth, parentHier);
						level.MembersCount = rLevel.MembersCount;

						if (level.ParentHierarchy != null)
						{
							AddLevel(level.ParentHierarchy as Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.Hierarchy, level);
						}
					}
				}
			}

			OnLoadDimensionsCompleted(new AsyncCompletedEventArgs(task.Exception, task.IsCanceled, cube));
		}

		/// <summary>
		/// Skips only when the level is already loaded and either has members or receives none.
		/// Example: a loaded level with 0 members receiving 5 rows is still filled, while a loaded
		/// level holding 10 members ignores new rows.
		/// </summary>
		private void XmlaServiceDiscoverLevelMembersCompleted(IEnumerable<Member> members, Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.Level levelToFill)
		{
			if (levelToFill.IsLoaded && (levelToFill.Members.Count != 0 || !members.Any()))
			{
				return;
			}

			foreach (var rMember in members)
			{
				var member = new Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.Member(rMember.Name,
					rMember.UniqueName,
					rMember.Caption,
					rMember.ParentUniqueName,
					rMember.LevelUniqueName,
					rMember.LevelDepth,
					levelToFill,
					rMember.ChildrenCardinality,
					false,
					false,
					false)
					{
						Scope = rMember.Scope
					};

				AddMember(levelToFill, member);
			}

			levelToFill.IsLoaded = true;
		}

		/// <summary>
		/// Places the returned members one level below the parent. When the parent sits at the
		/// deepest level, e.g. depth 2 in a three-level hierarchy where 3 &lt; 3 fails, nothing is
		/// added but the parent is still marked loaded, so later results for it are ignored.
		/// </summary>
		private void XmlaServiceDiscoverMemberMembersCompleted(IEnumerable<Member> members, Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.Member parentMember)
		{
			if (parentMember.IsLoaded)
			{
				return;
			}

			var hierarchy = parentMember.ParentLevel.ParentHierarchy;
			if (parentMember.ParentLevel.Depth + 1 < hierarchy.Levels.Count)
			{
				var childLevel = hierarchy.Levels[parentMember.ParentLevel.Depth + 1];

				foreach (var rMember in members)
				{
					var member = new Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.Member(rMember.Name,
						rMember.UniqueName,
						rMember.Caption,
						rMember.ParentUniqueName,
						rMember.LevelUniqueName,
						rMember.LevelDepth,
						childLevel,
						rMember.ChildrenCardinality,
						false,
						false,
						false)
						{
							Scope = rMember.Scope
						};

					// Each child is registered twice, in the level's member list and among the
					// parent's children, so both views share one instance.
					AddMember((Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.Level)childLevel, member);
					AddMember(parentMember, member);

				}
			}

			parentMember.IsLoaded = true;
		}

		/// <summary>
		/// Same child placement as XmlaServiceDiscoverMemberMembersCompleted, fed from query tuples
		/// instead of a discover result; filterMember.Member is cast to the SqlAnalysisServices2008
		/// member type.
		/// </summary>
		internal static void AddMembersToParent(System.Collections.ObjectModel.ReadOnlyCollection<ITuple> newTuples, IFilterMember filterMember, int hierarchyPosition)
		{
			var parentMember = (Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.Member)filterMember.Member;
			if (parentMember.IsLoaded)
			{
				return;
			}

			var hierarchy = parentMember.ParentLevel.ParentHierarchy;
			if (parentMember.ParentLevel.Depth + 1 < hierarchy.Levels.Count)
			{
				var childLevel = hierarchy.Levels[parentMember.ParentLevel.Depth + 1];

				// the required member is taken at the hierarchy position, as the tuple may also hold its parents
				foreach (var tuple in newTuples)
				{
					var lm = tuple.Members[hierarchyPosition];
					var member = new Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.Member(lm.Name,
					lm.UniqueName,
					lm.Caption,
					lm.ParentUniqueName,
					lm.LevelName,
					lm.LevelDepth,
					childLevel,
					lm.ChildCount,
					false,
					false,
					false)
					{
						Scope = lm.Scope
					};

					AddMember((Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.Level)childLevel, member);
					AddMember(parentMember, member);
				};
			}

			// Marked loaded even when there is no child level, as in the discover path.
			parentMember.IsLoaded = true;
		}

		/// <summary>
		/// Fills every level not yet loaded from one flat result in index order, so members of
		/// level d - 1 already exist when level d links its members to them. Levels already loaded
		/// keep their members and are not relinked.
		/// </summary>
		private void XmlaServiceDiscoverHierarchyMembersCompleted(IEnumerable<Member> members, Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.Hierarchy parentHierarchy)
		{
			if (parentHierarchy.IsLoaded)
			{
				return;
			}

			for (int ln = 0; ln < parentHierarchy.Levels.Count; ln++)
			{
				var rLevel = (Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.Level)parentHierarchy.Levels[ln];
				if (rLevel.IsLoaded)
				{
					continue;
				}
				ResolveLoadedMembers(members, rLevel);
				rLevel.IsLoaded = true;
			}
		}

		/// <summary>
		/// Takes the rows whose LevelDepth equals this level's depth, adds them to the level, then
		/// attaches each to the upper-level member whose unique name equals its ParentUniqueName.
		/// Example: rows A (depth 0), B and C (depth 1, parent A) at depth 1 add B and C to the
		/// level and to A. ToList makes level and parent receive the same instances.
		/// </summary>
		private void ResolveLoadedMembers(IEnumerable<Member> coreMembers, Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.Level parentLevel)
		{
			IList<Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.Member> newMembers = coreMembers.Where(coreObject => coreObject.LevelDepth == parentLevel.Depth).Select(coreObject => new Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.Member(coreObject.Name, 
				coreObject.UniqueName, coreObject.Caption, coreObject.ParentUniqueName, coreObject.LevelUniqueName, 
				coreObject.LevelDepth, parentLevel, coreObject.ChildrenCardinality, false, false, false) { Scope = coreObject.Scope }).ToList();

			foreach (var member in newMembers)
			{
				AddMember(parentLevel, member);
			}

			// Depth 0 has no parent level. Every member of the parent level is marked loaded,
			// including those that got no children, so the member handler later ignores results
			// for them.
			if (parentLevel.Depth > 0)
			{
				var prntLevel = parentLevel.ParentHierarchy.Levels[parentLevel.Depth - 1];
				if (prntLevel != null)
				{
					foreach (Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.Member prntMember in prntLevel.Members)
					{
						foreach (var member in newMembers.Where(lm => lm.ParentUniqueName == prntMember.UniqueName))
						{
							AddMember(prntMember, member);
						}
						prntMember.IsLoaded = true;
					}
				}
			}
		}

		/// <summary>
		/// Dispatches on the state type: a hierarchy fills all its levels, a level fills itself,
		/// and a member, or a filter member's member, receives children. State of any other type
		/// returns without raising LoadMembersCompleted; a failed or cancelled task skips the
		/// filling but still raises it with the error.
		/// </summary>
		private void XmlaServiceDiscoverMembersCompleted(Task<IEnumerable<Member>> task, Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.Cube cube, object userState)
		{
			if (!task.IsFaulted && !task.IsCanceled)
			{
				var hierarchy = userState as Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.Hierarchy;
				var level = userState as Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.Level;
				Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.Member member = null;

				if (hierarchy == null && level == null)
				{
					member = userState as Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.Member;
					if (member == null)
					{
						var filterMember = userState as IFilterMember;
						if (filterMember == null)
						{
							return;
						}
						member = filterMember.Member as Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.Member;
						if (member == null)
						{
							return;
						}
					}
				}

				if (hierarchy != null)
				{
					XmlaServiceDiscoverHierarchyMembersCompleted(task.Result, hierarchy);
				}
				else if (level != null)
				{
					XmlaServiceDiscoverLevelMembersCompleted(task.Result, level);
				}
				else
				{
					XmlaServiceDiscoverMemberMembersCompleted(task.Result, member);
				}
			}

			OnLoadMembersCompleted(new AsyncCompletedEventArgs(task.Exception, task.IsCanceled, userState));
		}

		/// <summary>
		/// Adds each KPI to the cube and builds measures for its expressions, named from the
		/// caption, e.g. caption "Sales" gives "Sales Value", "Sales Goal" and "Sales Status".
		/// Value and goal measures are created only when cube.Measures has no entry under that
		/// expression.
		/// </summary>
		private void XmlaServiceDiscoverKpisCompleted(Task<IEnumerable<Kpi>> task, Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.Cube cube)
		{
			if (!task.IsFaulted && !task.IsCanceled)
			{
				foreach (var rKpi in task.Result)
				{
					var kpi = new Synetors.Olap.Data.Base.Kpi()
					{
						Caption = rKpi.Caption,
						CurrentTimeMember = rKpi.CurrentTimeMember,
						Description = rKpi.Description,
						KpiDisplayFolder = rKpi.KpiDisplayFolder,
						KpiGoal = rKpi.KpiGoal,
						KpiStatus = rKpi.KpiStatus,
						KpiStatusGraphic = rKpi.KpiStatusGraphic,
						KpiTrend = rKpi.KpiTrend,
						KpiTrendGraphic = rKpi.KpiTrendGraphic,
						KpiValue = rKpi.KpiValue,
						KpiWeight = rKpi.KpiWeight,
						MeasureGroupName = rKpi.MeasureGroupName,
						Name = rKpi.Name,
						ParentKpiName = rKpi.ParentKpiName,
						UniqueName = rKpi.UniqueName,
					};
					AddKpi(cube, kpi);

					// dynamically create measures for kpi properties
					if (!String.IsNullOrEmpty(kpi.KpiValue))
					{
						IMeasure measure = cube.Measures[kpi.KpiValue];
						if (measure == null)
						{
							measure = new KpiMeasure(kpi, rKpi.KpiValue, String.Format("{0} Value", kpi.Caption), null);
							AddMeasure(cube, measure);
						}
					}

					if (!String.IsNullOrEmpty(kpi.KpiGoal))
					{
						IMeasure measure = cube.Measures[kpi.KpiGoal];
						if (measure == null)
						{
							measure = new KpiMeasure(kpi, rKpi.KpiGoal, String.Format("{0} Goal", kpi.Caption), null);
							AddMeasure(cube, measure);
						}
					}

					if (!String.IsNullOrEmpty(kpi.KpiStatus))
					{
						// Status, trend and weight measures have no existence check and are added
						// whenever their expression is present; status and trend also carry their
						// graphic.
						var measure = new KpiMeasure(kpi, rKpi.KpiStatus, String.Format("{0} Status", kpi.Caption), kpi.KpiStatusGraphic);
						AddMeasure(cube, measure);
					}
					if (!String.IsNullOrEmpty(kpi.KpiTrend))
					{
						var measure = new KpiMeasure(kpi, rKpi.KpiTrend, String.Format("{0} Trend", kpi.Caption), kpi.KpiTrendGraphic);
						AddMeasure(cube, measure);
					}
					if (!String.IsNullOrEmpty(kpi.KpiWeight))
					{
						var measure = new KpiMeasure(kpi, rKpi.KpiWeight, String.Format("{0} Weight", kpi.Caption), null);
						AddMeasure(cube, measure);
					}
				}
			}

			// Raised with the cube as state after all KPIs are added, or with the error when the
			// task failed or was cancelled.
			OnLoadKpisCompleted(new AsyncCompletedEventArgs(task.Exception, task.IsCanceled, cube));
		}
		#endregion // Private Methods
	}
}
