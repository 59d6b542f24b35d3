/*
 * Turns an in-memory collection of objects into an OLAP cube. The element type's properties,
 * optionally reshaped by cube and hierarchy metadata, become dimensions, hierarchies and measures,
 * and each object becomes a row in a metadata table. Levels are evaluated top-down on demand, and
 * each row records, per loaded hierarchy, the member ID it falls under at each loaded level;
 * BuildResult filters rows by those IDs to aggregate a cell per row and column tuple. Collection
 * change notifications are queued on a background worker and recorded as pending adds and removes.
 * They are applied to the row table and member tree at once, on a timer or on an explicit Update,
 * and DataProviderSourceChanged then carries the affected rows and members so results can be
 * patched incrementally. Two locks are shared: one guards row and member metadata, the other
 * serialises recording and applying live changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Threading;
using Synetors.Olap.Data;
using Synetors.Olap.Data.Base;
using System.Collections.Specialized;
using Tuple = Synetors.Olap.Data.Base.Tuple;
using Monitor = System.Threading.Monitor;
using ManualResetEvent = System.Threading.ManualResetEvent;

namespace Synetors.Olap.FlatData
{
	/// <summary>
	/// This class implements support for Flat Data Models. 
	/// <para class="body">It converts an untyped collection of data objects to multidimensional cube.</para>
	/// </summary>
	public class FlatDataModelProvider : DataProviderBase, IChangeableDataProvider
	{
		#region private members
		/// <summary>
		/// Current connection settings; only assigned through FlatDataConnectionSettings, whose
		/// setter moves the ItemsSourceChanged subscription so that only the current settings
		/// object can trigger live updates or a reset.
		/// </summary>
		private IFlatDataConnectionSettings _settings;
		private List<CubeMetadata> _cubesSettings;
		private List<HierarchyDescriptor> _hierarchyDescriptors;
		/// <summary>
		/// Built-in hierarchy descriptors for DateTime and DateTime? properties, created on first
		/// use per property type and shared by every dimension of that type until ResetDataProvider
		/// replaces the dictionary.
		/// </summary>
		private IDictionary<Type, HierarchyDescriptor> _internalHierarchyDescriptors;
		/// <summary>
		/// Per-property cache of GetCustomAttributes(true) results, so each property's attributes
		/// are read by reflection once per reset.
		/// </summary>
		private IDictionary<PropertyInfo, object[]> _fieldsMetaAttributes;
		/// <summary>
		/// Properties of the items' element type as reported by the data source helper; each is a
		/// candidate dimension or measure.
		/// </summary>
		private PropertyInfo[] _propertiesInfo;
		/// <summary>
		/// Maps a property name to its PropertyInfo; filled in UpdateDataManager and used to
		/// resolve SourcePropertyName values, where the indexer throws for a name the element type
		/// lacks.
		/// </summary>
		private IDictionary<string, PropertyInfo> _namedProperties;
		/// <summary>
		/// Cube settings whose DataTypeFullName matched the element type in BuildCube, or null;
		/// ResolveDimensionsMetadata reads it, so BuildCube has to run before dimensions and
		/// measures are built.
		/// </summary>
		private CubeMetadata _cubeMetadata;
		private ICube _cube;
		/// <summary>
		/// Set once InitializeMetadataTable has filled the row table; collection changes arriving
		/// before that are dropped by ItemsSourceChanged.
		/// </summary>
		private bool _isDataTableMetadataInitialized;
		/// <summary>
		/// Reflected ToList method for DataRowMetadata, used to materialise the untyped groups
		/// produced when rows are grouped by a level expression.
		/// </summary>
		private MethodInfo _toListMethodInfo;
		/// <summary>
		/// Worker that applies queued collection changes one at a time; it is null when the queue
		/// is idle, which is how ItemsSourceChanged knows it must start a new one.
		/// </summary>
		private BackgroundWorker _liveUpdateWorker;
		/// <summary>
		/// True only while UpdateLiveData rebuilds levels, so that CreateLevelAndMetadata and
		/// CreateLevelFromMetadata record the members they create for the change notification.
		/// </summary>
		private bool _collectLiveUpdatedMembers;
		/// <summary>
		/// Captures the synchronization context of the thread that raised the first outstanding
		/// change; OnUpdateHierarchiesData posts immediate updates through it, and it is dropped
		/// when the outstanding count returns to zero.
		/// </summary>
		private AsyncOperation _asyncOperation;
		/// <summary>
		/// Number of change events accepted but not yet processed by the worker, guarded by
		/// _asyncCountLocker.
		/// </summary>
		private long _asyncOpCount;
		private readonly object _asyncCountLocker = new object();
		/// <summary>
		/// Pending live changes keyed by the data object; an add followed by a remove of the same
		/// object cancels out, so each object has at most one waiting entry.
		/// </summary>
		private IDictionary<object, ItemChangeInfo> _liveChangedData = new Dictionary<object, ItemChangeInfo>();
		/// <summary>
		/// Serialises recording changes on the worker with applying them from the timer,
		/// AutoUpdate, UpdateTimeout or Update.
		/// </summary>
		private readonly object _liveUpdateLocker = new object();
		/// <summary>
		/// Guards the row table, member metadata and level caches while levels load, results are
		/// built or live changes are applied.
		/// </summary>
		private object _metadataLocker = new object();
		/// <summary>
		/// Members created and removed during one UpdateLiveData pass; cleared before and after
		/// each pass and copied into the change info.
		/// </summary>
		private IList<IMember> _liveChangedDataNewAddedMembers = new List<IMember>();
		private IList<IMember> _liveChangedDataRemovedMembers = new List<IMember>();
		#endregion members

		#region constructors
		/// <summary>
		/// Initializes an instance of the FlatDataModelProvider class.
		/// </summary>
		/// <param name="settings">An instance of the type FlatDataConnectionSettings.</param>
		public FlatDataModelProvider(IConnectionSettings settings)
		{
            // Set before anything else: the setter creates the dispatcher timer, and because
            // UpdateTimeout is still 0 and nothing is pending, its forced flush does nothing.
            this.AutoUpdate = true;

            // Only flat data settings are accepted; any other settings type, or null, ends in an
            // ArgumentException.
            IFlatDataConnectionSettings flatDataSettings = settings as IFlatDataConnectionSettings;
		    if (null == flatDataSettings)
		    {
		        throw new ArgumentException(SR.GetString("FlatDataModelProviderCtorWrongConnSettings"),"settings");
		    }

            // Assigning through the property rather than the field subscribes to the settings'
            // ItemsSourceChanged event.
            FlatDataConnectionSettings = flatDataSettings;
			// Starting caches so level lookups work before dimensions are built; BuildDimensions
			// replaces them with fresh instances.
			LevelLevelDescriptors = new Dictionary<ILevel, HierarchyLevelDescriptor>();
			LoadedLevelDescriptors = new List<HierarchyLevelDescriptor>();
			LoadedHierarchies = new List<IHierarchy>();
		}
		#endregion constructors

		#region Events

		/// <summary>
		/// Occurs when the flat data model provider source was changed.
		/// </summary>
		public event EventHandler<DataProviderSourceChangedEventArgs> DataProviderSourceChanged;

		/// <summary>
		/// Raises DataProviderSourceChanged on the calling thread; UpdateLiveData calls it after
		/// each applied batch of changes.
		/// </summary>
		private void OnDataProviderSourceChanged(DataProviderSourceChangedEventArgs args)
		{
			if (this.DataProviderSourceChanged != null)
			{
				this.DataProviderSourceChanged(this, args);
			}
		}

		#endregion Events

		#region properties

		/// <summary>
		/// A list of <see cref="CubeMetadata">cube metadata</see> description objects.
		/// </summary>
		public List<CubeMetadata> CubesSettings
		{
			// Created lazily so callers can add cube settings before the first load; BuildCube
			// picks the first entry whose DataTypeFullName equals the element type's full name.
			get { return this._cubesSettings ?? (this._cubesSettings = new List<CubeMetadata>()); }
		}

		/// <summary>
		/// Collection of the hierarchies to be used for the generated dimensions.
		/// </summary>
		public List<HierarchyDescriptor> HierarchyDescriptors
		{
			// User-supplied hierarchy descriptors; GetHierarchyDescriptors considers only the
			// non-null ones whose IsEnabled is true.
			get { return this._hierarchyDescriptors ?? (this._hierarchyDescriptors = new List<HierarchyDescriptor>()); }
		}


		/// <summary>
		/// Gets the <see cref="IFlatDataConnectionSettings" />.
		/// </summary>
		public override IConnectionSettings ConnectionSettings
		{
			get { return this._settings; }
		}

		/// <summary>
		/// Indicates how to generate the dimensions, hierarchies and measures in the Flat Data Model.
		/// </summary>
		/// <remarks>
		/// Can be Metadata where the dimensions, hierarchies and measures are driven by metadata defined in the provider. 
		/// It can be Property (default) where all dimensions and measures are derived from the first item in the collection and each property is one dimension. 
		/// Or it can be Mixed where all dimensions, hierarchies and measures are first derived from the collection and can be (partially) overriden by metadata.
		/// </remarks>
		/// <seealso cref="DimensionsGenerationMode"/>
		public DimensionsGenerationMode DimensionsGenerationMode
		{
			get;
			set;
		}

		#endregion properties

		#region protected properties

		/// <summary>
		/// Gets/sets the metadata table instance.
		/// </summary>
		protected internal DataTableMetadata DataTableMetadata { get; private set; }

		/// <summary>
		/// Maps each generated dimension to the metadata and property it came from; member building
		/// reads the metadata for display formats and source property names.
		/// </summary>
		protected IDictionary<IDimension, DimensionInfo> DimensionsInfo { get; set; }
		/// <summary>
		/// Same as DimensionsInfo, but for generated measures.
		/// </summary>
		protected IDictionary<IMeasure, DimensionInfo> MeasuresInfo { get; set; }
		/// <summary>
		/// Maps each hierarchy to the descriptor it was created from; a level's descriptor is taken
		/// from here by the level's depth.
		/// </summary>
		protected IDictionary<IHierarchy, HierarchyDescriptor> DescriptorHierarchies { get; set; }
		/// <summary>
		/// Maps each level whose members were loaded to its level descriptor; presence in this map
		/// is how the code tells that a level is already loaded.
		/// </summary>
		protected IDictionary<ILevel, HierarchyLevelDescriptor> LevelLevelDescriptors { get; set; }
		/// <summary>
		/// Reverse map from a level descriptor to every level that uses it, since several levels
		/// can share one descriptor.
		/// </summary>
		protected IDictionary<HierarchyLevelDescriptor, IList<ILevel>> LevelDescriptorLevels { get; set; }
		/// <summary>
		/// Per level descriptor, the lambda that maps a DataRowMetadata to the level value, built
		/// once by GetLevelExpression and reused on live updates.
		/// </summary>
		protected IDictionary<HierarchyLevelDescriptor, LambdaExpression> LevelDescriptorExpressions;
		/// <summary>
		/// Hierarchies in the order their first level was loaded; a hierarchy's position here is
		/// its index into every row's DataProperties.
		/// </summary>
		protected internal IList<IHierarchy> LoadedHierarchies { get; private set; }
		/// <summary>
		/// Level descriptors in the order they were evaluated; a descriptor's position here is its
		/// index into every row's DataLevels.
		/// </summary>
		protected IList<HierarchyLevelDescriptor> LoadedLevelDescriptors { get; private set; }
		/// <summary>
		/// Wraps the items source; its CachedType is the element type, and it stays null until
		/// UpdateDataManager finds an items source.
		/// </summary>
		internal DataSourceHelper DataManager { get; set; }
		#endregion protected properties

		#region protected methods
		/// <summary>
		/// Gets the members' data rows array.
		/// </summary>
		/// <param name="memberUniqueId">The member unique ID.</param>
		/// <returns>Returns a an array of data rows.</returns>
		protected internal IList<DataRowMetadata> GetMemberDataRows(int memberUniqueId)
		{
			// Returns the rows attached to the member through AddDataMemberMetadata while its
			// level was built.
			return this.DataTableMetadata.GetMemberDataRows(memberUniqueId);
		}

		/// <summary>
		/// Gets the member relevant data rows.
		/// </summary>
		/// <param name="memberUniqueId">The member unique ID.</param>
		/// <returns></returns>
		protected internal IList<DataRowMetadata> GetMemberRelevantDataRows(int memberUniqueId)
		{
			// Null when the member has no metadata, for example when its level was never loaded;
			// GetDataRowsWithMinCount treats that as no narrowing.
			DataMemberMetadata dataMemberMetadata = this.GetMemberMetadata(memberUniqueId);
			if (dataMemberMetadata != null)
				return dataMemberMetadata.RelevantMetadataItems;
			return null;
		}


		/// <summary>
		/// Gets the member metadata.
		/// </summary>
		/// <param name="memberUniqueId">The member unique ID.</param>
		/// <returns>Returns a <see cref="DataMemberMetadata"/> instance.</returns>
		protected internal DataMemberMetadata GetMemberMetadata(int memberUniqueId)
		{
			return this.DataTableMetadata.GetMemberMetadata(memberUniqueId);
		}

		/// <summary>
		/// Gets the level index in the loaded levels descriptor.
		/// </summary>
		/// <param name="level">The level's data.</param>
		/// <returns></returns>
		protected internal int GetLevelCacheIndex(ILevel level)
		{
			// Translates a level into its descriptor's position in LoadedLevelDescriptors, the
			// index into each row's DataLevels; -1 when the level was never loaded.
			HierarchyLevelDescriptor descriptor;
			if (LevelLevelDescriptors.TryGetValue(level, out descriptor))
			{
				return LoadedLevelDescriptors.IndexOf(descriptor);
			}
			return -1;
		}

		/// <summary>
		/// Gets the level index in the loaded levels descriptor.
		/// </summary>
		/// <param name="hierarchy">The hierarchy's data.</param>
		/// <returns></returns>
		protected internal int GetHierarchyCacheIndex(IHierarchy hierarchy)
		{
			// Position of the hierarchy in LoadedHierarchies, used as the index into each row's
			// DataProperties; -1 when none of its levels was loaded.
			return LoadedHierarchies.IndexOf(hierarchy);
		}

		/// <summary>
		/// Gets the member by unique id.
		/// </summary>
		/// <param name="memberUniqueId">The member unique id.</param>
		/// <returns></returns>
		protected internal IMember GetMember(int memberUniqueId)
		{
			return this.DataTableMetadata.GetMember(memberUniqueId);
		}

		/// <summary>
		/// Gets/sets the connection settings.
		/// </summary>
		protected IFlatDataConnectionSettings FlatDataConnectionSettings
		{
			get
			{
				return this._settings;
			}
			set
			{
				// Only a different instance counts as a change; the old settings are unsubscribed
				// first so a replaced settings object no longer drives updates.
				if (this._settings != value)
				{
				    if (this._settings != null)
				    {
				        this._settings.ItemsSourceChanged -= this.ItemsSourceChanged;
				    }
				    this._settings = value;
                    if (this._settings != null)
				    {
				        this._settings.ItemsSourceChanged += this.ItemsSourceChanged;
				    }
				}
			}
		}
		#endregion protected methods

		#region public methods

		/// <summary>
		/// Loads the schema asynchronously.
		/// </summary>
		/// <remarks>For more information, see the LoadSchemaAsync Method in the .Net 4 help.</remarks>
		public override void LoadSchemaAsync()
		{
			// Builds the data manager and row table on first use; when the items source is null
			// the data manager stays null and cube loading later yields an empty schema.
			if (!this.IsDataManagerInitialized)
			{
				this.UpdateDataManager();
			}

			// Flat data has no catalog structure, so an empty schema is reported at once on the
			// calling thread.
			OlapSchema olapSchema = new OlapSchema();
			this.OnLoadSchemaCompleted(new LoadSchemaCompletedEventArgs(olapSchema, null, false, olapSchema));
		}

		/// <summary>
		/// Loads the cubes asynchronously.
		/// </summary>
		/// <param name="catalogName"></param>
		/// <remarks>For more information, see the LoadCubesAsync Method in the .Net 4 help.</remarks>
		public override void LoadCubesAsync(string catalogName)
		{
			OlapSchema schema = new OlapSchema();
			// A cube is only produced once the element type is known; otherwise the completion
			// event carries an empty schema.
			if (this.DataManager != null && this.DataManager.CachedType != null)
			{
				// BuildCube also selects the cube settings that dimension and measure resolution
				// read afterwards.
				this._cube = this.BuildCube();
				DataProviderBase.AddCube(schema, this._cube);
			}
			this.OnLoadCubesCompleted(new LoadCubesCompletedEventArgs(schema, null, false, schema));
		}

		/// <summary>
		/// Loads the measure group dimensions.
		/// </summary>
		/// <param name="cube">The cube into which to load the measure group dimensions.</param>
		/// <remarks>For more information, see the LoadMeasureGroupDimensionsAsync Method in the .Net 4 help.</remarks>
		public override void LoadMeasureGroupDimensionsAsync(ICube cube)
		{
			// Flat data has no measure group dimensions, so the call completes at once with
			// nothing loaded.
			this.OnLoadMeasureGroupDimensionsCompleted(new AsyncCompletedEventArgs(null, false, cube));
		}

		/// <summary>
		/// Loads the dimensions.
		/// </summary>
		/// <param name="cube">The cube into which to load the dimensions.</param>
		/// <remarks>For more information, see the LoadDimensionsAsync Method in the .Net 4 help.</remarks>
		public override void LoadDimensionsAsync(ICube cube)
		{
			// Building dimensions resets the level caches and LoadedHierarchies, so members loaded
			// before this call are no longer tracked.
			IList<IDimension> dimensions = this.BuildDimensions();
			// Dimensions are added in caption order, independent of the order of the element
			// type's properties.
			foreach (IDimension dimension in dimensions.OrderBy(d => d.Caption))
			{
				DataProviderBase.AddDimension(cube as Cube, dimension);
			}
			this.OnLoadDimensionsCompleted(new AsyncCompletedEventArgs(null, false, cube));
		}

		/// <summary>
		/// Loads the measure groups.
		/// </summary>
		/// <param name="cube">The cube into which to load the measure groups.</param>
		/// <remarks>For more information, see the LoadMeasureGroupsAsync Method in the .Net 4 help.</remarks>
		public override void LoadMeasureGroupsAsync(ICube cube)
		{
			// Measure groups are not generated; the event only signals completion for the given
			// cube.
			this.OnLoadMeasureGroupsCompleted(new AsyncCompletedEventArgs(null, false, cube));
		}

		/// <summary>
		/// Loads the measures.
		/// </summary>
		/// <param name="cube">The cube into which to load the measures.</param>
		/// <remarks>For more information, see the LoadMeasuresAsync Method in the .Net 4 help.</remarks>
		public override void LoadMeasuresAsync(ICube cube)
		{
			// Measures keep the order produced by BuildMeasures, which follows the resolved
			// metadata order.
			IList<IMeasure> measures = this.BuildMeasures();
			foreach (IMeasure measure in measures)
			{
				DataProviderBase.AddMeasure(cube as Cube, measure);
			}
			this.OnLoadMeasuresCompleted(new AsyncCompletedEventArgs(null, false, cube));
		}

		/// <summary>
		/// Loads the members of a specified member.
		/// </summary>
		/// <param name="cube">The cube which contains the member.</param>
		/// <param name="member">The member whose members will be loaded.</param>
		/// <remarks>For more information, see the LoadMembersAsync Method in the .Net 4 help.</remarks>		
		public override void LoadMembersAsync(ICube cube, IMember member)
		{

		}

		/// <summary>
		/// Loads the members on the level which is next after the level of the specified filter member.
		/// </summary>
		/// <param name="cube">The cube into which to load the member's members.</param>
		/// <param name="filterMember">The member whose members to load.</param>
		/// <remarks>For more information, see the LoadMembersAsync Method in the .Net 4 help.</remarks>
		public override void LoadMembersAsync(ICube cube, IFilterMember filterMember)
		{
			// Expands the level below the filter member's level for every member of that level,
			// not only the filter member.
			ILevel level = filterMember.Member.ParentLevel;
			IHierarchy hierarchy = level.ParentHierarchy;
			// Nothing to load when the member is on the last level: with three levels, a member at
			// depth 1 loads depth 2, while a member at depth 2 goes straight to the completion
			// event.
			if (level.Depth + 1 < hierarchy.Levels.Count)
			{
				ILevel nextLevel = hierarchy.Levels[level.Depth + 1];
				// A level that is already mapped already has its members, so it is left as it is.
				if (this.LevelLevelDescriptors.ContainsKey(nextLevel))
				{
					return;
				}

				// The next level's descriptor is found by depth, matching the
				// one-level-per-descriptor layout made by CreateHierarchy.
				HierarchyDescriptor hierarchyDescriptor = this.DescriptorHierarchies[hierarchy];
				HierarchyLevelDescriptor levelDescriptor = hierarchyDescriptor.LevelDescriptors[nextLevel.Depth];

				// A copied descriptor is a new key, so the level gets its own entries in the
				// descriptor-keyed caches and its own slot in DataLevels.
				if (hierarchyDescriptor.AppliesToPropertiesOfType != null)
				{
					// we need to make copy of the descriptor as we modify it.
                    levelDescriptor = this.CreateLevelDescriptorCopy(levelDescriptor);
				}

				// Registering the level here is what marks it as loaded for both this method and
				// BuildMembers.
				this.LevelLevelDescriptors.Add(nextLevel, levelDescriptor);

				// we are maintaing a collection of levels per level descriptor.
				IList<ILevel> descriptorLevels;
				if (!this.LevelDescriptorLevels.TryGetValue(levelDescriptor, out descriptorLevels))
				{
					descriptorLevels = new List<ILevel>();
					this.LevelDescriptorLevels.Add(levelDescriptor, descriptorLevels);
				}

				descriptorLevels.Add(nextLevel);

				// we need to create the value expression once per levelDescriptor
				// so we will get better performance.
				// that's why there is preloaded value expression in the decriptor
				// but it might not have been loaded (it may be created at load time.
				// so we initiate it and save it in the collection.

				DimensionMetadata dimensionData = this.DimensionsInfo[hierarchy.ParentDimension].DimensionMetadata;
                LambdaExpression levelExpression;
				if (!this.LevelDescriptorExpressions.TryGetValue(levelDescriptor, out levelExpression))
				{
					// Resolves the descriptor's level expression on demand and wraps it to take a
					// DataRowMetadata.
					levelExpression = this.GetLevelExpression(hierarchyDescriptor, nextLevel.Depth, dimensionData);
					this.LevelDescriptorExpressions.Add(levelDescriptor, levelExpression);
				}

				// Held while rows receive their level values and member IDs, so BuildResult, which
				// takes the same lock, does not see a half-filled level.
				Monitor.Enter(this._metadataLocker);

                // we need to know, if the level descriptor was loaded

				if (!this.LoadedLevelDescriptors.Contains(levelDescriptor))
				{
					// Appending gives the descriptor the next DataLevels index, which the values
					// written below must line up with.
					this.LoadedLevelDescriptors.Add(levelDescriptor);
					// Requires the parent level to be loaded; levels are expected to be expanded
					// top-down.
					HierarchyLevelDescriptor parentLevelDescriptor = this.LevelLevelDescriptors[level];
					foreach (IMember parentMember in level.Members)
					{
						// Each parent member contributes only its own rows, so child members are
						// created under the right parent and their unique names carry the parent's
						// keys.
						IList<DataRowMetadata> relevantRows = this.DataTableMetadata.GetMemberDataRows(parentMember.UniqueId);
						if (relevantRows != null)
						{
							this.CreateLevelAndMetadata(relevantRows, levelExpression, nextLevel, parentMember);
						}
					}
					// The rows without a parent value belong to no parent member, so they get their
					// value at this level once, as in BuildMembers.
                    if (!parentLevelDescriptor.AllowNullDataLevelMember)
                    {
                        // The parent level's DataLevels slot holds null for rows that had no value
                        // there.
                        int upperLevelCacheIndex = this.GetLevelCacheIndex(level);
                        IEnumerable<DataRowMetadata> nullLevelRows = this.DataTableMetadata.DataRows.Where(drm =>
                            drm.DataLevels[upperLevelCacheIndex] == null
                        );
                        this.CreateLevelMetadata(nullLevelRows, levelExpression);
                    }
				}
				else
				{
					// if the level had been expanded, we need to load the calculated members from the loaded metadataItems
					foreach (IMember parentMember in level.Members)
					{
						IList<DataRowMetadata> relevantRows = this.DataTableMetadata.GetMemberDataRows(parentMember.UniqueId);
						if (relevantRows != null)
						{
							// Members are rebuilt from the values already stored in DataLevels, so
							// the level expression is not evaluated a second time.
							this.CreateLevelFromMetadata(relevantRows, nextLevel, parentMember);
						}
					}
				}
				Monitor.Exit(this._metadataLocker);
			}
			this.OnLoadMembersCompleted(new AsyncCompletedEventArgs(null, false, filterMember));
		}

		/// <summary>
		/// Loads the members which belong to the specified level.
		/// </summary>
		/// <param name="cube">The cube which contains the level</param>
		/// <param name="level">The level whose members to load.</param>
		/// <remarks>For more information, see the LoadMembersAsync Method in the .Net 4 help.</remarks>
		public override void LoadMembersAsync(ICube cube, ILevel level)
		{
			// Builds members for this level only; above depth 0 the parent level must already be
			// loaded.
			this.BuildMembers(level);
			this.OnLoadMembersCompleted(new AsyncCompletedEventArgs(null, false, level));
		}

		/// <summary>
		/// Loads all members of a specified hierarchy.
		/// </summary>
		/// <param name="cube">The cube into which to load the hierarchy members.</param>
		/// <param name="hierarchy">The hierarchy whose members to load.</param>
		/// <remarks>For more information, see the LoadMembersAsync Method in the .Net 4 help.</remarks>
		public override void LoadMembersAsync(ICube cube, IHierarchy hierarchy)
		{
			// Levels are visited from the top, which satisfies BuildMembers' need for a loaded
			// parent level.
			foreach (ILevel level in hierarchy.Levels)
			{
				this.BuildMembers(level);
			}
			this.OnLoadMembersCompleted(new AsyncCompletedEventArgs(null, false, hierarchy));
		}

		/// <summary>
		/// Builds or patches the pivot result under the metadata lock. Without change info it
		/// aggregates every non-excluded row over the given axes; with
		/// FlatDataModelProviderSourceChangedInfo it starts from rawResult and recomputes only the
		/// tuples touched by deleted or added rows, merging them back. Empty rows and columns are
		/// stripped before returning, and an empty row set gives Result.Empty.
		/// </summary>
		internal IResult BuildResult(MeasureListLocation? measureListLocation, IList<IAreaItemViewModel> measures, IList<IAreaItemViewModel> rows, IList<IAreaItemViewModel> columns, IResultAxis columnAxis, IResultAxis rowAxis, int measureListIndex, SwitchAxisMemberResult switchAxisMemberResult, IResult rawResult, DataProviderSourceChangedInfo dataProviderSourceChangeInfo, bool generateNullValueCells)
		{
			IResult emptyResult;
			lock (this._metadataLocker)
			{
				// A member being switched onto an axis without children has nothing to show.
				if (switchAxisMemberResult != null &&
					!switchAxisMemberResult.TupleMember.HasChildren)
				{
					return Result.Empty;
				}
				
                // Excluded rows take no part in any aggregation; when every row is excluded the
                // result is empty.
                IList<DataRowMetadata> dataObjects = this.DataTableMetadata.DataRows.Where(drm => !drm.IsExcluded).ToList();
				
                if (dataObjects.Count == 0)
				{
					return Result.Empty;
				}

                if (null == dataProviderSourceChangeInfo)
				{
					// Full build over the supplied axes with every active row.
					emptyResult = this.BuildResult(measureListLocation, measures, rows, columns, measureListIndex, columnAxis, rowAxis, dataObjects, generateNullValueCells);
					// During member switching the axis opposite the switched one must have content
					// or the whole result counts as empty: row switching checks the column axis,
					// any other context the row axis.
					if (switchAxisMemberResult != null)
					{
						if (switchAxisMemberResult.ExecutionContext == ExecutionContext.RowAxisMemberSwitching)
						{
							if (!ReferenceEquals(emptyResult.ColumnAxis, ResultAxis.Empty))
							{
							}
							else
							{
								return Result.Empty;
							}
						}
						else
						{
							if (ReferenceEquals(emptyResult.RowAxis, ResultAxis.Empty))
							{
								return Result.Empty;
							}
						}
					}

                    emptyResult = this.RemoveEmptyCells(emptyResult, switchAxisMemberResult);
					return emptyResult;
				}
				else
				{
					// The change info is cast to the flat-data variant, which exposes the deleted
					// and added rows.
					FlatDataModelProviderSourceChangedInfo sourceInfo = (FlatDataModelProviderSourceChangedInfo)dataProviderSourceChangeInfo;
					emptyResult = rawResult;

					// Aggregating only the deleted rows over the current axes shows which tuples
					// they contributed to.
					if (sourceInfo.DeletedData.Length > 0)
					{
						IResult deletedItemsResult = this.BuildPartialResult(measureListLocation, measures, emptyResult.ColumnAxis, emptyResult.RowAxis, sourceInfo.DeletedData, generateNullValueCells);
						// Trimming drops tuples the deleted rows never touched, leaving the
						// affected ones.
						IResult temporaryResult = this.RemoveEmptyCells(deletedItemsResult, switchAxisMemberResult);
						if (!ReferenceEquals(temporaryResult, Result.Empty))
						{
							IResultAxis temporaryColumnAxis = temporaryResult.ColumnAxis;
							IResultAxis temporaryRowAxis = temporaryResult.RowAxis;
							// If either axis kept tuples, the raw result is reduced by
							// TrimResultToValidCells before the affected tuples are recomputed.
							if ((!ReferenceEquals(temporaryRowAxis, ResultAxis.Empty)) | (!ReferenceEquals(temporaryColumnAxis, ResultAxis.Empty)))
							{
								emptyResult = this.TrimResultToValidCells(emptyResult, deletedItemsResult);
							    emptyResult = this.RemoveEmptyCells(emptyResult, switchAxisMemberResult);
							}

							// The affected tuples are recomputed from the rows currently in the
							// table and merged into the result.
							IResult partialResult = this.BuildPartialResult(measureListLocation, measures, temporaryColumnAxis, temporaryRowAxis, dataObjects, generateNullValueCells);
                            emptyResult = this.MergeAndExtendResults(emptyResult, partialResult);
							emptyResult = this.RemoveEmptyCells(emptyResult, switchAxisMemberResult);
                        }
					}

					if (sourceInfo.NewAddedData.Length > 0)
					{
						// A partial result over the full axes with only the added rows finds the
						// tuples the new rows fall into.
						IResult newItemsResult = this.BuildPartialResult(measureListLocation, measures, columnAxis, rowAxis, sourceInfo.NewAddedData, generateNullValueCells);
						newItemsResult = this.RemoveEmptyCells(newItemsResult, switchAxisMemberResult);
						columnAxis = newItemsResult.ColumnAxis;
						rowAxis = newItemsResult.RowAxis;

						// If the new rows touch no row tuple or no column tuple, the result built
						// so far is returned as it is.
						if ((rowAxis.Tuples.Count == 0) || (columnAxis.Tuples.Count == 0))
						{
							return emptyResult;
						}

						// Those tuples are recomputed over all active rows, since a new row
						// changes the whole aggregate of any cell it falls into, not only its own
						// contribution.
						newItemsResult = this.BuildResult(measureListLocation, measures, rows, columns, measureListIndex, columnAxis, rowAxis, dataObjects, generateNullValueCells);
                        emptyResult = this.MergeAndExtendResults(emptyResult, newItemsResult);
                    }

                    // A final pass drops rows and columns the merges left without cells.
                    emptyResult = this.RemoveEmptyCells(emptyResult, switchAxisMemberResult);
					return emptyResult;
				}
			}
		}

		/// <summary>
		/// Builds a same-shaped grid in which a cell of result survives only if both its row and
		/// column tuples occur in deletedItemsResult and its value differs from what the deleted
		/// rows alone produced there, or they produced no cell; every other cell becomes null. A
		/// total of 10 whose deleted rows alone sum to 4 is kept, while a cell equal to its
		/// deleted-only value of 4 is cleared.
		/// </summary>
		private IResult TrimResultToValidCells(IResult result, IResult deletedItemsResult)
		{
			int rowsCount = result.RowAxis.Tuples.Count;
			int columnsCount = result.ColumnAxis.Tuples.Count;
			ICell[,] cells = new ICell[rowsCount, columnsCount];

			for (int rIndex = 0; rIndex < rowsCount; rIndex++)
			{
				ITuple rowTuple = result.RowAxis.Tuples[rIndex];
				int dRIndex = deletedItemsResult.RowAxis.GetTupleIndex(rowTuple);
				if (dRIndex != -1)
				{
					for (int cIndex = 0; cIndex < columnsCount; cIndex++)
					{
						ITuple columnTuple = result.ColumnAxis.Tuples[cIndex];
						int dCIndex = deletedItemsResult.ColumnAxis.GetTupleIndex(columnTuple);
						if (dCIndex != -1)
						{
							ICell cell = result.Cells[rIndex, cIndex];
							if (cell != null)
							{
								ICell deletedCell = deletedItemsResult.Cells[dRIndex, dCIndex];
								if (deletedCell == null ||
									((cell.Value == null && deletedCell.Value != null) ||
									(cell.Value != null && !cell.Value.Equals(deletedCell.Value))))
								{
									cells[rIndex, cIndex] = cell;
								}
							}
						}
					}
				}
			}
			return new Result(result.RowAxis, result.ColumnAxis, cells);
		}

		/// <summary>
		/// Returns positions in DataRows of the non-excluded rows that carry every member of both
		/// tuples, comparing the member ID stored for the member's hierarchy at the member's level
		/// depth. Members without a parent level, such as measures, impose no condition, so two
		/// empty tuples select all active rows.
		/// </summary>
		internal List<int> GetCellItemsIndexes(ITuple rowTuple, ITuple columnTuple)
		{
			List<int> dataIndexes = new List<int>();
			DataRowMetadata[] sourceItems = this.DataTableMetadata.DataRows;
			IList<MemberData> memberData = new List<MemberData>();
			if (rowTuple != Tuple.Empty)
			{
				foreach (IMember rowMember in rowTuple.Members)
				{
					if (rowMember.ParentLevel != null)
					{
						// Hierarchy position in LoadedHierarchies, which indexes each row's
						// DataProperties.
						int index = this.LoadedHierarchies.IndexOf(rowMember.ParentLevel.ParentHierarchy);
						int depth = rowMember.LevelDepth;
						int uniqueId = rowMember.UniqueId;
						MemberData mData = new MemberData { Depth = depth, Index = index, UniqueId = uniqueId };
						memberData.Add(mData);
					}
				}
			}
			if (columnTuple != Tuple.Empty)
			{
				foreach (IMember columnMember in columnTuple.Members)
				{
					if (columnMember.ParentLevel != null)
					{
						int index = this.LoadedHierarchies.IndexOf(columnMember.ParentLevel.ParentHierarchy);
						int depth = columnMember.LevelDepth;
						int uniqueId = columnMember.UniqueId;
						MemberData mData = new MemberData {Depth = depth, Index = index, UniqueId = uniqueId};
						memberData.Add(mData);
					}
				}
			}

			for (int sI = 0; sI < sourceItems.Length; sI++)
			{
				DataRowMetadata rowMetadata = sourceItems[sI];
				if (!rowMetadata.IsExcluded)
				{
					bool isValidForTuple = true;
					foreach (MemberData memberItem in memberData)
					{
						// A row qualifies only when every member matches; the first mismatch ends
						// the check.
						if (rowMetadata.DataProperties[memberItem.Index].MemberIds[memberItem.Depth] != memberItem.UniqueId)
						{
							isValidForTuple = false;
							break;
						}
					}

					if (isValidForTuple)
					{
						dataIndexes.Add(sI);
					}
				}
			}

			return dataIndexes;
		}

		/// <summary>
		/// Creates member.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="uniqueName">The unique name.</param>
		/// <param name="caption">The caption.</param>
		/// <param name="parentUniqueName">Name of the parent unique.</param>
		/// <param name="levelName">Name of the level.</param>
		/// <param name="levelDepth">The level depth.</param>
		/// <param name="parentLevel">The parent level.</param>
		/// <param name="childCount">The child count.</param>
		/// <param name="drilledDown">if set to <c>true</c> [drilled down].</param>
		/// <param name="parentSameAsPrevious">if set to <c>true</c> [parent same as previous].</param>
		/// <param name="isTotal">if set to <c>true</c> [is total].</param>
		/// <returns></returns>
		protected virtual IMember CreateMember(string name, string uniqueName, string caption, string parentUniqueName, string levelName, int levelDepth, ILevel parentLevel,
				int childCount, bool drilledDown, bool parentSameAsPrevious, bool isTotal)
		{
			// Overridable factory used by both level-building paths; callers pass a child count of
			// 0 and link the member to its level and parent themselves.
			IMember member = new global::Synetors.Olap.Data.Base.Member(name, uniqueName, caption, parentUniqueName, levelName, levelDepth, parentLevel,
				childCount, drilledDown, parentSameAsPrevious, isTotal);
			return member;
		}

		#endregion public methods

		#region private methods

		/// <summary>
		/// Combines a full result with a partial one computed for some tuples. Cells for tuples
		/// present in both are written into originalResult's own cell array; tuples only in
		/// partialResult are appended after the original ones. A 2×2 original merged with a partial
		/// holding one known and one new tuple per axis yields 3×3: the new corner comes from the
		/// partial, and original rows get cells in the new column only where the partial has that
		/// row.
		/// </summary>
		private IResult MergeAndExtendResults(IResult originalResult, IResult partialResult)
		{
			if (originalResult == null)
			{
				throw new ArgumentNullException("originalResult");
			}
			if (partialResult == null)
			{
				throw new ArgumentNullException("partialResult");
			}

			IList<ITuple> originalRowTuples = originalResult.RowAxis.Tuples.ToList();
			IList<ITuple> originalColumnTuples = originalResult.ColumnAxis.Tuples.ToList();
			IList<int> addedRowTuples = new List<int>();
			IList<int> addedColumnTuples = new List<int>();
			// First pass over partial rows: unknown row tuples are queued for appending, known
			// ones overwrite matching cells in place.
			for (int rC = 0; rC < partialResult.RowAxis.Tuples.Count; rC++)
			{
				ITuple rowTuple = partialResult.RowAxis.Tuples[rC];
				int oRIndex = originalResult.RowAxis.GetTupleIndex(rowTuple);
				if (oRIndex == -1)
				{
					originalRowTuples.Add(rowTuple);
					addedRowTuples.Add(rC);
				}
				else
				{
					for (int cC = 0; cC < partialResult.ColumnAxis.Tuples.Count; cC++)
					{
						ITuple columnTuple = partialResult.ColumnAxis.Tuples[cC];
						int oCIndex = originalResult.ColumnAxis.GetTupleIndex(columnTuple);
						if (oCIndex > -1)
						{
							originalResult.Cells[oRIndex, oCIndex] = partialResult.Cells[rC, cC];
						}
					}
				}
			}
			// Second pass does the same for columns, so a known row and column pair is written
			// from either side with the same partial value.
			for (int cC = 0; cC < partialResult.ColumnAxis.Tuples.Count; cC++)
			{
				ITuple columnTuple = partialResult.ColumnAxis.Tuples[cC];
				int oCIndex = originalResult.ColumnAxis.GetTupleIndex(columnTuple);
				if (oCIndex == -1)
				{
					originalColumnTuples.Add(columnTuple);
					addedColumnTuples.Add(cC);
				}
				else
				{
					for (int rC = 0; rC < partialResult.RowAxis.Tuples.Count; rC++)
					{
						ITuple rowTuple = partialResult.RowAxis.Tuples[rC];
						int oRIndex = originalResult.RowAxis.GetTupleIndex(rowTuple);
						if (oRIndex > -1)
						{
							originalResult.Cells[oRIndex, oCIndex] = partialResult.Cells[rC, cC];
						}
					}
				}
			}

			// The merged grid keeps original positions at the top left; appended rows and columns
			// follow in partial order.
			ICell[,] cells = new ICell[originalRowTuples.Count, originalColumnTuples.Count];
			for (int rI = 0; rI < originalResult.RowAxis.Tuples.Count; rI++)
			{
				for (int cI = 0; cI < originalResult.ColumnAxis.Tuples.Count; cI++)
				{
					cells[rI, cI] = originalResult.Cells[rI, cI];
				}
			}
			for (int rI = 0; rI < addedRowTuples.Count; rI++)
			{
				int pRI = addedRowTuples[rI];
				int mergedRI = originalResult.RowAxis.Tuples.Count + rI;

				for (int cI = 0; cI < originalResult.ColumnAxis.Tuples.Count; cI++)
				{
					ITuple columnTuple = originalResult.ColumnAxis.Tuples[cI];
					int pCI = partialResult.ColumnAxis.GetTupleIndex(columnTuple);
					if (pCI > -1)
					{
						cells[mergedRI, cI] = partialResult.Cells[pRI, pCI];
					}
				}
			}
			for (int cI = 0; cI < addedColumnTuples.Count; cI++)
			{
				int pCI = addedColumnTuples[cI];
				int mergedCI = originalResult.ColumnAxis.Tuples.Count + cI;
				for (int rI = 0; rI < originalResult.RowAxis.Tuples.Count; rI++)
				{
					ITuple rowTuple = originalResult.RowAxis.Tuples[rI];
					int pRI = partialResult.RowAxis.GetTupleIndex(rowTuple);
					if (pRI > -1)
					{
						cells[rI, mergedCI] = partialResult.Cells[pRI, pCI];
					}
				}
			}
			for (int rI = 0; rI < addedRowTuples.Count; rI++)
			{
				int pRI = addedRowTuples[rI];
				int mergedRI = originalResult.RowAxis.Tuples.Count + rI;
				for (int cI = 0; cI < addedColumnTuples.Count; cI++)
				{
					int pCI = addedColumnTuples[cI];
					int mergedCI = originalResult.ColumnAxis.Tuples.Count + cI;
					cells[mergedRI, mergedCI] = partialResult.Cells[pRI, pCI];
				}
			}

			// When an axis holds Tuple.Empty next to real tuples, that row or column is blanked;
			// an axis consisting only of the empty tuple keeps its cells.
			ITuple emptyTuple = Tuple.Empty;
			int lastColumnIndex = -1;
			if ((originalColumnTuples.Count > 1) && originalColumnTuples.Contains(emptyTuple))
			{
				lastColumnIndex = originalColumnTuples.IndexOf(emptyTuple);
			}
			int lastRowIndex = -1;
			if ((originalRowTuples.Count > 1) && originalRowTuples.Contains(emptyTuple))
			{
				lastRowIndex = originalRowTuples.IndexOf(emptyTuple);
			}

			for (int rI = 0; rI < originalRowTuples.Count; rI++)
			{
				for (int cI = 0; cI < originalColumnTuples.Count; cI++)
				{
					if (rI == lastRowIndex ||
						cI == lastColumnIndex)
					{
						cells[rI, cI] = null;
					}
				}
			}

			IResultAxis mergedRowAxis = new ResultAxis(originalRowTuples);
			IResultAxis mergedColumnAxis = new ResultAxis(originalColumnTuples);
			return new Result(mergedRowAxis, mergedColumnAxis, cells);
		}

		/// <summary>
		/// Drops rows with no non-null cell, then columns with no non-null cell among the kept
		/// rows, and rebuilds the grid from the surviving indexes. An axis of the single
		/// Tuple.Empty is kept, and an axis that ends up empty or holding only Tuple.Empty becomes
		/// ResultAxis.Empty. During member switching the switched axis stays whole: column
		/// switching keeps every column, row switching every row.
		/// </summary>
		private IResult RemoveEmptyCells(IResult result, SwitchAxisMemberResult switchAxisMemberResult)
		{
			List<int> newRowIndexes = new List<int>();
			List<int> newColumnIndexes = new List<int>();
			int rowsCount = result.RowAxis.Tuples.Count;
			int columnsCount = result.ColumnAxis.Tuples.Count;
			ICell[,] cells = result.Cells;
			IList<ITuple> rowTuples = new List<ITuple>();
			IList<ITuple> columnTuples = new List<ITuple>();

			// Preloads the full index list of the axis that must survive unchanged.
			if (switchAxisMemberResult != null)
			{
				if (switchAxisMemberResult.ExecutionContext == ExecutionContext.ColumnAxisMemberSwitching)
				{
					for (int cIndex = 0; cIndex < columnsCount; cIndex++)
					{
						newColumnIndexes.Add(cIndex);
						columnTuples.Add(result.ColumnAxis.Tuples[cIndex]);
					}
				}
				else
				{
					for (int rIndex = 0; rIndex < rowsCount; rIndex++)
					{
						newRowIndexes.Add(rIndex);
						rowTuples.Add(result.RowAxis.Tuples[rIndex]);
					}
				}
			}

			if (switchAxisMemberResult == null ||
				switchAxisMemberResult.ExecutionContext != ExecutionContext.RowAxisMemberSwitching)
			{
				// A single empty tuple stands for no members on this axis and is kept so the other
				// axis' cells stay addressable.
				if ((rowsCount == 1) && (result.RowAxis.Tuples[0] == Tuple.Empty))
				{
					newRowIndexes.Add(0);
					rowTuples.Add(result.RowAxis.Tuples[0]);
				}
				else
				{
					for (int rIndex = 0; rIndex < rowsCount; rIndex++)
					{
						bool rowContainsCells = false;
						for (int cIndex = 0; cIndex < columnsCount; cIndex++)
						{
							if (cells[rIndex, cIndex] != null)
							{
								rowContainsCells = true;
								break;
							}
						}
						if (rowContainsCells)
						{
							newRowIndexes.Add(rIndex);
							rowTuples.Add(result.RowAxis.Tuples[rIndex]);
						}
					}
				}
			}


			if (switchAxisMemberResult == null ||
				switchAxisMemberResult.ExecutionContext != ExecutionContext.ColumnAxisMemberSwitching)
			{
				if ((columnsCount == 1) && (result.ColumnAxis.Tuples[0] == Tuple.Empty))
				{
					newColumnIndexes.Add(0);
					columnTuples.Add(result.ColumnAxis.Tuples[0]);
				}
				else
				{
					for (int cIndex = 0; cIndex < columnsCount; cIndex++)
					{
						bool columnContainsCells = false;
						// Columns are judged only against rows that survived, so a column whose
						// cells sat only in dropped rows is removed too.
						for (int nrIndex = 0; nrIndex < newRowIndexes.Count; nrIndex++)
						{
							int rIndex = newRowIndexes[nrIndex];
							if (cells[rIndex, cIndex] != null)
							{
								columnContainsCells = true;
								break;
							}
						}
						if (columnContainsCells)
						{
							newColumnIndexes.Add(cIndex);
							columnTuples.Add(result.ColumnAxis.Tuples[cIndex]);
						}
					}
				}
			}

			IResultAxis newRowTuples;
			if ((rowTuples.Count == 0) || ((rowTuples.Count == 1) && (rowTuples[0] == Tuple.Empty)))
			{
				newRowTuples = ResultAxis.Empty;
			}
			else
			{
				newRowTuples = new ResultAxis(rowTuples);
			}

			IResultAxis newColumnTuples;
			if ((columnTuples.Count == 0) || ((columnTuples.Count == 1) && (columnTuples[0] == Tuple.Empty)))
			{
				newColumnTuples = ResultAxis.Empty;
			}
			else
			{
				newColumnTuples = new ResultAxis(columnTuples);
			}
			// Sized from the final axes; cells are copied from the old positions recorded in the
			// index lists.
			ICell[,] newCells = new ICell[newRowTuples.Tuples.Count, newColumnTuples.Tuples.Count];
			for (int nrIndex = 0; nrIndex < newRowIndexes.Count; nrIndex++)
			{
				for (int ncIndex = 0; ncIndex < newColumnIndexes.Count; ncIndex++)
				{
					int rIndex = newRowIndexes[nrIndex];
					int cIndex = newColumnIndexes[ncIndex];
					newCells[nrIndex, ncIndex] = cells[rIndex, cIndex];
				}
			}

			// Both axes empty and no grand-total cell means there is nothing to show.
			if (ReferenceEquals(newColumnTuples, ResultAxis.Empty) &&
				ReferenceEquals(newRowTuples, ResultAxis.Empty) &&
				newCells[0, 0] == null)
			{
				return Result.Empty;
			}

			return new Result(newRowTuples, newColumnTuples, newCells);
		}

		/// <summary>
		/// Among the tuple's members that belong to a level, finds the one whose relevant row list
		/// is shortest and returns that list with the member's position in the tuple, so filtering
		/// starts from the smallest candidate set. Returns null and -1 when no member has such a
		/// list, as for a tuple holding only a measure. With members of 500 and 40 rows it picks
		/// the second, memberIndex 1.
		/// </summary>
		private IList<DataRowMetadata> GetDataRowsWithMinCount(FlatTuple tuple, out int memberIndex)
		{
			memberIndex = -1;
			IList<DataRowMetadata> dataRowsWithMinCount = null;
			for (int mIndex = 0; mIndex < tuple.Members.Count; mIndex++)
			{
				IMember member = tuple.Members[mIndex];
				if (member.ParentLevel != null)
				{
					IList<DataRowMetadata> memberDataRows = this.GetMemberRelevantDataRows(member.UniqueId);
					if (memberDataRows != null)
					{
						if (dataRowsWithMinCount == null ||
							dataRowsWithMinCount.Count > memberDataRows.Count)
						{
							memberIndex = mIndex;
							dataRowsWithMinCount = memberDataRows;
						}
					}
				}
			}
			return dataRowsWithMinCount;
		}

		/// <summary>
		/// Aggregates one cell per row and column tuple. A single measure applies to every cell;
		/// with several, each tuple on the measure-list axis names its measure, and compound
		/// measures are skipped here and filled by CalculateCompoundMeasures. Aggregation results
		/// are kept in resultsCache, which the compound step reads, and cells are created from them
		/// in a second pass.
		/// </summary>
		private IResult BuildResult(MeasureListLocation? measureListLocation, IList<IAreaItemViewModel> measures, IList<IAreaItemViewModel> rows, IList<IAreaItemViewModel> columns, int measureListIndex, IResultAxis columnAxis, IResultAxis rowAxis, IList<DataRowMetadata> itemsSource, bool generateNullValueCells)
		{
			int rowCount = rowAxis.Tuples.Count;
			int columnCount = columnAxis.Tuples.Count;
			ICell[,] cells = new Cell[rowCount, columnCount];
			IAggregationResult[,] resultsCache = new IAggregationResult[rowCount, columnCount];

			// An axis holding only Tuple.Empty places nothing there; its tuple is not cast to
			// FlatTuple and puts no condition on the rows.
			bool columnAxisIsEmptyTuple = (columnCount == 1 && columnAxis.Tuples[0] == Tuple.Empty);
			bool rowAxisIsEmptyTuple = (rowCount == 1 && rowAxis.Tuples[0] == Tuple.Empty);

			// Placeholder used when no single measure applies; with the measure list on an axis it
			// is replaced per tuple below.
			IAggregateable aggregableMeasure = AggregationHelper.EmptyAggregateable;
			IAggregator aggregator = aggregableMeasure.Aggregator;

			// A lone measure must aggregate on its own, so a missing or compound aggregator is
			// rejected.
			if (measures.Count == 1)
			{
				aggregableMeasure = ((IMeasureViewModel)measures[0]).Measure as IAggregateable;

				if (aggregableMeasure == null)
				{
					throw new InvalidOperationException();
				}

				aggregator = aggregableMeasure.Aggregator;
				if (aggregator == null)
				{
					throw new InvalidOperationException();
				}

				if (aggregableMeasure.Aggregator is ICompoundAggregator)
				{
					throw new InvalidOperationException(SR.GetString("SingleCompoundAggregatorFound"));
				}
			}

			for (int cTupleIndex = 0; cTupleIndex < columnCount; cTupleIndex++)
			{
				FlatTuple columnTuple = null;
				IList<IMember> columnMembers = new List<IMember>();
				IList<DataRowMetadata> columnDataObjects = null;
				int columnMemberIndex = -1;

				if (!columnAxisIsEmptyTuple)
				{
					columnTuple = (FlatTuple) columnAxis.Tuples[cTupleIndex];
					// With measures on columns, each column tuple names its measure; compound ones
					// leave their column uncomputed.
					if (measureListLocation == MeasureListLocation.Columns)
					{
						aggregableMeasure = columnTuple.Measure;
						if (aggregableMeasure.Aggregator is ICompoundAggregator)
						{
							continue;
						}
					}

					foreach (IMember columnMember in columnTuple.Members)
					{
						columnMembers.Add(columnMember);
					}

					// Shortest member row list of the column tuple, reused as the start for every
					// row tuple below.
					columnDataObjects = this.GetDataRowsWithMinCount(columnTuple, out columnMemberIndex);
				}

				for (int rTupleIndex = 0; rTupleIndex < rowCount; rTupleIndex++)
				{
					// Starts from the column's candidate rows and member index, narrowed further
					// when the row tuple offers a shorter list.
					IList<DataRowMetadata> rowDataObjects = columnDataObjects;
					int minRowMemberIndex = columnMemberIndex;
					FlatTuple rowTuple = null;
					IList<IMember> rowMembers = new List<IMember>();
					if (!rowAxisIsEmptyTuple)
					{
						rowTuple = (FlatTuple) rowAxis.Tuples[rTupleIndex];
						if (measureListLocation == MeasureListLocation.Rows)
						{
							aggregableMeasure = rowTuple.Measure;
							if (aggregableMeasure.Aggregator is ICompoundAggregator)
							{
								continue;
							}
						}

						foreach (IMember rowMember in rowTuple.Members)
						{
							rowMembers.Add(rowMember);
						}

						if (rowDataObjects == null)
						{
							rowDataObjects = this.GetDataRowsWithMinCount(rowTuple, out minRowMemberIndex);
							if (minRowMemberIndex > -1)
							{
								// The index is shifted past the column members because the
								// combined list below puts column members first: a row member at
								// position 0 with two column members becomes index 2.
								minRowMemberIndex = columnMembers.Count + minRowMemberIndex;
							}
						}
						else
						{
							int newMinRowMemberIndex = -1;
							IList<DataRowMetadata> newRowDataObjects = this.GetDataRowsWithMinCount(rowTuple, out newMinRowMemberIndex);

							// The row's list replaces the column's only when it is strictly
							// shorter.
							if (newMinRowMemberIndex > -1 &&
								rowDataObjects.Count > newRowDataObjects.Count)
							{
								rowDataObjects = newRowDataObjects;
								minRowMemberIndex = columnMembers.Count + newMinRowMemberIndex;
							}

						}
					}

					// No member narrowed the rows, so every active row is a candidate.
					if (rowDataObjects == null)
					{
						rowDataObjects = itemsSource;
					}

					// Union keeps column members first and drops a member repeated on both axes.
					IList<IMember> members = columnMembers.Union(rowMembers).ToList();

					IEnumerable<DataRowMetadata> dataRows = rowDataObjects;
					for (int mIndex = 0; mIndex < members.Count; mIndex++)
					{
						IMember memberItem = members[mIndex];
						// The member that supplied the candidate list is skipped because its rows
						// already match; every other member filters by the ID stored for its
						// hierarchy at its level depth, and measures, having no parent level, are
						// ignored.
						if (mIndex != minRowMemberIndex &&
						    memberItem.ParentLevel != null)
						{
							IMember item = memberItem;
							int hierarchyIndex =
								this.GetHierarchyCacheIndex(memberItem.ParentLevel.ParentHierarchy);
							// The per-iteration copy binds each deferred filter to its own member.
							dataRows = dataRows.Where(drm => drm.DataProperties[hierarchyIndex].MemberIds[item.LevelDepth] == item.UniqueId);
						}
					}

					// Materialising runs all filters; a cell whose tuples match no row gets no
					// aggregation result and stays null.
					IList<DataRowMetadata> dataObjects = dataRows.ToList();

				    if (dataObjects.Count > 0)
				    {
                        IAggregationResult aggregationResult = aggregableMeasure.Aggregator.Evaluate(null, aggregableMeasure, dataObjects);
                        resultsCache[rTupleIndex, cTupleIndex] = aggregationResult;
				    }
				}
			}

			// Cast to FlatMeasure for its DisplayFormat; with the measure list on an axis, the
			// tuple's measure is used instead.
			FlatMeasure measure = measures.Count == 1 ? (FlatMeasure)((IMeasureViewModel)measures[0]).Measure : null;
			for (int rTupleIndex = 0; rTupleIndex < rowAxis.Tuples.Count; rTupleIndex++)
			{
				if (!rowAxisIsEmptyTuple)
				{
					if (measureListLocation == MeasureListLocation.Rows)
					{
						FlatTuple rowTuple = (FlatTuple)rowAxis.Tuples[rTupleIndex];
						measure = rowTuple.Measure;
					}
				}

				for (int cTupleIndex = 0; cTupleIndex < columnAxis.Tuples.Count; cTupleIndex++)
				{
					IAggregationResult aggregationResult = resultsCache[rTupleIndex, cTupleIndex];
					if (aggregationResult != null)
					{
					    // A null aggregate produces a cell only when generateNullValueCells asks
					    // for it.
					    if (generateNullValueCells || aggregationResult.Value != null)
					    {
					        // The empty aggregation result maps to the shared empty cell rather
					        // than a formatted value.
					        if (aggregationResult is EmptyAggregationResult)
					        {
					            cells[rTupleIndex, cTupleIndex] = Cell.Empty;
					        }
					        else
					        {
					            // the result tuple will not have members on the MeasureListLocation
					            if (!columnAxisIsEmptyTuple)
					            {
					                if (measureListLocation == MeasureListLocation.Columns)
					                {
					                    FlatTuple columnTuple = (FlatTuple)columnAxis.Tuples[cTupleIndex];
					                    measure = columnTuple.Measure;
					                }
					            }

					            // Cells carry the measure's display format, or an empty one when
					            // no measure is known.
					            string format = measure != null ? measure.DisplayFormat : String.Empty;
					            cells[rTupleIndex, cTupleIndex] = new Cell(aggregationResult.Value, null, format);
					        }
					    }
					}
				}
			}

			// Compound measures can only sit on the measure-list axis, and their parts are looked
			// up on that same axis.
			if (measureListLocation != null)
			{
                IList<ITuple> tuplesWithMeasure = null;
                if (measureListLocation == MeasureListLocation.Rows)
                {
                    tuplesWithMeasure = rowAxis.Tuples;
                }
                else
                {
                    tuplesWithMeasure = columnAxis.Tuples;
                }
                this.CalculateCompoundMeasures(rowAxis, columnAxis, rows, columns, measures, measureListLocation.Value, measureListIndex, tuplesWithMeasure, resultsCache,
                                               cells);
			}

			return new Result(rowAxis, columnAxis, cells);
		}



		/// <summary>
		/// Same aggregation as the full build, but over a supplied row set, such as the rows just
		/// added or deleted. Every tuple member with a parent level filters the rows directly,
		/// without the shortest-list shortcut, and compound measures get no separate pass.
		/// </summary>
		private IResult BuildPartialResult(MeasureListLocation? measureListLocation, IList<IAreaItemViewModel> measures, IResultAxis columnAxis, IResultAxis rowAxis, IList<DataRowMetadata> dataObjects, bool generateNullValueCells)
		{
			int partialCount = rowAxis.Tuples.Count;
			int columnCount = columnAxis.Tuples.Count;
            // Excluded rows are removed here because callers pass raw row lists.
            dataObjects = dataObjects.Where(drm => !drm.IsExcluded).ToList();
			ICell[,] cells = new Cell[partialCount, columnCount];
			IAggregationResult[,] resultsCache = new IAggregationResult[partialCount, columnCount];

			bool columnAxisIsEmptyTuple = (columnCount == 1 && columnAxis.Tuples[0] == Tuple.Empty);
			bool rowAxisIsEmptyTuple = (partialCount == 1 && rowAxis.Tuples[0] == Tuple.Empty);

			IAggregateable aggregableMeasure = AggregationHelper.EmptyAggregateable;
			IAggregator aggregator = aggregableMeasure.Aggregator;

			if (measures.Count == 1)
			{
				aggregableMeasure = ((IMeasureViewModel) measures[0]).Measure as IAggregateable;

				if (aggregableMeasure == null)
				{
					throw new InvalidOperationException();
				}

				aggregator = aggregableMeasure.Aggregator;
				if (aggregator == null)
				{
					throw new InvalidOperationException();
				}

				if (aggregableMeasure.Aggregator is ICompoundAggregator)
				{
					throw new InvalidOperationException(SR.GetString("SingleCompoundAggregatorFound"));
				}
			}

			for (int cTupleIndex = 0; cTupleIndex < columnCount; cTupleIndex++)
			{
				FlatTuple columnTuple = null;
				IList<IMember> columnMembers = new List<IMember>();

				if (!columnAxisIsEmptyTuple)
				{
					columnTuple = (FlatTuple)columnAxis.Tuples[cTupleIndex];
					if (measureListLocation == MeasureListLocation.Columns)
					{
						aggregableMeasure = columnTuple.Measure;
					}

					foreach (IMember columnMember in columnTuple.Members)
					{
						if (columnMember.ParentLevel != null)
						{
							columnMembers.Add(columnMember);
						}
					}
				}

				for (int rTupleIndex = 0; rTupleIndex < partialCount; rTupleIndex++)
				{
					FlatTuple rowTuple = null;
					IList<IMember> rowMembers = new List<IMember>();
					if (!rowAxisIsEmptyTuple)
					{
						rowTuple = (FlatTuple)rowAxis.Tuples[rTupleIndex];
						if (measureListLocation == MeasureListLocation.Rows)
						{
							aggregableMeasure = rowTuple.Measure;
						}

						foreach (IMember rowMember in rowTuple.Members)
						{
							if (rowMember.ParentLevel != null)
							{
								rowMembers.Add(rowMember);
							}
						}
					}

					IEnumerable<IMember> members = columnMembers.Union(rowMembers);

					IEnumerable<DataRowMetadata> dataRows = dataObjects;
					foreach (IMember memberItem in members)
					{
						IMember item = memberItem;
						int hierarchyIndex = this.GetHierarchyCacheIndex(memberItem.ParentLevel.ParentHierarchy);
                        dataRows = dataRows.Where(drm =>
                            drm.DataProperties[hierarchyIndex].MemberIds[item.LevelDepth] == item.UniqueId
                        );
					}

					if (dataRows != null)
					{
						IList<DataRowMetadata> dataRowsList = dataRows.ToList();
						if (dataRowsList.Count > 0)
						{
						    IAggregationResult aggregationResult = aggregableMeasure.Aggregator.Evaluate(null, aggregableMeasure, dataRowsList);
							resultsCache[rTupleIndex, cTupleIndex] = aggregationResult;
						}						 
					}
				}
			}

			FlatMeasure measure = measures.Count == 1 ? (FlatMeasure)((IMeasureViewModel) measures[0]).Measure : null;
			for (int rTupleIndex = 0; rTupleIndex < partialCount; rTupleIndex++)
			{
				if (!rowAxisIsEmptyTuple)
				{
					if (measureListLocation == MeasureListLocation.Rows)
					{
						FlatTuple rowTuple = (FlatTuple) rowAxis.Tuples[rTupleIndex];
						measure = rowTuple.Measure;
					}
				}

				for (int cTupleIndex = 0; cTupleIndex < columnCount; cTupleIndex++)
				{
					IAggregationResult aggregationResult = resultsCache[rTupleIndex, cTupleIndex];
					if (aggregationResult != null)
					{
					    if (generateNullValueCells || aggregationResult.Value != null)
					    {
					        if (aggregationResult is EmptyAggregationResult)
					        {
					            cells[rTupleIndex, cTupleIndex] = Cell.Empty;
					        }
					        else
					        {
					            // the result tuple will not have members on the MeasureListLocation
					            if (!columnAxisIsEmptyTuple)
					            {
					                if (measureListLocation == MeasureListLocation.Columns)
					                {
					                    FlatTuple columnTuple = (FlatTuple)columnAxis.Tuples[cTupleIndex];
					                    measure = columnTuple.Measure;
					                }
					            }

					            string format = measure != null ? measure.DisplayFormat : String.Empty;
					            cells[rTupleIndex, cTupleIndex] = new Cell(aggregationResult.Value, null, format);
					        }
					    }
					}
				}
			}
			return new Result(rowAxis, columnAxis, cells);
		}

		/// <summary>
		/// Fills cells of compound measures on the measure-list axis. For each compound tuple it
		/// finds, per part aggregator, the tuple on that axis whose aggregator has the same type
		/// and Identity and whose members before measureListIndex equal the compound tuple's; a
		/// part count mismatch throws. Each cell is then evaluated from the parts' values in that
		/// cell plus a total per part: the part's value at the matching total tuple on the other
		/// axis, or, when that axis has no total tuples, the part aggregated across it.
		/// </summary>
		private void CalculateCompoundMeasures(IResultAxis rowAxis, IResultAxis columnAxis, IList<IAreaItemViewModel> rows,
			IList<IAreaItemViewModel> columns, IList<IAreaItemViewModel> measures, MeasureListLocation measureListLocation,
			int measureListIndex, IList<ITuple> tuplesWithMeasure,
			IAggregationResult[,] resultsCache, ICell[,] cells)
		{
			if (measures.Count < 1)
			{
				return;
			}

			int rowCount = rowAxis.Tuples.Count;
			int columnCount = columnAxis.Tuples.Count;
			IList<int> compoundMeasureIndexes = new List<int>();
			// Collects positions of tuples whose measure is compound; without any, nothing else is
			// done.
			for (int tIndex = 0; tIndex < tuplesWithMeasure.Count; tIndex++)
			{
				IAggregateable measure = ((FlatTuple)tuplesWithMeasure[tIndex]).Measure;
				if (measure != null &&
					measure.Aggregator is ICompoundAggregator)
				{
					compoundMeasureIndexes.Add(tIndex);
				}
			}

			if (compoundMeasureIndexes.Count == 0)
			{
				return;
			}

			IDictionary<int, int[]> compoundMeasures = new Dictionary<int, int[]>();
			foreach (int compoundIndex in compoundMeasureIndexes)
			{
				IAggregateable measure = ((FlatTuple)tuplesWithMeasure[compoundIndex]).Measure;
				ITuple compoundTuple = tuplesWithMeasure[compoundIndex];
				ICompoundAggregator aggregator = (ICompoundAggregator)measure.Aggregator;
				IList<int> partIndexes = new List<int>();
				
				foreach (IAggregator part in aggregator.Parts)
				{
					for (int tIndex = 0; tIndex < tuplesWithMeasure.Count; tIndex++)
					{
						bool partFound = true;
						IAggregateable partMeasure = ((FlatTuple)tuplesWithMeasure[tIndex]).Measure;
						IAggregator aggr = partMeasure.Aggregator;
						if (aggr != null && aggr.GetType() == part.GetType() &&
							aggr.Identity == part.Identity)
						{
							ITuple tuple = tuplesWithMeasure[tIndex];
							// Members before the measure-list position give the tuple's context,
							// and parts must share it with the compound tuple.
							for (int mIndex = 0; mIndex < measureListIndex; mIndex++)
							{
								if (tuple.Members[mIndex].UniqueId !=
									compoundTuple.Members[mIndex].UniqueId)
								{
									partFound = false;
									break;
								}
							}

							if (partFound)
							{
								partIndexes.Add(tIndex);
							}
						}
					}
				}
				if (partIndexes.Count != aggregator.Parts.Count)
				{
					throw new InvalidOperationException();
				}
				compoundMeasures.Add(compoundIndex, partIndexes.ToArray());
			}

			// Totals are looked up on the axis opposite the measure list.
			IList<ITuple> totalLookupTuples = columnAxis.Tuples;
			int totalLookupMembersCount = columns.Count;
			if (measureListLocation == MeasureListLocation.Columns)
			{
				totalLookupTuples = rowAxis.Tuples;
				totalLookupMembersCount = rows.Count;
			}
			// Tuples on that axis with a member that has children act as totals.
			IList<ITuple> totalTuples = this.GetListOfTotalTuples(totalLookupTuples, totalLookupMembersCount);

			foreach (KeyValuePair<int, int[]> compoundMeasurePair in compoundMeasures)
			{
				FlatMeasure measure = ((FlatTuple)tuplesWithMeasure[compoundMeasurePair.Key]).Measure;
				ICompoundAggregator aggregator = (ICompoundAggregator)measure.Aggregator;

				int[] partsIndexes = compoundMeasurePair.Value;
				IDictionary<int, IAggregationResult> totals = new Dictionary<int, IAggregationResult>();

				if (measureListLocation == MeasureListLocation.Columns)
				{
					// Measure list on columns: each row is evaluated, walking from the last row
					// up.
					for (int rIndex = rowCount - 1; rIndex >= 0; rIndex--)
					{
						IList<IAggregationResult> compoundParts = new List<IAggregationResult>(partsIndexes.Length);
						IList<IAggregationResult> partTotals = new List<IAggregationResult>(partsIndexes.Length);
						for (int pIndex = 0; pIndex < partsIndexes.Length; pIndex++)
						{
							int partIndex = partsIndexes[pIndex];
							IAggregationResult partAirregationResult = resultsCache[rIndex, partIndex];
							compoundParts.Add(partAirregationResult);

							// No total tuples on the other axis, so the part's total is built by
							// feeding every row's value into the part aggregator, once per part
							// and then cached.
							if (totalTuples.Count == 0)
							{
								IAggregationResult total;
								if (!totals.TryGetValue(partIndex, out total))
								{
									IAggregateable partMeasure = ((FlatTuple)tuplesWithMeasure[partIndex]).Measure;
									IAggregator partAggregator = partMeasure.Aggregator;
									// Walks the grid's first dimension, the rows, for this part's
									// column.
									for (int cIndex = 0; cIndex < cells.GetLength(0); cIndex++)
									{
										object partResultValue = null;

                                        IAggregationResult partResult = resultsCache[cIndex, partIndex];
										if (partResult != null)
										{
											partResultValue = partResult.Value;
											total = partAggregator.Evaluate(total, partResultValue);
										}
									}

									totals.Add(partIndex, total);
								}

								partTotals.Add(total);
							}
							else
							{
								// Otherwise the part's value at this row's total tuple is the
								// total; a missing aggregate adds null in its place.
								ITuple totalTuple = this.FindTotalTupleOfTuple(rowAxis.Tuples[rIndex], totalTuples, rows.Count);
								int index = rowAxis.Tuples.IndexOf(totalTuple);

								IAggregationResult result = resultsCache[index, partIndex];
								if (result != null)
								{
									partTotals.Add(result);
								}
								else
								{
									partTotals.Add(null);
								}
							}
						}
						// The compound aggregator receives the totals and this cell's part results
						// in the same part order.
						IAggregationResult compoundResult = aggregator.Evaluate(partTotals, compoundParts);
						cells[rIndex, compoundMeasurePair.Key] = new Cell(compoundResult.Value, null, measure.DisplayFormat);
					}
				}
				// Measure list on rows: the mirror case, evaluated per column with totals taken
				// from the column axis.
				if (measureListLocation == MeasureListLocation.Rows)
				{
					for (int cIndex = columnCount - 1; cIndex >= 0; cIndex--)
					{
						IList<IAggregationResult> compoundParts = new List<IAggregationResult>(partsIndexes.Length);
						IList<IAggregationResult> partTotals = new List<IAggregationResult>(partsIndexes.Length);
						for (int pIndex = 0; pIndex < partsIndexes.Length; pIndex++)
						{
							int partIndex = partsIndexes[pIndex];
                            
							IAggregationResult partResult = resultsCache[partIndex, cIndex];
							compoundParts.Add(partResult);

							if (totalTuples.Count == 0)
							{
								IAggregationResult total;
								if (!totals.TryGetValue(partIndex, out total))
								{
									IAggregateable partMeasure = ((FlatTuple)tuplesWithMeasure[partIndex]).Measure;
									IAggregator partAggregator = partMeasure.Aggregator;
									// Walks the grid's second dimension, the columns, for this
									// part's row.
									for (int rIndex = 0; rIndex < cells.GetLength(1); rIndex++)
									{
										object partResultValue = null;
                                        
										IAggregationResult aggregationResult = resultsCache[partIndex, rIndex];
										if (aggregationResult != null)
										{
											partResultValue = aggregationResult.Value;
											total = partAggregator.Evaluate(total, partResultValue);
										}
									}

									totals.Add(partIndex, total);
								}

								partTotals.Add(total);
							}
							else
							{
								ITuple totalTuple = this.FindTotalTupleOfTuple(columnAxis.Tuples[cIndex], totalTuples, columns.Count);
								int index = columnAxis.Tuples.IndexOf(totalTuple);

								IAggregationResult result = resultsCache[partIndex, index];
								if (result != null)
								{
									partTotals.Add(result);
								}
								else
								{
									partTotals.Add(null);
								}
							}
						}
						IAggregationResult compoundResult = aggregator.Evaluate(partTotals, compoundParts);
						cells[compoundMeasurePair.Key, cIndex] = new Cell(compoundResult.Value, null, measure.DisplayFormat);
					}

				}
			}
		}

		/// <summary>
		/// Returns the tuples on the lookup axis that have a member with children among their first
		/// lookupMembersCount members; an axis of the single Tuple.Empty returns that tuple, so
		/// totals are then looked up at the empty tuple.
		/// </summary>
		private IList<ITuple> GetListOfTotalTuples(IList<ITuple> lookupTuplesList, int lookupMembersCount)
		{
			IList<ITuple> totalTuples = new List<ITuple>();

			if (lookupTuplesList.Count == 1 && lookupTuplesList[0] == Tuple.Empty)
			{
				totalTuples.Add(Tuple.Empty);
			}
			else
			{
				for (int index = 0; index < lookupTuplesList.Count; index++)
				{
					ITuple tuple = lookupTuplesList[index];
					for (int memberIndex = 0; memberIndex < lookupMembersCount; memberIndex++)
					{
						if (tuple.Members[memberIndex].ChildCount > 0)
						{
							totalTuples.Add(tuple);
							break;
						}
					}
				}
			}
			return totalTuples;
		}

		/// <summary>
		/// Finds the tuple that totals childTuple: its last considered member must be the parent of
		/// the child's last member, and every earlier member must equal the child's. For (A, x)
		/// with x under p the result is (A, p). When membersCount is 0 or not exactly one tuple
		/// matches, childTuple itself is returned, so the cell acts as its own total.
		/// </summary>
		private ITuple FindTotalTupleOfTuple(ITuple childTuple, IList<ITuple> tuplesList, int membersCount)
		{
			if (membersCount == 0)
			{
				return childTuple;
			}

			membersCount--;
			string name = childTuple.Members[membersCount].ParentUniqueName;

			while (membersCount != -1)
			{
				int membersCountValue = membersCount;
			    // A per-iteration copy of the position keeps the filter bound to it.
			    tuplesList = tuplesList.Where(t => t.Members[membersCountValue].UniqueName == name).ToList();
				membersCount--;
				if (membersCount != -1)
				{
					name = childTuple.Members[membersCount].UniqueName;
				}
			}
			if (tuplesList.Count == 1)
			{
				return tuplesList[0];
			}
			return childTuple;
		}

		/// <summary>
		/// Resolves the measure per tuple by matching the member at measureListIndex to a measure's
		/// unique name; a single measure is returned once for all tuples, and unmatched tuples get
		/// null.
		/// </summary>
		private IMeasure[] GetTupleMeasures(IList<ITuple> tuples, IList<IAreaItemViewModel> measures, int measureListIndex)
		{
			if (measures.Count == 1)
			{
				return new[] { ((IMeasureViewModel)measures[0]).Measure };
			}

			IMeasure[] selectedMeasures = new IMeasure[tuples.Count];

			for (int tIndex = 0; tIndex < tuples.Count; tIndex++)
			{
				ITuple tuple = tuples[tIndex];
				IMeasure selectedMeasure = null;
				if (measures.Count > 1)
				{
					string selectedMeasureUniqueName = tuple.Members[measureListIndex].UniqueName;
					foreach (IMeasureViewModel viewModelItem in measures)
					{
						if (selectedMeasureUniqueName.Equals(viewModelItem.Measure.UniqueName))
						{
							selectedMeasure = viewModelItem.Measure;
							break;
						}
					}
				}
				else
				{
					IMeasureViewModel viewModel = (IMeasureViewModel) measures[0];
					selectedMeasure = viewModel.Measure;
				}

				selectedMeasures[tIndex] = selectedMeasure;
			}

			return selectedMeasures;
		}

		/// <summary>
		/// Called when items has been removed from the ItemsSource.
		/// </summary>
		/// <param name="eventArgs">The <see cref="Synetors.Olap.Data.ItemsSourceChangedEventArgs"/> instance containing the event data.</param>
		private void OnRemoveItemsFromItemsSource(ItemsSourceChangedEventArgs eventArgs)
		{
			// Records removed items as pending Remove entries at their old indexes; Add and Reset
			// carry no removals, and every other action records the items in OldItems.
			int operationIndex = -1;
			int count = 0;

			switch (eventArgs.CollectionChangedEventArgs.Action)
			{
				case NotifyCollectionChangedAction.Add:
				case NotifyCollectionChangedAction.Reset:
					return;
				case NotifyCollectionChangedAction.Replace:
					count = eventArgs.CollectionChangedEventArgs.NewItems.Count;
					operationIndex = eventArgs.CollectionChangedEventArgs.NewStartingIndex;
					break;
				default:
					// Indexes are recorded from the last removed item back, so removing 3 items at
					// index 5 records 7, 6 and 5.
					count = eventArgs.CollectionChangedEventArgs.OldItems.Count;
					operationIndex = eventArgs.CollectionChangedEventArgs.OldStartingIndex + count - 1;  // because The Remove operation starts from the back direction 
					break;
			}
			IList items = eventArgs.CollectionChangedEventArgs.OldItems;
			for (int index = count - 1; index >= 0; index--)
			{
				object item = items[index];
				// An item that is already pending, such as an add not yet applied, has its entry
				// cancelled instead of getting a second one.
				if (_liveChangedData.ContainsKey(item))
				{
					this._liveChangedData.Remove(item);
				}
				else
				{
					ItemChangeInfo itemChanged = new ItemChangeInfo(item, operationIndex, NotifyCollectionChangedAction.Remove);
					this._liveChangedData.Add(item, itemChanged);
				}
				operationIndex--;
			}
		}

		/// <summary>
		/// Called when items has been added to the ItemsSource.
		/// </summary>
		/// <param name="eventArgs">The <see cref="Synetors.Olap.Data.ItemsSourceChangedEventArgs"/> instance containing the event data.</param>
		private void OnAddItemsToItemsSource(ItemsSourceChangedEventArgs eventArgs)
		{
			// Records added items as pending Add entries at consecutive indexes from
			// NewStartingIndex; Remove and Reset add nothing, while Replace and Move count as adds
			// here and as removals in OnRemoveItemsFromItemsSource.
			switch (eventArgs.CollectionChangedEventArgs.Action)
			{
				case NotifyCollectionChangedAction.Remove:
				case NotifyCollectionChangedAction.Reset:
					return;
			}
			int operationIndex = eventArgs.CollectionChangedEventArgs.NewStartingIndex;
			IEnumerable items = eventArgs.CollectionChangedEventArgs.NewItems;
			foreach (object item in items)
			{
				// An item already pending keeps its entry, but the index still advances so later
				// items keep their positions.
				if (!_liveChangedData.ContainsKey(item))
				{
					ItemChangeInfo itemChanged = new ItemChangeInfo(item, operationIndex, NotifyCollectionChangedAction.Add);
					this._liveChangedData.Add(item, itemChanged);
				}
				operationIndex++;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the data manager has been initialized.
		/// </summary>
		protected bool IsDataManagerInitialized
		{
			// True once UpdateDataManager has found an items source and resolved its element type.
			get { return this.DataManager != null && this.DataManager.CachedType != null; }
		}

		/// <summary>
		/// Entry point for items source notifications: collection changes are queued for the
		/// background worker, any other action resets the provider and reloads the schema.
		/// </summary>
		private void ItemsSourceChanged(object sender, ItemsSourceChangedEventArgs e)
		{
			if (e.Action == ItemsSourceChangedAction.CollectionChanged)
			{
				// The first notification for a source without a usable data manager initialises it
				// and loads the schema; only a Reset then goes on to be queued.
				if (!this.IsDataManagerInitialized)
				{
					this.UpdateDataManager();
					if (!this.IsDataManagerInitialized)
					{
						return;
					}
					this.LoadSchemaAsync();
					if (e.CollectionChangedEventArgs.Action != NotifyCollectionChangedAction.Reset)
					{
						return;
					}
				}

				// Changes before the row table exists are ignored, since there is nothing to
				// compare them with.
				if (!this._isDataTableMetadataInitialized)
				{
					return;
				}
				
				// Counts outstanding events; the first one captures the current synchronization
				// context for posting immediate updates.
				Monitor.Enter(_asyncCountLocker);
				this._asyncOpCount++;
				if (this._asyncOperation == null)
				{
					this._asyncOperation = AsyncOperationManager.CreateOperation(this);
				}
				Monitor.Exit(_asyncCountLocker);

			    ItemsSourceChangedEventArgs eventArgs = e;
                // Each event joins the queue; a running worker takes it after finishing its
                // current item.
                this._liveUpdateChangesQueue.Add(eventArgs);

                if (this._liveUpdateWorker == null)
				{
                    // A new worker starts on the event just added, which is then the head of the
                    // queue.
                    this._liveUpdateWorker = new BackgroundWorker();
                    this._liveUpdateWorker.RunWorkerCompleted += this.LiveUpdateWorker_RunWorkerCompleted;
					this._liveUpdateWorker.DoWork += this.LiveUpdateWorker_DoWork;
					this._liveUpdateWorker.RunWorkerAsync(eventArgs);
				}
			}
			else
			{
				{
					// Any other change, such as a new items source, discards the caches and
					// rebuilds from scratch.
					this.ResetDataProvider();
					this.LoadSchemaAsync();
				}
			}
		}

        /// <summary>
        /// FIFO of pending notifications; the head is the one being processed and is removed only
        /// when its run completes.
        /// </summary>
        private List<ItemsSourceChangedEventArgs> _liveUpdateChangesQueue = new List<ItemsSourceChangedEventArgs>();

        void LiveUpdateWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a thread-pool thread; the argument is the queue head.
            var changeArg =(ItemsSourceChangedEventArgs)e.Argument ;
            this.OnUpdateHierarchiesData(changeArg);
        }

        void LiveUpdateWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
             // Runs on the context that started the worker; the finished head is dropped and the
             // next queued event, if any, is run by the same worker.
             this._liveUpdateChangesQueue.RemoveAt(0);
            if (this._liveUpdateChangesQueue.Count > 0 )
            {
                this._liveUpdateWorker.RunWorkerAsync(this._liveUpdateChangesQueue[0]);
            }
            else
            {
                this._liveUpdateWorker = null;
            }
        }

		#region update data methods
		/// <summary>
		/// Runs on the worker thread: turns one notification into pending entries under the
		/// live-update lock, then, when AutoUpdate is on with no timeout, applies them by posting
		/// to the captured context and waiting until that has run. Afterwards the outstanding count
		/// is decreased and the async operation released when it reaches zero.
		/// </summary>
		private void OnUpdateHierarchiesData(ItemsSourceChangedEventArgs args)
		{
			Monitor.Enter(_liveUpdateLocker);
			if (args.CollectionChangedEventArgs.Action == NotifyCollectionChangedAction.Reset)
			{
				this.OnResetItemsSource(args);
			}
			else
			{
				this.OnAddItemsToItemsSource(args);
				this.OnRemoveItemsFromItemsSource(args);
			}
			// HasChanges mirrors whether anything is still pending after opposing adds and removes
			// cancelled out.
			_hasLiveDataUpdateChanges = _liveChangedData.Count > 0;
			if (!_hasLiveDataUpdateChanges)
			{
				// With nothing pending, the shared operation counter restarts at 0.
				ItemChangeInfo.OperationCounter = 0;
			}

			ManualResetEvent waitOperation = new ManualResetEvent(false);
			// A positive UpdateTimeout leaves pending changes to the timer; AutoUpdate off leaves
			// them to an explicit Update.
			if (this.AutoUpdate && this.UpdateTimeout == 0)
			{
				this._asyncOperation.Post((e) =>
				{
					this.UpdateLiveData(false);
					waitOperation.Set();
				}, null);
				// Blocks the worker until the posted update has run, so the next queued event
				// starts from the applied state.
				waitOperation.WaitOne();
			}
			Monitor.Exit(_liveUpdateLocker);
 
			Monitor.Enter(_asyncCountLocker);
			_asyncOpCount--;
			if (_asyncOpCount == 0)
			{
				_asyncOperation = null;
			}
			Monitor.Exit(_asyncCountLocker);
		}


		/// <summary>
		/// Rebuilds the pending set by comparing the source list with the row table: items in the
		/// source but not in the table become Adds at their source index, and rows whose object
		/// left the source become Removes at their row index, scanned from the end.
		/// </summary>
		private void OnResetItemsSource(ItemsSourceChangedEventArgs args)
		{
			_liveChangedData.Clear();
			ICollectionView asICollectionView = args.ItemsSource as ICollectionView;
			IList asList = args.ItemsSource;

			if (asICollectionView != null || asList != null)
			{
				for (int i = 0; i < args.ItemsSource.Count; i++)
				{
					object item = args.ItemsSource[i];
					if (!this._liveChangedData.ContainsKey(item) && !this.DataTableMetadata.Contains(item))
					{
						ItemChangeInfo itemChanged = new ItemChangeInfo(item, i, NotifyCollectionChangedAction.Add);
						this._liveChangedData.Add(item, itemChanged);
					}
				}

				for (int i = DataTableMetadata.RowsCount -1; i >= 0; i--)
				{
					DataRowMetadata drm = this.DataTableMetadata.DataRows[i];
					object item = drm.DataObject;
					if (!args.ItemsSource.Contains(item))
					{
						if (_liveChangedData.ContainsKey(item))
						{
							this._liveChangedData.Remove(item);
						}
						else
						{
							ItemChangeInfo itemChanged = new ItemChangeInfo(item, i, NotifyCollectionChangedAction.Remove);
							this._liveChangedData.Add(item, itemChanged);
						}
					}
				}
			}
		}
		#region ItemChangeInfo nested class

		/// <summary>
		/// One pending change: the object, its index in the source or row table, and whether it is
		/// added or removed.
		/// </summary>
		private class ItemChangeInfo
		{
			/// <summary>
			/// Static, so it is shared by every provider instance; it numbers changes in creation
			/// order and is reset when a provider has nothing pending.
			/// </summary>
			public static int OperationCounter { get; set; }
			/// <summary>
			/// Initializes a new instance of the <see cref="ItemChangeInfo"/> class.
			/// </summary>
			public ItemChangeInfo(object dataObject, int index, NotifyCollectionChangedAction action)
			{
				// Pre-increment makes the first change number 1.
				int cnt = ++OperationCounter;
                this.OperationIndex = cnt;
				this.DataObject = dataObject;
				this.Index = index;
				this.Action = action;
			}
			/// <summary>
			/// Gets or sets the data object.
			/// </summary>
			/// <value>The data.</value>
			public object DataObject { get; set; }

			/// <summary>
			/// Gets or sets the action.
			/// </summary>
			/// <value>The action.</value>
			public NotifyCollectionChangedAction Action { get; set; }
			/// <summary>
			/// Gets or sets the index.
			/// </summary>
			/// <value>The index.</value>
			public int Index { get; set; }

			public int OperationIndex { get; set; }
		}
		#endregion

		#region MemberData nested struct

		/// <summary>
		/// A tuple member reduced to the three values needed to test a row: hierarchy position,
		/// level depth and member ID.
		/// </summary>
		private struct MemberData
		{
			public int Index { get; set; }

			public int Depth { get; set; }

			public int UniqueId { get; set; }
		}
		#endregion
		#endregion update data methods

		/// <summary>
		/// Creates one DataRowMetadata per record in source order, so a row's index equals the
		/// record's index in the data manager; done under the metadata lock.
		/// </summary>
		private void InitializeMetadataTable()
		{
			Monitor.Enter(_metadataLocker);
			this.DataTableMetadata = new DataTableMetadata(this.DataManager.TotalRecordCount);

			int count = this.DataManager.TotalRecordCount;
			for (int index = 0; index < count; index++)
			{
				object record = this.DataManager.GetRecord(index);
				DataRowMetadata dataRow = new DataRowMetadata
				                          	{
				                          		DataObject = record
				                          	};
				this.DataTableMetadata.AddRowMetadata(dataRow);
			}
            this._isDataTableMetadataInitialized = true;
			Monitor.Exit(_metadataLocker);
		}
		#endregion private methods

		#region build methods
		/// <summary>
		/// Names the cube after the element type's short name, with a caption from the first
		/// matching cube settings entry; that entry is kept in _cubeMetadata for later metadata
		/// resolution.
		/// </summary>
		private ICube BuildCube()
		{
			string cubeName = this.DataManager.CachedType.Name;
			string cubeFullName = this.DataManager.CachedType.FullName;
			string cubeDescription = String.Format("This cube is created over data items with type of {0}.", cubeFullName);

			string cubeCaption = cubeName;
			this._cubeMetadata = null;

			// Matching uses the full type name, so settings for a type with the same short name in
			// another namespace do not apply.
			for (int csIndex = 0; csIndex < this.CubesSettings.Count; csIndex++)
			{
				CubeMetadata cubeSettings = this._cubesSettings[csIndex];
				if (cubeSettings.DataTypeFullName == cubeFullName)
				{
					this._cubeMetadata = cubeSettings;
					cubeCaption = cubeSettings.DisplayName;
					break;
				}
			}

			if (this._cubeMetadata != null)
			{
				cubeCaption = this._cubeMetadata.DisplayName;
			}

			ICube cube = new Cube(cubeName, String.Empty, cubeCaption, cubeDescription);

			return cube;
		}

		/// <summary>
		/// Fills only the empty GroupName, DisplayName and DisplayFormat of target from source, so
		/// values set in cube settings win over attribute-derived ones; target is changed in place.
		/// </summary>
		private void OverrideMetadata(DimensionMetadata source, DimensionMetadata target)
		{
			if (String.IsNullOrEmpty(target.GroupName))
			{
				target.GroupName = source.GroupName;
			}

			if (String.IsNullOrEmpty(target.DisplayName))
			{
				target.DisplayName = source.DisplayName;
			}

			if (String.IsNullOrEmpty(target.DisplayName))
			{
				target.DisplayName = source.DisplayName;
			}

			if (String.IsNullOrEmpty(target.DisplayFormat))
			{
				target.DisplayFormat = source.DisplayFormat;
			}
		}

		/// <summary>
		/// Produces the descriptions the build methods iterate. One entry per property is derived
		/// from attributes, then DimensionsGenerationMode shapes the list: Property swaps in a
		/// matching cube setting per property; Mixed and Metadata with cube settings keep every
		/// setting tied to a property plus settings without a source property, Mixed also keeping
		/// uncovered properties; Metadata without cube settings throws, while Mixed without them
		/// returns the property list.
		/// </summary>
		private IList<DimensionMetadata> ResolveDimensionsMetadata()
		{
			IList<DimensionMetadata> resolvedDimensionsMetadataa = new List<DimensionMetadata>();

			for (int ppIndex = 0, pCount = this._propertiesInfo.Length; ppIndex < pCount; ppIndex++)
			{
				PropertyInfo propertyInfo = this._propertiesInfo[ppIndex];

				DimensionMetadata dimensionData = this.GetDimensionMetadataFromProperty(propertyInfo);
				if (this._cubeMetadata != null)
				{
					// In Property mode only the first setting for a property is used.
					var attributeList = this._cubeMetadata.DimensionSettings.Where(dm => dm.SourcePropertyName == dimensionData.SourcePropertyName).ToList();
					DimensionMetadata customMetadata = attributeList.FirstOrDefault();

					if (customMetadata != null &&
						this.DimensionsGenerationMode == DimensionsGenerationMode.Property)
					{
						this.OverrideMetadata(dimensionData, customMetadata);
						dimensionData = customMetadata;
					}
				}

				if (dimensionData != null)
				{
					resolvedDimensionsMetadataa.Add(dimensionData);
				}
			}

			if (this.DimensionsGenerationMode == DimensionsGenerationMode.Property)
			{
				return resolvedDimensionsMetadataa;
			}

			if (this._cubeMetadata != null)
			{
				IList<DimensionMetadata> mixedList = new List<DimensionMetadata>();
				IList<DimensionMetadata> customDimensionsData =
					this._cubeMetadata.DimensionSettings.ToList();

				// Metadata mode needs at least one dimension setting.
				if ((customDimensionsData.Count == 0) &&
					(this.DimensionsGenerationMode == DimensionsGenerationMode.Metadata))
				{
					throw new InvalidOperationException(SR.GetString("MissingDimensionsMetadata"));
				}

				foreach (DimensionMetadata dm in resolvedDimensionsMetadataa)
				{
                    DimensionMetadata dimensionMetadata = dm;
					// One property can expand into several settings, each becoming its own
					// dimension or measure.
					var dimensionsForProperty = customDimensionsData
                                                    .Where(dd => dd.SourcePropertyName == dimensionMetadata.SourcePropertyName)
                                                    .ToList();

                    // In Metadata mode a property with no setting is dropped.
                    if (dimensionsForProperty.Count == 0)
					{
					    // if we have used metadata resolved from the property and could not resolvd custom dimesion data for it.
						if (this.DimensionsGenerationMode == DimensionsGenerationMode.Mixed)
						{
							mixedList.Add(dimensionMetadata);
						}
					}
					else
					{
                        // if custom dimension data is found, override it with base metadata as 
                        // base metadata might be at all (being initiated from a static class)
					    foreach (DimensionMetadata newElement in dimensionsForProperty)
					    {
					        this.OverrideMetadata(dimensionMetadata, newElement);
					        mixedList.Add(newElement);
					    }
					}
				}

                // if there are measure from metadata along with those that are autogenerated
                var measuresFromMetadata = customDimensionsData.Where(dm => string.IsNullOrEmpty(dm.SourcePropertyName));
                // Settings without a source property have no property entry to attach to, so they
                // are appended after the property-driven ones.
                foreach (var measure in measuresFromMetadata)
                {
                    mixedList.Add(measure);
                }

				resolvedDimensionsMetadataa = mixedList;
			}
			else if (this.DimensionsGenerationMode == DimensionsGenerationMode.Metadata)
			{
				// Metadata mode cannot work without cube settings matching the element type.
				throw new InvalidOperationException(SR.GetString("MissingCubeMetadata"));
			}
			return resolvedDimensionsMetadataa;
		}

		/// <summary>
		/// Creates a dimension for each resolved entry flagged as a dimension and set to
		/// auto-generate, with one hierarchy per descriptor, and resets the level caches and
		/// LoadedHierarchies since every level is new. Levels get no members here; BuildMembers
		/// fills them on demand.
		/// </summary>
		private IList<IDimension> BuildDimensions()
		{

			IList<IDimension> dimensions = new List<IDimension>();
			this.LevelLevelDescriptors = new Dictionary<ILevel, HierarchyLevelDescriptor>();
			this.LoadedLevelDescriptors = new List<HierarchyLevelDescriptor>();
			this.LevelDescriptorLevels = new Dictionary<HierarchyLevelDescriptor, IList<ILevel>>();
			this.LevelDescriptorExpressions = new Dictionary<HierarchyLevelDescriptor, LambdaExpression>();

			// we need to reset the collection as it'll be populated during the dims and hierarchies creation.
			this.LoadedHierarchies = new List<IHierarchy>();

			IList<DimensionMetadata> dataDimensons = this.ResolveDimensionsMetadata();
			foreach (DimensionMetadata dimensionData in dataDimensons)
			{
				// DimensionType is a flag set, so one entry can yield both a dimension and a
				// measure.
				if (dimensionData.AutoGenerateField && ((dimensionData.DimensionType & DimensionType.Dimension) == DimensionType.Dimension))
				{
					PropertyInfo propertyInfo = null;

					IList<HierarchyDescriptor> descriptors;
					string dimensionName;

					if (this.DimensionsGenerationMode == DimensionsGenerationMode.Property ||
						this.DimensionsGenerationMode == DimensionsGenerationMode.Mixed)
					{
						if (this.DimensionsGenerationMode == DimensionsGenerationMode.Mixed)
						{
							// In Mixed mode descriptors from the setting take precedence and the
							// dimension takes the setting's DisplayName; otherwise the source
							// property supplies both.
							if (dimensionData.HierarchyDescriptors.Count > 0)
							{
								descriptors = dimensionData.HierarchyDescriptors;
								dimensionName = dimensionData.DisplayName;
							}
							else
							{
								if (String.IsNullOrEmpty(dimensionData.SourcePropertyName))
								{
									throw new InvalidOperationException(SR.GetString("MissingSourcePropertyOrDescriptorsForMixedMode"));
								}
								// A source name that is not a property of the element type throws
								// here.
								propertyInfo = this._namedProperties[dimensionData.SourcePropertyName];
								descriptors = this.GetHierarchyDescriptors(propertyInfo);
								dimensionName = dimensionData.SourcePropertyName;
							}
						}
						else
						{
							if (String.IsNullOrEmpty(dimensionData.SourcePropertyName))
							{
								throw new InvalidOperationException(SR.GetString("MissingSourcePropertyNameForPropertyMode"));
							}
							propertyInfo = this._namedProperties[dimensionData.SourcePropertyName];
							descriptors = this.GetHierarchyDescriptors(propertyInfo);
							dimensionName = dimensionData.SourcePropertyName;
						}
					}
					else
					{
						// Metadata mode builds entirely from declared descriptors, so at least one
						// is required.
						descriptors = dimensionData.HierarchyDescriptors;
						if (descriptors.Count == 0)
						{
							throw new InvalidOperationException(SR.GetString("MissingDescriptorsForMetadataMode"));
						}
						dimensionName = dimensionData.DisplayName;
					}

					string caption = dimensionData.DisplayName;

					// A Property-mode dimension for a property named Region gets the unique name
					// [Region].
					IDimension dimension = this.CreateDimension(dimensionName, caption);
					dimensions.Add(dimension);

					DimensionInfo info = new DimensionInfo
					                     	{
					                     		DimensionMetadata = dimensionData,
					                     		OlapElement = dimension,
					                     		PropertyInfo = propertyInfo
					                     	};

					this.DimensionsInfo.Add(dimension, info);

					foreach (HierarchyDescriptor descriptor in descriptors)
					{
						HierarchyDescriptor hier = descriptor;
						// Descriptors bound to a property type are rewritten for this property, so
						// their level expressions take the whole row object.
						if (hier.AppliesToPropertiesOfType != null)
						{
							hier = this.CreateHierarchyDescriptorForProperty(propertyInfo, descriptor, dimensionData);
						}

						// The dimension name is passed as the column name, which forms the
						// hierarchy's unique name.
						IHierarchy hierarchy = this.CreateHierarchy(dimension, hier, dimensionName);
						DataProviderBase.AddHierarchy(dimension as Dimension, hierarchy);
					}
				}
			}
			return dimensions;
		}

		/// <summary>
		/// Clones a type-bound descriptor for one property: each level descriptor is copied and its
		/// level, order-by and user-data expressions are extended to read the property from the row
		/// item first. AppliesToPropertiesOfType is not copied onto the clone, which later code
		/// checks when deciding whether to extend expressions.
		/// </summary>
		private HierarchyDescriptor CreateHierarchyDescriptorForProperty(PropertyInfo propertyInfo,
			HierarchyDescriptor prototype, DimensionMetadata dimensionMetadata)
		{
			HierarchyDescriptor copy = new HierarchyDescriptor();
			if (propertyInfo != null)
			{
				copy.SourcePropertyName = propertyInfo.Name;
			}
			copy.HierarchyName = prototype.HierarchyName;
			copy.HierarchyDisplayName = prototype.HierarchyDisplayName;
			for (int lIndex = 0; lIndex < prototype.LevelDescriptors.Count; lIndex++)
			{
				HierarchyLevelDescriptor levelDescriptor = prototype.LevelDescriptors[lIndex];
				levelDescriptor = this.CreateLevelDescriptorCopy(levelDescriptor);

				LambdaExpression levelExpression;
				LambdaExpression orderByKeyExpression;
				LambdaExpression userDataExpression;
				this.ExtendExpressions(prototype, lIndex, dimensionMetadata, out levelExpression, out orderByKeyExpression, out userDataExpression);

				levelDescriptor.LevelExpression = levelExpression;
				levelDescriptor.OrderByKeyExpression = orderByKeyExpression;
				levelDescriptor.UserDataExpression = userDataExpression;
				copy.LevelDescriptors.Add(levelDescriptor);
			}
			return copy;
		}

		/// <summary>
		/// Creates a measure for each resolved entry flagged as a measure and set to auto-generate.
		/// Compound aggregators need parts; other measures need a source property of the element
		/// type, and without an explicit aggregator only the listed numeric types, nullable or not,
		/// get a default one. Names and captions are made unique within the list by numeric
		/// suffixes.
		/// </summary>
		private IList<IMeasure> BuildMeasures()
		{
			List<IMeasure> measures = new List<IMeasure>();

			IList<DimensionMetadata> dataDimensons = this.ResolveDimensionsMetadata();
			foreach (DimensionMetadata dimensionData in dataDimensons)
			{
				if (dimensionData.AutoGenerateField && ((dimensionData.DimensionType & DimensionType.Measure) == DimensionType.Measure))
				{
					PropertyInfo propertyInfo = null;
					Type propertyType = null;
					IAggregator aggregator = dimensionData.Aggregator;

					ICompoundAggregator compoundAggregator = aggregator as ICompoundAggregator;
					if (compoundAggregator != null)
					{
						if (compoundAggregator.Parts.Count == 0)
						{
							throw new InvalidOperationException(SR.GetString("NoPartsFoundForCompoundAggregator"));
						}
					}
					else
					{
						if (String.IsNullOrEmpty(dimensionData.SourcePropertyName))
						{
							throw new InvalidOperationException(SR.GetString("MissingSourcePropertyNameForMeasure"));
						}

						// Setting names that are not properties of the element type are skipped
						// rather than failing.
						if (!this._namedProperties.ContainsKey(dimensionData.SourcePropertyName))
						{
							continue;
						}

						propertyInfo = this._namedProperties[dimensionData.SourcePropertyName];
						propertyType = propertyInfo.PropertyType;
					}

					// Without an aggregator a default is chosen from the property type and the
					// requested AggregatorType; other property types are skipped.
					if (aggregator ==
						null)
					{
						if (!(propertyType == typeof(decimal)) &&
							!(propertyType == typeof(float)) &&
							!(propertyType == typeof(double)) &&
							!(propertyType == typeof(int)) &&
							!(propertyType == typeof(long)) &&
							!(propertyType == typeof(short)) &&
							!(propertyType == typeof(decimal?)) &&
							!(propertyType == typeof(float?)) &&
							!(propertyType == typeof(double?)) &&
							!(propertyType == typeof(int?)) &&
							!(propertyType == typeof(long?)) &&
							!(propertyType == typeof(short?)))
						{
							continue;
						}
						aggregator = AggregationHelper.GetDefaultAggregator(propertyType, dimensionData.AggregatorType);
					}

					// A measure without a source property is named by its DisplayName.
					string name = !String.IsNullOrEmpty(dimensionData.SourcePropertyName) ? dimensionData.SourcePropertyName : dimensionData.DisplayName;
					string caption = dimensionData.DisplayName;
					string uniqueName = name;

					// Suffixes count up from 1 on the base name: with Amount and Amount1 taken,
					// the next becomes Amount2.
					int cIndex = 1;
					string measureUniqueNameCandidate = uniqueName;
				    while (measures.Where(m => m.UniqueName == measureUniqueNameCandidate).Count() > 0) 
					{
						measureUniqueNameCandidate = uniqueName + cIndex;
						cIndex++;
					}
					if (!String.IsNullOrEmpty(measureUniqueNameCandidate))
					{
						uniqueName = measureUniqueNameCandidate;
					}

					// Captions get their own suffix sequence, independent of the unique name.
					cIndex = 1;
					string measureCaptionCandidate = caption;
				    while (measures.Where( m =>m.Caption == measureCaptionCandidate).Count() > 0) 
					{
						measureCaptionCandidate = caption + cIndex;
						cIndex++;
					}
					if (!String.IsNullOrEmpty(measureCaptionCandidate))
					{
						caption = measureCaptionCandidate;
					}

					// For compound measures the property is null.
					FlatMeasure measure = new FlatMeasure(propertyInfo, name, uniqueName, caption, caption, dimensionData.GroupName, dimensionData.AggregatorType, aggregator)
					                      	{
					                      		DisplayFormat = dimensionData.DisplayFormat
					                      	};
					measures.Add(measure);

					DimensionInfo info = new DimensionInfo
					                     	{
					                     		DimensionMetadata = dimensionData,
					                     		OlapElement = measure,
					                     		PropertyInfo = propertyInfo
					                     	};
					this.MeasuresInfo.Add(measure, info);
				}
			}
			return measures;
		}

		/// <summary>
		/// Copies a level descriptor's settings; the expressions are the same instances, but the
		/// copy is a distinct key for the descriptor-keyed caches.
		/// </summary>
		private HierarchyLevelDescriptor CreateLevelDescriptorCopy(HierarchyLevelDescriptor levelDescriptor)
		{
			return new HierarchyLevelDescriptor
			       	{
			       		AllowNullDataLevelMember = levelDescriptor.AllowNullDataLevelMember,
			       		Description = levelDescriptor.Description,
			       		DisplayFormat = levelDescriptor.DisplayFormat,
			       		LevelDisplayName = levelDescriptor.LevelDisplayName,
			       		LevelExpression = levelDescriptor.LevelExpression,
			       		LevelExpressionPath = levelDescriptor.LevelExpressionPath,
			       		LevelName = levelDescriptor.LevelName,
			       		NullDataLevelMemberName = levelDescriptor.NullDataLevelMemberName,
			       		OrderByKeyExpression = levelDescriptor.OrderByKeyExpression,
			       		UserDataExpression = levelDescriptor.UserDataExpression
			       	};
		}

		/// <summary>
		/// Loads one level's members on demand. It registers the level and its descriptor, gives
		/// each row a DataProperties slot for the hierarchy if needed, and then either evaluates
		/// the level expression over the rows, on the descriptor's first use, or rebuilds members
		/// from stored level values. Depth 0 groups all rows; deeper levels group each parent
		/// member's rows, so the parent level must be loaded first.
		/// </summary>
		private void BuildMembers(ILevel level)
		{
			if (this.LevelLevelDescriptors.ContainsKey(level))
			{
				// it should never go here, as we limit the operation 
				// thou in the member API it is possible the method to be called
				return;
			}

			IHierarchy hierarchy = level.ParentHierarchy;
			HierarchyDescriptor descriptor = this.DescriptorHierarchies[hierarchy];
			HierarchyLevelDescriptor levelDescriptor = descriptor.LevelDescriptors[level.Depth];

			// Type-bound descriptors are copied so each level keys the caches with its own
			// instance.
			if (descriptor.AppliesToPropertiesOfType != null)
			{
				// we need to make copy of the descriptor as we modify it.
                levelDescriptor = this.CreateLevelDescriptorCopy(levelDescriptor);
			}

			this.LevelLevelDescriptors.Add(level, levelDescriptor);

			// we are maintaing a collection of levels per level descriptor.
			IList<ILevel> descriptorLevels;
			if (!this.LevelDescriptorLevels.TryGetValue(levelDescriptor, out descriptorLevels))
			{
				descriptorLevels = new List<ILevel>();
				this.LevelDescriptorLevels.Add(levelDescriptor, descriptorLevels);
			}
			descriptorLevels.Add(level);

			// we need to create the value expression once per levelDescriptor
			// so we will get better performance.
			// that's why there is preloaded value expression in the decriptor
			// but it might not have been loaded (it may be created at load time.
			// so we initiate it and save it in the collection.

			DimensionMetadata dimensionData = this.DimensionsInfo[hierarchy.ParentDimension].DimensionMetadata;

            LambdaExpression levelExpression;
			if (!this.LevelDescriptorExpressions.TryGetValue(levelDescriptor, out levelExpression))
			{
				levelExpression = this.GetLevelExpression(descriptor, level.Depth, dimensionData);
				this.LevelDescriptorExpressions.Add(levelDescriptor, levelExpression);
			}

			// First level of this hierarchy to load: the hierarchy gets the next cache index and
			// every row an empty DataPropertyMetadata sized for all its levels, to which member
			// IDs are appended level by level.
			if (!this.LoadedHierarchies.Contains(hierarchy))
			{
				this.LoadedHierarchies.Add(hierarchy);
				int hierarchyCachePropertyMembersCount = descriptor.LevelDescriptors.Count;
				for (int i = 0; i < this.DataTableMetadata.RowsCount; i++)
				{
					DataRowMetadata drm = this.DataTableMetadata.DataRows[i];
					DataPropertyMetadata propertyItem = new DataPropertyMetadata(hierarchyCachePropertyMembersCount);
					drm.AddPropertyMetadata(propertyItem);
				}
			}

			Monitor.Enter(_metadataLocker);

            // we need to know, if the level descriptor was loaded
			if (!this.LoadedLevelDescriptors.Contains(levelDescriptor))
			{
				this.LoadedLevelDescriptors.Add(levelDescriptor);
				// Top level: all rows are grouped with no parent member.
				if (level.Depth < 1)
				{
					this.CreateLevelAndMetadata(this.DataTableMetadata.DataRows, levelExpression, level, null);
				}
				else
				{
					ILevel upperLevel = level.ParentHierarchy.Levels[level.Depth - 1];

					foreach (IMember parentMember in upperLevel.Members)
					{
						IList<DataRowMetadata> relevantRows = this.DataTableMetadata.GetMemberDataRows(parentMember.UniqueId);
						if (relevantRows != null)
						{
							this.CreateLevelAndMetadata(relevantRows, levelExpression, level, parentMember);
						}
					}
					// if the parent level has DontAllowNullDataLevelMember
					// we need to find all data objects which do not have members on this level
					// and create members for them
					HierarchyLevelDescriptor parentLevelDescriptor = this.LevelLevelDescriptors[upperLevel];
                    // Rows with no value at the parent level receive this descriptor's value too,
                    // without any member being created.
                    if (!parentLevelDescriptor.AllowNullDataLevelMember)
                    {
                        int upperLevelCacheIndex = this.GetLevelCacheIndex(upperLevel);
                        IEnumerable<DataRowMetadata> nullLevelRows =
                            this.DataTableMetadata.DataRows.Where(drm => drm.DataLevels[upperLevelCacheIndex] == null);
                        this.CreateLevelMetadata(nullLevelRows, levelExpression);
                    }
				}
			}
			else
			{
				// if the level had been expanded, we need to load the calculated members from the loaded metadataItems
				if (level.Depth < 1)
				{
					// Descriptor already evaluated for another level: members come from the stored
					// values without evaluating the expression.
					this.CreateLevelFromMetadata(this.DataTableMetadata.DataRows, level, null);
				}
				else
				{
					ILevel upperLevel = level.ParentHierarchy.Levels[level.Depth - 1];
					foreach (IMember parentMember in upperLevel.Members)
					{
						IList<DataRowMetadata> relevantRows = this.DataTableMetadata.GetMemberDataRows(parentMember.UniqueId);
						if (relevantRows != null)
						{
							this.CreateLevelFromMetadata(relevantRows, level, parentMember);
						}
					}
				}
			}
			Monitor.Exit(_metadataLocker);
		}

		/// <summary>
		/// Builds item =&gt; source((propertyType)item.propertyName) so an expression written over
		/// a property's type runs over the whole row object; a null source gives null. For a
		/// DateTime? level and a property OrderDate, the level lambda is applied to
		/// (DateTime?)item.OrderDate.
		/// </summary>
		private LambdaExpression ExtendExpression(LambdaExpression sourceExpression, string propertyName, Type sourceType, Type propertyType)
		{
			LambdaExpression extendedExpression = null;
			if (sourceExpression != null)
			{
				ParameterExpression itemParameter = Expression.Parameter(sourceType, "item");
				MemberExpression propertyExpression = Expression.Property(itemParameter, propertyName);
				Expression itemLambda = Expression.Lambda(propertyExpression, itemParameter);
				Expression propertyInvocation = Expression.Invoke(itemLambda, itemParameter);
				UnaryExpression convertPropertyInvocation = Expression.Convert(propertyInvocation, propertyType);
				InvocationExpression newExpression = Expression.Invoke(sourceExpression, convertPropertyInvocation);
				extendedExpression = Expression.Lambda(newExpression, itemParameter);
			}
			return extendedExpression;
		}

		/// <summary>
		/// Returns a level descriptor's three expressions, resolving its level expression first if
		/// missing, and extends each non-null one through the dimension's source property when the
		/// hierarchy is bound to a property type.
		/// </summary>
		private void ExtendExpressions(HierarchyDescriptor hierarchyDescriptor, int levelIndex, DimensionMetadata dimensionMetadata,
									   out LambdaExpression levelExpression,
									   out LambdaExpression orderByKeyExpression,
									   out LambdaExpression userDataExpression)
		{
			HierarchyLevelDescriptor levelDescriptor = hierarchyDescriptor.LevelDescriptors[levelIndex];
			if (levelDescriptor.LevelExpression == null)
			{
				Type resolvingType = this.DataManager.CachedType;
				if (hierarchyDescriptor.AppliesToPropertiesOfType != null)
				{
					resolvingType = hierarchyDescriptor.AppliesToPropertiesOfType;
				}
				levelDescriptor.ResolveLevelExpression(resolvingType);
			}

			levelExpression = levelDescriptor.LevelExpression;
			orderByKeyExpression = levelDescriptor.OrderByKeyExpression;
			userDataExpression = levelDescriptor.UserDataExpression;
			if (hierarchyDescriptor.AppliesToPropertiesOfType != null)
			{
				string propertyName = dimensionMetadata.SourcePropertyName;
				levelExpression = this.ExtendExpression(levelDescriptor.LevelExpression, propertyName, this.DataManager.CachedType,
				                                        hierarchyDescriptor.AppliesToPropertiesOfType);
				if (levelDescriptor.OrderByKeyExpression != null)
				{
					orderByKeyExpression = this.ExtendExpression(levelDescriptor.OrderByKeyExpression, propertyName, this.DataManager.CachedType,
					                                             hierarchyDescriptor.AppliesToPropertiesOfType);
				}
				if (levelDescriptor.UserDataExpression != null)
				{
					userDataExpression = this.ExtendExpression(levelDescriptor.UserDataExpression, propertyName, this.DataManager.CachedType,
					                                           hierarchyDescriptor.AppliesToPropertiesOfType);
				}

			}
		}

		/// <summary>
		/// Returns dataRow =&gt; level((CachedType)dataRow.DataObject), the lambda used to group
		/// DataRowMetadata by level value; the level expression is resolved if needed and, for
		/// type-bound hierarchies, extended through the dimension's source property first.
		/// </summary>
		private LambdaExpression GetLevelExpression(HierarchyDescriptor hierarchyDescriptor, int levelIndex, DimensionMetadata dimensionMetadata)
		{
			HierarchyLevelDescriptor levelDescriptor = hierarchyDescriptor.LevelDescriptors[levelIndex];
			Type type = this.DataManager.CachedType;
			if (levelDescriptor.LevelExpression == null)
			{
				Type resolvingType = type;
				if (hierarchyDescriptor.AppliesToPropertiesOfType != null)
				{
					resolvingType = hierarchyDescriptor.AppliesToPropertiesOfType;
				}
				levelDescriptor.ResolveLevelExpression(resolvingType);
			}

			LambdaExpression resultExpression = levelDescriptor.LevelExpression;
			if (hierarchyDescriptor.AppliesToPropertiesOfType != null)
			{
				string propertyName = dimensionMetadata.SourcePropertyName;
				resultExpression = this.ExtendExpression(resultExpression, propertyName, type,
											 hierarchyDescriptor.AppliesToPropertiesOfType);
			}

			// we need an expression which takes a row data as parameter . it is DataRow.DataObject
			ParameterExpression dataRowParameter = Expression.Parameter(typeof(DataRowMetadata), "dataRow");
			MemberExpression convertParameterExpression = Expression.Property(dataRowParameter, "DataObject");
			LambdaExpression convertionExpression = Expression.Lambda(convertParameterExpression, dataRowParameter);

			InvocationExpression convertionExpressionInvocation = Expression.Invoke(convertionExpression, dataRowParameter);
			// Converts the untyped DataObject to the element type the level expression expects.
			UnaryExpression convertSource = Expression.Convert(convertionExpressionInvocation, type);
			InvocationExpression valueExpressionInvocation =
				Expression.Invoke(resultExpression, convertSource);
			LambdaExpression valueLambda =
				Expression.Lambda(valueExpressionInvocation, dataRowParameter);

			return valueLambda;
		}

		/// <summary>
		/// Groups rows by level value and appends the value, null included, to each row without
		/// creating members; used for rows that have no value at the level above.
		/// </summary>
		private void CreateLevelMetadata(IEnumerable<DataRowMetadata> items, LambdaExpression levelExpression)
		{
			IEnumerable enumerable = items.GroupBy(levelExpression, typeof(DataRowMetadata), levelExpression.ReturnType);
			Type t = enumerable.AsQueryable().ElementType;
			PropertyInfo piKey = t.GetProperty("Key");
			foreach (IEnumerable group in enumerable)
			{
				IList<DataRowMetadata> rows = (IList<DataRowMetadata>)group.ToList(this._toListMethodInfo);
				object value = piKey.GetValue(group, null);
				if (value == null)
				{
					foreach (DataRowMetadata dataRowItem in rows)
					{
						dataRowItem.AddLevelDescriptorMetadata(null);
					}
				}
				else
				{
					foreach (DataRowMetadata dataRowItem in rows)
					{
						dataRowItem.AddLevelDescriptorMetadata(value);
					}
				}
			}
		}

		/// <summary>
		/// Evaluates a level for a set of rows under one parent member, or none at depth 0. Rows
		/// are grouped by level value; each group becomes or reuses a member whose unique name
		/// holds the level and the parent's keys, and every row gets the value and member ID
		/// appended. Null values become a named member when the descriptor allows it; otherwise the
		/// rows are marked memberless for this and all deeper levels.
		/// </summary>
		private void CreateLevelAndMetadata(IEnumerable<DataRowMetadata> items, LambdaExpression levelExpression, ILevel level, IMember parentMember)
		{
			int levelDepth = level.Depth;
			HierarchyLevelDescriptor levelDescriptor = this.LevelLevelDescriptors[level];

			IHierarchy hierarchy = level.ParentHierarchy;
			int hierarchyCachedIndex = this.LoadedHierarchies.IndexOf(hierarchy);

			DimensionMetadata dimensionData = this.DimensionsInfo[hierarchy.ParentDimension].DimensionMetadata;

			// The level's own format wins; the dimension's format is the fallback.
			string displayFormat = levelDescriptor.DisplayFormat;
			if (String.IsNullOrEmpty(displayFormat) && dimensionData != null)
			{
				displayFormat = dimensionData.DisplayFormat;
			}

			// The group key type is the lambda's return type, so equal values such as Year 2021
			// form one group.
			IEnumerable enumerable = items.GroupBy(levelExpression, typeof(DataRowMetadata), levelExpression.ReturnType);
			Type t = enumerable.AsQueryable().ElementType;
			PropertyInfo piKey = t.GetProperty("Key");
			foreach (IEnumerable group in enumerable)
			{
				IList<DataRowMetadata> rows = (IList<DataRowMetadata>)group.ToList(this._toListMethodInfo);
				object value = piKey.GetValue(group, null);
				if (value == null)
				{
					if (levelDescriptor.AllowNullDataLevelMember)
					{
						value = levelDescriptor.NullDataLevelMemberName;
					}
					else
					{
						foreach (DataRowMetadata dataRowItem in rows)
						{
							// Writes null and the Int32.MinValue no-member marker for this and
							// every deeper level: with 4 levels and depth 1, three pairs are
							// written.
							for (int lvlIndex = levelDepth; lvlIndex < hierarchy.Levels.Count; lvlIndex++)
							{
								dataRowItem.AddLevelDescriptorMetadata(null);
								dataRowItem.DataProperties[hierarchyCachedIndex].AddMemberId(Int32.MinValue);
							}
						}

						if (parentMember != null)
						{
							//parent's child count is 0, that's why it is not loaded
							((Member)parentMember).IsLoaded = true;
						}
						continue;
					}
				}

				// Strings are used as they are; other keys use ToString, so a DateTime key depends
				// on the current culture.
				string rowKey = value as string ?? value.ToString();

				string uniqueName;
				string memberUniqueName = String.Empty;
				if (parentMember != null)
				{
					memberUniqueName = parentMember.UniqueName;
					// The pattern matches from the first &[ to the last ] of the parent's unique
					// name, so all ancestor keys are carried. With level [Date].[Date].[Years] and
					// parent [Date].[Date].[All Periods].&[All], the 2021 member becomes
					// [Date].[Date].[Years].&[All]&[2021].
					string pattern = "&+\\[(.*)\\]";
				    Match result = Regex.Match(memberUniqueName, pattern);
					string parentUniqueName = result.Value;
					uniqueName = String.Intern(level.UniqueName + "." + parentUniqueName +  "&[" + rowKey + "]");
				}
				else
				{
					uniqueName = String.Intern(level.UniqueName + ".&[" + rowKey + "]");
				}

				IMember member;
				// An existing member is reused, which is how live updates add rows to members
				// built earlier.
				if (!level.TryGetMember(uniqueName, out member))
				{
					string caption = rowKey;

					if (!String.IsNullOrEmpty(displayFormat))
					{
						// DateTime values use the format as a date pattern in the current culture;
						// other values go through String.Format.
						if(value is DateTime)
						{
							var dateTime = (DateTime) value;
							caption = dateTime.ToString(displayFormat,
																		   DateTimeFormatInfo.CurrentInfo);
						}
						else
						{
						string formattedValue = String.Format(displayFormat, value);
						// A format without a placeholder returns itself unchanged, and then the
						// raw key stays the caption; {0:N0} applied to 1234 gives a grouped
						// number.
						if (formattedValue != displayFormat)
						{
							caption = formattedValue;
						}
						}
					}

					member = this.CreateMember(rowKey, uniqueName, caption, memberUniqueName, level.Name, levelDepth, level, 0, false, false, false);
					// The order key and tag come from the group's first row; without an order-by
					// expression members sort by caption.
					if (levelDescriptor.OrderByKeyExpression != null)
					{
						((Member)member).OrderByKey = levelDescriptor.GetOrderByKeyFromInstance(rows[0].DataObject);
					}
					else
					{
						((Member)member).OrderByKey = member.Caption;
					}

					if (levelDescriptor.UserDataExpression != null)
					{
						((Member)member).Tag = levelDescriptor.GetUserDataFromInstance(rows[0].DataObject);
					}
					// The level's MembersCount is raised with each new member.
					DataProviderBase.AddMember(level as Level, member);
					((Level) level).MembersCount++;
					if (parentMember != null)
					{
						DataProviderBase.AddMember(parentMember as global::Synetors.Olap.Data.Base.Member, member);
						((global::Synetors.Olap.Data.Base.Member)parentMember).IsLoaded = true;
					}

					// During live updates each new member is collected once for the change
					// notification.
					if (_collectLiveUpdatedMembers && !_liveChangedDataNewAddedMembers.Contains(member))
					{
						_liveChangedDataNewAddedMembers.Add(member);
					}
				}

				// Called for new and existing members alike, attaching this group's rows to the
				// member.
				this.DataTableMetadata.AddDataMemberMetadata(member, rows);
				this.DataTableMetadata.AddMember(member);

				// Values and IDs are appended, not set, so they must be written level by level in
				// loading order.
				foreach (DataRowMetadata dataRowItem in rows)
				{
					dataRowItem.AddLevelDescriptorMetadata(value);
					dataRowItem.DataProperties[hierarchyCachedIndex].AddMemberId(member.UniqueId);
				}
			}
		}

		/// <summary>
		/// Rebuilds a level's members from values already stored in each row's DataLevels, used
		/// when the descriptor was evaluated for another level. Grouping, null handling and unique
		/// names follow CreateLevelAndMetadata, but captions are not formatted and no level value
		/// is appended, since the rows already hold it.
		/// </summary>
		private void CreateLevelFromMetadata(IEnumerable<DataRowMetadata> items, ILevel level, IMember parentMember)
		{
			int levelDepth = level.Depth;
			HierarchyLevelDescriptor levelDescriptor = this.LevelLevelDescriptors[level];
			int levelCachedIndex = this.LoadedLevelDescriptors.IndexOf(levelDescriptor);

			int hierarchyCachedIndex = this.GetHierarchyCacheIndex(level.ParentHierarchy);

		    // levelCachedIndex is the descriptor's DataLevels position, shared by every level that
		    // uses the descriptor.
		    IEnumerable<IGrouping<object, DataRowMetadata>> groupedItems =
		        items.GroupBy(drm => drm.DataLevels[levelCachedIndex]);
			foreach (IGrouping<object, DataRowMetadata> group in groupedItems)
			{
				object memberValue = group.Key;
				if (memberValue == null)
				{
					if (levelDescriptor.AllowNullDataLevelMember)
					{
						memberValue = levelDescriptor.NullDataLevelMemberName;
					}
					else
					{
						foreach (DataRowMetadata drm in group)
						{
							for (int lvlIndex = levelDepth; lvlIndex < level.ParentHierarchy.Levels.Count;
								 lvlIndex++)
							{
								drm.DataProperties[hierarchyCachedIndex].AddMemberId(Int32.MinValue);
							}
						}
						if (parentMember != null)
						{
							//parent's child count is 0, that's why it is not loaded
							((Member)parentMember).IsLoaded = true;
						}
						continue;
					}
				}

				string rowKey = memberValue as string ?? memberValue.ToString();
				string uniqueName;
				string memberUniqueName = String.Empty;
				if (parentMember != null)
				{
					memberUniqueName = parentMember.UniqueName;
					string pattern = "&+\\[(.*)\\]";
					Match result = Regex.Match(memberUniqueName, pattern);
					string parentMemberUniqueName = result.Value;
					uniqueName = String.Intern(level.UniqueName + "." + parentMemberUniqueName + "&[" + rowKey + "]");
				}
				else
				{
					uniqueName = String.Intern(level.UniqueName + ".&[" + rowKey + "]");
				}

				IMember member;
				if (!level.TryGetMember(uniqueName, out member))
				{
					string caption = rowKey;

					member = this.CreateMember(rowKey, uniqueName, caption, memberUniqueName, level.Name, levelDepth, level, 0, false, false, false);
					DataProviderBase.AddMember(level as Level, member);
					((Level) level).MembersCount++;

					if (parentMember != null)
					{
						DataProviderBase.AddMember(parentMember as global::Synetors.Olap.Data.Base.Member, member);
						((global::Synetors.Olap.Data.Base.Member)parentMember).IsLoaded = true;
					}

					if (_collectLiveUpdatedMembers && !_liveChangedDataNewAddedMembers.Contains(member))
					{
						_liveChangedDataNewAddedMembers.Add(member);
					}
				}


				// Only the member ID is appended here.
				foreach (DataRowMetadata drm in @group)
				{
					drm.DataProperties[hierarchyCachedIndex].AddMemberId(member.UniqueId);
				}

				// Order key and tag are refreshed from the group's first row each time, existing
				// members included.
				DataRowMetadata firstDataObject = group.FirstOrDefault();
				if (firstDataObject != null)
				{
					if (levelDescriptor.OrderByKeyExpression != null)
					{
						((Member)member).OrderByKey = levelDescriptor.GetOrderByKeyFromInstance(firstDataObject.DataObject);
					}
					else
					{
						((Member)member).OrderByKey = member.Caption;
					}

					if (levelDescriptor.UserDataExpression != null)
					{
						((Member)member).Tag = levelDescriptor.GetUserDataFromInstance(firstDataObject.DataObject);
					}
				}

				this.DataTableMetadata.AddDataMemberMetadata(member, @group);
				this.DataTableMetadata.AddMember(member);
			}
		}

		/// <summary>
		/// Detaches removed rows from the members they belonged to at one level. Rows are grouped
		/// by their member ID there; each row is removed from the member's metadata, and a member
		/// left with no rows is recorded as removed and unlinked from the level and, below depth 0,
		/// from its parent.
		/// </summary>
		private void RemoveLevelMetadata(IEnumerable<DataRowMetadata> items, int hierarchyIndex, ILevel level)
		{
			int levelIndex = level.Depth;
			IEnumerable<IGrouping<int, DataRowMetadata>> groupedItems =
				items.GroupBy(drm => drm.DataProperties[hierarchyIndex].MemberIds[levelIndex]);
			foreach (IGrouping<int, DataRowMetadata> grouping in groupedItems)
			{
				int memberUniqueId = grouping.Key;
				DataMemberMetadata memberData = this.DataTableMetadata.GetMemberMetadata(memberUniqueId);
				IMember member;
				// Rows without a member at this level (Int32.MinValue) have no member metadata.
				if (memberData != null && level.TryGetMember(memberData.Member.UniqueName, out member))
				{
					foreach (DataRowMetadata drm in grouping)
					{
						this.DataTableMetadata.RemoveDataMemberMetadata(member.UniqueId, drm);
						memberData.RemoveDataRow(drm);
					}

					if (memberData.MetadataItems.Count == 0)
					{
						this._liveChangedDataRemovedMembers.Add(member);
						DataProviderBase.RemoveMember(level as Level, member);

						// UpdateLiveData calls this from the deepest level up, so a parent's
						// metadata still exists when its emptied child is unlinked from it.
						if (level.Depth > 0)
						{
							DataMemberMetadata parentMemberData = this.DataTableMetadata.GetMemberMetadata(member.ParentUniqueId);
							DataProviderBase.RemoveMember(parentMemberData.Member as global::Synetors.Olap.Data.Base.Member, member);
						}
					}
				}
			}
		}

		/// <summary>
		/// Derives a property's default description: DisplayAttribute's Name overrides the display
		/// name, an explicit AutoGenerateField of false excludes the property, GetGroupName
		/// supplies the group, and DisplayFormatAttribute's DataFormatString the format.
		/// </summary>
		private DimensionMetadata GetDimensionMetadataFromProperty(PropertyInfo propertyInfo)
		{
			string dimensionMetadateOrderByKey = propertyInfo.Name;
			string displayFormat = String.Empty;
			bool autoGenerateField = true;
			string groupName = String.Empty;

			DisplayAttribute displayAttribute =
				(DisplayAttribute)this.GetFieldMetadata(typeof(DisplayAttribute), propertyInfo, this._fieldsMetaAttributes);
			DisplayFormatAttribute displayFormatAttribute =
				(DisplayFormatAttribute)this.GetFieldMetadata(typeof(DisplayFormatAttribute), propertyInfo, this._fieldsMetaAttributes);

			if (displayAttribute != null)
			{
				if (!String.IsNullOrEmpty(displayAttribute.Name))
				{
					dimensionMetadateOrderByKey = displayAttribute.Name;
				}
				bool? autoGenerateFieldNullable = displayAttribute.GetAutoGenerateField();
				if (autoGenerateFieldNullable.HasValue && !autoGenerateFieldNullable.Value)
				{
					autoGenerateField = false;
				}
				groupName = displayAttribute.GetGroupName();
			}

			if (displayFormatAttribute != null)
			{
				if (!String.IsNullOrEmpty(displayFormatAttribute.DataFormatString))
				{
					displayFormat = displayFormatAttribute.DataFormatString;
				}
			}

			DimensionMetadata dimensionMetadata = new DimensionMetadata
			                                      	{
			                                      		SourcePropertyName = propertyInfo.Name,
			                                      		DisplayName = dimensionMetadateOrderByKey,
			                                      		DisplayFormat = displayFormat,
			                                      		AutoGenerateField = autoGenerateField,
			                                      		GroupName = groupName
			                                      	};
			return dimensionMetadata;
		}

		/// <summary>
		/// Returns the first attribute of exactly metaAttributeType on the property, caching the
		/// property's attributes on first read; subclasses of the requested type do not match.
		/// </summary>
		private Attribute GetFieldMetadata(Type metaAttributeType, PropertyInfo propertyInfo, IDictionary<PropertyInfo, object[]> cacheCollection)
		{
			object[] attributes;

			if (!cacheCollection.TryGetValue(propertyInfo, out attributes) && propertyInfo != null)
			{
				attributes = propertyInfo.GetCustomAttributes(true);
				cacheCollection.Add(propertyInfo, attributes);
			}

			foreach (Attribute attribute in attributes)
			{
				if (attribute.GetType() == metaAttributeType)
					return attribute;
			}

			return null;
		}

		/// <summary>
		/// Chooses descriptors for a property-based dimension by preference: enabled user
		/// descriptors naming the property as source (a generic one only if its type argument is
		/// the property's declaring type), then user descriptors bound to the property's type, then
		/// the built-in date descriptors, and finally a single level named after the property with
		/// the property name as its expression path.
		/// </summary>
		private IList<HierarchyDescriptor> GetHierarchyDescriptors(PropertyInfo propertyInfo)
		{
			IList<HierarchyDescriptor> descriptors = new List<HierarchyDescriptor>();

			IList<HierarchyDescriptor> nonNullDescriptors = HierarchyDescriptors.Where(hd => hd != null && hd.IsEnabled).ToList();
			if (nonNullDescriptors.Count > 0)
			{
                IList<HierarchyDescriptor> bySource =
					nonNullDescriptors.Where(hd =>
											 hd.SourcePropertyName == propertyInfo.Name
					).ToList();
				foreach (HierarchyDescriptor descriptor in bySource)
				{
					Type type = descriptor.GetType();
					if (type.IsGenericType)
					{
						Type genericType = type.GetGenericArguments()[0];
						if (genericType == propertyInfo.DeclaringType)
						{
							descriptors.Add(descriptor);
						}
					}
					else
					{
						descriptors.Add(descriptor);
					}
				}

				if (descriptors.Count == 0)
				{
					IEnumerable<HierarchyDescriptor> byType = nonNullDescriptors.Where(hd =>
						hd.AppliesToPropertiesOfType == propertyInfo.PropertyType
					);

					foreach (HierarchyDescriptor descriptor in byType)
					{
						descriptors.Add(descriptor);
					}
				}
			}

			if (descriptors.Count == 0)
			{
				HierarchyDescriptor internalDescriptor = this.GetHierarchyDescriptorInternal(propertyInfo);
				if (internalDescriptor != null)
				{
					descriptors.Add(internalDescriptor);
				}
			}

			if (descriptors.Count == 0)
			{
				// Create the Hierarchy/Level Description by defaults
				HierarchyDescriptor descriptor = new HierarchyDescriptor(propertyInfo.Name)
				                                 	{
				                                 		SourcePropertyName = propertyInfo.Name
				                                 	};
                HierarchyLevelDescriptor defaultLevel = new HierarchyLevelDescriptor
				                                        	{
				                                        		LevelName = propertyInfo.Name,
				                                        		LevelExpressionPath = propertyInfo.Name
				                                        	};

				descriptor.LevelDescriptors.Add(defaultLevel);
				descriptors.Add(descriptor);
			}

			return descriptors;
		}

		/// <summary>
		/// Returns a cached six-level date descriptor for DateTime and DateTime? properties and
		/// null for any other type; levels run from a single all-periods member through years,
		/// semesters, quarters and months to dates.
		/// </summary>
		private HierarchyDescriptor GetHierarchyDescriptorInternal(PropertyInfo propertyInfo)
		{
			if (propertyInfo.PropertyType == typeof(DateTime))
			{
				HierarchyDescriptor nothingInternalDescriptor;
				if (!this._internalHierarchyDescriptors.TryGetValue(propertyInfo.PropertyType, out nothingInternalDescriptor))
				{
                    HierarchyDescriptor internalDescriptor = new HierarchyDescriptor
					{ AppliesToPropertiesOfType = typeof(DateTime) };
					internalDescriptor.AddLevel<DateTime>(dt => SR.GetString("AllPeriods"), "All Periods");
					internalDescriptor.AddLevel<DateTime>(dt => dt.Year, "Years");
					internalDescriptor.AddLevel<DateTime>(dt => dt.SemesterShort(), "Semesters");
                    internalDescriptor.AddLevel<DateTime>(dt => dt.QuarterShort(), "Quarters");
                    internalDescriptor.AddLevel<DateTime>(dt => dt.MonthShort(), "Months"); 
					// Month order key 1 to 12, so months sort by calendar position instead of by
					// caption.
					Expression<Func<DateTime, int>> monthOrderByKey = pd => pd.Month;
					internalDescriptor.LevelDescriptors[4].OrderByKeyExpression = monthOrderByKey;
					internalDescriptor.AddLevel<DateTime>(dt => dt.Date.ToShortDateString(), "Dates");
					this._internalHierarchyDescriptors.Add(propertyInfo.PropertyType, internalDescriptor);
					nothingInternalDescriptor = internalDescriptor;
				}
				return nothingInternalDescriptor;
			}
			if (propertyInfo.PropertyType == typeof(DateTime?))
			{
				HierarchyDescriptor nullableInternalDescriptor;
				if (!this._internalHierarchyDescriptors.TryGetValue(propertyInfo.PropertyType, out nullableInternalDescriptor))
				{
                    HierarchyDescriptor internalDescriptor = new HierarchyDescriptor
					                                         	{ AppliesToPropertiesOfType = typeof(DateTime?) };
					internalDescriptor.AddLevel<DateTime?>(dt => SR.GetString("AllPeriods"), "All Periods");
                    // Missing dates show N/A on every level below the top one instead of producing
                    // no member.
                    internalDescriptor.AddLevel<DateTime?>(dt => dt.HasValue ? dt.Value.Year.ToString() : "N/A", "Years");
                    internalDescriptor.AddLevel<DateTime?>(dt => dt.HasValue ? dt.Value.SemesterShort() : "N/A", "Semesters");
                    internalDescriptor.AddLevel<DateTime?>(dt => dt.HasValue ? dt.Value.QuarterShort() : "N/A", "Quarters");
                    internalDescriptor.AddLevel<DateTime?>(dt => dt.HasValue ? dt.Value.MonthShort() : "N/A", "Months");
                    // Missing months get key 13 so N/A sorts after December.
                    Expression<Func<DateTime?, int>> monthOrderByKey = dt => dt.HasValue ? dt.Value.Month : 13;
                    internalDescriptor.LevelDescriptors[4].OrderByKeyExpression = monthOrderByKey;
                    internalDescriptor.AddLevel<DateTime?>(dt => dt.HasValue ? (object)dt.Value.Date : "N/A", "Dates");
					this._internalHierarchyDescriptors.Add(propertyInfo.PropertyType, internalDescriptor);
					nullableInternalDescriptor = internalDescriptor;
				}
				return nullableInternalDescriptor;
			}
			return null;
		}


		/// <summary>
		/// Creates dimension.
		/// </summary>
		/// <param name="dimensionName">Name of the dimension.</param>
		/// <param name="caption">The caption.</param>
		/// <returns></returns>
		protected virtual IDimension CreateDimension(string dimensionName, string caption)
		{
			// The dimension name is wrapped in brackets for the unique name.
			string uniqueName = "[" + dimensionName + "]";
			return new global::Synetors.Olap.Data.Base.Dimension(dimensionName, uniqueName, caption, dimensionName);
		}

		private bool IsHierarchyNameUnique(IDimension dimension, string hierarchyName)
		{
			// A name is free when the dimension has no hierarchy under it.
			return dimension.Hierarchies[hierarchyName] == null;
		}

		/// <summary>
		/// Creates hierarchy.
		/// </summary>
		/// <param name="dimension">The dimension.</param>
		/// <param name="hierarchyDescriptor">The hierarchy descriptor</param>
		/// <param name="columnName">Name of the column.</param>
		/// <returns></returns>
		protected virtual IHierarchy CreateHierarchy(IDimension dimension, HierarchyDescriptor hierarchyDescriptor, string columnName)
		{
			// Creates a user hierarchy with one FlatLevel per level descriptor, its depth equal to
			// the descriptor's position. The hierarchy is named after the column, or after the
			// descriptor's HierarchyName when set, with a numeric suffix while the name is taken:
			// for column Date with Date taken, the next is Date1 with unique name [Date].[Date1].
			// The descriptor is recorded so levels find it by depth.
			const HierarchyOrigin origin = HierarchyOrigin.User;

			string hierarchyName = columnName;
			string hierarchyUniqueName = "[" + columnName + "].[" + columnName + "]";
			string hierarchycaption = hierarchyDescriptor.HierarchyDisplayName;

			int hIndex = 1;
			while (!this.IsHierarchyNameUnique(dimension, hierarchyName))
			{
				hierarchyName = columnName + hIndex;
				hierarchyUniqueName = "[" + columnName + "].[" + hierarchyName + "]";
				hIndex++;
			}

			if (!String.IsNullOrEmpty(hierarchyDescriptor.HierarchyName))
			{
				hIndex = 1;
				hierarchyUniqueName = "[" + columnName + "].[" + hierarchyDescriptor.HierarchyName + "]";
				hierarchyName = hierarchyDescriptor.HierarchyName;
				while (!this.IsHierarchyNameUnique(dimension, hierarchyName))
				{
					hierarchyName = hierarchyDescriptor.HierarchyName + hIndex;
					hierarchyUniqueName = "[" + columnName + "].[" + hierarchyName + "]";
					hIndex++;
				}
			}

			if (String.IsNullOrEmpty(hierarchycaption))
			{
				hierarchycaption = hierarchyName;
			}

			IHierarchy hierarchy = new global::Synetors.Olap.Data.Base.Hierarchy(hierarchyName, hierarchyUniqueName, hierarchycaption,
						hierarchyName, hierarchyName, hierarchyName, dimension, String.Empty, origin);

			this.DescriptorHierarchies.Add(hierarchy, hierarchyDescriptor);
			for (int hlIndex = 0; hlIndex < hierarchyDescriptor.LevelDescriptors.Count; hlIndex++)
			{
				HierarchyLevelDescriptor levelDescriptor = hierarchyDescriptor.LevelDescriptors[hlIndex];
				string levelName = levelDescriptor.LevelName;
				// Level unique names extend the hierarchy's, for example [Date].[Date].[Years].
				string levelUniqueName = hierarchyUniqueName + ".[" + levelName + "]";
				string levelCaption = levelDescriptor.LevelDisplayName;
				if (String.IsNullOrEmpty(levelCaption))
				{
					levelCaption = levelName;
				}
				ILevel level = new FlatLevel(levelDescriptor, levelName, levelCaption, levelUniqueName, levelDescriptor.Description, hlIndex, hierarchy);
				DataProviderBase.AddLevel(hierarchy as global::Synetors.Olap.Data.Base.Hierarchy, level);
			}
			return hierarchy;
		}

		#region ResetDataProvider
		/// <summary>
		/// Drops the data manager, row table, reflection caches and the dimension, measure and
		/// hierarchy maps so the next load starts over; the level-descriptor caches are renewed by
		/// BuildDimensions instead.
		/// </summary>
		private void ResetDataProvider()
		{
			this.DataManager = null;
			this.DataTableMetadata = null;
            this._isDataTableMetadataInitialized = false;

            this._internalHierarchyDescriptors = new Dictionary<Type, HierarchyDescriptor>();
            this._fieldsMetaAttributes = new Dictionary<PropertyInfo, object[]>();
            this._propertiesInfo = new PropertyInfo[0];
            this.DimensionsInfo = new Dictionary<IDimension, DimensionInfo>();
            this.MeasuresInfo = new Dictionary<IMeasure, DimensionInfo>();
            this._namedProperties = new Dictionary<string, PropertyInfo>();
            this.DescriptorHierarchies = new Dictionary<IHierarchy, HierarchyDescriptor>();
            this._isDataTableMetadataInitialized = false;
			LoadedHierarchies = new List<IHierarchy>();
			LoadedLevelDescriptors = new List<HierarchyLevelDescriptor>();
		}
		#endregion ResetDateProvider

		#region UpdateDataManager
		/// <summary>
		/// Rebuilds the data side from the current items source: resets, wraps the source, reads
		/// the element type's properties, indexes them by name and fills the row table. With no
		/// items source the provider stays reset.
		/// </summary>
		private void UpdateDataManager()
		{
			this.ResetDataProvider();
			if (this.FlatDataConnectionSettings != null && this.FlatDataConnectionSettings.ItemsSource != null)
			{
				DataManager = new DataSourceHelper(this.FlatDataConnectionSettings.ItemsSource);
				this._propertiesInfo = DataManager.GetDataProperties();
				this._namedProperties.Clear();
				foreach (PropertyInfo propertyInfo in this._propertiesInfo)
				{
					this._namedProperties.Add(propertyInfo.Name, propertyInfo);
				}
				this.InitializeMetadataTable();
				this._toListMethodInfo = Extensions.GetToListMethod(typeof(DataRowMetadata));
			}
		}
		#endregion UpdateDataManager
		#endregion build methods

		#region IChangeableDataProvider

        /// <summary>
        /// The interface event forwards to the public one, so either subscription receives the same
        /// notifications.
        /// </summary>
        event EventHandler<DataProviderSourceChangedEventArgs> IChangeableDataProvider.DataProviderSourceChanged
        {
            add
            {
                DataProviderSourceChanged += value;
            }
            remove
            {
                DataProviderSourceChanged -= value;
            }
        }

		/// <summary>
		/// Milliseconds between timed flushes of pending changes; 0 means changes are applied as
		/// they arrive when AutoUpdate is on.
		/// </summary>
		private int _updateTimeout;
		private bool _hasLiveDataUpdateChanges;
		private bool _autoUpdate;
		/// <summary>
		/// Flushes pending changes every UpdateTimeout milliseconds while running; as a
		/// DispatcherTimer it ticks on the dispatcher of the thread that created it.
		/// </summary>
		private DispatcherTimer _liveDataUpdateTimer;

        /// <summary>
        /// A positive value starts the timer; setting 0 stops a running timer and applies pending
        /// changes at once.
        /// </summary>
        public int UpdateTimeout { 
			get { return _updateTimeout; }
			set
			{
				if (_updateTimeout != value)
				{
					_updateTimeout = value;
					InitLiveUpdateTimer();
					// The value is taken as milliseconds, so 500 flushes twice a second.
					_liveDataUpdateTimer.Interval = new TimeSpan(0, 0, 0, 0, value);
					if (value > 0)
					{
						if (!_liveDataUpdateTimer.IsEnabled)
						{
							_liveDataUpdateTimer.Start();
						}
					}
					else
					{
						if (_liveDataUpdateTimer.IsEnabled)
						{
							_liveDataUpdateTimer.Stop();
							UpdateLiveData(true);
						}
					}
				}
			}
		}
		/// <summary>
		/// Reports pending live changes; set by the worker and cleared when changes are applied.
		/// </summary>
		bool IChangeableDataProvider.HasChanges { 
			get { return _hasLiveDataUpdateChanges; } 
		}
		/// <summary>
		/// Creates the timer once; each tick applies pending changes under the live-update lock
		/// without restarting the timer.
		/// </summary>
		private void InitLiveUpdateTimer()
		{
			if (_liveDataUpdateTimer == null)
			{
				_liveDataUpdateTimer = new DispatcherTimer();
                _liveDataUpdateTimer.Tick += new EventHandler((sender, e) =>
					{
						bool lockTaken = false;
						try
						{
							Monitor.Enter(_liveUpdateLocker, ref lockTaken);
							UpdateLiveData(false);
						}
						finally
						{
							if (lockTaken)
							{
								Monitor.Exit(_liveUpdateLocker);
							}
						}
					});
			}
		}

		/// <summary>
		/// Changing the value starts or stops the timer as UpdateTimeout allows and then applies
		/// pending changes in either direction, so turning AutoUpdate off still flushes what was
		/// already recorded.
		/// </summary>
		public bool AutoUpdate
		{
			get { return _autoUpdate; }
			set
			{
				if (_autoUpdate != value)
				{
					_autoUpdate = value;

					InitLiveUpdateTimer();

					if (_autoUpdate)
					{
						if (UpdateTimeout > 0) 
						{
							_liveDataUpdateTimer.Start();	
						}
					}
					else
					{
						_liveDataUpdateTimer.Stop();
					}
					
					bool lockTaken = false;
					try
					{
						Monitor.Enter(_liveUpdateLocker, ref lockTaken);
						UpdateLiveData(true);
					}
					finally
					{
						if (lockTaken)
						{
							Monitor.Exit(_liveUpdateLocker);
						}
					}
				}
			}
		}

		/// <summary>
		/// Explicit flush for callers, regardless of AutoUpdate and UpdateTimeout.
		/// </summary>
		void IChangeableDataProvider.Update()
		{
			bool lockTaken = false;
			try
			{
				Monitor.Enter(_liveUpdateLocker, ref lockTaken);
				UpdateLiveData(true);
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(_liveUpdateLocker);
				}
			}
		}
		/// <summary>
		/// Applies pending changes if any: snapshots and clears the pending set and flag under the
		/// metadata lock and hands the snapshot on. A forced call pauses the timer meanwhile and
		/// restarts it only if AutoUpdate is on with a positive timeout, so the next tick counts
		/// from this flush.
		/// </summary>
		private void UpdateLiveData(bool isForced)
		{
			IChangeableDataProvider provider = this;
			if (provider.HasChanges)
			{
				Monitor.Enter(this._metadataLocker);
				IEnumerable<ItemChangeInfo> liveData = _liveChangedData.Values.ToList();
				_liveChangedData.Clear();
				_hasLiveDataUpdateChanges = false;

				if (isForced && _liveDataUpdateTimer.IsEnabled)
				{
					_liveDataUpdateTimer.Stop();
				}

				this.UpdateLiveData(liveData);

				if (isForced && AutoUpdate && provider.UpdateTimeout > 0)
				{
					_liveDataUpdateTimer.Start();
				}
				Monitor.Exit(this._metadataLocker);
			}
		}

		/// <summary>
		/// Applies a snapshot of pending changes to the row table and member tree, then raises
		/// DataProviderSourceChanged with the added and removed rows and the members created or
		/// removed.
		/// </summary>
		private void UpdateLiveData(IEnumerable<ItemChangeInfo> liveChangedData)
		{
			IList<DataRowMetadata> removedItems = new List<DataRowMetadata>();
			IList<DataRowMetadata> addedItems = new List<DataRowMetadata>();
			// Removals go by descending index so earlier removals do not shift later ones: with
			// pending removals at 2 and 5, row 5 goes first, then row 2.
			IEnumerable<ItemChangeInfo> itemsChanged = liveChangedData.Where(i => i.Action == NotifyCollectionChangedAction.Remove).OrderByDescending(i => i.Index);
			foreach (ItemChangeInfo itemChanged in itemsChanged)
			{
				DataRowMetadata drm = this.DataTableMetadata.DataRows[itemChanged.Index];
				this.DataTableMetadata.RemoveAt(itemChanged.Index);
				removedItems.Add(drm);
			}
			// Additions go by ascending index so each insert lands at its final position; new rows
			// at 3 and 4 are inserted in that order.
			itemsChanged = liveChangedData.Where(i => i.Action == NotifyCollectionChangedAction.Add).OrderBy(i => i.Index);
			foreach (ItemChangeInfo itemChanged in itemsChanged)
			{
				DataRowMetadata drm = new DataRowMetadata();
				drm.DataObject = itemChanged.DataObject;
				this.DataTableMetadata.Insert(itemChanged.Index, drm);
				addedItems.Add(drm);
				// Each new row gets an empty slot for every loaded hierarchy, as BuildMembers gave
				// existing rows.
				foreach (IHierarchy hierarchy in this.LoadedHierarchies)
				{
					DataPropertyMetadata propertyItem = new DataPropertyMetadata(hierarchy.Levels.Count);
					drm.AddPropertyMetadata(propertyItem);
				}
			}
			_liveChangedDataNewAddedMembers.Clear();
			_liveChangedDataRemovedMembers.Clear();
			// From here the level builders record every member they create.
			_collectLiveUpdatedMembers = true;

			for (int hIndex = 0; hIndex < this.LoadedHierarchies.Count; hIndex++)
			{
				IHierarchy hierarchy = this.LoadedHierarchies[hIndex];
				int hierarchyIndex = this.LoadedHierarchies.IndexOf(hierarchy);
				foreach (ILevel level in hierarchy.Levels)
				{
					// Levels are loaded top-down, so the first unloaded level ends the walk.
					if (!this.LevelLevelDescriptors.ContainsKey(level))
					{
						// we can break as all levels are next to each other
						break;
					}

					HierarchyLevelDescriptor levelDescriptor = this.LevelLevelDescriptors[level];
					// The row lambda cached when the level was first built is reused.
					LambdaExpression levelExpression = this.LevelDescriptorExpressions[levelDescriptor];


					if (level.Depth < 1)
					{
						// Top level: added rows are grouped alone, reusing existing members where
						// values match.
						this.CreateLevelAndMetadata(addedItems, levelExpression, level, null);
					}
					else
					{
						ILevel upperLevel = level.ParentHierarchy.Levels[level.Depth - 1];
						HierarchyLevelDescriptor parentLevelDescriptor = this.LevelLevelDescriptors[upperLevel];

						foreach (IMember parentMember in upperLevel.Members)
						{
							IMember parentMemberItem = parentMember;
							// Added rows under this parent are those whose member ID at the
							// parent's depth is the parent's ID, set during the pass over the
							// level above.
							IEnumerable<DataRowMetadata> relevantRows = addedItems.Where(drm =>
								drm.DataProperties[hierarchyIndex].MemberIds[parentMemberItem.LevelDepth] == parentMemberItem.UniqueId
							);
							if (relevantRows != null)
							{
								this.CreateLevelAndMetadata(relevantRows, levelExpression, level, parentMember);
							}
						}

						// Added rows without a value at the parent level still get this level's
						// value, as in BuildMembers.
						if (!parentLevelDescriptor.AllowNullDataLevelMember)
						{
							int upperLevelCacheIndex = this.GetLevelCacheIndex(upperLevel);
							IEnumerable<DataRowMetadata> nullLevelRows = addedItems.Where(drm =>
										drm.DataLevels[upperLevelCacheIndex] == null
									);
							this.CreateLevelMetadata(nullLevelRows, levelExpression);
						}
					}
				}


				// Removals run from the deepest loaded level up, so a parent's metadata still
				// exists when its emptied children are unlinked from it.
				foreach (ILevel level in hierarchy.Levels.Reverse())
				{
					if (this.LevelLevelDescriptors.ContainsKey(level))
					{
						this.RemoveLevelMetadata(removedItems, hierarchyIndex, level);
					}
				}
			}

			_collectLiveUpdatedMembers = false;
			FlatDataModelProviderSourceChangedInfo sourceInfo = new FlatDataModelProviderSourceChangedInfo(
				addedItems, removedItems, 
				_liveChangedDataNewAddedMembers.ToList(), 
				_liveChangedDataRemovedMembers.ToList()
					);

			_liveChangedDataNewAddedMembers.Clear();
			_liveChangedDataRemovedMembers.Clear();

			// Subscribers receive the change info, which BuildResult can take to patch an earlier
			// result instead of rebuilding it.
			DataProviderSourceChangedEventArgs args = new DataProviderSourceChangedEventArgs(sourceInfo);
			OnDataProviderSourceChanged(args);
		}
		#endregion IChangeableDataProvider

		#region DimensionInfo nested class

		/// <summary>
		/// This class represents basic information for dimensions.
		/// </summary>
		protected class DimensionInfo
		{
			/// <summary>
			/// Gets or sets the data cube element.
			/// </summary>
			public IOlapElement OlapElement { get; set; }
			/// <summary>
			/// Gets or sets the dimension metadata.
			/// </summary>
			public DimensionMetadata DimensionMetadata { get; set; }

			/// <summary>
			/// Gets or sets the sourceProperty info.
			/// </summary>
			public PropertyInfo PropertyInfo { get; set; }
		}
		#endregion nested class structure
	}
}
