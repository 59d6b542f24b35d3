using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Xml.Linq;
using Synetors.Olap.Core;
using Synetors.Olap.Core.Data;
using Synetors.Olap.Data;
using Synetors.Olap.Xmla.Core;

using CoreLevel=Synetors.Olap.Core.Data.Level;
using CoreData=Synetors.Olap.Core.Data;
using Synetors.Olap.Data.Base;
using Synetors.Olap.Data.Xmla.SqlAnalysisServices2008;

namespace Synetors.Olap.Xmla
    {
    /// <summary>
    /// XMLA data provider implementation.
    /// </summary>
    public class XmlaDataProvider : DataProviderBase
        {
        #region constants

        #region Schema rowset names

        /// <summary>
        /// Name of DBSCHEMA_CATALOGS schema rowset.
        /// </summary>
        protected const string SchemaCatalogsStringConstant = "DBSCHEMA_CATALOGS";

        /// <summary>
        /// Name of MDSCHEMA_CUBES schema rowset.
        /// </summary>
        protected const string SchemaCubesStringConstant = "MDSCHEMA_CUBES";

        #endregion // Schema rowset names

        #region Element names

        /// <summary>
        /// Name of RestrictionList element.
        /// </summary>
        protected const string RestrictionListStringConstant = "RestrictionList";

        /// <summary>
        /// Name of PropertyList element.
        /// </summary>
        protected const string PropertyListStringConstant = "PropertyList";

        /// <summary>
        /// Name of CATALOG_NAME element.
        /// </summary>
        protected const string CatalogNameStringConstant = "CATALOG_NAME";

        /// <summary>
        /// Name of DataSourceInfo element.
        /// </summary>
        protected const string DataSourceInfoStringConstant = "DataSourceInfo";

        /// <summary>
        /// Name of Catalog element.
        /// </summary>
        protected const string CatalogPropertyNameStringConstant = "Catalog";

        /// <summary>
        /// Name of SCHEMA_NAME element.
        /// </summary>
        protected const string SchemaNameStringConstant = "SCHEMA_NAME";

        /// <summary>
        /// Name of row element.
        /// </summary>
        protected const string RowStringConstant = "row";

        /// <summary>
        /// Name of CUBE_NAME element.
        /// </summary>
        protected const string CubeNameStringConstant = "CUBE_NAME";

        /// <summary>
        /// Name of CUBE_CAPTION element.
        /// </summary>
        protected const string CubeCaptionStringConstant = "CUBE_CAPTION";

        /// <summary>
        /// Name of DESCRIPTION element.
        /// </summary>
        protected const string DescriptionStringConstant = "DESCRIPTION";

        /// <summary>
        /// Name of CUBE_TYPE element.
        /// </summary>
        protected const string CubeTypeStringConstant = "CUBE_TYPE";

        /// <summary>
        /// Name of LAST_DATA_UPDATE element.
        /// </summary>
        protected const string LastDataUpdateStringConstant = "LAST_DATA_UPDATE";

        /// <summary>
        /// Name of LAST_SCHEMA_UPDATE element.
        /// </summary>
        protected const string LastSchemaUpdateStringConstant = "LAST_SCHEMA_UPDATE";

        /// <summary>
        /// Name of CUBE element.
        /// </summary>
        protected const string CubeStringConstant = "CUBE";

        /// <summary>
        /// Name of DIMENSION element.
        /// </summary>
        protected const string DimensionStringConstant = "DIMENSION";

        /// <summary>
        /// Name of MDSCHEMA_DIMENSIONS element.
        /// </summary>
        protected const string SchemaDimensionsStringConstant = "MDSCHEMA_DIMENSIONS";

        /// <summary>
        /// Name of MDSCHEMA_MEASUREGROUPS element.
        /// </summary>
        protected const string SchemaMeasureGroupsStringConstant = "MDSCHEMA_MEASUREGROUPS";

        /// <summary>
        /// Name of MEASUREGROUP_NAME element.
        /// </summary>
        protected const string MeasureGroupNameStringConstant = "MEASUREGROUP_NAME";

        /// <summary>
        /// Name of MEASUREGROUP_CAPTION element.
        /// </summary>
        protected const string MeasureGroupCaptionStringConstant = "MEASUREGROUP_CAPTION";

        /// <summary>
        /// Name of MDSCHEMA_MEASUREGROUP_DIMENSIONS element.
        /// </summary>
        protected const string SchemaMeasureGroupDimensionsStringConstant = "MDSCHEMA_MEASUREGROUP_DIMENSIONS";

        /// <summary>
        /// Name of DIMENSION_NAME element.
        /// </summary>
        protected const string DimensionNameStringConstant = "DIMENSION_NAME";

        /// <summary>
        /// Name of DIMENSION_UNIQUE_NAME element.
        /// </summary>
        protected const string DimensionUniqueNameStringConstant = "DIMENSION_UNIQUE_NAME";

        /// <summary>
        /// Name of DIMENSION_CAPTION element.
        /// </summary>
        protected const string DimensionCaptionStringConstant = "DIMENSION_CAPTION";

        /// <summary>
        /// Name of MDSCHEMA_MEASURES element.
        /// </summary>
        protected const string SchemaMeasuresStringConstant = "MDSCHEMA_MEASURES";

        /// <summary>
        /// Name of MEASURE_NAME element.
        /// </summary>
        protected const string MeasureNameStringConstant = "MEASURE_NAME";

        /// <summary>
        /// Name of MEASURE_UNIQUE_NAME element.
        /// </summary>
        protected const string MeasureUniqueNameStringConstant = "MEASURE_UNIQUE_NAME";

        /// <summary>
        /// Name of MEASURE_CAPTION element.
        /// </summary>
        protected const string MeasureCaptionStringConstant = "MEASURE_CAPTION";

        /// <summary>
        /// Name of MEASURE_AGGREGATOR element.
        /// </summary>
        protected const string MeasureAggregatorStringConstant = "MEASURE_AGGREGATOR";

        /// <summary>
        /// Name of DIMENSION_TYPE element.
        /// </summary>
        protected const string DimensionTypeStringConstant = "DIMENSION_TYPE";

        /// <summary>
        /// Name of MDSCHEMA_HIERARCHIES element.
        /// </summary>
        protected const string SchemaHierarchiesStringConstant = "MDSCHEMA_HIERARCHIES";

        /// <summary>
        /// Name of HIERARCHY_NAME element.
        /// </summary>
        protected const string HierarchyNameStringConstant = "HIERARCHY_NAME";

        /// <summary>
        /// Name of HIERARCHY_UNIQUE_NAME element.
        /// </summary>
        protected const string HierarchyUniqueNameStringConstant = "HIERARCHY_UNIQUE_NAME";

        /// <summary>
        /// Name of HIERARCHY_CAPTION element.
        /// </summary>
        protected const string HierarchyCaptionStringConstant = "HIERARCHY_CAPTION";

        /// <summary>
        /// Name of HIERARCHY_ORIGIN element.
        /// </summary>
        protected const string HierarchyOriginStringConstant = "HIERARCHY_ORIGIN";

        /// <summary>
        /// Name of DEFAULT_MEMBER element.
        /// </summary>
        protected const string DefaultMemberStringConstant = "DEFAULT_MEMBER";

        /// <summary>
        /// Name of ALL_MEMBER element.
        /// </summary>
        protected const string AllMemberStringConstant = "ALL_MEMBER";

        /// <summary>
        /// Name of LEVEL_NAME element.
        /// </summary>
        protected const string LevelNameStringConstant = "LEVEL_NAME";

        /// <summary>
        /// Name of LEVEL_CAPTION element.
        /// </summary>
        protected const string LevelCaptionStringConstant = "LEVEL_CAPTION";

        /// <summary>
        /// Name of LEVEL_UNIQUE_NAME element.
        /// </summary>
        protected const string LevelUniqueNameStringConstant = "LEVEL_UNIQUE_NAME";

        /// <summary>
        /// Name of LEVEL_NUMBER element.
        /// </summary>
        protected const string LevelNumberStringConstant = "LEVEL_NUMBER";

        /// <summary>
        /// Name of LEVEL_CARDINALITY element.
        /// </summary>
        protected const string LevelCardinalityStringConstant = "LEVEL_CARDINALITY";

        /// <summary>
        /// Name of MDSCHEMA_LEVELS element.
        /// </summary>
        protected const string SchemaLevelsStringConstant = "MDSCHEMA_LEVELS";

        /// <summary>
        /// Name of MDSCHEMA_MEMBERS element.
        /// </summary>
        protected const string SchemaMembersStringConstant = "MDSCHEMA_MEMBERS";

        /// <summary>
        /// Name of TREE_OP element.
        /// </summary>
        protected const string TreeOpStringConstant = "TREE_OP";

        /// <summary>
        /// Name of MEMBER_NAME element.
        /// </summary>
        protected const string MemberNameStringConstant = "MEMBER_NAME";

        /// <summary>
        /// Name of MEMBER_UNIQUE_NAME element.
        /// </summary>
        protected const string MemberUniqueNameStringConstant = "MEMBER_UNIQUE_NAME";

        /// <summary>
        /// Name of MEMBER_CAPTION element.
        /// </summary>
        protected const string MemberCaptionStringConstant = "MEMBER_CAPTION";

        /// <summary>
        /// Name of PARENT_UNIQUE_NAME element.
        /// </summary>
        protected const string ParentUniqueNameStringConstant = "PARENT_UNIQUE_NAME";

        /// <summary>
        /// Name of CHILDREN_CARDINALITY element.
        /// </summary>
        protected const string ChildrenCardinalityStringConstant = "CHILDREN_CARDINALITY";

        /// <summary>
        /// Name of DEFAULT_FORMAT_STRING element.
        /// </summary>
        protected const string DefaultFormatStringConstant = "DEFAULT_FORMAT_STRING";

        /// <summary>
        /// Name of HIERARCHY_DISPLAY_FOLDER element.
        /// </summary>
        protected const string HierarchyDisplayFolderStringConstant = "HIERARCHY_DISPLAY_FOLDER";

        /// <summary>
        /// Name of SCOPE element.
        /// </summary>
        protected const string ScopeStringConstant = "SCOPE";

        #endregion // Element names

        #endregion // constants

        #region Private fields

        /// <summary>
        /// The connection cast to XmlaConnection. ConnectionSettings and every discovery read
        /// through it, so the provider needs an XmlaConnection to work.
        /// </summary>
        private readonly XmlaConnection _xmlaConnection;
        /// <summary>
        /// Scheduler on which every discovery continuation runs, so model updates and completed
        /// events all happen there rather than on the thread that finished the request.
        /// </summary>
        private readonly TaskScheduler _taskScheduler;

        #endregion // Private fields

        #region Public events

        /// <summary>
        /// Fires when xmla method is created and initializing.
        /// </summary>
        public event EventHandler<InitXmlaMethodEventArgs> InitXmlaMethod;

        #endregion // Public events

        #region Constructor

        /// <summary>
        /// Initializes an instance of <see cref="XmlaDataProvider"/> class.
        /// </summary>
        /// <param name="connection">XMLA connection.</param>
        public XmlaDataProvider(IOlapConnection connection)
            {
            // The as cast yields null instead of throwing for any other IOlapConnection type.
            _xmlaConnection = connection as XmlaConnection;
            _taskScheduler = UITaskScheduler.Instance;
            }

        #endregion // Constructor

        #region Properties

        #region ConnectionSettings

        /// <summary>
        /// Gets the connection settings for the data provider.
        /// </summary>        
        public override IConnectionSettings ConnectionSettings 
            {
            // Read through the XMLA connection on each access rather than cached, so it always
            // reflects the connection's current settings object.
            get { return _xmlaConnection.ConnectionSettings; }
            }

        #endregion // ConnectionSettings

        #region Connection

        /// <summary>
        /// Gets XMLA connection.
        /// </summary>
        public XmlaConnection Connection
            {
            get { return _xmlaConnection; }
            }

        #endregion // Connection

        #region XmlaConnectionSettings

        /// <summary>
        /// Gets the <see cref="ConnectionSettings"/> as <see cref="XmlaConnectionSettings"/>
        /// </summary>
        protected XmlaConnectionSettings XmlaConnectionSettings
            {
            // The as cast gives null when the settings are not XMLA settings; DiscoverProperties
            // below reads through this property.
            get { return ConnectionSettings as XmlaConnectionSettings; }
            }

        #endregion // XmlaConnectionSettings

        #region DiscoverProperties

        /// <summary>
        /// Gets the discover properties of the data provider.
        /// </summary>
        protected XmlaPropertiesCollection DiscoverProperties
            {
            // Every Load method, and each step of the dimension chain, copies this collection into
            // a new KeyValueItem list per request. Later changes to the collection therefore
            // affect only requests started afterwards.
            get { return XmlaConnectionSettings.DiscoverProperties; }
            }

        #endregion // DiscoverProperties

        #endregion // Properties

        #region Load methods

        #region LoadSchemaAsync

        /// <summary>
        /// Discovers the schema asynchronously.
        /// </summary>
        /// <remarks>
        /// When method completed <see cref="IDataProvider.LoadSchemaCompleted"/> event occurs.
        /// </remarks>
        public override void LoadSchemaAsync()
            {
            // A new core provider per request, given OnInitXmlaMethod so that InitXmlaMethod
            // subscribers see each XMLA method it creates.
            Core.XmlaDataProvider provider = new Core.XmlaDataProvider(_xmlaConnection, OnInitXmlaMethod);

            // Discover properties become key/value pairs in the form the core provider takes.
            // Schema loading adds no Catalog property, unlike the cube-scoped loads.
            IList<KeyValueItem> properties = new List<KeyValueItem>();
            foreach (XmlaQueryProperty property in this.DiscoverProperties)
                properties.Add(new KeyValueItem { Key = property.PropertyName, Value = property.Value });

            // No restriction list is passed for the catalog discovery.
            var task = provider.DiscoverCatalogsAsync(properties, null);
            // No continuation options are given, so the continuation runs whether the discovery
            // succeeded, failed or was cancelled; the callback checks the status itself.
            task.ContinueWith(XmlaServiceDiscoverSchemaCompleted, _taskScheduler);
            }

        #endregion // LoadSchemaAsync

        #region LoadCubesAsync

        /// <summary>
        /// Discovers the cubes from schema asynchronously.
        /// </summary>
        /// <param name="catalogName">Catalog name.</param>
        /// <remarks>
        /// When method completed <see cref="IDataProvider.LoadCubesCompleted"/> event occurs.
        /// </remarks>
        public override void LoadCubesAsync(string catalogName)
            {
            // A new provider per request; nothing from earlier calls is reused.
            Core.XmlaDataProvider provider = new Core.XmlaDataProvider(_xmlaConnection, OnInitXmlaMethod);

            // Restricts the cube rowset to the given catalog through CATALOG_NAME.
            IList<KeyValueItem> restrictions = new List<KeyValueItem>()
                {
                new KeyValueItem { Key = CatalogNameStringConstant, Value = catalogName }
                };

            IList<KeyValueItem> properties = new List<KeyValueItem>();
            foreach (XmlaQueryProperty property in this.DiscoverProperties)
                    properties.Add(new KeyValueItem { Key = property.PropertyName, Value = property.Value });
            // Adds a Catalog property only when the copied settings lack one. A Catalog already
            // present in DiscoverProperties keeps its value, even if it names a different catalog
            // than catalogName.
            EnsureCatalogNameProperty(properties, catalogName);

            var task = provider.DiscoverCubesAsync(properties, restrictions);
            // Method group continuation. The cubes callback needs no state beyond the task because
            // it builds a new schema.
            task.ContinueWith(XmlaServiceDiscoverCubesCompleted, _taskScheduler);
            }

        #endregion // LoadCubesAsync

        #region LoadMeasuresAsync

        /// <summary>
        /// Discovers the measures from specified cube asynchronously.
        /// </summary>
        /// <param name="cube">Cube to discover the measures from.</param>
        /// <remarks>
        /// When method completed <see cref="IDataProvider.LoadMeasuresCompleted"/> event occurs.
        /// </remarks>
        public override void LoadMeasuresAsync(ICube cube)
            {
            Core.XmlaDataProvider provider = new Core.XmlaDataProvider(_xmlaConnection, OnInitXmlaMethod);
            // Catalog name and cube name together restrict the rowset to this one cube.
            IList<KeyValueItem> restrictions = new List<KeyValueItem>(new[]
                {
                new KeyValueItem { Key = CatalogNameStringConstant, Value = cube.CatalogName },
                new KeyValueItem { Key = CubeNameStringConstant, Value = cube.Name }
                }.ToList());

            IList<KeyValueItem> properties = new List<KeyValueItem>();
            foreach (XmlaQueryProperty property in this.DiscoverProperties)
                    properties.Add(new KeyValueItem { Key = property.PropertyName, Value = property.Value });
            // The same Catalog rule as in LoadCubesAsync, using the cube's own catalog name.
            EnsureCatalogNameProperty(properties, cube.CatalogName);

            var task = provider.DiscoverMeasuresAsync(properties, restrictions);
            // The cube is cast to the XMLA Cube type when the continuation runs, so these
            // cube-scoped loads expect cubes created by this provider. The lambda captures the
            // cube so that the callback can add measures to it.
            task.ContinueWith(t => this.XmlaServiceDiscoverMeasuresCompleted(t, (Data.Xmla.SqlAnalysisServices2008.Cube)cube), _taskScheduler);
            }

        #endregion // LoadMeasuresAsync

        #region LoadDimensionsAsync

        /// <summary>
        /// Discovers the dimensions from specified cube asynchronously.
        /// </summary>
        /// <param name="cube">Cube to discover the dimensions from.</param>
        /// <remarks>
        /// When method completed <see cref="IDataProvider.LoadDimensionsCompleted"/> event occurs.
        /// </remarks>
        public override void LoadDimensionsAsync(ICube cube)
            {
            Core.XmlaDataProvider provider = new Core.XmlaDataProvider(_xmlaConnection, OnInitXmlaMethod);
            // Same catalog and cube restrictions as the measures load; the hierarchy and level
            // steps later rebuild identical lists.
            IList<KeyValueItem> restrictions = new List<KeyValueItem>(new[]
                {
                new KeyValueItem { Key = CatalogNameStringConstant, Value = cube.CatalogName },
                new KeyValueItem { Key = CubeNameStringConstant, Value = cube.Name }
                }.ToList());

            IList<KeyValueItem> properties = new List<KeyValueItem>();
            foreach (XmlaQueryProperty property in this.DiscoverProperties)
                    properties.Add(new KeyValueItem { Key = property.PropertyName, Value = property.Value });
            EnsureCatalogNameProperty(properties, cube.CatalogName);

            var task = provider.DiscoverDimensionsAsync(properties, restrictions);
            // Starts the dimension chain. Hierarchies and levels are discovered from the
            // callbacks, so the caller sees no event until the levels step ends or a step fails.
            task.ContinueWith(t => this.XmlaServiceDiscoverDimensionsCompleted(t, (Data.Xmla.SqlAnalysisServices2008.Cube)cube), _taskScheduler);
            }

        #endregion // LoadDimensionsAsync

        #region LoadMeasureGroupDimensionsAsync

        /// <summary>
        /// Discovers the measure groups dimensions from specified cube asynchronously.
        /// </summary>
        /// <param name="cube">Cube to discover the measure groups dimensions from.</param>
        /// <remarks>
        /// When method completed <see cref="IDataProvider.MeasureGroupDimensionsCompleted"/> event occurs.
        /// </remarks>
        public override void LoadMeasureGroupDimensionsAsync(ICube cube)
            {
            Core.XmlaDataProvider provider = new Core.XmlaDataProvider(_xmlaConnection, OnInitXmlaMethod);
            // Catalog and cube restrictions as for the other cube-scoped discoveries.
            IList<KeyValueItem> restrictions = new List<KeyValueItem>(new[]
                {
                new KeyValueItem { Key = CatalogNameStringConstant, Value = cube.CatalogName },
                new KeyValueItem { Key = CubeNameStringConstant, Value = cube.Name }
                }.ToList());

            IList<KeyValueItem> properties = new List<KeyValueItem>();
            foreach (XmlaQueryProperty property in this.DiscoverProperties)
                properties.Add(new KeyValueItem { Key = property.PropertyName, Value = property.Value });
            EnsureCatalogNameProperty(properties, cube.CatalogName);

            var task = provider.DiscoverMeasureGroupDimensionsAsync(properties, restrictions);
            // The callback records, on this cube, which dimensions belong to which measure group.
            task.ContinueWith(t => this.XmlaServiceDiscoverMeasureGroupDimensionsCompleted(t, (Data.Xmla.SqlAnalysisServices2008.Cube)cube), _taskScheduler);
            }

        #endregion // LoadMeasureGroupDimensionsAsync

        #region LoadMeasureGroupsAsync

        /// <summary>
        /// Discovers the measure groups from specified cube asynchronously.
        /// </summary>
        /// <param name="cube">Cube to discover the measure groups from.</param>
        /// <remarks>
        /// When method completed <see cref="IDataProvider.MeasureGroupsCompleted"/> event occurs.
        /// </remarks>
        public override void LoadMeasureGroupsAsync(ICube cube)
            {
            Core.XmlaDataProvider provider = new Core.XmlaDataProvider(_xmlaConnection, OnInitXmlaMethod);
            // Catalog and cube restrictions again; the rowset lists the groups of this cube only.
            IList<KeyValueItem> restrictions = new List<KeyValueItem>(new[]
                {
                new KeyValueItem { Key = CatalogNameStringConstant, Value = cube.CatalogName },
                new KeyValueItem { Key = CubeNameStringConstant, Value = cube.Name }
                }.ToList());

            IList<KeyValueItem> properties = new List<KeyValueItem>();
            foreach (XmlaQueryProperty property in this.DiscoverProperties)
                properties.Add(new KeyValueItem { Key = property.PropertyName, Value = property.Value });
            EnsureCatalogNameProperty(properties, cube.CatalogName);

            var task = provider.DiscoverMeasureGroupsAsync(properties, restrictions);
            // The callback puts a shared all-measure-group entry ahead of the discovered groups
            // when any are found.
            task.ContinueWith(t => this.XmlaServiceDiscoverMeasureGroupsCompleted(t, (Data.Xmla.SqlAnalysisServices2008.Cube)cube), _taskScheduler);
            }

        #endregion // LoadMeasureGroupsAsync

        #region LoadMembersAsync

        #region LoadMembersAsync (level)

        /// <summary>
        /// Discovers the members from specified level asynchronously.
        /// </summary>
        /// <param name="cube">Cube to discover the members from.</param>
        /// <param name="level">Level to discover the members from.</param>
        /// <remarks>
        /// When method completed <see cref="IDataProvider.LoadMembersCompleted"/> event occurs.
        /// </remarks>
        public override void LoadMembersAsync(ICube cube, ILevel level)
            {
            // Only XMLA levels can be filled. Any other ILevel makes the call return at once, with
            // no request and no LoadMembersCompleted event.
            var xmlaLevel = level as Data.Xmla.SqlAnalysisServices2008.Level;
            if (xmlaLevel == null)
                return;
            var discovery = new Dictionary<string, object>();
            // LEVEL_UNIQUE_NAME narrows the member rowset to this level. The level itself becomes
            // the user state that routes the result to XmlaServiceDiscoverLevelMembersCompleted.
            discovery.Add(LevelUniqueNameStringConstant, level.UniqueName);
            LoadMembersAsyncImpl(cube, xmlaLevel, discovery);
            }

        #endregion // LoadMembersAsync (level)

        #region LoadMembersAsync (hierarchy)

        /// <summary>
        /// Discovers the members from specified hierarchy asynchronously.
        /// </summary>
        /// <param name="cube">Cube to discover the members from.</param>
        /// <param name="hierarchy">Hierarchy to discover the members from.</param>
        /// <remarks>
        /// When method completed <see cref="IDataProvider.LoadMembersCompleted"/> event occurs.
        /// </remarks>
        public override void LoadMembersAsync(ICube cube, IHierarchy hierarchy)
            {
            // Non-XMLA hierarchies end the call with no request and no event.
            var xmlaHierarchy = hierarchy as Data.Xmla.SqlAnalysisServices2008.Hierarchy;
            if (xmlaHierarchy == null)
                return;
            var discovery = new Dictionary<string, object>();
            // The hierarchy callback expects rows of several depths in the result and sorts them
            // into the hierarchy's levels by LevelDepth.
            discovery.Add(XmlaDataProvider.HierarchyUniqueNameStringConstant, hierarchy.UniqueName);
            LoadMembersAsyncImpl(cube, xmlaHierarchy, discovery);
            }

        #endregion // LoadMembersAsync (hierarchy)

        #region LoadMembersAsync (filter member)

        /// <summary>
        /// Discovers the members from specified filter member asynchronously.
        /// </summary>
        /// <param name="cube">Cube to discover the members from.</param>
        /// <param name="filterMember">Filter member to discover the members from.</param>
        /// <remarks>
        /// When method completed <see cref="IDataProvider.LoadMembersCompleted"/> event occurs.
        /// </remarks>
        public override void LoadMembersAsync(ICube cube, IFilterMember filterMember)
            {
            // The filter member's inner member supplies the unique name, but the filter member
            // itself is passed on as user state, and the common callback unwraps it again.
            var member = filterMember.Member as Data.Xmla.SqlAnalysisServices2008.Member;
            // TREE_OP value sent with the member's unique name. The callback places the returned
            // rows on the level below that member and as its children.
            const int treeOp = 0x01;
            // Returns without a request or event when the inner member is not an XMLA member.
            if (member == null)
                return;
            var discovery = new Dictionary<string, object>();
            discovery.Add(XmlaDataProvider.TreeOpStringConstant, treeOp);
            discovery.Add(MemberUniqueNameStringConstant, member.UniqueName);
            LoadMembersAsyncImpl(cube, filterMember, discovery);
            }

        #endregion // LoadMembersAsync (filter member)

        #region LoadMembersAsync (member)

        /// <summary>
        /// Discovers the members from specified member asynchronously.
        /// </summary>
        /// <param name="cube">Cube to discover the members from.</param>
        /// <param name="member">Member to discover the members from.</param>
        /// <remarks>
        /// When method completed <see cref="IDataProvider.LoadMembersCompleted"/> event occurs.
        /// </remarks>
        public override void LoadMembersAsync(ICube cube, IMember member)
            {
            // Same request as the filter-member overload, but here the XMLA member is the user
            // state, so results are added directly under this member.
            var xmlaMember = member as Data.Xmla.SqlAnalysisServices2008.Member;
            const int treeOp = 0x01;
            if (xmlaMember == null)
                return;
            var discovery = new Dictionary<string, object>();
            discovery.Add(XmlaDataProvider.TreeOpStringConstant, treeOp);
            discovery.Add(MemberUniqueNameStringConstant, xmlaMember.UniqueName);
            LoadMembersAsyncImpl(cube, xmlaMember, discovery);
            }

        /// <summary>
        /// Shared by all four member overloads. userState is handed unchanged to the callback,
        /// which decides from its runtime type how the rows are attached.
        /// </summary>
        private void LoadMembersAsyncImpl(ICube cube, object userState, IDictionary<string, object> restrictions)
            {
            Core.XmlaDataProvider provider = new Core.XmlaDataProvider(_xmlaConnection, OnInitXmlaMethod);
            // Catalog and cube restrictions come first, and the caller's extra restrictions are
            // appended after them.
            IList<KeyValueItem> discovery = new List<KeyValueItem>(new[]
                {
                new KeyValueItem { Key = CatalogNameStringConstant, Value = cube.CatalogName },
                new KeyValueItem { Key = CubeNameStringConstant, Value = cube.Name }
                }.ToList());

            foreach (var kvPair in restrictions)
                {
                // Each value is turned into a string with ToString, so the integer TREE_OP becomes
                // its decimal text; values must not be null, since ToString is called on each one.
                discovery.Add(new KeyValueItem { Key = kvPair.Key, Value = kvPair.Value.ToString() });
                }

            IList<KeyValueItem> properties = new List<KeyValueItem>();
            foreach (XmlaQueryProperty property in this.DiscoverProperties)
                properties.Add(new KeyValueItem { Key = property.PropertyName, Value = property.Value });
            // Catalog property added from the cube when the settings supply none.
            EnsureCatalogNameProperty(properties, cube.CatalogName);

            var task = provider.DiscoverMembersAsync(properties, discovery);
            // The cube cast happens when the continuation runs; userState is captured alongside it
            // and passed through untouched.
            task.ContinueWith(t => this.XmlaServiceDiscoverMembersCompleted(t, (Data.Xmla.SqlAnalysisServices2008.Cube)cube, userState), _taskScheduler);
            }
        #endregion // LoadMembersAsync (member)

        #endregion // LoadMembersAsync

        #endregion // Load methods

        #region Protected underlying methods

        /// <summary>
        /// Calls <see cref="InitXmlaMethod"/> event.
        /// </summary>
        /// <param name="method">Underlying xmla method.</param>
        protected void OnInitXmlaMethod(IXmlaSoapMethod method)
            {
            // The core provider calls this for each XMLA method it creates, and subscribers
            // receive that method wrapped in InitXmlaMethodEventArgs.
            var args = new InitXmlaMethodEventArgs(method);
            // Handlers run synchronously inside the core provider's call, with this provider as
            // the sender.
            if (InitXmlaMethod != null)
                InitXmlaMethod(this, args);
            }

        /// <summary>
        /// Adds the key performance indicator to the cube.
        /// </summary>
        /// <param name="cube">Cube to add the KPI to.</param>
        /// <param name="keyPerformanceIndicator">KPI to add to cube.</param>
        protected static void AddKeyPerformanceIndicator(Data.Xmla.SqlAnalysisServices2008.Cube cube, Data.Xmla.SqlAnalysisServices2008.KeyPerformanceIndicator keyPerformanceIndicator)
            {
            // Static helper that appends to the cube's KPI collection without any check of its
            // own.
            cube.KeyPerformanceIndicatorsCollection.Add(keyPerformanceIndicator);
            }

        /// <summary>
        /// Adds the database to the schema.
        /// </summary>
        /// <param name="schema">Schema to add the database to.</param>
        /// <param name="database">Database to add to schema.</param>
        protected static void AddDatabase(Data.Xmla.SqlAnalysisServices2008.OlapSchema schema, Data.Xmla.IDatabase database)
            {
            // Static helper used by the schema callback to append one Database per catalog row.
            schema.DatabasesCollection.Add(database);
            }

        #endregion // Protected underlying methods

        #region Private utility methods

        /// <summary>
        /// Overload for an XmlaSoapMethod: adds a Catalog query property only when the method's
        /// properties do not already contain one.
        /// </summary>
        private void EnsureCatalogNameProperty(XmlaSoapMethod method, string catalogName)
            {
            if (!method.Properties.Contains(CatalogPropertyNameStringConstant))
                {
                method.Properties.Add(new XmlaQueryProperty(XmlaDataProvider.CatalogPropertyNameStringConstant, catalogName));
                }
            }

        private void EnsureCatalogNameProperty(IList<KeyValueItem> properties, string catalogName)
            {
            // The key match uses string ==, which is exact and case-sensitive. An entry spelled
            // with different casing counts as absent, and a second Catalog entry is added.
            KeyValueItem propertyItem = properties.FirstOrDefault(p => p.Key == XmlaDataProvider.CatalogPropertyNameStringConstant);
            if (propertyItem == null)
                {
                properties.Add(new KeyValueItem() { Key = XmlaDataProvider.CatalogPropertyNameStringConstant, Value = catalogName });
                }
            }

        /// <summary>
        /// Uses the XElement explicit string conversion; a missing element gives null.
        /// </summary>
        private static string StringOrNull(XElement element)
            {
            if (element != null)
                return (string)element;
            return null;
            }

        /// <summary>
        /// Like StringOrNull, but a missing element gives string.Empty for fields that must not be
        /// null.
        /// </summary>
        private static string StringOrEmpty(XElement element)
            {
            if (element != null)
                return (string)element;
            return string.Empty;
            }

        /// <summary>
        /// The DateTime conversion parses the element text and throws FormatException if it is not
        /// a valid XML date; only a missing element gets the default.
        /// </summary>
        private static DateTime DateTimeOrDeafult(XElement element, DateTime defaultDateTime)
            {
            if (element != null)
                return (DateTime)element;
            return defaultDateTime;
            }

        /// <summary>
        /// A missing element gives 0; a present element whose text is not an integer throws
        /// FormatException from the int conversion.
        /// </summary>
        private static int IntValue(XElement element)
            {
            if (element != null)
                return (int)element;
            return 0;
            }

        /// <summary>
        /// Returns the element text as is, or the decimal text of enumDefault when the element is
        /// missing; for example, 3 gives "3".
        /// </summary>
        private static string EnumValue(XElement element, int enumDefault)
            {
            if (element != null)
                return (string)element;
            return enumDefault.ToString();
            }

        #region Discoveries Parsers

        #region Discover schema

        /// <summary>
        /// Builds a new OlapSchema on every call, so each result is a separate schema object that
        /// holds only this call's catalogs.
        /// </summary>
        private void XmlaServiceDiscoverSchemaCompleted(
            Task<IEnumerable<CoreData.Catalog>> task)
            {
            var olapSchema = new Data.Xmla.SqlAnalysisServices2008.OlapSchema();

            // Result is read only for a completed task, since reading Result of a faulted or
            // cancelled task throws an AggregateException.
            if (!task.IsFaulted && !task.IsCanceled)
                {
                foreach (CoreData.Catalog coreItem in task.Result)
                    {
                    // Each catalog row becomes one Database carrying its name, unique name,
                    // caption and description.
                    var db = new Data.Xmla.SqlAnalysisServices2008.Database(coreItem.Name,
                        coreItem.UniqueName,
                        coreItem.Caption,
                        coreItem.Description);
                    XmlaDataProvider.AddDatabase(olapSchema, db);
                    }
                }

            // Raised on every path. On failure or cancellation the schema is empty, and
            // task.Exception (an AggregateException, or null on success) carries the error.
            OnLoadSchemaCompleted(new LoadSchemaCompletedEventArgs(olapSchema, task.Exception, task.IsCanceled, olapSchema));
            }

        #endregion // Discover schema

        #region Discover cubes

        private void XmlaServiceDiscoverCubesCompleted(
            Task<IEnumerable<CoreData.Cube>> task)
            {
            // The cubes go into a new OlapSchema, not into one loaded earlier by LoadSchemaAsync.
            var olapSchema = new Data.Xmla.SqlAnalysisServices2008.OlapSchema();

            if (!task.IsFaulted && !task.IsCanceled)
                {
                // ClearCubes runs first, so the cube collection holds only the rows of this
                // result.
                DataProviderBase.ClearCubes(olapSchema);

                foreach (CoreData.Cube coreItem in task.Result)
                    {
                    // Each cube keeps its CatalogName, which the later cube-scoped loads use for
                    // both the CATALOG_NAME restriction and the Catalog property.
                    var cube = new Data.Xmla.SqlAnalysisServices2008.Cube(coreItem.Name, coreItem.Caption, coreItem.Description, coreItem.CubeType, coreItem.CatalogName, coreItem.LastProcessed, coreItem.LastUpdated);
                    DataProviderBase.AddCube(olapSchema, cube);
                    }
                }

            // Also raised on failure, with the empty schema and the task's error.
            OnLoadCubesCompleted(new LoadCubesCompletedEventArgs(olapSchema,
                task.Exception, task.IsCanceled, olapSchema));
            }

        #endregion // Discover cubes

        #region Discover measures
        private void XmlaServiceDiscoverMeasuresCompleted(
            Task<IEnumerable<CoreData.Measure>> task, Data.Xmla.SqlAnalysisServices2008.Cube cube)
            {
            // Measures go into the caller's cube object itself rather than into a new one.
            if (!task.IsFaulted && !task.IsCanceled)
                {
                foreach (CoreData.Measure coreItem in task.Result)
                    {
                    var measure = new Data.Xmla.SqlAnalysisServices2008.Measure(coreItem.Name, coreItem.UniqueName,
                        coreItem.Caption, coreItem.Description, coreItem.DefaultFormatString, coreItem.MeasureGroupName, coreItem.AggregatorType);

                    // The display folder is not a constructor argument, so it is copied after
                    // construction.
                    measure.MeasureDisplayFolder = coreItem.MeasureDisplayFolder;

                    DataProviderBase.AddMeasure(cube, measure);
                    }
                }

            // The cube is the user state, so subscribers can tell which cube finished; the event
            // is raised after a failure as well.
            OnLoadMeasuresCompleted(new AsyncCompletedEventArgs(task.Exception, task.IsCanceled, cube));
            }
        #endregion // Discover measures

        #region Discover dimensions
        /// <summary>
        /// First step of the dimension load: it adds the dimensions and then starts the hierarchy
        /// discovery instead of raising the completed event. On failure or cancellation the chain
        /// stops here and the event is raised with the task's error.
        /// </summary>
        private void XmlaServiceDiscoverDimensionsCompleted(
            Task<IEnumerable<CoreData.Dimension>> task, Data.Xmla.SqlAnalysisServices2008.Cube cube)
            {
            // Result must not be read in this case, because it would throw for a faulted or
            // cancelled task.
            if (task.IsFaulted || task.IsCanceled)
                {
                OnLoadDimensionsCompleted(new AsyncCompletedEventArgs(task.Exception, task.IsCanceled, cube));
                return;
                }

            foreach (CoreData.Dimension coreItem in task.Result)
                {
                var dimension = new Data.Xmla.SqlAnalysisServices2008.Dimension(coreItem.Name,
                    coreItem.UniqueName, coreItem.Caption, coreItem.Description, coreItem.DimensionType);

                // The measure dimension is kept in MeasureDimension instead of going through
                // AddDimension like the other dimensions.
                if (dimension.DimensionType != Data.Xmla.SqlAnalysisServices2008.DimensionType.Measure)
                    DataProviderBase.AddDimension(cube, dimension);
                else
                    cube.MeasureDimension = dimension;
                }

            // A second request with the same catalog and cube restrictions and a freshly copied
            // property list. It starts only after all dimensions are in place, because the
            // hierarchy callback looks them up by unique name.
            var provider = new Core.XmlaDataProvider(_xmlaConnection, OnInitXmlaMethod);
            IList<KeyValueItem> restrictions = new List<KeyValueItem>(new[]
                {
                new KeyValueItem { Key = CatalogNameStringConstant, Value = cube.CatalogName },
                new KeyValueItem { Key = CubeNameStringConstant, Value = cube.Name }
                }.ToList());

            IList<KeyValueItem> properties = new List<KeyValueItem>();
            foreach (XmlaQueryProperty property in this.DiscoverProperties)
                properties.Add(new KeyValueItem { Key = property.PropertyName, Value = property.Value });
            EnsureCatalogNameProperty(properties, cube.CatalogName);

            var hierarchiesTask = provider.DiscoverHierarchiesAsync(properties, restrictions);
            // Runs on the same scheduler as every other continuation, with the cube captured for
            // the next step.
            hierarchiesTask.ContinueWith(t => XmlaServiceDiscoverHierarchiesCompleted(t, cube), _taskScheduler);
            }
        #endregion // Discover dimensions

        #region Discover measure group dimensions
        private void XmlaServiceDiscoverMeasureGroupDimensionsCompleted(
            Task<IEnumerable<CoreData.MeasureGroupDimension>> task, Data.Xmla.SqlAnalysisServices2008.Cube cube)
            {
            if (!task.IsFaulted && !task.IsCanceled)
                {
                foreach (CoreData.MeasureGroupDimension coreItem in task.Result)
                    {
                    // The row's two names are copied into a new MeasureGroupDimension and then
                    // passed on, so the cube records each pair by measure group name and dimension
                    // unique name only.
                    var mgDimension = new CoreData.MeasureGroupDimension
                    {
                        DimensionUniqueName = coreItem.DimensionUniqueName,
                        MeasureGroupName = coreItem.MeasureGroupName
                    };
                     DataProviderBase.AddMeasureGroupDimensions(cube,
                        mgDimension.MeasureGroupName, mgDimension.DimensionUniqueName);
                    }
                }

            // Raised after a failure too, with the error and with the cube as user state.
            OnLoadMeasureGroupDimensionsCompleted(new AsyncCompletedEventArgs(task.Exception, task.IsCanceled, cube));
            }
        #endregion // Discover measure group dimensions

        #region Discover measure groups
        private void XmlaServiceDiscoverMeasureGroupsCompleted(
            Task<IEnumerable<CoreData.MeasureGroup>> task, Data.Xmla.SqlAnalysisServices2008.Cube cube)
            {
            if (!task.IsFaulted && !task.IsCanceled)
                {
                // Count() walks the result once here and the foreach walks it again. The
                // all-measure-group entry is added first, and only when at least one group was
                // returned: two rows give three groups on the cube, zero rows give none.
                if (task.Result.Count() > 0)
                    DataProviderBase.AddMeasureGroup(cube, Data.Base.MeasureGroup.AllMeasureGroup);

                foreach (CoreData.MeasureGroup coreItem in task.Result)
                    {
                    // Groups keep only their name, caption and description.
                    var mg = new Data.Base.MeasureGroup(coreItem.Name, coreItem.Caption, coreItem.Description);
                    DataProviderBase.AddMeasureGroup(cube, mg);
                    }
                }

            OnLoadMeasureGroupsCompleted(new AsyncCompletedEventArgs(task.Exception, task.IsCanceled, cube));
            }
        #endregion // Discover measure groups

        #region Discover hierarchies
        /// <summary>
        /// Second step of the dimension load chain. On failure it ends the chain with
        /// LoadDimensionsCompleted and the task's error; on success it starts the level discovery.
        /// </summary>
        private void XmlaServiceDiscoverHierarchiesCompleted(
            Task<IEnumerable<CoreData.Hierarchy>> task, Data.Xmla.SqlAnalysisServices2008.Cube cube)
            {
            // If this step fails, the dimensions added in the first step stay on the cube, but no
            // hierarchies or levels are added.
            if (task.IsFaulted || task.IsCanceled)
                {
                OnLoadDimensionsCompleted(new AsyncCompletedEventArgs(task.Exception, task.IsCanceled, cube));
                return;
                }

            foreach (CoreData.Hierarchy coreItem in task.Result)
                {
                // Each hierarchy is tied to its dimension by DIMENSION_UNIQUE_NAME through the
                // cube's Dimensions indexer.
                var dimension = cube.Dimensions[coreItem.DimensionUniqueName];

                var hierarchy = new Data.Xmla.SqlAnalysisServices2008.Hierarchy(coreItem.Name, coreItem.UniqueName,
                    coreItem.Caption, coreItem.Description, coreItem.DefaultMember, coreItem.AllMember,
                    dimension, coreItem.HierarchyDisplayFolder, coreItem.HierarchyOrigin);

                // Only hierarchies that end up with a parent dimension are added; the others are
                // dropped.
                if (hierarchy.ParentDimension != null)
                    DataProviderBase.AddHierarchy(hierarchy.ParentDimension as Data.Xmla.SqlAnalysisServices2008. Dimension, hierarchy);
                }

            // Levels are requested only after hierarchies are attached, because the level callback
            // finds each level's hierarchy through its dimension.
            var provider = new Core.XmlaDataProvider(_xmlaConnection, OnInitXmlaMethod);
            IList<KeyValueItem> restrictions = new List<KeyValueItem>(new[]
                {
                new KeyValueItem { Key = CatalogNameStringConstant, Value = cube.CatalogName },
                new KeyValueItem { Key = CubeNameStringConstant, Value = cube.Name }
                }.ToList());

            IList<KeyValueItem> properties = new List<KeyValueItem>();
            foreach (XmlaQueryProperty property in this.DiscoverProperties)
                properties.Add(new KeyValueItem { Key = property.PropertyName, Value = property.Value });
            EnsureCatalogNameProperty(properties, cube.CatalogName);

            var levelsTask = provider.DiscoverLevelsAsync(properties, restrictions);
            levelsTask.ContinueWith(t => XmlaServiceDiscoverLevelsCompleted(t, cube), _taskScheduler);
            }
        #endregion // Discover hierarchies

        #region Discover levels
        private void XmlaServiceDiscoverLevelsCompleted(
            Task<IEnumerable<CoreLevel>> task, Data.Xmla.SqlAnalysisServices2008.Cube cube)
            {
            if (!task.IsFaulted && !task.IsCanceled)
                {
                // Sorting by Depth adds each hierarchy's levels shallowest first, so a level's
                // position in Levels matches its depth when depths run 0, 1, 2; the member
                // callbacks index Levels by Depth, Depth + 1 and Depth - 1. For example, rows
                // arriving at depths 2, 0, 1 are added as 0, 1, 2.
                foreach (CoreLevel coreItem in task.Result.OrderBy(l => l.Depth))
                    {
                    var dimension = cube.Dimensions[coreItem.DimensionUniqueName];

                    // The null check skips rows whose dimension lookup gives null.
                    if (dimension != null)
                        {
                        var hierarchy = dimension.Hierarchies[coreItem.HierarchyUniqueName];

                        var level = new Data.Xmla.SqlAnalysisServices2008.Level(coreItem.Name, coreItem.Caption, coreItem.UniqueName, coreItem.Description,
                            coreItem.Depth, hierarchy);

                        // MembersCount comes from the level's row and is set after construction.
                        level.MembersCount = coreItem.MembersCount;

                        // Levels are added only when they have a parent hierarchy.
                        if (level.ParentHierarchy != null)
                            DataProviderBase.AddLevel(level.ParentHierarchy as Data.Xmla.SqlAnalysisServices2008.Hierarchy, level);
                        }
                    }
                }

            // The single end point of the dimension chain on success. It is also raised here if
            // only the levels step failed, in which case dimensions and hierarchies stay loaded
            // without levels.
            OnLoadDimensionsCompleted(new AsyncCompletedEventArgs(task.Exception, task.IsCanceled, cube));
            }
        #endregion // Discover levels

        #region Discover level members
        /// <summary>
        /// Fills a level from the rows of a LEVEL_UNIQUE_NAME request. Each row becomes a Member of
        /// that level, with its parent unique name, depth, scope and children cardinality.
        /// </summary>
        private void XmlaServiceDiscoverLevelMembersCompleted(
                IEnumerable<CoreData.Member> members, Data.Xmla.SqlAnalysisServices2008.Level levelToFill)
            {
            // A level that was already filled, here or by the hierarchy callback, is left
            // untouched so that its members are not added twice; the rows of the new request are
            // discarded.
            if (levelToFill.IsLoaded)
                return;

            foreach (var coreMember in members)
                {
                var member = new Data.Xmla.SqlAnalysisServices2008.Member(coreMember.Name, coreMember.UniqueName, coreMember.Caption, coreMember.ParentUniqueName, coreMember.LevelUniqueName, coreMember.LevelDepth, levelToFill, coreMember.ChildrenCardinality, false, false, false);
                member.Scope = coreMember.Scope;

                DataProviderBase.AddMember(levelToFill, member);
                }

            // Set only after every row has been added.
            levelToFill.IsLoaded = true;
            }
        #endregion // Discover level members

        #region Discover member members

        /// <summary>
        /// Fills the children of one member from a request that carries TREE_OP and the member's
        /// unique name.
        /// </summary>
        private void XmlaServiceDiscoverMemberMembersCompleted(
            IEnumerable<CoreData.Member> members, Data.Xmla.SqlAnalysisServices2008.Member parentMember)
            {
            if (parentMember.IsLoaded)
                return;

            // The children belong to the next level of the member's own hierarchy.
            var hierarchy = parentMember.ParentLevel.ParentHierarchy;

            // A child level exists only when the member's depth plus one is a valid index. With
            // three levels (depths 0 to 2), a member at depth 1 gets its children on Levels[2],
            // while a member at depth 2 gets none and the rows are ignored.
            if(parentMember.ParentLevel.Depth + 1 < hierarchy.Levels.Count)
                {
                //move to the child level. child level is the level + 1.
                var level = hierarchy.Levels[parentMember.ParentLevel.Depth + 1];

                foreach (var coreMember in members)
                    {
                    var member = new Data.Xmla.SqlAnalysisServices2008.Member(coreMember.Name, coreMember.UniqueName,
                        coreMember.Caption, coreMember.ParentUniqueName, coreMember.LevelUniqueName, coreMember.LevelDepth, level,
                        coreMember.ChildrenCardinality, false, false, false);
                    member.Scope = coreMember.Scope;
                    DataProviderBase.AddMember((Data.Xmla.SqlAnalysisServices2008.Level)level, member);
                    // Each child is added twice: to the child level's member list and to the
                    // parent member's children.
                    DataProviderBase.AddMember(parentMember, member);
                    }
                }

            // Set even when there is no child level, so a leaf member also ends up marked as
            // loaded.
            parentMember.IsLoaded = true;
            }

        #endregion // Discover member members

        #region Discover hierarchy members

        /// <summary>
        /// Spreads the rows of a HIERARCHY_UNIQUE_NAME request over the hierarchy's levels.
        /// </summary>
        private void XmlaServiceDiscoverHierarchyMembersCompleted(
            IEnumerable<CoreData.Member> members, Data.Xmla.SqlAnalysisServices2008.Hierarchy parentHierarchy)
            {
            if (parentHierarchy.IsLoaded)
                return;

            // Levels are visited from depth 0 upward, so when a level is resolved the level above
            // it already has its members and the new members can be linked to their parents.
            for (int i = 0; i < parentHierarchy.Levels.Count; i++ )
                {
                var level = (Data.Xmla.SqlAnalysisServices2008.Level)parentHierarchy.Levels[i];

                // Levels that are already loaded keep their members, and the rows for them are
                // skipped.
                if (!level.IsLoaded)
                    {
                    ResolveLoadedMembers(members, level);
                    level.IsLoaded = true;
                    }
                }
            }

        /// <summary>
        /// Builds the members for one level and links them to the members of the level above it.
        /// </summary>
        private void ResolveLoadedMembers(IEnumerable<CoreData.Member> coreMembers,
            Data.Xmla.SqlAnalysisServices2008.Level parentLevel)
            {
            // Only rows whose LevelDepth equals this level's Depth belong here.
            IEnumerable<CoreData.Member> current = coreMembers.Where(coreObject => coreObject.LevelDepth == parentLevel.Depth);

            // ToList creates one set of Member objects. Without it, each later enumeration would
            // create new instances, and the objects linked to parents would differ from those
            // added to the level.
            IList<Data.Xmla.SqlAnalysisServices2008.Member> actualObjects = current.Select(coreObject
                => new Data.Xmla.SqlAnalysisServices2008.Member(coreObject.Name, coreObject.UniqueName, coreObject.Caption, coreObject.ParentUniqueName, coreObject.LevelUniqueName, coreObject.LevelDepth, parentLevel, coreObject.ChildrenCardinality, false, false, false) { Scope =  coreObject.Scope }).ToList();

            foreach (var item in actualObjects)
                {
                DataProviderBase.AddMember(parentLevel, item);
                }

            // Depth 0 has no level above it, so its members get no parent links.
            if (parentLevel.Depth > 0)
                {
                // The parent level is found by index Depth - 1, which relies on Levels being in
                // depth order.
                var parentLevelItem =
                    parentLevel.ParentHierarchy.Levels[parentLevel.Depth - 1];

                if (parentLevelItem != null)
                    {
                    // Each parent-level member is given the new members whose ParentUniqueName
                    // equals its UniqueName; for example, a Year member gets the Quarter members
                    // that name it as parent. It is then marked loaded even if it got none.
                    foreach (Data.Xmla.SqlAnalysisServices2008.Member member in parentLevelItem.Members)
                        {
                        IEnumerable<Data.Xmla.SqlAnalysisServices2008.Member> castMembers;
                        {
                            // The parent is held as IMember for the UniqueName comparison. The
                            // filter is enumerated right away by the foreach below, within the
                            // same iteration.
                            IMember parentMemberItem = member;
                            castMembers = actualObjects.Where(lm => lm.ParentUniqueName == parentMemberItem.UniqueName);
                        }
                        foreach (var castMember in castMembers)
                            {
                            DataProviderBase.AddMember(member, castMember);
                            }
                        member.IsLoaded = true;
                        }
                    }
                }
            }

        #endregion // Discover hierarchy members

        #region Common members discover callback
        /// <summary>
        /// Common continuation for all member loads. When the task completed, it decides from
        /// userState which filler receives the rows.
        /// </summary>
        private void XmlaServiceDiscoverMembersCompleted(
            Task<IEnumerable<CoreData.Member>> task, Data.Xmla.SqlAnalysisServices2008.Cube cube, object userState)
            {
            if (!task.IsFaulted && !task.IsCanceled)
                {
                // The as casts test the user state's type. A hierarchy or level is used directly;
                // otherwise the state must be an XMLA member or a filter member that wraps one.
                var hierarchy = userState as Data.Xmla.SqlAnalysisServices2008.Hierarchy;
                var level = userState as Data.Xmla.SqlAnalysisServices2008.Level;
                Data.Xmla.SqlAnalysisServices2008.Member parentMember = null;

                if (hierarchy == null && level == null)
                    {
                    parentMember = userState as Data.Xmla.SqlAnalysisServices2008.Member;
                    if (parentMember == null)
                        {
                        // A user state of none of these kinds ends the method with no
                        // LoadMembersCompleted event, and so does a filter member whose Member is
                        // not an XMLA member.
                        var filterMember = userState as IFilterMember;
                        if (filterMember == null)
                            return;
                        parentMember = filterMember.Member as Data.Xmla.SqlAnalysisServices2008.Member;
                        if (parentMember == null)
                            return;
                        }
                    }

                // The hierarchy is checked before the level, and parentMember is used only when
                // both are null.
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
                    XmlaServiceDiscoverMemberMembersCompleted(task.Result, parentMember);
                    }
                }

            // Raised with the original userState, so a filter-member load reports the filter
            // member rather than its inner member; faults and cancellations also reach this line.
            OnLoadMembersCompleted(new AsyncCompletedEventArgs(task.Exception, task.IsCanceled, userState));
            }
        #endregion // Common members discover callback

        #endregion // Discoveries Parsers

        #endregion // Private utility methods
        }
    }
