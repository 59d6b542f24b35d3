/*
 * Reads OLAP metadata from an Analysis Services server through the ADOMD.NET client and feeds it
 * into the XMLA base provider's schema objects through the base Add* helpers. The metadata covers
 * the database, cubes, dimensions with their hierarchies and levels, measures, measure groups,
 * measure-group dimensions, KPIs and members. Schema, cube, dimension, measure, measure-group and
 * KPI loads each run on their own BackgroundWorker: DoWork opens a fresh connection from the
 * connection string and builds objects, then the matching completed handler raises the base
 * class's On...Completed event. Member loads instead run on the calling thread and raise their
 * event before returning. Two volatile flags order the workers: measure groups are added only
 * after the measure load has filled _measureGroups, and measure-group dimensions are read only
 * after the dimension load ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Synetors.Olap.Xmla;
using System.Security;
using System.ComponentModel;
using Synetors.Olap.Data.Xmla;
using Microsoft.AnalysisServices.AdomdClient;
using Synetors.Olap.Data.Base;
using Synetors.Olap.Data;
using System.Data;
using Synetors.Olap.Data.Adomd;
using System.Threading;
using SqlAnalysisServices2008 = Synetors.Olap.Data.Xmla.SqlAnalysisServices2008;

namespace Synetors.Olap.Adomd
{
    /// <summary>
    /// Data provider intended for working with data stored on OLAP cubes accesible through XMLA interface.
    /// </summary>
    [SecuritySafeCritical]
    public class AdomdDataProvider : XmlaDataProvider
    {
        /// <summary>
        /// Object containing reference to OLAP server settings.
        /// </summary>
        private AdomdConnection _connection;

        /// <summary>
        /// Worker used for loading schema.
        /// </summary>
        private BackgroundWorker _loadSchemaWorker = new BackgroundWorker();

        /// <summary>
        /// Worker used for loading cubes.
        /// </summary>
        private BackgroundWorker _loadCubesWorker = new BackgroundWorker();

        /// <summary>
        /// Worker used for loading dimensions.
        /// </summary>
        private BackgroundWorker _loadDimensionsWorker = new BackgroundWorker();

        /// <summary>
        /// Worker used for loading measures.
        /// </summary>
        private BackgroundWorker _loadMeasuresWorker = new BackgroundWorker();

        /// <summary>
        /// Worker used for loading dimensions for measure groups.
        /// </summary>
        private BackgroundWorker _loadMeasureGroupDimensionsWorker = new BackgroundWorker();

        /// <summary>
        /// Worker used for loading measure groups.
        /// </summary>
        private BackgroundWorker _loadMeasureGroupsWorker = new BackgroundWorker();

        /// <summary>
        /// Worker used for loading Kpis.
        /// </summary>
        private BackgroundWorker _loadKpisWorker = new BackgroundWorker();

        /// <summary>
        /// Set when LoadMeasuresWorkerDoWork has rebuilt _measureGroups, including when the cube is
        /// not found; LoadMeasureGroupsWorkerDoWork polls it. LoadSchemaAsync and LoadMeasuresAsync
        /// clear it, so after either call a measure-group load does not finish until a measure load
        /// has completed.
        /// </summary>
        private volatile bool _measureGroupsLoaded = false;
        /// <summary>
        /// Set at the end of LoadDimensionsWorkerDoWork; LoadMeasureGroupDimensionsWorkerDoWork
        /// polls it and waits for it. It is also set when the cube is not found on the server, so
        /// a waiting worker stops polling.
        /// </summary>
        private volatile bool _dimensionsLoaded = false;
        /// <summary>
        /// Measure groups collected by the measure worker and later copied into the cube by the
        /// measure-group worker; the two flags above are what keep the reader from seeing a
        /// half-built list.
        /// </summary>
        private List<IMeasureGroup> _measureGroups = new List<IMeasureGroup>();

        /// <summary>
        /// Creates new instance of provider.
        /// </summary>
        /// <param name="connection">Reference to OLAP server settings.</param>
        public AdomdDataProvider(IOlapConnection connection) : base(connection)
        {
            // The as cast leaves the field null for any connection of another type, and
            // ConnectionSettings reads through this field.
            _connection = connection as AdomdConnection;

            // Handlers are attached once here and each worker is reused for every call, so a
            // second call on the same worker while it is still busy makes RunWorkerAsync throw
            // InvalidOperationException.
            _loadSchemaWorker.DoWork += new DoWorkEventHandler(LoadSchemaWorkerDoWork);
            _loadSchemaWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(LoadSchemaWorkerCompleted);
            _loadCubesWorker.DoWork += new DoWorkEventHandler(LoadCubesWorkerDoWork);
            _loadCubesWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(LoadCubesWorkerCompleted);
            _loadDimensionsWorker.DoWork += new DoWorkEventHandler(LoadDimensionsWorkerDoWork);
            _loadDimensionsWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(LoadDimensionsWorkerCompleted);
            _loadMeasuresWorker.DoWork += new DoWorkEventHandler(LoadMeasuresWorkerDoWork);
            _loadMeasuresWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(LoadMeasuresWorkerCompleted);
            _loadMeasureGroupDimensionsWorker.DoWork += new DoWorkEventHandler(LoadMeasureGroupDimensionsWorkerDoWork);
            _loadMeasureGroupDimensionsWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(LoadMeasureGroupDimensionsWorkerCompleted);
            _loadMeasureGroupsWorker.DoWork += new DoWorkEventHandler(LoadMeasureGroupsWorkerDoWork);
            _loadMeasureGroupsWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(LoadMeasureGroupsWorkerCompleted);
            _loadKpisWorker.DoWork += new DoWorkEventHandler(LoadKpisWorkerDoWork);
            _loadKpisWorker.RunWorkerCompleted += LoadKpisWorkerWorkerCompleted;
        }

        /// <summary>
        /// Connection settings used for setting up and maintaining connection to an XMLA endpoint.
        /// </summary>
        public override IConnectionSettings ConnectionSettings
        {
            // Every DoWork and member load casts this to AdomdConnectionSettings to get the
            // connection string for its own short-lived server connection.
            get { return _connection.ConnectionSettings; }
        }

        /// <summary>
        /// Asynchronously loads OLAP schema and notifies about completion of this operation using event OnLoadSchemaCompleted.
        /// </summary>
        [SecuritySafeCritical]
        public override void LoadSchemaAsync()
        {
            // Both flags are cleared before the schema load so that later measure-group and
            // measure-group-dimension workers wait for fresh loads rather than reusing results
            // from an earlier cube.
            _measureGroupsLoaded = false;
            _dimensionsLoaded = false;
            _loadSchemaWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Asynchronously loads cubes available in used OLAP database and notifies about completion of this operation using event OnLoadCubesCompleted.
        /// </summary>
        [SecuritySafeCritical]
        public override void LoadCubesAsync(string catalogName)
        {
            // The worker receives no argument; the cube list comes from the database of the opened
            // connection, not from catalogName.
            _loadCubesWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Asynchronously loads dimensions available in given OLAP cube and notifies about completion of this operation using event OnLoadDimensionsCompleted.
        /// </summary>
        /// <param name="cube">Cube containing dimensions to be loaded.</param>
        [SecuritySafeCritical]
        public override void LoadDimensionsAsync(ICube cube)
        {
            // The cube reaches the worker as e.Argument and returns as e.Result, which the
            // completed handler uses as the event's user state.
            _loadDimensionsWorker.RunWorkerAsync(cube);
        }

        /// <summary>
        /// Asynchronously loads measures available in given OLAP cube and notifies about completion of this operation using event OnLoadMeasureCompleted.
        /// </summary>
        /// <param name="cube">Cube containing measures to be loaded.</param>
        [SecuritySafeCritical]
        public override void LoadMeasuresAsync(ICube cube)
        {
            // Cleared here so that a measure-group load started after this call waits for this
            // cube's groups instead of copying the previous list.
            _measureGroupsLoaded = false;
            _loadMeasuresWorker.RunWorkerAsync(cube);
        }

        /// <summary>
        /// Asynchronously loads all children members for given hierarchy and notifies about completion of this operation using event OnLoadMembersCompleted.
        /// </summary>
        /// <param name="cube">Cube containing member.</param>
        /// <param name="hierarchy">Hierarchy which children members are to be loaded.</param>
        [SecuritySafeCritical]
        public override void LoadMembersAsync(ICube cube, IHierarchy hierarchy)
        {
            // Runs on the calling thread. One MDSCHEMA_MEMBERS rowset, restricted to the catalog,
            // cube and hierarchy, returns the members of every level at once; the cast to the 2008
            // cube type is needed to read CatalogName.
            using (Microsoft.AnalysisServices.AdomdClient.AdomdConnection conn = new Microsoft.AnalysisServices.AdomdClient.AdomdConnection(((AdomdConnectionSettings)ConnectionSettings).ConnectionString))
            {
            conn.Open();
            AdomdRestrictionCollection rcoll = new AdomdRestrictionCollection();
            rcoll.Add("CATALOG_NAME", ((SqlAnalysisServices2008.Cube)cube).CatalogName);
            rcoll.Add("CUBE_NAME", cube.Name);
            rcoll.Add("HIERARCHY_UNIQUE_NAME", hierarchy.UniqueName);
            DataSet memberTable = conn.GetSchemaDataSet("MDSCHEMA_MEMBERS", rcoll);

            // Levels are resolved from the top down: resolving level j links its members to the
            // members of level j-1, which must already have been added in the previous pass.
            for (int j = 0; j < hierarchy.Levels.Count; j++)
            {
                SqlAnalysisServices2008.Level loopLevel = (SqlAnalysisServices2008.Level)hierarchy.Levels[j];
                ResolveLoadedMembers(memberTable.Tables[0].Rows, loopLevel);
            }

            }
            // Raised after the connection is disposed, with the hierarchy as user state and no
            // error.
            base.OnLoadMembersCompleted(new System.ComponentModel.AsyncCompletedEventArgs(null, false, hierarchy));
        }

        /// <summary>
        /// Builds a chain of PrefilteredMemberInfo objects from an MDSCHEMA_MEMBERS query that is
        /// restricted by the given tree operation and member, then hands the top of the chain to
        /// the callback on the calling thread.
        /// </summary>
        [SecuritySafeCritical]
        public override void LoadMembers(ICube cube, IFilterViewModel filterViewModel, string memberUniqueName, int treeOpValue, Action<IFilterViewModel, PrefilteredMemberInfo> action)
        {
            using (Microsoft.AnalysisServices.AdomdClient.AdomdConnection conn = new Microsoft.AnalysisServices.AdomdClient.AdomdConnection(((AdomdConnectionSettings)ConnectionSettings).ConnectionString))
            {
            conn.Open();
            AdomdRestrictionCollection rcoll = new AdomdRestrictionCollection();
            rcoll.Add("CATALOG_NAME", ((SqlAnalysisServices2008.Cube)cube).CatalogName);
            rcoll.Add("CUBE_NAME", cube.Name);
            rcoll.Add("TREE_OP", treeOpValue);
            rcoll.Add("MEMBER_UNIQUE_NAME", memberUniqueName);
            DataSet memberTable = conn.GetSchemaDataSet("MDSCHEMA_MEMBERS", rcoll);

            // Now we have to: 1. create PrefilteredMemberInfo corresponding to the memberUnique name - with IsSelected=true
            // 2. setup parents of this item
            var lastOne = new PrefilteredMemberInfo();
            lastOne.UniqueName = memberUniqueName;
            lastOne.IsSelected = true;
            lastOne.Parent = null;

            // Each row becomes a new node above the previous one. With rows A then B the result is
            // B, then A, then the selected member, and B is what gets passed on. With no rows, the
            // selected member itself is passed on with a null Parent.
            foreach (var resultMember in memberTable.Tables[0].Rows)
            {
                var uniqueMemberName = (string)((DataRow)resultMember)["MEMBER_UNIQUE_NAME"];
                var mi = new PrefilteredMemberInfo();
                mi.UniqueName = uniqueMemberName;
                mi.IsSelected = false;
                mi.Child = lastOne;
                mi.Parent = null;
                lastOne.Parent = mi;
                lastOne = mi;
            }

            }
            // Invoked after the connection is closed, so the callback cannot use the server
            // connection.
            action(filterViewModel, lastOne);
        }

        /// <summary>
        /// Loads the children of a single filter member on the calling thread. When the cube,
        /// dimension, hierarchy or level is not found on the server, the method returns from inside
        /// the using block before the completion event is raised.
        /// </summary>
        [SecuritySafeCritical]
        public override void LoadMembersAsync(ICube cube, IFilterMember filterMember)
        {
            using (Microsoft.AnalysisServices.AdomdClient.AdomdConnection conn = new Microsoft.AnalysisServices.AdomdClient.AdomdConnection(((AdomdConnectionSettings)ConnectionSettings).ConnectionString))
            {
            conn.Open();

            CubeDef cubeDef = conn.Cubes[cube.Name];
            if (cubeDef == null)
            {
                return;
            }

            if (filterMember != null)
            {
                var memberAsAdomdObject = (filterMember.Member as Synetors.Olap.Data.Adomd.Member);
                // Children are fetched only once for each member: an ADOMD member already marked
                // IsLoaded skips the server query and goes straight to the completion event.
                if (memberAsAdomdObject == null || !memberAsAdomdObject.IsLoaded)
                {
                    Microsoft.AnalysisServices.AdomdClient.Dimension dim = cubeDef.Dimensions[filterMember.Member.ParentLevel.ParentHierarchy.ParentDimension.Name];
                    if (dim == null)
                    {
                        return;
                    }
                    Microsoft.AnalysisServices.AdomdClient.Hierarchy hier = dim.Hierarchies[filterMember.Member.ParentLevel.ParentHierarchy.Name];
                    if (hier == null)
                    {
                        return;
                    }
                    // Children live one level deeper. For a hierarchy with 3 levels, a member at
                    // depth 1 loads level 2 because 2 < 3, while a member at depth 2 has no deeper
                    // level and loads nothing.
                    if (filterMember.Member.LevelDepth + 1 < hier.Levels.Count)
                    {
                        Microsoft.AnalysisServices.AdomdClient.Level leveL = hier.Levels[filterMember.Member.LevelDepth + 1];
                        if (leveL == null)
                        {
                            return;
                        }

                        // Fetches at most ChildCount members, starting at index 0, whose
                        // PARENT_UNIQUE_NAME equals this member's unique name.
                        var members = leveL.GetMembers(0, filterMember.Member.ChildCount, new Microsoft.AnalysisServices.AdomdClient.MemberFilter("PARENT_UNIQUE_NAME", ((IOlapElement)filterMember.Member).UniqueName));

                        var parentMember = (Synetors.Olap.Data.Adomd.Member)filterMember.Member;
                        var parentMemberUniqueName = parentMember.UniqueName;
                        // The local level object for the children is picked from the member's own
                        // hierarchy by the same depth index used on the server.
                        var newLevel = filterMember.Member.ParentLevel.ParentHierarchy.Levels[filterMember.Member.LevelDepth + 1];
                        foreach (var m in members)
                        {
                            var newMember = new Synetors.Olap.Data.Adomd.Member(m.Name, m.UniqueName, m.Caption, parentMemberUniqueName, m.LevelName, (int)m.LevelDepth, newLevel, (int)m.ChildCount, false, false, false);
                            // Each child is added both to its level and to its parent, so that
                            // either path of navigation finds it.
                            AddMember((Data.Base.Level)newLevel, newMember);
                            AddMember(parentMember, newMember);
                        }
                        // Prevents the next call for this member from querying the server again.
                        parentMember.IsLoaded = true;
                    }
                }
            }

            }
            base.OnLoadMembersCompleted(new AsyncCompletedEventArgs(null, false, filterMember));
        }

        /// <summary>
        /// Asynchronously loads all members for given level in given cube and notifies about completion of this operation using event OnLoadMembersCompleted.
        /// </summary>
        /// <param name="cube">Cube containing member.</param>
        /// <param name="level">Level for which members are to be loaded.</param>
        [SecuritySafeCritical]
        public override void LoadMembersAsync(ICube cube, ILevel level)
        {
            // Loads every member of one level on the calling thread; if the cube, dimension,
            // hierarchy or level is not found, it returns before the completion event is raised.
            using (Microsoft.AnalysisServices.AdomdClient.AdomdConnection conn = new Microsoft.AnalysisServices.AdomdClient.AdomdConnection(((AdomdConnectionSettings)ConnectionSettings).ConnectionString))
            {
            conn.Open();

            CubeDef cubeDef = conn.Cubes[cube.Name];
            if (cubeDef == null)
            {
                return;
            }

            var adomdLevel = level as Synetors.Olap.Data.Adomd.Level;

            Microsoft.AnalysisServices.AdomdClient.Dimension dim = cubeDef.Dimensions[level.ParentHierarchy.ParentDimension.Name];
            if (dim == null)
            {
                return;
            }
            Microsoft.AnalysisServices.AdomdClient.Hierarchy hier = dim.Hierarchies[level.ParentHierarchy.Name];
            if (hier == null)
            {
                return;
            }
            Microsoft.AnalysisServices.AdomdClient.Level leveL = hier.Levels[level.Name];
            if (leveL == null)
            {
                return;
            }
            Microsoft.AnalysisServices.AdomdClient.MemberCollection members;
            members = leveL.GetMembers();

            if (level != null)
            {
                // Members are rebuilt when the level is not an ADOMD level, is not yet loaded, or
                // holds a different number of members than the server returned. For example, 40
                // local members against 42 on the server triggers a reload.
                if (adomdLevel == null || !adomdLevel.IsLoaded || adomdLevel.MembersCount != members.Count)
                {
                    foreach (var m in members)
                    {
                        // Members on the top level have no parent, and they get an empty parent
                        // unique name instead of null.
                        var parentUniqueName = m.Parent == null ? string.Empty : m.Parent.UniqueName;
                        // The target level is taken from the local hierarchy by the server
                        // member's LevelDepth.
                        var newMember = new Synetors.Olap.Data.Adomd.Member(m.Name, m.UniqueName, m.Caption, parentUniqueName, m.LevelName, (int)m.LevelDepth, level.ParentHierarchy.Levels[(int)m.LevelDepth], (int)m.ChildCount, false, false, false);
                        AddMember((level as SqlAnalysisServices2008.Level), newMember);
                    }
                }
            }

            }
            // Raised with the level as user state whether or not members were added.
            base.OnLoadMembersCompleted(new System.ComponentModel.AsyncCompletedEventArgs(null, false, level));
        }

        /// <summary>
        /// Asynchronously loads all measure groups for given cube and notifies about completion of this operation using event LoadMeasureGroupsCompleted.
        /// </summary>
        /// <param name="cube">Cube containing measure groups to be loaded.</param>
        [SecuritySafeCritical]
        public override void LoadMeasureGroupsAsync(ICube cube)
        {
            // The cube travels to the worker as e.Argument; that worker does not contact the
            // server and only copies groups gathered by the measure load.
            _loadMeasureGroupsWorker.RunWorkerAsync(cube);
        }

        /// <summary>
        /// Asynchronously loads dimensions for all measure groups for given cube and notifies about completion of this operation using event LoadMeasureGroupDimensionsCompleted.
        /// </summary>
        /// <param name="cube">Cube containing measure groups to be loaded.</param>
        [SecuritySafeCritical]
        public override void LoadMeasureGroupDimensionsAsync(ICube cube)
        {
            // The worker first waits for the dimension load to finish, and only then reads
            // measure-group links from the server.
            _loadMeasureGroupDimensionsWorker.RunWorkerAsync(cube);
        }

        /// <summary>
        /// Asynchronously loads Kpis for given cube and notifies about completion of this operation using event LoadKpisCompleted.
        /// </summary>
        /// <param name="cube">Cube containing Kpis to be loaded.</param>
        [SecuritySafeCritical]
        public override void LoadKpisAsync(ICube cube)
        {
            _loadKpisWorker.RunWorkerAsync(cube);
        }

        /// <summary>
        /// Turns a DBNull rowset cell into null; any other value is cast to string, which throws
        /// InvalidCastException for a non-string value.
        /// </summary>
        private static string StringOrNull(object element)
        {
            if (!(element is System.DBNull))
                return (string)element;
            return null;
        }

        /// <summary>
        /// A boxed uint has to be unboxed as uint before it can be converted to int. In an
        /// unchecked context, values above int.MaxValue wrap, so 4294967295 becomes -1. DBNull
        /// gives 0.
        /// </summary>
        private static int IntValue(object element)
        {
            if (!(element is System.DBNull))
                return (int)(uint)element;
            return 0;
        }

        /// <summary>
        /// Turns the rowset rows that belong to one level into members, adds them to that level,
        /// and then attaches each one to its parent member on the level above.
        /// </summary>
        private void ResolveLoadedMembers(DataRowCollection allElements, Data.Base.Level parenLevel)
        {
            IList<Data.Adomd.Member> olapMembers = new List<Data.Adomd.Member>();

            foreach (DataRow element in allElements)
            {
                // Selects rows by comparing LEVEL_NUMBER with the level depth, so each call picks
                // one level's members out of the shared rowset.
                if ((int)(uint)element["LEVEL_NUMBER"] == parenLevel.Depth)
                {
                    var newMember = new Synetors.Olap.Data.Adomd.Member(StringOrNull(element["MEMBER_NAME"]),
                                                                                StringOrNull(element["MEMBER_UNIQUE_NAME"]),
                                                                                StringOrNull(element["MEMBER_CAPTION"]),
                                                                                StringOrNull(element["PARENT_UNIQUE_NAME"]),
                                                                                StringOrNull(element["LEVEL_UNIQUE_NAME"]),
                                                                                IntValue((uint)element["LEVEL_NUMBER"]),
                                                                                parenLevel,
                                                                                IntValue((uint)element["CHILDREN_CARDINALITY"]),
                                                                                false,
                                                                                false,
                                                                                false);
                    olapMembers.Add(newMember);
                    AddMember(parenLevel, newMember);
                }
            }

            // Top-level members (depth 0) have no parent level to link to.
            if (parenLevel.Depth > 0)
            {
                // Assumes the hierarchy's Levels list is indexed by depth, so the parent level
                // sits at Depth - 1.
                var parentLevel = parenLevel.ParentHierarchy.Levels[parenLevel.Depth - 1];
                if (parentLevel != null)
                {
                    // Each parent scans the full list of new members for matching ParentUniqueName
                    // values, and every parent is marked IsLoaded even if no children matched.
                    foreach (Data.Adomd.Member parentMemberItem in parentLevel.Members)
                    {
                        foreach (var member in from Data.Adomd.Member lm in olapMembers where lm.ParentUniqueName == parentMemberItem.UniqueName select lm)
                        {
                            AddMember(parentMemberItem, member);
                        }

                        ((Data.Base.Member)parentMemberItem).IsLoaded = true;
                    }
                }
            }
        }

        private void LoadSchemaWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Reading Result on RunWorkerCompletedEventArgs throws when Error is set, so the error
            // case passes null instead.
            var ssasSchema = e.Error == null ? (SqlAnalysisServices2008.OlapSchema)e.Result : null;

            // The schema is passed both as the event result and as the user state; the worker's
            // error is passed through.
            base.OnLoadSchemaCompleted(new LoadSchemaCompletedEventArgs(ssasSchema, e.Error, false, ssasSchema));
        }

        /// <summary>
        /// Builds a schema with a single database, named after the connection's current database
        /// and using that name for all four name fields.
        /// </summary>
        private void LoadSchemaWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            using (Microsoft.AnalysisServices.AdomdClient.AdomdConnection conn = new Microsoft.AnalysisServices.AdomdClient.AdomdConnection(((AdomdConnectionSettings)ConnectionSettings).ConnectionString))
            {
            conn.Open();

            var newSchema = new SqlAnalysisServices2008.OlapSchema();

            var dbName = conn.Database;
            AddDatabase(newSchema, new SqlAnalysisServices2008.Database(dbName, dbName, dbName, dbName));
            e.Result = newSchema;
            }
        }

        private void LoadCubesWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            var ssasSchema = e.Error == null ? (SqlAnalysisServices2008.OlapSchema)e.Result : null;
            base.OnLoadCubesCompleted(new LoadCubesCompletedEventArgs(ssasSchema, e.Error, false, ssasSchema));
        }

        /// <summary>
        /// Lists the server cubes of the connection's database into a new schema that becomes the
        /// worker result.
        /// </summary>
        private void LoadCubesWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            using (Microsoft.AnalysisServices.AdomdClient.AdomdConnection conn = new Microsoft.AnalysisServices.AdomdClient.AdomdConnection(((AdomdConnectionSettings)ConnectionSettings).ConnectionString))
            {
            conn.Open();

            var newSchema = new SqlAnalysisServices2008.OlapSchema();

            foreach (CubeDef c in conn.Cubes)
            {
                // Perspectives are skipped; only standard cubes are loaded.
                if (c.Type == Microsoft.AnalysisServices.AdomdClient.CubeType.Cube)
                {
                    // The timestamps stay at DateTime.MinValue when reading them throws, so one
                    // cube without these values does not stop the whole list.
                    var lastProcessed = System.DateTime.MinValue;
                    var lastUpdated = System.DateTime.MinValue;
                    try
                    {
                        lastProcessed = c.LastProcessed;
                        lastUpdated = c.LastUpdated;
                    }
                    catch
                    {
                    }


                    // The connection's database name becomes the cube's CatalogName, which later
                    // member and measure-group-dimension queries use as the CATALOG_NAME
                    // restriction.
                    AddCube(newSchema, new SqlAnalysisServices2008.Cube(c.Name, c.Caption, c.Description, SqlAnalysisServices2008.CubeType.Cube, conn.Database, lastProcessed, lastUpdated));
                }
            }
            e.Result = newSchema;
            }
        }

        private void LoadDimensionsWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The cube is passed on as user state, and the event always reports no error.
            var currentCube = (SqlAnalysisServices2008.Cube)e.Result;
            base.OnLoadDimensionsCompleted(new System.ComponentModel.AsyncCompletedEventArgs(null, false, currentCube));
        }

        private void LoadDimensionsWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            // The result is set before any server work so that the completed handler gets the cube
            // even when the cube is missing on the server.
            var currentCube = (ICube)e.Argument;
            e.Result = currentCube;

            using (Microsoft.AnalysisServices.AdomdClient.AdomdConnection conn = new Microsoft.AnalysisServices.AdomdClient.AdomdConnection(((AdomdConnectionSettings)ConnectionSettings).ConnectionString))
            {
            conn.Open();

            CubeDef cubeDef = conn.Cubes[currentCube.Name];
            if (cubeDef == null)
            {
                _dimensionsLoaded = true;
                return;
            }
            foreach (Microsoft.AnalysisServices.AdomdClient.Dimension d in cubeDef.Dimensions)
            {
                // The ADOMD dimension type is mapped to the local enum by name, ignoring case;
                // Enum.Parse throws ArgumentException when no member with that name exists.
                Data.Xmla.SqlAnalysisServices2008.DimensionType dimType = (Data.Xmla.SqlAnalysisServices2008.DimensionType)Enum.Parse(typeof(Data.Xmla.SqlAnalysisServices2008.DimensionType), d.DimensionType.ToString(), true);
                var newDim = new SqlAnalysisServices2008.Dimension(d.Name, d.UniqueName, d.Caption, d.Description, dimType);

                // The measures dimension is skipped here because measures are loaded by
                // LoadMeasuresWorkerDoWork.
                if (d.DimensionType != DimensionTypeEnum.Measure)
                {
                    foreach (Microsoft.AnalysisServices.AdomdClient.Hierarchy h in d.Hierarchies)
                    {
                        // The server's default member fills both default-member parameters, and
                        // every hierarchy is marked as an attribute hierarchy.
                        var newHierarchy = new SqlAnalysisServices2008.Hierarchy(h.Name,
                                                                                     h.UniqueName,
                                                                                     h.Caption,
                                                                                     h.Description,
                                                                                     h.DefaultMember,
                                                                                     h.DefaultMember,
                                                                                     newDim,
                                                                                     string.Empty,
                                                                                     HierarchyOrigin.AttributeHierarchy);

                        foreach (Microsoft.AnalysisServices.AdomdClient.Level l in h.Levels)
                        {
                            var newLevel = new Data.Adomd.Level(l.Name,
                                                         l.Caption,
                                                         l.UniqueName,
                                                         l.Description,
                                                         l.LevelNumber,
                                                         newHierarchy,
                                                         (int)l.MemberCount);

                            // Levels are added to the hierarchy, the hierarchy to the dimension,
                            // and the dimension to the cube only after it is filled.
                            AddLevel(newHierarchy, newLevel);
                        }

                        AddHierarchy(newDim, newHierarchy);
                    }

                    AddDimension(currentCube as Data.Base.Cube, newDim);
                }
            }
            }
            // Set after the connection is disposed, which releases
            // LoadMeasureGroupDimensionsWorkerDoWork from its polling loop.
            _dimensionsLoaded = true;
        }

        private void LoadMeasuresWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            var currentCube = (ICube)e.Result;
            base.OnLoadMeasuresCompleted(new System.ComponentModel.AsyncCompletedEventArgs(null, false, currentCube));
        }

        private void LoadMeasuresWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            // As with dimensions, the cube is stored as the result before the server is contacted.
            var currentCube = (ICube)e.Argument;
            e.Result = currentCube;

            using (Microsoft.AnalysisServices.AdomdClient.AdomdConnection conn = new Microsoft.AnalysisServices.AdomdClient.AdomdConnection(((AdomdConnectionSettings)ConnectionSettings).ConnectionString))
            {
            conn.Open();

            CubeDef cubeDef = conn.Cubes[currentCube.Name];
            if (cubeDef == null)
            {
                // A missing cube leaves an empty group list and still sets the flag, so a waiting
                // measure-group worker ends without adding anything.
                _measureGroups.Clear();
                _measureGroupsLoaded = true;
                return;
            }

            _measureGroups.Clear();
            // Collects distinct group names in first-seen order; List.Contains keeps duplicates
            // out.
            List<string> _measureGroupNames = new List<string>();

            foreach (Microsoft.AnalysisServices.AdomdClient.Measure m in cubeDef.Measures)
            {
                // A measure with no MEASUREGROUP_NAME value keeps a null group name and adds no
                // group.
                var mgPropVal = m.Properties["MEASUREGROUP_NAME"].Value;

                string mgName = null;
                if (mgPropVal != null)
                {
                    mgName = mgPropVal.ToString();
                    if (!_measureGroupNames.Contains(mgName))
                    {
                        _measureGroupNames.Add(mgName);
                    }
                }

                // The aggregator is not read from the server and is always Unknown.
                var newMeasure = new Data.Adomd.Measure(m.Name,
                                                                m.UniqueName,
                                                                m.Caption,
                                                                m.Description,
                                                                string.Empty,
                                                                mgName,
                                                                AggregatorType.Unknown)
                {
                    MeasureDisplayFolder = m.DisplayFolder
                };
                AddMeasure(currentCube as Data.Base.Cube, newMeasure);
            }

            // The all-groups entry is put first only when at least one named group exists. For
            // example, measures in Sales, Sales and Stock give All, Sales, Stock.
            if (_measureGroupNames.Count > 0)
                _measureGroups.Add(Data.Base.MeasureGroup.AllMeasureGroup);

            foreach (string mgName in _measureGroupNames)
            {
                _measureGroups.Add(new Data.Base.MeasureGroup(mgName, mgName, mgName));
            }

            }
            // Set only after _measureGroups is complete, and it releases
            // LoadMeasureGroupsWorkerDoWork.
            _measureGroupsLoaded = true;
        }

        private void LoadMeasureGroupsWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            var currentCube = (ICube)e.Result;
            // The worker's error and cancel state are forwarded with the cube as user state.
            base.OnLoadMeasureGroupsCompleted(new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, currentCube));
        }

        private void LoadMeasureGroupsWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            // Polls every 100 ms on the worker thread until the measure load has set the flag; it
            // keeps waiting while no measure load completes.
            while (!_measureGroupsLoaded)
                Thread.Sleep(100);

            var currentCube = (ICube)e.Argument;
            e.Result = currentCube;

            foreach (var m in _measureGroups)
            {
                // Copies the shared list into the cube; the cube must be the 2008 cube type for
                // this cast.
                AddMeasureGroup((currentCube as SqlAnalysisServices2008.Cube), m);
            }
        }

        private void LoadMeasureGroupDimensionsWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            var currentCube = (ICube)e.Result;
            base.OnLoadMeasureGroupDimensionsCompleted(new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, (object)currentCube));
        }

        private void LoadMeasureGroupDimensionsWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            // Polls every 100 ms until the dimension load has set the flag, so the dimensions
            // named in the rowset have already been added to the cube.
            while (!_dimensionsLoaded)
                Thread.Sleep(100);

            var currentCube = (ICube)e.Argument;
            e.Result = currentCube;

            using (Microsoft.AnalysisServices.AdomdClient.AdomdConnection conn = new Microsoft.AnalysisServices.AdomdClient.AdomdConnection(((AdomdConnectionSettings)ConnectionSettings).ConnectionString))
            {
            conn.Open();

            // The MDSCHEMA_MEASUREGROUP_DIMENSIONS rowset is restricted to the cube's catalog and
            // name; each row links one measure group name to one dimension unique name.
            AdomdRestrictionCollection rcoll = new AdomdRestrictionCollection();
            rcoll.Add("CATALOG_NAME", ((SqlAnalysisServices2008.Cube)currentCube).CatalogName);
            rcoll.Add("CUBE_NAME", currentCube.Name);
            DataSet dimTable = conn.GetSchemaDataSet("MDSCHEMA_MEASUREGROUP_DIMENSIONS", rcoll);
            foreach (System.Data.DataRow jd in dimTable.Tables[0].Rows)
            {
                string mg = (string)jd["MEASUREGROUP_NAME"];
                string dim = (string)jd["DIMENSION_UNIQUE_NAME"];

                AddMeasureGroupDimensions((currentCube as SqlAnalysisServices2008.Cube), mg, dim);
            }
            }
        }

        private void LoadKpisWorkerWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Guards the Result read, which would throw when the worker failed.
            var currentCube = e.Error == null ? (ICube)e.Result : null;
            base.OnLoadKpisCompleted(new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, currentCube));
        }

        /// <summary>
        /// Adds each KPI of the cube, and then adds extra measures for its value, goal, status,
        /// trend and weight expressions.
        /// </summary>
        private void LoadKpisWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            var currentCube = (ICube)e.Argument;
            e.Result = currentCube;

            using (Microsoft.AnalysisServices.AdomdClient.AdomdConnection conn = new Microsoft.AnalysisServices.AdomdClient.AdomdConnection(((AdomdConnectionSettings)ConnectionSettings).ConnectionString))
            {
            conn.Open();

            CubeDef cubeDef = conn.Cubes[currentCube.Name];

            if (cubeDef == null)
            {
                return;
            }

            foreach (Microsoft.AnalysisServices.AdomdClient.Kpi kpi in cubeDef.Kpis)
            {
                // Each KPI property that is null stays a null string, and this later makes the
                // matching measure step below be skipped.
                var mgPropVal = kpi.Properties["MEASUREGROUP_NAME"].Value;

                string mgName = null;
                if (mgPropVal != null)
                {
                    mgName = mgPropVal.ToString();
                }

                var kpiWeight = kpi.Properties["KPI_WEIGHT"].Value;
                string weight = null;
                if (kpiWeight != null)
                {
                    weight = kpiWeight.ToString();
                }

                var kpiValue = kpi.Properties["KPI_VALUE"].Value;
                string value = null;
                if (kpiValue != null)
                {
                    value = kpiValue.ToString();
                }


                var kpiTrend = kpi.Properties["KPI_TREND"].Value;
                string trend = null;
                if (kpiTrend != null)
                {
                    trend = kpiTrend.ToString();
                }

                var kpiGoal = kpi.Properties["KPI_GOAL"].Value;
                string goal = null;
                if (kpiGoal != null)
                {
                    goal = kpiGoal.ToString();
                }
                
                var kpiStatus = kpi.Properties["KPI_STATUS"].Value;
                string status = null;
                if (kpiStatus != null)
                {
                    status = kpiStatus.ToString();
                }

                // The KPI name also serves as its unique name; the parent name is null for a
                // top-level KPI.
                var newKpi = new Data.Base.Kpi()
                               {
                                   Name = kpi.Name,
                                   UniqueName = kpi.Name,
                                   Caption = kpi.Caption,
                                   Description = kpi.Description,
                                   KpiDisplayFolder = kpi.DisplayFolder, 
                                   MeasureGroupName = mgName,
                                   KpiValue = value,
                                   KpiGoal = goal,
                                   KpiStatus = status,
                                   KpiTrend = trend,
                                   KpiStatusGraphic = kpi.StatusGraphic,
                                   KpiTrendGraphic = kpi.TrendGraphic,
                                   KpiWeight = weight,
                                   ParentKpiName = kpi.ParentKpi != null ? kpi.ParentKpi.Name : null
                               };
                AddKpi(currentCube as Data.Base.Cube, newKpi);

                // Value and goal reuse a cube measure with the same name when one exists. The
                // lookup only sees measures already added, for example by
                // LoadMeasuresWorkerDoWork, and otherwise a new KpiMeasure captioned like "Revenue
                // Value" is added.
                if (!string.IsNullOrEmpty(newKpi.KpiValue))
                {
                    var valueItem = currentCube.Measures[newKpi.KpiValue];

                    if (valueItem == null)
                    {
                        valueItem = new KpiMeasure(newKpi, value, string.Format("{0} Value", newKpi.Caption), null);
                        AddMeasure(currentCube as Data.Base.Cube, valueItem);
                    }
                }

                if (!string.IsNullOrEmpty(newKpi.KpiGoal))
                {
                    var goalItem = currentCube.Measures[newKpi.KpiGoal];

                    if (goalItem == null)
                    {
                        goalItem = new KpiMeasure(newKpi, goal, string.Format("{0} Goal", newKpi.Caption), null);
                        AddMeasure(currentCube as Data.Base.Cube, goalItem);
                    }
                }

                // Unlike value and goal, status, trend and weight always add a new KpiMeasure;
                // status and trend also carry their graphic name.
                if (!string.IsNullOrEmpty(newKpi.KpiStatus))
                {
                    var statusItem = new KpiMeasure(newKpi, status, string.Format("{0} Status", newKpi.Caption), newKpi.KpiStatusGraphic);
                    AddMeasure(currentCube as Data.Base.Cube, statusItem);
                }

                if (!string.IsNullOrEmpty(newKpi.KpiTrend))
                {
                    var trendItem = new KpiMeasure(newKpi, trend, string.Format("{0} Trend", newKpi.Caption), newKpi.KpiTrendGraphic);
                    AddMeasure(currentCube as Data.Base.Cube, trendItem);
                }

                // Weight gets no graphic, like value and goal.
                if (!string.IsNullOrEmpty(newKpi.KpiWeight))
                {
                    var weightItem = new KpiMeasure(newKpi, weight, string.Format("{0} Weight", newKpi.Caption), null);
                    AddMeasure(currentCube as Data.Base.Cube, weightItem);
                }
            }
            }
        }
    }
}
