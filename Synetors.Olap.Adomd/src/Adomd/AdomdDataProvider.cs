/*
 * Loads Analysis Services metadata through ADOMD.NET and adds it to the base provider's object
 * model. The metadata covers the database, cubes, dimensions with their hierarchies and levels,
 * measures, measure groups, measure group dimensions, KPIs and members. Schema, cube, dimension,
 * measure, measure group, measure group dimension and KPI loads each run on their own
 * BackgroundWorker, and that worker's completion handler raises the matching base-class event.
 * Member loads run on the calling thread and raise their event before returning. Each load that
 * queries the server opens a fresh AdomdClient connection from the settings' connection string and
 * disposes it when done. Two flags order the workers: the measure group worker polls
 * _measureGroupsLoaded, set once the measures worker fills _measureGroups, and the measure group
 * dimension worker polls _dimensionsLoaded, set when the dimension worker ends.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows;
using Synetors.Olap.Data;
using Synetors.Olap.Data.Adomd;
using Synetors.Olap.Data.Base;
using Synetors.Olap.Data.Xmla.SqlAnalysisServices2008;

namespace Synetors.Olap.Adomd
{
    using Microsoft.AnalysisServices.AdomdClient;
	using System.Collections.Generic;
    using System.Security;
	
    /// <summary>
    /// Each async metadata load has one dedicated BackgroundWorker, so starting the same kind of
    /// load again while it is still running makes RunWorkerAsync throw InvalidOperationException.
    /// </summary>
    [SecuritySafeCritical]
    public class AdomdDataProvider : Synetors.Olap.Xmla.XmlaDataProvider
    {
        /// <summary>
        /// Connection passed to the constructor, cast with as; it is used only to read
        /// ConnectionSettings, while the loads open their own AdomdClient connections from its
        /// connection string.
        /// </summary>
        private AdomdConnection _connection;
        /// <summary>
        /// Set by the measures worker after _measureGroups is filled and cleared by LoadSchemaAsync
        /// and LoadMeasuresAsync; the measure group worker polls it before reading the list.
        /// </summary>
        private bool _measureGroupsLoaded;
        /// <summary>
        /// Set in the dimension worker's finally block and polled from the measure group dimension
        /// worker's thread; volatile so the polling loop rereads it on each pass.
        /// </summary>
        private volatile bool _dimensionsLoaded;
        /// <summary>
        /// One worker per load kind; all are wired to their handlers in the constructor.
        /// </summary>
        private BackgroundWorker _loadSchemaWorker = new BackgroundWorker();
        private BackgroundWorker _loadCubesWorker = new BackgroundWorker();
        private BackgroundWorker _loadDimensionsWorker = new BackgroundWorker();
        private BackgroundWorker _loadMeasuresWorker = new BackgroundWorker();
        private BackgroundWorker _loadMeasureGroupDimensionsWorker = new BackgroundWorker();
        private BackgroundWorker _loadMeasureGroupsWorker = new BackgroundWorker();
        private BackgroundWorker _loadKpisWorker = new BackgroundWorker();
        /// <summary>
        /// Measure groups built by the measures worker and copied into the cube by the measure
        /// group worker; the two use it on different threads, ordered by _measureGroupsLoaded.
        /// </summary>
        private List<IMeasureGroup> _measureGroups = new List<IMeasureGroup>();

        /// <summary>
        /// Subscribes every worker's DoWork and RunWorkerCompleted once; the subscriptions are not
        /// changed elsewhere in this class, so each worker can be rerun for later loads.
        /// </summary>
        public AdomdDataProvider(IOlapConnection connection)
            : base(connection)
        {
            _connection = connection as AdomdConnection;

            _loadSchemaWorker.DoWork += LoadSchemaWorkerDoWork;
            _loadSchemaWorker.RunWorkerCompleted += LoadSchemaWorkerCompleted;

            _loadCubesWorker.DoWork += LoadCubesWorkerDoWork;
            _loadCubesWorker.RunWorkerCompleted += LoadCubesWorkerCompleted;

            _loadDimensionsWorker.DoWork += LoadDimensionsWorkerDoWork;
            _loadDimensionsWorker.RunWorkerCompleted += LoadDimensionsWorkerCompleted;

            _loadMeasuresWorker.DoWork += LoadMeasuresWorkerDoWork;
            _loadMeasuresWorker.RunWorkerCompleted += LoadMeasuresWorkerCompleted;

            _loadMeasureGroupDimensionsWorker.DoWork += LoadMeasureGroupDimensionsWorkerDoWork;
            _loadMeasureGroupDimensionsWorker.RunWorkerCompleted += LoadMeasureGroupDimensionsWorkerCompleted;

            _loadMeasureGroupsWorker.DoWork += LoadMeasureGroupsWorkerDoWork;
            _loadMeasureGroupsWorker.RunWorkerCompleted += LoadMeasureGroupsWorkerCompleted;

            _loadKpisWorker.DoWork += LoadKpisWorkerDoWork;
            _loadKpisWorker.RunWorkerCompleted += LoadKpisWorkerWorkerCompleted;
        }

        /// <summary>
        /// Settings come from the constructor's connection; the loads cast them to
        /// AdomdConnectionSettings to get the connection string.
        /// </summary>
        public override IConnectionSettings ConnectionSettings 
        {
            get
            {
                return _connection.ConnectionSettings;
            }
        }

		/// <summary>
		/// Clears both flags before starting, so later measure group and measure group dimension
		/// loads wait for fresh measure and dimension loads instead of going on with a previous
		/// cube's state.
		/// </summary>
		[SecuritySafeCritical]
        public override void LoadSchemaAsync()
        {
            _measureGroupsLoaded = false;
            _dimensionsLoaded = false;
            _loadSchemaWorker.RunWorkerAsync();
        }

		/// <summary>
		/// Starts the cube worker, which lists cubes of the database that the connection string
		/// opens.
		/// </summary>
		[SecuritySafeCritical]
        public override void LoadCubesAsync(string catalogName)
        {
            _loadCubesWorker.RunWorkerAsync();
        }

		/// <summary>
		/// Clears _dimensionsLoaded first, so a measure group dimension load started after this
		/// call waits for this cube's dimensions.
		/// </summary>
		[SecuritySafeCritical]
        public override void LoadDimensionsAsync(ICube cube)
        {
            _dimensionsLoaded = false;
            _loadDimensionsWorker.RunWorkerAsync(cube);
        }

		/// <summary>
		/// Clears _measureGroupsLoaded first, so a measure group load started after this call waits
		/// until this worker has rebuilt _measureGroups.
		/// </summary>
		[SecuritySafeCritical]
        public override void LoadMeasuresAsync(ICube cube)
        {
            _measureGroupsLoaded = false;
            _loadMeasuresWorker.RunWorkerAsync(cube);
        }
		
		/// <summary>
		/// Runs on the calling thread: fetches every member of the hierarchy with one
		/// MDSCHEMA_MEMBERS rowset, sorts the rows into levels and raises the completion event
		/// before returning.
		/// </summary>
		[SecuritySafeCritical]
        public override void LoadMembersAsync(ICube cube, IHierarchy hierarchy)
        {
            Microsoft.AnalysisServices.AdomdClient.AdomdConnection oConnection = new Microsoft.AnalysisServices.AdomdClient.AdomdConnection(((AdomdConnectionSettings)ConnectionSettings).ConnectionString);
            oConnection.Open();

            var restrictions = new AdomdRestrictionCollection();
            restrictions.Add("CATALOG_NAME", ((Data.Xmla.SqlAnalysisServices2008.Cube)cube).CatalogName);
            restrictions.Add("CUBE_NAME", cube.Name);
            restrictions.Add("HIERARCHY_UNIQUE_NAME", hierarchy.UniqueName);

            // The returned DataSet is disconnected, so the connection can be disposed right after
            // the call and the rows still read.
            DataSet dataSet = oConnection.GetSchemaDataSet("MDSCHEMA_MEMBERS", restrictions);
            oConnection.Dispose();

            // Levels are resolved from index 0 upward because ResolveLoadedMembers links each
            // level's members to those already added to the level above; the level at index 2
            // finds its parents in index 1, filled on the previous pass.
            for (int i = 0; i < hierarchy.Levels.Count; i++)
            {
                var hierarchyLevel = (Data.Xmla.SqlAnalysisServices2008.Level)hierarchy.Levels[i];
                ResolveLoadedMembers(dataSet.Tables[0].Rows, hierarchyLevel);
            }
            this.OnLoadMembersCompleted(new AsyncCompletedEventArgs(null, false, hierarchy));            
        }

		/// <summary>
		/// Builds a chain of PrefilteredMemberInfo nodes from the requested member through the rows
		/// returned for treeOpValue, then hands the last-built node to action on the calling
		/// thread.
		/// </summary>
		[SecuritySafeCritical]
        public override void LoadMembers(ICube cube, IFilterViewModel filterViewModel, string memberUniqueName, int treeOpValue, Action<IFilterViewModel, PrefilteredMemberInfo> action)
        {
            Microsoft.AnalysisServices.AdomdClient.AdomdConnection oConnection = new Microsoft.AnalysisServices.AdomdClient.AdomdConnection(((AdomdConnectionSettings)ConnectionSettings).ConnectionString);
            oConnection.Open();

            var restrictions = new AdomdRestrictionCollection();
            restrictions.Add("CATALOG_NAME", ((Data.Xmla.SqlAnalysisServices2008.Cube)cube).CatalogName);
            restrictions.Add("CUBE_NAME", cube.Name);
            restrictions.Add("TREE_OP", treeOpValue);
            restrictions.Add("MEMBER_UNIQUE_NAME", memberUniqueName);

            DataSet dataSet = oConnection.GetSchemaDataSet("MDSCHEMA_MEMBERS", restrictions);
            oConnection.Dispose();
            // The starting node stands for memberUniqueName itself and is the only node marked
            // selected.
            PrefilteredMemberInfo tempChild = new PrefilteredMemberInfo();
            tempChild.UniqueName = memberUniqueName;
            tempChild.IsSelected= true;
            tempChild.Parent = null;


            // Each row becomes a new node whose Child is the previous node, and the previous
            // node's Parent is set to it. For rows A then B: A.Child is the start node, B.Child is
            // A, and B is passed to action with Parent null, so the chain follows the rowset's
            // order.
            foreach (DataRow memberRow in dataSet.Tables[0].Rows)
            {
                string uniqueName = (string)memberRow["MEMBER_UNIQUE_NAME"];
                var newItem = new PrefilteredMemberInfo();
                newItem.UniqueName = uniqueName;
                newItem.IsSelected = false;
                newItem.Child = tempChild;
                newItem.Parent = null;
                tempChild.Parent = newItem;
                tempChild = newItem;
            }

            action.Invoke(filterViewModel, tempChild);
        }
		
		/// <summary>
		/// Loads the children of one member on the calling thread, unless the member is already an
		/// ADOMD member marked loaded.
		/// </summary>
		[SecuritySafeCritical]
        public override void LoadMembersAsync(ICube cube, IFilterMember filterMember)
        {
            Microsoft.AnalysisServices.AdomdClient.AdomdConnection oConnection = new Microsoft.AnalysisServices.AdomdClient.AdomdConnection(((AdomdConnectionSettings)ConnectionSettings).ConnectionString);
            try
            {
            oConnection.Open();

            // The server cube is looked up by name; the early returns below leave through the
            // finally block, which disposes the connection, and raise no completion event.
            CubeDef oCube = oConnection.Cubes[cube.Name];
            if (oCube == null)
            {
                return;
            }

            if (filterMember != null)
            {
                var member = filterMember.Member as Synetors.Olap.Data.Adomd.Member;
                if (member == null || !member.IsLoaded)
                {
                    var dim = oCube.Dimensions[filterMember.Member.ParentLevel.ParentHierarchy.ParentDimension.Name];
                    if (dim == null)
                    {
                        return;
                    }

                    var hie = dim.Hierarchies[filterMember.Member.ParentLevel.ParentHierarchy.Name];
                    if (hie == null)
                    {
                        return;
                    }

                    // Children sit on the next level. For a member at depth 1 in a three-level
                    // hierarchy, 2 < 3, so level 2 is queried; a member at depth 2 is on the last
                    // level and nothing is fetched.
                    if (filterMember.Member.LevelDepth + 1 < hie.Levels.Count)
                    {
                        var level = hie.Levels[filterMember.Member.LevelDepth + 1];
                        if (level == null)
                        {
                            return;
                        }
                        var filter = new MemberFilter("PARENT_UNIQUE_NAME", filterMember.Member.UniqueName);
                        // Fetches up to ChildCount members of the child level starting at index 0,
                        // narrowed by the filter to those whose parent is this member.
                        MemberCollection members = level.GetMembers(0, filterMember.Member.ChildCount, filter);
                        var m = (Synetors.Olap.Data.Adomd.Member)filterMember.Member;
                        string parentUniqueName = m.UniqueName;
                        // The child level is taken from the local hierarchy at the same index as
                        // the server level, so local and server level order must match.
                        var childLevel = filterMember.Member.ParentLevel.ParentHierarchy.Levels[filterMember.Member.LevelDepth + 1];

                        foreach (Microsoft.AnalysisServices.AdomdClient.Member memberItem in members)
                        {
                            var newMember = new Synetors.Olap.Data.Adomd.Member(memberItem.Name,
                                                                 memberItem.UniqueName,
                                                                 memberItem.Caption,
                                                                 parentUniqueName,
                                                                 memberItem.LevelName,
                                                                 memberItem.LevelDepth,
                                                                 childLevel,
                                                                 (int)memberItem.ChildCount,
                                                                 false,
                                                                 false,
                                                                 false);
                            // Each child is attached both to its level and to its parent member,
                            // so it can be reached by level or by walking the member tree.
                            AddMember((Data.Base.Level)childLevel, newMember);
                            AddMember(m, newMember);
                        }
                        // Marks the parent so a later call for the same member skips the server
                        // round trip.
                        m.IsLoaded = true;
                    }
                }
            }
            
            this.OnLoadMembersCompleted(new AsyncCompletedEventArgs(null, false, filterMember));
            }
            finally
            {
                oConnection.Dispose();
            }
        }

		/// <summary>
		/// Loads all members of one level on the calling thread. It refills the level when the
		/// local level is not an ADOMD level, is not marked loaded, or holds a member count
		/// different from what the server returns.
		/// </summary>
		[SecuritySafeCritical]
        public override void LoadMembersAsync(ICube cube, ILevel level)
        {
            Microsoft.AnalysisServices.AdomdClient.AdomdConnection oConnection = new Microsoft.AnalysisServices.AdomdClient.AdomdConnection(((AdomdConnectionSettings)ConnectionSettings).ConnectionString);
            try
            {
            oConnection.Open();

            CubeDef oCube = oConnection.Cubes[cube.Name];
            if (oCube == null)
            {
                return;
            }

            var daLevel = level as Synetors.Olap.Data.Adomd.Level;

            var dim = oCube.Dimensions[level.ParentHierarchy.ParentDimension.Name];
            if (dim == null)
            {
                return;
            }

            var hie = dim.Hierarchies[level.ParentHierarchy.Name];
            if (hie == null)
            {
                return;
            }

            var lvl = hie.Levels[level.Name];
            if (lvl == null)
            {
                return;
            }

            MemberCollection members = lvl.GetMembers();
            if (level != null)
            {
                // A loaded level holding 10 members while the server returns 12 is refilled; one
                // holding 12 is left as it is, though the 12 members were still fetched to
                // compare.
                if (daLevel == null || !daLevel.IsLoaded || daLevel.MembersCount != members.Count)
                {
                    foreach(Microsoft.AnalysisServices.AdomdClient.Member memberItem in members)
                    {
                        // Members with no parent get an empty parent unique name.
                        string parentUniqueName = memberItem.Parent == null ? string.Empty : memberItem.Parent.UniqueName;
                        // Each member's level is chosen by its own LevelDepth as an index into the
                        // local hierarchy's levels, which relies on level positions equalling
                        // depths.
                        var newMember = new Synetors.Olap.Data.Adomd.Member(memberItem.Name,
                                                                 memberItem.UniqueName,
                                                                 memberItem.Caption,
                                                                 parentUniqueName,
                                                                 memberItem.LevelName,
                                                                 memberItem.LevelDepth,
                                                                 level.ParentHierarchy.Levels[memberItem.LevelDepth],
                                                                 (int)memberItem.ChildCount,
                                                                 false,
                                                                 false,
                                                                 false);
                        AddMember(level as Data.Xmla.SqlAnalysisServices2008.Level, newMember);
                    }
                }
            }            

            this.OnLoadMembersCompleted(new AsyncCompletedEventArgs(null, false, level));
            }
            finally
            {
                oConnection.Dispose();
            }
        }

		[SecuritySafeCritical]
        public override void LoadMeasureGroupsAsync(ICube cube)
        {
            _loadMeasureGroupsWorker.RunWorkerAsync(cube);
        }

		[SecuritySafeCritical]
        public override void LoadMeasureGroupDimensionsAsync(ICube cube)
        {
            _loadMeasureGroupDimensionsWorker.RunWorkerAsync(cube);
        }

		[SecuritySafeCritical]
        public override void LoadKpisAsync(ICube cube)
        {
            _loadKpisWorker.RunWorkerAsync(cube);
        }

        /// <summary>
        /// Rowset cells hold DBNull for missing values, and these become null; any other value must
        /// be a string or the cast throws.
        /// </summary>
        private static string StringOrNull(object element)
        {
            return element is DBNull ? null : (string)element;
        }
        /// <summary>
        /// Schema rowset counts arrive as boxed uint, which cannot be unboxed straight to int.
        /// Unboxing as uint and then converting works, so a boxed 3u gives 3, and DBNull gives 0.
        /// </summary>
        private static int IntValue(object element)
        {
            return element is DBNull ? 0 : (int)(uint)element;
        }

        /// <summary>
        /// Builds members from the rows whose LEVEL_NUMBER equals the level's depth and adds them
        /// to the level. It then attaches them to parents on the level above by matching
        /// PARENT_UNIQUE_NAME against each parent's unique name.
        /// </summary>
        private void ResolveLoadedMembers(DataRowCollection allElements, Data.Base.Level parenLevel)
        {
            IList<Synetors.Olap.Data.Adomd.Member> loadedItems = new List<Synetors.Olap.Data.Adomd.Member>();
            foreach (DataRow row in allElements)
            {
                // Rows for other levels are skipped, so the whole hierarchy's rowset can be passed
                // once per level.
                if ((int)(uint)row["LEVEL_NUMBER"] != parenLevel.Depth)
                {
                    continue;
                }
                var newMember = new Synetors.Olap.Data.Adomd.Member(
                    StringOrNull(row["MEMBER_NAME"]),
                    StringOrNull(row["MEMBER_UNIQUE_NAME"]),
                    StringOrNull(row["MEMBER_CAPTION"]),
                    StringOrNull(row["PARENT_UNIQUE_NAME"]),
                    StringOrNull(row["LEVEL_UNIQUE_NAME"]),
                    IntValue((uint)row["LEVEL_NUMBER"]),
                    parenLevel,
                    IntValue((uint)row["CHILDREN_CARDINALITY"]),
                    false,
                    false,
                    false);
                loadedItems.Add(newMember);
                AddMember(parenLevel, newMember);
            }
            // Depth 0 has no level above, so there are no parents to link.
            if (parenLevel.Depth <= 0)
            {
                return;
            }
            // The parent level is found by indexing with Depth - 1, which relies on a level's
            // position in Levels matching its depth.
            var pl = parenLevel.ParentHierarchy.Levels[parenLevel.Depth - 1];
            if (pl == null)
            {
                return;
            }
            // Every member of the parent level is marked loaded, including those with no matched
            // children, so later child loads skip them; matching scans loadedItems once per
            // parent.
            foreach (Synetors.Olap.Data.Adomd.Member parentMemberItem in pl.Members)
            {
                IMember currentParent = parentMemberItem;
                var queryChildren = from lm in loadedItems where lm.ParentUniqueName == currentParent.UniqueName select lm;
                foreach (var child in queryChildren)
                {
                    AddMember(parentMemberItem, child);
                }
                parentMemberItem.IsLoaded = true;
            }
        }

        /// <summary>
        /// On error or cancel the schema is null and e.Result is not read, since reading it then
        /// would throw.
        /// </summary>
        private void LoadSchemaWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Data.Xmla.SqlAnalysisServices2008.OlapSchema schema = (e.Error == null && !e.Cancelled) ? (Data.Xmla.SqlAnalysisServices2008.OlapSchema)e.Result : null;
            this.OnLoadSchemaCompleted(new LoadSchemaCompletedEventArgs(schema, e.Error, e.Cancelled, schema));
        }

        /// <summary>
        /// Builds a schema holding one database, named after the database the connection opens; the
        /// same name fills all four name arguments.
        /// </summary>
        private void LoadSchemaWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            Microsoft.AnalysisServices.AdomdClient.AdomdConnection oConnection = new Microsoft.AnalysisServices.AdomdClient.AdomdConnection(((AdomdConnectionSettings)ConnectionSettings).ConnectionString);
            oConnection.Open();
 
            var oSchema = new Data.Xmla.SqlAnalysisServices2008.OlapSchema();

            string csDatabaseName = oConnection.Database;
            oConnection.Dispose();
            AddDatabase(oSchema, new Data.Xmla.SqlAnalysisServices2008.Database(csDatabaseName, csDatabaseName, csDatabaseName, csDatabaseName));

            e.Result = oSchema;
        }

        private void LoadCubesWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Data.Xmla.SqlAnalysisServices2008.OlapSchema schema = (Data.Xmla.SqlAnalysisServices2008.OlapSchema)e.Result;
            this.OnLoadCubesCompleted(new LoadCubesCompletedEventArgs(schema, null, false, schema));
        }

        /// <summary>
        /// Adds each server cube whose type is Cube, tagging it with the connection's database as
        /// its catalog name.
        /// </summary>
        private void LoadCubesWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            Microsoft.AnalysisServices.AdomdClient.AdomdConnection oConnection = new Microsoft.AnalysisServices.AdomdClient.AdomdConnection(((AdomdConnectionSettings)ConnectionSettings).ConnectionString);
            oConnection.Open();
 
            var oSchema = new Data.Xmla.SqlAnalysisServices2008.OlapSchema();

            foreach (CubeDef oCube in oConnection.Cubes)
            {
                // Entries of other CubeType values, such as dimension cubes, are skipped.
                if (oCube.Type == CubeType.Cube)
                {
                    var lastProccessed = DateTime.MinValue;
                    var lastUpdated = DateTime.MinValue;
                    // Reading the processing dates can throw; the empty catch keeps
                    // DateTime.MinValue for whichever date was not read, so one cube's failure
                    // does not stop the listing.
                    try
                    {
                        lastProccessed = oCube.LastProcessed;
                        lastUpdated = oCube.LastUpdated;
                    }
                    catch
                    {
                    }
                    AddCube(oSchema,
                            new Data.Xmla.SqlAnalysisServices2008.Cube(oCube.Name, oCube.Caption, oCube.Description, Data.Xmla.SqlAnalysisServices2008.CubeType.Cube, oConnection.Database, lastProccessed, lastUpdated));
                }
            }

            oConnection.Dispose();
            e.Result = oSchema;
        }

        private void LoadDimensionsWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Data.Xmla.SqlAnalysisServices2008.Cube oCube = (Data.Xmla.SqlAnalysisServices2008.Cube) e.Result;
            this.OnLoadDimensionsCompleted(new AsyncCompletedEventArgs(null, false, oCube));
        }

        /// <summary>
        /// Result is set to the cube before any server work, so an early return still hands the
        /// cube to the completion handler.
        /// </summary>
        private void LoadDimensionsWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            var oCube = (Data.ICube)e.Argument;
            e.Result = oCube;

            Microsoft.AnalysisServices.AdomdClient.AdomdConnection oConnection = new Microsoft.AnalysisServices.AdomdClient.AdomdConnection(((AdomdConnectionSettings)ConnectionSettings).ConnectionString);
            try
            {
            oConnection.Open();
 
            CubeDef oOlapCube = oConnection.Cubes[oCube.Name];
            if (oOlapCube == null)
            {
                // An unknown cube name adds nothing, but the finally block still sets
                // _dimensionsLoaded, so a waiting measure group dimension load goes on.
                return;
            }

            foreach (Microsoft.AnalysisServices.AdomdClient.Dimension oDimension in oOlapCube.Dimensions)
            {
                // Maps the server's dimension type to the local enum by name, ignoring case; a
                // name with no local counterpart makes Enum.Parse throw ArgumentException, which
                // ends the load.
                Data.Xmla.SqlAnalysisServices2008.DimensionType eType = (Data.Xmla.SqlAnalysisServices2008.DimensionType)Enum.Parse(typeof(Data.Xmla.SqlAnalysisServices2008.DimensionType), oDimension.DimensionType.ToString(), true);
                var newDimension = new Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.Dimension(oDimension.Name,
                                                          oDimension.UniqueName,
                                                          oDimension.Caption,
                                                          oDimension.Description,
                                                          eType);

                // The measures dimension is not added to the cube; measures are added by the
                // measures worker.
                if (oDimension.DimensionType != Microsoft.AnalysisServices.AdomdClient.DimensionTypeEnum.Measure)
                {
                    foreach (Microsoft.AnalysisServices.AdomdClient.Hierarchy oHierarchy in oDimension.Hierarchies)
                    {
                        // The default member fills two constructor arguments, and each hierarchy
                        // is created as UserDefined whatever its kind on the server.
                        var newHierarchy = new Data.Xmla.SqlAnalysisServices2008.Hierarchy(oHierarchy.Name,
                                                                                 oHierarchy.UniqueName,
                                                                                 oHierarchy.Caption,
                                                                                 oHierarchy.Description,
                                                                                 oHierarchy.DefaultMember,
                                                                                 oHierarchy.DefaultMember,
                                                                                 newDimension,
                                                                                 String.Empty,
                                                                                 Synetors.Olap.HierarchyOrigin.UserDefined);

                        foreach (Microsoft.AnalysisServices.AdomdClient.Level oLevel in oHierarchy.Levels)
                        {
                            // The server's member count is narrowed to int for the level.
                            var oNewLevel = new Synetors.Olap.Data.Adomd.Level(oLevel.Name, oLevel.Caption, oLevel.UniqueName, oLevel.Description,
                                oLevel.LevelNumber, newHierarchy, (int)oLevel.MemberCount);

                            AddLevel(newHierarchy, oNewLevel);
                        }

                        // Parts are attached from the bottom up: levels to the hierarchy,
                        // hierarchies to the dimension, then the dimension to the cube.
                        AddHierarchy(newDimension, newHierarchy);
                    }

                    AddDimension(oCube as Synetors.Olap.Data.Base.Cube, newDimension);
                }
            }
            }
            finally
            {
                // Set in finally, so the flag is raised even when the cube is missing or the load
                // throws.
                _dimensionsLoaded = true;
                oConnection.Dispose();
            }
        }

        private void LoadMeasuresWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            var oCube = (Data.ICube)e.Result;
            this.OnLoadMeasuresCompleted(new AsyncCompletedEventArgs(null, false, oCube));
        }

        /// <summary>
        /// Adds every measure of the cube and collects distinct MEASUREGROUP_NAME values into
        /// _measureGroups, then sets _measureGroupsLoaded for the waiting measure group worker.
        /// </summary>
        private void LoadMeasuresWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            var oCube = (Data.ICube)e.Argument;
            e.Result = oCube;

            Microsoft.AnalysisServices.AdomdClient.AdomdConnection oConnection = new Microsoft.AnalysisServices.AdomdClient.AdomdConnection(((AdomdConnectionSettings)ConnectionSettings).ConnectionString);
            try
            {
            oConnection.Open();
 
            CubeDef oOlapCube = oConnection.Cubes[oCube.Name];
            if (oOlapCube == null)
            {
                // With no matching cube the list is emptied and the flag set, so a waiting measure
                // group load finishes with no groups.
                _measureGroups.Clear();
                _measureGroupsLoaded = true;
                return;
            }

            _measureGroups.Clear();
            var measureGroupNames = new List<string>();
            // Group names keep first-seen order, so measures in Sales, Sales and Inventory give
            // Sales then Inventory; a measure with no group value gets a null group name.
            foreach (Microsoft.AnalysisServices.AdomdClient.Measure oMeasure in oOlapCube.Measures)
            {
                object measureGroupName = oMeasure.Properties["MEASUREGROUP_NAME"].Value;
                string valueAsString = null;
                if (measureGroupName != null)
                {
                    valueAsString = measureGroupName.ToString();
                    if (!measureGroupNames.Contains(valueAsString))
                    {
                        measureGroupNames.Add(valueAsString);
                    }
                }
                
                // Every measure is given AggregatorType.Sum here, whatever its aggregation on the
                // server.
                var newMeasure = new Synetors.Olap.Data.Adomd.Measure(oMeasure.Name, 
                                             oMeasure.UniqueName,
                                             oMeasure.Caption,
                                             oMeasure.Description,
                                             string.Empty,
                                             valueAsString,
                                             AggregatorType.Sum);

                newMeasure.MeasureDisplayFolder = oMeasure.DisplayFolder;

                AddMeasure(oCube as Data.Base.Cube, newMeasure);
            }

            // The all-groups entry goes first and only when at least one group exists, so the
            // example above yields All, Sales, Inventory.
            if (measureGroupNames.Count > 0)
            {
                _measureGroups.Add(Data.Base.MeasureGroup.AllMeasureGroup);
            }

            foreach (string name in measureGroupNames)
            {
                _measureGroups.Add(new Data.Base.MeasureGroup(name, name, name));
            }

            _measureGroupsLoaded = true;
            }
            finally
            {
                oConnection.Dispose();
            }
        }

        private void LoadMeasureGroupsWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            var oCube = (Data.ICube)e.Result;
            // Error and cancel state are passed on here. The cube, dimension and measure
            // handlers pass null and false and read e.Result, which throws if their worker failed.
            this.OnLoadMeasureGroupsCompleted(new AsyncCompletedEventArgs(e.Error, e.Cancelled, oCube));
        }

        /// <summary>
        /// Polls every 100 ms until the measures worker has rebuilt _measureGroups, then adds each
        /// group to the cube; it sends no query to the server itself.
        /// </summary>
        private void LoadMeasureGroupsWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            while (!_measureGroupsLoaded)
            {
                Thread.Sleep(100);
            }

            var oCube = (Data.ICube)e.Argument;
            e.Result = oCube;            

            // Groups are added in list order, so the all-groups entry, when present, comes first.
            foreach (Data.IMeasureGroup measureGroup in _measureGroups)
            {
                AddMeasureGroup((Data.Xmla.SqlAnalysisServices2008.Cube)oCube, measureGroup);
            }
        }

        private void LoadMeasureGroupDimensionsWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            var oCube = (Data.ICube)e.Result;
            this.OnLoadMeasureGroupDimensionsCompleted(new AsyncCompletedEventArgs(e.Error, e.Cancelled, oCube));
        }

        private void LoadMeasureGroupDimensionsWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            // Waits for LoadDimensionsWorkerDoWork to set _dimensionsLoaded, because
            // AddMeasureGroupDimensions links rows to dimensions by unique name. The flag is reset
            // in LoadSchemaAsync and LoadDimensionsAsync, so each call waits for the latest dimension load.
            while (!_dimensionsLoaded)
            {
                Thread.Sleep(100);
            }

            var oCube = (Data.ICube)e.Argument;
            e.Result = oCube;

            Microsoft.AnalysisServices.AdomdClient.AdomdConnection oConnection = new Microsoft.AnalysisServices.AdomdClient.AdomdConnection(((AdomdConnectionSettings)ConnectionSettings).ConnectionString);
            oConnection.Open();

            var restrictions = new AdomdRestrictionCollection();
            restrictions.Add("CATALOG_NAME", ((Data.Xmla.SqlAnalysisServices2008.Cube)oCube).CatalogName);
            restrictions.Add("CUBE_NAME", oCube.Name);

            // The rowset lists measure group and dimension pairs, restricted to this cube's
            // catalog and name.
            DataSet dataSet = oConnection.GetSchemaDataSet("MDSCHEMA_MEASUREGROUP_DIMENSIONS",
                                                           restrictions);            

            oConnection.Dispose();
            // Each row links a measure group name to a dimension unique name on the cube; a
            // dimension used by two groups comes in two rows.
            foreach (DataRow row in dataSet.Tables[0].Rows)
            {
                string measureGroup = (string)row["MEASUREGROUP_NAME"];
                string dimensionUniqueName = (string)row["DIMENSION_UNIQUE_NAME"];

                AddMeasureGroupDimensions((Data.Xmla.SqlAnalysisServices2008.Cube)oCube, measureGroup, dimensionUniqueName);
            }
        }

        private void LoadKpisWorkerWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            var oCube = (Data.ICube)e.Result;
            this.OnLoadKpisCompleted(new AsyncCompletedEventArgs(e.Error, e.Cancelled, oCube));
        }

        /// <summary>
        /// Adds each KPI of the cube and, for each of its value, goal, status, trend and weight
        /// expressions that is set, a KpiMeasure so that part can be shown like a measure.
        /// </summary>
        private void LoadKpisWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            var oCube = (Data.ICube)e.Argument;
            e.Result = oCube;

            Microsoft.AnalysisServices.AdomdClient.AdomdConnection oConnection = new Microsoft.AnalysisServices.AdomdClient.AdomdConnection(((AdomdConnectionSettings)ConnectionSettings).ConnectionString);
            try
            {
            oConnection.Open();
 
            CubeDef oOlapCube = oConnection.Cubes[oCube.Name];
            if (oOlapCube == null)
            {
                return;
            }

            foreach (Microsoft.AnalysisServices.AdomdClient.Kpi oKpi in oOlapCube.Kpis)
            {
                string measureGroupName = null;
                // Each property value is turned into a string only when present; a missing value
                // leaves the field null, which later skips its measure.
                object kpiObject = oKpi.Properties["MEASUREGROUP_NAME"].Value; 
                if (kpiObject != null)
                {
                    measureGroupName = kpiObject.ToString();                    
                }

                object weightObject = oKpi.Properties["KPI_WEIGHT"].Value;
                string kpiWeight = null;
                if (weightObject != null)
                {
                    kpiWeight = weightObject.ToString();
                }

                object kpiValueObject = oKpi.Properties["KPI_VALUE"].Value;
                string kpiValue = null;
                if (kpiValueObject != null)
                {
                    kpiValue = kpiValueObject.ToString();
                }

                object kpiTrendObject = oKpi.Properties["KPI_TREND"].Value;
                string kpiTrend = null;
                if (kpiTrendObject != null)
                {
                    kpiTrend = kpiTrendObject.ToString();
                }

                object kpiGoalObject = oKpi.Properties["KPI_GOAL"].Value;
                string kpiGoal = null;
                if (kpiGoalObject != null)
                {
                    kpiGoal = kpiGoalObject.ToString();
                }

                object kpiStatusObject = oKpi.Properties["KPI_STATUS"].Value;
                string kpiStatus = null;
                if (kpiStatusObject != null)
                {
                    kpiStatus = kpiStatusObject.ToString();
                }

                // The KPI's name is also used as its unique name.
                var kpi = new Synetors.Olap.Data.Base.Kpi()
                    {
                        Name = oKpi.Name,
                        UniqueName = oKpi.Name,
                        Caption = oKpi.Caption,
                        Description = oKpi.Description,
                        KpiDisplayFolder = oKpi.DisplayFolder,
                        MeasureGroupName = measureGroupName,
                        KpiValue = kpiValue,
                        KpiGoal = kpiGoal,
                        KpiStatus = kpiStatus,
                        KpiTrend = kpiTrend,
                        KpiStatusGraphic = oKpi.StatusGraphic,
                        KpiTrendGraphic = oKpi.TrendGraphic,
                        KpiWeight = kpiWeight,
                        ParentKpiName = (oKpi.ParentKpi == null) ? null : oKpi.ParentKpi.Name
                    };

                AddKpi((Data.Xmla.SqlAnalysisServices2008.Cube)oCube, kpi);

                #region Add KPI Measures
                if (!string.IsNullOrEmpty(kpi.KpiValue))
                {
                    // Value and goal are looked up among the cube's measures by their expression
                    // text and get a KpiMeasure only when nothing is found; nothing here waits for
                    // the measures worker, so the lookup only sees measures already added.
                    var measure = oCube.Measures[kpi.KpiValue];
                    if (measure == null)
                    {
                        // Captions append the part name to the KPI caption, so a KPI captioned
                        // Revenue gets Revenue Value, Revenue Goal, Revenue Status and so on.
                        measure = new KpiMeasure(kpi, kpiValue, string.Format("{0} Value", kpi.Caption), null);
                        AddMeasure((Data.Xmla.SqlAnalysisServices2008.Cube)oCube, measure);
                    }
                }

                #region KpiGoal measure
                if (!string.IsNullOrEmpty(kpi.KpiGoal))
                {
                    var measure = oCube.Measures[kpi.KpiGoal];
                    if (measure == null)
                    {
                        measure = new KpiMeasure(kpi, kpiGoal, string.Format("{0} Goal", kpi.Caption), null);
                        AddMeasure((Data.Xmla.SqlAnalysisServices2008.Cube)oCube, measure);
                    }
                }
                #endregion

                #region KpiStatus measure
                if (!string.IsNullOrEmpty(kpi.KpiStatus))
                {
                    // Status, trend and weight always get a new measure, with the status and trend
                    // graphics carried along.
                    var measure = new KpiMeasure(kpi, kpiStatus, string.Format("{0} Status", kpi.Caption), kpi.KpiStatusGraphic);
                    AddMeasure((Data.Xmla.SqlAnalysisServices2008.Cube)oCube, measure);
                }
                #endregion

                #region KpiTrend measure
                if (!string.IsNullOrEmpty(kpi.KpiTrend))
                {
                    var measure = new KpiMeasure(kpi, kpiTrend, string.Format("{0} Trend", kpi.Caption), kpi.KpiTrendGraphic);
                    AddMeasure((Data.Xmla.SqlAnalysisServices2008.Cube)oCube, measure);
                }
                #endregion

                #region KpiWeight measure
                if (!string.IsNullOrEmpty(kpi.KpiWeight))
                {
                    var measure = new KpiMeasure(kpi, kpiWeight, string.Format("{0} Weight", kpi.Caption), null);
                    AddMeasure((Data.Xmla.SqlAnalysisServices2008.Cube)oCube, measure);
                }
                #endregion
                #endregion
            }
            }
            finally
            {
                oConnection.Dispose();
            }
        }
    }
}
